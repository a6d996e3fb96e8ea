/*
 * A WPF user control that frames a master-data screen with a title, a toolbar and keyboard
 * shortcuts. The toolbar buttons and shortcuts pass each command (save, refresh, clear, create
 * group or master, save configuration, show inactive) to the IFMst object given to the
 * constructor. Save, minimize and close also read shared static flags on LoginUserSession, and
 * they raise MinimizedClicked so the host can react. The previous and next buttons read the
 * LandevelMenuItemData held in Tag, find the nearest visible sibling menu item by id, and ask
 * MainWindowPanelHelper to load that screen. The control removes itself from its parent, which
 * must be a Panel, when it is closed or saved from a parent window.
 */
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex.FIMasters;
using TalleTor.Constants;
using TalleTor.Helpers;
using GarlaRex.Helpers;

namespace GarlaRex.Rules
{
    /// <summary>
    /// Interaction logic for FIMasterWindowUC.xaml
    /// </summary>
    public partial class FIMasterWindowUC : UserControl, IMasterPanel, IDisposable
    {
        #region Private Members
        /// <summary>
        /// If Control Key is down or not.
        /// </summary>
        private bool IsCtrlKeyDown = false;
        /// <summary>
        /// Raised by minimize, by a successful save in the parent-window flow, and handed to
        /// WindowClosingHelper on close. The sender is this control, and the args are null when the
        /// call came from a keyboard shortcut.
        /// </summary>
        public event EventHandler MinimizedClicked;
        /// <summary>
        /// Every toolbar command is sent to this object and checks it for null first, so with a
        /// null master those buttons and shortcuts do nothing.
        /// </summary>
        FIMasters.IFMst _iMaster;


        #endregion

        #region Constructor

        /// <summary>
        /// The title is written through the TitleLabel property into lblTitle. KeyDown and KeyUp
        /// are bubbling routed events, so keys pressed in focused child controls reach these
        /// handlers unless a child marks them handled.
        /// </summary>
        public FIMasterWindowUC(String title, FIMasters.IFMst master)
        {
            InitializeComponent();
            TitleLabel.Text = title;
            _iMaster = master;
            this.KeyDown += new KeyEventHandler(MasterWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(MasterWindow_KeyUp);
            // Each new window starts with the shared refresh flag cleared; btnRefresh_Click sets
            // it back to true.
            LoginUserSession.refreshClicked = false;

            // With navigation mode None, Tab does not move focus among the controls inside this
            // container.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);

            // Hover handlers recompute the previous/next target on each entry, to set the tooltip
            // or disable the button.
            btnPrevious.MouseEnter += new MouseEventHandler(btnPrevious_MouseEnter);
            btnNext.MouseEnter += new MouseEventHandler(btnNext_MouseEnter);
        }
        #endregion

        #region Ctrl Key Press Events
        /// <summary>
        /// Event to catch the Key Up Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MasterWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Shortcuts fire on the key-up of the letter, not the key-down, and only while Ctrl is
            // actually held, as read from Keyboard.Modifiers at that moment.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Each shortcut first checks that its button is Visible, so hiding a button also
                // turns off its shortcut. The handlers are called with null sender and args.
                if (e.Key == Key.S)
                {
                    if (btnSave.Visibility == System.Windows.Visibility.Visible)
                    {
                        // Because e is null here, MinimizedClicked handlers raised from a keyboard
                        // save receive null EventArgs.
                        btnSave_Click(null, null);
                    }
                }
                else if (e.Key == Key.P)
                {
                    if (btnGroup.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnGroup_Click(null, null);
                    }
                }
                else if (e.Key == Key.N)
                {
                    if (btnMaster.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnMaster_Click(null, null);
                    }
                }
                else if (e.Key == Key.G)
                {
                    if (btnConfiguration.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnConfiguration_Click(null, null);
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
                    // Ctrl+F5 refreshes; F5 pressed without Ctrl is not handled by this control.
                    if (btnRefresh.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnRefresh_Click(null, null);
                    }
                }
                else if (e.Key == Key.T)
                {
                    if (btnShowInactiveMasters.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnShowInactiveMasters_Click(null, null);
                    }
                }
                else if (e.Key == Key.F1)
                {
                    // Ctrl+F1 opens help, while F1 pressed without Ctrl saves (see
                    // MasterWindow_KeyDown). The meaning of F1 depends on whether Ctrl is held.
                    if (btnHelp.Visibility == System.Windows.Visibility.Visible)
                    {
                        btnHelp_Click(null, null);
                    }
                }
                else if (e.Key == Key.I)
                {
                    if (btnMin.Visibility == Visibility.Visible)
                    {
                        btnMin_Click(null, null);
                    }
                }
                // This clears the flag even when the released key matched no shortcut.
                IsCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Event to catch the Key Down Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MasterWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is set when either Ctrl key goes down and cleared in MasterWindow_KeyUp;
            // the shortcut checks there read Keyboard.Modifiers instead.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F1 && (Keyboard.Modifiers & ModifierKeys.Control) == 0)
            {
                // F1 without Ctrl saves at once on key-down, while Ctrl+F1 is handled at key-up as
                // help.
                if (btnSave.Visibility == System.Windows.Visibility.Visible)
                {
                    btnSave_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // The cast requires the parent to be a Panel. The question appears only when that
                // panel has children and full-screen mode is off, so Escape does nothing in
                // full-screen mode.
                if (((Panel)this.Parent).Children.Count > 0 && !LoginUserSession._WindowFullScreenOn)
                {

                    // ShowDialog blocks until the user answers, and only OKClicked equal to true
                    // leads to the close.
                    CustomMessageBox cmbox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Question, "Do You want to Close this Window", "Yes", "No");

                    cmbox.ShowDialog();
                    if (cmbox.OKClicked == true)
                    {
                        btnClose_Click(null, null);                    
                    }
                }
            }
        }

        #endregion

        #region Toolbar Events

        /// <summary>
        /// SaveMaster returns an int, and only the value 1 counts as success in the parent-window
        /// flow. When openParentWindow is false, the window stays open whatever the result. On
        /// success in that flow, the control removes itself, raises MinimizedClicked, clears
        /// openParentWindow and re-enables the main window's menu and minimize container.
        /// </summary>
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                int result = _iMaster.SaveMaster();
                if (LoginUserSession.openParentWindow)
                {
                    if (result == 1)
                    {
                        // The control is already detached from its panel by the time
                        // MinimizedClicked handlers run.
                        DisposeObject();
                        if (MinimizedClicked != null)
                        {
                            MinimizedClicked(this, e);
                            // openParentWindow is cleared only when a handler is attached; with no
                            // subscriber it stays true, and btnMin_Click keeps refusing to
                            // minimize.
                            LoginUserSession.openParentWindow = false;

                            // While a transaction is being edited from a report, the main menu and
                            // minimize container are left in their current enabled state.
                            if(!LoginUserSession.editTransactionFromReport)
                            {
                                (new MainWindowPanelHelper()).GetMainWindow().MinimizeContainer.IsEnabled = true;
                                (new MainWindowPanelHelper()).GetMainWindow().MainMenu.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click Event of the Refresh button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                // The flag is set before calling Refresh, so any code that reads it during the
                // refresh sees true.
                LoginUserSession.refreshClicked = true;
                _iMaster.Refresh();
            }
        }

        /// <summary>
        /// Click Event for the btnConfiguration Button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.SaveConfiguration();
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.ClearAllControls();
            }
        }

        private void btnShowInactiveMasters_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.ShowInactiveMasters();
            }
        }

