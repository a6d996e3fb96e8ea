/*
 * Builds a VAT report screen around a data grid. The constructor reads the stored report
 * configuration and from it adds the grid columns, keeps the colour-rule columns, a formula
 * element, group-by keys and values, and row conditions. Clicking View checks both dates, asks the
 * database for report XML and turns it into VATReportData rows. The rows then pass through
 * conditions, grouping and formulas, in that order, before the grid is bound. The IReport members
 * hand print, export, email and configuration saving to helpers, passing the built-in column
 * definition plus the state that ApplyingConfiguration filled in.
 */
using PrivoLia.ReportsModel;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for VATReport.xaml
    /// </summary>
    public partial class VATReport : UserControl, IReport
    {
        #region Declaration
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Lets ColumnDisplayIndexChanged act only once per column drag, together with
        /// currentDisplayIndex.
        /// </summary>
        bool StopDisplayIndexChanging = false;
        private VATReportViewModel _viewModel;
        /// <summary>
        /// Maps a search TextBox's Name to its lower-cased text. DoSearch adds or replaces an entry
        /// for non-empty text and removes the key when the text is empty.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The list last bound to the grid. DoSearch rebinds it and ClearReport resets it to an
        /// empty list.
        /// </summary>
        List<VATReportData> classList;
        /// <summary>
        /// The stored StandardColumns element, or null when the configuration has none. It is
        /// passed to the print methods next to the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ConfigurationHelper ch;
        List<TextBox> textBoxesList;
        /// <summary>
        /// Set by ColumnReordering to the dragged column's starting index and set to -1 once the
        /// move is handled. It starts at 0 like any int field.
        /// </summary>
        int currentDisplayIndex;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the stored FormulaColumn element has child elements. While it is null,
        /// btnView_Click skips the formula step.
        /// </summary>
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// ApplyingConfiguration replaces this element with a new "Columns" element, so the
        /// "ColumnsData" instance made here is never what the grid styling or Tag receives.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        List<XElement> userRequiredColumnsList;
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        #endregion

        #region Constructor
        /// <summary>
        /// Main constructor. It creates every helper and list before ApplyingConfiguration, which
        /// reads userRequiredColumnsList, ch, gbh and the grid.
        /// </summary>
        public VATReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            gbh = new ReportConfigGroupByHelper();
            _viewModel = new VATReportViewModel();
            filterDict = new Dictionary<string, string>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            textBoxesList = new List<TextBox>();
            // Must be filled before ApplyingConfiguration, which merges these user-required
            // columns with the configured or built-in ones.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binds the options panel, which holds the date pickers and the ShowExempted flag, to
            // the view model's data object.
            spOptions.DataContext = _viewModel._data;
            ApplyingConfiguration();
            this.Loaded += VATReport_Loaded;
            // Runs after ApplyingConfiguration, so Tag holds the rebuilt "Columns" element with
            // the colour-rule columns.
            this.Tag = colorsColumnXEle;
        }

        private void VATReport_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);    
        }

        /// <summary>
        /// Only loads the XAML. Helpers, lists and configuration stay unset, so the members that
        /// use them are not ready on an instance built this way.
        /// </summary>
        public VATReport(bool forConfiguration)
        {
            InitializeComponent();
        }

        #endregion

        #region Grid Configuration

        /// <summary>
        /// Walks the children of the stored configuration. Columns are added only for a
        /// StandardColumns child, or for the built-in definition when the configuration is null or
        /// empty. A configuration with other children but no StandardColumns adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configListEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configListEle != null && configListEle.HasElements)
            {
                foreach (XElement config in configListEle.Elements())
                {
                    if (config.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsXE = configListEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXE;
                        if (configColumnsXE != null && configColumnsXE.HasElements)
                        {
                            // Adds the user-required columns merged with the configured Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXE.Elements().ToList()));
                            foreach (var xe in configColumnsXE.Elements())
                            {
                                // Keeps each configured column that has a ColumnColor or RowColor
                                // child. btnView_Click later passes this set to
                                // AssignRowAndCellStyle.
                                if ((xe.Element("ColumnColor") != null || xe.Element("RowColor") != null) && xe.HasElements)
                                {
                                    colorsColumnXEle.Add(xe);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the Column elements of the
                            // built-in definition are used instead. Elements().Elements() goes
                            // from the root to StandardColumns to its Column children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ((GetColumnXElementList()).Elements()).Elements().ToList()));
                        }
                    }
                    else if (config.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaDataEle = configListEle.Element("FormulaColumn");
                        if (formulaDataEle != null && formulaDataEle.HasElements)
                        {
                            FormulaEle = formulaDataEle;
                        }
                    }
                    else if (config.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var xeitem in config.Elements())
                        {
                            if (xeitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element overwrites an
                                // earlier one. Only the last of each kind is kept.
                                keysList = gbh.GetKeysList(xeitem);
                            }
                            else if (xeitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeitem);
                            }
                        }
                    }
                    else if (config.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(config);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ((GetColumnXElementList()).Elements()).Elements().ToList()));
            }

        }

        #endregion

        #region Events

        private void headerReport_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// ColumnReordering records the start index, and WPF can raise DisplayIndexChanged for
        /// several columns in one move. Moving a column from index 2: currentDisplayIndex is 2, so
        /// the first event calls ChangingDisplayIndex and sets currentDisplayIndex to -1. The
        /// second if then clears the flag again. Later events in the same move fail the check
        /// because the index is -1.
        /// </summary>
        private void headerReport_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        void ChangingDisplayIndex(int newDisplayIndex)
        {
           
        }
        private void headerReport_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnGrid_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void svFooterDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
           
        }

        private void dgReport_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            
        }

        /// <summary>
        /// Applies the colour styles first, even when the date check fails.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            if (!string.IsNullOrEmpty(dpFromDate.SeleDateAsStr) && !string.IsNullOrEmpty(dpToDate.SeleDateAsStr))
            {
                XElement filterXEle = _viewModel.GetReportFilterXElementForAllMenuItemIds(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                string resultStr = string.Empty;
                // ShowExempted 0 selects the Default transaction type. Any other value selects
                // VATReportWithExempted, and both call uspFillVATReport.
                if (_viewModel._data.ShowExempted == 0)
                    resultStr = dch.GetResultFromDataBase(SPName.uspFillVATReport.ToString(), filterXEle, TransType.Default.ToString());
                else
                    resultStr = dch.GetResultFromDataBase(SPName.uspFillVATReport.ToString(), filterXEle, TransType.VATReportWithExempted.ToString());
                // An empty result goes to ClearReport, which also resets both dates to today and
                // ShowExempted to 0.
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement itemsXe = XElement.Parse(resultStr);
                    List<VATReportData> list = _viewModel.GetVATReportDataList(itemsXe);
                    // Conditions filter first, so grouping only sees rows that pass them.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<VATReportData>().ToList();
                    }
                    // Grouping needs at least one value column. keysList may still be empty here.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new VATReportData()).Cast<VATReportData>().ToList();
                    }
                    if (!(FormulaEle == null))
                    {
                        // ToList forces GetFormulaXeleData to run on each row. The projected list
                        // is thrown away, so any result has to come through the row objects
                        // themselves.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = list;
                    // Setting ItemsSource to null first makes the grid refresh even when the same
                    // list object is bound again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
                else
                {
                    ClearReport();
                }
            }
            else
            {
                // The message is chosen from SelectedDate. If neither date is selected, it asks
                // for both. If From is set, it asks for To. Otherwise it asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.INFORMATION, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.INFORMATION, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.INFORMATION, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Return runs DoSearch on the sender. Any key also records the TextBox in textBoxesList
        /// once, as Contains stops duplicates.
        /// </summary>
        private void txt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                DoSearch(sender as TextBox);
            }
            TextBox tb = sender as TextBox;
            if (!textBoxesList.Contains(tb))
            {
                textBoxesList.Add(tb);
            }
        }

        /// <summary>
        /// Records the box's text under its Name in filterDict, for example "ABC" in a box named
        /// txtRate becomes "abc". It then rebinds classList and recomputes the summary from it.
        /// </summary>
        private void DoSearch(TextBox textBox)
        {
            string _key = textBox.Name;
            string _value = textBox.Text.ToLower();
            if (!string.IsNullOrEmpty(_value))
            {
                if (filterDict.ContainsKey(_key))
                {
                    filterDict[_key] = _value;
                }
                else
                {
                    filterDict.Add(_key, _value);
                }
            }
            else
            {
                filterDict.Remove(_key);
            }
            if (_viewModel != null)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList);
            }
        }

        /// <summary>
        /// Appends one row that holds the sums of the five base amount columns. The InCC columns
        /// and VATRate stay at their defaults. For two rows with VATPaid 10 and 15, the added row
        /// has VATPaid 25. The same list object is changed and returned.
        /// </summary>
        List<VATReportData> AddTotals(List<VATReportData> list)
        {
            list.Add(new VATReportData
            {
                AssValPurchase = list.Sum(x => x.AssValPurchase),
                VATPaid = list.Sum(x => x.VATPaid),
                AssValSales = list.Sum(x => x.AssValSales),
                VATCollected = list.Sum(x => x.VATCollected),
                VATDifference = list.Sum(x => x.VATDifference),
              
            });
            return list;
        }
        #endregion

        #region IReports

        public int ReportID
        {
            get;
            set;
        }

        public string ReportName { get; set; }

        public int ReportOptions()
        {
            // Tells the host to use the DevExpress report path, as an int cast of the enum value.
            return (int)ReportInterfaceOptions.DevExpress;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Default.ToString());
            // Passes three new, empty VATReportData objects as the data models for the print
            // designer, in Default print mode.
            pdh.PrintDesignProcess(new VATReportData(), new VATReportData(),new VATReportData(),ValdaVio.PrintMode.Default.ToString());
        }

        public bool PrintReport()
        {
            // Gives the print helper both the built-in column list and the stored StandardColumns,
            // which may be null, along with the formula and summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summartDataSource, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summartDataSource, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summartDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._data, spOptions);
        }

        /// <summary>
        /// Returns true once the helper has been called, whatever it did.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData,this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets the grid, the view model's source, classList and the summary, then restores the
        /// filter inputs to today's date with exempted rows off.
        /// </summary>
        public void ClearReport()
        {
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._vatReportDataSource = new List<VATReportData>();
            classList = new List<VATReportData>();
            _viewModel.SummaryData(classList);
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            _viewModel._data.ShowExempted = 0;
        }

        private void txtVatRate_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same merged column list that ApplyingConfiguration builds for the grid when
            // no configuration is stored.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,((GetColumnXElementList()).Elements()).Elements().ToList()), dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle);

        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ((GetColumnXElementList()).Elements()).Elements().ToList()), dynamicReport.dgReport, _viewModel._data, GetColumnXElementList(), FormulaEle, new VATReportData());
        }

        /// <summary>
        /// Parses a fixed list of 11 columns, RNo 0 to 10. VATRate and five amount columns are
        /// visible, and each amount column has a hidden "InCC" twin (IsHidden='1'). Every amount
        /// column has Total, GroupSum and TotalSum set to 1. The string is parsed on every call, so
        /// each caller gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='AssValPurchase' ColumnName='Ass Val Purchase' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='2' Binding='AssValPurchaseInCC' ColumnName='Ass Val Purchase In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VATPaid' ColumnName='VAT Paid' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='VATPaidInCC' ColumnName='VAT Paid In CC' Caption='' DataType='Amount'  Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='AssValSales' ColumnName='Ass Val Sales' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  /><Column RNo='6' Binding='AssValSalesInCC' ColumnName='Ass Val Sales In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='7' Binding='VATCollected' ColumnName='VAT Collected' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='VATCollectedInCC' ColumnName='VAT Collected In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='VATDifference' ColumnName='VAT Difference' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='VATDifferenceInCC' ColumnName='VAT Difference In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>";
            return XElement.Parse(str);
        }
    }
}
