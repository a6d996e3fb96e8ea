using System.Collections.Generic;
using System.Windows.Controls;
using PrivoLia;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The "Add Products To Body" window of the point-of-sale returns: one line (product, quantity,
    /// rates, consignment and part numbers) held in _headerdata, on the screen's view model; the
    /// caller shows it in a CustomWindow, fills _headerdata from the grid line and copies it back
    /// on OK. The second argument the returns screen passes is not told apart.
    /// </summary>
    public partial class ExcessAdvAddProductsWindowUC : UserControl
    {
        public AccountingPOSBodyData _headerdata;
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        public ExcessAdvAddProductsWindowUC(AccountingPOSViewModel viewModel, bool fromReturns = false)
        {
            InitializeComponent();
            _headerdata = new AccountingPOSBodyData(viewModel);
            ProductList = viewModel.ProductList;
            comboProduct.ItemsSource = ProductList;
            DataContext = _headerdata;
        }

        /// <summary>Configuration-only constructor: the fields are shown with no data.</summary>
        public ExcessAdvAddProductsWindowUC(bool forConfiguration)
        {
            InitializeComponent();
        }
    }
}
