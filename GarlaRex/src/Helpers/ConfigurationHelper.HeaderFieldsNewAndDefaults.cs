/*
 * Applies the XML column configuration to the header panel of an entry screen and fills the
 * header's default values. Each StackPanel directly inside the header WrapPanel is sorted by the
 * first control it holds, checked in this order: combo box, date picker, text box, button, check
 * box. The panel is then handed to a matching configuration routine, keyed by the property its
 * control is bound to. The combo branches share the typeId field and the master-list fields with
 * the rest of the partial class, so they reset those fields for every panel before calling into
 * it. SetCaption and ApplyColumnTypeForMultiTextColumn adjust tab order and height, and bind
 * multi-format text and grid columns with converters chosen by data-type id.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Documents;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Walks the header panels in visual order and applies captions, grouping, bindings and
        /// defaults to each panel from the config elements. A config element is found for a panel
        /// by comparing its ColumnName attribute with the text of the panel's first CustomLabel, so
        /// a panel without a label gets no per-column settings in the combo and text branches.
        /// </summary>
        private void GetHeaderFieldsNew(List<XElement> configColumnsXEleList, object headerData, WrapPanel wpHeader)
        {
            // Only menu entries with a caption take part in the typeId lookup in the combo branch
            // below.
            List<LandevelMenuItemData> landevelMnuList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
            // Only direct StackPanel children are visited, and each one is handled exactly once
            // per call.
            List<StackPanel> stackList = wpHeader.Children.OfType<StackPanel>().ToList();
            if (stackList != null && stackList.Count > 0)
            {
                // Counts panels in order and is handed to SetCaption as the tab index. It is
                // bumped once more after a caption is applied. With three panels where only the
                // first gets a caption, the first combo receives TabIndex 1, the counter moves to
                // 2, and the next panels see 3 and 4.
                int tabIndexValue = 0;
                foreach (StackPanel sp in stackList)
                {
                    tabIndexValue++;
                    // Each kind of control is collected separately, but only the first control of
                    // the chosen kind and the first label are used below.
                    List<CustomLabel> combolablesList = sp.Children.OfType<CustomLabel>().ToList();
                    List<ComboBox> comboBoxList = sp.Children.OfType<ComboBox>().ToList();
                    List<TextBox> txtboxList = sp.Children.OfType<TextBox>().ToList();
                    List<DatePicker> dateList = sp.Children.OfType<DatePicker>().ToList();
                    List<Button> buttonList = sp.Children.OfType<Button>().ToList();
                    List<CheckBox> checkboxList = sp.Children.OfType<CheckBox>().ToList();
                    // Branches are exclusive and checked in this order, so a panel holding both a
                    // combo and a text box is handled only as a combo panel.
                    if (comboBoxList != null && comboBoxList.Count > 0)
                    {
                        string selecteditemPropName = string.Empty;
                        // typeId is shared class state. It is reset to 0 here so that a plain
                        // ComboBox, which is neither custom type, never carries over the previous
                        // panel's id.
                        typeId = 0;
                        // CustomComboBox is tried first. The party combo's TypeId is read only
                        // when that cast fails, and typeId stays 0 if both casts fail.
                        CustomComboBox cmbComboBox = comboBoxList[0] as CustomComboBox;
                        CustomPartyComboBox cmbPartyMaster = new CustomPartyComboBox();
                        if (cmbComboBox == null)
                        {
                            cmbPartyMaster = comboBoxList[0] as CustomPartyComboBox;
                            if (cmbPartyMaster != null)
                                typeId = cmbPartyMaster.TypeId;
                        }
                        else
                            typeId = cmbComboBox.TypeId;


                        ComboBox cb = comboBoxList[0];
                        // The path of the SelectedItem binding names the header property this
                        // combo edits. It stays empty when the combo has no binding, and later
                        // reflection lookups on headerData are then skipped.
                        System.Windows.Data.BindingExpression be = cb.GetBindingExpression(Selector.SelectedItemProperty);
                        if (be != null)
                        {
                            selecteditemPropName = be.ParentBinding.Path.Path;
                        }
                        // Each of these fields ends up holding the combo's ItemsSource only when
                        // that source is a List of exactly that element type, and null otherwise.
                        // The three MstType fields always get the same list or all become null.
                        roundoffTypeList = new List<MstType>();
                        roundoffTypeList = cb.ItemsSource as List<MstType>;
                        vehicleGroupList = new List<MstType>();
                        vehicleGroupList = cb.ItemsSource as List<MstType>;
                        customerGroupList = new List<MstType>();
                        customerGroupList = cb.ItemsSource as List<MstType>;
                        partyMstDataList = new List<PartyMstData>();
                        commonMstDataList = new List<CommonMstData>();
                        itemMstDataList = new List<ItemMstData>();
                        partyMstDataList = cb.ItemsSource as List<PartyMstData>;
                        commonMstDataList = cb.ItemsSource as List<CommonMstData>;
                        itemMstDataList = cb.ItemsSource as List<ItemMstData>;
                        barCodePolicyMstDataList = new List<BarcodePolicyMstData>();
                        barCodePolicyMstDataList = cb.ItemsSource as List<BarcodePolicyMstData>;
                        classGroupList = new List<MstType>();
                        classGroupList = cb.ItemsSource as List<MstType>;
                        // The shared branch value is cleared for every combo panel before the
                        // configuration routines run.
                        _branch = new CommonMstData();
                        // A combo whose typeId matches a captioned menu item is configured through
                        // ComboBoxesProcess with the first match and the id passed as text. All
                        // other combos go through SetConfigurationOfValuesNew.
                        List<LandevelMenuItemData> filterMnuList = landevelMnuList.Where(x => x.MenuItemId.Equals(typeId)).ToList();
                        if (filterMnuList != null && filterMnuList.Count > 0)
                        {
                            ComboBoxesProcess(combolablesList, sp, headerData, configColumnsXEleList, selecteditemPropName, filterMnuList[0], typeId.ToString());
                        }
                        else
                        {
                            SetConfigurationOfValuesNew(selecteditemPropName, configColumnsXEleList, combolablesList, sp, headerData, cb, typeId);
                        }


                        // Caption and tab-order adjustments apply only to panels left visible
                        // after configuration.
                        if (sp.Visibility == Visibility.Visible)
                        {
                            if (configColumnsXEleList != null && configColumnsXEleList.Count > 0)
                            {
                                foreach (XElement x in configColumnsXEleList)
                                {
                                    if (combolablesList != null && combolablesList.Count > 0)
                                    {
                                        // The match uses the label text as it stands after the
                                        // calls above, which may already have replaced it with the
                                        // configured caption. Only elements flagged IsLable "1"
                                        // qualify, and the first such match ends the search.
                                        if (x.Attribute("ColumnName") != null && x.Attribute("ColumnName").Value == combolablesList[0].Text && x.Attribute("IsLable") != null && x.Attribute("IsLable").Value == "1")
                                        {
                                            // A panel's height defaults to 25 when the matched
                                            // element has no Height attribute, or an empty one.
                                            double height = 25.0;
                                            if (x.Attribute("Height") != null && !string.IsNullOrEmpty(x.Attribute("Height").Value))
                                            {
                                                height = Convert.ToDouble(x.Attribute("Height").Value);
                                            }

                                            string displayPath = string.Empty;
                                            if (cb != null)
                                                displayPath = cb.DisplayMemberPath;
                                            // An unbound combo passes an empty property name, so
                                            // SetCaption changes only panels whose combo binding
                                            // path is also empty.
                                            SetCaption(selecteditemPropName, displayPath, wpHeader, tabIndexValue, height);
                                            // The extra step keeps the next panel's tab index one
                                            // higher than it would otherwise be.
                                            tabIndexValue++;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (dateList != null && dateList.Count > 0)
                    {
                        string propBindingName = string.Empty;
                        DatePicker dp = dateList[0];
                        // A date panel is keyed by its SelectedDate binding path and configured
                        // like any other value field.
                        System.Windows.Data.BindingExpression be = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                        if (be != null)
                        {
                            propBindingName = be.ParentBinding.Path.Path;
                        }
                        SetConfigurationOfValues(propBindingName, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (txtboxList != null && txtboxList.Count > 0)
                    {
                        string selecteditemPropName = string.Empty;
                        TextBox tb = txtboxList[0];
                        // A text panel is keyed by the path of its Text binding, which is also
                        // reused for the rebinding below.
                        System.Windows.Data.BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                        if (be != null)
                        {
                            selecteditemPropName = be.ParentBinding.Path.Path;
                        }
                        // Only multi-format text boxes with a label get rebound, using their
                        // column's BndMemDataTypeData child elements.
                        if (tb is MultiTextBox)
                        {
                            if (combolablesList.Count > 0)
                            {
                                // Every config element here must carry a ColumnName attribute,
                                // since its Value is read without a null check.
                                List<XElement> filteredheaderXEle = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                                if (filteredheaderXEle != null && filteredheaderXEle.Count > 0)
                                {
                                    // Elements() visits the children of every matching config
                                    // element, so duplicate ColumnName entries each rebind the box
                                    // again and the last one wins.
                                    foreach (XElement eb in filteredheaderXEle.Elements())
                                    {
                                        if (eb.Name.ToString().Equals("BndMemDataTypeData"))
                                        {
                                            if (eb.Attribute("ColumnName") != null)
                                            {
                                                // The new binding keeps the box's existing path. The
                                                // child's ColumnName attribute only decides whether
                                                // the rebinding happens at all.
                                                System.Windows.Data.Binding bind = new System.Windows.Data.Binding(selecteditemPropName);
                                                bind.Mode = System.Windows.Data.BindingMode.TwoWay;
                                                bind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                                                // The data-type id comes from the child element and
                                                // picks the display converter: 3 amount, 4 quantity,
                                                // 5 rate. Any other id leaves the binding without a
                                                // converter.
                                                if (eb.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    (tb as MultiTextBox).BndMemDataTypeId = Convert.ToInt32(eb.Attribute("BndMemDataTypeId").Value);
                                                }
                                                if (eb.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    if ((tb as MultiTextBox).BndMemDataTypeId == 3)
                                                    {
                                                        bind.Converter = new AmountConverter();
                                                    }
                                                    else if ((tb as MultiTextBox).BndMemDataTypeId == 4)
                                                    {
                                                        bind.Converter = new QtyConverter();
                                                    }
                                                    else if ((tb as MultiTextBox).BndMemDataTypeId == 5)
                                                    {
                                                        bind.Converter = new RateConverter();
                                                    }
                                                }
                                                // SetBinding replaces the Text binding that was read
                                                // above with the two-way, per-keystroke binding.
                                                tb.SetBinding(TextBox.TextProperty, bind);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The text panel is configured under the same property name whether or not
                        // it was rebound.
                        SetConfigurationOfValues(selecteditemPropName, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (buttonList != null && buttonList.Count > 0)
                    {
                        // Button panels only have their captions set from the config; no binding
                        // name is read for them.
                        SetButtonsFieldsCaptions(configColumnsXEleList, combolablesList, sp, buttonList);
                    }
                    else if (checkboxList != null && checkboxList.Count > 0 && combolablesList != null && combolablesList.Count > 0)
                    {
                        SetCheckBoxListFieldsCaptions(configColumnsXEleList, combolablesList, sp, checkboxList, headerData);
                    }
                    else
                    {
                        // Panels with none of the above controls are configured with no binding
                        // member.
                        SetConfigurationOfValues(string.Empty, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                }
            }
        }

        /// <summary>
        /// Fills each header field with its configured default value, sorting panels like
        /// GetHeaderFieldsNew except that there is no button branch. A panel holding only buttons
        /// therefore reaches the final branch, and combos are never looked up in the menu list
        /// here.
        /// </summary>
        public void SetDefaultValuesForHeaderFields(List<XElement> configColumnsXEleList, object headerData, WrapPanel wpHeader)
        {
            List<LandevelMenuItemData> landevelMnuList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
            List<StackPanel> stackList = wpHeader.Children.OfType<StackPanel>().ToList();
            if (stackList != null && stackList.Count > 0)
            {
                int tabIndexValue = 0;
                foreach (StackPanel sp in stackList)
                {
                    tabIndexValue++;
                    List<CustomLabel> combolablesList = sp.Children.OfType<CustomLabel>().ToList();
                    List<ComboBox> comboBoxList = sp.Children.OfType<ComboBox>().ToList();
                    List<TextBox> txtboxList = sp.Children.OfType<TextBox>().ToList();
                    List<DatePicker> dateList = sp.Children.OfType<DatePicker>().ToList();
                    List<CheckBox> checkboxList = sp.Children.OfType<CheckBox>().ToList();
                    if (comboBoxList != null && comboBoxList.Count > 0)
                    {
                        string selecteditemPropName = string.Empty;
                        // Reset for the same reason as in GetHeaderFieldsNew: a plain ComboBox
                        // must not inherit the previous panel's typeId.
                        typeId = 0;
                        CustomComboBox cmbComboBox = comboBoxList[0] as CustomComboBox;
                        CustomPartyComboBox cmbPartyMaster = new CustomPartyComboBox();
                        if (cmbComboBox == null)
                        {
                            cmbPartyMaster = comboBoxList[0] as CustomPartyComboBox;
                            if (cmbPartyMaster != null)
                                typeId = cmbPartyMaster.TypeId;
                        }
                        else
                            typeId = cmbComboBox.TypeId;

                        ComboBox cb = comboBoxList[0];
                        System.Windows.Data.BindingExpression be = cb.GetBindingExpression(Selector.SelectedItemProperty);
                        if (be != null)
                        {
                            selecteditemPropName = be.ParentBinding.Path.Path;
                        }
                        // These assignments leave the shared list fields in the same state
                        // GetHeaderFieldsNew leaves them in, each one set only if the combo's
                        // ItemsSource has that exact list type.
                        roundoffTypeList = new List<MstType>();
                        roundoffTypeList = cb.ItemsSource as List<MstType>;
                        vehicleGroupList = new List<MstType>();
                        vehicleGroupList = cb.ItemsSource as List<MstType>;
                        customerGroupList = new List<MstType>();
                        customerGroupList = cb.ItemsSource as List<MstType>;
                        partyMstDataList = new List<PartyMstData>();
                        commonMstDataList = new List<CommonMstData>();
                        itemMstDataList = new List<ItemMstData>();
                        partyMstDataList = cb.ItemsSource as List<PartyMstData>;
                        commonMstDataList = cb.ItemsSource as List<CommonMstData>;
                        itemMstDataList = cb.ItemsSource as List<ItemMstData>;
                        barCodePolicyMstDataList = new List<BarcodePolicyMstData>();
                        barCodePolicyMstDataList = cb.ItemsSource as List<BarcodePolicyMstData>;
                        classGroupList = new List<MstType>();
                        classGroupList = cb.ItemsSource as List<MstType>;
                        _branch = new CommonMstData();


                        // For combos only the default value is applied; captions, grouping and
                        // item loading are left to GetHeaderFieldsNew.
                        SetComboBoxDefaultValue(selecteditemPropName, configColumnsXEleList, combolablesList, sp, headerData, cb, typeId);
                    }
                    else if (dateList != null && dateList.Count > 0)
                    {
                        string propBindingName = string.Empty;
                        DatePicker dp = dateList[0];
                        System.Windows.Data.BindingExpression be = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                        if (be != null)
                        {
                            propBindingName = be.ParentBinding.Path.Path;
                        }
                        // Date panels take their default through the same routine as text and
                        // label-only panels.
                        SetConfigurationDefaultValues(propBindingName, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (txtboxList != null && txtboxList.Count > 0)
                    {
                        string selecteditemPropName = string.Empty;
                        TextBox tb = txtboxList[0];
                        System.Windows.Data.BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                        if (be != null)
                        {
                            selecteditemPropName = be.ParentBinding.Path.Path;
                        }
                        // The multi-format text box is rebound exactly as in GetHeaderFieldsNew,
                        // so the default written below goes through the chosen converter.
                        if (tb is MultiTextBox)
                        {
                            if (combolablesList.Count > 0)
                            {
                                List<XElement> filteredheaderXEle = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                                if (filteredheaderXEle != null && filteredheaderXEle.Count > 0)
                                {
                                    foreach (XElement eb in filteredheaderXEle.Elements())
                                    {
                                        if (eb.Name.ToString().Equals("BndMemDataTypeData"))
                                        {
                                            if (eb.Attribute("ColumnName") != null)
                                            {
                                                System.Windows.Data.Binding bind = new System.Windows.Data.Binding(selecteditemPropName);
                                                bind.Mode = System.Windows.Data.BindingMode.TwoWay;
                                                bind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                                                if (eb.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    (tb as MultiTextBox).BndMemDataTypeId = Convert.ToInt32(eb.Attribute("BndMemDataTypeId").Value);
                                                }
                                                if (eb.Attribute("BndMemDataTypeId") != null)
                                                {
                                                    if ((tb as MultiTextBox).BndMemDataTypeId == 3)
                                                    {
                                                        bind.Converter = new AmountConverter();
                                                    }
                                                    else if ((tb as MultiTextBox).BndMemDataTypeId == 4)
                                                    {
                                                        bind.Converter = new QtyConverter();
                                                    }
                                                    else if ((tb as MultiTextBox).BndMemDataTypeId == 5)
                                                    {
                                                        bind.Converter = new RateConverter();
                                                    }
                                                }
                                                tb.SetBinding(TextBox.TextProperty, bind);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        SetConfigurationDefaultValues(selecteditemPropName, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (checkboxList != null && checkboxList.Count > 0 && combolablesList != null && combolablesList.Count > 0)
                    {
                        // Check-box panels with a label get their defaults from their own routine.
                        SetCheckBoxDefaultValues(configColumnsXEleList, combolablesList, sp, checkboxList, headerData);
                    }
                    else
                    {
                        SetConfigurationDefaultValues(string.Empty, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the combo's config element by label text and applies its default to the bound
        /// header property. Nothing happens when there is no label or no matching element, and only
        /// the first match is used.
        /// </summary>
        private void SetComboBoxDefaultValue(string bindingMember, List<XElement> configColumnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, object headerData, ComboBox comboBox, int typeId)
        {
            if (combolablesList.Count > 0)
            {
                List<XElement> filteredheaderXEle = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                if (filteredheaderXEle != null && filteredheaderXEle.Count > 0)
                {
                    SetDefaultValue(filteredheaderXEle[0], headerData, bindingMember);
                }
            }
        }

        /// <summary>
        /// Configures a combo panel that has no matching menu item, in four steps: it sets the
        /// label caption, records the group ids, reloads the combo's items for those groups, and
        /// then applies the default value and the common properties.
        /// </summary>
        private void SetConfigurationOfValuesNew(string bindingMember, List<XElement> configColumnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, object headerData, ComboBox comboBox, int typeId)
        {
            if (combolablesList.Count > 0)
            {
                // ColumnName is read without a null check on every config element, so each one
                // must have it.
                List<XElement> filteredheaderXEle = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                if (filteredheaderXEle != null && filteredheaderXEle.Count > 0)
                {
                    // A Caption attribute is required on the matched element. An empty caption
                    // keeps the label's current text.
                    if (!string.IsNullOrEmpty(filteredheaderXEle[0].Attribute("Caption").Value))
                    {
                        // Setting Text replaces the label's inlines, so the CustomRun added for
                        // config types 1 and 2 always follows the new caption.
                        combolablesList[0].Text = filteredheaderXEle[0].Attribute("Caption").Value;
                        if (combolablesList[0].ConfigTypeId == 1 || combolablesList[0].ConfigTypeId == 2)
                        {
                            CustomRun lbl = new CustomRun();
                            combolablesList[0].Inlines.Add(lbl);
                        }
                    }

                    // A non-empty GroupValue is stored both on the label and in the combo's Tag.
                    // An absent or empty GroupValue leaves any GroupId the label already had.
                    if (filteredheaderXEle[0].Attribute("GroupValue") != null)
                    {
                        if (!string.IsNullOrEmpty(filteredheaderXEle[0].Attribute("GroupValue").Value))
                        {
                            combolablesList[0].GroupId = filteredheaderXEle[0].Attribute("GroupValue").Value;
                            comboBox.Tag = filteredheaderXEle[0].Attribute("GroupValue").Value;
                        }
                    }

                    // Group ids are comma-separated numbers; for example "12,15" yields the list
                    // 12 and 15. Each part goes through Convert.ToInt64, so an empty or
                    // non-numeric part throws a FormatException.
                    if (!string.IsNullOrEmpty(combolablesList[0].GroupId))
                    {
                        List<long> xYearIdList = new List<long>();
                        string[] arrGroupIds = combolablesList[0].GroupId.Split(',');
                        if (arrGroupIds != null && arrGroupIds.Count() > 0)
                        {
                            foreach (var arrg in arrGroupIds)
                            {
                                xYearIdList.Add(Convert.ToInt64(arrg));
                            }

                            System.Reflection.PropertyInfo propInfo = null;
                            // Reflection finds the public property on headerData named by the
                            // binding path. Its type name picks which master list gets loaded, and
                            // nothing is loaded when the path is empty or headerData is null.
                            if (!string.IsNullOrEmpty(bindingMember))
                            {
                                if (headerData != null)
                                {
                                    propInfo = headerData.GetType().GetProperty(bindingMember);
                                }
                            }
                            if (propInfo != null)
                            {
                                string propTypeName = propInfo.PropertyType.Name.ToString();
                                // Party and common masters are fetched by the group ids through
                                // lh. The field always takes the fetched result, but the combo's
                                // ItemsSource changes only when that result is non-empty, so an
                                // empty result leaves the previous items on screen.
                                if (propTypeName.Equals("PartyMstData"))
                                {
                                    partyMstDataList = lh.GetTop50AccountsMastersFromDataBaseBasedonParentId(xYearIdList);
                                    if (partyMstDataList != null && partyMstDataList.Count > 0)
                                    {
                                        comboBox.ItemsSource = partyMstDataList;
                                    }
                                }
                                else if (propTypeName.Equals("CommonMstData"))
                                {
                                    commonMstDataList = lh.GetTop50CommonMastersFromDataBaseBasedonParentId(xYearIdList);
                                    if (commonMstDataList != null && commonMstDataList.Count > 0)
                                    {
                                        comboBox.ItemsSource = commonMstDataList;
                                    }
                                }
                                else if (propTypeName.Equals("BarcodePolicyMstData"))
                                {
                                    //This is not available For BarcodePolicy
                                }
                            }
                        }
                    }


                    // The default is applied after the items are loaded, so a default item can
                    // come from the group-filtered list.
                    SetDefaultValue(filteredheaderXEle[0], headerData, bindingMember);
                    GetCommonProperties(combolablesList[0], sp, filteredheaderXEle[0]);
                }
            }
        }

        /// <summary>
        /// Rebinds a multi-format grid column, and optionally its footer, from the
        /// BndMemDataTypeData children of a body config element. The column must be an
        /// EntryDataGridMultiTextColumn and a totalled footer must be an EntryDataGridAmountColumn.
        /// </summary>
        private void ApplyColumnTypeForMultiTextColumn(XElement bodyXElement, DataGridColumn col, DataGridColumn footerCol)
        {
            // Any exception, for example a column of another type or a non-numeric id, ends
            // processing and is discarded. Changes made for earlier child elements stay in place.
            try
            {
                if (bodyXElement.HasElements)
                {
                    foreach (XElement eb in bodyXElement.Elements())
                    {
                        if (eb.Name.ToString().Equals("BndMemDataTypeData"))
                        {
                            if (eb.Attribute("ColumnName") != null)
                            {
                                string memberName = eb.Attribute("ColumnName").Value;
                                // Unlike the header text boxes, the grid column is bound to the
                                // path named by the child's ColumnName.
                                System.Windows.Data.Binding bind = new System.Windows.Data.Binding(memberName);
                                bind.Mode = System.Windows.Data.BindingMode.TwoWay;
                                bind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                                (col as EntryDataGridMultiTextColumn).Binding = bind;
                                if (eb.Attribute("BndMemDataTypeId") != null)
                                {
                                    (col as EntryDataGridMultiTextColumn).BndMemDataTypeId = Convert.ToInt32(eb.Attribute("BndMemDataTypeId").Value);
                                }
                                if (eb.Attribute("BndMemDataTypeId") != null)
                                {
                                    // The converter follows the same id mapping as the header
                                    // boxes: 3 amount, 4 quantity, 5 rate.
                                    if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 3)
                                    {
                                        bind.Converter = new AmountConverter();
                                    }
                                    else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 4)
                                    {
                                        bind.Converter = new QtyConverter();
                                    }
                                    else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 5)
                                    {
                                        bind.Converter = new RateConverter();
                                    }
                                }
                                // Only the exact lowercase value "true" turns on the footer
                                // binding.
                                if (eb.Attribute("Total") != null && eb.Attribute("Total").Value == "true")
                                {
                                    ImportHelper helper = new ImportHelper();
                                    // The footer keeps its current member name, read from the
                                    // footer column, and gets a fresh two-way binding to it.
                                    var fixName = helper.GetBindingMember((footerCol as DataGridColumn));
                                    string footerName = fixName.Name;
                                    System.Windows.Data.Binding footerbind = new System.Windows.Data.Binding(footerName);
                                    footerbind.Mode = System.Windows.Data.BindingMode.TwoWay;
                                    footerbind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                                    (footerCol as EntryDataGridAmountColumn).Binding = footerbind;

                                    if (eb.Attribute("BndMemDataTypeId") != null)
                                    {
                                        // The footer converter is chosen from the body column's
                                        // data-type id, so totals are formatted the same way as
                                        // the cells.
                                        if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 3)
                                        {
                                            footerbind.Converter = new AmountConverter();
                                        }
                                        else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 4)
                                        {
                                            footerbind.Converter = new QtyConverter();
                                        }
                                        else if ((col as EntryDataGridMultiTextColumn).BndMemDataTypeId == 5)
                                        {
                                            footerbind.Converter = new RateConverter();
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

            }
            catch
            {

            }
        }
        // The captioned header field bound to propName takes its place in the tab order and its
        // configured height; its combo keeps showing displayPath.
        void SetCaption(string propName, string displayPath, WrapPanel wpHeader, int tabIndex, double height)
        {
            // Every panel whose combo binding matches is updated, not only the first one.
            foreach (StackPanel sp in wpHeader.Children.OfType<StackPanel>())
            {
                // Only the first combo in each panel is checked, and panels without a combo are
                // skipped.
                ComboBox cb = sp.Children.OfType<ComboBox>().FirstOrDefault();
                System.Windows.Data.BindingExpression be = cb == null ? null : cb.GetBindingExpression(Selector.SelectedItemProperty);
                // Path equality is an exact string comparison, so an empty propName matches only
                // combos whose binding path is also empty.
                if (be != null && be.ParentBinding.Path.Path == propName)
                {
                    cb.TabIndex = tabIndex;
                    cb.DisplayMemberPath = displayPath;
                    sp.Height = height;
                }
            }
        }
    }
}
