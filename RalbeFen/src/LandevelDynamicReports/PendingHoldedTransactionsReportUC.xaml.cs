/*
 * Runs a date-bounded listing report inside a WPF user control that implements IReport. Its rows
 * come from the reporting stored procedure under the PendingHoldedTransactionsReportUC transaction
 * type. The constructor loads the saved report configuration, which supplies grid columns, color
 * rules, a formula element, grouping keys and values, and row conditions; when nothing is saved, a
 * built-in set of 70 column definitions is used instead. On View the fetched rows pass, in this
 * order, through currency conversion, conditions, grouping and formulas before being bound to the
 * grid. Printing, exporting, emailing, pivot, chart and layout saving are handed to helper
 * objects, together with the default columns, the formula element and the summary data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.DataModel;
using ZendaVan;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia.ReportsModel;
using TalleTor.Helpers;
using GarlaRex;
using ValdaVio;
using RalbeFen.Helpers;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for PendingHoldedTransactionsReportUC.xaml
    /// </summary>
    public partial class PendingHoldedTransactionsReportUC : UserControl, IReport
    {
        // varaibles
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of the menu item id, passed to the print, print-design and email helpers.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Holds the summary data the options panel binds to, including the yyyyMMdd from and to
        /// date strings the query reads; ClearReportData replaces it with a new instance.
        /// </summary>
        SalesListingReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid after all post-processing; ClearReportData empties it.
        /// </summary>
        List<SalesListingReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Non-empty FormulaColumn element from the saved configuration, or null when there is
        /// none; when set, it is applied to each row after grouping and handed to print, export,
        /// email, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values read from the saved GroupByData element; grouping runs only
        /// when the values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the saved configuration; an empty list skips condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, passed to the print helpers alongside the default
        /// columns; it stays null when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Collects the configured columns that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration replaces this initial element with a new one named Columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        TrailVersionHelper tvh; MSGHelper msh;
        /// <summary>
        /// Columns this user must see, merged with the configured or default columns whenever grid,
        /// pivot or chart columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public int ReportID { get; set; }
        /// <summary>
        /// The helpers and the user-required column list must exist before ApplyingConfiguration
        /// runs, because that method reads userRequiredColumnsList and calls ch and gbh.
        /// </summary>
        public PendingHoldedTransactionsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData; _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new SalesListingReportViewModel();
            classList = new List<SalesListingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // ch builds, styles, prints and exports columns, dch runs the stored-procedure query,
            // and gbh parses and applies grouping and conditions.
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Clears the session-wide report element before this report applies its own
            // configuration.
            LoginUserSession.reportXElement = null;
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Both Tags are set after configuration: the dynamic report gets the menu item, and
            // this control gets the color element that ApplyingConfiguration created, not the
            // ColumnsData element the field started with.
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }
        public PendingHoldedTransactionsReportUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration once, from the constructor, and fills the grid columns,
        /// color element, formula element, grouping lists and conditions from it.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved configuration for this menu item; its direct children are dispatched by
            // element name below, and names not matched are ignored.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // A missing or childless configuration goes to the else branch, which builds the grid
            // from the default column list.
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement ele in configEle.Elements())
                {
                    // The grid receives columns only here or in the empty-configuration branch, so
                    // a configuration with other children but no StandardColumns element adds no
                    // columns.
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first StandardColumns child of the configuration; with a
                        // single such element this is the same element as ele.
                        XElement columnsListXEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = columnsListXEle;
                        if (columnsListXEle != null && columnsListXEle.HasElements)
                        {
                            // The grid gets the saved columns merged with the user-required ones,
                            // so user-required columns appear even if the saved layout omits them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListXEle.Elements().ToList()));
                            // A column qualifies when it has a ColumnColor or RowColor child;
                            // because it already has a parent, LINQ to XML adds a copy, so the
                            // saved configuration tree is left as it is.
                            foreach (XElement ColorEle in columnsListXEle.Elements())
                                if ((ColorEle.Element("ColumnColor") != null || ColorEle.Element("RowColor") != null) && ColorEle.HasElements)
                                {
                                    colorsColumnXEle.Add(ColorEle);
                                }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the default
                            // list; Elements().Elements() steps from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // The formula element is kept only when it has children, so an empty
                        // FormulaColumn leaves FormulaEle null and formulas are skipped on View.
                        XElement customColumnXEle = configEle.Element("FormulaColumn");
                        if (customColumnXEle != null && customColumnXEle.HasElements)
                        {
                            FormulaEle = customColumnXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues may come in either order; a later element
                        // with the same name overwrites the list read from an earlier one.
                        foreach (XElement groupByEle in ele.Elements())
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
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are parsed into a list that GetReportValuesWhenViewClick
                        // applies before grouping.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // With no saved configuration the grid uses the default columns, and the formula,
                // grouping and condition fields keep their constructor values of null or empty
                // lists.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Default layout: a ReportConfigurationData root holding one StandardColumns element with
        /// 70 Column entries, RNo 0 through 69. Each entry gives its row Binding, column name, data
        /// type, width, a hidden flag, total and group flags and a pivot type; master-data columns
        /// also carry a TypeId taken from the MstTypeId enum as an integer. The string is parsed on
        /// every call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Visible by default (IsHidden='0') are, among others, Date, Voucher No, Branch,
            // Location, Account, Product, Qty, Rate, Gross, Disc, VAT and Net; Qty, Gross, Disc,
            // VAT and Net have Total, GroupSum and TotalSum set to 1.
            string xmlStr = "<ReportConfigurationData> " +
                                                    "<StandardColumns> " +
                                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                                "<Column RNo='2' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                                "<Column RNo='3' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='4' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='5' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='6' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='7' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='8' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
                                                "<Column RNo='9' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + "'/>" +
                                                "<Column RNo='10' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + "'/>" +
                                                "<Column RNo='11' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='12' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Godown) + "'/>" +
                                                "<Column RNo='13' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Party) + "'/>" +
                                                "<Column RNo='14' Binding='PartyGST' ColumnName='Account GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='15' Binding='ContraAccount' ColumnName='Sales A/C' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccLedger) + "'/>" +
                                                "<Column RNo='16' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='17' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "'/>" +
                                                "<Column RNo='18' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceListName) + "'/>" +
                                                "<Column RNo='19' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/>" +
                                                "<Column RNo='20' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent) + "'/>" +
                                                "<Column RNo='21' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter) + "'/>" +
                                                "<Column RNo='22' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "'/>" +
                                                "<Column RNo='23' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostCentre) + "' />" +
                                                "<Column RNo='24' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Divison) + "'/>" +
                                                "<Column RNo='25' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='26' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='27' Binding='LRNo' ColumnName='LRNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='28' Binding='LRDate' ColumnName='LRDate' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='29' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='30' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='31' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='32' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='33' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='34' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "'/>" +
                                                "<Column RNo='35' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='36' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/>" +
                                                "<Column RNo='37' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='38' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='39' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='40' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='41' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                "<Column RNo='42' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Color) + "'/>" +
                                                "<Column RNo='43' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Size) + "'/>" +
                                                "<Column RNo='44' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/>" +
                                                "<Column RNo='45' Binding='CF' ColumnName='CF' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='46' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                                "<Column RNo='47' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                                "<Column RNo='48' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='49' Binding='FreeUnit' ColumnName='Free Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/>" +
                                                "<Column RNo='50' Binding='FreeCF' ColumnName='Free CF' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='51' Binding='FreeQty' ColumnName='Free Qty' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='52' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='53' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='54' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                                "<Column RNo='55' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='56' Binding='DiscRate' ColumnName='DiscRate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total = '0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='57' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='58' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='59' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='60' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='61' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='62' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='63' Binding='CST' ColumnName='CST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='64' Binding='CSTInCC' ColumnName='CST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='65' Binding='Net' ColumnName='Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='66' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='67' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                "<Column RNo='68' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                " <Column RNo='69' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                            " </StandardColumns>" +
                                        "</ReportConfigurationData>";
            // XElement.Parse throws an XmlException on malformed markup, so any edit to the string
            // above must keep it well-formed; the enum values are inserted as plain integers
            // inside quoted attributes.
            return XElement.Parse(xmlStr);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the collected color columns are applied to the grid before
            // the data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Checks that both dates are set, queries the reporting stored procedure for the date
        /// range, post-processes the rows and binds them to the grid; an empty result clears the
        /// report instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The query runs only when both yyyyMMdd date strings in the summary data are
            // non-empty; otherwise the message is chosen from the state of the two date pickers.
            if (string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) || string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Neither picker has a date: ask for both. The from picker has a date, whatever
                // the to picker holds: ask for the to date. Otherwise ask for the from date.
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
            else
            {
                // Builds the filter element from this report's menu item id and the two date
                // strings.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.PENDING_HOLDED_TRANSACTIONS_REPORT), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string msg = string.Empty;
                // Rows come back as a general list built against a blank SalesListingReportData
                // prototype; Cast throws InvalidCastException if any item is of another type.
                List<SalesListingReportData> data = dch.GetReportDataList(SPName.ReportingSP.ToString(), reportFilterXEle, TransType.PendingHoldedTransactionsReportUC.ToString(), new SalesListingReportData()).Cast<SalesListingReportData>().ToList();

                if (data != null && data.Count > 0)
                {
                    // Currency figures are computed on the raw rows before conditions and
                    // grouping, so those later steps already see the converted values.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Each converted field is its base value times the row's exchange rate,
                        // e.g. Gross 100 at ExchangeRate 82.5 gives GrossInCC 8250, and a rate of
                        // 0 gives 0. The lambda changes the rows in place; the trailing ToList is
                        // what forces the lazy Select to run, and its result list is discarded.
                        data.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            x.CSTInCC = x.CST * x.ExchangeRate;
                            x.EdCessInCC = x.EdCess * x.ExchangeRate;
                            x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    // Conditions filter the rows before grouping, so grouping only sees rows that
                    // passed.
                    if (conditionsList.Count > 0)
                    {
                        data = gbh.GetConditionsDataList(data, conditionsList).Cast<SalesListingReportData>().ToList(); ;
                    }
                    // Grouping needs a non-empty values list and a non-null keys list, which may
                    // itself be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        data = gbh.GroupingTheGivenListByUsingKeysAndValues(data, keysList, valuesList, new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                    }

                    // Formulas run last, on the filtered and grouped rows; as above, ToList only
                    // forces each row through GetFormulaXeleData.
                    if (FormulaEle != null)
                    {
                        data.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);

                            return x;
                        }).ToList();
                    }
                    classList = data;
                    // ItemsSource is cleared before the new list is assigned so the grid drops the
                    // previous rows and rebinds.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows even though the query returned
                    // some; the grid is then left empty.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty query result resets the summary data and empties the grid.
                    ClearReportData();
                }
            }
        }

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
            // Opens the A4 print designer for this menu item, passing three blank
            // SalesListingReportData instances.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.A4.ToString());
            npdh.PrintDesignProcess(new SalesListingReportData(), new SalesListingReportData(), new SalesListingReportData(), PrintMode.A4.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the freshly parsed default columns and the saved
            // StandardColumns element, which is null when none was saved, together with the
            // formula element, summary data and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Takes the same inputs as PrintReport except this control and the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email pass the grid itself rather than classList, along with the summary
            // data source, default columns, formula element and menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Hands this control, the grid and the default columns to the layout configuration
            // helper; the method returns true once that call returns.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both date pickers to the current date and time, then clears the data and
            // summary.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // The view model is replaced rather than its fields cleared, so the options panel has
            // to be rebound to the new summary data; the grid is detached before classList is
            // emptied.
            _viewModel = new SalesListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {            
            // Only detaches the grid from its items; classList still holds the empty list from the
            // last View.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the user-required columns merged with the default list, not the saved
            // StandardColumns element, and parses the default XML separately for each of its two
            // arguments.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same column merge as the pivot and also receives a blank
            // SalesListingReportData.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

    }
}
