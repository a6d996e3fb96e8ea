using GarlaRex.ControlFactory;
using PrivoLia;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The size-wise quantities of a production line: one row per size of the line's size set
    /// (or the line's own split when it has one). The caller reads _viewModel after OK, which it
    /// wires to win.btnOk itself.
    /// </summary>
    public partial class ProductsSizeWiseQtyWindow : UserControl
    {
        public ProductsSizeWiseQtyViewModel _viewModel;
        public CustomWindow win;

        /// <summary>
        /// Each caller hands in its own line and nulls for the others; the second and last
        /// arguments are null at every caller.
        /// </summary>
        public ProductsSizeWiseQtyWindow(ProductionFENTAZASalesBodyData salesRow, object purchaseRow, object productionRow, object transferRow, object otherRow)
        {
            InitializeComponent();
            _viewModel = new ProductsSizeWiseQtyViewModel();
            if (salesRow != null)
            {
                if (salesRow.SizesDataSource.Count > 0)
                {
                    foreach (ProductsSizeWiseQtyData row in salesRow.SizesDataSource)
                    {
                        ProductsSizeWiseQtyData data = new ProductsSizeWiseQtyData(_viewModel);
                        data.Size = row.Size;
                        data.Product = row.Product;
                        data.Color = row.Color;
                        data.PendingId = row.PendingId;
                        data.PlanningPendingId = row.PlanningPendingId;
                        data.PendingQty = row.PendingQty;
                        data.PendingBalQty = row.PendingBalQty;
                        data.AllocatedQty = row.AllocatedQty;
                        data.MenuItemId = salesRow.MenuItemId;
                        data.Qty = row.Qty;
                        _viewModel.bodyDataSource.Add(data);
                    }
                }
                else
                {
                    foreach (CommonMstData size in new MasterPropertiesHelper().GetSizesListBasedOnSizeSetId(salesRow.SizeSet.Id))
                    {
                        ProductsSizeWiseQtyData data = new ProductsSizeWiseQtyData(_viewModel);
                        data.Size = size;
                        data.Product = salesRow.Product;
                        data.Color = salesRow.Color;
                        data.MenuItemId = salesRow.MenuItemId;
                        _viewModel.bodyDataSource.Add(data);
                    }
                }
            }
            dgBody.ItemsSource = _viewModel.bodyDataSource;
            dgFooter.ItemsSource = _viewModel.footerDataSource;
            win = new CustomWindow(this, "Ok", "Close", "Size Wise Qty");
        }
    }
}
