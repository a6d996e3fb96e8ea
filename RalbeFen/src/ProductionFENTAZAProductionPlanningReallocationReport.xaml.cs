/*
 * Builds and runs a production-planning reallocation listing report inside a WPF user control. The
 * constructor reads the saved configuration for the menu item, which sets the grid columns and may
 * store formula, condition and group-by settings in fields; when nothing is saved, a built-in
 * column list is used. Clicking View sends the date range and several menu item ids as XML to a
 * stored procedure, then applies the stored formula, conditions and grouping in that order before
 * binding the grid. Print, export, email, pivot and chart actions pass the grid, the summary data
 * and these same configuration fields to ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor.Rules;
using FenlaTra;
using ZendaVan;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using TalleTor.DataModel;
using GarlaRex;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class ProductionFENTAZAProductionPlanningReallocationReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item data from the constructor; supplies the menu item id and name and is also
        /// stored as the grid's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the options panel, including the from/to date strings
        /// that View checks; ClearReportData replaces it as a whole.
        /// </summary>
        private ProductionProductionReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each View that returns data and emptied by
        /// ClearReportData.
        /// </summary>
        private List<ProductionProductionReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Saved FormulaColumn settings, set only when that element has children; while it stays
        /// null, View applies no formula.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData; View groups only when the values list is
        /// non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; an empty list makes View skip filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when none was saved; the
        /// print routines receive it alongside the built-in list.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must see, fetched once here and merged into every column list this
        /// control builds.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        public ProductionFENTAZAProductionPlanningReallocationReport(LandevelMenuItemData fmData)
        {
            // Must run first, because spOptions and dynamicReport come from the XAML and are used
            // in the lines below.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Filled before ApplyingConfiguration, which merges it into the columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary object whose dates View reads;
            // ClearReportData rebinds it after swapping the view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.PFRReallocationReport;
            this.Loaded += ProductionFENTAZAProductionPlanningReallocationReport_Loaded;
            dynamicReport.Tag = _fmData;
        }

        void ProductionFENTAZAProductionPlanningReallocationReport_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Sets no fields and does not load the XAML; only the constructor that takes menu item
        /// data prepares the control for use.
        /// </summary>
        public ProductionFENTAZAProductionPlanningReallocationReport()
            : base()
        {
        }
        /// <summary>
        /// Dispatches each top-level child of the saved configuration by element name.
        /// StandardColumns adds grid columns, falling back to the built-in list when it has no
        /// children; FormulaColumn, GroupByData and Conditions only store settings for View. Other
        /// names are ignored. If the configuration has children but no StandardColumns element, no
        /// columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement confXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (confXEle != null && confXEle.HasElements)
            {
                foreach (XElement configurationXEle in confXEle.Elements())
                {
                    #region StandardColumns
                    if (configurationXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first child with this name, which is the current element
                        // unless the name occurs more than once.
                        XElement stdXEle = confXEle.Element(configurationXEle.Name);
                        configColumnsListXEle = stdXEle;
                        if (stdXEle != null && stdXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdXEle.Elements().ToList()));
                        }
                        else
                        {
                            // The built-in list nests columns two levels down
                            // (ReportConfigurationData, then StandardColumns, then Column), hence
                            // Elements().Elements().
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    #endregion

                    #region FormulaColumn
                    else if (configurationXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement forXEle = confXEle.Element(configurationXEle.Name);
                        if (forXEle != null && forXEle.HasElements)
                        {
                            FormulaEle = forXEle;
                        }
                    }
                    #endregion

                    #region GroupByData
                    else if (configurationXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; if either repeats,
                        // the later one overwrites the earlier list.
                        foreach (XElement gbXele in configurationXEle.Elements())
                        {
                            if (gbXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbXele);
                            }
                            else if (gbXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbXele);
                            }
                        }
                    }
                    #endregion

                    #region Conditions
                    else if (configurationXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configurationXEle);
                    }
                    #endregion
                }
            }
            else
            {
                // No saved configuration, or an empty one: the built-in columns merged with the
                // required columns are used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        /// <summary>
        /// Returns the built-in column definitions, parsed into a new tree on each call. Each
        /// Column gives the binding, caption, data type, width and total or group flags, and RNo is
        /// the report column number. The Unit column also carries the UOM master type id as TypeId.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // RNo, Indicates Report Column No
            string stdColList = @"<ReportConfigurationData> <StandardColumns><Column RNo='1' Binding='SOVNo' ColumnName='SO VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='PendingQty' ColumnName='SO Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='3' Binding='WOVNo' ColumnName='WO VNos' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='WOQty' ColumnName='WO Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='5' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='7' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='9' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UOM).ToString() + "' /><Column RNo='10' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='ReallocatedWOVNo' ColumnName='Realloc WO VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='ReallocatedWOQty' ColumnName='Realloc WO Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='ReallocatedReceivedQty' ColumnName='Realloc Received Qty' Caption='' DataType='Qty' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='17' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";

            var stdColListXEle = XElement.Parse(stdColList);
            return stdColListXEle;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs the report only when both date strings in the summary data are non-empty; otherwise
        /// it warns about whichever date picker is unset.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Request XML: one Options element with the menu item ids for the related sales,
                // stock-take and production-schedule screens plus the date range in yyyyMMdd form.
                XElement reqXeleOptions = new XElement("ReportData",
                                           new XElement("Options",
                                               new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.PFRSalesInvoice)),
                                               new XAttribute("SOMenuItemId", Convert.ToInt32(MenuItemId.PFRSalesOrder)),
                                               new XAttribute("SRBMenuItemId", Convert.ToInt32(MenuItemId.PFRSalesReturn)),
                                               new XAttribute("STBMenuItemId", Convert.ToInt32(MenuItemId.PFRStockTakeAdjustEntry)),
                                               new XAttribute("PlanningMenuItemId", Convert.ToInt32(MenuItemId.PFRProductionSchedule)),
                                               new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                               new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                string WOVNos = string.Empty;
                // Calls the planning reallocation stored procedure, passing an empty
                // ProductionProductionReportData instance, and casts the results back to that
                // type.
                List<ProductionProductionReportData> srcList = dch.GetReportDataList(SPName.FPR_ProcessForPlanningReallocationReport.ToString(), reqXeleOptions, TransType.PFRPlanningReallocationReportByOrder.ToString(),
                    new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();

                if (srcList != null && srcList.Count > 0)
                {

                    // The value returned by GetFormulaXeleData is discarded, so any formula result
                    // must come from changes to the row itself; ToList forces the lambda to run
                    // for every row. This happens before filtering and grouping, so those steps
                    // see the computed values.
                    if (FormulaEle != null)
                    {
                        srcList.Select((Func<ProductionProductionReportData, ProductionProductionReportData>)(x =>
                        {
                            ch.GetFormulaXeleData((object)x, FormulaEle);
                            return x;
                        })).ToList();
                    }

                    // Filtering runs before grouping, so grouped totals cover only rows that pass
                    // the conditions.
                    if (conditionsList.Count > 0)
                    {
                        srcList = gbh.GetConditionsDataList(srcList, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }

                    // Grouping needs at least one value column; keysList is only checked for null,
                    // so an empty key list still reaches the grouping call.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        srcList = gbh.GroupingTheGivenListByUsingKeysAndValues(srcList, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }

                    classList = srcList;
                    // Clearing ItemsSource first drops the old binding before the new list is
                    // assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reached when conditions or grouping removed every row; the grid is then left
                    // with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The procedure returned no rows, so the summary is reset and the grid
                    // emptied.
                    ClearReportData();
                }
            }
            else
            {
                // These checks read the date pickers, not the view-model strings: both unset warns
                // about both, a set From date means To is missing, and otherwise From is missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Joins the WOVNo attribute of each child into one comma-separated string; for example,
        /// children holding WO1 and WO2 give "WO1,WO2". Null or childless input gives an empty
        /// string, and a child without the attribute throws NullReferenceException.
        /// </summary>
        private string SetWOVNos(XElement WOVNoXele)
        {
            string result = string.Empty;
            if (WOVNoXele != null && WOVNoXele.HasElements)
            {
                int i = 0;
                foreach (XElement INeleNew in WOVNoXele.Elements())
                {
                    if (i == 0)
                    {
                        result = INeleNew.Attribute("WOVNo").Value;
                        i++;
                    }
                    else
                    {
                        result += "," + INeleNew.Attribute("WOVNo").Value;
                    }
                }
            }
            return result;
        }

        public int ReportID
        {
            get;
            set;
        }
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
            // Design print receives three empty data instances, so the design is built without any
            // report rows.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DesignPrint.ToString());
            pdh.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.DesignPrint.ToString());
        }
        public bool PrintReport()
        { 
            // Print gets both the built-in column list and the saved StandardColumns element, plus
            // the formula settings, the summary data and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export takes the summary data source for its header and summary, along with the
            // formula settings and the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Email builds the same header-and-summary export as ExportReport, keyed by the menu
            // item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            // Stores the grid's current layout for this menu item against the built-in column
            // list, then returns true in every case.
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Resets both pickers to the current date and time, then clears the rows and the
            // summary.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
            
        }
        private void ClearReportData()
        {
            // A new view model drops the previous summary values, so the panel must be rebound;
            // its DataContext still points at the old summary object.
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list in place; because ItemsSource was set to null first, the grid no
            // longer shows it.
            classList.Clear();
        }
       
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart start from the built-in columns merged with the required columns,
            // not from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,
                GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,
                 GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, advanced print receives neither the control itself nor the
            // formula settings.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }

}
