/*
 * Loads a date-range report into a dynamic data grid, with rows that carry student, class, section
 * and product columns. At construction the saved report configuration is read once to pick the
 * grid columns, cell colours, formula columns, grouping keys and values, and row conditions, and
 * every later View click reuses these fields. A View click checks both dates, builds a filter
 * element and fetches rows from a stored procedure. It then narrows the rows by conditions, groups
 * them, applies formulas and binds the result. Printing, export, email, pivot and chart calls hand
 * the grid, the built-in column layout and the formula element to ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for BooksIssuetoStudentReportUC.xaml
    /// </summary>
    public partial class BooksIssuetoStudentReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor. It supplies the id and name used for config lookup,
        /// printing and export, and is also stored in dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds _summaryData, which backs spOptions and supplies the yyyyMMdd date strings checked
        /// before every fetch; ClearReportData replaces the whole object.
        /// </summary>
        private EduMgmtLibraryManagementReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Last list bound to the grid. Each successful fetch replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<EduMgmtLibraryManagementReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved config has a FormulaColumn element with children, and null
        /// otherwise. A null value is passed on as-is to the print, export, pivot and chart calls.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values read from GroupByData. Grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions read from the config's Conditions element; an empty list skips the
        /// condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the config has none. It is handed to the
        /// print calls alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// ApplyingConfiguration replaces this with a fresh Columns element holding every
        /// configured column that has a ColumnColor child. Each View click builds the grid's cell
        /// styles from it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Columns this user needs. They are merged with the configured or default column list
        /// whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// The user's required columns must be read before ApplyingConfiguration, which merges them
        /// into the grid columns. Tag is assigned after that call, so the control exposes the
        /// colour element ApplyingConfiguration built rather than the one from the field
        /// initializer.
        /// </summary>
        public BooksIssuetoStudentReportUC(LandevelMenuItemData fmData)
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
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the option panel to the summary object whose date strings gate each fetch.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += StockTransferToBranchReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle;
        }
        /// <summary>
        /// To Focus the first Control appears in the User Control.
        /// </summary>
        private void StockTransferToBranchReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// The Default Constructor for the class.
        /// </summary>
        public BooksIssuetoStudentReportUC()
        {
        }
        /// <summary>
        /// Walks the top-level children of the saved config and fills the column, colour, formula,
        /// grouping and condition fields, ignoring any other element names. With no config, or a
        /// config with no children, the grid gets the built-in layout merged with the user's
        /// required columns. A config that has children but no StandardColumns element adds no grid
        /// columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xmldata = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");
            if (xmldata != null && xmldata.HasElements)
            {
                foreach (XElement element in xmldata.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child. If the config repeats
                        // that element, each repeat re-adds the first one's columns.
                        XElement CredecsEle = xmldata.Element("StandardColumns");
                        configColumnsListXEle = CredecsEle;
                        if (CredecsEle != null && CredecsEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, CredecsEle.Elements().ToList()));
                            foreach (XElement clrele in CredecsEle.Elements())
                            {
                                // A ColumnColor child already implies HasElements. Each column
                                // matching this test is collected for cell colouring.
                                if (clrele.Element("ColumnColor") != null && clrele.HasElements)
                                {
                                    colorsColumnXEle.Add(clrele);
                                }
                            }                           
                        }
                        else
                        {
                            // When StandardColumns is present but empty, the grid falls back to
                            // the Column elements of the built-in layout, reached two levels down
                            // (root, StandardColumns, Column).
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColList = xmldata.Element("FormulaColumn");
                        if (FormulaColList != null && FormulaColList.HasElements)
                        {
                            FormulaEle = FormulaColList;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read, and a later
                        // duplicate overwrites an earlier one.
                        foreach (XElement groupByEle in element.Elements())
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
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// This Method calls the GetReportValuesWhenViewClick() method to get and apply the data to the Controls
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied to the grid before the fetch, using the colour columns
            // gathered at construction.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// This Method is used to get the filter from the method GetReportFilterXElement and use that Filter Condition to apply on to the stored procedure and get the required data.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both yyyyMMdd strings must be non-empty. Otherwise nothing is fetched and a message
            // names the missing date.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the fixed BooksIssuetoStudentRpt menu-item enum value,
                // not from _menuItemId, plus the two date strings.
                XElement root = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.BooksIssuetoStudentRpt), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Every returned object is cast to the report row type; Cast throws
                // InvalidCastException if any item has another type.
                List<EduMgmtLibraryManagementReportData> nominalReportDataList = dch.GetReportDataList(LandevelEnums.SPName.spGetEduLibraryManagementReportData.ToString(), root, LandevelEnums.TransType.BooksIssuetoStudentRpt.ToString(), 
                    new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();

                if (nominalReportDataList != null && nominalReportDataList.Count > 0)
                {
                    // Conditions are applied first, so grouping sees only matching rows.
                    if (conditionsList.Count > 0)
                    {
                        nominalReportDataList = gbh.GetConditionsDataList(nominalReportDataList, conditionsList).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }
                    // keysList may be empty; whether grouping runs depends only on valuesList
                    // having entries.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        nominalReportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(nominalReportDataList, keysList, valuesList, new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called
                        // once per row in order. The list ToList returns is not kept, and the rows
                        // bound below are the same objects.
                        nominalReportDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = nominalReportDataList;
                    // Nulling ItemsSource first detaches the previous list before the new one is
                    // bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The procedure can return rows that all drop out during condition filtering
                    // or grouping. In that case the grid is left with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty result resets the view model and the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers, not from the strings. Both pickers
                // empty asks for both dates, and a From date present asks for To; otherwise the
                // message asks for From. For example, From set and To empty gives "Please Select
                // To Date."
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Builds the default column layout: one StandardColumns element holding 39 Column
        /// elements, RNo 0 to 38. TypeId attributes are filled in from MstTypeId enum values at
        /// runtime. Only Qty and QtyInBase have 1 in Total, GroupSum and TotalSum. The string is
        /// parsed on each call, so every caller gets a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.Branch)+ "' /><Column RNo='6' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.BranchZon)+ "' /><Column RNo='7' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.Currency)+ "' /><Column RNo='8' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.ExchangeRateType)+ "' /><Column RNo='9' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.Location)+ "' /><Column RNo='11' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.StorageBin)+ "' /><Column RNo='12' Binding='Student' ColumnName='Student' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"+ Convert.ToInt32((LandevelEnums.MstTypeId.Student))+ "'  /><Column RNo='13' Binding='AdmissionNo' ColumnName='AdmissionNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Class' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"+Convert.ToInt32((LandevelEnums.MstTypeId.Class))+"'  /><Column RNo='15' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"+ Convert.ToInt32((LandevelEnums.MstTypeId.Section))+"'  /><Column RNo='16' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='18' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='20' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='21' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='27' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='BaseUnit' ColumnName='BaseUnit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.BaseSizeUnit) +"' /><Column RNo='29' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32 (LandevelEnums.MstTypeId.BaseSizeUnit ) +"' /><Column RNo='30' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='31' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='32' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='33' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32( LandevelEnums.MstTypeId.Executive )+ "' /><Column RNo='34' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='35' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='36' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='37' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='38' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xml);
        }
        public int ReportID { get; set; }
        /// <summary>
        /// Returns the fixed value 1 on every call.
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
            // Print design uses classic printing mode and passes three empty row instances as the
            // sample objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.ClassicPrinting.ToString());
            pdh.PrintDesignProcess((object)new EduMgmtLibraryManagementReportData(), (object)new EduMgmtLibraryManagementReportData(), (object)new EduMgmtLibraryManagementReportData(), ValdaVio.PrintMode.ClassicPrinting.ToString());
        }
        public bool PrintReport()
        {
            // Printing takes the built-in layout together with the saved StandardColumns (which
            // may be null), the formula element, the summary data and the option panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export passes the grid with both _summaryDataSource and _summaryData and returns the
            // helper's string unchanged.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Email goes through the same listing-report export inputs, with the menu item id
            // added.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Returns true whatever DynamicConfigurationInReportsLayOut does, unless it throws.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        /// <summary>
        /// Both pickers are set to the current date and time before the data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        // ClearReportData
        private void ClearReportData()
        {
            // A new view model is created rather than reset, so spOptions must be rebound to its
            // summary object or it would keep showing the old one.
            _viewModel = new EduMgmtLibraryManagementReportViewModel();
            spOptions.DataContext =  _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only the grid source is cleared; classList and the summary data are kept.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region Chart and Pivot Processing..

        /// <summary>
        /// Pivot uses the user's required columns merged with the built-in layout, not the saved
        /// StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }


        /// <summary>
        /// Chart uses the same column set as pivot and adds an empty row instance.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtLibraryManagementReportData());

        }

        /// <summary>
        /// Advanced print takes the built-in layout and the saved StandardColumns but not
        /// FormulaEle.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
