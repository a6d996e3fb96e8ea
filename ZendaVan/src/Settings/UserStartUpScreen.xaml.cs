using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using ZendaVan.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using Constants = TalleTor.Constants;

namespace ZendaVan.Settings
{
    /// <summary>
    ///  UserStartUpScreen user control shows the interface which the user need to fill
    ///  for setting user our satrtup screen.
    /// </summary>
    public partial class UserStartUpScreen : UserControl
    {
        UsersShortcutsViewModel _viewModel;
        /// <summary>
        /// The file sits beside the executable, so every user on this machine shares one file, with
        /// one UserStartupScreenData element per UserId.
        /// </summary>
        string fslPath = AppDomain.CurrentDomain.BaseDirectory + "UserStartupScreen.xml";
        long userid;
        /// <summary>
        /// a list containing menutypes
        /// </summary>
        List<string> MenuTypeList;
        bool cleared = false;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// UserStartUpScreen constructor initializes the components
        /// and makes datacontext for the header of the controls tp _viewmodel._headerdata
        /// sets current user for the user textbox.
        /// binds itemsources to modules,menutypes,menus comboboxes.
        /// and calls LoadingUserStartupScreen method in order to check if the user has set startupscreen 
        /// earlier.
        /// </summary>
        public UserStartUpScreen()
        {
            InitializeComponent();
            _viewModel = new UsersShortcutsViewModel();
            MenuTypeList = new List<string>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            // The header panel's bindings (Module, MenuType, MenuItemData) resolve against
            // _headerData. It has to be assigned before any value is loaded into it.
            spHeader.DataContext = _viewModel._headerData;
            userid =Constants.LoginUserSession._userId;
            txtUser.Text = Constants.LoginUserSession._userName;
            comboModule.ItemsSource = ch.GetModulesList();
            comboModule.SelectionChanged += comboModule_SelectionChanged;
            MenuTypeList = ch.GetMenuTypeList();
            comboMenuType.ItemsSource = MenuTypeList;
            comboMenuType.SelectionChanged += comboMenuType_SelectionChanged;
            // This runs after both SelectionChanged handlers are attached. Module and MenuType set
            // here reach the combos through the TwoWay bindings, and the resulting selection
            // changes call GetData so the menu list is filled for the restored entry.
            LoadingUserStartupScreen();
        }
        /// <summary>
        /// triggers when selectionchanged on comboModule and calls GetData method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This skips GetData while no module is chosen, so the menu list is never requested
            // for an empty module.
            if (!string.IsNullOrEmpty(_viewModel._headerData.Module))
            {
                GetData();
            }
        }
        /// <summary>
        /// LoadingUserStartupScreen method first loads UserStartupScreen file if exists.
        /// check for the usernames within it and checks  if it is equal to currentuser  if yes
        /// takes menuitemid and gets corresponding data from menuitemdata of fusilmenuitemdatalist.
        /// sets _viewmodel.headerdata's menuitemdata and then sets module based on the modulelist of 
        /// sbmodule and module.
        ///  sets Menutype to header model's menutype based on the menutypeid in menuitemdata. 
        /// </summary>
        private void LoadingUserStartupScreen()
        {
            string fslPath = AppDomain.CurrentDomain.BaseDirectory + "UserStartupScreen.xml";
            if (System.IO.File.Exists(fslPath))
            {
                XElement xml = XElement.Load(fslPath);
                if (xml != null)
                {
                    foreach (XElement xele in xml.Elements())
                    {
                        // Every child element must carry a numeric UserId, or Convert/Attribute
                        // throws. The loop does not stop at a match, so if several elements share
                        // this UserId, the last one wins.
                        if (Constants.LoginUserSession._userId == Convert.ToInt64(xele.Attribute("UserId").Value))
                        {
                            // Only MenuItemId is read back. Module and menu type are derived from
                            // the session's menu item list. If the id no longer exists there,
                            // nothing is restored and the combos stay empty.
                            List<FusilMenuItemData> menuItemDataList = Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(xele.Attribute("MenuItemId").Value))).ToList();
                            if (menuItemDataList != null && menuItemDataList.Count > 0)
                            {
                                _viewModel._headerData.MenuItemData = menuItemDataList[0];
                                // The Module combo lists module names. If the item's Module is not
                                // among the configured modules, its SubModule is used as the
                                // displayed module instead.
                                List<string> s = Constants.LoginUserSession._AppConfigModulesList.Where(x => x.Equals(menuItemDataList[0].Module)).ToList();
                                if (s != null && s.Count > 0)
                                {
                                    _viewModel._headerData.Module = menuItemDataList[0].Module;
                                }
                                else
                                {
                                    _viewModel._headerData.Module = menuItemDataList[0].SubModule;
                                }
                                // Type ids 1, 2 and 3 map to Masters, Transactions and Reports,
                                // the same mapping GetData uses in reverse. Keep the two in step.
                                // Any other id leaves MenuType unset.
                                if (_viewModel._headerData.MenuItemData.MenuItemTypeId == 1)
                                {
                                    _viewModel._headerData.MenuType = "Masters";
                                }
                                else if (_viewModel._headerData.MenuItemData.MenuItemTypeId == 2)
                                {
                                    _viewModel._headerData.MenuType = "Transactions";
                                }
                                else if (_viewModel._headerData.MenuItemData.MenuItemTypeId == 3)
                                {
                                    _viewModel._headerData.MenuType = "Reports";
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// GetSaveXElement method builds an xml element with values of UserId,MenuTypid,MenuItemId,
        /// MenuItemName for the UserStartupScreen file.
        /// </summary>
        /// <returns></returns>
        private XElement GetSaveXElement()
        {
            // MenuTypeId and MenuItemName are written for reference only. The loader reads only
            // UserId and MenuItemId.
            XElement xele = new XElement("UserStartupScreenData", 
                            new XAttribute("UserId", Constants.LoginUserSession._userId),
                            new XAttribute("MenuTypeId", _viewModel._headerData.MenuItemData.MenuItemTypeId),
                            new XAttribute("MenuItemId", _viewModel._headerData.MenuItemData.MenuItemId),
                            new XAttribute("MenuItemName", _viewModel._headerData.MenuItemData.MenuItemName)
                            );
            return xele;
        }
        /// <summary>
        ///  triggers when selctionchagned on comboMenutype.and calls GetData method to get the 
        ///  data based on menuType
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboMenuType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null MenuType, as set by Clear, skips GetData, so clearing does not reload the
            // menu list.
            if(!string.IsNullOrEmpty(_viewModel._headerData.MenuType))
            {
                GetData();
            }
            
        }
        /// <summary>
        /// GetData calls methods in confighelper based on selected values of modulename and 
        /// menutype from comboboxes.
        /// if the tybe selected is masters then calls getmenulist method with module 
        /// and menutype filling as masters and binds it to combomenu
        /// else if the menutype is transactions/reports calls menu list accordinly.
        /// </summary>
        private void GetData()
        {
            if (_viewModel._headerData.MenuType == "Masters")
            {
                comboMenu.ItemsSource = ch.GetMenuListBasedOnModuleAndMenuItemTypeId(_viewModel._headerData.Module, 1);
            }
            else if (_viewModel._headerData.MenuType == "Transactions")
            {
                comboMenu.ItemsSource = ch.GetMenuListBasedOnModuleAndMenuItemTypeId(_viewModel._headerData.Module, 2);
            }
            else if (_viewModel._headerData.MenuType == "Reports")
            {
                comboMenu.ItemsSource = ch.GetMenuListBasedOnModuleAndMenuItemTypeId(_viewModel._headerData.Module, 3);
            }

        }
        /// <summary>
        /// btnSave_Click calls SaveProcess.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveProcess();
        }
        private void SaveProcess()
        {
            // After Clear has been pressed, Save removes this user's entry instead of storing a
            // selection.
            if (!cleared)
            {
                // A menu item with a positive id is required. Otherwise nothing is written and the
                // user is asked to pick one.
                if (_viewModel._headerData.MenuItemData != null && _viewModel._headerData.MenuItemData.MenuItemId > 0)
                {
                    if (System.IO.File.Exists(fslPath))
                    {
                        string cont = System.IO.File.ReadAllText(fslPath);
                        // A malformed file makes Parse throw here, and nothing is saved.
                        XElement xml = XElement.Parse(cont);
                        // A root with no children is treated like a missing file and rewritten
                        // with this user's entry alone.
                        if (xml != null && xml.HasElements)
                        {
                            XElement xele = new XElement("UserStartupScreen");
                            // This is used only to decide which branch runs. Its elements are not
                            // reused.
                            List<XElement> rem = xml.Elements("UserStartupScreenData")
                                .Where(x => Convert.ToInt64(x.Attribute("UserId").Value).Equals(Constants.LoginUserSession._userId)).ToList();
                            // while adding new userstartupscreen element checks for the user in the user list.if the user is available
                            // saves the user with the data to be saved and adds it with the rest of dta exclude user id.
                            if (rem != null && rem.Count > 0)
                            {
                                // Other users' entries are kept and this user's old entry is
                                // replaced, so each user keeps exactly one entry. For example, a
                                // file holding users 5 and 7, saved by user 5, becomes 7 followed
                                // by the new 5.
                                List<XElement> l = xml.Elements("UserStartupScreenData")
                                .Where(x => Convert.ToInt64(x.Attribute("UserId").Value) != Constants.LoginUserSession._userId).ToList();
                                XElement el = GetSaveXElement();
                                xele.Add(l);
                                xele.Add(el);
                                xele.Save(fslPath);
                            }
                            else
                            {
                                // When this user has no entry yet, every existing child is kept as
                                // is and the new entry is appended.
                                List<XElement> l = xml.Elements().ToList();
                                XElement el = GetSaveXElement();
                                l.Add(el);
                                xele.Add(l);
                                xele.Save(fslPath);
                            }

                        }
                        else
                        {
                            SaveFileProcess();
                        }
                    }
                    else
                    {
                        SaveFileProcess();
                    }
                    // This message is shown on every path that wrote a selection.
                    msh.MessageBox(MessageType.Information, "Saved successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Select Any MenuItem.");
                }
            }
            else
            {
                // Clear always writes a file, even when none existed. If this user was the only
                // one, the result is an empty root.
                XElement xele = new XElement("UserStartupScreen");
                if (System.IO.File.Exists(fslPath))
                {
                    string cont = System.IO.File.ReadAllText(fslPath);
                    XElement xml = XElement.Parse(cont);
                    if (xml != null && xml.HasElements)
                    {
                        // while clearing menuitems,deletes the userscreenitem corresponding to user.
                        List<XElement> rem = xml.Elements("UserStartupScreenData")
                            .Where(x => !Convert.ToInt64(x.Attribute("UserId").Value).Equals(Constants.LoginUserSession._userId)).ToList();
                        if (rem != null && rem.Count > 0)
                        {
                            xele.Add(rem);
                            xele.Save(fslPath);
                        }
                        else
                        {
                            xele.Save(fslPath);
                        }
                    }
                    else
                    {
                        xele.Save(fslPath);
                    }
                }
                else
                {
                    xele.Save(fslPath);
                }
                msh.MessageBox(MessageType.Information, "cleared successfully.");
            }
        }
        private void SaveFileProcess()
        {
            // This overwrites any existing file with a root holding only the current user's entry.
            XElement xele = new XElement("UserStartUpScreen");
            xele.Add(GetSaveXElement());
            xele.Save(fslPath);
        }
        /// <summary>
        /// btnCLear_Click method sets the _viewModel.headerdata's menutype,menuitemdata to null
        /// binds combomenu to menutypelist, sets combomenutype itemssource to null and clear flag true.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // MenuType is cleared before comboMenuType loses its items. The SelectionChanged that
            // the ItemsSource change raises then sees an empty MenuType and does not call GetData.
            _viewModel._headerData.MenuType = null;
            comboMenu.ItemsSource = null;
            comboMenu.ItemsSource = MenuTypeList;
            _viewModel._headerData.MenuItemData = null;
            comboMenuType.ItemsSource = null;
            // This stays set for the life of the control, so every later Save clears instead of
            // saving.
            cleared = true;
        }
    }
}
