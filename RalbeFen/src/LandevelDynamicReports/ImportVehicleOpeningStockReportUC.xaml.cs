/*
 * Shows an import vehicle opening stock report in a DevExpress grid for a chosen date range. The
 * constructor loads the user's required columns and then the saved report configuration, which
 * sets the grid columns, the colour rules, a formula element, group-by keys and values, and row
 * conditions. The view button fetches rows from the report stored procedure and filters them by
 * those conditions. It then groups them by the keys and values and binds the result to the grid.
 * The report interface members hand the same grid, summary data and column configuration to shared
 * helpers for printing, export, email, pivot, chart and saving the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using ZendaVan;

using PrivoLia;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.DataModel;
using GarlaRex;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using ValdaVio;
using TalleTor.Constants;
using System.Data;
using System.Configuration;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ImportVehicleOpeningStockReportUC.xaml
    /// </summary>
    public partial class ImportVehicleOpeningStockReportUC : UserControl,IReport
    {
         #region Declaration
        /// <summary>
        /// Menu item this report was opened from; it keys the saved configuration and is also
        /// stored as the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions; ClearReportData replaces it
        /// with a new instance, so never keep a reference to its summary data.
        /// </summary>
        DynamicAutoShowRoomPurchaseViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after conditions and grouping have been applied.
        /// </summary>
        List<DynamicAutoShowRoomPurchaseData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// Stays null unless the saved configuration holds a non-empty FormulaColumn element; it is
        /// passed as-is to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; grouping runs only
        /// when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the Conditions configuration; an empty list means rows are not
        /// filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print and
        /// advanced print receive it next to the built-in defaults.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user asked for, merged with the default or saved columns whenever grid
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        #endregion Declaration

        #region Constructor
        /// <summary>
        /// Loads userRequiredColumnsList before ApplyingConfiguration, because every
        /// column-building branch there merges it with the standard columns.
        /// </summary>
        public ImportVehicleOpeningStockReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            classList = new List<DynamicAutoShowRoomPurchaseData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // ApplyingConfiguration replaces colorsColumnXEle, so the Tag assignment below must
            // come after this call to hold the filled colour element.
            ApplyingConfiguration();
            // Binds the date pickers and summary fields to the view model's summary object, whose
            // date strings the view button reads.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle; 
        }

        /// <summary>
        /// Does not call InitializeComponent and leaves every field except colorsColumnXEle unset.
        /// </summary>
        public ImportVehicleOpeningStockReportUC()
        { }
        #endregion Constructor

        #region ApplyingConfiguration
        /// <summary>
        /// Reads the saved configuration and dispatches on each child element name; child names it
        /// does not recognise are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour element and fills it only from saved standard columns, so with
            // no saved columns no colour rules apply.
            colorsColumnXEle = new XElement("Columns");
            // With no configuration, or one with no children, the built-in columns from
            // GetColumnXElementList are used. Otherwise grid columns are added only when a
            // StandardColumns child exists.
            if (configurationXele != null && configurationXele.HasElements)
            {
                foreach (XElement configEle in configurationXele.Elements())
                {
                    if (configEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Takes the first StandardColumns child of the configuration root, not
                        // necessarily the element being iterated.
                        XElement stdColumnXEle = configurationXele.Element("StandardColumns");
                        configColumnsListXEle = stdColumnXEle;
                        if (stdColumnXEle != null && stdColumnXEle.HasElements)
                        {
                            // Grid columns come from the saved column list merged with the user's
                            // required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnXEle.Elements().ToList()));

                            foreach (XElement ele in stdColumnXEle.Elements())
                            {
                                // Collects each saved column that has a ColumnColor child so
                                // AssignCellStyle can colour its cells when the report is viewed.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                    colorsColumnXEle.Add(ele);
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // list; Elements().Elements() goes from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXEle = configurationXele.Element("FormulaColumn");
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (configEle.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently, so either can be
                        // present without the other.
                        foreach (XElement groupByData in configEle.Elements())
                        {
                            if (groupByData.Name.ToString().Equals("GroupByKeys"))
                                keysList = gbh.GetKeysList(groupByData);
                            else if (groupByData.Name.ToString().Equals("GroupByValues"))
                                valuesList = gbh.GetValuesList(groupByData);
                        }
                    }
                    else if (configEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion ApplyingConfiguration

        #region CommonMethodsForTransMyUC
        /// <summary>
        /// Applies the cell colour rules to the grid before loading data so the new rows pick them
        /// up.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads the report only when both the from and to date strings are set; otherwise it tells
        /// the user which date is missing.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter element from this report's menu item id and the two dates
                // formatted as yyyyMMdd.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement((int)LandevelEnums.MenuItemId.ImportVehicleOpeningStockReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The data helper runs the named stored procedure and fills rows shaped like the
                // blank prototype object; the result is cast back to the concrete row type.
                List<DynamicAutoShowRoomPurchaseData> _getclassList = dch.GetReportDataList(LandevelEnums.SPName.ImportVehicleOpeningStockReportList.ToString(), reportFilterXEle, LandevelEnums.TransType.ImportVehicleOpeningStockReport.ToString(), new DynamicAutoShowRoomPurchaseData()).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                if (_getclassList != null && _getclassList.Count > 0)
                {
                    // Conditions filter the rows before grouping, so grouped values are built only
                    // from rows that pass the conditions.
                    if (conditionsList.Count > 0)
                    {
                        _getclassList = gbh.GetConditionsDataList(_getclassList, conditionsList).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping collapses rows by the configured keys and values into new rows
                        // of the same type.
                        _getclassList = gbh.GroupingTheGivenListByUsingKeysAndValues(_getclassList, keysList, valuesList, new DynamicAutoShowRoomPurchaseData()).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    classList = _getclassList;
                    // Detaches the old source before binding the new list so the grid rebinds from
                    // scratch.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can remove every fetched row, in which case the grid is left with
                    // no source.
                    if (classList.Count == 0)
                        ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    // No rows from the database resets the summary values and empties the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers. For example, a from date with no to
                // date gives "Please Select To Date.", and neither date gives the message asking
                // for both.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date."); 
                else
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date."); 
            }
        }

        #region Configuration For DevExpress Report


        #region ColumnsConfiguration

        /// <summary>
        /// Returns the built-in column definitions used whenever no saved StandardColumns list
        /// applies, and also by pivot, chart, print, export, email and save.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Defines 53 columns, RNo 0 to 52. IsHidden='1' hides a column by default, and the
            // quantity and amount columns carry Total and TotalSum set to '1'. Master-linked
            // columns embed the integer value of their MstTypeId enum as TypeId.
            string StdColumnXEleString = @"<ReportConfigurationData> " +
                 @"<StandardColumns>" +
                @"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                @"<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch).ToString() + @"' />" +
                @"<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location).ToString() + @"' />" +
                @"<Column RNo='4' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='5' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Ledger).ToString() + @"' />" +
                @"<Column RNo='6' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                @"<Column RNo='7' Binding='PurchaseAccount' ColumnName='Purchase A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PurchaseAccount).ToString() + @"' />" +
                @"<Column RNo='8' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Agent).ToString() + @"' />" +
                @"<Column RNo='9' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Transporter).ToString() + @"' />" +
                @"<Column RNo='10' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Division).ToString() + @"' />" +
                @"<Column RNo='11' Binding='Reason' ColumnName='Reason' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Reason).ToString() + @"' />" +
                @"<Column RNo='12' Binding='CostCentre' ColumnName='CostCentre' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CostCenter).ToString() + @"' />" +
                @"<Column RNo='13' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType).ToString() + @"' />" +
                @"<Column RNo='14' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive).ToString() + @"' />" +
                @"<Column RNo='15' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='16' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='17' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='18' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='19' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='20' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='21' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='22' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                @"<Column RNo='24' Binding='VehicleModel' ColumnName='VehicleModel' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VehicleModel).ToString() + @"'/>" +
                @"<Column RNo='25' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='26' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='27' Binding='VehicleType' ColumnName='VehicleType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='28' Binding='Make' ColumnName='Make' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='29' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                @"<Column RNo='30' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='31' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='32' Binding='KeyNo' ColumnName='Key No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='33' Binding='ManufacturingDate' ColumnName='Mfg Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='34' Binding='BatteryNo' ColumnName='Battery No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='35' Binding='WheelType' ColumnName='Wheel Type' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='36' Binding='CDisc' ColumnName='Chassis Disc' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='37' Binding='AutoStart' ColumnName='Auto Start' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='38' Binding='BatteryMake' ColumnName='Battery Make' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='39' Binding='ChassisNarration' ColumnName='Chassis Narration' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                @" <Column RNo='40' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='41' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                @" <Column RNo='42' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='43' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='44' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='45' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                @" <Column RNo='46' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='47' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='48' Binding='RoundOff' ColumnName='RoundOff' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='49' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @"<Column RNo='50' Binding='Narration2' ColumnName='Narration2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='51' Binding='Narration3' ColumnName='Narration3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                @" <Column RNo='52' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                @"</StandardColumns>" +
                 @"</ReportConfigurationData>  ";
            // Parses a new element on each call, so callers receive separate trees and changing
            // one does not affect the others.
            return XElement.Parse(StdColumnXEleString);
        }

        #endregion ColumnsConfiguration

        #endregion Configuration For DevExpress Report

        int _reportID;
        public int ReportID
        {
            get { return _reportID; }
            set { _reportID = value; }
        }

        /// <summary>
        /// Returns the PrintDesignAndSaveconfig option as an integer for the report host.
        /// </summary>
        public int ReportOptions()
        {
            return (int)TalleTor.LandevelEnums.ReportOptions.PrintDesignAndSaveconfig;
        }

        /// <summary>
        /// Always reports success to the host without doing any work.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer in landscape, passing blank row objects of the report's row
        /// type.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper _pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Landscape.ToString());
            _pdh.PrintDesignProcess(new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), PrintMode.Landscape.ToString());
        }
        public bool PrintReport()
        {
            // Hands over both the built-in column list and the saved StandardColumns element,
            // which is null when none is saved, along with the formula element and summary
            // options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the view model's summary source and summary values, titled
            // with the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            // Exports the grid with its header and summary through the helper, which then sends
            // the file by email for this menu item.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in column list, and returns true once
        /// the helper call returns.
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
        /// Resets both date pickers to the current date and time, then clears the rows and summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Creating a new view model resets the summary values. spOptions must be rebound because
        /// it still points at the old summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the same list instance that may have been bound earlier; the grid source is
            // already detached on the line before.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source and adds no rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region PivotOperations

        /// <summary>
        /// Builds the pivot from the user's required columns merged with the built-in defaults, not
        /// from any saved column list, and reads the grid's current rows.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion PivotOperations

        #region ChartOperations


        /// <summary>
        /// Builds the chart from the same merged column list as the pivot, passing a blank row
        /// object of the report's row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())
                , dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoShowRoomPurchaseData());
        }

        /// <summary>
        /// Runs advanced print with the built-in and saved column lists and the summary options.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion ChartOperations

        #endregion CommonMethodsForTransMyUC

        #region Colors

        /// <summary>
        /// The initializer runs before the constructor, and ApplyingConfiguration then swaps in a
        /// new "Columns" element. That swapped element is the one stored in Tag and passed to
        /// AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion Colors

    }
}
