/*
 * Shows the balance of every account as at a chosen date in a WPF report grid. The constructor
 * reads the report configuration for the menu item. That configuration sets up the grid columns,
 * or a built-in default column set, and also the colour rules, a formula column, group-by keys and
 * values, and row conditions. On View, the As At date and the user id go to a stored procedure.
 * The returned rows are filtered by the conditions, grouped, updated by the formula and bound to
 * the grid. The print, export, email, pivot, chart and SMS members pass the grid, the summary data
 * and the default column XML on to the configuration and helper classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia.ReportsModel;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for BalanceAllReportNewUC.xaml
    /// </summary>
    public partial class BalanceAllReportNewUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Menu item this report was opened from; it supplies the menu id and name and is passed to
        /// the configuration and print helpers.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private BalancesAllReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<BalancesAllReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; View checks
        /// it before updating rows, and the print, export and pivot calls receive it as is.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the configuration; View groups only when the values
        /// list is non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row conditions from the configuration; an empty list means View keeps every row the
        /// database returns.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has no such
        /// element; PrintReport and AdvPrintReport receive it next to the default columns.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private ListHelper lh;
        private MSGHelper msh;
        /// <summary>
        /// Columns the user chose for this menu item; pivot and chart merge them with the default
        /// column definitions.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        public BalanceAllReportNewUC(FusilMenuItemData fmData)
        {
            // The XAML must load first, because ApplyingConfiguration adds columns to
            // dynamicReport.
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new BalancesAllReportViewModel();
            classList = new List<BalancesAllReportData>();
            lh = new ListHelper();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Runs only after ch and gbh exist, since it calls both; it fills the column, formula,
            // grouping and condition fields that View reads later.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this.Loaded += new RoutedEventHandler(BankPaymentsReportUC_Loaded);
            // colorsColumnXEle was replaced inside ApplyingConfiguration, so Tag holds the colour
            // rules built from the configuration rather than the field's initial element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without loading the XAML or creating any helper; only the
        /// constructor taking menu item data prepares the control for use.
        /// </summary>
        public BalanceAllReportNewUC()
        {
            
        }

        /// <summary>
        /// The field initializer runs before either constructor body; ApplyingConfiguration then
        /// replaces this element with a new one named Columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        private void BankPaymentsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
               // A fresh element on each run, so colour rules from an earlier run are not kept.
               colorsColumnXEle = new XElement("Columns");
            // With no configuration, or an empty one, the grid uses the built-in default columns.
            if (configEle != null && configEle.HasElements)
            {
                foreach (var ele in configEle.Elements())
                {
                    // If the configuration has children but none is named StandardColumns, neither
                    // branch here adds grid columns.
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        //STD columns from config
                        var dgcolumnsList = configEle.Element("StandardColumns");
                        this.configColumnsListXEle = dgcolumnsList;
                        if (dgcolumnsList != null && dgcolumnsList.HasElements)
                        {
                            // The whole configuration element is passed here, not only its
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(configEle);
                            foreach (var item in dgcolumnsList.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // collected; btnView_Click passes these to AssignRowAndCellStyle.
                                // Adding an element that already has a parent makes LINQ to XML
                                // copy it, so the configuration tree is left as it was.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the
                            // defaults, the same as having no configuration at all.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        //formula column from config
                        var formulaEle = configEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        //GroupBy 
                        foreach (var item1 in ele.Elements())
                        {
                            //keys from config
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item1);
                            }
                            //values from config
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                // A later GroupByKeys or GroupByValues element replaces the list
                                // from an earlier one, and the same holds for repeated Conditions
                                // elements.
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        //Conditions from config
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }

                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        /// <summary>
        /// Parsed again on each call, so each caller gets its own tree. The root is
        /// ReportConfigurationData, so Elements().Elements() yields the 17 Column elements. Seven
        /// of them are visible: Party, MstGroup, Code, Description, Branch, Debit and Credit. Only
        /// the four Amount columns (Debit, DebitInCC, Credit and CreditInCC) have Total, GroupSum
        /// and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsList = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Party' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PreExecutive' ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='12' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='14' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='16' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(columnsList);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are applied to the grid before the new rows are bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Without a date, nothing is fetched and a stop message is shown.
            if(dpAsAt.SelectedDate.HasValue)
            {
                // The options element carries the date in yyyy-MM-dd form and the logged-in user
                // id; the stored procedure receives it as its input.
                var moduleEle = new XElement("ReportData", new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")), new XAttribute("UserId", LoginUserSession._userId)));

                //report data from the database
                var dataList = dch.GetReportDataList(SPName.ReportAllAccountsBalances.ToString(), moduleEle, TransType.ReportGenerate.ToString(), new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();
                // A null or empty result goes to ClearReport, which also resets the date picker to
                // now.
                if (dataList != null && dataList.Count > 0)
                {
                    //conditional data from the report configuration
                    if(conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so groups and their sums are built only
                        // from the rows that pass.
                        dataList = new ReportConfigGroupByHelper().GetConditionsDataList(dataList, conditionsList).Cast<BalancesAllReportData>().ToList();
                    }
                    //grouping by using the keys and values from report configuration
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();
                    }
                    //updating the formula column with the database values from reports config
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called on
                        // every row. The list it builds is discarded, and dataList keeps the same
                        // row objects.
                        dataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = dataList;
                    // Clearing the source first makes the grid drop its previous items before it
                    // binds the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = this.classList;
                    // Conditions or grouping can leave no rows even though the database returned
                    // some; in that case the grid source is cleared again.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReport();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please Select AsAt Date.");
            }
            
        }

        private void ClearReportData()
        {
            // A new view model gives spOptions new, empty summary data; the old summary object is
            // no longer bound.
            _viewModel = new BalancesAllReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // classList is the list the grid was bound to, so the source is detached before the
            // list is emptied.
            classList.Clear();
        }

        #region IReport Members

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
            // Fresh, empty data objects are passed in each of the three data slots of the print
            // designer.
            var printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            printHelper.PrintDesignProcess(new BalancesAllReportData(), new BalancesAllReportData(), new BalancesAllReportData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column definitions and the configured columns, which may be
            // null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export gets both the summary data source and the summary data, along with the menu
            // item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions); ;
        }

        //Configuration
        public bool SaveConfigSettings()
        {
            // Saves the grid's current column layout against the default column definitions; the
            // result is true whether or not saving worked.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        #endregion

      
        public void RefreshReport()
        {
            
        }

        public void ClearReport()
        {
            // The date is reset to the current time before the grid and summary are cleared.
            dpAsAt.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid source is cleared; classList keeps the empty list that was just
            // assigned.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The user's chosen columns are merged with the 17 default Column elements before the
            // grid and summary are handed to the pivot process.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column merge as pivot, plus an empty data object for the chart process.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle, new BalancesAllReportData());
        }
        //SMS Mechanism
        public void SMSReport()
        {
            // Sends the rows currently shown in the grid, with the summary, the default columns
            // and the formula element.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            // Uses classList, so bulk email works from the rows bound by the last View, or from an
            // empty list after a clear.
            new BulkEmailHelper().SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
