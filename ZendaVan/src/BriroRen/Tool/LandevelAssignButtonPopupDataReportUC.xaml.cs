/*
 * Lists assigned popup buttons from the same LandevelAssignButtonActionData table that holds
 * button actions, optionally filtered to one menu item. Each row is numbered in its header.
 * LandevelAssignButtonPopupDataUC builds this control with the chosen transaction's menu item id,
 * sets cwin, shows the window and then reads rowData. Modify records the current row in rowData
 * and closes that window. Delete asks first, removes the row by EntityId and reloads with the
 * stored filter, so the grid stays on the same transaction.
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
    /// Interaction logic for LandevelAssignButtonPopupDataReportUC.xaml
    /// </summary>
    public partial class LandevelAssignButtonPopupDataReportUC : UserControl
    {
        /// <summary>
        /// Assigned by LandevelAssignButtonPopupDataUC before it shows the window, so Modify can
        /// close it.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Stays null unless Modify ran on a row; the caller uses that to tell a pick from a plain
        /// close.
        /// </summary>
        public DataRowView rowData;
        int _menuItemId = 0;
        public LandevelAssignButtonPopupDataReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            GetAssignButtonPopupDataReport(_menuItemId);
            dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
        }
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows the 1-based position of each row, so the third row gets "3".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        internal void GetAssignButtonPopupDataReport(int menuItemId)
        {
            DataTable dt = GetAssignButtonPopupDataReportView(menuItemId);
            dgReport.ItemsSource = dt.DefaultView;            
        }

        private DataTable GetAssignButtonPopupDataReportView(int menuItemId)
        {
            string whereClause = string.Empty;
            // When the id is 0 or less there is no filter and all assignments are shown.
            if (menuItemId > 0)
            {
                whereClause = " Where MenuItemId = " + menuItemId.ToString();
            }
            // Popup buttons are stored in the ButtonActionId column, so this reads the same table
            // as the button action report. The PopupButton alias is bound by the grid column and
            // matched by name in LandevelAssignButtonPopupDataUC, so both must change together.
            string query = "select dbo.LandevelToolMstName(ButtonActionId) as PopupButton, * from dbo." + FTables.LandevelAssignButtonActionData.ToString() + whereClause;
            GetDataBaseResultHelper gdbr = new GetDataBaseResultHelper();
            return gdbr.GetDataTableByQuery(query);
        }
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currCellInfo = dgReport.CurrentCell;
            // The current cell's item is a DataRowView over the DataView source; with no current
            // cell, rowData is left unchanged.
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
            // Only a row with a positive EntityId reaches the confirmation dialog.
            if (_entityId > 0)
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Information, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                cmb.ShowDialog();
                // Cancel or closing the dialog leaves the row in place.
                if (cmb.OKClicked)
                {
                    string querydelete = "Delete from dbo." + FTables.LandevelAssignButtonActionData.ToString() + " where EntityId = " + _entityId.ToString();
                    GetDataBaseResultHelper gBR = new GetDataBaseResultHelper();
                    string result = gBR.GetResultFromDB(querydelete);
                    // The helper returns an empty string on success; any other text skips both the
                    // reload and the message.
                    if (string.IsNullOrEmpty(result))
                    {
                        // Reloads from _menuItemId, so the list keeps the filter it was opened
                        // with.
                        GetAssignButtonPopupDataReport(_menuItemId);
                        new CustomMessageBox(MessageType.Information, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
