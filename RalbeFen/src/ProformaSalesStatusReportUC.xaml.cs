/*
 * A WPF report control that lists sales rows for a date range in a grid. The constructor reads the
 * saved configuration once. That configuration decides the grid columns and the colour rules, and
 * it fills the condition, group-by and formula fields. On View, the date range from the options
 * panel is sent to a stored procedure. The returned rows are then filtered, grouped and given
 * formula values, in that order, and bound to the grid. The IReport members for printing,
 * exporting, emailing, pivot, chart and layout saving hand the grid, the summary data and the
 * default column layout to helper classes, so the configuration fields must be filled before any
 * of them run.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProformaSalesStatusReportUC.xaml
    /// </summary>
    public partial class ProformaSalesStatusReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu data passed to the constructor; it provides the menu id, the menu name used by
        /// export and email, and the key for loading this report's configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Its _summaryData holds the date range and is the DataContext of spOptions;
        /// ClearReportData replaces the whole view model, so the panel must be rebound each time
        /// that happens.
        /// </summary>
        SalesListingReportViewModel _viewModel;
        /// <summary>
        /// Rows most recently bound to the grid; reassigned on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<SalesListingReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// FormulaColumn element from the configuration; it stays null when none is configured, and
        /// then the formula step on View is skipped and null is passed on to print, export, pivot
        /// and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when the values list
        /// is non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Row filters from the configuration; they are applied on View only when at least one is
        /// present.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Replaced with a new "Columns" element in ApplyingConfiguration before the constructor
        /// stores it in Tag, so this initial element is never the one that is used.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// StandardColumns element from the configuration, used by PrintMechanism to decide the
        /// visible columns; it stays null when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        
        #region Trail

        TrailVersionHelper tvh;
        #endregion

        /// <summary>
        /// Columns the user must see, merged with every column list handed to the grid, pivot and
        /// chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ProformaSalesStatusReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new SalesListingReportViewModel();
            classList = new List<SalesListingReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            // This has to be loaded before ApplyingConfiguration, which merges it into the grid
            // columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel, including the date range that View checks, to the current
            // summary data.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(ProformaSalesStatusReportUC_Loaded);
            // The grid gets the menu data in its Tag, and the control gets the colour-rule columns
            // built by ApplyingConfiguration.
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        void ProformaSalesStatusReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        public ProformaSalesStatusReportUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration and goes through its children by name. StandardColumns
        /// adds the configured grid columns and collects the colour-rule columns. FormulaColumn,
        /// GroupByData and Conditions fill the matching fields. Columns are added exactly once,
        /// from the defaults of GetColumnXElementList, if there is no configuration, if it has no
        /// StandardColumns, or if that element is empty. For example, a configuration that holds
        /// only GroupByData still gets the default columns through the check after the loop.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationSettingsXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // A fresh element is created per call, and the constructor's Tag refers to this one.
            colorsColumnXEle = new XElement("Columns");

            if (configurationSettingsXEle != null && configurationSettingsXEle.HasElements)
            {
                foreach (XElement xele in configurationSettingsXEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, which is xele itself
                        // when there is only one.
                        XElement configStandardColumnsXele = configurationSettingsXEle.Element("StandardColumns");
                        configColumnsListXEle = configStandardColumnsXele;
                        if (configStandardColumnsXele != null && configStandardColumnsXele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configStandardColumnsXele.Elements().ToList()));
                            foreach (XElement gridColumn in configStandardColumnsXele.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are kept
                                // for btnView_Click to style rows and cells with.
                                if ((gridColumn.Element("ColumnColor") != null || gridColumn.Element("RowColor") != null) && gridColumn.HasElements)
                                {
                                    colorsColumnXEle.Add(gridColumn);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element that is present but empty falls back to
                            // the default layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn leaves FormulaEle null, so no formulas are
                        // computed.
                        XElement configStandardColumnsXele = configurationSettingsXEle.Element("FormulaColumn");
                        if (configStandardColumnsXele != null && configStandardColumnsXele.HasElements)
                        {
                            FormulaEle = configStandardColumnsXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement groupByXele in xele.Elements())
                        {
                            if (groupByXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByXele);
                            }
                            else if (groupByXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
                // Handles a configuration that has other settings but no StandardColumns, so the
                // grid still gets columns.
                if (configurationSettingsXEle.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }


        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // The styles are applied before the data is loaded, from the colour columns collected
            // at construction.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #region GetReportValues

        /// <summary>
        /// Needs both dates in yyyyMMdd form. It builds the filter XML, calls uspfn_SalesReports,
        /// then filters by conditions, groups, and computes formulas, in that order. Conditions are
        /// tested on the raw rows before grouping, and formulas are computed on the final rows.
        /// When a date is missing, a warning names the date that was not picked.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = this._viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.ProformaSalesStatusReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Three MenuItemData elements are added to the filter, one for each RefMenuItemId
                // the stored procedure gets along with this report's own id.
                xele.Add(new XElement("MenuItemData", new XAttribute("RefMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.GroupWiseReport))));
                xele.Add(new XElement("MenuItemData", new XAttribute("RefMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.LedgerWiseReport))));
                xele.Add(new XElement("MenuItemData", new XAttribute("RefMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Employees))));


                var list = dch.GetReportDataList(LandevelEnums.SPName.uspfn_SalesReports.ToString(), xele, LandevelEnums.TransType.AddNewMaster.ToString(),
                   new SalesListingReportData()).Cast<SalesListingReportData>().ToList();

                // A null or empty result resets the view model and clears the grid instead of
                // binding.
                if (list != null && list.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list.Cast<object>(), conditionsList).Cast<SalesListingReportData>().ToList();
                    }

                    // keysList is only checked for null, so an empty key list with some values
                    // still goes to grouping.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list.Cast<object>(), keysList, valuesList, new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run; without it the lambda never
                        // executes. The projected list is discarded, and the returned x is the
                        // same row object that stays in list.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = list;

                    // Setting null first makes the grid drop its previous source before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can leave an empty list, and then the grid is
                    // cleared.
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
                // Warns about both dates when neither picker has a date, about To Date when only
                // From is set, and about From Date otherwise.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #endregion

        #region ColumnsList
        /// <summary>
        /// Builds the default column layout by parsing a literal each call, so every caller gets
        /// its own new tree. The root is ReportConfigurationData, which is why callers use
        /// Elements().Elements() to reach the Column elements. TypeId attributes are filled in from
        /// MstTypeId enum values converted to int.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchMaster).ToString() + @"' /><Column RNo='9' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Zone).ToString() + @"'/><Column RNo='10' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BillToParty).ToString() + @"'/><Column RNo='11' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='15' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0'  TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Employees).ToString() + @"'/><Column RNo='16' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0'  TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CostCentreMaster).ToString() + @"' /><Column RNo='17' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='27' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Employees).ToString() + @"'/><Column RNo='29' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Transporter).ToString() + @"'/><Column RNo='30' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Currency).ToString() + @"'/><Column RNo='31' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ConversionRateDefinition).ToString() + @"'/><Column RNo='32' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='33' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> <Column RNo='34' Binding='AgainstVno' ColumnName=' AgVoucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='35' Binding='AgainstDate' ColumnName='Ag Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='36' Binding='AgainstMenu' ColumnName=' Ag Menu' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='37' Binding='AgainstUsername' ColumnName=' Ag Username' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(str);
        }

        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Returns a fixed value of 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without loading data; loading happens only through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {

            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item in Global mode, with empty
        /// SalesListingReportData objects as the sample data.
        /// </summary>
        public void PrintDesign()
        {
            GarlaRex.Helpers.NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Global.ToString());
            pdh.PrintDesignProcess(new SalesListingReportData(), new SalesListingReportData(), new SalesListingReportData(), PrintMode.Global.ToString());
        }

        /// <summary>
        /// Tries the DevExpress grid print first and uses PrintMechanism when that returns false.
        /// It returns true whatever the result of either path.
        /// </summary>
        public bool PrintReport()
        {
            GarlaRex.Helpers.NewPrintHelper nph = new NewPrintHelper(_menuItemId);

            if (!nph.DevexpressPrint(dynamicReport, this))
            {
                PrintMechanism();
            }
            return true;
        }

        public bool AdvPrintReport()
        {
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            return nph.AdvancedDevexpressPrint(dynamicReport, this);
        }

        /// <summary>
        /// Prints the grid rows filtered by the helper, with the summary data as the header, and
        /// returns the print result. When there are no rows it shows a warning and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool val = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            List<Object> objlist = new List<Object>();
            objlist = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (objlist != null && objlist.Count > 0)
            {
                // The visible columns come from the configured StandardColumns, which may be null,
                // and the default layout.
                List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                val = nph.PrintProcessForReports(_viewModel._summaryData, objlist, _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return val;
        }

        /// <summary>
        /// Exports the grid, header and summary for this menu item by name, and returns the string
        /// from the helper.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not used; the email helper gets the menu id, the grid, the summary
        /// data and the default layout.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout, with the default layout as the reference column set, and
        /// always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Intentionally empty; no refresh is performed.
        /// </summary>
        public void RefreshReport()
        {
        }

        /// <summary>
        /// Sets both pickers to the current date and time, then discards the loaded data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();            
        }
        #endregion IReport

        #region ClearReportValues

        /// <summary>
        /// A new view model resets every summary field, so spOptions has to be pointed at the new
        /// _summaryData, or it would keep editing the old object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new SalesListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid; classList keeps the filtered rows.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        /// <summary>
        /// Uses the same merged column list as the initial grid setup, built from the default
        /// layout.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Works like the pivot, with an empty SalesListingReportData passed as the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }


    }
}
