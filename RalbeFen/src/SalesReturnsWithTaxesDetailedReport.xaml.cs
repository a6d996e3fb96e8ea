/*
 * Fills a report grid with voucher rows and their tax columns and carries out the IReport actions
 * for it. The constructor reads the saved layout for the menu item and builds the grid columns
 * from it, or from the built-in default column XML when there is no layout. On Loaded, the tax
 * settings from the database rename the VAT and CST columns and store their rates in the view
 * model's summary data. View needs both dates. It fetches rows through a stored procedure, then
 * applies currency conversion, configured conditions, grouping and formulas in that order before
 * binding the rows. Pivot, chart, print, export and email hand the grid, the summary data and the
 * column XML to ConfigurationHelper.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using PrivoLia.ReportsModel;
using RalbeFen.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesReturnsWithTaxesDetailedReport.xaml
    /// </summary>
    public partial class SalesReturnsWithTaxesDetailedReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item data from the constructor; its MenuItemId and MenuItemName identify this
        /// report to the configuration, print and export helpers, and it is also stored in
        /// dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the filter and summary data; _summaryData is the DataContext of spOptions, so the
        /// date strings that View checks and the tax rates set in LoadingTheScreen live here.
        /// </summary>
        SalesBookWithTaxesDetailedReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid by the last View that returned data.
        /// </summary>
        List<SalesBookWithTaxesDetailedReportData> classList;
        ObservableCollection<DevExpReportConfigurationData> list;
        ConfigurationHelper ch;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; grouping runs only
        /// when valuesList has items.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions read from the Conditions configuration, applied to fetched rows before
        /// grouping when the list is not empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Replaced by an empty Columns element at the start of ApplyingConfiguration, which then
        /// fills it with the configured columns that have a ColumnColor child; btnView_Click styles
        /// cells from it and the constructor exposes it through this.Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Starts as an empty Formula element and is only ever replaced by a FormulaColumn element
        /// that has children, so it is never null in this class.
        /// </summary>
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// StandardColumns element of the saved configuration; stays null when the configuration
        /// has none, and is passed as is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        XElement FormulaXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user requires for this menu item; they are merged with the configured or
        /// default columns each time a column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        public SalesReturnsWithTaxesDetailedReport(FusilMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            _viewModel = new SalesBookWithTaxesDetailedReportViewModel();
            classList = new List<SalesBookWithTaxesDetailedReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            spOptions.DataContext = _viewModel._summaryData;
            // Must be loaded before ApplyingConfiguration, which merges it into every column list
            // it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Builds the grid columns here so that they already exist when Loaded renames the tax
            // headers.
            ApplyingConfiguration();
            dynamicReport.Tag = _fmData;
            this.Loaded += SalesReturnsWithTaxesDetailedReport_Loaded;
            // Set after ApplyingConfiguration has replaced colorsColumnXEle, so the Tag holds the
            // filled Columns element and not the initial ColumnsData one.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field unset and builds no visual tree.
        /// </summary>
        public SalesReturnsWithTaxesDetailedReport()
        {
        }

        private void SalesReturnsWithTaxesDetailedReport_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingTheScreen();
            ch.ControlFocusApplying(spOptions);
        }

        private void LoadingTheScreen()
        {
            // For Getting Headers and VATRate,CSTRate Values
            XElement viewPrintXEle = _viewModel.GetTaxXElementData();
            // Asks the tax-settings stored procedure for the list of taxes; a null or empty result
            // leaves the default headers and the summary rates unchanged.
            string result = new DataConnHelper().GetResultFromDataBase(SPName.UsP_Rpt_GetTaxSettings.ToString(), viewPrintXEle, TransType.ReportSettings.ToString());
            decimal headerRateValue = 0;
            // Separate counters number the VAT and CST elements in the order they arrive, so the
            // slot a tax lands in depends only on its position in the result.
            int vatCount = 0, cstCount = 0;
            if (!string.IsNullOrEmpty(result))
            {
                XElement headerXele = XElement.Parse(result);
                foreach (XElement taxtxele in headerXele.Elements())
                {
                    // Every element must carry TaxTypeId, or reading .Value throws. Type 1 becomes
                    // VATn, type 2 becomes CSTn, and any other type gets an empty slot that
                    // matches no column.
                    int taxTypeId = Convert.ToInt16(taxtxele.Attribute("TaxTypeId").Value);
                    // For elements of types 1, 2, 1, 1 the slots are VAT1, CST1, VAT2 and VAT3;
                    // VAT3 matches no column, so the third VAT neither renames a header nor sets a
                    // rate.
                    string taxField = taxTypeId == 1 ? "VAT" + (++vatCount) : taxTypeId == 2 ? "CST" + (++cstCount) : "";
                    // Columns are scanned in grid order and the loop breaks at the column of the
                    // element's slot: the first and second VAT elements fill VAT1 and VAT2, the
                    // CST elements CST1 and CST2.
                    foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                    {
                        string columnName = col.FieldName.ToString();
                        if (columnName == "VAT1" && taxField == "VAT1")
                        {
                            // A VAT1 slot only comes from type 1, so this test always holds here;
                            // the same is true of the three branches below.
                            if (taxTypeId == 1)
                                col.Header = taxtxele.Attribute("Name").Value;
                            // The rate is stored only when the matching column is in the grid; if
                            // no VAT1 column exists, VATRate1 keeps its previous value.
                            headerRateValue = Convert.ToDecimal(taxtxele.Attribute("VATRate").Value);
                            _viewModel._summaryData.VATRate1 = headerRateValue;
                            break;
                        }
                        else if (columnName == "VAT2" && taxField == "VAT2")
                        {
                            if (taxTypeId == 1)
                                col.Header = taxtxele.Attribute("Name").Value;
                            headerRateValue = Convert.ToDecimal(taxtxele.Attribute("VATRate").Value);
                            _viewModel._summaryData.VATRate2 = headerRateValue;
                            break;
                        }
                        else if (columnName == "CST1" && taxField == "CST1")
                        {
                            if (taxTypeId == 2)
                                col.Header = taxtxele.Attribute("Name").Value;
                            headerRateValue = Convert.ToDecimal(taxtxele.Attribute("CSTRate").Value);
                            _viewModel._summaryData.CSTRate1 = headerRateValue;
                            break;
                        }
                        else if (columnName == "CST2" && taxField == "CST2")
                        {
                            if (taxTypeId == 2)
                                col.Header = taxtxele.Attribute("Name").Value;
                            headerRateValue = Convert.ToDecimal(taxtxele.Attribute("CSTRate").Value);
                            _viewModel._summaryData.CSTRate2 = headerRateValue;
                            break;
                        }
                    }
                    // A second pass renames the Taxable column of the same slot; for example, a
                    // VAT1 tax named X gives that column the header Taxable X.
                    foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                    {
                        string columnName = col.FieldName.ToString();
                        if (columnName == "TaxableVAT1" && taxField == "VAT1")
                        {
                            if (taxTypeId == 1)
                                col.Header = "Taxable " + taxtxele.Attribute("Name").Value;
                            break;
                        }
                        else if (columnName == "TaxableVAT2" && taxField == "VAT2")
                        {
                            if (taxTypeId == 1)
                                col.Header = "Taxable " + taxtxele.Attribute("Name").Value;
                            break;
                        }
                        else if (columnName == "TaxableCST1" && taxField == "CST1")
                        {
                            if (taxTypeId == 2)
                                col.Header = "Taxable " + taxtxele.Attribute("Name").Value;
                            break;
                        }
                        else if (columnName == "TaxableCST2" && taxField == "CST2")
                        {
                            if (taxTypeId == 2)
                                col.Header = "Taxable " + taxtxele.Attribute("Name").Value;
                            break;
                        }
                    }
                }
            }
        }

        private void ApplyingConfiguration()
        {
            // Reads the saved layout for this menu item; a null or childless result means the
            // default columns are used.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement item in configEle.Elements())
                {

                    //Columns
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdElement = configEle.Element("StandardColumns");
                        // Kept even when the element has no children, so the print helpers receive
                        // it whenever the layout contains StandardColumns.
                        configColumnsListXEle = stdElement;
                        if (stdElement != null && stdElement.HasElements)
                        {
                            // The configured columns, merged with the user's required ones, become
                            // the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdElement.Elements().ToList()));

                            foreach (XElement dealTermsItem in stdElement.Elements())
                            {
                                // Only columns with a ColumnColor child are collected for cell
                                // styling.
                                if (dealTermsItem.Element("ColumnColor") != null && dealTermsItem.HasElements)
                                {
                                    colorsColumnXEle.Add(dealTermsItem);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the default XML;
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    //FormulaColumns
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaEle = configEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            // A FormulaColumn element with no children is ignored and FormulaXEle
                            // and FormulaEle keep their previous values.
                            FormulaXEle = formulaEle;
                            FormulaEle = formulaEle;
                        }
                    }
                    //GroupBy
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groubbyitem in item.Elements())
                        {
                            if (groubbyitem.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each GroupByKeys or GroupByValues child replaces the list read
                                // before it.
                                keysList = gbh.GetKeysList(groubbyitem);

                            }
                            else if (groubbyitem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groubbyitem);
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
                // With no saved layout, the grid gets the default columns plus the user's required
                // ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public XElement GetColumnXElementList()
        {
            // The default layout has 41 columns, RNo 0 to 40, each with a binding, display name,
            // data type, width, hidden flag and total/group flags. The master-data columns carry a
            // TypeId taken from the MstTypeId enum, and the amount columns have Total='1'.
            string StandardColumnsConfigXML = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.MstBranch).ToString() + @"' /><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.MstCommonIIFive).ToString() + @"'/><Column RNo='8' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.MstAccount).ToString() + @"'/><Column RNo='9' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='PartyAddress3' ColumnName='Party Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='PartyMobile' ColumnName='Party MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.MstTaxClass).ToString() + @"'/><Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='22' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='23' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='TaxableVAT1' ColumnName='Taxable VAT1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='VAT1' ColumnName='VAT 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='27' Binding='TaxableVAT2' ColumnName='Taxable VAT2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='VAT2' ColumnName='VAT 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='29' Binding='TaxableCST1' ColumnName='Taxable CST1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='30' Binding='CST1' ColumnName='CST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='31' Binding='TaxableCST2' ColumnName='Taxable CST2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='32' Binding='CST2' ColumnName='CST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='33' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='34' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.MstCommonI).ToString() + @"'/><Column RNo='35' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='36' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='37' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='38' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='39' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='40' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            // The XML is parsed anew on each call, so every caller gets its own tree. The root is
            // ReportConfigurationData, two levels above the Column elements.
            return XElement.Parse(StandardColumnsConfigXML);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles from the coloured configured columns are applied before the data is
            // fetched.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both formatted dates must be non-empty; otherwise nothing is fetched and a warning
            // names the missing date.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The grid is cleared first, so any path that ends without rows leaves it empty.
                dynamicReport.dgReport.ItemsSource = null;
                XElement reportFilterXele = _viewModel.GetReportFilterXElementForMultipleIdsSalesReturns();
                // Runs the detailed report procedure with the filter XML and casts each returned
                // item to the row type; an item of any other type makes the cast throw.
                List<SalesBookWithTaxesDetailedReportData> sbwdlist = dch.GetReportDataList(SPName.UsP_Rpt_SalesWithTaxDetailedReport.ToString(), reportFilterXele, TransType.Report.ToString(), new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                if (sbwdlist != null && sbwdlist.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is used only for its side effect: ToList forces the lambda over
                        // every row, and the list it builds is discarded. Each amount is converted
                        // in place; for example, Gross 100 at ExchangeRate 1.5 gives GrossInCC
                        // 150.
                        sbwdlist.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            x.CSTInCC = x.CST * x.ExchangeRate;
                            x.EdCessInCC = x.EdCess * x.ExchangeRate;
                            x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    // Conditions, grouping and formulas run in that order and after the
                    // conversion, so each step sees the converted fields.
                    if (conditionsList.Count > 0)
                    {
                        sbwdlist = gbh.GetConditionsDataList(sbwdlist, conditionsList).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // Grouping needs at least one value column; keysList may be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        sbwdlist = gbh.GroupingTheGivenListByUsingKeysAndValues(sbwdlist, keysList, valuesList, new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // FormulaEle is never null here (see its field), so this step runs on every
                    // fetch and passes each row to ch.GetFormulaXeleData with the configured or
                    // the empty Formula element.
                    if (FormulaEle != null)
                    {
                        sbwdlist.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = sbwdlist;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows, in which case the grid is cleared.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // ClearReportData has an empty body, so the grid stays as it was cleared
                    // above.
                    ClearReportData();
                }

            }
            else
            {
                // The messages look at the date pickers, not the summary strings: with no picker
                // set they ask for both dates, with only From set they ask for To, and with only
                // To set they ask for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else
                {
                    if (dpFromDate.SelectedDate != null)
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                    }
                }
            }
        }

        /// <summary>
        /// Only clears ItemsSource; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the default column XML merged with the user's required columns rather
            // than configColumnsListXEle, and passes the default XML again as a separate argument.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Takes the same arguments as the pivot, plus a new SalesListingReportData instance
            // for the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

        #region Global Methods

        public int ReportID { get; set; }

        #region IReport Interface Methods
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
            NewPrintDesignHelper pr = new NewPrintDesignHelper(_menuItemId, PrintMode.Designer.ToString());
            // The print designer receives three new, empty row objects together with the designer
            // mode string.
            pr.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.Designer.ToString());
        }
        public bool PrintReport()
        {
            // configColumnsListXEle is null when the saved layout has no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData,spOptions);
        }
        public String ExportReport()
        {
            // Export passes _summaryDataSource as well as _summaryData, and returns the string
            // produced by the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Hands the current grid layout and the default columns to ConfigHelperForTrans; the
            // method returns true unless the helper throws.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Both pickers are reset to the current date and time; the grid is cleared, but
            // classList keeps the last rows.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void ClearReportData()
        {
        }
        public bool AdvPrintReport()
        {
            // Like PrintReport, this passes configColumnsListXEle, which may be null, along with
            // the default column XML.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }


        #endregion

        #endregion
    }
}
