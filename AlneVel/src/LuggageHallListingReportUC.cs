using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using MessageType = TalleTor.LandevelEnums.MessageType;
using CalneRio;
using PrivoLia.LuggageModel;
using AlneVel.Helpers;

namespace AlneVel
{
    /// <summary>
    /// A luggage or hall listing report between two dates, as LuggageBookingsReport shows the
    /// bookings: the rows come from a stored procedure under a transaction type, and the saved
    /// layout (columns, formulas, grouping, conditions, colours) is laid over the default columns
    /// of the report that derives from this one. The view is built here, in the plainest layout.
    /// </summary>
    public class LuggageHallListingReportUC : UserControl, IReport
    {
        readonly LandevelMenuItemData _fmData;
        readonly int _menuItemId;
        readonly string _spName;
        readonly string _transType;
        readonly string _columnsXml;
        readonly Func<object> _newRow;

        readonly object _summaryData;
        readonly List<object> _summaryDataSource;
        List<object> classList = new List<object>();

        readonly ReportConfigHelper _rch = new ReportConfigHelper();
        readonly DataConnHelper dch = new DataConnHelper();
        readonly MSGHelper msh = new MSGHelper();
        readonly ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        readonly DevExpGCHelper _gch;
        XElement FormulaEle;
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        XElement configColumnsListXEle;
        readonly List<XElement> userRequiredColumnsList;
        XElement colorsColumnXEle = new XElement("Columns");

        readonly StackPanel spOptions = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(5) };
        readonly ReportDatePicker dpFromDate = new ReportDatePicker();
        readonly ReportDatePicker dpToDate = new ReportDatePicker();
        readonly DevExpDynamicReportGridControl dynamicReport = new DevExpDynamicReportGridControl();

        public LuggageHallListingReportUC(LandevelMenuItemData fmData, string spName, string transType, string columnsXml, Func<object> newRow)
        {
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _spName = spName;
            _transType = transType;
            _columnsXml = columnsXml;
            _newRow = newRow;
            _summaryData = newRow();
            _summaryDataSource = new List<object> { _summaryData };

            dpFromDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("FromDate"));
            dpToDate.SetBinding(DatePicker.SelectedDateProperty, new Binding("ToDate"));
            spOptions.Children.Add(new CustomLabel { Text = "From Date", VerticalAlignment = VerticalAlignment.Center });
            spOptions.Children.Add(dpFromDate);
            spOptions.Children.Add(new CustomLabel { Text = "To Date", VerticalAlignment = VerticalAlignment.Center });
            spOptions.Children.Add(dpToDate);
            AddButton("View", (s, e) => { _rch.AssignCellStyle(dynamicReport, colorsColumnXEle); ViewReport(); });
            AddButton("Pivot", (s, e) => _rch.PivotProcess(_fmData, DefaultColumns(), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle));
            AddButton("Chart", (s, e) => _rch.ChartProcess(_fmData, DefaultColumns(), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, _newRow()));
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(dynamicReport, 1);
            grid.Children.Add(spOptions);
            grid.Children.Add(dynamicReport);
            Content = grid;

            dynamicReport.Tag = _fmData;
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            LoginUserSession.reportXElement = null;
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            _gch = new DevExpGCHelper(dynamicReport);
            Loaded += (s, e) => new FocusHelper().ControlFocusApplying(spOptions);
            Tag = colorsColumnXEle;
        }

        private void AddButton(string caption, RoutedEventHandler click)
        {
            var button = new CustomButton { Content = caption, Width = 80, Margin = new Thickness(0, 0, 5, 0) };
            button.Click += click;
            spOptions.Children.Add(button);
        }

        private XElement DefaultColumns()
        {
            return _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
        }

        private void ApplyingConfiguration()
        {
            XElement configXele = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            XElement standardColumns = configXele != null ? configXele.Element("StandardColumns") : null;
            if (standardColumns != null && standardColumns.HasElements)
            {
                configColumnsListXEle = standardColumns;
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                foreach (XElement column in standardColumns.Elements().Where(x => x.Element("ColumnColor") != null))
                    colorsColumnXEle.Add(column);
            }
            else
            {
                dynamicReport.AddDataGridColumns(DefaultColumns());
            }
            if (configXele == null)
                return;
            XElement formulaColumn = configXele.Element("FormulaColumn");
            if (formulaColumn != null && formulaColumn.HasElements)
                FormulaEle = formulaColumn;
            XElement groupBy = configXele.Element("GroupByData");
            if (groupBy != null)
            {
                if (groupBy.Element("GroupByKeys") != null) keysList = gbh.GetKeysList(groupBy.Element("GroupByKeys"));
                if (groupBy.Element("GroupByValues") != null) valuesList = gbh.GetValuesList(groupBy.Element("GroupByValues"));
            }
            if (configXele.Element("Conditions") != null)
                conditionsList = gbh.GetConditionsDataList(configXele.Element("Conditions"));
        }

        /// <summary>
        /// The default column layout of the report (a ReportConfigurationData element holding the
        /// StandardColumns), parsed again on every call so each caller gets its own copy.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            return XElement.Parse("<ReportConfigurationData><StandardColumns>" + _columnsXml + "</StandardColumns></ReportConfigurationData>");
        }

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Reads the rows between the two dates, then filters them by the saved conditions, groups
        /// them and computes the formula columns, in that order.
        /// </summary>
        public bool ViewReport()
        {
            if (!dpFromDate.SelectedDate.HasValue || !dpToDate.SelectedDate.HasValue)
            {
                msh.MessageBox(MessageType.Message, "Please Select From Date and To Date.");
                return false;
            }
            XElement xEle = new LuggageBookingsReportViewModel().GetReportFilterXElement(_menuItemId,
                dpFromDate.SelectedDate.Value.ToString("yyyy-MM-dd"), dpToDate.SelectedDate.Value.ToString("yyyy-MM-dd"));
            List<object> filterList = dch.GetReportDataList(_spName, xEle, _transType, _newRow());
            if (filterList != null && filterList.Count > 0)
            {
                if (conditionsList.Count > 0)
                    filterList = gbh.GetConditionsDataList(filterList, conditionsList);
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                    filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, _newRow());
                if (FormulaEle != null)
                    filterList.ForEach(x => _rch.GetFormulaXeleData(x, FormulaEle));
                classList = filterList;
                _gch.SetDevExpGridControlItemSourceNull();
                _gch.SetDevExpGridControlItemSource(classList);
            }
            else
            {
                ClearReportData();
            }
            return true;
        }

        public void PrintDesign()
        {
            new NewPrintDesignHelper(_menuItemId).PrintDesignProcess(_newRow(), _newRow(), _newRow());
        }

        public bool PrintReport()
        {
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport,
                _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            if (_rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList()))
            {
                LoginUserSession.refreshClicked = true;
                new OthersUCMenuHelper().AddReportPage(_fmData);
                LoginUserSession.refreshClicked = false;
            }
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            _gch.SetDevExpGridControlItemSourceNull();
            classList.Clear();
        }
    }
}
