using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Data.OleDb;
using ValdaVio;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayEndClosingReportForHotelKotNewUC.xaml
    /// </summary>
    public partial class DayEndClosingReportForHotelKotNewUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data given to the constructor; its MenuItemId becomes _menuItemId, and the
        /// same object loads the configuration and required columns and is placed on
        /// dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Holds the summary data bound to spOptions, the branch and cash-account checkbox lists
        /// and the hotel day-end settings; ClearReportData swaps in a fresh instance, so any
        /// reference taken before a clear points to the old one.
        /// </summary>
        DayEndClosingReportViewModelForHotel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// List the grid is bound to; after a View that returns rows it is the same list object as
        /// filterList.
        /// </summary>
        List<DayEndClosingReportDataForHotel> classList;
        ConfigurationHelper ch;

        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; while null, the
        /// formula step on View is skipped, and the null is still passed on to the print, e-mail,
        /// pivot and chart helpers.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values read from GroupByData; grouping on View happens only when
        /// valuesList has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; an empty list means no filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element of the saved configuration, or null when there is none;
        /// handed to the print helpers together with the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded before ApplyingConfiguration because every column set added to the grid is merged
        /// with it.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        public int ReportID { get; set; }
        string type = string.Empty;
        /// <summary>
        /// The initializer value is replaced in ApplyingConfiguration by a "Columns" element
        /// holding copies of the configured columns that define ColumnColor; that element drives
        /// the cell style on View and becomes the control's Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        List<ExportColumnsData> columnsDataMembersList = new List<ExportColumnsData>();

        /// <summary>
        /// Working row list; each View clears it, AssaignData refills it, and the section builders
        /// append to it in the order they are called.
        /// </summary>
        List<DayEndClosingReportDataForHotel> filterList;
        /// <summary>
        /// Transaction rows that the section builders sum over (Cash, AssVal, VAT and so on);
        /// cleared at the start of each View.
        /// </summary>
        List<DayEndClosingReportDataForHotel> tList;
        ResourceDictionary MyStyle;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Caption texts handed to the view model and used in header rows; grossSales holds "Net
        /// Sales" and heads the Net column, while GetStatsData declares a local decimal of the same
        /// name that hides this field inside that method.
        /// </summary>
        string grossSales = "Net Sales";
        string INvatOnSales = "VAT On Sales";
        string indirectIncomes = "Indirect Incomes";
        string creditSales = "Credit Sales";

        /// <summary>
        /// The order of steps matters: required columns must exist before the configuration merges
        /// them, and the Tag must be set after ApplyingConfiguration has replaced colorsColumnXEle.
        /// </summary>
        public DayEndClosingReportForHotelKotNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            // The dictionary comes from a pack URI in the RalbeFen assembly, and the row style is
            // looked up by the key DataGridRowBoldStyle, so a missing resource or key throws here
            // while the control is being built.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            ((TableView)(((GridControl)this.dynamicReport.dgReport).View as DevExpTableView)).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DayEndClosingReportViewModelForHotel();
            classList = new List<DayEndClosingReportDataForHotel>();
            this.filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            msh = new MSGHelper();

            // Loaded first because ApplyingConfiguration merges these columns with the standard or
            // default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // BranchList must be assigned before GetComboCheckBoxBranchList runs, because the
            // checkbox list is built from the view model's state.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            this.comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;

            // The handlers are attached only after both ItemsSource values are set, so they react
            // to later user selections and unbind the grid each time.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            // ApplyingConfiguration adds the grid columns and rebuilds colorsColumnXEle;
            // GetGeneralSettingsHotelDayEndData then fills HotelDayEndList on the same view model.
            ApplyingConfiguration();
            GetGeneralSettingsHotelDayEndData();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so the Tag refers to the "Columns" element
            // built there rather than to the "ColumnsData" element from the field initializer.
            this.Tag = colorsColumnXEle;

            // Created here because View calls Clear on both lists before refilling them.
            filterList = new List<DayEndClosingReportDataForHotel>();
            tList = new List<DayEndClosingReportDataForHotel>();
            // Runs last so the caption it changes is on the _summaryData that spOptions is already
            // bound to.
            RenameContentSettingProcess();
        }

        /// <summary>
        /// Sends an empty Data element to the configuration procedure and searches the parsed reply
        /// three levels below the root for elements named HotelSettings. The child elements of each
        /// HotelDayEnd found there replace HotelDayEndList, so when several exist the last one
        /// wins; with an empty reply or no match the list stays as it was. XElement.Parse is not
        /// guarded, so a malformed reply throws to the caller.
        /// </summary>
        public void GetGeneralSettingsHotelDayEndData()
        {
            XElement reportXele = new XElement("Data");
            string result = dch.GetResultFromDataBase(SPName.ConfigurationInHallBanquetAndRestaurant.ToString(), reportXele, TransType.ForViewingConfigurationInHallBanquetAndRestaurant.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    foreach (XElement xe in _tempEle.Elements())
                    {
                        foreach (XElement xe1 in xe.Elements())
                        {
                            foreach (XElement xe2 in xe1.Elements())
                            {
                                if (xe2.Name.ToString().Equals("HotelSettings"))
                                {
                                    if (xe2.Elements("HotelDayEnd") != null)
                                    {
                                        foreach (XElement xe3 in xe2.Elements("HotelDayEnd"))
                                        {
                                            _viewModel.HotelDayEndList = xe3.Elements().ToList();
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Any branch change unbinds the grid and refreshes its total summary so stale totals
        /// vanish; classList restarts as a fresh list, which is always empty here, so it receives
        /// one blank row, while the grid itself stays unbound until the next View.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndClosingReportDataForHotel>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportDataForHotel());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Replaces SalesBeforeDisc with a caption from the text file when the line's first field
        /// equals its current text; with lines "A,B,1" then "B,C,1" and a current value of "A", the
        /// first line turns it into "B" and the second into "C". Lines with an empty caption are
        /// ignored. Any exception, such as a non-numeric third field while the file is read, is
        /// swallowed, and then no rename happens at all.
        /// </summary>
        public void RenameContentSettingProcess()
        {
            try
            {
                List<SequenceData> colSequenceLst = GetColumnsSequenceList().ToList();
                if (colSequenceLst != null && colSequenceLst.Count > 0)
                {
                    foreach (SequenceData sd in colSequenceLst)
                    {
                        if (!string.IsNullOrEmpty(sd.Caption))
                        {
                            if (_viewModel._summaryData.SalesBeforeDisc == sd.ColumnName)
                            {
                                _viewModel._summaryData.SalesBeforeDisc = sd.Caption;
                            }                           
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads DayEndClosingTextChanging.txt from the folder that tvh resolves; when the path is
        /// empty or the file does not exist, the list comes back empty.
        /// </summary>
        private List<SequenceData> GetColumnsSequenceList()
        {
            List<SequenceData> columnsSequenceList = new List<SequenceData>();

            string filePathWithFileNameForAuto = "DayEndClosingTextChanging.txt";
            string fullCustomFilePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(filePathWithFileNameForAuto);

            if (!string.IsNullOrEmpty(fullCustomFilePath) && File.Exists(fullCustomFilePath))
            {
                StreamReader sr = new StreamReader(fullCustomFilePath);
                string allColumns = string.Empty;
                using (sr)
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        SequenceData sd = new SequenceData();
                        string[] currLine = line.Split(',');
                        // Only lines with at least three comma-separated fields are used; extra
                        // fields are ignored, and because of the split a caption cannot contain a
                        // comma.
                        if (currLine != null && currLine.Count() > 2)
                        {
                            if (!string.IsNullOrEmpty(currLine[0]))
                                sd.ColumnName = currLine[0];
                            if (!string.IsNullOrEmpty(currLine[1]))
                                sd.Caption = currLine[1];
                            // Turns the 1-based number in the file into a 0-based sequence:
                            // "Col,Caption,3" gives Sequence 2. A non-numeric value throws a
                            // FormatException out of this method.
                            if (!string.IsNullOrEmpty(currLine[2]))
                                sd.Sequence = Convert.ToInt32(currLine[2]) - 1; //bcoz it Absolutely 1 count less
                            // Empty fields leave their property at its default, but the entry is
                            // still added.
                            columnsSequenceList.Add(sd);
                        }
                    }
                }


                sr.Close();
            }

            return columnsSequenceList;
        }

        /// <summary>
        /// Same reset as for a branch change: the grid is unbound and its totals refreshed, and
        /// classList restarts holding one blank row, until View is clicked again.
        /// </summary>
        private void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndClosingReportDataForHotel>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportDataForHotel());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Leaves every helper, list and view model unset, so none of the other methods can run
        /// unless the constructor taking menu data was used.
        /// </summary>
        public DayEndClosingReportForHotelKotNewUC()
        {
        }

        #region Configuration
        /// <summary>
        /// Walks the saved configuration and handles StandardColumns, FormulaColumn, GroupByData
        /// and Conditions, ignoring other element names. With no configuration at all, the built-in
        /// layout merged with the required columns is added to the grid. When a configuration
        /// exists but has no StandardColumns element, no grid columns are added here.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configurationListEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            this.colorsColumnXEle = new XElement("Columns");
            if (configurationListEle != null && configurationListEle.HasElements)
            {
                foreach (XElement xe in configurationListEle.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element picks the first StandardColumns child, so a second element of
                        // that name reaching this branch processes the first one again.
                        XElement standColumnsListXEle = configurationListEle.Element("StandardColumns");
                        this.configColumnsListXEle = standColumnsListXEle;
                        if (standColumnsListXEle != null && standColumnsListXEle.HasElements)
                        {
                            // The configured columns are merged with the user-required columns
                            // before being added, so required columns appear even when the
                            // configuration leaves them out.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standColumnsListXEle.Elements().ToList()));
                            foreach (XElement xele in standColumnsListXEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are kept; because the
                                // source element already has a parent, Add stores a copy of it.
                                if (xele.Element("ColumnColor") != null && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element that is present but empty falls back to
                            // the built-in six-column layout.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnListXEle = configurationListEle.Element("FormulaColumn");
                        if (formulaColumnListXEle != null && formulaColumnListXEle.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, which skips
                            // the formula step on View.
                            FormulaEle = formulaColumnListXEle;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Each list keeps its initial empty value unless its element is present.
                        foreach (XElement xEle in xe.Elements())
                        {
                            if (xEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(xEle);
                            }
                            else if (xEle.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(xEle);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor; a non-empty result turns
                        // on condition filtering during View.
                        this.conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                //----For Dynamic Column Creation -- ALL Columns
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a built-in layout of six columns: five text columns bound to TransactionType and
        /// the four AsString fields, plus a hidden integer TType column with GroupSum and TotalSum
        /// set. Each call returns a newly parsed tree, so the callers (the configuration fallback,
        /// print, e-mail, pivot, chart and saving the configuration) never share or alter one
        /// instance.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsList = "<ReportConfigurationData> " +
                                     "<StandardColumns>" +
                                                         "<Column RNo='0' Binding='TransactionType' ColumnName='1' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                         "<Column RNo='1' Binding='BillsCountAsString' ColumnName='2' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                         "<Column RNo='2' Binding='GrossAsString' ColumnName='3' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                         "<Column RNo='3' Binding='DiscAsString' ColumnName='4' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                         "<Column RNo='4' Binding='NetAsString' ColumnName='5' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                         "<Column RNo='5' Binding='TType' ColumnName='T Type' Caption='' DataType='Int'  Width='100' IsHidden='1' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                                                          "</StandardColumns>" +
                                  "</ReportConfigurationData>  ";
            // The literal is fixed, so parsing it cannot fail on malformed data.
            return XElement.Parse(columnsList);
        }
        #endregion

        #region View
        /// <summary>
        /// The cell style is applied from the colour columns before the data is loaded, so the rows
        /// bound afterwards pick it up.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Requires both formatted dates, at least one selected branch and at least one selected
        /// cash account before any query runs. The rows then go through formulas, condition
        /// filtering and grouping, in that order, because each step works on the list produced by
        /// the step before it.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                //From Branch Selection
                List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();

                //For Collection Accounts
                List<ReportSelectionCommonMstData> selCashAccList = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected).ToList();

                // Both selection lists come from Where(...).ToList(), so they are never null; only
                // their counts decide this branch.
                if (selBranchList != null && selBranchList.Count > 0 && selCashAccList != null && selCashAccList.Count > 0)
                {
                    // Cleared so rows from an earlier View are not carried over; since classList
                    // is the same object as filterList after a View, this also empties the list
                    // the grid last showed.
                    filterList.Clear();
                    tList.Clear();
                    // Fills filterList from the database and also runs the Excel export of its
                    // first row.
                    AssaignData(selBranchList, selCashAccList);
                   
                    if (filterList != null && filterList.Count > 0)
                    {
                        // Select is used only for its side effect on each row; ToList forces it to
                        // run, and the result is thrown away because the formulas change the rows
                        // in place.
                        if (FormulaEle != null)
                        {
                            filterList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        // Condition filtering can return a new, shorter list, which replaces
                        // filterList.
                        if (conditionsList.Count > 0)
                        {
                            filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<DayEndClosingReportDataForHotel>().ToList();
                        }
                        // Grouping runs on a copy made by ToList and, like condition filtering,
                        // replaces filterList with the grouped rows.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            this.filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList.ToList(), keysList, valuesList, new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                        }

                        // From here on classList and filterList are the same list object.
                        this.classList = filterList;
                        // Setting the source to null before rebinding makes the grid reload even
                        // if the same list object is assigned again.
                        this.dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = this.classList;

                        // Condition filtering can leave no rows; in that case the grid is only
                        // unbound.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // With no rows returned, the whole view is reset through ClearReportData,
                        // including the branch and account selections.
                        ClearReportData();
                    }
                }
                else
                {
                    // When both selections are missing, only the branch message is shown.
                    if (selBranchList.Count == 0)
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Branch.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Cash Account.");
                    }
                }
            }
            else
            {
                //In case of Dates are Empty.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    // The check above uses the formatted dates on the summary data, while the
                    // choice of message below depends on which date pickers still have no value.
                    msh.MessageBox(MessageType.Message, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Message, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Builds the request XML from the date range and the selected branches and accounts, then
        /// calls the KOT day-end procedure. Each child of the reply becomes one row holding only
        /// Gross and Net, taken from attributes when they are present. Whenever the reply is not
        /// empty, the Excel export runs right after the rows are read. Every exception is
        /// swallowed, so rows added before a failure stay in filterList.
        /// </summary>
        private void AssaignData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            try
            {
                XElement reportXele = _viewModel.GetXElementForSalesWithTime(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, selBranchList, selCashAccList);
                string result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelKot.ToString(), reportXele, TransType.DayEndClosingReportForHotelForSales.ToString()).ToString();
                if (!string.IsNullOrEmpty(result))
                {
                    XElement _tempEle = XElement.Parse(result);
                    if (_tempEle != null && _tempEle.HasElements)
                    {
                        foreach (var item in _tempEle.Elements())
                        {
                            DayEndClosingReportDataForHotel data = new DayEndClosingReportDataForHotel();
                            // Convert.ToDecimal uses the current culture, so the decimal separator
                            // in the reply has to match it or a FormatException is thrown and
                            // swallowed.
                            if (item.Attribute("Gross") != null) { data.Gross = Convert.ToDecimal(item.Attribute("Gross").Value); }
                            if (item.Attribute("Net") != null) { data.Net = Convert.ToDecimal(item.Attribute("Net").Value); }
                            filterList.Add(data);
                        }
                    }
                    // Runs even if the reply had no child elements; a successful save ends in
                    // ClearReportData, which resets the view model and selections and clears
                    // classList.
                    ExcelLoadAndGenerationProcess();
                }
            }
            catch
            { }
        }

        #region all 11 functions to fill with data
        /// <summary>
        /// LoginUserOptions.ConsiderTimeSystemForReports picks the "New" procedure variant, with
        /// the same TransType either way; the same pattern recurs in the section builders below. A
        /// bold "Day Close Report" heading with TType 1 comes first, then the view model adds the
        /// detail rows from the reply.
        /// </summary>
        private void GetDataForDayCloseReport(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForBillsCount.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForBillsCount.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    DayEndClosingReportDataForHotel dd = new DayEndClosingReportDataForHotel();
                    dd.TransactionType = "Day Close Report";
                    dd.IsBold = true;
                    dd.TType = 1;
                    filterList.Add(dd);

                    _viewModel.FillingDayCloseReportData(_tempEle, filterList);
                }

                // The blank separator row is added whenever the reply is not empty, even when it
                // has no child elements and no heading was written.
                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }
        /// <summary>
        /// Does nothing unless tList has rows. Adds two bold header rows with TType 2, the second
        /// naming the columns, and then lets the view model append one section of rows from tList.
        /// </summary>
        private void GeDataBasedOnTransactionType()
        {
            if (tList != null && tList.Count > 0)
            {
                for (int i = 1; i <= 2; i++)
                {
                    DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                    if (i == 1)
                        obj.TransactionType = "TransactionType";
                    else if (i == 2)
                    {
                        obj.TransactionType = "Type";
                        obj.BillsCountAsString = "Nos";
                        // Uses the current SalesBeforeDisc text, so a caption renamed from the
                        // text file shows up in this header.
                        obj.GrossAsString = _viewModel._summaryData.SalesBeforeDisc;
                        obj.DiscAsString = "Disc";
                        obj.NetAsString = grossSales;
                    }

                    obj.IsBold = true;
                    obj.TType = 2;
                    filterList.Add(obj);
                }

                _viewModel.FillingData(tList, filterList);
            }
        }
        /// <summary>
        /// Only when tList has rows: adds five rows that the view model fills for indexes 1 to 5,
        /// each with TType 3 and its discount formatted to two decimals and passed through the
        /// currency converter, followed by a bold "Gross Sales" total and a blank separator.
        /// </summary>
        private void GetDataForTotalBillValues()
        {
            if (tList != null && tList.Count > 0)
            {

                for (int i = 1; i <= 5; i++)
                {
                    DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                    _viewModel.FillingDataForTotalBills(i, tList, obj, INvatOnSales, string.Empty);
                    obj.DiscAsString = lh.ApplyCurrencyConverter(obj.Disc.ToString("0.00"));
                    obj.TType = 3;
                    filterList.Add(obj);
                }

                DayEndClosingReportDataForHotel objNew = new DayEndClosingReportDataForHotel();
                // GetStatsData finds the first row whose GrossAsString is "Gross Sales" and reads
                // its Disc and DiscAsString fields.
                objNew.GrossAsString = "Gross Sales";
                // Adds the six tList sums: two rows with AssVal 100 and 200, ServiceCharges 10
                // each, VAT 5 each and all other fields 0 give 300 + 20 + 10 = 330.
                objNew.Net = tList.Sum(x => x.AssVal) + tList.Sum(x => x.ServiceCharges) + tList.Sum(x => x.ServiceTax) + tList.Sum(x => x.VAT) + tList.Sum(x => x.EdCess) + tList.Sum(x => x.RoundOff);
                objNew.NetAsString = lh.ApplyCurrencyConverter(objNew.Net.ToString("0.00"));
                objNew.IsBold = true;
                filterList.Add(objNew);

                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }
        /// <summary>
        /// Payment details: a bold "Payment Report" heading sits in the BillsCountAsString column,
        /// and the view model fills the rows, using the indirect-income and credit-sales captions
        /// from the fields above; a blank separator follows whenever the reply is not empty.
        /// </summary>
        private void GetDataForPaymentDetails(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForPayment.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForPayment.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    DayEndClosingReportDataForHotel dd = new DayEndClosingReportDataForHotel();
                    dd.BillsCountAsString = "Payment Report";
                    dd.IsBold = true;
                    filterList.Add(dd);

                    _viewModel.FillingDataForPaymentDetialsNew(_tempEle, filterList, indirectIncomes, creditSales);
                }
                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }
        /// <summary>
        /// Builds the opening-balance request from the dates and selections and adds an "Opening
        /// Amount" heading with TType 5 whenever the reply is not empty, before the view model adds
        /// its detail rows.
        /// </summary>
        private void GetDataForOpeningAmount(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            string result = string.Empty;
            XElement reportXele = _viewModel.GetXElementForOpeningBalanceWithTime(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, selBranchList, selCashAccList);
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingCashReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForOpeningBalance.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingCashReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForOpeningBalance.ToString());
            }
           
            if (!string.IsNullOrEmpty(result))
            {
                DayEndClosingReportDataForHotel dd = new DayEndClosingReportDataForHotel();
                dd.TransactionType = "Opening Amount";
                dd.IsBold = true;
                dd.TType = 5;
                filterList.Add(dd);

                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    _viewModel.FillingDataForOpeningAmount(_tempEle, filterList);
                }
            }

            // The cash-payment rows are always appended, even when the opening-balance reply was
            // empty, and they reuse the same request XML.
            GetDataForCashPayments(reportXele);
        }
        /// <summary>
        /// Reads the total paid in cash from the cash procedure and appends Cash In, Cash Out and
        /// Closing rows with TType 5, then a "Cash Diff" row and a blank separator. openingAmnt
        /// holds the Cash In total, not the opening balance.
        /// </summary>
        private void GetDataForCashPayments(XElement openBalXElement)
        {
            decimal openingAmnt = 0, cashPaidAmnt = 0, closingAmnt = 0;
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingCashReportForHotelNew.ToString(), openBalXElement, TransType.DayEndClosingReportForHotelForCashPayments.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingCashReportForHotel.ToString(), openBalXElement, TransType.DayEndClosingReportForHotelForCashPayments.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    foreach (XElement ele in _tempEle.Elements())
                    {
                        // If several rows carry the "Total Cash Paid" label, the last one wins; a
                        // missing Amount attribute leaves the value at 0.
                        if (ele.Attribute("Particulars").Value == "Total Cash Paid")
                        {
                            if (ele.Attribute("Amount") != null)
                                cashPaidAmnt = Convert.ToDecimal(ele.Attribute("Amount").Value);
                        }
                    }
                }
            }

            for (int i = 1; i <= 3; i++)
            {
                DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    obj.TransactionType = "Cash In Amount";
                    obj.Net = tList.Sum(x => x.Cash);
                    openingAmnt = obj.Net;
                }
                else if (i == 2)
                {
                    obj.TransactionType = "Cash Out Amount";
                    obj.Net = cashPaidAmnt;
                }
                else if (i == 3)
                {
                    obj.TransactionType = "Closing Amount";
                    // Cash In is the sum of tList.Cash: 500 + 300 = 800, and with 200 paid out the
                    // closing amount is 800 - 200 = 600.
                    obj.Net = openingAmnt - cashPaidAmnt;
                    closingAmnt = obj.Net;
                }
                obj.NetAsString = lh.ApplyCurrencyConverter(obj.Net.ToString("0.00"));
                obj.TType = 5;
                filterList.Add(obj);
            }

            DayEndClosingReportDataForHotel objNew = new DayEndClosingReportDataForHotel();
            objNew.TransactionType = "Cash Diff";
            // Adds the view model's openingAmount to the closing amount: an openingAmount of 100
            // and a closing amount of 600 give 700.
            objNew.Net = _viewModel.openingAmount + closingAmnt;
            objNew.NetAsString = lh.ApplyCurrencyConverter(objNew.Net.ToString("0.00"));
            filterList.Add(objNew);
            filterList.Add(new DayEndClosingReportDataForHotel());
        }
        /// <summary>
        /// Cashier section: two bold header rows, the second using the SalesBeforeDisc caption and
        /// "Net Sales" as column headers, are added only when the reply has child elements,
        /// followed by the view model's rows; no separator row is added.
        /// </summary>
        private void GerUserWiseCollectionData(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCashier.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCashier.ToString());
            }
                
            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            obj.TransactionType = "Cashier Report";
                        else if (i == 2)
                        {
                            obj.TransactionType = "Emp";
                            obj.GrossAsString = _viewModel._summaryData.SalesBeforeDisc;
                            obj.DiscAsString = "Disc";
                            obj.NetAsString = grossSales;
                        }

                        obj.IsBold = true;
                        filterList.Add(obj);
                    }
                    _viewModel.FillingDataForUserWiseCollecton(_tempEle, filterList);
                }
            }
        }
        /// <summary>
        /// Category section: the same two-header pattern with fixed Gross, Disc and Net headers,
        /// followed by the view model's rows for each product category.
        /// </summary>
        private void GerCategoryWiseCollectionData(XElement reportXele)
        {
            string result = string.Empty;

            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCategory.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCategory.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            obj.TransactionType = "Category Report";
                        else if (i == 2)
                        {
                            obj.TransactionType = "Category Name";
                            obj.GrossAsString = "Gross";
                            obj.DiscAsString = "Disc";
                            obj.NetAsString = "Net";
                        }
                        obj.IsBold = true;
                        filterList.Add(obj);
                    }
                    _viewModel.FillingDataForProductCategory(_tempEle, filterList);
                }
            }
        }
        /// <summary>
        /// Unlike the other builders, this one asks DataConnHelper for typed rows rather than raw
        /// XML, and adds the two headers only when at least one row comes back.
        /// </summary>
        private void GetGroupWiseProductSalesData(XElement reportXele)
        {
            List<DayEndClosingReportDataForHotel> gorpWiseList = new List<DayEndClosingReportDataForHotel>();

            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                gorpWiseList = dch.GetReportDataList(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForGroupWise.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
            }
            else
            {
                gorpWiseList = dch.GetReportDataList(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForGroupWise.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
            }

            if (gorpWiseList != null && gorpWiseList.Count > 0)
            {
                for (int i = 1; i <= 2; i++)
                {
                    DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                    if (i == 1)
                        obj.TransactionType = "Groups Report";
                    else if (i == 2)
                    {
                        // The column headers are placed by field rather than in reading order: the
                        // percentage label sits in TransactionType and "Group Name" in the Disc
                        // column.
                        obj.TransactionType = "Avg(%)";
                        obj.BillsCountAsString = "Qty";
                        obj.GrossAsString = "Amount";
                        obj.DiscAsString = "Group Name";
                    }
                    obj.IsBold = true;
                    filterList.Add(obj);
                }
                _viewModel.FillingDataForGorpWiseSales(gorpWiseList, filterList);
            }
        }
        /// <summary>
        /// Item section: the headers and the view model's rows are added only when the reply has
        /// child elements; the "Qty" header goes into BillsCountAsString.
        /// </summary>
        private void GetItemWiseSalesData(XElement reportXele)
        {
            string result = string.Empty;

            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotelNew.ToString(), reportXele, TransType.DayEndClosingReportForHotelForItemWise.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.DayEndClosingReportForHotel.ToString(), reportXele, TransType.DayEndClosingReportForHotelForItemWise.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            obj.TransactionType = "Item Sales Report";
                        else if (i == 2)
                        {
                            obj.TransactionType = "Amount";
                            obj.BillsCountAsString = "Qty";
                            obj.GrossAsString = "Item";
                        }
                        obj.IsBold = true;
                        filterList.Add(obj);
                    }
                    _viewModel.FillingDataForItemSales(_tempEle, filterList);
                }
            }
        }
        /// <summary>
        /// Queries the stats procedure with the DayClosingReportWithDiscounts menu item id, and
        /// adds two bold headers and the view model's rows only when the reply has child elements.
        /// </summary>
        private void GetValueAdjustedData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement reportXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DayClosingReportWithDiscounts), selBranchList, selCashAccList);
            string result = dch.GetResultFromDataBase(SPName.StatsListingReport.ToString(), reportXele, TransType.DayEndClosingReportForHotelForValueAdjusted.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            obj.GrossAsString = "Value Adjusted";
                        else if (i == 2)
                        {
                            obj.DiscAsString = "No of Bills";
                            obj.NetAsString = "Amount";
                        }
                        obj.IsBold = true;
                        filterList.Add(obj);
                    }
                    _viewModel.FillingDataForValueAdjusted(_tempEle, filterList);
                }
            }
        }
        /// <summary>
        /// Same stats procedure as the value-adjusted section, but with the DayEndClosing menu item
        /// id and the currency-details TransType.
        /// </summary>
        private void GetCurrencyDetailsData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement reportXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DayEndClosing), selBranchList, selCashAccList);
            string result = dch.GetResultFromDataBase(SPName.StatsListingReport.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCurrencyDetails.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement _tempEle = XElement.Parse(result);
                if (_tempEle != null && _tempEle.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            obj.BillsCountAsString = "Currency Details";
                        else if (i == 2)
                        {
                            obj.GrossAsString = "Currency";
                            obj.DiscAsString = "Count";
                            obj.NetAsString = "Amount";
                        }
                        obj.IsBold = true;
                        filterList.Add(obj);
                    }
                    _viewModel.FillingDataForCurrency(_tempEle, filterList);
                }
            }
        }
        /// <summary>
        /// Builds six stats rows from rows earlier builders put into filterList, so it must run
        /// after them. The sales figure comes from the first row labelled "Gross Sales", and the
        /// per-customer, per-check and per-item averages divide it by the matching counts, left at
        /// 0 when a count is zero.
        /// </summary>
        private void GetStatsData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            decimal grossSales = 0;
            for (int i = 1; i <= 6; i++)
            {
                DayEndClosingReportDataForHotel dc = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    dc.BillsCountAsString = "Stats";
                    dc.IsBold = true;
                }
                else if (i == 2)
                {
                    dc.GrossAsString = "Description";
                    dc.DiscAsString = "Count";
                    dc.NetAsString = "Amount";
                    dc.IsBold = true;
                }
                else if (i == 3)
                {
                    dc.GrossAsString = "Net Sales";
                    // Only the first matching row is used; if there is none, grossSales stays 0
                    // and every average below comes out as 0.
                    List<DayEndClosingReportDataForHotel> grossList = filterList.Where(x => x.GrossAsString.Equals("Gross Sales")).ToList();
                    if (grossList != null && grossList.Count > 0)
                    {
                        grossSales = grossList[0].Disc;
                        dc.Net = grossSales;
                        dc.NetAsString = grossList[0].DiscAsString;
                    }
                }
                else if (i == 4)
                {
                    dc.GrossAsString = "Customers";

                    XElement reportXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DayEndClosing), selBranchList, selCashAccList);
                    string result = dch.GetResultFromDataBase(SPName.StatsListingReport.ToString(), reportXele, TransType.DayEndClosingReportForHotelForCustomers.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        // The customer count arrives as a plain string result, and Convert.ToInt64
                        // throws if it is not a whole number.
                        dc.Disc = Convert.ToInt64(result);
                        dc.DiscAsString = dc.Disc.ToString();
                    }
                    if (dc.Disc > 0)
                        dc.Net = grossSales / dc.Disc;
                    dc.NetAsString = lh.ApplyCurrencyConverter(dc.Net.ToString("0.00"));
                }
                else if (i == 5)
                {
                    dc.GrossAsString = "No. Of Checks";
                    // Looks for the first row labelled "No Of Bills" and reuses its Disc as the
                    // check count.
                    List<DayEndClosingReportDataForHotel> grossList = filterList.Where(x => x.GrossAsString.Equals("No Of Bills")).ToList();
                    if (grossList != null && grossList.Count > 0)
                    {
                        dc.DiscAsString = grossList[0].DiscAsString;
                        if (grossList[0].Disc > 0)
                            dc.Net = grossSales / grossList[0].Disc;
                        dc.NetAsString = lh.ApplyCurrencyConverter(dc.Net.ToString("0.00"));
                    }
                }
                else if (i == 6)
                {
                    dc.GrossAsString = "No. Of Items";
                    // Takes the first row whose DiscAsString is "Qty" and uses its Net as the item
                    // count and its NetAsString as the displayed count.
                    List<DayEndClosingReportDataForHotel> grossList = filterList.Where(x => x.DiscAsString.Equals("Qty")).ToList();
                    if (grossList != null && grossList.Count > 0)
                    {
                        dc.DiscAsString = grossList[0].NetAsString;
                        if (grossList[0].Net > 0)
                            dc.Net = grossSales / grossList[0].Net;
                        dc.NetAsString = lh.ApplyCurrencyConverter(dc.Net.ToString("0.00"));
                    }
                }
                filterList.Add(dc);
            }

            // The blank separator closes the stats block.
            filterList.Add(new DayEndClosingReportDataForHotel());
        }
        /// <summary>
        /// Adds two bold footer rows: the server date formatted as "dd MMM yyyy", with the month
        /// name in the current culture, and the name of the logged-in user.
        /// </summary>
        private void GetPrintingData()
        {
            for (int i = 1; i <= 2; i++)
            {
                DayEndClosingReportDataForHotel obj = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    obj.TransactionType = "Printed On : ";
                    obj.BillsCountAsString = new ListHelper().GetServerDate().ToString("dd MMM yyyy");
                }
                else if (i == 2)
                {
                    obj.TransactionType = "Printed By : ";
                    obj.BillsCountAsString = LoginUserSession._userName;
                }
                obj.IsBold = true;
                filterList.Add(obj);
            }
        }
        #endregion
        #endregion

        #region Print

        /// <summary>
        /// Fixed answers for the IReport interface.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the simple-mode print designer with three blank data objects describing the row
        /// type.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, Convert.ToString(PrintMode.Simple));
            printHelper.PrintDesignProcess(new DayEndClosingReportDataForHotel(), new DayEndClosingReportDataForHotel(), new DayEndClosingReportDataForHotel(), Convert.ToString(PrintMode.Simple));
        }

        /// <summary>
        /// Hands printing to ConfigurationHelper with both the built-in layout and the saved
        /// StandardColumns, plus the summary data and the options panel.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }
        #endregion

        #region Export
        /// <summary>
        /// Always returns an empty string; the outcome of the export is reported only through
        /// message boxes.
        /// </summary>
        public string ExportReport()
        {
            return ExportData();
        }

        #endregion

        #region Email
        /// <summary>
        /// Builds the export from the grid, the summary data and the built-in layout, and sends it
        /// by e-mail through ConfigurationHelper, titled with the menu item's name.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }
        #endregion

        #region Save Configuration
        /// <summary>
        /// Saves the grid layout against the built-in columns and reports success no matter what
        /// the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        #region BtnClick Event
        #region Refresh 
        public void RefreshReport()
        {

        }
        #endregion

        #region Clear
        /// <summary>
        /// Both date pickers are set to the current local date and time before the rest of the view
        /// is reset.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// A new view model drops the summary data, the selections and HotelDayEndList, so
        /// spOptions is rebound, both combo lists are rebuilt, their text is cleared, the grid is
        /// unbound and the hotel day-end settings are read again.
        /// </summary>
        private void ClearReportData()
        {
            //Clear the summary data list.
            _viewModel = new DayEndClosingReportViewModelForHotel();
            this.spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat(); 
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            this.comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            comboBranch.Text = string.Empty;
            comboCashAccount.Text = string.Empty;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
            // Needed because HotelDayEndList lived on the view model that was just replaced.
            GetGeneralSettingsHotelDayEndData();
        }
        /// <summary>
        /// Only unbinds the grid; no blank row is added here.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region Pivot
        /// <summary>
        /// Passes the required columns merged with the built-in layout, so pivoting uses the
        /// default columns rather than the saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Analyzer / Chart
        /// <summary>
        /// Same column set as the pivot, plus a blank row object that gives the chart helper the
        /// row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndClosingReportDataForHotel());
        }
        #endregion
        #endregion

        #region Export
        /// <summary>
        /// Writes the current first row of filterList into the template through the same routine
        /// the View uses.
        /// </summary>
        private string ExportData()
        {
            ExcelLoadAndGenerationProcess();

            return string.Empty;
        }

        /// <summary>
        /// Opens ResturantDayEndClosing.xlsx in Excel through COM, writes the first filterList row
        /// into the first worksheet, saves a timestamped copy and closes Excel. Errors are shown in
        /// a message box, and both COM objects are released in every case.
        /// </summary>
        private void ExcelLoadAndGenerationProcess()
        {
            Excel.Application excelApp = null;
            Excel.Workbook workBook = null;

            string filePathWithFileNameForAuto = "ResturantDayEndClosing.xlsx";
            string fullCustomFilePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(filePathWithFileNameForAuto);

            // Only the path string is checked; a missing template makes Workbooks.Open throw, and
            // the catch shows that message.
            if (!string.IsNullOrEmpty(fullCustomFilePath))
            {
                try
                {
                    excelApp = new Excel.Application();
                    workBook = excelApp.Workbooks.Open(fullCustomFilePath);

                    // Only the first worksheet is filled. If filterList is empty, reading its
                    // first element throws and the catch shows the message.
                    foreach (Excel.Worksheet _sheet in workBook.Worksheets)
                    {
                        WriteDatatToSheet(_sheet, filterList[0]);
                        break;
                    }

                    #region save file with particular folder in a physical system
                    // The ExportFiles folder under the application base directory is created when
                    // it does not yet exist.
                    string finalFolder = AppDomain.CurrentDomain.BaseDirectory + "ExportFiles";
                    DirectoryInfo dir = new DirectoryInfo(finalFolder);
                    string savePath = finalFolder + "\\";
                    // Parts are joined without zero padding: day 5, month 3 at 9:07:02 become
                    // "5-3-" plus the year, then "(9.7.2)".
                    string s = "ResturantDayEndClosing" + DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month + "-" + DateTime.Now.Date.Year + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second + ")";
                    if (!dir.Exists)
                        dir.Create();
                    string ext = ".xlsx";
                    string fileName = string.Format(s + ext);
                    #endregion
                    // The name is always built above, so this check always passes.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        excelApp.DefaultFilePath = savePath;
                        // Only the bare file name is passed to SaveAs, after DefaultFilePath has
                        // been set to the ExportFiles folder.
                        workBook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive);
                        msh.MessageBox(MessageType.Message, "Report Exported Successfully.");
                        // A successful save resets the whole view, including the grid and the
                        // selections.
                        ClearReportData();
                    }

                    // Closes the workbook with SaveChanges set to true, then quits the Excel
                    // instance started above.
                    workBook.Close(true, Missing.Value, Missing.Value);
                    excelApp.Quit();
                }
                catch (Exception ee)
                {
                    msh.MessageBox(MessageType.Error, ee.Message);
                }
                finally
                {
                    // The workbook is released before the application that owns it, on both the
                    // success and the error path.
                    ReleaseObject(workBook);
                    ReleaseObject(excelApp);
                }
            }
        }

        /// <summary>
        /// Releases a COM object with Marshal.ReleaseComObject, shows any error in a message box,
        /// and forces a garbage collection in every case; null values and objects that are not COM
        /// objects are skipped.
        /// </summary>
        private void ReleaseObject(object obj)
        {
            if (obj != null && System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                try
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    obj = null;
                }
                catch (Exception ex)
                {
                    obj = null;
                    msh.MessageBox(MessageType.Error, ex.Message);
                }
                finally
                {
                    GC.Collect();
                }
            }
        }

        private void WriteDatatToSheet(Excel._Worksheet _sheet, object data)
        {
            Excel.Range used = _sheet.UsedRange;
            List<string> propertyNameList = new List<string>();
            object[,] values;
            // The array is 0-based and matches the used range in size, while Excel rows and
            // columns start at 1, hence the -1 offsets below.
            values = new object[used.Rows.Count, used.Columns.Count];
            try
            {
                for (int row = 1; row <= used.Rows.Count; row++)
                {
                    for (int column = 1; column <= used.Columns.Count; column++)
                    {
                        string value = string.Empty;
                        Excel.Range cell = used.Cells[row, column] as Excel.Range;
                        // Value2 gives the raw cell value; empty cells become empty strings.
                        if (cell != null && cell.Value2 != null)
                        {
                            value = cell.Value2.ToString();
                            propertyNameList.Add(value);
                        }
                        else
                            value = string.Empty;

                        if (value != null && value.Contains("@@"))
                        {

                            // Takes the text between the first "@@" and the next "$$": for "Total
                            // @@Net$$" the name is "Net". Without a "$$" after the marker, Remove
                            // gets -1 and throws.
                            string p = value.Substring(value.IndexOf("@@") + ("@@").Length).Remove(value.Substring(value.IndexOf("@@") + ("@@").Length).IndexOf("$$"));
                            string val = GetPropertyValue(data, p);
                            // The whole cell becomes the property value, so any text around the
                            // marker is dropped; an unknown property gives an empty string.
                            values[row - 1, column - 1] = (val == null ? "" : val.ToString());
                        }
                        else
                            values[row - 1, column - 1] = value;
                    }
                }
            }
            catch
            {
            }
            // The array is written with its top-left corner at A1, covering the same number of
            // rows and columns as the used range.
            AddExcelRows(used.Rows.Count, used.Columns.Count, values, _sheet, "A", 1);
        }
        /// <summary>
        /// Builds the start address from the column letter and row number ("A" and 1 give "A1"),
        /// resizes it to rowCount by colCount and sets all values in one COM call instead of cell
        /// by cell.
        /// </summary>
        private void AddExcelRows(int rowCount, int colCount, object values, Excel._Worksheet _sheet, string _startRowName, int _sartRowNo)
        {
            Excel.Range startCell = null;
            string startColandRow = _startRowName + _sartRowNo;
            startCell = _sheet.get_Range(startColandRow, Type.Missing);
            startCell = startCell.get_Resize(rowCount, colCount);
            startCell.set_Value(Type.Missing, values);
        }
        /// <summary>
        /// Looks up a public property by its exact, case-sensitive name; a missing property, a null
        /// value or an exception in the getter all give an empty string, and otherwise the getter
        /// runs twice.
        /// </summary>
        private string GetPropertyValue(object obj, string pname)
        {
            var property = obj.GetType().GetProperty(pname);
            if (property != null)
            {
                try
                {
                    if (property.GetValue(obj, null) != null)
                    {
                        return property.GetValue(obj, null).ToString();
                    }
                    else
                        return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// Reads a whole worksheet through the ACE OLE DB provider into a DataTable named
        /// "Landevel".
        /// </summary>
        public DataTable ReadDataFromEXcelUsingOLEDB(string strExcelFile, Excel.Range range, string sheetName)
        {
            OleDbConnection cn = new OleDbConnection();
            cn.ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strExcelFile +
                ";Extended Properties=\"Excel 8.0;IMEX=1;HDR=YES;TypeGuessRows=0;ImportMixedTypes=Text\"";
            // HDR=YES makes the first sheet row the column names, and IMEX=1 together with
            // ImportMixedTypes=Text reads columns with mixed content as text.
            var connString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strExcelFile +
                ";Extended Properties=\"Excel 8.0;IMEX=1;HDR=YES;TypeGuessRows=0;ImportMixedTypes=Text\"";

            //Create the Data Adapter from the query formed.
            OleDbDataAdapter ad = new OleDbDataAdapter();

            //Using OLE DB
            OleDbConnection con = new OleDbConnection(connString);
            con.Open();
            // Any ']' is removed from the sheet name and '$' is added, so "Sales" gives select *
            // from [Sales$]; a null name becomes "[$]".
            string query = "select * from [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "$] ";
            OleDbCommand command = new OleDbCommand(query, con);
            ad.SelectCommand = command;

            //Create a new Data Table
            DataTable tableObj = new DataTable("Landevel");
            // Fill runs the query on the connection opened above, which is closed right after it.
            ad.Fill(tableObj);
            con.Close();

            for (int j = 0; j < tableObj.Columns.Count; j++)
            {
                if ((range.Cells[1, j + 1] as Excel.Range).Value2 != null)
                {
                    string values = (range.Cells[1, j + 1] as Excel.Range).Value2.ToString();
                }
            }

            return tableObj;
        }


        #endregion

    }

}
