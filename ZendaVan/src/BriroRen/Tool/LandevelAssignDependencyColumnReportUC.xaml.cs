/*
 * Shows, in a numbered grid, the dependency columns assigned for one id, read by joining the
 * dependency-column properties table with the assignments table. The constructor stores the id and
 * loads the grid at once, and the same id is reused to reload after a delete. Modify hands the
 * selected row to the caller through rowData and closes the hosting window, which the caller must
 * assign to cwin. Delete removes the assignment by EntityId after confirmation.
 */
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TF = ZendaVan.BriroRen.Helpers.FTables;


namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelAssignDependencyColumnReportUC.xaml
    /// </summary>
    public partial class LandevelAssignDependencyColumnReportUC : UserControl
    {
        /// <summary>
        /// Hosting window, set by the caller; Modify closes it only when it is not null.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Row picked by Modify, for the caller to read once the window closes; it keeps its
        /// earlier value when no row is selected.
        /// </summary>
        public DataRowView rowData;
        private int _columnId = 0;
        public LandevelAssignDependencyColumnReportUC(int columnId)
        {
            InitializeComponent();
            _columnId = columnId;
            GetLandevelDependencyColumnReportViewData(_columnId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Grid row indexes are zero-based, so the first row gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetLandevelDependencyColumnReportViewData(int columnId)
        {
            DataTable dataTable = GetLandevelDependencyColumnReportView(columnId);
            dgReport.ItemsSource = dataTable.DefaultView;
        }
        private DataTable GetLandevelDependencyColumnReportView(int columnId)
        {
            string queryFilter = string.Empty;
            // Zero or a negative id adds no filter, so every assignment is listed.
            if (columnId > 0)
            {
                // The id passed in as columnId is matched against MenuItemId.
                queryFilter = " Where MenuItemId = " + columnId;
            }
            string query = "select dbo.LandevelToolMstName(a.ColumnId) as DependingColumn, a.Query as Query, a.Dependent as Dependent," +
                           "a.ColumnId as ColumnId,b.EntityId as EntityId " +
                           " from dbo." + TF.LandevelDependencyColumnProperties.ToString() + " a join dbo." + TF.LandevelAssignDependencyColumns.ToString() + " b " +
                           "on a.ColumnId = b.ColumnId " + queryFilter;
            DataTable dt = new TalleTor.Helpers.GetDataBaseResultHelper().
                GetDataTableByQuery(query);
            return dt;
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            DataRowView drv = dgReport.CurrentCell.Item as DataRowView;
            if (drv != null)
            {
                rowData = drv;
            }
            if (cwin != null) cwin.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            int entityId = 0;
            DataRowView drv = dgReport.CurrentCell.Item as DataRowView;
            if (drv != null)
            {
                // With no selected row entityId stays 0, which skips the delete below.
                entityId = Convert.ToInt32(drv["EntityId"]);
            }
            if (entityId > 0)
            {
                CustomMessageBox customMessageBox = new
                CustomMessageBox(MessageType.MessageBox, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                customMessageBox.ShowDialog();
                if (customMessageBox.OKClicked)
                {
                    string deleteQuery = "Delete from dbo." + TF.LandevelAssignDependencyColumns.ToString() +
                                    " where EntityId = " + entityId;
                    var resultMsg = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(deleteQuery);
                    // An empty result is taken as success; otherwise the grid is not reloaded and
                    // no message appears.
                    if (String.IsNullOrEmpty(resultMsg))
                    {
                        GetLandevelDependencyColumnReportViewData(_columnId);
                        new CustomMessageBox(MessageType.MessageBox, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
