/*
 * Shows an appointment booking and cancellation listing in a grid for a chosen date range. The
 * constructor reads the saved report configuration to set up grid columns, coloured columns, a
 * formula element, group-by keys and values, and row conditions, and falls back to a built-in
 * default column layout. Clicking View sends a date filter to a stored procedure, parses the XML
 * result into rows, then applies conditions, grouping and formulas in that order before binding
 * the rows to the grid. The pivot, chart, print, export and email paths pass the grid, the default
 * layout and the formula element to ConfigurationHelper. The view model's summary data is the
 * options panel's DataContext, so it is rebound whenever the view model is replaced.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using PrivoLia;
using TalleTor;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using GarlaRex;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPAppointmentsBookingCancellationReportUC.xaml
    /// </summary>
    public partial class HSPAppointmentsBookingCancellationReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item this report was opened for; its MenuItemId keys the saved configuration and
        /// print design, and its MenuItemName titles exports and emails.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Supplies the date range and summary values; ClearReportData swaps in a new instance, so
        /// nothing should keep a reference to the old one.
        /// </summary>
        PrivoLia.HSPAppointmentsBookingReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid, replaced by each View click.
        /// </summary>
        List<HSPAppointmentsBookingReportData> classList;
        ConfigurationHelper ch;


        /// <summary>
        /// Holds copies of configured columns that carry a ColumnColor child; btnView_Click reads
        /// it to style cells, and the constructor exposes it through Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Saved FormulaColumn element; stays null when the configuration has none or it is empty,
        /// and then the formula pass on View is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when the
        /// values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions; an empty list means rows are not filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element as found, even when it has no columns; null when the
        /// configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user must always see, merged into every column list added to the grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;

        MSGHelper msh;

        public HSPAppointmentsBookingCancellationReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;

            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PrivoLia.HSPAppointmentsBookingReportViewModel();
            classList = new List<HSPAppointmentsBookingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must be loaded before ApplyingConfiguration, which merges it into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            // Set after ApplyingConfiguration because that method replaces colorsColumnXEle with a
            // new element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Loads no XAML and creates no helpers, so every field except colorsColumnXEle stays null.
        /// </summary>
        public HSPAppointmentsBookingCancellationReportUC()
        {
        }
        /// <summary>
        /// Parsed again on every call, so each caller gets its own tree; callers take
        /// Elements().Elements() to reach the Column nodes under StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string colsData = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='Doctor' ColumnName='Doctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='RefDoctor' ColumnName='RefDoctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='VisitDate' ColumnName='Visit Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='VisitTime' ColumnName='Visit Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='TokenNo' ColumnName='Token No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='FollowUp' ColumnName='Follow Up' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='Instructions' ColumnName='Instructions' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(colsData);
        }
        private void ApplyingConfiguration()
        {
            // A null or childless result means nothing is saved, and the default layout is used
            // instead.
            XElement columnXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh colour list so colours from the default field value are not kept.
            colorsColumnXEle = new XElement("Columns");

            if (columnXele != null && columnXele.HasElements)
            {
                foreach (XElement xEle in columnXele.Elements())
                {
                    // Only StandardColumns, FormulaColumn, GroupByData and Conditions are read;
                    // other children are ignored, and if StandardColumns is absent no grid columns
                    // are added.
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsXEle = columnXele.Element("StandardColumns");
                        // Kept even when empty, so print code receives the saved element as is.
                        configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            // Saved columns take the place of the defaults, merged with the user's
                            // required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,configColumnsXEle.Elements().ToList()));

                            foreach (XElement cEle in configColumnsXEle.Elements())
                            {
                                if (cEle.Element("ColumnColor") != null && cEle.HasElements)
                                {
                                    // LINQ to XML clones an element that already has a parent, so
                                    // this adds a copy and leaves the configuration tree
                                    // unchanged.
                                    colorsColumnXEle.Add(cEle);
                                }
                            }
                        }
                        else
                        {

                            // A StandardColumns element without columns falls back to the built-in
                            // layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement conFormulaXele = columnXele.Element("FormulaColumn");
                        if (conFormulaXele != null && conFormulaXele.HasElements)
                        {
                            // Stored only when it has children, so an empty formula section
                            // behaves as if absent.
                            FormulaEle = conFormulaXele;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // A later GroupByKeys or GroupByValues child overwrites an earlier one of
                        // the same name.
                        foreach (XElement ele in xEle.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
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
                // No saved configuration at all, so the grid gets the built-in columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned before data loads, so the colours apply to the rows bound
            // next.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as strings from the view model; otherwise the message
            // branch below explains which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter uses the fixed menu item constant for this report, not _menuItemId.
                int menuitemid = Convert.ToInt32(MenuItemId.HSPAppointmentsBookingCancellationReport);

                XElement ReportFilterXML = _viewModel.GetReportFilterXElement(menuitemid, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Returns the result as an XML string; an empty string leads to ClearReportData.
                string result = dch.GetResultFromDataBase(SPName.CP_Rpt4Server_Get.ToString(), ReportFilterXML, TransType.Report.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement resEle = XElement.Parse(result);

                    List<HSPAppointmentsBookingReportData> list = _viewModel.GetReportDataList(resEle,FormulaEle);

                    // Conditions run before grouping, so summaries cover only the rows that
                    // passed.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<HSPAppointmentsBookingReportData>().ToList();

                    }

                    // Grouping needs values to aggregate; keys alone do not trigger it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        resEle = gbh.GetSummaryDataList(list,keysList,valuesList);

                        List<XElement> filteredDataEle = resEle.Elements("Data").ToList();

                        // If the summary has no Data elements, the ungrouped list is kept instead
                        // of an empty one.
                        if (filteredDataEle != null && filteredDataEle.Count > 0)
                        {
                            list = new List<HSPAppointmentsBookingReportData>();
                            foreach (XElement ele in filteredDataEle)
                            {
                                // Each summary row is rebuilt as a report data object, so the grid
                                // binds the same type whether grouped or not.
                                HSPAppointmentsBookingReportData obj = _viewModel.GetReportData(ele);

                                list.Add(obj);
                            }
                        }

                    }

                    if (FormulaEle != null)
                    {
                        // Select is used for its side effect on each row and ToList forces it to
                        // run; the rows are changed in place and the same objects are kept.
                        list = list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }


                    classList = list;

                    // Clearing first makes the grid rebind even when the new source is the same
                    // list instance.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    if (classList.Count == 0)
                    {
                        // An empty result leaves the grid with no source instead of an empty list.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers: both empty asks for both, a From
                // date alone asks for To, and anything else asks for From.
                if (dpFromDate.SelectedDate.HasValue == false && dpToDate.SelectedDate.HasValue == false)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue == true)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date.");
                }
            }
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in layout merged with required columns, not the saved column
            // configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same inputs as pivot plus a new empty report data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle,new HSPAppointmentsBookingReportData());
        }

        #region IReport Members
        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            int optionID;
            optionID = 1;
            return optionID;
        }

        /// <summary>
        /// Returns true without loading anything; data loads only through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper printhelper = new NewPrintDesignHelper(_menuItemId, PrintMode.DevExpressPrint.ToString());
            // The print design is given three new empty report data objects.
            printhelper.PrintDesignProcess(new HSPAppointmentsBookingReportData(), new HSPAppointmentsBookingReportData(), new HSPAppointmentsBookingReportData(), PrintMode.DevExpressPrint.ToString());
            
        }

        public bool PrintReport()
        {
          // configColumnsListXEle is null here when no StandardColumns element was saved.
          return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData,spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports use the view model's _summaryDataSource together with the summary data and
            // the options panel.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle,
                _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export as ExportReport and sends it by email, using only fields of
            // this control.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
                _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Returns true whatever the layout save does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // DateTime.Now includes the current time, not just today's date.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model resets the summary values, and the options panel is rebound so it
            // shows them.
            _viewModel = new PrivoLia.HSPAppointmentsBookingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached first, so clearing the list does not update a bound grid.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid; classList keeps its empty list.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion
    }
}
