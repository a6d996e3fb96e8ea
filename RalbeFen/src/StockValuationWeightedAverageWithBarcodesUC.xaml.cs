/*
 * Shows a weighted-average stock valuation report with barcodes in a WPF user control. The
 * constructor reads the saved report configuration to build the grid columns, colour rules, filter
 * conditions, grouping keys and formulas, and falls back to a built-in column layout when none is
 * found. On View, the selected branches and the as-at date are written into an XML parameter
 * element and sent to GetReportDataList. Each returned row gets its barcode type, then the
 * conditions, grouping and formulas are applied in that order before the list is bound to the grid
 * and summarised. The IReport members pass the grid, column layouts, formulas and summary data to
 * shared print, export, e-mail, pivot and chart routines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using System.Xml.Linq;
using TalleTor.Rules;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Data;
using TalleTor.Helpers;
using TalleTor;
using GarlaRex;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using ZendaVan;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockValuationWeightedAverageWithBarcodesUC.xaml
    /// </summary>
    public partial class StockValuationWeightedAverageWithBarcodesUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data given to the constructor; it supplies MenuItemId, MenuItemName and the
        /// argument used to load the saved configuration.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// ClearReportData replaces this with a new instance, so anything that kept the earlier
        /// instance no longer sees the control's current branch list or summary.
        /// </summary>
        public StockVlauationReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. btnView_Click and ClearingProcess set it, and
        /// ClearReportData empties it.
        /// </summary>
        private List<StockValuationReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// FormulaColumn element from the configuration. It stays null when the configuration has
        /// none or the element is empty; btnView_Click then skips formula evaluation.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// StandardColumns element of the saved configuration, or null when none was loaded. The
        /// print routines receive it next to the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Grouping keys from GroupByKeys. Grouping runs only when valuesList also has at least one
        /// entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Starts empty, so rows are filtered only when the configuration carries a Conditions
        /// element.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Collects the columns that have colour settings. ApplyingConfiguration replaces this
        /// element with a new "Columns" element before the constructor stores it in Tag, so the
        /// element created here does not reach Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        public StockValuationWeightedAverageWithBarcodesUC(LandevelMenuItemData fmData)
        {
            // Must run first, because ApplyingConfiguration and the later lines use the named
            // controls spOptions, comboBranch and dynamicReport.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.StockVlauationReportViewModel();
            classList = new List<StockValuationReportData>();
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Runs after the helpers and lists are created, because it calls gbh and may overwrite
            // keysList, valuesList and conditionsList.
            ApplyingConfiguration();
            // The options panel binds to _summaryData; btnView_Click later reads the as-at date
            // from that same object.
            spOptions.DataContext = _viewModel._summaryData;
            // Kept for btnPivot_Click and btnChart_Click, which merge these columns with the
            // built-in layout.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            this.Loaded += StockValuationWeightedAverageWithBarcodesUC_Loaded;
            // Set after ApplyingConfiguration so Tag holds the colour columns collected from the
            // configuration.
            this.Tag = colorsColumnXEle;
        }

        private void StockValuationWeightedAverageWithBarcodesUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Leaves every helper and list null; only the constructor that takes menu data prepares
        /// the control.
        /// </summary>
        public StockValuationWeightedAverageWithBarcodesUC()
        {
        }

        #region Events
        /// <summary>
        /// Resets the grid to one blank row: the summary source becomes a list with a single empty
        /// StockValuationReportData, that list is bound to the grid, and SummaryData is
        /// recalculated over it. The branch list is also reloaded and the branch combo's text is
        /// cleared.
        /// </summary>
        private void ClearingProcess()
        {
            this._viewModel._reportDataSource.Clear();
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            _viewModel._summaryDataSource = new List<StockValuationReportData>();
            _viewModel._summaryDataSource.Add(new StockValuationReportData());
            this.classList = this._viewModel._summaryDataSource;
            // Setting null first makes the grid rebind, even when the list it receives is the same
            // instance as before.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = this.classList;
            _viewModel.SummaryData(classList, FormulaEle);
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row numbers start at 1: the row at index 0 gets the header "1", index 4 gets "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Common
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on their names:
        /// StandardColumns builds the grid columns and collects the colour rules, FormulaColumn
        /// sets FormulaEle, GroupByData fills the key and value lists, and Conditions fills
        /// conditionsList. Children with any other name are ignored. A null or childless
        /// configuration falls back to the built-in columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (var configXeleData in configXele.Elements())
                {
                    //To get Configuration Columns List from Configuration XElement
                    if (configXeleData.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first StandardColumns child by name instead of using
                        // configXeleData, so if there are several, the first one is used each
                        // time.
                        var configColumnsList = configXele.Element("StandardColumns");
                        configColumnsListXEle = configColumnsList;
                        if (configColumnsList != null && configColumnsList.HasElements)
                        {
                            // The whole configuration element is passed here, not only its
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(configXele);
                            foreach (var colorsXEleData in configColumnsList.Elements())
                            {
                                // A column is kept when it has a ColumnColor or a RowColor child.
                                // For example, a Column with only a ColumnColor child is added,
                                // while a Column with attributes but no child elements is not.
                                if ((colorsXEleData.Element("ColumnColor") != null || colorsXEleData.Element("RowColor") != null) && colorsXEleData.HasElements)
                                {
                                    colorsColumnXEle.Add(colorsXEleData);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the built-in layout is used
                            // instead.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    //To get Formula List from Configuration XElement
                    else if (configXeleData.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formula = configXele.Element("FormulaColumn");
                        if (formula != null && formula.HasElements)
                        {
                            this.FormulaEle = formula;
                        }
                    }
                    //To get Group By Data List from Configuration XElement
                    else if (configXeleData.Name.ToString().Equals("GroupByData"))
                    {
                        // Each GroupByKeys or GroupByValues child replaces its list completely; if
                        // one appears twice, the later one wins.
                        foreach (var GroupByEle in configXeleData.Elements())
                        {
                            if (GroupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(GroupByEle);
                            }
                            else if (GroupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(GroupByEle);
                            }
                        }
                    }
                    //To get conditions data list from Configuration XElement
                    else if (configXeleData.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configXeleData);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        /// <summary>
        /// Built-in layout: one StandardColumns element with 31 Column entries, RNo 0 to 30. Eight
        /// of them are visible (Product, Description, Storage Bin, Barcode, Barcode Type, Balance,
        /// Unit Cost and Value). Balance, Value and Value InCC are the only columns whose Total,
        /// GroupSum and TotalSum are 1. The master-data columns get their TypeId from the matching
        /// LandevelEnums.MstTypeId member converted to int.
        /// </summary>
        public XElement GetColumnXElementList()
        {
              string configUCData1 = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='1' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='ProductAlias' ColumnName='Product Alias' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.StorageBin) + "'/><Column RNo='6' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Brand) + "' /><Column RNo='7' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Category) + "' /><Column RNo='8' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategory) + "'/><Column RNo='9' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Type) + "'/><Column RNo='10' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubType) + "'/><Column RNo='11' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Style) + "'/><Column RNo='12' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Variant) + "'/><Column RNo='13' Binding='Brand' ColumnName='TBrand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Brand) + "' /><Column RNo='14' Binding='Category' ColumnName='TCategory' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Category) + "' /><Column RNo='15' Binding='SubCategory' ColumnName='TSub Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategory) + "' /><Column RNo='16' Binding='Type' ColumnName='TType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Type) + "' /><Column RNo='17' Binding='SubType' ColumnName='TSub Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubType) + "' /><Column RNo='18' Binding='Style' ColumnName='TStyle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Style) + "' /><Column RNo='19' Binding='Variant' ColumnName='TVariant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Variant) + "' /><Column RNo='20' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Color) + "' /><Column RNo='21' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Size) + "' /><Column RNo='22' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Rack) + "' /><Column RNo='23' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='25' Binding='BarcodeType' ColumnName='Barcode Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='26' Binding='Balance' ColumnName='Balance' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='27' Binding='UnitCost' ColumnName='Unit Cost' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='28' Binding='UnitCostInCC' ColumnName='Unit Cost InCC' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='29' Binding='Value' ColumnName='Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='30' Binding='ValueInCC' ColumnName='Value InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns> </ReportConfigurationData> ";
            // The string is parsed again on every call, so each caller gets its own new element
            // tree.
            return XElement.Parse(configUCData1);
        }
        #endregion

        #region Button Clicks
         /// <summary>
         /// Checks that at least one branch is selected and that an as-at date is set, then builds
         /// the request, loads the rows, and filters, groups, applies formulas and binds the
         /// result.
         /// </summary>
         private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are assigned before the checks, so they are applied even when a validation
            // message is shown.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            var branchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (branchList != null && branchList.Count > 0)
            {
                if (!string.IsNullOrEmpty(_viewModel._summaryData.AsAtDateAsyyyyMMdd))
                {
                    var parameterXEle = new XElement("ReportData");
                    var optionXele = new XElement("Options", new XAttribute("AsAtDate", _viewModel._summaryData.AsAtDateAsyyyyMMdd));
                    XElement childOptionXele;
                    // When the first combo entry is selected, every branch in BranchList is sent,
                    // whatever else is ticked. Otherwise only the ticked entries are sent; for
                    // example, ticking only branch 5 gives one OptionsData with BranchId 5.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (var item in _viewModel.BranchList)
                        {
                            childOptionXele = new XElement("OptionsData", new XAttribute("BranchId", item.Id));
                            optionXele.Add(childOptionXele);
                        }
                        parameterXEle.Add(optionXele);
                    }
                    else
                    {
                        foreach (var item in branchList)
                        {
                            childOptionXele = new XElement("OptionsData", new XAttribute("BranchId", item.Id));
                            optionXele.Add(childOptionXele);
                        }
                        parameterXEle.Add(optionXele);
                    }

                    //--- Local Rights start
                    XElement localrights = new XElement("MenuItem");
                    XElement subXEle = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Customer)));
                    localrights.Add(subXEle);
                    subXEle = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Brand)));
                    localrights.Add(subXEle);
                    subXEle = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Category)));
                    localrights.Add(subXEle);
                    subXEle = new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Product)));
                    localrights.Add(subXEle);
                    parameterXEle.Add(localrights);
                    //--- Local Rights end
                    var values = dch.GetReportDataList(LandevelEnums.SPName.Landevel_Report_StockValWeightedAverageWithBarcodes.ToString(), parameterXEle, LandevelEnums.TransType.StockValWeightedAverageWithBarcodesReport.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                    if (values != null && values.Count > 0)
                    {
                        // Select is lazy; ToList forces GetBarcodeType to run on every row before
                        // filtering begins.
                        var result = values.Select(x =>
                        {
                            _viewModel.GetBarcodeType(x);
                            return x;
                        }).ToList();
                        // Filtering comes first, so grouping and formulas only ever see the rows
                        // that pass the conditions.
                        if (conditionsList.Count > 0)
                        {
                            values = gbh.GetConditionsDataList(values, conditionsList).Cast<StockValuationReportData>().ToList();
                        }
                        // Grouping happens before formulas, so the formula values are worked out
                        // on the grouped rows.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            values = gbh.GroupingTheGivenListByUsingKeysAndValues(values, keysList, valuesList, new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                        }
                        if (FormulaEle != null)
                        {
                            // ToList forces ch.GetFormulaXeleData to run on each row; the rows in
                            // values are what the grid then shows.
                            var result1 = values.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        this.classList = values;
                        // The summary is calculated from the same filtered and grouped list that
                        // the grid shows.
                        _viewModel.SummaryData(classList, FormulaEle);
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // Conditions or grouping can leave no rows even though the data call
                        // returned some; the grid is then left with no items source.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // No rows came back, so the view model is rebuilt and the grid and branch
                        // selection are cleared.
                        ClearReportData();
                    }
                }
                else
                {
                    // The message appears only when the date picker is empty; if a date is picked
                    // but the formatted date is still empty, nothing happens.
                    if (dpAsAtDate.SelectedDate == null)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Report, "Please Select As At Date.");
                        return;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Report, "Please Select Branch.");
                return;
            }
        }
        #endregion

        #region IReport
        public int ReportID { get; set; }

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
            // The design is opened in print-preview mode with three new, empty
            // StockValuationReportData instances.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.PrintPreview.ToString());
            npdh.PrintDesignProcess(new StockValuationReportData(), new StockValuationReportData()
                                                        , new StockValuationReportData(), ValdaVio.PrintMode.PrintPreview.ToString());
        }

        public bool PrintReport()
        {            
            // Both the built-in layout and the saved StandardColumns element (null when no
            // configuration was loaded) are passed, together with FormulaEle and the summary
            // panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);            
        }
         public bool AdvPrintReport()
        {
             return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {            
            // The export uses _summaryDataSource as its row source, not classList.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);            
        }

        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport plus the menu item id; the xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans helper = new ConfigHelperForTrans();
            // Always returns true, whatever happens to the layout save.
            helper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // The date is reset to now before the grid is cleared, so the options panel shows
            // today's date after a clear.
            dpAsAtDate.SelectedDate = DateTime.Now;
            ClearingProcess();
        }

        private void ClearReportData()
        {
            // A new view model discards the previous summary data, so spOptions is rebound to the
            // new instance below.
            _viewModel = new PrivoLia.StockVlauationReportViewModel();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region PivotChart
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // GetColumnXElementList().Elements().Elements() first reaches StandardColumns and then
            // its 31 Column elements. Those are merged with the user's required columns before the
            // pivot is built from the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same merged column list as the pivot, plus an empty
            // StockValuationReportData.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockValuationReportData());
        }
        #endregion
    }
}
