/*
 * Shows a jewellery purchase-returns listing in a DevExpress grid and implements IReport, so a
 * host can view, print, export, email, clear and save the layout of the report. The constructor
 * loads the user's chosen columns and the saved configuration, which fill shared fields: grid
 * columns, color columns, a formula element, grouping keys and values, and row conditions.
 * Clicking View queries rows for the chosen dates, fills the currency-converted columns, then
 * filters by conditions, groups, applies formulas and binds the result to the grid. Pivot, chart,
 * print, export and email pass the grid, the default column list and the formula element to
 * ConfigurationHelper. A button in each row's StoneDetails cell loads that line's stones and shows
 * them in a read-only dialog.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseReturnsReportUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseReturnsReportUC : UserControl, IReport
    {
        #region Global Variables
        /// <summary>
        /// Menu item data from the constructor; its MenuItemId, MenuItemName and the object itself
        /// are passed to the configuration, pivot, chart, export and layout helpers.
        /// </summary>
        FusilMenuItemData _fmData = null;
        /// <summary>
        /// Copied from _fmData.MenuItemId and used by print design, print, advanced print and
        /// email, while the data queries use the fixed MenuItemId.JewelleryPurchaseReturnsReport
        /// value instead.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Holds only the configured columns that carry a ColumnColor or RowColor; it is passed to
        /// AssignRowAndCellStyle on every View and stored in this control's Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the summary data bound to the options panel, which supplies the dates and Qty, and
        /// builds the filter elements sent to the database.
        /// </summary>
        JewelleryListingReportViewModel _viewModel = null;
        /// <summary>
        /// The rows last bound to the grid; View and the barcode button replace it, and
        /// ClearReportData empties it.
        /// </summary>
        List<JewelleryListingReportData> classList = new List<JewelleryListingReportData>();
        Dictionary<string, string> filterDict = new Dictionary<string, string>();

        /// <summary>
        /// Shared configuration helper used for column merging, styling, formulas, pivot, chart,
        /// print, export and email; it is created in the constructor before ApplyingConfiguration
        /// needs it.
        /// </summary>
        ConfigurationHelper ch = null;
        MSGHelper msh;
        /// <summary>
        /// Used only by the stone details handler to turn a stone's Item id into the value shown in
        /// the dialog.
        /// </summary>
        ListHelper lh = null;
        /// <summary>
        /// Runs the stored procedure behind both the report rows and the stone details.
        /// </summary>
        DataConnHelper dch = null;
        TrailVersionHelper tvh = null;
        /// <summary>
        /// Parses the GroupByData and Conditions sections of the configuration and applies them to
        /// the rows on View.
        /// </summary>
        ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn section with children; while
        /// null, View skips the formula step, but the null is still passed to pivot, chart, print
        /// and export.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Empty until a GroupByKeys section is read; grouping on View depends on valuesList, not
        /// on this list being non-empty.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// An empty list means View applies no row filter.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Set to the StandardColumns element whenever one is present, even a childless one, and
        /// left null otherwise; print and advanced print receive it as is.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Assigned in the constructor before ApplyingConfiguration, which merges it with every
        /// column list it adds.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        #endregion

        /// <summary>
        /// fmData must not be null, since its MenuItemId is read on the next lines and it is needed
        /// by every helper call later.
        /// </summary>
        public JewelleryPurchaseReturnsReportUC(FusilMenuItemData fmData)
        {
            // Creates the named XAML elements (spOptions, dynamicReport, the date pickers), which
            // every later step of this constructor uses.
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.msh = new MSGHelper();
            this.lh = new ListHelper();
            // The view model must exist before spOptions.DataContext is set below.
            this._viewModel = new JewelleryListingReportViewModel();

            // The user's column choice is loaded before ApplyingConfiguration, which merges it
            // with the configured or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Configuration must run before ApplyingButtonColumns, because that method only finds
            // the columns this step has added to the grid.
            ApplyingConfiguration();
            // The options panel binds to the summary data, which is where View reads
            // FromDateAsyyyyMMdd and ToDateAsyyyyMMdd.
            spOptions.DataContext = _viewModel._summaryData;

            // Focus handling waits for the Loaded event, when the options panel has been laid out.
            this.Loaded += JewelleryPurchaseReturnsReportUC_Loaded;
            // The grid's Tag carries the same menu item data held in _fmData.
            this.dynamicReport.Tag = this._fmData;
            // The Tag is set after ApplyingConfiguration has replaced colorsColumnXEle, so it
            // holds the color columns from the saved settings.
            this.Tag = colorsColumnXEle;
            // Runs after the columns exist; only a column bound to StoneDetails gets the button
            // template.
            ApplyingButtonColumns();
        }

        /// <summary>
        /// Leaves every helper and the view model null and does not call InitializeComponent, so
        /// only members that touch none of them, such as ReportOptions and ViewReport, work on an
        /// instance made this way.
        /// </summary>
        public JewelleryPurchaseReturnsReportUC()
        {
        }

        #region Custome Methods
        /// <summary>
        /// Handles Loaded, which is attached once in the main constructor.
        /// </summary>
        private void JewelleryPurchaseReturnsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);           
        }

       

        /// <summary>
        /// Gives the StoneDetails column the button template whose click runs
        /// btnStoneDeatils_Click.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            // Every column is cast to DevExpGridTextColumn, so any column of another type added to
            // this grid would throw here.
            foreach (DevExpGridTextColumn c in dynamicReport.dgReport.Columns)
            {
                // The match is exact and case-sensitive; if the resource is missing or not a
                // DataTemplate, the "as" cast yields null and the cell gets no template.
                if (c.FieldName == "StoneDetails")
                    c.CellTemplate = Resources["btnStoneDeatils"] as DataTemplate; 
                
            }
        }

        
        /// <summary>
        /// Reads the saved settings for this menu item. Standard columns decide the grid columns,
        /// FormulaColumn the formulas, GroupByData the grouping keys and values, and Conditions the
        /// row filters. With no saved settings, the built-in default columns are used instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Returns the saved layout for this menu item; a null or childless result takes the
            // else branch, which uses the default columns.
            XElement xele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Replaces the "ColumnsData" element set in the field initializer, so the color
            // columns always start from an empty "Columns" element.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                // Sections are handled by name in whatever order they appear; any other element
                // name is skipped, and a repeated GroupByData or Conditions section replaces the
                // lists read from an earlier one.
                foreach (XElement xlc in xele.Elements())
                {
                    if (xlc.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the element
                        // this branch was reached for when there is only one.
                        XElement stdcolumnsXele = xele.Element("StandardColumns");
                        configColumnsListXEle = stdcolumnsXele;
                        // A StandardColumns element that has no children falls back to the
                        // built-in default columns.
                        if (stdcolumnsXele != null && stdcolumnsXele.HasElements)
                        {
                            // The grid columns are the configured Column elements merged with the
                            // user's own column choice.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdcolumnsXele.Elements().ToList()));

                            foreach (XElement colXele in stdcolumnsXele.Elements())
                            {
                                // Only columns that carry a column or row color are collected, and
                                // these are later used by AssignRowAndCellStyle when View is
                                // clicked.
                                if ((colXele.Element("ColumnColor") != null || colXele.Element("RowColor") != null) && colXele.HasElements)
                                {
                                    // Because colXele already has a parent, LINQ to XML's Add puts
                                    // a copy into colorsColumnXEle and leaves the configuration
                                    // element unchanged.
                                    colorsColumnXEle.Add(colXele);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() walks from the root through StandardColumns to
                            // its Column children, so the defaults give the 78 Column elements
                            // with RNo 0 to 77.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xlc.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Only a FormulaColumn with children is kept; an empty one leaves
                        // FormulaEle null.
                        XElement formulaXEle = xele.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xlc.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other children of
                        // GroupByData are skipped.
                        foreach (XElement grpxle in xlc.Elements())
                        {
                            if (grpxle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Replaces the initial empty list, so the last GroupByKeys element
                                // wins.
                                keysList = gbh.GetKeysList(grpxle);
                            }
                            else if (grpxle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpxle);
                            }
                        }
                    }
                    else if (xlc.Name.ToString().Equals("Conditions"))
                    {
                        // The whole Conditions element is handed to the helper, which returns the
                        // parsed condition list.
                        conditionsList = gbh.GetConditionsDataList(xlc);
                    }
                }
            }
            else
            {
                // With no saved configuration, neither formulas, grouping nor conditions are set,
                // and colorsColumnXEle stays an empty Columns element.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        /// <summary>
        /// Builds the default column layout: one Column element per bound field, in RNo order from
        /// 0 to 77. Binding must match a property name of JewelleryListingReportData. IsHidden, the
        /// total flags and PivotType set the default display, totals and pivot role.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Each TypeId is the integer value of a MstTypeId member, joined into the string at
            // run time; Cost Centre uses MstTypeId.ActiveProject and Voucher Type uses
            // MstTypeId.PurchaseOrder. The StoneDetails column (RNo 56) carries no Total or sum
            // attributes, only PivotType.
            string xmlFormat = "<ReportConfigurationData>" +
                " <StandardColumns>" +
                " <Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                " <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                " <Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" + 

                " <Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/>" +
                " <Column RNo='10' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "'/>" +
                " <Column RNo='11' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + Convert.ToInt32(MstTypeId.CurrencyType).ToString() + "'" +
                " />" +
                " <Column RNo='12' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "'/>" +
                " <Column RNo='13' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='14' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/>" +
                " <Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +

                " <Column RNo='17' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>"+

                " <Column RNo='18' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='19' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + "'/>" +
                " <Column RNo='20' Binding='CostCenter' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.ActiveProject).ToString() + "'" +
                " />" +
                " <Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'" +
                " />" +
                " <Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.PurchaseOrder).ToString() + "'/>" +

                " <Column RNo='23' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='24' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='25' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='26' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='27' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='28' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='29' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='30' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='31' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
     
                " <Column RNo='32' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' " +
                "TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/>" +
                " <Column RNo='33' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2' />" +

                " <Column RNo='34' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='35' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='36' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='37' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.Colors).ToString() + "'" +
                " />" +
                " <Column RNo='38' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.SizeType).ToString() + "'" +
                " />" +
                " <Column RNo='39' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='150' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                " <Column RNo='40' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='41' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + "'" +
                " />" +
                " <Column RNo='42' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='43' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='3'/>" +

                " <Column RNo='44' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='45' Binding='RawWeight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='46' Binding='GrossWeight' ColumnName='Gross Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='47' Binding='GivenPercentage' ColumnName='Given %' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='48' Binding='ActualWeight' ColumnName='Actual Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='49' Binding='Gold' ColumnName='Gold' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='50' Binding='GoldAmount' ColumnName='Gold Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='51' Binding='WastagePercentage' ColumnName='Wst %' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                " PivotType='3'/>" +

                " <Column RNo='52' Binding='WastageGrams' ColumnName='Wst Grams' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='2'/>" +

                " <Column RNo='53' Binding='WastageAmount' ColumnName='Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                " <Column RNo='54' Binding='AmountPlusWastageAmount' ColumnName='Total Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                " <Column RNo='55' Binding='MakingCharges' ColumnName='Making Charges' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='3'/>" +
                " <Column RNo='56' Binding='StoneDetails' ColumnName='Stone Details' Caption='' DataType='Text' Width='100' IsHidden='0'" +
                " PivotType='2'/>" +

                " <Column RNo='57' Binding='StonesCarat' ColumnName='Stones Carat' Caption='' DataType='Qty' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                 "PivotType='2'/>" +

                " <Column RNo='58' Binding='StonesCF' ColumnName='Stone CF' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                 "PivotType='2'/>" +

                " <Column RNo='59' Binding='StonesWeight' ColumnName='Stone Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                 "PivotType='2'/>" +

                " <Column RNo='60' Binding='StonesCharges' ColumnName='Stone Charge' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='61' Binding='GrossPlusWstWeight' ColumnName='GrossPlusWstWeight' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                "PivotType='3'/>" +

                " <Column RNo='62' Binding='TotalWeight' ColumnName='Total Weight' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' " +
                 "PivotType='2'/>" +

                " <Column RNo='63' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                " Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='64' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='65' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='66' Binding='VATInCC' ColumnName='SGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='67' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='68' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='69' Binding='STInCC' ColumnName='CGSTInCC' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='70' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1'" +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='71' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='72' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +

                " <Column RNo='73' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                " <Column RNo='74' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1'" +
                " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                " <Column RNo='75' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='76' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " <Column RNo='77' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                " />" +
                " </StandardColumns>" +
                " </ReportConfigurationData>" +
                " ";
            // The string is parsed anew on every call, so each caller gets its own copy of the
            // elements.
            return XElement.Parse(xmlFormat);
        }
        #endregion

        #region Button Events

        /// <summary>
        /// Runs both on every click, so a changed color configuration is not needed for restyling;
        /// the styling uses colorsColumnXEle as built in the constructor.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are assigned before the data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        
        /// <summary>
        /// Loads, processes and binds the report rows, or explains which date is missing.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set; only then is the database queried.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the fixed menu id of this report and the two yyyyMMdd
                // date strings from the summary data.
                XElement formXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.JewelleryPurchaseReturnsReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The stored procedure name and the transaction type together select which result
                // set comes back; each row is cast back to JewelleryListingReportData, so any row
                // of another type becomes null in the list.
                List<JewelleryListingReportData> li = (from x in dch.GetReportDataList(SPName.get_ReportResultsForDevExpress.ToString(), formXele, TransType.setJewelleryPurchaseReturnReport.ToString(), new JewelleryListingReportData()) select x as JewelleryListingReportData).ToList();

                // Null or empty means the database returned no rows, which clears the grid, the
                // list and rebinds the options panel through ClearReportData.
                if (li != null && li.Count > 0)
                {
                    // Currency-converted columns are filled before conditions, grouping and
                    // formulas run, so those later steps see the converted values. Example: Net
                    // 1000 at ExchangeRate 1.5 gives NetInCC 1500; an ExchangeRate of 0 zeroes
                    // every converted column.
                    List<JewelleryListingReportData> newList = li.Select(x =>
                                                                {
                                                                    // The lambda changes each row object in place and
                                                                    // returns it, so newList holds the same objects as
                                                                    // li, now with the converted values.
                                                                    x.VATInCC = x.VAT * x.ExchangeRate;
                                                                    x.DiscInCC = x.Disc * x.ExchangeRate;
                                                                    x.NetInCC = x.Net * x.ExchangeRate;
                                                                    x.STInCC = x.ST * x.ExchangeRate;
                                                                    x.CSTInCC = x.CST * x.ExchangeRate;
                                                                    return x;
                                                                }).ToList();

                    // Conditions run before grouping, so rows are filtered first and the grouped
                    // totals cover only the rows that pass.
                    if (conditionsList.Count > 0)
                    {
                        // The helper's result is cast back row by row; any item that is not a
                        // JewelleryListingReportData becomes null in the list.
                        newList = (from x in gbh.GetConditionsDataList(newList, conditionsList)
                                   select x as JewelleryListingReportData).ToList();
                    }

                    // Grouping needs group values; an empty values list leaves the rows ungrouped
                    // even when keys are present.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The grouped result replaces the row list, so the grid shows grouped
                        // rows; a new empty JewelleryListingReportData is passed along with the
                        // rows, keys and values.
                        newList = (from x in gbh.GroupingTheGivenListByUsingKeysAndValues(newList, keysList, valuesList, new JewelleryListingReportData())
                                   select x as JewelleryListingReportData).ToList();
                    }

                    // Formulas are applied last, after grouping, so they are computed on the
                    // grouped rows rather than on the raw ones.
                    if (FormulaEle != null)
                    {
                        // GetFormulaXeleData is called only for its effect on the row, whose
                        // fields it may change in place; its return value is ignored.
                        newList = newList.Select(x =>
                                   {
                                       ch.GetFormulaXeleData(x, FormulaEle);
                                       return x;
                                   }).ToList();
                    }
                    
                    // classList now refers to the processed list, which is the same list the grid
                    // is bound to next.
                    classList = newList;
                    // The source is set to null first so the grid drops the previous binding and
                    // rebinds even when the same list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                   
                    // Conditions or grouping can reduce a non-empty result to zero rows; this case
                    // is handled apart from the case where the database itself returned nothing.
                    if (classList.Count == 0)
                    {
                        // Leaves the grid with no source while classList stays as the empty list
                        // just bound.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // Reached when the query itself returned nothing, unlike the zero-row case
                    // above.
                    ClearReportData();
                }
            }
            else
            {
                // Reached when either formatted date string is empty; the message is picked from
                // the pickers' own state, so it names whichever date is still missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    // If both pickers hold dates yet a formatted string is still empty, this
                    // branch runs and asks for the To Date.
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }

        

        /// <summary>
        /// Only removes the grid's source; the rows in classList and the summary data are left as
        /// they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// GetColumnXElementList is called twice here, so the merged list and the full default
        /// element are two separate parses of the same XML.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart are given the default column list merged with the user's choice, not
            // the configured StandardColumns used for the grid.
            ch.PivotProcess(_fmData, 
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Receives the same column inputs as pivot, plus a new empty JewelleryListingReportData.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, 
                ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new JewelleryListingReportData());
        }
        
        #endregion

        #region IReport Methods
        /// <summary>
        /// Auto-property that this control never sets or reads.
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Reports this control to the host as a listing report.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportType.ListingReport;
        }

        /// <summary>
        /// Returns true without loading data; rows are loaded only when btnView_Click runs.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print design process for this menu item in bill print mode, with three new
        /// empty JewelleryListingReportData objects as the data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, ValdaVio.PrintMode.BillPrint.ToString());
            pdh.PrintDesignProcess(new JewelleryListingReportData(), new JewelleryListingReportData(),
                new JewelleryListingReportData(), ValdaVio.PrintMode.BillPrint.ToString());
            
        }

        /// <summary>
        /// Passes this control, the grid, the default columns, the formulas, the configured
        /// StandardColumns (null when none were saved) and the options panel; the helper's result
        /// is returned as is.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports with the menu item name as the title and the summary data source and summary
        /// data for the header and summary; the helper's return value is passed back to the host.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            
        }

        /// <summary>
        /// Sends the same inputs as ExportReport, plus the menu item id, to the email helper; the
        /// xele argument is not passed on.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // This local variable hides the ch field inside this method only.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            // Saves the layout of the current grid against the default column list; the method
            // then returns true whatever the helper did.
            ch.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;

        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets the dates and clears the rows, but leaves the configured columns, conditions,
        /// grouping and formulas unchanged.
        /// </summary>
        public void ClearReport()
        {
            // Resets both dates to now, which changes the summary data through the two-way
            // bindings.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Shared by ClearReport and by View when the query returns nothing.
        /// </summary>
        private void ClearReportData()
        {
               // Rebinding to the same summary object keeps the date pickers pointed at the
               // current view model.
               spOptions.DataContext = _viewModel._summaryData;
            // The grid source is released before the list is cleared, so the grid is no longer
            // bound to the list being emptied.
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list object itself, which after a barcode print is the filtered list
            // built there.
            classList.Clear();
        }

        /// <summary>
        /// Like PrintReport, but without this control and without the formula element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle ,_viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Opens a read-only window listing the stones of the row whose StoneDetails button was
        /// clicked.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // The cell's button is mapped back to the row object it was drawn for.
                JewelleryListingReportData rowdata = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(btn);

                // The hard cast above throws if the row object is of another type, while a null
                // row skips everything and nothing opens.
                if (rowdata != null)
                {
                    ObservableCollection<StoneDeatilsData> stoneData = new ObservableCollection<StoneDeatilsData>();
                    // Both the transaction id and the line number must be positive; rows without
                    // them, such as grouped rows, open no details.
                    if (rowdata.TransId > 0 && rowdata.RNo > 0)
                    {
                        // The request is built from the fixed menu id of this report plus the
                        // row's transaction id and line number.
                        XElement SpNameXele = _viewModel.GetStoneDeatilsDataXElement(Convert.ToInt32(MenuItemId.JewelleryPurchaseReturnsReport), rowdata.TransId, rowdata.RNo);
                        // The transaction type used here is
                        // setJewelleryPurchaseInvoicesReportStoneDeatils; the result is turned
                        // into a string and an empty string opens no window.
                        string xmldata = dch.GetResultFromDataBase(SPName.get_ReportResultsForDevExpress.ToString(), SpNameXele, TransType.setJewelleryPurchaseInvoicesReportStoneDeatils.ToString()).ToString();
                        if (!string.IsNullOrEmpty(xmldata))
                        {
                            // Throws if the returned text is not well-formed XML.
                            XElement StoneDeatils = XElement.Parse(xmldata);

                            foreach (XElement s in StoneDeatils.Elements())
                            {
                                // Only direct children named StoneData become rows; other children
                                // are skipped.
                                if (s.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData sd = new StoneDeatilsData();
                                    // Each attribute read here must be present; a missing one
                                    // throws on Value, and a value that is not a number throws
                                    // inside Convert.ToDecimal.
                                    sd.Stone = lh.GetMasterDataFromDataBaseUsingMstId(s.Attribute("Item").Value);
                                    sd.StoneCarat = Convert.ToDecimal(s.Attribute("NetWeight").Value);
                                    sd.StoneCF = Convert.ToDecimal(s.Attribute("CurrentRate").Value);
                                    sd.StoneWeight = Convert.ToDecimal(s.Attribute("Weight").Value);
                                    sd.StoneCharge = Convert.ToDecimal(s.Attribute("EligibleAmount").Value);
                                    sd.TotalValue = Convert.ToDecimal(s.Attribute("AmountGiven").Value);
                                    stoneData.Add(sd);

                                }
                            }
                            // A blank row is appended only when at least one stone was read, so an
                            // empty result opens the window with no rows at all.
                            if (stoneData != null && stoneData.Count > 0)
                            {
                                // With two stones read, the window gets three rows, the last one
                                // blank.
                                stoneData.Add(new StoneDeatilsData());
                            }
                            // The window always opens once data came back, even when no StoneData
                            // element was found.
                            StoneDeatilsWindowUC sdWindow = new StoneDeatilsWindowUC(stoneData);
                            // The grid and its carat, weight and charge columns are all made
                            // read-only, so the dialog only displays the stones.
                            sdWindow.dgtmpStone.IsReadOnly = true;
                            sdWindow.dgtcFtrStoneCarat.IsReadOnly = true;
                            sdWindow.dgtcStoneWeight.IsReadOnly = true;
                            sdWindow.dgtcStoneCharges.IsReadOnly = true;
                            // ShowDialog blocks until the window is closed, so the check below
                            // runs afterwards.
                            sdWindow.cwin.ShowDialog();
                            // Closes the window only when OKClicked is set after the dialog
                            // returns.
                            if (sdWindow.cwin.OKClicked)
                            {
                                sdWindow.cwin.Close();
                            }
                        }
                    }
                    
                }
            }
        }


        /// <summary>
        /// Prints barcodes for the rows the grid currently shows after its own filtering.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // The helper builds the list from the grid, the summary data, the default columns and
            // the formulas.
            List<object> filteredList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            // Replaces classList with the filtered rows shown in the grid, so it no longer holds
            // the full result from the last View.
            classList = (from x in filteredList select x as JewelleryListingReportData).ToList();

            // The summary quantity is reset before printing, even when there are no rows to print.
            _viewModel._summaryData.Qty = 0;
            if (classList != null && classList.Count > 0)
            {
                PrintHelper ph = new PrintHelper();
                // Passes null as the first argument and false as the last one, together with the
                // filtered rows.
                ph.BarcodeFileGenerationAndPrintProcessForRMAReports(null, classList, false);
            }
        }
        #endregion
    }
}
