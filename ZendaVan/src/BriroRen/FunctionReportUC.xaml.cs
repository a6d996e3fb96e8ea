/*
 * Lists all saved functions in a data grid and deletes the one under the current cell after the
 * user confirms. Loading checks the functions table first, then binds the list from
 * GetFunctionsList, and dgFunctionDataSource keeps that list so a delete can remove the row and
 * rebind. Row headers show 1-based row numbers.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for FunctionReportUC.xaml
    /// </summary>
    public partial class FunctionReportUC : UserControl
    {
        /// <summary>
        /// List currently bound to the grid, kept so deletes can remove an entry and rebind.
        /// </summary>
        List<FunctionData> dgFunctionDataSource;
        public FunctionReportUC()
        {
            InitializeComponent();
            dgFunctionDataSource = new List<FunctionData>();
            FunRepData();
            FunReport.LoadingRow += FunReport_LoadingRow;
        }
        private void FunReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are set as each row loads, for example index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        public void FunRepData()
        {
            List<FunctionData> functionList = new List<FunctionData>();

            // The raw query only confirms the table returns data; the rows shown come from
            // GetFunctionsList, and an empty result binds an empty list.
            string qry = "select * from dbo.LandevelFunctions";
            string jsonResult = new DBHelper().GetJSONResult(qry);

            if (!string.IsNullOrEmpty(jsonResult))
            {
                functionList = new UserTransHelper().GetFunctionsList();
            }
            if (functionList != null) dgFunctionDataSource = functionList;
            FunReport.ItemsSource = functionList;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (FunReport.CurrentCell.Item != null)
            {
                FunctionData cur = FunReport.CurrentCell.Item as FunctionData;
                if (cur != null)
                {
                    // Only rows with a positive id are offered for deletion.
                    if (cur.FunctionId > 0)
                    {
                        CustomMessageBox win = new CustomMessageBox(MessageType.MessageBox, "Are you Sure want to Delete Function'" + cur.FunctionName + "' ?", "Delete", "Cancel");
                        win.ShowDialog();
                        if (win.OKClicked)
                        {
                            // Deletes only the LandevelFunctions row; the tool-master entry is
                            // left as is.
                            string qry = "Delete from dbo.LandevelFunctions where FunctionId = " + cur.FunctionId.ToString();
                            string result = new GetDataBaseResultHelper().GetResultFromDB(qry);
                            if (string.IsNullOrEmpty(result))
                            {
                                CustomMessageBox win1 = new CustomMessageBox(MessageType.MessageBox, "Function Deleted Successfully.");
                                win1.ShowDialog();
                                dgFunctionDataSource.Remove(cur);
                                // A List<T> raises no change notifications, so ItemsSource is
                                // cleared and reassigned to make the grid drop the removed row.
                                FunReport.ItemsSource = null;
                                FunReport.ItemsSource = dgFunctionDataSource;
                            }
                        }
                    }
                }
            }
        }
    }
}
