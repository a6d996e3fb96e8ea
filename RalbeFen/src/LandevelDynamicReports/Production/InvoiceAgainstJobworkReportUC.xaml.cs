/*
 * A WPF user control that implements IReport for a date-range report of purchase-listing rows
 * fetched for the invoice-against-jobwork transaction type. The constructor reads the saved report
 * configuration once and stores its column layout, formula element, group-by keys and values, and
 * conditions in fields. The View button then fetches rows for the chosen dates and runs them
 * through currency conversion, conditions, grouping and formulas before binding them to the grid.
 * The IReport members pass the same stored configuration, together with the built-in column
 * layout, to ConfigurationHelper for printing, export, email, pivot, chart and saving the layout.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports.Production
{
    /// <summary>
    /// Interaction logic for InvoiceAgainstJobworkReportUC.xaml
    /// </summary>
    public partial class InvoiceAgainstJobworkReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item passed to the constructor. It supplies the menu id and name and is handed to
        /// the configuration, pivot, chart and save helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary object that the options panel is bound to and that the View handler
        /// reads the From and To dates from. ClearReportData replaces it with a new instance.
        /// </summary>
        PurchaseListingReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;

        /// <summary>
        /// The list currently shown in the grid after all View processing. PrintMechanism reads it
        /// to decide whether there is anything to print.
        /// </summary>
        List<PurchaseListingReportData> classList = new List<PurchaseListingReportData>();

        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// FormulaColumn element from the saved configuration. It is stored only when that element
        /// has children, so it stays null when there are no formulas, and the View handler then
        /// skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key names parsed from the GroupByKeys element. The View handler groups rows
        /// only when valuesList is non-empty; keysList is checked only for null.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Filter conditions parsed from the Conditions element. An empty list means View applies
        /// no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Saved StandardColumns element, kept even when it has no children. The print paths use it
        /// to work out which columns are visible.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user asked for in this menu item. It must be loaded before
        /// ApplyingConfiguration runs, because every column list built there is merged with it.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        
        /// <summary>
        /// Every field the View and print paths read is set here. Calling ApplyingConfiguration at
        /// the end also adds the grid columns before the user can press View.
        /// </summary>
        public InvoiceAgainstJobworkReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Loaded before ApplyingConfiguration, because that method passes it into every call
            // to GetUserRequiredColumnsWithDefaultColumns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            // The options panel and the View handler share this summary object, so the dates the
            // handler reads come from whatever is bound here.
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.Tag = _fmData;
        }
        /// <summary>
        /// This constructor skips InitializeComponent and all setup. On an instance built this way
        /// the controls, the view model and the helpers stay null, and only the field initializers
        /// have run.
        /// </summary>
        public InvoiceAgainstJobworkReportUC()
        {
        }

        #region Grid Events

        /// <summary>
        /// Numbers each row header from 1 by adding one to the grid's zero-based row index; the
        /// first row shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// On Enter, checks the static flag on DynamicReportDataGrid and moves focus back to its
        /// shared report text box.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew column = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        column = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                // The flag is cleared before focusing, so one setting of the flag causes at most
                // one focus move.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus(); 
                }
            }
        }

        #endregion Grid Events

        #region Methods

        /// <summary>
        /// Reads each top-level child of the saved configuration into the matching field; child
        /// names are matched exactly and case-sensitively. Grid columns are added only when a
        /// StandardColumns child is met or when the configuration is null or empty. A configuration
        /// holding only, say, Conditions adds no columns through this method.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement fullXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (fullXele != null && fullXele.HasElements)
            {
                foreach (XElement xele in fullXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element looks up the first StandardColumns child, not necessarily the
                        // xele being iterated. If several exist, each pass adds the first one's
                        // columns again.
                        XElement columnsXele = fullXele.Element("StandardColumns");
                        configColumnsListXEle = columnsXele;
                        if (columnsXele != null && columnsXele.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element with no Column children falls back to the
                            // built-in layout. Elements().Elements() steps from the root through
                            // StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaXele = fullXele.Element("FormulaColumn");
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            FormulaEle = FormulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement groupXeleData in xele.Elements())
                        {
                            if (groupXeleData.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupXeleData);
                            }
                            else if (groupXeleData.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupXeleData);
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
                // No saved configuration at all: the grid uses the built-in layout, merged with
                // the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            // This must run after the columns are added above, because it searches the grid's
            // columns for Qty.
            EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// Makes the Qty column editable and leaves every other column at its default. The foreach
        /// casts every grid column to DevExpGridTextColumn, so any column of another type would
        /// throw InvalidCastException here.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
            {
                if (column.FieldName == "Qty")
                {
                    column.ReadOnly = false;
                }
            }
        }
        #endregion Methods

        #region Events
        #region View Event

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();

        }

        /// <summary>
        /// Runs the report pipeline in a fixed order: fetch, copy Qty, currency conversion,
        /// conditions, grouping, formulas, bind. Conditions therefore see the converted amounts,
        /// grouping sees only rows that passed the conditions, and formulas are evaluated on the
        /// grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates are taken from the summary object as yyyyMMdd strings; if either is null
            // or empty, nothing is fetched and a message is shown instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from this report's own menu id and the two date strings.
                XElement xeleFilter = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.InvoiceAgainstJobworkReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string result = string.Empty;
                // Rows come from the purchase-listing stored procedure with the
                // invoice-against-jobwork transaction type. A new, empty PurchaseListingReportData
                // is passed in as the row type. Cast throws InvalidCastException if any returned
                // item is of another type.
                List<PurchaseListingReportData> _PurchaseListingReportDataList = dch.GetReportDataList(LandevelEnums.SPName.GetPurchaseListingReportData.ToString(), xeleFilter, LandevelEnums.TransType.InvoiceAgainstJWReport.ToString(), new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                // A null or empty result goes to ClearReportData, which also replaces the view
                // model and its summary.
                if (_PurchaseListingReportDataList != null && _PurchaseListingReportDataList.Count > 0)
                {
                    // ToList forces the lambda to run on every row; the projection itself is
                    // discarded and only the in-place change remains. TransQty is filled before
                    // grouping, so grouped rows carry both quantities.
                    _PurchaseListingReportDataList.Select(x =>
                    {
                        x.TransQty = x.Qty;
                        return x;
                    }).ToList();

                    #region IsCCCalc

                    // Driven by a login-wide option. When it is off, the InCC properties keep
                    // whatever values the data helper gave them.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        _PurchaseListingReportDataList.Select(x =>
                        {
                            // Each InCC amount is the source amount times the row's exchange rate;
                            // for example, Gross 1000 at ExchangeRate 2.5 gives GrossInCC 2500.
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            x.EdCessInCC = x.EdCess * x.ExchangeRate;
                            x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            x.CSTInCC = x.CST * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    #endregion IsCCCalc

                    #region Conditions

                    // When there are conditions, the filtered list replaces the fetched list, so
                    // the later steps never see rows that were removed.
                    if (conditionsList.Count > 0 && conditionsList != null)
                    {
                        _PurchaseListingReportDataList = gbh.GetConditionsDataList(_PurchaseListingReportDataList.Cast<object>(), conditionsList).Cast<PurchaseListingReportData>().ToList();
                    }
                    #endregion Conditions

                    #region GroupByProcess

                    // Grouping needs at least one value column. An empty keysList still enters the
                    // branch as long as it is not null.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The empty PurchaseListingReportData tells the helper which row type to
                        // build for the grouped result.
                        _PurchaseListingReportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(_PurchaseListingReportDataList, keysList, valuesList, new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                    }

                    #endregion GroupByProcess

                    #region FormulaColumn

                    if (FormulaEle != null)
                    {
                        // Evaluates the saved formulas on each row in place; ToList again only
                        // forces the lambda to run.
                        _PurchaseListingReportDataList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    #endregion FormulaColumn

                    // Clearing ItemsSource before assigning makes the grid drop the previous
                    // source before it takes the new list.
                    classList = _PurchaseListingReportDataList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty here after conditions. This path only clears the
                    // grid's source and keeps the current summary object, unlike ClearReportData.
                    if (classList.Count == 0)
                    { ClearandAddNewRowForReportDataGrid(); }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the two date pickers. For example, a From date picked
                // with no To date gives "Please Select To Date.", and no date in either picker
                // asks for both.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }
        #endregion View Event

        #region Config Xml

        /// <summary>
        /// Built-in column layout used when no saved columns exist, and passed to print, export,
        /// email, pivot, chart and save. Each Binding must match a PurchaseListingReportData
        /// property name. IsHidden='1' hides a column by default. Total, GroupSum and TotalSum set
        /// to '1' turn on the sums. TypeId ties a column to a master type taken from
        /// LandevelEnums.MstTypeId.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Column RNo values run from 0 to 73, giving 74 columns. Each TypeId is written into
            // the string as the integer value of a LandevelEnums.MstTypeId member. TransQty is
            // shown while Qty is hidden; the View handler fills TransQty from Qty.
            string strColXeleString = @"<ReportConfigurationData> <StandardColumns>" +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + "'/>" +
            "<Column RNo='6' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchZone) + "'/>" +
            "<Column RNo='7' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Account) + "'/>" +
            "<Column RNo='8' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='9' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='10' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='11' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='12' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='13' Binding='PartyMobile' ColumnName='Party Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='14' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='15' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='16' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive) + "'/>" +
            "<Column RNo='18' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

            #region Right Side Grid

            "<Column RNo='19' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +
            "<Column RNo='20' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='21' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='22' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='23' Binding='TransQty' ColumnName='Trans Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='24' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='25' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='26' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location) + "'/>" +
            "<Column RNo='27' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='28' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='29' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='30' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='31' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='32' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='33' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='34' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='35' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='36' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='37' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='38' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='39' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass) + "'/>" +
            "<Column RNo='40' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList) + "'/>" +
            "<Column RNo='41' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType) + "'/>" +
            "<Column RNo='42' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='43' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='44' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Color) + "'/>" +
            "<Column RNo='45' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Size) + "'/>" +
            "<Column RNo='46' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='47' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit) + "'/>" +
            "<Column RNo='48' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='49' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='50' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='51' Binding='STRate' ColumnName='ST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='52' Binding='ST' ColumnName='ST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='53' Binding='STInCC' ColumnName='ST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='54' Binding='EdCessRate' ColumnName='Ed Cess Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='55' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='56' Binding='EdCessInCC' ColumnName='EdCess In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='57' Binding='SHEdCessRate' ColumnName='SH Ed Cess Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='58' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='59' Binding='SHEdCessInCC' ColumnName='SHEdCess In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='60' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='61' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='62' Binding='CSTInCC' ColumnName='CST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='63' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='64' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='65' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='66' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='67' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='68' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='69' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Agent) + "'/>" +
            "<Column RNo='70' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Transporter) + "'/>" +
            "<Column RNo='71' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Currency) + "'/>" +
            "<Column RNo='72' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeRateType) + "'/>" +
            "<Column RNo='73' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            #endregion Right Side Grid

            "</StandardColumns></ReportConfigurationData>";

            // A new tree is parsed on every call, so each caller gets its own copy. An edit to the
            // string that breaks the XML makes XElement.Parse throw XmlException here.
            return XElement.Parse(strColXeleString);

        }

        #endregion Config Xml

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Returns 1 every time.
        /// </summary>
        public int ReportOptions()
        {
            return 1; //1--Return Report ; 2--- Return DataTable;
        }

        /// <summary>
        /// Returns true every time.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in list-print mode for this menu item. The row type is given through
        /// three new, empty PurchaseListingReportData objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.ListPrint.ToString());
            printDesignHelper.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(),
                (PrintMode.ListPrint).ToString());

        }

        /// <summary>
        /// Delegates to ConfigurationHelper with the control itself, the grid, the built-in layout,
        /// the formula element, the saved columns, the summary and the options panel; its return
        /// value is passed back unchanged.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Prints classList with the visible columns, taken from the saved layout and the built-in
        /// one. With no rows it shows a message and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;

            NewPrintHelper printHelper = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns are resolved from the saved StandardColumns element, with the
                // built-in layout passed alongside it.
                List<ReportColumnsData> columnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                result = printHelper.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnsList, spOptions);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Body.");
            }

            return result;
        }

        /// <summary>
        /// Exports from the grid together with the summary data source, the summary object and the
        /// options panel, using the menu item name. The string the helper returns is passed
        /// through.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// The email helper exports the grid in the same way as ExportReport and sends the file;
        /// its bool result is returned unchanged.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against this menu item, with the built-in layout passed
        /// alongside. It returns true whenever the helper call returns without throwing.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the data and the
        /// summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model gives a new summary object, so the options panel must be rebound to it
        /// here; otherwise it would stay bound to the old summary.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Only detaches the grid's source; the summary object and classList are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }


        /// <summary>
        /// The pivot column list is built from the built-in layout merged with the user's required
        /// columns, not from the saved StandardColumns element.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                          dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Builds its columns the same way as pivot and passes an empty PurchaseListingReportData
        /// to give the chart the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                          dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData());
        }

        /// <summary>
        /// Advanced print uses the saved columns and the built-in layout but not the formula
        /// element, unlike PrintReport.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion IReport Members

        #endregion Events
    }
}
