/*
 * Shows a supplier-wise sales detail report in a user control. The constructor loads the saved
 * layout for the menu item into shared fields: grid columns, the formula element, conditions,
 * group-by keys and values, and colour columns. The View button then checks the date range and
 * party selection and builds an XML request of branches, dates and parties. It fetches rows
 * through one stored procedure and runs them through formulas, conditions and grouping before
 * binding them to the grid. Print, export, email, pivot and chart all read the same fields,
 * falling back to the built-in column layout from GetColumnXElementList.
 */
#region NameSpaces
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
#endregion
namespace RalbeFen.LandevelDynamicReports
{
    public partial class SupplierWiseDetailsReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Replaced outright by ClearReportData, so every binding to it (the party combo and
        /// spOptions) must be set again whenever it is swapped.
        /// </summary>
        RetailSalesInvoicesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; its count decides whether changing the party selection
        /// wipes the report.
        /// </summary>
        List<RetailSalesInvoicesReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element, and a
        /// null value skips the formula step on view.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping runs only when valuesList is non-null and non-empty; keysList on its own never
        /// triggers it.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filled from the saved Conditions element; when empty, the condition filter step is
        /// skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; passed on to the
        /// print paths.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Columns the user must always see, merged into whichever column list is applied to the
        /// grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// This initial element is replaced inside ApplyingConfiguration, so the constructor ends
        /// up holding a fresh "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        public SupplierWiseDetailsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            tvh = new TrailVersionHelper();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new RetailSalesInvoicesReportViewModel();
            classList = new List<RetailSalesInvoicesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, which merges this list into every
            // column set it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Bound only after configuration is applied, to the summary data of the view model
            // created above.
            spOptions.DataContext = _viewModel._summaryData;
            comboParty.ItemsSource = _viewModel.ComboCheckBoxPartyList;
            comboParty.LostFocus += comboParty_LostFocus;
            comboParty.SelectionChanged += comboParty_SelectionChanged;
            // Tag receives the colour element ApplyingConfiguration just built, not the field's
            // initial value, because the field was reassigned.
            Tag = colorsColumnXEle;
        }

