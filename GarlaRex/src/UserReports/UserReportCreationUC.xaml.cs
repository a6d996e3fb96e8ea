using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Creates a user report: its name, sub-module and position, the query or stored procedure
    /// that gives its rows, and its columns, saved as a row of dbo.UserReports in the form that
    /// LandevelUserReportsHelper reads (Query: ReportQuery; ReportColumns: ReportColumnsData).
    /// The procedure screen handed in opens from Create Procedure.
    /// </summary>
    public partial class UserReportCreationUC : UserControl
    {
        UserReportDetailsData _headerData;
        ObservableCollection<NewReportGenerationColumnsData> _columnsList;
        UserControl _createProcedureUC;

        public UserReportCreationUC(UserControl createProcedureUC)
        {
            InitializeComponent();
            _createProcedureUC = createProcedureUC;
            btnCreateProcedure.Visibility = createProcedureUC != null ? Visibility.Visible : Visibility.Collapsed;
            colDataType.ItemsSource = Enum.GetNames(typeof(LandevelDataTypes));
            comboSubModule.ItemsSource = GetSubModuleList();
            Clear();
        }

        private List<MstType> GetSubModuleList()
        {
            List<MstType> list = new List<MstType>();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery("select MenuItemId, MenuItemName from dbo.Menu where MenuItemTypeId = 0 order by MenuItemName");
            if (dt != null)
                foreach (DataRow row in dt.Rows)
                    list.Add(new MstType(Convert.ToInt32(row["MenuItemId"]), row["MenuItemName"].ToString()));
            return list;
        }

        private void Clear()
        {
            _headerData = new UserReportDetailsData();
            spHeader.DataContext = _headerData;
            _columnsList = new ObservableCollection<NewReportGenerationColumnsData>();
            dgColumns.ItemsSource = _columnsList;
            chkUseSP.IsChecked = false;
            txtReportName.Focus();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            _headerData.UseSP = chkUseSP.IsChecked == true ? 1 : 0;
            List<NewReportGenerationColumnsData> columns = _columnsList.Where(x => !string.IsNullOrWhiteSpace(x.ColumnName)).ToList();
            if (string.IsNullOrWhiteSpace(_headerData.MenuItem.Name) || _headerData.SubModule.Id <= 0
                || string.IsNullOrWhiteSpace(_headerData.UseSP == 1 ? _headerData.SPName : _headerData.Query) || columns.Count == 0)
            {
                new CustomMessageBox(MessageType.Information, "Please Enter the Report Name, Sub Module, Query or SP Name and Columns.").ShowDialog();
                return;
            }
            XElement input = new XElement("UserReports",
                new XElement("Header",
                    new XAttribute("MenuItemName", _headerData.MenuItem.Name.Trim()),
                    new XAttribute("SubModule", _headerData.SubModule.Id),
                    new XAttribute("Position", _headerData.Position)),
                new XElement("ReportQuery",
                    new XAttribute("Query", _headerData.Query ?? string.Empty),
                    new XAttribute("UseSP", _headerData.UseSP),
                    new XAttribute("SPName", _headerData.SPName ?? string.Empty)),
                new XElement("ReportOptions"),
                new XElement("ReportColumns", columns.Select(x => new XElement("ReportColumnsData",
                    new XAttribute("ColumnName", x.ColumnName.Trim()),
                    new XAttribute("Caption", string.IsNullOrWhiteSpace(x.Caption) ? x.ColumnName.Trim() : x.Caption),
                    new XAttribute("DataType", string.IsNullOrEmpty(x.DataType) ? LandevelDataTypes.String.ToString() : x.DataType),
                    new XAttribute("Position", x.Position),
                    new XAttribute("Width", x.Width),
                    new XAttribute("Hide", x.Hide)))));
            // A new report takes the next menu item id of the user reports, from 7000000.
            string query = "declare @name nvarchar(250) = @input.value('(/UserReports/Header/@MenuItemName)[1]', 'nvarchar(250)') " +
                " if exists(select MenuItemId from dbo.UserReports where MenuItemName = @name) raiserror('Report Name Already Exist.', 16, 1) " +
                " else insert into dbo.UserReports " +
                " select (select isnull(nullif(max(MenuItemId), 0), 6999999) + 1 from dbo.UserReports), @name, " +
                " @input.value('(/UserReports/Header/@SubModule)[1]', 'int'), " +
                " @input.query('/UserReports/ReportQuery'), @input.query('/UserReports/ReportOptions'), @input.query('/UserReports/ReportColumns'), " +
                " @input.value('(/UserReports/Header/@Position)[1]', 'int')";
            string result = new GetDataBaseResultHelper().ExecuteQueryWithXML(input, query);
            if (string.IsNullOrEmpty(result))
            {
                new CustomMessageBox(MessageType.Information, "Report Saved Successfully.").ShowDialog();
                Clear();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, result).ShowDialog();
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }

        private void btnCreateProcedure_Click(object sender, RoutedEventArgs e)
        {
            new CustomWindow(_createProcedureUC, string.Empty, "Close", "Create Procedure").ShowDialog();
        }
    }
}
