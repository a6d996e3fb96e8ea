/*
 * Shows a product-wise production stock ledger in a DevExpress grid and implements the report
 * interface for print, export, email, pivot and chart. The constructor builds grid columns from
 * the saved layout, or from the built-in default XML when none is saved, and then wires the grid
 * events. The View button checks the dates and the product and calls a stored procedure. It parses
 * the returned XML into rows, applies any saved conditions, grouping and formulas, recomputes
 * balances and binds the rows. The fields balance and totalsum are shared by the View path, the
 * filter handler and the custom summary handler, which together decide the single total shown.
 * Changing the product clears the grid, so the user must press View again.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Generic;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

using PrivoLia.ProductionModels;

using RalbeFen.Helpers;
using ValdaVio;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;

#endregion

namespace RalbeFen
{
    #region "Comments"

    //Page Name                  : ProductionStockLedgerReportUC.xaml 
    //Description                : This Page is used to view and print the details of Production Stock Ledger Report.

    #endregion

    public partial class ProductionStockLedgerReportUC : UserControl, TalleTor.Rules.IReport
    {
        #region Declarations

        /// <summary>
        /// Menu item this report was opened for; its MenuItemId keys the saved layout, print
        /// design, print and email calls.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        ConfigurationHelper ch;
        TrailVersionHelper tvh;
        DataConnHelper dch;

        /// <summary>
        /// Saved StandardColumns element; it stays null when no saved layout exists, so printing
        /// also receives the default XML beside it.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Saved FormulaColumn element, set only when it has children; while it is null, View skips
        /// the formula step.
        /// </summary>
        XElement FormulaEle = null;

        /// <summary>
        /// Group-by keys and values and filter conditions come from the saved layout; they start
        /// empty, so View skips grouping and filtering unless ApplyingConfiguration filled them.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();

        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        MSGHelper msh = new MSGHelper();

        #endregion

        #region Constructor

        public ProductionStockLedgerReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();

            // The view model must exist before the next two lines, which bind the options panel
            // and the product list to it.
            _viewModel = new PendingStockLedgerReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;

            comboProduct.ItemsSource = _viewModel.ProductsList;

            // This must be filled before ApplyingConfiguration, which merges it into every column
            // set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            comboProduct.SelectionChanged += new SelectionChangedEventHandler(comboProduct_SelectionChanged);

            // AddingCustomSummary returns a column name, stored in column; View and the filter
            // handler read that column's cell on the last row to get the closing value.
            XElement confElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (confElement != null && confElement.HasElements)
            {
                column = ch.AddingCustomSummary(confElement, dynamicReport.dgReport);
            }
            else
            {
                column = ch.AddingCustomSummary(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // CustomSummary supplies the total from balance or totalsum, and FilterChanged
            // recomputes totalsum whenever the grid filter changes.
            dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);
            dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);
            this.Loaded += new RoutedEventHandler(ProductionStockLedgerReportUC_Loaded);

            dynamicReport.Tag = _fmData;
        }
        

        #endregion

        #region Private Variables

        private List<ProductionStockLedgerReportData> classList = new List<ProductionStockLedgerReportData>();
        private PendingStockLedgerReportViewModel _viewModel;

        private List<XElement> userRequiredColumnsList = new List<XElement>();
        Dictionary<string, string> filterDict = new Dictionary<string, string>();

        /// <summary>
        /// Closing value from the last row bound by View; the custom summary shows it while
        /// totalsum is zero.
        /// </summary>
        decimal balance = new decimal();
        /// <summary>
        /// Closing value over the rows left visible by a grid filter; when nonzero it takes
        /// precedence over balance.
        /// </summary>
        decimal totalsum = new decimal();
        string column;

        /// <summary>
        /// Zeroing balance first means a filtered closing value of 0 shows as 0, not the pre-filter
        /// figure. Example: View binds rows ending at 25, so balance is 25; a filter leaves rows
        /// ending at 10, so totalsum is 10 and the summary shows 10.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            balance = 0;
            totalsum = GetFilterList(dynamicReport.dgReport, classList, column);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Zero totalsum means no filter result is in effect, so the value from View is shown.
            if (totalsum == 0)
            {
                e.TotalValue = balance;
            }
            else
            {
                e.TotalValue = totalsum;
            }
        }

        #endregion

        #region Main Grid Related Events

        private void ProductionStockLedgerReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Private Methods

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rows and totals from the previous product are dropped so the grid never shows a
            // ledger for a product other than the one selected.
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<ProductionStockLedgerReportData>();
            totalsum = 0;
            balance = 0;
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only the field initializers run here: no InitializeComponent call, and the helpers, view
        /// model and menu item data stay unassigned.
        /// </summary>
        public ProductionStockLedgerReportUC()
        {

        }

        #region Normal Grid Events

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region "ConfigurationData"

        public XElement GetColumnXElementList()
        {
            // Default layout used when no saved layout exists: one StandardColumns element holding
            // 18 Column elements, RNo 0 to 17. Received and issued quantity and value have group
            // and total sums on, while Balance Qty has Total='1' with its sum flags off. TypeId
            // values come from the MstTypeId enum.
            string strOriginalXML =

            "<ReportConfigurationData>" +

            //StandardColumns - Start   
            " <StandardColumns>" +
" <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
" <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='4' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "' />" +
" <Column RNo='5' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Godown).ToString() + "' />" +
" <Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +
" <Column RNo='9' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' />" +
" <Column RNo='10' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='11' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='12' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

 " <Column RNo='13' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
 " <Column RNo='14' Binding='ReceivedValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
 " <Column RNo='15' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
 " <Column RNo='16' Binding='IssuedValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  />" +

 " <Column RNo='17' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' />" +

            "</StandardColumns>" +
            //StandardColumns - End       

            "</ReportConfigurationData> ";

            // Each call parses a new tree, so callers get independent elements; they use
            // Elements().Elements() to go from the root through StandardColumns to the Column
            // elements.
            return XElement.Parse(strOriginalXML);
        }

        #endregion

        private void ApplyingConfiguration()
        {
            // The saved layout is matched by child element name, so the order of children in it
            // does not matter.
            XElement confElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (confElement != null && confElement.HasElements)
            {
                foreach (XElement xele in confElement.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Each branch re-reads the first child with that name from confElement
                        // instead of using xele.
                        XElement StandardColumns = confElement.Element("StandardColumns");
                        configColumnsListXEle = StandardColumns;

                        if (StandardColumns != null && StandardColumns.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before the
                            // grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumns.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element that is present but empty falls back to
                            // the default column list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumn = confElement.Element("FormulaColumn");

                        if (FormulaColumn != null && FormulaColumn.HasElements)
                        {
                            FormulaEle = FormulaColumn;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement xelement in xele.Elements())
                        {
                            if (xelement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xelement);
                            }
                            else if (xelement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xelement);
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
                // With no saved layout, only the default columns are added, and the group-by
                // lists, conditions and formula element stay at their initial values.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout with the default XML as its base; the method returns
            // true whatever the helper does.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public int ReportID
        {
            get;
            set;
        }

        #region IReport Members

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper designHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.S.ToString());
            // Blank data instances are passed for the three data arguments, since no report data
            // is needed to design the layout.
            designHelper.PrintDesignProcess(new ProductionStockLedgerReportData(), new ProductionStockLedgerReportData(), new ProductionStockLedgerReportData(), PrintMode.S.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        private bool PrintMechanism()
        {
            bool IsPrinted = false;

            NewPrintHelper nph = new NewPrintHelper(_menuItemId);

            // Printing needs rows from a successful View; otherwise only a message is shown and
            // false is returned.
            if (classList != null && classList.Count > 0)
            {
                // Visible print columns come from the saved columns, with the default XML also
                // supplied.
                List<ReportColumnsData> PrintReportcolumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                IsPrinted = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, PrintReportcolumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Body.");
            }

            return IsPrinted;
        }

        public void RefreshReport()
        {

        }

        public string ExportReport()
        {
            // Without rows from View, a message is shown and an empty string is returned.
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "No Data Found to Export.");
                return string.Empty;
            }
        }

        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {
                // When there are no rows, nothing is sent and the method still returns true.
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }

            return true;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            btnViewClick();
        }

        private void btnViewClick()
        {
            // Resetting totalsum makes the custom summary show the new balance instead of a total
            // from an earlier filter.
            totalsum = 0;

            // Both date strings and a product with a positive Id are required; each missing piece
            // gets its own message below.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                if (_viewModel._summaryData.Product != null && (_viewModel._summaryData.Product.Id) > 0)
                {
                    XElement requiredDataXEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                    string resultFromDB = string.Empty;

                    // The filter XML holds the product Id and both dates; an empty result clears
                    // the whole report, dates included.
                    resultFromDB = dch.GetResultFromDataBase(SPName.ProductionMstGetProductWiseStockLedgerReport.ToString(), requiredDataXEle, TransType.S.ToString());

                    if (!(string.IsNullOrEmpty(resultFromDB)))
                    {
                        XElement xeleResult = XElement.Parse(resultFromDB);

                        List<ProductionStockLedgerReportData> orderPendingReportList = new List<ProductionStockLedgerReportData>();

                        orderPendingReportList = _viewModel.GetReportDataList(xeleResult,FormulaEle);

                        // Conditions filter the rows before grouping, so grouping works only on
                        // rows that passed them.
                        if (conditionsList.Count > 0)
                        {
                            orderPendingReportList = gbh.GetConditionsDataList(orderPendingReportList, conditionsList).Cast<ProductionStockLedgerReportData>().ToList();
                        }

                        // Grouping runs only when there are group values; an empty keys list is
                        // still passed on.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            orderPendingReportList = gbh.GroupingTheGivenListByUsingKeysAndValues(orderPendingReportList, keysList, valuesList, new ProductionStockLedgerReportData()).Cast<ProductionStockLedgerReportData>().ToList();
                        }

                        if (FormulaEle != null)
                        {
                            // ToList is what forces the lazy Select to run, so GetFormulaXeleData
                            // is called once for each row.
                            List<ProductionStockLedgerReportData> testClassList = orderPendingReportList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        classList = orderPendingReportList;

                        // Balances are recomputed on the final filtered and grouped rows, in list
                        // order.
                        classList = _viewModel.UpdateBalances(orderPendingReportList);

                        // Clearing ItemsSource before reassigning it makes the grid rebind even
                        // when the list reference is reused.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        int cnt = classList.Count;

                        if (column != null && !string.IsNullOrEmpty(column) && cnt > 0)
                        {
                            // Reads the displayed text of the summary column on the last row.
                            // Example: with 3 rows whose last shows "25", balance becomes 25; the
                            // text must convert to a decimal.
                            balance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(cnt - 1, column));
                        }

                        dynamicReport.dgReport.UpdateTotalSummary();

                        // The summary panel is refreshed from the same rows bound to the grid.
                        _viewModel.UpdateSummaryData(classList, FormulaEle);

                        if (classList.Count == 0)
                        {
                            // An empty result shows one blank row instead of an empty grid;
                            // classList itself stays empty, so print and export still report no
                            // data.
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        ClearReport();
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Product.");
                }
            }
            else
            {
                // The message depends on the date pickers: neither set asks for both; only From
                // set asks for To; otherwise it asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        public void ClearReport()
        {
            // Both dates are reset to today before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model replaces the old summary data, so the options panel is rebound to
            // the new instance.
            _viewModel = new PendingStockLedgerReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;

            comboProduct.SelectedValue = new CommonMstData();

            dynamicReport.dgReport.ItemsSource = null;
            // The grid is bound to the new view model's summary data source, and classList is
            // emptied so print, export and email report no data.
            dynamicReport.dgReport.ItemsSource = _viewModel.summaryDataSource;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // A single default row gives the grid something to show while the result is empty.
            List<ProductionStockLedgerReportData> repList = new List<ProductionStockLedgerReportData>();
            repList.Add(new ProductionStockLedgerReportData());

            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = repList;
        }

        #endregion

        #region ComboRelatedEvents

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only the product master type is offered, so typing in the combo searches products
            // alone.
            List<int> MstTypeIdsList = new List<int>();
            MstTypeIdsList.Add(Convert.ToInt32(MstTypeId.Product));

            ch.comboCommonMstPreviewTextInput(MstTypeIdsList, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Products);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> MstTypeIdsList = new List<int>();
            MstTypeIdsList.Add(Convert.ToInt32(MstTypeId.Product));

            ch.ComboMastersPreviewKeyDown(MstTypeIdsList, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Products, 0);
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot gets the merged default columns and the current grid, so it works on the rows
            // already shown.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same merged columns as pivot, plus a blank row instance describing
            // the data type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionStockLedgerReportData());
        }
        #endregion

        /// <summary>
        /// The passed list is replaced at once, so the rows come only from the grid's visible rows
        /// in display order. The local balance shadows the field, so the field is left alone here.
        /// </summary>
        public decimal GetFilterList(DevExpGridControl dgReport, List<ProductionStockLedgerReportData> list, string column)
        {
            list = new List<ProductionStockLedgerReportData>();
            for (int lstIndex = 0; lstIndex < dgReport.VisibleRowCount; lstIndex++)
            {
                list.Add(dgReport.GetRow(lstIndex) as ProductionStockLedgerReportData);
            }
            // Balances are recomputed over only the visible rows; the return value is not used.
            _viewModel.UpdateBalances(list);
            int listcount = list.Count;

            decimal balance = 0;
            if (listcount > 0)
            {
                // Closing value is the display text of the last visible position in the summary
                // column; with no visible rows it is 0.
                balance = Convert.ToDecimal(dgReport.GetCellDisplayText(listcount - 1, column));
            }
            else
            {
                balance = 0;
            }

            return balance;
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets both the default XML and the saved columns, which may be null
            // when no layout has been saved.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
