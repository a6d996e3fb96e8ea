using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// The pending set-off buttons of the transaction screens: the button's getting query lists the
    /// pending vouchers, the user ticks some, and its filling query (given the ticked TransIds)
    /// fills the header and the body tab. @@#Name@@# in a query stands for the header value of
    /// that column, PendingTypeId for the button's pending type.
    /// </summary>
    public class CustomPendingsSetoffHelper
    {
        LandevelCustomPendingsSetoffData psData;
        TransFeaturesData _configData;
        TransBodyFeaturesData _bfd;
        DataTable _pendings;
        CustomWindow pendingwin;

        public void CustomPendingSetoffProcess(TransColumnPropertiesData columnData, TransFeaturesData configData, TransBodyFeaturesData bfd)
        {
            if (!(columnData.Tag is LandevelCustomPendingsSetoffData))
                return;
            _configData = configData;
            _bfd = bfd;
            psData = FusilCustomPendingSetoffProcess.GetPendingSetoffQueries(GetQueryIds((LandevelCustomPendingsSetoffData)columnData.Tag));
            if (string.IsNullOrEmpty(psData.GettingQuery))
                return;
            _pendings = new GetDataBaseResultHelper().GetDataTableByQuery(ReplaceParameters(psData.GettingQuery, null));
            if (_pendings != null)
                ShowPendings(columnData.ColumnName);
        }

        /// <summary>
        /// The screens' buttons carry the button name and pending type only: the ids of its getting
        /// and filling queries are those of the button's row in dbo.LandevelPendingsSetoff.
        /// </summary>
        private LandevelCustomPendingsSetoffData GetQueryIds(LandevelCustomPendingsSetoffData data)
        {
            if (string.IsNullOrEmpty(data.GettingQueryId))
            {
                DataTable dt = new DBHelper().GetDataTable("select GettingQueryId, FillingQueryId from dbo." + FTables.LandevelPendingsSetoff + " where ButtonName = @ButtonName and PendingTypeId = @PendingTypeId",
                    "@ButtonName nvarchar(max), @PendingTypeId int", new SqlParameter("@ButtonName", data.ButtonName ?? string.Empty), new SqlParameter("@PendingTypeId", data.PendingTypeId));
                data.GettingQueryId = dt.Rows.Count > 0 ? dt.Rows[0]["GettingQueryId"].ToString() : "0";
                data.FillingQueryId = dt.Rows.Count > 0 ? dt.Rows[0]["FillingQueryId"].ToString() : "0";
            }
            return data;
        }

        /// <summary>
        /// The header columns named by the table's columns take the first row's values.
        /// </summary>
        public void HeaderFillingValues(DataTable dt, TransFeaturesData configData)
        {
            new LandevelCustomFillingHelper().FillingOfGivenValues(string.Empty, configData, dt);
        }

        private string ReplaceParameters(string query, string transIds)
        {
            TransColumnPropertiesData[] cols = new OtherFunHelper().GetHeaderColumnsList(_configData);
            foreach (string name in Regex.Split(query, "@@#").Where(n => query.Contains("@@#" + n + "@@#")).ToArray())
            {
                string value = string.Empty;
                TransColumnPropertiesData col = cols.FirstOrDefault(c => c.ColumnName.Equals(name));
                if (name.Equals("PendingTypeId"))
                    value = psData.PendingTypeId.ToString();
                else if (name.Equals("TransId") && transIds != null)
                    value = transIds;
                else if (col != null)
                    value = new OtherFunHelper().GetValueByType(col.DataType, col.ColumnName, _configData._headerData);
                query = query.Replace("@@#" + name + "@@#", value);
            }
            return query.Trim();
        }

        private void ShowPendings(string title)
        {
            _pendings.Columns.Add("Select", typeof(bool)).SetOrdinal(0);
            foreach (DataRow row in _pendings.Rows)
                row["Select"] = false;
            DataGrid dg = new DataGrid() { AutoGenerateColumns = true, CanUserAddRows = false };
            dg.AutoGeneratingColumn += (s, e) =>
            {
                e.Column.IsReadOnly = e.PropertyName != "Select";
                if (e.PropertyName == "TransId")
                    e.Column.Visibility = Visibility.Collapsed;
            };
            dg.ItemsSource = _pendings.DefaultView;
            Grid grid = new Grid();
            grid.Children.Add(dg);
            pendingwin = new CustomWindow(grid, "Ok", "Close", title, false);
            pendingwin.MaxWidth = 800;
            pendingwin.Height = 400;
            pendingwin.btnOk.Click += btnOk_Click;
            pendingwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DataRow[] selected = _pendings.Rows.Cast<DataRow>().Where(r => true.Equals(r["Select"])).ToArray();
            if (selected.Length == 0)
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please Select Atleast one row.").ShowDialog();
                return;
            }
            if (!string.IsNullOrEmpty(psData.FillingQuery))
            {
                string transIds = _pendings.Columns.Contains("TransId") ? string.Join(" , ", selected.Select(r => r["TransId"].ToString())) : string.Empty;
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(ReplaceParameters(psData.FillingQuery, transIds));
                if (dt != null)
                {
                    HeaderFillingValues(dt, _configData);
                    new LandevelCustomFillingHelper().BodyFilling(dt, _bfd, _configData._headerData);
                }
                pendingwin.Close();
            }
        }
    }
}
