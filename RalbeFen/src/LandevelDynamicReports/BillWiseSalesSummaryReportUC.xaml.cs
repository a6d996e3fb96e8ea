/*
 * Shows a bill-wise retail sales summary for a date range in a WPF user control built on a
 * DevExpress grid. The constructor reads saved report configuration through ConfigurationHelper.
 * It builds grid columns from the saved StandardColumns or from the built-in default XML, and
 * keeps any formula, condition, group-by and column-colour settings in fields. On View, rows come
 * from a stored procedure and pass through formula, then conditions, then grouping before being
 * bound to the grid. The IReport members hand the grid, the default column XML, the formula and
 * the summary data to ConfigurationHelper for print, export, email, pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.MastersModel;
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class BillWiseSalesSummaryReportUC : UserControl, TalleTor.Rules.IReport
    {
        #region Constructor Declarations

        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private RetailSalesInvoicesReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        private List<RetailSalesInvoicesReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element, and it is
        /// passed as null to print, export, pivot and chart in that case.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by key names; grouping runs only when valuesList is non-null and non-empty, so
        /// keysList alone never triggers it.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration is missing, empty or
        /// has no StandardColumns child; print and advanced print receive it next to the default
        /// layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// The "ColumnsData" element set here is replaced by a "Columns" element in
        /// ApplyingConfiguration before the constructor copies it into Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private TrailVersionHelper tvh;
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Loaded before ApplyingConfiguration because every column-building call merges these
        /// columns with the configured or default ones.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Order matters here: ch and gbh must exist before userRequiredColumnsList and
        /// ApplyingConfiguration use them, and Tag is set last so it holds the colour element that
        /// ApplyingConfiguration creates rather than the field's initial one.
        /// </summary>
        public BillWiseSalesSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new RetailSalesInvoicesReportViewModel();
            classList = new List<RetailSalesInvoicesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemsSource();
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// The branch list is stored on the view model as well as the combo, because the typed-text
        /// filter reads it from _viewModel; it is reloaded whenever the view model is replaced.
        /// </summary>
        private void AssignComboBoxItemsSource()
        {
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
        }
        /// <summary>
        /// Leaves every field unset and skips InitializeComponent, so the other members need an
        /// instance made with the LandevelMenuItemData constructor.
        /// </summary>
        public BillWiseSalesSummaryReportUC()
        {

        }
        /// <summary>
        /// Walks the top-level configuration children once and dispatches on their names. Grid
        /// columns are added only in the StandardColumns branch or when the configuration is null
        /// or empty. If several children share a name, the later one overwrites the earlier lists.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configRootEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configRootEle != null && configRootEle.HasElements)
            {
                foreach (XElement child in configRootEle.Elements())
                {
                    if (child.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsEle = configRootEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnsEle;
                        if (configColumnsEle != null && configColumnsEle.HasElements)
                        {
                            // Saved columns are merged with the user-required columns before the
                            // grid is built.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (configColumnsEle.Elements().ToList())));
                            foreach (XElement item in configColumnsEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected, and
                                // btnView_Click later uses them for cell styling.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default layout.
                            // The double Elements() steps from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
                        }
                    }
                    else if (child.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColEle = configRootEle.Element("FormulaColumn");
                        if (formulaColEle != null && formulaColEle.HasElements)
                        {
                            FormulaEle = formulaColEle;
                        }
                    }
                    else if (child.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByEle in child.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (child.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions replace the whole list, so an empty Conditions element can
                        // leave conditionsList empty and skip filtering on View.
                        conditionsList = gbh.GetConditionsDataList(child);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
            }
        }
        #endregion

        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are reapplied on every View, before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // If either date is unset, nothing happens: no query runs, no message appears and the
            // grid keeps its previous rows.
            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                // The filter uses the fixed SalesandPharmaRetail menu id rather than _menuItemId,
                // with both dates passed as strings.
                XElement reportParamEle = _viewModel.GetReportFilterXElementForRetail(Convert.ToInt32(MenuItemId.SalesandPharmaRetail), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                var resultList = dch.GetReportDataList(SPName.USP_RetailSalesInvoicesReport.ToString(), reportParamEle, TransType.RetailSalesInvoicesReport.ToString(), new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();

                if (resultList != null && resultList.Count > 0)
                {
                    #region Formula
                    // Select followed by ToList is used only to run GetFormulaXeleData on every
                    // row in place. Without ToList the lazy Select would never execute, and the
                    // discarded result does not matter because each lambda returns the same
                    // object.
                    if (FormulaEle != null)
                    {
                        resultList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();

                    }
                    #endregion

                    #region Conditions
                    // Conditions run before grouping, so group totals cover only the rows that
                    // passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    #endregion

                    #region GroupBy Process

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    #endregion

                    classList = resultList;
                    // Clearing ItemsSource first makes the grid drop the old binding before the
                    // new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can reduce a non-empty query result to zero rows. In
                    // that case the grid is unbound while classList stays as the empty list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty query result resets the view model, summary panel and branch
                    // combo, not just the grid.
                    ClearReportData();
                }
            }
        }
        //Main Columns
        public XElement GetColumnXElementList()
        {
            // Default layout of 21 columns, RNo 0 to 20, used when no columns are saved and always
            // handed to print, export, email, pivot and chart as the base layout. Five columns
            // carry IsHidden='1': User, Time, CST, Due Date and Qty In Base. Thirteen quantity and
            // amount columns carry Total='1' with GroupSum and TotalSum set. Only Branch gets a
            // TypeId, taken from MstTypeId.BranchWise.
            var xmlData = " "
                + "<ReportConfigurationData>"
                + " <StandardColumns>"
                    + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>"
                    + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchWise).ToString() + "'/>"
                    + "<Column RNo='5' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>"
                    + "<Column RNo='6' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='7' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                    + "<Column RNo='8' Binding='ExchangeQty' ColumnName='Exchange Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='9' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                    + "<Column RNo='10' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='11' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='12' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='13' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='14' Binding='ExchangeAmount' ColumnName='ExchangeAmount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='15' Binding='FinalNet' ColumnName='FinalNet' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='16' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='17' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='18' Binding='RedimValue' ColumnName='Redim Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />"
                    + "<Column RNo='19' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                    + "<Column RNo='20' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>"
                + "</StandardColumns>"
                + " </ReportConfigurationData> ";
                 // Each call parses a fresh tree, so callers can change or attach the returned
                 // element without affecting one another.
                 var xele = XElement.Parse(xmlData);
            return xele;
        }

        #endregion

        #region IReport Methods

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // The options value is the integer of the Default member of LandevelReportOptions.
            var options = (int)LandevelReportOptions.Default;
            return options;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper print = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            // Three new, empty RetailSalesInvoicesReportData instances are passed to the design
            // process with the Normal print mode.
            print.PrintDesignProcess(new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved configColumnsListXEle, which is null
            // when no columns were saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export reads _summaryDataSource along with _summaryData and uses the menu item name
            // for the report heading.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Returns true whatever the layout save does; the current grid is saved against the
        /// default column layout.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Both dates are reset to the current date and time before the data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model replaces the summary data, so the panel's DataContext is set to
            // null and then rebound to the new summary object, and the branch list is reloaded
            // onto the new model.
            _viewModel = new RetailSalesInvoicesReportViewModel();
            spOptions.DataContext = null;
            dynamicReport.dgReport.ItemsSource = null;
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemsSource();
            // The grid is already unbound at this point, so emptying classList does not touch what
            // is on screen.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary panel keep their current values.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Events

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // Typed text is matched against _viewModel.BranchList, which stays current because
            // ClearReportData reloads it after replacing the view model.
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);

        }


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the default layout merged with user-required columns, not the saved
            // StandardColumns, together with the grid's current rows and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {

            // Same inputs as the pivot, plus an empty RetailSalesInvoicesReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new RetailSalesInvoicesReportData());

        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not pass the control itself or the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
    #endregion

}
