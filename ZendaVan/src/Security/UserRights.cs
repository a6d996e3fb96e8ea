/*
 * Loads and edits a role's rights over menu items, one grid per tab (reports, settings and tools
 * here). Each Get button asks the database for the rows of one menu item type and parses the XML
 * attributes into UserRightsTransactionsData rows. A row is kept only when its Module, or failing
 * that its SubModule, appears in LoginUserSession._AppConfigModulesList. The Reports tab is then
 * topped up with menu items the rights query did not return. The Check All and Un Check All menu
 * items set a row's flags, and the search handlers keep per-textbox filter text in filterDict and
 * bind a filtered copy of a grid's collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GarlaRex.ControlFactory;
using GarlaRex.UserReports;

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TransType = TalleTor.LandevelEnums.TransType;

namespace ZendaVan.Security
{
    public partial class UserRights : UserControl
    {
        #region EventHandlers

        /// <summary>
        /// Fills the Reports grid for the role being edited and then shows the Reports tab. Rows
        /// come from three places in turn: the rights query, the dynamic menu and the
        /// generated-report menu.
        /// </summary>
        private void btnGetReports_Click(object sender, RoutedEventArgs e)
        {
            // Whether or not the check passes, the tab switch at the end still runs, so a failed
            // check shows the Reports tab with its previous contents.
            if (ValidTransaction())
            {
                XElement xmlMenuItemType = GetFilterXElementForMenuItemType((int)MenuItemTypeId.Reports);
                // The filter element built for the Reports menu item type goes to the rights
                // stored procedure as a SELECT; the reply is an XML string with one child element
                // per menu item.
                string response = dch.GetResultFromDataBase(SPName.GetUserRightsTransactionsData.ToString(), xmlMenuItemType, TransType.SELECT.ToString());
                // An empty or null reply leaves dgReportsDataSource and the grid exactly as they
                // were.
                if (!string.IsNullOrEmpty(response))
                {
                    XElement xmlResponse = XElement.Parse(response);
                    // Rebinding after the clear is needed because a search may have left dgReports
                    // showing a filtered copy rather than this collection.
                    dgReportsDataSource.Clear();
                    dgReports.ItemsSource = dgReportsDataSource;

                    foreach (XElement xele in xmlResponse.Elements())
                    {
                        UserRightsTransactionsData transData = new UserRightsTransactionsData();
                        // MenuItemId, MenuItemName and Module are read without a null check, so
                        // each row element must carry them; SubModule and the rights flags below
                        // are optional.
                        transData.MenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                        transData.MenuItemName = xele.Attribute("MenuItemName").Value;
                        transData.Module = xele.Attribute("Module").Value;
                        if (xele.Attribute("SubModule") != null)
                            transData.SubModule = xele.Attribute("SubModule").Value;

                        // Each right is stored as an integer string and becomes true when nonzero:
                        // "1" gives true and "0" gives false; a missing attribute leaves the flag
                        // at its default.
                        if (xele.Attribute("CanView") != null)
                            transData.View = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanView").Value));
                        if (xele.Attribute("CanPrintDesign") != null)
                            transData.PrintDesign = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanPrintDesign").Value));
                        if (xele.Attribute("CanPrint") != null)
                            transData.Print = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanPrint").Value));
                        if (xele.Attribute("CanConfiguration") != null)
                            transData.Configuration = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanConfiguration").Value));
                        if (xele.Attribute("CanExport") != null)
                            transData.Export = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanExport").Value));
                        if (xele.Attribute("CanEmail") != null)
                            transData.Email = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanEmail").Value));
                        if (xele.Attribute("CanCancel") != null)
                            transData.Cancel = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanCancel").Value));

                        // A row whose Module is in the configured module list is added straight
                        // away; the SubModule test below runs only when Module is not listed.
                        List<string> moduleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.Module)).ToList();
                        if (moduleNames != null && moduleNames.Count > 0)
                            dgReportsDataSource.Add(transData);
                        else
                        {
                            // When SubModule was not present it stays null, and comparing any
                            // listed name with null gives false, so such a row is dropped unless
                            // its Module matched.
                            List<string> subModuleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.SubModule)).ToList();
                            if (subModuleNames != null && subModuleNames.Count > 0)
                                dgReportsDataSource.Add(transData);
                        }
                    }

                    // The order matters: the dynamic and generated-report steps skip any
                    // MenuItemId already in the collection, so rows read from the rights query
                    // take precedence over the later sources.
                    MissedMenuItemIdsAddToDataSource((int)MenuItemTypeId.Reports, dgReportsDataSource);
                    GetDynamicReportsOrTransactionsData((int)MenuItemTypeId.Reports, dgReportsDataSource);
                    GetNewReportsGenerationMenu(dgReportsDataSource);
                }
            }
            // Index 2 is the Reports tab; the Settings and Tools handlers select 3 and 4.
            tabControlUserRights.SelectedIndex = 2;
        }

        /// <summary>
        /// Adds report menu items from NewReportGenerationHelper that are not yet in the grid,
        /// after the same module gate as the other sources. The parameter is the collection the
        /// Reports grid is bound to, so additions appear at once.
        /// </summary>
        void GetNewReportsGenerationMenu(ObservableCollection<UserRightsTransactionsData> dgReportsDataSource)
        {
            NewReportGenerationHelper reportGenHelper = new NewReportGenerationHelper();
            List<UserReportDetailsData> menuList = reportGenHelper.GetUserReportsMenu();
            if (menuList != null && menuList.Count > 0)
            {
                foreach (UserReportDetailsData data in menuList)
                {
                    // A menu entry is skipped when a row with the same id already exists, so an id
                    // that is present twice in the helper's menu is added once.
                    List<UserRightsTransactionsData> transRepList = dgReportsDataSource.Where(x => x.MenuItemId.Equals(Convert.ToInt32(data.MenuItem.Id))).ToList();
                    if (transRepList != null && transRepList.Count == 0)
                    {
                        // No rights flags are set, so these rows start with every right unchecked
                        // until the user ticks them.
                        UserRightsTransactionsData transData = new UserRightsTransactionsData();
                        transData.MenuItemId = Convert.ToInt32(data.MenuItem.Id);
                        transData.MenuItemName = data.MenuItem.Name;
                        transData.Module = data.Module.Name;
                        transData.SubModule = data.SubModule.Name;

                        // Here Module and SubModule names are read straight from the menu data;
                        // there is no null check on data.Module or data.SubModule before .Name.
                        List<string> moduleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(data.Module.Name)).ToList();
                        if (moduleNames != null && moduleNames.Count > 0)
                            dgReportsDataSource.Add(transData);
                        else
                        {
                            List<string> subModuleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(data.SubModule.Name)).ToList();
                            if (subModuleNames != null && subModuleNames.Count > 0)
                                dgReportsDataSource.Add(transData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the Reports handler for the Settings menu item type, then shows tab 3.
        /// Settings carry only the View, Save and Edit rights, and no dynamic or generated entries
        /// are merged in.
        /// </summary>
        private void btnGetSettings_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                XElement xmlMenuItemType = GetFilterXElementForMenuItemType((int)MenuItemTypeId.Settings);
                string response = dch.GetResultFromDataBase(SPName.GetUserRightsTransactionsData.ToString(), xmlMenuItemType, TransType.SELECT.ToString());
                if (!string.IsNullOrEmpty(response))
                {
                    XElement xmlResponse = XElement.Parse(response);
                    dgSettingsDataSource.Clear();
                    dgSettings.ItemsSource = dgSettingsDataSource;

                    foreach (XElement xele in xmlResponse.Elements())
                    {
                        UserRightsTransactionsData transData = new UserRightsTransactionsData();
                        transData.MenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                        transData.MenuItemName = xele.Attribute("MenuItemName").Value;
                        transData.Module = xele.Attribute("Module").Value;
                        if (xele.Attribute("SubModule") != null)
                            transData.SubModule = xele.Attribute("SubModule").Value;

                        // Flags are "0"/"1" integer strings as for reports; any other attribute on
                        // the element is ignored.
                        if (xele.Attribute("CanView") != null)
                            transData.View = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanView").Value));
                        if (xele.Attribute("CanSave") != null)
                            transData.Save = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanSave").Value));
                        if (xele.Attribute("CanEdit") != null)
                            transData.Edit = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanEdit").Value));

                        List<string> moduleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.Module)).ToList();
                        if (moduleNames != null && moduleNames.Count > 0)
                            dgSettingsDataSource.Add(transData);
                        else
                        {
                            List<string> subModuleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.SubModule)).ToList();
                            if (subModuleNames != null && subModuleNames.Count > 0)
                                dgSettingsDataSource.Add(transData);
                        }
                    }

                    // Only the missed-item step follows for settings, so this grid has rows from
                    // the rights query plus whatever that step adds.
                    MissedMenuItemIdsAddToDataSource((int)MenuItemTypeId.Settings, dgSettingsDataSource);
                }
            }
            tabControlUserRights.SelectedIndex = 3;
        }

        /// <summary>
        /// The Tools tab uses the Utilities menu item type; the rest matches the Settings handler,
        /// including the three rights read.
        /// </summary>
        private void btnGetTools_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                XElement xmlMenuItemType = GetFilterXElementForMenuItemType((int)MenuItemTypeId.Utilities);
                string response = dch.GetResultFromDataBase(SPName.GetUserRightsTransactionsData.ToString(), xmlMenuItemType, TransType.SELECT.ToString());
                if (!string.IsNullOrEmpty(response))
                {
                    XElement xmlResponse = XElement.Parse(response);
                    dgToolsDataSource.Clear();
                    dgTools.ItemsSource = dgToolsDataSource;

                    foreach (XElement xele in xmlResponse.Elements())
                    {
                        UserRightsTransactionsData transData = new UserRightsTransactionsData();
                        transData.MenuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                        transData.MenuItemName = xele.Attribute("MenuItemName").Value;
                        transData.Module = xele.Attribute("Module").Value;
                        if (xele.Attribute("SubModule") != null)
                            transData.SubModule = xele.Attribute("SubModule").Value;

                        if (xele.Attribute("CanView") != null)
                            transData.View = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanView").Value));
                        if (xele.Attribute("CanSave") != null)
                            transData.Save = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanSave").Value));
                        if (xele.Attribute("CanEdit") != null)
                            transData.Edit = Convert.ToBoolean(Convert.ToInt32(xele.Attribute("CanEdit").Value));

                        List<string> moduleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.Module)).ToList();
                        if (moduleNames != null && moduleNames.Count > 0)
                            dgToolsDataSource.Add(transData);
                        else
                        {
                            List<string> subModuleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.SubModule)).ToList();
                            if (subModuleNames != null && subModuleNames.Count > 0)
                                dgToolsDataSource.Add(transData);
                        }
                    }

                    MissedMenuItemIdsAddToDataSource((int)MenuItemTypeId.Utilities, dgToolsDataSource);
                }
            }
            // Tab index 4 is the Tools tab.
            tabControlUserRights.SelectedIndex = 4;
        }

        /// <summary>
        /// Appends menu items from the dynamic menu procedure whose MenuItemTypeId equals the given
        /// type and whose UserMenuItemId is not yet in dataSource. Only name and module fields are
        /// filled, so added rows have every right unchecked.
        /// </summary>
        void GetDynamicReportsOrTransactionsData(int menuItemTypeId, ObservableCollection<UserRightsTransactionsData> dataSource)
        {
            // The request is an empty Data element; the DYNAMIC transaction type makes the
            // procedure return every dynamic menu item, and the type filter is applied here in
            // memory.
            XElement xmlData = new XElement("Data");
            string xml = dch.GetResultFromDataBase(SPName.SSP_FillMenu.ToString(), xmlData, TransType.DYNAMIC.ToString());
            if (!string.IsNullOrEmpty(xml))
            {
                XElement xmlDynamicReports = XElement.Parse(xml);
                if (xmlDynamicReports.HasElements)
                {
                    // Every child element is parsed for MenuItemTypeId during the filter, so each
                    // must carry that attribute; for example with menuItemTypeId set to the
                    // Reports value, only children with that same number are kept.
                    List<XElement> xmlList = xmlDynamicReports.Elements().Where(x => Convert.ToInt32(x.Attribute("MenuItemTypeId").Value).Equals(menuItemTypeId)).ToList();
                    if (xmlList != null && xmlList.Count > 0)
                    {
                        foreach (XElement xele in xmlList)
                        {
                            // The duplicate test compares against the rows already bound,
                            // including those added earlier in this loop, so repeated ids in the
                            // reply produce one row.
                            List<UserRightsTransactionsData> transRepList = dataSource.Where(x => x.MenuItemId
                                                                                                .Equals(Convert.ToInt32(xele.Attribute("UserMenuItemId").Value))).ToList();
                            if (transRepList != null && transRepList.Count == 0)
                            {
                                UserRightsTransactionsData transData = new UserRightsTransactionsData();
                                // Dynamic menu elements name their id and caption UserMenuItemId
                                // and UserMenuItemName, unlike the MenuItemId and MenuItemName
                                // attributes of the rights query.
                                transData.MenuItemId = Convert.ToInt32(xele.Attribute("UserMenuItemId").Value);
                                transData.MenuItemName = xele.Attribute("UserMenuItemName").Value;

                                transData.Module = xele.Attribute("Module").Value;
                                if (xele.Attribute("SubModule") != null)
                                    transData.SubModule = xele.Attribute("SubModule").Value;

                                // Same gate as the other sources: Module first, then SubModule,
                                // and a row with neither listed is not added.
                                List<string> moduleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.Module)).ToList();
                                if (moduleNames != null && moduleNames.Count > 0)
                                    dataSource.Add(transData);
                                else
                                {
                                    List<string> subModuleNames = LoginUserSession._AppConfigModulesList.Where(x => x.Equals(transData.SubModule)).ToList();
                                    if (subModuleNames != null && subModuleNames.Count > 0)
                                        dataSource.Add(transData);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Clear button only delegates to ClearMechanism.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearMechanism();
        }

        /// <summary>
        /// Resets the role selection and empties all five grids. Each grid is rebound to its own
        /// collection because a search may have pointed it at a filtered copy; filterDict and the
        /// filter textboxes are left as they are.
        /// </summary>
        private void ClearMechanism()
        {
            // Clearing the combo text drops the chosen role, so the Get buttons start from no
            // selected role.
            comboUserRole.Text = null;

            dgMastersDataSource.Clear();
            dgMasters.ItemsSource = dgMastersDataSource;

            dgTransactionsDataSource.Clear();
            dgTransactions.ItemsSource = dgTransactionsDataSource;

            dgReportsDataSource.Clear();
            dgReports.ItemsSource = dgReportsDataSource;

            dgSettingsDataSource.Clear();
            dgSettings.ItemsSource = dgSettingsDataSource;

            dgToolsDataSource.Clear();
            dgTools.ItemsSource = dgToolsDataSource;
        }

        /// <summary>
        /// Builds a light-yellow context menu with two entries, Check All and Un Check All, whose
        /// click handlers set the flags of the row under the current cell of the grid held in dg.
        /// </summary>
        private ContextMenu ApplyContextMenu()
        {
            ContextMenu cm = new ContextMenu();

            MenuItem mi = new MenuItem();
            MenuItem miUnCheck = new MenuItem();

            mi.Name = "CheckAll";
            mi.Header = "Check All";
            mi.Click += checkAllMenuItem_Click;
            cm.Items.Add(mi);

            miUnCheck.Name = "UnCheckAll";
            miUnCheck.Header = "Un Check All";
            miUnCheck.Click += unCheckAllMenuItem_Click;
            cm.Items.Add(miUnCheck);

            // The background is set in code because the menu is created here rather than declared
            // in markup.
            cm.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightYellow);

            return cm;
        }

        /// <summary>
        /// Sets all thirteen rights flags of the current row to false, including the rights that
        /// Check All withholds from operators.
        /// </summary>
        private void unCheckAllMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // dg must already have been assigned for this to do anything; with it null the click
            // is ignored.
            if (dg != null)
            {
                // The row is taken from the grid's current cell, so the action applies to the row
                // the user last clicked, not to every selected row.
                UserRightsTransactionsData rowItem = (dg.CurrentCell.Item as UserRightsTransactionsData);
                if (rowItem != null)
                {
                    rowItem.View = false;
                    rowItem.Save = false;
                    rowItem.Edit = false;
                    rowItem.PrintDesign = false;
                    rowItem.Print = false;
                    rowItem.Reprint = false;
                    rowItem.Configuration = false;
                    rowItem.Cancel = false;
                    rowItem.Delete = false;
                    rowItem.Email = false;
                    rowItem.Export = false;
                    rowItem.EditAuth = false;
                    rowItem.DeleteAuth = false;
                }

                // dg is cleared even when the cell held no data row, so each menu use needs dg to
                // be assigned again before the next click.
                dg = null;
            }
        }

        /// <summary>
        /// Sets the rights flags of the current row to true. Edit, Delete, EditAuth and DeleteAuth
        /// are granted only when the role being edited is not an operator.
        /// </summary>
        private void checkAllMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (dg != null)
            {
                UserRightsTransactionsData rowItem = (dg.CurrentCell.Item as UserRightsTransactionsData);
                if (rowItem != null)
                {
                    // View, Save, PrintDesign, Print, Reprint, Configuration, Cancel, Email and
                    // Export are granted for every role type.
                    rowItem.View = true;
                    rowItem.Save = true;

                    rowItem.PrintDesign = true;
                    rowItem.Print = true;
                    rowItem.Reprint = true;
                    rowItem.Configuration = true;
                    rowItem.Cancel = true;
                    rowItem.Email = true;
                    rowItem.Export = true;

                    // For an operator role the edit and delete flags keep whatever value they
                    // already had; they are not set to false here.
                    if (_userRoleTypeId != (int)UserRoleType.Operator_4_1)
                    {
                        rowItem.Edit = true;
                        rowItem.Delete = true;
                        rowItem.EditAuth = true;
                        rowItem.DeleteAuth = true;
                    }
                }
                // As in Un Check All, dg is reset after each use.
                dg = null;
            }
        }

        #endregion

        #region Search
        /// <summary>
        /// Records the textbox's filter in filterDict, then returns a new collection of the rows of
        /// dgDataSource that pass every stored filter for the named grid. The source collection is
        /// not changed, so the caller binds the returned copy and the full list stays available for
        /// the next search.
        /// </summary>
        private ObservableCollection<UserRightsTransactionsData> DoSearch(TextBox textBox, ObservableCollection<UserRightsTransactionsData> dgDataSource,
                                            string Variable)
        {
            ObservableCollection<UserRightsTransactionsData> itemSource = new ObservableCollection<UserRightsTransactionsData>();
            // The textbox name is the filter key, so each box keeps one entry and typing new text
            // replaces the old value.
            string Colvalue = textBox.Name;

            // Text is lowercased before it is stored; an empty box removes its entry, which drops
            // that filter from later searches.
            string headerValue = textBox.Text.ToLower();
            if (!string.IsNullOrEmpty(headerValue))
            {
                if (filterDict.ContainsKey(Colvalue))
                    filterDict[Colvalue] = headerValue;
                else
                    filterDict.Add(Colvalue, headerValue);
            }
            else
                filterDict.Remove(Colvalue);

            // With a null source an empty collection is returned, and the caller then binds an
            // empty grid.
            if (dgDataSource != null)
            {
                List<UserRightsTransactionsData> filterList = GetFilterList(dgDataSource, Variable);
                if (filterList != null && filterList.Count > 0)
                {
                    foreach (var rowItem in filterList)
                    {
                        itemSource.Add(rowItem);
                    }
                }
            }

            return itemSource;
        }

        /// <summary>
        /// Starts from every row of dgDataSource and narrows the list once for each stored filter
        /// that belongs to the grid named by var, so the filters combine as AND. Entries from the
        /// other grids' boxes stay in filterDict but match no branch here and are skipped.
        /// </summary>
        private List<UserRightsTransactionsData> GetFilterList(ObservableCollection<UserRightsTransactionsData> dgDataSource, string var)
        {
            List<UserRightsTransactionsData> filterList = dgDataSource.ToList();

            ReportFilterHelper reportFilterHelper = new ReportFilterHelper();
            string headerText = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                // Each branch reads the filter mode from the matching column's ButtonContent,
                // which lvheaderModule_SelectionChanged sets, and passes it with the property name
                // and the stored lowercase text to GetStringFilterList.
                foreach (var key in filterDict.Keys)
                {
                    string controlName = key.ToString();

                    // Module filters drop "txt" to get the header name and the whole prefix to
                    // get the property. For example, "txtTModule" looks up "headerTModule" and
                    // filters on Module; "txtModule" gives both by removing three characters. The
                    // tools box removes four and reads "headerModule", the column its list sets.
                    if (controlName == "txtModule" && var == "Reports")
                    {
                        headerText = ((dgReports.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 3), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtTModule" && var == "Transactions")
                    {
                        // "txtTModule" loses "txt" for the header lookup, giving "headerTModule",
                        // and loses "txtT" for the property, giving "Module".
                        headerText = ((dgTransactions.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtMModule" && var == "Masters")
                    {
                        headerText = ((dgMasters.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtSModule" && var == "Settings")
                    {
                        headerText = ((dgSettings.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtUModule" && var == "Tools")
                    {
                        // Unlike the other module boxes, the tools box strips four characters for
                        // the header too, so it reads "headerModule" on dgTools.
                        headerText = ((dgTools.FindName("header" + controlName.Remove(0, 4))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtRMenuItemName" && var == "Reports")
                    {
                        // For menu item names the header keeps the grid letter and the property
                        // does not: "txtRMenuItemName" looks up "headerRMenuItemName" and filters
                        // on "MenuItemName".
                        headerText = ((dgReports.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtTMenuItemName" && var == "Transactions")
                    {
                        headerText = ((dgTransactions.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtMMenuItemName" && var == "Masters")
                    {
                        headerText = ((dgMasters.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtSMenuItemName" && var == "Settings")
                    {
                        headerText = ((dgSettings.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                    else if (controlName == "txtUMenuItemName" && var == "Tools")
                    {
                        headerText = ((dgTools.FindName("header" + controlName.Remove(0, 3))) as EntryDataGridTextColumn).ButtonContent;
                        filterList = reportFilterHelper.GetStringFilterList(headerText, filterList, controlName.Remove(0, 4), filterDict[controlName]).
                                        Cast<UserRightsTransactionsData>().ToList();
                    }
                }
            }

            return filterList;
        }

        /// <summary>
        /// Runs the Reports search when Enter is pressed and binds the filtered copy to dgReports;
        /// other keys only record the textbox.
        /// </summary>
        private void txtModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<UserRightsTransactionsData> itemSource = DoSearch(sender as TextBox, dgReportsDataSource, "Reports");
                dgReports.ItemsSource = itemSource;
            }

            // Every textbox that receives a key press is kept once in textBoxList, whether or not
            // a search ran.
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
                textBoxList.Add(tb);
        }

        /// <summary>
        /// Copies the choice made in a header's list into the column's ButtonContent, which
        /// GetFilterList later reads as the filter mode. The column is found by dropping "lv" from
        /// the list's name, so "lvheaderModule" maps to the "headerModule" column of dgReports.
        /// </summary>
        private void lvheaderModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string controlName = (sender as ListView).Name;
            EntryDataGridTextColumn tbColumn = (dgReports.FindName(controlName.Remove(0, 2))) as EntryDataGridTextColumn;
            // Remove(1) keeps only the first character of the selected item's content, for example
            // "Abc" becomes "A".
            string strVal = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            tbColumn.ButtonContent = strVal;
        }

        /// <summary>
        /// Opens the header column's popup if closed and closes it if open. The column is found by
        /// dropping "btn" from the button's name, so "btnheaderModule" maps to "headerModule" in
        /// dgReports.
        /// </summary>
        private void btnheaderModule_Click(object sender, RoutedEventArgs e)
        {
            string controlName = (sender as System.Windows.Controls.Button).Name;
            EntryDataGridTextColumn buttonColumn = (dgReports.FindName(controlName.Remove(0, 3))) as EntryDataGridTextColumn;
            if (!buttonColumn.PopupOpen)
                buttonColumn.PopupOpen = true;
            else
                buttonColumn.PopupOpen = false;
        }
        #endregion

    }
}
