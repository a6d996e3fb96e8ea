/*
 * Shows, in a data grid, the extended view rows fetched for one menu item. Each row also gets a
 * readable OtherTabs text, taken from the Description attribute of the matching FOtherTabs enum
 * member. The constructor loads the grid once, and miDelete_Click reloads it with the stored menu
 * item id after a successful delete. miModify_Click passes the selected row out through rowData
 * and closes cwin, so a host that sets cwin can read rowData once the window closes.
 */
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Convert = System.Convert;
using DataTable = System.Data.DataTable;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// Interaction logic for LandevelExtViewReportUC.xaml
    /// </summary>
    public partial class LandevelExtViewReportUC
    {
        /// <summary>
        /// Kept so that a reload after a delete uses the same menu item as the first load.
        /// </summary>
        private int _menuitemId = 0;

        /// <summary>
        /// Window closed by miModify_Click; when left null, Modify only records the row.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Last row chosen through Modify; it keeps its previous value when the current cell holds
        /// no DataRowView.
        /// </summary>
        public DataRowView rowData;

        public LandevelExtViewReportUC(int menuItemId)
        {
            InitializeComponent();
            _menuitemId = menuItemId;
            GetLandevelExtViewData(_menuitemId);
            dgReport.LoadingRow += dgReport_LoadingRow;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1" and the tenth gets
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        internal void GetLandevelExtViewData(int menuItemId)
        {
            var dt = new UserTransHelper().GetLandevelExtViewData(menuItemId);
            // The column is added before the loop fills it, so every row has an OtherTabs slot
            // even when its lookup yields an empty string.
            dt.Columns.Add("OtherTabs");
            if (dt != null && dt.Rows.Count > 0)
            {
                for (var r = 0; r < dt.Rows.Count; r++)
                {
                    if (dt.Columns.Contains("OtherTabs"))
                    {
                        // Each row needs an OtherTabId value convertible to int; ids with no
                        // described enum member show as empty text.
                        string otherTabName = GetEnumDescriptionByGivenId(Convert.ToInt32(dt.Rows[r]["OtherTabId"]));
                        dt.Rows[r]["OtherTabs"] = otherTabName;
                    }
                }
            }
            dgReport.ItemsSource = dt.DefaultView;
        }

        public static string GetEnumDescriptionByGivenId(int value)
        {
            try
            {
                var e = System.Enum.ToObject(typeof(TalleTor.LandevelEnums.FOtherTabs), value);
                // Enum.ToObject accepts any int; for a value that names no member, Enum.GetName
                // gives null and GetField throws, so the catch below ends in an empty string.
                if (e != null)
                {
                    // get description attribute from object
                    var fi = System.Enum.ToObject(typeof(TalleTor.LandevelEnums.FOtherTabs), value)
                                        .GetType().GetField(System.Enum.GetName(typeof(TalleTor.LandevelEnums.FOtherTabs), e));
                    if (fi != null)
                    {
                        var attributes =
                        (System.ComponentModel.DescriptionAttribute[])
                        fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                        // Only the first Description attribute is used; a member without one maps
                        // to an empty string.
                        return attributes.Length > 0 ? attributes[0].Description : string.Empty;
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgReport.CurrentCell;
            var tmp = currentCell.Item as DataRowView;
            if (tmp != null) rowData = tmp;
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

            // A selection without a DataRowView leaves entityId at 0, which skips the confirmation
            // prompt.
            if (entityId > 0)
            {
                CustomMessageBox custMsgBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you Sure want to Delete the row.?", "Delete", "Cancel");
                custMsgBox.ShowDialog();
                if (custMsgBox.OKClicked)
                {
                    // The row is removed from LandevelTransExtViewData by its EntityId, and only
                    // after the user confirms.
                    var query = "Delete from dbo." + FTables.LandevelTransExtViewData + " where EntityId = " + entityId;
                    var result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    // An empty result string counts as success; any other result leaves the grid
                    // as it is and shows no message.
                    if (string.IsNullOrEmpty(result))
                    {
                        GetLandevelExtViewData(_menuitemId);
                        new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Information, " Deleted Successfully.").ShowDialog();
                    }
                }
            }
        }
    }
}
