/*
 * Builds a date-range listing report in a grid: the constructor reads saved report configuration
 * to choose grid columns and to collect optional formula, condition and group-by settings. A View
 * click builds a filter from the From and To dates, then fetches rows through a stored procedure.
 * Each row then passes through an optional currency conversion, formula evaluation, condition
 * filtering and grouping before it is bound to the grid. The IReport members hand the grid, the
 * built-in column definitions and the summary panel to shared helpers for printing, exporting,
 * emailing, layout saving, pivot and chart views. The view model's summary data is shared by the
 * options panel, the filter and those helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MaterialIssuesToProductionForJWInReport.xaml
    /// </summary>
    public partial class MaterialIssuesToProductionForJWInReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; it supplies the menu id, the name used in exports
        /// and the key for the saved configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        
        /// <summary>
        /// Holds the summary data bound to the options panel, which supplies the From and To date
        /// strings for the filter; it is replaced as a whole when the report is cleared.
        /// </summary>
        ProductionJobworkInReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after every post-processing step; it is cleared, not
        /// replaced, when the report is cleared.
        /// </summary>
        List<ProductionJobworkInReportData> classList;


        ConfigurationHelper ch;
        /// <summary>
        /// Saved FormulaColumn element; it stays null unless the configuration has a non-empty one,
        /// and while null the formula step is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the configuration; grouping runs only when the values
        /// list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Saved conditions; the fetched rows are filtered only when this list has entries.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, passed to the print helpers next to the built-in column
        /// list; it stays null when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        /// <summary>
        /// Column list the user needs, read once from the menu item and merged with the default or
        /// configured columns wherever the grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        /// <summary>
        /// The user's required columns must be loaded before ApplyingConfiguration runs, because
        /// every column-building branch there merges them in.
        /// </summary>
        public MaterialIssuesToProductionForJWInReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new ProductionJobworkInReportViewModel();
            classList = new List<ProductionJobworkInReportData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary data that GetReportValuesWhenViewClick reads
            // the dates from.
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.TransactionId = MenuItemId.MaterialIssuesToProductionForJWInReport;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Numbers rows from 1: the row at index 0 gets header "1", index 4 gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        public MaterialIssuesToProductionForJWInReport()
        {
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and walks its child elements by name,
        /// filling the columns, formula, group-by and condition state that later steps use; with no
        /// configuration at all, the built-in columns are used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {

                foreach (XElement conditionXele in xele.Elements())
                {
                    if (conditionXele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks the section up again by name on the parent rather than using the
                        // loop element, so the first StandardColumns element is the one applied.
                        XElement configColumnListXEle = xele.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnListXEle;
                        // A present but empty StandardColumns section falls back to the built-in
                        // column definitions.
                        if (configColumnListXEle != null && configColumnListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // The two Elements() calls step from the ReportConfigurationData root
                            // through StandardColumns down to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (conditionXele.Name.ToString().Equals("FormulaColumn"))
                    {

                        XElement configColumnListXEle = xele.Element("FormulaColumn");
                        if (configColumnListXEle != null && configColumnListXEle.HasElements)
                        {
                            FormulaEle = configColumnListXEle;
                        }
                    }
                    else if (conditionXele.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values sit as sibling elements inside GroupByData; either one
                        // may be missing, and then that list keeps its earlier value.
                        foreach (XElement groupConditionXele in conditionXele.Elements())
                        {
                            if (groupConditionXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupConditionXele);
                            }
                            else if (groupConditionXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupConditionXele);
                            }
                        }
                    }
                    else if (conditionXele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(conditionXele);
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
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when both date strings in the summary data are set. It fetches rows for the
        /// range, then applies currency, formula, condition and grouping steps in that order, so
        /// grouping only sees rows that passed the conditions.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                XElement XeleFilter = _viewModel.GetReportFilterXElement((int)MenuItemId.MaterialIssuesToProductionForJWInReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure returns a general list, which is cast row by row to the
                // report's row type; the empty instance passed in tells the data helper which type
                // to build.
                List<ProductionJobworkInReportData> tmpList = dch.GetReportDataList(LandevelEnums.SPName.ProductionJobWork_IssuestoForJobWorkProductionReport.ToString(), XeleFilter, LandevelEnums.TransType.report.ToString(), new ProductionJobworkInReportData()).Cast<ProductionJobworkInReportData>().ToList();
                if (tmpList != null && tmpList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Gross converted with the row's exchange rate, for example Gross 200 at
                        // rate 1.5 gives GrossInCC 300. ToList forces the lambda to run for each
                        // row; its result is thrown away, so the step counts only through what the
                        // lambda does to each row.
                        tmpList.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Evaluates the saved formula columns on each row the same way, run for
                        // their effect on the row and not for the returned list.
                        tmpList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        tmpList = gbh.GetConditionsDataList(tmpList, conditionsList).Cast<ProductionJobworkInReportData>().ToList();
                    }

                    // keysList is not checked for entries, only for null; grouping is driven by
                    // there being at least one value column.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tmpList = gbh.GroupingTheGivenListByUsingKeysAndValues(tmpList, keysList, valuesList, new ProductionJobworkInReportData()).Cast<ProductionJobworkInReportData>().ToList();
                    }

                    classList = tmpList;
                    // Clearing ItemsSource first makes the grid drop its previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can reduce a non-empty fetch to zero rows; the grid
                    // is then left with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty fetch resets the view model and the summary panel as well as the
                    // grid.
                    ClearReportData();
                }
            }
            else
            {
                // Picks the message from the date pickers: both empty asks for both dates, a set
                // From date asks for To, and any other case asks for From.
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
        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed value for this report; the constant is handed back as is.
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
        /// Opens the print designer for this menu id, with empty row instances standing in for the
        /// three data arguments.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Designer.ToString());
            pdh.PrintDesignProcess(new ProductionJobworkInReportData(), new ProductionJobworkInReportData(), new ProductionJobworkInReportData(), PrintMode.Designer.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses the built-in column list together with the saved formula and
            // StandardColumns settings and the summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Hands the grid, cast to the DevExpress GridControl, and the built-in columns to the
            // layout saver; true is returned whatever that call does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, (dynamicReport.dgReport as DevExpress.Xpf.Grid.GridControl), GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets both date pickers to today and empties the grid and summary data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A fresh view model resets the summary, so the options panel must be rebound to its
            // new summary data or it would keep showing the old one.
            _viewModel = new ProductionJobworkInReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Built-in column definitions used when no configuration overrides them, and always used
        /// for printing, export, pivot and chart. RNo gives the column order; Qty, Gross and Gross
        /// In CC are the only columns with total and group sums turned on. GrossInCC is hidden by
        /// default and only gets a value when currency calculations are on. TypeId values come from
        /// MstTypeId, so the XML is built by string concatenation, and each call parses a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xeleStr = " <ReportConfigurationData> " +
                            " <StandardColumns>" +
                               "  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /> " +
                               "  <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /> " +
                               "  <Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + "' /> " +
                               "  <Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + "' /> " +
                               "  <Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='120' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' /> " +
                               "  <Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/> " +
                               "  <Column RNo='8' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/> " +
                               "  <Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                               "  <Column RNo='10' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' /> " +
                               "  <Column RNo='11' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' /> " +
                               "  <Column RNo='12' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "' /> " +
                               "  <Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='15' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  /> " +
                               "  <Column RNo='17' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /> " +
                               "  <Column RNo='18' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  /> " +
                               "  <Column RNo='19' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                               "  <Column RNo='20' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "' /> " +
                               "  <Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
                               "  <Column RNo='22' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                               "  <Column RNo='23' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
                               "  <Column RNo='24' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                               "  <Column RNo='25' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                   "  </StandardColumns> </ReportConfigurationData>   ";
            return XElement.Parse(xeleStr);
        }
        /// <summary>
        /// Only removes the grid's source; no row is added here.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their columns from the built-in definitions merged with the
            // user's required columns, not from the saved StandardColumns section.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionJobworkInReportData());
        }

        /// <summary>
        /// Unlike PrintReport, the advanced print path does not receive the formula element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        
    }
}
