/*
 * Hosts the main panel inside a supplied window. Construction applies brushes and a middle grid
 * taken from a style resource file. Ctrl and Escape key presses toggle a full-screen layout, and
 * the on/off flag for it lives in the shared LoginUserSession. A background check reads server
 * data and writes it back through AuthorizationHelper; if that write returns "0", an error is
 * shown and the main window is closed on the UI thread. The window buttons minimize the window,
 * toggle a manual maximize that remembers the previous position, or run a close sequence that may
 * confirm, offer a backup and write a log entry before shutdown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.DashBoard;
using TalleTor.Constants;
using System.Security.Cryptography;
using System.Xml.Linq;
using TalleTor.Rules;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System;
using TalleTor.LandevelEnums;
using GarlaRex.Settings;
using GarlaRex.ControlFactory;
using TalleTor;
using ValdaVio;
using System.Windows.Media.Animation;
using System.Windows.Media;
using BribeVo;

namespace GarlaRex
{
    /// <summary>
    /// Interaction logic for MainWindowPanel.xaml
    /// </summary>
    public partial class MainWindowPanel : UserControl
    {
        /// <summary>
        /// Window that hosts this panel; every resize, state change and close goes through it, and
        /// minimize and close do nothing while it is null.
        /// </summary>
        private Window _mainWindow;
        /// <summary>
        /// Created in MainWindowWithStyle, so both constructors must run the style setup before any
        /// message box can be shown.
        /// </summary>
        private MSGHelper msbh;
        public List<LandevelMenuItem> _landevelMenuItemList = null;
        public List<LandevelMenuItem> _OtherMenuItemList = null;

        private void MainWindowStyleSetting()
        {
            MainWindowWithStyle();
        }

        private void MainWindowWithStyle()
        {
            MainWindowStylesHelper mwsh = new MainWindowStylesHelper();
            msbh = new MSGHelper();

            // The dictionary indexer yields null for a missing key; a null middle grid makes
            // Children.Add throw, and an entry of the wrong type makes its cast throw.
            ResourceDictionary colorResources = mwsh.GetGridPathStyleFromResourcesUsingFileName("MainWindowStyles.xaml");
            TopPanel.Background = (Brush)colorResources["TopPanelStyle"];
            MiddlePanel.Children.Add((Grid)colorResources["MiddlePanelStyle"]);
            BottomPanel.Background = (Brush)colorResources["BottomPanelStyle"];
            Brdr_bluebg.Background = (Brush)colorResources["MainWinBlueLineStyle"];
        }

        /// <summary>
        /// Tracks only the manual maximize done by btnMax_Click, not the window's own WindowState.
        /// </summary>
        public bool IsMaximized = false;
        /// <summary>
        /// Saved by btnMax_Click when maximizing and put back on restore; _left receives the
        /// window's Left and _right receives its Top.
        /// </summary>
        private double _left = 0;
        private double _right = 0;
        /// <summary>
        /// Set in KeyDown and cleared in KeyUp after any key release while it is set, so Ctrl+Add
        /// works only when Add is the first key released after Ctrl goes down.
        /// </summary>
        private bool IsCtrlKeyDown = false;
        private bool IsAltKeyDown = false;
        public string _sysCode = string.Empty;
        
        /// <summary>
        /// Style setup runs right after InitializeComponent because it needs the named XAML panels
        /// and creates msbh; the dashboard stays hidden until SetQuickMenuConfiguration shows it.
        /// </summary>
        public MainWindowPanel(Window mainWin, string sysCode, bool isSyn)
        {
            InitializeComponent();
            MainWindowStyleSetting();
            _mainWindow = mainWin;
            _sysCode = sysCode;

            this.DashBoardPanel.Visibility = Visibility.Hidden;
            // The key handlers are hooked only in this constructor, not in the three-string
            // overload.
            this.KeyDown += MainWindowPanel_KeyDown;
            this.KeyUp += MainWindowPanel_KeyUp;
        }

        private void MainWindowPanel_KeyUp(object sender, KeyEventArgs e)
        {
            // Example: hold Ctrl, then press and release Add; the KeyUp for Add sees the flag set
            // and toggles full screen. Releasing Ctrl first clears the flag, and Add then does
            // nothing.
            if(IsCtrlKeyDown)
            {
                if (e.Key == Key.Add)
                {
                    WindowFullScreenMode(this);
                }
                IsCtrlKeyDown = false;
            }
        }

        private static void method()
        {
        }

        private void MainWindowPanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key==Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
            // WPF reports Alt as Key.System, so the actual key is read from SystemKey.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyDown = true;
            }
            if (e.Key == Key.Escape)
            {
                // Escape only leaves full screen and never enters it.
                if(LoginUserSession._WindowFullScreenOn)
                {
                    WindowFullScreenMode(this);
                }
            }
        }

        /// <summary>
        /// Toggles on the shared LoginUserSession flag and does nothing while LayoutRoot has no
        /// children. Entering full screen collapses the top, bottom and minimized-window rows to
        /// zero pixels and maximizes the window. Leaving it restores the star heights 0.05, 0.03
        /// and 0.5 and sets the window back to Normal.
        /// </summary>
        public void WindowFullScreenMode(MainWindowPanel mp)
        {
            if (LayoutRoot.Children.Count>0)
            {
                if (!LoginUserSession._WindowFullScreenOn)
                {
                    mp._TopPanel.Height = new GridLength(0, GridUnitType.Pixel);
                    mp._BottomPanel.Height = new GridLength(0, GridUnitType.Pixel);
                    mp._minContainer.Height = new GridLength(0, GridUnitType.Pixel);
                    // The window is taken from the passed panel, so the panel given as mp decides
                    // which window is maximized.
                    mp._mainWindow.WindowState = WindowState.Maximized;
                    LoginUserSession._WindowFullScreenOn = true;
                }
                else if(LoginUserSession._WindowFullScreenOn)
                {
                    mp._TopPanel.Height = new GridLength(0.05, GridUnitType.Star);
                    mp._BottomPanel.Height = new GridLength(0.03, GridUnitType.Star);
                    mp._minContainer.Height = new GridLength(0.5, GridUnitType.Star);
                    mp._mainWindow.WindowState = WindowState.Normal;
                    LoginUserSession._WindowFullScreenOn = false;
                }
            }
        }

        /// <summary>
        /// Sets up styling and the window like the other constructor, but leaves _sysCode empty and
        /// hooks no key handlers.
        /// </summary>
        public MainWindowPanel(Window mainWin, string userName, string password)
        {
            InitializeComponent();
            MainWindowStyleSetting();
            _mainWindow = mainWin;
            this.DashBoardPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the dashboard and fills its quick menu from a locally stored list. A null or empty
        /// list leaves the dashboard visible with no quick menu set.
        /// </summary>
        public void SetQuickMenuConfiguration()
        {
            this.DashBoardPanel.Visibility = Visibility.Visible;
            DashboardHelper dh = new DashboardHelper();
            List<LandevelMenuItemData> qquickMenuList = dh.GetQuickMenuListByLoginUserByLocalFile();

            if (qquickMenuList != null)
            {
                if (qquickMenuList.Count > 0)
                {
                    DashBoardPanel.SetQuickMenuListViewByLogin(qquickMenuList);
                }
            }
        }

        public async Task ThreadProcessForAMC()
        {
            // Skips the check when the server machine id equals either of these two values.
            // Otherwise the work runs on a thread-pool thread and any exception is swallowed, so
            // awaiting this never surfaces a failure.
            if(LoginUserSession._serverMachineId != "00005E005301" && LoginUserSession._serverMachineId != "00005E005302")
            {
                try
                {
                    await Task.Run(() => GetAMCDataFromLandevelServer());
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// When no data comes back, the defaults are used: the current time as due date, zero grace
        /// days and status 0. With several returned elements the last one wins, because each pass
        /// overwrites the values. A missing DueDate or GraceDays attribute throws, and the catch
        /// then skips both the update and InActiveTheNonRegisterdUsers.
        /// </summary>
        private async Task GetAMCDataFromLandevelServer()
        {
            try
            {
                AuthorizationHelper adh = new AuthorizationHelper();

                DateTime amcDueDate = DateTime.Now;
                int amcGraceDays = 0;
                int status = 0;

                XElement inputXel = new XElement("AMC");

                string amcResult = new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.spGetAMCData.ToString(), inputXel, TransType.GetAMCData.ToString(), true);
                if (!string.IsNullOrEmpty(amcResult))
                {
                    XElement amcResXele = XElement.Parse(amcResult);
                    foreach (XElement dataXe in amcResXele.Elements())
                    {
                        amcDueDate = Convert.ToDateTime(dataXe.Attribute("DueDate").Value);
                        // A non-numeric GraceDays value leaves 0, because TryParse writes 0 on
                        // failure.
                        int.TryParse(dataXe.Attribute("GraceDays").Value, out amcGraceDays);

                        // Status is optional and keeps its previous value when the attribute is
                        // absent.
                        if (dataXe.Attribute("Status") != null)
                            status = Convert.ToInt32(dataXe.Attribute("Status").Value);
                    }
                }

                // A result of "0" is treated as failure. The message and the close are queued on
                // the dispatcher because this code runs on a background thread. BeginInvoke does
                // not wait, so InActiveTheNonRegisterdUsers still runs afterwards.
                if (await adh.UpdateAMCDataInDataBase(amcDueDate, amcGraceDays, status, true) == "0")
                {

                    this.Dispatcher.BeginInvoke((ThreadStart)(() => this.msbh.MessageBox(MessageType.Error, msbh.RandomErrorMessagesForLoginFail(41504))));
                    this.Dispatcher.BeginInvoke((ThreadStart)(() => System.Windows.Application.Current.MainWindow.Close()));
                }
                InActiveTheNonRegisterdUsers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends an empty Users element to the active-users procedure. It runs on the background
        /// thread of GetAMCDataFromLandevelServer, and its exceptions land in that method's catch.
        /// </summary>
        private void InActiveTheNonRegisterdUsers()
        {

            XElement inputXel = new XElement("Users");


            string amcResult = new DataConnHelper().GetResultFromDataBaseWithOutCursor(SPName.spActiveUsers.ToString(), inputXel, TransType.ActiveUsers.ToString(), true);
        }

        private void btnWinClose_Click(object sender, RoutedEventArgs e)
        {
            WindowCloseProcess();
        }

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            if (_mainWindow != null)
                _mainWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Maximize saves Left and Top, moves the window to 0,0 and fills the primary screen's
        /// working area, which excludes the taskbar. Restore sets a fixed height of 700 and width
        /// of 1050 and moves the window back. The sender must be a Button, otherwise setting
        /// Content throws.
        /// </summary>
        public void btnMax_Click(object sender, RoutedEventArgs e)
        {
            var buttonMax = sender as Button;
            if (IsMaximized == false)
            {
                IsMaximized = true;
                buttonMax.Content = 2;
                buttonMax.ToolTip = "Restore Down";
                _mainWindow.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                _mainWindow.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                _left = _mainWindow.Left;
                _right = _mainWindow.Top;
                _mainWindow.Top = 0;
                _mainWindow.Left = 0;
            }
            else
            {
                IsMaximized = false;
                buttonMax.Content = 1;
                buttonMax.ToolTip = "Maximized";
                _mainWindow.Height = 700;
                _mainWindow.Width = 1050;
                _mainWindow.Top = _right;
                _mainWindow.Left = _left;
            }
        }

        /// <summary>
        /// A logged-in user (user id above 0) is asked to confirm; answering No leaves the
        /// application open. Without a login the log entry is written and the application closes
        /// without asking. In both paths the log is written before the window closes and the
        /// application shuts down.
        /// </summary>
        public void WindowCloseProcess()
        {
            if (_mainWindow != null)
            {
                if (LoginUserSession._userId > 0)
                {
                    if (msbh.MessageBox(MessageType.Question, "Are you sure close the Application ?", "Yes", "No"))
                    {
                        if (msbh.MessageBox(MessageType.Question, "Do you want to take Backup ?", "Yes", "No"))
                        {
                            Backup backUpControl = new Backup(false);
                            CustomWindow customWindow = new CustomWindow(backUpControl, string.Empty, "Close", "Back Up Window");
                            customWindow.Width = 850;
                            customWindow.Height = 400;
                            // ShowDialog blocks until the backup window closes, so the backup is
                            // finished before the log entry and shutdown.
                            customWindow.ShowDialog();
                        }

                        new Helpers.ConfigurationHelper().WriteUserLog(2);
                        _mainWindow.Close();
                        if (System.Windows.Application.Current != null)
                            System.Windows.Application.Current.Shutdown();
                    }
                }
                else
                {
                    new Helpers.ConfigurationHelper().WriteUserLog(2);
                    _mainWindow.Close();
                    if (System.Windows.Application.Current != null)
                        System.Windows.Application.Current.Shutdown();
                }
            }
        }
    }
}
