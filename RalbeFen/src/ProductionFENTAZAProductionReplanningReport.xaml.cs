/*
 * Builds a WPF report control that lays out grid columns from saved configuration and fetches rows
 * from a stored procedure for a chosen date range. The constructor loads the configuration once
 * through ApplyingConfiguration. That call stores the formula element, the conditions, the
 * group-by keys and values, and the saved column element in fields, which the View click, print,
 * export, pivot and chart paths all read later. On View, the rows go through formulas, then
 * condition filtering, then grouping, before being bound to the grid. GetColumnXElementList
 * supplies the built-in column layout whenever saved columns are absent, and is passed to every
 * print and export helper.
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
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{

    /// <summary>
    /// Interaction logic for ProductionFENTAZAProductionReplanningReport.xaml
    /// </summary>
    public partial class ProductionFENTAZAProductionReplanningReport : UserControl, IReport
    {
        #region Variable Declaration
        /// <summary>
        /// Menu item data for this report; it supplies the menu id and name and is handed to the
        /// configuration, pivot and chart helpers.
        /// </summary>
        FusilMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Its _summaryData holds the selected From/To dates as yyyyMMdd strings and is the
        /// DataContext of spOptions; ClearReportData replaces the whole view model.
        /// </summary>
        ProductionFENTAZAPendingMaterialReceiptsReportViewModel _viewModel;
        Dictionary<string, string> filterDict = null;
        List<ProductionFENTAZAPendingMaterialReceiptsReportData> classList = null;
        ConfigurationHelper ch = null;
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn element; while null,
        /// the formula step is skipped and null is passed to print and export.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values; grouping on View runs only when valuesList is non-null and
        /// holds at least one entry.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty, so condition filtering is skipped unless the saved configuration supplies
        /// a Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Saved StandardColumns element, kept even when it has no children; stays null when no
        /// such element exists, and is passed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh;
        private List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        #endregion Variable Declaration

        #region Constructor
        /// <summary>
        /// Helpers and empty lists are created before ApplyingConfiguration because that method
        /// uses ch, gbh and userRequiredColumnsList, and the View path tests the lists for Count.
        /// </summary>
        public ProductionFENTAZAProductionReplanningReport(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new PrivoLia.TrailVersionHelper();

            _viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();
            classList = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must run before ApplyingConfiguration, which merges these user columns with either
            // the saved or the built-in column list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            // Tags the grid with this report's transaction id.
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionFENTAZAProductionReplanningReport;

            this.Loaded += new RoutedEventHandler(ProductionFENTAZAProductionReplanningReport_Loaded);

            // The grid host also carries the menu item data in its Tag.
            dynamicReport.Tag = _fmData;
        }

        private void ProductionFENTAZAProductionReplanningReport_Loaded(object sender, RoutedEventArgs e)
        {
        

            }

        /// <summary>
        /// Leaves every helper, list and the view model unset; only the constructor taking menu
        /// item data prepares the control for use.
        /// </summary>
        public ProductionFENTAZAProductionReplanningReport()
        {
        }
        #endregion Constructor

        #region User Defined Methods
        /// <summary>
        /// Walks each child of the saved configuration and sets the matching field; child names it
        /// does not recognise are ignored. Grid columns are added only in two cases: by the
        /// StandardColumns branch, or by the fallback when no configuration or an empty one comes
        /// back.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var ele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (ele != null && ele.HasElements)
            {
                foreach (var item in ele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var xmle = ele.Element("StandardColumns");
                        configColumnsListXEle = xmle;
                        if (xmle != null && xmle.HasElements)
                        {
                            // Saved columns exist, so they are merged with the user's required
                            // columns and become the grid layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xmle.Elements().ToList()));
                        }
                        else
                        {
                            // The first Elements() yields StandardColumns and the second yields
                            // its Column elements, giving the built-in layout as a flat list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var xmle = ele.Element("FormulaColumn");
                        if (xmle != null && xmle.HasElements)
                        {
                            FormulaEle = xmle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues are read here; if either name
                        // repeats, the later one overwrites the earlier list.
                        foreach (var subitem in item.Elements())
                        {
                            if (subitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(subitem);
                            }
                            else if (subitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(subitem);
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
                // No configuration at all, so the grid gets the built-in columns merged with the
                // user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

            }

        }

        /// <summary>
        /// Parses the default layout again on every call, so each caller receives its own element
        /// tree. It defines 15 columns, RNo 0 to 14. Voucher Type, Executive, Ref Bill No and Ref
        /// Bill Date start hidden. Only Qty has totals switched on (Total, GroupSum and TotalSum
        /// are 1). Several columns carry a TypeId taken from MstTypeId values converted to int.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string s1 = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='ReplanningVNo' ColumnName='Replanning VNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionReplanningReplanningVNo) + @"' /><Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionReplanningBranch) + @"' /><Column RNo='4' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionReplanningVoucherType) +"' /><Column RNo='5' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionReplanningExecutive) + "' /><Column RNo='6' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='10' Binding='BaseUnit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductionReplanningBaseUnit) + @"' /><Column RNo='11' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(s1);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs only when both date strings in the view model are non-empty. Otherwise it warns
        /// based on which date picker has no selection.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Request shape is ReportData/Options, with three menu item ids plus FromDate and
                // ToDate as attributes; this element is the only input sent to the stored
                // procedure.
                XElement reportXeleData = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionReplanningReport)), new XAttribute("SEMenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZASampleExecutionReport)), new XAttribute("MRMenuItemId", Convert.ToInt32(MenuItemId.ProductionFENTAZAMaterialReceiptReport)), new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                // The procedure name and transaction type come from enums. The untyped result list
                // is cast to the row class, so every returned item must be of that type.
                List<ProductionFENTAZAPendingMaterialReceiptsReportData> ds = dch.GetReportDataList(SPName.ProductionFENTAZAProductionReplanningReport.ToString(), reportXeleData, TransType.ProductionFENTAZAProductionReplanningReport.ToString(), new ProductionFENTAZAPendingMaterialReceiptsReportData()).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();

                if (ds != null && ds.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to call GetFormulaXeleData once per row.
                        // The produced list is discarded, and ds keeps the same row objects.
                        ds.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    // Filtering runs before grouping, so grouped totals cover only rows that pass
                    // the conditions.
                    if (conditionsList.Count > 0)
                    {
                        ds = gbh.GetConditionsDataList(ds, conditionsList).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }
                    // keysList may be empty here; only valuesList needs entries for grouping to
                    // run.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        ds = gbh.GroupingTheGivenListByUsingKeysAndValues(ds, keysList, valuesList, new ProductionFENTAZAPendingMaterialReceiptsReportData()).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }
                    this.classList = ds;

                    // Clearing ItemsSource first makes the grid drop its previous binding before
                    // the new list is attached.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;


                    // Conditions or grouping can reduce a non-empty result to zero rows, so the
                    // emptiness check is repeated after processing.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back: the summary and grid are reset to a fresh state.
                    ClearReportData();
                }
            }
            else
            {
                // Picker selections decide the message: both empty asks for both dates, From set
                // means To is missing, and anything else asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #endregion User Defined Methods

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Only the Save option flag is reported for this report.
        /// </summary>
        public int ReportOptions()
        {
            return (int)(ReportOption.Save);
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The sample print design is driven by empty row instances rather than fetched data.
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.SamplePrint.ToString());
            printDesignHelper.PrintDesignProcess(new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData(), ValdaVio.PrintMode.SamplePrint.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in layout and the saved column element, plus the
            // options panel and summary for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Exports the rows currently bound to the grid, with the summary data and options
            // panel as header material.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list; the method returns
            // true whatever the helper does.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the bound data is
            // cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model replaces the summary, so spOptions is rebound on the next line;
            // without that it would still show the old summary.
            this._viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // ItemsSource is detached first, so clearing classList does not touch a list the grid
            // is still bound to.
            this.classList.Clear();
        }

        /// <summary>
        /// Only detaches the grid's rows; classList and the summary are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The column list is rebuilt from the built-in layout on every click, merged with the
            // user's required columns, and passed to the pivot helper along with the formula
            // element.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column merge as pivot, with an empty row instance given to the chart helper as
            // the row type.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionFENTAZAPendingMaterialReceiptsReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print receives the built-in layout and the saved column element, but not
            // the control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
    }
}
