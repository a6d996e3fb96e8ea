/*
 * Runs a supplier purchases-versus-balances report inside a WPF control. The constructor creates
 * the helpers and then calls ApplyingConfiguration, which reads the saved configuration into
 * shared fields: grid columns, colour rules, formula, group-by keys and values, and conditions. On
 * View, GetReportValuesWhenViewClick builds an XML request from the date options and fetches rows
 * from a stored procedure. It then applies the formula, the conditions and the grouping, in that
 * order, before binding the rows to the grid. The IReport members pass these same fields and the
 * built-in default column layout to ConfigurationHelper and the print and config helpers for
 * pivot, chart, print, export, email and layout saving.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia.ReportsModel;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Windows.Threading;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Dynamic;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SupplierPurchasesVsBalances.xaml
    /// </summary>
    public partial class SupplierPurchasesVsBalances : UserControl, IReport
    {
        #region Constructor
        /// <summary>
        /// Menu item descriptor passed in by the caller; it supplies the menu id and name used for
        /// configuration lookup, printing and export.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private CustomerGroupWiseSalesAgeingReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. View replaces it and ClearReportData empties it.
        /// </summary>
        private List<CustomerGroupWiseSalesAgeingReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Order matters here: ch, gbh, the lists and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, because it reads them and may overwrite keysList, valuesList
        /// and conditionsList.
        /// </summary>
        public SupplierPurchasesVsBalances(LandevelMenuItemData
          fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            this._menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            classList = new List<CustomerGroupWiseSalesAgeingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must run before ApplyingConfiguration, which merges these user-chosen columns with
            // the standard or default columns when it builds the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The date pickers and other option controls bind to this summary object, so its
            // FromDate and ToDate are what View validates and sends.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += SupplierPurchasesVsBalances_Loaded;
            dynamicReport.Tag = this._fmData;
            // Set after ApplyingConfiguration, so Tag holds the "Columns" element that
            // ApplyingConfiguration filled with the colour rows, not the field's initial
            // "ColumnsData" element.
            Tag = colorsColumnXEle;
        }


        /// <summary>
        /// Initialises nothing: there is no InitializeComponent call and no helpers are created, so
        /// any member that uses ch, dch or dynamicReport depends on the other constructor having
        /// been used.
        /// </summary>
        public SupplierPurchasesVsBalances()
        {

        }

        /// <summary>
        /// Focus setup waits for Loaded so that the controls inside spOptions are in the visual
        /// tree.
        /// </summary>
        void SupplierPurchasesVsBalances_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);

        }


        /// <summary>
        /// Reads the saved configuration and handles four child names: StandardColumns,
        /// FormulaColumn, GroupByData and Conditions. Any other child is ignored. Grid columns are
        /// added only in the StandardColumns branch or when there is no configuration at all. A
        /// configuration that has children but no StandardColumns therefore adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData,_fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xeleitem in xele.Elements())
                {    //Standard Coulmns                   
                    if (xeleitem.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stndardColumnsElement = xele.Element("StandardColumns");
                        configColumnsListXEle = stndardColumnsElement;
                        if (stndardColumnsElement != null && stndardColumnsElement.HasElements)
                        {
                            // The grid receives the user-required columns merged with the
                            // configured standard columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stndardColumnsElement.Elements().ToList()));
                            foreach (XElement xrow in stndardColumnsElement.Elements())
                            {
                                // Only rows carrying a ColumnColor or RowColor child are
                                // collected; btnView_Click later uses them for row and cell
                                // styling.
                                if ((xrow.Element("ColumnColor") != null || xrow.Element("RowColor") != null) && xrow.HasElements)
                                {
                                    // The row already has a parent, so LINQ to XML adds a copy and
                                    // the configuration tree is left unchanged.
                                    colorsColumnXEle.Add(xrow);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout
                            // from GetColumnXElementList.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xeleitem.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaElement = xele.Element("FormulaColumn");
                        if (formulaElement != null && formulaElement.HasElements)
                        {
                            // FormulaEle stays null unless a non-empty FormulaColumn exists; View
                            // and the print and export calls check or pass that null.
                            FormulaEle = formulaElement;
                        }
                    }
                    else if (xeleitem.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently, so a configuration
                        // can supply either one and the other list keeps its empty default.
                        foreach (XElement xgroupPart in xeleitem.Elements())
                        {
                            if (xgroupPart.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xgroupPart);
                            }
                            else if (xgroupPart.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xgroupPart);
                            }
                        }
                    }
                    else if (xeleitem.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list created in the constructor; a non-empty result
                        // turns on filtering in GetReportValuesWhenViewClick.
                        conditionsList = gbh.GetConditionsDataList(xeleitem);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #region GetColumnXElementList

        /// <summary>
        /// Builds a fresh default layout on each call, so callers can change the returned tree
        /// without affecting later calls. The root holds StandardColumns, which holds the Column
        /// elements, which is why callers use Elements().Elements() to reach the columns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Eleven columns, RNo 0 to 10. Date, Gross and Disc have IsHidden='1'. Every numeric
            // column has its Total, GroupSum and TotalSum flags set. The Customer column's TypeId
            // comes from MstTypeId.CUST at run time.
            string portionForColumns = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Party' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CUST).ToString() + "' /><Column RNo='2' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='3' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='OpeningBalance' ColumnName='Opening Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='TotalAmount' ColumnName='TotalAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='Payment' ColumnName='Payment' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(portionForColumns);
        }
        #endregion

        #endregion

        #region ViewButton Click EventCode

        /// <summary>
        /// Styles are assigned before the data is loaded, so the colour rules collected during
        /// configuration apply to the rows bound next.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            #region GetReportValuesWhenViewClick
            GetReportValuesWhenViewClick();
            #endregion
        }

        #endregion

        #region PivotButton Button Event
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in default column layout, not the configured
            // StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }
        #endregion

        #region Chart Button Event
        /// <summary>
        /// As with pivot, the chart gets the default layout, plus an empty row instance that tells
        /// the helper the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new CustomerGroupWiseSalesAgeingReportData());
        }

        /// <summary>
        /// Null when the configuration has no StandardColumns; passed as-is to the print methods.
        /// </summary>
        private XElement configColumnsListXEle;
        private XElement FormulaEle;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// This initial value is replaced by a new "Columns" element each time
        /// ApplyingConfiguration runs.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region GetReportValuesWhenViewClick
        /// <summary>
        /// Validates the date range, sends the request, then post-processes the rows. If validation
        /// fails, the warning is chosen from the pickers: both empty asks for both dates, a set
        /// From date asks for To, and otherwise it asks for From.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDate.ToString()) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Request layout: a ReportData root holding one OptionsData and three
                // OptionsPartyData elements, each tagged with a menu item id, followed by the
                // Options element with the yyyyMMdd date range, the supplier type id and the
                // logged-in user id.
                XElement xeleMain = new XElement("ReportData");
                XElement xele = new XElement("Options", new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                      new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                      new XAttribute("TypeId", Convert.ToInt32(MstTypeId.SUPP)),
                      new XAttribute("UserId", LoginUserSession._userId));

                xeleMain.Add(new XElement("OptionsData",
                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ACC_MASTER_CUST))));
                xeleMain.Add(new XElement("OptionsPartyData",
                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PURCHASE_TRANSACTION_PURCHASE_INVOICE_VOUCHER))));
                xeleMain.Add(new XElement("OptionsPartyData",
                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PAYMENTS))));
                xeleMain.Add(new XElement("OptionsPartyData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RECEIPTS))));
                // Options is added last, after the menu-item elements.
                xeleMain.Add(xele);
                // The stored procedure runs in details-report mode; the empty row instance tells
                // the helper which type to build, and each result is cast back to that type.
                List<CustomerGroupWiseSalesAgeingReportData> tempRes = dch.GetReportDataList(SPName.s_get_ReportsPurchaseDetailsWithParty.ToString(),
                   xeleMain,
                   TransType.DetailsReport.ToString(), new CustomerGroupWiseSalesAgeingReportData()).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                if (tempRes != null && tempRes.Count > 0)
                {
                    //Applying Formula calculation
                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect on each row. The ToList call
                        // forces the lambda to run, and without it no formula would be applied.
                        tempRes.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // Applying Condition
                    if (conditionsList.Count > 0)
                    {
                        // Filtering runs after the formula, so conditions can test the computed
                        // formula values.
                        tempRes = gbh.GetConditionsDataList(tempRes, conditionsList).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                    }
                    
                    // Applying Group By
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempRes = gbh.GroupingTheGivenListByUsingKeysAndValues(tempRes, keysList, valuesList, new CustomerGroupWiseSalesAgeingReportData()).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                    }

                    classList = tempRes;
                    // Setting ItemsSource to null first makes the grid drop its old binding before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here when the conditions or grouping removed every
                    // fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows from the stored procedure resets the summary and empties the grid.
                    ClearReportData();
                }
            }
            else
            {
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
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        #region ReportOptions TotalWay
        #region IReport Members
        public int ReportID { get; set; }
        #region ReportOptions
        /// <summary>
        /// Fixed value reported to the report host.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        #endregion

        #region ViewReport
        public bool ViewReport()
        {
            return true;
        }
        #endregion

        #region PrintDesign
        /// <summary>
        /// Empty row instances give the print designer the field layout without any data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            nph.PrintDesignProcess(new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), PrintMode.PrintDesign.ToString());
        }
        #endregion

        #region PrintReport

        /// <summary>
        /// Printing receives both the default layout and the configured columns, together with the
        /// options panel for its header values.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion

        #region ExportReport
        public string ExportReport()
        {
            // Export uses the grid's current rows plus the summary data and the options panel to
            // build the header and summary sections.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        #region EmailReport
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        #region SaveConfigSettings
        /// <summary>
        /// Saves the grid's current layout for this menu item against the default columns and
        /// always reports success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans hpt = new ConfigHelperForTrans();
            hpt.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        #region RefreshReport
        public void RefreshReport()
        {
        }
        #endregion

        #region ClearReport
        /// <summary>
        /// Resets both pickers to today's date before clearing, so a following View runs for a
        /// one-day range.
        /// </summary>
        public void ClearReport()
        {
            #region ClearAndViewTheStartValues
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
            #endregion
        }

        /// <summary>
        /// A new view model resets every summary field. The DataContext must be reassigned because
        /// spOptions is still bound to the old instance.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the shared row list in place.
            classList.Clear();
        }
        #endregion
       #endregion

        #endregion
    }
}
