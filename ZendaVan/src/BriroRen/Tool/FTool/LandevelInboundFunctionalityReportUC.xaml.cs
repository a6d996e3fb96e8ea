/*
 * Lists the inbound column property rows for one column id in a numbered data grid. miModify_Click
 * passes the selected row out through rowData and closes cwin. miDelete_Click removes a confirmed
 * row from LandevelAssignInboundColumns and reloads the grid with the column id kept from
 * construction.
 */
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Convert = System.Convert;
using DataTable = System.Data.DataTable;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// Interaction logic for LandevelInboundFunctionalityReportUC.xaml
    /// </summary>
    public partial class LandevelInboundFunctionalityReportUC
    {
        /// <summary>
        /// Column id whose properties are listed; it is reused to reload the grid after a delete.
        /// </summary>
        private int _columnId = 0;

        public CustomWindow cwin;
        public DataRowView rowData;

        public LandevelInboundFunctionalityReportUC(int columnId)
        {
            InitializeComponent();
            _columnId = columnId;
            GetLandevelInboundFunctionalityReportViewData(_columnId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers count from 1 because GetIndex is zero-based.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetLandevelInboundFunctionalityReportViewData(int columnId)
        {
            var dt = new UserTransHelper().GetInboundColumnPropertiesData(columnId);
            dgReport.ItemsSource = dt.DefaultView;
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgReport.CurrentCell;
            var tmp = currentCell.Item as DataRowView;
            if (tmp != null) rowData = tmp;
            // cwin is optional; without it, Modify only changes rowData.
            if (cwin != null) cwin.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgReport.CurrentCell;
            int entityId = 0;
            var m = currentCell.Item as DataRowView;
            if (m != null)
            {
                entityId = Convert.ToInt32(m["EntityId"]);
            }

            // Only a positive EntityId from a DataRowView selection reaches the confirmation
            // prompt.
            if (entityId > 0)
            {
                CustomMessageBox custMsgBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                custMsgBox.ShowDialog();
                if (custMsgBox.OKClicked)
                {
                    var query = "Delete from dbo." + FTables.LandevelAssignInboundColumns + " where EntityId = " + entityId;
                    var result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    // An empty result string is taken as success, which triggers the reload and
                    // the message; other results show nothing.
                    if (string.IsNullOrEmpty(result))
                    {
                        GetLandevelInboundFunctionalityReportViewData(_columnId);
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
