/*
 * Loads a customer balances report into a DevExpress grid for one "as at" date and keeps the
 * footer totals in step with whatever rows the grid's filter leaves visible. The constructor reads
 * the saved report configuration, builds columns, colour rules, formula, grouping and condition
 * settings from it, and falls back to the built-in column layout when none is saved. A View click
 * fetches rows from a stored procedure, applies the saved conditions, grouping and formulas in
 * that order, and binds the result. Each filter change or view then walks the visible rows to
 * refresh the summary view model and the per-column totals that the grid's custom summary handler
 * reads. Print, export, email, SMS, pivot and chart actions pass the grid, the summary data and
 * the column layouts to shared helpers.
 */
using PrivoLia.ReportsModel;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using ValdaVio;
using GarlaRex;
using TalleTor.Helpers;
namespace RalbeFen.Reports
{
    public partial class CustomerBalancesReportNewUC : UserControl, TalleTor.Rules.IReportWithSMS
    {
        /// <summary>
        /// Menu item this report was opened from; it is the key for loading and saving its
        /// configuration and is passed to most helper calls.
        /// </summary>
        private LandevelMenuItemData _fmData;
        int _menuItemId;
        BalancesAllReportViewModel _viewModel;

        /// <summary>
        /// Per-column footer text filled by GetFilterList and read by dgReport_CustomSummary; only
        /// Balance and BalanceInCC ever receive a non-empty value.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid after the last successful View, with conditions, grouping and
        /// formulas already applied.
        /// </summary>
        List<BalancesAllReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula column definitions from the configuration; stays null when none are saved, which
        /// turns off formula evaluation on load.
        /// </summary>
        XElement FormulaEle = null;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which then collects only
        /// the configured columns that carry a ColumnColor or RowColor.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// StandardColumns element of the saved configuration, or null when none was saved; print
        /// calls use it alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        ListHelper lh;
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// User-chosen columns that pivot and chart merge with the default column list.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Order matters here: ApplyingConfiguration must build the grid columns before the summary
        /// fields are set up on them, and dicList must exist before any summary or filter event can
        /// fire.
        /// </summary>
        public CustomerBalancesReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new BalancesAllReportViewModel();
            classList = new List<BalancesAllReportData>();
            lh = new ListHelper();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new GarlaRex.MSGHelper();

            // The view model's summary data is rebound here after the configuration pass.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;

            // The configuration is read again here, separately from ApplyingConfiguration, to
            // choose which layout the summary fields come from; the default layout is used when
            // nothing is saved or the saved element is empty.
            XElement configXElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXElement != null && configXElement.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configXElement, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;

            // The Loaded handler is empty, so all setup happens in the constructor.
            this.Loaded += CustomerBalancesReportNewUC_Loaded;

