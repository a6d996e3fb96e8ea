/*
 * Hosts one transaction screen as a WPF control: it shows a title and a row of command buttons,
 * and hands each command to the ITransaction given to its constructor. Keyboard input reaches the
 * same click handlers. KeyDown records the Ctrl state and handles F1, F2 and Escape itself, while
 * KeyUp handles the Ctrl combinations. Save and Print first pass a date validation chain. Previous
 * and Next read the Tag as a LandevelMenuItemData and load a sibling menu item. Static
 * LoginUserSession flags are read and written throughout, and closing always goes through
 * DisposeObject.
 */
#region USING DIRECTIVES

using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;

#endregion

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionWindow.xaml
    /// </summary>
    public partial class TransactionWindow : UserControl, ITransactionPanel, IDisposable
    {

        #region PUBLIC VARIABLES
        /// <summary>
        /// Every command handler checks this for null first, so a control built with a null
        /// transaction shows its buttons but they do nothing.
        /// </summary>
        public ITransaction _iTransaction;
        #endregion

        #region PRIVATE VARIABLES
        /// <summary>
        /// Used only by the Previous/Next lookups to fetch the menu items that share a parent.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Used for the Escape confirmation dialog.
        /// </summary>
        private MSGHelper msh = new MSGHelper();
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// InitializeComponent must run first, because TitleLabel, btnPrevious and btnNext are
        /// fields it creates; touching them earlier would dereference null.
        /// </summary>
        public TransactionWindow(string title, ITransaction trans)
        {
            InitializeComponent();
            lh = new ListHelper();
            this.TitleLabel.Text = title;
            this._iTransaction = trans;
            msh = new MSGHelper();
            
            this.KeyDown += new KeyEventHandler(TransactionWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(TransactionWindow_KeyUp);

            // Both flags are session-wide, so each new window starts with them cleared;
            // btnSave_Click later reads openParentWindow.
            LoginUserSession.refreshClicked = false;
            LoginUserSession.openParentWindow = false;

            // Tooltips and the enabled state of the navigation buttons are worked out when the
            // mouse reaches them, not here.
            this.btnPrevious.MouseEnter += new MouseEventHandler(btnPrevious_MouseEnter);
            this.btnNext.MouseEnter += new MouseEventHandler(btnNext_MouseEnter);            
        }

        #endregion

        #region KEY_UP

        private void TransactionWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (IsCtrlKeyDown)
            {
                    if (e.Key == Key.S)
                    {
                        if (btnSave.Visibility == Visibility.Visible)
                            btnSave_Click(null, null);
                    }
                    else if (e.Key == Key.E)
                    {
                        if (btnEdit.Visibility == Visibility.Visible)
                            btnEdit_Click(null, null);
                    }
                    else if (e.Key == Key.P)
                    {
                        if (btnPrint.Visibility == Visibility.Visible)
                            btnPrint_Click(null, null);
                    }
                    else if (e.Key == Key.D)
                    {
                        if (btnPrintDesign.Visibility == Visibility.Visible)
                            btnPrintDesign_Click(null, null);
                    }
                    else if (e.Key == Key.L)
                    {
                        if (btnClear.Visibility == Visibility.Visible)
                            btnClear_Click(null, null);
                    }
                    else if (e.Key == Key.F5)
                    {
                        if (btnRefresh.Visibility == Visibility.Visible)
                            btnRefresh_Click(null, null);
                    }
                    else if (e.Key == Key.G)
                    {
                        if (btnConfiguration.Visibility == Visibility.Visible)
                            btnConfiguration_Click(null, null);
                    }
                    else if (e.Key == Key.Delete)
                    {
                        if (btnDelete.Visibility == Visibility.Visible)
                            btnDelete_Click(null, null);
                    }
                    else if (e.Key == Key.W)
                    {
                        if (btnView.Visibility == Visibility.Visible)
                            btnView_Click(null, null);
                    }
                    else if (e.Key == Key.F2)
                    {
                        if (btnReprint.Visibility == Visibility.Visible)
                            btnReprint_Click(null, null);
                    }
                    else if (e.Key == Key.F6)
                    {
                        if (btnGenerateStatement.Visibility == Visibility.Visible)
                            btnGenerateStatement_Click(null, null);
                    }
                    else if (e.Key == Key.F4)
                    {
                        if (btnCancel.Visibility == Visibility.Visible)
                            btnCancel_Click(null, null);
                    }
                    else if (e.Key == Key.F1)
                    {
                        if (btnHelp.Visibility == Visibility.Visible)
                            btnHelp_Click(null, null);
                    }
                    else if (e.Key == Key.I)
                    {
                        this.btnMin_Click(null, null);
                    }

                    // The flag is cleared after any key release while it is set, including the
                    // release of Ctrl itself. For example, Ctrl down sets it, S up saves and
                    // clears it, so a second save needs Ctrl pressed again.
                    IsCtrlKeyDown = false;
            }
        }

        #endregion

        #region KEY_DOWN

        /// <summary>
        /// The Ctrl state is tracked by hand from key events rather than read from the keyboard
        /// device.
        /// </summary>
        private bool IsCtrlKeyDown = false;
        private bool IsAltKeyDown = false;
        /// <summary>
        /// F1 and F2 act here only without Ctrl (Save and Print). With Ctrl held they are left to
        /// KeyUp, where Ctrl+F1 is Help and Ctrl+F2 is Reprint. Escape asks for confirmation before
        /// closing.
        /// </summary>
        private void TransactionWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // WPF reports Alt as Key.System, with the real key in SystemKey, which is why
            // SystemKey is tested here.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                IsAltKeyDown = true;

            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                IsCtrlKeyDown = true;
            else  if(e.Key == Key.F1 && !IsCtrlKeyDown)
            {
                if (btnSave.Visibility == Visibility.Visible)
                    btnSave_Click(null, null);
            }
            else if (e.Key == Key.F2 && !IsCtrlKeyDown)
            {
                if (btnPrint.Visibility == Visibility.Visible)
                    btnPrint_Click(null, null);
            }
            else if (e.Key == Key.Escape)
            {                
                // A Panel parent always contains this control, so its child count is at least one
                // and the test passes for any Panel host. Full-screen mode suppresses the close
                // prompt.
                if ((this.Parent is CustomWindow || (this.Parent as Panel).Children.Count > 0) && !LoginUserSession._WindowFullScreenOn)
                {
                    if (this.msh.MessageBox(MessageType.Question, "Do You want to Close this Window", "Yes", "No"))
                    {
                        btnClose_Click(null, null);
                    }
                }
            }
        }

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// This and the next two setters only replace the field reference; they do not swap the
        /// element in the visual tree.
        /// </summary>
        public TextBlock TitleLabel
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
        /// The setter casts to Grid, so assigning any other Panel type throws InvalidCastException;
        /// null passes the cast, as DisposeObject relies on.
        /// </summary>
        public Panel ContentPanel
        {
            get { return this._contentPanel; }
            set
            {
                this._contentPanel = (Grid)value;
            }
        }

        public bool IsWindowMinimized { get; set; }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Raised by the minimize button, after a successful save in report-edit mode, and passed
        /// to WindowClosingHelper when the window is closed.
        /// </summary>
        public event EventHandler MinimizedClicked;

        #endregion

        #region IDISPOSABLE IMPLEMENTATIONS

        public void Dispose()
        {
        }

        /// <summary>
        /// Detaches the control from its host. A CustomWindow host is closed; a Panel host has this
        /// control removed, unless report-edit mode is on, in which case it is left in place.
        /// </summary>
        public void DisposeObject()
        {
            this.ContentPanel = null;
            if (this.Parent is CustomWindow)
            {
                this.Dispose();
                CustomWindow w = this.Parent as CustomWindow;                
                w.Close();
            }
            else
            {
                if (!LoginUserSession.editTransactionFromReport)
                    (this.Parent as Panel).Children.Remove(this);
            }
            // A full blocking collection and finalizer wait run on the calling UI thread each time
            // a window is torn down.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }

        #endregion

        #region PRIVATE_EVENTS

        /// <summary>
        /// Nothing is raised without a subscriber, or while report-edit or full-screen mode is on.
        /// </summary>
        private void btnMin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.MinimizedClicked != null)
            {
                if (!LoginUserSession.editTransactionFromReport && !LoginUserSession._WindowFullScreenOn)
                    this.MinimizedClicked(this, e);
            }
        }

        /// <summary>
        /// Full-screen mode blocks closing entirely. The control is detached before
        /// WindowClosingHelper receives the MinimizedClicked delegate.
        /// </summary>
        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!LoginUserSession._WindowFullScreenOn)
            {
                this.DisposeObject();
                using (WindowClosingHelper helper = new WindowClosingHelper())
                {
                    helper.WindowClose(MinimizedClicked, e);
                }
            }
        }

        /// <summary>
        /// Public, unlike the other handlers. It runs the three-step validation, then saves. Only
        /// in report-edit mode does a successful save also close the window.
        /// </summary>
        public void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                DateValidationHelper dv = new DateValidationHelper();
                int daysLockedCount = 0;
                // The transaction supplies both its date and, through out, the number of locked
                // days. Validation then runs in order: date, days lock, and back-dated entries
                // only when Tag is set, stopping at the first failure.
                DateTime TransactionDate = this._iTransaction.GettingTransactionDate(out daysLockedCount);
                if (dv.DateValidation(TransactionDate) && dv.DaysLockValidation(TransactionDate, daysLockedCount) && (this.Tag != null ? dv.BackDatedEntriesValidation(this.Tag, TransactionDate) : true))
                {
                    // Only a positive return counts as success below; with zero, the window stays
                    // open even in report-edit mode.
                    int count = this._iTransaction.SaveTransaction();

                    if (LoginUserSession.editTransactionFromReport && count > 0)
                    {
                        // editTransactionFromReport is still true at this point, so DisposeObject
                        // closes a CustomWindow host but does not remove the control from a Panel
                        // host. The flag is cleared only after MinimizedClicked fires, and only if
                        // there is a subscriber.
                        this.DisposeObject();
                        if (this.MinimizedClicked != null)
                        {
                            this.MinimizedClicked(this, e);
                            LoginUserSession.editTransactionFromReport = false;
                            if (!LoginUserSession.openParentWindow)
                            {
                                // Unless a parent window was requested, the main window's menu and
                                // minimize area are re-enabled. Each line builds its own helper to
                                // reach the main window.
                                new MainWindowPanelHelper().GetMainWindow().MinimizeContainer.IsEnabled = true;
                                new MainWindowPanelHelper().GetMainWindow().MainMenu.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        private void btnEdit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.EditTransaction();
        }

        private void btnPrintDesign_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.PrintDesignTransaction();
        }

        /// <summary>
        /// Uses the same date, days-lock and optional back-dated checks as Save, then prints with
        /// no follow-up step.
        /// </summary>
        private void btnPrint_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                DateValidationHelper dv = new DateValidationHelper();
                int daysLockedCount = 0;
                DateTime TransactionDate = this._iTransaction.GettingTransactionDate(out daysLockedCount);
                if (dv.DateValidation(TransactionDate) && dv.DaysLockValidation(TransactionDate, daysLockedCount) && (this.Tag != null ? dv.BackDatedEntriesValidation(this.Tag, TransactionDate) : true))
                {
                    this._iTransaction.PrintTransaction();
                }
            }
        }

        private void btnReprint_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.ReprintTransaction();
        }

        /// <summary>
        /// refreshClicked is set before the call, so the session flag is already true while
        /// ConfigureTransaction runs; Refresh and Clear do the same.
        /// </summary>
        private void btnConfiguration_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                this._iTransaction.ConfigureTransaction();
            }
        }

        private void btnRefresh_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                _iTransaction.RefreshTransaction();
            }
        }

        private void btnClear_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                _iTransaction.ClearTransaction();
            }
        }

        private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.DeleteTransaction();
        }

        private void btnGenerateStatement_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.GenerateStatementOfTransaction();
        }

        private void btnImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// On hover, shows the next visible sibling's name as the tooltip. If there is none, the
        /// button is disabled, and nothing in this control enables it again.
        /// </summary>
        private void btnNext_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData data = GetNextWindowFmData(fmData);
                    // When nothing matches, the lookup returns a freshly constructed item, and
                    // this MenuItemId > 0 test is what tells that fallback apart from a real
                    // sibling.
                    if (data.MenuItemId > 0)
                    {
                        Button b = sender as Button;
                        b.ToolTip = data.MenuItemName;
                    }
                    else
                    {
                        Button b = sender as Button;
                        b.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the Next hover logic, but for the nearest lower sibling.
        /// </summary>
        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData data = GetPreviousWindowData(fmData);
                    if (data.MenuItemId > 0)
                    {
                        Button b = sender as Button;
                        b.ToolTip = data.MenuItemName;
                    }
                    else
                    {
                        Button b = sender as Button;
                        b.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the previous sibling through the same GetNextWindow call that Next uses; that
        /// method just loads whatever item it is given.
        /// </summary>
        private void btnPrevious_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData data = GetPreviousWindowData(fmData);
                    if (data.MenuItemId > 0)
                    {
                        GetNextWindow(data);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches all items under the current item's parent, keeps those with a smaller id and
        /// MenuItemHide of 0, and takes the largest remaining id. Example: siblings 3, 5, 8
        /// (hidden) and 9, current 9; this keeps 3 and 5 and returns 5.
        /// </summary>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmDataCollection = this.lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataCollection != null && fmDataCollection.Count > 0)
                {
                    List<LandevelMenuItemData> FilteredLandevelMenuItemData = fmDataCollection.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();
                    if (FilteredLandevelMenuItemData != null && FilteredLandevelMenuItemData.Count > 0)
                    {
                        return FilteredLandevelMenuItemData[0];
                    }
                }
            }
            return new LandevelMenuItemData();
        }

        private void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData data = GetNextWindowFmData(fmData);
                    if (data.MenuItemId > 0)
                    {
                        GetNextWindow(data);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the previous lookup but looks upward: ids greater than the current one, sorted
        /// ascending, first taken. Example: siblings 3, 5, 8 (hidden) and 9, current 5; 8 is
        /// skipped, so 9 is returned.
        /// </summary>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmDataCollection = this.lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataCollection != null && fmDataCollection.Count > 0)
                {
                    List<LandevelMenuItemData> FilteredLandevelMenuItemData = fmDataCollection.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();
                    if (FilteredLandevelMenuItemData != null && FilteredLandevelMenuItemData.Count > 0)
                    {
                        return FilteredLandevelMenuItemData[0];
                    }
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Only the item's id is passed to the main window helper; this control does not close
        /// itself here.
        /// </summary>
        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// After viewing, xyz resets the button set according to the session's view flag.
        /// </summary>
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
            {
                this._iTransaction.ViewTransaction();
                xyz();
            }
        }

        /// <summary>
        /// When the session's view flag is set, Save, Edit, Print and Manual Voucher are collapsed,
        /// which also turns off their shortcuts. Otherwise each is shown again if the matching
        /// field in Tag is 1; the Manual Voucher button follows CanEmail. A visible button whose
        /// field is not 1 is left as it is.
        /// </summary>
        public void xyz()
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    if (LoginUserSession._viewTransactionClicked)
                    {
                        if (btnSave.Visibility == Visibility.Visible)
                            btnSave.Visibility = System.Windows.Visibility.Collapsed;

                        if (btnEdit.Visibility == Visibility.Visible)
                            btnEdit.Visibility = System.Windows.Visibility.Collapsed;

                        if (btnPrint.Visibility == Visibility.Visible)
                            btnPrint.Visibility = System.Windows.Visibility.Collapsed;

                        if (btnManualVoucher.Visibility == Visibility.Visible)
                            btnManualVoucher.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        if (fmData.CanSave == 1)
                            btnSave.Visibility = System.Windows.Visibility.Visible;

                        if (fmData.CanEdit == 1)
                            btnEdit.Visibility = System.Windows.Visibility.Visible;

                        if (fmData.CanPrint == 1)
                            btnPrint.Visibility = System.Windows.Visibility.Visible;

                        if (fmData.CanEmail == 1)
                            btnManualVoucher.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }

            // Reset whether or not Tag held menu data, so the flag applies to a single call only.
            LoginUserSession._viewTransactionClicked = false;

        }



        private void btnManualVoucher_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.ManualVoucherTransaction();
        }

        /// <summary>
        /// Opens the shortcut help for this menu item, with the Transcation value of ShortCutKeys
        /// converted to int as the category.
        /// </summary>
        private void btnHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    new ShortCutsKeysHelper().WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.Transcation));
                }
            }
        }
        #endregion

        /// <summary>
        /// Also reachable with Ctrl+F4 when the button is visible.
        /// </summary>
        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this._iTransaction != null)
                this._iTransaction.CancelTransaction();
        }
    }
}
