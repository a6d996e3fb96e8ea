/*
 * Builds and runs a grid report of pending old-gold credit vouchers for jewellery, with a
 * drill-down dialog of stone details per row. At construction, the stored configuration XML (or,
 * failing that, a built-in default column list) decides the grid columns, the coloured columns,
 * the formula element, the group-by keys and values and the filter conditions, all kept in fields.
 * The View button checks the date range, loads rows through a stored procedure, derives NetInCC,
 * then applies conditions, grouping and formulas in that order before binding the result to the
 * grid. The IReport members hand the grid, the default and configured column XML and the summary
 * data to ConfigurationHelper for printing, export, email, pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using ValdaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryOldGoldCreditVoucherPendingReportUC.xaml
    /// </summary>
    public partial class JewelleryOldGoldCreditVoucherPendingReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it is also placed in the report control's Tag and
        /// used for configuration lookups, print and export naming.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Supplies the date-range summary data bound to the options panel and builds the filter
        /// XML for both the report query and the stone-detail query.
        /// </summary>
        JewelleryListingReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<JewelleryListingReportData> classList;

        Dictionary<string, string> filterDict;
        ConfigurationHelper ch;
        MSGHelper msh;
        ListHelper lh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Collects standard column definitions that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration swaps this initial element for a fresh "Columns" element before
        /// any column is added.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Formula column definition from the configuration; stays null unless the configuration
        /// holds a non-empty FormulaColumn element, and every formula, print and export path checks
        /// or passes it as is.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values; grouping runs only when valuesList is non-null and has at
        /// least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions read from the configuration; an empty list skips the condition step on
        /// View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element as found; remains null when the configuration has
        /// no StandardColumns element, and is then passed as null to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        public int ReportID { get; set; }
        /// <summary>
        /// Per-user column choices, merged with whichever column list (configured or default) is
        /// added to the grid.
        /// </summary>
        List<XElement> userRequiredColumnsList = new List<XElement>();

        /// <summary>
        /// Takes the menu item that identifies this report and sets up the grid, helpers and
        /// options panel.
        /// </summary>
        public JewelleryOldGoldCreditVoucherPendingReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            lh = new ListHelper();
            _viewModel = new JewelleryListingReportViewModel();
            classList = new List<JewelleryListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Must be loaded before ApplyingConfiguration, which merges these user columns into
            // the grid columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns and fills the formula, grouping, condition and colour fields
            // used later by View.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(JewelleryOldGoldCreditVoucherPendingReportUC_Loaded);
            this.dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so the Tag holds the rebuilt "Columns" element
            // with the coloured columns, not the initial empty one.
            this.Tag = colorsColumnXEle;
            // Runs last because it walks the grid columns that ApplyingConfiguration has just
            // added; before that the grid has no StoneDetails column to template.
            ApplyingButtonColumns();
        }

        /// <summary>
        /// Once the control is loaded, ConfigurationHelper applies focus handling to the options
        /// panel.
        /// </summary>
        private void JewelleryOldGoldCreditVoucherPendingReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Parameterless constructor that neither calls InitializeComponent nor creates helpers or
        /// the view model, so no member using them can work on an instance built this way.
        /// </summary>
        public JewelleryOldGoldCreditVoucherPendingReportUC()
        {
        }

        /// <summary>
        /// Gives the StoneDetails column the button template from the control's resources, so each
        /// row shows a button wired to btnStoneDeatils_Click.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            // The foreach casts every grid column to DevExpGridTextColumn, so a column of any
            // other type would throw InvalidCastException here.
            foreach (DevExpGridTextColumn item in dynamicReport.dgReport.Columns)
            {
                if (item.FieldName == "StoneDetails")
                    item.CellTemplate = this.Resources["btnStoneDeatils"] as DataTemplate;
            }
        }


        /// <summary>
        /// Reads the stored configuration for this menu item and, element by element, sets columns,
        /// colours, formulas, grouping and conditions; with no configuration or an empty one it
        /// falls back to the built-in default columns.
        /// </summary>
        private void ApplyingConfiguration()
        {          
            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour collection each time so repeated calls do not accumulate
            // coloured columns.
            colorsColumnXEle = new XElement("Columns");
            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (XElement item in configDataXEle.Elements())
                {
                    // Each child is matched by name; unknown children are ignored, and a
                    // configuration that has children but no StandardColumns element adds no grid
                    // columns at all.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so with several such
                        // children each pass re-adds the columns of that first one.
                        XElement standardColumnsListXEle = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsListXEle;
                        if (standardColumnsListXEle != null && standardColumnsListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsListXEle.Elements().ToList()));
                            foreach (XElement standardCol in standardColumnsListXEle.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child element are
                                // kept for the row and cell styling applied on View.
                                if ((standardCol.Element("ColumnColor") != null || standardCol.Element("RowColor") != null) && standardCol.HasElements)
                                {
                                    colorsColumnXEle.Add(standardCol);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // list; Elements().Elements() steps from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    #region FormulaColumns
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXEle = configDataXEle.Element("FormulaColumn");
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    #endregion
                    #region GroupByandCondition
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {

                        // GroupByData holds GroupByKeys and GroupByValues children, each turned
                        // into a string list by the group-by helper; other children are ignored.
                        XElement GroupByDataXEle = item;
                        foreach (XElement GroupBy in GroupByDataXEle.Elements())
                        {
                            if (GroupBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(GroupBy);
                            }
                            else if (GroupBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(GroupBy);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the default empty list, so View applies these conditions
                        // whenever at least one was parsed.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                    #endregion
                }
            }
            else
            {
                // No configuration, or one without children: the grid gets the default columns
                // merged with the user's choices, and formulas, grouping, conditions and colours
                // stay at their empty defaults.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in column definitions as a ReportConfigurationData root holding one
        /// StandardColumns element with Column entries RNo 0 to 60; it is parsed anew on every
        /// call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Each column sets its binding, caption, data type, width, hidden flag, total flags
            // and pivot type; columns tied to a master list carry a TypeId built from the matching
            // MstTypeId enum value converted to int, and the StoneDetails column (RNo 49) is the
            // one that ApplyingButtonColumns turns into a button.
            string str = @"<ReportConfigurationData><StandardColumns>
                    <Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />
                    <Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch).ToString() + @"'/>
                    <Column RNo='10' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'
                        TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone).ToString() + @"'/>
                    <Column RNo='11' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'
                        TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency).ToString() + @"' /><Column RNo='12' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'
                        TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType).ToString() + @"'/><Column RNo='13' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                    <Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'
                        TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Location).ToString() + @"'/>
                    <Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' 
                        TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBin).ToString() + @"'/><Column RNo='17' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceList).ToString() + @"'/><Column RNo='26' Binding='CostCenter' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCenter).ToString() + @"' /><Column RNo='27' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive).ToString() + @"' /><Column RNo='28' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType).ToString() + @"'/><Column RNo='29' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='30' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='31' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='32' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='33' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='34' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='35' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='100' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='36' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='37' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='38' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product).ToString() + @"'/><Column RNo='39' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='40' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='41' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='42' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='43' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0'
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
                    <Column RNo='44' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1'
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='45' Binding='RawWeight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='46' Binding='GrossWeight' ColumnName='Gross Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='47' Binding='Gold' ColumnName='Gold' Caption='' DataType='Amount' Width='100' IsHidden='0'
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='48' Binding='GoldAmount' ColumnName='Gold Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' 
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='49' Binding='StoneDetails' ColumnName='Stone Details' Caption='' DataType='Text' Width='100' IsHidden='0' PivotType='2' /><Column RNo='50' Binding='StonesCarat' ColumnName='Stones Carat' Caption='' DataType='Qty' Width='100' IsHidden='1' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='51' Binding='StonesCF' ColumnName='Stone CF' Caption='' DataType='Amount' Width='100' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='52' Binding='StonesWeight' ColumnName='Stone Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='53' Binding='StonesCharges' ColumnName='Stone Charge' Caption='' DataType='Amount' Width='100' IsHidden='0' 
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='54' Binding='GrossPlusWstWeight' ColumnName='GrossPlusWstWeight' Caption='' DataType='Amount' Width='150' IsHidden='0' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
                    <Column RNo='55' Binding='TotalWeight' ColumnName='Total Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='56' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' 
                        Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='57' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='58' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' 
                        Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                    <Column RNo='59' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                    <Column RNo='60' Binding='Narration2' ColumnName='Narration2' Caption='' DataType='Text' Width='150' IsHidden='1' 
                        Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
                   </StandardColumns>  </ReportConfigurationData>  ";
            // XElement.Parse throws on malformed XML, so any edit to the string above must keep it
            // well-formed, including quoting around the concatenated TypeId values.
            return XElement.Parse(str);
        }

        /// <summary>
        /// Row and cell styles from the coloured columns are assigned before the data is loaded and
        /// bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the report for the selected dates: fetches rows, then derives NetInCC, filters by
        /// conditions, groups, evaluates formulas and binds, or shows which date is missing.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted date strings from the summary data must be non-empty; otherwise no
            // query runs and an error message is shown instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryOldGoldCreditVoucherPending), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure result is cast item by item to JewelleryListingReportData,
                // so any other item type would throw here.
                var creditVoucherData = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetJewelleryReportData.ToString(),
                    filterXele, TalleTor.LandevelEnums.TransType.JewelleryOldGoldCreditVoucherPending.ToString(), new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                if (creditVoucherData != null && creditVoucherData.Count > 0)
                {
                    // Select with ToList is used only to force the lambda to run on every row,
                    // since Select alone is deferred; the returned list is discarded. Example: Net
                    // 1000 with ExchangeRate 0.5 gives NetInCC 500. It runs first so the later
                    // condition, grouping and formula steps all see the derived value.
                    creditVoucherData.Select(x =>
                    {
                        x.NetInCC = x.Net * x.ExchangeRate;
                        return x;
                    }).ToList();
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter before grouping, so grouped totals are built only from
                        // rows that pass them.
                        creditVoucherData = gbh.GetConditionsDataList((IEnumerable<dynamic>)creditVoucherData, conditionsList).Cast<JewelleryListingReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the list with the grouped rows produced by the helper,
                        // cast back to JewelleryListingReportData.
                        creditVoucherData = gbh.GroupingTheGivenListByUsingKeysAndValues((IEnumerable<dynamic>)creditVoucherData,
                                                        keysList, valuesList, new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas are evaluated on each row after grouping, again forcing the
                        // deferred Select with ToList.
                        creditVoucherData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = creditVoucherData;
                    // Clearing ItemsSource first makes the grid drop its previous source before
                    // the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // The list can be empty here when the conditions filter out every row; the
                    // grid is then left with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result clears the grid and the cached rows rather than
                    // keeping the previous report.
                    ClearReportData();
                }
            }
            else
            {
                // Picks the message by which date pickers hold a value: neither asks for both,
                // only the from date set asks for the to date, any other case asks for the from
                // date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Unbinds the grid, leaving it with no rows.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #region IReport Members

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
            // Print design is opened in ReportListing mode with fresh, empty data objects for all
            // three data arguments.
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.ReportListing.ToString());
            newPrintDesignHelper.PrintDesignProcess(new JewelleryListingReportData(),
                new JewelleryListingReportData(), new JewelleryListingReportData(), PrintMode.ReportListing.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column list and the configured StandardColumns element (null
            // when none is configured) together with the formula element and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this
    , dynamicReport, GetColumnXElementList(), FormulaEle,
    configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Export uses the grid's current rows and the summary data source; the file name context
        /// comes from the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not passed on; the helper receives the same inputs as the export
        /// plus the menu item id.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the menu item, using the default column list as
        /// reference; it returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans saveLO = new ConfigHelperForTrans();
            saveLO.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then empties the grid and the
        /// cached rows.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();

        }

        /// <summary>
        /// Rebinds the options panel to the same summary object, unbinds the grid and empties the
        /// cached row list.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the default columns merged with the user's choices, not the
            // configured StandardColumns, along with the grid and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same column inputs as Pivot plus an empty data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(),
                FormulaEle, new JewelleryListingReportData());
        }

        #endregion

        /// <summary>
        /// AdvPrintReport()
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Advanced print uses the default and the configured column XML and the summary data;
            // it does not pass the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport
                , GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Opens a read-only dialog listing the stone rows of the voucher line whose StoneDetails
        /// button was clicked.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            Button btnStoneDeatils = sender as Button;
            // A sender that is not a Button, or a row that cannot be resolved, ends the handler
            // without any message.
            if (btnStoneDeatils != null)
            {
                JewelleryListingReportData rowData = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(btnStoneDeatils);
                if (rowData != null)
                {
                    ObservableCollection<StoneDeatilsData> writeOffStoneData = new ObservableCollection<StoneDeatilsData>();
                    // Both TransId and RNo must be positive to query stone data; otherwise nothing
                    // is shown.
                    if (rowData.TransId > 0 && rowData.RNo > 0)
                    {
                        XElement filterXEle = _viewModel.GetStoneDeatilsDataXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewelleryOldGoldCreditVoucherPending), rowData.TransId, rowData.RNo);
                        // The query uses the JewelleryWriteOffGoldStoneDeatils transaction type
                        // with a filter built from this report's menu item id, the row's TransId
                        // and RNo; the result is taken as an XML string.
                        string stDatalist = (dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.GetJewelleryReportData.ToString(), filterXEle, TalleTor.LandevelEnums.TransType.JewelleryWriteOffGoldStoneDeatils.ToString()).ToString());

                        if (!string.IsNullOrEmpty(stDatalist))
                        {
                            XElement stoneDataXEle = XElement.Parse(stDatalist);
                            foreach (XElement stoneXEle in stoneDataXEle.Elements())
                            {
                                // Only StoneData children become rows; any other element in the
                                // result is skipped.
                                if (stoneXEle.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData stonedata = new StoneDeatilsData();
                                    // Each attribute is read through .Value, so a missing
                                    // attribute throws NullReferenceException; Convert.ToDecimal
                                    // parses with the current culture and throws FormatException
                                    // on text it cannot read.
                                    stonedata.Stone = lh.GetMasterDataFromDataBaseUsingMstId(stoneXEle.Attribute("Item").Value);
                                    stonedata.StoneCarat = Convert.ToDecimal(stoneXEle.Attribute("NetWeight").Value);
                                    stonedata.StoneCF = Convert.ToDecimal(stoneXEle.Attribute("CurrentRate").Value);
                                    stonedata.StoneWeight = Convert.ToDecimal(stoneXEle.Attribute("Weight").Value);
                                    stonedata.StoneCharge = Convert.ToDecimal(stoneXEle.Attribute("EligibleAmount").Value);
                                    stonedata.TotalValue = Convert.ToDecimal(stoneXEle.Attribute("AmountGiven").Value);
                                    writeOffStoneData.Add(stonedata);
                                }
                            }
                            // An extra empty row is appended only when at least one stone row was
                            // read; with none, the dialog opens on an empty collection.
                            if (writeOffStoneData != null && writeOffStoneData.Count > 0)
                            {
                                writeOffStoneData.Add(new StoneDeatilsData());
                            }
                            StoneDeatilsWindowUC sdwinUC = new StoneDeatilsWindowUC(writeOffStoneData);
                            // The stone, carat, weight and charge columns are made read-only
                            // before the dialog opens, so this view cannot edit stone data.
                            sdwinUC.dgtmpStone.IsReadOnly = true;
                            sdwinUC.dgtcFtrStoneCarat.IsReadOnly = true;
                            sdwinUC.dgtcStoneWeight.IsReadOnly = true;
                            sdwinUC.dgtcStoneCharges.IsReadOnly = true;
                            // ShowDialog blocks until the window closes; when OK was clicked the
                            // window is closed explicitly afterwards.
                            sdwinUC.cwin.ShowDialog();
                            if (sdwinUC.cwin.OKClicked)
                            {
                                sdwinUC.cwin.Close();
                            }
                        }
                    }
                }
            }
        }
    }
}
