using System.Windows.Controls;
using PrivoLia.TransactionsModel;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The row modify window of the retail purchase voucher: edits a copy of the selected line,
    /// which the screen takes back when the window's Save is clicked.
    /// </summary>
    public partial class AccountingRowModifyUC : UserControl
    {
        public PurchaseVouchersBodyData _barcodePrpertiesData;
        public PurchaseVouchersViewModel _viewModel;

        public AccountingRowModifyUC(PurchaseVouchersBodyData data, PurchaseVouchersViewModel viewModel)
        {
            InitializeComponent();
            _barcodePrpertiesData = data;
            _viewModel = viewModel;
            DataContext = _barcodePrpertiesData;
        }
    }
}
