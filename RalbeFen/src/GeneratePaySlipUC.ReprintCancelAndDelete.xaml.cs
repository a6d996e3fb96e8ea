/*
 * Handles the pay slip screen's print, reprint, cancel, delete, view, configuration and
 * manual-voucher actions, the checks run before saving, and the advance-deductions dialog. Most
 * actions open a modal window to get a voucher series and number. They check those values, pass
 * them to ch or dch along with a stored procedure name, and end by refreshing or clearing the
 * screen. Reprint and manual-voucher flows write the shared fields _voucherSeries, voucherNo and
 * editMode before calling PrintMechanism or the save path, because those read the fields rather
 * than taking parameters. editMode also changes validation: while it is set,
 * ValidTransactionProcess accepts the voucher without its duplicate, loan and advance checks.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.DataModel;
using FensaLia;
using FensaLia.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;

#endregion

namespace RalbeFen
{
    public partial class GeneratePaySlipUC : UserControl, ITransaction
    {

        #region Private Methods
        /// <summary>
        /// Copies the current series and number into the pay slip data and builds the display
        /// series-number text with vsd, then prints. printVariation goes straight to PrintProcess:
        /// normal printing uses the default 1 and DoReprintMechanism passes 2. The voucherNo field
        /// is read here, so callers must set it before calling.
        /// </summary>
        bool PrintMechanism(int printVariation = 1)
        {
            bool printResult = false;
            _viewModel._generatePaySlipData.VoucherSeries = _voucherSeries;
           _viewModel._generatePaySlipData.VoucherNo = voucherNo;
           _viewModel._generatePaySlipData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._generatePaySlipData.VoucherSeries, _viewModel._generatePaySlipData.VoucherNo);
            //Print
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            // When sendEmail is set, output switches to e-mail and the attachment name is built
            // from employee name, the first three letters of the month and the year. For example,
            // name "EmpA", month "January" and year 2024 give "EmpA_Jan_2024". A month name
            // shorter than three characters makes Substring throw ArgumentOutOfRangeException. The
            // employee code serves as both owner and user password.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._enableDateExt = false;
                printHelper._emailVoucherNo = _viewModel._generatePaySlipData.EmployeeName.Name + "_" + _viewModel._generatePaySlipData.Month.Name.Substring(0, 3) + "_" + _viewModel._generatePaySlipData.Year.Id.ToString();
                printHelper._ownerPwd = _viewModel._generatePaySlipData.EmployeeName.Code;
                printHelper._userPwd = _viewModel._generatePaySlipData.EmployeeName.Code;
                printHelper._toMailId = _viewModel._generatePaySlipData.Email;
            }
            // Six body lists are passed in this fixed order, each under its own section name,
            // together with the footer data.
            List<PrintingDataObjects> lstprintingObjects = new List<PrintingDataObjects>();
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Earnings Body", ObjList = _viewModel._payStructureComponentsDataSource });
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Deductions Body", ObjList = _viewModel._generatePaySilpDeductionsDataSource });
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Employer Contribution(Empr)", ObjList = _viewModel._emplrPayStructureComponentsDataSource });
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Employer Contribution(Empl)", ObjList = _viewModel._empPayStructureComponentsDataSource });
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Over Time", ObjList = _viewModel._OTPayComponentsDataSource });
            lstprintingObjects.Add(new PrintingDataObjects() { Name = "Leave Details", ObjList = _viewModel._leavesDataSource });
            // The true argument and printVariation are passed through unchanged; the returned bool
            // decides whether the screen is cleared.
            printResult = printHelper.PrintProcess(_viewModel._generatePaySlipData, lstprintingObjects, _viewModel._footerData, true, printVariation);
            // Only a successful print clears the entry and recomputes the earnings and deduction
            // footers; after a failed print the entered values stay on screen.
            if (printResult)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateFooterDataForDeductions();
            }
            return printResult;
        }
        /// <summary>
        /// Convert.ToInt32 on the bool from SaveMechanism turns success into 1 and failure into 0.
        /// </summary>
        int TransSaveProcess()
        {
            return Convert.ToInt32(SaveMechanism());
        }
        /// <summary>
        /// Shows the reprint dialog modally and reprints only when OK is pressed; returns true
        /// whether or not anything was printed.
        /// </summary>
        bool ReprintTransactionProcess()
        {
            ReprintWindow rpw = new ReprintWindow(_fmData.MenuItemId);
            rpw.txtVoucherSeries.Focus();
            rpw.cwin.ShowDialog();
            if (rpw.cwin.OKClicked)
            {
                ReprintMechanism(rpw.VoucherSeries, rpw.VoucherNo);
            }
            return true;
        }
        /// <summary>
        /// A voucher number of zero or less, or an empty series, goes back to ReprintTransaction
        /// instead of printing.
        /// </summary>
        void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                // voucherNo must be set before DoReprintMechanism because PrintMechanism reads it
                // from the field; RefreshTransaction then runs whatever the print result was.
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint,voucherNo_Reprint);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }
        /// <summary>
        /// Loads a saved voucher by menu item, series and number, fills the screen from it in edit
        /// mode and prints it with variation 2. Returns the print result, or false when no voucher
        /// was found or an exception was shown as a message.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The request is a Voucher root with one VoucherData child carrying the
                // MenuItemId, VS and VN attributes.
                XElement xm = new XElement("Voucher",
                new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                               new XAttribute("VS", voucherSeries_Reprint),
                               new XAttribute("VN", voucherNo_Reprint)));
                var result = dch.GetResultFromDataBase(SPName.uspFillReprintValues.ToString(), xm, TransType.GetTransationValuesAsXML.ToString());
                // An empty result means no voucher matched; the user sees an error and is sent
                // back to ReprintTransaction.
                if (!string.IsNullOrEmpty(result))
                {
                    // The current entry is cleared before parsing so the reprinted slip is filled
                    // only from the loaded voucher.
                    ClearingTheTransactionValues();
                    XElement xml = XElement.Parse(result);
                    string vs = tvh.GetEditedVoucherVS(xml);
                    // Only the text before the first space is kept as the series, e.g. "PS 12"
                    // gives "PS"; a value with no space is kept whole.
                    string[] arrString = vs.Split(' ');
                    _voucherSeries = arrString[0];
                    // editMode is set before filling, so ValidTransactionProcess treats this as an
                    // existing voucher and skips its duplicate, loan and advance checks while it
                    // stays true.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xml, true, true);
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// A BaseMenuItemId above zero opens the configuration window with saveAs 2, which hides
        /// its Save As button; otherwise saveAs 1 keeps the button. Always returns true.
        /// </summary>
        bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                TransCofigForMultiDataGrid(_fmData, this, 2);
            }
            else
                TransCofigForMultiDataGrid(_fmData, this, 1);
            return true;
        }
        /// <summary>
        /// Opens the multi-grid transaction configuration window fixed to this menu item's
        /// transaction and the user's role, relabels its grids for the pay slip sections, and
        /// reloads the screen if the user saved.
        /// </summary>
        public void TransCofigForMultiDataGrid(FusilMenuItemData fmData, UserControl uc, int saveAs = 1)
        {
            Tools.TransConfigForMultiDataGrids transConfig = new Tools.TransConfigForMultiDataGrids();
            // Takes the first header transaction whose MenuItemId equals fmData.MenuItemId
            // converted to int; if none matches, indexing the empty list throws
            // ArgumentOutOfRangeException.
            transConfig.hData.Transaction = transConfig.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            transConfig.hData.UserRole = new ConfigurationHelper().GetUserRoleData(transConfig.headerUserslist, transConfig.comboUserRole);
            // Disabling the transaction and role panels limits the window to this screen's
            // configuration for the current role.
            transConfig.spTransaction.IsEnabled = false;
            transConfig.spUserRole.IsEnabled = false;
            if (saveAs == 2)
            {
                transConfig.btnSaveAs.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The first four grid tabs are renamed to Earnings, Deductions and the two employer
            // contribution lists. The fifth grid and the Clear button are hidden.
            transConfig.detailsTabItem.Header = "Earnings";
            transConfig.tbDataGrid1.Header = "Deductions";
            transConfig.tbDataGrid2.Header = "Employer Contribution(Empr)";
            transConfig.tbDataGrid3.Header = "Employer Contribution(Empl)";
            transConfig.tbDataGrid4.Visibility = System.Windows.Visibility.Collapsed;
            transConfig.btnClear.Visibility = System.Windows.Visibility.Collapsed; ;
            transConfig.dgHeaderConfig.MinHeight = 150;
            transConfig.dgBodyConfig.MinHeight = 150;
            // Values for the chosen transaction and role are loaded before ShowDialog so the
            // window opens already filled.
            transConfig.GettingConfigurationValuesOfSelectedTransaction(
                transConfig.hData.Transaction.MenuItemId,
                transConfig.hData.UserRole.Id);
            // The window is modal, so the saveClicked check below runs only after the user closes
            // it.
            CustomWindow cwin = new CustomWindow(transConfig, string.Empty, "Close", "Transaction Configuration");
            cwin.Title = "Transaction Configuration";
            cwin.Height = 800;
            cwin.Width = 1200;
            cwin.ShowDialog();
            // After a save, the screen for this menu item is assigned to the content panel again.
            if (transConfig.saveClicked)
            {
                MainWindowPanelHelper mh = new MainWindowPanelHelper();
                mh.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        /// <summary>
        /// Runs the pre-save checks in a fixed order and stops at the first failure with a message,
        /// moving focus to the offending combo where there is one. Returns true only when every
        /// check on the path passes.
        /// </summary>
        bool ValidTransactionProcess()
        {
            // The first gate needs non-empty date text and non-null Branch, Month and
            // EmployeeName.
            if (!string.IsNullOrEmpty(_viewModel._generatePaySlipData.DateAsString)
                && _viewModel._generatePaySlipData.Branch != null
                && _viewModel._generatePaySlipData.Month != null
                && _viewModel._generatePaySlipData.EmployeeName != null)
            {
                // The second gate needs positive Ids for branch, month, employee, pay structure
                // and year.
                if (
                    _viewModel._generatePaySlipData.Branch.Id > 0
                    && _viewModel._generatePaySlipData.Month.Id > 0
                    && _viewModel._generatePaySlipData.EmployeeName.Id > 0
                    && _viewModel._generatePaySlipData.PayStructure.Id > 0
                    && _viewModel._generatePaySlipData.Year.Id > 0
                    )
                {
                    // After the Id checks, the order is: user-required header fields on wpHeader,
                    // then the employee join date against month and year, then the row counts.
                    bool validation = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (validation)
                    {
                        if (_viewModel.GetValidationForEmployeeJoinDate())
                        {
                            // Both lists must exist, and at least one must hold a row; e.g. zero
                            // earnings rows with two deduction rows passes.
                            if (_viewModel._payStructureComponentsDataSource != null && _viewModel._generatePaySilpDeductionsDataSource != null)
                            {
                                if (_viewModel._generatePaySilpDeductionsDataSource.Count > 0 || _viewModel._payStructureComponentsDataSource.Count > 0)
                                {
                                    // In edit mode the voucher is accepted here. A new entry also
                                    // goes through the duplicate pay slip check, the loan and
                                    // advance account checks and the advance-expense account
                                    // check.
                                    if (!editMode)
                                    {
                                        if (_viewModel.GetEmployeePayslipValidation())
                                        {
                                            if (ValidationOnLoan())
                                            {
                                                if (ValidationOnAdvance())
                                                {
                                                    // An Adv Expenses account with a positive Id is
                                                    // required only when advance-deduction rows exist in
                                                    // _billsAdjustmentsDataSource.
                                                    if (_viewModel._billsAdjustmentsDataSource.Count() > 0)
                                                    {
                                                        if (_viewModel._generatePaySlipData.AdvanceAccount != null && _viewModel._generatePaySlipData.AdvanceAccount.Id > 0)
                                                            return true;
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Error, "please select Adv Expenses Account");
                                                            comboAdvanceAccount.Focus();
                                                            return false; 
                                                        }
                                                    }
                                                    else
                                                        return true;
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Error, "Please Select Advance A/C");
                                                    comboAdvAccount.Focus();
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Error, "Please Select Loan A/C");
                                                comboContraAccount.Focus();
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // The duplicate message names the employee, month and
                                            // year that already have a pay slip.
                                            msh.MessageBox(MessageType.Error, "Already Pay Slip generated for Employee " + _viewModel._generatePaySlipData.EmployeeName.Name + " on " + _viewModel._generatePaySlipData.Month.Name + ", " + _viewModel._generatePaySlipData.Year.Id.ToString());
                                            return false;
                                        }
                                    }
                                    else
                                        return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Error, "Earnings or Deductions should have atleast one row");
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Earnings or Deductions should have atleast one row");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Given Month and Year are not Sufficient for \n Employee joining Year.");
                            return false;
                        }

                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
                        return false;
                    }
                }
                else
                {
                    // Reached when some Id is not positive. The order of checks is branch, month,
                    // year, pay structure, then employee, and only an Id of exactly zero gets a
                    // message. A negative Id falls to the last else and returns false with no
                    // message.
                    if (_viewModel._generatePaySlipData.Branch.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Branch");
                        comboBranch.Focus();
                        return false;
                    }
                    else if (_viewModel._generatePaySlipData.Month.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Month");
                        comboMonth.Focus();
                        return false;
                    }
                    else if (_viewModel._generatePaySlipData.Year.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select Year");
                        comboYear.Focus();
                        return false;
                    }
                    else if (_viewModel._generatePaySlipData.PayStructure.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select PayStructure");
                        comboPayStructure.Focus();
                        return false;
                    }
                    else if (_viewModel._generatePaySlipData.EmployeeName.Id == 0)
                    {
                        msh.MessageBox(MessageType.Error, "please select EmployeeName");
                        comboEmployeeName.Focus();
                        return false;
                    }
                    else
                        return false;
                }
            }
            else
            {
                // Reached when the date is empty or a required object is null. Only branch, month
                // and employee are reported; with all three set but the date empty, the final else
                // returns false with no message.
                if (_viewModel._generatePaySlipData.Branch == null || _viewModel._generatePaySlipData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select Branch");
                    comboBranch.Focus();
                    return false;
                }
                else if (_viewModel._generatePaySlipData.Month == null || _viewModel._generatePaySlipData.Month.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select Month");
                    comboMonth.Focus();
                    return false;
                }
                else if (_viewModel._generatePaySlipData.EmployeeName == null || _viewModel._generatePaySlipData.EmployeeName.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "please select EmployeeName");
                    comboEmployeeName.Focus();
                    return false;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// A positive monthly loan amount requires a contra account with an Id above zero; a zero
        /// or negative amount passes without one.
        /// </summary>
        private bool ValidationOnLoan()
        {
            if (_viewModel._generatePaySlipData.LoanAmountPerMonth > 0)
            {
                if (_viewModel._generatePaySlipData.ContraAccount != null && _viewModel._generatePaySlipData.ContraAccount.Id > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Uses the same rule for advances: a positive monthly advance amount needs an AdvAccount
        /// with an Id above zero.
        /// </summary>
        private bool ValidationOnAdvance()
        {
            if (_viewModel._generatePaySlipData.AdvanceAmountPerMonth > 0)
            {
                if (_viewModel._generatePaySlipData.AdvAccount != null && _viewModel._generatePaySlipData.AdvAccount.Id > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Asks for a voucher to cancel and checks it in order: non-empty series and positive
        /// number, not already cancelled, then VoucherDeleteValidation. Only then does it run the
        /// cancellation. Invalid input reopens the dialog by calling this method again; closing
        /// without OK ends the process.
        /// </summary>
        void CancelMechanism()
        {
            NewEditTransactionWindow etw = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            etw.txtVoucherNo.Focus();
            etw.cwin.ShowDialog();
            if (etw.cwin.OKClicked)
            {
                if (etw.VoucherNo > 0 && !string.IsNullOrEmpty(etw.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(etw.VoucherSeries, etw.VoucherNo, _fmData.MenuItemId))
                    {
                        if (new VoucherDataHelper().VoucherDeleteValidation(etw.VoucherSeries, etw.VoucherNo, _fmData.MenuItemId))
                        {
                            CancelMechanism(etw.VoucherSeries, etw.VoucherNo);
                        }
                        else
                        {
                            // A failed delete validation is reported as sold products blocking the
                            // change, using the series-number text from vsd.
                            var vsn = vsd.GetVoucherSeriesNoWithCharacter(etw.VoucherSeries, etw.VoucherNo);
                            msh.MessageBox(MessageType.Error, "Transaction '" + vsn + "' can not be deleted \n because of some of the products were sold.");
                        }
                    }
                    else
                    {
                        var vsn = vsd.GetVoucherSeriesNoWithCharacter(etw.VoucherSeries, etw.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + vsn + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Repeats the input check, then runs the pay data cancellation procedure. Result 3 reopens
        /// the cancel dialog. Result 1 fetches the cancelled voucher element and, if one came back,
        /// hands it on with the centralized cancel procedure name. Other results end with no
        /// further step.
        /// </summary>
        void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                var result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.uspPayDataCancellation.ToString());
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    var xelm = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xelm != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xelm, SPName.uspCentralizedCancelPayVcheck.ToString(), TransType.PayDataCancellationValidationCheck.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        /// <summary>
        /// Opens the delete dialog with the current date text and deletes only when OK is pressed.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow dtw = new NewDeleteTransactionWindow(_viewModel._generatePaySlipData.DateAsString, _fmData);
            dtw.txtVoucherNo.Focus();
            dtw.cwin.ShowDialog();
            if (dtw.cwin.OKClicked)
            {
                DeleteMechanism(dtw.VoucherSeries, dtw.VoucherNo);
            }
        }
        /// <summary>
        /// Deletion needs a positive number, a non-empty series, a true
        /// GivenIdIsValidAgainstInvoice and a CheckPendingsExecuted count of zero. Invalid input
        /// reopens the delete dialog.
        /// </summary>
        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    var Count = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (Count == 0)
                    {
                        var result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.uspFillReprintValues.ToString());
                        // Result 3 from the deletion reopens the delete dialog; any other result
                        // refreshes the screen.
                        if (result == 3)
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
                        // When pendings exist or the invoice check fails, a linked transaction
                        // window is built for the label series, a space and the number, e.g. "PS
                        // 15".
                        string transaction = deleteVoucherSeries + " " + deleteVoucherNo.ToString();

                        GetLinkedTransactionWindowUC linkedtxtUC = new GetLinkedTransactionWindowUC(transaction, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string transaction = deleteVoucherSeries + " " + deleteVoucherNo.ToString();

                    GetLinkedTransactionWindowUC linkedtxtUC = new GetLinkedTransactionWindowUC(transaction, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }
        /// <summary>
        /// Asks for a voucher to view; closing the dialog without OK refreshes the screen instead.
        /// </summary>
        void ViewTransactionProcess()
        {
            NewEditTransactionWindow etw = new NewEditTransactionWindow(_fmData, "View Transaction");
            etw.txtVoucherNo.Focus();
            etw.cwin.ShowDialog();
            if (etw.cwin.OKClicked)
            {
                ViewMechanism(etw.VoucherSeries, etw.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }
        /// <summary>
        /// The string returned by EditProcess decides the outcome, and VoucherSeriesDisplay is
        /// called with LastVNo and 2 either way. A non-empty string sets editMode false and the
        /// session's view flag true; an empty one refreshes. Invalid input does nothing.
        /// </summary>
        void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                var vsn = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._generatePaySlipData.LastVNo, 2);
                if (!string.IsNullOrEmpty(vsn))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        /// <summary>
        /// Leaving edit mode first clears the loaded voucher, recolors the last voucher number and
        /// resets editMode before the manual number is asked for. Always returns 1.
        /// </summary>
        int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();
            return 1;
        }
        /// <summary>
        /// Builds the series from the menu item, date, branch and executive series texts, lets the
        /// user choose a manual number, and then saves or prints with ManualVoucher set to 1.
        /// </summary>
        void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._generatePaySlipData.Date,
                _viewModel._generatePaySlipData.Branch.VoucherSeriesText,
                string.Empty,
                _viewModel._generatePaySlipData.Executive.VoucherSeriesText);

            // The returned data says whether Save or Print was pressed. Either updates both the
            // view model and the fields voucherNo and _voucherSeries, which the print and save
            // paths read.
            ManualVoucherNoData mvndata = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._generatePaySlipData.VoucherNo);
            if (mvndata.saveClicked || mvndata.printClicked)
            {
                _viewModel._generatePaySlipData.VoucherNo = mvndata.VoucherNo;
                voucherNo = _viewModel._generatePaySlipData.VoucherNo;
                _voucherSeries = mvndata.VoucherSeries;
                _viewModel._generatePaySlipData.VoucherSeries = mvndata.VoucherSeries;
                // A voucher number of zero leaves nothing saved or printed, even when a button was
                // pressed.
                if (voucherNo > 0)
                {
                    _viewModel._generatePaySlipData.ManualVoucher = 1;
                    if (mvndata.saveClicked)
                    {
                        var result = SaveTransaction();
                    }
                    else if (mvndata.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }
            // Runs on every path, so ManualVoucher, voucherNo and editMode are reset after the
            // dialog whether or not anything was saved.
            _viewModel._generatePaySlipData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion

        #region Events

        private void btnAdvanceDeductions_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }
        /// <summary>
        /// Needs branch and employee Ids above zero. It builds the employee-advance-payable input
        /// and shows the bills adjustment window with only the party column visible. The reference
        /// bill number, date, auto adjust and sales sections are hidden.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._generatePaySlipData.Branch.Id > 0)
            {
                if (_viewModel._generatePaySlipData.EmployeeName.Id > 0)
                {
                    XElement xel = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._generatePaySlipData.Branch, _viewModel._generatePaySlipData.EmployeeName, PendingType.EmployeeAdvancePayable, new CommonMstData(), false);
                    BillsAdjustment BillsAdjustmentWindowObj = new BillsAdjustment(xel, 0, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, false,_fmData.MenuItemId);
                    BillsAdjustmentWindowObj.dgtcParty.Visibility = System.Windows.Visibility.Visible;
                    BillsAdjustmentWindowObj.dgtcFtrParty.Visibility = System.Windows.Visibility.Visible;
                    BillsAdjustmentWindowObj.dgtcRefBillNo.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.dgtcFtrRefBillNo.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.dgtcRefBillDate.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.dgtcFtrRefBillDate.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.spAutoAdjust.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.gbSales.Visibility = System.Windows.Visibility.Collapsed;
                    BillsAdjustmentWindowObj.cwin.lblHeader.Text = "Advance Deductions";
                    ObservableCollection<BillsAdjustmentsData> conBalance = new ObservableCollection<BillsAdjustmentsData>();
                    // Each balance row from the database is merged with the rows already on screen
                    // through GetBillsAdjustmentsDataWithBalance, whose returned collection is
                    // used for the next row.
                    if (xel != null)
                    {
                        var result = dch.GetResultFromDataBase(SPName.uspFillReprintValues.ToString(), xel, TransType.GetBillsAdjustmentBalances.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement xe = XElement.Parse(result);
                            foreach (var item in xe.Elements())
                            {
                                var data = BillsAdjustmentWindowObj.GetBillsAdjustmentsData(item);
                                conBalance = BillsAdjustmentWindowObj.GetBillsAdjustmentsDataWithBalance(conBalance, _viewModel._billsAdjustmentsDataSource, data, editMode);
                            }
                        }
                    }
                    // The merged collection replaces the window's source before its summary is
                    // computed. _billValue is the sum of Balance, e.g. balances 300 and 200 give
                    // 500.
                    BillsAdjustmentWindowObj._viewModel._billsAdjustmentsDataSource = conBalance;
                    BillsAdjustmentWindowObj.dgBody.ItemsSource = BillsAdjustmentWindowObj._viewModel._billsAdjustmentsDataSource;
                    BillsAdjustmentWindowObj._viewModel.UpdateSummaryData();
                    BillsAdjustmentWindowObj.dgFooter.ItemsSource = BillsAdjustmentWindowObj._viewModel._footerDataSource;
                    BillsAdjustmentWindowObj._billValue = BillsAdjustmentWindowObj._viewModel._billsAdjustmentsDataSource.Sum(x => x.Balance);
                    BillsAdjustmentWindowObj.cwin.ShowDialog();
                    if (BillsAdjustmentWindowObj.cwin.OKClicked)
                    {
                        // On OK, the screen's adjustment rows are rebuilt from the window.
                        // Deduction rows whose component Id is 0 are zeroed first, so their
                        // amounts come only from the adjustments added back below. ToList forces
                        // the lazy Select to run its lambda on each row; without it nothing would
                        // be zeroed.
                        _viewModel._billsAdjustmentsDataSource.Clear();
                        _viewModel._generatePaySilpDeductionsDataSource.Select(x => { if (x.DeductionPayComponent.Id.Equals(0)) x.DeductionAmount = 0;
                        return x; }).ToList();
                        foreach (var item in BillsAdjustmentWindowObj._viewModel._billsAdjustmentsDataSource)
                        {
                            _viewModel._billsAdjustmentsDataSource.Add(item);
                            // Each positive adjustment is added to the first deduction row whose
                            // component Name equals RefBillNo, e.g. 500 on a row holding 0 gives
                            // 500. With no match, a new deduction row is appended with that name
                            // and amount.
                            if (item.Adjustments > 0)
                            {
                                List<PayStructureComponentsData> lstPayStructureComponentsData = new List<PayStructureComponentsData>();
                                lstPayStructureComponentsData = _viewModel._generatePaySilpDeductionsDataSource.Where(x => x.DeductionPayComponent.Name.Equals(item.RefBillNo)).ToList();
                                if (lstPayStructureComponentsData != null && lstPayStructureComponentsData.Count() > 0)
                                {
                                    lstPayStructureComponentsData[0].DeductionAmount = item.Adjustments + lstPayStructureComponentsData[0].DeductionAmount;
                                }
                                else
                                {
                                    PayStructureComponentsData data = new PayStructureComponentsData();
                                    data.DeductionPayComponent.Name = item.RefBillNo;
                                    data.DeductionAmount = item.Adjustments;
                                    _viewModel._generatePaySilpDeductionsDataSource.Add(data);
                                }
                            }
                        }
                        // atEditMode is set only when OK is pressed in edit mode, and it is passed
                        // to the BillsAdjustment window the next time it opens.
                        if (editMode)
                        {
                            atEditMode = true;
                        }
                        _viewModel.UpdateFooterDataForDeductions();
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select Employee.");
                    comboEmployeeName.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select Branch.");
                comboBranch.Focus();
            }
        }
        /// <summary>
        /// The three combo handlers pass the sender combo and event on to ch with
        /// AdvanceAccountsGroup, the view model's AdvanceAccountList and the current branch.
        /// </summary>
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(AdvanceAccountsGroup, sender as ComboBox, e, _viewModel.AdvanceAccountList, MasterType.Account, _viewModel._generatePaySlipData.Branch);
        }

        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(AdvanceAccountsGroup, sender as ComboBox, e, _viewModel.AdvanceAccountList, MasterType.Account, _viewModel._generatePaySlipData.Branch);
        }

        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Only the Return key calls the header focus helper with wpHeader and dgBody; other keys
        /// are left alone.
        /// </summary>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }
        #endregion
      
    }
}
