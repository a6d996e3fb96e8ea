/*
 * Shows a day book report for a chosen date range in a DevExpress-backed grid hosted by
 * dynamicReport. The constructor creates the helpers, reads the saved report configuration and
 * adds grid columns, either from the saved StandardColumns or from the built-in default column
 * XML. On View it builds an XML filter, fetches rows through a stored procedure, derives converted
 * amounts, and then applies the configured conditions, grouping and formula columns in that order
 * before binding. ApplyingConfiguration must run before View, because it fills the conditions,
 * grouping, formula and colour state that the View path reads. The IReport members pass printing,
 * export, email, pivot, chart and layout saving to helper classes, along with the default column
 * XML and the summary options.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;

using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using PrivoLia.ReportsModel;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using ValdaVio;
using RalbeFen.Helpers;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayWiseDayBookReportUC.xaml
    /// </summary>
    public partial class DayWiseDayBookReportUC : UserControl, IReport
    {
        #region Members

        /// <summary>
        /// menu item data of this report
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied from _fmData.MenuItemId in the constructor and passed to the print-design, print
        /// and email helpers.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// resource dictionary for styles
        /// </summary>
        ResourceDictionary MyStyle;

        /// <summary>
        /// ViewModel obj for class DayBookReportViewModel
        /// </summary>
        DayBookReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// ReportData List
        /// </summary>
        List<DayBookReportData> classList;
        /// <summary>
        /// Shared configuration helper used for column setup, cell styles, formula values,
        /// printing, export, pivot and chart.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Set to the saved FormulaColumn element only when that element has children; while it is
        /// null the View path skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys read from GroupByData/GroupByKeys; grouping runs only when valuesList is
        /// also non-empty.
        /// </summary>
        List<string> keysList;
        MSGHelper msh;
        List<string> valuesList;
        /// <summary>
        /// Conditions read from the saved Conditions element; while the list is empty, View applies
        /// no condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, which stays null when the configuration has none; it is
        /// passed to the print helpers together with the default column XML.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Group-by helper that parses the GroupByData and Conditions sections and groups the
        /// fetched rows.
        /// </summary>
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Fetched once in the constructor and merged with the saved or default columns each time
        /// grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Runs the day book stored procedure and returns the fetched rows.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// ApplyingConfiguration replaces this initial element with a new Columns element that
        /// collects the columns carrying a colour setting; btnView_Click passes it to
        /// AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        #region Constructors
        /// <summary>
        /// constructor which initializes all the necessary components with given input values.
        /// </summary>
        /// <param name="fmData">menu item data of this report</param>
        public DayWiseDayBookReportUC(LandevelMenuItemData fmData)
        {
            // Must run first so that named elements such as dynamicReport, spOptions and the date
            // pickers exist before they are used below.
            InitializeComponent();
            _fmData = fmData;

            MyStyle = new ResourceDictionary();
            // Loads the grid cell style dictionary so that its DataGridRowBoldStyle can be set as
            // the row style of the grid's table view.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (((DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport).View as DevExpTableView).RowStyle =
            (Style)MyStyle["DataGridRowBoldStyle"];


            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DayBookReportViewModel();
            classList = new List<DayBookReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            // Fetched before ApplyingConfiguration, because every column-building path there
            // merges this list into the columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Builds the grid columns and fills the formula, grouping, condition and colour fields
            // that btnView_Click uses later.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(DayWiseDayBookReportUC_Loaded);
            // The control's Tag is set after ApplyingConfiguration, so it holds the populated
            // colour columns element rather than the initial one.
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        private void DayWiseDayBookReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Numbers each row header from one, so the row at index 0 shows "1".
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public DayWiseDayBookReportUC()
        {
        }
        #endregion
        
        #region Common Methods
        /// <summary>
        /// Adds grid columns in one of three ways: from a non-empty saved StandardColumns, from the
        /// default XML when that section is present but empty, or from the default XML when it is
        /// absent or there is no configuration at all. User-required columns are merged in each
        /// case.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {
                foreach (XElement xele in configData.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child of the configuration,
                        // which is the element currently being visited when only one such element
                        // exists.
                        XElement columnsxe = configData.Element("StandardColumns");
                        configColumnsListXEle = columnsxe;
                        if (columnsxe != null && columnsxe.HasElements)
                        {


                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsxe.Elements().ToList()));
                            foreach (var clxele in columnsxe.Elements())
                            {
                                // Only saved columns that have child elements, including a
                                // ColumnColor or RowColor child, are collected for cell styling.
                                if ((clxele.Element("ColumnColor") != null || clxele.Element("RowColor") != null) && clxele.HasElements)
                                {
                                    colorsColumnXEle.Add(clxele);
                                }
                            }

                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = configData.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Reads only the GroupByKeys and GroupByValues children, and a later
                        // element of the same name overwrites an earlier one.
                        foreach (var gbxele in xele.Elements())
                        {
                            if (gbxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbxele);
                            }
                            else if (gbxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbxele);
                            }

                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
                // Covers configurations that have other sections but no StandardColumns, so the
                // grid still gets the default columns.
                if (configData.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        /// <summary>
        /// Builds the default column definitions as a new element on each call. The result is
        /// ReportConfigurationData, then StandardColumns, then Column, which is why callers use
        /// Elements().Elements() to reach the Column elements. TypeId values are the integer values
        /// of MstTypeId members, inserted into the string.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string cols = " <ReportConfigurationData> <StandardColumns>" +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
            "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' />" +
            "<Column RNo='8' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Account) + "'/>" +
            "<Column RNo='9' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.ContraAccount) + "' />" +
            "<Column RNo='10' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='11' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='12' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='13' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='14' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/>" +
            "<Column RNo='15' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/>" +
            "<Column RNo='16' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "'/>" +
            "<Column RNo='17' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "'/>" +
            "<Column RNo='18' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/>" +
            "<Column RNo='19' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent) + "'/>" +
            "<Column RNo='20' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter) + "'/>" +
            "<Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "'/>" +
            "<Column RNo='22' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='24' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='25' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='26' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='27' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='28' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='29' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='30' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "</StandardColumns> </ReportConfigurationData> ";

            // Parsing the string literal produces a new tree, so callers can change the result
            // without affecting later calls.
            XElement xele = XElement.Parse(cols);

            return xele;
        }
        #endregion

        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {

            // Cell styles from the colour columns are applied before the data is fetched and
            // bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Builds a ReportData root with a single Options element that holds the date strings as
        /// given, the menu item ids for purchase, purchase return, sales and sales return, and the
        /// logged-in user's id.
        /// </summary>
        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            XElement Root = new XElement("ReportData", new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.PurchaseVoucher1)),
                new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn1)),
                new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice1)),
                new XAttribute("SRMenuItemId", Convert.ToInt32(MenuItemId.SalesReturn1)),
                new XAttribute("UserId", LoginUserSession._userId)
                ));
            return Root;
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both yyyyMMdd strings from the summary data must be non-empty; otherwise the else
            // branch chooses a message by checking which date picker has no date. If both pickers
            // have dates, no message is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                
                XElement dataRootEle = GetReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string fromdate = string.Empty;
                // The blank DayBookReportData instance is given to the helper as the row type, and
                // the result is cast back to DayBookReportData.
                List<DayBookReportData> dataList = dch.GetReportDataList(SPName.FsProc_RepGetDayBookReports.ToString(), dataRootEle, TransType.Report.ToString(), new DayBookReportData()).Cast<DayBookReportData>().ToList();
                if (dataList != null && dataList.Count > 0)
                {
                    // ToList forces the deferred Select to run, so each row is changed in place.
                    // For example, Debit 100 with ExchangeRate 2 gives DebitInCC 200. Without
                    // ToList, the lambda would never execute.
                    dataList.Select(x =>
                        {
                            x.DebitInCC = x.Debit * x.ExchangeRate;
                            x.CreditInCC = x.Credit * x.ExchangeRate;
                            return x;
                        }).ToList();

                    // Conditions are applied before grouping, so the groups are built only from
                    // rows that meet the conditions.
                    if (conditionsList.Count > 0)
                    {
                        dataList = new ReportConfigGroupByHelper().GetConditionsDataList(dataList, conditionsList).Cast<DayBookReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {

                            // Groups the rows using the configured keys and values, and a blank
                            // DayBookReportData is given as the row type.
                            dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new DayBookReportData()).Cast<DayBookReportData>().ToList();

                        }
                    }
                    if (FormulaEle != null)
                    {
                        // The formula is applied after grouping, so formula values are computed on
                        // the grouped rows; ToList again forces the in-place update.
                        dataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();

                    }
                    classList = dataList;
                    // The view model's brought-forward and total processing runs on the final list
                    // before bold marking, so MakeTotalRowBold sees any rows that this step adds.
                    classList = _viewModel.BroughtForwardForTotal(classList);
                    MakeTotalRowBold(classList);
                    // The old binding is cleared before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering or grouping can leave the list empty, and in that case the grid is
                    // left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the dates are reset and the grid and
                    // view model are cleared.
                    ClearReport();
                }

            }
            else
            {
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
            }
        }
        /// <summary>
        /// Sets IsBold on each row whose VoucherNo equals "TOTAL" exactly, case-sensitively; other
        /// rows are left unchanged.
        /// </summary>
        private void MakeTotalRowBold(List<DayBookReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                string total = "TOTAL";
                List<DayBookReportData> filterdList = dataList.Where(x => x.VoucherNo.Equals(total)).ToList();
                if (filterdList != null && filterdList.Count > 0)
                {
                    foreach (DayBookReportData data in filterdList)
                    {
                        data.IsBold = true;
                    }
                }
            }
        }

        #endregion
        #region Interface Member Functions
        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1, regardless of the report's state.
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
            // The print-design helper is created in UserDefined mode for this menu item, and three
            // blank DayBookReportData instances are passed to it as row types.
            NewPrintDesignHelper newPrintDesign = new NewPrintDesignHelper(this._menuItemId, PrintMode.UserDefined.ToString());
            newPrintDesign.PrintDesignProcess(new DayBookReportData(),
                new DayBookReportData(), new DayBookReportData(), PrintMode.UserDefined.ToString());


        }

        public bool PrintReport()
        {
            // Passes both the default column XML and the saved StandardColumns element (null when
            // none was saved), together with the formula element and summary options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);


        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the summary data source and header options, using the menu
            // item name as the report name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);


        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid with the same inputs as ExportReport and passes it to the email
            // helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans config = new ConfigHelperForTrans();
            // Saves the current grid layout against the default column XML; the method returns
            // true in every case once the helper returns.
            config.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both date pickers are reset to the current date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();

        }
        private void ClearReportData()
        {

            // A new view model resets the summary options, and spOptions is then rebound so that
            // it no longer shows the old summary data.
            _viewModel = new DayBookReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // ItemsSource is set to null first, so clearing the list does not affect a bound grid.
            classList.Clear();

        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            

            // The pivot is built from the user-required columns merged with the default column
            // XML, not the saved StandardColumns, and the formula element is passed along.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same merged default columns as the pivot, with a blank
            // DayBookReportData as the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayBookReportData());
        }
    }
}
