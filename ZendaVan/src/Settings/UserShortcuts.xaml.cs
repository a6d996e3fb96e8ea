/*
 * Settings screen for assigning keyboard shortcuts to menu items, per user. The constructor fills
 * the user, module and menu-type combos and preselects the logged-in user. Choosing a user reloads
 * the grid from the shortcuts stored procedure. Choosing a module or menu type fills the menu
 * combo. Add appends a validated row to _bodyDataSource, and Save sends the whole grid back as XML
 * through the same procedure. Clear empties the grid and sets the cleared flag, so the next Save
 * can send an empty list; Add resets that flag.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for UserShortcuts.xaml
    /// </summary>
    public partial class UserShortcuts : UserControl
    {
        #region Variables

        private UsersShortcutsViewModel _viewModel;
        private ConfigurationHelper ch;
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// True after Clear until the next Add; it switches Save from requiring rows to sending
        /// whatever the grid holds, even nothing.
        /// </summary>
        bool cleared = false;

        #endregion Variables

        #region Other Methods

        public UserShortcuts()
        {
            InitializeComponent();
            #region ViewModel Initializations

            _viewModel = new UsersShortcutsViewModel();
            msh = new GarlaRex.MSGHelper();

            #endregion ViewModel Initializations

            #region Header

            spHeader.DataContext = _viewModel._headerData;
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            _viewModel.UsersList = _viewModel.GetUserList();
            comboUser.ItemsSource = _viewModel.UsersList;
            comboModule.ItemsSource = ch.GetModulesList();
            comboModule.SelectionChanged += new SelectionChangedEventHandler(comboModule_SelectionChanged);
            comboMenuType.ItemsSource = ch.GetMenuTypeList();
            comboMenuType.SelectionChanged += new SelectionChangedEventHandler(comboMenuType_SelectionChanged);

            #endregion Header

            dgUserShortcuts.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgUserShortcuts_LoadingRow);
            dgUserShortcuts.ItemsSource = _viewModel._bodyDataSource;

            // Registered before the logged-in user is assigned below, so a selection change caused
            // by that assignment runs the load handler.
            comboUser.SelectionChanged += new SelectionChangedEventHandler(comboUser_SelectionChanged);
            // Finds the logged-in user in the list by Id; if no entry matches, the header user is
            // left unset.
            var listObj = _viewModel.UsersList.Where(x => x.Id.Equals(LoginUserSession._userId)).ToList();
            if (listObj != null && listObj.Count > 0)
            {
                _viewModel._headerData.User = listObj[0];
            }
            // Non-admin users cannot switch user, and the ApplyAll controls are hidden; the grid
            // narrows to 465 to fit the missing column.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                comboUser.IsEnabled = false;
                spApplyAll.Visibility = Visibility.Hidden;
                dgtcApplyAll.Visibility = Visibility.Hidden;
                dgUserShortcuts.Width = 465;
            }
        }

        private void comboUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            _viewModel._bodyDataSource.Clear();
            // Only the user with Id 1 sees the ApplyAll panel and column, with the grid widened to
            // 550; every other user, or no user, gets the narrow layout.
            if (_viewModel._headerData.User != null && _viewModel._headerData.User.Id == 1)
            {
                spApplyAll.Visibility = Visibility.Visible;
                dgtcApplyAll.Visibility = Visibility.Visible;
                dgUserShortcuts.Width = 550;
            }
            else
            {
                spApplyAll.Visibility = Visibility.Hidden;
                dgtcApplyAll.Visibility = Visibility.Hidden;
                dgUserShortcuts.Width = 465;
            }
            // Order matters: the grid is emptied first, then refilled for the new user, rebound,
            // and the shortcut-key list is rebuilt after the rows change.
            LoadingUserShortcutsFromDB();
            dgUserShortcuts.ItemsSource = _viewModel._bodyDataSource;
            comboShortcutKey.ItemsSource = _viewModel.GetShortcutKeyList();
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // GetData runs only once a module is chosen; comboMenuType_SelectionChanged applies
            // the same guard for menu type, so either combo can be picked first.
            if (!String.IsNullOrEmpty(_viewModel._headerData.Module))
            {
                GetData();
            }
        }

        /// <summary>
        /// To load the user shortcuts from backed database
        /// </summary>
        private void LoadingUserShortcutsFromDB()
        {
            // Requires _headerData.User to be set; for user 5 the request is
            // <UserShortcuts><UserShortcutsData UserId="5"/></UserShortcuts>.
            XElement UserShortcutsMainNode = new XElement("UserShortcuts",
                new XElement("UserShortcutsData",
                    new XAttribute("UserId", _viewModel._headerData.User.Id)));
            // One stored procedure serves both loading and saving; the TransType string passed as
            // the third argument selects the operation.
            var UserShortcuts = new DataConnHelper().GetResultFromDataBase(SPName.USP_Process_UserShortcuts_DataFromDB.ToString(), UserShortcutsMainNode, TransType.LoadingDataFromDB.ToString());
            // A null or empty result leaves the grid empty; otherwise each child element of the
            // returned root becomes one row.
            if (!String.IsNullOrEmpty(UserShortcuts))
            {
                XElement UserShortcutsMainNodeData = XElement.Parse(UserShortcuts);
                if (UserShortcutsMainNodeData != null)
                {
                    foreach (var UserShortcutsdata in UserShortcutsMainNodeData.Elements())
                    {
                        UsersShortcutsData obj = new UsersShortcutsData();
                        if (UserShortcutsdata.Attribute("ApplyAll") != null)
                        {
                            obj.ApplyAll = Convert.ToInt32(UserShortcutsdata.Attribute("ApplyAll").Value);
                        }
                        // Rows with nonzero ApplyAll are shown only to user Id 1. For example,
                        // ApplyAll="1" is skipped for user 5, while ApplyAll="0" is shown to
                        // everyone.
                        if (_viewModel._headerData.User.Id == 1 || obj.ApplyAll == 0)
                        {
                            if (UserShortcutsdata.Attribute("UserId") != null)
                            {
                                // The row's UserId is matched against the loaded user list; with
                                // no match, the row's User stays unset.
                                var listObj = _viewModel.UsersList.Where(x => x.Id.Equals(Convert.ToInt64(UserShortcutsdata.Attribute("UserId").Value))).ToList();
                                if (listObj != null && listObj.Count > 0)
                                {
                                    obj.User = listObj[0];
                                }
                            }
                            // MenuItemId and ShortcutKey are read without null checks, so every
                            // returned element must carry both, with a numeric MenuItemId.
                            var listMenuItemObj = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(UserShortcutsdata.Attribute("MenuItemId").Value))).ToList();
                            if (listMenuItemObj != null && listMenuItemObj.Count > 0)
                            {
                                obj.MenuItemData = listMenuItemObj[0];
                            }
                            obj.ShortcutKey = UserShortcutsdata.Attribute("ShortcutKey").Value;
                            _viewModel._bodyDataSource.Add(obj);
                        }

                    }
                }
            }
        }
        private void dgUserShortcuts_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion Other Methods

        #region Dependency combo Data fetch

        private void comboMenuType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.MenuType))
            {
                GetData();
            }
        }

        private void GetData()
        {
            // Menu type names map to item type ids 1, 2 and 3. Any other value leaves the menu
            // combo's current items unchanged.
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

        #endregion Dependency combo Data fetch

        #region Add,Save and Clear

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddClickProcess();
        }
        private void AddClickProcess()
        {
            // Adding a row ends the cleared state, so the next Save validates for at least one row
            // and reports assignment.
            cleared = false;
            if (_viewModel._headerData.MenuItemData != null && _viewModel._headerData.MenuItemData.MenuItemId > 0)
            {
                if (!String.IsNullOrEmpty(_viewModel._headerData.ShortcutKey))
                {
                    // Both checks run over every row in the grid, whatever its user. For example,
                    // if MenuItemId 7 already has "F2", adding menu 7 with "F3" reports "Menu
                    // already exists.", and adding menu 8 with "F2" reports "Shortcut Key already
                    // exists."
                    var listMenuItemObj = _viewModel._bodyDataSource.Where(x => x.MenuItemData.MenuItemId.Equals(_viewModel._headerData.MenuItemData.MenuItemId)).ToList();
                    var listShortcutKeyObj = _viewModel._bodyDataSource.Where(x => x.ShortcutKey.Equals(_viewModel._headerData.ShortcutKey)).ToList();
                    if ((listMenuItemObj != null && listMenuItemObj.Count == 0) && (listShortcutKeyObj != null && listShortcutKeyObj.Count == 0))
                    {
                        UsersShortcutsData obj = new UsersShortcutsData();
                        // The new row takes the header's current user, menu item object and
                        // ApplyAll value as they stand at the time of the click.
                        obj.User = _viewModel._headerData.User;
                        obj.MenuItemData = _viewModel._headerData.MenuItemData;
                        obj.ApplyAll = _viewModel._headerData.ApplyAll;
                        obj.ShortcutKey = _viewModel._headerData.ShortcutKey;
                        _viewModel._bodyDataSource.Add(obj);
                        comboShortcutKey.ItemsSource = _viewModel.GetShortcutKeyList();
                    }
                    else
                    {
                        if ((listMenuItemObj != null && listMenuItemObj.Count > 0) && (listShortcutKeyObj != null && listShortcutKeyObj.Count > 0))
                        {
                            msh.MessageBox(MessageType.INFORMATION, "Menu and Shortcut Key already exists.");
                        }
                        else if (listMenuItemObj != null && listMenuItemObj.Count > 0)
                        {
                            msh.MessageBox(MessageType.INFORMATION, "Menu already exists.");
                        }
                        else if (listShortcutKeyObj != null && listShortcutKeyObj.Count > 0)
                        {
                            msh.MessageBox(MessageType.INFORMATION, "Shortcut Key already exists.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please Select Shortcut Key.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.INFORMATION, "Please Select Menu.");
            }
        }

        /// <summary>
        /// To Form XML for user shortcuts main Node.
        /// </summary>
        /// <returns></returns>
        private XElement GetUserShortcutsSaveXElement()
        {
            XElement UserShortcutsMainNode = new XElement("UserShortcuts");
            // Row number RNo counts from 1 in grid order, and TransId is always 0.
            int count = 0;
            foreach (var item in _viewModel._bodyDataSource)
            {
                count = count + 1;
                // Each row must have MenuItemData and User set, because both are dereferenced
                // here.
                XElement UserShortcutsNode = new XElement("UserShortcutsData", new XAttribute("MenuItemId", item.MenuItemData.MenuItemId),
                    new XAttribute("TransId", 0), new XAttribute("RNo", count),
                    new XAttribute("UserId", item.User.Id), new XAttribute("ApplyAll", item.ApplyAll), new XAttribute("ShortcutKey", item.ShortcutKey));
                UserShortcutsMainNode.Add(UserShortcutsNode);
            }
            return UserShortcutsMainNode;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveProcessForDB();
        }

        /// <summary>
        /// To save assigned shortcut keys for menu to the database.
        /// </summary>
        private void SaveProcessForDB()
        {
            // Outside the cleared state, an empty grid is refused. After Clear, the XML is sent
            // even with no rows, such as a bare <UserShortcuts/>, and the success text changes to
            // "cleared".
            if (!cleared)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    XElement UserShortcutsMainNode = GetUserShortcutsSaveXElement();
                    string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_Process_UserShortcuts_DataFromDB.ToString(), UserShortcutsMainNode, TransType.SaveUserShortcutsData.ToString());
                    // An empty result is treated as success; a non-empty result shows no message.
                    if (String.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.INFORMATION, "Shortcut Keys assigned successfully.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.INFORMATION, "Assign atleast one Shortcut Key.");
                }
            }
            else
            {
                XElement UserShortcutsMainNode = GetUserShortcutsSaveXElement();
                string result = new DataConnHelper().GetResultFromDataBase(SPName.USP_Process_UserShortcuts_DataFromDB.ToString(), UserShortcutsMainNode, TransType.SaveUserShortcutsData.ToString());
                if (String.IsNullOrEmpty(result))
                {
                    msh.MessageBox(MessageType.INFORMATION, "Shortcut Keys cleared successfully.");
                }
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Only the grid is emptied here; nothing reaches the database until Save.
            _viewModel._bodyDataSource.Clear();
            comboShortcutKey.ItemsSource = _viewModel.GetShortcutKeyList();
            // Changing the user does not reset this flag; only AddClickProcess does.
            cleared = true;
        }

        #endregion Add,Save and Clear

        #region Right Click Delete

        /// <summary>
        /// Delete the selected Row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                // The row is taken from the grid's current cell, not from the selected rows; a
                // non-row item casts to null.
                UsersShortcutsData obj = dgUserShortcuts.CurrentCell.Item as UsersShortcutsData;
                if (msh.MessageBox(MessageType.INFORMATION, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(obj);
                    // Headers assigned in LoadingRow are not recomputed for rows already shown, so
                    // numbering is refreshed after the removal.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgUserShortcuts, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.INFORMATION, "Row deleted successfully.");
                    comboShortcutKey.ItemsSource = _viewModel.GetShortcutKeyList();
                }
            }
            // Runs on every delete attempt, including an empty grid or a declined confirmation.
            dgUserShortcuts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion Right Click Delete
    }
}
