/*
 * Builds a WPF report screen for hospital investigation bills still pending collection. It loads a
 * DevExpress grid layout and report settings once, in the constructor. When the user clicks View,
 * it fetches rows from the database for the chosen date range. The rows then go through optional
 * condition filtering, group-by summarising and formula columns, in that order, before being bound
 * to the grid. The settings are cached in fields that later calls read: formula element, group-by
 * keys and values, conditions and colour columns. Most IReport members pass the grid, the built-in
 * column layout, the formula element and the view model's summary data to ConfigurationHelper for
 * printing, export, email, pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using GarlaRex.Helpers;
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
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports.HospitalManagementReports
{
    public partial class HSPInvestigationsPendingBillCollectionReportUC : UserControl, IReport
    {
        #region variables
        LandevelMenuItemData _fmData;
        Int32 _menuItemId = 0;
        private HSPInvestigationsReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<HSPInvestigationsReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration holds a non-empty FormulaColumn element; when
        /// null, the View pipeline skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by summarising runs only when valuesList is non-null and non-empty, so a
        /// configuration with keys but no values leaves rows ungrouped.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Replaced by a fresh "Columns" element in ApplyingConfiguration, which then collects the
        /// columns that carry a ColumnColor setting.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// An empty list means the View pipeline skips condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Assigned whenever a StandardColumns element exists, even an empty one, and otherwise
        /// stays null; the print paths receive it as the saved layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded before ApplyingConfiguration runs, because every column-building call merges
        /// these user-required columns into the layout.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        Dictionary<string, string> dicList;
        #endregion variables

        #region Constructor
        /// <summary>
        /// Setup order matters: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration adds the columns. The Tag is set afterwards, so it holds the
        /// colour-column element that configuration filled.
        /// </summary>
        public HSPInvestigationsPendingBillCollectionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new HSPInvestigationsReportViewModel();
            classList = new List<HSPInvestigationsReportData>();
            this.spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = _fmData;
            // Stores the "Columns" element built in ApplyingConfiguration, not the initial
            // "ColumnsData" one, since this runs after it.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Creates the control without calling InitializeComponent or any of the setup in the other
        /// constructor.
        /// </summary>
        public HSPInvestigationsPendingBillCollectionReportUC()
        {
        }
        #endregion Constructor

        #region Events
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on each child's
        /// name. Grid columns are added only for a StandardColumns child or when the configuration
        /// is missing or empty. With a non-empty configuration that lacks StandardColumns, no
        /// columns are added here.
        /// </summary>
        void ApplyingConfiguration()
        {

            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement item in configXele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child by name rather than using the loop
                        // item, so a repeated element would reuse the first one.
                        XElement standardColumnsEle = configXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsEle;
                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            // Merges the user-required columns with the saved standard columns
                            // before the grid creates them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));
                            foreach (XElement ele in standardColumnsEle.Elements())
                            {
                                // Only columns with a ColumnColor child are kept, and
                                // btnView_Click later uses them to style grid cells.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout from GetColumnXElementList.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColEle = configXele.Element("FormulaColumn");
                        if (formulaColEle != null && formulaColEle.HasElements)
                        {
                            FormulaEle = formulaColEle;
                        }

                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are parsed independently, so either list keeps its
                        // previous value if its element is absent.
                        foreach (XElement groupbyEle in item.Elements())
                        {
                            if (groupbyEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupbyEle);
                            }
                            else if (groupbyEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupbyEle);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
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
        /// Builds the default column layout as XML. Root is ReportConfigurationData, its child is
        /// StandardColumns, and Column elements sit under that, which is why callers use
        /// Elements().Elements(). The lookup columns get a TypeId taken from the integer value of a
        /// MstTypeId member. Each call parses a new element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string resultXml = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='RegistrationId' ColumnName='Registration Id' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='"+ Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='6' Binding='Doctor' ColumnName='Doctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='SalesAccounts' ColumnName='Sales Accounts' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SASAccounts) + "'/><Column RNo='9' Binding='PatientAccounts' ColumnName='PatientAccounts' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PatDebtorsAccounts) + "'/><Column RNo='10' Binding='CashAccounts' ColumnName='Cash Accounts' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CashAccounts) + "'/><Column RNo='11' Binding='CardAccounts' ColumnName='Card Accounts' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CardAccounts) + "'/><Column RNo='12' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='PrvPaidAmount' ColumnName='Prv PaidAmount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='PaidAmount' ColumnName='Paid Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(resultXml);
        }
        /// <summary>
        /// Cell styles are assigned from the colour columns before the data is loaded and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the built-in default layout merged with the user-required columns,
            // not the saved StandardColumns from configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPInvestigationsReportData());
        }
        /// <summary>
        /// Runs the report pipeline. It validates the dates, then calls the stored procedure and
        /// parses the XML into rows. Next it applies conditions, then group-by summarising, then
        /// formulas, and finally binds the result. Each step works on tempclassList, and classList
        /// is replaced only at the end.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings in the summary data, or the user gets
            // a message instead of a query.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is keyed to this report's menu item id together with the two date
                // strings.
                XElement filterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.HospitalInvestigationPendingBillCollectionReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string resultXml = dch.GetResultFromDataBase(SPName.HSPGetHospitalInvestigationsReportDynamiclyForLoad.ToString(), filterXele, TransType.SELECT.ToString());
                // An empty result string resets the view model and clears the grid instead of
                // parsing.
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XElement elements = XElement.Parse(resultXml);
                    List<HSPInvestigationsReportData> tempclassList = _viewModel.GetReportDataList(elements, FormulaEle);
                    if (conditionsList.Count > 0)
                    {
                        // The filtered rows come back as objects and are cast back to the report
                        // row type.
                        tempclassList = gbh.GetConditionsDataList(tempclassList, conditionsList).Cast<HSPInvestigationsReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Summarising returns XML; each "Data" child is turned back into a row
                        // object below.
                        elements = gbh.GetSummaryDataList(tempclassList, keysList, valuesList);

                        List<XElement> xelementList = elements.Elements("Data").ToList();
                        // If summarising yields no "Data" elements, tempclassList keeps the
                        // filtered, ungrouped rows.
                        if (xelementList != null && xelementList.Count > 0)
                        {
                            tempclassList = new List<HSPInvestigationsReportData>();
                            foreach (var itemele in xelementList)
                            {
                                HSPInvestigationsReportData HSPInvestigationsReportData = _viewModel.GetReportData(itemele);
                                tempclassList.Add(HSPInvestigationsReportData);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // Select is lazy, so the trailing ToList forces it to run;
                        // GetFormulaXeleData updates each row in place and the returned list is
                        // discarded.
                        tempclassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;

                        }).ToList();
                    }
                    classList = tempclassList;
                    // Resetting ItemsSource to null first makes the grid drop its previous binding
                    // before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no item source while classList holds an
                    // empty list.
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
                // The message depends on which date picker is empty: both empty, only To Date
                // empty, or otherwise From Date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.ok, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(MessageType.ok, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.ok, "Please Select From Date.");

            }
        }

        /// <summary>
        /// Only detaches the grid's item source; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion Events

        #region Implementation of IReport
        public int ReportID
        {
            get;
            set;
        }
        public int ReportOptions()
        {
            // Reports to the host that all options are required.
            return (int)OptionType.AllRequired;
        }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper newprintHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Printer.ToString());
            // New, empty row objects are passed as the sample data for the print designer.
            newprintHelper.PrintDesignProcess(new HSPInvestigationsReportData(), new HSPInvestigationsReportData(), new HSPInvestigationsReportData(), PrintMode.Printer.ToString());

        }
        public bool PrintReport()
        {
            // Print receives both the built-in layout and the saved configColumnsListXEle, along
            // with the options panel for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export and email read _summaryDataSource, while print, pivot and chart use
            // _summaryData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans trans = new ConfigHelperForTrans();
            // Saves the grid's current layout against the menu item, using the built-in column
            // layout as its basis; the method returns true in every case.
            trans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        #endregion Implementation of IReport

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the data and the
        /// summary state.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model replaces the summary data, so spOptions must be rebound to the new
            // object or it would keep editing the discarded one.
            _viewModel = new HSPInvestigationsReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached first, so clearing the list does not change what is shown.
            classList.Clear();
        }
    }
}
