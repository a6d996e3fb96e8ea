/*
 * Hosts one transaction screen inside a WPF frame and wires the frame's toolbar buttons and
 * keyboard shortcuts to that screen. The constructor receives the screen object and casts it to
 * the transaction, import and controls interfaces; any cast may yield null, and every handler
 * checks for that before forwarding. Save and print first run the date checks from
 * ConfigurationHelper, and View and Edit then switch which buttons show, using the permission
 * flags of the LandevelMenuItemData held in Tag. Previous and Next move to sibling menu items of
 * the same parent. Closing, minimizing and several button states depend on static flags in
 * LoginUserSession, which this control both reads and resets.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Rules
{
    /// <summary>
    /// Interaction logic for FTransWindow.xaml
    /// </summary>
    public partial class FTransWindow : UserControl, ITransactionPanel, IDisposable
    {
        /// <summary>
        /// The screen object cast to IFTransaction in the constructor; null when it does not
        /// implement that interface, in which case every transaction button and shortcut does
        /// nothing.
        /// </summary>
        public IFTransaction _iTransaction;
        /// <summary>
        /// The same screen object cast to IFImport; only the three import handlers and the F1
        /// import-save path use it.
        /// </summary>
        private IFImport _iFImport { get; set; }
        /// <summary>
        /// Used by the Previous and Next lookups to fetch the sibling menu items under the current
        /// item's parent id.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Shows the yes/no confirmation asked before Escape closes the window.
        /// </summary>
        MSGHelper msh;

        /// <summary>
        /// These properties expose XAML-named elements so outside code can read or swap them.
        /// Setting one only repoints the generated field; the element already in the visual tree
        /// stays where it is.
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
        public Panel ContentPanel
        {
            get { return _contentPanel; }
            // The setter casts to Grid, so assigning a Panel of any other type throws
            // InvalidCastException; null passes, which DisposeObject relies on.
            set { _contentPanel = (Grid)value; }
        }

        public bool IsWindowMinimized
        {
            get;
            set;
        }

        private IFControls _ifControls { get; set; }

        /// <summary>
        /// Requires the XAML to be loaded before TitleLabel is set, so InitializeComponent must
        /// stay first. The two session flags are reset here so state left behind by an earlier
        /// window does not leak into this one.
        /// </summary>
        public FTransWindow(string title, object obj)
        {
            InitializeComponent();
            lh = new ListHelper();
            TitleLabel.Text = title;
            _iTransaction = obj as IFTransaction;
            _iFImport = obj as IFImport;
            _ifControls = obj as IFControls;
            msh = new MSGHelper();
            // Ctrl shortcuts are split across both events: KeyDown records that Ctrl was pressed,
            // and KeyUp of the next key performs the action.
            this.KeyDown += new KeyEventHandler(TransactionWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(TransactionWindow_KeyUp);
            LoginUserSession.refreshClicked = false;
            LoginUserSession.openParentWindow = false;
            // Hovering over Previous or Next computes the target screen ahead of a click, to set
            // its tooltip or disable the button.
            btnPrevious.MouseEnter += new MouseEventHandler(btnPrevious_MouseEnter);
            btnNext.MouseEnter += new MouseEventHandler(btnNext_MouseEnter);
        }

        /// <summary>
        /// Handles Ctrl shortcuts once the second key is released. Each action runs only when its
        /// button is visible, so shortcuts follow the same permissions as the toolbar. Example:
        /// Ctrl down sets the flag, S down does nothing, S up calls btnSave_Click.
        /// </summary>
        private void TransactionWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (IsCtrlKeyDown)
            {
                if (e.Key == Key.S)
                {
                    if (btnSave.Visibility == Visibility.Visible)
                    {
                        btnSave_Click(null, null);
                    }
                }
                else if (e.Key == Key.E)
                {
                    if (btnEdit.Visibility == Visibility.Visible)
                    {
                        btnEdit_Click(null, null);
                    }
                }
                else if (e.Key == Key.P)
                {
                    if (btnPrint.Visibility == Visibility.Visible)
                    {
                        btnPrint_Click(null, null);
                    }
                }
                else if (e.Key == Key.D)
                {
                    if (btnPrintDesign.Visibility == Visibility.Visible)
                    {
                        btnPrintDesign_Click(null, null);
                    }
                }
                else if (e.Key == Key.L)
                {
                    if (btnClear.Visibility == Visibility.Visible)
                    {
                        btnClear_Click(null, null);
                    }
                }
                else if (e.Key == Key.F5)
                {
                    if (btnRefresh.Visibility == Visibility.Visible)
                    {
                        btnRefresh_Click(null, null);
                    }
                }
                else if (e.Key == Key.G)
                {
                    if (btnConfiguration.Visibility == Visibility.Visible)
                    {
                        btnConfiguration_Click(null, null);
                    }
                }
                else if (e.Key == Key.Delete)
                {
                    if (btnDelete.Visibility == Visibility.Visible)
                    {
                        btnDelete_Click(null, null);
                    }
                }
                else if (e.Key == Key.W)
                {
                    if (btnView.Visibility == Visibility.Visible)
                    {
                        btnView_Click(null, null);
                    }
                }
                else if (e.Key == Key.F2)
                {
                    if (btnReprint.Visibility == Visibility.Visible)
                    {
                        btnReprint_Click(null, null);
                    }
                }
                else if (e.Key == Key.F4)
                {
                    if (btnCancel.Visibility == Visibility.Visible)
                    {
                        btnCancel_Click(null, null);
                    }
                }
                else if (e.Key == Key.F1)
                {
                    if (btnHelp.Visibility == Visibility.Visible)
                    {
                        btnHelp_Click(null, null);
                    }
                }
                else if (e.Key == Key.I)
                {
                    btnMin_Click(null, null);
                }
                // Cleared after any key-up while the flag is set, including the release of Ctrl
                // itself. Each Ctrl press therefore triggers at most one shortcut, and a second
                // shortcut needs Ctrl pressed again.
                IsCtrlKeyDown = false;
            }
        }


        /// <summary>
        /// Set by KeyDown when either Ctrl key goes down and read by both key handlers; it stops
        /// plain F1 and F2 from firing while Ctrl is held.
        /// </summary>
        bool IsCtrlKeyDown = false;
        bool IsAltKeyDown = false;

        /// <summary>
        /// Handles shortcuts that act on key press. F1 and F2 without Ctrl save and print; with
        /// Ctrl held they fall through here, and KeyUp turns them into Help and Reprint instead.
        /// Alt is reported in SystemKey, not Key, which is why it is tested separately.
        /// </summary>
        private void TransactionWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || (e.SystemKey == Key.RightAlt))
            {
                IsAltKeyDown = true;
            }
            if ((e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl))
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F1 && !IsCtrlKeyDown)
            {
                // The three checks are independent rather than else-if, so one F1 press calls
                // every save variant whose button is visible (save, update, import-save).
                if (btnSave.Visibility == Visibility.Visible)
                {
                    btnSave_Click(null, null);
                }
                if (btnUpdate.Visibility == Visibility.Visible)
                {
                    btnUpdate_Click(null, null);
                }
                if (btnImportSave.Visibility == Visibility.Visible)
                {
                    btnImportSave_Click(null, null);
                }
            }
            else if (e.Key == Key.F2 && !IsCtrlKeyDown)
            {
                // Print and update-print are checked the same way; when both buttons are visible,
                // both run.
                if (btnPrint.Visibility == Visibility.Visible)
                {
                    btnPrint_Click(null, null);
                }

                if (btnUpdatePrint.Visibility == Visibility.Visible)
                {
                    btnUpdatePrint_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // A CustomWindow host counts as holding this control. Any other parent is assumed
                // to be a Panel.
                int count = this.Parent is GarlaRex.ControlFactory.CustomWindow ? 1 : ((Panel)this.Parent).Children.Count;
                // No confirmation is shown and nothing closes while full-screen mode is on or when
                // the parent panel has no children.
                if (count > 0 && !LoginUserSession._WindowFullScreenOn)
                {
                    var result = msh.MessageBox(MessageType.Question, "Do You want to Close this Window", "Yes", "No");
                    if (result)
                    {
                        btnClose_Click(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// Only DisposeObject calls this, and only when the host is a CustomWindow; the method has
        /// no body.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Detaches the control from its host. In a CustomWindow the whole window closes; in a
        /// Panel only this control is removed, except while editing from a report, when it stays in
        /// the panel. ContentPanel is set to null first, so the screen content is no longer
        /// reachable through this control. The forced collection and the wait for finalizers block
        /// the UI thread until they finish.
        /// </summary>
        public void DisposeObject()
        {
            ContentPanel = null;
            if (this.Parent is GarlaRex.ControlFactory.CustomWindow)
            {
                Dispose();
                GarlaRex.ControlFactory.CustomWindow cw = this.Parent as GarlaRex.ControlFactory.CustomWindow;
                cw.Close();
            }
            else
            {
                if (!LoginUserSession.editTransactionFromReport)
                    ((Panel)this.Parent).Children.Remove(this);

            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

        }
        
        /// <summary>
        /// Minimizes the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (MinimizedClicked != null)
            {
                if (!LoginUserSession.editTransactionFromReport && !LoginUserSession._WindowFullScreenOn)
                    MinimizedClicked(this, e);
            }
        }

        /// <summary>
        /// Closes the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing is ignored while full-screen mode is on. The control is detached first, and
            // then MinimizedClicked and the event args go to WindowClosingHelper, which decides
            // what to raise on close.
            if (!LoginUserSession._WindowFullScreenOn)
            {
                DisposeObject();
                var helperClass = new WindowClosingHelper();
                helperClass.WindowClose(MinimizedClicked, e);
            }
        }
        /// <summary>
        /// Raised for minimize, after a successful save opened from a report, and passed to
        /// WindowClosingHelper on close; subscribers are outside this class.
        /// </summary>
        public event EventHandler MinimizedClicked;


        /// <summary>
        /// Saves the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Saving runs only if three checks all pass, in order: the date itself, the lock
            // period against the lock days the screen returns, and the back-dated entry check. The
            // third applies only when Tag is set; with no Tag it counts as passed. The && stops at
            // the first failing check.
            if (_iTransaction != null)
            {
                ConfigurationHelper configurationHelper = new ConfigurationHelper();
                int locakDays = 0;

                // The screen returns the transaction date and also writes the number of lock days
                // through the out parameter; the zero above is overwritten.
                DateTime selectedDate = _iTransaction.GettingTransactionDate(out locakDays);
                if (configurationHelper.DateValidation(selectedDate) && configurationHelper.DaysLockValidation(selectedDate, locakDays)
                    && (this.Tag != null ? configurationHelper.BackDatedEntriesValidation(this.Tag, selectedDate) : true))
                {
                    int result = _iTransaction.SaveTransaction();
                    // When the edit was opened from a report, a positive save result closes this
                    // control and hands control back. Zero or a negative result leaves the window
                    // open for correction.
                    if (LoginUserSession.editTransactionFromReport && result > 0)
                    {
                        DisposeObject();
                        if (MinimizedClicked != null)
                        {
                            MinimizedClicked(this, e);
                            // The report-edit flag is cleared only when a MinimizedClicked
                            // subscriber exists; with no subscriber it stays set after the control
                            // has been detached.
                            LoginUserSession.editTransactionFromReport = false;
                            if (!LoginUserSession.openParentWindow)
                            {
                                // Re-enables the main window's minimize bar and menu unless the
                                // session flag says a parent window is being reopened.
                                new MainWindowPanelHelper().GetMainWindow().MinimizeContainer.IsEnabled = true;
                                new MainWindowPanelHelper().GetMainWindow().MainMenu.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.PrintDesignTransaction();
        }

        /// <summary>
        /// Prints the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same three date checks as save. When they pass, PrintTransaction is called;
            // there is no result check and the window stays open.
            if (_iTransaction != null)
            {
                ConfigurationHelper configurationHelper = new ConfigurationHelper();
                int locakDays = 0;

                DateTime selectedDate = _iTransaction.GettingTransactionDate(out locakDays);
                if (configurationHelper.DateValidation(selectedDate) && configurationHelper.DaysLockValidation(selectedDate, locakDays)
                    && (this.Tag != null ? configurationHelper.BackDatedEntriesValidation(this.Tag, selectedDate) : true))
                {
                        _iTransaction.PrintTransaction();
                }
            }

        }

        /// <summary>
        /// Reprints the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnReprint_Click(object sender, RoutedEventArgs e)
        {
            // Reprint takes no date checks and always passes true to the screen.
            if (_iTransaction != null)
                _iTransaction.ReprintTransaction(true);
        }

        /// <summary>
        /// Configurations the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                // Configuration, Refresh and Clear all set the session refresh flag before calling
                // the screen; the constructor resets it to false when a new window opens.
                LoginUserSession.refreshClicked = true;
                _iTransaction.ConfigureTransaction();
            }
        }

        /// <summary>
        /// Refreshes the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                _iTransaction.RefreshTransaction();
            }
        }

        /// <summary>
        /// Clears the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                _iTransaction.ClearTransaction();
            }
        }

        /// <summary>
        /// Deletes the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.DeleteTransaction(true);
        }

        /// <summary>
        /// Generates the Statement Of Account Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnGenerateStatement_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.GenerateStatementOfTransaction();
        }

        /// <summary>
        /// Hovering prepares Next: the button's tooltip shows the next visible sibling's name, or
        /// the button is disabled when there is none. Nothing in this class enables it again.
        /// Hovering does nothing if Tag is missing or is not a LandevelMenuItemData.
        /// </summary>
        private void btnNext_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fname = GetNextWindowFmData(fmData);
                    if (fname.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = fname.MenuItemName;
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
        /// Mirror of btnNext_MouseEnter, using the nearest lower visible sibling.
        /// </summary>
        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fname = GetPreviousWindowData(fmData);
                    if (fname.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = fname.MenuItemName;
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
        /// Previous Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Opens the previous sibling screen; a result with MenuItemId 0 or less means no
            // sibling, and nothing happens.
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fname = GetPreviousWindowData(fmData);
                    if (fname.MenuItemId > 0)
                    {
                        GetNextWindow(fname);
                    }
                }
            }
        }

        /// <summary>
        /// This returns the nearest visible sibling with a lower id. Example: siblings 10, 12
        /// (hidden) and 15, current 15, gives 10. When there is no match it returns a fresh
        /// LandevelMenuItemData, and callers treat only MenuItemId &gt; 0 as found.
        /// </summary>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                // The parent id is passed as a string. Siblings come from the whole list under
                // that parent; the current item is dropped from the result only because the filter
                // is strictly less than its id.
                List<LandevelMenuItemData> fmListData = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmListData != null && fmListData.Count > 0)
                {
                    // Visible means MenuItemHide equals 0. Sorting descending and taking the first
                    // gives the closest lower id.
                    var result = fmListData.Where(x => x.MenuItemId < (fmData.MenuItemId) && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();
                    if (result != null && result.Count > 0)
                    {
                        return result[0];
                    }
                    
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Next Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as btnPrevious_Click, using the next higher visible sibling.
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fname = GetNextWindowFmData(fmData);
                    if (fname.MenuItemId > 0)
                    {
                        GetNextWindow(fname);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the nearest visible sibling with a higher id. Example: siblings 10, 12 (hidden)
        /// and 15, current 10, gives 15. With no match it returns a new LandevelMenuItemData, which
        /// callers see as MenuItemId not greater than 0.
        /// </summary>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmListData = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmListData != null && fmListData.Count > 0)
                {
                    var result = fmListData.Where(x => x.MenuItemId > (fmData.MenuItemId) && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();
                    if (result != null && result.Count > 0)
                    {
                        return result[0];
                    }
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Previous and Next both open their target through this method, loading the chosen screen
        /// into the main content panel by its menu id.
        /// </summary>
        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// Views the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // ViewTransaction runs first, so the session flag it may change is set before
            // ViewButtonProcess reads it.
            if (_iTransaction != null)
            {
                _iTransaction.ViewTransaction(true);
                ViewButtonProcess();
            }
        }

        /// <summary>
        /// Switches the toolbar into or out of view mode. When the view flag is set, Save, Edit,
        /// Print and Manual Voucher are hidden. Otherwise they come back according to the
        /// permission flags in Tag, and Edit, Print and Manual Voucher return only when approval is
        /// neither 1 nor 2 and IsZRA is not 1. The flag is cleared afterwards, even when Tag is
        /// missing.
        /// </summary>
        public void ViewButtonProcess()
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    if (LoginUserSession._viewTransactionClicked)
                    {
                        if (btnSave.Visibility == Visibility.Visible) btnSave.Visibility = Visibility.Hidden;
                        if (btnEdit.Visibility == Visibility.Visible) btnEdit.Visibility = Visibility.Hidden;
                        if (btnPrint.Visibility == Visibility.Visible) btnPrint.Visibility = Visibility.Hidden;
                        if (btnManualVoucher.Visibility == Visibility.Visible) btnManualVoucher.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if (fmData.CanSave == 1) btnSave.Visibility = Visibility.Visible;
                        if (!((LoginUserSession._approval == 1 || LoginUserSession._approval == 2) || LoginUserSession.IsZRA == 1))
                        {
                            if (fmData.CanEdit == 1) btnEdit.Visibility = Visibility.Visible;
                            if (fmData.CanPrint == 1) btnPrint.Visibility = Visibility.Visible;
                            if (fmData.CanEmail == 1) btnManualVoucher.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            LoginUserSession._viewTransactionClicked = false;
        }

        /// <summary>
        /// Edit Transactions the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Edit asks for confirmation through a modal CustomMessageBox; choosing No leaves both
            // the screen and the buttons unchanged.
            if (_iTransaction != null)
            {
                var result = new CustomMessageBox(MessageType.Question, "Transaction edit will take time. \n Are you sure want to edit the Transaction?", "Yes", "No");
                result.ShowDialog();
                if (result.OKClicked)
                {
                    _iTransaction.EditTransaction(true);
                    EditButtonProcess();
                }
            }
        }
        private void btnUpdatePrint_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                _iTransaction.UpdatePrintTransaction();
            }
        }

        /// <summary>
        /// Switches the toolbar into or out of edit mode. When the edit flag is set, the normal
        /// Save, Print, Manual Voucher, View and Reprint buttons are hidden and Update and Update
        /// Print are shown per CanEdit and CanPrint. This is why F1 and F2 then reach the update
        /// handlers. Otherwise the normal buttons return per their permission flags and the update
        /// buttons are hidden.
        /// </summary>
        private void EditButtonProcess()
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    if (LoginUserSession._EditTransactionClicked)
                    {
                        if (btnSave.Visibility == Visibility.Visible) btnSave.Visibility = Visibility.Hidden;
                        if (btnPrint.Visibility == Visibility.Visible) btnPrint.Visibility = Visibility.Hidden;
                        if (btnManualVoucher.Visibility == Visibility.Visible) btnManualVoucher.Visibility = Visibility.Hidden;
                        if (btnView.Visibility == Visibility.Visible) btnView.Visibility = Visibility.Hidden;
                        if (btnReprint.Visibility == Visibility.Visible) btnReprint.Visibility = Visibility.Hidden;

                        if (fmData.CanEdit == 1) btnUpdate.Visibility = Visibility.Visible;
                        if (fmData.CanPrint == 1) btnUpdatePrint.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        if (fmData.CanSave == 1) btnSave.Visibility = Visibility.Visible;
                        if (fmData.CanPrint == 1) btnPrint.Visibility = Visibility.Visible;
                        if (fmData.CanEmail == 1) btnManualVoucher.Visibility = Visibility.Visible;
                        if (fmData.CanView == 1) btnView.Visibility = Visibility.Visible;
                        if (fmData.CanReprint == 1) btnReprint.Visibility = Visibility.Visible;
                        if (btnUpdate.Visibility == Visibility.Visible) btnUpdate.Visibility = Visibility.Hidden;
                        if (btnUpdatePrint.Visibility == Visibility.Visible) btnUpdatePrint.Visibility = Visibility.Hidden;
                    }
                }
            }
            // Cleared unconditionally, so the next edit starts from the screen's own setting of
            // the flag.
            LoginUserSession._EditTransactionClicked = false;
        }

        /// <summary>
        /// Manuals the voucher Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnManualVoucher_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.ManualVoucherTransaction();
        }

        /// <summary>
        /// Helps the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    // Opens help for the current menu item; the transaction shortcut group is
                    // passed as its enum value converted to int.
                    ShortCutsKeysHelper sHelper = new ShortCutsKeysHelper();
                    sHelper.WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.Transcation));
                }
            }
        }

        /// <summary>
        /// Cancels the Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.CancelTransaction();
        }

        /// <summary>
        /// Update Button Click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Reached from the toolbar or from F1 while edit mode shows the Update button.
            if (_iTransaction != null)
                _iTransaction.UpdateTransaction();
        }

        private void btnImportSave_Click(object sender, RoutedEventArgs e)
        {
            // The import handlers use the IFImport cast, so they work even when the screen does
            // not implement IFTransaction.
            if (_iFImport != null)
                _iFImport.ImportSaveTransaction();
        }

        private void btnImportCalculation_Click(object sender, RoutedEventArgs e)
        {
            if (_iFImport != null)
                _iFImport.ImportCalculateTransaction();
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            if (_iFImport != null)
                _iFImport.ImportTransaction();
        }
    }
}
