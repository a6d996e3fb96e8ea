/*
 * Builds a date-filtered listing report in a configurable grid. The constructor reads the stored
 * report configuration through ApplyingConfiguration. That step adds the grid columns and collects
 * the color rules, formula element, group-by keys and values, and row conditions into fields. A
 * View click sends the selected dates to a stored procedure, then applies currency conversion,
 * condition filtering, grouping and formulas in that order. It binds the result to the grid and
 * recomputes the summary. Pivot, chart, print, export and email pass the same fields to
 * ConfigurationHelper, so all of them depend on the state that ApplyingConfiguration left.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BaseListingReportUC.xaml
    /// </summary>
    public partial class BaseListingReportUC : UserControl, TalleTor.Rules.IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        BaseListingReportViewModel _viewModel;
        List<BaseListingReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// ApplyingConfiguration replaces this "ColumnsData" element with a new "Columns" element
        /// before anything reads it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the stored StandardColumns element, or null when the configuration has none;
        /// printing passes it on as it stands.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Merged with configured or default columns every time a column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch;
        int _transMenuItemId = 0;
        string _spName = string.Empty;
        string _transType = string.Empty;

        /// <summary>
        /// Set only when the constructor receives a non-null element. It is the fallback column
        /// source when the stored configuration gives no columns, and pivot, chart, print, export
        /// and layout saving use it.
        /// </summary>
        XElement _configXelement;

        public BaseListingReportUC(LandevelMenuItemData fmData,
                                    int transMenuItemId,
                                    string spName,
                                    string transType,
                                    XElement configXEle)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new TalleTor.Helpers.DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new BaseListingReportViewModel();
            classList = new List<BaseListingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Fetched before ApplyingConfiguration, because that method merges these columns into
            // every grid it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            _transMenuItemId = transMenuItemId;

            _spName = spName;

            _transType = transType;
            

            if (configXEle != null)
                _configXelement = configXEle;

            // Runs before the View handler can fire, so the key, value, condition and formula
            // fields are filled by the time the first report is requested.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += BaseListingReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so Tag receives the "Columns" element holding
            // the color-rule columns, not the initial "ColumnsData" element.
            Tag = colorsColumnXEle;

        }

        private void BaseListingReportUC_Loaded(object sender, RoutedEventArgs e)
        {
   
        }

        public BaseListingReportUC()
        {
        }

        #region Common Events

        #region Grid Event

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion Grid Event

        #endregion Common Events

        #region Common Methods

        /// <summary>
        /// Dispatches on the name of each child of the stored configuration. Columns are added only
        /// when a StandardColumns child exists or when the stored configuration is null or empty.
        /// An empty configuration falls back to the elements two levels below _configXelement.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh container, so only color rules from this configuration are kept.
            colorsColumnXEle = new XElement("Columns");
            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (XElement xele in configDataXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {


                        // Element returns the first StandardColumns child, which is also what
                        // printing later receives.
                        var configColumnsListXELe = configDataXele.Element("StandardColumns");
                        configColumnsListXEle = configColumnsListXELe;

                        if (configColumnsListXELe != null && configColumnsListXELe.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListXELe.Elements().ToList()));

                            foreach (XElement X in configColumnsListXELe.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are kept
                                // for grid styling.
                                if ((X.Element("ColumnColor") != null || X.Element("RowColor") != null) && X.HasElements)
                                {
                                    colorsColumnXEle.Add(X); // This is for grid color conditions
                                }
                            }                       
                            
                        }
                        else
                        {
                            // StandardColumns is present but has no children, so the columns come
                            // from the grandchildren of _configXelement instead.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (_configXelement.Elements().Elements()).ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXEle = configDataXele.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            // Stays null when the formula element is missing or empty; the view,
                            // pivot, chart and output paths all pass this null along.
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement innerEle in xele.Elements())
                        {
                            if (innerEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Grouping later runs only when the values list is non-empty; keys
                                // on their own do not trigger it.
                                keysList = gbh.GetKeysList(innerEle);
                            }
                            else if (innerEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(innerEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor; View filters only when
                        // this list has entries.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, _configXelement.Elements().Elements().ToList()));

            }
        }

        #endregion Common Methods

        #region Button Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are reapplied on every View click, before the new rows are bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();

        }              

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their columns from _configXelement, not from the stored
            // StandardColumns element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,_configXelement.Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, _configXelement, FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, _configXelement.Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, _configXelement, FormulaEle, new BaseListingReportData());
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings before the stored procedure is
            // called.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterXele = _viewModel.GetReportFilterXElement(_transMenuItemId,_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // A new BaseListingReportData instance is passed along with the request, and each
                // returned item is cast back to that type.
                List<BaseListingReportData> dataList = dch.GetReportDataList(_spName, filterXele, _transType, new BaseListingReportData()).Cast<BaseListingReportData>().ToList();

                if (dataList != null && dataList.Count > 0)
                {
                    if (TalleTor.Constants.LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the side-effecting Select to run. For example, Amount 100
                        // with ExchangeRate 3.5 sets AmountInCC to 350. It runs before filtering
                        // and grouping, so those steps see the converted amounts.
                        dataList.Select(x => { x.AmountInCC = x.Amount * x.ExchangeRate; return x; }).ToList();
                    }
                    // Conditions run before grouping, so only rows that pass them are aggregated.
                    if (conditionsList.Count > 0)
                    {
                        //Filtering the given list by using conditions collection                     
                        dataList = gbh.GetConditionsDataList(dataList, conditionsList).Cast<BaseListingReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        //grouping the given list by using keys and values               
                        dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new BaseListingReportData()).Cast<BaseListingReportData>().ToList();
                    }
                    // Formulas are computed after grouping, so each grouped row gets its own
                    // formula values.
                    if (FormulaEle != null)
                    {
                        dataList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = dataList;

                    // Clearing the source first makes the grid drop the old rows before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                  
                    dynamicReport.dgReport.ItemsSource = classList;
                    //Calculating the Summary
                    _viewModel.SummaryData(classList, _configXelement, FormulaEle);

                    // Filtering and grouping can empty a list that was non-empty before; the grid
                    // is then cleared, after the summary has already been computed over no rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The stored procedure returned no rows, so the grid and summary are reset.
                    ClearReportData();
                }

            }
            else
            {
                // The message is chosen from the pickers: neither date gives the combined message,
                // a From date alone asks for To, and anything else asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");

                }

            }
        }

        private void ClearReportData()
        {
            // A new view model discards the old summary values; rebinding the options panel shows
            // the empty summary.
            _viewModel = new BaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion Button Events

        #region IReport Implementation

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
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.User.ToString());
            // The same type is passed for all three arguments, each as a new instance.
            printDesignHelper.PrintDesignProcess(new BaseListingReportData(), new BaseListingReportData(), new BaseListingReportData(), PrintMode.User.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null here when the stored configuration had no
            // StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this,  dynamicReport, _configXelement, FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email read the summary from _summaryDataSource, while the print paths
            // read _summaryData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, _configXelement, FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, _configXelement, FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, _configXelement);
            // Returns true whatever the layout helper does.
            return true;
        }
        

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date before the data is cleared, so a later
            // View click has a valid range.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, _configXelement, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion IReport Implementation
    }
}
