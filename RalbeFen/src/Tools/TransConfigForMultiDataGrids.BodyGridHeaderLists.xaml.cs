/*
 * Builds the editable row lists behind this control's configuration grids. Rows come from three
 * sources: the body grids of a transaction entry screen, the columns of a DevExpress GridControl,
 * and XML elements holding saved header, body or standard-column settings. The Get…HeaderList
 * methods find a named EntryDataGrid on the screen for a transaction id, skip columns whose
 * ConfigTypeId is -1, and number the rest in order. The binding methods turn each column or XML
 * element into a TransactionConfigurationBodyData row and bind one of the screenConfig…DataSource
 * collections to its grid. Those collections and the headerData and bodyData fields are shared
 * with the rest of the class. Rows are always appended and never cleared here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        #region Methods

        /// <summary>
        /// Binding Body Data Grid with Second data Grid.
        /// </summary>
        private void ThirdDataGridBindingDataGridWithBodyDefaultValues()
        {
            // The base menu item id replaces the transaction's own id only when it is positive.
            // For example, MenuItemId 42 with BaseMenuItemId 0 looks up 42, and with
            // BaseMenuItemId 17 it looks up 17.
            int SelectedTransId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                SelectedTransId = hData.Transaction.BaseMenuItemId;
            }

            // The list comes from the grid named "dgBody2". ThirdGetBodyDataGridHeaderList has
            // already written RNoPosition on these column objects, so the positions copied below
            // are the fresh sequential ones.
            List<System.Windows.Controls.DataGridColumn> dList = ThirdGetBodyDataGridHeaderList(SelectedTransId);
            foreach (var i in dList)
            {
                TransactionConfigurationBodyData _td = new TransactionConfigurationBodyData();

                // Each of the three column types copies the same fields, but needs its own cast to
                // reach RNoPosition and ConfigTypeId. A column of any other type still gets a row,
                // with every field left as the new object holds it.
                if (i is EntryDataGridTemplateColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    // Convert.ToInt32 on a double rounds to the nearest even integer, so a width
                    // of 120.5 gives 120 and 121.5 gives 122. For a star-sized column, Value is
                    // the star factor, so 1* is stored as 1. DesignWidth and Width start out
                    // equal.
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTemplateColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTemplateColumn)i).ConfigTypeId;
                    // Only config types 5, 6 and 7 take their hidden flag from the column's
                    // current Visibility, and only Collapsed counts. For every other type, and for
                    // a Hidden or Visible column, IsHidden is left as the new object holds it.
                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTemplateColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridTextColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTextColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTextColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTextColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridComboBoxColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridComboBoxColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridComboBoxColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridComboBoxColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                // Rows keep the grid's column order. The collection is not cleared first, so
                // running this method again adds a second set of rows.
                screenConfigBodyDataSource2.Add(_td);
            }
            // The grid is bound to the same collection object each time, so rows added by earlier
            // calls stay visible.
            dgBodyConfig2.ItemsSource = screenConfigBodyDataSource2;
        }

        /// <summary>
        /// Binding Body Data Grid with Third data Grid.
        /// </summary>
        private void FourthDataGridBindingDataGridWithBodyDefaultValues()
        {
            // Same choice of id as in the other binding methods: a positive BaseMenuItemId wins
            // over MenuItemId.
            int SelectedTransId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                SelectedTransId = hData.Transaction.BaseMenuItemId;
            }

            // Columns come from the grid named "dgBody3", and their rows go to
            // screenConfigBodyDataSource3, which is bound to dgBodyConfig3.
            List<System.Windows.Controls.DataGridColumn> dList = FourthGetBodyDataGridHeaderList(SelectedTransId);
            foreach (var i in dList)
            {
                TransactionConfigurationBodyData _td = new TransactionConfigurationBodyData();

                // Field copying and the hidden rule for config types 5 to 7 match the other
                // binding methods, including the round-to-even width conversion.
                if (i is EntryDataGridTemplateColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTemplateColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTemplateColumn)i).ConfigTypeId;
                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTemplateColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridTextColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTextColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTextColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTextColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridComboBoxColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridComboBoxColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridComboBoxColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridComboBoxColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                // Appended without clearing, in column order.
                screenConfigBodyDataSource3.Add(_td);
            }
            dgBodyConfig3.ItemsSource = screenConfigBodyDataSource3;
        }

        /// <summary>
        /// Binding Body Data Grid with Fourth data Grid.
        /// </summary>
        private void FifthDataGridBindingDataGridWithBodyDefaultValues()
        {
            // A positive BaseMenuItemId replaces MenuItemId, as in the other binding methods.
            int SelectedTransId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                SelectedTransId = hData.Transaction.BaseMenuItemId;
            }

            // Columns come from the grid named "dgBody5", and their rows go to
            // screenConfigBodyDataSource4, which is bound to dgBodyConfig4.
            List<System.Windows.Controls.DataGridColumn> dList = FifthGetBodyDataGridHeaderList(SelectedTransId);
            foreach (var i in dList)
            {
                TransactionConfigurationBodyData _td = new TransactionConfigurationBodyData();

                // Same three-way type split as above. Unknown column types still add a row with
                // default fields.
                if (i is EntryDataGridTemplateColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTemplateColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTemplateColumn)i).ConfigTypeId;
                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTemplateColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridTextColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridTextColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridTextColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridTextColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                else if (i is EntryDataGridComboBoxColumn)
                {
                    _td.ColumnName = i.Header.ToString();
                    _td.DesignWidth = Convert.ToInt32(i.Width.Value);
                    _td.Width = Convert.ToInt32(i.Width.Value);
                    _td.RNoPosition = ((EntryDataGridComboBoxColumn)i).RNoPosition;
                    _td.ConfigTypeId = ((EntryDataGridComboBoxColumn)i).ConfigTypeId;

                    if (_td.ConfigTypeId == 5 || _td.ConfigTypeId == 6 || _td.ConfigTypeId == 7)
                    {
                        if (((System.Windows.Controls.DataGridColumn)((EntryDataGridComboBoxColumn)i)).Visibility == Visibility.Collapsed)
                        {
                            _td.IsHidden = true;
                        }
                    }
                }
                // Appended without clearing, so repeated calls add more rows.
                screenConfigBodyDataSource4.Add(_td);
            }
            dgBodyConfig4.ItemsSource = screenConfigBodyDataSource4;
        }


        /// <summary>
        /// Get Datagrid header for Devex grid setting.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <param name="devexdg"></param>
        /// <returns></returns>
        private List<DevExpGridTextColumn> GetBodyDataGridHeaderListForDevExpTransaction(int selectedTransId, GridControl devexdg)
        {
            // Returns the grid's own column objects, renumbered from 0 in collection order. A null
            // grid gives an empty list.
            List<DevExpGridTextColumn> dList = new List<DevExpGridTextColumn>();
            int sno = 0;
            if (devexdg != null)
            {
                // Each non-null column is cast straight to DevExpGridTextColumn, so a column of
                // any other type throws InvalidCastException.
                foreach (var i in devexdg.Columns)
                {
                    // Null entries are skipped and do not use up a number: columns A, null, B
                    // become positions 0 and 1.
                    if (i != null)
                    {
                        ((DevExpGridTextColumn)i).RNoPosition = sno++;
                        dList.Add((DevExpGridTextColumn)i);
                    }
                    

                }

            }
            return dList;
        }

        /// <summary>
        /// Devex Get Column Header from XML File for Restore Defaults button
        /// </summary>
        /// <returns></returns>
        private List<DevExpGridTextColumn> GetBodyDataGridHeaderListForDevExpTransactionForRestoreDefault()
        {
            // Rebuilds the default body rows from the standard-column settings held in
            // devTraColumns. Nothing is added unless both the devexdg field and devTraColumns are
            // non-null.
            List<DevExpGridTextColumn> dList = new List<DevExpGridTextColumn>();
            if (devexdg != null && devTraColumns != null)
            {
                // devTraColumns must contain a "StandardColumns" element. If it does not, p is
                // null and the loop below throws NullReferenceException.
                XElement p = devTraColumns.Element("StandardColumns");
                foreach (XElement node in p.Elements())
                {
                    if (node != null)
                    {
                        TransactionConfigurationBodyData _td = new TransactionConfigurationBodyData();

                        // Each attribute is optional and is read only when present. A present RNo
                        // or Width that is not an integer throws FormatException.
                        if (node.Attribute("RNo") != null)
                            _td.RNoPosition = Convert.ToInt32((node.Attribute("RNo").Value));

                        if (node.Attribute("Width") != null)
                            _td.Width = Convert.ToInt32(node.Attribute("Width").Value);

                        if (node.Attribute("ColumnName") != null)
                            _td.ColumnName = node.Attribute("ColumnName").Value;

                        // Only the exact text "0" means visible. Any other value, such as "1" or
                        // "false", sets IsHidden to true.
                        if (node.Attribute("IsHidden") != null)
                        {
                            if (node.Attribute("IsHidden").Value == "0")
                                _td.IsHidden = false;
                            else
                                _td.IsHidden = true;
                        }


                        // IsRequired is read only when IsEdit is also present, and follows the
                        // same "0" rule as IsHidden. ConfigTypeId becomes 1 only when both
                        // attributes are exactly "1".
                        if (node.Attribute("IsRequired") != null && node.Attribute("IsEdit") != null)
                        {
                            if (node.Attribute("IsRequired").Value == "0")
                                _td.IsRequired = false;
                            else
                                _td.IsRequired = true;

                            if(node.Attribute("IsEdit").Value == "1" && node.Attribute("IsRequired").Value == "1") _td.ConfigTypeId = 1;
                        }

                        // ConfigTypeId becomes 3 only when IsReadOnly exists and IsEdit is exactly
                        // "0". The value of IsReadOnly itself is not read. The 1 and 3 cases need
                        // opposite IsEdit values, so at most one of them applies. Otherwise
                        // ConfigTypeId keeps its default.
                        if (node.Attribute("IsReadOnly") != null && node.Attribute("IsEdit") != null)
                        {
                            if(node.Attribute("IsEdit").Value == "0") _td.ConfigTypeId = 3;
                        }

                        // Rows go into the main body collection in element order, after any rows
                        // it already holds.
                        screenConfigBodyDataSource.Add(_td);

                    }
                }

            }
            // The grid is rebound even when the guard above skipped all reading.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            return dList;
        }

        /// <summary>
        /// Get Column Details.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <returns></returns>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedTransId)
        {
             // The user control found for the transaction id must not be null, or the FindName
             // call throws NullReferenceException.
             UserControl uc = GetSelectedTransIdUserControlName(selectedTransId);
             List<DataGridColumn> dList = new List<DataGridColumn>();
             // The "as" cast yields null when no element has this name or it is not an
             // EntryDataGrid. In that case an empty list is returned.
             EntryDataGrid dg = uc.FindName("dgBody") as EntryDataGrid;
                int rno = 0;
                if (dg != null)
                {
                    foreach (var i in dg.Columns)
                    {
                        // Columns with ConfigTypeId -1 are left out and keep their old
                        // RNoPosition. Numbering counts only the included columns: types 2, -1, 4
                        // get positions 0, none and 1. Because positions are written onto the
                        // column objects, the screen's grid keeps them after this call.
                        if (i is EntryDataGridTemplateColumn && ((EntryDataGridTemplateColumn)i).ConfigTypeId != -1)
                        {
                            ((EntryDataGridTemplateColumn)i).RNoPosition = rno++;
                            dList.Add(i);

                        }
                        else if (i is EntryDataGridTextColumn && ((EntryDataGridTextColumn)i).ConfigTypeId != -1)
                        {
                            ((EntryDataGridTextColumn)i).RNoPosition = rno++;
                            dList.Add(i);
                        }
                        else if (i is EntryDataGridComboBoxColumn && ((EntryDataGridComboBoxColumn)i).ConfigTypeId != -1)
                        {
                            ((EntryDataGridComboBoxColumn)i).RNoPosition = rno++;
                            dList.Add(i);
                        }
                    }

                }

            return dList;
        }

        /// <summary>
        /// Get Column Details for Seccond tab.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <returns></returns>
        private List<DataGridColumn> SecondGetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl uc = GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dList = new List<DataGridColumn>();
            // Same selection and numbering rules as GetBodyDataGridHeaderList, applied to the grid
            // named "dgBody1".
            EntryDataGrid dg = uc.FindName("dgBody1") as EntryDataGrid;
            int rno = 0;
            if (dg != null)
            {
                foreach (var i in dg.Columns)
                {
                    if (i is EntryDataGridTemplateColumn && ((EntryDataGridTemplateColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTemplateColumn)i).RNoPosition = rno++;
                        dList.Add(i);

                    }
                    else if (i is EntryDataGridTextColumn && ((EntryDataGridTextColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTextColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                    else if (i is EntryDataGridComboBoxColumn && ((EntryDataGridComboBoxColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridComboBoxColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                }

            }

            return dList;
        }


        /// <summary>
        /// Get Column Details for Third tab.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <returns></returns>
        private List<DataGridColumn> ThirdGetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl uc = GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dList = new List<DataGridColumn>();
            // Same rules, applied to the grid named "dgBody2".
            EntryDataGrid dg = uc.FindName("dgBody2") as EntryDataGrid;
            int rno = 0;
            if (dg != null)
            {
                foreach (var i in dg.Columns)
                {
                    if (i is EntryDataGridTemplateColumn && ((EntryDataGridTemplateColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTemplateColumn)i).RNoPosition = rno++;
                        dList.Add(i);

                    }
                    else if (i is EntryDataGridTextColumn && ((EntryDataGridTextColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTextColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                    else if (i is EntryDataGridComboBoxColumn && ((EntryDataGridComboBoxColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridComboBoxColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                }

            }

            return dList;
        }

        /// <summary>
        /// Get Column Details for Fourth tab.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <returns></returns>
        private List<DataGridColumn> FourthGetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl uc = GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dList = new List<DataGridColumn>();
            // Same rules, applied to the grid named "dgBody3".
            EntryDataGrid dg = uc.FindName("dgBody3") as EntryDataGrid;
            int rno = 0;
            if (dg != null)
            {
                foreach (var i in dg.Columns)
                {
                    if (i is EntryDataGridTemplateColumn && ((EntryDataGridTemplateColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTemplateColumn)i).RNoPosition = rno++;
                        dList.Add(i);

                    }
                    else if (i is EntryDataGridTextColumn && ((EntryDataGridTextColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTextColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                    else if (i is EntryDataGridComboBoxColumn && ((EntryDataGridComboBoxColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridComboBoxColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                }

            }

            return dList;
        }

        /// <summary>
        /// Get Column Details for Fifth tab.
        /// </summary>
        /// <param name="selectedTransId"></param>
        /// <returns></returns>
        private List<DataGridColumn> FifthGetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl uc = GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dList = new List<DataGridColumn>();
            // Same rules, applied to the grid named "dgBody5".
            EntryDataGrid dg = uc.FindName("dgBody5") as EntryDataGrid;
            int rno = 0;
            if (dg != null)
            {
                foreach (var i in dg.Columns)
                {
                    if (i is EntryDataGridTemplateColumn && ((EntryDataGridTemplateColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTemplateColumn)i).RNoPosition = rno++;
                        dList.Add(i);

                    }
                    else if (i is EntryDataGridTextColumn && ((EntryDataGridTextColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridTextColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                    else if (i is EntryDataGridComboBoxColumn && ((EntryDataGridComboBoxColumn)i).ConfigTypeId != -1)
                    {
                        ((EntryDataGridComboBoxColumn)i).RNoPosition = rno++;
                        dList.Add(i);
                    }
                }

            }

            return dList;
        }

        /// <summary>
        /// Fills the header configuration grid from saved XML and appends one row per child of each
        /// "Header" element. The rows are added to whatever screenConfigHeaderDataSource already
        /// holds.
        /// </summary>
        private void BindingDataGridWithHeaderConfigValues(XElement xElement)
        {
            foreach (XElement node in xElement.Elements())
            {
                // Only direct children named exactly "Header" are read. If there are several, all
                // are read in document order. Other sections such as "Body" are ignored here.
                if (node.Name.ToString() == "Header")
                {
                    foreach (var dxee in node.Elements())
                    {
                        // The shared field gets a new object for every element, so rows already
                        // added are not changed later. After the loop it holds the last row.
                        headerData = new TransactionConfigurationBodyData();

                        // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly and
                        // IsRequired are required. A missing one throws NullReferenceException. A
                        // non-numeric TypeId throws FormatException.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;
                        // An empty DefaultValue skips all three lookups, and CommonMst keeps
                        // whatever the new object holds.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // The accounts-group types, the executive, cash and bank types, and
                            // type id 3 resolve the default through the party lookup.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveType) ||
                                headerData.TypeId == (int)(TalleTor.LandevelEnums.MstTypeId.CashType) || headerData.TypeId == (int)(TalleTor.LandevelEnums.MstTypeId.BankType) || headerData.TypeId == 3)
                            {
                                // For these types DefaultValue is parsed as Int64. The BaseData of
                                // the lh.GetPartyMstData result becomes CommonMst.
                                headerData.CommonMst = lh.GetPartyMstData(Convert.ToInt64(dxee.Attribute("DefaultValue").Value)).BaseData;
                            }
                            else if (headerData.TypeId == 0) // dummy type of user string value
                            {
                                // The raw text is stored as the name on the existing CommonMst
                                // object, without any parsing.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // All other types take the first entry in the login master list
                                // whose id matches. The text is parsed as Int32 and then widened,
                                // so ids above Int32 range throw OverflowException. With no match,
                                // CommonMst is left as it is.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals((long)Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).FirstOrDefault() ?? headerData.CommonMst;
                            }
                        }
                        // Flags are parsed as integers before becoming booleans. "0" gives false
                        // and any other integer, such as "2", gives true. Text like "true" throws
                        // FormatException.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // IsLable is the one optional flag. When it is absent, the value the new
                        // object holds is kept.
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        // Appended in element order, without clearing earlier rows.
                        screenConfigHeaderDataSource.Add(headerData);
                    }
                }
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Bind Body Details.
        /// </summary>
        /// <param name="xElement"></param>
        private void BindingDataGridWithBodyConfigValues(XElement xElement)
        {
            // Reads every "Body" child of the given element. Each of its children becomes one row
            // in the main body collection.
            foreach (XElement node in xElement.Elements())
            {
                if (node.Name.ToString() == "Body")
                {
                    foreach (var dxee in node.Elements())
                    {
                        // The shared bodyData field gets a new object for each element and holds
                        // the last row after the loop.
                        bodyData = new TransactionConfigurationBodyData();

                        // ColumnName, Caption, DesignWidth, Width, IsHidden, IsReadOnly and
                        // IsRequired must all be present. A missing one throws
                        // NullReferenceException, and a non-integer numeric value throws
                        // FormatException.
                        bodyData.ColumnName = dxee.Attribute("ColumnName").Value;
                        bodyData.Caption = dxee.Attribute("Caption").Value;
                        // Here DesignWidth and Width are read separately, so the saved settings
                        // can give them different values.
                        bodyData.DesignWidth = Convert.ToInt32(dxee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(dxee.Attribute("Width").Value);
                        // "0" gives false and any other integer gives true, the same conversion
                        // used for the header flags.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));

                        // Rows are appended to screenConfigBodyDataSource, the same collection the
                        // restore-default method fills. Calling both adds both sets of rows.
                        screenConfigBodyDataSource.Add(bodyData);
                    }
                }
            }
            // The grid is bound even when no "Body" element was found, in which case it shows the
            // rows the collection already holds.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
        #endregion

    }
}
