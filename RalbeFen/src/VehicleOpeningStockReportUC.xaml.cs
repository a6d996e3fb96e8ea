/*
 * Builds a vehicle opening stock report inside a user control that hosts a grid and implements the
 * IReport contract. The constructor creates the helpers and then applies the stored report
 * configuration. That configuration supplies the grid columns, the colored columns, a formula
 * element, group-by keys and values, and row conditions. When no configuration is stored, the
 * built-in default column list is used instead. Clicking View loads rows from a stored procedure
 * for the chosen date range, filters them by the conditions, groups them if group-by values exist,
 * and binds them to the grid. The print, export, email, pivot and chart members hand the grid, the
 * summary data and the column definitions to the configuration helper.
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
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleOpeningStockReportUC.xaml
    /// </summary>
    public partial class VehicleOpeningStockReportUC : UserControl, IReport
    {
        #region Variables

        /// <summary>
        /// The menu item this report belongs to; it is the key for reading the stored configuration
        /// and the user-required columns, and it supplies the report name for export and email.
        /// </summary>
        private LandevelMenuItemData _fmData;

        int _menuItemId;
        /// <summary>
        /// Holds an empty Formula element until the configuration supplies a non-empty
        /// FormulaColumn element; it is then passed to print, export, email, pivot and chart.
        /// </summary>
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// Replaced in ApplyingConfiguration by a Columns element that collects only the configured
        /// columns that carry a ColumnColor child; the constructor then exposes it through Tag, and
        /// View applies it as the grid cell style.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        DynamicAutoShowRoomPurchaseViewModel _viewModel;

        Dictionary<string, string> filterDict;
        List<DynamicAutoShowRoomPurchaseData> classList;

        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        AutoServiceHelper ah;
        /// <summary>
        /// Holds the configured StandardColumns element; it stays null when the configuration has
        /// none, and it is passed to both print paths.
        /// </summary>
        XElement configColumnsListXEle;

        XElement FormulaXEle;

        List<XElement> userRequiredColumnsList;

        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// The group-by keys and values come from the GroupByData configuration; grouping runs only
        /// when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// The row conditions come from the Conditions configuration; when the list is empty,
        /// loaded rows are shown unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        #endregion Variables

        #region Main

        public VehicleOpeningStockReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            classList = new List<DynamicAutoShowRoomPurchaseData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            ch = new ConfigurationHelper();
            ah = new AutoServiceHelper();
            msh = new MSGHelper();
            gbh= new ReportConfigGroupByHelper();

            // This must run before ApplyingConfiguration, because that method merges these
            // user-required columns with the standard or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            conditionsList = new List<ReportConfigConditionsData>();
            ApplyingConfiguration();
            // Binds the options panel to the view model's summary data, which holds the from and
            // to dates that View reads.
            spOptions.DataContext = _viewModel._summaryData;
            // Assigned after ApplyingConfiguration, so Tag refers to the new Columns element and
            // not the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Sets no fields and does not call InitializeComponent, so the helpers, lists and grid are
        /// only available through the other constructor.
        /// </summary>
        public VehicleOpeningStockReportUC()
        {
        }

        private void ApplyingConfiguration()
        {
            // Walks each top-level element of the stored configuration and dispatches on its name;
            // elements with any other name are ignored.
            var configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            // The built-in defaults at the outer else are used only when the whole configuration
            // is missing or empty; if the configuration has elements but no StandardColumns
            // element, no columns are added here.
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement ele in configXele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        var stdColsXele =configXele.Element("StandardColumns");

                        configColumnsListXEle = stdColsXele;
                        if (stdColsXele != null && stdColsXele.HasElements)
                        {
                            // The grid gets the user-required columns merged with the configured
                            // standard columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColsXele.Elements().ToList()));
                            foreach (XElement childEle in stdColsXele.Elements())
                            {
                                // Only columns with a ColumnColor child are copied into
                                // colorsColumnXEle; because these elements already have a parent,
                                // LINQ to XML adds a copy rather than moving them.
                                if (childEle.Element("ColumnColor") != null && childEle.HasElements)
                                {
                                    colorsColumnXEle.Add(childEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // column list, just as a missing configuration does.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXele = configXele.Element("FormulaColumn");
                        // An empty FormulaColumn is ignored and FormulaEle keeps its previous
                        // value.
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                     else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently, so a configuration
                        // may set one without the other.
                        foreach (XElement childElement in ele.Elements())
                        {
                            if (childElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(childElement);
                            }
                            else if (childElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(childElement);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh default configuration tree on every call and returns its
        /// ReportConfigurationData root. That is why callers use Elements().Elements(): the first
        /// step reaches StandardColumns and the second reaches the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Each TypeId attribute is the integer value of the matching MstTypeId member. Qty and
            // Gross are the only columns with Total, GroupSum and TotalSum set to 1, and
            // TransactionStatus and HSN are marked hidden.
            string xml = " <ReportConfigurationData>" +
                " <StandardColumns>" +
                " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                " <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='2' Binding='TransactionStatus' ColumnName='Transaction Status' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                " <Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Branch))).ToString() + "'/>" +
                " <Column RNo='4' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' " +
                " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Godown))).ToString() + "'/>" +

                " <Column RNo='5' Binding='PriceList' ColumnName='PriceList' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.PriceList))).ToString() + "'/>" +

                " <Column RNo='6' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.VoucherType))).ToString() + "'/>" +

                " <Column RNo='7' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' " +
                " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Employee))).ToString() + "'/>" +
                " <Column RNo='8' Binding='RefBillNo' ColumnName='RefBillNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='9' Binding='RefBillDate' ColumnName='RefBillDate' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='10' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='11' Binding='Waybill' ColumnName='WayBill' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='12' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='12' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='15' Binding='VehicleModel' ColumnName='VehicleModel' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Model))).ToString() + "'/>" +

                " <Column RNo='16' Binding='HSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='17' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Color))).ToString() + "'/>" +

                " <Column RNo='18' Binding='VehicleType' ColumnName='VehicleType' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' " +
                " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + ((Convert.ToInt32(MstTypeId.VehicleType))).ToString() + "'/>" +

                " <Column RNo='19' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " TypeId ='" + ((Convert.ToInt32(MstTypeId.Size))).ToString() + "'/>" +

                 " <Column RNo='21' Binding='Make' ColumnName='Make' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='22' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                " <Column RNo='23' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                " <Column RNo='24' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

               " <Column RNo='24' Binding='Narration' ColumnName='Chassis Info' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +


                " <Column RNo='25' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                " </StandardColumns>" +
                " </ReportConfigurationData> ";
            // A malformed string here would make XElement.Parse throw, so every caller that needs
            // default columns depends on this markup staying well-formed.
            return XElement.Parse(xml);
        }
        #endregion Main

        #region Report Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // The colored-column style is applied before the data is loaded, so the rows bound
            // next are drawn with it.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads the report only when both the from and to date strings in the summary data are
        /// non-empty; otherwise it shows a prompt based on which date pickers have a value.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built from the report's menu item id and the two yyyyMMdd
                // date strings.
                XElement filterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.VehicleOpeningStockReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The helper returns a List of object for the given stored procedure and
                // transaction type, using the empty data instance as the row template; each entry
                // is then cast back to the report's row type.
                List<DynamicAutoShowRoomPurchaseData> reportList = ((List<object>)dch.GetReportDataList(SPName.VehicleOpeningStockReport.ToString(), filterXele, TransType.VehicleOpeningStock.ToString(), new DynamicAutoShowRoomPurchaseData())).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                if (reportList != null && reportList.Count > 0)
                {
                    // Conditions are applied before grouping, so the groups are built only from
                    // rows that passed the filter.
                    if (conditionsList.Count > 0)
                    {
                        reportList = ((List<object>)gbh.GetConditionsDataList(reportList, conditionsList)).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with the grouped result, using keysList
                        // as the grouping keys and valuesList as the values to combine.
                        reportList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new DynamicAutoShowRoomPurchaseData())).Cast<DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    classList = reportList;
                    // Resetting ItemsSource to null first makes the grid release its previous
                    // binding before the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // This case can only arise when filtering or grouping removed every row; the
                    // grid is then emptied while classList stays the empty list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows for the range: the view model is reset as well, so the summary panel
                    // is rebound to fresh data.
                    ClearReportData();
                }
            }
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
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
        #endregion Report Events

        #region IReport implementation

        public int ReportID
        {
            get;
            set;
        }
        public int ReportOptions()
        {
            // Returns a fixed option value of 1 to the report host.
            return 1;
        }

        public bool ViewReport()
        {
            // Reports to the host that this report can be viewed.
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer for this menu item, using three fresh row instances as the
            // data templates in Sp print mode.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            pdh.PrintDesignProcess(new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), new DynamicAutoShowRoomPurchaseData(), PrintMode.Sp.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the default column list and the configured StandardColumns
            // element; the latter may be null when no standard columns were configured.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary source and the summary values, under the
            // menu item's name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Emails the same export content as ExportReport; the body never reads the xele
            // argument.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // Saves the grid's current layout against the default column list; the method returns
            // true whatever the helper does.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        #endregion IReport implementation

        #region Methods

        /// <summary>
        /// Only detaches the grid's items source; classList keeps whatever list it held.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the data and the
        /// summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now; dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model discards the old summary values; the panel's DataContext must be
            // reassigned on the next line, or it would stay bound to the old summary object.
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached before the list is cleared, so clearing it does not change what
            // the grid shows.
            classList.Clear();
        }


        #endregion Methods

        #region PivotClick

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the user-required columns merged with the built-in defaults, not the
            // configured StandardColumns, and it reads rows from the grid as it currently stands.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion PivotClick

        #region ChartProcess

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart builds its column list the same way as the pivot and also passes an empty
            // row instance as the data template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoShowRoomPurchaseData());
        }

        #endregion ChartProcess

        public bool AdvPrintReport()
        {
            // Advanced printing uses the default and configured column definitions together with
            // the summary panel, but not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
