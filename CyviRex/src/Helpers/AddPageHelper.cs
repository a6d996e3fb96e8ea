/*
 * Wraps a screen control in one of several frame kinds, hides the frame buttons that the current
 * login may not use, and places the frame in the main window's work area. The screen it replaces
 * moves to a taskbar of minimized entries. The Add*Page methods create the content control, pass
 * it with its menu item to a builder, and hand the returned frame to AddScreenUIToContentPanel,
 * which minimizes the current screen before adding the new one. Builders other than tools and
 * import check the static LoginUserSession values and the menu item's Can* rights. Every frame
 * built here is tagged with its menu item and wired to one handler, which both minimizes and
 * restores by the IsWindowMinimized flag of five panel interfaces.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.FIMasters;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using System;
using System.Configuration;
using System.Windows;

namespace CyviRex.Helpers
{
    /// <summary>
    /// Holds no fields. Every method works from its arguments, the main window found through
    /// MainWindowPanelHelper, and static LoginUserSession values, so a fresh instance can be made
    /// wherever a screen is opened. Each frame it builds subscribes one of this instance's methods,
    /// so the frame keeps a reference to the instance that built it.
    /// </summary>
    public class AddPageHelper
    {
        public AddPageHelper()
        {

        }

        /// <summary>
        /// Wraps a new report generation control in a master frame and places it in the work area.
        /// </summary>
        public void AddMasterPage(FusilMenuItemData userMenuItemData)
        {
            // Master, transaction, tools and import pages all create the same control type. Only
            // the builder, and so the frame and its button rules, differs between them.
            NewReportGenerationUC _NewReportGenerationUC = new NewReportGenerationUC();
            // The builder runs first and returns the finished frame. Only then does
            // AddScreenUIToContentPanel move the current screen to the taskbar and show the new
            // one.
            AddScreenUIToContentPanel(AddUserMaster(_NewReportGenerationUC, userMenuItemData));
        }

        /// <summary>
        /// Like AddMasterPage, the built transaction frame is added to the main window.
        /// </summary>
        public void AddTransactionPage(FusilMenuItemData userMenuItemData)
        {
            // Goes through AddUserTransactionScreen, so approval mode hides Edit only when the UAT
            // setting is above 0. The Fusil, V2 and New transaction builders are not used by this
            // page.
            NewReportGenerationUC _NewReportGenerationUC = new NewReportGenerationUC();
            AddScreenUIToContentPanel(AddUserTransactionScreen(_NewReportGenerationUC, userMenuItemData));
        }

        /// <summary>
        /// Tools and import pages are also built and placed in the work area.
        /// </summary>
        public void AddToolsPage(FusilMenuItemData userMenuItemData)
        {
            // The tools builder has no rights checks, so this page opens with every button showing
            // for any role.
            NewReportGenerationUC _NewReportGenerationUC = new NewReportGenerationUC();
            AddScreenUIToContentPanel(AddUserTools(_NewReportGenerationUC, userMenuItemData));
        }

        /// <summary>
        /// Builds an import frame the same way. AddUserImport looks up the main window once, and
        /// AddScreenUIToContentPanel looks it up again before adding the frame.
        /// </summary>
        public void AddImportPage(FusilMenuItemData userMenuItemData)
        {
            NewReportGenerationUC _NewReportGenerationUC = new NewReportGenerationUC();
            AddScreenUIToContentPanel(AddUserImport(_NewReportGenerationUC, userMenuItemData));
        }

        /// <summary>
        /// Null is ignored. Nothing is added when the main window cannot be found. The current
        /// screen is minimized first, so the work area holds only the new screen.
        /// </summary>
        public void AddScreenUIToContentPanel(UIElement UIE)
        {
            if (UIE != null)
            {
                // The main window is looked up on every call and is not kept by the helper. If the
                // lookup gives null, the frame that was built is dropped without being shown.
                MainWindowPanel mWin = new MainWindowPanelHelper().GetMainWindow();
                if (mWin != null)
                {
                    // Minimizing must come before the add, because MinimizeProcess clears
                    // LayoutRoot and would remove the new screen too. When refreshClicked is set,
                    // or the current child is not a panel kind or is already flagged minimized,
                    // nothing is cleared and the new screen is added beside the old one.
                    MinimizeTheCurrentWindow(mWin);
                    mWin.LayoutRoot.Children.Add(UIE);
                }
            }
        }
        /// <summary>
        /// Builds a MasterWindow around ctrl. The control is used twice: cast to IMaster for the
        /// frame's constructor, where the cast gives null if ctrl does not implement it, and added
        /// as a child of ContentPanel. A null fusilMenuItemData throws on the first line, before
        /// any frame exists.
        /// </summary>
        public UIElement AddUserMaster(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            // An empty caption falls back to the item name. A null caption is not empty, so it is
            // used as it is.
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            // The frame is disposed when the using block exits, after the return value has been
            // taken, so callers get an object that has already been disposed.
            using (MasterWindow reportWithSMSWin = new MasterWindow(screenName, ctrl as IMaster))
            {
                // Roles 1 and 2 keep every button. Other roles lose Save when CanSave is 0 and
                // lose the inactive-masters button on every item except 1003.
                if (LoginUserSession._userRoleId != 1 && LoginUserSession._userRoleId != 2)
                {
                    // Example: role 3 opening item 1005 with CanSave 0 sees neither Save nor the
                    // inactive-masters button. Role 2 opening the same item sees both. Role 3
                    // opening item 1003 with CanSave 1 keeps both.
                    if (fusilMenuItemData.CanSave == 0)
                    {
                        reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.MenuItemId != 1003)
                        reportWithSMSWin.btnShowInactiveMasters.Visibility = Visibility.Hidden;
                    
                }
                // Tag stores the menu item on the frame. Nothing in this helper reads it back.
                reportWithSMSWin.Tag = fusilMenuItemData;
                // A WPF element can have only one parent panel, so ctrl must not already sit in
                // another panel. Once it is added here, the same control cannot be wrapped by a
                // second builder.
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                // Handles the frame's minimize button, and later the restore from the taskbar.
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }
        /// <summary>
        /// Builds an FIMasterWindowUC, with the control cast to IFMst, and applies the master
        /// button rules. None of the Add*Page methods shown here calls it.
        /// </summary>
        public UIElement AddUserFIMaster(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            // The same button rules as AddUserMaster, for screens of the IFMst kind.
            using (FIMasterWindowUC reportWithSMSWin = new FIMasterWindowUC(screenName, ctrl as IFMst))
            {
                if (LoginUserSession._userRoleId != 1 && LoginUserSession._userRoleId != 2)
                {
                    if (fusilMenuItemData.CanSave == 0)
                    {
                        reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.MenuItemId != 1003)
                        reportWithSMSWin.btnShowInactiveMasters.Visibility = Visibility.Hidden;

                }
                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                // Subscribing the instance handler ties the frame's minimize button to the shared
                // minimize and restore logic. The same handler is later attached to this frame's
                // taskbar entry in MinimizeProcess.
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }

        /// <summary>
        /// Builds a TransactionWindow, with the control cast to ITransaction. Rules run in a fixed
        /// order: per-right hiding, the role-type rule for Edit and Delete, the editing-from-report
        /// rule, then approval mode. Each step only hides buttons and never shows one again, so a
        /// later step can only add to what earlier steps hid.
        /// </summary>
        public UIElement AddUserTransactionScreen(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (TransactionWindow reportWithSMSWin = new TransactionWindow(screenName, ctrl as ITransaction))
            {
                // Only role 1 skips the rights checks here. Role 2 is checked like any other role,
                // unlike on master screens.
                if (LoginUserSession._userRoleId != 1)
                {
                    // A Can* value of 0 hides its button. Any other value, such as 1, leaves the
                    // button as the frame built it.
                    if (fusilMenuItemData.CanSave == 0)
                    {
                        reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrintDesign == 0)
                    {
                        reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrint == 0)
                    {
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanReprint == 0)
                    {
                        reportWithSMSWin.btnReprint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanConfiguration == 0)
                    {
                        reportWithSMSWin.btnConfiguration.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanCancel == 0)
                    {
                        reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                    }
                    // The manual-voucher button is governed by the email right.
                    if (fusilMenuItemData.CanEmail == 0)
                    {
                        reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                    }
                    // A role type of 0 hides Edit and Delete whatever the item's CanEdit and
                    // CanDelete say.
                    if (LoginUserSession._userRoleTypeId.Equals(0))
                    {
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // Reached only when the role type is not 0. Here Edit and Delete follow
                        // the item's own CanEdit and CanDelete.
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanDelete == 0)
                        {
                            reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                        }
                    }
                    // Opened from a report: Save needs edit rights, and Edit and Print are always
                    // hidden. This runs after the block above, so it can hide buttons that block
                    // left showing.
                    if (LoginUserSession.editTransactionFromReport)
                    {
                        // Example: role 3, role type 2, CanEdit 1, CanSave 1, opened from a
                        // report. Save stays, but Edit and Print are hidden anyway. With CanEdit
                        // 0, Save is hidden as well.
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                        }
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                }

                // Approval modes 1 and 2 apply to every role, including role 1.
                if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
                {
                    // Starts at 0, so a missing key leaves Edit to the rights rules. With approval
                    // 2 and UAT "0", Edit keeps whatever the rights block left, while Delete,
                    // manual voucher and Cancel are still hidden.
                    int _UAT = 0;
                    // A missing "UAT" key counts as 0. A value that is not a number throws here.
                    if (ConfigurationManager.AppSettings["UAT"] != null)
                        _UAT = Convert.ToInt32(ConfigurationManager.AppSettings["UAT"]);

                    // Edit is hidden in approval mode only when UAT is above 0, for example 1.
                    // Delete, manual voucher and Cancel are hidden whatever UAT is.
                    if (_UAT > 0) { 
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                    }
                    reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                }

                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }

        /// <summary>
        /// Builds an FTransWindow from the plain control. Its role, role-type and report-edit rules
        /// match AddUserTransactionScreen. Role 1 therefore gets every button here, even when
        /// approval mode is on.
        /// </summary>
        public UIElement AddV2FusilTransaction(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            // A null control gives null here, while the other builders would wrap it and fail on
            // the add.
            if (ctrl != null)
            { 
                // The caption fallback runs only for a non-null control, so a null control with a
                // null menu item returns null instead of throwing.
                string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
                // The control goes in without an interface cast. No approval rules apply to this
                // frame.
                using (FTransWindow reportWithSMSWin = new FTransWindow(screenName, ctrl))
                {
                    if (LoginUserSession._userRoleId != 1)
                    {
                        if (fusilMenuItemData.CanSave == 0)
                        {
                            reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanPrintDesign == 0)
                        {
                            reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanPrint == 0)
                        {
                            reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanReprint == 0)
                        {
                            reportWithSMSWin.btnReprint.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanConfiguration == 0)
                        {
                            reportWithSMSWin.btnConfiguration.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanCancel == 0)
                        {
                            reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanEmail == 0)
                        {
                            reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                        }
                        if (LoginUserSession._userRoleTypeId.Equals(0))
                        {
                            reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                            reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            if (fusilMenuItemData.CanEdit == 0)
                            {
                                reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                            }
                            if (fusilMenuItemData.CanDelete == 0)
                            {
                                reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                            }
                        }
                        if (LoginUserSession.editTransactionFromReport)
                        {
                            if (fusilMenuItemData.CanEdit == 0)
                            {
                                reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                            }
                            reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                            reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                        }
                    }
                    reportWithSMSWin.Tag = fusilMenuItemData;
                    reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                    reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                    return reportWithSMSWin;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Builds a FusilTransactionWindow, with the control cast to IFusilTransaction. It uses the
        /// same role, role-type and report-edit rules as AddUserTransactionScreen. Two session
        /// checks outside the role block then hide Edit, Delete, manual voucher and Cancel.
        /// </summary>
        public UIElement AddUserFusilTransactionScreen(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (FusilTransactionWindow reportWithSMSWin = new FusilTransactionWindow(screenName, ctrl as IFusilTransaction))
            {
                if (LoginUserSession._userRoleId != 1)
                {
                    if (fusilMenuItemData.CanSave == 0)
                    {
                        reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrintDesign == 0)
                    {
                        reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrint == 0)
                    {
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanReprint == 0)
                    {
                        reportWithSMSWin.btnReprint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanConfiguration == 0)
                    {
                        reportWithSMSWin.btnConfiguration.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanCancel == 0)
                    {
                        reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanEmail == 0)
                    {
                        reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                    }
                    if (LoginUserSession._userRoleTypeId.Equals(0))
                    {
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanDelete == 0)
                        {
                            reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                        }
                    }
                    if (LoginUserSession.editTransactionFromReport)
                    {
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                        }
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                }

                // Here approval mode hides Edit unconditionally, without the UAT setting used in
                // AddUserTransactionScreen.
                if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
                {
                    // Example: role 1 with approval 1 loses these four buttons despite having
                    // every right. With approval 0 and IsZRA 1, the next block hides the same four
                    // buttons.
                    reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                }
                // IsZRA equal to 1 hides the same four buttons as approval mode, for every role.
                if (LoginUserSession.IsZRA == 1)
                {
                    reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnCancel.Visibility = Visibility.Hidden;
                }

                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }

        /// <summary>
        /// Builds a TransactionWindowNewUC, with the control cast to ITransactionNew. Cancel and
        /// manual voucher keep their visibility under the rights rules whatever CanCancel and
        /// CanEmail say.
        /// </summary>
        public UIElement AddUserTransactionNewScreen(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (TransactionWindowNewUC reportWithSMSWin = new TransactionWindowNewUC(screenName, ctrl as ITransactionNew))
            {
                if (LoginUserSession._userRoleId != 1)
                {
                    if (fusilMenuItemData.CanSave == 0)
                    {
                        reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrintDesign == 0)
                    {
                        reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrint == 0)
                    {
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanReprint == 0)
                    {
                        reportWithSMSWin.btnReprint.Visibility = Visibility.Hidden;
                    }
                    // This frame has no CanCancel or CanEmail checks. Approval mode hides only
                    // Delete and manual voucher.
                    if (fusilMenuItemData.CanConfiguration == 0)
                    {
                        reportWithSMSWin.btnConfiguration.Visibility = Visibility.Hidden;
                    }
                    if (LoginUserSession._userRoleTypeId.Equals(0))
                    {
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        }
                        if (fusilMenuItemData.CanDelete == 0)
                        {
                            reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                        }
                    }
                    if (LoginUserSession.editTransactionFromReport)
                    {
                        if (fusilMenuItemData.CanEdit == 0)
                        {
                            reportWithSMSWin.btnSave.Visibility = Visibility.Hidden;
                        }
                        reportWithSMSWin.btnEdit.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                }

                // Example: approval 1 hides Delete and manual voucher for every role. Edit and
                // Cancel keep whatever the role rules left, whether or not a UAT setting exists.
                if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
                {
                    reportWithSMSWin.btnDelete.Visibility = Visibility.Hidden;
                    reportWithSMSWin.btnManualVoucher.Visibility = Visibility.Hidden;
                }

                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }

        /// <summary>
        /// Builds a ReportWithSMSWindowUC, with the control cast to IReportWithSMS. Only role 1
        /// bypasses the checks, and report frames have no Save, Edit, Delete or approval rules.
        /// </summary>
        public UIElement AddUserReportWithSMS(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (ReportWithSMSWindowUC reportWithSMSWin = new ReportWithSMSWindowUC(screenName, ctrl as IReportWithSMS))
            {
                if (LoginUserSession._userRoleId != 1)
                {
                    // Report frames name the configuration button btnConfig, not btnConfiguration
                    // as the transaction frames do.
                    if (fusilMenuItemData.CanPrintDesign == 0)
                    {
                        reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrint == 0)
                    {
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanConfiguration == 0)
                    {
                        reportWithSMSWin.btnConfig.Visibility = Visibility.Hidden;
                    }
                    // The export right is checked only on the two report builders.
                    if (fusilMenuItemData.CanExport == 0)
                    {
                        reportWithSMSWin.btnExport.Visibility = Visibility.Hidden;
                    }
                    // No email rights hides both single and bulk email.
                    if (fusilMenuItemData.CanEmail == 0)
                    {
                        reportWithSMSWin.btnEmail.Visibility = Visibility.Hidden;
                        reportWithSMSWin.btnBulkEmail.Visibility = Visibility.Hidden;
                    }
                    // The SMS button follows CanCancel, not a separate SMS right.
                    if (fusilMenuItemData.CanCancel == 0)
                    {
                        reportWithSMSWin.btnSMS.Visibility = Visibility.Hidden;
                    }
                }
                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }
        /// <summary>
        /// Builds a ReportWindow, with the control cast to IReport. It checks the same first five
        /// rights as AddUserReportWithSMS, but has no bulk email or SMS rule, and CanCancel is not
        /// read.
        /// </summary>
        public UIElement AddUserReport(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (ReportWindow reportWithSMSWin = new ReportWindow(screenName, ctrl as IReport))
            {
                if (LoginUserSession._userRoleId != 1)
                {
                    if (fusilMenuItemData.CanPrintDesign == 0)
                    {
                        reportWithSMSWin.btnPrintDesign.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanPrint == 0)
                    {
                        reportWithSMSWin.btnPrint.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanConfiguration == 0)
                    {
                        reportWithSMSWin.btnConfig.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanExport == 0)
                    {
                        reportWithSMSWin.btnExport.Visibility = Visibility.Hidden;
                    }
                    if (fusilMenuItemData.CanEmail == 0)
                    {
                        reportWithSMSWin.btnEmail.Visibility = Visibility.Hidden;
                    }
                }
                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }
        /// <summary>
        /// Tools frames have no rights checks, so every role sees every button.
        /// </summary>
        public UIElement AddUserTools(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            // The control is cast to ITools for the frame. Only Tag, content and the minimize
            // handler are set.
            using (ToolsWindow reportWithSMSWin = new ToolsWindow(screenName, ctrl as ITools))
            {
                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }
        /// <summary>
        /// Builds an ImportWindow, with the control cast to IImport. Like the tools builder, it
        /// applies no rights or session rules.
        /// </summary>
        public UIElement AddUserImport(UIElement ctrl, FusilMenuItemData fusilMenuItemData)
        {
            // mWin is fetched but never used in this method.
            MainWindowPanel mWin = new MainWindowPanelHelper().GetMainWindow();
            // As in the other builders, an empty caption falls back to the item name.
            string screenName = fusilMenuItemData.MenuItemCaption == string.Empty ? fusilMenuItemData.MenuItemName : fusilMenuItemData.MenuItemCaption;
            using (ImportWindow reportWithSMSWin = new ImportWindow(screenName, ctrl as IImport))
            {
                reportWithSMSWin.Tag = fusilMenuItemData;
                reportWithSMSWin.ContentPanel.Children.Add(ctrl);
                reportWithSMSWin.MinimizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
                return reportWithSMSWin;
            }
        }
        public void MinimizeTheCurrentWindow(MainWindowPanel mWin)
        {
            // While a refresh is in progress the current screen is replaced without being
            // minimized. The flag is then cleared, so it covers only one screen change.
            if (!LoginUserSession.refreshClicked)
            {
                MinimizetheCurrentScreen(mWin);
            }
            // The flag is set to false on every call, whether or not it was set. A caller that
            // needs to skip the next minimize must set it again just before that call.
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// Takes the window directly and does not look at refreshClicked. Calling it without
        /// MinimizeTheCurrentWindow minimizes even during a refresh and leaves the flag as it was.
        /// </summary>
        public void MinimizetheCurrentScreen(MainWindowPanel mw)
        {
            // An empty work area, as on the dashboard, means there is nothing to minimize.
            if (mw.LayoutRoot.Children.Count > 0)
            {
                // Only the first child is checked. AddScreenUIToContentPanel keeps at most one
                // screen in the work area.
                UIElement mainUIE = (UIElement)mw.LayoutRoot.Children[0];
                if (mainUIE != null)
                {
                    // An element that is none of the five panel kinds is never moved to the
                    // taskbar. It stays in LayoutRoot, and the next screen is added after it.
                    if (GetUIElementIsValid(mainUIE))
                    {
                        if (!GetUIElementWindowMinimizedState(mainUIE))
                        {
                            // A screen that is already minimized is left alone, so it does not get
                            // a second taskbar entry.
                            MinimizeProcess(mw, mainUIE);
                        }
                    }
                }
            }
        }
        private void MinimizeProcess(MainWindowPanel mw, UIElement uiELE)
        {
            // Clears the work area before making the taskbar entry. The entry keeps the screen
            // object, so it can be restored later.
            mw.DashBoardPanel.Visibility = Visibility.Visible;
            mw.LayoutRoot.Children.Clear();
            // The taskbar entry is given the screen itself, so the screen object survives after
            // leaving LayoutRoot and can be put back later.
            TaskBarControl b = new TaskBarControl(uiELE);
            // Restoring from the taskbar reuses the minimize handler, which switches on the
            // screen's minimized flag.
            b.MaximizedClicked += new EventHandler(reportWithSMSWin_MinimizedClicked);
            // Trimming runs before the new entry is added, so the count it checks does not include
            // the entry being added.
            DeleteOldTransWindow(mw);
            // The new entry goes to the end of MinimizeContainer. Trimming therefore looks at the
            // older entries first.
            mw.MinimizeContainer.Children.Add(b);
            // The flag is set last, once the screen has left the work area. The next
            // MinimizedClicked event from this screen then takes the restore path.
            SetUIElementWindowMinimizedState(uiELE, true);
        }
        /// <summary>
        /// Is UIElement is valid??
        /// </summary>
        /// <param name="uiELE"></param>
        /// <returns></returns>
        private bool GetUIElementIsValid(UIElement uiELE)
        {
            bool IsValid = false;
            IReportPanel reportPanel = uiELE as IReportPanel;
            if (reportPanel != null)
            {
                return true;
            }
            else
            {
                ITransactionPanel transactionPanel = uiELE as ITransactionPanel;
                if (transactionPanel != null)
                {
                    return true;
                }
                else
                {
                    IMasterPanel masterPanel = uiELE as IMasterPanel;
                    if (masterPanel != null)
                    {
                        return true;
                    }
                    else
                    {
                        IToolsPanel toolsPanel = uiELE as IToolsPanel;
                        if (toolsPanel != null)
                        {
                            return true;
                        }
                        else
                        {
                            ITransactionPanelNew transactionNewPanel = uiELE as ITransactionPanelNew;
                            if (transactionNewPanel != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return IsValid;
        }

        /// <summary>
        /// Returns false for elements that are none of the five panel kinds.
        /// </summary>
        private bool GetUIElementWindowMinimizedState(UIElement uiELE)
        {
            // The interfaces are tried in a fixed order: report, transaction, master, tools, new
            // transaction. An element that implements more than one reports the flag of the first
            // match in that order.
            bool windowMinimizedState = false;
            IReportPanel reportPanel = uiELE as IReportPanel;
            if (reportPanel != null)
            {
                windowMinimizedState = reportPanel.IsWindowMinimized;
            }
            else
            {
                ITransactionPanel transactionPanel = uiELE as ITransactionPanel;
                if (transactionPanel != null)
                {
                    windowMinimizedState = transactionPanel.IsWindowMinimized;
                }
                else
                {
                    IMasterPanel masterPanel = uiELE as IMasterPanel;
                    if (masterPanel != null)
                    {
                        windowMinimizedState = masterPanel.IsWindowMinimized;
                    }
                    else
                    {
                        IToolsPanel toolsPanel = uiELE as IToolsPanel;
                        if (toolsPanel != null)
                        {
                            windowMinimizedState = toolsPanel.IsWindowMinimized;
                        }
                        else
                        {
                            ITransactionPanelNew transactionNewPanel = uiELE as ITransactionPanelNew;
                            if (transactionNewPanel != null)
                            {
                                windowMinimizedState = transactionNewPanel.IsWindowMinimized;
                            }
                        }
                    }
                }
            }
            return windowMinimizedState;
        }
        /// <summary>
        /// Always returns false. Callers do not use the result.
        /// </summary>
        private bool SetUIElementWindowMinimizedState(UIElement uiELE, bool value)
        {
            // Uses the same interface order as the getter, so the flag written here is the one the
            // getter reads back. Only the first matching interface's flag is set.
            bool windowMinimizedState = false;
            IReportPanel reportPanel = uiELE as IReportPanel;
            if (reportPanel != null)
            {
                reportPanel.IsWindowMinimized = value;
            }
            else
            {
                ITransactionPanel transactionPanel = uiELE as ITransactionPanel;
                if (transactionPanel != null)
                {
                    transactionPanel.IsWindowMinimized = value;
                }
                else
                {
                    IMasterPanel masterPanel = uiELE as IMasterPanel;
                    if (masterPanel != null)
                    {
                        masterPanel.IsWindowMinimized = value;
                    }
                    else
                    {
                        IToolsPanel toolsPanel = uiELE as IToolsPanel;
                        if (toolsPanel != null)
                        {
                            toolsPanel.IsWindowMinimized = value;
                        }
                        else
                        {
                            ITransactionPanelNew transactionNewPanel = uiELE as ITransactionPanelNew;
                            if (transactionNewPanel != null)
                            {
                                transactionNewPanel.IsWindowMinimized = value;
                            }
                        }
                    }
                }
            }
            return windowMinimizedState;
        }
        /// <summary>
        /// Called both by a frame being minimized and by a taskbar entry being restored. The
        /// element's minimized flag decides which path runs.
        /// </summary>
        private void reportWithSMSWin_MinimizedClicked(object sender, EventArgs e)
        {
            // The main window is looked up again for every event. With no main window, or a null
            // sender, the event does nothing.
            MainWindowPanel mWin = new MainWindowPanelHelper().GetMainWindow();
            if (sender != null && mWin != null)
            {
                // The sender is checked as a panel; a sender that is none of the five panel kinds
                // is ignored.
                UIElement btn = sender as UIElement;
                if (btn != null)
                {
                    if (GetUIElementIsValid(btn))
                    {
                        // Example: the frame's minimize button fires while its flag is false, so
                        // the frame moves to the taskbar and the flag becomes true. The next event
                        // with the flag true takes the restore path.
                        if (!GetUIElementWindowMinimizedState(btn))
                        {
                            MinimizeProcess(mWin, btn);
                        }
                        else
                        {
                            // Restore path: the screen now showing is minimized first, the
                            // sender's taskbar entry is removed, and the stored screen goes back
                            // into the work area with the dashboard hidden.
                            MinimizeTheCurrentWindow(mWin);
                            mWin.MinimizeContainer.Children.Remove(sender as UIElement);
                            // AddScreenUIToContentPanel calls MinimizeTheCurrentWindow a second
                            // time. The call just above has already emptied LayoutRoot, unless
                            // refreshClicked skipped it or the screen was not a panel, so this
                            // second pass usually finds nothing to minimize.
                            AddScreenUIToContentPanel(btn as UIElement);
                            mWin.DashBoardPanel.Visibility = Visibility.Hidden;
                            // The flag is cleared only after the screen is back in the work area,
                            // so a later event from it takes the minimize path again.
                            SetUIElementWindowMinimizedState(btn, false);
                            btn = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When MinimizeProcess is reached through MinimizeTheCurrentWindow, refreshClicked is
        /// already false, so the refresh check here only matters when MinimizeProcess runs from the
        /// handler or from a direct call of MinimizetheCurrentScreen. Example: with 4 entries
        /// nothing is removed and the new one makes 5. With 5 entries one is removed and the new
        /// one makes 5 again.
        /// </summary>
        private void DeleteOldTransWindow(MainWindowPanel mw)
        {
            // Once there are more than 4 taskbar entries, the first one that holds content is
            // removed, so about 5 entries remain after the new one is added. Skipped during a
            // refresh.
            if (mw.MinimizeContainer.Children.Count > 4 && !LoginUserSession.refreshClicked)
            {
                // The cast in foreach throws if any child is not a TaskBarControl. The break right
                // after Remove stops the loop before the changed collection is enumerated again.
                foreach (CyviRex.TaskBarControl T in mw.MinimizeContainer.Children)
                {
                    int count = T.wpanel.Children.Count;
                    if (T != null)
                    {
                        // Entries whose wpanel holds no children are passed over. Example: if the
                        // first entry's wpanel is empty and the second holds content, the second
                        // is removed.
                        if (count > 0)
                        {
                            // The removed entry's screen is not put back in the work area, so it
                            // leaves the taskbar without being restored.
                            mw.MinimizeContainer.Children.Remove(T);
                            break;
                        }
                    }
                }
            }
        }
    }
    
}
