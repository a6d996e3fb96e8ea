/*
 * Builds a WPF report that sets product costs worked out from ingredient and adhoc-cost master
 * data beside cost rows the view model builds from stored-procedure data, and is driven by a host
 * through IReport. The constructor fills the price list, product group and tax class combos, then
 * builds grid columns from a saved configuration or from the built-in column XML. Clicking View
 * checks the options and builds per-product BOM cost rows from master data and dated rates. It
 * then fetches nine datasets, merges them through the view model and writes ACT cost fields
 * through GetFinalDataList. Formula, conditions and grouping are applied before the rows are
 * bound. classList holds the bound rows, and export and email act only when it has rows.
 */
#region USING DIRECTIVES

using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for CostSheetComparisonReportUC.xaml
    /// </summary>
    public partial class CostSheetComparisonReportUC : UserControl, IReport
    {

        #region MEMBER VARIABLES

        /// <summary>
        /// Menu item data passed in by the host; its MenuItemId selects the saved configuration and
        /// the print design, and the object is also stored in the report grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionSalesReportViewModel _viewModel;

        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the report grid. View replaces it, a product group change resets
        /// it to an empty list, and ExportReport and EmailReport act only when it has rows.
        /// </summary>
        List<ProductionSalesReportData> classList;
        /// <summary>
        /// Purchase rows reduced by the view model, with the reduced opening-stock rows appended;
        /// during View this feeds GettingRemainingDataForRMandFGForOpening.
        /// </summary>
        List<ProductionSalesReportData> purOpenClassList;
        List<ProductionSalesReportData> salesOpenClassList;

        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration. It stays null when no such element
        /// has children, and then no formula is applied to rows on View.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData element; grouping on View runs only
        /// when valuesList has entries.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Conditions read from configuration; rows are filtered on View only when this list has
        /// entries.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, which may be null or empty; it is
        /// handed to the print routines together with the built-in column XML.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must see; they are merged with the configured or the default columns
        /// whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        MSGHelper msh;

        #endregion

        #region CONSTRUCTORS

        public CostSheetComparisonReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            // Intializing ViewModel 

            _viewModel = new ProductionSalesReportViewModel();
            classList = new List<ProductionSalesReportData>();
            purOpenClassList = new List<ProductionSalesReportData>();
            salesOpenClassList = new List<ProductionSalesReportData>();

            ////// Prefilling
            spOptions.DataContext = _viewModel._summaryData;

            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // ch must exist before this call, and this list must be loaded before
            // ApplyingConfiguration runs below, which merges it into every column set it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Resets the static session-wide report element to null each time this report is
            // constructed.
            TalleTor.Constants.LoginUserSession.reportXElement = null;

            #region PriceList
            // One price list collection backs both the RM and the PM price list combos.
            _viewModel.PriceListList = new ListHelper().GetCommonMstDataList(MstTypeId.PriceList);
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboPMPriceList.ItemsSource = _viewModel.PriceListList;
            #endregion

            #region Product Groups 

            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.Product));

            // These product masters back the checkbox combo and also the text-input and key-down
            // search handlers at the end of the class.
            _viewModel.ProductGroupsList = new ListHelper().GetTop50MastersFromDataBase(typeIdsList, MasterType.MstProduct);

            _viewModel.ComboCheckBoxPGroupsList = _viewModel.GetComboCheckBoxProductGroupsList();
            comboProductGroup.ItemsSource = _viewModel.ComboCheckBoxPGroupsList;

            #endregion Product Groups

            #region TaxClassList 

            _viewModel.TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.TaxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            #endregion TaxClassList


            // Runs after the combos are filled. It builds the grid columns and loads the formula,
            // group-by and condition settings into the fields that View uses.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;

            // After this, any change to the checked groups empties the grid until View is clicked
            // again.
            comboProductGroup.SelectionChanged += comboProductGroup_SelectionChanged;
            this.Loaded += new RoutedEventHandler(CostSheetComparisonReportUC_Loaded);

            //// assigning LandevelMenuItemData to LandevelMenuItemData Grid Tag property
            dynamicReport.Tag = _fmData;

        }

        #endregion CONSTRUCTORS


        private void comboProductGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;

            // A new empty list, so Export and Email find no rows until the next View.
            classList = new List<ProductionSalesReportData>();

            // Recomputes the view model's summary over the empty list, using the built-in columns
            // and any formula, so stale summary values are replaced.
            _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

            // Refreshes the grid's footer totals now that it has no rows.
            dynamicReport.dgReport.UpdateTotalSummary();
        }


        void CostSheetComparisonReportUC_Loaded(object sender, RoutedEventArgs e)
        {
      
        }

        // Required Parameterless constructor for XAML
        public CostSheetComparisonReportUC()
        {
            // Only ch is created here. InitializeComponent is not called, and the view model,
            // lists and other helpers stay null in this form.
            ch = new ConfigurationHelper();
        }

        #region EVENTS

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1" and the tenth shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        /// <summary>
        /// Reads the saved configuration and dispatches on each child element's name.
        /// StandardColumns builds grid columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// keysList and valuesList, and Conditions fills conditionsList; other names are ignored. A
        /// null or childless configuration builds columns from the built-in XML. A configuration
        /// that has children but no StandardColumns adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Getting Configuration File from DB if exists 
            // Create Configuration from Table Structure if doesn't it in DB
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xEle in configXEle.Elements())
                {
                    string xEleName = xEle.Name.ToString();

                    if (xEleName.Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if duplicates exist,
                        // each pass handles that first one.
                        XElement columnsXele = configXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsXele;
                        // An empty StandardColumns falls back to the built-in XML. There,
                        // .Elements().Elements() steps from the root through StandardColumns to
                        // each Column element.
                        if (columnsXele != null && columnsXele.HasElements)
                        {
                            // Create Columns from Configuration File 
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));
                        }
                        else
                        {
                            // Create Columns from Table Structure
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEleName.Equals("FormulaColumn"))
                    {

                        XElement formulaXEle = configXEle.Element("FormulaColumn");

                        // A FormulaColumn without children leaves FormulaEle as it was, which is
                        // null on first load.
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (xEleName.Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a later duplicate
                        // replaces the list read from an earlier one.
                        foreach (XElement inXEle in xEle.Elements())
                        {
                            string inXEleName = inXEle.Name.ToString();

                            if (inXEleName.Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(inXEle);
                            }
                            else if (inXEleName.Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(inXEle);
                            }
                        }

                    }
                    else if (xEleName.Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // Create Columns from Table Structure
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout by parsing a fixed XML string on every call, so each
        /// caller gets a new, independent tree. The root holds one StandardColumns element with 65
        /// Column entries, RNo 0 to 64. Each entry gives a Binding property name, a column name, a
        /// data type, a width and total flags. The binding BasicPrice appears twice, at RNo 5 and
        /// RNo 57. Quantity and cost columns carry Total, GroupSum and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string sourceXml = "<ReportConfigurationData>" +
    " <StandardColumns>" +
    " <Column RNo='0' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
    " <Column RNo='2' Binding='Remarks' ColumnName='Dtails' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='3' Binding='InSideRate' ColumnName='InSide Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='4' Binding='OutSideRate' ColumnName='OutSide Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='5' Binding='BasicPrice' ColumnName='BP Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='6' Binding='DiffRate' ColumnName='Difference' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='7' Binding='Rate' ColumnName='M.A.C' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='8' Binding='Weight' ColumnName='Weight' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='9' Binding='RM1Qty' ColumnName='RM1 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='10' Binding='RM2Qty' ColumnName='RM2 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='11' Binding='RM3Qty' ColumnName='RM3 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='12' Binding='RM4Qty' ColumnName='RM4 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='13' Binding='RM5Qty' ColumnName='RM5 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='14' Binding='RM6Qty' ColumnName='RM6 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='15' Binding='RM7Qty' ColumnName='RM7 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='16' Binding='RM8Qty' ColumnName='RM8 Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='17' Binding='RMTotalQty' ColumnName='Total' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='18' Binding='RM1Cost' ColumnName='RM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='19' Binding='ACTRM1Cost' ColumnName='ACT RM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='20' Binding='RM2Cost' ColumnName='RM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='21' Binding='ACTRM2Cost' ColumnName='ACT RM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='22' Binding='RM3Cost' ColumnName='RM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='23' Binding='ACTRM3Cost' ColumnName='ACT RM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='24' Binding='RM4Cost' ColumnName='RM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='25' Binding='ACTRM4Cost' ColumnName='ACT RM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='26' Binding='RM5Cost' ColumnName='RM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='27' Binding='ACTRM5Cost' ColumnName='ACT RM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='28' Binding='RM6Cost' ColumnName='RM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='29' Binding='ACTRM6Cost' ColumnName='ACT RM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='30' Binding='RM7Cost' ColumnName='RM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='31' Binding='ACTRM7Cost' ColumnName='ACT RM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='32' Binding='RM8Cost' ColumnName='RM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='33' Binding='ACTRM8Cost' ColumnName='ACT RM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='34' Binding='RMAVGCost' ColumnName='RM AVG Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='35' Binding='RMCost' ColumnName='RM Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='36' Binding='MBCost' ColumnName='MB Cost' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='37' Binding='ACTMBCost' ColumnName='ACT MB Cost' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='38' Binding='PM1Cost' ColumnName='PM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='39' Binding='ACTPM1Cost' ColumnName='ACT PM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='40' Binding='PM2Cost' ColumnName='PM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='41' Binding='ACTPM2Cost' ColumnName='ACT PM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='42' Binding='PM3Cost' ColumnName='PM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='43' Binding='ACTPM3Cost' ColumnName='ACT PM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='44' Binding='PM4Cost' ColumnName='PM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='45' Binding='ACTPM4Cost' ColumnName='ACT PM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='46' Binding='PM5Cost' ColumnName='PM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='47' Binding='ACTPM5Cost' ColumnName='ACT PM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='48' Binding='PM6Cost' ColumnName='PM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='49' Binding='ACTPM6Cost' ColumnName='ACT PM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='50' Binding='PM7Cost' ColumnName='PM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='51' Binding='ACTPM7Cost' ColumnName='ACT PM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='52' Binding='PM8Cost' ColumnName='PM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='53' Binding='ACTPM8Cost' ColumnName='ACT PM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='54' Binding='Charges' ColumnName='Ass ble Charges if any' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='55' Binding='PMTotalCost' ColumnName='PM Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
    " <Column RNo='56' Binding='MFG' ColumnName='Mfg Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='57' Binding='BasicPrice' ColumnName='Basic Price' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='58' Binding='BED' ColumnName='BED' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='59' Binding='EDM' ColumnName='MAC' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='60' Binding='EdCess' ColumnName='EdCess' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='61' Binding='SHEdCess' ColumnName='SHEdCess' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='62' Binding='TotalTaxes' ColumnName='Total Duties' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='63' Binding='VAT' ColumnName='VAT' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " <Column RNo='64' Binding='Total' ColumnName='Total' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
    " </StandardColumns>" +
    "</ReportConfigurationData>";

            // XElement.Parse throws on malformed XML, so any edit to the string above must keep it
            // well formed, with every attribute quoted.
            XElement element = XElement.Parse(sourceXml);

            return element;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the report when the date, tax class and PM price list are set; otherwise it shows a
        /// message for the first missing option. When ComboCheckBoxPGroupsList is null, nothing
        /// happens at all.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (_viewModel.ComboCheckBoxPGroupsList != null)
            {
                // Taken before validation because both branches use it: the report path adds group
                // filters and fetches products, and the message path detects an empty selection.
                List<ReportSelectionCommonMstData> checkedProductGroupsList = _viewModel.ComboCheckBoxPGroupsList.Where(x => x.Selected == true).ToList();

                // The gate checks the as-at date, a positive tax class Id, and a non-null PM price
                // list with a positive Id. Product groups and the RM price list are not checked
                // here. With no checked group, no BOM rows are built. With an RM price list Id of
                // zero or less, GetProductsRate returns zero for every rate.
                if (!string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)  && _viewModel._summaryData.TaxClassList.Id > 0 && _viewModel._summaryData.PMPriceListList != null && _viewModel._summaryData.PMPriceListList.Id > 0)
                {
                    List<CommonMstData> selectedproductsList = new List<CommonMstData>();
                    List<ProductionSalesReportData> bomList = new List<ProductionSalesReportData>();

                    // GetProductsRate compares each rate's EffectiveFrom against FromDate, so this
                    // makes the rate lookups use the as-at date.
                    _viewModel._summaryData.FromDate = _viewModel._summaryData.ToDate;

                    // filter
                    XElement fXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.telviroBOMReport), _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    // fXele and filterXEle are built alike, covering only the as-at date for the
                    // BOM report menu item. filterXEle feeds the purchase fetch, and fXele feeds
                    // the finished-goods and cost-entry fetches.
                    XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.telviroBOMReport), _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    // Opening-stock filter, built with the view model's separate opening variant
                    // for the stock opening voucher menu item.
                    XElement fXeleForOpen = _viewModel.GetReportFilterXElementForOpen(Convert.ToInt32(MenuItemId.StockOpeningVoucher), _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    XElement fXeleCostEntryBom = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.CostEntryBOMVoucher), _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    // Built with menu id 0 and an empty start date. Group ParentId options are
                    // appended below, and this element is reused by the cost sheet, packing
                    // material and adhoc fetches, so all three see the checked groups.
                    XElement fXeleCostSheetComparison = _viewModel.GetReportFilterXElement(0, "", _viewModel._summaryData.ToDateAsyyyyMMdd);


                    foreach (ReportSelectionCommonMstData tempItem in checkedProductGroupsList)
                    {
                        // Adds one OptionsData element per checked group.
                        fXeleCostSheetComparison.Add(new XElement("OptionsData", new XAttribute("ParentId", tempItem.Id)));
                        // Collects the finished goods under each checked group, searched with "%",
                        // into one list across all groups.
                        selectedproductsList.AddRange(new ListHelper().GetTop50SearchFinishedGoodsListBasedOnParentId(Convert.ToInt32(MstTypeId.Product), "%", tempItem.Id.ToString()));
                    }

                    #region For BOM
                    // Builds bomList: for each product, one row per ingredient and one per adhoc
                    // cost, each with Qty, Rate and Gross = Qty × Rate. GetFinalDataList later
                    // folds these rows into per-product cost slots.
                    if(selectedproductsList != null && selectedproductsList.Count > 0)
                    {
                        foreach(CommonMstData tempFG in selectedproductsList)
                        {
                            // Three master lookups per product: ingredients, adhoc costs and base
                            // unit. The base unit's Weight scales the quantities below.
                            List<ItemIngradientsData> tempIngrdientsList = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(tempFG.Id);
                            List<ItemAdhocCostData> tempAdhocList = new MasterPropertiesHelper().GetMstAdhocCostDataByGivenId(tempFG.Id);
                            MstBaseUnitData tempBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(tempFG.Id);

                            if (tempIngrdientsList != null && tempIngrdientsList.Count > 0)
                            {
                                decimal totalPercentage = decimal.Zero;
                                // Only non-master-batch percentages make up the total, so the
                                // shares below are taken among those ingredients alone.
                                totalPercentage = tempIngrdientsList.Where(x => x.IsMasterBatch.Equals(0)).Sum(x => x.Percentage);

                                foreach (ItemIngradientsData ingradientsData in tempIngrdientsList)
                                {
                                    ProductionSalesReportData rData = new ProductionSalesReportData();
                                    rData.ProductGroup = tempFG.Group.Name;
                                    rData.Product = tempFG.Name;
                                    // The finished product's own Id is stored in RawMaterialId on
                                    // every row for that product.
                                    rData.RawMaterialId = tempFG.Id;
                                    rData.Weight = tempBaseUnitData.Weight;
                                    rData.RawMaterial = ingradientsData.Ingradient.Name;
                                    // Each ingredient's own base unit is looked up, so its rate is
                                    // read in that unit.
                                    MstBaseUnitData tempIngBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ingradientsData.Ingradient.Id);
                                    rData.Rate = GetProductsRate(ingradientsData.Ingradient.Id, tempIngBaseUnitData.BaseUnit.Id);
                                    rData.Unit = tempIngBaseUnitData.BaseUnit.Name;

                                    // Non-master-batch ingredients with a positive percentage get
                                    // their share of the product weight. Those with percentage
                                    // zero take the ingredient's fixed Qty. Master-batch
                                    // ingredients take the full product weight. Example: weight
                                    // 2.5 with ingredients at 60 and 40 gives 60×2.5/100 = 1.5 and
                                    // 40×2.5/100 = 1.0.
                                    if (ingradientsData.IsMasterBatch.Equals(0))
                                    {
                                        // With a negative percentage, neither test below matches,
                                        // and Qty is not assigned.
                                        if (totalPercentage > decimal.Zero && ingradientsData.Percentage > decimal.Zero)
                                        {
                                            rData.Qty = (ingradientsData.Percentage * tempBaseUnitData.Weight) / totalPercentage;
                                        }
                                        if (ingradientsData.Percentage == decimal.Zero)
                                        {
                                            rData.Qty = ingradientsData.Qty;
                                        }
                                    }
                                    else
                                    {
                                        rData.Qty = tempBaseUnitData.Weight;
                                    }

                                    // Example: Qty 1.5 at rate 80 gives Gross 120.
                                    rData.Gross = rData.Qty * rData.Rate;

                                    bomList.Add(rData);
                                }
                            }

                            // For Adhoc Costs

                            if (tempAdhocList != null && tempAdhocList.Count > 0)
                            {
                                foreach (ItemAdhocCostData adhocCost in tempAdhocList)
                                {
                                    ProductionSalesReportData rData = new ProductionSalesReportData();
                                    rData.ProductGroup = tempFG.Group.Name;
                                    rData.Product = tempFG.Name;
                                    rData.RawMaterialId = tempFG.Id;
                                    rData.Weight = tempBaseUnitData.Weight;
                                    rData.Component = adhocCost.Component.Name;
                                    // The component's rate is looked up in the component's own
                                    // base unit, as for ingredients.
                                    MstBaseUnitData tempIngBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(adhocCost.Component.Id);
                                    rData.Rate = GetProductsRate(adhocCost.Component.Id, tempIngBaseUnitData.BaseUnit.Id);
                                    // When CalcOnUnit is 1, Cost is taken as the quantity
                                    // directly. Any other value scales Cost by the product weight;
                                    // for example, Cost 0.2 at weight 2.5 gives 0.5.
                                    if (adhocCost.CalcOnUnit == 1)
                                    {
                                        rData.Qty = adhocCost.Cost;
                                    }
                                    else
                                    {
                                        rData.Qty = adhocCost.Cost * tempBaseUnitData.Weight;
                                    }

                                    rData.Gross = rData.Qty * rData.Rate;

                                    bomList.Add(rData);
                                }
                            }

                        }
                    }
                    #endregion

                    // The nine fetches call two stored procedures and differ only in filter
                    // element and TransType string. Each result is mapped to
                    // ProductionSalesReportData and copied into a list.
                    List<ProductionSalesReportData> costENtryPurchaseList = dch.GetReportDataList(SPName.akSPGetRMCostSheet.ToString(), filterXEle, TransType.MstFactoryHead.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                    List<ProductionSalesReportData> costENtryStockOpeningList = dch.GetReportDataList(SPName.akSPGetRMCostSheet.ToString(), fXeleForOpen, TransType.MstFactoryHead.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                    List<ProductionSalesReportData> costEntryBomVoucherList = dch.GetReportDataList(SPName.akSPGETPMCost_CS.ToString(), fXeleCostEntryBom, TransType.CostEntryBOMVoucher.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                    List<ProductionSalesReportData> costENtryFGList = dch.GetReportDataList(SPName.akSPGetRMCostSheet.ToString(), fXele, TransType.FinishedGoods.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                    List<ProductionSalesReportData> costENtryCostEntryBomList = dch.GetReportDataList(SPName.akSPGetRMCostSheet.ToString(), fXele, TransType.CostEntryVoucher.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                    List<ProductionSalesReportData> costSheetComparisonList = dch.GetReportDataList(SPName.akSPGETPMCost_CS.ToString(), fXeleCostSheetComparison, TransType.CostSheetComparison.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    // BOM filter for id 0. The ViewBOM rows it returns supply the ingredient order
                    // and master-batch flags that GetFinalDataList matches against.
                    XElement fXeleBom = _viewModel.GetBOMReportFilterXElement(0);
                    List<ProductionSalesReportData> newBomList = dch.GetReportDataList(SPName.akSPGETPMCost_CS.ToString(), fXeleBom, TransType.ViewBOM.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    List<ProductionSalesReportData> packingMaterialList = dch.GetReportDataList(SPName.akSPGETPMCost_CS.ToString(), fXeleCostSheetComparison, TransType.PackingMaterial.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    List<ProductionSalesReportData> adhocList = dch.GetReportDataList(SPName.akSPGETPMCost_CS.ToString(), fXeleCostSheetComparison, TransType.AdhocCost.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();


                    // All nine lists must be non-null; otherwise the grid, selections and summary
                    // are reset through ClearReportData.
                    if (costSheetComparisonList != null && newBomList != null && adhocList != null && packingMaterialList != null && costENtryPurchaseList != null && costENtryStockOpeningList != null && costEntryBomVoucherList != null && costENtryFGList != null && costENtryCostEntryBomList != null)
                    {
                        #region For Last Order
                        List<ProductionSalesReportData> costENtryPurchaseFinalList = new List<ProductionSalesReportData>();
                        List<ProductionSalesReportData> costENtryStockOpeningFinalList = new List<ProductionSalesReportData>();

                        // Last Purchase Rate 
                        costENtryPurchaseFinalList = _viewModel.GettingRemainingDataForPurchaseForCostSheet(costENtryPurchaseList);

                        // Purchase rows are reduced twice by the view model, then opening-stock
                        // rows are appended below to form one purchase-and-opening list.
                        purOpenClassList = _viewModel.GettingRemainingDataForOpenPurRMList(costENtryPurchaseFinalList);

                        costENtryStockOpeningFinalList = _viewModel.GettingRemainingDataForOpenStockRMList(costENtryStockOpeningList);


                        purOpenClassList.AddRange(costENtryStockOpeningFinalList);

                        // Combines the cost-entry rows, the purchase-and-opening rows, the cost
                        // entry BOM voucher rows and the finished-goods rows.
                        List<ProductionSalesReportData> finalcostENtryPurchaseList = _viewModel.GettingRemainingDataForRMandFGForOpening(costENtryCostEntryBomList, purOpenClassList, costEntryBomVoucherList, costENtryFGList); 

                        // Joins the cost sheet rows with the BOM rows from newBomList.
                        List<ProductionSalesReportData> costSheetList = _viewModel.GettingRemainingDataForCostSheetComparison(costSheetComparisonList, newBomList);

                        // No result is kept from this call; finalcostENtryPurchaseList is used
                        // nowhere else.
                        _viewModel.GettingRemainingDataForCostSheetOpeningRates(finalcostENtryPurchaseList, newBomList);

                         // Adds the packing material and adhoc cost rows to the cost sheet rows.
                         List<ProductionSalesReportData>  mainFinalList = _viewModel.GettingRemainingDataForCostSheetComparisonPackingMaterial(costSheetList, packingMaterialList, adhocList);

                        List<ProductionSalesReportData> costSheetValue = _viewModel.GettingCostSheetRMCostValueComparison(mainFinalList);

                        // GetFinalDataList returns the same list it is given and writes ACT cost
                        // fields onto its rows. So finalList and costSheetValue are one list, and
                        // classList below carries those fields.
                        List<ProductionSalesReportData> finalList = GetFinalDataList(costSheetValue, bomList, newBomList, adhocList);

                        // A null result leaves the grid and classList as they were.
                        if (costSheetValue != null)
                        {
                            classList = costSheetValue;

                            #region Formula

                            if (FormulaEle != null)
                            {
                                // Select runs the formula on each row for its side effect, and
                                // ToList forces it to run; the list it builds is discarded.
                                classList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                            }


                            #endregion Formula

                            #region Conditions

                            if (conditionsList.Count > 0)
                            {
                                // Filtering and grouping each build a new list, so classList can
                                // end up a different list from costSheetValue.
                                classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<ProductionSalesReportData>().ToList();
                            }
                            #endregion

                            #region Grouping or Pivoting

                            // Keys may be empty; grouping needs at least one value column.
                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                            }

                            #endregion  Grouping or Pivoting

                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;

                            // With no rows, the grid is emptied, and ClearReportData resets the
                            // view model, combos and summary fields, so every option must be
                            // chosen again.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                                ClearReportData();
                            }
                        }
                        #endregion
                    }
                    else
                    { ClearReportData(); }
                }
                else
                {

                    // Only the first failing check shows a message. The final else is reached when
                    // every listed check passes but the gate above still failed, for example with
                    // a tax class Id of zero.
                    if (dpToDate.SelectedDate == null )
                    {
                        msh.MessageBox(MessageType.Information, "Please Select As At Date.");
                        return;
                    }
                    else if (checkedProductGroupsList == null || checkedProductGroupsList.Count() == 0)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Product Group.");

                    }
                    else if (comboTaxClass.SelectedItem == null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Tax Class.");

                    }
                    else if (string.IsNullOrEmpty(_viewModel._summaryData.TaxClassList.Name))
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Tax Class.");

                    }
                    else if (comboPriceList.SelectedItem == null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select RM Price List.");

                    }
                    else if (string.IsNullOrEmpty(_viewModel._summaryData.PriceListList.Name))
                    {
                        msh.MessageBox(MessageType.Information, "Please Select RM Price List.");

                    }
                    else if (comboPMPriceList.SelectedItem == null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select PM Price List.");

                    }
                    else if (string.IsNullOrEmpty(_viewModel._summaryData.PMPriceListList.Name))
                    {
                        msh.MessageBox(MessageType.Information, "Please Select PM Price List.");

                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select As At Date.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the rate in effect on _summaryData.FromDate for the product, the selected RM
        /// price list and the given unit. Among matches, the latest EffectiveFrom not after
        /// FromDate wins. Zero is returned when the price list Id is not positive, when
        /// DoNotFetchRatesFromProductMst is set, or when nothing matches. Example: rates of 50
        /// effective on day 10 and 55 effective on day 40, with FromDate on day 30, give 50.
        /// </summary>
        public decimal GetProductsRate(long productId, long unitId)
        {
            // new decimal() is zero, which is the value returned when no rate is found.
            decimal rate = new decimal();
            if (_viewModel._summaryData.PriceListList.Id > 0)
            {
                List<ItemRatesData> tempRatesList = new List<ItemRatesData>();
                // With the user option set, the list stays empty and the rate stays zero.
                if (!LoginUserOptions.DoNotFetchRatesFromProductMst) tempRatesList = new MasterPropertiesHelper().GetMstRatesDataByGivenId(productId);// checking from user Option

                if (tempRatesList.Count > 0)
                {
                    // Descending order puts the most recent qualifying rate first. orderby is
                    // stable, so rates with equal EffectiveFrom keep their stored order.
                    IEnumerable<ItemRatesData> tempRatesListIE = (from rd in tempRatesList
                                                                  orderby rd.EffectiveFrom descending
                                                                  where rd.EffectiveFrom <= _viewModel._summaryData.FromDate && rd.PriceList.Id.Equals(_viewModel._summaryData.PriceListList.Id) && rd.Unit.Id.Equals(unitId)
                                                                  select rd);

                    List<ItemRatesData> list = tempRatesListIE.ToList();

                    if (list.Count > 0) rate = list[0].Rate;
                }
            }

            return rate;
        }

        /// <summary>
        /// Folds filterList, the BOM rows built on View, into one summary per product. It then
        /// copies each summary's slots into the ACT fields of the matching rows of list, and
        /// returns list itself. Ingredient rows fill RM1Cost to RM8Cost by matching RawMaterial
        /// against positions 0 to 7 of the non-master-batch rows of newBomList. Master-batch
        /// ingredients add to MBCost. Adhoc rows fill PM1Cost to PM8Cost by matching Component
        /// against positions 0 to 7 of adhocList.
        /// </summary>
        public List<ProductionSalesReportData> GetFinalDataList(List<ProductionSalesReportData> list, List<ProductionSalesReportData> filterList, List<ProductionSalesReportData> newBomList, List<ProductionSalesReportData> adhocList)
        {
            List<ProductionSalesReportData> tempList = new List<ProductionSalesReportData>();

            // Positions are taken over the whole of newBomList, not per product, so slot n means
            // the nth non-master-batch row of that list.
            List<ProductionSalesReportData> newBomListTemp = newBomList.Where(x => x.IsMasterBatch.Equals(0)).ToList();

            // One summary per distinct product name, in first-seen order.
            List<string> listSFG = filterList.Select(x => x.Product).Distinct().ToList();
            if (listSFG != null && listSFG.Count() > 0)
            {
                foreach (string fgP in listSFG)
                {
                    List<ProductionSalesReportData> Allist = filterList.Where(x => x.Product.Equals(fgP)).ToList();

                    if (Allist != null && Allist.Count() > 0)
                    {
                        ProductionSalesReportData data = new ProductionSalesReportData();
                        // Group, Id and Weight are copied from the first row, because every row of
                        // a product is given the same values on View.
                        data.ProductGroup = Allist[0].ProductGroup;
                        data.Product = Allist[0].Product;
                        data.RawMaterialId = Allist[0].RawMaterialId;
                        data.Weight = Allist[0].Weight;

                        foreach (ProductionSalesReportData subData in Allist)
                        {
                            if (!string.IsNullOrEmpty(subData.RawMaterial))
                            {
                                if (newBomListTemp != null && newBomListTemp.Count() > 0)
                                {
                                    
                                  // Only the first position whose RawMaterial equals the row's
                                  // gets that row's Gross. An ingredient past the eighth position,
                                  // or absent from newBomListTemp, fills no slot. Two rows of one
                                  // product matching the same position leave the later Gross.
                                  if (newBomListTemp[0].RawMaterial == subData.RawMaterial) data.RM1Cost = subData.Gross;
                                    else if (newBomListTemp.Count() > 1)
                                    {
                                        if (newBomListTemp[1].RawMaterial == subData.RawMaterial) data.RM2Cost = subData.Gross;
                                        else if (newBomListTemp.Count() > 2)
                                        {
                                            if (newBomListTemp[2].RawMaterial == subData.RawMaterial) data.RM3Cost = subData.Gross;
                                            else if (newBomListTemp.Count() > 3)
                                            {
                                                if (newBomListTemp[3].RawMaterial == subData.RawMaterial) data.RM4Cost = subData.Gross;
                                                else if (newBomListTemp.Count() > 4)
                                                {
                                                    if (newBomListTemp[4].RawMaterial == subData.RawMaterial) data.RM5Cost = subData.Gross;
                                                    else if (newBomListTemp.Count() > 5)
                                                    {
                                                        if (newBomListTemp[5].RawMaterial == subData.RawMaterial) data.RM6Cost = subData.Gross;
                                                        else if (newBomListTemp.Count() > 6)
                                                        {
                                                            if (newBomListTemp[6].RawMaterial == subData.RawMaterial) data.RM7Cost = subData.Gross;
                                                            else if (newBomListTemp.Count() > 7)
                                                            {
                                                                if (newBomListTemp[7].RawMaterial == subData.RawMaterial) data.RM8Cost = subData.Gross;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                //If masterbatch add to MBCost
                                if (newBomList.Where(x => x.RawMaterial.Equals(subData.RawMaterial) && x.IsMasterBatch.Equals(1)).Count() > 0)
                                {
                                    data.MBCost = subData.Gross + data.MBCost;
                                }
                            }
                            else if (adhocList.Count() > 0 && !string.IsNullOrEmpty(subData.Component))
                            {
                                // Same positional matching as the RM slots, against the first
                                // eight entries of adhocList.
                                if (adhocList[0].Component == subData.Component) data.PM1Cost = subData.Gross;
                                else if (adhocList.Count() > 1)
                                {
                                    if (adhocList[1].Component == subData.Component) data.PM2Cost = subData.Gross;
                                    else if (adhocList.Count() > 2)
                                    {
                                        if (adhocList[2].Component == subData.Component) data.PM3Cost = subData.Gross;
                                        else if (adhocList.Count() > 3)
                                        {
                                            if (adhocList[3].Component == subData.Component) data.PM4Cost = subData.Gross;
                                            else if (adhocList.Count() > 4)
                                            {
                                                if (adhocList[4].Component == subData.Component) data.PM5Cost = subData.Gross;
                                                else if (adhocList.Count() > 5)
                                                {
                                                    if (adhocList[5].Component == subData.Component) data.PM6Cost = subData.Gross;
                                                    else if (adhocList.Count() > 6)
                                                    {
                                                        if (adhocList[6].Component == subData.Component) data.PM7Cost = subData.Gross;
                                                        else if (adhocList.Count() > 7)
                                                        {
                                                            if (adhocList[7].Component == subData.Component) data.PM8Cost = subData.Gross;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        tempList.Add(data);
                    }
                }
            }

            List<ProductionSalesReportData> purmList;

            if (tempList != null && tempList.Count() > 0)
            {
                // Each row of list whose Product has a summary takes the first matching summary's
                // slots. For example, a summary with RM1Cost 120 sets ACTRM1Cost to 120. Rows
                // without a summary keep their ACT fields.
                foreach (ProductionSalesReportData data in list)
                {
                    purmList = tempList.Where(x => x.Product.Equals(data.Product)).ToList();
                    if (purmList != null && purmList.Count() > 0)
                    {
                        data.ACTRM1Cost = purmList[0].RM1Cost;
                        data.ACTRM2Cost = purmList[0].RM2Cost;
                        data.ACTRM3Cost = purmList[0].RM3Cost;
                        data.ACTRM4Cost = purmList[0].RM4Cost;
                        data.ACTRM5Cost = purmList[0].RM5Cost;
                        data.ACTRM6Cost = purmList[0].RM6Cost;
                        data.ACTRM7Cost = purmList[0].RM7Cost;
                        data.ACTRM8Cost = purmList[0].RM8Cost;
                        data.ACTMBCost = purmList[0].MBCost;
                        data.ACTPM1Cost = purmList[0].PM1Cost;
                        data.ACTPM2Cost = purmList[0].PM2Cost;
                        data.ACTPM3Cost = purmList[0].PM3Cost;
                        data.ACTPM4Cost = purmList[0].PM4Cost;
                        data.ACTPM5Cost = purmList[0].PM5Cost;
                        data.ACTPM6Cost = purmList[0].PM6Cost;
                        data.ACTPM7Cost = purmList[0].PM7Cost;
                        data.ACTPM8Cost = purmList[0].PM8Cost;

                    }
                }
            }

            // list is returned as is; its rows were updated in place above.
            List<ProductionSalesReportData> lastList = list;

            return lastList;
        }

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Returns the constant 1; ViewReport below returns true. Neither touches report state.
        /// </summary>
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
            // The print design is opened in online mode, with three empty data objects.
            NewPrintDesignHelper pdHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.OnLine.ToString());
            pdHelper.PrintDesignProcess(new ProductionSalesReportData(), new ProductionSalesReportData(), new ProductionSalesReportData(), PrintMode.OnLine.ToString());
        }

        public bool PrintReport()
        {
            // Print, export and email each pass a fresh copy of the built-in columns, together
            // with the configured columns or the formula and the summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            // With no rows, a message is shown and an empty string is returned.
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                return string.Empty;
            }
        }

        public bool EmailReport(XElement xele)
        {
            // With no rows, nothing is sent and true is returned.
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle
                , _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else return true;
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the menu item using the built-in columns, and
            // returns true whatever happens inside.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        { }

        public void ClearReport()
        {
            // Sets the date to now; ClearReportData then resets everything else.
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, reloads tax classes and product groups, and rebinds the options
        /// panel to the new summary. It blanks all four combos, zeroes the MFG, RM quantity, MB
        /// cost and PM cost summary fields, and empties the grid and classList. The two price list
        /// combos keep the items they received in the constructor.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionSalesReportViewModel();

            #region TaxClassList 

            _viewModel.TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.TaxClass);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            #endregion TaxClassList

            #region Product Groups 

            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.Product));

            _viewModel.ProductGroupsList = new ListHelper().GetTop50MastersFromDataBase(typeIdsList, MasterType.MstProduct);

            _viewModel.ComboCheckBoxPGroupsList = _viewModel.GetComboCheckBoxProductGroupsList();
            comboProductGroup.ItemsSource = _viewModel.ComboCheckBoxPGroupsList;

            #endregion Product Groups

            // Must follow the new view model, so the bindings point at its _summaryData and not at
            // the discarded one.
            spOptions.DataContext = _viewModel._summaryData;

            comboProductGroup.Text = string.Empty;
            comboProductGroup.SelectedItem = new CommonMstData();

            comboTaxClass.Text = string.Empty;
            // A blank CommonMstData rather than null, so the Name checks in the View message
            // branch still catch an unselected value.
            comboTaxClass.SelectedItem = new CommonMstData();

            comboPriceList.Text = string.Empty;
            comboPriceList.SelectedItem = new CommonMstData();

            comboPMPriceList.Text = string.Empty;
            comboPMPriceList.SelectedItem = new CommonMstData();

            
            _viewModel._summaryData.MFG = 0;
            _viewModel._summaryData.RM1Qty = 0;
            _viewModel._summaryData.RM2Qty = 0;
            _viewModel._summaryData.RM3Qty = 0;
            _viewModel._summaryData.RM4Qty = 0;
            _viewModel._summaryData.RM5Qty = 0;
            _viewModel._summaryData.RM6Qty = 0;
            _viewModel._summaryData.RM7Qty = 0;
            _viewModel._summaryData.RM8Qty = 0;
            _viewModel._summaryData.MBCost = 0;
            _viewModel._summaryData.PM1Cost = 0;
            _viewModel._summaryData.PM2Cost = 0;
            _viewModel._summaryData.PM3Cost = 0;
            _viewModel._summaryData.PM4Cost = 0;
            _viewModel._summaryData.PM5Cost = 0;
            _viewModel._summaryData.PM6Cost = 0;
            _viewModel._summaryData.PM7Cost = 0;
            _viewModel._summaryData.PM8Cost = 0;

            dynamicReport.dgReport.ItemsSource = null;
            // After an empty View result, this is that empty list. After ClearReport, it empties
            // the last shown rows, which Export and Email check.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the selections are left as they are.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the user-required columns merged with the built-in columns, not
            // the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionSalesReportData());
        }

        #endregion

        #region Product Combo Valid Text Box and KeyDown Event

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.Product));
            // Both handlers search over ProductGroupsList, limited to the product master type.
            ch.comboCommonMstPreviewTextInput(typeIdsList, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.NA);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> typeIdsList = new List<int>();
            typeIdsList.Add(Convert.ToInt32(MstTypeId.Product));
            ch.ComboMastersPreviewKeyDown(typeIdsList, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.NA);
        }
        #endregion

        #endregion
    }
}
