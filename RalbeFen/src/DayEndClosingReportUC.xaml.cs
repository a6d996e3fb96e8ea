/*
 * Builds a day-end closing report in a grid. General settings from the database decide which
 * sections appear. Each section's rows come back as XML and are appended to filterList, and totals
 * and differences are computed from rows already in that list by matching their Particulars text.
 * A View click runs either a combined pass or a per-user pass, then applies caption renames,
 * formulas, conditions and grouping before binding the rows to the grid. Print, export, email,
 * pivot and chart requests hand the grid and the default columns to shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.Rules;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayEndClosingReportUC.xaml
    /// </summary>
    public partial class DayEndClosingReportUC : UserControl, IReport
    {
        /// <summary>
        /// The menu item this report was opened for. Its MenuItemId is copied into _menuItemId, and
        /// the whole object goes to configuration, print-design and export calls and is stored in
        /// dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;

        string type = string.Empty;
        /// <summary>
        /// Holds the options bound to spOptions (dates, branch, cash account, user-wise flag) and
        /// builds the request XElements for every database call. ClearReportData replaces it, so
        /// spOptions and both combo boxes must be rebound each time it changes.
        /// </summary>
        DayEndClosingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The list bound to the grid. After a View it is the same object as filterList, so
        /// clearing one clears the other until filterList is next reassigned by condition filtering
        /// or grouping.
        /// </summary>
        List<DayEndClosingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula configuration, set only when the menu configuration has a FormulaColumn element
        /// with children. While null, View skips formula evaluation and print, export and pivot
        /// calls receive null.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values read from configuration. Grouping runs on View only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the Conditions element. An empty list means View skips condition
        /// filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element of the menu configuration, passed to print calls. It stays
        /// null when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Collects configured columns that carry ColumnColor or RowColor settings.
        /// ApplyingConfiguration replaces this instance with a new Columns element before the
        /// constructor stores it in Tag, so Tag and AssignCellStyle both see the replacement.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Working list rebuilt on each View. Every fetch and calculation appends to it in
        /// sequence, and later calculations find earlier rows by exact Particulars text, so the
        /// order of appends decides what each total can see.
        /// </summary>
        List<DayEndClosingReportData> filterList;
        ResourceDictionary MyStyle = null;


        /// <summary>
        /// Child elements of the GeneralDayEnd settings. With exactly 17 entries, entry n switches
        /// report section n on when its Status equals 1; with any other count, every section is
        /// fetched unconditionally.
        /// </summary>
        List<XElement> generalDayEndList;
        /// <summary>
        /// Maps a settings DisplayName to its Caption. After rows are built, each non-empty caption
        /// renames the first row whose Particulars matches the DisplayName.
        /// </summary>
        Dictionary<string, string> captionsList = new Dictionary<string, string>();

        /// <summary>
        /// Overwritten by the card difference calculations and, in the per-user pass, by each
        /// user's cash difference. Every call replaces the previous value.
        /// </summary>
        decimal userWiseOpenBal = decimal.Zero;

        /// <summary>
        /// Order matters here. ApplyingConfiguration must run before Tag is set, because it swaps
        /// colorsColumnXEle for a new element. Day-end settings must load before FillCaptionsList,
        /// which reads generalDayEndList.
        /// </summary>
        public DayEndClosingReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            MyStyle = new ResourceDictionary();
            // The row style is looked up by the key DataGridRowBoldStyle in this dictionary, so
            // that key must exist in the referenced resource file or the indexer throws.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (System.Windows.Style)MyStyle["DataGridRowBoldStyle"];                    
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DayEndClosingReportViewModel();            
            classList = new List<DayEndClosingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();


            // Read before ApplyingConfiguration, which merges these user-chosen columns with the
            // configured or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            // The branch and cash account lists are built from the view model; ClearReportData
            // repeats these same steps after replacing the view model.
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;

            // Handlers are attached after ItemsSource is assigned. From then on, changing either
            // selection drops the displayed rows until View is clicked again.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            // Setting Configuration
            ApplyingConfiguration();

            // Binding to spOptions and dynamicReport Properties with default values
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is given the POS sales transaction id and the report control its menu data
            // before any rows exist.
            dynamicReport.dgReport.TransactionId = MenuItemId.PosSales;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;

            // Created once and reused by every View, which clears it before fetching.
            filterList = new List<DayEndClosingReportData>();


            generalDayEndList = new List<XElement>();
            // Settings load before captions because FillCaptionsList reads generalDayEndList. If
            // no GeneralDayEnd element is returned, the list stays empty, no captions are added,
            // and every View takes the fetch-everything branches.
            GetGenealSettingsAccDayEndData();
            FillCaptionsList();
        }

        /// <summary>
        /// This GetGenealSettingsAccDayEndData() method is used to Get General Settings Data and Loop that Data and Check Status Attribute Value. 
        /// If Value is 1 Then check Name of Attribute for which transaction data to be Fetch and Refreash User Control Data.
        /// </summary>
        private void GetGenealSettingsAccDayEndData()
        {
            XElement inputXEle = new XElement("Data");
            // One request returns all common settings with an empty Data element as input. An
            // empty result leaves generalDayEndList as it was.
            string result = dch.GetResultFromDataBase(SPName.Commons_GetAllConnectionData.ToString(), inputXEle, TransType.GetCommonSettings.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXEle = XElement.Parse(result);
                if (resultXEle != null && resultXEle.HasElements)
                {
                    // The XML is walked three levels below the root looking for elements named
                    // General. The loops do not stop at the first match.
                    foreach (var item in resultXEle.Elements())
                    {
                        foreach (var item1 in item.Elements())
                        {
                            foreach (var item2 in item1.Elements())
                            {
                                if (item2.Name.ToString().Equals("General"))
                                {
                                    if (item2.Elements("GeneralDayEnd") != null)
                                    {
                                        foreach (var item3 in item2.Elements("GeneralDayEnd"))
                                        {
                                            // Each GeneralDayEnd element found replaces the list
                                            // rather than adding to it, so when several exist the
                                            // last one in document order decides the sections.
                                            generalDayEndList = item3.Elements().ToList();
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
        /// A missing DisplayName or Caption attribute becomes an empty string. For a repeated
        /// DisplayName only the first entry is kept, because later ones fail the ContainsKey test:
        /// entries "Cash Sales" with captions "A" then "B" keep only "A".
        /// </summary>
        private void FillCaptionsList()
        {
            if (generalDayEndList != null && generalDayEndList.Count > 0)
            {
                foreach (var item in generalDayEndList)
                {
                    string DisplayName = string.Empty;
                    string Caption = string.Empty;

                    if (item.Attribute("DisplayName") != null)
                        DisplayName = item.Attribute("DisplayName").Value;
                    if (item.Attribute("Caption") != null)
                        Caption = item.Attribute("Caption").Value;

                    if (!captionsList.ContainsKey(DisplayName))
                        captionsList.Add(DisplayName, Caption);
                }
            }
        }

        /// <summary>
        /// classList has just been replaced by a new list, so the count test holds and one blank
        /// row is added to it. The grid keeps no source and its total summary is recalculated,
        /// clearing totals from the previous View.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndClosingReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }            
        }

        /// <summary>
        /// Behaves like the branch handler: any change of cash account selection drops the
        /// displayed rows and totals until View is clicked again.
        /// </summary>
        private void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndClosingReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }            
        }

        /// <summary>
        /// This Parameter-Less Constructor is used for Designer purposes. Pls Don't Remove this Constructor.
        /// </summary>
        public DayEndClosingReportUC()
        { }

        #region Private Methods

        /// <summary>
        /// This method is used to Apply Configuration according to the menu that has been selected in the List Page.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Configuration is keyed by the menu item. A null or childless result falls through to
            // the built-in three-column layout at the end of this method.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced on every call so colour columns from an earlier call do not accumulate.
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (var item in configXEle.Elements())
                {                    
                    // Element names are matched exactly. A configuration holding other elements
                    // but no StandardColumns adds no grid columns at all.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // To Add Columns to Standard Layout
                        XElement columnsXele = configXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsXele;
                        if (columnsXele != null && columnsXele.HasElements)
                        {
                            // Configured columns are merged with the user's required columns
                            // before the grid receives them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));

                            foreach (var item1 in columnsXele.Elements())
                            {
                                // A column is collected only if it has children and one of them is
                                // ColumnColor or RowColor. XContainer.Add copies an element that
                                // already has a parent, so the configuration tree itself is left
                                // unchanged.
                                if ((item1.Element("ColumnColor") != null || item1.Element("RowColor") != null) && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }                            
                        }                        
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // defaults. The two Elements calls step from the root through
                            // StandardColumns to each Column element.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {                        
                        XElement formulaXEle = configXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            // Only a FormulaColumn element with children is kept. An empty one
                            // leaves FormulaEle at its previous value, which is null on first use.
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently. If GroupByValues is absent,
                        // valuesList stays empty and View skips grouping.
                        foreach (var it in item.Elements())
                        {
                            if (it.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(it);
                            }
                            else if (it.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(it);
                            }
                        }                        
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Converts the Conditions element into condition objects that View later
                        // applies before grouping.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }                
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        
        /// <summary>
        /// This method is used to Get Default XElement of each and every report.
        /// </summary>
        /// <returns>Returns XElement</returns>
        public XElement GetColumnXElementList()
        {
            // Defines three text columns: Particulars, Detail, and Amount. Amount binds to
            // AmountAsString, so the grid shows preformatted text rather than the decimal. The
            // string is parsed on every call, so each caller receives its own tree and changes to
            // one result do not reach later calls.
            string inpuXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Particulars' ColumnName='Particulars' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='Detail' ColumnName='Detail' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='AmountAsString' ColumnName='Amount' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(inpuXml);
        }


        /// <summary>
        /// Invokes when View Button Button is Clicked.
        /// Used to Get Data from Data base and fills in Observable Collection.
        /// </summary>
        /// <param name="sender">sender Object</param>
        /// <param name="e">RoutedEventArgs Argument</param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {            
            // Cell colours come from the columns collected in ApplyingConfiguration and are
            // applied before rows are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();            
        }

        /// <summary>
        /// This method is used to Clear Existing Data Source of DataGridControl and Getting new Data and Assigning it to Datagrid.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            /// Validations
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // filterList is reused between Views, so it is emptied first. Because classList
                // may still be the same list object, the grid's previous rows are emptied too.
                filterList.Clear();

                // An IsUserWise of 1 builds one block per user. Any other value builds a single
                // combined block.
                if (_viewModel._summaryData.IsUserWise == 1)
                    this.GetUserWiseDateFromDataBase();
                else
                    this.GetDataFromDataBase();

                // If no rows were produced, ClearReportData resets the view model and the branch
                // and account lists as well as the grid.
                if (filterList != null && filterList.Count > 0)
                {
                    // Renaming runs after every calculation because the calculations locate rows
                    // by their original Particulars text. Renaming earlier would hide those rows
                    // from the sums.
                    this.SetCaptionsData();
                    if (FormulaEle != null)
                    {
                        // The lambda applies the formula to each row in place, and ToList forces
                        // it to run. The list it produces is discarded.
                        filterList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    // Condition Checking
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouping sees only the rows that
                        // passed. Results come back as objects and are cast back to report rows.
                        filterList = gbh.GetConditionsDataList(filterList.ToList<object>(), conditionsList).Cast<DayEndClosingReportData>().ToList();
                    }

                    // Performing Grouping
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping runs only when valuesList has entries. An empty
                        // DayEndClosingReportData instance is passed to the helper together with
                        // the keys and values.
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList.ToList<object>(), keysList, valuesList, new DayEndClosingReportData()).Cast<DayEndClosingReportData>().ToList();
                    }

                    classList = filterList;

                    // Marks every row with non-empty display text as bold.
                    MakeTotalRowBold(classList);

                    // Setting the source to null first makes the grid drop its old binding even
                    // when classList is the same object it already showed.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions can remove every row, and in that case the grid is left without a
                    // source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    /// Clearing Report Data Grid if Search Result returns Zero Records.
                    ClearReportData();
                }
            }
            else
            {
                /// Validation Displayed when From and To dates are cleared and View Button is clicked.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    // The message depends on the date pickers, not the summary date strings. Both
                    // empty asks for both dates; a From date alone asks for To; anything else asks
                    // for From.
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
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
        /// For each non-empty caption, only the first row whose Particulars equals the DisplayName,
        /// ignoring case, gets the caption. In the per-user pass only the first user's matching row
        /// is renamed; later users keep the original text.
        /// </summary>
        private void SetCaptionsData()
        {
            if (captionsList != null && captionsList.Count > 0)
            {
                foreach (var item in captionsList)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        List<DayEndClosingReportData> list = filterList.Where(x => x.Particulars.ToLower().Equals(item.Key.ToLower())).ToList();
                        if (list != null && list.Count > 0)
                        {
                            list[0].Particulars = item.Value;
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// This method is used to Make total Row Bold in Datagrid
        /// </summary>
        /// <param name="classList">List type of DayEndClosingReportData Class</param>
        private void MakeTotalRowBold(List<DayEndClosingReportData> classList)
        {
            // Rows are never set back to normal weight here. Headers such as user names and
            // deposit slip titles keep the IsBold they were given when created, even though their
            // AmountAsString is empty.
            foreach (var item in classList)
            {
                if (!string.IsNullOrEmpty(item.AmountAsString))
                {
                    item.IsBold = true;
                }
            }
        }

        /// <summary>
        /// This method is used to Fetch Data from DataBase.
        /// </summary>
        private void GetDataFromDataBase()
        {
            // With exactly 17 entries, each section below is switched by entry n's Status value,
            // and every entry read must carry an integer Status attribute. Any other count takes
            // the fetch-everything branch.
            if (generalDayEndList != null && generalDayEndList.Count > 0 && generalDayEndList.Count == 17)
            {
                // One request element is shared by the party receipts and party payments queries.
                XElement billwiseEle = _viewModel.GetXElementForOpeningBalance();

                // Cash Sales
                XElement salesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                if (Convert.ToInt32(generalDayEndList[0].Attribute("Status").Value).Equals(1))
                {
                    // Entry 0 adds the opening balance row and a blank spacer first, so the cash
                    // difference later can sum it.
                    GetOpeningBalanceData();
                }
                if (Convert.ToInt32(generalDayEndList[1].Attribute("Status").Value).Equals(1))
                {
                    // Entry 1 sends salesEle with the cash sales transaction type; FillingData
                    // appends the parsed rows and a spacer only when the result is non-empty.
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCashSalesAmount.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // Cash 4 You Sales
                if (Convert.ToInt32(generalDayEndList[2].Attribute("Status").Value).Equals(1))
                {
                    // Entry 2 is queried with the sales invoice menu id rather than the POS sales
                    // one.
                    XElement sE = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), sE, TransType.GetCash4YouSales.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // Card Sales
                if (Convert.ToInt32(generalDayEndList[3].Attribute("Status").Value).Equals(1))
                {
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCardSalesAmount.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // Order Booking Sales
                if (Convert.ToInt32(generalDayEndList[4].Attribute("Status").Value).Equals(1))
                {
                    XElement salesOrderEle = _viewModel.GetXElementForSales((int)MenuItemId.OrderBooking);
                    // Entry 4 builds its own element with the order booking menu id.
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesOrderEle, TransType.GetSalesOrder.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // POS Sales                
                if (Convert.ToInt32(generalDayEndList[5].Attribute("Status").Value).Equals(1))
                {
                    XElement posEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                    // The POS sales request also carries the POS return menu id. Returns are
                    // fetched in the same block, so entry 5 controls both sales and returns.
                    posEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posEle, TransType.GetPosSalesByUserId.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }

                    XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                    string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posReturnEle, TransType.GetPOSSaleReturnByUserId.ToString());
                    if (!string.IsNullOrEmpty(posReturnResult))
                    {
                        FillingData(posReturnResult);
                    }
                }

                // Getting Calculated Amounts for Total Cash,Card,Totalcoupons
                if (Convert.ToInt32(generalDayEndList[1].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[2].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[3].Attribute("Status").Value).Equals(1) ||Convert.ToInt32(generalDayEndList[4].Attribute("Status").Value).Equals(1) ||Convert.ToInt32(generalDayEndList[5].Attribute("Status").Value).Equals(1))
                {
                    // These totals run when any of entries 1 to 5 is on. They sum whatever
                    // matching rows those entries added, and a term with no rows contributes zero.
                    CalculationForTotalCashSales();
                    CalculationForTotalCardSales();
                    CalculationForTotalCouponSales();
                }

                // Party Receipts
                if (Convert.ToInt32(generalDayEndList[6].Attribute("Status").Value).Equals(1))
                {
                    // Entry 6 appends party receipts rows; the cash-to-be-submitted figure reads
                    // rows labelled Party Receipts from here.
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), billwiseEle, TransType.GetPartyReceipts.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // COD
                if (Convert.ToInt32(generalDayEndList[7].Attribute("Status").Value).Equals(1))
                {
                    XElement posEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                    // The COD request uses the sales invoice menu id and also names the POS sales
                    // menu id.
                    posEle.Add(new XAttribute("POSMenuItemId", (int)MenuItemId.PosSales));
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posEle, TransType.GetCODForDayEnd.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // COD  Refund
                if (Convert.ToInt32(generalDayEndList[8].Attribute("Status").Value).Equals(1))
                {
                    XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                    // The COD refund request uses the sales return menu id and also names the POS
                    // return menu id.
                    posReturnEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                    string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posReturnEle, TransType.GetCODRefundData.ToString());
                    if (!string.IsNullOrEmpty(posReturnResult))
                    {
                        FillingData(posReturnResult);
                    }
                }

                // Total Cash To be Submitted,Shortages or Excess
                if (Convert.ToInt32(generalDayEndList[9].Attribute("Status").Value).Equals(1))
                {
                    // Entry 9 reads the Total Cash Incl.Order Booking row. If none of entries 1 to
                    // 5 was on, that row does not exist and the term sums to zero.
                    CalculationForCashToBeReceived();
                }

                // Party Payments
                if (Convert.ToInt32(generalDayEndList[10].Attribute("Status").Value).Equals(1))
                {
                    // Entry 10 appends party payments after the cash-to-be-submitted row, so that
                    // row counts only party payment rows added before it.
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), billwiseEle, TransType.GetPartyPayments.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        FillingData(result);
                    }
                }

                // Cash Diff(Excess or Shortage)
                if (Convert.ToInt32(generalDayEndList[11].Attribute("Status").Value).Equals(1))
                {
                    // Entry 11 combines the opening balance and cash-to-be-submitted rows added
                    // earlier. A missing row counts as zero.
                    CalulationForShortageOrExcess();
                }

                // Total Swipe in Outlets
                if (Convert.ToInt32(generalDayEndList[12].Attribute("Status").Value).Equals(1))
                {
                    // Entry 12 sums card rows and Bank Amount rows already present; with entry 3
                    // off there are usually no card rows to sum.
                    CalculationForTotalCardOutlets();
                }

                // Bank Payments
                if (Convert.ToInt32(generalDayEndList[13].Attribute("Status").Value).Equals(1))
                {
                    // Bank names are taken from card sale rows, so with no rows marked Card equal
                    // to 1 no bank payments request is sent.
                    GetBankPaymetsData();
                }

                // Card Diff(Excess Or Shortages)
                if (Convert.ToInt32(generalDayEndList[14].Attribute("Status").Value).Equals(1))
                {
                    // Entry 14 compares the card swipe total with Bank Payments rows. Both exist
                    // only if entries 12 and 13 ran.
                    CalulationForCardShortageOrExcess();
                }

                // Total Cash And Card Diff (Excess Or Shortages)
                CalulationForTotalShortageOrExcess();                

                // Closing Balance
                GetClosingBalanceData();                

                // Cash Deposit Slip
                if (Convert.ToInt32(generalDayEndList[15].Attribute("Status").Value).Equals(1))
                {
                    XElement CDSEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                    // The cash slip request also names the coupons slip menu id in a nested
                    // element. The coupons slip request at entry 16 does not.
                    CDSEle.Add(new XElement("CashDepositSlip", new XAttribute("CashDepositSlipMenuId", (int)MenuItemId.CouponsDepositSlip)));
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), CDSEle, TransType.GetCashDepositSlipData.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        // The header row is added only when the slip returns data, and it always
                        // precedes that slip's rows.
                        GetHeaderForCashDepositSlip();
                        FillingData(result);
                    }
                }

                // Coupons Deposit Slip
                if (Convert.ToInt32(generalDayEndList[16].Attribute("Status").Value).Equals(1))
                {
                    XElement CDSEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                    string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), CDSEle, TransType.GetCouponsDepositSlipData.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        GetHeaderForCouponsDepositSlip();
                        FillingData(result);
                    }
                }
                
            }

            else
            {
                // Without a 17-entry settings list, every request is sent first and the results
                // are appended afterwards in a fixed order. The calculations between appends see
                // only the rows added before them.
                XElement billwiseEle = _viewModel.GetXElementForOpeningBalance();

                // Cash Sales
                XElement salesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                string cashSalesAmountResult = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCashSalesAmount.ToString());

                string card4AmountResult;
                XElement Sales4Ele = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                card4AmountResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), Sales4Ele, TransType.GetCash4YouSales.ToString());

                // Card Sales
                string cardSalesAmountResult;
                // Card sales reuse salesEle, the same request element built for cash sales.
                cardSalesAmountResult = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCardSalesAmount.ToString());

                // Order Booking Sales
                XElement salesOrderBookingEle = _viewModel.GetXElementForSales((int)MenuItemId.OrderBooking);
                string orderBookingSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), salesOrderBookingEle, TransType.GetSalesOrder.ToString());

                // POS Sales
                XElement posSalesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                posSalesEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                string posSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posSalesEle, TransType.GetPosSalesByUserId.ToString());

                XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), posReturnEle, TransType.GetPOSSaleReturnByUserId.ToString());

                // Party Receipts
                string PartyReceiptsResult = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), billwiseEle, TransType.GetPartyReceipts.ToString());

                // COD                
                XElement CODEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                CODEle.Add(new XAttribute("POSMenuItemId", (int)MenuItemId.PosSales));
                string CODResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), CODEle, TransType.GetCODForDayEnd.ToString());

                // COD Refund
                XElement CODREfEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                CODREfEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                string CODREfResult = dch.GetResultFromDataBase(SPName.Sales_GetSales.ToString(), CODREfEle, TransType.GetCODRefundData.ToString());

                // Party Payments
                string partyPayments = dch.GetResultFromDataBase(SPName.Sales_GetDaywiseSalesReturnWiseTransactions.ToString(), billwiseEle, TransType.GetPartyPayments.ToString());

                // Cash Deposit Slip
                XElement CDSEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                CDSEle.Add(new XElement("CashDepositSlip", new XAttribute("CashDepositSlipMenuId", (int)MenuItemId.CouponsDepositSlip)));
                // Deposit slip results are fetched now but appended last, after the closing
                // balance.
                string CDSResult = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), CDSEle, TransType.GetCashDepositSlipData.ToString());

                // Coupons Deposit Slip
                XElement CDSEle1 = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                string CouponsDepositResult = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), CDSEle1, TransType.GetCouponsDepositSlipData.ToString());                

                // Queried and appended only after every other request has run, yet still the first
                // rows in the list.
                GetOpeningBalanceData();

                if (!string.IsNullOrEmpty(cashSalesAmountResult))
                {
                    FillingData(cashSalesAmountResult);
                }

                if (!string.IsNullOrEmpty(card4AmountResult))
                {
                    FillingData(card4AmountResult);
                }

                if (!string.IsNullOrEmpty(cardSalesAmountResult))
                {
                    FillingData(cardSalesAmountResult);
                }

                if (!string.IsNullOrEmpty(orderBookingSalesResult))
                {
                    FillingData(orderBookingSalesResult);
                }

                if (!string.IsNullOrEmpty(posSalesResult))
                {
                    FillingData(posSalesResult);
                }

                if (!string.IsNullOrEmpty(posReturnResult))
                {
                    FillingData(posReturnResult);
                }

                // Totals are computed after all sales results are appended and before party
                // receipts, so party receipt rows never enter these sums.
                CalculationForTotalCashSales();
                CalculationForTotalCardSales();
                CalculationForTotalCouponSales();

                if (!string.IsNullOrEmpty(PartyReceiptsResult))
                {
                    FillingData(PartyReceiptsResult);
                }

                if (!string.IsNullOrEmpty(CODResult))
                {
                    FillingData(CODResult);
                }

                if (!string.IsNullOrEmpty(CODREfResult))
                {
                    FillingData(CODREfResult);
                }

                // Party receipts are already in the list here, while party payments are appended
                // just after, so only the receipts reach this figure.
                CalculationForCashToBeReceived();

                if (!string.IsNullOrEmpty(partyPayments))
                {
                    FillingData(partyPayments);
                }

                //--Data Source For 'CASH DIFF (EXCESS OR SHORTAGES)'--            
                CalulationForShortageOrExcess();

                CalculationForTotalCardOutlets();

                //Data Source For 'Bank Payments'
                GetBankPaymetsData();

                // Runs after bank payments are appended, so the Bank Payments rows from that query
                // are subtracted.
                CalulationForCardShortageOrExcess();

                CalulationForTotalShortageOrExcess();

                //Data Source For 'CLOSING BALANCE'
                GetClosingBalanceData();

                // Each slip header is added only when its slip has data.
                if (!string.IsNullOrEmpty(CDSResult))
                {
                    GetHeaderForCashDepositSlip();
                    FillingData(CDSResult);
                }

                if (!string.IsNullOrEmpty(CouponsDepositResult))
                {
                    GetHeaderForCouponsDepositSlip();
                    FillingData(CouponsDepositResult);
                }
            }
        }

        /// <summary>
        /// This method is used to Get OpeningBalance Data.        
        /// </summary>
        private void GetOpeningBalanceData()
        {
            // Example: a result of "1500.5" gives Amount 1500.5 and AmountAsString "1500.50". An
            // empty or unparsable result leaves 0 and "0.00", so this row appears even without
            // data. Parsing uses the current culture.
            DayEndClosingReportData balanceData = new DayEndClosingReportData();
            balanceData.Particulars = "Opening Balance";
            balanceData.IsBold = true;
            XElement billwiseEle = _viewModel.GetXElementForOpeningBalanceNew();
            // The request carries the cash receipt menu id in a CashReceipts element.
            billwiseEle.Add(new XElement("CashReceipts", new XAttribute("MenuItemId", (int)MenuItemId.CashReceipt)));
            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), billwiseEle, TransType.GetOpeningBalanceForDayEnd.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                decimal amt;
                amt = decimal.Zero;
                decimal.TryParse(result, out amt);
                balanceData.Amount = amt;
            }

            balanceData.AmountAsString = balanceData.Amount.ToString("0.00");

            filterList.Add(balanceData);
            // A blank row follows as a spacer between sections.
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Get Closing Balance Data.
        /// </summary>
        private void GetClosingBalanceData()
        {
            // Built from the same request element as the opening balance. FillingData appends the
            // rows and a spacer only when the result is non-empty.
            XElement billwiseEle = _viewModel.GetXElementForOpeningBalanceNew();
            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), billwiseEle, TransType.GetClosingBalanceOfEmp.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                FillingData(result);
            }
        }

        /// <summary>
        /// This method is used to Get User Wise Data From DataBase.
        /// </summary>
        private void GetUserWiseDateFromDataBase()
        {
            // Applies the same 17-entry rule as the combined pass, evaluated again for each user.
            if (generalDayEndList != null && generalDayEndList.Count > 0 && generalDayEndList.Count == 17)
            {
                // One block of sections is built for each returned user. An empty list adds no
                // rows, and View then clears the report.
                List<CommonMstData> usersList = GetUsersList();
                if (usersList != null && usersList.Count > 0)
                {
                    int row = 0;
                    foreach (var item in usersList)
                    {
                        row++;
                        DayEndClosingReportData data = new DayEndClosingReportData();
                        // Each block starts with a bold name row that has no UserId set. Per-user
                        // sums filter by UserId, so this row is never counted.
                        data.Particulars = item.Name + " : ";
                        data.IsBold = true;
                        filterList.Add(data);

                        // This user's UserData element is added to several requests. Adding an
                        // XElement that already has a parent copies it, so each request carries
                        // its own UserData child.
                        XElement billwiseEle = new XElement("UserData", new XAttribute("UserId", item.Id));


                        // Reused for this user's cash sales and card sales requests.
                        XElement salesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                        salesEle.Add(billwiseEle);

                        if (Convert.ToInt32(generalDayEndList[0].Attribute("Status").Value).Equals(1))
                        {
                            // Entry 0 adds the user's opening balance row tagged with the user's
                            // id, plus a spacer.
                            GetUserWiseOpeningBalanceData(billwiseEle);
                        }
                        if (Convert.ToInt32(generalDayEndList[1].Attribute("Status").Value).Equals(1))
                        {
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCashSalesAmount.ToString());
                            if (!string.IsNullOrEmpty(result))
                                FillingData(result);
                        }

                        if (Convert.ToInt32(generalDayEndList[2].Attribute("Status").Value).Equals(1))
                        {
                            XElement sE = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                            sE.Add(billwiseEle);
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), sE, TransType.GetCash4YouSales.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                FillingData(result);
                            }
                        }

                        if (Convert.ToInt32(generalDayEndList[3].Attribute("Status").Value).Equals(1))
                        {
                            string cardSalesAmountResult = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCardSalesAmount.ToString());
                            if (!string.IsNullOrEmpty(cardSalesAmountResult))
                                FillingData(cardSalesAmountResult);
                        }

                        if (Convert.ToInt32(generalDayEndList[4].Attribute("Status").Value).Equals(1))
                        {
                            XElement salesOrderEle = _viewModel.GetXElementForSales((int)MenuItemId.OrderBooking);
                            salesOrderEle.Add(billwiseEle);
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesOrderEle, TransType.GetSalesOrder.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                FillingData(result);
                            }
                        }

                        if (Convert.ToInt32(generalDayEndList[5].Attribute("Status").Value).Equals(1))
                        {
                            XElement posSalesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                            posSalesEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                            posSalesEle.Add(billwiseEle);
                            string posSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posSalesEle, TransType.GetPosSalesByUserId.ToString());
                            if (!string.IsNullOrEmpty(posSalesResult))
                            {
                                FillingData(posSalesResult);
                            }

                            XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                            posReturnEle.Add(billwiseEle);
                            string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posReturnEle, TransType.GetPOSSaleReturnByUserId.ToString());
                            if (!string.IsNullOrEmpty(posReturnResult))
                            {
                                FillingData(posReturnResult);
                            }
                        }

                        if (Convert.ToInt32(generalDayEndList[1].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[2].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[3].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[4].Attribute("Status").Value).Equals(1) || Convert.ToInt32(generalDayEndList[5].Attribute("Status").Value).Equals(1))
                        {
                            // Per-user totals count only rows whose UserId equals this user.
                            // FillingData sets UserId only from a UserId attribute in the result,
                            // so rows returned without one are left out.
                            CalculationForTotalCashSales(item.Id);
                            CalculationForTotalCardSales(item.Id);
                            CalculationForTotalCouponSales(item.Id);
                        }

                        // One element, carrying this user's UserData, is shared by the party
                        // receipts and party payments requests.
                        XElement threeManyEle = _viewModel.GetXElementForOpeningBalance();
                        threeManyEle.Add(billwiseEle);

                        if (Convert.ToInt32(generalDayEndList[6].Attribute("Status").Value).Equals(1))
                        {
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), threeManyEle, TransType.GetPartyReceipts.ToString());
                            if (!string.IsNullOrEmpty(result))
                                FillingData(result);
                        }

                        if (Convert.ToInt32(generalDayEndList[7].Attribute("Status").Value).Equals(1))
                        {
                            //COD Sales
                            XElement posSalesEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                            posSalesEle.Add(new XAttribute("POSMenuItemId", (int)MenuItemId.PosSales));
                            posSalesEle.Add(billwiseEle);

                            string posSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posSalesEle, TransType.GetCODForDayEnd.ToString());
                            if (!string.IsNullOrEmpty(posSalesResult))
                            {
                                FillingData(posSalesResult);
                            }
                        }

                        if (Convert.ToInt32(generalDayEndList[8].Attribute("Status").Value).Equals(1))
                        {
                            //COD Refund
                            XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                            posReturnEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                            posReturnEle.Add(billwiseEle);

                            string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posReturnEle, TransType.GetCODRefundData.ToString());
                            if (!string.IsNullOrEmpty(posReturnResult))
                            {
                                FillingData(posReturnResult);
                            }
                        }
                        if (Convert.ToInt32(generalDayEndList[9].Attribute("Status").Value).Equals(1))
                        {
                            // Entry 9 reads this user's Total Cash Incl.Order Booking row, which
                            // exists only if the per-user totals ran above.
                            CalculationForCashToBeReceived(item.Id);
                        }

                        if (Convert.ToInt32(generalDayEndList[10].Attribute("Status").Value).Equals(1))
                        {
                            //Party Payments
                            string partyPayments = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), threeManyEle, TransType.GetPartyPayments.ToString());
                            if (!string.IsNullOrEmpty(partyPayments))
                                FillingData(partyPayments);
                        }

                        if (Convert.ToInt32(generalDayEndList[11].Attribute("Status").Value).Equals(1))
                        {
                            CalulationForShortageOrExcess(item.Id);
                        }

                        if (Convert.ToInt32(generalDayEndList[12].Attribute("Status").Value).Equals(1))
                        {                            
                            CalculationForTotalCardOutlets(item.Id);
                        }

                        if (Convert.ToInt32(generalDayEndList[13].Attribute("Status").Value).Equals(1))
                        {                            
                            GetBankPaymetsData(item.Id);
                        }

                        if (Convert.ToInt32(generalDayEndList[14].Attribute("Status").Value).Equals(1))
                        {
                            CalulationForCardShortageOrExcess(item.Id);
                        }

                        // The total difference and the closing balance are added for every user,
                        // whatever the settings say.
                        CalulationForTotalShortageOrExcess(item.Id);

                        GetUserWiseClosingBalanceData(billwiseEle);

                        if (Convert.ToInt32(generalDayEndList[15].Attribute("Status").Value).Equals(1))
                        {
                            XElement customerEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                            customerEle.Add(billwiseEle);
                            customerEle.Add(new XElement("CashDepositSlip", new XAttribute("CashDepositSlipMenuId", (int)MenuItemId.CouponsDepositSlip)));
                            // The cash slip request for a user carries the user's data and the
                            // coupons slip menu id. Its header is added only when the result is
                            // non-empty.
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), customerEle, TransType.GetCashDepositSlipDataUserWise.ToString());                                                       
                            if (!string.IsNullOrEmpty(result))
                            {
                                GetHeaderForCashDepositSlip();
                                FillingData(result);
                            }
                        }

                        if (Convert.ToInt32(generalDayEndList[16].Attribute("Status").Value).Equals(1))
                        {
                            XElement customerEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                            customerEle.Add(billwiseEle);                            
                            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), customerEle, TransType.GetCouponsDepositSlipDataUserWise.ToString());
                            if (!string.IsNullOrEmpty(result))
                            {
                                GetHeaderForCouponsDepositSlip();
                                FillingData(result);
                            }
                        }
                    }
                }

            }

            else
            {

                // Without a 17-entry settings list, each user gets every section. All requests are
                // sent before the results are appended in fixed order.
                List<CommonMstData> usersList = GetUsersList();
                if (usersList != null && usersList.Count > 0)
                {
                    int row = 0;
                    foreach (var item in usersList)
                    {
                        row++;
                        DayEndClosingReportData data = new DayEndClosingReportData();
                        data.Particulars = item.Name + " : ";
                        data.IsBold = true;
                        filterList.Add(data);

                        XElement billwiseEle = new XElement("UserData", new XAttribute("UserId", item.Id));

                        // Here the opening balance is added immediately after the user's name row,
                        // before the other requests are sent.
                        GetUserWiseOpeningBalanceData(billwiseEle);

                        // Cash Sales                
                        XElement salesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                        salesEle.Add(billwiseEle);
                        string cashSalesAmountResult = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCashSalesAmount.ToString());

                        XElement sEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                        sEle.Add(billwiseEle);
                        string card4AmountResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), sEle, TransType.GetCash4YouSales.ToString());

                        // Card Sales
                        string cardSalesAmountResult = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesEle, TransType.GetSalesCardSalesAmount.ToString());

                        // Order Booking Sales
                        XElement salesOrderBookingEle = _viewModel.GetXElementForSales((int)MenuItemId.OrderBooking);
                        salesOrderBookingEle.Add(billwiseEle);
                        string orderBookingSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), salesOrderBookingEle, TransType.GetSalesOrder.ToString());

                        // POS Sales
                        XElement posSalesEle = _viewModel.GetXElementForSales((int)MenuItemId.PosSales);
                        posSalesEle.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                        posSalesEle.Add(billwiseEle);
                        string posSalesResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posSalesEle, TransType.GetPosSalesByUserId.ToString());

                        XElement posReturnEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                        posReturnEle.Add(billwiseEle);
                        string posReturnResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posReturnEle, TransType.GetPOSSaleReturnByUserId.ToString());

                        // Party Receipts
                        XElement threeManyEle = _viewModel.GetXElementForOpeningBalance();
                        threeManyEle.Add(billwiseEle);
                        string PartyReceiptsResult = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), threeManyEle, TransType.GetPartyReceipts.ToString());

                        //COD Sales
                        XElement posSalesElemntEle = _viewModel.GetXElementForSales((int)MenuItemId.SalesInvoice);
                        posSalesElemntEle.Add(new XAttribute("POSMenuItemId", (int)MenuItemId.PosSales));
                        posSalesElemntEle.Add(billwiseEle);
                        string CODResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posSalesElemntEle, TransType.GetCODForDayEnd.ToString());

                        //COD Refund
                        XElement posReturnEleCod = _viewModel.GetXElementForSales((int)MenuItemId.SalesReturn);
                        posReturnEleCod.Add(new XAttribute("POSReturnMenuItemId", (int)MenuItemId.PosReturn));
                        posReturnEleCod.Add(billwiseEle);
                        string CODREfResult = dch.GetResultFromDataBase(SPName.Sales_GetSalesUserwise.ToString(), posReturnEleCod, TransType.GetCODRefundData.ToString());

                        // Party Payments
                        string partyPayments = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), threeManyEle, TransType.GetPartyPayments.ToString());

                        // Cash Deposit Slip
                        XElement customerEle = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                        customerEle.Add(billwiseEle);
                        customerEle.Add(new XElement("CashDepositSlip", new XAttribute("CashDepositSlipMenuId", (int)MenuItemId.CouponsDepositSlip)));
                        string CDSResult = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), customerEle, TransType.GetCashDepositSlipDataUserWise.ToString());

                        // The coupons slip request carries only the user's data, with no nested
                        // slip element.
                        XElement customerEleCoupons = _viewModel.GetXElementForSales((int)MenuItemId.CashDepositSlip);
                        customerEleCoupons.Add(billwiseEle);
                        string CouponsDepositResult = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), customerEleCoupons, TransType.GetCouponsDepositSlipDataUserWise.ToString());                        


                        if (!string.IsNullOrEmpty(cashSalesAmountResult))
                        {
                            FillingData(cashSalesAmountResult);
                        }

                        if (!string.IsNullOrEmpty(card4AmountResult))
                        {
                            FillingData(card4AmountResult);
                        }

                        if (!string.IsNullOrEmpty(cardSalesAmountResult))
                        {
                            FillingData(cardSalesAmountResult);
                        }

                        if (!string.IsNullOrEmpty(orderBookingSalesResult))
                        {
                            FillingData(orderBookingSalesResult);
                        }

                        if (!string.IsNullOrEmpty(posSalesResult))
                        {
                            FillingData(posSalesResult);
                        }

                        if (!string.IsNullOrEmpty(posReturnResult))
                        {
                            FillingData(posReturnResult);
                        }



                        // These totals read only the sales rows appended above; party receipts,
                        // COD and later rows are added afterwards.
                        CalculationForTotalCashSales(item.Id);
                        CalculationForTotalCardSales(item.Id);
                        CalculationForTotalCouponSales(item.Id);

                        if (!string.IsNullOrEmpty(PartyReceiptsResult))
                        {
                            FillingData(PartyReceiptsResult);
                        }

                        if (!string.IsNullOrEmpty(CODResult))
                        {
                            FillingData(CODResult);
                        }

                        if (!string.IsNullOrEmpty(CODREfResult))
                        {
                            FillingData(CODREfResult);
                        }

                        // Party receipts and COD rows are already present, but this user's party
                        // payments are appended just after this calculation.
                        CalculationForCashToBeReceived(item.Id);

                        if (!string.IsNullOrEmpty(partyPayments))
                        {
                            FillingData(partyPayments);
                        }

                        //--Data Source For 'CASH DIFF (EXCESS OR SHORTAGES)'--            
                        CalulationForShortageOrExcess(item.Id);

                        CalculationForTotalCardOutlets(item.Id);

                        //Data Source For 'Bank Payments'
                        GetBankPaymetsData(item.Id);

                        CalulationForCardShortageOrExcess(item.Id);

                        // Combines this user's cash and card difference rows computed just above.
                        CalulationForTotalShortageOrExcess(item.Id);

                        //Data Source For 'CLOSING BALANCE'
                        GetUserWiseClosingBalanceData(billwiseEle);

                        // Slip headers and rows come after the closing balance, inside this user's
                        // block.
                        if (!string.IsNullOrEmpty(CDSResult))
                        {
                            GetHeaderForCashDepositSlip();
                            FillingData(CDSResult);
                        }

                        if (!string.IsNullOrEmpty(CouponsDepositResult))
                        {
                            GetHeaderForCouponsDepositSlip();
                            FillingData(CouponsDepositResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to Get UserWise Opening Balance Data.
        /// </summary>
        /// <param name="userXELe">XElement</param>
        private void GetUserWiseOpeningBalanceData(XElement userXELe)
        {
            DayEndClosingReportData balanceData = new DayEndClosingReportData();
            balanceData.Particulars = "Opening Balance";
            // The UserId is taken from the UserData element, so this row is matched by the
            // per-user cash difference. A missing attribute throws here.
            balanceData.UserId = Convert.ToInt64(userXELe.Attribute("UserId").Value);
            balanceData.IsBold = true;
            XElement billwiseEle = _viewModel.GetXElementForOpeningBalanceNew();
            billwiseEle.Add(userXELe);
            billwiseEle.Add(new XElement("CashReceipts", new XAttribute("MenuItemId", (int)MenuItemId.CashReceipt)));
            // Same parsing rule as the combined opening balance: empty or unparsable text yields 0
            // and "0.00".
            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), billwiseEle, TransType.GetOpeningBalanceForDayEndUserWise.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                decimal amt;
                amt = decimal.Zero;
                decimal.TryParse(result, out amt);
                balanceData.Amount = amt;
            }

            balanceData.AmountAsString = balanceData.Amount.ToString("0.00");

            filterList.Add(balanceData);
            // A blank spacer follows the opening balance row.
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Get UserWise ClOsing Balance Data.
        /// </summary>
        /// <param name="userXELe">XElement</param>
        private void GetUserWiseClosingBalanceData(XElement userXELe)
        {
            // The closing balance request carries this user's UserData element. The rows are
            // appended only when the result is non-empty.
            XElement billwiseEle = _viewModel.GetXElementForOpeningBalanceNew();
            billwiseEle.Add(userXELe);
            string result = dch.GetResultFromDataBase(SPName.Sales_GetDenominations.ToString(), billwiseEle, TransType.GetClosingBalanceOfEmpUserWise.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                FillingData(result);
            }
        }

        /// <summary>
        /// This method is used to Get Users List.
        /// </summary>
        /// <returns>List of Common Master Data.</returns>
        private List<CommonMstData> GetUsersList()
        {
            // Returns an empty list when the query yields nothing.
            List<CommonMstData> returnUsersList = new List<CommonMstData>();
            XElement inputXEle = _viewModel.GetXelementForUserData();
            // The request element for the user query comes from the view model's user data.
            string result = dch.GetResultFromDataBase(SPName.Sales_GetUserwiseDaywiseSalesReturnWiseTransactions.ToString(), inputXEle, TransType.GetUsers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resXEle = XElement.Parse(result);
                if (resXEle != null && resXEle.HasElements)
                {
                    foreach (var item in resXEle.Elements())
                    {
                        CommonMstData customerData = new CommonMstData();
                        // A missing UserName or UserId leaves that field at its default. A
                        // non-numeric UserId makes Convert.ToInt64 throw.
                        if (item.Attribute("UserName") != null)
                            customerData.Name = item.Attribute("UserName").Value;
                        if (item.Attribute("UserId") != null)
                            customerData.Id = Convert.ToInt64(item.Attribute("UserId").Value);

                        returnUsersList.Add(customerData);
                    }
                }
            }
            return returnUsersList;
        }

        // Empty Header Data Source added for Cash and Coupons Deposit slip
        private void GetHeaderForCashDepositSlip()
        {
            // The header row carries only a title and bold weight, so it has no amount and is not
            // counted by any sum.
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Cash Deposit Slip";
            data.IsBold = true;   
            filterList.Add(data);
        }

        private void GetHeaderForCouponsDepositSlip()
        {
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Coupons Deposit Slip";
            data.IsBold = true;
            filterList.Add(data);
        }

        /// <summary>
        /// This method is used to Refreash the Data from the respected data base method.
        /// </summary>
        /// <param name="result">String type of Data.</param>
        private void FillingData(string result)
        {
            // Each child of the result root becomes one row. Text that is not XML makes
            // XElement.Parse throw, and a non-numeric Amount, Coupon, Card or Refund makes the
            // Convert calls throw.
            XElement resultEle = XElement.Parse(result);
            if (resultEle != null && resultEle.HasElements)
            {
                foreach (var item in resultEle.Elements())
                {
                    DayEndClosingReportData data = new DayEndClosingReportData();

                    if (item.Attribute("Particulars") != null)
                        data.Particulars = item.Attribute("Particulars").Value;

                    if (item.Attribute("Detail") != null)
                        data.Detail = item.Attribute("Detail").Value;

                    if (item.Attribute("Amount") != null)
                        data.Amount = Convert.ToDecimal(item.Attribute("Amount").Value);

                    // Zero amounts stay blank except for three labels. Example: COD with Amount 0
                    // leaves AmountAsString unset, while Opening Balance with Amount 0 shows
                    // "0.00".
                    if (data.Amount != decimal.Zero || data.Particulars == "Opening Balance" || data.Particulars == "Total Cash Paid" || data.Particulars == "Actual Cash Submitted")
                        data.AmountAsString = data.Amount.ToString("0.00");

                    // Only a trailing ".00" is removed. Example: Total Sales of 25 becomes "25.00"
                    // and then "25", while 25.50 stays "25.50".
                    if (data.Particulars == "Total Sales" || data.Particulars == "Order Booking")
                        data.AmountAsString = data.AmountAsString.Replace(".00", string.Empty);

                    if (item.Attribute("Coupon") != null)
                        data.Coupon = Convert.ToInt32(item.Attribute("Coupon").Value);
                    if (item.Attribute("Card") != null)
                        data.Card = Convert.ToInt32(item.Attribute("Card").Value);
                    if (item.Attribute("Refund") != null)
                        data.IsRefund = Convert.ToInt32(item.Attribute("Refund").Value);
                    // Rows get a UserId only in user-wise mode, which is what lets the per-user
                    // calculations separate them.
                    if (_viewModel._summaryData.IsUserWise == 1) // To Identify userwise filter is checked or not
                    {
                        if (item.Attribute("UserId") != null)
                            data.UserId = Convert.ToInt64(item.Attribute("UserId").Value);
                    }


                    filterList.Add(data);
                }

                // A blank spacer is added after each non-empty result, but not when the root has
                // no children.
                filterList.Add(new DayEndClosingReportData());
            }
        }

        /// <summary>
        /// This method is used to Calculate the Totoal Cash Sales.
        /// </summary>
        private void CalculationForTotalCashSales()
        {
            // Summed over the whole list. Cash received, cash amount and refund use the Detail
            // text, while sales and COD use Amount. Only Refund rows whose IsRefund equals 1 are
            // subtracted.
            decimal salesAmountAtDollar1 = filterList.Where(x => x.Particulars.Equals("Total Cash Sales")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal toalCodAmountatDollar2 = filterList.Where(x => x.Particulars.Equals("COD")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal partyReceipts = filterList.Where(x => x.Particulars.Equals("Cash Received")).Sum(x => Convert.ToDecimal(x.Detail));
            decimal cash4YouCashReceived = filterList.Where(x => x.Particulars.Equals("Cash Amount")).Sum(x => Convert.ToDecimal(x.Detail));
            decimal toalRefundAmtAtDollar = filterList.Where(x => x.Particulars.Equals("Refund") && x.IsRefund.Equals(1)).Sum(x => Convert.ToDecimal(x.Detail));

            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Cash Incl.Order Booking";
            // Example: Total Cash Sales 1000, COD 200, Cash Received 50, Cash Amount 30 and Refund
            // 80 give (1000 + 200 + 50 + 30) - 80 = 1200.
            data.Amount = (salesAmountAtDollar1 + toalCodAmountatDollar2 + partyReceipts + cash4YouCashReceived) - toalRefundAmtAtDollar;
            data.AmountAsString = data.Amount.ToString("0.00");

            filterList.Add(data);
        }

        /// <summary>
        /// This method is used to Calculate the Totoal Card Sales.
        /// </summary>
        private void CalculationForTotalCardSales()
        {
            // Example: two rows marked Card with Detail 600 and 250, plus Bank Amount 50, give a
            // Total Card Amount of 900. A null Detail counts as zero.
            decimal salesAmountAtDollar1 = filterList.Where(x => x.Card.Equals(1)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal payeTotalSaleAtDollar2 = filterList.Where(x => x.Particulars.Equals("Bank Amount")).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Card Amount";
            data.Amount = salesAmountAtDollar1 + payeTotalSaleAtDollar2;
            data.AmountAsString = data.Amount.ToString("0.00");

            filterList.Add(data);
        }

        /// <summary>
        /// This method is used to Calculate the Totoal Coupon Sales.
        /// </summary>
        private void CalculationForTotalCouponSales()
        {
            // One Total row is added per row whose Coupon equals 1. Example: a coupon row with
            // Particulars "Voucher" and Detail "120" adds "Total Voucher" showing "120.00".
            List<DayEndClosingReportData> couponDataList = filterList.Where(x => x.Coupon.Equals(1)).ToList();

            if (couponDataList != null && couponDataList.Count > 0)
            {
                foreach (var item in couponDataList)
                {
                    DayEndClosingReportData data = new DayEndClosingReportData();
                    data.Particulars = "Total " + item.Particulars;
                    data.Amount = Convert.ToDecimal(item.Detail);
                    data.AmountAsString = data.Amount.ToString("0.00");

                    filterList.Add(data);
                }
            }

            // The spacer is added even when no coupon rows were found.
            filterList.Add(new DayEndClosingReportData());
        }
          

        /// <summary>
        /// This method is used to Calculate the Totoal Cash To be Received from Other user.
        /// </summary>
        private void CalculationForCashToBeReceived()
        {
            // Example: Total Cash Incl.Order Booking 1200, Total Cash Paid 100, Party Receipts 300
            // and Party Payments 50 give 1200 - 100 + 300 - 50 = 1350.
            decimal solProductCountAtDollar1 = filterList.Where(x => x.Particulars.Equals("Total Cash Incl.Order Booking")).Sum(x => x.Amount);
            decimal toalRefundAmtAtDollar = filterList.Where(x => x.Particulars.Equals("Total Cash Paid")).Sum(x => x.Amount);
            decimal partyReceipts = filterList.Where(x => x.Particulars.Equals("Party Receipts")).Sum(x => x.Amount);
            decimal partyPayment = filterList.Where(x => x.Particulars.Equals("Party Payments")).Sum(x => x.Amount);
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Cash To be Submitted By Outlets";
            data.Amount = solProductCountAtDollar1 - toalRefundAmtAtDollar + partyReceipts - partyPayment;
            data.AmountAsString = data.Amount.ToString("0.00");
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate the Cash Difference(Excess or Shortages).
        /// </summary>
        private void CalulationForShortageOrExcess()
        {
            // Example: Opening Balance 500, plus 1350 to be submitted, minus Actual Cash Submitted
            // 1800, gives 50; a negative result means more cash was submitted than expected.
            decimal opening = filterList.Where(x => x.Particulars.Equals("Opening Balance")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalCashToBeSubmited = filterList.Where(x => x.Particulars.Equals("Total Cash To be Submitted By Outlets")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalCashCountatOutlets = filterList.Where(x => x.Particulars.Equals("Actual Cash Submitted")).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Cash Diff (Excess Or Shortages)";
            data.Amount = opening + totalCashToBeSubmited - totalCashCountatOutlets;
            data.AmountAsString = data.Amount.ToString("0.00");
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate the Totoal card Swipe at Outlets
        /// </summary>
        private void CalculationForTotalCardOutlets()
        {
            // Uses the same inputs as Total Card Amount but is labelled as the outlet swipe total
            // and is followed by a spacer. The card difference reads this label.
            decimal posSalesAmountAtDollar1 = filterList.Where(x => x.Card.Equals(1)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal partyPaySalesAtDollar2 = filterList.Where(x => x.Particulars.Equals("Bank Amount")).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Card Swipe At Outlets";
            data.Amount = posSalesAmountAtDollar1 + partyPaySalesAtDollar2;
            data.AmountAsString = data.Amount.ToString("0.00");
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to get Bank Payments Data.
        /// </summary>
        private void GetBankPaymetsData()
        {
            // Distinct Particulars of card rows are sent as bank names. Example: card rows
            // labelled "Bank A", "Bank A" and "Bank B" produce two BankPaymentsData elements.
            List<string> banksList = filterList.Where(x => x.Card.Equals(1)).Select(x => x.Particulars).Distinct().ToList();
            if (banksList != null && banksList.Count > 0)
            {
                // Expression to Get Bank Payments 
                XElement custXEle = _viewModel.GetXElementForSales((int)MenuItemId.ReceiptVoucher);
                ////Loop to Frame DataXML. 
                foreach (var item in banksList)
                {
                    custXEle.Add(new XElement("BankPaymentsData", new XAttribute("BankName", item)));
                }

                string res = dch.GetResultFromDataBase(SPName.Trans_GetVoucherEntryData.ToString(), custXEle, TransType.GetBankPaymentsDayEnd.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    FillingData(res);
                }
            }
        }

        /// <summary>
        /// This method is used to Calculate the Card Difference(Excess or Shortages).
        /// </summary>
        private void CalulationForCardShortageOrExcess()
        {
            // Example: Total Card Swipe At Outlets 900 minus Bank Payments 880 gives 20.
            decimal totalCountatOutlets = filterList.Where(x => x.Particulars.Equals("Total Card Swipe At Outlets")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalBankPayment = filterList.Where(x => x.Particulars.Equals("Bank Payments")).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Card Diff (Excess Or Shortages)";
            data.Amount = totalCountatOutlets - totalBankPayment;
            data.AmountAsString = data.Amount.ToString("0.00");
            userWiseOpenBal = data.Amount;
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate Total Cash and Card Diff(Excess or Shortages).
        /// </summary>
        private void CalulationForTotalShortageOrExcess()
        {
            // If any conversion in the sums throws, the catch skips both this row and its spacer,
            // and the report continues.
            try
            {
                decimal CDSOrESS = filterList.Where(x => x.Particulars.Equals("Cash Diff (Excess Or Shortages)")).Sum(x => Convert.ToDecimal(x.Amount));
                decimal CDOrESS = filterList.Where(x => x.Particulars.Equals("Card Diff (Excess Or Shortages)")).Sum(x => Convert.ToDecimal(x.Amount));
                DayEndClosingReportData data = new DayEndClosingReportData();
                data.Particulars = "Total Cash And Card Diff(Excess Or Shortages)";
                // Example: a cash difference of 50 and a card difference of 20 give 70.
                data.Amount = CDSOrESS + CDOrESS;
                data.AmountAsString = data.Amount.ToString("0.00");
                filterList.Add(data);
                filterList.Add(new DayEndClosingReportData());
            }
            catch
            { }
        }


        /// <summary>
        /// This method is used to Calculate the Total Cash Sales UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed</param>
        private void CalculationForTotalCashSales(long userId)
        {
            // Same formula as the combined version, but every term is limited to rows whose UserId
            // equals the given user, and the new row is tagged with that user.
            decimal salesAmountAtDollar1 = filterList.Where(x => x.Particulars.Equals("Total Cash Sales") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal partyReceipts = filterList.Where(x => x.Particulars.Equals("Cash Received") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal cash4YouCashReceived = filterList.Where(x => x.Particulars.Equals("Cash Amount") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal toalCodAmountatDollar2 = filterList.Where(x => x.Particulars.Equals("COD") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal toalRefundAmtAtDollar = filterList.Where(x => x.Particulars.Equals("Refund") && x.IsRefund.Equals(1) && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));

            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Cash Incl.Order Booking";

            data.Amount = (salesAmountAtDollar1 + partyReceipts + cash4YouCashReceived + toalCodAmountatDollar2) - toalRefundAmtAtDollar;

            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;

            filterList.Add(data);
        }

        /// <summary>
        /// This method is used to Calculate the Total Card Sales UserWise.
        /// </summary>
        /// <param name="userId">Id of th User whom the Calculation to be Performed.</param>
        private void CalculationForTotalCardSales(long userId)
        {
            // Only this user's card and Bank Amount rows are summed. The result row carries the
            // user's id so later per-user filters can find it.
            decimal salesAmountAtDollar1 = filterList.Where(x => x.Card.Equals(1) && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal payeTotalSaleAtDollar2 = filterList.Where(x => x.Particulars.Equals("Bank Amount") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Card Amount";
            data.Amount = salesAmountAtDollar1 + payeTotalSaleAtDollar2;
            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;
            filterList.Add(data);
        }

        /// <summary>
        /// This method is used to Calculate the Total Coupon Sales UserWsie.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalculationForTotalCouponSales(long userId)
        {
            // Adds a Total row for each of this user's coupon rows, then a spacer whether or not
            // any were found.
            List<DayEndClosingReportData> couponDataList = filterList.Where(x => x.Coupon.Equals(1) && x.UserId.Equals(userId)).ToList();
            {
                if (couponDataList != null && couponDataList.Count > 0)
                {
                    foreach (var item in couponDataList)
                    {
                        DayEndClosingReportData data = new DayEndClosingReportData();
                        data.Particulars = "Total " + item.Particulars;
                        data.Amount = Convert.ToDecimal(item.Detail);
                        data.AmountAsString = data.Amount.ToString("0.00");
                        data.UserId = userId;
                        filterList.Add(data);
                    }
                }

                filterList.Add(new DayEndClosingReportData());
            }
        }

        /// <summary>
        /// This method is used to Calculate the Total Cash To be Recieved From Other user.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalculationForCashToBeReceived(long userId)
        {
            // Reads the user's Total Cash Incl.Order Booking and Total Cash Paid rows. A term with
            // no matching row for this user contributes zero.
            decimal solProductCountAtDollar1 = filterList.Where(x => x.Particulars.Equals("Total Cash Incl.Order Booking") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            decimal toalRefundAmtAtDollar = filterList.Where(x => x.Particulars.Equals("Total Cash Paid") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            // Party receipts and payments are filtered by user here, like the other terms.
            decimal partyReceipts = filterList.Where(x => x.Particulars.Equals("Party Receipts") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            decimal partyPayment = filterList.Where(x => x.Particulars.Equals("Party Payments") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Cash To be Submitted By Outlets";
            data.Amount = solProductCountAtDollar1 - toalRefundAmtAtDollar + partyReceipts - partyPayment;
            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate the Cash Difference(Excess or Shortages) UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalulationForShortageOrExcess(long userId)
        {
            // The opening balance counted here is the row from GetUserWiseOpeningBalanceData,
            // which is tagged with this user's id.
            decimal opening = filterList.Where(x => x.Particulars.Equals("Opening Balance") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalCashToBeSubmited = filterList.Where(x => x.Particulars.Equals("Total Cash To be Submitted By Outlets") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalCashCountatOutlets = filterList.Where(x => x.Particulars.Equals("Actual Cash Submitted") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Cash Diff (Excess Or Shortages)";
            data.Amount = opening + totalCashToBeSubmited - totalCashCountatOutlets;
            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;
            userWiseOpenBal = data.Amount;
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate the Totoal card Swipe at Outlets UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalculationForTotalCardOutlets(long userId)
        {
            // Sums this user's card and Bank Amount Detail values under the outlet swipe label,
            // tagged with the user.
            decimal posSalesAmountAtDollar1 = filterList.Where(x => x.Card.Equals(1) && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            decimal partyPaySalesAtDollar2 = filterList.Where(x => x.Particulars.Equals("Bank Amount") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Total Card Swipe At Outlets";
            data.Amount = posSalesAmountAtDollar1 + partyPaySalesAtDollar2;
            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to get Bank Payments Data UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void GetBankPaymetsData(long userId)
        {
            // Bank names come only from this user's card rows. The request also carries a UserData
            // element with the user's id.
            List<string> banksList = filterList.Where(x => x.Card.Equals(1) && x.UserId.Equals(userId)).Select(x => x.Particulars).Distinct().ToList();

            if (banksList != null && banksList.Count > 0)
            {
                // Expression to Get Bank Payments
                XElement custXEle = _viewModel.GetXElementForSales((int)MenuItemId.ReceiptVoucher);

                ////Data XML for UserWise Passed by User Id
                custXEle.Add(new XElement("UserData", new XAttribute("UserId", userId)));

                // Loop to Frame DataXML. 
                foreach (var item in banksList)
                {
                    custXEle.Add(new XElement("BankPaymentsData", new XAttribute("BankName", item)));
                }

                string res = dch.GetResultFromDataBase(SPName.Trans_GetVoucherEntryData.ToString(), custXEle, TransType.GetBankPaymentsForDayEndUserWise.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    FillingData(res);
                }
            }
        }

        /// <summary>
        /// This method is used to Calculate the Card Difference(Excess or Shortages) UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalulationForCardShortageOrExcess(long userId)
        {
            // Subtracts this user's Bank Payments rows from their swipe total. Rows returned
            // without a UserId are not counted.
            decimal totalCountatOutlets = filterList.Where(x => x.Particulars.Equals("Total Card Swipe At Outlets") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal totalBankPayment = filterList.Where(x => x.Particulars.Equals("Bank Payments") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndClosingReportData data = new DayEndClosingReportData();
            data.Particulars = "Card Diff (Excess Or Shortages)";
            data.Amount = totalCountatOutlets - totalBankPayment;
            data.AmountAsString = data.Amount.ToString("0.00");
            data.UserId = userId;
            userWiseOpenBal = data.Amount;
            filterList.Add(data);
            filterList.Add(new DayEndClosingReportData());
        }

        /// <summary>
        /// This method is used to Calculate Total Cash and Card Diff(Excess or Shortages) UserWise.
        /// </summary>
        /// <param name="userId">Id of the user whom the Calculation is to be Performed.</param>
        private void CalulationForTotalShortageOrExcess(long userId)
        {
            try
            {
                // Any exception in the per-user sums is caught, and this user's total row and
                // spacer are then omitted.
                decimal CDSOrESS = filterList.Where(x => x.Particulars.Equals("Cash Diff (Excess Or Shortages)") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
                decimal CDOrESS = filterList.Where(x => x.Particulars.Equals("Card Diff (Excess Or Shortages)") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
                DayEndClosingReportData data = new DayEndClosingReportData();
                data.Particulars = "Total Cash And Card Diff(Excess Or Shortages)";
                data.Amount = CDSOrESS + CDOrESS;
                data.AmountAsString = data.Amount.ToString("0.00");
                data.UserId = userId;
                filterList.Add(data);
                filterList.Add(new DayEndClosingReportData());
            }
            catch
            { }
        }
        #endregion

        #region IReport Members

        /// <summary>
        /// Property that gets and sets ReportID
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Method to Get Report Options
        /// </summary>
        /// <returns>Returns Report Options.</returns>
        public int ReportOptions()
        {
            // Returns the constant 1 for every call.
            return 1;
        }

        /// <summary>
        /// Method used to View the Respective Report.
        /// </summary>
        /// <returns>Returns false if any validations are invalid.</returns>
        public bool ViewReport()
        {
            // Returns true without checking any input.
            return true;
        }

        /// <summary>
        /// Methid used to Design Default Print Format.
        /// </summary>
        public void PrintDesign()
        {
            // The print designer receives empty DayEndClosingReportData instances for all three of
            // its row arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.NormalPrint.ToString());
            pdh.PrintDesignProcess(new DayEndClosingReportData(), new DayEndClosingReportData(), new DayEndClosingReportData(), PrintMode.NormalPrint.ToString());
        }

        /// <summary>
        /// This method is used to Normal Print the Datagrid.
        /// </summary>
        /// <returns>Returns a boolean type of true or false.</returns>
        public bool PrintReport()
        {
            // Printing passes the built-in default columns alongside the configured
            // StandardColumns element and the formula element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is used for Advanced Printing.
        /// </summary>
        /// <returns>Returns a boolean type of true or false.</returns>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is used to Export the Data in the Datagrid.
        /// </summary>
        /// <returns>Returns a string type of path where the file is saved.</returns>
        public string ExportReport()
        {
            // The export uses the menu item name together with the grid, summary data and the
            // default columns.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is used for Emailing the Exported file to the Respective Customer and others.
        /// </summary>
        /// <param name="xele">XElement type which contains Sender Details and To name with the Respective Emailids to be sent.</param>
        /// <returns>Returns a boolean type of true or false.</returns>
        public bool EmailReport(XElement xele)
        {
            // The email call receives the same inputs as the export; the xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is used to Save Configuration for the respective Menu.
        /// </summary>
        /// <returns>Returns a boolean type of true or false.</returns>
        public bool SaveConfigSettings()
        {
            Helpers.ConfigHelperForTrans cht = new Helpers.ConfigHelperForTrans();
            // Saves the current grid layout as this menu's configuration, using the default
            // columns as the base.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// This method is not in Use for time being.
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// This method is used to Clear the Respective Report.
        /// </summary>
        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// This method is used to Clear the ReportData by Initializing New Object
        /// </summary>
        private void ClearReportData()
        {            
            // A fresh view model drops all options, so spOptions and both combo boxes are rebound
            // to the new instance.
            _viewModel = new DayEndClosingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;

            comboBranch.Text = string.Empty;
            comboCashAccount.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;

            // Emptying classList also empties filterList when both refer to the same list after a
            // View.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid's source is cleared; classList keeps its rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        /// <summary>
        /// This method is used for Viewing the Pivot Grid for respective Report.
        /// </summary>
        /// <param name="sender">sender Object</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot receives the merged required and default columns, not the configured
            // StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same merged columns as the pivot, plus an empty report row
            // instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndClosingReportData());
        }      
    }    
}
