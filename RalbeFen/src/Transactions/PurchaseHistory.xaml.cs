using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The purchase (or sales) history of a product that the transaction screens show from a row:
    /// the rows the history procedure returned (date, voucher, party, qty, rate, gross) and their
    /// total gross, in a window titled by the caller, who sets the branch and product shown above.
    /// </summary>
    public partial class PurchaseHistory : UserControl
    {
        public CustomWindow cwin;
        public PurchaseHistoryViewModel _viewModel;

        public PurchaseHistory(XElement historyXEle, int menuItemId, string title)
        {
            InitializeComponent();
            _viewModel = new PurchaseHistoryViewModel();
            _viewModel._purchaseHistoryDataList = _viewModel.GetPurchaseHistoryDataList(historyXEle);
            _viewModel.SummaryData();
            wpHeader.DataContext = _viewModel._headerData;
            dgHistory.ItemsSource = _viewModel._purchaseHistoryDataList;
            wpSummary.DataContext = _viewModel._data;
            cwin = new CustomWindow(this, "Ok", "Close", title);
        }
    }
}
