/*
 * Builds a branch-wise lot status report screen. The user picks a date range and one or more
 * branches; clicking View sends those options as XML to a stored procedure and shows the returned
 * rows in a DevExpress grid. Saved report configuration is read once, at construction, to lay out
 * grid columns and to collect color rules, a formula element, group-by keys and values, and filter
 * conditions. A built-in forty-column layout is used when no standard columns are saved. On View,
 * returned rows are filtered, grouped and run through formulas in that order before binding.
 * Print, export, e-mail, pivot and chart actions hand the grid, the built-in layout and the
 * options panel's summary object to ConfigurationHelper, and a per-row cell template opens a
 * purchase-details dialog.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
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
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{    
    /// <summary>
    /// Interaction logic for BranchWiseLotsStatusReportUC.xaml
    /// </summary>
    public partial class BranchWiseLotsStatusReportUC : UserControl,IReport
    {
        #region Variables

        /// <summary>
        /// The menu item this report was opened for. Its id, name and stored configuration drive
        /// the column layout, printing, export and saved settings.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// The single options object bound to spOptions. Its formatted date strings are checked and
        /// sent on View, and it is also passed as header and summary data to the print, export,
        /// pivot and chart helpers.
        /// </summary>
        LotsStatusReportData _summaryData;
        /// <summary>
        /// One-item list holding _summaryData, handed to the export and e-mail helpers. It must
        /// keep referring to the same object the options panel is bound to.
        /// </summary>
        List<LotsStatusReportData> _summaryDataSource;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows bound to the grid after the last successful View. It is replaced by each new result
        /// and emptied by ClearReportData.
        /// </summary>
        List<LotsStatusReportData> classList;
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Holds copies of the column elements that carry ColumnColor or RowColor settings.
        /// ApplyingConfiguration replaces this field with a new "Columns" root, and every View
        /// click passes it to AssignRowAndCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Saved formula configuration. It stays null unless the configuration has a non-empty
        /// FormulaColumn. When set, it is applied to every row on View and passed to the print,
        /// export, pivot and chart helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Branches available to the current user. Selecting the "All" item expands the request to
        /// every branch in this list.
        /// </summary>
        List<CommonMstData> BranchList = new List<CommonMstData>();
        /// <summary>
        /// Items shown in the branch combo. Index 0 is always the "All" entry with id 0, followed
        /// by one item per branch in BranchList order. View reads the Selected flags on these
        /// items.
        /// </summary>
        List<ReportSelectionCommonMstData> ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
        /// <summary>
        /// Group-by keys read from configuration. Grouping on View runs only when valuesList is
        /// non-empty, so keys alone do nothing.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Filter conditions from configuration. When non-empty, they are applied to the returned
        /// rows before any grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none. The print
        /// helpers receive it alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        MSGHelper msh;
        /// <summary>
        /// Columns the user chose to show. This is loaded before ApplyingConfiguration runs,
        /// because every column set built there merges this list with the base columns.
        /// </summary>
        List<XElement> userRequiredColumnsList = new List<XElement>();
        #endregion
        #region Constructor
        public BranchWiseLotsStatusReportUC(LandevelMenuItemData fmData)
        {
            // Must run first, because the rest of the constructor uses the named XAML controls
            // spOptions, comboBranch and dynamicReport.
            InitializeComponent();
            // Initially Per View Value Assigning       

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            // Declering Class Object
            _summaryData = new LotsStatusReportData();
            // Declaring List Class
            _summaryDataSource = new List<LotsStatusReportData>();

            // The export and e-mail helpers read header and summary values through this list, so
            // it holds exactly the object bound to the options panel.
            _summaryDataSource.Add(_summaryData);

            classList = new List<LotsStatusReportData>();

            // Clearing Collections
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Assigning Configuration Values

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Must follow the loading of userRequiredColumnsList and precede
            // ApplyingButtonColumns. ApplyingButtonColumns can only find the PDetails column after
            // this call has added the grid columns.
            ApplyingConfiguration();

            // The options panel binds to _summaryData, whose FromDateAsyyyyMMdd and
            // ToDateAsyyyyMMdd strings View validates and sends to the stored procedure.
            spOptions.DataContext = _summaryData;

            BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            // The combo is filled from BranchList, so BranchList must be loaded first. For
            // example, branches with ids 5 and 8 give the items All(0), 5, 8.
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = ComboCheckBoxBranchList;
            Loaded += BranchWiseLotsStatusReportUC_Loaded;

            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so the Tag holds the color element built there,
            // not the field's initial empty "ColumnsData" element.
            Tag = colorsColumnXEle;

            // Runs last so the grid already has its columns when the PDetails template is
            // attached.
            ApplyingButtonColumns();
        }
        // Needed when control loads
        private void BranchWiseLotsStatusReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is applied on Loaded rather than in the constructor, because the panel's
            // controls only become part of the live visual tree once loading happens.
            ch.ControlFocusApplying(spOptions);
        }

        // Needed for Access To Resources
        public BranchWiseLotsStatusReportUC()
        {
        }
        #endregion


        #region Control events

        #region dgReport  Events
        /// <summary>
        /// Sets the row header to the row number.
        /// </summary>
        /// <param name="sender">As an object</param>
        /// <param name="e">As a DataGridRowEventArgs</param>       
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows "1" and the tenth shows
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }        


        // Getting List<ReportSelectionCommonMstData> ComboCheckBoxItemsList        

        /// <summary>
        /// Returns the the List<ReportSelectionCommonMstData> ComboCheckBoxBranchesList.
        /// </summary>       
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            // Builds brand-new items on every call, so calling it again discards any earlier ticks
            // in the combo.
            List<ReportSelectionCommonMstData> comboCheckBoxBranchesList = new List<ReportSelectionCommonMstData>();
            // The "All" entry is always first. GetReportFilterXElementForAllMenuItemIds relies on
            // this by checking index 0 of the combo list.
            comboCheckBoxBranchesList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData cmData in BranchList)
            {
                ReportSelectionCommonMstData comboCheckBoxItem = new ReportSelectionCommonMstData(cmData.Id, cmData.Name);
                comboCheckBoxBranchesList.Add(comboCheckBoxItem);
            }

            return comboCheckBoxBranchesList;
        }
        #endregion

        private void ApplyingButtonColumns()
        {
            // Walks the grid columns present at this point. Each column's FieldName is compared,
            // and the one named PDetails gets the dtPDetails cell template from this control's
            // resources.
            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                if (col.FieldName == "PDetails")
                {
                    col.CellTemplate =(DataTemplate) Resources["dtPDetails"];
                }
             
            }
        }
        private void ApplyingConfiguration()
        {
            // Reads the stored configuration for this menu item. A null or childless result falls
            // through to the built-in layout at the end of this method.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Starts a fresh color root each time. The constructor later places this element in
            // Tag, and View passes it to AssignRowAndCellStyle.
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                // Binding Columns to Datagrid

                foreach (XElement xele1 in xele.Elements())
                {
                    // Only StandardColumns, FormulaColumn, GroupByData and Conditions children are
                    // acted on; any other child is ignored. Grid columns are added here only in
                    // the StandardColumns branch or the empty-configuration branch.
                    if (xele1.Name.ToString().Equals("StandardColumns"))
                    {
                        // Reads the root's first StandardColumns child, which is the same element
                        // as xele1 unless that name appears more than once.
                        XElement standardColumnsXele = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXele;

                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {
                            // Saved columns are merged with the user-required columns, so a user's
                            // chosen columns appear alongside the stored layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXele.Elements().ToList()));

                            foreach (XElement xele1child in standardColumnsXele.Elements())
                            {
                                // A column joins the color list when it has a ColumnColor or
                                // RowColor child element. Columns without either are left out of
                                // row and cell styling.
                                if ((xele1child.Element("ColumnColor") != null || xele1child.Element("RowColor") != null) && xele1child.HasElements)
                                {
                                    colorsColumnXEle.Add(xele1child);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // Here .Elements().Elements() steps from ReportConfigurationData
                            // through StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xele1.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = xele.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            // FormulaEle is set only when the formula element has children, so an
                            // empty FormulaColumn leaves formulas switched off.
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (xele1.Name.ToString().Equals("GroupByData"))
                    {
                        // If GroupByKeys or GroupByValues appears more than once, the later one
                        // overwrites the earlier list.
                        foreach (XElement groupByDataChild in xele1.Elements())
                        {
                            if (groupByDataChild.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByDataChild);
                            }
                            else if (groupByDataChild.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByDataChild);
                            }
                        }
                    }
                    else if (xele1.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are parsed once here and reused on every View click.
                        conditionsList = gbh.GetConditionsDataList(xele1);
                    }
                }
            }
            else
            {
                // Used when the stored configuration is missing or has no children, so the grid
                // always gets the forty built-in columns merged with the user-required ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion

        #region Control Events
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are reapplied from the color list on every click, before the new
            // data is fetched and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }          
        #endregion

        #region Methods

        /// <summary>
        /// Builds the stored-procedure request. One Options element carries the date range, the
        /// integer ids of the transaction menu items and the user id, followed by one OptionsData
        /// element per branch id. For example, ticking branches 5 and 8 without All yields two
        /// OptionsData elements with BranchId 5 and 8. A null or empty list yields no OptionsData
        /// at all.
        /// </summary>
        public XElement GetReportFilterXElementForAllMenuItemIds(List<ReportSelectionCommonMstData> selBranchList)
        {

            XElement reportXele = new XElement("ReportData",
               new XElement("Options",
                        new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                        new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice)),
                        new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.POSSalesInvoice)),
                        new XAttribute("DelMenuItemId", Convert.ToInt32(MenuItemId.EcommerceDeliveryNote)),
                        new XAttribute("OSMenuItemId", Convert.ToInt32(MenuItemId.OpeningStock)),
                        new XAttribute("PVMenuItemId",Convert.ToInt32(MenuItemId.PurchaseVoucher)),
                        new XAttribute("MRecMenuItemId", Convert.ToInt32(MenuItemId.MaterialReceipt)),
                        new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn)),
                        new XAttribute("MRetMenuItemId", Convert.ToInt32(MenuItemId.MaterialReturn)),
                        new XAttribute("SRMenuItemId", Convert.ToInt32(MenuItemId.SalesReturn)),
                        new XAttribute("POSRMenuItemId", Convert.ToInt32(MenuItemId.PosSalesReturn)),
                        new XAttribute("DelRMenuItemId", Convert.ToInt32(MenuItemId.EcommerceDeliveryReturnNote)),
                        new XAttribute("ExcessMenuItemId", Convert.ToInt32(MenuItemId.ExcessStockTransfer)),
                        new XAttribute("ShortageMenuItemId", Convert.ToInt32(MenuItemId.ShortageStockTransfer)),
                        new XAttribute("UserId", LoginUserSession._userId))
                    );

            if (selBranchList != null && selBranchList.Count > 0)
            {
                // Index 0 is the "All" item, because GetComboCheckBoxBranchList always inserts it
                // first. When All is ticked, every branch in BranchList is listed, whatever else
                // is ticked.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData branchCmdata in BranchList)
                    {
                        XElement branchXele = new XElement("OptionsData",
                                                 new XAttribute("BranchId", branchCmdata.Id));

                        reportXele.Add(branchXele);
                    }
                }
                else
                {
                    foreach (CommonMstData branchCmdata in selBranchList)
                    {
                        XElement branchXele = new XElement("OptionsData",
                                                 new XAttribute("BranchId", branchCmdata.Id));

                        reportXele.Add(branchXele);
                    }
                }
            }

            return reportXele;
        }
        /// <summary>
        /// Getting DataGrid Report Values.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted dates must be non-empty before any query is made. Otherwise the else
            // branch below reports which date is missing.
            if (!String.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Only ticked combo items are passed on. If "All" is among them, the request
                // builder swaps in the full BranchList.
                List<ReportSelectionCommonMstData> branchCbcList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                if (branchCbcList != null && branchCbcList.Count > 0)
                {
                    XElement reportDataXEle = GetReportFilterXElementForAllMenuItemIds(branchCbcList);

                    // Runs the branch-wise lots status procedure with the request XML and casts
                    // each returned item to LotsStatusReportData.
                    List<LotsStatusReportData> reportDataSet = (dch.GetReportDataList(SPName.PR_FTA_LotsStatus_Branch_Wise_Report.ToString(), reportDataXEle, TransType.Reports.ToString(), new LotsStatusReportData()).Cast<LotsStatusReportData>()).ToList();

                    if (reportDataSet != null && reportDataSet.Count > 0)
                    {
                        // The order is conditions, then grouping, then formulas. Grouping
                        // therefore sees only rows that passed the conditions, and formulas run on
                        // the grouped rows.
                        if (conditionsList.Count > 0)
                        {
                            reportDataSet = (gbh.GetConditionsDataList(reportDataSet, conditionsList).Cast<LotsStatusReportData>()).ToList();
                        }

                        // Grouping is triggered by a non-empty values list. The keys list only has
                        // to be non-null.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            reportDataSet = (gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataSet, keysList, valuesList, new LotsStatusReportData()).Cast<LotsStatusReportData>()).ToList();
                        }

                        if (FormulaEle != null)
                        {
                            // Select is lazy, so ToList forces GetFormulaXeleData to run once per
                            // row. The projected list is discarded, so only changes the helper
                            // makes to the row objects themselves are kept.
                            reportDataSet.Select(x =>
                            {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        classList = reportDataSet;

                        // Setting the source to null first makes the grid drop its previous
                        // binding before the new list is assigned.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        // Conditions and grouping can leave an empty list even when the procedure
                        // returned rows. In that case the grid source is cleared again.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // When the procedure returns nothing, the full clear runs. This empties
                        // the grid and rebuilds the branch combo, which also drops the user's
                        // branch ticks.
                        ClearReportData();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch.");
                }
            }
            else
            {
                // The message is chosen from the date pickers. Neither set asks for both dates; a
                // set From date means only To is missing; otherwise From is missing.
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
        /// Base Column List to Display columns in the Reports Grid.
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of forty Column elements, RNo 0 to 39, under
            // ReportConfigurationData/StandardColumns. IsHidden='1' columns start hidden. Every
            // Qty and Amount column sets Total, GroupSum and TotalSum to 1. TypeId values are
            // MstTypeId members converted to Int16 text. The last column, PDetails, is the one
            // ApplyingButtonColumns gives its cell template.
            string xml = " <ReportConfigurationData> "
                      + "<StandardColumns>"
                      + "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /> "
                      + "<Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> "
                      + "<Column RNo='3' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId =" + "'" + Convert.ToInt16(MstTypeId.Colors).ToString() + "'/>"
                      + "<Column RNo='4' Binding='Size' ColumnName='Size' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId =" + "'" + Convert.ToInt16(MstTypeId.Size).ToString() + "'/>"
                      + "<Column RNo='5' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> "                     
                      + "<Column RNo='6' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> "
                      + "<Column RNo='7' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> "
                      + "<Column RNo='8' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId =" + "'" + Convert.ToInt16(MstTypeId.Brand).ToString() + "'/>"
                      + "<Column RNo='9' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId =" + "'" + Convert.ToInt16(MstTypeId.Category).ToString() + "'/>"
                      + "<Column RNo='10' Binding='ProductSubCategory' ColumnName='SubCategory' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + Convert.ToInt16(MstTypeId.SubCategory).ToString() + "' />"
                      + "<Column RNo='11' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + Convert.ToInt16(MstTypeId.Type).ToString() + "' />"
                      + "<Column RNo='12' Binding='ProductSubType' ColumnName='SubType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + Convert.ToInt16(MstTypeId.SubType).ToString() + "' />"
                      + "<Column RNo='13' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + Convert.ToInt16(MstTypeId.Style).ToString() + "' />"
                      + "<Column RNo='14' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId='" + Convert.ToInt16(MstTypeId.Variant).ToString() + "' />"                     
                     + "<Column RNo='15' Binding='TBrand' ColumnName='TBrand' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> " +
                        "<Column RNo='16' Binding='TCategory' ColumnName='TCategory' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='17' Binding='TSubCategory' ColumnName='TSubCategory' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='18' Binding='TType' ColumnName='TType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='19' Binding='TSubType' ColumnName='TSubType' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='20' Binding='TStyle' ColumnName='TStyle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='21' Binding='TVariant' ColumnName='TVariant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "<Column RNo='22' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /> "
                      + "<Column RNo='23' Binding='PQty' ColumnName='P Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> "
                      + "<Column RNo='24' Binding='PRate' ColumnName='P Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='25' Binding='PValue' ColumnName='P Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='26' Binding='SQty' ColumnName='S Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "                      
                      + "<Column RNo='27' Binding='SValue' ColumnName='S Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='28' Binding='ExcessQty' ColumnName='Excess Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='29' Binding='ShortageQty' ColumnName='Shortage Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "                     
                      + "<Column RNo='30' Binding='TotalPayment' ColumnName='Total Payment' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> "
                      + "<Column RNo='31' Binding='TotalBalance' ColumnName='Total Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> "
                      + "<Column RNo='32' Binding='PRQty' ColumnName='P Return Qty' Caption='' DataType='Qty' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='33' Binding='PRValue' ColumnName='P Return Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='34' Binding='SRQty' ColumnName='S Return Qty' Caption='' DataType='Qty' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='35' Binding='SRValue' ColumnName='S Return Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "                      
                      + "<Column RNo='36' Binding='TotalBalanceStock' ColumnName='Total Balance Stock' Caption='' DataType='Qty' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='37' Binding='TotalBalanceStockValue' ColumnName='Total Balance Stock Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "                      
                      + "<Column RNo='38' Binding='TotalProfit' ColumnName='Total Profit' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> "
                      + "<Column RNo='39' Binding='PDetails' ColumnName='Purchase Details' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> "
                      + "</StandardColumns> "
                      + " </ReportConfigurationData> ";

            // The string is parsed again on each call, so every caller gets its own element tree
            // and can change it without affecting others.
            return XElement.Parse(xml);
        }

        #endregion

        #region IReport Members

        #region Properties
        public int ReportID { get; set; }
        #endregion

        #region Methods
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

            // Opens the print-design process in toggle mode for this menu item, using three empty
            // LotsStatusReportData instances as the data shapes.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.Toggle.ToString());
            ph.PrintDesignProcess(new LotsStatusReportData(), new LotsStatusReportData(), new LotsStatusReportData(), PrintMode.Toggle.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the built-in layout and the saved StandardColumns element,
            // which may be null, together with the formula and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Advanced print passes the same layouts as PrintReport but no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export takes header and summary values from the one-item _summaryDataSource and
            // names the output after the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid the same way as ExportReport, then hands the file to the helper's
            // e-mail step for this menu item.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout for this menu item against the built-in column
            // list. The method reports true whatever the helper does.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        #endregion
        #region IReport Members (Not in Use now)

        public void RefreshReport()
        {
        }

        #endregion


        #region ClearEvent
        public void ClearReport()
        {
            // Both dates are reset to today before the grid and branch selection are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }
        #endregion

        #region MethodsOfIReportInterface

        /// <summary>
        /// used to delete the previously loaded report data in DataGrid and Clear using the class.        
        /// </summary>   
        private void ClearReportData()
        {
            // Re-binds the options panel to the same _summaryData object, so the summary list used
            // by export still points at it.
            spOptions.DataContext = _summaryData;
            comboBranch.Text = string.Empty;
            // The grid source is detached before classList is emptied, so the grid does not keep
            // showing the list being cleared.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();

            // The branch list is fetched again and the combo rebuilt with fresh items, which
            // unticks every branch including "All".
            BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = ComboCheckBoxBranchList;
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source. classList keeps the empty result list from View.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region btnPivotAndChart
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the merged user-required and built-in columns, the grid, the options
            // object, the built-in layout and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart receives the same inputs as pivot plus an empty LotsStatusReportData as the
            // row shape.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _summaryData, GetColumnXElementList(), FormulaEle, new LotsStatusReportData());
        }
        #endregion

        private void btnPDetails_Click(object sender, RoutedEventArgs e)
        {            
            GetPDetails(sender);
        }

        private void GetPDetails(object sender)
        {
            try
            {
                // The as cast yields null when the sender is not a Button, and the null check
                // below then skips everything.
                Button btn = sender as Button;

                if (btn != null)
                {
                    // Fetches the data object behind the row whose button was clicked. A row of
                    // any other type makes the cast throw, which the catch below absorbs.
                    LotsStatusReportData lsrList = (LotsStatusReportData)EditGridCellDataHelper.GetButtonRowData(btn);
                    // The dialog opens only for a row with a positive ProductId and a non-empty
                    // Barcode. Summary or grouped rows lacking either are ignored.
                    if (lsrList != null && lsrList.ProductId > 0 && !String.IsNullOrEmpty(lsrList.Barcode))
                    {
                        // The dialog uses the report's current date range, not dates from the row,
                        // together with the row's product id and barcode.
                        PurchaseDetailsUC pdUC = new PurchaseDetailsUC(_summaryData.FromDateAsyyyyMMdd, _summaryData.ToDateAsyyyyMMdd, lsrList.ProductId, lsrList.Barcode);
                        CustomWindow cw = new CustomWindow(pdUC, "", "Cancel", "Purchase Details");
                        cw.Height = 380;
                        cw.Width = 980;
                        // ShowDialog is modal, so the report screen is blocked until the
                        // purchase-details window is closed.
                        cw.ShowDialog();
                    }
                    
                }
            }
            catch
            { }
        }
    }
}
