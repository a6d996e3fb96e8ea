/*
 * Builds a supplier bill-wise aging report screen. The constructor lays out the grid columns from
 * the user's saved report configuration, or from a built-in default layout, and fills a check-box
 * account combo with suppliers. On View, the chosen as-at date and accounts go into an XML
 * request, a stored procedure returns XML rows, and those rows pass through saved conditions,
 * group-by keys and formula columns before the grid and summary show them. The configuration read
 * once by ApplyingConfiguration stays in fields and is reused by every later fetch and by the
 * print, export, email, SMS, pivot and chart actions. Clearing swaps in a fresh view model, so the
 * options panel's DataContext and the account combo are bound again each time.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for SupplierBillWiseAgingReportNewUC.xaml
    /// </summary>
    public partial class SupplierBillWiseAgingReportNewUC : UserControl, IReportWithSMS
    {
        #region Public or Private Class Members
        /// <summary>
        /// When true, the Loaded handler fetches the report at once. ClearReportData sets it back
        /// to false.
        /// </summary>
        bool editTransactionCheking = false;
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private BillWiseAgingViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid. BulkEmailReport also passes this list on, so it must
        /// stay in step with the grid's items source.
        /// </summary>
        List<BillWiseAgingData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// The saved FormulaColumn configuration. It stays null when no such element exists or it
        /// has no children, and every formula step is skipped while it is null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value lists read from the saved GroupByData. Grouping only runs when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        MSGHelper msh;
        List<string> valuesList;
        /// <summary>
        /// Saved filter conditions. The fetch applies them only when the list is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, passed to the print helpers beside the default
        /// layout. It stays null when no saved configuration holds StandardColumns.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element that holds only the columns
        /// carrying colour settings, and the constructor later stores that element in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ListHelper lh;
        DataConnHelper dch;
        /// <summary>
        /// The user's required columns. Pivot and chart merge them with the default column list.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Combo List for advanced typing combo box
        /// </summary>
        private List<ReportSelectionCommonMstData> selAccountList;
        #endregion


        #region Public or Private Event Methods

        /// <summary>
        /// UserControl Constructor
        /// </summary>
        /// <param name="fmData">LandevelMenuItemData for having Menu Item details</param>
        public SupplierBillWiseAgingReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;

            _viewModel = new BillWiseAgingViewModel();
            classList = new List<BillWiseAgingData>();
            lh = new ListHelper();
            msh = new MSGHelper();
            // Binds the options panel to the current view model's summary object. Any later
            // view-model swap has to repeat this binding.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            editTransactionXElement = null;
            // Runs before the account list is loaded, so the grid columns, formula, group-by and
            // condition settings exist before any fetch can happen.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            Loaded += SupplierBillWiseAgingReportNewUC_Loaded;

            // Loads the top 50 supplier masters into the view model's party list.
            _viewModel.PartysList = new ListHelper().GetTop50MastersFromDataBase(Convert.ToInt32(MstTypeId.Supplier), LandevelEnums.MasterType.P);

            // The check-box combo's items come straight from the view model's list, so the
            // Selected flags the user ticks are the ones the fetch later reads.
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxSuppliersAccountList();
            comboAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            comboAccount.SelectionChanged += comboAccount_SelectionChanged;

            // Set after ApplyingConfiguration on purpose. Setting it earlier would leave Tag
            // holding the initial empty element instead of the colour columns.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Parameterless constructor. It skips InitializeComponent and all field setup.
        /// </summary>
        public SupplierBillWiseAgingReportNewUC()
        {
        }

        private void SupplierBillWiseAgingReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Fetches the report straight away only when the edit flag is set. Otherwise the grid
            // waits for the View button.
            if (editTransactionCheking)
            {
                GetReportValuesWhenViewClick();
            }

            // Publishes editTransactionXElement to the session. The constructor sets that element
            // to null.
            LoginUserSession.reportXElement = editTransactionXElement;
        }

        private void comboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new account selection makes the old rows stale, so the grid is detached and the
            // row list is replaced.
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<BillWiseAgingData>();

            // The list was just replaced, so this check always passes. classList ends up holding
            // one empty row while the grid has no items source.
            if (classList.Count == 0)
            {
                classList.Add(new BillWiseAgingData());
                dynamicReport.dgReport.ItemsSource = null;
                // Recalculates the grid's total summary so the totals no longer show figures from
                // the previous fetch.
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // This will get the current row index...
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// This method used for
        /// 1. Applying the configuration data for each control in view based on previously saved configuration for the user.)
        /// 2. if configuration is not there for view, setting up the default-setting for each control
        /// and set the DtaGrid header text as per configuration.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Returns the user's saved configuration for this menu item. A null or childless
            // result falls through to the default column layout.
            XElement configElements = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh collection for colour settings, which the constructor later stores in
            // Tag and btnView_Click applies to rows and cells.
            colorsColumnXEle = new XElement("Columns");
            if (configElements != null && configElements.HasElements)
            {
                // Each child is handled by name: StandardColumns, FormulaColumn, GroupByData and
                // Conditions. Any other name is ignored. If the configuration has children but
                // none named StandardColumns, no grid columns are added here.
                foreach (XElement xele in configElements.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsXele = configElements.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXele;
                        if (configColumnsXele != null && configColumnsXele.HasElements)
                        {
                            // The whole configuration element is passed, not just StandardColumns,
                            // which matches the root-wrapped shape GetColumnXElementList returns.
                            dynamicReport.AddDataGridColumns(configElements);
                            foreach (var colorsList in configColumnsXele.Elements())
                            {
                                // Keeps only the columns that define a ColumnColor or a RowColor
                                // child. For example, a saved Bill Balance column with a RowColor
                                // child is added here, while a plain Date column is not.
                                if ((colorsList.Element("ColumnColor") != null || colorsList.Element("RowColor") != null) && colorsList.HasElements)
                                {
                                    colorsColumnXEle.Add(colorsList);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns is treated like having no
                            // configuration, so the built-in layout is used.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumns = configElements.Element("FormulaColumn");
                        if (FormulaColumns != null && FormulaColumns.HasElements)
                        {
                            // Only a FormulaColumn element with children is kept. An empty one
                            // leaves FormulaEle null, which turns off formula evaluation.
                            FormulaEle = FormulaColumns;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xeleg in xele.Elements())
                        {
                            if (xeleg.Name.ToString().Equals("GroupByKeys"))
                            {
                                // GroupByKeys and GroupByValues are read independently, and any
                                // other child of GroupByData is skipped.
                                keysList = gbh.GetKeysList(xeleg);
                            }
                            else if (xeleg.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleg);
                            }
                            else continue;
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list created in the constructor with the saved
                        // conditions.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                    else continue;
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        /// <summary>
        /// This method used for setting custom Column names and its styles 
        /// if there is no configuration for user for this view.
        /// </summary>
        /// <returns>returns XElement object</returns>
        public XElement GetColumnXElementList()
        {
            // The default layout has 28 columns, numbered 0 to 27, inside a
            // ReportConfigurationData root, the same shape as a saved configuration. Only the six
            // amount columns (bill value, bill balance and balance, each plain and "InCC") have
            // totals and group sums turned on. The Customer binding is captioned Supplier, and
            // several columns, such as the addresses, mobile and email, start hidden.
            string listXele = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='BillNo' ColumnName='Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Customer' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='7' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='PreExecutive' ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='21' Binding='BillValueInCC' ColumnName='Bill Value In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='BillBalance' ColumnName='Bill Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='23' Binding='BillBalanceInCC' ColumnName='Bill Balance In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='25' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='26' Binding='AgeBasedOnDate' ColumnName='Age Based On Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='27' Binding='AgeBasedOnDueDate' ColumnName='Age Based On Due Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            // The string is parsed on every call, so each caller gets its own new tree and changes
            // to it never reach other callers.
            return XElement.Parse(listXele);
        }

        /// <summary>
        /// This Event method is using for getting the values from Db based on given Input values.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colour styles are applied to rows and cells before the data is fetched, so the new
            // rows pick them up when they are bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // An as-at date and at least one checked account are both required. Otherwise a
            // message is shown and nothing is fetched.
            if (dpAsAt.SelectedDate.HasValue)
            {
                selAccountList = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                if (selAccountList != null && selAccountList.Count > 0)
                {
                    int all = 0;
                    // All is 1 when the checked entries include one named "All". For example,
                    // checking "All" with accounts 5 and 9 sends All="1" together with both
                    // account ids.
                    if (selAccountList.Where(x => x.Name.Equals("All") && x.Selected.Equals(true)).Count() > 0)
                    {
                        all = 1;
                    }
                    XElement xele1 = new XElement(("ReportData"));
                    // The date is sent as yyyy-MM-dd. Sales and receipt pending types, the
                    // supplier master type and the logged-in user id go along with it.
                    XElement optionsEle = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")),
                                                                  new XAttribute("PendingTypeId1", Convert.ToInt32(PendingType.Sales_Type)),
                                                                  new XAttribute("PendingTypeId2", Convert.ToInt32(PendingType.Receipt_Type)),
                                                                  new XAttribute("All", all),
                                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Supplier)),
                                                                  new XAttribute("UserId", LoginUserSession._userId));
                    xele1.Add(optionsEle);
                    foreach (ReportSelectionCommonMstData vdata in selAccountList)
                    {
                        // Only entries with a positive Id become MstData children. Entries with an
                        // Id of zero or less are sent only through the All flag.
                        if (vdata.Id > 0)
                        {
                            XElement xele2 = new XElement("MstData", new XAttribute("AccountId", vdata.Id));
                            optionsEle.Add(xele2);
                        }
                    }
                    // Calls the stored procedure with the ReportData element under the
                    // BillWiseAging transaction type. A null or empty result clears the whole
                    // screen.
                    string result = dch.GetResultFromDataBase(SPName.FUSP_GetBalancesAllReportList.ToString(), xele1, TransType.BillWiseAging.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        DateTime dtTo = Convert.ToDateTime(dpAsAt.SelectedDate);
                        XElement DaybookXele = XElement.Parse(result);
                        // Turns the returned XML into report rows, using the formula element and
                        // the as-at date.
                        List<BillWiseAgingData> bwagingDataList = _viewModel.GetBalancesAllReportDataList(DaybookXele, FormulaEle, dtTo);
                        // Order matters here: conditions filter the raw rows, grouping then merges
                        // what is left, and formulas run last on the grouped rows.
                        if (conditionsList.Count > 0)
                        {
                            bwagingDataList = gbh.GetConditionsDataList(bwagingDataList, conditionsList).Cast<BillWiseAgingData>().ToList();
                        }
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // A fresh BillWiseAgingData is passed to the grouping helper, and the
                            // result is cast back so later steps see report rows again.
                            bwagingDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(bwagingDataList, keysList, valuesList, new BillWiseAgingData()).Cast<BillWiseAgingData>().ToList();
                        }
                        if (FormulaEle != null)
                        {
                            // Stamps the summary's as-at date into the formula element before any
                            // row is evaluated.
                            ch.SetAsAtDate(FormulaEle, _viewModel._summaryData.AsAtDate);
                            // Select is lazy, so the ToList call is what actually runs
                            // GetFormulaXeleData on every row. Without it the formulas would never
                            // be applied.
                            bwagingDataList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        classList = bwagingDataList;

                        dynamicReport.dgReport.ItemsSource = classList;
                        // The summary is recalculated from the same list the grid shows, so the
                        // grid and the summary totals agree.
                        _viewModel.UpdateSummaryData(classList, FormulaEle);

                        // A successful fetch that returns no rows still leaves the grid without an
                        // items source.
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
                    msh.MessageBox(MessageType.Bool, "Please Select Account");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Bool, "Please Select AsAt Date.");
            }
        }

        /// <summary>
        /// This method used to clear the DataGrid
        /// </summary>
        private void ClearReportData()
        {
            // A new view model resets the summary and the account list together, so the options
            // panel is bound to the new summary right after.
            _viewModel = new BillWiseAgingViewModel();
            editTransactionCheking = false;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
            // Reloading the supplier list drops the previous check-box selections, and clearing
            // the text removes the shown selection.
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxSuppliersAccountList();
            comboAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            comboAccount.Text = string.Empty;
        }

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer in grid mode, using empty report rows as sample data.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Grid.ToString());
            npd.PrintDesignProcess(new BillWiseAgingData(), new BillWiseAgingData(), new BillWiseAgingData(), PrintMode.Grid.ToString());
        }

        public bool PrintReport()
        {
            // Prints through the configuration helper with the grid, the default layout, the saved
            // columns, the formulas and the summary. The helper's result is returned as is.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Uses the default layout and the saved StandardColumns but not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with its header and summary under the menu item's name, and returns
            // the helper's result string.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used. The exported file is built from the same grid,
            // summary and layout as ExportReport.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }



        public bool SaveConfigSettings()
        {
            // Saves the current grid layout measured against the default columns, and always
            // reports success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            // Resets the date to now and the combo selection before ClearReportData rebuilds the
            // view model and the account list.
            dpAsAt.SelectedDate = System.DateTime.Now;
            comboAccount.SelectedValue = new CommonMstData();
            ClearReportData();
        }

        /// <summary>
        /// This method used to clear the DataGrid and Add One New Row if Parties count is Zero.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Leaves the grid without an items source, so it shows no rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() takes the Column elements under StandardColumns in the default
            // layout. These are merged with the user's required columns to choose which fields the
            // pivot can use.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column merge as the pivot. An empty BillWiseAgingData is also passed to the
            // chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new BillWiseAgingData());
        }
        public void SMSReport()
        {
            // Sends the grid and summary through the SMS helper using the default layout and
            // formulas.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper _blkHelper = new BulkEmailHelper();
            // Unlike the single email, this also passes classList, the rows behind the grid.
            _blkHelper.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        private void comboAccount_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                CustomComboWithCheckBox comboBox = sender as CustomComboWithCheckBox;
                if (comboBox != null)
                {
                    // Replaces the view model's list with the combo's items. If the items source
                    // is not a List of ReportSelectionCommonMstData, the cast yields null and the
                    // label is cleared.
                    _viewModel.ComboCheckBoxAccountList = comboBox.ItemsSource as List<ReportSelectionCommonMstData>; 
                    if (_viewModel.ComboCheckBoxAccountList != null && _viewModel.ComboCheckBoxAccountList.Count() > 0)
                    {
                        var strArray = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected.Equals(true)).Select(x => x.Name).ToList();
                        if (strArray != null && strArray.Count() > 0)
                        {
                            _viewModel._summaryData.Customer = string.Empty;
                            // When "All" is among the checked names, the label shows just "All"
                            // and the individual names are ignored.
                            if (strArray.Contains("All"))
                            {
                                _viewModel._summaryData.Customer = "All";
                            }
                            else
                            {
                                foreach (var str in strArray)
                                {
                                    // Each name is put in front of the text built so far. Checking
                                    // A, B and C gives "A", then "B,A", then "C,B,A".
                                    if (!string.IsNullOrEmpty(_viewModel._summaryData.Customer)) _viewModel._summaryData.Customer = str + "," + _viewModel._summaryData.Customer; else _viewModel._summaryData.Customer = str;
                                }
                            }
                            lblAccounts.Text = _viewModel._summaryData.Customer;
                        }
                        else
                        {
                            _viewModel._summaryData.Customer = string.Empty;
                            lblAccounts.Text = _viewModel._summaryData.Customer;
                        }
                    }
                    else
                    {
                        _viewModel._summaryData.Customer = string.Empty;
                        lblAccounts.Text = _viewModel._summaryData.Customer;
                    }
                }
                else
                {
                    _viewModel._summaryData.Customer = string.Empty;
                    lblAccounts.Text = _viewModel._summaryData.Customer;
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the label is shown as an error message instead of
                // being thrown further.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
    }
}
