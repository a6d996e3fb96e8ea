/*
 * Builds the XML blocks (Ledger, StockLedger, StockValuation, BodyTaxAccounts, AccountingBarcodes,
 * MultiCurrencyBody, Pending, Summary) that describe one multi-row sales invoice, each from the
 * same list of body rows. Every builder stamps its rows with the shared _menuItemId and _transId
 * and reads header values such as branch, date, location, storage bin and exchange rate from
 * _headerData, so those fields must be set before any builder runs. Several builders read the
 * party or RefBillNo from filterList[0], so they expect a non-empty list. The pending and summary
 * builders repeat the same rounded-total calculation, and the pending builder also advances the
 * shared _pendingId counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TalleTor.Helpers;
using System.Data.SqlClient;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using System.Xml.Linq;
using System.Windows.Forms;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region XElement Builders

        /// <summary>
        /// Posts up to six ledger lines per body row: the assessable value plus each non-zero tax
        /// (service tax, cess, education cess, SH education cess, and VAT or CST). Each tax goes to
        /// its own account when that account id is positive and falls back to the row's
        /// ContraAccount otherwise. A final roundoff line brings the summed Net to a whole amount.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            // One-based row counter shared by every ledger line built from the same body row. It
            // advances for every item, even one that yields no lines, so row numbers can have
            // gaps.
            int rowno = 0;
            XElement ledgerXelement = new XElement("Ledger");
            foreach (var item in filterList)
            {
                rowno++;
                //Party Dr
                if (item.AssVal != 0)
                {
                    // The assessable value goes in the same argument slot that the roundoff call
                    // below uses for its Dr amount. Its currency-converted value comes precomputed
                    // from AssValInCC rather than being multiplied by the exchange rate here.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id,
                                                item.ContraAccount.Id, item.AssVal, 0, item.LineInfo,0,item.AssValInCC, 0);
                }

                //Service Tax
                if (item.ST != 0)
                {
                    //serviceTax
                    long ledgerId = 0;
                    if (item.STAccountId > 0)
                    {
                        ledgerId = item.STAccountId;
                    }
                    else
                    {
                        ledgerId = item.ContraAccount.Id;
                    }
                    // Converted with the header exchange rate, e.g. ST 18.00 at rate 1.5 gives
                    // 27.00.
                    var serviceTaxInCC = item.ST * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, ledgerId,
                                                item.ST, 0, item.LineInfo, 0,serviceTaxInCC, 0);
                }

                //Cess
                if (item.Cess != 0)
                {
                    //Cess
                    long ledgerId = 0;
                    if (item.CessAccountId > 0)
                    {
                        ledgerId = item.CessAccountId;
                    }
                    else
                    {
                        ledgerId = item.ContraAccount.Id;
                    }

                    // Same conversion as service tax: the amount times the header exchange rate.
                    var cessInCC = item.Cess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, ledgerId,
                                                item.Cess, 0, item.LineInfo, 0,cessInCC, 0);
                }
                
                //EDCess
                if (item.EdCess != 0)
                {
                    //eduCess
                    long ledgerId = 0;
                    if (item.EdCessAccountId > 0)
                    {
                        ledgerId = item.EdCessAccountId;
                    }
                    else
                    {
                        ledgerId = item.ContraAccount.Id;
                    }

                    // Converted with the header exchange rate like the other tax lines.
                    var edCessInCC = item.EdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, ledgerId,
                                                item.EdCess, 0, item.LineInfo, 0,edCessInCC, 0);
                }

                //SHEDCess
                if (item.SHEdCess != 0)
                {
                    long ledgerId = 0;
                    if (item.SHEdCessAccountId > 0)
                    {
                        ledgerId = item.SHEdCessAccountId;
                    }
                    else
                    {
                        ledgerId = item.ContraAccount.Id;
                    }

                    // This converted value belongs to SHEdCess even though its name matches the
                    // education-cess variable above; the two live in separate blocks.
                    var edCessInCC = item.SHEdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, ledgerId,
                                                item.SHEdCess, 0, item.LineInfo, 0, edCessInCC,0);
                }

                //Vat
                if (item.VAT != 0 || item.CST != 0)
                {
                    // VAT and CST share one ledger line. If VAT is non-zero, only VAT is posted,
                    // even when CST is also non-zero; CST is used only when VAT is zero.
                    long ledgerId = 0;

                    decimal vatcst = 0;
                    decimal vatcstInCC = 0;

                    if (item.VAT != 0)
                    {
                        if (item.VATAccountId > 0)
                        {
                            ledgerId = item.VATAccountId;
                        }
                        else
                        {
                            ledgerId = item.ContraAccount.Id;
                        }
                        vatcst = item.VAT;
                        vatcstInCC = item.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0)
                        {
                            ledgerId = item.CSTAccountId;
                        }
                        else
                        {
                            ledgerId = item.ContraAccount.Id;
                        }
                        vatcst = item.CST;
                        vatcstInCC = item.CST * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                _transId, rowno, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, ledgerId,
                                                vatcst, 0, item.LineInfo, 0,vatcstInCC, 0);
                }
            }

            
            // Rounds the summed Net to zero decimals, with halves rounded away from zero. For
            // example, 1234.50 becomes 1235 (diff +0.50) and 1234.40 becomes 1234 (diff -0.40).
            var net25 = decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // The difference is the rounded total minus the raw total. Its sign decides which side
            // the roundoff line goes on.
            var diffNet = net25 - (filterList.Sum(x => x.Net));

            // No roundoff line is written when the total is already whole. This also covers an
            // empty list, whose sum is 0, so filterList[0] is never read in that case.
            if (diffNet != 0)
            {
                decimal roundoffCr = 0;
                decimal roundoffDr = 0;

                decimal roundofflc = 0;
                decimal roundoffCrLc = 0;

                // A negative difference, e.g. -0.40, becomes roundoffCr 0.40. A positive one, e.g.
                // +0.50, becomes roundoffDr 0.50. Both converted amounts are taken as absolute
                // values.
                if (diffNet < 0)
                {
                    roundoffCr = Math.Abs(diffNet);
                    roundoffCrLc = Math.Abs(roundoffCr * _headerData.ExchangeRate);
                }
                else
                {
                    roundoffDr = diffNet;
                    roundofflc = Math.Abs(roundoffDr * _headerData.ExchangeRate);
                }

                // The roundoff line uses row number 0 and an empty line info, so it is kept apart
                // from the item rows. It posts to the header's RoundoffAccount under the first
                // row's party.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXelement, _menuItemId,
                                                    _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id,
                                                    _headerData.RoundoffAccount.Id, roundoffDr, roundoffCr, string.Empty, 0, roundofflc, roundoffCrLc);
            }


            return ledgerXelement;
        }

       /// <summary>
       /// Builds one stock-ledger entry per body row, skipping rows whose PendingTypeId is
       /// OpeningStock. Quantity goes in base units, valued at the assessable value.
       /// </summary>
       public XElement GetStockLedgerDataXElementRowWiseForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            XElement xelement = new XElement("StockLedger");

            var rowNo = 0;
            foreach (var item in filterList)
            {
                // The counter advances before the opening-stock check, so a skipped row leaves a
                // gap in the row numbers.
                rowNo++;
                // Rows with the OpeningStock pending type produce no stock-ledger entry.
                if (item.PendingTypeId != Convert.ToInt32(PendingType.OpeningStock))
                {
                    var xelement2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                   _transId, rowNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                                   _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.AssVal,
                                                   item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    // Entries built by the helper are appended as children of StockLedger.
                    xelement.Add(xelement2);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Builds stock-valuation entries for non-opening-stock rows. The value in company currency
        /// is AssVal times the header exchange rate, and the currency id and rate are recorded
        /// alongside it.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<SalesInvoicesBodyData> filterList)
        {
            XElement xelement = new XElement("StockValuation");
            var rowNo = 0;
            foreach (var item in filterList)
            {
                // This counter is never passed on; each entry takes its row number from item.RNo
                // instead. The date comes from DateAsString rather than the yyyyMMdd form used by
                // the ledger builders.
                rowNo++;
                if (item.PendingTypeId != Convert.ToInt32(PendingType.OpeningStock))
                {
                    var xelement2 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                              _transId, item.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                                              item.Product.Id, 0, 0, 0, item.QtyInBase, item.AssVal, (item.AssVal * _headerData.ExchangeRate),
                                              _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    // Each valuation entry is appended under StockValuation.
                    xelement.Add(xelement2);
                }
            }
            return xelement;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData element per body row, listing the tax account ids that
        /// row uses.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            var rowNo = 0;
            var xelement = new XElement("BodyTaxAccounts");
            foreach (var item in filterList)
            {
                rowNo++;
                // For VAT or CST tax types, the EdCessAccountId attribute carries the row's
                // CessAccountId. For any other tax type it carries EdCessAccountId. This matches
                // the summary, where cess is counted under EdCess.
                long eduCessId = 0;
                if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.VAT)) ||
                    item.taxTypeId.Equals(Convert.ToInt32(TaxType.CST)))
                    eduCessId = item.CessAccountId;
                else eduCessId = item.EdCessAccountId;

                // The row number here is a plain position counter starting at 1, with no rows
                // skipped.
                var xelementData = new XElement("BodyTaxAccountsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rowNo),
                                                new XAttribute("VATAccountId", item.VATAccountId),
                                                new XAttribute("CSTAccountId", item.CSTAccountId),
                                                new XAttribute("STAccountId", item.STAccountId),
                                                new XAttribute("BEDAccountId", item.BEDAccountId),
                                                new XAttribute("EdCessAccountId", eduCessId),
                                                new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId));

                // One child per row, so the block has exactly filterList.Count children.
                xelement.Add(xelementData);
            }
            return xelement;
        }

        #endregion

        #region Database Operations

        #region Store XElement For Multibarcodes

        /// <summary>
        /// Emits one barcode element per serial entry in each row's RMADataSource, but only for
        /// products whose base-unit data passes the barcode-type validation. Rows with a null or
        /// empty RMADataSource emit nothing.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<SalesInvoicesBodyData> filterList)
        {
            VoucherDataHelper vack = new VoucherDataHelper();
            XElement xelement = new XElement("AccountingBarcodes");
            // RNoAbsolute numbers the body rows and advances for every processed item, including
            // items whose product fails validation. RNo numbers the emitted barcode elements
            // across the whole invoice.
            var RNoAbsolute = 0;
            var RNo = 0;
            foreach (var item in filterList)
            {
                // RNoAbsolute starts at 0 and advances once per item, so this guard holds for
                // every item of the list.
                if (RNoAbsolute < filterList.Count)
                {

                    RNoAbsolute++;
                    // Product master data is looked up once per body row to find whether it is a
                    // serial-number product.
                    var prodData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(prodData.IsSerialNoProduct))
                    {

                        if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                        {
                            decimal inwardQty = 0;
                            // For a unique item (IsUnique equal to 1), each serial entry carries a
                            // quantity of 1. Otherwise each entry carries the row's full Qty.
                            if (item.IsUnique.Equals(1))
                            {
                                inwardQty = 1;
                            }
                            else
                                inwardQty = item.Qty;

                            foreach (var items in item.RMADataSource)
                            {
                                // RNo keeps counting across rows. For example, two rows with 3 and
                                // 2 serials produce RNo 1 to 5, with RNoAbsolute 1,1,1,2,2.
                                RNo++;
                                // Each element takes the serial number from the RMA entry and
                                // every other product, pricing and classification value from the
                                // body row.
                                XElement xelementSalesBarcode = vack.GetAccountingBarcodesXelementData
                                        (_menuItemId, _transId, RNo, RNoAbsolute, _headerData.Branch.Id,
                                         _headerData.Location.Id, _headerData.StorageBin.Id,
                                         items.SerialNo, item.Product.Id,
                                         item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                         0, inwardQty, 0, item.Rate,
                                         item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,item.SalesRate,
                                         item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id,
                                         item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id,
                                         item.StyleNo, item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);

                                xelement.Add(xelementSalesBarcode);
                            }
                        }
                    }
                }
            }

            return xelement;
        }

        /// <summary>
        /// Builds one barcode element per body row whose product passes the barcode-type
        /// validation, without expanding serial entries.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<SalesInvoicesBodyData> filterList)
        {
            VoucherDataHelper vack = new VoucherDataHelper();
            XElement xelement = new XElement("AccountingBarcodes");
            var RNoAbsolute = 0;
            var RNo = 0;
            foreach (var item in filterList)
            {
                if (RNoAbsolute < filterList.Count)
                {

                    RNoAbsolute++;
                    var prodData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(prodData.IsSerialNoProduct))
                    {
                        // RNo advances only for rows that pass validation, while RNoAbsolute
                        // advances for every row. For example, if the second of three rows fails,
                        // RNo runs 1,2 and RNoAbsolute runs 1,3.
                        RNo++;
                        // The row's LineInfo is passed in the slot where the multi-barcode builder
                        // passes the serial number, and the full row Qty is used as the quantity.
                        XElement xelementSalesBarcode = vack.GetAccountingBarcodesXelementData
                                (_menuItemId, _transId, RNo, RNoAbsolute, _headerData.Branch.Id,
                                 _headerData.Location.Id, _headerData.StorageBin.Id,
                                 item.LineInfo, item.Product.Id,
                                 item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                 0, item.Qty, 0, item.Rate,
                                 item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                 item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id,
                                 item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id,
                                  item.StyleNo, item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);

                        xelement.Add(xelementSalesBarcode);
                    }
                }


            }

            return xelement;
        }


        #endregion


        /// <summary>
        /// Writes the currency-converted amounts of each row as MultiCurrencyBodyData elements.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            var rowNo = 0;
            var xelement = new XElement("MultiCurrencyBody");
            foreach (var item in filterList)
            {
                rowNo++;
                // The counter is compared against _bodyDataSource, not filterList. With 3 entries
                // in _bodyDataSource, only items 1 and 2 are written, and any later items are
                // skipped.
                if (rowNo < _bodyDataSource.Count)
                {
                    var xelementData = new XElement("MultiCurrencyBodyData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rowNo),
                                                    new XAttribute("GrossMinusDiscInCC", item.GMDInCC),
                                                    new XAttribute("AssValInCC", item.AssValInCC),
                                                    new XAttribute("GrossInCC", item.GrossInCC),
                                                    new XAttribute("DiscInCC", item.DiscInCC),
                                                    new XAttribute("VATInCC", item.VATInCC),
                                                    new XAttribute("NetInCC", item.NetInCC)
                                                );
                    xelement.Add(xelementData);
                }
            }
            return xelement;
        }
    

        /// <summary>
        /// Builds at most one pending-balance entry for the invoice. The entry holds the rounded
        /// bill value less payments, and the sign of the balance picks payables or receivables.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            var xelement = new XElement("Pending");

            decimal totalCharges=0;
            decimal totalcDeductions=0;
            decimal totalPayments = 0;
            decimal balance = 0;

            // Charges and deductions are matched by the first row's RefBillNo, and only lines with
            // a positive account id count.
            var cDList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id>0).ToList();
            if (cDList != null && cDList.Count > 0)
            {
                totalCharges = cDList.Sum(x => x.Charges);
                totalcDeductions = cDList.Sum(x => x.Deductions);
            }

            // Payments are filtered the same way: same RefBillNo, positive account id.
            var pList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (pList != null && pList.Count > 0)
            {
                totalPayments = pList.Sum(x => x.Amount);
            }

            decimal inValue = 0;

            // Worked example: Net 1000.40 plus charges 50 less deductions 20 gives 1030.40. That
            // rounds to 1030, and with payments of 1100 the balance is -70.
            inValue = (filterList.Sum(x => x.Net) + totalCharges) - totalcDeductions;
            var net25 = decimal.Round(inValue, 0, MidpointRounding.AwayFromZero);
            var diffNet = net25 - inValue;
            // The balance is taken from the rounded bill value, not the raw total.
            balance =net25 - totalPayments;

            var partyData = lh.GetPartyMstData(filterList[0].Party.Id);

            // Parties of the cash customer, cash supplier and credit card customer types get no
            // pending entry, so the Pending element stays empty for them.
            if (!partyData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CashCustomers))
                && !partyData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CashSuppliers))
                && !partyData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.CreditCardCustomers)))
            {
                // _pendingId is a shared counter that is incremented before use. Each call that
                // adds an entry moves it on by one, so the ids stay distinct across invoices built
                // in sequence.
                _pendingId++;
                // A negative balance becomes AccountPayables and any other balance becomes
                // AccountReceivables. The value is stored as its absolute amount, e.g. -70 gives
                // payables of 70.
                XElement pendingElement = new XElement("PendingData", 
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("PendingId", _pendingId),
                                                    new XAttribute("RNo", 1),
                                                    new XAttribute("PendingTypeId", Convert.ToInt32(balance < 0 ? PendingType.AccountPayables : PendingType.AccountReceivables)),
                                                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                    new XAttribute("PendingBaseId", filterList[0].Party.Id),
                                                    new XAttribute("PendingItemId", 0),
                                                    new XAttribute("PendingValue", Math.Abs(balance)),
                                                    new XAttribute("PendingToBranchId",0)                                                    
                                               );
                xelement.Add(pendingElement);
            }

            return xelement;
        }

        /// <summary>
        /// Builds the single SummaryData element with the invoice totals summed over all rows. Its
        /// charges, deductions, payments, roundoff, bill value and balance come from the same
        /// calculation as the pending builder.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<SalesInvoicesBodyData> filterList)
        {
            decimal totalCharges = 0;
            decimal totalcDeductions = 0;
            decimal totalPayments = 0;
            decimal balance = 0;

            // Uses the same RefBillNo and positive-account filter as the pending builder, so the
            // two blocks agree on charges and deductions.
            var cDList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (cDList != null && cDList.Count > 0)
            {
                totalCharges = cDList.Sum(x => x.Charges);
                totalcDeductions = cDList.Sum(x => x.Deductions);
            }

            // Payments are matched the same way as in the pending builder.
            var pList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (pList != null && pList.Count > 0)
            {
                totalPayments = pList.Sum(x => x.Amount);
            }

            decimal inValue = 0;

            // The bill value is Net plus charges less deductions, rounded to zero decimals with
            // halves away from zero. For example, 1030.40 gives BillValue 1030 and Roundoff -0.40.
            inValue = (filterList.Sum(x => x.Net) + totalCharges) - totalcDeductions;
            var net25 = decimal.Round(inValue, 0, MidpointRounding.AwayFromZero);
            var diffNet = net25 - inValue;
            // Balance is the rounded bill value less payments. It is stored signed here, unlike
            // the absolute PendingValue.
            var balanceAmount = net25 - totalPayments;

            var xelement = new XElement("Summary");

            // Cess is folded into the EdCess total alongside education cess. BED, AddlVAT,
            // Adjusted, the bill discount fields, TDS and OtherCosts are written as 0.
            // RoundoffTypeId is the only value taken from _footerData.
            var xelementData = new XElement("SummaryData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                                    new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                                    new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                                    new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                                    new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                                                    new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                                                    new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                                    new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                                                    new XAttribute("BED", 0),
                                                    new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x=>x.Cess)),
                                                    new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                                                    new XAttribute("CST", filterList.Sum(x => x.CST)),
                                                    new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                                    new XAttribute("AddlVAT", 0),
                                                    new XAttribute("Net", filterList.Sum(x => x.Net)),
                                                    new XAttribute("Charges", totalCharges),
                                                    new XAttribute("Deductions", totalcDeductions),
                                                    new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                                    new XAttribute("Roundoff", diffNet),
                                                    new XAttribute("BillValue", net25),
                                                    new XAttribute("Adjusted", 0),
                                                    new XAttribute("Payment", totalPayments),
                                                    new XAttribute("Balance", balanceAmount),
                                                    new XAttribute("BillDiscRate", 0),
                                                    new XAttribute("BillDisc", 0),
                                                    new XAttribute("TDS", 0),
                                                    new XAttribute("OtherCosts", 0)
                                                     );
            // The Summary element always holds exactly one SummaryData child.
            xelement.Add(xelementData);

            return xelement;

        }


        #endregion


    }
}
