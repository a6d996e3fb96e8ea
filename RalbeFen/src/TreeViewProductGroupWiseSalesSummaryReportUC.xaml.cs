/*
 * Builds a date-filtered product-group sales summary and shows it both in a flat report grid and
 * in a tree list, where every parent row carries the totals of its descendants. The constructor
 * reads the stored report configuration, which decides the grid columns, cell colours, formula
 * columns, filter conditions and grouping, with a built-in column set as the fallback. Clicking
 * View sends a filter XML to a stored procedure and runs the rows through currency conversion,
 * conditions, grouping and formulas. It then rolls child totals up into their parents and binds
 * the list to both controls. The print, export, email, pivot and chart members hand the current
 * grid and settings to shared helpers.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using RalbeFen.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TreeViewProductGroupWiseSalesSummaryReportUC.xaml
    /// </summary>
    public partial class TreeViewProductGroupWiseSalesSummaryReportUC : UserControl, IReport
    {

        #region CreateObject's ...

        /// <summary>
        /// Menu item data passed to the constructor; used to look up configuration, in export file
        /// names and as the report grid's Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData = new TalleTor.Constants.LandevelMenuItemData();
        int _menuItemId = 0;
        SalesPartyWiseReportsViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which then holds the
        /// configured columns that define a ColumnColor or RowColor; the constructor stores that
        /// replacement in this.Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData"); //For Cell Colors in DataGrid
        /// <summary>
        /// Rows of the last successful View, bound to both the grid and the tree, and the list that
        /// the roll-up methods read and update in place.
        /// </summary>
        List<SalesPartyWiseReportsData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; grouping runs only
        /// when valuesList is non-empty.
        /// </summary>
        List<string> keysList, valuesList;
        List<ReportConfigConditionsData> conditionsList;                          //For Group By Conditions List
        /// <summary>
        /// The configured StandardColumns element, passed to the print helper; it stays null when
        /// the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Running total shared between the calls of treeListView1_CustomSummary while one summary
        /// is calculated.
        /// </summary>
        decimal sum = 0;

        #endregion

        #region Resource Dictironary
        ResourceDictionary MyStyle;
        #endregion

        #region ViewReport

        /// <summary>
        /// Helpers and lists are created before ApplyingConfiguration because that method uses ch,
        /// gbh and userRequiredColumnsList, and it can overwrite the key, value and condition lists
        /// made here.
        /// </summary>
        public TreeViewProductGroupWiseSalesSummaryReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            MyStyle = new ResourceDictionary();
            // Loads the shared cell-style dictionary through a pack URI so that its bold row style
            // can be applied to both the tree and the grid.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);

            treeListView1.RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            dch = new DataConnHelper();
            _viewModel = new SalesPartyWiseReportsViewModel();
            classList = new List<SalesPartyWiseReportsData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Must run before this.Tag is set, because it replaces colorsColumnXEle with the
            // element that the Tag should reference.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += TreeViewProductGroupWiseSalesSummaryReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;

           // The tree list is read-only, because its parent rows hold computed totals.
           treeListControl1.View.AllowEditing = false;
        }

        private void TreeViewProductGroupWiseSalesSummaryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            #region Control Factory For View Report
            // Focus handling for the options panel runs on Loaded, after the visual tree exists.
            ch.ControlFocusApplying(spOptions);
            #endregion
        }
        /// <summary>
        /// Leaves InitializeComponent uncalled and every helper field null.
        /// </summary>
        public TreeViewProductGroupWiseSalesSummaryReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Gives rows 1-based header numbers: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
         /// <summary>
         /// On Return, if the shared report grid's enterKeyChecked flag is set, the flag is cleared
         /// and focus moves back to its shared ReportTextBox.
         /// </summary>
         private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew dataGridTextColumn = null;

            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        dataGridTextColumn = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Walks the top-level configuration elements in document order. StandardColumns sets the
        /// grid columns and the colour list, FormulaColumn is kept for later formula evaluation,
        /// GroupByData fills the key and value lists, and Conditions fills the condition list.
        /// Without any configuration, or without a StandardColumns element, the built-in columns
        /// are used.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");
            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (var type in configDataXEle.Elements())
                {
                    if (type.Name.ToString().Equals("StandardColumns"))
                    {


                        // The matched element is looked up again by name, so with duplicate
                        // StandardColumns elements the first one is used each time.
                        XElement standardColumnsXele = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXele;
                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {

                            // The grid gets the configured columns merged with the user's required
                            // columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXele.Elements().ToList()));


                            foreach (XElement clmn in standardColumnsXele.Elements())
                            {
                                // Only columns that carry a colour child element are kept, so
                                // AssignCellStyle later sees just the coloured columns.
                                if ((clmn.Element("ColumnColor") != null || clmn.Element("RowColor") != null) && clmn.HasElements)
                                {
                                    colorsColumnXEle.Add(clmn);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns,
                            // the same as a missing one.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (type.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXele = configDataXEle.Element("FormulaColumn");
                        if (formulaColumnXele != null && formulaColumnXele.HasElements)
                        {
                            FormulaEle = formulaColumnXele;
                        }
                    }
                    else if (type.Name.ToString().Equals("GroupByData"))
                    {

                        foreach (XElement groupByType in type.Elements())
                        {
                            if (groupByType.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByType);
                            }
                            else if (groupByType.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByType);
                            }
                        }
                    }
                    else if (type.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(type);

                    }
                }
                // Covers configurations that have other sections but no StandardColumns, so the
                // grid never ends up without columns.
                if (configDataXEle.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// The cell styles are assigned before loading, and the tree is rebound from classList
        /// afterwards. Setting ItemsSource to null first makes the control rebind even when
        /// classList is the same instance as before.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();

            treeListControl1.ItemsSource = null;
            treeListControl1.ItemsSource = classList;
        }

        #region For Reports Calculation's

        #region Summary Tree Calculations
        /// <summary>
        /// Rolls child totals up into their parent groups
        /// </summary>
        public void GroupsTotalCalculation()
        {

            // Root rows are those with ParentID 0. A root with no children keeps its own values,
            // while a root with children gets them overwritten by the sums.
            var parentsList = classList.Where(x => x.ParentID.Equals(0)).ToList();
            if (parentsList != null && parentsList.Count > 0)
            {
                foreach (var parent in parentsList)
                {
                    var childsList = classList.Where(x => x.ParentID.Equals(parent.ID)).ToList();
                    if (childsList != null && childsList.Count > 0)
                    {
                        // Children are totalled first, so each child already holds its subtree's
                        // totals before the parent sums them.
                        GroupChildTotalCalculation(childsList);

                        parent.Qty = childsList.Sum(x => x.Qty);
                        parent.Gross = childsList.Sum(x => x.Gross);
                        parent.Disc = childsList.Sum(x => x.Disc);
                        parent.AssVal = childsList.Sum(x => x.AssVal);
                        parent.VAT = childsList.Sum(x => x.VAT);
                        parent.Net = childsList.Sum(x => x.Net);
                    }


                }
            }
        }

        /// <summary>
        /// Depth-first roll-up: for each row that has children, it recurses into them and then
        /// replaces the row's Qty, Gross, Disc, AssVal, VAT and Net with their sums. Example:
        /// leaves with Qty 2 and 3 under group G give G.Qty 5, and a root whose only other child
        /// has Qty 4 gets 9. Leaves keep their own values.
        /// </summary>
        private void GroupChildTotalCalculation(List<SalesPartyWiseReportsData> childList)
        {
            foreach (var child in childList)
            {

                var childsList = classList.Where(x => x.ParentID.Equals(child.ID)).ToList();
                if (childsList != null && childsList.Count > 0)
                {
                    GroupChildTotalCalculation(childsList);
                    child.Qty = childsList.Sum(x => x.Qty);
                    child.Gross = childsList.Sum(x => x.Gross);
                    child.Disc = childsList.Sum(x => x.Disc);
                    child.AssVal = childsList.Sum(x => x.AssVal);
                    child.VAT = childsList.Sum(x => x.VAT);
                    child.Net = childsList.Sum(x => x.Net);
                }

            }
        }
        #endregion

        #region Get Report FilterData
        /// <summary>
        /// Produces ReportData with an Options element that holds the yyyyMMdd dates and the user
        /// id. Four OptionsData elements follow, two with a MenuItemId for the sales invoice menus
        /// and two with a ReturnsMenuItemId for the sales return menus.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement xeleFilter = new XElement("ReportData", new XElement("Options",
                          new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                          new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                          new XAttribute("UserId", LoginUserSession._userId)));

            xeleFilter.Add(new XElement("OptionsData", new XAttribute("MenuItemId",
                               Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoice))));
            xeleFilter.Add(new XElement("OptionsData", new XAttribute("MenuItemId",
                               Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoiceTaxTypeWise))));
            xeleFilter.Add(new XElement("OptionsData", new XAttribute("ReturnsMenuItemId",
                               Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesReturn))));
            xeleFilter.Add(new XElement("OptionsData", new XAttribute("ReturnsMenuItemId",
                               Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesReturnTaxTypeWise))));

            return xeleFilter;
        }
        #endregion

        #endregion

        #region GetReportValuesWhenViewClick

        /// <summary>
        /// Runs only when both view-model date strings are set. Fetched rows then go through
        /// currency conversion, conditions, grouping and formulas in that order, so each step sees
        /// the previous step's output. Only after that are they stored in classList, rolled up and
        /// bound.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xeleFilter = GetReportFilterXElement();

                List<SalesPartyWiseReportsData> reportdataList = new List<SalesPartyWiseReportsData>();
                int menuiteIdForTran = _fmData.BaseMenuItemId;

                #region GetReportDataList

                // The stored procedure name and transaction type are passed as enum names, and the
                // untyped result is cast to the sales row type.
                reportdataList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetSalesReportDatas.ToString(), xeleFilter, TalleTor.LandevelEnums.TransType.SalesReport.ToString(), new SalesPartyWiseReportsData()).Cast<SalesPartyWiseReportsData>().ToList();

                #endregion
                if (reportdataList != null && reportdataList.Count > 0)
                {
                    #region Exchange Rate Calc

                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is used only for its side effect on each row, and ToList forces
                        // the lazy query to run. Example: Gross 100 with ExchangeRate 3.5 gives
                        // GrossInCC 350.
                        reportdataList.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    #endregion

                    #region Conditions

                    if (conditionsList.Count > 0)
                    {
                        // Conditions can remove rows, so the list may become empty here even
                        // though the fetch returned data.
                        reportdataList = gbh.GetConditionsDataList(reportdataList, conditionsList).Cast<SalesPartyWiseReportsData>().ToList();
                    }

                    #endregion

                    #region Get Grouped By List
                    //Grouping By Logic
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the list with new rows, so formulas run on the grouped
                        // rows and not on the fetched ones.
                        reportdataList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportdataList, keysList, valuesList, new SalesPartyWiseReportsData()).Cast<SalesPartyWiseReportsData>().ToList();
                    }

                    #endregion

                    #region For Formula Calculations

                    if (FormulaEle != null)
                    {
                        //Formula Calculations Data
                        reportdataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    #endregion

                    classList = reportdataList;

                    // Must follow the assignment, because the roll-up reads and updates classList.
                    GroupsTotalCalculation();

                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Reached when conditions or grouping left no rows; both controls are then
                    // unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // With no fetched rows, the view model is replaced and both controls and
                    // classList are cleared.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers: neither set asks for both dates, a
                // From date alone asks for the To date, and otherwise the From date is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }
        #endregion

        #endregion

        #region XEle Standard Column Info in default Columns When there is no Configuration's in Database

        /// <summary>
        /// Built-in column set, used when the configuration defines none and also by printing,
        /// email, pivot, chart and layout saving. The HSN and Ass Val columns are hidden by
        /// default, and the numeric columns have totals and group sums switched on. Callers reach
        /// the Column elements with Elements().Elements(), going from ReportConfigurationData
        /// through StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string ColumnXele = " <ReportConfigurationData> <StandardColumns>" +
                                 "<Column RNo='0' Binding='GroupName' ColumnName='Product Group' Caption='' DataType='Text' " +
                                 "Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                                 "<Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' " +
                                 "Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                                 "<Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
                                 "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "<Column RNo='3' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' " +
                                 "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                 "<Column RNo='4' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' " +
                                 "Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                 "<Column RNo='5' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' " +
                                 "Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                  "<Column RNo='6' Binding='AssVal' ColumnName='Ass Val' Caption='' DataType='Amount' " +
                                 "Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                 "<Column RNo='7' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' " +
                                 "Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 "<Column RNo='8' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' " +
                                 "Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                               "</StandardColumns> </ReportConfigurationData> ";


            return XElement.Parse(ColumnXele);
        }
        #endregion

        #region Print , AdvPrint, Export, Email And Clear Report

        #region Implemented Properties and Methods ...
        public int ReportID { get; set; }


        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        #region For Report Desigin 
        public void PrintDesign()
        {
            // Opens the print designer in print-view mode, with three new empty row objects as the
            // data models.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintView.ToString());
            ph.PrintDesignProcess(new SalesPartyWiseReportsData(), new SalesPartyWiseReportsData(), new SalesPartyWiseReportsData(), PrintMode.PrintView.ToString());
        }
        #endregion

        #region Printing
        public bool PrintReport()
        {
            // Delegates printing of the flat report grid to the configuration helper, together
            // with the default and configured columns, the formulas and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Prints the tree list with every node, whether or not it is expanded on screen.
            treeListView1.PrintAllNodes = true;
            treeListView1.Print();
            return true;
        }
        #endregion
        /// <summary>
        /// Writes the tree list as xlsx into an ExportFiles folder under the application's base
        /// directory and creates the folder if needed. It always returns an empty string.
        /// </summary>
        public string ExportReport()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory + "ExportFiles";
            var file = new System.IO.DirectoryInfo(dir);
            if (!file.Exists) file.Create();

            string filename = dir + @"\";
            // The name is the menu item name followed by day-month-year(hour.minute.second), with
            // numbers not zero-padded. Two exports in the same second get the same name, and
            // FileMode.Create then overwrites the first file.
            string mfilename = _fmData.MenuItemName + DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month + "-" + DateTime.Now.Date.Year + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second + ")";
            string extn = ".xlsx";
            var FileName = string.Format(mfilename + extn);
            var savefilename = filename + FileName;
            // The stream is opened outside the try, so only errors from the export itself reach
            // the message box.
            using (var stream = new System.IO.FileStream(savefilename, System.IO.FileMode.Create))
            {
                try
                {
                    treeListView1.PrintAllNodes = true;
                    treeListView1.ExportToXlsx(stream);
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Report Exported Successfully.");
                }
                catch (Exception ex)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, ex.ToString());
                }
            }
            return string.Empty;
        }

        #region To Mail Send  ...
        public bool EmailReport(XElement xele)
        {
            // Sends the flat report grid, with its header and summary values, through the shared
            // email helper, using the built-in column set.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        #endregion

        #region To SaveConfigSettings   ...
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chTran = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in columns and returns true
            // unconditionally.
            chTran.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model is created and rebound to the options panel, so any summary values
            // shown there are replaced too.
            _viewModel = new SalesPartyWiseReportsViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            treeListControl1.ItemsSource = null;
            // Clears the list in place, which also empties any other reference to the same list.
            classList.Clear();
        }
        #endregion

        #region ClearandAddNewRowForReportDataGrid  ...
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
            treeListControl1.ItemsSource = null;
        }
        #endregion

        #endregion

        #region For Open Pivot Process ...

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both get the user's required columns merged with the built-in column
            // set, whatever the stored configuration says.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region For Open Chart Process ...
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }

        #endregion


        /// <summary>
        /// Custom total for the tree: the running sum is reset when the summary starts and then
        /// increased by the field value of each root-level node only. Roots already hold their
        /// subtree totals from GroupsTotalCalculation, so adding child nodes as well would count
        /// them twice. Example: roots with Net 40 and 60 give 100.
        /// </summary>
        private void treeListView1_CustomSummary(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCustomSummaryEventArgs e)
        {
            try
            {
                if (e.SummaryProcess == CustomSummaryProcess.Start && e.Node == null) 
                    sum = 0;
                if (e.SummaryProcess == CustomSummaryProcess.Calculate && e.Node.Level == 0)
                {
                    sum = Convert.ToDecimal(e.TotalValue);
                    // The unboxing cast needs the field value to be a boxed decimal, and any
                    // exception is shown in a message box.
                    sum += (decimal)e.FieldValue;
                    e.TotalValue = sum;
                }
            }
             catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, ex.ToString());
            }
        }

        /// <summary>
        /// Rebinds classList and turns AutoExpandAllNodes on. The null check guards the case where
        /// the view field has not been assigned yet.
        /// </summary>
        private void chbxExpand_Checked(object sender, RoutedEventArgs e)
        { 
            if(treeListView1 != null)
            {
                treeListControl1.ItemsSource = null;
                treeListControl1.ItemsSource = classList;
                treeListView1.AutoExpandAllNodes = true;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "There is no data to Expand or Close the Tree.");
            }
        }

        /// <summary>
        /// Same rebind as the Checked handler, but with AutoExpandAllNodes turned off so the tree
        /// shows collapsed.
        /// </summary>
        private void chbxExpand_Unchecked(object sender, RoutedEventArgs e)
        {
            if (treeListView1 != null)
            {
                treeListControl1.ItemsSource = null;
                treeListControl1.ItemsSource = classList;
                treeListView1.AutoExpandAllNodes = false;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "There is no data to Expand or Close the Tree.");
            }
        }
    }
}
