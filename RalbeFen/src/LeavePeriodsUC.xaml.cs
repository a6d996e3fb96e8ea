/*
 * Shows a modal dialog for editing leave periods in a data grid bound to the view model's leave
 * periods collection. The constructor binds the grid and a month combo column, wires the row
 * events and then opens the dialog, so it returns only after the dialog closes. When a row edit
 * ends, every row is checked for a month, and a new blank row is appended only if that check
 * passes. Rows are numbered in their headers as they load.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using PrivoLia.PayRollModel;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for LeavePeriodsUC.xaml
    /// </summary>
    public partial class LeavePeriodsUC
    {
        public CustomWindow win;

        public LeaveEntitlementsMstViewModel _viewModel;
        public LeavePeriodsUC(LeaveEntitlementsMstViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            dgPeriods.ItemsSource = viewModel._leavePeriodsDataSource;
            List<string> MonthsLst = MonthsList();
            dgComboMonths.ItemsSource = MonthsLst;

            // The handlers are attached before WindowCalling because ShowDialog blocks the
            // constructor until the dialog closes.
            dgPeriods.RowEditEnding += dgPeriods_RowEditEnding;
            dgPeriods.LoadingRow += dgPeriods_LoadingRow;
            WindowCalling(viewModel);

        }
        void dgPeriods_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1".
            e.Row.Header = ((e.Row.GetIndex()) + 1).ToString();
        }
        void dgPeriods_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {           
            if(ValidateTheRow())
            _viewModel._leavePeriodsDataSource.Add(new PrivoLia.PayRollModel.LeavePeriodsData());
        }

        private List<string> MonthsList()
        {
            List<string> StaffGrLst = new List<string>();
            StaffGrLst.Add("January");
            StaffGrLst.Add("February");
            StaffGrLst.Add("March");
            StaffGrLst.Add("April");
            StaffGrLst.Add("May");
            StaffGrLst.Add("June");
            StaffGrLst.Add("July");
            StaffGrLst.Add("August");
            StaffGrLst.Add("September");
            StaffGrLst.Add("October");
            StaffGrLst.Add("November");
            StaffGrLst.Add("December");
            return StaffGrLst;
        }

        private bool ValidateTheRow()
        {
            bool result = true;
            int count = 0;
            foreach (LeavePeriodsData way in _viewModel._leavePeriodsDataSource)
            {
                if (!string.IsNullOrEmpty(way.Months))
                {
                    way.ErrorLabel = "";
                    way.ToolTip = "";
                }
                else
                {
                    result = false;
                    way.ErrorLabel = "*";
                    way.ToolTip = "payComponentShouldN't be Empty";

                }
                count++;
                // On the last row, an empty month still fails the check, but its marker and
                // tooltip are cleared; for rows January then blank, the result is false with no
                // marker shown.
                if (count == _viewModel._leavePeriodsDataSource.Count)
                {
                    if (string.IsNullOrEmpty(way.Months))
                    {
                        result = false;
                        way.ErrorLabel = "";
                        way.ToolTip = "";
                    }
                }
            }

            return result;
        }

        public void WindowCalling(LeaveEntitlementsMstViewModel viewModel)
        {
            win = new CustomWindow(this, "Ok", "Cancel", "Periods");
            win.Height = 500;
            win.Width = 500;
            win.ShowDialog();
        }
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
