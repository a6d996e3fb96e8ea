/*
 * Shows payable balances as at a chosen date in a configurable data grid and hands printing,
 * export, email, SMS, pivot and chart work to helper objects. The constructor reads the stored
 * report configuration once, and that sets the grid columns, the formula element, the group-by
 * keys and values, the filter conditions and the colored columns. With no usable configuration it
 * falls back to a built-in column layout. A View click sends an XML options element to a stored
 * procedure, filters and optionally groups the rows, and binds them to the grid. The bound list,
 * classList, is what bulk email later sends.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Windows.Controls;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    public partial class PayableBalancesReportNewUC : UserControl, IReportWithSMS
    {
        FusilMenuItemData _fmData;
        int _menuItemId;
        ReceivableBalancesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<ReceivableBalancesReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn section; otherwise it
        /// stays null and is passed as null to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by settings from the configuration. Grouping runs only when valuesList is
        /// non-empty; keysList may be empty.
        /// </summary>
        List<string> keysList, valuesList;
        MSGHelper msh;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The stored StandardColumns element, or null when the configuration has none. Only the
        /// print methods receive it, next to the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element that holds copies of the
        /// configured columns that have a ColumnColor child. The copies arise because LINQ to XML
        /// clones an element that already has a parent when it is added.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        bool editTransactionCheking = false;
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        ListHelper lh;
        DataConnHelper dch;
        /// <summary>
        /// Columns the user must see, read once in the constructor and merged with the default
        /// columns for pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public PayableBalancesReportNewUC(FusilMenuItemData fmData)
        {
            // The visual tree must exist before the configuration step below, because that step
            // adds columns to dynamicReport.
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new ReceivableBalancesReportViewModel();
            classList = new List<ReceivableBalancesReportData>();
            lh = new ListHelper();
            msh = new MSGHelper();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            editTransactionXElement = null;
            // Needs ch and gbh created above. The lists initialized above stay empty when a
            // configuration section is missing, so the later Count checks see zero instead of
            // null.
            ApplyingConfiguration();
            
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            Loaded += PayableBalancesReportNewUC_Loaded;
            // Set after ApplyingConfiguration so that Tag refers to the "Columns" element built
            // there, not the field initializer's element.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Does not build the visual tree and leaves every field unset; only the constructor that
        /// takes menu item data prepares the control for use.
        /// </summary>
        public PayableBalancesReportNewUC()
        {
        }

        private void PayableBalancesReportNewUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editTransactionCheking)
            {
                GetReportValuesWhenViewClick();
            }

            // Copies the edit-transaction element into the shared session each time the control
            // loads. The constructor sets that element to null.
            LoginUserSession.reportXElement = editTransactionXElement;

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Walks each child of the stored configuration and handles the four section names it
        /// knows; other names are ignored. If the configuration has children but no StandardColumns
        /// section, no columns are added at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement xe in configXele.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so a duplicate section
                        // would reprocess the first one, not itself.
                        XElement xele = configXele.Element("StandardColumns");
                        configColumnsListXEle = xele;
                        if (xele != null && xele.HasElements)
                        {
                            // Passes the whole configuration root rather than the StandardColumns
                            // element, matching the root shape that GetColumnXElementList returns.
                            dynamicReport.AddDataGridColumns(configXele);

                            foreach (XElement xele1 in xele.Elements())
                            {
                                // Only columns with a ColumnColor child are kept for cell styling.
                                if (xele1.Element("ColumnColor") != null && xele1.HasElements)
                                {
                                    colorsColumnXEle.Add(xele1);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section with no columns falls back to the built-in
                            // layout.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }

                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xele = configXele.Element("FormulaColumn");
                        if (xele != null && xele.HasElements)
                        {
                            FormulaEle = xele;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xe2 in xe.Elements())
                        {
                            if (xe2.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xe2);
                            }
                            else if (xe2.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xe2);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }

                }
            }
            else
            {
                // A missing or empty configuration falls back to the built-in layout.
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }
        /// <summary>
        /// Parses a fresh tree on every call, so each caller gets its own copy to change. The
        /// layout has 15 columns, RNo 0 through 14, and Balance and BalanceInCC are the only Amount
        /// columns with totals and group sums. The address, mobile, email, executive, branch zone
        /// and BalanceInCC columns start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string data = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Party' ColumnName='Party' " +
                "Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                "TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' " +
                "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
                "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' " +
                "Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  " +
                "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' " +
                "Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' " +
                "GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Address2' " +
                "ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' " +
                "TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Address3' ColumnName='Address3' Caption='' " +
                "DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  " +
                "PivotType='2' /><Column RNo='7' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' " +
                "IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column " +
                "RNo='8' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  " +
                "Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' " +
                "Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' " +
                "GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PreExecutive' " +
                "ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' " +
                "TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Branch' ColumnName='Branch' Caption='' " +
                "DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  " +
                "PivotType='0' /><Column RNo='12' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' " +
                "IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' " +
                "Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
                "GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='14' Binding='BalanceInCC' ColumnName='Balance In CC' " +
                "Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(data);
        }



        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cell colors are applied to the grid before the rows are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();

        }

        private void GetReportValuesWhenViewClick()
        {
            // A date is required; without one an error box is shown and nothing is queried.
            if (dpAsAt.SelectedDate.HasValue)
            {
                // The options element carries the date as four-digit year, month and day, plus the
                // logged-in user's id, for the stored procedure.
                XElement reportOptionsDataXEle = new XElement("ReportData",
                                new XElement("Options",
                                    new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")),
                                    new XAttribute("UserId", LoginUserSession._userId)));

                // The helper returns plain objects, which are cast back to the row type. An object
                // of another type would throw InvalidCastException here.
                List<ReceivableBalancesReportData> reportData =
                    (from r in dch.GetReportDataList(SPName.Rpt_PayableBalancesNew.ToString(), reportOptionsDataXEle, TransType.Payable.ToString(), new ReceivableBalancesReportData())
                     select (ReceivableBalancesReportData)r).ToList<ReceivableBalancesReportData>();
                // A null or empty result goes through ClearReport, which also resets the date
                // picker to the current date and time.
                if (reportData != null && reportData.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        // Uses a new helper instance rather than gbh; it keeps only the rows that
                        // meet the configured conditions.
                        reportData = (from r in new ReportConfigGroupByHelper().GetConditionsDataList(
                                     (from re in reportData select (object)re), conditionsList)
                                      select (ReceivableBalancesReportData)r).ToList<ReceivableBalancesReportData>();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Regroups the filtered rows by the configured keys and value columns,
                        // with a blank data instance as the shape for the grouped rows.
                        reportData = (from r in gbh.GroupingTheGivenListByUsingKeysAndValues(
                                      (from re in reportData select (object)re), keysList, valuesList,
                                      new ReceivableBalancesReportData())
                                      select (ReceivableBalancesReportData)r).ToList<ReceivableBalancesReportData>();
                    }


                    classList = reportData;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions can filter every row away. The empty list is bound first and the
                    // source is then cleared.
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
                msh.MessageBox(MessageType.Error, "Please Select AsAt Date.");
            }
        }
        /// <summary>
        /// Clears the grid's source before emptying classList, so the grid is not left bound to the
        /// list while it is cleared. A new view model is rebound to spOptions so that its summary
        /// values reset.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ReceivableBalancesReportViewModel();
            editTransactionCheking = false;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public int ReportID { get; set; }


        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Three blank data instances stand in for the rows and summary passed to the print
        /// designer.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new ReceivableBalancesReportData(), new ReceivableBalancesReportData(),
                new ReceivableBalancesReportData(), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Passes both the built-in layout and the stored column element, which is null when no
        /// configuration exists.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle,
                configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Exports the grid with the summary source and panel, using the built-in layout and the
        /// formula element, which may be null.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This local ch shadows the ConfigurationHelper field and is a different helper type.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets the date to the current date and time, then drops the rows and summary.
        /// </summary>
        public void ClearReport()
        {
            dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Elements().Elements() on the built-in layout yields its Column elements, which sit
            // under StandardColumns, and these are merged with the user's required columns.
            var userRequiredCols = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            ch.PivotProcess(_fmData, userRequiredCols, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var userRequiredCols = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            // Same column merge as pivot, plus a blank row instance as the data shape for the
            // chart.
            ch.ChartProcess(_fmData, userRequiredCols, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(),
                FormulaEle, new ReceivableBalancesReportData());
        }

        public void SMSReport()
        {
            // Sends SMS from the grid's current rows, using the built-in layout and formula
            // element.
            ch.SendSMSForReports(_fmData,  dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper beh = new BulkEmailHelper();
            // Sends classList, the rows last bound by a View, together with the grid and summary
            // data.
            beh.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
