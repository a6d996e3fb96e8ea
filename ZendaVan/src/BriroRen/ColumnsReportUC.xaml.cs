/*
 * Shows a read-only grid of each configured column joined with its column properties and, where
 * present, its function. Each row gets a posting label and a 1-based row number. The constructor
 * loads the data once, then numbers rows as the grid creates them.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for ColumnsReportUC.xaml
    /// </summary>
    public partial class ColumnsReportUC : UserControl
    {
        public ColumnsReportUC()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it assigns dgReport.ItemsSource, which needs
            // the grid built from XAML.
            ReportData();
            dgReport.LoadingRow += dgReport_LoadingRow;
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1" and the tenth shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        public void ReportData()
        {

            // The left join keeps columns that have no function. For those, ISNULL gives an empty
            // function name and parameter and a function id of 0. NonPostingColumn starts as an
            // empty placeholder and is filled in below.
            string query = " select a.Id as ColumnId ,a.Name as ColumnName, ISNULL(dbo.FusilToolMstName(c.FunctionId),'') as FunctionName,  ISNULL(c.FunctionParameter,'') as FunctionParameter, ISNULL( c.FunctionId,0) as FunctionId, b.DataType as DataType,  b.ColumnType as ColumnType ,b.NonPostingColumn as NonPostingCol,'' as NonPostingColumn,  b.FunctionId as FunctionId,b.MstTypeId as MstTypeId,  ISNULL( dbo.MstTypeGroupName(b.MstTypeId),'')  as MstTypeName, b.Formula as Formula,  b.TableName as TableName, b.TableColumnName as TableColumnName, b.EventType as EventType  from dbo." + Helpers.FTables.FusilToolMst.ToString() + "   a  join dbo." + Helpers.FTables.FusilColumnProperties.ToString() + " b on a.Id = b.ColumnId   Left  join dbo." + Helpers.FTables.FusilFunctions.ToString() + " c on b.FunctionId = c.FunctionId";
            System.Data.DataTable dtReport = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
            // A null or empty result leaves ItemsSource unset, so the grid stays empty.
            if (dtReport != null && dtReport.Rows.Count > 0)
            {
                for (int i = 0; i < dtReport.Rows.Count; i++)
                {
                    if (dtReport.Columns.Contains("NonPostingCol"))
                    {
                        var nonPostingCol = dtReport.Rows[i]["NonPostingCol"].ToString();
                        // Only the text "1" counts as non-posting. A value of 0, any other value,
                        // or a database null (which ToString turns into "") gets "Posting Column".
                        if (nonPostingCol.Equals("1"))
                        {
                            dtReport.Rows[i]["NonPostingColumn"] = "Non Posting Column";
                        }
                        else
                        {
                            dtReport.Rows[i]["NonPostingColumn"] = "Posting Column";
                        }
                    }
                }
                dgReport.ItemsSource = dtReport.DefaultView;
            }
        }
    }
}
