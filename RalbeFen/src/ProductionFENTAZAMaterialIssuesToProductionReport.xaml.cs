/*
 * Shows a date-filtered list of material issue rows in a WPF grid and serves it to the host
 * through IReport. The fmData constructor reads the saved configuration into fields: grid columns,
 * an optional formula element, group-by keys and values, and row conditions. The built-in column
 * list from GetColumnXElementList is used when there is no saved configuration or its
 * StandardColumns element is empty. The View button fetches rows through a stored procedure, then
 * applies formulas, conditions and grouping in that order before binding the grid. Print, export,
 * email, pivot and chart hand the grid, the built-in columns and the summary data to
 * ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using TalleTor.LandevelEnums;
using PrivoLia.ProductionModels;
using RalbeFen.Helpers;
using GarlaRex.Helpers;
using TalleTor.Constants;
using PrivoLia;
using System.Xml.Linq;
using ValdaVio;
using Dev_3 = TalleTor.DataModel;
using TalleTor.Rules;
using GarlaRex;

namespace RalbeFen
{
    public partial class ProductionFENTAZAMaterialIssuesToProductionReport : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;
        /// <summary>
        /// Built here but never read or written again.
        /// </summary>
        Dictionary<string, string> filterDict;
        List<ProductionProductionReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element, and
        /// formulas are applied only when it is set.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys; grouping runs only when valuesList is also non-null and has at least one
        /// entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so condition filtering is skipped unless the configuration has a
        /// Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none, and it is
        /// passed on to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        PrivoLia.TrailVersionHelper tvh;
       
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch;
        MSGHelper msh;
      
        /// <summary>
        /// Creates the helpers and userRequiredColumnsList before ApplyingConfiguration runs,
        /// because that method reads ch, gbh and userRequiredColumnsList and would hit nulls if
        /// called earlier.
        /// </summary>
        public ProductionFENTAZAMaterialIssuesToProductionReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            tvh = new PrivoLia.TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            this.Loaded += new RoutedEventHandler(ProductionFENTAZAMaterialIssuesToProductionReport_Loaded);
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();

            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            msh = new MSGHelper();
            ApplyingConfiguration();
            // Binds the options panel to the summary data of this view model, and ClearReportData
            // rebinds it whenever the view model is replaced.
            spOptions.DataContext = _viewModel._summaryData;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from 1, so row index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void ProductionFENTAZAMaterialIssuesToProductionReport_Loaded(object sender, RoutedEventArgs e)
        {
         
        }

        /// <summary>
        /// Sets no fields and does not call InitializeComponent, so only the fmData constructor
        /// prepares the control for use.
        /// </summary>
        public ProductionFENTAZAMaterialIssuesToProductionReport()
        {

        }

        #region PrimaryConfiguration

        private void ApplyingConfiguration()
        {
            // Walks each top-level child once and fills the matching fields; child names it does
            // not recognise are ignored.
            XElement xElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (xElement != null && xElement.HasElements)
            {
                foreach (XElement tempXE in xElement.Elements())
                {
                    if (tempXE.Name.ToString().Equals("StandardColumns"))
                    {

                        // Element() returns the first child with this name, so a repeated
                        // StandardColumns element would process the first one again.
                        XElement tempHeaderXE = xElement.Element("StandardColumns");

                        configColumnsListXEle = tempHeaderXE;

                        if (tempHeaderXE != null && tempHeaderXE.HasElements)
                        {
                            // Merges the user's required columns with the saved column definitions
                            // before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tempHeaderXE.Elements().ToList()));
                        }
                        else
                        {
                            // Elements().Elements() steps from ReportConfigurationData to
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }

                    }
                    else if (tempXE.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tempHeaderXE = xElement.Element("FormulaColumn");

                        if (tempHeaderXE != null && tempHeaderXE.HasElements)
                        {
                            FormulaEle = tempHeaderXE;
                        }
                    }
                    else if (tempXE.Name.ToString().Equals("GroupByData"))
                    {

                        // Only GroupByKeys and GroupByValues children are read, and a later child
                        // of the same name replaces the earlier list.
                        foreach (XElement tempBBTXE in tempXE.Elements())
                        {

                            if (tempBBTXE.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(tempBBTXE);
                            }

                            else if (tempBBTXE.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(tempBBTXE);
                            }
                        }
                    }

                    else if (tempXE.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(tempXE);
                    }

                }
            }
            else
            {
                // With no saved configuration, or one with no children, the grid uses the built-in
                // columns merged with the user's required ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        public XElement GetColumnXElementList()
        {

            // Each Column gives a binding path, caption, data type, width and flags. Qty and Gross
            // are the only columns with Total, GroupSum and TotalSum set to 1, and VoucherType,
            // Executive, RefBillNo and RefBillDate are hidden by default. TypeId values come from
            // the enum at run time.
            string strans = "<ReportConfigurationData> <StandardColumns>" +
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                                    "<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Godown) + "' />" +
                                    "<Column RNo='4' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Storage) + "'/>" +
                                    "<Column RNo='5' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType) + "' />" +
                                    "<Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive) + "' />" +
                                    "<Column RNo='7' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='8' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='10' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='11' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Units) + "' />" +
                                    "<Column RNo='12' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                    "<Column RNo='13' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='14' Binding='Gross' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                    "<Column RNo='15' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "</StandardColumns></ReportConfigurationData>";



            // Each call parses a new tree, so callers can change the result without affecting
            // later calls.
            return XElement.Parse(strans);


        }
        #endregion

        #region Button Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both formatted date strings must be non-empty, and otherwise the else branch tells
            // the user which date picker to fill.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilter = _viewModel.GetReportFilterXElement((int)TalleTor.LandevelEnums.MenuItemId.ProdFENTAZAMaterialIssuesToProductionReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Rows are typed through a blank ProductionProductionReportData prototype, and
                // Cast throws if the helper returns an item of any other type.
                var dchReport = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.ProductionReport.ToString(), reportFilter, TalleTor.LandevelEnums.TransType.ProdFENTAZAMaterialIssuesToProductionReport.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();


                if (dchReport != null && dchReport.Count > 0)
                {
                    // A blank instance that tells the grouping helper what row type to build.
                    var objClassTye = new ProductionProductionReportData();

                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect, and the ToList call forces it
                        // to run, so each row gets its formula values before conditions and
                        // grouping read it.
                        dchReport.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    //Conditions Logic

                    if (conditionsList.Count > 0)
                    {
                        // The conditions filter runs after the formulas, so it sees the computed
                        // values.
                        dchReport = gbh.GetConditionsDataList(dchReport, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {
                            // Grouping replaces the row list with the grouped rows that the helper
                            // builds from the keys and values.
                            dchReport = gbh.GroupingTheGivenListByUsingKeysAndValues(dchReport, keysList, valuesList, objClassTye).Cast<ProductionProductionReportData>().ToList();
                        }
                    }

                    classList = dchReport;

                    // Clearing ItemsSource first makes the grid drop the previous source before
                    // the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The list can be empty here when the conditions filter removes every fetched
                    // row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No fetched rows resets the view model and grid the same way ClearReport
                    // does, except that the dates are kept.
                    ClearReportData();

                }
            }
            else
            {
                // When both pickers are empty the user is asked for both dates, when only From is
                // set for To, and otherwise for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }


            }

        }
        #endregion

        #region IReportImplementation

        #region Implemented Properties

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Reports OptionCheck as the only option flag to the host.
            return (int)ReportOption.OptionCheck;
        }

        #endregion

        #region Implemented Methods

        public bool ViewReport()
        {

            // Does no work, because rows are loaded only by the View button.
            return true;
        }

        public void PrintDesign()
        {
            // Opens the thermal print design for this menu item, with blank rows as the header,
            // detail and footer templates.
            NewPrintDesignHelper pd = new NewPrintDesignHelper(_menuItemId, PrintMode.Thermal.ToString());
            pd.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.Thermal.ToString());
        }

        public bool PrintReport()
        {
            // Passes the built-in column list together with the saved columns and formula element,
            // so printing can use both.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            // Exports the grid's current rows together with the summary header values shown in
            // spOptions.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper builds and sends the file from the
            // grid and summary data.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chForTrans = new ConfigHelperForTrans();
            // Saves the grid's current column layout for this menu item, and the method returns
            // true whatever the helper does.
            chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }


        #endregion

        #region Functions For Implementation

        private void ClearReportData()
        {
            // A new view model drops the previous summary values, so spOptions must be rebound to
            // the new summary data.
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            classList.Clear();
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is left bound to the new view model's summary source instead of the report
            // rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;


        }

        #endregion
        #endregion

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Unbinds the grid so it shows no rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot gets the built-in columns merged with the user's required ones, not the saved
            // StandardColumns, along with the grid's current rows.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column input as pivot, plus a blank row instance that tells the chart helper
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the saved columns but not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

    }
}
