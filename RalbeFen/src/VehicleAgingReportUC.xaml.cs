/*
 * Runs an aging report as a WPF user control. It sends an as-at date and up to five age boundaries
 * to a stored procedure, binds the returned rows to a configurable grid, and hands printing,
 * export, email, pivot and chart work to ConfigurationHelper. The constructor picks three-age or
 * five-age mode from the menu item's Tag and builds the matching grid columns. The shared
 * _summaryData object is the options panel's DataContext, supplies the age boundaries, and carries
 * the ThreeAges/FiveAges flag that later calls use to choose a column list. Toggling the five-ages
 * radio button stores the new mode in Tag and asks the main window to show the menu item again.
 */
namespace RalbeFen
{
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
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
    using System.Windows.Input;
    using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

    public partial class VehicleAgingReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this screen was opened for. Its Tag selects the age mode in ApplyConfiguration
        /// and is written again by RefreshTheCurrentScreen, and its id and name are passed to the
        /// print, export and email helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;

        private int _menuItemId;

        private ConfigurationHelper ch;

        private TrailVersionHelper tvh;

        private DataConnHelper dch;

        private MSGHelper msh;

        private XElement configColumnsListXEle;

        private XElement FormulaEle = new XElement("Formula");

        private List<string> keysList;

        private List<string> valuesList;

        private List<ReportConfigConditionsData> conditionsList;

        private ReportConfigGroupByHelper gbh;

        /// <summary>
        /// One object shared by the options panel (as DataContext), the age validation, the query
        /// parameters and every print, export and email call. Its ThreeAges flag decides which
        /// column list those calls use.
        /// </summary>
        private VehicleAgingReportData _summaryData;

        /// <summary>
        /// One-element list holding _summaryData, so the export and email helpers receive the
        /// summary as a collection.
        /// </summary>
        private List<VehicleAgingReportData> summaryDataSource;

        /// <summary>
        /// Rows currently bound to the grid. After a View it is the same list object as filterList,
        /// so clearing it also empties filterList.
        /// </summary>
        private List<VehicleAgingReportData> classList;

        private List<XElement> userRequiredColumnsList;

        private Dictionary<string, string> filterDict;

        private List<VehicleAgingReportData> filterList;

        /// <summary>
        /// True only when ApplyConfiguration chose five-age mode. It selects the five-boundary
        /// validation and the five-age query type, and it keeps the radio button's Checked handler
        /// from reopening a screen that is already in five-age mode.
        /// </summary>
        bool fiveAgesClick = false;

        /// <summary>
        /// Builds the helpers and collections before ApplyConfiguration runs, because that method
        /// writes flags into _summaryData. spOptions gets its DataContext before the columns and
        /// key handlers are set up.
        /// </summary>
        public VehicleAgingReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            filterDict = new Dictionary<string, string>();
            _summaryData = new VehicleAgingReportData();
            summaryDataSource = new List<VehicleAgingReportData>();
            summaryDataSource.Add(_summaryData);
            classList = new List<VehicleAgingReportData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binding the options panel to the same object that PrintReport, ExportReport and the
            // query read keeps the age boxes and the report parameters in step.
            spOptions.DataContext = _summaryData;

