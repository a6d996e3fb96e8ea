/*
 * Turns report column metadata into pivot-grid field descriptions and helps render them in a
 * DevExpress pivot grid. The view model's constructor maps each LandevelReportColumnsData entry to
 * an FIPivotFieldColumn, choosing its bound field path, header, width, editor settings and pivot
 * area, and keeps the results in Columns in input order. FieldTemplateSelector then picks a cell
 * template for each column from its Settings value. The grid and field subclasses add public
 * fields that link a grid to its view model and a field to its column metadata.
 */
using DevExpress.Xpf.Printing;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class FIReportGridControlViewModel
    {
        public DevExpPivotGridControl _ParentGC;
        public System.Data.DataTable Source { get; set; }
        public ObservableCollection<FIPivotFieldColumn> Columns { get; private set; }
        public Dictionary<Guid, bool> SelectedValues { get; set; }
        /// <summary>
        /// Builds one column per entry in colsList, in the same order; a null or empty list leaves
        /// Columns empty. bodyDict is not read here.
        /// </summary>
        public FIReportGridControlViewModel(List<LandevelReportColumnsData> colsList, Dictionary<string, object> bodyDict)
        {
            SelectedValues = new Dictionary<Guid, bool>();
            Columns = new ObservableCollection<FIPivotFieldColumn>();
            if (colsList != null && colsList.Count() > 0)
            {
                for (int i = 0; i < colsList.Count(); i++)
                {
                    var iCol = new FIPivotFieldColumn();
                    iCol.FieldName = colsList[i].ColumnName;
                    iCol.Name = "pfc" + colsList[i].ColumnName;
                    // Falls back to ColumnName only when Caption is exactly empty; a null Caption
                    // is kept as the header.
                    iCol.Header = (colsList[i].Caption == string.Empty ? colsList[i].ColumnName : colsList[i].Caption);
                    // A width of 0 means unset and becomes 100; any other value is copied as is.
                    if (colsList[i].Width == 0)
                        iCol.Width = 100;
                    else
                        iCol.Width = colsList[i].Width;
                    #region Settings
                    // DataType matching is an exact, case-sensitive string comparison. Combo and
                    // CustomCombo bind to the nested Id member and ComboString binds to Name, so a
                    // column named Customer binds to "Customer.Id" or "Customer.Name". Amount,
                    // Rate and Decimal share the Qty settings, and any unmatched type becomes
                    // String.
                    if (colsList[i].DataType.Equals("Combo"))
                    {
                        iCol.Settings = FISettingsType.Combo;
                        iCol.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("CustomCombo"))
                    {
                        iCol.Settings = FISettingsType.CustomCombo;
                        iCol.FieldName = colsList[i].ColumnName + ".Id";
                    }
                    else if (colsList[i].DataType.Equals("ComboString"))
                    {
                        iCol.Settings = FISettingsType.String;
                        iCol.FieldName = colsList[i].ColumnName + ".Name";
                    }
                    else if (colsList[i].DataType.Equals("CheckBox"))
                        iCol.Settings = FISettingsType.CheckBox;
                    else if (colsList[i].DataType.Equals("Qty"))
                        iCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Amount"))
                        iCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Rate"))
                        iCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Decimal"))
                        iCol.Settings = FISettingsType.Qty;
                    else if (colsList[i].DataType.Equals("Button"))
                        iCol.Settings = FISettingsType.Button;
                    else if (colsList[i].DataType.Equals("Date"))
                        iCol.Settings = FISettingsType.Date;
                    else
                        iCol.Settings = FISettingsType.String;
                    #endregion
                    // A hidden column (IsHidden == 1) always lands in FilterArea. Otherwise Id 0
                    // goes to rows, 1 to columns, 3 to data, and 2, 8, 9 or any other Id to
                    // filter. For example, Id 3 with IsHidden 0 gives DataArea, while Id 3 with
                    // IsHidden 1 gives FilterArea.
                    if ((colsList[i].PivotTypeCMD.Id == 2 || colsList[i].PivotTypeCMD.Id == 9 || colsList[i].PivotTypeCMD.Id == 8) && colsList[i].IsHidden != 1)
                        iCol.Area = DevExpress.Xpf.PivotGrid.FieldArea.FilterArea;
                    else if (colsList[i].PivotTypeCMD.Id == 0 && colsList[i].IsHidden != 1)
                        iCol.Area = DevExpress.Xpf.PivotGrid.FieldArea.RowArea;
                    else if (colsList[i].PivotTypeCMD.Id == 1 && colsList[i].IsHidden != 1)
                        iCol.Area = DevExpress.Xpf.PivotGrid.FieldArea.ColumnArea;
                    else if (colsList[i].PivotTypeCMD.Id == 3 && colsList[i].IsHidden != 1)
                        iCol.Area = DevExpress.Xpf.PivotGrid.FieldArea.DataArea;
                    else
                        iCol.Area = DevExpress.Xpf.PivotGrid.FieldArea.FilterArea;

                    // Keeps the numeric pivot type next to the derived area, and Tag holds the
                    // source metadata so the original column can be recovered from the view
                    // column.
                    iCol.PivotType = Convert.ToInt32(colsList[i].PivotTypeCMD.Id);
                    iCol.Tag = colsList[i];
                    Columns.Add(iCol);
                }
            }
        }
    }

    #region ClassOverrides
    public class DevExpPivotGridControl : DevExpress.Xpf.PivotGrid.PivotGridControl
    {
        public FIReportGridControlViewModel _viewModel;
    }
    public class DXPivotGridField : DevExpress.Xpf.PivotGrid.PivotGridField
    {
        public TalleTor.DataModel.LandevelReportColumnsData data;

        /// <summary>
        /// Starts with an empty metadata object so data is not null before a caller assigns one.
        /// </summary>
        public DXPivotGridField()
        {
            data = new LandevelReportColumnsData();
        }
    }
    public class FieldTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The item must be an FIPivotFieldColumn, or the cast throws. The resource dictionary is
        /// reloaded from the pack URI on every call. The key is the Settings name plus
        /// "ColumnTemplate", so Qty looks up "QtyColumnTemplate".
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FIPivotFieldColumn column = (FIPivotFieldColumn)item;
            System.Windows.ResourceDictionary dictionary = new System.Windows.ResourceDictionary();
            dictionary.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            return (DataTemplate)dictionary[column.Settings.ToString() + "ColumnTemplate"];
        }
    }

    #endregion

    /// <summary>
    /// Plain data holder for one pivot field. For combo columns, FieldName may be a dotted member
    /// path rather than a bare column name.
    /// </summary>
    public class FIPivotFieldColumn
    {
        public string FieldName { get; set; }
        public string Name { get; set; }
        public FISettingsType Settings { get; set; }
        public string Header { get; set; }
        public bool ReadOnly { get; set; }
        public double Width { get; set; }
        public Object Tag { get; set; }
        public DevExpress.Xpf.PivotGrid.FieldArea Area { get; set; }
        public int PivotType { get; set; }
    }
}
