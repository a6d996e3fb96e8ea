/*
 * Shows the LandevelPendingsSetoff rows for one menu item id in a numbered DataGrid and lets the
 * user pick a row to modify or delete one. The constructor loads the grid through
 * GetLandevelPendingSettoffReportViewData, which queries the table and swaps each pending type
 * id's database name for its PendingType enum member name. Modify stores the current row in
 * rowData and closes cwin. Delete asks for confirmation, removes the row by EntityId and reloads
 * the grid with the same menu item id.
 */
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Tool
{
    public partial class LandevelPendingSettoffNewReportUC : UserControl
    {
        /// <summary>
        /// Window hosting this control; Modify closes it when it is set.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Row picked by Modify; it keeps its earlier value when no row is current.
        /// </summary>
        public DataRowView rowData;
        private int _menuItemId = 0;

        public LandevelPendingSettoffNewReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            GetLandevelPendingSettoffReportViewData(_menuItemId);
            // For row numbering purpose
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetLandevelPendingSettoffReportViewData(int menuItemId)
        {
            DataTable dtLandevelReports = GetLandevelPendingSettoffReportView(menuItemId);
            dgReport.ItemsSource = dtLandevelReports.DefaultView;
        }

        private DataTable GetLandevelPendingSettoffReportView(int menuItemId)
        {
            // The menu item id is appended as text, and the tool master ids are turned into names
            // by dbo.LandevelToolMstName.
            string query = @" select ButtonName as ButtonName, TabName as TabName,  EntityId as EntityId, 
            PendingTypeId as PendingTypeId, dbo.LandevelToolMstName(PendingTypeId) as PendingType, 
            dbo.LandevelToolMstName(GettingQueryId) as GettingQuery, dbo.LandevelToolMstName(FillingQueryId) as FillingQuery, 
            dbo.LandevelToolMstName(SetoffPostingId) as PendingSetoffPosting  
            from dbo." + FTables.LandevelPendingsSetoff.ToString() + " where MenuItemId = " + menuItemId.ToString();
            GetDataBaseResultHelper getDataHelper = new GetDataBaseResultHelper();
            DataTable data = getDataHelper.GetDataTableByQuery(query);

            // A null or empty result is returned as it is.
            if(data != null && data.Rows.Count > 0)
            {
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    if (data.Columns.Contains("PendingType"))
                    {
                        if (!data.Rows[i].IsNull("PendingTypeId"))
                        {
                            // A non-null PendingTypeId is converted to int. For example, an id
                            // with a PendingType member puts that member name into PendingType.
                            string pendingTypeName = GetEnumDescriptionByGivenId(Convert.ToInt32(data.Rows[i]["PendingTypeId"]));
                            if (!string.IsNullOrEmpty(pendingTypeName))
                            {
                                // The enum member name replaces the name from
                                // dbo.LandevelToolMstName; ids with no enum member keep the
                                // database name.
                                data.Rows[i]["PendingType"] = pendingTypeName;
                            }
                        }
                    }
                }
            }

            return data;
        }

        public static string GetEnumDescriptionByGivenId(int value)
        {
            string name = "";
            string returnValue = "";
            try
            {
                // Enum.GetName returns null for an id with no member; the caller's IsNullOrEmpty
                // check treats that like an empty string.
                name = System.Enum.GetName(typeof(PendingType), value );
                returnValue = name;
                return returnValue;
            }
            catch
            {
                // Any exception from the lookup gives an empty name, so the database name stays.
                returnValue = "";
            }
            return returnValue;
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            object item = dgReport.CurrentCell;
            // The focused cell's Item is not a DataRowView when no row is current, so rowData is
            // left unchanged.
            var rowData = dgReport.CurrentCell.Item as DataRowView;
            if (rowData != null)
            {
                this.rowData = rowData;
            }
            // close custom window
            if (cwin != null)
                cwin.Close();

        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            object item = dgReport.CurrentCell;
            // Stays 0 when no row is current, and the check below then skips the delete.
            int entityId = 0;
            var rowData = dgReport.CurrentCell.Item as DataRowView;
            if (rowData != null)
            {
                entityId = Convert.ToInt32(rowData["EntityId"]);
            }

            if(entityId > 0)
            {
                CustomMessageBox confirmBox = new CustomMessageBox(MessageType.Message, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                confirmBox.ShowDialog();
                if (confirmBox.OKClicked)
                {
                    string query = "Delete from dbo." + FTables.LandevelPendingsSetoff.ToString() + " where EntityId = " + entityId.ToString();
                    // An empty result is taken as success. Any other result ends the handler
                    // without a refresh or message.
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        // Reload with the stored menu item id so the deleted row leaves the grid
                        // before the success message shows.
                        GetLandevelPendingSettoffReportViewData(_menuItemId);
                        new CustomMessageBox(MessageType.Message, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
