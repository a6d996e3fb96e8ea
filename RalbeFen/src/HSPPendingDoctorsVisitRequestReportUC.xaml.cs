/*
 * A WPF report screen lists pending doctor visit requests for a chosen date range. The constructor
 * loads saved layout settings into the embedded grid: columns, coloured columns, formula columns,
 * group-by keys and values, and row conditions. If nothing is saved, it falls back to a built-in
 * column list. On View, the date filter goes to a stored procedure, and the returned XML becomes
 * row objects. Those rows are filtered by the conditions, then summarised by the group-by
 * settings, then passed through the formula columns, and finally bound to the grid. The IReport
 * members hand the grid and the summary data to shared helpers for printing, export, email, pivot,
 * chart and layout saving.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPPendingDoctorsVisitRequestReportUC.xaml
    /// </summary>
    public partial class HSPPendingDoctorsVisitRequestReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu entry this screen was opened for; it is passed to every configuration, print and
        /// layout helper and stored in the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        Int32 _menuItemId;
        HSPAppointmentsBookingReportViewModel _viewModel;
        List<HSPAppointmentsBookingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Saved formula-column settings; they stay null unless the configuration holds a non-empty
        /// FormulaColumn element, and every formula step checks for or passes on that null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by settings from the configuration; summarising runs only when valuesList has at
        /// least one entry.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; it is handed
        /// unchanged to both print paths.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Collects the configured columns that carry a ColumnColor child, so the cell-style helper
        /// can colour them on each View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        

        /// <summary>
        /// Builds the screen from a menu entry; the helpers and empty lists must exist before
        /// ApplyingConfiguration runs, because it reads and overwrites them.
        /// </summary>
        public HSPPendingDoctorsVisitRequestReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new HSPAppointmentsBookingReportViewModel();
            classList = new List<HSPAppointmentsBookingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<String>();
            valuesList = new List<String>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
           
            // Fetched before ApplyingConfiguration, because every column-building call there
            // merges this per-user list with the configured or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration, which replaces colorsColumnXEle with a new Columns
            // element, so the Tag points at the filled element and not the one from the field
            // initializer.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Only the field initializer for colorsColumnXEle runs here; InitializeComponent is not
        /// called and every other field keeps its default.
        /// </summary>
        public HSPPendingDoctorsVisitRequestReportUC()
        {
        }
        /// <summary>
        /// Built-in column layout, parsed fresh on each call. Callers take Elements().Elements() to
        /// go from ReportConfigurationData through StandardColumns down to the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            return XElement.Parse(@" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='Doctor' ColumnName='Doctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='RefDoctor' ColumnName='RefDoctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='VisitDate' ColumnName='Visit Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='VisitTime' ColumnName='Visit Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='FollowUp' ColumnName='Follow Up' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Instructions' ColumnName='Instructions' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ");
        }
        /// <summary>
        /// Walks the saved configuration's top-level elements once and routes each known element
        /// name to its handler. Names it does not match are ignored, and an empty or missing
        /// configuration falls back to the built-in columns.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configurationXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationXele != null && configurationXele.HasElements)
            {
                foreach (XElement xele in configurationXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Columns are added to the grid only when a StandardColumns element is
                        // met. A configuration holding only group-by or condition data therefore
                        // adds no columns.
                        XElement xlist = configurationXele.Element("StandardColumns");
                        configColumnsListXEle = xlist;
                        if (xlist != null && xlist.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xlist.Elements().ToList()));
                            foreach (XElement xe in xlist.Elements())
                            {
                                // A column counts as coloured only when it has a ColumnColor
                                // child. For example, a Column with just attributes is skipped,
                                // while one containing ColumnColor is copied into
                                // colorsColumnXEle.
                                if (xe.Element("ColumnColor") != null && xe.HasElements)
                                {
                                    colorsColumnXEle.Add(xe);
                                }
                            }
                        }
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaList = configurationXele.Element("FormulaColumn");
                        if (formulaList != null && formulaList.HasElements)
                        {
                            FormulaEle = formulaList;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Inside GroupByData only GroupByKeys and GroupByValues are read; a later
                        // element of the same name overwrites the earlier list.
                        foreach (XElement xe in xele.Elements())
                        {
                            if (xe.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xe);
                            }
                            else if (xe.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xe);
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
        }
        /// <summary>
        /// Cell colouring is applied before the data load, so the styles are in place when the new
        /// rows are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
       
       
        /// <summary>
        /// Loads the report only when both summary date strings are non-empty; otherwise it reports
        /// which date picker is still unset.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from the pickers' date strings and three menu item ids,
                // and the view model decides how they are used.
                XElement xe = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr,
                    Convert.ToInt32(LandevelEnums.MenuItemId.HSPPendingDoctorsVisitRequestReport), Convert.ToInt32(LandevelEnums.MenuItemId.HSPAppointmentBookingReport), Convert.ToInt32(LandevelEnums.MenuItemId.HSPAppointmentBookingCancelReport));
                string xmlData = dch.GetResultFromDataBase(LandevelEnums.SPName.HsBilI_GetBillIfo.ToString(), xe, LandevelEnums.TransType.MenuItemId.ToString());
                // An empty database result clears the grid and resets the summary instead of
                // parsing.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    XElement xResult = XElement.Parse(xmlData);
                    List<HSPAppointmentsBookingReportData> tList = _viewModel.GetReportDataList(xResult, FormulaEle);
                    // Conditions filter the raw rows first, so any grouping below summarises only
                    // the rows that passed.
                    if (conditionsList.Count > 0)
                    {
                        tList = gbh.GetConditionsDataList(tList, conditionsList).Cast<HSPAppointmentsBookingReportData>().ToList();
                    }
                    // When the summary yields Data elements, they replace the detail rows with one
                    // row per group. When it yields none, the filtered detail rows are kept.
                    if ((keysList != null) && (valuesList != null) && (valuesList.Count > 0))
                    {
                        xResult = gbh.GetSummaryDataList(tList, keysList, valuesList);

                        List<XElement> xList = xResult.Elements("Data").ToList();
                        if (xList != null && xList.Count > 0)
                        {
                            tList = new List<HSPAppointmentsBookingReportData>();
                            foreach (XElement xe1 in xList)
                            {
                                HSPAppointmentsBookingReportData oo1 = _viewModel.GetReportData(xe1);
                                tList.Add(oo1);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // The projection returns each row unchanged and the list is thrown away;
                        // ToList exists only to force the lazy Select to run GetFormulaXeleData on
                        // every row.
                        tList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = tList;
                    // Clearing ItemsSource first makes the grid rebind even if the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                        ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // The message is picked by which picker is null: both null asks for both dates,
                // only To null asks for To Date, and every other case asks for From Date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(LandevelEnums.MessageType.ExceptionMessage, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(LandevelEnums.MessageType.ExceptionMessage, "Please Select To Date.");
                else
                    msh.MessageBox(LandevelEnums.MessageType.ExceptionMessage, "Please Select From Date.");
            }
        }

        /// <summary>
        /// Despite its name this only unbinds the grid; it runs when the loaded list has zero rows.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Pivot and chart always work from the built-in column list merged with the user's
        /// columns, not from the saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new HSPAppointmentsBookingReportData());
        }

        public Int32 ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Marks this screen as a listing report for the report host.
        /// </summary>
        public int ReportOptions()
        {
            return Convert.ToInt32(LandevelEnums.ReportOptions.ListingReport);
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer in listing mode for this menu item, passing three new empty
            // report data objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.listing.ToString());
            pdh.PrintDesignProcess(new HSPAppointmentsBookingReportData(), new HSPAppointmentsBookingReportData(), new HSPAppointmentsBookingReportData(), ValdaVio.PrintMode.listing.ToString());
        }
        /// <summary>
        /// Both print paths receive the saved column element, which is null when the configuration
        /// had no StandardColumns.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in columns and returns true without
        /// checking the outcome.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        /// <summary>
        /// Both pickers go back to today, then the loaded data and summary are dropped.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        void ClearReportData()
        {
            // A fresh view model resets the summary values. spOptions must be rebound to it, or
            // the options panel would stay bound to the old summary object.
            _viewModel = new HSPAppointmentsBookingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid was unbound just above, so emptying the list does not touch what is shown.
            classList.Clear();
        }

       
    }
}
