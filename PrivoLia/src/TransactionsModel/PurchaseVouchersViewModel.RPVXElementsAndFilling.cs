/*
 * Builds the XML sent for an RPV purchase voucher from the view model's body rows, footer totals
 * and charge, import-cost and payment lists, and loads a saved voucher's XML back into the view
 * model. The products builder writes row numbers onto the body rows themselves. The ledger and
 * stock-valuation builders read those numbers back, so the products XML should be built before
 * them. Ledger and stock entries are made through VoucherDataHelper, with each InCC figure either
 * stored on the row or computed as the amount times the header ExchangeRate. The filling side
 * walks the saved XML and hands each named section to its own fill method, usually followed by
 * that section's summary refresh.
 */
using System;
using System.Xml.Linq;
namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Private Method/s
        #region RPV Methods
        /// <summary>
        /// Emits one ProductsData element per body row, repeating header-level ids such as
        /// location, agent, transporter and storage bin on every row. The row numbers it assigns
        /// are stored on the rows and later read by the ledger and stock-valuation builders. An
        /// empty body gives an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForRPV(bool editMode)
        {
            XElement productsXelement = new XElement("Products");
            int i = 0;
            // Only this local copy grows as new rows are numbered; the _maxRNo field is not
            // changed here.
            int maxRNo = _maxRNo;
            foreach (PurchaseVouchersBodyData UDT in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // In edit mode with RMA enabled, saved rows keep their RNo and only new rows
                    // (RNo 0) are numbered after the highest known number. For example, _maxRNo 5
                    // with rows numbered 3, 0, 1, 0 gives 3, 6, 1, 7. In every other case the rows
                    // are renumbered 1 to n in list order, overwriting any earlier numbers.
                    if (editMode && TalleTor.Constants.LoginUserOptions.EnableRMA)
                    {
                        if (UDT.RNo == 0)
                        {
                            maxRNo = maxRNo + 1;
                            UDT.RNo = maxRNo;
                        }
                    }
                    else
                    {
                        UDT.RNo = i;
                    }
                    decimal EdCess = 0;
                    decimal EdCessRate = 0;
                    // For the two IGST tax types, the EdCessRate and EdCess attributes carry the
                    // row's Cess figures. For any other tax type they carry the row's own EdCess
                    // figures. The tax type id is compared with the enum values converted to int.
                    if (UDT.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.InputIGST)) || UDT.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.OutputIGST)))
                    {
                        EdCessRate = UDT.CessRate;
                        EdCess = UDT.Cess;
                    }
                    else
                    {
                        EdCessRate = UDT.EdCessRate;
                        EdCess = UDT.EdCess;
                    }
                    // Some attribute slots are filled from row properties with other names, such
                    // as ProjectId from IsFQ, AreaId from Brand.Id and AddlDutyRate from PAVPQty,
                    // so any reader of this XML must use the attribute names. WarehouseId,
                    // DepartmentId, DivisionId, the customs-duty fields and UPLUG are always 0.
                    // Date2 and Date3 hold the local date at build time as yyyy-MM-dd.
                    XElement xEleData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", UDT.RNo),
                        new XAttribute("PendingId", UDT.PendingId),
                        new XAttribute("ProductId", UDT.Product.Id),
                        new XAttribute("ContraAccountId", UDT.ContraAccount.Id),
                        new XAttribute("UnitId", UDT.Unit.Id),
                        new XAttribute("Qty", UDT.Qty),
                        new XAttribute("CF", UDT.CF),
                        new XAttribute("FreeUnitId", UDT.FreeUnit.Id),
                        new XAttribute("FreeQty", UDT.FreeQty),
                        new XAttribute("FreeCF", UDT.FreeCF),
                        new XAttribute("MRP", UDT.MRP),
                        new XAttribute("MRPAmount", UDT.MRPAmount),
                        new XAttribute("Rate", UDT.Rate),
                        new XAttribute("Gross", UDT.Gross),
                        new XAttribute("DiscRate", UDT.DiscRate),
                        new XAttribute("Disc", UDT.Disc),
                        new XAttribute("AddlDiscRate", UDT.AddlDiscRate),
                        new XAttribute("AddlDisc", UDT.AddlDisc),
                        new XAttribute("GrossMinusDisc", UDT.GrossMinusDisc),
                        new XAttribute("AssVal", UDT.AssVal),
                        new XAttribute("ServiceTaxRate", UDT.STRate),
                        new XAttribute("ServiceTax", UDT.ST),
                        new XAttribute("BEDRate", UDT.BEDRate),
                        new XAttribute("BED", UDT.BED),
                        new XAttribute("EdCessRate", EdCessRate),
                        new XAttribute("EdCess", EdCess),
                        new XAttribute("SHEdCessRate", UDT.SHEdCessRate),
                        new XAttribute("SHEdCess", UDT.SHEdCess),
                        new XAttribute("CSTRate", UDT.CSTRate),
                        new XAttribute("CST", UDT.CST),
                        new XAttribute("VATRate", UDT.VATRate),
                        new XAttribute("VAT", UDT.VAT),
                        new XAttribute("Net", UDT.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", UDT.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", UDT.IsFQ),
                        new XAttribute("ProfitCentreId", UDT.ManualBarcode),
                        new XAttribute("CostCentreId", UDT.IsUnique),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", UDT.Brand.Id),
                        new XAttribute("BeatId", UDT.Category.Id),
                        new XAttribute("RouteId", UDT.SubCategory.Id),
                        new XAttribute("LineInfo", UDT.LineInfo),
                        new XAttribute("SizeId", UDT.Size.Id),
                        new XAttribute("DueDate", UDT.DueDateAsString),
                        new XAttribute("ColorId", UDT.Color.Id),
                        new XAttribute("Narration1", UDT.Narration1),
                        new XAttribute("Narration2", UDT.PartNo2),
                        new XAttribute("Narration3", UDT.ConsignmentNo),
                        new XAttribute("Narration4", UDT.Narration4),
                        new XAttribute("Narration5", UDT.Narration5),
                        new XAttribute("Date1", UDT.ExpiryDateAsString),
                        new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", UDT.PAVPQty),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", UDT.Type.Id),
                        new XAttribute("SubTypeId", UDT.SubType.Id),
                        new XAttribute("StyleId", UDT.Style.Id),
                        new XAttribute("VariantId", UDT.Variant.Id),
                        new XAttribute("MarginRate", UDT.MarginPercentage),
                        new XAttribute("SDiscRate", UDT.SaleDiscPercentage),
                        new XAttribute("RackId", UDT.Rack.Id),
                        new XAttribute("StyleNo", UDT.StyleNo),
                        new XAttribute("UPLUG", 0)
                    );
                    productsXelement.Add(xEleData);
                }
            }

            return productsXelement;
        }

        /// <summary>
        /// Builds the Ledger element through AddLedgerDataXElement. Its arguments here are: row
        /// number, date, branch, party, account, two amount slots, line info, a section code, and
        /// two InCC slots. The round-off call shows the amount slots take debit then credit. The
        /// section code is 0 for body rows, 1 for charges and import costs, and 2 for payments.
        /// Body-row postings come first, then bill discount, round off, charges, import costs and
        /// payments, each only when its footer total is nonzero.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForRPV()
        {
            XElement _xleLedgerData = new XElement("Ledger");
            int i = 0;
            foreach (PurchaseVouchersBodyData UDE in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // Assessable value is credited to the row's contra account using the row's
                    // stored AssValInCC, not a product with the exchange rate as the taxes below
                    // use. A row with AssVal 0 posts nothing here.
                    if (UDE.AssVal != 0)
                    {
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, UDE.ContraAccount.Id, 0, UDE.AssVal, UDE.LineInfo, 0, 0, UDE.AssValInCC);
                    }
                    // Each tax below follows the same pattern. It posts to its own account when
                    // that id is greater than zero, otherwise to the row's contra account, and the
                    // credit InCC is the tax times ExchangeRate. For example, ST 18 at rate 1.5
                    // gives 27.
                    if (UDE.ST != 0)
                    {
                        long accountId = 0;
                        if (UDE.STAccountId > 0)
                            accountId = UDE.STAccountId;
                        else
                            accountId = UDE.ContraAccount.Id;
                        decimal CreditInCC = (UDE.ST * _headerData.ExchangeRate);
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDE.ST, UDE.LineInfo, 0, 0, CreditInCC);
                    }
                    if (UDE.BED != 0)
                    {
                        long accountId = 0;
                        if (UDE.BEDAccountId > 0)
                            accountId = UDE.BEDAccountId;
                        else
                            accountId = UDE.ContraAccount.Id;
                        decimal CreditInCC = UDE.BED * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDE.BED, UDE.LineInfo, 0, 0, CreditInCC);
                    }
                    if (UDE.Cess != 0)
                    {
                        long accountId = 0;
                        if (UDE.CessAccountId > 0)
                            accountId = UDE.CessAccountId;
                        else
                            accountId = UDE.ContraAccount.Id;
                        decimal CreditInCC = UDE.Cess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDE.Cess, UDE.LineInfo, 0, 0, CreditInCC);
                    }
                    if (UDE.EdCess != 0)
                    {
                        long accountId = 0;
                        if (UDE.EdCessAccountId > 0)
                            accountId = UDE.EdCessAccountId;
                        else
                            accountId = UDE.ContraAccount.Id;
                        decimal CreditInCC = UDE.EdCess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDE.EdCess, UDE.LineInfo, 0, 0, CreditInCC);
                    }

                    if (UDE.SHEdCess != 0)
                    {
                        long accountId = 0;
                        if (UDE.SHEdCessAccountId > 0)
                            accountId = UDE.SHEdCessAccountId;
                        else
                            accountId = UDE.ContraAccount.Id;
                        decimal CreditInCC = UDE.SHEdCess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDE.SHEdCess, UDE.LineInfo, 0, 0, CreditInCC);
                    }

                    // VAT takes precedence over CST on a row, so only one of them is posted. VAT
                    // 10 with CST 5 gives a single credit of 10 to the VAT account; CST posts only
                    // when VAT is zero.
                    if (UDE.VAT != 0 || UDE.CST != 0)
                    {
                        decimal _tax = 0;
                        decimal _taxCC = 0;
                        long accountId = 0;
                        if (UDE.VAT != 0)
                        {
                            if (UDE.VATAccountId > 0)
                                accountId = UDE.VATAccountId;
                            else
                                accountId = UDE.ContraAccount.Id;
                            _tax = UDE.VAT;
                            _taxCC = UDE.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (UDE.CSTAccountId > 0)
                                accountId = UDE.CSTAccountId;
                            else
                                accountId = UDE.ContraAccount.Id;
                            _tax = UDE.CST;
                            _taxCC = UDE.CST * _headerData.ExchangeRate;
                        }
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, UDE.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, _tax, UDE.LineInfo, 0, 0, _taxCC);
                    }
                }
            }
            //Bill Billdisc
            if (_footerData.BillDisc != 0)
            {
                // The bill discount goes into the debit slot against the header contra account,
                // with row number 0 and no line info. Its product with the exchange rate fills the
                // debit InCC slot.
                decimal CreditInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, _footerData.BillDisc, 0.0M, string.Empty, 0, CreditInCC, 0.0M);
            }
            //Round Off
            if (_footerData.Roundoff != 0)
            {
                decimal debit = 0;
                decimal credit = 0;
                decimal _debitInCC = 0, _creditInCC = 0;
                // The sign picks the side. A negative round off becomes a debit of its absolute
                // value, and a positive one a credit, so -0.40 posts debit 0.40 and credit 0 to
                // the round-off account. Math.Abs keeps both InCC figures non-negative.
                if (_footerData.Roundoff < 0)
                {
                    debit = Math.Abs(_footerData.Roundoff);
                    _debitInCC = Math.Abs(debit * _headerData.ExchangeRate);
                }
                else
                {
                    credit = _footerData.Roundoff;
                    _creditInCC = Math.Abs(credit * _headerData.ExchangeRate);
                }
                new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, debit, credit, string.Empty, 0, _debitInCC, _creditInCC);
            }

            #region Charges Deductions
            //Charges Deductions
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // j is incremented before the bound test and also serves as the row number, so
                // charge rows are numbered from 1. The last item of the collection is not posted
                // by this loop. Import costs and payments below count the same way.
                int j = 0;
                foreach (PrivoLia.TransactionsModel.ChargesDeductionData UDC in _chargesDeductionDataSource)
                {
                    j++;
                    if (j < _chargesDeductionDataSource.Count)
                    {
                        // Each tax on a charge posts to its own account when one is set, otherwise
                        // to the charge's account. The tax amount times the header exchange rate
                        // is the company-currency credit.
                        if (UDC.VAT != 0)
                        {
                            long accountId = 0;
                            if (UDC.VATAccountId > 0)
                                accountId = UDC.VATAccountId;
                            else
                                accountId = UDC.Account.Id;
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDC.VAT, UDC.LineInfo, 1, 0, UDC.VAT * _headerData.ExchangeRate);
                        }
                        if (UDC.ST != 0)
                        {
                            long accountId = 0;
                            if (UDC.STAccountId > 0)
                                accountId = UDC.STAccountId;
                            else
                                accountId = UDC.Account.Id;
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDC.ST, UDC.LineInfo, 1, 0, UDC.ST * _headerData.ExchangeRate);
                        }
                        if (UDC.Cess != 0)
                        {
                            long accountId = 0;
                            if (UDC.CessAccountId > 0)
                                accountId = UDC.CessAccountId;
                            else
                                accountId = UDC.Account.Id;
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDC.Cess, UDC.LineInfo, 1, 0, UDC.Cess * _headerData.ExchangeRate);
                        }
                        if (UDC.CST != 0)
                        {
                            long accountId = 0;
                            if (UDC.CSTAccountId > 0)
                                accountId = UDC.CSTAccountId;
                            else
                                accountId = UDC.Account.Id;
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0, UDC.CST, UDC.LineInfo, 1, 0, UDC.CST * _headerData.ExchangeRate);
                        }
                        // After its taxes, each charge row posts its own line to the charge
                        // account. Deductions go in the debit slot and Charges in the credit slot,
                        // using the row's stored InCC amounts.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, UDC.Account.Id, UDC.Deductions, UDC.Charges, UDC.LineInfo, 1, UDC.DeductionsInCC, UDC.ChargesInCC);
                    }
                }
            }
            #endregion

            #region Import Costs
            //Import Costs
            if (_footerData.ICValue != 0)
            {
                int j = 0;
                foreach (ImportCostData UDI in _importCostsDataSource)
                {
                    j++;
                    if (j < _importCostsDataSource.Count)
                    {
                        // Import-cost lines pass the cost's Account.Id in the party slot, where
                        // other lines pass the header party. They credit Amount to the cost's
                        // ContraAccount with the stored AmountInCC and carry no line info.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, UDI.Account.Id, UDI.ContraAccount.Id, 0, UDI.Amount, string.Empty, 1, 0, UDI.AmountInCC);
                    }
                }
            }
            #endregion

            #region Payment
            //Payment
            if (_footerData.Payments != 0)
            {
                int j = 0;
                foreach (PaymentsData UDA in _paymentsDataSource)
                {
                    j++;
                    if (j < _paymentsDataSource.Count)
                    {
                        // Each payment is debited to its account with its stored AmountInCC, under
                        // section code 2.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(_xleLedgerData, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, UDA.Account.Id, UDA.Amount, 0, UDA.LineInfo, 2, UDA.AmountInCC, 0);
                    }
                }
            }


            #endregion

            return _xleLedgerData;
        }

        /// <summary>
        /// Builds the StockValuation element with one or two entries per body row through
        /// GetStockValuationDataXElement. Quantity is usually QtyInBase plus FreeQty, so 10 base
        /// units and 2 free give 12. Value is AssVal, with AssVal times ExchangeRate beside it.
        /// Each entry carries the RNo currently stored on the row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForRPV()
        {
            XElement _xleStockValuation = new XElement("StockValuation");
            int i = 0;
            foreach (PurchaseVouchersBodyData UDS in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // A RejectionOut row linked to a pending entry (PendingId above 0) gets an
                    // extra entry on the header TransitBin. This entry puts its quantity and
                    // values in the second quantity/value group, which the ordinary entry leaves
                    // at zero. Because the row still reaches the if/else below, it yields two
                    // elements.
                    if (UDS.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.RejectionOut) && UDS.PendingId > 0)
                    {
                        XElement xeleStockValData = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, UDS.RNo, _headerData.DateAsString, _headerData.TransitBin.Id, UDS.Product.Id, 0, 0, 0, UDS.QtyInBase + UDS.FreeQty, UDS.AssVal, UDS.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xleStockValuation.Add(xeleStockValData);
                    }

                    // A RevisedDebitNoteSQDoc row passes FreeQty as its quantity and prices only
                    // the per-unit difference times Qty. With AssValPerQty 12, PAVPQty 10 and Qty
                    // 5, the value is 2 × 5 = 10. Every other row writes QtyInBase plus FreeQty at
                    // the full AssVal into the StorageBin.
                    if (UDS.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.RevisedDebitNoteSQDoc))
                    {
                        decimal _pavpInc = UDS.AssValPerQty - UDS.PAVPQty;
                        decimal _value = _pavpInc * UDS.Qty;
                        XElement xeleStockValData = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, UDS.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, UDS.Product.Id, UDS.FreeQty, _value, _value * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xleStockValuation.Add(xeleStockValData);
                    }
                    else
                    {
                        XElement xeleStockValData = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, UDS.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, UDS.Product.Id, UDS.QtyInBase + UDS.FreeQty, UDS.AssVal, UDS.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xleStockValuation.Add(xeleStockValData);
                    }
                }
            }

            return _xleStockValuation;
        }

        /* To fill the Values of the editedVoucherNo to the Form in Edit Mode */
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForRPV(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Passes all three arguments straight through, adding no step of its own.
            FillingValuesForServerForRPV(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Each top-level child of the saved XML is treated as one record, and its child elements
        /// are handled in document order by name. Most sections refresh their summary right after
        /// filling, so a summary reflects only the sections loaded so far. Element names that match
        /// no branch are ignored, and MultiCurrencyBody is matched but does nothing.
        /// </summary>
        public void FillingValuesForServerForRPV(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement editXEle in editedDataXEle.Elements())
            {
                // Reset for every record. It stays an empty Data element unless
                // AcceptedRejectedInfo comes before Products in the same record while
                // requiredClear is true, because Products takes whatever value it holds at that
                // moment.
                XElement acceptedRejectedInfoXel = new XElement("Data");
                foreach (XElement edtXle in editXEle.Elements())
                {
                    if (edtXle.Name.ToString() == "Header")
                    {
                        // Header, AcceptedRejectedInfo, AddToCostValues and ToLocationHeader are
                        // applied only when requiredClear is true. Every branch from
                        // AutoFinanceGuarantor2Info down runs regardless of requiredClear.
                        if (requiredClear)
                        {
                            HeaderFillingValues(edtXle, editMode);
                        }
                    }

                    if (edtXle.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(edtXle, editMode);
                            acceptedRejectedInfoXel = edtXle;
                        }
                    }
                    if (edtXle.Name.ToString() == "AddToCostValues")
                    {
                        if (requiredClear)
                        {
                            AddToCostValuesFilling(edtXle);
                        }
                    }
                    // This test starts a fresh if/else chain, separate from the three checks
                    // above. The names below are tested only once ToLocationHeader has failed to
                    // match.
                    if (edtXle.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear)
                        {
                            ToLocationHeaderFillingValues(edtXle, editMode);
                        }
                    }
                    else if (edtXle.Name.ToString() == "AutoFinanceGuarantor2Info")
                    {
                        InfoHeaderFillingValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "Products")
                    {
                        // Body rows are loaded with PendingType.None, then the footer totals are
                        // recomputed from them.
                        BodyFillingValuesForRPV(edtXle, acceptedRejectedInfoXel, requiredClear, PendingType.None);
                        UpdateFooterData();
                    }
                    else if (edtXle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(edtXle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (edtXle.Name.ToString() == "OtherCosts")
                    {
                        OtherCostsFillingValues(edtXle);
                        UpdateOtherCostsSummary();
                    }
                    else if (edtXle.Name.ToString() == "AllocatedCosts")
                    {
                        // Two allocated-cost refreshes run, the summary data one first.
                        AllocatedCostsFillingValues(edtXle);
                        UpdateAllocatedCostsSummaryData();
                        UpdateAllocatedCostsSummary();
                    }
                    else if (edtXle.Name.ToString() == "ImportCosts")
                    {
                        ImportCostsFillingValues(edtXle);
                        UpdateImportCostsSummary();
                    }
                    else if (edtXle.Name.ToString() == "ProductMarginDetails")
                    {
                        // This section refreshes the allocated-cost summary before filling its
                        // margin details, the reverse of the fill-then-summarise order used
                        // elsewhere.
                        UpdateAllocatedCostsSummary();
                        BodyFillingMarginDetailsValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(edtXle);
                        UpdatePaymentsSummary();
                    }
                    else if (edtXle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(edtXle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (edtXle.Name.ToString() == "MultiCurrencyHeader")
                    {
                        FillingMultiCurrencyHeaderValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "Vendor")
                    {
                        FillingVendorValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "MultiCurrencyBody")
                    {
                    }
                    else if (edtXle.Name.ToString() == "InventoryLevels")
                    {
                        FillingInventoryLevelBodyValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "DefineInventoryLevelsHeader")
                    {
                        FillingInventoryLevelHeaderValues(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "StockTransfer")
                    {
                        HeaderFillingValuesForToLocation(edtXle, editMode);
                    }
                    else if (edtXle.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachment clearing runs before the record's documents are filled.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(edtXle);
                    }
                    else if (edtXle.Name.ToString() == "Pending")
                    {
                        // Pending ids are loaded only in edit mode; otherwise this section is
                        // skipped.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(edtXle);
                        }
                    }
                }
            }
        }      
        #endregion       
        #endregion
    }
}