            ApplyConfiguration();
            KeyEvents();
        }

        /// <summary>
        /// Wires focus, key and text-input handlers for the five age boxes. Only txtAge1 gets a
        /// PreviewKeyDown handler.
        /// </summary>
        private void KeyEvents()
        {
            txtAge1.GotFocus += new RoutedEventHandler(txtAge1_GotFocus);
            txtAge2.GotFocus += new RoutedEventHandler(txtAge2_GotFocus);
            txtAge3.GotFocus += new RoutedEventHandler(txtAge3_GotFocus);
            txtAge4.GotFocus += new RoutedEventHandler(txtAge4_GotFocus);
            txtAge5.GotFocus += new RoutedEventHandler(txtAge5_GotFocus);

            txtAge1.PreviewKeyDown += new KeyEventHandler(txtAge1_PreviewKeyDown);

            txtAge1.PreviewTextInput += new TextCompositionEventHandler(txtAge1_PreviewTextInput);
            txtAge2.PreviewTextInput += new TextCompositionEventHandler(txtAge2_PreviewTextInput);
            txtAge3.PreviewTextInput += new TextCompositionEventHandler(txtAge3_PreviewTextInput);
            txtAge4.PreviewTextInput += new TextCompositionEventHandler(txtAge4_PreviewTextInput);
            txtAge5.PreviewTextInput += new TextCompositionEventHandler(txtAge5_PreviewTextInput);
        }

        private void txtAge5_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled is true when the typed text starts with a non-digit, which discards that
            // input, so only digits reach the box.
            e.Handled = AllAreValidNumericValues(e.Text);
            // The emptiness test reads txtAge1. When that box is empty, this box is set to "0".
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge5.Text = "0";
            }
        }

        private void txtAge4_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge4.Text = "0";
            }
        }

        private void txtAge3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge3.Text = "0";
            }
        }

        private void txtAge2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge2.Text = "0";
            }
        }

        private void txtAge1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge1.Text = "0";
            }
        }

        /// <summary>
        /// Returns true to mean "reject". It looks at the first character only: "5" gives false,
        /// "a" gives true, and "5a" gives false because the loop returns after one character. Empty
        /// text gives false.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (!Char.IsNumber(c))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs before any key is processed, so an empty first age box becomes "0" before the key
        /// acts on it.
        /// </summary>
        private void txtAge1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrEmpty(txtAge1.Text))
            {
                txtAge1.Text = "0";
            }
        }

        /// <summary>
        /// Selecting all on focus means the next digit typed replaces the whole value instead of
        /// being appended.
        /// </summary>
        private void txtAge5_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge5.SelectAll();
        }

        private void txtAge4_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge4.SelectAll();
        }

        private void txtAge3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge3.SelectAll();
        }

        private void txtAge2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge2.SelectAll();
        }

        private void txtAge1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAge1.SelectAll();
        }

        /// <summary>
        /// Only the XAML is initialised here. No helpers, lists or summary object are created, and
        /// ApplyConfiguration and KeyEvents do not run.
        /// </summary>
        public VehicleAgingReportUC()
        {
            InitializeComponent();
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header is "1" and the tenth row's header
            // is "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Column list for three-age mode: eleven columns ending in Age1 through Age4. HSN is
        /// hidden and the quantity, value and age columns are summed per group and in total.
        /// SaveConfigSettings, pivot and chart always use this list.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xele = "<ReportConfigurationData> <StandardColumns>";
            xele += "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />";
            xele += "<Column RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='2' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='3' Binding='VehicleModel' ColumnName='Vehicle Model' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />";
            xele += "<Column RNo='4' Binding='HSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>";
            xele += "<Column RNo='5' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />";
            xele += "<Column RNo='6' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='7' Binding='Age1' ColumnName='Age1' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='8' Binding='Age2' ColumnName='Age2' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='9' Binding='Age3' ColumnName='Age3' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='10' Binding='Age4' ColumnName='Age4' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += " </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xele);
        }

        /// <summary>
        /// Same columns as the three-age list, plus Age5 and Age6 (RNo 11 and 12), giving six age
        /// columns in total.
        /// </summary>
        public XElement GetColumnXElementListForFiveAges()
        {
            string xele = "<ReportConfigurationData> <StandardColumns>";
            xele += "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />";
            xele += "<Column RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='2' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='3' Binding='VehicleModel' ColumnName='Vehicle Model' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />";
            xele += "<Column RNo='4' Binding='HSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>";
            xele += "<Column RNo='5' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />";
            xele += "<Column RNo='6' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='7' Binding='Age1' ColumnName='Age1' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='8' Binding='Age2' ColumnName='Age2' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='9' Binding='Age3' ColumnName='Age3' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='10' Binding='Age4' ColumnName='Age4' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='11' Binding='Age5' ColumnName='Age5' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += "<Column RNo='12' Binding='Age6' ColumnName='Age6' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />";
            xele += " </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xele);
        }

        /// <summary>
        /// Tag null or true selects three ages and Tag false selects five ages. Only the five-age
        /// branch sets fiveAgesClick and reveals the extra age input panels.
        /// </summary>
        void ApplyConfiguration()
        {
            if (_fmData.Tag != null)
            {
                if (Convert.ToBoolean(_fmData.Tag))
                {
                    _summaryData.ThreeAges = 1;
                    dynamicReport.AddDataGridColumns(GetColumnXElementList());
                }
                else
                {
                    fiveAgesClick = true;
                    _summaryData.FiveAges = 1;
                    dynamicReport.AddDataGridColumns(GetColumnXElementListForFiveAges());
                    spAge4.Visibility = Visibility.Visible;
                    spAge5.Visibility = Visibility.Visible;
                }
            }
            else
            {
                _summaryData.ThreeAges = 1;
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
            // Tag is cleared once it has been read, so a later construction with no new Tag falls
            // back to three ages.
            _fmData.Tag = null;
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // The three-age column list is passed here whatever mode is active.
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public int ReportOptions()
        {
            return 1;
        }

        public int ReportID
        {
            get;
            set;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper design = new NewPrintDesignHelper(_menuItemId, PrintMode.ALL_PAGES.ToString());
            // Three new, empty data objects are passed as the data for the print design.
            design.PrintDesignProcess(new VehicleAgingReportData(), new VehicleAgingReportData(), new VehicleAgingReportData(), PrintMode.ALL_PAGES.ToString());
        }

        public bool PrintReport()
        {
            // A ThreeAges value other than 1, including five-age mode, selects the six-age-column
            // list.
            if (_summaryData.ThreeAges == 1)
            {
                return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
            }
            else
            {
                return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementListForFiveAges(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
            }
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Export uses the column list that matches the current mode. summaryDataSource holds the single
        /// _summaryData object used for the header and summary values.
        /// </summary>
        public string ExportReport()
        {
            // Passes the same FormulaEle and spOptions panel that printing uses, so exported
            // header values come from the options the user set.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, summaryDataSource, _summaryData.ThreeAges == 1 ? GetColumnXElementList() : GetColumnXElementListForFiveAges(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not used. Emailing uses the column list that matches the current mode.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, summaryDataSource, _summaryData.ThreeAges == 1 ? GetColumnXElementList() : GetColumnXElementListForFiveAges(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Rows are fetched only when the age boundaries pass validation. Otherwise an
            // information message is shown and the grid is left as it was.
            if (ValidationForClickEvent())
                GetReportValuesWhenViewClick();
            else
            {
                msh.MessageBox(MessageType.INFO, "Age should not be zero and age should be greater than previous age.");
            }

        }

        /// <summary>
        /// The boundaries must rise strictly. In three-age mode 30, 60, 90 passes while 30, 30, 90
        /// and 60, 30, 90 fail. In five-age mode HAge4 and HAge5 must continue the rise, so 30, 60,
        /// 90, 120, 150 passes. Equal values fail because every comparison is strict.
        /// </summary>
        private bool ValidationForClickEvent()
        {
            if (fiveAgesClick)
            {
                if (_summaryData.HAge1 < _summaryData.HAge2 && _summaryData.HAge2 < _summaryData.HAge3 && _summaryData.HAge3 < _summaryData.HAge4 && _summaryData.HAge4 < _summaryData.HAge5 )
                    return true;
            }
            else
            {
                if (_summaryData.HAge1 < _summaryData.HAge2 && _summaryData.HAge2 < _summaryData.HAge3 )
                    return true;

            }

            return false;
        }


        private void GetReportValuesWhenViewClick()
        {
            // Without a selected as-at date nothing is fetched and the grid is left unchanged.
            if (dpAsAtDate.SelectedDate.HasValue)
            {
                XElement xmlRDoc = new XElement("ReportData");
                // The stored procedure receives one Options element: the date as yyyy-MM-dd, all
                // five age boundaries and a fixed TypeId, even in three-age mode.
                XElement xeleOptions = new XElement("Options", new XAttribute("AsAt", dpAsAtDate.SelectedDate.Value.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Age1", _summaryData.HAge1),
                                                    new XAttribute("Age2", _summaryData.HAge2),
                                                    new XAttribute("Age3", _summaryData.HAge3),
                                                    new XAttribute("Age4", _summaryData.HAge4),
                                                    new XAttribute("Age5", _summaryData.HAge5),

                                                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.VehicleModel)));
                xmlRDoc.Add(xeleOptions);

                // The mode picks the transaction type passed with the same stored procedure name,
                // and the returned objects are cast to VehicleAgingReportData.
                if (fiveAgesClick)
                    filterList = dch.GetReportDataList(SPName.LANDEVEL_STOCK_POSITION_REPORT_SHOWROOM.ToString(), xmlRDoc, TransType.GENERAL_REPORT_WITH_5AGES.ToString(), new VehicleAgingReportData()).Cast<VehicleAgingReportData>().ToList();
                else
                    filterList = dch.GetReportDataList(SPName.LANDEVEL_STOCK_POSITION_REPORT_SHOWROOM.ToString(), xmlRDoc, TransType.GENERAL_REPORT_WITH_3AGES.ToString(), new VehicleAgingReportData()).Cast<VehicleAgingReportData>().ToList();


                if (filterList != null)
                {
                    // Select is lazy, so ToList is what makes GetFormulaXeleData run on every row.
                    // Its result is discarded and the rows are used as modified in place.
                    if (FormulaEle != null)
                        filterList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();

                    classList = filterList;

                    // ItemsSource is set to null before rebinding so the grid reloads even if the
                    // same list object was bound before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no ItemsSource at all, not an empty
                    // list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null result resets the date to today and empties the grid.
                    ClearReport();
                }
            }

        }

        /// <summary>
        /// Clearing also moves the as-at date to the current moment, so the next View uses today
        /// unless the user changes it.
        /// </summary>
        public void ClearReport()
        {
            dpAsAtDate.SelectedDate = (DateTime?)DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// classList is emptied before the grid is bound to it again.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // When classList is the list returned by the last query, Clear also empties
            // filterList, since both names refer to one object.
            classList.Clear();
            dynamicReport.dgReport.ItemsSource = classList;
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot merges the user's required columns with the three-age column list, whichever
            // mode is active.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart builds its column set the same way as pivot and passes an empty data object as
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new VehicleAgingReportData());
        }

        private void radiobtnBy5Ages_Checked(object sender, RoutedEventArgs e)
        {

            // Checking the button in a screen that is already in five-age mode does nothing.
            // Otherwise the screen is reopened with Tag false, which ApplyConfiguration reads as
            // five ages.
            if (!fiveAgesClick)
                RefreshTheCurrentScreen(false);
        }

        private void radiobtnBy5Ages_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking always reopens with Tag true, which means three ages.
            RefreshTheCurrentScreen(true);
        }

        void RefreshTheCurrentScreen(bool value)
        {
            // refreshClicked is true only while the screen is reassigned, and is reset whether or
            // not a main window was found.
            LoginUserSession.refreshClicked = true;
            MainWindowPanelHelper contentPanelHelper = new MainWindowPanelHelper();
            MainWindowPanel mwp = contentPanelHelper.GetMainWindow();
            if (mwp != null)
            {
                // Tag must be set before AssignScreenToContentPanel, because the new instance's
                // ApplyConfiguration reads it during construction.
                _fmData.Tag = value;
                contentPanelHelper.AssignScreenToContentPanel(mwp, _fmData.MenuItemId);

            }
            LoginUserSession.refreshClicked = false;
        }

        public bool AdvPrintReport()
        {
            // Advanced printing follows the same mode rule as PrintReport but takes no FormulaEle
            // and no reference to this control.
            if (_summaryData.ThreeAges == 1)
            {
                return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
            }
            else
            {
                return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementListForFiveAges(), configColumnsListXEle, _summaryData, spOptions);
            }
        }
    }
}
