/*
 * Runs the production log sheet report as a WPF user control. At construction it reads the saved
 * report configuration to build the grid columns and to fill the formula, condition and group-by
 * fields; the built-in column list is used when the configuration has no columns. On View it
 * fetches rows for the chosen date range, then applies formulas, conditions and grouping in that
 * order before binding the grid and computing summaries. classList holds the rows last shown and
 * gates printing, while the export, email, pivot and chart members pass the grid and view model to
 * ConfigurationHelper. ClearReportData swaps in a fresh view model and rebinds everything that
 * depended on the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionLogSheetReportUC.xaml
    /// </summary>
    public partial class ProductionLogSheetReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for; supplies MenuItemId, MenuItemName and the key for
        /// configuration lookups.
        /// </summary>
        LandevelMenuItemData _fmData;

        /// <summary>
        /// Copy of the menu item id, used when building the print and email helpers.
        /// </summary>
        int _menuItemId = 0;

        /// <summary>
        /// Replaced wholesale by ClearReportData, so every binding to its members must be set again
        /// after a reset, as that method does.
        /// </summary>
        ProductionPowerConsumptionReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently bound to the grid after the last View; PrintMechanism refuses to print
        /// while it is empty.
        /// </summary>
        List<ProductionPowerConsumptionReportData> classList;

        ConfigurationHelper ch;

        DataConnHelper dch;

        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; the
        /// view path checks for null, but export, pivot, chart and summary calls receive it as it
        /// is.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Starts empty and is replaced only when the configuration has GroupByKeys.
        /// </summary>
        List<string> keysList;

        /// <summary>
        /// Grouping on View runs only when this list is non-empty, whatever keysList holds.
        /// </summary>
        List<string> valuesList;

        /// <summary>
        /// Filled from the Conditions element; when it is empty, row filtering is skipped on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Configured StandardColumns element, or null when the configuration is missing or has
        /// none; passed as is to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        MSGHelper msh;

        /// <summary>
        /// Columns the user must see, merged with the default or configured columns wherever
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ProductionLogSheetReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionPowerConsumptionReportViewModel();
            classList = new List<ProductionPowerConsumptionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration, because that method merges these columns into
            // the grid columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary data, which is where the view path reads the
            // from and to date strings.
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionLogSheetProductions;
            // Grid starts on the summary data source; the first successful View replaces it with
            // the fetched rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }
        /// <summary>
        /// Numbers rows from one, so the row at index 0 shows header "1" and the row at index 4
        /// shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public ProductionLogSheetReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level elements of the saved configuration and handles each recognised
        /// name; unknown names are ignored. When the configuration has elements but no
        /// StandardColumns element, no grid columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement oConfigXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (oConfigXEle != null && oConfigXEle.HasElements)
            {
                foreach (XElement oEle in oConfigXEle.Elements())
                {
                    if (oEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the one just
                        // matched by name in this loop.
                        XElement columnsXele = oConfigXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsXele;

                        if (columnsXele != null && columnsXele.HasElements)
                        {
                            // Uses the configured columns, with the user-required ones merged in.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));
                        }
                        else if (columnsXele == null || !columnsXele.HasElements)
                        {
                            // An empty StandardColumns element falls back to the built-in columns;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (oEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        // FormulaEle is set only when the element has children, so an empty
                        // FormulaColumn leaves it null and formulas are skipped.
                        XElement formulaXele = oConfigXEle.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (oEle.Name.ToString().Equals("GroupByData"))
                    {

                        // Each GroupByKeys or GroupByValues child overwrites the matching list, so
                        // if a name repeats, the last one wins.
                        foreach (XElement groupByXEle in oEle.Elements())
                        {
                            if (groupByXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByXEle);
                            }
                            else if (groupByXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXEle);
                            }

                        }
                    }
                    else if (oEle.Name.ToString().Equals("Conditions"))
                    {

                        conditionsList = gbh.GetConditionsDataList(oEle);

                    }
                }
            }
            else
            {
                // No configuration at all, or an empty one, gives the built-in columns plus the
                // user-required ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Validates the dates, fetches rows, runs the row pipeline, binds the result and
        /// recomputes the summary; without both dates it only shows a message.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Checks the date strings held by the summary data, not the pickers directly.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML sent with the fetch from the report id and the two
                // yyyyMMdd dates.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionLogSheetProductions), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string errorMsg = string.Empty;

                // Cast throws if the helper returns objects of another type; the empty instance
                // passed in tells the helper which row type to create.
                List<ProductionPowerConsumptionReportData> tempList = (dch.GetReportDataList((SPName.ReportGetProductionLogSheeet).ToString(), reportFilterXEle, TransType.Report.ToString(), new ProductionPowerConsumptionReportData())).Cast<ProductionPowerConsumptionReportData>().ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    // The ToList call forces the lazy Select to run over every row; its result is
                    // discarded, so only what GetFormulaXeleData does to each row object remains.
                    if (FormulaEle != null)
                    {
                        tempList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run on the rows after formulas and before grouping, and the
                        // filtered list replaces tempList.
                        tempList = gbh.GetConditionsDataList(tempList, conditionsList).Cast<ProductionPowerConsumptionReportData>().ToList();
                    }


                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping collapses the filtered rows by the key columns and uses the
                        // value columns; the empty instance gives the helper the type for the
                        // grouped rows.
                        tempList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new ProductionPowerConsumptionReportData()).Cast<ProductionPowerConsumptionReportData>().ToList();
                    }

                    _viewModel._reportDataSource = tempList;

                    classList = tempList;
                    // Clearing ItemsSource first makes the grid rebind even when the new list is
                    // an equal reference.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Summary totals are computed from the shown rows against the built-in column
                    // list, not the configured one.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

                    // Conditions or grouping can leave no rows even though the fetch returned
                    // some; one empty row then keeps the grid visible.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }

                else
                {
                    // A null or empty fetch resets the whole report, including the view model and
                    // classList.
                    ClearReportData();
                }

            }
            else
            {
                // Chooses the message from the pickers: if neither is set it asks for both, and if
                // only From is set it asks for To. For example, From set with To empty shows
                // "Please Select To Date."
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

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Tells the host that this report supports the advanced option set.
            return ((int)ReportOption.Advanced);
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.def.ToString());
            // Three blank row instances serve as sample data for the print designer in default
            // mode.
            pdh.PrintDesignProcess(new ProductionPowerConsumptionReportData(), new ProductionPowerConsumptionReportData(), new ProductionPowerConsumptionReportData(), PrintMode.def.ToString());
        }


        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Prints only when View has produced rows; otherwise it shows a message and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool success = false;

            NewPrintHelper ph = new NewPrintHelper(_menuItemId);

            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the configured columns, or from the built-in list when
                // configColumnsListXEle is null.
                List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // Passes the summary data both as header and as footer, along with the options
                // panel and the current rows.
                success = ph.PrintProcessForReports(_viewModel._summaryData, classList.Cast<object>(), _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }


            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }

            return success;
        }

        public string ExportReport()
        {
            // Exports the summary data source rather than classList, together with the live grid,
            // the built-in columns and the formulas.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export as ExportReport and sends it by email; the xele argument is
            // not used here.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, (_viewModel._summaryData), spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chHelper = new ConfigHelperForTrans();
            // Saves the current grid layout as the configuration for this menu item; the method
            // reports success without checking a result.
            chHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }


        /// <summary>
        /// Resets both pickers to today, then clears the rows and the summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops the old summary values, so the panel and the grid are
            // rebound to its members just below.
            _viewModel = new ProductionPowerConsumptionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Clears the list in place; when no View has run since the constructor, this is the
            // empty list created there.
            classList.Clear();
        }
        #endregion

        /// <summary>
        /// Parses the built-in column definitions anew on every call, so callers can change the
        /// returned tree without affecting later calls. The root holds one StandardColumns element
        /// with one Column element per report column, and the TypeId attributes are filled from
        /// MstTypeId values.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnXelestring = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' /><Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/><Column RNo='8' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/><Column RNo='9' Binding='ScrapBin' ColumnName='Scrap Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/><Column RNo='10' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' /><Column RNo='11' Binding='WarehouseId' ColumnName='Elec Units' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' /><Column RNo='13' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "' /><Column RNo='14' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='FromTime' ColumnName='F Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='ToTime' ColumnName='T Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='19' Binding='Machine' ColumnName='Machine' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='22' Binding='AvgWeight' ColumnName='Avg Weight' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='23' Binding='TotalRawMaterialsUsed' ColumnName='Total RM Used' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='24' Binding='AcceptedQty' ColumnName='Acc Qty' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='25' Binding='AcceptedWeight' ColumnName='Acc Weight' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='26' Binding='RejectedQty' ColumnName='Rej Qty' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='27' Binding='RejectedWeight' ColumnName='Rej Weight' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='28' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(columnXelestring);
        }
        /// <summary>
        /// Shows one blank row instead of an empty grid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionPowerConsumptionReportData> tempList = new List<ProductionPowerConsumptionReportData>();
            tempList.Add(new ProductionPowerConsumptionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = tempList;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivots over the built-in columns merged with the user-required ones, ignoring
            // configured columns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charts over the same merged built-in columns; the empty instance tells the chart
            // helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionPowerConsumptionReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets both the built-in and the configured column lists, so it can
            // cope when the configured list is null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
