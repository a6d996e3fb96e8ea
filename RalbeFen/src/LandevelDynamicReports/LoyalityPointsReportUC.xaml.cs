/*
 * Hosts a loyalty points report in a WPF user control. The constructor loads the user's required
 * columns, then reads saved configuration for standard columns, a formula column, group-by keys
 * and values, and filter conditions; it falls back to a built-in column layout when no standard
 * columns are saved. Clicking View needs both dates set. It fetches rows through a stored
 * procedure, then applies the formula, the conditions and the grouping in that order before
 * binding the grid. Print, export, email, pivot and chart actions hand the grid, the summary data
 * and the column layouts to ConfigurationHelper.
 */
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using RalbeFen.Helpers;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for LoyalityPointsReportUC.xaml
    /// </summary>
    public partial class LoyalityPointsReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        private int _transactionId;
        int _menuItemId = 0;
        RetailSalesInvoicesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<RetailSalesInvoicesReportData> classList;
        ConfigurationHelper ch = new ConfigurationHelper();
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Holds the columns that carry a ColumnColor child. ApplyingConfiguration replaces this
        /// starting value before it is used.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        TrailVersionHelper tvh = new TrailVersionHelper();
        DataConnHelper dch = new DataConnHelper();
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// The required columns must be loaded before ApplyingConfiguration, because every
        /// column-building branch merges them with either the saved or the default columns.
        /// </summary>
        public LoyalityPointsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            gbh = new ReportConfigGroupByHelper();
            _viewModel = new RetailSalesInvoicesReportViewModel();
            classList = new List<RetailSalesInvoicesReportData>();
            filterDict = new Dictionary<string, string>();
            _transactionId = (int)LandevelEnums.MenuItemId.LoyalityPointsReport;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Runs after ApplyingConfiguration, so Tag receives the colour element built from the
            // configuration and not the field's initial value.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Does not call InitializeComponent. It also leaves the view model, the lists and the
        /// configuration unset.
        /// </summary>
        public LoyalityPointsReportUC()
        {
        }
        /// <summary>
        /// Builds the grid columns and loads formula, grouping and condition settings.
        /// AddDataGridColumns is reached from one of four branches: saved standard columns, an
        /// empty saved standard-column element, a configuration without a StandardColumns element,
        /// or no configuration at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData,_fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (XElement item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement list = xele.Element("StandardColumns");
                        // Kept even when empty or null, because PrintReport and AdvPrintReport
                        // pass this saved layout on.
                        configColumnsListXEle = list;
                        if (list != null && list.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, list.Elements().ToList()));
                            foreach (XElement cltemp in list.Elements())
                            {
                                // Only saved columns that have a ColumnColor child are copied into
                                // the colour element later used by AssignCellStyle.
                                if (cltemp.Element("ColumnColor") != null && cltemp.HasElements)
                                {
                                    colorsColumnXEle.Add(cltemp);
                                }
                            }

                        }
                        else
                        {
                            // If StandardColumns exists but has no children, the built-in layout
                            // is used instead.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xeleTemp = xele.Element("FormulaColumn");
                        if (xeleTemp != null && xeleTemp.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so no formula
                            // is applied when View is clicked.
                            FormulaEle = xeleTemp;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement temp in item.Elements())
                        {
                            if (temp.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys element replaces an earlier one rather than
                                // adding to it; the same holds for GroupByValues.
                                keysList = new ReportConfigGroupByHelper().GetKeysList(temp);
                            }
                            else if (temp.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(temp);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsDataList(item);
                    }
                }
                // Covers a configuration that has other sections but no StandardColumns, which the
                // loop above never turns into columns.
                if (xele.Element("StandardColumns") == null)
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
        /// Parses a new tree on each call. Callers use .Elements().Elements() to go from the root
        /// through StandardColumns down to the individual Column elements. User and Time carry
        /// IsHidden='1'. The five amount columns have Total='1', but Balance Points has GroupSum
        /// and TotalSum set to '0'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            String str = @" <ReportConfigurationData>
                <StandardColumns>
                    <Column RNo='1' Binding='LCardNo' ColumnName='LCardNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                    <Column RNo='2' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='6' Binding='InvoiceValue' ColumnName='Invoice Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='7' Binding='Points' ColumnName='Newly Added Points' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
                    <Column RNo='8' Binding='AvlPointsToRedim' ColumnName='AvlPoints To Redim' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
                    <Column RNo='9' Binding='RedimValue' ColumnName='Redim Points' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
                    <Column RNo='10' Binding='AvailablePoints' ColumnName='Balance Points' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />
                </StandardColumns>
                </ReportConfigurationData> ";
            return XElement.Parse(str);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied again on each View click, before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // If either date string is empty, nothing happens: the grid and classList keep
            // whatever they held before.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var xEle = _viewModel.GetReportFilterXElement(_transactionId, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<RetailSalesInvoicesReportData> BilledInvList = dch.GetReportDataList(LandevelEnums.SPName.spGetLoyalityPointsReportRetailx.ToString(),
                                xEle, LandevelEnums.TransType.LoyalityPointsReport.ToString(), new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();
                if (BilledInvList != null && BilledInvList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for every row. GetFormulaXeleData works
                        // on each row object in place, so the returned list is not needed.
                        BilledInvList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Conditions filter the rows before grouping, so the grouping sees only rows
                    // that passed.
                    if (conditionsList.Count > 0)
                    {
                        BilledInvList = gbh.GetConditionsDataList(BilledInvList, conditionsList).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    // Grouping runs only when at least one group-by value exists. A key list with
                    // no values leaves the rows ungrouped.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        BilledInvList = gbh.GroupingTheGivenListByUsingKeysAndValues(BilledInvList, keysList, valuesList, new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    classList = BilledInvList;
                    // Clearing ItemsSource first makes the grid drop its old binding before the
                    // new list is attached, and the totals are then recalculated.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    dynamicReport.dgReport.UpdateTotalSummary();
                    // The fetched list was not empty, but the conditions or the grouping can
                    // reduce it to zero rows. In that case the grid is unbound again.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null fetch resets the whole view model, not just the grid.
                    ClearReportData();
                }
            }
        }
        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Tells the host this is a dynamic report.
        /// </summary>
        public int ReportOptions()
        {
            return (int)LandevelEnums.ReportTypes.DynamicReport;
        }
        /// <summary>
        /// Returns true without loading anything. Data is only fetched by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Design.ToString());
            // The design mode is given three empty data instances, so only the layout is designed
            // and no report rows are used.
            pdh.PrintDesignProcess(new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(),
                new RetailSalesInvoicesReportData(), ValdaVio.PrintMode.Design.ToString());            
        }
        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns element. The saved one
            // is null when the configuration had no StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
           // Exports from the grid's current rows together with the summary data source, using the
           // built-in columns and any formula column.
           return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, 
               _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle ,_fmData.MenuItemName,_viewModel._summaryData,  spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Stores the grid's current layout against the menu item, measured against the built-in
        /// columns. It reports true whatever that call does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var tempSaveConfigSettings = new ConfigHelperForTrans();
            tempSaveConfigSettings.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            // Both dates are set to now before the report data and view model are reset.
            _viewModel._summaryData.FromDate = DateTime.Now;
            _viewModel._summaryData.ToDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model, so any branch list or summary values held by the old one are
        /// dropped. Setting DataContext to null and back makes the options panel rebind to the new
        /// summary object.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new RetailSalesInvoicesReportViewModel();
            spOptions.DataContext = null;
            dynamicReport.dgReport.ItemsSource = null;
            spOptions.DataContext = _viewModel._summaryData;
            classList.Clear();
        }
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the branch combo is matched against the branch list of the current view
            // model.
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the required columns merged with the built-in layout, not the
            // saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged built-in columns as pivot, plus an empty data instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new RetailSalesInvoicesReportData());
        }
        public bool AdvPrintReport()
        {
            // Advanced print receives the saved layout, which may be null, next to the built-in
            // one, but not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        
    }    
}
