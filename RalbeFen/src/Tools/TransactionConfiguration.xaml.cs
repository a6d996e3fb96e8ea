/*
 * Fills two configuration grids for a transaction screen: header settings in dgHeaderConfig and
 * body-column settings in dgBodyConfig. Default values come from the transaction's own entry
 * screen, which ConfigHelperForTrans returns for the transaction's MenuItemId; its configurable
 * labels and dgBody columns are numbered with RNoPosition in the order found and copied into
 * TransactionConfigurationBodyData rows. Saved values come instead from the "Header" and "Body"
 * children of an XML element, read attribute by attribute. A merge method adds any screen labels
 * missing from the saved header and sorts the result by RNoPosition. All the binding methods reuse
 * the headerData and bodyData fields for each row they build and write into the shared
 * screenConfigHeaderDataSource and screenConfigBodyDataSource collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using PrivoLia;
using TalleTor.DataModel;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System.Data;
using GarlaRex.Helpers;
using BrivaVio;
using RalbeFen.Store;
using FensaLia;
using FensaLia.DataModel;
using TalleTor.FusilEnums;

namespace RalbeFen.Tools
{
    public partial class TransactionConfiguration : UserControl
    {
        #region GetDefaultControlValuesFromUserControl
        /// <summary>
        /// Builds one header row per configurable label of the transaction's entry screen, in the
        /// order GetHeaderCustomLabelList returns them, so row order matches the RNoPosition
        /// numbers assigned there.
        /// </summary>
        private void BindingDataGridWithHeaderDefaultValues()
        {
            List<CustomLabel> list = GetHeaderCustomLabelList(hData.Transaction.MenuItemId);
            foreach (var l in list)
            {
                // A fresh object is made per label and the headerData field is overwritten each
                // pass, so after the loop the field holds only the last row.
                headerData = new TransactionConfigurationBodyData();

                headerData.ColumnName = l.Text;
                headerData.TypeId = l.TypeId;
                headerData.RNoPosition = l.RNoPosition;
                headerData.ConfigTypeId = l.ConfigTypeId;
                // DesignHeight and Height both start from the label's own height, so a freshly
                // built row shows the designed value as the current value.
                headerData.DesignHeight = Convert.ToInt32(l.Height);
                headerData.Height = Convert.ToInt32(l.Height);
                // Rows are appended to the existing collection; nothing here clears it, so a
                // second call adds the labels again.
                screenConfigHeaderDataSource.Add(headerData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Looks up the entry screen for the transaction id and collects configurable labels from
        /// "headerGrid" first, then "headerGrid2". A grid that FindName does not find is skipped,
        /// and if neither exists the list is returned empty.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelList(int selectedTransId)
        {
            UserControl selectedUC = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<CustomLabel> lblList = new List<CustomLabel>();

            Grid headerGrid = selectedUC.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                GetHeaderDataForCustomLabelList(headerGrid, lblList);
            }

            Grid headerGrid2 = selectedUC.FindName("headerGrid2") as Grid;

            // headerGrid2 is scanned after headerGrid, and its labels continue the same list.
            if (headerGrid2 != null)
            {
                GetHeaderDataForCustomLabelList(headerGrid2, lblList);
            }

            return lblList;
        }

        /// <summary>
        /// Walks a fixed layout: GroupBox, then CustomScrollViewer, then WrapPanel, whose children
        /// are StackPanels holding a label or WrapPanels nested up to two more levels. Each
        /// configurable label found gets its RNoPosition written back onto the label itself and is
        /// appended to lblList.
        /// </summary>
        private void GetHeaderDataForCustomLabelList(Grid headerGrid, List<CustomLabel> lblList)
        {
            // Numbering continues from the labels already in the list, so a second grid carries on
            // the first grid's count; if headerGrid gave four labels numbered 0 to 3, the first
            // label of headerGrid2 gets 4.
            int x = lblList.Count;
            foreach (var item in headerGrid.Children)
            {
                GroupBox gb = item as GroupBox;
                if (gb != null)
                {
                    // The GroupBox content must be a CustomScrollViewer whose content is a
                    // WrapPanel, because both results are used without a null check.
                    CustomScrollViewer csv = gb.Content as CustomScrollViewer;
                    WrapPanel wp = csv.Content as WrapPanel;

                    foreach (UIElement wrapOuter in wp.Children)
                    {
                        if (wrapOuter is StackPanel)
                        {
                            CustomLabel lb = (wrapOuter as StackPanel).GetVisualChild<CustomLabel>();
                            if (lb != null)
                            {
                                // Only labels whose IsConfigurable is set are numbered, so
                                // non-configurable labels do not take up a position.
                                if (lb.IsConfigurable)
                                {
                                    // Post-increment: the label takes the current counter value,
                                    // then the counter moves on for the next label.
                                    lb.RNoPosition = x++;
                                    lblList.Add(lb);
                                }
                            }
                        }
                        else if (wrapOuter is WrapPanel)
                        {
                            foreach (UIElement wrapInner in (wrapOuter as WrapPanel).Children)
                            {
                                if (wrapInner is StackPanel)
                                {
                                    CustomLabel lb = (wrapInner as StackPanel).GetVisualChild<CustomLabel>();
                                    if (lb != null)
                                    {
                                        if (lb.IsConfigurable)
                                        {
                                            lb.RNoPosition = x++;
                                            lblList.Add(lb);
                                        }
                                    }
                                }
                                else if (wrapInner is WrapPanel)
                                {
                                    // At this depth only WrapPanel children are descended into; a
                                    // StackPanel placed directly inside wrapInner is not read.
                                    if ((wrapInner as WrapPanel).Children.Count > 0)
                                    {
                                        foreach (UIElement innerCntrl in (wrapInner as WrapPanel).Children)
                                        {
                                            if (innerCntrl is WrapPanel)
                                            {
                                                if ((innerCntrl as WrapPanel).Children.Count > 0)
                                                {
                                                    foreach (UIElement item2 in (innerCntrl as WrapPanel).Children)
                                                    {
                                                        // At the deepest level only StackPanels are
                                                        // examined, so any WrapPanel nested further down is
                                                        // not searched.
                                                        if (item2 is StackPanel)
                                                        {
                                                            CustomLabel lb = (item2 as StackPanel).GetVisualChild<CustomLabel>();
                                                            if (lb != null)
                                                            {
                                                                if (lb.IsConfigurable)
                                                                {
                                                                    lb.RNoPosition = x++;
                                                                    lblList.Add(lb);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one body row per column returned by GetBodyDataGridHeaderList, copying the header
        /// text, width, position and config type from whichever of the three column types matches.
        /// </summary>
        private void BindingDataGridWithBodyDefaultValues()
        {
            List<DataGridColumn> list = GetBodyDataGridHeaderList(hData.Transaction.MenuItemId);
            foreach (var l in list)
            {
                bodyData = new TransactionConfigurationBodyData();
                if (l is EntryDataGridTemplateColumn)
                {
                    bodyData.ColumnName = l.Header.ToString();
                    // DataGridLength.Value is the pixel width only for absolute widths; for star
                    // sizing it is the star factor. A column of width 120 gives 120 for both
                    // DesignWidth and Width.
                    bodyData.DesignWidth = Convert.ToInt32(l.Width.Value);
                    bodyData.Width = Convert.ToInt32(l.Width.Value);
                    bodyData.RNoPosition = (l as EntryDataGridTemplateColumn).RNoPosition;
                    bodyData.ConfigTypeId = (l as EntryDataGridTemplateColumn).ConfigTypeId;
                }
                else if (l is EntryDataGridTextColumn)
                {
                    bodyData.ColumnName = l.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(l.Width.Value);
                    bodyData.Width = Convert.ToInt32(l.Width.Value);
                    bodyData.RNoPosition = (l as EntryDataGridTextColumn).RNoPosition;
                    bodyData.ConfigTypeId = (l as EntryDataGridTextColumn).ConfigTypeId;
                }
                else if (l is EntryDataGridComboBoxColumn)
                {
                    bodyData.ColumnName = l.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(l.Width.Value);
                    bodyData.Width = Convert.ToInt32(l.Width.Value);
                    bodyData.RNoPosition = (l as EntryDataGridComboBoxColumn).RNoPosition;
                    bodyData.ConfigTypeId = (l as EntryDataGridComboBoxColumn).ConfigTypeId;
                }
                // Appended to the existing collection without clearing it first.
                screenConfigBodyDataSource.Add(bodyData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Collects the columns of the entry screen's "dgBody" grid in Columns collection order,
        /// skipping any column whose ConfigTypeId is -1. Kept columns share one counter across all
        /// five column types, so ConfigTypeIds 5, -1 and 7 give positions 0 and 1. If there is no
        /// "dgBody", the list is returned empty.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl selectedUC = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> list = new List<DataGridColumn>();
            DataGrid dg = selectedUC.FindName("dgBody") as DataGrid;
            int i = 0;
            if (dg != null)
            {
                foreach (DataGridColumn item in dg.Columns)
                {
                    if (item is EntryDataGridTemplateColumn)
                    {
                        if (!((item as EntryDataGridTemplateColumn).ConfigTypeId == -1))
                        {
                            (item as EntryDataGridTemplateColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridTextColumn)
                    {
                        if (!((item as EntryDataGridTextColumn).ConfigTypeId == -1))
                        {
                            (item as EntryDataGridTextColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridComboBoxColumn)
                    {
                        if (!((item as EntryDataGridComboBoxColumn).ConfigTypeId == -1))
                        {
                            (item as EntryDataGridComboBoxColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridCheckBoxColumn)
                    {
                        if (!((item as EntryDataGridCheckBoxColumn).ConfigTypeId == -1))
                        {
                            (item as EntryDataGridCheckBoxColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridMultiTextColumn)
                    {
                        if (!((item as EntryDataGridMultiTextColumn).ConfigTypeId == -1))
                        {
                            (item as EntryDataGridMultiTextColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Used for screens whose line items sit in a child control named "_itemsUC" inside
        /// headerGrid. Children of headerGrid that are not user controls are skipped.
        /// </summary>
        private List<DataGridColumn> GetPOSBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl selectedUC = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> list = new List<DataGridColumn>();
            Grid grdHeader = selectedUC.FindName("headerGrid") as Grid;
            if (grdHeader != null)
            {
                // OfType keeps only UserControl children, and the name must equal "_itemsUC"
                // exactly.
                foreach (UserControl uc in grdHeader.Children.OfType<UserControl>())
                {
                    if (uc.Name.Equals("_itemsUC"))
                    {

                        DataGrid dg = uc.FindName("dgBody") as DataGrid;
                        // The counter is declared inside the loop, so each matching "_itemsUC"
                        // control numbers its columns from 0.
                        int i = 0;
                        if (dg != null)
                        {
                            foreach (DataGridColumn item in dg.Columns)
                            {

                                // Only template, text and combo box columns are checked here;
                                // columns of any other type are not added.
                                if (item is EntryDataGridTemplateColumn)
                                {
                                    if (!((item as EntryDataGridTemplateColumn).ConfigTypeId == -1))
                                    {
                                        (item as EntryDataGridTemplateColumn).RNoPosition = i++;
                                        list.Add(item);
                                    }
                                }
                                else if (item is EntryDataGridTextColumn)
                                {
                                    if (!((item as EntryDataGridTextColumn).ConfigTypeId == -1))
                                    {
                                        (item as EntryDataGridTextColumn).RNoPosition = i++;
                                        list.Add(item);
                                    }
                                }
                                else if (item is EntryDataGridComboBoxColumn)
                                {
                                    if (!((item as EntryDataGridComboBoxColumn).ConfigTypeId == -1))
                                    {
                                        (item as EntryDataGridComboBoxColumn).RNoPosition = i++;
                                        list.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }
        #endregion GetDefaultControlValuesFromUserControl

        #region GetConfiguredValues
        /// <summary>
        /// Reads each child of the "Header" element as one header row; children with any other name
        /// are ignored. ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly and
        /// IsRequired are read with .Value without a check, so each must be present. RNoPosition
        /// and ConfigTypeId are not read here, unlike in the merge method below.
        /// </summary>
        private void BindingDataGridWithHeaderConfigValues(XElement xElement)
        {
            foreach (var xMainEle in xElement.Elements())
            {
                if (xMainEle.Name.ToString() == "Header")
                {
                    foreach (var dxee in xMainEle.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        // A missing DesignHeight or Height attribute falls back to 25.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }

                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;
                        }

                        // An empty DefaultValue leaves CommonMst as the row was constructed.
                        // Otherwise the value is read in one of three ways, chosen by TypeId.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // These types keep a master id, resolved through a database lookup.
                            // This list matches the one in the merge method below.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.PrefixSuffix_CreditTerms_ID) || headerData.TypeId == (int)MstTypeIdEditable.MasterTypeIDField || headerData.TypeId == (int)MstTypeIdEditable.DefaultTranBranch || headerData.TypeId == (int)MstTypeIdEditable.ProductAvailabilityDays || headerData.TypeId == (int)MstTypeIdEditable.ShoppingCart)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // For TypeId 0 the default is free text, stored in the Name of the
                                // CommonMst the row already holds, so that object must exist after
                                // construction.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // Other types look the id up in the session's master list. The
                                // value must parse as an integer, and [0] throws if no entry has
                                // that Id.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }
                        // Flags are stored as integers: "1" becomes true and "0" false, any
                        // non-zero number counts as true, and text such as "true" fails in
                        // Convert.ToInt32.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // IsLable is optional; when absent the row keeps its default.
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        // Appended to the existing collection, so saved rows follow any rows
                        // already present.
                        screenConfigHeaderDataSource.Add(headerData);
                    }
                }
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Reads each child of the "Body" element as one body row. All seven attributes used here
        /// are required; TypeId, DefaultValue, RNoPosition and ConfigTypeId are not read for body
        /// rows.
        /// </summary>
        private void BindingDataGridWithBodyConfigValues(XElement xElement)
        {
            foreach (var xMainEle in xElement.Elements())
            {
                if (xMainEle.Name.ToString() == "Body")
                {
                    foreach (var dxee in xMainEle.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = dxee.Attribute("ColumnName").Value;
                        bodyData.Caption = dxee.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(dxee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(dxee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));

                        screenConfigBodyDataSource.Add(bodyData);
                    }
                }
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Merges saved header rows with the entry screen's labels. Every saved row is kept, a
        /// label whose Text matches no saved ColumnName is added as a new row, and the combined
        /// list replaces screenConfigHeaderDataSource, ordered by RNoPosition.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValues(XElement xElement, List<CustomLabel> list)
        {
            // Rows go into a local collection first, because the result must be sorted before it
            // is bound.
            ObservableCollection<TransactionConfigurationBodyData> dataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement x in xElement.Elements())
            {
                if (x.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in x.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }

                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;
                        }

                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.PrefixSuffix_CreditTerms_ID) || headerData.TypeId == (int)MstTypeIdEditable.MasterTypeIDField || headerData.TypeId == (int)MstTypeIdEditable.DefaultTranBranch || headerData.TypeId == (int)MstTypeIdEditable.ProductAvailabilityDays || headerData.TypeId == (int)MstTypeIdEditable.ShoppingCart)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x1 => x1.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // RNoPosition is required here because it decides where each saved row
                        // lands in the sorted result.
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));


                        // ConfigTypeId is optional; when absent the row keeps its default.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }

                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        dataSource.Add(headerData);

                        // Saved column names are recorded so labels that are already configured
                        // are not added twice; matching is exact string equality.
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }

            // Labels are matched on Text, the same value BindingDataGridWithHeaderDefaultValues
            // stores as ColumnName. The query runs only when the foreach enumerates it, after
            // existingList is complete.
            var unExistingData = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (var item in unExistingData)
            {
                // New rows carry only name, type, config type and position; caption, flags and
                // default value stay unset, and heights are not copied from the label.
                dataSource.Add(new TransactionConfigurationBodyData { ColumnName = item.Text, TypeId = item.TypeId, ConfigTypeId = item.ConfigTypeId, RNoPosition = item.RNoPosition });
            }

            // OrderBy is stable, so on equal positions saved rows stay ahead of added ones. Saved
            // A at 0 and B at 2, plus a new label C at 2, gives A, B, C. A new collection replaces
            // the field, so earlier rows are dropped rather than appended to.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(dataSource.OrderBy(x => x.RNoPosition));

            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        #endregion GetConfiguredValues
    }
}
