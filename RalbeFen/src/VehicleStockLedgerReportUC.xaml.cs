/*
 * Shows a vehicle stock ledger in a DevExpress grid for one chosen vehicle and date range, and
 * answers the host's report commands through IReport. On construction it reads the saved report
 * configuration to build grid columns, falling back to a built-in default column set, and to pick
 * up a formula element, group-by keys and values, and row conditions. Viewing fetches rows from a
 * stored procedure, applies the formula, conditions and grouping in that order, recomputes
 * balances through the view model, and binds the result. A custom total summary shows the last
 * row's value in one column, kept in the shared fields balance and totalsum; the view, filter and
 * vehicle-change handlers set these fields and then ask the grid to recompute the summary. Print,
 * export, email, pivot and chart actions pass the grid, column definitions and summary data to the
 * configuration helper.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.AutoModel;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using ValdaVio;
using FenlaTra;
using System.Data.SqlClient;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleStockLedgerReportUC.xaml
    /// </summary>
    public partial class VehicleStockLedgerReportUC : UserControl, IReport
    {
        #region Variables And Properties
        /// <summary>
        /// Menu item that opened the report; its id and name key the saved configuration, print
        /// design and export title.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the option values bound to spOptions and the vehicle list; ClearReportData
        /// replaces it with a fresh instance.
        /// </summary>
        VehicleInventoryReportViewModel _viewModel;

        /// <summary>
        /// Collects the configured columns that carry a ColumnColor child. ApplyingConfiguration
        /// replaces this initial element with a new "Columns" root. btnView_Click uses it to style
        /// cells.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently bound to the grid, after formula, conditions, grouping and balance
        /// updates.
        /// </summary>
        List<VehicleInventoryReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;

        /// <summary>
        /// Configured formula column element; it stays null unless the configuration has a
        /// non-empty FormulaColumn.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList, valuesList;
        /// <summary>
        /// Row conditions from the configuration; an empty list skips condition filtering on view.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, even when it is empty; null when the
        /// configuration has none.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; they are merged with the standard or default columns
        /// whenever columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        /// <summary>
        /// Last-row value of the summary column after a view; the custom summary shows it while
        /// totalsum is zero.
        /// </summary>
        decimal balance;
        /// <summary>
        /// Last visible row's value after a grid filter; a non-zero value takes precedence over
        /// balance in the custom summary.
        /// </summary>
        decimal totalsum;
        /// <summary>
        /// Name of the column returned by AddingCustomSummary, read for the last-row value; when
        /// null or empty, a view leaves balance unchanged.
        /// </summary>
        string column;

        public int ReportID { get; set; }

        #endregion

        /// <summary>
        /// Helpers and lists are created first because ApplyingConfiguration reads
        /// userRequiredColumnsList, ch and gbh, and the grid columns must exist before the custom
        /// summary and event handlers are attached.
        /// </summary>
        public VehicleStockLedgerReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            msh = new MSGHelper();
            _viewModel = new VehicleInventoryReportViewModel();
            classList = new List<VehicleInventoryReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
      
            ch = new ConfigurationHelper();                    
            gbh = new ReportConfigGroupByHelper();

            // Must be loaded before ApplyingConfiguration, which merges these columns into every
            // column set it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            // Binds the date and vehicle options panel to the view model's summary data, which
            // btnViewClick later validates.
            spOptions.DataContext = _viewModel._summaryData;
            comboVehicleModel.ItemsSource = _viewModel.VehiclesList;
            this.comboVehicleModel.SelectionChanged += comboVehicleModel_SelectionChanged;

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

              // Always passes the built-in default columns rather than the configured ones; the
              // returned column name drives the balance lookups.
              column = ch.AddingCustomSummary(GetColumnXElementList(), dynamicReport.dgReport);
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;

            // The grid's total summary is computed by dgReport_CustomSummary from the balance and
            // totalsum fields.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            dynamicReport.Tag = _fmData;
            // Exposes the collected color columns to the host through the control's Tag.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Changing the vehicle empties the grid, resets summary data with an empty list, and
        /// zeroes both totals, so the summary shows 0 until the next view.
        /// </summary>
        private void comboVehicleModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<VehicleInventoryReportData>();
            _viewModel.UpdateSummaryData(classList, FormulaEle);
            totalsum = default(decimal);
            balance = default(decimal);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Zeroes balance so a filter that leaves no rows yields 0 instead of the earlier view's
        /// balance. With 10 rows filtered down to 4, totalsum becomes the 4th visible row's value.
        /// </summary>
        void dgReport_FilterChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            balance = default(decimal);
            totalsum = GetFilterList(dynamicReport.dgReport, classList, column);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Parameterless constructor that skips InitializeComponent and all setup; no helpers or
        /// columns exist on an instance built this way.
        /// </summary>
        public VehicleStockLedgerReportUC()
        {

        }
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Reads the saved configuration and dispatches on each child element's name. A null or
        /// childless configuration falls back to the default column set.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var applyConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (applyConfigEle != null)
            {
                if (applyConfigEle.HasElements)
                {
                    foreach (XElement xele in applyConfigEle.Elements())
                    {
                        // Only a StandardColumns child adds columns here. A configuration that has
                        // children but no StandardColumns element adds no grid columns in this
                        // method.
                        if (xele.Name.ToString().Equals("StandardColumns"))
                        {
                            var standardColumns = applyConfigEle.Element("StandardColumns");
                            configColumnsListXEle=standardColumns;
                            if (standardColumns != null && standardColumns.HasElements)
                            {
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                                foreach (var c in standardColumns.Elements())
                                {
                                    // Only columns with a ColumnColor child element are kept for
                                    // cell styling.
                                    if (c.Element("ColumnColor") != null && c.HasElements)
                                    {

                                        colorsColumnXEle.Add(c);
                                    }
                                }
                            }
                            else
                            {
                                // An empty StandardColumns element falls back to the default
                                // Column elements from GetColumnXElementList.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                            }
                        }
                        else if (xele.Name.ToString().Equals("FormulaColumn"))
                        {
                            var formulaColumn = applyConfigEle.Element("FormulaColumn");
                            if (formulaColumn != null)
                            {
                                if (formulaColumn.HasElements)
                                {
                                    // Kept only when it has children, so an empty FormulaColumn
                                    // leaves FormulaEle null and the formula step is skipped on
                                    // view.
                                    FormulaEle = formulaColumn;
                                }
                            }
                        }
                        else if (xele.Name.ToString().Equals("GroupByData"))
                        {
                            // Reads GroupByKeys and GroupByValues independently; a missing one
                            // leaves its list as it was.
                            foreach (XElement element in xele.Elements())
                            {
                                if (element.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = gbh.GetKeysList(element);
                                }
                                else if (element.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = gbh.GetValuesList(element);
                                }
                            }
                        }
                        else if (xele.Name.ToString().Equals("Conditions"))
                        {
                            conditionsList = gbh.GetConditionsDataList(xele);
                        }
                    }
                }
                else
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        
        #region Columns Xele
        /// <summary>
        /// Builds the default column definitions, one Column per RNo from 0 to 12, under
        /// ReportConfigurationData/StandardColumns. TypeId attributes take the integer values of
        /// MstTypeId members. Each call parses a new tree, so callers can change the result without
        /// affecting later calls. Callers use Elements().Elements() to reach the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string col = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VehicleTransactionTypesMaster) + "' /><Column RNo='3' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.LandevelBranchMaster) + "' /><Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LandevelLocationMaster) + "'/><Column RNo='7' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LandevelStorageBinMaster) + "'/><Column RNo='8' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='ReceivedValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='11' Binding='IssuedValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='0' /><Column RNo='12' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' /></StandardColumns></ReportConfigurationData> ";
            return XElement.Parse(col);
        }

        #endregion

        /// <summary>
        /// Applies color styling to the grid's cells before loading data.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            btnViewClick();
        }

        /// <summary>
        /// Requires both dates and a vehicle with a positive Id; otherwise it shows a message and
        /// loads nothing.
        /// </summary>
        private void btnViewClick()
        {
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                if (_viewModel._summaryData.VehicleModel != null && _viewModel._summaryData.VehicleModel.Id > 0)
                {
                    XElement FilterXEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.VehicleModel.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                    // Runs the stored procedure with the vehicle and date filter and casts each
                    // returned item to the report row type.
                    List<VehicleInventoryReportData> _data = dch.GetReportDataList(SPName.USP_VehicleStockLedger_Report.ToString(), FilterXEle, TransType.VehicleInventoryOperations.ToString(),new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();

                    if (_data != null && _data.Count > 0)
                    {

                        if (FormulaEle != null)
                        {
                            // Select is used only for its side effect; ToList forces the formula
                            // to run on every row, and the result is discarded because the rows
                            // are changed in place.
                            _data.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }
                        if (conditionsList.Count > 0)
                        {
                            // Filtering runs before grouping, so grouped rows contain only rows
                            // that meet the conditions.
                            _data = gbh.GetConditionsDataList(_data, conditionsList).Cast<VehicleInventoryReportData>().ToList();
                        }
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            _data = gbh.GroupingTheGivenListByUsingKeysAndValues(_data, keysList, valuesList, new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();
                        }


                        classList = _data;
                          // UpdateBalances runs last so balances follow the final row order and
                          // grouping; its result replaces classList.
                          var  _ListData=_viewModel.UpdateBalances(_data);
                          classList = _ListData;
                         // Clearing ItemsSource before assigning makes the grid rebind even when
                         // the list instance is reused.
                         dynamicReport.dgReport.ItemsSource = null;
                         dynamicReport.dgReport.ItemsSource = classList;


                        int count = classList.Count;
                        // Zeroing totalsum makes the custom summary show balance, for example 12
                        // when the last row of the summary column reads 12.
                        totalsum = 0;
                        
                        if (column != null && !string.IsNullOrEmpty(column) && count > 0)
                            balance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(count - 1, column));

                        dynamicReport.dgReport.UpdateTotalSummary();

                        // Conditions can remove every fetched row; the grid is then left with no
                        // source.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // An empty or null result resets options, the vehicle selection and the
                        // grid, not just the rows.
                        ClearReportData();
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Vehicle.");
                }
            }
            else
            {
                // Decides the message from the date pickers: neither set asks for both; only From
                // set asks for To; otherwise From is missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }

        }

        #region ReportInterface
        //Save
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the menu item, using the default columns as
            // the reference set; it always reports success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Always returns 1 to the host.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true; the report is loaded by the View button, not by this call.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void RefreshReport()
        {

        }
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Native.ToString());
            // Opens the print designer in Native mode with three empty report rows that supply
            // only the row type.
            printDesignHelper.PrintDesignProcess(new VehicleInventoryReportData(), new VehicleInventoryReportData(), new VehicleInventoryReportData(), PrintMode.Native.ToString());
        }
        public bool PrintReport()
        {
            // Passes the options panel and summary data so the printout includes the chosen
            // vehicle and dates.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
                       _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        #endregion

        private void ClearReportData()
        {
            // Replaces the view model entirely, so the options panel is rebound to the new summary
            // data.
            _viewModel = new VehicleInventoryReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            // Sets the combo's value to an empty master record to clear the vehicle choice.
            comboVehicleModel.SelectedValue = new CommonMstData();
      
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void comboVehicle_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Limits the combo's type-ahead search to the vehicle master type.
            List<int> MstTypeIdList = new List<int>();
            MstTypeIdList.Add(Convert.ToInt32(MstTypeId.VehicleMaster));
            ch.comboCommonMstPreviewTextInput(MstTypeIdList, sender as ComboBox, e, _viewModel.VehiclesList, MasterType.Table);
        }

        private void comboVehicle_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            List<int> MstTypeIdList = new List<int>();
            MstTypeIdList.Add(Convert.ToInt32(MstTypeId.VehicleMaster));
            ch.ComboMastersPreviewKeyDown(MstTypeIdList, sender as ComboBox, e, _viewModel.VehiclesList, MasterType.Table, 0);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both use the user-required columns merged with the default columns,
            // not the configured ones.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                            _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new VehicleInventoryReportData());
        }
        
        /// <summary>
        /// Rebuilds the row list from the grid's visible non-group rows, ignoring the incoming
        /// list. It recomputes balances on those rows and returns the summary column's display text
        /// at position count - 1 as a decimal, or 0 when nothing is visible.
        /// </summary>
        public decimal GetFilterList(DevExpGridControl dgReport, List<VehicleInventoryReportData> list, string column)
        {
            list = new List<VehicleInventoryReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                // Group rows do not map to data items, so they are skipped.
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as VehicleInventoryReportData);
            }

            _viewModel.UpdateBalances(list);
            int count = list.Count;
            decimal balance;
            if (count > 0)
            {
                // Convert.ToDecimal throws when the display text is not numeric.
                balance = Convert.ToDecimal(dgReport.GetCellDisplayText(count - 1, column));
            }
            else
            {
                balance = default(decimal);
            }
            return balance;
        }

        /// <summary>
        /// Supplies one value for every custom summary item: totalsum when non-zero, otherwise
        /// balance. A filter result of exactly 0 therefore shows balance, which the filter handler
        /// has already zeroed.
        /// </summary>
        void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if (totalsum == decimal.Zero)
            {
                e.TotalValue = balance;
            }
            else
            {
                e.TotalValue = totalsum;
            }
        }


        /// <summary>
        /// Advanced print uses the default columns, the configured column element and the options
        /// panel, but no formula element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
