/*
 * Shows a jewellery listing report in a configurable grid, filtered by a date range. The
 * constructor builds the grid's columns from the saved configuration for the menu item, or from
 * the built-in column list when none is saved. It also keeps the formula, grouping and condition
 * settings and the colouring rules for later use. Clicking View fetches rows from the database,
 * then applies currency conversion, conditions, grouping and formulas in that order before binding
 * them to the grid. A button column opens a read-only stone details dialog for one row. The
 * IReport members hand printing, export, email, pivot and chart work to ConfigurationHelper,
 * passing the same column definitions and summary data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PrivoLia.JewelleryModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using GarlaRex.Helpers;
using GarlaRex;
using TalleTor.Rules;
using System.Xml.Linq;
using System.Windows.Media;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using GarlaRex.ControlFactory;
using System.Windows.Markup;
using Microsoft.Win32;
using ValdaVio;
using TalleTor.DataModel;
using System.Data;

namespace RalbeFen
{
    public partial class JewellerySalesOrdersReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for. It selects the saved configuration and the
        /// user-required columns, and it becomes the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values that spOptions binds to, and builds the request
        /// XML for both the report query and the stone-details query.
        /// </summary>
        JewelleryListingReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid. It is replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<JewelleryListingReportData> classList;
        Dictionary<string, string> filterDict;
        ConfigurationHelper ch;
        GarlaRex.MSGHelper msh;
        ListHelper lh;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// FormulaColumn section of the saved configuration. It stays null unless that section has
        /// child elements, and it is run against every row after grouping.
        /// </summary>
        XElement FormulaEle=null;
        /// <summary>
        /// Group-by keys from the GroupByData section. Grouping runs only when valuesList also has
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the Conditions section. An empty list skips filtering entirely.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element. It stays null when the configuration has no such section,
        /// and PrintReport and AdvPrintReport receive it as it is.
        /// </summary>
        XElement configColumnsListXEle;

        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element, so the "ColumnsData" element
        /// created here is never what the grid styling or Tag receives.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Columns the user must always see for this menu item. They are merged with either the
        /// saved or the default column list wherever columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Only the parameterless constructor skips the setup below, so every other member assumes
        /// this one ran.
        /// </summary>
        public JewellerySalesOrdersReportUC(LandevelMenuItemData fmData)
        {
            // Must run first because ApplyingConfiguration, the DataContext assignment and
            // ApplyingButtonColumns all reach named XAML elements.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            // The helpers and lists are created before ApplyingConfiguration, which calls ch and
            // gbh and may overwrite keysList, valuesList and conditionsList.
            dch = new DataConnHelper(); tvh = new TrailVersionHelper(); ch = new ConfigurationHelper(); gbh = new ReportConfigGroupByHelper(); msh = new MSGHelper(); lh = new ListHelper();
            _viewModel = new JewelleryListingReportViewModel(); classList = new List<JewelleryListingReportData>(); filterDict = new Dictionary<string, string>(); keysList = new List<string>(); valuesList = new List<string>(); conditionsList = new List<ReportConfigConditionsData>();
            // Loaded before ApplyingConfiguration, because every column-building branch there
            // merges this list in.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Adds the grid columns and fills FormulaEle, the grouping lists, conditionsList,
            // configColumnsListXEle and colorsColumnXEle.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            Loaded += new RoutedEventHandler(JewellerySalesOrdersReportUC_Loaded);
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so that Tag refers to the "Columns" element it
            // built, not to the initial "ColumnsData" element.
            Tag = colorsColumnXEle;
            // Runs last because it can only find the StoneDetails column after
            // ApplyingConfiguration has added the columns.
            ApplyingButtonColumns();
        }

        /// <summary>
        /// This constructor calls neither InitializeComponent nor creates the helpers, lists or
        /// view model. The other members rely on state that only the LandevelMenuItemData
        /// constructor sets up.
        /// </summary>
        public JewellerySalesOrdersReportUC()
        {
        }

        /// <summary>
        /// The Loaded event can fire more than once if the control is taken out of the visual tree
        /// and added again, so focus setup repeats each time.
        /// </summary>
        private void JewellerySalesOrdersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);

        }

        #region ApplyingStoneDetails

        /// <summary>
        /// Swaps in the button template for the StoneDetails column so each row shows a button
        /// wired to btnStoneDeatils_Click.
        /// </summary>
        private void ApplyingButtonColumns()
        {
            // The explicit loop cast means every grid column must be a DevExpGridTextColumn, or an
            // InvalidCastException is thrown.
            foreach (DevExpGridTextColumn c in dynamicReport.dgReport.Columns)
            {
                // The cell template is set to null if the resource is missing or is not a
                // DataTemplate.
                if (c.FieldName == "StoneDetails") c.CellTemplate = this.Resources["btnStoneDeatils"] as DataTemplate;
            }
        }

        /// <summary>
        /// Loads the stone lines for one report row from the database and shows them in a read-only
        /// dialog. Nothing is shown when the row lacks a positive TransId and RNo, or when the
        /// query returns an empty string.
        /// </summary>
        private void btnStoneDeatils_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // A direct cast, so the button's row must be a JewelleryListingReportData.
                JewelleryListingReportData rd = (JewelleryListingReportData)EditGridCellDataHelper.GetButtonRowData(btn);
                if (rd != null)
                {
                    ObservableCollection<StoneDeatilsData> colDet = new ObservableCollection<StoneDeatilsData>();
                    // Both ids must be above zero. For example, a grouped or blank row with
                    // TransId 0 opens no dialog.
                    if (rd.TransId > 0 && rd.RNo > 0)
                    {
                        // Uses the same Form_Jewellery_Listing menu id as the report query, plus
                        // the row's transaction id and RNo.
                        XElement xeleLoaded = _viewModel.GetStoneDeatilsDataXElement(Convert.ToInt32(MenuItemId.Form_Jewellery_Listing), rd.TransId, rd.RNo);
                        // The scalar result is treated as an XML string and parsed just below.
                        string details = dch.GetResultFromDataBase(SPName.RptSummaryData.ToString(), xeleLoaded, TransType.ExecScalar.ToString()).ToString();
                        if (!string.IsNullOrEmpty(details))
                        {
                            // XElement.Parse throws if the returned text is not well-formed XML.
                            XElement attr = XElement.Parse(details);

                            // Only direct children named StoneData become rows. Other children are
                            // ignored.
                            foreach (var item in attr.Elements())
                            {
                                if (item.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData row = new StoneDeatilsData();
                                    // The Item attribute holds a master id, which ListHelper
                                    // resolves to the stone's display value.
                                    row.Stone = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("Item").Value);
                                    // Each attribute must be present, because .Value on a missing
                                    // one throws. Convert.ToDecimal parses the text with the
                                    // current culture.
                                    row.StoneCarat = Convert.ToDecimal(item.Attribute("NetWeight").Value);
                                    row.StoneCF = Convert.ToDecimal(item.Attribute("CurrentRate").Value);                                    
                                    row.StoneWeight = Convert.ToDecimal(item.Attribute("Weight").Value);
                                    row.StoneCharge = Convert.ToDecimal(item.Attribute("EligibleAmount").Value);
                                    row.TotalValue = Convert.ToDecimal(item.Attribute("AmountGiven").Value);
                                    colDet.Add(row);
                                }
                            }
                            // A single blank StoneDeatilsData is appended after the stone rows,
                            // and only when at least one stone row was read.
                            if (colDet != null && colDet.Count > 0)
                            {
                                colDet.Add(new StoneDeatilsData());
                            }
                            // The dialog still opens when the XML held no StoneData elements. In
                            // that case it gets an empty collection.
                            StoneDeatilsWindowUC sdwUC = new StoneDeatilsWindowUC(colDet);
                            // All four editable columns are locked, because this view only
                            // displays saved stone data.
                            sdwUC.dgtmpStone.IsReadOnly = true;
                            sdwUC.dgtcFtrStoneCarat.IsReadOnly = true;
                            sdwUC.dgtcStoneWeight.IsReadOnly = true;
                            sdwUC.dgtcStoneCharges.IsReadOnly = true;
                            // ShowDialog blocks until the window closes. The OKClicked check runs
                            // afterwards.
                            sdwUC.cwin.ShowDialog();
                            if (sdwUC.cwin.OKClicked)
                            {
                                sdwUC.cwin.Close();
                            }
                        }

                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Reads the saved configuration for this menu item and routes each top-level section to
        /// its field. StandardColumns builds the grid columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList. An empty
        /// or missing configuration falls back to the built-in columns. A configuration that has
        /// elements but no StandardColumns section gets no columns from this method.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configColumnListXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // The colour rules start empty on every call, so only the columns found in this pass
            // are used for styling.
            colorsColumnXEle = new XElement("Columns");
            if (configColumnListXEle != null && configColumnListXEle.HasElements)
            {
                foreach (var item in configColumnListXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child. If that name appears
                        // more than once, each match re-processes the first one.
                        XElement configStandardColumnXEle = configColumnListXEle.Element("StandardColumns");
                        configColumnsListXEle = configStandardColumnXEle;
                        if (configStandardColumnXEle != null && configStandardColumnXEle.HasElements)
                        {
                            #region StandardColumns

                            // The saved columns are merged with the user-required columns before
                            // they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configStandardColumnXEle.Elements().ToList()));

                            foreach (XElement ele in configStandardColumnXEle.Elements())
                            {
                                // A column is kept for styling only if it has a ColumnColor or
                                // RowColor child element.
                                if ((ele.Element("ColumnColor") != null || ele.Element("RowColor") != null) && ele.HasElements)
                                {
                                    // In LINQ to XML, adding an element that already has a parent
                                    // adds a copy, so the saved configuration tree is left
                                    // unchanged.
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            #region DefaultStandardColumns

                            // A StandardColumns section with no children falls back to the
                            // built-in column list, just as a missing configuration does.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                            #endregion
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configFormulaColumnXEle = configColumnListXEle.Element("FormulaColumn");
                        if (configFormulaColumnXEle != null && configFormulaColumnXEle.HasElements)
                        {
                            FormulaEle = configFormulaColumnXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var gpItem in item.Elements())
                        {
                            if (gpItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys element in the same section replaces this
                                // list. It does not add to it.
                                keysList = gbh.GetKeysList(gpItem);
                            }
                            else if (gpItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gpItem);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the default empty list. GetReportValuesWhenViewClick reads its
                        // Count, so the value it receives here must not be null.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                #region DefaultStandardColumns

                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                #endregion
            }
        }

        /// <summary>
        /// Builds the default column definitions: Column elements with RNo 0 through 82, each with
        /// its binding, caption, data type, width, hidden flag, total and group flags and pivot
        /// type. Columns tied to master data also get a TypeId, taken from a MstTypeId value cast
        /// to int. Every call parses a new tree, so callers can change the result without affecting
        /// other calls.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Attribute values are passed through as strings. The StoneDetails column (RNo 61) has
            // no Total or Group attributes, only PivotType.
            string xml = @"<ReportConfigurationData>" +
                         @"<StandardColumns>" +
                         @"<Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +

                         @"<Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +

                         @"<Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Master + @"'/>" +

                         @"<Column RNo='10' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_TallyZone + @"'/>" +

                         @"<Column RNo='11' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Currency + @"' />" +

                         @"<Column RNo='12' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Exchange_Rate_Type + @"'/>" +

                         @"<Column RNo='13' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='14' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_LOcation + @"'/>" +

                         @"<Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Pf_StorageBin + @"'/>" +

                         @"<Column RNo='17' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='18' Binding='CardNo' ColumnName='CardNo' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='19' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='20' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='21' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='22' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='23' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='24' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='25' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='26' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_RateSetting + @"'/>" +

                         @"<Column RNo='27' Binding='CostCenter' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_CostCentre + @"' />" +

                         @"<Column RNo='28' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Pf_Executive + @"' />" +

                         @"<Column RNo='29' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Pf_VoucherType + @"'/>" +

                         @"<Column RNo='30' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='31' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='32' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='33' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='34' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='35' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='36' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='37' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='38' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='39' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Jw_Category + @"'/>" +

                         @"<Column RNo='40' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='41' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='42' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='43' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='44' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Jw_Color + @"' />" +

                         @"<Column RNo='45' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Jw_Size + @"' />" +

                         @"<Column RNo='46' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='47' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='48' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         @"TypeId ='" + (int)MstTypeId.Form_Pf_Unit + @"'/>" +

                         @"<Column RNo='49' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='50' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         @"<Column RNo='51' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='52' Binding='RawWeight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='53' Binding='GrossWeight' ColumnName='Gross Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='54' Binding='Gold' ColumnName='Gold' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='55' Binding='GoldAmount' ColumnName='Gold Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='56' Binding='WastagePercentage' ColumnName='Wst %' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         @"<Column RNo='57' Binding='WastageGrams' ColumnName='Wst Grams' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='58' Binding='WastageAmount' ColumnName='Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='59' Binding='AmountPlusWastageAmount' ColumnName='Total Wst Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='60' Binding='MakingCharges' ColumnName='Making Charges' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         @"<Column RNo='61' Binding='StoneDetails' ColumnName='Stone Details' Caption='' DataType='Text' Width='100' IsHidden='0' " +
                         @"PivotType='2' />" +

                         @"<Column RNo='62' Binding='StonesCarat' ColumnName='Stones Carat' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='63' Binding='StonesCF' ColumnName='Stone CF' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='64' Binding='StonesWeight' ColumnName='Stone Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='65' Binding='StonesCharges' ColumnName='Stone Charge' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='66' Binding='GrossPlusWstWeight' ColumnName='GrossPlusWstWeight' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         @"<Column RNo='67' Binding='TotalWeight' ColumnName='Total Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='68' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
                         @"Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='69' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='70' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='71' Binding='VATInCC' ColumnName='SGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='72' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='73' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='74' Binding='STInCC' ColumnName='CGSTInCC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='75' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='76' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='77' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='78' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='79' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
                         @"Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='80' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='81' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"<Column RNo='82' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' Width='150' IsHidden='1' " +
                         @"Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         @"</StandardColumns>" +
                         @"</ReportConfigurationData>" +
                         @"";

            // Parse throws if the concatenated text is not well-formed, for example if a quote is
            // dropped around a TypeId value.
            return XElement.Parse(xml);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from colorsColumnXEle are applied before the data is loaded, so
            // they are in place when the new rows bind.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the report for the selected dates. Rows are fetched, optionally converted to
        /// company currency, filtered by conditionsList, grouped by keysList and valuesList, and
        /// passed through FormulaEle, then bound to the grid. Filtering runs before grouping, so
        /// grouped totals include only the rows that pass. Formulas run last, so they see grouped
        /// rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The gate checks the view model's yyyyMMdd strings, while the messages in the else
            // branch check the date pickers.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.Form_Jewellery_Listing), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // The helper returns objects that are cast back to JewelleryListingReportData. Any
                // element of another type throws InvalidCastException when ToList enumerates.
                List<JewelleryListingReportData> returnList = (from x in ((from m in dch.GetReportDataList(SPName.RptSummaryData.ToString(), xele, TransType.ListReturnThree.ToString(), new JewelleryListingReportData()) as List<object> select m).Cast<JewelleryListingReportData>()) select x).ToList<JewelleryListingReportData>();

                if (returnList != null && returnList.Count > 0)
                {
                    // The anonymous projection is used only for the assignments inside it, and
                    // ToList forces them to run. For example, VAT 90 with ExchangeRate 1.5 gives
                    // VATInCC 135. Discount, net, CGST and IGST are converted the same way.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        (from x in returnList
                         select new
                         {
                             objlist = x.VATInCC = x.VAT * x.ExchangeRate,
                             objlist1 = x.DiscInCC = x.Disc * x.ExchangeRate,
                             objlist2 = x.NetInCC = x.Net * x.ExchangeRate,
                             objlist3 = x.STInCC = x.ST * x.ExchangeRate,
                             objlist4 = x.CSTInCC = x.CST * x.ExchangeRate,

                         }).ToList();
                    }
                    //Conditions
                    if (conditionsList.Count > 0)
                    {
                        // The filtered result comes back as objects and is cast back to the row
                        // type. It may be empty if no row meets the conditions.
                        returnList = (from x in ((from m in gbh.GetConditionsDataList(returnList, conditionsList) as List<object> select m).Cast<JewelleryListingReportData>()) select x).ToList<JewelleryListingReportData>();
                    }
                    //Grouping
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Runs only when valuesList has entries. keysList only needs to be
                        // non-null and may be empty.
                        returnList = (from x in (gbh.GroupingTheGivenListByUsingKeysAndValues(returnList, keysList, valuesList, new JewelleryListingReportData()) as List<object>).Cast<JewelleryListingReportData>() select x).ToList<JewelleryListingReportData>();
                    }

                    if (FormulaEle != null)
                    {
                        (from x in returnList
                         select new
                         {
                             // As above, ToList forces GetFormulaXeleData to run for each row. The
                             // anonymous results are thrown away.
                             objList = ch.GetFormulaXeleData(x, FormulaEle)
                         }).ToList();
                    }

                    classList = returnList;

                    // The grid is detached from its previous source before the new list is
                    // assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter out every fetched row, so an empty list is possible
                    // even though the fetch returned rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows fetched: the grid is detached and classList is emptied.
                    ClearReportData();
                }

            }
            else
            {
                // Both pickers empty gives the combined message. A From date alone asks for the To
                // date. Every other case, including a To date alone, asks for the From date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Only detaches the grid's data. classList keeps the list that was just assigned.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        { dynamicReport.dgReport.ItemsSource = null; }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always works from the built-in columns merged with the user-required ones, not
            // from the saved StandardColumns. Each GetColumnXElementList call here builds its own
            // tree.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column inputs as pivot, plus an empty row instance that gives the row type for
            // the chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new JewelleryListingReportData());
        }

        #region IReport Members

        /// <summary>
        /// A plain auto-property. Nothing in this control reads or sets it.
        /// </summary>
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // This returns the integer value of LandevelBool.True.
            return (int)LandevelBool.True;
        }

        /// <summary>
        /// Always reports success. This control does the actual loading when View is clicked.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item in Listing mode. Three new empty row objects
        /// describe the data shape to the designer.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            pdh.PrintDesignProcess(new JewelleryListingReportData(), new JewelleryListingReportData(), new JewelleryListingReportData(), PrintMode.Listing.ToString());
        }

        /// <summary>
        /// configColumnsListXEle is null here when the configuration had no StandardColumns
        /// section, and it is passed as null.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Export passes _summaryDataSource as well as _summaryData, along with the current grid
        /// and the built-in column list.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The result is whatever the helper reports, and the menu item's name is passed along
            // with the grid data.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in column list. The method returns
        /// true whatever the helper does.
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
        /// Resets both date pickers to the current date and time, then drops the loaded rows.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Detaches the grid before emptying classList, so the grid is no longer bound to the list
        /// being cleared.
        /// </summary>
        private void ClearReportData()
        {
            // Re-binds the options panel to the same summary object, so values already in it are
            // kept.
            spOptions.DataContext = _viewModel._summaryData;          
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion

        #region AdvPrintReport

        /// <summary>
        /// Like PrintReport, but it does not pass the control, FormulaEle or the default columns.
        /// It does pass configColumnsListXEle.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
