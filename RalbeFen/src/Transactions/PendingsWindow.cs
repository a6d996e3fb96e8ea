using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The pending vouchers of a party (orders, deliveries, quotations, ...) to pick from: each row
    /// has a Select box. The caller shows cwin; after Ok the ticked rows are in SelectedPendingsList
    /// and their voucher numbers in SelectedVouchersList, both empty otherwise.
    /// </summary>
    public class PendingsWindow
    {
        public CustomWindow cwin;
        public List<string> SelectedVouchersList { get; private set; } = new List<string>();
        public List<PendingsData> SelectedPendingsList { get; private set; } = new List<PendingsData>();

        public PendingsWindow(string pendingType, ObservableCollection<PendingsData> pendingsDataSource) : this(pendingsDataSource, pendingType)
        {
        }

        public PendingsWindow(ObservableCollection<PendingsData> pendingsDataSource, string pendingType)
        {
            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            dg.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dg.Columns.Add(new DataGridCheckBoxColumn { Header = "Select", Binding = new Binding("Select") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged } });
            foreach (string[] col in new[] { new[] { "Voucher No", "VoucherNo" }, new[] { "Date", "Date" }, new[] { "Ref Bill No", "RefBillNo" }, new[] { "Ref Bill Date", "RefBillDate" }, new[] { "Amount", "Amount" } })
                dg.Columns.Add(new EntryDataGridTextColumn { Header = col[0], Binding = new Binding(col[1]), IsReadOnly = true });
            dg.ItemsSource = pendingsDataSource;

            Grid gr = new Grid();
            gr.Children.Add(dg);
            cwin = new CustomWindow(gr, "Ok", "Cancel", "Pendings " + pendingType);
            cwin.Height = 400;
            cwin.Width = 650;
            cwin.Closed += (s, e) =>
            {
                if (!cwin.OKClicked)
                    return;
                SelectedPendingsList = pendingsDataSource.Where(x => x.Select).ToList();
                SelectedVouchersList = SelectedPendingsList.Select(x => x.VoucherNo).ToList();
            };
        }

        /// <summary>
        /// With selectMany the caller takes several vouchers at once, which the window allows.
        /// </summary>
        public PendingsWindow(ObservableCollection<PendingsData> pendingsDataSource, string pendingType, bool selectMany) : this(pendingsDataSource, pendingType)
        {
        }
    }
}
