/*
 * Shows the financial posting rows for one menu item in a grid and lets the user select a row to
 * modify or delete one after confirming. The constructor loads the grid, and a successful delete
 * reloads it. Modify stores the selected row in the public rowData field and then closes the
 * hosting cwin window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;


namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for GenerateFinancialPostingsReportUC.xaml
    /// </summary>
    public partial class GenerateFinancialPostingsReportUC : UserControl
    {
        /// <summary>
        /// Kept so that a delete can reload the same menu item's data.
        /// </summary>
        int _menuItemId = 0;
        public CustomWindow cwin;
        public DataRowView rowData;

        public GenerateFinancialPostingsReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            GetPendingGenerationReport(_menuItemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based position: the row at index 0 gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetPendingGenerationReport(int menuItemId)
        {
            DataTable dt = new UserTransHelper().GetFinancialPostingsData(menuItemId);
            // The grid binds to the table's DefaultView, so each grid item is a DataRowView, which
            // both menu handlers cast to.
            dgReport.ItemsSource = dt.DefaultView;
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var item = dgReport.CurrentCell;
            var current = dgReport.CurrentCell.Item as System.Data.DataRowView;
            if (current != null)
            {
                // rowData changes only when the current cell is on a row; otherwise it keeps any
                // earlier value.
                this.rowData = current;
            }
            // cwin is set from outside this control; when it is null, nothing is closed.
            if (cwin != null)
            {
                cwin.Close();
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = dgReport.CurrentCell;
            int autoId = 0;
            var current = dgReport.CurrentCell.Item as System.Data.DataRowView;
            if (current != null)
            {
                // If no row is selected, autoId stays 0 and the delete is skipped.
                autoId =  Convert.ToInt32(current["EntityId"]);
            }

            if (autoId > 0)
            {
                CustomMessageBox delPut = new CustomMessageBox(MessageType.Confirmation, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                delPut.ShowDialog();
                if (delPut.OKClicked)
                {
                    string cmdDelete = "Delete from dbo." + FTables.LandevelCustomFinancialPostings.ToString() + " where EntityId = " + autoId;
                    string result = new GetDataBaseResultHelper().GetResultFromDB(cmdDelete);
                    // The helper's empty result is taken as success; any other text skips both the
                    // reload and the message.
                    if (string.IsNullOrEmpty(result))
                    {
                        GetPendingGenerationReport(_menuItemId);
                        new CustomMessageBox(MessageType.Confirmation, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }

    }
}
