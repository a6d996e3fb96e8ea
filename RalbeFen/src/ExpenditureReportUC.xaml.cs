/*
 * Runs an expenditure report: the user picks a date range, the code fetches matching rows from the
 * database, then filters, groups and computes formula columns before binding them to a DevExpress
 * grid. The constructor reads the saved report configuration first. That configuration sets up the
 * grid columns, cell colours, formula element, group-by keys and values, and filter conditions,
 * and the View handler later reuses all of them. One shared summary object holds the date range.
 * It is bound to the options panel and is also handed to the print, export, e-mail, pivot and
 * chart helpers. When no configuration exists, a built-in default column layout is used instead,
 * and that same default layout is always passed to the print and export helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

using System.Xml.Linq;
using System.Data;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using GarlaRex.Helpers;
using PrivoLia;
using GarlaRex;

using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ExpenditureReportUC.xaml
    /// </summary>
    public partial class ExpenditureReportUC : UserControl, IReport
    {
        #region Global Variables

        /// <summary>
        /// Holds copies of the configured columns that carry a ColumnColor element. The View button
        /// uses it to style grid cells. The constructor replaces this initial element in
        /// ApplyingConfiguration before storing it in Tag, so Tag refers to the replacement.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// The one summary object bound to the options panel. GetCompanyInfoDates changes its dates
        /// in place, so every binding and helper that holds it sees the new range.
        /// </summary>
        BudgetReportData _summaryData;
        /// <summary>
        /// A one-item list wrapping _summaryData, passed to the export and e-mail helpers as the
        /// header/summary data source.
        /// </summary>
        List<BudgetReportData> _summaryDataSource;
        List<BudgetReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        GarlaRex.MSGHelper msh;
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration. Grouping on View
        /// happens only when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stays null unless the configuration contains a StandardColumns element. It is passed
        /// as-is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the current user is required to see. They are merged with the configured or
        /// default columns wherever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        #endregion

        #region Constructors

        
        /// <summary>
        /// The order of these steps matters. userRequiredColumnsList must be loaded before
        /// ApplyingConfiguration, which merges it into the grid columns. dch must exist before
        /// GetCompanyInfoDates, which queries the database with it.
        /// </summary>
        public ExpenditureReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            tvh = new TrailVersionHelper();

            classList = new List<BudgetReportData>();
            _summaryData = new BudgetReportData();
            _summaryDataSource = new List<BudgetReportData>();
            _summaryDataSource.Add(_summaryData);
            spOptions.DataContext = _summaryData;

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            
            // Resets a session-wide report element so that no value left by a previously opened
            // report carries into this one.
            LoginUserSession.reportXElement = null;

            // Builds the grid columns and loads the colour, formula, grouping and condition
            // settings used later by btnView_Click.
            ApplyingConfiguration();

            spOptions.DataContext = _summaryData;
            
            Loaded += ExpenditureReportUC_Loaded;

            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so that Tag holds the "Columns" element filled
            // there, not the field's initial element.
            Tag = colorsColumnXEle;

            // Sets the default From/To dates to the accounting year returned by the database.
            GetCompanyInfoDates();
        }

        /// <summary>
        /// Focus handling on the options panel runs once the control has loaded, not in the
        /// constructor.
        /// </summary>
        private void ExpenditureReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
       
        /// <summary>
        /// The parameterless constructor creates only the configuration helper. None of the other
        /// fields or grid setup done by the main constructor happens here.
        /// </summary>
        public ExpenditureReportUC()
        {
            ch = new ConfigurationHelper();
        }

        #endregion

        #region Events

        /// <summary>
        /// Queries the company info stored procedure and copies the accounting-year dates into
        /// _summaryData. If the result is empty, or an element lacks an attribute, that date is
        /// left unchanged.
        /// </summary>
        private void GetCompanyInfoDates()
        {
            XElement companyInfoXEle = new XElement("CompanyInfo");

            string companyInfo = dch.GetResultFromDataBase(SPName.RPT_GetCompanyInfoDataList.ToString(), companyInfoXEle, TransType.AccountingYear.ToString());
            if (!string.IsNullOrEmpty(companyInfo))
            {
                XElement companyInfoList = XElement.Parse(companyInfo);
                if (companyInfoList != null && companyInfoList.HasElements)
                {
                    // Each child element can overwrite the dates, so the last element that carries
                    // an attribute decides that date.
                    foreach (var ele in companyInfoList.Elements())
                    {
                        if (ele.Attribute("AccountingYearFromDate") != null) _summaryData.FromDate = Convert.ToDateTime(ele.Attribute("AccountingYearFromDate").Value);
                        if (ele.Attribute("AccountingYearToDate") != null) _summaryData.ToDate = Convert.ToDateTime(ele.Attribute("AccountingYearToDate").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the top-level configuration elements and handles four names: StandardColumns,
        /// FormulaColumn, GroupByData and Conditions. Elements with any other name are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationDataXEle != null && configurationDataXEle.HasElements)      
            {
                foreach (XElement xe in configurationDataXEle.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Re-fetches the first StandardColumns child of the root rather than using
                        // xe itself. With a single such element, both refer to the same node.
                        XElement standardColumnsXEle = configurationDataXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;

                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The grid shows the configured columns combined with the user's
                            // required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

                            foreach (XElement xEle in standardColumnsXEle.Elements())
                            {
                                // Only columns that have child elements, including a ColumnColor
                                // child, are copied into the colour list used for cell styling.
                                if (xEle.Element("ColumnColor") != null && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in default layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = configurationDataXEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Within GroupByData, a later GroupByKeys or GroupByValues child replaces
                        // the list built from an earlier one.
                        foreach (XElement xEle in xe.Elements())
                        {
                            if (xEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xEle);

                            }
                            else if (xEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xEle);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions parsed here are applied as a filter on each View, before any
                        // grouping.
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                // With no configuration at all, the grid gets the default layout plus the user's
                // required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in default layout: a ReportConfigurationData root with a
        /// StandardColumns child holding 25 Column elements (RNo 0 to 24). Callers use
        /// .Elements().Elements() to reach the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Three columns (Branch, Account, Department) embed a TypeId taken from the MstTypeId
            // enum. The three Amount columns have Total and TotalSum set to 1 so the grid totals
            // them.
            string columnName = @"<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Division).ToString() + "' /><Column RNo='7' Binding='Layer1' ColumnName='Head' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='8' Binding='Layer2' ColumnName='Major Head' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='9' Binding='Layer3' ColumnName='Minor Head' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='10' Binding='Layer4' ColumnName='Sub Minor Head' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='11' Binding='Budget' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Budget).ToString() + "' /><Column RNo='12' Binding='Transporter' ColumnName='Department' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter).ToString() + "' /><Column RNo='13' Binding='BudgetCode' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='14' Binding='BudgetDescription' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='15' Binding='BudgetAmount' ColumnName='Budget Amount' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='RefBillNo' ColumnName='Sanctioned No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='17' Binding='RefBillDate' ColumnName='Sanctioned Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='18' Binding='SanctionedAmount' ColumnName='Sanctioned Amount' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='AmountPaid' ColumnName='Amount Paid' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='BillNo' ColumnName='Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='21' Binding='BillDate' ColumnName='Bill Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='22' Binding='Broker' ColumnName='Page No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='23' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='24' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/></StandardColumns></ReportConfigurationData>";

            return XElement.Parse(columnName);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the data is loaded, using the colour columns
            // collected at construction.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        /// <summary>
        /// Builds the stored procedure parameter: a ReportData root carrying the formatted date
        /// range and the logged-in user id. The Options child uses the fixed expenditure menu item
        /// id from the enum, not _menuItemId.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement ReportXEle = new XElement("ReportData",
                 new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                 new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                 new XAttribute("UserId", LoginUserSession._userId));

            ReportXEle.Add(new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DevExp_Expenditure))));

            return ReportXEle;
        }

        /// <summary>
        /// Runs only when both formatted dates are non-empty. Rows go through four steps in order:
        /// amount parsing, condition filtering, grouping, then formula evaluation.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Clears the grid before the query, so stale rows are not shown while the new data
                // loads or if the query returns nothing.
                dynamicReport.dgReport.ItemsSource = null;

                XElement ReportXEle = GetReportFilterXElement();

                List<BudgetReportData> tempList = dch.GetReportDataList(SPName.RPT_GetExpenditureReport.ToString(), ReportXEle, TransType.List.ToString(), new BudgetReportData()).Cast<BudgetReportData>().ToList();


                if (tempList != null && tempList.Count > 0)
                {
                    foreach (var item in tempList)
                    {
                        decimal amt;
                        amt = 0;
                        // AmountPaid arrives as text. TryParse leaves amt at 0 on failure, so
                        // "1250.50" becomes 1250.50 while "" or a non-numeric value becomes 0.
                        // Parsing uses the current culture.
                        decimal.TryParse(item.StringAmountPaid, out amt);
                        item.AmountPaid = amt;
                    }
                    // Filtering runs before grouping so that the grouped totals include only rows
                    // that meet the conditions.
                    if (conditionsList.Count > 0)
                    {
                        tempList = gbh.GetConditionsDataList(tempList, conditionsList).Cast<BudgetReportData>().ToList();
                    }

                    // A null keysList skips grouping, and so does a null or empty valuesList.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new BudgetReportData()).Cast<BudgetReportData>().ToList();
                    }

                    //For Formula Column Calculations We Should implement again, because when we grouping the records intentionally we will add a row in last position
                    //That Calculations are not calculating becauce that row take the other fields as empty or 0, so that row calculations are become as 0
                    if (FormulaEle != null)
                    {
                        // The Select result is discarded. ToList is there only to force the lambda
                        // to run, and the lambda updates each row in place.
                        tempList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // classList keeps the bound list so that ClearReportData can empty it later.
                    classList = tempList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;


                    // Triggers only when filtering or grouping has removed every row.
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
                // The message depends on which picker is empty. Both empty asks for both dates.
                // From set but To missing asks for To. Otherwise only From is missing.
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if ((dpFromDate.SelectedDate != null))
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        #endregion

        #region Interface Members

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns 1 as the export type for this report.
        /// </summary>
        public int ReportOptions()
        {
            int exportType = 1;

            return exportType;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for this menu item in PrintMode Two, passing fresh, empty
        /// BudgetReportData instances.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pmdHelper = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Two.ToString());
            pmdHelper.PrintDesignProcess(new BudgetReportData(), new BudgetReportData(), new BudgetReportData(), ValdaVio.PrintMode.Two.ToString());

        }

        /// <summary>
        /// Passes both the default column layout and the configured columns, which may be null,
        /// along with the summary and options panel for the print header.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        /// <summary>
        /// Exports the current grid with a header and summary taken from _summaryDataSource, titled
        /// with the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout through ConfigHelperForTrans, with the default column
        /// list as the reference. It always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the accounting-year dates from the database, pushes them into the date pickers,
        /// then empties the grid.
        /// </summary>
        public void ClearReport()
        {
            GetCompanyInfoDates();
            dpFromDate.SelectedDate = _summaryData.FromDate;
            dpToDate.SelectedDate = _summaryData.ToDate;
            ClearReportData();
        }

        #region Methods For Clear

        /// <summary>
        /// Unbinds the grid before clearing classList, the same list instance that was bound as
        /// ItemsSource.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

      
        #endregion

        #endregion

        /// <summary>
        /// Pivot and Chart build their column list from the default layout merged with the user's
        /// required columns, not from the configured StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new BudgetReportData());
        }

        /// <summary>
        /// Opens the budget home screen in the main window's tools area. Nothing happens if the
        /// main window cannot be found.
        /// </summary>
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            MainWindowPanelHelper mwpHelper = new MainWindowPanelHelper();
            MainWindowPanel mwp = mwpHelper.GetMainWindow();
            if (mwp != null)
            {
                MenuItemHelper mih = new MenuItemHelper(mwp);
                mih.AddToolsWindow(new BudgetHomeScreenUC(), new FusilMenuItemData());
            }
        }

    }

   
}
