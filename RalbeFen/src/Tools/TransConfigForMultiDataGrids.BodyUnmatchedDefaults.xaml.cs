/*
 * Builds the rows of three column-configuration grids by merging a saved XML configuration with
 * the grid columns currently defined on the screen. Each method reads one named child section of
 * the passed element (Body, Body1 or Body2) and turns every entry in it into a
 * TransactionConfigurationBodyData row. It then appends a default row for each supplied column
 * whose header has no saved entry. The merged rows are sorted by RNoPosition and stored in a
 * per-grid field that is also set as that grid's ItemsSource, so the field and the grid share one
 * collection. All three methods reuse the bodyData field while parsing.
 */
#region << << USING >> >>

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using BrivaVio;
using TalleTor.DataModel;
using TalleTor;
using ValdaVio;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Data;

#endregion

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {

        /// <summary>
        /// Merges the Body section of xElement with the columns in list and binds the result to
        /// dgBodyConfig, replacing whatever collection that grid and screenConfigBodyDataSource
        /// held before.
        /// </summary>
        void BindingDataGridWithBodyXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            // Saved rows are added first and default rows after them, and this order decides ties
            // when the rows are sorted at the end.
            ObservableCollection<TransactionConfigurationBodyData> td = new ObservableCollection<TransactionConfigurationBodyData>();
            // Names of columns that already have a saved row; the unmatched-column filter reads
            // it, and duplicate names in it change nothing.
            List<string> existingList = new List<string>();
            foreach (XElement xEle in xElement.Elements())
            {
                // XName.ToString includes any namespace as "{ns}Body", so only an unqualified Body
                // element matches. Several Body children all contribute rows, and with none every
                // row comes from the columns.
                if (xEle.Name.ToString() == "Body")
                {
                    // Every child of Body becomes a row whatever its element name.
                    foreach (var element in xEle.Elements())
                    {
                        // bodyData is a class field, not a local, so after parsing it still refers
                        // to the last saved row, and each of the three methods overwrites it.
                        bodyData = new TransactionConfigurationBodyData();
                        // Every attribute read here except ConfigTypeId is required: if one is
                        // absent, Attribute returns null and reading .Value throws
                        // NullReferenceException, which ends the method before the grid is bound.
                        bodyData.ColumnName = element.Attribute("ColumnName").Value;
                        bodyData.Caption = element.Attribute("Caption").Value;
                        // Width values must be integer text, because Convert.ToInt32 on a string
                        // such as "120.5" throws FormatException.
                        bodyData.DesignWidth = Convert.ToInt32(element.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(element.Attribute("Width").Value);
                        // Flags are stored as integers: "0" gives false and any other integer,
                        // such as "1" or "2", gives true. The text "true" throws, because it must
                        // pass ToInt32 first.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                        // ConfigTypeId is optional, and when it is absent the row keeps the value
                        // the new object starts with.
                        if (element.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                        }
                        td.Add(bodyData);
                        // Matching against column headers is exact and case-sensitive, so "Qty"
                        // and "qty" count as different columns.
                        existingList.Add(bodyData.ColumnName);

                    }
                }
            }
            // The query is deferred and runs in the loop below, after existingList is complete.
            // Header is typed object, so Contains compares by object equality: a column is treated
            // as saved only when its Header is a string equal to some ColumnName.
            var unmatchedColumns = list.Where(colName => !existingList.Contains(colName.Header));
            // Only the three Entry column types produce a row; a column of any other type falls
            // through every branch and is left out.
            foreach (var col in unmatchedColumns)
            {
                // ConfigTypeId 5, 6 or 7 yields a hidden row that keeps width and position but
                // leaves DesignWidth at its default. Any other ID yields a visible row whose Width
                // and DesignWidth both take the column width. Caption, IsReadOnly and IsRequired
                // are not set in either case.
                if (col is EntryDataGridTextColumn)
                {
                    // Convert.ToInt32 on the double width rounds to nearest with ties to even, so
                    // 80.5 becomes 80 and 81.5 becomes 82. For a star-sized column, Value is the
                    // star factor, so 2* stores 2.
                    if (((EntryDataGridTextColumn)col).ConfigTypeId == 5 || ((EntryDataGridTextColumn)col).ConfigTypeId == 6 || ((EntryDataGridTextColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTextColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), DesignWidth = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition });
                }
                else if (col is EntryDataGridTemplateColumn)
                {
                    // Template columns take the same split: for the other IDs, col.Width feeds
                    // both width fields.
                    if (((EntryDataGridTemplateColumn)col).ConfigTypeId == 5 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 6 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTemplateColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTemplateColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTemplateColumn)col).Width.Value), RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridTemplateColumn).ConfigTypeId, RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition });
                }

                else if (col is EntryDataGridComboBoxColumn)
                {
                    // Combo-box columns take the same split as the two column types above.
                    if (((EntryDataGridComboBoxColumn)col).ConfigTypeId == 5 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 6 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridComboBoxColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridComboBoxColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridComboBoxColumn)col).Width.Value), RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridComboBoxColumn).ConfigTypeId, RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition });
                }
            }

            // OrderBy is stable. Saved rows at positions 1 and 3 plus a default at 2 come out as
            // 1, 2, 3. A saved row and a default row both at 2 keep the saved one first, since td
            // holds saved rows first.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(td.OrderBy(x => x.RNoPosition));
            // The grid is bound to the same instance stored in the field, so edits made in the
            // grid show up in screenConfigBodyDataSource.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Same merge as the Body method, applied to the second grid. It reads the Body1 section
        /// and writes screenConfigBodyDataSource1 and dgBodyConfig1, so calling it leaves the first
        /// and third grids untouched.
        /// </summary>
        void SecondDataGridBindingWithXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> td = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement xEle in xElement.Elements())
            {
                // Only unqualified Body1 children are read; Body and Body2 sections in the same
                // element are ignored here.
                if (xEle.Name.ToString() == "Body1")
                {
                    foreach (var element in xEle.Elements())
                    {
                        // This reuses the shared bodyData field, so after this call it refers to
                        // the last Body1 row.
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = element.Attribute("ColumnName").Value;
                        bodyData.Caption = element.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(element.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(element.Attribute("Width").Value);
                        // As in the other sections, flags are integer text, with 0 read as false
                        // and any other integer read as true.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                        if (element.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                        }
                        td.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);

                    }
                }
            }
            // A header counts as saved only when it is a string equal to a Body1 ColumnName; names
            // saved under Body do not count for this grid.
            var unmatchedColumns = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (var col in unmatchedColumns)
            {
                if (col is EntryDataGridTextColumn)
                {
                    // Hidden default for IDs 5 to 7, visible default with equal Width and
                    // DesignWidth for the rest, matching the first grid.
                    if (((EntryDataGridTextColumn)col).ConfigTypeId == 5 || ((EntryDataGridTextColumn)col).ConfigTypeId == 6 || ((EntryDataGridTextColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTextColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), DesignWidth = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition });
                }
                else if (col is EntryDataGridTemplateColumn)
                {
                    if (((EntryDataGridTemplateColumn)col).ConfigTypeId == 5 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 6 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTemplateColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTemplateColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTemplateColumn)col).Width.Value), RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridTemplateColumn).ConfigTypeId, RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition });
                }

                else if (col is EntryDataGridComboBoxColumn)
                {
                    if (((EntryDataGridComboBoxColumn)col).ConfigTypeId == 5 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 6 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridComboBoxColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridComboBoxColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridComboBoxColumn)col).Width.Value), RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridComboBoxColumn).ConfigTypeId, RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition });
                }
            }

            // Sorting by RNoPosition keeps saved Body1 rows ahead of defaults that share a
            // position.
            screenConfigBodyDataSource1 = new ObservableCollection<TransactionConfigurationBodyData>(td.OrderBy(x => x.RNoPosition));
            dgBodyConfig1.ItemsSource = screenConfigBodyDataSource1;
        }

        /// <summary>
        /// Same merge for the third grid. It reads the Body2 section and writes
        /// screenConfigBodyDataSource2 and dgBodyConfig2. Each grid's method can be called on its
        /// own, in any order, because each builds a fresh collection.
        /// </summary>
        void ThirdDataGridBindingWithXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> td = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement xEle in xElement.Elements())
            {
                // Only unqualified Body2 children supply saved rows for this grid.
                if (xEle.Name.ToString() == "Body2")
                {
                    foreach (var element in xEle.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = element.Attribute("ColumnName").Value;
                        bodyData.Caption = element.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(element.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(element.Attribute("Width").Value);
                        // Flags again go through ToInt32, so non-numeric text aborts binding of
                        // this grid with FormatException.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                        if (element.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                        }
                        td.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);

                    }
                }
            }
            // Columns with no Body2 entry become default rows. With no Body2 section at all, every
            // supported column in list gets one.
            var unmatchedColumns = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (var col in unmatchedColumns)
            {
                if (col is EntryDataGridTextColumn)
                {
                    if (((EntryDataGridTextColumn)col).ConfigTypeId == 5 || ((EntryDataGridTextColumn)col).ConfigTypeId == 6 || ((EntryDataGridTextColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTextColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), DesignWidth = Convert.ToInt32(((DataGridColumn)(EntryDataGridTextColumn)col).Width.Value), ConfigTypeId = ((EntryDataGridTextColumn)col).ConfigTypeId, RNoPosition = ((EntryDataGridTextColumn)col).RNoPosition });
                }
                else if (col is EntryDataGridTemplateColumn)
                {
                    if (((EntryDataGridTemplateColumn)col).ConfigTypeId == 5 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 6 || ((EntryDataGridTemplateColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridTemplateColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridTemplateColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridTemplateColumn)col).Width.Value), RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridTemplateColumn).ConfigTypeId, RNoPosition = ((EntryDataGridTemplateColumn)col).RNoPosition });
                }

                else if (col is EntryDataGridComboBoxColumn)
                {
                    if (((EntryDataGridComboBoxColumn)col).ConfigTypeId == 5 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 6 || ((EntryDataGridComboBoxColumn)col).ConfigTypeId == 7)
                        td.Add(new TransactionConfigurationBodyData { ConfigTypeId = ((EntryDataGridComboBoxColumn)col).ConfigTypeId, ColumnName = ((DataGridColumn)(EntryDataGridComboBoxColumn)col).Header.ToString(), Width = Convert.ToInt32(((DataGridColumn)(EntryDataGridComboBoxColumn)col).Width.Value), RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition, IsHidden = true });
                    else
                        td.Add(new TransactionConfigurationBodyData { ColumnName = col.Header.ToString(), Width = Convert.ToInt32(col.Width.Value), DesignWidth = Convert.ToInt32(col.Width.Value), ConfigTypeId = (col as EntryDataGridComboBoxColumn).ConfigTypeId, RNoPosition = ((EntryDataGridComboBoxColumn)col).RNoPosition });
                }
            }

            // The sorted copy replaces the previous collection, so any code still holding the old
            // screenConfigBodyDataSource2 no longer sees what the grid shows.
            screenConfigBodyDataSource2 = new ObservableCollection<TransactionConfigurationBodyData>(td.OrderBy(x => x.RNoPosition));
            dgBodyConfig2.ItemsSource = screenConfigBodyDataSource2;
        }
    }
}
