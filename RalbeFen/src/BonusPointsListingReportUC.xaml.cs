/*
 * Runs a bonus points listing report in a WPF user control. The constructor reads the saved report
 * configuration once and sets up the grid columns, the cell colours, the formula column, the
 * group-by keys and values, and the row conditions. If no configuration is saved, it uses a
 * built-in default column layout. Clicking View requires both dates, fetches rows through a stored
 * procedure, then applies the formula, the conditions and the grouping in that order before
 * binding the grid. The IReport members and the pivot and chart buttons pass the default column
 * XML, and the state captured during configuration, to ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using Extensions = System.Xml.Linq.Extensions;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Code behind file for the <see cref="BonusPointsListingReportUC"/> user control.
    /// </summary>
    public partial class BonusPointsListingReportUC : UserControl, IReport
    {
        #region Class Level Data Members

        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu id, the report name used in
        /// exports, and the key used to look up saved configuration.
        /// </summary>
        private FusilMenuItemData _fmData;

        private int _menuItemId;

        /// <summary>
        /// Its summary data is the DataContext of the options panel and holds the date strings
        /// checked on View; ClearReportData replaces the whole object rather than clearing it.
        /// </summary>
        private LoyalityPointsReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        private List<LoyalityPointsReportData> classList;

        ConfigurationHelper ch;

        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn; while null, the
        /// formula step is skipped and null is passed to the print, export, pivot and chart
        /// helpers.
        /// </summary>
        private XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when the values list
        /// is non-empty.
        /// </summary>
        private List<string> keysList;

        private List<string> valuesList;

        /// <summary>
        /// Row filters from the configuration; empty unless a Conditions element is saved.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// The saved StandardColumns element, which may be empty; it stays null when there is no
        /// saved configuration, and it is passed to both print paths.
        /// </summary>
        private XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        /// <summary>
        /// For colors.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// For User Required Columns list.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        private DataConnHelper dch;

        MSGHelper msh;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="BonusPointsListingReportUC"/> class.
        /// </summary>
        public BonusPointsListingReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new LoyalityPointsReportViewModel();
            classList = new List<LoyalityPointsReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration, because every column setup there merges these
            // user-required columns with the saved or default ones.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // ApplyingConfiguration replaces colorsColumnXEle, so the Tag set below holds the new
            // "Columns" element, not the initial "ColumnsData" one.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid's transaction id uses the loyalty points listing member, while the data
            // request on View uses the bonus points listing member.
            dynamicReport.dgReport.TransactionId = MenuItemId.LoyalityPointsListingReport;
            this.Loaded += new System.Windows.RoutedEventHandler(BonusPointsListingReportUC_Loaded);
            dynamicReport.Tag = _fmData;
            // Publishes the colour columns on the control's Tag.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="BonusPointsListingReportUC"/> class.
        /// </summary>
        public BonusPointsListingReportUC()
        {
        }
        #endregion

        #region Events

        private void BonusPointsListingReportUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// For Applying Configuration.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // A null or childless result falls through to the default column layout in the else
            // branch.
            var xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Collects only the saved standard columns that carry a ColumnColor child;
            // btnView_Click later applies them as cell styles.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                // Children are matched by name, and unrecognised names are ignored; because each
                // branch looks its element up again with Element(name), a duplicate section name
                // makes the first such element be processed twice.
                foreach (XElement item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var standardColumnsXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The grid columns come from the saved columns merged with the
                            // user-required ones, so a saved layout fully replaces the defaults.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                            foreach (var sItem in standardColumnsXEle.Elements())
                            {
                                if (sItem.Element("ColumnColor") != null && sItem.HasElements)
                                {
                                    // In LINQ to XML, adding an element that already has a parent
                                    // adds a copy, so the configuration tree itself is left
                                    // unchanged.
                                    colorsColumnXEle.Add(sItem);
                                }
                            }
                        }
                        else
                        {
                            // A present but empty StandardColumns falls back to the defaults: the
                            // root's first Elements() gives StandardColumns, and
                            // Extensions.Elements over that gives the ten Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, Extensions.Elements(GetColumnXElementList().Elements()).ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var fcXEle = xele.Element("FormulaColumn");
                        if (fcXEle != null && fcXEle.HasElements)
                        {
                            FormulaEle = fcXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other children of
                        // GroupByData are ignored.
                        foreach (var gItem in item.Elements())
                        {
                            if (gItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gItem);
                            }
                            else if (gItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gItem);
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
                // With no configuration, the grid gets the ten default columns, and FormulaEle,
                // configColumnsListXEle and the group-by data keep their initial values.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, Extensions.Elements(GetColumnXElementList().Elements()).ToList()));
            }
        }

        /// <summary>
        /// For Default Columns list.
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // The XML is parsed on every call, so each caller gets its own tree. Bill Value and
            // Bonus Points are the only columns with Total, GroupSum and TotalSum set to 1, and
            // only the Customer column carries a TypeId taken from MstTypeId.Customer.
            string xmlString = "<ReportConfigurationData> " +
               "<StandardColumns>" +
               "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
               "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
               "<Column RNo='2' Binding='GroupVNo' ColumnName='Group VNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
               "<Column RNo='3' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
               "<Column RNo='4' Binding='LCardNo' ColumnName='Card No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
               "<Column RNo='5' Binding='Party' ColumnName='Customer' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() + "' />" +
               "<Column RNo='6' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
               "<Column RNo='7' Binding='ForSale' ColumnName='For Sale Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />" +
                 "<Column RNo='8' Binding='NoofPointsForSale' ColumnName='No of Points For Sale' Caption='' DataType='Text' Width='180' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                 "<Column RNo='9' Binding='BonusPoints' ColumnName='Bonus Points' Caption='' DataType='Text' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
               "</StandardColumns>" +
               "</ReportConfigurationData>  ";
            var xEle = XElement.Parse(xmlString);
            return xEle;
        }
        #endregion

        #region Control Events

        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cell styles are applied before the data is loaded, so the rows bound next pick up
            // the configured colours.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// To Get Report Values to bind Grid when we click on view button.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty before the database is queried; otherwise the
            // pickers decide which prompt is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds a request of the form ReportData/Options with MenuItemId, FromDate and
                // ToDate attributes, the dates being the yyyyMMdd strings from the summary data.
                var xEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BonusPointsListingReport)), new XAttribute("FromDate",
                   _viewModel._summaryData.FromDateAsyyyyMMdd),
                   new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                // The empty LoyalityPointsReportData instance tells the helper which row type to
                // build, and the cast then types the result list.
                var list = dch.GetReportDataList(SPName.USP_GeteLoyalityPointsReports.ToString(), xEle, TransType.BonusPointsListingReport.ToString(), new LoyalityPointsReportData()).Cast<LoyalityPointsReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the Select to run, so the formula is written into every
                        // row in place; the list it returns is discarded.
                        list.Select(x =>
                                {
                                    ch.GetFormulaXeleData(x, FormulaEle);
                                    return x;
                                }).ToList();
                    }
                    // Conditions run before grouping, so grouping sees only the rows that passed
                    // the filters.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<LoyalityPointsReportData>().ToList();
                    }
                    // Grouping requires non-null keys and at least one value; it replaces the list
                    // with grouped rows of the same type.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new LoyalityPointsReportData()).Cast<LoyalityPointsReportData>().ToList();
                    }

                    classList = list;

                    // The old source is cleared before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can leave no rows even though the query returned some;
                    // the grid is then left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // If the query returns nothing, the whole view model is reset, not just the
                    // grid.
                    ClearReportData();
                }
            }
            else
            {
                // The prompts are chosen from the pickers: with only From Date picked, the user
                // sees "Please Select To Date."; with only To Date picked, the final else asks for
                // From Date.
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

        #endregion

        #region IReport Members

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
            // Always returns true and loads nothing; data is loaded only through the View button.
            return true;
        }

        public void PrintDesign()
        {
            var printDesignHelperForNewUI = new NewPrintDesignHelper(_menuItemId, PrintMode.Classic.ToString());
            // Opens the Classic print designer, with empty row instances serving as the data
            // shape.
            printDesignHelperForNewUI.PrintDesignProcess(new LoyalityPointsReportData(), new LoyalityPointsReportData(), new LoyalityPointsReportData(), PrintMode.Classic.ToString());
        }

        public bool PrintReport()
        {
           // Printing uses the default column XML together with the saved StandardColumns element
           // and the options panel.
           return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid, with the summary header and values and the default columns, under
            // the menu item's name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the exported grid, with its header and summary values, by email; the result is
            // whatever the helper returns.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the default columns and reports success
            // without checking the helper's result.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both pickers to the current moment before clearing the bound data.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// For ClearReportData.
        /// </summary>
        private void ClearReportData()
        {
            // Replaces the view model, so the options panel's DataContext must be set again, or it
            // would still show the old summary object.
            _viewModel = new LoyalityPointsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, and then the list that was its source is emptied.
            classList.Clear();
        }

        /// <summary>
        /// For ClearandAddNewRowForReportDataGrid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Leaves the grid with no rows; the columns set up by ApplyingConfiguration stay in
            // place.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Pivot columns come from the defaults merged with the user-required columns,
            // regardless of any saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, Extensions.Elements(GetColumnXElementList().Elements()).ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the same default-based columns as the pivot, and an empty row instance tells
            // the chart helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, Extensions.Elements(GetColumnXElementList().Elements()).ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LoyalityPointsReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing also passes the saved StandardColumns element, which is null when
            // no configuration exists.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
