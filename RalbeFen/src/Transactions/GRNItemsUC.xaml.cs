using PrivoLia.TransactionsModel;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The GRN's article details window: the articles typed here are added to the GRN body when
    /// its OK is pressed. The body row it is opened on (the GRN's current row) is kept.
    /// </summary>
    public partial class GRNItemsUC : UserControl
    {
        public GRNVouchersBodyData _bodyData;
        public ObservableCollection<GRNItemsDatacs> _bodyDataSource = new ObservableCollection<GRNItemsDatacs>();

        public GRNItemsUC(GRNVouchersBodyData bodyData)
        {
            InitializeComponent();
            _bodyData = bodyData;
            dgItems.ItemsSource = _bodyDataSource;
        }
    }
}
