/*
 * Turns the rows of a jewellery opening-stock voucher into XML fragments: a Products element,
 * stock ledger and stock valuation elements in input and output forms, ledger postings in normal
 * and purchase-return forms, and accounting barcode rows. Every method walks _bodyDataSource in
 * order and leaves out its final entry; the footer loops over charges/deductions and payments
 * leave out their final entry too. GetProductsDataXElementRowWise writes RNo back onto each body
 * row. The input-side stock methods, the barcode-free ledger and the product rows all read that
 * RNo, so call it before them when numbers must be current. Amounts are converted with
 * _headerData.ExchangeRate.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        /// <summary>
        /// Builds one ProductsData element for each body row except the last, and assigns each
        /// row's RNo as it goes. The attribute names are a fixed column set. Many of them carry
        /// jewellery values under other names: MRP holds RawWeight, Rate holds Gold, BEDRate holds
        /// MakingCharges, and so on. Columns with no jewellery meaning are written as literal zeros
        /// or empty strings.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement productsDataXElement = new XElement("Products");

            // rNo counts the rows taken so far. maxRNo is a local copy of _maxRNo, so new numbers
            // handed out here never change the field itself.
            int rNo = 0;
            int maxRNo = _maxRNo;

            // The guard passes only while fewer than Count - 1 rows have been taken, so exactly
            // the final row is skipped. With 4 rows, rNo reaches 3 and the fourth row adds
            // nothing. An empty source yields an empty Products element.
            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;

                    // When editing with RMA enabled, a row that already has an RNo keeps it, and
                    // only rows with RNo 0 get numbers after maxRNo. For example, with _maxRNo 7
                    // and rows numbered 3, 0, 0, the rows become 3, 8, 9. In every other case,
                    // rows are renumbered 1, 2, 3 by position.
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        if (data.RNo == 0)
                        {
                            maxRNo++;
                            data.RNo = maxRNo;
                        }
                    }
                    else
                    {
                        // This overwrite runs on every call outside RMA edit mode, so earlier RNo
                        // values on the rows are replaced.
                        data.RNo = rNo;
                    }

                    decimal edCess = 0;
                    decimal edCessRate = 0;

                    // Rows taxed as ExciseCess or CustomDuty carry their cess in Cess and
                    // CessRate. Those values are moved into the EdCess columns. All other tax
                    // types use EdCess and EdCessRate directly.
                    if (data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.ExciseCess)) || data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.CustomDuty)))
                    {
                        edCessRate = data.CessRate;
                        edCess = data.Cess;
                    }
                    else
                    {
                        edCessRate = data.EdCessRate;
                        edCess = data.EdCess;
                    }

                    // DueDate and Date3 take the current clock rather than row data. DueDate is a
                    // DateTime attribute, while Date3 is written as a yyyy-MM-dd string.
                    // ProfitCentreId and CostCentreId hold ManualBarcode and IsUnique.
                    XElement purchaseDataXElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", data.RNo),
                        new XAttribute("PendingId", data.AgainstRNo),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", data.ContraAccount.Id),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", data.StoneCarat),
                        new XAttribute("FreeCF", data.StoneCF),
                        new XAttribute("MRP", data.RawWeight),
                        new XAttribute("MRPAmount", data.GrossWeight),
                        new XAttribute("Rate", data.Gold),
                        new XAttribute("Gross", data.GoldAmount),
                        new XAttribute("DiscRate", 0.000),
                        new XAttribute("Disc", 0.00),
                        new XAttribute("AddlDiscRate", data.WastagePercentage),
                        new XAttribute("AddlDisc", data.WastageGrams),
                        new XAttribute("GrossMinusDisc", data.WastageAmount),
                        new XAttribute("AssVal", data.AssVal),
                        new XAttribute("ServiceTaxRate", data.STRate),
                        new XAttribute("ServiceTax", data.ST),
                        new XAttribute("BEDRate", data.MakingCharges),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", edCessRate),
                        new XAttribute("EdCess", edCess),
                        new XAttribute("SHEdCessRate", data.StonesCharges),
                        new XAttribute("SHEdCess", data.StonesWeight),
                        new XAttribute("CSTRate", data.CSTRate),
                        new XAttribute("CST", data.CST),
                        new XAttribute("VATRate", data.VATRate),
                        new XAttribute("VAT", data.VAT),
                        new XAttribute("Net", data.Net),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", data.ManualBarcode),
                        new XAttribute("CostCentreId", data.IsUnique),
                        new XAttribute("BinId", data.StorageBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", data.PartNo2),
                        new XAttribute("Narration3", data.ConsignmentNo),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", data.ExpiryDate),
                        new XAttribute("Date2", data.DeliveryDate),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", data.GrossPlusWstWeight),
                        new XAttribute("CustomsDuty", data.TotalWeight),
                        new XAttribute("AddlDutyRate", data.GivenPercentage),
                        new XAttribute("AddlDuty", data.TotalAmount),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", data.AmountPlusWastageAmount),
                        new XAttribute("SDiscRate", data.ActualWeight),
                        new XAttribute("RackId", data.Rack.Id),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                    );
                    productsDataXElement.Add(purchaseDataXElement);
                }
            }

            return productsDataXElement;
        }

        /// <summary>
        /// Builds the input-side stock ledger for the opening stock. Each row except the last
        /// becomes one element keyed by the row's own RNo and dated with the header's
        /// AsAtDateAsString. Every row is included whatever its Qty. QtyInBase and TotalAmount go
        /// in the two positions right after the product id. Branch, location and bin come from the
        /// header, not from the row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS(bool editMode)
        {
            XElement stockLedgerXElementData = new XElement("StockLedger");
            int j = 0;
            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;
                    // A new VoucherDataHelper is created for each row. The element it returns is
                    // appended in body order.
                    XElement stockLedgerXElement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo,
                        _headerData.AsAtDateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                        data.QtyInBase, data.TotalAmount, 0, 0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    stockLedgerXElementData.Add(stockLedgerXElement);
                }
            }
            return stockLedgerXElementData;
        }

        /// <summary>
        /// Builds the output-side stock ledger. Only rows with Qty above zero count, and they are
        /// numbered by position k instead of by RNo. The header's DateAsString is used rather than
        /// the as-at date.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerXElementData = new XElement("StockLedger");

            int k = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                // k rises only for rows with a positive Qty, so the Count - 1 cap limits how many
                // qualifying rows are taken. With rows of Qty 0, 5, 5, k ends at 2 and both
                // positive rows are taken.
                if (k < _bodyDataSource.Count - 1 && data.Qty > 0)
                {
                    k++;

                    // A row with a nonzero PendingId still uses up a k number but adds no element.
                    // This leaves a gap in the numbering, for example 1 and 3.
                    if (data.PendingId == 0)
                    {
                        // Unlike the input form, the two slots after the product id are zero.
                        // QtyInBase and TotalAmount go in the following pair.
                        XElement stockLedgerXElement = GetStockLedgerDataXelement(_menuItemId, _transId, k, _headerData.DateAsString,
                           _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.TotalAmount,
                           data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        stockLedgerXElementData.Add(stockLedgerXElement);
                    }
                }
            }

            return stockLedgerXElementData;
        }

        /// <summary>
        /// Builds output-side stock valuation elements. It applies the same row filter and k
        /// numbering as the output stock ledger, so both element sets share row numbers.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement stockValuationXElementData = new XElement("StockValuation");

            int k = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (k < _bodyDataSource.Count - 1 && data.Qty > 0)
                {
                    k++;

                    if (data.PendingId == 0)
                    {
                        // The converted value is TotalAmount times ExchangeRate. For example, 1000
                        // at rate 1.5 gives 1500. Three leading zero slots come before QtyInBase,
                        // TotalAmount and the converted value, followed by currency and rate.
                        XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                           k, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.QtyInBase, data.TotalAmount,
                           data.TotalAmount * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuationXElementData.Add(stockValuationXElement);
                    }
                }
            }

            return stockValuationXElementData;
        }

        /// <summary>
        /// Builds input-side stock valuation elements. Each row except the last is keyed by its RNo
        /// and dated with the header's AsAtDateAsString. There is no Qty or PendingId filter.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForOS()
        {
            XElement stockValuationXElementData = new XElement("StockValuation");
            int j = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;

                    // QtyInBase, TotalAmount and the converted amount sit straight after the
                    // product id, in the mirror position of the output form. The three slots after
                    // them are zero.
                    XElement stockValuationXElement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo,
                        _headerData.AsAtDateAsString, _headerData.StorageBin.Id, data.Product.Id, data.QtyInBase,
                        data.TotalAmount, data.TotalAmount * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id,
                        _headerData.ExchangeRate, 0);
                    stockValuationXElementData.Add(stockValuationXElement);
                }
            }

            return stockValuationXElementData;
        }

        /// <summary>
        /// Builds the ledger postings for the voucher. First come per-row amount and tax lines,
        /// then single footer lines for bill discount and roundoff, then lines for each
        /// charge/deduction row and each payment row. The two amount arguments of
        /// AddLedgerDataXElement are used as a pair. By the roundoff variable names, the first slot
        /// is credit and the second is debit. Both slots are followed by their converted
        /// counterparts. The integer after LineInfo marks the source: 0 for body and footer, 1 for
        /// charges/deductions, 2 for payments.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerXElementData = new XElement("Ledger");

            int j = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;

                    // Each posting is skipped when its amount is zero. This way a row can add
                    // anywhere from zero to three lines: amount, ST, and one of VAT or CST.
                    if (data.TotalAmount != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData,
                            _menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id,
                            data.ContraAccount.Id, 0, data.TotalAmount, data.LineInfo, 0, 0, data.TotalAmount * _headerData.ExchangeRate);
                    }
                    // A tax line goes to the row's own tax account when its id is positive.
                    // Otherwise it falls back to the row's ContraAccount.
                    if (data.ST != 0)
                    {
                        long accountId = 0;
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal amount = data.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, data.RNo, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, data.ST, data.LineInfo, 0, 0, amount);

                    }
                    // VAT and CST share one posting. When both are nonzero, only VAT is posted and
                    // the CST amount is not written for that row.
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        decimal accAmount = 0;
                        decimal accAmountInCC = 0;
                        long accountId = 0;

                        if (data.VAT != 0)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            accAmount = data.VAT;
                            accAmountInCC = data.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            accAmount = data.CST;
                            accAmountInCC = data.CST * _headerData.ExchangeRate;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, data.RNo, _headerData.DateAsString,
                             _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, accAmount, data.LineInfo, 0, 0, accAmountInCC);

                    }
                }
            }
            // The bill discount goes to the header ContraAccount in the first amount slot with row
            // number 0. Its converted value is BillDisc times ExchangeRate.
            if (_footerData.BillDisc != 0)
            {
                decimal billDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;

                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, 0, _headerData.DateAsString,
                  _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, _footerData.BillDisc, 0, string.Empty, 0, billDiscInCC, 0);
            }

            // The roundoff sign picks the slot. For example, -0.40 at rate 2 goes to the first
            // slot as 0.40, with 0.80 converted. A value of 0.30 goes to the second slot as 0.30,
            // with 0.60 converted.
            if (_footerData.Roundoff != 0)
            {
                decimal enteredCreditAmount = 0;
                decimal enteredDebitAmount = 0;
                decimal enteredCreditAmountInCC = 0;
                decimal enteredDebitAmountInCC = 0;

                // Math.Abs on the converted amounts keeps them non-negative even if ExchangeRate
                // were negative.
                if (_footerData.Roundoff < 0)
                {
                    enteredCreditAmount = Math.Abs(_footerData.Roundoff);
                    enteredCreditAmountInCC = Math.Abs(enteredCreditAmount * _headerData.ExchangeRate);
                }
                else
                {
                    enteredDebitAmount = _footerData.Roundoff;
                    enteredDebitAmountInCC = Math.Abs(enteredDebitAmount * _headerData.ExchangeRate);
                }

                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, 0, _headerData.DateAsString,
                 _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, enteredCreditAmount, enteredDebitAmount,
                 string.Empty, 0, enteredCreditAmountInCC, enteredDebitAmountInCC);
            }
            // The loop runs only when the footer totals are nonzero, even though it posts each
            // row's own values. c is incremented before the check, so charges/deduction rows 1 to
            // Count - 1 are posted with c as their row number, and the last entry is skipped.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int c = 0;

                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    c++;
                    if (c < _chargesDeductionDataSource.Count)
                    {
                        // Each charge row's VAT, ST and CST are posted separately, unlike body
                        // rows where VAT wins over CST. Each one falls back to the row's Account
                        // when no tax account id is set.
                        if (data.VAT != 0)
                        {
                            long accountId = 0;

                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, data.VAT,
                                data.LineInfo, 1, 0, data.VAT * _headerData.ExchangeRate);
                        }

                        if (data.ST != 0)
                        {
                            long accountId = 0;

                            if (data.STAccountId > 0)
                            {
                                accountId = data.STAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, data.ST,
                                data.LineInfo, 1, 0, data.ST * _headerData.ExchangeRate);
                        }

                        if (data.CST != 0)
                        {
                            long accountId = 0;

                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, data.CST,
                                data.LineInfo, 1, 0, data.CST * _headerData.ExchangeRate);
                        }

                        // Every charge/deduction row posts one line to its Account, with
                        // Deductions in the first slot and Charges in the second. The converted
                        // values are the row's own InCC fields, not recomputed from ExchangeRate.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, data.Account.Id,
                            data.Deductions, data.Charges, data.LineInfo, 1, data.DeductionsInCC, data.ChargesInCC);
                    }
                }
            }
            // Payments are posted only when the footer payment total is nonzero. As with charges,
            // p counts from 1 and the last entry is skipped.
            if (_footerData.Payments != 0)
            {
                int p = 0;

                foreach (TransactionsModel.PaymentsData data in _paymentsDataSource)
                {
                    p++;
                    if (p < _paymentsDataSource.Count)
                    {
                        // The payment Amount goes in the first slot with its stored AmountInCC,
                        // using line type 2.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, p,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, data.Account.Id,
                            data.Amount, 0, data.LineInfo, 2, data.AmountInCC, 0);
                    }
                }
            }
            return ledgerXElementData;
        }

        /// <summary>
        /// Builds the ledger postings for a purchase return. It follows
        /// GetLedgerDataXElementRowWise, but every amount goes in the opposite slot. It also posts
        /// EdCess, SHEdCess and Cess per row and Cess per charge row. It has no bill discount line.
        /// Body lines are numbered by position j instead of RNo, and only rows with Qty above zero
        /// are taken.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturns()
        {
            XElement ledgerXElementData = new XElement("Ledger");

            int j = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                // As in the output stock methods, j rises only for rows with a positive Qty. The
                // Count - 1 cap therefore limits how many qualifying rows are taken, not which
                // position is skipped.
                if (j < _bodyDataSource.Count - 1 && data.Qty > 0)
                {
                    j++;
                    // The line is gated on AssVal being nonzero, but the amount posted is
                    // TotalAmount. Its converted value is TotalAmount times ExchangeRate.
                    if (data.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, data.ContraAccount.Id, data.TotalAmount, 0, data.LineInfo, 0, data.TotalAmount * _headerData.ExchangeRate, 0);
                    }
                    // Each tax amount posts on its own line in the first slot. Its own tax account
                    // is used when that id is positive; otherwise the row's ContraAccount is used.
                    if (data.ST != 0)
                    {
                        long accountId = 0;
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal amount = data.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, accountId, data.ST, 0, data.LineInfo, 0, amount, 0);

                    }
                    // The EdCess, SHEdCess and Cess lines all follow the same pattern: nonzero
                    // amount, own account id or ContraAccount, and converted value as amount times
                    // ExchangeRate.
                    if (data.EdCess != 0)
                    {
                        long accountId = 0;
                        if (data.EdCessAccountId > 0)
                        {
                            accountId = data.EdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal addlDiscountInCC = data.EdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, accountId, data.EdCess, 0, data.LineInfo, 0, addlDiscountInCC, 0);
                    }
                    if (data.SHEdCess != 0)
                    {
                        long accountId = 0;
                        if (data.SHEdCessAccountId > 0)
                        {
                            accountId = data.SHEdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal addlDiscountInCC = data.SHEdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, accountId, data.SHEdCess, 0, data.LineInfo, 0, addlDiscountInCC, 0);
                    }
                    if (data.Cess != 0)
                    {
                        long accountId = 0;
                        if (data.CessAccountId > 0)
                        {
                            accountId = data.CessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal addlDiscountInCC = data.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                            _headerData.Branch.Id, _headerData.Party.Id, accountId, data.Cess, 0, data.LineInfo, 0, addlDiscountInCC, 0);
                    }
                    // As in the non-return ledger, a row with both VAT and CST posts only the VAT.
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        decimal accAmount = 0;
                        decimal accAmountInCC = 0;
                        long accountId = 0;

                        if (data.VAT != 0)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            accAmount = data.VAT;
                            accAmountInCC = data.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            accAmount = data.CST;
                            accAmountInCC = data.CST * _headerData.ExchangeRate;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, j, _headerData.DateAsString,
                             _headerData.Branch.Id, _headerData.Party.Id, accountId, accAmount, 0, data.LineInfo, 0, accAmountInCC, 0);

                    }
                }
            }

            // The slot split by sign is computed exactly as in the non-return ledger. The call
            // below passes the debit value first, so each side lands in the opposite slot. The
            // line uses row number 1 instead of 0.
            if (_footerData.Roundoff != 0)
            {
                decimal enteredCreditAmount = 0;
                decimal enteredDebitAmount = 0;
                decimal enteredCreditAmountInCC = 0;
                decimal enteredDebitAmountInCC = 0;

                if (_footerData.Roundoff < 0)
                {
                    enteredCreditAmount = Math.Abs(_footerData.Roundoff);
                    enteredCreditAmountInCC = Math.Abs(enteredCreditAmount * _headerData.ExchangeRate);
                }
                else
                {
                    enteredDebitAmount = _footerData.Roundoff;
                    enteredDebitAmountInCC = Math.Abs(enteredDebitAmount * _headerData.ExchangeRate);
                }

                // This choice overwrites _headerData.RoundoffAccount, so any later reader of the
                // header sees the account picked here. When the setting is 1, the purchase
                // roundoff account from the session settings is used; otherwise it is the header
                // ContraAccount.
                GeneralSettingsRoundoffSettingsData settingsData = LoginUserSession._getGeneralSettingsData;

                if (settingsData.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = settingsData.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
                }

                // Only the account id is read from the reassigned RoundoffAccount.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, 1, _headerData.DateAsString,
                 _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, enteredDebitAmount, enteredCreditAmount, string.Empty, 0, enteredDebitAmountInCC, enteredCreditAmountInCC);
            }

            // Charge rows post VAT, ST, Cess and CST lines separately in the first slot. They then
            // post one Account line with Charges first and Deductions second, the reverse of the
            // non-return ledger. The final charges entry is skipped.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int c = 0;

                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    c++;
                    if (c < _chargesDeductionDataSource.Count)
                    {
                        if (data.VAT != 0)
                        {
                            long accountId = 0;

                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, data.VAT, 0,
                                data.LineInfo, 1, data.VAT * _headerData.ExchangeRate, 0);
                        }

                        if (data.ST != 0)
                        {
                            long accountId = 0;

                            if (data.STAccountId > 0)
                            {
                                accountId = data.STAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, data.ST, 0,
                                data.LineInfo, 1, data.ST * _headerData.ExchangeRate, 0);
                        }

                        // Cess on charge rows is posted only in this purchase-return form. It
                        // falls back to the row's Account when CessAccountId is not positive.
                        if (data.Cess != 0)
                        {
                            long accountId = 0;

                            if (data.CessAccountId > 0)
                            {
                                accountId = data.CessAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, data.Cess, 0,
                                data.LineInfo, 1, data.Cess * _headerData.ExchangeRate, 0);
                        }

                        if (data.CST != 0)
                        {
                            long accountId = 0;

                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, accountId, data.CST, 0,
                                data.LineInfo, 1, data.CST * _headerData.ExchangeRate, 0);
                        }

                        // The row's own ChargesInCC and DeductionsInCC are used as they are,
                        // swapped along with their amounts.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, c,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, data.Account.Id,
                            data.Charges, data.Deductions, data.LineInfo, 1, data.ChargesInCC, data.DeductionsInCC);
                    }
                }
            }
            // Payments go in the second slot here with their stored AmountInCC. This reverses the
            // first-slot posting used in GetLedgerDataXElementRowWise.
            if (_footerData.Payments != 0)
            {
                int p = 0;

                foreach (TransactionsModel.PaymentsData data in _paymentsDataSource)
                {
                    p++;
                    if (p < _paymentsDataSource.Count)
                    {
                        // p is both the loop counter and the row number, so payment lines are
                        // numbered 1 to Count - 1.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElementData, _menuItemId, _transId, p,
                            _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, data.Account.Id,
                            0, data.Amount, data.LineInfo, 2, 0, data.AmountInCC);
                    }
                }
            }
            return ledgerXElementData;
        }

        /// <summary>
        /// Builds AccountingBarcodes rows. For every body row except the last whose product passes
        /// the serial-number check, it writes one element per RMA entry in the row's RMADataSource.
        /// Location, bin, branch, currency and rate come from the header. The stone, wastage, gold
        /// and making values come from the body row.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForJewelleryOpening()
        {
            // One VoucherDataHelper is reused for all barcode elements in this method, while the
            // other methods create a new helper for each call.
            VoucherDataHelper voucherHelper = new VoucherDataHelper();
            XElement accountingBarcodesXElementData = new XElement("AccountingBarcodes");

            // rno is the body row's position, counting every row taken. k is a running count
            // across all RMA entries of all rows. For example, two rows with 2 and 3 serials give
            // k values 1 to 5 with rno 1,1,2,2,2.
            int rno = 0;
            int k = 0;

            foreach (JewelleryOpeningStockBodyData data in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    // The base-unit record is looked up by the product id and supplies the
                    // IsSerialNoProduct flag for the check below.
                    MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    // When the check fails, the row still uses up an rno number but adds no
                    // barcode elements.
                    if (bvh.ValidationForAllBarcodeTypes(unitData.IsSerialNoProduct))
                    {
                        // A row with an empty RMADataSource adds nothing and leaves k unchanged.
                        foreach (RMAData rmaData in data.RMADataSource)
                        {
                            k++;
                            // Each serial gets the quantity returned by GetRMAQty from the row's
                            // IsUnique flag, Qty and Product. Only rmaData.SerialNo changes
                            // between the elements of one row.
                            XElement stockValuationXElement = voucherHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, k, rno, _headerData.Branch.Id,
                                 _headerData.Location.Id, _headerData.StorageBin.Id, rmaData.SerialNo, data.Product.Id, data.Color.Id, data.Size.Id, 0, 0, 0,
                                 0, GetRMAQty(data.IsUnique, data.Qty, data.Product), 0, data.Gold, data.ConsignmentNo, data.PartNo2, data.RawWeight,
                                 data.WastageGrams, data.WastagePercentage, 0, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsString,
                                 data.MakingCharges, 0, 0, 0, 0, data.StonesCharges, data.StonesWeight,
                                 data.Rack.Id, string.Empty, 0, data.StoneCarat, data.GivenPercentage);
                            accountingBarcodesXElementData.Add(stockValuationXElement);
                        }
                    }
                }
            }

            // The element has no children when no row passed the check or no RMA entries exist.
            return accountingBarcodesXElementData;
        }
    }
}
