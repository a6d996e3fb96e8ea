/*
 * Hosts a fee-collection listing report in a grid whose columns come from a saved configuration
 * or, failing that, from a built-in default column set. The constructor reads the configuration
 * once, recording formula, grouping, condition and colour settings in fields. The View button
 * fetches rows for the chosen date range. It then runs them through conditions, grouping and
 * formulas in that order and binds the result to the grid. The print, export, email, pivot, chart
 * and save-layout members hand the grid, summary data and these stored settings to the shared
 * configuration helper.
 */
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
namespace RalbeFen.LandevelDynamicReports.EducationManagementReports
{
    /// <summary>
    /// Interaction logic for ExamFeeCollectionReport.xaml
    /// </summary>
    public partial class ExamFeeCollectionReport : UserControl, IReport
    {

        /// <summary>
        /// Order matters here. The helpers and the user-required column list must exist before
        /// ApplyingConfiguration, which uses them to build the grid columns. Tag is set last
        /// because ApplyingConfiguration replaces _colorsColumnXEle, so Tag ends up holding the
        /// "Columns" element rather than the initial "ColumnsData" one.
        /// </summary>
        public ExamFeeCollectionReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = (int)_fmData.MenuItemId;


            _dch = new DataConnHelper();
            _viewModel = new EduMgmtFeeManagementViewModel();

            _listClasses = new List<EduMgmtFeeManagementReportData>();
            filterDict = new Dictionary<string, string>();
            _keysList = new List<string>();
            _valuesList = new List<string>();
            _conditionsList = new List<ReportConfigConditionsData>();
            _ch = new ConfigurationHelper();
            _gbh = new ReportConfigGroupByHelper();
            _msh = new MSGHelper();
            _userRequiredColumnsList = _ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the view model's summary data; ClearReportData rebinds it
            // when it swaps in a new view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.DynamicExamFeeCollectionReport;
            dynamicReport.Tag = _fmData;
            Tag = _colorsColumnXEle;
        }

        /// <summary>
        /// Only the field initialisers run here. InitializeComponent is not called and every helper
        /// and list field stays null.
        /// </summary>
        public ExamFeeCollectionReport()
        {
        }

        /// <summary>
        /// Collects configured columns that carry a ColumnColor child. btnView_Click passes it to
        /// AssignCellStyle before each load.
        /// </summary>
        private XElement _colorsColumnXEle = new XElement("ColumnsData");


        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #region Member Variables
        LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtFeeManagementViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<EduMgmtFeeManagementReportData> _listClasses;
        ConfigurationHelper _ch;
        DataConnHelper _dch;


        /// <summary>
        /// Holds the configuration's FormulaColumn element only when it has children; null means no
        /// formulas are applied on view.
        /// </summary>
        XElement _formulaEle;
        List<string> _keysList;
        List<string> _valuesList;
        List<ReportConfigConditionsData> _conditionsList;
        /// <summary>
        /// Holds the configured StandardColumns element, which may be empty. It stays null when the
        /// configuration has no such element; print and advanced print receive it either way.
        /// </summary>
        XElement _configColumnsListXEle;
        ReportConfigGroupByHelper _gbh;

        MSGHelper _msh;
        List<XElement> _userRequiredColumnsList;

        #endregion

        #region Methods

