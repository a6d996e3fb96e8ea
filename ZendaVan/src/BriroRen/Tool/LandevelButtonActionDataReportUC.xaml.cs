/*
 * Lists rows of the LandevelButtonActionData table in a numbered grid and lets the user pick one
 * for editing. The constructor's argument is compared with the ButtonActionId column, and a value
 * of 0 or less lists every row. The button action and filling query ids are shown through their
 * looked-up names, next to the tab names and EntityId. Modify stores the current row in rowData
 * and closes cwin, which the hosting code sets. After the dialog closes, the host reads its choice
 * from rowData.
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
    /// Interaction logic for LandevelButtonActionDataReportUC.xaml
    /// </summary>
    public partial class LandevelButtonActionDataReportUC : UserControl
    {
        /// <summary>
        /// Assigned by the hosting code; if it stays null, Modify records the row but leaves the
        /// window open.
        /// </summary>
        public CustomWindow cwin;
        public DataRowView rowData;
        public LandevelButtonActionDataReportUC(int menuItemId)
        {
            InitializeComponent();
            GetButtonActionDataReport(menuItemId);            
            dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
        }
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based positions, so index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        internal void GetButtonActionDataReport(int menuItemId)
        {
            DataTable dt = GetButtonActionDataReportView(menuItemId);
            dgReport.ItemsSource = dt.DefaultView;
        }

        private DataTable GetButtonActionDataReportView(int menuItemId)
        {
            string whereClause = string.Empty;
            // The argument filters ButtonActionId, so passing a button action id here limits the
            // list to that action.
            if (menuItemId > 0)
            {
                whereClause = " Where ButtonActionId = " + menuItemId.ToString();
            }
            // Both id columns are turned into names by dbo.LandevelToolMstName. EntityId is
            // selected so the grid's SelectedValuePath and the caller reading rowData can find it.
            string query = " select dbo.LandevelToolMstName(ButtonActionId) as ButtonAction, TabName as TabName,  EntityId as EntityId, dbo.LandevelToolMstName(FillingQueryId) as FillingQuery , FillingTabName as FillingTabName " +
                " from dbo." + FTables.LandevelButtonActionData.ToString() + whereClause;
            GetDataBaseResultHelper gdbr = new GetDataBaseResultHelper();
            return gdbr.GetDataTableByQuery(query);
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currCellInfo = dgReport.CurrentCell;
            // With no current cell the cast yields null and rowData keeps whatever it held before.
            DataRowView row = dgReport.CurrentCell.Item as DataRowView;
            if (row != null)
            {
                rowData = row;
            }
            if (cwin != null)
                cwin.Close();
        }
    }
}