        public SupplierWiseDetailsReportUC()
        {

        }
        /// <summary>
        /// Clears only when rows are already shown, so ticking parties before the first view keeps
        /// the chosen dates.
        /// </summary>
        void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (classList.Count > 0)
            {
                ClearReport();
            }
        }

        /// <summary>
        /// If the typed text did not resolve to a party, the leftover text is blanked when focus
        /// leaves.
        /// </summary>
        void comboParty_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Party == null)
                comboParty.Text = string.Empty;
        }
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on each child's
        /// name; unknown names are ignored. Each section fills one shared field, and the grid
        /// columns are added here once, either from the saved StandardColumns or from the built-in
        /// layout when the configuration is missing, empty or has an empty StandardColumns section.
        /// </summary>
        void ApplyingConfiguration()
        {
            var configElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Colour columns are collected afresh on each call, so only columns from the current
            // configuration are styled.
            colorsColumnXEle = new XElement("Columns");
            if (configElement != null && configElement.HasElements)
            {
                foreach (var item in configElement.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, which is the same
                        // element as item when the section appears once.
                        var ele = configElement.Element("StandardColumns");
                        configColumnsListXEle = ele;
                        if (ele != null && ele.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // being added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ele.Elements().ToList()));
                            foreach (var itm in ele.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for cell
                                // styling in btnView_Click.
                                if (itm.Element("ColumnColor") != null && itm.HasElements)
                                    colorsColumnXEle.Add(itm);

                            }
                        }
                        else
                        {
                            // An empty saved StandardColumns section falls back to the Column
                            // elements of the built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var ele = configElement.Element("FormulaColumn");
                        if (ele != null && ele.HasElements)
                        {
                            FormulaEle = ele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // A GroupByData section can hold both keys and values; each is read
                        // independently, so either may be missing.
                        foreach (var itm in item.Elements())
                        {
                            if (itm.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(itm);
                            }
                            else if (itm.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(itm);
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
                // No saved configuration at all, so the grid gets the built-in layout merged with
                // the required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the rows are loaded, using the colour columns
            // gathered by ApplyingConfiguration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Validates dates, then party selection, and shows a single stop message for the first
        /// problem found. For example, only From set gives "Please Select To Date." On valid input
        /// it builds a ReportData element with one BranchData per branch plus an Options element.
        /// It calls the stored procedure with a transaction type that depends on whether "All" is
        /// ticked, then filters, groups and binds the result.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Branches are fetched again on every view, and every branch returned is sent in the
            // request.
            _viewModel.BranchList = new GarlaRex.Helpers.ConfigurationHelper().GetBranchesListBranchWise();
            if (dpFromDate.SelectedDate != null && dpToDate.SelectedDate != null)
            {

                List<RetailSalesInvoicesReportData> firstList = new List<RetailSalesInvoicesReportData>();
                // Picks the ticked entries from the combo's check-box list; none ticked stops with
                // the party message below.
                var selectedPartyList = _viewModel.ComboCheckBoxPartyList.Where(x => x.Selected).ToList();
                if (selectedPartyList != null && selectedPartyList.Count > 0)
                {
                    XElement reportElement = new XElement("ReportData");
                    XElement optionsEle = new XElement("Options"
                                                    , new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailSalesReportWisePartyDetail))
                                                    , new XAttribute("FromDate", dpFromDate.SeleDateAsStr)
                                                    , new XAttribute("ToDate", dpToDate.SeleDateAsStr));
                    // One BranchData element per branch, each carrying the branch id as an
                    // attribute.
                    foreach (var item in _viewModel.BranchList)
                    {
                        XElement xEle = new XElement("BranchData",
                                               new XAttribute("BranchId", item.BaseData.Id));
                        reportElement.Add(xEle);
                    }
                    reportElement.Add(optionsEle);
                    // A non-empty selection guarantees the list has an entry at index 0. That
                    // first entry being ticked sends the request without any MstData elements,
                    // under the all-parties transaction type.
                    if (_viewModel.ComboCheckBoxPartyList[0].Selected)//All Party Pressed
                    {
                        firstList = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.RetailDynamicReports.ToString(), reportElement, LandevelEnums.TransType.SupplierWiseDetailsAllReport.ToString(), new RetailSalesInvoicesReportData())).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    else
                    {
                        // Each ticked party adds an MstData element with its id, so two ticked
                        // parties send two elements.
                        foreach (var item in selectedPartyList)
                        {
                            XElement partyEle = new XElement("MstData",
                                                   new XAttribute("MstId", item.Id));
                            reportElement.Add(partyEle);
                            // With exactly one party ticked, its id and name are copied into the
                            // summary data shown in spOptions.
                            if(selectedPartyList.Count == 1)
                            {
                                _viewModel._summaryData.Party.BaseData.Id = item.Id;
                                _viewModel._summaryData.Party.BaseData.Name = item.Name;
                            }
                        }
                        firstList = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.RetailDynamicReports.ToString(), reportElement, LandevelEnums.TransType.SupplierWiseDetailsMstData.ToString(), new RetailSalesInvoicesReportData())).Cast<RetailSalesInvoicesReportData>().ToList();
                    }
                    if (firstList != null && firstList.Count > 0)
                    {
                        if (FormulaEle != null)
                        {
                            // The formula call is made for its effect on each row, and the same
                            // row object is returned, so this runs before conditions and grouping
                            // see the rows.
                            firstList = firstList.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        if (conditionsList.Count > 0)
                        {
                            // Conditions run before grouping, so grouped totals are built only
                            // from rows that pass the conditions.
                            firstList = ((List<object>)gbh.GetConditionsDataList(firstList, conditionsList)).Cast<RetailSalesInvoicesReportData>().ToList();
                        }
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // Grouping replaces the row list with rows built from the key and
                            // value columns, typed as new report data objects.
                            firstList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(firstList, keysList, valuesList, new RetailSalesInvoicesReportData())).Cast<RetailSalesInvoicesReportData>().ToList();
                        }
                        classList = firstList;
                        // Setting ItemsSource to null first makes the grid drop its old rows
                        // before binding the new list.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // Conditions or grouping can leave no rows even though the procedure
                        // returned some; the grid is then unbound.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // An empty result resets the view model and party list as well as the
                        // grid, so the party ticks are lost.
                        ClearReportData();
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select Party.");
                }
            }
            else if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
            {
                msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select From Date and To Date.");
            }
            else
            {
                if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Stop, "Please Select From Date.");
                }
            }

        }

        /// <summary>
        /// Returns the built-in layout as a ReportConfigurationData root holding a StandardColumns
        /// element. That element has 38 Column elements, RNo 0 through 37, so callers reach the
        /// columns with Elements().Elements(). Master-based columns get a TypeId from
        /// LandevelEnums.MstTypeId. Qty, Gross, Disc, VAT, CST, Net and QtyInBase have Total,
        /// GroupSum and TotalSum set to 1, and the IsHidden flag hides columns such as User, Time,
        /// HSN, Brand and CST.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            #region xelement

            string xele = @" <ReportConfigurationData> <StandardColumns><Column RNo=""0"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0""/><Column RNo=""1"" Binding=""VoucherNo"" ColumnName=""Voucher No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/> <Column RNo=""2"" Binding=""UserName"" ColumnName=""User"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/> <Column RNo=""3"" Binding=""Time"" ColumnName=""Time"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""4"" Binding=""Branch"" ColumnName=""Branch"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""0"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch).ToString() + @"""/><Column RNo=""5"" Binding=""BranchZone"" ColumnName=""Branch Zone"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchZone).ToString() + @"""/><Column RNo=""6"" Binding=""Location"" ColumnName=""Location"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Location).ToString() + @"""/><Column RNo=""7"" Binding=""Account"" ColumnName=""Party"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""8"" Binding=""Executive"" ColumnName=""Executive"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive).ToString() + @"""/><Column RNo=""9"" Binding=""Remarks"" ColumnName=""Remarks"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""10"" Binding=""Product"" ColumnName=""Product"" Caption="""" DataType=""Text"" Width=""200"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""1"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Product).ToString() + @"""/><Column RNo=""11"" Binding=""ProductHSN"" ColumnName=""HSN"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""12"" Binding=""BarcodeNumber"" ColumnName=""Barcode"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/> <Column RNo=""13"" Binding=""Brand"" ColumnName=""Brand"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Brand).ToString() + @"""/> <Column RNo=""14"" Binding=""Category"" ColumnName=""Category"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Category).ToString() + @"""/> <Column RNo=""15"" Binding=""SubCategory"" ColumnName=""Sub Category"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategory).ToString() + @"""/> <Column RNo=""16"" Binding=""Type"" ColumnName=""Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.ProductType).ToString() + @"""/> <Column RNo=""17"" Binding=""SubType"" ColumnName=""Sub Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.ProductSubType).ToString() + @"""/> <Column RNo=""18"" Binding=""Style"" ColumnName=""Style"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Style).ToString() + @"""/> <Column RNo=""19"" Binding=""StyleNo"" ColumnName=""Style No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/> <Column RNo=""20"" Binding=""Variant"" ColumnName=""Variant"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.ProductVariant).ToString() + @"""/> <Column RNo=""21"" Binding=""Color"" ColumnName=""Color"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Color).ToString() + @"""/> <Column RNo=""22"" Binding=""Size"" ColumnName=""Size"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Size).ToString() + @"""/> <Column RNo=""23"" Binding=""Qty"" ColumnName=""Qty"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""3""/><Column RNo=""24"" Binding=""Rate"" ColumnName=""Rate"" Caption="""" DataType=""Rate"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""25"" Binding=""Gross"" ColumnName=""Gross"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""3""/><Column RNo=""26"" Binding=""DiscRate"" ColumnName=""Disc Rate"" Caption="""" DataType=""Rate"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""27"" Binding=""Disc"" ColumnName=""Disc"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/><Column RNo=""28"" Binding=""VATRate"" ColumnName=""VAT Rate"" Caption="""" DataType=""Rate"" Width=""100"" IsHidden=""0"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""29"" Binding=""VAT"" ColumnName=""VAT"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/><Column RNo=""30"" Binding=""CSTRate"" ColumnName=""CST Rate"" Caption="""" DataType=""Rate"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""31"" Binding=""CST"" ColumnName=""CST"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/><Column RNo=""32"" Binding=""Net"" ColumnName=""Net"" Caption="""" DataType=""Amount"" Width=""100"" IsHidden=""0"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/><Column RNo=""33"" Binding=""TaxClass"" ColumnName=""Tax Class"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass).ToString() + @"""/><Column RNo=""34"" Binding=""PriceList"" ColumnName=""Price List"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList).ToString() + @"""/><Column RNo=""35"" Binding=""Unit"" ColumnName=""Unit"" Caption="""" DataType=""Text"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2"" TypeId =""" + Convert.ToInt32(LandevelEnums.MstTypeId.Unit).ToString() + @"""/><Column RNo=""36"" Binding=""CF"" ColumnName=""CF"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""1"" Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0"" PivotType=""2""/><Column RNo=""37"" Binding=""QtyInBase"" ColumnName=""Qty In Base"" Caption="""" DataType=""Qty"" Width=""100"" IsHidden=""1"" Total=""1"" GroupSum=""1"" GroupCount=""0"" TotalSum=""1"" TotalCount=""0"" PivotType=""2""/></StandardColumns> </ReportConfigurationData> ";

            #endregion

            // The string is parsed on every call, so each caller gets its own new element tree.
            return XElement.Parse(xele);
        }

        #region IReports
        public int ReportID { get; set; }
        /// <summary>
        /// Always reports 1, with no dependence on state.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true; the actual loading is driven by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design uses empty report data objects, so it lays out the columns of the data
            // type without any fetched rows.
            NewPrintDesignHelper print = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.BrowserDynamicLayout.ToString());
            print.PrintDesignProcess(new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), ValdaVio.PrintMode.BrowserDynamicLayout.ToString());
        }

        public bool PrintReport()
        {
            // Print gets both the built-in layout and the saved StandardColumns (possibly null),
            // together with the formula element and summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData,spOptions);
        }

        public string ExportReport()
        {
            // Export reads rows from the grid itself, so it reflects whatever the last view bound,
            // including grouping.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current column layout for this menu item, using the built-in layout
            // as reference, and always reports success.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Empty body; refreshing happens only through the View button.
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both dates to the current moment, then clears data, the party list and the grid.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Creates a new view model and reloads its party list. Because the combo and spOptions
        /// still point at the old objects, both are rebound here, and ItemsSource is nulled first
        /// so the combo picks up the new list.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new RetailSalesInvoicesReportViewModel();
            _viewModel.ComboCheckBoxPartyList = new List<ReportSelectionCommonMstData>();
            _viewModel.ComboCheckBoxPartyList = _viewModel.GetComboCheckBoxPartyList();
            comboParty.Text = string.Empty;
            comboParty.ItemsSource = null;
            comboParty.ItemsSource = _viewModel.ComboCheckBoxPartyList;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Cleared in place, so classList.Count becomes 0 and later party changes no longer
            // trigger ClearReport.
            classList.Clear();
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in layout merged with the required columns, not the saved
            // StandardColumns, plus the rows currently in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same built-in column list as pivot, with an empty report data object
            // describing the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new RetailSalesInvoicesReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print receives the saved StandardColumns element, which is null when no
            // configuration was saved.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
