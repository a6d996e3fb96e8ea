/*
 * Builds the column list and data-source collections for a DevExpress master grid from column
 * definitions. The view model's constructor creates a read-only "RNo" column first, then one
 * FIGridColumn per definition. It maps each definition's DataType to an editor setting and a
 * binding path. It also adds a default value to the caller's body dictionary for every column that
 * has no entry yet. FIMstAdvGridData is a plain holder with empty column and row collections.
 */
using DevExpress.Xpf.Core;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GarlaRex.ControlFactory;

namespace GarlaRex.FIMasters
{
    public class FIMstAdvGridControlViewModel
    {
        public ObservableCollection<FMstDynamicData> Source { get; set; }
        public ObservableCollection<FIGridColumn> Columns { get; private set; }
        public Dictionary<Guid, bool> SelectedValues { get; set; }

        public FMstDevExpGridControl _ParentGC;

        /// <summary>
        /// Changes the bodyDict passed in: keys that are missing get a default value, and entries
        /// that already exist are left as they are.
        /// </summary>
        public FIMstAdvGridControlViewModel(List<FMstColumnPropertiesData> colsList, Dictionary<string, FMstValuesData> bodyDict, IFMstControls ifControls)
        {
            SelectedValues = new Dictionary<Guid, bool>();
            Source = new ObservableCollection<FMstDynamicData>();
            Columns = new ObservableCollection<FIGridColumn>();
            Columns.Add(AddRNoColumn());
            if (colsList != null && colsList.Count() > 0)
            {
                for (int i = 0; i < colsList.Count(); i++)
                {
                    FIGridColumn column = new FIGridColumn();
                    column.FieldName = colsList[i].ColumnName;
                    // An empty caption falls back to the column name as the header.
                    column.Header = colsList[i].Caption == string.Empty ? colsList[i].ColumnName : colsList[i].Caption;
                    column.ReadOnly = colsList[i].IsReadOnly;

                    // A width of 0 means no width was set, so the column gets 100.
                    if (colsList[i].Width == 0)
                        column.Width = 100;
                    else
                        column.Width = colsList[i].Width;

                    if (colsList[i].DataType.Equals("Combo"))
                    {
                        column.Settings = FISettingsType.Combo;
                        // Combo and CustomCombo columns bind to the ".Id" member of the cell
                        // value, while ComboString binds to ".Name" and edits as plain text.
                        column.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("CustomCombo"))
                    {
                        column.Settings = FISettingsType.CustomCombo;
                        column.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("ComboString"))
                    {
                        column.Settings = FISettingsType.String;
                        column.FieldName = colsList[i].ColumnName + ".Name";
                    }
                    else if (colsList[i].DataType.Equals("CheckBox")) column.Settings = FISettingsType.CheckBox;
                    else if (colsList[i].DataType.Equals("Qty")) column.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Amount")) column.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Rate")) column.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Decimal")) column.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Button")) column.Settings = FISettingsType.Button;
                    else column.Settings = FISettingsType.String;

                    // The values object is built for every column but is stored only when the
                    // column's key is not already in bodyDict.
                    FMstValuesData dr = new FIMstDevExpHelper().GetFTValuesData(colsList[i], null, ifControls);

                    if (!bodyDict.ContainsKey(colsList[i].ColumnName))
                    {
                        dr.TValue = new FV2DesignerHelper().GetDefaultValue(colsList[i].CommonMst, colsList[i].DataType);
                        bodyDict.Add(colsList[i].ColumnName, dr);
                    }
                    // The full definition is kept in Tag so later code can get back from a grid
                    // column to its metadata.
                    column.Tag = colsList[i];
                    Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// The field name "RNo" matches the row-number key seeded into the body dictionaries; the
        /// column is 50 wide and cannot be edited.
        /// </summary>
        public FIGridColumn AddRNoColumn()
        {
            FIGridColumn rNoColumn = new FIGridColumn();
            rNoColumn.ReadOnly = true;
            rNoColumn.Width = 50;
            rNoColumn.FieldName = "RNo";
            rNoColumn.Header = "RNo";
            rNoColumn.ReadOnly = true;

            return rNoColumn;
        }
    }

    public class FIMstAdvGridData
    {
        public ObservableCollection<FIGridColumn> _gridColumnsList { get; private set; }
        public ObservableCollection<FMstDynamicData> _bodyDataSource { get; set; }

        public FIMstAdvGridData()
        {
            _bodyDataSource = new ObservableCollection<FMstDynamicData>();
            _gridColumnsList = new ObservableCollection<FIGridColumn>();
        }
    }

}
