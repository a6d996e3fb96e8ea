/*
 * A WPF user control lists purchase requisition cancellation vouchers over a chosen date range and
 * implements the shared report interface for print, export, email, pivot and chart. The
 * constructor creates the helpers, loads the saved report configuration into grid columns, color
 * rules, formulas, group-by lists and conditions, and stores these in fields for later use. The
 * View button fetches rows from a stored procedure. It passes them through currency conversion,
 * condition filtering, grouping and formulas, in that order, and binds the result to the grid.
 * Print, export, email, pivot and chart all reuse the built-in column definitions and the
 * configuration fields captured at construction.
 */
using PrivoLia.ReportsModel;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for PurchasrRequistionCancellationReport.xaml
    /// </summary>
    public partial class PurchasrRequistionCancellationReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor; it supplies the menu item id, the name used in
        /// exports, and the key for loading the saved configuration.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the summary data, including the date range, that the options panel binds to;
        /// ClearReportData replaces it with a new instance.
        /// </summary>
        private PurchaseListingReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid after the last successful View.
        /// </summary>
        private List<PurchaseListingReportData> classList;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        /// <summary>
        /// Formula definitions from the configuration; stays null unless a non-empty FormulaColumn
        /// element was found, and null skips formula evaluation on View.
        /// </summary>
        private System.Xml.Linq.XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the configuration; grouping on View runs only when valuesList is also
        /// non-null and non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row conditions from the configuration; an empty list skips filtering on View.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element; stays null when the configuration has no such element,
        /// and print paths receive it as is.
        /// </summary>
        private System.Xml.Linq.XElement configColumnsListXEle;
        private GarlaRex.Helpers.ReportConfigGroupByHelper gbh;
        private PrivoLia.TrailVersionHelper tvh;
        private GarlaRex.MSGHelper msh;
        /// <summary>
        /// Holds the columns that carry ColumnColor or RowColor settings; ApplyingConfiguration
        /// replaces this initial element before it is assigned to Tag.
        /// </summary>
        private System.Xml.Linq.XElement colorsColumnXEle = new System.Xml.Linq.XElement("ColumnsData");
        /// <summary>
        /// Columns the user must see, merged with default or configured columns whenever a column
        /// list is built.
        /// </summary>
        private List<System.Xml.Linq.XElement> userRequiredColumnsList;
        private TalleTor.Helpers.DataConnHelper dch;
        /// <summary>
        /// Setup order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration
        /// merges it into the grid columns. Tag is assigned only afterwards, so it receives the
        /// rebuilt color-column element and not the initial one.
        /// </summary>
        public PurchasrRequistionCancellationReport(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            msh = new GarlaRex.MSGHelper();
            tvh = new PrivoLia.TrailVersionHelper();
            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            // Fetched before ApplyingConfiguration because every column-building call there reads
            // this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the current summary data; ClearReportData must repeat
            // this whenever it creates a new view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            this.Loaded += PurchasrRequistionCancellationReport_Loaded;
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Applies focus handling only once the control has loaded and the options panel is part of
        /// the live visual tree.
        /// </summary>
        private void PurchasrRequistionCancellationReport_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        public PurchasrRequistionCancellationReport()
        {

        }
        /// <summary>
        /// Numbers grid rows from 1 in the row header, so index 0 shows "1" and index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Reads the saved configuration and dispatches on each top-level child element name.
        /// Without any configuration, the grid falls back to the built-in column set merged with
        /// the user-required columns. Unknown child names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            System.Xml.Linq.XElement XEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new System.Xml.Linq.XElement("Columns");

            if (XEle != null && XEle.HasElements)
            {
                foreach (System.Xml.Linq.XElement edata in XEle.Elements())
                {
                    // A StandardColumns element with children defines the grid columns directly.
                    // If the element is present but empty, the built-in columns are used instead,
                    // and configColumnsListXEle is still set to that empty element.
                    if (edata.Name.ToString().Equals("StandardColumns"))
                    {
                        System.Xml.Linq.XElement gdata = XEle.Element("StandardColumns");
                        configColumnsListXEle = gdata;
                        if (gdata != null && gdata.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, gdata.Elements().ToList()));
                            foreach (System.Xml.Linq.XElement ele in gdata.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child are collected;
                                // AssignRowAndCellStyle uses them when View is clicked.
                                if ((ele.Element("ColumnColor") != null || ele.Element("RowColor") != null) && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // The first Elements() step yields the StandardColumns element and the
                            // second yields its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (edata.Name.ToString().Equals("FormulaColumn"))
                    {
                        System.Xml.Linq.XElement formulaData = XEle.Element("FormulaColumn");
                        if (formulaData != null && formulaData.HasElements)
                        {
                            FormulaEle = formulaData;
                        }
                    }
                    else if (edata.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently, so a configuration
                        // can set one list while the other keeps its empty default.
                        foreach (System.Xml.Linq.XElement groupByVals in edata.Elements())
                        {
                            if (groupByVals.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByVals);
                            }
                            else if (groupByVals.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByVals);
                            }
                        }
                    }
                    else if (edata.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(edata);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the default column definitions: 29 Column elements numbered RNo 0 to 28, each
        /// naming the row property it binds, a caption, data type, width, hidden flag and total,
        /// group and pivot settings. Master-backed columns also carry a TypeId taken from the
        /// MstTypeId enum as an integer. Only Qty has Total set, and only Qty and QtyInBase have
        /// GroupSum and TotalSum set.
        /// </summary>
        public System.Xml.Linq.XElement GetColumnXElementList()
        {
            string xml = "<ReportConfigurationData>" +
                            "<StandardColumns>" +
                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch).ToString() + "' />" +
                                "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone).ToString() + "' />" +
                                "<Column RNo='8' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency).ToString() + "'  />" +
                                "<Column RNo='9' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType).ToString() + "'  />" +
                                "<Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                                "<Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='14' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='15' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='16' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='17' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='18' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='19' Binding='Reason' ColumnName='Reason' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.RejectionReason).ToString() + "'  />" +
                                "<Column RNo='20' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive).ToString() + "'  />" +
                                "<Column RNo='22' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='24' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit).ToString() + "' />" +
                                "<Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit).ToString() + "'  />" +
                                "<Column RNo='26' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='27' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                                "<Column RNo='28' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                            "</StandardColumns>" +
                        "</ReportConfigurationData>";

            // Parses the string on every call, so each caller gets its own new tree and changes
            // made by one caller do not reach the others.
            return System.Xml.Linq.XElement.Parse(xml);
        }
        /// <summary>
        /// Refreshes row and cell color styles, then loads data only when both the from and to date
        /// strings in the summary data are set; otherwise it shows a message about the missing
        /// date.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the stored-procedure filter from this report's menu item id and the two
                // dates in yyyyMMdd form.
                System.Xml.Linq.XElement xele = _viewModel.GetReportFilterXElement((int)TalleTor.LandevelEnums.MenuItemId.PurchaseRequisitionCancellationListingReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<PurchaseListingReportData> list = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.Proc_PurchaseGSTListingReport.ToString(), xele, TalleTor.LandevelEnums.TransType.PurchaseRequisitionCancellation.ToString(), new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    // When currency calculations are on, each amount is multiplied by the row's
                    // exchange rate; for example, Gross 200 at rate 3.5 gives GrossInCC 700, and
                    // the VAT, discount and net amounts are converted the same way.
                    if (TalleTor.Constants.LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        list = list.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    // Conditions run before grouping, so grouped rows are built only from rows
                    // that passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<PurchaseListingReportData>().ToList();
                    }
                    // Grouping replaces the list with grouped rows, so any formulas applied next
                    // are evaluated on those grouped rows rather than the raw ones.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        list = list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = list;

                    // Clearing ItemsSource first makes the grid drop its old rows before binding
                    // the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The fetched list was non-empty, but conditions or grouping can still leave
                    // zero rows; the grid is then cleared.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back from the query, so both the summary data and the grid are
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on the date pickers. If neither has a value, both dates are
                // requested. If only the from date is set, the to date is requested. In every
                // other case, the from date is requested.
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


        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed value this control reports to the report host through IReport.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item in New print mode and passes three new empty
        /// row instances to it.
        /// </summary>
        public void PrintDesign()
        {
            GarlaRex.Helpers.NewPrintDesignHelper helper = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.New.ToString());
            helper.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(), ValdaVio.PrintMode.New.ToString());
        }

        public bool PrintReport()
        {
            // Receives both the built-in column list and the saved StandardColumns element, which
            // may be null, along with the current formulas and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the grid with the summary header and values, using the menu item name as the
        /// report name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout as this menu item's configuration against the built-in
        /// column list; it returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans hh = new RalbeFen.Helpers.ConfigHelperForTrans();
            hh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the summary data and
        /// the grid.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// A fresh view model discards the old summary values. The options panel is rebound because
        /// its bindings still point at the old summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Only unbinds the grid's rows; the summary data and view model are left unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Builds the pivot from the built-in columns merged with the user-required columns, not
        /// from the saved StandardColumns configuration, together with the rows currently in the
        /// grid.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Builds the chart from the same merged built-in column list as the pivot and passes an
        /// empty row instance along with the grid and formulas.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData());
        }
    }
}
