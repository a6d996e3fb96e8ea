/*
 * Shows rows of the LandevelAssignButtonActionData table in a grid, either all rows or only those
 * of one menu item, and lets the user act on the current row. Modify stores the row in rowData and
 * closes the hosting window, so the host can read the choice after its dialog returns. Delete asks
 * for confirmation, removes the row by EntityId and reloads the grid with the same filter. The
 * filter is kept in _menuItemId, so a reload after a delete shows the same rows that were listed
 * before.
 */
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Data;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignButtonActionDataReportUC.xaml
    /// </summary>
    public partial class LandevelAssignButtonActionDataReportUC : UserControl
    {
        /// <summary>
        /// Set by the hosting code; when it is null, Modify still records the row but leaves the
        /// window open.
        /// </summary>
        public CustomWindow cwin;
        public DataRowView rowData;
        /// <summary>
        /// Kept so the reload after a delete uses the filter given to the constructor.
        /// </summary>
        int _menuItemId = 0;
        public LandevelAssignButtonActionDataReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            GetAssignButtonActionDataReport(_menuItemId);
            dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1 by their position in the grid, so row index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        internal void GetAssignButtonActionDataReport(int menuItemId)
        {
            DataTable dt = GetAssignButtonActionDataReportView(menuItemId);
            dgReport.ItemsSource = dt.DefaultView;
        }

        private DataTable GetAssignButtonActionDataReportView(int menuItemId)
        {
            string whereClause = string.Empty;
            // An id of 0 or less adds no WHERE clause, so every row of the table is listed.
            if (menuItemId > 0)
            {
                whereClause = " Where MenuItemId = " + menuItemId.ToString();
            }
            // Puts the looked-up name first as ButtonAction and then selects every column, which
            // includes the EntityId used by delete.
            string query = "select dbo.LandevelToolMstName(ButtonActionId) as ButtonAction, * from dbo." + FTables.LandevelAssignButtonActionData.ToString() + whereClause;
            GetDataBaseResultHelper gdbr = new GetDataBaseResultHelper();
            return gdbr.GetDataTableByQuery(query);
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currCellInfo = dgReport.CurrentCell;
            // The item is a DataRowView because ItemsSource is a DataView; with no current cell
            // the cast gives null and rowData keeps its earlier value.
            DataRowView row = dgReport.CurrentCell.Item as DataRowView;
            if (row != null)
            {
                rowData = row;
            }
            if (cwin != null)
                cwin.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currCellInfo = dgReport.CurrentCell;
            int _entityId = 0;
            DataRowView row = dgReport.CurrentCell.Item as DataRowView;
            if (row != null)
            {
                _entityId = Convert.ToInt32(row["EntityId"]);
            }
            // Without a current row the id stays 0, so nothing is asked and nothing is deleted.
            if (_entityId > 0)
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                cmb.ShowDialog();
                if (cmb.OKClicked)
                {
                    string querydelete = "Delete from dbo." + FTables.LandevelAssignButtonActionData.ToString() + " where EntityId = " + _entityId.ToString();
                    GetDataBaseResultHelper gBR = new GetDataBaseResultHelper();
                    string result = gBR.GetResultFromDB(querydelete);
                    // An empty or null result counts as success; any other text skips the reload
                    // and the success message.
                    if (string.IsNullOrEmpty(result))
                    {
                        GetAssignButtonActionDataReport(_menuItemId);
                        new CustomMessageBox(MessageType.Information, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
