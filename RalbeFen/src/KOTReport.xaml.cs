/*
 * Hosts a date-filtered line-item report built from a column layout that is either saved for this
 * menu item or taken from a built-in default. The constructor loads the user's required columns
 * and then reads the saved layout, formula, group-by and condition settings into fields. The View
 * click runs a stored procedure for the chosen dates, maps status and split codes to text, then
 * filters, groups and applies formulas before binding the rows to the grid. The print, export,
 * email, pivot, chart and save members hand the grid, the default layout and the loaded settings
 * to helper classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using TalleTor.Helpers;
using PrivoLia;
using GarlaRex;
using System.Data.SqlClient;
using ValdaVio;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using FensaLia;
using FenlaTra.Helpers;
using TalleTor.Constants;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTReport.xaml
    /// </summary>
    public partial class KOTReport : UserControl, IReport
    {
        #region Properties
        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId and MenuItemName identify this
        /// report to the configuration, print and export helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Supplies the date summary bound to spOptions, builds the filter and turns result XML
        /// into row objects; ClearReportData replaces it, so code must read it through this field
        /// and not keep a copy.
        /// </summary>
        private DynamicRestaurantReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; the View click replaces the list and ClearReportData
        /// empties it.
        /// </summary>
        private List<PrivoLia.DynamicRestaurantReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Null unless the saved layout has a FormulaColumn element with children; the View click
        /// applies its formulas to each row only when it is set.
        /// </summary>
        private XElement FormulaEle;

        /// <summary>
        /// The initializer is replaced with a "Columns" element when the constructor runs
        /// ApplyingConfiguration, so the "ColumnsData" value is never seen after construction.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by key and value lists start empty and are replaced by the GroupByData settings;
        /// grouping runs only when the value list has items.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row conditions from the saved Conditions element; an empty list means rows are shown
        /// unfiltered.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Holds the saved StandardColumns element and stays null when no saved columns exist; the
        /// print helpers receive it next to the default layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private MSGHelper msh;


        public int ReportID { get; set; }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the UserControl class
        /// </summary>
        public KOTReport(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first because every later step touches named XAML
            // elements such as spOptions and dynamicReport.
            InitializeComponent();
            _fmData = fmData;
            // Cached separately because the print, email and design members pass the id on its
            // own.
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be loaded before ApplyingConfiguration, which merges this list with the saved
            // or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Fills the grid columns and the formula, group-by, condition and color fields from
            // the saved layout.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Set after ApplyingConfiguration so Tag holds the "Columns" element built there, not
            // the field's initial value.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Parameterless constructor; it loads no XAML and sets no fields.
        /// </summary>
        public KOTReport()
        {
        }

        #endregion Constuctor

        /// <summary>
        /// Numbers rows from one: the first row has index 0 and gets header "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved layout and dispatches on each top-level child by name; unknown names are
        /// ignored, and columns are added only from StandardColumns or from the defaults when no
        /// saved data exists.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Null or an element with no children means nothing is saved for this menu item, which
            // sends control to the default layout at the end.
            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (var element in configDataXEle.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looked up by name on the parent, so the first StandardColumns element is
                        // used, not necessarily the loop's current element.
                        XElement customColumnsListXEle = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = customColumnsListXEle;


                        if (customColumnsListXEle != null && customColumnsListXEle.HasElements)
                        {
                            // The grid gets the user's required columns combined with the saved
                            // column definitions.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, customColumnsListXEle.Elements().ToList()));
                            foreach (var xEle in customColumnsListXEle.Elements())
                            {
                                // Only column definitions with a ColumnColor child are kept;
                                // btnView_Click passes this set to the cell style step.
                                if (xEle.Element("ColumnColor") != null && xEle.HasElements)
                                {
                                    // Adding an element that already has a parent makes XElement
                                    // copy it, so the saved layout tree is left as it was.
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // layout: root, then StandardColumns, then each Column element.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        var xEle = configDataXEle.Element("FormulaColumn");
                        // A FormulaColumn with no children leaves FormulaEle as it was, so
                        // formulas stay off.
                        if (xEle != null && xEle.HasElements)
                        {
                            FormulaEle = xEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read from separate child elements, and either can be
                        // missing; a missing one keeps its previous list.
                        foreach (var ele in element.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the condition list used to filter rows after each query.
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                // No saved data: the columns come from the default layout, two levels below the
                // root.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Get The Config Elements
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {

            // This is the built-in default layout, used when nothing is saved and as the base for
            // print, export, pivot, chart and saving. RNo fixes the column order. IsHidden='1'
            // columns start hidden. The quantity and amount columns, RNo 35, 36 and 38 to 40,
            // carry Total, GroupSum and TotalSum of 1, so they are summed. The TypeId attributes
            // are taken from LandevelEnums.MstTypeId values.
            string configElement = ""
                                    + " <ReportConfigurationData> <StandardColumns>"
                                    + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />"
                                    + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='2' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                    + "<Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch).ToString() + "'/>"
                                    + "<Column RNo='4' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location).ToString() + "'/>"
                                    + "<Column RNo='5' Binding='StorageBin' ColumnName='Storage Bins' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.StorageBin).ToString() + "'/>"
                                    + "<Column RNo='6' Binding='IsRoom' ColumnName='Is Room' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='7' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='8' Binding='TableNo' ColumnName='Table' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='9' Binding='Split' ColumnName='Split' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='10' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Section).ToString() + "'/>"
                                    + "<Column RNo='11' Binding='KOTUser' ColumnName='KOT User' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='12' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList).ToString() + "'/>"
                                    + "<Column RNo='13' Binding='Waiter' ColumnName='Waiter' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Waiter).ToString() + "'/>"
                                    + "<Column RNo='14' Binding='Captain' ColumnName='Captain' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Captain).ToString() + "'/>"
                                    + "<Column RNo='15' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='16' Binding='CustomerName' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='17' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='18' Binding='Address' ColumnName='Address' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='19' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='130' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"

                                    + "<Column RNo='20' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                                    + "<Column RNo='21' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='22' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='23' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='24' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='25' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Brand).ToString() + "'/>"
                                    + " <Column RNo='26' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Category).ToString() + "'/>"
                                    + " <Column RNo='27' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategory).ToString() + "'/>"
                                    + " <Column RNo='28' Binding='RCostCentre' ColumnName='RCost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.RCostCentre).ToString() + "' />"
                                    + "<Column RNo='29' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Type).ToString() + "'/>"
                                    + " <Column RNo='30' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubType).ToString() + "'/>"
                                    + " <Column RNo='31' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Style).ToString() + "'/>"
                                    + " <Column RNo='32' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Variant).ToString() + "'/>"
                                    + " <Column RNo='33' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit).ToString() + "'/>"
                                    + "<Column RNo='34' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"

                                    + "<Column RNo='35' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                                    + "<Column RNo='36' Binding='QtyInBase' ColumnName='QtyInBase' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                                    + "<Column RNo='37' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='38' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                                    + "<Column RNo='39' Binding='NLC' ColumnName='NLC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                                    + "<Column RNo='40' Binding='NLCAmount' ColumnName='NLC Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"

                                    + "<Column RNo='41' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='130' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                                    + "<Column RNo='42' Binding='Status' ColumnName='Status' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"


                                    + "</StandardColumns> </ReportConfigurationData> ";
            // A new tree is parsed on every call, so callers can change the result without
            // affecting the next caller.
            return XElement.Parse(configElement);
        }

        #region Events

        /// <summary>
        /// Generating Report with Details and Group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Color styles are applied to the grid before the rows load, using the colored columns
            // picked in ApplyingConfiguration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        #endregion Events

        #region Methods

        /// <summary>
        /// Runs the query for the chosen date range and takes rows through code-to-text mapping,
        /// conditions, grouping and formulas in that order, so conditions see raw rows and formulas
        /// see grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {


            // Both formatted dates must be present; otherwise a warning explains which date picker
            // is missing a value.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                string spName = string.Empty;
                // The view model builds the filter from the picker dates and returns the chosen
                // procedure name in spName, picking between the KOT and temporary KOT procedure
                // names passed here.
                XElement filter = _viewModel.GetReportFilterXElementWithTime(2755, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToString(LandevelEnums.SPName.UFN_KOTReport), Convert.ToString(LandevelEnums.SPName.UFN_TempKOTReport), out spName);
                string result = dch.GetResultFromDataBase(spName, filter, Convert.ToString(LandevelEnums.TransType.DynamicRestaurantReport));
                // An empty result clears the grid and the summary instead of parsing.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    List<DynamicRestaurantReportData> list = _viewModel.GetReportDataList(resultXEle, FormulaEle);
                    if (list != null)
                    {
                        // Select is used only for its side effect: ToList forces the lambda over
                        // every row, the rows change in place and the returned list is discarded.
                        list.Select(x => {
                        // Split codes are mapped to letters only for rows with TemporaryTable 0;
                        // other rows keep the value as returned.
                        if(x.TemporaryTable == 0)
                        {
                            x.Split = GetSplitName(x.Split);
                        }
                        // Status codes are mapped for every row, e.g. "2" becomes "Prepared".
                        x.Status = GetStatus(x.Status);
                        return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Keeps only rows matching the saved conditions, then casts the helper's
                        // result back to the row type.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                    }

                    // Grouping needs a non-null key list and at least one value column; the
                    // summary XML replaces resultXEle.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        resultXEle = gbh.GetSummaryDataList(list, keysList, valuesList);
                        List<XElement> xElelist = resultXEle.Elements("Data").ToList();
                        // If the summary has no Data elements the ungrouped list stays, so an
                        // empty grouping never blanks rows that passed the conditions.
                        if (xElelist != null && xElelist.Count > 0)
                        {
                            list = new List<DynamicRestaurantReportData>();
                            foreach (var xEle in xElelist)
                            {
                                // Each Data element becomes one summary row, e.g. one row per key
                                // combination with its summed values.
                                DynamicRestaurantReportData data = _viewModel.GetReportData(xEle);
                                list.Add(data);
                            }
                        }
                    }

                    if (FormulaEle != null)
                    {
                        // Runs after grouping so formula columns are computed from the values
                        // actually shown; as above, ToList forces the in-place updates.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);

                            return x;
                        }).ToList();
                    }

                    classList = list;
                    // Setting ItemsSource to null first makes the grid rebind even when the same
                    // list instance is assigned.
                    dynamicReport.dgReport.ItemsSource = null; //To refresh grid.
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result list only clears the grid source; the view model is left as
                    // it is.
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
                // The text checks above test the summary's date strings, but the message is chosen
                // from the pickers: neither set, only From set, or only To set.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Turns the status code into text: "1" gives "Take Up", "2" gives "Prepared", and "0",
        /// null, empty or any other code gives an empty string.
        /// </summary>
        private string GetStatus(string statusId)
        {
            string status = string.Empty;

            if (!string.IsNullOrEmpty(statusId))
            {
                if (statusId == "1")
                    status = "Take Up";
                else if (statusId == "2")
                    status = "Prepared";
                else if (statusId == "0")
                    status = "";
            }

            return status;
        }

        /// <summary>
        /// Turns the split code into a letter: "1" to "4" give "A" to "D"; "0", null, empty or any
        /// other code gives an empty string, e.g. "5" shows blank.
        /// </summary>
        private string GetSplitName(string splitId)
        {
            string split = string.Empty;

            if (!string.IsNullOrEmpty(splitId))
            {
                if (splitId == "1")
                    split = "A";
                else if (splitId == "2")
                    split = "B";
                else if (splitId == "3")
                    split = "C";
                else if (splitId == "4")
                    split = "D";
                else if (splitId == "0")
                    split = "";
                    
            }

            return split;
        }

        #endregion Methods
        #region IReports

        /// <summary>
        /// Returns the constant 1 and reads no state.
        /// </summary>
        public int ReportOptions()
        {

            return 1;
        }

        /// <summary>
        /// Returns true whatever state the report is in.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print design helper for this menu item in preview mode.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, Convert.ToString(PrintMode.PREVIEW));
            // Three blank row objects are passed, so the designer works from the row type rather
            // than from loaded data.
            pdh.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), Convert.ToString(PrintMode.PREVIEW));
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved columns, which are null when nothing
            // was saved, along with the grid and the date summary.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {

            // Exports the grid with the header and summary, titled by the menu item name; the
            // helper's string result is returned unchanged.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the email helper gets the same grid, layout and
            // summary inputs as the export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item, using the default layout as the
            // base, then returns true regardless of the outcome.
            ConfigHelperForTrans updateConfigSettings = new ConfigHelperForTrans();

            updateConfigSettings.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        /// <summary>
        /// Empty body: the report is refreshed only through the View button.
        /// </summary>
        public void RefreshReport()
        {

        }


        /// <summary>
        /// Resets both pickers to the current date and time, then clears rows and summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model drops the previous summary, and spOptions must be rebound to it or it
        /// would keep showing the old one.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list in place after unbinding the grid, so the grid is not bound to it
            // while it empties.
            classList.Clear();
        }
        /// <summary>
        /// Despite its name it only unbinds the grid; no placeholder row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// The Click Event for Pivot Button to Show the Pivot Window with  Multiple Fields by In Report
        /// to Apply In Rows, Columns, Summary and Filter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Gives the pivot window the required and default columns plus the grid, summary and
            // formulas; the default layout is parsed twice in this call.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {

            // Same inputs as the pivot, plus a blank row object for the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());

        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport this passes neither FormulaEle nor the control itself, only the
            // grid host, both layouts and the summary.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
