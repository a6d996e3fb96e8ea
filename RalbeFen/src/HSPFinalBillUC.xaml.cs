/*
 * Partial code-behind for a hospital final-bill screen: it reprints, validates, cancels, deletes
 * and views bill vouchers, imports service lines from Excel, runs manual voucher numbering, drives
 * the header lookup combos and rebuilds the bill when a patient is chosen or pending charges are
 * loaded. All of these read and write shared state in _viewModel, mainly _headerData, _summaryData
 * and the body collections bound to the grids. Database access, messages and voucher-number
 * formatting go through the helper fields ch, dch, msh, vsd and lh. Cancel and delete use a
 * voucher-number dialog that reopens on invalid input or failure, and loading pendings clears
 * every section, refills them and only then updates the summary.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using PrivoLia;
using System.Reflection;
using TalleTor.Constants;
using GarlaRex.Helpers;
using PrivoLia.HospitalManagementModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using TalleTor.DataModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    public partial class HSPFinalBillUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region Print And Save Mechanisms

        #region Reprint MEchanism
        /// <summary>
        /// Loads a saved voucher into the screen and prints it as a reprint. It returns the print
        /// result, or false when no data comes back or an exception occurs.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The stored procedure receives the menu item, voucher series (VS) and voucher
                // number (VN) as attributes of a single VoucherData element.
                XElement inputxml = new XElement("Voucher",
                            new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)));

                string _data = string.Empty;
                _data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FillHSPTransactionDataForView.ToString(), inputxml, TalleTor.LandevelEnums.TransType.Select.ToString());

                // An empty result means the series and number matched nothing, so the user is
                // warned and the reprint prompt is opened again.
                if (!string.IsNullOrEmpty(_data))
                {
                    // The screen is cleared before parsing, so values from the bill shown earlier
                    // cannot mix with the reloaded voucher.
                    ClearingTheTransactionValues();
                    XElement _xml = XElement.Parse(_data);
                    string editVoucherVs = tvh.GetEditedVoucherVS(_xml);
                    // The stored voucher text is split into series and number, and only the series
                    // part (index 0) is kept in _voucherSeries for printing.
                    string[] vs_vno = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editVoucherVs);
                    _voucherSeries = vs_vno[0];
                    FillValuesOfTheTransactionForTheEditedVoucherNo(_xml, true, true);
                    PatientReceiptsBodyFilling();
                    // The full-search selection only copies the patient into the header and looks
                    // up insurance. The other branch would wipe the body that was just loaded.
                    SelectionChangesOfNameAndRegId((int)FullSearchSelection.SelectedFromFullSearch);
                    // Printing happens only after the header, body and patient receipts are
                    // filled, so the printout reflects the loaded voucher.
                    return PrintMechanism((int)PrintType.Reprint);
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter valid Voucher No.");
                    ReprintTransaction();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure in the database call, XML parsing or printing is shown as a critical
                // message and reported as false rather than thrown.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, ex.Message);
                return false;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Runs the save checks in a fixed order and stops at the first failure. That failure shows
        /// its own warning and moves focus to the field concerned, so only one message appears per
        /// attempt.
        /// </summary>
        private bool DoTransactionValidation()
        {
            // View-model header rules come first. The user-defined required header fields on
            // wpHeader are checked next, and both failures give the same header message.
            bool headerValidation = _viewModel.DoHeaderTransactionValidationForFinalBill();
            if (headerValidation)
            {
                bool userHeaderValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (userHeaderValidation)
                {
                    // A patient must have been fetched through the search panel before body rows
                    // are checked.
                    bool patientGetValidation = DoPatientGetValidationForHeader();
                    if (patientGetValidation)
                    {
                        bool bodyValidation = _viewModel.DoBodyTransactionValidationForFinalBill();
                        if (bodyValidation)
                        {
                            // The user-required body check covers only the other-services grid
                            // (_servicesbodyDataSource), passing its row count and the
                            // required-column dictionary.
                            bool userBodyValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._servicesbodyDataSource, _viewModel._servicesbodyDataSource.Count, userRequiredBodyDict);
                            if (userBodyValidation)
                            {
                                 if(DoDateAndTimeValidationForRooms())
                                {
                                    // Cash and card together must cover what is still owed. For
                                    // example, with FinalBillAmount 5000, PaidAmount 2000,
                                    // BillDisc 200 and Roundoff 0.5, the target is 2800.5, so Cash
                                    // 2000 plus Card 800 (2800) fails and Card 801 passes.
                                    decimal TotalPaid = _viewModel._summaryData.Card + _viewModel._summaryData.Cash;
                                    if (TotalPaid >= _viewModel._summaryData.FinalBillAmount - _viewModel._summaryData.PaidAmount - _viewModel._summaryData.BillDisc + _viewModel._summaryData.Roundoff)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Pay The Balance Amount.");
                                        txtCash.Focus();
                                        return false;
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Room check out date and time should be greater than check in date and time.");
                                    dpCheckOutDate.Focus();
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Body.");
                                dgBody.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Body or fixe the errors in Body");
                            dgBody.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter Patient Data");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Header.");
                    comboBranch.Focus();
                    return false;
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter the required fields in Header.");
                comboBranch.Focus();
                return false;
            }
        }
        /// <summary>
        /// Treats a patient as loaded only when the search panel's base data has a non-empty
        /// Description. A null or empty description fails the check.
        /// </summary>
        public bool DoPatientGetValidationForHeader()
        {
            if (!string.IsNullOrEmpty(patientsSearchWin._viewModel.BasicInfoMstData.BaseData.Description))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns false only when check-out is before check-in. When no check-in date string is
        /// set, the room check is skipped and the method returns true.
        /// </summary>
        public bool DoDateAndTimeValidationForRooms()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CheckInDate))
            {
                // Dates are compared first, and time of day matters only when both fall on the
                // same calendar day.
                if (_viewModel._headerData.CheckOutDate.Date < _viewModel._headerData.CheckInDateField.Date)
                {
                    return false;
                }
                else if (_viewModel._headerData.CheckOutDate.Date == _viewModel._headerData.CheckInDateField.Date)
                {
                    // Times are compared as minutes through GetTimeinMins. An equal check-in and
                    // check-out time on the same day passes.
                    if (_viewModel.hmh.GetTimeinMins(_viewModel._headerData.CheckOutTime) < _viewModel.hmh.GetTimeinMins(_viewModel._headerData.CheckInTime))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Cancel Mechanism
        /// <summary>
        /// Asks for a voucher series and number and starts cancellation. Closing the dialog without
        /// OK does nothing, and an invalid entry reopens the dialog through recursion.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow newEditTransWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            newEditTransWin.txtVoucherNo.Focus();
            newEditTransWin.cwin.ShowDialog();
            if (newEditTransWin.cwin.OKClicked)
            {
                if (newEditTransWin.VoucherNo > 0 && !string.IsNullOrEmpty(newEditTransWin.VoucherSeries))
                {
                    // The else branch reports the voucher as already cancelled, so true here means
                    // the voucher can still be cancelled.
                    if (ch.CheckForVoucherCancellation(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo, _fmData.MenuItemId))
                    {
                        // A non-zero count of executed pendings blocks cancellation, and the
                        // linked-transaction window is built for the voucher's display text
                        // instead.
                        int check = ch.CheckPendingsExecuted(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo, _fmData.MenuItemId);
                        if (check == 0)
                        {
                            CancelMechanism(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo);
                        }
                        else
                        {
                            string voucherSeriesNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo);
                            GetLinkedTransactionWindowUC getLinkedTransWin = new GetLinkedTransactionWindowUC(voucherSeriesNoWithCharacter, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string voucherSeriesNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(newEditTransWin.VoucherSeries, newEditTransWin.VoucherNo);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Transaction '" + voucherSeriesNoWithCharacter + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Cancels the given voucher in two steps. The cancellation process runs first, and only on
        /// Success is the cancelled XML built and used to insert cancel data and update the voucher
        /// status.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int ret = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.FillCancelTransactionData.ToString());
                // On Failure the user is sent back to the voucher-number dialog. Return values
                // other than Success or Failure fall through with no further action.
                if (ret == (int)Result.Failure)
                {
                    CancelMechanism();
                }
                else if (ret == (int)Result.Success)
                {
                    XElement newxml = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    // A null XML skips the insertion and status update, and no message is shown.
                    if (newxml != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(newxml, SPName.FillCancelVoucherData.ToString(), TransType.Cancel.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        #endregion

        #region DeleteMechanism
        /// <summary>
        /// Opens the delete dialog seeded with the current header date. After OK, linked pendings
        /// in planning are checked before anything is deleted.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteTransWin = new NewDeleteTransactionWindow(_viewModel._headerData.Date.ToString(), _fmData);
            deleteTransWin.txtVoucherNo.Focus();
            deleteTransWin.cwin.ShowDialog();
            if (deleteTransWin.cwin.OKClicked)
            {
                if (CheckPendingsExecutedInPlanningOrNot(deleteTransWin.VoucherSeries, deleteTransWin.VoucherNo, _fmData.MenuItemId) == 0)
                {
                    DeleteMechanism(deleteTransWin.VoucherSeries, deleteTransWin.VoucherNo);
                }
                else
                {
                    // When planning pendings exist, the linked-transaction window is built for the
                    // voucher and the screen is cleared without deleting.
                    string voucherSeriesNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(deleteTransWin.VoucherSeries, deleteTransWin.VoucherNo);
                    GetLinkedTransactionWindowUC getLinkedTransWin = new GetLinkedTransactionWindowUC(voucherSeriesNoWithCharacter, false, _fmData.MenuItemId);
                    ClearingTheTransactionValues();
                }
            }
        }

        /// <summary>
        /// Validates the entry again, checks executed pendings a second time through ch, and then
        /// runs the accounting deletion.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int check = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (check == 0)
                {
                    int ret = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.FillCancelTransactionData.ToString());

                    // Failure reopens the delete dialog. Any other result refreshes the screen to
                    // a new transaction.
                    if (ret == (int)Result.Failure)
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
                    // Executed pendings block deletion, and the linked-transaction window is built
                    // for the voucher's display text.
                    string voucherSeriesNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC getLinkedTransWin = new GetLinkedTransactionWindowUC(voucherSeriesNoWithCharacter, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        #endregion

        #region Import From Excel

        /// <summary>
        /// Lets the user pick a workbook, starts Excel through COM interop and reads the worksheet
        /// whose name equals the body grid's Name.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook workBook = excelApp.Workbooks.Open(fileName,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // Only the first sheet with a matching name is read, and the loop breaks after
                    // it.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workBook.Worksheets)
                    {
                        if (sheet.Name == dgBody.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet workSheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets[dgBody.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range curRange = workSheet.UsedRange;
                            FillingValuesToBody(curRange, fileName, sheet.Name);
                            // The workbook is closed with its save-changes flag set to true, and
                            // then Excel is quit.
                            workBook.Close(true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            excelApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from opening Excel or reading the sheet are shown as a critical message
                // and are not rethrown.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, ex.Message);
            }
        }

        /// <summary>
        /// Replaces the other-services grid rows with rows read from an Excel range. The rows are
        /// filtered and a blank entry row is always appended.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._servicesbodyDataSource.Clear();
            List<HSPFinalBillOtherServicesBodyData> lstData = new List<HSPFinalBillOtherServicesBodyData>();
            // The account group handed to the Excel reader depends on the ShowOnlyCustomersInSales
            // login option: customer accounts with cash, bank and OD accounts, or parties with the
            // same.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lstData = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new HSPFinalBillOtherServicesBodyData(_viewModel), new object[] { _viewModel }
                    , sheetName, _viewModel._headerData.Branch, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, (int)MstTypeId.SaleAccountsList).Cast<HSPFinalBillOtherServicesBodyData>().ToList();
            else
                lstData = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new HSPFinalBillOtherServicesBodyData(_viewModel), new object[] { _viewModel }
                    , sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (int)MstTypeId.SaleAccountsList).Cast<HSPFinalBillOtherServicesBodyData>().ToList();

            // A null or empty import leaves the cleared collection in place, so the grid ends with
            // only the blank entry row.
            if (lstData != null && lstData.Count > 0)
            {
                //Removing the empty lines in Body..
                _viewModel._servicesbodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>(lstData.Where(x => x.Services.Id > 0 && x.Amount > 0.0M).ToList());
            }
            // The grid always ends with one blank row for new input. For example, if three rows
            // are read and one has Amount 0, the two valid rows are kept and a blank third row is
            // added.
            _viewModel._servicesbodyDataSource.Add(new HSPFinalBillOtherServicesBodyData(_viewModel));
            // The filter builds a new collection instance, so ItemsSource is reset to null and
            // then re-bound to make the grid show the new object.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._servicesbodyDataSource;
        }
        #endregion

        #region Edit Mechanism
        /// <summary>
        /// Loads a saved voucher for viewing through EditProcess. An invalid series or number does
        /// nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string editSucceeded = EditProcess(viewVoucherSeries, viewVoucherNo);
                // The voucher series display is switched to edit mode using LastVNo whether or not
                // the load succeeded.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VSNotwithstandingMechanism.ModeOfEdit);
                // A non-empty result from EditProcess counts as success. On success, edit mode is
                // left off and the session is flagged as viewing a transaction; otherwise the
                // screen is refreshed.
                if (!string.IsNullOrEmpty(editSucceeded))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                    return;
                }
                else
                    RefreshTransaction();
            }
        }
        #endregion

        #region Manual Voucher Process
        /// <summary>
        /// Gets a voucher series for the current menu item, date and branch, then lets the user
        /// enter a manual voucher number and choose to save or print.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData manVchNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // The header voucher number and series are copied from the dialog only if save or
            // print was clicked.
            if (manVchNoData.saveClicked || manVchNoData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manVchNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manVchNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manVchNoData.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher is set to 1 only for the duration of the save or print call. A
                    // voucher number of 0 skips both actions.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manVchNoData.saveClicked)
                    {
                        int ret = SaveTransaction();
                    }
                    else if (manVchNoData.printClicked)
                    {
                        bool done = PrintTransaction();
                    }
                }
            }
            // These resets run on every path, including cancel, so later saves return to automatic
            // numbering and leave edit mode off.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion

        #endregion

        #region Header Fields Events

        #region ComboBranch
        /// <summary>
        /// The branch combo uses the plain master-list handlers with the HSP branch list, unlike
        /// the account combos, which use the auto variants filtered by branch.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.HSPBranchList, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.HSPBranchList, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }

        private void comboBranch_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region ComboSalesAccount
        private void comboSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text filters by the SaleAccountsList type id, while key navigation uses
            // SalesAccountsGroup. Both are limited to the header's branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.SaleAccountsList, sender as ComboBox, e,
                _viewModel.SalesAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e,
                _viewModel.SalesAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The same key-up handler serves every header combo.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region ComboPatientAccounts
        private void comboPatientAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text searches in-patient accounts, while key navigation uses the customer
            // accounts group, filtered by branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.HSPIPPatientsAccounts, sender as ComboBox, e,
                _viewModel.PatientAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboPatientAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsGroup, sender as ComboBox, e,
                _viewModel.PatientAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboPatientAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region ComboCashAccount
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text uses the HSP cash accounts list, while key navigation uses the cash
            // accounts group.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.HSPCashAccountsList, sender as ComboBox, e,
                _viewModel.CashAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboCashAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().CashAccountsGroup, sender as ComboBox, e,
                _viewModel.CashAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboCashAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region ComboCardAccount
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text input and key navigation both use the bank, OD and asset accounts group for the
            // card account.
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e,
                _viewModel.CardAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboCardAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e,
                _viewModel.CardAccountList, MasterType.FromMaster_To_Master, _viewModel._headerData.Branch);
        }
        private void comboCardAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region PatientReceiptsGrid

        #region ComboPatientAccount

        /// <summary>
        /// Runs when the patient-account combo in a receipts grid row loads. It focuses the combo
        /// and fills its list for that row.
        /// </summary>
        private void dgComboPRPatientAccount_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                combo.Focus();
                HSPPatientReceiptsBodyData data = combo.DataContext as HSPPatientReceiptsBodyData;
                if (data != null)
                {
                    List<CommonMstData> lstTopFiftyAcData = new List<CommonMstData>();
                    // The top 50 patient accounts are fetched only when the row has no account yet
                    // (Id 0). Otherwise an empty list is passed with the existing account.
                    if (data.PatientAccount.Id == 0)
                    {
                        //get top fifty data from database
                        lstTopFiftyAcData = lh.GetTop50MastersFromDataBase(MstTypeId.HSPIPPatientsAccounts, MasterType.FromMaster_To_Master);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.PatientAccount, _viewModel.PatientAccountList, lstTopFiftyAcData);
                }
            }
        }
        #endregion

        #endregion

        #region Patient Header GetBtnClicks
        /// <summary>
        /// Getting Data By Reg Id
        /// </summary>
        public int GetRegIdBtnClick()
        {
            // Each of the name, registration id and contact lookups, and clear, takes the same
            // path, which resets the bill for the newly selected patient.
            SelectionChangesOfNameAndRegId((int)FullSearchSelection.SelectedNameAndRegID);
            return (int)Result.Success;
        }
        /// <summary>
        /// Getting Data By Name
        /// </summary>
        public int GetNameBtnClick()
        {
            SelectionChangesOfNameAndRegId((int)FullSearchSelection.SelectedNameAndRegID);
            return (int)Result.Success;
        }
        /// <summary>
        /// Both branches copy the search panel's patient into the header and look up insurance.
        /// Only the non-full-search branch also clears the body and summary, re-enables the branch
        /// combo and copies the admission date and time.
        /// </summary>
        public void SelectionChangesOfNameAndRegId(int Id)
        {
            if (Id == (int)FullSearchSelection.SelectedFromFullSearch)
            {
                patientsSearchWin._viewModel.AssignPatientDetailsToHeaderPrintingPurpose(_viewModel._headerData);
                GetInsuranceData(_viewModel._headerData.BaseData.Id);
            }
            else
            {
                comboBranch.IsEnabled = true;
                ClearingBodyDataSource();
                ClearingSummeryData();
                patientsSearchWin._viewModel.AssignPatientDetailsToHeaderPrintingPurpose(_viewModel._headerData);
                _viewModel._headerData.InPatientAdmittedDate = patientsSearchWin._viewModel.BasicInfoMstData.AdmittedDate;
                _viewModel._headerData.InPatientAdmittedTime = patientsSearchWin._viewModel.BasicInfoMstData.AdmittedTime;
                GetInsuranceData(_viewModel._headerData.BaseData.Id);
            }

        }
        /// <summary>
        /// Getting Data By Name and Contact
        /// </summary>
        public int GetNameContactNoBtnClick()
        {
            SelectionChangesOfNameAndRegId((int)FullSearchSelection.SelectedNameAndRegID);
            return (int)Result.Success;
        }
        /// <summary>
        /// Clearing the bill data when the patient header is cleared
        /// </summary>
        public int ClearBtnClick()
        {
            // Clearing the patient uses the same path as a new selection, so all bill sections and
            // totals are emptied.
            SelectionChangesOfNameAndRegId((int)FullSearchSelection.SelectedNameAndRegID);
            return (int)Result.Success;
        }
        /// <summary>
        /// To get the patient insurance details from Data Base
        /// </summary>
        public void GetInsuranceData(long mstId)
        {
            // A claim master id greater than 0 means the patient has insurance. It is resolved to
            // a master record and matched against InsuranceList; otherwise the insurance is set to
            // null.
            var claimMstId = new HospitalManagementHelper().GetInsuranceDataByPatientId(mstId);
            if (claimMstId > 0)
            {
                CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(claimMstId.ToString());
                _viewModel._headerData.Insurance = lh.ValidateWithGivenIdAndList(data, _viewModel.InsuranceList);
            }
            else
            {
                _viewModel._headerData.Insurance = null;
            }
        }
        /// <summary>
        /// Resets payments, discounts and every bill grid. Each collection is emptied and given a
        /// single blank row, except the room-charge final amounts, which are only cleared.
        /// </summary>
        private void ClearingBodyDataSource()
        {
            _viewModel._summaryData.Card = 0.0M;
            _viewModel._summaryData.Cash = 0.0M;
            _viewModel._summaryData.Balance = 0.0M;
            _viewModel._summaryData.PaidAmount = 0.0M;
            _viewModel._summaryData.Refund = 0.0M;
            _viewModel._summaryData.BillDiscRate = 0.0M;
            _viewModel._summaryData.BillDisc = 0.0M;
            _viewModel._summaryData.Roundoff = 0.0M;
            // The discount text boxes are cleared directly, alongside the zeroed summary values.
            txtIDisc.Text = string.Empty;
            txtSDisc.Text = string.Empty;
            txtODisc.Text = string.Empty;
            _viewModel._summaryData.AdmissionFee = 0.0M;
            _viewModel._roomChargebodyData.RmChargesAddDiscount = 0.0M;
            _viewModel._InvestigationsbodyDataSource.Clear();
            _viewModel._InvestigationsbodyDataSource.Add(new HSPFinalBillInvestigationsBodyData(_viewModel));
            _viewModel._medicinesbodyDataSource.Clear();
            _viewModel._medicinesbodyDataSource.Add(new HSPFinalBillMedicinesBodyData(_viewModel));
            _viewModel._roomChargesBodyDatasource.Clear();
            _viewModel._roomChargesBodyDatasource.Add(new HSPFinalBillRoomChargesData(_viewModel));
            _viewModel._servicesbodyDataSource.Clear();
            _viewModel._servicesbodyDataSource.Add(new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel._patientReceiptsbodyDataSource.Clear();
            _viewModel._patientReceiptsbodyDataSource.Add(new HSPPatientReceiptsBodyData(_viewModel));
            _viewModel._doctorsPrescriptionbodyDataSource.Clear();
            _viewModel._doctorsPrescriptionbodyDataSource.Add(new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel._doctorsVisitbodyDataSource.Clear();
            _viewModel._doctorsVisitbodyDataSource.Add(new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel._operationsbodyDataSource.Clear();
            _viewModel._operationsbodyDataSource.Add(new HSPFinalBillOtherServicesBodyData(_viewModel));
            _viewModel._finalAmountOfRoomChargesDataSource.Clear();
            // Footers are recalculated after the collections are reset, so their totals show zero
            // for the blank rows.
            _viewModel.UpdateInvestigationsFooterData();
            _viewModel.UpdateMedicinesFooterData();
            _viewModel.UpdateOtherServicesFooterData();
            _viewModel.UpdateRoomChargesFooterData();
            _viewModel.UpdatePatientReceiptsFooterData();
            _viewModel.UpdateOperationsReceiptsFooterData();
            // Focus returns to the registration id box so the next patient can be entered.
            patientsSearchWin.txtRegId.Focus();
        }

        /// <summary>
        /// Zeros every summary total. Some fields overlap with ClearingBodyDataSource, and both are
        /// called when the patient changes.
        /// </summary>
        private void ClearingSummeryData()
        {
            _viewModel._summaryData.AdmissionFee = 0.0M;
            _viewModel._summaryData.PatientReceipts = 0.0M;
            _viewModel._summaryData.Investigations = 0.0M;
            _viewModel._summaryData.Operations = 0.0M;
            _viewModel._summaryData.Medicines = 0.0M;
            _viewModel._summaryData.MedicinesReturn = 0.0M;
            _viewModel._summaryData.RoomCharges = 0.0M;
            _viewModel._summaryData.OtherServices = 0.0M;
            _viewModel._summaryData.BillDiscRate = 0.0M;
            _viewModel._summaryData.BillDisc = 0.0M;
            _viewModel._summaryData.FinalBillAmount = 0.0M;
            _viewModel._summaryData.PaidAmount = 0.0M;
            _viewModel._summaryData.BillValue = 0.0M;
            _viewModel._summaryData.Cash = 0.0M;
            _viewModel._summaryData.Card = 0.0M;
            _viewModel._summaryData.TotalAmount = 0.0M;
            _viewModel._summaryData.Balance = 0.0M;
            
        }


        /// <summary>
        /// Rebuilds the whole bill from the patient's pending data when PendingValidation passes.
        /// It clears first so rows from an earlier load are not duplicated.
        /// </summary>
        private void btnGetPendingsData_Click(object sender, RoutedEventArgs e)
        {
            if (PendingValidation())
            {
                ClearingBodyDataSource();
                // The patient pending id is fetched before any section filler runs.
                GetPatientPandingId();
                InvestigationsPendingsBodyFilling();
                MedicinesPendingsBodyFilling();
                ServicesPendingsBodyFilling();
                ChargesPendingBodyFilling();
                PatientReceiptsBodyFilling();
                OperationsPendingsBodyFilling();
                DoctorsPrescriptionPendingsBodyFilling();
                // The medicines summary and returns are filled after the section grids and before
                // the total paid amount.
                MedicinesSummeryFilling();
                MedicinesReturnFillng();
                TotalPaidAmountOfPatient();
                // The summary is updated last, after every section and the paid total have been
                // filled.
                _viewModel.UpdateSummary();
            }
        }
        #endregion
        #endregion

    }
}
