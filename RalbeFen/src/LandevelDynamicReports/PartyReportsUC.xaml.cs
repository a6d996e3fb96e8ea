/*
 * A user control for a party listing report, built from a configuration layout or from a built-in
 * layout of 41 columns. The constructor reads the configuration once: it adds the grid columns and
 * stores the colour, formula, grouping and condition settings in fields. Clicking View fetches the
 * rows through a stored procedure and turns numeric state ids into descriptions. It then filters
 * the rows by the stored conditions, groups them and applies the formulas before binding them to
 * the grid. The print, export, email, SMS, pivot and chart members hand the bound grid and the
 * stored settings to shared helper classes.
 */
using PrivoLia;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for PartyReportsUC.xaml
    /// </summary>
    public partial class PartyReportsUC : UserControl, IReportWithSMS
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        DynamicPartyReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the rows last bound by a View click; the bulk email sends them, and clearing
        /// empties this same list in place.
        /// </summary>
        List<DynamicPartyReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a new "Columns" element, so this initial
        /// "ColumnsData" element never reaches Tag when the main constructor is used.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the FormulaColumn element only when the configuration has one with child elements;
        /// otherwise it stays null and formulas are skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// The grouping keys and values; grouping runs only when valuesList is non-empty, so the
        /// empty lists set in the constructor disable it.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters read from the Conditions element; an empty list means the rows are not
        /// filtered.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set to the StandardColumns element if the configuration has one, even an empty one; it
        /// stays null when there is no configuration, and it is passed to the print paths.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        ListHelper lh;
        /// <summary>
        /// The user's chosen columns, merged with the default columns when a pivot or chart is
        /// built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        public PartyReportsUC(LandevelMenuItemData fmData)
        {
            // Must run first, because ApplyingConfiguration adds columns to dynamicReport, which
            // this creates from the XAML.
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicPartyReportViewModel();
            classList = new List<DynamicPartyReportData>();
            lh = new ListHelper();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            // Needs ch and gbh to exist already, and must run before Tag is set, because it
            // replaces colorsColumnXEle with the element that holds the coloured columns.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Tag is then given the colour element built from the configuration, for code that
            // reads the colours from the control.
            this.Loaded += BankPaymentsReportUC_Loaded;

            // saving the colors data in tag property
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Runs only the field initializers, so the helpers, lists and view model used by the other
        /// members stay null and the XAML content is not loaded.
        /// </summary>
        public PartyReportsUC()
        {
        }

        private void BankPaymentsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header; the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            // Loads the saved layout for this menu item; a null or childless result means the
            // built-in default columns are used.
            XElement _configLayouts = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (_configLayouts != null && _configLayouts.HasElements)
            {
                foreach (var conEle in _configLayouts.Elements())
                {
                    // Each top-level configuration element is dispatched by its name, and names
                    // that match no branch are ignored. Grid columns are added only in the
                    // StandardColumns branch or in the fallback when there is no configuration, so
                    // a configuration without StandardColumns adds no columns.
                    if (conEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so a duplicate of
                        // that element would reprocess the first one rather than itself.
                        XElement standardColumnEle = _configLayouts.Element("StandardColumns");
                        configColumnsListXEle = standardColumnEle;
                        if (standardColumnEle != null && standardColumnEle.HasElements)
                        {
                            // The whole configuration root is passed, not just StandardColumns, so
                            // the column helper sees the same structure that GetColumnXElementList
                            // produces.
                            dynamicReport.AddDataGridColumns(_configLayouts);
                            foreach (var ele in standardColumnEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected;
                                // AssignCellStyle later uses them to colour the cells.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    // LINQ to XML clones an element that already has a parent when
                                    // it is added, so the configuration tree keeps its own column.
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default column
                            // layout.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (conEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        // As with StandardColumns, this takes the first FormulaColumn element; an
                        // empty one leaves FormulaEle null.
                        XElement formulaColumnEle = _configLayouts.Element("FormulaColumn");
                        if (formulaColumnEle != null && formulaColumnEle.HasElements)
                        {
                            FormulaEle = formulaColumnEle;
                        }
                    }
                    else if (conEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var ele in conEle.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // If GroupByKeys is missing, keysList keeps its previous value,
                                // which is an empty list.
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (conEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(conEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        /// <summary>
        /// Builds the default layout: a ReportConfigurationData root, then StandardColumns, then 41
        /// Column elements with RNo from 0 to 40. Seventeen of them are hidden (RNo 3 to 5 and 27
        /// to 40). CreditLimit is the only column with the Amount type, TotalSum set to 1 and
        /// PivotType 3. The XML is parsed again on every call, so each caller gets a new tree it
        /// can change freely.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnStr = "<ReportConfigurationData> <StandardColumns>" +
                "<Column RNo='0' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='1' Binding='GroupName' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='2' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='3' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='4' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='5' Binding='VoucherSeries' ColumnName='Voucher Series' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='6' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='7' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='8' Binding='ExecutiveCode' ColumnName='Exe Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='9' Binding='ExecutiveDescription' ColumnName='Exe Description' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='10' Binding='CreditLimit' ColumnName='Credit Limit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                "<Column RNo='11' Binding='CreditDays' ColumnName='Credit Days' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='12' Binding='LeadDays' ColumnName='Lead Days' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='13' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='14' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='15' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='16' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='17' Binding='State' ColumnName='State' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='18' Binding='Country' ColumnName='Country' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='19' Binding='PIN' ColumnName='PIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='20' Binding='Mobile' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='21' Binding='AltMobile' ColumnName='Alt Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='22' Binding='OfficeNo' ColumnName='Office No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='23' Binding='ResidenceNo' ColumnName='Residence No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='24' Binding='ContactPerson' ColumnName='Contact Person' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='25' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='26' Binding='AltEmail' ColumnName='Alt Email' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='27' Binding='PAN' ColumnName='PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='28' Binding='TIN' ColumnName='TIN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='29' Binding='GST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='30' Binding='CST' ColumnName='CST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='31' Binding='LicenceNo' ColumnName='Licence No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='32' Binding='CENo' ColumnName='CE No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='33' Binding='CEDivision' ColumnName='CE Division' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='34' Binding='DOB' ColumnName='Date Of Birth' Caption=''  DataType='Text'  Width='100' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='35' Binding='MartialStatus' ColumnName='Marital Status' Caption=''  DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='36' Binding='MarriageAnniversary' ColumnName='Marriage Aniversary Date' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='37' Binding='WifeOrHusband' ColumnName='Wife/Husband' Caption=''  DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='38' Binding='WifeOrHusbandDOB' ColumnName='Wife/Husband DOB' Caption=''  DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='39' Binding='Child1DOB' ColumnName='Child1 DOB' Caption=''  DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='40' Binding='Child2DOB' ColumnName='Child2 DOB' Caption=''  DataType='Text'  Width='150' IsHidden='1' Total='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "</StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(columnStr);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are set on the grid before the data is loaded, using the columns
            // collected from the configuration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            bool success = false;
            long stateId = 0;

            // The filter criteria come from the current view model; ClearReportData replaces that
            // view model, so the criteria reset with it.
            XElement searchEle = _viewModel.GetReportFilterXElement(0);

            // Calls the party report stored procedure with the filter element and casts the
            // untyped rows back to DynamicPartyReportData.
            List<DynamicPartyReportData> result = ((List<object>)dch.GetReportDataList(SPName.dspRptParty.ToString(), searchEle, TransType.TT_SALDETREPORT.ToString(), new DynamicPartyReportData())).Cast<DynamicPartyReportData>().ToList();

            if (result != null && result.Count > 0)
            {
                // Select followed by ToList runs the lambda only for its side effect: each row's
                // State is changed in place. For example, State "12" parses to 12 and is replaced
                // by the description for id 12, while a State of "0", empty text or a name that is
                // not a number stays as it is.
                result.Select(x =>
                                        {
                                            success = long.TryParse(x.State, out stateId);
                                            if (success && stateId > 0)
                                            {
                                                x.State = lh.GetStateEnumDescriptionByGivenId(Convert.ToInt64(x.State));
                                            }
                                            return x;
                                        }).ToList();
                // The steps run in a fixed order: conditions filter the rows, grouping merges
                // them, and formulas are computed on the result, so formulas see grouped rows and
                // never rows that were filtered out.
                if (conditionsList.Count > 0)
                {
                    result = ((List<object>)gbh.GetConditionsDataList(result, conditionsList)).Cast<DynamicPartyReportData>().ToList();
                }
                // keysList is checked for null because GetKeysList may return null; grouping needs
                // at least one value column.
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    result = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(result, keysList, valuesList, new DynamicPartyReportData())).Cast<DynamicPartyReportData>().ToList();
                }
                if (FormulaEle != null)
                {
                    // The formula values are written into each row object in place; the list
                    // itself does not change.
                    result.Select(x =>
                    {
                        ch.GetFormulaXeleData(x, FormulaEle);
                        return x;
                    }).ToList();
                }

                // The view model, classList and the grid all get the same list instance.
                _viewModel._reportDataSource = result;
                classList = result;
                dynamicReport.dgReport.ItemsSource = classList;
                // Filtering or grouping can leave no rows even though the procedure returned some;
                // the grid is then detached, but the empty list stays in classList and in the view
                // model.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                // When the procedure returns nothing, all report state is reset, including the
                // summary panel.
                ClearReportData();
            }
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values, so spOptions must be rebound to its
            // summary object or the panel would keep showing the old figures.
            _viewModel = new DynamicPartyReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached before the list is cleared, and the list cleared is the one
            // last bound, the same instance the previous view model held.
            classList.Clear();
        }

        #region IReportOptions and IReportLayout implementations

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Reports that only the view-report option is available for this report.
            return (int)ReportWithOptions.ViewReport;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            // Three empty DynamicPartyReportData instances are passed as row templates for the
            // print design in Listing mode.
            nph.PrintDesignProcess(new DynamicPartyReportData(), new DynamicPartyReportData(), new DynamicPartyReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and configColumnsListXEle, which is null when no
            // configuration was found, so the print helper can choose the layout to use.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Each export call builds a new default column layout and passes FormulaEle, which may
            // be null.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the grid's current layout against this menu item; the result is always true,
            // whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearReportData();
        }
        #endregion

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source; classList and the view model keep their contents.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // GetColumnXElementList().Elements().Elements() goes from the root through
            // StandardColumns to the 41 Column elements, which are merged with the user's required
            // columns to give the fields for the pivot.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same merged column list as the pivot, plus an empty DynamicPartyReportData
            // instance as the row type for the chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicPartyReportData());
        }

        public void SMSReport()
        {
            // Sends SMS from the rows and summary on display, with the default layout and formula
            // settings.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, the advanced print passes neither this control nor FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public void BulkEmailReport()
        {
            BulkEmailHelper bulkHelper = new BulkEmailHelper();
            // Sends classList, the rows from the last View click, together with the summary source
            // and the panel values.
            bulkHelper.SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
