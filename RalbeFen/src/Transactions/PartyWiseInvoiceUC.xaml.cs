/*
 * Saves a sales entry grid as one invoice per party and reference bill, then optionally prints
 * each saved invoice, and validates and clears the form. GetDistinctSourcesToSaveTransactions
 * splits the body rows into groups. It saves each group through SalesInvoicesMultipleSaveProcess,
 * which stores the returned number in the shared voucherNo field. PrintMechanism then copies
 * voucherNo and _voucherSeries into the header. Because of this, a group must be printed right
 * after its own save and before the next group is saved. The validation chain stops at the first
 * failed check and shows a warning for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using GarlaRex.Helpers;
using System.Collections.ObjectModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using TalleTor.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class PartyWiseInvoiceUC : UserControl, ITransaction
    {
        #region Class Methods

        /// <summary>
        /// Builds a stock-transfer "Trans" element under one new transaction id. The header,
        /// to-location, product and stock-ledger children all get that id. The voucher-details
        /// element goes first, and only when not editing. In edit mode the element holds just the
        /// four data children.
        /// </summary>
        private XElement GetXElementForSaveForStockTransfers(CommonMstData bin, ObservableCollection<SalesInvoicesBodyData> dataSource)
        {
            XElement tRelements = new XElement("Trans");

            // The current login user is stamped only on new transactions, so an edited record
            // keeps its original user.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The id is the branch's current transaction id plus one. For example, 120 gives 121,
            // and all child elements are tagged with it.
            long TransId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            // Recomputes _voucherSeries from the date, the branch, party, executive, voucher-type
            // and contra-account series texts, and the manual voucher flag. The previous series is
            // passed in too. PrintMechanism later reads the stored result.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.SalesInvoicesMultiple),
                                                        _viewModel._headerData.Date,
                                                        _viewModel._headerData.Branch.VoucherSeriesText,
                                                        _viewModel._headerData.Party.VoucherSeriesText,
                                                        _viewModel._headerData.Executive.VoucherSeriesText,
                                                        _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                        _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                        string.Empty,
                                                        _viewModel._headerData.ManualVoucher,
                                                        _voucherSeries);
            XElement isMultipleVoucherDetailsXElement = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.SalesInvoicesMultiple), _voucherSeries, voucherNo, editedVoucherNo, editMode, TransId, _viewModel._headerData.ManualVoucher);

            XElement headerDetailsXElement = _viewModel.GetHeaderDataXElementForStockTransfer(TransId);
            XElement headerToLocationDetailsXElement = _viewModel.GetHeaderToLocationDataXElementForStockTransfer(TransId, bin);

            XElement productsDetailsXElement = _viewModel.GetProductsDataXElementRowWiseForStockTransfers(TransId, dataSource);
            XElement stockLedgerDetailsXElement = _viewModel.GetStockLedgerDataXElementRowWiseForStockTransfers(TransId, bin, dataSource);

            if (editMode)
            {
                tRelements.Add(headerDetailsXElement, headerToLocationDetailsXElement, productsDetailsXElement, stockLedgerDetailsXElement);
            }
            else
            {
                tRelements.Add(isMultipleVoucherDetailsXElement, headerDetailsXElement, headerToLocationDetailsXElement, productsDetailsXElement, stockLedgerDetailsXElement);
            }

            return tRelements;
        }

        private bool SalesInvoiceSaveProcess(bool printMode)
        {

            return GetDistinctSourcesToSaveTransactions(printMode);
        }

        /// <summary>
        /// Saves one invoice per distinct pair of party id and RefBillNo. For example, rows (P1,A),
        /// (P1,A), (P2,A) and (P1,B) give three saves: two rows, one row and one row. The loop
        /// stops at the first failed save. Groups saved before it stay saved. The return value is
        /// the last save's result, or false when there are no groups.
        /// </summary>
        private bool GetDistinctSourcesToSaveTransactions(bool printMode)
        {
            bool atResult = false;


            // Drops the last body row before grouping, so it never reaches a save. The row is
            // replaced with a blank one only on the failure path below. RemoveAt throws
            // ArgumentOutOfRangeException if the collection is empty.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);


            // Grouping on an anonymous type compares keys by value. Each group yields a stub row
            // whose Party is reloaded from the database by id, and that stub is used only as a
            // match key below.
            var Not_Unique =
                 from t in _viewModel._bodyDataSource
                 group t by new { Party = t.Party.Id, t.RefBillNo } into grp
                 select new SalesInvoicesBodyData(_viewModel) { Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.Party.ToString()), RefBillNo = grp.Key.RefBillNo };

            List<SalesInvoicesBodyData> NotUniqueList = Not_Unique.ToList();

            if (NotUniqueList != null)
            {
                if (NotUniqueList.Count > 0)
                {
                    foreach (SalesInvoicesBodyData PartyListData in NotUniqueList)
                    {
                        // Collects the real body rows for this key, matched by the same two fields
                        // used for grouping.
                        var foundedList = (from p in _viewModel._bodyDataSource where p.Party.Id.Equals(PartyListData.Party.Id) && p.RefBillNo.Equals(PartyListData.RefBillNo) select p).ToList();

                        if (foundedList != null)
                        {
                            if (foundedList.Count > 0)
                            {
                                atResult = SalesInvoicesMultipleSaveProcess(foundedList);

                                if (!atResult)
                                {
                                    // Puts back a blank row in place of the one removed above, so
                                    // the grid still has an entry row after a failed save.
                                    _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));
                                    return false;
                                }

                                if (printMode)
                                {
                                    // Printing runs only after the save succeeded. It uses the
                                    // voucherNo left by the save that just ran.
                                    PrintMechanism(_sifmData.MenuItemId, 0, foundedList);
                                }
                            }
                        }
                    }
                }
            }
            return atResult;
        }


        /// <summary>
        /// Saves one group of rows as a single invoice. The pending id and the next transaction id
        /// (current + 1) are refreshed from the branch before the XML is built, so each group gets
        /// its own ids. The stored procedure's scalar reply is parsed into the shared voucherNo
        /// field.
        /// </summary>
        private bool SalesInvoicesMultipleSaveProcess(List<SalesInvoicesBodyData> filterList)
        {
            bool result = false;

            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            XElement tRelements = GetXElementForSave(filterList);

            string returnValue = dch.GetResultFromDataBase(SPName.SP_GetPartyWiseSavedDatas.ToString(), tRelements, TransType.Scalar.ToString());

            // TryParse decides success, not the number itself. For example, "57" gives true and
            // voucherNo 57. "0" gives true but nothing is recorded. A non-numeric reply gives
            // false and voucherNo 0.
            result = Int32.TryParse(returnValue, out voucherNo);


            if (result && voucherNo > 0)
            {
                // Only a positive number updates the header's last voucher display and the last
                // series and number kept in _fmData.
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (result && !(voucherNo > 0))
            {
            }
            else
            {
                // The critical message is shown only when the reply could not be parsed as an
                // integer.
                msh.MessageBox(MessageType.Critical, "Please check the entered values.");
            }

            return result;
        }

        /// <summary>
        /// Always returns 0 and does no work.
        /// </summary>
        private int TransUpdateProcess()
        {
            return 0;
        }

        /// <summary>
        /// Saves and prints only when not in edit mode. In edit mode it returns false without
        /// saving, printing or refreshing. On a successful save the form is refreshed.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool atResult = false;
            if (!editMode)
            {
                // TransSaveProcess's result is turned into a bool with Convert.ToBoolean, and only
                // true counts as success.
                if (Convert.ToBoolean(TransSaveProcess(true)))
                {
                    atResult = true;
                }
            }

            if (atResult)
            {
                RefreshTransaction();
            }
            return atResult;
        }

        /// <summary>
        /// Prints with the series and number from the most recent save. The first branch runs when
        /// menuItemId is the sales-invoice menu id, and it prints the given rows with charges,
        /// payments and bill adjustments. Any other menu id prints the returns list when value is
        /// 1, or the damaged list otherwise, under the SalesInvoicesMultiple menu id.
        /// </summary>
        private bool PrintMechanism(int menuItemId, int value, List<SalesInvoicesBodyData> filterList)
        {
            bool result = false;
            // These header fields are set before either branch, so the printed voucher number
            // matches the group that was just saved.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            if (menuItemId.Equals(_sifmData.MenuItemId))
            {
                menuItemId = _sifmData.MenuItemId;

                ObservableCollection<PrivoLia.PrintingDataObjects> totalPODList = new ObservableCollection<PrivoLia.PrintingDataObjects>();
                // The same row list is passed under two names, "Body1" and "Sales Invoices", next
                // to the shared charges, payments and adjustments lists.
                totalPODList.Add(new PrivoLia.PrintingDataObjects() { Name = "Body1", ObjList = filterList });
                totalPODList.Add(new PrivoLia.PrintingDataObjects() { Name = "Sales Invoices", ObjList = filterList });
                totalPODList.Add(new PrivoLia.PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                totalPODList.Add(new PrivoLia.PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                totalPODList.Add(new PrivoLia.PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });

                NewPrintHelper OBLEVIKPrintHelper = new NewPrintHelper(menuItemId);

                SalesInvoicesSummaryData SIPSD = GetSummaryData(filterList);
                // RowCount is the number of rows in this group only, not the whole grid.
                SIPSD.RowCount = filterList.Count;
                // When sendEmail is set, the helper is switched to email mode. It gets the voucher
                // series number and the party's email address.
                if (sendEmail)
                {
                    OBLEVIKPrintHelper._emailPrintHelper = true;
                    OBLEVIKPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    OBLEVIKPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                }
                result = OBLEVIKPrintHelper.PrintProcess(_viewModel._headerData, totalPODList, SIPSD, true, 1);
            }
            else
            {
                menuItemId = Convert.ToInt32(MenuItemId.SalesInvoicesMultiple);
                ObservableCollection<SalesInvoicesBodyData> filterlist = new ObservableCollection<SalesInvoicesBodyData>();
                if (value == 1)
                {
                    // A value of 1 selects returns. Any other value, including 0, selects damaged
                    // rows.
                    filterlist = _viewModel._returnDataSource;
                }
                else
                {
                    filterlist = _viewModel._damagedDataSource;
                }
                NewPrintHelper OBLEVIKPrintHelper = new NewPrintHelper(menuItemId);
                SalesInvoicesSummaryData SIPSD = GetSummaryData(filterlist.ToList());
                result = OBLEVIKPrintHelper.PrintProcess(_viewModel._headerData, filterlist, SIPSD, true);
            }

            return result;
        }

        /// <summary>
        /// Sums each amount and quantity column of the given rows into a new summary. An empty list
        /// gives all zeros. UnitWeight is summed like the other columns. For example, rows with Qty
        /// 2 and 3 give Qty 5.
        /// </summary>
        private SalesInvoicesSummaryData GetSummaryData(List<SalesInvoicesBodyData> filterList)
        {
            SalesInvoicesSummaryData SIPSD = new SalesInvoicesSummaryData(_viewModel);

            SIPSD.AcceptedQty = filterList.Sum(x => x.AcceptedQty);
            SIPSD.RejectedQty = filterList.Sum(x => x.RejectedQty);
            SIPSD.Qty = filterList.Sum(x => x.Qty);
            SIPSD.UnitWeight = filterList.Sum(x => x.UnitWeight);
            SIPSD.TotalWeight = filterList.Sum(x => x.TotalWeight);
            SIPSD.QtyInBase = filterList.Sum(x => x.QtyInBase);
            SIPSD.MRPAmount = filterList.Sum(x => x.MRPAmount);
            SIPSD.MRPMinusRate = filterList.Sum(x => x.MRPMinusRate);
            SIPSD.Gross = filterList.Sum(x => x.Gross);
            SIPSD.InclGross = filterList.Sum(x => x.InclGross);
            SIPSD.MRPAmountMinusGross = filterList.Sum(x => x.MRPAmountMinusGross);
            SIPSD.Disc = filterList.Sum(x => x.Disc);
            SIPSD.InclDisc = filterList.Sum(x => x.InclDisc);
            SIPSD.AddlDiscBase = filterList.Sum(x => x.AddlDiscBase);
            SIPSD.InclAddlDiscBase = filterList.Sum(x => x.InclAddlDiscBase);
            SIPSD.AddlDisc = filterList.Sum(x => x.AddlDisc);
            SIPSD.InclAddlDisc = filterList.Sum(x => x.InclAddlDisc);
            SIPSD.TotalDisc = filterList.Sum(x => x.TotalDisc);
            SIPSD.InclTotalDisc = filterList.Sum(x => x.InclTotalDisc);
            SIPSD.GrossMinusDisc = filterList.Sum(x => x.GrossMinusDisc);
            SIPSD.AssVal = filterList.Sum(x => x.AssVal);
            SIPSD.ST = filterList.Sum(x => x.ST);
            SIPSD.EdCess = filterList.Sum(x => x.EdCess);
            SIPSD.SHEdCess = filterList.Sum(x => x.SHEdCess);
            SIPSD.VAT = filterList.Sum(x => x.VAT);
            SIPSD.CST = filterList.Sum(x => x.CST);
            SIPSD.Net = filterList.Sum(x => x.Net);
            SIPSD.GrossInCC = filterList.Sum(x => x.GrossInCC);
            SIPSD.DiscInCC = filterList.Sum(x => x.DiscInCC);
            SIPSD.VATInCC = filterList.Sum(x => x.VATInCC);
            SIPSD.NetInCC = filterList.Sum(x => x.NetInCC);
            SIPSD.Cess = filterList.Sum(x => x.Cess);
            return SIPSD;
        }

        /// <summary>
        /// Opens configuration with a new instance built by the bool constructor. An extra argument
        /// of 1 is passed only when BaseMenuItemId is zero or less. It always returns true.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, new PartyWiseInvoiceUC(true));
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, new PartyWiseInvoiceUC(true), 1);
            }
            
            return true;
        }

        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the checks in this order: header fields, user-required header fields, body rows,
        /// user-required body fields, bill value, amounts, and duplicate products in the product,
        /// returns and damages tabs. The first failed check shows its warning and returns false.
        /// Both header failures show the same message.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool result = DoHeaderTransactionValidation();

            if (result)
            {
                bool resultUserRequired = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (resultUserRequired)
                {
                    bool resultBody = DoBodyTransactionValidation();

                    if (resultBody)
                    {
                        // The user-required body check gets the rows as objects along with the
                        // full row count, which includes the trailing row.
                        bool resultBodyUserRequired = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource.ToList<object>(), _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                        if (resultBodyUserRequired)
                        {
                            if (_viewModel.BillValueValidation())
                            {
                                if (_viewModel.AmountValidation())
                                {
                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                    {
                                        if (_viewModel.DoNotAllowDuplicateProductsForReturnsInSalesInvoiceMultiple())
                                        {
                                            if (_viewModel.DoNotAllowDuplicateProductsForDamagesInSalesInvoiceMultiple())
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products in Damages Tab.");
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products in Returns Tab.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning, "Duplicate Products exists in Body, please give another Products in Product Tab.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Bill value should be greater than or equal to adjustments amount.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Bill Value should be greater than zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            }

            return false;
        }

        public bool DoHeaderTransactionValidation()
        {
            // The null checks come first so that reading .Id below cannot throw.
            if (_viewModel._headerData.Branch != null
                && _viewModel._headerData.Location != null
                && _viewModel._headerData.StorageBin != null
                && _viewModel._headerData.ReturnBin != null
                && _viewModel._headerData.DamagedBin != null)
            {
                // Requires a non-empty date string and positive ids for the branch, location and
                // all three bins.
                if (!String.IsNullOrEmpty(_viewModel._headerData.DateAsyyyyMMdd)
                    && _viewModel._headerData.Branch.Id > 0
                    && _viewModel._headerData.Location.Id > 0
                    && _viewModel._headerData.StorageBin.Id > 0
                    && _viewModel._headerData.ReturnBin.Id > 0
                    && _viewModel._headerData.DamagedBin.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks every row except the last one, which is skipped through the atCount &lt; Count
        /// test. Each checked row needs a product id and party id above zero and a non-zero
        /// quantity, so negative quantities pass. For example, with three rows only rows 1 and 2
        /// are checked. With zero or one row nothing is checked, and the method returns false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool atResult = false;
            int atCount = 0;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData itemBody in _viewModel._bodyDataSource)
                {
                    atCount++;

                    if (atCount < _viewModel._bodyDataSource.Count)
                    {
                        if (itemBody.Product.Id > 0
                            && itemBody.Party.Id > 0
                            && itemBody.Qty != 0)
                        {
                            atResult = true;
                        }
                        else
                        {
                            //Body Entered Verification Checking
                            return false;
                        }
                    }
                }
            }

            return atResult;
        }

        /// <summary>
        /// Resets the header, then the body, then empties the bill adjustments list.
        /// </summary>
        private void ClearingTheTransactionValues()
        {

            ClearingHeaderValues();

            ClearingBodyValues();

            _viewModel._billsAdjustmentsDataSource.Clear();
        }

        private void ClearingHeaderValues()
        {
            // Clears the four date pickers: the date, due date, reference bill date and LR date.
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpLRDate.ClearSelDate();

            _viewModel.ClearingTextFields();

            // Only atEditMode is reset here. The editMode field is left unchanged.
            atEditMode = false;
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // Rebinds the grid after ClearBody so it shows whatever collection _bodyDataSource
            // holds now.
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            // Focus moves to the body grid only for new entries, not while editing.
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        #endregion
    }
}
