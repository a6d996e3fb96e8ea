/*
 * A WPF user control that runs a pending production deliveries listing report and serves the
 * IReport actions: view, print, export, email, pivot, chart and saving the layout. The constructor
 * reads a saved configuration once and keeps its parts in fields: grid columns, an optional
 * formula element, group-by keys and values, and conditions. On View the date range is checked,
 * rows are fetched, the formula, conditions and grouping steps run in that order, and the result
 * is bound to the grid. That result is also kept in classList, and print and export act only when
 * it holds rows. GetColumnXElementList supplies the built-in column set used whenever no saved
 * columns exist.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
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
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PendingProductionDeliveriesNewReportUC.xaml
    /// </summary>
    public partial class PendingProductionDeliveriesNewReportUC : UserControl, IReport
    {
        #region Varibales
        /// <summary>
        /// Menu item data passed in by the caller; it supplies the menu item id and name and is
        /// handed to most helper calls.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Replaced by ClearReportData, so anything bound to its summary data has to be rebound
        /// after a clear.
        /// </summary>
        private ProductionJobworkReportViewModel _viewModel;
        private Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows from the last View; print and export check its count, so an empty list blocks them
        /// even while the grid shows a blank row.
        /// </summary>
        private List<ProductionJobworkReportData> classList = new List<ProductionJobworkReportData>();
        private ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; when
        /// null, the formula step on View is skipped.
        /// </summary>
        private XElement FormulaEle;
        private List<string> keysList = new List<string>();
        /// <summary>
        /// Grouping on View runs only when this list is non-empty; an empty keysList alone does not
        /// prevent it.
        /// </summary>
        private List<string> valuesList = new List<string>();
        private List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration had none; printing
        /// receives it alongside the built-in columns.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        private TrailVersionHelper tvh;
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private MSGHelper msh = new MSGHelper();
        #endregion Varibales

        #region Constructors
        /// <summary>
        /// The order matters: InitializeComponent must run before dynamicReport or spOptions are
        /// touched, and userRequiredColumnsList must be filled before ApplyingConfiguration, which
        /// reads it.
        /// </summary>
        public PendingProductionDeliveriesNewReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionJobworkReportViewModel();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

           
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.Pending_Production_Delivery_Material_Issue;
            // Until View is clicked the grid shows the view model's summary source; a successful
            // View replaces it with classList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// This constructor skips InitializeComponent and leaves _fmData, _viewModel and dch null,
        /// so the report methods can only work on an instance built with the other constructor.
        /// </summary>
        public PendingProductionDeliveriesNewReportUC()
        {

        }
        #endregion Constructors

        #region Configuration Part
        /// <summary>
        /// Each child of the configuration is matched by name against StandardColumns,
        /// FormulaColumn, GroupByData and Conditions, and any other name is ignored. Grid columns
        /// are added only in the StandardColumns branch or when the configuration is missing or
        /// empty, so a configuration without StandardColumns adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            //For Getting Saved Configutation
            XElement gettedConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (gettedConfigEle != null && gettedConfigEle.HasElements)
            {
                foreach (XElement item in gettedConfigEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the name appears
                        // twice, both passes use the first.
                        XElement standardColumns = gettedConfigEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;

                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // A present but empty StandardColumns falls to the else branch, which
                            // uses the 15 built-in columns instead.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                        }
                        else
                        {
                            // The double Elements step goes from the root through StandardColumns
                            // down to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formula = gettedConfigEle.Element("FormulaColumn");
                        if (formula != null && formula.HasElements)
                        {
                            FormulaEle = formula;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a later duplicate
                        // overwrites the earlier list.
                        foreach (XElement groupByEle in item.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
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
                // Reached when there is no configuration or it has no child elements, so the grid
                // still gets the built-in columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())); return;
            }
        }
        #endregion Configuration Part

        #region Button Event
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        #endregion Button Event

        #region Report Process
        private void GetReportValuesWhenViewClick()
        {
            // Validity is judged by the view model's date strings, while the filter below is built
            // from the date pickers' SeleDateAsStr values.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The pending type and menu item enums are passed as their integer values; this
                // menu item value differs from the TransactionId the constructor set on the grid.
                XElement reportFilterXele = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.Pending_MR_To_SDel), Convert.ToInt32(MenuItemId.Pending_Production_Deliveries));
                // A new empty ProductionJobworkReportData instance is passed in, and the returned
                // items are cast back to that type, so any item of another type would throw here.
                List<ProductionJobworkReportData> ReportList = dch.GetReportDataList(SPName.fn_Village_ProductionJobworkSummaryPendingDetails.ToString(), reportFilterXele, TransType.TranIds.ToString(), new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();
                if (ReportList != null && ReportList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is lazy, and ToList is what makes the lambda run for every row.
                        // The projected list is discarded, so only changes made to the row objects
                        // themselves persist.
                        ReportList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // The conditions step runs after the formula step and before grouping, so it
                    // receives rows already passed to GetFormulaXeleData.
                    if (conditionsList.Count > 0)
                    {
                        ReportList = gbh.GetConditionsDataList(ReportList, conditionsList).Cast<ProductionJobworkReportData>().ToList();
                    }

                    // keysList is checked for null although it starts non-null, because
                    // gbh.GetKeysList may have replaced it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        ReportList = gbh.GroupingTheGivenListByUsingKeysAndValues(ReportList, keysList, valuesList, new ProductionJobworkReportData()).Cast<ProductionJobworkReportData>().ToList();
                    }
                    classList = ReportList;
                    // Setting ItemsSource to null first makes the grid drop its old binding before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can reduce a non-empty fetch to zero rows. The grid
                    // then shows one blank row, while classList stays empty, so print and export
                    // still refuse.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null fetch resets the whole view model, so old summary values
                    // and rows disappear.
                    ClearReportData();
                }
            }
            else
            {
                // Message choice: no pickers set gives the both-dates message; a From date set
                // gives the To-date message, even when the To date is also set; otherwise the
                // From-date message.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }
        #endregion Report Process
        #region IReport Impelemented Code
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Callers always receive 1 from this method.
            int i = 1;//Default Take As Listing Report
            return i;
        }

        /// <summary>
        /// Returns true without fetching; rows are loaded only by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            // Three new empty instances of the row type are passed, so the print design step works
            // without any report data.
            pdh.PrintDesignProcess(new ProductionJobworkReportData(), new ProductionJobworkReportData(), new ProductionJobworkReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Returns false when nothing was printed, including when classList is empty, in which case
        /// a message is shown instead. The column list combines the saved StandardColumns (null if
        /// none) with the built-in set.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isprinted = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {

                List<ReportColumnsData> columnList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isprinted = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return isprinted;
        }

        public string ExportReport()
        {

            if (classList != null && classList.Count > 0)
            {
                // The built-in column definition and FormulaEle are passed, not
                // configColumnsListXEle.
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                // The empty string tells the caller that nothing was exported.
                return string.Empty;
            }
        }


        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chn = new ConfigHelperForTrans();
            // Always reports success to the caller, whatever the helper does.
            chn.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport,GetColumnXElementList());
            return true;
        }


        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            
            // Both pickers are set to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            _viewModel = new ProductionJobworkReportViewModel();
            // The new view model would otherwise go unseen, because spOptions and the grid would
            // stay bound to the old instance.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // classList is cleared in place, not replaced, so print and export see zero rows
            // afterwards.
            classList.Clear();
        }


        /// <summary>
        /// Fifteen columns, RNo 0 to 14, are built. TypeId values come from the integer values of
        /// MstTypeId members. VoucherType, RefBillNo and RefBillDate have IsHidden set to 1. The
        /// two Qty columns are the only ones with Total, GroupSum and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string strXele = @"<ReportConfigurationData>
                        <StandardColumns>
                            <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>
                            <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                            <Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + @"' />
                            <Column RNo='3' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                            <Column RNo='4' Binding='Product' ColumnName='Finished Product' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + @"' />
                            <Column RNo='5' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                            <Column RNo='6' Binding='RaisedQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>
                            <Column RNo='7' Binding='PendingQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>
                            <Column RNo='8' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + @"' />
                            <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + @"' />
                            <Column RNo='10' Binding='Executive' ColumnName='Execcutive' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + @"' />
                            <Column RNo='11' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + @"' />
                            <Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />
                            <Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                            <Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                        </StandardColumns>
                        </ReportConfigurationData>  ";
            // Each call parses a fresh tree, so a caller that changes the returned element does
            // not affect later calls.
            return XElement.Parse(strXele);
        }

        /// <summary>
        /// Binds a one-row list of a new empty instance without touching classList, so the grid is
        /// not left empty.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionJobworkReportData> _classlist = new List<ProductionJobworkReportData>();
            _classlist.Add(new ProductionJobworkReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _classlist;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both combine the user-required columns with the built-in set, not
            // with the saved StandardColumns.
            XElement columnList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            ch.PivotProcess(_fmData, columnList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            XElement columnList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            // Unlike the pivot call, this one also passes a new ProductionInventoryReportData
            // instance.
            ch.ChartProcess(_fmData, columnList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionInventoryReportData());
        }

        public bool AdvPrintReport()
        {
            // This path does not check classList first; it passes both the built-in columns and
            // the saved StandardColumns to the helper.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion IReport Impelemented Code

    }
}
