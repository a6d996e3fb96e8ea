/*
 * FIDevExpCheckEdit is a check box that, when changed, writes its true or false value into one
 * boolean grid column for every visible row of the parent grid. It also hands each of those rows
 * to that column's control logic. Two multi-value converters turn a selection collection plus the
 * grid view model into the check box's checked and three-state values. FIDevExpGridButton labels a
 * grid-cell button from its column's properties and routes its clicks to that column's button
 * handler.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.Xpf.Grid;
using GarlaRex.Rules;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using GarlaRex;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.CheckEdit
    /// </summary>
    public class FIDevExpCheckEdit : CheckEdit
    {
        public FIDevExpCheckEdit()
        {
            
            this.EditValueChanged += new EditValueChangedEventHandler(FIDevExpCheckEdit_EditValueChanged);
        }
       /// <summary>
       /// Resolves the column from the data context text, then copies the new checked state into
       /// that column for each visible row. Nothing happens unless the Tag holds the grid view
       /// model, its Source has at least one row, a matching column is found, and that column's
       /// properties do not set DoNotEnableHeaderCheckBox.
       /// </summary>
       void FIDevExpCheckEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FIDevExpCheckEdit _CheckedEdit = sender as FIDevExpCheckEdit;
            if (_CheckedEdit != null)
            {
                string colHeader = string.Empty;
                if (_CheckedEdit.DataContext != null)
                {
                    colHeader = _CheckedEdit.DataContext.ToString();
                    if (_CheckedEdit.Tag != null && _CheckedEdit.Tag is FIAdvGridControlViewModel)
                    {
                        string colName = string.Empty;
                        // A null new value, as in the indeterminate state of a three-state check
                        // box, stops processing before any row is touched.
                        if (e.NewValue == null)
                        {
                            return;
                        }
                        FIAdvGridControlViewModel vm = _CheckedEdit.Tag as FIAdvGridControlViewModel;
                        if (vm != null && vm.Source != null && vm.Source.Count > 0)
                        {
                            IFControls _FControl = null;
                            TransColumnPropertiesData _TransColumnProperties = null;
                            if (vm.Columns != null)
                            {
                                // The lookup first matches FieldName against the data context text
                                // and falls back to Header only when no FieldName matches. The
                                // first match wins, so with duplicate names the earlier column is
                                // used.
                                List<FIGridColumn> _column = vm.Columns.Where(x => x.FieldName.Equals(colHeader)).ToList();
                                if (_column != null && _column.Count == 0)
                                     _column = vm.Columns.Where(x => x.Header.Equals(colHeader)).ToList();
                                if(_column!=null && _column.Count > 0)
                                {
                                    // The column Tag supplies the properties record, and its
                                    // ColumnName, not the header text, is the key used for the
                                    // cell writes and value lookups below.
                                    _TransColumnProperties = _column[0].Tag as TransColumnPropertiesData;
                                    if (_TransColumnProperties != null)
                                        colName = _TransColumnProperties.ColumnName;
                                }
                            }
                            
                            if(_TransColumnProperties != null && !_TransColumnProperties.DoNotEnableHeaderCheckBox)
                            {
                                // The per-column control object is read from the first source row
                                // only and reused for every row. If none is found, cells are still
                                // set but CheckBoxProcess is never called.
                                FTransDynamicData _cts = vm.Source[0];
                                if (_cts != null)
                                {
                                    FTransValuesData _v = _cts.GetValue(colName);
                                    if (_v != null)
                                        _FControl = _v.IFControls as IFControls;
                                }
                                if (vm._ParentGC != null)
                                {
                                    // The cast expects the new value to be a bool once null has
                                    // been ruled out.
                                    bool _isChecked = (bool)e.NewValue;
                                    if (!_isChecked)
                                    {
                                        // Only visible rows are walked, each visible index being
                                        // turned into a row handle, so rows hidden by filtering
                                        // keep their values. For example, with 5 source rows and 3
                                        // passing the filter, unchecking clears 3 cells.
                                        for (int i = 0; i < vm._ParentGC.VisibleRowCount; i++)
                                        {
                                            int rowhandle = vm._ParentGC.GetRowHandleByVisibleIndex(i);
                                            // Each row is written, then refreshed so the grid
                                            // shows the new value, and then passed as its
                                            // FTransDynamicData to CheckBoxProcess along with the
                                            // sender and the column properties.
                                            vm._ParentGC.SetCellValue(rowhandle, colName, false);
                                            vm._ParentGC.RefreshRow(rowhandle);
                                            FTransDynamicData _ftrans = vm._ParentGC.GetRow(rowhandle) as FTransDynamicData;
                                            if (_FControl != null && _TransColumnProperties != null && _ftrans != null)
                                                _FControl.CheckBoxProcess(sender, _TransColumnProperties, _ftrans);
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < vm._ParentGC.VisibleRowCount; i++)
                                        {
                                            int rowhandle = vm._ParentGC.GetRowHandleByVisibleIndex(i);
                                            vm._ParentGC.SetCellValue(rowhandle, colName, true);
                                            vm._ParentGC.RefreshRow(rowhandle);
                                            FTransDynamicData _ftrans = vm._ParentGC.GetRow(rowhandle) as FTransDynamicData;
                                            if (_FControl != null && _TransColumnProperties != null && _ftrans != null)
                                                _FControl.CheckBoxProcess(sender, _TransColumnProperties, _ftrans);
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

#region *****Multi Values & Converters*****
namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Computes the checked state from a selection collection in values[0] and the grid view model
    /// in values[1], so the array needs at least two entries. It returns false when either is
    /// absent or of another type, or when the selection is empty. It returns true when the
    /// selection count equals Source.Count, and null otherwise; for example, 2 selected of 5 gives
    /// null, shown as indeterminate.
    /// </summary>
    public class CollectionToIsCheckedConverter : IMultiValueConverter
    {
        /// <summary>
        /// Holds the view model from the most recent Convert call; each call overwrites it, with
        /// null when values[1] is not that type.
        /// </summary>
        public FIAdvGridControlViewModel dataContext;
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ICollection selectedEmployees = values[0] as ICollection;
           dataContext = values[1] as FIAdvGridControlViewModel;
            if (selectedEmployees == null || dataContext == null)
                return false;

            if (selectedEmployees.Count == 0)
                return false;

            if (selectedEmployees.Count == dataContext.Source.Count)
                return true;

            return null;
        }

        public object[] ConvertBack(object value,
            Type[] targetType,
            object parameter,
            CultureInfo culture)
        {
            object firstValue = "";
            object secondValue = "";
            return new object[] { firstValue, secondValue };
        }
    }
}
namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Returns true only for a partial selection, so the check box is three-state exactly when the
    /// companion converter yields null. For example, 2 of 5 gives true, while 0 of 5 or 5 of 5 give
    /// false.
    /// </summary>
    public class CollectionToIsThreeStateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ICollection selectedEmployees = values[0] as ICollection;
            FIAdvGridControlViewModel dataContext = values[1] as FIAdvGridControlViewModel;
            if (selectedEmployees == null || dataContext == null)
                return false;

            if (selectedEmployees.Count == 0 || selectedEmployees.Count == dataContext.Source.Count)
                return false;

            return true;
        }

        public object[] ConvertBack(object value,
            Type[] targetType,
            object parameter,
            CultureInfo culture)
        {
            object firstValue = "";
            object secondValue = "";
            return new object[] { firstValue, secondValue };
        }
    }
}
#endregion

namespace GarlaRex.ControlFactory
{
    public class FIDevExpGridButton : Button
    {
        public FIDevExpGridButton()
            : base()
        {
            this.Click += new RoutedEventHandler(FIDevExpGridButton_Click);
            this.Loaded += new RoutedEventHandler(FIDevExpGridButton_Loaded);
        }

        /// <summary>
        /// Sets the button text from the column's properties: the Caption, or the ColumnName when
        /// Caption is exactly an empty string.
        /// </summary>
        void FIDevExpGridButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button _btn = sender as Button;
            if(_btn != null)
            {
                DevExpress.Xpf.Grid.EditGridCellData _EditGridCellData = _btn.DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                if(_EditGridCellData != null && _EditGridCellData.Column.Tag != null && _EditGridCellData.Column.Tag is TransColumnPropertiesData)
                {
                    TransColumnPropertiesData _transColumnProperties = _EditGridCellData.Column.Tag as TransColumnPropertiesData;
                    
                    if(_transColumnProperties != null)
                    {
                        _btn.Content = _transColumnProperties.Caption == string.Empty ? _transColumnProperties.ColumnName : _transColumnProperties.Caption;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the row item and the column properties through the cell's data context and looks
        /// up that column's value object in the row. It then calls ButtonProcess on the value
        /// object's control, passing the button, the properties and the row.
        /// </summary>
        void FIDevExpGridButton_Click(object sender, RoutedEventArgs e)
        {
            Button _btn = sender as Button;
            if(_btn != null)
            {
                FTransDynamicData item = null;
                DevExpress.Xpf.Grid.EditGridCellData _griddata = _btn.DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                if(_griddata != null && _griddata.RowData != null && _griddata.RowData.Row != null)
                {
                    item = _griddata.RowData.Row as FTransDynamicData;
                    TransColumnPropertiesData _propertyData = null;
                    if (_griddata.Column.Tag != null && _griddata.Column.Tag is TransColumnPropertiesData)
                    {
                        _propertyData = _griddata.Column.Tag as TransColumnPropertiesData;
                    }
                    if(item != null && _propertyData != null)
                    {
                        FTransValuesData _valData = item.GetValue(_propertyData.ColumnName);
                        if(_valData.IFControls != null && _valData.IFControls is IFControls)
                        {
                            (_valData.IFControls as IFControls).ButtonProcess(sender, _propertyData, item);
                        }
                    }
                }
            }
        }
    }
}
