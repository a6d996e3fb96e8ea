/*
 * Shows currency exchange rates over a date range in a configurable report grid, with per-column
 * filtering, a summary footer, and print, export and email actions. The constructor binds the
 * options panel and grid to the view model's summary data, builds the columns from stored
 * configuration or a built-in default layout, and hooks row numbering and Enter-key filtering.
 * Clicking View checks both dates, runs a stored procedure, and turns the XML it returns into the
 * view model's full row list. GetFilterList narrows that list by every entry in filterDict, and
 * the view model then recomputes the summary from the result. The filtered rows are kept in
 * classList, which printing, exporting and emailing read.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AssignExchangeRatesReportUC.xaml
    /// </summary>
    public partial class AssignExchangeRatesReportUC : UserControl
    {
        AssignExchangeRatesViewModel _viewModel;
        FusilMenuItemData _fmData;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Maps a grid filter box name such as "dgCurrency" to its lower-cased filter text, with
        /// one entry per column. An entry is removed when its box is emptied.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid after filtering. When nothing matches, it holds one
        /// blank placeholder row, so later Count checks in print and export see 1.
        /// </summary>
        List<AssignExchangeRatesReportData> classList;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element and stays null
        /// otherwise. It is passed to every view model call that builds rows or summaries.
        /// </summary>
        XElement FormulaXEle;
        XElement configColumnsListXEle;
        /// <summary>
        /// Last XML result parsed from the database by the View action.
        /// </summary>
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loads no XAML and leaves every field null; only the overload taking menu item data makes
        /// the control usable.
        /// </summary>
        public AssignExchangeRatesReportUC()
        {
        }

        /// <summary>
        /// Order matters: InitializeComponent must run before spOptions and dynamicReport are
        /// touched, and _fmData and ch must be set before ApplyingConfiguration reads them. The
        /// grid events are attached after the columns exist.
        /// </summary>
        public AssignExchangeRatesReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new AssignExchangeRatesViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            tvh = new TrailVersionHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<AssignExchangeRatesReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            ApplyingConfiguration();
            dynamicReport.dgReport.LoadingRow += dgReport_LoadingRow;
            dynamicReport.dgReport.PreviewKeyUp += dgReport_PreviewKeyUp;
        }

        /// <summary>
        /// Enter triggers a search only when the grid's static enterKeyChecked flag is set.
        /// Resetting the flag afterwards stops a repeated Enter from searching again until the grid
        /// sets it once more.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch();
                    DynamicReportDataGrid.enterKeyChecked = false;
                }

            }
        }

        /// <summary>
        /// Takes the active column name and typed text from static members of
        /// DynamicReportDataGrid. For example, typing "USD" in the Currency box stores "usd" under
        /// "dgCurrency", and clearing the box removes that key. The rows are then rebuilt from the
        /// full source, not from the previous result.
        /// </summary>
        private void DoSearch()
        {
            string colName = DynamicReportDataGrid.textBoxName;
            string filterDictValue = DynamicReportDataGrid.textBoxtest.ToLower();
            if (!string.IsNullOrEmpty(filterDictValue))
            {
                if (filterDict.ContainsKey(colName))
                {
                    filterDict[colName] = filterDictValue;
                }
                else
                {
                    filterDict.Add(colName, filterDictValue);
                }
            }
            else
            {
                filterDict.Remove(colName);
            }
            if (_viewModel != null)
            {
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = classList;
                // The summary is computed before the placeholder row is added, so the blank row
                // never counts toward the footer totals.
                _viewModel.SummaryData(classList, FormulaXEle);
                if (classList.Count == 0)
                {
                    classList.Add(new AssignExchangeRatesReportData());
                    // The grid is reset to null before reassigning because the same List instance
                    // was changed in place, and a plain List raises no change notifications.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
            }
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks each child of the stored configuration. A StandardColumns child with content
        /// passes the whole configuration to AddDataGridColumns, while an empty one uses the
        /// default layout. A FormulaColumn child with content is kept in FormulaXEle. Any other
        /// child name also adds the default layout, so a configuration with several children can
        /// add columns more than once. When no configuration exists, the default layout is used.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement _configList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (_configList != null && _configList.HasElements)
            {
                foreach (XElement xe in _configList.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the same as xe
                        // unless the name appears more than once.
                        XElement standardList = _configList.Element("StandardColumns");
                        configColumnsListXEle = standardList;
                        if (standardList != null && standardList.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(_configList);
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaList = _configList.Element("FormulaColumn");
                        if (formulaList != null && formulaList.HasElements)
                        {
                            FormulaXEle = formulaList;
                        }
                    }
                    else
                    {
                        dynamicReport.AddDataGridColumns(GetColumnXElementList());
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }
        public XElement GetColumnXElementList()
        {
            // The default layout has five columns; RNo sets their order, and Binding names the row
            // property each one shows. These binding names are also what GetFilterList gets back
            // after stripping the "dg" prefix from a filter key.
            string xEle = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' /><Column RNo='1' Binding='EffectiveFrom' ColumnName='Effective From' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='2' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /> <Column RNo='3' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' />  <Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xEle);
        }
        /// <summary>
        /// Starts from the view model's full unfiltered list and applies each stored filter in turn
        /// to the previous result, so the filters combine. When filterDict is empty, the source
        /// list instance itself is returned.
        /// </summary>
        private List<AssignExchangeRatesReportData> GetFilterList()
        {
            List<AssignExchangeRatesReportData> _trialBalanceData = _viewModel._reportDataSource;
            ReportFilterHelper rptFilter = new ReportFilterHelper();
            string colName = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (object key in filterDict.Keys)
                {
                    // The key has the form "dg" plus a binding name. Remove(0, 2) strips the
                    // prefix to give the property name the filter helper works on, so "dgCurrency"
                    // becomes "Currency".
                    string _key = key.ToString();
                    switch (_key)
                    {
                        // Effective From is filtered as a date. Voucher No, Currency, Exchange
                        // Rate and Exchange Rate Type below are filtered as strings.
                        case "dgEffectiveFrom":
                            // The column is looked up by its key name in the grid's name scope,
                            // and its button caption is passed to the helper as the display name.
                            colName = (dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew).ButtonContent;
                            _trialBalanceData = (rptFilter.GetDateFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            break;
                        case "dgVoucherNo":
                            colName = (dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew).ButtonContent;
                            _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            break;
                        case "dgCurrency":
                            colName = (dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew).ButtonContent;
                            _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            break;
                        case "dgExchangeRate":
                            colName = (dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew).ButtonContent;
                            _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            break;
                        case "dgExchangeRateType":
                            colName = (dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew).ButtonContent;
                            _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            break;
                        // Formula columns choose the filter kind from ColumnType: "Text" uses
                        // string matching, and any other type uses numeric matching. Formula1
                        // through Formula5 below all follow this pattern.
                        case "dgFormula1":
                            ReportDataGridTextColumnNew dgFormula1 = dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew;
                            colName = dgFormula1.ButtonContent;
                            if (dgFormula1.ColumnType == "Text")
                            {
                                _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            else
                            {
                                _trialBalanceData = (rptFilter.GetNumericFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            break;
                        case "dgFormula2":
                            ReportDataGridTextColumnNew dgFormula2 = dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew;
                            colName = dgFormula2.ButtonContent;
                            if (dgFormula2.ColumnType == "Text")
                            {
                                _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            else
                            {
                                _trialBalanceData = (rptFilter.GetNumericFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            break;
                        case "dgFormula3":
                            ReportDataGridTextColumnNew dgFormula3 = dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew;
                            colName = dgFormula3.ButtonContent;
                            if (dgFormula3.ColumnType == "Text")
                            {
                                _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            else
                            {
                                _trialBalanceData = (rptFilter.GetNumericFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            break;
                        case "dgFormula4":
                            ReportDataGridTextColumnNew dgFormula4 = dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew;
                            colName = dgFormula4.ButtonContent;
                            if (dgFormula4.ColumnType == "Text")
                            {
                                _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            else
                            {
                                _trialBalanceData = (rptFilter.GetNumericFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            break;
                        case "dgFormula5":
                            ReportDataGridTextColumnNew dgFormula5 = dynamicReport.dgReport.FindName(_key) as ReportDataGridTextColumnNew;
                            colName = dgFormula5.ButtonContent;
                            if (dgFormula5.ColumnType == "Text")
                            {
                                _trialBalanceData = (rptFilter.GetStringFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            else
                            {
                                _trialBalanceData = (rptFilter.GetNumericFilterList(colName, _trialBalanceData, _key.Remove(0, 2), filterDict[_key]).ToList().Cast<AssignExchangeRatesReportData>().ToList());
                            }
                            break;
                        // Keys that match no known column are ignored and leave the list
                        // unchanged.
                        default:
                            break;
                    }
                }
            }
            return _trialBalanceData;
        }

        /// <summary>
        /// Rebinds the options panel, grid and footer to the view model's summary collections. The
        /// grid goes through null so that it reloads even when given the same instance again.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
        }
        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Only the View option is offered, returned as its integer value.
        /// </summary>
        public int ReportOptions()
        {
            return (int)Fusil_ReportOptions.View;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for this menu item in continuous mode, passing three blank row
        /// instances to the design helper.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Continuous.ToString());
            pDesignHelper.PrintDesignProcess(new AssignExchangeRatesReportData(),
                 new AssignExchangeRatesReportData(),
                new AssignExchangeRatesReportData(), PrintMode.Continuous.ToString());
        }
        #region print settings

        public bool PrintReport()
        {

            return PrintMechanism();
        }

        /// <summary>
        /// Prints the current rows with the summary data passed on both sides of them. With no
        /// rows, it shows a message and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isPrinted = false;
            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);

            if (classList != null && classList.Count > 0)
            {
                isPrinted = ph.PrintProcess(_viewModel._summaryData, classList, _viewModel._summaryData, true);
            }
            else
            {
                msh.MessageBox(MessageType.CustomInfo, "Please Select Body.");
            }
            return isPrinted;
        }
        #endregion
        #region desktop Help

        /// <summary>
        /// Exports the grid and current rows under the menu item name and returns the helper's
        /// result. With no rows, it shows a message and returns an empty string.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.NewExportReport(dynamicReport.dgReport, classList, classList.Count, _fmData.MenuItemName);
            }
            else
            {
                msh.MessageBox(MessageType.CustomInfo, "No Data Found to Export.");
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true without sending or showing anything when there are no rows.
        /// </summary>
        public bool EmailReport(XElement xele)
        {

            if (classList != null && classList.Count > 0)
            {
                return ch.ExportedEmailFile(_fmData.MenuItemId, dynamicReport.dgReport, classList, classList.Count, _fmData.MenuItemName);
            }
            else
                return true;
        }

        /// <summary>
        /// Stores the grid's layout for this menu item, passing the built-in default columns, and
        /// always reports success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        #endregion

        /// <summary>
        /// Both date pickers are set to the current date and time before rebinding; filterDict and
        /// classList keep their contents.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Uses the view model's formatted From and To dates, which must both be non-empty. It
        /// builds a filter element with the exchange-rate menu id and calls the
        /// UID_Rpt_CurrencyExchangeRates procedure. An empty result clears the report.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement _resultXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.CurrencyExchangeRates), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string resultEle = string.Empty;
                resultEle = dch.GetResultFromDataBase(SPName.UID_Rpt_CurrencyExchangeRates.ToString(), _resultXele, TransType.Report.ToString());
                if (!string.IsNullOrEmpty(resultEle))
                {
                    XElement resutlXEle = XElement.Parse(resultEle);
                    editTransactionXElement = resutlXEle;
                    // Besides keeping the result locally, it is published to the session-wide
                    // LoginUserSession.reportXElement, where other code can read it.
                    LoginUserSession.reportXElement = resutlXEle;
                    List<AssignExchangeRatesReportData> _result = _viewModel.GetReportDataList(resutlXEle, FormulaXEle);
                    _viewModel._reportDataSource = _result;
                    // Filters already in filterDict are reapplied to the fresh data, so a new View
                    // keeps the user's column filters.
                    classList = GetFilterList();
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    _viewModel.SummaryData(classList, FormulaXEle);
                    // The footer is rebound after SummaryData so that it shows the newly computed
                    // totals.
                    dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
                    if (classList.Count == 0)
                    {
                        classList.Add(new AssignExchangeRatesReportData());
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers, not from the formatted strings
                // checked above. With neither picker set, both dates are requested; if From is
                // set, To is requested; otherwise From is requested.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.CustomInfo, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.CustomInfo, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.CustomInfo, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Builds the same report from the local CurrencyExchangeRates.xml store instead of the
        /// database. It selects the records whose MenuItemId attribute equals the exchange-rate
        /// menu id, keeps those whose effective-from falls in the view model's date range, then
        /// filters and summarizes them as the View action does.
        /// </summary>
        private void FileSystemViewButtonClickEventNew()
        {
            List<XElement> resultXEle = tvh.GetXElementListDataByGivenTableNameandAttribute("CurrencyExchangeRates.xml", "MenuItemId", Convert.ToInt32(MenuItemId.CurrencyExchangeRates).ToString());
            List<XElement> resultXEle1 = tvh.GetXElementListWithEffectiveFromValidation(resultXEle, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
            if (resultXEle1 != null && resultXEle1.Count > 0)
            {
                _viewModel._reportDataSource = _viewModel.GetTrailVersionExchangeRatesReportDataListNew(resultXEle1, FormulaXEle);
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, FormulaXEle);
                if (classList.Count == 0)
                {
                    classList.Add(new AssignExchangeRatesReportData());
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
            }
            else
            {
                ClearReportData();
            }
        }

        /// <summary>
        /// Clears every grid filter box and replaces the dictionary, so GetFilterList returns the
        /// full source. Unlike the other paths, an empty result here rebinds to the summary
        /// collections instead of adding a placeholder row.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();
            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, FormulaXEle);
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            }
            else
            {
                ClearReportData();
            }
        }
    }
}
