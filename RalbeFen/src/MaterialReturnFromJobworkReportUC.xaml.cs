/*
 * Shows a date-filtered report of material returned from jobwork in a grid, with a bound summary
 * panel and print, export, email, pivot and chart actions. The constructor loads the user's
 * required columns and then reads the saved configuration into grid columns, a formula element,
 * group-by keys and values and filter conditions. Each View click reads those fields to fetch and
 * reshape rows. classList keeps the last result, and print and export check it for data.
 * GetColumnXElementList supplies the built-in column layout used when no configuration exists, and
 * also by summary, print, export, pivot and chart.
 */
#region NameSpaces

using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra.DataModel;
using FenlaTra.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion NameSpaces

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MaterialReturnFromJobworkReportUC.xaml
    /// </summary>
    public partial class MaterialReturnFromJobworkReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; its id and name are reused by configuration
        /// loading, printing, export and email.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private ProductionJobworkReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<ProductionJobworkReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children; while
        /// null, the formula step on View is skipped and null is passed on to summary, export and
        /// pivot.
        /// </summary>
        private XElement FormulaEle;

        /// <summary>
        /// Group-by key names from the configuration; grouping on View runs only when valuesList is
        /// non-empty as well.
        /// </summary>
        private List<string> keysList;

        private List<string> valuesList;

        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set whenever the configuration has a StandardColumns element, even an empty one, and
        /// otherwise left null; print and advanced print pass it as the saved column layout.
        /// </summary>
        private XElement configColumnsListXEle;

        private ReportConfigGroupByHelper gbh;

        private TrailVersionHelper tvh;
        private MSGHelper msh;

        /// <summary>
        /// Loaded before ApplyingConfiguration runs, because every column-building path merges
        /// these columns with the saved or built-in ones.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        public MaterialReturnFromJobworkReportUC(FusilMenuItemData fmData)
        {
            // InitializeComponent must come first so that dynamicReport and spOptions exist before
            // columns are added and bindings are set.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh= new TrailVersionHelper();
            _viewModel = new ProductionJobworkReportViewModel();
            classList = new List<ProductionJobworkReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Needs ch, gbh and userRequiredColumnsList, which are all created above.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.MaterialReturnFromJobworkReport;
            // Binds the view model's empty summary source until the first View replaces it with
            // fetched rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Does not call InitializeComponent and leaves every field unset.
        /// </summary>
        public MaterialReturnFromJobworkReportUC()
        {
        }
        #region Configuration Process for Report

        /// <summary>
        /// Walks the top-level configuration children by element name and routes each to a field,
        /// so this must run before any View click reads keysList, valuesList, conditionsList or
        /// FormulaEle.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXEle != null && configXEle.HasElements)
            {
                #region Standard Columns and FormulaColumns Process

                foreach (XElement xele in configXEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnXele = configXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnXele;
                        if (standardColumnXele != null && standardColumnXele.HasElements)
                        {
                            // Saved layout present: the grid gets the saved columns merged with
                            // the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnXele.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the built-in layout is used;
                            // Elements().Elements() steps from the ReportConfigurationData root
                            // through StandardColumns to each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently, so a missing one
                        // keeps the empty list set in the constructor.
                        foreach (XElement grpByDataXEle in xele.Elements())
                        {
                            if (grpByDataXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpByDataXEle);
                            }

                            if (grpByDataXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpByDataXEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are stored here and applied to fetched rows on each View.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }

                #endregion Standard Columns and FormulaColumns Process
            }
            else
            {
                // No configuration, or one with no children, falls back to the built-in column
                // layout.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion Configuration Process for Report
        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        #endregion Events

        private void GetReportValuesWhenViewClick()
        {
            // Both view-model date strings must be non-empty before the stored procedure is
            // called; otherwise a prompt naming the missing date is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built with the sub-form menu id, not the report's own menu id.
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.MaterialReturnFromJobworkReportSubForm),_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string sourceName = string.Empty;
                // The helper returns an untyped list, which is cast back to
                // ProductionJobworkReportData rows.
                List<ProductionJobworkReportData> tempList = dch.GetReportDataList(SPName.GetMaterialReturnFromJobworkReport.ToString(), xele, TransType.GetMaterialReturnFromJobworkReport.ToString(), new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();

                if (tempList != null && tempList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the lazy Select to run its side effect on each row; for
                        // example Gross 200 and ExchangeRate 1.5 set GrossInCC to 300.
                        tempList.Select(x => { x.GrossInCC = x.Gross* x.ExchangeRate; return x; }).ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Same forced evaluation, letting the helper fill formula values on each
                        // row in place.
                        tempList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so filtered-out rows never reach the
                        // grouped totals.
                        tempList = gbh.GetConditionsDataList(tempList, conditionsList).Cast<ProductionJobworkReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The new ProductionJobworkReportData instance is handed to the helper
                        // alongside the keys and values it groups by.
                        tempList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();
                    }

                    classList = tempList;
                    // Clearing ItemsSource first makes the grid rebind to the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Summary totals are computed against the built-in layout and the formula
                    // element, not the saved column layout.
                    _viewModel.SummaryData(classList, GetColumnXElementList(),FormulaEle);
                    // Conditions or grouping can leave zero rows after a non-empty fetch; the grid
                    // then shows one blank row while classList stays empty.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null fetch resets the view model, the grid and classList.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers: both empty, only To empty (From has
                // a value), or otherwise From empty.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Msg, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Msg, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Please Select From Date.");
                }
            }
        }

        #region InterFace Implements

        public int ReportID { get; set; }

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
            // Opens print design in Embosed mode, passing three empty instances of the report row
            // type.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Embosed.ToString());
            npd.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.Embosed.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        private bool PrintMechanism()
        {
            // Stays false when there are no rows, so a caller sees failure without a print
            // attempt.
            bool result = false;

            NewPrintHelper pm = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns are worked out from the saved layout, which may be null,
                // together with the built-in layout.
                List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The same summary object is passed twice, once before and once after the rows.
                result = pm.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Msg, "Please Select Body.");
            }
            return result;
        }

        public string ExportReport()
        {
            // Export needs rows from the last View; otherwise it shows a message and returns an
            // empty string instead of a path.
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Msg, "No Data Found to Export.");
                return string.Empty;
            }
        }

        public bool EmailReport(XElement xele)
        {
            // Does not read the xele argument or check classList before exporting and emailing.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cs = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in column definitions; the method
            // reports true regardless of what the helper does.
            cs.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both pickers to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        #endregion InterFace Implements
        #region User Defined Methods

        private void ClearReportData()
        {
            // A new view model replaces the summary objects, so spOptions and the grid must be
            // rebound to the new instances in the next steps.
            _viewModel = new ProductionJobworkReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Emptying classList makes print and export report that there is no data.
            classList.Clear();
        }

        public XElement GetColumnXElementList()
        {
            // Seventeen columns, RNo 0 to 16. Only Qty and ScrapQty set Total, GroupSum and
            // TotalSum to 1. Voucher Type, Executive, Ref Bill No and Ref Bill Date are hidden by
            // default. Branch, Location, Storage Bin, Voucher Type and Executive carry a TypeId
            // taken from MstTypeId.
            string columnXmlString = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.RecHeadBranch).ToString() + "' /><Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.RecHeadLocation).ToString() + "' /><Column RNo='4' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.RecHeadStorageBin).ToString() + @"'/><Column RNo='5' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.RecHeadVoucherType).ToString() + "' /><Column RNo='7' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.RecHeadExecutive).ToString() + "' /><Column RNo='8' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='9' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='11' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='Qty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='15' Binding='ScrapQty' ColumnName='Lost' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='16' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";
            // Parsed again on each call, so callers get a new element tree every time.
            return XElement.Parse(columnXmlString);
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionJobworkReportData> tempList = new List<ProductionJobworkReportData>();
            // The single empty row keeps the grid showing its column layout when no rows are left.
            tempList.Add(new ProductionJobworkReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = tempList;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot works from the built-in layout merged with the user's required columns, not
            // from the saved column layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column set as pivot and passes a new
            // ProductionInventoryReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(),FormulaEle, new ProductionInventoryReportData());
        }
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not check classList before handing the report control
            // and both layouts to the helper.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
