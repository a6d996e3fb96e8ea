/*
 * Builds a report screen listing job card invoices with up to six IGST rate slabs, each with its
 * own taxable-value and tax column. The constructor loads the saved report configuration and adds
 * the grid columns, falling back to a built-in default layout. When the control loads, the IGST
 * rates are read from the database and written into those columns' headers and the summary object.
 * The View button fetches rows for the chosen date range, then applies the configured conditions,
 * grouping and formulas in that order. The print, export, email, pivot and chart actions are
 * handed to ConfigurationHelper along with the default layout, formulas and summary object.
 */
using PrivoLia.AutoModel;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JobCardInvoiceWithIGSTDetailedReportUC.xaml
    /// </summary>
    public partial class JobCardInvoiceWithIGSTDetailedReportUC : UserControl, IReport
    {
        #region Data Members
        /// <summary>
        /// Menu item data passed into the constructor; it supplies the menu item id and name, and
        /// it is given to every configuration, print and export helper.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private Int32 _menuItemId;
        /// <summary>
        /// View model whose _summaryData holds the date filters and IGST rates, and which builds
        /// the filter XML sent to the database.
        /// </summary>
        private JobCardInvoiceWithTaxesDetailedReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// List last bound to the grid by the View action; it is replaced on each successful fetch.
        /// </summary>
        private List<SalesBookWithTaxesDetailedReportData> classList;
        private ObservableCollection<DevExpReportConfigurationData> list;
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula definitions applied to each fetched row. The field starts as an empty Formula
        /// element and is replaced only when the saved configuration has a FormulaColumn element
        /// with children.
        /// </summary>
        private XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when
        /// valuesList is non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filter conditions from the saved configuration; an empty list means no filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved columns that carry a ColumnColor or RowColor child, used for row and cell styling.
        /// ApplyingConfiguration replaces this initial element with a new Columns element.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element. It stays null when the configuration has none, and
        /// printing receives it in that state.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must see, loaded before ApplyingConfiguration because every column list
        /// built here is merged with it.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Sets up all helpers and collections, adds the grid columns from the configuration, and
        /// defers IGST header loading to the Loaded event.
        /// </summary>
        public JobCardInvoiceWithIGSTDetailedReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first, because spOptions and dynamicReport are XAML
            // elements used below.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            _viewModel = new JobCardInvoiceWithTaxesDetailedReportViewModel();
            classList = new List<SalesBookWithTaxesDetailedReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);

            // Binds the options panel to the same summary object that the date check reads and
            // that print and export receive, so user choices reach those paths.
            this.spOptions.DataContext = _viewModel._summaryData;
            // This must come before ApplyingConfiguration, which passes this list to every column
            // merge.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns here, so they already exist when LoadingTheScreen renames
            // their headers on Loaded.
            ApplyingConfiguration();
            this.dynamicReport.Tag = _fmData;
            this.Loaded += new RoutedEventHandler(JobCardInvoiceWithIGSTDetailedReportUC_Loaded);
            // Assigned after ApplyingConfiguration, so Tag holds the Columns element that method
            // created rather than the initial ColumnsData element.
            this.Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// This constructor does not call InitializeComponent or create any helper, so only the
        /// constructor that takes menu item data yields a working report.
        /// </summary>
        public JobCardInvoiceWithIGSTDetailedReportUC()
        {
        }
        #endregion
        /// <summary>
        /// Runs after construction, once the columns added by ApplyingConfiguration are in the
        /// grid, so their headers can be rewritten before focus is set on the options panel.
        /// </summary>
        private void JobCardInvoiceWithIGSTDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
         this.LoadingTheScreen();
            ch.ControlFocusApplying(this.spOptions);
        }

        /// <summary>
        /// Reads the tax table from the database and keeps only the IGST rows. The first matching
        /// row labels TaxableValue1 and IGST1, the second labels TaxableValue2 and IGST2, and so on
        /// up to six. Rows after the sixth match no column. Columns with no matching row keep the
        /// headers they were given when added.
        /// </summary>
        private void LoadingTheScreen()
        {
            XElement Taxparams = _viewModel.GetTaxXElementData();
            // An empty result leaves every header and summary rate unchanged.
            string res = new DataConnHelper().GetResultFromDataBase(Convert.ToString(LandevelEnums.SPName.uspFillServiceTaxes), Taxparams, Convert.ToString(TalleTor.LandevelEnums.TransType.UspFillServiceTaxes));
            decimal _rate = 0;
            if (!string.IsNullOrEmpty(res))
            {
                // XElement.Parse throws if the returned text is not well-formed XML.
                XElement resXele = XElement.Parse(res);
                if (resXele != null && resXele.HasElements)
                {
                    // Matches rows by comparing the TaxTypeId attribute text with the IGST enum
                    // converted to its integer string. Rows without the attribute are skipped.
                    var result = resXele.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals(Convert.ToString(Convert.ToInt32(LandevelEnums.TaxType.IGST)))).ToList();
                    // One-based position of the current IGST row; it selects which numbered column
                    // pair the row labels.
                    Int32 i = 0;
                    if (result != null)
                    {
                        foreach (XElement resultEle in result)
                        {
                            i = i + 1;
                            // The foreach casts every grid column to DevExpGridTextColumn, so
                            // every column here must be of that type.
                            foreach (DevExpGridTextColumn c1 in dynamicReport.dgReport.Columns)
                            {
                                String name = c1.FieldName.ToString();
                                // Each column matches at most one branch, because the suffix in
                                // its field name has to equal i. Example: for the second IGST row
                                // with IGSTRate "18", only TaxableValue2 and IGST2 change.
                                if (name == "TaxableValue1" && i == 1)
                                {
                                    // IGSTRate must be present and numeric on every matched row;
                                    // otherwise the attribute access or Convert.ToDecimal throws.
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    // Formats the rate to two decimals, so a rate of 18 gives the
                                    // header "Taxable 18.00%".
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST1" && i == 1)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    // The summary rate is stored only in the IGST branch, so if
                                    // the grid lacks the IGST1 column, IGST1 in the summary stays
                                    // unset even when a rate exists.
                                    _viewModel._summaryData.IGST1 = _rate;
                                }
                                else if (name == "TaxableValue2" && i == 2)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST2" && i == 2)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    _viewModel._summaryData.IGST2 = _rate;
                                }
                                else if (name == "TaxableValue3" && i == 3)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST3" && i == 3)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    _viewModel._summaryData.IGST3 = _rate;
                                }
                                else if (name == "TaxableValue4" && i == 4)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST4" && i == 4)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    _viewModel._summaryData.IGST4 = _rate;
                                }
                                else if (name == "TaxableValue5" && i == 5)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST5" && i == 5)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    _viewModel._summaryData.IGST5 = _rate;
                                }
                                else if (name == "TaxableValue6" && i == 6)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "Taxable " + IGST + "%";
                                }
                                else if (name == "IGST6" && i == 6)
                                {
                                    _rate = Convert.ToDecimal(resultEle.Attribute("IGSTRate").Value);
                                    var IGST = _rate.ToString("0.00");
                                    c1.Header = "IGST " + IGST + "%";
                                    _viewModel._summaryData.IGST6 = _rate;
                                }
                            }

                        }
                    }
                }
            }
        }

        #region Helpers
        /// <summary>
        /// Returns the built-in column layout: the binding, caption, data type, width, hidden flag
        /// and total or group-sum flags for each column. Some columns also carry a TypeId taken
        /// from the master-type enum. Its TaxableValue1 to TaxableValue6 and IGST1 to IGST6
        /// bindings are the field names LoadingTheScreen looks for.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The amount columns have Total and TotalSum set, while most descriptive columns are
            // hidden by default.
            string columnXelement = " <ReportConfigurationData>" +
                                " <StandardColumns>" +
                                 "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                  "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                  "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                  "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                  "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                  "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                  "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location).ToString() + "' />" +
                                  "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.LocationGroup).ToString() + "'/>" +
                                 " <Column RNo='9' Binding='Account' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Account).ToString() + "'/>" +
                                 " <Column RNo='10' Binding='ProductSalesAccount' ColumnName='Product Sales Acc' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  " +
                                 " <Column RNo='11' Binding='CustomerGroup' ColumnName='Customer Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='12' Binding='CustomerCode' ColumnName='Customer Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='13' Binding='CustomerDescription' ColumnName='Customer Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='14' Binding='CustomerAddress1' ColumnName='Customer Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='15' Binding='CustomerAddress2' ColumnName='Customer Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='16' Binding='CustomerAddress3' ColumnName='Customer Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='17' Binding='CustomerMobile' ColumnName='Customer MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='18' Binding='CustomerEmail' ColumnName='Customer Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='19' Binding='CustomerTIN' ColumnName='Customer TIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='20' Binding='CustomerPAN' ColumnName='Customer PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='21' Binding='CustomerGST' ColumnName='Customer GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 "  <Column RNo='21' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClassification).ToString() + "' />" +
                                 "  <Column RNo='22' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Transporter).ToString() + "' />" +
                                 "  <Column RNo='23' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "  <Column RNo='24' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='25' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='26' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='27' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                 " <Column RNo='28' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                 " <Column RNo='29' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='30' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='31' Binding='TaxableExempted' ColumnName='Taxable Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='32' Binding='Exempted' ColumnName='Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='33' Binding='TaxableValue1' ColumnName='TaxableValue 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='34' Binding='IGST1' ColumnName='IGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='35' Binding='TaxableValue2' ColumnName='TaxableValue 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='36' Binding='IGST2' ColumnName='IGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='37' Binding='TaxableValue3' ColumnName='TaxableValue 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='38' Binding='IGST3' ColumnName='IGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='39' Binding='TaxableValue4' ColumnName='TaxableValue 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='40' Binding='IGST4' ColumnName='IGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='41' Binding='TaxableValue5' ColumnName='TaxableValue 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='42' Binding='IGST5' ColumnName='IGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='43' Binding='TaxableValue6' ColumnName='TaxableValue 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='44' Binding='IGST6' ColumnName='IGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='45' Binding='Cess' ColumnName='Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 "  <Column RNo='46' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "<Column RNo='47' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType).ToString() + "' />" +
                                  "  <Column RNo='48' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "  <Column RNo='49' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' " +
                                 " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                  " <Column RNo='50' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 " <Column RNo='51' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                 "</StandardColumns> " +
                                 " </ReportConfigurationData> ";
            // Parses the string again on every call, so each caller gets its own element tree to
            // change or attach.
            return XElement.Parse(columnXelement);
        }

        /// <summary>
        /// Reads the saved report configuration and sorts its top-level elements into columns,
        /// colour rules, formulas, group-by lists and conditions. Columns are added only in the
        /// StandardColumns branch or when the configuration is empty. A configuration with other
        /// elements but no StandardColumns adds none.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement resultXelement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh container, so colour rules from any earlier configuration are not
            // kept.
            colorsColumnXEle = new XElement("Columns");
            if (resultXelement != null && resultXelement.HasElements)
            {
                foreach (XElement x in resultXelement.Elements())
                {
                    if (x.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.StandardColumns.ToString()))
                    {
                        // Looks the element up again by name, so if StandardColumns appears more
                        // than once, the first one is used.
                        XElement StandardColumnsXEle = resultXelement.Element(LandevelEnums.ReportConfigurationDataValues.StandardColumns.ToString());
                        configColumnsListXEle = StandardColumnsXEle;
                        if (StandardColumnsXEle != null && StandardColumnsXEle.HasElements)
                        {
                            // Merges the saved columns with the user-required columns before
                            // adding them to the grid.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumnsXEle.Elements().ToList()));
                            foreach (XElement xEle in StandardColumnsXEle.Elements())
                            {
                                // A column counts as a colour rule only if it has a ColumnColor or
                                // RowColor child element. LINQ to XML copies the element on Add
                                // because it already has a parent, so the saved configuration
                                // keeps it too.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the default
                            // layout. The double Elements() steps from the root through
                            // StandardColumns to the Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (x.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.FormulaColumn.ToString()))
                    {
                        XElement FormulaColumnXEle = resultXelement.Element(LandevelEnums.ReportConfigurationDataValues.FormulaColumn.ToString());
                        // An empty FormulaColumn leaves the initial empty Formula element in
                        // place.
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            this.FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (x.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.GroupByData.ToString()))
                    {
                        #region Group By
                        foreach (XElement xEle in x.Elements())
                        {
                            if (xEle.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.GroupByKeys.ToString()))
                            {
                                // Keys and values are read independently. If the element is
                                // missing, the list keeps its initial empty value, and grouping is
                                // skipped when there are no values.
                                keysList = gbh.GetKeysList(xEle);
                            }
                            else if (xEle.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(xEle);
                            }
                        }
                        #endregion
                    }
                    else if (x.Name.ToString().Equals(LandevelEnums.ReportConfigurationDataValues.Conditions.ToString()))
                    {
                        conditionsList = gbh.GetConditionsDataList(x);
                    }
                }
            }
            else
            {
                // Without a saved configuration, the grid uses the default layout merged with the
                // user-required columns.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Button Events
        /// <summary>
        /// Styles are applied before the data is fetched, so rows are styled from the colour rules
        /// as soon as they are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClickForDevExpress();
        }

        /// <summary>
        /// Fetches report rows for the selected dates. It fills the InCC amounts, applies
        /// conditions, then grouping, then formulas, and binds the result. A fetch with no rows
        /// resets the dates and clears the grid. Missing dates produce a message and no query.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            List<SalesBookWithTaxesDetailedReportData> resultList = new List<SalesBookWithTaxesDetailedReportData>();
            // Both date strings on the summary object must be non-empty before the stored
            // procedure is called.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = _viewModel.GetReportFilterXElementForMultipleIdsForIGST();
                // The data helper returns untyped rows built from the
                // SalesBookWithTaxesDetailedReportData template, and Cast converts each one back
                // to that type.
                resultList = dch.GetReportDataList(LandevelEnums.SPName.uspFillSalesBookWithTaxesDetailedReport.ToString(),
                    xele, Convert.ToString(LandevelEnums.TransType.UspFillSalesBookWithTaxesDetailedReport),
                    new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                if (resultList != null && resultList.Count > 0)
                {
                    // Changes each row in place; ToList only forces the lazy Select to run, and
                    // its result is discarded. Each InCC field is the base amount times
                    // ExchangeRate, so Gross 100 with ExchangeRate 1.5 gives GrossInCC 150.
                    resultList.Select(x =>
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
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter the rows before grouping, so grouped totals include
                        // only the rows that pass.
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Runs only when group-by values exist and keysList is not null, and
                        // replaces the detail rows with the grouped rows.
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas run last, on the grouped rows if grouping took place, and each
                        // row is changed in place.
                        resultList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = resultList;
                    // The grid's source is cleared before the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering or grouping can leave an empty list even though the fetch returned
                    // rows; in that case the grid is left with no source.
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
                // The message is chosen from the date pickers' state, while the check above reads
                // the summary object's date strings. If neither picker has a date, both are
                // requested; if only From is set, To is requested; otherwise From is requested.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Only detaches the grid's data source; it does not add any row.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot and chart both use the default layout merged with the user-required columns, not
        /// the saved columns, together with the current grid, summary object and formulas.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }
        #endregion

        #region Events

        public int ReportID
        {
            get; set;
        }
        /// <summary>
        /// Fixed option value reported through IReport.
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
        /// Opens the print designer for this menu item in POS print mode, giving it empty data
        /// instances as the layout source.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, Convert.ToString(PrintMode.POSPrint));
            ph.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(),
                new SalesBookWithTaxesDetailedReportData(), Convert.ToString(PrintMode.POSPrint));
        }

        /// <summary>
        /// Printing receives both the default layout and the saved columns; the saved columns are
        /// null when the configuration had no StandardColumns element.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the grid together with the summary source and values, using the menu item name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export as ExportReport and sends it by email under this menu item's
            // id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the grid's current layout against the default columns for this menu item, and
        /// always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var csh = new ConfigHelperForTrans();
            csh.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// Resets both pickers to the current date and time and unbinds the grid, for use through
        /// IReport.
        /// </summary>
        public void ClearReport()
        {
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Does the same resets as ClearReport, and is called when a fetch returns no rows.
        /// </summary>
        private void ClearReportData()
        {
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion
    }
}
