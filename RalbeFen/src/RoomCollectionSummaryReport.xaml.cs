/*
 * Shows a room collection summary report in a grid for a chosen date range. The constructor
 * creates the helpers, binds the options panel to the view model's summary data, and calls
 * ApplyingConfiguration. That call reads the saved configuration for this menu item and sets the
 * grid columns, the cell-color columns, a formula element, group-by keys and values, and filter
 * conditions. btnSummary_Click depends on that state: it fetches rows from a stored procedure,
 * filters them by the conditions, groups them by the keys and values, applies the formula, and
 * binds the result. The IReport members pass the grid, the built-in column list and the options to
 * helpers for printing, exporting, emailing, pivots and charts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Xml.Linq;
using RalbeFen.Helpers;
using TalleTor.Helpers;
using TalleTor;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using ValdaVio;
using DevExpress.Xpf.Grid;
using TalleTor.FusilEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCollectionSummaryReport.xaml
    /// </summary>
    public partial class RoomCollectionSummaryReport : UserControl, IReport
    {
        /// <summary>
        /// ApplyingConfiguration replaces this element with a new "Columns" element before the
        /// constructor stores it in Tag, so this initial value is never what Tag holds.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");


        /// <summary>
        /// ClearReportData replaces this view model with a new instance and rebinds spOptions to
        /// it, so references to the old instance go stale.
        /// </summary>
        private NewDynamicRoomserviceViewModel _viewModel;
        private FusilMenuItemData _fmData;

        ConfigurationHelper ch;
        Dictionary<string, string> filterDict;
        private List<DynamicRoomCollectionReportData> classList;
        private XElement FormulaXEle;
        /// <summary>
        /// Stays null unless the configuration has a StandardColumns element; PrintReport and
        /// AdvPrintReport receive it either way.
        /// </summary>
        private XElement configColumnsListXEle = null;
        private int _menuItemId;
        /// <summary>
        /// Filled by the constructor before ApplyingConfiguration runs, because every
        /// column-building call there merges these columns in.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// keysList, valuesList and conditionsList start empty, so filtering and grouping are
        /// skipped until the configuration supplies them.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;




        /// <summary>
        /// Does not call InitializeComponent or create any helper or list, so every other member
        /// needs the instance built with FusilMenuItemData.
        /// </summary>
        public RoomCollectionSummaryReport()
        {
        }

        public RoomCollectionSummaryReport(FusilMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new NewDynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<DynamicRoomCollectionReportData>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Must run before ApplyingConfiguration, which merges these columns into every column
            // list it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // btnSummary_Click reads the date strings from this bound object, so the date pickers
            // feed the query only through this binding.
            spOptions.DataContext = _viewModel._summaryDataColl;
            ApplyingConfiguration();
            // Set after ApplyingConfiguration so that Tag refers to the "Columns" element holding
            // only the colored columns.
            this.Tag = colorsColumnXEle;
        }


        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labeled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            // A null or childless result falls to the else branch, which builds the grid from the
            // built-in column list.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Rebuilt on every call, so colors from an earlier configuration do not carry over.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                // Child names other than the four checked here are ignored. Each branch looks its
                // element up by name, so if a name appears twice, both passes read the first one.
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var standardColumnsXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements) //configuration for standard columns
                        {
                            // The grid columns come from the user-required columns merged with the
                            // configured ones, not from the built-in list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                            foreach (var columndata in standardColumnsXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are copied;
                                // btnSummary_Click passes this set to AssignCellStyle.
                                if (columndata.Element("ColumnColor") != null && columndata.HasElements)
                                {
                                    colorsColumnXEle.Add(columndata);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children is treated like a missing
                            // configuration. The double Elements() walks from
                            // ReportConfigurationData through StandardColumns down to the Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXEle = xele.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaXEle null, and btnSummary_Click
                            // then skips the formula step.
                            FormulaXEle = formulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var data in item.Elements())
                        {
                            if (data.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(data);
                            }
                            else if (data.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(data);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // These conditions filter the rows before grouping in btnSummary_Click.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }


        }


        /// <summary>
        /// Parses a new default column definition on every call, with ten Column elements numbered
        /// RNo 0 to 9. Charges, Deductions and Services Amount are marked hidden. All seven amount
        /// columns carry Total, GroupSum and TotalSum flags. The Branch column's TypeId is the
        /// integer value of MstTypeId.Seller.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var columnsXeleString = @" <ReportConfigurationData>" +
                                    " <StandardColumns>"+
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                                    "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Seller).ToString() + "'/>" +
                                    "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                    " <Column RNo='3' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
                                    " <Column RNo='4' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                    " <Column RNo='5' Binding='ServicesAmount' ColumnName='Services Amount' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
                                    " <Column RNo='6' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                                    " <Column RNo='7' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                                    " <Column RNo='8' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
                                    " <Column RNo='9' Binding='NetCash' ColumnName='NetCash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                    " </StandardColumns>" +
                                    " </ReportConfigurationData> ";
            return XElement.Parse(columnsXeleString);
        }

        private void btnSummary_Click(object sender, RoutedEventArgs e)
        {
            // Runs before the date check, so cell styles are applied even when the click only ends
            // in a date message.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

            // Both yyyyMMdd strings must be non-empty. When either is missing, the branches below
            // pick a message from the picker values instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryDataColl.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryDataColl.ToDateAsyyyyMMdd)) 
            {
                // The request holds one Options element carrying several MenuItemId values and the
                // date range, all as attributes for the stored procedure.
                XElement rootAttribute = new XElement("ReportData", new XElement("Options",
                                         new XAttribute("CheckInMenuItemId", Convert.ToInt32(MenuItemId.CheckIns)), new XAttribute("ReceiptsMenuItemId", Convert.ToInt32(MenuItemId.Receipts)),
                                          new XAttribute("CheckOutMenuItemId", Convert.ToInt32(MenuItemId.CheckOut)), new XAttribute("ReservationMenuItemId", Convert.ToInt32(MenuItemId.Reservation)), new XAttribute("ServicesMenu", Convert.ToInt32(MenuItemId.PSO)), new XAttribute("FromDate", _viewModel._summaryDataColl.FromDateAsyyyyMMdd), new XAttribute("ToDate", _viewModel._summaryDataColl.ToDateAsyyyyMMdd)));
                // The empty DynamicRoomCollectionReportData tells the helper which type to build.
                // Cast throws if any returned item has a different type.
                var reportDataList = (dch.GetReportDataList((SPName.SpRptGetRoomCollectionSummaryData).ToString(), rootAttribute, TransType.Select_Trans.ToString(), new DynamicRoomCollectionReportData()).Cast<DynamicRoomCollectionReportData>()).ToList();
                if (reportDataList != null && reportDataList.Count > 0)
                {
                    #region Implementation of grouping
                    // Filtering runs before grouping, so only rows that pass the conditions are
                    // grouped.
                    if (conditionsList.Count > 0)
                    {
                        reportDataList = (gbh.GetConditionsDataList(reportDataList, conditionsList).Cast<DynamicRoomCollectionReportData>()).ToList();
                    }
                    // Grouping needs a non-empty valuesList. keysList is only checked for null, so
                    // an empty key list still goes through grouping.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportDataList = (gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataList, keysList, valuesList, new DynamicRoomCollectionReportData()).Cast<DynamicRoomCollectionReportData>()).ToList();
                    }
                    #endregion



                    if (FormulaXEle != null)
                    {
                        // Select is used for its side effect: GetFormulaXeleData changes each row
                        // in place, and the same object is returned.
                        reportDataList = reportDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaXEle);
                            return x;
                        }).ToList();
                    }
                    classList = reportDataList;
                    // Clearing ItemsSource first makes the grid drop its old binding before the
                    // new list is set.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here only after conditions or grouping removed every
                    // fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result also replaces the view model, which resets the bound
                    // date options.
                    ClearReportData();
                }
            }
            else if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
            {
                msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                return;
            }
            else if (dpFromDate.SelectedDate != null)
            {
                msh.MessageBox(MessageType.Error, "Please Select To Date.");
                return;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select From Date.");
                return;
            }
        }

        /// <summary>
        /// Clears classList in place instead of replacing it, so the field keeps the same list
        /// instance.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new NewDynamicRoomserviceViewModel();
            spOptions.DataContext = _viewModel._summaryDataColl;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }


        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Returns the constant 1 for every instance.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Three blank data instances serve as the print design templates.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new DynamicRoomCollectionReportData(), new DynamicRoomCollectionReportData(), new DynamicRoomCollectionReportData(), PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the configured StandardColumns, which may
            // be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,GetColumnXElementList(), FormulaXEle,configColumnsListXEle, _viewModel._summaryDataColl, spOptions);

        }

        public string ExportReport()
        {
            // The exported rows come from _summaryDataSourceColl, not from classList, which holds
            // the rows shown in the grid.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSourceColl.ToList<object>(), GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryDataColl, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSourceColl.ToList<object>(), GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryDataColl, spOptions);
        
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            return;
        }

        public void ClearReport()
        {
            // The pickers are set to the current date and time first, and then ClearReportData
            // binds spOptions to a new view model.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot columns merge the user columns with the built-in list, not with the
            // configured StandardColumns.
            ch.PivotProcess(_fmData,ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataColl, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData,ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataColl, GetColumnXElementList(), FormulaXEle,new DynamicRoomCollectionReportData());

        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes _summaryData instead of _summaryDataColl, and it
            // does not pass the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
