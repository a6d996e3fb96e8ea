/*
 * Shows a trial balance in a DevExpress grid. For an as-at date and a set of branches it calls a
 * stored procedure, turns the returned XML rows into account rows, adds the ancestor group rows
 * each account needs, rolls child totals up into those groups and lays the rows out in tree order
 * with indented names. The constructor must run first: it loads the account tree list that
 * GetReportDataList, GetParentData and ApplyEmptySpaces consult, applies saved or default column
 * settings and binds the branch list whose first entry is "All". A view request runs
 * GetAsAtDateValues, which calls GetReportDataList, GroupsTotalCalculation and LoadingTree in that
 * order; LoadingTree fills finalList, the summary totals and the two dictionaries that
 * dgReport_CustomSummary writes into the grid footer. The IReport members print, export, email and
 * save the layout from that same state, and ClearingReportValues resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using System.Globalization;
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using DevExpress.Data;
using System.Reflection;
using GarlaRex;
using TalleTor.LandevelEnums;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for FI_TrialBalanceReportUC.xaml
    /// </summary>
    public partial class FI_TrialBalanceReportUC : UserControl, IReport
    {
        DataConnHelper dch;
        int _menuItemId;
        /// <summary>
        /// Saved StandardColumns element, or null when none is saved; PrintMechanism combines it
        /// with the default layout to choose the visible columns.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Flat rows built by GetReportDataList: each account from the result, plus any ancestor
        /// group rows it needed, in the order they were first met. Totals on the group rows are
        /// filled in later by GroupsTotalCalculation.
        /// </summary>
        List<TrailBalanceTreeViewSampleData> accountList;
        /// <summary>
        /// Rows in display order, built by LoadingTree from accountList; the grid, printing and
        /// UpdateSummaryData read it.
        /// </summary>
        List<TrailBalanceTreeViewSampleData> finalList;
        /// <summary>
        /// Saved FormulaColumn element, passed on to export and email; stays null when none is
        /// saved.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values, and the conditions below, are read from the saved
        /// configuration by ApplyingConfiguration.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        LandevelMenuItemData _fmData;
        MSGHelper msh;
        ConfigurationHelper ch;
        TrialBalanceReportViewModel _viewModel;
        /// <summary>
        /// Master entries loaded once in the constructor; parent and type ids of accounts are
        /// resolved against this list before falling back to a database lookup.
        /// </summary>
        public List<CommonMstData> AccountsTreeList;
        ResourceDictionary MyStyle;
        /// <summary>
        /// Footer totals keyed by field name. LoadingTree fills it for Dr and Cr, and
        /// dgReport_CustomSummary writes the values into the grid; dicListInCC does the same for
        /// DebitInCC and CreditInCC.
        /// </summary>
        Dictionary<string, string> dicList;
        Dictionary<string, string> dicListInCC;
        /// <summary>
        /// Summary field names returned when the summary settings are applied to the grid;
        /// LoadingTree fills the footer dictionaries only for these names.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Number format for amounts, built from the user's decimal places; as a field initializer
        /// it is ready before the constructor body runs.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
        /// <summary>
        /// Set to false by a scroll; the next mouse move or mouse leave rebinds finalList once and
        /// sets it back to true.
        /// </summary>
        bool isSummary = false;

        public FI_TrialBalanceReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            // The row style set on the grid's table view below is taken from this resource
            // dictionary.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", System.UriKind.RelativeOrAbsolute);
            (((GridControl)dynamicReport.dgReport).View as DevExpTableView).RowStyle = (Style)MyStyle[(object)"DataGridRowBoldStyle"];
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            _viewModel = new TrialBalanceReportViewModel();
            finalList = new List<TrailBalanceTreeViewSampleData>();
            accountList = new List<TrailBalanceTreeViewSampleData>();
            msh = new MSGHelper();
            dicList = new Dictionary<string, string>();
            dicListInCC = new Dictionary<string, string>();
            // Must be loaded before any report data is parsed, because GetReportDataList,
            // GetParentData and ApplyEmptySpaces look ids up in this list.
            AccountsTreeList = AccountstreeList();
            // Adds the grid columns and reads the formula, group-by and conditions settings before
            // the summary fields are set below.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // The first entry is "All" with id 0; GetAsAtDateValues checks index 0 to choose the
            // query that is not branchwise.
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            XElement configGridEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Summary fields come from the saved configuration when it has elements, and from the
            // default column layout otherwise; the returned names decide which footer totals
            // LoadingTree fills.
            if (configGridEle != null && configGridEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configGridEle, dynamicReport.dgReport);
            }
            else
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            // The custom summary reads the dictionaries that LoadingTree fills, so the footer
            // totals follow the computed summary values.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            ((DevExpTableView)dynamicReport.tableView1).ShowAutoFilterRow = false;
            dynamicReport.Tag = _fmData;

            this.Loaded += new RoutedEventHandler(TrialBalanceReportUC_Loaded);
        }

        /// <summary>
        /// Only the configuration helper is created here; every other field stays null, so the
        /// report methods rely on the constructor that takes menu data.
        /// </summary>
        public FI_TrialBalanceReportUC()
        {
            ch = new ConfigurationHelper();
        }
        /// <summary>
        /// For each summary item, any entry in dicList, and then in dicListInCC, whose key equals
        /// the item's field name and whose value is not empty replaces the total. Items with no
        /// matching entry keep the grid's own total.
        /// </summary>
        private void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            DevExpress.Xpf.Grid.GridSummaryItem gsi = e.Item as DevExpress.Xpf.Grid.GridSummaryItem;
            if (gsi != null)
            {
                if (dicList != null)
                {
                    foreach (KeyValuePair<string, string> kvp in dicList)
                    {
                        if (gsi.FieldName.Equals(kvp.Key))
                        {
                            if (!string.IsNullOrEmpty(kvp.Value))
                            {
                                e.TotalValue = kvp.Value;
                            }
                        }
                    }
                }
                if (dicListInCC != null)
                {
                    foreach (KeyValuePair<string, string> kvp in dicListInCC)
                    {
                        if (gsi.FieldName.Equals(kvp.Key))
                        {
                            if (!string.IsNullOrEmpty(kvp.Value))
                            {
                                e.TotalValue = kvp.Value;
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Rebinds the grid to finalList once after each scroll. Setting ItemsSource to null first
        /// makes the grid drop its binding even when finalList is the same instance, and SetColors
        /// marks the group rows bold again.
        /// </summary>
        private void dgReport_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!isSummary)
            {
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = finalList;
                if (finalList.Count() > 0)
                    SetColors(finalList);

                isSummary = true;
            }

        }

        /// <summary>
        /// Does the same rebinding as dgReport_MouseLeave, triggered by pointer movement.
        /// </summary>
        private void dgReport_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isSummary)
            {
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = finalList;
                if (finalList.Count() > 0)
                    SetColors(finalList);
                isSummary = true;
            }
        }

        private void svDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {

            // Reset so that the next mouse move or mouse leave rebinds the grid.
            isSummary = false;
        }

        private void TrialBalanceReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            // "All" with id 0 always comes first, ahead of the user's branches.
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData newData = new ReportSelectionCommonMstData(data.Id, data.Name);
                list.Add(newData);
            }
            return list;
        }

        /// <summary>
        /// Walks the saved configuration's child elements and handles StandardColumns,
        /// FormulaColumn, GroupByData and Conditions by name; any other element is ignored. With no
        /// saved configuration, or a StandardColumns element with no columns, the default layout
        /// from GetColumnXElementList is used. If the configuration has elements but no
        /// StandardColumns, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement ele in configEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsEle;
                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, standardColumnsEle.Elements().ToList()));
                        }
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnEle = configEle.Element("FormulaColumn");
                        if (formulaColumnEle != null && formulaColumnEle.HasElements)
                        {
                            FormulaEle = formulaColumnEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; others are
                        // skipped.
                        foreach (XElement groubby in ele.Elements())
                        {
                            if (groubby.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groubby);
                            }
                            else if (groubby.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groubby);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Default layout: Account, Debit and Credit are shown and the two In-CC columns are
        /// hidden. It serves as the fallback layout and as the reference layout for export, email
        /// and saving.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string configForm = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='AccountName' ColumnName='Account' Caption='' DataType='Text' Width='300' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='Dr' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='2' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='3' Binding='Cr' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='4' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(configForm);
        }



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
            // Opens the print designer for this menu item, with empty sample objects for the
            // header, body and summary.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.TABULARREPORTS.ToString());
            npdh.PrintDesignProcess(new TrialBalanceReportData(), new TrailBalanceTreeViewSampleData(), new TrialBalanceReportData(), PrintMode.TABULARREPORTS.ToString());
        }


        public bool PrintReport()
        {
            return PrintMechanism();
        }

        public bool AdvPrintReport()
        {
            return true;
        }

        /// <summary>
        /// Prints only when finalList has rows; otherwise it warns and returns false. The visible
        /// columns come from the saved StandardColumns combined with the default layout.
        /// </summary>
        private bool PrintMechanism()
        {
            bool IsPrintSuccess = false;
            NewPrintHelper pph = new NewPrintHelper(_menuItemId);
            if (finalList != null && finalList.Count > 0)
            {
                List<ReportColumnsData> visiblecolumnList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The projection changes the row objects themselves, so materialising it trims the
                // indentation from AccountName on the rows in finalList, which are the rows that
                // get printed.
                List<TrailBalanceTreeViewSampleData> newFinalList = finalList.Select(x =>
                                                                 {
                                                                     x.AccountName = GetAcccoutName(x.AccountName); return x;
                                                                 }).ToList();
               
                IsPrintSuccess = pph.PrintProcessForReports(_viewModel._summaryData, finalList, _viewModel._summaryData, true, visiblecolumnList);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return IsPrintSuccess;
        }


        public string ExportReport()
        {
            // Exports the grid with the header options and summary, passing _reportDataSource, the
            // default column layout and any saved formula column.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Takes the same inputs as ExportReport and sends the file by email for this menu item
            // id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId), dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout for this menu item against the default layout; it
            // always reports success.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearingReportValues();
            dpAsAt.SelectedDate = System.DateTime.Now;
        }

        /// <summary>
        /// Reloads the branch list, which clears every selection including "All". It also empties
        /// the grid and both row lists, sets SF back to 0 and recomputes the summary. With
        /// finalList empty, UpdateSummaryData sets every total to 0 and both balance strings to
        /// zero followed by " Cr".
        /// </summary>
        private void ClearingReportValues()
        {
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            dpAsAt.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._summaryData.SF = 0;
            finalList = new List<TrailBalanceTreeViewSampleData>();
            accountList = new List<TrailBalanceTreeViewSampleData>();
            UpdateSummaryData();
            // Emptying both dictionaries before UpdateTotalSummary stops dgReport_CustomSummary
            // from replacing any footer total.
            dicList.Clear();
            dicListInCC.Clear();
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// When SF is 1, the totals are the sums of every row in finalList. Otherwise they are
        /// taken from the first row of each of the four top groups, plus the first row whose
        /// ParentId is 0. Those group rows already hold their children's rolled-up sums from
        /// GroupsTotalCalculation, so the children are not added separately.
        /// </summary>
        public void UpdateSummaryData()
        {
            decimal dr = 0;
            decimal cr = 0;
            decimal creditInCC = 0;
            decimal debitInCC = 0;
            decimal OpeningBal = 0;
            decimal CloseingBal = 0;
            if (finalList.Count > 0)
            {
                if (_viewModel._summaryData.SF == 1)
                {
                    OpeningBal = finalList.Sum(x => x.OpeningBal);
                    dr = finalList.Sum(x => x.Dr);
                    cr = finalList.Sum(x => x.Cr);
                    debitInCC = finalList.Sum(x => x.DebitInCC);
                    creditInCC = finalList.Sum(x => x.CreditInCC);
                    CloseingBal = finalList.Sum(x => x.CloseingBal);
                }
                else
                {
                    List<TrailBalanceTreeViewSampleData> itemList = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.CURRENT_ASSETS))).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        OpeningBal += itemList[0].OpeningBal;
                        dr += itemList[0].Dr;
                        cr += itemList[0].Cr;
                        debitInCC += itemList[0].DebitInCC;
                        creditInCC += itemList[0].CreditInCC;
                        CloseingBal += itemList[0].CloseingBal;
                    }
                    itemList = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.CURRENT_LIABILITIES))).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        OpeningBal += itemList[0].OpeningBal;
                        dr += itemList[0].Dr;
                        cr += itemList[0].Cr;
                        debitInCC += itemList[0].DebitInCC;
                        creditInCC += itemList[0].CreditInCC;
                        CloseingBal += itemList[0].CloseingBal;
                    }
                    itemList = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.BRANCH_CURRENT_ASSETS))).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        OpeningBal += itemList[0].OpeningBal;
                        dr += itemList[0].Dr;
                        cr += itemList[0].Cr;
                        debitInCC += itemList[0].DebitInCC;
                        creditInCC += itemList[0].CreditInCC;
                        CloseingBal += itemList[0].CloseingBal;
                    }
                    itemList = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.NON_CURRENT_LIABILITIES))).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        OpeningBal += itemList[0].OpeningBal;
                        dr += itemList[0].Dr;
                        cr += itemList[0].Cr;
                        debitInCC += itemList[0].DebitInCC;
                        creditInCC += itemList[0].CreditInCC;
                        CloseingBal += itemList[0].CloseingBal;
                    }
                    // Rows with ParentId 0 at this point are the roots that GetReportDataList left
                    // at zero; only the first of them is counted.
                    itemList = finalList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        OpeningBal += itemList[0].OpeningBal;
                        dr += itemList[0].Dr;
                        cr += itemList[0].Cr;
                        debitInCC += itemList[0].DebitInCC;
                        creditInCC += itemList[0].CreditInCC;
                        CloseingBal += itemList[0].CloseingBal;
                    }

                }
            }
            // A positive balance is shown with " Dr", and zero or a negative balance with its
            // absolute value and " Cr". For example, -250 becomes 250 in the preferred format
            // followed by " Cr".
            if (OpeningBal > 0)
                _viewModel._summaryData.OpeningBalStr = OpeningBal.ToString(preferedAmountFormat) + " Dr";
            else
                _viewModel._summaryData.OpeningBalStr = Math.Abs(OpeningBal).ToString(preferedAmountFormat) + " Cr";
            _viewModel._summaryData.Dr = dr;
            _viewModel._summaryData.Cr = cr;
            _viewModel._summaryData.DebitInCC = debitInCC;
            _viewModel._summaryData.CreditInCC = creditInCC;
            if (CloseingBal > 0)
                _viewModel._summaryData.CloseingBalStr = CloseingBal.ToString(preferedAmountFormat) + " Dr";
            else
                _viewModel._summaryData.CloseingBalStr = Math.Abs(CloseingBal).ToString(preferedAmountFormat) + " Cr";
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetAsAtDateValues();
        }

        /// <summary>
        /// Runs the trial balance for the chosen date and branches, then rebuilds the grouped rows,
        /// totals and bold styling. Any exception is caught here and reported with a message.
        /// </summary>
        public void GetAsAtDateValues()
        {
            try
            {
                // Without a date no query is made, and whatever accountList already holds is
                // processed below.
                if (dpAsAt.SelectedDate.HasValue)
                {
                    string xmlStrData = string.Empty;
                    List<ReportSelectionCommonMstData> list = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                    if (list != null && list.Count > 0)
                    {
                        XElement xeleMain = new XElement("ReportData");
                        // The date goes to the procedure as yyyy-MM-dd in the AsAt attribute of
                        // ReportData/Options.
                        XElement optionXele = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                        xeleMain.Add(optionXele);
                        // When "All" is ticked, the query runs without branch ids, whatever else
                        // is ticked. Otherwise each selected branch adds a MstData child with its
                        // BranchId, and the branchwise transaction type is used.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                            xmlStrData = dch.GetResultFromDataBase(SPName.FSP_FillTBandPLandBS.ToString(), xeleMain, TransType.FILL_TRIAL_BALANCE.ToString());
                        else
                        {
                            foreach (ReportSelectionCommonMstData md in list)
                            {
                                XElement mstEle = new XElement("MstData", new XAttribute("BranchId", md.Id));
                                optionXele.Add(mstEle);
                            }
                            xmlStrData = dch.GetResultFromDataBase(SPName.FSP_FillTBandPLandBS.ToString(), xeleMain, TransType.FILL_TRIAL_BALANCE_BRANCHWISE.ToString());
                        }
                        // Emptied before parsing, so an empty result leads to ClearingReportValues
                        // below instead of showing old rows.
                        accountList.Clear();
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Branch.");
                        // After this, accountList is empty, so the block below clears the report
                        // again.
                        ClearingReportValues();
                    }
                    if (!string.IsNullOrEmpty(xmlStrData))
                    {
                        // Each child of the result's root element becomes one account row.
                        XElement xele = XElement.Parse(xmlStrData);
                        accountList = GetReportDataList(xele);
                    }

                }
                // GroupsTotalCalculation must run before LoadingTree, because LoadingTree and
                // UpdateSummaryData read the group rows' rolled-up totals. SetColors runs last so
                // that it marks the rows of the rebuilt finalList.
                if (accountList != null && accountList.Count() > 0)
                {

                    GroupsTotalCalculation();
                    LoadingTree();
                    dynamicReport.dgReport.UpdateTotalSummary();
                    SetColors(finalList);
                }
                else
                {
                    ClearingReportValues();
                }
            }
            catch
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Unable to load the report data.");
            }

        }

        /// <summary>
        /// For each of the four top group rows present in accountList, rolls its whole subtree up.
        /// GroupChildTotalCalculation first fills every deeper group from its own children, then
        /// the top group takes the sums of its direct children. For example, children with Dr 300
        /// and 200, Cr 100 and opening 0 give the group Dr 500, Cr 100 and a closing balance of 0 +
        /// 500 - 100 = 400, shown with " Dr".
        /// </summary>
        public void GroupsTotalCalculation()
        {
            List<TrailBalanceTreeViewSampleData> assetsAndLiablitilesList = accountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.CURRENT_ASSETS)) || x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.CURRENT_LIABILITIES)) || x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.BRANCH_CURRENT_ASSETS)) || x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.NON_CURRENT_LIABILITIES))).ToList();
            if (assetsAndLiablitilesList != null && assetsAndLiablitilesList.Count > 0)
            {
                foreach (TrailBalanceTreeViewSampleData parent in assetsAndLiablitilesList)
                {
                    List<TrailBalanceTreeViewSampleData> childList = accountList.Where(x => x.BaseData.ParentId.Equals(parent.BaseData.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        GroupChildTotalCalculation(childList);
                        parent.OpeningBal = childList.Sum(x => x.OpeningBal);
                        if (parent.OpeningBal > 0)
                            parent.OpeningBalStr = parent.OpeningBal.ToString(preferedAmountFormat) + " Dr";
                        else
                            parent.OpeningBalStr = Math.Abs(parent.OpeningBal).ToString(preferedAmountFormat) + " Cr";
                        decimal credit = childList.Sum(x => x.Cr);
                        decimal debit = childList.Sum(x => x.Dr);
                        // The text columns are set only for non-zero sums; a zero sum leaves
                        // Credit or Debit as it was.
                        if (credit != 0)
                        {
                            parent.Credit = credit.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (debit != 0)
                        {
                            parent.Debit = debit.ToString(preferedAmountFormat) + " Dr";
                        }
                        parent.Cr = credit;
                        parent.Dr = debit;
                        parent.CreditInCC = childList.Sum(x => x.CreditInCC);
                        parent.DebitInCC = childList.Sum(x => x.DebitInCC);
                        if (parent.CreditInCC != 0)
                        {
                            parent.CreditInCCStr = parent.CreditInCC.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (parent.DebitInCC != 0)
                        {
                            parent.DebitInCCStr = parent.DebitInCC.ToString(preferedAmountFormat) + " Dr";
                        }
                        // Unlike account rows, a group keeps Dr and Cr as separate sums and does
                        // not net them against each other.
                        parent.CloseingBal = parent.OpeningBal + parent.Dr - parent.Cr;
                        if (parent.CloseingBal > 0)
                            parent.CloseingBalStr = parent.CloseingBal.ToString(preferedAmountFormat) + " Dr";
                        else
                            parent.CloseingBalStr = Math.Abs(parent.CloseingBal).ToString(preferedAmountFormat) + " Cr";

                    }
                }
            }
        }

        /// <summary>
        /// Post-order recursion: each child that has children of its own is first filled from its
        /// grandchildren, then takes the sums of its direct children, so a group's figures include
        /// every level below it. Children without children keep the values parsed from the
        /// database.
        /// </summary>
        private void GroupChildTotalCalculation(List<TrailBalanceTreeViewSampleData> childList)
        {
            foreach (TrailBalanceTreeViewSampleData child in childList)
            {
                List<TrailBalanceTreeViewSampleData> itemList = accountList.Where(x => x.BaseData.ParentId.Equals(child.BaseData.Id)).ToList();
                if (itemList != null && itemList.Count > 0)
                {
                    GroupChildTotalCalculation(itemList);
                    decimal credit = itemList.Sum(x => x.Cr);
                    decimal debit = itemList.Sum(x => x.Dr);
                    child.OpeningBal = itemList.Sum(x => x.OpeningBal);
                    if (child.OpeningBal > 0)
                        child.OpeningBalStr = child.OpeningBal.ToString(preferedAmountFormat) + " Dr";
                    else
                        child.OpeningBalStr = Math.Abs(child.OpeningBal).ToString(preferedAmountFormat) + " Cr";
                    if (credit != 0)
                    {
                        child.Credit = credit.ToString(preferedAmountFormat) + " Cr";
                    }
                    if (debit != 0)
                    {
                        child.Debit = debit.ToString(preferedAmountFormat) + " Dr";
                    }
                    child.Cr = credit;
                    child.Dr = debit;
                    child.CreditInCC = itemList.Sum(x => x.CreditInCC);
                    child.DebitInCC = itemList.Sum(x => x.DebitInCC);
                    if (child.CreditInCC != 0)
                    {
                        child.CreditInCCStr = child.CreditInCC.ToString(preferedAmountFormat) + " Cr";
                    }
                    if (child.DebitInCC != 0)
                    {
                        child.DebitInCCStr = child.DebitInCC.ToString(preferedAmountFormat) + " Dr";
                    }
                    child.CloseingBal = child.OpeningBal + child.Dr - child.Cr;
                    if (child.CloseingBal > 0)
                        child.CloseingBalStr = child.CloseingBal.ToString(preferedAmountFormat) + " Dr";
                    else
                        child.CloseingBalStr = Math.Abs(child.CloseingBal).ToString(preferedAmountFormat) + " Cr";
                }

            }
        }

        /// <summary>
        /// Turns each child element of the result into an account row, preceded by any ancestor
        /// group rows not yet added during this call; newLiabilityParentsList records those
        /// ancestors so that each appears once. A missing attribute leaves the row's default value.
        /// Amounts are parsed with the invariant culture, so a decimal point is read the same way
        /// on every locale.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetReportDataList(XElement dataXEle)
        {
            List<TrailBalanceTreeViewSampleData> Ret_Val = new List<TrailBalanceTreeViewSampleData>();
            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                TrailBalanceTreeViewSampleData tbdata = new TrailBalanceTreeViewSampleData();
                if (xele.Attribute("Account") != null)
                    tbdata.AccountName = xele.Attribute("Account").Value;
                if (xele.Attribute("AccountId") != null)
                    tbdata.BaseData = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                if (xele.Attribute("OB") != null)
                    tbdata.OpeningBal = Convert.ToDecimal(xele.Attribute("OB").Value, CultureInfo.InvariantCulture);
                if (xele.Attribute("OBInCC") != null)
                    tbdata.OpeningBalInCC = Convert.ToDecimal(xele.Attribute("OBInCC").Value, CultureInfo.InvariantCulture);
                // A zero opening balance leaves OpeningBalStr unset. Non-zero values use the
                // default decimal text here instead of preferedAmountFormat.
                if (tbdata.OpeningBal > 0)
                {
                    tbdata.OpeningBalStr = tbdata.OpeningBal.ToString() + " Dr";

                }
                else if (tbdata.OpeningBal < 0)
                {
                    tbdata.OpeningBalStr = Math.Abs(tbdata.OpeningBal).ToString() + " Cr";
                }
                if (xele.Attribute("Debit") != null)
                    tbdata.Dr = Convert.ToDecimal(xele.Attribute("Debit").Value, CultureInfo.InvariantCulture);
                if (xele.Attribute("DebitInCC") != null)
                    tbdata.DebitInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value, CultureInfo.InvariantCulture);
                if (xele.Attribute("Credit") != null)
                    tbdata.Cr = Convert.ToDecimal(xele.Attribute("Credit").Value, CultureInfo.InvariantCulture);
                if (xele.Attribute("CreditInCC") != null)
                    tbdata.CreditInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value, CultureInfo.InvariantCulture);
                // Debit and credit are netted to one side: Debit 500 and Credit 200 give Dr 300
                // and Cr 0, and equal values give 0 on both sides.
                if (tbdata.Dr > tbdata.Cr)
                {
                    tbdata.Dr = tbdata.Dr - tbdata.Cr;
                    tbdata.Cr = 0;
                }
                else if (tbdata.Dr < tbdata.Cr)
                {
                    tbdata.Cr = tbdata.Cr - tbdata.Dr;
                    tbdata.Dr = 0;
                }
                else
                {
                    tbdata.Dr = 0;
                    tbdata.Cr = 0;
                }
                // The In-CC amounts are netted the same way.
                if (tbdata.DebitInCC > tbdata.CreditInCC)
                {
                    tbdata.DebitInCC = tbdata.DebitInCC - tbdata.CreditInCC;
                    tbdata.CreditInCC = 0;
                }
                else if (tbdata.DebitInCC < tbdata.CreditInCC)
                {
                    tbdata.CreditInCC = tbdata.CreditInCC - tbdata.DebitInCC;
                    tbdata.DebitInCC = 0;
                }
                else
                {
                    tbdata.DebitInCC = 0;
                    tbdata.CreditInCC = 0;
                }
                // Closing balance = opening + Dr - Cr after netting; an opening of 100 with Dr 300
                // gives 400, shown with " Dr".
                decimal closeingBal = tbdata.OpeningBal + tbdata.Dr - tbdata.Cr;
                tbdata.CloseingBal = closeingBal;
                if (closeingBal > 0)
                {
                    tbdata.CloseingBalStr = closeingBal.ToString(preferedAmountFormat) + " Dr";
                }
                else
                {
                    tbdata.CloseingBalStr = Math.Abs(closeingBal).ToString(preferedAmountFormat) + " Cr";
                }

                // Ancestors come back root first, so they are added to Ret_Val ahead of this
                // account.
                List<TrailBalanceTreeViewSampleData> ListOfBalance = GetParentData(tbdata, newLiabilityParentsList);
                foreach (TrailBalanceTreeViewSampleData b in ListOfBalance)
                {
                    // Ancestor rows get GroupId 1, which SetColors uses for bold text and SF 1
                    // mode uses to drop them. A zero ParentId is replaced by TypeId so that the
                    // tree builders find the row under its type. When an ancestor was taken from
                    // AccountsTreeList, these changes are made on that same shared entry.
                    b.TreeId = b.BaseData.Id;
                    b.BaseData.GroupId = 1;
                    if (b.BaseData.ParentId == 0)
                    {
                        b.BaseData.ParentId = b.BaseData.TypeId;
                    }
                    // The four top groups are not indented; every other ancestor gets its spaces
                    // from ApplyEmptySpaces.
                    if (b.BaseData.Id != Convert.ToInt32(MstTypeId.CURRENT_ASSETS) && b.BaseData.Id != Convert.ToInt32(MstTypeId.CURRENT_LIABILITIES)
                        && b.BaseData.Id != Convert.ToInt32(MstTypeId.BRANCH_CURRENT_ASSETS)
                        && b.BaseData.Id != Convert.ToInt32(MstTypeId.NON_CURRENT_LIABILITIES))
                    {
                        string emptySpace1 = ApplyEmptySpaces(b.BaseData, string.Empty);
                        b.AccountName = emptySpace1 + b.AccountName;
                    }
                    Ret_Val.Add(b);
                }
                // A top-level account gets its TypeId as ParentId unless its TypeId is 1000, and
                // is marked GroupId 1 in both cases. ListFiltering() later picks up the rows whose
                // ParentId stays 0.
                if (tbdata.BaseData.ParentId == 0)
                {
                    if(tbdata.BaseData.TypeId!=1000)
                    tbdata.BaseData.ParentId = tbdata.BaseData.TypeId;
                    tbdata.BaseData.GroupId = 1;
                }
                string emptySpace = ApplyEmptySpaces(tbdata.BaseData, string.Empty);
                tbdata.AccountName = emptySpace + tbdata.AccountName;
                Ret_Val.Add(tbdata);
            }
            return Ret_Val;
        }

        /// <summary>
        /// Builds the indentation for an entry by walking up its parents. A parent id of 0 is
        /// looked up by TypeId, one from 4 to 9999 is looked up in AccountsTreeList, and any other
        /// value is looked up in the database. Three spaces are prepended when a parent is found.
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
            if (parentItemList.Count > 0)
            {
                emptySpace = "   " + emptySpace;
                List<CommonMstData> ParentItemList = new List<CommonMstData>();
                // The grandparent lookup is keyed first on the parent's own Id: Id 0 looks up its
                // TypeId, and Id 4 to 9999 looks up its ParentId in AccountsTreeList. Any other Id
                // falls back to the parent's ParentId, resolved with the same three rules.
                if (parentItemList[0].Id == 0)
                {
                    ParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                }
                else if (parentItemList[0].Id > 3 && parentItemList[0].Id < 10000)
                {
                    ParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                }
                else
                {
                    if (parentItemList[0].ParentId == 0)
                    {
                        ParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].TypeId)).ToList();
                    }
                    else if (parentItemList[0].ParentId > 3 && parentItemList[0].ParentId < 10000)
                    {
                        ParentItemList = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                    }
                    else
                    {
                        ParentItemList.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(parentItemList[0].ParentId.ToString()));
                    }
                }
                // If the grandparent's ParentId is 0 or above 3, the walk continues from the
                // parent. Otherwise three more spaces end it; for example, a found grandparent
                // with ParentId 2 gives six spaces in total.
                if (ParentItemList.Count > 0)
                {
                    if (ParentItemList[0].ParentId > 3 || ParentItemList[0].ParentId == 0)
                        emptySpace = ApplyEmptySpaces(parentItemList[0], emptySpace);
                    else
                        emptySpace = "   " + emptySpace;
                }

            }
            return emptySpace;
        }

        /// <summary>
        /// Finds the parent of data with the same three lookup rules as ApplyEmptySpaces. If the
        /// parent is not yet in newLiabilityParentsList and its Id is non-zero, it is recorded, its
        /// own ancestors are fetched recursively, and they are returned followed by the parent, so
        /// the list runs root first. A parent that is already recorded, or whose Id is 0, ends the
        /// walk with nothing added.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetParentData(TrailBalanceTreeViewSampleData data, List<CommonMstData> newLiabilityParentsList)
        {
            List<TrailBalanceTreeViewSampleData> retdataList = new List<TrailBalanceTreeViewSampleData>();
            List<CommonMstData> temp = new List<CommonMstData>();
            if (data.BaseData.ParentId == 0)
            {
                temp = AccountsTreeList.Where(x => x.Id.Equals(data.BaseData.TypeId)).ToList();
            }
            else if (data.BaseData.ParentId < 10000 && data.BaseData.ParentId > 3)
            {
                temp = AccountsTreeList.Where(x => x.Id.Equals(data.BaseData.ParentId)).ToList();
            }
            else
            {
                temp.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.BaseData.ParentId.ToString()));
            }
            CommonMstData parentItem = new CommonMstData();
            if (temp.Count > 0)
            {
                parentItem = temp[0];
            }
            List<CommonMstData> parentItemDataList = new List<CommonMstData>();
            // An Id of 0 is checked against the recorded entries by TypeId, but such a parent is
            // never added because of the Id check below.
            if (parentItem.Id == 0)
            {
                parentItemDataList = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                parentItemDataList = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.Id) && x.Id != 0).ToList();
            }
            if (parentItemDataList.Count <= 0 && parentItem.Id != 0)
            {
                newLiabilityParentsList.Add(parentItem);
                TrailBalanceTreeViewSampleData pareent = new TrailBalanceTreeViewSampleData();
                pareent.BaseData = parentItem;
                pareent.AccountName = pareent.BaseData.Name;
                List<TrailBalanceTreeViewSampleData> childItems = GetParentData(pareent, newLiabilityParentsList);
                foreach (TrailBalanceTreeViewSampleData data11 in childItems)
                {
                    retdataList.Add(data11);
                }
                retdataList.Add(pareent);

            }
            return retdataList;
        }

        /// <summary>
        /// Marks every row with GroupId 1 as bold; these are the ancestor groups and top-level
        /// accounts set in GetReportDataList. It never clears IsBold on other rows.
        /// </summary>
        public void SetColors(List<TrailBalanceTreeViewSampleData> newList)
        {
            if (newList != null && newList.Count > 0)
            {
                List<TrailBalanceTreeViewSampleData> bodyList = newList.Where(x => x.BaseData.GroupId.Equals(1)).ToList();
                if (bodyList != null && bodyList.Count > 0)
                {
                    foreach (TrailBalanceTreeViewSampleData data in bodyList)
                    {
                        data.IsBold = true;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree: each child is checked, then its own descendants,
        /// before moving to the next sibling. Returns the first match of type T, or null when there
        /// is none.
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent)
            where T : System.Windows.Media.Visual
        {
            T child = default(T);

            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
        /// <summary>
        /// Builds finalList in this order: the subtree of each of the four top groups, then every
        /// remaining root row, each root followed by its descendants depth first.
        /// </summary>
        private void LoadingTree()
        {
            if (accountList != null && accountList.Count > 0)
            {
                // Cleared first because every ListFiltering call appends to finalList.
                finalList.Clear();
                ListFiltering(Convert.ToInt32(MstTypeId.CURRENT_ASSETS));
                ListFiltering(Convert.ToInt32(MstTypeId.CURRENT_LIABILITIES));
                ListFiltering(Convert.ToInt32(MstTypeId.BRANCH_CURRENT_ASSETS));
                ListFiltering(Convert.ToInt32(MstTypeId.NON_CURRENT_LIABILITIES));
                ListFiltering();
                dynamicReport.dgReport.ItemsSource = null;
                // When SF is 1, rows whose TypeId and ParentId are both THROUGH_NET_PROFIT are
                // switched to GroupId 0. Only GroupId 0 rows are then kept, sorted by trimmed
                // name, and their Debit and Credit texts are filled in.
                if (_viewModel._summaryData.SF == 1)
                {
                    List<TrailBalanceTreeViewSampleData> TrailList = finalList.ToList();
                    TrailList = TrailList.Select(x =>
                               {
                                   if (x.BaseData.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.THROUGH_NET_PROFIT) && x.BaseData.ParentId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.THROUGH_NET_PROFIT))
                                   {
                                       x.BaseData.GroupId = 0;
                                   }
                                   return x;
                               }).ToList();
                    // The OrderBy key selector assigns the trimmed name to each row while sorting,
                    // so the indentation is removed from these rows permanently.
                    finalList = TrailList.Where(x => x.BaseData.GroupId.Equals(0)).OrderBy(x => x.AccountName = GetAcccoutName(x.AccountName)).ToList();
                    finalList = finalList.Select(x =>
                    {
                        if (x.Cr != 0)
                        {
                            x.Credit = x.Cr.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (x.Dr != 0)
                        {
                            x.Debit = x.Dr.ToString(preferedAmountFormat) + " Dr";
                        }
                        if (x.CreditInCC != 0)
                        {
                            x.CreditInCCStr = x.CreditInCC.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (x.DebitInCC != 0)
                        {
                            x.DebitInCCStr = x.DebitInCC.ToString(preferedAmountFormat) + " Dr";
                        }
                        return x;
                    }).ToList();
                    dynamicReport.dgReport.ItemsSource = finalList;

                }
                else
                {
                    dynamicReport.dgReport.ItemsSource = finalList;
                }
                // Run after the final list is bound, because UpdateSummaryData reads finalList.
                UpdateSummaryData();
                List<TrailBalanceTreeViewSampleData> tbList = new List<TrailBalanceTreeViewSampleData>();
                // Rows are read back from the grid, and only the last row's properties are checked
                // against the summary field names.
                for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
                {
                    tbList.Add(dynamicReport.dgReport.GetRow(i) as TrailBalanceTreeViewSampleData);
                }
                dicList.Clear();
                dicListInCC.Clear();

                // For each summary field in columnList that is a property of that row, Dr and Cr
                // store the summary totals in dicList, and DebitInCC and CreditInCC store theirs
                // in dicListInCC; other names add nothing. dgReport_CustomSummary then shows these
                // values as the footer totals.
                foreach (string st in columnList)
                {
                    if (tbList.Count > 0)
                    {
                        object o = tbList[tbList.Count - 1];
                        PropertyInfo[] pis = o.GetType().GetProperties();
                        foreach (PropertyInfo info2 in pis)
                        {


                            if (info2.Name.ToString() == st)
                            {
                                if (st == "Dr")
                                {
                                    if (!dicList.ContainsKey(st))
                                        dicList.Add(st, _viewModel._summaryData.Dr.ToString());
                                }
                                else if (st == "Cr")
                                {
                                    if (!dicList.ContainsKey(st))
                                        dicList.Add(st, _viewModel._summaryData.Cr.ToString());

                                }

                                else if (st == "DebitInCC")
                                {
                                    if (!dicListInCC.ContainsKey(st))
                                        dicListInCC.Add(st, _viewModel._summaryData.DebitInCC.ToString());
                                }
                                else if (st == "CreditInCC")
                                {
                                    if (!dicListInCC.ContainsKey(st))
                                        dicListInCC.Add(st, _viewModel._summaryData.CreditInCC.ToString());
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Colours a tree item and its descendants in alternating bands. The root gets AliceBlue,
        /// and a child gets Bisque under an AliceBlue parent (#FFF0F8FF) or AliceBlue under a
        /// Bisque one (#FFFFE4C4). A parent with any other background leaves the child unchanged,
        /// and that child's own items are then compared with the same parent.
        /// </summary>
        private void RecursionOfColorOfTree(TreeViewItem tvi, TreeViewItem ptvi)
        {
            if (ptvi != null)
            {
                if (ptvi.Background.ToString().Equals("#FFF0F8FF"))
                {
                    tvi.Background = new SolidColorBrush(Colors.Bisque);
                    ptvi = tvi;
                }
                else if (ptvi.Background.ToString().Equals("#FFFFE4C4"))
                {
                    tvi.Background = new SolidColorBrush(Colors.AliceBlue);
                    ptvi = tvi;
                }
            }
            else
            {
                tvi.Background = new SolidColorBrush(Colors.AliceBlue);
                ptvi = tvi;
            }
            // Each child is compared with ptvi, which is this item when it was coloured.
            if (tvi.HasItems && tvi.Items.Count > 0)
            {
                foreach (TreeViewItem tvitem in tvi.Items)
                {
                    RecursionOfColorOfTree(tvitem, ptvi);
                }
            }
        }
        /// <summary>
        /// Trims surrounding spaces, which removes the indentation added by GetReportDataList; null
        /// or empty input gives an empty string.
        /// </summary>
        private string GetAcccoutName(string name)
        {
            string nm = string.Empty;
            if (!string.IsNullOrEmpty(name))
            {
                nm = name.Trim();
            }
            return nm;
        }
        /// <summary>
        /// Appends the row whose Id equals parentId, followed by all its descendants in depth-first
        /// order; nothing is added when that group is absent.
        /// </summary>
        public void ListFiltering(int parentId)
        {
            List<TrailBalanceTreeViewSampleData> dummyList = new List<TrailBalanceTreeViewSampleData>();
            List<TrailBalanceTreeViewSampleData> itemList = accountList.Where(x => x.BaseData.Id.Equals(parentId)).ToList();
            foreach (TrailBalanceTreeViewSampleData parentItem in itemList)
            {
                dummyList.Add(parentItem);
                List<TrailBalanceTreeViewSampleData> childList = accountList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingChildItemsToParentItem(parentItem, childList, dummyList);
                }
            }

            finalList.AddRange(dummyList);
        }

        /// <summary>
        /// Handles the remaining roots: rows whose ParentId is still 0 and whose TypeId is
        /// positive. A root with descendants is followed by them. A root with none is followed by a
        /// new row, indented three spaces, that copies its name and its Dr, Cr and In-CC amounts
        /// and has the root's Id as ParentId.
        /// </summary>
        public void ListFiltering()
        {
            List<TrailBalanceTreeViewSampleData> dummyList = new List<TrailBalanceTreeViewSampleData>();
            List<TrailBalanceTreeViewSampleData> itemList = accountList.Where(x => x.BaseData.ParentId.Equals(0) && x.BaseData.TypeId > 0).ToList();
            foreach (TrailBalanceTreeViewSampleData parentItem in itemList)
            {
                dummyList.Add(parentItem);
                List<TrailBalanceTreeViewSampleData> childList = accountList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingChildItemsToParentItem(parentItem, childList, dummyList);
                }
                else
                {
                    TrailBalanceTreeViewSampleData ndata = new TrailBalanceTreeViewSampleData();
                    ndata.AccountName = "   " + parentItem.AccountName;
                    ndata.BaseData.ParentId = parentItem.BaseData.Id;
                    ndata.Dr = parentItem.Dr;
                    ndata.DebitInCC = parentItem.DebitInCC;
                    ndata.Cr = parentItem.Cr;
                    ndata.CreditInCC = parentItem.CreditInCC;
                    dummyList.Add(ndata);
                }

            }

            finalList.AddRange(dummyList);
        }

        /// <summary>
        /// Pre-order walk: each child is added, then its own children. When no row has a child as
        /// its ParentId, rows with ParentId 0 whose TypeId equals that child's Id are used as its
        /// children instead.
        /// </summary>
        private void AddingChildItemsToParentItem(TrailBalanceTreeViewSampleData parentItem, List<TrailBalanceTreeViewSampleData> childList, List<TrailBalanceTreeViewSampleData> dummyList)
        {
            foreach (TrailBalanceTreeViewSampleData item in childList)
            {
                dummyList.Add(item);
                List<TrailBalanceTreeViewSampleData> tempList = accountList.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();
                if (tempList != null && tempList.Count == 0)
                {
                    tempList = accountList.Where(x => x.BaseData.ParentId == 0 && x.BaseData.TypeId.Equals(item.BaseData.Id)).ToList();
                }
                if (tempList != null && tempList.Count > 0)
                {
                    AddingChildItemsToParentItem(item, tempList, dummyList);
                }
            }
        }

        /// <summary>
        /// Loads the master list with an empty MstData filter and maps each result element's MstId,
        /// Name, ParentId and TypeId; an empty result gives an empty list.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            XElement mstTypeEle = new XElement("Mst", new XElement("MstData"));
            string mstAccountsResultXMLEle = dch.GetResultFromDataBase(SPName.FSP_FillMasterDetailsWithTypeIdList.ToString(), mstTypeEle, TransType.FILL_SCREEN.ToString());
            if (!string.IsNullOrEmpty(mstAccountsResultXMLEle))
            {
                XElement mstAccountsResultXMLEle1 = XElement.Parse(mstAccountsResultXMLEle);
                List<XElement> mstAccountEleList = mstAccountsResultXMLEle1.Elements().ToList();
                foreach (XElement accountsEle in mstAccountEleList)
                {
                    CommonMstData data = new CommonMstData();
                    // Each element must carry all four attributes, and the three ids must be
                    // integers; a missing attribute throws when its Value is read.
                    data.Id = Convert.ToInt32(accountsEle.Attribute("MstId").Value);
                    data.Name = accountsEle.Attribute("Name").Value;
                    data.ParentId = Convert.ToInt32(accountsEle.Attribute("ParentId").Value);
                    data.TypeId = Convert.ToInt32(accountsEle.Attribute("TypeId").Value);
                    list.Add(data);
                }
            }
            return list;
        }
    }
}
