/*
 * A WPF report panel that loads academic report rows for a chosen date range and shows them in a
 * DevExpress grid, as one implementation of IReport. The constructor reads the saved report
 * configuration once; that sets the grid columns and fills the condition, group-by, formula and
 * colour state. Each View click then reuses that state to filter, group and compute the fetched
 * rows before binding them. Pivot, chart, print, export, email and layout saving hand the grid,
 * the summary data and the built-in column XML to the helpers. Everything depends on the
 * constructor that takes menu item data having run first.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for IssueBonafiedReportUC.xaml
    /// </summary>
    public partial class IssueBonafiedReportUC : UserControl, IReport
    {
     #region Fields

        /// <summary>
        /// Menu item data passed in by the host. It feeds every configuration lookup and is also
        /// stored as the report control's Tag.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data that the options panel binds to. ClearReportData replaces it with
        /// a new instance, so keep no lasting references to the old one.
        /// </summary>
        private PrivoLia.EduMgmtAcademicViewModel _viewModel;
        private System.Collections.Generic.Dictionary<string, string> filterDict;
        /// <summary>
        /// The rows last bound to the grid. A successful view replaces it with the processed list,
        /// and ClearReportData empties it.
        /// </summary>
        private List<PrivoLia.EduMgmtAcademicReportData> classList;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        /// <summary>
        /// The saved FormulaColumn element. It is set only when that element has children, and null
        /// means the view skips the formula step.
        /// </summary>
        private System.Xml.Linq.XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved GroupByData. Grouping runs only if valuesList is also
        /// non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Saved row conditions. They start empty, so the filter step is skipped unless a
        /// Conditions element was loaded.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none. The advanced
        /// print call passes it alongside the built-in defaults.
        /// </summary>
        private System.Xml.Linq.XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// The user's required columns for this menu item. They are merged into whichever column
        /// list is used, whether saved or built in.
        /// </summary>
        private System.Collections.Generic.List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private GarlaRex.MSGHelper msh;
        /// <summary>
        /// ApplyingConfiguration replaces this initial element with a fresh "Columns" element that
        /// holds only the columns carrying a ColumnColor child.
        /// </summary>
        System.Xml.Linq.XElement colorsColumnXEle = new System.Xml.Linq.XElement("ColumnsData");
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters here. The helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration uses them. The panel is bound only after configuration has run.
        /// Tag is set last so that it points at the colour element ApplyingConfiguration just
        /// built, not at the field's initial one.
        /// </summary>
        public IssueBonafiedReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new PrivoLia.EduMgmtAcademicViewModel();
            classList = new List<PrivoLia.EduMgmtAcademicReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new GarlaRex.MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = TalleTor.LandevelEnums.MenuItemId.IssueBonafideCertificates;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Runs no initialisation. InitializeComponent and the helper fields are set only by the
        /// constructor that takes menu item data.
        /// </summary>
        public IssueBonafiedReportUC()
        {
        }
        #endregion

        #region Methods

        #region Configuration

        /// <summary>
        /// Adds the grid columns and loads the condition, group-by, formula and colour state from
        /// the saved configuration. When there is no configuration, or when it has no usable
        /// StandardColumns, the built-in columns from GetColumnXElementList are used instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var tempXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a new colour collection on each call, so columns collected earlier are not
            // kept.
            colorsColumnXEle = new XElement("Columns");
            if (tempXEle != null && tempXEle.HasElements)
            {
                foreach (var item in tempXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var tempColumnXele = tempXEle.Element("StandardColumns");
                        configColumnsListXEle = tempColumnXele;
                        if (tempColumnXele != null && tempColumnXele.HasElements)
                        {
                            // The saved column list decides the grid layout. The built-in defaults
                            // are used when StandardColumns is empty or missing.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tempColumnXele.Elements().ToList()));
                            foreach (var childItem in tempColumnXele.Elements())
                            {

                                // Only columns that declare a ColumnColor child are collected.
                                // btnView_Click later passes them to AssignCellStyle.
                                if (childItem.Element("ColumnColor") != null && childItem.HasElements)
                                {
                                    colorsColumnXEle.Add(childItem);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns is present but empty. The path goes from the root
                            // through StandardColumns to its Column children, giving the 23
                            // built-in columns (RNo 0 to 22) merged with the user's required
                            // columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().SelectMany(x => x.Elements()).ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var tempFormulaXEle = tempXEle.Element("FormulaColumn");
                        if (tempFormulaXEle != null && tempFormulaXEle.HasElements)
                        {
                            FormulaEle = tempFormulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var childItem in item.Elements())
                        {
                            if (childItem.Name.ToString().Equals("GroupByKeys"))
                            {

                                // A later GroupByKeys element in the same GroupByData overwrites
                                // an earlier one, and the same holds for GroupByValues.
                                keysList = gbh.GetKeysList(childItem);
                            }
                            else if (childItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(childItem);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
                // The loop never reached the StandardColumns branch, so without this check the
                // grid would get no columns.
                if (tempXEle.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().SelectMany(x => x.Elements()).ToList()));
                }
            }
            else
            {
                // There is no configuration, or it is empty, so the built-in columns apply and the
                // lists keep their empty starting values.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().SelectMany(x => x.Elements()).ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in column definitions anew on every call, so each caller gets its own
        /// tree; btnPivot_Click calls it twice. Eight columns take a TypeId from the integer value
        /// of a MstTypeId enum member. Nine columns (RNo 7 and 15 to 22) have IsHidden='1', which
        /// leaves 14 with IsHidden='0'.
        /// </summary>
        public System.Xml.Linq.XElement GetColumnXElementList()
        {
            var StrXML = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='DOJ' ColumnName='DOJ' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchSetup).ToString() + @"' /><Column RNo='4' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYear).ToString() + @"'/><Column RNo='5' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='StdClass' ColumnName='Current Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentClass).ToString() + @"'/><Column RNo='7' Binding='Description' ColumnName='ClassDescription' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='8' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Sections).ToString() + @"'/><Column RNo='9' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='JoiningClass' ColumnName='Joining Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StudentClass).ToString() + @"'/><Column RNo='12' Binding='SecondLanguage' ColumnName='Second Language' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SecondLanguage).ToString() + @"'/><Column RNo='13' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee).ToString() + @"'/><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherType).ToString() + @"'/><Column RNo='18' Binding='ToClassGroup' ColumnName='To Class Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='19' Binding='WayBill' ColumnName='WayBill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='20' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='21' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='22' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return System.Xml.Linq.XElement.Parse(StrXML);
        }

        #endregion

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied from the colour columns before the data is loaded and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches rows for the selected dates, then filters them by the saved conditions, groups
        /// them, applies formulas and binds the result. When a date is missing it shows a prompt
        /// and leaves the grid unchanged.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings in the summary data, which the options panel binds to, must be
            // non-empty before anything is fetched.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var ReportFilterXElement= _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Bonafied), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                // The empty report data instance is passed into the fetch, and the untyped result
                // is cast back to that row type.
                var listgrid = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.Convert.ToString(), ReportFilterXElement, TalleTor.LandevelEnums.TransType.EduMgmt_BonafiedReport.ToString(), new PrivoLia.EduMgmtAcademicReportData()).Cast<PrivoLia.EduMgmtAcademicReportData>().ToList();

                // A null or empty result resets the view model and empties the grid rather than
                // leaving stale rows in it.
                if (listgrid != null && listgrid.Count > 0)
                {
                    // The conditions filter comes first, so grouping and formulas only see the
                    // rows that pass.
                    if (conditionsList.Count > 0)
                    {
                        listgrid = gbh.GetConditionsDataList(listgrid, conditionsList).Cast<PrivoLia.EduMgmtAcademicReportData>().ToList();
                    }

                    // keysList must not be null, but it may be empty. Grouping needs at least one
                    // value name.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        listgrid = gbh.GroupingTheGivenListByUsingKeysAndValues(listgrid, keysList, valuesList, new PrivoLia.EduMgmtAcademicReportData()).Cast<PrivoLia.EduMgmtAcademicReportData>().ToList();
                    }

                    if (FormulaEle != null)
                        listgrid.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                    classList = listgrid;

                    // Clearing the source before the new list is assigned makes the grid drop the
                    // previous rows first.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering or grouping can remove every fetched row. In that case the grid
                    // source is cleared again.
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
                // The prompt is chosen from the pickers. If neither has a date, both are asked
                // for. If From has a date, To is asked for. Otherwise only From is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exclamation, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exclamation, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exclamation, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in columns merged with the required columns, not
            // from the saved StandardColumns. It also gets the current grid, the summary data and
            // the formula element.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().SelectMany(x => x.Elements()).ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Follows the pivot call, and adds an empty row instance, as the data fetch does.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().SelectMany(x => x.Elements()).ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PrivoLia.EduMgmtAcademicReportData());

        }

        #endregion



        #region IReport_Mandatory_Methods

        public bool AdvPrintReport()
        {
            // Passes both the built-in columns and the saved column element, which may be null.
            // The result is returned unchanged.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Display the second option in the Advance options
            return (int)TalleTor.Rules.ReportOption.Report;
        }

        /// <summary>
        /// Always reports success without loading anything; rows are fetched only through the View
        /// button.
        /// </summary>
        public bool ViewReport()
        {
            return true; ;
        }

        public void PrintDesign()
        {
            // The print design is keyed by this menu item in Report mode.
            GarlaRex.Helpers.NewPrintDesignHelper printDesignHelper = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Report.ToString());

            // Empty row instances are passed in each of the three row arguments.
            printDesignHelper.PrintDesignProcess(new PrivoLia.EduMgmtAcademicReportData(), new PrivoLia.EduMgmtAcademicReportData(), (new PrivoLia.EduMgmtAcademicReportData()), ValdaVio.PrintMode.Report.ToString());
        }

        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the summary data source and data, the built-in columns, the
            // formula element and the menu item name. The returned string comes straight from the
            // helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,_viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            // The incoming element is not passed on. The export is built from the same inputs as
            // ExportReport plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,_viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against this menu item and always returns true. A
            // saved layout takes effect only on the next construction, when ApplyingConfiguration
            // runs.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops the summary and filter state, and the options panel is
            // rebound to its summary data.
            _viewModel = new PrivoLia.EduMgmtAcademicViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            // The grid is detached before the list is emptied, so it does not keep showing the
            // list being cleared.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        #endregion


    }
}
