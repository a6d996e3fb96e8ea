/*
 * Builds a grid report of transaction rows for a chosen date range. The constructor loads the
 * saved column, formula, group-by and condition settings for the menu item, and falls back to a
 * built-in column layout when none are saved. The View button fetches rows through DataConnHelper,
 * filters them by the saved conditions, groups them by the saved keys and values, applies formula
 * columns and binds the result to the grid. The fields filled during configuration are shared by
 * the view, print, export, email, pivot and chart members, so configuration has to run before any
 * of them. Clearing replaces the view model, so the options panel is rebound to the new summary
 * data each time.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    //              FormName        : SMPendingHoldedTransactionReportUC file.
    // Logical 		: Pending and Holded Transactions Report In Supermarket(EAN) System.

    // Hints              : 
    //[4]. Do not Forget to call the GetReportFilterXElementForPos, To Declare all the Selected FilterValues/SelectCriteriaValues.
    //[6]. Do not Forget to call the ClearReportData() Method in the ClearReport Method.    


    public partial class SMPendingHoldedTransactionReportUC : UserControl, IReport
    {
        #region Global Declaration
        /// <summary>
        /// Menu item data passed to the constructor; it is the key for loading saved configuration
        /// and is also stored in the grid's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data, including the from and to dates, that the options panel is bound
        /// to; ClearReportData replaces the whole instance.
        /// </summary>
        private SMSalesReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; each View run replaces it, and ClearReportData empties
        /// it.
        /// </summary>
        private List<SMSalesReportData> classList;
        /// <summary>
        /// The initial "ColumnsData" element is replaced by a new "Columns" element in
        /// ApplyingConfiguration, before the control's Tag is set to it.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; while
        /// null, the formula step on View is skipped.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved configuration; grouping on View needs this to be non-null.
        /// </summary>
        private List<string> keysList;
        /// <summary>
        /// Group-by values from the saved configuration; grouping runs only when this list has at
        /// least one entry.
        /// </summary>
        private List<string> valuesList;
        /// <summary>
        /// Saved filter conditions; they are applied to the fetched rows only when the list is
        /// non-empty.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when no saved configuration reaches that
        /// branch; it is handed to the print helpers beside the built-in layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;

        /// <summary>
        /// This Variable is used to Store the UserDefinedColumns.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="fmData">The Fm data.</param>
        public SMPendingHoldedTransactionReportUC(LandevelMenuItemData fmData)
        {
            // The user's required columns must be loaded before ApplyingConfiguration runs,
            // because every branch that adds grid columns merges them in.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new SMSalesReportViewModel();
            classList = new List<SMSalesReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            msh = new MSGHelper();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // When ReportForm is Initialized Global XElement.
            LoginUserSession.reportXElement = null;
            // Fills colorsColumnXEle, FormulaEle, the group-by lists and the conditions from saved
            // settings and adds the grid columns.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid carries the menu item data in its Tag, so code holding only the grid can
            // reach it.
            dynamicReport.Tag = _fmData;
            // This must come after ApplyingConfiguration, because that method replaces
            // colorsColumnXEle with a new element; an earlier assignment would keep the discarded
            // one.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Runs neither InitializeComponent nor configuration, so every field stays at its default
        /// except colorsColumnXEle, which keeps its initializer value.
        /// </summary>
        public SMPendingHoldedTransactionReportUC()
        {
        }
        #region Applying OldSettings to the Current Report.
        /// <summary>
        /// This Method Is used to Apply the OldSettings to the Current Report.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved report settings for this menu item; their child elements are dispatched by
            // name below, and children with any other name are ignored.
            XElement reportMenuConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // A null result or one without children means nothing was saved, so the grid gets the
            // built-in layout merged with the user's required columns.
            if ((reportMenuConfigData != null) && reportMenuConfigData.HasElements)
            {
                foreach (var xItem in reportMenuConfigData.Elements())
                {
                    if (xItem.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if more than one
                        // were saved, each pass of this branch would use that first one.
                        XElement configColumns = reportMenuConfigData.Element("StandardColumns");
                        configColumnsListXEle = configColumns;
                        if ((configColumns != null) && configColumns.HasElements)
                        {
                            // The saved columns, merged with the user's required columns, decide
                            // which grid columns are created and in what form.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumns.Elements().ToList()));
                            foreach (var items in configColumns.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected;
                                // btnView_Click later passes this set to AssignCellStyle to colour
                                // the grid cells.
                                if (items.Element("ColumnColor") != null && items.HasElements)
                                {
                                    colorsColumnXEle.Add(items);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element that is present but empty falls back to
                            // the built-in layout, as if nothing had been saved.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xItem.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaCols = reportMenuConfigData.Element("FormulaColumn");

                        if ((formulaCols != null) && formulaCols.HasElements)
                        {
                            FormulaEle = formulaCols;
                        }

                    }
                    else if (xItem.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read separately; if one is absent,
                        // that list keeps its empty value from the constructor.
                        foreach (var item in xItem.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (xItem.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list made in the constructor; an empty Conditions
                        // element gives whatever GetConditionsDataList returns for it.
                        conditionsList = gbh.GetConditionsDataList(xItem);
                    }
                }
            }
            else
            {
                // When The Current User does not have configColumnsXElement, Then the Settings will be Loaded from the GetColumnXElementList().
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Column XElement Values
        /// <summary>
        /// Gets the column XElement list.
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of 45 Column elements, RNo 1 to 45, under
            // ReportConfigurationData/StandardColumns, which is why callers take
            // Elements().Elements() to reach the columns. IsHidden='1' hides a column by default.
            // Only Qty, Gross and Ass Val have Total, GroupSum and TotalSum set to 1. Columns tied
            // to master data carry a TypeId taken from the MstTypeId enum as an integer.
            string configText = "<ReportConfigurationData>" +
                                "  <StandardColumns>" +
                                "  <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                "  <Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstBranch) + "'/>" +
                                "  <Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.FusMstBranchZone) + "'/>" +
                                "  <Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstOwnLocation) + "'/>" +
                                "  <Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.FusMstStorageBin) + "'/>" +
                                "<Column RNo='11' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='12' Binding='SalesAccount' ColumnName='Sales A/C' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='13' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstPriceList) + "'/>" +
                                "<Column RNo='14' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstTaxClass) + "'/>" +
                                "<Column RNo='15' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstExecutive) + "'/>" +
                                "<Column RNo='16' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstVoucherType) + "'/>" +
                                "<Column RNo='17' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstAgent) + "'/>" +
                                "<Column RNo='18' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstTransporter) + "'/>" +
                                "<Column RNo='19' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='20' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='21' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='22' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='24' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstProduct) + "'/>" +
                                "<Column RNo='25' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='26' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='27' Binding='Description' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='28' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='29' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FusMstUnit) + "'/>" +
                                "<Column RNo='30' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='31' Binding='ENCode' ColumnName='ENCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='32' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                "  <Column RNo='33' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "  <Column RNo='34' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "  <Column RNo='35' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='36' Binding='SalesPrice' ColumnName='Sales Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='37' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "  <Column RNo='38' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='39' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='40' Binding='AssVal' ColumnName='Ass Val' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "  <Column RNo='41' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='42' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='43' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='44' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='45' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "</StandardColumns>" +
                                "  </ReportConfigurationData>  ";

            // The text is parsed on every call, so each caller receives its own new tree, and a
            // change to one tree does not reach another caller.
            return XElement.Parse(configText);


        }
        #endregion

        #endregion

        /// <summary>
        /// This BtnView_Click() is the Button_Click Event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles come from the colour columns gathered during configuration and are
            // assigned before the data is fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// This Method Is used to Get the Report Values when The View Button is Clicked.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings from the view model must be non-empty; otherwise no data is
            // fetched and only a message is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element carries both menu item ids and the two dates in yyyyMMdd
                // form; the stored procedure receives this element as its parameters.
                XElement rXele = _viewModel.GetReportFilterXElementForPos(Convert.ToInt32(MenuItemId.SMPendingHoldedTransactionReportMenu), Convert.ToInt32(MenuItemId.SMPendingHoldedTransactionReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string rs = string.Empty;

                // Rows come back as a general list and are cast to SMSalesReportData, so the
                // Select call must return rows of that type.
                List<SMSalesReportData> xElements = dch.GetReportDataList(SPName.GetRetailPendingHoldedTransactions.ToString(),rXele,TransType.Select.ToString(), new SMSalesReportData()).Cast<SMSalesReportData>().ToList();

                // A null or empty result clears the grid and the summary data rather than leaving
                // the previous rows on screen.
                if (xElements != null && xElements.Count > 0)
                {                   
                    // The order matters: conditions filter the raw rows first, grouping then works
                    // on the filtered rows, and formulas are computed last on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        xElements = gbh.GetConditionsDataList(xElements, conditionsList).Cast<SMSalesReportData>().ToList();
                    }
                    // keysList is only checked for null, so grouping can run with an empty key
                    // list as long as at least one value is configured.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        xElements = gbh.GroupingTheGivenListByUsingKeysAndValues(xElements, keysList, valuesList, new SMSalesReportData()).Cast<SMSalesReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for each row, and the list it builds is
                        // discarded, so this step has an effect only through what
                        // GetFormulaXeleData does to each row.
                        xElements.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = xElements;
                    // ItemsSource is set to null first so the grid re-reads the rows, even when
                    // the new list is the same instance that was bound before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The fetch returned rows, but conditions or grouping can still reduce them to
                    // zero; in that case the grid source is cleared instead.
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
            else // when from date and TO_Date are null'
            {
                // These checks read the date pickers rather than the view model strings. Example:
                // From is picked and To is empty, which gives "Please Select To Date."; neither
                // picked gives the message asking for both.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
               

        #region IReport Implementation
        public int ReportID { get; set; }

        /// <summary>
        /// Returns the fixed value 1 for every call; nothing in this class changes it.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without doing anything; loading the data happens only through the View
        /// button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer is opened in Regular mode for this menu item.
            NewPrintDesignHelper fs = new NewPrintDesignHelper(_menuItemId, PrintMode.Regular.ToString());

            // Empty SMSalesReportData instances give the designer the row type for each of its
            // three data parameters; no report rows are passed.
            fs.PrintDesignProcess(new SMSalesReportData(), new SMSalesReportData(), new SMSalesReportData(), PrintMode.Regular.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns, which may be null,
            // together with the formulas and the options panel so the printout can include header
            // and summary values.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
          // Exports the grid's current rows with header and summary values, named by the menu
          // item; the result of the helper is returned as it is.
          return  ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export as ExportReport and sends it by email through the helper; the
            // helper's result is returned.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // Saves the grid's current layout as this menu item's configuration, using the
            // built-in column list; the method returns true whatever the helper does.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Both date pickers are reset to the current date and time before the data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Clears the report data.
        /// </summary>
        private void ClearReportData()
        {
            // A new view model drops the previous summary data; the options panel must be rebound
            // to it, or it would keep showing the old object.
            _viewModel = new SMSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            // The list is cleared only after the grid is unbound, so the grid no longer holds the
            // rows while they are removed.
            classList.Clear();
        }
        /// <summary>
        /// Clears the and list new row for report data grid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data keep their values, unlike
            // ClearReportData.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Pivot Chart Works
        /// <summary>
        /// Buttons the pivot_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in layout merged with the user's required columns,
            // not from the saved StandardColumns, and it reads the rows from the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Chart Works
        /// <summary>
        /// Buttons the chart_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Works like the pivot call, and also passes an empty SMSalesReportData so the chart
            // process knows the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new SMSalesReportData());

        }


        #endregion
    }
}
