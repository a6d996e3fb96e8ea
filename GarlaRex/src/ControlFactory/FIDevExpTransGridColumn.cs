/*
 * Column types and a template selector for a transaction grid built from
 * TransColumnPropertiesData. The selector loads a XAML resource dictionary on each call and picks
 * a template by a key built from the column's Settings. The decimal column sets its header, width,
 * binding and numeric editor in its constructor. It reads decimal places from the static login
 * session once, so later changes to those settings do not reach columns already built.
 * TotalSummary and TotalCount are called separately, each with the grid, to add footer items under
 * a column.
 */
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using System.Globalization;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.LandevelEnums;
using DevExpress.Data;

namespace GarlaRex.ControlFactory
{
    public class ColumnTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The key is the Settings text plus "ColumnTemplate", so a Settings value that prints as
        /// Text looks up TextColumnTemplate; a missing key makes the indexer return null, and that
        /// null is returned. The item must be a FIGridColumn or the cast throws.
        /// </summary>
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            FIGridColumn column = (FIGridColumn)item;
            var rd = new System.Windows.ResourceDictionary();
            rd.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/FIAdvGridTemplates.xaml", UriKind.RelativeOrAbsolute);
            var template = (System.Windows.DataTemplate)rd[column.Settings.ToString() + "ColumnTemplate"];
            return template;
        }
    }
   /// <summary>
   /// Decimal Column
   /// </summary>
    public class FTransDevExpGridDecimalColumn : GridColumn
    {
        /// <summary>
        /// The numeric editor is chosen by comparing DataType with LandevelDataTypes names. Amount,
        /// Rate and Qty take their decimal places from the signed-in user's session.
        /// </summary>
        public FTransDevExpGridDecimalColumn(TransColumnPropertiesData data)
        {
            // An empty Caption falls back to ColumnName, but a null Caption is not equal to
            // string.Empty and stays as the header.
            this.Header = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            this.FieldName = data.ColumnName;
            // A width of zero or less leaves the grid's default width.
            if (data.Width > 0)
                this.Width = data.Width;
            // FieldName keeps the full dotted name, while the binding path uses only the third
            // segment when there are more than two, e.g. "A.B.C" and "A.B.C.D" both bind to "C",
            // while "A.B" binds to "A.B".
            var splitColumn = data.ColumnName;
            var arrData = splitColumn.Split(new char[] { '.' });
            if (arrData != null && arrData.Count() > 2)
                splitColumn = arrData[2];
            this.ReadOnly = data.IsReadOnly;
            // TwoWay with PropertyChanged pushes each edit to the row object as it is typed rather
            // than when the cell loses focus.
            Binding b = new Binding(splitColumn);
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.Binding = b;
            // Read-only cells get a style from a separate resource dictionary and are skipped by
            // Tab.
            if (data.IsReadOnly)
            {
                var rd = new System.Windows.ResourceDictionary();
                rd.Source = new Uri("pack://application:,,,/GarlaRex;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                CellStyle = (System.Windows.Style)rd["DevExpressDataGridCellReadOnlyStyle"];
                TabStop = false;
            }
            // DataType is compared as a string against the enum names, so the match is
            // case-sensitive; anything not matching Amount, Rate, Qty or Integer falls to the last
            // branch.
            if (data.DataType == LandevelDataTypes.Amount.ToString())
            {
                TextEditSettings textSetting = new TextEditSettings();
                textSetting.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                // Mask and display format are "N" followed by the session's decimal places, so a
                // setting of 3 gives N3.
                textSetting.Mask = "N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
                textSetting.DisplayTextConverter = new ReportAmountConverter();
                textSetting.TextWrapping = System.Windows.TextWrapping.Wrap;
                textSetting.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
                // A newly constructed CultureInfo is writable and not shared, so blanking its
                // group separators affects only this mask: with N2 the mask formats 1234567.5 as
                // 1234567.50 rather than 12,34,567.50.
                CultureInfo ci = new CultureInfo("hi-IN");
                NumberFormatInfo ni = ci.NumberFormat;
                ni.CurrencyGroupSeparator = "";
                ni.NumberGroupSeparator = "";
                textSetting.MaskCulture = ci;
                // With MaskUseAsDisplayFormat the mask also formats the text while the cell is not
                // being edited.
                textSetting.MaskUseAsDisplayFormat = true;
                EditSettings = textSetting;
                EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
            }
            else if (data.DataType == LandevelDataTypes.Rate.ToString())
            {
                TextEditSettings textSetting = new TextEditSettings();
                textSetting.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                textSetting.Mask = "N" + TalleTor.Constants.LoginUserSession._rateDecimalPlaces.ToString();
                textSetting.DisplayTextConverter = new ReportRateConverter();
                textSetting.TextWrapping = System.Windows.TextWrapping.Wrap;
                textSetting.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._rateDecimalPlaces.ToString();
                CultureInfo ci = new CultureInfo("hi-IN");
                NumberFormatInfo ni = ci.NumberFormat;
                ni.CurrencyGroupSeparator = "";
                ni.NumberGroupSeparator = "";
                textSetting.MaskCulture = ci;
                textSetting.MaskUseAsDisplayFormat = true;
                EditSettings = textSetting;
                EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
            }
            else if (data.DataType == LandevelDataTypes.Qty.ToString())
            {
                TextEditSettings textSetting = new TextEditSettings();
                textSetting.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                textSetting.MaskUseAsDisplayFormat = true;
                textSetting.Mask = "N" + TalleTor.Constants.LoginUserSession._qtyDecimalPlaces.ToString();
                // Qty follows the Amount pattern with its own decimal-place setting and converter.
                textSetting.DisplayTextConverter = new ReportQtyConverter();
                textSetting.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._qtyDecimalPlaces.ToString();
                CultureInfo ci = new CultureInfo("hi-IN");
                NumberFormatInfo ni = ci.NumberFormat;
                ni.CurrencyGroupSeparator = "";
                ni.NumberGroupSeparator = "";
                textSetting.MaskCulture = ci;
                textSetting.MaskUseAsDisplayFormat = true;
                textSetting.TextWrapping = System.Windows.TextWrapping.Wrap;
                EditSettings = textSetting;
                EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
            }
            else if (data.DataType == LandevelDataTypes.Integer.ToString())
            {
                TextEditSettings textSetting = new TextEditSettings();
                textSetting.TextWrapping = System.Windows.TextWrapping.Wrap;
                textSetting.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                // Integer values show no decimal places, so 12.7 displays as 13.
                textSetting.Mask = "N0";
                textSetting.DisplayFormat = "N0";
                CultureInfo ci = new CultureInfo("hi-IN");
                NumberFormatInfo ni = ci.NumberFormat;
                ni.CurrencyGroupSeparator = "";
                ni.NumberGroupSeparator = "";
                textSetting.MaskCulture = ci;
                textSetting.MaskUseAsDisplayFormat = true;
                EditSettings = textSetting;
                EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
            }
            else
            {
                // The fallback uses two decimal places, no display converter and the current
                // culture, so group separators may appear here, unlike in the other branches.
                TextEditSettings textSetting = new TextEditSettings();
                textSetting.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric; 
                textSetting.Mask = "N2";
                textSetting.TextWrapping = System.Windows.TextWrapping.Wrap;
                EditSettings = textSetting;
                EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
            }
            // This is set for every DataType and gives the same filter popup behavior as
            // FIDevExpGridColumn.
            this.FilterPopupMode = DevExpress.Xpf.Grid.FilterPopupMode.List;
            this.ShowAllTableValuesInCheckedFilterPopup = DevExpress.Utils.DefaultBoolean.False;

        }
        /// <summary>
        /// Adds a Sum footer only when dataType is exactly "Qty" or "Amount"; other types add
        /// nothing, and a null dataType throws. The sum shows under the column it totals, formatted
        /// with the session's decimal places for that type.
        /// </summary>
        public void TotalSummary(TransDevExpGridControl gc, string colName, string dataType)
        {
            if (dataType.Equals("Qty") || dataType.Equals("Amount"))
            {
                DevExpGridSummaryItem totalSummary = new DevExpGridSummaryItem();
                totalSummary.SummaryType = SummaryItemType.Sum;
                totalSummary.FieldName = colName;
                totalSummary.ShowInColumn = colName;
                if (dataType == LandevelDataTypes.Amount.ToString())
                {
                    totalSummary.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
                }
                else if (dataType == LandevelDataTypes.Qty.ToString())
                {
                    totalSummary.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._qtyDecimalPlaces.ToString();
                }
                // Each call appends a new item, so calling twice for one column gives two sums.
                gc.TotalSummary.Add(totalSummary);
            }
        }

        /// <summary>
        /// Adds a Count footer for any dataType, which is never read; like TotalSummary, each call
        /// appends another item.
        /// </summary>
        public void TotalCount(TransDevExpGridControl gc, string colName, string dataType)
        {
            DevExpGridSummaryItem totalSummary = new DevExpGridSummaryItem();
            totalSummary.SummaryType = SummaryItemType.Count;
            totalSummary.FieldName = colName;
            totalSummary.ShowInColumn = colName;
            gc.TotalSummary.Add(totalSummary);
        }
    }
    /// <summary>
    /// Text Column
    /// </summary>
    public class FTransDevExpGridTextColumn : GridColumn
    {
        /// <summary>
        /// Sets nothing, so this column keeps the GridColumn defaults, including the default filter
        /// popup.
        /// </summary>
        public FTransDevExpGridTextColumn()
        {
            
        }
    }
}
