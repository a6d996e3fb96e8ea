/*
 * A WPF report control that lists books received from students between two dates, built from a
 * stored report configuration or, when none exists, from a built-in column layout. The constructor
 * loads the user's required columns, then ApplyingConfiguration reads the configuration into grid
 * columns, colour columns, a formula element, group-by keys and values, and filter conditions.
 * These fields are the state shared by the rest of the control. The View button validates the
 * dates and fetches rows through DataConnHelper. It then applies conditions, grouping and formulas
 * in that order before binding the grid. The IReport members and the pivot and chart buttons pass
 * the grid, summary data and column layouts to ConfigurationHelper or related helpers.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for BooksReceivedfromStudentReportUC.xaml
    /// </summary>
    public partial class BooksReceivedfromStudentReportUC : UserControl, IReport
    {
        #region local variables Declaration
        /// <summary>
        /// Menu item the control was opened for; its id selects the stored configuration and its
        /// name is used as the export and email title.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the options panel; ClearReportData replaces the whole
        /// instance, so read it through this field rather than caching it.
        /// </summary>
        private EduMgmtLibraryManagementReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after filtering, grouping and formulas; it is the same
        /// list object given to ItemsSource.
        /// </summary>
        private List<EduMgmtLibraryManagementReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element, and every
        /// formula step checks for null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Starts empty rather than null, so the Count check before filtering is always safe.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Configured StandardColumns element, or null when the configuration has none; print
        /// methods receive it alongside the default layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration, which runs before the
        /// constructor stores it in Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private MSGHelper msh;
        #endregion




        #region Constructor
        /// <summary>
        /// The steps below depend on their order. The user's required columns must be loaded before
        /// ApplyingConfiguration, which merges them with the column definitions. The options panel
        /// is bound only after the view model exists.
        /// </summary>
        public BooksReceivedfromStudentReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _viewModel = new EduMgmtLibraryManagementReportViewModel();
            classList = new List<EduMgmtLibraryManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += StockReceivedFromBranchReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Tag receives the colour-column element built by ApplyingConfiguration, not the
            // field's initial value.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// When the control is loaded, ConfigurationHelper applies its focus handling to the
        /// options panel.
        /// </summary>
        private void StockReceivedFromBranchReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// This constructor does no setup: InitializeComponent is not called and the helper fields
        /// stay null, so only the menu-item constructor gives a usable control.
        /// </summary>
        public BooksReceivedfromStudentReportUC()
        {
        }

        /// <summary>
        /// Each child of the configuration root is matched by name, and unknown names are ignored.
        /// If the configuration has children but no StandardColumns, this method adds no grid
        /// columns. Without any configuration, the built-in layout is used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var rcelement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (rcelement != null && rcelement.HasElements)
            {
                foreach (var item in rcelement.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reading the first StandardColumns child by name gives the same element
                        // as item when it appears once.
                        XElement colsEle = rcelement.Element("StandardColumns");
                        configColumnsListXEle = colsEle;
                        if (colsEle != null && colsEle.HasElements)
                        {
                            // User-required columns are merged with the configured columns before
                            // the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, colsEle.Elements().ToList()));

                            foreach (var colColors in colsEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected;
                                // btnView_Click later uses this set to style the grid cells.
                                if (colColors.Element("ColumnColor") != null && colColors.HasElements)
                                {
                                    colorsColumnXEle.Add(colColors);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the Column
                            // elements of the built-in layout, found two levels below its root.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaXele = rcelement.Element("FormulaColumn");
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            FormulaEle = FormulaXele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var groupby in item.Elements())
                        {
                            if (groupby.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values are read independently, so a GroupByData element
                                // with only one of them leaves the other list as it was.
                                keysList = gbh.GetKeysList(groupby);
                            }
                            else if (groupby.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupby);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Cell styles are assigned from the colour columns before the data is loaded and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both date strings must be non-empty before querying. Rows are filtered by the
        /// conditions, then grouped, and then the formulas are applied. Grouping therefore sees
        /// only the rows that passed the filter.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built from this report's menu id and the two dates
                // formatted as yyyyMMdd.
                var ele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.BooksReceivedfromStudentReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Each fetched row is cast to the report data type; the stored procedure name and
                // transaction type are passed as strings.
                var classList1 = dch.GetReportDataList(SPName.USP_GET_EDUMGMT_LIBRARYMANAGEMENT_REPORT.ToString(), ele, TransType.BOOKSRECEVEDFROMSTUDENT.ToString(), new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();
                if (classList1 != null && classList1.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        classList1 = gbh.GetConditionsDataList(classList1, conditionsList).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList1 = gbh.GroupingTheGivenListByUsingKeysAndValues(classList1, keysList, valuesList, new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for every row. The list it returns is
                        // not kept, so only what GetFormulaXeleData changes on each row object
                        // reaches the grid.
                        var formulaData = classList1.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = classList1;
                    // ItemsSource is cleared first so the grid drops its previous binding before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The fetched list was non-empty, but the filter or grouping can still leave
                    // zero rows; in that case the grid is left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else { ClearReportData(); }

            }
            else
            {
                // The message depends on the date pickers, not on the view-model strings that
                // failed the check. Both pickers empty gives the combined prompt. A From date
                // alone asks for the To date, and any other case asks for the From date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.INFORMATION, "Please Select From Date.");

                }

            }
        }

        /// <summary>
        /// Builds the default layout of 41 Column elements (RNo 0 to 40). Some columns get a TypeId
        /// taken from an MstTypeId value converted to int. Only Qty and QtyInBase have Total,
        /// GroupSum and TotalSum set to 1. Columns with IsHidden='1' start hidden. The XML is
        /// parsed on every call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var GetfullXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='AgainstVNo' ColumnName='Against V No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='AgainstVDate' ColumnName='Against V Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH).ToString() + "'  /><Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BRANCHZONE).ToString() + "'   /><Column RNo='9' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CURRENCYTYPE).ToString() + "' /><Column RNo='10' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.EXCHANGERATETYPE).ToString() + "' /><Column RNo='11' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LOCATION).ToString() + "'   /><Column RNo='13' Binding='Student' ColumnName='Student' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.STUDENT).ToString() + "'  /><Column RNo='14' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Class' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CLASS).ToString() + "'  /><Column RNo='16' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SCHOOLSECTION).ToString() + "'  /><Column RNo='17' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.PRODUCT).ToString() + "'/><Column RNo='19' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='21' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='22' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='27' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='29' Binding='BaseUnit' ColumnName='BaseUnit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UNIT).ToString() + "' /><Column RNo='30' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UNIT).ToString() + "' /><Column RNo='31' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='32' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='33' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='34' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.EXECUTIVE).ToString() + "' /><Column RNo='35' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='36' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='37' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='38' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='39' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='40' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(GetfullXml);
        }
        #endregion


        #region IReport Implementation

        public int ReportID { get; set; }

        /// <summary>
        /// These members return fixed values and do not depend on the report's state.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer is opened in Listing mode with blank instances of the report data
            // type.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            ph.PrintDesignProcess(new EduMgmtLibraryManagementReportData(), new EduMgmtLibraryManagementReportData(), new EduMgmtLibraryManagementReportData(), PrintMode.Listing.ToString());
        }
        public bool PrintReport()
        {
            // Printing receives both the built-in layout and the configured columns, which are
            // null when the configuration has no StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // The export uses the bound grid with the summary data source and the options panel,
            // and uses the menu item name as its title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // The email path builds the export the same way as ExportReport and also passes the
            // menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // Within this method, this local ch hides the ConfigurationHelper field.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // The method returns true whatever the layout helper does.
            return true;
        }
        public void RefreshReport()
        {

        }
        /// <summary>
        /// Both pickers are reset to the current date before the grid and the view model are
        /// cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        #region ClearReport

        private void ClearReportData()
        {
            // A fresh view model discards the previous summary, and spOptions is rebound so the
            // panel edits the summary that later View clicks read.
            _viewModel = new EduMgmtLibraryManagementReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, then the shared row list is emptied.
            classList.Clear();
        }
        #endregion

        #endregion

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the user-required columns merged with the built-in layout, not the
            // configured StandardColumns, together with the current grid and formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart gets the same column set as the pivot, plus a blank row instance of the
            // report data type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtLibraryManagementReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print receives the built-in layout together with the configured columns,
            // which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
