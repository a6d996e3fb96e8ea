/*
 * Applies per-column XML settings to WPF DataGrid body and footer columns, builds report column
 * lists from XML settings or from grid columns, and loads master records from database results. On
 * the grid path, attributes such as Caption, Width, IsHidden, IsReadOnly and IsRequired are read
 * from an XElement and written onto the matching body column and its footer column. Required
 * columns are gathered into a dictionary that the caller owns, keyed by column name. The report
 * methods turn configuration children or visible grid columns into ReportColumnsData lists. The
 * master methods send a request XElement through dch.GetResultFromDataBase, parse the returned
 * XML, drop inactive and group rows, and project the rest into CommonMstData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// This method is to apply the configuration for GridControls
        /// </summary>
        /// <param name="bodyElement">XElement which is having configuration</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="columnType">Column Dot Type</param>
        /// <param name="col">DataGridColumn control</param>
        /// <param name="footerCol">Grid footer DataGridColumn control</param>
        /// <param name="lbl">Label control</param>
        public void ApplyBodyFieldConfiguration(XElement bodyElement, string columnName, string columnType, DataGridColumn col, DataGridColumn footerCol, Label lbl,
            ref Dictionary<string,string> userRequiredDict)
        {

            // configTypeId stays 0 when col is none of the four types read below, including the
            // EntryDataGridMultiTextColumn branch; 0 then takes the non-9/10 path, where a hidden
            // column returns early.
            int configTypeId = 0; ;

            // Each Entry column class carries its own ConfigTypeId, so the id is read through one
            // type test per class, and the first matching branch wins.
            if (col is EntryDataGridTextColumn)
            {
                configTypeId = (col as EntryDataGridTextColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridComboBoxColumn)
            {
                configTypeId = (col as EntryDataGridComboBoxColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridTemplateColumn)
            {
                configTypeId = (col as EntryDataGridTemplateColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridCheckBoxColumn)
            {
                configTypeId = (col as EntryDataGridCheckBoxColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridMultiTextColumn)
            {
                // For a multi-text column, both bindings are rebuilt as TwoWay with
                // PropertyChanged, so the source updates on every edit rather than on focus loss.
                // This branch needs footerCol to be a non-null EntryDataGridAmountColumn, because
                // its binding member is read and its Binding is set through an as-cast.
                string footerBindingBath = new ImportHelper().GetBindingMember(col).Name;
                Binding fBinding = new Binding(footerBindingBath);
                fBinding.Mode = BindingMode.TwoWay;
                fBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                (col as EntryDataGridMultiTextColumn).Binding = fBinding;

                string amtBindingBath = new ImportHelper().GetBindingMember(footerCol).Name;
                Binding aBinding = new Binding(amtBindingBath);
                aBinding.Mode = BindingMode.TwoWay;
                aBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                (footerCol as EntryDataGridAmountColumn).Binding = aBinding;

                // The same converter type goes on both bindings so the body and footer cells
                // format alike. BndMemDataTypeId 3 picks AmountConverter, 4 picks RateConverter
                // and 5 picks QtyConverter; any other value leaves both bindings without a
                // converter.
                if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 3)
                {
                    fBinding.Converter = new AmountConverter();
                    aBinding.Converter = new AmountConverter();
                }
                else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 4)
                {
                    fBinding.Converter = new RateConverter();
                    aBinding.Converter = new RateConverter();
                }
                else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 5)
                {
                    fBinding.Converter = new QtyConverter();
                    aBinding.Converter = new QtyConverter();
                }
            }
            // Caption must be present, because its Value is read without a null check and a
            // missing attribute throws NullReferenceException; a non-empty Caption replaces the
            // header.
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Caption").Value))
            {
                col.Header = bodyElement.Attribute("Caption").Value;

            }
            else
            {
                // With an empty Caption, only combo-box columns get a fallback header: the first
                // session menu item that has a non-empty MenuItemCaption and a MenuItemId equal to
                // the column's TypeId. Other column types keep the header they already have.
                if (col is EntryDataGridComboBoxColumn)
                {
                    EntryDataGridComboBoxColumn dgc = col as EntryDataGridComboBoxColumn;
                    List<LandevelMenuItemData> landevelMenuItemDtaList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
                    List<LandevelMenuItemData> landevelMenuItemData = landevelMenuItemDtaList.Where(x => x.MenuItemId.Equals(dgc.TypeId)).ToList();
                    if (landevelMenuItemData != null && landevelMenuItemData.Count > 0)
                    {
                        col.Header = landevelMenuItemData[0].MenuItemCaption;
                    }
                }

            }
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Width").Value))
            {
                col.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                if (footerCol != null)
                {
                    footerCol.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                }

            }
            // Config types 9 and 10 take their own path. Here IsRequired and IsReadOnly are
            // optional attributes, IsHidden must be present, and visibility is set in both
            // directions with no early return.
            if (configTypeId == 9 || configTypeId == 10)
            {
                // On this path lbl is dereferenced without a null check, so a caller configuring a
                // 9 or 10 column with IsRequired 1 must pass a label.
                if (bodyElement.Attribute("IsRequired") != null && Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                {  
                    lbl.Visibility = Visibility.Visible;
                    if (userRequiredDict != null && !userRequiredDict.ContainsKey(columnName))
                    {
                        userRequiredDict.Add(columnName, columnType);
                    }
                }
                // IsHidden 1 collapses both the body and footer columns, and any other integer
                // makes both visible, so running the configuration again can unhide a column that
                // was hidden before.
                if (Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
                {
                    col.Visibility = Visibility.Collapsed;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                // A read-only column is locked and given DataGridCellReadOnlyStyle from the shared
                // resource library's pack URI. A new ResourceDictionary is loaded on each call
                // that needs the style.
                if (bodyElement.Attribute("IsReadOnly") != null && Convert.ToInt32(bodyElement.Attribute("IsReadOnly").Value) == 1)
                {
                    col.IsReadOnly = true;
                    ResourceDictionary rd = new ResourceDictionary();
                    rd.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                    col.CellStyle = (Style)rd["DataGridCellReadOnlyStyle"];
                }
            }
            else
            {
                // Outside types 9 and 10, any config type other than 1 returns as soon as the
                // column is hidden, so hidden columns skip the read-only, visibility and required
                // steps. A type 1 column is never collapsed on this path.
                if (configTypeId != 1)
                {
                    if (Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
                    {
                        col.Visibility = Visibility.Collapsed;
                        if (footerCol != null)
                        {
                            footerCol.Visibility = Visibility.Collapsed;
                        }
                        return;
                    }
                }
                if (configTypeId != 1 || configTypeId != 3)
                {
                    // IsReadOnly is optional here; when it is present and equal to 1, the column
                    // is locked and restyled exactly as on the 9/10 path.
                    if (bodyElement.Attribute("IsReadOnly") != null && Convert.ToInt32(bodyElement.Attribute("IsReadOnly").Value) == 1)
                    {
                        col.IsReadOnly = true;
                        ResourceDictionary rd = new ResourceDictionary();
                        rd.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                        col.CellStyle = (Style)rd["DataGridCellReadOnlyStyle"];
                    }
                }

                // Types 5, 6 and 7 may come from the element's own ConfigTypeId attribute or from
                // the column. For example, a column with ConfigTypeId 0, an element with
                // ConfigTypeId "6" and IsHidden "0" forces the body and footer columns visible.
                if (((bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 5)
                    || configTypeId == 5)
                    && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {

                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                if (((bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 6)
                    || configTypeId == 6)
                    && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                if (((bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 7)
                    || configTypeId == 7)
                    && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {
                    col.Visibility = Visibility.Visible;
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                // Required marking here needs a label and a non-empty column name, and config type
                // 4 skips it. Unlike the 9/10 path, IsRequired must be present, because it is
                // converted without a null check.
                if (lbl != null && !string.IsNullOrEmpty(columnName) && configTypeId != 4)
                {
                    if (Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                    {
                        lbl.Visibility = Visibility.Visible;
                        if (userRequiredDict != null && !userRequiredDict.ContainsKey(columnName))
                        {
                            // As on the 9/10 path, the key check lets the same column name be
                            // configured twice into one dictionary without Add throwing.
                            userRequiredDict.Add(columnName, columnType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this method will apply the advanced configuration for all the columns of DataGrid body which are Transaction or Master level formula implemented.
        /// What isTransactionOrMasterFormula mean that , calculated value will use for another calculation e.g. Amount = rate*qty, BillTotal coulmn will uses "Amount"
        /// to calculate Grand to this calculation is Transaction level Formula and this method will Apply the configurations for columns.
        /// </summary>
        /// <param name="dgBody">DataGrid control of Transaction body</param>
        /// <param name="dgFooter">DataGrid conmtrol of Transaction footer</param>
        /// <param name="starWrapPanel">Wrap Panel control for storing *Required informations</param>
        /// <param name="bodyXElement">XElement of body advanced configuration controls.</param>
        public void ApplyingAdvancedBodyConfigurationForTransactionFormulaColumns(DataGrid dgBody, DataGrid dgFooter, WrapPanel starWrapPanel,
            XElement bodyXElement, ref Dictionary<string, string> userRequiredDict)
        {
            // i walks the body columns in step with the footer columns, so body column n pairs
            // with footer column n by position. When the footer has fewer columns, the later body
            // columns are configured with a null footer column.
            int i = 0;

            foreach (DataGridColumn dgBodyColumn in dgBody.Columns)
            {
                DataGridColumn dgFooterColumn = null;
                if (dgFooter != null)
                {
                    if (i < dgFooter.Columns.Count)
                    {
                        dgFooterColumn = dgFooter.Columns[i];
                    }
                }


                // Only the columns whose SortMemberPath is Formula1, Formula2 or Formula3 are
                // configured. The others pass through untouched, and nothing happens at all when
                // bodyXElement is null or has no children.
                if (bodyXElement != null && bodyXElement.HasElements)
                {
                    if ((dgBodyColumn.SortMemberPath == "Formula1")
                    || (dgBodyColumn.SortMemberPath == "Formula2")
                    || (dgBodyColumn.SortMemberPath == "Formula3"))
                    {
                        // A configuration entry matches when its ColumnName equals the
                        // SortMemberPath. Every child must carry ColumnName or the lookup throws,
                        // and when several entries match, only the first is applied.
                        List<XElement> masterFormulaAmountColumnConfigXElements = bodyXElement.Elements()
                           .Where(x => (x.Attribute("ColumnName").Value.Equals(dgBodyColumn.SortMemberPath.ToString()))).ToList();
                        if (masterFormulaAmountColumnConfigXElements != null
                            && masterFormulaAmountColumnConfigXElements.Count > 0)
                        {
                            // A fresh Label is passed for each configured column. The column name
                            // comes from GetColumnNameOfBodyColumn, and the column type is passed
                            // as an empty string.
                            Label lbl = new Label();
                            string columnName = string.Empty;
                            if (lbl != null)
                            {
                                columnName = GetColumnNameOfBodyColumn(dgBodyColumn);
                            }
                          
                            this.ApplyBodyFieldConfigurationNew(masterFormulaAmountColumnConfigXElements[0], columnName, string.Empty,
                                dgBodyColumn, dgFooterColumn, lbl, ref userRequiredDict);
                        }
                    }
                }
                // i advances for every body column, including the ones skipped above, so the
                // positional pairing with the footer columns holds.
                i++;
            }
        }

        #region Method to Get Configuration for Custom ReportForms

        /// <summary>
        /// This method is to get the configuration of the custom Report forms
        /// </summary>
        /// <param name="tabName">Current configurable TabName</param>
        /// <returns>Config XElement</returns>
        public XElement GetApplyingConfiguraionXElementForCustomWindows(string tabName)
        {
            // Any failure while building the request, calling the database or parsing the result
            // is swallowed. The method then returns null, as it also does for an empty result, so
            // callers must handle null.
            try
            {
                // The request carries the tab name and the session's user role id. It is sent to
                // sp_Landevel_getSearchCriteria with the Landevel_Search transaction type.
                XElement configXele = new XElement("CustomWindowConfiguration",
                    new XAttribute("TabName", tabName),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId));
                string resultStr = dch.GetResultFromDataBase(SPName.sp_Landevel_getSearchCriteria.ToString(),
                    configXele, TransType.Landevel_Search.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    return XElement.Parse(resultStr);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// This method is to Get the Visible columns and its configurable information.
        /// </summary>
        /// <param name="configColumnsListXEle">Configurable XElement</param>
        /// <param name="dgReport">Report of type StaticReportDataGrid contains approprate columns</param>
        /// <returns>List of ReportColumnsData</returns>
        public List<ReportColumnsData> GetVisibleColumnsListAndFormXElementForStaticReports(XElement configColumnsListXEle,
            StaticReportDataGrid dgReport)
        {
            // With no configuration element, an empty list is passed on, so every grid column is
            // treated as visible.
            List<ReportColumnsData> rcDataList = new List<ReportColumnsData>();
            if (configColumnsListXEle != null)
            {
                rcDataList = GetColumnsXElementList(dgReport, configColumnsListXEle.Elements().ToList());
            }
            else
            {
                rcDataList = GetColumnsXElementList(dgReport, new List<XElement>());
            }

            return rcDataList;
        }

        /// <summary>
        /// This method is to get the Xelement for caolumns with configurable data.
        /// </summary>
        public List<ReportColumnsData> GetColumnsXElementList(StaticReportDataGrid dataGrid, List<XElement> configXEleList)
        {
            // A grid column is kept unless a configuration element whose BindingMember equals its
            // SortMemberPath has IsHidden "1". For example, a Qty column with no configuration, or
            // with IsHidden "0", is included. Each configuration element must carry both
            // BindingMember and IsHidden.
            List<ReportColumnsData> reportColumnsDataList = new List<ReportColumnsData>();
            foreach (DataGridColumn dgc in dataGrid.Columns)
            {
                List<XElement> configList = new List<XElement>();
                if (configXEleList.Count > 0)
                {
                    configList = configXEleList.Where(x => x.Attribute("BindingMember").Value.Equals(dgc.SortMemberPath)
                    && x.Attribute("IsHidden").Value.Equals("1")).ToList();
                }

                if (configList != null && configList.Count == 0)
                {
                    // Each kept column copies its SortMemberPath, its header text and the numeric
                    // part of its DataGridLength width, whatever the unit type of that width. The
                    // header must be non-null for ToString.
                    ReportColumnsData rcd = new ReportColumnsData();
                    rcd.BindingMember = dgc.SortMemberPath;
                    rcd.ColumnCaption = dgc.Header.ToString();
                    rcd.ColumnWidth = dgc.Width.Value;
                    // The column class sets ColumnDataType. Qty columns are also flagged for a
                    // total (RequiredTotal 1), Rate columns get "Rate", amount and text columns
                    // get "String", and any other class leaves the type unset.
                    if (dgc is EntryDataGridQtyColumn)
                    {
                        rcd.ColumnDataType = "Qty";
                        rcd.RequiredTotal = 1;
                    }
                    else if (dgc is EntryDataGridRateColumn)
                    {
                        rcd.ColumnDataType = "Rate";
                    }
                    else if (dgc is EntryDataGridAmountColumn)
                    {
                        rcd.ColumnDataType = "String";
                    }
                    else if (dgc is EntryDataGridTextColumn)
                    {
                        rcd.ColumnDataType = "String";
                    }
                    reportColumnsDataList.Add(rcd);
                }
            }

            return reportColumnsDataList;
        }

        // The user configuration of report columns is kept by ReportConfigHelper.
        public XElement GetUserRequiredColumnsWithDefaultColumns(List<XElement> userRequiredColumnsList, List<XElement> defaultColumnsList) => new ReportConfigHelper().GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, defaultColumnsList);
        public List<XElement> GetUserRequiredColumnsList(LandevelMenuItemData fmData) => new ReportConfigHelper().GetUserRequiredColumnsList(fmData);
        // The voucher numbering and cancellation look-ups are kept by ZendaVan's transaction helpers.
        public long GetTransIdForARequiredBranchAndUserId(long branchId) => new ZendaVan.BriroRen.TransHelper.VSDisplayHelper().GetTransIdForARequiredBranchAndUserId(branchId);
        public string GetTransIdByRequiredUserAndBranch(int branchCodeId) => new ZendaVan.BriroRen.TransHelper.VSDisplayHelper().GetTransIdByRequiredUserAndBranch(branchCodeId);
        public bool CheckForVoucherCancellation(string vs, int vn, int menuItemId) => new ZendaVan.BriroRen.TransHelper.TransValidationHelper().CheckForVoucherCancellation(vs, vn, menuItemId);
        /// <summary>
        /// Manual voucher handling goes to MVHelper, which receives the menu item data, the voucher
        /// series and the number.
        /// </summary>
        public PrivoLia.ManualVoucherNoData ManualVoucherProcess(LandevelMenuItemData fmData, string vs, int vno) => new MVHelper().ManualVoucherProcess(fmData, vs, vno);

        /// <summary>
        /// This method is to get the Visible columns and its configurable information.
        /// </summary>
        /// <param name="configColumnsListXEle">Configurable XElement</param>
        /// <param name="defaultColumnsXEle">Default XElement</param>
        /// <returns>List of ReportColumnsData</returns>
        public List<ReportColumnsData> GetVisibleColumnsListAndFormXElement(XElement configColumnsListXEle, XElement defaultColumnsXEle)
        {
            // Without a user configuration, the default element's StandardColumns children are
            // used, so defaultColumnsXEle must then be non-null.
            List<ReportColumnsData> rcDataList = new List<ReportColumnsData>();
            List<XElement> colConfigList = new List<XElement>();
            if (configColumnsListXEle != null)
            {
                colConfigList = configColumnsListXEle.Elements().ToList();
            }
            else
            {
                colConfigList = defaultColumnsXEle.Elements("StandardColumns").Elements().ToList();
            }
            foreach (XElement columnXEle in colConfigList)
            {
                // Only entries whose IsHidden is exactly "0" are returned, in configuration order.
                // Each entry needs Binding, Total, DataType, Caption and Width; for example, Total
                // "1" and Width "90" give RequiredTotal 1 and ColumnWidth 90.0.
                if (columnXEle.Attribute("IsHidden").Value.Equals("0"))
                {
                    ReportColumnsData rcData = new ReportColumnsData();
                    rcData.BindingMember = columnXEle.Attribute("Binding").Value;
                    rcData.RequiredTotal = Convert.ToInt32(columnXEle.Attribute("Total").Value);
                    rcData.ColumnDataType = columnXEle.Attribute("DataType").Value;
                    rcData.ColumnCaption = columnXEle.Attribute("Caption").Value;
                    rcData.ColumnWidth = Convert.ToDouble(columnXEle.Attribute("Width").Value);
                    rcDataList.Add(rcData);
                }

            }
            return rcDataList;
        }

        /// <summary>
        /// This method is to get the Visible columns and its configurable information.
        /// </summary>
        /// <param name="configColumnsListXEle">Configurable XElement</param>
        /// <param name="defaultColumnsXEle">Default XElement</param>
        /// <param name="dynamicReport">Grid context</param>
        /// <returns>List of ReportColumnsData</returns>
        public List<ReportColumnsData> GetVisibleColumnsListAndFormXElement(XElement configColumnsListXEle
            , XElement defaultColumnsXEle, DevExpDynamicReportGridControl dynamicReport)
        {

            // In this overload, the grid's visible columns decide which columns appear and in what
            // order, while the configuration only supplies the Total flag.
            IList<DevExpress.Xpf.Grid.GridColumn> visibleGridColumnXEleList = dynamicReport.tableView1.VisibleColumns.ToList();
            List<ReportColumnsData> rcDataList = new List<ReportColumnsData>();
            List<XElement> colConfigList = new List<XElement>();
            if (visibleGridColumnXEleList != null)
            {
                if (configColumnsListXEle != null)
                {
                    colConfigList = configColumnsListXEle.Elements().ToList();
                }
                else
                {
                    colConfigList = defaultColumnsXEle.Elements("StandardColumns").Elements().ToList();
                }
                foreach (DevExpress.Xpf.Grid.GridColumn visibleGridColumnXele in visibleGridColumnXEleList)
                {
                    ReportColumnsData rcData = new ReportColumnsData();

                    // FieldName becomes the binding member, HeaderCaption gives the caption and
                    // ActualDataWidth gives the width, so the list follows the grid as it is
                    // currently displayed.
                    rcData.BindingMember = visibleGridColumnXele.FieldName;

                    // Only DevExpGridTextColumn supplies a data type; other column classes leave
                    // ColumnDataType unset.
                    DevExpGridTextColumn customNGC = visibleGridColumnXele as DevExpGridTextColumn;
                    if (customNGC != null)
                    {
                        rcData.ColumnDataType = customNGC.DataType;
                    }
                    rcData.ColumnCaption = visibleGridColumnXele.HeaderCaption.ToString();
                    rcData.ColumnWidth = visibleGridColumnXele.ActualDataWidth;
                    // A configuration entry matches when its Binding equals the FieldName, and the
                    // first match supplies RequiredTotal. A visible column with no matching entry
                    // keeps the default RequiredTotal.
                    List<XElement> columnConfigList = colConfigList.Where(x => x.Attribute("Binding").Value.Equals(visibleGridColumnXele.FieldName)).ToList();
                    if (columnConfigList != null && columnConfigList.Count() > 0)
                    {
                        rcData.RequiredTotal = Convert.ToInt32(columnConfigList[0].Attribute("Total").Value);
                    }

                    rcDataList.Add(rcData);
                }
            }

            return rcDataList;
        }
        #endregion



        public CommonMstData GetMstDataByDataBaseUsingMstId(string mstId)
        {
            return lh.GetMasterDataFromDataBaseUsingMstId(mstId);
        }
        public CommonMstData GetMstDataByDataBaseUsingName(string name)
        {
            return lh.GetMasterDataFromDataBaseUsingName(name);
        }

        /// <summary>
        /// This method is to get Account Master by using TypeId
        /// </summary>
        /// <param name="typeId">Mst type id</param>
        /// <returns>List of CommonMstData</returns>
        public List<CommonMstData> GetMastersListUsingMasterTypeId(MstTypeId typeId)
        {
            // When something fails, an error box shows the exception message, and the list is
            // returned as it stands; it stays empty unless the final ToList had already succeeded.
            List<CommonMstData> cmdList = new List<CommonMstData>();
            try
            {
                // The request is a Mst element holding one MstData element, with TypeId set to the
                // enum's integer value. It is sent to sp_MasterData with Mst_GetMastersList.
                XElement configPerooterXele = new XElement("Mst",
                                                            new XElement("MstData",
                                                                new XAttribute("TypeId", Convert.ToInt32(typeId))));
                string resultXele = dch.GetResultFromDataBase(SPName.sp_MasterData.ToString(),
                    configPerooterXele, TransType.Mst_GetMastersList.ToString());
                if (!string.IsNullOrEmpty(resultXele))
                {
                    XElement resultantXele = XElement.Parse(resultXele);
                    // Rows with Inactive 1 or GroupId 1 are dropped, so a row with Inactive "0"
                    // and GroupId "2" is kept. Each row must carry every attribute read here and
                    // below, otherwise .Value or Convert throws and the catch reports it.
                    var mstElements = resultantXele.Elements()
                        .Where(x => (Convert.ToInt32(x.Attribute("Inactive").Value) != 1 
                            && (Convert.ToInt32(x.Attribute("GroupId").Value) != 1)));
                    
                    if (mstElements != null)
                    {
                        // The query is deferred, so the filtering and conversions only run at
                        // ToList. Any bad attribute therefore surfaces there, inside the try.
                        var mastersList = mstElements.Select(t => new CommonMstData
                        {
                            Name = t.Attribute("Name").Value,
                            Id = Convert.ToInt64(t.Attribute("MstId").Value),
                            TypeId = Convert.ToInt32(t.Attribute("TypeId").Value),
                            ParentId= Convert.ToInt64(t.Attribute("ParentId").Value),
                            Code= t.Attribute("Code").Value,
                            Description= t.Attribute("Description").Value,
                            Inactive= Convert.ToInt32(t.Attribute("Inactive").Value),
                            GroupId= Convert.ToInt32(t.Attribute("GroupId").Value)
                        }
                                                    );
                        if (mastersList != null)
                        {
                            cmdList = mastersList.ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return cmdList;
        }

        /// <summary>
        /// This method is to get Mater list using different type Ids
        /// </summary>
        /// <param name="inputXEle">Input XElement</param>
        /// <returns>List of CommonMstData</returns>
        public List<CommonMstData> GetMastersListUsingDifferntMasterTypeIds(XElement inputXEle)
        {
            // Unlike the single-type version, this method swallows errors silently and returns an
            // empty list. inputXEle is passed through exactly as the caller built it.
            List<CommonMstData> cmdList = new List<CommonMstData>();
            try
            {
                string resultXele = dch.GetResultFromDataBase(SPName.sp_MasterData.ToString(),
                              inputXEle, TransType.Mst_GetMasterListByMultipleTypeIds.ToString());
                if (!string.IsNullOrEmpty(resultXele))
                {
                    XElement resultantXele = XElement.Parse(resultXele);
                    // The filter is the same as in the single-type method, and every row here must
                    // also carry VoucherSeriesText.
                    var mstElements = resultantXele.Elements().Where(x => Convert.ToInt32(x.Attribute("Inactive").Value) != 1 && (Convert.ToInt32(x.Attribute("GroupId").Value) != 1));

                    // Count() runs the filter once and ToList runs it again, so the Inactive and
                    // GroupId conversions happen twice for each row.
                    if (mstElements != null && mstElements.Count() > 0)
                    {
                        var mastersList = mstElements.Select(t => new CommonMstData {
                            Name = t.Attribute("Name").Value,
                            Id = Convert.ToInt64(t.Attribute("MstId").Value),
                            TypeId = Convert.ToInt32(t.Attribute("TypeId").Value),
                            ParentId = Convert.ToInt64(t.Attribute("ParentId").Value),
                            Code = t.Attribute("Code").Value,
                            Description = t.Attribute("Description").Value,
                            Inactive = Convert.ToInt32(t.Attribute("Inactive").Value),
                            GroupId = Convert.ToInt32(t.Attribute("GroupId").Value),
                            VoucherSeriesText = t.Attribute("VoucherSeriesText").Value
                        });
                        if (mastersList != null)
                        {
                            cmdList = mastersList.ToList();
                        }
                    }
                }
            }
            catch { }
            return cmdList;
        }
        /// <summary>
        /// This Method will get the MasterId for input branch code.
        /// </summary>
        public long GetMasterId()
        {
            // The result is one more than the maximum id returned, so "1234567" gives 1234568. A
            // result that is not a number, or is not above 0, yields the fixed fallback id
            // instead.
            long masterId = 10099990000001;
            if (long.TryParse(GetMasterIdForGivenBranchandUserCode(), out masterId))
            {
                if (masterId > 0)
                {
                    return masterId + 1;
                }
            }
            return 10099990000001;
        }
        /// <summary>
        /// This method is to get the maximum mastr id
        /// </summary>
        /// <returns>string type MasterId</returns>
        private string GetMasterIdForGivenBranchandUserCode()
        {
            string maxMasterId = string.Empty;
            // The prefix is built from the three session codes. The request asks for the maximum
            // id with a BranchCode of that prefix followed by a trailing "%".
            string _userMastId = LoginUserSession._lCodeId + LoginUserSession._branchCodeId + LoginUserSession._userCodeId;
            XElement mstEle = new XElement("Mst",
                                            new XAttribute("BranchCode",
                                                _userMastId + "%"));
            string resultString = dch.GetResultFromDataBase(SPName.sp_GetMaxMasterId.ToString(),
                                       mstEle, TransType.Max_MasterId.ToString());
            if (!string.IsNullOrEmpty(resultString))
            {
                maxMasterId = resultString;
            }
            else
            {
                // With no database result, the prefix followed by seven zeros is returned;
                // GetMasterId then parses and increments it, so a prefix "12" gives "120000000"
                // and then 120000001.
                maxMasterId = _userMastId + "0000000";
            }
            return maxMasterId;
        }
    }
}
