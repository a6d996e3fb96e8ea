/*
 * Builds the XElement fragments that an import save of purchase vouchers and purchase returns
 * writes out: stock valuation and stock ledger rows, body tax account links, a pending balance,
 * ledger postings, accounting barcodes, barcode attributes, product margins and payment accounts.
 * Each method walks the filtered body rows of one voucher in list order and adds child elements
 * under a root named for its block, one per row, per serial number or per nonzero amount. The
 * methods share the partial class's state: _menuItemId and _transId stamp every element,
 * _headerData and _footerData supply branch, bin, currency and totals, and _pendingId is advanced
 * by the pending method. Running counters set most RNo values, so the order of filterList decides
 * the row numbers. Several methods read filterList[0] for party, date or bill number.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using System.Data.OleDb;
using System.Data;
using System.ComponentModel;
using System.Windows.Media;
using TalleTor;
using TalleTor.Constants;
using System.Windows;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds one StockValuation entry per body row, keyed by the row's own RNo rather than by
        /// its position. Commission credit note rows are valued only on the difference between
        /// AssValPerQty and PAVPQty, with FreeQty as the quantity. Every other row is valued at
        /// AssVal, or at AssVal plus LWC when LWC is positive, with QtyInBase + FreeQty as the
        /// quantity. The currency-converted value is always the value times the header
        /// ExchangeRate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var xele = new XElement("StockValuation");
            int count = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                count++;
                // PendingTypeId is stored as an int, so the enum member is converted before the
                // comparison.
                if (item.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.CommissionCreditNote))
                {
                    // Per-unit difference times Qty; for example AssValPerQty 12, PAVPQty 10 and
                    // Qty 5 give 2 × 5 = 10, and with ExchangeRate 3 the converted value is 30.
                    decimal avgValPerQty = item.AssValPerQty - item.PAVPQty;
                    decimal averageVal = avgValPerQty * item.Qty;
                    // This call fills the first three decimals after the product id (quantity,
                    // value, converted value) and leaves the next three zero; the output method
                    // further down fills them the other way round.
                    var xe = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, item.RNo,
                                 item.DateAsString, _headerData.StorageBin.Id, item.Product.Id, item.FreeQty,
                                 averageVal, averageVal * _headerData.ExchangeRate, decimal.Zero, decimal.Zero,
                                 decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xele.Add(xe);
                }
                else
                {
                    // For a normal row, QtyInBase + FreeQty with QtyInBase 8 and FreeQty 2 gives a
                    // quantity of 10, valued at AssVal.
                    var xe = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, item.RNo,
                                                item.DateAsString, _headerData.StorageBin.Id, item.Product.Id, item.QtyInBase + item.FreeQty,
                                                item.AssVal, item.AssVal * _headerData.ExchangeRate, decimal.Zero, decimal.Zero,
                                                decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xele.Add(xe);

                    // A row with a positive LWC has that entry replaced by one under the same
                    // RNo, valued at AssVal plus LWC. Negative or zero LWC keeps the first.
                    if (item.LWC > decimal.Zero)
                    {
                        // Remove detaches the entry just added, so xele still holds exactly one
                        // entry for this row; for example AssVal 100, LWC 5 and ExchangeRate 2
                        // give 105 and 210.
                        xe.Remove();
                        xe = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, item.RNo,
                                                     item.DateAsString, _headerData.StorageBin.Id, item.Product.Id, item.QtyInBase + item.FreeQty,
                                                     item.AssVal + item.LWC, (item.AssVal + item.LWC) * _headerData.ExchangeRate, decimal.Zero, decimal.Zero,
                                                     decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        xele.Add(xe);
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Emits one BodyTaxAccountsData element per row with the VAT, CST, ST, BED, cess and
        /// SHEdCess account ids. RNo here is the row's 1-based position in filterList, not
        /// item.RNo, so reordering the list renumbers the elements.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var xele = new XElement("BodyTaxAccounts");
            int count = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                count++;

                // The account written under the EdCessAccountId attribute depends on the tax type:
                // StWithCess and TLC rows carry CessAccountId there, all others carry
                // EdCessAccountId. The attribute name stays the same either way.
                long cessAcc = Convert.ToInt64(0);
                if (item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.StWithCess)) || item.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TLC)))
                    cessAcc = item.CessAccountId;
                else
                    cessAcc = item.EdCessAccountId;

                var xe = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", (_menuItemId)),
                    new XAttribute("TransId", (_transId)),
                    new XAttribute("RNo", (count)),
                    new XAttribute("VATAccountId", (item.VATAccountId)),
                    new XAttribute("CSTAccountId", (item.CSTAccountId)),
                    new XAttribute("STAccountId", (item.STAccountId)),
                    new XAttribute("BEDAccountId", (item.BEDAccountId)),
                    new XAttribute("EdCessAccountId", (cessAcc)),
                    new XAttribute("SHEdCessAccountId", (item.SHEdCessAccountId))
                    );
                xele.Add(xe);
            }
            return xele;
        }

        /// <summary>
        /// Returns a Pending root holding at most one PendingData entry. A party of type Cash, Bank
        /// or OwnCompany gets an empty root. Any other party gets one PurchaseReturns entry whose
        /// value is the sum of Net over every row; for example Nets 100 and 50.25 give 150.25.
        /// </summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturnsForImport(List<PurchaseVouchersBodyData> filterList)
        {
            var xele = new XElement("Pending");
            if (!_headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash))
                && !_headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank))
                 && !_headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.OwnCompany)))
            {
                // _pendingId is a class field that is raised before use, so each entry added
                // across calls takes the next id in turn.
                _pendingId++;
                var xe = new XElement("PendingData",
                    new XAttribute("MenuItemId", (_menuItemId)),
                    new XAttribute("PendingId", (_pendingId)),
                    new XAttribute("TransId", (_transId)),
                    new XAttribute("RNo", (1)),
                    new XAttribute("PendingTypeId",
                        (Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseReturns))),
                    new XAttribute("PendingBranchId", (_headerData.Branch.Id)),
                    new XAttribute("PendingBaseId", (filterList[0].Party.Id)),
                    new XAttribute("PendingItemId", (0L)),
                    new XAttribute("PendingToBranchId", (0L)),
                    new XAttribute("PendingValue", (filterList.Sum(x => x.Net)))
                    );
                xele.Add(xe);
            }
            return xele;
        }

        /// <summary>
        /// Emits one accounting barcode per row whose product passes
        /// bvh.ValidationForAllBarcodeTypes. The row's LineInfo goes in the argument slot that the
        /// serial-based methods fill with rmaItem.SerialNo. The quantity is Qty + FreeQty, and
        /// currency and rate come from the header.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("AccountingBarcodes");
            int count = 0;
            int count1 = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    // Base-unit data is looked up per row by product id; its IsSerialNoProduct
                    // flag decides whether the row emits a barcode.
                    MstBaseUnitData bud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    {
                        // count1 numbers only the emitted barcodes while count is the body row
                        // position; if rows 1 and 3 pass, the pairs are (1, 1) and (2, 3).
                        count1++;
                        var xe = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                                                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                                                        item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id,
                                                                        item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                                                        decimal.Zero, decimal.Zero, item.Qty + item.FreeQty, item.Rate,
                                                                        item.ConsignmentNo, item.PartNo2, item.PRate,
                                                                        item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                                                        _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString,
                                                                        item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                                                                        item.MarginPercentage, item.SaleDiscPercentage, 0L, item.StyleNo, 0, decimal.Zero, decimal.Zero);
                        xele.Add(xe);
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Emits one accounting barcode per serial in each passing row's RMADataSource. Rows with a
        /// null or empty list emit nothing. count1 keeps running across rows, so barcode numbers
        /// stay unique within the voucher, while count ties each one to its body row. Currency and
        /// exchange rate come from the row here, not from the header.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("AccountingBarcodes");
            int count = 0;
            int count1 = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData bud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    {
                        if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                        {
                            decimal bodyQty; bodyQty = default(decimal);
                            // Unique items (IsUnique equal to 1) count one per serial. Any other
                            // item puts the full Qty + FreeQty on every serial, so Qty 4, FreeQty
                            // 1 and two serials give two barcodes of 5 each.
                            if (item.IsUnique.Equals(1))
                            {
                                bodyQty = 1;
                            }
                            else
                                bodyQty = item.Qty + item.FreeQty;

                            foreach (var rmaItem in item.RMADataSource)
                            {
                                count1++;
                                var xe = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                                                                    _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                                                    rmaItem.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id,
                                                                    item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                                                    decimal.Zero, decimal.Zero, bodyQty, item.Rate,
                                                                    item.ConsignmentNo, item.PartNo2, item.PRate,
                                                                    item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                                                    item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString,
                                                                    item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                                                                    item.MarginPercentage, item.SaleDiscPercentage, 0L, string.Empty, 0, decimal.Zero, decimal.Zero);
                                xele.Add(xe);
                            }
                        }
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Builds the Ledger block for a purchase return in four stages: body amounts per row, a
        /// single round-off posting, charge and deduction postings, then payment postings. The
        /// integer after LineInfo tags each stage: 0 for body rows and round-off, 1 for charges and
        /// deductions, 2 for payments. Each nonzero tax goes to its own account when that id is
        /// positive and otherwise falls back to the row's ContraAccount. All postings from one body
        /// row share that row's position as RNo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(List<PurchaseVouchersBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList,
                                                                                List<PaymentsData> paymentsValidList)
        {
            var xele = new XElement("Ledger");
            int count = 0;
            VoucherDataHelper vdh = new VoucherDataHelper();

            foreach (PurchaseVouchersBodyData item in filterList)
            {
                count++;
                // AssVal posts to the contra account with the row's own AssValInCC; each tax below
                // converts its amount with the header ExchangeRate instead.
                if (item.AssVal != decimal.Zero)
                {
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                              _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id,
                                              item.AssVal, decimal.Zero, item.LineInfo, 0, item.AssValInCC, decimal.Zero);
                }

                // ST posts to STAccountId when it is set above zero; an id of 0 or less sends it
                // to ContraAccount.
                if (item.ST != decimal.Zero)
                {
                    long stAccountId = 0L;
                    if (item.STAccountId > 0L)
                    {
                        stAccountId = item.STAccountId;
                    }
                    else
                    {
                        stAccountId = item.ContraAccount.Id;
                    }
                    decimal stInCC = item.ST * _headerData.ExchangeRate;
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                              _headerData.Branch.Id, item.Party.Id, stAccountId,
                                              item.ST, decimal.Zero, item.LineInfo, 0, stInCC, decimal.Zero);
                }

                if (item.EdCess != decimal.Zero)
                {
                    long edCessAccountId = 0L;
                    if (item.EdCessAccountId > 0L)
                    {
                        edCessAccountId = item.EdCessAccountId;
                    }
                    else
                    {
                        edCessAccountId = item.ContraAccount.Id;
                    }
                    decimal edCessInCC = item.EdCess * _headerData.ExchangeRate;
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                              _headerData.Branch.Id, item.Party.Id, edCessAccountId,
                                              item.EdCess, decimal.Zero, item.LineInfo, 0, edCessInCC, decimal.Zero);
                }

                if (item.SHEdCess != decimal.Zero)
                {
                    long shEdCessAccountId = 0L;
                    if (item.SHEdCessAccountId > 0L)
                    {
                        shEdCessAccountId = item.SHEdCessAccountId;
                    }
                    else
                    {
                        shEdCessAccountId = item.ContraAccount.Id;
                    }
                    decimal shEdCessInCC = item.SHEdCess * _headerData.ExchangeRate;
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                              _headerData.Branch.Id, item.Party.Id, shEdCessAccountId,
                                              item.SHEdCess, decimal.Zero, item.LineInfo, 0, shEdCessInCC, decimal.Zero);
                }

                if (item.Cess != decimal.Zero)
                {
                    long cessAccountId = 0L;
                    if (item.CessAccountId > 0L)
                    {
                        cessAccountId = item.CessAccountId;
                    }
                    else
                    {
                        cessAccountId = item.ContraAccount.Id;
                    }
                    decimal cessInCC = item.Cess * _headerData.ExchangeRate;
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                              _headerData.Branch.Id, item.Party.Id, cessAccountId,
                                              item.Cess, decimal.Zero, item.LineInfo, 0, cessInCC, decimal.Zero);
                }

                // VAT and CST share one posting. When VAT is nonzero it is the amount used, and
                // CST is only used when VAT is zero; for example VAT 18 with CST 0 posts 18 to the
                // VAT account.
                if (item.VAT != decimal.Zero || item.CST != decimal.Zero)
                {
                    decimal vatAmt = decimal.Zero; decimal cstInCC = decimal.Zero; long vatAccountId = 0L;
                    if (item.VAT != decimal.Zero)
                    {
                        if (item.VATAccountId > 0L)
                        {
                            vatAccountId = item.VATAccountId;
                        }
                        else
                        {
                            vatAccountId = item.ContraAccount.Id;
                        }
                        vatAmt = item.VAT;
                        // Despite its name, cstInCC holds the converted amount for whichever of
                        // VAT or CST was chosen.
                        cstInCC = item.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0L)
                        {
                            vatAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            vatAccountId = item.ContraAccount.Id;
                        }
                        vatAmt = item.CST;
                        cstInCC = item.CST * _headerData.ExchangeRate;
                    }
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, count, item.DateAsString,
                                                  _headerData.Branch.Id, item.Party.Id, vatAccountId,
                                                  vatAmt, decimal.Zero, item.LineInfo, 0, cstInCC, decimal.Zero);
                }
            }

            // The total Net is rounded to whole units, with halves going away from zero, and the
            // difference is posted. For example a total of 1234.50 rounds to 1235 and gives +0.50,
            // while 1234.40 rounds to 1234 and gives −0.40.
            decimal fVal = decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            decimal roundOffValue = fVal - filterList.Sum(x => x.Net);
            if (roundOffValue != decimal.Zero)
            {
                // Round-off goes to the configured purchase round-off account when
                // DoNotPostToPurchaseAccount is 1, otherwise to the first row's contra account;
                // the choice is also stored on _headerData.RoundoffAccount.
                GeneralSettingsRoundoffSettingsData gsrs = LoginUserSession._getGeneralSettingsData;
                if (gsrs.DoNotPostToPurchaseAccount == 1)
                    _headerData.RoundoffAccount = (gsrs.PurchaseRoundoffAccount.BaseData);
                else
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;

                decimal roundOffLessAmount = 0, roundOffGreaterAmount = 0, roundOffLessAmountInCC = 0, roundOffGreaterAmountInCC = 0;
                // The side (less or greater) follows the sign of roundOffValue computed here.
                if (roundOffValue < decimal.Zero)
                {
                    // A negative difference is posted by absolute value on the less side; −0.40
                    // with ExchangeRate 2 gives 0.40 and 0.80.
                    roundOffLessAmount = Math.Abs(roundOffValue);
                    roundOffLessAmountInCC = Math.Abs(roundOffLessAmount * _headerData.ExchangeRate);
                }
                else
                {
                    // The greater side takes roundOffValue as it is, which is positive here.
                    roundOffGreaterAmount = roundOffValue;
                    roundOffGreaterAmountInCC = Math.Abs(roundOffGreaterAmount * _headerData.ExchangeRate);
                }
                // The round-off posting uses RNo 1, the first row's date and party, and an empty
                // LineInfo.
                vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, 1, filterList[0].DateAsString, _headerData.Branch.Id,
                                         filterList[0].Party.Id,
                                         _headerData.RoundoffAccount.Id, roundOffGreaterAmount, roundOffLessAmount, string.Empty, 0,
                                         roundOffGreaterAmountInCC, roundOffLessAmountInCC);
            }

            // Charges and deductions are posted only when the footer totals show any. The valid
            // list is then walked with its own RNo counter starting at 1, and each tax on a charge
            // falls back to the charge's own Account rather than a contra account.
            if (_footerData.Charges != decimal.Zero || _footerData.Deductions != decimal.Zero)
            {
                int chargesDeductionAccountRNo = 0;
                foreach (ChargesDeductionData item in chargesDeductionsValidList)
                {
                    chargesDeductionAccountRNo++;

                    if (item.VAT != decimal.Zero)
                    {
                        long vatAccountId = 0L;
                        if (item.VATAccountId > 0)
                        {
                            vatAccountId = item.VATAccountId;
                        }
                        else
                        {
                            vatAccountId = item.Account.Id;
                        }
                        // For charge taxes, as for body rows, the currency-converted position
                        // takes the amount multiplied by ExchangeRate.
                        vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, chargesDeductionAccountRNo, filterList[0].DateAsString,
                                                     _headerData.Branch.Id, filterList[0].Party.Id, vatAccountId,
                                                     item.VAT, decimal.Zero, item.LineInfo, 1, item.VAT * _headerData.ExchangeRate, decimal.Zero);
                    }

                    if (item.ST != decimal.Zero)
                    {
                        long stAccountId = 0L;
                        if (item.STAccountId > 0L)
                        {
                            stAccountId = item.STAccountId;
                        }
                        else
                        {
                            stAccountId = item.Account.Id;
                        }
                        vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, chargesDeductionAccountRNo, filterList[0].DateAsString,
                                                     _headerData.Branch.Id, filterList[0].Party.Id, stAccountId,
                                                     item.ST, decimal.Zero, item.LineInfo, 1, item.ST * _headerData.ExchangeRate, decimal.Zero);
                    }

                    if (item.Cess != decimal.Zero)
                    {
                        long cessAccountId = 0L;
                        if (item.CessAccountId > 0L)
                        {
                            cessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            cessAccountId = item.Account.Id;
                        }
                        vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, chargesDeductionAccountRNo, filterList[0].DateAsString,
                                                     _headerData.Branch.Id, filterList[0].Party.Id, cessAccountId,
                                                     item.Cess, decimal.Zero, item.LineInfo, 1, item.Cess * _headerData.ExchangeRate, decimal.Zero);
                    }

                    if (item.CST != decimal.Zero)
                    {
                        long cstAccountId = 0L;
                        if (item.CSTAccountId > 0L)
                        {
                            cstAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            cstAccountId = item.Account.Id;
                        }
                        vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, chargesDeductionAccountRNo, filterList[0].DateAsString,
                                                     _headerData.Branch.Id, filterList[0].Party.Id, cstAccountId,
                                                     item.CST, decimal.Zero, item.LineInfo, 1, item.CST * _headerData.ExchangeRate, decimal.Zero);
                    }

                    // The main charge or deduction amount goes to the charge account, with charges
                    // and deductions on separate sides and the item's own converted figures.
                    if (item.Charges != decimal.Zero || item.Deductions != decimal.Zero)
                    {
                        vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, chargesDeductionAccountRNo, filterList[0].DateAsString,
                                                     _headerData.Branch.Id, filterList[0].Party.Id, item.Account.Id,
                                                     item.Charges, item.Deductions, item.LineInfo, 1, item.ChargesInCC, item.DeductionsInCC);
                    }
                }
            }

            // Payments are posted on the second amount side, with their own RNo sequence starting
            // at 1 and each item's AmountInCC.
            if (_footerData.Payments != decimal.Zero)
            {
                int paymentsRNo = 0;
                foreach (var payItem in paymentsValidList)
                {
                    paymentsRNo++;
                    vdh.AddLedgerDataXElement(xele, _menuItemId, _transId, paymentsRNo, filterList[0].DateAsString,
                                             _headerData.Branch.Id, filterList[0].Party.Id, payItem.Account.Id,
                                             decimal.Zero, payItem.Amount, payItem.LineInfo, 2,
                                             decimal.Zero, payItem.AmountInCC);
                }
            }

            return xele;
        }

        /// <summary>
        /// Emits one StockLedger entry per row, numbered by position, with the row's date and
        /// QtyInBase and AssVal on the outgoing side; the two decimals before them stay zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForImport(List<PurchaseVouchersBodyData> filterList)
        {
            var xele = new XElement("StockLedger");
            int count = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                count++;
                var xe = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count,
                              item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                              item.Product.Id, decimal.Zero, decimal.Zero, item.QtyInBase,
                              item.AssVal, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0L);
                xele.Add(xe);
            }
            return xele;
        }

        /// <summary>
        /// Counterpart of the stock valuation built above for outgoing stock: the first three
        /// decimals are zero and QtyInBase, AssVal and AssVal × ExchangeRate fill the second three.
        /// The date comes from the header, not from each row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutputForImport(List<PurchaseVouchersBodyData> filterList)
        {
            var xele = new XElement("StockValuation");
            int count = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                count++;
                var xe = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, count,
                             _headerData.DateAsString, _headerData.StorageBin.Id, item.Product.Id,
                             decimal.Zero, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal,
                             item.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                xele.Add(xe);
            }
            return xele;
        }

        /// <summary>
        /// Emits one accounting barcode per serial in RMADataSource for each passing row. Base-unit
        /// data comes from the shared _mph here. The quantity comes from GetRMAQty and sits in the
        /// second of the three decimals rather than the third. The row's rack, style number, scheme
        /// quantity and scheme rate are included. The rate passed is the header's
        /// CostingExchangeRate, not ExchangeRate.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("AccountingBarcodes");
            int count = 0;
            int count1 = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    {
                        foreach (var rmaItem in item.RMADataSource)
                        {
                            count1++;
                            var xe = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                                                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                                                        rmaItem.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id,
                                                                        item.Category.Id, item.SubCategory.Id, decimal.Zero,
                                                                        GetRMAQty(item.IsUnique, item.Qty, item.Product), decimal.Zero,
                                                                        item.Rate, item.ConsignmentNo, item.PartNo2,
                                                                        item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                                                                        item.SalesRate, _headerData.Currency.Id,
                                                                        _headerData.CostingExchangeRate, item.ExpiryDateAsString, item.MRP,
                                                                        item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                                                                        item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo,
                                                                        0, item.SchemeQty, item.SchemeDiscRate);
                            xele.Add(xe);
                        }
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Emits one BarcodeAttributes element per distinct serial number, and only for rows whose
        /// IsBarcodeEditable flag is set. snoLst records every serial already written across the
        /// whole list, so when the same serial appears in rows 1 and 2 only row 1's attributes are
        /// kept.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElementForImporting(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("BarcodeAttributes");

            int count = 0;
            List<string> snoLst = new List<string>();
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData bud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    {
                        foreach (var rmaItem in item.RMADataSource)
                        {
                            if (item.IsBarcodeEditable)
                            {
                                if (!snoLst.Contains(rmaItem.SerialNo))
                                {
                                    var xe = vdh.GetBarcodeAttributesXelementData(rmaItem.SerialNo, item.Party.Id,
                                                    item.Brand.Id, item.Category.Id, item.SubCategory.Id, item.ConsignmentNo, item.PartNo2,
                                                    item.RatioWithVAT, item.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate,
                                                    item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id);
                                    xele.Add(xe);

                                    snoLst.Add(rmaItem.SerialNo);
                                }
                            }
                        }
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Emits one ProductsMarginDetails entry per row keyed by item.RNo, carrying purchase rate,
        /// sales rate, profit percentage and the two ratios. No barcode validation is applied, so
        /// every row appears.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPVImport(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("ProductsMarginDetails");
            int count = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    var xe = vdh.GetProductMarginsXelementData(_menuItemId, _transId, item.RNo, string.Empty,
                                        0L, decimal.Zero, item.PRate, item.SalesRate, item.ProfitPerc, item.SalesRateInCC,
                                        item.RatioWithVAT, item.RatioWithoutVAT, decimal.Zero, decimal.Zero);
                    xele.Add(xe);
                }
            }
            return xele;
        }

        /// <summary>
        /// Same per-serial barcode layout as the import-save version above, built for material
        /// receipt. It places stock in the header's AcceptedBin instead of the StorageBin and uses
        /// ExchangeRate. Type, subtype, style and variant ids, margin, discount and scheme values
        /// are all written as zero.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForMRImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("AccountingBarcodes");
            int count = 0;
            int count1 = 0;
            foreach (PurchaseVouchersBodyData item in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData bud = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bud.IsSerialNoProduct))
                    {
                        foreach (var rmaItem in item.RMADataSource)
                        {
                            count1++;
                            var xe = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count1, count,
                                                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id,
                                                                        rmaItem.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id,
                                                                        item.Category.Id, item.SubCategory.Id, decimal.Zero,
                                                                        GetRMAQty(item.IsUnique, item.Qty, item.Product), decimal.Zero,
                                                                        item.Rate, item.ConsignmentNo, item.PartNo2,
                                                                        item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                                                                        item.SalesRate, _headerData.Currency.Id,
                                                                        _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP,
                                                                        0L, 0L, 0L, 0L, decimal.Zero, decimal.Zero, item.Rack.Id, item.StyleNo,
                                                                        0, decimal.Zero, decimal.Zero);
                            xele.Add(xe);
                        }
                    }
                }
            }
            return xele;
        }

        /// <summary>
        /// Collects the payments whose RefBillNo matches the first body row's and whose account id
        /// is positive. Each becomes an Accounts entry numbered from 1, with Amount passed in two
        /// amount slots, the executive and instrument details, and AmountInCC. With no match the
        /// empty Accounts root is returned.
        /// </summary>
        public XElement GetPaymentsDataXElementForPurchaseVoucherImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var vdh = new VoucherDataHelper();
            var xele = new XElement("Accounts");
            List<PaymentsData> payLst = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0L).ToList();
            if (payLst != null && payLst.Count > 0)
            {
                int count = 0;
                foreach (PaymentsData item in payLst)
                {
                    count++;
                    var xe = vdh.GetAccountsDataXElement(_menuItemId, _transId, count, filterList[0].Party.Id,
                                item.Account.Id, item.Amount, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero,
                                item.Amount, item.Executive.Id, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, item.LineInfo,
                                string.Empty, decimal.Zero, item.InstrumentType, item.InstrumentNo, item.InstrumentDate,
                                item.InstrumentDetails, 0L, 0L, item.AmountInCC, 0L, decimal.Zero);
                    xele.Add(xe);
                }
            }
            return xele;
        }
    }
}
