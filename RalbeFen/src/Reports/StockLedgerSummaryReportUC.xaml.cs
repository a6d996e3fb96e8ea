/*
 * Shows a stock ledger summary for one inventory product across a date range and one or more
 * branches, inside a report grid. The constructor builds the grid columns from the saved layout,
 * or from the built-in default layout, and then wires up the branch, product and summary handlers.
 * When the user clicks View, the code checks the inputs and sends a filter XML to a stored
 * procedure. It turns the XML reply into StockLedgerData rows, then filters them by conditions,
 * groups them, applies formulas and updates balances before binding them. The grid's custom total
 * shows the last row's balance, or a value worked out again when the grid filter changes. The
 * print, export, email, pivot and chart members pass the same layout, formula and summary data to
 * the configuration helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using Newtonsoft.Json.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for StockLedgerSummaryReportUC.xaml
    /// </summary>
    public partial class StockLedgerSummaryReportUC : UserControl, IReport
    {

        /// <summary>
        /// Menu entry this report was opened from; it supplies the menu id and name and is stored
        /// on dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;

        /// <summary>
        /// Holds copies of configured columns that carry ColumnColor or RowColor children; replaced
        /// in ApplyingConfiguration and passed on to the row and cell style helper.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");


        /// <summary>
        /// Interface Members
        /// </summary>
        #region Interface Members
        int _menuItemId;

        /// <summary>
        /// Helper instance used for layout, summary, focus, print, export, pivot, chart and product
        /// combo handling throughout the control.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh;

        /// <summary>
        /// The saved StandardColumns element, or null when the saved configuration has none; the
        /// print paths use it to decide which columns are visible.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element; stays null unless the configuration has one with children,
        /// and each later step that applies formulas is skipped while it is null.
        /// </summary>
        private XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values read from the saved GroupByData; rows are only regrouped when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();

        /// <summary>
        /// Saved row conditions; an empty list leaves the fetched rows unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();

        Dictionary<string, string> filterDict = new Dictionary<string, string>();


        #endregion



        public int ReportID { get; set; }

        /// <summary>
        /// Local Members
        /// </summary>
        #region Local Members
        StockLedgerViewModel _viewModel = new StockLedgerViewModel();

        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each View, emptied on product change
        /// or clear, and passed in when filtered totals are computed again.
        /// </summary>
        private List<StockLedgerData> classList = new List<StockLedgerData>();

        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Balance column text of the last bound row after View, parsed as a decimal; it is shown
        /// as the custom total while totalsum is zero.
        /// </summary>
        decimal balance;

        /// <summary>
        /// Custom total worked out from the filtered rows; it is reset to zero on View, so balance
        /// is shown until a filter changes.
        /// </summary>
        decimal totalsum;

        /// <summary>
        /// Name of the column that gets the custom summary, as returned when the summary is
        /// attached to the grid.
        /// </summary>
        string column;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        #region Constructor/s

        public StockLedgerSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            spOptions.DataContext = _viewModel._summaryData;

            comboProduct.ItemsSource = _viewModel.ProductsListOnlyInventory;


            // Must be loaded before ApplyingConfiguration, which merges these user-required
            // columns into whichever layout it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Creates the grid columns and fills colorsColumnXEle, FormulaEle and the group-by and
            // condition lists from the saved configuration.
            ApplyingConfiguration();

            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();

            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();

            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            comboProduct.SelectionChanged += comboProduct_SelectionChanged;

            // Runs after the columns exist, so the custom summary can attach to one of them; the
            // column name it returns is used by View and by the filter handler.
            column = ch.AddingCustomSummary(GetColumnXElementList(), dynamicReport.dgReport);

            dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);

            dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);

            Loaded += StockLedgerSummaryReportUC_Loaded;

            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration has replaced colorsColumnXEle, so Tag points to
            // the populated color element and not to the empty one made at field setup.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Chooses the grid total: for example, right after View totalsum is 0 and the last row's
        /// balance is 25, so 25 is shown; after a filter yields 12, 12 is shown instead.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if (totalsum == 0)
            {
                e.TotalValue = balance;
            }
            else
            {
                e.TotalValue = totalsum;
            }
        }

        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // Balance is zeroed first, so if the filtered total comes back 0 the summary shows 0
            // and not the stale last-row balance.
            balance = 0;
            totalsum = _viewModel.GetFilterList(dynamicReport.dgReport, classList, column);

            dynamicReport.dgReport.UpdateTotalSummary();
        }

        private void StockLedgerSummaryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unbinds the grid and drops the old rows when another product is picked, so results
            // for the previous product are not shown or printed under the new one.
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<StockLedgerData>();
        }

        /// <summary>
        /// Parameterless form only loads the XAML; _fmData, the branch list and the grid event
        /// wiring stay unset, so members that read _fmData rely on the other constructor.
        /// </summary>
        public StockLedgerSummaryReportUC()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// Events
        /// </summary>
        #region Events

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew ch = null;
            // On Return, if the shared grid flags that Enter was handled, the flag is cleared
            // first so focus goes back to the report text box only once per flagged press.
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        ch = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }

                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();

                }
            }
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1: the row at list index 0 is labelled "1", index 4 is
            // labelled "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion






        #region IReport Methods

        /// <summary>
        /// Builds the default column layout as a fresh tree on each call: the
        /// ReportConfigurationData root, then StandardColumns, then Column elements, which is why
        /// callers use Elements().Elements() to reach the columns.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string xeleStr = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Common_type1105).ToString() + "' /><Column RNo='7' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Common_type1101).ToString() + "' /><Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Common_type1147).ToString() + "'/><Column RNo='11' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Common_type1145).ToString() + "' /><Column RNo='12' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='13' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='18' Binding='ReceivedValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='IssuedValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' /> </StandardColumns></ReportConfigurationData>  ";



            // Some columns get a TypeId built from MstTypeId enum values converted to integers;
            // the rest of the markup is fixed.
            return XElement.Parse(xeleStr);
        }

        /// <summary>
        /// Reads the saved report configuration and dispatches on each top-level child by name; any
        /// child whose name matches none of the four checks is ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a new, empty color container on each call, so color columns from an earlier
            // configuration are not carried over.
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (XElement xe in xele.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Takes the first StandardColumns child by name and not the loop variable,
                        // so a second element of that name would process the first one again.
                        XElement standardColumnsEle = xele.Element("StandardColumns");

                        configColumnsListXEle = standardColumnsEle;

                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            // The saved columns, merged with the user-required ones, become the
                            // grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));


                            foreach (var item in standardColumnsEle.Elements())
                            {

                                // Only columns with a color child are kept; Add copies an element
                                // that already has a parent, so the saved configuration tree
                                // itself is left unchanged.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in default columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        // FormulaEle is set only when the element has children, so an empty
                        // FormulaColumn element leaves formulas switched off.
                        XElement formulaEle = xele.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues may appear in either order; each replaces
                        // its list.
                        foreach (XElement item in xe.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);

                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        // Overwrites the condition list; it is applied to fetched rows in
                        // btnViewClick.
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                // With no saved configuration, or an empty one, the grid uses the default layout
                // plus the user-required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            // Saves the current grid layout against the default columns; the method reports true
            // whatever the helper does.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        /// <summary>
        /// Always reports 1 to the hosting report shell.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        #region Unused Methods

        /// <summary>
        /// Does nothing and reports success; loading data is done by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        #endregion

        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            // Passes three empty StockLedgerData instances as the sample objects for the print
            // designer.
            ph.PrintDesignProcess(new StockLedgerData(), new StockLedgerData(), new StockLedgerData(), PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // Prints using the saved layout, the formulas, the header summary data and the options
            // panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #region Unused Methods
        /// <summary>
        /// Left empty, so a refresh request from the host changes nothing.
        /// </summary>
        public void RefreshReport()
        {

        }

        bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            // Prints only when rows are bound; otherwise it asks the user to select body data and
            // returns false.
            if (classList != null && classList.Count > 0)
            {
                var visibleColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                result = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleColumns, spOptions);
            }
            else
                msh.MessageBox(MessageType.Information_Single_Selection, "Please Select Body.");

            return result;
        }

        #endregion



        public string ExportReport()
        {
            // Exports the grid with the header summary values; the string returned comes from the
            // helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// The xele argument is not used; the email content comes from the grid and summary data.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion


        #region Buttons Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Applies row and cell color styles from the color columns before loading data.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            btnViewClick();
        }


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {

            // Pivot and chart work on the default layout merged with user-required columns, not on
            // the saved layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockLedgerData());
        }

        #endregion


        #region Methods

        private void btnViewClick()
        {

            // Checks run in order: dates, then the branch list exists, then at least one branch is
            // selected, then the product has a positive Id; the first failed check shows its
            // message and nothing is fetched.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                if (_viewModel.ComboCheckBoxBranchList != null)
                {
                    // Branches ticked in the combo; the Id of each one becomes a BranchId option
                    // when the first entry is not ticked.
                    var selectedBranchesList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                    if (selectedBranchesList != null && selectedBranchesList.Count > 0)
                    {
                        if (_viewModel._summaryData.Product != null && _viewModel._summaryData.Product.Id > 0)
                        {


                            XElement xele = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                            // When the first combo entry is ticked, every branch from BranchList
                            // is sent, whatever else is ticked; otherwise only the ticked entries
                            // are sent.
                            if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                            {
                                foreach (CommonMstData branchMstData in _viewModel.BranchList)
                                {
                                    xele.Add(new XElement("OptionsData",
                                                      new XAttribute("BranchId", branchMstData.Id)
                                                      ));
                                }
                            }
                            else
                            {
                                foreach (ReportSelectionCommonMstData branchMstData in selectedBranchesList)
                                {
                                    xele.Add(new XElement("OptionsData",
                                                      new XAttribute("BranchId", branchMstData.Id)
                                                      ));
                                }
                            }

                            // Runs the stored procedure with the product, date and branch filter
                            // XML; a null or empty reply clears the whole report.
                            string resultStr = dch.GetResultFromDataBase(SPName.RPT_USP_GetStockLedgerDataForReport.ToString(), xele, TransType.MasterDefaultValues.ToString());

                            if (!string.IsNullOrEmpty(resultStr))
                            {
                                XElement finalXele = XElement.Parse(resultStr);


                                // Turns the XML reply into StockLedgerData rows, with the formula
                                // element passed along.
                                var summaryReportDataList = _viewModel.GetReportDataList(finalXele, FormulaEle);



                                // Rows are narrowed by the saved conditions before grouping, so
                                // grouping only sees rows that passed.
                                if (conditionsList.Count > 0)
                                {
                                    var convertedList = gbh.GetConditionsDataList(summaryReportDataList, conditionsList);
                                    summaryReportDataList = null;
                                    summaryReportDataList = convertedList.Cast<StockLedgerData>().ToList();
                                }

                                // Grouping needs at least one value column; with keys but no
                                // values the rows stay ungrouped.
                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    summaryReportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(summaryReportDataList, keysList, valuesList, new StockLedgerData()).Cast<StockLedgerData>().ToList();
                                }

                                if (FormulaEle != null)
                                {
                                    // ToList forces the lambda to run, so formulas are applied in
                                    // place to each row; the returned list is thrown away.
                                    summaryReportDataList.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaEle);
                                        return x;
                                    }).ToList();
                                }

                                // Balances are updated after filtering, grouping and formulas, so
                                // they follow the final row order and content.
                                classList = _viewModel.UpdateBalances(summaryReportDataList);




                                // Clearing ItemsSource before assigning the new list makes the
                                // grid rebind even when the list is the same instance.
                                dynamicReport.dgReport.ItemsSource = null;
                                dynamicReport.dgReport.ItemsSource = classList;

                                int count = classList.Count;

                                // Zeroing totalsum makes the custom summary show the last-row
                                // balance until a grid filter changes.
                                totalsum = 0;

                                if (column != null && !string.IsNullOrEmpty(column) && count > 0)
                                {
                                    // Reads the summary column's display text from the last row,
                                    // so the text must parse as a decimal; with no rows or no
                                    // summary column, balance is not changed here.
                                    balance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(count - 1, column));
                                }

                                dynamicReport.dgReport.UpdateTotalSummary();

                                // An empty result leaves the grid unbound.
                                if (classList.Count == 0)
                                {
                                    ClearandAddNewRowForReportDataGrid();
                                }
                            }
                            else
                            {
                                ClearReportData();
                            }
                        }
                        else
                            msh.MessageBox(MessageType.Information_Single_Selection, "Please Select Product.");
                    }
                    else
                        msh.MessageBox(MessageType.Information_Single_Selection, "Please Select Branch.");

                }
                else
                    msh.MessageBox(MessageType.Information_Single_Selection, "Please Select Branch.");
            }
            else
            {
                // Date messages are chosen from the date pickers: neither set asks for both, only
                // From set asks for To Date, and otherwise it asks for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information_Single_Selection, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information_Single_Selection, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information_Single_Selection, "Please Select From Date.");
                }
            }
        }

        private void ClearReportData()
        {
            // A new view model resets every option, so the options panel is bound to it again.
            _viewModel = new StockLedgerViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            // Sets a new PartyMstData as the product combo's selected value.
            comboProduct.SelectedValue = new PartyMstData();
            dynamicReport.dgReport.ItemsSource = null;

            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Runs after the grid is unbound, so the grid does not show a list that is being
            // emptied.
            classList.Clear();

        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; no placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion



        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text searches the inventory-only product list; both type ids are passed to the
            // helper as extra items.
            List<int> extraItems = new List<int>();
            extraItems.Add(Convert.ToInt32(MstTypeId.Masters_type1119));
            extraItems.Add(Convert.ToInt32(MstTypeId.Masters_type1940));

            ch.PartyComboBoxPreviewTextInputNewForAuto(extraItems, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory, MasterType.ProductsOnlyInventory);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> extraItems = new List<int>();
            extraItems.Add(Convert.ToInt32(MstTypeId.Masters_type1119));
            extraItems.Add(Convert.ToInt32(MstTypeId.Masters_type1940));

            // Key handling uses the same extra items and product list as text input, with 0 as the
            // last argument.
            ch.ComboMastersPreviewKeyDownForAuto(extraItems, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory, MasterType.ProductsOnlyInventory, 0);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
