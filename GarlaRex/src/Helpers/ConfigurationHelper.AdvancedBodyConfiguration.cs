/*
 * Copies configured defaults and display settings from XML configuration elements onto header
 * objects, label panels and data grid columns. SetDefaultValue uses reflection to turn an
 * element's DefaultValue text into the value type of a bound property, looking in this class's
 * cached master lists where they are filled. GetCommonProperties sets a panel's visibility,
 * enabled state and required marker from the same kind of element. GetConfigurationData fetches
 * the menu's configuration XML, and ApplyingAdvancedBodyConfiguration walks a body grid's columns,
 * matching each to its configuration element by header text, pairing it with the footer column at
 * the same index and finding its required-star label through the helper methods below.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Does nothing unless the element has a non-empty DefaultValue, bindingMember is non-empty
        /// and headerData's runtime type has a public property of that name. The branch is picked
        /// by the property type's short Name, so namespaces are ignored and a type not listed here
        /// is left untouched; a nullable decimal, for example, has the name Nullable`1 and matches
        /// no branch.
        /// </summary>
        private void SetDefaultValue(XElement dataXEle, object headerData, string bindingMember)
        {
            if (dataXEle.Attribute("DefaultValue") != null && !string.IsNullOrEmpty(dataXEle.Attribute("DefaultValue").Value))
            {
                if (!string.IsNullOrEmpty(bindingMember))
                {
                    List<XElement> configData = new List<XElement>();
                    PropertyInfo prop = headerData.GetType().GetProperty(bindingMember);
                    if (prop != null)
                    {
                        string propType = prop.PropertyType.Name.ToString();
                        if (propType.Equals("PartyMstData"))
                        {
                            if (partyMstDataList != null && partyMstDataList.Count > 0)
                            {
                                // A non-empty cached party list is searched in memory; otherwise
                                // the lookup goes through the other lh call with the same
                                // DefaultValue text.
                                headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.GetPartyMstDataByGivenList(dataXEle.Attribute("DefaultValue").Value, partyMstDataList), null);
                            }
                            else
                            {
                                headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.GetPartyMstData(dataXEle.Attribute("DefaultValue").Value), null);
                            }
                        }
                        else if (propType.Equals("ItemMstData"))
                        {
                            if (itemMstDataList != null && itemMstDataList.Count > 0)
                            {
                                headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.GetItemMstDataByGivenList(dataXEle.Attribute("DefaultValue").Value, itemMstDataList), null);
                            }
                            else
                            {
                                headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.GetItemMstData(dataXEle.Attribute("DefaultValue").Value), null);
                            }
                        }
                        else if (propType.Equals("CommonMstData"))
                        {
                            if (commonMstDataList != null && commonMstDataList.Count > 0)
                            {
                                // The cached list is searched first, and a result with Id above
                                // zero counts as found.
                                CommonMstData dataToAssign = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("DefaultValue").Value, commonMstDataList);
                                if (dataToAssign.Id > 0)
                                    headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataToAssign, null);
                                else
                                {
                                    // When the cached lookup gives Id 0 or less, the record is
                                    // read from the database by the DefaultValue id and passed
                                    // through ValidateWithGivenIdAndList together with the cached
                                    // list, and that call's result is what gets assigned.
                                    dataToAssign = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("DefaultValue").Value);
                                    headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.ValidateWithGivenIdAndList(dataToAssign, commonMstDataList), null);
                                }
                            }
                            else
                            {
                                headerData.GetType().GetProperty(prop.Name).SetValue(headerData, lh.GetCommonMstData(dataXEle.Attribute("DefaultValue").Value), null);
                            }
                        }
                        else if (propType.Equals("MstType"))
                        {
                            // For MstType properties the element's TypeId attribute chooses the
                            // cached list to search. The TypeId values tested in this and the
                            // following blocks do not overlap, so at most one block assigns a
                            // value, and an unlisted TypeId leaves the property unchanged.
                            if (dataXEle.Attribute("TypeId") != null && (dataXEle.Attribute("TypeId").Value.Equals("10") ||
                                    dataXEle.Attribute("TypeId").Value.Equals("35") || dataXEle.Attribute("TypeId").Value.Equals("36") ||
                                    dataXEle.Attribute("TypeId").Value.Equals("71") || dataXEle.Attribute("TypeId").Value.Equals("72") ||
                                    dataXEle.Attribute("TypeId").Value.Equals("73") || dataXEle.Attribute("TypeId").Value.Equals("74")))
                            {
                                if (roundoffTypeList != null)
                                {
                                    // DefaultValue must be integer text here, because
                                    // Convert.ToInt64 throws FormatException otherwise. It is
                                    // compared with each entry's Id, and only the first match is
                                    // kept.
                                    List<MstType> dataList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                    // When no Id matches, the property keeps whatever value it
                                    // already had.
                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                    }
                                }
                            }

                            if (dataXEle.Attribute("TypeId") != null && dataXEle.Attribute("TypeId").Value.Equals("17"))
                            {
                                if (vehicleGroupList != null)
                                {
                                    // Same Id match as the block above, but against
                                    // vehicleGroupList, for TypeId 17.
                                    List<MstType> dataList = vehicleGroupList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                    }
                                }
                            }

                            if (dataXEle.Attribute("TypeId") != null && dataXEle.Attribute("TypeId").Value.Equals("18"))
                            {
                                if (customerGroupList != null)
                                {
                                    // Same Id match, against customerGroupList, for TypeId 18.
                                    List<MstType> dataList = customerGroupList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                    }
                                }
                            }


                            if (dataXEle.Attribute("TypeId") != null && dataXEle.Attribute("TypeId").Value.Equals("41"))
                            {
                                if (classGroupList != null)
                                {
                                    // Same Id match, against classGroupList, for TypeId 41.
                                    List<MstType> dataList = classGroupList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                    }
                                }
                            }

                            if (dataXEle.Attribute("TypeId") != null && dataXEle.Attribute("TypeId").Value.Equals("60"))
                            {
                                if (productsGroupList != null)
                                {
                                    // Same Id match, against productsGroupList, for TypeId 60.
                                    List<MstType> dataList = productsGroupList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                    if (dataList != null && dataList.Count > 0)
                                    {
                                        headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                    }
                                }
                            }

                        }
                        else if (propType.Equals("BarcodePolicyMstData"))
                        {
                            if (barCodePolicyMstDataList != null)
                            {
                                // Barcode policies are matched on BaseData.Id rather than on Id,
                                // and as above the first match is assigned.
                                List<PrivoLia.BarcodePolicyMstData> dataList = barCodePolicyMstDataList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(dataXEle.Attribute("DefaultValue").Value))).ToList();

                                if (dataList != null && dataList.Count > 0)
                                {
                                    headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataList[0], null);
                                }
                            }
                        }
                        else if (propType.Equals("String"))
                        {
                            // Text properties receive the attribute text exactly as written, with
                            // no trimming or conversion.
                            headerData.GetType().GetProperty(prop.Name).SetValue(headerData, dataXEle.Attribute("DefaultValue").Value, null);
                        }
                        else if (propType.Equals("Decimal"))
                        {
                            decimal defValue = 0;
                            // When the text does not parse, TryParse writes 0 into defValue, so
                            // the property is set to 0 rather than left alone; "12.5" gives 12.5.
                            bool result = decimal.TryParse(dataXEle.Attribute("DefaultValue").Value, out defValue);
                            headerData.GetType().GetProperty(prop.Name).SetValue(headerData, defValue, null);
                        }
                        else if (propType.Equals("Int32"))
                        {
                            int defValue = 0;
                            // Same pattern as the decimal branch: "7" gives 7, and unparseable
                            // text assigns 0.
                            bool result = Int32.TryParse(dataXEle.Attribute("DefaultValue").Value, out defValue);
                            headerData.GetType().GetProperty(prop.Name).SetValue(headerData, defValue, null);
                        }
                        else if (propType.Equals("DateTime"))
                        {
                            DateTime defValue = DateTime.Now;
                            // TryParse always overwrites defValue, with DateTime.MinValue when the
                            // text does not parse, so the DateTime.Now initial value is replaced
                            // in either case.
                            bool result = DateTime.TryParse(dataXEle.Attribute("DefaultValue").Value, out defValue);
                            headerData.GetType().GetProperty(prop.Name).SetValue(headerData, defValue, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in sequence and later ones override earlier ones. IsHidden = 1 collapses
        /// the panel whatever ConfigTypeId set, IsReadOnly = 1 disables it even after the
        /// MSTVisible branch enabled it, and IsRequired = 1 adds a run to the label's inlines.
        /// </summary>
        private void GetCommonProperties(CustomLabel customLabel, StackPanel sp, XElement headerElement)
        {
            // MSTVisible is the only configuration type that also enables the panel; the two
            // checks after it only make it visible.
            if (headerElement.Attribute("ConfigTypeId") != null &&
             Convert.ToInt32(headerElement.Attribute("ConfigTypeId").Value) == (int)LandevelEnums.MSTConfigurationTypes.MSTVisible &&
             Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
            {
                sp.Visibility = System.Windows.Visibility.Visible;
                sp.IsEnabled = true;
            }

            if (headerElement.Attribute("ConfigTypeId") != null &&
              Convert.ToInt32(headerElement.Attribute("ConfigTypeId").Value) == (int)LandevelEnums.MSTConfigurationTypes.MSTReadOnly &&
              Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
            {
                sp.Visibility = System.Windows.Visibility.Visible;
            }

            if (headerElement.Attribute("ConfigTypeId") != null &&
              Convert.ToInt32(headerElement.Attribute("ConfigTypeId").Value) == (int)LandevelEnums.MSTConfigurationTypes.APPVisible &&
              Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
            {
                sp.Visibility = System.Windows.Visibility.Visible;
            }

            // This check reads IsHidden without the null check the surrounding checks have, so
            // elements passed here need the attribute.
            if (Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 1)
            {
                sp.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (headerElement.Attribute("IsReadOnly") != null &&
                Convert.ToInt32(headerElement.Attribute("IsReadOnly").Value) == 1)
            {
                sp.IsEnabled = false;
            }

            if (headerElement.Attribute("IsRequired") != null &&
                Convert.ToInt32(headerElement.Attribute("IsRequired").Value) == 1)
            {
                // The extra run is appended to the label's existing inlines, and the label is
                // marked as not configurable.
                CustomRun cr = new CustomRun();
                customLabel.Inlines.Add(cr);
                customLabel.IsConfigurable = false;
            }
        }

        /// <summary>
        /// The request names the menu by fmData.MenuItemId and the logged-in user's role id, not by
        /// the menuItemId argument. An empty result returns an empty "Data" element, and any other
        /// result must be well-formed XML, since XElement.Parse throws on anything else.
        /// </summary>
        public XElement GetConfigurationData(LandevelMenuItemData fmData, int menuItemId)
        {
            XElement configData = new XElement("Data");
            string resultString = string.Empty;

            XElement resultConfigXml = new XElement("ReportConfiguration",
                    new XElement("ReportConfigurationData",
                       new XAttribute("MenuItemId", fmData.MenuItemId),
                        new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            resultString = dch.GetResultFromDataBase(LandevelEnums.SPName.LandevelMSTPartyListDataConfigurationSP.ToString(), resultConfigXml, LandevelEnums.TransType.Update.ToString());

            if (!string.IsNullOrEmpty(resultString))
            {
                configData = XElement.Parse(resultString);
            }
            return configData;
        }

        /// <summary>
        /// Body and footer columns are paired by position: the body column at index i takes footer
        /// column i when the footer grid has that many columns, and null otherwise.
        /// </summary>
        public void ApplyingAdvancedBodyConfiguration(DataGrid dgBody, DataGrid dgFooter, WrapPanel starWrapPanel, XElement bodyXElement, ref Dictionary<string, string> userRequiredDict)
        {
            int i = 0;
            foreach (DataGridColumn dgBodyColumn in dgBody.Columns)
            {
                DataGridColumn currentFooterColumn = null;
                if (dgFooter != null)
                {
                    if (i < dgFooter.Columns.Count)
                    {
                        currentFooterColumn = dgFooter.Columns[i];
                    }
                }

                //Entry Line Configuration
                if (bodyXElement != null && bodyXElement.HasElements)
                {
                    // Configuration elements are matched by their ColumnName attribute against the
                    // column's header text as it is at this point, and only the first match is
                    // applied.
                    List<XElement> configXEleList = bodyXElement.Elements().Where(x => x.Attribute("ColumnName").Value.Equals(dgBodyColumn.Header.ToString())).ToList();
                    if (configXEleList != null && configXEleList.Count > 0)
                    {
                        Label starLabel = null;
                        string columnName = string.Empty;
                        // The star label and the bound column name are only looked up when a star
                        // panel is supplied. The column name is filled only when a star label was
                        // found, and is empty otherwise.
                        if (starWrapPanel != null)
                        {
                            starLabel = GetStarLableForRequiredColumn(dgBodyColumn, starWrapPanel);
                            if (starLabel != null)
                            {
                                columnName = GetColumnNameOfBodyColumn(dgBodyColumn);
                            }
                        }
                        ApplyBodyFieldConfiguration(configXEleList[0], columnName, string.Empty, dgBodyColumn, currentFooterColumn, starLabel, ref userRequiredDict);
                    }
                    else
                    {
                        // Columns with no configuration element, and all columns when there is no
                        // configuration, get only the menu caption header for combo box columns.
                        ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
                    }
                }
                else
                {
                    ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
                }

                i++;
            }
        }

        /// <summary>
        /// Only EntryDataGridComboBoxColumn columns are changed. The header becomes the caption of
        /// the first menu item in the session list that has a non-empty caption and a MenuItemId
        /// equal to the column's TypeId; with no match, the header stays as it is.
        /// </summary>
        private void ApplyingMasterCaptionToTheBodyComboBoxValues(DataGridColumn col)
        {
            if (col is EntryDataGridComboBoxColumn)
            {
                EntryDataGridComboBoxColumn dgc = col as EntryDataGridComboBoxColumn;
                var mainMenuItems = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
                var matchingMenuItems = mainMenuItems.Where(x => x.MenuItemId.Equals(dgc.TypeId)).ToList();
                if (matchingMenuItems != null && matchingMenuItems.Count > 0)
                {
                    col.Header = matchingMenuItems[0].MenuItemCaption;
                }
            }
        }

        /// <summary>
        /// Gives the path of the column's data binding, for example "Qty" for a text column bound
        /// to Qty. Column types not tested here give an empty string.
        /// </summary>
        private string GetColumnNameOfBodyColumn(DataGridColumn dgBodyColumn)
        {
            string columnName = string.Empty;

            if (dgBodyColumn is EntryDataGridTextColumn)
            {
                DataGridTextColumn dgbe = dgBodyColumn as DataGridTextColumn;
                // The Binding cast means only a plain Binding, not another BindingBase, gives a
                // path here.
                columnName = (dgbe.Binding as System.Windows.Data.Binding).Path.Path.ToString();

            }
            else if (dgBodyColumn is EntryDataGridComboBoxColumn)
            {
                DataGridComboBoxColumn dgbe = dgBodyColumn as DataGridComboBoxColumn;
                // Combo box columns are named by their SelectedItemBinding path, not by the
                // display or value member.
                columnName = (dgbe.SelectedItemBinding as System.Windows.Data.Binding).Path.Path.ToString();

            }
            else if (dgBodyColumn is EntryDataGridCheckBoxColumn)
            {
                EntryDataGridCheckBoxColumn dgbe = dgBodyColumn as EntryDataGridCheckBoxColumn;
                columnName = (dgbe.Binding as System.Windows.Data.Binding).Path.Path.ToString();

            }
            else if (dgBodyColumn is EntryDataGridTemplateColumn)
            {
                DataGridTemplateColumn dgbe = dgBodyColumn as DataGridTemplateColumn;
                if (dgbe != null)
                {
                    if (dgbe.CellEditingTemplate != null)
                    {
                        // LoadContent builds a new copy of the editing template, and the column
                        // name is read from that copy's ComboBox SelectedItem binding. A template
                        // whose root is not a ComboBox, or whose binding is missing, leaves the
                        // name empty.
                        UIElement uiElement = dgbe.CellEditingTemplate.LoadContent() as UIElement;
                        if (uiElement != null)
                        {
                            if (uiElement is ComboBox)
                            {
                                ComboBox cb = uiElement as ComboBox;
                                if (cb != null)
                                {
                                    System.Windows.Data.BindingExpression bindingExpressionCompanyName;
                                    bindingExpressionCompanyName = cb.GetBindingExpression(ComboBox.SelectedItemProperty);
                                    if (bindingExpressionCompanyName != null)
                                        columnName = bindingExpressionCompanyName.ParentBinding.Path.Path.ToString();
                                }
                            }
                        }
                    }
                }
            }
            else if (dgBodyColumn is EntryDataGridFormulaColumn)
            {
                // Formula and multi-text columns are read as plain DataGridTextColumn bindings, in
                // the same way as ordinary text columns.
                DataGridTextColumn dgbe = dgBodyColumn as DataGridTextColumn;
                columnName = (dgbe.Binding as System.Windows.Data.Binding).Path.Path.ToString();
            }
            else if (dgBodyColumn is EntryDataGridMultiTextColumn)
            {
                DataGridTextColumn dgbe = dgBodyColumn as DataGridTextColumn;
                columnName = (dgbe.Binding as System.Windows.Data.Binding).Path.Path.ToString();
            }

            return columnName;
        }

        /// <summary>
        /// The column's header template must build a WrapPanel whose second child is a TextBlock
        /// with its Visibility bound by ElementName. That ElementName is then looked up as a Label
        /// name among starWrapPanel's children; for example, ElementName "X" returns the first
        /// Label named "X".
        /// </summary>
        private Label GetStarLableForRequiredColumn(DataGridColumn dgBodyColumn, WrapPanel starWrapPanel)
        {
            DataTemplate headerTemplate = dgBodyColumn.HeaderTemplate;
            if (headerTemplate != null)
            {
                // LoadContent creates a new copy of the header, so it is used only to read binding
                // information, and the header shown in the grid is not changed.
                WrapPanel wpHeader = headerTemplate.LoadContent() as WrapPanel;
                if (wpHeader != null)
                {
                    if (wpHeader.Children.Count > 1)
                    {
                        string bindingMember = string.Empty;
                        TextBlock tb = wpHeader.Children[1] as TextBlock;
                        System.Windows.Data.BindingExpression bindingExpression;
                        bindingExpression = tb.GetBindingExpression(TextBlock.VisibilityProperty);
                        if (bindingExpression != null)
                        {
                            if (bindingExpression.ParentBinding.ElementName != null)
                            {
                                bindingMember = bindingExpression.ParentBinding.ElementName.ToString();

                                var lbList = starWrapPanel.Children.OfType<Label>().ToList();
                                if (lbList != null && lbList.Count > 0)
                                {
                                    var tempLbList = lbList.Where(x => x.Name.Equals(bindingMember)).ToList();
                                    if (tempLbList != null && tempLbList.Count > 0)
                                    {
                                        return tempLbList[0];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Null means any link in the chain was missing, and the caller then passes no star
            // label and an empty column name.
            return null;
        }
    }
}
