using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace ZendaVan.Security
{
    /// <summary>
    /// The user rights screen's members that no other piece holds: the check-all menus of the
    /// transactions, reports, settings and tools columns, the loads of the masters and
    /// transactions tabs, the menu items the database did not return, and the save of the rights.
    /// </summary>
    public partial class UserRights : UserControl
    {
        private static readonly string[] RightNames = { "View", "Save", "Edit", "Delete", "Print", "PrintDesign", "Reprint",
                                                        "Configuration", "Export", "Email", "Cancel", "EditAuth", "DeleteAuth" };

        private bool ValidTransaction()
        {
            CommonMstData role = comboUserRole.SelectedItem as CommonMstData;
            if (role == null || role.Id <= 0)
            {
                msh.MessageBox(MessageType.Warning, "Please select the User Role.");
                comboUserRole.Focus();
                return false;
            }
            return true;
        }

        private bool IsConfiguredModule(UserRightsTransactionsData data)
        {
            return LoginUserSession._AppConfigModulesList.Any(x => x.Equals(data.Module)) ||
                   LoginUserSession._AppConfigModulesList.Any(x => x.Equals(data.SubModule));
        }

        /// <summary>
        /// Adds the menu items of this type that the role has no rights row for yet, all rights off.
        /// </summary>
        private void MissedMenuItemIdsAddToDataSource(int menuItemTypeId, ObservableCollection<UserRightsTransactionsData> dataSource)
        {
            foreach (UserRightsTransactionsData menu in defaultMenuList.Where(x => x.MenuItemTypeId.Equals(menuItemTypeId)))
            {
                if (dataSource.Any(x => x.MenuItemId.Equals(menu.MenuItemId)))
                    continue;
                UserRightsTransactionsData transData = new UserRightsTransactionsData();
                transData.MenuItemId = menu.MenuItemId;
                transData.MenuItemName = menu.MenuItemName;
                transData.MenuItemTypeId = menu.MenuItemTypeId;
                transData.Module = menu.Module;
                transData.SubModule = menu.SubModule;
                if (IsConfiguredModule(transData))
                    dataSource.Add(transData);
            }
        }

        /// <summary>
        /// Reads the role's rows of one menu item type into the grid's source, each right from its
        /// "Can" attribute, as the reports and settings loads read theirs.
        /// </summary>
        private void LoadRights(int menuItemTypeId, ObservableCollection<UserRightsTransactionsData> dataSource)
        {
            XElement xmlMenuItemType = GetFilterXElementForMenuItemType(menuItemTypeId);
            string response = dch.GetResultFromDataBase(SPName.GetUserRightsTransactionsData.ToString(), xmlMenuItemType, TransType.SELECT.ToString());
            if (string.IsNullOrEmpty(response))
                return;
            dataSource.Clear();
            foreach (XElement xele in XElement.Parse(response).Elements())
            {
                UserRightsTransactionsData transData = new UserRightsTransactionsData();
                transData.MenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                transData.MenuItemName = xele.Attribute("MenuItemName").Value;
                transData.MenuItemTypeId = menuItemTypeId;
                transData.Module = xele.Attribute("Module").Value;
                if (xele.Attribute("SubModule") != null)
                    transData.SubModule = xele.Attribute("SubModule").Value;
                foreach (string right in RightNames)
                {
                    if (xele.Attribute("Can" + right) != null)
                        typeof(UserRightsTransactionsData).GetProperty(right).SetValue(transData, Convert.ToBoolean(Convert.ToInt32(xele.Attribute("Can" + right).Value)));
                }
                if (IsConfiguredModule(transData))
                    dataSource.Add(transData);
            }
            MissedMenuItemIdsAddToDataSource(menuItemTypeId, dataSource);
        }

        private void btnGetMasters_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                LoadRights((int)MenuItemTypeId.mniMasterMenu, dgMastersDataSource);
                dgMasters.ItemsSource = dgMastersDataSource;
            }
            tabControlUserRights.SelectedIndex = 0;
        }

        private void btnGetTransactions_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                LoadRights((int)MenuItemTypeId.Transaction, dgTransactionsDataSource);
                dgTransactions.ItemsSource = dgTransactionsDataSource;
                GetDynamicReportsOrTransactionsData((int)MenuItemTypeId.Transaction, dgTransactionsDataSource);
            }
            tabControlUserRights.SelectedIndex = 1;
        }

        /// <summary>
        /// Saves the rows of every loaded tab for the selected role, each right as a 0/1 "Can"
        /// attribute, in the URData/UR layout the loads send.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidTransaction())
                return;
            long roleId = (comboUserRole.SelectedItem as CommonMstData).Id;
            XElement urData = new XElement("URData");
            foreach (var source in new[] { dgMastersDataSource, dgTransactionsDataSource, dgReportsDataSource, dgSettingsDataSource, dgToolsDataSource })
            {
                foreach (UserRightsTransactionsData row in source)
                {
                    XElement ur = new XElement("UR", new XAttribute("UserRoleId", roleId), new XAttribute("MenuItemId", row.MenuItemId));
                    foreach (string right in RightNames)
                        ur.Add(new XAttribute("Can" + right, Convert.ToInt32((bool)typeof(UserRightsTransactionsData).GetProperty(right).GetValue(row))));
                    urData.Add(ur);
                }
            }
            if (!urData.HasElements)
                return;
            // An empty result means the save went through, as on the other save screens.
            if (string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.GetUserRightsTransactionsData.ToString(), urData, TransType.SetUserRightsData.ToString())))
                msh.MessageBox(MessageType.Information, "User Rights Saved Successfully.");
        }

        /// <summary>
        /// Gives a check box column a header with a "Check All" / "Uncheck All" menu over the rows
        /// the grid's filters show, as the masters' columns have.
        /// </summary>
        private void SetCheckAllHeader(DataGridColumn column, string caption, DataGrid grid, ObservableCollection<UserRightsTransactionsData> source,
                                       string variable, Action<UserRightsTransactionsData, bool> setRight)
        {
            ContextMenu menu = new ContextMenu() { Background = new SolidColorBrush(Colors.LightYellow) };
            foreach (bool value in new[] { true, false })
            {
                MenuItem mi = new MenuItem() { Header = value ? "Check All" : "Uncheck All" };
                mi.Click += (s, e) =>
                {
                    if (source.Count == 0)
                        return;
                    ObservableCollection<UserRightsTransactionsData> shown = new ObservableCollection<UserRightsTransactionsData>();
                    foreach (UserRightsTransactionsData item in GetFilterList(source, variable))
                    {
                        setRight(item, value);
                        shown.Add(item);
                    }
                    grid.ItemsSource = null;
                    grid.ItemsSource = shown;
                };
                menu.Items.Add(mi);
            }
            column.Header = new TextBlock() { Text = caption, Margin = new Thickness(20, 0, 0, 0), ContextMenu = menu };
        }

        private void TransactionsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            SetCheckAllHeader(dgtcTransactionView, "View", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.View = v);
            SetCheckAllHeader(dgtcTransactionSave, "Save", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Save = v);
            SetCheckAllHeader(dgtcTransactionEdit, "Edit", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Edit = v);
            SetCheckAllHeader(dgtcTransactionDelete, "Delete", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Delete = v);
            SetCheckAllHeader(dgtcTransactionPrint, "Print", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Print = v);
            SetCheckAllHeader(dgtcTransactionReprint, "Reprint", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Reprint = v);
            SetCheckAllHeader(dgtcTransactionPrintDesign, "Print Design", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.PrintDesign = v);
            SetCheckAllHeader(dgtcTransactionConfiguration, "Configuration", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Configuration = v);
            SetCheckAllHeader(dgtcTransactionCancel, "Cancel", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.Cancel = v);
            SetCheckAllHeader(dgtcTransactionEditAuth, "Edit Auth", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.EditAuth = v);
            SetCheckAllHeader(dgtcTransactionDeleteAuth, "Delete Auth", dgTransactions, dgTransactionsDataSource, "Transactions", (x, v) => x.DeleteAuth = v);
        }

        private void ReportsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            SetCheckAllHeader(dgtcReportView, "View", dgReports, dgReportsDataSource, "Reports", (x, v) => x.View = v);
            SetCheckAllHeader(dgtcReportPrintDesign, "Print Design", dgReports, dgReportsDataSource, "Reports", (x, v) => x.PrintDesign = v);
            SetCheckAllHeader(dgtcReportPrint, "Print", dgReports, dgReportsDataSource, "Reports", (x, v) => x.Print = v);
            SetCheckAllHeader(dgtcReportConfiguration, "Configuration", dgReports, dgReportsDataSource, "Reports", (x, v) => x.Configuration = v);
            SetCheckAllHeader(dgtcReportExport, "Export", dgReports, dgReportsDataSource, "Reports", (x, v) => x.Export = v);
            SetCheckAllHeader(dgtcReportEmail, "Email", dgReports, dgReportsDataSource, "Reports", (x, v) => x.Email = v);
            SetCheckAllHeader(dgtcReportCancel, "Cancel", dgReports, dgReportsDataSource, "Reports", (x, v) => x.Cancel = v);
        }

        private void SettingsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            SetCheckAllHeader(dgtcSettingView, "View", dgSettings, dgSettingsDataSource, "Settings", (x, v) => x.View = v);
            SetCheckAllHeader(dgtcSettingSave, "Save", dgSettings, dgSettingsDataSource, "Settings", (x, v) => x.Save = v);
            SetCheckAllHeader(dgtcSettingEdit, "Edit", dgSettings, dgSettingsDataSource, "Settings", (x, v) => x.Edit = v);
        }

        private void ToolsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            SetCheckAllHeader(dgtcToolView, "View", dgTools, dgToolsDataSource, "Tools", (x, v) => x.View = v);
            SetCheckAllHeader(dgtcToolSave, "Save", dgTools, dgToolsDataSource, "Tools", (x, v) => x.Save = v);
            SetCheckAllHeader(dgtcToolEdit, "Edit", dgTools, dgToolsDataSource, "Tools", (x, v) => x.Edit = v);
        }
    }
}
