/*
 * Builds a goods-returns report in a grid for a date range picked on the options panel. The
 * constructor creates the helpers and view model, then ApplyingConfiguration reads the saved
 * configuration XML. From it, it sets the grid columns, the colored columns, the formula element,
 * the group-by key and value lists and the filter conditions. Where no columns are configured, it
 * falls back to the built-in layout from GetColumnXElementList. The View button runs the fetch,
 * filter, group, formula and bind steps in that order. Print, export, email, pivot, chart and save
 * hand the grid, summary data and column layouts on through ch, so the fields set during
 * construction must exist before any of these run.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMGoodsReturnsReportUC.xaml
    /// </summary>
    public partial class SMGoodsReturnsReportUC : UserControl, IReport
    {
        #region Variable Declarations
        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId is copied into _menuItemId, and the
        /// object itself is stored in dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Supplies _summaryData, which spOptions is bound to. ClearReportData replaces this
        /// instance, so spOptions has to be rebound each time that happens.
        /// </summary>
        SMPurchaseReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. Reassigned on each successful View and cleared by
        /// ClearReportData.
        /// </summary>
        List<SMPurchaseReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children. When
        /// null, the formula step is skipped, and null is what print, export, pivot and chart
        /// receive.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the GroupByData configuration. Grouping runs only when valuesList is
        /// also non-empty, so an empty key list can still reach the grouping call.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        MSGHelper msh;
        /// <summary>
        /// Filter conditions from the Conditions configuration element. An empty list skips
        /// filtering on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, kept even when it has no children.
        /// It stays null when that element is absent, and it is passed as-is to PrintReport and
        /// AdvPrintReport.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded once in the constructor and merged into every column list that is added to the
        /// grid or sent to pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        /// <summary>
        /// Replaced by a new "Columns" element inside ApplyingConfiguration. It therefore holds
        /// only the colored columns by the time the constructor copies it into Tag and View passes
        /// it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters: ch, gbh and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, because that method uses all three to build the grid
        /// columns.
        /// </summary>
        public SMGoodsReturnsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _viewModel = new SMPurchaseReportViewModel();
            classList = new List<SMPurchaseReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            // Needs _fmData and ch, so it comes after both are assigned and before
            // ApplyingConfiguration merges these columns into the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += SMGoodsReturnsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag holds the rebuilt element of colored columns,
            // not the initial empty "ColumnsData" element.
            Tag = colorsColumnXEle;
        }
        private void SMGoodsReturnsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded rather than in the constructor, so the options panel's controls exist
            // in the visual tree when focus handling is applied.
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Leaves every field at its default and does not call InitializeComponent; only the
        /// overload taking LandevelMenuItemData sets up the report.
        /// </summary>
        public SMGoodsReturnsReportUC()
        {

        } 
        #endregion

        #region Method Declaration

        /// <summary>
        /// Walks the top-level children of the saved configuration by name. Grid columns are added
        /// in one of three ways: from a non-empty StandardColumns; from the built-in layout when
        /// StandardColumns is empty; or, after the loop, from the built-in layout when
        /// StandardColumns is missing. A null or childless configuration goes straight to the
        /// built-in layout. Each named branch reads configXele.Element, which returns the first
        /// element with that name, so duplicate children of one name read the same first element
        /// again.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts the colored-column collection empty on every call, so only columns from this
            // configuration carry a color style.
            colorsColumnXEle = new XElement("Columns");

            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement child in configXele.Elements())
                {
                    if (child.Name.ToString().Equals("StandardColumns"))
                    {
                        var standardColumnsXele = configXele.Element("StandardColumns");
                        // Assigned even when the element has no children, so printing then
                        // receives an empty element rather than null.
                        configColumnsListXEle = standardColumnsXele;
                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXele.Elements().ToList()));
                            foreach (var itm in standardColumnsXele.Elements())
                            {
                                // Only Column entries with a ColumnColor child are collected. For
                                // example, an entry with ColumnColor goes into colorsColumnXEle,
                                // while a plain Column element with attributes only is skipped.
                                if (itm.Element("ColumnColor") != null && itm.HasElements)
                                {
                                    colorsColumnXEle.Add(itm);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() steps from ReportConfigurationData through
                            // StandardColumns to the 48 Column elements of the built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (child.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXele = configXele.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaEle null, so View applies no
                            // formula.
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (child.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var child2 in child.Elements())
                        {
                            if (child2.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys child overwrites the list from an earlier
                                // one; the same holds for GroupByValues just below.
                                keysList = gbh.GetKeysList(child2);
                            }
                            else if (child2.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(child2);
                            }
                        }
                    }
                    else if (child.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(child);
                    }
                }
                // Covers a configuration that has other sections but no StandardColumns, since the
                // loop added no columns in that case.
                if (configXele.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No saved configuration, or one without children, so only the built-in layout and
                // the user-required columns are used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region Button Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied to the grid before the data is fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs only when both formatted date strings on the summary data are non-empty. It builds
        /// a filter element from the report's menu item id and the two dates. Rows are then fetched
        /// under the purchase stored-procedure name with the purchase-return transaction type. Each
        /// step after that replaces _list: conditions filter first, so grouping sees only the rows
        /// that are kept, and the formula then runs on the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SMGoodsReturnsReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The helper returns general objects; the Cast turns each into
                // SMPurchaseReportData, which the later steps and the grid bindings rely on.
                List<SMPurchaseReportData> _list = dch.GetReportDataList(SPName.pSMPurchase.ToString(), xele, TransType.SMPurchaseReturnEntry.ToString(), new SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();

                // A null or empty result resets the view model and empties the grid through
                // ClearReportData.
                if (_list != null && _list.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        _list = gbh.GetConditionsDataList(_list, conditionsList).Cast<SMPurchaseReportData>().ToList();
                    }

                    // keysList may be empty; the non-empty values list alone decides whether
                    // grouping runs.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        _list = gbh.GroupingTheGivenListByUsingKeysAndValues(_list, keysList, valuesList, new SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect. ToList forces it to run for
                        // every row, GetFormulaXeleData changes each object in place, and the new
                        // list is dropped while _list keeps those same objects.
                        _list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = _list;

                    // Setting null first drops the earlier binding before the new list is
                    // assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Count can reach zero here only when the condition filter or grouping removed
                    // every fetched row.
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
                // Chooses the message from the picker values. Both empty asks for both dates; a
                // From date set means the To date is missing; any other case asks for the From
                // date. For example, with From picked and To empty, the user sees "Please Select
                // To Date."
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
        /// Builds the built-in layout: 48 Column entries with RNo 1 to 48 under StandardColumns.
        /// Master-data columns get a TypeId taken from MstTypeId converted to int. Only Qty (RNo
        /// 29) and CPValue (RNo 41) have Total, GroupSum and TotalSum set to 1. The string is
        /// parsed on every call, so each caller gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string EleStr = @"<ReportConfigurationData>" +
            " <StandardColumns>" +
            " <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
            " <Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CityMst).ToString() + "'/>" +
            " <Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZoneMst).ToString() + "'/>" +
            " <Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Location).ToString() + "'/>" +
            " <Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBin).ToString() + "'/>" +
            @"<Column RNo='11' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
            <Column RNo='12' Binding='ContraAccount' ColumnName='Purchase A/C' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />
            <Column RNo='13' Binding='BarcodePolicy' ColumnName='Barcode Policy' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BarCodePolicy).ToString() + "'/>" +
            "<Column RNo='14' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceList).ToString() + "'/>" +
            "<Column RNo='15' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass).ToString() + "'/>" +
            "<Column RNo='16' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive).ToString() + "'/>" +
            "<Column RNo='17' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType).ToString() + "'/>" +
            "<Column RNo='18' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AgentMst).ToString() + "'/>" +
            "<Column RNo='19' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TransportMst).ToString() + "'/>" +
            "<Column RNo='20' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product).ToString() + "'/>" +
            "<Column RNo='21' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='22' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='23' Binding='Description' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='24' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit).ToString() + "'/>" +
            " <Column RNo='26' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='27' Binding='ENCode' ColumnName='ENCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='28' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
            " <Column RNo='29' Binding='Qty' ColumnName='Return Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            " <Column RNo='30' Binding='BasicCost' ColumnName='Basic Cost' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='31' Binding='CostPrice' ColumnName='Cost Price' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='32' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='33' Binding='SalesPrice' ColumnName='Sales Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='34' Binding='WSPrice' ColumnName='WS Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='35' Binding='Disc1Percentage' ColumnName='Disc1 %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='36' Binding='Disc1' ColumnName='Disc1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='37' Binding='Disc2Percentage' ColumnName='Disc2 %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='38' Binding='Disc2' ColumnName='Disc2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='39' Binding='CDPercentage' ColumnName='CD %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='40' Binding='CashDisc' ColumnName='Cash Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='41' Binding='CPValue' ColumnName='CP Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            " <Column RNo='42' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='43' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='44' Binding='VATRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='45' Binding='VAT' ColumnName='GST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='46' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='47' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='48' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " </StandardColumns>" +
            " </ReportConfigurationData>" +
            "  ";
            // XElement.Parse throws if the concatenated string is not well-formed XML, so any edit
            // to the column strings must keep quotes and tags balanced.
            return XElement.Parse(EleStr);
        }

        #endregion

        #region IReport

        /// <summary>
        /// Part of IReport; nothing in this class reads or sets it.
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Returns the constant 1 on every call.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Does no loading; data is fetched only through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper printDes = new NewPrintDesignHelper(_menuItemId, PrintMode.Basic.ToString());
            // The same new, empty SMPurchaseReportData type is passed in all three data positions.
            printDes.PrintDesignProcess(new SMPurchaseReportData(), new SMPurchaseReportData(), new SMPurchaseReportData(), PrintMode.Basic.ToString());
        }

        public bool PrintReport()
        {
            // Sends both the built-in layout and the configured StandardColumns, which may be null
            // or empty, along with the formula element and the summary data shown on spOptions.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Uses _summaryDataSource for the summary part, unlike print, which receives only
            // _summaryData and spOptions.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not read; the email content is built from the grid, the summary
        /// data and the column layouts.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                 FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list. The method returns
            // true whatever the helper does, unless the helper throws.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Empty; a refresh request changes nothing here.
        /// </summary>
        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now; ;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model and so discards all summary values. spOptions is rebound so its
        /// controls edit the new summary object instead of the discarded one.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new SMPurchaseReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clear empties the list object that classList holds, which is the list last bound
            // from View.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Unlike ClearReportData, this keeps the view model and classList; it only unbinds the
            // grid.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region PivotChart
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns come from the built-in layout merged with user-required columns, not
            // from the saved StandardColumns, and the current grid is passed with them.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as pivot, plus a new empty SMPurchaseReportData that the chart
            // helper receives.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SMPurchaseReportData());
        }
        #endregion

        #region Advance print
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not pass the control itself or the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
