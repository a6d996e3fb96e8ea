/*
 * A header bar for a transaction screen whose buttons pass each action to the ITransactionNew
 * given to the constructor and switch which of the save, print and update buttons are shown based
 * on the int results. Keyboard shortcuts share the IsCtrlKeyDown flag: Ctrl plus a key runs on
 * key-up, while F1, F2 without Ctrl, and Escape run on key-down, and each shortcut that names a
 * button first checks that the button is visible. The previous and next buttons move among menu
 * items that share the current item's parent id, skipping hidden ones, and open the chosen item
 * through MainWindowPanelHelper. Closing, minimizing and saving depend on static LoginUserSession
 * flags and on whether the parent is a CustomWindow or a Panel.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionWindowNewUC.xaml
    /// </summary>
    public partial class TransactionWindowNewUC : UserControl, ITransactionPanelNew, IDisposable
    {
        #region " Public And Private Fields "
        /// <summary>
        /// Target of every save, edit, print, view, refresh, clear, delete and update handler; each
        /// of those handlers checks it for null first, so a null transaction makes those buttons do
        /// nothing.
        /// </summary>
        public ITransactionNew _iTransaction;
        ListHelper lh = new ListHelper();
        MSGHelper msh;
        public event EventHandler MinimizedClicked;
        /// <summary>
        /// Set when either Ctrl key goes down and cleared after the next key-up of any key, so one
        /// Ctrl press allows a single shortcut. For example, Ctrl down, then S down and up, saves
        /// and clears the flag, and releasing Ctrl then finds it already false.
        /// </summary>
        private bool IsCtrlKeyDown = false;
        #endregion

        #region " Public Properties "
        public TransactionWindowNewUC(string title, ITransactionNew trans)
        {
            InitializeComponent();
            TitleLabel.Text = title;
            _iTransaction = trans;
            KeyDown += TransactionWindow_KeyDown;
            KeyUp += TransactionWindow_KeyUp;
            // These static flags are shared across the session, so each new window starts with
            // both set to false.
            LoginUserSession.refreshClicked = false;
            LoginUserSession.openParentWindow = false;
            // The hover handlers compute the neighbouring menu item on every mouse enter, so the
            // tooltip reflects the current menu list.
            btnPrevious.MouseEnter += new System.Windows.Input.MouseEventHandler(btnPrevious_MouseEnter);
            btnNext.MouseEnter += btnNext_MouseEnter;
        }
        void TransactionWindow_KeyUp(object sender, KeyEventArgs e)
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
                else if (e.Key == Key.F6)
                {
                    if (btnGenerateStatement.Visibility == Visibility.Visible)
                    {
                        btnGenerateStatement_Click(null, null);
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
                // Also reached when Ctrl itself or an unmapped key is released, which drops the
                // flag without running any action.
                IsCtrlKeyDown = false;
            }
        }
        /// <summary>
        /// F1 and F2 act here only while Ctrl is not held; with Ctrl held, those keys wait for
        /// key-up, where they mean help and reprint instead of save and print. Escape acts whether
        /// or not Ctrl is down.
        /// </summary>
        void TransactionWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            if (e.Key == Key.F1 && IsCtrlKeyDown == false)
            {
                if (btnSave.Visibility == Visibility.Visible)
                {
                    btnSave_Click(null, null);
                }
            }
            else if (e.Key == Key.F2 && IsCtrlKeyDown == false)
            {
                if (btnPrint.Visibility == Visibility.Visible)
                {
                    btnPrint_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape asks before closing when the control sits in a CustomWindow or inside a
                // Panel with children, and full-screen mode is off.
                if ((this.Parent is CustomWindow || (this.Parent is Panel && (this.Parent as Panel).Children.Count > 0)) && !LoginUserSession._WindowFullScreenOn)
                {
                    // When the parent matches neither case, or full screen is on, Escape does
                    // nothing.
                    if (msh.MessageBox(MessageType.Question, "Do You want to Close this Window", "Yes", "No"))
                    {
                        btnClose_Click(null, null);
                    }
                }
            }
        }
        public TextBlock TitleLabel { get { return this.lbTitle; } set { this.lbTitle = value; } }
        public Button MinimizeButton { get { return this.btnMin; } set { this.btnMin = value; } }
        public Button HelpButton { get { return this.btnHelp; } set { this.btnHelp = value; } }
        /// <summary>
        /// The setter casts with "as Grid", so assigning any panel that is not a Grid stores null.
        /// </summary>
        public Panel ContentPanel { get { return this._contentPanel; } set { this._contentPanel = value as Grid; } }
        public bool IsWindowMinimized { get; set; }
        #endregion

        #region ' IDisposable Support '
        public void Dispose()
        {
        }
        #endregion

        #region " Public Methods "
        /// <summary>
        /// Clears the content panel first. A CustomWindow parent is then closed, while a Panel
        /// parent has this control removed unless the edit-from-report flag is set. In the report
        /// case the control stays in its panel.
        /// </summary>
        public void DisposeObject()
        {
            ContentPanel = null;
            if (this.Parent is CustomWindow)
            {
                Dispose();
                var wnd = this.Parent as CustomWindow;
                wnd.Close();
            }
            else
            {
                if (LoginUserSession.editTransactionFromReport == false)
                    (this.Parent as Panel).Children.Remove(this);
            }
            // Forces a full collection and blocks until pending finalizers have run before
            // returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion

        #region " Private Methods "
        #endregion

        #region " Event Handlers"
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (MinimizedClicked != null)
            {
                // Minimizing is ignored while editing from a report or in full screen, even when
                // handlers are attached.
                if (LoginUserSession.editTransactionFromReport == false && LoginUserSession._WindowFullScreenOn == false)
                    MinimizedClicked(this, e);
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserSession._WindowFullScreenOn == false)
            {
                // DisposeObject runs before WindowClosingHelper, so the window is already detached
                // or closed when WindowClose receives MinimizedClicked (possibly null) and e (null
                // when reached through Escape).
                DisposeObject();
                using (WindowClosingHelper closing = new WindowClosingHelper())
                {
                    closing.WindowClose(MinimizedClicked, e);
                }
            }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                int result = _iTransaction.SaveTransaction();
                // The result matters only in edit-from-report mode, where any value above 0 counts
                // as success; 0 or a negative value leaves the window open.
                if (LoginUserSession.editTransactionFromReport && result > 0)
                {
                    // This runs while editTransactionFromReport is still true, so a Panel parent
                    // keeps this control. The flag is reset further down only when
                    // MinimizedClicked has handlers; with none, it stays true.
                    DisposeObject();
                    if (MinimizedClicked != null)
                    {
                        MinimizedClicked(this, e);
                        LoginUserSession.editTransactionFromReport = false;
                        if (!LoginUserSession.openParentWindow)
                        {
                            // The main window's MinimizeContainer and MainMenu are re-enabled only
                            // when openParentWindow is false.
                            new MainWindowPanelHelper().GetMainWindow().MinimizeContainer.IsEnabled = true;
                            new MainWindowPanelHelper().GetMainWindow().MainMenu.IsEnabled = true;
                        }
                    }
                }
            }
        }
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                int res = _iTransaction.EditTransaction();
                // Only a return of exactly 1 switches to update mode; any other value, including 0
                // or negative, restores save mode.
                if (res == 1)
                {
                    EnableUpdatePanel();
                }
                else
                {
                    EnableSavePanel();
                }
            }
        }
        /// <summary>
        /// Save, Print and ManualVoucher are hidden and Update and UpdatePrint shown;
        /// EnableSavePanel is the exact reverse over the same five buttons. Hidden elements keep
        /// their layout space, and the visibility checks in the key handlers make Ctrl+S, F1, F2
        /// and Ctrl+P do nothing while in update mode.
        /// </summary>
        private void EnableUpdatePanel()
        {
            btnSave.Visibility = System.Windows.Visibility.Hidden;
            btnPrint.Visibility = System.Windows.Visibility.Hidden;
            btnManualVoucher.Visibility = System.Windows.Visibility.Hidden;
            btnUpdate.Visibility = System.Windows.Visibility.Visible;
            btnUpdatePrint.Visibility = System.Windows.Visibility.Visible;
        }
        private void EnableSavePanel()
        {
            btnSave.Visibility = System.Windows.Visibility.Visible;
            btnPrint.Visibility = System.Windows.Visibility.Visible;
            btnManualVoucher.Visibility = System.Windows.Visibility.Visible;
            btnUpdate.Visibility = System.Windows.Visibility.Hidden;
            btnUpdatePrint.Visibility = System.Windows.Visibility.Hidden;
        }
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.PrintDesignTransaction();
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.PrintTransaction();
        }
        private void btnReprint_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.ReprintTransaction();
        }
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                // The flag is already true while ConfigureTransaction runs, so that code can read
                // it; the button layout is not changed.
                LoginUserSession.refreshClicked = true;
                _iTransaction.ConfigureTransaction();
            }
        }
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                _iTransaction.RefreshTransaction();
                // Refresh always returns to save mode, whatever state it was in, while Clear below
                // does so only when ClearTransaction returns 1.
                EnableSavePanel();
            }
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                LoginUserSession.refreshClicked = true;
                int result = _iTransaction.ClearTransaction();
                if (result == 1)
                {
                    EnableSavePanel();
                }
            }
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.DeleteTransaction();
        }
        private void btnGenerateStatement_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.GenerateStatementOfTransaction();
        }
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Needs a LandevelMenuItemData in Tag; a null or different Tag leaves the button
        /// unchanged. With a next item the tooltip shows its name, otherwise the button is
        /// disabled.
        /// </summary>
        private void btnNext_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmNextData = this.GetNextWindowFmData(fmData);
                    // An empty LandevelMenuItemData is the "none" marker, tested through
                    // MenuItemId > 0.
                    if (fmNextData.MenuItemId > 0)
                    {
                        System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                        btn.ToolTip = fmNextData.MenuItemName;
                    }
                    else
                    {
                        System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                        btn.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same as btnNext_MouseEnter but uses GetPreviousWindowData to find the nearest lower
        /// visible id.
        /// </summary>
        private void btnPrevious_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmPreviousData = this.GetPreviousWindowData(fmData);
                    if (fmPreviousData.MenuItemId > 0)
                    {
                        System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                        btn.ToolTip = fmPreviousData.MenuItemName;
                    }
                    else
                    {
                        System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                        btn.IsEnabled = false;
                    }
                }
            }
        }

        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmPreviousData = this.GetPreviousWindowData(fmData);
                    if (fmPreviousData.MenuItemId > 0)
                    {
                        // GetNextWindow opens whatever item it receives, here the previous one.
                        GetNextWindow(fmPreviousData);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the items with the same parent id (passed as a string), keeps visible items
        /// (MenuItemHide equal to 0) whose id is lower than the current id, and returns the highest
        /// of them. Example: current id 12 and siblings 5, 9, 10 (hidden) and 15 give candidates 5
        /// and 9, so 9 is returned. A null input, an empty or null list, or no candidate returns a
        /// new, empty item.
        /// </summary>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> landevelData = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (landevelData != null && landevelData.Count > 0)
                {
                    List<LandevelMenuItemData> landevelNewData = landevelData.Where(x => (x.MenuItemId < fmData.MenuItemId && (x.MenuItemHide.Equals(0))))
                                                                    .OrderByDescending(x => x.MenuItemId).ToList();
                    if (landevelNewData != null && landevelNewData.Count > 0)
                    {
                        return landevelNewData[0] as LandevelMenuItemData;
                    }
                }
            }
            return new LandevelMenuItemData();
        }
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmNextData = this.GetNextWindowFmData(fmData);
                    if (fmNextData.MenuItemId > 0)
                    {
                        GetNextWindow(fmNextData);
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of GetPreviousWindowData: keeps visible siblings with a higher id, sorted in
        /// ascending order, and takes the first. With current id 12 and siblings 9 and 15, it
        /// returns 15; if 15 were hidden, it would return the empty item.
        /// </summary>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> landevelData = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (landevelData != null && landevelData.Count > 0)
                {
                    List<LandevelMenuItemData> landevelNewData = landevelData.Where(x => (x.MenuItemId > fmData.MenuItemId && (x.MenuItemHide.Equals(0))))
                                                                    .OrderBy(x => x.MenuItemId).ToList();
                    if (landevelNewData != null && landevelNewData.Count > 0)
                    {
                        return landevelNewData[0] as LandevelMenuItemData;
                    }
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Opens the item by its MenuItemId through a new MainWindowPanelHelper instance.
        /// </summary>
        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                MainWindowPanelHelper mainHelper = new MainWindowPanelHelper();
                mainHelper.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
            {
                _iTransaction.ViewTransaction();
                // Runs after ViewTransaction returns, so the value ViewTransaction leaves in
                // _viewTransactionClicked decides the button layout.
                ViewClickProcess();
            }
        }
        /// <summary>
        /// When the flag is set, hides all six save, edit, print and update buttons for read-only
        /// viewing. Otherwise it shows Save, Edit, Print and ManualVoucher but leaves Update and
        /// UpdatePrint as they were.
        /// </summary>
        public void ViewClickProcess()
        {
            if (LoginUserSession._viewTransactionClicked)
            {
                btnSave.Visibility = System.Windows.Visibility.Hidden;
                btnEdit.Visibility = System.Windows.Visibility.Hidden;
                btnPrint.Visibility = System.Windows.Visibility.Hidden;
                btnUpdate.Visibility = System.Windows.Visibility.Hidden;
                btnUpdatePrint.Visibility = System.Windows.Visibility.Hidden;
                btnManualVoucher.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                btnSave.Visibility = System.Windows.Visibility.Visible;
                btnEdit.Visibility = System.Windows.Visibility.Visible;
                btnPrint.Visibility = System.Windows.Visibility.Visible;
                btnManualVoucher.Visibility = System.Windows.Visibility.Visible;
            }
            // The flag is reset on every call, so it affects only the next ViewClickProcess; a
            // later call without it set shows the save buttons again.
            LoginUserSession._viewTransactionClicked = false;
        }
        private void btnManualVoucher_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.ManualVoucherTransaction();
        }
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            // Help needs a LandevelMenuItemData in Tag; without one the button does nothing. The
            // item is passed with the TranscationNew shortcut value converted to int.
            if (this.Tag != null)
            {
                LandevelMenuItemData fmData = this.Tag as LandevelMenuItemData;
                if (fmData != null)
                {
                    ShortCutsKeysHelper helper = new ShortCutsKeysHelper();
                    helper.WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.TranscationNew));
                }
            }
        }
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.UpdateTransaction();
        }
        private void btnUpdatePrint_Click(object sender, RoutedEventArgs e)
        {
            if (_iTransaction != null)
                _iTransaction.UpdatePrintTransaction();
        }
        #endregion
    }
}
