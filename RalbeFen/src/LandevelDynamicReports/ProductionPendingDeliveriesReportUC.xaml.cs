/*
 * Runs a production pending-deliveries report inside a user control, using XML column
 * configuration and a date-range filter. The constructor loads the user's required columns and
 * then reads saved configuration into fields for columns, formula, grouping keys and values, and
 * conditions. The View button later fetches rows from a stored procedure and runs them through
 * formula, condition and grouping steps in that order. The resulting list is kept in classList,
 * which the print and export methods check before acting. The hard-coded column XML is the
 * fallback whenever the saved configuration has no usable columns.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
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

namespace RalbeFen.LandevelDynamicReports
{
    public partial class ProductionPendingDeliveriesReportUC : UserControl, IReport
    {
        #region Variables
        /// <summary>
        /// Menu entry this report was opened from; it supplies the menu item id, the name used on
        /// export, and the key for loading configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionSalesReportViewModel _viewModel;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        List<ProductionSalesReportData> classList = new List<ProductionSalesReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Formula definition from the saved configuration; stays null when none is set, and the
        /// formula step is then skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from the GroupByData configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList = new List<string>(), valuesList = new List<string>();
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// StandardColumns element from the saved configuration, kept for printing; it stays null
        /// when the configuration holds no StandardColumns element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        MSGHelper msh;
        /// <summary>
        /// Columns the user must see; merged with either the saved or the default columns every
        /// time a column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor                
        /// <summary>
        /// Setup order matters: userRequiredColumnsList must be loaded before
        /// ApplyingConfiguration, because that method merges it into the grid columns.
        /// </summary>
        public ProductionPendingDeliveriesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new ProductionSalesReportViewModel();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel and the grid to the view model's summary objects, so the
            // screen starts empty until View is clicked.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionPendingDeliveriesReport;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.Tag = _fmData;
        }
        #endregion

        /// <summary>
        /// Creates the control without InitializeComponent or configuration, so every field keeps
        /// its initializer value and _fmData and _viewModel stay null.
        /// </summary>
        public ProductionPendingDeliveriesReportUC()
        {
        }

        #region Events
        /// <summary>
        /// Numbers rows from one: the row at index 0 shows "1", the row at index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Walks the children of the saved configuration once and fills the matching fields by
        /// element name; names it does not recognise are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // With no configuration, or an empty one, the default column XML decides the grid
            // columns.
            if (configurationList != null && configurationList.HasElements)
            {
                foreach (XElement ele1 in configurationList.Elements())
                {
                    if (ele1.Name.ToString() == "StandardColumns")
                    {
                        // Looks the element up again by name, so if several StandardColumns
                        // elements exist, the first one is used each time.
                        XElement STColumnsXEle = configurationList.Element("StandardColumns");
                        configColumnsListXEle = STColumnsXEle;
                        if (STColumnsXEle != null && STColumnsXEle.HasElements)
                        {
                            // Saved columns are present, so they are merged with the required
                            // columns; an empty StandardColumns element falls back to the defaults
                            // below.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, STColumnsXEle.Elements().ToList()));
                        }
                        else
                        {
                            // Elements().Elements() goes from the ReportConfigurationData root
                            // through StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele1.Name.ToString() == "FormulaColumn")
                    {
                        XElement FormulaColumnXEle = configurationList.Element("FormulaColumn");
                        // The formula is kept only if it has child elements; otherwise FormulaEle
                        // stays null and no formula runs.
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (ele1.Name.ToString() == "GroupByData")
                    {
                        foreach (XElement ele2 in ele1.Elements())
                        {
                            if (ele2.Name.ToString() == "GroupByKeys")
                            {
                                keysList = gbh.GetKeysList(ele2);
                            }
                            else if (ele2.Name.ToString() == "GroupByValues")
                            {
                                valuesList = gbh.GetValuesList(ele2);
                            }
                        }
                    }
                    else if (ele1.Name.ToString() == "Conditions")
                    {
                        // Conditions are parsed once here and applied to every later fetch of
                        // rows.
                        conditionsList = gbh.GetConditionsDataList(ele1);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches and shapes the report rows when both dates are set, or otherwise tells the user
        /// which date is missing.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The check reads the summary object's formatted date strings, while the filter below
            // reads the date pickers; both must be filled.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML carries the picker dates and the Deliveries pending type as its
                // integer value.
                XElement FilterXele = _viewModel.GetPendingReportFilterXElementForProduction(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr,Convert.ToInt32(PendingType.Deliveries));
                // The stored procedure name and the transaction type are passed as enum names; a
                // ProductionSalesReportData instance tells the helper which row type to build.
                List<ProductionSalesReportData> list = dch.GetReportDataList( SPName.uspfn_GetProductionSalesorOrderReport_Data.ToString(), FilterXele,  TransType.ProductionSalesReport.ToString(),new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                // A null or empty result clears the grid and the summary through ClearReportData.
                if (list != null && list.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run for every row; its result is thrown
                        // away, so only changes the formula call makes to the row objects remain.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run after formulas, so the rows being filtered already carry
                        // their formula results.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<ProductionSalesReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping comes last and replaces the list with the grouped rows, built
                        // as ProductionSalesReportData.
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    }

                    // The final list is shared by the view model and classList, so print and
                    // export work on the same filtered and grouped rows.
                    _viewModel._reportDataSource = list;
                    classList = list;
                    // Clearing ItemsSource first makes the grid drop its old binding before the
                    // new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    // Conditions can remove every row; the grid then shows one blank row instead
                    // of an empty body.
                    if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                }
                else { ClearReportData(); }
            }
            else
            {
                // Message choice: neither picker set asks for both; only From set asks for To;
                // otherwise From is asked for.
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

        /// <summary>
        /// Builds the default layout of 20 columns, RNo 0 to 19, parsing a new tree on each call,
        /// so callers can change the result without touching other callers' copies.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Only Raised Qty and Pending Qty have Total, GroupSum and TotalSum set to 1. Columns
            // with TypeId take it from the MstTypeId enum as an integer, and IsHidden='1' columns
            // start hidden.
            string configString = @"<ReportConfigurationData> <StandardColumns>" +
                                        @"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                        @"<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchAdmin).ToString() + @"' />" +
                                        @"<Column RNo='3' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + @"'/>" +
                                        @"<Column RNo='4' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + @"'/>" +
                                        @"<Column RNo='5' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() + @"'/>" +
                                        @"<Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Employee).ToString() + @"'/>" +
                                        @"<Column RNo='7' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='8' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='9' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                        @"<Column RNo='10' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                        @"<Column RNo='11' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                        @"<Column RNo='12' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='13' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='14' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + @"'/>" +
                                        @"<Column RNo='15' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.TransactionType).ToString() + @"'/>" +
                                        @"<Column RNo='16' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='17' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                        @"<Column RNo='18' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + @"'/>" +
                                        @"<Column RNo='19' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +                          
                                     @"</StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(configString);
        }
        #endregion

        #region IReport Member
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the constant 1 to the IReport caller.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports that viewing is available.
        /// </summary>
        public Boolean ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for this menu item with empty ProductionSalesReportData instances in
        /// place of report data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintWithoutPreview.ToString());
            npdh.PrintDesignProcess(new ProductionSalesReportData(), new ProductionSalesReportData(), new ProductionSalesReportData(), PrintMode.PrintWithoutPreview.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Prints only when View has produced rows; otherwise it shows a message and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isSuccess = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved StandardColumns together with the default
                // column XML.
                List<ReportColumnsData> colsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The summary object is passed both as header and as summary, with the options
                // panel included in the printout.
                isSuccess = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, colsList, spOptions);
            }
            else { msh.MessageBox(MessageType.Information, "Please Select Body."); }
            return isSuccess;
        }

        /// <summary>
        /// Exports the grid with header and summary values, and returns an empty string after a
        /// message when there is nothing to export.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else { msh.MessageBox(MessageType.Information, "No Data Found to Export."); return string.Empty; }
        }

        /// <summary>
        /// Builds the export and sends it by email without checking classList first, unlike
        /// ExportReport.
        /// </summary>
        public Boolean EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default column XML for this menu item, and
        /// always returns true.
        /// </summary>
        public Boolean SaveConfigSettings()
        {
            ConfigHelperForTrans sc = new ConfigHelperForTrans();
            sc.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Has an empty body, so refreshing changes nothing; clicking View again fetches new rows.
        /// </summary>
        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both pickers to the current date and time, then empties the data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the whole view model, so spOptions must be rebound to the new summary object or
        /// it would still show the old totals.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Empties the list shared with the old view model, so print and export see no rows
            // afterwards.
            classList.Clear();
        }
        /// <summary>
        /// Shows one blank row in the grid but leaves classList and the summary unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionSalesReportData> _reportDataSource = new List<ProductionSalesReportData>();
            _reportDataSource.Add(new ProductionSalesReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _reportDataSource;
        }
        #endregion

        /// <summary>
        /// Runs the pivot on the merged required and default columns, not on the saved
        /// StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same column source as pivot, with an empty ProductionSalesReportData instance passed as
        /// the row type for the chart.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionSalesReportData());
        }

        /// <summary>
        /// Advanced print receives both the default column XML and the saved StandardColumns
        /// element, which may be null.
        /// </summary>
        public Boolean AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
