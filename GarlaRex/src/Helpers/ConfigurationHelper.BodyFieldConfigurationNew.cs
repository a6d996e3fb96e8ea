/*
 * Applies an XML body configuration to the columns of an entry DataGrid and to its footer grid.
 * ApplyingAdvancedBodyConfigurationNew walks the body columns in order and pairs each with the
 * footer column at the same index. It passes the first XML element whose ColumnName matches the
 * column header to ApplyBodyFieldConfigurationNew, and sends unmatched columns to
 * ApplyingMasterCaptionToTheBodyComboBoxValues instead. ApplyBodyFieldConfigurationNew reads the
 * column's ConfigTypeId and hands multi-text and multi-template columns to their own binders. It
 * then sets combo group data, caption, width, visibility, read-only styling and the required
 * marker. Required columns go into the caller's dictionary, keyed by column name, which is passed
 * by reference through both calls.
 */
using DevExpress.Xpf.Charts;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region

        /// <summary>
        /// Rebinds the editing TextBox of a multi-template column for each BndMemDataTypeData child
        /// that has a ColumnName, and picks a value converter from its BndMemDataTypeId. When that
        /// child has Total set, it also rebinds the footer column and gives it the same converter
        /// type. Only an editing template that produces a TextBox is handled; any other editor
        /// type, or a column with no editing template, is left as it was.
        /// </summary>
        private void ApplyColumnTypeForMultiTemplateColumn(XElement bodyXElement, DataGridColumn col,DataGridColumn footerCol)
        {
            // Every exception is caught and discarded, for example a non-numeric BndMemDataTypeId,
            // or a footer column that is not an EntryDataGridAmountColumn when Total is set. A
            // failure therefore stops processing silently and keeps any changes already made for
            // earlier nodes.
            try
            {
                if (bodyXElement.HasElements)
                {
                    // Children are processed in document order, and each later match loads and
                    // replaces the template built by the one before. The last node that gets
                    // through decides the editing binding.
                    foreach (var node in bodyXElement.Elements())
                    {
                        if (node.Name.ToString().Equals("BndMemDataTypeData"))
                        {
                            if (node.Attribute("ColumnName") != null)
                            {

                                // Only CellEditingTemplate is rebuilt; the display CellTemplate is
                                // never touched, so the non-editing cell keeps whatever it showed
                                // before.
                                DataGridTemplateColumn templateCol = col as DataGridTemplateColumn;
                                if (templateCol != null)
                                {
                                    if (templateCol.CellEditingTemplate != null)
                                    {
                                        // The loaded element is used only to check that the
                                        // template yields a TextBox and to take its runtime type,
                                        // so a TextBox subclass is rebuilt as that same subclass.
                                        UIElement element = templateCol.CellEditingTemplate.LoadContent() as UIElement;
                                        if (element != null && element is TextBox)
                                        {
                                            TextBox textBox = element as TextBox;

                                            if (textBox != null)
                                            {
                                                
                                                // Setting binding
                                                string entityroperties = node.Attribute("ColumnName").Value;
                                                // The path is the node's ColumnName. TwoWay with
                                                // PropertyChanged pushes each keystroke back to the
                                                // row's property instead of waiting for the editor
                                                // to lose focus.
                                                Binding bnd = new Binding(entityroperties);
                                                bnd.Mode = BindingMode.TwoWay;
                                                bnd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                                                // The id is stored on the column as well, so it
                                                // outlives this call. Convert.ToInt32 throws on a
                                                // non-numeric value, and the outer catch swallows
                                                // that before the template is replaced.
                                                if (node.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    (col as  EntryDataGridMultiTemplateColumn).BndMemDataTypeId = Convert.ToInt32(node.Attribute("BndMemDataTypeId").Value);
                                                }

                                                // Ids 3, 4 and 5 pick the amount, quantity and rate
                                                // converters; for example, BndMemDataTypeId="4"
                                                // gives QtyConverter. Any other id, such as 1,
                                                // leaves the binding with no converter.
                                                if (node.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 3)
                                                    {
                                                        bnd.Converter = new AmountConverter();
                                                    }
                                                    else if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 4)
                                                    {
                                                        bnd.Converter = new QtyConverter();
                                                    }

                                                    else if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 5)
                                                    {
                                                        bnd.Converter = new RateConverter();
                                                    }
                                                }

                                                // Applying binding. The loaded TextBox is only a
                                                // copy, so the binding goes into a new editing
                                                // template that every editing cell loads from.
                                                FrameworkElementFactory textBoxFactory = new FrameworkElementFactory(textBox.GetType());
                                                // Only the Text binding is set on the factory, so
                                                // properties set locally inside the old template are
                                                // not carried into the new one.
                                                textBoxFactory.SetBinding(TextBox.TextProperty, bnd);
                                                DataTemplate editingTemplate = new DataTemplate();
                                                editingTemplate.VisualTree = textBoxFactory;
                                                templateCol.CellEditingTemplate = editingTemplate;

                                                // Setting footer/Total here

                                                if (node.Attribute("Total") != null && node.Attribute("Total").Value == "true")
                                                {
                                                    // Total must be exactly the lowercase string true;
                                                    // "True" or "1" skip this block. The footer path
                                                    // comes from the member name
                                                    // ImportHelper.GetBindingMember reports for the
                                                    // footer column, not from the body's ColumnName, so
                                                    // the total keeps its own source property.
                                                    string actualPropertiesName = new ImportHelper().GetBindingMember(footerCol).Name;

                                                    // Setting binding
                                                    Binding bndNew = new Binding(actualPropertiesName);
                                                    bndNew.Mode = BindingMode.TwoWay;
                                                    bndNew.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                                                    (footerCol as EntryDataGridAmountColumn).Binding = bndNew;

                                                    // The converter is set after the binding has been
                                                    // handed to the footer column. It follows the same
                                                    // id-to-converter mapping as the editing binding, so
                                                    // the body cell and the footer total use the same
                                                    // converter type.
                                                    if (node.Attribute("BndMemDataTypeId") != null)
                                                    {
                                                        if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 3)
                                                        {
                                                            bndNew.Converter = new AmountConverter();
                                                        }
                                                        else if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 4)
                                                        {
                                                            bndNew.Converter = new QtyConverter();
                                                        }

                                                        else if ((col as EntryDataGridMultiTemplateColumn).BndMemDataTypeId == 5)
                                                        {
                                                            bndNew.Converter = new RateConverter();
                                                        }
                                                    }

                                                }


                                                // Apply binding ends

                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion


        
/// <summary>
/// Columns are paired with footer columns only by position, so the footer grid must list its
/// columns in body order; body columns beyond the footer's count get a null footer column. When
/// bodyXElement is null or has no children, every column gets only the master caption handling.
/// ApplyBodyFieldConfigurationNew replaces headers with configured captions, so a second pass would
/// match elements against those captions rather than the original headers.
/// </summary>
public void ApplyingAdvancedBodyConfigurationNew(DataGrid dgBody, DataGrid dgFooter, WrapPanel starWrapPanel, XElement bodyXElement, ref Dictionary<string, string> userRequiredDict)
{
    
    // Shared position counter: body column 0 pairs with dgFooter.Columns[0], body column 3 with
    // dgFooter.Columns[3], and so on.
    var bodyColIndexer = 0;
    foreach (var dgBodyColumn in dgBody.Columns)
    {
        DataGridColumn dgFooterCol = null;
        if (dgFooter != null)
        {
            if (bodyColIndexer < dgFooter.Columns.Count)
            {
                dgFooterCol = dgFooter.Columns[bodyColIndexer];
            }
        }

        if (bodyXElement != null && bodyXElement.HasElements)
        {
            // Every child element must carry a ColumnName attribute, since .Value is read without
            // a null check. The comparison is ordinal and case-sensitive, so a header "Qty" does
            // not match ColumnName "qty". When the XML repeats a name, only the first element is
            // used.
            var aList = bodyXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(dgBodyColumn.Header.ToString())).ToList();
            if (aList != null && aList.Count > 0)
            {
                Label StarLabeldgBodyColumn = null;
                var starlableColumnName = string.Empty;
                if (starWrapPanel != null)
                {
                    // The label and column name are looked up only when a star panel is given.
                    // Without a panel, or with no label found, columnName stays empty and lbl
                    // stays null, which skips the required marker in the general branch of
                    // ApplyBodyFieldConfigurationNew.
                    StarLabeldgBodyColumn = GetStarLableForRequiredColumn(dgBodyColumn, starWrapPanel);
                    if (StarLabeldgBodyColumn != null)
                    {
                        starlableColumnName = GetColumnNameOfBodyColumn(dgBodyColumn);
                    }
                }
                // The column type is passed as an empty string, so entries added to
                // userRequiredDict through this call have an empty value.
                ApplyBodyFieldConfigurationNew(aList[0], starlableColumnName, string.Empty, dgBodyColumn, dgFooterCol, StarLabeldgBodyColumn, ref userRequiredDict);
            }
            else
            {
                ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
            }
        }
        else
        {
            ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
        }
        bodyColIndexer++;
    }
}
        /// <summary>
        /// Applies one configuration element to one body column and its optional footer column in a
        /// fixed order: type id, multi-column binding, combo group data, caption, width, then
        /// visibility, read-only and required state. columnName becomes the userRequiredDict key
        /// and columnType its value. Caption and Width are read through .Value without a null
        /// check, so the element is expected to carry them. IsHidden and IsRequired are also
        /// expected wherever their branch reads them; IsReadOnly and ConfigTypeId may be absent.
        /// </summary>
        public void ApplyBodyFieldConfigurationNew(XElement bodyElement, string columnName, string columnType, DataGridColumn col, DataGridColumn footerCol, Label lbl, ref Dictionary<string, string> userRequiredDict)
        {
            // Stays 0 for multi-text, multi-template and any other column type. That routes them
            // into the general branch below, where IsHidden=1 hides the column and returns early.
            var fieldType = 0;
            if (col is EntryDataGridTextColumn)
            {
                fieldType = (col as EntryDataGridTextColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridComboBoxColumn)
            {
                fieldType = (col as EntryDataGridComboBoxColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridTemplateColumn)
            {
                fieldType = (col as EntryDataGridTemplateColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridCheckBoxColumn)
            {
                fieldType = (col as EntryDataGridCheckBoxColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridMultiTextColumn)
            {
                
                ApplyColumnTypeForMultiTextColumn(bodyElement, col, footerCol);
            }

            else if (col is EntryDataGridMultiTemplateColumn)
            {
                // The template binder swallows its own errors, so a bad BndMemDataTypeId there
                // does not stop caption, width and visibility from being applied below.
                ApplyColumnTypeForMultiTemplateColumn(bodyElement, col, footerCol);
            }

            // Combo group data is applied only when ComboTypeId is positive. GroupValue goes both
            // to the column's GroupId and to the Tag of the loaded editor, while TypeIds reaches
            // only the column.
            if (col is EntryDataGridTemplateColumn)
            {
                var dgt = col as EntryDataGridTemplateColumn;
                if (dgt != null && dgt.ComboTypeId > 0)
                {
                    if (dgt.CellEditingTemplate != null)
                    {
                        // An editor of any type other than the three checked below leaves GroupId
                        // and TypeIds unset, even when the attributes are present.
                        UIElement element = dgt.CellEditingTemplate.LoadContent() as UIElement;
                        if (element is CustomBodyComboBox)
                        {
                            var cbBodyControl = element as CustomBodyComboBox;
                            if (cbBodyControl != null)
                            {
                                if (bodyElement.Attribute("GroupValue") != null)
                                {
                                    dgt.GroupId = bodyElement.Attribute("GroupValue").Value;
                                    cbBodyControl.Tag = bodyElement.Attribute("GroupValue").Value;
                                }
                                if (bodyElement.Attribute("TypeIds") != null)
                                {
                                    dgt.TypeIds = bodyElement.Attribute("TypeIds").Value;
                                }
                            }
                        }
                        else if (element is CustomBodyAdvCBWithGroups)
                        {
                            var cbBodyControl = element as CustomBodyAdvCBWithGroups;
                            if (cbBodyControl != null)
                            {
                                if (bodyElement.Attribute("GroupValue") != null)
                                {
                                    dgt.GroupId = bodyElement.Attribute("GroupValue").Value;
                                    cbBodyControl.Tag = bodyElement.Attribute("GroupValue").Value;
                                }
                                if (bodyElement.Attribute("TypeIds") != null)
                                {
                                    dgt.TypeIds = bodyElement.Attribute("TypeIds").Value;
                                }
                            }
                        }
                        else if (element is ComboBox)
                        {
                            var cbBodyControl = element as ComboBox;
                            if (cbBodyControl != null)
                            {
                                if (bodyElement.Attribute("GroupValue") != null)
                                {
                                    dgt.GroupId = bodyElement.Attribute("GroupValue").Value;
                                    cbBodyControl.Tag = bodyElement.Attribute("GroupValue").Value;
                                }
                                if (bodyElement.Attribute("TypeIds") != null)
                                {
                                    dgt.TypeIds = bodyElement.Attribute("TypeIds").Value;
                                }
                            }
                        }
                    }
                }
            }
            else if (col is EntryDataGridComboBoxColumn)
            {
                // Plain combo columns take GroupId and TypeIds directly, with no editor template
                // to inspect.
                var dgt = col as EntryDataGridComboBoxColumn;
                if (dgt != null && dgt.ComboTypeId > 0)
                {
                    if (bodyElement.Attribute("GroupValue") != null)
                    {
                        dgt.GroupId = bodyElement.Attribute("GroupValue").Value;
                    }
                    if (bodyElement.Attribute("TypeIds") != null)
                    {
                        dgt.TypeIds = bodyElement.Attribute("TypeIds").Value;
                    }
                }
            }
            // A non-empty Caption replaces the header. For Formula1 to Formula3, " *" is also
            // appended when IsRequired is 1, so Caption "Net" with IsRequired="1" becomes "Net *".
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Caption").Value))
            {
                if (col.Header.Equals("Formula1") || col.Header.Equals("Formula2") || col.Header.Equals("Formula3"))
                {
                    col.Header = bodyElement.Attribute("Caption").Value;
                    if (Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                    {
                        col.Header = col.Header + " *";
                    }
                }
                else
                    col.Header = bodyElement.Attribute("Caption").Value;
            }
            else
            {
                // With an empty Caption, a combo column takes the caption of the first session
                // menu item whose MenuItemId equals the column's TypeId, ignoring items with no
                // caption. If none matches, and for every other column type, the header stays as
                // it was.
                if (col is EntryDataGridComboBoxColumn)
                {
                    var dgt = col as EntryDataGridComboBoxColumn;
                    var filteredLate = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
                    var itemdataList = filteredLate.Where(x => x.MenuItemId.Equals(dgt.TypeId)).ToList();
                    if (itemdataList != null && itemdataList.Count > 0)
                    {
                        col.Header = itemdataList[0].MenuItemCaption;
                    }
                }
            }
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Width").Value))
            {
                col.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                if (footerCol != null)
                {
                    footerCol.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                }
            }
            // Types 9 and 10 are handled apart. A required column is added to the dictionary even
            // when columnName is empty, and nothing returns early, so read-only styling is applied
            // even to a hidden column.
            if (fieldType == 9 || fieldType == 10)
            {
                if (Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                {
                    if (lbl != null)
                        lbl.Visibility = Visibility.Visible;
                    if (userRequiredDict != null)
                    {
                        if (!userRequiredDict.ContainsKey(columnName))
                        {
                            userRequiredDict.Add(columnName, columnType);
                        }
                    }
                }
                // Unlike the general branch, IsHidden=0 here makes the column and its footer
                // visible again, restoring a column hidden earlier.
                if (Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
                {
                    col.Visibility = Visibility.Hidden;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                //IsReadOnly//
                if (bodyElement.Attribute("IsReadOnly") != null && Convert.ToInt32(bodyElement.Attribute("IsReadOnly").Value) == 1)
                {
                   // Read-only columns also get DataGridCellReadOnlyStyle from the resource
                   // library's DataGridCellStyle.xaml; a new ResourceDictionary is loaded for each
                   // such column.
                   col.IsReadOnly = true;
                   var dict = new ResourceDictionary();
                   dict.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                   col.CellStyle =(Style)dict["DataGridCellReadOnlyStyle"];
                }

            }
            else
            {
                // Type 1 columns are not hidden anywhere in this method: IsHidden is ignored for
                // them and processing goes on. Any other type with IsHidden=1 is hidden together
                // with its footer, and the return skips read-only styling and the required marker.
                if (fieldType != 1 && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
                {
                    col.Visibility = Visibility.Hidden;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Hidden;
                    }
                    return;
                }
                if (fieldType != 1 || fieldType != 3)
                {
                    // IsReadOnly is optional; when it is absent, the column keeps its current
                    // IsReadOnly value and cell style.
                    if (bodyElement.Attribute("IsReadOnly") != null && Convert.ToInt32(bodyElement.Attribute("IsReadOnly").Value) == 1)
                    {
                        col.IsReadOnly = true;
                        var dict = new ResourceDictionary();
                        dict.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                        col.CellStyle = (Style)dict["DataGridCellReadOnlyStyle"];
                    }
                }
                // These three checks read ConfigTypeId from the XML element, not the column's own
                // type held in fieldType. Element types 5, 6 and 7 with IsHidden=0 are made
                // visible with their footer, while other types keep their current visibility. For
                // example, ConfigTypeId="6" with IsHidden="0" shows a column that starts Hidden.
                if (bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 5 && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                if (bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 6 && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                if (bodyElement.Attribute("ConfigTypeId") != null && Convert.ToInt32(bodyElement.Attribute("ConfigTypeId").Value) == 7 && Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 0)
                {
                    col.Visibility = Visibility.Visible;
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
                // The marker needs both a star label and a non-empty column name, which the caller
                // supplies only when a star panel and label were found. Columns of field type 4
                // never get it, whatever IsRequired says.
                if (lbl != null && !string.IsNullOrEmpty(columnName))
                {
                    if (fieldType != 4)
                    {
                        if (Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                        {
                            lbl.Visibility = Visibility.Visible;

                            if (userRequiredDict != null)
                            {
                                // The key check lets the same column name reach this point more
                                // than once per dictionary.
                                if (!userRequiredDict.ContainsKey(columnName))
                                {
                                    userRequiredDict.Add(columnName, columnType);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
