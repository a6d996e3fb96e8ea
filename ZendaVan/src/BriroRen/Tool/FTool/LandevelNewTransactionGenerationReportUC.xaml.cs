/*
 * Shows rows of the LandevelUserTransactions table in a numbered grid, limited to one
 * BaseMenuItemId when a positive menu item id is given. miModify_Click passes the selected row out
 * through rowData and closes cwin when one is set.
 */
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using Convert = System.Convert;
using DataTable = System.Data.DataTable;
using DataRowView = System.Data.DataRowView;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// Interaction logic for LandevelNewTransactionGenerationReportUC.xaml
    /// </summary>
    public partial class LandevelNewTransactionGenerationReportUC
    {
        public CustomWindow cwin;
        public DataRowView rowData;

        public LandevelNewTransactionGenerationReportUC(int menuItemId)
        {
            InitializeComponent();
            GetLandevelNewTransGenerationReportViewData(menuItemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetLandevelNewTransGenerationReportViewData(int menuItemId)
        {
            var dt = GetLandevelNewTransGenerationReportView(menuItemId);
            dgReport.ItemsSource = dt.DefaultView;
        }

        private DataTable GetLandevelNewTransGenerationReportView(int menuItemId)
        {
            string whereCls = string.Empty;
            // A menu item id of 0 or less adds no filter, so every row is listed; an id of 12
            // gives " Where BaseMenuItemId = 12".
            if (menuItemId > 0)
            {
                whereCls = " Where BaseMenuItemId = " + menuItemId.ToString();
            }
            string query = "select * from dbo." + FTables.LandevelUserTransactions.ToString() + whereCls;
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgReport.CurrentCell;
            var tmp = currentCell.Item as DataRowView;
            // rowData changes only when the current cell holds a DataRowView.
            if (tmp != null) rowData = tmp;
            if (cwin != null) cwin.Close();
        }
    }
}
