/*
 * Builds a purchase-book tax report inside a WPF user control that hosts a dynamic grid and
 * implements IReport for the host's print, export, email and configuration commands. The
 * constructor reads the menu item's stored layout and creates grid columns from it, or from a
 * built-in list of 47 columns when no layout is stored. It also keeps the formula, group-by and
 * condition settings in fields. When the control loads, tax records from the database rename the
 * VAT, VAT MRP and CST columns and store their rates in the summary data. Clicking View checks
 * both dates and fetches rows through a stored procedure, then converts currency, filters, groups
 * and applies formulas in that order before binding the rows to the grid.
 */
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PurchaseBookOnMRPTaxDetailedReportUC.xaml
    /// </summary>
    public partial class PurchaseBookOnMRPTaxDetailedReportUC : UserControl, IReport
    {
        #region Variables

        // XML Element for Reading Column and Sample values
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// Menu item given to the constructor; it supplies the menu item id, the name passed to
        /// export and email, and the key for reading stored configuration, and it becomes the
        /// grid's Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Source of the filter XML and of the summary object that the options panel binds to; that
        /// summary object also receives the tax rates found at load time and is passed to the
        /// print, export, pivot and chart calls.
        /// </summary>
        SalesBookWithTaxesDetailedReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid after the last successful View; the whole list is replaced on
        /// each fetch.
        /// </summary>
        List<SalesBookWithTaxesDetailedReportData> classList;
        ObservableCollection<DevExpReportConfigurationData> list;
        ConfigurationHelper ch;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; on View, grouping runs
        /// only when keysList is non-null and valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the Conditions configuration, applied on View before grouping, and
        /// only when the list is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element from stored configuration, handed to print and advanced
        /// print; it stays null when the configuration has no StandardColumns child or is missing
        /// altogether.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// User-required columns for this menu item, merged with each column list before it reaches
        /// the grid; it must be filled before ApplyingConfiguration runs.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Stored columns that carry a ColumnColor or RowColor setting; ApplyingConfiguration
        /// replaces this element, and the View click passes it to the style assignment.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        #region Constructor
        /// <summary>
        /// Creates the helpers and collections and then builds the grid columns from configuration.
        /// The order matters: ApplyingConfiguration reads userRequiredColumnsList and creates a new
        /// colorsColumnXEle, and only after that is the element stored in Tag.
        /// </summary>
        public PurchaseBookOnMRPTaxDetailedReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            this._fmData = fmData;
            this._menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            _viewModel = new SalesBookWithTaxesDetailedReportViewModel();
            classList = new List<SalesBookWithTaxesDetailedReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            // Binds the options panel to the summary object whose date strings are checked before
            // any fetch.
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            dynamicReport.Tag = _fmData;
            // Tax-based header renaming waits for Loaded; by then the columns added by
            // ApplyingConfiguration are in the grid and can be found by field name.
            this.Loaded += PurchaseBookOnMRPTaxDetailedReportUC_Loaded;
            // Assigned after ApplyingConfiguration because that method swaps in a new colors
            // element; assigning any earlier would leave Tag pointing at the discarded initial
            // one.
            this.Tag = colorsColumnXEle;
        }
        #endregion

        /// <summary>
        /// Creates a bare instance: InitializeComponent and all helper setup are skipped, so only
        /// FormulaEle and colorsColumnXEle are non-null, and most report members would reach null
        /// fields.
        /// </summary>
        public PurchaseBookOnMRPTaxDetailedReportUC()
        {
        }

        #region Events

        /// <summary>
        /// Renames the tax columns first, then lets the configuration helper set focus within the
        /// options panel.
        /// </summary>
        private void PurchaseBookOnMRPTaxDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            LoadingTheScreen();
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Fetches the tax definitions and retitles the tax columns after them, writing each rate
        /// into the summary data. The XML result is split into three groups by TaxTypeId and OnMRP.
        /// Within each group, the first element fills the slot-1 columns, the second fills the
        /// slot-2 columns, and any later element matches no column. An empty database result leaves
        /// the headers and rates untouched.
        /// </summary>
        private void LoadingTheScreen()
        {

            // The request XML comes from the view model, and the call is made with the
            // sales-voucher transaction type.
            var xele = _viewModel.GetTaxXElementData();
            string res = new DataConnHelper().GetResultFromDataBase(SPName.GetTaxesByTaxClassId.ToString(), xele, TransType.SalesVoucher.ToString());

            // taxperc only carries the value between the conversion and the summary field; each
            // rate also goes straight into its own summary property.
            decimal taxperc = 0;

            if (!string.IsNullOrEmpty(res))
            {

                // XElement.Parse throws on malformed text, so a non-empty result must be
                // well-formed XML.
                var xeleRes = XElement.Parse(res);


                if (xeleRes != null && xeleRes.HasElements)
                {
                    // TaxTypeId 1 with OnMRP 0 feeds the VAT columns, and TaxTypeId 1 with OnMRP 1
                    // feeds the VAT MRP columns. TaxTypeId 2 feeds the CST columns whatever its
                    // OnMRP value. Elements missing a required attribute are left out.
                    var groupVATOnMRP = xeleRes.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("1") && x.Attribute("OnMRP") != null && x.Attribute("OnMRP").Value.Equals("0")).ToList();
                    var indVATOnMRP = xeleRes.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("1") && x.Attribute("OnMRP") != null && x.Attribute("OnMRP").Value.Equals("1")).ToList();
                    var groupCST = xeleRes.Elements().Where(x => x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("2")).ToList();

                    // index is the 1-based position within the current group; it selects slot 1 or
                    // slot 2 and is reset before each group.
                    int index = 0;

                    if (groupVATOnMRP != null)
                    {
                        foreach (var taxele in groupVATOnMRP)
                        {
                            index += 1;

                            // Each column loop stops at its first match, so one column per slot is
                            // renamed. Example: VAT elements named A with rate 5 and B with rate
                            // 14.5 title VAT1 as A with VATRate1 5, and VAT2 as B with VATRate2
                            // 14.5.
                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                if (bindingPath == "VAT1" && index == 1)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    // Convert.ToDecimal parses with the current culture, and a
                                    // missing VATRate attribute makes Attribute return null, so
                                    // reading Value throws.
                                    taxperc = Convert.ToDecimal(taxele.Attribute("VATRate").Value);
                                    _viewModel._summaryData.VATRate1 = taxperc;
                                    break;
                                }
                                else if (bindingPath == "VAT2" && index == 2)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    taxperc = Convert.ToDecimal(taxele.Attribute("VATRate").Value);
                                    _viewModel._summaryData.VATRate2 = taxperc;
                                    break;
                                }
                            }

                            // A second pass titles the matching taxable-amount column with Taxable
                            // followed by the same name; in the example above, TaxableVAT1 becomes
                            // Taxable A.
                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                if (bindingPath == "TaxableVAT1" && index == 1)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                                else if (bindingPath == "TaxableVAT2" && index == 2)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                            }
                        }
                    }

                    // Reset so the first VAT MRP element maps to slot 1.
                    index = 0;

                    if (indVATOnMRP != null)
                    {
                        foreach (var taxele in indVATOnMRP)
                        {
                            index += 1;

                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                // VAT MRP rates go into VATMRPRate1 and VATMRPRate2, separate from
                                // the plain VAT rates.
                                if (bindingPath == "VATMRP1" && index == 1)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    taxperc = Convert.ToDecimal(taxele.Attribute("VATRate").Value);
                                    _viewModel._summaryData.VATMRPRate1 = taxperc;
                                    break;
                                }
                                else if (bindingPath == "VATMRP2" && index == 2)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    taxperc = Convert.ToDecimal(taxele.Attribute("VATRate").Value);
                                    _viewModel._summaryData.VATMRPRate2 = taxperc;
                                    break;
                                }
                            }

                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                if (bindingPath == "TaxableVATMRP1" && index == 1)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                                else if (bindingPath == "TaxableVATMRP2" && index == 2)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                            }
                        }
                    }

                    // Reset so the first CST element maps to slot 1.
                    index = 0;

                    if (groupCST != null)
                    {
                        foreach (var taxele in groupCST)
                        {
                            index += 1;

                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                if (bindingPath == "CST1" && index == 1)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    // CST elements carry their rate in CSTRate rather than
                                    // VATRate.
                                    taxperc = Convert.ToDecimal(taxele.Attribute("CSTRate").Value);
                                    _viewModel._summaryData.CSTRate1 = taxperc;
                                    break;
                                }
                                else if (bindingPath == "CST2" && index == 2)
                                {
                                    col.Header = taxele.Attribute("Name").Value;
                                    taxperc = Convert.ToDecimal(taxele.Attribute("CSTRate").Value);
                                    _viewModel._summaryData.CSTRate2 = taxperc;
                                    break;
                                }
                            }

                            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
                            {
                                var bindingPath = col.FieldName.ToString();

                                if (bindingPath == "TaxableCST1" && index == 1)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                                else if (bindingPath == "TaxableCST2" && index == 2)
                                {
                                    col.Header = "Taxable " + taxele.Attribute("Name").Value;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Reads the stored configuration for this menu item and applies it. Column definitions
        /// become grid columns, while formula, group-by and condition settings are kept in fields
        /// for the View click. Child elements are dispatched by name, so unknown names are ignored.
        /// A later GroupByKeys, GroupByValues or Conditions element overwrites the list from an
        /// earlier one.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configurationTotalData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh colors element; the constructor stores this new instance in Tag
            // afterwards.
            colorsColumnXEle = new XElement("Columns");

            // Columns are added only in the StandardColumns branch or in the final else, so a
            // non-empty configuration without a StandardColumns child leaves the grid with no
            // columns from this method.
            if (configurationTotalData != null && configurationTotalData.HasElements)
            {
                foreach (var item in configurationTotalData.Elements())
                {

                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is item itself
                        // when there is only one.
                        XElement standardColumnsData = configurationTotalData.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsData;

                        if (standardColumnsData != null && standardColumnsData.HasElements) // Checking for the data in the Columns Xelement and have child elements or not
                        {
                            // The stored columns are merged with the user-required list before the
                            // grid receives them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsData.Elements().ToList()));

                            foreach (var xele in standardColumnsData.Elements())
                            {
                                // Only columns with a colour setting are copied into
                                // colorsColumnXEle; the HasElements test already holds whenever
                                // either child exists.
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements)
                                    colorsColumnXEle.Add(xele);
                            }
                        }
                        else // If Configuration data is unavailable in DataBase then adding the default Columns
                        {
                            // Reduces the built-in layout to its Column elements: the first
                            // Elements step yields StandardColumns and the second yields its
                            // children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnData = configurationTotalData.Element("FormulaColumn");

                        if (formulaColumnData != null && formulaColumnData.HasElements)
                        {
                            // An empty FormulaColumn is ignored, so FormulaEle keeps its initial
                            // empty Formula element.
                            FormulaEle = formulaColumnData;
                        }
                    }

                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var groupItem in item.Elements())
                        {
                            if (groupItem.Name.ToString().Equals("GroupByKeys"))
                            {

                                // Keys and values are each rebuilt from their own child element by
                                // the group-by helper.
                                keysList = gbh.GetKeysList(groupItem);
                            }

                            else if (groupItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupItem);
                            }
                        }
                    }

                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Condition definitions are read from the XML here; on View, the
                        // same-named helper method taking the rows and this list does the
                        // filtering.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else // If The Configuration is NULL and The Dynamic Report is going to Load with Difeult Columns
            {
                // With no configuration at all, the built-in columns are used exactly as in the
                // empty-StandardColumns case.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns a freshly parsed built-in layout of 47 columns, RNo 0 to 46, on each call, so
        /// one caller's changes never reach another's copy. Each Column holds its binding, caption,
        /// data type, width, visibility, and total, group and pivot flags. Branch, BranchZone,
        /// Account, TaxClass and VoucherType also get a TypeId taken from the MstTypeId enum as an
        /// integer.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlData = @" <ReportConfigurationData> <StandardColumns>" +
                                                              "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                                              "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                                              "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                                                              "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone) + "'/>" +

                                                              "<Column RNo='9' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account) + "'/>" +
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
                                                              "<Column RNo='20' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                                              "<Column RNo='21' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass) + "'/>" +
                                                              "<Column RNo='22' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +


                                                              "<Column RNo='23' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                                              "<Column RNo='24' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                                              "<Column RNo='25' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='26' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='27' Binding='TaxableVAT1' ColumnName='Taxable VAT1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='28' Binding='VAT1' ColumnName='VAT 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='29' Binding='TaxableVAT2' ColumnName='Taxable VAT2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='30' Binding='VAT2' ColumnName='VAT 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='31' Binding='TaxableVATMRP1' ColumnName='Taxable VATMRP1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='32' Binding='VATMRP1' ColumnName='VAT MRP 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='33' Binding='TaxableVATMRP2' ColumnName='Taxable VATMRP2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='34' Binding='VATMRP2' ColumnName='VAT MRP 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                                              "<Column RNo='35' Binding='TaxableCST1' ColumnName='Taxable CST1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='36' Binding='CST1' ColumnName='CST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='37' Binding='TaxableCST2' ColumnName='Taxable CST2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='38' Binding='CST2' ColumnName='CST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                                              "<Column RNo='39' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='40' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TransactionType) + "'/>" +
                                                              "<Column RNo='41' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='42' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                                                              "<Column RNo='43' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='44' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                                              "<Column RNo='45' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                                              "<Column RNo='46' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                                              "</StandardColumns> </ReportConfigurationData> ";

            // Parsing throws if the concatenated text is not well-formed, so any edit to the
            // strings above must keep quotes and tags balanced.
            return XElement.Parse(xmlData);
        }

        #endregion

        #region Button Clicks

        /// <summary>
        /// Styles are assigned from the colour columns before the rows are loaded.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Assigning Row and Cell Styles/Colors
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        /// <summary>
        /// Loads the report rows for the selected dates and binds them to the grid. Rows pass
        /// through optional steps in a fixed order: currency conversion, condition filtering,
        /// grouping and then formula evaluation. That order means grouping sees only filtered rows
        /// and formulas see grouped rows. If either date string is empty, nothing is fetched and a
        /// warning names the missing date.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Clearing first means an empty fetch, or one that throws, leaves an empty grid
                // rather than the previous rows.
                dynamicReport.dgReport.ItemsSource = null;

                XElement xele = _viewModel.GetReportFilterXElementForPurchaseVoucher();

                // Rows come from the purchase-book stored procedure with a blank data object
                // passed alongside; Cast throws if any returned item is not a
                // SalesBookWithTaxesDetailedReportData.
                var dataSource = dch.GetReportDataList(SPName.GetRptPurchaseBookWithPivot.ToString(), xele, TalleTor.LandevelEnums.TransType.PurchaseBook.ToString(), new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();


                if (dataSource != null && dataSource.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is used for the assignments inside the lambda; ToList forces
                        // every row through it, and the list it returns is not kept. Each amount
                        // is multiplied by the row's exchange rate, so Gross 1000 at rate 1.5
                        // gives GrossInCC 1500.
                        dataSource.Select(x =>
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

                    // Shifting Conditions After data gets loaded

                    if (conditionsList.Count > 0)
                    {
                        // The helper's result replaces the row list before grouping runs.
                        dataSource = gbh.GetConditionsDataList(dataSource, conditionsList).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // Shifting GroupBy After Conditions Get below. Pass datasource, keys List and values list.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping builds its result rows with the blank data object passed in and
                        // replaces the list again.
                        dataSource = gbh.GroupingTheGivenListByUsingKeysAndValues(dataSource, keysList, valuesList, new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // After Having All Data Get Formula Column All Data and Show into Datagrid
                    if (FormulaEle != null)
                    {
                        // Formula values are filled for each row after grouping, using the same
                        // Select-and-ToList pattern. FormulaEle always starts as an empty Formula
                        // element, so this step runs even without configured formulas.
                        dataSource.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = dataSource;
                    // Setting null before assigning the new list makes the grid rebind even if it
                    // were given the same list instance.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here only through the conditions or grouping steps,
                    // since the fetch returned at least one row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty fetch leaves the grid cleared by the ItemsSource reset made before
                    // the fetch.
                    ClearReportData();
                }
            }
            else
            {
                // The warning is chosen from the pickers: both empty, From set so To is missing,
                // or otherwise From missing. Example: From chosen and To empty gives the To Date
                // message.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                    return;
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                    return;
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the bound rows; the grid's columns are not touched.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot receives the built-in columns merged with the user-required list, rather than the
        /// stored StandardColumns, along with the full built-in layout and the formula element.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Chart gets the same column inputs as pivot plus a blank data object.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesBookWithTaxesDetailedReportData());
        }

        #endregion

        #region Interface Implementation

        #region Data Member

        public int ReportID { get; set; }

        #endregion

        #region functions

        /// <summary>
        /// Tells the host this report uses the view-detail mode-wise option.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportOption.ViewDetailReportModeWise;
        }

        /// <summary>
        /// Always tells the host that viewing is available.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design for normal printing under this menu item id, passing three blank data
        /// objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.NormalPrint.ToString());
            printDesignHelper.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.NormalPrint.ToString());
        }

        /// <summary>
        /// Printing gets both the built-in layout and the stored StandardColumns element, which is
        /// null when no configuration provided one.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Advanced print takes the same column inputs as PrintReport but not the formula element
        /// or the control itself.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Export combines the grid, the view model's summary data source, the built-in columns and
        /// the formula element, and passes the menu item name along.
        /// </summary>
        public string ExportReport()
        {

            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Email uses the same inputs as ExportReport plus the menu item id.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Stores the current grid layout for this menu item against the built-in column list, and
        /// returns true once the helper call returns.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both pickers to the current date and time and empties the grid; the
        /// configuration, group-by and condition settings read at construction stay in place.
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

        #endregion
    }
}