            // Tag exposes the colour-bearing column elements gathered by ApplyingConfiguration.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Skips InitializeComponent and every field assignment, so helpers and collections stay
        /// null; members that use them only work on an instance built by the other constructor.
        /// </summary>
        public CustomerBalancesReportNewUC()
        { }
        private void CustomerBalancesReportNewUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Numbers row headers from 1 instead of the grid's zero-based row index.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        List<string> columnList;
        Dictionary<string, string> dicList;
        /// <summary>
        /// Overrides a footer total with the text stored for its field in dicList. Empty values are
        /// skipped so the grid's own computed total stays, which is the case for every column
        /// except Balance and BalanceInCC.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            GridSummaryItem item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (var i in dicList)
                    {
                        if (item.FieldName.Equals(i.Key))
                        {
                            if (!string.IsNullOrEmpty(i.Value))
                            {
                                e.TotalValue = i.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filtering changes which rows are visible, so the summary view model and dicList are
        /// rebuilt first and the grid then recomputes its totals, which calls
        /// dgReport_CustomSummary.
        /// </summary>
        private void dgReport_FilterChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Walks the saved configuration's child elements and routes each known one:
        /// StandardColumns builds the grid columns and colour list, FormulaColumn keeps formulas,
        /// GroupByData fills the key and value lists, and Conditions fills the row filters.
        /// Unrecognised elements are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXElement != null && configXElement.HasElements)
            {
                foreach (var ele in configXElement.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement Columns = configXElement.Element("StandardColumns");
                        configColumnsListXEle = Columns;
                        if (Columns != null && Columns.HasElements)
                        {
                            // The whole configuration element is passed, not just its
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(configXElement);
                            foreach (var xEle in Columns.Elements())
                            {
                                // A column is kept for row or cell styling only when it has a
                                // colour child element.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element without children falls back to the
                            // built-in layout.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumns = configXElement.Element("FormulaColumn");
                        if (FormulaColumns != null && FormulaColumns.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so no
                            // formulas run on load.
                            FormulaEle = FormulaColumns;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var xele in ele.Elements())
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
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }
        /// <summary>
        /// Builds the default layout: a ReportConfigurationData root with one StandardColumns child
        /// holding 17 Column elements, RNo 0 to 16. Debit, Credit and their CC variants are Amount
        /// columns with totals and group sums enabled, while Balance and BalanceInCC are Text
        /// columns whose footers come from dgReport_CustomSummary. A fresh tree is parsed on each
        /// call, so callers reach the Column elements through Elements().Elements().
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlStr = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Party' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PreExecutive' ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='16' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xmlStr);
        }
        #region btn events

        /// <summary>
        /// Styles are applied before data is bound; the filtered summary is rebuilt only after the
        /// new rows are in the grid, and totals are refreshed last.
        /// </summary>
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Needs a selected As At date and only shows a message without one. The date is sent as
        /// yyyy-MM-dd together with the logged-in user id inside a ReportData/Options element.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (dpAsAt.SelectedDate != null && dpAsAt.SelectedDate.HasValue)
            {
                XElement newClassTypeEle1 = new XElement("ReportData",
                                                  new XElement("Options",
                                                      new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")),
                                                      new XAttribute("UserId", LoginUserSession._userId)
                                                      ));
                var strudentStatusList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.PrcRptCustomerBalancesList.ToString(), newClassTypeEle1, TalleTor.LandevelEnums.TransType.CustomerBalancesReport.ToString(), new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();

                // An empty or null result clears the grid and resets the summary instead of
                // binding an empty list.
                if (strudentStatusList != null && strudentStatusList.Count > 0)
                {
                    // Conditions filter rows before grouping, so grouped rows are built only from
                    // rows that pass.
                    if (conditionsList.Count > 0)
                    {
                        strudentStatusList = new ReportConfigGroupByHelper().GetConditionsDataList(strudentStatusList, conditionsList).Cast<BalancesAllReportData>().ToList();
                    }
                    // Grouping runs only when at least one value column is configured; keys alone
                    // do nothing.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        strudentStatusList = gbh.GroupingTheGivenListByUsingKeysAndValues(strudentStatusList, keysList, valuesList, new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the deferred Select to run the formula call on every row;
                        // the list it returns is discarded and strudentStatusList is kept.
                        strudentStatusList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = strudentStatusList;
                    //inv_assign the totals label summary
                    _viewModel.UpdateBalances(classList);
                    // Clearing ItemsSource first makes the grid drop its old binding before taking
                    // the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter every row out, in which case the grid is left unbound.
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select AsAt Date.");
            }
        }

        /// <summary>
        /// Collects data rows in visible order, skipping group header rows, so the result reflects
        /// the grid's current filter and grouping. The list parameter is reassigned at once, so the
        /// caller's list is not read or changed. For each column name that is a property of the row
        /// type, an entry is added to dicList. For example, columns {"Debit","Balance"} give Debit
        /// → "" and Balance → the summary's Balance text. No entries are made when no row is
        /// visible.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<BalancesAllReportData> list, List<string> updatingColumnList)
        {
            list = new List<BalancesAllReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as BalancesAllReportData);
            }
            // Filtered Items summary
            _viewModel.UpdateFooterData(list);
            // Clearing first drops footer texts from the previous filter, so columns with no
            // visible rows fall back to the grid's own totals.
            dicList.Clear();
            foreach (string columnData in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Only the last row's runtime type is used to list properties; the row values
                    // themselves are not read.
                    object ob = list[list.Count - 1];
                    System.Reflection.PropertyInfo[] properties = ob.GetType().GetProperties();
                    foreach (var p in properties)
                    {
                        if (p.Name.ToString() == columnData)
                        {
                            string value = string.Empty;
                            if (columnData == "Balance")
                                value = _viewModel._summaryData.Balance;
                            if (columnData == "BalanceInCC")
                                value = _viewModel._summaryData.BalanceInCC;
                            // The key check keeps a repeated column name in updatingColumnList
                            // from throwing on a second Add.
                            if (!dicList.ContainsKey(columnData))
                                dicList.Add(columnData, value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A new view model replaces the old summary values, and spOptions is rebound to its
        /// summary data so the option panel shows the reset figures.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new BalancesAllReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion

        #region  IReport interface implementation

        public int ReportID { get; set; }

        /// <summary>
        /// Fixed values: ReportOptions returns 1 and ViewReport always returns true.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print design helper in Save mode, passing empty rows as templates for its
        /// three data slots.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Save.ToString());
            npd.PrintDesignProcess(new BalancesAllReportData(), new BalancesAllReportData(), new BalancesAllReportData(), PrintMode.Save.ToString());
        }

        /// <summary>
        /// Print, advanced print, export and email all receive the built-in layout together with
        /// the saved columns or formulas, plus the summary data and option panel, so printed
        /// headers and totals match the screen.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                 _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle,
                 _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle,
                                                               _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default column list and always reports
        /// success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets the date to today and empties the grid, summary and footer texts, so the next
        /// View starts fresh.
        /// </summary>
        public void ClearReport()
        {
            dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();
            dicList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        /// <summary>
        /// Pivot and chart merge the user's required columns with the default Column elements; the
        /// chart call also passes an empty row as a type template.
        /// </summary>
        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                       _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                       _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new BalancesAllReportData());
        }
        public void SMSReport()
        {
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        /// <summary>
        /// Bulk email gets classList, the full loaded rows, not the grid's filtered view.
        /// </summary>
        public void BulkEmailReport()
        {
            new BulkEmailHelper().SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
