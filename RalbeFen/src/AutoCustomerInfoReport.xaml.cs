/*
 * Builds a customer-information report grid from stored report configuration, loads rows for a
 * chosen date range, and hands printing, exporting, emailing, pivot and chart work to a
 * ConfigurationHelper. The constructor runs ApplyingConfiguration once, which adds the grid
 * columns and caches the formula element, grouping keys and values, filter conditions and coloured
 * columns in fields. The View button reads those cached fields to filter, group and apply formulas
 * to the fetched rows before binding them to the grid. When no stored configuration exists, the
 * built-in column list from GetColumnXElementList is used. The view model's summary data is shared
 * with the options panel through its DataContext, and its formatted dates drive the data request.
 */
using PrivoLia;
using GarlaRex;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor;
using TalleTor.DataModel;
using ValdaVio.Helper;
using GarlaRex.Helpers;
using System.Data;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    ///  Interaction logic for AutoCustomerInfoReport.xaml
    /// </summary>
    public partial class AutoCustomerInfoReport : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu item this report was opened for; its MenuItemId is also copied into _menuItemId.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        DynamicAutoCRMReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<DynamicAutoCRMReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh = new MSGHelper();
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn section; when null,
        /// the formula step is skipped on View, and the null is still passed to print and export.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys read from GroupByKeys; grouping runs only when valuesList also has at
        /// least one entry.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Filter conditions from the Conditions section; an empty list means fetched rows are not
        /// filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Columns the user asked for, merged with the stored or built-in columns each time columns
        /// are built.
        /// </summary>
        List<XElement> userRequiredColumnsList = new List<XElement>();
        /// <summary>
        /// The stored StandardColumns element, passed to the print helpers; it stays null when the
        /// configuration has no such section.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        /// <summary>
        /// Holds the columns that have a ColumnColor child and is used for cell styling on View;
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Order matters: the user-required columns must be loaded before ApplyingConfiguration,
        /// because that method merges them into the grid columns.
        /// </summary>
        public AutoCustomerInfoReport(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicAutoCRMReportViewModel();
            classList = new List<DynamicAutoCRMReportData>();
            // Binds the options panel to the view model's summary data, whose formatted From and
            // To dates gate the View request.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Tag receives the "Columns" element built by ApplyingConfiguration, not the initial
            // "ColumnsData" element, because it is assigned afterwards.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Does no initialisation, so only the fields with initializers are set and
        /// InitializeComponent is not called.
        /// </summary>
        public AutoCustomerInfoReport()
        {
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Gives each row a 1-based number as its header, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level sections of the stored configuration by name and ignores any other
        /// names, so columns are added only when a StandardColumns section exists or the
        /// configuration is null or empty.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configDatXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour list each time, so colours from an earlier run are not kept.
            colorsColumnXEle = new XElement("Columns");
            if (configDatXele != null && configDatXele.HasElements)
            {
                foreach (XElement item in configDatXele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so a repeated section
                        // of that name processes the first one again.
                        XElement standardColumnsXel = configDatXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXel;
                        if (standardColumnsXel != null && standardColumnsXel.HasElements)
                        {
                            // Merges the user-required columns with the stored columns before they
                            // are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXel.Elements().ToList()));
                            foreach (XElement xele in standardColumnsXel.Elements())
                            {
                                // Only columns carrying a ColumnColor child are collected for cell
                                // styling.
                                if (xele.Element("ColumnColor") != null && xele.HasElements)
                                {
                                    // The column already has a parent, so LINQ to XML adds a copy
                                    // and the configuration tree is left as it was.
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns section falls back to the built-in list;
                            // the two Elements calls step from the root through StandardColumns to
                            // the individual Column entries.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColXEle = configDatXele.Element("FormulaColumn");
                        if (formulaColXEle != null && formulaColXEle.HasElements)
                        {
                            FormulaEle = formulaColXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // A later GroupByKeys or GroupByValues entry replaces the list read from
                        // an earlier one.
                        foreach (var groupByitem in item.Elements())
                        {
                            if (groupByitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByitem);
                            }
                            else if (groupByitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByitem);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new tree on every call, so each caller gets its own copy of the 17 built-in
        /// columns, numbered RNo 0 to 16.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The Branch column also carries a TypeId taken from the branch master enum value,
            // converted to its integer text.
            string xStr = @" <ReportConfigurationData> <StandardColumns>" +
                                            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                                             "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchMaster).ToString() + "' />" +
                                               "<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                               "<Column RNo='4' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                               "<Column RNo='5' Binding='Address' ColumnName='Address'  Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='6' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='7' Binding='MakeOfTheCar' ColumnName='Make Of The Car' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='8' Binding='YearOfManufacture' ColumnName='Year Of Manufacture' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='9' Binding='DateOfPurchase' ColumnName='Date Of Purchase' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='10' Binding='VehicleNo' ColumnName='Vehicle No' Caption='' DataType='Text'  Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='11' Binding='InsuranceCompanyName' ColumnName='Insurance Company Name' Caption='' DataType='Text' Width='180' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='12' Binding='InsurancePolicyDate' ColumnName='Insurance Policy Date' Caption='' DataType='Text' Width='180' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='13' Binding='InsuranceExpiryDate' ColumnName='Insurance Expiry Date' Caption='' DataType='Text' Width='180' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='14' Binding='Executive'  ColumnName='Executive' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='15' Binding='VoucherType' ColumnName='Voucher Type' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='16' Binding='Remarks' ColumnName='Remarks' Caption=''  DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "</StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xStr);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours from the collected colour columns are applied before the rows are
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Data is fetched only when both formatted dates are present; otherwise one of the
            // prompts below is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built with the customer-info menu id and the two yyyyMMdd
                // date strings.
                XElement reportFltrXeleForOutList = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.ATCustomerInfoReport),
                                                                                  _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                List<DynamicAutoCRMReportData> outResultsList;
                // The helper's result is cast to List<object>, then each item is cast to
                // DynamicAutoCRMReportData, so a list of any other element type throws
                // InvalidCastException.
                outResultsList = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.GetAutoCRMReportsData.ToString(), reportFltrXeleForOutList,
                    LandevelEnums.TransType.GetAutoCustomerInfoReportData.ToString(),
                    new DynamicAutoCRMReportData())).Cast<DynamicAutoCRMReportData>().ToList();

                // A null or empty result clears the grid and resets the summary through
                // ClearReportData.
                if (outResultsList != null && outResultsList.Count > 0)
                {
                    // Order is filter, then group, then formulas, so grouping sees only rows that
                    // passed the conditions and formulas run on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        outResultsList = ((List<object>)gbh.GetConditionsDataList(outResultsList, conditionsList)).Cast<DynamicAutoCRMReportData>().ToList();
                    }
                    // Grouping needs a non-null keys list and at least one value column.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        outResultsList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(outResultsList, keysList, valuesList, new DynamicAutoCRMReportData())).Cast<DynamicAutoCRMReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run once for each row; the projected list is
                        // thrown away, so only what GetFormulaXeleData does to each row takes
                        // effect.
                        outResultsList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = outResultsList;
                    // Setting the source to null first makes the grid drop its previous rows
                    // before the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reached when the conditions or the grouping removed every row, leaving the
                    // grid with no source.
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
            else
            {
                // Chooses the prompt from the pickers: with neither date chosen both are asked
                // for, with only From chosen the To date is asked for, and otherwise the From
                // date.
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }

        }

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Always reports option value 1.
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
        /// Opens print design for this menu item in dynamic CRM report mode, passing three new
        /// empty report data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.DynamicCRMReports.ToString());
            npd.PrintDesignProcess(new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(),
                PrintMode.DynamicCRMReports.ToString());
        }
        public bool PrintReport()
        {
            // Printing gets both the built-in columns and the stored configured columns, plus the
            // formula element and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the summary header and values, named after the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Exports the same content as ExportReport and sends it by email.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        public bool SaveConfigSettings()
        {
            // This local helper shadows the ch field; the method returns true whatever the layout
            // save does.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
            // Does nothing; refreshing happens only through the View button.
            return;
        }
        public void ClearReport()
        {
            // Both pickers are set to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model discards the previous summary data, and spOptions is rebound so it
            // shows the new summary.
            _viewModel = new DynamicAutoCRMReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so the former source list is cleared only after the grid
            // has let go of it.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Leaves the grid with no source and does not reset the summary data.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivoting uses the user-required columns merged with the built-in list, not with the
            // stored StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport,_viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting takes the same merged built-in columns as pivoting, plus an empty report
            // data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoCRMReportData());
        }

        #endregion

        public bool AdvPrintReport()
        {
            // Advanced printing gets the built-in columns, the stored configured columns and the
            // current summary data, but not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }
    }
}
