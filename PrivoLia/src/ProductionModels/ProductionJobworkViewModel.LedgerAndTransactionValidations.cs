/*
 * Builds the XML fragments a production jobwork voucher is saved with (pending, body tax account,
 * ledger, stock ledger and product rows) and checks its header and body before saving. The data
 * comes from the view model's header, body rows, summary, charges/deductions and payments
 * collections. Most row loops leave out the last item of their collection, so a trailing grid row
 * never reaches the XML. The pending builders share and advance _pendingId, so each PendingData
 * they add gets the next number. The ledger builder reads _summaryData.Payments, which
 * UpdateSummaryValues fills.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        #region Common Methods

        #region Get XML Methods

        /// <summary>
        /// Adds one PendingData per body row, except the last, with the row's Qty as the pending
        /// value; it adds nothing unless the header RT equals 1.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForDeliveries(PendingType pendingType)
        {
            XElement xelementPending = new XElement("Pending");
            // When RT is not 1, an empty Pending element is returned and _pendingId is left
            // unchanged.
            if (_headerData.RT == 1)
            {
                int index = 0;
                foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
                {
                    // index only grows while it is below Count - 1, so the last row fails the
                    // test. With three rows, rows one and two get RNo 1 and 2 and row three is
                    // skipped.
                    if (index < (_bodyDataSource.Count - 1))
                    {
                        index += 1;
                        // The row number is written back onto the body row as well as into the
                        // XML, so later code that reads RNo sees the same numbering.
                        _bodyData.RNo = index;
 
                        // _pendingId is a field and is not reset here, so ids keep counting on
                        // from whatever earlier builders in this class left.
                        _pendingId = _pendingId + 1;

                        XElement xelementPendingData = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", index),
                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", _bodyData.Product.Id),
                            new XAttribute("PendingValue", _bodyData.Qty),
                            new XAttribute("PendingToBranchId", 0)
                             );
                        xelementPending.Add(xelementPendingData);
                    }
                }
            }
            return xelementPending;
        }

        /// <summary>
        /// Works like the deliveries builder but does not check RT, uses QtyInBase as the pending
        /// value, and writes a row only when that quantity is positive.
        /// </summary>
        public XElement GetPendingDataXElementForMaterialReceipts(PendingType pendingType)
        {
            XElement xelementPending = new XElement("Pending");
            int index = 0;
            foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
            {

                // The same trailing-row rule applies: only rows before the last are looked at.
                if (index < (_bodyDataSource.Count - 1))
                {
                    index += 1;
                    // index has already moved on, so a skipped row still uses up its number. With
                    // rows of QtyInBase 5, 0 and 3 (plus the trailing row), the XML holds RNo 1
                    // and 3, and _pendingId grows by two.
                    if (_bodyData.QtyInBase > 0)
                    {
                        _pendingId = _pendingId + 1;
                        XElement xelementPendingData = new XElement("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", index),
                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", _bodyData.Product.Id),
                            new XAttribute("PendingValue", _bodyData.QtyInBase),
                            new XAttribute("PendingToBranchId", 0)
                             );
                        xelementPending.Add(xelementPendingData);
                    }
                }
            }
            return xelementPending;
        }

        /// <summary>
        /// Sums Amount over every payment row, including the last one. The ledger builder later
        /// posts every payment row except the last.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _summaryData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Refreshes the summary totals. It must run before GetLedgerDataXElementRowWise, which
        /// posts payments only when _summaryData.Payments is non-zero.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        public void UpdateBillsAdjustmentsSummary()
        {
        }

        /// <summary>
        /// Adds one BodyTaxAccountsData per body row, except the last, with the tax account ids
        /// stored on that row.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement xelementBodyTaxAccounts = new XElement("BodyTaxAccounts");
            int index = 0;
            foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
            {
                index = index + 1;
                // Here index is raised before the test, so index < Count matches the Count - 1
                // rule used elsewhere. With three rows, RNo 1 and 2 are written.
                if (index < _bodyDataSource.Count)
                {
                    XElement xelementBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", index),
                        new XAttribute("VATAccountId", _bodyData.VATAccountId),
                        new XAttribute("CSTAccountId", _bodyData.CSTAccountId),
                        new XAttribute("STAccountId", _bodyData.AddlDutyAccountId),
                        new XAttribute("BEDAccountId", _bodyData.BEDAccountId),
                        new XAttribute("EdCessAccountId", _bodyData.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", _bodyData.SHEdCessAccountId)
                        );
                    xelementBodyTaxAccounts.Add(xelementBodyTaxAccountsData);
                }
            }

            return xelementBodyTaxAccounts;
        }

        #region XML Methods

        /// <summary>
        /// Adds at most one PendingData, holding the voucher's whole summary balance as an open Dr
        /// or Cr amount for the header party.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xelementPending = new XElement("Pending");

            PartyMstData _partyMstData = lh.GetPartyMstData(_headerData.Party.Id);

            // No pending balance is written when the party's master type is transporter or branch.
            // The master data is looked up from the header party id on each call.
            if (!_partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.TranporterMst))
                &&
               !_partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.BranchMst)))
            {
                // A zero balance adds nothing, so the returned Pending element is empty.
                if (_summaryData.Balance != 0)
                {
                    int PendingTypeId = 0;
                    // The sign picks the pending type and the value is stored as a magnitude. A
                    // balance of -250 gives PendingType.Cr with PendingValue 250. A balance of 250
                    // gives Dr with PendingValue 250.
                    if (_summaryData.Balance > 0)
                    {
                        PendingTypeId = Convert.ToInt32(PendingType.Dr);
                    }
                    else
                    {
                        PendingTypeId = Convert.ToInt32(PendingType.Cr);
                    }
                    _pendingId = _pendingId + 1;
                    // RNo is fixed at 1 and PendingItemId at 0, because this entry belongs to the
                    // whole voucher and not to a product row.
                    XElement xelementPendingData = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", PendingTypeId),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(_summaryData.Balance)),
                        new XAttribute("PendingToBranchId", 0)
                        );
                    xelementPending.Add(xelementPendingData);
                }
            }
            return xelementPending;
        }

        /// <summary>
        /// Builds the Ledger element in this order: per-row postings for every body row but the
        /// last, then roundoff, then charges/deductions rows, then payment rows. Each entry goes
        /// through VoucherDataHelper.AddLedgerDataXElement, which takes two amount arguments
        /// followed by their converted counterparts.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement xelementLedger = new XElement("Ledger");

            int index = 0;

            foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
            {
                // The same trailing-row rule applies: only body rows before the last are posted,
                // numbered from 1.
                if (index < (_bodyDataSource.Count - 1))
                {
                    index += 1;

                    // Assessable value goes to the line's contra account. The last argument
                    // carries it multiplied by ExchangeRate, like the duty and tax rows below.
                    if (_bodyData.AssVal != 0)
                    {
                        decimal assValInCC = _bodyData.AssVal * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId,
                            index, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _bodyData.ContraAccount.Id, 0, _bodyData.AssVal, _bodyData.LineInfo, 0, decimal.Zero, assValInCC);
                    }

                    //BillDisc
                    if (_summaryData.BillDisc != 0 && index == 1)
                    {
                        // The bill discount is a voucher-level figure, so it is posted only once,
                        // on row 1, against that row's contra account. It goes in the first amount
                        // argument, opposite to where AssVal goes.
                        decimal BillDiscInCC = _summaryData.BillDisc * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                             _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _bodyData.ContraAccount.Id, _summaryData.BillDisc, 0, _bodyData.LineInfo, 0, BillDiscInCC, decimal.Zero);
                    }

                    if (_bodyData.CustomsDuty != 0)
                    {
                        // Each duty uses its own account id when it is positive, and falls back to
                        // the row's contra account otherwise. The same rule is repeated for BED,
                        // EdCess, SHEdCess and AddlDuty.
                        long _ledgerAccountId = 0;
                        if (_bodyData.CustomsDutyAccountId > 0)
                        {
                            _ledgerAccountId = _bodyData.CustomsDutyAccountId;
                        }
                        else
                        {
                            _ledgerAccountId = _bodyData.ContraAccount.Id;
                        }

                        // The converted value is the duty times the header ExchangeRate. At a rate
                        // of 1.5, a customs duty of 100 goes in as 100 and 150.
                        decimal custDutyInCC = _bodyData.CustomsDuty * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, _bodyData.CustomsDuty, _bodyData.LineInfo, 0, decimal.Zero, custDutyInCC);
                    }

                    if (_bodyData.BED != 0)
                    {

                        long _ledgerAccountId = 0;
                        if (_bodyData.BEDAccountId > 0)
                        {
                            _ledgerAccountId = _bodyData.BEDAccountId;
                        }
                        else
                        {
                            _ledgerAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal bedInCC = _bodyData.BED * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                             _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, _bodyData.BED, _bodyData.LineInfo, 0, decimal.Zero, bedInCC);
                    }

                    if (_bodyData.EdCess != 0)
                    {
                        long _ledgerAccountId = 0;
                        if (_bodyData.EdCessAccountId > 0)
                        {
                            _ledgerAccountId = _bodyData.EdCessAccountId;
                        }
                        else
                        {
                            _ledgerAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal edCessInCC = _bodyData.EdCess * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, _bodyData.EdCess, _bodyData.LineInfo, 0, decimal.Zero, edCessInCC);
                    }

                    if (_bodyData.SHEdCess != 0)
                    {
                        long _ledgerAccountId = 0;
                        if (_bodyData.SHEdCessAccountId > 0)
                        {
                            _ledgerAccountId = _bodyData.SHEdCessAccountId;
                        }
                        else
                        {
                            _ledgerAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal shEdCessInCC = _bodyData.SHEdCess * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                             _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, _bodyData.SHEdCess, _bodyData.LineInfo, 0, decimal.Zero, shEdCessInCC);
                    }

                    if (_bodyData.AddlDuty != 0)
                    {
                        long _ledgerAccountId = 0;
                        if (_bodyData.AddlDutyAccountId > 0)
                        {
                            _ledgerAccountId = _bodyData.AddlDutyAccountId;
                        }
                        else
                        {
                            _ledgerAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal addlDutyInCC = _bodyData.AddlDuty * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                             _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, _bodyData.AddlDuty, _bodyData.LineInfo, 0, decimal.Zero, addlDutyInCC);
                    }

                    // Only one tax entry is made per row, and VAT takes priority. If a row has VAT
                    // 18 and CST 2, only the 18 is posted, to the VAT account. CST is posted only
                    // when VAT is zero.
                    if (_bodyData.VAT != 0 || _bodyData.CST != 0)
                    {
                        decimal tax = 0;
                        decimal taxInCC = 0;
                        long _ledgerAccountId = 0;

                        if (_bodyData.VAT != 0)
                        {

                            if (_bodyData.VATAccountId > 0)
                            {
                                _ledgerAccountId = _bodyData.VATAccountId;
                            }
                            else
                            {
                                _ledgerAccountId = _bodyData.ContraAccount.Id;
                            }

                            tax = _bodyData.VAT;
                            taxInCC = _bodyData.VAT * _headerData.ExchangeRate;
                        }

                        else
                        {
                            if (_bodyData.CSTAccountId > 0)
                            {
                                _ledgerAccountId = _bodyData.CSTAccountId;
                            }
                            else
                            {
                                _ledgerAccountId = _bodyData.ContraAccount.Id;
                            }

                            tax = _bodyData.CST;
                            taxInCC = _bodyData.CST * _headerData.ExchangeRate;
                        }


                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            _ledgerAccountId, decimal.Zero, tax, _bodyData.LineInfo, 0, decimal.Zero, taxInCC);
                    }

                }
            }

            // Roundoff is posted once for the voucher with row number 0 and empty line info.
            if (_summaryData.Roundoff != 0)
            {
                long _ledgerAccountId = 0;

                GeneralSettingsRoundoffSettingsData _generalRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;

                // When the setting flag equals 1, the purchase roundoff account from the session's
                // general settings is used. Otherwise the header contra account is used.
                if (_generalRoundoffSettingsData.DoNotPostToPurchaseAccount == 1)
                {
                    _ledgerAccountId = _generalRoundoffSettingsData.PurchaseRoundoffAccount.BaseData.Id;
                }

                else
                {
                    _ledgerAccountId = _headerData.ContraAccount.Id;
                }

                decimal roundoffNegative = 0;
                decimal roundoffPositive = 0;
                decimal roundoffNegativeInCC = 0;
                decimal roundoffPositiveInCC = 0;

                // The sign picks the amount argument. A Roundoff of -0.40 at rate 2 passes 0.40
                // and 0.80 in the first pair of amount arguments. A Roundoff of 0.40 passes them
                // in the second pair.
                if (_summaryData.Roundoff < 0)
                {
                    roundoffNegative = Math.Abs(_summaryData.Roundoff);
                    roundoffNegativeInCC = Math.Abs(roundoffNegative * _headerData.ExchangeRate);
                }

                else
                {
                    roundoffPositive = _summaryData.Roundoff;
                    roundoffPositiveInCC = Math.Abs(roundoffPositive * _headerData.ExchangeRate);
                }

                new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                    _ledgerAccountId, roundoffNegative, roundoffPositive, string.Empty, 0, roundoffNegativeInCC, roundoffPositiveInCC);
            }

            // Insert Charges and Deductions
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                // These rows are posted only if the summary Charges or Deductions total is
                // non-zero. When both totals are zero, no row here is written, even one that
                // carries VAT or CST.
                int index1 = 0;

                foreach (ChargesDeductionData _data in _chargesDeductionDataSource)
                {
                    index1 = index1 + 1;
                    // index1 is raised before the test, so the last charges/deductions row is left
                    // out, just as with the body rows.
                    if (index1 < _chargesDeductionDataSource.Count)
                    {
                        // Unlike the body rows, a charges row posts VAT and CST as separate
                        // entries when both are non-zero. Each one falls back to the row's Account
                        // when it has no tax account.
                        if (_data.VAT != 0)
                        {
                            long _ledgerAccountId = 0;
                            if (_data.VATAccountId > 0)
                            {
                                _ledgerAccountId = _data.VATAccountId;
                            }
                            else
                            {
                                _ledgerAccountId = _data.Account.Id;
                            }

                            // The VAT amount itself is passed as the converted value, with no
                            // ExchangeRate factor, and the type argument is 1 for
                            // charges/deductions entries.
                            new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index1,
                               _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                               _ledgerAccountId, decimal.Zero, _data.VAT, _data.LineInfo, 1, decimal.Zero, _data.VAT);
                        }

                        if (_data.CST != 0)
                        {
                            long _ledgerAccountId = 0;
                            if (_data.CSTAccountId > 0)
                            {
                                _ledgerAccountId = _data.CSTAccountId;
                            }
                            else
                            {
                                _ledgerAccountId = _data.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index1,
                               _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                               _ledgerAccountId, decimal.Zero, _data.CST, _data.LineInfo, 1, decimal.Zero, _data.CST);
                        }

                        // Every counted row also posts its own Deductions and Charges to its
                        // account, using the converted amounts already stored on the row.
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index1,
                           _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                           _data.Account.Id, _data.Deductions, _data.Charges, _data.LineInfo, 1, _data.DeductionsInCC, _data.ChargesInCC);
                    }
                }
            }

            // Depends on _summaryData.Payments, which UpdatePaymentsSummary sets. If that total is
            // stale at zero, no payments are posted.
            if (_summaryData.Payments != 0)
            {
                int index1 = 0;
                foreach (PaymentsData _data in _paymentsDataSource)
                {
                    index1 = index1 + 1;
                    // The last payment row is skipped. Each other row posts Amount in the first
                    // amount argument with type 2 and its stored AmountInCC.
                    if (index1 < _paymentsDataSource.Count)
                        new VoucherDataHelper().AddLedgerDataXElement(xelementLedger, _menuItemId, _transId, index1,
                           _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                           _data.Account.Id, _data.Amount, 0, _data.LineInfo, 2, _data.AmountInCC, decimal.Zero);
                }
            }
            return xelementLedger;
        }


        #endregion


        #region Clear General Account Transaction Details


        /// <summary>
        /// Empties the body rows, then adds a new row through
        /// AddNewRowToTheDataGridWithHeaderMstValues, then empties the payments. Charges/deductions
        /// and the summary are left as they are.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {

            // The clear must come before the add, or the new row would be appended after the old
            // rows instead of replacing them.
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _paymentsDataSource.Clear();

        }

        #endregion


        #region Stock Ledger XML Methods


        /// <summary>
        /// Adds a stock ledger entry for each body row except the last. The entry holds QtyInBase
        /// and Gross at the header location and storage bin, with the header date as a string.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement xelementStockLedger = new XElement("StockLedger");
            int index = 0;

            foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
            {
                if (index < (_bodyDataSource.Count - 1))
                {
                    index += 1;
                    // Rows whose pending type is MaterialReceiptAgainstOrder get no entry. index
                    // has already moved on, so the rows that follow keep their position as RNo.
                    if (_bodyData.PendingTypeId != Convert.ToInt32(PendingType.MaterialReceiptAgainstOrder))
                    {
                        XElement xelementStockLedgerData = new VoucherDataHelper()
                            .GetStockLedgerDataXElementForProduction(_menuItemId, _transId, index,
                              _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, _bodyData.Product.Id,
                              _bodyData.QtyInBase, _bodyData.Gross, decimal.Zero, decimal.Zero, _bodyData.Grade.Id, _bodyData.Color.Id, _headerData.StorageBin.Id,
                              0, string.Empty, 0);

                        xelementStockLedger.Add(xelementStockLedgerData);
                    }
                }

            }
            return xelementStockLedger;
        }
        #endregion

        #endregion Get XML Methods


        #region Validations


        /// <summary>
        /// Validates the header transaction details
        /// </summary>
        /// <returns>True Or False</returns>
        public bool DoHeaderTransactionValidation()
        {
            // The null checks come first and short-circuit, so the Id tests below never read a
            // null object. Each of the five objects must also have an Id above zero.
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                    && _headerData.Branch != null
                    && _headerData.Party != null
                    && _headerData.ContraAccount != null
                    && _headerData.Location != null
                    && _headerData.StorageBin != null)
                if (_headerData.Branch.Id > 0
                        && _headerData.Party.Id > 0
                        && _headerData.ContraAccount.Id > 0
                        && _headerData.Location.Id > 0
                        && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Discription -To Validate Body_transaction details
        /// </summary>
        /// <returns>True Or False</returns>
        public bool DoBodyTransactionValidation()
        {
            // With no rows, the method returns false.
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int index = 0;
                foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
                {
                    index += 1;
                    if (index < _bodyDataSource.Count)
                    {
                        // A row whose Product or ContraAccount is null is passed over. It neither
                        // fails the check nor counts toward a true result.
                        if (_bodyData.Product != null
                                && _bodyData.ContraAccount != null)
                        {
                            // Qty only has to be non-zero, so a negative quantity passes.
                            if (_bodyData.Product.Id > 0
                                    && _bodyData.ContraAccount.Id > 0
                                    && _bodyData.Qty != 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                // The first non-null row with a zero id or zero Qty ends the check
                                // with false, whatever valid rows came before it.
                                return false;
                            }
                        }
                    }
                }
            }
            // True only if at least one row before the last passed. A list holding just the
            // trailing row returns false.
            return valid;
        }

        /// <summary>
        /// Description: To Check the Billed Value if it is greater than Zero
        /// </summary>
        /// <returns>True or  False</returns>
        public bool BillValueValidation()
        {
            // Zero and negative bill values both fail.
            if (_summaryData.BillValue > 0)
            {
                return true;
            }
            return false;
        }

        #region Only For Purchase Vouchers Against Material Receipts

        /// <summary>
        /// Discription -To Validate Header_Transaction details against Order Note & Material Receipt
        /// </summary>
        /// <returns>True Or False</returns>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()
        {
            // Same as DoHeaderTransactionValidation but without the Location and StorageBin
            // checks.
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.ContraAccount != null)
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
            return false;
        }

        #region Get XML Methods


        /// <summary>
        /// Description-Get Products Data XElement Row Wise For Purchase Voucher Against Material Receipt
        /// </summary>
        /// <returns>XElement</returns>
        public XElement GetProductsDataXElementRowWiseForPVAMR()
        {
            // Adds one ProductsData per body row, except the last. Each row's Unit,
            // TransferedLocation, Executive, Size and Color, and the header's Agent, Transporter
            // and StorageBin, must be non-null, because their Id is read directly.
            XElement xelementProducts = new XElement("Products");
            int index = 0;

            foreach (ProductionJobworkBodyData _bodyData in _bodyDataSource)
            {
                if (index < (_bodyDataSource.Count - 1))
                {
                    index += 1;
                    // As in the deliveries pending builder, the positional row number is stored
                    // back on the body row.
                    _bodyData.RNo = index;

                    // Many attributes are written as fixed zeros or empty strings, including BED,
                    // free quantity and cost-centre fields. DueDate and Date1 to Date3 take the
                    // current time when the XML is built, not a value from the voucher.
                    XElement xelementProductsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", index),
                        new XAttribute("PendingId", _bodyData.PendingId),
                        new XAttribute("ProductId", _bodyData.Product.Id),
                        new XAttribute("ContraAccountId", _bodyData.ContraAccount.Id),
                        new XAttribute("UnitId", _bodyData.Unit.Id),
                        new XAttribute("Qty", _bodyData.Qty),
                        new XAttribute("CF", _bodyData.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", _bodyData.MRP),
                        new XAttribute("MRPAmount", _bodyData.MRPAmount),
                        new XAttribute("Rate", _bodyData.Rate),
                        new XAttribute("Gross", _bodyData.Gross),

                        new XAttribute("DiscRate", _bodyData.DiscRate),
                        new XAttribute("Disc", _bodyData.Disc),
                        new XAttribute("AddlDiscRate", 0.00),
                        new XAttribute("AddlDisc", 0.00),

                        new XAttribute("GrossMinusDisc", _bodyData.GrossMinusDisc),

                        new XAttribute("AssVal", _bodyData.AssVal),

                        new XAttribute("ServiceTaxRate", _bodyData.STRate),
                        new XAttribute("ServiceTax", _bodyData.ST),

                        new XAttribute("BEDRate", 0.00),
                        new XAttribute("BED", 0.00),

                        new XAttribute("EdCessRate", _bodyData.EdCessRate),
                        new XAttribute("EdCess", _bodyData.EdCess),

                        new XAttribute("SHEdCessRate", _bodyData.SHEdCessRate),
                        new XAttribute("SHEdCess", _bodyData.SHEdCess),

                        new XAttribute("CSTRate", _bodyData.CSTRate),
                        new XAttribute("CST", _bodyData.CST),

                        new XAttribute("VATRate", _bodyData.VATRate),
                        new XAttribute("VAT", _bodyData.VAT),

                        new XAttribute("Net", _bodyData.Net),

                        new XAttribute("LocationId", _bodyData.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", _bodyData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),

                        new XAttribute("LineInfo", _bodyData.LineInfo),
                        new XAttribute("SizeId", _bodyData.Size.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("ColorId", _bodyData.Color.Id),
                        new XAttribute("Narration1", _bodyData.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                        new XAttribute("CustomsDutyRate", decimal.Zero),
                        new XAttribute("CustomsDuty", decimal.Zero),
                        new XAttribute("AddlDutyRate", decimal.Zero),
                        new XAttribute("AddlDuty", decimal.Zero),

                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),

                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", decimal.Zero),
                        new XAttribute("SDiscRate", decimal.Zero),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );
                    xelementProducts.Add(xelementProductsData);
                }
            }
            return xelementProducts;
        }
        #endregion
        #endregion

        #endregion Validations

        #endregion Common Methods

    }
}
