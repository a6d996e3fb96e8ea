/*
 * Builds the columns and the empty row collection that a grid binds to, from a list of column
 * property records. The constructor first adds a fixed row-number column, then maps each record to
 * an FIGridColumn, picking editor settings and a binding path from the record's DataType. It also
 * changes the caller's bodyDict in place, adding a default-valued entry for each column name not
 * already in it. Source and SelectedValues start empty and are not filled here.
 */
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaRex.ControlFactory;

namespace GarlaRex.Helpers
{
    public class FIAdvGridControlViewModel
    {
       public ControlFactory.TransDevExpGridControl _ParentGC;
        #region Public Members  

        public ObservableCollection<FTransDynamicData> Source { get; set; }
        public ObservableCollection<FIGridColumn> Columns { get; private set; }
        /// <summary>
        /// Keyed by Guid; it starts empty and nothing in this class adds to it.
        /// </summary>
        public Dictionary<Guid, bool> SelectedValues { get; set; }
        #endregion

        #region Constructors  
        public FIAdvGridControlViewModel(List<TransColumnPropertiesData> colsList, Dictionary<string, FTransValuesData> bodyDict, IFControls ifControls)
        {
            SelectedValues = new Dictionary<Guid, bool>();

            Source = new ObservableCollection<FTransDynamicData>();
            Columns = new ObservableCollection<FIGridColumn>();

            // The row-number column is added before any configured column, so it sits at index 0
            // of Columns.
            Columns.Add(AddRNoColumn());
            // A null or empty list leaves only the row-number column.
            if (colsList != null && colsList.Count() > 0)
            { 
                for (int i = 0; i < colsList.Count(); i++)
                {
                    FIGridColumn fiGrCol = new FIGridColumn();

                    fiGrCol.FieldName = colsList[i].ColumnName;
                    // An empty caption falls back to the column name as the header.
                    fiGrCol.Header = colsList[i].Caption == string.Empty ? colsList[i].ColumnName : colsList[i].Caption;
                    fiGrCol.ReadOnly = colsList[i].IsReadOnly;

                    // A width of 0 is treated as unset and becomes 100.
                    if (colsList[i].Width == 0)
                        fiGrCol.Width = 100;
                    else
                        fiGrCol.Width = colsList[i].Width;

                    // Combo and CustomCombo bind to the Id member of the column's value, and
                    // ComboString binds to its Name member and shows as plain text. Qty, Amount,
                    // Rate and Decimal all share the Qty setting, and any other type becomes
                    // String. For example, a Combo column named Item gets FieldName Item.Id.
                    if (colsList[i].DataType.Equals("Combo"))
                    {
                        fiGrCol.Settings = FISettingsType.Combo;
                        fiGrCol.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("CustomCombo"))
                    {
                        fiGrCol.Settings = FISettingsType.CustomCombo;
                        fiGrCol.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("ComboString"))
                    {
                        fiGrCol.Settings = FISettingsType.String;
                        fiGrCol.FieldName = colsList[i].ColumnName + ".Name";
                    }
                    else if (colsList[i].DataType.Equals("CheckBox"))
                        fiGrCol.Settings = FISettingsType.CheckBox;
                    else if (colsList[i].DataType.Equals("Qty"))
                        fiGrCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Amount"))
                        fiGrCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Rate"))
                        fiGrCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Decimal"))
                        fiGrCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Button"))
                        fiGrCol.Settings = FISettingsType.Button;
                    else
                        fiGrCol.Settings = FISettingsType.String;

                    // A values record is built for every column, but it is stored only when the
                    // name is missing from bodyDict below.
                    FTransValuesData tvData = new Helpers.FIDevExpHelper().GetFTValuesData((TransColumnPropertiesData)colsList[i], null, ifControls);

                    // Existing keys are kept, so building again with the same dictionary neither
                    // overwrites their values nor calls Add with a duplicate key.
                    if (!bodyDict.ContainsKey(colsList[i].ColumnName))
                    {
                        tvData.TValue = new GarlaRex.Helpers.FV2DesignerHelper().GetDefaultValue(colsList[i].CommonMst, colsList[i].DataType);
                        bodyDict.Add((string)colsList[i].ColumnName, tvData);
                    }
                    // The source record is kept on the grid column, so the full column properties
                    // can be reached from it.
                    fiGrCol.Tag = colsList[i];
                    Columns.Add(fiGrCol);
                }
            }

        }


        /// <summary>
        /// Builds the fixed, read-only row-number column: 50 wide, with both its binding and its
        /// header set to RNo.
        /// </summary>
        public FIGridColumn AddRNoColumn()
        {
            FIGridColumn fiGrCol = new FIGridColumn();
            fiGrCol.ReadOnly = true;
            fiGrCol.Width = 50;
            fiGrCol.FieldName = "RNo";
            fiGrCol.Header = "RNo";
            fiGrCol.ReadOnly = true;
            return fiGrCol;
        }


        #endregion
    }
}
