using GarlaRex.ControlFactory;
using PrivoLia;
using PrivoLia.ProductionFENTAZAModel;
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
                FillSizes(salesRow.SizesDataSource, salesRow.SizeSet, salesRow.Product, salesRow.Color, salesRow.MenuItemId);
            // The production stock transfer hands in its line as the fourth argument.
            ProductionFENTAZAInterBranchBodyDataNew transferLine = transferRow as ProductionFENTAZAInterBranchBodyDataNew;
            if (transferLine != null)
                FillSizes(transferLine.SizesDataSource, transferLine.SizeSet, transferLine.Product, transferLine.Color, transferLine.MenuItemId);
            dgBody.ItemsSource = _viewModel.bodyDataSource;
            dgFooter.ItemsSource = _viewModel.footerDataSource;
            win = new CustomWindow(this, "Ok", "Close", "Size Wise Qty");
        }

        /// <summary>The line's own split when it has one, else one row per size of its size set.</summary>
        private void FillSizes(System.Collections.Generic.List<ProductsSizeWiseQtyData> sizes, CommonMstData sizeSet, CommonMstData product, CommonMstData color, int menuItemId)
        {
            if (sizes.Count > 0)
            {
                foreach (ProductsSizeWiseQtyData row in sizes)
                {
                    ProductsSizeWiseQtyData data = new ProductsSizeWiseQtyData(_viewModel);
                    data.Size = row.Size;
                    data.Product = row.Product;
                    data.Color = row.Color;
                    data.PendingId = row.PendingId;
                    data.PlanningPendingId = row.PlanningPendingId;
                    data.PendingQty = row.PendingQty;
                    data.PendingBalQty = row.PendingBalQty;
                    data.PlanningVNo = row.PlanningVNo;
                    data.AllocatedQty = row.AllocatedQty;
                    data.MenuItemId = menuItemId;
                    data.Qty = row.Qty;
                    _viewModel.bodyDataSource.Add(data);
                }
            }
            else
            {
                foreach (CommonMstData size in new MasterPropertiesHelper().GetSizesListBasedOnSizeSetId(sizeSet.Id))
                {
                    ProductsSizeWiseQtyData data = new ProductsSizeWiseQtyData(_viewModel);
                    data.Size = size;
                    data.Product = product;
                    data.Color = color;
                    data.MenuItemId = menuItemId;
                    _viewModel.bodyDataSource.Add(data);
                }
            }
        }
    }
}
