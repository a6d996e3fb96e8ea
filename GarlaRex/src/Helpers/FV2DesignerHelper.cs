/*
 * Helpers for entry screens driven by column metadata. They move keyboard focus to the first
 * editable field, read the active cell of a DevExpress grid, build rows of default values and
 * convert typed values into the form used for filling. The focus helpers take transaction or
 * master column arrays, filter them by address and pass the remaining columns to the matching
 * FirstControlFocus. The default-row builders call GetDefaultValue for each entry, while
 * GetValueForFilling works the other way, turning a typed value back into an Id, number, date,
 * flag or text. The read-only helpers pick cells by edit category and then disable or restyle the
 * matching control or grid column, and ApplyStyle supplies the look for text columns.
 */
using DevExpress.Xpf.Editors;
using GarlaRex.FIMasters;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.Helpers
{
    public struct FV2DesignerHelper
    {
        /// <summary>
        /// Keeps only the columns whose Address equals the given one, in their array order, and
        /// focuses the first eligible control among them. A null array or no match does nothing,
        /// and every column must have a non-null Address for the comparison.
        /// </summary>
        public void FirstControlFocusByAddress(TransColumnPropertiesData[] headerColsList, string address)
        {
            if (headerColsList != null)
            {
                var headerList = headerColsList.Where(x => x.Address.Equals(address)).ToList();

                if (headerList != null)
                {
                    if (headerList.Count > 0)
                    {
                        FirstControlFocus(headerList.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same address filtering as the transaction overload to master column
        /// properties.
        /// </summary>
        public void FirstControlFocusByAddress(FMstColumnPropertiesData[] headerColsList, string address)
        {
            if (headerColsList != null)
            {
                var headerList = headerColsList.Where(x => x.Address.Equals(address)).ToList();

                if (headerList != null)
                {
                    if (headerList.Count > 0)
                    {
                        FirstControlFocus(headerList.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Scans columns in array order and stops at the first one that is visible, editable, not
        /// of type Date, Button or CheckBox, and has a non-null Element. Every column reached must
        /// have a non-null DataType. For example, the columns [hidden TextBox, Date, editable
        /// ComboBox, TextBox] end the scan at the ComboBox.
        /// </summary>
        public void FirstControlFocus(TransColumnPropertiesData[] headerColsList)
        {
            if (headerColsList != null)
            {
                for (int i = 0; i < headerColsList.Count(); i++)
                {
                    if (headerColsList[i].IsHidden == false && headerColsList[i].IsReadOnly == false)
                    {
                        if (headerColsList[i].DataType.Equals("Date") == false && headerColsList[i].DataType.Equals("Button") == false && headerColsList[i].DataType.Equals("CheckBox") == false)
                        {
                            if (headerColsList[i].Element != null)
                            {
                                var element = (headerColsList[i].Element as UIElement);

                                if (element != null)
                                {
                                    // Focus is requested only when the element is one of these
                                    // five control types, and the first matching type wins.
                                    if (element is System.Windows.Controls.ComboBox)
                                    {
                                        (element as System.Windows.Controls.ComboBox).Focus();
                                    }
                                    else if (element is System.Windows.Controls.DatePicker)
                                    {
                                        (element as System.Windows.Controls.DatePicker).Focus();
                                    }
                                    else if (element is System.Windows.Controls.TextBox)
                                    {
                                        (element as System.Windows.Controls.TextBox).Focus();
                                    }
                                    else if (element is DevExpress.Xpf.Editors.TextEdit)
                                    {
                                        (element as DevExpress.Xpf.Editors.TextEdit).Focus();
                                    }
                                    else if (element is DevExpress.Xpf.Editors.ComboBoxEdit)
                                    {
                                        (element as DevExpress.Xpf.Editors.ComboBoxEdit).Focus();
                                    }
                                }

                                // This break sits outside the type checks, so the first candidate
                                // column with an element ends the loop even if its element got no
                                // focus, and later columns are never tried.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Master-column counterpart of the method above, with identical selection rules and the
        /// same early stop at the first candidate that has an element.
        /// </summary>
        public void FirstControlFocus(FMstColumnPropertiesData[] headerColsList)
        {
            if (headerColsList != null)
            {
                for (int i = 0; i < headerColsList.Count(); i++)
                {
                    if (headerColsList[i].IsHidden == false && headerColsList[i].IsReadOnly == false)
                    {
                        if (headerColsList[i].DataType.Equals("Date") == false && headerColsList[i].DataType.Equals("Button") == false && headerColsList[i].DataType.Equals("CheckBox") == false)
                        {
                            if (headerColsList[i].Element != null)
                            {
                                var element = (headerColsList[i].Element as UIElement);

                                if (element != null)
                                {
                                    if (element is System.Windows.Controls.ComboBox)
                                    {
                                        (element as System.Windows.Controls.ComboBox).Focus();
                                    }
                                    else if (element is System.Windows.Controls.DatePicker)
                                    {
                                        (element as System.Windows.Controls.DatePicker).Focus();
                                    }
                                    else if (element is System.Windows.Controls.TextBox)
                                    {
                                        (element as System.Windows.Controls.TextBox).Focus();
                                    }
                                    else if (element is DevExpress.Xpf.Editors.TextEdit)
                                    {
                                        (element as DevExpress.Xpf.Editors.TextEdit).Focus();
                                    }
                                    else if (element is DevExpress.Xpf.Editors.ComboBoxEdit)
                                    {
                                        (element as DevExpress.Xpf.Editors.ComboBoxEdit).Focus();
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current cell of a DevExpress grid that was the last focused element. The
        /// column's Tag must hold a TransColumnPropertiesData and the current item must be an
        /// FTransDynamicData, and the cell value is then looked up by ColumnName. When that value
        /// exists, parameters[0], [1] and [2] receive the grid, the column data and the row, so
        /// callers must pass at least three slots. These slots are filled even when the method then
        /// returns false.
        /// </summary>
        public bool GetDevExpGridControlValues(object LastUIElement, params object[] parameters)
        {
            if (LastUIElement is DevExpress.Xpf.Grid.GridControl)
            {
                var devExpGrid = LastUIElement as DevExpress.Xpf.Grid.GridControl;

                if (devExpGrid.CurrentColumn != null && devExpGrid.CurrentColumn.Tag != null)
                {
                    if (devExpGrid.CurrentItem != null)
                    {
                        FTransDynamicData rowData = devExpGrid.CurrentItem as FTransDynamicData;

                        if (rowData != null)
                        {
                            TransColumnPropertiesData colData = devExpGrid.CurrentColumn.Tag as TransColumnPropertiesData;

                            if (colData != null)
                            {
                                FTransValuesData valueData = rowData.GetValue(colData.ColumnName);

                                if (valueData != null)
                                {
                                    parameters[0] = devExpGrid;
                                    parameters[1] = colData;
                                    parameters[2] = rowData;

                                    // This is a reference comparison. Two separately boxed equal
                                    // numbers count as changed, while one object held in both
                                    // fields counts as unchanged, which is what the inbound assign
                                    // helpers leave behind because they set OldTValue to TValue.
                                    if (valueData != null && !object.ReferenceEquals(valueData.TValue, valueData.OldTValue))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new dictionary with the same keys, in enumeration order, each mapped to a new
        /// FTransValuesData. Its TValue comes from GetDefaultValue, and its data type, element,
        /// group, required flag, inbound function settings, IF controls and tab name come from the
        /// source entry. OldTValue is not set here. bodyDict and every value in it must be
        /// non-null.
        /// </summary>
        public Dictionary<string, FTransValuesData> GetDefaultDictionary(Dictionary<string, FTransValuesData> bodyDict)
        {
            Dictionary<string, FTransValuesData> _MyDictCloned = new Dictionary<string, FTransValuesData>();

            for (int j = 0; j < bodyDict.Count; j++)
            {
                KeyValuePair<string, FTransValuesData> pair = bodyDict.ElementAt(j);
                // Each key gets its own new value object, so setting TValue on the default row
                // does not change the source entries.
                _MyDictCloned.Add(pair.Key, new FTransValuesData
                {
                    TValue = GetDefaultValue(pair.Value.CommonMst, pair.Value.DataType),
                    DataType = pair.Value.DataType,
                    Element = pair.Value.Element,
                    MstTypeGroup = pair.Value.MstTypeGroup,
                    isRequired = pair.Value.isRequired,
                    InboundColFunParameters = pair.Value.InboundColFunParameters,
                    InboundColFunCode = pair.Value.InboundColFunCode,
                    InboundColFunName = pair.Value.InboundColFunName,
                    IFControls = pair.Value.IFControls,
                    TabName = pair.Value.TabName
                });
            }

            return _MyDictCloned;
        }

        /// <summary>
        /// Master-data version of the builder above, producing FMstValuesData entries and carrying
        /// over the same fields.
        /// </summary>
        public Dictionary<string, FMstValuesData> GetDefaultDictionary(Dictionary<string, FMstValuesData> bodyDict)
        {
            Dictionary<string, FMstValuesData> _MyDictCloned = new Dictionary<string, FMstValuesData>();

            for (int j = 0; j < bodyDict.Count; j++)
            {
                KeyValuePair<string, FMstValuesData> pair = bodyDict.ElementAt(j);
                _MyDictCloned.Add(pair.Key, new FMstValuesData
                {
                    TValue = GetDefaultValue(pair.Value.CommonMst, pair.Value.DataType),
                    DataType = pair.Value.DataType,
                    Element = pair.Value.Element,
                    MstTypeGroup = pair.Value.MstTypeGroup,
                    isRequired = pair.Value.isRequired,
                    InboundColFunParameters = pair.Value.InboundColFunParameters,
                    InboundColFunCode = pair.Value.InboundColFunCode,
                    InboundColFunName = pair.Value.InboundColFunName,
                    IFControls = pair.Value.IFControls,
                    TabName = pair.Value.TabName
                });
            }

            return _MyDictCloned;
        }

        /// <summary>
        /// Chooses a starting value from the column's CommonMstData according to its data type
        /// name. cmd may be null only for String and unlisted types, because every other case reads
        /// cmd.Id or cmd.Name directly.
        /// </summary>
        public object GetDefaultValue(CommonMstData cmd, string dataType)
        {
            switch (dataType)
            {
                case "String":
                    if (cmd != null && !String.IsNullOrEmpty(cmd.Name))
                    {
                        return cmd.Name;
                    }

                    return String.Empty;

                // Combo types keep cmd itself when its Id is positive. An Id of 0 or less yields a
                // new, empty CommonMstData instead.
                case "ComboString":
                    return cmd.Id > 0 ? cmd : new CommonMstData();

                case "Combo":
                case "CustomCombo":
                    return cmd.Id > 0 ? cmd : new CommonMstData();

                // Only the exact text "1" gives true. "0", "true" and an empty Name all give
                // false.
                case "CheckBox":
                    if (cmd.Name.Equals("1"))
                        return true;
                    else
                        return false;

                // Dates default to the current time unless the session's _approval value is 1. In
                // that case the switch breaks and the method returns null.
                case "Date":
                    if (TalleTor.Constants.LoginUserSession._approval != 1)
                        return DateTime.Now;

                    break;

                // All numeric types, Int included, default to a decimal. TryParse leaves d at 0 on
                // failure, so Name "12.50" gives 12.50m and "abc" gives 0m.
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    if (!string.IsNullOrEmpty(cmd.Name))
                    {
                        decimal d = 0;
                        decimal.TryParse(cmd.Name, out d);

                        return d;
                    }
                    else
                    {
                        return 0m;
                    }
                // Any unlisted data type defaults to an empty string.
                default: return String.Empty;
            }

            // Reached only from the Date case when _approval is 1.
            return null;
        }

        /// <summary>
        /// Converts a typed field value into the form used when filling, the reverse direction of
        /// GetDefaultValue. Return types differ by case: a string Id, a decimal or int number, the
        /// helper's date result, 1 or 0 for check boxes, and text otherwise.
        /// </summary>
        public object GetValueForFilling(string dataType, object value)
        {
            switch (dataType)
            {
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                case "ImportString":

                    // A null combo value returns the integer 0, and a CommonMstData returns its Id
                    // as text, so Id 5 gives "5". Any other non-null object breaks out to the
                    // empty string at the end.
                    if (value != null)
                    {
                        var cmdData = value as CommonMstData;

                        if (cmdData != null)
                            return cmdData.Id.ToString();
                    }
                    else
                    {
                        return 0;
                    }

                    break;

                case "Decimal":
                case "Amount":
                case "Rate":
                case "Qty":
                    if (value != null)
                    {
                        return new GetValuesOfDict().GetDecimalResultOfMember(value);
                    }

                    return 0;

                case "Int":
                    if (value != null)
                    {
                        return new GetValuesOfDict().GetIntResultOfMember(value);
                    }

                    return 0;

                // A null date becomes the current DateTime itself rather than going through the
                // date helper.
                case "Date":
                    if (value != null)
                    {
                        return new GetValuesOfDict().GetDateyyyyMMddOfMember(value);
                    }

                    return DateTime.Now;

                // The helper's boolean result becomes 1 for true and 0 for false.
                case "CheckBox":
                    if (value != null)
                    {
                        return Convert.ToInt32(new GetValuesOfDict().GetBooleanResultOfMember(value));
                    }

                    return 0;

                default:
                    if (value != null)
                        return value.ToString();
                    else
                        return string.Empty;
            }

            // Reached only from the combo case when the value is not a CommonMstData.
            return string.Empty;
        }

        /// <summary>
        /// Disables the control or grid column bound to one cell when its column's edit category
        /// falls under the requested mode. Inventory locks Both and Inventory columns, Financial
        /// locks Financial and Both, and InventoryFinancial locks all three. Any other mode string,
        /// or null, leaves the cell editable. Categories are compared with the enum member names,
        /// so EditCatogery must hold that exact text.
        /// </summary>
        public void MakeReadOnlyInventoryAndFinancialColumns(TransColumnPropertiesData colData, FTransDynamicData rowData, string editPosibilities)
        {
            if (editPosibilities != null)
            {
                switch (editPosibilities)
                {
                    case "Inventory":
                        if (colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Both.ToString()) || colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Inventory.ToString()))
                        {
                            // The element to lock comes from the row's value data, not from
                            // colData, so a row with no value for the column is left unchanged.
                            var valueData = rowData.GetValue(colData.ColumnName);

                            if (valueData != null && valueData.Element != null)
                            {
                                GetUIElementAndSetReadOnly(valueData.Element);
                            }
                        }
                        break;

                    case "Financial":
                        if (colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Financial.ToString()) || colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Both.ToString()))
                        {
                            var valueData = rowData.GetValue(colData.ColumnName);

                            if (valueData != null && valueData.Element != null)
                            {
                                GetUIElementAndSetReadOnly(valueData.Element);
                            }
                        }
                        break;

                    case "InventoryFinancial":
                        if (colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Both.ToString()) || colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Inventory.ToString()) || colData.EditCatogery.Equals(TalleTor.LandevelEnums.EditCatogery.Financial.ToString()))
                        {
                            var valueData = rowData.GetValue(colData.ColumnName);

                            if (valueData != null && valueData.Element != null)
                            {
                                GetUIElementAndSetReadOnly(valueData.Element);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the read-only state that fits the object's type, testing in this order. Any
        /// UIElement is disabled, and a DataGrid template column is marked read-only. A DataGrid
        /// text column is marked read-only and restyled, and a DevExpress GridColumn is marked
        /// read-only, given the read-only cell style and taken out of tab order. Objects of any
        /// other type are ignored.
        /// </summary>
        public void GetUIElementAndSetReadOnly(object obj)
        {
            if (obj != null)
            {
                if (obj is UIElement)
                {
                    var element = obj as UIElement;

                    if (element != null)
                    {
                        element.IsEnabled = false;
                    }
                }
               else if (obj is DataGridTemplateColumn)
                {
                    var element = obj as DataGridTemplateColumn;

                    if (element != null)
                    {
                        element.IsReadOnly = true;
                    }
                }
                else if (obj is DataGridTextColumn)
                {
                    var element = obj as DataGridTextColumn;

                    if (element != null)
                    {
                        element.IsReadOnly = true;
                        //For Grid Styling
                        element.ElementStyle = ApplyStyle();
                    }
                }
                else if (obj is DevExpress.Xpf.Grid.GridColumn)
                {
                    var element = obj as DevExpress.Xpf.Grid.GridColumn;

                    if (element != null)
                    {
                        element.ReadOnly = true;
                        // A new ResourceDictionary is loaded from this pack URI on every call. The
                        // key DevExpressDataGridCellReadOnlyStyle must exist in that XAML, because
                        // a missing key makes the cast yield a null style.
                        var ResourceDictionary = new ResourceDictionary();
                        ResourceDictionary.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                        element.CellStyle = (System.Windows.Style)ResourceDictionary["DevExpressDataGridCellReadOnlyStyle"];

                        // Turning TabStop off keeps Tab navigation from stopping on a column that
                        // can no longer be edited.
                        element.TabStop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new TextBlock style with black text and a vertical gradient background,
        /// LightGray at top and bottom and AliceBlue in the middle. The points (0,0) to (0,1) run
        /// the gradient top to bottom in relative coordinates, and each stop's offset, 0.0, 0.5 or
        /// 1.0, sets its position.
        /// </summary>
        public Style ApplyStyle()
        {
            LinearGradientBrush linearBrush = new LinearGradientBrush();
            linearBrush.StartPoint = new Point(0, 0);
            linearBrush.EndPoint = new Point(0, 1);
            linearBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1.0));
            linearBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.50));
            linearBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0.0));

            Setter backGroundSetter = new Setter();
            backGroundSetter.Property = System.Windows.Controls.TextBlock.BackgroundProperty;
            backGroundSetter.Value = linearBrush;

            Setter foregroundSetter = new Setter();
            foregroundSetter.Property = System.Windows.Controls.TextBlock.ForegroundProperty;
            foregroundSetter.Value = Brushes.Black;

            Style backGroundStyle = new Style(typeof(System.Windows.Controls.TextBlock));
            backGroundStyle.Setters.Add(backGroundSetter);
            backGroundStyle.Setters.Add(foregroundSetter);

            return backGroundStyle;
        }
    }
}
