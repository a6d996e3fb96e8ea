/*
 * Shows a jewellery sales listing report in a DevExpress grid and implements the IReport actions
 * (view, print, export, email, layout saving), mostly by handing the grid and its settings to
 * ConfigurationHelper. The constructor reads the saved report configuration for the menu item, or
 * falls back to the built-in column XML, to build the grid columns, colour rules, formula columns,
 * grouping keys and values, and filter conditions, all kept in fields. Clicking View loads rows
 * from the UspLandevelJewelleryTransactions procedure for the chosen date range, then applies
 * currency conversion, conditions, grouping and formulas in that order before binding the result.
 * A button cell in the StoneDetails column opens a read-only dialog listing the stones of the
 * clicked row, fetched by a second call to the same procedure.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoiceReportUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoiceReportUC : UserControl, TalleTor.Rules.IReport
    {
        #region Variable Decleration
        /// <summary>
        /// Menu item passed to the constructor; it is read for the configuration lookup, stored in
        /// the grid's Tag, and passed to pivot, chart and layout saving.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Its _summaryData holds the From/To dates and is the DataContext of spOptions, so the
        /// date strings read on View come from this object.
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

        public int ReportID { get; set; }
        int menuItemId;
        /// <summary>
        /// Formula column definitions from the configuration; stays null unless a non-empty
        /// FormulaColumn element is found, and formulas run on View only when it is set.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values from the GroupByData element; grouping runs on View only when
        /// valuesList is non-empty.
        /// </summary>
        List<string> keysList, valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; starts empty so the Count check on View
        /// is safe when none are configured.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element; it stays null when the configuration has no such
        /// element, and is then passed as null to the print methods.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Columns chosen by the user for this menu item, merged with the default or configured
        /// columns whenever the grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element that holds only columns
        /// carrying colour settings; this is what the control's Tag and the View styling receive.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructor Decleration
        /// <summary>
        /// The steps run in a fixed order: helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration uses them, and the button template and Tag can only be set after
        /// the columns and colour element have been built.
        /// </summary>
        public JewellerySalesInvoiceReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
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
            // Must be loaded before ApplyingConfiguration, which passes it to every
            // column-building call.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();


            // Binds the date pickers and other options to the summary data that
            // GetReportValuesWhenViewClick later reads.
            spOptions.DataContext = this._viewModel._summaryData;
            this.Loaded += JewellerySalesInvoiceReportUC_Loaded;

            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration on purpose: that method replaces
            // colorsColumnXEle with a new element, so setting Tag earlier would leave it pointing
            // at the field's initial element.
            this.Tag = colorsColumnXEle;

            // Runs after ApplyingConfiguration so the columns it looks for already exist in the
            // grid.
            ApplyingButtonColumns();
        }

        /// <summary>
        /// Creates the control without InitializeComponent, helpers, lists or columns; only field
        /// initializers run.
        /// </summary>
        public JewellerySalesInvoiceReportUC()
        {
        }
        #endregion

        private void JewellerySalesInvoiceReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is applied on Loaded rather than in the constructor because the option
            // controls are not yet in the visual tree there.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Gives the StoneDetails column the btnStoneDeatils cell template from the control's
        /// resources, whose button is handled by btnStoneDeatils_Click.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            // The foreach casts every grid column to DevExpGridTextColumn, so a column of any
            // other type would throw InvalidCastException here.
            foreach(DevExpGridTextColumn c in dynamicReport.dgReport.Columns)
            {
                if (c.FieldName == "StoneDetails")
                    c.CellTemplate = (DataTemplate)this.Resources["btnStoneDeatils"];

            }
        }

        #region Configuration
        /// <summary>
        /// Reads the saved configuration for this menu item and fills the grid columns and the
        /// fields used on View. Each recognised child element is handled independently:
        /// StandardColumns builds columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// keysList and valuesList, Conditions fills conditionsList; unknown names are ignored.
        /// Grid columns are added only when a StandardColumns element is met, or when the whole
        /// configuration is null or empty.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Replaces the field's initial element so only colour-bearing columns found in this
            // configuration end up in it.
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (XElement ele in xEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, which is the element
                        // being visited unless the configuration repeats it.
                        XElement standardColumnsXEle = xEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // User-chosen columns are merged with the configured standard columns
                            // before being added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

                            foreach (var item in standardColumnsXEle.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child are kept for
                                // row and cell styling. Adding an element that already has a
                                // parent copies it in LINQ to XML, so the configuration tree is
                                // left unchanged.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in default columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = xEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values can appear in either order; each list is replaced by the
                        // one read from its own element.
                        foreach (var item in ele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }

                }
            }
            else
            {
                // No configuration, or one without children: the built-in default columns are
                // used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in default column set as a new XElement tree on every call, so callers
        /// cannot change each other's copy. The root holds one StandardColumns element whose Column
        /// children are reached with Elements().Elements(). TypeId attributes are filled at runtime
        /// from MstTypeId values converted to int, so they follow the enum. The StoneDetails column
        /// has no total attributes and is the one given a button template by ApplyingButtonColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xEleValue = @"<ReportConfigurationData>
  <StandardColumns>
  <Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />
  <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />
  <Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
<Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
<Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + @"'/>
  <Column RNo='10' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranZone) + @"'/>
  <Column RNo='11' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + @"' />
<Column RNo='12' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeType) + @"'/>
<Column RNo='13' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='14' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
  <Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + @"'/>
  <Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Bin) + @"'/>
<Column RNo='17' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='18' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='19' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + @"'/>
<Column RNo='20' Binding='CostCenter' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostCenter) + @"' />
<Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + @"' />
<Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + @"'/>
<Column RNo='23' Binding='CardNo' ColumnName='CardNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='24' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='25' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='26' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='27' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='28' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='29' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='30' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='31' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='32' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='33' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='34' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='35' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + @"'/>
<Column RNo='36' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='37' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
<Column RNo='38' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
<Column RNo='39' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
<Column RNo='40' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Color) + @"' />
<Column RNo='41' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Size) + @"' />
<Column RNo='42' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
  <Column RNo='43' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='44' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + @"'/>
<Column RNo='45' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='46' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
  <Column RNo='47' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
  <Column RNo='48' Binding='RawWeight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
  <Column RNo='49' Binding='GrossWeight' ColumnName='Gross Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='50' Binding='Gold' ColumnName='Gold' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
  <Column RNo='51' Binding='GoldAmount' ColumnName='Gold Amount' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
  <Column RNo='52' Binding='WastagePercentage' ColumnName='Wst %' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
  <Column RNo='53' Binding='WastageGrams' ColumnName='Wst Grams' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='54' Binding='WastageAmount' ColumnName='Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='55' Binding='AmountPlusWastageAmount' ColumnName='Total Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='56' Binding='MakingCharges' ColumnName='Making Charges' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
  <Column RNo='57' Binding='StoneDetails' ColumnName='Stone Details' Caption='' DataType='Text' Width='100' IsHidden='0' PivotType='2' />
<Column RNo='58' Binding='StonesCarat' ColumnName='Stones Carat' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='59' Binding='StonesCF' ColumnName='Stone CF' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='60' Binding='StonesWeight' ColumnName='Stone Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='61' Binding='StonesCharges' ColumnName='Stone Charge' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='62' Binding='GrossPlusWstWeight' ColumnName='GrossPlusWstWeight' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />
  <Column RNo='63' Binding='TotalWeight' ColumnName='Total Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='64' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='65' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='66' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='67' Binding='GrossMinusDisc' ColumnName='Total Minus Disc' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>
<Column RNo='68' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='69' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='70' Binding='VATInCC' ColumnName='SGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='71' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='72' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='73' Binding='STInCC' ColumnName='CGSTInCC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='74' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
<Column RNo='75' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='76' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='77' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='78' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
<Column RNo='79' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='80' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  <Column RNo='81' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
  </StandardColumns>
  </ReportConfigurationData>
  ";

            // The string is parsed on each call, so a malformed attribute would throw here rather
            // than when the class loads.
            return XElement.Parse(xEleValue);
        }

        #endregion
        /// <summary>
        /// Row and cell styles from the colour columns are assigned to the grid before data is
        /// loaded, then the report is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads and binds the report when both dates are set in the summary data; otherwise shows
        /// which date is missing. Steps run in a fixed order: currency amounts, then conditions,
        /// then grouping, then formulas. Conditions and grouping therefore receive rows that
        /// already carry the converted amounts, and formulas run on the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built for the JewelleryTransactions menu id with the dates in
                // yyyyMMdd form, whatever menu item opened this control.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.JewelleryTransactions), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                List<JewelleryListingReportData> dataList = dch.GetReportDataList(SPName.UspLandevelJewelleryTransactions.ToString(), reportFilterXEle, TransType.LoadReportDataForListings.ToString(), new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                // A null or empty result clears the grid and classList instead of binding an empty
                // list.
                if (dataList != null && dataList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select with ToList is used only to run the lambda on every row; the
                        // returned list is discarded and each row is changed in place. Example:
                        // VAT 10 and ExchangeRate 3.5 give VATInCC 35.
                        dataList.Select(x =>
                        {
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            x.CSTInCC = x.CST * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    // Conditions replace dataList with the filtered rows before grouping, so
                    // grouping sees only rows that passed.
                    if (conditionsList.Count > 0)
                    {
                        dataList = gbh.GetConditionsDataList(dataList, conditionsList).Cast<JewelleryListingReportData>().ToList();
                    }
                    // Grouping needs a non-null keysList and at least one value; with values but
                    // no keys it still runs with an empty key list.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Same in-place pattern as the currency step: GetFormulaXeleData is called
                        // for each row and the list from ToList is discarded.
                        dataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = dataList;
                    // Clearing ItemsSource first makes the grid drop the previous binding before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows even though the database returned
                    // some; the grid is then cleared while classList keeps the empty list.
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
                // The message is chosen from the date pickers, while the check above uses the
                // summary date strings. Both pickers empty asks for both dates; a From date alone
                // asks for the To date; any other case asks for the From date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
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
        /// Only detaches the grid's ItemsSource; classList is left as it is.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot uses the built-in default columns merged with the user's columns, not
        /// configColumnsListXEle, together with the grid, the summary data and any formula columns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same inputs as pivot, plus an empty JewelleryListingReportData that gives ChartProcess
        /// the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new JewelleryListingReportData());
        }

        #region Interface Implementaion Methods
        /// <summary>
        /// IReport members; these two return fixed values of 1 and true.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        public bool ViewReport()
        {
            return true;
        }
        /// <summary>
        /// The print design helper is created for this menu item in Print mode and given three
        /// empty JewelleryListingReportData instances as its data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            printDesignHelper.PrintDesignProcess(new JewelleryListingReportData(), new JewelleryListingReportData(), new JewelleryListingReportData(), PrintMode.Print.ToString());
        }
        /// <summary>
        /// Passes both the default column XML and configColumnsListXEle, which is null when the
        /// configuration had no StandardColumns element.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Exports the grid together with the summary data source and the option panel, naming the
        /// output with the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout for this menu item against the default column XML; it
        /// returns true whatever the helper does, unless the helper throws.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        /// <summary>
        /// Both pickers are reset to DateTime.Now, which includes the current time of day, before
        /// the grid and rows are cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Re-points spOptions at the summary data, detaches the grid and empties classList; the
        /// grid is detached before the list is cleared.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = this._viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Like PrintReport, it receives configColumnsListXEle, which may be null.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion

        /// <summary>
        /// Opens a read-only stone list for the grid row whose StoneDetails button was clicked.
        /// Nothing happens when the sender is not a Button, the row data is null, or TransId or RNo
        /// is zero or less. The local classList here hides the field of the same name, so the
        /// report rows are not touched.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;

            if(btn != null)
            {
                // A direct cast: a null row passes through to the check below, but a row of any
                // other type would throw InvalidCastException.
                JewelleryListingReportData data = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(btn);

                if (data != null)
                {
                    ObservableCollection<StoneDeatilsData> classList = new ObservableCollection<StoneDeatilsData>();

                    if (data.TransId > 0 && data.RNo > 0)
                    {
                        // The row's TransId and RNo identify which transaction line's stones to
                        // fetch.
                        XElement reportFilterXEle = _viewModel.GetStoneDeatilsDataXElement(Convert.ToInt32(MenuItemId.JewelleryTransactions), data.TransId, data.RNo);
                        string xEleValue = dch.GetResultFromDataBase(SPName.UspLandevelJewelleryTransactions.ToString(), reportFilterXEle, TransType.GetStoneDeatilsData.ToString()).ToString();
                        // An empty result shows no dialog; a non-empty result without StoneData
                        // elements still opens the dialog with an empty list.
                        if (!string.IsNullOrEmpty(xEleValue))
                        {
                            XElement SaleOrderXEle = XElement.Parse(xEleValue);

                            foreach (XElement xe in SaleOrderXEle.Elements())
                            {
                                // Only StoneData children become rows. Each attribute is mapped to
                                // a field (NetWeight to StoneCarat, CurrentRate to StoneCF, Weight
                                // to StoneWeight, EligibleAmount to StoneCharge, AmountGiven to
                                // TotalValue); a missing attribute throws NullReferenceException
                                // on .Value, and Convert.ToDecimal parses with the current
                                // culture.
                                if (xe.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData stoneData = new StoneDeatilsData();
                                    // The Item attribute holds a master id that is looked up to
                                    // get the stone's display value.
                                    stoneData.Stone = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("Item").Value);
                                    stoneData.StoneCarat = Convert.ToDecimal(xe.Attribute("NetWeight").Value);
                                    stoneData.StoneCF = Convert.ToDecimal(xe.Attribute("CurrentRate").Value);
                                    stoneData.StoneWeight = Convert.ToDecimal(xe.Attribute("Weight").Value);
                                    stoneData.StoneCharge = Convert.ToDecimal(xe.Attribute("EligibleAmount").Value);
                                    stoneData.TotalValue = Convert.ToDecimal(xe.Attribute("AmountGiven").Value);
                                    classList.Add(stoneData);
                                }
                            }

                            // When at least one stone was read, an empty StoneDeatilsData is
                            // appended, so two stones yield three rows.
                            if (classList != null && classList.Count > 0)
                            {
                                classList.Add(new StoneDeatilsData());
                            }

                            StoneDeatilsWindowUC sdwuc = new StoneDeatilsWindowUC(classList);

                            // The stone column and the carat, weight and charge columns are made
                            // read-only, so the dialog only displays the data.
                            sdwuc.dgtmpStone.IsReadOnly = true;
                            sdwuc.dgtcFtrStoneCarat.IsReadOnly = true;
                            sdwuc.dgtcStoneWeight.IsReadOnly = true;
                            sdwuc.dgtcStoneCharges.IsReadOnly = true;
                            // ShowDialog blocks until the dialog closes; Close is then called only
                            // when OKClicked is set.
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
    }
}
