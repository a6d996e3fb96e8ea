/*
 * Validates, cancels, deletes, views, reprints and manually numbers stock transfers to another
 * branch or location, and fills the transfer body from a search panel or a sample import file.
 * Most actions open a modal voucher dialog, check the entered series and number, and call a
 * configuration helper or a stored procedure named by SPName. When the input is invalid, the same
 * dialog is reopened. Validation runs in a fixed chain: header, user-required header fields, body,
 * BSD split, user-required body fields, then negative stock. The body grid always keeps one blank
 * last row, so every row loop skips or tests that row separately. The fields voucherNo,
 * _voucherSeries and editMode are shared by these paths, and each path sets them back when it
 * ends.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using PrivoLia;
using PrivoLia.ReportsModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FensaLia;
using ZendaVan;
using RalbeFen.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for StockTransferToBranchUC.xaml 
    /// </summary>
    public partial class StockTransferToBranchUC : UserControl, ITransaction
    {
        /// <summary>
        /// Builds the footer totals by summing each amount column over the given rows. An empty
        /// list gives RowCount 0 and every total 0. The list is summed as passed, so a blank
        /// trailing row adds to RowCount but adds nothing to the totals.
        /// </summary>
        public InterBranchSummaryData UpdateFooterData(List<InterBranchBodyData> list)
        {
            InterBranchSummaryData _sdata = new InterBranchSummaryData(_viewModel);
            _sdata.RowCount = list.Count;
            _sdata.Qty = list.Sum(x => x.Qty);
            _sdata.QtyInBase = list.Sum(x => x.QtyInBase);
            _sdata.Gross = list.Sum(x => x.Gross);
            _sdata.ST = list.Sum(x => x.ST);
            _sdata.VAT = list.Sum(x => x.VAT);
            _sdata.CST = list.Sum(x => x.CST);
            _sdata.Net = list.Sum(x => x.Net);
            _sdata.GrossInCC = list.Sum(x => x.GrossInCC);
            return _sdata;
        }

        #region Execution Methods in t_DsplPrint
        /// <summary>
        /// Re-Print
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            // The dialog is given the menu item id, so a voucher can only be picked for this
            // transaction type.
            ReprintWindow window = new ReprintWindow(Convert.ToInt32(_fmData.MenuItemId));
            window.txtVoucherSeries.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                ReprintMechanism(window.VoucherSeries, window.VoucherNo);
            }
            // Returns true whether the dialog was confirmed or closed.
            return true;
        }

        /// <summary>
        /// With a positive number and a non-empty series, this prints the voucher and then
        /// refreshes the screen; otherwise the reprint dialog is opened again.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                // voucherNo is set before the print, so the reprinted voucher's number is the one
                // current while it is loaded and printed.
                voucherNo = reprintVoucherNo;
                DoReprintMechanism(reprintVoucherSeries, reprintVoucherNo);
                // The refresh comes after the print, so the loaded voucher is replaced by a fresh
                // screen.
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The request is a Voucher element whose VoucherData child carries MenuItemId, VS
                // and VN attributes, for example MenuItemId 12, VS "ST" and VN 45.
                XElement xElement = new XElement("Voucher",
                                          new XElement("VoucherData",
                                              new XAttribute("MenuItemId", Convert.ToInt32(_fmData.MenuItemId)),
                                              new XAttribute("VS", voucherSeries_Reprint),
                                              new XAttribute("VN", voucherNo_Reprint)));
                string result = dch.GetResultFromDataBase(SPName.t_Sel_GetPrintDataForReprint.ToString(), xElement, TransType.Transaction.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Clearing comes before the returned XML is loaded, so no values from the
                    // previous voucher remain in the header or body.
                    ClearingTheTransactionValues();
                    XElement xResult = XElement.Parse(result);
                    string voucherSeries_Print = tvH.GetEditedVoucherVS(xResult);
                    // Only the first part of the split edited series is kept as the current
                    // series.
                    string[] splitResults = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeries_Print);
                    // The voucher series of the reprinted voucher is used while its values are
                    // loaded and printed. It is then set back to the last series, so the next new
                    // voucher is numbered from the current series.
                    _voucherSeries = splitResults[0];
                    // Fills the header and body from the returned XML, so PrintMechanism prints
                    // the reprinted voucher.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(xResult, true, true);
                    bool printed = PrintMechanism();
                    _voucherSeries = _fmData.LastVoucherSeries;
                    return printed;
                }
                // An empty result means no voucher matched, and the reprint dialog is opened
                // again.
                msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                ReprintTransaction();
            }
            catch (Exception ex)
            {
                // Any failure is shown as a message, and the method then returns false.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
            return false;
        }
        #endregion
        #region Transaction Processes

        private bool ConfigureTransactionProcess()
        {
            // When BaseMenuItemId is positive, the helper gets the menu data and a new instance
            // built with true. Otherwise a third argument, 1, is also passed.
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, new StockTransferToBranchUC(true));
            else
                ch.ConfigurationInTransactions(_fmData, new StockTransferToBranchUC(true), 1);
            return true;
        }

        /// <summary>
        /// 1. HeaderValid
        /// 2. BodyValid
        /// 3. NegStockValidation
        /// </summary>
        /// <returns></returns>
        private bool ValidTransactionProcess()
        {
            // result is never set to true. Every path that does not return early ends with false.
            bool result = false;
            // HeaderValid shows its own warning, so no second message is shown here when it fails.
            if (HeaderValid())
            {
                bool headerUserRequiredValidationResult = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (headerUserRequiredValidationResult)
                {
                    if (BodyValid())
                    {
                        if (BodyValidationForBSD())
                        {
                            bool bodyUserRequiredValidationResult = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                            if (bodyUserRequiredValidationResult)
                            {
                                // The list is empty unless a negative-stock option is on, so with
                                // both options off a body that passes all checks is accepted here.
                                List<NegativeBalancesData> negBalList = DoNotAllowNegativeStockValidation();
                                if (negBalList.Count > 0)
                                {
                                    // With negative stock disallowed, the method returns false
                                    // whatever the window returns: directly when it returns true,
                                    // and through the final return of result otherwise.
                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                    {
                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negBalList, true))
                                        {
                                            return false;
                                        }
                                    }
                                    else if (LoginUserOptions.EnableNegativeStockWarnings)
                                    {
                                        // With warnings only, the outcome of the window decides:
                                        // false from the window stops the save, and anything else
                                        // accepts it.
                                        if (!new ConfigHelperForTrans().NegativeBalancesListWindow(negBalList, false))
                                        {
                                            return false;
                                        }
                                        return true;
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Please enter required fields in the body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please Check ToBranch And Qty In Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter required fields in the body.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }
            }
            return result;
        }

        /// <summary>
        /// Branch, storage bin, location and transit bin must all be set with positive ids.
        /// ToBranch is required only when IsBSD is 0.
        /// </summary>
        private bool HeaderValid()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 &&
               ((_viewModel._headerData.IsBSD == 0) ? _viewModel._headerData.ToBranch != null && _viewModel._headerData.ToBranch.Id > 0 : true) &&
                _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0 && 
                _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0 && 
                _viewModel._headerData.TransitBin != null && _viewModel._headerData.TransitBin.Id > 0)
            {
                // ByLoc 0 means a branch-to-branch transfer, so the two branches must differ;
                // otherwise the two locations must differ. For example, Branch 3 with ToBranch 3
                // is rejected.
                if (_viewModel._headerData.ByLoc == 0)
                {
                    if (_viewModel._headerData.Branch.Id == _viewModel._headerData.ToBranch.Id)
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter valid ToBranch in the header.");
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (_viewModel._headerData.Location.Id == _viewModel._headerData.ToLocation.Id)
                    {
                        msh.MessageBox(MessageType.Warning, "Please enter valid ToLocation in the header.");
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter required fields in the header.");
                return false;
            }
        }

        /// <summary>
        /// Every row except the last must have a product with a positive id and a positive Qty. The
        /// last row must have neither a product nor a quantity, because it is the grid's blank
        /// entry row. For example, three rows with two filled and a blank third give true. A body
        /// of only one row leaves result false, because that row matches neither branch.
        /// </summary>
        private bool BodyValid()
        {
            bool result = false;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (var item in _viewModel._bodyDataSource)
                {
                    count++;
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        // Any incomplete row before the last stops the loop at once with false.
                        if (item.Product != null && item.Product.Id > 0 && item.Qty > 0)
                            result = true;
                        else
                            return false;
                    }
                    else if (_viewModel._bodyDataSource.Count > 1 && count == _viewModel._bodyDataSource.Count)
                    {
                        // A filled last row is treated as an error, because it means the blank
                        // entry row is missing.
                        if ((item.Product != null && item.Product.Id > 0) || item.Qty > 0)
                            return false;
                        else
                            result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists, once per product name, the products whose stock balance in the header's branch,
        /// location and bin is below the quantity transferred. The list is only filled when
        /// negative stock is disallowed or warnings are enabled. Otherwise it is returned empty.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> Data = new List<NegativeBalancesData>();
            if (LoginUserOptions.DoNotAllowNegativeStock || LoginUserOptions.EnableNegativeStockWarnings)
            {
                int count = 0;
                foreach (var data in _viewModel._bodyDataSource)
                {
                    count++;
                    // The last row is the blank entry row and is not checked.
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        decimal bal = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, data.Product);
                        decimal pendingQty = 0, qty = 0;
                        // Under RMA, rows that pass the barcode-type check are compared one row at
                        // a time. All other rows are compared using the sum of Qty and
                        // PendingRaisedQty over every body row with the same product id.
                        if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            qty = data.Qty; pendingQty = data.PendingRaisedQty;
                        }
                        else
                        {
                            qty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                            pendingQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }
                        data.Balance = bal;
                        // When the header bin equals EditBinId, the pending raised quantity is
                        // added back to the balance. For example, a balance of 5, pending 3 and
                        // quantity 7 give 8, which is not below 7, so the product is not listed.
                        if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                        {
                            data.Balance = data.Balance + data.PendingRaisedQty;
                            bal = bal + pendingQty;
                        }
                        // Non-inventory products are never listed. A negative balance is listed
                        // even when the quantity is zero.
                        if (!data.IsNonInventory && (bal < 0 || bal < qty))
                        {
                            // Rows are matched by product name, so a product on several rows is
                            // added only once.
                            if (Data != null && Data.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                NegativeBalancesData _data = new NegativeBalancesData();
                                _data.Product = data.Product.Name;
                                _data.Description = data.Product.Description;
                                Data.Add(_data);
                            }
                        }
                    }
                }
            }
            return Data;
        }
        /// <summary>
        /// When IsBSD is 1, each row except the last needs a product, a positive Qty and a
        /// non-empty BSD split. At least one split line must have a positive branch id, and the
        /// split quantities must add up to the row Qty. For example, a row of 10 split as 6 and 4
        /// passes, but 6 and 3 fails. Bodies that are not BSD always pass. A BSD body with only the
        /// blank row returns false.
        /// </summary>
        private bool BodyValidationForBSD()
        {
            bool result = false;
            if (_viewModel._headerData.IsBSD == 1)
            {
                int count = 0;
                foreach (var item in _viewModel._bodyDataSource)
                {
                    count++;
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        if (item.Product != null && item.Product.Id > 0 && item.Qty > 0)
                        {
                            if (item.BSDDataSource != null && item.BSDDataSource.Count > 0 && item.BSDDataSource.Where(x => x.Branch.Id > 0).ToList().Count() > 0 && item.BSDDataSource.Sum(x => x.Qty) == item.Qty)
                                result = true;
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                }
            }
            else
                return true;
            return result;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Clears the header, the copy voucher number box and the body, in that order.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingHeaderValues();
            txtCopyVNo.Clear();
            ClearingBodyValues();
        }
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            // ByLoc is set again from the byLocation field after the text fields are cleared, so
            // the transfer mode the screen was opened with is kept.
            _viewModel._headerData.ByLoc = byLocation;
        }
        private void ClearingBodyValues()
        {
            _viewModel.ClearingBodyValues();
            // The grid is bound again, so it shows the collection the view model holds after
            // clearing.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }
        #endregion

        #region Trans Cancellation, Deletion & Validation Methods
        /// <summary>
        /// Cancel
        /// </summary>
        private void CancelMechanism()
        {
            // A confirmed dialog with a valid series and number goes on to cancellation. An
            // invalid entry reopens the dialog by calling this method again.
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                if (window.VoucherNo > 0 && !string.IsNullOrEmpty(window.VoucherSeries))
                {
                    // Only a voucher that the helper reports as cancellable goes further.
                    // Otherwise the full voucher number, with its series characters, is shown as
                    // already cancelled.
                    if (ch.CheckForVoucherCancellation(window.VoucherSeries, window.VoucherNo, _fmData.MenuItemId))
                    {
                        CancelMechanism(window.VoucherSeries, window.VoucherNo);
                    }
                    else
                    {
                        string fullVoucherSeries_WithChar = vsd.GetVoucherSeriesNoWithCharacter(window.VoucherSeries, window.VoucherNo);
                        msh.MessageBox(MessageType.Warning, "Transaction '" + fullVoucherSeries_WithChar + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Runs the helper's cancellation check with the trail-cancel validation procedure. A Yes
        /// result reopens the cancel dialog. An OK result builds the cancellation XML and, if it is
        /// not null, saves the cancel data and marks the voucher cancelled. Any other result does
        /// nothing.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int excuteResult = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.t_Upt_SpTrailCancelValidation.ToString());
                if (excuteResult == WindowResult.Yes)
                {
                    CancelMechanism();
                }
                else if (excuteResult == WindowResult.OK)
                {
                    XElement update = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (update != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(update, SPName.t_Update_CancelInsertAndVoucherStatusCancel.ToString(), TransType.Transaction.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        /// <summary>
        /// Delete
        /// </summary>
        private void DeleteMechanism()
        {
            // The dialog is given the current header date as a string together with the menu data.
            NewDeleteTransactionWindow window = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                // Deletion only goes ahead when CheckPendingsExecuted returns 0. Any other value
                // builds the linked-transaction view for the voucher, and the voucher is not
                // deleted.
                int pendingsValidation = ch.CheckPendingsExecuted(window.VoucherSeries, window.VoucherNo, _fmData.MenuItemId);
                if (pendingsValidation == 0)
                {
                    DeleteMechanism(window.VoucherSeries, window.VoucherNo);
                }
                else
                {
                    string fullVoucherSeries_WithChar = vsd.GetVoucherSeriesNoWithCharacter(window.VoucherSeries, window.VoucherNo);
                    GetLinkedTransactionWindowUC wus = new GetLinkedTransactionWindowUC(fullVoucherSeries_WithChar, true, _fmData.MenuItemId);
                }
            }
        }
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // A Yes result reopens the delete dialog. Any other result refreshes the screen.
                int excuteResult = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.t_Upt_SpTrailCancelValidation.ToString());
                if (excuteResult == WindowResult.Yes)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        /// <summary>
        /// View
        /// </summary>
        private void ViewTransactionProcess()
        {
            // A confirmed dialog loads the voucher for viewing. A closed dialog refreshes the
            // screen.
            NewEditTransactionWindow window = new NewEditTransactionWindow(_fmData,"View Transaction");
            window.txtVoucherNo.Focus();
            window.cwin.ShowDialog();
            if (window.cwin.OKClicked)
            {
                ViewMechanism(window.VoucherSeries, window.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }
        /// <summary>
        /// A series and number that are not valid leave the screen unchanged, with no message and
        /// no refresh.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                // The voucher is loaded through the edit path. The last voucher number is then
                // shown whether or not the load succeeded.
                string result = DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    // After a load, editMode is false and the session's view flag is set, so the
                    // voucher is treated as viewed and not as being edited.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        #endregion
        #region Manual Vouchers
        /// <summary>
        /// An edit in progress is cleared first, so the manual voucher starts from an empty screen.
        /// Always returns 1.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }
        private void ManuVoucherProcess()
        {
            // The series is built from the menu item, the header date, and the voucher series text
            // of the branch and the executive. The other parts of the series are left empty or 0.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            var manuVoucherData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Nothing is copied unless the manual dialog was closed by Save or Print.
            if (manuVoucherData.saveClicked || manuVoucherData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manuVoucherData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manuVoucherData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manuVoucherData.VoucherSeries;
                // ManualVoucher is set to 1 only while a positive number is saved or printed, so
                // that one save or print is marked as a manual voucher.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manuVoucherData.saveClicked)
                    {
                        int result = SaveTransaction();
                    }
                    else if (manuVoucherData.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }
            // These resets run on every path, so later vouchers are numbered automatically again
            // and the screen is not left in edit mode.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion
        #region Search Panel
        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }
        /// <summary>
        /// Opens the search panel for the selected bin, price list and date, and adds the lines
        /// with an issued quantity to the body. The panel then opens again, until it is closed
        /// without Add or with no issued lines. Any exception is written to the error log and no
        /// message is shown.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC uc = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow window = new CustomWindow(uc, "Add", "Close", "Search Panel");
                    window.Width = 1300;
                    window.Height = 520;
                    window.ShowDialog();
                    if (window.OKClicked)
                    {
                        // Only lines with a positive QtyIssued are taken. If there are none, the
                        // panel is not reopened.
                        List<AccountingPOSSearchPanelBodyData> searchPanelList = uc._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (searchPanelList != null && searchPanelList.Count > 0)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                // The blank entry row is removed before lines are appended. It is
                                // added back by AddNewRowToTheDataGridWithHeaderMstValues after
                                // the loop.
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }
                            foreach (var data in searchPanelList)
                            {
                                // Lines are matched to body rows by LineInfo. A new LineInfo adds
                                // a row, and an existing one increases that row's quantity.
                                List<InterBranchBodyData> li = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(data.LineInfo)).ToList();
                                if (li != null && li.Count == 0)
                                {
                                    InterBranchBodyData _new = new InterBranchBodyData(_viewModel);
                                    // The product is loaded again from the database by its id, and
                                    // not taken from the search line.
                                    _new.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                    _new.ConsignmentNo = data.ConsignmentNo;
                                    _new.Brand = data.Brand;
                                    _new.Category = data.Category;
                                    _new.SubCategory = data.SubCategory;
                                    _new.Type = data.Type;
                                    _new.SubType = data.SubType;
                                    _new.Style = data.Style;
                                    _new.Variant = data.Variant;
                                    _new.PartNo2 = data.PartNo2;
                                    _new.Qty = data.QtyIssued;
                                    // New rows take their Rate from SalesRate, while the
                                    // quantity-merge branch below takes Rate from SRate.
                                    _new.Rate = data.SalesRate;
                                    _new.PRate = data.PRate;
                                    _new.SalesRate = data.SRate;
                                    _new.RatioWithVAT = data.RatioWithVAT;
                                    _new.RatioWithoutVAT = data.RatioWithoutVAT;
                                    _new.MarginPercentage = data.MarginPercentage;
                                    _new.SaleDiscPercentage = data.SaleDiscPercentage;
                                    _new.Size = data.Size;
                                    _new.Color = data.Color;
                                    _new.Rack = data.Rack;
                                    _new.StyleNo = data.StyleNo;
                                    _new.UPLUG = data.UPLUG;
                                    _new.LineInfo = data.LineInfo;
                                    _new.CurrencyId = data.CurrencyId;
                                    _new.ExchangeRate = data.ExchangeRate;
                                    _new.ExpiryDate = data.ExpiryDate;
                                    _new.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                    _new.MRP = data.MRP;
                                    // A row without an executive takes the executive from the
                                    // header.
                                    if (_new.Executive.Id == 0)
                                        _new.Executive = _viewModel._headerData.Executive;
                                    _new.SchemeQty = data.SchemeQty;
                                    _new.SchemeDiscRate = data.BSchemeDiscRate;
                                    _viewModel._bodyDataSource.Add(_new);
                                    _viewModel.UpdateFooterData();
                                }
                                else
                                {
                                    // The merged quantity may not exceed AvailableQty. For
                                    // example, 4 already in the body, 3 issued and 6 available
                                    // give 7, so a warning is shown and the row is not changed.
                                    if (li[0].Qty + data.QtyIssued <= data.AvailableQty)
                                    {
                                        li[0].Qty = li[0].Qty + data.QtyIssued;
                                        li[0].Rate = data.SRate;
                                    }
                                    else
                                        msh.MessageBox(MessageType.Warning, "Already Scanned or Qty exceeded.");
                                }
                            }
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // The search grid's source is cleared before the panel is opened
                            // again, and a new SearchPanelUC is created for that reopening.
                            uc.dynamicReport.dgReport.ItemsSource = null;
                            this.SearchPanel();
                        }
                    }
                }
                else
                {
                    // Without a bin the panel is not opened, and focus moves to the bin selector.
                    msh.MessageBox(MessageType.Warning, "Please select the Bin.");
                    comboStorageBin.Focus();
                }

            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }
        #endregion

        #region Events

        private void chbxByLocation_Checked(object sender, RoutedEventArgs e)
        {
            spToLocation.Visibility = Visibility.Visible;
        }

        private void chbxByLocation_Unchecked(object sender, RoutedEventArgs e)
        {
            spToLocation.Visibility = Visibility.Collapsed;
            // Unchecking resets the To Location selection to an empty CommonMstData.
            comboToLocation.SelectedValue = new CommonMstData();
        }

        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            // Only acts when the header's Import flag is 1. It then clears the body, ends edit
            // mode and shows the sample-file and browse buttons.
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turning import off refreshes the whole transaction.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }
        #endregion

        #region Import From Excel
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            // Under RMA, the product and line-info columns are made editable only while the sample
            // file is generated, then set back to read-only.
            if (LoginUserOptions.EnableRMA)
            {
                dgtmpProduct.IsReadOnly = false;
                dgtcLineInfo.IsReadOnly = false;
            }
            GenerateSampleFile _sample = new GenerateSampleFile();
            List<DataGrid> dgList = new List<DataGrid>();
            dgList.Add(this.dgBody);
            // The sample file is built from the columns of the body grid alone.
            _sample.GenerateSampleFileForTransactionsWithTabs(dgList, "Stock Transfer To Branch Sample File");
            if (LoginUserOptions.EnableRMA)
            {
                dgtmpProduct.IsReadOnly = true;
                dgtcLineInfo.IsReadOnly = true;
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }
        #endregion

    }
}
