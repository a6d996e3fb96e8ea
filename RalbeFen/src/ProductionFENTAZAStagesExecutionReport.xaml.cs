/*
 * Shows a date-filtered production report in a grid and, for each voucher, works out which
 * production stages should be started or completed next. At construction the saved report
 * configuration sets the grid columns, formula columns, grouping keys and values, and row
 * conditions. When no usable column configuration exists, a built-in six-column layout is used
 * instead. On View, rows come from a stored procedure and each row's next-stage text comes from a
 * second query per voucher. Formulas, conditions and grouping are then applied in that order
 * before the rows are bound. The stage logic refills one shared list of stage rows per voucher,
 * filters it several ways and keeps the earliest index per pathway, while the IReport members hand
 * the grid and configuration to shared helpers for print, export, email, pivot, chart and clear.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionFENTAZAStagesExecutionReport.xaml
    /// </summary>
    public partial class ProductionFENTAZAStagesExecutionReport : UserControl, IReport
    {
        FusilMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Holds the summary object bound to spOptions. ClearReportData replaces this instance, so
        /// code reads it through the field each time.
        /// </summary>
        ProductionProductionReportViewModel _viewModel = null;
        Dictionary<string, string> filterDict = null;

        /// <summary>
        /// Rows currently bound to the grid. Each View replaces it with the processed list, and
        /// ClearReportData empties it.
        /// </summary>
        List<ProductionProductionReportData> classList = null;

        ConfigurationHelper ch = null;
        DataConnHelper dch = null;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children. View
        /// applies formulas only when it is set.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Grouping runs only when valuesList is non-empty; an empty keysList still passes that
        /// check.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty so View can test Count without a null check; the configuration may replace
        /// it.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Set to the configured StandardColumns element even when it has no children, and left
        /// null when the configuration has none. PrintReport and AdvPrintReport pass it on.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        private List<XElement> userRequiredColumnsList;
        private MSGHelper msh;

        /// <summary>
        /// Stock-issue statuses loaded once in the constructor. GetNextStage picks entries by
        /// StockIssueStatus id and leaves Issued unset when no entry matches.
        /// </summary>
        List<MstType> IssuedList = new List<MstType>();
        /// <summary>
        /// Stage rows of the voucher most recently passed to GetNextStage. The filter methods and
        /// DisableStatusColumns all read this same list after GetNextStage refills it.
        /// </summary>
        List<ProductionFENTAZAStagesExecutionBodyData> _bodyDataSource = new List<ProductionFENTAZAStagesExecutionBodyData>();

        public ProductionFENTAZAStagesExecutionReport(FusilMenuItemData fmData)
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

            // Must be loaded before ApplyingConfiguration, which combines it with the configured
            // or built-in columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            // Bound after configuration is applied. ClearReportData rebinds it whenever the view
            // model is replaced.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;

            this.dynamicReport.Tag = _fmData;

            // Used by GetNextStage, which runs during View, so the list is ready before any stage
            // rows are built.
            IssuedList = new VoucherHelper().GetMIStatusList();
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helper, so every field the other
        /// constructor sets keeps its initial value.
        /// </summary>
        public ProductionFENTAZAStagesExecutionReport()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from one, so the row at index 0 gets header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region ApplyingConfiguration & GetColumnXElementList
        /// <summary>
        /// Dispatches on the name of each child of the saved configuration. Grid columns are added
        /// only in the StandardColumns branch or, when the configuration is missing or has no
        /// children, from the built-in layout.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement report_ConfigurationListXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (report_ConfigurationListXEle != null && report_ConfigurationListXEle.HasElements)
            {
                foreach (XElement ele in report_ConfigurationListXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsListXEle = report_ConfigurationListXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsListXEle;
                        if (standardColumnsListXEle != null && standardColumnsListXEle.HasElements)
                        {
                            // The configured Column elements go to the helper together with the
                            // user-required columns to build the final column set.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // Elements().Elements() steps from the root, through StandardColumns,
                            // to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }

                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configFormulaColumnsListXEle = report_ConfigurationListXEle.Element("FormulaColumn");

                        if (configFormulaColumnsListXEle != null && configFormulaColumnsListXEle.HasElements)
                        {
                            FormulaEle = configFormulaColumnsListXEle;
                        }
                    }

                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; children with
                        // other names are ignored.
                        foreach (XElement reportConfigGroupByEle in ele.Elements())
                        {
                            if (reportConfigGroupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(reportConfigGroupByEle);
                            }

                            else if (reportConfigGroupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(reportConfigGroupByEle);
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
        /// Parses a new tree on every call, so callers can change the result without affecting each
        /// other. The six columns bind Date, VoucherNo, Product, Qty, LastStage and NextStage; only
        /// Qty has its total and sum flags set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string masterXEleContent = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Product' ColumnName='Finished Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='3' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='4' Binding='LastStage' ColumnName='Current Stage' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='NextStage' ColumnName='Next Stage' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(masterXEleContent);
        }
        #endregion

        #region View Click
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        void GetReportValuesWhenViewClick()
        {
            // Both yyyyMMdd date strings must be non-empty. Otherwise the message chosen below
            // depends on which date picker has no value.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string resultantXMLData = string.Empty;

                // The helper's result is cast with as, so a result that is not a List<object>
                // becomes null, and Cast then throws ArgumentNullException.
                List<ProductionProductionReportData> dataList = (dch.GetReportDataList(SPName.Production_Report_ProductionFunTha_GetReportData.ToString(), xele, TransType.Production_Report.ToString(), new ProductionProductionReportData()) as List<object>).Cast<ProductionProductionReportData>().ToList();

                if (dataList != null && dataList.Count > 0)
                {
                    // ToList forces the lazy Select, so each row's NextStage is actually set in
                    // place. This costs one database call per row, plus one master lookup per
                    // stage.
                    dataList.Select((x) => { x.NextStage = GetNextStage(x.VoucherNo); return x; }).ToList();

                    if (FormulaEle != null)
                    {
                        // Uses the same forced Select, so the formula values are written into each
                        // row before conditions and grouping read them.
                        dataList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    // Conditions run before grouping, so groups are built only from the rows that
                    // pass them.
                    if (conditionsList.Count > 0)
                    {
                        dataList = (gbh.GetConditionsDataList(dataList, conditionsList) as List<object>).Cast<ProductionProductionReportData>().ToList();
                    }

                    #region New GroupBy Process
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        dataList = (gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new ProductionProductionReportData()) as List<object>).Cast<ProductionProductionReportData>().ToList();
                    }

                    classList = dataList; //after grouping the output list is again assigned to the classlist for report binding
                    #endregion

                    // Clearing ItemsSource first makes the grid rebind even if the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can remove every row; the grid is then left with no
                    // source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the query returns no rows, the view model and summary panel are reset
                    // along with the grid.
                    ClearReportData();
                }
            }
            else
            {
                // Neither picker set asks for both dates, and only From set asks for To Date. Any
                // other case, including From unset with To set, asks for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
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
        }

        /// <summary>
        /// Returns a comma-separated list of stage actions for one planning voucher, or an empty
        /// string when the query returns nothing. Before DoStagesExecution reads _bodyDataSource,
        /// this method fills it with the voucher's stages.
        /// </summary>
        private string GetNextStage(string planningVNo)
        {
            string result = string.Empty;

            XElement planningXEle = new XElement("StagesData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionReport)),
                        new XAttribute("SEMenuItemId", Convert.ToInt32(MenuItemId.StagesExecution)),
                        new XAttribute("MIMenuItemId", Convert.ToInt32(MenuItemId.MaterialIndent)),
                        new XAttribute("ReplanningMenuItemId", Convert.ToInt32(MenuItemId.ProductionReplanning)),
                        new XAttribute("PlanningVNo", planningVNo));
            string masterXMLstr = new DataConnHelper().GetResultFromDataBase(SPName.Production_Report_ProductionFunTha_GetNextStage.ToString(), planningXEle, TransType.Production_StagesExecution.ToString());

            if (!string.IsNullOrEmpty(masterXMLstr))
            {
                // Cleared only when the query returns data. On an empty result the previous
                // voucher's rows remain, but DoStagesExecution is not called.
                _bodyDataSource.Clear();
                XElement masterXele = XElement.Parse(masterXMLstr);

                foreach (XElement item in masterXele.Elements())
                {
                    ProductionFENTAZAStagesExecutionBodyData bodyDatum = new ProductionFENTAZAStagesExecutionBodyData();

                    // Each attribute is optional; a missing one leaves that property at its
                    // default.
                    if (item.Attribute("StageId") != null) bodyDatum.Stage = new ListHelper().GetMasterDataFromDataBaseUsingMstId(item.Attribute("StageId").Value);
                    if (item.Attribute("Sequence") != null) bodyDatum.Sequence = Convert.ToInt32(item.Attribute("Sequence").Value);
                    if (item.Attribute("Started") != null) bodyDatum.Started = Convert.ToInt32(item.Attribute("Started").Value);
                    if (item.Attribute("Status") != null) bodyDatum.Status = Convert.ToInt32(item.Attribute("Status").Value);

                    if (item.Attribute("ReqQty") != null && item.Attribute("IssuedQty") != null)
                    {
                        // ReqQty 10 with IssuedQty 10 or more gives Stock_Available. ReqQty 10
                        // with IssuedQty 4 or 0 gives Partially_Available. A ReqQty of 0 or less
                        // gives Not_Available whatever was issued.
                        if (Convert.ToDecimal(item.Attribute("ReqQty").Value) > 0 && Convert.ToDecimal(item.Attribute("ReqQty").Value) <= Convert.ToDecimal(item.Attribute("IssuedQty").Value))
                        {
                            List<MstType> tempStatusList = IssuedList.Where(x => x.Id.Equals((long)StockIssueStatus.Stock_Available)).ToList();
                            if (tempStatusList != null && tempStatusList.Count > 0) bodyDatum.Issued = tempStatusList[0];
                        }
                        else if (Convert.ToDecimal(item.Attribute("ReqQty").Value) > 0 && Convert.ToDecimal(item.Attribute("ReqQty").Value) > Convert.ToDecimal(item.Attribute("IssuedQty").Value))
                        {
                            List<MstType> tempIssuedList = IssuedList.Where(x => x.Id.Equals((long)StockIssueStatus.Partially_Available)).ToList();
                            if (tempIssuedList != null && tempIssuedList.Count > 0) bodyDatum.Issued = tempIssuedList[0];
                        }
                        else
                        {
                            List<MstType> tempIssuedList = IssuedList.Where(x => x.Id.Equals((long)StockIssueStatus.Not_Available)).ToList();
                            if (tempIssuedList != null && tempIssuedList.Count > 0) bodyDatum.Issued = tempIssuedList[0];
                        }
                    }

                    if (item.Attribute("Index") != null) bodyDatum.Index = item.Attribute("Index").Value;
                    if (item.Attribute("PendingId") != null) bodyDatum.PendingId = item.Attribute("PendingId").Value;

                    _bodyDataSource.Add(bodyDatum);
                }

                result = DoStagesExecution();
            }

            return result;
        }

        /// <summary>
        /// Builds three sets from _bodyDataSource: stages not yet started, started stages still
        /// pending, and all pending stages. Each set is reduced to its earliest indexes, and
        /// DisableStatusColumns combines the three results.
        /// </summary>
        private string DoStagesExecution()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> StartedList = GetValidStartedList();
            List<ProductionFENTAZAStagesExecutionBodyData> StatusList = GetValidStatusList();
            // The eligible set mixes started and unstarted pending stages. A stage therefore
            // qualifies only if it is also earliest among every pending stage.
            List<ProductionFENTAZAStagesExecutionBodyData> ExecutionEligibleList = GetExecutionEligibleList();

            List<string> startedValidIndexList = StagesExecutionValidation(StartedList);
            List<string> statusValidIndexList = StagesExecutionValidation(StatusList);
            List<string> eligibleIndexList = StagesExecutionValidation(ExecutionEligibleList);

            string result = DisableStatusColumns(startedValidIndexList, statusValidIndexList, eligibleIndexList);

            return result;
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetExecutionEligibleList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> Statuslist = new List<ProductionFENTAZAStagesExecutionBodyData>();

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                // Filters on Status alone, so pending stages are included whether or not they have
                // started.
                Statuslist = _bodyDataSource.Where(x => x.Status == (int)StagesExecutionStatus.Pending).ToList();
            }

            return Statuslist;
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetValidStartedList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validStartedList = new List<ProductionFENTAZAStagesExecutionBodyData>();

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                // Filters on Started alone, so the stage's Status is not checked here.
                validStartedList = _bodyDataSource.Where(x => x.Started == (int)StagesExecutionStarted.Not_Started).ToList();
            }

            return validStartedList;
        }

        private List<ProductionFENTAZAStagesExecutionBodyData> GetValidStatusList()
        {
            List<ProductionFENTAZAStagesExecutionBodyData> validStatusList = new List<ProductionFENTAZAStagesExecutionBodyData>();

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                validStatusList = _bodyDataSource.Where(x => x.Started == (int)StagesExecutionStarted.Started && x.Status == (int)StagesExecutionStatus.Pending).ToList();
            }

            return validStatusList;
        }

        /// <summary>
        /// Treats each Index as dot-separated integers. For the lowest first part only, it returns
        /// the entry with the lowest third part for every distinct second part.
        /// </summary>
        private List<string> StagesExecutionValidation(List<ProductionFENTAZAStagesExecutionBodyData> bodyList)
        {
            List<string> result = new List<string>();

            if (bodyList != null && bodyList.Count > 0)
            {
                List<string> indexList = bodyList.Select((x) => x.Index).ToList();
                List<string[]> sequenceList = new List<string[]>();
                List<string[]> tempSequenceList = new List<string[]>();

                foreach (string indexStr in indexList)
                {
                    // Indexes with fewer than three parts are dropped. The first three parts must
                    // parse as integers, or Convert.ToInt32 throws.
                    string[] splittedStr = indexStr.Split('.');

                    if (splittedStr != null && splittedStr.Count() > 2)
                    {
                        sequenceList.Add(splittedStr);
                    }
                }

                if (sequenceList != null && sequenceList.Count > 0)
                {
                    // Sorting is numeric, so "10" comes after "9". Only the lowest first part is
                    // used below.
                    List<string> sequenceDataList = sequenceList.OrderBy((x) => Convert.ToInt32(x[0])).Select((x) => x[0]).Distinct().ToList();

                    if (sequenceDataList != null && sequenceDataList.Count > 0)
                    {
                        List<string[]> filteredSequenceDataList = sequenceList.Where((x) => x[0].Equals(sequenceDataList[0])).ToList();

                        if (filteredSequenceDataList != null && filteredSequenceDataList.Count > 0)
                        {
                            List<string> pathwayDataList = filteredSequenceDataList.OrderBy((x) => Convert.ToInt32(x[1])).Select((x) => x[1]).Distinct().ToList();

                            if (pathwayDataList != null && pathwayDataList.Count > 0)
                            {
                                foreach (string itemStr in pathwayDataList)
                                {
                                    List<string[]> pathwayFilteredDataList = filteredSequenceDataList.Where((x) => x[1].Equals(itemStr)).ToList();

                                    if (pathwayFilteredDataList != null && pathwayFilteredDataList.Count > 0)
                                    {
                                        // OrderBy is stable, so entries with equal third parts
                                        // keep their input order and the first one is taken.
                                        List<string[]> identiferFilteredDataList = pathwayFilteredDataList.OrderBy((x) => Convert.ToInt32(x[2])).ToList();

                                        if (identiferFilteredDataList != null && identiferFilteredDataList.Count > 0)
                                        {
                                            tempSequenceList.Add(identiferFilteredDataList[0]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (tempSequenceList != null && tempSequenceList.Count > 0)
                {
                    foreach (var item in tempSequenceList)
                    {
                        if (item != null && item.Count() > 2)
                        {
                            // For indexes 1.1.2, 1.1.1, 1.2.3 and 2.1.1 the lowest first part is
                            // 1. Second part 1 yields 1.1.1, second part 2 yields 1.2.3, and 2.1.1
                            // is ignored. Only three parts are rebuilt, so a longer index will not
                            // equal its original Index later.
                            string validEligibleIdStr = item[0] + "." + item[1] + "." + item[2];
                            result.Add(validEligibleIdStr);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the stage rows in query order and names each stage found both in its own set and
        /// in the eligible set. Not-started stages get " To Start" and started ones " To Complete",
        /// joined by commas without spaces. Example: pending rows 1.1.1 (started, named Cutting)
        /// and 1.1.2 (not started) give an eligible index of 1.1.1 only, so the result is "Cutting
        /// To Complete".
        /// </summary>
        private string DisableStatusColumns(List<string> startedIndexList, List<string> statusIndexList, List<string> eligibleIndexList)
        {
            string result = string.Empty;

            foreach (ProductionFENTAZAStagesExecutionBodyData item in _bodyDataSource)
            {
                if (startedIndexList.Contains(item.Index))
                {
                    // The else pairs with the inner empty-result check, so the first name is
                    // written without a leading comma.
                    if (eligibleIndexList.Contains(item.Index))
                        if (result == string.Empty)
                            result = item.Stage.Name + " To Start";
                        else
                            result = result + "," + item.Stage.Name + " To Start";
                }

                if (statusIndexList.Contains(item.Index))
                {
                    if (eligibleIndexList.Contains(item.Index))
                        if (result == string.Empty)
                            result = item.Stage.Name + " To Complete";
                        else
                            result = result + "," + item.Stage.Name + " To Complete";
                }
            }

            return result;
        }

        #endregion

        #region  IReport Members
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Only the print option is reported to the caller.
            return ((int)ReportOption.PrintReport);
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.Report.ToString());

            ph.PrintDesignProcess(new ProductionProductionReportData(),
                                  new ProductionProductionReportData(),
                                  new ProductionProductionReportData(),
                                  PrintMode.Report.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the built-in layout and the configured columns element, which
            // is null when the configuration had no StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Reads _summaryDataSource from the current view model, which ClearReportData
            // replaces.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email uses the same grid, summary and column inputs as ExportReport, plus the menu
            // item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans confighelper = new ConfigHelperForTrans();
            // The layout is saved against the built-in column list, and the method returns true in
            // every case.
            confighelper.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time; then the data and summary
            // object are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model discards the previous summary values, and spOptions is rebound so
            // the panel shows the new object.
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Emptied after the grid has been detached from it.
            classList.Clear();
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source. Unlike ClearReportData, it keeps the view model and
            // its summary values.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region NewGridProcesses
        #region pivot/chart
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their column set from the built-in layout and the
            // user-required columns, not from configColumnsListXEle.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }
        #endregion

        public bool AdvPrintReport()
        {
            // Advanced printing gets the built-in layout and the configured columns element, but
            // not FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
