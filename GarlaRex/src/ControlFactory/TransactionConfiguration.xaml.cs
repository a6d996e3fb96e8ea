/*
 * Builds the rows of two configuration grids, one for header fields and one for body columns, from
 * a host screen's live controls and from saved XML. It walks the host's header panels to collect
 * configurable CustomLabel controls, and it reads configurable columns from the host's dgBody
 * grid. Both walks number each item in visit order through RNoPosition. Rows are
 * TransactionConfigurationBodyData objects. They are held in screenConfigHeaderDataSource and
 * screenConfigBodyDataSource and bound to dgHeaderConfig and dgBodyConfig. The merge methods
 * combine saved XML rows with controls the XML doesn't name and sort them by RNoPosition, so they
 * need lists whose positions were assigned by the walks first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor;
using GarlaRex.Helpers;
using System.Runtime.CompilerServices;
using BribeVo;
using TalleTor.Constants;
using System.Data;
using System.Data.OleDb;
using DevExpress.Xpf.Grid;
using TalleTor.Helpers;

#endregion

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        //Get Header Controls.
        private void GetHeaderDataForCustomLabelList(Grid headerGrid, List<CustomLabel> lblList)
        {

            // Numbering starts at the list's current count, so labels found here continue any
            // sequence already in lblList; for example, with 3 items already present, the first
            // label found gets RNoPosition 3, the next gets 4.
            int customLabelNoPosition = lblList.Count;

            // Only GroupBox children of headerGrid are searched. Each GroupBox's content is
            // expected to be a CustomScrollViewer holding a WrapPanel, and both casts are used
            // without a null check, so any other layout throws NullReferenceException.
            foreach (object element in headerGrid.Children)
            {
                GroupBox gBox = element as GroupBox;
                if (gBox != null)
                {
                    CustomScrollViewer scrollview = gBox.Content as CustomScrollViewer;
                    WrapPanel panel = scrollview.Content as WrapPanel;
                    foreach (UIElement childElement in panel.Children)
                    {
                        // Labels are picked up along three paths from the top panel: a StackPanel
                        // directly inside it, a StackPanel inside one nested WrapPanel, and a
                        // StackPanel inside three nested WrapPanels. No other nesting is visited.
                        if (childElement is StackPanel)
                        {
                            // A StackPanel that yields no CustomLabel, or a label not marked
                            // IsConfigurable, is skipped; it gets no position and doesn't use up a
                            // number.
                            CustomLabel Custom = DataGridHelper.GetVisualChild<CustomLabel>(childElement as StackPanel);
                            if (Custom != null && Custom.IsConfigurable)
                            {
                                // One counter is shared across every depth and every GroupBox, so
                                // positions follow the order of the walk and have no gaps; the
                                // label object itself is changed, not a copy.
                                Custom.RNoPosition = customLabelNoPosition;
                                customLabelNoPosition++;
                                lblList.Add(Custom);
                            };
                        }
                        else if (childElement is WrapPanel)
                        {
                            foreach (UIElement cchildElement in (childElement as WrapPanel).Children)
                            {
                                if (cchildElement is StackPanel)
                                {
                                    CustomLabel Custom = DataGridHelper.GetVisualChild<CustomLabel>(cchildElement as StackPanel);
                                    if (Custom != null && Custom.IsConfigurable)
                                    {
                                        Custom.RNoPosition = customLabelNoPosition;
                                        customLabelNoPosition++;
                                        lblList.Add(Custom);
                                    };
                                }
                                else if (cchildElement is WrapPanel)
                                {
                                    if ((cchildElement as WrapPanel).Children.Count > 0)
                                    {
                                        foreach (UIElement ccchildElement in (cchildElement as WrapPanel).Children)
                                        {
                                            if (ccchildElement is WrapPanel)
                                            {
                                                if ((ccchildElement as WrapPanel).Children.Count > 0)
                                                {
                                                    foreach (UIElement cccchildElement in (ccchildElement as WrapPanel).Children)
                                                    {
                                                        if (cccchildElement is StackPanel)
                                                        {
                                                            CustomLabel Custom = DataGridHelper.GetVisualChild<CustomLabel>(cccchildElement as StackPanel);
                                                            if (Custom != null && Custom.IsConfigurable)
                                                            {
                                                                Custom.RNoPosition = customLabelNoPosition;
                                                                customLabelNoPosition++;
                                                                lblList.Add(Custom);
                                                            };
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

        //Get Body datagrid info.
        private void BindingDataGridWithBodyDefaultValues()
        {
            // Makes one body row per configurable column of the host grid. The helper renumbers
            // those columns before returning them, so the RNoPosition copied below matches the
            // list order.
            List<DataGridColumn> bodyList = GetBodyDataGridHeaderList(hData.Transaction.MenuItemId);
            foreach (var item in bodyList)
            {
                // bodyData is a shared field; a fresh instance on every pass keeps each added row
                // a separate object, so later passes don't overwrite earlier rows.
                bodyData = new TransactionConfigurationBodyData();
                if (item is EntryDataGridTemplateColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    // Design width and current width both start from the column's present width.
                    // Convert.ToInt32 on a double rounds to the nearest integer, with halves going
                    // to the even number: 120.4 gives 120, 120.5 gives 120, 121.5 gives 122.
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = (item as EntryDataGridTemplateColumn).RNoPosition;
                    bodyData.ConfigTypeId = (item as EntryDataGridTemplateColumn).ConfigTypeId;
                }
                else if (item is EntryDataGridTextColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = (item as EntryDataGridTextColumn).RNoPosition;
                    bodyData.ConfigTypeId = (item as EntryDataGridTextColumn).ConfigTypeId;

                }
                else if (item is EntryDataGridComboBoxColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = (item as EntryDataGridComboBoxColumn).RNoPosition;
                    bodyData.ConfigTypeId = (item as EntryDataGridComboBoxColumn).ConfigTypeId;
                }
                // Rows are appended to the existing collection, so anything already in
                // screenConfigBodyDataSource stays ahead of them.
                screenConfigBodyDataSource.Add(bodyData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        // Get Body Control
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedTransId)
        {
            // If _uc has no element named "dgBody", or that element isn't a DataGrid, the method
            // returns an empty list.
            List<DataGridColumn> list = new List<DataGridColumn>();

            //Lines tab body grid info
            DataGrid dg = _uc.FindName("dgBody") as DataGrid;
            // i counts only the columns kept, so positions run 0..n-1 in column order. For
            // example, columns A (ConfigTypeId 5), B (-1) and C (2) give A=0 and C=1; B is left
            // out and its RNoPosition stays as it was.
            int i = 0;
            if (dg != null)
            {
                foreach (var item in dg.Columns)
                {
                    // RNoPosition is written onto the live grid columns themselves, so other code
                    // reading these columns sees the new numbering. Columns of any type not listed
                    // below are ignored.
                    if (item is EntryDataGridTemplateColumn)
                    {
                        if ((item as EntryDataGridTemplateColumn).ConfigTypeId != -1)
                        {
                            (item as EntryDataGridTemplateColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridTextColumn)
                    {
                        if ((item as EntryDataGridTextColumn).ConfigTypeId != -1)
                        {
                            (item as EntryDataGridTextColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridComboBoxColumn)
                    {
                        if ((item as EntryDataGridComboBoxColumn).ConfigTypeId != -1)
                        {
                            (item as EntryDataGridComboBoxColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridCheckBoxColumn)
                    {
                        if ((item as EntryDataGridCheckBoxColumn).ConfigTypeId != -1)
                        {
                            (item as EntryDataGridCheckBoxColumn).RNoPosition = i++;
                            list.Add(item);
                        }
                    }
                    else if (item is EntryDataGridMultiTextColumn)
                    {
                        if ((item as EntryDataGridMultiTextColumn).ConfigTypeId != -1)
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
        /// Does the same as GetBodyDataGridHeaderList, but it finds the grid inside a child
        /// UserControl named "_itemsUC" within the host's "headerGrid". It handles only template,
        /// text and combo-box columns.
        /// </summary>
        private List<DataGridColumn> GetPOSBodyDataGridHeaderList(int selectedTransId)
        {
            List<DataGridColumn> list = new List<DataGridColumn>();

            Grid parentgrid = _uc.FindName("headerGrid") as Grid;
            if (parentgrid != null)
            {
                foreach (var item in parentgrid.Children)
                {
                    if (item is UserControl && ((UserControl)item).Name.Equals("_itemsUC"))
                    {
                        DataGrid dg = ((UserControl)item).FindName("dgBody") as DataGrid;
                        // The counter restarts at 0 for each matching UserControl, so positions
                        // are only unique within one grid.
                        int i = 0;
                        if (dg != null)
                        {
                            foreach (var item1 in dg.Columns)
                            {
                                if (item1 is EntryDataGridTemplateColumn)
                                {
                                    if ((item1 as EntryDataGridTemplateColumn).ConfigTypeId != -1)
                                    {
                                        (item1 as EntryDataGridTemplateColumn).RNoPosition = i++;
                                        list.Add(item1);
                                    }
                                }
                                else if (item1 is EntryDataGridTextColumn)
                                {
                                    if ((item1 as EntryDataGridTextColumn).ConfigTypeId != -1)
                                    {
                                        (item1 as EntryDataGridTextColumn).RNoPosition = i++;
                                        list.Add(item1);
                                    }
                                }
                                else if (item1 is EntryDataGridComboBoxColumn)
                                {
                                    if ((item1 as EntryDataGridComboBoxColumn).ConfigTypeId != -1)
                                    {
                                        (item1 as EntryDataGridComboBoxColumn).RNoPosition = i++;
                                        list.Add(item1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Each child element of a "Header" element becomes one header row. ColumnName, TypeId,
        /// Caption, DefaultValue, IsHidden, IsReadOnly and IsRequired are read without null checks,
        /// so an element missing any of them throws NullReferenceException.
        /// </summary>
        private void BindingDataGridWithHeaderConfigValues(XElement xElement)
        {
            foreach (XElement xE in xElement.Elements())
            {
                if (xE.Name.ToString() == "Header")
                {
                    foreach (XElement xee in xE.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = xee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(xee.Attribute("TypeId").Value);
                        headerData.Caption = xee.Attribute("Caption").Value;
                        // DesignHeight and Height are optional and fall back to 25 when absent; a
                        // value that is present but not an integer throws FormatException.
                        if (xee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(xee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        if (xee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(xee.Attribute("Height").Value);
                        }
                        else { headerData.Height = 25; };
                        // A non-empty DefaultValue fills CommonMst in one of three ways, chosen by
                        // TypeId: master lookup through lh by id string for account-group, bank
                        // account, bank name, branch and godown types; raw text for TypeId 0;
                        // otherwise a lookup in the session's master list.
                        if (!string.IsNullOrEmpty(xee.Attribute("DefaultValue").Value))
                        {
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAc) || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.BankName|| headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.BranchMst  || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.Godown)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(xee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // For TypeId 0 the text is written into the Name of the CommonMst
                                // object the new row already holds; nothing is looked up.
                                headerData.CommonMst.Name = xee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // The default is parsed as an integer id, and the first session
                                // entry with that Id is taken. If nothing matches, indexing [0]
                                // throws ArgumentOutOfRangeException, and non-numeric text throws
                                // FormatException.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(xee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }
                        // Flags are stored as integers: any nonzero value counts as true, so "2"
                        // also yields true, while text such as "true" throws FormatException.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsRequired").Value));
                        // IsLable is optional; when absent the row keeps its default value.
                        if (xee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsLable").Value));
                        // This variant reads neither RNoPosition nor ConfigTypeId, so rows stay in
                        // XML order and are appended to the existing header collection.
                        screenConfigHeaderDataSource.Add(headerData);
                    }
                }
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Each child element of a "Body" element becomes one body row. DesignWidth and Width are
        /// required here as well as the name, caption and flag attributes.
        /// </summary>
        private void BindingDataGridWithBodyConfigValues(XElement xElement)
        {
            foreach (XElement xE in xElement.Elements())
            {
                if (xE.Name.ToString() == "Body")
                {
                    foreach (XElement xee in xE.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = xee.Attribute("ColumnName").Value;
                        bodyData.Caption = xee.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(xee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(xee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsRequired").Value));
                        screenConfigBodyDataSource.Add(bodyData);
                    }
                }
            }
            // Rows are appended in XML order, with no position or config type read.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Combines saved header rows with configurable labels the XML doesn't mention, so that
        /// controls added to the screen after the XML was saved still show up. The result replaces
        /// screenConfigHeaderDataSource with a new collection instead of appending to it.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValues(XElement xElement, List<CustomLabel> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> observableList = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement xE in xElement.Elements())
            {
                if (xE.Name.ToString() == "Header")
                {
                    foreach (XElement xee in xE.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = xee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(xee.Attribute("TypeId").Value);
                        headerData.Caption = xee.Attribute("Caption").Value;
                        if (xee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(xee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        if (xee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(xee.Attribute("Height").Value);
                        }
                        else { headerData.Height = 25; };
                        if (!string.IsNullOrEmpty(xee.Attribute("DefaultValue").Value))
                        {
                            // This type list also includes ExpenseCategory, which the other header
                            // reader sends to the session-list lookup instead of lh.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAc) || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.BankName  || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.BranchMst || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.Godown || headerData.TypeId == (int)TalleTor.LandevelEnums.MstTypeId.ExpenseCategory)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(xee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = xee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(xee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsRequired").Value));
                        // RNoPosition is required here because it decides the final order.
                        // ConfigTypeId is optional and keeps the row's default when absent.
                        headerData.RNoPosition = Convert.ToInt32(xee.Attribute("RNoPosition").Value);
                        if (xee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(xee.Attribute("ConfigTypeId").Value);
                        }
                        if (xee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsLable").Value));
                        observableList.Add(headerData);
                        // Saved rows are remembered by ColumnName, which is later compared against
                        // label text.
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            // The comparison is exact and case-sensitive, so a label whose text differs from the
            // saved ColumnName counts as new. The query is deferred and runs only in the loop
            // below, after existingList is complete.
            var controlList = list.Where(colName => !existingList.Contains(colName.Text));
            foreach (var item1 in controlList)
            {
                // New labels carry only name, type, config type and position; caption, heights and
                // flags keep the row type's defaults.
                observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Text, TypeId = item1.TypeId, ConfigTypeId = item1.ConfigTypeId, RNoPosition = item1.RNoPosition });
            }
            // OrderBy is stable, so rows with equal RNoPosition keep their insertion order, saved
            // rows before new labels. For example, saved rows at 0 and 2 plus a new label at 1 end
            // up ordered 0, 1, 2, with the label in the middle.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(observableList.OrderBy(x => x.RNoPosition));
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Does the same as the header merge, but for body columns: saved "Body" rows plus any
        /// configurable grid column whose header the XML doesn't name, sorted by RNoPosition.
        /// </summary>
        private void BindingDataGridWithBodyXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> observableList = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement xE in xElement.Elements())
            {
                if (xE.Name.ToString() == "Body")
                {
                    foreach (XElement xee in xE.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = xee.Attribute("ColumnName").Value;
                        bodyData.Caption = xee.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(xee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(xee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(xee.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(xee.Attribute("RNoPosition").Value);
                        if (xee.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(xee.Attribute("ConfigTypeId").Value);
                        }
                        observableList.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }
            // Header is typed object, so Contains compares with object equality. A string header
            // matches only equal text, and a non-string header never matches, so that column is
            // always treated as new.
            var controlList = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (var item1 in controlList)
            {
                // Only columns that are also EntryDataGridTextColumn reach these checks; a text
                // column matching none of the listed types falls to the final else and is read as
                // a plain text column.
                if (item1 is EntryDataGridTextColumn)
                {
                    if (item1 is EntryDataGridReadOnlyAmountColumn)
                    {
                        // New body rows take their width from the live column for both design and
                        // current width, and they carry no caption or flags.
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyAmountColumn).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyAmountColumn).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyAmountColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyAmountColumn).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyAmountColumnWOStyle)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyAmountColumnWOStyle).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyAmountColumnWOStyle).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyAmountColumnWOStyle).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyAmountColumnWOStyle).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyRateColumn)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyRateColumn).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyRateColumn).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyRateColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyRateColumn).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyRateColumnWOStyle)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyRateColumnWOStyle).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyRateColumnWOStyle).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyRateColumnWOStyle).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyRateColumnWOStyle).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyQtyColumn)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyQtyColumn).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyQtyColumn).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyQtyColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyQtyColumn).RNoPosition });
                    }
                    else if (item1 is EntryDataGridRedOnlyQtyColumnWOStyle)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridRedOnlyQtyColumnWOStyle).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridRedOnlyQtyColumnWOStyle).Width.Value), ConfigTypeId = (item1 as EntryDataGridRedOnlyQtyColumnWOStyle).ConfigTypeId, RNoPosition = (item1 as EntryDataGridRedOnlyQtyColumnWOStyle).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyTextColumn)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyTextColumn).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyTextColumn).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyTextColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyTextColumn).RNoPosition });
                    }
                    else if (item1 is EntryDataGridReadOnlyTextColumnWOStyles)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridReadOnlyTextColumnWOStyles).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridReadOnlyTextColumnWOStyles).Width.Value), ConfigTypeId = (item1 as EntryDataGridReadOnlyTextColumnWOStyles).ConfigTypeId, RNoPosition = (item1 as EntryDataGridReadOnlyTextColumnWOStyles).RNoPosition });
                    }
                    else
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1 as EntryDataGridTextColumn).Width.Value), DesignWidth = Convert.ToInt32((item1 as EntryDataGridTextColumn).Width.Value), ConfigTypeId = (item1 as EntryDataGridTextColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridTextColumn).RNoPosition });
                    }
                }
                else
                {
                    // Outside the text-column family, only template and combo-box columns produce
                    // rows here; other column types the XML doesn't name add nothing.
                    if (item1 is EntryDataGridTemplateColumn)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1.Width.Value)), DesignWidth = Convert.ToInt32((item1.Width.Value)), ConfigTypeId = (item1 as EntryDataGridTemplateColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridTemplateColumn).RNoPosition });
                    }
                    else if (item1 is EntryDataGridComboBoxColumn)
                    {
                        observableList.Add(new TransactionConfigurationBodyData { ColumnName = item1.Header.ToString(), Width = Convert.ToInt32((item1.Width.Value)), DesignWidth = Convert.ToInt32((item1.Width.Value)), ConfigTypeId = (item1 as EntryDataGridComboBoxColumn).ConfigTypeId, RNoPosition = (item1 as EntryDataGridComboBoxColumn).RNoPosition });
                    }
                }
            }
            // Sorting merges saved and new rows by position, and the new collection replaces the
            // field. Anything still holding the old collection no longer reflects what
            // dgBodyConfig shows.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(observableList.OrderBy(x => x.RNoPosition));
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
    }
}
