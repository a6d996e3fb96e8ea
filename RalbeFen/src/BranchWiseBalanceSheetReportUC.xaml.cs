/*
 * Shows a branch-wise balance sheet in a DevExpress grid inside a WPF user control, and answers
 * the host's IReport print, export, email and layout-saving calls through ConfigurationHelper. The
 * constructor does several things in order. It sets up the helpers. It builds the grid columns
 * from the saved configuration for the menu item, or from the built-in default layout. It loads
 * the account tree and the user's branches. It then adds summary items and a left-fixed band over
 * the first two columns. Footer totals come from outside the grid: GetFilterList copies named
 * decimal properties of the view model's summary object into dicList as strings, and
 * dgReport_CustomSummary hands those strings back to the matching summary items. The branch
 * combo's text and key handlers search the same branch list that is loaded at construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Resources;
using System.Windows.Media.Animation;

using GarlaRex;
using PrivoLia.ReportsModel;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using TalleTor.Helpers;

using GarlaRex.ControlFactory;
using System.Data;
using ValdaVio;
using GarlaRex.Helpers;
using PrivoLia;
using Microsoft.Win32;
using DevExpress.Data;
using TalleTor;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BranchWiseBalanceSheetReportUC.xaml
    /// </summary>
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry that opened the report; its MenuItemId keys the saved configuration and the
        /// print and export layouts, and the whole object is also passed to the configuration
        /// helpers.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        BalanceSheetReportViewModel _viewModel;
        bool isSummary=false;
        Dictionary<string, string> filterDict;

        List<BalanceSheetReportData> liabilitiesList;
        List<BalanceSheetReportData> assetsList;
        List<BalanceSheetReportData> branchWiseList;
        List<BalanceSheetReportData> finalList;


        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved configuration has a FormulaColumn element with children;
        /// otherwise it stays null and is passed as-is to the print and email helpers.
        /// </summary>
        XElement FormulaEle;
        MSGHelper msh;

        /// <summary>
        /// Group-by keys, values and the condition list start empty in the constructor and are
        /// replaced by ApplyingConfiguration only when the saved configuration carries GroupByData
        /// or Conditions elements.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, kept for printing; null when there is no saved
        /// configuration or the configuration lacks that element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; ApplyingConfiguration merges them into whichever
        /// column list it picks, so this must be read first.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        ListHelper lh;
        ResourceDictionary MyStyle;


        public BranchWiseBalanceSheetReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            // The bold row style is loaded from the RalbeFen resource assembly and set before any
            // rows are bound.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            ((DevExpTableView)((GridControl)dynamicReport.dgReport).View as GarlaRex.ControlFactory.DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new BalanceSheetReportViewModel();
            branchWiseList = new List<BalanceSheetReportData>();
            dicList = new Dictionary<string, string>();
            finalList = new List<BalanceSheetReportData>();
            liabilitiesList = new List<BalanceSheetReportData>();
            assetsList = new List<BalanceSheetReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            stkValue = 0;
            
            // Order matters here: the required columns must be known before ApplyingConfiguration
            // adds grid columns, and those columns must exist before the band setup at the end
            // reads Columns[0] and Columns[1].
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();



            // The account tree is fetched from the database each time the control is built; see
            // AccountstreeList for the expected row format.
            _viewModel.AccountsTreeList = AccountstreeList();
            // The options panel binds to the same summary object that GetFilterList reads by
            // reflection, so values shown there and footer totals come from one source.
            spOptions.DataContext = _viewModel._summaryData;
            // Branches arrive as id and name master records limited to the current user, then are
            // rewrapped as selection items for the multi-select combo; BranchList stays on the
            // view model because the combo key handlers search it.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Focus handling waits for Loaded, when spOptions is part of a displayed tree; during
            // construction the control is not shown yet.
            this.Loaded += BranchWiseBalanceSheetReportUC_Loaded;

            // The saved configuration is read again here to choose which columns get summary
            // items; the names come back in columnList, and CustomSummary is then routed to
            // dgReport_CustomSummary so those footers can show values from dicList.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configEle != null && configEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configEle, dynamicReport.dgReport);

            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            ((GridControl)dynamicReport.dgReport).CustomSummary += dgReport_CustomSummary;
            // Bands must be shown for the new band to appear. The band takes whichever columns are
            // at index 0 and 1 (in the default layout, the account name and B1LibBal) and pins
            // them left, so they stay visible while the per-branch columns scroll.
            dynamicReport.tableView1.ShowBandsInCustomizationForm = true;
            dynamicReport.tableView1.ShowBandsPanel = true;
            GridControlBand parentGridControlBand = new GridControlBand();
            parentGridControlBand.Columns.Add(((DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport).Columns[0]);
            parentGridControlBand.Columns.Add(((DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport).Columns[1]);
            parentGridControlBand.Fixed = FixedStyle.Left;
            ((GridViewBase)dynamicReport.tableView1).Grid.Bands.Add(parentGridControlBand);
        }

        /// <summary>
        /// Replaces a summary item's total with the precomputed string stored in dicList under the
        /// item's FieldName. Keys are unique, so at most one entry matches, and a missing or empty
        /// entry leaves TotalValue untouched. Example: dicList["B1AssTot"] = "2500.00" makes the
        /// B1AssTot footer show 2500.00.
        /// </summary>
        private void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            var item = e.Item as GridSummaryItem;
            if (item != null)
            {


                if ((dicList != null))
                {


                    foreach (var key in dicList)
                    {
                        if ((item.FieldName).Equals(key.Key))
                        {
                            if (!(string.IsNullOrEmpty(key.Value)))
                            {
                                e.TotalValue = key.Value;
                            }
                        }
                    }


                }


            }
        }

        /// <summary>
        /// Rebuilds dicList from the summary object for each column named in updatingColumnList.
        /// The grid's visible rows are gathered into a fresh list that only serves as a check: with
        /// no visible rows, dicList is left cleared and the custom footers stay unset.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<BalanceSheetReportData> list, List<string> updatingColumnList)
        {
            list = new List<BalanceSheetReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                list.Add(dgReport.GetRow(i) as BalanceSheetReportData);

            }

            // Cleared before refilling so that a footer from an earlier call does not survive once
            // its column is dropped from updatingColumnList.
            if (dicList != null) dicList.Clear();
            foreach (var listItems in updatingColumnList)
            {




                if (list.Count > 0)
                {
                  
                 

                    // Matches by exact, case-sensitive property name. The property must hold a
                    // decimal: the cast throws InvalidCastException for any other type and
                    // NullReferenceException for null. Example: name "B2LibBal" with value
                    // 1200.50m stores "1200.50", because decimal keeps its scale and is formatted
                    // with the current culture.
                    object obj = _viewModel._summaryData;
                    System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();

                    foreach (System.Reflection.PropertyInfo property in properties)
                    {
                        if (property.Name.ToString() == listItems)
                        {

                            decimal val = (decimal)property.GetValue(obj, null);
                            string value = val.ToString();





                            // If a name appears twice in updatingColumnList, the first stored
                            // value is kept.
                            if (!dicList.ContainsKey(listItems))
                                dicList.Add(listItems, value);

                        }
                    }



                }
            }
        }

        void BranchWiseBalanceSheetReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Copies each branch's Id and Name into a selection item in BranchList order; an empty
        /// branch list gives an empty combo.
        /// </summary>
        List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            foreach (var item in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData data =
                    new ReportSelectionCommonMstData(item.Id, item.Name);
                list.Add(data);
            }
            return list;
        }
        /// <summary>
        /// Leaves every field null or zero and does not call InitializeComponent, so none of the
        /// grid, helper or list setup exists on an instance made this way.
        /// </summary>
        public BranchWiseBalanceSheetReportUC()
        {
        }
        /// <summary>
        /// Sends a bare Mst/MstData request to the master-details stored procedure and maps each
        /// child element of the returned XML to a CommonMstData. Each element must carry MstId,
        /// Name, ParentId and TypeId attributes: a missing attribute throws NullReferenceException,
        /// and a non-numeric id throws FormatException. A null or empty result yields an empty
        /// list.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> accountsTreelist = new List<CommonMstData>();

            XElement xele = new XElement("Mst", new XElement("MstData"));
            string result = dch.GetResultFromDataBase(SPName.GetMstDetailsByMstTypeId.ToString(), xele, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                foreach (var item in xEle.Elements())
                {
                    CommonMstData cmbData = new CommonMstData();
                    cmbData.Id = Convert.ToInt32(item.Attribute("MstId").Value);
                    cmbData.Name = item.Attribute("Name").Value;
                    cmbData.ParentId = Convert.ToInt32(item.Attribute("ParentId").Value);
                    cmbData.TypeId = int.Parse(item.Attribute("TypeId").Value);
                    accountsTreelist.Add(cmbData);
                }
            }

            return accountsTreelist;
        }

        /// <summary>
        /// Numbers rows from 1 in the header, so the row at index 0 shows "1". It uses the standard
        /// WPF DataGrid event args rather than the DevExpress grid's.
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        
        /// <summary>
        /// Adds grid columns and loads formula, group-by and condition settings from the saved
        /// configuration for this menu item. With no configuration, or an empty one, it uses the
        /// built-in default layout merged with the user-required columns. A configuration that has
        /// elements but no StandardColumns element adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configEle != null && configEle.HasElements)
            {
                foreach (var e in configEle.Elements())
                {
                    if (e.Name.ToString().Equals("StandardColumns"))
                    {

                        XElement XEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = XEle;
                        if (XEle != null && XEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns
                            (ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, XEle.Elements().ToList())
                            );
                            
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // Column elements, reached as root, then StandardColumns, then each
                            // Column.
                            dynamicReport.AddDataGridColumns
                                (ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())
                            );
                        }

                    }
                    else if (e.Name.ToString().Equals("FormulaColumn"))
                    {

                        // An empty FormulaColumn element is ignored, so FormulaEle keeps its
                        // earlier value, which is null on first use.
                        XElement FormulaEle1 = configEle.Element("FormulaColumn");
                        if (FormulaEle1 != null && FormulaEle1.HasElements)
                        {
                            FormulaEle = FormulaEle1;
                        }

                    }

                    else if (e.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is skipped.
                        foreach (var xele in e.Elements())
                        {
                            if (xele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xele);
                            }
                            else if (xele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xele);
                            }
                        }
                    }
                    else if (e.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(e);
                    }

                }
            }
            else
            {
                dynamicReport.AddDataGridColumns
                (ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())
                );
                
            }
        }



        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }
        List<string> columnList;

        public bool ViewReport()
        {
            return true;
        }
        /// <summary>
        /// Opens the print designer in test mode for this menu item, using three empty
        /// BalanceSheetReportData objects as sample data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pd = new NewPrintDesignHelper(_menuItemId,
             PrintMode.Test.ToString());
            pd.PrintDesignProcess(
               new  BalanceSheetReportData()
               , new BalanceSheetReportData()
              , new BalanceSheetReportData()
                , PrintMode.Test.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle,
                 _viewModel._summaryData, spOptions);
  }
        /// <summary>
        /// Passes the helper the default column list, the saved StandardColumns element (null when
        /// absent), FormulaEle, the summary object and the options panel, so header values and
        /// layout both reach the printout.
        /// </summary>
        bool PrintMechanism()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                     _viewModel._summaryData,
                     spOptions);
        }
        /// <summary>
        /// Exports finalList together with the view model's summary data source and the options
        /// panel, titled with the menu item name; the returned string is whatever the helper gives
        /// back.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForBranchWiseTrialBalanceNew(dynamicReport, finalList, _viewModel._summaryDataSource,
            _fmData.MenuItemName,
            _viewModel._summaryData, spOptions,_menuItemId);
        }
        /// <summary>
        /// Sends the grid's export with summary values by email, built from the same default
        /// columns, formula element and summary data that printing uses.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
                _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle,
            _fmData.MenuItemName,
            _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Stores the grid's current layout for this menu item, using the default column list as
        /// reference; returns true whenever the call completes.
        /// </summary>
        public bool SaveConfigSettings()
        {

            ConfigHelperForTrans cfg = new ConfigHelperForTrans();

            cfg.DynamicConfigurationInReportsLayOut(
                _fmData,
            this,
        dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        #endregion

        /// <summary>
        /// The default layout is an account column (RNo 0) followed by ten branch groups, B1 to
        /// B10. Each group has four amount columns in the order LibBal, LibTot, AssBal, AssTot,
        /// giving 41 columns numbered 0 to 40. Group n starts at RNo 4n-3, so B3 spans 9 to 12. The
        /// XML is parsed on every call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='LiabilitiesAccountName' ColumnName='Account' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='1' Binding='B1LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='2' Binding='B1LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='3' Binding='B1AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='4' Binding='B1AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='5' Binding='B2LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='6' Binding='B2LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='7' Binding='B2AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='8' Binding='B2AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='9' Binding='B3LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='10' Binding='B3LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='11' Binding='B3AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='12' Binding='B3AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='13' Binding='B4LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='14' Binding='B4LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='15' Binding='B4AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='16' Binding='B4AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='17' Binding='B5LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='18' Binding='B5LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='19' Binding='B5AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='20' Binding='B5AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='21' Binding='B6LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='22' Binding='B6LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='23' Binding='B6AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='24' Binding='B6AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='25' Binding='B7LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='26' Binding='B7LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='27' Binding='B7AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='28' Binding='B7AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='29' Binding='B8LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='30' Binding='B8LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='31' Binding='B8AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='32' Binding='B8AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='33' Binding='B9LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='34' Binding='B9LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='35' Binding='B9AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='36' Binding='B9AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='37' Binding='B10LibBal' ColumnName='Liabilities Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='38' Binding='B10LibTot' ColumnName='Liabilities Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='39' Binding='B10AssBal' ColumnName='Assets Bal' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='40' Binding='B10AssTot' ColumnName='Assets Tot' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(xml);
        }
        void ClearandAddNewRowForReportDataGrid()
        {
        }

        decimal stkValue;
        /// <summary>
        /// Maps a column name to its footer text. GetFilterList fills it and dgReport_CustomSummary
        /// reads it; a key with an empty value shows no custom total.
        /// </summary>
        Dictionary<string, string> dicList;

        /// <summary>
        /// Type-ahead for the branch combo, limited to the Branch master type and searched within
        /// BranchList.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> ints = new List<int>();
            ints.Add(Convert.ToInt32(MstTypeId.Branch));
            ch.comboCommonMstPreviewTextInput(ints,
                sender as ComboBox, e,(IEnumerable<Object>)_viewModel.BranchList, MasterType.Master);
        }

        /// <summary>
        /// Keyboard navigation for the same combo, using the same master type and branch list as
        /// the text handler.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> ints = new List<int>();
            ints.Add(Convert.ToInt32(MstTypeId.Branch));
            ch.ComboMastersPreviewKeyDown( ints,
        sender as ComboBox, e,(IEnumerable<Object>)_viewModel.BranchList, MasterType.Master,0);
        }
    }
}
