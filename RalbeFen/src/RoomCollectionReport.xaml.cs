/*
 * Displays a room collection report in a grid. At construction it reads the saved report
 * configuration, which supplies the grid columns, colored columns, formula columns, grouping keys
 * and values, and filter conditions; a built-in 26-column layout is the fallback. The detailed
 * button sends the chosen date range to a stored procedure, then filters, groups and applies
 * formulas to the rows in that order before binding them. Print, export, email, pivot and chart
 * calls hand the grid, the summary data from the view model and the column layouts to
 * ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Rules;
using System.Data;
using System.Linq;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCollectionReport.xaml
    /// </summary>
    public partial class RoomCollectionReport : UserControl, IReport
    {
        /// <summary>
        /// Holds the summary data for the options panel, including the From and To dates as
        /// yyyyMMdd strings read by the detailed button. It is replaced whenever the report is
        /// cleared.
        /// </summary>
        NewDynamicRoomserviceViewModel _viewModel;
        LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. They are kept so that clearing the report can empty
        /// the list.
        /// </summary>
        List<DynamicRoomCollectionReportData> classList;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn section; formulas are
        /// applied to rows only when it is set.
        /// </summary>
        XElement FormulaXEle;
        /// <summary>
        /// The parameterized constructor swaps this "ColumnsData" element for a new "Columns"
        /// element when it applies the configuration.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Set to the configured StandardColumns element even when it is empty, and null when that
        /// section is absent. Print calls receive it as it stands.
        /// </summary>
        XElement configColumnsListXEle;
        int _menuItemId;
        public int ReportID { get; set; }
        /// <summary>
        /// Loaded once in the constructor and merged with every column list that is added to the
        /// grid or passed to pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Grouping runs only when valuesList is non-null and non-empty; keysList may be empty and
        /// is still passed along.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Builds no UI components and creates none of the helpers. Only the overload that takes
        /// menu item data sets the report up.
        /// </summary>
        public RoomCollectionReport()
        {
        }

        public RoomCollectionReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _viewModel = new NewDynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            filterDict = new Dictionary<string, string>();
            classList = new List<DynamicRoomCollectionReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Must be loaded before ApplyingConfiguration, which merges these columns into every
            // column list it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._summaryDataColl;
            // Replaces colorsColumnXEle, so the Tag assignment below has to come after this call
            // to store the populated element rather than the initial one.
            ApplyingConfiguration();
            this.Tag = colorsColumnXEle;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Gives each row a 1-based number as its header; the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level sections of the saved configuration and fills the grid columns and
        /// the formula, grouping and condition fields. Sections with other names are ignored. When
        /// the configuration has elements but no StandardColumns section, this method adds no
        /// columns at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xConfigurationEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xConfigurationEle != null && xConfigurationEle.HasElements)
            {
                foreach (XElement xElement in xConfigurationEle.Elements())
                {
                    if (xElement.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement xStandardColumnsEle = xConfigurationEle.Element("StandardColumns");
                        configColumnsListXEle = xStandardColumnsEle;
                        if (xStandardColumnsEle != null && xStandardColumnsEle.HasElements)
                        {
                            // Adds the user-required columns merged with the configured columns.
                            // Each configured column that has a ColumnColor child is then
                            // collected for cell styling.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                        xStandardColumnsEle.Elements().ToList()));
                            foreach (XElement ele in xStandardColumnsEle.Elements())
                            {
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section with no children falls back to the
                            // built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                        GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xElement.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xFormulaEle = xConfigurationEle.Element("FormulaColumn");
                        if (xFormulaEle != null && xFormulaEle.HasElements)
                        {
                            FormulaXEle = xFormulaEle;
                        }
                    }
                    else if (xElement.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement ele in xElement.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // GroupByKeys and GroupByValues children are read independently. A
                                // section that lacks one of them leaves that list as the
                                // constructor created it, which is empty.
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (xElement.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xElement);
                    }
                }
            }
            else
            {
                // With no configuration, or an empty one, the built-in layout is used, and no
                // colors, formulas, grouping or conditions are set.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new tree on every call, so each caller gets its own copy. Callers use
        /// Elements().Elements() to go from ReportConfigurationData through StandardColumns to its
        /// 26 Column elements, numbered RNo 0 to 25.
        /// </summary>
        public XElement GetColumnXElementList()
        {
// The Branch, Room and Room Type columns carry a TypeId taken from the integer value of the
// matching MstTypeId member.
string a = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  TypeId ='" + Convert.ToInt32(MstTypeId.HotelRooms).ToString() + "'/> <Column RNo='6' Binding='RoomType' ColumnName='Room Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.HotelRoomTypes).ToString() + "' /> <Column RNo='7' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='8' Binding='Mobile' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='9' Binding='Company' ColumnName='Company' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='10' Binding='CashAccount' ColumnName='Cash Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='11' Binding='CardAccount' ColumnName='Card Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='12' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='13' Binding='STPerDay' ColumnName='CGST Per Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> <Column RNo='14' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> <Column RNo='15' Binding='LuxuryTaxRate' ColumnName='IGST Rate' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='16' Binding='LuxuryTaxPerDay' ColumnName='IGST/Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> <Column RNo='17' Binding='LuxuryTax' ColumnName='IGST' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> <Column RNo='18' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> <Column RNo='19' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> <Column RNo='20' Binding='ServicesAmount' ColumnName='Services Amount' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> <Column RNo='21' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3' /> <Column RNo='22' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> <Column RNo='23' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> <Column RNo='24' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> <Column RNo='25' Binding='NetCash' ColumnName='Net Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(a);
        }

        private void btnDetailed_Click(object sender, RoutedEventArgs e)
        {
            // Cell colors are applied to the grid before the date check, so they are set even when
            // no data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // Both date strings in the summary data must be non-empty before the stored procedure
            // is called.
            if (!string.IsNullOrEmpty(_viewModel._summaryDataColl.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryDataColl.ToDateAsyyyyMMdd))
            {
                // The request names the date range and the room service menu. It also lists the
                // option menus and the option data menu that the procedure receives.
                XElement xRoominvoiceEle = new XElement("Report",
                    new XElement("ReportData",
                    new XAttribute("FromDate", _viewModel._summaryDataColl.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _viewModel._summaryDataColl.ToDateAsyyyyMMdd), new XAttribute("ServicesMenu", Convert.ToInt32(MenuItemId.HotelRoomServiceMenu))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BranchSub))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BranchText))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ActiveOption))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HotelRoomDropdown))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HotelRoomTypeDropdown))),
                        new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MainServicesTypeDropdown))),
                        new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HotelRoomMainServiceData))));
                // The stored procedure and transaction type are passed by their enum names. The
                // returned object must be a List<object> whose items are all
                // DynamicRoomCollectionReportData, or the casts throw.
                List<DynamicRoomCollectionReportData> collList = ((List<object>)dch.GetReportDataList(Convert.ToString(SPName.USP_GetRoomCollectionReportData), xRoominvoiceEle, Convert.ToString(TransType.HotelRoomCollectionReport), new DynamicRoomCollectionReportData())).Cast<DynamicRoomCollectionReportData>().ToList();
                if (collList != null && collList.Count > 0)
                {
                    // Conditions filter the rows before grouping, so grouped totals only cover
                    // rows that pass the conditions.
                    if (conditionsList.Count > 0)
                    {
                        collList = gbh.GetConditionsDataList(collList, conditionsList).Cast<DynamicRoomCollectionReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with new DynamicRoomCollectionReportData
                        // objects built from the keys and values. Formulas below therefore run on
                        // the grouped rows.
                        collList = gbh.GroupingTheGivenListByUsingKeysAndValues(collList, keysList, valuesList,
                            new DynamicRoomCollectionReportData()).Cast<DynamicRoomCollectionReportData>().ToList();
                    }
                    if (FormulaXEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is applied
                        // to each row in place. The list it produces is discarded.
                        collList.Select(x => { ch.GetFormulaXeleData(x, FormulaXEle); return x; })
                        .ToList();
                    }
                    classList = collList;
                    // Clearing ItemsSource first makes the grid drop its old binding before the
                    // new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can leave no rows even though the procedure returned
                    // some.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A result with no rows also resets the view model and clears the options
                    // panel's summary.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers, not from the view-model strings
                // checked above. For example, with only From set it asks for To Date, and with
                // only To set it asks for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information,
                    "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information,
                    "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information,
                    "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Part of the IReport contract; always returns 1.
        /// </summary>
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
            // The print design runs in report mode for this menu item, using blank report data
            // objects as sample data.
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, Convert.ToString(PrintMode.Report));
            newPrintDesignHelper.PrintDesignProcess(new DynamicRoomCollectionReportData(),
                new DynamicRoomCollectionReportData(),
                new DynamicRoomCollectionReportData(), Convert.ToString(PrintMode.Report));
        }

        public bool PrintReport()
        {
            // Passes the built-in layout and the configured StandardColumns element (null when
            // that section is absent) with the formula columns, summary data and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this,
            dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryDataColl, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the built-in layout and the summary data source collection;
            // the result is returned as a string.
            return  ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSourceColl, GetColumnXElementList(), FormulaXEle,
                    _fmData.MenuItemName, _viewModel._summaryDataColl, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Emailing uses the same inputs as export, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSourceColl, GetColumnXElementList(), FormulaXEle,
                    _fmData.MenuItemName, _viewModel._summaryDataColl, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in column layout. The method returns
            // true whatever happens inside this call.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this,
            dynamicReport.dgReport, GetColumnXElementList());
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

        void ClearReportData()
        {
            // A new view model gives fresh summary data, so the options panel must be rebound.
            // Otherwise it would keep showing the old summary object.
            _viewModel = new NewDynamicRoomserviceViewModel();
            spOptions.DataContext = _viewModel._summaryDataColl;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the view model are left unchanged.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns are built from the built-in layout merged with the user-required
            // columns, not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataColl, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting uses the same column list as pivot, plus a blank row object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataColl, GetColumnXElementList(),
                    FormulaXEle, new DynamicRoomCollectionReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing passes the view model's _summaryData rather than the
            // _summaryDataColl used by the other print and export calls.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
            GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
