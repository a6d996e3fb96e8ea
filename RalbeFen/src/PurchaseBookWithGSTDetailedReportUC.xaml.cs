/*
 * Builds and runs a purchase book report with GST tax breakdowns in a DevExpress grid hosted by
 * dynamicReport, and exposes it to the host through the IReport members for printing, export,
 * email and layout saving. Construction loads the user's column choices and the saved report
 * configuration, which adds the grid columns and fills shared fields for formula, grouping,
 * condition and color settings. On Loaded, the GST columns are retitled with rates read from the
 * database. Clicking View checks the date range, rebuilds the columns, fetches rows through a
 * stored procedure, and passes them through currency conversion, conditions, grouping, formulas
 * and exemption splitting before binding them. The print, export and email members hand the grid,
 * the built-in column list and the summary data bound to spOptions to the configuration helper.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using TalleTor.Constants;
using PrivoLia;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using PrivoLia.ReportsModel;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PurchaseBookWithGSTDetailedReportUC.xaml
    /// </summary>
    public partial class PurchaseBookWithGSTDetailedReportUC : UserControl, TalleTor.Rules.IReport
    {
        #region Fileds
        /// <summary>
        /// Menu item the report was opened from. Its MenuItemId selects the saved configuration,
        /// and its MenuItemId or BaseMenuItemId decides whether the filter asks for return entries.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// View model whose _summaryData is the DataContext of spOptions, so the user's date
        /// choices arrive here. It also builds the tax and report filter XElements and holds the
        /// per-slot SGST and CGST rates set by ColumnPreparation.
        /// </summary>
        PrivoLia.SalesBookWithTaxesDetailedReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. Each successful View replaces it with the fully
        /// processed list.
        /// </summary>
        List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData> classList;
        ObservableCollection<DevExpReportConfigurationData> list;
        GarlaRex.Helpers.ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn node from the configuration, or null when no such node with children was
        /// found. When set, every fetched row is passed through GetFormulaXeleData, and print,
        /// export, pivot and chart also receive it.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys read from the GroupByData node. Grouping only runs when valuesList is
        /// non-null and non-empty, so keys on their own change nothing.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions node. They are applied to the fetched rows only
        /// when the list has at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, passed to the print helpers. It
        /// stays null when the configuration has no StandardColumns node.
        /// </summary>
        XElement configColumnsListXEle;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh;
        PrivoLia.TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user chose for this menu item. Each time columns are built, this list is
        /// merged with either the saved or the built-in column list, so it must be loaded before
        /// ApplyingConfiguration runs.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch;
        /// <summary>
        /// Standard columns that carry a ColumnColor or RowColor element, used to style rows and
        /// cells on View. ApplyingConfiguration replaces this initial element with a fresh Columns
        /// element every time it runs.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        GarlaRex.MSGHelper msh;
        #endregion

        /// <summary> 
        /// Constructor for PurchaseBookWithGSTDetailedReportUC. 
        /// </summary> 
        public PurchaseBookWithGSTDetailedReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // Must run first because spOptions and dynamicReport are created by the XAML and are
            // used below.
            InitializeComponent();
            #region 
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new TalleTor.Helpers.DataConnHelper();
            tvh = new TrailVersionHelper();
            list = new ObservableCollection<DevExpReportConfigurationData>();
            _viewModel = new PrivoLia.SalesBookWithTaxesDetailedReportViewModel();
            classList = new List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new GarlaRex.MSGHelper();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            #endregion
            spOptions.DataContext = _viewModel._summaryData; //data binding between class forlder and xaml page,used to store the data in class folder

            // Loaded before ApplyingConfiguration, which merges this list into whichever column
            // set it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Adds the grid columns and fills FormulaEle, keysList, valuesList, conditionsList,
            // configColumnsListXEle and colorsColumnXEle. Header retitling is left to the Loaded
            // handler, after these columns exist.
            ApplyingConfiguration();

            dynamicReport.Tag = _fmData;

            Loaded += PurchaseBookWithGSTDetailedReportUC_Loaded;
            #region
            // Set after ApplyingConfiguration, so Tag holds the color column element built there
            // rather than the one from the field initializer.
            Tag = colorsColumnXEle;
            #endregion
        }

        private void PurchaseBookWithGSTDetailedReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies focus handling to the options panel, then retitles the GST columns with the
            // current rates from the database.
            ch.ControlFocusApplying(spOptions);
            ColumnPreparation();
        }
        #region To Assign the Sales Book Tax Rates for CGST and SGST

        /// <summary>
        /// Retitles up to six groups of Taxable, SGST and CGST columns with rates returned by the
        /// database, and stores the same SGST and CGST rates in the summary data. Each returned
        /// element whose TaxTypeId attribute is "12" takes the next slot number, 1 to 6, in
        /// document order. Elements past the sixth still advance the count but match no column. An
        /// empty database result, or one without child elements, leaves every header unchanged.
        /// </summary>
        public void ColumnPreparation()
        {
            XElement _taxdataForParam = _viewModel.GetTaxXElementData();
            // The stored procedure name comes from casting the number to the SPName enum and
            // taking the member name. The call returns its result as an XML string.
            string output = new DataConnHelper().GetResultFromDataBase(((TalleTor.LandevelEnums.SPName)610).ToString(), _taxdataForParam, TalleTor.LandevelEnums.TransType.GetSalesbookTaxDetails.ToString());

            if (!string.IsNullOrEmpty(output))
            {
                // XElement.Parse throws on a non-empty result that is not well-formed XML, and the
                // exception passes to the caller (the Loaded handler or ClearColumns).
                XElement clienttaxinfo = XElement.Parse(output);
                if (clienttaxinfo != null && clienttaxinfo.HasElements)
                {
                    // To modify column header with the Gst rates
                    List<XElement> InsertTaxlist = clienttaxinfo.Elements().Where(x => (x.Attribute("TaxTypeId") != null && x.Attribute("TaxTypeId").Value.Equals("12"))).ToList();
                    int TaxCount = 0;
                    if (InsertTaxlist != null)
                    {
                        foreach (XElement item in InsertTaxlist)
                        {
                            // TaxCount is the slot of the current rate element: the first element
                            // fills the columns ending in 1, the second those ending in 2, and so
                            // on.
                            TaxCount = TaxCount + 1;
                            // A foreach with an explicit type casts each column, so every grid
                            // column must be a DevExpGridTextColumn; otherwise the loop throws
                            // InvalidCastException.
                            foreach (DevExpGridTextColumn _gridCol in dynamicReport.dgReport.Columns)
                            {
                                var _fieldName = _gridCol.FieldName.ToString();

                                if (_fieldName == "TaxableValue1" && TaxCount == 1)
                                {
                                    // Example: SGSTRate "9" gives dec 9, formatted as "9.00", so
                                    // the header becomes "Taxable 9.00 %".
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST1" && TaxCount == 1)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    // Stored so the summary data handed to print and export
                                    // carries the same rate that the header shows.
                                    _viewModel._summaryData.SGST1 = dec;
                                }
                                else if (_fieldName == "CGST1" && TaxCount == 1)
                                {
                                    // Example: CGSTRate "2.5" gives the header "CGST 2.50%" and
                                    // sets CGST1 to 2.5.
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST1 = dec;
                                    // Leaves the column scan for this rate element once its CGST
                                    // column is set. A slot's Taxable and SGST columns are
                                    // therefore retitled only if they come before its CGST column
                                    // in the grid's column order. Slots 2 to 6 below follow the
                                    // same rule.
                                    break;
                                }
                                else if (_fieldName == "TaxableValue2" && TaxCount == 2)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST2" && TaxCount == 2)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.SGST2 = dec;
                                }
                                else if (_fieldName == "CGST2" && TaxCount == 2)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST2 = dec;
                                    break;
                                }
                                else if (_fieldName == "TaxableValue3" && TaxCount == 3)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST3" && TaxCount == 3)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.SGST3 = dec;
                                }
                                else if (_fieldName == "CGST3" && TaxCount == 3)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST3 = dec;
                                    break;
                                }
                                else if (_fieldName == "TaxableValue4" && TaxCount == 4)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST4" && TaxCount == 4)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.SGST4 = dec;
                                }
                                else if (_fieldName == "CGST4" && TaxCount == 4)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST4 = dec;
                                    break;
                                }
                                else if (_fieldName == "TaxableValue5" && TaxCount == 5)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST5" && TaxCount == 5)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.SGST5 = dec;
                                }
                                else if (_fieldName == "CGST5" && TaxCount == 5)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST5 = dec;
                                    break;
                                }
                                else if (_fieldName == "TaxableValue6" && TaxCount == 6)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxableHeader = dec.ToString("0.00");

                                    _gridCol.Header = "Taxable " + _taxableHeader + " %";
                                }
                                else if (_fieldName == "SGST6" && TaxCount == 6)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("SGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "SGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.SGST6 = dec;
                                }
                                else if (_fieldName == "CGST6" && TaxCount == 6)
                                {
                                    var dec = Convert.ToDecimal(item.Attribute("CGSTRate").Value);
                                    string _taxablecolumn = dec.ToString("0.00");

                                    _gridCol.Header = "CGST " + _taxablecolumn + "%";
                                    _viewModel._summaryData.CGST6 = dec;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Dynamic Report Configuration
        /// <summary>
        /// Sets only colorsColumnXEle, through its initializer, and skips InitializeComponent and
        /// the helper setup. Instances must come from the other constructor before the report
        /// members are used.
        /// </summary>
        public PurchaseBookWithGSTDetailedReportUC()
        {
        }
        /// <summary>
        /// Adds grid columns from the saved configuration and reads its formula, grouping and
        /// condition sections into fields, matching sections by element name. A null or empty
        /// configuration falls back to the built-in list from GetColumnXElementList. A
        /// configuration that has children but no StandardColumns node adds no columns here. Fields
        /// whose section is absent keep their earlier values, because only colorsColumnXEle is
        /// reset on each call.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset on every call so that re-running from ClearColumns does not accumulate color
            // columns from earlier runs.
            colorsColumnXEle = new XElement("Columns");
            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (XElement _configNode in configDataXele.Elements())
                {
                    #region
                    if (_configNode.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.StandardColumns.ToString()))
                    {
                        // Element returns the first StandardColumns child, which is the node being
                        // visited unless the configuration repeats that name.
                        XElement standardColumnsEle = configDataXele.Element(TalleTor.LandevelEnums.ReportConfigEnum.StandardColumns.ToString());
                        configColumnsListXEle = standardColumnsEle;

                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            // The user's chosen columns are merged with the saved standard columns
                            // before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));

                            foreach (XElement _columnXele in standardColumnsEle.Elements())
                            {
                                // Only columns that have child elements, including a ColumnColor
                                // or RowColor element, are kept for styling.
                                if ((_columnXele.Element(TalleTor.LandevelEnums.ReportConfigEnum.ColumnColor.ToString()) != null || _columnXele.Element(TalleTor.LandevelEnums.ReportConfigEnum.RowColor.ToString()) != null) && _columnXele.HasElements)
                                {
                                    // LINQ to XML clones an element that already has a parent when
                                    // it is added elsewhere, so the configuration tree itself is
                                    // left as it was.
                                    colorsColumnXEle.Add(_columnXele);

                                }
                            }
                        }
                        else
                        { 
                            // An empty StandardColumns node falls back to the built-in list. The
                            // two Elements calls step from the root through StandardColumns to its
                            // Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    #endregion
                    else if (_configNode.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.FormulaColumn.ToString()))
                    {
                        XElement formulaEle = configDataXele.Element(TalleTor.LandevelEnums.ReportConfigEnum.FormulaColumn.ToString());

                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (_configNode.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.GroupByData.ToString()))
                    {
                        // Any child of GroupByData other than GroupByKeys and GroupByValues is
                        // ignored.
                        foreach (XElement GbyXele in _configNode.Elements())
                        {
                            #region
                            if (GbyXele.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.GroupByKeys.ToString()))
                            {
                                keysList = gbh.GetKeysList(GbyXele);
                            }
                            else if (GbyXele.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(GbyXele);
                            }
                            #endregion
                        }
                    }
                    else if (_configNode.Name.ToString().Equals(TalleTor.LandevelEnums.ReportConfigEnum.Conditions.ToString()))
                    {
                        // The helper turns the Conditions node into the list applied to fetched
                        // rows on View.
                        conditionsList = gbh.GetConditionsDataList(_configNode);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the built-in column layout as XML and parses it fresh on every call, so each
        /// caller gets its own tree. Each Column gives the bound property, caption, data type,
        /// width, hidden flag and summary flags. Columns RNo 33 to 50 are the six Taxable, SGST and
        /// CGST groups that ColumnPreparation retitles. Columns linked to master data get a TypeId
        /// taken from the numeric value of the MstTypeId enum member.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " <ReportConfigurationData> <StandardColumns>" +
                            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                            "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone) + "'/>" +
                            "<Column RNo='8' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account) + "'/>" +
                            "<Column RNo='9' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='10' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='11' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='12' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='13' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='14' Binding='PartyAddress3' ColumnName='Party Address3' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='15' Binding='PartyMobile' ColumnName='Party MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='16' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='17' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='18' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='19' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='20' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass) + "'/>" +
                            "<Column RNo='21' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Transporter) + "'/>" +
                            "<Column RNo='22' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='23' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='24' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='25' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='26' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                            "<Column RNo='27' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='28' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='29' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='30' Binding='TaxableExempted' ColumnName='Taxable Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='31' Binding='Exempted' ColumnName='Exempted' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='32' Binding='ExemptedWithTin' ColumnName='Exempted with Tin' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='33' Binding='TaxableValue1' ColumnName='Taxable Value1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='34' Binding='SGST1' ColumnName='SGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='35' Binding='CGST1' ColumnName='CGST 1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='36' Binding='TaxableValue2' ColumnName='Taxable Value2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='37' Binding='SGST2' ColumnName='SGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='38' Binding='CGST2' ColumnName='CGST 2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='39' Binding='TaxableValue3' ColumnName='Taxable Value3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='40' Binding='SGST3' ColumnName='SGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='41' Binding='CGST3' ColumnName='CGST 3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='42' Binding='TaxableValue4' ColumnName='Taxable Value4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='43' Binding='SGST4' ColumnName='SGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='44' Binding='CGST4' ColumnName='CGST 4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='45' Binding='TaxableValue5' ColumnName='Taxable Value5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='46' Binding='SGST5' ColumnName='SGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='47' Binding='CGST5' ColumnName='CGST 5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='48' Binding='TaxableValue6' ColumnName='Taxable Value6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='49' Binding='SGST6' ColumnName='SGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='50' Binding='CGST6' ColumnName='CGST 6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='51' Binding='Cess' ColumnName='Cess' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='52' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='53' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypeMaster) + "'/>" +
                            "<Column RNo='54' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='55' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='56' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='57' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='58' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='59' Binding='ICValue' ColumnName='IC Value' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='60' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "</StandardColumns> " +
                            " </ReportConfigurationData> ";

            // Parse throws if the string is not well-formed XML, so any edit to the markup above
            // must keep quotes, attribute syntax and closing tags balanced.
            XElement configDataEle = XElement.Parse(str);

            return configDataEle;
        }
        #endregion

        #region Click Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell colors from the collected color columns are applied before the data is
            // fetched and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        #endregion
        #region Methods
        /// <summary>
        /// Rebuilds the grid before each View: it removes summaries, columns and rows, then re-adds
        /// the configured columns and re-runs the rate query for the headers. The voucher-type
        /// columns from AddColumnsByVoucherType are added after this runs, so calling this first
        /// keeps them from piling up over repeated View clicks.
        /// </summary>
        private void ClearColumns()
        {
            // Summaries go first, since the ones added by AddNewColumns refer to fields whose
            // columns are removed next.
            dynamicReport.dgReport.TotalSummary.Clear();
            dynamicReport.dgReport.Columns.Clear();
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.addrowcolumn();
            ApplyingConfiguration();
            ColumnPreparation();
        }

        private void AssignWidthTodgReport()
        {
            // Example: twelve columns of width 100 give Width 1250. Twenty give 2050, but MaxWidth
            // keeps the grid at most 1350 wide.
            double TotalWidth = dynamicReport.dgReport.Columns.Sum(x => x.Width);
            dynamicReport.dgReport.Width = TotalWidth + 50;
            dynamicReport.dgReport.MaxWidth = 1350;
        }

        /// <summary>
        /// Runs the report only when both date strings in the summary data are set. It rebuilds the
        /// columns, chooses the return or non-return filter, fetches rows, and processes them in a
        /// fixed order before binding. Currency values are computed before conditions and grouping
        /// see them, and formulas run on the grouped rows. The exemption split must come before
        /// AddColumnsByVoucherType, which copies ExemptedWithoutTin. When a date is missing, a
        /// message names which one.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
               
                bool returns = false;

                #region
                // Must run before AddColumnsByVoucherType below, since it removes the voucher-type
                // columns added by a previous View.
                ClearColumns();

                // The return variant is detected on either the menu item itself or its base menu
                // item, so menus derived from the return report also request returns.
                if (_fmData.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.NPurchaseReturnBookWithGSTDetailedReport) || _fmData.BaseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.NPurchaseReturnBookWithGSTDetailedReport))
                {
                    returns = true;
                }
                #endregion

                // The flag goes to the view model, which builds the filter XML sent to the stored
                // procedure together with the selected dates and ids.
                XElement xele = this._viewModel.GetReportFilterXElementForMultipleIdsForPurchaseGST(returns);
                #region
                // The helper returns rows as a List<object> filled with instances of the type
                // passed as its last argument. They are cast back element by element into a new
                // typed list.
                List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData> filerList = (List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>)(((List<object>)dch.GetReportDataList(((TalleTor.LandevelEnums.SPName)613).ToString(), xele, TalleTor.LandevelEnums.TransType.GetSalesBookWithTaxesDetailedReportData.ToString(), new PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData())).Cast<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>().ToList());

                // A null or empty fetch result goes to ClearReportData, which unbinds the grid and
                // resets both dates to now.
                if (filerList != null && filerList.Count > 0)
                {
                    #region
                    if (TalleTor.Constants.LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the deferred Select to run; the lambda only changes each
                        // row in place, and the returned list is discarded. Example: Gross 1000
                        // with ExchangeRate 80 gives GrossInCC 80000.
                        filerList.Select(x =>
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
                    #endregion

                    #region Conditions

                    if (conditionsList.Count > 0)
                    {
                        // The condition helper returns a new filtered List<object>, which is cast
                        // back to the row type and replaces filerList.
                        filerList = (List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>)(((List<object>)gbh.GetConditionsDataList(filerList, conditionsList)).Cast<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>().ToList());
                    }
                    #endregion

                    #region Grouping

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The grouped result replaces filerList, so the formula, exemption and
                        // voucher-type steps below work on grouped rows, not on the fetched ones.
                        filerList = (List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>)(((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(filerList, keysList, valuesList, new PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData())).Cast<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData>().ToList());
                    }

                    #endregion
                    #region
                    if (FormulaEle != null)
                    {
                        // Evaluates the configured formula columns into each row. ToList again
                        // only forces the side-effecting Select.
                        filerList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    #endregion
                    // Splits TaxableExempted by whether the party has a TIN. Example: a row with
                    // PartyTIN "" and TaxableExempted 500 gets ExemptedWithoutTin 500 and leaves
                    // ExemptedWithTin unchanged. With any non-empty TIN, the 500 goes to
                    // ExemptedWithTin instead.
                    filerList.Select(x =>
                    {
                        if (x.PartyTIN.Equals(string.Empty))
                        {
                            x.ExemptedWithoutTin = x.TaxableExempted;
                        }
                        else
                        {
                            x.ExemptedWithTin = x.TaxableExempted;
                        }
                        return x;
                    }).ToList();

                    // Adds one column per voucher type, at most two, or a single Exempted without
                    // Tin column. Their values come from the ExemptedWithoutTin figures set just
                    // above.
                    AddColumnsByVoucherType(filerList);

                    // Runs after the extra columns exist so that their widths are included.
                    AssignWidthTodgReport();

                    classList = filerList;

                    // Clearing first makes the grid release its previous source before the new
                    // list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can leave no rows even though the fetch returned
                    // some.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    ClearReportData();
                }
                #endregion
            }
            else
            {
                // The message is chosen from the pickers. If both are empty, it asks for both
                // dates. If a From date is set, the To date is the one reported missing. Otherwise
                // it asks for the From date.
                if ((dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }

                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Adds amount columns for the first two distinct non-empty voucher types, and copies each
        /// matching row's ExemptedWithoutTin into VoucherType1 or VoucherType2. Rows of any later
        /// type get no column. When no row has a non-empty voucher type, a single column bound to
        /// ExemptedWithoutTin is added instead. Any exception inside is caught and discarded, so
        /// columns added before it remain in the grid.
        /// </summary>
        private void AddColumnsByVoucherType(List<PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData> filterList)
        {
            try
            {
                // Rows with an empty VoucherType are left out, so a list where every type is empty
                // leads to the ExemptedWithoutTin fallback.
                List<string> voucherTypesList = filterList.Where(x => x.VoucherType != "").Select(x => x.VoucherType).Distinct().ToList();

                if (voucherTypesList != null && voucherTypesList.Count > 0)
                {
                    #region
                    int i = 0;
                    foreach (var voucherType in voucherTypesList)
                    {
                        i++;
                        // Stops at the third distinct type, since only VoucherType1 and
                        // VoucherType2 are filled here.
                        if (i > 2)
                            break;

                        if (i == 1)
                        {
                            // The column header is the voucher type name itself.
                            AddNewColumns("VoucherType1", voucherType);

                            // ToList forces the Select. Rows of other voucher types keep their
                            // existing VoucherType1 value.
                            filterList.Select(x =>
                            {
                                if (x.VoucherType.Equals(voucherType))
                                {
                                    x.VoucherType1 = x.ExemptedWithoutTin;
                                }
                                return x;
                            }).ToList();
                        }
                        else if (i == 2)
                        {
                            AddNewColumns("VoucherType2", voucherType);

                            filterList.Select(x =>
                            {
                                if (x.VoucherType.Equals(voucherType))
                                {
                                    x.VoucherType2 = x.ExemptedWithoutTin;
                                }
                                return x;
                            }).ToList();
                        }
                    }
                    #endregion
                }
                else
                {
                    // Used when no voucher types were found, so the exempted amounts without a TIN
                    // still get their own column.
                    AddNewColumns("ExemptedWithoutTin", "Exempted without Tin");
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Creates a right-aligned amount column bound to bindingMember with a Sum total summary,
        /// headed by the given text. It is placed just after the TaxableExempted column when that
        /// column's visible index is above zero.
        /// </summary>
        private void AddNewColumns(string bindingMember, string VoucherType)
        {
            dynamicReport.dgReport.UpdateTotalSummary();

            #region
            DevExpGridTextColumn txtClmn = new DevExpGridTextColumn();

            txtClmn.Width = 100;
            txtClmn.FieldName = bindingMember;

            txtClmn.DataType = TalleTor.LandevelEnums.FusilDataTypes.Amount.ToString();

            var fieldName = bindingMember;
            // A two-way binding with the PropertyChanged trigger pushes edits straight back into
            // the row object.
            var textBinding = new System.Windows.Data.Binding(fieldName);
            textBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            textBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            txtClmn.Binding = textBinding;


            // Loads the resource dictionary from the application pack URI on every call and takes
            // the named cell style from it.
            txtClmn.CellStyle = (Style)new ResourceDictionary() { Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute) }["DevExpressDataGridCellStyleUsingColorConverter"];

            #region
            DevExpress.Xpf.Editors.Settings.TextEditSettings textEditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            // DisplayTextConverter changes only the text shown in the cell, not the bound value
            // that the summary totals.
            textEditSettings.DisplayTextConverter = new ReportAmountConverter();
            textEditSettings.TextWrapping = System.Windows.TextWrapping.Wrap;

            txtClmn.EditSettings = textEditSettings;
            #endregion

            txtClmn.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;

            DevExpGridSummaryItem SummaryItem = new DevExpGridSummaryItem();
            SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            SummaryItem.FieldName = fieldName;
            SummaryItem.ShowInColumn = fieldName;

            // The format is "N" followed by the user's amount decimal places. Example: with 2
            // places, a total of 1234.5 shows as 1,234.50, with separators depending on the
            // culture.
            SummaryItem.DisplayFormat = @"N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
            dynamicReport.dgReport.TotalSummary.Add(SummaryItem);

            txtClmn.Header = VoucherType;

            // If TaxableExempted is missing or at visible index 0, VisibleIndxval stays 0 and the
            // new column keeps its default position. This loop also casts every column to
            // DevExpGridTextColumn.
            var VisibleIndxval = 0;
            foreach (DevExpGridTextColumn _gridCol in dynamicReport.dgReport.Columns)
            {
                if (_gridCol.FieldName.Equals("TaxableExempted"))
                    VisibleIndxval = _gridCol.VisibleIndex;
            }
            if (VisibleIndxval > 0)
                txtClmn.VisibleIndex = VisibleIndxval + 1;

            dynamicReport.dgReport.Columns.Add(txtClmn);

            #endregion
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the rows are unbound; the columns and summaries stay in place.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region Print Design

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the built-in column list merged with the user's choices, not the
            // saved StandardColumns, along with the live grid, the summary data and the formula
            // node.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Takes the same inputs as the pivot, plus a new, empty SalesListingReportData
            // instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

        #endregion

        #region Common_Methods
        #region Methods

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Report Options. 
        /// </summary>
        /// <returns>Report page option</returns>
        public int ReportOptions()
        {
            // Tells the host that this report offers only the report view option.
            return (int)ReportOption.OnlyReport;
        }

        /// <summary>
        /// To View the Report.
        /// </summary>
        /// <returns>True/False</returns>
        public bool ViewReport()
        {
            // Always returns true; the report itself is fetched when View is clicked.
            return true;
        }

        /// <summary>
        /// To Design the Print of the Report.
        /// </summary>
        public void PrintDesign()
        {
            // The helper is created for this menu item in the new print mode, and three new, empty
            // row instances are passed to the design process.
            GarlaRex.Helpers.NewPrintDesignHelper npdh = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.NewVersion.ToString());
            npdh.PrintDesignProcess(new PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData(), new PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData(), new PrivoLia.ReportsModel.SalesBookWithTaxesDetailedReportData(), ValdaVio.PrintMode.NewVersion.ToString());
        }

        public bool PrintReport()
        {
            // Passes this control, the grid, the built-in columns, the formula node and the saved
            // StandardColumns element, which is null when the configuration had none. The helper's
            // result is returned to the host.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Takes the same inputs as PrintReport except this control and the formula node.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// To Export to Excel or PDF.
        /// </summary>
        /// <returns>Export result</returns>
        public string ExportReport()
        {
            // Uses the view model's _summaryDataSource together with _summaryData and spOptions,
            // and names the output after the menu item. The returned string comes straight from
            // the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// To Send Email for the Report.
        /// </summary>
        /// <param name="xele">XElement</param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // Builds the same export inputs as ExportReport and passes them, with the menu item
            // id, to the helper that sends the email, returning its result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// To Save the Config Settings.
        /// </summary>
        /// <returns>True/False</returns>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the built-in column list, then returns true
            // whatever the helper did.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// To Refresh the Report.
        /// </summary>
        public void RefreshReport()
        {
        }

        /// <summary>
        /// To Clear the Report.
        /// </summary>
        public void ClearReport()
        {
            // Resets both pickers to the current date and time and unbinds the rows; columns and
            // headers stay as they are.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            dynamicReport.dgReport.ItemsSource = null;
        }

        private void ClearReportData()
        {
            // Recomputes the grid width over the existing columns, then resets the dates to now
            // and unbinds the rows. View calls it when the fetch returns nothing.
            AssignWidthTodgReport();

            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        #endregion
        #endregion
    }
}
