/*
 * Shows a fee collection summary as a configurable data grid, with a date range filter and print,
 * export, email, pivot and chart actions. The constructor reads the saved report configuration for
 * the menu item. That configuration sets the grid columns, the coloured columns, an optional
 * formula element, group-by keys and values, and filter conditions; with no saved layout, a
 * built-in default column XML is used. Clicking View fetches rows from a stored procedure for the
 * chosen dates, computes each row's total, applies the conditions and then the grouping, and binds
 * the result to the grid. The print, export, email and layout members pass the grid, the default
 * columns, the formula element and the view model's summary data to the configuration helper.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    ///  Description:Class for displaying the FeeCollectionSummaryReport
    /// </summary>
    public partial class FeeCollectionSummaryReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data given to the constructor; its id selects the saved configuration and its
        /// name titles exports and emails.
        /// </summary>
        private FusilMenuItemData _fmData;//Saves the MenuItem Data
        /// <summary>
        /// Copy of the menu item id, used when printing, designing prints and emailing.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the options panel; ClearReportData swaps in a new
        /// instance.
        /// </summary>
        private EduMgmtFeeManagementViewModel _viewModel;

        public FeeCollectionSummaryReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtFeeManagementViewModel();
            // These collections start empty, so a configuration without GroupByData or Conditions
            // sections leaves grouping and condition filtering switched off; ApplyingConfiguration
            // may replace them.
            classList = new List<EduMgmtFeeManagementReportData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();


            // The helpers and the user's required columns must exist before ApplyingConfiguration
            // runs, because it builds the grid columns from them.
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            #region For Configuration
            // Binds the options panel to the current view model's summary data; ClearReportData
            // repeats this after replacing the view model.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.FeeCollectionSummaryReport;
            this.dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration, so Tag refers to the "Columns" element built there,
            // holding only the coloured columns, not the field's initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;

            #endregion
        }

        /// <summary>
        /// Parameterless instance: no InitializeComponent call and no field setup, so every field
        /// stays null or at its initializer.
        /// </summary>
        public FeeCollectionSummaryReportUC() { }

        #region Fileds
        private Dictionary<string, string> filterDict;
        private List<EduMgmtFeeManagementReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn section; it is passed
        /// as-is to print, export, email, pivot and chart.
        /// </summary>
        private XElement FormulaEle;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set whenever a StandardColumns section exists, even an empty one, and left null
        /// otherwise; only the print methods read it.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The constructor's ApplyingConfiguration call replaces this initial element with a new
        /// "Columns" element.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows "1" and the tenth shows
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region Methods

        /// <summary>
        ///  Description            : This method is used to do apply
        ///                             the Configuration for FeeCollectionSummaryReportUC
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved configuration for this menu item; when it is null or has no child elements,
            // the else branch uses the default columns.
            XElement reportConfigDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (reportConfigDataXele != null && reportConfigDataXele.HasElements)
            {
                // Each top-level section is dispatched by its name, and unknown names are ignored.
                // Element(name) returns the first section of that name, so a repeated section name
                // processes the first one again.
                foreach (XElement xele in reportConfigDataXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsListXele = reportConfigDataXele.Element("StandardColumns");
                        configColumnsListXEle = columnsListXele;
                        if (columnsListXele != null && columnsListXele.HasElements)
                        {
                            // The grid columns are the saved columns merged with the user's
                            // required columns.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListXele.Elements().ToList()));
                            foreach (XElement xe in columnsListXele.Elements())
                            {
                                // Only columns that carry a ColumnColor child go into the coloured
                                // set that btnView_Click later uses for cell styles.
                                if (xe.Element("ColumnColor") != null && xe.HasElements)
                                { colorsColumnXEle.Add(xe); }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns section falls back to the built-in layout.
                            // The two Elements() steps go from ReportConfigurationData through
                            // StandardColumns down to the Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXele = reportConfigDataXele.Element("FormulaColumn");
                        if (formulaColumnXele != null && formulaColumnXele.HasElements)
                        { FormulaEle = formulaColumnXele; }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently; if one section is absent, its
                        // list keeps the empty list from the constructor.
                        foreach (XElement xe in xele.Elements())
                        {
                            if (xe.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xe);
                            }
                            else if (xe.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xe);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // With no saved configuration, only the default columns are added; formula,
                // grouping and conditions stay unset.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        ///  Description : Method to specify the xml
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Default layout with 28 columns, RNo 0 to 27. Address1, Address2, RefBillNo,
            // RefBillDate, VoucherType, Executive and Remarks are hidden. Only Cash, Card and
            // TotalAmount carry the Total, GroupSum and TotalSum flags. TypeId values come from
            // the MstTypeId enum.
            string ConfigColumnXML = " <ReportConfigurationData> "
                + " <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /> <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                + "<Column RNo='3' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                + "<Column RNo='4' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> "

                + " <Column RNo='5' Binding='Father' ColumnName='Father' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='6' Binding='Mother' ColumnName='Mother' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='7' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='8' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='9' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='10' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='11' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class).ToString() + "' /> <Column RNo='12' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Section).ToString() + "'/>"

                + "<Column RNo='13' Binding='AcdClass' ColumnName='Acd Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class).ToString() + "' /> <Column RNo='14' Binding='AcdSection' ColumnName='Acd Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Section).ToString() + "'/>"
                  + "<Column RNo='15' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>"

                  + "<Column RNo='16' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> <Column RNo='17' Binding='TotalAmount' ColumnName='TotalAmount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                  + " <Column RNo='18' Binding='BankName' ColumnName='Bank Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BankName).ToString() + "'/><Column RNo='19' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='21' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='22' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                  + "<Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='25' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/><Column RNo='26' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/>"
                  + "<Column RNo='27' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
                  + " </StandardColumns>  </ReportConfigurationData> ";

            // The string is parsed on every call, so each caller gets its own new tree.
            return XElement.Parse(ConfigColumnXML);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles for the coloured columns are applied to the grid before the data is
            // fetched and bound.
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        ///  Description : This method is called while user clicks view button
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The filter combines the FeeCollectionReport menu id with the from and to dates, read
            // as strings from the date pickers.
            XElement filterXEle = _viewModel.GetReportFilterXElement((int)MenuItemId.FeeCollectionReport, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
            // Rows come from the GetFeeCollectionDetails stored procedure in REPORT mode; the
            // empty instance passed in gives the row type, and the result is cast back to the
            // report data type.
            List<EduMgmtFeeManagementReportData> listData = dch.GetReportDataList(SPName.GetFeeCollectionDetails.ToString(), filterXEle, TransType.REPORT.ToString(), new EduMgmtFeeManagementReportData()).Cast<EduMgmtFeeManagementReportData>().ToList();

            // A null or empty result clears the whole report, including the summary panel.
            if (listData != null && listData.Count > 0)
            {
                // Runs only for its side effect: ToList forces the Select to run over every row,
                // so each TotalAmount becomes Cash plus Card. For example, Cash 500 and Card 250
                // give 750.
                listData.Select(x => { x.TotalAmount = x.Cash + x.Card; return x; }).ToList();
                // Conditions are applied before grouping, so only matching rows are grouped.
                if (conditionsList.Count > 0)
                {
                    listData = gbh.GetConditionsDataList(listData, conditionsList).Cast<EduMgmtFeeManagementReportData>().ToList();
                }
                // Grouping needs a non-empty values list; an empty keys list still passes this
                // check.
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    listData = gbh.GroupingTheGivenListByUsingKeysAndValues(listData, keysList, valuesList, new EduMgmtFeeManagementReportData()).Cast<EduMgmtFeeManagementReportData>().ToList();
                }
                classList = listData;
                // Clearing the source first makes the grid drop its old rows before it binds the
                // new list.
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.ItemsSource = classList;
                // Conditions or grouping can reduce a non-empty fetch to zero rows; in that case
                // the grid is emptied but the summary data is kept.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                ClearReportData();
            }
        }

        #endregion

        #region Implement Report Rules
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

        public void PrintDesign()
        {
             // Opens the print designer in Classic mode, using empty report data instances for its
             // three data arguments.
             NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Classic.ToString());
             npdh.PrintDesignProcess(new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(),
                 new EduMgmtFeeManagementReportData(), ValdaVio.PrintMode.Classic.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses the built-in default columns together with the saved StandardColumns
            // element and the formula element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            // The export helper's string result is returned unchanged, with the menu item name
            // passed along.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email sends the exported file through the helper, using the same inputs as the
            // export plus the menu id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The current grid layout is saved against this menu item, using the default column
            // XML as the reference layout.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport() { }

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        ///  Description : This method is used to clear all the data in the report
        /// </summary>
        private void ClearReportData()
        {
            // A new view model resets the summary values, and the options panel is rebound so it
            // shows the reset values.
            _viewModel = new EduMgmtFeeManagementViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // The grid's source is set to null before the list is emptied.
            classList.Clear();
        }

        /// <summary>
        ///  Description : This method is used to clear the report grid while
        ///                no data present with the columns
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the rows are removed; the columns stay in place.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Button click pivot and chart

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot always starts from the default column layout merged with the user's
            // required columns, not from the saved StandardColumns.
            this.ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same default-based columns as the pivot; the empty report data
            // instance gives the row type.
            this.ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtFeeManagementReportData());
        }
        #endregion

        public bool AdvPrintReport()
        {
            // Advanced printing gets the default columns and the saved StandardColumns element but
            // not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

    }

}
