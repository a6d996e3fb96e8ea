/*
 * Shows the LandevelAssignTablePostings rows for one menu item in a grid inside a modal dialog,
 * and lets the user pick a row for editing or delete one. The grid is filled in the constructor
 * and refilled after a delete. Modify stores the current row in rowData and closes the hosting
 * window, which the caller must assign to cwin, so the caller reads rowData after the dialog
 * returns.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignTablePostingsReportUC.xaml
    /// </summary>
    public partial class LandevelAssignTablePostingsReportUC : UserControl
    {
        /// <summary>
        /// Both are set from outside or by Modify; rowData stays null if the window closes without
        /// a row being chosen.
        /// </summary>
        public CustomWindow cwin;
        public DataRowView rowData;
        private int _menuItemId;
        public LandevelAssignTablePostingsReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            GetPendingGenerationReport(_menuItemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based number, so the row at index 0 reads 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetPendingGenerationReport(int menuItemId)
        {
            UserTransHelper th;
            th = new UserTransHelper();
            DataTable dt = th.GetLandevelTablePostingsData(menuItemId);
            dgReport.ItemsSource = dt.DefaultView;
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var x = dgReport.CurrentCell;
            var drv = dgReport.CurrentCell.Item as System.Data.DataRowView;
            if (drv != null)
            {
                rowData = drv;
            }
            if (cwin != null) cwin.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var x = dgReport.CurrentCell;
            int entityId = 0;
            var drv = dgReport.CurrentCell.Item as System.Data.DataRowView;
            if (drv != null)
            {
                entityId = Convert.ToInt32(drv["EntityId"]);
            }
           
            // A delete needs an EntityId above zero and a Delete confirmation, and the grid is
            // reloaded for the same menu item only when the delete returns an empty result.
            if (entityId > 0)
            {
                CustomMessageBox mb = new CustomMessageBox(LandevelEnums.MessageType.Information, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                mb.ShowDialog();
                if (mb.OKClicked)
                {
                    string queryString = "Delete from dbo." + FTables.LandevelAssignTablePostings.ToString() + " where EntityId = " + entityId.ToString();
                    string result = new GetDataBaseResultHelper().GetResultFromDB(queryString);
                    if (string.IsNullOrEmpty(result))
                    {
                        GetPendingGenerationReport(_menuItemId);
                      
                        CustomMessageBox failuremesg = new CustomMessageBox(LandevelEnums.MessageType.Information, " Deleted Successfully.");
                        failuremesg.ShowDialog();
                    }
                }
            }
        }
    }
}
