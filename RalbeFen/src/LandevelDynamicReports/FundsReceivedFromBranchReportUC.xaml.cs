/*
 * A WPF report control lists the funds received from branches over a chosen date range, with
 * columns, colours, conditions and grouping taken from the menu item's stored configuration. The
 * constructor reads that configuration once through ApplyingConfiguration, which fills the grid
 * columns and the fields that later steps read. The View button calls the stored procedure and
 * gets rows back. It then optionally computes AmountInCC, filters the rows by the configured
 * conditions, groups them by the configured keys and values, and binds the result to the grid. The
 * print, export, email, pivot and chart members pass the grid, the summary data and the built-in
 * column layout from GetColumnXElementList to ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for FundsReceivedFromBranchReportUC.xaml
    /// </summary>
    public partial class FundsReceivedFromBranchReportUC : UserControl, IReport
    {
        #region Declaration


        /// <summary>
        /// Menu item data given to the constructor; it supplies the menu item id, the name used in
        /// exports, and the key for configuration lookups.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        PrivoLia.DynamicFinanceReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows from the last successful View, bound as the grid's ItemsSource.
        /// </summary>
        List<PrivoLia.DynamicFinanceReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children; print,
        /// export, email, pivot and chart receive it either way.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData; rows are grouped only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Conditions from the configuration's Conditions element; an empty list skips filtering on
        /// View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element; it stays null when the configuration has none,
        /// and it can be empty.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// The user's required columns for this menu item; every column set sent to the grid is
        /// merged with this list.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration replaces this initial element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructor
        /// <summary>
        /// The menu item data decides which configuration and which user columns are loaded.
        /// </summary>
        public FundsReceivedFromBranchReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.DynamicFinanceReportViewModel();
            classList = new List<PrivoLia.DynamicFinanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must run before ApplyingConfiguration, which merges this list into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Runs before the Tag assignment below, so this.Tag gets the colour element that this
            // call builds and not the one from the field initializer.
            ApplyingConfiguration();

            // Binds the options panel to the summary data that holds the from and to dates read on
            // View.
            spOptions.DataContext = _viewModel._summaryData;


            this.Loaded += FundsReceivedFromBranchReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Puts focus into the options panel once the control is loaded.
        /// </summary>
        void FundsReceivedFromBranchReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        #endregion


        /// <summary>
        /// Runs none of the setup of the other constructor: InitializeComponent, the helpers and
        /// the configuration are all skipped, so the helper fields stay null.
        /// </summary>
        public FundsReceivedFromBranchReportUC()
        {
            
        }


        #region Form Events
        
        /// <summary>
        /// Numbers row headers from 1, so the row at index 0 shows "1".
        /// </summary>
        void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region Dynamic Loading Methods With Configuration

        /// <summary>
        /// This method is used for Dynamic Loading With Configuration
        /// </summary>
        void ApplyingConfiguration()
        {
            // Children are handled in document order, each by its element name; unknown names are
            // ignored.
            XElement ConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh colour container so that each configuration load gathers its coloured
            // columns from empty.
            colorsColumnXEle = new XElement("Columns");

            if (ConfigData != null && ConfigData.HasElements)
            {
                foreach (XElement xEle in ConfigData.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looked up again by name on the root, so this is the first
                        // StandardColumns element.
                        XElement StandardColumnXEle = ConfigData.Element("StandardColumns");
                        configColumnsListXEle = StandardColumnXEle;
                        if (StandardColumnXEle != null && StandardColumnXEle.HasElements)
                        {
                            // Only the configured columns, merged with the user's required ones,
                            // become grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumnXEle.Elements().ToList()));

                            foreach (XElement xEles in StandardColumnXEle.Elements())
                            {
                                // A column is kept for styling when it has a ColumnColor or
                                // RowColor child. A column with neither is left out.
                                if ((xEles.Element("ColumnColor") != null || xEles.Element("RowColor") != null) && xEles.HasElements)
                                {
                                    colorsColumnXEle.Add(xEles);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the 23
                            // built-in Column elements; the root, then StandardColumns, then
                            // Column is why Elements is applied twice.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXEle = ConfigData.Element("FormulaColumn");
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xEles in xEle.Elements())
                        {
                            if (xEles.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element replaces the
                                // earlier list.
                                keysList = gbh.GetKeysList(xEles);
                            }
                            else if (xEles.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xEles);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // With no configuration, or an empty one, the built-in columns are used and no
                // conditions, grouping, formula or colours are set.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region Button Events

        void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the colour columns are applied before the data loads.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// This method used for getting values when view button is clicked
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings; otherwise the date pickers decide
            // which warning is shown.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                    && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is keyed by the FundsReceivedfromBranch menu id, not by _menuItemId.
                XElement FilterEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FundsReceivedfromBranch), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The dynamic report procedure is called with the Funds_Receipt transaction type,
                // and an empty DynamicFinanceReportData serves as the row prototype.
                List<PrivoLia.DynamicFinanceReportData> reportList = dch.GetReportDataList(SPName.ProcDynamicReport.ToString(), FilterEle, TransType.Funds_Receipt.ToString(), new PrivoLia.DynamicFinanceReportData()).Cast<PrivoLia.DynamicFinanceReportData>().ToList();

                if (reportList != null && reportList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is lazy, so ToList is what actually runs the assignments. For
                        // example, Amount 500 with ExchangeRate 2 sets AmountInCC to 1000.
                        reportList.Select(x => { x.AmountInCC = (x.Amount * x.ExchangeRate); return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Filtering comes before grouping, so group totals only include rows that
                        // pass the conditions.
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<PrivoLia.DynamicFinanceReportData>().ToList();
                    }

                    // keysList may be empty; grouping depends on valuesList having entries.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new PrivoLia.DynamicFinanceReportData()).Cast<PrivoLia.DynamicFinanceReportData>().ToList();
                    }

                    classList = reportList;
                    // Clearing ItemsSource first makes the grid drop its previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;


                    // Filtering or grouping can leave no rows even though the procedure returned
                    // some.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows from the procedure resets the view model and empties the grid.
                    ClearReportData();
                }
            }
            else
            {
                // For example, a From date with no To date shows "Please Select To Date."; with
                // neither date both are asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }

            }
        }


        #region static XElement

        /// <summary>
        /// Each call parses a new element, so callers never share an instance. It holds 23 columns,
        /// 11 of them visible, and Amount and AmountInCC are the ones marked for totals.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlData = "<ReportConfigurationData> " +
                "<StandardColumns>" +
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'   TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
                "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "'  />" +
                "<Column RNo='8' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Currency).ToString() + "'  />" +
                "<Column RNo='9' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "'  />" +
                "<Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='11' Binding='BranchTransfered' ColumnName='Branch Transfered' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  />" +
                "<Column RNo='12' Binding='ToBranchZone' ColumnName='From Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'   />" +
                "<Column RNo='13' Binding='ContraAccount' ColumnName='Contra Account' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.NosContraAccounts).ToString() + "'  />" +
                "<Column RNo='14' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                "<Column RNo='15' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='100' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='16' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='17' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='18' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='19' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='20' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='21' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                "<Column RNo='22' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
                " </StandardColumns>" +
                "</ReportConfigurationData>  ";

            // The root is ReportConfigurationData, with StandardColumns and its Column children
            // under it.
            return XElement.Parse(xmlData);
        }

        #endregion

        #endregion


        #region IReports

        public int ReportID { get; set; }

        /// <summary>
        /// Returns a fixed value, whatever the control's state.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }


        /// <summary>
        /// Returns true without loading anything; loading happens through the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }


        /// <summary>
        /// This method used for PrintDesign
        /// </summary>
        public void PrintDesign()
        {
            // Opens print design in ListingReport mode for this menu item, with three empty data
            // instances as samples.
            GarlaRex.Helpers.NewPrintDesignHelper ndh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.ListingReport.ToString());
            ndh.PrintDesignProcess(new PrivoLia.DynamicFinanceReportData(), new PrivoLia.DynamicFinanceReportData(), new PrivoLia.DynamicFinanceReportData(), ValdaVio.PrintMode.ListingReport.ToString());
        }


        /// <summary>
        /// This method used for Print Report
        /// </summary>
        public bool PrintReport()
        {   
            // Sends both the built-in columns and the configured StandardColumns, which may be
            // null, along with the formula element and the options panel.
            return  ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method used for Advanced Print Report
        /// </summary>
        public bool AdvPrintReport()
        {
            // The same as PrintReport but without the formula element or this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        /// <summary>
        /// This method is used for Export Report
        /// </summary>
        public string ExportReport()
        {
            // Exports the grid with the summary source and values under the menu item's name; the
            // result string comes straight from the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This Method is used for Email Report
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            // The helper builds the exported file and emails it; the xele argument is not
            // forwarded.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);  
        }

        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans chtrans = new RalbeFen.Helpers.ConfigHelperForTrans();
            // The layout is saved against the default columns.
            chtrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Returns true whatever the layout call did.
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {

            // Both pickers reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }



        void ClearReportData()
        {
            // A new view model replaces the summary data, so the options panel is rebound to the
            // new instance.
            _viewModel = new PrivoLia.DynamicFinanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached first, then the list it was showing is emptied.
            classList.Clear();
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            // Detaches the grid from its rows and leaves classList as it is; View reaches this
            // when filtering or grouping left no rows.
            dynamicReport.dgReport.ItemsSource = null;
        }


        #endregion

        #region Pivot

        void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the user's required columns merged with the built-in defaults, not
            // with the configured StandardColumns, plus the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Chart

        void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart gets the same merged column list as the pivot, plus an empty data instance
            // as the row prototype.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.DynamicFinanceReportData());
        }

        #endregion

    }
}
