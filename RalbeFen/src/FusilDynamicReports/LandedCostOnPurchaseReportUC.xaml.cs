/*
 * A WPF user control that shows a landed-cost-on-purchase report in a dynamic grid. The
 * constructor loads the user's required columns and the saved layout, then builds the grid columns
 * from the saved StandardColumns or from the built-in column XML. It also captures any formula,
 * group-by, condition and color settings. On View, the date range goes as a filter to a stored
 * procedure, and the returned XML becomes rows that are conditioned, optionally summarized, run
 * through formulas and bound to the grid. The IReport members pass the same column XML, formula
 * and summary data to shared helpers for printing, export, email, pivot, chart and layout saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia.ReportsModel;
using PrivoLia;
using TalleTor.Constants;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using ValdaVio;
using System.Configuration;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for LandedCostOnPurchaseReportUC.xaml
    /// </summary>
    public partial class LandedCostOnPurchaseReportUC : UserControl, IReport
    {
        #region Declaration
        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu id and name and the key for
        /// column and layout lookups, and it is also stored in dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Replaced by ClearReportData, so anything bound to its _summaryData
        /// (spOptions.DataContext) has to be rebound afterwards.
        /// </summary>
        private LoadCostOnPurcchaseViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; PrintMechanism refuses to print when this is empty.
        /// </summary>
        private List<LoadCostOnPurcchaseData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved layout has a non-empty FormulaColumn element; otherwise stays
        /// null, and the null is passed on to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value names from the saved layout; rows are summarized only when
        /// valuesList is non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filters from the saved layout, applied to every query result when the list has any
        /// entries.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element; stays null when no layout is saved, and the print
        /// helpers receive it alongside the built-in list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Set after a query returns data and cleared by ClearReportData; while true, each Loaded
        /// event runs the query again.
        /// </summary>
        private bool editTransactionCheking = false;
        /// <summary>
        /// Last parsed query result; it is published to LoginUserSession.reportXElement and starts
        /// as null.
        /// </summary>
        XElement editTransactionXElement;
        private TrailVersionHelper tvh;
        DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Loaded before ApplyingConfiguration, which merges these columns into every column list
        /// it gives the grid.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        //for colors
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructor
        /// <summary>
        /// Requires a menu item with a valid MenuItemId; all helpers and lists are created before
        /// ApplyingConfiguration, which reads userRequiredColumnsList and fills the group-by,
        /// condition and formula fields.
        /// </summary>
        public LandedCostOnPurchaseReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            tvh = new TrailVersionHelper();

            _viewModel = new LoadCostOnPurcchaseViewModel();
            classList = new List<LoadCostOnPurcchaseData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            editTransactionXElement = null;

            // Must come before ApplyingConfiguration, since every column list built there includes
            // these user-required columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Builds the grid columns and replaces colorsColumnXEle with a fresh "Columns"
            // element.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            Loaded += MaterialReceiptsReportUC_Loaded;

            //for CRUD and column arrangement
            dynamicReport.Tag = _fmData;

            // Assigned after ApplyingConfiguration, so Tag holds the "Columns" element built there
            // rather than the initial "ColumnsData" one.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Moves focus into the options panel. If a query has already returned data, it runs the
        /// query again. It then republishes the last result, which is still null if no query has
        /// succeeded.
        /// </summary>
        private void MaterialReceiptsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
            if (editTransactionCheking)
            {
                GetReportValuesWhenViewClick();
            }
            LoginUserSession.reportXElement = editTransactionXElement;
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs neither InitializeComponent nor any setup, so every field stays null; only the
        /// constructor taking FusilMenuItemData prepares a working report.
        /// </summary>
        public LandedCostOnPurchaseReportUC()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1", the row at index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew dgColumn = null;

            //On Enter Key focus the report text editor
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        dgColumn = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                // The grid's enterKeyChecked flag is consumed here: one Return clears it and moves
                // focus to the shared report text box, and later presses do nothing until the flag
                // is set again.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;

                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }
        #endregion

        #region View
        private void ApplyingConfiguration()
        {

            // Get Configuration Settings from LayOut
            XElement configColumnsXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a new color-column container on every call, so colors from an earlier
            // configuration are not carried over.
            colorsColumnXEle = new XElement("Columns");
            // With no saved layout, or an empty one, the grid gets the built-in columns merged
            // with the user-required columns.
            if (configColumnsXEle != null && configColumnsXEle.HasElements)
            {
                foreach (XElement item in configColumnsXEle.Elements()) //Standardcolumns,Formula,GroupByData,Conditions
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configXEle = configColumnsXEle.Element("StandardColumns");

                        configColumnsListXEle = configXEle;
                        if (configXEle != null && configXEle.HasElements)
                        {
                            // Saved columns take priority; the built-in list is used only when
                            // StandardColumns has no children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configXEle.Elements().ToList()));

                            //check for color columns
                            foreach (XElement xele in configXEle.Elements())
                            {
                                // A column is copied into the color container when it has a
                                // ColumnColor or RowColor child; btnView_Click later uses this
                                // container to style rows and cells.
                                if (((xele.Element("ColumnColor")) != null || (xele.Element("RowColor")) != null) && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // GetColumnXElementList().Elements().Elements() walks root →
                            // StandardColumns → Column, giving the individual column definitions.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = configColumnsXEle.Element("FormulaColumn");

                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so the
                            // formula steps are skipped.
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupBy in item.Elements())
                        {
                            if (groupBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Group-by elements are read in document order, so a later
                                // GroupByKeys or GroupByValues element overwrites an earlier one.
                                keysList = gbh.GetKeysList(groupBy);
                            }
                            else if (groupBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupBy);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions replace the list built in the constructor; an empty element
                        // can leave the list empty, which disables filtering.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            //to edit qty in edit mode
            EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// User For Edit Transaction Qty Is Editable
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            // Every grid column whose FieldName is "Qty" becomes editable, including the built-in
            // Qty column that is hidden by default.
            foreach (var item in dynamicReport.dgReport.Columns)
            {
                if (item.FieldName == "Qty")
                {
                    item.ReadOnly = false;
                }
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are applied from the color columns before the query runs, so the
            // new rows are drawn with them.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            string values = string.Empty;
            // Both dates must be present as yyyyMMdd strings; if either is empty, only an error
            // message is shown and the grid is left as it was.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                // The filter uses the LandedCostOnPurchaseReport enum value as the menu id, not
                // _menuItemId.
                XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.LandedCostOnPurchaseReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The stored procedure returns an XML string; an empty result clears the report
                // through ClearReportData.
                values = dch.GetResultFromDataBase(SPName.USP_FusReversedGrossCalcReport.ToString(), filterXEle, TransType.ReportFilter.ToString());

                if (!string.IsNullOrEmpty(values))
                {
                    // XElement.Parse throws on malformed XML, and nothing here catches it.
                    XElement xmlDataList = XElement.Parse(values);
                    editTransactionXElement = xmlDataList;

                    LoginUserSession.reportXElement = editTransactionXElement;

                    // Rows are built with the formula element. The Select that follows only takes
                    // effect because ToList forces it, copying Qty into TransQty on each row,
                    // since Select alone is lazy.
                    List<LoadCostOnPurcchaseData> xeleList = _viewModel.GetReportDataList(xmlDataList, FormulaEle);

                    //TransQty maps on Qty
                    xeleList.Select(x => { x.TransQty = x.Qty; return x; }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // Condition filtering returns base-typed items, which are cast back to
                        // LoadCostOnPurcchaseData.
                        xeleList = gbh.GetConditionsDataList(xeleList, conditionsList).Cast<LoadCostOnPurcchaseData>().ToList();
                    }

                    // Summarizing needs non-null keys and at least one value. Summary XML "Data"
                    // elements are rebuilt into rows with GetReportData. If no Data elements come
                    // back, the unsummarized list is kept.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        xmlDataList = gbh.GetSummaryDataList(xeleList, keysList, valuesList);

                        var dataElements = xmlDataList.Elements("Data").ToList();

                        if (dataElements != null && dataElements.Count > 0)
                        {
                            xeleList = new List<LoadCostOnPurcchaseData>();

                            foreach (XElement xEle in dataElements)
                            {
                                LoadCostOnPurcchaseData dataClass = _viewModel.GetReportData(xEle);
                                xeleList.Add(dataClass);
                            }
                        }
                    }

                    if (FormulaEle != null)
                    {
                        // Formula values are computed on the final list, which includes any rows
                        // rebuilt from summary XML; ToList forces the lazy Select to run.
                        xeleList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    //Binding Source to the Grid
                    classList = xeleList;
                    // Clearing ItemsSource first makes the grid drop the previous source before it
                    // binds the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Marks that data is loaded, so a later Loaded event runs the query again.
                    editTransactionCheking = true;

                    // An empty result still counts as loaded; the grid just has its source
                    // removed.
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
            {
                // The message is chosen from the date pickers, not the strings checked above. Both
                // empty gives "From Date and To Date". From set gives "To Date", even when To is
                // also set. Otherwise "From Date".
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        #endregion

        #region IReport Members
        /// <summary>
        /// Built-in layout of 30 columns, RNo 0–29. VS, VN, User, Time, HSN and Qty are hidden. The
        /// currency and exchange-rate-type columns get TypeId values from MstTypeId. The string is
        /// parsed again on every call, so each caller receives a separate element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xEleValue = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='7' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='TransQty' ColumnName='Trans Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='10' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='GMD' ColumnName='GMD' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='AssVal' ColumnName='Ass Val' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='OtherCosts' ColumnName='Other Costs' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='CurencyName' ColumnName='Curency' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingCurrency) + "' /><Column RNo='22' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + "' /><Column RNo='23' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='AllocatedTaxes' ColumnName='AT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='25' Binding='AllocatedCharges' ColumnName='AC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='26' Binding='AllocatedDeduction' ColumnName='AD' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='27' Binding='AllocatedOtherCost' ColumnName='AOC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='28' Binding='TotalValue' ColumnName='TotalVal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='29' Binding='LandedCostPerUnit' ColumnName='LCP' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> </StandardColumns></ReportConfigurationData>";

            XElement configXEle = XElement.Parse(xEleValue);

            return configXEle;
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
        /// Opens the print design for this menu item in Original mode, passing three newly created,
        /// empty data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Original.ToString());
            npd.PrintDesignProcess(new LoadCostOnPurcchaseData(), new LoadCostOnPurcchaseData(), new LoadCostOnPurcchaseData(), PrintMode.Original.ToString());
        }

        public bool PrintReport()
        {
            // Both the built-in column list and the saved StandardColumns element (null when none
            // is saved) go to the helper, which decides which layout to print.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Prints only when rows are loaded, passing the summary data as both the first and third
        /// argument with the visible columns. With no rows it shows an error and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool status = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);

            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> reportColumnsData = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                status = nph.PrintProcessForReports(_viewModel._summaryData, classList.Cast<object>(), _viewModel._summaryData, true, reportColumnsData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return status;
        }

        public string ExportReport()
        {
            // Export and email use _summaryDataSource as well as _summaryData; both are replaced
            // along with the view model in ClearReportData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid arrangement against the built-in column list and always
            // reports success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both date pickers to now, then clears the loaded data and summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops all summary values, so spOptions is rebound to its new
            // summary object.
            _viewModel = new LoadCostOnPurcchaseViewModel();
            editTransactionCheking = false;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The row list is cleared in place after the grid's source is removed, so the grid
            // keeps no reference to the emptied list.
            classList.Clear();
        }
        #endregion

        #region Barcoding
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #region Helpers
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only removes the grid's source; classList is left as it is.
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot and chart columns come from the built-in list merged with the user-required
        /// columns, not from the saved StandardColumns layout.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            //User Required Columns Implementation
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same column source as the pivot, plus an empty LoadCostOnPurcchaseData instance passed
        /// to the chart helper.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            //User Required Columns Implementation
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LoadCostOnPurcchaseData());
        }
        #endregion
    }
}
