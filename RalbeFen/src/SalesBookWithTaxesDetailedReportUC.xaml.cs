/*
 * Builds a WPF report screen for a detailed sales book with tax columns: it reads the saved layout
 * for the menu item, loads rows from a stored procedure and shows them in a DevExpress grid. The
 * constructor applies the saved configuration first. It adds grid columns from the saved
 * StandardColumns or from the built-in defaults in GetColumnXElementList, and it stores colour,
 * formula, group-by and condition settings in fields. When the control loads, LoadingTheScreen
 * fetches tax types, renames the numbered VAT and CST columns and stores their rates in the shared
 * summary data. The View button loads rows for the chosen dates, then applies currency conversion,
 * conditions, grouping and formulas in that order, and binds the result. Print, export, email,
 * pivot, chart and save-layout requests go to ConfigurationHelper and related helpers with the
 * same column, formula and summary state.
 */
#region NameSpaces

using PrivoLia.ReportsModel;
using RalbeFen.Helpers;
    using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Collections.ObjectModel;
using GarlaRex.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid;
using ValdaVio;                                                                              
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesBookWithTaxesDetailedReportUC.xaml
    /// </summary>
    public partial class SalesBookWithTaxesDetailedReportUC : UserControl, IReport
    {
        #region SpecificData

        /// <summary>
        /// Menu item data for this report; it supplies the menu item id, base menu item id, name
        /// and the key for the saved configuration lookup.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of the menu item id taken in the constructor, used by the print, print design and
        /// email members.
        /// </summary>
        private Int32 _menuItemId;
        /// <summary>
        /// Owns the summary data bound to the options panel and builds the tax request and report
        /// filter elements.
        /// </summary>
        private SalesBookWithTaxesDetailedReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid after the last View that returned data.
        /// </summary>
        private List<SalesBookWithTaxesDetailedReportData> classList;
        private ObservableCollection<DevExpReportConfigurationData> list;
        /// <summary>
        /// Shared helper for configuration, column merging, styling, pivot, chart, printing and
        /// export.
        /// </summary>
        private ConfigurationHelper ch;
        /// <summary>
        /// Group-by key names from the saved GroupByData; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Saved filter conditions; an empty list means no filtering on View.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration had none; it is passed to
        /// the print members.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Reads group-by and condition settings from the configuration and later applies them to
        /// the loaded rows.
        /// </summary>
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must see; every column set added to the grid here, and the pivot and
        /// chart inputs, are merged with this list first.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Runs the stored procedure that returns the report rows.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Shows the missing-date error messages.
        /// </summary>
        private MSGHelper msh;
        /// <summary>
        /// Saved formula columns. It starts as an empty Formula element and is only replaced by a
        /// non-null element, so it is never null in this class.
        /// </summary>
        private XElement FormulaEle = new XElement("Formula");
        private XElement FormulaXEle;
        /// <summary>
        /// Columns that carry colour settings. ApplyingConfiguration replaces this initial element
        /// with a new Columns element before the constructor stores it in Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the screen from the menu item data. The helpers and lists are created before the
        /// configuration is read, because ApplyingConfiguration writes into several of them.
        /// </summary>
        public SalesBookWithTaxesDetailedReportUC(LandevelMenuItemData fmData)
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
            // The options panel takes the view model's summary data as its data context; the View,
            // print, export, pivot and chart paths read that same object.
            spOptions.DataContext = _viewModel._summaryData;

            // Read before ApplyingConfiguration because each column-adding branch there merges
            // this list with the saved or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs in the constructor, before Loaded fires, so the grid columns already exist when
            // LoadingTheScreen looks them up by field name.
            ApplyingConfiguration();
            dynamicReport.Tag = _fmData;
            Loaded += SalesBookWithTaxesDetailedReportUC_Loaded;
            // Assigned after ApplyingConfiguration, so Tag holds the new Columns element with the
            // colour-carrying columns, not the initial ColumnsData element.
            Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// Calls no InitializeComponent and creates no helpers. Only the fields with initializers
        /// get values, so an instance built this way has no grid, menu data or helpers.
        /// </summary>
        public SalesBookWithTaxesDetailedReportUC()
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Tax headers are set here, after the control is loaded; focus handling for the options
        /// panel is applied afterwards.
        /// </summary>
        private void SalesBookWithTaxesDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingTheScreen();
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Fetches the tax type list through SpGetTaxTypeList, relabels the numbered tax columns
        /// and records their rates in the summary data. Nothing changes when the procedure returns
        /// an empty string or a root element with no children.
        /// </summary>
        private void LoadingTheScreen()
        {
            // The request element comes from the view model, and the result arrives as an XML
            // string that is parsed below.
            XElement xele = _viewModel.GetTaxXElementData();
            String outputXelement = new DataConnHelper().GetResultFromDataBase(SPName.SpGetTaxTypeList.ToString(), xele, TransType.Select.ToString());
            Decimal modifyData;
            modifyData = 0;

            if (!String.IsNullOrEmpty(outputXelement))
            {
                XElement outputXele = XElement.Parse(outputXelement);

                if (outputXele != null)
                {
                    if (outputXele.HasElements)
                    {
                        // Elements with TaxTypeId 1 feed the VAT1 to VAT5 columns and elements
                        // with TaxTypeId 2 feed CST1 and CST2. Elements without TaxTypeId, or with
                        // any other value, are ignored, and document order decides the numbering.
                        List<XElement> salesTaxList = outputXele.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("1")).ToList();

                        List<XElement> salesCSTTaxList = outputXele.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("2")).ToList();

                        // intCount is the 1-based position of the current tax element in its list,
                        // and position n maps to column VATn. Example: with entries A at rate 5
                        // and B at rate 12.5, VAT1 gets header A, VATRate1 becomes 5 and
                        // TaxableVAT1 becomes Taxable A, and B fills VAT2, VATRate2 and
                        // TaxableVAT2 the same way. A sixth or later entry matches no column and
                        // changes nothing.
                        Int32 intCount = 0;
                        if (salesTaxList != null)
                        {
                            foreach (XElement taxEle in salesTaxList)
                            {
                                intCount++;
                                // The foreach casts each grid column to DevExpGridTextColumn, so a
                                // column of any other type throws here. The loop stops at the
                                // first column whose field name matches the current position.
                                foreach (DevExpGridTextColumn exportColumnType in dynamicReport.dgReport.Columns)
                                {
                                  

                                    var fieldName = exportColumnType.FieldName.ToString();
                                    if (fieldName == "VAT1" && intCount == 1)
                                    {
                                        // The element must carry Name and VATRate attributes,
                                        // because a missing one makes .Value throw.
                                        // Convert.ToDecimal parses the rate with the current
                                        // culture.
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData=Convert.ToDecimal(taxEle.Attribute("VATRate").Value);
                                        _viewModel._summaryData.VATRate1 = modifyData;
                                        break;
                                    }
                                    else if (fieldName == "VAT2" && intCount == 2)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData=Convert.ToDecimal(taxEle.Attribute("VATRate").Value);
                                        _viewModel._summaryData.VATRate2 = modifyData;
                                        break;
                                    }
                                    else if (fieldName == "VAT3" && intCount == 3)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData=Convert.ToDecimal(taxEle.Attribute("VATRate").Value);
                                        _viewModel._summaryData.VATRate3 = modifyData;
                                        break;
                                    }
                                    else if (fieldName == "VAT4" && intCount == 4)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData=Convert.ToDecimal(taxEle.Attribute("VATRate").Value);
                                        _viewModel._summaryData.VATRate4 = modifyData;
                                        break;
                                    }
                                    else if (fieldName == "VAT5" && intCount == 5)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData=Convert.ToDecimal(taxEle.Attribute("VATRate").Value);
                                        _viewModel._summaryData.VATRate5 = modifyData;
                                        break;
                                    }
                                }

                                // A second pass over the columns gives the matching TaxableVATn
                                // column the tax name prefixed with Taxable.
                                foreach (DevExpGridTextColumn exportColumnType in dynamicReport.dgReport.Columns)
                                {

                                    var fieldName = exportColumnType.FieldName.ToString();
                                    if (fieldName == "TaxableVAT1" && intCount == 1)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                    else if (fieldName == "TaxableVAT2" && intCount == 2)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                    else if (fieldName == "TaxableVAT3" && intCount == 3)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                    else if (fieldName == "TaxableVAT4" && intCount == 4)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                    else if (fieldName == "TaxableVAT5" && intCount == 5)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                }
                            }
                        }

                        // Reset so the CST elements are numbered from 1, however many VAT entries
                        // there were.
                        intCount = 0;

                        if (salesCSTTaxList != null)
                        {
                            // Only the first two TaxTypeId 2 elements reach a column, and their
                            // CSTRate attribute feeds CSTRate1 and CSTRate2.
                            foreach (XElement taxEle in salesCSTTaxList)
                            {
                                intCount++;
                                foreach (DevExpGridTextColumn exportColumnType in dynamicReport.dgReport.Columns)
                                {
                                    var fieldName = exportColumnType.FieldName.ToString();
                                    if (fieldName == "CST1" && intCount == 1)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData = Convert.ToDecimal(taxEle.Attribute("CSTRate").Value);
                                        _viewModel._summaryData.CSTRate1 = modifyData;
                                        break;
                                    }
                                    else if (fieldName == "CST2" && intCount == 2)
                                    {
                                        exportColumnType.Header = taxEle.Attribute("Name").Value;
                                        modifyData = Convert.ToDecimal(taxEle.Attribute("CSTRate").Value);
                                        _viewModel._summaryData.CSTRate2 = modifyData;
                                        break;
                                    }
                                }

                                // Same second pass for CST: TaxableCST1 or TaxableCST2 gets the
                                // tax name prefixed with Taxable.
                                foreach (DevExpGridTextColumn exportColumnType in dynamicReport.dgReport.Columns)
                                {
                                    var fieldName = exportColumnType.FieldName.ToString();
                                    if (fieldName == "TaxableCST1" && intCount == 1)
                                    {

                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                    else if (fieldName == "TaxableCST2" && intCount == 2)
                                    {
                                        exportColumnType.Header = "Taxable " + taxEle.Attribute("Name").Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the saved report configuration for this menu item and acts on each child by name.
        /// StandardColumns adds grid columns and gathers colour settings, FormulaColumn replaces
        /// FormulaEle, GroupByData fills keysList and valuesList, and Conditions fills
        /// conditionsList. Children with other names are skipped, and when the configuration is
        /// null or empty the default columns are added instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaces the field's initial element, so the colour set holds only the columns
            // gathered below.
            colorsColumnXEle = new XElement("Columns");

            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement sw in configXele.Elements())
                {
                    if (sw.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if several exist,
                        // each pass through this branch works on that first one.
                        XElement configXele1 = configXele.Element("StandardColumns");
                        // Kept for PrintReport and AdvPrintReport. It stays null when no
                        // StandardColumns child is present.
                        configColumnsListXEle = configXele1;

                        if (configXele1 != null && configXele1.HasElements)
                        {
                            // The saved columns are merged with the user's required columns before
                            // they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configXele1.Elements().ToList()));
                            foreach (XElement colorXele in configXele1.Elements())
                            {
                                // Only columns that declare a ColumnColor or RowColor child are
                                // collected, and btnView_Click later passes this set to
                                // AssignRowAndCellStyle. LINQ to XML clones an element that
                                // already has a parent when it is added, so the configuration tree
                                // is left intact.
                                if (colorXele.Element("ColumnColor") != null || colorXele.Element("RowColor") != null)
                                {
                                    if (colorXele.HasElements)
                                    {
                                        colorsColumnXEle.Add(colorXele);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in
                            // defaults. GetColumnXElementList returns the root, so
                            // Elements().Elements() steps through StandardColumns to the Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (sw.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configXele2 = configXele.Element("FormulaColumn");

                        if (configXele2 != null && configXele2.HasElements)
                        {
                            // FormulaEle holds the saved formula columns, which the report methods
                            // below pass on.
                            FormulaEle = configXele2;
                        }

                    }
                    else if (sw.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read separately. A GroupByData element
                        // with only keys leaves valuesList empty, and that keeps grouping off on
                        // View.
                        foreach (XElement groupKeyData in sw.Elements())
                        {
                            if (groupKeyData.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupKeyData);
                            }
                            else if (groupKeyData.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupKeyData);
                            }
                        }
                    }
                    else if (sw.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces any earlier conditions; a non-empty list turns on filtering
                        // when View is clicked.
                        conditionsList = gbh.GetConditionsDataList(sw);
                    }
                }
            }
            else
            {
                // With no saved configuration, the default columns merged with the required
                // columns are used, and no colour, formula, grouping or condition settings are
                // loaded.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        /// <summary>
        /// Builds the default column layout by parsing an XML literal into a new tree on each call,
        /// so every caller gets its own copy. TypeId attributes come from MstTypeId values cast to
        /// int and spliced into the string. The root is ReportConfigurationData with one
        /// StandardColumns child holding the Column elements, which is the shape callers expect
        /// when they take Elements().Elements().
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // RNo runs from 0 to 54. The VAT, TaxableVAT, CST and TaxableCST Binding values use
            // the same names that LoadingTheScreen compares against the grid field names, so
            // renaming one side alone stops the header relabelling.
            String columnXele = @" 
<ReportConfigurationData>
		<StandardColumns>
            <Column RNo=""0"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0""/>
            <Column RNo=""1"" Binding=""Month"" ColumnName=""Month"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2""/>
            <Column RNo=""2"" Binding=""VS"" ColumnName=""VS"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""3"" Binding=""VN"" ColumnName=""VN"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""4"" Binding=""VoucherNo"" ColumnName=""Voucher No"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""5"" Binding=""UserName"" ColumnName=""User"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""6"" Binding=""Time"" ColumnName=""Time"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""7"" Binding=""Branch"" ColumnName=""Branch"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0"" TypeId =""" + ((Int32)MstTypeId.Branches).ToString() + @""" />
            <Column RNo=""8"" Binding=""BranchZone"" ColumnName=""Branch Zone"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + ((Int32)MstTypeId.BranchZones).ToString() + @"""/>
            <Column RNo=""9"" Binding=""Account"" ColumnName=""Party"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + ((Int32)MstTypeId.Accounts).ToString() + @"""/>
            <Column RNo=""10"" Binding=""PartyGroup"" ColumnName=""Party Group"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />

            <Column RNo=""11"" Binding=""PartyCode"" ColumnName=""Party Code"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""12"" Binding=""PartyDescription"" ColumnName=""Party Description"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""13"" Binding=""PartyAddress1"" ColumnName=""Party Address1"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""14"" Binding=""PartyAddress2"" ColumnName=""Party Address2"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""15"" Binding=""PartyAddress3"" ColumnName=""Party Address3"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""16"" Binding=""PartyMobile"" ColumnName=""Party MobileNo"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""17"" Binding=""PartyEmail"" ColumnName=""Party Email"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />

            <Column RNo=""18"" Binding=""PartyTIN"" ColumnName=""Party TIN"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""19"" Binding=""PartyPAN"" ColumnName=""Party PAN"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""20"" Binding=""PartyGST"" ColumnName=""Party GST"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />

            <Column RNo=""21"" Binding=""TaxClass"" ColumnName=""Tax Class"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + ((Int32)MstTypeId.TaxClasses).ToString() + @"""/>
            <Column RNo=""22"" Binding=""Transporter"" ColumnName=""Transporter"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" 
        + ((Int32)MstTypeId.Transporters).ToString() + @"""/>
            <Column RNo=""23"" Binding=""LRNo"" ColumnName=""LR No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""24"" Binding=""LRDate"" ColumnName=""LR Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""25"" Binding=""Waybill"" ColumnName=""Waybill"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""26"" Binding=""Remarks"" ColumnName=""Remarks"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" />


            <Column RNo=""27"" Binding=""Gross"" ColumnName=""Gross"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""0"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""3""/>
            <Column RNo=""28"" Binding=""GrossInCC"" ColumnName=""Gross In CC"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2"" />
            <Column RNo=""29"" Binding=""Disc"" ColumnName=""Disc"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""30"" Binding=""DiscInCC"" ColumnName=""Disc In CC"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""31"" Binding=""TaxableExempted"" ColumnName=""Taxable Exempted"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""32"" Binding=""Exempted"" ColumnName=""Exempted"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""33"" Binding=""TaxableVAT1"" ColumnName=""Taxable VAT1"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""34"" Binding=""VAT1"" ColumnName=""VAT 1"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""35"" Binding=""TaxableVAT2"" ColumnName=""Taxable VAT2"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""36"" Binding=""VAT2"" ColumnName=""VAT 2"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""37"" Binding=""TaxableVAT3"" ColumnName=""Taxable VAT3"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""38"" Binding=""VAT3"" ColumnName=""VAT 3"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""39"" Binding=""TaxableVAT4"" ColumnName=""Taxable VAT4"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""40"" Binding=""VAT4"" ColumnName=""VAT 4"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""41"" Binding=""TaxableVAT5"" ColumnName=""Taxable VAT5"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""42"" Binding=""VAT5"" ColumnName=""VAT 5"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""43"" Binding=""TaxableCST1"" ColumnName=""Taxable CST1"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""44"" Binding=""CST1"" ColumnName=""CST 1"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""45"" Binding=""TaxableCST2"" ColumnName=""Taxable CST2"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""46"" Binding=""CST2"" ColumnName=""CST 2"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>

            <Column RNo=""47"" Binding=""DueDate"" ColumnName=""Due Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""48"" Binding=""VoucherType"" ColumnName=""Voucher Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + ((Int32)MstTypeId.VoucherTypes).ToString() + @"""/>
            <Column RNo=""49"" Binding=""RefBillNo"" ColumnName=""Ref Bill No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""50"" Binding=""RefBillDate"" ColumnName=""Ref Bill Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""1"" Total=""0"" 
                GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/>

            <Column RNo=""51"" Binding=""Charges"" ColumnName=""Charges"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""52"" Binding=""Deductions"" ColumnName=""Deductions"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""53"" Binding=""Roundoff"" ColumnName=""Roundoff"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
            <Column RNo=""54"" Binding=""BillValue"" ColumnName=""Bill Value"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/>
          
		</StandardColumns>
</ReportConfigurationData>



";
            // Parse throws if the literal is not well-formed XML, so edits to the string must keep
            // quotes doubled, as the verbatim string requires.
            return XElement.Parse(columnXele); ;
        }

        /// <summary>
        /// Row and cell styles from colorsColumnXEle are applied before the data is loaded and
        /// bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        /// <summary>
        /// Loads and binds the report rows when both summary date strings are filled; otherwise it
        /// shows a message naming the missing date.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Clears the grid first, so old rows are gone even when the load returns nothing.
                dynamicReport.dgReport.ItemsSource = null;
                XElement reportfilterXele = _viewModel.GetReportFilterXElementForMultipleIds();

                // Sales returns, opened directly or through a menu item based on them, use their
                // own filter element, and the one built just above is dropped.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.SalesReturns) ||
                _fmData.BaseMenuItemId == Convert.ToInt32(MenuItemId.SalesReturns))
                    reportfilterXele = _viewModel.GetReportFilterXElementForMultipleIdsSalesReturns();


                // The helper returns its rows as objects. The cast to List<object> throws if it
                // returns another type, and Cast converts each row to the report data type.
                List<SalesBookWithTaxesDetailedReportData> salesbooktaxesreportdatalist = ((List<object>)dch.GetReportDataList(SPName.SpGetSalesBookWithTaxesDetailedReport.ToString(), reportfilterXele, TransType.Report.ToString(),
                         new SalesBookWithTaxesDetailedReportData())).Cast<SalesBookWithTaxesDetailedReportData>().ToList();

                if (salesbooktaxesreportdatalist != null && salesbooktaxesreportdatalist.Count > 0)
                {
                    // With currency calculations on, each InCC field becomes its base amount times
                    // ExchangeRate; a row with Gross 1000 and ExchangeRate 2 gets GrossInCC 2000.
                    // The lambda assigns on each item, ToList forces the lazy Select to run, and
                    // the list it returns is discarded.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        salesbooktaxesreportdatalist.Select(
                            x => { x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate;
                                x.CSTInCC = x.CST * x.ExchangeRate; x.EdCessInCC = x.EdCess * x.ExchangeRate; x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate; x.STInCC = x.ST * x.ExchangeRate;
                                return x;

                            }).ToList();

                    }
                    //Conditions

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so the grouped rows come only from rows
                        // that passed them. This step can leave zero rows.
                        salesbooktaxesreportdatalist = ((List<object>)gbh.GetConditionsDataList(salesbooktaxesreportdatalist, conditionsList)).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }

                    // Grouping needs at least one value name. keysList is only checked for null,
                    // so an empty key list with values still groups.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        salesbooktaxesreportdatalist = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(salesbooktaxesreportdatalist, keysList, valuesList, new SalesBookWithTaxesDetailedReportData())).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }

                    // FormulaEle is never null, so this step runs on every load. It runs after
                    // grouping and works on the grouped rows.
                    if (FormulaEle != null)
                    {
                        salesbooktaxesreportdatalist.Select(
                            x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    // classList keeps the rows that are about to be bound.
                    classList = salesbooktaxesreportdatalist;


                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Reached when the conditions filtered out every row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // Reached when the procedure returned no rows; the grid was already cleared
                    // above.
                    ClearReportData();
                }

            }
            else
            {
                // These messages check the date pickers, not the summary strings. With neither
                // date picked the message asks for both, with only a From date it asks for To, and
                // otherwise it asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }

            }

        }

        /// <summary>
        /// Unbinds the grid so an empty result shows no rows.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// The pivot gets the default columns merged with the required columns, not the saved
        /// StandardColumns, plus the current grid, summary data, a fresh default layout and the
        /// formulas.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Takes the same inputs as the pivot, plus a new SalesListingReportData instance as the
        /// last argument.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

        #region IReport Members

        public Int32 ReportID { get; set; }

        public Int32 ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Returns true without loading anything; rows are loaded only through the View button.
        /// </summary>
        public Boolean ViewReport()
        {
            return true;
        }
        /// <summary>
        /// Opens the print design for this menu item in Print mode, passing three new, empty
        /// SalesBookWithTaxesDetailedReportData instances.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Printing gets the default layout together with configColumnsListXEle, which is null when
        /// no saved StandardColumns was found, plus the formulas, summary data and options panel;
        /// the helper's result is returned.
        /// </summary>
        public Boolean PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Unlike PrintReport, this passes neither the formula element nor this control to the
        /// helper.
        /// </summary>
        public Boolean AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Exports the grid with header and summary values under the menu item name and returns the
        /// helper's string unchanged.
        /// </summary>
        public String ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Builds the export the same way as ExportReport, for this menu item id, and returns the
        /// helper's result.
        /// </summary>
        public Boolean EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the default column list for this menu item, then
        /// returns true whatever the helper did.
        /// </summary>
        public Boolean SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            //Do Nothing
        }

        /// <summary>
        /// Resets both date pickers to the current date and time and unbinds the grid; classList
        /// keeps the rows from the last View.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void ClearReportData()
        {
        }

        #endregion
    }

}
