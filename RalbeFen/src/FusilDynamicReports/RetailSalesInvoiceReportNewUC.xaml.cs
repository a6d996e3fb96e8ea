/*
 * Shows a configurable retail sales invoice listing in a grid, and hands printing, export, email,
 * pivot and chart work to shared helpers. The constructor reads the saved report configuration to
 * choose grid columns, cell colors, formula columns, group-by keys and values, and filter
 * conditions. When no standard columns are saved, it falls back to a built-in default column
 * layout. When View is clicked with both dates set, rows come from a stored procedure; numeric
 * party states are turned into descriptions and formulas are applied; then conditions filter the
 * rows and grouping reshapes them before binding. The parsed configuration is kept in fields that
 * the view, print and export paths all read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System.ComponentModel;    
namespace RalbeFen.FusilDynamicReports
{
    public partial class RetailSalesInvoiceReportNewUC : IReport
    {

        #region Global Variable
        /// <summary>
        /// Menu item passed in by the caller; it is the key for loading configuration and user
        /// columns, and it is stored as the report control's Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// _transactionId goes into the filter XML built on View, and _menuItemId is what the print
        /// and email helpers receive.
        /// </summary>
        int _transactionId, _menuItemId;
        RetailSalesInvoicesReportViewModel _viewModel;
        /// <summary>
        /// Set to an empty dictionary in the constructor and not read again in this class.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; it is replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<RetailSalesInvoicesReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children; the
        /// view, print, export, pivot and chart paths all receive it.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// This initial element is replaced by a new "Columns" element in ApplyingConfiguration, so
        /// the control Tag and cell styling work on the rebuilt element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// The saved StandardColumns element as found in configuration; it stays null when no
        /// configuration or no StandardColumns element exists, and it is passed to print as is.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Filter conditions from the saved configuration; an empty list means View skips the
        /// condition step.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        ReportConfigGroupByHelper gbh;
        MSGHelper msh;
        ListHelper lh;
        #endregion

        #region Constructor
        /// <summary>
        /// Columns the user chose for this menu item; it is merged with either the saved or the
        /// default column definitions whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The order matters here: user columns must be loaded before ApplyingConfiguration merges
        /// them into the grid, and the Tag is set only afterwards so it refers to the rebuilt
        /// colors element.
        /// </summary>
        public RetailSalesInvoiceReportNewUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            _viewModel = new RetailSalesInvoicesReportViewModel();
            classList = new List<RetailSalesInvoicesReportData>();
            filterDict = new Dictionary<string, string>();
            // The sales invoice menu item enum is converted to an int and used as the transaction
            // id in the report filter.
            _transactionId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesInvoice);
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            // Loaded before ApplyingConfiguration, which passes it to every column-merge call.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel (dates and other filters) to the summary data that View
            // reads its dates from.
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemsSource();
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;

        }
        /// <summary>
        /// Parameterless constructor that does no setup; InitializeComponent is not called and
        /// helper fields stay null, so report methods are not usable on an instance made this way.
        /// </summary>
        public RetailSalesInvoiceReportNewUC()
        {

        }
        #endregion






        /// <summary>
        /// A fresh ConfigurationHelper supplies the branch list, which is stored on the view model
        /// so the combo's typed-text handler can search the same list.
        /// </summary>
        private void AssignComboBoxItemsSource()
        {
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
        }
        /// <summary>
        /// Walks the top-level elements of the saved configuration and dispatches on each element
        /// name. An element with an unrecognised name is ignored. Grid columns are added exactly
        /// once on each path: from StandardColumns when it has children, otherwise from the default
        /// layout.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configDataList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // The colors element is rebuilt on every call, so only columns from the current
            // configuration carry colors.
            colorsColumnXEle = new XElement("Columns");

            if (configDataList != null && configDataList.HasElements)
            {
                foreach (var configData in configDataList.Elements())
                {

                    if (configData.Name.ToString().Equals("StandardColumns"))
                    {
                        // The lookup goes back to the parent for the first StandardColumns element
                        // rather than using the loop variable, so a second StandardColumns element
                        // would reuse the first one.
                        var standardColEleList = configDataList.Element("StandardColumns");
                        configColumnsListXEle = standardColEleList;
                        if (standardColEleList != null && standardColEleList.HasElements)
                        {
                            // The saved column definitions are merged with the user's required
                            // columns before the grid builds its columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColEleList.Elements().ToList()));

                            foreach (var item in standardColEleList.Elements())
                            {
                                // Only columns that define a ColumnColor child are collected;
                                // because each one already has a parent, LINQ to XML adds a copy
                                // of it to the colors element.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }

                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in default columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (configData.Name.ToString().Equals("FormulaColumn"))
                    {
                        // The formula element is kept only when it has children; an empty
                        // FormulaColumn leaves FormulaEle null.
                        var formulaEleList = configDataList.Element("FormulaColumn");
                        if (formulaEleList != null && formulaEleList.HasElements)
                        {
                            FormulaEle = formulaEleList;
                        }

                    }
                    else if (configData.Name.ToString().Equals("GroupByData"))
                    {

                        // GroupByData holds the GroupByKeys and GroupByValues children, which are
                        // parsed separately; a missing child leaves that list as it was set in the
                        // constructor.
                        foreach (var groupByData in configData.Elements())
                        {

                            if (groupByData.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByData);
                            }
                            else if (groupByData.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByData);

                            }
                        }
                    }

                    else if (configData.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configData);
                    }
                }
                // Configuration that exists but has no StandardColumns element still needs
                // columns, so the defaults are added here; when the element does exist, the loop
                // above has already handled it.
                if (configDataList.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // With no saved configuration, or an empty one, the grid gets the default columns
                // and no colors, formulas, grouping or conditions.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout as XML text and parses it into a new tree on every
        /// call. The root is ReportConfigurationData, StandardColumns sits under it, and Column
        /// elements sit under that, so callers use Elements().Elements() to reach the columns.
        /// TypeId attributes are filled from enum values converted to ints. Each Column carries a
        /// binding name, caption, data type, width, hidden flag, total and grouping flags, and a
        /// pivot type, which the shared helpers read.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var xEleStr = " <ReportConfigurationData> " +
                        " <StandardColumns> " +

                              " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/> " +

                              " <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +

                              " <Column RNo='5' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +


                              " <Column RNo='6' Binding='PartyGST' ColumnName='Party GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              " <Column RNo='7' Binding='PartyState' ColumnName='Party State' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +



                              " <Column RNo='8' Binding='SalesAccount' ColumnName='Sales A/C' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchSalesAccount) + "'/>" +

                              " <Column RNo='9' Binding='CashAccount' ColumnName='Cash A/C' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchCashAccount) + "'/>" +

                              " <Column RNo='10' Binding='CardAccount' ColumnName='Card A/C' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchCardAccount) + "'/>" +

                              " <Column RNo='11' Binding='LoyalityAccount' ColumnName='Loyality A/C' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +



                              " <Column RNo='12' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceList) + "'/>" +

                              " <Column RNo='13' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass) + "'/>" +

                              " <Column RNo='14' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                             " <Column RNo='15' Binding='DOB' ColumnName='Date Of Birth' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>   " +

                             " <Column RNo='16' Binding='MarriageAnniversary' ColumnName='MarriageAnniversary' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/> " +

                              " <Column RNo='17' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='18' Binding='DiscStructure' ColumnName='Disc Structure' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='19' Binding='Scheme' ColumnName='Scheme' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='20' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='21' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='22' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive) + "'/>" +

                              " <Column RNo='23' Binding='ExecutiveCode' ColumnName='Executive Code' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='24' Binding='ExecutiveDesc' ColumnName='Executive Description' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +


                              " <Column RNo='25' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +


                              " <Column RNo='26' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/> " +

                              " <Column RNo='27' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product) + "'/> " +

                              " <Column RNo='28' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='29' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='30' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='31' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Brand) + "'/>" +

                              " <Column RNo='32' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Category) + "'/>" +

                              " <Column RNo='33' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SubCategory) + "'/>" +

                              " <Column RNo='34' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Type) + "'/>" +

                              " <Column RNo='35' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SubType) + "'/>" +

                              " <Column RNo='36' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Style) + "'/>" +

                              " <Column RNo='37' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='38' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Variant) + "'/>" +
                              " <Column RNo='39' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Color) + "'/>" +

                              " <Column RNo='40' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Size) + "'/>" +

                              " <Column RNo='41' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +

                              " <Column RNo='42' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='43' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +

                              " <Column RNo='44' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='45' Binding='Disc' ColumnName='Disc' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='46' Binding='AssVal' ColumnName='Ass Val' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                              " <Column RNo='47' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> " +

                              " <Column RNo='48' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +

                              " <Column RNo='49' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='50' Binding='VAT' ColumnName='SGST' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +

                              " <Column RNo='51' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                              " <Column RNo='52' Binding='CST' ColumnName='IGST' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                              " <Column RNo='53' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                              " <Column RNo='54' Binding='BillDiscAfterNet' ColumnName='B Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +

                              " <Column RNo='55' Binding='FinalNet' ColumnName='Final Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> " +
                          "</StandardColumns>" +
                      "</ReportConfigurationData>";

            // Parsing creates a separate tree on each call, so callers can change the result
            // without affecting later calls.
            return XElement.Parse(xEleStr);

        }
        /// <summary>
        /// Cell colors are applied to the grid before data is loaded, so the new rows pick up the
        /// configured styles.
        /// </summary>
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Does nothing unless both the from and to dates are set, and the grid keeps whatever it
        /// showed before. Rows go through a fixed order: state lookup, then formulas, then
        /// conditions, then grouping. The order matters because conditions and grouping work on the
        /// values that the earlier steps produced.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Filter XML is built from the transaction id and the two yyyyMMdd dates held in
                // the summary data.
                var reportxEle = _viewModel.GetReportFilterXElement(_transactionId, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure name and transaction type are passed as strings; an empty
                // RetailSalesInvoicesReportData tells the helper which row type to build, and each
                // result is cast back to it.
                var list = (from reportData in dch.GetReportDataList(TalleTor.LandevelEnums.SPName.p_r_lst_SalesInvoice.ToString(), reportxEle, TalleTor.LandevelEnums.TransType.RetailSalesInvoice.ToString(), new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>()
                            select reportData).ToList();

                if (list != null && list.Count > 0)
                {
                    //** StateName goes Here
                    bool result = false;
                    long stateId = 0; // will be initialize with default value
                    // Select with ToList is used only for its side effect on each row; ToList
                    // forces the lambda to run. For example, PartyState "27" parses to 27, which
                    // is greater than 0, so it is replaced with the description from ListHelper.
                    // Non-numeric text, or "0", is left unchanged.
                    list.Select(x =>
                     {
                         result = Int64.TryParse(x.PartyState, out stateId);
                         if (result && stateId > 0)
                         {
                             x.PartyState = lh.GetStateEnumDescriptionByGivenId(Convert.ToInt64(x.PartyState));
                         }
                         return x;
                     }).ToList();

                    if (FormulaEle != null)
                    {
                        // When formula columns are configured, each row is passed to the helper
                        // with the formula element; ToList forces this to run for every row before
                        // conditions are checked.
                        list.Select(x =>
                                           {
                                               ch.GetFormulaXeleData(x, FormulaEle);
                                               return x;
                                           }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions can remove rows, so the list can become empty here even
                        // though the stored procedure returned data.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {

                            // Grouping replaces the list with grouped rows built by the helper; it
                            // runs only when group-by values exist, even if keys are present.
                            list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();

                        }
                    }
                    classList = list;
                    // Setting the source to null before assigning makes the grid drop its old rows
                    // and bind to the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reached when conditions or grouping left no rows; the grid's source is set
                    // to null again.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result resets the view model, options panel, branch list
                    // and grid.
                    ClearReportData();
                }
            }
        }
        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Returns a fixed value to the IReport caller.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Always reports success to the IReport caller.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in single-content mode and passes three empty
        /// RetailSalesInvoicesReportData instances to the helper.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.SingleContent.ToString());
            printHelper.PrintDesignProcess(new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), PrintMode.SingleContent.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the default layout and the saved StandardColumns element,
            // which may be null, along with the formula element and the current options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            // Advanced print receives no formula element, only the default layout and the saved
            // columns.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export uses the grid's current rows plus summary values, with the menu item name
            // given to the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Emailing builds the same kind of export as ExportReport and passes the menu item id
            // for sending.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }



        /// <summary>
        /// Saves the grid's current layout against the default columns through
        /// ConfigHelperForTrans, then returns true regardless of what the helper did.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelpForTrans = new ConfigHelperForTrans();
            configHelpForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }


        /// <summary>
        /// The dates are set on the current summary data first; ClearReportData then replaces the
        /// view model, so the rebound panel shows the new view model's summary data.
        /// </summary>
        public void ClearReport()
        {
            _viewModel._summaryData.FromDate = DateTime.Now;
            _viewModel._summaryData.ToDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// A new view model replaces the old one, so the branch list has to be loaded again and the
        /// options panel rebound. The DataContext is nulled first so the panel drops its bindings
        /// to the old summary data.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new RetailSalesInvoicesReportViewModel();
            spOptions.DataContext = null;
            dynamicReport.dgReport.ItemsSource = null;
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemsSource();
            // classList is the list the grid was bound to; the grid source was nulled above before
            // the list is emptied.
            classList.Clear();
        }
        /// <summary>
        /// Only detaches the grid's data source; no row is added.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;

        }

        /// <summary>
        /// Typed text in the branch combo is handled by the shared helper, which searches the view
        /// model's branch list.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as System.Windows.Controls.ComboBox, e, _viewModel.BranchList);
        }

        /// <summary>
        /// The pivot helper gets user columns merged with the default layout, not with saved
        /// StandardColumns, together with the grid, the summary data and the formula element.
        /// </summary>
        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same column merge as pivot; an empty RetailSalesInvoicesReportData tells the chart
        /// helper which row type to use.
        /// </summary>
        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new RetailSalesInvoicesReportData());
        }

    }
}
