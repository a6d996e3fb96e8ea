/*
 * Shows a production material indent report for a chosen date range and implements IReport, so the
 * host can view, print, export, email and save its layout. The constructor first reads the user's
 * required columns and then the saved report configuration, which sets the grid columns, the
 * formula element, the group-by lists and the filter conditions. It then binds the options panel
 * and the grid to the view model. A View click fetches rows by stored procedure and applies
 * formulas, conditions and grouping, in that order. It keeps the result in classList, and print,
 * export and email check that list before they act. GetColumnXElementList supplies the built-in
 * column layout, used when no saved columns exist and as the base for pivot, chart, print and
 * export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Helpers;

using System.Data;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using ValdaVio;
using DevExpress.Xpf.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

using PrivoLia.ProductionModels;
using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionMaterialIndentAgainstProductionOrderReportUC.xaml
    /// </summary>
    public partial class ProductionMaterialIndentAgainestProductionOrderReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item passed in by the host; its MenuItemId keys the saved configuration, and its
        /// MenuItemName titles exports.
        /// </summary>
        private LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Replaced by ClearReportData, so anything bound to its summary data must be rebound after
        /// that.
        /// </summary>
        ProductionProductionReportViewModel _viewModel=null;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last shown by a View click; PrintMechanism, ExportReport and EmailReport act only
        /// when it holds at least one row.
        /// </summary>
        List<ProductionProductionReportData> classList=null;
        ConfigurationHelper ch;
     
        DataConnHelper dch;
        /// <summary>
        /// FormulaColumn element from the saved configuration; it stays null when that tag is
        /// absent or has no children, and then formulas are skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values read from the GroupByData tag; grouping runs only when
        /// valuesList has entries.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty, so the Count check in the View path is valid even with no Conditions tag.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Saved StandardColumns element; it stays null when the configuration has no such tag, and
        /// is passed that way to the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh = default(MSGHelper);
        /// <summary>
        /// Columns this user needs; they are merged with the configured or default columns whenever
        /// grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ProductionMaterialIndentAgainestProductionOrderReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
         
         
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
        
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
           
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must be filled before ApplyingConfiguration, which merges it into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Runs after the lists above are created, because it may replace keysList, valuesList
            // and conditionsList with configured ones.
            ApplyingConfiguration();
          
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionMaterialIndentAgainestProductionOrderSummaryReport_2402;
            // Binds the grid to the empty summary source until the first View click supplies rows.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            this.Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;
           
            // The menu item data is stored on the report control's Tag.
            dynamicReport.Tag = this._fmData;
        }

        /// <summary>
        /// Creates the control without InitializeComponent or any helper; only the constructor
        /// taking menu data sets up the grid and configuration.
        /// </summary>
        public ProductionMaterialIndentAgainestProductionOrderReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Walks the top-level elements of the saved configuration and lets each recognised tag
        /// name set its piece of state; tags with other names are ignored.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configFileXEle = ch.GetConfigurationData(this._fmData, (int)this._fmData.MenuItemId);
            if (configFileXEle != null && configFileXEle.HasElements)
            {
                foreach (XElement configTagXEle in configFileXEle.Elements())
                {
                    if (configTagXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so with a single such
                        // tag this is the same element as configTagXEle.
                        XElement configTagColumnsXEle = configFileXEle.Element("StandardColumns");
                        this.configColumnsListXEle = configTagColumnsXEle;

                        if (configTagColumnsXEle != null && configTagColumnsXEle.HasElements)
                        {
                              // Uses the saved columns, merged with the user's required columns.
                              dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configTagColumnsXEle.Elements().ToList()));
                        }
                        else
                        {
                            // Saved tag is empty: Elements().Elements() steps from
                            // ReportConfigurationData through StandardColumns to its Column
                            // elements, giving the 18 default columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configTagXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configTagFormulaXEle = configFileXEle.Element("FormulaColumn");
                        if (configTagFormulaXEle != null && configTagFormulaXEle.HasElements)
                        {
                            // Kept only when it has children, so an empty FormulaColumn tag leaves
                            // formulas off.
                            FormulaEle = configTagFormulaXEle;
                        }
                    }
                    else if (configTagXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only children named GroupByKeys and GroupByValues are read; others are
                        // skipped.
                        foreach (XElement groupByxEle in configTagXEle.Elements())
                        {
                            if (groupByxEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByxEle);

                            }
                            else if (groupByxEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByxEle);
                            }

                        }
                    }
                    else if (configTagXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configTagXEle);
                    }
                }
            }
            else
            {
                    // No configuration or an empty one: the grid gets the built-in columns merged
                    // with the user's required columns.
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            
        }

       

        #region LandevelControl Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when both date strings in the summary data are set; otherwise it picks a
        /// warning from the date pickers.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML from this report's menu item id and the two dates as
                // yyyyMMdd strings.
                XElement reportFilterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionMaterialIndentAgainestProductionOrderSummaryReport_2402), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string contraView = string.Empty;
                // Each returned item is cast to ProductionProductionReportData; a null or empty
                // result goes to ClearReportData.
                List<ProductionProductionReportData> classLst = dch.GetReportDataList(SPName.ProductionOrderSummaryReport.ToString(), reportFilterXEle, TransType.ProductionMaterialIndentAgainestProductionOrderSummaryReport.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                if (classLst != null && classLst.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList is what makes the lambda run for every row; the returned list is
                        // discarded, so any effect must come from GetFormulaXeleData acting on
                        // each row object.
                        classLst.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // The conditions filter runs after formulas and before grouping, and may
                        // leave zero rows, which the check after SummaryData handles.
                        classLst = gbh.GetConditionsDataList(classLst, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }


                    // Grouping needs both lists non-null and at least one value; an empty keysList
                    // does not by itself prevent the call.
                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {
                            classLst = gbh.GroupingTheGivenListByUsingKeysAndValues(classLst, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                        }
                    }

                    classList = classLst;

                    // Setting null first makes the grid rebind even if the same list instance is
                    // assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Summary totals are computed from the final list with the built-in column
                    // layout and the formula element.
                    _viewModel.SummaryData(classList, GetColumnXElementList(),FormulaEle);
                    if (classList.Count == 0)
                    {
                        // All rows were filtered out: the grid shows one blank row, while
                        // classList stays empty, so print and export still refuse.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // Nothing came back from the query, so the view model, grid and classList are
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // Both pickers empty gives the combined message; a From date present means To is
                // missing; otherwise From is missing.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }


            }
         
        }

        #endregion

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Tells the host this report offers printing only.
            return (int)ReportOption.ReportNeed_Print;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignProcessHelper = new NewPrintDesignHelper(this._menuItemId, PrintMode.PrintDesignPrint.ToString());
            // Opens print design with blank data objects, since designing needs only the data
            // shape, not report rows.
            printDesignProcessHelper.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(),new ProductionProductionReportData(), PrintMode.PrintDesignPrint.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        bool PrintMechanism()
        {
            bool printFlag = false;

            NewPrintHelper printProcess = new NewPrintHelper(this._menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved StandardColumns element together with the
                // built-in layout.
                List<ReportColumnsData> columnsDataList = ch.GetVisibleColumnsListAndFormXElement(this.configColumnsListXEle, GetColumnXElementList());
                // The summary data is passed both as header and as footer source, with spOptions
                // as the options panel.
                printFlag = printProcess.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnsDataList, spOptions);
            }
            else
            {
                // No rows to print: a warning is shown and false is returned.
                this.msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }
            return printFlag;
        }

        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                // Returns whatever the export helper returns; the no-data branch returns an empty
                // string.
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);
               
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "No Data Found to Export.");
                return string.Empty;
            }
        }

        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {
                // Exports the grid with header and summary values and sends it by email; the xele
                // argument is not used.
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            // With no rows, nothing is sent and true is still returned.
            return true;
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against this menu item, using the built-in columns as
            // the reference list.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, (System.Windows.Controls.UserControl)this, (DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate=DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
            
        }
        void ClearReportData()
        {
            // A fresh view model drops the previous summary values; the options panel and grid are
            // rebound to it, because the old bindings still point at the old instance.
            _viewModel = new ProductionProductionReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Clears the list in place after the grid has already been rebound to the new summary
            // source.
            classList.Clear();
        }






        #endregion

        /// <summary>
        /// Builds the built-in layout of 18 columns, RNo 0 to 17. Lookup columns get a TypeId from
        /// the MstTypeId enum value. Columns with IsHidden='1' start hidden, and only Qty has
        /// Total='1'.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string xmlStr = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + @"' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + @"' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + @"' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Plant) + @"' /><Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + @"' /><Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Employee) + @"' /><Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='14' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.UnitOfMeasurement) + @"' /><Column RNo='16' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/><Column RNo='17' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ";

            // Parsed again on every call, so each caller gets its own tree and changes to it do
            // not affect other callers.
            XElement xele = XElement.Parse(xmlStr);

            return xele;
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            // A single empty row keeps the grid from showing no rows at all; classList is left
            // unchanged.
            List<ProductionProductionReportData> classLst = new List<ProductionProductionReportData>();
            classLst.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = classLst;

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in columns merged with the user's columns, not the saved
            // StandardColumns, along with the current summary data and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(),FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column source as pivot, plus a blank
            // ProductionProductionReportData.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        public bool AdvPrintReport()
        {
          // Passes the whole report control together with both the built-in and the saved column
          // elements; the saved one may be null.
          return  ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
