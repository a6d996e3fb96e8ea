/*
 * Builds and runs a configurable aging report for transferred import vehicles in a DevExpress grid
 * hosted in `dynamicReport`. The constructor creates the helpers and loads the user's required
 * columns, then `ApplyingConfiguration` reads the saved configuration XML to set grid columns,
 * colour rules, an optional formula column, group-by keys and values, and conditions. Wherever no
 * saved columns exist, the built-in layout from `GetColumnXElementList` is used instead. A View
 * click applies cell styles, sends a date-range filter carrying four menu item ids to the report
 * stored procedure, then runs the rows through the conditions and grouping before binding them.
 * The `IReport` members hand the grid, layout and summary data to `ConfigurationHelper` for
 * printing, export and email, and the toolbar handlers do the same for pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ImportVehicleTransferAgingReportUC.xaml
    /// </summary>
    public partial class ImportVehicleTransferAgingReportUC : UserControl, IReport
    {
        #region Variables

        /// <summary>
        /// Menu item passed to the constructor; it drives configuration lookups, supplies the
        /// report name for export and email, and becomes the inner report control's `Tag`.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        ImportVehicleSalesReportViewModel _viewModel;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();

        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful View and emptied by
        /// `ClearReportData`.
        /// </summary>
        List<ImportVehicleSalesReportData> classList = new List<ImportVehicleSalesReportData>();
        /// <summary>
        /// This initial element is discarded: `ApplyingConfiguration` replaces it with a new
        /// `Columns` element, and that replacement is what the constructor stores in `Tag` and what
        /// `btnView_Click` styles with.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// `FormulaEle` stays null unless the configuration has a non-empty `FormulaColumn`; the
        /// key and value lists start empty, so grouping is skipped until configuration fills the
        /// value list.
        /// </summary>
        ConfigurationHelper ch; XElement FormulaEle; List<string> keysList = new List<string>(); List<string> valuesList = new List<string>(); MSGHelper msh;
        /// <summary>
        /// `configColumnsListXEle` stays null when the configuration has no `StandardColumns`, and
        /// is passed as-is to the print methods.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>(); XElement configColumnsListXEle;
        /// <summary>
        /// `userRequiredColumnsList` is read once in the constructor and merged into every column
        /// set the control builds.
        /// </summary>
        ReportConfigGroupByHelper gbh; TrailVersionHelper tvh; List<XElement> userRequiredColumnsList; DataConnHelper dch;

        #endregion

        #region Constructors

        public ImportVehicleTransferAgingReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            msh = new MSGHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new ImportVehicleSalesReportViewModel();
            gbh = new ReportConfigGroupByHelper();

            ch = new ConfigurationHelper();

            // Must be loaded before `ApplyingConfiguration`, because each of its branches merges
            // these columns into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary data whose From and To dates
            // `GetReportValuesWhenViewClick` checks before querying.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Runs after `ApplyingConfiguration`, so `Tag` holds the colour element built there.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without calling `InitializeComponent` or creating any helper, so
        /// fields such as `ch` and `dch` remain null.
        /// </summary>
        public ImportVehicleTransferAgingReportUC()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds grid columns exactly once per outcome: from configured `StandardColumns` when
        /// present and non-empty, and otherwise from the built-in layout. It also collects colour
        /// rules, the formula column, group-by lists and conditions from the same configuration.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A fresh element on each call, so colour rules never accumulate across calls.
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {
                foreach (var ele in configData.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement confColumnsListXEle = configData.Element("StandardColumns");
                        configColumnsListXEle = confColumnsListXEle;
                        if (confColumnsListXEle != null && confColumnsListXEle.HasElements)
                        {
                            // The configured column elements are merged with the user-required
                            // columns before being added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, confColumnsListXEle.Elements().ToList()));

                            foreach (XElement confEle in confColumnsListXEle.Elements())
                            {
                                // Only configured columns that carry a `ColumnColor` child are
                                // collected. `XElement.Add` clones an element that already has a
                                // parent, so the configuration tree is left unchanged.
                                if (confEle.Element(LandevelEnums.ReportColumnConfData.ColumnColor.ToString()) != null && confEle.HasElements)
                                {
                                    colorsColumnXEle.Add(confEle);
                                }
                            }
                        }
                        else
                        {
                            // `StandardColumns` exists but is empty, so the default layout is
                            // used. The two `Elements()` calls step from the root through
                            // `StandardColumns` to its `Column` elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formEle = configData.Element("FormulaColumn");
                        if (formEle != null && formEle.HasElements)
                        {
                            FormulaEle = formEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only `GroupByKeys` and `GroupByValues` children are read; any other
                        // child of `GroupByData` is ignored.
                        foreach (var gpele in ele.Elements())
                        {
                            if (gpele.Name.ToString().Equals(LandevelEnums.ReportConfigGroupByEnum.GroupByKeys.ToString()))
                            {
                                keysList = gbh.GetKeysList(gpele);
                            }
                            else if (gpele.Name.ToString().Equals(LandevelEnums.ReportConfigGroupByEnum.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(gpele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals(LandevelEnums.ReportConfigGroupByEnum.Conditions.ToString()))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
                // When the configuration has content but no `StandardColumns`, the loop above
                // added no columns, so the defaults are added here.
                if (configData.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No configuration, or an empty one: fall back to the built-in columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        
        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned from the colour rules before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set. If either is empty, a message appears only when the As At
            // date picker is also empty; otherwise nothing happens.
            if ((!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.ImportVehicleTransferAging), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Appends one `MenuItemData` element for the report itself and one for each of its
                // three related query ids, giving four ids in the request.
                filterXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportVehicleTransferAging))));
                filterXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportVehicleTransferAgingReceivedSideQuery))));
                filterXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportVehicleTransferAgingIVPortQuery))));
                filterXEle.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ImportVehicleTransferAgingCommonQuery))));
                // The helper's result is treated as `List<object>` and each item is cast to the
                // row type.
                List<ImportVehicleSalesReportData> tempList = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.ReportsListDataProc.ToString(), filterXEle, LandevelEnums.TransType.ImportVehicleSalesReport.ToString(), new ImportVehicleSalesReportData())).Cast<ImportVehicleSalesReportData>().ToList();

                // A null or empty result resets the whole view model through `ClearReportData`,
                // not just the grid.
                if (tempList != null && tempList.Count > 0)
                {
                    // Conditions run before grouping, so grouping only sees rows that passed them.
                    // Grouping needs a non-empty value list, while the key list only has to be
                    // non-null.
                    if (conditionsList.Count > 0)
                    {
                        tempList = ((List<object>)gbh.GetConditionsDataList(tempList, conditionsList)).Cast<ImportVehicleSalesReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new ImportVehicleSalesReportData())).Cast<ImportVehicleSalesReportData>().ToList();
                    }
                    classList = tempList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave zero rows from a non-empty result; the grid
                    // is then left unbound.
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
                if (dpAsAtDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Critical, "Please Select As At Date.");
                }
            }
        }

        /// <summary>
        /// Default layout of 18 columns, `RNo` 0 to 17, of which 7 are visible. Only `Qty` has
        /// `Total` and `TotalSum` set. Branch, Storage Bin and Vehicle Model carry a `TypeId` taken
        /// from the enum. The XML is parsed anew on every call, so each caller receives its own
        /// tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData>" +
                                     " <StandardColumns>" +
                                        "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchForCommonTypeInAutoModule).ToString() + "' />" +
                                        "<Column RNo='1' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.StorageBin).ToString() + "' />" +
                                        "<Column RNo='2' Binding='VehicleModel' ColumnName='VehicleModel' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Model).ToString() + "'/>" +
                                        "<Column RNo='3' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='4' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='5' Binding='VehicleType' ColumnName='VehicleType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='6' Binding='Make' ColumnName='Make' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='7' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                        "<Column RNo='8' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='9' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='10' Binding='KeyNo' ColumnName='Key No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='11' Binding='ManufacturingDate' ColumnName='Mfg Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='12' Binding='BatteryNo' ColumnName='Battery No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='13' Binding='WheelType' ColumnName='Wheel Type' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='14' Binding='CDisc' ColumnName='Chassis Disc' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='15' Binding='AutoStart' ColumnName='Auto Start' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='16' Binding='BatteryMake' ColumnName='Battery Make' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                        "<Column RNo='17' Binding='StockAge' ColumnName='Age' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' />" +
                                     "</StandardColumns>" +
                                  "</ReportConfigurationData>  ";
            // The whitespace after the closing root tag is accepted by `XElement.Parse`.
            return XElement.Parse(str);
        }

        #endregion

        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        #region IExcelExport Members

        public int ReportOptions()
        {
            return 1;
        }

        #endregion

        #region IReport Members

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design is started with three new, empty row instances as sample data.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Report.ToString());
            pdh.PrintDesignProcess(new ImportVehicleSalesReportData(), new ImportVehicleSalesReportData(), new ImportVehicleSalesReportData(), ValdaVio.PrintMode.Report.ToString());
        }

        public bool PrintReport()
        {
            // Passes the built-in layout together with the configured columns (null when none were
            // configured) and the formula element, which may also be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export reads `_summaryDataSource` from the current view model, which
            // `ClearReportData` replaces.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chelper = new ConfigHelperForTrans();
            // Returns true no matter what the layout helper does.
            chelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Sets the picker to the current date and time, then clears the data.
            dpAsAtDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary fields, including the date range. The panel's
            // `DataContext` must be rebound because it still points at the old summary object.
            _viewModel = new ImportVehicleSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, then the backing list is emptied.
            classList.Clear();
        }
        #endregion

        #endregion

        #region Event Handlers
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Despite its name, only unbinds the grid; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always starts from the built-in layout merged with the user-required columns,
            // not from the saved `StandardColumns`.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column source as pivot and adds an empty row instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ImportVehicleSalesReportData());
        }
        #endregion

        public bool AdvPrintReport()
        {
            // Advanced print passes both the built-in layout and the configured columns, but no
            // formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
