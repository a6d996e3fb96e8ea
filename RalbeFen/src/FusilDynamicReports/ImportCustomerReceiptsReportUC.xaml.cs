/*
 * A WPF report screen that loads import customer receipt rows for a date range into a dynamic grid
 * and then filters, groups and colours them according to a saved report configuration. The
 * constructor reads the user's required columns and the saved configuration. ApplyingConfiguration
 * then builds the grid columns and stores the colour columns, formula column, group-by keys and
 * values, and conditions in fields. The View button applies the cell colours and fetches rows
 * through a stored procedure. Those rows are filtered by the stored conditions and grouped by the
 * stored keys and values before binding. Print, export, email, pivot, chart and save-settings hand
 * the grid, summary data and the built-in column XML to helper classes.
 */
using PrivoLia;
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
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for ImportCustomerReceiptsReportUC.xaml
    /// </summary>
    public partial class ImportCustomerReceiptsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu id and menu name used by the
        /// helpers, and it is stored as the dynamic report's Tag.
        /// </summary>
        FusilMenuItemData _fmData = null;
        int _menuItemId = 0;

        public int ReportID { get; set; }

        /// <summary>
        /// The view model's _summaryData is the DataContext of spOptions. ClearReportData replaces
        /// the whole view model, so it must rebind spOptions afterwards or the panel would show
        /// stale values.
        /// </summary>
        DynamicAutoShowRoomPurchaseViewModel _viewModel = null;
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows currently bound to the grid; it holds the list produced by the last View after
        /// filtering and grouping.
        /// </summary>
        List<ImportVehicleSalesReportData> classList = null;
        /// <summary>
        /// Collects configured columns that carry a ColumnColor child. ApplyingConfiguration
        /// replaces this initial element with a fresh "Columns" element, and that replacement is
        /// what the constructor stores in Tag and what btnView_Click applies as cell styles.
        /// </summary>
        System.Xml.Linq.XElement colorsColumnXEle = new System.Xml.Linq.XElement("ColumnsData");
        ConfigurationHelper ch = null;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn with children; it is
        /// passed through unchanged to the print, export, email, pivot and chart helpers.
        /// </summary>
        System.Xml.Linq.XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values start as empty lists, so grouping on View is skipped until
        /// configuration supplies values.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        MSGHelper msh;
        /// <summary>
        /// Starts empty, so no condition filtering happens unless the configuration has a
        /// Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; only the
        /// print paths use it.
        /// </summary>
        System.Xml.Linq.XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        DataConnHelper dch = null;
        List<System.Xml.Linq.XElement> userRequiredColumnsList = null;
        /// <summary>
        /// Order matters here: ch and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, and Tag is assigned after it so that Tag receives the colour
        /// element that ApplyingConfiguration built.
        /// </summary>
        public ImportCustomerReceiptsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            classList = new List<ImportVehicleSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// This constructor skips InitializeComponent and leaves every helper and list null, so
        /// none of the report methods can run on an instance built this way.
        /// </summary>
        public ImportCustomerReceiptsReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on each child's
        /// name. StandardColumns sets the grid columns and colours, FormulaColumn sets FormulaEle,
        /// GroupByData sets the key and value lists, and Conditions sets the filter list. Child
        /// names that match none of these are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            System.Xml.Linq.XElement configurationDataList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // The colour collection is reset on every call, so colours from an earlier
            // configuration never carry over.
            colorsColumnXEle = new System.Xml.Linq.XElement("Columns");
            if (configurationDataList != null && configurationDataList.HasElements)
            {
                foreach (System.Xml.Linq.XElement xEle in configurationDataList.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        System.Xml.Linq.XElement columnEle = configurationDataList.Element("StandardColumns");
                        configColumnsListXEle = columnEle;
                        if (columnEle != null && columnEle.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before the
                            // grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnEle.Elements().ToList()));

                            //for applying color coding.
                            foreach (System.Xml.Linq.XElement columnData in columnEle.Elements())
                            {
                                // Only columns with a ColumnColor child are kept for colour
                                // coding; the other saved columns still appear in the grid but are
                                // left unstyled.
                                if (columnData.Element("ColumnColor") != null && columnData.HasElements)
                                {
                                    colorsColumnXEle.Add(columnData);
                                }
                            }
                        }
                        else
                        {
                            // When the StandardColumns element is empty, the grid falls back to
                            // the built-in layout. Elements().Elements() steps from the root
                            // through StandardColumns down to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        System.Xml.Linq.XElement formulaColumnEle = configurationDataList.Element("FormulaColumn");
                        if (formulaColumnEle != null && formulaColumnEle.HasElements)
                        {
                            FormulaEle = formulaColumnEle;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may hold a GroupByKeys child, a GroupByValues child or both;
                        // a missing child leaves the matching list at its previous value.
                        foreach (System.Xml.Linq.XElement xele in xEle.Elements())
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
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // With no saved configuration, only the built-in columns are applied, and colours,
                // formula, grouping and conditions keep their defaults.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned before the data is loaded, so the rows bound next are drawn
            // with the configured colours.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// The report runs only when both view-model date strings are present; otherwise a warning
        /// explains which date picker is missing a value.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built with the ImportAutoTotalReport menu id and the two
                // yyyyMMdd date strings.
                System.Xml.Linq.XElement xele = _viewModel.GetReportFilterXElement((int)MenuItemId.ImportAutoTotalReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string transType = string.Empty;

                // The stored procedure is called with the Import_Customer_Receipts transaction
                // type. The blank ImportVehicleSalesReportData tells the helper which row type to
                // create, and Cast throws if any returned item is of another type.
                List<ImportVehicleSalesReportData> vehList = dch.GetReportDataList(SPName.RPT_GET_IMPORT_AUTO_REPORTS.ToString(), xele, TransType.Import_Customer_Receipts.ToString(), new ImportVehicleSalesReportData()).Cast<ImportVehicleSalesReportData>().ToList();

                if (vehList != null && vehList.Count > 0)
                {
                    // Filtering runs before grouping, so rows removed by a condition never reach
                    // the group totals.
                    if (conditionsList.Count > 0) //Filtering the data here according to the conditions stored in ConditionsDataList.
                    {
                        vehList = gbh.GetConditionsDataList(vehList, conditionsList).Cast<ImportVehicleSalesReportData>().ToList();
                    }
                    // Grouping needs non-empty values; keys may be empty, because only a null keys
                    // list skips this step.
                    if (keysList != null && valuesList != null && valuesList.Count > 0) //GroupBy the data according to the keys and values.
                    {
                        vehList = gbh.GroupingTheGivenListByUsingKeysAndValues(vehList, keysList, valuesList, new ImportVehicleSalesReportData()).Cast<ImportVehicleSalesReportData>().ToList();
                    }
                    classList = vehList;
                    // Clearing ItemsSource first makes the grid drop its old rows before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering can remove every fetched row. In that case only the grid source is
                    // cleared and the summary data is left untouched, unlike the no-rows branch
                    // below.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The query returned nothing, so the grid, row list and summary panel are all
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // These checks read the date pickers, not the view-model strings tested above. For
                // example, with only From Date picked, the first test fails and the second
                // matches, so the message asks for To Date.
                if ((!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue))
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

        #region GetColumnXmlMethod
        /// <summary>
        /// Built-in layout of 35 columns (RNo 0 to 34) with binding, caption, type, width,
        /// visibility, totals and pivot settings. Only Amount and Charges set Total and TotalSum to
        /// 1. TypeId values are the integer values of MstTypeId members, inserted into the string.
        /// The text is parsed again on every call, so each caller gets a separate tree.
        /// </summary>
        public System.Xml.Linq.XElement GetColumnXElementList()
        {
            string _xmlString = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Location).ToString() + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Currency).ToString() + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_ExRateType).ToString() + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customers).ToString() + "' /><Column RNo='7' Binding='Financer' ColumnName='Financer A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Financers).ToString() + "' /><Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Executive).ToString() + "' /><Column RNo='9' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Agent).ToString() + "' /><Column RNo='10' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Transporter).ToString() + "' /><Column RNo='11' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Division).ToString() + "' /><Column RNo='12' Binding='Reason' ColumnName='Reason' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_Reason).ToString() + "' /><Column RNo='13' Binding='CostCentre' ColumnName='CostCentre' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_PrfCentre).ToString() + "' /><Column RNo='14' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Import_VoucherType).ToString() + "' /><Column RNo='15' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='24' Binding='PurchaseAccount' ColumnName='Account' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Accounts).ToString() + "'/><Column RNo='25' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> <Column RNo='26' Binding='AmountInCC' ColumnName='AmountInCC' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='27' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='28' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='29' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='30' Binding='InstrumentDetails' ColumnName='InstrumentDetails' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='31' Binding='ChargesAccount' ColumnName='Charges Account' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='32' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='33' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='34' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns></ReportConfigurationData>  ";

            // Parse throws an XmlException if the concatenated text is not well-formed XML.
            return System.Xml.Linq.XElement.Parse(_xmlString);
        }

        #endregion

        /// <summary>
        /// Fixed option value reported to the report host.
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
        /// Opens custom print design for this menu item, using blank row instances as the sample
        /// data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Custom.ToString());
            pdh.PrintDesignProcess(new ImportVehicleSalesReportData(), new ImportVehicleSalesReportData(), new ImportVehicleSalesReportData(), PrintMode.Custom.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives the built-in layout and the saved columns together with the
            // formula element and summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the grid's current contents plus the summary source; the menu name is
            // passed to the helper along with the data.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            // The email helper exports the same data as ExportReport; the xele argument is not
            // forwarded.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in column list and reports success
        /// whatever the helper does.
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
        /// Both pickers are set to the current date and time, then the loaded data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// The view model is replaced rather than reset, so spOptions is rebound to the new summary
        /// object. The grid source is set to null before classList is cleared so the grid no longer
        /// holds the list being emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicAutoShowRoomPurchaseViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        #region Barcode Buttons

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Only detaches the grid's rows; classList and the summary data keep their values.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivoting uses the built-in columns merged with the user's required columns, not the
            // saved StandardColumns, along with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting uses the same column set as pivoting, plus a blank row instance that tells
            // the helper which type to work with.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ImportVehicleSalesReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing receives the same layout inputs as PrintReport apart from the
            // control itself and the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
