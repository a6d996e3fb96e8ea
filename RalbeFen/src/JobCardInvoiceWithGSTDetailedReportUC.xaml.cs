/*
 * Drives a GST job card invoice report screen built on a DevExpress grid. The constructor loads
 * the saved report configuration, which supplies the grid columns, formula columns, group-by keys
 * and values, filter conditions and color rules; when nothing is saved, a built-in layout of 62
 * columns is used. When the control loads, it reads the GST tax rates from the database, writes up
 * to six taxable, SGST and CGST column sets' percentages into their headers, and copies the rates
 * into the shared summary data. Clicking View fetches rows for the chosen dates, fills
 * currency-converted amounts, then applies conditions, grouping and formulas in that order before
 * binding the rows to the grid. The IReport members handle printing, exporting, emailing and
 * saving the layout, mostly by passing the grid, the column layout and the summary data to
 * ConfigurationHelper.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia.AutoModel;
using PrivoLia.ReportsModel;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System.Xml.Linq;
using GarlaRex;
using System.Data;
using Newtonsoft.Json;
using DevExpress.Xpf.Core;
#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JobCardInvoiceWithGSTDetailedReportUC.xaml
    /// </summary>
    public partial class JobCardInvoiceWithGSTDetailedReportUC : UserControl, IReport 
    {
        #region Properties
        /// <summary>
        /// Menu item the screen was opened for, taken from the constructor; the configuration,
        /// print, export and pivot helpers all receive it or its MenuItemId.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data behind spOptions, which carries the date range and the GST rates
        /// that LoadingTheScreen writes, and builds the XML filters sent to the stored procedures.
        /// </summary>
        private JobCardInvoiceWithTaxesDetailedReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows most recently bound to the grid by the View click, after conditions, grouping and
        /// formulas have been applied.
        /// </summary>
        private List<SalesBookWithTaxesDetailedReportData> classList;
        private ObservableCollection<DevExpReportConfigurationData> list;
        /// <summary>
        /// Shared configuration helper used for columns, styles, formulas, pivot, chart, printing
        /// and export; created once in the constructor and reused by every handler.
        /// </summary>
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula column definitions from the saved configuration; stays null unless a non-empty
        /// FormulaColumn element was found, and the View click skips formulas while it is null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the saved configuration; the View click groups rows
        /// only when valuesList is non-null and has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration; an empty list means the View click keeps
        /// every fetched row.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Replaced with a new element named "Columns" at the start of ApplyingConfiguration, so
        /// the "ColumnsData" instance created here is never the one that gets styled or stored in
        /// Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element, kept even when it has no children; it stays null when
        /// the configuration has no StandardColumns, and the print methods receive it either way.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Reads group-by keys, values and conditions from the configuration XML, and applies them
        /// to the fetched rows during the View click.
        /// </summary>
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Column list the current user may see; the default or configured columns are passed
        /// through it before they reach the grid, pivot or chart.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        public int ReportID { get; set; }
        /// <summary>
        /// Runs the stored procedure that returns the report rows on each View click.
        /// </summary>
        private DataConnHelper dch;
        private MSGHelper msh;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: InitializeComponent must run before spOptions and dynamicReport are
        /// touched, and the user column list must be loaded before ApplyingConfiguration, which
        /// filters columns through it.
        /// </summary>
        public JobCardInvoiceWithGSTDetailedReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            this._viewModel = new JobCardInvoiceWithTaxesDetailedReportViewModel();
            classList = new List<SalesBookWithTaxesDetailedReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Binding spOptions to the summary data lets the option controls and the GST rates
            // written in LoadingTheScreen share one object.
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Builds the grid columns and reads formulas, grouping and conditions now, so they are
            // ready before the first View click.
            ApplyingConfiguration();           
            // The grid control receives the menu item through its Tag.
            dynamicReport.Tag = _fmData;
            // The GST header labels are deferred to Loaded, where the grid columns added by
            // ApplyingConfiguration already exist.
            Loaded += JobCardInvoiceWithDetailedReportUC_Loaded;
            // Assigned after ApplyingConfiguration, so Tag holds the "Columns" element filled with
            // color rules rather than the field's initial value.
            Tag = colorsColumnXEle;
        }
        /// <summary>
        /// This constructor skips InitializeComponent and leaves all helpers and collections null.
        /// Only the constructor that takes LandevelMenuItemData sets up a working screen.
        /// </summary>
        public JobCardInvoiceWithGSTDetailedReportUC()
        {

        }
        #endregion
        /// <summary>
        /// Runs each time WPF raises Loaded, so the tax headers are rebuilt from the database
        /// whenever the control is loaded again.
        /// </summary>
        private void JobCardInvoiceWithDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingTheScreen();
            // Applied after the headers are relabelled, so the focus setup sees the finished
            // option panel.
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Relabels the GST amount columns with live tax rates. Each GST tax returned by the
        /// database takes the next slot from 1 to 6 in the order it arrives, and that slot's
        /// TaxableValueN, SGSTN and CGSTN columns get headers built from its rates. Example: if the
        /// first GST element has SGSTRate 9 and CGSTRate 9, the headers become "Taxable 9.00%",
        /// "SGST 9.00%" and "CGST 9.00%", and SGST1 and CGST1 in the summary data become 9. A
        /// seventh or later GST tax matches no column, and its rates go nowhere.
        /// </summary>
        private void LoadingTheScreen()
        {
            System.Xml.Linq.XElement spxele = _viewModel.GetTaxXElementData();
            // Queries the accounts stored procedure with the tax request built by the view model;
            // a null or empty reply leaves every header as configured.
            string taxResult = new DataConnHelper().GetResultFromDataBase(SPName.FsSrpAccounts.ToString(), spxele, TransType.AccountsData.ToString());
            decimal per = 00;
            if (!string.IsNullOrEmpty(taxResult))
            {
                var taxXele = System.Xml.Linq.XElement.Parse(taxResult);
                if (taxXele != null && taxXele.HasElements)
                {
                    // Keeps only tax elements whose TaxTypeId attribute equals the integer value
                    // of TaxType.GST written as a string; elements without that attribute are
                    // dropped, not treated as errors.
                    var dataElements = taxXele.Elements().Where(x=> x.Attribute("TaxTypeId") !=null && x.Attribute("TaxTypeId").Value.Equals( Convert.ToString(Convert.ToInt32(TaxType.GST))  )).ToList();
                    // Counts the GST taxes seen so far; its current value picks which numbered
                    // column set the present tax labels.
                    int cntGSTTaxes = 0;
                    if (dataElements != null)
                    {
                        // Each GST element here must carry SGSTRate and CGSTRate attributes,
                        // because the branches read their Value directly and convert it with
                        // Convert.ToDecimal.
                        foreach (var taxele in dataElements)
                        {
                            cntGSTTaxes++;                           
                            // Every grid column is cast to DevExpGridTextColumn, so the grid must
                            // contain only that column type.
                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                string strFieldName = col.FieldName.ToString();
                                // The taxable column header shows the SGST rate, not the combined
                                // SGST plus CGST rate.
                                if (strFieldName == "TaxableValue1" && cntGSTTaxes == 1)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST1" &&  cntGSTTaxes == 1)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " +str + "%";
                                    _viewModel._summaryData.SGST1 = per;
                                }
                                 else if (strFieldName == "CGST1" &&  cntGSTTaxes == 1)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " +str + "%";
                                    _viewModel._summaryData.CGST1 = per;
                                    // Stops scanning columns for this tax once its CGST column is
                                    // labelled. This works because the layout places TaxableValueN
                                    // and SGSTN before CGSTN; if CGSTN came first in the grid,
                                    // that slot's taxable and SGST headers would keep their old
                                    // text.
                                    break;
                                }
                                else if (strFieldName == "TaxableValue2" && cntGSTTaxes == 2)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST2" &&  cntGSTTaxes == 2)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " + str + "%";
                                    _viewModel._summaryData.SGST2 = per;
                                }
                                else if (strFieldName == "CGST2" &&  cntGSTTaxes == 2)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " + str + "%";
                                    _viewModel._summaryData.CGST2 = per;
                                    break;
                                }

                                else if (strFieldName == "TaxableValue3" && cntGSTTaxes == 3)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST3" &&  cntGSTTaxes == 3)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " + str + "%";
                                    _viewModel._summaryData.SGST3 = per;
                                }
                                else if (strFieldName == "CGST3" &&  cntGSTTaxes == 3)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " + str + "%";
                                    _viewModel._summaryData.CGST3 = per;
                                     break;
                                }
                                 else if (strFieldName == "TaxableValue4" && cntGSTTaxes == 4)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST4" &&  cntGSTTaxes == 4)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " + str + "%";
                                    _viewModel._summaryData.SGST4 = per;
                                }
                                else if (strFieldName == "CGST4" &&  cntGSTTaxes == 4)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " + str + "%";
                                    _viewModel._summaryData.CGST4 = per;
                                    break;
                                }else if (strFieldName == "TaxableValue5" && cntGSTTaxes == 5)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST5" &&  cntGSTTaxes == 5)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " + str + "%";
                                    _viewModel._summaryData.SGST5 = per;
                                }
                                else if (strFieldName == "CGST5" &&  cntGSTTaxes == 5)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " + str + "%";
                                    _viewModel._summaryData.CGST5 = per;
                                    break;
                                }
                                else if (strFieldName == "TaxableValue6" && cntGSTTaxes == 6)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "Taxable " +str + "%";
                                }
                                else if (strFieldName == "SGST6" &&  cntGSTTaxes == 6)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("SGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "SGST " + str + "%";
                                    _viewModel._summaryData.SGST6 = per;
                                }
                                else if (strFieldName == "CGST6" &&  cntGSTTaxes == 6)
                                {
                                    per = Convert.ToDecimal(taxele.Attribute("CGSTRate").Value);
                                    string str = per.ToString("0.00");
                                    col.Header = "CGST " + str + "%";
                                    _viewModel._summaryData.CGST6 = per;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the saved layout for this menu item and applies each top-level section by name:
        /// StandardColumns builds the grid and collects color rules, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList. Sections
        /// with other names are ignored. Columns are added only when a StandardColumns section
        /// exists or the configuration is null or empty.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var resele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh color rule container on every call, so rules from an earlier
            // configuration are not carried over.
            colorsColumnXEle = new XElement("Columns");
            if (resele != null && resele.HasElements)
            {
                foreach (XElement xele in resele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so with several such
                        // sections each iteration works on that first one.
                        var configColumnXEle = resele.Element("StandardColumns");
                        configColumnsListXEle = configColumnXEle;
                        if (configColumnXEle != null && configColumnXEle.HasElements)
                        {
                            // The configured columns are merged with the user's required columns
                            // by ConfigurationHelper before the grid builds them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnXEle.Elements().ToList()));
                            foreach (var item in configColumnXEle.Elements())
                            {
                                // Only columns that define a ColumnColor or RowColor child are
                                // kept; btnView_Click later passes this set to
                                // AssignRowAndCellStyle.
                                if (((item.Element("ColumnColor") != null) || (item.Element("RowColor") != null)) && item.HasElements)
                                {
                                    // The item already belongs to the configuration tree, so LINQ
                                    // to XML adds a copy of it here and leaves the original in
                                    // place.
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns section uses the built-in layout instead;
                            // the two Elements calls step from the root through StandardColumns
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaXEle = resele.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Group-by keys and values come from separate child elements, and either
                        // one may be missing without affecting the other.
                        foreach (var gbXele in xele.Elements())
                        {
                            if (gbXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbXele);
                            }
                            else if (gbXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbXele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // Without any saved configuration the built-in layout is used, and FormulaEle,
                // keysList, valuesList and conditionsList keep the values the constructor gave
                // them.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())));
            }
        }
        /// <summary>
        /// Builds the default column layout: a ReportConfigurationData root holding one
        /// StandardColumns element with 62 Column elements, RNo 0 through 61. Each Binding must
        /// match a property name on the report row type. TaxableValue1 to 6, SGST1 to 6 and CGST1
        /// to 6 are the fields that LoadingTheScreen relabels. Columns that refer to master lists
        /// carry a TypeId taken from the integer value of a MstTypeId member. Every call parses the
        /// string again and returns a new tree, so callers may change the result without affecting
        /// each other.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " <ReportConfigurationData> <StandardColumns>" +
             "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
             "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
             "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchMaster) + "' />" +
             "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZoneMaster) + "'/>" +
             "<Column RNo='9' Binding='Account' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customers) + "'/>" +
             "<Column RNo='10' Binding='ProductSalesAccount' ColumnName='Product Sales Acc' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='11' Binding='CustomerGroup' ColumnName='Customer Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='12' Binding='CustomerCode' ColumnName='Customer Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='13' Binding='CustomerDescription' ColumnName='Customer Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='14' Binding='CustomerAddress1' ColumnName='Customer Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='15' Binding='CustomerAddress2' ColumnName='Customer Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='16' Binding='CustomerAddress3' ColumnName='Customer Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='17' Binding='CustomerMobile' ColumnName='Customer MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='18' Binding='CustomerEmail' ColumnName='Customer Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='19' Binding='CustomerTIN' ColumnName='Customer TIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='20' Binding='CustomerPAN' ColumnName='Customer PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='21' Binding='CustomerGST' ColumnName='Customer GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='22' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='23' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClassMaster) + "'/>" +
             "<Column RNo='24' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TransporterMaster) + "'/>" +
             "<Column RNo='25' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='26' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='27' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='28' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
             "<Column RNo='29' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
             "<Column RNo='30' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
             "<Column RNo='31' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='32' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='33' Binding='TaxableExempted' ColumnName='Taxable Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='34' Binding='Exempted' ColumnName='Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='35' Binding='TaxableValue1' ColumnName='TaxableValue 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='36' Binding='SGST1' ColumnName='SGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='37' Binding='CGST1' ColumnName='CGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='38' Binding='TaxableValue2' ColumnName='TaxableValue 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='39' Binding='SGST2' ColumnName='SGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='40' Binding='CGST2' ColumnName='CGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='41' Binding='TaxableValue3' ColumnName='TaxableValue 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='42' Binding='SGST3' ColumnName='SGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='43' Binding='CGST3' ColumnName='CGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='44' Binding='TaxableValue4' ColumnName='TaxableValue 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='45' Binding='SGST4' ColumnName='SGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='46' Binding='CGST4' ColumnName='CGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='47' Binding='TaxableValue5' ColumnName='TaxableValue 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='48' Binding='SGST5' ColumnName='SGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='49' Binding='CGST5' ColumnName='CGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='50' Binding='TaxableValue6' ColumnName='TaxableValue 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='51' Binding='SGST6' ColumnName='SGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='52' Binding='CGST6' ColumnName='CGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='53' Binding='Cess' ColumnName='Cess' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='54' Binding='CreditAmount' ColumnName='Credit Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='55' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='56' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherTypeMaster) + "'/>" +
             "<Column RNo='57' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='58' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='59' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='60' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "<Column RNo='61' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
             "</StandardColumns> </ReportConfigurationData> ";
            // XElement.Parse throws on malformed text, so any edit to the string above must keep
            // it well-formed XML.
            return XElement.Parse(str);
        }
        #region Events
        /// <summary>
        /// Styles are applied before the data is loaded, so the color rules are in place when the
        /// new rows are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }
        /// <summary>
        /// Loads and shapes the report rows. It needs both date strings in the summary data;
        /// otherwise it shows a warning and leaves the grid unchanged. The steps are fetch,
        /// currency conversion, condition filtering, grouping, then formulas. Conditions run before
        /// grouping so that groups total only the rows that pass, and formulas run last so they see
        /// the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            List<SalesBookWithTaxesDetailedReportData> result = new List<SalesBookWithTaxesDetailedReportData>();
            if (!(string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)) && !(string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                XElement newXEle = _viewModel.GetReportFilterXElementForJobCardIdsForGST();
                // Asks the job card report stored procedure for GST grid rows; the row type
                // instance tells the helper which class to build, and the result is cast back to
                // that class.
                result = (dch.GetReportDataList(SPName.FsSrpJobCardReports.ToString(), newXEle, TransType.GridDataForJobCardWithGST.ToString(), new SalesBookWithTaxesDetailedReportData())).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                if (result != null && result.Count > 0)
                {
                    // Select is used only for its side effects, and ToList forces it to run.
                    // Without ToList the lambda would never execute. Each amount is multiplied by
                    // its row's exchange rate; for example Gross 1000 with ExchangeRate 1.5 gives
                    // GrossInCC 1500.
                    result.Select(x =>
                    {
                        x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate;
                        x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; x.CSTInCC = x.CST * x.ExchangeRate;
                        x.EdCessInCC = x.EdCess * x.ExchangeRate; x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate; x.STInCC = x.ST * x.ExchangeRate;
                        return x;
                    }).ToList();
                    if (conditionsList.Count > 0)
                    {
                        // Conditions may remove every row, which is why the count is checked again
                        // after binding.
                        result = (gbh.GetConditionsDataList(result, conditionsList)).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping returns a new list, so the converted values computed above must
                        // already be on the rows before this call.
                        result = (gbh.GroupingTheGivenListByUsingKeysAndValues(result, keysList, valuesList, new SalesBookWithTaxesDetailedReportData())).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas are written into each row in place, and ToList again forces the
                        // lazy Select to run.
                        result.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle); return x;
                        }).ToList();
                    }
                    classList = result;
                    // Assigning null first detaches the previous list before the new one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reached when rows were fetched but the conditions or grouping left none.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null fetch also resets both date pickers to the current date and
                    // time.
                    ClearReportData();
                }
            }
            else
            {
                // The warning is chosen from the pickers, not the summary strings: neither date
                // set asks for both, a From date alone asks for the To date, and any other case
                // asks for the From date.
                if (!(dpFromDate.SelectedDate.HasValue) && !(dpToDate.SelectedDate.HasValue))
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This Method is used to Clear the Report Grid Data
        /// </summary> 
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the item source, which leaves the grid with no rows; no placeholder
            // row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot is built from the built-in layout filtered by the user's columns, not from the
            // saved StandardColumns, and it receives a separate copy of the layout as its last
            // column argument.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,(GetColumnXElementList().Elements().Elements().ToList())), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, with a new SalesListingReportData instance passed as the
            // last argument.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements().ToList())), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

        /// <summary>
        /// The host receives a constant 1 from this control.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success; data loading itself happens only in the View click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer for this menu item in flat mode.
            NewPrintDesignHelper dh = new NewPrintDesignHelper(_menuItemId, PrintMode.Flat.ToString());
            // Three new, empty row instances are passed for the three data arguments of the
            // designer.
            dh.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.Flat.ToString());
        }

        public bool PrintReport()
        {
            // Printing combines the grid, the built-in layout, the formulas, the saved
            // StandardColumns (null when none was saved) and the option panel, and returns the
            // helper's result.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with a header and summary built from the view model's summary data
            // source and summary data, using the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export with header and summary as ExportReport and passes the file
            // to the helper's email step for this menu item.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        public bool SaveConfigSettings()
        {
            Helpers.ConfigHelperForTrans cht = new Helpers.ConfigHelperForTrans();
            // Saves the current grid layout against this menu item, with the built-in layout as
            // the column reference; the method returns true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        /// <summary>
        /// This method we clear the controls (all)
        /// </summary>
        public void ClearReport()
        {
            // Resets both pickers to the current date and time, then empties the grid; the
            // configuration, formulas and grouping loaded at construction stay in place.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// This method resets the dates and clears the report data
        /// </summary>
        private void ClearReportData()
        {
            // Called by the View click when the fetch returns no rows; it resets the pickers to
            // the current date and time, as ClearReport does.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
