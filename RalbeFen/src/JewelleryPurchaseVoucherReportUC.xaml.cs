/*
 * Shows a jewellery listing report in a DevExpress grid inside a WPF user control, and provides
 * the report actions: view, print, export, email, pivot, chart and saving the layout. The
 * constructor reads the saved report configuration, or falls back to a built-in column list, and
 * creates the grid columns from it. It also stores colour, formula, group-by and condition
 * settings in fields, then turns the Stone Details column into a button. On View, the chosen date
 * range becomes a filter element for a stored-procedure call. The returned rows go through
 * optional currency conversion, conditions, grouping and formulas before they are bound to the
 * grid. The stone-details button fetches one row's stones into a read-only dialog, and the barcode
 * button prints the rows the grid currently shows.
 */
using System.Windows;
using System.Windows.Controls;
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
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using System.Collections.ObjectModel;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherReportUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data for this report; the constructor replaces this initial instance with the
        /// caller's. It is passed to the configuration lookups, stored in the grid's Tag, and
        /// handed to pivot, chart and SaveConfigSettings.
        /// </summary>
        LandevelMenuItemData _fmData = new LandevelMenuItemData();
        /// <summary>
        /// Copied once from _fmData.MenuItemId in the constructor and used by print design, print,
        /// advanced print and email.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Holds _summaryData, which supplies the date range and summary quantity, and
        /// _summaryDataSource for exports; it also builds the filter elements sent to the database.
        /// </summary>
        JewelleryListingReportViewModel _viewModel = null;
        /// <summary>
        /// Rows last bound to the grid; btnBarcode_Click replaces it with the filtered rows it
        /// prints, and ClearReportData empties it in place.
        /// </summary>
        List<JewelleryListingReportData> classList = null;
        Dictionary<string, string> filterDict = null;
         ConfigurationHelper ch = null;
         MSGHelper msh;
        ListHelper lh = null;
        DataConnHelper dch = null;
        TrailVersionHelper tvh = null;
        ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Collects only the saved Column elements that carry a ColumnColor or RowColor child;
        /// btnView_Click passes it to AssignRowAndCellStyle on every View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn section with children;
        /// while null, the formula step in GetReportValuesWhenViewClick is skipped, and null is
        /// passed to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by key columns read from GroupByData/GroupByKeys; the constructor starts it as an
        /// empty list, so it is never null unless the helper returns null.
        /// </summary>
        List<string> keysList = null;
        /// <summary>
        /// Group-by value columns; grouping on View runs only when this list has at least one
        /// entry.
        /// </summary>
        List<string> valuesList = null;
        /// <summary>
        /// Filter conditions from the Conditions section; a non-empty list makes View filter rows
        /// before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// The saved StandardColumns element, or null when no configuration or no such section
        /// exists; passed to print and advanced print alongside the built-in column list.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// User-specific columns merged into every column list handed to the grid, pivot and chart,
        /// so it must be loaded before any of them run.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Builds the control for one menu item. The order matters: helpers first, then required
        /// columns, then columns and settings from the configuration, then bindings and Tag, then
        /// the Stone Details button template.
        /// </summary>
        public JewelleryPurchaseVoucherReportUC(LandevelMenuItemData fmData)
        {
            // Must run first so that named elements such as dynamicReport, spOptions and the date
            // pickers exist before later steps use them.
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.msh = default(MSGHelper);
            this.lh = new ListHelper();
            // The view model's summary data becomes the options panel's DataContext a few lines
            // below, so it must exist before that binding.
            this._viewModel = new JewelleryListingReportViewModel() { };
            this.classList = new List<JewelleryListingReportData>();
            this.filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            // Required columns must be loaded before ApplyingConfiguration, which merges them into
            // the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The date pickers and summary fields bind to the view model's summary data, which
            // supplies the yyyyMMdd dates used on View.
            spOptions.DataContext = _viewModel._summaryData;
            // Setting focus waits until the control is loaded rather than happening in the
            // constructor.
            this.Loaded += JewelleryPurchaseVoucherReportUC_Loaded;
            // The grid's Tag carries the menu item data so the grid holds the report's identity.
            dynamicReport.Tag = _fmData;
            // Tag is assigned after ApplyingConfiguration so it holds the colour element built
            // there, not the initial field value.
            this.Tag = colorsColumnXEle;
            // Runs after the columns are added, because it only finds a StoneDetails column once
            // the grid has been populated.
            ApplyingButtonColumns();
        }

        /// <summary>
        /// Leaves every helper field null and does not call InitializeComponent; only the
        /// constructor that takes menu item data prepares the control for use.
        /// </summary>
        public JewelleryPurchaseVoucherReportUC()
        {
        }

        /// <summary>
        /// Lets ConfigurationHelper choose which control in the options panel gets focus once the
        /// control is on screen.
        /// </summary>
        private void JewelleryPurchaseVoucherReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Swaps the Stone Details column's display template so each row shows a button;
        /// btnStoneDeatils_Click handles its clicks.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            // The cast assumes every grid column is a DevExpGridTextColumn; any other column type
            // throws InvalidCastException.
            foreach (DevExpGridTextColumn col in this.dynamicReport.dgReport.Columns)
            {
                // The Stone Details column shows a button per row instead of text, using the
                // template defined in the control's resources.
                if (col.FieldName == "StoneDetails")
                    col.CellTemplate = (DataTemplate)this.Resources["btnStoneDeatils"];
            }
        }

        /// <summary>
        /// Reads the saved configuration and walks its top-level sections, acting on
        /// StandardColumns, FormulaColumn, GroupByData and Conditions and ignoring any other name.
        /// When the configuration has children but none of them is StandardColumns, this method
        /// adds no grid columns. When the configuration is missing or empty, the built-in columns
        /// are used and the formula, group-by and condition fields keep their constructor values.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Returns the stored layout for this menu item, or null when none exists; the null
            // case is handled by the HasElements check below.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // This replaces the "ColumnsData" element set at field initialisation, so the
            // constructor later stores this new element in Tag.
            colorsColumnXEle = new XElement("Columns");

            // With no saved configuration, or an empty one, the built-in column list from
            // GetColumnXElementList is used.
            if (xele != null && xele.HasElements)
            {
                // Section order in the saved element decides the order in which the fields are
                // filled, but no section depends on another here.
                foreach (XElement subXele in xele.Elements())
                {
                    // The child is matched by name, then re-read with Element, which returns the
                    // first StandardColumns child; with duplicate sections the same first one is
                    // used each time.
                    if (subXele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement SColumnsXEle = xele.Element("StandardColumns");
                        // Stored even when the section is empty, so print and advanced print
                        // receive the empty section rather than null in that case.
                        configColumnsListXEle = SColumnsXEle;
                        if (SColumnsXEle != null && SColumnsXEle.HasElements)
                        {
                            // The user's required columns are merged with the saved standard
                            // columns before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, SColumnsXEle.Elements().ToList()));
                            // Runs over the same saved columns that were just added to the grid,
                            // picking out those with colour settings.
                            foreach (XElement col in SColumnsXEle.Elements())
                            {
                                // Only columns carrying a column or row colour are kept in
                                // colorsColumnXEle, which btnView_Click uses to style rows and
                                // cells.
                                if ((col.Element("ColumnColor") != null || col.Element("RowColor") != null) && col.HasElements)
                                {
                                    // Because col already belongs to SColumnsXEle, LINQ to XML
                                    // adds a copy, so the saved configuration element keeps all of
                                    // its columns.
                                    colorsColumnXEle.Add(col);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section that is present but empty falls back to
                            // the built-in column list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (subXele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Re-read by name like StandardColumns above, so the first FormulaColumn
                        // section is used if there are several.
                        XElement FormulaXEle = xele.Element("FormulaColumn");
                        if (FormulaXEle != null && FormulaXEle.HasElements)
                        {
                            // A FormulaColumn section without children leaves FormulaEle null,
                            // which disables formula evaluation on View.
                            FormulaEle = FormulaXEle;
                        }
                    }
                    else if (subXele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently; a missing element
                        // leaves the corresponding list empty from the constructor.
                        foreach (XElement columnXele in subXele.Elements())
                        {
                            // Any other child name inside GroupByData is ignored.
                            if (columnXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys element replaces the list built from an
                                // earlier one.
                                keysList = gbh.GetKeysList(columnXele);
                            }
                            else if (columnXele.Name.ToString().Equals("GroupByValues"))
                            {
                                // Only a non-empty values list switches grouping on during View.
                                valuesList = gbh.GetValuesList(columnXele);
                            }
                        }
                    }
                    else if (subXele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor; if the helper returns an
                        // empty list, View skips filtering.
                        conditionsList = gbh.GetConditionsDataList(subXele);
                    }
                }
            }
            else
            {
                // The first Elements call yields the StandardColumns element and the second yields
                // its Column children. For the built-in list this gives 78 columns, RNo 0 through
                // 77.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        /// <summary>
        /// Builds the default column layout. RNo gives column order, IsHidden 1 hides a column by
        /// default, and the Total, GroupSum and TotalSum flags of 1 mark columns that get
        /// summaries. A new call parses a fresh element each time.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId values are spliced in at run time as the integers of MstTypeId members, so
            // this markup follows that enum. StoneDetails is the only column with no Total,
            // GroupSum, GroupCount, TotalSum or TotalCount attributes.
            string columnsList = "<ReportConfigurationData>" +
               "<StandardColumns>" +
"<Column RNo=\"0\" Binding=\"AsAtDate\" ColumnName=\"As At Date\" Caption=\"\" DataType=\"Date\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"0\" />" +
"<Column RNo=\"1\" Binding=\"Date\" ColumnName=\"Date\" Caption=\"\" DataType=\"Date\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"0\" />" +
"<Column RNo=\"2\" Binding=\"Month\" ColumnName=\"Month\" Caption=\"\" DataType=\"Date\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"3\" Binding=\"MonthNo\" ColumnName=\"Month No\" Caption=\"\" DataType=\"Date\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"4\" Binding=\"VS\" ColumnName=\"VS\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"5\" Binding=\"VN\" ColumnName=\"VN\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"6\" Binding=\"VoucherNo\" ColumnName=\"Voucher No\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"7\" Binding=\"UserName\" ColumnName=\"User\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"8\" Binding=\"Time\" ColumnName=\"Time\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"9\" Binding=\"Branch\" ColumnName=\"Branch\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"0\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.BranchM) + "\"/>" +
"<Column RNo=\"10\" Binding=\"BranchZone\" ColumnName=\"Branch Zone\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.BranchZoneM) + "\"/>" +
"<Column RNo=\"11\" Binding=\"Currency\" ColumnName=\"Trans Currency\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.CurrencyM) + "\" />" +
"<Column RNo=\"12\" Binding=\"ExchangeRateType\" ColumnName=\"Exchange Rate Type\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.ExchangeRateTypeM) + "\"/>" +
"<Column RNo=\"13\" Binding=\"ExchangeRate\" ColumnName=\"Exchange Rate\" Caption=\"\" DataType=\"Rate\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"14\" Binding=\"TransactionStatus\" ColumnName=\"Voucher Status\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"15\" Binding=\"Location\" ColumnName=\"Location\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.LocationM) + "\"/>" +
"<Column RNo=\"16\" Binding=\"StorageBin\" ColumnName=\"Storage Bin\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.StorageBinKISM) + "\"/>" +
"<Column RNo=\"17\" Binding=\"Account\" ColumnName=\"Account\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"18\" Binding=\"ContraAccount\" ColumnName=\"Supplier\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"19\" Binding=\"PriceList\" ColumnName=\"Price List\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.PriceListM) + "\"/>" +
"<Column RNo=\"20\" Binding=\"CostCenter\" ColumnName=\"Cost Centre\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.CostCenterM) + "\" />" +
"<Column RNo=\"21\" Binding=\"Executive\" ColumnName=\"Executive\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.ExecutiveM) + "\" />" +
"<Column RNo=\"22\" Binding=\"VoucherType\" ColumnName=\"Voucher Type\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.VoucherTypeM) + "\"/>" +
"<Column RNo=\"23\" Binding=\"Broker\" ColumnName=\"Broker\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"24\" Binding=\"Waybill\" ColumnName=\"Waybill\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"25\" Binding=\"Vehicle\" ColumnName=\"Vehicle\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"26\" Binding=\"Driver\" ColumnName=\"Driver\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"27\" Binding=\"RefBillNo\" ColumnName=\"Ref Bill No\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"28\" Binding=\"RefBillDate\" ColumnName=\"Ref Bill Date\" Caption=\"\" DataType=\"Date\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"29\" Binding=\"LRNo\" ColumnName=\"LR No\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"30\" Binding=\"LRDate\" ColumnName=\"LR Date\" Caption=\"\" DataType=\"Date\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"31\" Binding=\"Remarks\" ColumnName=\"Remarks\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"32\" Binding=\"Product\" ColumnName=\"Product\" Caption=\"\" DataType=\"Text\" Width=\"200\" IsHidden=\"0\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"1\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.ProductM) + "\"/>" +
"<Column RNo=\"33\" Binding=\"ProductGroup\" ColumnName=\"Product Group\" Caption=\"\" DataType=\"Text\" Width=\"200\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"34\" Binding=\"ProductCode\" ColumnName=\"Product Code\" Caption=\"\" DataType=\"Text\" Width=\"200\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"35\" Binding=\"ProductDescription\" ColumnName=\"Product Description\" Caption=\"\" DataType=\"Text\" Width=\"200\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"36\" Binding=\"ProductHSN\" ColumnName=\"HSN\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"37\" Binding=\"Color\" ColumnName=\"Color\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.ColorM) + "\" />" +
"<Column RNo=\"38\" Binding=\"Size\" ColumnName=\"Size\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.SizeM) + "\" />" +
"<Column RNo=\"39\" Binding=\"Rack\" ColumnName=\"Rack\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\"/>" +
"<Column RNo=\"40\" Binding=\"BaseUnit\" ColumnName=\"Base Unit\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"41\" Binding=\"Unit\" ColumnName=\"Unit\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" TypeId =\"" + Convert.ToInt32(MstTypeId.UnitM) + "\"/>" +
"<Column RNo=\"42\" Binding=\"CF\" ColumnName=\"CF\" Caption=\"\" DataType=\"Qty\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"43\" Binding=\"Qty\" ColumnName=\"Qty\" Caption=\"\" DataType=\"Qty\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"3\"/>" +
"<Column RNo=\"44\" Binding=\"QtyInBase\" ColumnName=\"Qty In Base\" Caption=\"\" DataType=\"Qty\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"45\" Binding=\"RawWeight\" ColumnName=\"Weight\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"46\" Binding=\"GrossWeight\" ColumnName=\"Gross Weight\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"47\" Binding=\"GivenPercentage\" ColumnName=\"Given %\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"48\" Binding=\"ActualWeight\" ColumnName=\"Actual Weight\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"49\" Binding=\"Gold\" ColumnName=\"Gold\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"50\" Binding=\"GoldAmount\" ColumnName=\"Gold Amount\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\" />" +
"<Column RNo=\"51\" Binding=\"WastagePercentage\" ColumnName=\"Wst %\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"3\" />" +
"<Column RNo=\"52\" Binding=\"WastageGrams\" ColumnName=\"Wst Grams\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"53\" Binding=\"WastageAmount\" ColumnName=\"Wst Amount\" Caption=\"\" DataType=\"Amount\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
"<Column RNo=\"54\" Binding=\"AmountPlusWastageAmount\" ColumnName=\"Total Wst Amount\" Caption=\"\" DataType=\"Amount\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
"<Column RNo=\"55\" Binding=\"MakingCharges\" ColumnName=\"Making Charges\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"3\" />" +
"<Column RNo=\"56\" Binding=\"StoneDetails\" ColumnName=\"Stone Details\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"57\" Binding=\"StonesCarat\" ColumnName=\"Stones Carat\" Caption=\"\" DataType=\"Qty\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"58\" Binding=\"StonesCF\" ColumnName=\"Stone CF\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"59\" Binding=\"StonesWeight\" ColumnName=\"Stone Weight\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"60\" Binding=\"StonesCharges\" ColumnName=\"Stone Charge\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
"<Column RNo=\"61\" Binding=\"GrossPlusWstWeight\" ColumnName=\"GrossPlusWstWeight\" Caption=\"\" DataType=\"Amount\" Width=\"150\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"3\" />" +
"<Column RNo=\"62\" Binding=\"TotalWeight\" ColumnName=\"Total Weight\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"63\" Binding=\"TotalAmount\" ColumnName=\"Total Amount\" Caption=\"\" DataType=\"Amount\" Width=\"150\" IsHidden=\"0\" " +
" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +

"<Column RNo=\"64\" Binding=\"VATRate\" ColumnName=\"SGST Rate\" Caption=\"\" DataType=\"Rate\" Width=\"100\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +

"<Column RNo=\"65\" Binding=\"VAT\" ColumnName=\"SGST\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"66\" Binding=\"VATInCC\" ColumnName=\"SGST In CC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +

"<Column RNo=\"67\" Binding=\"STRate\" ColumnName=\"CGST Rate\" Caption=\"\" DataType=\"Rate\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"68\" Binding=\"ST\" ColumnName=\"CGST\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"69\" Binding=\"STInCC\" ColumnName=\"CGSTInCC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +

"<Column RNo=\"70\" Binding=\"CSTRate\" ColumnName=\"IGST Rate\" Caption=\"\" DataType=\"Rate\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"71\" Binding=\"CST\" ColumnName=\"IGST\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"72\" Binding=\"CSTInCC\" ColumnName=\"IGST In CC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"73\" Binding=\"Net\" ColumnName=\"Net\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"74\" Binding=\"NetInCC\" ColumnName=\"Net In CC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" " +
" PivotType=\"2\" />" +
"<Column RNo=\"75\" Binding=\"LineInfo\" ColumnName=\"Narration\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"76\" Binding=\"Narration1\" ColumnName=\"Narration1\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
"<Column RNo=\"77\" Binding=\"Narration5\" ColumnName=\"Narration5\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" " +
" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" " +
" />" +
" </StandardColumns>" +
"  </ReportConfigurationData>" +
"  " +
"";
            
            // XElement.Parse throws XmlException if an edit leaves the concatenated markup
            // malformed.
            return XElement.Parse(columnsList);
        }

        /// <summary>
        /// Applies the stored colour rules to the grid and then loads and binds the rows for the
        /// selected date range.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied before loading data so the colour rules are in place when rows
            // bind.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, this.colorsColumnXEle);
            // Reads the dates from the view model, so it relies on the options panel binding set
            // up in the constructor.
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds the report rows in a fixed pipeline: query, then currency conversion, then
        /// conditions, then grouping, then formulas, then binding. An empty query result clears the
        /// grid and classList. When the date range is incomplete, it shows an error message instead
        /// and leaves the grid untouched.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set; the view model exposes them as yyyyMMdd strings, which are
            // empty while the matching picker has no date.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter uses the JewelleryListingReport menu item id together with the two
                // yyyyMMdd dates.
                XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.JewelleryListingReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure returns one row type per trans type string; the result is
                // cast to JewelleryListingReportData, so a trans type returning another row class
                // would throw here.
                var resultList = dch.GetReportDataList(SPName.GetJewelleryReportsData.ToString(), filterXEle, TransType.JewelleryListingReport.ToString(), new JewelleryListingReportData());
                List<JewelleryListingReportData> _reportList = resultList.Cast<JewelleryListingReportData>().ToList();
                // An empty query result goes to ClearReportData, which also refreshes the options
                // panel and empties classList.
                if (_reportList != null && _reportList.Count > 0)
                {
                    // A login-level option decides whether the company-currency columns are
                    // filled; when it is off, the InCC values are left as the database returned
                    // them.
                    if (TalleTor.Constants.LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Converts tax, discount and net amounts into the company currency by
                        // multiplying by each row's own exchange rate. Example: VAT 18.00 at rate
                        // 82.50 gives VATInCC 1485.00. The lambda mutates the rows in place and
                        // returns the same objects.
                        _reportList = _reportList.Select(x => { x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; x.STInCC = x.ST * x.ExchangeRate; x.CSTInCC = x.CST * x.ExchangeRate; return x; }).ToList();

                    }
                    // Conditions run before grouping so that rows are filtered on their raw
                    // values; grouping first would test conditions against aggregated rows.
                    if (conditionsList.Count > 0)
                    {
                        // The filtered result is cast back to JewelleryListingReportData, so the
                        // condition helper must return rows of that type.
                        _reportList = gbh.GetConditionsDataList(_reportList, conditionsList).Cast<JewelleryListingReportData>().ToList();
                    }
                    // Grouping needs value columns to aggregate; with no values configured the
                    // list is shown ungrouped even if keys exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping returns new aggregated rows, which are cast back to
                        // JewelleryListingReportData before the formula step runs.
                        _reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(_reportList, keysList, valuesList, new JewelleryListingReportData()).Cast<JewelleryListingReportData>().ToList();
                    }
                    // Formula columns are computed last so they see the converted, filtered and
                    // grouped values.
                    if (FormulaEle != null)
                    {
                        // Any value returned by GetFormulaXeleData is discarded, so formula
                        // results reach the grid only through changes it makes to each row object.
                        _reportList = _reportList.Select(x => { ch.GetFormulaXeleData(x, this.FormulaEle); return x; }).ToList();
                    }
                    // classList now points at the same list the grid displays, so
                    // ClearReportData's Clear later empties that list object in place.
                    classList = _reportList;
                    // Setting ItemsSource to null first makes the grid rebind even when classList
                    // is the same reference as before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can reduce a non-empty result to zero rows, which is
                    // handled here separately from an empty query result.
                    if (classList.Count == 0)
                    {
                        // Only unbinds the grid; classList stays as the empty list produced by the
                        // pipeline.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // Runs when the stored procedure returned no rows for the date range.
                    ClearReportData();
                }

            }
            else
            {
                // The message names whichever date is still missing, based on the picker values
                // rather than the formatted strings.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    // Reached when the From date picker has a value, so the To date is reported as
                    // missing.
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    // Reached when only the To date picker has a value.
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Unbinds the grid and leaves classList and the summary data unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Rebuilds the built-in column list on every click, passing it both merged with the
        /// required columns and as a raw element, together with the grid, the summary data and any
        /// formulas.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the built-in column list, not the saved StandardColumns
            // configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same arguments as the pivot, plus a fresh empty row instance that gives the helper the
        /// row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new JewelleryListingReportData());
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Reports this control as a normal report through the ReportStatus value.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportStatus.NormalReport;
        }

        /// <summary>
        /// Returns true without loading anything; the grid is filled only by btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print design for this menu item in Normal mode, passing three fresh empty row
        /// instances of the report's row type.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper _pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            _pdh.PrintDesignProcess(
                new JewelleryListingReportData(),
                new JewelleryListingReportData(),
                new JewelleryListingReportData(),
                PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the saved configColumnsListXEle, which is
            // null when no StandardColumns section was saved.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the summary data source and summary values, and the menu item
            // name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the export with the same inputs as ExportReport plus the menu item id, and
            // returns the helper's success flag.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Hands the grid and the built-in column list to ConfigHelperForTrans to save the layout;
        /// this method reports success whatever that call does, unless it throws.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans _cHelper = new ConfigHelperForTrans();
            _cHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport() { }
        /// <summary>
        /// Resets the date range and unbinds the grid without running the query again.
        /// </summary>
        public void ClearReport()
        {
            // Clearing resets both dates to today rather than to empty, so View can run straight
            // away.
            this.dpFromDate.SelectedDate = System.DateTime.Now;
            this.dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Unbinds the grid before emptying classList. Clear empties the list object in place, the
        /// same object the grid was showing after the last View.
        /// </summary>
        private void ClearReportData()
        {
            // Rebinding the options panel to the same summary data makes the bound controls
            // refresh from it.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }

        /// <summary>
        /// Like PrintReport but without the formula element and without passing this control
        /// itself.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Loads the stones of the row whose Stone Details button was clicked and shows them in a
        /// modal, read-only window. Nothing happens when the sender is not a Button, when there is
        /// no row object, when the row's TransId or RNo is not positive, or when the database
        /// returns an empty string.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            // Handles only Button senders; any other sender makes btn null and the handler does
            // nothing.
            Button btn = sender as Button;
            if (btn != null)
            {
                // Reads the row object behind the clicked cell button; the cast fails if the grid
                // is bound to another row type.
                JewelleryListingReportData dataObj = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(btn);
                // Created before the checks, but handed to the window only after a non-empty
                // database result.
                ObservableCollection<StoneDeatilsData> EmployeeDetailsObservs = new ObservableCollection<StoneDeatilsData>();
                if (dataObj != null)
                {
                    // Stone details are fetched only for rows with a positive transaction id and
                    // row number.
                    if (dataObj.TransId > 0 && dataObj.RNo > 0)
                    {
                        // The stone query is keyed by the row's transaction id and row number
                        // under the JewelleryListingReport menu item id.
                        XElement ReportFilterXEle = this._viewModel.GetStoneDeatilsDataXElement(Convert.ToInt32(MenuItemId.JewelleryListingReport), dataObj.TransId, dataObj.RNo);
                        // Uses the same stored procedure as the main report with the StoneDeatils
                        // trans type, and turns its result into a string for XML parsing.
                        string resultXML = this.dch.GetResultFromDataBase(LandevelEnums.SPName.GetJewelleryReportsData.ToString(), ReportFilterXEle, LandevelEnums.TransType.JewelleryListingReport_StoneDeatils.ToString()).ToString();
                        if (!String.IsNullOrEmpty(resultXML))
                        {
                            // XElement.Parse throws XmlException if the returned text is not
                            // well-formed XML.
                            XElement resultXEle = XElement.Parse(resultXML);
                            foreach (XElement itemXEle in resultXEle.Elements())
                            {
                                // Only StoneData children become entries; any other element names
                                // in the result are skipped.
                                if (itemXEle.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData obj = new StoneDeatilsData();

                                    // The Item attribute is a master id that is resolved to its
                                    // display name.
                                    obj.Stone = this.lh.GetMasterDataFromDataBaseUsingMstId(itemXEle.Attribute("Item").Value);
                                    // Each attribute is read with .Value and Convert.ToDecimal, so
                                    // a missing attribute throws NullReferenceException and a
                                    // non-numeric value throws FormatException.
                                    obj.StoneCarat = Convert.ToDecimal(itemXEle.Attribute("NetWeight").Value);
                                    obj.StoneCF = Convert.ToDecimal(itemXEle.Attribute("CurrentRate").Value);
                                    obj.StoneWeight = Convert.ToDecimal(itemXEle.Attribute("Weight").Value);
                                    // StoneCharge comes from EligibleAmount and TotalValue from
                                    // AmountGiven, so the window's fields do not share names with
                                    // the stored attributes.
                                    obj.StoneCharge = Convert.ToDecimal(itemXEle.Attribute("EligibleAmount").Value);
                                    obj.TotalValue  = Convert.ToDecimal(itemXEle.Attribute("AmountGiven").Value);
                                    EmployeeDetailsObservs.Add(obj);
                                }
                            }

                            // Example: three StoneData elements give three stones plus one blank
                            // entry, four in all; no StoneData elements give an empty collection
                            // with no blank entry.
                            if (EmployeeDetailsObservs != null && EmployeeDetailsObservs.Count > 0)
                            {
                                // A blank entry is appended after the stones only when there is at
                                // least one stone.
                                EmployeeDetailsObservs.Add(new StoneDeatilsData { });
                            }

                            // The window is built and shown even when no StoneData elements were
                            // found, as long as the result string was not empty.
                            StoneDeatilsWindowUC userControl = new StoneDeatilsWindowUC(EmployeeDetailsObservs);
                            // The grid and three of its columns are made read-only after
                            // construction and before showing, so the stones can be viewed but not
                            // edited here.
                            userControl.dgtmpStone.IsReadOnly = true;
                            userControl.dgtcFtrStoneCarat.IsReadOnly = true;
                            userControl.dgtcStoneWeight.IsReadOnly = true;
                            userControl.dgtcStoneCharges.IsReadOnly = true;
                            // ShowDialog blocks until the window closes.
                            userControl.cwin.ShowDialog();
                            // OKClicked is read after the modal call returns, and Close is called
                            // on the window only in that case.
                            if (userControl.cwin.OKClicked)
                            {
                                userControl.cwin.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints barcodes for the rows the grid currently shows, using the same helper the print
        /// path uses to collect filtered rows.
        /// </summary>
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // Takes the rows currently visible after grid filtering, so barcodes follow what the
            // user sees.
            List<object> selectedList = ch.FilteredListForPrinting(this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            // This replaces classList, so later uses of classList refer to the printed rows rather
            // than the last viewed result.
            classList = selectedList.Cast<JewelleryListingReportData>().ToList();
            // The summary quantity is reset to zero before printing even when no rows are
            // selected.
            _viewModel._summaryData.Qty = 0;
            // Printing is skipped when no rows are visible, but classList and the quantity reset
            // above have already taken effect.
            if (classList != null && classList.Count > 0)
            {
                PrintHelper ph = new PrintHelper();
                // Sends the visible rows to barcode file generation and printing, with a null
                // first argument and false as the last.
                ph.BarcodeFileGenerationAndPrintProcessForRMAReports(null,classList,false);
            }
        }
    }
}
