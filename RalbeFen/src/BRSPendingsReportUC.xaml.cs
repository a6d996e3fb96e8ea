/*
 * Shows the BRS pending report as a DevExpress grid. The constructor builds the columns from the
 * saved menu configuration, or from a built-in default layout when none is saved. The View button
 * loads rows from a stored procedure for the chosen as-at date, applies the configured conditions,
 * grouping and formulas, then writes running Dr/Cr balances into each row. Each time data is
 * loaded or the grid filter changes, the visible rows are walked again so the balances follow the
 * visible order. The last visible row's values are cached in dicList, and the custom-summary
 * handler copies them into the grid footer.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class BRSPendingsReportUC : UserControl, IReport
    {
       
        /// <summary>
        /// Menu item that opened this report; its id and name are passed to most
        /// ConfigurationHelper calls.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId = new int();
        
        /// <summary>
        /// Holds the option panel's summary data (as-at date) and the initial grid source;
        /// ClearReportData replaces it with a fresh instance.
        /// </summary>
        public BRSReportViewModel _viewModel = new BRSReportViewModel();
        
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows from the last successful View, after conditions, grouping and formulas are applied;
        /// ClearReportData empties it.
        /// </summary>
        List<BRSReportData> classList = new List<BRSReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; when set,
        /// each loaded row is passed through ch.GetFormulaXeleData.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// ApplyingConfiguration replaces this with a new "Columns" element holding only the
        /// configured columns that carry colour settings; that element is then stored in Tag and
        /// used for row and cell styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Both group-by lists start empty, so grouping runs only when the configuration supplies
        /// GroupByValues.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Row filters from the configuration's Conditions element; when the list is empty, loaded
        /// rows are not filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The configured StandardColumns element, or null when no configuration is saved; it is
        /// passed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Filled in the constructor before ApplyingConfiguration runs, because each column set
        /// built there is merged with this list.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh = new MSGHelper();
        public BRSPendingsReportUC(LandevelMenuItemData fmData)
        {
            // The order matters: columns must be added by ApplyingConfiguration before the grid is
            // bound and before the summary fields are set on it.
            this.InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;
			dch = new TalleTor.Helpers.DataConnHelper();
			tvh = new PrivoLia.TrailVersionHelper();
			userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

			ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // The configuration is read a second time, this time to find which fields get footer
            // summaries; with no saved configuration, the default layout supplies them.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXEle != null && configXEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configXEle, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(this.GetColumnXElementList(), dynamicReport.dgReport);
            }
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            this.Loaded += BRSPendingsReportUC_Loaded;
            // At this point colorsColumnXEle is the element built by ApplyingConfiguration, so Tag
            // exposes the colour-bearing columns.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Parameterless constructor: it skips InitializeComponent and all setup, so no controls or
        /// helpers exist on an instance made this way.
        /// </summary>
        public BRSPendingsReportUC()
        {

        }

        void BRSPendingsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(this.spOptions);
        }

        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // Rebuilds the footer values from the rows left visible by the new filter, so the
            // footer shows the balance of the last visible row.
            this.GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Field names returned by UpdatingSummaryFields; GetFilterList looks up each of them on
        /// the last visible row.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Maps a field name to the last visible row's value for that field; it is cleared and
        /// refilled on each GetFilterList call.
        /// </summary>
        Dictionary<string, string> dicList = new Dictionary<string, string>();
        public void GetFilterList(ControlFactory.DevExpGridControl dgReport, List<BRSReportData> list, List<string> updatingColumnList)
        {
            // A fresh list is built here, so the list the caller passes in is neither read nor
            // changed.
            list = new List<BRSReportData>();
            // Visible indices follow the grid's current sort and filter, and group rows are
            // skipped, so the list holds only data rows in on-screen order.
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as BRSReportData);
            }
            // Running balances are recomputed over the visible rows only. Example: if a filter
            // hides a Debit 100 row and leaves a Credit 40 row, that row now shows 40 Cr.
            this.UpdateBalances(list);
            dicList.Clear();
            foreach (string updatingName in updatingColumnList)
            {
                // With no visible rows, dicList stays empty and the custom summary leaves the
                // footer totals unchanged.
                if (list.Count > 0)
                {
                    // The last visible row holds the cumulative balance, so its values become the
                    // footer values.
                    object obj = list[list.Count - 1];
                    PropertyInfo[] myPropertyInfo;
                    myPropertyInfo = obj.GetType().GetProperties();
                    foreach (PropertyInfo prop in myPropertyInfo)
                    {
                        if (prop.Name.ToString() == updatingName)
                        {
                            // The property value is read as a string, which fits the Balance and
                            // BalanceInCC text properties.
                            string result = (string)prop.GetValue(obj, null);
                            if (!dicList.ContainsKey(updatingName))
                                dicList.Add(updatingName, result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the total of any summary item whose field is cached in dicList with the cached
        /// string; fields that are not cached, or whose cached value is empty, keep the value the
        /// grid computed.
        /// </summary>
        void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
			var summaryItem = e.Item as GridSummaryItem;
			if (summaryItem != null)
			{
				if (dicList != null)
				{
					foreach (var updatingName in dicList)
					{
                        if (summaryItem.FieldName.Equals(updatingName.Key))
						{
							if (!String.IsNullOrEmpty(updatingName.Value))
							{
								e.TotalValue = updatingName.Value;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Reads each top-level child of the saved configuration: StandardColumns builds the grid
		/// columns, FormulaColumn sets FormulaEle, GroupByData fills keysList and valuesList, and
		/// Conditions fills conditionsList. Grid columns are added only when a StandardColumns
		/// child exists or when no configuration is saved at all.
		/// </summary>
		void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                List<XElement> configuredEleList = configXEle.Elements().ToList();

                foreach (XElement configEle in configuredEleList)
                {
                    if (configEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumExtraXEle = configXEle.Element("StandardColumns");

                        configColumnsListXEle = standardColumExtraXEle;
                       
                        if (standardColumExtraXEle != null && standardColumExtraXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumExtraXEle.Elements().ToList()));
                            IEnumerable<XElement> colorEleLists = standardColumExtraXEle.Elements();
                            foreach (XElement ele in colorEleLists)
                            {
                                // Because && binds tighter than ||, a column is kept if it has
                                // ColumnColor, or if it has RowColor and child elements.
                                if (ele.Element("ColumnColor") != null || ele.Element("RowColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // The StandardColumns element is present but empty, so the default
                            // layout's Column elements (root, then StandardColumns, then Column)
                            // are used.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fxElement = configXEle.Element("FormulaColumn");
                        if (fxElement != null && fxElement.HasElements)
                        {
                            FormulaEle = fxElement;
                        }
                    }
                    else if (configEle.Name.ToString().Equals("GroupByData"))
                    {
                        IEnumerable<XElement> groupByList = configEle.Elements();
                        foreach (XElement groupEle in groupByList)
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
                    else if (configEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Built-in layout of 22 columns (RNo 0 to 21), used when no configuration is saved and by
        /// print, export, pivot and chart. Only the Debit and Credit amount columns and their CC
        /// versions have totals turned on. Balance and Balance In CC are Text columns because they
        /// hold formatted strings with a Dr or Cr suffix. Each call parses the layout again and
        /// returns a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnList = " <ReportConfigurationData> " +
                                                    " <StandardColumns> " +
                                                     " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/> " +
                                                     " <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                                     " <Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
                                                     " <Column RNo='6' Binding='BranchName' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'/> " +
                                                     " <Column RNo='7' Binding='Account' ColumnName='Bank Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                                                     " <Column RNo='8' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> " +
                                                     " <Column RNo='9' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='10' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='11' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='12' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                                     " <Column RNo='13' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                                     " <Column RNo='14' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                                     " <Column RNo='15' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
                                                     " <Column RNo='16' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/> " +
                                                     " <Column RNo='17' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/> " +
                                                     " <Column RNo='18' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='19' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='20' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " <Column RNo='21' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='130' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                                                     " </StandardColumns> " +
                                                     " </ReportConfigurationData> ";
            return XElement.Parse(columnList);
        }

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Fixed values required by IReport: 1 from ReportOptions and true from ViewReport,
            // whatever the report's state.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            // Empty BRSReportData instances are passed, so the print designer gets the row type's
            // shape but no data.
            pdh.PrintDesignProcess(new BRSReportData(), new BRSReportData(), new BRSReportData(), PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData,spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);        
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, this.GetColumnXElementList());
            // Returns true whatever the configuration helper does.
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // The cached footer values are cleared first, so the next summary pass falls back to
            // the grid's own totals.
            dicList.Clear();
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the option panel as well, including the as-at date, because
            // spOptions is rebound to its summary data.
            _viewModel = new BRSReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // Setting the source to null before reassigning it makes the grid rebind even if the
            // reference is unchanged.
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }

        #endregion
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied before the data loads; GetFilterList then runs after the load so
            // the footer matches the new rows.
            this.ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            this.GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart receive the default layout merged with the user-required columns,
            // not the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }

        /// <summary>
        /// Loads rows only when an as-at date is chosen. The request is sent as an XML element
        /// holding the date and the currency-account type id. The steps run in order: conditions
        /// first, then grouping, then formulas per row, so the grouping sees only rows that passed
        /// the conditions. If the stored procedure returns no rows, the whole report is reset,
        /// including the option panel.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
			if (!string.IsNullOrEmpty(_viewModel._summaryData.AsAtDateAsyyyyMMdd))
			{
				XElement reportCriteriaXEle = new XElement("BRS",
                             new XElement("BRSData",
                                          new XAttribute("AsAt", _viewModel._summaryData.AsAtDateAsyyyyMMdd),
                                          new XAttribute("TypeId", Convert.ToInt32(MstTypeId.CurrencyAccount))));

                // This local list shadows the field of the same name; the field is assigned only
                // after all transformations are done.
                List<BRSReportData> classList = dch.GetReportDataList(SPName.VWSP_BRS.ToString(), reportCriteriaXEle, TransType.VBRS.ToString(), new BRSReportData()).Cast<BRSReportData>().ToList();

                if (classList != null && classList.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<BRSReportData>().ToList();
                    }
                    // Grouping needs a non-empty values list; keysList by itself does not trigger
                    // it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new BRSReportData()).Cast<BRSReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect on each row, and the trailing
                        // ToList forces it to run.
                        classList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    this.classList = classList;

                   // Balances are computed in the order the procedure, filter and grouping
                   // produced; a sort or filter in the grid later recomputes them through
                   // GetFilterList.
                   this.UpdateBalances(classList);
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The conditions can remove every row; in that case the grid is left with no
                    // source instead of an empty list.
                    if (classList.Count == 0)
                    {
                        this.ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
			else
			{
				msh.MessageBox(MessageType.Information, "Please Select From Date.");
			}
        }

        /// <summary>
        /// Writes cumulative balances into each row in list order and returns the same list. Each
        /// row's balance is total Debit minus total Credit up to and including that row, and the CC
        /// amounts are handled the same way. Example: Debit 100, then Credit 150, then Credit 0
        /// gives 100 Dr, then 50 Cr, then 50 Cr, before currency formatting. A balance of exactly
        /// zero is shown with the user's decimal-place format and has no Dr or Cr suffix.
        /// </summary>
        private List<BRSReportData> UpdateBalances(List<BRSReportData> list)
        {
            // The user's decimal-place format string, used only to format zero balances.
            string dp = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            ListHelper hlpr = new ListHelper();
            decimal debit = 0;
            decimal credit = 0;
            decimal debitInCC = 0;
            decimal creditInCC = 0;
            foreach (BRSReportData x in list)
            {
                debit += x.Debit;
                credit += x.Credit;

                debitInCC += x.DebitInCC;
                creditInCC += x.CreditInCC;

                decimal balance = debit - credit;
                if (balance > 0)
                {
                    // Non-zero balances use the default decimal string, which
                    // ApplyCurrencyConverter then formats.
                    x.Balance = balance.ToString();
                    x.Balance = hlpr.ApplyCurrencyConverter(x.Balance);
                    x.Balance = x.Balance + " Dr";
                }
                else if (balance < 0)
                {
                    // Credit balances are stored as positive magnitudes, with Cr marking the sign.
                    x.Balance = Math.Abs(balance).ToString();
                    x.Balance = hlpr.ApplyCurrencyConverter(x.Balance);
                    x.Balance = x.Balance + " Cr";
                }
                else
                {
                    x.Balance = 0M.ToString(dp);
                }

                decimal balanceInCC = debitInCC - creditInCC;
                if (balanceInCC > 0)
                {
                    x.BalanceInCC = balanceInCC.ToString();
                    x.BalanceInCC = hlpr.ApplyCurrencyConverter(x.BalanceInCC);
                    x.BalanceInCC = x.BalanceInCC + " Dr";
                }
                else if (balanceInCC < 0)
                {
                    x.BalanceInCC = Math.Abs(balanceInCC).ToString();
                    x.BalanceInCC = hlpr.ApplyCurrencyConverter(x.BalanceInCC);
                    x.BalanceInCC = x.BalanceInCC + " Cr";
                }
                else
                {
                    x.BalanceInCC = 0M.ToString(dp);
                }
            }
            return list;
        }

        /// <summary>
        /// Only unbinds the grid; no blank row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
