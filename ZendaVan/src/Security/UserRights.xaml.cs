/*
 * Lets an operator pick a user role and edit its rights per menu item in five grids: Masters,
 * Transactions, Reports, Settings and Tools. The constructor loads roles, role-to-role-type pairs
 * and the menu item catalogue from stored procedures that return XML, and binds each grid to its
 * own observable collection. Changing the role empties every grid and recomputes the role type,
 * which decides whether the Transactions edit and delete columns show. For an admin, Tools shows
 * only for the Super Users entry, Id 2. Masters header menus set or clear one flag on every listed
 * row, then rebind the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using TalleTor.Constants;
using DataModel = ZendaVan.DataModel;
using TransType = TalleTor.LandevelEnums.TransType;
using TalleTor.Helpers;
using GarlaRex;
using System.Net.NetworkInformation;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.Security {
    /// <summary>
    /// Interaction logic for UserRights.xaml
    /// </summary>
    public partial class UserRights : UserControl {

        /// <summary>
        /// Backing collections for the five grids. Each grid's ItemsSource is set to its collection
        /// in the constructor and set back to it whenever the role changes, because the Masters
        /// check-all handlers point the grid at a different collection.
        /// </summary>
        private ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSource = null;
        private ObservableCollection<DataModel.UserRightsTransactionsData> dgTransactionsDataSource = null;
        private ObservableCollection<DataModel.UserRightsTransactionsData> dgReportsDataSource = null;
        private ObservableCollection<DataModel.UserRightsTransactionsData> dgSettingsDataSource = null;
        private ObservableCollection<DataModel.UserRightsTransactionsData> dgToolsDataSource = null;
        private ListHelper lh = new ListHelper();
        private string VS = "UR";
        /// <summary>
        /// Roles shown in the combo box; Name is displayed and Id is used as the selected value.
        /// </summary>
        private List<CommonMstData> userRoleList = null;
        private Dictionary<string, string> filterDict = null;
        private List<TextBox> textBoxList = null;
        private DataGrid dg;
        private MSGHelper msh;
        /// <summary>
        /// Catalogue of child menu items, loaded once during construction.
        /// </summary>
        private List<DataModel.UserRightsTransactionsData> defaultMenuList = null;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Pairs of role Id (kept in Id) and role type (kept in RoleId), searched by
        /// GetUserRoleTypeId when the selected role is not Super Users.
        /// </summary>
        private List<CommonMstData> _userRoleTypeList = null;
        /// <summary>
        /// Role type of the selected role, recomputed on every selection change; 0 means no
        /// selection, no matching pair or a failed lookup.
        /// </summary>
        private int _userRoleTypeId = 0;

        public UserRights() {
            InitializeComponent();
            // Must exist before GetUserRoleTypeList and GetDefaultMenuList run below, since both
            // query the database through it.
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            userRoleList = new List<CommonMstData>();
            // The empty list created on the line above is replaced by the one GetUserRoleList
            // returns.
            userRoleList = GetUserRoleList();
            comboUserRole.DataContext = userRoleList;
            comboUserRole.ItemsSource = userRoleList;
            // Name is shown in the drop-down while Id becomes SelectedValue; GetUserRoleTypeId and
            // ToolsConfigForAdmin read the selected item's Id.
            comboUserRole.DisplayMemberPath = "Name";
            comboUserRole.SelectedValuePath = "Id";
            comboUserRole.SelectionChanged += comboUser_SelectionChanged;
            textBoxList = new List<TextBox>();
            filterDict = new Dictionary<string, string>();
            _userRoleTypeList = new List<CommonMstData>();
            _userRoleTypeList = this.GetUserRoleTypeList();

            /*Masters*/
            dgMastersDataSource = new ObservableCollection<DataModel.UserRightsTransactionsData>();
            // Each grid is set up the same way: its collection, a LoadingRow handler that numbers
            // rows, then the column header context menus built by its ContextMenuMechanism method.
            dgMasters.ItemsSource = dgMastersDataSource;
            dgMasters.LoadingRow += dgMasters_LoadingRow;
            MastersDataGridCheckBoxColumnsContextMenuMechanism();

            /*Transactions*/
            dgTransactionsDataSource = new ObservableCollection<DataModel.UserRightsTransactionsData>();
            dgTransactions.ItemsSource = dgTransactionsDataSource;
            dgTransactions.LoadingRow += dgTransactions_LoadingRow;
            TransactionsDataGridCheckBoxColumnsContextMenuMechanism();

            /*Reports*/
            dgReportsDataSource = new ObservableCollection<DataModel.UserRightsTransactionsData>();
            dgReports.ItemsSource = dgReportsDataSource;
            dgReports.LoadingRow += dgReports_LoadingRow;
            ReportsDataGridCheckBoxColumnsContextMenuMechanism();

            /*Settings*/
            dgSettingsDataSource = new ObservableCollection<DataModel.UserRightsTransactionsData>();
            dgSettings.ItemsSource = dgSettingsDataSource;
            dgSettings.LoadingRow += dgSettings_LoadingRow;
            SettingsDataGridCheckBoxColumnsContextMenuMechanism();


            /*Tools*/
            dgToolsDataSource = new ObservableCollection<DataModel.UserRightsTransactionsData>();
            dgTools.ItemsSource = dgToolsDataSource;
            dgTools.LoadingRow += dgTools_LoadingRow;
            ToolsDataGridCheckBoxColumnsContextMenuMechanism();

            // Right-button previews are wired for four grids; the Tools grid gets none.
            this.dgMasters.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgMasters_PreviewMouseRightButtonDown);
            this.dgTransactions.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgTransactions_PreviewMouseRightButtonDown);
            this.dgSettings.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgSettings_PreviewMouseRightButtonDown);
            this.dgReports.PreviewMouseRightButtonDown += new MouseButtonEventHandler(dgReports_PreviewMouseRightButtonDown);

            defaultMenuList = GetDefaultMenuList();

            // Focus is given on Loaded, because an element cannot take keyboard focus before it is
            // part of the visual tree.
            this.Loaded += UserRights_Loaded;
        }

        private void UserRights_Loaded(object sender, RoutedEventArgs e) {
            comboUserRole.Focus();
        }

        /// <summary>
        /// Records the Reports grid as the current grid, then uses the same cell-menu logic as the
        /// other three grids.
        /// </summary>
        void dgReports_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            dg = dgReports;
            PreviewMouseRightButtonClick(sender, e);
        }

        void dgSettings_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            dg = dgSettings;
            PreviewMouseRightButtonClick(sender, e);
        }

        void dgTransactions_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            dg = dgTransactions;
            PreviewMouseRightButtonClick(sender, e);
        }

        void dgMasters_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            dg = dgMasters;
            PreviewMouseRightButtonClick(sender, e);
        }

        /// <summary>
        /// Attaches a context menu only to a cell of the MenuItemName column whose text is not
        /// empty. The element directly under the mouse must be a FrameworkElement whose parent is
        /// that cell, so clicks on headers, blank space or other columns change nothing. The menu
        /// comes from ApplyContextMenu and replaces any menu the cell already had.
        /// </summary>
        private void PreviewMouseRightButtonClick(object sender, MouseButtonEventArgs e) {
            var mouseOverElement = (Object)e.MouseDevice.DirectlyOver;
            if (mouseOverElement != null && (Object)mouseOverElement is FrameworkElement) {
                if (((FrameworkElement)mouseOverElement).Parent is DataGridCell) {
                    var cell = ((FrameworkElement)mouseOverElement).Parent as DataGridCell;
                    if (cell.Column.SortMemberPath.Equals("MenuItemName")) {
                        // Relies on the cell showing its value in a TextBlock, as a text column
                        // does.
                        string MenuItemName = (cell.Content as TextBlock).Text;
                        if (!string.IsNullOrEmpty(MenuItemName)) {
                            cell.ContextMenu = this.ApplyContextMenu();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Row headers count from 1: the row at index 0 gets "1" and index 4 gets "5". All five
        /// grids use the same rule.
        /// </summary>
        void dgMasters_LoadingRow(object sender, DataGridRowEventArgs e) {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgTransactions_LoadingRow(object sender, DataGridRowEventArgs e) {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgReports_LoadingRow(object sender, DataGridRowEventArgs e) {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgSettings_LoadingRow(object sender, DataGridRowEventArgs e) {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgTools_LoadingRow(object sender, DataGridRowEventArgs e) {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Runs the menu-items procedure with an empty Data element and keeps only entries whose
        /// MenuItemParentId is not "0". An empty reply gives an empty list. MenuItemId,
        /// MenuItemName, Module and MenuItemTypeId are read without a null check, while SubModule
        /// may be absent and then stays unset. Parse and conversion errors are not caught here.
        /// </summary>
        private List<DataModel.UserRightsTransactionsData> GetDefaultMenuList() {
            List<DataModel.UserRightsTransactionsData> defaultMenuList = new List<DataModel.UserRightsTransactionsData>();
            var xml = new XElement("Data");
            var DataFromDb = dch.GetResultFromDataBase(SPName.STP_Select_UserRolesMenuItems.ToString(), xml, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(DataFromDb)) {
                XElement doc = XElement.Parse(DataFromDb);
                if (doc.HasElements) {
                    foreach (XElement element in doc.Elements()) {
                        // Compares the raw attribute text, so only the exact string "0" is
                        // skipped; "00" would be kept.
                        if (!element.Attribute("MenuItemParentId").Value.Equals("0")) {
                            DataModel.UserRightsTransactionsData data = new DataModel.UserRightsTransactionsData();
                            data.MenuItemId = Convert.ToInt32(element.Attribute("MenuItemId").Value);
                            data.MenuItemName = element.Attribute("MenuItemName").Value;
                            data.Module = element.Attribute("Module").Value;
                            if (element.Attribute("SubModule") != null) {
                                data.SubModule = element.Attribute("SubModule").Value;
                            }
                            data.MenuItemTypeId = Convert.ToInt32(element.Attribute("MenuItemTypeId").Value);
                            defaultMenuList.Add(data);
                        }
                    }
                }
            }
            return defaultMenuList;
        }

        /// <summary>
        /// Steps run in this order: empty the grids, work out the role type, then set the
        /// Transactions column visibility and the Tools visibility from the new selection.
        /// </summary>
        void comboUser_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                dgMastersDataSource.Clear();
                // ItemsSource is set back to the field collection because a Masters check-all
                // handler may have bound the grid to a new collection; without this the grid would
                // keep showing those old rows.
                dgMasters.ItemsSource = dgMastersDataSource;
            }

            if (dgTransactionsDataSource.Count > 0) {
                dgTransactionsDataSource.Clear();
                dgTransactions.ItemsSource = dgTransactionsDataSource;
            }

            if (dgReportsDataSource.Count > 0) {
                dgReportsDataSource.Clear();
                dgReports.ItemsSource = dgReportsDataSource;
            }

            if (dgSettingsDataSource.Count > 0) {
                dgSettingsDataSource.Clear();
                dgSettings.ItemsSource = dgSettingsDataSource;
            }

            if (dgToolsDataSource.Count > 0) {
                dgToolsDataSource.Clear();
                dgTools.ItemsSource = dgToolsDataSource;
            }

            // Role type 0 hides the Transactions Edit, Delete, EditAuth and DeleteAuth columns;
            // any other type shows them.
            _userRoleTypeId = this.GetUserRoleTypeId();
            try {
                if (_userRoleTypeId.Equals(0)) {
                    dgtcTransactionEdit.Visibility = System.Windows.Visibility.Hidden;
                    dgtcTransactionDelete.Visibility = System.Windows.Visibility.Hidden;
                    dgtcTransactionEditAuth.Visibility = System.Windows.Visibility.Hidden;
                    dgtcTransactionDeleteAuth.Visibility = System.Windows.Visibility.Hidden;
                } else {
                    dgtcTransactionEdit.Visibility = System.Windows.Visibility.Visible;
                    dgtcTransactionDelete.Visibility = System.Windows.Visibility.Visible;
                    dgtcTransactionEditAuth.Visibility = System.Windows.Visibility.Visible;
                    dgtcTransactionDeleteAuth.Visibility = System.Windows.Visibility.Visible;
                }
            } catch (Exception ex) {
                // The error is only shown in a message box; ToolsConfigForAdmin still runs
                // afterwards.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            ToolsConfigForAdmin();
        }

        /// <summary>
        /// It's useful for getting actual UserRoleTypeId from UserRoleId
        /// </summary>
        private List<CommonMstData> GetUserRoleTypeList() {
            // Reads MstId into Id and UserRoleTypeId into RoleId for each row of the reply. Any
            // exception is swallowed and the rows read so far are returned, so a failure surfaces
            // later only as role type 0.
            List<CommonMstData> userRoleTypeList = new List<CommonMstData>();
            try {
                var xml = new XElement("Data");
                var DataFromDb = dch.GetResultFromDataBase(SPName.STP_Select_UserRoleTypeForUserMst.ToString(), xml, TransType.Grid.ToString());
                if (!string.IsNullOrEmpty(DataFromDb)) {
                    XElement doc = XElement.Parse(DataFromDb);
                    if (doc.HasElements) {
                        foreach (XElement element in doc.Elements()) {
                            CommonMstData data = new CommonMstData();
                            data.Id = Convert.ToInt64(element.Attribute("MstId").Value);
                            data.RoleId = Convert.ToInt32(element.Attribute("UserRoleTypeId").Value);
                            userRoleTypeList.Add(data);
                        }
                    }
                }
            } catch {
            }

            return userRoleTypeList;
        }

        /// <summary>
        /// Super Users (Id 2) maps straight to type 2 without a lookup; any other role takes the
        /// RoleId of the first pair with a matching Id. Example: selected Id 7 with pairs 7→3 and
        /// 7→5 gives 3; Id 9 with no pair gives 0, as does no selection.
        /// </summary>
        private int GetUserRoleTypeId() {
            int rt = 0;
            // The as cast yields null when nothing is selected, which falls through to 0.
            CommonMstData SelectedUser = comboUserRole.SelectedItem as CommonMstData;
            if (SelectedUser != null && SelectedUser.Id > 0) {
                //2- Super Users
                if (SelectedUser.Id.Equals(2L)) {
                    rt = 2;
                } else {
                    var FilteredUserRoleTypeList = _userRoleTypeList.Where(x => x.Id.Equals(SelectedUser.Id)).ToList();
                    if (FilteredUserRoleTypeList != null && FilteredUserRoleTypeList.Count > 0) {
                        rt = FilteredUserRoleTypeList[0].RoleId;
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Does nothing unless ValidationForAdminUser returns true, so for non-admins the Tools tab
        /// and button keep the visibility they already had. For an admin they are shown only when
        /// the selected role has Id 2, and collapsed in every other case, including no selection.
        /// </summary>
        private void ToolsConfigForAdmin() {
            // 2- Super Users
            if (UserValidationHelper.ValidationForAdminUser()) {
                if (comboUserRole.SelectedItem != null) {
                    CommonMstData comboUserRoleObj = comboUserRole.SelectedItem as CommonMstData;
                    if (comboUserRoleObj != null) {
                        if (comboUserRoleObj.Id == 2) {
                            tabItemTools.Visibility = System.Windows.Visibility.Visible;
                            btnGetTools.Visibility = System.Windows.Visibility.Visible;
                        }
                        else {
                            tabItemTools.Visibility = System.Windows.Visibility.Collapsed;
                            btnGetTools.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else {
                        tabItemTools.Visibility = System.Windows.Visibility.Collapsed;
                        btnGetTools.Visibility = System.Windows.Visibility.Collapsed;
                    }
                } else {
                    tabItemTools.Visibility = System.Windows.Visibility.Collapsed;
                    btnGetTools.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// For admin users, a Super Users entry with Id 2 is placed first in the list; that Id is
        /// what GetUserRoleTypeId and ToolsConfigForAdmin test for. Non-admins get only the rows
        /// GetCommonMstDataList returns.
        /// </summary>
        private List<CommonMstData> GetUserRoleList() {
            List<CommonMstData> userRoleList = lh.GetCommonMstDataList(MstTypeId.UserRole);
            //For Admin User
            if (UserValidationHelper.ValidationForAdminUser()) {
                //Super Users
                CommonMstData cmd = new CommonMstData(2L, "Super Users");
                userRoleList.Insert(0, cmd);
            }
            return userRoleList;
        }

        /// <summary>
        /// Builds a filter such as &lt;URData&gt;&lt;UR MenuItemTypeId="1" UserRoleId="5"
        /// /&gt;&lt;/URData&gt; for type 1 and role 5. A role must be selected, since the selected
        /// item's Id is read without a null check.
        /// </summary>
        private XElement GetFilterXElementForMenuItemType(int menuItemTypeId) {
            return new XElement("URData",
                                    new XElement("UR",
                                        new XAttribute("MenuItemTypeId", menuItemTypeId),
                                        new XAttribute("UserRoleId", (comboUserRole.SelectedItem as CommonMstData).Id)
                                    ));

        }


        /// <summary>
        /// Replaces the header of each of the four Masters checkbox columns with a TextBlock
        /// carrying a Check All / Uncheck All menu, so the menu opens on right-clicking the header
        /// text. The View, Save and Edit menus change the flag of the same name, while the Group
        /// menu changes each row's Reprint flag.
        /// </summary>
        private void MastersDataGridCheckBoxColumnsContextMenuMechanism() {

            MenuItem miView1 = new MenuItem() { Header = "Check All" };
            miView1.Click += miMasterViewCheckAll_Click;

            MenuItem miView2 = new MenuItem() { Header = "Uncheck All" };
            miView2.Click += miMasterViewUncheckAll_Click;

            ContextMenu menuView = new ContextMenu();
            menuView.Items.Add(miView1);
            menuView.Items.Add(miView2);

            var headerView = new TextBlock();
            headerView.Text = "View";
            // The 20-unit left margin is repeated for all four headers.
            headerView.Margin = new Thickness(20, 0, 0, 0);
            headerView.ContextMenu = menuView;
            dgtcMasterView.Header = headerView;
            menuView.Background = new SolidColorBrush(Colors.LightYellow);

            MenuItem miReprint1 = new MenuItem() { Header = "Check All" };
            miReprint1.Click += miMasterSaveCheckAll_Click;

            MenuItem miReprint2 = new MenuItem() { Header = "Uncheck All" };
            miReprint2.Click += miMasterSaveUncheckAll_Click;

            ContextMenu menuReprint = new ContextMenu();
            menuReprint.Items.Add(miReprint1);
            menuReprint.Items.Add(miReprint2);

            var headerReprint = new TextBlock();
            headerReprint.Text = "Save";
            headerReprint.Margin = new Thickness(20, 0, 0, 0);
            headerReprint.ContextMenu = menuReprint;
            dgtcMasterSave.Header = headerReprint;
            menuReprint.Background = new SolidColorBrush(Colors.LightYellow);


            MenuItem mi1 = new MenuItem() { Header = "Check All" };
            mi1.Click += miMasterEditCheckAll_Click;

            MenuItem mi2 = new MenuItem() { Header = "Uncheck All" };
            mi2.Click += miMasterEditUncheckAll_Click;

            ContextMenu menu = new ContextMenu();
            menu.Items.Add(mi1);
            menu.Items.Add(mi2);

            var header = new TextBlock();
            header.Text = "Edit";
            header.Margin = new Thickness(20, 0, 0, 0);
            header.ContextMenu = menu;
            dgtcMasterEdit.Header = header;
            menu.Background = new SolidColorBrush(Colors.LightYellow);


            MenuItem miGroup1 = new MenuItem() { Header = "Check All" };
            miGroup1.Click += miMasterGroupCheckAll_Click;

            MenuItem miGroup2 = new MenuItem() { Header = "Uncheck All" };
            miGroup2.Click += miMasterGroupUncheckAll_Click;

            ContextMenu menuGroup = new ContextMenu();
            menuGroup.Items.Add(miGroup1);
            menuGroup.Items.Add(miGroup2);

            var headerGroup = new TextBlock();
            headerGroup.Text = "Group";
            headerGroup.Margin = new Thickness(20, 0, 0, 0);
            headerGroup.ContextMenu = menuGroup;
            dgtcMasterGroup.Header = headerGroup;
            menuGroup.Background = new SolidColorBrush(Colors.LightYellow);

        }

        #region Masters Events

        #region Masters - dgMasters View Checkbox Column

        /// <summary>
        /// Every Masters check-all and uncheck-all handler follows one pattern. It does nothing
        /// when the collection is empty. Otherwise it takes the rows GetFilterList returns for
        /// dgMastersDataSource and "Masters", sets one flag on each, copies them into a new
        /// collection and binds the grid to it.
        /// </summary>
        private void miMasterViewCheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    // The flag is written only when its value differs.
                    if (!item.View) {
                        item.View = true;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                // Setting ItemsSource to null before the new collection makes the grid drop its
                // current rows and build fresh ones, which redraws the changed checkboxes. From
                // here on the grid shows the new collection, not dgMastersDataSource, until the
                // role changes.
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        /// <summary>
        /// Mirror of Check All for View: every returned row ends with View false.
        /// </summary>
        private void miMasterViewUncheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (item.View) {
                        item.View = false;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        #endregion

        #region Masters - dgMasters Save Checkbox Column

        /// <summary>
        /// Same pattern for the Save flag; every returned row ends with Save true.
        /// </summary>
        private void miMasterSaveCheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (!item.Save) {
                        item.Save = true;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        /// <summary>
        /// Clears Save on every returned row.
        /// </summary>
        private void miMasterSaveUncheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (item.Save) {
                        item.Save = false;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        #endregion

        #region Masters - dgMasters Edit Checkbox Column

        /// <summary>
        /// Sets Edit on every returned row.
        /// </summary>
        private void miMasterEditCheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (!item.Edit) {
                        item.Edit = true;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        /// <summary>
        /// Clears Edit on every returned row.
        /// </summary>
        private void miMasterEditUncheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (item.Edit) {
                        item.Edit = false;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        #endregion

        #region Masters - dgMasters Group Checkbox Column

        /// <summary>
        /// The Group column's menu works on the Reprint flag; this handler clears it on every
        /// returned row.
        /// </summary>
        private void miMasterGroupUncheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (item.Reprint) {
                        item.Reprint = false;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }

        /// <summary>
        /// Sets Reprint on every returned row for the Group column's Check All.
        /// </summary>
        private void miMasterGroupCheckAll_Click(object sender, RoutedEventArgs e) {
            if (dgMastersDataSource.Count > 0) {
                List<DataModel.UserRightsTransactionsData> filted = GetFilterList(dgMastersDataSource, "Masters");
                ObservableCollection<DataModel.UserRightsTransactionsData> dgMastersDataSourceNew = new ObservableCollection<DataModel.UserRightsTransactionsData>();
                foreach (DataModel.UserRightsTransactionsData item in filted) {
                    if (!item.Reprint) {
                        item.Reprint = true;
                    }
                    dgMastersDataSourceNew.Add(item);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dgMastersDataSourceNew;
            }
        }
        #endregion

        #endregion
    }
}
