/*
 * Builds and fills a date-filtered report grid. The constructor reads the menu item's saved
 * configuration once, adds the grid columns and keeps formula, grouping, condition and
 * column-colour settings in fields. Clicking View applies the stored cell styles and fetches rows
 * for the chosen dates through DataConnHelper. It then runs formulas, conditions and grouping over
 * those rows, in that order, before binding the grid. The IReport members pass the grid, the
 * built-in column layout from GetColumnXElementList and the stored settings to helper classes for
 * printing, exporting, emailing, pivoting, charting and saving the layout.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPendingStockTransferOutReportUC.xaml
    /// </summary>
    public partial class SMPendingStockTransferOutReportUC : UserControl, IReport
    {
        #region Variable
        FusilMenuItemData _fmData = null;
        int _menuItemId = 0;
        SMPurchaseReportViewModel _viewModel = null;
        Dictionary<string, string> filterDict = null;
        List<SMPurchaseReportData> classList;
        ConfigurationHelper ch = null;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; while null,
        /// the formula step on View is skipped and null is handed to the print and export helpers.
        /// </summary>
        XElement FormulaEle = null;
        MSGHelper msh;
        /// <summary>
        /// Grouping on View runs only when valuesList is non-empty; keysList only has to be
        /// non-null.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts as an empty list, so the Count check on View still works when the configuration
        /// has no Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the configured StandardColumns element, even when it has no children; it stays
        /// null if the configuration has none, and is passed as is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        /// <summary>
        /// Merged with either the configured or the built-in columns wherever a column list for the
        /// grid, pivot or chart is built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        /// <summary>
        /// Replaced by a fresh "Columns" element in ApplyingConfiguration, which fills it with
        /// configured columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        DataConnHelper dch = null;
        #endregion
        #region Constructor
        public SMPendingStockTransferOutReportUC(FusilMenuItemData fmData)
        {
            this.InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new SMPurchaseReportViewModel();
            classList = new List<SMPurchaseReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            msh = new MSGHelper();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Must be loaded before ApplyingConfiguration, which merges this list into the grid
            // columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs after ch, gbh and the lists above exist, because it fills those lists and calls
            // the helpers.
            ApplyingConfiguration();
            // The options panel binds to the summary data whose from/to date strings are checked
            // when View is clicked.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            this.Loaded += SMPendingStockTransferOutReportUC_Loaded;
            // Set only after ApplyingConfiguration, because that method swaps in a new colour
            // element; setting Tag earlier would leave it pointing at the empty "ColumnsData"
            // element.
            this.Tag = colorsColumnXEle;
        }

        private void SMPendingStockTransferOutReportUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        public SMPendingStockTransferOutReportUC()
        {
        }

        #endregion

        /// <summary>
        /// Walks the top-level children of the saved configuration, and each known element name
        /// sets one piece of state; other names are ignored. Columns are added only when a
        /// StandardColumns child exists or when the configuration is missing or empty.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (var item in xEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsListXEle = xEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsListXEle;
                        if (standardColumnsListXEle != null && standardColumnsListXEle.HasElements)
                        {
                            // The configured columns, merged with the user-required ones, define
                            // the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsListXEle.Elements().ToList()));

                            #region "Adding stylecolumns to tag"

                            // Only columns that have a ColumnColor child are copied;
                            // AssignCellStyle later reads this set on each View click. Adding an
                            // element that already has a parent stores a copy in LINQ to XML.
                            foreach (var styleColumnsItem in standardColumnsListXEle.Elements())
                            {
                                if (styleColumnsItem.Element("ColumnColor") != null && styleColumnsItem.HasElements)
                                {
                                    colorsColumnXEle.Add(styleColumnsItem);
                                }
                            #endregion
                            }
                        }
                        else
                        {
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsListXEle = xEle.Element("FormulaColumn");
                        if (formulaColumnsListXEle != null && formulaColumnsListXEle.HasElements)
                        {
                            FormulaEle = formulaColumnsListXEle;
                        }

                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently; a missing one
                        // leaves its list as it was.
                        foreach (var gbXEle in item.Elements())
                        {
                            if (gbXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbXEle);
                            }
                            else if (gbXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbXEle);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }

                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #region  Methods

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Works from the yyyyMMdd date strings on the summary data bound to the options panel, not
        /// directly from the date pickers.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter carries both dates and a pending-type number taken from the enum.
                XElement filterXEle = _viewModel.GetPendingReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseIndent));
                List<SMPurchaseReportData> localList = dch.GetReportDataList(SPName.SPReportGrid.ToString(), filterXEle, TalleTor.LandevelEnums.TransType.PurchaseReport.ToString(), new SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();
                if (localList != null && localList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData updates each
                        // row in place; the returned list is discarded and localList keeps the
                        // same objects.
                        localList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Conditions and then grouping run on rows whose formula values are already
                    // set.
                    if (conditionsList.Count > 0)
                    {
                        localList = gbh.GetConditionsDataList(localList, conditionsList).Cast<SMPurchaseReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        localList = gbh.GroupingTheGivenListByUsingKeysAndValues(localList, keysList, valuesList, new SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();
                    }
                    classList = localList;
                    // Clearing the source first makes the grid drop the previous list before the
                    // new one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can reduce a non-empty result to zero rows; the grid
                    // is then left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result resets the view model and rebinds the options panel.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on the pickers: for example, a From date chosen with an
                // empty To date gives "Please Select To Date."
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        #endregion


        /// <summary>
        /// To Get Column XElement List
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of 19 Column entries numbered RNo 0 to 18. Their TypeId values come
            // from the enum at call time. Only RaisedQty and PendingQty have their total and
            // group-sum flags set to 1.
            string columnData = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + @"' /><Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchLocation) + @"' /><Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchStorageBin) + @"' /><Column RNo='9' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + @"' /><Column RNo='10' Binding='SalesAccount' ColumnName='Sales A/C' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='SKUCode' ColumnName='SKU Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='EANCode' ColumnName='EAN Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='PLUCode' ColumnName='PLU Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='RaisedQty' ColumnName='Transfer Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='18' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";
            // Parsed again on every call, so each caller gets its own tree rooted at
            // ReportConfigurationData.
            return XElement.Parse(columnData);
        }

        #region Intreface members
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Always returns the constant 1.
            return 1;
        }

        public bool ViewReport()
        {
            // Returns true without fetching or binding anything.
            return true;
        }


        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.SINGLE.ToString());
            // Three new, empty SMPurchaseReportData instances are passed to the print-design
            // process.
            printDesignHelper.PrintDesignProcess(new SMPurchaseReportData(), new SMPurchaseReportData(), new SMPurchaseReportData(), PrintMode.SINGLE.ToString());
        }

        public bool PrintReport()
        {
           // Hands over both the built-in layout and the configured standard columns, which may be
           // null, together with the options panel and its summary data.
           return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        public string ExportReport()
        {
            // Uses the view model's summary data source as well as the summary data for the export
            // header and summary.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport, with the menu item id added for the email step.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // Saves the grid's layout against the built-in columns, and true is returned whatever
            // the helper does.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
           // Both pickers are reset to the current date and time before the grid data is cleared.
           dpFromDate.SelectedDate = DateTime.Now;
           dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        #endregion
        void ClearReportData()
        {
            // A new view model gives fresh summary fields; the options panel is rebound because
            // its DataContext still points at the old summary.
            _viewModel = new SMPurchaseReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so clearing the list that was its source does not happen
            // while it is bound.
            classList.Clear();
        }

        #region Clear and Add New Row For DataGrid
        void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; no placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot's column list merges the user-required columns with the built-in layout,
            // not with the configured standard columns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column inputs as the pivot, plus an empty SMPurchaseReportData instance for the
            // chart process.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SMPurchaseReportData());
        }
    }
}
