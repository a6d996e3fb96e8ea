/*
 * Shows patient receipt rows between two chosen dates in a configurable grid, and passes printing,
 * export, email, pivot and chart work on to shared helpers. The constructor reads the saved report
 * configuration once, which sets the grid columns, coloured columns, formula columns, group-by
 * keys and values, and row conditions. Clicking View fetches rows from a stored procedure for the
 * view model's dates. It then filters them by the conditions, optionally replaces them with
 * grouped summary rows, applies formulas and binds the result to the grid. The fields set during
 * configuration stay fixed for the life of the control, and each later load and the print and
 * export calls reuse them.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    public partial class HSPPatientReceiptsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry this report was opened for; the configuration lookup, print design and export
        /// title come from it.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        PrivoLia.HSPPatientReceiptsReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; a load replaces this list and a clear empties it in
        /// place.
        /// </summary>
        List<HSPPatientReceiptsReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula column definitions from the configuration; stays null unless a non-empty
        /// FormulaColumn element is present, and each later call tests it for that.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and summed values from the configuration; grouping runs only when the
        /// values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the configuration; an empty list means rows are not filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; it is passed to
        /// the print helpers.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// Columns the user chose to see, merged with the column definitions whenever grid columns
        /// are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;


        /// <summary>
        /// Columns that carry a ColumnColor element, used to style grid cells;
        /// ApplyingConfiguration replaces this initial element before the constructor copies it
        /// into Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;

        private MSGHelper msh;

        public HSPPatientReceiptsReportUC(LandevelMenuItemData fmData)
        {
            // The named controls must exist before the configuration adds columns to
            // dynamicReport.
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            classList = new List<HSPPatientReceiptsReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Read before ApplyingConfiguration, which merges this list into every column set it
            // adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag holds the colour element it built, not the
            // field's initial one.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Leaves every field unset and does not call InitializeComponent, so members that use the
        /// fields or named controls rely on the other constructor having run.
        /// </summary>
        public HSPPatientReceiptsReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level configuration elements in document order, and each recognised name
        /// fills its own field. A missing or empty configuration falls back to the built-in column
        /// list. A configuration that has elements but no StandardColumns adds no grid columns
        /// here.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced on every call, so colour columns never pile up from an earlier
            // configuration.
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {

                foreach (XElement ele in configData.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement pivItemsList = configData.Element("StandardColumns");
                        configColumnsListXEle = pivItemsList;
                        if (pivItemsList != null && pivItemsList.HasElements)
                        {


                            // Saved column definitions take the place of the built-in ones, merged
                            // with the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, pivItemsList.Elements().ToList()));

                            foreach (XElement cele in pivItemsList.Elements())
                            {
                                if (cele.Element("ColumnColor") != null && cele.HasElements)
                                {
                                    colorsColumnXEle.Add(cele);
                                }
                            }


                        }
                        else
                        {
                          
                            // A StandardColumns element with no children uses the built-in
                            // columns, reached through the
                            // ReportConfigurationData/StandardColumns/Column path.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaItemsList = configData.Element("FormulaColumn");
                        if (formulaItemsList != null && formulaItemsList.HasElements)
                        {
                            FormulaEle = formulaItemsList;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // A later GroupByKeys or GroupByValues child overwrites an earlier one, so
                        // only the last of each takes effect.
                        foreach (XElement gbele in ele.Elements())
                        {
                            if (gbele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbele);
                            }
                            else if (gbele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }

            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are reapplied before each load so coloured columns show on the new rows.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
          
        }

        


        /// <summary>
        /// Loads, filters, groups and binds the report rows in that order. Each step works on the
        /// output of the one before: conditions narrow the raw rows, grouping turns the survivors
        /// into summary rows, and formulas then fill in computed values on whichever rows remain.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Both dates must be set as yyyyMMdd strings on the view model; otherwise the branch
            // below says which date picker is empty.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xmlDocument = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.LandevelDynamicGSTCentralTaxSaleBillsReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // An empty reply counts as no data and clears the grid and summary.
                string resultXmlStr = dch.GetResultFromDataBase(SPName.LandevelDynamicReportProcedures.ToString(), xmlDocument, TransType.HSPBillReceiptSelect.ToString());

                if (!string.IsNullOrEmpty(resultXmlStr))
                {
                    XElement result = XElement.Parse(resultXmlStr);
                    // Formula definitions go in while mapping, so formula values may be set on the
                    // raw rows before filtering and grouping.
                    List<HSPPatientReceiptsReportData> _classList = _viewModel.GetReportDataList(result, FormulaEle);

                    if (conditionsList.Count > 0)
                    {
                        // The helper returns a List<object>, which is cast back row by row; a row
                        // of another type would throw InvalidCastException here.
                        _classList = (from x in (List<object>)gbh.GetConditionsDataList(_classList, conditionsList) select (HSPPatientReceiptsReportData)x).ToList<HSPPatientReceiptsReportData>();
                    }


                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Summary rows come back as Data elements and are mapped through the view
                        // model like fetched rows. For example, keys [Branch] with values [Amount]
                        // would turn several receipt rows into one row per branch.
                        result = gbh.GetSummaryDataList(_classList, keysList, valuesList);
                        List<XElement> resultData = result.Elements("Data").ToList();
                        // When grouping yields no Data elements, the ungrouped rows are kept
                        // rather than showing an empty grid.
                        if (resultData != null && resultData.Count > 0)
                        {
                            _classList = new List<HSPPatientReceiptsReportData>();
                            foreach (XElement ele in resultData)
                            {
                                HSPPatientReceiptsReportData classData = _viewModel.GetReportData(ele);
                                _classList.Add(classData);

                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called
                        // once for each row; the returned list is discarded and only the changes
                        // made to the rows themselves remain.
                        _classList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList<HSPPatientReceiptsReportData>();
                    }

                    classList = _classList;

                    // Clearing ItemsSource first makes the grid rebind even when the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no source instead of an empty list.
                    if (classList.Count == 0)
                    {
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
                // Checks the pickers rather than the view model strings to pick the message: with
                // neither picked both dates are asked for, with only From picked To is asked for,
                // and otherwise From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");

                }
            }
        }


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always use the built-in column definitions merged with the user's
            // columns, not the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPPatientReceiptsReportData());

        }


        #region "Excel Related"
        /// <summary>
        /// Parses the fixed column definitions into a new element tree on each call, so callers may
        /// change the result without affecting later calls. Amount is the only column with Total,
        /// GroupSum and TotalSum set to 1. VS, VN, User and Time are hidden by default.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columns = " <ReportConfigurationData> " +
            " <StandardColumns>" +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='8' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='9' Binding='PatientAccount' ColumnName='Patient Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='10' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='11' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='12' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='13' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
             "<Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='15' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='16' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
          "<Column RNo='17' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "</StandardColumns>" +
            " </ReportConfigurationData> ";
            // Callers reach the Column elements through two Elements() levels: StandardColumns,
            // then each Column.
            return XElement.Parse(columns);
        }

        #endregion

        #region IReport

        public int ReportID { get; set; }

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
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            // Three new, empty data instances are passed, so the designer gets the row type's
            // shape without report values.
            printDesignHelper.PrintDesignProcess(new HSPPatientReceiptsReportData(), new HSPPatientReceiptsReportData(), new HSPPatientReceiptsReportData(), PrintMode.Normal.ToString());

        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null when the configuration had no StandardColumns element,
            // so the helper gets null in that case.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid as it stands, together with the summary source and options panel,
            // under the menu item's name as the report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper takes its email details from the menu
            // item and the grid.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans help = new ConfigHelperForTrans();
            // Saves the grid's current layout for this menu item against the built-in column
            // definitions; the method reports true whatever the helper did.
            help.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Does nothing; reloading happens only through the View button.
        /// </summary>
        public void RefreshReport()
        { }

        public void ClearReport()
        {
            // Both pickers reset to the current date and time, so a View right after Clear shows
            // today's receipts.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();

        }

        /// <summary>
        /// A new view model resets the summary totals, and spOptions is rebound to them. The grid
        /// source is dropped before classList is emptied, so the grid never shows the list while it
        /// is being cleared.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        #endregion

        /// <summary>
        /// Only removes the grid source; no placeholder row is actually added.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
