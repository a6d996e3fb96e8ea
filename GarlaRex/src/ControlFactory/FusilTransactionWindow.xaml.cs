/*
 * A WPF user control that frames one transaction screen: it shows a title, sends toolbar clicks
 * and keyboard shortcuts to the IFusilTransaction given at construction, and moves between sibling
 * menu items. Save and print run the same three ConfigurationHelper checks before they reach the
 * transaction: date, days lock, and back-dated entries when Tag is set. Ctrl shortcuts rely on a
 * flag that KeyDown sets and KeyUp consumes, and each one fires only while its button is visible.
 * The control reads and resets static LoginUserSession flags that the rest of the program shares.
 * Closing detaches the control from its CustomWindow or Panel host and then hands the
 * MinimizedClicked delegate to WindowClosingHelper.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Renders a panel that opens a Transaction in panel format.
    /// </summary>
    public partial class FusilTransactionWindow : UserControl, ITransactionPanel, IDisposable
    {
        /// <summary>
        /// Set true by KeyDown when either Ctrl key is pressed. KeyUp clears it on the next key
        /// release, so a Ctrl combination fires once, on release of the second key, and only if
        /// Ctrl was still registered as down.
        /// </summary>
        private bool IsCtrlKeyDown = false;
        private bool IsAltKeyDown = false;
        /// <summary>
        /// Provides the use of the interface that any concerning Transaction should
        /// Implement.
        /// </summary>
        public IFusilTransaction _iTransaction;
        /// <summary>
        /// Used only to fetch the sibling menu items that back the Previous and Next buttons.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Shows the yes/no confirmation that Escape raises before the panel closes.
        /// </summary>
        private MSGHelper msh;
        /// <summary>
        /// Initializes a new instance of the <see cref="FusilTransactionWindow" /> class.
        /// </summary>
        /// <param name="title">The title value.</param>
        /// <param name="trans">The trans value.</param>
        public FusilTransactionWindow(String title,IFusilTransaction trans)
        {
            // Must run first, because lbTitle and the buttons used below are created by the XAML
            // initialisation.
            InitializeComponent();
            this.lh = new ListHelper();
            TitleLabel.Text = title;
            this._iTransaction = trans;
            this.msh = new MSGHelper();
            // The handlers are attached to this control, so shortcuts work only while keyboard
            // focus is inside the panel.
            this.KeyDown += new KeyEventHandler(TransactionWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(TransactionWindow_KeyUp);
            // Every new panel starts with both shared session flags cleared, whatever an earlier
            // panel left in them.
            LoginUserSession.refreshClicked = false;
            LoginUserSession.openParentWindow = false;
            // Hovering over Previous or Next looks up the neighbouring menu item at that moment,
            // to set the tooltip or disable the button.
            btnPrevious.MouseEnter += btnPrevious_MouseEnter;
            btnNext.MouseEnter += btnNext_MouseEnter;
        }
        
        /// <summary>
        /// Transactions the window_ key up.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void TransactionWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl combinations are resolved on key up. A key with no mapping still ends the
            // combination, because the flag is cleared after the chain.
            if (IsCtrlKeyDown)
            {
                if (e.Key == Key.S)
                {
                    if (btnSave.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnSave_Click(null, null);
                    }
                }
                else if (e.Key == Key.E)
                {
                    if (btnEdit.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnEdit_Click(null, null);
                    }
                }
                else if (e.Key == Key.P)
                {
                    if (btnPrint.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnPrint_Click(null, null);
                    }
                }
                else if (e.Key == Key.D)
                {
                    if (btnPrintDesign.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnPrintDesign_Click(null, null);
                    }
                }
                else if (e.Key == Key.L)
                {
                    if (btnClear.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnClear_Click(null, null);
                    }
                }
                else if (e.Key == Key.F5)
                {
                    // F5 acts only together with Ctrl; a plain F5 press has no branch in KeyDown.
                    if (btnRefresh.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnRefresh_Click(null, null);
                    }
                }
                else if (e.Key == Key.G)
                {
                    if (btnConfiguration.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnConfiguration_Click(null, null);
                    }
                }
                else if (e.Key == Key.Delete)
                {
                    if (btnDelete.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnDelete_Click(null, null);
                    }
                }
                else if (e.Key == Key.W)
                {
                    if (btnView.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnView_Click(null, null);
                    }
                }
                else if (e.Key == Key.F2)
                {
                    // Ctrl+F2 reprints, while a plain F2 in KeyDown prints, which runs the
                    // validation chain first.
                    if (btnReprint.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnReprint_Click(null, null);
                    }
                }
                else if (e.Key == Key.F4)
                {
                    if (btnCancel.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnCancel_Click(null, null);
                    }
                }
                else if (e.Key == Key.F1)
                {
                    // Ctrl+F1 opens help, while a plain F1 in KeyDown saves. KeyDown checks the
                    // Ctrl flag, so one press never does both.
                    if (btnHelp.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnHelp_Click(null, null);
                    }
                }
                else if (e.Key == Key.I)
                {
                    // Minimise has no visibility check here. btnMin_Click applies its own
                    // session-mode guards.
                    btnMin_Click(null, null);
                }
                IsCtrlKeyDown = false;               
            }
        }

        /// <summary>
        /// Transactions the window_ key down.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void TransactionWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // WPF reports Alt in SystemKey, not Key, because Alt is handled as a system key.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyDown = true;
            }
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            // Plain F1 and F2 act on key down. The Ctrl test keeps them from colliding with the
            // Ctrl+F1 and Ctrl+F2 mappings handled in KeyUp.
            if (e.Key == Key.F1 && !IsCtrlKeyDown)
            {
                if (btnSave.Visibility == System.Windows.Visibility.Visible)
                {
                    btnSave_Click(null, null);
                }
            }
            else if (e.Key == Key.F2 && !IsCtrlKeyDown)
            {
                if (btnPrint.Visibility == System.Windows.Visibility.Visible)
                {
                    btnPrint_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {

                // Escape asks before closing only when the parent panel holds children and
                // full-screen mode is off. When the control is hosted by a CustomWindow, the panel
                // check is skipped.
                if ((this.Parent is CustomWindow || ((Panel)this.Parent).Children.Count > 0) && !LoginUserSession._WindowFullScreenOn)
                {
                    // Only a "Yes" answer closes the panel. Close still does nothing while
                    // full-screen mode is on.
                    if (msh.MessageBox(MessageType.Question, "Do You want to Close this Window", "Yes", "No"))
                    {
                        btnClose_Click(null, null);
                    }  
                }
            }
        }

        /// <summary>
        /// These properties expose XAML-created elements so a hosting container can relabel or
        /// replace them.
        /// </summary>
        public System.Windows.Controls.TextBlock TitleLabel
        {
            get { return lbTitle; }
            set { lbTitle = value; }
        }
        public Button MinimizeButton
        {
            get { return btnMin; }
            set { btnMin = value; }
        }
        public Button HelpButton
        {
            get { return btnHelp; }
            set { btnHelp = value; }
        }
        /// <summary>
        /// The setter casts to Grid, so assigning any other Panel type throws InvalidCastException.
        /// Assigning null passes through, as DisposeObject relies on.
        /// </summary>
        public Panel ContentPanel
        {
            get
            {
                return _contentPanel;
            }
            set
            {
                _contentPanel = (System.Windows.Controls.Grid)value;
            }
        }
        public bool IsWindowMinimized { get; set; }
        public event EventHandler MinimizedClicked;
        public void Dispose()
        { 
        
        }
        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void DisposeObject()
        {
            // Drops the reference to the content grid before the control is detached from its
            // host.
            ContentPanel = null;
            // A CustomWindow host is closed outright. A Panel host has this control removed from
            // its Children.
            if (this.Parent is CustomWindow)
            {
                this.Dispose();
                (this.Parent as CustomWindow).Close();
            }
            else
            {
                // While a transaction is being edited from a report, the control stays in its
                // parent panel.
                if (!LoginUserSession.editTransactionFromReport)
                    (this.Parent as Panel).Children.Remove(this);
            }
            // Forces a full collection and waits for finalizers, so the call blocks the UI thread
            // until they finish.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Buttons the min_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (this.MinimizedClicked != null)
            {
                if (!LoginUserSession.editTransactionFromReport && !LoginUserSession._WindowFullScreenOn)
                    this.MinimizedClicked(this, e);  
            }
            
        }

        /// <summary>
        /// Buttons the close_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Full-screen mode blocks closing entirely, including the Escape path.
            if (!LoginUserSession._WindowFullScreenOn)
            {
                // The control is detached from its host first. Then WindowClosingHelper receives
                // the MinimizedClicked delegate and the original event args, which are null when
                // the call comes from a shortcut.
                DisposeObject();
                WindowClosingHelper wch = new WindowClosingHelper();
                wch.WindowClose(this.MinimizedClicked, e);
            }
            
        }
        /// <summary>
        /// Buttons the save_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // With no transaction attached, the button and the F1 shortcut do nothing.
            if (this._iTransaction != null)
            {
                ConfigurationHelper ch = new ConfigurationHelper();
                // Placeholder only. GettingTransactionDate overwrites it through the out parameter
                // before the days-lock check reads it.
                int isDaysLocked = 0;
                // The transaction reports its date and fills isDaysLocked through the out
                // argument. That value is then passed to the days-lock check.
                DateTime trDate = this._iTransaction.GettingTransactionDate(out isDaysLocked);
                 // All checks must return true, in the order date, then days lock, then back-dated
                 // entries. The first false one stops the save in this method without a message
                 // from this code.
                 if (ch.DateValidation(trDate) == true)
                {
                if (ch.DaysLockValidation(trDate, isDaysLocked) == true)
                {
                // A null Tag skips the back-dated check. A non-null Tag is passed to
                // ConfigurationHelper as it is, whatever its type.
                if (this.Tag == null || ch.BackDatedEntriesValidation(this.Tag, trDate) == true)
                {
                    // A result above zero counts as a successful save. Any other value leaves the
                    // panel open.
                    int flag =  this._iTransaction.SaveTransaction();
                    // This branch runs only when the transaction was opened from a report and the
                    // save succeeded. The panel then tears itself down instead of staying open for
                    // the next entry.
                    if (LoginUserSession.editTransactionFromReport == true && flag>0)
                    {
                        // DisposeObject runs while editTransactionFromReport is still true, so a
                        // Panel host keeps this control in its Children.
                        this.DisposeObject();
                        if (this.MinimizedClicked != null)
                        {
                            this.MinimizedClicked(this, e);
                            // The report-edit flag is cleared only when MinimizedClicked has a
                            // subscriber. Otherwise it stays true for later panels.
                            LoginUserSession.editTransactionFromReport = false;
                            if (!LoginUserSession.openParentWindow)
                            {
                                // The main window's minimise container and main menu are
                                // re-enabled unless a parent window is being reopened. Each line
                                // fetches the main window separately.
                                new MainWindowPanelHelper().GetMainWindow().MinimizeContainer.IsEnabled = true;
                                new MainWindowPanelHelper().GetMainWindow().MainMenu.IsEnabled = true;
                            }
                        }
                    }
                }
                }}
            }
        }

        /// <summary>
        /// Buttons the edit_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.EditTransaction();
        }

        /// <summary>
        /// Buttons the print design_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.PrintDesignTransaction();
        }

        /// <summary>
        /// Buttons the print_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Runs the same three-step validation as save, then prints. A failed check skips
            // printing.
            if (this._iTransaction != null)
            {
                ConfigurationHelper ch = new ConfigurationHelper();
                int isDaysLocked = 0;
                DateTime trDate = this._iTransaction.GettingTransactionDate(out isDaysLocked);
                if (ch.DateValidation(trDate) == true)
                {
                if (ch.DaysLockValidation(trDate, isDaysLocked) == true)
                {
                if (this.Tag == null || ch.BackDatedEntriesValidation(this.Tag, trDate) == true)
                {
                    
                    this._iTransaction.PrintTransaction();
                }
                }}
            }
        }

        /// <summary>
        /// Buttons the reprint_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnReprint_Click(object sender, RoutedEventArgs e)
        {
            // Unlike print, reprint has no date or lock checks.
            if (this._iTransaction != null)
                this._iTransaction.ReprintTransaction();
        }

        /// <summary>
        /// Buttons the configuration_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                // The shared refresh flag is set before the call, so it is already true while the
                // transaction configures itself.
                LoginUserSession.refreshClicked = true;
                this._iTransaction.ConfigureTransaction();
            }
        }

        /// <summary>
        /// Buttons the refresh_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                // Same ordering as configuration: the flag is set before RefreshTransaction runs.
                LoginUserSession.refreshClicked = true;
                this._iTransaction.RefreshTransaction();
            }

        }

        /// <summary>
        /// Buttons the clear_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction!=null)
            {
            // Same ordering: the flag is raised before the transaction clears its fields.
            LoginUserSession.refreshClicked = true;
            this._iTransaction.ClearTransaction();
            }
        }

        /// <summary>
        /// Buttons the delete_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Reached by Ctrl+Delete on key up, or by a click. It has no confirmation prompt of
            // its own.
            if (this._iTransaction != null)
                this._iTransaction.DeleteTransaction();

        }

        /// <summary>
        /// Buttons the generate statement_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnGenerateStatement_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                this._iTransaction.GenerateStatementOfTransaction();
                
            }
        }
        /// <summary>
        /// Passes the request to the transaction and does nothing when none is attached.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.ImportTransaction();
        }
        /// <summary>
        /// Only a FusilMenuItemData Tag enables navigation. Any other Tag type leaves the button as
        /// it is.
        /// </summary>
        private void btnNext_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    FusilMenuItemData nextFmData = GetNextWindowFmData(fmData);
                    // An id above zero marks a real sibling. The fallback from the lookup fails
                    // this test when its id keeps the default of zero, and the button is then
                    // disabled.
                    if (nextFmData.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = nextFmData.MenuItemName;
                    }
                    else
                    {
                        Button btn = sender as Button;
                        btn.IsEnabled = false;
                    }
                 }
            }
        }
        /// <summary>
        /// Mirrors the Next hover logic, using the nearest visible sibling with a lower id.
        /// </summary>
        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    FusilMenuItemData previousWindow = GetPreviousWindowData(fmData);
                    if (previousWindow.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = previousWindow.MenuItemName;
                    }
                    else
                    {
                        Button btn = sender as Button;
                        btn.IsEnabled = false;
                        
                    }
                }
            }
        }
        /// <summary>
        /// Navigates only when a lower-id visible sibling exists. Otherwise the click does nothing.
        /// </summary>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    FusilMenuItemData previousWindow = GetPreviousWindowData(fmData);
                    if (previousWindow.MenuItemId > 0)
                    {
                        GetNextWindow(previousWindow); 
                    }
                }
            }
        }
        /// <summary>
        /// Gets the previous window data.
        /// </summary>
        /// <param name="fmData">The fm data value.</param>
        /// <returns>The result of the operation.</returns>
        private FusilMenuItemData GetPreviousWindowData(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                // Siblings are fetched by the current item's parent id, converted to a string for
                // the lookup.
                List<FusilMenuItemData> fmDataList = lh.GetFusilMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataList != null)
                {
                    if (fmDataList.Count > 0)
                    {
                        // Keeps visible siblings (MenuItemHide equal to 0) with a lower id and
                        // takes the highest of them. Example: siblings 3, 5 and 8 with 5 hidden
                        // and current 8 give 3.
                        List<FusilMenuItemData> fmds = fmDataList.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();
                        if(fmds!=null)
                        {
                            if (fmds.Count > 0)
                            {
                                return fmds[0];
                            }
                        }
                    }
                }
            }
            // A fresh object stands for "no sibling". Callers detect it by its MenuItemId, never
            // by null.
            return new FusilMenuItemData();
        }
        /// <summary>
        /// Same pattern as Previous, moving to the nearest higher-id visible sibling.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    FusilMenuItemData nextFmData = GetNextWindowFmData(fmData);
                    if (nextFmData.MenuItemId > 0)
                    {
                        GetNextWindow(nextFmData);
                    }
                }
            }
        }
        /// <summary>
        /// Gets the next window fm data.
        /// </summary>
        /// <param name="fmData">The fm data value.</param>
        /// <returns>The result of the operation.</returns>
        private FusilMenuItemData GetNextWindowFmData(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<FusilMenuItemData> fmDataList = lh.GetFusilMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataList != null)
                {
                    if (fmDataList.Count > 0)
                    {
                        // Ascending order makes the first element the nearest higher id. Example:
                        // siblings 3, 5 and 8 with 5 hidden and current 3 give 8.
                        List<FusilMenuItemData> fmds = fmDataList.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();
                        if(fmds!=null)
                        {
                            if (fmds.Count > 0)
                            {
                                return fmds[0];
                            }
                        }
                    }
                }
            }
            // Same empty fallback as the previous-item lookup.
            return new FusilMenuItemData();
        }
        /// <summary>
        /// Gets the next window.
        /// </summary>
        /// <param name="fmData">The fm data value.</param>
        private void GetNextWindow(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                // Only the menu item id is passed on. MainWindowPanelHelper assigns the screen for
                // that id to the content panel.
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                this._iTransaction.ViewTransaction();
                // Runs after ViewTransaction, so any change the transaction makes to the shared
                // view flag decides the button layout.
                xyz();
            }
        }
        /// <summary>
        /// Switches the toolbar between view mode and normal mode using the shared
        /// _viewTransactionClicked flag.
        /// </summary>
        public void xyz()
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    if (LoginUserSession._viewTransactionClicked)
                    {
                        // View mode hides save, edit, print and manual voucher. Hidden keeps their
                        // layout space, so the other buttons do not shift.
                        if (btnSave.Visibility == System.Windows.Visibility.Visible)
                            btnSave.Visibility = System.Windows.Visibility.Hidden;

                        if (btnEdit.Visibility == System.Windows.Visibility.Visible)
                            btnEdit.Visibility = System.Windows.Visibility.Hidden;

                        if (btnPrint.Visibility == System.Windows.Visibility.Visible)
                            btnPrint.Visibility = System.Windows.Visibility.Hidden;

                        if (btnManualVoucher.Visibility == System.Windows.Visibility.Visible)
                            btnManualVoucher.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        // Normal mode shows each button only when its permission field equals 1. A
                        // button hidden earlier stays hidden when its permission is absent.
                        if (fmData.CanSave == 1)
                            btnSave.Visibility = System.Windows.Visibility.Visible;

                        if (fmData.CanEdit == 1)
                            btnEdit.Visibility = System.Windows.Visibility.Visible;

                        if (fmData.CanPrint == 1)
                            btnPrint.Visibility = System.Windows.Visibility.Visible;

                        // The manual voucher button is governed by the CanEmail permission.
                        if (fmData.CanEmail == 1)
                            btnManualVoucher.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            // The flag is cleared on every call, even with no usable Tag. The next call therefore
            // restores normal mode unless the flag is set again.
            LoginUserSession._viewTransactionClicked = false;
        }
        private void btnManualVoucher_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.ManualVoucherTransaction();
        }
        /// <summary>
        /// Buttons the help_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                FusilMenuItemData fmData = this.Tag as FusilMenuItemData;
                if (fmData != null)
                {
                    // Passes the current menu item together with the Transcation shortcut
                    // category, converted to int, to the help helper.
                    new ShortCutsKeysHelper().WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.Transcation));
                }
            }
        }
        /// <summary>
        /// Reached by Ctrl+F4 or a click, and does nothing when no transaction is attached.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.CancelTransaction();
        }
        /// <summary>
        /// Passes the request on with the same null guard as the other actions.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.UpdateTransaction();
        }
        /// <summary>
        /// Passes the request on with the same null guard.
        /// </summary>
        private void btnImportSave_Click(object sender, RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.ImportSaveTransaction();
        }
        /// <summary>
        /// Buttons the import calculation_ click.
        /// </summary>
        /// <param name="sender">The sender value.</param>
        /// <param name="e">The e value.</param>
        private void btnImportCalculation_Click(object sender, RoutedEventArgs e)
        {

            // Like the other import actions, it only passes the request to the transaction.
            if (this._iTransaction != null)
                this._iTransaction.ImportCalculateTransaction();
        }
    }
}
