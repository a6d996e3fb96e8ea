/*
 * Shows a detailed sales or sales-return book report in a DevExpress grid hosted by dynamicReport,
 * with integrated tax split into up to six rate slabs. The constructor builds the grid columns
 * from saved configuration, or from a built-in default column list, and stores the formula,
 * grouping, condition and colour settings in fields. On Loaded, a tax-rate lookup renames the six
 * slab columns and copies the rates into the summary data. The View button reads the date range
 * from the view model and fetches rows from one of two stored procedures, chosen by menu item. It
 * then converts currency, filters by conditions, groups, applies formulas and binds the result.
 * Print, export, email, pivot, chart and configuration-save calls pass the grid, the summary and
 * the column definitions to ConfigurationHelper and related helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using PrivoLia.ReportsModel;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Printing;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;
using System.Windows.Documents;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.Windows.Documents.DocumentStructures;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using PrivoLia;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TaxType = TalleTor.LandevelEnums.TaxType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesBookWithIGSTDetailedReportUC.xaml
    /// </summary>
    public partial class SalesBookWithIGSTDetailedReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu item that opened this report. Its MenuItemId and BaseMenuItemId select the stored
        /// procedure, and its MenuItemName is passed to export and email as the report title.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of _fmData.MenuItemId taken in the constructor and passed to the print,
        /// print-design and email helpers.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Holds the summary object bound to spOptions (date range and IGST slab rates) and builds
        /// the filter XML sent to the stored procedures.
        /// </summary>
        SalesBookWithTaxesDetailedReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The last list bound to the grid by the View action.
        /// </summary>
        List<SalesBookWithTaxesDetailedReportData> classList;
        ObservableCollection<DevExpReportConfigurationData> list;
        ConfigurationHelper ch;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration. Grouping runs only
        /// when valuesList has entries.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// Row filters read from the Conditions configuration. They are applied to fetched rows
        /// only when the list is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element from saved configuration, or null when none was found.
        /// PrintReport and AdvPrintReport receive it as is.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Column list from ch for the current menu item. It is merged with either the configured
        /// or the default columns whenever columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Formula definitions. This starts as an empty Formula element and is replaced only by a
        /// non-empty FormulaColumn configuration, so it is never null.
        /// </summary>
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// Receives the configured columns that carry colour settings. ApplyingConfiguration
        /// replaces this initial element with a new Columns element before the constructor stores
        /// it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Helpers and collections are created first because ApplyingConfiguration uses ch, gbh,
        /// userRequiredColumnsList and dynamicReport to build the grid columns. Tax-rate headers
        /// are filled later by the Loaded handler, once those columns exist.
        /// </summary>
        public SalesBookWithIGSTDetailedReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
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
            // Binding spOptions to the summary object lets the on-screen options edit the same
            // instance that later supplies FromDateAsyyyyMMdd, ToDateAsyyyyMMdd and the IGST slab
            // rates.
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            dynamicReport.Tag = _fmData;
            Loaded += SalesBookWithIGSTDetailedReportUC_Loaded;
            // Set after ApplyingConfiguration, so Tag refers to the Columns element holding the
            // colour-bearing columns and not the initial ColumnsData element.
            this.Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// This constructor neither calls InitializeComponent nor creates helpers. Fields other
        /// than FormulaEle and colorsColumnXEle stay null, so report actions need an instance built
        /// with the other constructor.
        /// </summary>
        public SalesBookWithIGSTDetailedReportUC()
        {

        }
        /// <summary>
        /// Runs on every Loaded event: the slab headers and summary rates are recomputed, then ch
        /// sets focus within spOptions.
        /// </summary>
        private void SalesBookWithIGSTDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingTheScreen();
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Queries the party's valid taxes and keeps only entries whose TaxTypeId attribute equals
        /// the numeric value of TaxType.IntegratedTax, compared as strings. The n-th kept entry (n
        /// from 1 to 6) sets the headers of columns TaxableValuen and IGSTn and stores its rate in
        /// summary IGSTn. Entries past the sixth match no column. Example: if the second entry has
        /// IGSTRate 12, TaxableValue2 reads "Taxable 12.00%", IGST2 reads "IGST 12.00%" and the
        /// summary IGST2 becomes 12.
        /// </summary>
        private void LoadingTheScreen()
        {
            XElement TaxXEle = _viewModel.GetTaxXElementData();
            string taxClassXmlData = new DataConnHelper().GetResultFromDataBase(SPName.MSTSP_SELECTPARTYVALIDTAXS.ToString(), TaxXEle, TransType.GET_PARTY_VALID_TAX.ToString());
            decimal i;
            i = 0;
            // A null or empty result leaves every header as configured and the summary rates
            // unchanged.
            if (!string.IsNullOrEmpty(taxClassXmlData))
            {
                XElement taxDetailsXEle = XElement.Parse(taxClassXmlData);
                if (taxDetailsXEle != null && taxDetailsXEle.HasElements)
                {
                    List<XElement> taxesList = taxDetailsXEle.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals(Convert.ToString(Convert.ToInt32(TaxType.IntegratedTax)))).ToList();
                    int j = 0;
                    if (taxesList != null)
                    {
                        foreach (var data in taxesList)
                        {
                            // j is the 1-based position of this entry among the integrated-tax
                            // entries, and it decides which column pair the entry may rename.
                            j = j + 1;
                            // Every grid column is cast to DevExpGridTextColumn. Only a column
                            // whose name and position both match is changed, so a slab column
                            // absent from the grid is simply not renamed.
                            foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
                            {
                                string columnName = column.FieldName.ToString();
                                if (columnName == "TaxableValue1" && j == 1)
                                {
                                    // IGSTRate is read without a null check, so each kept entry
                                    // must carry that attribute. The "0.00" format gives two
                                    // decimals, for example 5 becomes "5.00".
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST1" && j == 1)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    // The summary rate is set only in the IGST column branch. If
                                    // the grid lacks IGST1, the summary IGST1 stays unchanged even
                                    // when TaxableValue1 is present.
                                    _viewModel._summaryData.IGST1 = i;
                                }
                                else if (columnName == "TaxableValue2" && j == 2)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST2" && j == 2)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    _viewModel._summaryData.IGST2 = i;
                                }
                                else if (columnName == "TaxableValue3" && j == 3)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST3" && j == 3)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    _viewModel._summaryData.IGST3 = i;
                                }
                                else if (columnName == "TaxableValue4" && j == 4)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST4" && j == 4)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    _viewModel._summaryData.IGST4 = i;
                                }
                                else if (columnName == "TaxableValue5" && j == 5)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST5" && j == 5)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    _viewModel._summaryData.IGST5 = i;
                                }
                                else if (columnName == "TaxableValue6" && j == 6)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "Taxable " + IGSTRate + "%";
                                }
                                else if (columnName == "IGST6" && j == 6)
                                {
                                    i = Convert.ToDecimal(data.Attribute("IGSTRate").Value);
                                    string IGSTRate = i.ToString("0.00");
                                    column.Header = "IGST " + IGSTRate + "%";
                                    _viewModel._summaryData.IGST6 = i;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Parses the default column definition afresh on each call, so every caller gets its own
        /// tree and can change it without affecting others. The root is ReportConfigurationData
        /// with one StandardColumns child, which is why callers use Elements().Elements() to reach
        /// the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Fifty-five columns with RNo 0 to 54. IsHidden='1' hides a column by default, and
            // amount columns set the Total and sum flags. RNo 33 to 44 are the six
            // TaxableValue/IGST pairs whose headers LoadingTheScreen rewrites. TypeId values are
            // filled in at run time from MstTypeId members.
            string columnXEle = " <ReportConfigurationData> <StandardColumns>" +
                      "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                      "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                      "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchName) + "' />" +
                      "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "'/>" +
                      "<Column RNo='9' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PartyName) + "'/>" +
                      "<Column RNo='10' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='11' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='12' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='13' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='14' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='15' Binding='PartyAddress3' ColumnName='Party Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='16' Binding='PartyMobile' ColumnName='Party MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='17' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='18' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='19' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='20' Binding='PartyGST' ColumnName='Party GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='21' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Tax) + "'/>" +
                      "<Column RNo='22' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent) + "'/>" +
                      "<Column RNo='23' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='24' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='25' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='26' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='27' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                      "<Column RNo='28' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                      "<Column RNo='29' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='30' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='31' Binding='TaxableExempted' ColumnName='Taxable Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='32' Binding='Exempted' ColumnName='Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='33' Binding='TaxableValue1' ColumnName='TaxableValue 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='34' Binding='IGST1' ColumnName='IGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='35' Binding='TaxableValue2' ColumnName='TaxableValue 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='36' Binding='IGST2' ColumnName='IGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='37' Binding='TaxableValue3' ColumnName='TaxableValue 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='38' Binding='IGST3' ColumnName='IGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='39' Binding='TaxableValue4' ColumnName='TaxableValue 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='40' Binding='IGST4' ColumnName='IGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='41' Binding='TaxableValue5' ColumnName='TaxableValue 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='42' Binding='IGST5' ColumnName='IGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='43' Binding='TaxableValue6' ColumnName='TaxableValue 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='44' Binding='IGST6' ColumnName='IGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='45' Binding='Cess' ColumnName='Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='46' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='47' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='48' Binding='CreditAmount' ColumnName='Credit Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='49' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='50' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.OpenVoucherTypes) + "'/>" +
                      "<Column RNo='51' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='52' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                      " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='53' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "<Column RNo='54' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                      "" +
                      "" +
                      "" +
                      "" +
                      "" +
                      "" +
                      "</StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(columnXEle);
        }
        /// <summary>
        /// Reads the saved configuration for this menu item and acts on each top-level child by
        /// name. StandardColumns builds the grid columns and collects colour columns, FormulaColumn
        /// replaces FormulaEle, GroupByData fills keysList and valuesList, and Conditions fills
        /// conditionsList. With no configuration, or a StandardColumns element without children,
        /// the default columns are used. If the configuration has children but no StandardColumns
        /// element, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starting from a new empty element means only colour columns from this configuration
            // are collected.
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement item in configXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the element
                        // appeared twice, the first one would be processed each time.
                        XElement StandardColumns = configXEle.Element("StandardColumns");
                        configColumnsListXEle = StandardColumns;
                        if (StandardColumns != null && StandardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumns.Elements().ToList()));
                            foreach (var item1 in StandardColumns.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child are kept, and
                                // btnView_Click passes them to AssignRowAndCellStyle. LINQ to XML
                                // stores a copy when an element that already has a parent is
                                // added, so the configuration tree itself is not changed.
                                if ((item1.Element("ColumnColor") != null || item1.Element("RowColor") != null) && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() skips the StandardColumns wrapper of the
                            // default definition to reach its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumn = configXEle.Element("FormulaColumn");
                        if (FormulaColumn != null && FormulaColumn.HasElements)
                        {
                            // An empty FormulaColumn is ignored, so FormulaEle keeps its earlier
                            // value.
                            FormulaEle = FormulaColumn;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var data in item.Elements())
                        {
                            if (data.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element overwrites the list
                                // read from an earlier one.
                                keysList = gbh.GetKeysList(data);
                            }
                            else if (data.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(data);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // This overload builds the condition list from the configuration element.
                        // The overload used during View applies that list to the rows.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Colour rules from colorsColumnXEle are applied to the grid on every View click, before
        /// the data is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport,
                            this.colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }
        /// <summary>
        /// Works only when both formatted dates in the summary are non-empty; otherwise it shows a
        /// warning. Rows pass through these steps in order: currency conversion, condition
        /// filtering, grouping, formulas, then binding. Because filtering comes before grouping,
        /// the groups contain only rows that passed the conditions.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            List<SalesBookWithTaxesDetailedReportData> salesOutputDataList = new List<SalesBookWithTaxesDetailedReportData>();
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The grid is emptied before fetching, so earlier rows are not left on screen
                // while new results are loaded.
                dynamicReport.dgReport.ItemsSource = null;
                // The report type is matched against MenuItemId or BaseMenuItemId, so a menu item
                // derived from one of the two reports uses the same procedure. When neither
                // matches, the list stays empty and the report is cleared below.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.SalesBookGSTDetailedReport) || _fmData.BaseMenuItemId == Convert.ToInt32(MenuItemId.SalesBookGSTDetailedReport))
                {
                    XElement InputXEle = _viewModel.GetReportFilterXElementForMultipleIdsForIGST();
                    salesOutputDataList = (dch.GetReportDataList(SPName.RPT_SALESBOOKWITHTAXDETAILED.ToString(), InputXEle, TransType.GET_SALES_TAXDATA.ToString(), new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList());
                }
                else if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.SalesReturnBookGSTDetailedReport) || _fmData.BaseMenuItemId == Convert.ToInt32(MenuItemId.SalesReturnBookGSTDetailedReport))
                {
                    XElement InputXEle = _viewModel.GetReportFilterXElementForMultipleIdsSalesReturnsForIGST();
                    salesOutputDataList = (dch.GetReportDataList(SPName.RPT_SALESRETURNBOOKWITHTAXDETAILED.ToString(), InputXEle, TransType.GET_SALESRETURN_TAXDATA.ToString(), new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList());
                }
                if (salesOutputDataList != null && salesOutputDataList.Count > 0)
                {
                    // Each amount is multiplied by the row's ExchangeRate. For example, Gross 1000
                    // with ExchangeRate 0.25 gives GrossInCC 250. The Select changes the same row
                    // objects and returns them.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        salesOutputDataList = salesOutputDataList.Select(x =>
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
                    if (conditionsList.Count > 0)
                    {
                        salesOutputDataList = gbh.GetConditionsDataList(salesOutputDataList.Cast<object>(), conditionsList).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // Grouping needs at least one value column. keysList is passed as it stands,
                    // even when empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        salesOutputDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(salesOutputDataList.Cast<object>(), keysList, valuesList, new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // FormulaEle is never null here, so ch evaluates the formulas on every row in
                    // place, each time View runs.
                    if (FormulaEle != null)
                    {
                        salesOutputDataList = salesOutputDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = salesOutputDataList;
                    dynamicReport.dgReport.ItemsSource = null;
                    // The list is assigned after a null reset, so the grid rebinds even when the
                    // same list object is supplied again.
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The count can drop to zero after condition filtering or grouping. In that
                    // case only the grid is emptied and the date pickers keep their values.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty fetch empties the grid and resets both date pickers to the
                    // current date and time.
                    ClearReportData();
                }
            }
            else
            {
                // The warning is chosen from the date pickers. With both empty, it asks for both
                // dates. With From set, it asks for To Date, even when To is also set. Otherwise
                // it asks for From Date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Only the grid is emptied; the dates and the summary are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot receives the default column definitions merged with the user's columns, not the
        /// configured StandardColumns, together with the current grid, summary and formulas.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Chart is built like Pivot, with an extra SalesListingReportData instance passed to
        /// ChartProcess.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }



        public int ReportID
        {
            get;
            set;
        }


        /// <summary>
        /// Returns 1 on every call. ViewReport below returns true without loading anything, because
        /// data is loaded only through the View button.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for _menuItemId in Normal mode, giving the helper three new empty
        /// SalesBookWithTaxesDetailedReportData instances.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper newpdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            newpdh.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null when the configuration had no StandardColumns element.
            // The helper receives this control, the grid host and spOptions for the header and
            // summary.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, (object)_viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, (object)_viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Returns whatever string ch produces for the exported grid, summary and default column
        /// definitions.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Uses the same grid, summary and column inputs as ExportReport, plus _menuItemId, and
            // returns ch's result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default column definitions and returns true
        /// whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Delegates to ClearReportData, so clearing also resets the date pickers.
        /// </summary>
        public void ClearReport()
        {
            ClearReportData();

        }
        /// <summary>
        /// Both date pickers are set to the current date and time, including the time of day, and
        /// the grid is emptied.
        /// </summary>
        private void ClearReportData()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;

        }



    }
}
