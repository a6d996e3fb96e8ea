/*
 * Builds a pending vehicle receipts report inside a grid control. The constructor reads the saved
 * report configuration, or falls back to a built-in default column layout, to add the grid
 * columns. It also records colored columns, the formula element, group-by keys and values, and row
 * conditions in fields. When View is clicked with both dates set, an options XML with the date
 * range goes to a stored procedure through DataConnHelper. The returned rows are filtered by the
 * conditions, grouped by keys and values, and bound to the grid. The IReport members and the pivot
 * and chart buttons pass those fields and the default layout to ConfigurationHelper and other
 * helpers for printing, exporting, emailing and layout saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen.LandevelDynamicReports
{
    /// <summary> 
    /// Pending Vehicle Material Receipts
    /// </summary>
    public partial class VehiclePendingMaterialReceiptsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it supplies the menu id, the report name used by
        /// export and email, and the grid's Tag.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;

        /// <summary>
        /// Its _summaryData is the options panel's DataContext and holds the yyyyMMdd date strings
        /// read by the View handler; ClearReportData replaces the whole view model.
        /// </summary>
        private PrivoLia.DynamicAutoShowRoomPurchaseViewModel _viewModel;

        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows currently bound to the grid; reassigned on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<PrivoLia.DynamicAutoShowRoomPurchaseData> classList = new List<PrivoLia.DynamicAutoShowRoomPurchaseData>();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private MSGHelper msh;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children; otherwise it
        /// stays null and is passed as null to the print, export, pivot and chart helpers.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        private List<string> keysList = new List<string>();
        private List<string> valuesList = new List<string>();
        /// <summary>
        /// Row conditions from the Conditions element; applied to fetched rows only when the list
        /// is non-empty.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// First StandardColumns element of the saved configuration, handed to the print helpers
        /// alongside the default layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        private TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Columns the user requires; merged with either the configured or the default columns
        /// wherever grid columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, so this initial element is
        /// never what the control ends up using.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        public VehiclePendingMaterialReceiptsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.DynamicAutoShowRoomPurchaseViewModel();
            // Must run before ApplyingConfiguration, which merges this list into every column set
            // it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Fills the formula, grouping, condition and color fields that View, print and export
            // read later, so it has to happen at construction.
            ApplyingConfiguration();
            // Binds the options panel to the summary data object whose date strings View checks.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(PurchaseVouchersReportUC_Loaded);
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so the Tag holds the "Columns" element of
            // colored columns rather than the initial "ColumnsData" one.
            this.Tag = colorsColumnXEle;
        }


        private void PurchaseVouchersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }



        #region Constructor

        /// <summary>
        /// Parameterless constructor sets no menu data, connection helper or view model, so only
        /// the constructor that takes LandevelMenuItemData gives a usable report.
        /// </summary>
        public VehiclePendingMaterialReceiptsReportUC()
        {
        }

        #endregion Constructor

        /// <summary>
        /// Shows a 1-based row number in the row header: the row at index 0 gets "1", index 4 gets
        /// "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// This method is used to Applying report configuration setttings for the report
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved configuration XML for this menu item; null or childless means the default
            // layout is used.
            XElement reportConfigurationList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh container so it holds only the colored columns found in this
            // configuration.
            colorsColumnXEle = new XElement("Columns");

            if (reportConfigurationList != null && reportConfigurationList.HasElements)
            {
                foreach (var item in reportConfigurationList.Elements())
                {
                    // Each child is matched by name; children with other names are ignored.
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, whichever matching
                        // child the loop is on.
                        var standardColumnsListXela = reportConfigurationList.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsListXela;

                        if (standardColumnsListXela != null && standardColumnsListXela.HasElements)
                        {
                            // Adds the user's required columns merged with the configured columns
                            // to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsListXela.Elements().ToList()));


                            foreach (var itemcol in standardColumnsListXela.Elements())
                            {
                                // A column counts as colored only if it has a ColumnColor child
                                // element.
                                if (itemcol.Element("ColumnColor") != null && itemcol.HasElements)
                                {
                                    colorsColumnXEle.Add(itemcol);
                                }
                            }

                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the default layout is used;
                            // the two Elements calls step from the root through StandardColumns to
                            // its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnsList = reportConfigurationList.Element("FormulaColumn");
                        if (formulaColumnsList != null && formulaColumnsList.HasElements)
                        {
                            FormulaEle = formulaColumnsList;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is skipped.
                        foreach (var xElement in item.Elements())
                        {
                            if (xElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xElement);
                            }
                            else if (xElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xElement);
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
                // No configuration at all: the grid gets the user's columns merged with the
                // default layout.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// This method is used to view report by clicking the View button
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles for the colored columns are applied to the grid on every View click,
            // before the data is fetched.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// This method is used to get the values of report
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty before any query is sent; otherwise the user is
            // warned about whichever date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                // Options sent to the stored procedure: menu item id, pending type id and the
                // yyyyMMdd date range, as attributes of a single Options element.
                XElement reportDataXele = new XElement("ReportData", new XElement("Options",
                                                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PendingVehiclePurchaseReceiptsReport)),
                                                   new XAttribute("TypeId", Convert.ToInt32(PendingType.VehiclePurchaseReceiptsReport)),
                                                   new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                                   new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                // A blank data instance is passed to the fetch, and the untyped result is cast
                // back to the row type.
                List<PrivoLia.DynamicAutoShowRoomPurchaseData> keyValueDataList = dch.GetReportDataList(SPName.Usp_Fet_DA_PendingVehiclePurchaseReceiptsReport.ToString(), reportDataXele, TransType.Report.ToString(), new PrivoLia.DynamicAutoShowRoomPurchaseData()).Cast<PrivoLia.DynamicAutoShowRoomPurchaseData>().ToList();

                if (keyValueDataList != null && keyValueDataList.Count > 0)
                {
                    // Conditions filter the rows before grouping, so grouping only sees rows that
                    // passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        keyValueDataList = gbh.GetConditionsDataList(keyValueDataList, conditionsList).Cast<PrivoLia.DynamicAutoShowRoomPurchaseData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with the grouped result, built with a
                        // blank data instance of the same row type.
                        keyValueDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(keyValueDataList, keysList, valuesList, new PrivoLia.DynamicAutoShowRoomPurchaseData()).Cast<PrivoLia.DynamicAutoShowRoomPurchaseData>().ToList();
                    }
                    classList = keyValueDataList;
                    // Clearing ItemsSource first makes the grid drop its old rows before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The list was non-empty when fetched but can be emptied by the conditions or
                    // by grouping, and then the grid is left unbound.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back from the stored procedure, so the view model, panel
                    // binding and grid are reset.
                    ClearReportData();
                }
            }
            else
            {
                // Decides which message to show from the pickers' SelectedDate values: with only
                // From picked, the message asks for To Date; with only To picked, it asks for From
                // Date.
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

        /// <summary>
        /// This method is used to get the columns in report
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Default layout of 29 columns (RNo 0 to 28); several take a TypeId from MstTypeId,
            // columns with IsHidden='1' start hidden, and only RaisedQty and PendingQty have Total
            // and TotalSum set to 1.
            var ColumnsXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "' /><Column RNo='4' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "' /><Column RNo='5' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Party).ToString() + "' /><Column RNo='6' Binding='PurchaseAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PurchaseAccount).ToString() + "' /><Column RNo='7' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' /><Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass).ToString() + "' /><Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + "' /><Column RNo='10' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Voucher).ToString() + "' /><Column RNo='11' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent).ToString() + "' /><Column RNo='20' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter).ToString() + "' /><Column RNo='21' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='VehicleModel' ColumnName='VehicleModel' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  TypeId ='" + Convert.ToInt32(MstTypeId.VehicleModel).ToString() + "'/><Column RNo='23' Binding='HSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='24' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='25' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='26' Binding='RaisedQty' ColumnName='RaisedQty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='27' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='28' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";

            // Parsed anew on each call, so each caller gets its own XElement tree.
            return XElement.Parse(ColumnsXml);
        }

        #region IReport Members

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Always reports 1 as the option value.
            return 1;
        }

        /// <summary>
        /// To View(Not in Use)
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design runs in ShowDesign mode for this menu item.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ShowDesign.ToString());
            // Three blank data instances are passed, so the design view gets no report rows.
            pdh.PrintDesignProcess(new PrivoLia.DynamicAutoShowRoomPurchaseData(), new PrivoLia.DynamicAutoShowRoomPurchaseData(), new PrivoLia.DynamicAutoShowRoomPurchaseData(), PrintMode.ShowDesign.ToString());
        }

        /// <summary>
        /// This method is used to Print the Report with Default Template
        /// </summary>
        public bool PrintReport()
        {
            // Print gets both the default layout and the configured StandardColumns, together with
            // the formula element and the summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method will export the report with the Standard Templates through File Format
        /// </summary>
        public string ExportReport()
        {
            // Export reads _summaryDataSource as well as _summaryData, and uses the menu item name
            // as the report name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method will export the report and send it through Mail
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport, plus the menu item id for the email step.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is to Save Config Settings
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chForTrans = new ConfigHelperForTrans();
            // Saves the grid's current layout for this menu item against the default column
            // layout.
            chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Returns true regardless of what the save did.
            return true;
        }

        public void RefreshReport()
        {
        }
        #endregion

        #region Clear Report
        /// <summary>
        /// This method is used to Clear the Report
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are reset to today's date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
             
            dpToDate.SelectedDate = DateTime.Now; 
            ClearReportData();
      
        }

        /// <summary>
        /// This method is used to Clear the Report Data
        /// </summary>
        private void ClearReportData()
        {
           
            // A new view model resets the summary values; spOptions is rebound because its
            // DataContext still points at the old summary object.
            _viewModel = new PrivoLia.DynamicAutoShowRoomPurchaseViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// This method is used to clear and Add New Row for Report Data Grid
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data are kept.
            dynamicReport.dgReport.ItemsSource = null;
           
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot builds its columns from the user's columns merged with the default layout, not
            // from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {

            // Chart uses the same merged default columns as pivot, plus a blank data instance of
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.DynamicAutoShowRoomPurchaseData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the configured StandardColumns and the default layout, but not
            // the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }       

    }
}
