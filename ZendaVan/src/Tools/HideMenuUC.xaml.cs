/*
 * Lets the user mark the logged-in session's menu items as hidden and save that choice through a
 * stored procedure. On construction the session's menu items are split by MenuItemTypeId into
 * three grids (masters 1, transactions 2, reports 3). Each grid is bound to a view-model
 * collection of MenuConfigurationData rows that carry an editable Hide flag. Header buttons and
 * list views set a one-character value per column, and pressing Return in a header text box stores
 * that box's text in filterDict and rebinds its grid to the rows that pass every active filter for
 * that grid. Check All and Uncheck All in each Hide header's context menu change the flag on the
 * filtered rows only, while Save sends every row of all three collections one call at a time and
 * Clear sends a single Value 0 request.
 */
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
using GarlaRex;
using GarlaRex.ControlFactory;
using System.Windows.Media;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Data;
using GarlaRex.Helpers;
using System.Reflection;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Interaction logic for HideMenuUC.xaml
    /// </summary>
    public partial class HideMenuUC : UserControl
    {
        /// <summary>
        /// Window built around this control in the constructor, titled "Hide Menu" and sized 900
        /// wide by 800 high; it is public, so code outside the class can reach it.
        /// </summary>
        public CustomWindow cwin = null;
        /// <summary>
        /// Holds the three full row collections. Save reads these collections rather than the
        /// grids' current ItemsSource, so rows hidden by a filter are still saved.
        /// </summary>
        private MenuConfigurationViewModel _viewModel = null;

        /// <summary>
        /// Active filters, keyed by the header text box's name (for example "txtMName"), with that
        /// box's text in lower case as the value. A box whose text is emptied is removed, so only
        /// non-empty filters are ever applied.
        /// </summary>
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Each header text box that has received a key press, added at most once.
        /// </summary>
        List<TextBox> textBoxList = null;

        GarlaRex.Helpers.ConfigurationHelper ch = null;
        /// <summary>
        /// Runs sp_Execute_Menu for Save and Clear; the calling code treats an empty result string
        /// as success.
        /// </summary>
        private DataConnHelper dch = null;
        /// <summary>
        /// Shows the success messages after Save and Clear.
        /// </summary>
        private MSGHelper msh;

        public HideMenuUC()
        {
            InitializeComponent();

            _viewModel = new MenuConfigurationViewModel();
            textBoxList = new List<TextBox>();
            filterDict = new Dictionary<string, string>();
            
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            this.dch = new DataConnHelper();
            this.msh = new MSGHelper();
         
            cwin = new CustomWindow(this, "", "", "Hide Menu");           
            cwin.Height = 800;
            cwin.Width = 900;
            // Must run only once, because it appends to the view-model collections; a second call
            // would duplicate every row in all three grids.
            GetBodyDataSources();
            dgMasters.LoadingRow += dgMasters_LoadingRow;
            // Each grid gets its own Hide header with a context menu; the columns dgtcMastersHide,
            // dgtcTransactionsHide and dgtcReportsHide must exist once InitializeComponent has
            // run.
            MastersDataGridCheckBoxColumnsContextMenuMechanism();
            dgTransactions.LoadingRow += dgTransactions_LoadingRow;
            TransactionsDataGridCheckBoxColumnsContextMenuMechanism();
            dgReports.LoadingRow += dgReports_LoadingRow;
            ReportsDataGridCheckBoxColumnsContextMenuMechanism();
        }

        /// <summary>
        /// Shows the row's 1-based position in the grid's current ItemsSource as its header, so
        /// index 0 reads "1". After a filter the numbers count the filtered rows, not the full
        /// list.
        /// </summary>
        private void dgReports_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same 1-based row numbering as the Reports grid, applied to the Transactions grid.
        /// </summary>
        private void dgTransactions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same 1-based row numbering as the Reports grid, applied to the Masters grid.
        /// </summary>
        private void dgMasters_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Copies the name, module and hide flag of each session menu item into a new row, and
        /// keeps the item itself in MenuItemData, which Save later reads for the id, name, parent
        /// id and module. Items whose MenuItemTypeId is not 1, 2 or 3 appear in no grid.
        /// </summary>
        private void GetBodyDataSources()
        {
            // Type id 1 selects the masters; Where keeps the order of the session list, so the
            // rows appear in that order.
            List<LandevelMenuItemData> masters = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(1)).ToList();

            foreach (LandevelMenuItemData master in masters)
            {
                MenuConfigurationData menuConfigurationData = new MenuConfigurationData();
                menuConfigurationData.MenuItemData = master;
                menuConfigurationData.Name = master.MenuItemName;
                menuConfigurationData.Module = master.Module;
                // Hide starts from the stored MenuItemHide value; only this copy is changed by the
                // grid and the Check All and Uncheck All commands.
                menuConfigurationData.Hide = master.MenuItemHide;              

                _viewModel.dgMastersDataSource.Add(menuConfigurationData);
            }
            dgMasters.ItemsSource = _viewModel.dgMastersDataSource;

            // Type id 2 selects the transactions, built the same way as the masters.
            List<LandevelMenuItemData> transactions = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(2)).ToList();

            foreach (LandevelMenuItemData transaction in transactions)
            {
                MenuConfigurationData menuConfigurationData = new MenuConfigurationData();
                menuConfigurationData.MenuItemData = transaction;
                menuConfigurationData.Name = transaction.MenuItemName;
                menuConfigurationData.Module = transaction.Module;
                menuConfigurationData.Hide = transaction.MenuItemHide;

                _viewModel.dgTransactionsDataSource.Add(menuConfigurationData);
            }
            dgTransactions.ItemsSource = _viewModel.dgTransactionsDataSource;
            
            // Type id 3 selects the reports, built the same way as the masters.
            List<LandevelMenuItemData> reports = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(3)).ToList();

            foreach (LandevelMenuItemData report in reports)
            {
                MenuConfigurationData menuConfigurationData = new MenuConfigurationData();
                menuConfigurationData.MenuItemData = report;
                menuConfigurationData.Name = report.MenuItemName;
                menuConfigurationData.Module = report.Module;
                menuConfigurationData.Hide = report.MenuItemHide;

                _viewModel.dgReportsDataSource.Add(menuConfigurationData);
            }
            dgReports.ItemsSource = _viewModel.dgReportsDataSource;
        }      

        /// <summary>
        /// Builds one Menu element per row: masters first, then transactions, then reports. Each
        /// element takes the id, name, parent id and module from the original menu item and the
        /// hide flag from the row's edited Hide.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            List<XElement> values = new List<XElement>();

           
            foreach (MenuConfigurationData entryVM in _viewModel.dgMastersDataSource)
            {
                XElement element = new XElement("Menu",
                   new XAttribute("MenuItemId", entryVM.MenuItemData.MenuItemId),
                  new XAttribute("MenuItemName", entryVM.MenuItemData.MenuItemName),
                  new XAttribute("MenuItemParentId", entryVM.MenuItemData.MenuItemParentId),
                  new XAttribute("Module", entryVM.MenuItemData.Module),
                  new XAttribute("MenuItemHide", entryVM.Hide)
                   );

                values.Add(element);
            }

            foreach (MenuConfigurationData entryVM in _viewModel.dgTransactionsDataSource)
            {
                XElement element = new XElement("Menu",
                   new XAttribute("MenuItemId", entryVM.MenuItemData.MenuItemId),
                  new XAttribute("MenuItemName", entryVM.MenuItemData.MenuItemName),
                  new XAttribute("MenuItemParentId", entryVM.MenuItemData.MenuItemParentId),
                  new XAttribute("Module", entryVM.MenuItemData.Module),
                  new XAttribute("MenuItemHide", entryVM.Hide)
                   );

                values.Add(element);
            }
            
            foreach (MenuConfigurationData entryVM in _viewModel.dgReportsDataSource)
            {
                XElement element = new XElement("Menu",
                   new XAttribute("MenuItemId", entryVM.MenuItemData.MenuItemId),
                  new XAttribute("MenuItemName", entryVM.MenuItemData.MenuItemName),
                  new XAttribute("MenuItemParentId", entryVM.MenuItemData.MenuItemParentId),
                  new XAttribute("Module", entryVM.MenuItemData.Module),
                  new XAttribute("MenuItemHide", entryVM.Hide)
                   );

                values.Add(element);
            }

            // result stays empty unless a call returns text, and an empty result is read as
            // success.
            string result = string.Empty;
            if (values.Count > 0)
            {
                foreach (XElement element in values)
                {
                    // Each row is sent to the stored procedure in its own call, marked with Value
                    // 1. The first failing row's result is kept, so any failure stops the success
                    // message from appearing.
                    element.Add(new XAttribute("Value", 1));
                    // Every row is sent with the same procedure name and the HideMenu transaction
                    // type, so the number of calls equals the total row count.
                    string rowResult = dch.GetResultFromDataBase(SPName.sp_Execute_Menu.ToString(), element, TransType.HideMenu.ToString());
                    if (String.IsNullOrEmpty(result))
                        result = rowResult;
                }
            }
            else
            {
                // When there are no rows at all, a single bare Menu element with Value 0 is sent
                // instead. This is the same request that Clear sends.
                XElement element = new XElement("Menu");
                element.Add(new XAttribute("Value", 0));
                result = dch.GetResultFromDataBase(SPName.sp_Execute_Menu.ToString(), element, TransType.HideMenu.ToString());
            }
            // The message appears only when every call returned an empty string. A non-empty
            // result shows nothing from this method.
            if (String.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Hide Menu Saved Successfully.");
            }
        }

        /// <summary>
        /// Sends one Menu element carrying only Value 0 to the same procedure and transaction type
        /// that Save uses. The grids and the view model are left as they are, so the rows keep
        /// showing their current Hide values.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            XElement element = new XElement("Menu");
            element.Add(new XAttribute("Value", 0));
            string result = dch.GetResultFromDataBase(SPName.sp_Execute_Menu.ToString(), element, TransType.HideMenu.ToString());

            if (String.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Hide Menu Cleared Successfully.");
            }
        }

        /// <summary>
        /// Toggles the popup of the Masters column whose name is the button's name minus its first
        /// three characters, so "btnheaderMModule" finds "headerMModule". The cast needs that
        /// column to exist in the grid's name scope.
        /// </summary>
        private void btnheaderMModule_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = (dgMasters.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn);

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        /// <summary>
        /// Same toggle as the Masters version, but the column is looked up in dgTransactions.
        /// </summary>
        private void btnheaderTModule_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = dgTransactions.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn;

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        /// <summary>
        /// Same toggle, but the column is looked up in dgReports.
        /// </summary>
        private void btnheaderModule_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = dgReports.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn;

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        private void btnheaderSModule_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Drops "lv" from the list view's name ("lvheaderMModule" becomes "headerMModule") to find
        /// the column. It then stores only the first character of the selected item's text as
        /// ButtonContent, which GetFilterList later passes to GetStringFilterList; an item reading
        /// "Abc" gives "A". The selected item must be a ListViewItem whose text has at least one
        /// character.
        /// </summary>
        private void lvheaderMModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lvName = (sender as ListView).Name;
            EntryDataGridTextColumn s = dgMasters.FindName(lvName.Remove(0, 2)) as EntryDataGridTextColumn;
            string second = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            s.ButtonContent = second;
        }

        /// <summary>
        /// Same as the Masters version, but the column is looked up in dgTransactions.
        /// </summary>
        private void lvheaderTModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lvName = (sender as ListView).Name;
            EntryDataGridTextColumn s = dgTransactions.FindName(lvName.Remove(0, 2)) as EntryDataGridTextColumn;
            string second = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            s.ButtonContent = second;
        }

        private void lvheaderSModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Only Return runs the search and rebinds dgMasters to the filtered copy. Any other key
        /// just records the box, so typing alone does not change the grid.
        /// </summary>
        private void txtMModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgMastersDataSource, "Masters");
                dgMasters.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }

        /// <summary>
        /// Same as the Masters handler, but it filters and rebinds dgTransactions.
        /// </summary>
        private void txtTModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgTransactionsDataSource, "Transactions");
                dgTransactions.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }

        /// <summary>
        /// Same as the Masters handler, but it filters and rebinds dgReports.
        /// </summary>
        private void txtModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgReportsDataSource, "Reports");
                dgReports.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }

        /// <summary>
        /// First updates filterDict for this box, then filters the full source with every stored
        /// filter that belongs to the grid named by Variable, so filters typed in other columns of
        /// the same grid still apply. Returns a new collection; a null source gives an empty one.
        /// </summary>
        private ObservableCollection<MenuConfigurationData> DoSearch(TextBox textBox, ObservableCollection<MenuConfigurationData> dgDataSource, string Variable)
        {
            ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();

            string key = textBox.Name;
            // Filter text is stored in lower case, so "Sales" is kept as "sales".
            string filterString = textBox.Text.ToLower();
            if (!string.IsNullOrEmpty(filterString))
            {
                if (filterDict.ContainsKey(key))
                {
                    filterDict[key] = filterString;
                }
                else
                {
                    filterDict.Add(key, filterString);
                }
            }
            else
            {
                // An empty box clears its filter; Remove on a missing key does nothing.
                filterDict.Remove(key);
            }

            if (dgDataSource != null)
            {
                List<MenuConfigurationData> filterList = GetFilterList(dgDataSource, Variable);

                if (filterList != null && filterList.Count > 0)
                {
                    foreach (MenuConfigurationData filterItem in filterList)
                    {
                        dataSource.Add(filterItem);
                    }
                }
            }

            return dataSource;
        }

        private void lvheaderRModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
         
        }

        /// <summary>
        /// Replaces the Masters Hide column header with a "Hide" text block that carries a Check
        /// All and Uncheck All context menu, which opens when the header is right-clicked.
        /// </summary>
        private void MastersDataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem miMastersHideCheckAll = new MenuItem() { Header = "Check All" };
            miMastersHideCheckAll.Click += miMastersHideCheckAll_Click;
            MenuItem miMastersHideUncheckAll = new MenuItem() { Header = "Uncheck All" };
            miMastersHideUncheckAll.Click += miMastersHideUncheckAll_Click;

            ContextMenu cmMastersHide = new ContextMenu();
            cmMastersHide.Items.Add(miMastersHideCheckAll);
            cmMastersHide.Items.Add(miMastersHideUncheckAll);

            TextBlock tbMastersHe = new TextBlock() { Text = "Hide" };
            tbMastersHe.Margin = new Thickness(20, 0, 0, 0);
            tbMastersHe.ContextMenu = cmMastersHide;

            dgtcMastersHide.Header = tbMastersHe;
            cmMastersHide.Background = new SolidColorBrush(Colors.LightYellow);
        }

        /// <summary>
        /// Works on the rows that pass the current Masters filters, not on every row. Each Hide of
        /// 0 becomes 1 and any other value is left alone, then the grid is rebound to a new
        /// collection of those rows. Nothing happens when the full collection is empty.
        /// </summary>
        private void miMastersHideCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgMastersDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgMastersDataSource, "Masters");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 0)
                    {
                        data.Hide = 1;
                    }
                    dataSource.Add(data);
                }
                // ItemsSource is cleared before the new collection is assigned, so the grid drops
                // its old rows and builds them again showing the changed Hide values.
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dataSource;
            }
        }

        /// <summary>
        /// Mirror of Check All: on the filtered Masters rows each Hide of 1 becomes 0, other values
        /// stay, and the grid is rebound.
        /// </summary>
        private void miMastersHideUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgMastersDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgMastersDataSource, "Masters");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 1)
                    {
                        data.Hide = 0;
                    }
                    dataSource.Add(data);
                }
                dgMasters.ItemsSource = null;
                dgMasters.ItemsSource = dataSource;
            }
        }

        /// <summary>
        /// Builds the same "Hide" header and context menu as the Masters grid, wired to the
        /// Transactions handlers.
        /// </summary>
        private void TransactionsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem miTransactionsHideCheckAll = new MenuItem() { Header = "Check All" };
            miTransactionsHideCheckAll.Click += miTransactionsHideCheckAll_Click;
            MenuItem miTransactionsHideUncheckAll = new MenuItem() { Header = "Uncheck All" };
            miTransactionsHideUncheckAll.Click += miTransactionsHideUncheckAll_Click;

            ContextMenu cmTransactionsHide = new ContextMenu();
            cmTransactionsHide.Items.Add(miTransactionsHideCheckAll);
            cmTransactionsHide.Items.Add(miTransactionsHideUncheckAll);

            TextBlock tbMastersHe = new TextBlock() { Text = "Hide" };
            tbMastersHe.Margin = new Thickness(20, 0, 0, 0);
            tbMastersHe.ContextMenu = cmTransactionsHide;

            dgtcTransactionsHide.Header = tbMastersHe;
            cmTransactionsHide.Background = new SolidColorBrush(Colors.LightYellow);
        }

        /// <summary>
        /// Check All for the filtered Transactions rows: each Hide of 0 becomes 1 and the grid is
        /// rebound.
        /// </summary>
        private void miTransactionsHideCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgTransactionsDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgTransactionsDataSource, "Transactions");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 0)
                    {
                        data.Hide = 1;
                    }
                    dataSource.Add(data);
                }
                dgTransactions.ItemsSource = null;
                dgTransactions.ItemsSource = dataSource;
            }
        }

        /// <summary>
        /// Uncheck All for the filtered Transactions rows: each Hide of 1 becomes 0 and the grid is
        /// rebound.
        /// </summary>
        private void miTransactionsHideUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgTransactionsDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgTransactionsDataSource, "Transactions");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 1)
                    {
                        data.Hide = 0;
                    }
                    dataSource.Add(data);
                }
                dgTransactions.ItemsSource = null;
                dgTransactions.ItemsSource = dataSource;
            }
        }
       
        /// <summary>
        /// Builds the same "Hide" header and context menu as the Masters grid, wired to the Reports
        /// handlers.
        /// </summary>
        private void ReportsDataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem miReportsHideCheckAll = new MenuItem() { Header = "Check All" };
            miReportsHideCheckAll.Click += miReportsHideCheckAll_Click;
            MenuItem miReportsHideUncheckAll = new MenuItem() { Header = "Uncheck All" };
            miReportsHideUncheckAll.Click += miReportsHideUncheckAll_Click;

            ContextMenu cmReportsHide = new ContextMenu();
            cmReportsHide.Items.Add(miReportsHideCheckAll);
            cmReportsHide.Items.Add(miReportsHideUncheckAll);

            TextBlock tbReportsHe = new TextBlock() { Text = "Hide" };
            tbReportsHe.Margin = new Thickness(20, 0, 0, 0);
            tbReportsHe.ContextMenu = cmReportsHide;

            dgtcReportsHide.Header = tbReportsHe;
            cmReportsHide.Background = new SolidColorBrush(Colors.LightYellow);
        }

        /// <summary>
        /// Check All for the filtered Reports rows: each Hide of 0 becomes 1 and the grid is
        /// rebound.
        /// </summary>
        private void miReportsHideCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgReportsDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgReportsDataSource, "Reports");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 0)
                    {
                        data.Hide = 1;
                    }
                    dataSource.Add(data);
                }
                dgReports.ItemsSource = null;
                dgReports.ItemsSource = dataSource;
            }
        }

        /// <summary>
        /// Uncheck All for the filtered Reports rows: each Hide of 1 becomes 0 and the grid is
        /// rebound.
        /// </summary>
        private void miReportsHideUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.dgReportsDataSource.Count > 0)
            {
                List<MenuConfigurationData> filterList = GetFilterList(_viewModel.dgReportsDataSource, "Reports");
                ObservableCollection<MenuConfigurationData> dataSource = new ObservableCollection<MenuConfigurationData>();
                foreach (MenuConfigurationData data in filterList)
                {
                    if (data.Hide == 1)
                    {
                        data.Hide = 0;
                    }
                    dataSource.Add(data);
                }
                dgReports.ItemsSource = null;
                dgReports.ItemsSource = dataSource;
            }
        }

        /// <summary>
        /// Starts from a list copy of the whole source and narrows it once for each stored filter
        /// that matches the grid named by var, so several filters combine. Each step passes the
        /// column's one-character ButtonContent, the current list, a column name and the stored
        /// text to GetStringFilterList. Keys that match no branch, including those of other grids,
        /// are skipped, and with no filters the copy is returned unchanged.
        /// </summary>
        private List<MenuConfigurationData> GetFilterList(ObservableCollection<MenuConfigurationData> dgDataSource, string var)
        {
            List<MenuConfigurationData> list = dgDataSource.ToList();
            ReportFilterHelper reportFilterHelper = new ReportFilterHelper();
            string header = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var key in filterDict.Keys)
                {
                    string filterColName = key.ToString();

                    // Both names come from the box name: "header" + "txtModule".Remove(0, 3) looks
                    // up "headerModule", and "txtModule".Remove(0, 3) passes "Module" as the
                    // column.
                    if (filterColName == "txtModule" && var == "Reports")
                    {
                        header = (dgReports.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        // Cast requires every item that GetStringFilterList returns to be a
                        // MenuConfigurationData.
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 3), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                    // "txtTModule" looks up "headerTModule", while Remove(0, 4) drops "txtT" and
                    // passes "Module". The Name branches below work the same way, so "txtMName"
                    // passes "Name".
                    if (filterColName == "txtTModule" && var == "Transactions")
                    {
                        header = (dgTransactions.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 4), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                    if (filterColName == "txtMModule" && var == "Masters")
                    {
                        header = (dgMasters.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 4), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                    if (filterColName == "txtRName" && var == "Reports")
                    {
                        header = (dgReports.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 4), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                    if (filterColName == "txtTName" && var == "Transactions")
                    {
                        header = (dgTransactions.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 4), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                    if (filterColName == "txtMName" && var == "Masters")
                    {
                        header = (dgMasters.FindName("header" + filterColName.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        list = reportFilterHelper.GetStringFilterList(header, list, filterColName.Remove(0, 4), filterDict[filterColName]).Cast<MenuConfigurationData>().ToList();
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Toggles the popup of the Masters column named by the button's name minus "btn".
        /// </summary>
        private void btnheaderName_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = (dgMasters.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn);

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        /// <summary>
        /// Same as lvheaderMModule_SelectionChanged: it stores the first character of the selected
        /// text on the matching Masters column.
        /// </summary>
        private void lvheaderName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           string lvName = (sender as ListView).Name;         
            EntryDataGridTextColumn s = dgMasters.FindName(lvName.Remove(0, 2)) as EntryDataGridTextColumn;
            string second = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            s.ButtonContent = second;
        }

        /// <summary>
        /// Return filters dgMasters. The box's name becomes its filterDict key, and GetFilterList
        /// applies that key only if it is one of the names it checks.
        /// </summary>
        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgMastersDataSource, "Masters");
                dgMasters.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }

        /// <summary>
        /// Toggles the popup of the Transactions column named by the button's name minus "btn".
        /// </summary>
        private void btnheaderTName_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = dgTransactions.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn;

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        /// <summary>
        /// Stores the first character of the selected text on the matching Transactions column.
        /// </summary>
        private void lvheaderTName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lvName = (sender as ListView).Name;
            EntryDataGridTextColumn s = dgTransactions.FindName(lvName.Remove(0, 2)) as EntryDataGridTextColumn;
            string second = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            s.ButtonContent = second;
        }

        /// <summary>
        /// Return filters dgTransactions using this box's stored text.
        /// </summary>
        private void txtTName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgTransactionsDataSource, "Transactions");
                dgTransactions.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }

        /// <summary>
        /// Looks the column up in dgTransactions by the button's name minus "btn", so
        /// "btnheaderRName" gives "headerRName".
        /// </summary>
        private void btnheaderRName_Click(object sender, RoutedEventArgs e)
        {
            string btnName = (sender as Button).Name;
            EntryDataGridTextColumn s = dgTransactions.FindName(btnName.Remove(0, 3)) as EntryDataGridTextColumn;

            if (s.PopupOpen == false)
                s.PopupOpen = true;
            else
                s.PopupOpen = false;
        }

        /// <summary>
        /// Stores the first character of the selected text on the matching column in dgReports.
        /// </summary>
        private void lvheaderRName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lvName = (sender as ListView).Name;
            EntryDataGridTextColumn s = dgReports.FindName(lvName.Remove(0, 2)) as EntryDataGridTextColumn;
            string second = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            s.ButtonContent = second;
        }

        /// <summary>
        /// Return filters dgReports. The key stored is this box's own name, which GetFilterList
        /// matches only if it is "txtModule" or "txtRName".
        /// </summary>
        private void txtheaderRName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var result = DoSearch(sender as TextBox, _viewModel.dgReportsDataSource, "Reports");
                dgReports.ItemsSource = result;
            }
            TextBox textBox = sender as TextBox;
            if (!textBoxList.Contains(textBox))
            {
                textBoxList.Add(textBox);
            }
        }
    }
}
