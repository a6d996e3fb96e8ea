using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The modify window of a saved opening stock line whose barcode is locked: it edits a copy
    /// of the line (_headerData, with copies of its serials), which the caller copies back on OK;
    /// on close the caller puts back the serials kept in _rmaTempDataSource. The caller wires the
    /// window's buttons and shows it.
    /// </summary>
    public partial class OpeningStockAdvanceEditBodyWindowUC : UserControl
    {
        public OpeningStockAdvanceBodyData _headerData;
        public ObservableCollection<RMAData> _rmaTempDataSource;
        public CustomWindow win;
        public bool constructorOpen = true;

        public OpeningStockAdvanceEditBodyWindowUC(OpeningStockAdvanceBodyData row)
        {
            InitializeComponent();
            _headerData = Copy(row);
            _headerData.RMADataSource = new ObservableCollection<RMAData>(row.RMADataSource.Select(Copy));
            _rmaTempDataSource = new ObservableCollection<RMAData>(row.RMADataSource.Select(Copy));
            dpMain.DataContext = _headerData;
            win = new CustomWindow(this, "OK", "Cancel", "Modify");
        }

        static T Copy<T>(T source)
        {
            return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, null);
        }
    }
}
