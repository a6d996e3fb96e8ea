/*
 * Builds a hotel day end closing report as one flat list of rows and shows it in a DevExpress
 * grid. The constructor loads the column layout, the branch and cash account check lists, the day
 * end section switches and any saved label renames, in that order. On View, each section builder
 * runs queries through dch and appends to the shared filterList: a heading row, data rows filled
 * by the view model, and usually a blank separator. Saved formulas, conditions and grouping then
 * run over the whole list before it becomes the grid source. Later sections read rows or totals
 * left by earlier ones, so the build order matters. The IReport members pass the grid, layouts and
 * summary data to helpers for printing, export, email, pivot and chart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayEndClosingReportForHotelKotUC.xaml
    /// </summary>
    public partial class DayEndClosingReportForHotelKotUC : UserControl, IReport
    {
        #region Global Declarations

        /// <summary>
        /// Menu item data given to the constructor. It selects the saved configuration and the
        /// user's required columns, and supplies the menu name for export and email. It is also
        /// stored in dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied once from _fmData.MenuItemId. Print design, print, advanced print, email and the
        /// saved configuration lookup all use it.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the option panel, the branch and cash account check
        /// lists, the day end section switches and the fill methods that turn query results into
        /// rows. ClearReportData replaces the whole object, so code must always read it through
        /// this field and never keep an older reference.
        /// </summary>
        private DayEndClosingReportViewModelForHotel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The list last given to the grid as ItemsSource. After a View it is the same list object
        /// as filterList.
        /// </summary>
        List<DayEndClosingReportDataForHotel> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula column configuration. It is set only when the saved configuration has a non
        /// empty FormulaColumn element. While it is null the formula pass on View is skipped, and
        /// null is passed as is to the print, export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group by key names from the saved configuration. The list starts empty and is replaced
        /// only when a GroupByKeys element is present.
        /// </summary>
        List<string> keysList;
        /// <summary>
        /// Group by value names. An empty list turns grouping off, and it stays empty unless
        /// GroupByValues yields entries.
        /// </summary>
        List<string> valuesList;
        /// <summary>
        /// Saved filter conditions. The list starts empty, which skips the conditions pass on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element. It stays null when no configuration is saved and is
        /// then passed as null to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        string type = string.Empty;
        /// <summary>
        /// Columns the user must always see for this menu item. ApplyingConfiguration, pivot and
        /// chart merge them with whichever layout they use.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Holds the columns that carry a colour. ApplyingConfiguration replaces this initial
        /// element with an empty Columns element before the constructor stores the field in Tag, so
        /// Tag ends up holding the colour set that is actually filled.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;
        /// <summary>
        /// The working list for one View. Every section builder appends to it, and it is cleared at
        /// the start of each View. Conditions and grouping then replace it with their results.
        /// </summary>
        List<DayEndClosingReportDataForHotel> filterList;
        /// <summary>
        /// Transaction rows loaded once per View. The transaction type, bill totals and cash in
        /// sections all read from it.
        /// </summary>
        List<DayEndClosingReportDataForHotel> tList;
        /// <summary>
        /// Resource dictionary loaded from this assembly's grid cell style file. It supplies the
        /// bold row style for the grid.
        /// </summary>
        ResourceDictionary MyStyle;
        ListHelper lh;
        /// <summary>
        /// Shows the warning dialogs for missing dates, branch or cash account.
        /// </summary>
        MSGHelper msh;
        #endregion

        #region Constructor

        /// <summary>
        /// Every helper and the view model are created before the first call that uses them.
        /// userRequiredColumnsList needs ch, and ApplyingConfiguration needs
        /// userRequiredColumnsList. The day end settings are stored in _viewModel.HotelDayEndList,
        /// so the view model must exist first.
        /// </summary>
        public DayEndClosingReportForHotelKotUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;

            this.MyStyle = new ResourceDictionary();
            // The style is looked up by the DataGridRowBoldStyle key in the dictionary just
            // loaded. The cast to DevExpTableView requires the grid's view to be of that type; any
            // other type throws an InvalidCastException.
            this.MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            ((DevExpTableView)dynamicReport.dgReport.View).RowStyle = (System.Windows.Style)this.MyStyle["DataGridRowBoldStyle"];
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DayEndClosingReportViewModelForHotel();
            classList = new List<DayEndClosingReportDataForHotel>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            // Read once for the life of the control. Later configuration changes are not picked up
            // until a new control is created.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Only the branches of the logged in user are offered. They are wrapped as check box
            // items, and View later reads their Selected flags.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            // The combo is bound to the same item objects whose Selected flags View reads, so
            // ticking a box in the combo is what selects a branch.
            this.comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Cash accounts are built the same way as branches. View refuses to run until at least
            // one account is ticked.
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            this.comboCashAccount.ItemsSource =_viewModel.ComboCheckBoxAccountList;
            // Both handlers only clear the grid. A new View is needed to show figures for the
            // changed selection.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            // Configuration has to be applied before the grid is used so the columns exist; the
            // day end settings must be loaded before View decides which sections to build.
            this.ApplyingConfiguration();
            this.GetGeneralSettingsHotelDayEndData();
            // The option panel binds to _summaryData; ClearReportData sets this binding again
            // because it replaces the view model.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.ITEM_WISE_DAY_END;
            // _fmData is kept on the report control and the colour set on this control, so both
            // can be reached through the Tag property.
            this.dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
            filterList = new List<DayEndClosingReportDataForHotel>();
            tList = new List<DayEndClosingReportDataForHotel>();
            // Renaming runs last, after the view model exists, and changes the captions later used
            // for the section headings.
            this.RenameContentSettingProcess();
        }

        /// <summary>
        /// To get Hotel Day End Data
        /// </summary>
        public void GetGeneralSettingsHotelDayEndData()
        {
            // An empty Data element is sent together with the restaurant day end trans type. The
            // general settings procedure answers with XML in which HotelSettings elements sit
            // three levels below the root.
            XElement dataXEle = new XElement("Data");
            string generalsettingResult = dch.GetResultFromDataBase(SPName.PROC_GS_GETAllGENERALSETTINGSDATA.ToString(), dataXEle, TransType.GetRestaurentDayEnd.ToString());
            // An empty result leaves HotelDayEndList as it was. When that list is null or empty,
            // AssaignData builds every section.
            if (!string.IsNullOrEmpty(generalsettingResult))
            {
                // XElement.Parse throws on malformed XML, and nothing here catches it. A bad
                // result therefore fails the constructor or ClearReportData.
                XElement generalsettingResultXele = XElement.Parse(generalsettingResult);
                if (generalsettingResultXele != null && generalsettingResultXele.HasElements)
                {
                    foreach (XElement rootEle in generalsettingResultXele.Elements())
                    {
                        foreach (XElement tableEle in rootEle.Elements())
                        {
                            foreach (XElement generalsettingNewEle in tableEle.Elements())
                            {
                                // Only elements named exactly HotelSettings are looked at. The
                                // match is case sensitive, and every other settings table is
                                // ignored.
                                if (generalsettingNewEle.Name.ToString().Equals("HotelSettings"))
                                {
                                    if (generalsettingNewEle.Elements("HotelDayEnd") != null)
                                    {
                                        foreach (XElement tableNewEle in generalsettingNewEle.Elements("HotelDayEnd"))
                                        {
                                            // If several HotelDayEnd elements exist, only the last
                                            // one's children are kept.
                                            _viewModel.HotelDayEndList = tableNewEle.Elements().ToList();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Selection Change Event

        private void comboBranch_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any change of branch or cash account empties the grid so totals from an older
            // selection are never shown with the new one.
            this.dynamicReport.dgReport.ItemsSource = null;
            // The replacement list gets one empty row but is never bound, so the grid stays empty.
            // UpdateTotalSummary then recomputes the footer totals over no rows.
            classList = new List<DayEndClosingReportDataForHotel>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportDataForHotel());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }


        private void comboCashAccount_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same steps as the branch handler, so changing the cash account has the same effect
            // on the grid.
            this.dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndClosingReportDataForHotel>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndClosingReportDataForHotel());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }
        #endregion

        #region Constructor
        //For design time Use
        public DayEndClosingReportForHotelKotUC()
        { }
        #endregion

        #region Rename Column Setting Process
        /// <summary>
        /// For Rename Column Settings Process
        /// </summary>
        public void RenameContentSettingProcess()
        {
            try
            {
                // Only ColumnName and Caption are used here; the Sequence read from the file is
                // ignored. An exception while reading or parsing skips all renames, and every
                // label keeps its default text.
                List<SequenceData> seqList = this.GetColumnsSequenceList().ToList();
                if (seqList != null && seqList.Count > 0)
                {
                    // The else if chain means each line renames at most one label, tested in the
                    // order below. If two labels share the same current text, only the one listed
                    // first changes. For example, the line "Sales,Net Amount,2" renames whichever
                    // label currently reads "Sales".
                    foreach (var column in seqList)
                    {
                        if (!string.IsNullOrEmpty(column.Caption))
                        {
                            // A caption replaces a label only when the saved column name matches
                            // the current default text. After a rename the old name no longer
                            // matches, so each label is renamed at most once per load.
                            if (_viewModel._summaryData.SalesBeforeDisc == column.ColumnName)
                            {
                                _viewModel._summaryData.SalesBeforeDisc = column.Caption;
                            }
                            else if (_viewModel._summaryData.GrossSales == column.ColumnName)
                            {
                                _viewModel._summaryData.GrossSales = column.Caption;
                            }
                            else if (_viewModel._summaryData.VatOnSales == column.ColumnName)
                            {
                                _viewModel._summaryData.VatOnSales = column.Caption;
                            }
                            else if (_viewModel._summaryData.IndirectIncomes == column.ColumnName)
                            {
                                _viewModel._summaryData.IndirectIncomes = column.Caption;
                            }
                            else if (_viewModel._summaryData.CreditSalesAsString == column.ColumnName)
                            {
                                _viewModel._summaryData.CreditSalesAsString = column.Caption;
                            }
                            else if (_viewModel._summaryData.TransactionNetSales == column.ColumnName)
                            {
                                _viewModel._summaryData.TransactionNetSales = column.Caption;
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// To Get Columns Sequnece List
        /// </summary>
        /// <returns></returns>
        private List<SequenceData> GetColumnsSequenceList()
        {
            //Getting for saved orientation of Columns
            List<SequenceData> columnsSequenceList = new List<SequenceData>();

            // The file name is fixed. The full path comes from tvh's base directory helper, so the
            // file must sit in that directory. A missing file gives an empty list, and no label
            // changes.
            string fileName = "DayEndClosingTextChanging.txt";
            string filePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                StreamReader file = new StreamReader(filePath);
                string fileExt = string.Empty;
                using (file)
                {
                    string ln;
                    while ((ln = file.ReadLine()) != null)
                    {
                        SequenceData column = new SequenceData();
                        // Split keeps empty fields and splits on every comma. "A,,3" gives an
                        // empty caption, which RenameContentSettingProcess then skips. In
                        // "A,B,3,4" the fourth field is ignored.
                        string[] ConfigColumnNamesOrder = ln.Split(',');

                        // Lines with fewer than three comma separated fields are skipped, so
                        // captions cannot contain commas.
                        if (ConfigColumnNamesOrder != null && ConfigColumnNamesOrder.Count() > 2)
                        {
                            // An empty field leaves that property at its default instead of
                            // storing an empty string.
                            if (!string.IsNullOrEmpty(ConfigColumnNamesOrder[0])) column.ColumnName = ConfigColumnNamesOrder[0];
                            if (!string.IsNullOrEmpty(ConfigColumnNamesOrder[1])) column.Caption = ConfigColumnNamesOrder[1];
                            // The third field is made zero based. A value that is not a number
                            // throws, and the empty catch in RenameContentSettingProcess then
                            // skips every rename.
                            if (!string.IsNullOrEmpty(ConfigColumnNamesOrder[2])) column.Sequence = Convert.ToInt32(ConfigColumnNamesOrder[2]) - 1; //To Avoid first column issue
                            columnsSequenceList.Add(column);
                        }
                    }
                }
                file.Close();
            }
            return columnsSequenceList;
        }
        #endregion

        #region Filterings Process

        /// <summary>
        /// Builds the grid columns and loads the saved colour, formula, group by and condition
        /// settings into fields. When nothing is saved, only the built in column layout is added
        /// and all of those fields keep their defaults. Columns are added once, for the first
        /// matching StandardColumns element or the fallback.
        /// </summary>
        void ApplyingConfiguration()
        {
            //Pre-Configurations
            XElement configDataSP = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // The colour set starts empty on each call. Only columns that declare a colour are
            // added to it below.
            this.colorsColumnXEle = new XElement("Columns");

            if (configDataSP != null && configDataSP.HasElements)
            {
                //Standard Columns Element
                foreach (XElement standardEle in configDataSP.Elements())
                {
                    //Standard Columns Element
                    if (standardEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // The first element with this name is the one used, even if the loop meets
                        // several.
                        XElement standardColumnsXEle = configDataSP.Element("StandardColumns");

                        this.configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The user's required columns are merged with the saved columns before
                            // they reach the grid, so required columns appear even if the saved
                            // layout left them out.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                            foreach (XElement columnColorEle in standardColumnsXEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are copied into the
                                // colour set that is later used for cell styles.
                                if (columnColorEle.Element("ColumnColor") != null && columnColorEle.HasElements)
                                {
                                    // The column element already has a parent in the configuration
                                    // tree, so LINQ to XML adds a copy to the colour set and the
                                    // saved tree is not changed.
                                    colorsColumnXEle.Add(columnColorEle);
                                }
                            }
                        }
                        else
                        {
                            // With an empty StandardColumns element the built in column layout is
                            // used instead.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    //Formulat Columns Element
                    else if (standardEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        // As with StandardColumns, the first FormulaColumn element is used. An
                        // empty one leaves FormulaEle unchanged, which is null on first load.
                        XElement formulaColumnsXEle = configDataSP.Element("FormulaColumn");
                        if (formulaColumnsXEle != null && formulaColumnsXEle.HasElements)
                        {
                            this.FormulaEle = formulaColumnsXEle;
                        }
                    }
                    //GroupBy Element
                    else if (standardEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only child elements named GroupByKeys or GroupByValues are read; other
                        // children are ignored. A missing child leaves that list at its empty
                        // default.
                        foreach (XElement groupByDataEle in standardEle.Elements())
                        {
                            if (groupByDataEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(groupByDataEle);
                            }
                            else if (groupByDataEle.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(groupByDataEle);
                            }
                        }
                    }
                    //Conditions Element
                    else if (standardEle.Name.ToString().Equals("Conditions"))
                    {
                        // The parsed conditions replace the empty default list. They are applied
                        // to the rows on every View.
                        conditionsList = gbh.GetConditionsDataList(standardEle);
                    }
                }
            }
            else
            {
                //if Configuration is not saved 
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new XElement on each call, so a caller that edits the result cannot affect
        /// later callers. Callers reach the Column elements with Elements().Elements(), which goes
        /// through StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The default layout has five visible text columns plus a hidden TType column that
            // keeps group and total sums.
            string xmlEle = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='TransactionType' ColumnName='1' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='BillsCountAsString' ColumnName='2' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='GrossAsString' ColumnName='3' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='DiscAsString' ColumnName='4' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='NetAsString' ColumnName='5' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='TType' ColumnName='T Type' Caption='' DataType='Int'  Width='100' IsHidden='1' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xmlEle);
        }

        /// <summary>
        /// The colour styles are assigned on every click, using whatever colour set
        /// ApplyingConfiguration collected.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Checks the dates first, then the branch and cash account selections. It then rebuilds
        /// filterList and runs formulas, conditions and grouping in that order before binding the
        /// grid. Any failed check shows a single warning and leaves the grid as it was.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The dates are read as yyyyMMdd strings from the bound summary data, and nothing is
            // queried until both are present.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The Selected flags are set through the check box combos, which are bound to
                // these same lists.
                List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                List<ReportSelectionCommonMstData> selCashAccList = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
                if (selBranchList != null && selBranchList.Count > 0 && selCashAccList!=null && selCashAccList.Count>0)
                {
                    // Rows from the previous View are dropped here. After an earlier View
                    // classList is the same object as filterList, so this also empties the list
                    // the grid was bound to; the grid is rebound below.
                    filterList.Clear();
                    tList.Clear();
                    // AssaignData swallows every exception. A failing query therefore leaves only
                    // the rows that were added before it.
                    this.AssaignData(selBranchList, selCashAccList);

                    // The printed on and printed by rows end every successful build. An empty list
                    // here means the build threw before adding any row, and the whole report is
                    // then reset.
                    if (filterList != null && filterList.Count > 0)
                    {
                        #region Formula Calculatation

                        if (FormulaEle != null)
                        {
                            // The Select is forced with ToList only for its side effect, which
                            // applies the formula values to each row in place.
                            filterList.Select(x =>
                            {
                                // The formula is applied to every row, including heading and blank
                                // separator rows.
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        #endregion

                        #region Conditions Calculatation

                        //Filtering By Conditions
                        if (conditionsList.Count > 0)
                        {
                            // Conditions run after the formulas so they can test computed values,
                            // and grouping runs last on the filtered rows.
                            filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<DayEndClosingReportDataForHotel>().ToList();
                        }
                        #endregion

                        #region GroupBy Conditions

                        // Grouping needs at least one value column; an empty keys list still
                        // passes this check.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // The empty row instance is passed so the helper can create grouped
                            // rows of the same type.
                            filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                        }
                        #endregion

                        //Popultation Of Filtered Data
                        this.classList = filterList;
                        // Setting null first makes the grid rebind even when the same list object
                        // is assigned again. Assigning an equal value alone would not be seen as a
                        // change.
                        this.dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = this.classList;
                        // An empty result after conditions or grouping leaves the grid with no
                        // rows.
                        if (this.classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // This resets more than the grid: branch and cash account ticks, dates
                        // held in the summary data and the section switches are all reloaded.
                        ClearReportData();
                    }
                }
                else
                {
                    // Both lists are non null from ToList, so this only picks which warning to
                    // show.
                    if(selBranchList.Count==0)
                    {
                       msh.MessageBox(MessageType.Warning,"Please Select Branch.");
                    }
                    else
                    {
                         msh.MessageBox(MessageType.Warning,"Please Select Cash Account.");
                    }                    
                }
            }

            else
            {
                // The check is made on the picker state because the summary date strings were
                // empty; when both are unset a single combined warning is shown.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                     msh.MessageBox(MessageType.Warning,"Please Select From Date and To Date.");
                }
                else
                {
                    if (dpFromDate.SelectedDate.HasValue)
                    {
                         msh.MessageBox(MessageType.Warning,"Please Select To Date.");
                    }
                    else
                    {
                       msh.MessageBox(MessageType.Warning,"Please Select From Date.");
                    }
                }
            }
        }

        /// <summary>
        /// Appends every enabled section to filterList in a fixed order and then adds the printing
        /// rows. Each section queries the database itself. An exception in any step abandons the
        /// remaining steps silently.
        /// </summary>
        private void AssaignData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            try
            {
                // reportXele carries the dates, branches and cash accounts, and the sales and
                // transaction queries share it. itemsReportXele is built without cash accounts and
                // feeds the category, group and item sections.
                XElement reportXele = _viewModel.GetXElementForSalesWithTime(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, selBranchList, selCashAccList);
                XElement itemsReportXele = _viewModel.GetXElementForItemWiseSalesWithTime(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, selBranchList);

                if (_viewModel.HotelDayEndList != null && _viewModel.HotelDayEndList.Count > 0)
                {
                    // Status is compared as an integer with SettingTypes.YES; a missing Status
                    // attribute or a non numeric value throws and ends the whole build through the
                    // catch.
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[0].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                       this.GetDataForDayCloseReport(reportXele);

                    // tList is loaded whether or not the transaction section is enabled, because
                    // the cash payment rows always sum its Cash values.
                    if (LoginUserOptions.ConsiderTimeSystemForReports)
                    {
                        // ConsiderTimeSystemForReports picks the _WITH_TIME variant of the
                        // procedure. Every section that calls these procedures makes the same
                        // choice.
                        tList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.TRANSACTION_LIST_HOTEL.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                    }
                    else
                    {
                        tList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.TRANSACTION_LIST_HOTEL.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                    }

                    // The HotelDayEndList entries are read by position: entry 0 gates the day
                    // close section, 1 the transaction type and bill totals, 2 payments, 3 opening
                    // and cash amounts, 4 cashier, 5 category, 6 group, 7 item, 8 value adjusted,
                    // 9 deleted vouchers, 10 currency, 11 stats. Fewer than twelve entries throw
                    // here, and the empty catch below then leaves only the sections already added.
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[1].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                    {
                        // Bill totals come straight after the transaction type rows so that both
                        // appear as one block in the grid, and both read tList.
                        this.GeDataBasedOnTransactionType();
                        this.GetDataForTotalBillValues();
                    }
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[2].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetDataForPaymentDetails(reportXele);

                    // Besides the opening amount rows, this also adds the cash in, cash out,
                    // closing and cash difference rows.
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[3].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetDataForOpeningAmount(selBranchList, selCashAccList);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[4].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GerUserWiseCollectionData(reportXele);

                    // Category, group and item sections use itemsReportXele, so their figures are
                    // not limited by cash account.
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[5].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GerCategoryWiseCollectionData(itemsReportXele);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[6].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetGroupWiseProductSalesData(itemsReportXele);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[7].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetItemWiseSalesData(itemsReportXele);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[8].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetValueAdjustedData(selBranchList, selCashAccList);

                    // A section whose Status is anything other than YES is skipped entirely; it
                    // adds neither headings nor a separator.
                    if (Convert.ToInt32(_viewModel.HotelDayEndList[9].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetDeletedVoucherData(selBranchList, selCashAccList);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[10].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetCurrencyDetailsData(selBranchList, selCashAccList);

                    if (Convert.ToInt32(_viewModel.HotelDayEndList[11].Attribute("Status").Value).Equals((int)SettingTypes.YES))
                        this.GetStatsData(selBranchList, selCashAccList);
                }
                else
                {
                    // With no saved day end settings every section is built, in the same order as
                    // the gated branch.
                    this.GetDataForDayCloseReport(reportXele);

                    if (LoginUserOptions.ConsiderTimeSystemForReports)
                    {
                        tList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.TRANSACTION_LIST_HOTEL.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                    }
                    else
                    {
                        tList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.TRANSACTION_LIST_HOTEL.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
                    }
                    this.GeDataBasedOnTransactionType();
                    this.GetDataForTotalBillValues();
                    this.GetDataForPaymentDetails(reportXele);
                    this.GetDataForOpeningAmount(selBranchList, selCashAccList);
                    this.GerUserWiseCollectionData(reportXele);
                    this.GerCategoryWiseCollectionData(itemsReportXele); //use itemsReportXele
                    this.GetGroupWiseProductSalesData(itemsReportXele);
                    this.GetItemWiseSalesData(itemsReportXele);
                    this.GetValueAdjustedData(selBranchList, selCashAccList);

                    this.GetDeletedVoucherData(selBranchList, selCashAccList);
                    this.GetCurrencyDetailsData(selBranchList, selCashAccList);
                    this.GetStatsData(selBranchList, selCashAccList);
                }
                // The printed on and printed by rows are added last, so they always close the grid
                // even when every section is switched off.
                this.GetPrintingData();
            }
            catch { }
        }

        private void GetDataForDayCloseReport(XElement reportXele)
        {
            // Returns an XML string. The two procedure choices differ only in whether the time
            // system is considered.
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.DAY_END_CLOSE.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.DAY_END_CLOSE.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                    // TType tags rows by section: 1 for day close, 2 for transaction type
                    // headings, 3 for bill totals and 5 for opening and cash rows. Other rows keep
                    // the default. The hidden TType column sums these values for groups and
                    // totals.
                    rowDayEndClose.TransactionType = "Day Close Report";
                    rowDayEndClose.IsBold = true;
                    rowDayEndClose.TType = 1;
                    filterList.Add(rowDayEndClose);
                    // The view model appends the day close data rows after the heading, in the
                    // order of the result XML.
                    _viewModel.FillingDayCloseReportData(resultXele, filterList);
                }
                // An empty row separates sections, and it is added even when the result has no
                // elements.
                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }

        private void GeDataBasedOnTransactionType()
        {
            if (tList != null && tList.Count > 0)
            {
                // Two heading rows are added: a section title, then the column captions. The
                // captions use the renamed labels in _summaryData.
                for (int i = 1; i <= 2; i++)
                {
                    DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                    if (i == 1)
                        rowDayEndClose.TransactionType = "TransactionType";
                    else if (i == 2)
                    {
                        rowDayEndClose.TransactionType = "Type";
                        rowDayEndClose.BillsCountAsString = "Nos";
                        rowDayEndClose.GrossAsString = _viewModel._summaryData.SalesBeforeDisc;
                        rowDayEndClose.DiscAsString = "Disc";
                        rowDayEndClose.NetAsString = _viewModel._summaryData.TransactionNetSales;
                    }
                    rowDayEndClose.IsBold = true;
                    rowDayEndClose.TType = 2;
                    filterList.Add(rowDayEndClose);
                }
                // FillingData turns the loaded transactions into rows placed directly under the
                // two heading rows.
                _viewModel.FillingData(tList, filterList);
            }
        }

        private void GetDataForTotalBillValues()
        {
            if (tList != null && tList.Count > 0)
            {
                // Indices 1 to 5 each produce one row, and the view model decides what each index
                // holds. The VAT and gross sales captions are passed in so renamed labels appear
                // in these rows.
                for (int i = 1; i <= 5; i++)
                {
                    DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                    // The view model fills one bill total row for each index from 1 to 5; Disc is
                    // then formatted here for every one of them.
                    _viewModel.FillingDataForTotalBills(i, tList, rowDayEndClose, _viewModel._summaryData.VatOnSales, _viewModel._summaryData.GrossSales);
                    // Disc is formatted with two decimals before the currency converter is
                    // applied; for example, 12.5 becomes "12.50" first.
                    rowDayEndClose.DiscAsString = lh.ApplyCurrencyConverter(rowDayEndClose.Disc.ToString("0.00"));
                    rowDayEndClose.TType = 3;
                    filterList.Add(rowDayEndClose);
                }
                DayEndClosingReportDataForHotel row = new DayEndClosingReportDataForHotel();
                // The label sits in the GrossAsString column and the total in the Net column of
                // the same row.
                row.GrossAsString = "Gross Sales";
                // Gross Sales adds assessable value, service charges, service tax, VAT, cess and
                // round off over every transaction. Example: 1000 + 50 + 0 + 125 + 0 + 0.40 gives
                // 1175.40.
                row.Net = tList.Sum(x => x.AssVal) + tList.Sum(x => x.ServiceCharges) + tList.Sum(x => x.ServiceTax) + tList.Sum(x => x.VAT) + tList.Sum(x => x.EdCess) + tList.Sum(x => x.RoundOff);
                row.NetAsString = lh.ApplyCurrencyConverter(row.Net.ToString("0.00"));
                row.IsBold = true;
                filterList.Add(row);
                // A blank row closes the bill totals block.
                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }

        private void GetDataForPaymentDetails(XElement reportXele)
        {
            // The result is the total sales split by settle type.
            string ressult = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                ressult = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.GET_TOTAL_SALES_WITH_SETTLE_TYPE.ToString());
            }
            else
            {
                ressult = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.GET_TOTAL_SALES_WITH_SETTLE_TYPE.ToString());
            }
            if (!string.IsNullOrEmpty(ressult))
            {
                XElement resultXele = XElement.Parse(ressult);
                if (resultXele != null && resultXele.HasElements)
                {
                    DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                    // The payment heading is written in the bill count column and gets no TType.
                    rowDayEndClose.BillsCountAsString = "Payment Report";
                    rowDayEndClose.IsBold = true;
                    filterList.Add(rowDayEndClose);
                    // The indirect income and credit sales captions are passed so that renamed
                    // labels appear in the payment rows.
                    _viewModel.FillingDataForPaymentDetialsNew(resultXele, filterList, _viewModel._summaryData.IndirectIncomes, _viewModel._summaryData.CreditSalesAsString);
                }
                filterList.Add(new DayEndClosingReportDataForHotel());
            }
        }

        private void GetDataForOpeningAmount(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            string result = string.Empty;
            // The same element, built from dates, branches and cash accounts, is reused for the
            // cash in and cash out query below.
            XElement openBalXElement = _viewModel.GetXElementForOpeningBalanceWithTime(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, selBranchList, selCashAccList);
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.PROC_GL_GETGENLEDGERDETAILS_WITH_TIME.ToString(), openBalXElement, TransType.GET_TOTAL_OPENING_BALANCE.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_GL_GETGENLEDGERDETAILS.ToString(), openBalXElement, TransType.GET_TOTAL_OPENING_BALANCE.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                // The heading is added whenever the result is non empty, even if it holds no
                // elements.
                DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                rowDayEndClose.TransactionType = "Opening Amount";
                rowDayEndClose.IsBold = true;
                rowDayEndClose.TType = 5;
                filterList.Add(rowDayEndClose);
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    _viewModel.FillingDataForOpeningAmount(resultXele, filterList);
                }

            }
            // Cash in, cash out and closing rows are added even when the opening balance query
            // returns nothing.
            this.GetDataForCashPayments(openBalXElement);
        }
        private void GetDataForCashPayments(XElement openBalXElement)
        {
            // Despite their names, openingAmt ends up holding the cash in total and totalOpenBal
            // the Total Cash Paid amount. closingAmt keeps the closing row's value for the cash
            // difference row.
            decimal openingAmt = 0;
            decimal totalOpenBal = 0;
            decimal closingAmt = 0;
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.PROC_GL_GETGENLEDGERDETAILS_WITH_TIME.ToString(), openBalXElement, TransType.GET_CASH_IN_AND_CASH_OUT.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_GL_GETGENLEDGERDETAILS.ToString(), openBalXElement, TransType.GET_CASH_IN_AND_CASH_OUT.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    foreach (XElement ele in resultXele.Elements())
                    {
                        // Only the "Total Cash Paid" row is used. A row with no Particulars
                        // attribute throws here; a repeated row overwrites the earlier value.
                        if (ele.Attribute("Particulars").Value == "Total Cash Paid")
                        {
                            if (ele.Attribute("Amount") != null)
                                totalOpenBal = Convert.ToDecimal(ele.Attribute("Amount").Value); // available Always
                        }
                    }
                }
            }
            // Three rows follow: cash in, cash out and closing. All are tagged TType 5 and
            // formatted the same way.
            for (int i = 1; i <= 3; i++)
            {
                DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    rowDayEndClose.TransactionType = "Cash In Amount";
                    // Cash in is the sum of Cash over every loaded transaction, not a ledger
                    // value.
                    rowDayEndClose.Net = tList.Sum(x => x.Cash);
                    openingAmt = rowDayEndClose.Net;
                }
                else if (i == 2)
                {
                    rowDayEndClose.TransactionType = "Cash Out Amount";
                    rowDayEndClose.Net = totalOpenBal;
                }
                else if (i == 3)
                {
                    rowDayEndClose.TransactionType = "Closing Amount";
                    // Closing is cash in minus cash out. Example: 5000 cash in and 1200 paid out
                    // gives 3800.
                    rowDayEndClose.Net = (openingAmt - totalOpenBal);
                    closingAmt = rowDayEndClose.Net;
                }
                // Each value is formatted to two decimals before currency conversion; for example,
                // 3800 becomes "3800.00".
                rowDayEndClose.NetAsString = lh.ApplyCurrencyConverter(rowDayEndClose.Net.ToString("0.00"));
                rowDayEndClose.TType = 5;
                filterList.Add(rowDayEndClose);
            }
            DayEndClosingReportDataForHotel row = new DayEndClosingReportDataForHotel();
            row.TransactionType = "Cash Diff";
            // Cash Diff adds the view model's openingAmount to the closing amount. It relies on
            // that value being set while the opening amount rows were filled, so the opening rows
            // have to be added before this runs.
            row.Net = _viewModel.openingAmount + closingAmt;
            row.NetAsString = lh.ApplyCurrencyConverter(row.Net.ToString("0.00"));
            filterList.Add(row);
            filterList.Add(new DayEndClosingReportDataForHotel());
        }

        private void GerUserWiseCollectionData(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                // Asks for collections per user for the shared dates, branches and cash accounts.
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.GET_USER_WISE_COLLECTION.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.GET_USER_WISE_COLLECTION.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    // A title row and a caption row are added only when the result has data. This
                    // section adds no blank separator after its rows.
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.TransactionType = "Cashier Report";
                        else if (i == 2)
                        {
                            rowDayEndClose.TransactionType = "Emp";
                            rowDayEndClose.GrossAsString = _viewModel._summaryData.SalesBeforeDisc;
                            rowDayEndClose.DiscAsString = "Disc";
                            rowDayEndClose.NetAsString = _viewModel._summaryData.TransactionNetSales;
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // The view model appends one row per cashier under the caption row.
                    _viewModel.FillingDataForUserWiseCollecton(resultXele, filterList);
                }
            }
        }

        private void GerCategoryWiseCollectionData(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                // Here reportXele is the items element passed by AssaignData, so no cash account
                // filter applies.
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.GET_PROD_CATEGORY_WISE_COLLECTION.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.GET_PROD_CATEGORY_WISE_COLLECTION.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.TransactionType = "Category Report";
                        else if (i == 2)
                        {
                            rowDayEndClose.TransactionType = "Category Name";
                            rowDayEndClose.GrossAsString = "Gross";
                            rowDayEndClose.DiscAsString = "Disc";
                            rowDayEndClose.NetAsString = "Net";
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // The view model appends the category rows. No separator row follows this
                    // section.
                    _viewModel.FillingDataForProductCategory(resultXele, filterList);
                }
            }
        }

        private void GetGroupWiseProductSalesData(XElement reportXele)
        {
            List<DayEndClosingReportDataForHotel> tempList = new List<DayEndClosingReportDataForHotel>();
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                // Unlike the other item sections, this one loads a typed list directly instead of
                // parsing XML.
                tempList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.GET_GROUP_WISE_SALES.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
            }
            else
            {
                tempList = dch.GetReportDataList(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.GET_GROUP_WISE_SALES.ToString(), new DayEndClosingReportDataForHotel()).Cast<DayEndClosingReportDataForHotel>().ToList();
            }
            if (tempList != null && tempList.Count > 0)
            {
                for (int i = 1; i <= 2; i++)
                {
                    DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                    if (i == 1)
                        rowDayEndClose.TransactionType = "Groups Report";
                    else if (i == 2)
                    {
                        // The captions are laid out across the columns as Avg(%), Qty, Amount and
                        // Group Name. The view model fills the rows in matching positions.
                        rowDayEndClose.TransactionType = "Avg(%)";
                        rowDayEndClose.BillsCountAsString = "Qty";
                        rowDayEndClose.GrossAsString = "Amount";
                        rowDayEndClose.DiscAsString = "Group Name";
                    }
                    rowDayEndClose.IsBold = true;
                    filterList.Add(rowDayEndClose);
                }
                // Rows are appended only when the group query returned at least one row.
                _viewModel.FillingDataForGorpWiseSales(tempList, filterList);
            }
        }

        private void GetItemWiseSalesData(XElement reportXele)
        {
            string result = string.Empty;
            if (LoginUserOptions.ConsiderTimeSystemForReports)
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA_WITH_TIME.ToString(), reportXele, TransType.GET_ITEM_WISE_SALES.ToString());
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.PROC_POS_GETTRANSACTIONSDATA.ToString(), reportXele, TransType.GET_ITEM_WISE_SALES.ToString());
            }
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.TransactionType = "Item Sales Report";
                        else if (i == 2)
                        {
                            rowDayEndClose.TransactionType = "Amount";
                            rowDayEndClose.BillsCountAsString = "Qty";
                            rowDayEndClose.GrossAsString = "Item";
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // The item rows are what the later stats section searches for the Qty label.
                    _viewModel.FillingDataForItemSales(resultXele, filterList);
                }
            }
        }

        private void GetValueAdjustedData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            // The stats request is built from the dates, the selections and a menu id that picks
            // the stats type.
            XElement statsXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, (int)MenuItemId.STATS_VALUE_ADJUSTED, selBranchList, selCashAccList);
            // This is the only query in this section, and it always uses GET_STATS_BY_TRANS_TYPE
            // whatever the time system option says.
            string result = dch.GetResultFromDataBase(SPName.GET_STATS_BY_TRANS_TYPE.ToString(), statsXele, TransType.GET_VALUE_ADJUSTED.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.GrossAsString = "Value Adjusted";
                        else if (i == 2)
                        {
                            rowDayEndClose.DiscAsString = "No of Bills";
                            rowDayEndClose.NetAsString = "Amount";
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // Rows are appended only when the result has elements; otherwise the section
                    // adds nothing at all.
                    _viewModel.FillingDataForValueAdjusted(resultXele, filterList);
                }
            }
        }

        private void GetDeletedVoucherData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement statsXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, (int)MenuItemId.STATS_VALUE_ADJUSTED, selBranchList, selCashAccList);
            // Deleted vouchers use the same stats procedure with their own trans type.
            string result = dch.GetResultFromDataBase(SPName.GET_STATS_BY_TRANS_TYPE.ToString(), statsXele, TransType.GET_DELETED_VOUCHERS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.GrossAsString = "Deleted Vouchers";
                        else if (i == 2)
                        {
                            rowDayEndClose.DiscAsString = "Voucher No";
                            rowDayEndClose.NetAsString = "Bill Value";
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // The view model appends one row per deleted voucher under the Voucher No and
                    // Bill Value captions.
                    _viewModel.FillingDataForDeletedVoucher(resultXele, filterList);
                }
            }

        }


        private void GetCurrencyDetailsData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            XElement statsXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, (int)MenuItemId.STATS_CURRENCY, selBranchList, selCashAccList);
            // Currency details come from the stats procedure using the currency menu id.
            string result = dch.GetResultFromDataBase(SPName.GET_STATS_BY_TRANS_TYPE.ToString(), statsXele, TransType.GET_CURRENCY_DETAILS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultXele = XElement.Parse(result);
                if (resultXele != null && resultXele.HasElements)
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                        if (i == 1)
                            rowDayEndClose.BillsCountAsString = "Currency Details";
                        else if (i == 2)
                        {
                            rowDayEndClose.GrossAsString = "Currency";
                            rowDayEndClose.DiscAsString = "Count";
                            rowDayEndClose.NetAsString = "Amount";
                        }
                        rowDayEndClose.IsBold = true;
                        filterList.Add(rowDayEndClose);
                    }
                    // The view model appends the currency rows under the Currency, Count and
                    // Amount captions.
                    _viewModel.FillingDataForCurrency(resultXele, filterList);
                }
            }
        }

        private void GetStatsData(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList)
        {
            // netSales is set by the Net Sales row and then used as the numerator for all three
            // averages that follow.
            decimal netSales = 0;
            // Six rows are built: the title, the caption row, net sales, customers, checks and
            // items. Rows 1 and 2 are bold, and each row is appended even when its value was not
            // found.
            for (int i = 1; i <= 6; i++)
            {
                DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    rowDayEndClose.BillsCountAsString = "Stats";
                    rowDayEndClose.IsBold = true;
                }
                else if (i == 2)
                {
                    rowDayEndClose.GrossAsString = "Description";
                    rowDayEndClose.DiscAsString = "Count";
                    rowDayEndClose.NetAsString = "Amount";
                    rowDayEndClose.IsBold = true;
                }
                else if (i == 3)
                {
                    rowDayEndClose.GrossAsString = "Net Sales";
                    // Net Sales is copied from the Disc value of the first row whose GrossAsString
                    // is "Gross Sales", so this depends on the bill totals section having run
                    // earlier in this pass; otherwise netSales stays 0 and every average below is
                    // 0.
                    List<DayEndClosingReportDataForHotel> tempList = filterList.Where(x => x.GrossAsString.Equals("Gross Sales")).ToList();
                    if (tempList != null && tempList.Count > 0)
                    {
                        netSales = tempList[0].Disc;
                        rowDayEndClose.Net = netSales;
                        rowDayEndClose.NetAsString = tempList[0].DiscAsString;
                    }
                }
                else if (i == 4)
                {
                    rowDayEndClose.GrossAsString = "Customers";
                    // The customer count is a separate query, run only while building this row.
                    XElement statsXele = _viewModel.GetXElementForStats(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, (int)MenuItemId.STATS_CURRENCY, selBranchList, selCashAccList);
                    string resultValue = dch.GetResultFromDataBase(SPName.GET_STATS_BY_TRANS_TYPE.ToString(), statsXele, TransType.GET_NO_OF_CUSTOMERS.ToString());
                    if (!string.IsNullOrEmpty(resultValue))
                    {
                        // The customer count is parsed with Convert.ToInt64 from the raw result,
                        // so a non numeric result throws. It is stored in Disc and shown as text.
                        rowDayEndClose.Disc = Convert.ToInt64(resultValue);
                        rowDayEndClose.DiscAsString = rowDayEndClose.Disc.ToString();
                    }
                    // The divide is guarded so zero customers gives an average of 0.00 instead of
                    // a DivideByZeroException. Example: net sales 1500 over 30 customers gives
                    // 50.00.
                    if (rowDayEndClose.Disc > 0)
                        rowDayEndClose.Net = netSales / rowDayEndClose.Disc;

                    rowDayEndClose.NetAsString = lh.ApplyCurrencyConverter(rowDayEndClose.Net.ToString("0.00"));

                }
                else if (i == 5)
                {
                    rowDayEndClose.GrossAsString = "No. Of Checks";
                    // The bill count is taken from the first earlier row labelled "No Of Bills";
                    // with no such row the check average stays empty.
                    List<DayEndClosingReportDataForHotel> tempList = filterList.Where(x => x.GrossAsString.Equals("No Of Bills")).ToList();
                    if (tempList != null && tempList.Count > 0)
                    {
                        rowDayEndClose.DiscAsString = tempList[0].DiscAsString;
                        if (tempList[0].Disc > 0)
                            rowDayEndClose.Net = netSales / tempList[0].Disc;
                        rowDayEndClose.NetAsString = lh.ApplyCurrencyConverter(rowDayEndClose.Net.ToString("0.00"));
                    }
                }
                else if (i == 6)
                {
                    rowDayEndClose.GrossAsString = "No. Of Items";
                    // The item count comes from the first earlier row whose DiscAsString is "Qty"
                    // and is read from its Net value, so it depends on the rows filled in by the
                    // view model.
                    List<DayEndClosingReportDataForHotel> tempList = filterList.Where(x => x.DiscAsString.Equals("Qty")).ToList();
                    if (tempList != null && tempList.Count > 0)
                    {
                        rowDayEndClose.DiscAsString = tempList[0].NetAsString;
                        if (tempList[0].Net > 0)
                            rowDayEndClose.Net = netSales / tempList[0].Net;
                        rowDayEndClose.NetAsString = lh.ApplyCurrencyConverter(rowDayEndClose.Net.ToString("0.00"));
                    }
                }
                filterList.Add(rowDayEndClose);
            }
            // A blank row closes the stats block.
            filterList.Add(new DayEndClosingReportDataForHotel());
        }
        private void GetPrintingData()
        {
            for (int i = 1; i <= 2; i++)
            {
                DayEndClosingReportDataForHotel rowDayEndClose = new DayEndClosingReportDataForHotel();
                if (i == 1)
                {
                    rowDayEndClose.TransactionType = "Printed On : ";
                    // The date comes from the server through a new ListHelper, not from the local
                    // clock, and is formatted day, short month name and year.
                    rowDayEndClose.BillsCountAsString = new ListHelper().GetServerDate().ToString("dd MMM yyyy");
                }
                else if (i == 2)
                {
                    rowDayEndClose.TransactionType = "Printed By : ";
                    // The logged in user's name is taken from the session.
                    rowDayEndClose.BillsCountAsString = LoginUserSession._userName;
                }
                rowDayEndClose.IsBold = true;
                filterList.Add(rowDayEndClose);
            }
        }
        #endregion

        #region IReport Imp
        /// <summary>
        /// Set by the caller. The code shown never reads it.
        /// </summary>
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // A fixed value, always 1 for this report.
            return 1;
        }

        public bool ViewReport()
        {
            // Always returns true without doing any work here. The report is built by the View
            // button.
            return true;
        }

        public void PrintDesign()
        {
            // The print design is tied to this control's menu id in voucher print mode.
            NewPrintDesignHelper printDesign = new NewPrintDesignHelper(this._menuItemId, PrintMode.VCH_PRINT.ToString());
            // Three new empty rows are passed as samples of the row type the design works with.
            printDesign.PrintDesignProcess(new DayEndClosingReportDataForHotel(), new DayEndClosingReportDataForHotel(), new DayEndClosingReportDataForHotel(), PrintMode.VCH_PRINT.ToString());
        }

        public bool PrintReport()
        {
            // Printing, export and email pass the default column layout, while
            // configColumnsListXEle carries the saved one when there is one.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the same default and saved layouts as PrintReport but no formula
            // element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            // Export writes the grid with the summary data source, the default layout and
            // formulas, and uses the menu name as its title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele parameter is not passed on. The email helper gets the same inputs as export
            // plus the menu id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configuration = new ConfigHelperForTrans();
            // The current grid layout is saved against the built in column layout. The method
            // returns true whatever happens inside the helper.
            configuration.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are set to the current local date and time. The summary data then comes
            // from a new view model in ClearReportData.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops every selection and summary value, and the day end settings
            // are read again.
            this._viewModel = new DayEndClosingReportViewModelForHotel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this._viewModel.BranchList = this.ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = this._viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;

             _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
             this.comboCashAccount.ItemsSource =_viewModel.ComboCheckBoxAccountList;
            // The combo text is cleared so that no old selection appears next to the freshly
            // loaded lists.
            this.comboBranch.Text = string.Empty;
            this.comboCashAccount.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // Clearing classList also empties filterList when they are the same object after a
            // View, which is harmless because the next View clears filterList anyway.
            this.classList.Clear();
            // The section switches are read again into the new view model, so the enabled sections
            // still apply after a clear.
            GetGeneralSettingsHotelDayEndData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid binding is dropped; classList keeps its (empty) rows.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

       
        #endregion
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
                    // Pivot always uses the built in layout merged with the required columns, even
                    // when a saved layout exists.
                    ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
                    // Chart uses the same layout as pivot and adds an empty row as a sample of the
                    // row type.
                    ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndClosingReportDataForHotel());
        }
    }
}
