/*
 * Shows a WPF report of exam marks per student in a dynamic grid and implements the IReport
 * operations: view, print, export, email, configuration, pivot and chart. Construction reads the
 * saved configuration through ConfigurationHelper and uses it to build the grid columns and to
 * collect colour-rule columns, a formula element, group-by keys and values, and filter conditions.
 * When there is no configuration, a built-in XML column layout is used instead. Clicking View
 * applies cell styles, fetches rows for the chosen date range, filters and optionally groups them,
 * and binds them to the grid. The fields filled during configuration are shared state that the
 * view, print, export, pivot and chart paths read later.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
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
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for MarksEntryStudentWiseReportUC.xaml
    /// </summary>
    public partial class MarksEntryStudentWiseReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor. It feeds the configuration lookups and the
        /// column-choice lookup, is stored in dynamicReport.Tag, and supplies MenuItemName to the
        /// export and email helpers.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date strings and summary values bound to spOptions. ClearReportData swaps in a
        /// new instance, so any reference to the old _summaryData stops matching what the panel
        /// shows.
        /// </summary>
        EduMgmtExamManagementReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after filtering and grouping. ClearReportData empties
        /// it.
        /// </summary>
        List<EduMgmtExamManagementReportData> classList;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration by one named "Columns" that
        /// collects the configured columns having a ColumnColor child. btnView_Click passes that
        /// element to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        /// <summary>
        /// Configured FormulaColumn element. It stays null when the configuration lacks one or it
        /// has no children, and is then passed as null to the print, export, email, pivot and chart
        /// helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData. Grouping runs only when keysList is
        /// non-null and valuesList is non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Filter conditions read from the Conditions element. An empty list skips filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has none. It is
        /// handed to both print paths.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// The user's chosen columns. GetUserRequiredColumnsWithDefaultColumns merges them with the
        /// configured or default columns wherever columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Order matters here: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration adds columns. Tag is assigned afterwards, so it refers to the
        /// "Columns" element built there rather than the initial one.
        /// </summary>
        public MarksEntryStudentWiseReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtExamManagementReportViewModel();
            classList = new List<EduMgmtExamManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // spOptions binds to the summary data of the current view model, which supplies the
            // date strings checked on View.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.MarksEntry_StudentWise; //Its for Dynamic Column selecting purpose
            dynamicReport.Tag = _fmData; //Its for Dynamic Column selecting purpose
            this.Tag = colorsColumnXEle;//Its for Dynamic Column selecting purpose
        }

        public MarksEntryStudentWiseReportUC()
        {
        }

        /// <summary>
        /// GetIndex is zero-based, so the first row gets header "1" and the tenth row gets "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and acts on each child by its element
        /// name; names it does not know are ignored. Grid columns are added only for a
        /// StandardColumns child or for a missing or empty configuration. A configuration that has
        /// children but no StandardColumns therefore adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xEle in configXEle.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child of the configuration,
                        // and that element is also remembered for the print paths.
                        XElement standardColumns =
                        configXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null &&
                        standardColumns.HasElements)
                        {
                            // The configured columns are merged with the user's chosen columns
                            // before being added to the grid.
                            dynamicReport.AddDataGridColumns(
                            ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                            standardColumns.Elements().ToList()));
                            /// Here You Can Get Conatants Data List
                            /// It is using for Color Cell Deciding purpose in Dynamic Reports
                            foreach (XElement ele in standardColumns.Elements())
                            {
                                // Only columns that carry a ColumnColor child are copied into
                                // colorsColumnXEle, which later decides cell colours.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // Elements().Elements() walks from the root through StandardColumns to
                            // the Column entries.
                            dynamicReport.AddDataGridColumns(
                             ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                            GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement elem = configXEle.Element("FormulaColumn");
                        if (elem != null && elem.HasElements)
                        {
                            FormulaEle = elem;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Inside GroupByData, GroupByKeys fills keysList and GroupByValues fills
                        // valuesList. Either one may be absent, which leaves the empty list set in
                        // the constructor.
                        foreach (XElement element in xEle.Elements())
                        {
                            if (element.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(element);
                            }
                            else if (element.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(element);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list created in the constructor, so filtering on View
                        // becomes active.
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // A missing configuration, or one without children, uses the built-in column
                // layout merged with the user's chosen columns.
                dynamicReport.AddDataGridColumns(
                            ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                            GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout as XML: a ReportConfigurationData root holding one
        /// StandardColumns element of Column entries. Each entry carries a binding, display name,
        /// data type, width, hidden flag, total flags and PivotType. Columns tied to master data
        /// get a TypeId taken from the integer value of an MstTypeId member. A fresh tree is parsed
        /// on every call, so each caller receives its own copy.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = " <ReportConfigurationData>"
        +" <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />"
        + " <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " 
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />"
        + " <Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0' " 
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear).ToString() + "'/>"
        + " <Column RNo='4' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0' " 
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class).ToString() + "'/>"
        + " <Column RNo='5' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Sections).ToString() + "'/>"
        + " <Column RNo='6' Binding='Teacher' ColumnName='Teacher' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Employee_Teacher).ToString() + "'/>" 
        + " <Column RNo='7' Binding='Exams' ColumnName='Exam' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Exam).ToString() + "'/>"
        + " <Column RNo='8' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
        + " <Column RNo='9' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='10' Binding='HallTicketNo' ColumnName='Hall Ticket No' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/>" 
        + " <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='13' Binding='Subject' ColumnName='Subject' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Subject).ToString() + "'/>"
        + " <Column RNo='14' Binding='ExamType' ColumnName='Exam Type' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExamType).ToString() + "'/>"
        + " <Column RNo='15' Binding='ExamDate' ColumnName='Exam Date' Caption='' DataType='Date' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='16' Binding='Present' ColumnName='Present' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='17' Binding='MaxMarks' ColumnName='Maximum Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='18' Binding='MinMarks' ColumnName='Minimum Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='19' Binding='MaxGraceMarks' ColumnName='Grace Marks' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='21' Binding='Marks1' ColumnName='Marks1' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='22' Binding='Marks2' ColumnName='Marks2' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='23' Binding='Marks3' ColumnName='Marks3' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='24' Binding='Marks4' ColumnName='Marks4' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='25' Binding='MarksObtained' ColumnName='Marks Obtained' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='26' Binding='ApplyGraceMarks' ColumnName='Apply Grace Marks' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='27' Binding='MarksBeforeGrace' ColumnName='Marks Before Grace' Caption='' DataType='Amount' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='28' Binding='Result' ColumnName='Result' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='29' Binding='Percentage' ColumnName='Percentage' Caption='' DataType='Rate' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='30' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Grade).ToString() + "'/>"
        + " <Column RNo='31' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='32' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />"
        + " <Column RNo='33' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" 
        + " <Column RNo='34' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' "
        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/>"
        + "</StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Cell styles from the colour columns are applied to the grid before the rows are loaded.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches, filters, groups and binds the report rows for the chosen date range, or resets
        /// the report when nothing comes back.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The check uses the yyyyMMdd strings held by the summary data, while the message
            // branches below look at the pickers' SelectedDate values.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from the menu item id and the pickers' date strings.
                XElement reportDataXml = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.MarksEntry_StudentWise), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                // Rows come from the exam-management stored procedure in DETAIL mode.
                // GetReportDataList receives an empty EduMgmtExamManagementReportData, and its
                // result is cast back to that type.
                List<EduMgmtExamManagementReportData> list = dch.GetReportDataList(SPName.PROC_SRF_GETREPORTS_Eduexammgmt.ToString(), reportDataXml, TransType.DETAIL.ToString(), new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    // Conditions run before grouping, so grouping sees only the rows that passed
                    // the filter.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<EduMgmtExamManagementReportData>().ToList();
                    }
                    // An empty values list skips grouping even when keys are present.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();
                    }

                    classList = list;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering or grouping can remove every row. In that case the grid is left
                    // unbound, but the summary data is kept.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty result resets the summary view model, unbinds the grid and
                    // empties classList.
                    ClearReportData();
                }
            }
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate.HasValue)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select From Date.");
            }
        }

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// This method used to return an int value. We can return.
        /// (0). NoRecordsFound
        /// (1). Records are Available For Reporting
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // ReportOptions ends up returning 1 on every call.
            int result = 0;
            result = 1;
            return result;
        }

        /// <summary>
        /// This method used to return true to when it me to meets some conditions else return false
        /// Eg: When there are no records available to print the dataagrid, then the function should return false,
        /// So that the image button 'BtnView' stays disabled.
        /// If there are records to print hen the function should return true, so that the image button 'BtnView' 
        /// becomes enabled.
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // Always returns true, so the view action is offered whether or not rows exist.
            return true;
        }

        public void PrintDesign()
        {
            // The print design runs in Listing mode for this menu item and receives three empty
            // EduMgmtExamManagementReportData instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            pdh.PrintDesignProcess(new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives the built-in layout, the configured StandardColumns (null when not
            // configured), the formula element, the summary data and spOptions. The result is
            // whatever the helper returns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        // This Function Returns the file path after the report finish the exporting.
        public string ExportReport()
        {
            // Export uses the grid, the view model's summary data source, the built-in column
            // layout and the formula element. The returned path comes from the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        // This Function used to send exported file to email.
        public bool EmailReport(XElement xele)
        {
            // Takes the same inputs as ExportReport plus _menuItemId.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// This Function Used for Configuration of Reports.
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the built-in column list, then returns true
            // once the helper call completes.
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        // This Function Only Used for First Time when Report Was Opened
        // Eg: Default Custom From Date and To Date.
        public void RefreshReport()
        {

        }

        // This Function Used for Clearing The Report
        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the report data is
            // cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Clearing Report Data in Case of NoRecordsFound
        /// </summary>
        private void ClearReportData()
        {
            // A new view model resets the summary values. spOptions must be rebound because it
            // still points at the old instance's _summaryData.
            _viewModel = new EduMgmtExamManagementReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound just before this, so emptying the list does not touch a list the
            // grid is still showing.
            classList.Clear();
        }

        /// <summary>
        /// Clearing Report Data in Case of NoRecordsFound
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data are left as they were.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the built-in columns merged with the user's chosen ones, not the
            // configured StandardColumns, along with the grid and the summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart gets the same column set as the pivot, plus an empty
            // EduMgmtExamManagementReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtExamManagementReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, advanced printing is passed neither this control nor FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

    }
}
