/*
 * Builds a branch-wise profit and loss grid. It loads an account tree, asks the database for
 * per-branch debit and credit rows over a date range, and arranges them into an indented hierarchy
 * with rolled-up group totals and a balancing profit-and-loss row. It shows one Dr/Cr column pair
 * per selected branch. The constructor loads the tree, the branch choices and the saved column
 * layout, and btnView_Click drives the pipeline: GetReportDataList, optional conditions, grouping
 * and formulas, GetNetProfitorLoss, GroupsTotalCalculation, the three ListFiltering passes and
 * GetBranches. classList holds the flat processed rows and newClassList the display order that the
 * grid, bold marking and printing read. GetFilterList fills dicList, which dgReport_CustomSummary
 * reads to replace the Debit and Credit footer totals, while the IReport members pass the grid and
 * report data to shared helpers for printing, export, email, pivot, chart and layout saving.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using System.Windows.Threading;
using TalleTor.DataModel;
using System.Xml.Linq;
using PrivoLia.ReportsModel;
using GarlaRex;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using BrivaVio;
using System.Reflection;
using TalleTor.Helpers;
using System.Windows.Markup;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProfitAndLossBranchWiseReportUC.xaml
    /// </summary>
    public partial class ProfitAndLossBranchWiseReportUC : UserControl, IReport
    {
        #region Variables
        /// <summary>
        /// Menu entry the report was opened with; its MenuItemId keys the saved configuration, and
        /// it is passed to the shared helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        MenuItemId _menuItemId;
        ProfitAndLossReportViewModel _viewModel;
        /// <summary>
        /// Chooses which row type PrintDesign hands to the print designer; btnView_Click resets it
        /// to false.
        /// </summary>
        bool tFormMode = false;
        /// <summary>
        /// Flat list of every row from the last View: account rows, their ancestor group rows and
        /// the two profit-and-loss rows. The roll-up and the tree walks all search it by Id and
        /// ParentId.
        /// </summary>
        List<ProfitAndLossReportData> classList = null;
        /// <summary>
        /// Rows of classList in display order, built by the three ListFiltering passes; the grid,
        /// bold marking and printing read this list.
        /// </summary>
        List<ProfitAndLossReportData> newClassList;
        Dictionary<string, string> filterDict;
        List<TextBox> textBoxesList;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// StandardColumns element from the saved configuration, left null when none is saved;
        /// printing compares it with the built-in layout to pick visible columns.
        /// </summary>
        XElement configColumnsListXEle;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Saved FormulaColumn element, applied to every row on View and passed to export, email,
        /// pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys from the saved GroupByData; grouping runs only when valuesList is also
        /// non-empty.
        /// </summary>
        List<string> keysList;
        PartyMstData Branchdata;
        List<string> valuesList;
        ListHelper lh;
        /// <summary>
        /// Saved row conditions; when non-empty they filter the fetched rows before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        private ResourceDictionary MyStyle;
        /// <summary>
        /// Account groups loaded from the database; GetParentData and ApplyEmptySpaces look parents
        /// up here before falling back to a lookup by Id.
        /// </summary>
        public List<CommonMstData> AccountsTreeList = null;
        /// <summary>
        /// Summary field name mapped to total text, filled by GetFilterList for Debit and Credit
        /// only and read by dgReport_CustomSummary.
        /// </summary>
        Dictionary<string, string> dicList;
        Dictionary<string, string> dicListInCC;
        /// <summary>
        /// Summary field names returned by ch.UpdatingSummaryFields; GetFilterList walks them to
        /// decide which footer totals to replace.
        /// </summary>
        List<string> columnList;

        /// <summary>
        /// Columns that carry a ColumnColor element; ApplyingConfiguration replaces this instance,
        /// and the constructor then stores the replacement in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion
        #region Constructors
        /// <summary>
        /// Builds the helpers, loads the account tree and branch choices, applies the saved column
        /// layout, and wires the summary and Loaded handlers. The statements depend on one another
        /// in the order they appear.
        /// </summary>
        public ProfitAndLossBranchWiseReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            // The dictionary loaded here supplies DataGridRowBoldStyle, which the next statement
            // sets as the grid row style.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as GarlaRex.ControlFactory.DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];
            _menuItemId = MenuItemId.ProfitAndLossBranchWise;
            _fmData = fmData;
             textBoxesList = new List<TextBox>();
            _viewModel = new ProfitAndLossReportViewModel();
            classList = new List<ProfitAndLossReportData>();
            newClassList = new List<ProfitAndLossReportData>();
            ch = new ConfigurationHelper();
            Branchdata = new PartyMstData();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            dch = new DataConnHelper();
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            dicListInCC = new Dictionary<string, string>();
            // Must follow the creation of dch, which AccountstreeList uses for its database call.
            AccountsTreeList = AccountstreeList();
            spOptions.DataContext = _viewModel._reportData;
            // BranchList has to be filled before GetComboCheckBoxBranchList, which copies it
            // behind the leading All entry.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.Tag = _fmData;
            // Runs after userRequiredColumnsList is loaded, because the column merge inside it
            // reads that list.
            ApplyingConfiguration();
            this.Loaded += ProfitAndLossBranchWiseReportUC_Loaded;
            // The configuration is read again here to pick the summary fields; without saved
            // elements, the built-in default layout supplies them.
            XElement updatingColumnsListXEle = ch.GetConfigurationData(_fmData,_fmData.MenuItemId);

            if (updatingColumnsListXEle != null && updatingColumnsListXEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(updatingColumnsListXEle, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // Whenever the grid recomputes its footer, this handler puts the Debit and Credit
            // totals kept in dicList in place of the grid's own.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            dynamicReport.tableView1.ShowAutoFilterRow = false;
            // Set after ApplyingConfiguration has replaced colorsColumnXEle, so Tag holds the
            // element that actually received the colored columns.
            this.Tag = (object)colorsColumnXEle;
            // All ten branch captions share one margin; GetBranches later sets their text and
            // visibility.
            Branch1.Margin = new Thickness(130, 0, 40, 0);
            Branch2.Margin = new Thickness(130, 0, 40, 0);
            Branch3.Margin = new Thickness(130, 0, 40, 0);
            Branch4.Margin = new Thickness(130, 0, 40, 0);
            Branch5.Margin = new Thickness(130, 0, 40, 0);
            Branch6.Margin = new Thickness(130, 0, 40, 0);
            Branch7.Margin = new Thickness(130, 0, 40, 0);
            Branch8.Margin = new Thickness(130, 0, 40, 0);
            Branch9.Margin = new Thickness(130, 0, 40, 0);
            Branch10.Margin = new Thickness(130, 0, 40, 0);
        }

        /// <summary>
        /// For each custom summary item, looks up its field name in dicList and, when a non-empty
        /// text is stored, uses that text as the footer total; fields missing from dicList are not
        /// touched here. Example: with dicList holding Credit mapped to 800, the Credit footer
        /// shows 800.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            DevExpress.Xpf.Grid.GridSummaryItem val = e.Item as DevExpress.Xpf.Grid.GridSummaryItem;
            if (val != null)
            {
                if(dicList != null)
                {
                    foreach (KeyValuePair<string, string> res in dicList)
                    {
                        if (val.FieldName.Equals(res.Key))
                        {
                            if (!string.IsNullOrEmpty(res.Value))
                            {
                                e.TotalValue = res.Value;
                            }
                        }

                    }
                }
                
                
            }
        }

        /// <summary>
        /// Calls the accounts stored procedure with an empty MstData request and turns each
        /// returned element into a CommonMstData from its MstId, Name, ParentId and TypeId
        /// attributes. An empty or null result gives an empty list, and an element lacking one of
        /// those attributes throws when .Value is read on the missing attribute.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> tree = new List<CommonMstData>();
            XElement xe = new XElement("Mst", new XElement("MstData"));
            string stock = dch.GetResultFromDataBase(SPName.SpGetAccountsData.ToString(), xe, TransType.GetAccountsTreeFromAccountGroup.ToString());
            if (!string.IsNullOrEmpty(stock))
            {
                XElement xele = XElement.Parse(stock);
                foreach (var item in xele.Elements())
                {
                    CommonMstData con = new CommonMstData();
                    con.Id = Convert.ToInt32(item.Attribute("MstId").Value);
                    con.Name = item.Attribute("Name").Value;
                    con.ParentId = Convert.ToInt32(item.Attribute("ParentId").Value);
                    con.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                    tree.Add(con);
                }
            }
            return tree;

        }

        /// <summary>
        /// Once the control is loaded, ch.ControlFocusApplying is run on the options panel.
        /// </summary>
        private void ProfitAndLossBranchWiseReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        #endregion

        #region Events
        /// <summary>
        /// Left empty; the branch selections are read from ComboCheckBoxBranchList when View is
        /// clicked.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion

        #region MethodImplementations
        /// <summary>
        /// Builds the branch choices with an All entry of Id 0 first, followed by the user's
        /// branches in BranchList order. btnView_Click relies on All sitting at index 0.
        /// </summary>
        List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> lst = new List<ReportSelectionCommonMstData>();
            lst.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData item in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData data = new ReportSelectionCommonMstData(item.Id, item.Name);
                lst.Add(data);
            }
            return lst;
        }
        #endregion

        /// <summary>
        /// Creates no helpers and loads no XAML; only the constructor taking menu data prepares the
        /// control.
        /// </summary>
        public ProfitAndLossBranchWiseReportUC()
        {
        }

        /// <summary>
        /// Numbers rows from 1: the row at index 0 gets header 1.
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and acts on each recognised child.
        /// StandardColumns adds grid columns merged with the user's required columns and gathers
        /// colored columns, FormulaColumn keeps the formula element, GroupByData fills the grouping
        /// keys and values, and Conditions fills the row filters. With no saved configuration, the
        /// built-in layout is used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced on every call, so colors gathered by an earlier call do not carry over.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var StandardColumnsXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = StandardColumnsXEle;
                        if (StandardColumnsXEle != null && StandardColumnsXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumnsXEle.Elements().ToList()));
                            foreach (var item1 in StandardColumnsXEle.Elements().ToList())
                            {
                                // Only columns with a ColumnColor child are collected;
                                // btnView_Click styles them through ch.AssignCellStyle.
                                if (item1.Element("ColumnColor") != null && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }
                        }
                        else
                        {
                            // Falls back to the built-in layout when StandardColumns is empty; the
                            // double Elements call steps from the root through StandardColumns to
                            // the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var xele1 = xele.Element("FormulaColumn");
                        if (xele1 != null && xele1.HasElements)
                        {
                            FormulaEle = xele1;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Each GroupByData child is matched by name, and any other child is
                        // ignored.
                        foreach (var groupEle in item.Elements())
                        {
                            if (groupEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupEle);
                            }
                            else if (groupEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupEle);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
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
        /// Returns the built-in column layout: an Account column followed by a Dr and a Cr column
        /// for each of the ten branch slots B1 to B10, 21 columns in all. GetReportColumns shows or
        /// hides the BnDr and BnCr pairs by these Binding names.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string xelestring = "<ReportConfigurationData> " +
                                 "<StandardColumns>" +
                                 "<Column RNo='0' Binding='AccountName' ColumnName='Account' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                 "<Column RNo='1' Binding='B1Dr' ColumnName='B1 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='2' Binding='B1Cr' ColumnName='B1 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='3' Binding='B2Dr' ColumnName='B2 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='4' Binding='B2Cr' ColumnName='B2 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='5' Binding='B3Dr' ColumnName='B3 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='6' Binding='B3Cr' ColumnName='B3 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='7' Binding='B4Dr' ColumnName='B4 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='8' Binding='B4Cr' ColumnName='B4 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='9' Binding='B5Dr' ColumnName='B5 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='10' Binding='B5Cr' ColumnName='B5 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='11' Binding='B6Dr' ColumnName='B6 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='12' Binding='B6Cr' ColumnName='B6 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='13' Binding='B7Dr' ColumnName='B7 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='14' Binding='B7Cr' ColumnName='B7 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                  "<Column RNo='15' Binding='B8Dr' ColumnName='B8 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='16' Binding='B8Cr' ColumnName='B8 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "<Column RNo='17' Binding='B9Dr' ColumnName='B9 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                "<Column RNo='18' Binding='B9Cr' ColumnName='B9 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                "<Column RNo='19' Binding='B10Dr' ColumnName='B10 Dr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                "<Column RNo='20' Binding='B10Cr' ColumnName='B10 Cr' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                                 "</StandardColumns>" +
                                "</ReportConfigurationData>  ";
            // Parsed afresh on each call, so every caller gets its own element tree.
            return XElement.Parse(xelestring);
        }

        /// <summary>
        /// Runs the report. It checks the date range and branch selection, fetches rows for all
        /// branches or the checked ones, and applies conditions, grouping and formulas before the
        /// total, ordering and display steps. Without both dates only an error is shown. Without a
        /// branch an error is shown, xmlResult stays empty, and the report is cleared.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colored columns gathered by ApplyingConfiguration are styled before any data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            AccountsTreeList = AccountstreeList();
            // Selection order follows ComboCheckBoxBranchList, so All, when checked, comes first.
            List<ReportSelectionCommonMstData> lst = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            tFormMode = false;
            if (_viewModel._reportData.FromDate != null && _viewModel._reportData.ToDate != null)
            {
                string xmlResult = string.Empty;
                if (lst != null && lst.Count > 0)
                {
                    XElement xmlFrom = new XElement("ReportData");
                    // Both dates travel as attributes of Options, and the branch filters are added
                    // under the same element.
                    XElement options = new XElement("Options", new XAttribute("FromDate", _viewModel._reportData.FromDate), new XAttribute("ToDate", _viewModel._reportData.ToDate));
                    xmlFrom.Add(options);
                    // When All at index 0 is checked, the all-branches transaction is used and the
                    // individually checked branches are not sent.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        xmlResult = dch.GetResultFromDataBase(SPName.SpGetAccountsData.ToString(), xmlFrom, TransType.ProfitAndLossBranchWiseAllBranches.ToString());
                    }
                    else
                    {
                        // Each checked branch becomes an MstData child of Options carrying its
                        // BranchId, giving ReportData/Options/MstData.
                        foreach (ReportSelectionCommonMstData item in lst)
                        {
                            XElement data = new XElement("MstData", new XAttribute("BranchId", item.Id));
                            options.Add(data);
                        }
                        xmlResult = dch.GetResultFromDataBase(SPName.SpGetAccountsData.ToString(), xmlFrom, TransType.ProfitAndLossBranchWise.ToString());
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch.");
                    _fmData.Tag = null;
                }
                // Reached also after the no-branch error, where the empty result clears the
                // report.
                if (!string.IsNullOrEmpty(xmlResult))
                {
                    // The account tree is fetched once more here, after the data has arrived and
                    // before the parent lookups run.
                    AccountsTreeList = AccountstreeList();
                    XElement xEle = XElement.Parse(xmlResult);
                    List<ProfitAndLossReportData> pldataList = GetReportDataList(xEle);
                    // Saved conditions filter the rows first; the helper works on object lists,
                    // hence the casts back to ProfitAndLossReportData.
                    if (conditionsList.Count > 0)
                    {
                        pldataList = ((List<object>)gbh.GetConditionsDataList(pldataList, conditionsList)).Cast<ProfitAndLossReportData>().ToList();
                    }
                    // Grouping needs at least one saved value column.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        pldataList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(pldataList, keysList, valuesList, new ProfitAndLossReportData())).Cast<ProfitAndLossReportData>().ToList();

                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for every row, so each row goes through
                        // ch.GetFormulaXeleData with the saved formula.
                        var result = pldataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = pldataList;
                    // Order matters here. The profit-and-loss rows join classList before the
                    // roll-up. The net is taken before GroupsTotalCalculation writes child totals
                    // into the income group rows, so those totals are not summed a second time.
                    GetNetProfitorLoss(classList);
                    GroupsTotalCalculation();
                    // newClassList is emptied and refilled in display order: the Direct Income
                    // tree, the Indirect Income tree, then the remaining top-level rows.
                    newClassList.Clear();
                    ListFiltering((int)MstTypeId.DirectIncome);
                    ListFiltering((int)MstTypeId.IndirectIncome);
                    ListFiltering();
                    // Shows one caption and one Dr/Cr column pair per checked branch.
                    GetBranches();
                    // newClassList is the same instance on every run, so the source is set to null
                    // first to make the reassignment a change the grid acts on.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = newClassList;
                    // Bold flags are set on the rows the grid now shows.
                    MakeTotalRowBold(newClassList);
                    // Receives classList, but GetFilterList collects its rows from the grid's
                    // visible rows. It must run before UpdateTotalSummary so that dicList is
                    // filled when the footer asks for totals.
                    GetFilterList(dynamicReport.dgReport, classList, columnList);
                    dynamicReport.dgReport.UpdateTotalSummary();


                }
                else
                {
                    ClearReport();
                }


            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
            }

        }

        /// <summary>
        /// Collects the visible non-group rows of the grid, refreshes the report Debit and Credit
        /// totals through UpdateSummaryData, then rebuilds dicList. For each summary field that is
        /// a property of the last visible row and is named Debit or Credit, it stores the matching
        /// report total as text. dicListInCC is only cleared. With no visible rows, dicList stays
        /// empty and dgReport_CustomSummary sets nothing.
        /// </summary>
        public void GetFilterList(GarlaRex.ControlFactory.DevExpGridControl dgReport,
          List<ProfitAndLossReportData> list, List<string> updatingColumnList)
        {
            list = new List<ProfitAndLossReportData>();

            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {

                // Visible indexes are turned into row handles so that group rows can be skipped.
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as ProfitAndLossReportData);

            }
            UpdateSummaryData();
            dicList.Clear();
            dicListInCC.Clear();
            foreach (string ColumnName in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Only the last visible row's type is examined; every row shares the same
                    // property set.
                    object obj = list[list.Count - 1];
                    PropertyInfo[] arrPropertyInfos = obj.GetType().GetProperties();
                    foreach (PropertyInfo pInfo in arrPropertyInfos)
                    {
                        if (pInfo.Name.ToString() == ColumnName)
                        {
                            if (ColumnName == "Debit")
                            {
                                if (!dicList.ContainsKey(ColumnName)) dicList.Add(ColumnName, _viewModel._reportData.Debit.ToString());
                            }
                            else if (ColumnName == "Credit")
                            {
                                if (!dicList.ContainsKey(ColumnName)) dicList.Add(ColumnName, _viewModel._reportData.Credit.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks every row whose account GroupId is 1 as bold. GetReportDataList gives GroupId 1 to
        /// ancestor rows and to rows that were top-level, and GetNetProfitorLoss gives it to the
        /// profit-and-loss row.
        /// </summary>
        private void MakeTotalRowBold(List<ProfitAndLossReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                List<ProfitAndLossReportData> itemsToBeBold = dataList.Where(x => x.Accounts.GroupId.Equals(1)).ToList();
                if (itemsToBeBold != null && itemsToBeBold.Count > 0)
                {
                    foreach (ProfitAndLossReportData item in itemsToBeBold)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }

        /// <summary>
        /// Appends a balancing profit-and-loss row and a detail row under it. It sums the list
        /// passed in but adds to classList, which btnView_Click has just made the same list. The
        /// net, total Debit minus total Credit, is posted to the opposite side. Debit 800 and
        /// Credit 500 give net 300, so the row gets Credit 300; Debit 500 and Credit 800 give net
        /// -300, so it gets Debit 300. Equal totals give zero on both sides.
        /// </summary>
        private void GetNetProfitorLoss(List<ProfitAndLossReportData> dataSource)
        {
            decimal Credit = dataSource.Sum(x => x.Credit);
            decimal CreditInCC = dataSource.Sum(x => x.CreditInCC);
            decimal Debit = dataSource.Sum(x => x.Debit);
            decimal DebitInCC = dataSource.Sum(x => x.DebitInCC);
            decimal netProfitOrLoss = Debit - Credit;
            decimal netProfitOrLossInCC = DebitInCC - CreditInCC;
            ProfitAndLossReportData pldata = new ProfitAndLossReportData();
            pldata.AccountName = "Profit and Loss Account";
            pldata.Accounts.Name = pldata.AccountName;
            pldata.Accounts.Id = 1;
            pldata.Accounts.TypeId = 1;
            pldata.Accounts.GroupId = 1;
            if (netProfitOrLoss > 0)
            {
                pldata.Credit = netProfitOrLoss;
                pldata.Debit = 0;
            }
            else if (netProfitOrLoss < 0)
            {
                pldata.Debit = Math.Abs(netProfitOrLoss);
                pldata.Credit = 0;
            }
            else
            {
                pldata.Debit = 0;
                pldata.Credit = 0;
            }
            classList.Add(pldata);

            ProfitAndLossReportData pldata1 = new ProfitAndLossReportData();
            pldata1.AccountName = "  " + pldata.AccountName;
            // ParentId 1 matches the Id given to the row above, so the ListFiltering tree walks
            // find this row as that row's child.
            pldata1.Accounts.ParentId = 1;
            pldata1.Accounts.Id = -1;
            pldata1.Accounts.Name = pldata1.AccountName;
            pldata1.Accounts.TypeId = 1;
            pldata1.Debit = pldata.Debit;
            pldata1.Credit = pldata.Credit;
            // Copies the InCC amounts as they stand on the row above; this method does not set
            // them there.
            pldata1.DebitInCC = pldata.DebitInCC;
            pldata1.CreditInCC = pldata.CreditInCC;
            classList.Add(pldata1);

        }

        /// <summary>
        /// Sets the report Debit and Credit totals to the sum of three rows: the first row whose Id
        /// is DirectIncome, the first whose Id is IndirectIncome, and the first with ParentId 0. A
        /// missing row adds nothing, and an empty classList leaves both at zero. These totals reach
        /// the footer through dicList.
        /// </summary>
        public void UpdateSummaryData()
        {
            decimal Debit = 0;
            decimal Credit = 0;
            if (classList.Count > 0)
            {
                List<ProfitAndLossReportData> list = classList.Where(x => x.Accounts.Id.Equals((int)MstTypeId.DirectIncome)).ToList();
                if (list != null && list.Count > 0)
                {
                    Debit = Debit + list[0].Debit;
                    Credit = Credit + list[0].Credit;
                }
                list = classList.Where(x => x.Accounts.Id.Equals((int)MstTypeId.IndirectIncome)).ToList();
                if (list != null && list.Count > 0)
                {
                    Debit = Debit + list[0].Debit;
                    Credit = Credit + list[0].Credit;
                }
                list = classList.Where(x => x.Accounts.ParentId.Equals(0)).ToList();
                if (list != null && list.Count > 0)
                {
                    Debit = Debit + list[0].Debit;
                    Credit = Credit + list[0].Credit;
                }
            }
            _viewModel._reportData.Debit = Debit;
            _viewModel._reportData.Credit = Credit;

        }

        /// <summary>
        /// Rolls amounts up the trees beneath the Direct Income and Indirect Income rows. Children
        /// are totalled depth first, so each child that has children of its own gets their sum, and
        /// each income row then gets the sum of its direct children. Example: leaves with debit 100
        /// and 50 under group G, itself the only child of Direct Income, make G 150 and Direct
        /// Income 150. Rows without children keep their amounts.
        /// </summary>
        public void GroupsTotalCalculation()
        {
            List<ProfitAndLossReportData> parentsList = classList.Where
              (x => x.Accounts.Id.Equals((int)MstTypeId.DirectIncome) || x.Accounts.Id.Equals((int)MstTypeId.IndirectIncome)).ToList();
            if (parentsList != null && parentsList.Count > 0)
            {
                foreach (ProfitAndLossReportData parent in parentsList)
                {
                    List<ProfitAndLossReportData> childList = classList.Where(x => x.Accounts.ParentId.Equals(parent.Accounts.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        GroupChildTotalCalculation(childList);
                        decimal Credit = childList.Sum(x => x.Credit);
                        decimal Debit = childList.Sum(x => x.Debit);
                        parent.Credit = Credit;
                        parent.Debit = Debit;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first helper for GroupsTotalCalculation: each child's own children are totalled
        /// before the child is overwritten with their sum. It relies on the ParentId links forming
        /// no cycle, since every level searches all of classList again.
        /// </summary>
        private void GroupChildTotalCalculation(List<ProfitAndLossReportData> childList)
        {
            foreach (ProfitAndLossReportData child in childList)
            {
                List<ProfitAndLossReportData> childList1 = classList.Where(x => x.Accounts.ParentId.Equals(child.Accounts.Id)).ToList();
                if (childList1 != null && childList1.Count > 0)
                {
                    GroupChildTotalCalculation(childList1);
                    decimal Credit = childList1.Sum(x => x.Credit);
                    decimal Debit = childList1.Sum(x => x.Debit);
                    child.Credit = Credit;
                    child.Debit = Debit;
                }
            }
        }

        /// <summary>
        /// Turns the database rows into report rows. For each element it resolves the account by
        /// name and the branch by Id and nets debit against credit onto one side. It then adds any
        /// ancestor group rows not yet emitted, root first, and finally the account row itself,
        /// with names indented by depth. newProfitAndLossParentsList is shared across all elements,
        /// so each ancestor appears only once in the result.
        /// </summary>
        public List<ProfitAndLossReportData> GetReportDataList(XElement dataXEle)
        {
            List<ProfitAndLossReportData> plList = new List<ProfitAndLossReportData>();
            List<CommonMstData> newProfitAndLossParentsList = new List<CommonMstData>();

            foreach (XElement pl in dataXEle.Elements())
            {
                ProfitAndLossReportData plData = new ProfitAndLossReportData();
                if (pl.Attribute("AccountGroup") != null) plData.AccountGroup = pl.Attribute("AccountGroup").Value;
                if (pl.Attribute("TypeName") != null) plData.TypeName = pl.Attribute("TypeName").Value;
                // The Account attribute is required; an element without it throws when .Value is
                // read.
                plData.Accounts = lh.GetMasterDataFromDataBaseUsingName(pl.Attribute("Account").Value, 101);
                if (pl.Attribute("BranchId") != null) plData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(pl.Attribute("BranchId").Value);
                // Closing Stock Assets rows are moved under fixed parent and type Ids before any
                // parent lookup, so the tree walk places them there.
                if (plData.TypeName == "Closing Stock Assets") { plData.Accounts.ParentId = 31; plData.Accounts.TypeId = 1030; }
                plData.AccountName = plData.Accounts.Name;
                if (pl.Attribute("Part") != null) plData.Part = Convert.ToInt32(pl.Attribute("Part").Value);
                if (pl.Attribute("AccountTypeId") != null) plData.AccountTypeId = Convert.ToInt32(pl.Attribute("AccountTypeId").Value);
                decimal debit = 0;
                decimal credit = 0;
                if (pl.Attribute("Debit") != null) debit = Convert.ToDecimal(pl.Attribute("Debit").Value);
                if (pl.Attribute("Credit") != null) credit = Convert.ToDecimal(pl.Attribute("Credit").Value);
                // The net goes to one side only: debit 200 and credit 50 give Debit 150, debit 50
                // and credit 200 give Credit 150, and equal amounts set neither.
                decimal bal = debit - credit;
                if (bal > 0)
                {
                    plData.Debit = bal;
                }
                else if (bal < 0)
                {
                    plData.Credit = Math.Abs(bal);
                }
                // Ancestors come back root first and are added ahead of the account row, so every
                // parent precedes its children in plList.
                List<ProfitAndLossReportData> treeInItems = GetParentData(plData, newProfitAndLossParentsList);
                foreach (var item in treeInItems)
                {
                    // Ancestor rows take their account Id as TreeId, get GroupId 1 so they show
                    // bold, and are reattached under their TypeId when they are top-level.
                    item.TreeId = item.Accounts.Id;
                    item.Accounts.GroupId = 1;
                    if (item.Accounts.ParentId == 0)
                    {
                        item.Accounts.ParentId = item.Accounts.TypeId;
                    }
                    // The two income root rows are left unindented; all other ancestors get three
                    // spaces per level from ApplyEmptySpaces.
                    if (item.Accounts.Id != (int)MstTypeId.IndirectIncome && item.Accounts.Id != (int)MstTypeId.DirectIncome)
                    {
                        string emptySpace = ApplyEmptySpaces(item.Accounts, string.Empty);
                        item.Accounts.Name = emptySpace + item.Accounts.Name;
                        item.AccountName = item.Accounts.Name;
                    }
                    else
                    {
                        item.AccountName = item.Accounts.Name;
                    }

                    plList.Add(item);

                }

                // A top-level account row is reattached under its TypeId unless that TypeId is
                // 1000, and it gets GroupId 1.
                if (plData.Accounts.ParentId == 0)
                {
                    if (!plData.Accounts.TypeId.Equals(1000)) plData.Accounts.ParentId = plData.Accounts.TypeId;
                    plData.Accounts.GroupId = 1;
                }
                // Indentation is worked out after the reattachment above, so it follows the row's
                // final ParentId.
                string emptySpace1 = ApplyEmptySpaces(plData.Accounts, string.Empty);
                plData.Accounts.Name = emptySpace1 + plData.Accounts.Name;
                plData.AccountName = plData.Accounts.Name;
                plList.Add(plData);
                
            }
            return plList;
        }

        /// <summary>
        /// Returns the indentation prefix for an account: three spaces for each level found while
        /// walking up, prepended to the emptySpace passed in. A parent is found by TypeId when
        /// ParentId is 0, in AccountsTreeList when ParentId is from 4 to 9999, and otherwise by a
        /// lookup by Id. Example: an account under 50, where 50 is under 20 and 20 has ParentId 2.
        /// Parent 50 adds three spaces and 20 is found above it; because 20's ParentId is neither 0
        /// nor above 3, three more are added and the walk stops, giving six spaces.
        /// </summary>
        public string ApplyEmptySpaces(CommonMstData data, string emptySpace)
        {

            List<CommonMstData> parentItemList = new List<CommonMstData>();
            if (data.ParentId == 0)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.TypeId)).ToList();
            }
            else if (data.ParentId > 3 && data.ParentId < 10000)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals(data.ParentId)).ToList();
            }
            else
            {
                parentItemList.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.ParentId.ToString()));
                
            }
            // No parent found ends the walk with the prefix unchanged.
            if (parentItemList.Count > 0)
            {
                emptySpace = "   " + emptySpace;
                List<CommonMstData> nextParentItemList = new List<CommonMstData>();
                // The next step up is chosen first by the parent's own Id and only then by its
                // ParentId.
                if (parentItemList[0].Id == 0)
                {
                    nextParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                }
                else if (parentItemList[0].Id > 3 && parentItemList[0].Id < 10000)
                {
                    nextParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                }
                else
                {
                    if (parentItemList[0].ParentId == 0)
                    {
                        nextParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                    }
                    else if (parentItemList[0].ParentId > 3 && parentItemList[0].ParentId < 10000)
                    {
                        nextParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                    }
                    else
                    {
                        nextParentItemList.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(parentItemList[0].ParentId.ToString()));
                    }
                }
                if (nextParentItemList.Count > 0)
                {
                    // A grandparent that has a further parent or is top-level continues the walk
                    // from the parent, which adds its own three spaces; otherwise one last level
                    // is added and the walk stops.
                    if (nextParentItemList[0].ParentId > 3 || nextParentItemList[0].ParentId == 0)
                    {
                        emptySpace = ApplyEmptySpaces(parentItemList[0], emptySpace);
                    }
                    else
                    {
                        emptySpace = "   " + emptySpace;
                    }

                }
            }
            return emptySpace;
        }

        /// <summary>
        /// Returns the ancestor rows of an account that have not been emitted yet, root first, and
        /// records each one in newLiabilityParentsList so later calls skip it. The parent is found
        /// with the same rules as ApplyEmptySpaces, and the walk stops at an already recorded
        /// parent or at one with Id 0. Example: leaf L under P under Q, with Q's parent resolving
        /// to Id 0: the first call returns Q then P, and a second leaf under P returns an empty
        /// list.
        /// </summary>
        public List<ProfitAndLossReportData> GetParentData(ProfitAndLossReportData data
          , List<CommonMstData> newLiabilityParentsList)
        {

            List<ProfitAndLossReportData> newPlList = new List<ProfitAndLossReportData>();
            List<CommonMstData> cmdgList1 = new List<CommonMstData>();
            if (data.Accounts.ParentId == 0)
            {
                cmdgList1 = AccountsTreeList.Where(x => x.Id.Equals(data.Accounts.TypeId)).ToList();
            }
            else if (data.Accounts.ParentId < 10000 && data.Accounts.ParentId > 3)
            {
                cmdgList1 = AccountsTreeList.Where(x => x.Id.Equals(data.Accounts.ParentId)).ToList();
            }
            else
            {
                cmdgList1.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.Accounts.ParentId.ToString()));
            }

            // Used as the parent when no match is found, so the Id checks below decide whether the
            // walk continues.
            CommonMstData parentItem = new CommonMstData();
            if (cmdgList1.Count > 0)
            {
                parentItem = cmdgList1[0];
            }


            List<CommonMstData> newProfitAndLossParentsTree = new List<CommonMstData>();
            // A parent with Id 0 is checked against the recorded list by its TypeId instead;
            // recorded entries with Id 0 never count as seen.
            if (parentItem.Id == 0)
            {
                newProfitAndLossParentsTree = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                newProfitAndLossParentsTree = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.Id) && x.Id != 0).ToList();
            }

            // The parent is recorded before recursing, which keeps sibling accounts from emitting
            // it again.
            if (newProfitAndLossParentsTree.Count <= 0 && parentItem.Id != 0)
            {

                newLiabilityParentsList.Add(parentItem);
                ProfitAndLossReportData plData = new ProfitAndLossReportData();
                plData.Accounts = parentItem;
                plData.AccountName = plData.Accounts.Name;
                List<ProfitAndLossReportData> finallist = GetParentData(plData, newLiabilityParentsList);
                foreach (var item in finallist)
                {
                    newPlList.Add(item);
                }
                newPlList.Add(plData);
            }
            return newPlList;
        }

        /// <summary>
        /// Appends to newClassList the rows whose account Id equals parentId, each followed depth
        /// first by its descendants. Inactive rows are dropped together with everything beneath
        /// them.
        /// </summary>
        public void ListFiltering(int parentId)
        {
            List<ProfitAndLossReportData> dummyList34 = new List<ProfitAndLossReportData>();
            List<ProfitAndLossReportData> parentList34 = classList.Where(x => x.Accounts.Id.Equals(parentId)).ToList();
            foreach (ProfitAndLossReportData parentItem in parentList34)
            {
                if (parentItem.Accounts.Inactive == 0)
                {
                    dummyList34.Add(parentItem);
                    List<ProfitAndLossReportData> childList34 = classList.Where(x => x.Accounts.ParentId.Equals(parentItem.Accounts.Id)).ToList();
                    if (childList34 != null && childList34.Count > 0)
                    {
                        AddingChildItemsToParentItem(parentItem, childList34, dummyList34);
                    }
                }
            }
            newClassList.AddRange(dummyList34);
        }

        /// <summary>
        /// Appends the top-level rows, those with ParentId 0 and a TypeId above 0, together with
        /// their descendants. A top-level row with no children gets a synthetic child, indented
        /// three spaces and carrying the same amounts.
        /// </summary>
        public void ListFiltering()
        {
            List<ProfitAndLossReportData> dummyList = new List<ProfitAndLossReportData>();
            List<ProfitAndLossReportData> parents = classList.Where(x => x.Accounts.ParentId.Equals(0) && x.Accounts.TypeId > 0).ToList();
            foreach (ProfitAndLossReportData parentItem in parents)
            {
                if (parentItem.Accounts.Inactive == 0)
                {
                    dummyList.Add(parentItem);
                    List<ProfitAndLossReportData> childList = classList.Where(x => x.Accounts.ParentId.Equals(parentItem.Accounts.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        AddingChildItemsToParentItem(parentItem, childList, dummyList);
                    }
                    else
                    {
                        // The synthetic row is added only to newClassList, not to classList, so
                        // totals and the tree walks never see it.
                        ProfitAndLossReportData plData = new ProfitAndLossReportData();
                        plData.AccountName = "   " + parentItem.AccountName;
                        plData.Accounts.ParentId = parentItem.Accounts.Id;
                        plData.Debit = parentItem.Debit;
                        plData.DebitInCC = parentItem.DebitInCC;
                        plData.Credit = parentItem.Credit;
                        plData.CreditInCC = parentItem.CreditInCC;
                        dummyList.Add(plData);
                    }

                }
            }
            newClassList.AddRange(dummyList);
        }

        /// <summary>
        /// Adds each active child and then, recursively, its children, giving a pre-order listing.
        /// A child with no rows pointing at it by ParentId instead takes the top-level rows whose
        /// TypeId equals its Id, which links accounts left at ParentId 0 under their type.
        /// </summary>
        private void AddingChildItemsToParentItem(ProfitAndLossReportData parentItem,
           List<ProfitAndLossReportData> childList, List<ProfitAndLossReportData> dummyList)
        {
            foreach (ProfitAndLossReportData item in childList)
            {

                if (item.Accounts.Inactive == 0)
                {
                    dummyList.Add(item);
                    List<ProfitAndLossReportData> newChildList = classList.Where(x => x.Accounts.ParentId.Equals(item.Accounts.Id)).ToList();
                    if (newChildList != null && newChildList.Count == 0)
                    {
                        newChildList = classList.Where(x => x.Accounts.ParentId == 0 && x.Accounts.TypeId.Equals(item.Accounts.Id)).ToList();
                    }
                    if (newChildList != null && newChildList.Count > 0)
                    {
                        AddingChildItemsToParentItem(item, newChildList, dummyList);
                    }
                }

            }
        }
        #region IReport Members
        /// <summary>
        /// Passes the StockStatement menu item and this report's menu data to
        /// ch.GenerateStatementOfRequiredTransaction.
        /// </summary>
        private void btnTForm_Click(object sender, RoutedEventArgs e)
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.StockStatement, _fmData);
        }
        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the A4 vertical print designer with ProfitAndLossReportData samples, or with
        /// ProfitAndLossTFormReportData samples when tFormMode is set.
        /// </summary>
        public void PrintDesign()
        {
            if (tFormMode == false)
            {
                NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.A4VerticalMode.ToString());
                pdh.PrintDesignProcess(new ProfitAndLossReportData(), new ProfitAndLossReportData(), new ProfitAndLossReportData(),
                  PrintMode.A4VerticalMode.ToString());
            }
            else
            {
                NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.A4VerticalMode.ToString());
                pdh.PrintDesignProcess(new ProfitAndLossTFormReportData(), new ProfitAndLossTFormReportData(), new ProfitAndLossTFormReportData(),
                  PrintMode.A4VerticalMode.ToString());
            }
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Prints newClassList using the columns left visible by comparing the saved layout with
        /// the built-in one. With no rows it shows an error and returns false.
        /// </summary>
        bool PrintMechanism()
        {
            bool res = false;
            NewPrintHelper printHelper = new NewPrintHelper(_menuItemId);
            if (newClassList != null && newClassList.Count > 0)
            {
                List<ReportColumnsData> listWithVisibleColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                res = printHelper.PrintProcessForReports(_viewModel._reportData, newClassList, _viewModel._reportData, true, listWithVisibleColumns);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return res;
        }

        public bool AdvPrintReport()
        {
            return true;
        }

        /// <summary>
        /// Exports the grid with the report header and summary values through the shared helper,
        /// passing the built-in layout and any saved formula.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
              _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        /// <summary>
        /// Sends the exported grid by email through the shared helper, using the same inputs as
        /// ExportReport plus the numeric menu item Id.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId),
              dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout for this menu item and always reports success.
        /// </summary>
        public bool SaveConfigSettings()
        {

            Helpers.ConfigHelperForTrans cfd = new Helpers.ConfigHelperForTrans();
            cfd.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// Resets the control to a fresh view model. The branch choices are rebuilt from the user's
        /// branches, the combo text is cleared, spOptions is pointed at the new report data, and
        /// the grid and both row lists are emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProfitAndLossReportViewModel();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            spOptions.DataContext = _viewModel._reportData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
            newClassList.Clear();
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Starts the pivot view with the user's required columns merged into the built-in layout.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            XElement useroptedcolumnslist = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            ch.PivotProcess(_fmData, useroptedcolumnslist, dynamicReport.dgReport, _viewModel._reportData,
                GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Starts the chart view with the same merged columns, a ProfitAndLossReportData sample and
        /// any saved formula.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._reportData,
              GetColumnXElementList(), FormulaEle,new ProfitAndLossReportData());
        }


        #endregion

        /// <summary>
        /// Hides all ten branch captions, then fills and shows them in selection order, one per
        /// checked entry; entries past the tenth get no caption. When All is checked, it takes the
        /// first caption. GetReportColumns then matches the grid columns to the visible captions.
        /// </summary>
        private void GetBranches()
        {
            List<ReportSelectionCommonMstData> lst = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            int i = 0;
            Branch1.Visibility = Visibility.Collapsed;
            Branch2.Visibility = Visibility.Collapsed;
            Branch3.Visibility = Visibility.Collapsed;
            Branch4.Visibility = Visibility.Collapsed;
            Branch5.Visibility = Visibility.Collapsed;
            Branch6.Visibility = Visibility.Collapsed;
            Branch7.Visibility = Visibility.Collapsed;
            Branch8.Visibility = Visibility.Collapsed;
            Branch9.Visibility = Visibility.Collapsed;
            Branch10.Visibility = Visibility.Collapsed;
            foreach (ReportSelectionCommonMstData item in lst)
            {
                i = i + 1;
                if (i == 1)
                {
                    Branch1.Text = item.Name;
                    Branch1.Visibility = Visibility.Visible;
                }
                if (i == 2)
                {
                    Branch2.Text = item.Name;
                    Branch2.Visibility = Visibility.Visible;
                }
                if (i == 3)
                {
                    Branch3.Text = item.Name;
                    Branch3.Visibility = Visibility.Visible;
                }
                if (i == 4)
                {
                    Branch4.Text = item.Name;
                    Branch4.Visibility = Visibility.Visible;
                }
                if (i == 5)
                {
                    Branch5.Text = item.Name;
                    Branch5.Visibility = Visibility.Visible;
                }
                if (i == 6)
                {
                    Branch6.Text = item.Name;
                    Branch6.Visibility = Visibility.Visible;
                }
                if (i == 7)
                {
                    Branch7.Text = item.Name;
                    Branch7.Visibility = Visibility.Visible;
                }
                if (i == 8)
                {
                    Branch8.Text = item.Name;
                    Branch8.Visibility = Visibility.Visible;
                }
                if (i == 9)
                {
                    Branch9.Text = item.Name;
                    Branch9.Visibility = Visibility.Visible;
                }
                if (i == 10)
                {
                    Branch10.Text = item.Name;
                    Branch10.Visibility = Visibility.Visible;
                }
            }
            GetReportColumns();
        }

        /// <summary>
        /// Shows the BnDr and BnCr column pair for each visible BranchN caption and hides the pairs
        /// of hidden captions. Example: with three checked branches, the B1 to B3 pairs are shown
        /// and B4 to B10 are hidden. The foreach casts every column to DevExpGridTextColumn, so a
        /// column of another type would throw InvalidCastException.
        /// </summary>
        private void GetReportColumns()
        {
            if (Branch1.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if(col.FieldName == "B1Dr" || col.FieldName == "B1Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B1Dr" || col.FieldName == "B1Cr")
                    col.Visible = false;
                }
            }
            if (Branch2.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B2Dr" || col.FieldName == "B2Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B2Dr" || col.FieldName == "B2Cr")
                    col.Visible = false;
                }
            }
            if (Branch3.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B3Dr" || col.FieldName == "B3Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B3Dr" || col.FieldName == "B3Cr")
                    col.Visible = false;
                }
            }
            if (Branch4.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B4Dr" || col.FieldName == "B4Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B4Dr" || col.FieldName == "B4Cr")
                    col.Visible = false;
                }
            }
            if (Branch5.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B5Dr" || col.FieldName == "B5Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B5Dr" || col.FieldName == "B5Cr")
                    col.Visible = false;
                }
            }
            if (Branch6.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B6Dr" || col.FieldName == "B6Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B6Dr" || col.FieldName == "B6Cr")
                    col.Visible = false;
                }
            }
            if (Branch7.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B7Dr" || col.FieldName == "B7Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B7Dr" || col.FieldName == "B7Cr")
                    col.Visible = false;
                }
            }
            if (Branch8.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B8Dr" || col.FieldName == "B8Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B8Dr" || col.FieldName == "B8Cr")
                    col.Visible = false;
                }
            }
            if (Branch9.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B9Dr" || col.FieldName == "B9Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B9Dr" || col.FieldName == "B9Cr")
                    col.Visible = false;
                }
            }
            if (Branch10.Visibility == Visibility.Visible)
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B10Dr" || col.FieldName == "B10Cr")
                    col.Visible = true;
                }
            }
            else
            {
                foreach (GarlaRex.ControlFactory.DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                {
                    if (col.FieldName == "B10Dr" || col.FieldName == "B10Cr")
                    col.Visible = false;
                }
            }
        }
    }
}
