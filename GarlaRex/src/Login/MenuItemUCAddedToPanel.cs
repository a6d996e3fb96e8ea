/*
 * Hosts one menu screen at a time in a main panel and moves screens between that panel and a strip
 * of minimized task bars. Each Add method first pushes the window now shown in LayoutRoot onto a
 * task bar through MaximizationAndMinimizationOfAllWindow, clears LayoutRoot, wraps the given user
 * control in a typed window, hides the buttons that the user's rights or session flags deny, and
 * adds that window to LayoutRoot. Each window's MinimizedClicked event, and the MaximizedClicked
 * event of the task bar built for it, are wired to one handler per window type, which toggles the
 * window on its IsWindowMinimized flag. State is shared through static LoginUserSession flags that
 * several handlers read and reset, and DeleteOldTransWindow caps the number of task bars before a
 * new one is added.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Rules;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using TalleTor.LandevelEnums;

namespace GarlaRex.Login
{
    /// <summary>
    /// Holds no window state of its own: which window is shown or minimized lives in the panel's
    /// two child collections and in each window's IsWindowMinimized flag.
    /// </summary>
    public class MenuItemUCAddedToPanel
    {
        /// <summary>
        /// LayoutRoot shows the active window, and MinimizeContainer holds one TaskBarControl for
        /// each minimized window. Every method here reads or changes both collections.
        /// </summary>
        public MainWindowPanel _mainWinPanel;

        /// <summary>
        /// The given panel is used as is by every later call, so it must be set before any Add
        /// method or handler runs.
        /// </summary>
        public MenuItemUCAddedToPanel(MainWindowPanel mainWinPanel)
        {
            _mainWinPanel = mainWinPanel;
        }

        #region All User Controls added to MainWindowPanel

        //************************************ to Add User Master Item *******************************************
        public void AddUserMaster(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            // Runs before the Clear below so the window now shown is moved onto a task bar rather
            // than dropped. When LoginUserSession.refreshClicked is set, this step only resets the
            // flag, and the Clear then removes the shown window without giving it a bar.
            MaximizationAndMinimizationOfAllWindow();

            _mainWinPanel.LayoutRoot.Children.Clear();

            // Falls back to the menu name only when the caption equals string.Empty. For example,
            // caption "" with name "Users" gives "Users". A null caption is not equal to
            // string.Empty and is passed on as null.
            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // The control is handed to the window through 'as IMaster', so a control that does not
            // implement IMaster reaches the window as null while still being placed in
            // ContentPanel below.
            using (MasterWindow usrMstWindow = new MasterWindow(caption, ctrl as IMaster))
            {
                //*************** Enabling and disbaling buttons in TranWindow according to User rights ****************
                if ((LoginUserSession._userRoleId != 1 && LoginUserSession._userRoleId != 2))
                {
                    // Role ids 1 and 2 skip this whole block and keep every button. Any other role
                    // loses Save when CanSave is 0, and loses the show-inactive button unless this
                    // menu item's id equals MstTypeId.UserID.
                    if (landevelMenuItemData.CanSave == 0)
                    {
                        usrMstWindow.btnSave.Visibility = Visibility.Hidden;
                    }

                    // Show Inactice Data Button Display Control
                    if (landevelMenuItemData.MenuItemId != Convert.ToInt32(MstTypeId.UserID))
                        usrMstWindow.btnShowInactiveMasters.Visibility = Visibility.Hidden;
                }
                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                usrMstWindow.Tag = landevelMenuItemData;
                // The user control becomes the window's content. A WPF element can have only one
                // parent panel, so the control must not already sit in another panel.
                usrMstWindow.ContentPanel.Children.Add(ctrl);
                // Later minimizing of this window, and its restore from the task bar, both go
                // through masterWin_MinimizedClicked.
                usrMstWindow.MinimizedClicked += new EventHandler(masterWin_MinimizedClicked);
                // LayoutRoot was cleared above, so it now holds only this window. The per-type
                // minimize routines rely on this when they cast every child of LayoutRoot to one
                // window type.
                _mainWinPanel.LayoutRoot.Children.Add(usrMstWindow);
            }
        }
        //********************************* End of to Add User Master Item ***************************************

        //********************************** to Add User Screen  Item ********************************************
        public void AddUserScreen(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();

            // The same sequence as in AddUserMaster: minimize the current window, then empty
            // LayoutRoot, before the new window is built.
            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // TransactionWindow receives the control as ITransaction. The button fields set below
            // belong to that window.
            using (TransactionWindow transWindow = new TransactionWindow(caption, ctrl as ITransaction))
            {
                //*************** Enabling and disbaling buttons in TranWindow according to User rights ****************
                if (LoginUserSession._userRoleId != 1)
                {
                    // Only role id 1 bypasses the rights checks here, whereas the master screen
                    // also exempts role 2. Each Can* flag equal to 0 hides its button, and any
                    // other value leaves the button as it is.
                    if (landevelMenuItemData.CanSave == 0)
                    {
                        transWindow.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanEdit == 0)
                    {
                        transWindow.btnEdit.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrintDesign == 0)
                    {
                        transWindow.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrint == 0)
                    {
                        transWindow.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanReprint == 0)
                    {
                        transWindow.btnReprint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanConfiguration == 0)
                    {
                        transWindow.btnConfiguration.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanDelete == 0)
                    {
                        transWindow.btnDelete.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanCancel == 0)
                    {
                        transWindow.btnCancel.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanEmail == 0)
                    {
                        // On this window the CanEmail flag controls btnManualVoucher.
                        transWindow.btnManualVoucher.Visibility = Visibility.Hidden;
                    }

                    // When LoginUserSession.editTransactionFromReport is set, Edit and Print are
                    // always hidden for these roles, and Save is also hidden when CanEdit is 0.
                    // Save therefore stays visible only if both CanSave and CanEdit are non-zero.
                    // For example, CanSave 1 with CanEdit 0 hides Save. Role id 1 never reaches
                    // this check and keeps Edit and Print.
                    if (LoginUserSession.editTransactionFromReport)
                    {
                        if (landevelMenuItemData.CanEdit == 0)
                        {
                            transWindow.btnSave.Visibility = Visibility.Hidden;
                        }
                        transWindow.btnEdit.Visibility = Visibility.Hidden;
                        transWindow.btnPrint.Visibility = Visibility.Hidden;
                    }
                }


                // This check sits outside the role block, so when _approval is 1 or 2, even role
                // id 1 loses Edit, Delete, the manual voucher button and Cancel.
                if ((LoginUserSession._approval == 1) || (LoginUserSession._approval == 2))
                {
                    transWindow.btnEdit.Visibility = Visibility.Hidden;
                    transWindow.btnDelete.Visibility = Visibility.Hidden;
                    transWindow.btnManualVoucher.Visibility = Visibility.Hidden;
                    transWindow.btnCancel.Visibility = Visibility.Hidden;
                }


                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                transWindow.Tag = landevelMenuItemData;
                // Placed after all visibility changes, so the control appears inside a window
                // whose toolbar already matches the user's rights.
                transWindow.ContentPanel.Children.Add(ctrl);
                // transwin_MinimizedClicked is shared with AddToolsWindow, because both create a
                // TransactionWindow.
                transWindow.MinimizedClicked += new EventHandler(transwin_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(transWindow);

            }
        }
        //********************************* End of to Add User Screen  Item ***************************************

        //********************************** to Add User Screen -New Item ********************************************
        public void AddTransScreen(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();

            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // TransactionWindowNewUC takes the control as ITransactionNew. The rights handling
            // follows AddUserScreen but touches fewer buttons.
            using (TransactionWindowNewUC transWindow = new TransactionWindowNewUC(caption, ctrl as ITransactionNew))
            {
                //*************** Enabling and disbaling buttons in TranWindow according to User rights ****************
                if (LoginUserSession._userRoleId != 1)
                {
                    // For roles other than id 1, Save, Edit, print design, Print, Reprint,
                    // Configuration and Delete are hidden by their Can* flags. CanEmail is not
                    // checked on this window.
                    if (landevelMenuItemData.CanSave == 0)
                    {
                        transWindow.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanEdit == 0)
                    {
                        transWindow.btnEdit.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrintDesign == 0)
                    {
                        transWindow.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrint == 0)
                    {
                        transWindow.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanReprint == 0)
                    {
                        transWindow.btnReprint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanConfiguration == 0)
                    {
                        transWindow.btnConfiguration.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanDelete == 0)
                    {
                        transWindow.btnDelete.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanCancel == 0)
                    {
                    }
                    // Same rule for editing from a report as in the older transaction window: Save
                    // also needs CanEdit, and Edit and Print are hidden.
                    if (LoginUserSession.editTransactionFromReport)
                    {
                        if (landevelMenuItemData.CanEdit == 0)
                        {
                            transWindow.btnSave.Visibility = Visibility.Hidden;
                        }
                        transWindow.btnEdit.Visibility = Visibility.Hidden;
                        transWindow.btnPrint.Visibility = Visibility.Hidden;
                    }
                }
                // When _approval is 1 or 2, only Delete and the manual voucher button are hidden
                // here, while the older transaction window also hides Edit and Cancel. As there,
                // role id 1 is not exempt.
                if ((LoginUserSession._approval == 1) || (LoginUserSession._approval == 2))
                {
                    transWindow.btnDelete.Visibility = Visibility.Hidden;
                    transWindow.btnManualVoucher.Visibility = Visibility.Hidden;
                }

                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                transWindow.Tag = landevelMenuItemData;
                transWindow.ContentPanel.Children.Add(ctrl);
                // Uses its own handler because the minimize and restore code casts the sender to
                // TransactionWindowNewUC.
                transWindow.MinimizedClicked += new EventHandler(transwinNew_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(transWindow);

            }
        }
        //*************************************************************************************************************
        //********************************** to Add Tools Window ********************************************
        public void AddToolsWindow(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();
            // LayoutRoot is emptied after the current window has been minimized, as in the other
            // Add methods.
            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;
            // A tools screen reuses TransactionWindow but hides the thirteen buttons listed below,
            // whatever the user's rights or session flags.
            using (TransactionWindow transWindow = new TransactionWindow(caption, ctrl as ITransaction))
            {
                transWindow.btnConfiguration.Visibility = Visibility.Hidden;
                transWindow.btnSave.Visibility = Visibility.Hidden;
                transWindow.btnEdit.Visibility = Visibility.Hidden;
                transWindow.btnPrintDesign.Visibility = Visibility.Hidden;
                transWindow.btnPrint.Visibility = Visibility.Hidden;
                transWindow.btnReprint.Visibility = Visibility.Hidden;
                // Refresh, Clear, Generate Statement and View are hidden only here. No other
                // method in this class sets their visibility.
                transWindow.btnRefresh.Visibility = Visibility.Hidden;
                transWindow.btnClear.Visibility = Visibility.Hidden;
                transWindow.btnDelete.Visibility = Visibility.Hidden;
                transWindow.btnCancel.Visibility = Visibility.Hidden;
                transWindow.btnGenerateStatement.Visibility = Visibility.Hidden;
                transWindow.btnView.Visibility = Visibility.Hidden;
                transWindow.btnManualVoucher.Visibility = Visibility.Hidden;
                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                transWindow.Tag = landevelMenuItemData;
                transWindow.ContentPanel.Children.Add(ctrl);
                // Minimize and restore go through transwin_MinimizedClicked. A tools window
                // therefore behaves like a transaction window on the task bar, including the
                // branch that runs while editTransactionFromReport is set.
                transWindow.MinimizedClicked += new EventHandler(transwin_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(transWindow);

            }
        }
        //********************************* End of to Add Tools Window Screen  Item ***************************************

        //******************************* to Add User Report Item *************************************
        public void AddUserReport(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();

            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // ReportWindow takes the control as IReport. Its configuration button is btnConfig,
            // not btnConfiguration as on the transaction windows.
            using (ReportWindow usrRptWindow = new ReportWindow(caption, ctrl as IReport))
            {
                //*************** Enabling and disbaling buttons in TranWindow according to User rights ****************
                if (LoginUserSession._userRoleId != 1)
                {
                    // For roles other than id 1, print design, Print, Config, Export and Email are
                    // each hidden when their flag is 0. Here CanEmail drives a real btnEmail.
                    if (landevelMenuItemData.CanPrintDesign == 0)
                    {
                        usrRptWindow.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrint == 0)
                    {
                        usrRptWindow.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanConfiguration == 0)
                    {
                        usrRptWindow.btnConfig.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanExport == 0)
                    {
                        usrRptWindow.btnExport.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanEmail == 0)
                    {
                        usrRptWindow.btnEmail.Visibility = Visibility.Hidden;
                    }
                }
                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                usrRptWindow.Tag = landevelMenuItemData;
                usrRptWindow.ContentPanel.Children.Add(ctrl);
                // reportWin_MinimizedClicked handles both directions for report windows.
                usrRptWindow.MinimizedClicked += new EventHandler(reportWin_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(usrRptWindow);
            }
        }
        //********************************* End of to Add User Report Item *****************************

        //******************************* to Add User Report With SMS Item *************************************
        public void AddUserReportWithSMS(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();

            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // Same rights handling as AddUserReport, applied to a window that takes the control as
            // IReportWithSMS.
            using (ReportWithSMSWindowUC usrRptWindowWithSMS = new ReportWithSMSWindowUC(caption, ctrl as IReportWithSMS))
            {
                //*************** Enabling and disbaling buttons in TranWindow according to User rights ****************
                if (LoginUserSession._userRoleId != 1)
                {
                    if (landevelMenuItemData.CanPrintDesign == 0)
                    {
                        usrRptWindowWithSMS.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanPrint == 0)
                    {
                        usrRptWindowWithSMS.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanConfiguration == 0)
                    {
                        usrRptWindowWithSMS.btnConfig.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanExport == 0)
                    {
                        usrRptWindowWithSMS.btnExport.Visibility = Visibility.Hidden;
                    }
                    if (landevelMenuItemData.CanEmail == 0)
                    {
                        usrRptWindowWithSMS.btnEmail.Visibility = Visibility.Hidden;
                    }
                }
                //*********** End of Enabling and disbaling buttons in TranWindow according to User rights ************

                usrRptWindowWithSMS.Tag = landevelMenuItemData;
                usrRptWindowWithSMS.ContentPanel.Children.Add(ctrl);
                // The handler for this window builds its task bar with the extra true argument, as
                // MaximizationAndMinimizationOfReportWithSMSWindow also does.
                usrRptWindowWithSMS.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(usrRptWindowWithSMS);
            }
        }
        //********************************* End of to Add User Report With SMS Item *****************************

        //******************************* to Add User Import Item *************************************
        public void AddUserImport(UserControl ctrl, LandevelMenuItemData landevelMenuItemData)
        {
            MaximizationAndMinimizationOfAllWindow();

            _mainWinPanel.LayoutRoot.Children.Clear();

            string caption = landevelMenuItemData.MenuItemCaption == string.Empty ?
                                   landevelMenuItemData.MenuItemName : landevelMenuItemData.MenuItemCaption;

            // Import windows get no rights checks. Unlike every other window here, no Tag is set
            // with the menu data.
            using (ImportWindow usrImtWindow = new ImportWindow(caption, ctrl as IImport))
            {
                usrImtWindow.ContentPanel.Children.Add(ctrl);
                // importWin_MinimizedClicked builds its task bar with the extra true argument, as
                // the report-with-SMS handler does.
                usrImtWindow.MinimizedClicked += new EventHandler(importWin_MinimizedClicked);
                _mainWinPanel.LayoutRoot.Children.Add(usrImtWindow);
            }
        }
        //********************************* End of to Add User Import Item *****************************

        #endregion

        #region  Minimize and Maximize Functionality

        //******** to Handle Import Screen clicks ************** 

        void importWin_MinimizedClicked(object sender, EventArgs e)
        {
            // The same method is wired to the task bar's MaximizedClicked, so one handler covers
            // both minimize and restore. IsWindowMinimized decides which path runs.
            ImportWindow import = sender as ImportWindow;

            if (import.IsWindowMinimized == false)//Minimization
            {
                // Trims the task bar strip before a new bar is added. With five bars present, the
                // oldest bar that holds a window is dropped first.
                DeleteOldTransWindow();
                // The window leaves LayoutRoot before it is handed to the TaskBarControl, because
                // a WPF element can have only one parent panel.
                _mainWinPanel.LayoutRoot.Children.Remove(import);

                TaskBarControl bottomBar = new TaskBarControl(import, true);
                bottomBar.MaximizedClicked += new EventHandler(importWin_MinimizedClicked);
                _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                import.IsWindowMinimized = true;
            }
            else//Maximization
            {
                // Restoring first moves whatever window LayoutRoot now shows onto a bar, then
                // clears LayoutRoot and shows this window alone.
                MaximizationAndMinimizationOfAllWindow();
                _mainWinPanel.MinimizeContainer.Children.Remove(import);
                _mainWinPanel.LayoutRoot.Children.Clear();
                _mainWinPanel.LayoutRoot.Children.Add(import);
                import.IsWindowMinimized = false;
                import = null;
            }
        }

        //******** to Handle Master Screen clicks ***************/
        void masterWin_MinimizedClicked(object sender, EventArgs e)
        {
            // With LoginUserSession.openParentWindow false, the master window toggles like the
            // others. With it true, the click instead restores the last minimized transaction or
            // report window, and the sender itself is not minimized.
            if (LoginUserSession.openParentWindow == false)
            {

                MasterWindow masterWindow = sender as MasterWindow;

                if (masterWindow.IsWindowMinimized == false)//Minimization
                {
                    DeleteOldTransWindow();
                    _mainWinPanel.LayoutRoot.Children.Remove(masterWindow);

                    TaskBarControl bottomBar = new TaskBarControl(masterWindow);
                    bottomBar.MaximizedClicked += new EventHandler(masterWin_MinimizedClicked);
                    _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                    masterWindow.IsWindowMinimized = true;
                }
                else//Maximization
                {
                    MaximizationAndMinimizationOfAllWindow();

                    _mainWinPanel.MinimizeContainer.Children.Remove(masterWindow);
                    _mainWinPanel.LayoutRoot.Children.Clear();
                    _mainWinPanel.LayoutRoot.Children.Add(masterWindow);
                    masterWindow.IsWindowMinimized = false;
                    masterWindow = null;
                }
            }
            else
            {
                // Looks only at the last task bar added, which is the most recently minimized
                // window.
                if (_mainWinPanel.MinimizeContainer.Children.Count > 0 && LoginUserSession.openParentWindow == true)
                {
                    TaskBarControl bottomBar = _mainWinPanel.MinimizeContainer.Children[_mainWinPanel.MinimizeContainer.Children.Count - 1] as TaskBarControl;
                    if (bottomBar != null)
                    {
                        // The bar keeps its window as the first child of its grid. A
                        // TransactionWindow is tried first and a ReportWindow second.
                        TransactionWindow tWin = bottomBar.grid.Children[0] as TransactionWindow;
                        if (tWin != null)
                        {
                            if (tWin.IsWindowMinimized)
                            {
                                _mainWinPanel.MinimizeContainer.Children.Remove(bottomBar);
                                _mainWinPanel.MinimizeContainer.Children.Remove(tWin);
                                _mainWinPanel.LayoutRoot.Children.Clear();
                                // The window is detached from the bar's grid before it is added to
                                // LayoutRoot, because a WPF element can have only one parent panel
                                // and the Add would otherwise fail.
                                bottomBar.grid.Children.Remove(tWin);
                                _mainWinPanel.LayoutRoot.Children.Add(tWin);
                                tWin.IsWindowMinimized = false;
                                tWin = null;
                            }

                            // The flag is cleared whether or not the window was minimized, so the
                            // diversion happens only once. If the last bar holds neither window
                            // type, or is not a TaskBarControl, the flag stays set.
                            LoginUserSession.openParentWindow = false;
                        }
                        else
                        {
                            ReportWindow rptWin = bottomBar.grid.Children[0] as ReportWindow;
                            if (rptWin != null)
                            {
                                if (rptWin.IsWindowMinimized)
                                {
                                    _mainWinPanel.MinimizeContainer.Children.Remove(bottomBar);
                                    _mainWinPanel.MinimizeContainer.Children.Remove(rptWin);
                                    _mainWinPanel.LayoutRoot.Children.Clear();
                                    bottomBar.grid.Children.Remove(rptWin);
                                    _mainWinPanel.LayoutRoot.Children.Add(rptWin);
                                    rptWin.IsWindowMinimized = false;
                                    rptWin = null;
                                }

                                // Same one-time reset for the report case, so the next master
                                // click toggles normally.
                                LoginUserSession.openParentWindow = false;
                            }
                        }
                    }

                }
            }
        }

        //*********to Handle Transactions Screen clicks ************* 
        void transwin_MinimizedClicked(object sender, EventArgs e)
        {

            // With LoginUserSession.editTransactionFromReport false, the transaction window
            // toggles normally. A sender that is not a TransactionWindow is ignored.
            if (LoginUserSession.editTransactionFromReport == false)
            {
                TransactionWindow transWindow = sender as TransactionWindow;

                if (transWindow != null)
                {
                    if (transWindow.IsWindowMinimized == false)//Minimization
                    {
                        // Trims the strip to make room before this window's bar is added.
                        DeleteOldTransWindow();
                        _mainWinPanel.LayoutRoot.Children.Remove(transWindow);

                        TaskBarControl bottomBar = new TaskBarControl(transWindow);
                        // The new bar is wired back to this handler, so a click on it arrives here
                        // with IsWindowMinimized true and takes the restore path.
                        bottomBar.MaximizedClicked += new EventHandler(transwin_MinimizedClicked);
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                        transWindow.IsWindowMinimized = true;
                    }
                    else//Maximization
                    {
                        // Before this window is shown again, the window now in LayoutRoot is moved
                        // onto a bar so that the Clear below does not lose it.
                        MaximizationAndMinimizationOfAllWindow();
                        _mainWinPanel.MinimizeContainer.Children.Remove(transWindow);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        _mainWinPanel.LayoutRoot.Children.Add(transWindow);
                        transWindow.IsWindowMinimized = false;
                        transWindow = null;
                    }
                }
            }
            else if (LoginUserSession.editTransactionFromReport == true)
            {
                // While a transaction opened from a report is being edited, a minimize click
                // returns to the report window held by the last task bar instead of minimizing the
                // transaction.
                if (_mainWinPanel.MinimizeContainer.Children.Count > 0)
                {
                    TaskBarControl bottomBar = _mainWinPanel.MinimizeContainer.Children[_mainWinPanel.MinimizeContainer.Children.Count - 1] as TaskBarControl;
                    if (bottomBar != null)
                    {
                        ReportWindow rptWin = bottomBar.grid.Children[0] as ReportWindow;
                        if (rptWin != null)
                        {
                            if (rptWin.IsWindowMinimized)
                            {
                                _mainWinPanel.MinimizeContainer.Children.Remove(bottomBar);
                                _mainWinPanel.MinimizeContainer.Children.Remove(rptWin);
                                // This Clear removes the shown transaction window from LayoutRoot
                                // without creating a task bar for it, so going back to the report
                                // drops it from the panel.
                                _mainWinPanel.LayoutRoot.Children.Clear();
                                bottomBar.grid.Children.Remove(rptWin);
                                _mainWinPanel.LayoutRoot.Children.Add(rptWin);
                                rptWin.IsWindowMinimized = false;
                                rptWin = null;
                            }
                            // The flag resets once a report window is found, so the next click
                            // minimizes normally. If the last bar holds another window type, both
                            // the flag and the view stay as they are.
                            LoginUserSession.editTransactionFromReport = false;
                        }
                    }
                }
            }
        }

        //*********to Handle Transactions Screen-New clicks ************* 
        void transwinNew_MinimizedClicked(object sender, EventArgs e)
        {

            // Mirrors transwin_MinimizedClicked for TransactionWindowNewUC, including the return
            // to the report window while editTransactionFromReport is set.
            if (LoginUserSession.editTransactionFromReport == false)
            {
                TransactionWindowNewUC transWindow = sender as TransactionWindowNewUC;

                if (transWindow != null)
                {
                    if (transWindow.IsWindowMinimized == false)//Minimization
                    {
                        DeleteOldTransWindow();
                        _mainWinPanel.LayoutRoot.Children.Remove(transWindow);

                        // The bar is wired to this handler rather than the older one, because the
                        // restore path casts the sender to TransactionWindowNewUC.
                        TaskBarControl bottomBar = new TaskBarControl(transWindow);
                        bottomBar.MaximizedClicked += new EventHandler(transwinNew_MinimizedClicked);
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                        transWindow.IsWindowMinimized = true;
                    }
                    else//Maximization
                    {
                        MaximizationAndMinimizationOfAllWindow();
                        _mainWinPanel.MinimizeContainer.Children.Remove(transWindow);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        _mainWinPanel.LayoutRoot.Children.Add(transWindow);
                        transWindow.IsWindowMinimized = false;
                        transWindow = null;
                    }
                }
            }
            else if (LoginUserSession.editTransactionFromReport == true)
            {
                if (_mainWinPanel.MinimizeContainer.Children.Count > 0)
                {
                    TaskBarControl bottomBar = _mainWinPanel.MinimizeContainer.Children[_mainWinPanel.MinimizeContainer.Children.Count - 1] as TaskBarControl;
                    if (bottomBar != null)
                    {
                        ReportWindow rptWin = bottomBar.grid.Children[0] as ReportWindow;
                        if (rptWin != null)
                        {
                            if (rptWin.IsWindowMinimized)
                            {
                                _mainWinPanel.MinimizeContainer.Children.Remove(bottomBar);
                                _mainWinPanel.MinimizeContainer.Children.Remove(rptWin);
                                // As in the older handler, clearing LayoutRoot removes the shown
                                // new-style transaction window without giving it a bar.
                                _mainWinPanel.LayoutRoot.Children.Clear();
                                bottomBar.grid.Children.Remove(rptWin);
                                _mainWinPanel.LayoutRoot.Children.Add(rptWin);
                                rptWin.IsWindowMinimized = false;
                                rptWin = null;
                            }
                            // This flag is shared with the older transaction handler, and
                            // whichever handler finds the report window clears it.
                            LoginUserSession.editTransactionFromReport = false;
                        }
                    }
                }
            }
        }

        //***************************** to Manage Maximization And Minimization Of All Windows *********
        void MaximizationAndMinimizationOfAllWindow()
        {
            // Does nothing when LayoutRoot is empty or refreshClicked is set.
            if (_mainWinPanel.LayoutRoot.Children.Count > 0 && LoginUserSession.refreshClicked == false)
            {
                // DataGridHelper.GetVisualChild is called once for each window type on LayoutRoot,
                // and a null result means that type is not shown.
                TransactionWindow transWin = DataGridHelper.GetVisualChild<TransactionWindow>(_mainWinPanel.LayoutRoot);
                TransactionWindowNewUC transWinNew = DataGridHelper.GetVisualChild<TransactionWindowNewUC>(_mainWinPanel.LayoutRoot);
                MasterWindow masterWin = DataGridHelper.GetVisualChild<MasterWindow>(_mainWinPanel.LayoutRoot);
                ReportWindow reportWin = DataGridHelper.GetVisualChild<ReportWindow>(_mainWinPanel.LayoutRoot);
                ImportWindow importWin = DataGridHelper.GetVisualChild<ImportWindow>(_mainWinPanel.LayoutRoot);
                ReportWithSMSWindowUC reportWithSMSWin = DataGridHelper.GetVisualChild<ReportWithSMSWindowUC>(_mainWinPanel.LayoutRoot);

                // Only the first type found in this order is minimized: transaction, new
                // transaction, master, report, import, report with SMS. Because LayoutRoot holds a
                // single window, one branch at most applies.
                if (transWin != null)
                {
                    MaximizationAndMinimizationOfTransactionWindow();
                }
                else if (transWinNew != null)
                {
                    MaximizationAndMinimizationOfNewTransactionWindow();
                }
                else if (masterWin != null)
                {
                    MaximizationAndMinimizationOfMasterWindow();
                }
                else if (reportWin != null)
                {
                    MaximizationAndMinimizationOfReportWindow();
                }
                else if (importWin != null)
                {
                    MaximizationAndMinimizationOfImportWindow();
                }
                else if (reportWithSMSWin != null)
                {
                    MaximizationAndMinimizationOfReportWithSMSWindow();
                }
            }

            // Reset in every case, so setting refreshClicked suppresses exactly one call. The Add
            // method that follows then clears LayoutRoot without minimizing the shown window.
            LoginUserSession.refreshClicked = false;
        }

        //**************** to Manage Maximization And Minimization Of Transaction Windows **************
        void MaximizationAndMinimizationOfTransactionWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                // foreach casts every child to TransactionWindow. This relies on LayoutRoot
                // holding only windows of that type, which the Clear-then-Add pattern used
                // throughout this class keeps to one window.
                foreach (TransactionWindow tWin in _mainWinPanel.LayoutRoot.Children)
                {
                    if (tWin.IsWindowMinimized == false)
                    {
                        // Remove and then Clear empty LayoutRoot while it is being enumerated. The
                        // break below ends the loop straight after this change, so enumeration
                        // never continues over the altered collection.
                        _mainWinPanel.LayoutRoot.Children.Remove(tWin);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        // Only the first window not yet minimized is moved onto a bar. The bar is
                        // wired to transwin_MinimizedClicked so a later click restores it.
                        TaskBarControl bottomBar = new TaskBarControl(tWin);
                        bottomBar.MaximizedClicked += new EventHandler(transwin_MinimizedClicked);
                        // DeleteOldTransWindow runs before the Add, so the strip is trimmed first.
                        // With five bars, one is dropped to leave four, and the new bar makes five
                        // again.
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        tWin.IsWindowMinimized = true;
                        break;
                    }
                }
            }

        }
        //**************** to Manage Maximization And Minimization Of new Transaction Windows **************
        void MaximizationAndMinimizationOfNewTransactionWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                // Same steps as the transaction routine, for TransactionWindowNewUC, with restore
                // through transwinNew_MinimizedClicked.
                foreach (TransactionWindowNewUC tWinNew in _mainWinPanel.LayoutRoot.Children)
                {
                    if (tWinNew.IsWindowMinimized == false)
                    {
                        _mainWinPanel.LayoutRoot.Children.Remove(tWinNew);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        TaskBarControl bottomBar = new TaskBarControl(tWinNew);
                        bottomBar.MaximizedClicked += new EventHandler(transwinNew_MinimizedClicked);
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        tWinNew.IsWindowMinimized = true;
                        break;
                    }
                }
            }

        }
        //**************** to Manage Maximization And Minimization Of Master Windows **************
        void MaximizationAndMinimizationOfMasterWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                // Master windows follow the same steps. Their restore goes to
                // masterWin_MinimizedClicked, which may instead restore another window while
                // openParentWindow is set.
                foreach (MasterWindow masterWin in _mainWinPanel.LayoutRoot.Children)
                {
                    if (masterWin.IsWindowMinimized == false)
                    {
                        _mainWinPanel.LayoutRoot.Children.Remove(masterWin);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        TaskBarControl bottomBar = new TaskBarControl(masterWin);
                        bottomBar.MaximizedClicked += new EventHandler(masterWin_MinimizedClicked);
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        masterWin.IsWindowMinimized = true;
                        break;
                    }
                }
            }

        }
        //**************** to Manage Maximization And Minimization Of Report Windows **************
        void MaximizationAndMinimizationOfReportWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                // Report windows follow the same steps, with restore through
                // reportWin_MinimizedClicked.
                foreach (ReportWindow reportWin in _mainWinPanel.LayoutRoot.Children)
                {
                    if (reportWin.IsWindowMinimized == false)
                    {
                        _mainWinPanel.LayoutRoot.Children.Remove(reportWin);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        TaskBarControl bottomBar = new TaskBarControl(reportWin);
                        bottomBar.MaximizedClicked += new EventHandler(reportWin_MinimizedClicked);
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        reportWin.IsWindowMinimized = true;
                        break;
                    }
                }
            }

        }

        //**************** to Manage Maximization And Minimization Of Report With SMS Windows **************
        void MaximizationAndMinimizationOfReportWithSMSWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                foreach (ReportWithSMSWindowUC reportWinWithSMS in _mainWinPanel.LayoutRoot.Children)
                {
                    if (reportWinWithSMS.IsWindowMinimized == false)
                    {
                        _mainWinPanel.LayoutRoot.Children.Remove(reportWinWithSMS);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        // Report-with-SMS bars are built with the extra true argument, like import
                        // bars.
                        TaskBarControl bottomBar = new TaskBarControl(reportWinWithSMS, true);
                        bottomBar.MaximizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        reportWinWithSMS.IsWindowMinimized = true;
                        break;
                    }
                }
            }

        }

        //**************** to Manage Maximization And Minimization Of Import Windows **************
        void MaximizationAndMinimizationOfImportWindow()
        {
            if (_mainWinPanel.LayoutRoot.Children.Count > 0)
            {
                // Import windows follow the same steps, with restore through
                // importWin_MinimizedClicked.
                foreach (ImportWindow importWin in _mainWinPanel.LayoutRoot.Children)
                {
                    if (importWin.IsWindowMinimized == false)
                    {
                        _mainWinPanel.LayoutRoot.Children.Remove(importWin);
                        _mainWinPanel.LayoutRoot.Children.Clear();
                        TaskBarControl bottomBar = new TaskBarControl(importWin, true);
                        bottomBar.MaximizedClicked += new EventHandler(importWin_MinimizedClicked);
                        DeleteOldTransWindow();
                        _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);
                        importWin.IsWindowMinimized = true;
                        break;
                    }
                }
            }
        }

        //**************** to Manage Deleting Old Transaction Windows in Minimize Container **************
        void DeleteOldTransWindow()
        {
            // Acts only when the strip holds more than four bars and refreshClicked is false. With
            // 4 bars nothing happens, and with 5 one bar is removed.
            if (_mainWinPanel.MinimizeContainer.Children.Count > 4 && LoginUserSession.refreshClicked == false)
            {
                // Every child of MinimizeContainer is cast to TaskBarControl here, so the strip
                // must hold only task bars.
                foreach (TaskBarControl bottomBar in _mainWinPanel.MinimizeContainer.Children)
                {
                    int chilrnCount = bottomBar.grid.Children.Count;

                    if (bottomBar != null)
                    {
                        // The first bar in insertion order whose grid still holds a window is
                        // removed, which is the oldest minimized window. Its window is not moved
                        // anywhere else, so it leaves the panel together with the bar.
                        if (chilrnCount > 0)
                        {
                            _mainWinPanel.MinimizeContainer.Children.Remove(bottomBar);

                            // Only one bar is removed per call, and the break also stops
                            // enumeration straight after the collection changes.
                            break;
                        }
                    }
                }
            }
        }

        //******** to Handle Report Screen clicks ***************
        void reportWin_MinimizedClicked(object sender, EventArgs e)
        {
            // Toggles a report window on IsWindowMinimized, in the same way as the import handler.
            // The bar's MaximizedClicked is wired back here for the restore.
            ReportWindow report = sender as ReportWindow;
            if (report.IsWindowMinimized == false)//Minimization
            {
                // Trims the strip before the report's own bar is added, keeping the count at five
                // or fewer after this call.
                DeleteOldTransWindow();
                _mainWinPanel.LayoutRoot.Children.Remove(report);

                TaskBarControl bottomBar = new TaskBarControl(report);
                bottomBar.MaximizedClicked += new EventHandler(reportWin_MinimizedClicked);
                _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                report.IsWindowMinimized = true;
            }
            else//Maximization
            {
                // Before the report is shown again, the window currently in LayoutRoot is moved
                // onto a bar.
                MaximizationAndMinimizationOfAllWindow();
                _mainWinPanel.MinimizeContainer.Children.Remove(report);
                _mainWinPanel.LayoutRoot.Children.Clear();
                _mainWinPanel.LayoutRoot.Children.Add(report);
                report.IsWindowMinimized = false;
                report = null;
            }
        }

        //******** to Handle Report With SMS Screen clicks ***************
        void reportWithSMSWin_MinimizedClicked(object sender, EventArgs e)
        {
            // Same toggle for report-with-SMS windows. The bar again gets the extra true argument,
            // matching the routine that minimizes these windows automatically.
            ReportWithSMSWindowUC reportWithSMSWindow = sender as ReportWithSMSWindowUC;
            if (reportWithSMSWindow.IsWindowMinimized == false)//Minimization
            {
                DeleteOldTransWindow();
                _mainWinPanel.LayoutRoot.Children.Remove(reportWithSMSWindow);

                TaskBarControl bottomBar = new TaskBarControl(reportWithSMSWindow, true);
                bottomBar.MaximizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                _mainWinPanel.MinimizeContainer.Children.Add(bottomBar);

                reportWithSMSWindow.IsWindowMinimized = true;
            }
            else//Maximization
            {
                // Restoring moves the current window onto a bar first, then leaves this window
                // alone in LayoutRoot.
                MaximizationAndMinimizationOfAllWindow();
                _mainWinPanel.MinimizeContainer.Children.Remove(reportWithSMSWindow);
                _mainWinPanel.LayoutRoot.Children.Clear();
                _mainWinPanel.LayoutRoot.Children.Add(reportWithSMSWindow);
                reportWithSMSWindow.IsWindowMinimized = false;
                reportWithSMSWindow = null;
            }
        }

        #endregion

    }
}
