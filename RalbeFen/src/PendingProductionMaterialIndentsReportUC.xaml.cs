/*
 * Shows pending material indents for a chosen date range in a WPF user control, and implements
 * IReport so the host can print, export, email, pivot and chart the result. At construction the
 * user's saved report configuration decides the grid columns and fills fields for a formula
 * element, group-by keys and values, and row conditions. A View click builds filter XML from the
 * date pickers, fetches rows through DataConnHelper, then applies formulas, conditions and
 * grouping in that order before binding the grid and recomputing the summary. classList keeps the
 * last bound rows for printing. GetColumnXElementList supplies the built-in column layout used as
 * a fallback and by the export, pivot and chart calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.Constants;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System.Xml.Linq;
using ValdaVio;
using GarlaRex.ControlFactory;
using System.Data.SqlClient;
using DevExpress.Xpf.Grid;
using TalleTor.Rules;
using PrivoLia;
using TalleTor.DataModel;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PendingProductionMaterialIndentsReportUC.xaml
    /// </summary>
    public partial class PendingProductionMaterialIndentsReportUC : UserControl, IReport
    {
        #region DataMembers
        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId keys the configuration lookup, its
        /// MenuItemName titles exports, and it is also stored as dynamicReport.Tag.
        /// </summary>
        readonly LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows bound by the last successful View; PrintMechanism prints only when this is
        /// non-empty, and ClearReportData empties it in place.
        /// </summary>
        List<ProductionProductionReportData> classList = new List<ProductionProductionReportData>();
        readonly ConfigurationHelper ch;
        readonly DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; while null
        /// the formula pass in the View handler is skipped, and null is still handed to the
        /// summary, export, pivot and chart calls.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// keysList, valuesList and conditionsList start empty in the constructor and are replaced
        /// only from matching configuration elements, so without configuration no grouping or
        /// filtering happens.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when there is none;
        /// PrintMechanism combines it with the built-in layout to pick the printed columns.
        /// </summary>
        XElement configColumnsListXEle;
        readonly ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        #endregion DataMembers
        #region Constructor
        public PendingProductionMaterialIndentsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration runs, because every column branch there merges
            // these user-required columns with the chosen layout.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // spOptions is bound to the summary object of the current view model; ClearReportData
            // must rebind it whenever it replaces the view model.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += PendingProductionMaterialIndentsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1", index 9 shows "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void PendingProductionMaterialIndentsReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public PendingProductionMaterialIndentsReportUC()
        {
        }
        /// <summary>
        /// If configuration exist it will pick the configuation columns based on logged in User
        /// </summary>
        void ApplyingConfiguration()
        {
            // Each child of the configuration is matched by name against the ReportConfigEnum
            // values; unrecognised children are ignored.
            XElement configuration = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configuration != null && configuration.HasElements)
            {
                foreach (var configData in configuration.Elements())
                {
                    if (configData.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.StandardColumns.ToString()))
                    {
                        // Element() returns the first StandardColumns child of the whole
                        // configuration, not necessarily configData itself if the name repeats.
                        XElement stanColumnsListEle = configuration.Element(LandevelEnums.ReportConfigEnum.StandardColumns.ToString());
                        configColumnsListXEle = stanColumnsListEle;
                        // An empty StandardColumns element falls back to the built-in layout;
                        // either way the user-required columns are merged in before columns are
                        // added. When a configuration exists, this branch is the only place
                        // columns are added.
                        if (stanColumnsListEle != null && stanColumnsListEle.HasElements)
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stanColumnsListEle.Elements().ToList()));
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (configData.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.FormulaColumn.ToString()))
                    {
                        XElement formulaColumnsListEle = configuration.Element(LandevelEnums.ReportConfigEnum.FormulaColumn.ToString());
                        if (formulaColumnsListEle != null && formulaColumnsListEle.HasElements)
                        {
                            FormulaEle = formulaColumnsListEle;
                        }
                    }
                    else if (configData.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.GroupByData.ToString()))
                    {
                        // GroupByData holds a GroupByKeys and a GroupByValues child; a repeated
                        // child overwrites the list read earlier.
                        foreach (var groupBy in configData.Elements())
                        {
                            if (groupBy.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.GroupByKeys.ToString()))
                            {
                                keysList = gbh.GetKeysList(groupBy);
                            }
                            else if (groupBy.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(groupBy);
                            }
                        }

                    }
                    else if (configData.Name.ToString().Equals(LandevelEnums.ReportConfigEnum.Conditions.ToString()))
                    {
                        conditionsList = gbh.GetConditionsDataList(configData);
                    }
                }
            }
            else
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Validity is judged from the date strings on the summary object bound to spOptions,
            // while the filter below reads the picker values directly.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The pending type and menu item id enum values are converted to numbers for the
                // filter XML.
                XElement xmlFil = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(LandevelEnums.PendingType.PoRm), (long)TalleTor.LandevelEnums.MenuItemId.PendingMaterialIndentReport);
                string voucherdate = string.Empty;
                // The stored procedure name and the Indent transaction type are passed as enum
                // names, with an empty row object as the type to build; the result is cast back to
                // the row type.
                var pendingListData = dch.GetReportDataList(LandevelEnums.SPName.uspORMGetPendingData.ToString(), xmlFil, LandevelEnums.TransType.Indent.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                if (pendingListData != null && pendingListData.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // GetFormulaXeleData's return value is discarded and the same row is
                        // returned, so formula results must be written onto x itself.
                        pendingListData = pendingListData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    #region Conditions
                    // Conditions run after formulas, so they can test formula columns.
                    if (conditionsList.Count > 0)
                    {
                        pendingListData = gbh.GetConditionsDataList(pendingListData, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }
                    #endregion Conditions


                    #region Group By  -   *** IMPORTANT NOTE: GroupBy WILL CONVERT THE GIVEN LIST OBJECT AS IENUMERABLE OBJECT ***
                    // Grouping needs only valuesList to be non-empty; keysList may be empty as
                    // long as it is not null.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        pendingListData = gbh.GroupingTheGivenListByUsingKeysAndValues(pendingListData, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }
                    #endregion Group By

                    classList = pendingListData;
                    // The grid's old binding is cleared before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Totals are computed from the final, filtered and grouped rows, using the
                    // built-in column layout and the formula element.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

                    // Conditions can remove every fetched row: for example five rows fetched and
                    // all five filtered out leaves classList at zero, so one blank row is shown
                    // while classList stays empty and printing still reports no body.
                    if (classList.Count == 0)
                        ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    // Nothing came back from the fetch, so the previous results and totals are
                    // discarded.
                    ClearReportData();
                }
            }
            else
            {
                // Both pickers empty asks for both dates; only From set asks for To; otherwise
                // asks for From. If both pickers hold dates but the summary strings are empty, the
                // To Date message is shown.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select From Date.");
                }

            }
        }
        #endregion Methods


        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // The host always receives the constant 1 here.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Design mode gets three empty row objects as sample header, body and summary data.
            NewPrintDesignHelper _printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            _printDesignHelper.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.Design.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Returns false when nothing was printed, including the empty-list case, where a message
        /// is shown instead.
        /// </summary>
        private bool PrintMechanism()
        {
            bool IsPrint = false;
            NewPrintHelper printhelper = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Printed columns come from the saved StandardColumns element (possibly null)
                // combined with the built-in layout.
                var columnList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                IsPrint = printhelper.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnList, spOptions);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select Body.");
            }
            return IsPrint;
        }
        public string ExportReport()
        {
            // Export works from the grid control itself, so it reflects what is bound there,
            // including the blank placeholder row.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Emailing takes the same inputs as ExportReport plus the menu item id; the xele
            // argument is not read.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Saving always reports success; the helper receives this control, the grid and the
            // built-in layout.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Both pickers reset to the current date and time before the results are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops the old totals; spOptions is rebound to its new summary
            // object, and the grid shows that model's summary data source.
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }
        #endregion

        #region Process
        #region Common
        /// <summary>
        /// A new XElement is parsed on every call, so callers never share or alter one instance.
        /// The layout has 14 columns (RNo 0 to 13); Qty and PendingQty are totalled, VoucherType,
        /// RefBillNo and RefBillDate start hidden, and TypeId values come from the MstTypeId enum.
        /// Callers reach the Column elements with Elements().Elements(), root to StandardColumns to
        /// Column.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xstr = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + @"' /><Column RNo='3' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product) + @"' /><Column RNo='4' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='5' Binding='Qty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='PendingQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/><Column RNo='7' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit) + @"' /><Column RNo='8' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='9' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType) + @"' /><Column RNo='11' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xstr);

        }
        /// <summary>
        /// The single blank row is bound only to the grid and never stored in classList.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionProductionReportData> list = new List<ProductionProductionReportData>();
            list.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = list;
        }
        #endregion Common
        #endregion Process

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns use the user-required columns merged with the built-in layout, not the
            // saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart gets the same column set as the pivot plus an empty row object as the row
            // type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing receives both the built-in layout and the saved StandardColumns
            // element, which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
