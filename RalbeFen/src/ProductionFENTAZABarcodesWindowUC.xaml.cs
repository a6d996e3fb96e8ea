/*
 * Shows a list of barcode rows with quantities in a body grid, a one-row totals footer and a
 * header total, inside a custom window. The constructor copies the incoming rows into the body
 * list, sums Qty and BalanceQty into the footer row, binds the grids and builds a 350 by 600
 * window. Editing a quantity box re-sums Qty into the footer, while the BalanceQty total is set
 * only in the constructor.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public partial class ProductionFENTAZABarcodesWindowUC : UserControl
    {
        private ProductionFENTAZABarcodesData _headerData;
        
        private ListHelper lh;

        public ProductionFENTAZABarcodesData _footerData;

        public List<ProductionFENTAZABarcodesData> bodyDataSource;
        private List<ProductionFENTAZABarcodesData> footerDataSource;

        public CustomWindow win;

        public ProductionFENTAZABarcodesWindowUC(List<ProductionFENTAZABarcodesData> barcodesDataSource,decimal totalQty)
        {
            InitializeComponent();

            lh = new ListHelper();

            _footerData = new ProductionFENTAZABarcodesData();
            _headerData = new ProductionFENTAZABarcodesData();
            bodyDataSource = new List<ProductionFENTAZABarcodesData>();
            footerDataSource = new List<ProductionFENTAZABarcodesData>();

            // The footer grid binds to this list, so the single footer object is its only row.
            footerDataSource.Add(_footerData);

            // Runs after the footer object exists, because it writes the totals into it.
            AssignBodyDataSource(barcodesDataSource);

            spTotalQty.DataContext = _headerData;
            _headerData.TotalQty = totalQty;

            dgBody.ItemsSource = bodyDataSource;

            dgFooter.ItemsSource = footerDataSource;

            dgBody.LoadingRow += dgBody_LoadingRow;

            win = new CustomWindow(this, "Ok", "Close","Barcode Window", true);
            win.Height = 600;
            win.Width = 350;
        }

        private void AssignBodyDataSource(List<ProductionFENTAZABarcodesData> barcodesDataSource)
        {
            if (barcodesDataSource != null && barcodesDataSource.Count > 0)
            {
                foreach (var item in barcodesDataSource)
                {
                    // Rows are copied into new objects, so edits in the grid change the copies and
                    // not the caller's items.
                    ProductionFENTAZABarcodesData depot = new ProductionFENTAZABarcodesData();
                    depot.Barcode = item.Barcode;
                    depot.BalanceQty = item.BalanceQty;
                    depot.Qty = item.Qty;


                    bodyDataSource.Add(depot);
                }
                // For rows with Qty 2 and 3 the footer Qty becomes 5; with null or empty input the
                // footer keeps its default values.
                _footerData.Qty = bodyDataSource.Sum(x => x.Qty);
                _footerData.BalanceQty = bodyDataSource.Sum(x => x.BalanceQty);
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void txtQty_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bodyDataSource != null && bodyDataSource.Count > 0)
            {
                // Sums the whole list again on each change; the BalanceQty total is left as it
                // was.
                _footerData.Qty = bodyDataSource.Sum(x => x.Qty);
            }
        }

        private void txtQty_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // Selecting all lets typed digits replace the current quantity.
                tb.SelectAll();
            }
        }

        private void txtQty_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Focus();
        }
    }
}
