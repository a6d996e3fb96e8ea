/*
 * Shows a stock movement report in a DevExpress grid, working as an IReport tab. The constructor
 * reads the saved report configuration once and builds the grid columns. It also keeps the colour,
 * formula, grouping and condition settings in fields, and every View click reads them again. On
 * View, the selected date range goes into a filter, rows are fetched and each row's Closing is
 * computed. The rows are then filtered, grouped and run through the formula before being bound to
 * the grid. Printing, export, email, pivot and chart hand the grid, summary data and column
 * definitions to the shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;

using GarlaRex;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using PrivoLia.ReportsModel;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ValdaVio;

namespace RalbeFen.Reports
{
    public partial class StockMovementReportUC : UserControl, IReport
    {
        /// <summary>
        /// Replaced by the constructor's argument; the default instance is only kept by the
        /// parameterless constructor.
        /// </summary>
        LandevelMenuItemData _fmData = new LandevelMenuItemData();
        int _menuItemId = 0;
        /// <summary>
        /// Its _summaryData is the DataContext of spOptions, so whenever this field is replaced the
        /// DataContext must be set again, as ClearReportData does.
        /// </summary>
        StockMovementReportViewModel _viewModel = new StockMovementReportViewModel();
        DataConnHelper dch = new DataConnHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Holds the rows last bound to the grid; ClearReportData empties it.
        /// </summary>
        List<StockMovementReportData> classList = new List<StockMovementReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn with child elements; while null,
        /// View skips the formula step and print/export receive null.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Filled from GroupByKeys; grouping on View runs only when valuesList is also non-empty.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// ApplyingConfiguration replaces this with an empty "Columns" element, so the
        /// constructor's Tag and the View styling see that element, not this initial one.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The StandardColumns element from the saved configuration, or null when there is none;
        /// print passes it next to the built-in column list.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        /// <summary>
        /// Loaded before ApplyingConfiguration because each column-building branch there merges it
        /// with the standard columns.
        /// </summary>
        List<XElement> userRequiredColumnsList = new List<XElement>();

        /// <summary>
        /// The order matters: controls must exist before ApplyingConfiguration adds grid columns,
        /// and Tag is set last so it gets the colour element ApplyingConfiguration creates.
        /// </summary>
        public StockMovementReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.userRequiredColumnsList = this.ch.GetUserRequiredColumnsList(this._fmData);
            this.ApplyingConfiguration();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.Loaded += ProductionProductionPlanningReportUC_Loaded;
            this.dynamicReport.Tag = this._fmData;
            // For Colors column and other purpose
            this.Tag = this.colorsColumnXEle;
        }

        void ProductionProductionPlanningReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event and hands the option panel to the helper for its focus
            // handling.
            this.ch.ControlFocusApplying(this.spOptions);
        }

        /// <summary>
        /// Does not call InitializeComponent, so the named controls stay null and any member that
        /// touches them cannot be used on an instance built this way.
        /// </summary>
        public StockMovementReportUC()
        {
        }

        /*CheckConfiguration*/
        private void ApplyingConfiguration()
        {
            // A null result or an element with no children falls to the else branch, which builds
            // the grid from the built-in column list.
            XElement configXele = this.ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            this.colorsColumnXEle = new XElement("Columns");

            if (configXele != null && configXele.HasElements)
            {
                // Each child is matched by name; children with other names are ignored, and order
                // only matters in that later GroupBy or Conditions children overwrite earlier
                // ones.
                foreach (XElement xele in configXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the one being
                        // visited unless the configuration repeats that name.
                        XElement stdColumnsXele = configXele.Element("StandardColumns");
                        this.configColumnsListXEle = stdColumnsXele;
                        if (stdColumnsXele != null && stdColumnsXele.HasElements)
                        {
                            // Configured columns are merged with the user's required columns
                            // before being added to the grid.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, stdColumnsXele.Elements().ToList()));
                            foreach (XElement cell in stdColumnsXele.Elements())
                            {
                                // Only cells with a ColumnColor or RowColor child are kept; they
                                // later drive the row and cell styles applied on View.
                                if ((cell.Element("ColumnColor") != null || cell.Element("RowColor") != null) && cell.HasElements)
                                {
                                    this.colorsColumnXEle.Add(cell);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in definition; the
                            // two Elements calls step from the root through StandardColumns to the
                            // individual Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = configXele.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            this.FormulaEle = formulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupEle in xele.Elements())
                        {
                            if (groupEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Key and value lists are read separately; a GroupByData without
                                // GroupByValues leaves valuesList empty, and grouping is then
                                // skipped.
                                this.keysList = gbh.GetKeysList(groupEle);
                            }
                            else if (groupEle.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(groupEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // A non-empty result makes every View filter the fetched rows by these
                        // conditions.
                        this.conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied again on each View, before the data is loaded, using the colour
            // cells collected at construction.
            this.ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, this.colorsColumnXEle);
            this.GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            List<StockMovementReportData> listOfItems = new List<StockMovementReportData>();

            // Both dates must be present as yyyyMMdd strings from the summary data; otherwise the
            // else branch only shows a message.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterXEle = this._viewModel.GetReportFilterXElementForAllMenuItemIds(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);


                // When SZBS is 0 the StockMovementReport transaction type is requested, otherwise
                // StockMovementFromOB; the procedure and filter are the same in both cases.
                if (_viewModel._summaryData.SZBS == 0)
                {

                    listOfItems = this.dch.GetReportDataList(SPName.Rs_GetReportDetails.ToString(), filterXEle, TransType.StockMovementReport.ToString(), new StockMovementReportData()).Cast<StockMovementReportData>().ToList();

                }
                else
                {
                    listOfItems = this.dch.GetReportDataList(SPName.Rs_GetReportDetails.ToString(), filterXEle, TransType.StockMovementFromOB.ToString(), new StockMovementReportData()).Cast<StockMovementReportData>().ToList();
                }



                if (listOfItems != null && listOfItems.Count > 0)
                {
                    // Closing is the inflows minus the outflows, e.g. Opening 10, PurchaseIn 5,
                    // SalesIn 2, OthersIN 1 minus PurchaseOut 3, SalesOut 4, OthersOut 0 gives 18
                    // − 7 = 11; ToList forces the lazy Select so the assignments run.
                    listOfItems.Select(x => { x.Closing = (x.Opening + x.PurchaseIn + x.SalesIn + x.OthersIN) - (x.PurchaseOut + x.SalesOut + x.OthersOut); return x; }).ToList();
                    // Closing is computed before filtering and grouping so that conditions can
                    // test it and grouping can aggregate it.
                    if (this.conditionsList.Count > 0)
                    {
                        listOfItems = this.gbh.GetConditionsDataList(listOfItems.Cast<object>(), this.conditionsList).Cast<StockMovementReportData>().ToList();
                    }
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        // Grouping sees only the rows that passed the conditions, and it returns a
                        // new list built around a fresh StockMovementReportData template.
                        listOfItems = this.gbh.GroupingTheGivenListByUsingKeysAndValues(listOfItems.Cast<object>(), this.keysList, this.valuesList, new StockMovementReportData()).Cast<StockMovementReportData>().ToList();

                    }
                    if (this.FormulaEle != null)
                    {
                        // Formulas run after grouping, so they work on grouped rows; ToList again
                        // forces the in-place updates.
                        listOfItems.Select(x => { this.ch.GetFormulaXeleData(x, this.FormulaEle); return x; }).ToList();
                    }
                    classList = listOfItems;

                    // The binding is cleared before the new list is assigned, so the grid drops
                    // the previous rows first.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty here when the conditions remove every fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When no rows come back, the summary values and the grid are reset, not left
                    // showing the previous result.
                    this.ClearReportData();
                }
            }
            else
            {
                // This checks the pickers, not the strings: if only From is selected the To date
                // is missing, otherwise the From date is.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    this.msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    this.msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    this.msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        #region IReport Members

        public int ReportID { get; set; }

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
            // Opens the print designer in consolidated mode, with empty report data objects as
            // templates.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.Consolidated.ToString());
            npdh.PrintDesignProcess(new StockMovementReportData(), new StockMovementReportData(), new StockMovementReportData(), PrintMode.Consolidated.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the configured StandardColumns (which may
            // be null), together with the summary data and option panel.
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return this.ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the summary data and option panel as header and summary, named
            // after the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not forwarded; the helper gets the same inputs as ExportReport
            // plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout as this menu item's configuration, using the built-in
            // columns as reference; the result is always true.
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the grid and summary are
            // cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }
        #endregion

        private void ClearReportData()
        {
            // A fresh view model drops the old summary values; spOptions must be rebound or it
            // would keep showing the discarded instance.
            this._viewModel = new StockMovementReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // Runs after ItemsSource is set to null, so the grid no longer holds the list being
            // emptied.
            classList.Clear();
        }

        public XElement GetColumnXElementList()
        {
            // The built-in definition has 23 columns (RNo 0 to 22); only Product, Branch and the
            // eight quantity columns start visible, and only the quantity columns are totalled and
            // group-summed.
            string columnXml = @"<ReportConfigurationData> <StandardColumns>" +
                                "<Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />" +
                                "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
                                "<Column RNo='2' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' />" +
                               "<Column RNo='3' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "' />" +
                               "<Column RNo='4' Binding='ProductGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='5' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "' />" +
                               "<Column RNo='6' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "'/>" +
                                "<Column RNo='7' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                               "<Column RNo='8' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='9' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='10' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='11' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='12' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='13' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='14' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='15' Binding='Opening' ColumnName='Opening' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='16' Binding='PurchaseIn' ColumnName='Purchase In' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='17' Binding='PurchaseOut' ColumnName='Purchase Out' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='18' Binding='SalesIn' ColumnName='Sales In' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='19' Binding='SalesOut' ColumnName='Sales Out' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='20' Binding='OthersIN' ColumnName='Others In' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='21' Binding='OthersOut' ColumnName='Others Out' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='22' Binding='Closing' ColumnName='Closing' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                               "</StandardColumns></ReportConfigurationData>  ";
            // The string is parsed on every call, so each caller gets its own element tree.
            return XElement.Parse(columnXml);
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data are left unchanged.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot merges the user's required columns with the built-in definition, not the
            // configured StandardColumns.
            ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged columns as pivot and passes an empty
            // StockMovementReportData as the row template.
            ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new StockMovementReportData());
        }
    }
}
