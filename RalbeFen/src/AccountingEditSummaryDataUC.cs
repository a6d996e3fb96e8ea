using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace RalbeFen
{
    /// <summary>
    /// The rate window of a saved row whose barcodes are locked: it opens on construction with the
    /// row's purchase and sales rate, and on OK _editAccountingSummaryDataSource holds the rates
    /// entered (it stays null when the window is closed).
    /// </summary>
    public class AccountingEditSummaryDataUC : UserControl
    {
        public ObservableCollection<PurchaseVouchersBodyData> _editAccountingSummaryDataSource;

        public AccountingEditSummaryDataUC(PurchaseVouchersViewModel viewModel, PurchaseVouchersBodyData data, int menuItemId)
        {
            ObservableCollection<PurchaseVouchersBodyData> rows = new ObservableCollection<PurchaseVouchersBodyData>
            {
                new PurchaseVouchersBodyData(viewModel) { Product = data.Product, Rate = data.Rate, SalesRate = data.SalesRate }
            };
            DataGrid dgSummary = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, ItemsSource = rows };
            dgSummary.Columns.Add(new DataGridTextColumn { Header = "Product", Binding = new Binding("Product.Name"), IsReadOnly = true });
            dgSummary.Columns.Add(new DataGridTextColumn { Header = "Rate", Binding = new Binding("Rate") });
            dgSummary.Columns.Add(new DataGridTextColumn { Header = "Sales Rate", Binding = new Binding("SalesRate") });
            Content = dgSummary;
            CustomWindow cwin = new CustomWindow(this, "Ok", "Close", "Edit Rates");
            cwin.ShowDialog();
            if (cwin.OKClicked)
                _editAccountingSummaryDataSource = rows;
        }
    }
}
