/*
 * Builds a stock balance listing for a chosen as-at date and a set of branches, shown in a
 * configurable report grid. The constructor loads the user's required columns and branch list,
 * then applies the saved configuration: columns (or the built-in layout), a formula element,
 * group-by lists, conditions, and the columns that carry colour settings, which become the
 * control's Tag. On View, colour styles are applied, an options XML with the date and branch ids
 * goes to one of two stored procedures, formulas are run on each row, and the rows are bound to
 * the grid. Print, export, email, pivot and chart pass the same column layout, formula element and
 * summary data to ConfigurationHelper.
 */
using PrivoLia.ReportsModel;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for StockBalancesReport.xaml
    /// </summary>
    public partial class StockBalancesReport : UserControl, IReport
    {
        TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        ConfigurationHelper ch = null;
        TrailVersionHelper tvh = null;
        DataConnHelper dch = null;
        MSGHelper msh = default(MSGHelper);
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration before the constructor puts
        /// it in Tag, so this "ColumnsData" instance is never the one stored there.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");        
        /// <summary>
        /// Saved StandardColumns element; stays null when the configuration has none, and is passed
        /// as-is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle=null;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; while null, the
        /// formula step on fetched rows is skipped.
        /// </summary>
        XElement FormulaEle=null;
        /// <summary>
        /// keysList, valuesList and conditionsList start empty and are replaced from the
        /// GroupByData and Conditions elements of the configuration.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh;
        StockBalancesReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; PrintMechanism refuses to print while it is null or
        /// empty.
        /// </summary>
        List<StockBalancesReportData> classList;
        List<XElement> userRequiredColumnsList;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Result of the last fetch; classList is pointed at this same list after formulas are
        /// applied.
        /// </summary>
        List<StockBalancesReportData> filterList;

        /// <summary>
        /// Order matters here: userRequiredColumnsList must be loaded before ApplyingConfiguration
        /// merges it with the column layout, and BranchList must be set before
        /// GetComboCheckBoxBranchList builds the checkable list from it.
        /// </summary>
        public StockBalancesReport(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            filterDict = new Dictionary<string, string>();
            this._viewModel = new StockBalancesReportViewModel();
            classList = new List<StockBalancesReportData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The options panel binds to the summary data, whose SZBS and GAP values later choose
            // the stored procedure.
            this.spOptions.DataContext = this._viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;            
            ApplyingConfiguration();
            this.Loaded += new RoutedEventHandler(StockBalancesReport_Loaded);
            // Tag receives the element built by ApplyingConfiguration, holding only the columns
            // that have colour settings.
            this.Tag = colorsColumnXEle;
        }

        private void StockBalancesReport_Loaded(object sender, RoutedEventArgs e)
        {            
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Sets up only the XAML; helpers, lists and _fmData stay unset, so members that use them
        /// depend on the other constructor.
        /// </summary>
        public StockBalancesReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Return, if the grid's static enterKeyChecked flag is set, focus is moved back to the
        /// grid's ReportTextBox.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ReportDataGridTextColumnNew dgdTxtClmn = null;
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        dgdTxtClmn = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;

                    }
                // The flag is cleared before focusing so it acts once; the next Return does
                // nothing unless the grid sets it again.
                if (DynamicReportDataGrid.enterKeyChecked == true)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }     

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1", index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Built-in layout used when no saved columns exist: 21 columns, RNo 0 to 20. Only
        /// Received, Issued and Balance Qty use DataType Qty with Total, GroupSum and TotalSum set
        /// to 1; columns such as Product Group, Code and HSN start hidden. The root is
        /// ReportConfigurationData with one StandardColumns child, so callers use
        /// Elements().Elements() to reach the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Cost Centre is the one column with a TypeId, filled in from the integer value of
            // MstTypeId.ATTRIB3.
            string columnString = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='4' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='ProductAlias' ColumnName='Product Alias' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='120' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ATTRIB3).ToString()  +"' /><Column RNo='18' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='19' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(columnString);
        }

        /// <summary>
        /// Walks each top-level element of the saved configuration and handles it by name; elements
        /// with other names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationList != null && configurationList.HasElements)
            {

                foreach (XElement xele in configurationList.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configStndColumnsList = configurationList.Element("StandardColumns");
                        configColumnsListXEle = configStndColumnsList;
                        // A present but empty StandardColumns element falls back to the built-in
                        // layout, as at the else branch.
                        if (configStndColumnsList != null && configStndColumnsList.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configStndColumnsList.Elements().ToList<XElement>()));
                            foreach(XElement xele2 in configStndColumnsList.Elements())
                            {
                                // Only columns that have a ColumnColor or RowColor child are kept
                                // for the row and cell styling applied on View.
                                if((xele2.Element("ColumnColor")!=null||xele2.Element("RowColor")!=null)&&xele2.HasElements)
                                {
                                    colorsColumnXEle.Add(xele2);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configFormulaList = configurationList.Element("FormulaColumn");
                        if (configFormulaList != null && configFormulaList.HasElements)
                        {
                            FormulaEle = configFormulaList;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xGrpBy in xele.Elements())
                        {
                            if (xGrpBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values come from separate children of GroupByData; a
                                // missing child leaves the matching list as it was.
                                keysList = gbh.GetKeysList(xGrpBy);
                            }
                            else if (xGrpBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xGrpBy);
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
                // With no saved configuration, or one without elements, the grid gets the built-in
                // layout merged with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
            }
        }       

        /// <summary>
        /// Hands the live grid and the built-in layout to the layout helper; the result is always
        /// reported as true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public int ReportID { get; set; }
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The Layout print mode string is passed both to the helper's constructor and to
            // PrintDesignProcess, together with three new empty StockBalancesReportData instances.
            var printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Layout.ToString());
            printDesignHelper.PrintDesignProcess(new StockBalancesReportData(), new StockBalancesReportData(), new StockBalancesReportData(), PrintMode.Layout.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved columns, which may be null, along with
            // the formula element and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle,configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        public void RefreshReport()
        {

        }

        /// <summary>
        /// Visible columns come from the saved columns checked against the built-in layout; with no
        /// rows a warning is shown and false is returned.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isPrinted = false;
            NewPrintHelper printh = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> colDataList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isPrinted = printh.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, colDataList,spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }
            return isPrinted;
        }

        public string ExportReport()
        {
            // Export uses the view model's summaryDataSource together with the summary data and
            // options panel for the header and summary.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle,_fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Styles are assigned from the colour columns before the data is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // With no as-at date selected, View does nothing and shows no message.
            if (dpAsAt.SelectedDate.HasValue)
            {
                // branchList holds the checked entries; it is used only for the non-zero check and
                // for the branch ids when the first entry is not checked.
                List<ReportSelectionCommonMstData> branchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                if (branchList != null && branchList.Count > 0)
                {
                    // Sent as <ReportData><Options AsAt="year-month-day"> with one <OptionsData
                    // BranchId=".."/> child per branch.
                    var optionsData = new XElement("ReportData");
                    var options = new XElement("Options",
                                       new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd"))
                                       );
                    // A checked first entry sends every branch in BranchList, whatever else is
                    // checked; for example, with three branches, three OptionsData children are
                    // written.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (var item in _viewModel.BranchList)
                        {
                            var optionsDataChild = new XElement("OptionsData",
                                       new XAttribute("BranchId", item.Id)
                                       );
                            options.Add(optionsDataChild);
                        }
                        optionsData.Add(options);
                    }

                    else
                    {
                        foreach (var item in branchList)
                        {
                            var optionsDataChild = new XElement("OptionsData",
                                  new XAttribute("BranchId", item.Id)
                                  );
                            options.Add(optionsDataChild);

                        }
                        optionsData.Add(options);
                    }

                    // SZBS of 0, or GAP of 1, uses the full stock list procedure; any other
                    // combination, e.g. SZBS 1 and GAP 0, uses the without-zero-balance procedure
                    // and its trans type.
                    if(this._viewModel._summaryData.SZBS == 0)
                        filterList = dch.GetReportDataList(SPName.GIT_GET_STK_LIST_REPORT.ToString(), optionsData, TransType.STOCK_LIST_REPORT.ToString(), new StockBalancesReportData()).Cast<StockBalancesReportData>().ToList();
                    else if (this._viewModel._summaryData.GAP == 1)
                        filterList = dch.GetReportDataList(SPName.GIT_GET_STK_LIST_REPORT.ToString(), optionsData, TransType.STOCK_LIST_REPORT.ToString(), new StockBalancesReportData()).Cast<StockBalancesReportData>().ToList();
                    else
                        filterList = dch.GetReportDataList(SPName.GIT_GET_STK_LIST_WITHOUT_ZERO_BALANCE_REPORT.ToString(), optionsData, TransType.STOCK_LIST_WITHOUT_ZERO_BALANCE_REPORT.ToString(), new StockBalancesReportData()).Cast<StockBalancesReportData>().ToList();

                    if (filterList != null)                        
                    {
                        if (FormulaEle != null)
                        {
                            // The projected list is discarded; ToList only forces
                            // GetFormulaXeleData to run for every row with the saved formula
                            // element.
                            filterList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        classList = filterList;
                        // Setting ItemsSource to null first makes the grid drop its old rows
                        // before binding the new list.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        

                        // An empty result leaves the grid with no ItemsSource at all.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }

                    else
                    {
                        // A null result resets the date to now and rebuilds the view model and
                        // branch list through ClearReport.
                        ClearReport();
                    }
                }
                else
                {
                    MSGHelper msgh = new MSGHelper();
                    msgh.MessageBox(MessageType.Warning, "Please Select Branch.");
                }
            }
        }

        /// <summary>
        /// Resets the as-at date to the current time, then clears everything else.
        /// </summary>
        public void ClearReport()
        {
            dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model replaces the old one, so the options panel's DataContext and the branch
        /// lists must be rebuilt against it; the grid is rebound to classList before the list is
        /// emptied.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new StockBalancesReportViewModel();
            comboBranch.Text = string.Empty;
            this.spOptions.DataContext = this._viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = classList;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in layout merged with the user's required columns, not
            // the saved column layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same merged built-in columns as pivot, plus a new empty
            // StockBalancesReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockBalancesReportData());
        }
    }
}
