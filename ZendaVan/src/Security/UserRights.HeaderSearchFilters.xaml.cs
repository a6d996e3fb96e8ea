/*
 * Handles the column-header filter controls of five user-rights grids: masters, transactions,
 * settings, reports and tools. Each header column has three kinds of controls wired to handlers
 * here. A button toggles its column's filter popup, a list view's choice sets a one-character
 * label on that column, and a text box runs a search over the grid's data source when Enter is
 * pressed. Every handler finds its column by taking the sender's own Name and cutting a
 * fixed-length prefix, so the names of button, list view and column must stay in step. Key presses
 * in any text box also record that box in the shared textBoxList.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.Security
{
    /// <summary>
    /// Interaction logic for UserRights.xaml
    /// </summary>
    public partial class UserRights : UserControl
    {
        /// <summary>
        /// Toggles the filter popup of a masters-grid column, found through the clicked button's
        /// name.
        /// </summary>
        private void btnheaderMModule_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            // Cutting the first three characters turns the button's name into the column's name,
            // so a button named "btnheaderMModule" maps to "headerMModule". FindName searches
            // dgMasters' name scope, so the column must be named there.
            EntryDataGridTextColumn Column = dgMasters.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            // Flips the flag: an open popup is closed and a closed one is opened, so repeated
            // clicks alternate.
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }

        /// <summary>
        /// Does the same toggle as the module handler, for the masters grid's master column. Each
        /// button has its own handler, but the body is identical.
        /// </summary>
        private void btnheaderMMaster_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgMasters.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Toggles a transactions-grid column popup. The lookup goes through dgTransactions, so the
        /// matching column must be declared in that grid.
        /// </summary>
        private void btnheaderTTransaction_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgTransactions.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Handles the second transactions-grid header button, with the same three-character cut.
        /// </summary>
        private void btnheaderTModule_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgTransactions.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Toggles a settings-grid column popup, looked up in dgSettings.
        /// </summary>
        private void btnheaderSModule_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgSettings.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }

        /// <summary>
        /// Toggles the settings-grid menu item column, with logic identical to the settings module
        /// handler.
        /// </summary>
        private void btnheaderSMenuItemName_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgSettings.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Toggles the reports-grid column popup, looked up in dgReports.
        /// </summary>
        private void btnheaderRReports_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgReports.FindName(name.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Toggles a tools-grid column popup.
        /// </summary>
        private void btnheaderToolModule_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            // Cuts four characters rather than three, so these buttons' names must carry a prefix
            // one character longer than the other grids' buttons do.
            EntryDataGridTextColumn Column = dgTools.FindName(name.Remove(0, 4)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Toggles the tools-grid menu item column, with the same four-character cut as the tools
        /// module handler.
        /// </summary>
        private void btnheaderToolMenuItemName_Click(object sender, RoutedEventArgs e)
        {
            string name = (sender as Button).Name;
            EntryDataGridTextColumn Column = dgTools.FindName(name.Remove(0, 4)) as EntryDataGridTextColumn;
            if (!Column.PopupOpen) Column.PopupOpen = true; else Column.PopupOpen = false;
        }
        /// <summary>
        /// Sets the masters module column's label from the entry chosen in its header list view.
        /// </summary>
        private void lvheaderMModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            // A two-character cut maps the list view's name to the column's. For example,
            // "lvheaderMModule" gives "headerMModule", the same column the button handler reaches
            // from "btnheaderMModule".
            EntryDataGridTextColumn Column = dgMasters.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            // The selected item is expected to be a ListViewItem. Remove(1) keeps only the first
            // character of its content's text, so a content of "Equals" would give "E".
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            // Stores the one-character label in the column's ButtonContent and leaves the popup
            // flag untouched.
            Column.ButtonContent = buttonName;
        }
        /// <summary>
        /// Sets the master column's label, using the same two-character cut and first-character
        /// label as the module handler.
        /// </summary>
        private void lvheaderMMaster_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgMasters.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        /// <summary>
        /// Sets a transactions-grid label; the column is looked up in dgTransactions, as in the
        /// next handler.
        /// </summary>
        private void lvheaderTTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgTransactions.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        private void lvheaderTModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgTransactions.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        /// <summary>
        /// Sets a settings-grid label, with the column looked up in dgSettings.
        /// </summary>
        private void lvheaderSModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgSettings.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        private void lvheaderSMenuItemName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgSettings.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        /// <summary>
        /// Sets the reports-grid label, with the column looked up in dgReports.
        /// </summary>
        private void lvheaderRReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgReports.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        /// <summary>
        /// Sets a tools-grid label. Unlike the tools buttons, the tools list views use the same
        /// two-character cut as every other grid.
        /// </summary>
        private void lvheaderToolModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgTools.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }
        private void lvheaderToolMenuItemName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (sender as ListView).Name;
            EntryDataGridTextColumn Column = dgTools.FindName(name.Remove(0, 2)) as EntryDataGridTextColumn;
            string buttonName = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            Column.ButtonContent = buttonName;
        }

        /// <summary>
        /// Runs a masters-grid search when Enter is pressed, and records the text box in either
        /// case.
        /// </summary>
        private void txtMModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Passes DoSearch the text box, the dgMastersDataSource field and the section name
                // "Masters". It passes the field, not the grid's current ItemsSource, and the
                // result replaces whatever list the grid was showing.
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgMastersDataSource, "Masters");
                dgMasters.ItemsSource = itemsData;
            }
            // Runs for every key, not only Enter, so a box joins textBoxList on its first key
            // press.
            TextBox tb = sender as TextBox;
            // The Contains check keeps each text box in the list at most once, however many keys
            // are typed into it.
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches on the masters master column, with the same search call and list bookkeeping as
        /// the module box.
        /// </summary>
        private void txtMMaster_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgMastersDataSource, "Masters");
                dgMasters.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches the transactions grid, passing dgTransactionsDataSource with "Transactions", as
        /// the next handler also does.
        /// </summary>
        private void txtTModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgTransactionsDataSource, "Transactions");
                dgTransactions.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        private void txtTTransaction_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgTransactionsDataSource, "Transactions");
                dgTransactions.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches the settings grid, passing dgSettingsDataSource and "Settings"; the result
        /// replaces dgSettings' items.
        /// </summary>
        private void txtSModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgSettingsDataSource, "Settings");
                dgSettings.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches on the second settings box, with the same data source and section name as the
        /// module box.
        /// </summary>
        private void txtSMenuItemName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgSettingsDataSource, "Settings");
                dgSettings.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches the reports grid, using dgReportsDataSource and "Reports".
        /// </summary>
        private void txtRReports_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgReportsDataSource, "Reports");
                dgReports.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Searches the tools grid, passing dgToolsDataSource and "Tools".
        /// </summary>
        private void txtToolModule_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgToolsDataSource, "Tools");
                dgTools.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }
        /// <summary>
        /// Handles the last tools box: Enter searches, and like every box here it is added to
        /// textBoxList only once.
        /// </summary>
        private void txtToolMenuItemName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ObservableCollection<UserRightsTransactionsData> itemsData = DoSearch(sender as TextBox, dgToolsDataSource, "Tools");
                dgTools.ItemsSource = itemsData;
            }
            TextBox tb = sender as TextBox;
            if (!textBoxList.Contains(tb))
            {
                textBoxList.Add(tb);
            }
        }      
    }
}
