using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using ZendaVan.BriroRen.TransHelper;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The configuration helper under the name the RalbeFen screens use: GarlaRex's
    /// ConfigurationHelper, with the report layout, transaction configuration, pending id and
    /// negative stock window that the transaction and report screens call on it.
    /// </summary>
    public class ConfigHelperForTrans : ConfigurationHelper
    {
        public bool DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DevExpGridControl dgReport, XElement xele) => new ReportConfigHelper().DynamicConfigurationInReportsLayOut(fmData, uc, dgReport, xele);
        public long GetPendingIdForARequiredBranchAndUserId(long branchId) => new VSDisplayHelper().GetMaxPendingId(branchId);

        /// <summary>
        /// Opens the transaction configuration of the screen; a screen without a base menu item
        /// keeps Save As. Returns true when the configuration was saved.
        /// </summary>
        public bool GetTransactionConfigurationForGroupFiltering(LandevelMenuItemData fmData, UserControl uc)
        {
            if (fmData.BaseMenuItemId > 0)
                return new TransConfigHelper().ConfigurationInTransactions(fmData, uc);
            return new TransConfigHelper().ConfigurationInTransactions(fmData, uc, 1);
        }

        /// <summary>
        /// Lists the products that would go into negative stock. Where negative stock is not
        /// allowed the window only informs and the result is true (the save stops); as a warning
        /// it returns true when the user chooses to save anyway.
        /// </summary>
        public bool NegativeBalancesListWindow(List<NegativeBalancesData> negativeBalancesList, bool doNotAllowNegativeStock)
        {
            Label lbl = new Label();
            lbl.Content = doNotAllowNegativeStock ? "Transaction could not be saved. \n The below products have negative stock." : "The below products have negative stock. \n Are you sure to save the transaction?";
            lbl.FontSize = 14;
            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.IsReadOnly = true;
            dg.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dg.Columns.Add(new EntryDataGridTextColumn { Header = "Product", Width = 200, Binding = new Binding("Product") });
            dg.Columns.Add(new EntryDataGridTextColumn { Header = "Description", Width = 200, Binding = new Binding("Description") });
            dg.ItemsSource = negativeBalancesList;

            Grid gr = new Grid();
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.25, GridUnitType.Star) });
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.75, GridUnitType.Star) });
            gr.Children.Add(lbl);
            gr.Children.Add(dg);
            Grid.SetRow(dg, 1);
            CustomWindow win = new CustomWindow(gr, doNotAllowNegativeStock ? string.Empty : "Ok", "Cancel", doNotAllowNegativeStock ? "Message" : "Warning");
            win.Height = 350;
            win.Width = 550;
            win.ShowDialog();
            return doNotAllowNegativeStock || win.OKClicked;
        }
    }
}
