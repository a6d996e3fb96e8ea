/*
 * Displays, per selected branch, the number of packs received, issued and still on hand as at a
 * chosen date, in a configurable DevExpress grid. The constructor loads the user's required
 * columns, then applies the saved report configuration (columns, formula columns, group-by lists
 * and conditions), then fills the branch combo. Clicking View builds a ReportData XML request from
 * the date, the branch ids and six menu-item ids, and passes it to a stored-procedure call. It
 * then computes each row's balance, drops zero balances, applies any formula columns and binds the
 * grid. Print, export, email, pivot, chart and layout saving all hand the grid to
 * ConfigurationHelper, with the built-in column layout from GetColumnXElementList as the default.
 */
#pragma warning disable 1591

namespace RalbeFen
{
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using ValdaVio;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Interaction logic for PacksWiseStockBalancesReport.xaml
    /// </summary>

    public partial class PacksWiseStockBalancesReport : UserControl, IReport
    {
        #region Global Objects

        /// <summary>
        /// Menu item this report was opened from; its MenuItemId keys the saved configuration,
        /// print design and required-column lookups.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the branch lists bound to comboBranch and the summary object bound to spOptions;
        /// ClearReportData replaces the whole instance.
        /// </summary>
        private PrivoLia.ProductionFENTAZAPacksWiseStockLedgerViewModel _viewModel;

        private Dictionary<string, string> filterDict;
        private List<PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula-column definition from the saved configuration; stays null when none is saved or
        /// it has no children, and then View, print, export, pivot and chart get no formulas.
        /// </summary>
        private XElement FormulaEle;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, kept for print and advanced print; null when the
        /// configuration has no such element.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must see, merged with whichever column list is chosen each time grid
        /// columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// Rows from the last View; classList is assigned this same list, so clearing one empties
        /// both.
        /// </summary>
        private List<PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData> filterList;
        private MSGHelper msh;

        #endregion Global Objects

        /// <summary>
        /// userRequiredColumnsList must be loaded before ApplyingConfiguration, because every
        /// column-building path merges it into the grid columns.
        /// </summary>
        public PacksWiseStockBalancesReport(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _viewModel = new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerViewModel();
            classList = new List<PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            this.ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Branch data comes from the user-wise branch list, so the combo offers only branches
            // that helper returns for the current user.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            this.Loaded += PacksWiseStockBalancesReport_Loaded;
            dynamicReport.Tag = _fmData;
        }

        private void PacksWiseStockBalancesReport_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public PacksWiseStockBalancesReport()
        {
        }

        #region Custom Methods

