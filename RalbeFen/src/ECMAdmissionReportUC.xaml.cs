/*
 * A WPF report screen that lists admission records for a chosen date range in a DevExpress grid
 * and passes that grid to shared helpers for printing, export, email, pivot, chart and SMS. At
 * construction it reads the saved report configuration and takes from it the grid columns, the
 * colour-styled columns, an optional formula element, group-by keys and values, and filter
 * conditions. When View is clicked it checks the dates, builds a filter XML, fetches rows through
 * the data helper, then filters, groups and applies formulas in that order before binding the
 * result to the grid. The helper calls all share the built-in default column layout, the formula
 * element and the single summary object bound to the options panel.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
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
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ECMAdmissionReportUC.xaml
    /// </summary>
    public partial class ECMAdmissionReportUC : UserControl, IReportWithSMS
    {
        FusilMenuItemData _fmData;
        /// <summary>
        /// Always the menu item's own id, even when a base id exists; the print, email and design
        /// helpers are keyed by it.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// The one summary object used as DataContext of the options panel, so the From/To date
        /// strings the View step checks are read from it.
        /// </summary>
        ECMBaseReportData _summaryData;
        public List<ECMBaseReportData> _reportDataSource;
        /// <summary>
        /// A one-element list wrapping the same _summaryData instance, so export and email helpers
        /// see the values the user entered.
        /// </summary>
        public List<ECMBaseReportData> _summaryDataSource;
        /// <summary>
        /// The rows currently bound to the grid. View replaces the list, ClearReportData empties
        /// it, and bulk email reads it.
        /// </summary>
        List<ECMBaseReportData> classList;

        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// The constructor's ApplyingConfiguration call replaces this with a new "Columns" element
        /// holding each configured column that has a ColumnColor child, and View passes it to
        /// AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;
        ReportConfigGroupByHelper gbh;
        int menuItemId;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; null makes
        /// View skip the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the configuration; grouping in View runs only when valuesList is also
        /// non-null and non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the configuration; an empty list makes View skip filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element of the saved configuration, or null when there is none; only
        /// print and advanced print use it.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Columns the user has chosen, merged with either configured or default columns wherever
        /// grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// The order below matters: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration adds columns, and Tag is assigned afterwards so it gets the filled
        /// colour element, not the empty one made by the field initialiser.
        /// </summary>
        public ECMAdmissionReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            if (fmData.BaseMenuItemId > 0)
                menuItemId = fmData.BaseMenuItemId;
            else
                menuItemId = fmData.MenuItemId;
            
            _summaryData = new ECMBaseReportData();
            classList = new List<ECMBaseReportData>();
            _reportDataSource = new List<ECMBaseReportData>();
            _summaryDataSource = new List<ECMBaseReportData>();
            // The summary list and the bound options panel share one object, so edits to the dates
            // are visible through both.
            _summaryDataSource.Add(_summaryData);
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            spOptions.DataContext = _summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            // The report control receives the menu item data through its Tag.
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle;

            // The Select column template is swapped only once the control has loaded, after
            // columns have been added during construction.
            this.Loaded += ECMAdmissionReportUC_Loaded;
        }

        /// <summary>
        /// Sets focus handling on the options panel, then gives the "Select" column the "Select"
        /// DataTemplate from this control's resources; other columns keep their own templates.
        /// </summary>
        private void ECMAdmissionReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);

            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                if (col.FieldName.Equals("Select"))
                {
                    col.CellTemplate = this.Resources["Select"] as DataTemplate;
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default and builds no visual tree; only the constructor that
        /// takes menu item data sets up the helpers and grid.
        /// </summary>
        public ECMAdmissionReportUC()
        {
        }

        #region GridControl:dgReport

        #region "GridControl:dgReport Events"

        /// <summary>
        /// Row headers show a one-based number: the row at index 0 gets "1", index 4 gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion "GridControl:dgReport Events"

        #endregion GridControl:dgReport

        #region Applying Configuration

        /// <summary>
        /// Walks the top-level children of the saved configuration. StandardColumns adds grid
        /// columns and collects colour columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// the key and value lists, and Conditions fills conditionsList. If there is no
        /// configuration, or it has no StandardColumns element, the built-in default layout is used
        /// for the columns instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement repConfigXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (repConfigXEle != null && repConfigXEle.HasElements)
            {
                foreach (var item in repConfigXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child of the configuration; this
                        // reference is also kept for printing.
                        XElement standCGMXEle = repConfigXEle.Element("StandardColumns");
                        configColumnsListXEle = standCGMXEle;

                        if (standCGMXEle != null && standCGMXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standCGMXEle.Elements().ToList()));

                            foreach (var col in standCGMXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are copied into the
                                // colour element used for cell styling.
                                if (col.Element("ColumnColor") != null && col.HasElements)
                                {
                                    colorsColumnXEle.Add(col);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the defaults.
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = repConfigXEle.Element("FormulaColumn");

                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so no
                            // formulas are applied.
                            this.FormulaEle = formulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (var gbd in item.Elements())
                        {
                            if (gbd.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbd);
                            }
                            else if (gbd.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbd);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
                // Covers a configuration that has other sections but no StandardColumns, which
                // would otherwise leave the grid with no columns.
                if (repConfigXEle.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No saved configuration, or one with no children: show the default layout merged
                // with the user's columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion Applying Configuration

        #region Events

        #region "view button Events"

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the data is fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        #endregion "view button Events"

        #region "View button Methods"

        /// <summary>
        /// Runs only when both date strings in the summary are filled. Otherwise it shows a warning
        /// chosen from the date pickers: both empty asks for both dates, a set From date asks for
        /// To, and anything else asks for From.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // The filter always uses the ECMAdmission enum id, not _menuItemId.
                XElement filterXEle = GetReportFilterXElement((int)MenuItemId.ECMAdmission, _summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd);
                // The empty ECMBaseReportData instance tells the helper which row type to build;
                // the result is cast back to that type.
                List<ECMBaseReportData> reportList = dch.GetReportDataList(SPName.RStudentListing.ToString(), filterXEle, TransType.ListingReport.ToString(), new ECMBaseReportData()).Cast<ECMBaseReportData>().ToList();

                if (reportList != null && reportList.Count > 0)
                {
                    // Conditions filter the rows first, so grouping and formulas work only on rows
                    // that pass them.
                    if (conditionsList.Count > 0)
                    {
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<ECMBaseReportData>().ToList();
                    }
                    // Grouping needs keysList to be non-null and valuesList to have at least one
                    // entry; an empty keysList alone does not stop it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new ECMBaseReportData()).Cast<ECMBaseReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so each row is changed in place by
                        // the formula helper; the returned list is thrown away.
                        reportList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = reportList;
                    // ItemsSource is set to null first, so the grid rebinds even if the same list
                    // is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The list can be empty here when conditions or grouping removed every fetched
                    // row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows were fetched, so the previous results are cleared from the grid.
                    ClearReportData();
                }
            }
            else
            {
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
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
        /// Builds the filter as ReportData/Options with MenuItemId, FromDate, ToDate and the
        /// logged-in UserId as attributes. The menuItemId parameter hides the field of the same
        /// name.
        /// </summary>
        private XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement filterXEle = new XElement("ReportData",
                           new XElement("Options",
                           new XAttribute("MenuItemId", menuItemId),
                           new XAttribute("FromDate", fromDate),
                           new XAttribute("ToDate", toDate),
                           new XAttribute("UserId", LoginUserSession._userId)
                           ));
            return filterXEle;
        }

        /// <summary>
        /// Parses a new default layout on each call, so callers can change the returned tree
        /// without affecting other calls. It holds 45 Column elements numbered RNo 1 to 45. Some of
        /// them carry a TypeId attribute taken from MstTypeId enum values converted to int.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strcolms1 = "<ReportConfigurationData> <StandardColumns><Column RNo='1' Binding='Select' ColumnName='Select' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH).ToString() + "' /><Column RNo='5' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.EMPLOYEE).ToString() + "' /><Column RNo='6' Binding='JoiningYear' ColumnName='Joining Year' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.ECMJOINYEAR).ToString() + "' /><Column RNo='7' Binding='EnquiryNo' ColumnName='Enquiry No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='StudentName' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.STUDENT).ToString() + "' /><Column RNo='9' Binding='Gender' ColumnName='Gender' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='DOB' ColumnName='DOB' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Nationality' ColumnName='Nationality' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Father' ColumnName='Father' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Occupation' ColumnName='Occupation' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='Country' ColumnName='Country' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='State' ColumnName='State' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='PIN' ColumnName='PIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='Phone' ColumnName='Phone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='TenthMarksObtained' ColumnName='Tenth Marks Obtained' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='TwelthMarksObtained' ColumnName='Twelth Marks Obtained' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='Course' ColumnName='Course' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='27' Binding='University' ColumnName='University' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='FeeStructure' ColumnName='Fee Structure' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.FEESTRUCTURE).ToString() + "' /><Column RNo='29' Binding='PassportFileNo' ColumnName='Passport File No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='30' Binding='PassportNo' ColumnName='Passport No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='31' Binding='Place1' ColumnName='Place' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='32' Binding='DateOfIssue' ColumnName='Date of Issue' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='33' Binding='DateOfExpiry' ColumnName='Date of Expiry' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='34' Binding='TenthExamName' ColumnName='Tenth Name Of Examination' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='35' Binding='TwelthExamName' ColumnName='Twelth Name Of Examination' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='36' Binding='PlaceOfBirth' ColumnName='Place Of Birth' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='37' Binding='TenthRegisterNo' ColumnName='Tenth Register No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='38' Binding='TwelthRegisterNo' ColumnName='Twelth Register No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='39' Binding='Year1' ColumnName='Tenth Year Of Pass' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='40' Binding='Year2' ColumnName='Twelth Year Of Pass' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='41' Binding='TenthBoardOfEdu' ColumnName='Tenth Board Of Edu' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='42' Binding='TwelthBoardOfEdu' ColumnName='Twelth Board Of Edu' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='43' Binding='TenthMediumofInstruction' ColumnName='Tenth MOI' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='44' Binding='TwelthMediumofInstruction' ColumnName='Twelth MOI' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='45' Binding='DateOfSub' ColumnName='Date of Submission' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(strcolms1);
        }

        #endregion "View button Methods"

        #region IReportWithSMS Members

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Always returns the constant 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success; the real fetch happens in the View click handler.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design runs in PDF mode; the three blank ECMBaseReportData objects supply the
            // row type for the design process.
            var helper = new NewPrintDesignHelper(_menuItemId, PrintMode.PDF.ToString());
            helper.PrintDesignProcess(new ECMBaseReportData(), new ECMBaseReportData(), new ECMBaseReportData(), PrintMode.PDF.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and configColumnsListXEle, which is null when the
            // saved configuration has no StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary header values; the string the helper
            // returns is passed back to the caller.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid with its header and summary values and sends the file by email
            // through the helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Hands the grid and default layout to ConfigHelperForTrans to store the layout, then
        /// returns true whatever the helper did.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Sets both date pickers to the current date and time, then clears the grid and the row
        /// list.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// Detaches the grid before emptying classList, so the grid is not still bound to the list
        /// being cleared.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid; no placeholder row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion IReport Members

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both receive the user columns merged with the default layout (not
            // the saved configuration) plus the unmerged default layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new ECMBaseReportData());
        }

        public void SMSReport()
        {
            // Sends SMS using the rows currently filtered in the grid.
            SendSMSForReportsForECMAdmission(_fmData, dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Takes the grid's filtered rows from the helper and keeps those with Select above zero.
        /// For example, visible rows with Select values 1, 0 and 2 give two recipients. The SMS
        /// helper runs and the message is shown whenever at least one row is visible, even if none
        /// is selected.
        /// </summary>
        public void SendSMSForReportsForECMAdmission(FusilMenuItemData fmData, DevExpGridControl dgReport, object summaryData, XElement bodyXEle, XElement formukaXEle)
        {
            List<object> FilteredSource = new List<object>();
            FilteredSource = ch.FilteredListForPrinting(dgReport, summaryData, bodyXEle, formukaXEle);
            List<ECMBaseReportData> SMSList = new List<ECMBaseReportData>();

            if (FilteredSource != null && FilteredSource.Count > 0)
            {
                foreach (ECMBaseReportData dr in FilteredSource)
                {
                    if (dr.Select > 0)
                    {
                        SMSList.Add(dr);
                    }
                }

                SMSHelper helper = new SMSHelper();
                helper.SMSProcess(fmData, SMSList, summaryData);
                msh.MessageBox(MessageType.Warning, "SMS Sent Successfully.");
            }
        }

        public bool AdvPrintReport()
        {
            // Like PrintReport but without the formula element; it also gets the saved
            // StandardColumns, which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper emailHelper = new BulkEmailHelper();
            // Bulk email gets classList, the last list View bound to the grid, along with the grid
            // itself and the summary values.
            emailHelper.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        #endregion IReportWithSMS Members

        #endregion Events
    }
}
