/*
 * Builds a restaurant report that lists billed kitchen order lines for a date range and a set of
 * sections, shown in a dynamic grid that can be printed, exported, emailed, pivoted and charted.
 * The constructor reads the saved report configuration through ApplyingConfiguration, which fills
 * the grid columns, the colour columns, the formula element, the group-by keys and values and the
 * row conditions; GetColumnXElementList is the built-in column layout used wherever no
 * configuration exists. On View, GetReportValuesWhenViewClick asks the database for rows, reshapes
 * each row, then applies the conditions, the grouping and the formulas in that order before
 * binding the grid. The fields filled during construction are shared by every later call.
 */
using DevExpress.Utils;
using PrivoLia;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// KOTBillsDetailedReport.xaml
    /// </summary>
    public partial class KOTBillsDetailedReport : UserControl, IReport
    {
        #region Private Declaration

        /// <summary>
        /// Menu data passed to the constructor; it selects the saved configuration, the user's
        /// required columns and the menu name used by the export and email helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of the menu item id, passed to the print, design-print and email helpers.
        /// </summary>
        private int _menuItemId = 0;
        /// <summary>
        /// Holds the section list and the summary data that the date pickers bind to;
        /// ClearReportData replaces it with a new instance.
        /// </summary>
        private DynamicRestaurantReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid after the last View; ClearReportData empties it.
        /// </summary>
        private List<DynamicRestaurantReportData> classList;
        private ConfigurationHelper ch = null;
        /// <summary>
        /// Formula column configuration; stays null unless the saved configuration has a non-empty
        /// FormulaColumn element, and each formula step checks for null before use.
        /// </summary>
        private XElement FormulaEle = null;

        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; grouping runs only
        /// when both are set and at least one value exists.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Row conditions from the configuration; while empty, the condition filter in
        /// GetReportValuesWhenViewClick is skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Collects the configured columns that carry a ColumnColor child; ApplyingConfiguration
        /// replaces this element, and btnView_Click passes it to the cell style helper.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; passed to the
        /// print helpers with the default layout.
        /// </summary>
        private XElement configColumnsListXEle = null;
        /// <summary>
        /// Helper that reads the group-by and condition settings and later applies them to the
        /// rows.
        /// </summary>
        private ReportConfigGroupByHelper gbh = null;

        /// <summary>
        /// Columns the user must see, merged with the configured or default columns each time
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        DataConnHelper dch = null;
        /// <summary>
        /// Message helper used for the date prompts; it is set to its default value in the
        /// constructor.
        /// </summary>
        MSGHelper msh;
        #endregion

        #region DataGrid Header Number Method
        /// <summary>
        /// Setting Data Grid Header Number
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from one, so the row at index 0 shows "1" and the row at index 9 shows
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializing  controls and creating event
        /// </summary>
        public KOTBillsDetailedReport(LandevelMenuItemData fmData)
        {
            // The controls must exist before the code below sets data contexts and item sources
            // and adds grid columns.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            // Database helper used by GetReportValuesWhenViewClick to run the report procedure.
            dch = new DataConnHelper();

            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            spOptions.DataContext = _viewModel._summaryData;

            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // The section checklist is built once here, and again in ClearReportData; the View
            // handler reads the Selected flags from this same list.
            _viewModel.MultiSelectionSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            comboSection.ItemsSource = _viewModel.MultiSelectionSectionsList;

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Loaded before ApplyingConfiguration because every column-building call merges this
            // list in.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Builds the grid columns and reads the formula, grouping and condition settings; it
            // also replaces colorsColumnXEle.
            ApplyingConfiguration();
            // Binds the options panel again after configuration, to the summary data of the
            // current view model.
            spOptions.DataContext = _viewModel._summaryData;
            // Runs after ApplyingConfiguration so that Tag holds the "Columns" element filled with
            // colour columns, not the empty "ColumnsData" element from the field initializer.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Calls no InitializeComponent and creates no helpers, so every field without an
        /// initializer stays null.
        /// </summary>
        public KOTBillsDetailedReport()
        {
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Applying Configuration
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Loads the saved XML for this menu item; when it is null or has no child elements,
            // the grid gets the default layout merged with the required columns.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId); //KOT Bills Detailed Report

            colorsColumnXEle = new XElement("Columns");

            if (xele != null)
            {
                if (xele.HasElements)
                {
                    // Each top-level child is matched by name; unknown names are ignored, so a
                    // configuration with only a Conditions element adds no grid columns in this
                    // loop.
                    foreach (XElement item in xele.Elements())
                    {

                        if (item.Name.ToString().Equals("StandardColumns"))
                        {
                            // Reads the first StandardColumns child of the root, which is the
                            // current item when there is only one such element.
                            XElement tempXele = xele.Element("StandardColumns");
                            configColumnsListXEle = tempXele;
                            if (tempXele != null && tempXele.HasElements)
                            {
                                // Configured columns plus the user's required columns become the
                                // grid columns; then each column that has a ColumnColor child is
                                // copied into the colour list used for cell styling.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tempXele.Elements().ToList()));
                                foreach (var col in tempXele.Elements())
                                {
                                    if (col.Element("ColumnColor") != null)
                                    {
                                        if (col.HasElements)
                                        {
                                            colorsColumnXEle.Add(col);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An empty StandardColumns element falls back to the built-in
                                // layout; Elements().Elements() steps from the root through
                                // StandardColumns to its Column elements.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                            }
                        }
                        else if (item.Name.ToString().Equals("FormulaColumn"))
                        {
                            XElement tempXele = xele.Element("FormulaColumn");
                            if (tempXele != null && tempXele.HasElements)
                            {
                                // Kept only when it has child elements, so an empty FormulaColumn
                                // leaves FormulaEle null and no formula step runs.
                                FormulaEle = tempXele;
                            }
                        }
                        else if (item.Name.ToString().Equals("GroupByData"))
                        {
                            // Keys and values are read separately; if only one of them is present,
                            // the grouping condition in GetReportValuesWhenViewClick decides
                            // whether grouping happens.
                            foreach (XElement subItem in item.Elements())
                            {
                                if (subItem.Name.ToString().Equals("GroupByKeys"))
                                    keysList = gbh.GetKeysList(subItem);
                                else if (subItem.Name.ToString().Equals("GroupByValues"))
                                    valuesList = gbh.GetValuesList(subItem);
                            }
                        }
                        else if (item.Name.ToString().Equals("Conditions"))
                            conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
                else
                {
                    // A configuration root with no children is handled like a missing
                    // configuration.
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returning Column XElement List for dynamically adding columns in data grid.
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of one StandardColumns element whose Column entries run from RNo 0
            // to RNo 66. Binding names the data property, IsHidden='1' hides a column by default,
            // and Total, GroupSum and TotalSum mark the columns that are summed; TypeId comes from
            // the enum so those columns are tied to their master type.
            string colorCode = " <ReportConfigurationData> " +
  " <StandardColumns>" +
   "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' " +
  " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='0' />" +
     "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
 " <Column RNo='2' Binding='VoucherTime' ColumnName='Voucher Time' Caption='' DataType='Text' Width='150' IsHidden='1' " +
  " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
  " PivotType='2' />" +
  "<Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
  " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
  " PivotType='0' " +
  " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchesOU).ToString() + "' />" +
" <Column RNo='4' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' " +
 " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Locationss).ToString() + "'/>" +
     "<Column RNo='5' Binding='StorageBin' ColumnName='StorageBin' Caption='' DataType='Text' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' " +
     " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch_StorageBin).ToString() + "' />" +
    "<Column RNo='6' Binding='KOTNo' ColumnName='KOTNo' Caption='' DataType='Text' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
    " <Column RNo='7' Binding='IsRoom' ColumnName='Is Room' Caption='' DataType='Text' Width='100' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
   "  <Column RNo='8' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='150' IsHidden='1' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
   "<Column RNo='9' Binding='TableNo' ColumnName='Table' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='1' " +
    " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TableNo).ToString() + "'/>" +
   " <Column RNo='10' Binding='Split' ColumnName='Split' Caption='' DataType='Text' Width='150' IsHidden='1' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
    "<Column RNo='11' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' " +
    " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Section).ToString() + "'/>" +
   " <Column RNo='12' Binding='KOTUser' ColumnName='KOT User' Caption='' DataType='Text' Width='150' IsHidden='1' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
   "<Column RNo='13' Binding='Captain' ColumnName='Captain' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='2' " +
    " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Captain).ToString() + "'/>" +
  " <Column RNo='14' Binding='Waiter' ColumnName='Waiter' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' " +
   " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Waiters).ToString() + "'/>" +
   " <Column RNo='15' Binding='TaxClass' ColumnName='TaxClass' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' " +
    " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass).ToString() + "'/>" +
    "<Column RNo='16' Binding='PriceList' ColumnName='PriceList' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='2' " +
    " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList).ToString() + "'/>" +
     "<Column RNo='17' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='2' " +
   " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Party).ToString() + "'/>" +
      "<Column RNo='18' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
    "<Column RNo='19' Binding='IsNoCharge' ColumnName='Is No Charge' Caption='' DataType='Text' Width='100' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
     " <Column RNo='20' Binding='NCPercentage' ColumnName='No Charge %' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' />" +
      " <Column RNo='21' Binding='CustomerName' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' />" +
    "  <Column RNo='22' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='2' />" +
    "<Column RNo='23' Binding='Address' ColumnName='Address' Caption='' DataType='Text' Width='150' IsHidden='1' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
   " <Column RNo='24' Binding='NoOfPersons' ColumnName='No Of Persons' Caption='' DataType='Decimal' Width='150' IsHidden='1' " +
   " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
   " PivotType='3'/>" +
    "<Column RNo='25' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
    " <Column RNo='26' Binding='IsComplimentary' ColumnName='Is Complimentary' Caption='' DataType='Text' Width='150' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
      " <Column RNo='27' Binding='BodyTableNo' ColumnName='Body Table' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='1' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TableNo).ToString() + "'/>" +
      " <Column RNo='28' Binding='BodySplit' ColumnName='Body Split' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' />" +
      " <Column RNo='29' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='1' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PRODUCTS).ToString() + "'/>" +
       "<Column RNo='30' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' " +
       " Width='150' IsHidden='1' " +
       " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
       " PivotType='2' />" +
    "  <Column RNo='31' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' " +
     " Width='150' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
     " <Column RNo='32' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' " +
     " Width='150' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
     " <Column RNo='33' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
     " Width='150' IsHidden='1' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='2' />" +
     " <Column RNo='34' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BRANDS).ToString() + "'/>" +

     " <Column RNo='35' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Categories).ToString() + "'/>" +
       " <Column RNo='36' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategories).ToString() + "'/>" +

       " <Column RNo='37' Binding='RCostCentre' ColumnName='RCost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' " +
       " GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
       " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CostCentre).ToString() + "' />" +

     "<Column RNo='38' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PRODUCTTYPE).ToString() + "'/>" +
       " <Column RNo='39' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PRODUCTSUBTYPE).ToString() + "'/>" +
     " <Column RNo='40' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PRODUCTSTYLE).ToString() + "'/>" +
      " <Column RNo='41' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PRODUCTVARIANT).ToString() + "'/>" +

       " <Column RNo='42' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='150' IsHidden='0' " +
      " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
      " PivotType='2' " +
      " TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.UNITS).ToString() + "'/>" +
     "<Column RNo='43' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' " +
     " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
     " PivotType='3'/>" +
    " <Column RNo='44' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
     " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
     " PivotType='3' />" +
    " <Column RNo='45' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
   " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
   " PivotType='3'/>" +

  " <Column RNo='46' Binding='NLC' ColumnName='NLC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='3'/>" +

  " <Column RNo='47' Binding='NLCAmount' ColumnName='NLC Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='3'/>" +

   " <Column RNo='48' Binding='DiscRate' ColumnName='DiscRate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
    " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
    " PivotType='2' />" +
    " <Column RNo='49' Binding='DiscAmt' ColumnName='DiscAmt' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
   " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='2'/>" +

  " <Column RNo='50' Binding='AddlDiscRate' ColumnName='Addl DiscRate' Caption='' DataType='Rate' Width='150' IsHidden='1' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='51' Binding='AddlDisc' ColumnName='Addl Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

  " <Column RNo='52' Binding='TotalDisc' ColumnName='Total Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

   " <Column RNo='53' Binding='GrossMDisc' ColumnName='Gross-Disc' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='2'/>" +

  " <Column RNo='54' Binding='RowWiseServiceChargesRate' ColumnName='SC Rate' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='3'/>" +

  " <Column RNo='55' Binding='RowWiseServiceCharges' ColumnName='SC' Caption='' DataType='Amount' Width='150' IsHidden='1' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='3'/>" +

  " <Column RNo='56' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='57' Binding='STAmount' ColumnName='CGST' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

 " <Column RNo='58' Binding='EdCessRate' ColumnName='EdCessRate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='59' Binding='EdCess' ColumnName='EdCess' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

 " <Column RNo='60' Binding='SHEdCessRate' ColumnName='SHEdCessRate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='61' Binding='SHEdCess' ColumnName='SHEdCess' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

  " <Column RNo='62' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='63' Binding='VATAmt' ColumnName='SGST Amt' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='2'/>" +

  " <Column RNo='64' Binding='ServiceChargeRate' ColumnName='Service Charge Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
   " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
   " PivotType='2' />" +
  " <Column RNo='65' Binding='ServiceCharges' ColumnName='Service Charges' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
 " PivotType='3'/>" +

   " <Column RNo='66' Binding='NetAmount' ColumnName='NetAmt' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
  " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
  " PivotType='3'/>" +


    " </StandardColumns> " +
  " </ReportConfigurationData> ";

            // The string is parsed on every call, so each caller gets a new tree and changes made
            // by one caller do not reach another.
            return System.Xml.Linq.XElement.Parse(colorCode);
        }

        /// <summary>
        /// GetReportValuesWhenViewClick
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Only sections ticked in the checklist go into the filter; an empty selection is
            // passed on as an empty list.
            List<ReportSelectionCommonMstData> selectedList = _viewModel.MultiSelectionSectionsList.Where(x => x.Selected).ToList();

            // The query runs only when both dates in the summary data are filled; otherwise the
            // else branch tells the user which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                string filterSpName = string.Empty;
                // Builds the filter element from the report's menu id, the picker dates as
                // strings, the selected sections and two procedure names; filterSpName receives
                // the procedure name to run.
                XElement filterEle = _viewModel.GetKotBillsReportFilterXElementWithTime(Convert.ToInt32(LandevelEnums.MenuItemId.KOT_BILLS_DETAILED_REPORT), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, selectedList, LandevelEnums.SPName.FsPr_Sys_RES_KOTBILLSDETAILEDREPORT.ToString(), LandevelEnums.SPName.FsPr_Trn_Sys_GetKotBills.ToString(), out filterSpName);

                // Returns the result as an XML string; an empty result clears the report instead
                // of showing stale rows.
                string resultStr = dch.GetResultFromDataBase(filterSpName, filterEle, LandevelEnums.TransType.ReportData.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement itemsListXEle = XElement.Parse(resultStr);
                    // Turns the XML rows into report data objects and passes the formula element
                    // along.
                    List<DynamicRestaurantReportData> itemsList = _viewModel.GetReportDataList(itemsListXEle, FormulaEle);

                    if (itemsList != null)
                    {
                        // Select is lazy, so the ToList call is what makes these changes run on
                        // every row. A split id of "2" becomes "B", but only where TemporaryTable
                        // is 0.
                        itemsList.Select(x =>
                        {
                            if (x.TemporaryTable == 0)
                                x.Split = GetSplitName(x.Split);
                            return x;
                        }).ToList();

                        // Same split-name mapping for the body split, applied only where
                        // BodyTemporaryTable is 0.
                        itemsList.Select(x =>
                        {
                            if (x.BodyTemporaryTable == 0)
                                x.BodySplit = GetSplitName(x.BodySplit);
                            return x;
                        }).ToList();

                        // For rows with row-wise service charge, the charge and its rate move into
                        // the row-wise columns and the main fields are set to zero. For example,
                        // ServiceCharges 50 at rate 10 becomes RowWiseServiceCharges 50 and rate
                        // 10, with ServiceCharges 0, so the main service charge total leaves that
                        // row out.
                        itemsList.Select(x =>
                        {
                            if (x.IsRowWiseSC > 0)
                            {
                                x.RowWiseServiceCharges = x.ServiceCharges;
                                x.RowWiseServiceChargesRate = x.ServiceChargeRate;

                                x.ServiceCharges = decimal.Zero;
                                x.ServiceChargeRate = decimal.Zero;
                            }
                            return x;
                        }).ToList();

                        // The assignment inside the lambda sets TotalDisc on each row, and ToList
                        // forces it to run; DiscAmt 20 and AddlDisc 5 give TotalDisc 25.
                        itemsList.Select(x => x.TotalDisc = x.DiscAmt + x.AddlDisc).ToList();
                    }
                    // Rows are filtered by the configured conditions before grouping, so grouped
                    // totals only count rows that pass.
                    if (conditionsList.Count > 0)//KOT Bills Detailed report..for not displaying datas based on conditions from configuration screen.
                    {
                        itemsList = gbh.GetConditionsDataList(itemsList, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The helper returns summary XML; each Data element is turned back into a
                        // report row. If no Data elements come back, the ungrouped rows are kept.
                        itemsListXEle = gbh.GetSummaryDataList(itemsList, keysList, valuesList);
                        List<XElement> listItems = itemsListXEle.Elements("Data").ToList();
                        if (listItems != null && listItems.Count > 0)
                        {
                            itemsList = new List<DynamicRestaurantReportData>();
                            foreach (var item in listItems)
                            {
                                DynamicRestaurantReportData rds = _viewModel.GetReportData(item);

                                itemsList.Add(rds);
                            }
                        }
                    }


                    // Formulas run after grouping, so computed columns use the summarized values
                    // when grouping is active.
                    if (FormulaEle != null)//Adding a column using formula.
                    {
                        itemsList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // The grid's source is set to null before the new list is assigned, so the
                    // grid reloads even when the source is the same list as before.
                    classList = itemsList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no source.
                    if (classList.Count == 0)
                        ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    // An empty database result resets the view model, the section checklist and
                    // the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the picker values: no dates gives a prompt for both,
                // a From date alone asks for the To date, and any other case asks for the From
                // date.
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
        #endregion

        #region Components Related Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colour styles from the configuration are attached to the grid before the rows are
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// Maps split ids to letters: "1" to "A" up to "4" to "D". "0", null, empty and any other
        /// value give an empty string.
        /// </summary>
        private string GetSplitName(string splitId)
        {
            string returnResult = string.Empty;

            if (!string.IsNullOrEmpty(splitId))
            {
                if (splitId == "1")
                    returnResult = "A";
                else if (splitId == "2")
                    returnResult = "B";
                else if (splitId == "3")
                    returnResult = "C";
                else if (splitId == "4")
                    returnResult = "D";
                else if (splitId == "0")
                    returnResult = "";
            }
            return returnResult;
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Reports that this report supports both viewing and printing.
        /// </summary>
        public int ReportOptions()
        {
            return (int)LandevelEnums.ReportDataOption.CanViewAndCanPrintReportData;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// For Design Print Implementation
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper newPrintDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());

            // Empty data objects are passed for the three data arguments, so the design process
            // runs on the listing layout without real report values.
            newPrintDesign.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), PrintMode.Listing.ToString());
        }

        /// <summary>
        /// For making print anything reports/listing reports
        /// You need to call this method everytime if you want direct print without design print.
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Prints the grid using the built-in layout and the saved StandardColumns together,
            // plus the formula element, the current summary data and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// For making export anything reports/listing reports
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Exports the grid with its header and summary; the menu item name is passed to the
            // helper along with the built-in layout and the formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// For Doing Email Process for anything reports 
        /// You need to call this method everytime if you want email report easily.
        /// </summary>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Sends the exported grid by email through the configuration helper, using the same
            // inputs as the export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }



        /// <summary>
        /// Saving Configuration
        /// </summary>
        public bool SaveConfigSettings()
        {
            // A local helper with its own type hides the ch field here; it saves the grid's
            // current layout against the menu item, with the built-in layout passed in as well.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport,
                GetColumnXElementList());
            // Returns true whatever the save call did.
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops the section selections and summary data; the panel and
            // checklist are then rebound to it, because they still point at the old instance.
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.MultiSelectionSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            comboSection.ItemsSource = _viewModel.MultiSelectionSectionsList;
            comboSection.Text = string.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            // The list is emptied after the grid is unbound, so the grid never shows a list while
            // it is being cleared.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Used when a query returns no rows; it only unbinds the grid.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot runs on the default columns merged with the required columns, not on the saved
            // StandardColumns, together with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart works like pivot and also passes an empty data object to the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());
        }


        public bool AdvPrintReport()
        {
            // Advanced print uses the built-in layout and the saved StandardColumns, without the
            // formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
