/*
 * Drives a day-wise stock movement report screen: the user picks a date range inside one month
 * plus a branch, location and storage bin, and the View button fetches one result set per day and
 * shows the combined rows in the dynamicReport grid. The constructor reads the saved configuration
 * to build grid columns and to load colour columns, a formula, grouping keys and values, and
 * conditions, falling back to GetColumnXElementList when nothing usable is stored. Choosing a
 * branch reloads locations and choosing a location reloads storage bins; both read the choice from
 * _viewModel._summaryData, which also backs the option panel spOptions. Fetched rows pass through
 * scaling by 1000, conditions, grouping and formulas before binding to dgReport, and the IReport
 * members print, export, email or reset from that same state.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayWiseStockMovementReportNewUC.xaml
    /// </summary>
    public partial class DayWiseStockMovementReportNewUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this screen was opened for; its MenuItemId keys the configuration lookup and
        /// it is also stored as dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds _summaryData, the selected dates, branch, location and storage bin;
        /// ClearReportData replaces the whole instance, so keep no other reference to an old one.
        /// </summary>
        DayWiseStockMovementReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to dgReport; ClearReportData empties this same instance in place.
        /// </summary>
        List<DayWiseStockMovementReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the configuration, or null when none is configured; the view,
        /// print, export and email paths all pass it on.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values read from GroupByData; grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; an empty list means rows are shown
        /// unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Configured StandardColumns element, kept for printing; it stays null when the
        /// configuration has no StandardColumns element.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Last combined per-day result set, replaced on each View that returns data.
        /// </summary>
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        /// <summary>
        /// Filled in the constructor before ApplyingConfiguration, which merges it with the column
        /// definitions.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        List<CommonMstData> LocationsList;
        List<CommonMstData> StorageBinsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Replaced by ApplyingConfiguration with a new Columns element that collects only the
        /// configured columns carrying ColumnColor or RowColor.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Order matters here: InitializeComponent must create dynamicReport and the combos first,
        /// ch and userRequiredColumnsList must exist before ApplyingConfiguration adds columns, and
        /// the branch list is assigned before the SelectionChanged handlers are attached.
        /// </summary>
        public DayWiseStockMovementReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            _viewModel = new DayWiseStockMovementReportViewModel();
            classList = new List<DayWiseStockMovementReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            LocationsList = new List<CommonMstData>();
            StorageBinsList= new List<CommonMstData>();
            editTransactionXElement = null;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += DayWiseStockMovementReportUC_Loaded;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// A new location makes the storage bin list stale, so it is rebuilt from the current
        /// branch and location.
        /// </summary>
        void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
        }

        /// <summary>
        /// Does nothing, not even clearing the combo, while branch or location is null; with both
        /// set but either id 0 the combo gets an empty list, otherwise the list returned for the
        /// location id.
        /// </summary>
        private void GetStorageBinsList()
        {
            if (_viewModel._summaryData.Branch != null && _viewModel._summaryData.Location != null)
            {
                if (_viewModel._summaryData.Branch.Id > 0 && _viewModel._summaryData.Location.Id>0)
                {
                    StorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._summaryData.Location.Id);
                }
                else
                {
                    StorageBinsList = new List<CommonMstData>();
                }
                comboStorageBin.ItemsSource = StorageBinsList;
            }
        }

        /// <summary>
        /// Reads the branch from _summaryData rather than from the event args; a missing branch or
        /// id 0 gives an empty location list, and the storage bins are then refreshed so they
        /// cannot belong to the previous branch.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._summaryData.Branch!=null && _viewModel._summaryData.Branch.Id > 0)
            {
              LocationsList=ch.GetLocationsListToARequiredBranch(_viewModel._summaryData.Branch.Id);
            }
            else
            {
                LocationsList = new List<CommonMstData>();
            }
            comboLocation.ItemsSource = LocationsList;
            GetStorageBinsList();
        }

        void DayWiseStockMovementReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        public DayWiseStockMovementReportNewUC()
        {
        }
        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1", index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Walks each top-level element of the stored configuration once and dispatches on its
        /// name; anything other than the four known names is ignored.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement xmlEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xmlEle != null && xmlEle.HasElements)
            {
                foreach (var item in xmlEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the first StandardColumns child of the root, which is the element
                        // currently being visited when only one exists.
                        XElement columns = xmlEle.Element("StandardColumns");
                        configColumnsListXEle = columns;
                        if (columns != null && columns.HasElements)
                        {
                            // Columns come from the user's required columns merged with the
                            // configured ones, so the grid layout follows the configuration rather
                            // than the built-in defaults.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columns.Elements().ToList()));
                            foreach (var item1 in columns.Elements())
                            {
                                // A column qualifies only if it has a ColumnColor or RowColor
                                // child; adding an element that already has a parent stores a
                                // copy, so the configuration tree is left intact.
                                if ((item1.Element("ColumnColor") != null || item1.Element("RowColor") != null) && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // layout, the same as a missing configuration.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement flformulaxele = xmlEle.Element("FormulaColumn");
                        if (flformulaxele != null && flformulaxele.HasElements)
                        {
                            FormulaEle = flformulaxele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Each GroupByKeys or GroupByValues child overwrites its list, so with
                        // duplicates the last one wins.
                        foreach (XElement item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item1);

                            }
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // No configuration, or an empty one, uses the built-in 16-column layout from
                // GetColumnXElementList.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are assigned from the colour columns before the data is fetched
            // and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // With either date empty the method returns without any message; the validation
            // messages below run only when both dates are set.
            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                // Both dates must fall in the same month of the same year; a range from the 28th
                // of one month to the 2nd of the next goes to the message at the end.
                if (dpFromDate.SelectedDate.Value.Month == dpToDate.SelectedDate.Value.Month && dpFromDate.SelectedDate.Value.Year==dpToDate.SelectedDate.Value.Year)
                {
                    // All three selections must be present with positive ids and both formatted
                    // dates non-empty before anything is fetched.
                    if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Branch!=null && _viewModel._summaryData.Branch.Id>0 && _viewModel._summaryData.Location!=null && _viewModel._summaryData.Location.Id >0 && _viewModel._summaryData.StorageBin!=null && _viewModel._summaryData.StorageBin.Id >0 )
                    {
                        // Collects the rows of every day; it stays empty when no day returns data,
                        // which leads to ClearReportData.
                        XElement reportXEle = new XElement("ReportData");
                        // One request per calendar day, inclusive of both ends; from day 3 to day
                        // 5 this sends three requests whose FromDate is day 3, 4 and 5 while
                        // ToDate stays the range end every time.
                        for (DateTime date = Convert.ToDateTime(dpFromDate.SelectedDate).Date; date <= Convert.ToDateTime(dpToDate.SelectedDate).Date; date = date.Date.AddDays(1))
                        {
                            XElement sendXEle = new XElement("ReportData",
             new XElement("Options",
                                 new XAttribute("FromDate", date.ToString("yyyy-MM-dd")),
                new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                 new XAttribute("BranchId", _viewModel._summaryData.Branch.Id),
                new XAttribute("LocationId", _viewModel._summaryData.Location.Id),
                                   new XAttribute("StorageBinId", _viewModel._summaryData.StorageBin.Id)));
                            // An empty or null result skips that day; any other result must parse
                            // as XML or XElement.Parse throws.
                            string resultString = dch.GetResultFromDataBase(SPName.USP_GetDayWiseStockMovementReport.ToString(), sendXEle, TransType.DayWiseStockMovementReport.ToString());
                            if (!string.IsNullOrEmpty(resultString))
                            {
                                // Each child element of the result is one row and must carry
                                // OpeningMT, ReceivedMT, IssuedMT and ClosingMT with numeric text,
                                // otherwise reading or converting them throws.
                                XElement resultXEle = XElement.Parse(resultString);
                                foreach(XElement NEW in resultXEle.Elements())
                                {
                                    decimal Opening_MT = Convert.ToDecimal(NEW.Attribute("OpeningMT").Value);
                                    // Nonzero values are divided by 1000 and written back, so 2500
                                    // becomes 2.5; zero values keep their original text, so "0.00"
                                    // stays "0.00".
                                    if (Opening_MT != 0)
                                    {
                                        Opening_MT = Opening_MT / 1000;
                                        NEW.Attribute("OpeningMT").Value = Opening_MT.ToString();
                                    }
                                    decimal Received_MT = Convert.ToDecimal(NEW.Attribute("ReceivedMT").Value);
                                    if (Received_MT != 0)
                                    {
                                        Received_MT = Received_MT / 1000;
                                        NEW.Attribute("ReceivedMT").Value = Received_MT.ToString();
                                    }
                                    decimal Issued_MT = Convert.ToDecimal(NEW.Attribute("IssuedMT").Value);
                                    if (Issued_MT != 0)
                                    {
                                        Issued_MT = Issued_MT / 1000;
                                        NEW.Attribute("IssuedMT").Value = Issued_MT.ToString();

                                    }
                                    decimal Closing_MT = Convert.ToDecimal(NEW.Attribute("ClosingMT").Value);
                                    if (Closing_MT != 0)
                                    {
                                        Closing_MT = Closing_MT / 1000;
                                        NEW.Attribute("ClosingMT").Value = Closing_MT.ToString();

                                    }

                                }
                                // Adding elements that already belong to resultXEle stores copies,
                                // so rows from all days end up as direct children of reportXEle in
                                // date order.
                                reportXEle.Add(resultXEle.Elements());
                            }

                        }
                        if (reportXEle.HasElements)
                        {
                            editTransactionXElement = reportXEle;
                            // The combined rows are also published to
                            // LoginUserSession.reportXElement, and they replace it on each View
                            // that returns data.
                            LoginUserSession.reportXElement = reportXEle;
                            // Typed rows are built from the combined XML, with FormulaEle passed
                            // along.
                            List<DayWiseStockMovementReportData> list = _viewModel.GetReportDataList(reportXEle, FormulaEle);
                            if (conditionsList.Count > 0)
                            {
                                // The conditions helper takes and returns plain objects; its
                                // result must be a List<object> of DayWiseStockMovementReportData
                                // or the casts throw.
                                list = (from y in (((List<object>)gbh.GetConditionsDataList((IEnumerable<object>)list, conditionsList)).Cast<DayWiseStockMovementReportData>()) select y).ToList();

                            }
                            // Grouping runs only when values are configured; when it yields at
                            // least one Data element the grouped rows replace the detail rows,
                            // otherwise list is kept as it was.
                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                XElement groupKeysValuesXEle = gbh.GetSummaryDataList((IEnumerable<object>)list, keysList, valuesList);
                                List<XElement> resultXEle = groupKeysValuesXEle.Elements("Data").ToList();
                                if (resultXEle != null && resultXEle.Count > 0)
                                {
                                    list = new List<DayWiseStockMovementReportData>();
                                    foreach (XElement item in resultXEle)
                                    {
                                        DayWiseStockMovementReportData classObject = _viewModel.GetReportData(item);
                                        list.Add(classObject);
                                    }
                                }


                            }
                            // ToList forces the deferred Select to run, so every row is passed to
                            // GetFormulaXeleData once; the returned list is discarded and list
                            // keeps the same row objects.
                            if (FormulaEle != null)
                            {
                                
                                (from x in list
                                 select x
                                       ).Select(x =>
                                       {
                                           ch.GetFormulaXeleData(x, FormulaEle);
                                           return x;
                                       }
                                       ).ToList();
                            }
                            classList = list;
                            // Setting the source to null first makes the grid drop its old binding
                            // before the new rows are assigned, and the total summary is then
                            // recomputed.
                            this.dynamicReport.dgReport.ItemsSource = null;
                            this.dynamicReport.dgReport.ItemsSource = classList;
                            dynamicReport.dgReport.UpdateTotalSummary();
                           
                            // When conditions filter out every row, the grid's source is cleared
                            // instead of showing the empty list.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                            }
                        }
                        else
                        {
                            this.ClearReportData();
                        }
                    }
                    else
                    {
                        // The messages run from most to fewest missing selections, so one message
                        // names every missing field; branch and storage bin at id 0 with a
                        // location set gives "Please Select Branch And StorageBin".
                        if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                            return;
                        }
                        if (!dpFromDate.SelectedDate.HasValue)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select From Date.");
                        }
                        else if (!dpToDate.SelectedDate.HasValue)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select To Date.");
                        }
                        else if (_viewModel._summaryData.Branch.Id == 0 && _viewModel._summaryData.Location.Id == 0 && _viewModel._summaryData.StorageBin.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Branch,Location And StorageBin ");
                        }
                        else if (_viewModel._summaryData.Branch.Id== 0 && _viewModel._summaryData.Location.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Branch And Location ");
                        }
                        else if (_viewModel._summaryData.Branch.Id == 0 && _viewModel._summaryData.StorageBin.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Branch And StorageBin ");
                        }
                        else if (_viewModel._summaryData.Location.Id == 0 && _viewModel._summaryData.StorageBin.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Location And StorageBin ");
                        }
                        else if (_viewModel._summaryData.Branch.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Branch.");
                         }
                        else if (_viewModel._summaryData.Location.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Location.");
                          }
                        else if (_viewModel._summaryData.StorageBin.Id == 0)
                        {
                            msh.MessageBox(MessageType.Information, "Please Select StorageBin.");
                        }
                    }
                }
                else
                {
                    // Reached when both dates are set but their month or year differ; nothing is
                    // fetched.
                    msh.MessageBox(MessageType.Information, "The month &Year for FromDate and Todate Should be Equal.");
                }            
            }
        }

        /// <summary>
        /// Built-in layout of 16 columns, RNo 0 to 15, used when no configuration is stored and
        /// passed to every print, export, pivot and chart call. The MT columns are hidden by
        /// default but total; only the category column gets a TypeId, taken from
        /// MstTypeId.ProductCategory. Each call parses the string again, so every caller gets its
        /// own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string sample = "<ReportConfigurationData>" +
" <StandardColumns>" +
" <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
" <Column RNo='1' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='text' Width='180' IsHidden='0' Total='0' " +
" GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductCategory).ToString() + "'/>" +
" <Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
" <Column RNo='3' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
" <Column RNo='4' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
" <Column RNo='5' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
" <Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
" <Column RNo='7' Binding='ProductWeight' ColumnName='Weight' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='8' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' " +
" GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
" <Column RNo='9' Binding='OpeningMT' ColumnName='Opening MT' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='10' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='11' Binding='ReceivedMT' ColumnName='Received MT' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' " +
" GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='12' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
" <Column RNo='13' Binding='IssuedMT' ColumnName='Issued MT' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='14' Binding='ClosingQty' ColumnName='Closing Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
" <Column RNo='15' Binding='ClosingMT' ColumnName='Closing MT' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
"</StandardColumns>" +
"  " +
"</ReportConfigurationData>";
            return XElement.Parse(sample);
        }
        public int ReportID
        {
            get;
            set;
        }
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
            // The helper gets the menu item id and the DevExpress print mode, and three new empty
            // report data objects plus the mode are passed to PrintDesignProcess.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.DevExpressReport.ToString());
            pdh.PrintDesignProcess(new DayWiseStockMovementReportData(), new DayWiseStockMovementReportData(), new DayWiseStockMovementReportData(), PrintMode.DevExpressReport.ToString());
        }
        public bool PrintReport()
        {
            // Passes the built-in layout and the configured columns together;
            // configColumnsListXEle is null when the configuration has no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export and email pass the grid, _summaryDataSource, the built-in layout, FormulaEle,
            // the menu item name, _summaryData and spOptions, and return the helper's result.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,_viewModel._summaryData,spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans dsh = new ConfigHelperForTrans();
            // Passes the live grid and the built-in layout, and reports success with true
            // regardless of the outcome.
            dsh.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        { }
        public void ClearReport()
        {
            // Both dates reset to today, which satisfies the same-month rule; the null DataContext
            // lasts only until ClearReportData binds the new view model's _summaryData.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            spOptions.DataContext = null;
            ClearReportData();
        }
        /// <summary>
        /// A fresh view model drops the branch, location and storage bin selections and reloads the
        /// branch list into it; classList is cleared in place and rebound so the grid and its
        /// totals show no rows.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new DayWiseStockMovementReportViewModel();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            spOptions.DataContext = _viewModel._summaryData;
            classList.Clear();
            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = classList;
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart are built from the user's required columns merged with the built-in
            // layout, not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayWiseStockMovementReportData());
        }
        /// <summary>
        /// Only clears the grid's source; classList itself is left as it is.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text and key presses in the branch combo are forwarded to ch along with
            // _viewModel.BranchList and MstTypeId.BranchCommon.
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchCommon, sender as ComboBox, e, _viewModel.BranchList,MasterType.SearchCommonForUnits);
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchCommon, sender as ComboBox, e, _viewModel.BranchList, MasterType.SearchCommonForUnits, 0);
        }
    }
}
