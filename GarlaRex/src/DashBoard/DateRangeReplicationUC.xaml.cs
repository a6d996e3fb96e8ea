using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// The date range of a data replication: shown as a dialog when made; the caller reads OK from
    /// cwin and the dates from _data.
    /// </summary>
    public partial class DateRangeReplicationUC : UserControl
    {
        public CustomWindow cwin;
        public DateRangeReplicationData _data;

        public DateRangeReplicationUC()
        {
            InitializeComponent();
            _data = new DateRangeReplicationData();
            spDates.DataContext = _data;
            cwin = new CustomWindow(this, "Ok", "Cancel", "Date Range");
            cwin.ShowDialog();
        }
    }
}
