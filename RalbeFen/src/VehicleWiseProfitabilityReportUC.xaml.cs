/*
 * A WPF user control for a report. The user picks a date range, a branch and a vehicle, and the
 * control loads matching rows from the database into a data grid. The constructor calls
 * ApplyingConfiguration, which reads saved settings into fields: columns, column colours, a
 * formula element, group-by keys and values, and conditions. Those settings must be in place
 * before any other method runs. On View, the loaded rows go through the formula, then the
 * conditions, then the grouping, in that order, before binding. The print, export, email, pivot,
 * chart and layout-save members hand the same grid, summary data and column XML to
 * ConfigurationHelper or a related helper.
 */
using PrivoLia.AutoModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class VehicleWiseProfitabilityReportUC : UserControl, IReport
    {
        #region Variable Declarations

        LandevelMenuItemData _fmData = null;
        int _menuItemId;
        /// <summary>
        /// Collects the configured column elements that have a ColumnColor child.
        /// ApplyingConfiguration replaces it with a new "Columns" element, the constructor stores
        /// it in Tag, and btnView_Click passes it to AssignCellStyle.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        public VehicleInventoryReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the last list bound to the grid. It is replaced on each successful View and
        /// emptied by ClearingReportValues.
        /// </summary>
        List<VehicleInventoryReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element. While
        /// null, View skips the formula step, and the print, export and chart helpers receive null.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Set to the StandardColumns element whenever one is present, even an empty one. It stays
        /// null when the saved configuration has no StandardColumns element or no configuration
        /// exists.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// The group-by keys and values start as empty lists. Grouping runs only once the values
        /// list has entries, so keys alone never trigger it.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Starts empty, so the conditions step in View is skipped unless the configuration
        /// supplies a Conditions element.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;

        #endregion Variable Declarations

        #region Constructor

        /// <summary>
        /// Order matters: the helpers and empty collections must exist before
        /// ApplyingConfiguration. That method uses ch, gbh and keysList, and it builds the grid
        /// columns that the bindings below rely on.
        /// </summary>
        public VehicleWiseProfitabilityReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            _viewModel = new VehicleInventoryReportViewModel();
            classList = new List<VehicleInventoryReportData>();
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            // Read once here. Pivot and chart merge these user-chosen columns with the default
            // column list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // The vehicle and branch master lists are loaded once and stored on the view model.
            // They then serve as the combo item sources and are passed to the combo key and text
            // handlers.
            _viewModel.VehiclesList = new ListHelper().GetTop50MastersFromDataBase(LandevelEnums.MstTypeId._InventoryVehicle, LandevelEnums.MasterType._MasterData);
            _viewModel.BranchList = new ListHelper().GetTop50MastersFromDataBase(LandevelEnums.MstTypeId._Mst_Branch, LandevelEnums.MasterType._MasterData);

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVehicle.ItemsSource = _viewModel.VehiclesList;

            //Assigning empty XElement to 'Tag'

            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Only builds the XAML tree. Helpers, view model and configuration stay unset, so an
        /// instance made this way can show layout but not run the report members.
        /// </summary>
        public VehicleWiseProfitabilityReportUC(bool forConfiguration)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Does not call InitializeComponent, so named elements such as dynamicReport and spOptions
        /// are never created by this constructor.
        /// </summary>
        public VehicleWiseProfitabilityReportUC() { }

        #endregion Constructor

        #region Events

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1" and index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and routes each by element name.
        /// StandardColumns drives the grid columns and colours, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList. Grid
        /// columns are added only when a StandardColumns child exists, or when there is no
        /// configuration at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement columnsXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaces the field initializer's element, so colours from an earlier call are not
            // carried over.
            colorsColumnXEle = new XElement("Columns");

            if (columnsXele != null && columnsXele.HasElements)
            {
                foreach (XElement column in columnsXele.Elements())
                {
                    //Assigning ColumnWise Colors to an XElement

                    if (column.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks the element up again by name rather than using the loop variable,
                        // so it always takes the first StandardColumns child.
                        XElement standardColumns = columnsXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;

                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // Passes the whole configuration element, not just StandardColumns, to
                            // AddDataGridColumns.
                            dynamicReport.AddDataGridColumns(columnsXele);
                            foreach (XElement xEle in standardColumns.Elements())
                            {
                                // Only columns that carry a ColumnColor child go into the colour
                                // element used later by AssignCellStyle.
                                if (xEle.Element("ColumnColor") != null && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in
                            // twelve-column layout.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (column.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = columnsXele.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            FormulaEle = formulaColumn;
                        }
                    }
                    else if (column.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xEle in column.Elements())
                        {
                            if (xEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element overwrites the
                                // earlier list rather than adding to it.
                                keysList = gbh.GetKeysList(xEle);
                            }
                            else if (xEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xEle);
                            }
                        }
                    }
                    else if (column.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(column);
                    }
                }
            }
            else
            {
                // With no saved configuration, the default columns are used and FormulaEle, the
                // group-by lists and the conditions stay at their constructor values.
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        /// <summary>
        /// Builds the default layout by parsing the XML below, so each call returns a new tree that
        /// callers can change without affecting other calls. The tree is a root holding a
        /// StandardColumns element with twelve Column elements, RNo 0 to 11. Vehicle Group, Code
        /// and Description have IsHidden set to 1. Sales Value, Purchase Value and Profit are the
        /// only columns with Total and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = " <ReportConfigurationData> <StandardColumns>" +
            "<Column RNo='0' Binding='SaleDate' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
            "<Column RNo='1' Binding='Date' ColumnName='Open/Pur Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
            "<Column RNo='2' Binding='SaleVoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='3' Binding='VoucherNo' ColumnName='Open/Pur VNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='4' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +
            "<Column RNo='5' Binding='VehicleGroup' ColumnName='Vehicle Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='6' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='7' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='8' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='9' Binding='SaleValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='10' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "<Column RNo='11' Binding='Profit' ColumnName='Profit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
            "</StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(xml);
        }
        #endregion Events

        #region View

        /// <summary>
        /// Cell styles are applied before the data is fetched, so the colour rules are in place
        /// when the new rows bind.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            //Applying Cell colors to the columns

            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Checks inputs in a fixed order: both date strings, then a branch with Id above 0, then a
        /// vehicle with Id above 0. The first failing check shows its warning and stops. For
        /// example, valid dates with a branch of Id 0 show "Please Select Branch." and nothing is
        /// fetched.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if ((!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)) && (!String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                if (_viewModel._summaryData.Branch1 != null && _viewModel._summaryData.Branch1.Id > 0)
                {
                    if (_viewModel._summaryData.VehicleModel != null && _viewModel._summaryData.VehicleModel.Id > 0)
                    {
                        var templateDataXEle = new XElement("ReportData");
                        // The Options attributes are the only parameters sent to the data call.
                        // The dates travel as the view model's yyyyMMdd strings, not as the picker
                        // values.
                        var optionsData = new XElement("Options",
                                            new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                            new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                                            new XAttribute("BranchId", _viewModel._summaryData.Branch1.Id),
                                            new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId._VehicleWiseProfitabilityReport)),
                                            new XAttribute("VehicleModelId", _viewModel._summaryData.VehicleModel.Id)
                                          );


                        templateDataXEle.Add(optionsData);

                        // The data call takes a procedure name and a transaction type, both from
                        // enums, plus an empty VehicleInventoryReportData as the row prototype.
                        // The result is cast back to that type.
                        var reportList = dch.GetReportDataList(LandevelEnums.SPName.GetVehicleInventoryReport.ToString(), templateDataXEle, LandevelEnums.TransType.VehicleInventoryReport.ToString(), new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();

                        if (reportList != null && reportList.Count > 0)
                        {
                            if (FormulaEle != null)
                            {
                                // Select runs lazily, so the trailing ToList is what actually runs
                                // GetFormulaXeleData on each row. The projected list is discarded,
                                // so the formula's effect has to land on the row objects
                                // themselves.
                                reportList.Select(x =>
                                {
                                    ch.GetFormulaXeleData(x, FormulaEle);
                                    return x;
                                }).ToList();
                            }

                            if (conditionsList.Count > 0)
                            {
                                // Conditions run after the formula, so a condition can test values
                                // the formula has just set.
                                reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<VehicleInventoryReportData>().ToList();
                            }

                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                // Grouping comes last and works on the rows left after the
                                // conditions.
                                reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();
                            }

                            classList = reportList;

                            // Setting ItemsSource to null first makes the grid drop the previous
                            // source before the new list binds.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;

                            // The conditions can filter every row away even though the fetch
                            // returned rows. In that case the grid is unbound.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                            }
                        }
                        else
                        {
                            // An empty or null result resets the view model and the combo texts,
                            // so the user's earlier selections are cleared as well.
                            ClearingReportValues();
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Vehicle.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Branch.");
                }
            }
            else
            {
                // The warning depends on the pickers, while the gate above tests the view model
                // strings. From set but To empty gives "Please Select To Date.", neither set gives
                // the combined message, and only To set gives "Please Select From Date."
                if ((!dpFromDate.SelectedDate.HasValue) && (!dpToDate.SelectedDate.HasValue))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        #endregion View

        #region Interface Impementation

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Returns the constant 1 regardless of state.
            return 1;
        }

        public bool ViewReport()
        {
            // Returns true without doing anything. The actual loading happens in btnView_Click.
            return true;
        }


        public void PrintDesign()
        {
            // The print design process is given three blank row objects of the report's data type
            // rather than loaded rows.
            var printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.StandingPrint.ToString());
            printDesignHelper.PrintDesignProcess(new VehicleInventoryReportData(), new VehicleInventoryReportData(), new VehicleInventoryReportData(), PrintMode.StandingPrint.ToString());
        }

        public bool PrintReport()
        {
            // Sends both the default column list and configColumnsListXEle, which can be null when
            // no StandardColumns configuration was found.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Uses summaryDataSource from the current view model, which ClearingReportValues
            // replaces on reset.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            // Saves the grid layout against the default column list. The method returns true
            // whatever happens inside the helper.
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Values are cleared first, so the new summary object is already bound when both dates are
        /// set to today.
        /// </summary>
        public void ClearReport()
        {
            ClearingReportValues();

            ClearDate();
        }

        private void ClearingReportValues()
        {
            // A new view model gives spOptions a fresh summary object. The combos keep the
            // ItemsSource lists assigned in the constructor.
            _viewModel = new VehicleInventoryReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            comboBranch.Text = string.Empty;
            comboVehicle.Text = string.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so clearing this list does not change what the grid is
            // showing.
            classList.Clear();
        }

        private void ClearDate()
        {
            // DateTime.Now includes the current time of day, not just the date.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Only unbinds the grid; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion Interface Implementation

        #region Preview Key Events

        private void comboProduct_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The comboProduct handlers serve the vehicle combo and search the inventory vehicle
            // master list.
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId._InventoryVehicle, sender as ComboBox, e, _viewModel.VehiclesList, LandevelEnums.MasterType._MasterData);
        }

        private void comboBranch_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId._Mst_Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType._SubBusinessType);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId._Mst_Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType._SubBusinessType);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId._InventoryVehicle, sender as ComboBox, e, _viewModel.VehiclesList, LandevelEnums.MasterType._MasterData);
        }

        #endregion Preview Key Events

        #region Extra Features

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() steps from the default root through StandardColumns to its
            // twelve Column elements. These are merged with the user's required columns before the
            // pivot helper runs.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column merge as pivot, plus an empty row object that gives the chart helper the
            // row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new VehicleInventoryReportData());
        }

        #endregion Extra Features

        public bool AdvPrintReport() {
            // The advanced print gets the configured StandardColumns element, which may be null,
            // alongside the default column list.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
