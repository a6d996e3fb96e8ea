/*
 * Drives a WPF library report of issued and pending books, built on a shared dynamic-report grid.
 * The constructor creates the helpers, loads the user's required columns and applies the saved
 * layout in ApplyingConfiguration. That step fills the state used later: colored columns, formula
 * element, group-by keys and values, and conditions. On View, rows come from a stored procedure
 * filtered by the date pickers, then get formulas, condition filtering and grouping in that order
 * before binding. The IReport members hand printing, export, email, pivot and chart work to
 * ConfigurationHelper, passing the built-in column XML from GetColumnXElementList.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for PendingBooksReportUC.xaml
    /// </summary>
    public partial class PendingBooksReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; supplies MenuItemId and MenuItemName and is stored
        /// on dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Replaced by ClearReportData, so spOptions.DataContext must be reassigned whenever this
        /// changes or the options panel keeps the old summary object.
        /// </summary>
        EduMgmtLibraryManagementReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; ClearReportData empties it.
        /// </summary>
        List<EduMgmtLibraryManagementReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn; while null, the
        /// formula step on View is skipped.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys from the saved configuration; stays an empty list when none are
        /// configured.
        /// </summary>
        List<string> keysList;

        /// <summary>
        /// Grouping on View runs only when this list has at least one entry.
        /// </summary>
        List<string> valuesList;

        /// <summary>
        /// Row filters from the saved Conditions element; empty means no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; handed to
        /// the print methods with the built-in columns.
        /// </summary>
        XElement configColumnsListXEle;


        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// The initializer is replaced by a new "Columns" element in ApplyingConfiguration, which
        /// then collects the columns that carry a ColumnColor.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Columns the user must see; merged with the saved or built-in columns each time grid
        /// columns are produced.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
      
        /// <summary>
        /// Order matters: ch, gbh and userRequiredColumnsList must exist before
        /// ApplyingConfiguration uses them. this.Tag is assigned afterwards, so it holds the
        /// "Columns" element built there, not the field's initial value.
        /// </summary>
        public PendingBooksReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new EduMgmtLibraryManagementReportViewModel();
            classList = new List<EduMgmtLibraryManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = this._fmData;
            this.Tag = colorsColumnXEle;
            this.Loaded += PendingStockTransferToBranchReportUC_Loaded;
        }

        /// <summary>
        /// Deferred to Loaded, after the constructor has set the options panel's DataContext; ch
        /// then applies focus within spOptions.
        /// </summary>
        private void PendingStockTransferToBranchReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            this.ch.ControlFocusApplying(this.spOptions);
        }

        /// <summary>
        /// Runs no InitializeComponent and creates no helpers, so ch, dch, the lists and the XAML
        /// controls stay unset on an instance built this way.
        /// </summary>
        public PendingBooksReportUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration and dispatches on each top-level child's name; unknown
        /// names are ignored. With no configuration, or an empty StandardColumns, the grid gets the
        /// built-in columns instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (XElement ele in xEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element looks up the first StandardColumns child by name, so with
                        // duplicate sections the first one is used on each pass.
                        var standardColumnsXele = xEle.Element("StandardColumns");

                        configColumnsListXEle = standardColumnsXele;
                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {
                            // Grid columns are the saved columns combined with the user's required
                            // columns by ch.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXele.Elements().ToList()));

                            foreach (XElement item in standardColumnsXele.Elements())
                            {
                                // Only columns with a ColumnColor child are collected;
                                // btnView_Click later passes this set to AssignCellStyle. Adding
                                // an element that already has a parent puts a copy into
                                // colorsColumnXEle.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // On the built-in tree, Elements().Elements() steps from the root to
                            // StandardColumns and then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));


                        }
                    }

                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn leaves FormulaEle as it was, null on first load.
                        var formulaColumnXele = xEle.Element("FormulaColumn");
                        if (formulaColumnXele != null && formulaColumnXele.HasElements)
                        {
                            FormulaEle = formulaColumnXele;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may hold GroupByKeys and GroupByValues children; other
                        // children are skipped.
                        foreach (var eles in ele.Elements())
                        {
                            if (eles.Name.ToString().Equals("GroupByKeys"))
                            {

                                keysList = gbh.GetKeysList(eles);
                            }
                            else if (eles.Name.ToString().Equals("GroupByValues"))
                            {

                                valuesList = gbh.GetValuesList(eles);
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
                // No configuration at all: built-in columns plus user-required ones, and no
                // formula, conditions or grouping.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colors are applied to the grid before the rows are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // The query runs only when the summary data holds both dates as strings; otherwise the
            // user is warned and nothing is loaded.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter carries the pickers' date strings and the IssuedBooksReport pending
                // type as an int.
                XElement filterXEle = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr
                                                                     , Convert.ToInt32(LandevelEnums.PendingType.IssuedBooksReport));
                // The empty data object tells the helper which row type to build; the returned
                // items are cast back to that type.
                List<EduMgmtLibraryManagementReportData> tempClassList = dch.GetReportDataList(
                   LandevelEnums.SPName.FR_EduMgmtLibraryManagementReportData.ToString(),
                   filterXEle,
                   LandevelEnums.TransType.Report.ToString(),
                   new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();

                if (tempClassList != null && tempClassList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList only forces the lazy Select to run and its result is discarded.
                        // Formula values reach the rows only through what GetFormulaXeleData
                        // changes on each x.
                        tempClassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Conditions are applied after formulas and before grouping; either step can
                    // shrink the list.
                    if (conditionsList.Count > 0)
                    {
                        tempClassList = gbh.GetConditionsDataList(tempClassList, conditionsList).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }

                    // Grouping needs non-null keys and at least one value; an empty keysList does
                    // not block it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempClassList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempClassList, keysList, valuesList, new EduMgmtLibraryManagementReportData()).Cast<EduMgmtLibraryManagementReportData>().ToList();
                    }



                    classList = tempClassList;
                    // Clearing ItemsSource first drops the old binding before the new list is
                    // attached.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // The server returned rows, but conditions or grouping can leave none. In that
                    // case the grid is emptied, while classList stays the empty list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows from the server: the view model, summary panel and grid are all
                    // reset.
                    ClearReportData();
                }



            }
            else
            {
                // The warning depends on which pickers have values. With only From set, it asks
                // for To; with neither, it asks for both; with only To set, it asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warn, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warn, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warn, "Please Select From Date.");
                }


            }
        }

        /// <summary>
        /// Returns the built-in column layout, parsed fresh on each call so callers get their own
        /// tree. RaisedQty and PendingQty are the only columns with Total, GroupSum and TotalSum
        /// set to 1. Columns with IsHidden='1' start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId attributes are filled from LandevelEnums.MstTypeId values at run time, so
            // they follow that enum rather than fixed numbers.
            string abc = "<ReportConfigurationData>" +
                    " <StandardColumns>" +
                            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                              "  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + (int)LandevelEnums.MstTypeId.Branch + "' />" +
                            "<Column RNo='6' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + (int)LandevelEnums.MstTypeId.Branch_Zone + "' />" +
                            "<Column RNo='7' Binding='Student' ColumnName='Student' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)LandevelEnums.MstTypeId.EduMgmt_Student + "' />" +
                            "<Column RNo='10' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='7' Binding='Class' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)LandevelEnums.MstTypeId.EduMgmt_ClassName + "' />" +
                            "<Column RNo='7' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)LandevelEnums.MstTypeId.EduMgmt_Section + "' />" +
                            "<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + (int)LandevelEnums.MstTypeId.Executive + "' />" +
                            "<Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='11' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                            "<Column RNo='12' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='13' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                            "<Column RNo='14' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                            "<Column RNo='15' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='16' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='17' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='18' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='19' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='20' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='21' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='22' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + (int)LandevelEnums.MstTypeId.Unit + "' />" +
                            "<Column RNo='23' Binding='RaisedQty' ColumnName='Issued Books' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                            "<Column RNo='24' Binding='PendingQty' ColumnName='Pending Books' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                            "<Column RNo='25' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='26' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "</StandardColumns>" +
                       "</ReportConfigurationData>  ";

            // Trailing whitespace after the root end tag is allowed by the XML parser.
            return XElement.Parse(abc);
        }



        #region LandevelDynamicReport Interface Implementation

        /// <summary>
        /// Plain auto-property; nothing in this class reads it.
        /// </summary>
        public int ReportID
        {
            get; set;
        }



        /// <summary>
        /// Returns the constant 1 regardless of state.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without loading anything; data is fetched only from btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer in ReportDesign mode for this menu item, using empty data
            // objects as sample rows.
            NewPrintDesignHelper npdHelper = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.ReportDesign.ToString());
            npdHelper.PrintDesignProcess(new EduMgmtLibraryManagementReportData(), new EduMgmtLibraryManagementReportData(), new EduMgmtLibraryManagementReportData(), ValdaVio.PrintMode.ReportDesign.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle can be null here when the saved configuration had no
            // StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,_viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid as currently bound, with the summary values and the options panel
            // for the header.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }



        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout using the built-in columns as the base, and reports
            // success unconditionally.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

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

        private void ClearReportData()
        {
            // A fresh view model discards the old summary values, so the panel is rebound to it on
            // the next line.
            _viewModel = new EduMgmtLibraryManagementReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's rows; classList and the summary panel keep their contents.
            this.dynamicReport.dgReport.ItemsSource = null;

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the user's required ones, not the saved
            // StandardColumns, plus the current grid and FormulaEle.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, 
                GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,_viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as pivot; the empty data object tells the chart helper the row
            // type.
            ch.ChartProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtLibraryManagementReportData());
        }
        public bool AdvPrintReport()
        {
            // Like PrintReport, but through the advanced print path, without FormulaEle or the
            // control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,  dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
