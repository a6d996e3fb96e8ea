/*
 * Builds and shows a hotel KOT day-end report in a dynamic grid. The constructor loads the saved
 * report configuration, which sets up grid columns, cell colours, formula, grouping and condition
 * settings. It also fills the branch selector. Clicking View sends the chosen date range and
 * branches as XML to a stored procedure. The XML reply is flattened by AssignFilterList into
 * Section/Field/Value/Type rows, then passed through the optional formula, condition and grouping
 * steps before binding. The IReport members hand the grid, the summary data and the default column
 * layout to ConfigurationHelper for printing, export, email, pivot and chart.
 */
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
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayEndReportForHotelKotUC.xaml
    /// </summary>
    public partial class DayEndReportForHotelKotUC : UserControl, IReport
    {
        #region Variables

        /// <summary>
        /// Menu entry the control was opened from; its MenuItemId and MenuItemName are used for
        /// configuration lookups, printing and exports.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the branch lists and the summary data bound to spOptions; ClearReportData replaces
        /// it with a fresh instance, so never cache references to its members across a clear.
        /// </summary>
        private DayEndReportViewModel _viewModel;

        private Dictionary<string, string> filterDict;
        /// <summary>
        /// The list currently bound to the grid; replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<DayEndReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula configuration from the saved settings; stays null when the configuration has no
        /// non-empty FormulaColumn, and every formula step below is skipped in that case.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value names read from GroupByData; grouping runs only when valuesList
        /// has at least one entry.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Conditions from the saved configuration; applied to the rows only when the list is
        /// non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, passed to the print routines; null when the
        /// configuration has none.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Section label stamped on each flattened row's Type; it is a field, so its value carries
        /// over between the regions of AssignFilterList and between View clicks.
        /// </summary>
        string type = string.Empty;
        /// <summary>
        /// Columns that carry a ColumnColor child, used to style grid cells on View;
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user has marked as required, merged with the default or configured columns
        /// whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        #endregion

        #region Constructors

        public DayEndReportForHotelKotUC(LandevelMenuItemData fmData)
        {
            // Must run first so that comboBranch, spOptions, dynamicReport and the date pickers
            // exist before they are touched below.
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new DayEndReportViewModel();

            classList = new List<DayEndReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);

            // Loaded before ApplyingConfiguration, which merges this list into every set of grid
            // columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // The plain branch list is kept alongside the check-box list because selecting the
            // first check-box entry sends every branch in BranchList.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();

            // Builds grid columns and reads the formula, grouping and condition settings; it also
            // rebuilds colorsColumnXEle, so the Tag assignment below must stay after this call.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // Identifies this report to the grid as the day-end KOT menu item.
            dynamicReport.dgReport.TransactionId = MenuItemId.DayEndReportForHotelKotMI;
            Loaded += DayEndReportForHotelKotUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Tag exposes the colour column list built by ApplyingConfiguration.
            this.Tag = colorsColumnXEle;
        }

        private void DayEndReportForHotelKotUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Parameterless constructor that skips InitializeComponent and all setup; an instance
        /// built this way has no controls or helpers.
        /// </summary>
        public DayEndReportForHotelKotUC()
        {
        }

        #endregion

        #region Settings

        /// <summary>
        /// Applying configuration
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Fetches the saved report configuration for this menu item; null or an element
            // without children leads straight to the default columns in the else branch.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour list so colours from a previous configuration are not kept.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    // Children are matched by exact element name; unknown names are ignored.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child, which is the one being visited
                        // unless the configuration repeats the element.
                        XElement standardColumnsXEle = xele.Element("StandardColumns");
                        // Stored even when empty, so the print routines receive the element as
                        // saved.
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // Adds the configured columns merged with the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                            foreach (var itemss in standardColumnsXEle.Elements())
                            {
                                // Only columns that have a ColumnColor child element are kept for
                                // cell styling; adding an element that already has a parent puts a
                                // copy into colorsColumnXEle.
                                if (itemss.Element("ColumnColor") != null && itemss.HasElements)
                                {
                                    colorsColumnXEle.Add(itemss);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the four
                            // built-in columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }

                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsXEle = xele.Element("FormulaColumn");
                        if (formulaColumnsXEle != null && formulaColumnsXEle.HasElements)
                        {
                            // Saved only when the FormulaColumn element has children, so an empty
                            // formula section leaves FormulaEle null.
                            FormulaEle = formulaColumnsXEle;

                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently; if only keys
                        // exist, valuesList stays empty and grouping is skipped at View time.
                        foreach (XElement itemss in item.Elements())
                        {
                            if (itemss.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(itemss);
                            }
                            else if (itemss.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(itemss);
                            }

                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // A later Conditions element replaces the list built from an earlier one.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }

                }
                // Covers a configuration that has other sections but no StandardColumns, so the
                // grid still gets the default columns.
                if (xele.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                        GetColumnXElementList().Elements().Elements().ToList()));
                }

            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        #endregion

        #region GetColumnXelement List

        /// <summary>
        /// Default layout used whenever no column configuration exists, and as the column template
        /// for print, export, email, pivot, chart and save. It has four text columns of width 150:
        /// Section, Field and Value are shown, and Type is hidden (IsHidden='1'). It returns the
        /// ReportConfigurationData root, so callers take .Elements().Elements() to reach the Column
        /// elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            String strData = String.Format("<ReportConfigurationData> " +
                    "<StandardColumns>" +
                    "<Column RNo='0' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                    "<Column RNo='1' Binding='Field' ColumnName='Field' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                    "<Column RNo='2' Binding='Value' ColumnName='Value' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                    "<Column RNo='3' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                    "</StandardColumns>" +
                 "</ReportConfigurationData>  ");
            return XElement.Parse(strData);
        }

        #endregion

        #region View Button Click

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is loaded, using the colour list gathered
            // from the configuration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// View data
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings in the summary data; otherwise an
            // error message is chosen from the date pickers' state in the else branch.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                            && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Only ticked entries count; with nothing ticked the grid is cleared and no query
                // is made.
                List<ReportSelectionCommonMstData> branchList = _viewModel.ComboCheckBoxBranchList
                  .Where(x => x.Selected == true).ToList();

                if (branchList != null && branchList.Count > 0)
                {
                    #region XmlInput Command

                    XElement detailXele = new XElement("ReportData");

                    #region Options
                    // The request XML has the form ReportData/Options. Options carries the menu
                    // item ids of KOT booking, cancellation, billing and receipt, plus the date
                    // range, and one BranchesData child per branch.
                    XElement optionsXEle = new XElement("Options", new XAttribute("KOTBookMenuItemId", Convert.ToInt32(MenuItemId.KotBookMI)),
                        new XAttribute("KOTCanMenuItemId", Convert.ToInt32(MenuItemId.KotCanMI)),
                        new XAttribute("KOTBillMenuItemId", Convert.ToInt32(MenuItemId.KotBillMI)),
                        new XAttribute("KOTCollMenuItemId", Convert.ToInt32(MenuItemId.KOTReceipt)),
                        new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd));
                    #endregion

                    #region XmlLevelOne
                    // The first check-box entry acts as "all branches"; when ticked, every branch
                    // from BranchList is sent instead of the ticked items.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)////for All Branches
                    {
                        foreach (var item in _viewModel.BranchList)
                        {
                            XElement xeleValuePair = new XElement("BranchesData",
                                new XAttribute("BranchId", item.Id));

                            optionsXEle.Add(xeleValuePair);
                        }
                    }
                    else//selected branches
                    {
                        foreach (var item in branchList)
                        {
                            XElement xeleValuePair = new XElement("BranchesData",
                                new XAttribute("BranchId", item.Id));

                            optionsXEle.Add(xeleValuePair);
                        }
                    }
                    #endregion

                    #region DataXele

                    detailXele.Add(optionsXEle);


                    #endregion

                    #endregion

                    #region XmlOutput Command and binding to datagrid
                    string xmlOutData = string.Empty;
                    // Runs the day-end stored procedure with a Select transaction type; an empty
                    // or null reply clears the report.
                    xmlOutData = dch.GetResultFromDataBase(SPName.DayEndMIDataSP.ToString(), detailXele, TransType.Select.ToString());
                    if (!String.IsNullOrEmpty(xmlOutData))
                    {
                        XElement cmdReportListXEle = XElement.Parse(xmlOutData);
                        // Turns the XML reply into display rows: section headers, blank spacer
                        // rows and field/value rows.
                        List<DayEndReportData> listclass = AssignFilterList(cmdReportListXEle);

                        if (FormulaEle != null)
                        {
                            // First formula pass on the raw rows, so conditions and grouping can
                            // see the computed values.
                            listclass = listclass.Select(x =>
                             {
                                 ch.GetFormulaXeleData(x, FormulaEle);

                                 return x;
                             }).ToList();
                        }

                        if (this.conditionsList.Count > 0)
                        {
                            // Conditions filter the rows before grouping, so grouped totals come
                            // only from the rows that remain.
                            listclass = gbh.GetConditionsDataList(listclass, conditionsList).Cast<DayEndReportData>().ToList();
                        }

                        if (this.keysList != null && this.valuesList != null)
                        {
                            if (valuesList.Count > 0)
                            {
                                // Groups rows by the configured keys and aggregates the configured
                                // values, using an empty DayEndReportData as the row template.
                                listclass = gbh.GroupingTheGivenListByUsingKeysAndValues(listclass, keysList, valuesList, new DayEndReportData()).Cast<DayEndReportData>().ToList();
                            }
                        }

                        if (FormulaEle != null)
                        {
                            // Second formula pass, so rows produced by grouping also carry the
                            // computed values.
                            listclass = listclass.Select(x =>
                             {
                                 ch.GetFormulaXeleData(x, FormulaEle);

                                 return x;
                             }).ToList();
                        }

                        classList = listclass;
                        // Clearing ItemsSource first makes the grid drop the previous binding
                        // before the new list is attached.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        if (classList.Count == 0)
                        {

                            // An empty result leaves the grid unbound rather than showing an empty
                            // list.
                            ClearandAddNewRowForReportDataGrid();
                        }


                    }
                    else
                    {
                        ClearReportData();
                    }

                    #endregion
                }
                else//select branches
                {
                    ClearReportData();
                }
            }
            else
            {
                // Message choice: both pickers empty asks for both dates; a set From picker means
                // To is missing; otherwise From is missing.
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        #endregion

        #region AssignFilterList

        /// <summary>
        /// Assign Filter List
        /// </summary>
        /// <param name="dataXele"></param>
        /// <returns></returns>
        private List<DayEndReportData> AssignFilterList(XElement dataXele)
        {//Final List
            // Flattens the stored-procedure reply into rows in six passes, all appended to one
            // list. The passes are sales values, vouchers, counts, collection, taxes and
            // product-wise sales. For each Section, each pass writes a section header row and a
            // blank row, then its own rows. Returns an empty list when the reply has no children,
            // no attributes or no Section values.
            List<DayEndReportData> finalFilterList = new List<DayEndReportData>();

            if (dataXele != null && dataXele.HasElements)
            {
                List<string> sectionsList = new List<string>();

                // Collects the distinct Section values, ignoring elements without a Section
                // attribute.
                if (dataXele.Elements().Select(x => x.Attribute("Section")) != null) sectionsList = dataXele.Elements().Where(x => x.Attribute("Section") != null).Select(x => x.Attribute("Section").Value.ToString()).Distinct().ToList();

                // Column names are the distinct attribute names of the direct children in order of
                // first appearance. A name that appears only on later elements goes to the end of
                // the list, and the passes below depend on this order.
                List<string> columnNamesList = dataXele.Elements().Attributes().Select(x => x.Name.ToString()).Distinct().ToList();
                if (columnNamesList != null && columnNamesList.Count > 0 && sectionsList != null && sectionsList.Count() > 0)
                {
                    foreach (var item in dataXele.Elements())
                    {

                        // Section values are distinct, so each element matches at most one entry
                        // and its rows are written once per pass.
                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {

                                    #region Sales

                                    // Sales pass: walks the column names from the start until a
                                    // name containing "TotalSalesCollection". Columns before
                                    // SalesWithInclusiveTax get the Type value left from earlier.
                                    // Example: Section, SalesWithInclusiveTax=100, Discount=5,
                                    // TotalSalesCollection=95 gives a Main header, a blank row, a
                                    // "KOT Bill Values" header, a blank row, then three value
                                    // rows.
                                    foreach (var items in columnNamesList)
                                    {
                                        var classObj = new DayEndReportData();

                                        if (items == "Section")
                                        {
                                            DayEndReportData dd = new DayEndReportData();
                                            if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                            finalFilterList.Add(dd);
                                            finalFilterList.Add(new DayEndReportData());
                                        }
                                        else if (items == "SalesWithInclusiveTax")
                                        {
                                            // Label used as the heading and as the Type of the
                                            // sales value rows that follow.
                                            type = "KOT Bill Values";
                                            DayEndReportData dfs = new DayEndReportData();
                                            dfs.Field = type;
                                            finalFilterList.Add(dfs);
                                            finalFilterList.Add(new DayEndReportData());
                                        }

                                        // Every column except Section gets a row, including the
                                        // heading column itself.
                                        if (!items.Contains("Section"))
                                        {
                                            classObj.Field = items;
                                            decimal net = 0;
                                            if (item.Attribute(items) != null)
                                            {
                                                // A value that does not parse as decimal leaves
                                                // Value unassigned rather than stopping the pass;
                                                // parsed values are rewritten by decimal.ToString in
                                                // the current culture.
                                                if (decimal.TryParse(item.Attribute(items).Value, out net))
                                                {
                                                    classObj.Value = net.ToString();
                                                }
                                            }
                                            classObj.Type = type;
                                            finalFilterList.Add(classObj);

                                        }

                                        // Contains rather than equality, so any column name that
                                        // includes this text ends the pass.
                                        if (items.Contains("TotalSalesCollection"))
                                        {
                                            break;
                                        }
                                    }

                                    #endregion
                                }
                            }
                        }
                    }

                    #region KOTBook
                    foreach (var item in dataXele.Elements())
                    {

                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {
                                    // Rows are written only once the KOTBook column has been seen,
                                    // so this pass covers KOTBook through the first name
                                    // containing "KOTCollection".
                                    bool flag = false;

                                    foreach (var items in columnNamesList)
                                    {
                                        var classObj = new DayEndReportData();

                                        if (items == "Section")
                                        {
                                            DayEndReportData dd = new DayEndReportData();
                                            if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                            finalFilterList.Add(dd);
                                            finalFilterList.Add(new DayEndReportData());
                                        }
                                        else if (items == "KOTBook")
                                        {
                                            type = "Vouchers";
                                            DayEndReportData dfs = new DayEndReportData();
                                            dfs.Field = type;
                                            finalFilterList.Add(dfs);
                                            finalFilterList.Add(new DayEndReportData());
                                            flag = true;
                                        }

                                        if (flag)
                                        {
                                            classObj.Field = items;
                                            decimal net = 0;
                                            if (item.Attribute(items) != null)
                                            {
                                                if (decimal.TryParse(item.Attribute(items).Value, out net))
                                                {
                                                    classObj.Value = net.ToString();
                                                }
                                            }
                                            classObj.Type = type;
                                            finalFilterList.Add(classObj);
                                        }

                                        // The stop test runs whether or not flag is set, so a
                                        // KOTCollection column listed before KOTBook ends the pass
                                        // with only the section header written.
                                        if (items.Contains("KOTCollection"))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region KOTCOunt
                    foreach (var item in dataXele.Elements())
                    {

                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {
                                    // Counts pass: writes rows from NoofItemsSold until a name
                                    // containing "NoofCustomers", under the "Sales Count" heading.
                                    bool flag = false;
                                    foreach (var items in columnNamesList)
                                    {
                                        var classObj = new DayEndReportData();

                                        if (items == "Section")
                                        {
                                            DayEndReportData dd = new DayEndReportData();
                                            if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                            finalFilterList.Add(dd);
                                            finalFilterList.Add(new DayEndReportData());
                                        }
                                        else if (items == "NoofItemsSold")
                                        {
                                            type = "Sales Count";
                                            DayEndReportData dfs = new DayEndReportData();
                                            dfs.Field = type;
                                            finalFilterList.Add(dfs);
                                            finalFilterList.Add(new DayEndReportData());
                                            flag = true;
                                        }
                                        if (flag)
                                        {
                                            classObj.Field = items;
                                            decimal net = 0;
                                            if (item.Attribute(items) != null)
                                            {
                                                if (decimal.TryParse(item.Attribute(items).Value, out net))
                                                {
                                                    classObj.Value = net.ToString();
                                                }
                                            }
                                            classObj.Type = type;
                                            finalFilterList.Add(classObj);
                                        }

                                        if (items.Contains("NoofCustomers"))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region CountedItems
                    foreach (var item in dataXele.Elements())
                    {

                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {
                                    // Collection pass: writes rows from the Cash column until a
                                    // name containing "TotalRefund", under the "Collection"
                                    // heading.
                                    bool flag = false;

                                    foreach (var items in columnNamesList)
                                    {
                                        var classObj = new DayEndReportData();

                                        if (items == "Section")
                                        {
                                            DayEndReportData dd = new DayEndReportData();
                                            if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                            finalFilterList.Add(dd);
                                            finalFilterList.Add(new DayEndReportData());
                                        }
                                        else if (items == "Cash")
                                        {
                                            type = "Collection";
                                            DayEndReportData dfs = new DayEndReportData();
                                            dfs.Field = type;
                                            finalFilterList.Add(dfs);
                                            finalFilterList.Add(new DayEndReportData());
                                            flag = true;
                                        }

                                        if (flag)
                                        {
                                            classObj.Field = items;
                                            decimal net = 0;
                                            if (item.Attribute(items) != null)
                                            {
                                                if (decimal.TryParse(item.Attribute(items).Value, out net))
                                                {
                                                    classObj.Value = net.ToString();
                                                }
                                            }
                                            classObj.Type = type;
                                            finalFilterList.Add(classObj);
                                        }

                                        if (items.Contains("TotalRefund"))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Taxes
                    foreach (var item in dataXele.Elements())
                    {

                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {
                                    // The tax and product passes do not read columnNamesList; they
                                    // always write the section header, blank rows and heading for
                                    // each element with a Section.
                                    DayEndReportData dd = new DayEndReportData();
                                    if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                    finalFilterList.Add(dd);
                                    finalFilterList.Add(new DayEndReportData());
                                    type = "Taxes";

                                    DayEndReportData dfs = new DayEndReportData();
                                    dfs.Field = type;
                                    finalFilterList.Add(dfs);
                                    finalFilterList.Add(new DayEndReportData());
                                    if (item.Element("Taxes") != null)
                                    {
                                        // Reads the grandchildren of every Taxes element; each may
                                        // yield up to three rows (VAT, ServiceTax, ServiceCharge),
                                        // with the attribute text copied unparsed.
                                        foreach (var dt in item.Elements("Taxes").Elements().Elements())
                                        {
                                            if (dt.Attribute("VAT") != null)
                                            {
                                                DayEndReportData classObj = new DayEndReportData();
                                                classObj.Field = "VAT";
                                                classObj.Value = dt.Attribute("VAT").Value;
                                                classObj.Type = type;
                                                finalFilterList.Add(classObj);

                                            }

                                            if (dt.Attribute("ServiceTax") != null)
                                            {
                                                DayEndReportData classObj = new DayEndReportData();
                                                classObj.Field = "ServiceTax";
                                                classObj.Value = dt.Attribute("ServiceTax").Value;
                                                classObj.Type = type;
                                                finalFilterList.Add(classObj);
                                            }

                                            if (dt.Attribute("ServiceCharge") != null)
                                            {
                                                DayEndReportData classObj = new DayEndReportData();
                                                classObj.Field = "ServiceCharge";
                                                classObj.Value = dt.Attribute("ServiceCharge").Value;
                                                classObj.Type = type;
                                                finalFilterList.Add(classObj);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region Product Wise Sales
                    foreach (var item in dataXele.Elements())
                    {

                        foreach (string sectionItems in sectionsList)
                        {
                            if (item.Attribute("Section") != null)
                            {
                                if (item.Attribute("Section").Value == sectionItems)
                                {
                                    DayEndReportData dd = new DayEndReportData();
                                    if (item.Attribute("Section") != null) dd.Section = item.Attribute("Section").Value;
                                    finalFilterList.Add(dd);
                                    finalFilterList.Add(new DayEndReportData());
                                    type = "ProductWiseSales";

                                    DayEndReportData dfs = new DayEndReportData();
                                    dfs.Field = type;
                                    finalFilterList.Add(dfs);
                                    finalFilterList.Add(new DayEndReportData());

                                    if (item.Element("Products") != null)
                                    {

                                        // Reads the grandchildren of the first Products element
                                        // only.
                                        List<XElement> PaymentsList = item.Element("Products").Elements().Elements().ToList();
                                        if (PaymentsList != null && PaymentsList.Count > 0)
                                        {
                                            // A "Product/Qty" caption row and a blank row are
                                            // written only when at least one product row exists.
                                            DayEndReportData classObj2 = new DayEndReportData();
                                            classObj2.Field = "Product/Qty";
                                            finalFilterList.Add(classObj2);
                                            finalFilterList.Add(new DayEndReportData());

                                            foreach (var dt in PaymentsList)
                                            {

                                                DayEndReportData classObj = new DayEndReportData();
                                                // Field combines product and quantity, e.g.
                                                // Product="Tea", Qty="3" gives "Tea/3"; when either
                                                // attribute is absent the Field is left unassigned.
                                                if (dt.Attribute("Product") != null && dt.Attribute("Qty") != null) classObj.Field = dt.Attribute("Product").Value + "/" + dt.Attribute("Qty").Value;
                                                // Convert.ToDecimal throws a FormatException on
                                                // non-numeric Net text, which is not caught here.
                                                if (dt.Attribute("Net") != null) classObj.Value = Convert.ToDecimal(dt.Attribute("Net").Value).ToString();
                                                classObj.Type = type;
                                                finalFilterList.Add(classObj);

                                            }

                                        }

                                    }

                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            return finalFilterList;

        }
        #endregion

        #region All Methods

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Reports that this control supports the dynamic print options.
            return ((int)DynamicReportOptions.DynamicPrintOptions);
        }

        /// <summary>
        /// Always reports success without doing any work; data is loaded only by the View button.
        /// </summary>
        public bool ViewReport()
        { return true; }

        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.DynamicPrint.ToString());
            // Three empty DayEndReportData instances serve as the templates for the print
            // designer.
            printHelper.PrintDesignProcess(new DayEndReportData(), new DayEndReportData(), new DayEndReportData(),
                PrintMode.DynamicPrint.ToString());
        }

        public bool PrintReport()
        {
            // Prints using both the default column template and the saved StandardColumns element;
            // the latter is null when no column configuration exists.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,
                      GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                      _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the header and summary values and returns the path of the
            // exported file.
            var exportedFilePath = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                              GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                              _viewModel._summaryData, spOptions);
            return exportedFilePath;
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the same content and sends it by email; the xele argument is not passed on.
            var successFlag = ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource,
               GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            return successFlag;
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the grid's current layout against the default column template; always returns
            // true.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        #endregion

        #region RefreshReport

        public void RefreshReport()
        {
        }
        #endregion

        #region ClearReport

        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model means a new summary object, so spOptions is rebound and the branch
            // lists are reloaded with no selections kept.
            _viewModel = new DayEndReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;


            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            // Clears the combo's displayed text, which could otherwise still show the previous
            // selection.
            comboBranch.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid binding is cleared first, so emptying the old list does not affect the
            // display.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;

        }
        #endregion

        #region Pivot

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the built-in columns merged with the user's required columns,
            // not the saved StandardColumns layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
               dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion

        #region Chart

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndReportData());
        }

        #endregion

        public bool AdvPrintReport()
        {
            // Advanced print passes the default column template and the saved StandardColumns
            // element, along with the summary data and spOptions.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
                      GetColumnXElementList(), configColumnsListXEle,
                      _viewModel._summaryData, spOptions);
        }
    }
}
