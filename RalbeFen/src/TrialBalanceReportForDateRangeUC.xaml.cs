/*
 * Builds a trial balance for a chosen date range and set of branches and shows it as an indented
 * account tree in a DevExpress grid with a footer. The constructor sets up grid columns from saved
 * configuration or a built-in layout, caches the account master and fills the branch picker. The
 * View button runs GetFromDateAndToDateValues, which queries the database and parses each result
 * row with GetReportDataList; GetParentData and ApplyEmptySpaces add indented ancestor rows.
 * GroupsTotalCalculation then rolls totals up the tree, LoadingTree orders rows into finalList and
 * binds the grid, and UpdateSummaryData fills the footer. accountList, finalList,
 * _viewModel._summaryData and dicList are the state these steps share, and the IReport members
 * hand printing, export and email to helper classes.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using ValdaVio;
using TalleTor.FusilEnums;
using RalbeFen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TrialBalanceReportForDateRangeUC.xaml
    /// </summary>
    public partial class TrialBalanceReportForDateRangeUC : UserControl, IReport
    {
        /// <summary>
        /// Database gateway used by AccountstreeList and GetFromDateAndToDateValues. Each call
        /// passes a procedure name, an XML request and a transaction type, and the returned string
        /// is parsed as XML only when it is not empty.
        /// </summary>
        DataConnHelper dch;
        private int _menuItemId;
        /// <summary>
        /// Holds the StandardColumns section of the saved configuration when ApplyingConfiguration
        /// finds one and stays null otherwise. Printing and advanced printing pass it next to the
        /// built-in layout from GetColumnXElementList.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Rows parsed from the last query, with the inserted ancestor rows placed before their
        /// first descendant. GroupsTotalCalculation changes these objects in place, and finalList
        /// is filled with references to the same objects.
        /// </summary>
        private List<TrailBalanceTreeViewSampleData> accountList;
        /// <summary>
        /// Rows in display order, rebuilt by LoadingTree after each query. The mouse handlers,
        /// SetColors, UpdateSummaryData and PrintMechanism all read from it.
        /// </summary>
        private List<TrailBalanceTreeViewSampleData> finalList;
        /// <summary>
        /// Formula column definitions, kept only when the saved configuration has a non-empty
        /// FormulaColumn section. They are passed to the export and email helpers.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Filled from the GroupByData, GroupByKeys and Conditions sections by
        /// ApplyingConfiguration.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        private readonly FusilMenuItemData _fmData;
        /// <summary>
        /// Format used only for zero balances. It is built once per instance from the user's amount
        /// decimal places. Non-zero balances go through lh.ApplyCurrencyConverter instead.
        /// </summary>
        private readonly string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
        private MSGHelper msh;
        private ConfigurationHelper ch;
        /// <summary>
        /// Holds the branch lists, the data sources and _summaryData. _summaryData carries the
        /// footer values and the SF flag that switches the grid to the flat, name-sorted view.
        /// </summary>
        TrialBalanceReportViewModel _viewModel;
        /// <summary>
        /// Account master loaded once in the constructor. GetParentData and ApplyEmptySpaces look
        /// up parent ids between 4 and 9999, and type ids, here rather than in the database.
        /// </summary>
        public List<CommonMstData> AccountsTreeList;
        /// <summary>
        /// Set to false by the scroll handler and back to true after one of the mouse handlers has
        /// rebound the grid. As a result the rebind happens at most once per scroll.
        /// </summary>
        bool isSummary = false;
        /// <summary>
        /// Resource dictionary the constructor loads. The grid's row style is read from it.
        /// </summary>
        ResourceDictionary MyStyle;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Field names returned by UpdatingSummaryFields. GetFilterList looks up row properties
        /// with exactly these names, so each name has to match a property on
        /// TrailBalanceTreeViewSampleData.
        /// </summary>
        private List<string> columnList;
        /// <summary>
        /// Shared helper whose ApplyCurrencyConverter formats every non-zero amount string in this
        /// class.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Maps a summary field name to display text. GetFilterList fills it and
        /// dgReport_CustomSummary reads it when the grid recomputes totals.
        /// </summary>
        private Dictionary<string, string> dicList;

        /// <summary>
        /// The order of these steps matters. The account master must be cached before any query,
        /// because GetReportDataList's helpers read AccountsTreeList. ApplyingConfiguration adds
        /// the grid columns before the summary fields are set up on the same grid.
        /// </summary>
        public TrialBalanceReportForDateRangeUC(FusilMenuItemData fmData)
        {
            // Must come first, since dynamicReport, spOptions, comboBranch and the date pickers
            // used below are created by the XAML.
            InitializeComponent();
            // The grid row style comes from this dictionary, so the bold-row key must exist there.
            MyStyle = new ResourceDictionary { Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute) };
            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)this.MyStyle["DataGridRowBoldStyle"];
            // The menu item identifies this report to the configuration, print and export helpers,
            // and its id is kept separately for the print helpers.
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
            // Columns the user chose for this menu item, taken from the configuration helper.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);            
            // Loads the account master once. Later lookups for cached ids do not go back to the
            // database.
            AccountsTreeList = this.AccountstreeList();
            ApplyingConfiguration();
            // The option panel gets the same summary object that holds the footer values and the
            // SF flag.
            spOptions.DataContext = _viewModel._summaryData;
            // Branches come from the user-wise branch list. GetComboCheckBoxBranchList puts the
            // "All" entry in front of them.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();            
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            // Initial binding before any query. LoadingTree and the mouse handlers later replace
            // it with finalList or its SF-filtered copy.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.tableView1.ShowAutoFilterRow = false;            
            dynamicReport.Tag = _fmData;
            // Focus setup is deferred to Loaded so the option controls exist in the visual tree
            // when ControlFocusApplying runs.
            Loaded += TrialBalanceReportForDateRangeUC_Loaded;
            // Both mouse events point to handlers that rebind the grid after a scroll, using the
            // isSummary flag.
            dynamicReport.dgReport.MouseMove += new System.Windows.Input.MouseEventHandler(dgReport_MouseMove);
            dynamicReport.dgReport.MouseLeave += new System.Windows.Input.MouseEventHandler(dgReport_MouseLeave);
            // Summary fields use the saved config when present and fall back to the built-in
            // columns otherwise. The resulting names drive GetFilterList.
            XElement trialBalanceConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Uses the same configuration lookup as ApplyingConfiguration. An empty root element
            // counts as no configuration.
            if (trialBalanceConfigData != null && trialBalanceConfigData.HasElements)
            {
                this.columnList = ch.UpdatingSummaryFields(trialBalanceConfigData, this.dynamicReport.dgReport);
            }
            else
            {
                // Without saved configuration, the summary fields come from the built-in layout.
                // Here the whole ReportConfigurationData root is passed, not the StandardColumns
                // child.
                this.columnList = ch.UpdatingSummaryFields(this.GetColumnXElementList(), this.dynamicReport.dgReport);
            }

            // Hooked after columnList is known. dicList is still empty at this point, so the first
            // totals the grid shows are its own.
            this.dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(this.dgReport_CustomSummary);
        }

        /// <summary>
        /// Parameterless constructor. Only fields with initializers get values, so dch, ch,
        /// _viewModel and the lists stay null and the report methods need the other constructor.
        /// </summary>
        public TrialBalanceReportForDateRangeUC()
        {
        }

        /// <summary>
        /// Rebinding the grid to finalList at most once after isSummary is cleared refreshes the
        /// shown rows and their bold flags. The scroll handler is what clears the flag.
        /// </summary>
        void dgReport_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The flag limits the rebind to once after each scroll, so ordinary mouse movement
            // does not reload the grid.
            if (!isSummary)
            {
                dynamicReport.dgReport.ItemsSource = null;
                // In SF mode, only GroupId 0 rows are shown, sorted by trimmed name. Unlike
                // LoadingTree, this sort does not write the trimmed name back into AccountName.
                dynamicReport.dgReport.ItemsSource = _viewModel._summaryData.SF == 1 ? finalList.Where(x => x.BaseData.GroupId.Equals(0)).OrderBy(x => GetAcccoutName(x.AccountName)).ToList() : finalList;
                // SetColors is run on the whole finalList even when only the filtered subset is
                // bound. Bold flags live on the row objects, so both views share them.
                if (finalList.Count() > 0) SetColors(finalList);
                isSummary = true;
            }
        }

        /// <summary>
        /// Same rebind as the MouseLeave handler. Whichever of the two events fires first after a
        /// scroll does the work, and the other then sees isSummary true.
        /// </summary>
        void dgReport_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!isSummary)
            {
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = _viewModel._summaryData.SF == 1 ? finalList.Where(x => x.BaseData.GroupId.Equals(0)).OrderBy(x => GetAcccoutName(x.AccountName)).ToList() : finalList;
                if (finalList.Count() > 0) SetColors(finalList);
                isSummary = true;
            }
        }
        /// <summary>
        /// For summary items whose field is in dicList, the grid total is replaced by the stored
        /// text; an empty value leaves the computed total in place.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            
            // Only GridSummaryItem summaries are handled. Any other item type leaves the grid's
            // computed total untouched.
            DevExpress.Xpf.Grid.GridSummaryItem summary = e.Item as DevExpress.Xpf.Grid.GridSummaryItem;
            if (summary != null)
            {
                if (dicList != null)
                {
                    // dicList keys are unique, so at most one entry can match the summary's field
                    // name.
                    foreach (KeyValuePair<string, string> dic in dicList)
                    {
                        if (summary.FieldName.Equals(dic.Key))
                        {
                            if (!string.IsNullOrEmpty(dic.Value))
                            {
                                // The total becomes the text captured from the last visible row,
                                // for example a balance string with its Dr or Cr suffix, in place
                                // of a numeric sum.
                                e.TotalValue = dic.Value;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Clearing the flag lets the next mouse move or mouse leave over the grid rebind it once.
        /// </summary>
        private void svDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            isSummary = false;
        }
        private void TrialBalanceReportForDateRangeUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
      
        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1" and the row at index 9 shows "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The "All" entry with id 0 must stay first, because the view logic checks index 0 to
        /// decide whether to query all branches.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            // A new list is built on every call, so any ticks from an earlier selection are lost.
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();

            // Entry 0 with the text "All". The branch entries follow in the order of
            // _viewModel.BranchList.
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData mstData in _viewModel.BranchList)
            {
                // Only Id and Name are carried over into the selectable entry.
                ReportSelectionCommonMstData data = new ReportSelectionCommonMstData(mstData.Id, mstData.Name);
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Loads the full account master into memory. Id, ParentId and TypeId are parsed with
        /// Convert.ToInt32, so a missing attribute throws.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> accountsList = new List<CommonMstData>();
            // The request is a Mst element with one empty MstData child. Together with the
            // AccountsMst type, it asks for the whole account master.
            XElement empXEle = new XElement("Mst", new XElement("MstData"));

            // An empty or null result leaves the returned list empty. Lookups against
            // AccountsTreeList then find nothing, and the walks end sooner.
            string resultKey = dch.GetResultFromDataBase(SPName.FnGetMst.ToString(), empXEle, TransType.AccountsMst.ToString());
            if (!string.IsNullOrEmpty(resultKey))
            {
                XElement resXEle = XElement.Parse(resultKey);
                // Each child element of the result becomes one entry, in the order the result
                // lists them.
                foreach (XElement xEle in resXEle.Elements())
                {
                    CommonMstData data = new CommonMstData();
                    data.Id = Convert.ToInt32(xEle.Attribute("MstId").Value);
                    data.Name = xEle.Attribute("Name").Value;
                    data.ParentId = Convert.ToInt32(xEle.Attribute("ParentId").Value);
                    data.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
                    accountsList.Add(data);
                }
            }
            return accountsList;
        }

        /// <summary>
        /// Only the config sections present are applied. With no config at all, the built-in column
        /// list from GetColumnXElementList is used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // The configuration is read again here rather than shared with the constructor's own
            // lookup.
            XElement menuXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (menuXEle != null && menuXEle.HasElements)
            {
                // Each top-level section is matched by element name. Sections with any other name
                // are skipped.
                foreach (XElement xe in menuXEle.Elements())
                {

                    // Check for Standard Columns
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child. If there are several,
                        // each match of the loop re-applies that first one.
                        XElement standardColumns = menuXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // A non-empty saved section decides the grid columns; the first
                            // argument to the helper is null.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, standardColumns.Elements().ToList()));
                        }
                        else
                        {
                            // Two Elements calls go from ReportConfigurationData to
                            // StandardColumns to the individual Column elements, which is the same
                            // shape as the saved section.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    // Check for Formula Columns
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        // As with StandardColumns, the first FormulaColumn section is fetched by
                        // name.
                        XElement xl = menuXEle.Element("FormulaColumn");

                        if (xl != null && xl.HasElements)
                        {
                            FormulaEle = xl;
                        }
                    }


                    // Check for group
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read separately, and any other child
                        // of GroupByData is ignored.
                        foreach (XElement xl in xe.Elements())
                        {
                            if (xl.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xl);
                            }
                            else if (xl.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xl);
                            }
                        }
                    }

                    // Check for Conditions
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        // The whole Conditions element is handed to the group-by helper to parse.
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }

                }
            }
            else
            {
                // With no configuration, the grid gets the nine built-in columns through the same
                // helper used for saved ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(null, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Built-in column layout. The Binding values must match TrailBalanceTreeViewSampleData
        /// property names, and the CC columns start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Nine columns numbered 0 to 8. The four balance columns bind to formatted text
            // properties and have TotalSum 0. The four debit and credit columns are Amount columns
            // with TotalSum 1. Four of the nine, the CC columns, start with IsHidden 1.
            string data = @"<ReportConfigurationData> " +
                             "<StandardColumns>" +
                             "<Column RNo='0' Binding='AccountName' ColumnName='Account' Caption='' DataType='Text' Width='300' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='1' Binding='OpeningBalStr' ColumnName='Opening Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                             "<Column RNo='2' Binding='OpeningBalInCCStr' ColumnName='Opening Balance IN CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                             "<Column RNo='3' Binding='Dr' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='4' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='5' Binding='Cr' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='6' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='7' Binding='CloseingBalStr' ColumnName='Closing Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                             "<Column RNo='8' Binding='CloseingBalInCCStr' ColumnName='Closing Balance IN CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' />" +
                             "</StandardColumns>" +
                            "</ReportConfigurationData>  ";
            // Parsing returns the ReportConfigurationData root, and callers that need the Column
            // elements go two levels down.
            return XElement.Parse(data);
        }
        #region IReport Implementation methods

        /// <summary>
        /// Plain auto-property that the host can set and read; nothing in this class uses it.
        /// </summary>
        public int ReportID
        {
            get; set;
        }

        /// <summary>
        /// The result is fixed at 1.
        /// </summary>
        public int ReportOptions()
        {
            int count = 0;

            count = 1;
            return count;
        }

        /// <summary>
        /// Returns true without loading anything. Data is loaded only through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Starts the print designer for this menu item in reports-print mode, passing new empty
        /// data objects as the header, body and summary samples.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pDh = new NewPrintDesignHelper(_menuItemId, PrintMode.ReportsPrint.ToString());
            pDh.PrintDesignProcess(new TrialBalanceReportData(), new TrailBalanceTreeViewSampleData(), new TrialBalanceReportData(), PrintMode.ReportsPrint.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        public bool AdvPrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns section, plus the
            // summary object and option panel for the printed header.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        private bool PrintMechanism()
        {
            // Stays false when nothing is printed, which includes the empty-report case.
            bool isPrintSuccess = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);

            // Printing needs at least one row in finalList. After ClearReport or an empty query it
            // holds none.
            if (finalList != null && finalList.Count > 0)
            {
                // The visible columns come from the saved section when present, with the built-in
                // layout alongside it.
                List<ReportColumnsData> columnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                // The summary object is passed both as the header data and as the summary data.
                // The body is the full finalList, not the SF-filtered view.
                isPrintSuccess = ph.PrintProcessForReports(_viewModel._summaryData, finalList, _viewModel._summaryData, true, columnsList);
            }
            else
            {
                // Shows the information message, and the method then returns false.
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return isPrintSuccess;
        }
        
        public string ExportReport()
        {
            // Export uses _summaryDataSource as its data source, plus the built-in layout,
            // formulas, report name and summary values.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email uses _reportDataSource together with the same layout, formulas and summary
            // values as export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId), dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans ctdh = new ConfigHelperForTrans();
            // Saves the current grid layout for this menu item against the built-in column list.
            // The method then returns true whatever that call does.
            ctdh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Clears all report state, then sets both dates to now.
        /// </summary>
        public void ClearReport()            
        {
            ClearingReportValues();
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
        }
        /// <summary>
        /// Resets the branch selection, the dates, the SF flag and both lists, then zeroes the
        /// footer through UpdateSummaryData.
        /// </summary>
        private void ClearingReportValues()
        {
            // Reloading the branches creates new entries, so every tick in the combo is cleared.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            // Clears the combo's displayed text to match the untouched selection.
            comboBranch.Text = string.Empty;
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            // Unbinding first stops the grid from showing rows from the lists being replaced
            // below.
            dynamicReport.dgReport.ItemsSource = null;
            // Switching SF off returns the next view to the full tree.
            _viewModel._summaryData.SF = 0;
            // New list instances replace the old ones, so nothing still refers to the previous
            // rows through these fields.
            finalList = new List<TrailBalanceTreeViewSampleData>();
            accountList = new List<TrailBalanceTreeViewSampleData>();
            // With finalList empty, every footer balance becomes zero in the preferred format, and
            // Dr, Cr and their CC values become 0.
            UpdateSummaryData();
        }
        #endregion
        
        /// <summary>
        /// Footer totals are the sum of the four top-level type rows plus the first row whose
        /// ParentId is 0. They come only from finalList and are reset to zero when the list is
        /// empty.
        /// </summary>
        public void UpdateSummaryData()
        {
            // Footer accumulators. Each of the five lookups below adds the first matching row's
            // values to them.
            decimal openingbal = 0, creditBalance = 0, DebitBalance = 0, CreditBalanceINCC = 0, DebitBalanceinCC = 0, closingbal = 0, openingbalinCC = 0, closingbalinCC = 0;
            // An empty list skips every lookup and leaves all accumulators at zero.
            if (finalList.Count > 0)
            {
                // ToList never returns null, so the null check is only defensive. Only the first
                // Root row counts even if the id appears more than once.
                var xel = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.Root))).ToList();
                if (xel != null && xel.Count > 0)
                {
                    // Example: Root Dr 0, Liabilities Dr 500, Expenses Dr 200 and Assets Dr 300
                    // give a footer Dr of 1000, before the parentless row is added.
                    openingbal += xel[0].OpeningBal;
                    openingbalinCC += xel[0].OpeningBalInCC;
                    DebitBalance += xel[0].Dr;
                    creditBalance += xel[0].Cr;
                    DebitBalanceinCC += xel[0].DebitInCC;
                    CreditBalanceINCC += xel[0].CreditInCC;
                    closingbal += xel[0].CloseingBal;
                    closingbalinCC += xel[0].CloseingBalInCC;
                }

                // NewLiabilities total, added the same way as Root.
                xel = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.NewLiabilities))).ToList();
                if (xel != null && xel.Count > 0)
                {
                    openingbal += xel[0].OpeningBal;
                    openingbalinCC += xel[0].OpeningBalInCC;
                    DebitBalance += xel[0].Dr;
                    creditBalance += xel[0].Cr;
                    DebitBalanceinCC += xel[0].DebitInCC;
                    CreditBalanceINCC += xel[0].CreditInCC;
                    closingbal += xel[0].CloseingBal;
                    closingbalinCC += xel[0].CloseingBalInCC;
                }

                // Expenses total, added the same way.
                xel = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.Expenses))).ToList();
                if (xel != null && xel.Count > 0)
                {
                    openingbal += xel[0].OpeningBal;
                    openingbalinCC += xel[0].OpeningBalInCC;
                    DebitBalance += xel[0].Dr;
                    creditBalance += xel[0].Cr;
                    DebitBalanceinCC += xel[0].DebitInCC;
                    CreditBalanceINCC += xel[0].CreditInCC;
                    closingbal += xel[0].CloseingBal;
                    closingbalinCC += xel[0].CloseingBalInCC;
                }

                // NewAssets total, added the same way.
                xel = finalList.Where(x => x.BaseData.Id.Equals(Convert.ToInt32(MstTypeId.NewAssets))).ToList();
                if (xel != null && xel.Count > 0)
                {
                    openingbal += xel[0].OpeningBal;
                    openingbalinCC += xel[0].OpeningBalInCC;
                    DebitBalance += xel[0].Dr;
                    creditBalance += xel[0].Cr;
                    DebitBalanceinCC += xel[0].DebitInCC;
                    CreditBalanceINCC += xel[0].CreditInCC;
                    closingbal += xel[0].CloseingBal;
                    closingbalinCC += xel[0].CloseingBalInCC;
                }
                // Only the first match is taken; any further parentless rows are not added to the
                // footer.
                xel = finalList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();
                // After GetReportDataList, ParentId 0 remains on parentless CurrentAssets accounts
                // and on rows whose type id is 0. The one counted here is the first of those in
                // display order.
                if (xel != null && xel.Count > 0)
                {
                    openingbal += xel[0].OpeningBal;
                    openingbalinCC += xel[0].OpeningBalInCC;
                    DebitBalance += xel[0].Dr;
                    creditBalance += xel[0].Cr;
                    DebitBalanceinCC += xel[0].DebitInCC;
                    CreditBalanceINCC += xel[0].CreditInCC;
                    closingbal += xel[0].CloseingBal;
                    closingbalinCC += xel[0].CloseingBalInCC;

                }
            }
            // The footer uses the same sign rule as the rows. Example: an opening total of -250 is
            // formatted from 250 and shown with " Cr".
            if (openingbal > 0)
            {
                _viewModel._summaryData.OpeningBalStr = openingbal.ToString();
                _viewModel._summaryData.OpeningBalStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.OpeningBalStr);
                _viewModel._summaryData.OpeningBalStr = _viewModel._summaryData.OpeningBalStr + " Dr";
            }
            else if (openingbal < 0)
            {
                _viewModel._summaryData.OpeningBalStr = Math.Abs(openingbal).ToString();
                _viewModel._summaryData.OpeningBalStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.OpeningBalStr);
                _viewModel._summaryData.OpeningBalStr = _viewModel._summaryData.OpeningBalStr + " Cr";
            }
            else
            {
                // Zero is formatted with the user's amount format, for example "0.00" with two
                // decimal places, and has no Dr or Cr suffix.
                _viewModel._summaryData.OpeningBalStr = 0.ToString(preferedAmountFormat);
            }
            
            // Second-currency opening total, with the same sign and suffix rule.
            if (openingbalinCC > 0)
            {
                _viewModel._summaryData.OpeningBalInCCStr = openingbalinCC.ToString();
                _viewModel._summaryData.OpeningBalInCCStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.OpeningBalInCCStr);
                _viewModel._summaryData.OpeningBalInCCStr = _viewModel._summaryData.OpeningBalInCCStr + " Dr";
            }
            else if (openingbalinCC < 0)
            {
                _viewModel._summaryData.OpeningBalInCCStr = Math.Abs(openingbalinCC).ToString();
                _viewModel._summaryData.OpeningBalInCCStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.OpeningBalInCCStr);
                _viewModel._summaryData.OpeningBalInCCStr = _viewModel._summaryData.OpeningBalInCCStr + " Cr";
            }
            else
            {
                _viewModel._summaryData.OpeningBalInCCStr = 0.ToString(preferedAmountFormat);
            }
            // Debit and credit totals are stored as decimals, not formatted strings, so the grid's
            // own formatting applies to them.
            _viewModel._summaryData.Dr = DebitBalance;
            _viewModel._summaryData.Cr = creditBalance;
            _viewModel._summaryData.DebitInCC = DebitBalanceinCC;
            _viewModel._summaryData.CreditInCC = CreditBalanceINCC;
            // Closing total, with the same sign and suffix rule.
            if (closingbal > 0)
            {
                _viewModel._summaryData.CloseingBalStr = closingbal.ToString();
                _viewModel._summaryData.CloseingBalStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.CloseingBalStr);
                _viewModel._summaryData.CloseingBalStr = _viewModel._summaryData.CloseingBalStr + " Dr";
            }
            else if (closingbal < 0)
            {
                _viewModel._summaryData.CloseingBalStr = Math.Abs(closingbal).ToString();
                _viewModel._summaryData.CloseingBalStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.CloseingBalStr);
                _viewModel._summaryData.CloseingBalStr = _viewModel._summaryData.CloseingBalStr + " Cr";
            }
            else
            {
                _viewModel._summaryData.CloseingBalStr = 0.ToString(preferedAmountFormat);
            }
            // Second-currency closing total, with the same rule.
            if (closingbalinCC > 0)
            {
                _viewModel._summaryData.CloseingBalInCCStr = closingbalinCC.ToString();
                _viewModel._summaryData.CloseingBalInCCStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.CloseingBalInCCStr);
                _viewModel._summaryData.CloseingBalInCCStr = _viewModel._summaryData.CloseingBalInCCStr + " Dr";
            }
            else if (closingbalinCC < 0)
            {
                _viewModel._summaryData.CloseingBalInCCStr = Math.Abs(closingbalinCC).ToString();
                _viewModel._summaryData.CloseingBalInCCStr = lh.ApplyCurrencyConverter(_viewModel._summaryData.CloseingBalInCCStr);
                _viewModel._summaryData.CloseingBalInCCStr = _viewModel._summaryData.CloseingBalInCCStr + " Cr";
            }
            else
            {
                _viewModel._summaryData.CloseingBalInCCStr = 0.ToString(preferedAmountFormat);
            }

        }


        /// <summary>
        /// Runs the query and rebuilds the tree, then copies the last visible row's values into
        /// dicList so the grid's custom summaries show them.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Querying and rebuilding must finish first, because the next step reads what the grid
            // is now showing.
            GetFromDateAndToDateValues();
            // The rows are taken from the grid's visible rows, so this must follow the rebinding
            // that LoadingTree does.
            GetFilterList(this.dynamicReport.dgReport, finalList, this.columnList);
            // Forces the grid to recompute totals. That raises CustomSummary, which applies the
            // new dicList values.
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        public void GetFromDateAndToDateValues()
        {
            try
            {
                // Created but not filled or returned in this method.
                List<TrialBalanceReportData> list = new List<TrialBalanceReportData>();

                // Nothing is queried unless both dates are set. With no branch selected, the
                // report is cleared and a message is shown.
                if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
                {
                    // Stays empty when no branch is selected, so the parse step below is skipped.
                    string retKey = string.Empty;
                    // Selected entries can include "All" at index 0. That case is checked
                    // separately below.
                    List<ReportSelectionCommonMstData> selectedBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();

                    if (selectedBranchList != null && selectedBranchList.Count > 0)
                    {
                        // The request is ReportData with an Options child that has FromDate and
                        // ToDate in four-digit year, month and day form. MstData children may
                        // follow.
                        XElement optionsXEle = new XElement("ReportData");
                        XElement conditionsXEle = new XElement("Options",
                                                        new XAttribute("FromDate", dpFromDate.SelectedDate.Value.ToString("yyyy-MM-dd")),
                                                        new XAttribute("ToDate", dpToDate.SelectedDate.Value.ToString("yyyy-MM-dd")));
                        optionsXEle.Add(conditionsXEle);
                        // Index 0 is the "All" entry added by GetComboCheckBoxBranchList. When it
                        // is ticked, the report is queried without a branch filter and the other
                        // selections are ignored.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                        {
                            // The all-branches request carries only the two dates.
                            retKey = dch.GetResultFromDataBase(SPName.RptDeskTopConfig.ToString(), optionsXEle, TransType.TrialBalanceReport.ToString());
                        }
                        else
                        {
                            // Each selected branch becomes a MstData child of Options carrying its
                            // BranchId.
                            foreach (CommonMstData data in selectedBranchList)
                            {
                                // Example: ticking branches 3 and 7 adds two MstData children with
                                // BranchId 3 and BranchId 7.
                                XElement dataXEle = new XElement("MstData", new XAttribute("BranchId", data.Id));

                                // conditionsXEle is already a child of optionsXEle, so these
                                // additions appear in the request sent below.
                                conditionsXEle.Add(dataXEle);
                            }
                            // Branch requests use a different transaction type from the
                            // all-branches request.
                            retKey = dch.GetResultFromDataBase(SPName.RptDeskTopConfig.ToString(), optionsXEle, TransType.TrialBalanceReportForBranch.ToString());
                        }
                        // The old rows are dropped once a query has run. If the result is empty,
                        // accountList stays empty and the report is cleared further down.
                        accountList.Clear();
                    }
                    else
                    {
                        // ClearingReportValues replaces accountList with an empty list, so the
                        // check below takes the clearing branch again.
                        msh.MessageBox(MessageType.Information, "Please Select Branch.");

                        ClearingReportValues();                        
                    }
                    // A non-empty result replaces accountList with freshly parsed rows.
                    if (!string.IsNullOrEmpty(retKey))
                    {
                        XElement dataXEle = XElement.Parse(retKey);
                        accountList = GetReportDataList(dataXEle);
                    }
                }
                // If either date is empty, no query runs. Whatever accountList already holds is
                // then rolled up and shown again.
                if (accountList != null && accountList.Count() > 0)
                {

                    // Rollup has to come before LoadingTree so the rows in finalList already carry
                    // their subtree totals. SetColors needs finalList, so it comes last.
                    GroupsTotalCalculation();
                    LoadingTree();
                    SetColors(finalList);

                }
                else
                {
                   
                    // An empty result clears the grid, branches, dates and footer.
                    ClearingReportValues();
                }
            }
            catch
            {
                // Any failure, such as a parse, number conversion or database error, shows one
                // generic message. Whatever state the earlier steps had reached is left as it was.
                msh.MessageBox(MessageType.Information, "Unable to load the report data.");
            }

        }
        /// <summary>
        /// The list parameter is replaced, so the caller's list is never changed. Values are taken
        /// by reflection from the last visible row for each configured column name; the cast
        /// assumes those properties are strings.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<TrailBalanceTreeViewSampleData> list, List<string> updatingColumnList)
        {
            list = new List<TrailBalanceTreeViewSampleData>();

            // Walks every visible row, including rows under collapsed or filtered groups as the
            // grid counts them, and skips group header rows.
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as TrailBalanceTreeViewSampleData);
            }

            // Cleared on every call, so totals from an earlier view do not carry over. If the grid
            // shows no rows, dicList stays empty and the grid keeps its computed totals.
            dicList.Clear();
            foreach (string columnName in updatingColumnList)
            {
                if (list.Count > 0)
                {
                   
                    // The last visible row supplies every value. In the full tree this is the last
                    // row appended by LoadingTree.
                    object obj = list[list.Count - 1];
                    // Properties are matched by exact, case-sensitive name against each configured
                    // column.
                    PropertyInfo[] propertiesInfo = obj.GetType().GetProperties();
                    foreach (PropertyInfo pi in propertiesInfo)
                    {
                        if (pi.Name.ToString() == columnName)
                        {
                            string value = (string)pi.GetValue(obj);
                            // If a column name appears twice in the list, the first value added is
                            // kept.
                            if(!dicList.ContainsKey(columnName))
                            dicList.Add(columnName, value);
                        }
                    }
                }
                    
            }
           
        }

        /// <summary>
        /// Rolls child totals up into the four top-level type rows. The deeper levels are filled
        /// first by GroupChildTotalCalculation, so each parent sums already-updated subtotals.
        /// </summary>
        public void GroupsTotalCalculation()
        {
            // The four type rows used as top-level groups. A type id missing from the result
            // leaves that group without a total.
            var dataList = accountList.Where(x => x.BaseData.Id == Convert.ToInt32(MstTypeId.NewLiabilities) || x.BaseData.Id == Convert.ToInt32(MstTypeId.Root)
                                                  || x.BaseData.Id == Convert.ToInt32(MstTypeId.Expenses) || x.BaseData.Id == Convert.ToInt32(MstTypeId.NewAssets)).ToList();
            if (dataList != null && dataList.Count > 0)
            {

                foreach (TrailBalanceTreeViewSampleData parent in dataList)
                {

                    // Direct children only. Deeper levels are reached through
                    // GroupChildTotalCalculation.
                    var childList = accountList.Where(x => x.BaseData.ParentId.Equals(parent.BaseData.Id)).ToList();
                    if (childList != null && childList.Count > 0)
                    {
                        // This must run before the sums below so that intermediate group rows hold
                        // their subtree totals and not only their own posted values.
                        GroupChildTotalCalculation(childList);

                        // Any amounts the type row had from the result are overwritten by the
                        // children's sum. Example: children with opening 100 and -40 give 60,
                        // shown with " Dr".
                        parent.OpeningBal = childList.Sum(x => x.OpeningBal);
                        if (parent.OpeningBal > 0)
                        {
                            parent.OpeningBalStr = parent.OpeningBal.ToString();
                            parent.OpeningBalStr = lh.ApplyCurrencyConverter(parent.OpeningBalStr);
                            parent.OpeningBalStr = parent.OpeningBalStr + " Dr";
                        }
                        else if (parent.OpeningBal < 0)
                        {
                            parent.OpeningBalStr = Math.Abs(parent.OpeningBal).ToString();
                            parent.OpeningBalStr = lh.ApplyCurrencyConverter(parent.OpeningBalStr);
                            parent.OpeningBalStr = parent.OpeningBalStr + " Cr";
                        }
                        else
                        {
                            parent.OpeningBalStr = 0.ToString(preferedAmountFormat);
                        }
                        parent.OpeningBalInCC = childList.Sum(x => x.OpeningBalInCC);
                        if (parent.OpeningBalInCC > 0)
                        {
                            parent.OpeningBalInCCStr = parent.OpeningBalInCC.ToString();
                            parent.OpeningBalInCCStr = lh.ApplyCurrencyConverter(parent.OpeningBalInCCStr);
                            parent.OpeningBalInCCStr = parent.OpeningBalInCCStr + " Dr";
                        }
                        else if (parent.OpeningBalInCC < 0)
                        {
                            parent.OpeningBalInCCStr = Math.Abs(parent.OpeningBalInCC).ToString();
                            parent.OpeningBalInCCStr = lh.ApplyCurrencyConverter(parent.OpeningBalInCCStr);
                            parent.OpeningBalInCCStr = parent.OpeningBalInCCStr + " Cr";
                        }
                        else
                        {
                            parent.OpeningBalInCCStr = 0.ToString(preferedAmountFormat);
                        }
                        // Credit and debit are summed once and used for both the text and the
                        // numeric properties.
                        decimal credit = childList.Sum(x => x.Cr);
                        decimal debit = childList.Sum(x => x.Dr);
                        // Unlike the balance strings, the Debit and Credit text always gets its
                        // suffix, even when the sum is zero.
                        parent.Credit = credit.ToString();
                        parent.Credit = lh.ApplyCurrencyConverter(parent.Credit);
                        parent.Credit = parent.Credit + " Cr";
                        parent.Debit = debit.ToString();
                        parent.Debit = lh.ApplyCurrencyConverter(parent.Debit);
                        parent.Debit = parent.Debit + " Dr";
                        parent.Cr = credit;
                        parent.Dr = debit;
                        // Second-currency debit and credit are summed in the same way as the main
                        // ones.
                        parent.CreditInCC = childList.Sum(x => x.CreditInCC);
                        parent.DebitInCC = childList.Sum(x => x.DebitInCC);

                        // A parent's closing balance is recomputed from the rolled-up opening,
                        // debit and credit, not summed from the children's closing balances.
                        parent.CloseingBal = parent.OpeningBal + parent.Dr - parent.Cr;
                        // Example: opening 60, debit 300 and credit 100 give a closing balance of
                        // 260, shown with " Dr".
                        if (parent.CloseingBal > 0)
                        {
                            parent.CloseingBalStr = parent.CloseingBal.ToString();
                            parent.CloseingBalStr = lh.ApplyCurrencyConverter(parent.CloseingBalStr);
                            parent.CloseingBalStr = parent.CloseingBalStr + " Dr";
                        }
                        else if (parent.CloseingBal < 0)
                        {
                            parent.CloseingBalStr = Math.Abs(parent.CloseingBal).ToString();
                            parent.CloseingBalStr = lh.ApplyCurrencyConverter(parent.CloseingBalStr);
                            parent.CloseingBalStr = parent.CloseingBalStr + " Cr";
                        }
                        else
                        {
                            parent.CloseingBalStr = 0.ToString(preferedAmountFormat);
                        }
                        // The same recomputation for the second currency.
                        parent.CloseingBalInCC = parent.OpeningBalInCC + parent.DebitInCC - parent.CreditInCC;
                        if (parent.CloseingBalInCC > 0)
                        {
                            parent.CloseingBalInCCStr = parent.CloseingBalInCC.ToString();
                            parent.CloseingBalInCCStr = lh.ApplyCurrencyConverter(parent.CloseingBalInCCStr);
                            parent.CloseingBalInCCStr = parent.CloseingBalInCCStr + " Dr";
                        }
                        else if (parent.CloseingBalInCC < 0)
                        {
                            parent.CloseingBalInCCStr = Math.Abs(parent.CloseingBalInCC).ToString();
                            parent.CloseingBalInCCStr = lh.ApplyCurrencyConverter(parent.CloseingBalInCCStr);
                            parent.CloseingBalInCCStr = parent.CloseingBalInCCStr + " Cr";
                        }
                        else
                        {
                            parent.CloseingBalInCCStr = 0.ToString(preferedAmountFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first rollup: each child that has children of its own is replaced with the totals
        /// of its subtree. A leaf keeps the values parsed from the result.
        /// </summary>
        private void GroupChildTotalCalculation(List<TrailBalanceTreeViewSampleData> childList)
        {
            // Leaf children are left unchanged. Only children that have children of their own are
            // overwritten.
            foreach (TrailBalanceTreeViewSampleData child in childList)
            {
                // Children are found by scanning the whole accountList for this id as ParentId.
                // Rows whose ParentId GetReportDataList moved to a type id are grouped under that
                // type row.
                var dList = accountList.Where(x => x.BaseData.ParentId.Equals(child.BaseData.Id)).ToList();
                if (dList != null && dList.Count > 0)
                {
                    // Recursing first means the grandchildren already hold their subtotals when
                    // this level sums them.
                    GroupChildTotalCalculation(dList);
                    // Example: grandchildren with debit 120 and 80 give this child a debit of 200,
                    // replacing its own parsed debit.
                    decimal credit = dList.Sum(x => x.Cr);
                    decimal debit = dList.Sum(x => x.Dr);

                    // The opening balance of a child with children becomes the sum of its
                    // children's openings, already rolled up below it.
                    child.OpeningBal = dList.Sum(x => x.OpeningBal);
                    if (child.OpeningBal > 0)
                    {
                        child.OpeningBalStr = child.OpeningBal.ToString();
                        child.OpeningBalStr = lh.ApplyCurrencyConverter(child.OpeningBalStr);
                        child.OpeningBalStr = child.OpeningBalStr + " Dr";
                    }
                    else if (child.OpeningBal < 0)
                    {
                        child.OpeningBalStr = Math.Abs(child.OpeningBal).ToString();
                        child.OpeningBalStr = lh.ApplyCurrencyConverter(child.OpeningBalStr);
                        child.OpeningBalStr = child.OpeningBalStr + " Cr";
                    }
                    else
                    {
                        child.OpeningBalStr = 0.ToString(preferedAmountFormat);
                    }
                    child.OpeningBalInCC = dList.Sum(x => x.OpeningBalInCC);
                    if (child.OpeningBalInCC > 0)
                    {
                        child.OpeningBalInCCStr = child.OpeningBalInCC.ToString();
                        child.OpeningBalInCCStr = lh.ApplyCurrencyConverter(child.OpeningBalInCCStr);
                        child.OpeningBalInCCStr = child.OpeningBalInCCStr + " Dr";
                    }
                    else if (child.OpeningBalInCC < 0)
                    {
                        child.OpeningBalInCCStr = Math.Abs(child.OpeningBalInCC).ToString();
                        child.OpeningBalInCCStr = lh.ApplyCurrencyConverter(child.OpeningBalInCCStr);
                        child.OpeningBalInCCStr = child.OpeningBalInCCStr + " Cr";
                    }
                    else
                    {
                        child.OpeningBalInCCStr = 0.ToString(preferedAmountFormat);
                    }
                    child.Credit = credit.ToString();
                    child.Credit = lh.ApplyCurrencyConverter(child.Credit);
                    child.Credit = child.Credit + " Cr";
                    child.Debit = debit.ToString();
                    child.Debit = lh.ApplyCurrencyConverter(child.Debit);
                    child.Debit = child.Debit + " Dr";
                    child.Cr = credit;
                    child.Dr = debit;
                    child.CreditInCC = dList.Sum(x => x.CreditInCC);
                    child.DebitInCC = dList.Sum(x => x.DebitInCC);

                    // The closing balance is recomputed from the rolled-up opening, debit and
                    // credit, in the same way as for the type rows.
                    child.CloseingBal = child.OpeningBal + child.Dr - child.Cr;
                    if (child.CloseingBal > 0)
                    {
                        child.CloseingBalStr = child.CloseingBal.ToString();
                        child.CloseingBalStr = lh.ApplyCurrencyConverter(child.CloseingBalStr);
                        child.CloseingBalStr = child.CloseingBalStr + " Dr";
                    }
                    else if (child.CloseingBal < 0)
                    {
                        child.CloseingBalStr = Math.Abs(child.CloseingBal).ToString();
                        child.CloseingBalStr = lh.ApplyCurrencyConverter(child.CloseingBalStr);
                        child.CloseingBalStr = child.CloseingBalStr + " Cr";
                    }
                    else
                    {
                        child.CloseingBalStr = 0.ToString(preferedAmountFormat);
                    }
                    // The same recomputation for the second currency.
                    child.CloseingBalInCC = child.OpeningBalInCC + child.DebitInCC - child.CreditInCC;
                    if (child.CloseingBalInCC > 0)
                    {
                        child.CloseingBalInCCStr = child.CloseingBalInCC.ToString();
                        child.CloseingBalInCCStr = lh.ApplyCurrencyConverter(child.CloseingBalInCCStr);
                        child.CloseingBalInCCStr = child.CloseingBalInCCStr + " Dr";
                    }
                    else if (child.CloseingBalInCC < 0)
                    {
                        child.CloseingBalInCCStr = Math.Abs(child.CloseingBalInCC).ToString();
                        child.CloseingBalInCCStr = lh.ApplyCurrencyConverter(child.CloseingBalInCCStr);
                        child.CloseingBalInCCStr = child.CloseingBalInCCStr + " Cr";
                    }
                    else
                    {
                        child.CloseingBalInCCStr = 0.ToString(preferedAmountFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each result element into one account row, preceded by any of its ancestors not yet
        /// emitted. It also works out the display strings and the netted amounts.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetReportDataList(XElement dataXEle)
        {
            List<TrailBalanceTreeViewSampleData> list = new List<TrailBalanceTreeViewSampleData>();

            // Fresh for each parse, so ancestors emitted for one query do not suppress them in the
            // next.
            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
            foreach (XElement xEle in dataXEle.Elements())
            {
                TrailBalanceTreeViewSampleData data = new TrailBalanceTreeViewSampleData();
                // A missing attribute leaves the property at its default. For the amounts that
                // default is zero.
                if (xEle.Attribute("Account") != null) data.AccountName = xEle.Attribute("Account").Value;
                // The master record is fetched from the database once per result row.
                if (xEle.Attribute("AccountId") != null) data.BaseData = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);
                // Convert.ToDecimal throws on text that is not a number.
                // GetFromDateAndToDateValues catches that and shows its generic message.
                if (xEle.Attribute("OB") != null) data.OpeningBal = Convert.ToDecimal(xEle.Attribute("OB").Value);
                if (xEle.Attribute("OBInCC") != null) data.OpeningBalInCC = Convert.ToDecimal(xEle.Attribute("OBInCC").Value);
                // A positive balance is shown with a " Dr" suffix and a negative one as its
                // absolute value with " Cr"; zero uses the user's amount format and has no suffix.
                if (data.OpeningBal > 0)
                {
                    data.OpeningBalStr = data.OpeningBal.ToString();
                    data.OpeningBalStr = lh.ApplyCurrencyConverter(data.OpeningBalStr);
                    data.OpeningBalStr = data.OpeningBalStr + " Dr";
                }
                else if (data.OpeningBal < 0)
                {
                    data.OpeningBalStr = Math.Abs(data.OpeningBal).ToString();
                    data.OpeningBalStr = lh.ApplyCurrencyConverter(data.OpeningBalStr);
                    data.OpeningBalStr = data.OpeningBalStr + " Cr";
                }
                else
                {
                    data.OpeningBalStr = 0.ToString(preferedAmountFormat);
                }
                // Second-currency opening text, with the same sign and suffix rule as the main
                // opening.
                if (data.OpeningBalInCC > 0)
                {
                    data.OpeningBalInCCStr = data.OpeningBalInCC.ToString();
                    data.OpeningBalInCCStr = lh.ApplyCurrencyConverter(data.OpeningBalInCCStr);
                    data.OpeningBalInCCStr = data.OpeningBalInCCStr + " Dr";
                }
                else if (data.OpeningBalInCC < 0)
                {
                    data.OpeningBalInCCStr = Math.Abs(data.OpeningBalInCC).ToString();
                    data.OpeningBalInCCStr = lh.ApplyCurrencyConverter(data.OpeningBalInCCStr);
                    data.OpeningBalInCCStr = data.OpeningBalInCCStr + " Cr";
                }
                else
                {
                    data.OpeningBalInCCStr = 0.ToString(preferedAmountFormat);
                }
                // Debit and credit are read before the netting below. A missing attribute counts
                // as zero.
                if (xEle.Attribute("Debit") != null) data.Dr = Convert.ToDecimal(xEle.Attribute("Debit").Value);
                if (xEle.Attribute("DebitInCC") != null) data.DebitInCC = Convert.ToDecimal(xEle.Attribute("DebitInCC").Value);
                if (xEle.Attribute("Credit") != null) data.Cr = Convert.ToDecimal(xEle.Attribute("Credit").Value);
                if (xEle.Attribute("CreditInCC") != null) data.CreditInCC = Convert.ToDecimal(xEle.Attribute("CreditInCC").Value);
                // Debit and credit from the row are netted so only one side stays non-zero.
                // Example: Debit 500 and Credit 200 become Dr 300 and Cr 0; equal sides both
                // become 0.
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
                // The second-currency debit and credit are netted on their own, so the CC side can
                // differ from the main currency side for the same row.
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

                // Closing balance is opening plus the netted debit minus the netted credit, with
                // debit as positive. Example: OB 1000, Dr 300, Cr 0 gives 1300, shown as "1300 Dr"
                // after currency formatting.
                data.CloseingBal = data.OpeningBal + data.Dr - data.Cr;
                if (data.CloseingBal > 0)
                {
                    data.CloseingBalStr = data.CloseingBal.ToString();
                    data.CloseingBalStr = lh.ApplyCurrencyConverter(data.CloseingBalStr);
                    data.CloseingBalStr = data.CloseingBalStr + " Dr";
                }
                else if (data.CloseingBal < 0)
                {
                    data.CloseingBalStr = Math.Abs(data.CloseingBal).ToString();
                    data.CloseingBalStr = lh.ApplyCurrencyConverter(data.CloseingBalStr);
                    data.CloseingBalStr = data.CloseingBalStr + " Cr";
                }
                else
                {
                    data.CloseingBalStr = 0.ToString(preferedAmountFormat);
                }
                // The second-currency closing balance is computed from its own netted values.
                // Example: OBInCC 50, DebitInCC 0 and CreditInCC 80 give -30, shown as 30 with "
                // Cr".
                data.CloseingBalInCC = data.OpeningBalInCC + data.DebitInCC - data.CreditInCC;
                if (data.CloseingBalInCC > 0)
                {
                    data.CloseingBalInCCStr = data.CloseingBalInCC.ToString();
                    data.CloseingBalInCCStr = lh.ApplyCurrencyConverter(data.CloseingBalInCCStr);
                    data.CloseingBalInCCStr = data.CloseingBalInCCStr + " Dr";
                }
                else if (data.CloseingBalInCC < 0)
                {
                    data.CloseingBalInCCStr = Math.Abs(data.CloseingBalInCC).ToString();
                    data.CloseingBalInCCStr = lh.ApplyCurrencyConverter(data.CloseingBalInCCStr);
                    data.CloseingBalInCCStr = data.CloseingBalInCCStr + " Cr";
                }
                else
                {
                    data.CloseingBalInCCStr = 0.ToString(preferedAmountFormat);
                }

                // Each account row is preceded by any ancestor rows not yet emitted, so a parent
                // appears above its first child. The shared list carries the ancestors already
                // seen across all rows of this parse.
                List<TrailBalanceTreeViewSampleData> parentList = GetParentData(data, newLiabilityParentsList);
                foreach (TrailBalanceTreeViewSampleData item in parentList)
                {
                    // An ancestor row's tree id is its own account id.
                    item.TreeId = item.BaseData.Id;
                    // GroupId 1 marks the inserted ancestor as a group row. It is then made bold
                    // and dropped from the SF view.
                    item.BaseData.GroupId = 1;
                    // An ancestor with no parent is hung under its type id, which lets the type
                    // rows act as top-level groups.
                    if (item.BaseData.ParentId == 0)
                    {
                        item.BaseData.ParentId = Convert.ToInt32(item.BaseData.TypeId);
                    }
                    // The four top-level type rows keep their names unindented; every other
                    // ancestor is indented by its depth.
                    if (item.BaseData.Id != Convert.ToInt32(MstTypeId.NewLiabilities) && item.BaseData.Id != Convert.ToInt32(MstTypeId.Root) &&
                        item.BaseData.Id != Convert.ToInt32(MstTypeId.Expenses) && item.BaseData.Id != Convert.ToInt32(MstTypeId.NewAssets))
                    {
                        // The indent is built after ParentId has been moved to the type id, so the
                        // walk starts from the type row.
                        string emptyspaces = ApplyEmptySpaces(item.BaseData, string.Empty);
                        item.AccountName = emptyspaces + item.AccountName;
                    }
                    // Ancestors go into the list before the account that caused them, in
                    // root-first order.
                    list.Add(item);
                }

                // A parentless account is attached to its type id, except for CurrentAssets, which
                // keeps ParentId 0 and is later picked up by the parameterless ListFiltering.
                if (data.BaseData.ParentId == 0)
                {
                    if (data.BaseData.TypeId != (int)MstTypeId.CurrentAssets) data.BaseData.ParentId = Convert.ToInt32(data.BaseData.TypeId);
                    // GroupId 1 marks a row as a group row; SetColors makes these bold, and the SF
                    // view filters them out.
                    data.BaseData.GroupId = 1;
                }
                // The row's own indent depends on its possibly updated ParentId, so it is computed
                // after the reassignment above.
                string emptySpace = ApplyEmptySpaces(data.BaseData, string.Empty);
                data.AccountName = emptySpace + data.AccountName;
                // The account row itself is appended after its ancestors.
                list.Add(data);
            }

            return list;
        }

        /// <summary>
        /// Builds the leading indent for an account name, three spaces per level, by walking the
        /// parent chain with the same id ranges as GetParentData.
        /// </summary>
        public string ApplyEmptySpaces(CommonMstData data, string emptySpace)
        {
            List<CommonMstData> parentItemList = new List<CommonMstData>();
            // Lookup order for the parent: ParentId 0 means the type row, ids 4 to 9999 come from
            // the cache, and any other id goes to the database.
            if (data.ParentId == 0)
            {
                parentItemList = this.AccountsTreeList.Where(x => x.Id.Equals(Convert.ToInt32(data.TypeId))).ToList();
            }
            else if (data.ParentId > 3 && data.ParentId < 10000)
            {
                parentItemList = this.AccountsTreeList.Where(x => x.Id.Equals(data.ParentId)).ToList();

            }
            else
            {
                // The database lookup always adds one entry, so the indent below is applied even
                // for a parent outside the cached range.
                parentItemList.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.ParentId.ToString()));
            }
            if (parentItemList.Count > 0)
            {
                // One indent of three spaces is added for each level found.
                emptySpace = "   " + emptySpace;
                List<CommonMstData> parentItem = new List<CommonMstData>();
                // A parent with Id 0 is replaced by its type row for the next step up.
                if (parentItemList[0].Id == 0)
                {
                    parentItem = this.AccountsTreeList.Where(x => x.Id.Equals(Convert.ToInt32(parentItemList[0].TypeId))).ToList();
                }
                else if (parentItemList[0].Id > 3 && parentItemList[0].Id < 10000)
                {
                    parentItem = this.AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();

                }

                else
                {
                    // Outside the cached range, the next step is found from the parent's own
                    // ParentId, using the same three-way rule.
                    if (parentItemList[0].ParentId == 0)
                    {
                        parentItem = this.AccountsTreeList.Where(x => x.Id.Equals(Convert.ToInt32(parentItemList[0].TypeId))).ToList();
                    }
                    else if (parentItemList[0].ParentId > 3 && parentItemList[0].ParentId < 10000)
                    {
                        parentItem = this.AccountsTreeList.Where(x => x.Id.Equals(parentItemList[0].ParentId)).ToList();

                    }
                    else
                    {
                        parentItem.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(parentItemList[0].ParentId.ToString()));
                    }
                }              
                if (parentItem.Count > 0)
                {
                    // The walk keeps recursing while the grandparent is not one of the
                    // low-numbered roots (1 to 3). Reaching one of them adds one last level and
                    // stops.
                    if (parentItem[0].ParentId > 3 || parentItem[0].ParentId == 0)
                    {
                        emptySpace = ApplyEmptySpaces(parentItemList[0], emptySpace);
                    }
                    else
                    {
                        // Example: account, then parent P, then grandparent G whose ParentId is 2.
                        // This gives two levels, six spaces.
                        emptySpace = "   " + emptySpace;
                    }

                }
            }
            // Returns the accumulated spaces, or the given prefix unchanged when no parent is
            // found.
            return emptySpace;
        }

        /// <summary>
        /// Walks up from the row's parent and returns the ancestor rows not yet in the shared list,
        /// root first. The shared list is added to before the recursion, so each ancestor is
        /// emitted only once.
        /// </summary>
        public List<TrailBalanceTreeViewSampleData> GetParentData(TrailBalanceTreeViewSampleData data, List<CommonMstData> newLiabilityParentsList)
        {
            List<TrailBalanceTreeViewSampleData> trailBalanceData = new List<TrailBalanceTreeViewSampleData>();
            List<CommonMstData> itemList = new List<CommonMstData>();
            // Parent ids 4 to 9999 are resolved from the cached account tree. ParentId 0 means the
            // parent is the type row, and any other id is loaded from the database.
            if (data.BaseData.ParentId == 0)
            {
                itemList = this.AccountsTreeList.Where(x => x.Id.Equals(Convert.ToInt32(data.BaseData.TypeId))).ToList();
            }
            else if (data.BaseData.ParentId < 10000 && data.BaseData.ParentId > 3)
            {
                itemList = this.AccountsTreeList.Where(x => x.Id.Equals(data.BaseData.ParentId)).ToList();
            }
            else
            {
                itemList.Add(new ListHelper().GetMasterDataFromDataBaseUsingMstId(data.BaseData.ParentId.ToString()));
            }

            // A default record stands in when the lookup finds nothing. Its Id 0 ends the walk
            // below.
            CommonMstData parentItem = new CommonMstData();
            if (itemList.Count > 0)
            {
                parentItem = itemList[0];
            }

            List<CommonMstData> newParentItemList = new List<CommonMstData>();
            // When the parent lookup finds nothing, parentItem keeps Id 0 and the recursion stops,
            // which ends the walk at the top of the tree.
            if (parentItem.Id == 0)
            {
                // For an Id 0 parent, the already-emitted list is checked against the type id
                // instead.
                newParentItemList = newLiabilityParentsList.Where(x => x.Id.Equals(Convert.ToInt32(parentItem.TypeId)) && x.Id != 0).ToList();
            }
            else
            {
                newParentItemList = newLiabilityParentsList.Where(x => x.Id.Equals(parentItem.Id) && x.Id != 0).ToList();
            }

            // A parent is emitted only if it is real (non-zero Id) and not already in the shared
            // list.
            if (newParentItemList.Count <= 0 && parentItem.Id != 0)
            {
                newLiabilityParentsList.Add(parentItem);
                // The new ancestor row carries only the master record and its name. Its amounts
                // start at their defaults until the rollup fills group rows.
                TrailBalanceTreeViewSampleData newItem = new TrailBalanceTreeViewSampleData();
                newItem.BaseData = parentItem;
                newItem.AccountName = newItem.BaseData.Name;
                // Recursion collects this parent's own missing ancestors first. Example: account A
                // under B under C, where C is the top, returns C then B.
                List<TrailBalanceTreeViewSampleData> returnList = GetParentData(newItem, newLiabilityParentsList);
                foreach (TrailBalanceTreeViewSampleData item in returnList)
                {
                    trailBalanceData.Add(item);
                }
                // The parent comes after its ancestors, which keeps the list root-first.
                trailBalanceData.Add(newItem);
            }
            return trailBalanceData;
        }

        /// <summary>
        /// Flags group rows (GroupId 1) as bold for the bold row style set up in the constructor.
        /// </summary>
        public void SetColors(List<TrailBalanceTreeViewSampleData> newList)
        {
            if (newList != null && newList.Count > 0)
            {                
                // Only rows marked GroupId 1 are changed. IsBold is only set to true here, and
                // each query parses new row objects.
                var newitemList = newList.Where(x => x.BaseData.GroupId.Equals(1)).ToList();

                if (newitemList != null && newitemList.Count() > 0)
                {
                    foreach (TrailBalanceTreeViewSampleData item in newitemList)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search returning the first visual descendant of type T, or default(T) when
        /// none is found.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                // Each child is tested first, then its subtree is searched fully before the next
                // sibling.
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
        /// Alternates AliceBlue and Bisque by depth. The hex strings are the ARGB forms of those
        /// two colors, and the root level is AliceBlue.
        /// </summary>
        private void RecursionOfColorOfTree(TreeViewItem tvi, TreeViewItem ptvi)
        {
            // A parent whose background matches neither string leaves this item's background
            // unchanged. The item's children are then compared with that same parent.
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
                // The top item starts the AliceBlue and Bisque alternation.
                tvi.Background = new SolidColorBrush(Colors.AliceBlue);
                ptvi = tvi;
            }
            if (tvi.HasItems && tvi.Items.Count > 0)
            {
                // Each item in Items is cast to TreeViewItem by the foreach. Items of any other
                // type throw InvalidCastException.
                foreach (TreeViewItem tvi1 in tvi.Items)
                {
                    RecursionOfColorOfTree(tvi1, ptvi);
                }
            }
        }
        /// <summary>
        /// Rebuilds finalList in display order: the Liabilities, Root, Expenses and Assets subtrees
        /// first, then the parentless accounts that carry a type.
        /// </summary>
        private void LoadingTree()
        {
            if (accountList != null && accountList.Count > 0)
            {
                // The same list instance is emptied and refilled. The grid is unbound further down
                // before it is rebound.
                finalList.Clear();

                // The order of these calls sets the display order of the four type subtrees.
                this.ListFiltering(Convert.ToInt32(MstTypeId.NewLiabilities));
                this.ListFiltering(Convert.ToInt32(MstTypeId.Root));
                this.ListFiltering(Convert.ToInt32(MstTypeId.Expenses));
                this.ListFiltering(Convert.ToInt32(MstTypeId.NewAssets));
                // Runs last, so parentless CurrentAssets accounts follow the four type subtrees.
                this.ListFiltering();
                // Clearing first makes the grid reload even when the same list instance is
                // assigned again.
                dynamicReport.dgReport.ItemsSource = null;
                // With SF set, only non-group rows (GroupId 0) are shown, sorted by name. The
                // OrderBy key assignment also trims the indent out of each AccountName in place.
                if (_viewModel._summaryData.SF == 1)
                {
                    // Since the names are trimmed in place, a later rebind of the full tree by the
                    // mouse handlers shows these rows without indent until the next query.
                    var SFFinalList = finalList.Where(x => x.BaseData.GroupId.Equals(0)).OrderBy(x => x.AccountName = GetAcccoutName(x.AccountName)).ToList();
                    dynamicReport.dgReport.ItemsSource = SFFinalList;
                }
                else
                {
                    dynamicReport.dgReport.ItemsSource = finalList;
                }
                // The footer totals are read from finalList, so this has to run after the list is
                // rebuilt.
                UpdateSummaryData();

            }
        }

        /// <summary>
        /// Null or empty input gives an empty string. Otherwise leading and trailing spaces are
        /// trimmed, so "      Cash" becomes "Cash".
        /// </summary>
        private string GetAcccoutName(string name)
        {
            string accountname = string.Empty;
            if (!string.IsNullOrEmpty(name))
            {
                accountname = name.Trim();
            }
            return accountname;
        }
        /// <summary>
        /// Appends the active row with this id followed by its active descendants depth-first. An
        /// inactive root skips its whole subtree.
        /// </summary>
        public void ListFiltering(int parentId)
        {
            // Rows are collected in a local list and appended to finalList in one step at the end.
            List<TrailBalanceTreeViewSampleData> sample1 = new List<TrailBalanceTreeViewSampleData>();
            var list = accountList.Where(x => x.BaseData.Id.Equals(parentId)).ToList();
            foreach (TrailBalanceTreeViewSampleData parentItem in list)
            {
                // A root whose Inactive value is not 0 is skipped together with all of its
                // children.
                if(parentItem.BaseData.Inactive ==0)
                {
                    sample1.Add(parentItem);
                    // Direct children, walked depth-first in the order they appear in accountList.
                    var list1 = accountList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                    if (list1 != null && list1.Count > 0)
                    {
                        this.AddingChildItemsToParentItem(parentItem, list1, sample1);
                    }
                   
                }
              
            }
            finalList.AddRange(sample1);
        }
        /// <summary>
        /// Handles accounts with no parent but a type. A leaf gets a copy row one indent deeper
        /// carrying the same amounts, so it shows as both a heading and a line.
        /// </summary>
        public void ListFiltering()
        {
            List<TrailBalanceTreeViewSampleData> sample1 = new List<TrailBalanceTreeViewSampleData>();

            // After GetReportDataList, parentless rows with a type above 0 are the CurrentAssets
            // accounts that kept ParentId 0.
            var list = accountList.Where(x => x.BaseData.ParentId.Equals(0) && x.BaseData.TypeId > 0).ToList();
            foreach (TrailBalanceTreeViewSampleData parentItem in list)
            {
                if (parentItem.BaseData.Inactive == 0)
                {
                    sample1.Add(parentItem);
                    var list1 = accountList.Where(x => x.BaseData.ParentId.Equals(parentItem.BaseData.Id)).ToList();
                    if (list1 != null && list1.Count > 0)
                    {
                        this.AddingChildItemsToParentItem(parentItem, list1, sample1);
                    }
                    else
                    {
                        // The copy is indented three more spaces and points at the original
                        // through ParentId. Its amounts are copied, not summed.
                        TrailBalanceTreeViewSampleData data = new TrailBalanceTreeViewSampleData();
                        data.AccountName = "   " + parentItem.AccountName;
                        data.BaseData.ParentId = parentItem.BaseData.Id;
                        data.OpeningBal = parentItem.OpeningBal;
                        data.OpeningBalStr = parentItem.OpeningBalStr;
                        data.OpeningBalInCC = parentItem.OpeningBalInCC;
                        data.OpeningBalInCCStr = parentItem.OpeningBalInCCStr;
                        data.Dr = parentItem.Dr;
                        data.DebitInCC = parentItem.DebitInCC;
                        data.Cr = parentItem.Cr;
                        data.CreditInCC = parentItem.CreditInCC;

                        // The copy's closing balance is recomputed from the parent's opening,
                        // debit and credit.
                        data.CloseingBal = parentItem.OpeningBal + parentItem.Dr - parentItem.Cr;
                        if (data.CloseingBal > 0)
                        {
                            data.CloseingBalStr = parentItem.CloseingBal.ToString();
                            data.CloseingBalStr = lh.ApplyCurrencyConverter(data.CloseingBalStr);
                            data.CloseingBalStr = data.CloseingBalStr + " Dr";
                        }
                        else if (data.CloseingBal < 0)
                        {
                            data.CloseingBalStr = Math.Abs(data.CloseingBal).ToString();
                            data.CloseingBalStr = lh.ApplyCurrencyConverter(data.CloseingBalStr);
                            data.CloseingBalStr = data.CloseingBalStr + " Cr";
                        }
                        else
                        {
                            data.CloseingBalStr = 0.ToString(preferedAmountFormat);
                        }
                        data.CloseingBalInCC = parentItem.OpeningBalInCC + parentItem.DebitInCC - parentItem.CreditInCC;
                        if (data.CloseingBalInCC > 0)
                        {
                            data.CloseingBalInCCStr = parentItem.CloseingBalInCC.ToString();
                            data.CloseingBalInCCStr = lh.ApplyCurrencyConverter(data.CloseingBalInCCStr);
                            data.CloseingBalInCCStr = data.CloseingBalInCCStr + " Dr";
                        }
                        else if (data.CloseingBalInCC < 0)
                        {
                            data.CloseingBalInCCStr = Math.Abs(data.CloseingBalInCC).ToString();
                            data.CloseingBalInCCStr = lh.ApplyCurrencyConverter(data.CloseingBalInCCStr);
                            data.CloseingBalInCCStr = data.CloseingBalInCCStr + " Cr";
                        }
                        else
                        {
                            data.CloseingBalInCCStr = 0.ToString(preferedAmountFormat);
                        }

                        // The copy is placed directly after the row it was made from.
                        sample1.Add(data);

                    }
                }
              
            }

            // These rows are appended after the four type subtrees.
            finalList.AddRange(sample1);
        }

        /// <summary>
        /// Depth-first walk that appends each active child and then its descendants. A child with
        /// no direct children also pulls in parentless accounts whose type id equals this child's
        /// id.
        /// </summary>
        private void AddingChildItemsToParentItem(TrailBalanceTreeViewSampleData parentItem, List<TrailBalanceTreeViewSampleData> childList, List<TrailBalanceTreeViewSampleData> dummyList)
        {
            foreach (TrailBalanceTreeViewSampleData item in childList)
            {
                if (item.BaseData.Inactive == 0)
                {
                    // Each child is added before its own descendants, giving pre-order display.
                    dummyList.Add(item);
                    var childItemdList = accountList.Where(x => x.BaseData.ParentId.Equals(item.BaseData.Id)).ToList();
                    if (childItemdList != null && childItemdList.Count == 0)
                    {
                        childItemdList = accountList.Where(x => x.BaseData.ParentId == 0 && x.BaseData.TypeId.Equals(item.BaseData.Id)).ToList();
                    }
                    if (childItemdList != null && childItemdList.Count > 0)
                    {
                        // Inactive children are skipped together with everything that would have
                        // been reached through them.
                        AddingChildItemsToParentItem(item, childItemdList, dummyList);
                    }
                   
                }
               
            }
        }
    }
}
