/*
 * Shows a date-bounded listing of pending material receipts in a DevExpress grid and hands print,
 * export, email, pivot, chart and layout saving to shared helpers. The main constructor loads the
 * saved configuration once, which fills the grid columns and the formula, condition and group-by
 * fields. The View click then reads those fields: it sends the date range to a stored procedure,
 * computes each row's balance, applies formulas, conditions and grouping in that order, and binds
 * the result. The built-in layout from GetColumnXElementList is rebuilt on each call, serving as
 * the fallback when no columns are saved and as the reference layout passed to every output
 * helper.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    public partial class ProductionFENTAZAPendingMaterialReceiptsReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item data given to the main constructor; it supplies the menu item id and name used
        /// by configuration, export and email, and is stored on the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        /// <summary>
        /// Owns the summary data bound to the options panel; ClearReportData replaces the whole
        /// instance, so the panel's DataContext must be reset with it.
        /// </summary>
        ProductionFENTAZAPendingMaterialReceiptsReportViewModel _viewModel;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows last bound to the grid; each successful View replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<ProductionFENTAZAPendingMaterialReceiptsReportData> classList = new List<ProductionFENTAZAPendingMaterialReceiptsReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Saved formula definition, set only when the configuration holds a FormulaColumn element
        /// with children; while null, the View pipeline skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when the
        /// values list has entries.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Saved filter conditions; when empty, rows go to the grid unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Saved StandardColumns element as found, which may be null or have no children; it is
        /// passed to the print helpers alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Loaded once in the constructor and merged with either the saved or the built-in columns
        /// whenever a column set is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh = new MSGHelper();
        #region Constructors
        /// <summary>
        /// The steps run in a fixed order: userRequiredColumnsList must be loaded before
        /// ApplyingConfiguration, which merges it into the grid columns, and _viewModel must exist
        /// before its summary data becomes the panel's DataContext.
        /// </summary>
        public ProductionFENTAZAPendingMaterialReceiptsReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            _viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();
            ApplyingConfiguration();
           
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = LandevelEnums.MenuItemId.ProductionFENTAZAPendingMaterialReceiptsReport;
            this.Loaded += new RoutedEventHandler(ProductionFENTAZAPendingMaterialReceiptsReport_Loaded);
            this.dynamicReport.Tag = _fmData;
        }

        
        void ProductionFENTAZAPendingMaterialReceiptsReport_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// With this constructor InitializeComponent is not called, and _fmData, _viewModel and dch
        /// stay null, so viewing and the report members need the other constructor.
        /// </summary>
        public ProductionFENTAZAPendingMaterialReceiptsReport()
        {

        }

        #endregion

        #region FunctionalMethods
        /// <summary>
        /// Adds grid columns once in each normal case: from saved StandardColumns if they have
        /// children, otherwise from the built-in layout, including when the configuration is null,
        /// empty, or has no StandardColumns element. In the same pass it records the formula,
        /// group-by and condition settings that the View pipeline reads later.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement ele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (ele != null && ele.HasElements)
            {
                foreach (XElement xele in ele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns element of the root, not the element
                        // currently being looped over.
                        XElement columnConfigEle = ele.Element("StandardColumns");
                        this.configColumnsListXEle = columnConfigEle;
                        if (columnConfigEle != null && columnConfigEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnConfigEle.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout; the two Elements calls step from the root to
                            // StandardColumns and then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = ele.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaEle null, so no formula is
                            // applied.
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement grpele in xele.Elements())
                        {
                            if (grpele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpele);
                            }
                            else if (grpele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
                // Handles a configuration that has other settings but no StandardColumns; without
                // this step the grid would have no columns.
                if (ele.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            } 
            else
            {
                // No saved configuration at all, so the built-in layout is used as the default.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// This is the built-in column layout. It serves as the default grid and as the reference
        /// layout for print, export, email, pivot, chart and saving configuration. The Binding
        /// values must match the property names on ProductionFENTAZAPendingMaterialReceiptsReportData.
        /// The four quantity columns are totalled and summed per group. TypeId values are taken
        /// from the enum at runtime, so the string is rebuilt on every call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strEleList = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + "' /><Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location) + "' /><Column RNo='4' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType) + "' /><Column RNo='5' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive) + "' /><Column RNo='6' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='10' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit) + "' /><Column RNo='12' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='Qty' ColumnName='WO Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='11' Binding='RejectedQty' ColumnName='Rejected Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='11' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='11' Binding='BalanceQty' ColumnName='Bal Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";

            // Parsing builds a new tree on every call, so a caller can change the returned element
            // without affecting other callers.
            return XElement.Parse(strEleList);
        }

        #endregion

        #region EventsSection

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();            
        }

        /// <summary>
        /// Runs only when both dates are present in the summary data; otherwise it shows a prompt
        /// and leaves the grid unchanged.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the stored procedure input as a ReportData root with one Options element,
                // which carries three menu item ids as attributes together with FromDate and
                // ToDate in yyyyMMdd form.
                XElement xe = new XElement("ReportData", new XElement("Options", new XAttribute(@"MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ProductionFENTAZAOrderReport)), new XAttribute(@"SEMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ProductionFENTAZAOrderReceivedStatusReport)), new XAttribute(@"MRMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ProductionFENTAZAMaterialReceiptStatusReport)), new XAttribute(@"FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd), new XAttribute(@"ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                string strSpNameWithoutSplitter = string.Empty;
                // The helper returns base-typed items that are cast back to this report's row
                // type; any item of another type would make Cast throw.
                List<ProductionFENTAZAPendingMaterialReceiptsReportData> classListSearch = dch.GetReportDataList(LandevelEnums.SPName.GetSPFWROrderReportAndSPFWROrderSizeSetReport.ToString(), xe, LandevelEnums.TransType.Production.ToString(), new ProductionFENTAZAPendingMaterialReceiptsReportData()).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();

                if (classListSearch != null && classListSearch.Count > 0)
                {
                    // Select is used for its side effect, and ToList forces it to run; the rows
                    // are changed in place and the new list is discarded. For example, Qty 100,
                    // RejectedQty 5 and ReceivedQty 60 give a BalanceQty of 35. The balance is set
                    // before formulas, conditions and grouping so that they can use it.
                    classListSearch.Select(x => { x.BalanceQty = x.Qty - x.RejectedQty - x.ReceivedQty; return x; }).ToList();
                    if (FormulaEle != null)
                    {
                        // Applies the saved formula to each row in place, using the same pattern
                        // of forcing evaluation with ToList.
                        classListSearch.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions can remove every row; the empty result is handled after
                        // binding.
                        classListSearch = gbh.GetConditionsDataList(classListSearch, conditionsList).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the rows with new instances created by the helper, so
                        // row objects from earlier steps may not reach the grid.
                        classListSearch = gbh.GroupingTheGivenListByUsingKeysAndValues(classListSearch, keysList, valuesList, new ProductionFENTAZAPendingMaterialReceiptsReportData()).Cast<ProductionFENTAZAPendingMaterialReceiptsReportData>().ToList();
                    }

                    classList = classListSearch;
                    // Clears the old source before binding the new list.
                    dynamicReport.dgReport.ItemsSource = null; dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        // An empty result after filtering only unbinds the grid; the summary data
                        // is kept, unlike the reset done when the procedure returns no rows.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The procedure returned nothing, so the grid, the rows and the summary view
                    // model are all reset.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers, not from the summary strings. For
                // example, if only From Date is selected, the user is asked for the To Date; if
                // only To Date is selected, the last branch asks for the From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    this.msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
                
            }
        }



        #endregion

        #region Global Options

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Reports itself to the host as a listing report.
            return (int)LandevelEnums.ReportOptions.Listing;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.List.ToString());
            ph.PrintDesignProcess(new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData(), new ProductionFENTAZAPendingMaterialReceiptsReportData(), PrintMode.List.ToString());
        }

        public bool PrintReport()
        {
            // Passes the built-in layout together with the saved columns and formula, so the print
            // helper has both the reference and the user's layout.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,_viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Returns whatever string the export helper produces, using the menu item name and the
            // summary source and data.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Always reports success, whatever the helper does with the grid and the built-in
            // layout.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Sets both pickers to the current date and time before the report data is reset.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model replaces field-by-field clearing; the DataContext must be
            // reassigned on the next line, or the panel would keep showing the old summary.
            _viewModel = new ProductionFENTAZAPendingMaterialReceiptsReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;            
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list that was last bound; the grid has already been detached, so it does
            // not display the cleared list.
            classList.Clear();
        }
        void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's items source; classList and the summary data stay as they
            // are.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Builds the pivot columns from the built-in layout merged with the user's required
            // columns; saved StandardColumns are not used here.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same built-in column merge as pivot and adds an empty row instance for the
            // chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionFENTAZAPendingMaterialReceiptsReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, it passes no formula element and not this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion

        #endregion
    }
}
