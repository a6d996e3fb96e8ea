/*
 * Shows a report of doctors' visit records for a chosen date range in a grid and passes that grid
 * to shared helpers for print, export, email, SMS, pivot and chart. The constructor reads the
 * user's saved layout once and caches the parts later steps use: grid columns, cell colours, a
 * formula element, group-by keys and values, and filter conditions. When View is clicked, the date
 * range goes as an XML filter to a stored procedure. The XML result becomes row objects, which are
 * filtered by the saved conditions, optionally replaced by group-by summary rows, run through the
 * formula, and then bound to the grid. All later actions read the cached fields, so they rely on
 * the constructor that takes menu item data having run first.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Xml.XPath;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPDoctorsVisitReport.xaml
    /// </summary>
    public partial class HSPDoctorsVisitReport : UserControl, IReportWithSMS
    {
        #region Private Members
        /// <summary>
        /// Menu item data for this report; it supplies MenuItemId and MenuItemName and is the key
        /// the configuration helpers use to load this report's saved settings.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds _summaryData, from which the date range is read, and _summaryDataSource for export
        /// and email; ClearReportData replaces this object, so anything bound to the old one must
        /// be rebound.
        /// </summary>
        private HSPOutPatientsReportViewModel _viewModel;
        #region BackEnd Process Members
        /// <summary>
        /// Rows last bound to the grid; ClearReportData empties it and bulk email sends it.
        /// </summary>
        List<HSPOutPatientsReportData> classList;
        private ConfigurationHelper ch;
        
        /// <summary>
        /// FormulaColumn element from the saved settings, kept only when it has child elements;
        /// otherwise it stays null and the per-row formula step in GetReportValuesWhenViewClick is
        /// skipped.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved settings; summary rows are built only when valuesList is
        /// non-null and non-empty, so an empty keys list alone does not prevent summarising.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Saved filter conditions; an empty list means rows are bound without condition filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved settings; it stays null when the settings have
        /// none, and that null makes ApplyingConfiguration fall back to the built-in columns.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Replaced by a new "Columns" element inside ApplyingConfiguration, which runs before the
        /// constructor stores this field in Tag, so Tag holds the rebuilt element and not this
        /// initial one.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Loaded in the constructor before ApplyingConfiguration, because every column-building
        /// call there combines it with the saved or built-in column list.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private MSGHelper msh = new MSGHelper();


        #endregion
        #endregion
        #region Interface Methods

        public int ReportID { get; set; }

        #endregion
        /// <summary>
        /// The order matters: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, and Tag is set after it so it gets the colour element that
        /// call rebuilds.
        /// </summary>
        public HSPDoctorsVisitReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new HSPOutPatientsReportViewModel();
            classList = new List<HSPOutPatientsReportData>();
            // Binds the options panel to the summary object whose FromDateAsyyyyMMdd and
            // ToDateAsyyyyMMdd values the View action checks.
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Puts the menu item data on the report control's Tag so the control carries the
            // report's identity.
            this.dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Runs no initialisation at all, so every field set by the other constructor stays at its
        /// default here.
        /// </summary>
        public HSPDoctorsVisitReport()
        {

        }
       /// <summary>
        ///  Getting COlUMNS DATA LIST Values
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in column layout, nested as ReportConfigurationData, then StandardColumns,
            // then Column. Amount and Qty columns have Total, GroupSum and TotalSum set to 1 and
            // PivotType 3, Date has PivotType 0, and the other text columns have PivotType 2. VS,
            // VN, User and Time are hidden by default.
            string columnsXml = @" " +
                   @" <ReportConfigurationData> <StandardColumns>" +
                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                   "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                   "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"+
                   "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                   "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='8' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"+
                   "<Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='9' Binding='Doctor' ColumnName='Doctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='10' Binding='RefDoctor' ColumnName='Ref Doctor' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='11' Binding='SalesAccount' ColumnName='Sales Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='12' Binding='PatientAccount' ColumnName='Patient Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='13' Binding='CashAccount' ColumnName='Cash Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='14' Binding='CardAccount' ColumnName='Card Account' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='15' Binding='VisitDate' ColumnName='Visit Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='16' Binding='VisitTime' ColumnName='Visit Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='17' Binding='NextVisitDate' ColumnName='Next Visit Date' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='18' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='19' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='21' Binding='Medicines' ColumnName='Medicines' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='22' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                   "<Column RNo='23' Binding='Route' ColumnName='Route' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='24' Binding='Frequency' ColumnName='Frequency/Time Of Medications' Caption='' DataType='Text' Width='230' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='25' Binding='Food' ColumnName='Before/After Food' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='26' Binding='Duration' ColumnName='Duration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='27' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                   "<Column RNo='28' Binding='ConsultantFee' ColumnName='ConsultantFee' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                   "<Column RNo='29' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                   "<Column RNo='30' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                   "<Column RNo='31' Binding='Refund' ColumnName='Refund' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                   "</StandardColumns>"+
                 " </ReportConfigurationData>" +
                   " ";
            // Parsing gives a new tree on every call, so callers can change their copy freely;
            // they use Elements().Elements() to step from the root through StandardColumns down to
            // the Column nodes.
            return XElement.Parse(columnsXml);
         
        }
        /// <summary>
        /// Applying Grid with Selected User Configuration Data
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved layout for this menu item; when it is null or has no children, the else branch
            // below builds the grid from the built-in columns alone.
            XElement userSettings = ch.GetConfigurationData(_fmData,_fmData.MenuItemId);
            // Resets the colour collection so it only holds columns from this load of the
            // settings.
            colorsColumnXEle = new XElement("Columns");
            if (userSettings != null && userSettings.HasElements)
            {
                foreach (XElement innerElement in userSettings.Elements())
                {
                    // Dispatches on the child element's name; children with any other name are
                    // ignored.
                    if (innerElement.Name.ToString().Equals("StandardColumns"))
                    {
                        // Kept even when empty, so the null check after the loop does not add
                        // columns a second time; the empty case is handled by the else branch
                        // below instead.
                        XElement standardColumns = userSettings.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (XElement standardColumn in standardColumns.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected; adding
                                // an element that already has a parent makes LINQ to XML store a
                                // copy, so the saved settings tree is left unchanged.
                                if (standardColumn.Element("ColumnColor") != null && standardColumn.HasElements)
                                {
                                    colorsColumnXEle.Add(standardColumn);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (innerElement.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn element is not stored, so FormulaEle keeps its
                        // previous value, which is null here.
                        XElement formula = userSettings.Element("FormulaColumn");
                        if (formula != null && formula.HasElements)
                        {
                            FormulaEle = formula;
                        }
                    }
                    else if (innerElement.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read separately; if one is missing,
                        // its list keeps the empty list set in the constructor.
                        foreach (XElement groupBy in innerElement.Elements())
                        {
                            if (groupBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupBy);
                                
                            }
                            else if (groupBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupBy);
                            }
                        }
                    }
                    else if (innerElement.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(innerElement);
                    }
                }
                // Covers saved settings that hold only formula, group-by or condition data, so the
                // grid still gets columns.
                if (configColumnsListXEle == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Handles Click Event of btnView Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
                // Cell colours are applied to the grid before the new data is loaded.
                ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
                GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Get ReportValues when View Click
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty; otherwise no query runs and the branch at the
            // bottom picks an error message.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                 XElement reportFilter = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.HSPDoctorsVistReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Runs the stored procedure with the filter and the Report transaction type and
                // returns its result as an XML string; an empty string clears the report through
                // ClearReportData.
                string resultXml = dch.GetResultFromDataBase(SPName.SPHSPDoctorsVisitReport.ToString(), reportFilter, TransType.Report.ToString());
                if (!String.IsNullOrEmpty(resultXml))
                {
                    XElement resultXele = XElement.Parse(resultXml);
                    // The formula element is handed to the view model together with the parsed
                    // result.
                    List<HSPOutPatientsReportData> dataList = _viewModel.GetReportDataList(resultXele, FormulaEle);
                    if (conditionsList.Count > 0)
                    {
                        // The helper's result is cast back to the report row type; conditions are
                        // applied to the detail rows before any grouping.
                        dataList = gbh.GetConditionsDataList(dataList,conditionsList).Cast<HSPOutPatientsReportData>().ToList();
                    }
                    // Example: with valuesList holding one value column, the detail rows are
                    // summarised. If the summary XML has no Data elements, the detail rows are
                    // kept rather than replaced by an empty list.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        resultXele = gbh.GetSummaryDataList(dataList, keysList, valuesList);
                        List<XElement> summaryDataList = resultXele.Elements("Data").ToList();
                        if (summaryDataList != null && summaryDataList.Count > 0)
                        {
                            dataList = new List<HSPOutPatientsReportData>();
                            // Each summary Data element is turned into a row through the same view
                            // model method as the detail rows.
                            foreach (XElement earch in summaryDataList)
                            {
                                HSPOutPatientsReportData Data = _viewModel.GetReportData(earch);
                                dataList.Add(Data);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // GetFormulaXeleData works on each row object in place, and the lambda
                        // returns that same object; ToList makes this run now instead of when the
                        // grid enumerates the rows.
                        dataList = dataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = dataList;
                    // The binding is cleared first so the grid drops the old rows before it takes
                    // the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // With no rows left after filtering, the grid is left with no items source.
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
            else
            {
                // The message comes from the date pickers, not the date strings: both empty asks
                // for both dates, a From date alone asks for the To date, and otherwise the From
                // date is requested.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");

            }
        } 
        /// <summary>
        /// Handles Click Event of btnPivot Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the built-in columns combined with the user-required ones, not the
            // saved StandardColumns, plus the current grid, summary data and formula.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// Handles Click Event of btnChart Control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus a new, empty HSPOutPatientsReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new HSPOutPatientsReportData());
        }
        /// <summary>
        /// Print Size Options
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Always returns 1 as the print size option.
            return 1;
        }
        /// <summary>
        /// This method is to view the Report.
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // Always reports that the report can be viewed.
            return true;
        }
        /// <summary>
        /// Print Complete Processes for Normal Printing and Advaced Printing
        /// </summary>
        public void PrintDesign()
        {
            // The print design helper is built for this menu item in Print mode and gets three
            // new, empty report data objects.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());  
            npdh.PrintDesignProcess(new HSPOutPatientsReportData(),new HSPOutPatientsReportData(),new HSPOutPatientsReportData(),PrintMode.Print.ToString());
        }
        /// <summary>
        /// Printing Mechanism by its XML
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Passes both the built-in column XML and the saved StandardColumns, which may be
            // null, along with this control and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Advanced Printing Desgin
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Same as normal printing except that neither this control nor the formula element is
            // passed.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle,_viewModel._summaryData,spOptions);
        }

        /// <summary>
        /// This method is to Export the Report.
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Returns the helper's result string; it uses the grid together with the view model's
            // summary source and summary data for the header and summary parts.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This method is for EmailReport.
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // The export and send go through the helper with the same grid, summary and column
            // inputs that ExportReport uses.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
           }

        /// <summary>
        /// This Method is for Saving Configure Data
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
         
            // Saves the current grid layout against the built-in columns; the method returns true
            // once the helper call returns.
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            
        }
        /// <summary>
        /// Clear DataGrid And Getting Basic Records
        /// </summary>

        public void ClearReport()
        {
            // Both pickers are set to the current date and time before the grid and summary are
            // cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Clear Reports 
        /// </summary>

        private void ClearReportData()
        {
            // A new view model gives fresh summary data, so the options panel is rebound to it on
            // the next line.
            _viewModel = new HSPOutPatientsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid's binding is removed first, so clearing the list does not change rows the
            // grid is still showing.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid's binding is removed; classList keeps the empty list that was just
            // bound.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region IReportWithSMS
        public void SMSReport()
        {
            // Sends SMS from the current grid rows, using the summary data, built-in columns and
            // formula.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport,  _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion
     
        #region Bulk Email

        public void BulkEmailReport()
        {
            // Besides the grid, bulk email gets classList, which holds the rows from the last View
            // or an empty list after a clear.
            BulkEmailHelper bulkEmail = new BulkEmailHelper();
            bulkEmail.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
