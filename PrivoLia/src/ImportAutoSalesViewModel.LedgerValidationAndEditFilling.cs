/*
 * Turns the grid rows and footer totals of an auto-sales voucher into XML ledger postings and
 * per-row tax-account records. It checks that the header is complete, resets the body and text
 * fields, and reloads a saved voucher's XML into the header, body and footer for editing. Every
 * method works on the same shared state: the row collection _bodyDataSource, the _headerData and
 * _footerData objects, and the _menuItemId and _transId keys stamped on each output row. When
 * reloading, the header fields are filled first, then the body rows, and only after that are the
 * footer totals summed again.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        #region Property ---> DataXElements
        /// <summary>
        /// Builds the "Ledger" element from the body rows. Each row adds up to three entries:
        /// AssVal, then one tax entry, then Disbursement. After the rows come one round-off entry
        /// and one entry for footer charges and deductions. Row entries carry their 1-based row
        /// number.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement LedgerDataXEle = new XElement("Ledger");
            int rNo = 0;
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rNo = rNo + 1;

                // The final row in the collection is never posted. With 3 rows, rows 1 and 2 are
                // processed and row 3 is skipped; with a single row, no row entries are produced
                // at all.
                if (rNo < _bodyDataSource.Count)
                {
                    // AssVal is posted to the header contra account. It goes in the first and
                    // third amount positions, the same positions where the round-off block passes
                    // its credit amounts.
                    if (item.AssVal != 0)
                        new VoucherDataHelper().AddLedgerDataXElement(LedgerDataXEle, _menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, item.AssVal, 0, item.LineInfo, 0, item.AssVal, 0);

                    // A row yields only one tax entry. When both VAT and CST are non-zero, VAT
                    // wins and CST is not posted for that row.
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal taxAmount = 0;
                        long taxAccountId = 0;
                        if (item.VAT != 0)
                        {
                            // VAT always posts to the header's Account, whatever the row's
                            // VATAccountId holds. GetBodyTaxAccountsDataXElement, by contrast,
                            // records the row-level VAT account.
                            taxAccountId = _headerData.Account.BaseData.Id;
                            taxAmount = item.VAT;
                        }
                        else if (item.CST != 0)
                        {
                            // A CSTAccountId of zero or less means the row has no own CST account,
                            // so the header contra account is used instead.
                            if (item.CSTAccountId > 0)
                                taxAccountId = item.CSTAccountId;
                            else
                                taxAccountId = _headerData.ContraAccount.BaseData.Id;
                            taxAmount = item.CST;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(LedgerDataXEle, _menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId, taxAmount, 0, item.LineInfo, 0, taxAmount, 0);
                    }

                    // Disbursement goes in the second and fourth amount positions, the debit-side
                    // slots by the round-off block's naming.
                    if (item.Disbursement != 0)
                        new VoucherDataHelper().AddLedgerDataXElement(LedgerDataXEle, _menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, 0, item.Disbursement, item.LineInfo, 0, 0, item.Disbursement);
                }
            }       // foreach (ImportAutoSalesBodyData item in _bodyDataSource)

            // A negative round-off becomes a debit of its absolute value and a positive one
            // becomes a credit. For example, -0.40 gives debitAmount = netDebitAmount = 0.40 and
            // both credit values 0. A round-off of +0.30 gives creditAmount = netCreditAmount =
            // 0.30. A zero round-off writes no entry.
            if (_footerData.Roundoff != 0)
            {
                decimal debitAmount = 0;
                decimal creditAmount = 0;
                decimal netDebitAmount = 0;
                decimal netCreditAmount = 0;
                if (_footerData.Roundoff < 0)
                {
                    debitAmount = Math.Abs(_footerData.Roundoff);
                    netDebitAmount = Math.Abs(debitAmount * 1);
                }
                else
                {
                    creditAmount = _footerData.Roundoff;
                    netCreditAmount = Math.Abs(creditAmount * 1);
                }

                long roundoffAccountId = 0;

                // The general settings decide the round-off account. A DoNotPostToSaleAccount
                // value of exactly 1 sends it to the configured sales round-off account; any other
                // value sends it to the header contra account.
                GeneralSettingsRoundoffSettingsData roundoffSettings = LoginUserSession._getGeneralSettingsData;
                if (roundoffSettings.DoNotPostToSaleAccount == 1)
                    roundoffAccountId = roundoffSettings.SalesRoundoffAccount.BaseData.Id;
                else
                    roundoffAccountId = _headerData.ContraAccount.BaseData.Id;

                // The round-off entry uses row number 0 and an empty line text, which sets it
                // apart from the per-row entries.
                new VoucherDataHelper().AddLedgerDataXElement(LedgerDataXEle, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, roundoffAccountId, creditAmount, debitAmount, string.Empty, 0, netCreditAmount, netDebitAmount);
            }

            // This entry reuses rNo as it stands after the loop, which equals the row count, for
            // example 3 when there are 3 rows. It passes 1 where row entries pass 0, and puts
            // footer-level Charges and Deductions into one entry. These come from
            // _footerData.Charges and Deductions, not from the BCharges and BDeductions row sums.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(LedgerDataXEle, _menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, _footerData.Charges, _footerData.Deductions, string.Empty, 1, _footerData.Charges, _footerData.Deductions);
            }

            return LedgerDataXEle;
        }

        /// <summary>
        /// Emits one "BodyTaxAccountsData" element per body row except the last, following the same
        /// rNo rule as the ledger builder. The element records the VAT and CST accounts resolved
        /// for that row.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement BodyTaxAccountsXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (ImportAutoSalesBodyData item in _bodyDataSource)
            {
                rNo = rNo + 1;

                if (rNo < _bodyDataSource.Count)
                {
                    long vatAccountId = 0;
                    long cstAccountId = 0;

                    // Any account id of zero or less falls back to the header contra account.
                    // Because of this the emitted VAT and CST ids are always the row's own
                    // positive id or the contra id.
                    if (item.VATAccountId > 0)
                        vatAccountId = item.VATAccountId;
                    else
                        vatAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (item.CSTAccountId > 0)
                        cstAccountId = item.CSTAccountId;
                    else
                        cstAccountId = _headerData.ContraAccount.BaseData.Id;

                    // The ST, BED, EdCess and SHEdCess account attributes are always written as 0.
                    XElement bodyTaxrow = new XElement("BodyTaxAccountsData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("VATAccountId", vatAccountId),
                      new XAttribute("CSTAccountId", cstAccountId),
                      new XAttribute("STAccountId", 0),
                      new XAttribute("BEDAccountId", 0),
                      new XAttribute("EdCessAccountId", 0),
                      new XAttribute("SHEdCessAccountId", 0));

                    BodyTaxAccountsXEle.Add(bodyTaxrow);
                }
            }
            return BodyTaxAccountsXEle;
        }
        #endregion

        #region General Functions
        /// <summary>
        /// The null checks come first so the Id reads below cannot throw on a missing selection.
        /// Every one of the six references must have a positive Id, and the date string must be
        /// non-empty; otherwise the method returns false.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.ContraAccount != null && _headerData.StorageBin != null && _headerData.Account != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && _headerData.Party.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ContraAccount.BaseData.Id > 0 && _headerData.Account.BaseData.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same checks as DoHeaderTransactionValidation except that _headerData.Account is neither
        /// required nor checked.
        /// </summary>
        public bool DoHeaderTransactionValidationForSparesInvoice()
        {
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.ContraAccount != null && _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && _headerData.Party.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ContraAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Leaves exactly one fresh row rather than an empty grid. Under the "skip the last row"
        /// rule used by the XML builders, that row contributes nothing to the output.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new ImportAutoSalesBodyData(this));
        }
        /// <summary>
        /// The new row takes the header's current ContraAccount, Location and Executive values.
        /// Later header changes are not pushed to rows that already exist.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ImportAutoSalesBodyData newRow = new ImportAutoSalesBodyData(this);
            newRow.ContraAccount = _headerData.ContraAccount;
            newRow.Location = _headerData.Location;
            newRow.Executive = _headerData.Executive;

            _bodyDataSource.Add(newRow);
        }
        /// <summary>
        /// Recomputes every footer total from scratch as a sum over all rows, including the last
        /// one. An empty collection gives zeros. The rows' Charges and Deductions feed BCharges and
        /// BDeductions, so the footer-level Charges and Deductions used by the ledger are left as
        /// they are.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.BCharges = _bodyDataSource.Sum(x => x.Charges);
            _footerData.BDeductions = _bodyDataSource.Sum(x => x.Deductions);
            _footerData.Disbursement = _bodyDataSource.Sum(x => x.Disbursement);
            _footerData.LoyalityBonus = _bodyDataSource.Sum(x => x.LoyalityBonus);
        }
        /// <summary>
        /// Resets the footer amounts and the free-text and customer fields, and sets all four dates
        /// to the current time. Round-off, the master selections such as Branch, Party and
        /// accounts, and the body rows are not touched.
        /// </summary>
        public void ClearingTextFields()
        {
            _footerData.Charges = 0;
            _footerData.Deductions = 0;
            _footerData.BillValue = 0;
            _footerData.AdvAmount = 0;
            _footerData.BillDisc = 0;
            _footerData.BillDiscRate = 0;

            _footerData.Payments = 0;
            _footerData.Balance = 0;

            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;

            _headerData.LRNo = string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;

            _headerData.Import = 0;
            _headerData.MobileNo = string.Empty;
            _headerData.Name = string.Empty;
            _headerData.LastName = string.Empty;
            _headerData.Age = 0;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.City = string.Empty;
            _headerData.PIN = string.Empty;
            _headerData.Phone = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.ComingFrom = string.Empty;
            _headerData.CSTD = 0;
        }
        #endregion

        #region Datarow Properties Filling - Operations Related to Loading Already Generated Vouchers and Filling Data Properties for the Editing Purpose
        /// <summary>
        /// Walks the grandchildren of the saved voucher XML and dispatches on each element name.
        /// Header and RoomCheckIn are applied only when requiredClear is true; Products and Summary
        /// are always applied.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement MainSettingsXEle in editedDataXEle.Elements())
            {
                foreach (XElement SubSettingsXEle in MainSettingsXEle.Elements())
                {
                    if (SubSettingsXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(SubSettingsXEle, editMode);
                        }
                    }
                    // This chain starts a separate if. A "Header" element is therefore also tested
                    // against the names below; it matches none of them, so it is handled only
                    // once.
                    if (SubSettingsXEle.Name.ToString() == "RoomCheckIn")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(SubSettingsXEle);
                        }
                    }
                    else if (SubSettingsXEle.Name.ToString() == "Products")
                    {
                        // After the body rows load, the footer totals are summed again so they
                        // match those rows.
                        BodyFillingValues(SubSettingsXEle, requiredClear, PendingType.None);
                        UpdateFooterData();
                    }
                    else if (SubSettingsXEle.Name.ToString() == "Summary")
                    {
                        // The summary values are read first, then row-wise charges and deductions
                        // are derived. Only after both are the totals summed again.
                        SummaryFillingValues(SubSettingsXEle);
                        GetChargesAndDeductionsRowWise();
                        UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Works the same way as FillValuesOfTheTransactionForTheEditedVoucherNo except that
        /// Products rows are loaded through BodyFillingValuesForSparesInvoices.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSparesInvoices(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement MainSettingsXEle in editedDataXEle.Elements())
            {
                foreach (XElement SubSettingsXEle in MainSettingsXEle.Elements())
                {
                    if (SubSettingsXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(SubSettingsXEle, editMode);
                        }
                    }
                    else if (SubSettingsXEle.Name.ToString() == "RoomCheckIn")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(SubSettingsXEle);
                        }
                    }
                    else if (SubSettingsXEle.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForSparesInvoices(SubSettingsXEle, requiredClear, PendingType.None);
                        UpdateFooterData();
                    }
                    else if (SubSettingsXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(SubSettingsXEle);
                        GetChargesAndDeductionsRowWise();
                        UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Copies header attributes from every child element into _headerData and _footerData. If
        /// several children exist, the last one wins for any attribute it carries. Attributes that
        /// are read without a null check must be present, or reading .Value throws
        /// NullReferenceException.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HeaderXEle in headerXEle.Elements())
            {
                // In edit mode the saved TransId and Date are kept so the voucher is updated in
                // place. Otherwise _transId becomes 0 and the date becomes now, so the loaded data
                // is saved as a new voucher.
                if (editMode)
                {
                    _transId = Convert.ToInt64(HeaderXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(HeaderXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Each id string is resolved against its own lookup list, and the attribute names
                // are mapped as they stand. AccountId fills Party, VATAccountId fills Account, and
                // BEDAccountId fills DisbursementAccount.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(HeaderXEle.Attribute("LocationId").Value);
                _headerData.StorageBin = lh.GetCommonMstData(HeaderXEle.Attribute("BinId").Value);

                _headerData.Party = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("AccountId").Value, PartyList);
                // When an optional attribute is missing, the field keeps whatever value it already
                // had.
                if (HeaderXEle.Attribute("VATAccountId") != null)
                    _headerData.Account = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("VATAccountId").Value, AccountList);
                if (HeaderXEle.Attribute("BEDAccountId") != null)
                    _headerData.DisbursementAccount = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("BEDAccountId").Value, DisbursementAccountList);

                _headerData.DueDate = Convert.ToDateTime(HeaderXEle.Attribute("DueDate").Value);
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                if (HeaderXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(HeaderXEle.Attribute("TaxClassId").Value);
                }

                _headerData.PriceList = lh.GetCommonMstData(HeaderXEle.Attribute("PriceListId").Value);
                if (HeaderXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(HeaderXEle.Attribute("AgentId").Value);
                }
                _headerData.Transporter = lh.GetCommonMstData(HeaderXEle.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(HeaderXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(HeaderXEle.Attribute("ExecutiveId").Value);
                if (HeaderXEle.Attribute("MRVNoId") != null)
                {
                    // MRVNoId must parse as an Int32, or Convert.ToInt32 throws FormatException.
                    _headerData.Hypothecation = Convert.ToInt32(HeaderXEle.Attribute("MRVNoId").Value);
                }
                if (HeaderXEle.Attribute("TaxTypeId") != null)
                {
                    _headerData.FinancerAccount = lh.GetPartyMstDataByGivenList(HeaderXEle.Attribute("TaxTypeId").Value, FinancerAccountList);
                }
                if (HeaderXEle.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstData(HeaderXEle.Attribute("DivisionId").Value);
                }
                if (HeaderXEle.Attribute("ProjectId") != null)
                {
                    _headerData.Reason = lh.GetCommonMstData(HeaderXEle.Attribute("ProjectId").Value);
                }
                if (HeaderXEle.Attribute("CostCentreId") != null)
                {
                    _headerData.CostCentre = lh.GetCommonMstData(HeaderXEle.Attribute("CostCentreId").Value);
                }

                _headerData.RefBillNo = HeaderXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(HeaderXEle.Attribute("RefBillDate").Value);

                // These display strings depend on the current culture. Both Convert.ToDateTime and
                // ToShortDateString use it.
                if (HeaderXEle.Attribute("PendingVNoDate") != null)
                    _headerData.InvDate = Convert.ToDateTime(HeaderXEle.Attribute("PendingVNoDate").Value).ToShortDateString();
                _headerData.InvRefBillDate = Convert.ToDateTime(HeaderXEle.Attribute("RefBillDate").Value).ToShortDateString();
                _headerData.InvRefBillNo = HeaderXEle.Attribute("RefBillNo").Value;

                if (HeaderXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = HeaderXEle.Attribute("LRNo").Value;
                }
                if (HeaderXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(HeaderXEle.Attribute("LRDate").Value);
                }

                // The Inclusive flag is derived from the id. "15" sets it to true, "0" or a
                // negative value sets it to false, and a missing attribute leaves it unchanged.
                if (HeaderXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(HeaderXEle.Attribute("OrderVNoId").Value) > 0)
                        _headerData.Inclusive = true;
                    else
                        _headerData.Inclusive = false;
                }

                if (HeaderXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = HeaderXEle.Attribute("Broker").Value;
                }
                if (HeaderXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = HeaderXEle.Attribute("Waybill").Value;
                }
                if (HeaderXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = HeaderXEle.Attribute("Vehicle").Value;
                }
                if (HeaderXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = HeaderXEle.Attribute("Driver").Value;
                }
                // BillDiscRate and Roundoff are restored into the footer, so the next ledger build
                // posts the saved round-off.
                if (HeaderXEle.Attribute("BillDiscRate") != null)
                {
                    _footerData.BillDiscRate = Convert.ToDecimal(HeaderXEle.Attribute("BillDiscRate").Value);
                }
                if (HeaderXEle.Attribute("Roundoff") != null)
                {
                    _footerData.Roundoff = Convert.ToDecimal(HeaderXEle.Attribute("Roundoff").Value);
                }
                // Remarks is required, unlike the optional text fields above it.
                _headerData.Remarks = HeaderXEle.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Fills only the customer-contact fields from a RoomCheckIn element, and every attribute
        /// is optional. The last child carrying an attribute determines its value, and a
        /// non-numeric Age throws FormatException.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement HeaderXEle in headerXEle.Elements())
            {
                if (HeaderXEle.Attribute("Mobile") != null)
                    _headerData.MobileNo = HeaderXEle.Attribute("Mobile").Value;
                if (HeaderXEle.Attribute("Name") != null)
                    _headerData.Name = HeaderXEle.Attribute("Name").Value;
                if (HeaderXEle.Attribute("LastName") != null)
                    _headerData.LastName = HeaderXEle.Attribute("LastName").Value;
                if (HeaderXEle.Attribute("Age") != null)
                    _headerData.Age = Convert.ToInt32(HeaderXEle.Attribute("Age").Value);
                if (HeaderXEle.Attribute("Address1") != null)
                    _headerData.Address1 = HeaderXEle.Attribute("Address1").Value;
                if (HeaderXEle.Attribute("Address2") != null)
                    _headerData.Address2 = HeaderXEle.Attribute("Address2").Value;
                if (HeaderXEle.Attribute("City") != null)
                    _headerData.City = HeaderXEle.Attribute("City").Value;
                if (HeaderXEle.Attribute("Pin") != null)
                    _headerData.PIN = HeaderXEle.Attribute("Pin").Value;
                if (HeaderXEle.Attribute("Phone") != null)
                    _headerData.Phone = HeaderXEle.Attribute("Phone").Value;
                if (HeaderXEle.Attribute("Email") != null)
                    _headerData.Email = HeaderXEle.Attribute("Email").Value;
                if (HeaderXEle.Attribute("ComingFrom") != null)
                    _headerData.ComingFrom = HeaderXEle.Attribute("ComingFrom").Value;
            }
        }
        #endregion
    }
}
