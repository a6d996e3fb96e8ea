/*
 * Applies XML column configuration to the controls of a report header. GetHeaderFieldsForReports
 * walks each child StackPanel of the header, picks a branch by the first kind of control it finds
 * (combo box, date picker, text box, button, check box, or none), reads that control's binding
 * path, and finds the XElement whose ColumnName equals the panel's label text, or whose TypeId
 * equals the combo's type id. From that element it sets the caption, visibility, read-only state
 * and default value on the header data object. Per-panel state such as typeId and the combo item
 * lists lives in shared fields that each combo panel overwrites. The height methods separately
 * resize a panel and its labels and text boxes when the configured Height differs from
 * DesignHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Grid; 
using System.Windows.Documents;
using System.Reflection;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>  
        /// To set height for textbox field when user changes width settings through design width  
        /// </summary>  
        /// <param name="configColumnsXEleList"></param>  
        /// <param name="bindingMember"></param>  
        /// <param name="sp"></param>  
        /// <param name="objList"></param>  
        public void SetHeaderFieldTextBoxHeight(List<XElement> configColumnsXEleList, string bindingMember, StackPanel sp, List<object> objList)
        {
            // Spaces are stripped from ColumnName before the comparison, so a column named
            // "Customer Name" matches the binding member "CustomerName".
            var columnsXEleList = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Replace(" ", "").Equals(bindingMember)).ToList();
            if (columnsXEleList != null && columnsXEleList.Count > 0)
            {
                // Only acts when both attributes exist and their text differs; for example, Height
                // "40" and DesignHeight "25" give the panel and its controls a height of 40, while
                // equal values leave everything unchanged.
                if (columnsXEleList[0].Attribute("Height") != null && columnsXEleList[0].Attribute("DesignHeight") != null && columnsXEleList[0].Attribute("Height").Value != columnsXEleList[0].Attribute("DesignHeight").Value)
                { 
                    // Convert.ToInt32 on a string throws FormatException if the Height text is not
                    // a plain integer.
                    int height = Convert.ToInt32(columnsXEleList[0].Attribute("Height").Value);
                    sp.Height = height;
                    // The panel and every label or text box in objList get the same height.
                    HeightSettingProcess(objList, height);
                }
            }
        }

        /// <summary>  
        /// change combolabel and textbox height settings  
        /// </summary>  
        /// <param name="objList"></param>  
        /// <param name="height"></param>  
        public void HeightSettingProcess(List<object> objList, int height)
        {
            // Objects that are neither a CustomLabel nor a CustomTextBox are skipped.
            foreach (var obj in objList)
            {
                var combolabel = obj as CustomLabel;
                var textbox = obj as CustomTextBox;

                if (combolabel != null)
                {
                    combolabel.Height = height;

                }
                else if (textbox != null)
                {
                    textbox.Height = height;
                    // Wrapping is turned on so that the text can use the extra height, since a
                    // single-line box would not fill it.
                    textbox.TextWrapping = TextWrapping.Wrap;
                }
            }
        }

        /// <summary>  
        ///To get header fields in reports  
        ///If datasource having header fields captions that captions will be shown here  
        /// </summary>  
        /// <param name="configColumnsXEleList"></param>  
        /// <param name="headerData"></param>  
        /// <param name="spHeader"></param>  
        public void GetHeaderFieldsForReports(List<XElement> configColumnsXEleList, object headerData, StackPanel spHeader)
        {
            // Only menu items with a non-empty caption are kept, because their caption is used as
            // the fallback label text for combo boxes.
            var filteredLandevelMenuItemDataList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
            // Only direct StackPanel children are processed, and each one is treated as one header
            // field row made of a label and its control.
            var panelsList = spHeader.Children.OfType<StackPanel>().ToList();
            if (panelsList != null && panelsList.Count > 0)
            {
                foreach (var sp in panelsList)
                {
                    var combolablesList = sp.Children.OfType<CustomLabel>().ToList();
                    var combolist = sp.Children.OfType<ComboBox>().ToList();
                    var textBoxList = sp.Children.OfType<TextBox>().ToList();
                    var datePickerList = sp.Children.OfType<DatePicker>().ToList();
                    var buttonsList = sp.Children.OfType<Button>().ToList();
                    var checkBoxList = sp.Children.OfType<CheckBox>().ToList();
                    // The branches are checked in order: combo, date picker, text box, button,
                    // check box. A panel that holds both a combo and a text box goes through the
                    // combo branch only.
                    if (combolist != null && combolist.Count > 0)
                    {
                        var bindingMember = string.Empty;
                        // typeId is a shared field, reset here so that a plain ComboBox that is
                        // neither custom type leaves it at 0 instead of keeping the previous
                        // panel's value.
                        typeId = 0;
                        // The id is taken from CustomComboBox first and from CustomPartyComboBox
                        // only when the first cast fails.
                        var combobox = combolist[0] as CustomComboBox;
                        var partyCombobox = new CustomPartyComboBox();
                        if (combobox == null)
                        {
                            partyCombobox = combolist[0] as CustomPartyComboBox;
                            if (partyCombobox != null)
                            {
                                typeId = partyCombobox.TypeId;
                            }
                        }
                        else
                        {
                            typeId = combobox.TypeId;
                        }
                        var combo = combolist[0] as ComboBox;

                        // The path of the SelectedItem binding names the property on headerData
                        // that a default value is later written to; with no binding it stays
                        // empty.
                        var binding = combo.GetBindingExpression(Selector.SelectedItemProperty);
                        if (binding != null)
                        {
                            bindingMember = binding.ParentBinding.Path.Path;
                        }
                        // Each list field receives the ItemsSource only if the source is a list of
                        // that element type; otherwise the `as` cast yields null, replacing the
                        // new empty list assigned just before. The three MstType fields all get
                        // the same reference.
                        roundoffTypeList = new List<MstType>();
                        roundoffTypeList = combo.ItemsSource as List<MstType>;

                        vehicleGroupList = new List<MstType>();
                        vehicleGroupList = combo.ItemsSource as List<MstType>;

                        customerGroupList = new List<MstType>();
                        customerGroupList = combo.ItemsSource as List<MstType>;

                        partyMstDataList = new List<PartyMstData>();
                        commonMstDataList = new List<CommonMstData>();
                        itemMstDataList = new List<ItemMstData>();

                        partyMstDataList = combo.ItemsSource as List<PartyMstData>;
                        commonMstDataList = combo.ItemsSource as List<CommonMstData>;
                        itemMstDataList = combo.ItemsSource as List<ItemMstData>;

                        barCodePolicyMstDataList = new List<BarcodePolicyMstData>();
                        barCodePolicyMstDataList = combo.ItemsSource as List<BarcodePolicyMstData>;
                        // _branch is reset to a fresh object for every combo panel.
                        _branch = new CommonMstData();
                        // A combo whose type id matches a captioned menu item is configured
                        // through ComboBoxesProcess, which matches config by TypeId; any other
                        // combo is matched by its label text like the other controls.
                        var filteredLandevelMenuItemDataList1 = filteredLandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(typeId)).ToList();
                        if (filteredLandevelMenuItemDataList1 != null && filteredLandevelMenuItemDataList1.Count > 0)
                        {
                            // typeId is passed as a string because it is compared with the text of
                            // the TypeId attribute.
                            ComboBoxesProcess(combolablesList, sp, headerData, configColumnsXEleList, bindingMember, filteredLandevelMenuItemDataList1[0], typeId.ToString());
                        }
                        else
                        {
                            SetConfigurationOfValues(bindingMember, configColumnsXEleList, combolablesList, sp, headerData);
                        }
                    }
                    else if (datePickerList != null && datePickerList.Count > 0)
                    {
                        var bindingMember = string.Empty;
                        var datePicker = datePickerList[0];
                        // For date pickers the binding path comes from SelectedDate, so a default
                        // can be written to that property.
                        var binding = datePicker.GetBindingExpression(DatePicker.SelectedDateProperty);
                        if (binding != null)
                        {
                            bindingMember = binding.ParentBinding.Path.Path;
                        }
                        SetConfigurationOfValues(bindingMember, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (textBoxList != null && textBoxList.Count > 0)
                    {
                        var bindingMember = string.Empty;
                        var txtBox = textBoxList[0];
                        // For text boxes the binding path comes from the Text property.
                        var binding = txtBox.GetBindingExpression(TextBox.TextProperty);
                        if (binding != null)
                        {
                            bindingMember = binding.ParentBinding.Path.Path;
                        }
                        SetConfigurationOfValues(bindingMember, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                    else if (buttonsList != null && buttonsList.Count > 0)
                    {
                        // Buttons only get a caption and visibility; no binding member is read and
                        // no default value is set.
                        SetButtonsFieldsCaptions(configColumnsXEleList, combolablesList, sp, buttonsList);
                    }
                    else if (checkBoxList != null && checkBoxList.Count > 0)
                    {
                        SetCheckBoxListFieldsCaptions(configColumnsXEleList, combolablesList, sp, checkBoxList, headerData);
                    }
                    else
                    {
                        // A panel with only a label still gets its caption and common properties,
                        // with an empty binding member for the default value.
                        SetConfigurationOfValues(string.Empty, configColumnsXEleList, combolablesList, sp, headerData);
                    }
                }

            }
        }

        /// <summary>  
        /// Generate checkbox captions and checkbox content if datasource has captions  
        /// checkbox content and combolabel things  
        /// </summary>  
        /// <param name="columnsXEleList"></param>  
        /// <param name="combolablesList"></param>  
        /// <param name="sp"></param>  
        /// <param name="checkBoxList"></param>  
        /// <param name="headerData"></param>  
        private void SetCheckBoxListFieldsCaptions(List<XElement> columnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, List<CheckBox> checkBoxList,
            object headerData)
        {
            var bindingMember = string.Empty;
            var checkBox = checkBoxList[0];
            // The checkbox binding path on IsChecked names the headerData property that receives
            // the default.
            var binding = checkBox.GetBindingExpression(ToggleButton.IsCheckedProperty);
            if (binding != null)
            {
                bindingMember = binding.ParentBinding.Path.Path;
            }
            // Requires at least one label in the panel, since its current text is the lookup key;
            // an empty label list throws ArgumentOutOfRangeException.
            var columnsList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
            if (columnsList != null && columnsList.Count > 0)
            {
                if (!string.IsNullOrEmpty(columnsList[0].Attribute("Caption").Value))
                {
                    // A checkbox that has its own content shows the caption itself; otherwise the
                    // caption goes to the label beside it.
                    if (checkBoxList[0].Content != null)
                        checkBoxList[0].Content = columnsList[0].Attribute("Caption").Value;
                    else
                        combolablesList[0].Text = columnsList[0].Attribute("Caption").Value;
                }
                // Only "0" keeps the row visible, and any other value collapses the whole panel.
                // The IsHidden attribute must be present.
                if (columnsList[0].Attribute("IsHidden").Value == "0")
                {
                    sp.Visibility = Visibility.Visible;
                }
                else
                {
                    sp.Visibility = Visibility.Collapsed;
                }
                // Read-only only disables the checkbox and never re-enables it, so a panel reused
                // after a "1" stays disabled.
                if (columnsList[0].Attribute("IsReadOnly") != null && columnsList[0].Attribute("IsReadOnly").Value == "1")
                {
                    checkBoxList[0].IsEnabled = false;
                }

                if (columnsList[0].Attribute("DefaultValue") != null && !string.IsNullOrEmpty(columnsList[0].Attribute("DefaultValue").Value))
                {
                    // Only the default "1" is applied, so a configured default can turn a value on
                    // but "0" leaves the current value as it is.
                    if (columnsList[0].Attribute("DefaultValue").Value.Equals("1"))
                    {
                        if (!string.IsNullOrEmpty(bindingMember))
                        {
                            int number = 0;
                            // For "1" the parse always succeeds, so number is 1.
                            bool isNumeric = int.TryParse(columnsList[0].Attribute("DefaultValue").Value, out number);
                            if (isNumeric)
                            {
                                var propertyCheck = headerData.GetType().GetProperty(bindingMember);
                                if (propertyCheck != null)
                                {
                                    var columnType = propertyCheck.PropertyType;
                                    // The type is matched by its simple Name, so an int property
                                    // gets 1 and a bool property gets true; a nullable bool has
                                    // the name "Nullable`1" and is left unchanged.
                                    if (columnType.Name.Equals("Int32"))
                                    {
                                        headerData.GetType().GetProperty(bindingMember).SetValue(headerData, number, null);
                                    }
                                    else if (columnType.Name.Equals("Boolean"))
                                    {
                                        headerData.GetType().GetProperty(bindingMember).SetValue(headerData, Convert.ToBoolean(number), null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>  
        /// chekbox default value setting  
        /// </summary>  
        /// <param name="columnsXEleList"></param>  
        /// <param name="combolablesList"></param>  
        /// <param name="sp"></param>  
        /// <param name="checkBoxList"></param>  
        /// <param name="headerData"></param>  
        private void SetCheckBoxDefaultValues(List<XElement> columnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, List<CheckBox> checkBoxList, object headerData)
        {
            // Applies the same default-value rule as SetCheckBoxListFieldsCaptions, but without
            // touching captions, visibility or read-only state.
            var bindingMember = string.Empty;
            var checkBox = checkBoxList[0];
            var binding = checkBox.GetBindingExpression(ToggleButton.IsCheckedProperty);
            if (binding != null)
            {
                bindingMember = binding.ParentBinding.Path.Path;
            }
            // The label's text is the lookup key, so this must run before any caption has replaced
            // that text.
            var columnsList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
            if (columnsList != null && columnsList.Count > 0)
            {

                if (columnsList[0].Attribute("DefaultValue") != null && !string.IsNullOrEmpty(columnsList[0].Attribute("DefaultValue").Value))
                {
                    // As in the caption method, only "1" writes a value: 1 to an Int32 property or
                    // true to a Boolean property.
                    if (columnsList[0].Attribute("DefaultValue").Value.Equals("1"))
                    {
                        if (!string.IsNullOrEmpty(bindingMember))
                        {
                            int number = 0;
                            bool isNumeric = int.TryParse(columnsList[0].Attribute("DefaultValue").Value, out number);
                            if (isNumeric)
                            {
                                var propertyCheck = headerData.GetType().GetProperty(bindingMember);
                                if (propertyCheck != null)
                                {
                                    var columnType = propertyCheck.PropertyType;
                                    if (columnType.Name.Equals("Int32"))
                                    {
                                        headerData.GetType().GetProperty(bindingMember).SetValue(headerData, number, null);
                                    }
                                    else if (columnType.Name.Equals("Boolean"))
                                    {
                                        headerData.GetType().GetProperty(bindingMember).SetValue(headerData, Convert.ToBoolean(number), null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>  
        /// update caption onto buttons  
        /// </summary>  
        /// <param name="columnsXEleList"></param>  
        /// <param name="combolablesList"></param>  
        /// <param name="sp"></param>  
        /// <param name="btnsList"></param>  
        private void SetButtonsFieldsCaptions(List<XElement> columnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, List<Button> btnsList)
        {
            // A button without content has no key to look up and is left as it is.
            if (btnsList[0].Content != null)
            {
                // The key is the button's visible text, even when an image sits beside it.
                var content = ContentFromImageandText(btnsList);
                var columnsList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(content)).ToList();
                if (columnsList != null && columnsList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(columnsList[0].Attribute("Caption").Value))
                    {
                        // The caption replaces the whole Content with a string, so an
                        // image-and-text StackPanel on the button is dropped.
                        btnsList[0].Content = columnsList[0].Attribute("Caption").Value;
                    }
                    // As for checkboxes, only IsHidden "0" keeps the row visible.
                    if (columnsList[0].Attribute("IsHidden").Value == "0")
                    {
                        sp.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        sp.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>  
        /// To extract content from image and text for finding this unique button  
        /// </summary>  
        /// <param name="btnsList"></param>  
        /// <returns></returns>  
        private string ContentFromImageandText(List<Button> btnsList)
        {
            var content = string.Empty;
            // For an image-and-text button, the text of the last TextBlock child is used; with no
            // TextBlock the key stays empty and matches only a ColumnName that is empty.
            if (btnsList[0].Content is StackPanel)
            {
                var btnStackPanel = btnsList[0].Content as StackPanel;
                if (btnStackPanel != null)
                {
                    foreach (var child in btnStackPanel.Children)
                    {
                        var tBlock = child as TextBlock;
                        if (tBlock != null)
                        {
                            content = tBlock.Text;
                        }
                    }
                }
            }
            else
            {
                // Any other content is turned into its ToString() text, which for a plain string
                // caption is the caption itself.
                content = btnsList[0].Content.ToString();
            }
            return content;
        }

        /// <summary>  
        /// if column as caption is not need to update and findout  
        /// Go with default column caption  
        /// columns set up from configurator  
        /// </summary>  
        /// <param name="bindingMember"></param>  
        /// <param name="configColumnsXEleList"></param>  
        /// <param name="combolablesList"></param>  
        /// <param name="sp"></param>  
        /// <param name="headerData"></param>  
        private void SetConfigurationDefaultValues(string bindingMember, List<XElement> configColumnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, object headerData)
        {
            // Only the default value is applied here; the label text and common properties stay
            // unchanged.
            if (combolablesList.Count > 0)
            {
                // The label text has to still be the original column name, because a caption
                // written earlier would no longer match ColumnName.
                var columnsXEleList1 = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                if (columnsXEleList1 != null && columnsXEleList1.Count > 0)
                {
                    SetDefaultValue(columnsXEleList1[0], headerData, bindingMember);
                }
            }
        }



        /// <summary>  
        ///To set captions onto controls  
        ///find matched control name and update caption  
        /// </summary>  
        /// <param name="bindingMember"></param>  
        /// <param name="configColumnsXEleList"></param>  
        /// <param name="combolablesList"></param>  
        /// <param name="sp"></param>  
        /// <param name="headerData"></param>  
        private void SetConfigurationOfValues(string bindingMember, List<XElement> configColumnsXEleList, List<CustomLabel> combolablesList, StackPanel sp, object headerData)
        {
            // A panel without a label is left untouched.
            if (combolablesList.Count > 0)
            {
                // The first element whose ColumnName equals the label text wins, and any later
                // duplicates are ignored.
                var columnsXEleList1 = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text.ToString())).ToList();
                if (columnsXEleList1 != null && columnsXEleList1.Count > 0)
                {
                    // An empty caption keeps the label's existing text, which is the column name.
                    if (!string.IsNullOrEmpty(columnsXEleList1[0].Attribute("Caption").Value))
                    {
                        combolablesList[0].Text = columnsXEleList1[0].Attribute("Caption").Value;
                        // Labels with ConfigTypeId 1 or 2 get an empty CustomRun appended after
                        // the caption text.
                        if (combolablesList[0].ConfigTypeId == 1 || combolablesList[0].ConfigTypeId == 2)
                        {
                            var tmpCustomRun = new CustomRun();
                            combolablesList[0].Inlines.Add(tmpCustomRun);
                        }

                    }
                    // The default value and common properties are applied even when the caption is
                    // empty.
                    SetDefaultValue(columnsXEleList1[0], headerData, bindingMember);
                    GetCommonProperties(combolablesList[0], sp, columnsXEleList1[0]);
                }
            }
        }

        /// <summary>
        /// Configures a combo row whose type is a captioned menu item. It first looks for config
        /// with a matching TypeId and uses its caption, or the menu caption when that is empty.
        /// Without a TypeId match it falls back to matching ColumnName against the label text.
        /// </summary>
        private void ComboBoxesProcess(List<CustomLabel> combolablesList, StackPanel sp, object headerData, List<XElement> configColumnsXEleList, string bindingMember, LandevelMenuItemData fmData, string comboTypeId)
        {
            if (combolablesList != null && combolablesList.Count > 0)
            {
                // The label must belong directly to this panel; otherwise nothing is changed.
                if (combolablesList[0].Parent.Equals(sp))
                {
                    // Every config element is read for a TypeId attribute here, unlike the other
                    // lookups, which key on ColumnName.
                    var columnsXEleList1 = configColumnsXEleList.Where(x => x.Attribute("TypeId").Value.Equals(comboTypeId)).ToList();
                    if (columnsXEleList1 != null && columnsXEleList1.Count > 0)
                    {
                        if (string.IsNullOrEmpty(columnsXEleList1[0].Attribute("Caption").Value))
                        {
                            combolablesList[0].Text = fmData.MenuItemCaption;
                        }
                        else
                        {
                            combolablesList[0].Text = columnsXEleList1[0].Attribute("Caption").Value;
                            if (combolablesList[0].ConfigTypeId == 1 || combolablesList[0].ConfigTypeId == 2)
                            {
                                var tmpCustomRun = new CustomRun();
                                combolablesList[0].Inlines.Add(tmpCustomRun);
                            }
                        }
                        // A default value is applied only in the TypeId branch; the ColumnName
                        // fallback below never sets one.
                        SetDefaultValue(columnsXEleList1[0], headerData, bindingMember);
                        GetCommonProperties(combolablesList[0], sp, columnsXEleList1[0]);
                    }
                    else
                    {
                        // The label text still holds the original column name at this point, since
                        // no caption has been written yet in this branch.
                        var columnsXEleList = configColumnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(combolablesList[0].Text)).ToList();
                        if (columnsXEleList != null && columnsXEleList.Count > 0)
                        {
                            // The caption is written even when it is empty; the check that follows
                            // then replaces it with the menu caption.
                            var caption = columnsXEleList[0].Attribute("Caption").Value;
                            combolablesList[0].Text = caption;
                            GetCommonProperties(combolablesList[0], sp, columnsXEleList[0]);
                        }
                        // This runs after the lookup above, so the label ends with the menu
                        // caption when no ColumnName match was found or its Caption is empty.
                        if (columnsXEleList == null || columnsXEleList.Count == 0 || string.IsNullOrEmpty(columnsXEleList[0].Attribute("Caption").Value))
                        {
                            combolablesList[0].Text = fmData.MenuItemCaption;
                        }
                    }
                    
                }
            }
        }
    }
}
