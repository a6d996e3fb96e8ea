/*
 * Builds a trial balance in a DevExpress grid. When the user views it, the as-at date and the
 * ticked branches go as XML to GetResultFromDataBase, and the reply is parsed into accountList.
 * Any ancestor groups a row needs are added from AccountsTreeList or ListHelper, and names are
 * indented by depth. GroupsTotalCalculation then rolls child amounts up into the Revenue,
 * Expenses, Assets and Liabilities rows. LoadingTree orders the rows into finalList and binds
 * them, UpdateSummaryData fills the options panel, and dicList and dicListInCC carry column totals
 * that dgReport_CustomSummary writes into the grid's total row. The remaining IReport members
 * print, export, e-mail, save the layout and clear, all reading these shared fields.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Reflection;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TrialBalanceReportUC.xaml
    /// </summary>
    public partial class TrialBalanceReportUC : UserControl , IReport
    {
        DataConnHelper dch;

        private int _menuItemId;
        /// <summary>
        /// Holds the StandardColumns element from the stored configuration and stays null when none
        /// is stored. PrintMechanism passes it with the default column XML when choosing visible
        /// columns.
        /// </summary>
        XElement configColumnsListXEle;

        /// <summary>
        /// Flat list of parsed rows, each account preceded by any ancestor groups not yet seen in
        /// the same response. GroupsTotalCalculation writes group totals into these same objects.
        /// </summary>
        List<TrailBalanceTreeViewSampleData> accountList;
        /// <summary>
        /// Rows bound to the grid, rebuilt by LoadingTree from accountList. UpdateSummaryData,
        /// SetColors and PrintMechanism all read this list.
        /// </summary>
        List<TrailBalanceTreeViewSampleData> finalList;

        /// <summary>
        /// Set only when the stored configuration has a FormulaColumn element with children.
        /// Otherwise it stays null when passed to export and e-mail.
        /// </summary>
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;

        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// Field initializers run before the constructor body, so the amount format is fixed once,
        /// from the session's decimal places, for the lifetime of this control.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);

        private FusilMenuItemData _fmData;
        MSGHelper msh;
        ConfigurationHelper ch;

        private TrialBalanceReportViewModel _viewModel;

        public List<CommonMstData> AccountsTreeList;
        ResourceDictionary MyStyle;
        /// <summary>
        /// Total-row text keyed by grid field name (Dr or Cr). LoadingTree fills it and
        /// dgReport_CustomSummary reads it.
        /// </summary>
        Dictionary<string, string> dicList;
        /// <summary>
        /// Works like dicList, but for the DebitInCC and CreditInCC fields.
        /// </summary>
        Dictionary<string, string> dicListInCC;
        /// <summary>
        /// Setup order matters. AccountsTreeList must be loaded before any view, because
        /// ApplyEmptySpaces and GetParentData search it. columnList must be set here because
        /// LoadingTree loops over it.
        /// </summary>
        public TrialBalanceReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            // The grid view must be a DevExpTableView: the as cast yields null otherwise, and the
            // next line throws.
            DevExpTableView tv = dynamicReport.dgReport.View as DevExpTableView;
            tv.RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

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

            // Loaded once per control. Every later view resolves parents in this list for
            // ParentIds in the 0 and 4 to 9999 cases.
            AccountsTreeList = AccountstreeList();

            // Adds grid columns from the stored layout, or from the built-in five-column XML in
            // GetColumnXElementList when nothing is stored.
            ApplyingConfiguration();

            // The options panel binds to the same summary object that UpdateSummaryData writes, so
            // its values change with each view.
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // Index 0 of this list is the added All entry, which GetAsAtDateValues checks by
            // position.
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Initial binding only; LoadingTree later rebinds the grid to finalList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            // The configuration is read a second time here. columnList receives names that
            // LoadingTree later compares with row property names when filling dicList and
            // dicListInCC.
            XElement configurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configurationXEle != null && configurationXEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configurationXEle, dynamicReport.dgReport);
            }
            else
            {
                // With no stored configuration, the whole default root element is passed, matching
                // the root-level element used in the stored case.
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            // The handler only overrides a total when a matching dictionary entry holds non-empty
            // text, so before any view the grid keeps its own totals.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            ((TableView)dynamicReport.tableView1).ShowAutoFilterRow = false;

            dynamicReport.Tag = _fmData;
            this.Loaded += TrialBalanceReportUC_Loaded;
        }

        /// <summary>
        /// Only ch is created here. Other fields without initializers keep their default values.
        /// </summary>
        public TrialBalanceReportUC()
        {
            ch = new ConfigurationHelper();
        }

        List<string> columnList;
        /// <summary>
        /// For each total-summary item, looks up its field name in dicList and then in dicListInCC.
        /// If the stored text is non-empty, it replaces the grid's computed total. A field found in
        /// neither dictionary keeps the grid's own value. Because the second loop runs last, a key
        /// present in both would end up with the dicListInCC value.
        /// </summary>
        void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            if (e.Item is GridSummaryItem)
            {
                if (dicList != null)
                {
                    foreach (KeyValuePair<string, string> entry in dicList)
                    {
                        if ((e.Item as GridSummaryItem).FieldName.Equals(entry.Key))
                        {

                            if (!string.IsNullOrEmpty(entry.Value))
                            {
                                e.TotalValue = entry.Value;
                            }

                        }
                    }
                }

                if (dicListInCC != null)
                {
                    foreach (KeyValuePair<string, string> entry in dicListInCC)
                    {
                        if ((e.Item as GridSummaryItem).FieldName.Equals(entry.Key))
                        {
                            if (!string.IsNullOrEmpty(entry.Value))
                            {
                                e.TotalValue = entry.Value;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Guards the mouse handlers so the grid is rebound to finalList only once after each
        /// scroll. svDataGrid_ScrollChanged clears the flag again.
        /// </summary>
        bool isSummary = false;
        private void dgReport_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!isSummary)
            {
                // Setting ItemsSource to null first makes the grid read finalList afresh.
                // SetColors then reapplies IsBold to group rows.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = finalList;
                if (finalList.Count() > 0)
                    SetColors(finalList);
                isSummary = true;
            }
        }

        /// <summary>
        /// Performs the same rebinding as dgReport_MouseLeave, on the first mouse move after a
        /// scroll.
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
            isSummary = false;
        }
        void TrialBalanceReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);           
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a one-based position: the row at index 0 is labelled 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Builds the branch picker with an All entry of id 0 first, then each user branch in the
        /// order returned. GetAsAtDateValues relies on All being at index 0.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> rsmdList = new List<ReportSelectionCommonMstData>();

            rsmdList.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData cmd in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData rsmd = new ReportSelectionCommonMstData(cmd.Id, cmd.Name);
                rsmdList.Add(rsmd);
            }
            return rsmdList;
        }
        /// <summary>
        /// Walks the top-level elements of the stored configuration and acts on each by name.
        /// StandardColumns adds grid columns, FormulaColumn keeps the formula element, GroupByData
        /// fills keysList and valuesList, and Conditions fills conditionsList. Any other name is
        /// ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configurationXEle != null && configurationXEle.HasElements)
            {
                foreach (XElement item in configurationXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so the columns always
                        // come from that first one.
                        XElement configColumnsListXEle = configurationXEle.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnsListXEle;
                        if (configColumnsListXEle != null && configColumnsListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, configColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the defaults.
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = configurationXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other children of
                        // GroupByData are skipped.
                        foreach (XElement gbitem in item.Elements())
                        {
                            if (gbitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbitem);
                            }
                            else if (gbitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbitem);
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
                // With no stored configuration at all, the same default columns are used as for an
                // empty StandardColumns element.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Built-in layout: Account, Debit and Credit are visible, and the two in-CC amount columns
        /// are present but hidden (IsHidden='1'). The XML is parsed afresh on every call, so each
        /// caller gets its own elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='AccountName' ColumnName='Account' Caption='' DataType='Text' Width='300' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='Dr' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='2' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='3' Binding='Cr' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='4' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(xml);
        }
        public int ReportID
        {
            get;
            set ;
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
        /// Opens the print designer for report printing, passing new empty instances of the report
        /// data types.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper dph = new NewPrintDesignHelper(_menuItemId,PrintMode.ReportPrint.ToString());
            dph.PrintDesignProcess(new TrialBalanceReportData(), new TrailBalanceTreeViewSampleData(), new TrialBalanceReportData(), PrintMode.ReportPrint.ToString());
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
        /// Prints only when finalList has rows. Otherwise it shows an error and returns false, the
        /// initial value of result.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;

            NewPrintHelper lc = new NewPrintHelper(_menuItemId);

            if (finalList != null && finalList.Count > 0)
            {
                // Visible columns are taken from the stored StandardColumns element, with the
                // default XML as the other input.
                List<ReportColumnsData> columnList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                                
                List<TrailBalanceTreeViewSampleData> list = finalList.Select(x => { x.AccountName = GetAcccoutName(x.AccountName); return x; }).ToList();

                // The summary data object is passed in two argument positions, with finalList as
                // the body rows.
                result = lc.PrintProcessForReports(_viewModel._summaryData, finalList, _viewModel._summaryData, true, columnList);
                
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return result;
        }

        /// <summary>
        /// Exports with the default column XML, FormulaEle, the menu name, the summary data and the
        /// options panel. The data source is the view model's report data source, not finalList.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, (IEnumerable<object>)_viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The e-mail path takes the same inputs as ExportReport plus the menu item id. The
            // xele argument is not read here.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId), dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }        
        /// <summary>
        /// Always returns true. The layout is handed to DynamicConfigurationInReportsLayOut
        /// together with the default columns XML.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cft = new ConfigHelperForTrans();
            cft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            
        }


        public void ClearReport()
        {   
            ClearingReportValues();
            dpAsAt.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Returns the control to its start state. It reloads branches (which drops any selection),
        /// sets the date to now, unbinds the grid, sets SF to 0, replaces both row lists with new
        /// empty ones, zeroes the summary, and clears the total-row overrides.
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
            // With finalList empty, every sum stays 0. Since 0 is not greater than 0, both balance
            // strings become the formatted 0 followed by " Cr".
            UpdateSummaryData();

            dicList.Clear();
            dicListInCC.Clear();
            // Runs after the dictionaries are cleared, so dgReport_CustomSummary no longer
            // replaces any total.
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Totals finalList into the summary panel. How it sums depends on SF, and opening and
        /// closing balances are turned into text with a Dr or Cr suffix.
        /// </summary>
        public void UpdateSummaryData()
        {
            decimal debitSum = 0; 
            decimal creditSum = 0;
            decimal debitInCCSum = 0;
            decimal creditInCCSum = 0;
            decimal obSum = 0;
            decimal csSum = 0;

            if (finalList.Count > 0)
            {
                // SF 1 is the flat mode built by LoadingTree, which holds only non-group rows, so
                // a plain sum over every row gives the totals.
                if (_viewModel._summaryData.SF == 1)
                {
               
                    obSum = finalList.Sum(x => x.OpeningBal);
                    debitSum = finalList.Sum(x => x.Dr); 
                    creditSum = finalList.Sum(x => x.Cr); 
                    debitInCCSum = finalList.Sum(x => x.DebitInCC);  
                    creditInCCSum = finalList.Sum(x => x.CreditInCC); 
                    csSum = finalList.Sum(x => x.CloseingBal); 
                }
                else
                {
                    // In tree mode, group rows already hold rolled-up totals from
                    // GroupsTotalCalculation, so only the first row of each top group is added.
                    // Summing every row would count children and their groups together.
                    List<TrailBalanceTreeViewSampleData> temporaryList = finalList.Where(x => x.BaseData.Id.Equals((long)(MstTypeId.Revenue))).ToList();
                    if (temporaryList != null && temporaryList.Count > 0)
                    {
                        obSum += temporaryList[0].OpeningBal;
                        debitSum += temporaryList[0].Dr;
                        creditSum += temporaryList[0].Cr;
                        debitInCCSum += temporaryList[0].DebitInCC;
                        creditInCCSum += temporaryList[0].CreditInCC;
                        csSum += temporaryList[0].CloseingBal;
                    }


                    temporaryList = finalList.Where(x => x.BaseData.Id.Equals((long)(MstTypeId.Expenses))).ToList();
                    if (temporaryList != null && temporaryList.Count > 0)
                    {
                        obSum += temporaryList[0].OpeningBal;
                        debitSum += temporaryList[0].Dr;
                        creditSum += temporaryList[0].Cr;
                        debitInCCSum += temporaryList[0].DebitInCC;
                        creditInCCSum += temporaryList[0].CreditInCC;
                        csSum += temporaryList[0].CloseingBal;
                    }

                    temporaryList = finalList.Where(x => x.BaseData.Id.Equals((long)(MstTypeId.Assets))).ToList();
                    if (temporaryList != null && temporaryList.Count > 0)
                    {
                        obSum += temporaryList[0].OpeningBal;
                        debitSum += temporaryList[0].Dr;
                        creditSum += temporaryList[0].Cr;
                        debitInCCSum += temporaryList[0].DebitInCC;
                        creditInCCSum += temporaryList[0].CreditInCC;
                        csSum += temporaryList[0].CloseingBal;
                    }

                    temporaryList = finalList.Where(x => x.BaseData.Id.Equals((long)(MstTypeId.Liabilities))).ToList();
                    if (temporaryList != null && temporaryList.Count > 0)
                    {
                        obSum += temporaryList[0].OpeningBal;
                        debitSum += temporaryList[0].Dr;
                        creditSum += temporaryList[0].Cr;
                        debitInCCSum += temporaryList[0].DebitInCC;
                        creditInCCSum += temporaryList[0].CreditInCC;
                        csSum += temporaryList[0].CloseingBal;
                    }

                    // Also adds the first row whose ParentId is still 0. Only that first row
                    // counts, even if several match.
                    temporaryList = finalList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();
                    if (temporaryList != null && temporaryList.Count > 0)
                    {
                        obSum += temporaryList[0].OpeningBal;
                        debitSum += temporaryList[0].Dr;
                        creditSum += temporaryList[0].Cr;
                        debitInCCSum += temporaryList[0].DebitInCC;
                        creditInCCSum += temporaryList[0].CreditInCC;
                        csSum += temporaryList[0].CloseingBal;
                    }

                }
                
            }
            // Zero or negative totals take the Cr suffix with the absolute value. For example,
            // obSum -250 gives the formatted 250 followed by " Cr", and 0 also ends in " Cr".
            if (obSum > 0)
                _viewModel._summaryData.OpeningBalStr = obSum.ToString(preferedAmountFormat) + " Dr";
            else
            {
                _viewModel._summaryData.OpeningBalStr = Math.Abs(obSum).ToString(preferedAmountFormat) + " Cr";
            }

            // The debit and credit totals are stored as raw decimals; LoadingTree copies them as
            // text into dicList and dicListInCC for the grid's total row.
            _viewModel._summaryData.Dr = debitSum;
            _viewModel._summaryData.Cr = creditSum;
            _viewModel._summaryData.DebitInCC= debitInCCSum;
            _viewModel._summaryData.CreditInCC= creditInCCSum;

            if (csSum > 0)
                _viewModel._summaryData.CloseingBalStr = csSum.ToString(preferedAmountFormat) + " Dr";
            else
            {
                _viewModel._summaryData.CloseingBalStr = Math.Abs(csSum).ToString(preferedAmountFormat) + " Cr";
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetAsAtDateValues();
        }

        /// <summary>
        /// Builds the request, runs it, parses the rows into accountList, then rolls up group
        /// totals and lays out the tree. Any exception is reported with a message.
        /// </summary>
        public void GetAsAtDateValues()
        {
            try
            {
                List<TrialBalanceReportData> trList = new List<TrialBalanceReportData>();
                // Without a date no query is run, and accountList is left as it is.
                if ( dpAsAt.SelectedDate != null)
                {
                    string resultStr = string.Empty;

                    List<ReportSelectionCommonMstData> rsmd = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();

                    if (rsmd != null && rsmd.Count > 0)
                    {
                        XElement xmlele = new XElement("ReportData");
                        // The date goes into an AsAt attribute of the Options element, in
                        // yyyy-MM-dd form, independent of the user's culture.
                        XElement optionsEle = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                        xmlele.Add(optionsEle);
                        // When the All entry at index 0 is ticked, no branch elements are added
                        // and the Tb_BsProfitloss request type is used, whatever other branches
                        // are also ticked.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                        {
                            resultStr = dch.GetResultFromDataBase(SPName.USP_GetReportData.ToString(), xmlele, TransType.Tb_BsProfitloss.ToString());
                        }
                        else
                        {
                            // Otherwise, one MstData element per ticked branch is nested under
                            // Options, and the Rs_TrialBalanceInBranch type is used.
                            foreach (var item in rsmd)
                            {
                                XElement mstEle = new XElement("MstData", new XAttribute("BranchId", item.Id));
                                optionsEle.Add(mstEle);
                            }
                            resultStr = dch.GetResultFromDataBase(SPName.USP_GetReportData.ToString(), xmlele, TransType.Rs_TrialBalanceInBranch.ToString());
                        }

                        // Cleared after the query, so an empty result leaves no rows and the
                        // report is cleared further down.
                        accountList.Clear();
                    }
                    else
                    {
                        // With no branch ticked, the user is told and the report is reset. That
                        // reset replaces accountList with an empty list, so the check below clears
                        // the report once more.
                        msh.MessageBox(MessageType.Error, "Please Select Branch.");
                        ClearingReportValues();
                    }
                    

                    if (!string.IsNullOrEmpty(resultStr))
                    {
                        // The reply is parsed as XML. Malformed text throws and ends in the catch
                        // below.
                        XElement xEle = XElement.Parse(resultStr);
                        accountList = GetReportDataList(xEle);
                    }
                }

                if (accountList != null && accountList.Count() > 0)
                {
                    // Totals must be rolled up before LoadingTree runs, because LoadingTree's call
                    // to UpdateSummaryData reads the group rows' totals.
                    GroupsTotalCalculation();

                    LoadingTree();
                    // Recomputes grid totals after LoadingTree has filled dicList and dicListInCC,
                    // which dgReport_CustomSummary then applies.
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
                // Any exception from the query, parsing or tree building ends here with an
                // informational message. The grid keeps whatever was bound before the failure.
                msh.MessageBox(MessageType.Information, "Unable to load the report data.");
            }
        }

        /// <summary>
        /// For each Revenue, Expenses, Assets or Liabilities row, replaces its amounts with the
        /// sums of its direct children after those children are themselves rolled up. It also
        /// rebuilds the Dr/Cr text. A top group with no children keeps its parsed values.
        /// </summary>
        public void GroupsTotalCalculation()
        {
            List<TrailBalanceTreeViewSampleData> parentGroups = accountList.Where(x => x.BaseData.Id.Equals((long)(MstTypeId.Revenue)) || x.BaseData.Id.Equals((long)(MstTypeId.Expenses)) || x.BaseData.Id.Equals((long)(MstTypeId.Assets)) || x.BaseData.Id.Equals((long)(MstTypeId.Liabilities))).ToList();

            if (parentGroups != null && parentGroups.Count() > 0)
            {
                foreach (TrailBalanceTreeViewSampleData parent in parentGroups)
                {
                    // Finds direct children only. GroupChildTotalCalculation first brings each
                    // child's subtree up to date, so these sums include all deeper levels.
                    List<TrailBalanceTreeViewSampleData> childGroups = accountList.Where(x => x.BaseData.ParentId.Equals(parent.BaseData.Id)).ToList();

                    if (childGroups != null && childGroups.Count() > 0)
                    {
                        GroupChildTotalCalculation(childGroups);
                        // The group's own opening balance and amounts are replaced by the
                        // children's sums, not added to them.
                        parent.OpeningBal = childGroups.Sum(x => x.OpeningBal);
                        
                        if (parent.OpeningBal > 0)
                            parent.OpeningBalStr = parent.OpeningBal.ToString(preferedAmountFormat) + " Dr";
                        else
                        {
                            parent.OpeningBalStr = Math.Abs(parent.OpeningBal).ToString(preferedAmountFormat) + " Cr";
                        }

                        decimal creditAmt = childGroups.Sum(x => x.Cr);
                        decimal debitAmt = childGroups.Sum(x => x.Dr);
                        // Debit and Credit text is written only when a sum is non-zero, so a zero
                        // sum keeps any text the row already had.
                        if (creditAmt != 0)
                        {
                            parent.Credit = creditAmt.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (debitAmt != 0)
                        {
                            parent.Debit = debitAmt.ToString(preferedAmountFormat) + " Dr";
                        }
                        parent.Cr = creditAmt;
                        parent.Dr = debitAmt;

                        parent.CreditInCC= childGroups.Sum(x => x.CreditInCC);
                        parent.DebitInCC= childGroups.Sum(x => x.DebitInCC);
                        if (parent.CreditInCC != 0)
                        {                         
                            parent.CreditInCCStr = parent.CreditInCC.ToString(preferedAmountFormat) + " Cr";
                        }
                        if (parent.DebitInCC != 0)
                        {                            
                            parent.DebitInCCStr = parent.DebitInCC.ToString(preferedAmountFormat) + " Dr";
                        }

                        // Closing is opening plus debit minus credit. For example, children with
                        // opening 50, Dr 140 and Cr 30 give 160, shown formatted with " Dr".
                        parent.CloseingBal = (parent.OpeningBal) + (parent.Dr) - (parent.Cr);

                        if (parent.CloseingBal > 0)
                            parent.CloseingBalStr = parent.CloseingBal.ToString(preferedAmountFormat) + " Dr";
                        else
                        {
                            parent.CloseingBalStr = Math.Abs(parent.CloseingBal).ToString(preferedAmountFormat) + " Cr";
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Works depth-first: each child's own children are rolled up before the child is summed,
        /// so the deepest groups are filled first. A child with no children keeps its parsed
        /// values. Each level searches the whole of accountList by ParentId.
        /// </summary>
        private void GroupChildTotalCalculation(List<TrailBalanceTreeViewSampleData> childList)
        {
            foreach (TrailBalanceTreeViewSampleData child in childList)
            {
                List<TrailBalanceTreeViewSampleData> childGroups = accountList.Where(x => x.BaseData.ParentId.Equals(child.BaseData.Id)).ToList();
                if (childGroups != null && childGroups.Count() > 0)
                {
                    GroupChildTotalCalculation(childGroups);
                    decimal creditAmt = childGroups.Sum(x => x.Cr);
                    decimal debitAmt = childGroups.Sum(x => x.Dr);
                    child.OpeningBal = childGroups.Sum(x => x.OpeningBal);

                    if (child.OpeningBal > 0)
                        child.OpeningBalStr = child.OpeningBal.ToString(preferedAmountFormat) + " Dr";
                    else
                    {
                        child.OpeningBalStr = Math.Abs(child.OpeningBal).ToString(preferedAmountFormat) + " Cr";
                    }

                    if (creditAmt != 0)
                    {
                        child.Credit = creditAmt.ToString(preferedAmountFormat) + " Cr";
                    }
                    if (debitAmt != 0)
                    {
                        child.Debit = debitAmt.ToString(preferedAmountFormat) + " Dr";
                    }
                    child.Cr = creditAmt;
                    child.Dr = debitAmt;

                    child.CreditInCC = childGroups.Sum(x => x.CreditInCC);
                    child.DebitInCC = childGroups.Sum(x => x.DebitInCC);
                    if (child.CreditInCC != 0)
                    {
                        child.CreditInCCStr = child.CreditInCC.ToString(preferedAmountFormat) + " Cr";
                    }
                    if (child.DebitInCC != 0)
                    {
                        child.DebitInCCStr = child.DebitInCC.ToString(preferedAmountFormat) + " Dr";
                    }

                    child.CloseingBal = (child.OpeningBal) + (child.Dr) - (child.Cr);

                    if (child.CloseingBal > 0)
                        child.CloseingBalStr = child.CloseingBal.ToString(preferedAmountFormat) + " Dr";
                    else
                    {
                        child.CloseingBalStr = Math.Abs(child.CloseingBal).ToString(preferedAmountFormat) + " Cr";
                    }
                }
            }
        }


        /// <summary>
        /// Turns each reply element into a row with netted amounts and closing balance. Each row is
        /// preceded by any ancestor groups not yet emitted for this reply, and both get indented
        /// names.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetReportDataList(XElement dataXEle)
        {
            List<TrailBalanceTreeViewSampleData> finalList = new List<TrailBalanceTreeViewSampleData>();

            List<CommonMstData> branchList = new List<CommonMstData>();
            
            foreach (XElement xele in dataXEle.Elements())
            {
                TrailBalanceTreeViewSampleData data = new TrailBalanceTreeViewSampleData();

                if (xele.Attribute("Account") != null) data.AccountName = xele.Attribute("Account").Value;
                // BaseData is looked up by AccountId through ListHelper, separately for each row.
                if (xele.Attribute("AccountId") != null) data.BaseData = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                if (xele.Attribute("OB") != null) data.OpeningBal = Convert.ToDecimal(xele.Attribute("OB").Value);
                if (xele.Attribute("OBInCC") != null) data.OpeningBalInCC = Convert.ToDecimal(xele.Attribute("OBInCC").Value);
                
                // Opening text here uses plain ToString rather than preferedAmountFormat, and a
                // zero opening balance gets no text.
                if (data.OpeningBal > 0)
                {
                    data.OpeningBalStr = data.OpeningBal.ToString() + " Dr";
                }
                else if (data.OpeningBal < 0)
                {
                    data.OpeningBalStr = Math.Abs(data.OpeningBal).ToString() + " Cr";
                }

                

                if (xele.Attribute("Debit") != null) data.Dr = Convert.ToDecimal(xele.Attribute("Debit").Value);
                if (xele.Attribute("DebitInCC") != null) data.DebitInCC= Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                
                if (xele.Attribute("Credit") != null) data.Cr = Convert.ToDecimal(xele.Attribute("Credit").Value);
                if (xele.Attribute("CreditInCC") != null) data.CreditInCC= Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

                // Debit and credit are netted into one side. For example, Debit 500 with Credit
                // 200 becomes Dr 300 and Cr 0, and equal amounts become 0 on both sides.
                if (data.Dr > data.Cr)
                {                    
                    data.Dr = data.Dr - data.Cr;
                    data.Cr = 0;
                }
                else if (data.Dr < data.Cr)
                {
                    data.Cr = data.Cr - data.Dr;
                    data.Dr = 0;
                }
                else
                {
                    data.Dr = 0;
                    data.Cr = 0;
                }

                // The CC amounts are netted the same way, independently of the main amounts.
                if (data.DebitInCC > data.CreditInCC)
                {
                    data.DebitInCC = data.DebitInCC - data.CreditInCC;
                    data.CreditInCC = 0;
                }
                else if (data.DebitInCC < data.CreditInCC)
                {
                    data.CreditInCC = data.CreditInCC - data.DebitInCC;
                    data.DebitInCC = 0;
                }
                else
                {
                    data.DebitInCC = 0;
                    data.CreditInCC = 0;
                }

                // Closing uses the netted amounts: opening 100 with Dr 300 gives 400, shown with "
                // Dr". A result of 0 or below is shown as its absolute value with " Cr".
                decimal csDecimal = (data.OpeningBal) + (data.Dr) - (data.Cr);
                data.CloseingBal = csDecimal;

                if (csDecimal > 0)
                {
                    data.CloseingBalStr = csDecimal.ToString(preferedAmountFormat) + " Dr";
                }
                else
                {
                    data.CloseingBalStr = Math.Abs(csDecimal).ToString(preferedAmountFormat) + " Cr";
                }

                // branchList is shared across every row of this reply, so each ancestor is
                // returned, and added, only the first time a row needs it. Ancestors come back
                // outermost first.
                List<TrailBalanceTreeViewSampleData> fList = GetParentData(data, branchList);

                foreach (TrailBalanceTreeViewSampleData item in fList)
                {
                    item.TreeId = item.BaseData.Id;

                    // GroupId 1 marks added ancestors as group rows, which SetColors makes bold
                    // and SF 1 mode leaves out.
                    item.BaseData.GroupId = 1 ;
                    if(item.BaseData.ParentId == 0)
                    {
                        // A top-level ancestor is attached under its TypeId, so the ParentId-based
                        // lookups in GroupsTotalCalculation and ListFiltering treat it as a child
                        // of the row whose Id equals that TypeId.
                        item.BaseData.ParentId = (long)item.BaseData.TypeId;
                    }

                    // The four top groups are not indented. Every other ancestor gets three spaces
                    // per level from ApplyEmptySpaces.
                    if (item.BaseData.Id != Convert.ToInt32(MstTypeId.Revenue) && item.BaseData.Id != Convert.ToInt32(MstTypeId.Expenses) && item.BaseData.Id != Convert.ToInt32(MstTypeId.Assets) && item.BaseData.Id != Convert.ToInt32(MstTypeId.Liabilities))
                    {
                        string extraDashes = ApplyEmptySpaces(item.BaseData, string.Empty);
                        item.AccountName = extraDashes + item.AccountName;
                    }
                    finalList.Add(item);
                }

                // The account row becomes a group row only when it has no parent. Its ParentId
                // then moves to TypeId, except when TypeId is 1000: it stays 0 and ListFiltering()
                // picks it up later.
                if (data.BaseData.ParentId == 0)
                {
                    if (data.BaseData.TypeId != 1000)
                        data.BaseData.ParentId = (long)data.BaseData.TypeId;

                    data.BaseData.GroupId = 1;
                }

                string ed = ApplyEmptySpaces(data.BaseData, string.Empty);
                data.AccountName = ed + data.AccountName;
                // Added after its ancestors, so accountList keeps parents ahead of their children
                // for each reply row.
                finalList.Add(data);
            }
            return finalList;
        }
        
        /// <summary>
        /// Returns the indentation for a row as three spaces per resolved ancestor level, built
        /// onto emptySpace.
        /// </summary>
        public string ApplyEmptySpaces(CommonMstData data, string emptySpace)
        {
            List<CommonMstData> parentItemList = new List<CommonMstData>();
            // The parent is resolved in one of three ways. ParentId 0 looks up the TypeId in
            // AccountsTreeList, a ParentId strictly between 3 and 10000 is looked up there
            // directly, and any other value is fetched through ListHelper.
            if (data.ParentId == 0)
            {
                parentItemList = AccountsTreeList.Where(x => x.Id.Equals((long)data.TypeId)).ToList();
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
                // One level was found, so three spaces are prefixed.
                emptySpace = "   " + emptySpace;
                List<CommonMstData> listTest = new List<CommonMstData>();
                // The parent's own parent is then resolved. The source is chosen by the parent's
                // Id, and for Ids outside those cases by its ParentId.
                if (parentItemList[0].Id == 0)
                {
                    listTest = AccountsTreeList.Where(x => x.Id.Equals((long)parentItemList[0].TypeId)).ToList();
                }
                else if (parentItemList[0].Id > 3 && parentItemList[0].Id < 10000)
                {
                    listTest = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                }
                else
                {
                    if (parentItemList[0].ParentId == 0)
                    {
                        listTest = AccountsTreeList.Where(x => x.Id.Equals((long)parentItemList[0].TypeId)).ToList();
                    }
                    else if (parentItemList[0].ParentId > 3 && parentItemList[0].ParentId < 10000)
                    {
                        listTest = AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();
                    }
                    else
                    {
                        listTest.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(parentItemList[0].ParentId.ToString()));
                    }
                }
                
                if (listTest.Count > 0)
                {
                    // If that grandparent's ParentId is above 3 or is 0, counting continues by
                    // recursing on the parent. Otherwise one last three-space level is added and
                    // counting stops; for example, a grandparent with ParentId 2 gives six spaces
                    // in total.
                    if (listTest[0].ParentId > 3 || listTest[0].ParentId == 0)
                    {
                        emptySpace = ApplyEmptySpaces(parentItemList[0], emptySpace);
                    }
                    else
                    {
                        emptySpace = "   " + emptySpace;
                    }
                }
            }
            
            // When no parent is found, the incoming text is returned unchanged.
            return emptySpace;
        }

        /// <summary>
        /// Returns the chain of ancestor rows for data that are not yet in newLiabilityParentsList,
        /// outermost first, and records each of them in that list.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetParentData(TrailBalanceTreeViewSampleData data, List<CommonMstData> newLiabilityParentsList)
        {
            List<TrailBalanceTreeViewSampleData> tbtdList = new List<TrailBalanceTreeViewSampleData>();
            List<CommonMstData> returnedData = new List<CommonMstData>();
            if (data.BaseData.ParentId == 0)
            {
                returnedData = AccountsTreeList.Where(x => x.Id.Equals((long)data.BaseData.TypeId)).ToList();
            }
            else if (data.BaseData.ParentId < 10000 && data.BaseData.ParentId > 3)
            {
                returnedData = AccountsTreeList.Where(x => x.Id.Equals(data.BaseData.ParentId)).ToList();
            }
            else
            {
                returnedData.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.BaseData.ParentId.ToString()));
            }
            
            // When the lookup finds nothing, a new CommonMstData is used, and the Id check below
            // decides whether to go further.
            CommonMstData parentItem = new CommonMstData();
            if (returnedData.Count > 0)
            {
                parentItem = returnedData[0];
            }

           

            List<CommonMstData> parentExistedInNewLiabilityParentsList = new List<CommonMstData>();
            // newLiabilityParentsList serves as the set of ancestors already emitted. A parent
            // with Id 0 is matched on its TypeId instead.
            if (parentItem.Id == 0)
            {
                parentExistedInNewLiabilityParentsList = newLiabilityParentsList.Where(x => x.Id.Equals((long)parentItem.TypeId) && x.Id != 0).ToList();
            }
            else
            {
                parentExistedInNewLiabilityParentsList = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.Id) && x.Id != 0).ToList();
            }


            // An unseen, non-zero parent is recorded before recursing. For account A under group G
            // under top T, where T resolves no parent, the first call returns [T, G], and a later
            // account under G returns an empty list.
            if (parentExistedInNewLiabilityParentsList.Count <= 0 && parentItem.Id != 0)
            {
                newLiabilityParentsList.Add(parentItem);
                TrailBalanceTreeViewSampleData childData = new TrailBalanceTreeViewSampleData();
                childData.BaseData = parentItem;
                childData.AccountName = childData.BaseData.Name;

                List<TrailBalanceTreeViewSampleData> fullList = GetParentData(childData, newLiabilityParentsList);


                foreach (TrailBalanceTreeViewSampleData item in fullList)
                {
                    tbtdList.Add(item);
                }

                tbtdList.Add(childData);
               
            }
            return tbtdList;
        }

        /// <summary>
        /// Marks group rows (GroupId 1) bold. It never resets IsBold on other rows, so a row stays
        /// bold once marked.
        /// </summary>
        public void SetColors(List<TrailBalanceTreeViewSampleData> newList)
        {
            if (newList != null && newList.Count > 0)
            {
                List<TrailBalanceTreeViewSampleData> parentList = newList.Where(x => x.BaseData.GroupId.Equals(1)).ToList();
                if (parentList != null && parentList.Count > 0)
                {
                    foreach (TrailBalanceTreeViewSampleData item in parentList)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }

        /// <summary>
        /// Searches the visual tree depth-first: each child is tested, then its subtree, before
        /// moving on to the next sibling. Returns the first match, or null when there is none.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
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
        /// Rebuilds finalList from accountList, binds it, updates the summary panel and refreshes
        /// the total-row text in dicList and dicListInCC.
        /// </summary>
        private void LoadingTree()
        {
            if (accountList != null && accountList.Count > 0)
            {
                // Rebuilt in a fixed order: the Revenue, Expenses, Assets and Liabilities
                // subtrees, then the remaining ParentId-0 rows. Tree-mode UpdateSummaryData takes
                // the first row of each of these groups.
                finalList.Clear();
                ListFiltering((int)MstTypeId.Revenue);
                ListFiltering((int)MstTypeId.Expenses);

                ListFiltering((int)MstTypeId.Assets);
                ListFiltering((int)MstTypeId.Liabilities);

                ListFiltering();

                dynamicReport.dgReport.ItemsSource = null;

                if (_viewModel._summaryData.SF == 1)
                {
                    // temporaryList is the same list object as finalList, so the projection below
                    // changes rows in place; ToList only forces it to run.
                    List<TrailBalanceTreeViewSampleData> temporaryList = finalList;

                    temporaryList.Select(x => 
                    {
                        // TYPE ID OF PARENT $ PARENT ID OF COA IS SAME ITEM, THEN MAKE THAT AS PARENT OR INDENT BY SETTING GROUPID'0'//
                        if (x.BaseData.TypeId == Convert.ToInt32(MstTypeId.Profit_Loss_of_A_Year) && x.BaseData.ParentId == Convert.ToInt32(MstTypeId.Profit_Loss_of_A_Year))
                        {
                            x.BaseData.GroupId = 0;
                        }
                        return x;
                    }).ToList();

                                      

                    // The key selector also writes the trimmed name back to each row, so
                    // indentation spaces are removed and rows sort alphabetically by the trimmed
                    // name.
                    finalList = temporaryList.Where(x => x.BaseData.GroupId.Equals(0)).OrderBy(x => x.AccountName = GetAcccoutName(x.AccountName)).ToList();

                    // Rows that are not group rows get no Debit or Credit text in
                    // GetReportDataList, so the text is set here. Zero amounts are skipped.
                    finalList.Select(x =>
                    {
                        if(x.Cr != 0)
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
                 

                // Runs after binding, so the panel reflects the list just built.
                UpdateSummaryData();
               
                //for SUMMING OF ENTIRE TREE

                List<TrailBalanceTreeViewSampleData> summaryList = new List<TrailBalanceTreeViewSampleData>();
                // Collects the rows the grid shows after binding. Only the last one is used, to
                // learn which property names exist.
                for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
                {
                    summaryList.Add(dynamicReport.dgReport.GetRow(i) as TrailBalanceTreeViewSampleData);
                }
                
                dicList.Clear();
                dicListInCC.Clear();
                // For each configured field among Dr, Cr, DebitInCC and CreditInCC that is also a
                // property of that last row, the summary total is stored as plain decimal text.
                // ContainsKey stops a repeated column name from throwing on Add. With no visible
                // rows, nothing is stored and the grid keeps its own totals.
                foreach (var c in columnList)
                {
                    if (summaryList.Count() > 0)
                    {
                        object o = summaryList.ElementAt(summaryList.Count() - 1) as object;
                        PropertyInfo[] pis = o.GetType().GetProperties();

                        foreach (PropertyInfo t in pis)
                        {
                            if (t.Name.ToString() == c)
                            {
                                if (c == "Dr")
                                {
                                    if (!dicList.ContainsKey(c))
                                        dicList.Add(c, _viewModel._summaryData.Dr.ToString());
                                }
                                else if (c == "Cr")
                                {
                                    if (!dicList.ContainsKey(c))
                                        dicList.Add(c, _viewModel._summaryData.Cr.ToString());
                                }
                                else if (c == "DebitInCC")
                                {
                                    if (!dicListInCC.ContainsKey(c))
                                        dicListInCC.Add(c, _viewModel._summaryData.DebitInCC.ToString());
                                }
                                else if (c == "CreditInCC")
                                {
                                    if (!dicListInCC.ContainsKey(c))
                                        dicListInCC.Add(c, _viewModel._summaryData.CreditInCC.ToString());
                                }
                            }
                        }
                    }
                }
            }
        }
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
            if (tvi.HasItems && tvi.Items.Count > 0)
            {
                foreach (TreeViewItem item in tvi.Items)
                    RecursionOfColorOfTree(item, ptvi);
            }
        }

        /// <summary>
        /// Trims surrounding spaces, which removes the indentation added by ApplyEmptySpaces. Null
        /// or empty input gives an empty string.
        /// </summary>
        private string GetAcccoutName(string name)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(name))
            {
                result= name.Trim();
            }
            return result;
        }

        /// <summary>
        /// For each row whose Id equals the given group id, appends the row and then its whole
        /// subtree, depth-first, to finalList.
        /// </summary>
        public void ListFiltering(int parentId)
        {
            
            List<TrailBalanceTreeViewSampleData> dummyList = new List<TrailBalanceTreeViewSampleData>();

            List<TrailBalanceTreeViewSampleData> parentList = accountList.Where(x => x.BaseData.Id.Equals(parentId)).ToList();

            foreach (TrailBalanceTreeViewSampleData parentItem in parentList)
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
        /// Handles rows whose ParentId stayed 0 and whose TypeId is positive; among rows built by
        /// GetReportDataList, these are the ones with TypeId 1000.
        /// </summary>
        public void ListFiltering()
        {
            List<TrailBalanceTreeViewSampleData> dummyList = new List<TrailBalanceTreeViewSampleData>();

            List<TrailBalanceTreeViewSampleData> parentList = accountList.Where(x => x.BaseData.ParentId.Equals(0) && x.BaseData.TypeId > 0).ToList();

            foreach (TrailBalanceTreeViewSampleData parentItem in parentList)
            {
                dummyList.Add(parentItem);

                List<TrailBalanceTreeViewSampleData> childList = accountList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingChildItemsToParentItem(parentItem, childList, dummyList);
                }
                else
                {
                    // A row with no children gets an indented copy carrying its Dr, Cr and CC
                    // amounts, placed right after it. Opening and closing balances are not copied.
                    TrailBalanceTreeViewSampleData childData = new TrailBalanceTreeViewSampleData();
                    childData.AccountName = "   " + parentItem.AccountName;
                    childData.BaseData.ParentId = parentItem.BaseData.Id;
                    childData.Dr = parentItem.Dr;
                    childData.DebitInCC= parentItem.DebitInCC;
                    childData.Cr = parentItem.Cr;
                    childData.CreditInCC= parentItem.CreditInCC; 
                    dummyList.Add(childData);
                }
            }

            finalList.AddRange(dummyList);
        }

        /// <summary>
        /// Walks the subtree pre-order: each child is appended, followed by its own children. A
        /// child with no ParentId matches falls back to rows with ParentId 0 whose TypeId equals
        /// that child's Id.
        /// </summary>
        private void AddingChildItemsToParentItem(TrailBalanceTreeViewSampleData parentItem, List<TrailBalanceTreeViewSampleData> childList, List<TrailBalanceTreeViewSampleData> dummyList)
        {
            if (childList != null && childList.Count > 0)
            {
                foreach (TrailBalanceTreeViewSampleData item in childList)
                {
                    dummyList.Add(item);

                    List<TrailBalanceTreeViewSampleData> newList = accountList.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();
                    if (newList != null && newList.Count == 0)
                    {
                        newList = accountList.Where(x => x.BaseData.ParentId == 0 && x.BaseData.TypeId.Equals(item.BaseData.Id)).ToList();
                    }

                    if (newList != null && newList.Count > 0)
                    {
                        AddingChildItemsToParentItem(item, newList, dummyList);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the account hierarchy using the AccountStatements request type and an empty
        /// MstData element. Each returned element must carry MstId, Name, ParentId and TypeId: a
        /// missing attribute or a non-integer value throws, and this runs in the constructor
        /// outside any try. An empty reply gives an empty list.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> cmdList = new List<CommonMstData>();

            XElement xEle = new XElement("Mst", new XElement("MstData"));
            string resultStr = dch.GetResultFromDataBase(SPName.USP_GetReportData.ToString(), xEle, TransType.AccountStatements.ToString());

            if (!string.IsNullOrEmpty(resultStr))
            {
                XElement xele = XElement.Parse(resultStr);

                foreach (XElement item in xele.Elements())
                {
                    CommonMstData cmd = new CommonMstData();
                    cmd.Id = Convert.ToInt32(item.Attribute("MstId").Value);
                    cmd.Name = item.Attribute("Name").Value;
                    cmd.ParentId = Convert.ToInt32(item.Attribute("ParentId").Value);
                    cmd.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                    cmdList.Add(cmd);
                }
            }

            return cmdList;
        }
    }
}
