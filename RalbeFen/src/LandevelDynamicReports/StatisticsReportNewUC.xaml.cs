/*
 * Builds a WPF report control that shows two lists side by side in one grid for a date range: menu
 * names with counts, and account names with counts. The constructor reads the saved report
 * configuration to set up grid columns, colour columns, the formula column, group-by data and
 * conditions. When no configuration is stored, it uses a built-in four-column layout. On View, one
 * filter XML holding the dates and the session's module names is sent twice to the database
 * helper, once per transaction type. The two results are parsed and merged row by row into the
 * list bound to the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan.Tools;
using ZendaVan;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for StatisticsReportNewUC.xaml
    /// </summary>
    public partial class StatisticsReportNewUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu id, the report name and the
        /// key used to look up configuration.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// The one options object bound to spOptions. Its FromDateAsyyyyMMdd and ToDateAsyyyyMMdd
        /// drive the database query, and it is also the only element of _summaryDataSource.
        /// </summary>
        StatisticsReportData _summaryData;
        /// <summary>
        /// The rows shown in the grid. They are cleared and rebuilt on every View, and classList
        /// points at this same list after a View.
        /// </summary>
        List<StatisticsReportData> _reportDataSource = null;
        private List<StatisticsReportData> _summaryDataSource = null;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Parsed database results, replaced with new lists on each View.
        /// </summary>
        List<StatisticsReportData> menusList = new List<StatisticsReportData>();
        List<StatisticsReportData> accountsList = new List<StatisticsReportData>();
        List<StatisticsReportData> classList = new List<StatisticsReportData>();
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; otherwise it
        /// stays null and is passed as null to print, export, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// ApplyingConfiguration replaces this with a new "Columns" element before the constructor
        /// stores it in Tag, so Tag holds the replacement.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The StandardColumns element from the saved configuration. It stays null when none is
        /// stored and is passed to printing.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Field order matters: userRequiredColumnsList and the group-by lists must exist before
        /// ApplyingConfiguration runs, because column setup merges with the user-required columns.
        /// </summary>
        public StatisticsReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new StatisticsReportData();
            _reportDataSource = new List<StatisticsReportData>();
            _summaryDataSource = new List<StatisticsReportData>();
            _summaryDataSource.Add(_summaryData);
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            classList = new List<StatisticsReportData>();
            spOptions.DataContext = _summaryData;
            filterDict = new Dictionary<string, string>();
            // Adds the grid columns and rebuilds colorsColumnXEle, which is why Tag is assigned
            // only after this call.
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            Loaded += StatisticsReportNewUC_Loaded;
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle;
            TypeofVouchers.Margin = new Thickness(130, 0, 40, 0);
            TypeofAccounts.Margin = new Thickness(130, 0, 40, 0);
        }

        private void StatisticsReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }


        public StatisticsReportNewUC()
        {
        }

        /// <summary>
        /// Walks the top-level children of the stored configuration by element name.
        /// StandardColumns sets the grid columns and gathers colour columns, FormulaColumn sets
        /// FormulaEle, GroupByData fills keysList and valuesList, and Conditions fills
        /// conditionsList. Unknown names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement columnsListXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (columnsListXEle != null && columnsListXEle.HasElements)
            {

                foreach (var ele in columnsListXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdColListXEle = columnsListXEle.Element("StandardColumns");
                        configColumnsListXEle = stdColListXEle;
                        if (stdColListXEle != null && stdColListXEle.HasElements)
                        {
                            // The stored columns are merged with the user-required columns before
                            // they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColListXEle.Elements().ToList()));

                            foreach (XElement xEle in stdColListXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are collected into
                                // colorsColumnXEle, which the control exposes through Tag.
                                if (xEle.Element("ColumnColor") != null && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the built-in layout is
                            // used. Elements().Elements() steps from the ReportConfigurationData
                            // root through StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColEle = columnsListXEle.Element("FormulaColumn");
                        if (formulaColEle != null && formulaColEle.HasElements)
                        {
                            FormulaEle = formulaColEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement item in ele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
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
                // No configuration, or an empty one, also falls back to the built-in columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Built-in layout of four columns. Their Binding names, Menus, MenusCount, Accounts and
        /// AccountsCount, match the properties filled by GetMenusList and GetAccountsList. The XML
        /// is parsed on every call, so each caller gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string dtXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Menus' ColumnName='Menus' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='1' Binding='MenusCount' ColumnName='Count' Caption='' DataType='Int' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Accounts' ColumnName='Accounts' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='3' Binding='AccountsCount' ColumnName='Count' Caption='' DataType='Int' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(dtXml);
        }


        /// <summary>
        /// Produces a tree shaped like ReportData with one Options child carrying FromDate and
        /// ToDate, followed by one Module element per name in the session's module list. The dates
        /// are written exactly as the caller passes them.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement rows = new XElement("ReportData",
                            new XElement("Options",
                            new XAttribute("FromDate", fromDate),
                            new XAttribute("ToDate", toDate)));

            
            if (LoginUserSession._AppConfigModulesList != null && LoginUserSession._AppConfigModulesList.Count() > 0)
            {
                foreach (string str in LoginUserSession._AppConfigModulesList)
                {
                    rows.Add(new XElement("Module", new XAttribute("ModuleName", str)));
                }
            }
            return rows;
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ViewButtonClickProcess();
        }

        /// <summary>
        /// Each child element becomes one row with only Menus and MenusCount set; the element's
        /// name is not checked. For example, a child with Menus="Sales" and Count="12" gives a row
        /// with Menus "Sales" and MenusCount 12. A missing attribute or a non-numeric Count throws.
        /// </summary>
        public List<StatisticsReportData> GetMenusList(XElement dataXEle)
        {
            List<StatisticsReportData> dataList = new List<StatisticsReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                StatisticsReportData data = new StatisticsReportData();
                data.Menus = xele.Attribute("Menus").Value;
                data.MenusCount = Convert.ToInt32(xele.Attribute("Count").Value);

                dataList.Add(data);
            }
            return dataList;
        }
        /// <summary>
        /// Same pattern as GetMenusList, except that the Masters attribute fills Accounts and Count
        /// fills AccountsCount.
        /// </summary>
        public List<StatisticsReportData> GetAccountsList(XElement dataXEle)
        {
            List<StatisticsReportData> dataList = new List<StatisticsReportData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                StatisticsReportData data = new StatisticsReportData();
                data.Accounts = xele.Attribute("Masters").Value;
                data.AccountsCount = Convert.ToInt32(xele.Attribute("Count").Value);
                dataList.Add(data);
            }
            return dataList;
        }
        /// <summary>
        /// Runs only when both date strings are non-empty; otherwise it just clears
        /// _reportDataSource.
        /// </summary>
        private void ViewButtonClickProcess()
        {
            _reportDataSource.Clear();
            if (!String.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterData = GetReportFilterXElement(_fmData.MenuItemId, _summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd);
                                      
                string xmlstring = string.Empty;
                string xmlStringAccounts = string.Empty;
                // Both queries use the same filter and differ only in the transaction type, so
                // each returns its own XML list.
                xmlstring = dch.GetResultFromDataBase(SPName.sp_GetDynamicReport.ToString(), filterData, TransType.StatisticsReport_Menus.ToString());
                xmlStringAccounts = dch.GetResultFromDataBase(SPName.sp_GetDynamicReport.ToString(), filterData, TransType.StatisticsReport_Accounts.ToString());

                menusList = new List<StatisticsReportData>();
                accountsList = new List<StatisticsReportData>();
                if (!String.IsNullOrEmpty(xmlstring))
                {
                    XElement dataEle = XElement.Parse(xmlstring);
                    menusList = GetMenusList(dataEle);
                }
                if (!String.IsNullOrEmpty(xmlStringAccounts))
                {
                    XElement dataEle = XElement.Parse(xmlStringAccounts);
                    accountsList = GetAccountsList(dataEle);
                }
                // The longer list supplies the row objects, and the shorter list is copied into
                // its leading rows by index. For example, with 3 menus and 5 accounts, rows 0–2
                // hold both a menu and an account, and rows 3–4 hold only accounts. Equal lengths
                // take the else branch. The row objects themselves are changed, not copied.
                if (menusList.Count < accountsList.Count)
                {
                    foreach (StatisticsReportData itemAccounts in accountsList)
                    {
                        _reportDataSource.Add(itemAccounts);
                    }
                    int count = 0;
                    foreach (StatisticsReportData item in menusList)
                    {
                        _reportDataSource[count].Menus = item.Menus;
                        _reportDataSource[count].MenusCount = item.MenusCount;
                        count++;
                    }
                }
                else
                {
                    foreach (StatisticsReportData item in menusList)
                    {
                        _reportDataSource.Add(item);
                    }
                    int count = 0;
                    foreach (StatisticsReportData itemAccounts in accountsList)
                    {
                        _reportDataSource[count].Accounts = itemAccounts.Accounts;
                        _reportDataSource[count].AccountsCount = itemAccounts.AccountsCount;                        
                        count++;
                    }
                }
                // classList and _reportDataSource become the same list instance, so clearing
                // either one clears both.
                classList = _reportDataSource;

                // Setting the source to null first makes the grid reload even though the same list
                // instance is assigned again.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;

            }
        }
        private void btnClearData_Click(object sender, RoutedEventArgs e)
        {
            ClearReportData();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }



        #region LandevelReports Implementation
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
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId, PrintMode.P.ToString());
            // Print design is given empty data objects rather than report rows.
            nph.PrintDesignProcess(new StatisticsReportData(), new StatisticsReportData(), new StatisticsReportData(), PrintMode.P.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the built-in column XML and the stored StandardColumns
            // element, along with the formula and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);

        }

        public string ExportReport()
        {
            // The export header and summary come from _summaryDataSource, the one-element list
            // that wraps _summaryData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }


        public bool EmailReport(XElement xele)
        {
            
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }


        public void RefreshReport()
        {
            
        }

        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// Rebinding spOptions to the same _summaryData keeps the entered dates. Only the rows and
        /// the grid are emptied.
        /// </summary>
        private void ClearReportData()
        {
            _reportDataSource.Clear();
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            return true;
        }
        #endregion LandevelReports Implementation


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both build their columns from the built-in layout merged with the
            // user-required columns, not from the stored configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new StatisticsReportData());

        }                   
    }
}
