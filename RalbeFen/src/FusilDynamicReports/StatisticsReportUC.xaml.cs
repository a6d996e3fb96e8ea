/*
 * Shows two count lists side by side, one per menu and one per account, for a date range picked in
 * the options panel. The constructor loads the column layout from saved configuration or a
 * built-in default, then binds both grids to one shared row list. That list starts with the
 * options object as a single placeholder row. View queries the database twice with the same filter
 * XML and merges the two parsed results row by row by position. Column filters are stored per
 * column and always reapplied to the full row list, and print, export and email use the rows last
 * held in classList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using TalleTor.DataModel;
using GarlaRex;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Rules;
using System.Data;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using RalbeFen.Helpers;
using System.Xml.Linq;
using System.Reflection;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for StatisticsReportUC.xaml
    /// </summary>
    public partial class StatisticsReportUC : UserControl, IReport
    {
        #region Private Variable Declaration
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the From/To dates bound to the options panel and doubles as the lone placeholder
        /// row whenever the report is empty or cleared.
        /// </summary>
        StatisticsReportData _summaryData;
        /// <summary>
        /// The full, unfiltered row list shared by the report grid and the footer grid; filtering
        /// copies from it and never changes it.
        /// </summary>
        List<StatisticsReportData> _reportDataSource;
        /// <summary>
        /// Maps a filter column name such as "dgMenus" to its lowercased filter text; a column with
        /// no entry is not filtered.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows last produced by View or by filtering; printing, export and email read this
        /// rather than what the grid currently shows.
        /// </summary>
        List<StatisticsReportData> classList;
        #endregion

        #region Public Variable Declaration
        public int ReportID { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The order of these steps matters: ch and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, because it builds the grid columns from them. The grids are
        /// bound only after the columns have been added.
        /// </summary>
        public StatisticsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new StatisticsReportData();
            _reportDataSource = new List<StatisticsReportData>();
            // The list starts with the options object as its one row, so the grids show a single
            // blank row until View replaces it.
            _reportDataSource.Add(_summaryData);
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            classList = new List<StatisticsReportData>();
            spOptions.DataContext = _summaryData;
            filterDict = new Dictionary<string, string>();
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = _reportDataSource;
            dynamicReport.dgFooter.ItemsSource = _reportDataSource;
            dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            dynamicReport.dgReport.IsReadOnly = false;
            TypeofVouchers.Margin = new Thickness(130, 0, 40, 0);
            TypeofAccounts.Margin = new Thickness(130, 0, 40, 0);
        }

        /// <summary>
        /// This constructor skips InitializeComponent and leaves every field null, so none of the
        /// other members can run on an instance built this way.
        /// </summary>
        public StatisticsReportUC()
        {
        }
        #endregion

        #region REPORT GRID KEY UP EVENT
        /// <summary>
        /// Runs a search only when the grid has set its static enterKeyChecked flag, which is
        /// shared with DynamicReportDataGrid. The flag is reset before focus goes back to the
        /// filter text box, so the next Enter press does not search again unless the flag is set
        /// anew.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch();
                    DynamicReportDataGrid.enterKeyChecked = false;

                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        #endregion

        #region Customize Numberic in Datagrid
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region FILTER FUNCTIONALITIES
        /// <summary>
        /// Takes the column name and text from the grid's static filter fields. The text is
        /// lowercased before it is stored, and an empty text removes that column's filter instead
        /// of storing an empty one. Every active filter is then reapplied from scratch to the full
        /// list.
        /// </summary>
        private void DoSearch()
        {
            string dgName = DynamicReportDataGrid.textBoxName;
            string fValue = DynamicReportDataGrid.textBoxtest.ToLower();

            if (!string.IsNullOrEmpty(fValue))
            {
                if (filterDict.ContainsKey(dgName))
                {
                    filterDict[dgName] = fValue;

                }
                else
                {

                    filterDict.Add(dgName, fValue);
                }
            }

            else
            {
                filterDict.Remove(dgName);
            }

            classList = GetFilterList();
            dynamicReport.dgReport.ItemsSource = classList;

            // The row count shown is the filtered count, not the size of the full list.
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);

            // With no match, the grid gets a separate one-row blank list, but classList stays
            // empty, so printing is refused until the filters change.
            if (classList.Count == 0)
                ClearandAddNewRowForReportDataGrid();

        }

        #endregion

        #region Apply Report Configuration

        /// <summary>
        /// Helper objects and configuration state created in the constructor or filled in by
        /// ApplyingConfiguration.
        /// </summary>
        ConfigurationHelper ch;
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, later passed to print to work out which columns are
        /// visible; it stays null unless the configuration contains that element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;

        #endregion

        #region Apply Menu Configuration

        /// <summary>
        /// Walks the top-level children of the stored configuration, and the element name picks the
        /// branch. StandardColumns adds the grid columns, FormulaColumn keeps the formula element,
        /// GroupByData fills the key and value lists, and Conditions fills the condition list. Grid
        /// columns are added only from the StandardColumns branch or from the fallback taken when
        /// no configuration exists.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXele != null && configXele.HasElements)  //Configuration Screen Implementation
            {
                foreach (var columnItem in configXele.Elements())
                {
                    if (columnItem.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnElements = configXele.Element("StandardColumns");
                        configColumnsListXEle = columnElements;
                        if (columnElements != null && columnElements.HasElements)
                        {
                            // A StandardColumns element with children uses those saved columns;
                            // the built-in layout is used only when it is present but empty.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnElements.Elements().ToList()));
                        }
                        else
                        {
                            // Elements().Elements() steps from the built-in root through
                            // StandardColumns down to its four Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (columnItem.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement columnElements = configXele.Element("FormulaColumn");
                        if (columnElements != null && columnElements.HasElements)
                        {
                            FormulaEle = columnElements;
                        }
                    }
                    else if (columnItem.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var groupItem in columnItem.Elements())
                        {
                            if (groupItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Any list not named in the configuration keeps the empty list
                                // made in the constructor.
                                keysList = gbh.GetKeysList(groupItem);
                            }
                            else if (groupItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupItem);
                            }

                        }

                    }

                    else if (columnItem.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(columnItem);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

            }
        }
        #endregion

        #region Get Report Configuration List

        /// <summary>
        /// Parses the built-in layout again on every call, so callers get a fresh tree they can
        /// change. The layout has four columns bound to Menus, MenusCount, Accounts and
        /// AccountsCount, and both count columns carry the name "Count".
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var str = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Menus' ColumnName='Menus' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' /><Column RNo='1' Binding='MenusCount' ColumnName='Count' Caption='' DataType='Int' Width='70' IsHidden='0' Total='0' /><Column RNo='2' Binding='Accounts' ColumnName='Accounts' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' /><Column RNo='3' Binding='AccountsCount' ColumnName='Count' Caption='' DataType='Int' Width='70' IsHidden='0' Total='0' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(str);
        }

        #endregion

        #region Report Data

        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Builds a document of the form ReportData, then Options with FromDate and ToDate,
            // followed by one Module element for each module name in the login session. A null or
            // empty module list yields just the Options element.
            XElement element = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate)));
            if (LoginUserSession._AppConfigModulesList != null && LoginUserSession._AppConfigModulesList.Count() > 0)
            {
                foreach (string item in LoginUserSession._AppConfigModulesList)
                {
                    element.Add(new XElement("Module", new XAttribute("ModuleName", item)));
                }
            }
            return element;
        }

        #endregion

        #region View Button Click
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClickProcess();
        }
        /// <summary>
        /// Replaced with new lists on every View, so results from an earlier View are not carried
        /// over.
        /// </summary>
        List<StatisticsReportData> menusList = new List<StatisticsReportData>();
        List<StatisticsReportData> accountsList = new List<StatisticsReportData>();
        /// <summary>
        /// Each child element must carry Menus and Count attributes: a missing attribute throws on
        /// .Value, and a non-numeric Count throws a FormatException from Convert.ToInt32.
        /// </summary>
        public List<StatisticsReportData> GetMenusList(XElement dataXEle)
        {
            var listItems = (from x in dataXEle.Elements()
                             select new StatisticsReportData
                             {
                            Menus = x.Attribute("Menus").Value,
                            MenusCount = Convert.ToInt32(x.Attribute("Count").Value)
                             }).ToList();
            return listItems;
        }

        /// <summary>
        /// Same shape as GetMenusList, except the account name comes from the "Masters" attribute.
        /// </summary>
        public List<StatisticsReportData> GetAccountsList(XElement dataXEle)
        {
            var listItems = (from x in dataXEle.Elements()
                             select new StatisticsReportData
                             {
                                 Accounts = x.Attribute("Masters").Value,
                                 AccountsCount = Convert.ToInt32(x.Attribute("Count").Value)
                             }).ToList();
            return listItems;
        }


        /// <summary>
        /// Both dates must be set, or the row list is left empty and the grid is not rebound. In
        /// that case classList ends empty and the row count shows 0.
        /// </summary>
        private void ViewButtonClickProcess()
        {
            // Clearing also removes the placeholder options row, so the options object stops being
            // a grid row once View runs.
            _reportDataSource.Clear();
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXele = GetReportFilterXElement(_fmData.MenuItemId, _summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd);
                string masterString = string.Empty;
                string transString = string.Empty;
                // Both queries run the same stored procedure with the same filter XML; only the
                // trans type argument differs. The master-wise result feeds the menus column and
                // the transaction-wise result feeds the accounts column.
                masterString = dch.GetResultFromDataBase(SPName.SP_GetReportDataWithFilter.ToString(), reportFilterXele, TransType.MasterWiseCount.ToString());
                transString = dch.GetResultFromDataBase(SPName.SP_GetReportDataWithFilter.ToString(), reportFilterXele, TransType.TransactionWiseCount.ToString());

                // An empty result leaves the list empty for this View.
                menusList = new List<StatisticsReportData>();
                accountsList = new List<StatisticsReportData>();
                if (!string.IsNullOrEmpty(masterString))
                {
                    XElement ele = XElement.Parse(masterString);
                    menusList = GetMenusList(ele);
                }
                if (!string.IsNullOrEmpty(transString))
                {
                    XElement ele = XElement.Parse(transString);
                    accountsList = GetAccountsList(ele);
                }


                // The longer list supplies the row objects and the shorter one is copied onto them
                // by index, which keeps every index in range. For example, 3 menus and 2 accounts
                // give 3 rows where rows 0 and 1 get account data and row 2 has none. Equal
                // lengths take the menus branch.
                if(menusList.Count >= accountsList.Count)
                {
                    foreach (var item in menusList)
                    {
                        _reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (var item in accountsList)
                    {
                        _reportDataSource[i].Accounts = item.Accounts;
                        _reportDataSource[i].AccountsCount = item.AccountsCount;
                        i++;
                    }
                }
                else
                {
                    foreach (var item in accountsList)
                    {
                        _reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (var item in menusList)
                    {
                        _reportDataSource[i].Menus = item.Menus;
                        _reportDataSource[i].MenusCount = item.MenusCount;
                        i++;
                    }
                }

                // Resetting ItemsSource to null first makes the grid reload, because the same list
                // instance is assigned again.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = _reportDataSource;
            }
            // A copy, so later filtering or clearing of _reportDataSource does not change what
            // printing uses.
            classList = _reportDataSource.ToList();
            ch.TotalRowCountUpdation(dynamicReport, _reportDataSource.Count);
        }

        #endregion

        #region ChildTransactionGridSummary
        /// <summary>
        /// Reflection sets each property whose type name is exactly "Decimal" to that property's
        /// sum over the list. Rows holding 10 and 5 give 15, and a nullable decimal property has
        /// the type name Nullable`1, so it is skipped. The helper then applies the formula element
        /// to the same summary object.
        /// </summary>
        public void SummaryData(List<StatisticsReportData> list, XElement formulaXEle)
        {

            PropertyInfo[] infos = _summaryData.GetType().GetProperties();
            foreach (PropertyInfo info in infos)
            {
                string type = info.PropertyType.Name.ToString();
                if (type.Equals("Decimal"))
                {
                    _summaryData.GetType().GetProperty(info.Name).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(info.Name).GetValue(x, null))), null);
                }
            }
            ListHelper listHelper = new ListHelper();
            listHelper.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        #endregion

        #region Reset Filter

        private List<StatisticsReportData> GetFilterList()
        {
            // Starts each time from a copy of the full list, and each active filter narrows the
            // previous result in dictionary order. With no filters the copy is returned unchanged.
            var datas = _reportDataSource.ToList();
            ReportFilterHelper fh = new ReportFilterHelper();

            string dgName = string.Empty;

            if (filterDict.Keys.Count > 0)
            {
                var res = filterDict.Keys;
                foreach (var item in res)
                {

                    string gridName = item.ToString();
                    switch (gridName)
                    {
                        case "dgMenus":
                            // FindName must return a ReportDataGridTextColumnNew under this name;
                            // otherwise the cast gives null and reading ButtonContent throws.
                            // Remove(0, 2) drops the "dg" prefix, so "dgMenus" filters the Menus
                            // property.
                            dgName = (dynamicReport.dgReport.FindName(gridName) as ReportDataGridTextColumnNew).ButtonContent;
                            datas = fh.GetStringFilterList(dgName, datas, gridName.Remove(0, 2), filterDict[gridName]).Cast<StatisticsReportData>().ToList();
                            break;
                        case "dgMenusCount":
                            dgName = (dynamicReport.dgReport.FindName(gridName) as ReportDataGridTextColumnNew).ButtonContent;
                            datas = fh.GetStringFilterList(dgName, datas, gridName.Remove(0, 2), filterDict[gridName]).Cast<StatisticsReportData>().ToList();
                            break;
                        case "dgAccounts":
                            dgName = (dynamicReport.dgReport.FindName(gridName) as ReportDataGridTextColumnNew).ButtonContent;
                            datas = fh.GetStringFilterList(dgName, datas, gridName.Remove(0, 2), filterDict[gridName]).Cast<StatisticsReportData>().ToList();
                            break;
                        case "dgAccountsCount":
                            dgName = (dynamicReport.dgReport.FindName(gridName) as ReportDataGridTextColumnNew).ButtonContent;
                            datas = fh.GetStringFilterList(dgName, datas, gridName.Remove(0, 2), filterDict[gridName]).Cast<StatisticsReportData>().ToList();
                            break;
                    }

                }


            }
            return datas;
        }

        #endregion


        #region FILTER RESET FUNCTIONALITIES
        /// <summary>
        /// Replacing the dictionary drops every filter, so GetFilterList returns a copy of the
        /// whole list. The grids are then rebound to the full list itself, or the report is cleared
        /// when there are no rows.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();

            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = _reportDataSource;
                dynamicReport.dgFooter.ItemsSource = _reportDataSource;
                ch.TotalRowCountUpdation(dynamicReport, _reportDataSource.Count);
            }
            else
            {
                ClearReportData();
            }



        }
        #endregion

        #region FILTER CLEAR FUNCTIONALITIES
        private void btnClearData_Click(object sender, RoutedEventArgs e)
        {
            ClearReportData();

        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Binds a separate one-item list, leaving _reportDataSource and classList untouched.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<StatisticsReportData> dynamicList = new List<StatisticsReportData>();
            dynamicList.Add(new StatisticsReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = dynamicList;
        }

        #endregion

        #region Report Options
        /// <summary>
        /// Returns a fixed value and reads no state.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        #endregion

        #region View Report

        public bool ViewReport()
        {
            return true;
        }

        #endregion

        #region Print Design
        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.List.ToString());
            // Three fresh, empty data objects are passed as the sample header, body and footer for
            // the list-mode design.
            ph.PrintDesignProcess(new StatisticsReportData(), new StatisticsReportData(), new StatisticsReportData(), PrintMode.List.ToString());
        }

        #endregion

        #region Print Report
        public bool PrintReport()
        {
            return PrintMechanism();
        }

        #region Print Document
        bool PrintMechanism()
        {
            bool isPrinted = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            // Only the rows held in classList are printed, and View, DoSearch and the filter clear
            // are what set it. Printing with no rows shows an error message and returns false.
            if (classList != null && classList.Count > 0)
            {
                // Visible columns are worked out from the saved StandardColumns element, which may
                // be null, alongside the built-in layout. The summary object is passed as both the
                // header and the footer data.
                List<ReportColumnsData> vColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isPrinted = ph.PrintProcessForReports(_summaryData, classList, _summaryData, true, vColumns);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return isPrinted;
        }

        #endregion

        #endregion

        #region Export Report
        public string ExportReport()
        {
            // Passes both the current rows and the full list, and returns whatever file name the
            // helper reports.
            string fileName = ch.ExportReportWithSummaryForListingReport(dynamicReport.dgReport, classList, _reportDataSource, _fmData.MenuItemName);

            return fileName;
        }
        #endregion

        #region Email Report
        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as export, plus the menu item id; the result is whatever the
            // helper returns.
            bool isMailSend = ch.ExportedFileSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _reportDataSource, _fmData.MenuItemName);

            return isMailSend;
        }
        #endregion

        #region SaveConifg
        /// <summary>
        /// Returns true whatever the helper does, so callers cannot tell from the result whether
        /// saving worked.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans item = new ConfigHelperForTrans();
            item.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        #region RefreshReport
        public void RefreshReport()
        {
        }

        #endregion

        #region Clear Report

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// A new options object replaces the old one, so the dates typed in are discarded and
        /// spOptions must be rebound to it. It becomes the single placeholder row again, and the
        /// count shown afterwards is 1.
        /// </summary>
        private void ClearReportData()
        {
            _summaryData = new StatisticsReportData();
            _reportDataSource.Clear();
            _reportDataSource.Add(_summaryData);
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _reportDataSource;
            dynamicReport.dgFooter.ItemsSource = _reportDataSource;
            classList.Clear();
            ch.TotalRowCountUpdation(dynamicReport, _reportDataSource.Count);
        }

        /// <summary>
        /// Writes the size of the full list straight to the label, so the placeholder row counts as
        /// one.
        /// </summary>
        private void TotalRowCountUpdation()
        {
            dynamicReport.lblTotalRowsCount.Content = _reportDataSource.Count;
        }
        #endregion


        #region AdvPrint Report

        /// <summary>
        /// Returns true without printing anything.
        /// </summary>
        public bool AdvPrintReport()
        {
            return true;
        }

        #endregion
    }
}
