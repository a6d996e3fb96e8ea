using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for ImportWindow.xaml
    /// </summary>
    public partial class ImportWindow : UserControl, IMasterPanel, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Provider behind every toolbar action; each handler checks it for null, so a frame built
        /// with null shows its buttons but they do nothing.
        /// </summary>
        IImport _iImport;

        MSGHelper msh;

        /// <summary>
        /// Set by a Ctrl key-down and cleared after the next key-up while set, so a Ctrl shortcut
        /// fires on the release of the letter key, not on its press.
        /// </summary>
        bool IsCtrlKeyDown = false;
        #endregion Private Fields

        #region Constructor
        /// <summary>
        /// The import window.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="import">The Import.</param>
        public ImportWindow(string title, IImport import)
        {
            //Initialize other objects
            InitializeComponent();

            msh = new MSGHelper();

            //Set Title
            this.TitleLabel.Text = title;

            //The provider Object for performing the actions
            this._iImport = import;

            this.KeyDown += new KeyEventHandler(ImportWindow_KeyDown);

            this.KeyUp += new KeyEventHandler(ImportWindow_KeyUp);

            //Dont tab navigation key
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        private void ImportWindow_KeyUp(object sender, KeyEventArgs e)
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
                else if (e.Key == Key.L)
                {
                    if (btnClear.Visibility == Visibility.Visible)
                    {
                        this.btnClear_Click(null, null);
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

                // Cleared on any key-up while set, even one with no shortcut, so a second shortcut
                // needs Ctrl pressed again.
                IsCtrlKeyDown = false;
            }
        }

        /// <summary>
        /// Handles only the press. F1 without Ctrl saves, and the help shortcut is Ctrl+F1 on
        /// key-up. Escape asks before closing.
        /// </summary>
        private void ImportWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            else if (e.Key == Key.F1 && !IsCtrlKeyDown)
            {
                // Plain F1 saves only when the Save button is visible.
                if (btnSave.Visibility == Visibility.Visible)
                {
                    this.btnSave_Click(null, null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                // In full-screen mode Escape does nothing, as Close and Minimise also refuse to
                // act then.
                if (!LoginUserSession._WindowFullScreenOn)
                {
                    // Escape closes only while Save is visible, so hiding Save also turns off
                    // Escape-to-close.
                    if (btnSave.Visibility == Visibility.Visible)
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
        #endregion Constructor

        #region Event
        /// <summary>
        /// Occurs when a message requests this control window to be minimized.
        /// </summary>
        public event EventHandler MinimizedClicked;
        #endregion

        #region Methods

        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The handlers are also called directly with null sender and args from the key
            // handlers, so they must not rely on either.
            if (_iImport != null)
            {
                _iImport.SaveMaster();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnBrowse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.Browse();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnValidate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.ValidateMaster();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSampleFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnSampleFile_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.GenerateSampleFile();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnConfiguration control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.ConfigureImport();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.ClearAllControls();
            }
        }

        /// <summary>
        /// Handles the Click event of the minimizeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // Minimising is off in full screen and when no one has subscribed to MinimizedClicked.
            if (MinimizedClicked != null && !LoginUserSession._WindowFullScreenOn)
            {
                MinimizedClicked(this, e);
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
                // The frame is detached from its parent first, then the closing helper runs. Its
                // parent must be a Panel, or the cast throws.
                DisposeObject();
                using (WindowClosingHelper wch = new WindowClosingHelper()) { wch.WindowClose(); }
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        private void DisposeObject()
        {
            // Clearing ContentPanel drops this control's reference to the hosted screen before the
            // forced collection below.
            this.ContentPanel = null;
            ((Panel)this.Parent).Children.Remove(this);

            // Forces a full collection and waits for finalizers, which blocks the UI thread until
            // they finish.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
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
        /// Gets or sets the Help button.
        /// </summary>
        /// <value>
        /// The Help button.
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
        #endregion Properties

        /// <summary>
        /// Releases resources held by this instance.
        /// </summary>
        public void Dispose()
        {
        }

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
                // Help works only when the host has put a LandevelMenuItemData in Tag; anything
                // else in Tag is ignored.
                LandevelMenuItemData fd = this.Tag as LandevelMenuItemData;
                if (fd != null)
                {
                    ShortCutsKeysHelper skh = new ShortCutsKeysHelper();
                    // The Importing shortcut category picks the help context for import screens,
                    // as Master does in MasterWindow.
                    skh.WindowHelper(fd, Convert.ToInt32(ShortCutKeys.Importing));
                }
            }
        }
        #endregion Help Button
    }
}
