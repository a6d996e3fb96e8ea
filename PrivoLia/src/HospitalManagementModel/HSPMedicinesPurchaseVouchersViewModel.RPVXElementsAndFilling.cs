/*
 * Turns the purchase voucher's in-memory body, footer, charges, import-cost and payment
 * collections into XML elements, and loads a saved voucher's XML back into the view model. The
 * products builder numbers each body row by writing RNo onto the row objects. The ledger and
 * stock-valuation builders copy data.RNo into their own entries, so they match that numbering only
 * if the products builder has already run on the same rows. The ledger builder adds one entry per
 * nonzero row amount and tax, then footer-level entries, all through
 * VoucherDataHelper.AddLedgerDataXElement. The fill path walks the saved XML and hands each named
 * section to its own filling method, in most cases followed by a summary refresh.
 */
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region XMLPrepareing
        #region Get Data
        /// <summary>
        /// Builds a "Products" element with one "ProductsData" child per body row, in collection
        /// order, and assigns RNo to each row as a side effect. With an empty body the result is an
        /// empty "Products" element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForRPV(bool editMode)
        {
            XElement rootDataSourceXElement = new XElement("Products");
            // i counts rows already handled; it doubles as the 1-based line number when rows are
            // renumbered by position.
            int i = 0;
            // A local copy, so the _maxRNo field itself is never advanced. Two calls in edit mode
            // both start from the same value, but rows numbered by the first call are no longer 0
            // and keep their numbers.
            int maxRNo = _maxRNo;
            #region Preparing for all customers
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                // i is raised only inside this block, so before each test it equals the number of
                // rows already handled and is always below Count; every row passes.
                if (i < _bodyDataSource.Count)
                {
                    i = i + 1;
                    // In edit mode with the RMA option on, rows that already carry a line number
                    // keep it, and only new rows (RNo 0) get fresh numbers above the highest known
                    // one. Example: _maxRNo 5 and rows with RNo 3, 0, 0 end as 3, 6, 7.
                    if (editMode == true && TalleTor.Constants.LoginUserOptions.EnableRMA == true)
                    {
                        if (data.RNo == 0)
                        {
                            // Numbers are handed out in row order, one per new row, so two new
                            // rows never share a number within one call.
                            maxRNo = maxRNo + 1;
                            data.RNo = maxRNo;
                        }
                    }
                    else
                    {
                        // Otherwise every row is renumbered by position, 1 to n, overwriting any
                        // number it had. If row 2 of 3 is deleted, the old row 3 becomes 2.
                        data.RNo = i;
                    }


                    // For the Exempted or Excise tax types the row's Cess pair is written; for any
                    // other tax type the EdCess pair is written. Either way the values go out
                    // under the EdCessRate and EdCess attribute names.
                    decimal Cess = 0, CessRate = 0;
                    if ((data.taxTypeId == Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Exempted) ||
                            data.taxTypeId == Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Excise)))
                    {
                        CessRate = data.CessRate;
                        Cess = data.Cess;
                    }
                    else
                    {
                        CessRate = data.EdCessRate;
                        Cess = data.EdCess;
                    }

                    // Several generic slots carry row fields: ProjectId holds IsFQ, ProfitCentreId
                    // ManualBarcode, CostCentreId IsUnique, and AreaId, BeatId and RouteId the
                    // brand, category and subcategory ids. Narration2 and Narration3 hold PartNo2
                    // and ConsignmentNo, and AddlDutyRate holds PAVPQty. Location, agent,
                    // transporter and bin come from the header, so every row gets the same values.
                    // Date2 and Date3 are stamped with today's date as yyyy-MM-dd. Warehouse,
                    // department, division, customs duty and UPLUG are fixed at zero. Each id is
                    // read through a nested object, so all of those objects must be non-null.
                    XElement rootDataSourceXEleRow = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", data.RNo),
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", data.ContraAccount.Id),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", data.FreeUnit.Id),
                        new XAttribute("FreeQty", data.FreeQty),
                        new XAttribute("FreeCF", data.FreeCF),
                        new XAttribute("MRP", data.MRP),
                        new XAttribute("MRPAmount", data.MRPAmount),
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", data.DiscRate),
                        new XAttribute("Disc", data.Disc),
                        new XAttribute("AddlDiscRate", data.AddlDiscRate),
                        new XAttribute("AddlDisc", data.AddlDisc),
                        new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                        new XAttribute("AssVal", data.AssVal),
                        new XAttribute("ServiceTaxRate", data.STRate),
                        new XAttribute("ServiceTax", data.ST),
                        new XAttribute("BEDRate", data.BEDRate),
                        new XAttribute("BED", data.BED),
                        new XAttribute("EdCessRate", CessRate),
                        new XAttribute("EdCess", Cess),
                        new XAttribute("SHEdCessRate", data.SHEdCessRate),
                        new XAttribute("SHEdCess", data.SHEdCess),
                        new XAttribute("CSTRate", data.CSTRate),
                        new XAttribute("CST", data.CST),
                        new XAttribute("VATRate", data.VATRate),
                        new XAttribute("VAT", data.VAT),
                        new XAttribute("Net", data.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", data.IsFQ),
                        new XAttribute("ProfitCentreId", data.ManualBarcode),
                        new XAttribute("CostCentreId", data.IsUnique),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", data.Brand.Id),
                        new XAttribute("BeatId", data.Category.Id),
                        new XAttribute("RouteId", data.SubCategory.Id),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("DueDate", data.DueDateAsString),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", data.PartNo2),
                        new XAttribute("Narration3", data.ConsignmentNo),
                        new XAttribute("Narration4", data.Narration4),
                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", data.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.0m),
                        new XAttribute("CustomsDuty", 0.0m),
                        new XAttribute("AddlDutyRate", data.PAVPQty),
                        new XAttribute("AddlDuty", 0.0m),
                        new XAttribute("TypeId", data.Type.Id),
                        new XAttribute("SubTypeId", data.SubType.Id),
                        new XAttribute("StyleId", data.Style.Id),
                        new XAttribute("VariantId", data.Variant.Id),
                        new XAttribute("MarginRate", data.MarginPercentage),
                        new XAttribute("SDiscRate", data.SaleDiscPercentage),
                        new XAttribute("RackId", data.Rack.Id),
                        new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("UPLUG", 0));
                    // Rows are appended in collection order, so the XML order matches the grid
                    // order whatever RNo values were kept in edit mode.
                    rootDataSourceXElement.Add(rootDataSourceXEleRow);
                }
            }
            #endregion
            return rootDataSourceXElement;
        }

        /// <summary>
        /// Builds the "Ledger" element. For each body row it adds one entry for the assessable
        /// value and one per nonzero tax, then footer entries for bill discount and roundoff, then
        /// entries for charges and deductions, import costs and payments. Each footer section runs
        /// only when its footer total is nonzero. Every entry is appended to the root passed to
        /// AddLedgerDataXElement. Body-row entries put the amount in the second amount slot, the
        /// one the roundoff block fills with its credit value, and the converted amount in the last
        /// argument.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForRPV()
        {
            XElement rootLedgerSourceXElement = new XElement("Ledger");
            // As in the products builder, RowsCount is raised only inside the guard, so the guard
            // passes for every row.
            int RowsCount = 0;
            #region Package Seperator & Other Product Data & Other Product Charges Data in Ledger
            foreach (MedicinesPurchaseVouchersBodyData rowData in _bodyDataSource)
            {
                if (RowsCount < _bodyDataSource.Count)
                {
                    RowsCount = RowsCount + 1;
                    #region Assessible Value Ledger
                    // A zero assessable value adds no entry. The converted amount is the row's own
                    // AssValInCC, not one computed here from the header rate.
                    if (rowData.AssVal != 0)
                    {
                        // The twelfth argument is 0 for body-row entries, against 1 for charges
                        // and import costs and 2 for payments.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                rowData.ContraAccount.Id,
                                0.0m,
                                rowData.AssVal,
                                rowData.LineInfo,
                                0,
                                0.0m, rowData.AssValInCC);
                    }
                    #endregion
                    #region Service Tax Ledger
                    // Service tax posts to its own account when STAccountId is above 0, else to
                    // the row's contra account; the taxes below follow the same fallback rule.
                    if (rowData.ST != 0)
                    {
                        long accountId = 0;
                        if (rowData.STAccountId > 0)
                        {
                            accountId = rowData.STAccountId;
                        }
                        else
                        {
                            accountId = rowData.ContraAccount.Id;
                        }

                        // The converted amount is the tax times the header exchange rate; for
                        // example, ST 18 at rate 1.5 gives 27.
                        decimal tempGstInCC = rowData.ST * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                accountId,
                                0.0m,
                                rowData.ST,
                                rowData.LineInfo,
                                0,
                                0.0m, tempGstInCC);
                    }
                    #endregion
                    #region Basic Excise Duty Ledger
                    // A zero BED adds no entry; otherwise it posts to BEDAccountId when set, else
                    // to the contra account.
                    if (rowData.BED != 0)
                    {
                        long cessAccountId = 0;
                        if (rowData.BEDAccountId > 0)
                        {
                            cessAccountId = rowData.BEDAccountId;
                        }
                        else
                        {
                            cessAccountId = rowData.ContraAccount.Id;
                        }

                        // Same conversion as for service tax: BED 40 at rate 1.5 gives 60.
                        decimal CessInCC = rowData.BED * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                cessAccountId,
                                0.0m,
                                rowData.BED,
                                rowData.LineInfo,
                                0,
                                0.0m, CessInCC);
                    }
                    #endregion
                    #region Cess Ledger
                    // Cess and EdCess are posted as two separate entries, each from its own field.
                    // The products XML, by contrast, writes only one of the two pairs, chosen by
                    // tax type.
                    if (rowData.Cess != 0)
                    {
                        long cessAccountId = 0;
                        if (rowData.CessAccountId > 0)
                        {
                            cessAccountId = rowData.CessAccountId;
                        }
                        else
                        {
                            cessAccountId = rowData.ContraAccount.Id;
                        }

                        decimal CessInCC = rowData.Cess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                cessAccountId,
                                0.0m,
                                rowData.Cess,
                                rowData.LineInfo,
                                0,
                                0.0m, CessInCC);
                    }
                    #endregion
                    #region EDCess Ledger
                    if (rowData.EdCess != 0)
                    {
                        long cessAccountId = 0;
                        if (rowData.EdCessAccountId > 0)
                        {
                            cessAccountId = rowData.EdCessAccountId;
                        }
                        else
                        {
                            cessAccountId = rowData.ContraAccount.Id;
                        }

                        // EdCess falls back to the contra account when EdCessAccountId is 0 or
                        // less, like the other taxes.
                        decimal EdCessInCC = rowData.EdCess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                cessAccountId,
                                0.0m,
                                rowData.EdCess,
                                rowData.LineInfo,
                                0,
                                0.0m, EdCessInCC);
                    }
                    #endregion
                    #region SHEDCess Ledger
                    if (rowData.SHEdCess != 0)
                    {
                        long cessAccountId = 0;
                        if (rowData.SHEdCessAccountId > 0)
                        {
                            cessAccountId = rowData.SHEdCessAccountId;
                        }
                        else
                        {
                            cessAccountId = rowData.ContraAccount.Id;
                        }

                        // SHEdCess 5 at rate 2 gives a converted amount of 10.
                        decimal shedCessInCC = rowData.SHEdCess * _headerData.ExchangeRate;
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                cessAccountId,
                                0.0m,
                                rowData.SHEdCess,
                                rowData.LineInfo,
                                0,
                                0.0m, shedCessInCC);
                    }
                    #endregion
                    // VAT and CST share one entry. When VAT is nonzero, VAT alone is posted, even
                    // if CST is also nonzero; otherwise CST is posted. Example: VAT 0 and CST 12
                    // at rate 2 post 12, with 24 converted, to CSTAccountId or else the contra
                    // account.
                    if (rowData.VAT != 0.0m || rowData.CST != 0.0m)
                    {
                        #region Tax Ledger
                        decimal taxAmount = 0.0m;
                        decimal taxAmountInCC = 0.0m;
                        long taxAccountId = 0;

                        if (rowData.VAT != 0)
                        {
                            if (rowData.VATAccountId > 0)
                            {
                                taxAccountId = rowData.VATAccountId;
                            }
                            else
                            {
                                taxAccountId = rowData.ContraAccount.Id;
                            }
                            taxAmount = rowData.VAT;
                            // taxAmount and taxAmountInCC are set in both branches, so the zero
                            // initial values never reach the entry.
                            taxAmountInCC = rowData.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (rowData.CSTAccountId > 0)
                            {
                                taxAccountId = rowData.CSTAccountId;
                            }
                            else
                            {
                                taxAccountId = rowData.ContraAccount.Id;
                            }
                            taxAmount = rowData.CST;
                            taxAmountInCC = rowData.CST * _headerData.ExchangeRate;
                        }
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                rowData.RNo,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                taxAccountId,
                                0.0m,
                                taxAmount,
                                rowData.LineInfo,
                                0,
                                0.0m, taxAmountInCC);
                        #endregion
                    }
                }
            }
            //Bill Last Disc from Footer
            if (_footerData.BillDisc != 0)
            {
                // Bill discount posts once per voucher, with RNo 0 and no line info, to the
                // header's contra account. The amount goes in the first amount slot (the roundoff
                // block's debit slot), and its converted value goes in the thirteenth argument.
                decimal billDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                           rootLedgerSourceXElement,
                           _menuItemId,
                           _transId,
                           0,
                           _headerData.DateAsyyyyMMdd,
                           _headerData.Branch.Id,
                           _headerData.Party.Id,
                           _headerData.ContraAccount.Id,
                           _footerData.BillDisc,
                           0.0m,
                           string.Empty,
                           0,
                           billDiscInCC, 0.0m);
            }
            //Roundoff from Footer
            if (_footerData.Roundoff != 0)
            {
                // Roundoff goes into exactly one of the two slots, chosen by its sign, and posts
                // to the header's roundoff account with RNo 0. Example: roundoff -0.40 at rate 1
                // sets debit 0.40 and converted debit 0.40, and credit stays 0. A roundoff of
                // +0.25 sets credit 0.25 instead.
                decimal roundoffDebit = 0.0m;
                decimal roundoffCredit = 0.0m;
                decimal roundoffDebitInCC = 0.0m;
                decimal roundoffCreditInCC = 0.0m;
                if (_footerData.Roundoff < 0.0m)
                {
                    // Math.Abs turns the negative roundoff into a positive debit amount, so both
                    // slots only ever receive non-negative roundoff values.
                    roundoffDebit = Math.Abs(_footerData.Roundoff);
                    roundoffDebitInCC = Math.Abs((roundoffDebit * _headerData.ExchangeRate));
                }
                else
                {
                    roundoffCredit = _footerData.Roundoff;
                    roundoffCreditInCC = Math.Abs((roundoffCredit * _headerData.ExchangeRate));
                }
                new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                           rootLedgerSourceXElement,
                           _menuItemId,
                           _transId,
                           0,
                           _headerData.DateAsyyyyMMdd,
                           _headerData.Branch.Id,
                           _headerData.Party.Id,
                           _headerData.RoundoffAccount.Id,
                           roundoffDebit,
                           roundoffCredit,
                           string.Empty,
                           0,
                           roundoffDebitInCC, roundoffCreditInCC);
            }
            #endregion
            #region Charges and Deductions
            // Charges and deductions are posted only when the footer shows a nonzero total for
            // either one. Items take their position, starting at 1, as RNo.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int i = 0;
                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    // Here i is raised before the test, unlike the body loops, so the last item is
                    // never posted. With 3 items, positions 1 and 2 are posted and position 3 is
                    // skipped. The import-cost and payment loops below behave the same way.
                    i = i + 1;
                    if (i < _chargesDeductionDataSource.Count)
                    {
                        #region VAT Ledger
                        // Each nonzero tax on a charge line gets its own entry. It posts to that
                        // tax's account id when above 0, else to the line's own account, with the
                        // line position as RNo.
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
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                i,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                accountId,
                                0.0m,
                                data.VAT,
                                data.LineInfo,
                                1,
                                0.0m, data.VAT);
                        }
                        #endregion
                        #region Service Tax Ledger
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
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                i,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                accountId,
                                0.0m,
                                data.ST,
                                data.LineInfo,
                                1,
                                0.0m, data.ST);
                        }
                        #endregion
                        #region Cess Ledger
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
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                i,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                accountId,
                                0.0m,
                                data.Cess,
                                data.LineInfo,
                                1,
                                0.0m, data.Cess);
                        }
                        #endregion
                        #region CST Ledger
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
                            new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                i,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                accountId,
                                0.0m,
                                data.CST,
                                data.LineInfo,
                                1,
                                0.0m, data.CST);
                        }
                        #endregion
                        // The main entry for each charge line is added even when both of its
                        // amounts are zero. Deductions take the first amount slot and charges the
                        // second, each with its own precomputed converted value.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                            rootLedgerSourceXElement,
                            _menuItemId,
                            _transId,
                            i,
                            _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id,
                            _headerData.Party.Id,
                            data.Account.Id,
                            data.Deductions,
                            data.Charges,
                            data.LineInfo,
                            1,
                            data.DeductionsInCC,
                            data.ChargesInCC);
                    }
                }
            }
            #endregion
            #region ICS values
            // Import costs are posted only when the footer import-cost value is nonzero.
            if (_footerData.ICValue != 0)
            {
                int i = 0;
                foreach (ImportCostData data in _importCostsDataSource)
                {
                    i = i + 1;
                    if (i < _importCostsDataSource.Count)
                    {
                        // The party argument here is the cost line's own Account.Id instead of the
                        // header party, and the posting account is the line's ContraAccount.Id.
                        // The amount goes in the second slot, with AmountInCC as its converted
                        // value.
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                            rootLedgerSourceXElement,
                            _menuItemId,
                            _transId,
                            i,
                            _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.Id,
                            data.Account.Id,
                            data.ContraAccount.Id,
                            0.0m,
                            data.Amount,
                            string.Empty,
                            1,
                            0.0m, data.AmountInCC);
                    }
                }
            }
            #endregion
            #region Payments
            // Payments are posted only when the footer payments total is nonzero. Each goes to its
            // own account against the header party, with the amount in the first slot and
            // AmountInCC in the thirteenth argument.
            if (_footerData.Payments != 0)
            {
                int i = 0;
                foreach (PaymentsData data in _paymentsDataSource)
                {
                    i = i + 1;
                    if (i < _paymentsDataSource.Count)
                    {
                        new TalleTor.Helpers.VoucherDataHelper().AddLedgerDataXElement(
                                rootLedgerSourceXElement,
                                _menuItemId,
                                _transId,
                                i,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                data.Account.Id,
                                data.Amount,
                                0.0m,
                                data.LineInfo,
                                2,
                                data.AmountInCC, 0.0m);
                    }
                }
            }
            #endregion
            return rootLedgerSourceXElement;
        }

        /// <summary>
        /// Builds the "StockValuation" element from the body rows, one or two entries per row
        /// depending on its pending type. Each entry is made by
        /// VoucherDataHelper.GetStockValuationDataXElement and added in row order. Dates use the
        /// header's DateAsString, whereas the ledger uses DateAsyyyyMMdd. An empty body gives an
        /// empty element.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForRPV()
        {
            XElement rootStockValuationSourceXElement = new XElement("StockValuation");
            int i = 0;

            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                // As in the products builder, i rises only inside the guard, so every row passes.
                if (i < _bodyDataSource.Count)
                {
                    i = i + 1;
                    // A row pending against a goods inspection note, with PendingId above 0, gets
                    // an entry at the header's transit bin. That entry carries QtyInBase plus
                    // FreeQty and the assessable value in the second triple of amount arguments,
                    // leaving the first triple zero. The next test is a separate if, not an
                    // else-if, so such a row also gets a storage-bin entry from the else branch
                    // below.
                    if (data.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.GoodsInspectionNote)
                        && data.PendingId > 0)
                    {
                        #region POtherReceipts - In quality check location
                        XElement rootVMItemSourceXEle = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(
                            _menuItemId,
                            _transId,
                            data.RNo,
                            _headerData.DateAsString,
                            _headerData.TransitBin.Id,
                            data.Product.Id,
                            0.0m,
                            0.0m,
                            0.0m,
                            data.QtyInBase + data.FreeQty,
                            data.AssVal,
                            data.AssVal * _headerData.ExchangeRate,
                            _headerData.Currency.Id,
                            _headerData.ExchangeRate,
                            0);
                        rootStockValuationSourceXElement.Add(rootVMItemSourceXEle);
                        #endregion
                    }

                    // Purchase-order rows enter the storage bin with only FreeQty. The value is
                    // the per-quantity assessable value less PAVPQty (the value written as
                    // AddlDutyRate in the products XML), times Qty.
                    if (data.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseOrder))
                    {
                        #region POtherReceipts into inventory - Free Stock FIFO Tag Values
                        // Example: AssValPerQty 10, PAVPQty 8 and Qty 5 give (10 - 8) × 5 = 10, or
                        // 15 converted at rate 1.5.
                        decimal assValPerQtyWithOutFree = data.AssValPerQty - data.PAVPQty;
                        decimal assValFreeQty = assValPerQtyWithOutFree * data.Qty;
                        XElement rootVMItemSourceXEle = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(
                                _menuItemId,
                                _transId,
                                data.RNo,
                                _headerData.DateAsString,
                                _headerData.StorageBin.Id,
                                data.Product.Id,
                                data.FreeQty,
                                assValFreeQty,
                                assValFreeQty * _headerData.ExchangeRate,
                                0.0m,
                                0.0m,
                                0.0m,
                                _headerData.Currency.Id,
                                _headerData.ExchangeRate,
                                0);
                        rootStockValuationSourceXElement.Add(rootVMItemSourceXEle);
                        #endregion
                    }
                    else
                    {
                        #region RPV, PInv, PReceipt - Damage + Free to Inventory on Checking
                        // Every other pending type, goods inspection rows included, enters the
                        // storage bin with QtyInBase plus FreeQty and the full assessable value in
                        // the first triple. The converted value is AssVal times the header rate;
                        // for example, AssVal 200 at rate 1.5 gives 300.
                        XElement rootVMItemSourceXEle = new TalleTor.Helpers.VoucherDataHelper().GetStockValuationDataXElement(
                            _menuItemId,
                            _transId,
                            data.RNo,
                            _headerData.DateAsString,
                            _headerData.StorageBin.Id,
                            data.Product.Id,
                            data.QtyInBase + data.FreeQty,
                            data.AssVal,
                            data.AssVal * _headerData.ExchangeRate,
                            0.0m,
                            0.0m,
                            0.0m,
                            _headerData.Currency.Id,
                            _headerData.ExchangeRate,
                            0);
                        rootStockValuationSourceXElement.Add(rootVMItemSourceXEle);
                        #endregion
                    }
                }
            }
            return rootStockValuationSourceXElement;
        }
        #endregion
        #region Call User
        /// <summary>
        /// Entry point for loading an edited voucher; it passes all three arguments unchanged to
        /// FillingValuesForServerForRPV.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForRPV(
            XElement editedDataXEle,
            bool requiredClear,
            bool editMode)
        {
            #region Central Methode
            FillingValuesForServerForRPV(editedDataXEle, requiredClear, editMode);
            #endregion
        }
        #endregion
        #endregion
        #region Filling Central Methode For RPV
        /// <summary>
        /// Treats each child of editedDataXEle as one data root and each child of that root as a
        /// section, choosing the filling method by element name. Names are compared through
        /// XName.ToString(), which gives "{namespace}name" for a namespaced element, so only
        /// elements without a namespace match. Sections with any other name are skipped. When
        /// requiredClear is false, Header, AcceptedRejectedInfo, AddToCostValues and
        /// ToLocationHeader are ignored, while the other sections are still filled.
        /// </summary>
        public void FillingValuesForServerForRPV(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement rootDataXEle in editedDataXEle.Elements())
            {
                // Starts empty for each root. The AcceptedRejectedInfo section replaces it, so
                // that section reaches the body filling only when it comes before "Products" in
                // the same root and requiredClear is true. Otherwise the body filling gets this
                // empty "Data" element.
                XElement pendingXEleForRPV = new XElement("Data");

                foreach (XElement dataXEle in rootDataXEle.Elements())
                {
                    #region Header
                    // The first three tests are independent ifs, and the ToLocationHeader test
                    // starts the else-if chain. Since every name is distinct, at most one branch
                    // runs per section.
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(dataXEle, editMode);
                        }
                    }
                    #endregion
                    #region AcceptedRejected
                    if (dataXEle.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear == true)
                        {
                            AcceptedRejectedInfoFillingValues(dataXEle, editMode);
                            pendingXEleForRPV = dataXEle;
                        }
                    }
                    #endregion
                    #region AddToCostValues refreshing
                    if (dataXEle.Name.ToString() == "AddToCostValues")
                    {
                        if (requiredClear == true)
                        {
                            AddToCostValuesFilling(dataXEle);
                        }
                    }
                    #endregion
                    #region To Location
                    if (dataXEle.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear == true)
                        {
                            ToLocationHeaderFillingValues(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "AutoFinanceGuarantor2Info")
                    {
                        // AutoFinanceGuarantor2Info sections are filled whatever the value of
                        // requiredClear.
                        InfoHeaderFillingValues(dataXEle);
                    }
                    #endregion Infos
                    #region Body
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        // Body rows are filled with PendingType.Current, and the footer is
                        // recomputed right after, so the footer totals follow the rows just
                        // loaded.
                        BodyFillingValuesForRPV(dataXEle, pendingXEleForRPV, requiredClear, TalleTor.LandevelEnums.PendingType.Current);
                        UpdateFooterData();
                    }
                    #endregion
                    #region ChargesDeductions
                    else if (dataXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataXEle);
                        // Each collection section is followed by its own summary refresh, so that
                        // summary reflects the rows just read.
                        UpdateChargedDeductionsSummary();
                    }
                    #endregion
                    #region OtherCosts
                    else if (dataXEle.Name.ToString() == "OtherCosts")
                    {
                        OtherCostsFillingValues(dataXEle);
                        UpdateOtherCostsSummary();
                    }
                    #endregion
                    #region AllocatedCosts
                    else if (dataXEle.Name.ToString() == "AllocatedCosts")
                    {
                        // Allocated costs refresh the summary data and then the summary, in that
                        // order.
                        AllocatedCostsFillingValues(dataXEle);
                        UpdateAllocatedCostsSummaryData();
                        UpdateAllocatedCostsSummary();
                    }
                    #endregion
                    #region ImportCosts
                    else if (dataXEle.Name.ToString() == "ImportCosts")
                    {
                        ImportCostsFillingValues(dataXEle);
                        UpdateImportCostsSummary();
                    }
                    #endregion
                    #region ProductMarginDetails
                    else if (dataXEle.Name.ToString() == "ProductMarginDetails")
                    {
                        // Here the allocated-cost summary is refreshed before the margin details
                        // are filled, not after.
                        UpdateAllocatedCostsSummary();
                        BodyFillingMarginDetailsValues(dataXEle);
                    }
                    #endregion
                    #region Summary
                    else if (dataXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(dataXEle);
                    }
                    #endregion
                    #region Payment
                    else if (dataXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(dataXEle);
                        UpdatePaymentsSummary();
                    }
                    #endregion
                    #region Bill Adjustment
                    else if (dataXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(dataXEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    #endregion
                    #region Multi Currency
                    else if (dataXEle.Name.ToString() == "MultiCurrencyHeader")
                    {
                        FillingMultiCurrencyHeaderValues(dataXEle);
                    }
                    else if (dataXEle.Name.ToString() == "Vendor")
                    {
                        // The MultiCurrencyBody branch that follows matches its name but has an
                        // empty body, so that section takes no effect and goes no further down the
                        // chain.
                        FillingVendorValues(dataXEle);
                    }
                    else if (dataXEle.Name.ToString() == "MultiCurrencyBody")
                    {
                    }
                    #endregion
                    #region Retail
                    else if (dataXEle.Name.ToString() == "InventoryLevels")
                    {
                        FillingInventoryLevelBodyValues(dataXEle);
                    }
                    else if (dataXEle.Name.ToString() == "DefineInventoryLevelsHeader")
                    {
                        FillingInventoryLevelHeaderValues(dataXEle);
                    }
                    #endregion
                    #region Stock Transfer
                    else if (dataXEle.Name.ToString() == "StockTransfer")
                    {
                        // The StockTransfer section fills the to-location header with the editMode
                        // flag, whatever the value of requiredClear.
                        HeaderFillingValuesForToLocation(dataXEle, editMode);
                    }
                    #endregion
                    #region VoucherDocuments
                    else if (dataXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachments are cleared and then filled from this section, in that
                        // order.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(dataXEle);
                    }
                    #endregion
                    #region Pending
                    else if (dataXEle.Name.ToString() == "Pending")
                    {
                        if (editMode == true)
                        {
                            // Pending ids are read only in edit mode; in other modes the Pending
                            // section is ignored.
                            FillingPendingIdForEdit(dataXEle);
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion
    }
}
