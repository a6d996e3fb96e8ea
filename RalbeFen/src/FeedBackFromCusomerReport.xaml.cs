/*
 * A WPF report control lists customer feedback records between two dates and serves the host
 * through the IReport members. The constructor loads the user's required columns and then reads
 * the saved report configuration, which sets the grid columns, the coloured columns, an optional
 * formula element, group-by keys and values, and row conditions. These settings stay in fields
 * until View is clicked. View then fetches rows through a stored procedure, filters them by the
 * conditions, groups them, applies formulas and binds them to the grid. Print, export, email,
 * pivot and chart pass the same fields and the built-in column XML to ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.Security;
using TalleTor;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using TalleTor.Rules;
using TalleTor.DataModel;
using PrivoLia;
using TalleTor.Constants;
using System.Windows.Documents;
using RalbeFen.Helpers;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;



namespace RalbeFen
{
    public partial class FeedBackFromCusomerReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed in by the host; its MenuItemId, MenuItemName and the object itself are
        /// handed to the configuration, print and export helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;

        private int _menuItemId;
        /// <summary>
        /// Starts as an empty ColumnsData element. ApplyingConfiguration replaces it with a Columns
        /// element holding the configured columns that carry a ColumnColor child, and View uses it
        /// to style the cells.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the summary data, including the from and to dates, that the options panel binds
        /// to; ClearReportData swaps in a new instance.
        /// </summary>
        private DynamicAutoCRMReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; ClearReportData empties it.
        /// </summary>
        private List<DynamicAutoCRMReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element. While null,
        /// the formula step on View is skipped, and null is passed on to print and export.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when the values list
        /// is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the Conditions section; an empty list skips filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print passes
        /// it on.
        /// </summary>
        XElement configColumnsListXEle;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh;

        /// <summary>
        /// User-required columns must be loaded before ApplyingConfiguration, because it merges
        /// them into every column list it sends to the grid.
        /// </summary>
        public FeedBackFromCusomerReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicAutoCRMReportViewModel();
            classList = new List<DynamicAutoCRMReportData>();
            // Binds the options panel to the summary data whose yyyyMMdd date strings View reads.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Set after ApplyingConfiguration has run, so Tag holds the replaced Columns element,
            // not the initial ColumnsData one.
            this.Tag = colorsColumnXEle;
        }

         /// <summary>
         /// Builds no visual tree and creates no helpers, so every field keeps its default; the
         /// other members expect the constructor that takes menu data to have run.
         /// </summary>
         public FeedBackFromCusomerReport()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the header: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Columns are added once, from one of three sources: the saved StandardColumns with the
        /// required columns merged in, the built-in defaults when StandardColumns is empty, or the
        /// defaults when there is no configuration at all. A configuration that lacks a
        /// StandardColumns section adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configitem = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configitem != null && configitem.HasElements)
            {
                foreach (XElement xEle in configitem.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the same
                        // element as xEle when the section appears once.
                        var standardColumns = configitem.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (var item in standardColumns.Elements())
                            {
                                // Only columns with a ColumnColor child are kept. Adding an
                                // element that already has a parent stores a copy, so the
                                // configuration tree is left unchanged.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // The two Elements calls step from the ReportConfigurationData root to
                            // StandardColumns and then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaData = configitem.Element("FormulaColumn");
                        if (formulaData != null && formulaData.HasElements)
                        {
                            FormulaEle = formulaData;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement item in xEle.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys section replaces an earlier one, and the
                                // same holds for values.
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }

                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }

                }

            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in layout of 20 columns, RNo 0 to 19, each 150 wide. RefBillDate is
        /// typed Date and the rest Text. A new tree is parsed on every call, so callers can change
        /// the result without affecting each other.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsList = "<ReportConfigurationData><StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch'  Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Location' ColumnName='Location'  Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='VehicleNo' ColumnName='Vehicle No'  Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Model' ColumnName='Model'  Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='EngNo' ColumnName='Eng No'  Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='Customer' ColumnName='Customer'  Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Address' ColumnName='Address'  Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='PhoneNo' ColumnName='Phone No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Email'  ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Reason'  ColumnName='Reason' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='FeedBack'  ColumnName='Feed Back'  Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='Executive'  ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='Remarks' ColumnName='Remarks' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(columnsList);
        }

        /// <summary>
        /// Display Button For the Given Rquirements
        /// Compare with From and To Date Collect the Data From Server(Database Server)
        /// Assign the Values to Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the rows are loaded, using the coloured columns
            // gathered at construction.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Creating FilterXelement with given Values
        /// using FilterXelement assign values to the dataGrid
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            // Both date strings must be non-empty before the database is queried; otherwise a
            // prompt names the missing date.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML uses the DynamicAMCRM menu id, not _menuItemId.
                XElement reportFilterXml = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.DynamicAMCRM), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<DynamicAutoCRMReportData> reportDataList = (List<DynamicAutoCRMReportData>)dch.GetReportDataList(LandevelEnums.SPName.SP_Get_DynamicAutoModuleCRMData.ToString(), reportFilterXml,LandevelEnums.TransType.DynamicAutoModuleSaleListingReport.ToString(), new DynamicAutoCRMReportData()).Cast<DynamicAutoCRMReportData>().ToList();
                if (reportDataList != null && reportDataList.Count > 0)
                {
                    // Conditions run before grouping, so groups are built only from rows that pass
                    // the filters.
                    if (conditionsList.Count > 0)
                    {
                        reportDataList = gbh.GetConditionsDataList(reportDataList, conditionsList).Cast<DynamicAutoCRMReportData>().ToList();
                    }

                    // A non-null but empty keys list still lets grouping run when values exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataList, keysList, valuesList, new DynamicAutoCRMReportData()).Cast<DynamicAutoCRMReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for each row. The helper receives the
                        // row objects held in reportDataList.
                        var formulalist = reportDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x; ;
                        }).ToList();
                    }

                    classList = reportDataList;
                    // Setting ItemsSource to null first makes the grid rebind even when the same
                    // list reference is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here when the conditions or grouping removed every
                    // fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When no rows are fetched, both the grid and the summary data are reset.
                    ClearReportData();
                }
            }
            else
            {
                // Example: a from date is picked but no to date, so the first test fails, the
                // second passes, and the prompt asks for the To Date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        #region "IReport Interface Members"

        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Returning ReportOptions
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Fixed option value returned to the host.
            return 1;
        }

        /// <summary>
        /// Returning ViewReport bool value
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens the print design in Print mode, with empty report-data objects as the three
            // data arguments.
            NewPrintDesignHelper ndh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Print.ToString());
            ndh.PrintDesignProcess(new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(), ValdaVio.PrintMode.Print.ToString());
        }

        /// <summary>
        /// Printing the data in Grid
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Passes the built-in column XML together with the saved StandardColumns element
            // (which may be null) and the formula element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exporting the data in grid with Columns
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Exports the grid with header and summary values, using the built-in column layout.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid with header and summary values and sends the file by email, using
            // the same arguments as the export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,_viewModel._summaryData,spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in default columns, then reports
            // success unconditionally.
            RalbeFen.Helpers.ConfigHelperForTrans confightra = new ConfigHelperForTrans();
            //Creating the Columns Default XML file inorder to Save the Layout
            confightra.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Clearing the Dates for the New Report Selection
        /// </summary>
        public void ClearReport()
        {
            // Resets both date pickers to today before the data and summary are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Clear old Dtatta after updation
        /// </summary>
        private void ClearReportData()
        {
            // A new view model discards the old summary values, and the panel is rebound so that
            // it shows the new instance.
            _viewModel = new DynamicAutoCRMReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Runs after ItemsSource has been set to null, so the grid is no longer bound to the
            // list being emptied.
            classList.Clear();
        }

        /// <summary>
        /// Clearing the Grid
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid; classList keeps the rows, which are empty whenever this is
            // called from View.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Builds the pivot from the built-in columns merged with the user-required ones, not
            // from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charts the grid over the same merged default columns as the pivot, with an empty
            // report-data object as the final argument.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new DynamicAutoCRMReportData());
        }


        public bool AdvPrintReport()
        {
            // The saved column element passed here is null when the configuration has no
            // StandardColumns section.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),  configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
