/*
 * Builds a balance sheet report in a DevExpress grid, placing liability rows and asset rows side
 * by side in one shared row list. The detailed and summary buttons call
 * DataGridValuesGettingProcess, which queries balances and opening balances, computes a FIFO stock
 * value into stkValue, and hands both results to ListLoadingProcess. That method fills
 * liabilitiesList and assetsList, adds opening and control account rows, and calls
 * ListAssignToDataGridProcess. It rolls totals up each account tree, reorders each side depth
 * first, merges the sides into the bound rows and writes footer strings that
 * dgReport_CustomSummary reads. stkValue must be set before the lists are loaded.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class BalanceSheetSummaryReportNewUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor. Its menu id and name drive the configuration
        /// lookups, export and email titles, and the print helper, and the object itself is stored
        /// in dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Chooses the fill step in ListAssignToDataGridProcess: true builds the summary rows and
        /// false builds the detailed rows. The two buttons set it before each run, and the scroll
        /// handler resets it to false.
        /// </summary>
        bool isSummary = false;
        /// <summary>
        /// Shared state for one report run. It holds the branch lists behind the combo, the bound
        /// row list _reportDataSource, the _summaryData footer object that the options panel is
        /// bound to, and the helpers that supply parent rows and indentation.
        /// </summary>
        BalanceSheetReportViewModel _viewModel = new BalanceSheetReportViewModel();
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Working list for the liability side. ListLoadingProcess replaces it at the start of each
        /// run, the Prepare and Get methods fill it, and LiabilityListFiltering swaps it for a
        /// reordered copy before the grid is filled.
        /// </summary>
        List<BalanceSheetReportData> liabilitiesList = new List<BalanceSheetReportData>();
        /// <summary>
        /// Working list for the asset side. It follows the same life cycle as liabilitiesList: it
        /// is replaced per run, filled while the XML is parsed, and then reordered by
        /// AssetsListFiltering.
        /// </summary>
        List<BalanceSheetReportData> assetsList = new List<BalanceSheetReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Holds the saved FormulaColumn section when it has child elements. Otherwise it stays
        /// null, and that null is passed on to the export and email helpers.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Filled from the GroupByKeys element of the saved configuration, and valuesList below
        /// from GroupByValues, both through the group-by helper.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The saved StandardColumns section, or null when no saved configuration exists.
        /// PrintMechanism passes it, together with the default column XML, to work out which
        /// columns to print.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Assigned in the constructor before ApplyingConfiguration runs, because every
        /// column-building call there merges these user-required columns with the standard ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        /// <summary>
        /// FIFO stock value computed by GetStkValue for the current run. PrepareAssetsList and
        /// GetAssetsReportDataList divide it by an inventory account's credit to revalue that
        /// account, so it must be ready before the lists are parsed.
        /// </summary>
        decimal stkValue = 0;
        /// <summary>
        /// Resource dictionary loaded from the component's style file. SetColorProcess takes the
        /// DevExpressDataGridCellStyle entry from it when restyling highlighted cells.
        /// </summary>
        ResourceDictionary MyStyle;
        /// <summary>
        /// Footer override strings keyed by field name, filled for the four Balance columns in
        /// ListAssignToDataGridProcess and read by dgReport_CustomSummary.
        /// </summary>
        Dictionary<string, string> dicList = new Dictionary<string, string>();
        /// <summary>
        /// Footer override strings for the four Total columns, keyed by field name. They are filled
        /// beside dicList and read after it in dgReport_CustomSummary.
        /// </summary>
        Dictionary<string, string> dicListInCC = new Dictionary<string, string>();
        /// <summary>
        /// Field names returned by UpdatingSummaryFields in the constructor.
        /// ListAssignToDataGridProcess walks these names to decide which footer overrides to
        /// create.
        /// </summary>
        List<string> columnList;
        #region Generated Functions
        /// <summary>
        /// Sets up the control in a fixed order: style dictionary, menu data, configured columns,
        /// account tree, branch lists, grid binding, summary fields and event handlers. Later steps
        /// read fields that earlier steps assign.
        /// </summary>
        public BalanceSheetSummaryReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            // Loaded once per control so that SetColorProcess can look the cell style up by key
            // without reloading the file.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml");
            _fmData = fmData;
            // Cached separately because the print helper and the email helper take the id on its
            // own.
            this._menuItemId = _fmData.MenuItemId;
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The configuration is applied before the grid's data source is bound, so the columns
            // exist first.
            this.ApplyingConfiguration();
            // Fetched from the database once per control instance through the GetBSAccountsList
            // query. A database failure here surfaces as an exception from the constructor.
            _viewModel.AccountsTreeList = AccountstreeList();
            // The options panel binds to the same _summaryData object that UpdateSummaryData
            // writes, so footer figures appear in the panel without any further assignment.
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // Built after BranchList is assigned, because GetComboCheckBoxBranchList copies every
            // entry of BranchList behind the leading "All" entry.
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Initial binding to _summaryDataSource. ListAssignToDataGridProcess later rebinds the
            // grid to _reportDataSource after each run.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // The same configuration lookup that ApplyingConfiguration already made. It is
            // repeated here to get the layout for the summary fields.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // The saved layout is used when one exists. Otherwise the built-in column XML below is
            // used.
            if (xele != null && xele.HasElements)
            {
                // The returned field names become columnList, which later limits which footer
                // overrides are created.
                columnList = ch.UpdatingSummaryFields(xele, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // The handler swaps in the precomputed footer strings whenever the grid recalculates
            // its totals.
            dynamicReport.dgReport.CustomSummary += new CustomSummaryEventHandler(dgReport_CustomSummary);
            dynamicReport.tableView1.ShowAutoFilterRow = false;
            dynamicReport.Tag = _fmData;
            // Focus handling is deferred to Loaded, so it runs only once the options panel is part
            // of a loaded visual tree.
            this.Loaded += BalanceSheetSummaryReportNewUC_Loaded;
        }
        /// <summary>
        /// This constructor neither calls InitializeComponent nor loads any configuration. The
        /// named controls, _fmData and the branch lists are therefore left unset by it.
        /// </summary>
        public BalanceSheetSummaryReportNewUC()
        {
        }
        private void BalanceSheetSummaryReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the options panel to the configuration helper once the control has loaded.
            ch.ControlFocusApplying(spOptions);
        }
        private void svDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling clears the summary flag. A later direct call to
            // DataGridValuesGettingProcess, made without a button, then builds the detailed view.
            this.isSummary = false;
        }
        /// <summary>
        /// Footer totals are replaced with the precomputed strings instead of the values the grid
        /// sums itself. An empty value leaves the grid's own total in place.
        /// </summary>
        private void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            // Summary items of any other type give a null here and are left to the grid's own
            // calculation.
            GridSummaryItem item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    // Every entry is scanned with no early exit. A match needs the exact,
                    // case-sensitive field name.
                    foreach (KeyValuePair<string, string> kp in dicList)
                    {
                        if (item.FieldName.Equals(kp.Key))
                        {
                            if (!string.IsNullOrEmpty(kp.Value))
                            {
                                e.TotalValue = kp.Value;
                            }
                        }
                    }
                }
                // dicListInCC is checked after dicList, so for a field present in both its value
                // would be the one kept. As the dictionaries are filled now, Balance and Total
                // names never overlap.
                if (dicListInCC != null)
                {
                    foreach (KeyValuePair<string, string> kp in dicListInCC)
                    {
                        if (item.FieldName.Equals(kp.Key))
                        {
                            if (!string.IsNullOrEmpty(kp.Value))
                            {
                                e.TotalValue = kp.Value;
                            }
                        }
                    }
                }
            }
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows "1" and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            // A fresh list is created on every call, so every Selected flag starts cleared.
            // ClearingReportValues relies on this to reset the branch choice.
            List<ReportSelectionCommonMstData> lst = new List<ReportSelectionCommonMstData>();
            // Id 0 stands for "All" and must stay at index 0, because selection checks read [0].
            lst.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in _viewModel.BranchList)
            {
                // Only the Id and Name of each branch are copied into the combo entry.
                ReportSelectionCommonMstData dataObj = new ReportSelectionCommonMstData(data.Id, data.Name);
                lst.Add(dataObj);
            }
            return lst;
        }
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> MyList = new List<CommonMstData>();
            // The request carries only an empty MstData element. The query type passed with it
            // selects the accounts to return.
            XElement Xml = new XElement("Mst", new XElement("MstData"));

            string result = dch.GetResultFromDataBase(SPName.MstTables.ToString(), Xml, TransType.GetBSAccountsList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A malformed result makes XElement.Parse throw. Nothing in this method catches
                // that, so the constructor fails.
                XElement xeleChilds = XElement.Parse(result);
                {
                    foreach (XElement xele in xeleChilds.Elements())
                    {
                        CommonMstData commonmstData = new CommonMstData();
                        // Each child must carry MstId, Name, ParentId and TypeId. A missing
                        // attribute throws NullReferenceException and a non-numeric value throws
                        // FormatException.
                        commonmstData.Id = Convert.ToInt32(xele.Attribute("MstId").Value);
                        commonmstData.Name = xele.Attribute("Name").Value;
                        commonmstData.ParentId = Convert.ToInt32(xele.Attribute("ParentId").Value);
                        commonmstData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                        MyList.Add(commonmstData);
                    }
                }
            }
            return MyList;
        }
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.GenMaster_All));
            // Typed text is matched against BranchList with the GenMaster_All type filter, so the
            // combo searches branches.
            this.ch.comboCommonMstPreviewTextInput(typeIdsList, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches);
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.GenMaster_All));
            // Key handling uses the same branch list and type filter as the text-input handler,
            // and its last argument is 0.
            this.ch.ComboMastersPreviewKeyDown(typeIdsList, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branches, 0);
        }
        private void ApplyingConfiguration()
        {
            // Reads the same saved configuration the constructor reads again later. When none
            // exists, only the else branch runs and the default columns are added.
            XElement reqDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (reqDataXele != null && reqDataXele.HasElements)
            {
                foreach (XElement xe in reqDataXele.Elements())
                {
                    // The loop branches on element name. Elements with any other name are ignored.
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // The section is read again by name, so only the first StandardColumns
                        // element counts.
                        XElement tableXele = reqDataXele.Element("StandardColumns");
                        // Kept for printing even when the section is empty; in that case the
                        // default columns are shown.
                        configColumnsListXEle = tableXele;
                        if (tableXele != null && tableXele.HasElements)
                        {
                            // The saved Column elements, merged with the user-required columns,
                            // become the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tableXele.Elements().ToList()));
                           }
                        else
                        {
                            // The default XML nests Column elements under StandardColumns under
                            // the root, so two Elements() calls reach the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                          }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        // As with StandardColumns, the lookup by name means that only the first
                        // FormulaColumn element is used.
                        XElement innerEle = reqDataXele.Element("FormulaColumn");
                        if (innerEle != null && innerEle.HasElements)
                        {
                            FormulaEle = innerEle;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. A repeated child
                        // replaces the list built from an earlier one.
                        foreach (XElement xeleIn in xe.Elements())
                        {
                            if (xeleIn.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleIn);
                            }
                            else if (xeleIn.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleIn);
                            }

                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        // A later Conditions element would replace the list built from an earlier
                        // one.
                        conditionsList = gbh.GetConditionsDataList(xe);

                    }
                }
            }
            else
            {
                // Without saved configuration, the default ten columns plus the user-required
                // columns are added.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
             }
        }
        #endregion

        #region Print Preview
        public void PrintDesign()
        {

        }
        public bool PrintReport()
        {
            // The result of the print mechanism is passed straight back to the IReport caller.
            return PrintMechanism();
        }

        #region PrintMechanism
        private bool PrintMechanism()
        {
            bool IsPrinter = false;
            // A new print helper is created for each print, keyed by the cached menu id.
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            // Printing needs rows to be loaded first.
            if (_viewModel._reportDataSource != null && _viewModel._reportDataSource.Count > 0)
            {
                 // configColumnsListXEle is null when no saved layout exists. The default column
                 // XML is passed alongside it in every case.
                 List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The footer object is passed in two argument positions, and the bound row list is
                // printed.
                IsPrinter = nph.PrintProcessForReports(_viewModel._summaryData, _viewModel._reportDataSource, _viewModel._summaryData, true, visibleColumnsList);
             }
            else { msh.MessageBox(MessageType.Error, "Please Select Body."); }
            // Stays false when there were no rows to print, after the error message has been
            // shown.
            return IsPrinter;
        }

        #endregion

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }
        #endregion

        #region Export Functionality
        public string ExportReport()
        {
            // Export reads the grid, the _summaryDataSource list, the default column XML,
            // FormulaEle, the menu name, the footer object and the options panel.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
           }
        #endregion

        #region EMAIL FUCNTIONS
        public bool EmailReport(XElement xele)
        {
            // Email takes the same inputs as export plus the cached menu id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        #region View Report

        public bool ViewReport()
        {
            return true;
        }
        #endregion

        #region AdvPrint
        public bool AdvPrintReport()
        {
            return true;
        }
        #endregion

        #region To Save Dynamic Configuration in ReportsLayOut
        public bool SaveConfigSettings()
        {
            // This local variable hides the class field of the same name and has a different
            // helper type. The current grid layout is saved against the default column XML, and
            // the method returns true either way.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        public void RefreshReport()
        {

        }

        #region GetColumnXElementList
        /// <summary>
        /// This is the default layout: liabilities in RNo 0–4 and assets in RNo 5–9, with the InCC
        /// columns hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Ten columns, liabilities first and then assets, with the InCC amounts hidden. Each
            // Binding is a property name that the footer code compares against by reflection.
            string strProductXml = "<ReportConfigurationData>"
                                  + " <StandardColumns><Column RNo='0' Binding='LiabilitiesAccountName' ColumnName='Liabilities Account' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                                                                + "<Column RNo='1' Binding='LiabilitiesBalance' ColumnName='Liabilities Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='2' Binding='LiabilitiesBalanceInCC' ColumnName='Liabilities Balance InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='3' Binding='LiabilitiesTotal' ColumnName='Liabilities Total' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='4' Binding='LiabilitiesTotalInCC' ColumnName='Liabilities Total InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='5' Binding='AssetsAccountName' ColumnName='Assets Account' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                                                                + "<Column RNo='6' Binding='AssetsBalance' ColumnName='Assets Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='7' Binding='AssetsBalanceInCC' ColumnName='Assets Balance InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='8' Binding='AssetsTotal' ColumnName='Assets Total' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />"
                                                                                + "<Column RNo='9' Binding='AssetsTotalInCC' ColumnName='Assets Total InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns></ReportConfigurationData>  ";
            // The string is parsed on every call, so each caller gets its own tree and can change
            // it without affecting others.
            return XElement.Parse(strProductXml);

        }
        #endregion

        #region DataGrid Object Values Getting Process

        private void btnDetailedView_Click(object sender, RoutedEventArgs e)
        {
            // The detailed view is chosen before the shared loading path runs.
            isSummary = false;
            DataGridValuesGettingProcess();
        }
        private void btnSummaryView_Click(object sender, RoutedEventArgs e)
        {
            // The summary view is chosen before the same loading path runs.
            isSummary = true;
            DataGridValuesGettingProcess();
        }
        /// <summary>
        /// Runs one full report refresh. It validates the date and the branch choice, queries both
        /// result sets, computes the stock value, then loads and binds the lists.
        /// </summary>
        public void DataGridValuesGettingProcess()
        {
            try
            {
                // A missing date stops the run with a message, and the current grid content is
                // left as it was.
                if (dpAsAt.SelectedDate != null)
                {
                    // stkValue is reset on each run, so a non-FIFO company never carries over a
                    // value from an earlier run.
                    stkValue = 0;
                    XElement inputXml = new XElement("ReportData");

                    // result receives the liabilities and assets balances, and strResult receives
                    // the opening balances. ListLoadingProcess needs both to be non-empty.
                    string result = string.Empty, strResult = string.Empty;
                    // Includes the "All" entry when it is checked. An empty selection stops the
                    // run with a message.
                    List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                    if (selBranchList != null && selBranchList.Count > 0)
                    {
                        XElement xml = new XElement("ReportData");
                        // The date is sent as yyyy-MM-dd. The menu ids that follow tell the query
                        // which transaction types to include.
                        XElement optionsXml = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                        // The options element is attached before its children are added. Because
                        // it is the same object, the later additions still appear in the request.
                        xml.Add(optionsXml);
                        // Seventeen InputMenuData elements follow in a fixed order, one per
                        // transaction menu id.
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.JournalVoucher))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.StockAdjustment))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.DayStockAdjustment))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.StockJournal))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PDC))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.FiscalYearClosing))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.Purchase))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PurchaseGrn))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.Grn))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PurchaseInvoice))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PurchaseGRV))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SalesInvoice))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.Sales))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.Dispatch))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SalesGRV))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SalesReturn))));
                        optionsXml.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.DispatchReturn))));
                        // With "All" checked, no branch filter is sent. Otherwise each selected
                        // branch is added as a MstData element before the branch-wise queries run.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
                        {
                            // With "All" checked, the all-branches variants of both queries are
                            // used and no MstData element is added.
                            strResult = dch.GetResultFromDataBase(SPName.MstTables.ToString(), xml, TransType.GetBalanceSheetOpeningBaances.ToString());
                            result = dch.GetResultFromDataBase(SPName.MstTables.ToString(), xml, TransType.GetLiabilitiesAndAssestList.ToString());
                         }
                        else
                        {
                            // "All" is unchecked here, so only real branch ids are sent, one
                            // MstData element each.
                            foreach (ReportSelectionCommonMstData coitem in selBranchList)
                            {
                                XElement dataXele = new XElement("MstData", new XAttribute("BranchId", coitem.Id));
                                optionsXml.Add(dataXele);
                            }
                            // The branch-wise variants of the two queries receive the same request
                            // with the branch elements attached.
                            strResult = dch.GetResultFromDataBase(SPName.MstTables.ToString(), xml, TransType.GetBalanceSheetOpeningBaancesList.ToString());
                            result = dch.GetResultFromDataBase(SPName.MstTables.ToString(), xml, TransType.GetLiabilitiesAndAssestListBranchWise.ToString());
                         }
                        // The stock value is computed before the lists are loaded, because
                        // PrepareAssetsList and GetAssetsReportDataList read stkValue.
                        GetStkValue(selBranchList);

                        // Parsing, side assignment, roll-up and grid binding all happen inside
                        // this call.
                        ListLoadingProcess(result, strResult);
                    }
                    else { msh.MessageBox(MessageType.Error, "Please Select Branch."); }
                }
                else
                {
                    // A missing date is reported with a message. Any exception thrown in this
                    // method ends the run with no message, because the outer catch is empty.
                    msh.MessageBox(MessageType.Error, "Please Select AsAt Date.");
                }
           }
            catch { }
        }

        /// <summary>
        /// Sets stkValue only when the company's valuation setting equals 2. Otherwise stkValue
        /// keeps the 0 set by the caller.
        /// </summary>
        public void GetStkValue(List<ReportSelectionCommonMstData> selBranchList)
        {
            int StkValuation = 0;
            // Company information is fetched on every run. An empty result gives an empty element,
            // so the loop below finds nothing.
            XElement compInfo = GetCompanyInfoDataXEle();
            List<string> lst = new List<string>();
            // Only the first company-info element that has StkValuation is used.
            foreach (XElement xele in compInfo.Elements())
            {
                if (xele.Attribute("StkValuation") != null)
                {
                    // A non-numeric StkValuation value throws FormatException here.
                    StkValuation = Convert.ToInt32(xele.Attribute("StkValuation").Value);
                    break;
                }
            }
            // Stock valuation method 2 triggers the FIFO calculation. For any other value stkValue
            // stays 0.
            if (StkValuation == 2)
            {
                // The login option chooses between a company-wide calculation without branch
                // filters and a calculation limited to the branches.
                if (LoginUserOptions.EnableCompanyWiseStockValuation == true) GetStockValuationCompanyWise();
                else GetStockValuation(selBranchList);
            }
        }
        #region GetStockValuation

        private void GetStockValuation(List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement inputXml = new XElement("ReportData");
            // This request names its date attribute AsAtDate and uses the yyyy-MM-dd format. The
            // date must be set, because Value on a null date throws.
            XElement optionsXml = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            // The helper fills optionsXml before any branch elements are added to it.
            new StockValuationFIFOHelper().InputMenuXELementPreparation(optionsXml);
            // With "All" checked, every branch the user can access is listed explicitly, rather
            // than no branch filter being sent.
            if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
            {
                // Every branch the user can access is listed here, including any that are not
                // ticked in the combo.
                foreach (CommonMstData branchData in _viewModel.BranchList)
                {
                    XElement dataXele1 = new XElement("OptionsData", new XAttribute("BranchId", branchData.Id));
                    optionsXml.Add(dataXele1);
                }
                inputXml.Add(optionsXml);
            }
            else
            {
                // Only the ticked branches are sent, one OptionsData element each.
                foreach (ReportSelectionCommonMstData branchData in selBranchList)
                {
                    XElement dataXele = new XElement("OptionsData", new XAttribute("BranchId", branchData.Id));
                    optionsXml.Add(dataXele);
                }
                inputXml.Add(optionsXml);
            }
            // Input rows and output rows come from two different procedures but share the same
            // request. Cast throws if any returned item is not a StockValuationReportData.
            List<StockValuationReportData> InputFilterList = dch.GetReportDataList(SPName.StockTransaction.ToString(), inputXml, TransType.StckValuationInput.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> OutputFilterList = dch.GetReportDataList(SPName.RMStage.ToString(), inputXml, TransType.StkValuationOutput.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> ResultList = new List<StockValuationReportData>();
            // With no input rows, or no FIFO result, stkValue keeps the 0 set earlier in the run.
            if (InputFilterList != null && InputFilterList.Count > 0)
            {
                if (OutputFilterList != null)
                {
                   // A null output list skips the matching, so ResultList stays empty and stkValue
                   // is left at 0.
                   ResultList = new StockValuationFIFOHelper().GetFinalListDataByBalance(InputFilterList, OutputFilterList);
                }
                if (ResultList != null && ResultList.Count > 0)
                {
                    // The Select call runs only for its side effect: ToList forces each Value to
                    // be set to InputQty × Price. Example: 10 × 2.5 gives 25.
                    ResultList.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                    // stkValue is the sum of the row values. Example: rows valued 25 and 40 give
                    // 65.
                    stkValue = ResultList.Sum(x => x.Value);
                }
            }
        }


        private void GetStockValuationCompanyWise()
        {
            // Company-wide variant: the request carries no branch elements and both lists come
            // from GlobalTables.
            XElement inputXml = new XElement("ReportData");
            XElement optionsXml = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            new StockValuationFIFOHelper().InputMenuXELementPreparation(optionsXml);
            inputXml.Add(optionsXml);
            List<StockValuationReportData> InputFilterList = dch.GetReportDataList(SPName.GlobalTables.ToString(), inputXml, TransType.StckValuationInput.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> OutputFilterList = dch.GetReportDataList(SPName.GlobalTables.ToString(), inputXml, TransType.StkValuationOutput.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> ResultList = new List<StockValuationReportData>();
            if (InputFilterList != null && InputFilterList.Count > 0)
            {
                if (OutputFilterList != null)
                {
                    // The helper's company-wide matching is used instead of the branch-wise one.
                    ResultList = new StockValuationFIFOHelper().GetCompanyWiseFinalListDataByBalance(InputFilterList, OutputFilterList);
                }
                if (ResultList != null && ResultList.Count > 0)
                {
                    // Same side-effect pattern as the branch-wise method: ToList forces each Value
                    // to be set before the Sum reads it.
                    ResultList.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                    stkValue = ResultList.Sum(x => x.Value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Changes the input items in place (ReducedQty, InputBalQty, OutputBalQty and sometimes
        /// InputQty). The returned list holds those same objects, not copies.
        /// </summary>
        public List<StockValuationReportData> GetFinalListData(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> outPutResultList = new List<StockValuationReportData>();
            // Input lots are matched to outflows per product and bin, and the output quantity is
            // used up across the lots in list order. Example: output 15 against lots 10 and 8
            // gives balances 0 and 3.
            List<string> tempBinList = inputFilterList.Select(x => x.StorageBin).Distinct().ToList();
            // Bins are taken from input rows only, so a bin that appears only in output rows is
            // never visited.
            List<string> tempInputProductList = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> tempOutPutProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            tempInputProductList.AddRange(tempOutPutProductList);
            // Products from both lists without duplicates, so a product that only appears in
            // outputs still gets a pass.
            List<string> tempFinalProductList = tempInputProductList.Distinct().ToList();
            foreach (string indata in tempFinalProductList)
            {
                // When there are no output rows at all, the input list is returned as it is.
                if (outputFilterList.Count > 0)
                {
                    // Every bin is checked for every product, including combinations that have no
                    // rows at all.
                    foreach (string bin in tempBinList)
                    {
                        List<StockValuationReportData> tempInputList = inputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                        if (tempInputList != null && tempInputList.Count > 0)
                        {
                            // Output rows are filtered by the same product and bin pair as the
                            // input lots.
                            List<StockValuationReportData> tempOutputList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (tempOutputList != null && tempOutputList.Count > 0)
                            {
                                // Only the first matching output row's Qty is consumed. Any later
                                // output rows for this product and bin are not added in.
                                decimal outputtempqty = tempOutputList[0].Qty;
                                foreach (StockValuationReportData item in tempInputList)
                                {
                                    // Output larger than the lot: the lot is used up and the rest
                                    // carries over. Example: 15 against a lot of 10 leaves 5 for
                                    // the next lot.
                                    if (outputtempqty > item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = outputtempqty - item.InputQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty < item.InputQty)
                                    {
                                        // Output smaller than the lot: the lot keeps the
                                        // difference. Example: 5 left against a lot of 8 sets
                                        // InputBalQty and InputQty to 3 and the carry to 0. Later
                                        // lots then pass through this branch unchanged.
                                        item.ReducedQty = outputtempqty;
                                        item.InputBalQty = item.InputQty - outputtempqty;
                                        item.OutputBalQty = 0;
                                        item.InputQty = item.InputBalQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty == item.InputQty)
                                    {
                                        // An exact match uses up the lot and leaves nothing to
                                        // carry.
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = 0;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                }
                                List<StockValuationReportData> TempBalanceQtyList = new List<StockValuationReportData>();
                                // Lots that still hold stock are returned. Fully used lots are
                                // dropped.
                                TempBalanceQtyList = tempInputList.Where(x => !x.InputBalQty.Equals(0)).ToList();
                                if (TempBalanceQtyList.Count == 0)
                                {
                                    // If the output exceeds every lot, the first lot is returned
                                    // with the shortfall as a negative quantity, e.g. output 20
                                    // against 10 and 8 gives -2.
                                    if (outputtempqty != 0)
                                    {
                                        // Every lot in the group receives the negative shortfall,
                                        // but only the first lot is added to the result.
                                        tempInputList.Select(x => { x.InputBalQty = -outputtempqty; return x; }).ToList();
                                        tempInputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                        outPutResultList.Add(tempInputList[0]);

                                    }
                                }
                                else
                                {
                                    // Only the remaining lots are returned, with InputQty reduced
                                    // where a lot was partly used.
                                    outPutResultList.AddRange(TempBalanceQtyList);
                                }
                            }
                            else
                            {
                                // With no output for this product and bin, all lots are returned
                                // with their quantities unchanged.
                                outPutResultList.AddRange(tempInputList);
                            }
                        }
                        // tempInputList comes from ToList and is never null, so only its count
                        // matters here.
                        if (tempInputList.Count == 0)
                        {
                            List<StockValuationReportData> tempOutputList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (tempOutputList != null && tempOutputList.Count > 0)
                            {
                                // Outflows with no input lot are returned as negative quantities.
                                tempOutputList.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                                tempOutputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                // Only the first output row is added, carrying its negated
                                // quantity.
                                outPutResultList.Add(tempOutputList[0]);
                            }
                        }
                    }
                }
                else
                {
                    // When there are no outputs at all, the loop returns on the first product.
                    // With no products at all, the empty result list is returned instead.
                    return inputFilterList;
                }
            }
            return outPutResultList;
        }

        // This Function is used for calculation of Balacne.
        public List<StockValuationReportData> GetFinalListDataComapnyWiseStockValuation(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            // This is the same FIFO matching as GetFinalListData, but per product only, without
            // storage bins.
            List<StockValuationReportData> outPutResultList = new List<StockValuationReportData>();
            // Products from both lists are merged without duplicates. Bins are not read at all on
            // this path.
            List<string> tempInputProductList = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> tempOutPutProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            tempInputProductList.AddRange(tempOutPutProductList);
            List<string> tempFinalProductList = tempInputProductList.Distinct().ToList();
            foreach (string indata in tempFinalProductList)
            {
                if (outputFilterList.Count > 0)
                {
                    // Lots are grouped by product only, so all bins of a product share one
                    // consumption pass.
                    List<StockValuationReportData> tempInputList = inputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                    if (tempInputList != null && tempInputList.Count > 0)
                    {
                        List<StockValuationReportData> tempOutputList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (tempOutputList != null && tempOutputList.Count > 0)
                        {
                            // Only the first output row for the product is consumed, as in the
                            // per-bin version.
                            decimal outputtempqty = tempOutputList[0].Qty;
                            foreach (StockValuationReportData item in tempInputList)
                            {
                                if (outputtempqty > item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = outputtempqty - item.InputQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty < item.InputQty) 
                                {
                                    item.ReducedQty = outputtempqty;
                                    item.InputBalQty = item.InputQty - outputtempqty;
                                    item.OutputBalQty = 0;
                                    item.InputQty = item.InputBalQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty == item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = 0;
                                    outputtempqty = item.OutputBalQty;
                                }
                            }
                            List<StockValuationReportData> TempBalanceQtyList = new List<StockValuationReportData>();
                            // Lots with a non-zero balance are kept. Fully used lots are dropped.
                            TempBalanceQtyList = tempInputList.Where(x => !x.InputBalQty.Equals(0)).ToList();
                            if (TempBalanceQtyList.Count == 0)
                            {
                                if (outputtempqty != 0)
                                {
                                    tempInputList.Select(x => { x.InputBalQty = -outputtempqty; return x; }).ToList();
                                    tempInputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                    outPutResultList.Add(tempInputList[0]);
                                }
                            }
                            else
                            {
                                outPutResultList.AddRange(TempBalanceQtyList);
                            }
                        }
                        else
                        {
                            // A product with no outputs keeps all its lots unchanged.
                            outPutResultList.AddRange(tempInputList);
                        }
                    }
                    if (tempInputList.Count == 0)
                    {
                        // A product with outputs but no lots appears once, with a negative
                        // quantity.
                        List<StockValuationReportData> tempOutputList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (tempOutputList != null && tempOutputList.Count > 0)
                        {
                            tempOutputList.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                            tempOutputList.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                            outPutResultList.Add(tempOutputList[0]);
                        }
                    }
                }
                else
                {
                    return inputFilterList;
                }
            }
            return outPutResultList;
        }

        #region GetCompanyInfoDataXEle

        private XElement GetCompanyInfoDataXEle()
        {
            // An empty CompanyInfo element is returned when there is no result, so the caller's
            // loop simply finds no valuation setting.
            XElement inputXml = new XElement("CompanyInfo");
            // The request is the empty CompanyInfo element, sent to the MasterObjects procedure.
            string result = dch.GetResultFromDataBase(SPName.MasterObjects.ToString(), inputXml, TransType.GetCompanyInfo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // A malformed result throws here, and the exception reaches the empty catch in
                // DataGridValuesGettingProcess.
                return XElement.Parse(result);
            }
            return inputXml;
        }
        #endregion

        /// <summary>
        /// Turns the two query results into liabilitiesList and assetsList, adds opening and
        /// control-account rows, then binds the grid. Any exception is reported in a message box
        /// and leaves the lists as far as they were built.
        /// </summary>
        public void ListLoadingProcess(string result, string strResult)
        {
            try
            {
                // The grid is detached and both side lists are replaced before parsing, so nothing
                // from the previous run is reused.
                dynamicReport.dgReport.ItemsSource = null;
                _viewModel._reportDataSource = new List<BalanceSheetReportData>();
                liabilitiesList = new List<BalanceSheetReportData>();
                assetsList = new List<BalanceSheetReportData>();
                // Both the balances result and the opening-balances result must be present.
                // Otherwise the form is reset.
                if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(strResult))
                {
                    // Only the balances result is parsed here. strResult is parsed further down,
                    // after the side lists are built.
                    XElement dataXEle = XElement.Parse(result);

                    List<XElement> xeleList = dataXEle.Elements().ToList();
                    decimal openingBlnce = 0, openingBlnceInCC = 0;

                    // A root with no child elements skips everything and leads to the reset below.
                    if (dataXEle.HasElements)
                    {
                        #region LiabilitiesAndAssetList

                        // With negative balances shown, each side is read as sent. Otherwise
                        // accounts may move sides depending on their sign.
                        if (LoginUserOptions.ShowNegativeBalancesInBS)
                        {
                            // In this mode each section's list is replaced by a newly built list,
                            // and accounts stay on the side they were sent under.
                            foreach (XElement xele in dataXEle.Elements())
                            {
                                if (xele.Name == "Liabilities")
                                {
                                    // GetReportDataList returns a new list, so anything already in
                                    // liabilitiesList is replaced.
                                    liabilitiesList = GetReportDataList(xele);
                                }
                                else if (xele.Name == "Assets")
                                {
                                    assetsList = GetAssetsReportDataList(xele);
                                }
                            }
                        }
                        else
                        {
                            // These tracking lists are created once per run and passed into every
                            // parent lookup for both sections.
                            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
                            List<CommonMstData> newAssetsParentsList = new List<CommonMstData>();
                            foreach (XElement xele in dataXEle.Elements())
                            {
                                if (xele.Name == "Liabilities")
                                {
                                    // true marks the liabilities section. The sign of each
                                    // account's balance can still move it to the asset side.
                                    GetLiabilitiesAndAssetsDataList(xele, true, newLiabilityParentsList, newAssetsParentsList);
                                }
                                else if (xele.Name == "Assets")
                                {
                                    GetLiabilitiesAndAssetsDataList(xele, false, newLiabilityParentsList, newAssetsParentsList);
                                }
                            }
                        }
                        
                        #endregion
                        // The sign of the opening control balance decides the side: a positive
                        // amount goes to assets and a negative amount goes to liabilities as its
                        // absolute value. Id -99 marks this line so that later steps can find it.
                        openingBlnce = GetOpeningControlAccountBalance(out openingBlnceInCC);
                        if (openingBlnce > 0)
                        {
                            BalanceSheetReportData liaData = new BalanceSheetReportData();
                            liaData.AssetsAccountName = "  Opening Balances Control Account";
                            // GroupId 1 lets this row pass the filter used by the roll-up methods.
                            liaData.AssetsAccount.GroupId = 1;
                            liaData.AssetsAccount.Id = -99;
                            // The Assets root as parent places this row in that root's subtree
                            // during reordering and roll-up.
                            liaData.AssetsAccount.ParentId = Convert.ToInt32(MstTypeId.Assets) ;
                            liaData.AssetsBalance = openingBlnce;
                            liaData.AssetsTotal = openingBlnce;
                            liaData.AssetsBalanceInCC = openingBlnceInCC;
                            liaData.AssetsTotalInCC = openingBlnceInCC;
                            assetsList.Add(liaData);
                        }
                        else if (openingBlnce < 0)
                        {
                            // A negative opening balance is shown as a liability. Example: -500
                            // appears as 500.
                            BalanceSheetReportData asData = new BalanceSheetReportData();
                            asData.LiabilitiesAccountName = "  Opening Balances Control Account";
                            asData.LiabilitiesAccount.GroupId = 1;
                            asData.LiabilitiesAccount.Id = -99;
                            asData.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.LIABILITIES);
                            asData.LiabilitiesBalance = Math.Abs(openingBlnce);
                            asData.LiabilitiesTotal = Math.Abs(openingBlnce);
                            asData.LiabilitiesBalanceInCC = Math.Abs(openingBlnceInCC);
                            asData.LiabilitiesTotalInCC = Math.Abs(openingBlnceInCC);
                            // This row carries the -99 id that the control-account step below
                            // looks for.
                            liabilitiesList.Add(asData);
                        }
                        
                        decimal controlBaln = 0, controlBalnInCC = 0;
                        // The control balance is assets minus liabilities. Example: assets 1000
                        // and liabilities 900 give 100, which is then put on every control-account
                        // row.
                        decimal controlBalance = GetControlAccountListBalance(assetsList, liabilitiesList, out controlBalnInCC);
                        // A malformed opening-balances result throws here and is caught with a
                        // message box.
                        XElement Xml = XElement.Parse(strResult);
                        // Every control row gets the same control balance and InCC balance,
                        // computed from the two lists as they stand here.
                        List<BalanceSheetReportData> controlAccountList = GetReportDataListForControlAccounts(Xml, controlBalance, controlBalnInCC);
                        if (controlAccountList != null && controlAccountList.Count > 0)
                        {
                            // The placeholder -99 row is considered only when one of the two
                            // control balances is non-zero.
                            if (liabilitiesList != null && (controlBalance != 0 || controlBalnInCC != 0))
                            {
                                // When a placeholder control row (-9) exists but no -99 row does,
                                // an empty -99 row is added. This gives the placeholder a parent,
                                // since its ParentId was set to -99.
                                if (liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(-99)).Count() == 0 && controlAccountList.Where(x => x.LiabilitiesAccount.Id.Equals(-9)).Count() > 0)
                                {
                                    // This placeholder has no balances, so it only provides a
                                    // parent for the -9 row.
                                    BalanceSheetReportData asData = new BalanceSheetReportData();
                                    asData.LiabilitiesAccountName = "  Opening Balances Control Account";
                                    asData.LiabilitiesAccount.GroupId = 1;
                                    asData.LiabilitiesAccount.Id = -99;
                                    asData.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.LIABILITIES);
                                    liabilitiesList.Add(asData);
                               
                                }
                            }


                            // The liabilities list is rebuilt so that control-account rows come
                            // first. An existing row whose trimmed name matches one already
                            // present is skipped, so a name appears only once.
                            List<BalanceSheetReportData> tempLiabiltiesList = liabilitiesList;
                            // The old list is copied in after the control rows, so control-account
                            // names take precedence in the check that follows.
                            liabilitiesList = new List<BalanceSheetReportData>();
                            liabilitiesList.AddRange(controlAccountList);
                            foreach (BalanceSheetReportData tList in tempLiabiltiesList)
                            {
                                // Names are compared after trimming, so the same account with
                                // different indentation counts as a duplicate.
                                List<BalanceSheetReportData> retList = liabilitiesList.Where(x => x.LiabilitiesAccountName.Trim().Equals(tList.LiabilitiesAccountName.Trim())).ToList();
                                if (retList != null && retList.Count > 0)
                                {
                                    continue;
                                }
                                else
                                {

                                    liabilitiesList.Add(tList);
                                }
                            }
                        }
                        // Runs only when the balances result had elements. Roll-up, reordering,
                        // filling and footer updates all happen there.
                        ListAssignToDataGridProcess();

                    }
                    // When there are no rows, the form is reset. This also resets the branch
                    // selection and the date.
                    if (_viewModel._reportDataSource.Count == 0)
                    {
                        ClearingReportValues();
                    }
                }
                else
                {
                    // A missing result string resets the form, including the branch selection and
                    // the date.
                    ClearingReportValues();
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown, and the grid keeps whatever state it had
                // reached.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Reads the grandchildren of the opening-balances result, one per AccountId, and builds
        /// control rows, each preceded by the parent rows the view model returns.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataListForControlAccounts(XElement dataXEle, decimal controlBalance, decimal controlBalanceInCC)
        {
            List<BalanceSheetReportData> reportDataList = new List<BalanceSheetReportData>();
            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements().Elements())
            {
                BalanceSheetReportData rData = new BalanceSheetReportData();
                rData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                // The master record supplies the name. An Id of 0 marks a failed lookup and is
                // handled next.
                rData.LiabilitiesAccountName = rData.LiabilitiesAccount.Name;
                // An account id of 0 means no master record was found. The row is then relabelled
                // as a generic control account with id -9 under parent -99.
                if (rData.LiabilitiesAccount.Id == 0)
                {
                    // Parent -99 links this row to the opening-balances row added in
                    // ListLoadingProcess.
                    rData.LiabilitiesAccount.ParentId = -99;
                    rData.LiabilitiesAccount.Id = -9;
                    rData.LiabilitiesAccountName = " Control Account";
                }
                if (xele.Attribute("TypeId") != null) rData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                // The balance comes from the caller, not from the XML, so every control row shows
                // the same figure.
                rData.LiabilitiesBalance = controlBalance;
                rData.LiabilitiesBalanceInCC = controlBalanceInCC;
                // When both balances are zero, the row and its parents are left out.
                if (rData.LiabilitiesBalance != 0 || rData.LiabilitiesBalanceInCC != 0)
                {
                    // The parent rows come before the row itself, so headings sit above the
                    // account.
                    List<BalanceSheetReportData> liaData = _viewModel.GetLiabilitiesParentData(rData, newLiabilityParentsList);
                    foreach (BalanceSheetReportData item in liaData)
                    {
                        if (item.LiabilitiesAccount.ParentId == 0)
                        {
                            // A ParentId of 0 is replaced by the TypeId, so that the tree walks
                            // can attach this parent row.
                            item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                        }

                        // The indentation prefix comes from the account's place in the tree and is
                        // placed in front of the name.
                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);
                        item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;
                        reportDataList.Add(item);
                    }
                    string empSpaces = _viewModel.ApplyEmptySpaces(rData.LiabilitiesAccount, string.Empty);
                    rData.LiabilitiesAccountName = empSpaces + rData.LiabilitiesAccountName;
                    // Each row added here ends up ahead of the ordinary liability rows when
                    // ListLoadingProcess rebuilds the list.
                    reportDataList.Add(rData);
                }
            }
            return reportDataList;
        }

        private decimal GetControlAccountListBalance(List<BalanceSheetReportData> assetsList, List<BalanceSheetReportData> liabilitiesList, out decimal controlBlnceInCC)
        {
            decimal balance = 0;
            controlBlnceInCC = 0;
            decimal liaBalance = 0;
            decimal liaBalanceInCC = 0;
            decimal assBalance = 0;
            decimal assBalanceInCC = 0;
            // The local named liaBalance holds the assets sum, and assBalance holds the
            // liabilities sum.
            liaBalance = assetsList.Sum(x => x.AssetsBalance);
            assBalance = liabilitiesList.Sum(x => x.LiabilitiesBalance);
            // The result is assets minus liabilities. Every row present at this point is summed,
            // including parent and opening rows.
            balance = liaBalance - assBalance;

            // added in CC for checking
            liaBalanceInCC = assetsList.Sum(x => x.AssetsBalanceInCC);
            assBalanceInCC = liabilitiesList.Sum(x => x.LiabilitiesBalanceInCC);
            // The InCC figure is formed the same way. Example: assets 800 and liabilities 650 in
            // company currency give 150.
            controlBlnceInCC = liaBalanceInCC - assBalanceInCC;
            return balance;
        }

        /// <summary>
        /// Builds a new liability list as sent, keeping negative balances. It is used when negative
        /// balances are shown.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> listReport = new List<BalanceSheetReportData>();
            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                BalanceSheetReportData rData = new BalanceSheetReportData();
                // The master lookup supplies the name and the tree links for the account.
                rData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                rData.LiabilitiesAccountName = rData.LiabilitiesAccount.Name;
                if (xele.Attribute("TypeId") != null) rData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                // The ExchangeRate test does not change the result, because both branches read the
                // same attributes.
                if (xele.Attribute("ExchangeRate") != null)
                {

                    // The side names are swapped on purpose: the database Debit goes into
                    // LiabilitiesCredit and the database Credit into LiabilitiesDebit. Because of
                    // this, Debit minus Credit below yields a positive balance for credit-side
                    // accounts. Both branches of the ExchangeRate test do the same thing.
                    rData.LiabilitiesCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                    rData.LiabilitiesDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                    if (xele.Attribute("DebitInCC") != null) rData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                    if (xele.Attribute("CreditInCC") != null) rData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                }
                else
                {
                    rData.LiabilitiesCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                    rData.LiabilitiesDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                    if (xele.Attribute("DebitInCC") != null) rData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                    if (xele.Attribute("CreditInCC") != null) rData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                }
                // Example: Debit 400 and Credit 150 give LiabilitiesDebit 150, LiabilitiesCredit
                // 400 and a balance of -250. The row is kept as negative in this mode.
                rData.LiabilitiesBalance = rData.LiabilitiesDebit - rData.LiabilitiesCredit;
                rData.LiabilitiesBalanceInCC = rData.LiabilitiesDebitInCC - rData.LiabilitiesCreditInCC;
                // Retained earnings rows are kept even when both balances are zero, so that line
                // always appears. Any other account with zero balances is dropped.
                if (rData.LiabilitiesBalance != 0 || rData.LiabilitiesBalanceInCC != 0 || rData.TypeId.Equals(Convert.ToInt32(MstTypeId.RetainedEarnings)))
                {
                    // The parent rows returned for this account are added before the account
                    // itself, so each parent appears above its child in the list.
                    List<BalanceSheetReportData> liaData = _viewModel.GetLiabilitiesParentData(rData, newLiabilityParentsList);
                    
                    foreach (BalanceSheetReportData item in liaData)
                    {
                        // Parent rows receive the ParentId fallback before their indentation is
                        // computed.
                        if (item.LiabilitiesAccount.ParentId == 0)
                        {
                            item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                        }

                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);
                        item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;
                        listReport.Add(item);
                    }
                    // For the account row itself, the indentation is computed before the ParentId
                    // fallback below is applied.
                    string empSpaces = _viewModel.ApplyEmptySpaces(rData.LiabilitiesAccount, string.Empty);
                    rData.LiabilitiesAccountName = empSpaces + rData.LiabilitiesAccountName;
                    if (rData.LiabilitiesAccount.ParentId == 0)
                    {
                        rData.LiabilitiesAccount.ParentId = rData.LiabilitiesAccount.TypeId;
                    }
                    // Parents are added first, then the account, so each account directly follows
                    // its headings.
                    listReport.Add(rData);
                }
            }
            return listReport;
        }

        /// <summary>
        /// Routes each account of one section to a side by the sign of its balance, appending
        /// through the two Prepare methods.
        /// </summary>
        private void GetLiabilitiesAndAssetsDataList(XElement dataXEle, bool isLiability,
                    List<CommonMstData> newLiabilityParentsList, List<CommonMstData> newAssetsParentsList)
        {
            foreach (XElement xele in dataXEle.Elements())
            {
                // The per-account figures start at zero, so a missing Debit or Credit attribute
                // counts as 0.
                decimal credit = 0, debit = 0, balance = 0, creditInCC = 0, debitInCC = 0;
                int typeId = 0;
                // A missing TypeId leaves typeId at 0, which fails the inventory test further
                // down.
                if (xele.Attribute("TypeId") != null)
                {
                    typeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                }
                // The same swap applies here: "credit" holds the database Debit and "debit" holds
                // the database Credit. Example: Debit 100 and Credit 300 give a liability balance
                // of 300 - 100 = 200.
                if (xele.Attribute("Debit") != null) credit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                // The database Credit is stored in the local named debit.
                if (xele.Attribute("Credit") != null) debit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                // A liability's balance is database Credit minus Debit, and an asset's balance is
                // database Debit minus Credit. A balance of zero stays on its own side.
                if (isLiability)
                    balance = debit - credit;
                else
                    balance = credit - debit;
                // added for Normal Balance //
                if (balance >= 0)
                {
                    // added for Normal Balance //
                    if (isLiability) PrepareLiablitiesList(xele, credit, debit, newLiabilityParentsList);
                    else PrepareAssetsList(xele, credit, debit, newAssetsParentsList);
                }
                else
                {
                    // added for Revert Balance //
                    if (isLiability || typeId == Convert.ToInt32(MstTypeId.CurrentAssetsInventory))
                    {
                        // A negative liability, or a negative inventory account, goes to assets.
                        // Example: a liability with database Debit 300 and Credit 100 shows an
                        // asset balance of 200.
                        PrepareAssetsList(xele, credit, debit, newAssetsParentsList);
                    }
                    else
                    {
                        // Any other negative asset moves to liabilities. Example: database Debit
                        // 100 and Credit 300 give a liability balance of 200.
                        PrepareLiablitiesList(xele, credit, debit, newLiabilityParentsList);
                    }
                    // added for Revert Balance //
                }
            }
        }

        /// <summary>
        /// Appends one account, and the parent rows returned for it, straight to the
        /// liabilitiesList field.
        /// </summary>
        private void PrepareLiablitiesList(XElement xele, decimal credit, decimal debit, List<CommonMstData> newLiabilityParentsList)
        {
            BalanceSheetReportData rData = new BalanceSheetReportData();

            rData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
            rData.LiabilitiesAccountName = rData.LiabilitiesAccount.Name;
            if (xele.Attribute("TypeId") != null) rData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
            // The caller has already swapped the values: credit holds the database Debit and debit
            // holds the database Credit.
            rData.LiabilitiesCredit = credit;
            rData.LiabilitiesDebit = debit;
            // The InCC figures are swapped in the same way, but they are read from the XML
            // directly.
            if (xele.Attribute("DebitInCC") != null) rData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
            if (xele.Attribute("CreditInCC") != null) rData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

            rData.LiabilitiesBalance = rData.LiabilitiesDebit - rData.LiabilitiesCredit;
            rData.LiabilitiesBalanceInCC = rData.LiabilitiesDebitInCC - rData.LiabilitiesCreditInCC;
            // Zero-balance accounts are dropped unless they are retained-earnings rows.
            if (rData.LiabilitiesBalance != 0 || rData.LiabilitiesBalanceInCC != 0 || rData.TypeId.Equals(Convert.ToInt32(MstTypeId.RetainedEarnings)))
            {
                List<BalanceSheetReportData> liaData = _viewModel.GetLiabilitiesParentData(rData, newLiabilityParentsList);
                foreach (BalanceSheetReportData item in liaData)
                {
                    if (item.LiabilitiesAccount.ParentId == 0)
                    {
                        item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                    }

                    string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);
                    item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;
                    liabilitiesList.Add(item);
                }
                // Indentation is applied before the ParentId fallback for the account row itself.
                string empSpaces = _viewModel.ApplyEmptySpaces(rData.LiabilitiesAccount, string.Empty);
                rData.LiabilitiesAccountName = empSpaces + rData.LiabilitiesAccountName;
                if (rData.LiabilitiesAccount.ParentId == 0)
                {
                    rData.LiabilitiesAccount.ParentId = rData.LiabilitiesAccount.TypeId;
                }
                // The account row follows its parent rows in the field list.
                liabilitiesList.Add(rData);
            }
        }

        /// <summary>
        /// Appends one account, and the parent rows returned for it, straight to the assetsList
        /// field, revaluing inventory from stkValue first.
        /// </summary>
        private void PrepareAssetsList(XElement xele, decimal credit, decimal debit, List<CommonMstData> newAssetsParentsList)
        {
            BalanceSheetReportData rData = new BalanceSheetReportData();

            rData.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
            rData.AssetsAccountName = rData.AssetsAccount.Name;
            // AssetsCredit holds the database Debit, so the inventory test below needs a non-zero
            // database Debit.
            rData.AssetsCredit = credit;
            rData.AssetsDebit = debit;
            // The InCC values use the same swap. The inventory revaluation below can overwrite the
            // InCC debit.
            if (xele.Attribute("DebitInCC") != null) rData.AssetsCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
            if (xele.Attribute("CreditInCC") != null) rData.AssetsDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
            // Only accounts whose TypeId equals the inventory type are revalued.
            if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.CurrentAssetsInventory))
            {
                if (rData.AssetsCredit != 0 && stkValue > 0)
                {
                    // Inventory accounts are revalued from the FIFO stock figure: the debit
                    // becomes stkValue divided by the original credit, and the credit is cleared.
                    // Example: stkValue 5000 and credit 2 give a debit of 2500 and a credit of 0.
                    // This runs only when the credit is non-zero and stkValue is positive, so no
                    // division by zero can happen here.
                    rData.AssetsDebit = stkValue / rData.AssetsCredit;
                    // The InCC debit is set to the same revalued figure, so the company-currency
                    // column carries the FIFO value and not the value sent by the database.
                    rData.AssetsDebitInCC = rData.AssetsDebit;
                    rData.AssetsCredit = 0;
                }
            }
            // Before the flip below, a revalued inventory row has a balance of 0 - 2500 = -2500,
            // which still passes the non-zero test.
            rData.AssetsBalance = rData.AssetsCredit - rData.AssetsDebit;
            rData.AssetsBalanceInCC = rData.AssetsCreditInCC - rData.AssetsDebitInCC;
            // There is no retained-earnings exception on this side: any asset row with both
            // balances at zero is dropped.
            if (rData.AssetsBalance != 0 || rData.AssetsBalanceInCC != 0)
            {
                if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.CurrentAssetsInventory))
                {
                    // For inventory the sign is flipped back to debit minus credit after the zero
                    // test. After the revaluation above, the credit is 0, so the balance equals
                    // the revalued debit, e.g. 2500.
                    rData.AssetsBalance = rData.AssetsDebit - rData.AssetsCredit;
                    rData.AssetsBalanceInCC = rData.AssetsDebitInCC - rData.AssetsCreditInCC;
                }
                // The parent rows for assets come from the view model's asset lookup, using the
                // shared tracking list.
                List<BalanceSheetReportData> liaData = _viewModel.GetAssetsParentData(rData, newAssetsParentsList);
                foreach (BalanceSheetReportData item in liaData)
                {
                    if (item.AssetsAccount.ParentId == 0)
                    {
                        item.AssetsAccount.ParentId = item.AssetsAccount.TypeId;
                    }

                    string emptySpaces = _viewModel.ApplyEmptySpaces(item.AssetsAccount, string.Empty);
                    item.AssetsAccountName = emptySpaces + item.AssetsAccountName;
                    assetsList.Add(item);
                }
                string empSpaces = _viewModel.ApplyEmptySpaces(rData.AssetsAccount, string.Empty);
                rData.AssetsAccountName = empSpaces + rData.AssetsAccountName;
                if (rData.AssetsAccount.ParentId == 0)
                {
                    rData.AssetsAccount.ParentId = rData.AssetsAccount.TypeId;
                }
                // The account follows its parent rows, the same ordering as on the liability side.
                assetsList.Add(rData);
            }
        }

        /// <summary>
        /// Builds a new asset list as sent, keeping negative balances. It is used when negative
        /// balances are shown.
        /// </summary>
        public List<BalanceSheetReportData> GetAssetsReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> listReport = new List<BalanceSheetReportData>();
            // This tracking list is passed to the asset parent lookup on every row.
            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                BalanceSheetReportData rData = new BalanceSheetReportData();
                rData.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                rData.AssetsAccountName = rData.AssetsAccount.Name;
                // The same swap as elsewhere: AssetsCredit holds the database Debit and
                // AssetsDebit holds the database Credit.
                if (xele.Attribute("Debit") != null) rData.AssetsCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                if (xele.Attribute("Credit") != null) rData.AssetsDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                if (xele.Attribute("DebitInCC") != null) rData.AssetsCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                if (xele.Attribute("CreditInCC") != null) rData.AssetsDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.CurrentAssetsInventory))
                {
                    if (rData.AssetsCredit != 0)
                    {
                        // Unlike PrepareAssetsList, this path does not check stkValue > 0. With
                        // stkValue 0 and a non-zero credit, the debit becomes 0 and the credit is
                        // cleared, so the inventory row drops out unless its InCC balance is
                        // non-zero.
                        rData.AssetsDebit = stkValue / rData.AssetsCredit;
                        // The InCC debit takes the revalued figure, and the credit is cleared on
                        // the next line.
                        rData.AssetsDebitInCC = rData.AssetsDebit;
                        rData.AssetsCredit = 0;
                    }
                }
                // Example without revaluation: database Debit 700 and Credit 200 give a balance of
                // 500.
                rData.AssetsBalance = rData.AssetsCredit - rData.AssetsDebit;
                rData.AssetsBalanceInCC = rData.AssetsCreditInCC - rData.AssetsDebitInCC;
                if (rData.AssetsBalance != 0 || rData.AssetsBalanceInCC != 0)
                {
                    if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.CurrentAssetsInventory))
                    {
                        // After revaluation the credit is 0, so the flipped balance equals the
                        // revalued debit.
                        rData.AssetsBalance = rData.AssetsDebit - rData.AssetsCredit;
                        rData.AssetsBalanceInCC = rData.AssetsDebitInCC - rData.AssetsCreditInCC;
                    }
                    List<BalanceSheetReportData> liaData = _viewModel.GetAssetsParentData(rData, newLiabilityParentsList);
                    foreach (BalanceSheetReportData item in liaData)
                    {
                        if (item.AssetsAccount.ParentId == 0)
                        {
                            item.AssetsAccount.ParentId = item.AssetsAccount.TypeId;
                        }

                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.AssetsAccount, string.Empty);
                        item.AssetsAccountName = emptySpaces + item.AssetsAccountName;
                        listReport.Add(item);
                    }
                    string empSpaces = _viewModel.ApplyEmptySpaces(rData.AssetsAccount, string.Empty);
                    rData.AssetsAccountName = empSpaces + rData.AssetsAccountName;
                    if (rData.AssetsAccount.ParentId == 0)
                    {
                        rData.AssetsAccount.ParentId = rData.AssetsAccount.TypeId;
                    }
                    // The account row follows its parent rows in the returned list.
                    listReport.Add(rData);
                }
            }
            return listReport;
        }

        /// <summary>
        /// The order is fixed: roll-up first while the ParentId links are intact, then depth-first
        /// reordering, then filling the rows, then totals, binding and footer overrides.
        /// </summary>
        public void ListAssignToDataGridProcess()
        {
            // Fills the Total and Balance columns up the liability tree before any reordering.
            LiabilityParentDataCalculationProcess();
            AssetsParentDataCalculationProcess();
            // Replaces each side list with a reordered copy and may append a -999 opening line.
            LiabilityListFiltering();
            AssetsListFiltering();
            if (isSummary)
            {
                DataSourceFillingProcessForSummaryViewNew();
            }
            else
            {
                DataSourceFillingProcessForDetailedView();
            }
            // Totals are computed while the Liabilities root row is still in the bound list.
            UpdateSummaryData(_viewModel._reportDataSource);
            // The grid is detached while the bound list is changed.
            dynamicReport.dgReport.ItemsSource = null;
           if (_viewModel._reportDataSource.Count > 0)
           {
               // The Liabilities root row is removed after the summary has been computed, so it
               // still counts toward the totals but is not shown.
               List<BalanceSheetReportData> tempList = _viewModel._reportDataSource.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES))).ToList();
               if (tempList != null && tempList.Count > 0)
               {
                   // Only the first matching row is removed.
                   _viewModel._reportDataSource.Remove(tempList[0]);
               }
           }
            dynamicReport.dgReport.ItemsSource = _viewModel._reportDataSource;
            List<BalanceSheetReportData> CurrentPageSource = new List<BalanceSheetReportData>();
            // Only the first VisibleRowCount rows are read. The last one is used purely to check
            // that a property with the column's name exists.
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
                CurrentPageSource.Add(dynamicReport.dgReport.GetRow(i) as BalanceSheetReportData);
            // Both override dictionaries are cleared, so no string from an earlier run survives.
            dicList.Clear();
            dicListInCC.Clear();
            // Balance columns go to dicList and Total columns go to dicListInCC. The CustomSummary
            // handler reads both dictionaries and replaces the grid footer values with these
            // figures.
            foreach (string indata in columnList)
            {
                // With no visible rows, no overrides are created and the grid keeps its own
                // totals.
                if (CurrentPageSource.Count > 0)
                {
                    // The property lookup uses the last row, so a field with no matching property
                    // gets no override.
                    object myObj = CurrentPageSource[CurrentPageSource.Count - 1];
                    // Reflection over the row type matches each configured field name exactly.
                    PropertyInfo[] myPropInfo = myObj.GetType().GetProperties();
                    foreach (PropertyInfo pro in myPropInfo)
                    {
                        if (pro.Name.ToString() == indata)
                        {
                            if (indata == "LiabilitiesBalance")
                            {
                                // The stored text is the decimal already rounded by
                                // ApplyDecimalPlaces, converted with the current culture.
                                if (!dicList.ContainsKey(indata)) dicList.Add(indata, _viewModel._summaryData.LiabilitiesBalance.ToString());

                            }
                            else if (indata == "LiabilitiesBalanceInCC")
                            {
                                if (!dicList.ContainsKey(indata)) dicList.Add(indata, _viewModel._summaryData.LiabilitiesBalanceInCC.ToString());
                            }
                            else if (indata == "LiabilitiesTotal")
                            {
                                // The Total columns go to the second dictionary and are read after
                                // the first one.
                                if (!dicListInCC.ContainsKey(indata)) dicListInCC.Add(indata, _viewModel._summaryData.LiabilitiesTotal.ToString());
                            }
                            else if (indata == "LiabilitiesTotalInCC")
                            {
                                if (!dicListInCC.ContainsKey(indata)) dicListInCC.Add(indata, _viewModel._summaryData.LiabilitiesTotalInCC.ToString());
                            }

                            else if (indata == "AssetsBalance")
                            {
                                if (!dicList.ContainsKey(indata)) dicList.Add(indata, _viewModel._summaryData.AssetsBalance.ToString());

                            }
                            else if (indata == "AssetsBalanceInCC")
                            {
                                if (!dicList.ContainsKey(indata)) dicList.Add(indata, _viewModel._summaryData.AssetsBalanceInCC.ToString());
                            }
                            else if (indata == "AssetsTotal")
                            {
                                if (!dicListInCC.ContainsKey(indata)) dicListInCC.Add(indata, _viewModel._summaryData.AssetsTotal.ToString());
                            }
                            else if (indata == "AssetsTotalInCC")
                            {
                                if (!dicListInCC.ContainsKey(indata)) dicListInCC.Add(indata, _viewModel._summaryData.AssetsTotalInCC.ToString());
                            }
                        }
                    }
                }
            }
            // Asks the grid to recompute its totals, so the handler can put in the new strings.
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        #region SetColors
        /// <summary>
        /// Walks the bound rows by index. Cells of sides with a non-zero total are restyled, and
        /// zero Total cells are blanked.
        /// </summary>
        public void SetColors()
        {
            if (dynamicReport.dgReport.ItemsSource != null)
            {
                int itr = 0;
                foreach (BalanceSheetReportData list in _viewModel._reportDataSource)
                {

                    if (itr < _viewModel._reportDataSource.Count())
                    {
                        // A non-zero liability total highlights that row's account name and both
                        // liability total cells.
                        if (list.LiabilitiesTotal != 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesAccountName"))
                                {
                                    SetColorProcess(itr, dgc, true);
                                }
                                else if (dgc.FieldName.Equals("LiabilitiesTotal"))
                                {
                                    SetColorProcess(itr, dgc, true);

                                }
                                else if (dgc.FieldName.Equals("LiabilitiesTotalInCC"))
                                {
                                    SetColorProcess(itr, dgc, true);
                                }
                            }
                        }
                        // The asset side is handled separately, because the two sides of a row are
                        // independent.
                        if (list.AssetsTotal != 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsAccountName"))
                                {
                                    SetColorProcess(itr, dgc, true);

                                }
                                else if (dgc.FieldName.Equals("AssetsTotal"))
                                {
                                    SetColorProcess(itr, dgc, true);

                                }
                                else if (dgc.FieldName.Equals("AssetsTotalInCC"))
                                {
                                    SetColorProcess(itr, dgc, true);
                                }
                            }
                        }
                        // Only the first column with the matching field name is blanked, then the
                        // search stops.
                        if (list.LiabilitiesTotal == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesTotal"))
                                {
                                    SetColorProcess(itr, dgc, false);
                                    break;
                                }
                            }
                        }
                        if (list.LiabilitiesTotalInCC == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesTotalInCC"))
                                {
                                    SetColorProcess(itr, dgc, false);
                                    break;
                                }
                            }
                        }

                        if (list.AssetsTotal == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsTotal"))
                                {
                                    SetColorProcess(itr, dgc, false);
                                    break;
                                }
                            }
                        }
                        if (list.AssetsTotalInCC == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsTotalInCC"))
                                {
                                    SetColorProcess(itr, dgc, false);
                                    break;
                                }
                            }
                        }
                    }
                    // itr follows the list index, which SetColorProcess uses as the row handle.
                    itr = itr + 1;
                }

            }
        }
        private void SetColorProcess(int index, DevExpGridTextColumn dgc, bool cellContent)
        {
            try
            {
                // Forces a layout pass, so that cell elements exist before the lookup. It runs
                // once for every cell processed.
                dynamicReport.dgReport.UpdateLayout();
                // The cell is looked up by row handle, which is assumed to equal the list index.
                LightweightCellEditor cell = (LightweightCellEditor)dynamicReport.dgReport.View.GetCellElementByRowHandleAndColumn(index, dgc);
                // A cell that is not found is null and is skipped. Any exception is swallowed by
                // the empty catch.
                if (cellContent == true && cell != null)
                {
                    string strCellValue = string.Empty;
                    string dynColumnName = cell.Column.FieldName;
                    DevExpress.Xpf.Editors.InplaceBaseEdit inPlaceBaseEdit = cell.Content as DevExpress.Xpf.Editors.InplaceBaseEdit;
                    if (inPlaceBaseEdit != null)
                    {
                        strCellValue = inPlaceBaseEdit.DisplayText;
                        // The style is applied only when the cell content is an in-place editor.
                        cell.Style = MyStyle["DevExpressDataGridCellStyle"] as Style;
                    }
                }
                else if (cellContent == false && cell != null)
                {

                    // Total cells that are zero are blanked instead of showing 0.
                    cell.Content = string.Empty;
                }

            }
            catch { }
        }


        #endregion

        #region FilteringFunction
        /// <summary>
        /// This is a depth-first search that returns the first visual descendant of type T, or
        /// null.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Stays null when no descendant matches.
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // Each child's subtree is searched before its next sibling. Example: under
                    // children A and B, a match deep inside A wins over B itself.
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
        /// Rebuilds liabilitiesList depth first from the root rows, then may append the -999
        /// opening line.
        /// </summary>
        public void LiabilityListFiltering()
        {
            List<BalanceSheetReportData> dummyList = new List<BalanceSheetReportData>();
            // Rows whose Id matches either root id count as roots. Each root starts its own
            // subtree in list order.
            List<BalanceSheetReportData> parentList = liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES)) ||
                                                      x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets))).ToList(); 
            #region Child List Filtering

            foreach (BalanceSheetReportData parentItem in parentList)
            {
                dummyList.Add(parentItem);
                // The list is rebuilt in depth-first order, with each parent directly followed by
                // its descendants. Rows that are not reachable from the Liabilities or Assets root
                // are left out.
                List<BalanceSheetReportData> childList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    // The ParentId links must form a tree. A cycle would recurse without end.
                    AddingLiabilityChildItemsToParentItem(parentItem, childList, dummyList);
                }
            }

            #endregion

            liabilitiesList.Clear();
            // Rows unreachable from a root are gone after this swap.
            liabilitiesList = dummyList;
            decimal blnceInCC = 0;
            // This is the third call to GetOpeningControlAccountBalance for the same run, and each
            // call makes its own database round trip.
            decimal openingBlnce = GetOpeningControlAccountBalance(out blnceInCC);
            
            // A negative opening balance adds an indented liability line with id -999. The
            // matching positive case is handled on the assets side.
            if (openingBlnce < 0)
            {
                // The -999 line is appended after the reordering, so it sits at the end, not
                // inside the tree.
                BalanceSheetReportData liaData = new BalanceSheetReportData();
                liaData.LiabilitiesAccountName = "    Opening Balances Control Account";
                liaData.LiabilitiesAccount.Id = -999;
                liaData.LiabilitiesAccount.ParentId = -99;
                liaData.LiabilitiesBalance = Math.Abs(openingBlnce);
                liaData.LiabilitiesBalanceInCC = Math.Abs(blnceInCC);
                liabilitiesList.Add(liaData);
            }
        }

        /// <summary>
        /// Adds each child and then its subtree. A child with no ParentId children falls back to
        /// rows with ParentId 0 whose TypeId matches its Id.
        /// </summary>
        private void AddingLiabilityChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                dummyList.Add(item);
                // The lookup runs against the full field list, not against the list being built.
                List<BalanceSheetReportData> backupList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                if (backupList != null && backupList.Count == 0)
                {
                    backupList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                }

                if (backupList != null && backupList.Count > 0)
                {

                    AddingLiabilityChildItemsToParentItem(item, backupList, dummyList);
                }
            }
        }

        /// <summary>
        /// Rebuilds assetsList depth first. The root with the higher id comes first.
        /// </summary>
        public void AssetsListFiltering()
        {
            List<BalanceSheetReportData> dummyList = new List<BalanceSheetReportData>();
            List<BalanceSheetReportData> parentList = assetsList.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets)) ||
                                                      x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES))).OrderByDescending(x=> x.AssetsAccount.Id).ToList();

            #region Child List Filtering

            foreach (BalanceSheetReportData parentItem in parentList)
            {
                dummyList.Add(parentItem);
                List<BalanceSheetReportData> childList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingAssetsChildItemsToParentItem(parentItem, childList, dummyList);
                }
            }

            #endregion

            assetsList.Clear();
            assetsList = dummyList;
            decimal blnceInCC = 0;
            // Each call queries the database again with the current date and branch choice.
            decimal openingBlnce = GetOpeningControlAccountBalance(out blnceInCC);
           
            if (openingBlnce > 0)
            {
                BalanceSheetReportData liaData = new BalanceSheetReportData();
                liaData.AssetsAccountName = "    Opening Balances Control Account";
                // As on the liability side, this line is appended at the end, outside the tree
                // order.
                liaData.AssetsAccount.Id = -999;
                liaData.AssetsAccount.ParentId = -99;
                liaData.AssetsBalance = openingBlnce;
                liaData.AssetsBalanceInCC = blnceInCC;
                assetsList.Add(liaData);
            }
        }

        private void AddingAssetsChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                dummyList.Add(item);
                List<BalanceSheetReportData> backupList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (backupList != null && backupList.Count == 0)
                {
                    backupList = assetsList.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                }

                if (backupList != null && backupList.Count > 0)
                {

                    AddingAssetsChildItemsToParentItem(item, backupList, dummyList);
                }
            }
        }
        public void LiabilityParentDataCalculationProcess()
        {
            // Only rows from group 1, accounts with ids between 4 and 9999, or group-0 rows
            // hanging directly under the Liabilities or Assets roots take part in the roll-up. Any
            // other row keeps the balance it was given.
            List<BalanceSheetReportData> templiabilitiesList = liabilitiesList.Where(x => x.LiabilitiesAccount.GroupId == 1 || (x.LiabilitiesAccount.Id > 3 && x.LiabilitiesAccount.Id < 10000) || (x.LiabilitiesAccount.GroupId == 0 && (x.LiabilitiesAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LIABILITIES)) || x.LiabilitiesAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.Assets))))).ToList();
            #region Child List Filtering

            // The roots are taken from the filtered list, so a root that fails the filter gets no
            // roll-up.
            List<BalanceSheetReportData> parentList = templiabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES)) ||
                                                        x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets))).ToList();
            foreach (BalanceSheetReportData parentItem in parentList)
            {
                List<BalanceSheetReportData> childList = templiabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    // The recursion fills each child's totals before anything is summed into the
                    // root.
                    LiabilitiesChildItemsCalculationProcess(parentItem, childList, templiabilitiesList);
                }
                // With negative balances shown, each root is re-summed from its direct children
                // after the recursion has finished.
                if (LoginUserOptions.ShowNegativeBalancesInBS)
                {
                    #region Total and Balance
                    // Root totals are summed from the full list over direct children only.
                    // Example: children totals 300 and 200 give 500.
                    List<BalanceSheetReportData> list = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                    parentItem.LiabilitiesBalance = list.Sum(x => x.LiabilitiesBalance);
                    parentItem.LiabilitiesTotal = list.Sum(x => x.LiabilitiesTotal);
                    parentItem.LiabilitiesTotalInCC = list.Sum(x => x.LiabilitiesTotalInCC);

                    parentItem.LiabilitiesDebit = list.Sum(x => x.LiabilitiesDebit);
                    parentItem.LiabilitiesCredit = list.Sum(x => x.LiabilitiesCredit);

                    parentItem.LiabilitiesDebitInCC = list.Sum(x => x.LiabilitiesDebitInCC);
                    parentItem.LiabilitiesCreditInCC = list.Sum(x => x.LiabilitiesCreditInCC);
                    parentItem.LiabilitiesBalanceInCC = list.Sum(x => x.LiabilitiesBalanceInCC);
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Fills totals bottom-up for one level of children. It recurses before summing, so nested
        /// figures are final first.
        /// </summary>
        private void LiabilitiesChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                // The tree is processed depth first, so a child's total is filled in before its
                // parent sums it. Reordering this would add stale, unrolled values.
                List<BalanceSheetReportData> backupList = list.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                // ParentId children take priority. The TypeId fallback is used only when there are
                // none.
                if (backupList != null && backupList.Count > 0)
                {

                    LiabilitiesChildItemsCalculationProcess(item, backupList, list);
                }
                else
                {
                    // Rows with ParentId 0 are attached to a node through their TypeId, the same
                    // fallback used by the filtering methods.
                    backupList = list.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    if (backupList != null && backupList.Count > 0)
                    {
                        LiabilitiesChildItemsCalculationProcess(item, backupList, list);

                    }
                }

                #region Total and Balance
                // Sums use the full liabilitiesList, so rows left out of the filtered roll-up
                // still count here.
                List<BalanceSheetReportData> tempList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                if (tempList != null && tempList.Count == 0)
                {
                    tempList = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId == 0 && x.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                }
                // Direct children of a root get their sum in the Total column and their own
                // Balance is cleared. Deeper rows get their sum in the Balance column. This split
                // keeps each amount shown in only one column.
                if (item.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.LIABILITIES) || item.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.Assets))
                {
                    // A direct child of a root that has children gets their Balance sum as its
                    // Total.
                    if (tempList != null && tempList.Count > 0 && !(item.LiabilitiesAccount.Id == -99))
                    {
                        item.LiabilitiesTotal = tempList.Sum(x => x.LiabilitiesBalance);
                        item.LiabilitiesTotalInCC = tempList.Sum(x => x.LiabilitiesBalanceInCC);
                    }
                    else if (tempList != null && tempList.Count > 0 && item.LiabilitiesAccount.Id == -99)
                    {
                        item.LiabilitiesTotal = tempList.Sum(x => x.LiabilitiesBalance);
                        item.LiabilitiesTotalInCC = tempList.Sum(x => x.LiabilitiesBalanceInCC);
                        // The -99 row adds its own balance as well. Example: own 50 and children
                        // 120 give a Total of 170 and a Balance of 0.
                        item.LiabilitiesTotal = item.LiabilitiesBalance + item.LiabilitiesTotal;
                        item.LiabilitiesBalance = 0;
                        item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC + item.LiabilitiesTotalInCC;
                        item.LiabilitiesBalanceInCC = 0;
                    }
                    else
                    {
                        // A leaf under a root moves its Balance to Total. Example: 80 becomes
                        // Total 80 and Balance 0.
                        item.LiabilitiesTotal = item.LiabilitiesBalance;
                        item.LiabilitiesBalance = 0;
                        item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC;
                        item.LiabilitiesBalanceInCC = 0;
                    }
                }
                else if (tempList != null && tempList.Count() > 0)
                {
                    // A deeper parent row gets the sum of its children's Balance. Example: 30 and
                    // 70 give 100.
                    item.LiabilitiesBalance = tempList.Sum(x => x.LiabilitiesBalance);
                    item.LiabilitiesBalanceInCC = tempList.Sum(x => x.LiabilitiesBalanceInCC);
                }
                #endregion

                // The debit and credit sums run even when tempList is empty. In that case they
                // overwrite the row's debit and credit with 0.
                item.LiabilitiesDebit = tempList.Sum(x => x.LiabilitiesDebit);
                // The credit sum is taken from the same child set as the debit sum above.
                item.LiabilitiesCredit = tempList.Sum(x => x.LiabilitiesCredit);

                item.LiabilitiesDebitInCC = tempList.Sum(x => x.LiabilitiesDebitInCC);
                item.LiabilitiesCreditInCC = tempList.Sum(x => x.LiabilitiesCreditInCC);
            }
        }

        /// <summary>
        /// The asset-side roll-up, with the same filter and order as the liability method.
        /// </summary>
        public void AssetsParentDataCalculationProcess()
        {
            List<BalanceSheetReportData> tempassetsList = assetsList.Where(x => x.AssetsAccount.GroupId == 1 || (x.AssetsAccount.Id > 3 && x.AssetsAccount.Id < 10000) || (x.AssetsAccount.GroupId == 0 && (x.AssetsAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.Assets)) || x.AssetsAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LIABILITIES))))).ToList();
            #region Child List Filtering

            List<BalanceSheetReportData> parentList = tempassetsList.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets)) ||
                                                        x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES))).ToList();
            foreach (BalanceSheetReportData parentItem in parentList)
            {
                List<BalanceSheetReportData> childList = tempassetsList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AssetsChildItemsCalculationProcess(parentItem, childList, tempassetsList);
                }

                // With negative balances shown, each asset root is re-summed from its direct
                // children in the full list.
                if (LoginUserOptions.ShowNegativeBalancesInBS)
                {
                    #region Total and Balance
                    List<BalanceSheetReportData> list = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                    parentItem.AssetsBalance = list.Sum(x => x.AssetsBalance);
                    parentItem.AssetsTotal = list.Sum(x => x.AssetsTotal);
                    parentItem.AssetsTotalInCC = list.Sum(x => x.AssetsTotalInCC);

                    parentItem.AssetsDebit = list.Sum(x => x.AssetsDebit);
                    parentItem.AssetsDebitInCC = list.Sum(x => x.AssetsDebitInCC);

                    parentItem.AssetsCredit = list.Sum(x => x.AssetsCredit);
                    parentItem.AssetsCreditInCC = list.Sum(x => x.AssetsCreditInCC);

                    parentItem.AssetsBalanceInCC = list.Sum(x => x.AssetsBalanceInCC);
                    #endregion
                }
            }
            #endregion
        }

        private void AssetsChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                // ParentId children first, with the TypeId fallback only when there are none, as
                // on the liability side.
                List<BalanceSheetReportData> backupList = list.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (backupList != null && backupList.Count > 0)
                {
                    AssetsChildItemsCalculationProcess(item, backupList, list);
                }
                else
                {
                    backupList = list.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                    if (backupList != null && backupList.Count > 0)
                    {
                        AssetsChildItemsCalculationProcess(item, backupList, list);

                    }
                }

                #region Total and Balance
                // Sums read the full assetsList, so rows outside the filtered roll-up still count.
                List<BalanceSheetReportData> tempList = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (tempList != null && tempList.Count == 0)
                {
                    tempList = assetsList.Where(x => x.AssetsAccount.ParentId == 0 && x.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                }
                if (item.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.Assets) || item.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.LIABILITIES))
                {
                    // There is no -99 case here: a root child with children takes only their sum
                    // and does not add its own balance.
                    if (tempList != null && tempList.Count > 0)
                    {
                        item.AssetsTotal = tempList.Sum(x => x.AssetsBalance);
                        item.AssetsTotalInCC = tempList.Sum(x => x.AssetsBalanceInCC);
                    }
                    else
                    {
                        // A leaf under a root moves its Balance to Total, and Balance becomes 0.
                        item.AssetsTotal = item.AssetsBalance;
                        item.AssetsBalance = 0;
                        item.AssetsTotalInCC = item.AssetsBalanceInCC;
                        item.AssetsBalanceInCC = 0;
                    }
                } 
                else if (tempList != null && tempList.Count() > 0)
                {
                    // A deeper parent row gets the sum of its children's Balance.
                    item.AssetsBalance = tempList.Sum(x => x.AssetsBalance);
                    item.AssetsBalanceInCC = tempList.Sum(x => x.AssetsBalanceInCC);
                }
                #endregion

                // The debit and credit sums run even for leaves, where an empty child set sets
                // them to 0.
                item.AssetsDebit = tempList.Sum(x => x.AssetsDebit);
                item.AssetsDebitInCC = tempList.Sum(x => x.AssetsDebitInCC);

                item.AssetsCredit = tempList.Sum(x => x.AssetsCredit);
                item.AssetsCreditInCC = tempList.Sum(x => x.AssetsCreditInCC);
            }
        }
        /// <summary>
        /// This method returns the last Balance and BalanceInCC found among the result's children.
        /// If there is no branch selection or no result, it returns 0.
        /// </summary>
        private decimal GetOpeningControlAccountBalance(out decimal blnceInCC)
        {
            decimal balance = 0;
            blnceInCC = 0;
            XElement Xml = new XElement("ReportData");
            string result = string.Empty;

            List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();

            // With nothing ticked, no query runs and both outputs stay 0.
            if (selBranchList != null && selBranchList.Count > 0)
            {
                XElement inputXml = new XElement("ReportData");

                // The date must already be set, because Value on a null date throws
                // InvalidOperationException.
                XElement optionsXml = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                inputXml.Add(optionsXml);
                // The first combo entry is "All". When it is checked, branch ids are left out and
                // the all-branches query is used.
                if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
                {
                    // With "All" checked, no branch elements are sent and the all-branches query
                    // is used.
                    result = dch.GetResultFromDataBase(SPName.MstTables.ToString(), inputXml, TransType.GetSingleOpeningBalAccountForBlncSheet.ToString());
                }
                else
                {
                    foreach (ReportSelectionCommonMstData coitem in selBranchList)
                    {
                        XElement dataXele = new XElement("MstData", new XAttribute("BranchId", coitem.Id));
                        optionsXml.Add(dataXele);
                    }
                    result = dch.GetResultFromDataBase(SPName.MstTables.ToString(), inputXml, TransType.GetSingleOpeningBalAccountForBlncSheetList.ToString());
                }

                if (!string.IsNullOrEmpty(result))
                {
                    XElement strResult = XElement.Parse(result);

                    // Each child element overwrites the previous values.
                    foreach (XElement xele in strResult.Elements())
                    {
                        if (xele.Attribute("Balance") != null) balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
                        if (xele.Attribute("BalanceInCC") != null) blnceInCC = Convert.ToDecimal(xele.Attribute("BalanceInCC").Value);
                    }
                }
            }
            return balance;
        }


        /// <summary>
        /// Merges the two side lists into rows by index. The longer list supplies the row objects,
        /// and the shorter one is copied onto them.
        /// </summary>
        public void DataSourceFillingProcessForDetailedView()
        {
            try
            {
                decimal blnceInCC = 0;
                decimal openingBlnce = GetOpeningControlAccountBalance(out blnceInCC);
                // The longer of the two lists supplies the row objects, and the shorter one is
                // copied into the same indexes. This puts liabilities and assets side by side
                // without any matching between them.
                if (liabilitiesList.Count >= assetsList.Count)
                {
                    // Rows are added by reference, so the row objects are the same objects as the
                    // list items.
                    foreach (BalanceSheetReportData item in liabilitiesList)
                    {
                        _viewModel._reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (BalanceSheetReportData item in assetsList)
                    {
                        // The copy writes into the existing row objects taken from the longer
                        // list, so those list entries are changed as well.
                        _viewModel._reportDataSource[i].AssetsAccount = item.AssetsAccount;
                        // Example: 5 liabilities and 3 assets give 5 rows, with assets in rows 0–2
                        // and no asset values in rows 3–4.
                        _viewModel._reportDataSource[i].AssetsAccountName = item.AssetsAccountName;
                        _viewModel._reportDataSource[i].AssetsCredit = item.AssetsCredit;
                        _viewModel._reportDataSource[i].AssetsCreditInCC = item.AssetsCreditInCC;
                        _viewModel._reportDataSource[i].AssetsDebit = item.AssetsDebit;
                        _viewModel._reportDataSource[i].AssetsDebitInCC = item.AssetsDebitInCC;
                        _viewModel._reportDataSource[i].AssetsBalance = item.AssetsBalance;
                        _viewModel._reportDataSource[i].AssetsBalanceInCC = item.AssetsBalanceInCC;
                        _viewModel._reportDataSource[i].AssetsTotal = item.AssetsTotal;
                        _viewModel._reportDataSource[i].AssetsTotalInCC = item.AssetsTotalInCC;
                        i = i + 1;
                    }
                }
                else
                {
                    // With more assets, the asset rows become the row objects and the liabilities
                    // are copied onto them.
                    foreach (BalanceSheetReportData item in assetsList)
                    {
                        _viewModel._reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (BalanceSheetReportData item in liabilitiesList)
                    {
                        _viewModel._reportDataSource[i].LiabilitiesAccount = item.LiabilitiesAccount;
                        _viewModel._reportDataSource[i].LiabilitiesAccountName = item.LiabilitiesAccountName;
                        _viewModel._reportDataSource[i].LiabilitiesCredit = item.LiabilitiesCredit;
                        _viewModel._reportDataSource[i].LiabilitiesCreditInCC = item.LiabilitiesCreditInCC;
                        _viewModel._reportDataSource[i].LiabilitiesDebit = item.LiabilitiesDebit;
                        _viewModel._reportDataSource[i].LiabilitiesDebitInCC = item.LiabilitiesDebitInCC;
                        _viewModel._reportDataSource[i].LiabilitiesBalance = item.LiabilitiesBalance;
                        _viewModel._reportDataSource[i].LiabilitiesBalanceInCC = item.LiabilitiesBalanceInCC;
                        _viewModel._reportDataSource[i].LiabilitiesTotal = item.LiabilitiesTotal;
                        _viewModel._reportDataSource[i].LiabilitiesTotalInCC = item.LiabilitiesTotalInCC;
                        i = i + 1;
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Picks a reduced set of rows from each side, then merges them by index the same way as
        /// the detailed view.
        /// </summary>
        public void DataSourceFillingProcessForSummaryViewNew()
        {
            try
            {
                decimal blnceInCC = 0;
                decimal openingBlnce = GetOpeningControlAccountBalance(out blnceInCC);
                List<BalanceSheetReportData> listLiabilities = new List<BalanceSheetReportData>();
                List<BalanceSheetReportData> listAssets = new List<BalanceSheetReportData>();
                foreach (BalanceSheetReportData data in liabilitiesList)
                {
                    // Summary view keeps id 0 and ids between 4 and 9999. Among the other rows,
                    // only those with ParentId below 22 (except -99) or ParentId equal to the
                    // Liabilities root are kept, together with their direct children.
                    if (data.LiabilitiesAccount.Id == 0 || data.LiabilitiesAccount.Id > 3 && data.LiabilitiesAccount.Id < 10000)
                    {
                        // && binds tighter than ||, so the test is Id equal to 0, or Id between 4
                        // and 9999.
                        listLiabilities.Add(data);
                    }
                    else
                    {
                        if (data.LiabilitiesAccount.ParentId < 22)
                        {
                            if (!(data.LiabilitiesAccount.ParentId == -99))
                            {
                                listLiabilities.Add(data);
                                // Every child here has a ParentId equal to data's Id, so the test
                                // below is the same as data's Id being below 22.
                                List<BalanceSheetReportData> Parentlist = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                                if (Parentlist != null && Parentlist.Count() > 0)
                                {
                                    foreach (BalanceSheetReportData pItem in Parentlist)
                                    {
                                        if (pItem.LiabilitiesAccount.ParentId < 22)
                                            listLiabilities.Add(pItem);
                                    }
                                }
                            }
                        }
                        else if (data.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.LIABILITIES))
                        {
                            // Rows directly under the Liabilities root are kept together with all
                            // their direct children.
                            listLiabilities.Add(data);
                            List<BalanceSheetReportData> Parentlist = liabilitiesList.Where(x => x.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                            if (Parentlist != null && Parentlist.Count() > 0)
                            {
                                foreach (BalanceSheetReportData pItem in Parentlist)
                                {
                                    listLiabilities.Add(pItem);
                                }
                            }
                        }
                    }
                }

                foreach (BalanceSheetReportData data in assetsList)
                {
                    // Inventory rows are left out of the summary assets. An opening-control line
                    // is still added while fewer than two rows with that name are already present.
                    if (data.AssetsAccount.Id == 0 || (data.AssetsAccount.Id > 3 && data.AssetsAccount.Id < 10000) || data.AssetsAccount.ParentId < 999)
                    {
                        // The row whose own Id equals the inventory type id is left out.
                        if (!(data.AssetsAccount.Id == Convert.ToInt32(MstTypeId.CurrentAssetsInventory)))
                        {
                            // Once two rows containing that phrase are present, every later row in
                            // this branch is skipped, not only opening lines.
                            if (!(listAssets.Where(x => x.AssetsAccountName.Contains("Opening Balances Control Account")).Count() > 1))
                            listAssets.Add(data);
                        }
                    }
                    else
                    {
                        // Only direct children of the Assets root reach this branch, and their
                        // children are added after them.
                        if (data.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.Assets))
                        {
                            if (!(data.AssetsAccount.ParentId == -99))
                            {
                                listAssets.Add(data);
                                List<BalanceSheetReportData> Parentlist = assetsList.Where(x => x.AssetsAccount.ParentId.Equals(data.AssetsAccount.Id)).ToList();
                                if (Parentlist != null && Parentlist.Count() > 0)
                                {
                                    foreach (BalanceSheetReportData pItem in Parentlist)
                                    {
                                        if (!(listAssets.Where(x => x.AssetsAccountName.Contains("Opening Balances Control Account")).Count() > 1))
                                        listAssets.Add(pItem);
                                    }
                                }
                            }
                        }
                    }
                }

                // The longer filtered list supplies the row objects, and the shorter list is
                // copied onto them by index.
                if (listLiabilities.Count >= listAssets.Count)
                {
                    foreach (BalanceSheetReportData item in listLiabilities)
                    {
                        _viewModel._reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (BalanceSheetReportData item in listAssets)
                    {
                        _viewModel._reportDataSource[i].AssetsAccount = item.AssetsAccount;
                        _viewModel._reportDataSource[i].AssetsAccountName = item.AssetsAccountName;
                        _viewModel._reportDataSource[i].AssetsBalance = item.AssetsBalance;
                        _viewModel._reportDataSource[i].AssetsTotal = item.AssetsTotal;
                        _viewModel._reportDataSource[i].AssetsTotalInCC = item.AssetsTotalInCC;
                        _viewModel._reportDataSource[i].AssetsBalanceInCC = item.AssetsBalanceInCC;
                        _viewModel._reportDataSource[i].AssetsCredit = item.AssetsCredit;
                        _viewModel._reportDataSource[i].AssetsCreditInCC = item.AssetsCreditInCC;
                        _viewModel._reportDataSource[i].AssetsDebit = item.AssetsDebit;
                        _viewModel._reportDataSource[i].AssetsDebitInCC = item.AssetsDebitInCC;
                        i = i + 1;
                    }
                }
                else
                {
                    foreach (BalanceSheetReportData item in listAssets)
                    {
                        _viewModel._reportDataSource.Add(item);
                    }
                    int i = 0;
                    foreach (BalanceSheetReportData item in listLiabilities)
                    {
                        _viewModel._reportDataSource[i].LiabilitiesAccount = item.LiabilitiesAccount;
                        _viewModel._reportDataSource[i].LiabilitiesAccountName = item.LiabilitiesAccountName;
                        _viewModel._reportDataSource[i].LiabilitiesTotal = item.LiabilitiesTotal;
                        _viewModel._reportDataSource[i].LiabilitiesTotalInCC = item.LiabilitiesTotalInCC;
                        _viewModel._reportDataSource[i].LiabilitiesBalance = item.LiabilitiesBalance;
                        _viewModel._reportDataSource[i].LiabilitiesBalanceInCC = item.LiabilitiesBalanceInCC;
                        _viewModel._reportDataSource[i].LiabilitiesCredit = item.LiabilitiesCredit;
                        _viewModel._reportDataSource[i].LiabilitiesCreditInCC = item.LiabilitiesCreditInCC;
                        _viewModel._reportDataSource[i].LiabilitiesDebit = item.LiabilitiesDebit;
                        _viewModel._reportDataSource[i].LiabilitiesDebitInCC = item.LiabilitiesDebitInCC;
                        i = i + 1;
                    }
                }


            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Resets the form to a blank state: it reloads branches, clears the combo text, sets the
        /// date to now, and empties the lists, totals and overrides.
        /// </summary>
        private void ClearingReportValues()
        {
            // The branch list is fetched from the database again.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            // Resetting also sets the date to today and rebuilds the branch list, so the user's
            // previous filters are lost.
            dpAsAt.SelectedDate = System.DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._reportDataSource = new List<BalanceSheetReportData>();
            liabilitiesList = new List<BalanceSheetReportData>();
            assetsList = new List<BalanceSheetReportData>();
            // With an empty list, every summary figure becomes 0.
            UpdateSummaryData(_viewModel._reportDataSource);
            dicList.Clear();
            dicListInCC.Clear();
            // Recomputes the grid totals now that both override dictionaries are empty.
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Clears the report. The date is then set to now once more.
        /// </summary>
        public void ClearReport()
        {
            ClearingReportValues();
            dpAsAt.SelectedDate = System.DateTime.Now;
        }

        #region DataSourceFillingProcessForDetailedView

        public void UpdateSummaryData(List<BalanceSheetReportData> list)
        {
            // Only the Liabilities root and rows named exactly "Opening Balances Control Account"
            // are summed. Names that carry leading spaces do not match this test.
            List<BalanceSheetReportData> listLiabilities = list.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LIABILITIES)) || x.LiabilitiesAccountName.Equals("Opening Balances Control Account")).ToList();
            // The decimal places come from the login session and are used for every summary
            // figure.
            int decimalPlaces = LoginUserSession._amountDecimalPlaces;
            // Only root rows and rows named exactly without leading spaces are summed.
            _viewModel._summaryData.LiabilitiesDebit = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesDebit), decimalPlaces);
            _viewModel._summaryData.LiabilitiesCredit = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesCredit), decimalPlaces);
            _viewModel._summaryData.LiabilitiesDebitInCC = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesDebitInCC), decimalPlaces);
            _viewModel._summaryData.LiabilitiesCreditInCC = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesCreditInCC), decimalPlaces);
            // Both the Balance and Total summaries are taken from LiabilitiesTotal, so the two
            // footers always agree.
            _viewModel._summaryData.LiabilitiesBalance = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesTotal), decimalPlaces);
            // The Balance InCC footer also reads the Total InCC column.
            _viewModel._summaryData.LiabilitiesBalanceInCC = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesTotalInCC), decimalPlaces);
            _viewModel._summaryData.LiabilitiesTotal = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesTotal), decimalPlaces);
            _viewModel._summaryData.LiabilitiesTotalInCC = ApplyDecimalPlaces(listLiabilities.Sum(x => x.LiabilitiesTotalInCC), decimalPlaces);

            // The asset summary uses the Assets root and rows named exactly "Opening Balances
            // Control Account".
            List<BalanceSheetReportData> listAssets = list.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.Assets)) || x.AssetsAccountName.Equals("Opening Balances Control Account")).ToList();
            _viewModel._summaryData.AssetsDebit = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsDebit), decimalPlaces);
            _viewModel._summaryData.AssetsCredit = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsCredit), decimalPlaces);
            _viewModel._summaryData.AssetsDebitInCC = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsDebitInCC), decimalPlaces);
            _viewModel._summaryData.AssetsCreditInCC = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsCreditInCC), decimalPlaces);
            
            // The asset Balance footer comes from the Total column, like the liability one.
            _viewModel._summaryData.AssetsBalance = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsTotal), decimalPlaces);
            _viewModel._summaryData.AssetsBalanceInCC = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsTotalInCC), decimalPlaces);
            _viewModel._summaryData.AssetsTotal = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsTotal), decimalPlaces);
            _viewModel._summaryData.AssetsTotalInCC = ApplyDecimalPlaces(listAssets.Sum(x => x.AssetsTotalInCC), decimalPlaces);
        }

        /// <summary>
        /// decimalPlaces must be between 0 and 28. Otherwise Math.Round throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private decimal ApplyDecimalPlaces(decimal value, int decimalPlaces)
        {
            // Rounding uses Math.Round's default banker's rounding. Example: 2.345 at 2 places
            // gives 2.34.
            return Math.Round(value, decimalPlaces);
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
        }

        #endregion
        #endregion
        #endregion
    }
}
