/*
 * A WPF report control for production planning allocation that sets up its grid columns once from
 * saved configuration, or from a built-in default column list, and fills the grid when View is
 * clicked. The constructor loads the user's required columns and then reads the configuration into
 * shared fields: the formula element, group-by keys and values, the conditions and the configured
 * columns. On View, rows for the chosen date range come from a stored procedure, then pass through
 * formula, condition and group-by steps in that order before being bound. Print, export, email,
 * pivot and chart delegate to ConfigurationHelper, reusing those same fields.
 */
#region NAMESPACE
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionFENTAZAProductionPlanningAllocationReport.xaml
    /// </summary>
    public partial class ProductionFENTAZAProductionPlanningAllocationReport : UserControl, IReport
    {
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the options panel; it is replaced whenever the report is
        /// cleared, so always read it through this field rather than keeping a reference.
        /// </summary>
        private ProductionFENTAZAPendingMaterialReceiptsReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        private List<ProductionFENTAZAPendingMaterialReceiptsReportData> classList;
        private ConfigurationHelper ch; //configuration
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; View, print,
        /// export, pivot and chart all check or pass it as is.
        /// </summary>
        private XElement FormulaEle = null; //Formula for configuration
        /// <summary>
        /// Group-by keys and values are filled only from a GroupByData element; grouping on View
        /// runs only when the values list is non-empty.
        /// </summary>
        private List<string> keysList; //group by configuration
        private List<string> valuesList; //group by configuration
        private List<ReportConfigConditionsData> conditionsList; //Conditions configuration
        /// <summary>
        /// The configured StandardColumns element, set even when it has no children; it stays null
        /// when the configuration has no StandardColumns element, and print methods receive it in
        /// that state.
        /// </summary>
        private XElement configColumnsListXEle = null; //Configured Coulmns
        private ReportConfigGroupByHelper gbh; //group by configuration 
        private TrailVersionHelper tvh;
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private MSGHelper msh;
        public ProductionFENTAZAProductionPlanningAllocationReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();
            classList = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, because every column set added to the
            // grid is merged with this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Bound after configuration is applied; ClearReportData rebinds it because it creates
            // a new view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionFENTAZAProductionPlanningAllocationReport;
            this.Loaded += ProductionFENTAZAProductionPlanningAllocationReport_Loaded;
            dynamicReport.Tag = _fmData;
        }
        private void ProductionFENTAZAProductionPlanningAllocationReport_Loaded(object sender, RoutedEventArgs e)
        {

        }
        public ProductionFENTAZAProductionPlanningAllocationReport()
        {
        }
        /// <summary>
        /// Reads the saved configuration for this menu item and walks its child elements by name,
        /// filling the shared fields used by View and the export paths. When no configuration or an
        /// empty one is found, only the default columns are added to the grid, merged with the
        /// user's required columns.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement ele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);//configurationData
            if (ele != null && ele.HasElements)
            {
                foreach (XElement xele in ele.Elements())
                {
                    // Grid columns are added only in this branch, so a configuration without a
                    // StandardColumns element adds no columns; an empty StandardColumns falls back
                    // to the built-in list.
                    if (xele.Name.ToString().Equals("StandardColumns"))//standard columns list
                    {
                        XElement configGridCoulmnsList =
                            ele.Element("StandardColumns");
                        configColumnsListXEle = configGridCoulmnsList;
                        if (configGridCoulmnsList != null && configGridCoulmnsList.HasElements)
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configGridCoulmnsList.Elements().ToList()));
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement ConfigFormulaGridColumnList =
                            ele.Element("FormulaColumn");
                        if (ConfigFormulaGridColumnList != null && ConfigFormulaGridColumnList.HasElements)
                        {
                            FormulaEle = ConfigFormulaGridColumnList;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored, and a later duplicate overwrites an earlier
                        // list.
                        foreach (XElement gbxEle in xele.Elements())//Read group by keys and values
                        {
                            if (gbxEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbxEle);
                            }
                            else if (gbxEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbxEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))//Get Conditions List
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
        /// <summary>
        /// Builds the default column layout by parsing a fixed XML string, so each call returns a
        /// new, separate element tree. It defines 22 columns (RNo 0 to 21); Voucher Type,
        /// Executive, Ref Bill No and Ref Bill Date start hidden, and only Qty has total and
        /// group-sum flags set. Columns tied to master data get a TypeId attribute from the
        /// matching MstTypeId value, converted to an integer string.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string strXMLData = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchDetails).ToString() +
                "' /><Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() +
                "' /><Column RNo='4' Binding='SOVNo' ColumnName='SO VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='AllocatedSOVNo' ColumnName='Allocated SO VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='AllocatedWOVNo' ColumnName='Allocated WO VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionFENTAZA_StorageBin).ToString() +
                "' /><Column RNo='8' Binding='AllocationBin' ColumnName='Allocation Bin' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionFENTAZA_StorageBin).ToString() +
                "' /><Column RNo='9' Binding='Party' ColumnName='Customer' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() +
                "' /><Column RNo='10' Binding='AllocatedParty' ColumnName='Allocated Customer' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() +
                "' /><Column RNo='11' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LookupDetails).ToString() +
                "' /><Column RNo='12' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() +
                "' /><Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='17' Binding='BaseUnit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() +
                "' /><Column RNo='18' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(strXMLData);
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs the report only when both dates in the summary data are present in yyyyMMdd form;
        /// otherwise it shows a message chosen from the date pickers' state.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)//null checking for FromDate
                && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))//null checking for ToDate
            {
                // Header passed to the stored procedure: several menu item ids used by the
                // procedure plus the date range in yyyyMMdd form.
                XElement hdrXEle = new XElement("ReportData",
                    new XElement("Options",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesOrderVoucher)),
                        new XAttribute("SEMenuItemId", Convert.ToInt32(MenuItemId.SalesExecutiveMenuItem)),
                        new XAttribute("MRMenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAMaterialReceiptMenuItem)),
                        new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                string filterString = string.Empty;
                // The helper returns a list of objects built from the supplied prototype instance;
                // Cast turns it into typed report rows.
                List<ProductionFENTAZAPendingMaterialReceiptsReportData> lstOfData = ((List<object>)dch.GetReportDataList(SPName.RmProductionFENTAZAProductionPlanningAllocationReportProcedure.ToString(), hdrXEle,
                    TransType.Reports.ToString(), new ProductionFENTAZAPendingMaterialReceiptsReportData())).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                if (lstOfData != null && lstOfData.Count > 0)
                {
                    if (FormulaEle != null)//if FormulaCoulmn is configured
                    {
                        // ToList forces the lazy Select to run once for every row; the resulting
                        // list is discarded, so GetFormulaXeleData only has an effect through
                        // changes it makes to each row object.
                        lstOfData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    // Conditions run before grouping, so group totals are built only from the rows
                    // that pass the configured conditions.
                    if (conditionsList.Count > 0)//if conditions are added
                    {
                        lstOfData = ((List<object>)gbh.GetConditionsDataList(lstOfData, conditionsList)).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)//if groupby is configured
                    {
                        // A new prototype row is passed so the helper can create the grouped rows;
                        // the grouped list replaces the detailed rows entirely.
                        lstOfData = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(lstOfData, keysList, valuesList, new ProductionFENTAZAPendingMaterialReceiptsReportData())).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }
                    classList = lstOfData;

                    // Clearing ItemsSource first makes the grid drop the previous binding before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter every row out even though the procedure returned data;
                    // the grid is then left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the view model and grid are reset rather
                    // than showing an empty list.
                    ClearReportData();
                }
            }
            else
            {
                // Example: with only From Date picked, the second branch asks for To Date; with
                // neither picked, the first branch asks for both.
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

        /// <summary>
        /// Always returns 1; the value is fixed and does not depend on the report's state.
        /// </summary>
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
            // Opens print design for this menu item in NoPreview mode, passing new empty data
            // objects for all three data arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId,PrintMode.NoPreview.ToString());
            pdh.PrintDesignProcess(new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData()
                                             , PrintMode.NoPreview.ToString());
        }

        public bool PrintReport()//PrintReport Function
        {
            // Printing gets both the default column list and the configured columns element, which
            // is null when nothing was configured, together with the options panel for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,
               GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with header and summary values, using the summary data source from
            // the current view model and the menu item name as the report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                        GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used; the email content is built from the same inputs as
            // ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default column list and returns true whatever
        /// the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport,
                GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            //Not Applicable for Report.
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then discards the view model and
        /// grid contents.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        #endregion
        /// <summary>
        /// Replacing the view model gives the options panel fresh summary data; the grid is unbound
        /// and the cached rows are cleared so later exports see no old data.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid; classList still holds the filtered, now empty, list from the last
        /// View.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the default column list merged with the user's required columns,
            // not the configured StandardColumns, along with the current formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same default-plus-required column set as pivot, plus a new prototype
            // row so the helper can build chart data.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
       dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionFENTAZAPendingMaterialReceiptsReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print works from the grid control itself, with the default and configured
            // column definitions and the summary data for the header.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
                GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


    }
}
