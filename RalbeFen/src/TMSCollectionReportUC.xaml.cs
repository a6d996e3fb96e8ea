/*
 * Shows a collection report in a configurable grid. The constructor reads the saved report
 * configuration to set up grid columns, cell colours, formulas, group-by keys and values, and row
 * conditions. When nothing is saved, it falls back to a built-in default column layout. On View,
 * the selected date range becomes a filter element, the stored procedure returns rows, and those
 * rows pass through conditions, grouping and formulas before they are bound to the grid and
 * summarised by the view model. The IReport members hand the grid, column layout, formula element
 * and summary data to ConfigurationHelper for printing, export, email, pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PrintMode = ValdaVio.PrintMode;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TMSCollectionReportUC.xaml
    /// </summary>
    public partial class TMSCollectionReportUC : UserControl, IReport
    {
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions; ClearReportData replaces it with a fresh
        /// instance.
        /// </summary>
        private DynamicTMSReportViewModel _viewModel;
        /// <summary>
        /// The rows currently bound to the grid, replaced on each successful View.
        /// </summary>
        private List<DynamicTMSReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn section with children;
        /// when null, the formula step in GetReportValuesWhenViewClick is skipped.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration by a new "Columns" element,
        /// which then collects only the configured columns that carry a colour.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private MSGHelper msh;
        /// <summary>
        /// Group-by keys and values start empty and are replaced only when the configuration has a
        /// GroupByData section.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row conditions from the configuration; an empty list means no condition filtering on
        /// View.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, which may have no children; it stays null when the
        /// configuration has no such section and is passed to the print mechanisms.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// User-chosen columns that are merged with either the saved or the default columns
        /// wherever the grid layout is built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        public int ReportID { get; set; }
        public TMSCollectionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            dch = new DataConnHelper();
            msh = new MSGHelper();
            _menuItemId = this._fmData.MenuItemId;
            _viewModel = new DynamicTMSReportViewModel();
            classList = new List<DynamicTMSReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Loaded before ApplyingConfiguration, because every column-building branch there
            // merges this list into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run after ch, gbh and dch exist, since it uses them to fill the fields read by
            // View, print and export.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += TMSCollectionReportUC_Loaded;
            dynamicReport.Tag = this._fmData;
            // Assigned after ApplyingConfiguration, so the Tag refers to the rebuilt "Columns"
            // element rather than the one created at field initialisation.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Skips InitializeComponent and leaves every helper and list field null.
        /// </summary>
        public TMSCollectionReportUC() { }
        // <summary>
        // Get Row Number Of The Rows In The Grid.
        // </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            //Row Header Number.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void TMSCollectionReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Walks the top-level children of the saved configuration and handles four section names:
        /// StandardColumns, FormulaColumn, GroupByData and Conditions. Any other names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement ConfigReportElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            // A missing or childless configuration falls straight through to the default column
            // layout.
            if (ConfigReportElement != null && ConfigReportElement.HasElements)
            {
                foreach (XElement item in ConfigReportElement.Elements())
                {
                    if (item.Name.ToString().Equals(ReportConfigGridName.StandardColumns.ToString()))
                    {
                        XElement configElements = ConfigReportElement.Element(ReportConfigGridName.StandardColumns.ToString());
                        configColumnsListXEle = configElements;
                        if (configElements != null && configElements.HasElements)
                        {
                            // A saved layout with children drives the grid columns, merged with
                            // the user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configElements.Elements().ToList()));

                            foreach (var columns in configElements.Elements())
                            {
                                // Only columns that have a ColumnColor child go into
                                // colorsColumnXEle, which btnView_Click later hands to
                                // AssignCellStyle.
                                if (columns.Element(ReportConfigGridTags.ColumnColor.ToString()) != null && columns.HasElements)
                                {
                                    colorsColumnXEle.Add(columns);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section that exists but is empty still produces
                            // the default columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals(ReportConfigGridName.FormulaColumn.ToString()))
                    {
                        XElement formulaElements = ConfigReportElement.Element(ReportConfigGridName.FormulaColumn.ToString());
                        if (formulaElements != null && formulaElements.HasElements)
                        {
                            FormulaEle = formulaElements;
                        }
                    }
                    else if (item.Name.ToString().Equals(ReportConfigGridName.GroupByData.ToString()))
                    {
                        // A group-by section may hold keys, values or both; any missing part keeps
                        // its empty list from the constructor.
                        foreach (XElement gbValue in item.Elements())
                        {
                            if (gbValue.Name.ToString().Equals(ReportConfigGridName.GroupByKeys.ToString()))
                            {
                                keysList = gbh.GetKeysList(gbValue);
                            }
                            else if (gbValue.Name.ToString().Equals(ReportConfigGridName.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(gbValue);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals(ReportConfigGridName.Conditions.ToString()))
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
        /// Method To AddColumns In Data Grid.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlText = @" 
                <ReportConfigurationData>
                    <StandardColumns>
                        "
                        + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0' "
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='0'/>"
                        + "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' "
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='2'/>"
                        + "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' "
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='2'/>"
                        + "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' "
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='2'/>"
                        + "<Column RNo='4' Binding='UserName' ColumnName='User' Caption=''"
                        + " DataType='Text' Width='100' IsHidden='1'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='2'/>"
                        + "<Column RNo='5' Binding='Time' ColumnName='Time' Caption=''"
                        + " DataType='Text' Width='100' IsHidden='1'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                       + " PivotType='2'/>"
                       + "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='0'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'/>"
                        + "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='1'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                        + " PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone) + "'/>"
                        + "<Column RNo='8' Binding='Account' ColumnName='Account' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='0'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='1'/>"
                         + "<Column RNo='9' Binding='ContraAccount' ColumnName='Contra Account' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='0'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='1'/>"
                        + "<Column RNo='10' Binding='Customer' ColumnName='Customer' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='0'"
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='1'/>"
                         + "<Column RNo='11' Binding='Item' ColumnName='Item' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='0'" // Item 
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ReportConv) + "'/>"
                        + "<Column RNo='12' Binding='MobileNo' ColumnName='MobileNo' Caption=''"
                        + " DataType='Text' Width='150' IsHidden='1'" // MobileNo
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='2' />"
                         + "<Column RNo='13' Binding='Email' ColumnName='Email' Caption=''"
                        + " DataType='Text' Width='200' IsHidden='1'" // Email
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='2' />"
                        + "<Column RNo='14' Binding='Bookingno' ColumnName='Booking No' Caption=''"
                        + " DataType='Text' Width='100' IsHidden='1'" // Booking No
                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                        + " PivotType='2'/>"
                         + "<Column RNo='15' Binding='Bookingvalue' ColumnName='Booking Value' Caption=''"
                        + " DataType='Amount' Width='150' IsHidden='0'" //Booking Value
                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'"
                        + " PivotType='3'/>"
                        + "<Column RNo='16' Binding='Alreadypaidamount' ColumnName='Already PaidAmount' Caption=''"
                        + " DataType='Amount' Width='150' IsHidden='0'" //Already Paid Amount
                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'"
                        + " PivotType='3'/>"
                        + "<Column RNo='17' Binding='Currenpaidamount' ColumnName='Current PaidAmount' Caption=''"
                        + " DataType='Amount' Width='150' IsHidden='0'" //Current Paid Amount
                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'"
                        + " PivotType='3'/>"
                         + "<Column RNo='18' Binding='Balancedue' ColumnName='BalanceDue' Caption=''"
                        + " DataType='Amount' Width='150' IsHidden='0'" // BalanceDue
                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'"
                        + " PivotType='3'/>"
                        + "<Column RNo='19' Binding='Refund' ColumnName='Refund' Caption=''"
                        + " DataType='Amount' Width='150' IsHidden='0'" // Refund
                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'"
                        + " PivotType='3'/>"
                       
                    + @"</StandardColumns>
                </ReportConfigurationData> ";

            //Defining Grid Columns
            return XElement.Parse(xmlText);
        }

        /// <summary>
        /// Cell colours are applied to the grid before the data is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }//End of ViewButtonClick Method

        /// <summary>
        /// Runs only when both formatted dates are non-empty. After the fetch, conditions filter
        /// the rows first, grouping then merges them using the keys and values, and formulas are
        /// evaluated last, so they work on the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && (!string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                // The from and to dates, as yyyyMMdd strings, become the filter element passed to
                // the stored procedure.
                XElement reportXele = _viewModel.GetReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The result is cast to DynamicTMSReportData, so any other row type from the
                // helper would throw here.
                List<DynamicTMSReportData> lstReportData = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.LandevelTMSCollectionSP.ToString(), reportXele, TalleTor.LandevelEnums.TransType.ReportView.ToString(), new DynamicTMSReportData()).Cast<DynamicTMSReportData>().ToList();
                if (lstReportData != null && lstReportData.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        lstReportData = gbh.GetConditionsDataList(lstReportData, conditionsList).Cast<DynamicTMSReportData>().ToList();
                    }

                    // Grouping needs at least one value; an empty keys list does not block it, as
                    // long as it is not null.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        lstReportData = gbh.GroupingTheGivenListByUsingKeysAndValues(lstReportData, keysList, valuesList, new DynamicTMSReportData()).Cast<DynamicTMSReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the Select to run, so GetFormulaXeleData is called on each
                        // row object in place; the list itself is not replaced.
                        lstReportData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = lstReportData;
                    // Clearing ItemsSource first detaches the grid from the previous list before
                    // the new one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The summary is built from the default column layout and the formula element,
                    // not from the saved StandardColumns.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result resets the view model, the summary panel and the
                    // grid.
                    ClearReportData();
                }
            }
            else
            {
                // The messages depend on the date pickers, not on the formatted strings. Both
                // pickers empty asks for both dates, a set From date asks for the To date, and
                // otherwise the From date is requested.
                if (!dpFromDate.SelectedDate.HasValue && (!dpToDate.SelectedDate.HasValue))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Fixed answers to the IReport contract; this control always reports option 1 and that
        /// viewing is available.
        /// </summary>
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
            // Opened in Print mode for this menu item, with three newly constructed
            // DynamicTMSReportData instances given as the data objects.
            NewPrintDesignHelper dah = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            dah.PrintDesignProcess(new DynamicTMSReportData(), new DynamicTMSReportData(), new DynamicTMSReportData(), PrintMode.Print.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved StandardColumns element, so the print
            // helper has both.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            //For Advance Print Mechanism.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // The export uses the view model's summary data source together with the grid and the
            // default column layout, and takes its name from the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout for this menu item, measured against the default
            // columns; it always returns true.
            ConfigHelperForTrans Ch = new ConfigHelperForTrans();
            Ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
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

        private void ClearReportData()
        {
            // A new view model is created and rebound to spOptions, so old summary values no
            // longer show.
            _viewModel = new DynamicTMSReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached before the list is cleared, so the grid is not bound to it
            // while it empties.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both build their columns from the default layout plus the
            // user-required columns, regardless of any saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicTMSReportData());
        }
    }
}
