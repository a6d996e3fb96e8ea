/*
 * Lists student ID-card records in a DevExpress grid and exposes them to the host through the
 * IReport members. Construction reads the stored report configuration for the menu item, which
 * gives the columns, colored columns, formula, grouping and conditions, or falls back to the
 * built-in column list, and binds the option combos to a view model. Choosing a section loads that
 * class's students. View builds an XML request from the selected IDs, or from every listed ID
 * where none is selected, then fetches rows, prefixes image paths, filters and groups them, and
 * binds the grid. Print, export, email, pivot and chart reuse the same shared fields.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Xml.Linq;
using System.IO;
using RalbeFen.Helpers;
using System.Net.Mail;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for IDCardPrintUC.xaml
    /// </summary>
    public partial class IDCardPrintUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the academic year, class, section and student chosen in the options panel; the
        /// student query and the report query both read their IDs from it.
        /// </summary>
        EduMgmtIDCARDPrint _summaryData;
        /// <summary>
        /// A one-item list wrapping the same _summaryData instance, so export and email see the
        /// current selections.
        /// </summary>
        List<EduMgmtIDCARDPrint> _summaryDataSource;
        EduMgmtFeeManagementViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after filtering and grouping.
        /// </summary>
        List<EduMgmtIDCARDPrint> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the stored configuration has a non-empty FormulaColumn element; passed
        /// as-is to print, export, email, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from GroupByData; grouping runs only when the values list is
        /// non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Row conditions from the Conditions element; an empty list skips filtering in
        /// GetReportValuesWhenViewClick.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set whenever a StandardColumns element exists, even an empty one; print and advanced
        /// print receive it next to the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// This starting element is replaced with a new Columns element inside
        /// ApplyingConfiguration, before Tag is assigned.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        public IDCardPrintUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            // The same object is both the panel's data context and the only item of
            // _summaryDataSource, so a change made through the combos shows in both.
            _summaryData = new EduMgmtIDCARDPrint();
            _summaryDataSource = new List<EduMgmtIDCARDPrint>();
            _summaryDataSource.Add(_summaryData);
            dch = new DataConnHelper();
            _viewModel = new EduMgmtFeeManagementViewModel();
            classList = new List<EduMgmtIDCARDPrint>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<String>();
            valuesList = new List<String>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, because every column-building path
            // there passes this list along.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            // Tag carries the menu item data for the report control, next to the transaction ID
            // set on its grid.
            dynamicReport.dgReport.TransactionId = MenuItemId.StudentListingReport;
            dynamicReport.Tag = _fmData;
            // Year, class and section come straight from the view model; the student combo is
            // filled only after a section change.
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboSection.ItemsSource = _viewModel.SectionList;
            comboSection.SelectionChanged += comboSection_SelectionChanged;
            // Assigned after ApplyingConfiguration so that Tag holds the element that actually
            // collected the colored columns.
            Tag = colorsColumnXEle;
        }

        private void comboSection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads students for the current year, class and section and rebinds the student
            // combo, replacing the previous list.
            _viewModel.StudentList = GetStudentsofSelectedClassandSection();
            comboStudent.ItemsSource = _viewModel.StudentList;
        }
        private List<CommonMstData> GetStudentsofSelectedClassandSection()
        {
            List<CommonMstData> StudentList = new List<CommonMstData>();

            // All three IDs must be positive; otherwise no query runs and an empty list clears the
            // student combo.
            if (_summaryData.StudentAcademicYear.Id > 0 && _summaryData.StudentClass.Id > 0 && _summaryData.StudentSection.Id > 0)
            {
                // For year 2, class 5 and section 1 the request is <Attendance><AttendanceData
                // AcademicYearId="2" ClassId="5" SectionId="1"/></Attendance>.
                var xmlstring = new XElement("Attendance",
                new XElement("AttendanceData",
                    new XAttribute("AcademicYearId", _summaryData.StudentAcademicYear.Id), new XAttribute("ClassId", _summaryData.StudentClass.Id),
                    new XAttribute("SectionId", _summaryData.StudentSection.Id)));

                string returnString = dch.GetResultFromDataBase(SPName.sprocGetEduMgmtMstData.ToString(), xmlstring, TransType.StudentsByClassandSection.ToString());
                // A null or empty reply yields an empty list; a non-empty reply is parsed as XML,
                // so malformed text throws here.
                if (!string.IsNullOrEmpty(returnString))
                {
                    XElement container = XElement.Parse(returnString);
                    // Each child element of the reply becomes one student entry, in reply order.
                    foreach (XElement ele in container.Elements())
                    {
                        CommonMstData studentData = new ListHelper().GetCommonMstData(ele);
                        StudentList.Add(studentData);
                    }

                }
            }
            return StudentList;
        }

        /// <summary>
        /// Only colorsColumnXEle gets a value here, from its initializer; InitializeComponent is
        /// not called, so the named controls are not created.
        /// </summary>
        public IDCardPrintUC()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers count from 1: the row at index 0 shows "1" and the row at index 9 shows
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void ApplyingConfiguration()
        {
            // A null or childless configuration goes to the else branch, which builds the grid
            // from the built-in columns.
            XElement tXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (tXEle != null && tXEle.HasElements)
            {


                // Each top-level child is handled by its name; names that match no branch are
                // ignored.
                foreach (var ele in tXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element("StandardColumns") returns the first such child, so a repeated
                        // StandardColumns element is handled against that same first one.
                        XElement columnEle = tXEle.Element("StandardColumns");
                        configColumnsListXEle = columnEle;
                        if (columnEle != null && columnEle.HasElements)
                        {
                            // The user's required-column list is passed together with the
                            // configured Column elements to build the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnEle.Elements().ToList()));
                            foreach (var ColumnEle in columnEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected; the
                                // collected set is later passed to AssignCellStyle when View is
                                // clicked.
                                if (ColumnEle.Element("ColumnColor") != null && ColumnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(ColumnEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns:
                            // the first Elements() gives StandardColumns and the second gives its
                            // 29 Column elements (RNo 0 to 28).
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                                   (GetColumnXElementList().Elements()).Elements().ToList()));
                        }

                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = tXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }

                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        XElement groupByData = ele;
                        foreach (var group_tEle in groupByData.Elements())
                        {
                            if (group_tEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Replaces the keys list whenever a GroupByKeys child is met, so
                                // the last one wins.
                                keysList = gbh.GetKeysList(group_tEle);
                            }
                            else if (group_tEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(group_tEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the conditions list; GetReportValuesWhenViewClick filters rows
                        // with it before grouping.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }

                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                     (GetColumnXElementList().Elements()).Elements().ToList()));
            }
        }

        public XElement GetColumnXElementList()
        {
            // Built-in column definitions with binding, caption, data type, width, hidden flag and
            // pivot type; the Class and Section columns take TypeId from the MstTypeId values
            // converted to int.
            string xElementString = @" <ReportConfigurationData>" +
               " <StandardColumns>" +
                    @"<Column RNo='0' Binding='DOJ' ColumnName='DOB' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                   @"<Column RNo='1' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                @" <Column RNo='2' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                        @"<Column RNo='3' Binding='Class' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CLASS) + "'/>" +
                        @"<Column RNo='4' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SECTION) + "'/>" +
                           @"<Column RNo='5' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='6' Binding='DOB' ColumnName='DOB' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='7' Binding='Age' ColumnName='Age' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='8' Binding='Gender' ColumnName='Gender' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='9' Binding='FathersName' ColumnName='Father Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='10' Binding='Guardian' ColumnName='Guardian' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='11' Binding='MothersName' ColumnName='Mother Name' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='12' Binding='BloodGroup' ColumnName='Blood Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='13' Binding='IdentityMark1' ColumnName='Identity Mark1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='14' Binding='IdentityMark2' ColumnName='Identity Mark2' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='15' Binding='Height' ColumnName='Height' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='16' Binding='Weight' ColumnName='Weight' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='17' Binding='MotherTongue' ColumnName='Mother Tongue' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='18' Binding='Nationality' ColumnName='Nationality' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='19' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='20' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='21' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='22' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='23' Binding='State' ColumnName='State' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='24' Binding='Country' ColumnName='Country' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='25' Binding='PIN' ColumnName='PIN' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='26' Binding='Mobile' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='27' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                           @"<Column RNo='28' Binding='ImagePath' ColumnName='Image Path' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                  " </StandardColumns>" +
              " </ReportConfigurationData> ";
            // Each call parses a new tree, so callers can change or re-parent the elements without
            // affecting other callers.
            return XElement.Parse(xElementString);
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colors are applied to the grid before the data is fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {

            // Collects Options elements, each with a single attribute; the database reads them all
            // together as the filter.
            XElement xele = new XElement("ReportData");
            if (_summaryData.StudentAcademicYear.Id > 0)
            {
                XElement xelenew = new XElement("Options", new XAttribute("AcademicYearId", _summaryData.StudentAcademicYear.Id));
                xele.Add(xelenew);
            }
            else
            {
                // With no year selected, every listed year is sent; three years in the list give
                // three Options elements with AcademicYearId.
                foreach (CommonMstData obj in _viewModel.AcademicYearList)
                {
                    XElement xelenew = new XElement("Options", new XAttribute("AcademicYearId", obj.Id));
                    xele.Add(xelenew);
                }
            }
            if (_summaryData.StudentClass.Id > 0)
            {
                XElement xelenew = new XElement("Options", new XAttribute("ClassId", _summaryData.StudentClass.Id));
                xele.Add(xelenew);
            }
            else
            {
                // The same fallback applies to class: no selection sends one ClassId Options
                // element per listed class.
                foreach (CommonMstData obj in _viewModel.ClassList)
                {
                    XElement xelenew = new XElement("Options", new XAttribute("ClassId", obj.Id));
                    xele.Add(xelenew);
                }
            }
            if (_summaryData.StudentSection.Id > 0)
            {
                XElement xelenew = new XElement("Options", new XAttribute("SectionId", _summaryData.StudentSection.Id));
                xele.Add(xelenew);
            }
            else
            {
                foreach (CommonMstData obj in _viewModel.SectionList)
                {
                    XElement xelenew = new XElement("Options", new XAttribute("SectionId", obj.Id));
                    xele.Add(xelenew);
                }
            }

            // A selected student narrows the query to one ID; otherwise every student last loaded
            // by a section change is sent.
            if (_summaryData.StudentC.Id > 0)
            {
                XElement xelenew = new XElement("Options", new XAttribute("StudentId", _summaryData.StudentC.Id));
                xele.Add(xelenew);
            }
            else
            {
                foreach (CommonMstData commonMstData in _viewModel.StudentList)
                {
                    XElement xelenew = new XElement("Options", new XAttribute("StudentId", commonMstData.Id));
                    xele.Add(xelenew);
                }
            }


            // The logged-in user ID is appended after all the option elements.
            XElement xeleUserName = new XElement("UserData", new XAttribute("UserId", LoginUserSession._userId));
            xele.Add(xeleUserName);

            // The returned object is cast to List<object> and each item to EduMgmtIDCARDPrint, so
            // a different return type throws InvalidCastException.
            List<EduMgmtIDCARDPrint> rptDataColl = ((List<object>)dch.GetReportDataList(SPName.sprocGetEduMgmtMstData.ToString(), xele, TransType.IDCARD.ToString(), new EduMgmtIDCARDPrint())).Cast<EduMgmtIDCARDPrint>().ToList();
            // Select is lazy, so ToList forces the lambda to run for every row; the returned list
            // is not kept, only the changes made to the rows.
            rptDataColl.Select(x =>
            {
                if (!string.IsNullOrEmpty(x.ImagePath))
                {
                    // Non-empty paths are prefixed with the application base directory by plain
                    // concatenation, so "Photos\a.jpg" becomes BaseDirectory followed by
                    // "Photos\a.jpg".
                    x.ImagePath = AppDomain.CurrentDomain.BaseDirectory + x.ImagePath;
                }
                return x;
            }).ToList();

            if (rptDataColl != null && rptDataColl.Count > 0)
            {
                // Conditions filter the rows first; grouping then works on the rows that remain.
                if (conditionsList.Count > 0)
                {
                    rptDataColl = ((List<object>)gbh.GetConditionsDataList(rptDataColl, conditionsList)).Cast<EduMgmtIDCARDPrint>().ToList();
                }
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {

                    // Grouping replaces the row list with the helper's output, built from the
                    // keys, values and a blank EduMgmtIDCARDPrint.
                    rptDataColl = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(rptDataColl, keysList, valuesList, new EduMgmtIDCARDPrint())).Cast<EduMgmtIDCARDPrint>().ToList();

                }
                classList = rptDataColl;
                // Clearing ItemsSource before assigning makes the grid drop the old binding and
                // load the new list.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                // Filtering can leave no rows; then only the grid is cleared and the selections
                // stay, unlike an empty database result.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                // An empty database result resets the selections as well as the grid.
                ClearReportData();
            }
        }
        #region--IReportMembers

        public int ReportID
        { get; set; }

        public int ReportOptions()
        {
            // Reports the ObjectId return type, converted to int, to the host.
            return Convert.ToInt32(MethodReturnType.ObjectId);
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens print design in object-binding mode, with blank EduMgmtIDCARDPrint instances
            // as the sample objects.
            NewPrintDesignHelper newprintdesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.ObjectBinding.ToString());
            newprintdesignHelper.PrintDesignProcess(new EduMgmtIDCARDPrint(), new EduMgmtIDCARDPrint(), new EduMgmtIDCARDPrint(), PrintMode.ObjectBinding.ToString()); // Loading Normal fileld Print Design User Control
        }
        public bool PrintReport()
        {
            bool isSuccess = false;
            try
            {

                List<object> lstObj = new List<object>();
                // Walks visible rows by handle and skips group rows, so only data objects are
                // printed, in the grid's current sort and group order.
                for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
                {
                    int rowHandle = dynamicReport.dgReport.GetRowHandleByVisibleIndex(i);
                    var obj = dynamicReport.dgReport.GetRow(rowHandle);
                    if (obj != null && !dynamicReport.dgReport.IsGroupRowHandle(rowHandle))
                    {

                        lstObj.Add(obj);

                    }
                }
                // One print call runs per row, and the result kept is that of the last call; no
                // rows leaves false.
                foreach (EduMgmtIDCARDPrint summaryData in lstObj)
                {
                    // Passes the built-in column list, the formula, the configured columns, the
                    // row and the options panel.
                    isSuccess = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, summaryData, spOptions);
                }
            }
            catch
            {

            }
            return isSuccess;
        }

        public string ExportReport()
        {

            // Export uses the current grid, the one-item summary list and the built-in columns,
            // and returns the helper's string result.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email uses the same inputs as export plus the menu item ID; the xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans newpopup = new ConfigHelperForTrans();
            // Opens the layout configuration for this report over the current grid and the
            // built-in columns; the method then returns true whatever happens there.
            newpopup.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        public void ClearReport()
        {

            ClearReportData();
        }
        private void ClearReportData()
        {
            // Replaces the view model; the combos still point at the lists they were given
            // earlier.
            _viewModel = new EduMgmtFeeManagementViewModel();
            // Setting the data context to null and back makes the options panel rebind to
            // _summaryData.
            spOptions.DataContext = null;
            spOptions.DataContext = _summaryData;
            _summaryData.StudentAcademicYear = null;
            _summaryData.StudentClass = null;
            _summaryData.StudentSection = null;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the shown row list after unbinding the grid.
            classList.Clear();

        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; the selections and the row list are left as they are.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot builds its column set the same way as the fallback in ApplyingConfiguration:
            // user-required columns merged with the 29 built-in ones.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()),
                    dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column set as pivot, plus a blank EduMgmtIDCARDPrint.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()),
                    dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtIDCARDPrint());
        }

        public bool AdvPrintReport()
        {
            // Advanced print passes the built-in and configured columns, the view model's summary
            // data and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
