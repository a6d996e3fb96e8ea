/*
 * Builds a pending purchase orders report as a WPF user control around a grid hosted in
 * dynamicReport. At construction it reads the saved report configuration to pick grid columns,
 * formula columns, group-by keys and values and filter conditions, and falls back to a built-in
 * default column set when none is saved. Clicking View checks that both dates are set, sends an
 * XML options element through DataConnHelper to a named stored function, filters and groups the
 * rows, then binds them. The print, export, email, pivot, chart and layout-saving members hand the
 * grid, summary data and column XML to ConfigurationHelper and the print helpers.
 */
#region Namespaces

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex;
using TalleTor.DataModel;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen.LandevelDynamicReports
{
    public partial class VehiclePendingPurchaseOrdersReportUC : UserControl, IReport
    {
        /// <summary>
        /// Holds copies of the configured standard columns that carry a ColumnColor child.
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element, and
        /// that replacement is what the constructor stores in Tag and what btnView_Click passes to
        /// AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Order matters here: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration uses them. Tag is assigned afterwards so that it refers to the
        /// colour element ApplyingConfiguration has just rebuilt.
        /// </summary>
        public VehiclePendingPurchaseOrdersReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            classList = new List<DynamicAutoShowRoomPurchaseData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            // These user-required columns are merged with the configured or default columns every
            // time grid columns are built, and again for pivot and chart.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary data, which supplies the FromDateAsyyyyMMdd
            // and ToDateAsyyyyMMdd strings checked on View.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += PurchaseVouchersReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        void PurchaseVouchersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public VehiclePendingPurchaseOrdersReportUC()
        { }

        #region ---- Variables ----

        LandevelMenuItemData _fmData;
        int _menuItemId;
        DynamicAutoShowRoomPurchaseViewModel _viewModel;
        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows last bound to the grid, kept after filtering and grouping so that PrintMechanism
        /// prints exactly what was shown.
        /// </summary>
        List<DynamicAutoShowRoomPurchaseData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;

        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children. It is
        /// passed as-is to export, email, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Both lists start empty and are replaced from GroupByData. Grouping only runs once
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList, valuesList;
        /// <summary>
        /// Starts as an empty list, so the Count check on View is safe when the configuration has
        /// no Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set to the saved StandardColumns element when one exists, even if it is empty; otherwise
        /// it stays null. Print and advanced print receive it together with the default column XML.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        #endregion

        #region ---- Apply the Configuration ----

        /// <summary>
        /// Walks the top-level children of the saved configuration and handles four names:
        /// StandardColumns, FormulaColumn, GroupByData and Conditions; other names are ignored. If
        /// the configuration has children but none named StandardColumns, no grid columns are added
        /// here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement ele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced on every call, so colour columns from an earlier configuration do not carry
            // over.
            colorsColumnXEle = new XElement("Columns");
            if (ele != null && ele.HasElements)
            {
                foreach (XElement columnsOptions in ele.Elements())
                {
                    if (columnsOptions.Name.ToString().Equals("StandardColumns"))
                    {
                        // Fetches the first StandardColumns child by name. This is the same
                        // element as columnsOptions unless the name appears more than once.
                        XElement standardColumsListEle = ele.Element("StandardColumns");
                        configColumnsListXEle = standardColumsListEle;
                        if (standardColumsListEle != null && standardColumsListEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumsListEle.Elements().ToList()));
                            foreach (var ele1 in standardColumsListEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected for
                                // cell styling. Adding an element that already has a parent stores
                                // a copy, so the configuration tree is left unchanged.
                                if (ele1.Element("ColumnColor") != null && ele1.HasElements)
                                {
                                    colorsColumnXEle.Add(ele1);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // defaults. The double Elements() steps from ReportConfigurationData
                            // to StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (columnsOptions.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumsListEle = ele.Element("FormulaColumn");
                        if (FormulaColumsListEle != null && FormulaColumsListEle.HasElements)
                        {
                            FormulaEle = FormulaColumsListEle;
                        }
                    }
                    else if (columnsOptions.Name.ToString().Equals("GroupByData"))
                    {
                        // Inside GroupByData, only the children named GroupByKeys and
                        // GroupByValues are read; each one replaces the matching list.
                        foreach (XElement item in columnsOptions.Elements())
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
                    else if (columnsOptions.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(columnsOptions);
                    }
                }
            }
            else
            {
                // A missing or childless configuration builds the grid from the built-in default
                // columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region ---- Buttons and Functions ----

        /// <summary>
        /// Cell styles are applied from the colour columns before the data is fetched, on every
        /// click.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both formatted date strings must be non-empty; otherwise no query runs and a warning
            // explains which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Produces <ReportData><Options MenuItemId TypeId FromDate ToDate/></ReportData>.
                // The menu and pending-type enums are sent as integers, and the dates as the view
                // model's yyyyMMdd strings.
                XElement query = new XElement("ReportData");
                query.Add(new XElement("Options",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AutoShowroomPendingPurchaseOrdersReport)),
                        new XAttribute("TypeId", Convert.ToInt32(PendingType.PendingPurchaseOrders)),
                        new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)
                        ));

                // An empty DynamicAutoShowRoomPurchaseData instance is passed to the helper, and
                // the returned items are cast to that type. Cast throws InvalidCastException if
                // any item is of another type.
                List<DynamicAutoShowRoomPurchaseData> lstReport = dch.GetReportDataList(SPName.FnGetPurchasePendingReportData.ToString(), query, TransType.Others.ToString(), new DynamicAutoShowRoomPurchaseData()).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                // A null or empty result clears the grid and leaves classList holding the previous
                // rows.
                if (lstReport != null && lstReport.Count > 0)
                {
                    // Condition Applying 
                    if (conditionsList.Count > 0) { lstReport = gbh.GetConditionsDataList(lstReport, conditionsList).Cast<DynamicAutoShowRoomPurchaseData>().ToList(); }

                    // Conditions are applied first, then grouping, so grouping only sees rows that
                    // passed the conditions.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        lstReport = gbh.GroupingTheGivenListByUsingKeysAndValues(lstReport, keysList, valuesList, new DynamicAutoShowRoomPurchaseData()).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    classList = lstReport;
                    // The grid is cleared and then bound to the new list, so rows from the
                    // previous View are dropped.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The conditions or grouping can reduce a non-empty result to zero rows. In
                    // that case the grid is emptied, but classList stays as the empty list.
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
                // These checks read the date pickers directly, not the view model strings. For
                // example, with only From picked, the first test fails, the second passes and the
                // message asks for the To date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null) { msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date."); }
                else if (dpFromDate.SelectedDate != null) { msh.MessageBox(MessageType.Warning, "Please Select To Date."); }
                else { msh.MessageBox(MessageType.Warning, "Please Select From Date."); }
            }
        }

        /// <summary>
        /// Builds the default column layout, parsing it fresh on every call so that each caller
        /// gets its own tree. Columns with a TypeId attribute take the integer value of the named
        /// MstTypeId member. Only RaisedQty and PendingQty have Total, GroupSum and TotalSum set to
        /// 1. Columns with IsHidden='1' start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />"
                         + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch_1101).ToString() + "' />"
                         + "<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location_1102).ToString() + "' />"
                         + "<Column RNo='4' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Party_1004).ToString() + "' />"
                         + "<Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Employee_1106).ToString() + "' />"
                         + "<Column RNo='7' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass_1107).ToString() + "' />"
                         + "<Column RNo='8' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList_1104).ToString() + "' />"
                         + "<Column RNo='9' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType_1105).ToString() + "' />"
                         + "<Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='12' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='13' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='14' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='15' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='16' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='17' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='18' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Agent_1181).ToString() + "' />"
                         + "<Column RNo='19' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter_1182).ToString() + "' />"
                         + "<Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "<Column RNo='21' Binding='VehicleModel' ColumnName='VehicleModel' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.VehicleModel_1940).ToString() + "'/>"
                         + "<Column RNo='22' Binding='HSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> "
                         + "<Column RNo='23' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Color_1133).ToString() + "' />  "
                         + "<Column RNo='24' Binding='VehicleType' ColumnName='VehicleType' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VehicleType_1941).ToString() + "' />  "
                         + "<Column RNo='25' Binding='Make' ColumnName='Make' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  "
                         + "<Column RNo='26' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Size_1136).ToString() + "' /> "
                         + "<Column RNo='27' Binding='RaisedQty' ColumnName='RaisedQty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                         + "<Column RNo='28' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                         + "<Column RNo='29' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                         + "</StandardColumns></ReportConfigurationData>  ";
            // Returns the ReportConfigurationData root; callers use Elements().Elements() to reach
            // the Column elements.
            return XElement.Parse(str);
        }
        #endregion

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in MobilePrint mode, passing three empty data instances as samples of
        /// the report row type.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper objPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.MobilePrint.ToString());
            objPrintDesignHelper.PrintDesignProcess(new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), PrintMode.MobilePrint.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Prints only when the last View produced rows; otherwise it shows a warning and returns
        /// false. The printed columns come from combining the saved StandardColumns element with
        /// the default column XML.
        /// </summary>
        private bool PrintMechanism()
        {
            bool IsPrinted = false;
            NewPrintHelper objPrint = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> col = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                IsPrinted = objPrint.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, col, spOptions);
            }
            else msh.MessageBox(MessageType.Warning, "Please Select Body.");
            return IsPrinted;
        }

        /// <summary>
        /// Exports the current grid contents together with the summary data and options panel,
        /// using the default column XML and any formula columns. The helper's string result is
        /// returned unchanged.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport plus the menu item id. The xele argument is not used
            // here.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against this menu item with the default columns as
        /// reference. It returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both pickers to today and empties the grid. classList is not touched, so
        /// PrintReport still uses the rows from the last View.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Only unbinds the grid; the columns and loaded configuration stay in place.
        /// </summary>
        private void ClearReportData()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion
        private void TotalRowCountUpdation()
        { }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Has the same effect as ClearReportData: the grid is unbound and no placeholder row is
        /// added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the user-required columns merged with the default columns, not the
            // saved configuration, plus the live grid and formula columns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as pivot, plus an empty row instance to identify the data type for
            // charting.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoShowRoomPurchaseData());
        }
        public bool AdvPrintReport()
        {
            // Unlike ExportReport and EmailReport, this receives both the default column XML and
            // the saved StandardColumns element, along with the whole dynamicReport control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle,
                _viewModel._summaryData, spOptions);
        }
    }
}
