/*
 * Runs a fee receivables report screen. The constructor reads the saved report configuration to
 * set up grid columns, colored columns, the formula column, grouping keys and values, and filter
 * conditions, then binds the academic year and class pickers. Clicking View turns the chosen
 * academic year and class, or every listed one, plus the logged-in user id into an XML request,
 * loads rows through GetReportDataList, filters and groups them by the stored configuration, and
 * binds them to the grid. The print, export, email, pivot, chart and layout members pass the grid,
 * the summary data and the built-in column list from GetColumnXElementList to helper calls.
 */
using GarlaRex.Helpers;
using PrivoLia;
using BrivaVio;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using FenlaTra;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Rules;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for FeeReceivablesReportUC.xaml
    /// </summary>
    public partial class FeeReceivablesReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; its MenuItemId selects the saved configuration,
        /// and it is also stored as the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the filter selections (_summaryData) and the picker lists; ClearReportData
        /// replaces it with a new instance, so the controls must be rebound after that.
        /// </summary>
        EduMgmtFeeManagementViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows currently bound to the grid after filtering and grouping.
        /// </summary>
        List<EduMgmtFeeManagementReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; it is passed
        /// as is to the print, export, email, pivot and chart calls.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values start as empty lists, and grouping runs only when valuesList
        /// has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which collects the
        /// configured columns that carry a ColumnColor child for AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Row conditions read from the configuration; when the list is empty, rows are not
        /// filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element of the saved configuration, or null when there is none; used
        /// by PrintReport and AdvPrintReport.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Loaded before ApplyingConfiguration runs, because every column setup passes it to
        /// GetUserRequiredColumnsWithDefaultColumns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
       

        public FeeReceivablesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();

            _viewModel = new EduMgmtFeeManagementViewModel();
            classList = new List<EduMgmtFeeManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Must come before ApplyingConfiguration, which builds the grid columns from this
            // list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Replaces colorsColumnXEle, so the Tag assignment at the end of the constructor gets
            // the rebuilt element and not the initial one.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Tags the grid with the fee receivable menu item id.
            dynamicReport.dgReport.TransactionId = MenuItemId.FeeReceivable;
            dynamicReport.Tag = _fmData;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field at its default and builds no visual tree; the other members expect
        /// the setup done by the menu-item constructor.
        /// </summary>
        public FeeReceivablesReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header; for example, the row at index 0 is
            // labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Walks the top-level children of the saved configuration and fills the column, color,
        /// formula, grouping and condition state. When there is no configuration, or it has no
        /// child elements, the grid gets the built-in default columns instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement firstoInEle in configXele.Elements())
                {
                    if (firstoInEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns element by name, not the element the
                        // loop is currently on, and keeps it for printing.
                        XElement stdcolsXele = configXele.Element("StandardColumns");
                        configColumnsListXEle = stdcolsXele;
                        if (stdcolsXele != null && stdcolsXele.HasElements)
                        {
                            // Adds the configured columns merged with the user-required ones, then
                            // keeps each column that has a ColumnColor child so its cell color can
                            // be applied.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdcolsXele.Elements().ToList()));
                            foreach (XElement secondoInEle in stdcolsXele.Elements())
                            {
                                if (secondoInEle.Element("ColumnColor") != null && secondoInEle.HasElements)
                                {
                                    colorsColumnXEle.Add(secondoInEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns.
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the 14 Column elements (RNo 0 to 13).
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (firstoInEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = configXele.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (firstoInEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other children of
                        // GroupByData are ignored.
                        foreach (XElement secondoInEle in firstoInEle.Elements())
                        {
                            if (secondoInEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(secondoInEle);
                            }
                            else if (secondoInEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(secondoInEle);
                            }
                        }
                    }
                    else if (firstoInEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(firstoInEle);
                    }
                }
            }
            else
            {
                // Same default-column path as an empty StandardColumns element.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the built-in column layout from an XML string and returns a new tree on each
        /// call. The Branch, Academic Year, Class, Section, Fee Structure and Fee Component columns
        /// carry a TypeId taken from MstTypeId. Only FeeAmount is marked for totals and group sums.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string configurationFileData = " <ReportConfigurationData> " +
                                          "<StandardColumns>" +
                                          "<Column RNo='0' Binding='VoucherNo' ColumnName='VoucherNo' Caption='Voucher No' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                          "<Column RNo='1' Binding='MenuItemName' ColumnName='MenuItemName' Caption='MenuItem Name' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                          "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/>" +
                                          "<Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AcademicYear).ToString() + "'/>" +
                                          "<Column RNo='4' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                          "<Column RNo='5' Binding='Father' ColumnName='Father' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                          "<Column RNo='6' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                          "<Column RNo='7' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                          "<Column RNo='8' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class).ToString() + "'/>" +
                                          "<Column RNo='9' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Section).ToString() + "'/>" +
                                           "<Column RNo='10' Binding='FeeStructure' ColumnName='Fee Structure' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FeeStructure).ToString() + "'/>" +
                                          "<Column RNo='11' Binding='FeeComponent' ColumnName='Fee Component' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.FeeComponent).ToString() + "'/>" +
                                          "<Column RNo='12' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                          "<Column RNo='13' Binding='FeeAmount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                          "</StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(configurationFileData);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Applies the colored cell styles before new rows are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds the request XML from the current filters. A selected id greater than zero sends
        /// just that id; otherwise one Options element is sent for each entry in the picker list.
        /// For example, year 3 selected and no class chosen with classes 5 and 6 listed gives
        /// Options AcademicYearId=3, Options ClassId=5, Options ClassId=6, then UserData with the
        /// login user id.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            XElement ReportDataSp = new XElement("ReportData");
            if (_viewModel._summaryData.StudentAcademicYear.Id > 0)
            {
                XElement OptionsEle0 = new XElement("Options", new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id));
                ReportDataSp.Add(OptionsEle0);
            }
            else
            {
                foreach (CommonMstData cmd in _viewModel.AcademicYearList)
                {
                    XElement OptionsEle0 = new XElement("Options", new XAttribute("AcademicYearId", cmd.Id));
                    ReportDataSp.Add(OptionsEle0);
                }
            }
            if (_viewModel._summaryData.StudentClass.Id > 0)
            {
                XElement OptionsEle0 = new XElement("Options", new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id));
                ReportDataSp.Add(OptionsEle0);
            }
            else
            {
                foreach (CommonMstData cmd in _viewModel.ClassList)
                {
                    XElement OptionsEle0 = new XElement("Options", new XAttribute("ClassId", cmd.Id));
                    ReportDataSp.Add(OptionsEle0);
                }
            }
            XElement UserEle = new XElement("UserData",
                                                new XAttribute("UserId", LoginUserSession._userId)
                                                );
            ReportDataSp.Add(UserEle);
            #region calling Dynamic Report stored procedure logic
            // Runs the EduMgmtFeeManagementDynamicReportSP procedure with the request XML and
            // casts each returned item to the report row type.
            List<EduMgmtFeeManagementReportData> reportDataList = dch.GetReportDataList(SPName.EduMgmtFeeManagementDynamicReportSP.ToString(), ReportDataSp,
                                                        TransType.EduMgmtFeeManagementReport.ToString(), new EduMgmtFeeManagementReportData())
                                                        .Cast<EduMgmtFeeManagementReportData>().ToList();

            #endregion
            if (reportDataList != null && reportDataList.Count > 0)
            {
                // Filtering comes before grouping, so grouping sees only the rows that meet the
                // conditions.
                if (conditionsList.Count > 0)
                {
                    reportDataList = gbh.GetConditionsDataList(reportDataList, conditionsList).Cast<EduMgmtFeeManagementReportData>().ToList();
                }
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    reportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataList, keysList, valuesList, new EduMgmtFeeManagementReportData()).Cast<EduMgmtFeeManagementReportData>().ToList();
                }
                classList = reportDataList;

                // Clearing ItemsSource first makes the grid drop its old binding before the new
                // list is attached. The total summary is then recalculated from the new rows.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgReport.UpdateTotalSummary();
                // Conditions or grouping can leave no rows even though the procedure returned
                // some; the grid is then emptied and the filter selections are kept.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {

                // A null or empty result resets the filters and pickers as well as the grid.
                ClearReportData();
            }


        }

        public int ReportID { get; set; }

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
            // Runs the print design in preview mode with three empty row objects.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.Preview.ToString());
            npd.PrintDesignProcess(new EduMgmtFeeManagementReportData(),
                                           new EduMgmtFeeManagementReportData(),
                                           new EduMgmtFeeManagementReportData(),
                                           PrintMode.Preview.ToString());
        }

        public bool PrintReport()
        {
            // Passes the built-in column list together with the configured StandardColumns
            // element, which is null when none is saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the header and summary values; the file name part comes from
            // the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used; the email call is built from the same inputs as the
            // export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            // Saves the grid's current layout against this menu item, using the built-in columns
            // as the reference set; it returns true without checking the result.
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        #region Clearing and Refreshing the Report methods
        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, so the DataContext is set to null and then rebound, and both
        /// pickers are pointed at the new lists. SelectedIndex -1 leaves no academic year or class
        /// chosen. The grid is detached before classList is cleared, so it no longer holds the old
        /// rows.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new EduMgmtFeeManagementViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboAcademicYear.SelectedIndex = -1;
            comboClass.SelectedIndex = -1;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only detaches the grid from its rows; the filter selections and classList are kept.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets its columns from the built-in list merged with the user-required
            // ones, not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column list as the pivot and adds an empty row object for the chart
            // call.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtFeeManagementReportData());
        }
        public bool AdvPrintReport()
        {
            // Advanced print receives the configured StandardColumns element, which can be null,
            // alongside the built-in columns.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