        /// <summary>
        /// Walks the children of the saved configuration and routes each by element name. Only the
        /// StandardColumns branch and the no-configuration branch add grid columns, so a
        /// configuration with children but no StandardColumns element adds none here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configDataEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configDataEle != null && configDataEle.HasElements)
            {
                foreach (var ele in configDataEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the one being
                        // visited when the name appears only once.
                        var configColumnXEle = configDataEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnXEle;
                        if (configColumnXEle != null && configColumnXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnXEle.Elements().ToList()));
                        }
                        else//It is for the New Configuration -- Config StandardColumn is Empty
                        {
                            // Elements().Elements() goes from the ReportConfigurationData root
                            // through StandardColumns to its 17 Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var columnFormulaEle = configDataEle.Element("FormulaColumn");
                        if (columnFormulaEle != null && columnFormulaEle.HasElements)
                        {
                            // Stored only when the element has children, so an empty FormulaColumn
                            // leaves FormulaEle null.
                            FormulaEle = columnFormulaEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may hold GroupByKeys and GroupByValues children; any other
                        // child name is ignored.
                        foreach (var gdEle in ele.Elements())
                        {
                            if (gdEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gdEle);
                            }
                            else if (gdEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gdEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else//Newly Configuration
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion Custom Methods

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Does nothing, with no message, when no As At date is picked; an empty branch selection
        /// shows an info message instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (dpAsAt.SelectedDate.HasValue)
            {
                var branchlist = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                if (branchlist != null && branchlist.Count > 0)
                {
                    var reportDataEle = new XElement("ReportData");
                    // The date is sent as a four-digit year, two-digit month and two-digit day
                    // joined by hyphens, with no time part.
                    var optionsEle = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));

                    // When the first combo entry is ticked, every branch in BranchList is sent,
                    // whatever else is ticked; otherwise only the ticked entries are sent.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (var x in _viewModel.BranchList)
                        {
                            var optionsDataEle = new XElement("OptionsData",
                                                      new XAttribute("BranchId", x.Id));
                            optionsEle.Add(optionsDataEle);
                        }
                        reportDataEle.Add(optionsEle);
                    }
                    else
                    {
                        foreach (var x in branchlist)
                        {
                            var optionsDataEle = new XElement("OptionsData",
                                                              new XAttribute("BranchId", x.Id));
                            optionsEle.Add(optionsDataEle);
                        }
                        reportDataEle.Add(optionsEle);
                    }
                    // Six MenuItemData entries are added after Options, one each for export to
                    // CSV, print, print preview, pivot, chart and advanced print.
                    reportDataEle.Add(new XElement("MenuItemData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ExportToCSV))));
                    reportDataEle.Add(new XElement("MenuItemData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Print))));
                    reportDataEle.Add(new XElement("MenuItemData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PrintPreview))));
                    reportDataEle.Add(new XElement("MenuItemData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Pivot))));
                    reportDataEle.Add(new XElement("MenuItemData",
                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Chart))));
                    reportDataEle.Add(new XElement("MenuItemData",
                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AdvPrint))));

                    // The empty ReportData instance tells the helper which row type to build; Cast
                    // fails if any returned item is another type.
                    filterList = dch.GetReportDataList(SPName.ProductionFENTAZAPacksWiseStockReportListing.ToString(), reportDataEle, TransType.List.ToString(), new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData()).Cast<PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData>().ToList();
                    if (filterList != null)
                    {
                        if (filterList.Count > 0)
                        {
                            // ToList forces the Select to run, so each row's balance is set in
                            // place. For example, 12 received and 5 issued gives 7.
                            filterList.Select(x =>
                            {
                                x.BalanceNoofPacks = x.ReceivedNoofPacks - x.IssuedNoofPacks;
                                return x;
                            }).ToList();
                            // Rows whose balance is exactly zero are dropped, for example 4
                            // received and 4 issued. Negative balances stay, for example 3
                            // received and 5 issued gives -2.
                            filterList = filterList.Where(x => x.BalanceNoofPacks != 0).ToList();
                        }
                        if (FormulaEle != null)
                        {
                            // Formula columns are evaluated per row in place after the balance is
                            // set, so a formula can use BalanceNoofPacks.
                            filterList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        classList = filterList;

                        // Setting ItemsSource to null first makes the grid drop its previous rows
                        // before the new list is bound.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // A null result resets the date to now and rebuilds the branch combo, so
                        // the user's branch ticks are lost.
                        ClearReport();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select Branch.");
                }
            }
        }

        /// <summary>
        /// Built-in layout of 17 columns. Received, Issued and Balance NOP are Qty columns with
        /// totals and group sums, and several descriptive columns start hidden. The string is
        /// parsed again on each call, so every caller gets its own element tree rooted at
        /// ReportConfigurationData.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlVal = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='FinishedProduct' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='4' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='ProductCode' ColumnName='Code' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='ProductDescription' ColumnName='Description' Caption='' DataType='Text' Width='120' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Pattern' ColumnName='Pattern' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='ReceivedNoofPacks' ColumnName='Received NOP' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='15' Binding='IssuedNoofPacks' ColumnName='Issued NOP' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='16' Binding='BalanceNoofPacks' ColumnName='Balance NOP' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xmlVal);
        }

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in tabular mode, passing empty report-data instances only as the row
        /// shape.
        /// </summary>
        public void PrintDesign()
        {
            var helper = new NewPrintDesignHelper(_menuItemId, PrintMode.Tabular.ToString());
            helper.PrintDesignProcess(new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData(), new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData(), new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData(), PrintMode.Tabular.ToString());
        }

        /// <summary>
        /// Gets the built-in layout as the default and the saved StandardColumns element, which may
        /// be null, along with the formula element and the summary panel.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(),
                FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the grid's current rows with the summary header built from spOptions and the
        /// view model's summary data.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against this menu item, with the built-in layout as
        /// reference; returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var configHelp = new RalbeFen.Helpers.ConfigHelperForTrans();
            configHelp.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets the date to now, which leaves a date in place so a later View is not silently
        /// skipped.
        /// </summary>
        public void ClearReport()
        {
            dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model is created so the summary panel and branch lists start empty; spOptions
        /// is rebound because it still points at the old summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clearing the text and ItemsSource before repopulating makes the combo show freshly
            // built entries with no ticks carried over.
            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            // classList is the same list instance as filterList after a View, so this empties
            // both.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Called when a View returns no rows, so the grid shows no bound source at all rather
            // than an empty list.
            dynamicReport.dgReport.ItemsSource = null; //for clear the Grid after Onclick event
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot always uses the built-in layout merged with the required columns, not the
            // saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())
                , dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as the pivot; the empty report-data instance gives the row type
            // for charting.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                    dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.ProductionFENTAZAPacksWiseStockLedgerReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, no formula element is passed, only the built-in layout and the
            // saved StandardColumns element.
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport,
                this.GetColumnXElementList(), this.configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
#pragma warning restore 1591
