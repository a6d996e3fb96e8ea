/*
 * Shows leave records in a data grid, taking its rows from whichever payroll object it is built
 * with. Each constructor builds the XAML tree, binds the grid to that object's _leavesDataSource
 * and hooks row loading, which numbers the row headers from one.
 */
using PrivoLia;
using PrivoLia.PayRollModel;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for LeaveDetailsUC.xaml
    /// </summary>
    public partial class LeaveDetailsUC : UserControl
    {
        private GeneratePaySlipViewModel viewModel;
        public LeaveDetailsUC(GeneratePaySlipViewModel _viewModel)
        {
            // This must run before the grid is used, because dgLeaveDetails is only created by it.
            InitializeComponent();
            dgLeaveDetails.ItemsSource = _viewModel._leavesDataSource;
            dgLeaveDetails.LoadingRow += dgLeaveDetails_LoadingRow;
        }

        public LeaveDetailsUC(GeneratePaySlipBodyData Data)
        {
            InitializeComponent();
            dgLeaveDetails.ItemsSource = Data._leavesDataSource;
            dgLeaveDetails.LoadingRow += dgLeaveDetails_LoadingRow;
        }
        public LeaveDetailsUC(EmployeeInfoListingData Data)
        {
            InitializeComponent();
            dgLeaveDetails.ItemsSource = Data._leavesDataSource;
            dgLeaveDetails.LoadingRow += dgLeaveDetails_LoadingRow;
        }
        public LeaveDetailsUC(PayRollAttendanceBodyData Data)
        {
            InitializeComponent();
            dgLeaveDetails.ItemsSource = Data._leavesDataSource;
            dgLeaveDetails.LoadingRow += dgLeaveDetails_LoadingRow;
        }
        void dgLeaveDetails_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 2 gets the header "3".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
