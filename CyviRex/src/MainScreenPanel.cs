using System;
using System.Configuration;
using System.Windows;
using System.Xml.Linq;
using CyviRex.Helpers;
using CyviRex.Login;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace CyviRex
{
    /// <summary>
    /// Sets up the main window's content: a MainWindowPanel that shows the login and, after a
    /// successful login, the signed-in user's menus. It also opens the screens that the user has
    /// put on the function keys.
    /// </summary>
    public class MainScreenPanel
    {
        MainWindowPanel _mainWinPanel;
        UserLogin _userLogin;

        public UIElement SetMainWindowPanel(Window mainWin, string sysCode, bool isSyn)
        {
            _mainWinPanel = new MainWindowPanel(mainWin, sysCode, isSyn);
            _userLogin = new UserLogin();
            // The login validates the licence against this system code before it raises DoLogin.
            _userLogin._sysCode = sysCode;
            _userLogin.DoLogin += new EventHandler(userLogin_DoLogin);
            _mainWinPanel.LayoutRoot.Children.Add(_userLogin);
            return _mainWinPanel;
        }

        void userLogin_DoLogin(object sender, EventArgs e)
        {
            _mainWinPanel.LayoutRoot.Children.Remove(_userLogin);

            MenuItemsAddedToMenuBar menuBar = new MenuItemsAddedToMenuBar(_mainWinPanel, (e as MyEventArgs)._loginMenuXElement);
            menuBar.FillLandevelMainMenuItemsByList(ConfigurationManager.AppSettings["VehicleType"]);
            // The panel's lists are what MainWindowPanelHelper raises menu clicks on, for the
            // shortcuts below and for screens that open other screens.
            _mainWinPanel._landevelMenuItemList = menuBar._landevelMenuItemList;
            _mainWinPanel._OtherMenuItemList = new OthersMenuHelper().GetOtherMenuList(menuBar._landevelMenuItemList);

            if (LoginUserSession._userName.ToLower() == "landevel")
                menuBar.menuH.SetDashBoardVisibility();
            menuBar.menuH.GetDashboardConfiguraionData();
            _mainWinPanel.SetQuickMenuConfiguration();
            _mainWinPanel.ThreadProcessForAMC();
        }

        /// <summary>
        /// Opens the screen that the signed-in user's shortcut for the key (F3, F5 to F9, F11, F12)
        /// names, in the panel shown in the main window. The user's own shortcut wins over one
        /// that applies to all users. Before login, or for a key with no shortcut, nothing opens.
        /// </summary>
        public void FCharUserShortcuts(string key)
        {
            MainWindowPanelHelper mwph = new MainWindowPanelHelper();
            MainWindowPanel mainWinPanel = mwph.GetMainWindow();
            if (mainWinPanel == null || LoginUserSession._userId <= 0)
                return;

            XElement userShortcutsXEle = new XElement("UserShortcuts",
                new XElement("UserShortcutsData", new XAttribute("UserId", LoginUserSession._userId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_Process_UserShortcuts_DataFromDB.ToString(),
                userShortcutsXEle, TransType.LoadingDataFromDB.ToString());
            if (string.IsNullOrEmpty(result))
                return;

            int menuItemId = 0;
            foreach (XElement shortcutXEle in XElement.Parse(result).Elements())
            {
                if (shortcutXEle.Attribute("ShortcutKey") == null || shortcutXEle.Attribute("ShortcutKey").Value != key)
                    continue;
                if (shortcutXEle.Attribute("UserId") != null && Convert.ToInt64(shortcutXEle.Attribute("UserId").Value) == LoginUserSession._userId)
                {
                    menuItemId = Convert.ToInt32(shortcutXEle.Attribute("MenuItemId").Value);
                    break;
                }
                if (menuItemId == 0 && shortcutXEle.Attribute("ApplyAll") != null && shortcutXEle.Attribute("ApplyAll").Value == "1")
                    menuItemId = Convert.ToInt32(shortcutXEle.Attribute("MenuItemId").Value);
            }
            if (menuItemId > 0)
                mwph.AssignScreenToContentPanel(mainWinPanel, menuItemId);
        }
    }
}
