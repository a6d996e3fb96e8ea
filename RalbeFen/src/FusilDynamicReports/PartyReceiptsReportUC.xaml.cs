/*
 * Shows a party-receipts listing report as a WPF user control. The constructor reads stored report
 * configuration to set up the grid columns, colour rules, formula, grouping keys and filter
 * conditions, and falls back to a built-in XML column list when nothing is stored. Clicking View
 * styles the grid, fetches rows for the chosen date range from a stored procedure, and runs them
 * through currency conversion, conditions, grouping and formula steps before binding and
 * summarising them. The pivot, chart, print, export, email, SMS and save actions pass the grid,
 * the summary data and the column XML to helper objects. The fields that configuration fills
 * during construction steer how each later View click shapes the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using ValdaVio;
using RalbeFen.Helpers;
using ZendaVan.DataModel;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.FusilDynamicReports
{
    public partial class PartyReceiptsReportUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Menu entry this report was opened from; configuration, printing and export calls all
        /// read it, and its MenuItemId is also cached in _menuItemId.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions; ClearReportData replaces it
        /// with a fresh instance, so no other object should keep the old one.
        /// </summary>
        DynamicFinanceReportViewModel _viewModel;
        /// <summary>
        /// This initial element is discarded in ApplyingConfiguration, where the field is reset to
        /// an empty Columns element that collects only the configured columns carrying colour
        /// settings.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Rows currently bound to the grid; bulk email reads this list, and ClearReportData
        /// empties it.
        /// </summary>
        List<DynamicFinanceReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula settings from configuration; it stays null when the configuration has no
        /// FormulaColumn children, and the View pipeline then skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from configuration; grouping runs only when the values list is
        /// non-null and non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from configuration; an empty list skips the condition step on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Configured StandardColumns element passed to the print helpers; it stays null when the
        /// stored configuration has no StandardColumns element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user must always see; it is merged with either the configured or the
        /// built-in columns wherever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
       MSGHelper msh;

        /// <summary>
        /// Builds the report for a menu entry: it creates helpers and the view model, binds the
        /// summary panel, loads the user-required columns and then applies configuration, because
        /// ApplyingConfiguration reads that list.
        /// </summary>
        public PartyReceiptsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Loaded before ApplyingConfiguration, which merges this list into the grid columns it
            // adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the summary panel once more after configuration has run; _viewModel is not
            // replaced between the two assignments.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += new RoutedEventHandler(PartyReceiptsReportUC_Loaded);
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so the Tag holds the colour element built there
            // rather than the initial one that was replaced.
            Tag = colorsColumnXEle;
        }

        private void PartyReceiptsReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Parameterless constructor that runs neither InitializeComponent nor configuration, so
        /// every field except colorsColumnXEle keeps its default.
        /// </summary>
        public PartyReceiptsReportUC()
        { }

        /// <summary>
        /// Numbers grid rows from one: the row at index 0 gets header "1", and the row at index 9
        /// gets "10".
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level children of the stored configuration and fills the column, colour,
        /// formula, grouping and condition fields from whichever sections are present; unknown
        /// child names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // A missing or childless configuration falls to the else branch, which builds the grid
            // from the built-in column list plus the user-required columns.
            if (xele != null && xele.HasElements)
            {
                foreach (XElement ele in xele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so when the
                        // configuration holds that name twice, each pass reads the first one and
                        // adds its columns again.
                        XElement standardColumnsFromConfig = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsFromConfig;
                        if (standardColumnsFromConfig != null && standardColumnsFromConfig.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsFromConfig.Elements().ToList()));
                          
                            foreach (XElement chelement in standardColumnsFromConfig.Elements())
                            {
                                // Keeps only columns that carry a ColumnColor or RowColor child;
                                // btnView_Click later hands this set to the row and cell styling
                                // helper.
                                if ((chelement.Element("ColumnColor") != null || chelement.Element("RowColor") != null) && chelement.HasElements)
                                {
                                    colorsColumnXEle.Add(chelement);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children is treated like a missing
                            // configuration, and the built-in columns are used instead.
                            dynamicReport.AddDataGridColumns(
                            ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEleFromConfig = xele.Element("FormulaColumn");
                        if (formulaXEleFromConfig != null && formulaXEleFromConfig.HasElements)
                        {
                            FormulaEle = formulaXEleFromConfig;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Reads the children of GroupByData in order; when GroupByKeys or
                        // GroupByValues appears more than once, the last one wins, because each
                        // assignment replaces the list.
                        foreach (XElement gbeles in ele.Elements())
                        {
                            if (gbeles.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbeles);
                            }
                            else if (gbeles.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbeles);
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

        /// <summary>
        /// Builds the default column definitions from a fixed XML string. The root is
        /// ReportConfigurationData, wrapping StandardColumns, which holds 43 Column elements
        /// numbered RNo 0 to 42, so the call chain Elements().Elements() used elsewhere yields the
        /// Column list itself.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Ten columns start visible (IsHidden='0'): Date, Voucher No, Branch, Party,
            // Executive, Cost Centre, Remarks, Account, Amount and Narration. Amount, Amount In CC
            // and Charges are the only columns with Total and GroupSum set. Seven columns get a
            // TypeId from the MstTypeId enum at run time.
            string columns = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch)).ToString() + "'/><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone)).ToString() + "'/><Column RNo='8' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='9' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='PartyMobile' ColumnName='Party Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='PreExecutive' ColumnName='Party PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='19' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive)).ToString() + "'/><Column RNo='20' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentre)).ToString() + "' /><Column RNo='21' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Division)).ToString() + "'/><Column RNo='22' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='24' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='25' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='26' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='27' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='28' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CurrencyType)).ToString() + "'/><Column RNo='29' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType)).ToString() + "'/><Column RNo='30' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='31' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='32' Binding='ContraAccount' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='33' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='34' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='35' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='36' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='37' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='38' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='39' Binding='ChargesAccount' ColumnName='Charges Account' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='40' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='41' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='42' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";
            // The string is parsed anew on each call, so every caller gets its own element tree.
            return XElement.Parse(columns);
        }

        /// <summary>
        /// Applies the colour styles to the grid before loading data, so the rows that are then
        /// bound are drawn with them.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds the pivot from the built-in columns merged with the user-required ones, not from
        /// configColumnsListXEle, together with the rows currently in the grid and the summary
        /// data.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, 
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Uses the same column set as the pivot and passes an empty DynamicFinanceReportData,
        /// which the helper receives alongside the grid.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData,
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }

        /// <summary>
        /// Loads and binds report rows for the selected date range. Data flows from the stored
        /// procedure through currency conversion, condition filtering, grouping and formula
        /// evaluation, in that order, so each later step sees the output of the earlier ones.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML from the fixed PartyReceiptsReport menu id and the two
                // dates as yyyyMMdd strings, not from _menuItemId.
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PartyReceiptsReport), _viewModel._summaryData.FromDateAsyyyyMMdd,
                     _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<DynamicFinanceReportData> reportData = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.SpGetPartyReceiptsReport.ToString(),
                    xele, TalleTor.LandevelEnums.TransType.PartyReceiptsReport.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                // Only an empty or null result from the procedure clears the report; rows that
                // later filtering removes are handled further down instead.
                if (reportData != null && reportData.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is lazy, so the ToList call is what runs the assignment on every
                        // row; for example, Amount 500 with ExchangeRate 2 gives AmountInCC 1000.
                        reportData.Select(x => { x.AmountInCC = x.Amount * x.ExchangeRate; return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping so that filtered-out rows do not count
                        // towards the group totals.
                        reportData = gbh.GetConditionsDataList(reportData, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping needs a non-empty values list; an empty keys list is still
                        // passed to the helper.
                        reportData = gbh.GroupingTheGivenListByUsingKeysAndValues(reportData, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select so the formula helper is called on each
                        // row; the helper's return value is discarded.
                        reportData.Select(x => { ch.GetFormulaXeleData((object)x, FormulaEle); return x; }).ToList();
                    }
                    classList = reportData;
                    // Drops the old binding before assigning the new list, so the grid rebuilds
                    // from it.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The summary is computed against the built-in column list whatever the
                    // configuration says, and it runs even when filtering left zero rows.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    // Reached when conditions or grouping removed every row: the grid is emptied,
                    // but unlike ClearReportData the view model is kept.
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
                    // The message is chosen from the date pickers, not from the view-model strings
                    // checked above: with no date picked both dates are requested, with a From
                    // date picked the To date is requested, and otherwise the From date is
                    // requested.
                    if ((!(dpFromDate.SelectedDate.HasValue)) && (!(dpToDate.SelectedDate.HasValue)))
                        {                     
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error,"Please Select From Date and To Date.");
                        }
                        else if ((dpFromDate.SelectedDate.HasValue))
                        {                       
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error,"Please Select To Date.");
                        }
                        else
                        {                       
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error,"Please Select From Date.");
                        }
            }
        }

        /// <summary>
        /// Only unbinds the grid; classList and the summary keep their last values.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Always reports option value 1 to the host.
        /// </summary>
        public int ReportOptions()
        {
           return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item, using empty data objects as sample content.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            printHelper.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.Design.ToString());
        }

        public bool PrintReport()
        {
            // Prints with the built-in column list and the configured StandardColumns element,
            // which is null when the configuration had none.
            return ch.PrintMechanismForDevExpressReports(_menuItemId,this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary source and the summary panel, using the
            // menu item name as the report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not passed on; the helper receives the same grid, summary and
        /// column data as ExportReport.
        /// </summary>
        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the built-in column list and reports success
        /// without checking any result.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chForTrans = new ConfigHelperForTrans();
            chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears data and summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model instead of resetting its values, so spOptions must be rebound to
        /// the new summary object or it would keep showing the old one.
        /// </summary>
        private void ClearReportData()
        {
             _viewModel = new DynamicFinanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list in place; because classList is not replaced, anything else holding
            // this list sees it emptied.
            classList.Clear();
        }

        #endregion

        public void SMSReport()
        {
            // Sends the SMS from the rows shown in the grid, with the summary data and the
            // built-in columns.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper ccc = new BulkEmailHelper();
            // Unlike the other actions, it passes classList as well as the grid, so it gets the
            // rows from the last View even when the grid's ItemsSource was set to null after
            // filtering.
            ccc.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList,GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

    }
}
