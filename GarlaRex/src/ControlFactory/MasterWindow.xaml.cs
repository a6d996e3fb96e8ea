using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.Helpers;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for MasterWindow.xaml
    /// </summary>
    public partial class MasterWindow : UserControl, IMasterPanel, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Provider behind every toolbar action; its MasterTypeId also decides which buttons are
        /// hidden in the constructor.
        /// </summary>
        IMaster _iMaster;


        ListHelper lh;
        MSGHelper msh;

        /// <summary>
        /// Set by a Ctrl key-down and cleared after the next key-up while set, so shortcuts fire on
        /// the release of the letter key.
        /// </summary>
        bool IsCtrlKeyDown = false;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// The master window.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="master">The master.</param>
        public MasterWindow(string title, IMaster master)
        {
            //Initialize other objects
            InitializeComponent();

            lh = new ListHelper();
            msh = new MSGHelper();

            //Set Title
            this.TitleLabel.Text = title;

            //The provider Object for performing the actions
            this._iMaster = master;

            this.KeyDown += new KeyEventHandler(MasterWindow_KeyDown);

            this.KeyUp += new KeyEventHandler(MasterWindow_KeyUp);

            // Each new master frame starts with the shared refresh flag off; only btnRefresh_Click
            // turns it on.
            LoginUserSession.refreshClicked = false;

            //Dont tab navigation key
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);

            // The Previous and Next tooltips and enabled state are worked out on hover, since
            // neighbours come from the menu list at that time.
            this.btnPrevious.MouseEnter += new System.Windows.Input.MouseEventHandler(btnPrevious_MouseEnter);
            this.btnNext.MouseEnter += new System.Windows.Input.MouseEventHandler(btnNext_MouseEnter);


            //Hide Buttons For Specific Forms
            HideButtonsForParticularMasters();
        }
        #endregion Constructors

        #region Methods

        #region Event

        /// <summary>
        /// Occurs when a message requests this control window to be minimized.
        /// </summary>
        public event EventHandler MinimizedClicked;

        #endregion Event

        private void MasterWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.IsCtrlKeyDown)
            {
                if (e.Key == Key.S)
                {
                    if (btnSave.Visibility == Visibility.Visible)
                    {
                        this.btnSave_Click(null, null);
                    }
                }
                else if (e.Key == Key.P)
                {
                    if (btnGroup.Visibility == Visibility.Visible)
                    {
                        this.btnGroup_Click(null, null);
                    }
                }
                else if (e.Key == Key.N)
                {
                    if (btnMaster.Visibility == Visibility.Visible)
                    {
                        this.btnMaster_Click(null, null);
                    }
                }
                else if (e.Key == Key.G)
                {
                    if (btnConfiguration.Visibility == Visibility.Visible)
                    {
                        this.btnConfiguration_Click(null, null);
                    }
                }
                else if (e.Key == Key.L)
                {
                    if (btnClear.Visibility == Visibility.Visible)
                    {
                        this.btnClear_Click(null, null);
                    }
                }
                else if (e.Key == Key.F5)
                {
                    if (btnRefresh.Visibility == Visibility.Visible)
                    {
                        this.btnRefresh_Click(null, null);
                    }
                }
                else if (e.Key == Key.T)
                {
                    if (btnShowInactiveMasters.Visibility == Visibility.Visible)
                    {
                        this.btnShowInactiveMasters_Click(null, null);
                    }
                }
                else if (e.Key == Key.F1)
                {
                    if (btnHelp.Visibility == Visibility.Visible)
                    {
                        this.btnHelp_Click(null, null);
                    }
                }
                else if (e.Key == Key.I)
                {
                    if (btnMin.Visibility == Visibility.Visible)
                    {
                        this.btnMin_Click(null, null);
                    }
                }

                // Cleared after any key-up while set, matched or not, so each shortcut needs a
                // fresh Ctrl press.
                IsCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// F1 without Ctrl saves. Escape asks before closing, unless in full screen.
        /// </summary>
        void MasterWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F1 && !IsCtrlKeyDown)
            {
                if (btnSave.Visibility == Visibility.Visible)
                {
                    this.btnSave_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Casts Parent to Panel, so this throws if the frame is not hosted in a Panel.
                if (((Panel)this.Parent).Children.Count > 0)
                {
                    if (!LoginUserSession._WindowFullScreenOn)
                    {
                        bool res = msh.MessageBox(MessageType.Query, "Do You want to Close this Window", "Yes", "No");
                        if (res)
                        {
                            btnClose_Click(null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disables all the buttons for particular masters.
        /// </summary>
        public void HideButtonsForParticularMasters()
        {
            //Check for status master the hide show inactive masters, group and master buttons
            if (_iMaster != null && _iMaster.MasterTypeId == Convert.ToInt32(MstTypeId.Status))
            {
                // Status masters have no inactive records, groups or create-master, so these
                // buttons and their Ctrl+T, Ctrl+P and Ctrl+N keys are hidden.
                btnShowInactiveMasters.Visibility = System.Windows.Visibility.Collapsed;
                btnGroup.Visibility = System.Windows.Visibility.Collapsed;
                btnMaster.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                // A result of 1 is taken as success. Only then is the report-opened screen closed
                // and the main window unlocked.
                int result = _iMaster.SaveMaster();

                //Close Parent window if came from report
                if (LoginUserSession.openParentWindow && result == 1)
                {
                    // When the screen was opened from a report and the save succeeds, the frame is
                    // removed first and then MinimizedClicked is raised to hand control back.
                    DisposeObject();
                    if (MinimizedClicked != null)
                    {
                        MinimizedClicked(this, e);
                        // This is reset only when a listener exists, so with no subscriber the
                        // shared flag stays set.
                        LoginUserSession.openParentWindow = false;
                        // After an edit from a report, the menu and minimise area stay disabled
                        // here and are left for other code to enable.
                        if (!LoginUserSession.editTransactionFromReport)
                        {
                            new MainWindowPanelHelper().GetMainWindow().MinimizeContainer.IsEnabled = true;
                            new MainWindowPanelHelper().GetMainWindow().MainMenu.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                // This is set before Refresh so the provider can tell a user refresh from its
                // first load; each new frame clears it.
                LoginUserSession.refreshClicked = true;

                _iMaster.Refresh();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnConfiguration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.SaveConfiguration();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.ClearAllControls();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnShowInactiveMasters control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnShowInactiveMasters_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.ShowInactiveMasters();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnGroup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnGroup_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.CreateGroup();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnMaster control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnMaster_Click(object sender, RoutedEventArgs e)
        {
            if (_iMaster != null)
            {
                _iMaster.CreateMaster();
            }
        }

        /// <summary>
        /// Handles the Click event of the minimizeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (MinimizedClicked != null)
            {
                // Minimise is blocked while a report-opened screen is active, so the user must
                // save or close it.
                if (!LoginUserSession.openParentWindow && !LoginUserSession._WindowFullScreenOn)
                {
                    MinimizedClicked(this, e);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (!LoginUserSession._WindowFullScreenOn)
            {
                // Removes the frame from its parent before the closing helper runs, which receives
                // MinimizedClicked so it can notify the host.
                DisposeObject();
                using (WindowClosingHelper wch = new WindowClosingHelper()) { wch.WindowClose(MinimizedClicked, e); }
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void DisposeObject()
        {
            // Clearing ContentPanel drops this control's reference to the hosted screen. The
            // parent must be a Panel, or the cast below throws.
            this.ContentPanel = null;
            ((Panel)this.Parent).Children.Remove(this);

            // Forces a full collection and waits for finalizers, which blocks the UI thread until
            // they finish.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #endregion Event Handlers
        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public TextBlock TitleLabel
        {
            get { return this.lblTitle; }
            set { this.lblTitle = value; }
        }

        /// <summary>
        /// Gets or sets the minimize button.
        /// </summary>
        /// <value>
        /// The minimize button.
        /// </value>
        public Button MinimizeButton
        {
            get { return btnMin; }
            set { btnMin = value; }
        }

        /// <summary>
        /// Gets or sets the content panel.
        /// </summary>
        /// <value>
        /// The content panel.
        /// </value>
        public Panel ContentPanel
        {
            get { return this._contentPanel; }
            // The cast means only a Grid or null may be assigned; any other Panel throws
            // InvalidCastException.
            set { this._contentPanel = (System.Windows.Controls.Grid)value; }
        }

        /// <summary>
        /// Gets or sets the help button.
        /// </summary>
        /// <value>
        /// The help button.
        /// </value>
        public Button HelpButton
        {
            get { return btnHelp; }
            set { btnHelp = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is window minimized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is window minimized; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindowMinimized { get; set; }

        #endregion Properties

        /// <summary>
        /// Releases resources held by this instance.
        /// </summary>
        public void Dispose()
        {
        }

        #region Content Navigation

        /// <summary>
        /// Handles the MouseEnter event of the btnNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void btnNext_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    LandevelMenuItemData nextFMData = GetNextWindowFmData(fd);
                    // A MenuItemId of 0 means there is no neighbour, since the lookup returns a
                    // default item. The button is then disabled and is never enabled again here.
                    if (nextFMData.MenuItemId > 0)
                    {
                        // The sender is always btnNext through the handler wired in the
                        // constructor, so the cast holds.
                        Button mybtn = sender as Button;
                        mybtn.ToolTip = nextFMData.MenuItemName;
                    }
                    else
                    {
                        Button mybtn = sender as Button;
                        mybtn.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the btnPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void btnPrevious_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    LandevelMenuItemData nextFMData = GetPreviousWindowData(fd);
                    // With no previous visible sibling the button is disabled for the life of the
                    // frame.
                    if (nextFMData.MenuItemId > 0)
                    {
                        Button mybtn = sender as Button;
                        mybtn.ToolTip = nextFMData.MenuItemName;
                    }
                    else
                    {
                        Button mybtn = sender as Button;
                        mybtn.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    LandevelMenuItemData preFMData = GetPreviousWindowData(fd);
                    if (preFMData.MenuItemId > 0)
                    {
                        GetNextWindow(preFMData);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the previous window fm data.
        /// </summary>
        /// <param name="fmData">The fm data.</param>
        /// <returns></returns>
        private LandevelMenuItemData GetPreviousWindowData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                // Siblings are the menu items sharing this item's parent id; the lookup takes the
                // id as a string.
                List<LandevelMenuItemData> fmList = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());

                if (fmList != null && fmList.Count > 0)
                {
                    // The previous screen is the visible sibling with the largest id below the
                    // current one. For example, from id 7 with visible siblings 3, 5 and 9, it
                    // picks 5.
                    List<LandevelMenuItemData> fmList1 = fmList.Where(x => x.MenuItemId < fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderByDescending(x => x.MenuItemId).ToList();

                    if (fmList1 != null && fmList1.Count > 0)
                    {
                        return fmList1[0];
                    }
                }
            }
            // Returns a default item instead of null, so callers can test MenuItemId > 0 without a
            // null check.
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Handles the Click event of the btnNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.Tag != null)
            {
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    LandevelMenuItemData nextFMData = GetNextWindowFmData(fd);
                    if (nextFMData.MenuItemId > 0)
                    {
                        GetNextWindow(nextFMData);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the next window fm data.
        /// </summary>
        /// <param name="fmData">The fm data.</param>
        /// <returns></returns>
        private LandevelMenuItemData GetNextWindowFmData(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                List<LandevelMenuItemData> fmList = lh.GetLandevelMenuItemDataListByGivenParentId(fmData.MenuItemParentId.ToString());

                if (fmList != null && fmList.Count > 0)
                {
                    // The next screen is the visible sibling with the smallest id above the
                    // current one. For example, from id 7 with visible siblings 3, 9 and 12, it
                    // picks 9. MenuItemHide of 0 means visible.
                    List<LandevelMenuItemData> fmList1 = fmList.Where(x => x.MenuItemId > fmData.MenuItemId && x.MenuItemHide.Equals(0)).OrderBy(x => x.MenuItemId).ToList();

                    if (fmList1 != null && fmList1.Count > 0)
                    {
                        return fmList1[0];
                    }
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Gets the next window.
        /// </summary>
        /// <param name="fmData">The fm data.</param>
        private void GetNextWindow(LandevelMenuItemData fmData)
        {
            if (fmData != null)
            {
                // Loads the target screen by its menu id through the main window helper; this
                // frame does not close itself here.
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
        #endregion Content Navigation

        #region Help Button

        /// <summary>
        /// Handles the Click event of the btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //Display Help File via ShortCut Keys Helper
            if (this.Tag != null)
            {
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    ShortCutsKeysHelper skh = new ShortCutsKeysHelper();
                    // The Master shortcut category picks the help context for master screens.
                    skh.WindowHelper(fd, Convert.ToInt32(ShortCutKeys.Master));
                }
            }
        }
        #endregion Help Button
    }
}
