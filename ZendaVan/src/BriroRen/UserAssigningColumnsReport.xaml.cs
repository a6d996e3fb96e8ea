/*
 * Shows every row of FusilUserDataStructure in a grid, with menu item and column names resolved by
 * database functions and each row numbered.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using System.Windows.Documents;
using System.Data;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Interaction logic for UserAssigningColumnsReport.xaml
    /// </summary>
    public partial class UserAssigningColumnsReport : UserControl
    {
        List<UserAssigningColumnsData> dgReportDataSource;
        public UserAssigningColumnsReport()
        {
            InitializeComponent();
            dgReportDataSource = new List<UserAssigningColumnsData>();
            ReportData();
            dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based position, so the first row reads 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void ReportData()
        {
            // The two scalar functions add readable names ahead of the raw columns selected by the
            // star.
            string strQuery = "select dbo.MenuItemName(MenuItemId) as MenuItemName,dbo.FusilToolMstName(ColumnId) as ColumnName, * from dbo."+ FTables.FusilUserDataStructure.ToString() + "";
            DataTable dtStr = new GetDataBaseResultHelper().GetDataTableByQuery(strQuery);

            // With a null table or no rows, ItemsSource is left unchanged, so the grid stays
            // empty.
            if (dtStr != null && dtStr.Rows.Count > 0)
            {
                dgReport.ItemsSource = dtStr.DefaultView;
            }
        }
    }
}
