/*
 * Shows the saved custom pending setoff rows in a numbered grid and lets the user pick one to hand
 * back. The constructor loads the rows for one menu item, or for all items when the id is zero or
 * less. The modify handler stores the row under the current cell in rowData and closes the hosting
 * window, and the caller reads rowData after its modal dialog returns.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for CustomPendingSetoffReportUC.xaml
    /// </summary>
    public partial class CustomPendingSetoffReportUC : UserControl
    {
        /// <summary>
        /// Set by the caller after construction; miModify_Click closes it so the caller's
        /// ShowDialog returns.
        /// </summary>
        public CustomWindow cwin;
        public DataRowView rowData;

        public CustomPendingSetoffReportUC(int menuItemId)
        {
            InitializeComponent();
            GetPendingSetoffReport(menuItemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetPendingSetoffReport(int menuItemId)
        {
            DataTable dtPendingSetoff = GetPendingSetoffReportView(menuItemId);
            dgReport.ItemsSource = dtPendingSetoff.DefaultView;
        }

        private DataTable GetPendingSetoffReportView(int menuItemId)
        {
            string whereComdition = string.Empty;
            if (menuItemId > 0)
            {
                whereComdition = " Where MenuItemId = " + menuItemId;
            }
            string query = "select dbo.MenuItemName(MenuItemId) as MenuItemName, dbo.FusilToolMstName(PendingTypeId) as PendingType, * from dbo." + FTables.FusilCustomPendingsSetoff.ToString() + whereComdition;
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dgCell = dgReport.CurrentCell;

            DataRowView dr = dgCell.Item as DataRowView;
            if (dr != null)
            {
                rowData = dr;
            }
            if (cwin != null) cwin.Close();
        }
    }
}
