/*
 * Shows a branch-wise stock balance with barcodes as of a chosen date and prints barcode labels
 * for the rows shown. The constructor reads the saved report configuration, builds the grid
 * columns and keeps the conditions, grouping and formula settings in fields. The View button then
 * calls a stored procedure for every branch the user may see. The rows go through configured
 * conditions, then grouping, then formulas, and are bound to the grid. The rows bound last are
 * kept in classList, which the barcode, MPQZ, print and clear handlers then read, replace or
 * change.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using BribeVo.BarcodePrinting;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class BranchWiseStockBalanceWithBarcodesReport : UserControl, TalleTor.Rules.IReport
    {
        #region GlobalData

        /// <summary>
        /// Menu item data passed to the constructor; supplies the menu item id and name, and is
        /// also stored as the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions and the branch list sent to the stored
        /// procedure; ClearReportData replaces it, so both must be set again after a clear.
        /// </summary>
        PurchaseListingBarcodesReportViewModel _viewModel = null;
        System.Collections.Generic.Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; View and the barcode button replace it, and
        /// ClearReportData empties it in place.
        /// </summary>
        List<PurchaseListingBarcodesReportData> classList = null;
        List<TextBox> textBoxesList = null;
        ConfigurationHelper ch = null;
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn element; while it is
        /// null, View skips the formula step.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Grouping keys from the GroupByKeys element; grouping runs only when valuesList is also
        /// non-null and not empty.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Row conditions from the Conditions element; View filters only when this list has at
        /// least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// StandardColumns element from the saved configuration; stays null when the configuration
        /// has none, and is then passed as null to the print helpers.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// ApplyingConfiguration replaces this element with a fresh "Columns" element before the
        /// constructor puts it in this.Tag, so the Tag holds the configured colour columns, not
        /// this initial element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh = null;
        TrailVersionHelper tvh = null;
        List<XElement> userRequiredColumnsList = null;
        DataConnHelper dch = null;
        MSGHelper msh = default(MSGHelper);
        #endregion

        #region ConstructorsAndDefaultMethods

        /// <summary>
        /// The order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration,
        /// which merges it into the grid columns, and ApplyingConfiguration must run before
        /// colorsColumnXEle is stored in the Tag.
        /// </summary>
        public BranchWiseStockBalanceWithBarcodesReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PurchaseListingBarcodesReportViewModel();
            classList = new List<PurchaseListingBarcodesReportData>();
            filterDict = new System.Collections.Generic.Dictionary<string, string>();
            textBoxesList = new List<TextBox>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper(); 
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary data of this view model instance;
            // ClearReportData binds it again after replacing the view model.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(BranchWiseStockBalanceWithBarcodesReport_Loaded);
            dynamicReport.Tag = _fmData;
            // Every branch returned for the user becomes one OptionsData element in the request
            // built on View.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Focus handling on the options panel runs first; then ReportHelper gets the grid and this
        /// control for its barcode print process.
        /// </summary>
        private void BranchWiseStockBalanceWithBarcodesReport_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);


            ReportHelper rh = new ReportHelper();

            rh.BarcodePrintProcess(dynamicReport, this);
        }

        /// <summary>
        /// Calls no InitializeComponent and leaves the helpers null, so only the constructor that
        /// takes menu item data prepares the control for use.
        /// </summary>
        public BranchWiseStockBalanceWithBarcodesReport()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from one: the row at index 0 shows "1" and the row at index 4
            // shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// On Return, if the grid has set its enterKeyChecked flag, the flag is reset and focus
        /// goes back to the grid's report text box, so one Enter press refocuses once.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew xele = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        xele = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();

                }

            }
        }
        /// <summary>
        /// Walks the child elements of the saved configuration. A non-empty StandardColumns element
        /// supplies the columns, otherwise the default layout is used. A configuration with
        /// children but no StandardColumns element adds no columns here. A missing or empty
        /// configuration falls back to the default layout.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement xele in configXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configStdColumnsListXEle = configXele.Element("StandardColumns");
                        configColumnsListXEle = configStdColumnsListXEle;
                        if (configStdColumnsListXEle != null && configStdColumnsListXEle.HasElements)
                        {
                            // Configured columns are merged with the user's required columns
                            // before they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configStdColumnsListXEle.Elements().ToList()));
                            foreach (XElement clrXele in configStdColumnsListXEle.Elements())
                            {
                                // Only columns carrying a ColumnColor or RowColor child go into
                                // colorsColumnXEle, which btnView_Click later passes to the row
                                // and cell style setup.
                                if ((clrXele.Element("ColumnColor") != null || clrXele.Element("RowColor") != null) && clrXele.HasElements)
                                {
                                    colorsColumnXEle.Add(clrXele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the Column elements
                            // of the default layout, reached through the root and then
                            // StandardColumns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = configXele.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Either list may be missing; keysList then stays an empty list and
                        // valuesList may stay empty, which turns grouping off.
                        foreach (XElement gbEle in xele.Elements())
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbEle);
                            }
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbEle);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            // Must run after the columns are added, since it looks up the QtyToPrint column among
            // the grid's existing columns.
            EnableQtyToPrintToEditMode();
        }

        private void EnableQtyToPrintToEditMode()
        {
            // The foreach casts every grid column to DevExpGridTextColumn, so a column of any
            // other type would throw an InvalidCastException here.
            foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
            {
                if (column.FieldName == "QtyToPrint")
                {
                    column.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Row and cell styles are applied from the colour columns before the data is loaded and
        /// bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Unchecked on every View, because the new rows carry their quantities as loaded.
            chbxMPQZ.IsChecked = false;
            if (dpAsAtDate.SelectedDate != null)
            {
                // Builds <ReportData><Options AsAt="yyyy-MM-dd"><OptionsData
                // BranchId=".."/>…</Options></ReportData>; with an empty branch list the Options
                // element, and with it the date, is never added.
                XElement xele = new XElement("ReportData");
                XElement xele1 = new XElement("Options",
                  new XAttribute("AsAt", dpAsAtDate.SelectedDate.Value.ToString("yyyy-MM-dd"))
                   );
                if (_viewModel.BranchList != null && _viewModel.BranchList.Count > 0)
                {
                    foreach (var BranchId in _viewModel.BranchList)
                    {
                        XElement xele11 = new XElement("OptionsData",
                        new XAttribute("BranchId", BranchId.Id));

                        xele1.Add(xele11);
                    }
                    xele.Add(xele1);
                }
                // The data helper runs the stored procedure with this XML and returns generic
                // objects, which are cast back to the report row type.
                List<PurchaseListingBarcodesReportData> reportList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.SP_InvRpt_GetBranchWiseStockBalanceWithBarcodesInfo.ToString(), xele, TalleTor.LandevelEnums.TransType.ReportViewData.ToString(), new PurchaseListingBarcodesReportData()).Cast<PurchaseListingBarcodesReportData>().ToList();
                if (reportList != null && reportList.Count > 0)
                {
                    // Sets each row's barcode type and starts its print quantity equal to its
                    // stock quantity; ToList forces the lambda to run on every row, and the rows
                    // are changed in place.
                    reportList.Select
                    (x =>
                    {
                        _viewModel.GetBarcodeType(x);
                        x.QtyToPrint = x.Qty;
                        x.Barcode = x.Barcode;
                        return x;
                    }
                    ).ToList();

                    //Conditions working based on config
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter first, so grouping and formulas only see rows that
                        // pass them.
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<PurchaseListingBarcodesReportData>().ToList();
                    }
                    //Grouping in memory based on config
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Groups in memory on the configured keys and sums or aggregates the value
                        // columns, giving new row objects of the same type.
                        reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new PurchaseListingBarcodesReportData()).Cast<PurchaseListingBarcodesReportData>().ToList();
                    }

                    //Formula working addition to list
                    if (FormulaEle != null)
                    {
                        // Formula columns are computed per row after grouping, so they work on
                        // grouped totals when grouping is on.
                        reportList.Select
                          (x =>
                          {
                              ch.GetFormulaXeleData(x, FormulaEle);
                              return x;
                          }
                          ).ToList();
                    }

                    classList = reportList;
                    // Setting the source to null first makes the grid rebind even when the same
                    // list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null; //Reset to bind data second time
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty after conditions or grouping even though the
                    // procedure returned rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // No rows from the procedure resets the view model, branch list and grid
                    // through ClearReportData.
                    ClearReportData();
                }
            }
            else
            {
                // Reached only when no As At date is selected.
                if (dpAsAtDate.SelectedDate == null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select As At Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select As At Date.");
                }
            }
        }

        /// <summary>
        /// Default column layout used when no configuration is saved, and as the reference layout
        /// for printing, export, pivot and chart. TypeId attributes come from the master type enum.
        /// Qty and QtyToPrint are the only columns with totals and group sums, and QtyToPrint is
        /// hidden by default.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = str = "<ReportConfigurationData>"
                + " <StandardColumns>" +
                "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                "<Column RNo='2' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                 "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Location) + "' />" +
                "<Column RNo='3' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='5' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +
                "<Column RNo='6' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='7' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='8' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='9' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='10' Binding='BarcodeType' ColumnName='Barcode Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='11' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='12' Binding='PartNo2' ColumnName='Part No 2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='13' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdBrand) + "' />" +
                "<Column RNo='14' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdCategory) + "' />" +
                "<Column RNo='15' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdSubCategory) + "'/>" +
                "<Column RNo='16' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdType) + "'/>" +
                "<Column RNo='17' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdSubType) + "'/>" +
                "<Column RNo='18' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Style) + "'/>" +
                "<Column RNo='19' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Variant) + "'/>" +
                "<Column RNo='20' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Color) + "' />" +
                "<Column RNo='21' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Size) + "' />" +
                "<Column RNo='22' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProdUnits) + "' />" +
                "<Column RNo='23' Binding='Barcode' ColumnName='Serial No/Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='24' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />" +
                "<Column RNo='25' Binding='QtyToPrint' ColumnName='Qty to Print' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />" +
                "<Column RNo='26' Binding='Supplier' ColumnName='Supplier' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='27' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='28' Binding='MarginPercentage' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +
                "<Column RNo='29' Binding='SaleDiscPercentage' ColumnName='S Disc %' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +
                "<Column RNo='30' Binding='BCPrint' ColumnName='BC Print' Caption='' DataType='Text' Width='90' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "</StandardColumns>" +
                "</ReportConfigurationData>  ";
            // Parsed again on every call, so each caller gets its own element and changes made by
            // one caller do not reach the others.
            return XElement.Parse(str);
        }

        #endregion

        #region IReport Members

        /// <summary>
        /// Set To interface Property ReportID For Reports
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Got To interface Property ReportOptions For Reports
        /// </summary>
        public int ReportOptions()
        {
            // Tells the report host that this report uses the single-date option.
            return (int)TalleTor.LandevelEnums.ReportOptions.FromDate;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print design process receives three empty row instances as templates for its
            // field lists.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.DataGridReport.ToString());
            ph.PrintDesignProcess(new PurchaseListingBarcodesReportData(), new PurchaseListingBarcodesReportData(), new PurchaseListingBarcodesReportData(), ValdaVio.PrintMode.DataGridReport.ToString());
        }

        public bool PrintReport()
        {
           
            // Printing goes through the grid's current view and combines the default layout with
            // the configured columns, formula and summary options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }
        public bool AdvPrintReport()
        {           
            
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
		}

        /// <summary>
        /// Prints only when classList has rows; otherwise it warns and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool IsPrinted = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // The visible columns are worked out from the configured columns against the
                // default layout, so hidden columns are left out of the printout.
                List<ReportColumnsData> lstVisibleColumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                //To Apply Header and Footer in Print
                IsPrinted = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, lstVisibleColumns, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return IsPrinted;
        }

        public string ExportReport()
        {
            // Exports the grid with the header and summary values, naming the output after the
            // menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle,_fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Report Layout configuration Applying
        /// </summary>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current column layout as this menu item's configuration, using the
            // default layout for reference.
            RalbeFen.Helpers.ConfigHelperForTrans configHelperForTrans = new RalbeFen.Helpers.ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// Clear Method Used to Clear The Data In UserControl
        public void ClearReport()
        {
            // Clearing resets the As At date to the current date and time, not to an empty value.
            dpAsAtDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        #endregion

        #region OtherMethods
        /// <summary>
        /// A new view model drops the old summary data; the data context is set to null first so
        /// spOptions picks up the new summary object, and the branch list is loaded again because
        /// the new view model starts without it.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PurchaseListingBarcodesReportViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            classList.Clear();
        }
       

        private void TotalRowCountUpdation()
        {
        }
        #endregion

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // Takes the rows the grid currently shows after its filters, so barcodes are printed
            // only for visible rows, and makes them the new classList.
            List<object> lst = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            classList = lst.Cast<PurchaseListingBarcodesReportData>().ToList<PurchaseListingBarcodesReportData>();

            if (classList != null && classList.Count > 0)
            {
                PrintHelper printHelper = new PrintHelper();
                // Labels are generated only when at least one row remains after filtering.
                printHelper.BarcodeFileGenerationAndPrintProcessForRMAReports(null, classList, false);
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Empties the grid without touching classList.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the default layout merged with the user's required columns, together with
            // the grid's current data and formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart works like pivot but also gets an empty row instance to read the row type
            // from.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingBarcodesReportData());
        }

        /// <summary>
        /// When MPQZ is 1, every row in classList gets Qty set to 0 in place, so the original
        /// quantities return only when View reloads the data and unchecks the box again.
        /// </summary>
        private void chbxMPQZ_Click(object sender, RoutedEventArgs e)
        {
            List<PurchaseListingBarcodesReportData> lst = new List<PurchaseListingBarcodesReportData>();
            if (_viewModel._summaryData.MPQZ == 1)
            {
                foreach (PurchaseListingBarcodesReportData data in classList)
                {
                    data.Qty = 0;
                    lst.Add(data);
                }
            }
            else
            {
                foreach (PurchaseListingBarcodesReportData data in classList)
                {
                    data.Qty = data.Qty;
                    lst.Add(data);
                }
            }

            // Binding a new list makes the grid refresh even though the row objects are the same.
            dynamicReport.dgReport.ItemsSource = lst;
        }

        private void btnBCPrint_Click(object sender, RoutedEventArgs e)
        {
            // The helper gets only the click event arguments and works out the row to print from
            // them.
            BarcodePrintHelper barcodePrintHelper = new BarcodePrintHelper();
            barcodePrintHelper.RowWiseBarcodePrintProcess(e); 
        }
    }
}
