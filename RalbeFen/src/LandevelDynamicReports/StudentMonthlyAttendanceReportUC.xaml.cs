/*
 * Builds a student attendance report in a WPF control for a chosen date range and set of classes.
 * The constructor loads the user's required columns, then the saved report configuration (or a
 * built-in eight-column layout), and binds the options panel and class checklist to a view model.
 * The View button sends the dates, user and class ids as XML to a stored procedure, fills in
 * absent counts and percentages, and applies any configured conditions, grouping and formulas
 * before binding the rows to the grid. Print, export, email, pivot and chart calls hand the grid,
 * summary data and column XML to ConfigurationHelper, using the formula element and configured
 * columns that ApplyingConfiguration stored.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;
using PrintMode = ValdaVio.PrintMode;

namespace RalbeFen.LandevelDynamicReports
{
    // Reports names the report options here; the namespace RalbeFen.Reports would hide it.
    using Reports = TalleTor.LandevelEnums.ReportOptions;

    /// <summary>
    /// Interaction logic for StudentMonthlyAttendanceReportUC.xaml
    /// </summary>
    public partial class StudentMonthlyAttendanceReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item that opened the report; it supplies the menu id, the name used on exports and
        /// the key for loading and saving configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtAttendanceReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<EduMgmtAttendanceReportData> classList;
        ConfigurationHelper ch;

        /// <summary>
        /// Formula columns from the configuration; stays null when none are configured, and View
        /// then skips the per-row formula step.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when the values list
        /// is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the configuration; an empty list means View does no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, passed to the print helpers; null
        /// when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// ApplyingConfiguration replaces this initial element with a new Columns element, so the
        /// constructor's Tag gets the replacement.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Columns the user must see; loaded before ApplyingConfiguration because each column list
        /// built there merges it in.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        public StudentMonthlyAttendanceReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtAttendanceReportViewModel();
            classList = new List<EduMgmtAttendanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run after userRequiredColumnsList is set and before Tag is assigned, since it
            // builds the colour element that Tag holds.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle;

            // The class list is loaded when the control is created, and again by ClearReportData.
            _viewModel.ComboCheckBoxClassList = _viewModel.GetComboCheckBoxClassList();
            comboClass.ItemsSource = _viewModel.ComboCheckBoxClassList;


        }

        /// <summary>
        /// Creates an instance without calling InitializeComponent, so no field or named element is
        /// set.
        /// </summary>
        public StudentMonthlyAttendanceReportUC()
        {
        }
        
        /// <summary>
        /// Numbers row headers from 1: the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Reads each child of the saved configuration and stores what later steps need; with no
        /// configuration, or an empty one, the grid gets the built-in columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement confXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (confXele != null && confXele.HasElements)
            {
                foreach (XElement xele in confXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Takes the first StandardColumns element, which is also the one matched
                        // by this branch.
                        XElement colXele = confXele.Element("StandardColumns");
                        configColumnsListXEle = colXele;
                        if (colXele != null && colXele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,colXele.Elements().ToList()));
                            foreach (XElement  xeleRes in colXele.Elements())
                            {
                                // Only columns carrying a ColumnColor child are kept, and this
                                // element is what btnView_Click passes to AssignCellStyle.
                                if (xeleRes.Element("ColumnColor") != null && xeleRes.HasElements)
                                {
                                    colorsColumnXEle.Add(xeleRes);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // layout, the same as having no configuration.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement frmXele = confXele.Element("FormulaColumn");
                        if (frmXele != null && frmXele.HasElements)
                        {
                            FormulaEle = frmXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xeleG in xele.Elements())
                        {
                            if (xeleG.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleG);
                            }
                            else if (xeleG.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleG);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
            }



        }

        /// <summary>
        /// Parses a fresh copy on every call, so callers may change the result freely. The root
        /// holds StandardColumns, which holds eight Column elements (RNo 0 to 7); callers reach
        /// them with Elements().Elements(). Text columns have PivotType 1 and Amount columns
        /// PivotType 2.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var xEle = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='AdmissionNo' ColumnName='AdmissionNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='Student' ColumnName='Student' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='2' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='3' Binding='Subject' ColumnName='Subject' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='4' Binding='WorkingDays' ColumnName='No.of Working Classes' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='PresentDays' ColumnName='Attended Classes' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='AbsentDays' ColumnName='Absent Classes' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='PresentPercentage' ColumnName='Attendance %' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xEle);
        }



        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are set on the grid before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Checks dates and class selection, showing an error for whichever is missing, then
        /// queries, post-processes and binds the rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                if (_viewModel.ComboCheckBoxClassList != null)
                {
                    List<ReportSelectionCommonMstData> selsectedMstList = _viewModel.ComboCheckBoxClassList.Where(x => x.Selected).ToList();
                    if (selsectedMstList != null && selsectedMstList.Count > 0)
                    {
                        // The request has the form ReportData, then Options with FromDate, UserId
                        // and ToDate attributes, then one OptionsData child with a ClassId for
                        // each class.
                        XElement xele = new XElement("ReportData") ;
                        XElement optEle = new XElement("Options",
                            new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                            new XAttribute("UserId", LoginUserSession._userId),
                            new XAttribute("ToDate",dpToDate.SeleDateAsStr)
                            );
                        // When the first checklist entry is selected, every class in ClassList is
                        // sent, whatever else is ticked; otherwise only the ticked entries are
                        // sent.
                        if (_viewModel.ComboCheckBoxClassList[0].Selected)
                        {
                            foreach (CommonMstData cmn in _viewModel.ClassList)
                            {
                                optEle.Add(new XElement("OptionsData",
                                    new XAttribute("ClassId", cmn.Id)));
                            }
                        }
                        else
                        {
                            foreach (ReportSelectionCommonMstData cmn in selsectedMstList)
                            {
                                optEle.Add(new XElement("OptionsData",
                                    new XAttribute("ClassId", cmn.Id)));
                            }
                        }
                        xele.Add(optEle);
                        var rList = dch.GetReportDataList(SPName.USP_GetStudentMonthlyAttendanceReport.ToString(), xele, TransType.SelectStoredProcReport.ToString(), new EduMgmtAttendanceReportData()).Cast<EduMgmtAttendanceReportData>().ToList();
                        if (rList != null && rList.Count > 0)
                        {

                            // Select is lazy, so ToList is what makes the lambda run on each row;
                            // it changes the rows in place and the new list is thrown away. For 20
                            // working and 17 present, AbsentDays becomes 3.
                            rList.Select(x =>
                            {
                                x.AbsentDays = x.WorkingDays - x.PresentDays;
                                return x;
                            }).ToList();
                            rList.Select(x =>
                            {
                                // This is integer arithmetic when both counts are integers, so the
                                // fraction is cut off: 17 of 20 gives 1700 / 20 = 85, and 2 of 3
                                // gives 66, not 66.67. A row whose WorkingDays is zero gets 0.
                                x.PresentPercentage = x.WorkingDays == 0 ? 0 : (x.PresentDays * 100) / x.WorkingDays;
                                return x;
                            }).ToList();

                            // Filtering runs before grouping, so grouped rows are built only from
                            // rows that pass the conditions.
                            if (conditionsList.Count > 0)
                            {
                                rList = gbh.GetConditionsDataList(rList, conditionsList).Cast<EduMgmtAttendanceReportData>().ToList();
                            }

                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                rList = gbh.GroupingTheGivenListByUsingKeysAndValues(rList, keysList, valuesList, new EduMgmtAttendanceReportData()).Cast<EduMgmtAttendanceReportData>().ToList();
                            }
                            if (FormulaEle != null)
                            {
                                // Formulas run last, so they see grouped rows when grouping is
                                // configured.
                                rList.Select(x =>
                                {
                                    ch.GetFormulaXeleData(x, FormulaEle);
                                    return x;
                                }).ToList();
                            }

                            classList = rList;
                            // Setting the source to null first makes the grid drop the old binding
                            // before the new list is attached.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;
                            // Conditions can remove every row even though the procedure returned
                            // some, and then the grid is emptied.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                            }

                        }
                        else
                        {
                            // When the procedure returns no rows, the view model, class checklist
                            // and grid are all reset.
                            ClearReportData();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Select Class.");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Class.");
                }

            }
            else
            {
                // Reached when either date string is empty; the message names whichever picker has
                // no date, or both.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }


        #region IReport
        public int ReportID { get; set; }
        /// <summary>
        /// Tells the host which report option set applies, as the integer value of
        /// Standard_Condition.
        /// </summary>
        public int ReportOptions()
        {
            return (int)Reports.Standard_Condition;
        }

        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // The print designer is opened in thermal mode and given three empty data objects.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Thermal.ToString());
            npd.PrintDesignProcess(new  EduMgmtAttendanceReportData(), new EduMgmtAttendanceReportData(), new EduMgmtAttendanceReportData(), PrintMode.Thermal.ToString());
        }
        public bool PrintReport()
        {
            // Receives both the built-in column list and the configured columns, which is null
            // when no StandardColumns were saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,_viewModel._summaryData,spOptions);
        }
        
        public bool EmailReport(XElement xele)
        {
            // Sends the same grid, summary data and columns that ExportReport uses; the xele
            // argument is not passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress((_menuItemId), dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chelper = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list, and reports
            // success whatever the helper does.
            chelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
            
        }
        public void ClearReport()
        {
            // Both dates are set to today before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model is created, so its class list is loaded and bound to the combo box
            // again, because View reads ComboCheckBoxClassList from the new view model.
            _viewModel = new EduMgmtAttendanceReportViewModel();
            _viewModel.ComboCheckBoxClassList = _viewModel.GetComboCheckBoxClassList();
            comboClass.ItemsSource = _viewModel.ComboCheckBoxClassList;
            // Clearing DataContext before setting it again forces the options panel to rebind to
            // the new summary data.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            // The grid source is removed before the list is cleared, so the grid is not left
            // showing a list that is being emptied.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only empties the grid; unlike ClearReportData, it keeps the view model and class
        /// selection.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot works on the built-in columns merged with the user's required columns, not on
            // the saved column configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same merged built-in columns as pivot, plus an empty data object for
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtAttendanceReportData());
        }
        public bool AdvPrintReport()
        {
            // Advanced print gets the built-in and configured column lists but, unlike
            // PrintReport, not this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
