/*
 * Shows a student fee balances report in a WPF user control: academic year and class filters pick
 * the data, and a configurable grid displays it. On construction, any saved layout is applied:
 * visible columns, coloured columns, formula columns, group-by keys and values, and row conditions
 * are kept in fields. If no layout is saved, the built-in column list is used. The View button
 * turns the filters into an XML request, computes Balance on each row, applies the saved
 * conditions and optional grouping, and binds the result to the grid. Print, export, email, pivot,
 * chart and layout saving pass the same grid, summary data and column XML to ConfigurationHelper.
 */
using DevExpress.Data;
using PrivoLia;
using GarlaRex.ControlFactory;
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
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for FeeBalancesReportUC.xaml
    /// </summary>
    public partial class FeeBalancesReportUC : UserControl, IReport
    {
        #region "Global Variable Declarations..."        

        /// <summary>
        /// Menu item this report was opened from; it supplies the menu id and name used for
        /// configuration lookup, printing, export and email.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the filter selections (_summaryData) and the academic year and class lists for the
        /// combo boxes. ClearReportData replaces it with a fresh instance, so the combos and
        /// spOptions are rebound there.
        /// </summary>
        private EduMgmtFeeManagementViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<EduMgmtFeeManagementReportData> classList;
        /// <summary>
        /// Collects the saved column elements that have a ColumnColor child. ApplyingConfiguration
        /// replaces it with a new "Columns" element, and it is applied as cell styles each time
        /// View is clicked.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ConfigurationHelper ch;
        /// <summary>
        /// Saved StandardColumns element, or null when no layout is saved; print calls pass it
        /// alongside the built-in list.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element; it is kept only when it has children, otherwise it stays
        /// null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved layout. Grouping runs only when valuesList is
        /// non-empty, so keys alone have no effect.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filters from the saved layout; they are applied after Balance is computed, so a
        /// condition can test Balance.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        private List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        public int ReportID { get; set; }
        #endregion
        #region "Construtctors..."
        public FeeBalancesReportUC(LandevelMenuItemData fmData)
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
            // Loaded before ApplyingConfiguration because every column-building path combines this
            // list with either the saved or the built-in columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Marks the grid with the menu id constant for this report.
            dynamicReport.dgReport.TransactionId = MenuItemId.StudentFeeBalancesReport;
            dynamicReport.Tag = _fmData;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Sets nothing up: InitializeComponent is not called and every helper field stays null, so
        /// only the other constructor gives a working report.
        /// </summary>
        public FeeBalancesReportUC()
        {
        }
        #endregion
        #region "Events..."
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed "1".
            e.Row.Header = Convert.ToString(e.Row.GetIndex() + 1);
        }
        /// <summary>
        /// Reads the saved layout for this menu item and walks its top-level children by name.
        /// Names other than StandardColumns, FormulaColumn, GroupByData and Conditions are ignored.
        /// If the saved data has children but none is StandardColumns, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement userQuarySave = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (userQuarySave != null && userQuarySave.HasElements)
            {
                foreach (XElement xele in userQuarySave.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child. A layout with two
                        // such children would process that first one twice and add its columns
                        // twice.
                        XElement ColXml = userQuarySave.Element("StandardColumns");
                        configColumnsListXEle = ColXml;
                        if (ColXml != null && ColXml.HasElements)
                        {
                            // The saved columns go to the helper together with
                            // userRequiredColumnsList, and the helper's result becomes the grid's
                            // columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ColXml.Elements().ToList()));
                            foreach (XElement Cele in ColXml.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for
                                // styling. Add copies an element that already has a parent, so
                                // ColXml itself is left unchanged.
                                if (Cele.Element("ColumnColor") != null && Cele.HasElements)
                                {
                                    colorsColumnXEle.Add(Cele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element exists but is empty, so the built-in list
                            // from GetColumnXElementList is used instead. Elements().Elements()
                            // goes from the root through StandardColumns to each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaEle1 = userQuarySave.Element("FormulaColumn");
                        if (FormulaEle1 != null && FormulaEle1.HasElements)
                        {
                            FormulaEle = FormulaEle1;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read from separate children. If either is absent,
                        // its list keeps its previous value, which is the empty list from the
                        // constructor.
                        foreach (XElement xeleData in xele.Elements())
                        {
                            if (xeleData.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleData);
                            }
                            else if (xeleData.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleData);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // gbh turns the Conditions element into a list of conditions.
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
        /// Builds the default layout: 21 Column elements, RNo 0 to 20, inside StandardColumns. The
        /// five amount columns (RNo 11 to 15) have Total, GroupSum and TotalSum set to 1. RNo 16 to
        /// 19 start hidden. Columns that carry a TypeId get the integer value of a MstTypeId member
        /// spliced into the markup in single quotes, which XML accepts. For example, Branch gets
        /// TypeId='&lt;(int)MstTypeId.BRANCH&gt;'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXMl = @" <ReportConfigurationData>
                                 <StandardColumns>
                                    <Column RNo=""0"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""0"" />
                                     <Column RNo=""1"" Binding=""VoucherNo"" ColumnName=""Voucher No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" />
                                     <Column RNo=""2"" Binding=""Branch"" ColumnName=""Branch"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""0"" TypeId = " + "'" + ((int)MstTypeId.BRANCH).ToString() + "'" + @" />
                                    <Column RNo=""3"" Binding=""AdmissionNo"" ColumnName=""Admission No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                    Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                    PivotType=""2"" />
                                    <Column RNo=""4"" Binding=""RollNo"" ColumnName=""Roll No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                    Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                    PivotType=""2"" />
                                    <Column RNo=""5"" Binding=""Student"" ColumnName=""Student Name"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""1"" />
                                     <Column RNo=""6"" Binding=""StdClass"" ColumnName=""Class"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.CLASS).ToString() + "'" + @"/>
                                    <Column RNo=""7"" Binding=""Section"" ColumnName=""Section"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.SECTION).ToString() + "'" + @"/>
                                    <Column RNo=""8"" Binding=""Remarks"" ColumnName=""Remarks"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" />
                                     <Column RNo=""9"" Binding=""FeeStructure"" ColumnName=""Fee Structure"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.FEESTRUCTURE).ToString() + "'" + @"/>
                                     <Column RNo=""10"" Binding=""FeeComponent"" ColumnName=""Fee Component"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.FEECOMPONENT).ToString() + "'" + @"/>
                                     <Column RNo=""11"" Binding=""FeeAmount"" ColumnName=""Fee Amount"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""
                                    Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0""
                                    PivotType=""3"" />
                                    <Column RNo=""12"" Binding=""LateFeeAmount"" ColumnName=""Late Fee Amount"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""
                                    Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0""
                                    PivotType=""2"" />
                                    <Column RNo=""13"" Binding=""ReceivedAmount"" ColumnName=""Received Amount"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""
                                    Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0""
                                    PivotType=""2"" />
                                    <Column RNo=""14"" Binding=""Disc"" ColumnName=""Disc Amount"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""
                                    Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0""
                                    PivotType=""2"" />
                                    <Column RNo=""15"" Binding=""Balance"" ColumnName=""Balance"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""
                                    Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0""
                                    PivotType=""3"" />
                                    <Column RNo=""16"" Binding=""RefBillNo"" ColumnName=""Ref Bill No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" />
                                    <Column RNo=""17"" Binding=""RefBillDate"" ColumnName=""Ref Bill Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""1""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" />
                                     <Column RNo=""18"" Binding=""VoucherType"" ColumnName=""Voucher Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.VOUCHERTYPE).ToString() + "'" + @"/>
                                    <Column RNo=""19"" Binding=""Executive"" ColumnName=""Executive"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" TypeId = " + "'" + ((int)MstTypeId.EXECUTIVE).ToString() + "'" + @"/>
                                     <Column RNo=""20"" Binding=""LineInfo"" ColumnName=""Line Info"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""
                                     Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""
                                     PivotType=""2"" />
                                </StandardColumns>
                             </ReportConfigurationData> 
                             ";
            // The string is parsed again on every call, so each caller receives a separate
            // XElement tree; the print, export, pivot and chart handlers call this more than once.
            return XElement.Parse(strXMl);
        }
        #endregion
        #region "Methods..."
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles from the coloured columns are applied before the data is fetched and
            // bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Builds the request, fetches rows, then post-processes them in a fixed order: Balance,
        /// conditions, grouping, binding. Reordering would let conditions or grouping see stale
        /// Balance values.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            XElement xElement = new XElement("ReportData");
            XElement AYId;
            // An Id above zero means one year was chosen. Otherwise one Options element per listed
            // year is sent, so "no selection" requests every year.
            if (_viewModel._summaryData.StudentAcademicYear.Id > 0)
            {
                XElement xclass = new XElement("Options",
                                            new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id));
                xElement.Add(xclass);
            }
            else
            {
                foreach (CommonMstData obj in _viewModel.AcademicYearList)
                {
                    XElement xclass = new XElement("Options",
                                                new XAttribute("AcademicYearId", obj.Id));
                    xElement.Add(xclass);
                }
            }
            // Same rule for class. For example, year 3 selected and no class with ClassList ids 1
            // and 2 gives <ReportData><Options AcademicYearId="3"/><Options ClassId="1"/><Options
            // ClassId="2"/><UserData UserId="…"/></ReportData>.
            if (_viewModel._summaryData.StudentClass.Id > 0)
            {
                XElement xclass = new XElement("Options",
                                            new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id));
                xElement.Add(xclass);
            }
            else
            {
                foreach (CommonMstData obj in _viewModel.ClassList)
                {
                    XElement xclass = new XElement("Options",
                                                new XAttribute("ClassId", obj.Id));
                    xElement.Add(xclass);
                }
            }
            // The logged-in user id is always appended last, after the filter elements.
            AYId = new XElement("UserData",
                                           new XAttribute("UserId", LoginUserSession._userId));
            xElement.Add(AYId);
            // The stored function is called with the transaction type for fee balances, and the
            // untyped result is cast to EduMgmtFeeManagementReportData.
            var reportData = dch.GetReportDataList(SPName.fn_SIntReports.ToString(),
                                xElement, TransType.SIS_FEE_BALANCES.ToString(), new
                                EduMgmtFeeManagementReportData()).Cast<
                                EduMgmtFeeManagementReportData>().ToList();
            if (reportData != null && reportData.Count > 0)
            {
                // Select is used only for its side effect; ToList forces it to run on every row.
                // Each row's Balance is overwritten. Example: fee 1000 plus late fee 50, minus
                // received 700 plus discount 100, gives 1050 − 800 = 250.
                reportData.Select(x =>
                {
                    x.Balance = (x.FeeAmount + x.LateFeeAmount) - (x.ReceivedAmount + x.Disc);
                    return x;
                }).ToList();
                if (conditionsList.Count > 0)
                {
                    // user should have written conditions with correct spellings.
                    reportData = gbh.GetConditionsDataList(reportData, conditionsList).Cast<
                                  EduMgmtFeeManagementReportData>().ToList();
                }
                // if keyslist and valueslist are not equals to null. then we have to do process of pivoting...
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    // Runs when valuesList has entries and keysList is not null, even if keysList
                    // is empty; the grouped rows replace the detail rows.
                    reportData = gbh.GroupingTheGivenListByUsingKeysAndValues(reportData, keysList, valuesList, new
                           EduMgmtFeeManagementReportData()).Cast<
                           EduMgmtFeeManagementReportData>().ToList();
                }
                classList = reportData;
                // Clearing ItemsSource first makes the grid drop its old rows before the new list
                // is attached.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                // Reached only when conditions or grouping removed all rows; the grid is emptied
                // but the filter selections stay.
                if (classList.Count == 0)
                {
                    // Indicates that data does not have any rows.. 
                    // then we are using below method to clear the old data if we are using repeative data.
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                // No rows came back at all, so the filters, combo boxes and grid are all reset to
                // a fresh state.
                ClearReportData();
            }
        }
        /// <summary>
        /// Returns a fixed value to the IReport caller.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Returns true without doing any work; the data loads only through the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Print design runs with PrintMode.ALL and empty EduMgmtFeeManagementReportData
            // instances as the sample objects.
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId,
                PrintMode.ALL.ToString());
            printDesignHelper.PrintDesignProcess(new EduMgmtFeeManagementReportData(),
                new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(),
                PrintMode.ALL.ToString());
        }
        public bool PrintReport()
        {
            // Passes both the built-in column list and the saved StandardColumns, along with the
            // formula columns, summary data and options panel. The helper's result is returned as
            // is.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, this.GetColumnXElementList(),
                FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with _summaryDataSource and the built-in column list; the menu item
            // name is passed in as the title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
                _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// The xele argument is not passed on; the email call uses the same inputs as the export.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress
                (_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the layout from the grid's current state, with the built-in list as the reference;
        /// it returns true whatever happens inside the helper.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData,
              this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// Creating a new view model discards the filter selections. DataContext is set to null
        /// first so bindings on spOptions refresh even though a new object follows. SelectedIndex
        /// -1 leaves both combos empty, and clearing classList empties the list the grid was bound
        /// to.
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
        /// Used to clear the ItemSource of ReportGrid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Unlike ClearReportData, this leaves the filters and view model untouched.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot gets the grid's column set, built the same way as when no layout is saved,
            // together with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart receives the same inputs as pivot plus an empty row instance for the data
            // type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new
                EduMgmtFeeManagementReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print receives the built-in columns and the saved StandardColumns, but not
            // FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, this.GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
