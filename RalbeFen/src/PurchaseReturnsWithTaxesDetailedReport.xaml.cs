/*
 * Shows a detailed report of purchase returns with tax columns in a grid. The grid's layout comes
 * from a stored per-menu configuration or, when there is none, from a built-in list of forty
 * default columns. The constructor reads that configuration once: it adds the grid columns and
 * keeps the colour, formula, group-by and condition sections in fields. The Loaded handler then
 * relabels the VAT and CST columns from a tax settings query and stores their rates in the shared
 * summary data. View queries rows for the chosen dates and runs them through currency conversion,
 * conditions, grouping and formulas, in that order, before binding them.
 */
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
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
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PurchaseReturnsWithTaxesDetailedReport.xaml
    /// </summary>
    public partial class PurchaseReturnsWithTaxesDetailedReport : UserControl, IReport
    {
        /// <summary>
        /// Menu entry the report was opened with. Its MenuItemId selects the stored configuration,
        /// and the object itself is placed in the grid control's Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId = 0;
        private int ReportId;
        public int ReportID
        {
            get { return ReportId; }
            set { ReportId = value; }
        }

        /// <summary>
        /// Supplies the summary data bound to the options panel and the XML elements sent with the
        /// tax query and the report query.
        /// </summary>
        SalesBookWithTaxesDetailedReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid, replaced on each View by the processed query result.
        /// </summary>
        List<SalesBookWithTaxesDetailedReportData> classList;
        ObservableCollection<DevExpReportConfigurationData> list;
        ConfigurationHelper ch;
        XElement FormulaXEle;
        /// <summary>
        /// Starts as an empty Formula element and is replaced only by a FormulaColumn section that
        /// has children. It is therefore never null here, and the formula-aware calls get at least
        /// this empty element.
        /// </summary>
        XElement FormulaEle = new XElement("Formula");
        /// <summary>
        /// Group-by keys and values from the configuration. They start empty, and grouping runs
        /// only once the values list has entries.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configuration's StandardColumns section, or null when the configuration has none.
        /// Printing passes it alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see. They are merged into both the configured and the
        /// default column lists.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Will hold the configured columns that carry a ColumnColor child. ApplyingConfiguration
        /// replaces this element with a fresh Columns element, and View uses it for cell styles.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;
        MSGHelper msh;

        public PurchaseReturnsWithTaxesDetailedReport(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // Must run first, because spOptions and dynamicReport are created by the markup and
            // are used a few lines below.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            this.list = new ObservableCollection<DevExpReportConfigurationData>();
            this._viewModel = new SalesBookWithTaxesDetailedReportViewModel();
            this.classList = new List<SalesBookWithTaxesDetailedReportData>();
            this.filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.msh = default(MSGHelper);

            // Binds the options panel to the summary data, so the dates entered there are the ones
            // View checks before querying.
            spOptions.DataContext = _viewModel._summaryData;

            // Read before ApplyingConfiguration, which merges this list into every column set it
            // adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.dynamicReport.Tag = this._fmData;
            this.Loaded += PurchaseReturnsWithTaxesDetailedReport_Loaded;
            // Assigned after ApplyingConfiguration so the Tag holds the Columns element built
            // there and not the initial ColumnsData element.
            this.Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// Runs neither InitializeComponent nor any helper setup; only the two field initializers
        /// take effect, so members that use the grid or helpers need the other constructor.
        /// </summary>
        public PurchaseReturnsWithTaxesDetailedReport()
        {
        }

        /// <summary>
        /// Runs after the grid columns exist. It relabels the tax columns and their Taxable
        /// partners with the configured tax names and stores each tax's rate in the summary data.
        /// The counters are local, so every Loaded pass numbers the entries from one again.
        /// </summary>
        private void PurchaseReturnsWithTaxesDetailedReport_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
            XElement taxElement = _viewModel.GetTaxXElementData();
            // Asks the database for the tax list. An empty or null result skips everything below,
            // leaving the default captions and the summary rates unchanged.
            string taxStr = new DataConnHelper().GetResultFromDataBase(SPName.GetTaxListSettingsPopupList.ToString(), taxElement, TransType.Query.ToString());
            decimal taxRate = 0;
            int vatCount = 0, cstCount = 0;
            if (!string.IsNullOrEmpty(taxStr))
            {
                XElement taxXele = XElement.Parse(taxStr);
                foreach (var item in taxXele.Elements())
                {
                    // The code treats type 1 as a VAT entry and type 2 as a CST entry. Any other
                    // value renames no header and sets no rate.
                    int taxTypeId = Convert.ToInt16(item.Attribute("TaxTypeId").Value);
                    // Numbers VAT and CST entries separately, in query order. For example, entries
                    // VAT, CST, VAT become VAT1, CST1, VAT2. A third VAT entry would become VAT3,
                    // which matches no column, so it changes nothing.
                    string taxField = taxTypeId == 1 ? "VAT" + (++vatCount) : taxTypeId == 2 ? "CST" + (++cstCount) : "";
                    // This loop stops at the column matching the entry's slot: the first and
                    // second VAT entries fill VAT1 and VAT2, the CST entries CST1 and CST2.
                    foreach (var gridColumn in dynamicReport.dgReport.Columns)
                    {
                        string fieldName = gridColumn.FieldName.ToString();
                        if (fieldName == "VAT1" && taxField == "VAT1")
                        {
                            if (taxTypeId == 1)
                                gridColumn.Header = item.Attribute("Name").Value;

                            // The rate is stored only for the entry's own column, so only a VAT
                            // entry reads its VATRate attribute.
                            taxRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                            // The rate goes into the summary data shared with the options panel,
                            // so the panel reflects the configured rate for this slot.
                            _viewModel._summaryData.VATRate1 = taxRate;
                            break;
                        }
                        else if (fieldName == "VAT2" && taxField == "VAT2")
                        {
                            if (taxTypeId == 1)
                                gridColumn.Header = item.Attribute("Name").Value;

                            taxRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                            _viewModel._summaryData.VATRate2 = taxRate;
                            break;
                        }
                        else if (fieldName == "CST1" && taxField == "CST1")
                        {
                            if (taxTypeId == 2)
                                gridColumn.Header = item.Attribute("Name").Value;

                            taxRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                            _viewModel._summaryData.CSTRate1 = taxRate;
                            break;
                        }
                        else if (fieldName == "CST2" && taxField == "CST2")
                        {
                            if (taxTypeId == 2)
                                gridColumn.Header = item.Attribute("Name").Value;

                            taxRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                            _viewModel._summaryData.CSTRate2 = taxRate;
                            break;
                        }

                    }

                    // This is a second pass over the columns for the matching Taxable headers. It
                    // uses the same slot, so only the entry's own Taxable column is relabelled.
                    foreach (var gridColumn in dynamicReport.dgReport.Columns)
                    {

                        string fieldName = gridColumn.FieldName.ToString();
                        if (fieldName == "TaxableVAT1" && taxField == "VAT1")
                        {
                            if (taxTypeId == 1)
                                gridColumn.Header = "Taxable " + item.Attribute("Name").Value;
                            break;
                        }
                        else if (fieldName == "TaxableVAT2" && taxField == "VAT2")
                        {
                            if (taxTypeId == 1)
                                gridColumn.Header = "Taxable " + item.Attribute("Name").Value;
                            break;
                        }
                        else if (fieldName == "TaxableCST1" && taxField == "CST1")
                        {
                            if (taxTypeId == 2)
                                gridColumn.Header = "Taxable " + item.Attribute("Name").Value;
                            break;
                        }
                        else if (fieldName == "TaxableCST2" && taxField == "CST2")
                        {
                            if (taxTypeId == 2)
                                gridColumn.Header = "Taxable " + item.Attribute("Name").Value;
                            break;
                        }

                    }
                }
            }

        }

        private void ApplyingConfiguration()
        {
            // Loads the saved layout for this menu item. Its child sections are handled by name;
            // any section with another name is ignored.
            XElement xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset before the sections are read, so only the colour entries found in this
            // configuration are kept.
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (var item in xEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement col = xEle.Element("StandardColumns");
                        this.configColumnsListXEle = col;

                        if (col != null && col.HasElements)
                        {
                            // Adds the configured columns, merged with the user-required ones.
                            // Grid columns are added only in this branch or the two default
                            // branches, so a configuration with sections but no StandardColumns
                            // section adds none.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, col.Elements().ToList()));
                            foreach (var itemList in col.Elements())
                            {
                                // Keeps only the columns that define a ColumnColor. View later
                                // passes this set to the cell style step.
                                if (itemList.Element("ColumnColor") != null && itemList.HasElements)
                                {
                                    this.colorsColumnXEle.Add(itemList);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns section falls back to the built-in layout.
                            // The first Elements() call yields the StandardColumns element and the
                            // second yields its forty Column elements, RNo 0 to 39.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = xEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            this.FormulaXEle = formulaXEle;
                            // Both fields take the same element. A FormulaColumn section with no
                            // children leaves the empty default in place.
                            this.FormulaEle = formulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. A missing one
                        // leaves its list as it was, empty at first.
                        foreach (var item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item1);
                            }
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Stored for View, which applies these conditions to the queried rows
                        // before grouping.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // With no configuration at all, the grid gets the built-in default columns merged
                // with the user-required ones.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default report layout. Pivot, chart, print, export, email and layout saving
        /// all pass this layout, and it is the fallback when no columns are configured.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Columns with a TypeId carry the integer value of a MstTypeId member, computed when
            // the string is built. Columns with Total="1" are the amount columns; the tax columns
            // 24 to 31 pair each Taxable column with its tax column.
            string strXEle = " <ReportConfigurationData> <StandardColumns>" +
                            "<Column RNo=\"0\" Binding=\"Date\" ColumnName=\"Date\" Caption=\"\" DataType=\"Date\" Width=\"100\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"0\"/>" +
                            "<Column RNo=\"1\" Binding=\"VS\" ColumnName=\"VS\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"2\" Binding=\"VN\" ColumnName=\"VN\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"3\" Binding=\"VoucherNo\" ColumnName=\"Voucher No\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"4\" Binding=\"Time\" ColumnName=\"Time\" Caption=\"\" DataType=\"Text\" Width=\"100\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"5\" Binding=\"Branch\" ColumnName=\"Branch\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"0\" TypeId =\"" + Convert.ToInt32(MstTypeId.mstBranch) + "\" />" +
                            "<Column RNo=\"6\" Binding=\"BranchZone\" ColumnName=\"Branch Zone\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.mstBranchZone) + "\"/>" +
                            "<Column RNo=\"7\" Binding=\"Account\" ColumnName=\"Party\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.mstProductCategory) + "\"/>" +
                            "<Column RNo=\"8\" Binding=\"PartyGroup\" ColumnName=\"Party Group\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"9\" Binding=\"PartyCode\" ColumnName=\"Party Code\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"10\" Binding=\"PartyDescription\" ColumnName=\"Party Description\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"11\" Binding=\"PartyAddress1\" ColumnName=\"Party Address1\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"12\" Binding=\"PartyAddress2\" ColumnName=\"Party Address2\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"13\" Binding=\"PartyAddress3\" ColumnName=\"Party Address3\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"14\" Binding=\"PartyMobile\" ColumnName=\"Party MobileNo\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"15\" Binding=\"PartyEmail\" ColumnName=\"Party Email\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"16\" Binding=\"PartyTIN\" ColumnName=\"Party TIN\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"17\" Binding=\"PartyPAN\" ColumnName=\"Party PAN\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"18\" Binding=\"TaxClass\" ColumnName=\"Tax Class\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.mstProductTaxClass) + "\"/>" +
                            "<Column RNo=\"19\" Binding=\"Remarks\" ColumnName=\"Remarks\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"20\" Binding=\"Gross\" ColumnName=\"Gross\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"3\"/>" +
                            "<Column RNo=\"21\" Binding=\"GrossInCC\" ColumnName=\"Gross In CC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\" />" +
                            "<Column RNo=\"22\" Binding=\"Disc\" ColumnName=\"Disc\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"23\" Binding=\"DiscInCC\" ColumnName=\"Disc In CC\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                             "<Column RNo=\"24\" Binding=\"TaxableVAT1\" ColumnName=\"Taxable VAT1\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"25\" Binding=\"VAT1\" ColumnName=\"VAT 1\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                             "<Column RNo=\"26\" Binding=\"TaxableVAT2\" ColumnName=\"Taxable VAT2\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"27\" Binding=\"VAT2\" ColumnName=\"VAT 2\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                             "<Column RNo=\"28\" Binding=\"TaxableCST1\" ColumnName=\"Taxable CST1\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"29\" Binding=\"CST1\" ColumnName=\"CST 1\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                             "<Column RNo=\"30\" Binding=\"TaxableCST2\" ColumnName=\"Taxable CST2\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"31\" Binding=\"CST2\" ColumnName=\"CST 2\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"32\" Binding=\"DueDate\" ColumnName=\"Due Date\" Caption=\"\" DataType=\"Date\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"33\" Binding=\"VoucherType\" ColumnName=\"Voucher Type\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" TypeId =\"" + Convert.ToInt32(MstTypeId.mstVoucherType) + "\"/>" +
                            "<Column RNo=\"34\" Binding=\"RefBillNo\" ColumnName=\"Ref Bill No\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"35\" Binding=\"RefBillDate\" ColumnName=\"Ref Bill Date\" Caption=\"\" DataType=\"Date\" Width=\"150\" IsHidden=\"1\" Total=\"0\"  GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"36\" Binding=\"Charges\" ColumnName=\"Charges\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"37\" Binding=\"Deductions\" ColumnName=\"Deductions\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"1\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"38\" Binding=\"Roundoff\" ColumnName=\"Roundoff\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "<Column RNo=\"39\" Binding=\"BillValue\" ColumnName=\"Bill Value\" Caption=\"\" DataType=\"Amount\" Width=\"100\" IsHidden=\"0\" Total=\"1\" GroupSum=\"1\" GroupCount=\"0\" TotalSum=\"1\" TotalCount=\"0\" PivotType=\"2\"/>" +
                            "</StandardColumns> </ReportConfigurationData> ";

            // Parses a new tree on every call, so each caller gets its own copy and changes made
            // by one caller never reach another.
            return XElement.Parse(strXEle);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned from the colour set before the data is loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // The query needs both dates in the summary data. If either is missing, a message is
            // shown instead and the grid keeps its current rows.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Cleared before the query, so when no rows come back the grid stays empty rather
                // than showing the previous result.
                this.dynamicReport.dgReport.ItemsSource = null;
                XElement xEle = _viewModel.GetReportFilterXElementForMultipleIdsForPurchaseReturns();
                // Calls the purchase returns procedure with the filter element and casts each
                // returned item to the row type bound to the grid.
                classList = dch.GetReportDataList(SPName.procGetPurchaseReturnsWithTaxesDetailedReportDatas.ToString(), xEle, TransType.QueryForMultiple.ToString(), new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                if (classList != null && classList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the lazy Select to run; without it the lambda would never
                        // execute and no In-CC values would be set. For example, Gross 100 with
                        // ExchangeRate 2.5 gives GrossInCC 250.
                        classList.Select(x =>
                        {
                            x.GrossInCC = (x.Gross * x.ExchangeRate);
                            x.VATInCC = (x.VAT * x.ExchangeRate);
                            x.DiscInCC = (x.Disc * x.ExchangeRate);
                            x.NetInCC = (x.Net * x.ExchangeRate);
                            x.CSTInCC = (x.CST * x.ExchangeRate);
                            x.EdCessInCC = (x.EdCess * x.ExchangeRate);
                            x.SHEdCessInCC = (x.SHEdCess * x.ExchangeRate);
                            x.STInCC = (x.ST * x.ExchangeRate);
                            return x;
                        }).ToList();
                    }

                    // Conditions run before grouping, so grouping and formulas see only the rows
                    // the conditions return.
                    if (conditionsList.Count > 0)
                    {
                        classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    // Grouping replaces the row list with the grouped result. It is skipped when
                    // the values list is empty, even if keys exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new SalesBookWithTaxesDetailedReportData()).Cast<SalesBookWithTaxesDetailedReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Applies the formula element to each row in place. ToList again forces
                        // the lambda to run for every row.
                        classList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    this.classList = classList;

                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // The query returned rows, but conditions or grouping can reduce them to none.
                    // In that case the grid source is set to null again.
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
                // The message picks the missing date from the pickers. With only the from date
                // chosen, it asks for the to date; with only the to date chosen, it asks for the
                // from date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in layout merged with the user-required columns, not the
            // configured layout, and passes the current grid, summary data and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }

        #region IReport Members
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports that viewing is available.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print design is keyed by this menu item in parameter print mode, and empty row
            // objects are passed for its three data arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ParameterPrint.ToString());
            pdh.PrintDesignProcess(new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), new SalesBookWithTaxesDetailedReportData(), PrintMode.ParameterPrint.ToString());
        }

        public bool PrintReport()
        {
            bool isDone = false;
            // Passes both the default layout and the configured StandardColumns section, which may
            // be null, and returns the helper's result unchanged.
            isDone = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
            return isDone;
        }

        public string ExportReport()
        {
            // Export takes the summary data source as well as the summary data and options panel,
            // together with the menu name, so the exported file carries header and summary values.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the export built from the same inputs as ExportReport, keyed by this menu
            // item. The xele argument is not passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            // Saves the grid's current layout against the default column list. This method returns
            // true whatever the helper does.
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both pickers to today and empties the grid. The row list and the configured
            // sections are left as they are.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;

            this.dynamicReport.dgReport.ItemsSource = null;

        }

        private void ClearReportData()
        {
        }

        public bool AdvPrintReport()
        {
            bool isDone = false;
            isDone = ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
            return isDone;
        }
        #endregion
    }
}