        private void btnGroup_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.CreateGroup();
            }
        }
        private void btnMaster_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.CreateMaster();
            }
        }

        /// <summary>
        /// Event to Fire when the Min Button is clicked .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised only when a handler exists, the parent-window flow is not active
            // and full-screen mode is off; otherwise the click has no effect.
            if (MinimizedClicked != null)
            {
                if (!LoginUserSession.openParentWindow)
                {
                    if (!LoginUserSession._WindowFullScreenOn)
                    {
                        this.MinimizedClicked(this, e);
                    }
                }
            }
        }
        /// <summary>
        /// Close button click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // In full-screen mode, closing is ignored. Otherwise the control detaches itself, then
            // passes MinimizedClicked and the args to WindowClosingHelper, which the using block
            // disposes.
            if (!LoginUserSession._WindowFullScreenOn)
            {
                DisposeObject();

                using (WindowClosingHelper wcHelper = new WindowClosingHelper())
                {
                    wcHelper.WindowClose(MinimizedClicked, e);
                }
            }
        }

        /// <summary>
        /// This is the teardown used by save and close. Setting ContentPanel to null goes through
        /// the setter's Grid cast, which lets null pass. The control is then removed from its
        /// parent Panel, so Parent must still be a Panel at this point. The forced collection and
        /// WaitForPendingFinalizers block the UI thread until pending finalizers finish.
        /// </summary>
        public void DisposeObject()
        {
            ContentPanel = null;
            ((Panel)this.Parent).Children.Remove(this);

            //Clean Up the process.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }


        #endregion

        #region IMasterPanel Interface

        /// <summary>
        /// Backing field for IsWindowMinimized. In this file it is changed only through that
        /// property, so the host is responsible for keeping it in step with the window state.
        /// </summary>
        private bool _isMinimized;
        /// <summary>
        /// Set this flag to true when the window is minimized this is helpful to restore the window.
        /// </summary>
        public bool IsWindowMinimized
        {
            get
            {
                return this._isMinimized;
            }
            set
            {
                this._isMinimized = value;
            }
        }
        /// <summary>
        /// Title textbox it has the Title of the Window.
        /// </summary>
        public TextBlock TitleLabel
        {
            get { return this.lblTitle; }
            set { lblTitle = value; }
        }
        /// <summary>
        /// Property to handle the Minimize Button Control in the Window Including all the logic to minimize it
        /// when the user presses the Minimize Button
        /// </summary>
        public Button MinimizeButton
        {
            get { return this.btnMin; }
            set { btnMin = value; }
        }

        /// <summary>
        /// Content Panel in the control where all the user controls are added.
        /// </summary>
        public Panel ContentPanel
        {
            get { return this._contentPanel; }
            // The setter casts to Grid, so assigning any other Panel type throws
            // InvalidCastException, while null is accepted.
            set { _contentPanel = (Grid)value; }
        }
        /// <summary>
        /// Help Button in Window When clicked opens a help window
        /// </summary>
        public Button HelpButton
        {
            get { return this.btnHelp; }
            set { btnHelp = value; }
        }
        /// <summary>
        /// Dispose does no work; the teardown runs in DisposeObject.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Shortcut Key Buttons Post Fix Doc 14.2.1[4.1.0]
        /// <summary>
        /// The neighbouring screen is recomputed on every hover, so the tooltip follows the current
        /// menu data in Tag. Tag must hold a LandevelMenuItemData, otherwise nothing happens.
        /// </summary>
        private void btnNext_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                TalleTor.Constants.LandevelMenuItemData fmData = this.Tag as TalleTor.Constants.LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmDataNextWindow = GetNextWindowFmData(fmData);
                    // A result whose MenuItemId is not above zero means there is no next sibling,
                    // and the button is then disabled. Nothing in this file enables it again, so
                    // it stays disabled for the life of the control.
                    if (fmDataNextWindow.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = fmDataNextWindow.MenuItemName;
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
        /// Mirrors btnNext_MouseEnter for the lower-id neighbour. It shows that item's name as the
        /// tooltip, or disables the button when none exists.
        /// </summary>
        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                TalleTor.Constants.LandevelMenuItemData fmData = this.Tag as TalleTor.Constants.LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmDataPreviousWindow = GetPreviousWindowData(fmData);
                    if (fmDataPreviousWindow.MenuItemId > 0)
                    {
                        Button btn = sender as Button;
                        btn.ToolTip = fmDataPreviousWindow.MenuItemName;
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
        /// The neighbour is looked up again on click, because the hover result is not stored; the
        /// list is fetched fresh each time.
        /// </summary>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                TalleTor.Constants.LandevelMenuItemData fmData = this.Tag as TalleTor.Constants.LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmDataPreviousWindow = GetPreviousWindowData(fmData);
                    if (fmDataPreviousWindow.MenuItemId > 0)
                    {
                        GetNextWindow(fmDataPreviousWindow);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the siblings sharing the current item's parent (the parent id is passed as a
        /// string). Of those with a lower id and MenuItemHide equal to 0, it picks the highest id.
        /// Example: current id 7, visible siblings 2, 5 and 9, hidden sibling 6 gives 5. A null or
        /// empty list, or no match, returns a new LandevelMenuItemData, which callers reject
        /// through the MenuItemId &gt; 0 test.
        /// </summary>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmDataList = new ListHelper().GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataList != null && fmDataList.Count > 0)
                {
                    List<LandevelMenuItemData> lstfmDataPrev = fmDataList.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();
                    if (lstfmDataPrev != null && lstfmDataPrev.Count > 0)
                    {
                        return lstfmDataPrev[0];
                    }
                }
            }
            // This empty item stands for "no neighbour", so callers never receive null.
            return new LandevelMenuItemData();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                TalleTor.Constants.LandevelMenuItemData fmData = this.Tag as TalleTor.Constants.LandevelMenuItemData;
                if (fmData != null)
                {
                    LandevelMenuItemData fmDataNextWindow = GetNextWindowFmData(fmData);
                    if (fmDataNextWindow.MenuItemId > 0)
                    {
                        GetNextWindow(fmDataNextWindow);
                    }

                }
            }
        }
        /// <summary>
        /// Mirror of GetPreviousWindowData: among visible siblings with a higher id, it takes the
        /// lowest id. Example: current id 7, visible siblings 2, 5 and 9 gives 9. If 9 were hidden,
        /// the result would be the empty item, and hovering would disable the next button.
        /// </summary>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmDataList = new ListHelper().GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());
                if (fmDataList != null && fmDataList.Count > 0)
                {
                    List<LandevelMenuItemData> lstfmDataNext = fmDataList.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();
                    if (lstfmDataNext != null && lstfmDataNext.Count > 0)
                    {
                        return lstfmDataNext[0];
                    }

                }
            }
            return new LandevelMenuItemData();
        }
        /// <summary>
        /// Used for both the previous and the next direction: it loads whichever menu item it is
        /// given, by id, into the main window's content panel.
        /// </summary>
        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        #endregion

        /// <summary>
        /// Help needs the LandevelMenuItemData in Tag; without it, help (and Ctrl+F1) does nothing.
        /// </summary>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                TalleTor.Constants.LandevelMenuItemData fmData = this.Tag as TalleTor.Constants.LandevelMenuItemData;
                if (fmData != null)
                {
                    // The helper gets the current menu data together with ShortCutKeys.Master
                    // converted to int.
                    new ShortCutsKeysHelper().WindowHelper(fmData, Convert.ToInt32(ShortCutKeys.Master));
                }
            }
        }

       
    }
}