        #region InitialLoad
        /// <summary>
        /// Walks each top-level child of the saved configuration and dispatches on its name.
        /// StandardColumns drives the grid columns and colour list. FormulaColumn sets _formulaEle.
        /// GroupByData fills the key and value lists. Conditions fills _conditionsList. Grid
        /// columns are added from this method only in two cases: a StandardColumns child is
        /// present, or the configuration is null or empty. A non-empty configuration without
        /// StandardColumns adds none here.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement configuration = _ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset before the loop so only colour columns from this configuration are collected.
            _colorsColumnXEle = new XElement("Columns");
            if (configuration != null && configuration.HasElements)
            {
                foreach (var element in configuration.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumns = configuration.Element("StandardColumns");
                        _configColumnsListXEle = standardColumns;

                        if (standardColumns != null && standardColumns.HasElements)
                        {

                            // The user-required columns are merged with the configured columns
                            // before the grid is built, so both sets reach AddDataGridColumns.
                            dynamicReport.AddDataGridColumns(_ch.GetUserRequiredColumnsWithDefaultColumns(_userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (var ele in standardColumns.Elements())
                            {
                                // An element is copied only if it has a ColumnColor child. Because
                                // the source element already has a parent, XContainer.Add stores a
                                // copy and leaves the configuration tree untouched.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    _colorsColumnXEle.Add(ele);
                                }
                            }
                        }

                        else
                        {
                            // An empty StandardColumns element falls back to the built-in
                            // defaults. The double Elements() step goes from the parsed root
                            // through StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(_ch.GetUserRequiredColumnsWithDefaultColumns(_userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {

                        XElement formulaColumns = configuration.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            _formulaEle = formulaColumns;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other names under
                        // GroupByData are ignored. Lists not found keep their constructor-time
                        // empty value.
                        foreach (var ele in element.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                _keysList = _gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                _valuesList = _gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        _conditionsList = _gbh.GetConditionsDataList(element);
                    }
                }
            }

            else
            {
                // With no configuration, or one with no children, the grid uses the built-in
                // defaults merged with the user-required columns.
                dynamicReport.AddDataGridColumns(_ch.GetUserRequiredColumnsWithDefaultColumns(_userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        #endregion



        /// <summary>
        /// Builds the default column set as XML and parses it fresh on every call, so each caller
        /// gets its own tree. The TypeId attributes on Branch, AcademicYear, Class, Section,
        /// Executive, FeeStructure and FeeComponent are filled from the MstTypeId enum values.
        /// Cash, Card, FeeAmount and ReceivedAmount are the only columns with Total, GroupSum and
        /// TotalSum set to 1. RollNo, StudentStatus, RefBillNo and RefBillDate are the ones with
        /// IsHidden='1'.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string strXML = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='3' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear).ToString() + "'/><Column RNo='5' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='6' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='7' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='8' Binding='StudentStatus' ColumnName='Student Status' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='9' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class).ToString() + "'/><Column RNo='10' Binding='StdSubjects' ColumnName='Subjects' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  /><Column RNo='11' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Section).ToString() + "'/><Column RNo='12' Binding='CashCardAccount' ColumnName='Cash Card Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='14' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='15' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/><Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='21' Binding='FeeStructure' ColumnName='Fee Structure' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FeeStructure).ToString() + "'/><Column RNo='22' Binding='FeeComponent' ColumnName='Fee Component' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FeeComponent).ToString() + "'/><Column RNo='23' Binding='FeeAccount' ColumnName='Fee Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='24' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='25' Binding='FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' /><Column RNo='26' Binding='ReceivedAmount' ColumnName='Received Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='27' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='28' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='29' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(strXML);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the rows load, using the colour columns gathered at
            // construction.
            _ch.AssignCellStyle(dynamicReport.dgReport, _colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both the from and to date strings in the summary data must be non-empty before
            // anything is fetched; otherwise a prompt is shown and the grid is left as is.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The stored procedure gets a filter element built from the report's menu id and
                // the two picker dates. The helper returns an object that is cast to a list of
                // objects and then to the report row type. An empty template instance is passed as
                // the last argument.
                List<EduMgmtFeeManagementReportData> collectionViewData = ((List<object>)_dch.GetReportDataList(SPName.GetEduMgmtFeeManagementCollectionAndPendingData.ToString(), _viewModel.GetReportFilterXElement((int)MenuItemId.DynamicExamFeeCollectionReport, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr), TransType.MgmtFeeCollectionReport.ToString(), new EduMgmtFeeManagementReportData())).Cast<EduMgmtFeeManagementReportData>().ToList();
                if (collectionViewData != null && collectionViewData.Count > 0)
                {
                    // Conditions run before grouping, so grouping only sees rows that passed the
                    // conditions.
                    if ((_conditionsList).Count > 0)
                    {
                        collectionViewData = ((List<object>)_gbh.GetConditionsDataList(collectionViewData, _conditionsList)).Cast<EduMgmtFeeManagementReportData>().ToList();
                    }
                    // Grouping needs a non-empty values list. A null or empty values list, or a
                    // null key list, leaves the rows ungrouped.
                    if (_keysList != null && _valuesList != null && _valuesList.Count > 0)
                    {
                        collectionViewData = ((List<object>)_gbh.GroupingTheGivenListByUsingKeysAndValues(collectionViewData, _keysList, _valuesList, new EduMgmtFeeManagementReportData())).Cast<EduMgmtFeeManagementReportData>().ToList();
                    }

                    // ToList forces the Select to run, so GetFormulaXeleData is applied to every
                    // row in place. Its return list is discarded because the same row objects are
                    // kept in collectionViewData.
                    if (_formulaEle != null)
                        collectionViewData.Select(x =>
                        {
                            _ch.GetFormulaXeleData(x, _formulaEle);
                            return x;
                        }).ToList();

                    _listClasses = collectionViewData;

                    // Clearing ItemsSource before setting the new list makes the grid drop its old
                    // rows and bind afresh. UpdateTotalSummary then recomputes totals over the new
                    // source.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = _listClasses;
                    dynamicReport.dgReport.UpdateTotalSummary();
                    // Conditions or grouping can reduce a non-empty fetch to zero rows, and this
                    // branch catches that case.
                    if (_listClasses.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty fetch resets the view model and summary panel as well as the grid,
                    // unlike the zero-after-filtering case above.
                    ClearReportData();
                }

            }
            else
            {
                // Which prompt appears depends on the pickers' SelectedDate, not on the summary
                // strings tested above. With neither set, both dates are asked for. With only the
                // from date set, the to date is asked for. Otherwise the from date is asked for.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    this._msh.MessageBox(MessageType.Info, "Please Select From Date and To Date.");
                }
                else
                    if (this.dpFromDate.SelectedDate.HasValue)
                {
                    this._msh.MessageBox(MessageType.Info, "Please Select To Date.");
                }
                else
                {
                    this._msh.MessageBox(MessageType.Info, "Please Select From Date.");
                }
            }

        }
        #endregion



        #region IReport Members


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
            // The helper is built with the menu item id and quick-print mode. Empty row instances
            // are passed as sample objects for the print design.
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.DevExpQuickPrint.ToString());
            newPrintDesignHelper.PrintDesignProcess(new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), PrintMode.DevExpQuickPrint.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column set and the configured StandardColumns element along
            // with the formula element, summary data and options panel.
            return _ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), _formulaEle, _configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email both take the default column list, formula element and summary data
            // source. The menu item's name is passed through as well.
            return _ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), _formulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return _ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), _formulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chh = new ConfigHelperForTrans();
            //Config Setting for the Whole Form
            chh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Both pickers are reset to the current date and time, then the fetched data and summary
        /// are cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        #endregion


        private void ClearReportData()
        {
            // A new view model replaces the old summary data. The options panel is rebound so its
            // fields show the fresh values.
            _viewModel = new EduMgmtFeeManagementViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // ItemsSource is already null at this point, so clearing the list cannot affect the
            // grid's rows.
            _listClasses.Clear();
        }
        /// <summary>
        /// Only unbinds the grid. The view model, summary and _listClasses are kept, unlike
        /// ClearReportData.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always start from the built-in defaults merged with the
            // user-required columns, not from the configured StandardColumns.
            _ch.PivotProcess(_fmData, _ch.GetUserRequiredColumnsWithDefaultColumns(_userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), _formulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            _ch.ChartProcess(_fmData, _ch.GetUserRequiredColumnsWithDefaultColumns(_userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), _formulaEle, new EduMgmtFeeManagementReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not pass the report control itself or the formula
            // element.
            return _ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), _configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
