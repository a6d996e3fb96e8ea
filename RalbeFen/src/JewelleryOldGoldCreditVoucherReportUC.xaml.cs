/*
 * Shows a configurable voucher listing report in a data grid, filtered by a from/to date range.
 * The constructor loads the saved report configuration, or falls back to the built-in column
 * layout from GetColumnXElementList. That configuration fills the shared fields for columns,
 * colour columns, formula, group-by keys and values, and conditions. A View click then reads rows
 * from the SP_ReportHub stored procedure and runs them through a fixed pipeline: compute NetInCC,
 * filter by conditions, group, apply formulas, bind to the grid. The IReport members and the pivot
 * and chart buttons hand the grid, the default layout and the formula element to
 * ConfigurationHelper. A per-row stone-details button loads that row's stone lines into a
 * read-only dialog.
 */
using PrivoLia.JewelleryModel;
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
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryOldGoldCreditVoucherReportUC.xaml
    /// </summary>
    public partial class JewelleryOldGoldCreditVoucherReportUC : UserControl, IReport
    {
        #region Variables
        /// <summary>
        /// Menu item passed to the constructor; it keys the configuration lookups, is stored in
        /// dynamicReport.Tag, and supplies MenuItemName for export and email.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of _fmData.MenuItemId, used by the print, print-design and email calls.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, so the instance created
        /// here is never the one assigned to Tag or used for styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the summary data (the date range) bound to spOptions, and builds the filter
        /// XElements sent to the database.
        /// </summary>
        JewelleryListingReportViewModel _viewModel;

        /// <summary>
        /// The list currently bound to the grid; GetReportValuesWhenViewClick replaces it, and
        /// ClearReportData empties it.
        /// </summary>
        List<JewelleryListingReportData> classList = new List<JewelleryListingReportData>();

        Dictionary<string, string> filterDict = new Dictionary<string, string>();

        ConfigurationHelper ch = null;
        MSGHelper msh = new MSGHelper();
        ListHelper lh = null;
        DataConnHelper dch = null;
        TrailVersionHelper tvh = null;
        ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn; when null, the
        /// formula step is skipped and null is passed on to pivot, chart, print and export.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value names read from GroupByData; grouping runs only when valuesList
        /// is non-empty, whatever keysList holds.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Row filters from the configuration's Conditions element; an empty list skips filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; it is passed
        /// to the print methods next to the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Columns the user must see; ConfigurationHelper merges them with whichever column list
        /// ApplyingConfiguration picks.
        /// </summary>
        List<XElement> userRequiredColumnsList = new List<XElement>();
        #endregion

        #region Constructors
        /// <summary>
        /// The order of steps matters. The helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration uses them, and ApplyingButtonColumns needs the columns that
        /// ApplyingConfiguration adds.
        /// </summary>
        public JewelleryOldGoldCreditVoucherReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            _viewModel = new JewelleryListingReportViewModel();
            // Must be loaded before ApplyingConfiguration, which merges this list into every
            // column set it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel (the date pickers and other filters) to the summary data,
            // which GetReportValuesWhenViewClick later reads as yyyyMMdd strings.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += JewelleryOldGoldCreditVoucherReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration, so Tag receives the "Columns" element holding only
            // the colour-bearing columns.
            Tag = colorsColumnXEle;
            ApplyingButtonColumns();
        }
        /// <summary>
        /// Calls neither InitializeComponent nor any helper constructor, so the other members
        /// cannot be used on an instance built this way.
        /// </summary>
        public JewelleryOldGoldCreditVoucherReportUC()
        {

        }
        #endregion

        #region Methods
        private void JewelleryOldGoldCreditVoucherReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus setup is left until Loaded, when the options panel's controls exist in the
            // visual tree.
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Assigns the button template from this control's resources to the StoneDetails column;
        /// the loop casts every grid column to DevExpGridTextColumn, so a column of another type
        /// throws InvalidCastException.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            foreach (DevExpGridTextColumn c in dynamicReport.dgReport.Columns)
            {
                if (c.FieldName == "StoneDetails")
                    c.CellTemplate = (DataTemplate)this.Resources["btnStoneDeatils"];
            }
        }
        /// <summary>
        /// Takes one of three paths. With no configuration, or an empty one, the 61 default columns
        /// are added. With a StandardColumns element that has children, those columns are added.
        /// With an empty StandardColumns element, the defaults are used again. If the configuration
        /// has children but none named StandardColumns, no columns are added at all. Other
        /// recognised children fill the formula, group-by and condition fields, and unrecognised
        /// children are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configxele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts the colour collection afresh on every run, so colour columns from an earlier
            // configuration never carry over.
            colorsColumnXEle = new XElement("Columns");
            if (configxele != null && configxele.HasElements)
            {
                foreach (XElement item in configxele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the same
                        // element as item unless the configuration repeats that name.
                        XElement standardxele = configxele.Element("StandardColumns");
                        configColumnsListXEle = standardxele;
                        if (standardxele != null && standardxele.HasElements)
                        {
                            // The merged list combines the user-required columns with the
                            // configured ones before the grid builds its columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardxele.Elements().ToList()));
                            foreach (XElement cxele in standardxele.Elements())
                            {
                                // Keeps only columns that carry a ColumnColor or RowColor child;
                                // btnView_Click hands this set to AssignRowAndCellStyle.
                                if (cxele.Element("ColumnColor") != null || cxele.Element("RowColor") != null)
                                {
                                    if (cxele.HasElements)
                                    {
                                        // The column already has a parent, so LINQ to XML adds a
                                        // copy, and the configuration tree is left unchanged.
                                        colorsColumnXEle.Add(cxele);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The default layout's root holds StandardColumns, whose children are
                            // the Column elements, so the double Elements() yields the Column list
                            // itself.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaxele = configxele.Element("FormulaColumn");
                        if (formulaxele != null && formulaxele.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaEle unchanged, so the formula
                            // step stays off.
                            FormulaEle = formulaxele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only the GroupByKeys and GroupByValues children are read; a later
                        // element with the same name overwrites the earlier list.
                        foreach (XElement gbxele in item.Elements())
                        {
                            if (gbxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbxele);
                            }
                            else if (gbxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbxele);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the field with a parsed list; this same helper overload later
                        // filters the report rows.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #region LayOut Xele
        /// <summary>
        /// Builds the default layout as a ReportConfigurationData root whose StandardColumns child
        /// holds 61 Column elements, RNo 0 to 60. Each column carries its binding, caption, data
        /// type, width, hidden flag and total/group settings. Some columns also take a TypeId from
        /// the integer value of an MstTypeId member. Each call parses a fresh tree, so callers
        /// never share or alter one instance.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xelestring = @"<ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />  <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />  <Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branches) + "'/>" +
                "<Column RNo='10' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "'/>" +
                "<Column RNo='11' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TransactionCurrencies) + "' />" +
                "<Column RNo='12' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateTypes) + "'/>" +
                "<Column RNo='13' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='14' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                "<Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/>  " +
                "<Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/>" +
                "<Column RNo='17' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='18' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='19' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='20' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='21' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='25' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceLists) + "'/>" +
                "<Column RNo='26' Binding='CostCenter' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostPlusCounters) + "' />" +
                "<Column RNo='27' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executives) + "' />" +
                "<Column RNo='28' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PurchaseVoucherTypes) + "'/>" +
                "<Column RNo='29' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='30' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='31' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='32' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='33' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='34' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='35' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='36' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='37' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='38' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Products) + "'/>" +
                "<Column RNo='39' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='40' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='41' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='42' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='43' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                "<Column RNo='44' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='45' Binding='RawWeight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='46' Binding='GrossWeight' ColumnName='Gross Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='47' Binding='Gold' ColumnName='Gold' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='48' Binding='GoldAmount' ColumnName='Gold Amount' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='49' Binding='StoneDetails' ColumnName='Stone Details' Caption='' DataType='Text' Width='100' IsHidden='0' PivotType='2' />" +
                "<Column RNo='50' Binding='StonesCarat' ColumnName='Stones Carat' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='51' Binding='StonesCF' ColumnName='Stone CF' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='52' Binding='StonesWeight' ColumnName='Stone Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='53' Binding='StonesCharges' ColumnName='Stone Charge' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='54' Binding='GrossPlusWstWeight' ColumnName='GrossPlusWstWeight' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                "<Column RNo='55' Binding='TotalWeight' ColumnName='Total Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='56' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='57' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='58' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='59' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='60' Binding='Narration2' ColumnName='Narration2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  </StandardColumns>  </ReportConfigurationData>" +
                "  ";
            // Parse throws XmlException if the concatenated markup is not well formed, so an edit
            // that breaks a quote or tag fails on first use.
            return XElement.Parse(xelestring);
        }
        #endregion
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell colour styles are reapplied from colorsColumnXEle on every View click,
            // before the data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs only when both summary dates are set. It builds the filter, fetches rows, computes
        /// NetInCC, then filters, groups and applies formulas in that order before binding. A later
        /// step always sees the output of the earlier ones, so formulas run on grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) == false
            && string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) == false)
            {
                // The filter uses the fixed JewelleryOldGoldCreditVoucherReport menu id together
                // with the two yyyyMMdd date strings.
                XElement reportXele = _viewModel.GetReportFilterXElement((int)MenuItemId.JewelleryOldGoldCreditVoucherReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The stored procedure name and transaction type choose the query, and the
                // prototype instance tells the helper which type to build for each row.
                List<JewelleryListingReportData> MainList = dch.GetReportDataList(SPName.SP_ReportHub.ToString(), reportXele, TransType.JewelleryOldGoldCreditVoucherReport.ToString(), new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();

                // A null or empty result clears the grid and classList instead of binding an empty
                // list.
                if (MainList != null && MainList.Count > 0)
                {
                    // Calculation
                    MainList.Select(x =>
                    {
                        x.NetInCC = x.Net * x.ExchangeRate;
                        return x;
                    }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // The conditions can remove every row, which is the case the Count check
                        // after binding handles.
                        MainList = gbh.GetConditionsDataList(MainList, conditionsList).Cast<JewelleryListingReportData>().ToList();
                    }

                    // Grouping By Logic
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Rebuilds the list as grouped rows, using the same prototype type for the
                        // output.
                        MainList = gbh.GroupingTheGivenListByUsingKeysAndValues(MainList, keysList, valuesList, new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                    }

                    // Formula Logic
                    if (FormulaEle != null)
                    {
                        // Runs after grouping, so each formula works on the aggregated values;
                        // ToList again forces the lazy Select.
                        MainList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = MainList;

                    // The source is set to null and then reassigned, so the grid rebinds to the
                    // new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Reached when conditions or grouping leave no rows; the grid is then unbound.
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
                // The date check uses the summary strings, but the message is chosen from the
                // pickers. Both pickers empty asks for both dates; a From date with no To date
                // asks for To; any other case asks for From.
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
        /// Only unbinds the grid; classList keeps whatever it held.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot always works from the built-in layout merged with the user-required
            // columns, not from the saved StandardColumns, together with the grid's current data
            // and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty JewelleryListingReportData that tells the
            // chart helper which row type to use.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new JewelleryListingReportData());
        }
        #endregion
        #region IReport Members
        /// <summary>
        /// Plain auto-property; nothing in this control reads or sets it.
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true without doing anything.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens print design in Thermal mode for this menu item.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Thermal.ToString());
            // Three empty instances are passed, giving the designer the row type but no data
            // values.
            pdh.PrintDesignProcess(new JewelleryListingReportData(), new JewelleryListingReportData(), new JewelleryListingReportData(), PrintMode.Thermal.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the default layout and the saved StandardColumns (possibly
            // null), along with the summary data and options panel for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the header and summary built from the view model's summary
            // data and source, and names the export after the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            // The result depends only on the grid and summary data; the xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout as this menu item's configuration, measured against
            // the default layout; it returns true whatever the helper does.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both pickers to the current date and time, then empties the grid and classList.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // Rebinds the options panel to the same summary object, then unbinds the grid and
            // empties classList.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            // Uses the default layout plus the saved StandardColumns, like PrintReport, but
            // without passing the control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Finds the grid row behind the clicked button and asks the database for that row's stone
        /// lines. It builds one StoneDeatilsData per StoneData element and shows them in a modal
        /// dialog whose stone columns are read-only. If the row is missing or its ids are not
        /// positive, no dialog opens, and none opens when the query returns an empty string.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            Button rowbtn = sender as Button;
            if (rowbtn != null)
            {
                // The cast throws if the button's row is not a JewelleryListingReportData; a null
                // row ends the handler.
                JewelleryListingReportData row = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(rowbtn);

                if (row != null)
                {
                    ObservableCollection<StoneDeatilsData> stnData = new ObservableCollection<StoneDeatilsData>();
                    // Both the transaction id and the row number must be positive before a query
                    // is sent.
                    if (row.TransId > 0 && row.RNo > 0)
                    {
                        XElement StoneDeatilsDataXele = _viewModel.GetStoneDeatilsDataXElement((int)MenuItemId.JewelleryOldGoldCreditVoucherReport, row.TransId, row.RNo);
                        // Uses the stone-details transaction type against the same stored
                        // procedure as the main report.
                        string result = dch.GetResultFromDataBase(SPName.SP_ReportHub.ToString(), StoneDeatilsDataXele, TransType.JewelleryOldGoldCreditVoucherStoneDetails.ToString()).ToString();
                        if (!string.IsNullOrEmpty(result))
                        {
                            // The result must be well-formed XML; Parse throws otherwise.
                            XElement xele = XElement.Parse(result);
                            foreach (XElement element in xele.Elements())
                            {
                                // Only children named StoneData become rows; any other children
                                // are ignored.
                                if (element.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData obj = new StoneDeatilsData();
                                    // Each StoneData element must carry all six attributes read
                                    // below, because Attribute returns null when one is missing
                                    // and .Value then throws. The numeric attributes must also be
                                    // parseable by Convert.ToDecimal.
                                    obj.Stone = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("Item").Value);
                                    obj.StoneCarat = Convert.ToDecimal(element.Attribute("NetWeight").Value);
                                    obj.StoneCF = Convert.ToDecimal(element.Attribute("CurrentRate").Value);
                                    obj.StoneWeight = Convert.ToDecimal(element.Attribute("Weight").Value);
                                    obj.StoneCharge = Convert.ToDecimal(element.Attribute("EligibleAmount").Value);
                                    obj.TotalValue = Convert.ToDecimal(element.Attribute("AmountGiven").Value);
                                    stnData.Add(obj);
                                }
                            }
                            // Appends one blank entry after the real rows, and only when at least
                            // one StoneData was read.
                            if (stnData != null && stnData.Count > 0)
                            {
                                stnData.Add(new StoneDeatilsData());
                            }
                            // The dialog still opens with no rows when the XML had no StoneData
                            // children.
                            StoneDeatilsWindowUC sdwuc = new StoneDeatilsWindowUC(stnData);
                            sdwuc.dgtmpStone.IsReadOnly = true;
                            sdwuc.dgtcFtrStoneCarat.IsReadOnly = true;
                            sdwuc.dgtcStoneWeight.IsReadOnly = true;
                            sdwuc.dgtcStoneCharges.IsReadOnly = true;
                            // Blocks until the dialog's window is dismissed; OKClicked is checked
                            // only after that.
                            sdwuc.cwin.ShowDialog();
                            if (sdwuc.cwin.OKClicked)
                            {
                                sdwuc.cwin.Close();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
