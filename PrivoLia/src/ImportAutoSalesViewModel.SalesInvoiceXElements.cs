/*
 * Builds the XML sections of a sales invoice from the view model's header, body rows and footer
 * totals: product lines, a bill-wise pending balance, ledger postings, stock ledger lines, a
 * summary and per-row tax accounts. Every row-wise builder walks _bodyDataSource with a 1-based
 * counter and skips the final row, so row numbers line up across the Products, Ledger, StockLedger
 * and BodyTaxAccounts sections. Each section carries or passes on the shared _menuItemId and
 * _transId, and row-level tax account ids that are not positive fall back to the header's contra
 * account. The products builder writes RNo into each included row, zeroes the last row's
 * quantities and recomputes the footer Qty and QtyInBase, which the summary reads, so it should
 * run before the summary is built. The pending builder advances the shared _pendingId each time it
 * writes an entry.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        #region Variables



        /// <summary>
        /// Lookup helper that the pending builder uses to fetch the party's master record so the
        /// party type can be checked.
        /// </summary>
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();

        #endregion

        #region Get

        #region Products
        /// <summary>
        /// Emits one ProductsData element per body row except the last, copying the row's
        /// quantities, rates, discounts and taxes together with invoice-level ids from the header.
        /// Many attributes are fixed zeros or empty strings, and DueDate, Date2 and Date3 take the
        /// current local date at the time of the call rather than the invoice date.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoice()
        {
            XElement xele = new XElement("Products");
            // The 1-based counter reaches _bodyDataSource.Count on the last row, which is why the
            // test below uses '<'. With 4 rows, rows 1 to 3 are written with RNo 1 to 3 and row 4
            // goes to the else branch.
            int rowNo = 0;
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rowNo = rowNo + 1;
                if (rowNo < _bodyDataSource.Count)
                {
                    // Writes the row number back into the body row, so the bound rows carry the
                    // same RNo as the emitted XML.
                    item.RNo = rowNo;
                    // ContraAccountId, LocationId, AgentId, TransporterId, DivisionId and BinId
                    // are header values repeated on every line, while ExecutiveId, SizeId, ColorId
                    // and Date1 (the expiry date string) come from the row itself.
                    XElement xeleData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rowNo),
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("CF", item.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", 0.0),
                        new XAttribute("BED", 0.0),
                        new XAttribute("EdCessRate", item.EdCessRate),
                        new XAttribute("EdCess", item.EdCess),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", item.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.00m),
                        new XAttribute("CustomsDuty", 0.00m),
                        new XAttribute("AddlDutyRate", 0.00m),
                        new XAttribute("AddlDuty", 0.00m),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.00m),
                        new XAttribute("SDiscRate", 0.00m),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0));

                    xele.Add(xeleData);
                }
                else
                {
                    // The final row is not written; its quantities are cleared so they no longer
                    // add to the totals.
                    item.Qty = 0.00m;
                    item.QtyInBase = 0.00m;

                    // The footer quantity totals are re-summed from _footerDataSource, not from
                    // _bodyDataSource. The summary reads these two fields, so its Qty values
                    // depend on this method having run; with an empty body this branch is never
                    // reached and the footer is left as it was.
                    _footerData.Qty = _footerDataSource.Sum(x => x.Qty);
                    _footerData.QtyInBase = _footerDataSource.Sum(x => x.QtyInBase);
                }
            }

            // An empty Products element is returned when there are zero or one body rows.
            return xele;
        }
        #endregion

        #region Pending
        /// <summary>
        /// Returns a Pending element holding at most one bill-wise balance entry for the invoice's
        /// party; it stays empty when the party's master type is either of the two debtor types
        /// checked below.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoices()
        {
            XElement xele = new XElement("Pending");

            // Fetches the party master by the header party id; the type check below dereferences
            // its BaseData directly.
            PrivoLia.PartyMstData partyMstDataObj = lh.GetPartyMstData(_headerData.Party.BaseData.Id);

            // Both comparisons must fail for an entry to be written, so a party typed
            // DEBTOR_OTHERS or DEBTOR_CUSTOMERS gets no pending entry.
            if (!(partyMstDataObj.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DEBTOR_OTHERS)))
                && !(partyMstDataObj.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DEBTOR_CUSTOMERS))))
            {
                // _pendingId is view-model state and is advanced before use, so each call that
                // writes an entry gets a new id; calling this method twice yields two different
                // ids.
                _pendingId = _pendingId + 1;
                // PendingValue is footer Net plus Charges minus Deductions, for example 1000 + 50
                // - 20 = 1030. RNo is fixed at 1 and the party id is stored as PendingBaseId.
                XElement xeleData = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", _pendingId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.BILLWISEPENDINGBALANCE)),
                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", (_footerData.Net + _footerData.Charges - _footerData.Deductions)),
                new XAttribute("PendingToBranchId", 0));

                xele.Add(xeleData);
            }

            return xele;

        }
        #endregion

        #region Ledger
        /// <summary>
        /// Builds ledger postings: for each body row except the last, one posting per non-zero
        /// AssVal, ST, EdCess, SHEdCess and VAT-or-CST amount, then on the last pass the
        /// invoice-level round-off, charges/deductions and discount postings. Each posting is
        /// appended to xeleMain by VoucherDataHelper.AddLedgerDataXElement, and row postings carry
        /// the same RNo as the Products section.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSI()
        {
            int rowNo = 0;
            XElement xeleMain = new XElement("Ledger");
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rowNo = rowNo + 1;

                // The last row gets no per-row postings, matching the other row-wise builders;
                // with a single body row no row postings are made at all.
                if (rowNo < _bodyDataSource.Count)
                {
                    #region AssVal
                    // The assessable value is posted to the header's contra account; a zero value
                    // produces no posting.
                    if (item.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsString,
                                                                            _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id,
                                                                                item.AssVal, 0.00m, item.LineInfo, 0, item.AssVal, 0.00m);
                    }

                    #endregion

                    #region Service 
                    if (item.ST != 0)
                    {
                        long taxAccountId = 0;
                        // The row's own tax account is used only when its id is positive; zero or
                        // negative ids fall back to the contra account. The same rule repeats for
                        // EdCess, SHEdCess, VAT and CST below.
                        if (item.STAccountId > 0)
                        {
                            taxAccountId = item.STAccountId;
                        }
                        else
                        {
                            taxAccountId = _headerData.ContraAccount.BaseData.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsString,
                                                                           _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId,
                                                                               item.ST, 0.00m, item.LineInfo, 0, item.ST, 0.00m);

                    }

                    #endregion

                    #region Educess
                    if (item.EdCess != 0)
                    {
                        long taxAccountId = 0;
                        if (item.EdCessAccountId > 0)
                        {
                            taxAccountId = item.EdCessAccountId;
                        }
                        else
                        {
                            taxAccountId = _headerData.ContraAccount.BaseData.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsString,
                                                                         _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId,
                                                                            item.EdCess, 0.00m, item.LineInfo, 0, item.EdCess, 0.00m);
                    }
                    #endregion

                    #region SHEducess
                    if (item.SHEdCess != 0)
                    {
                        long taxAccountId = 0;
                        if (item.SHEdCessAccountId > 0)
                        {
                            taxAccountId = item.SHEdCessAccountId;
                        }
                        else
                        {
                            taxAccountId = _headerData.ContraAccount.BaseData.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsString,
                                                                         _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId,
                                                                            item.SHEdCess, 0.00m, item.LineInfo, 0, item.SHEdCess, 0.00m);
                    }
                    #endregion

                    #region VAT / CST

                    // VAT and CST share one posting. VAT takes precedence whenever it is non-zero,
                    // so when both are non-zero only the VAT amount and account are posted; CST is
                    // posted only when VAT is zero.
                    if ((item.VAT != 0) || (item.CST != 0))
                    {
                        decimal _taxVal = 0;
                        long taxAccountId = 0;

                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                taxAccountId = item.VATAccountId;
                            }
                            else
                            {
                                taxAccountId = _headerData.ContraAccount.BaseData.Id;
                            }

                            _taxVal = item.VAT;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                taxAccountId = item.CSTAccountId;
                            }
                            else
                            {
                                taxAccountId = _headerData.ContraAccount.BaseData.Id;
                            }

                            _taxVal = item.CST;
                        }

                        // _taxVal and taxAccountId are whichever of VAT or CST was chosen above.
                        new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsString,
                                                                     _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId,
                                                                        _taxVal, 0.00m, item.LineInfo, 0, _taxVal, 0.00m);
                    }
                    #endregion
                }

                // The invoice-level blocks below sit inside the row loop but run only on the
                // last body row, so each is posted once.
                if (rowNo == _bodyDataSource.Count)
                {
                // Round-off is posted only when it is non-zero.
                if (_footerData.Roundoff != 0)
                {
                    long roundAccountId = 0;
                    // Settings are read from LoginUserSession at the moment the ledger is built.
                    GeneralSettingsRoundoffSettingsData gData = LoginUserSession._getGeneralSettingsData;
                    // A flag value of exactly 1 sends round-off to the configured sales round-off
                    // account; any other value sends it to the contra account.
                    if (gData.DoNotPostToSaleAccount == 1)
                    {
                        roundAccountId = gData.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        roundAccountId = _headerData.ContraAccount.BaseData.Id;
                    }

                    decimal roundoffAmtDr = 0.00m;
                    decimal roundoffAmtCr = 0.00m;
                    // roundoffAmt and roundoffAmt1 stay zero and fill the last two amount
                    // arguments of the call below.
                    decimal roundoffAmt1 = 0.00m;
                    decimal roundoffAmt = 0.00m;

                    // The sign picks the slot: a round-off of -0.40 sets roundoffAmtDr to 0.40 and
                    // leaves roundoffAmtCr at 0, while +0.40 sets roundoffAmtCr to 0.40. Only one
                    // of the two is ever non-zero.
                    if (_footerData.Roundoff < 0)
                    {
                        roundoffAmtDr = Math.Abs(_footerData.Roundoff);
                    }
                    else
                    {
                        roundoffAmtCr = _footerData.Roundoff;
                    }

                    // Round-off is posted with row number 0 and an empty narration, unlike the
                    // charges and discount postings, which carry the current rowNo, equal to the
                    // body row count at this point.
                    new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, 0, _headerData.DateAsString,
                                                                            _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, roundAccountId,
                                                                            roundoffAmtCr, roundoffAmtDr, string.Empty, 0, roundoffAmt, roundoffAmt1);
                }


                // Charges and deductions are posted together on the contra account when either is
                // non-zero. This call passes DateAsyyyyMMdd instead of DateAsString, and 1 in the
                // flag argument where the other postings pass 0.
                if ((_footerData.Charges != 0) || (_footerData.Deductions != 0))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd,
                                                _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id,
                                                _footerData.Charges, _footerData.Deductions, string.Empty, 1, _footerData.Charges, _footerData.Deductions);

                }

                // Discount and additional discount are summed into a single posting on the contra
                // account, with the header remarks as its narration. As with the blocks above,
                // this check runs only on the last pass of the row loop.
                if (((_footerData.Disc + _footerData.AddlDisc) != 0))
                {
                    // The combined discount goes in the second and last amount arguments with
                    // zeros in the first and third, the opposite placement from the AssVal and tax
                    // postings.
                    new VoucherDataHelper().AddLedgerDataXElement(xeleMain, _menuItemId, _transId, rowNo, _headerData.DateAsyyyyMMdd,
                                                _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id,
                                                0, (_footerData.Disc + _footerData.AddlDisc), _headerData.Remarks, 0, 0.00m, (_footerData.Disc + _footerData.AddlDisc));
                }
                }
            }


            // With an empty _bodyDataSource the loop never runs, so no invoice-level postings are
            // made and an empty Ledger element is returned.
            return xeleMain;

        }
        #endregion

        #region StockLedger
        /// <summary>
        /// Emits one stock movement per body row except the last, built by
        /// VoucherDataHelper.GetStockLedgerDataXElement from the header date, branch, location and
        /// storage bin and the row's product, Qty, Gross, size and colour. Two zero amounts are
        /// passed ahead of the quantity, and the row number matches the Products section.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSI()
        {
            XElement xeleMain = new XElement("StockLedger");

            int rowNo = 0;
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rowNo = rowNo + 1;
                // Same last-row exclusion as the other row-wise builders, so fewer than two rows
                // give an empty StockLedger element.
                if (rowNo < _bodyDataSource.Count)
                {
                    XElement xele = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rowNo,
                                                            _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, item.Product.Id, 0.00m, 0.00m, item.Qty, item.Gross,
                                                            item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0,
                                                            string.Empty, 0);

                    xeleMain.Add(xele);
                }
            }

            return xeleMain;

        }


        #endregion

        #region Summary
        /// <summary>
        /// Builds a single SummaryData entry from the footer totals; there is no loop, so it is
        /// produced even with an empty body.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoices()
        {
            XElement xeleMain = new XElement("Summary");
            // Qty and QtyInBase hold the values recomputed by the products builder if it has run.
            // Charges and Deductions come from BCharges and BDeductions, not the Charges and
            // Deductions used by the pending and ledger builders. BillValue is Net + BCharges -
            // BDeductions, for example 1000 + 30 - 10 = 1020, and BillDisc is Disc + AddlDisc, the
            // same sum the ledger posts as discount.
            XElement xele = new XElement("SummaryData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("Qty", _footerData.Qty),
                          new XAttribute("QtyInBase", _footerData.QtyInBase),
                          new XAttribute("Gross", _footerData.Gross),
                          new XAttribute("Disc", _footerData.Disc),
                          new XAttribute("AddlDisc", _footerData.AddlDisc),
                          new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                          new XAttribute("AssVal", _footerData.AssVal),
                          new XAttribute("ServiceTax", _footerData.ST),
                          new XAttribute("BED", 0.00m),
                          new XAttribute("EdCess", _footerData.EdCess),
                          new XAttribute("SHEdCess", _footerData.SHEdCess),
                          new XAttribute("CST", _footerData.CST),
                          new XAttribute("VAT", _footerData.VAT),
                          new XAttribute("AddlVAT", 0.00m),
                          new XAttribute("Net", _footerData.Net),
                          new XAttribute("Charges", _footerData.BCharges),
                          new XAttribute("Deductions", _footerData.BDeductions),
                          new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                          new XAttribute("Roundoff", _footerData.Roundoff),
                          new XAttribute("BillValue", (_footerData.Net + _footerData.BCharges - _footerData.BDeductions)
                          ),
                          new XAttribute("Adjusted", 0.00m),
                          new XAttribute("Payment", 0.00m),
                          new XAttribute("Balance", 0.00m),
                          new XAttribute("BillDiscRate", 0.00m),
                          new XAttribute("BillDisc", (_footerData.Disc + _footerData.AddlDisc)),
                          new XAttribute("TDS", 0.00m),
                          new XAttribute("OtherCosts", 0.00m));

            xeleMain.Add(xele);
            return xeleMain;
        }
        #endregion

        #region BodyTaxAccounts
        /// <summary>
        /// Emits, for each body row except the last, the five tax account ids for that row, each
        /// resolved as in the ledger builder: the row's id when positive, otherwise the header's
        /// contra account. BEDAccountId is always 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSparesInvoices()
        {
            XElement _xele = new XElement("BodyTaxAccounts");

            int rowNo = 0;
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rowNo = rowNo + 1;
                if (rowNo < _bodyDataSource.Count)
                {
                    // Every id is resolved whether or not the matching tax amount is non-zero, so
                    // a row with no VAT still lists a VAT account.
                    long vatAccountId = 0;
                    long cstAccountId = 0;
                    long stAccountId = 0;
                    long educessAccountId = 0;
                    long shEducessAccountId = 0;

                    if (item.VATAccountId > 0)
                        vatAccountId = item.VATAccountId;
                    else
                        vatAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (item.CSTAccountId > 0)
                        cstAccountId = item.CSTAccountId;
                    else
                        cstAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (item.STAccountId > 0)
                        stAccountId = item.STAccountId;
                    else
                        stAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (item.EdCessAccountId > 0)
                        educessAccountId = item.EdCessAccountId;
                    else
                        educessAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (item.SHEdCessAccountId > 0)
                        shEducessAccountId = item.SHEdCessAccountId;
                    else
                        shEducessAccountId = _headerData.ContraAccount.BaseData.Id;

                    // RNo lines up with the Products and Ledger row numbers, since the same
                    // counter and the same last-row exclusion are used.
                    XElement xele = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rowNo),
                        new XAttribute("VATAccountId", vatAccountId),
                        new XAttribute("CSTAccountId", cstAccountId),
                        new XAttribute("STAccountId", stAccountId),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", educessAccountId),
                        new XAttribute("SHEdCessAccountId", shEducessAccountId));

                    _xele.Add(xele);
                }
            }

            // An empty BodyTaxAccounts element results when there are fewer than two body rows.
            return _xele;

        }
        #endregion

        #endregion
    }
}
