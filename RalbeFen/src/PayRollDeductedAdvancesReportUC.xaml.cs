/*
 * Shows a WPF listing report of deducted payroll advances. At construction it reads the saved
 * report configuration for the menu item and adds grid columns, falling back to a built-in
 * 22-column layout. It also keeps any formula, group-by and condition settings in fields. On View,
 * the from/to date strings in the view model's summary data become a filter element for a stored
 * procedure, and the returned rows get month names, are filtered, grouped, given formula values
 * and bound to the grid. The IReport members pass the grid, summary data, option panel and column
 * layouts to the configuration helper for printing, exporting, emailing and layout saving, and
 * pivot and chart buttons do the same.
 */
#region Namespaces
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Win32;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;
using System.Xml.Linq;
using System.Data;
using DevExpress.Xpf.Grid;
using ZendaVan.Tools;
using PrivoLia.PayRollModel;
using RalbeFen.Helpers;
using ValdaVio;
#endregion
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PayRollDeductedAdvancesReportUC
    /// </summary>
    public partial class PayRollDeductedAdvancesReportUC : UserControl, IReport
    {
        public int ReportID { get; set; }
        #region Fields
        /// <summary>
        /// Menu item data passed to the constructor; it supplies the menu item id and name and is
        /// the key for loading configuration, user-required columns and the pivot, chart and layout
        /// settings.
        /// </summary>
        LandevelMenuItemData _fmData;

        int _menuItemId;

        /// <summary>
        /// Holds the summary data that the option panel binds to and whose from/to date strings
        /// drive the View query; ClearReportData swaps in a new instance, so read it through this
        /// field rather than keeping a reference.
        /// </summary>
        PayRollLoansReportViewModel _viewModel;

        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after conditions, grouping and formulas;
        /// ClearReportData empties it.
        /// </summary>
        List<PayRollLoansListingReportData> classList;
        /// <summary>
        /// Shared ConfigurationHelper used for column layouts, formulas, pivot, chart, printing and
        /// export.
        /// </summary>
        ConfigurationHelper ch;
        ListHelper lh;
        /// <summary>
        /// Formula column definitions from the configuration, set only when the FormulaColumn
        /// element has children; it stays null otherwise and is passed on as is to every helper
        /// call.
        /// </summary>
        XElement FormulaEle = null;
        // for grouping list
        List<string> keysList;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs on View only when this
        /// list has at least one entry.
        /// </summary>
        List<string> valuesList;
        /// <summary>
        /// Row filter conditions from the Conditions element; an empty list means no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, stored even when it has no children; it stays
        /// null when the configuration has no such element, and is passed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        // for rename
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        #endregion
        #region Cosntructors
        public PayRollDeductedAdvancesReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first: ApplyingConfiguration adds columns to
            // dynamicReport and the constructor then sets spOptions.DataContext, and both controls
            // exist only after it.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new PayRollLoansReportViewModel();
            classList = new List<PayRollLoansListingReportData>();
            filterDict = new Dictionary<string, string>();
            // The lists are created before ApplyingConfiguration so they stay empty but non-null
            // when the configuration has no GroupByData or Conditions section, which the checks on
            // View rely on.
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            lh = new ListHelper();
            // Loaded before ApplyingConfiguration because every column layout it builds merges
            // these user-required columns with the standard ones.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the option panel to the view model's summary data; ClearReportData repeats
            // this after replacing the view model.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += PayRollDeductedAdvancesReportUC_Loaded;
            this.dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Runs no InitializeComponent and no configuration load, so helpers, lists and view model
        /// stay null with this constructor.
        /// </summary>
        public PayRollDeductedAdvancesReportUC()
        {
        }
        #endregion
        #region Events
        private void PayRollDeductedAdvancesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on each element
        /// name; names other than the four handled here are ignored. Columns are added only in the
        /// StandardColumns branch or, when the configuration is null or has no children, from the
        /// built-in layout.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement getConfEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (getConfEle != null && getConfEle.HasElements)
            {
                foreach (XElement xele in getConfEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child of the configuration; it is stored
                        // even if empty, and an empty one falls back to the Column elements of the
                        // built-in layout.
                        XElement stdColXele = getConfEle.Element("StandardColumns");
                        configColumnsListXEle = stdColXele;
                        if (stdColXele != null && stdColXele.HasElements)
                        {
                            // here you apply the rename
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColXele.Elements().ToList()));
                        }
                        else
                        {
                            // here you apply the rename
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = getConfEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues may come in any order; a later element of
                        // the same name overwrites the list read from an earlier one.
                        foreach (XElement groupByEle in xele.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor with the parsed conditions.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // here you apply the rename
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the built-in layout: a ReportConfigurationData root with one StandardColumns
        /// element holding 22 Column elements, RNo 0 to 21. Callers take Elements().Elements() to
        /// reach the Column elements. Only Amount has Total, GroupSum and TotalSum set to 1; VS,
        /// VN, Employee Code and Designation are hidden. A new element is parsed on every call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Branch and Designation get a TypeId attribute from the integer value of the matching
            // MstTypeId member, concatenated into the markup at parse time.
            string scrlist1 = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherSeriesNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchesAddressTypeId).ToString() + "'  PivotType='2'/><Column RNo='5' Binding='PayLocation' ColumnName='Pay Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2' /><Column RNo='6' Binding='EmployeeCode' ColumnName='Employee Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' /><Column RNo='7' Binding='EmployeeName' ColumnName='Employee' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='AdvanceAccount' ColumnName='AdvanceAccount' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='JoiningDate' ColumnName='Joining Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='BankName' ColumnName='Bank Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/><Column RNo='11' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  PivotType='2'/><Column RNo='12' Binding='Designation' ColumnName='Designation' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Designation).ToString() + "' PivotType='2'/><Column RNo='13' Binding='Department' ColumnName='Department' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2'/><Column RNo='14' Binding='EffectiveDate' ColumnName='Effective Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='TotalAmount' ColumnName='TotalAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Tenure' ColumnName='Tenure' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/><Column RNo='18' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Year' ColumnName='Year' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(scrlist1);
        }
        #endregion

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs the report only when both date strings in the summary data are non-empty; otherwise
        /// it only shows a message naming the missing date.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // date filter process
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Here you Send Stores Procedure InputParameter
                XElement rptFilterEle = _viewModel.GetReportFilterXElementForDeductions(Convert.ToInt32(MenuItemId.LoanVoucherInformationMenuItemId), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Here you get Data List From SP
                List<PayRollLoansListingReportData> list = dch.GetReportDataList(SPName.SP_Get_LoanVoucherListing_ReportData.ToString(), rptFilterEle, TransType.Report.ToString(), new PayRollLoansListingReportData()).Cast<PayRollLoansListingReportData>().ToList();
                // A null or empty result goes to ClearReportData, which unbinds the grid and
                // resets the view model.
                if (list != null && list.Count > 0)
                {
                    // Select is lazy, so the ToList call is what runs the lambda; it rewrites
                    // Month in place from its numeric text to the name GetMonthName returns, e.g.
                    // Month "3" becomes the name returned for 3.
                    list.Select(x => { x.Month = _viewModel.GetMonthName(Convert.ToInt32(x.Month)).ToString(); return x; }).ToList();
                    // Must follow the Month rewrite, so SelectedMonth joins the month name, a
                    // space and Year rather than the month number.
                    list.Select(x => { x.SelectedMonth = x.Month + " " + x.Year; return x; }).ToList();

                    // Order matters: conditions filter the raw rows, grouping then works on the
                    // remaining rows, and formulas are computed last on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<PayRollLoansListingReportData>().ToList();
                    }
                    // Grouping needs non-null keys and at least one value column; with an empty
                    // valuesList the rows stay ungrouped even if keys exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new PayRollLoansListingReportData()).Cast<PayRollLoansListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda so GetFormulaXeleData runs on each row; its
                        // return value is discarded and the rows themselves are kept.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = list;
                    // Setting ItemsSource to null first makes the grid drop its previous source
                    // before the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can leave no rows even though the procedure returned
                    // some; in that case the grid source is cleared again.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // if the list is empty and already some date is there means it will show empty 
                    ClearReportData();
                }
            }
            else
            {
                // Message is chosen from the date pickers: both empty asks for both dates, a From
                // date alone asks for To, and any other case asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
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
        /// Only unbinds the grid; classList and the view model are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the built-in layout merged with user-required columns, not the
            // configured StandardColumns, along with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PayRollLoansListingReportData());
        }

        #region Report Rule
        public int ReportOptions()
        {
            // Reports the Export value of ReportOption as an int.
            return (int)ReportOption.Export;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Passes a new listing report data object twice with a Loans Body data source, in
            // ListingReport print mode.
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId);
            List<PrintingDataObjects> dataList = new List<PrintingDataObjects>();
            dataList.Add(new PrintingDataObjects { Name = "Loans Body", Obj = new PayRollLoansBodyData() });

            nph.PrintDesignProcess(new PayRollLoansListingReportData(), dataList, new PayRollLoansListingReportData(), PrintMode.ListingReport.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column layout and configColumnsListXEle, which is null when
            // the configuration had no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email both pass the menu item name, the grid, the view model's summary
            // data and summary source, and the option panel; export returns the helper's string
            // result.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // This local ch is a ConfigHelperForTrans and hides the ConfigurationHelper field of
            // the same name within this method; the method returns true whatever the helper does.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }



        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Sets both date pickers to the current date and time before clearing the data.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model replaces the old one, so the summary data, including the date
            // strings, reverts to its defaults; rebinding spOptions points the panel at the new
            // instance.
            _viewModel = new PayRollLoansReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the existing list in place; the grid has already been unbound.
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            // Same inputs as PrintReport except this control and FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
