/*
 * Builds a per-user sales report in which the line rows of each transaction are merged into one
 * grid row, with up to ten category amount columns plus an "Other Category" column. The
 * constructor fills the section and user pickers and runs ApplyingConfiguration. That method sets
 * up the grid columns from the saved configuration, or from the built-in layout in
 * GetColumnXElementList, and keeps the formula, group-by and condition settings in fields. On
 * View, GetReportValuesWhenViewClick checks the dates and the user, queries the database and
 * reshapes the rows through GenerateCategoryWiseColumns. It then applies the conditions, the
 * grouping and the formulas before binding the result to the grid. The IReport members pass the
 * same grid, column layout, formula and summary data to ConfigurationHelper for printing,
 * exporting, emailing, pivots and charts.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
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
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class SalesSummaryUserWiseReportUC : UserControl, IReport
    {
        #region Private Memebers
        /// <summary>
        /// _menuItemId is copied from _fmData once in the constructor. It identifies this report to
        /// the print and email helpers.
        /// </summary>
        LandevelMenuItemData _fmData; int _menuItemId; DynamicRestaurantReportViewModel _viewModel;
        /// <summary>
        /// classList holds the rows currently bound to the grid. ClearReportData empties it in
        /// place.
        /// </summary>
        Dictionary<string, string> filterDict; List<DynamicRestaurantReportData> classList;
        ConfigurationHelper ch; MSGHelper msh; DataConnHelper dch;
        /// <summary>
        /// colorsColumnXEle is replaced with a new "Columns" element on each ApplyingConfiguration
        /// call, so the "ColumnsData" initial value never reaches Tag. FormulaEle stays null unless
        /// the configuration has a FormulaColumn element with children.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData"); XElement FormulaEle;
        /// <summary>
        /// The group-by key and value lists start empty. Grouping in GetReportValuesWhenViewClick
        /// runs only when both lists are non-null and valuesList has at least one entry.
        /// </summary>
        List<string> keysList; List<string> valuesList;
        /// <summary>
        /// An empty conditions list means no row filtering is applied after the rows are merged.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the saved StandardColumns element, or null when the configuration has none.
        /// ApplyingCaption and the print helpers read it.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Per-user column choices. Every AddDataGridColumns call merges them with either the saved
        /// or the built-in column layout.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion

        #region User Controls Overridden Methods
        /// <summary>
        /// Lists are created before any method can touch them, and the view model is built before
        /// its section and user lists are requested.
        /// </summary>
        public SalesSummaryUserWiseReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first, because every later step uses named XAML
            // elements such as spOptions, comboSection and dynamicReport.
            InitializeComponent(); _fmData = fmData; _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper(); _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            // The options panel binds to the view model's summary data, which holds the date and
            // user selections read on View.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>(); valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // The section list is stored on the view model because GetReportValuesWhenViewClick
            // later reads the Selected flags from this same list instance.
            _viewModel.MultiSelectionSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            comboSection.ItemsSource = _viewModel.MultiSelectionSectionsList;

            _viewModel.UserList = _viewModel.GetUserList(); comboUser.ItemsSource = _viewModel.UserList;
            
            //Configuration Related
            ch = new ConfigurationHelper(); gbh= new ReportConfigGroupByHelper(); msh = new MSGHelper();
            // This must be loaded before ApplyingConfiguration, since each branch there passes
            // userRequiredColumnsList into GetUserRequiredColumnsWithDefaultColumns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Hides every column whose field starts with "Category", including CategoryOther.
            // GenerateCategoryWiseColumns then reveals only the categories that actually appear in
            // the data.
            dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Category")).Select(x => x.Visible = false).ToList();

            spOptions.DataContext = _viewModel._summaryData;
            // Tag receives the "Columns" element built by ApplyingConfiguration, which holds the
            // columns that carry a ColumnColor child.
            Tag = colorsColumnXEle;
        }

        public SalesSummaryUserWiseReportUC() { }
        #endregion

        #region User Control Events
        /// <summary>
        /// Dyanmically Create Header i.e sno to Datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }
        
        /// <summary>
        /// Walks the top-level children of the saved configuration and reacts to four names:
        /// StandardColumns, FormulaColumn, GroupByData and Conditions. Any other name is ignored.
        /// When there is no configuration, no children, no StandardColumns element, or an empty
        /// one, the grid columns come from the built-in layout. With one StandardColumns element,
        /// AddDataGridColumns therefore runs once per path.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A fresh element is created so that color columns from an earlier call do not build
            // up.
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null)
            {
                if (configXele.HasElements)
                {
                    foreach (XElement xele in configXele.Elements())
                    {
                        #region Standard Columns
                        if (xele.Name.ToString().Equals("StandardColumns"))
                        {
                            // Element("StandardColumns") returns the first element of that name,
                            // not necessarily xele. With a single StandardColumns element these
                            // are the same node.
                            XElement standardColumnsXele = configXele.Element("StandardColumns"); configColumnsListXEle = standardColumnsXele;
                            if (standardColumnsXele != null && standardColumnsXele.HasElements)
                            {
                                //Apply UserWise Columns
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                    userRequiredColumnsList, standardColumnsXele.Elements().ToList()));

                                foreach (XElement column in standardColumnsXele.Elements())
                                {
                                    // A ColumnColor child already implies HasElements. LINQ to XML
                                    // clones an element that already has a parent when it is
                                    // added, so the saved configuration tree is left unchanged.
                                    if (column.Element("ColumnColor") != null && column.HasElements)
                                    {
                                        colorsColumnXEle.Add(column);
                                    }
                                }
                            }
                            else
                            {
                                //Apply UserWise Columns
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                    userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                            }
                        }
                        #endregion

                        #region Formula Column
                        if (xele.Name.ToString().Equals("FormulaColumn"))
                        {
                            // Without child elements the formula is not stored, and FormulaEle
                            // keeps its earlier value.
                            XElement formulaColumnXele = configXele.Element("FormulaColumn");
                            if (formulaColumnXele != null && formulaColumnXele.HasElements)
                            {
                                FormulaEle = formulaColumnXele;
                            }
                        }
                        #endregion

                        #region Group By Data
                        if (xele.Name.ToString().Equals("GroupByData"))
                        {
                            // Only the GroupByKeys and GroupByValues children are read. If either
                            // is missing, its list keeps the empty list from the constructor.
                            foreach(XElement group in xele.Elements())
                            {
                                if (group.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = gbh.GetKeysList(group);
                                }
                                else if (group.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = gbh.GetValuesList(group);
                                }
                            }
                        }
                        #endregion

                        #region Conditions Data
                        if (xele.Name.ToString().Equals("Conditions"))
                        {
                            // Replaces the constructor's empty list. An empty result disables
                            // filtering on View.
                            conditionsList = gbh.GetConditionsDataList(xele);
                        }
                        #endregion

                    }
                    // Covers a configuration that has children but no StandardColumns element.
                    // Without this branch the grid would get no columns at all.
                    if (configXele.Element("StandardColumns") == null)
                    {
                        //Apply UserWise Columns
                        dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                            userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                }
                else
                {
                    //Apply UserWise Columns
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                        userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            { //Apply UserWise Columns
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                    userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the default column layout as a ReportConfigurationData root with one
        /// StandardColumns child that holds Column elements. Callers use Elements().Elements() to
        /// reach the Column list. Category1 to Category10 and CategoryOther are placeholder
        /// columns: GenerateCategoryWiseColumns sets their headers and visibility from the data.
        /// The TypeId values for Branch, Section, Captain and Waiter come from MstTypeId members
        /// converted to int. The string is parsed on every call, so each caller receives its own
        /// tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            //Standard Columns
            string GridViewColumnItemsData = " <ReportConfigurationData> " +
                "<StandardColumns>" +
                $"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                $"<Column RNo='1' Binding='VoucherNo' ColumnName='Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                $"<Column RNo='3' Binding='VoucherTime' ColumnName='Voucher Time' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='{Convert.ToInt32(MstTypeId.BRANCH)}'/>" +
                $"<Column RNo='5' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='{Convert.ToInt32(MstTypeId.TBLSECTION)}'/>" +
                $"<Column RNo='6' Binding='TableNo' ColumnName='Table' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='7' Binding='Split' ColumnName='Split' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='8' Binding='Captain' ColumnName='Captain' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='{Convert.ToInt32(MstTypeId.CAPTAIN)}'/>" +
                $"<Column RNo='9' Binding='Waiter' ColumnName='Waiter' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='{Convert.ToInt32(MstTypeId.WAITERINCHARGE)}'/>" +
                $"<Column RNo='10' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='11' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='12' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='13' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                $"<Column RNo='15' Binding='NLCAmount' ColumnName='NLC Amount' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                $"<Column RNo='16' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='17' Binding='AddlDisc' ColumnName='Addl Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                $"<Column RNo='18' Binding='TotalDisc' ColumnName='Total Disc' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                $"<Column RNo='19' Binding='GrossMDisc' ColumnName='Gross-Disc' Caption='' DataType='Amount' Width='130' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='20' Binding='Category1' ColumnName='Category1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='21' Binding='Category2' ColumnName='Category2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='22' Binding='Category3' ColumnName='Category3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='23' Binding='Category4' ColumnName='Category4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='24' Binding='Category5' ColumnName='Category5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='25' Binding='Category6' ColumnName='Category6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='26' Binding='Category7' ColumnName='Category7' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='27' Binding='Category8' ColumnName='Category8' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='28' Binding='Category9' ColumnName='Category9' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='29' Binding='Category10' ColumnName='Category10' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' TypeId ='1123'/>" +
                $"<Column RNo='30' Binding='CategoryOther' ColumnName='Other Category' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1'  TotalSum='1' PivotType='2'/>" +               
                $"<Column RNo='31' Binding='RowWiseServiceCharges' ColumnName='SC' Caption='' DataType='Amount' Width='130' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='32' Binding='STAmount' ColumnName='ST Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='33' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='34' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='35' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='36' Binding='NetAmount' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='37' Binding='ServiceCharges' ColumnName='Service Charges' Caption='' DataType='Amount' Width='130' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='38' Binding='RoundoffAmt' ColumnName='Round off Amt' Caption='' DataType='Amount' Width='130' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                $"<Column RNo='39' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                $"<Column RNo='40' Binding='CustomerName' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='41' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='42' Binding='Address' ColumnName='Address' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                $"<Column RNo='43' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "</StandardColumns> " +
                "</ReportConfigurationData> ";

            // XElement.Parse throws on malformed markup, so any edit to the attribute strings
            // above must keep them well-formed.
            return XElement.Parse(GridViewColumnItemsData);
        }

        /// <summary>
        /// Cell styles are assigned from the color columns before the data is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // The fetch, reshaping and grid binding all happen in this one call.
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetching Report Data From DB
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            string errorStr = string.Empty;
            // Category columns are hidden again before each run. Otherwise a category shown by an
            // earlier date range would stay visible when the new data no longer contains it.
            dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Category")).Select(x => x.Visible = false).ToList();

            // Only the sections the user ticked are sent. An empty list is passed on unchanged.
            List<ReportSelectionCommonMstData> SelectionKeysList = _viewModel.MultiSelectionSectionsList.Where(x => x.Selected == true).ToList();

            // The check uses the view model's formatted date strings, while the request below
            // reads the date pickers' own string values.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                        && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // A user id greater than zero is required. A value of zero or less shows a prompt
                // and sends no query.
                if (_viewModel._summaryData.User.Id > 0)
                {
                    // Builds the request with the parameter-values and user-wise sales procedure
                    // names. Any build error comes back through errorStr and is passed on to
                    // GetResultFromDataBase.
                    XElement xeleResult = _viewModel.GetXElementForUserWiseKOTBillsWithTime(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr,
                        _viewModel._summaryData.User.Id, SelectionKeysList, SPName.FS_RPT_DYNAMIC_PARM_VALUES.ToString(),
                        SPName.FS_RPT_SP_USERWISE_SALESABSTRACT_WITH_CATEGORYWISEAMOUNTS_TIME.ToString(), out errorStr);

                    // An empty or null result leads to ClearReportData. That replaces the view
                    // model, so the user and section selections must be made again.
                    string ResultStr = dch.GetResultFromDataBase(errorStr, xeleResult, TransType.SELECT.ToString());
                    if (!string.IsNullOrEmpty(ResultStr))
                    {
                        // The result string is parsed as XML. The parsed element is read by
                        // GetReportDataList and, when grouping applies, reused to hold the
                        // summary.
                        XElement DocResultsEle = XElement.Parse(ResultStr);

                        // Each returned row is one line of a transaction, carrying its Category
                        // and NetAmount. GenerateCategoryWiseColumns merges these lines by
                        // TransId.
                        List<DynamicRestaurantReportData> filterList = _viewModel.GetReportDataList(DocResultsEle, FormulaEle);

                        // GenerateCategoryWiseColumns returns an empty list, not null, when there
                        // are no rows.
                        List<DynamicRestaurantReportData> finalList = GenerateCategoryWiseColumns(filterList);
                        if (finalList != null)
                        {
                            // Captions run after the merge, so configured Caption values override
                            // the category names that GenerateCategoryWiseColumns wrote into the
                            // headers.
                            ApplyingCaption();

                            // Select with ToList is used only for its side effects. ToList forces
                            // the lambda to run on every row. Rows with TemporaryTable 0 get their
                            // split code turned into a letter, for example "2" becomes "B".
                            finalList.Select(x =>
                            {
                                if (x.TemporaryTable == 0)
                                {
                                    x.Split = GetSplitName(x.Split);
                                }
                                return x;
                            }).ToList();

                            // Moves the summed service charge into the row-wise column for rows
                            // flagged IsRowWiseSC, so each amount appears in only one column. For
                            // example, ServiceCharges 50 becomes RowWiseServiceCharges 50 and
                            // ServiceCharges 0. This overwrites the value
                            // GenerateCategoryWiseColumns copied from the first line.
                            finalList.Select(x =>
                            {
                                if (x.IsRowWiseSC > 0)
                                {
                                    x.RowWiseServiceCharges = x.ServiceCharges; x.ServiceCharges = 0;
                                }
                                return x;
                            }).ToList();

                            // Total discount is recomputed here from the Disc and AddlDisc summed
                            // in GenerateCategoryWiseColumns for the combined rows.
                            finalList.Select(x => x.TotalDisc = x.Disc + x.AddlDisc).ToList();
                        }

                        //Data With Where Condition
                        if (conditionsList.Count > 0)
                        {
                            // The helper returns an untyped sequence, so Cast restores the row
                            // type before the next steps.
                            finalList = gbh.GetConditionsDataList(finalList.AsEnumerable(), conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                        }

                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // Group-by runs after condition filtering, so only rows that passed
                            // the conditions are summarized.
                            DocResultsEle = gbh.GetSummaryDataList(finalList.AsEnumerable(), keysList, valuesList);

                            // When the summary has no "Data" elements, finalList is left as the
                            // filtered, ungrouped rows.
                            List<XElement> relQtyXEleList = DocResultsEle.Elements("Data").ToList();
                            if (relQtyXEleList != null && relQtyXEleList.Count > 0)
                            {
                                // The merged rows are replaced with new objects built from the
                                // summary XML, one per "Data" element.
                                finalList = new List<DynamicRestaurantReportData>();
                                foreach (XElement xele in relQtyXEleList)
                                {
                                    DynamicRestaurantReportData classData = _viewModel.GetReportData(xele);
                                    finalList.Add(classData);
                                }
                            }
                        }

                        if (FormulaEle != null)
                        {
                            // Formulas run last, so on grouped data they are computed from the
                            // group totals rather than from single transactions.
                            finalList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }

                        classList = finalList;
                        // ItemsSource is cleared before assigning, so the grid drops its previous
                        // binding before taking the new list.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // An empty result leaves the grid with no source at all.
                        if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                    }
                    else { ClearReportData(); }
                }
                else { msh.MessageBox(MessageType.Info, "Please Select User.");  }

            }
            else
            {
                // The message depends on which date pickers have no selected date: both, only To,
                // or only From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Info, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue) { msh.MessageBox(MessageType.Info, "Please Select To Date."); }
                else { msh.MessageBox(MessageType.Info, "Please Select From Date."); }
            }
        }

        /// <summary>
        /// Copies the Caption of each configured Category column into that grid column's header.
        /// CategoryOther also matches, because its Binding starts with "Category". For example,
        /// Binding 'Category3' with a non-empty Caption replaces the category name written there by
        /// GenerateCategoryWiseColumns. Each configured Column element must carry Binding and
        /// Caption attributes, because .Value is read directly.
        /// </summary>
        void ApplyingCaption()
        {
            if (configColumnsListXEle != null && configColumnsListXEle.HasElements)
            {
                foreach(XElement xele in configColumnsListXEle.Elements())
                {
                    // Elements with an empty Caption are skipped, so the data-derived category
                    // name stays as the header.
                    if (xele.Attribute("Binding").Value.StartsWith("Category") && !string.IsNullOrEmpty(xele.Attribute("Caption").Value))
                    {
                        if (!string.IsNullOrEmpty(xele.Attribute("Caption").Value))
                        {
                            string bindingMember = xele.Attribute("Binding").Value;
                            string caption = xele.Attribute("Caption").Value;
                            dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals(bindingMember))
                            .Select(x => x.Header = caption).ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges line rows into one row per TransId, spreading NetAmount across the category
        /// columns. Categories are sorted and then reversed, which puts the empty category last.
        /// For example, "Food", "Bar" and "" become Food, Bar, "", so Food fills Category1, Bar
        /// fills Category2 and "" fills CategoryOther. Only the first ten non-empty categories get
        /// columns. Amounts in any further category have no column of their own but are still
        /// included in the summed NetAmount.
        /// </summary>
        List<DynamicRestaurantReportData> GenerateCategoryWiseColumns(List<DynamicRestaurantReportData> filterList)
        {
            List<DynamicRestaurantReportData> DistinctList = new List<DynamicRestaurantReportData>();
            if (filterList != null && filterList.Count > 0)
            {
                List<DynamicRestaurantReportData> DistinctlistToGenerate = new List<DynamicRestaurantReportData>();

                // Distinct keeps first-seen order, so merged rows appear in the order their
                // transactions first occur in the result.
                List<long> transIdList = filterList.Select(x => x.TransId).Distinct().ToList();
                List<string> categoryList = filterList.Select(x => x.Category).Distinct().ToList();
                categoryList.Sort(); categoryList.Reverse();

                // j counts transactions. Column headers and positions are set only while j is 1,
                // because categoryList is the same for every transaction.
                int j = 0;
                foreach (long transId in transIdList)
                {
                    // k starts at 12 and is raised before each column is placed, so the first
                    // category column shown gets VisibleIndex 13. i counts the non-empty
                    // categories seen so far for this transaction.
                    int i = 0, k = 12; j++;
                    // Each id in transIdList came from filterList, so this group is never empty.
                    // That makes the totalgroupList[0] reads below valid.
                    List<DynamicRestaurantReportData> totalgroupList = filterList.Where(x => x.TransId.Equals(transId)).ToList();
                    DynamicRestaurantReportData drrdData = new DynamicRestaurantReportData();
                    foreach (string category in categoryList)
                    {
                        // The empty category is collected into the single CategoryOther column.
                        if (category == string.Empty)
                        {
                            List<DynamicRestaurantReportData> otherGroupList = totalgroupList.Where(x => x.Category.Equals(category)).ToList();
                            #region Columns For Other Category

                            if (j == 1)
                            {
                                k = k + 1;
                                string colName = "Other Category";
                                dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("CategoryOther"))
                                    .Select(x => { x.Header = colName; x.Visible = true; x.VisibleIndex = k; return x; }).ToList();
                            }

                            #endregion

                            // A transaction with no uncategorized lines gets 0 here, because Sum
                            // over an empty sequence is 0.
                            drrdData.CategoryOther = otherGroupList.Sum(x => x.NetAmount);
                        }
                        else
                        {
                            i = i + 1;
                            // Only i from 1 to 10 is handled. The eleventh and later non-empty
                            // categories are skipped.
                            if (i <= 10)
                            {
                                // The category amount is the sum of NetAmount over this
                                // transaction's lines in that category, or 0 if the transaction
                                // has none.
                                List<DynamicRestaurantReportData> CategoryData = totalgroupList.Where(x => x.Category.Equals(category)).ToList();

                                #region Columns For Categories
                                if (j == 1)
                                {
                                    k = k + 1;
                                    // Category number i maps to the field named "Category" + i.
                                    // The header is set to the category text and the column is
                                    // made visible at position k.
                                    dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Category" + i))
                                        .Select(x => { x.Header = category; x.Visible = true; x.VisibleIndex = k; return x; }).ToList();
                                }
                                #endregion

                                //Order Wise total
                                if (i == 1) { drrdData.Category1 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 2) { drrdData.Category2 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 3) { drrdData.Category3 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 4) { drrdData.Category4 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 5) { drrdData.Category5 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 6) { drrdData.Category6 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 7) { drrdData.Category7 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 8) { drrdData.Category8 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 9) { drrdData.Category9 = CategoryData.Sum(x => x.NetAmount); }
                                else if (i == 10) { drrdData.Category10 = CategoryData.Sum(x => x.NetAmount); }
                            }
                        }
                    }

                    // Descriptive fields are taken from the first line of the transaction, so all
                    // lines of one TransId are expected to carry the same values.
                    drrdData.IsRowWiseSC = totalgroupList[0].IsRowWiseSC;
                    drrdData.Date = totalgroupList[0].Date;
                    drrdData.VoucherTime = totalgroupList[0].VoucherTime;
                    drrdData.UserName = totalgroupList[0].UserName;
                    drrdData.VoucherNo = totalgroupList[0].VoucherNo;
                    drrdData.CustomerName = totalgroupList[0].CustomerName;
                    drrdData.Mobile = totalgroupList[0].Mobile;
                    drrdData.Remarks = totalgroupList[0].Remarks;
                    drrdData.Branch = totalgroupList[0].Branch;
                    drrdData.Section = totalgroupList[0].Section;
                    drrdData.TableNo = totalgroupList[0].TableNo;
                    drrdData.Split = totalgroupList[0].Split;
                    drrdData.Captain = totalgroupList[0].Captain;
                    drrdData.Waiter = totalgroupList[0].Waiter;
                    drrdData.PriceList = totalgroupList[0].PriceList;
                    drrdData.TaxClass = totalgroupList[0].TaxClass;
                    drrdData.Division = totalgroupList[0].Division;
                    drrdData.Address = totalgroupList[0].Address;
                    // RoundoffAmt and BillValue are copied from the first line rather than summed,
                    // unlike the amounts below.
                    drrdData.RoundoffAmt = totalgroupList[0].RoundoffAmt;
                    drrdData.BillValue = totalgroupList[0].BillValue;
                    drrdData.RowWiseServiceCharges = totalgroupList[0].RowWiseServiceCharges;

                    // The amount fields are totals over all lines of the transaction.
                    drrdData.Gross = totalgroupList.Sum(x => x.Gross);
                    drrdData.Disc = totalgroupList.Sum(x => x.Disc);
                    drrdData.AddlDisc = totalgroupList.Sum(x => x.AddlDisc);
                    drrdData.GrossMDisc = totalgroupList.Sum(x => x.GrossMDisc);
                    drrdData.VAT = totalgroupList.Sum(x => x.VAT);
                    drrdData.EdCess = totalgroupList.Sum(x => x.EdCess);
                    drrdData.SHEdCess = totalgroupList.Sum(x => x.SHEdCess);
                    drrdData.ServiceCharges = totalgroupList.Sum(x => x.ServiceCharges);
                    drrdData.NetAmount = totalgroupList.Sum(x => x.NetAmount);
                    drrdData.STRate = totalgroupList.Sum(x => x.STRate);
                    drrdData.STAmount = totalgroupList.Sum(x => x.STAmount);
                    drrdData.MenuItemId = totalgroupList[0].MenuItemId;
                    DistinctlistToGenerate.Add(drrdData);
                }

                DistinctList = DistinctlistToGenerate;
            }
            // Null or empty input gives an empty list, which callers rely on because they do not
            // check for null.
            return DistinctList;
        }

        /// <summary>
        /// Maps split codes "1" to "4" onto the letters "A" to "D". "0", null, empty and any other
        /// code all give an empty string.
        /// </summary>
        string GetSplitName(string splitId)
        {
            string split = string.Empty;
            if (!string.IsNullOrEmpty(splitId))
            {
                if (splitId == "1") { split = "A"; }
                else if (splitId == "2") { split = "B"; }
                else if (splitId == "3") { split = "C"; }
                else if (splitId == "4") { split = "D"; }
                else if (splitId == "0") { split = ""; }
            }
            return split;
        }
        #endregion

        #region IReport Members
        public int ReportID { get; set; }
        /// <summary>
        /// Returns the fixed options value 1 for this report.
        /// </summary>
        public int ReportOptions() { return 1; }

        public bool ViewReport() { return true; }
        /// <summary>
        /// Opens the print designer in Listing mode, using three empty data objects as field
        /// templates.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdc = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            pdc.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), new DynamicRestaurantReportData(), PrintMode.Listing.ToString());
        }
        /// <summary>
        /// Passes the built-in column layout together with the saved columns, the formula and the
        /// options panel, so the printout can carry the header and summary values.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Exports the grid with header and summary values, using the view model's summary data
        /// source and the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Uses the same inputs as ExportReport, but the helper sends the exported file by email
        /// and reports success as a bool.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            bool status = ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
                _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            return status;
        }
        /// <summary>
        /// Saves the grid's current layout against the built-in column list. It returns true
        /// whenever the call completes.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport() { }
        /// <summary>
        /// Resets both date pickers to the current date, then clears the data and selections.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, so every binding that pointed at the old one must be pointed at
        /// the new one. That covers the options panel DataContext and both combo sources.
        /// Configuration fields such as FormulaEle and conditionsList are left as they are. The
        /// category columns are hidden again for the next run.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.MultiSelectionSectionsList = _viewModel.GetComboCheckBoxSectionsList();
            comboSection.ItemsSource = _viewModel.MultiSelectionSectionsList;

            _viewModel.UserList = _viewModel.GetUserList(); comboUser.ItemsSource = _viewModel.UserList;
            comboSection.Text = string.Empty;
            comboUser.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // The list is cleared in place after the grid is unbound, so the grid does not keep
            // showing the old rows.
            classList.Clear();
            dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Category")).Select(x => x.Visible = false).ToList();
        }

        /// <summary>
        /// Leaves the grid with no source when a query returns no rows.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Builds the pivot from the user's columns merged with the built-in layout, not from the
        /// saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// The chart uses the same merged column list as the pivot, with an empty data object as a
        /// template.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRestaurantReportData());
        }

        /// <summary>
        /// Uses the saved column configuration as well as the built-in layout. Unlike PrintReport,
        /// it does not pass the control itself.
        /// </summary>
        public bool AdvPrintReport()
        {
            bool status = ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                configColumnsListXEle, _viewModel._summaryData, spOptions);
            return status;
        }
        #endregion
    }
}
