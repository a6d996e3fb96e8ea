/*
 * Builds the WPF input controls for a user report's options and the dictionary-backed object they
 * bind to. ReportOptionsDesignProcess walks the report's option columns and, for each column name
 * not yet seen, calls HeaderColumnAddingProcess. That method picks a label and editor from the
 * column's DataType, seeds a default value under the column name in a shared dictionary, and binds
 * the editor two-way to that name. Once every option is added, the dictionary is wrapped in a
 * DynamicReportDataObject and set as the panel's DataContext, which is what all those bindings
 * resolve against. Handlers pass button clicks and empty master combos to an IReportBtnClick
 * callback, and typing in some master combos runs a prefix search to autocomplete.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// A struct, so each copy carries its own _btnClick; the event handlers below are bound to the
    /// copy that existed when they were attached.
    /// </summary>
    public struct ReportDesignerHelper
    {
        /// <summary>
        /// Callback that receives button clicks and empty-master-combo loads; every handler checks
        /// it for null before use.
        /// </summary>
        TalleTor.Rules.IReportBtnClick _btnClick;
        /// <summary>
        /// Appends controls for one option column to sp and returns that same panel. Every branch
        /// except Button adds a label (Caption, or ColumnName when Caption is null or empty, width
        /// 80) and then an editor whose width is data.Width when positive, else 150. Each editor
        /// binds TwoWay with PropertyChanged to a path equal to ColumnName, so it edits the
        /// headerDict entry of that name once the dictionary becomes the DataContext. A DataType
        /// matching no branch adds nothing and leaves headerDict unchanged.
        /// </summary>
        public StackPanel HeaderColumnAddingProcess(LandevelReportColumnsData data, StackPanel sp, Dictionary<string, object> headerDict, TalleTor.Rules.IReportBtnClick btnClick)
        {
            // Must be stored before any handler is attached below, because attaching a struct's
            // instance method as a handler captures a boxed copy of the struct at that moment.
            _btnClick = btnClick;
            // Date and DateTime columns both get a date picker whose default value is the current
            // date and time.
            if (data.DataType.Equals(LandevelEnums.LandevelDataTypes.DateTime.ToString()) || data.DataType.Equals(LandevelEnums.LandevelDataTypes.Date.ToString()))
            {
                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                ReportDatePicker dtpDate = new ReportDatePicker();
                dtpDate.Width = data.Width > 0 ? data.Width : 150;
                // The dictionary entry's value type decides what the binding reads and writes:
                // here a DateTime, later a CommonMstData, string, decimal or int.
                AddMemberToDictionary(data, DateTime.Now, headerDict);
                Binding bind = new Binding();
                bind.Path = new PropertyPath(data.ColumnName);
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                dtpDate.SetBinding(DatePicker.SelectedDateProperty, bind);
                dtpDate.Tag = data;
                sp.Children.Add(dtpDate);
            }
            else if (data.DataType.Equals(LandevelEnums.LandevelDataTypes.List.ToString()))
            {
                ReportListHelper reportHelper = new ReportListHelper();


                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Name = data.ColumnName;
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                // MultiSelection 0 means a single-choice combo; any other value gives a check-box
                // combo paired with a text box that shows the selection.
                if (data.MultiSelection == 0)
                {
                    CustomComboBox comboBox = new CustomComboBox();
                    comboBox.Width = data.Width > 0 ? data.Width : 150;
                    comboBox.Name = data.ColumnName;
                    // Items are loaded once, when the control is built, for the column's master
                    // type id in the column's sort order.
                    List<CommonMstData> cmb = reportHelper.GetMastersByTypeIds(Convert.ToInt32(data.MstType.Id), data.Orderby);
                    comboBox.ItemsSource = cmb;
                    // The selected item itself (a CommonMstData) is stored, so DisplayMemberPath
                    // shows its Name while the dictionary keeps the whole object.
                    AddMemberToDictionary(data, new CommonMstData(), headerDict);
                    Binding bind = new Binding(data.ColumnName);
                    bind.Mode = BindingMode.TwoWay;
                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    comboBox.DisplayMemberPath = "Name";
                    comboBox.SetBinding(Selector.SelectedItemProperty, bind);
                    comboBox.Tag = data;
                    // Autocomplete on typing; see combo_PreviewTextInput, which acts only for
                    // certain master types.
                    comboBox.PreviewTextInput += combo_PreviewTextInput;
                    sp.Children.Add(comboBox);
                }
                else
                {
                    CustomComboWithCheckBoxAdv comboBox = new CustomComboWithCheckBoxAdv();
                    comboBox.Width = data.Width > 0 ? data.Width : 150;
                    // The list starts with an "All" entry with id 0, followed by the masters
                    // converted to selection items.
                    data.combocheckBoxList.Add(new ReportSelectionCommonMstData(0, "All"));
                    List<CommonMstData> cmb = reportHelper.GetMastersByTypeIds(Convert.ToInt32(data.MstType.Id), data.Orderby);
                    data.combocheckBoxList.AddRange(reportHelper.GetMastersByTypeIds(cmb));
                    comboBox.ItemsSource = data.combocheckBoxList;
                    // The bound value is this read-only text box's string, not the combo's checked
                    // items; comboSelectedText links the two so the combo can write its selection
                    // text into it.
                    CustomTextBox tb = new CustomTextBox();
                    tb.Width = comboBox.Width;
                    // Named ColumnName plus "s", e.g. "Branch" becomes "Branchs", so it differs
                    // from the label, which is named ColumnName.
                    tb.Name = data.ColumnName + "s";
                    tb.Height = 30;
                    tb.Margin = new Thickness(5, 0, 0, 0);
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.AcceptsReturn = true;
                    tb.IsReadOnly = true;
                    tb.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    tb.Padding = new Thickness(0);
                    AddMemberToDictionary(data, string.Empty, headerDict);
                    Binding bind = new Binding();
                    bind.Path = new PropertyPath(data.ColumnName);
                    bind.Mode = BindingMode.TwoWay;
                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    tb.SetBinding(TextBox.TextProperty, bind);
                    tb.Tag = data;
                    comboBox.Tag = data;
                    // Double-clicking the text box opens the narration control on its text.
                    tb.MouseDoubleClick += tbCB_MouseDoubleClick;
                    comboBox.comboSelectedText = tb;
                    sp.Children.Add(comboBox);
                    sp.Children.Add(tb);
                }
            }
            else if (data.DataType.Equals(LandevelEnums.LandevelDataTypes.Master.ToString()))
            {
                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Name = data.ColumnName;
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                CustomComboBox comboBox = new CustomComboBox();
                comboBox.Width = data.Width > 0 ? data.Width : 150;
                comboBox.Name = data.ColumnName;
                // Master combos start with no items; the column is kept on data.UIElement, and
                // Combo_Loaded lets the callback fill the combo when it first loads.
                AddMemberToDictionary(data, new CommonMstData(), headerDict);
                Binding bind = new Binding(data.ColumnName);
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                comboBox.DisplayMemberPath = "Name";
                comboBox.SetBinding(Selector.SelectedItemProperty, bind);
                comboBox.Tag = data;
                data.UIElement = comboBox;
                comboBox.Loaded += Combo_Loaded;
                sp.Children.Add(comboBox);
            }
            else if (data.DataType.Equals("Decimal") || data.DataType.Equals(LandevelEnums.LandevelDataTypes.Amount.ToString()) ||
                data.DataType.Equals(LandevelEnums.LandevelDataTypes.Rate.ToString()) || data.DataType.Equals(LandevelEnums.LandevelDataTypes.Qty.ToString()))
            {
                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Name = data.ColumnName;
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                DecimalTextBox txtBox = new DecimalTextBox();
                txtBox.Width = data.Width > 0 ? data.Width : 150;
                txtBox.Name = data.ColumnName;
                AddMemberToDictionary(data, 0.0m, headerDict);
                Binding bind = new Binding();
                bind.Path = new PropertyPath(data.ColumnName);
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                // Chooses the display converter from the same DataType string, so Rate and Qty
                // format differently from Decimal and Amount.
                ApplyConverter(data.DataType, bind);
                txtBox.SetBinding(TextBox.TextProperty, bind);
                txtBox.Tag = data;
                sp.Children.Add(txtBox);
            }
            else if (data.DataType.Equals(LandevelEnums.LandevelDataTypes.String.ToString()))
            {
                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Name = data.ColumnName;
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                CustomTextBox txtBox = new CustomTextBox();
                txtBox.Width = data.Width > 0 ? data.Width : 150;
                txtBox.Name = data.ColumnName;
                AddMemberToDictionary(data, string.Empty, headerDict);
                Binding bind = new Binding();
                bind.Path = new PropertyPath(data.ColumnName);
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                txtBox.Tag = data;
                txtBox.SetBinding(TextBox.TextProperty, bind);
                sp.Children.Add(txtBox);
            }
            else if (data.DataType.Equals(LandevelEnums.LandevelDataTypes.Int.ToString()))
            {
                CustomLabel txtLabel = new CustomLabel();
                if (!string.IsNullOrEmpty(data.Caption))
                {
                    txtLabel.Text = data.Caption;
                }
                else
                {
                    txtLabel.Text = data.ColumnName;
                }
                txtLabel.Name = data.ColumnName;
                txtLabel.Width = 80;
                sp.Children.Add(txtLabel);

                IntTextBox txtBox = new IntTextBox();
                txtBox.Width = data.Width > 0 ? data.Width : 150;
                txtBox.Name = data.ColumnName;
                AddMemberToDictionary(data, 0, headerDict);
                Binding bind = new Binding();
                bind.Path = new PropertyPath(data.ColumnName);
                bind.Mode = BindingMode.TwoWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                txtBox.SetBinding(TextBox.TextProperty, bind);
                txtBox.Tag = data;
                sp.Children.Add(txtBox);
            }
            else if (data.DataType.Equals("Button"))
            {
                CustomButton btn = new CustomButton();
                btn.Width = data.Width > 0 ? data.Width : 80;
                // Only an empty-string Caption falls back to ColumnName here, unlike the labels,
                // which also treat null as missing.
                btn.Content = data.Caption == string.Empty ? data.ColumnName : data.Caption;
                btn.Tag = data;
                btn.Click += cb_Click;
                sp.Children.Add(btn);
            }


            return sp;
        }

        /// <summary>
        /// Passes the button, its column definition (from Tag) and the current option values (from
        /// DataContext) to the callback; either lookup is null if the cast fails.
        /// </summary>
        private void cb_Click(object sender, RoutedEventArgs e)
        {
            CustomButton btn = sender as CustomButton;
            if (btn != null)
            {
                LandevelReportColumnsData reportSelection = btn.Tag as LandevelReportColumnsData;
                DynamicReportDataObject reportOptionsData = btn.DataContext as DynamicReportDataObject;
                if (_btnClick != null)
                    _btnClick.ButtonProcess(btn, e, reportSelection, reportOptionsData);
            }
        }

        /// <summary>
        /// When a master combo loads and its bound value has Id 0, meaning nothing has been chosen
        /// yet, the callback is asked to populate it.
        /// </summary>
        private void Combo_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (_btnClick != null)
            {
                if (cmb != null)
                {
                    if (cmb.Tag != null)
                    {
                        if (cmb.Tag is LandevelReportColumnsData)
                        {
                            LandevelReportColumnsData reportData = cmb.Tag as LandevelReportColumnsData;
                            DynamicReportDataObject optionsData = cmb.DataContext as DynamicReportDataObject;
                            if (optionsData != null && reportData != null)
                            {
                                // Looks up the CommonMstData stored under this column's name in
                                // the option object; the default set in HeaderColumnAddingProcess
                                // is a new CommonMstData.
                                if (optionsData.GetCommonMstDataResultOfMember(reportData.ColumnName).Id == 0)
                                {
                                    _btnClick.HeaderCheckBoxProcess(sender, e, cmb.Tag as LandevelReportColumnsData, null);
                                }

                            }
                        }
                    }
                }
            }
            // Marks the event handled on every path, including when no callback is set.
            e.Handled = true;
        }
        void tbCB_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            NotepadCallingProcess(sender);
        }
        /// <summary>
        /// Builds a NarrationShortCutKeyForBodyUC from the text box's text and name with 1 as the
        /// third argument; any exception this throws is caught and discarded.
        /// </summary>
        private void NotepadCallingProcess(object sender)
        {
            try
            {
                CustomTextBox tb = sender as CustomTextBox;
                if (tb != null)
                {
                    NarrationShortCutKeyForBodyUC narrationUC = new NarrationShortCutKeyForBodyUC(tb.Text, tb.Name, 1);
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Sets a converter only for the four numeric types; any other type leaves the binding
        /// without a converter.
        /// </summary>
        void ApplyConverter(string dataType, Binding binding)
        {
            if (dataType.Equals("Decimal") || dataType.Equals(LandevelEnums.LandevelDataTypes.Amount.ToString()))
            {
                binding.Converter = new AmountConverter();
            }
            else if (dataType.Equals(LandevelEnums.LandevelDataTypes.Rate.ToString()))
            {
                binding.Converter = new RateConverter();
            }
            else if (dataType.Equals(LandevelEnums.LandevelDataTypes.Qty.ToString()))
            {
                binding.Converter = new QtyConverter();
            }
        }

        /// <summary>
        /// The first value added under a name is kept and later ones are ignored, which also tells
        /// ReportOptionsDesignProcess that a column name has been seen.
        /// </summary>
        void AddMemberToDictionary(LandevelReportColumnsData data, object value, Dictionary<string, object> headerDict)
        {
            if (!headerDict.ContainsKey(data.ColumnName))
            {
                headerDict.Add(data.ColumnName, value);
            }
        }

        /// <summary>
        /// Makes a value usable inside a quoted LIKE pattern: quotes are doubled and the wildcard
        /// characters are put in brackets. For example a_b%'c becomes a[_]b[%]''c.
        /// </summary>
        string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // '[' must be replaced first; otherwise the brackets added around % and _ would
            // themselves be escaped again.
            return value.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Autocomplete for master combos: the prefix to search is built from the box's text, the
        /// caret position and the typed text, up to 50 matching names are loaded, and the first
        /// match is selected with its untyped tail highlighted. When the handler sets e.Handled,
        /// the typed character is not inserted normally, because the text has already been set
        /// here.
        /// </summary>
        private void combo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            List<CommonMstData> masterslst = new List<CommonMstData>();
            bool beforeTextInputFlag = false;
            if (cmb != null && cmb.Tag != null)
            {
                LandevelReportColumnsData reportColumnData = cmb.Tag as LandevelReportColumnsData;
                if (reportColumnData != null)
                {
                    // Only the Process, Account, Asset and Item master types autocomplete; typing
                    // in other combos is left to the default behavior.
                    if (reportColumnData.MstType.Id.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Process)) ||
                         reportColumnData.MstType.Id.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Account)) || reportColumnData.MstType.Id.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Asset)) ||
                         reportColumnData.MstType.Id.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Item)))
                    {
                        string searchstring = string.Empty;
                        searchstring += e.Text;

                        // The editable combo's inner TextBox is needed to read the caret and set
                        // the selection.
                        TextBox textBox = DataGridHelper.GetVisualChild<TextBox>(cmb);
                        if (textBox != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string _capturedText = textBox.Text;
                            // e.Text minus its last character; for a single typed character this
                            // is "", so the next test holds only when the box is empty.
                            string RemovedText_Rev1 = searchstring.Remove(searchstring.Length - 1).ToString();
                            int selectionstart = textBox.SelectionStart;
                            string query = string.Empty;
                            // Empty box: the search prefix is just the typed text.
                            if (RemovedText_Rev1 == _capturedText)
                            {
                                query = "select Top 50 * from dbo.Mst where TypeId = " + reportColumnData.MstType.Id + " and Name like '" + EscapeLikeValue(e.Text) + "%' and GroupId = 0 order by Name  for xml raw('MstData'), root('Mst')";
                                masterslst = new ReportListHelper().GetMstList(query);
                                cmb.ItemsSource = masterslst;
                                if (cmb.HasItems)
                                {

                                    cmb.SelectedIndex = 0;

                                    textBox.Text = cmb.Text.Trim();
                                    textBox.SelectAll();

                                    // Selects from index 1 onward so that only the first typed
                                    // character stays unselected and the suggested rest is
                                    // replaced by the next keystroke; the caret goes to
                                    // selectionstart + 1, i.e. 1 for an empty box.
                                    textBox.Select(1, textBox.Text.Length);
                                    textBox.SelectionStart = selectionstart + 1;
                                    e.Handled = true;
                                    beforeTextInputFlag = true;
                                }

                            }
                            else
                            {
                                // The box already has text, so the prefix depends on where the
                                // caret is.
                                searchstring = string.Empty;
                                // Caret inside the text: the prefix is the text before the caret
                                // plus the typed text. For example, with "Cash", caret at 2 and
                                // typed "r", the search is for "Car".
                                if (selectionstart < _capturedText.Length)
                                {
                                    string RemovedText = _capturedText.Remove(selectionstart);
                                    query = "select Top 50 * from dbo.Mst where TypeId = " + reportColumnData.MstType.Id + " and Name like '" + EscapeLikeValue(RemovedText + e.Text) + "%' and GroupId = 0 order by Name  for xml raw('MstData'), root('Mst')";
                                    masterslst = new ReportListHelper().GetMstList(query);
                                    cmb.ItemsSource = masterslst;
                                    if (cmb.HasItems)
                                    {

                                        cmb.SelectedIndex = 0;
                                        textBox.Text = cmb.Text.Trim();
                                        textBox.SelectAll();
                                        textBox.Select(selectionstart + 1, textBox.Text.Length);
                                        textBox.SelectionStart = selectionstart + 1;
                                        e.Handled = true;
                                        // When the resulting prefix is a single character, the
                                        // selection is reset below to start after that character,
                                        // as in the empty-box case.
                                        if ((RemovedText + e.Text).Length == 1)
                                        {
                                            beforeTextInputFlag = true;
                                        }
                                    }
                                    else
                                    {
                                        // No match and the caret is just before the last
                                        // character: the text is cut to the prefix only if the
                                        // typed character differs from that last character;
                                        // otherwise default input proceeds.
                                        if ((selectionstart + 1) == _capturedText.Length)
                                        {
                                            string stringcheck = _capturedText[_capturedText.Length - 1].ToString();
                                            if (e.Text != stringcheck)
                                            {
                                                cmb.Text = RemovedText + e.Text;
                                                textBox.SelectionStart = selectionstart + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // Compares the typed character with the one at the
                                            // caret, e.g. "Cash" with caret 1 checks "a"; an equal
                                            // character leaves the event unhandled.
                                            string stringRem = _capturedText.Remove(selectionstart + 1);
                                            string stringcheck = stringRem[stringRem.Length - 1].ToString();
                                            if (stringcheck != e.Text)
                                            {
                                                cmb.Text = RemovedText + e.Text;
                                                textBox.SelectionStart = selectionstart + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at or past the end: the prefix is the whole current
                                    // text plus the typed text.
                                    query = "select Top 50 * from dbo.Mst where TypeId = " + reportColumnData.MstType.Id + " and Name like '" + EscapeLikeValue(_capturedText + e.Text) + "%' and GroupId = 0 order by Name  for xml raw('MstData'), root('Mst')";
                                    masterslst = new ReportListHelper().GetMstList(query);
                                    cmb.ItemsSource = masterslst;
                                    if (cmb.HasItems)
                                    {

                                        cmb.SelectedIndex = 0;
                                        textBox.Text = cmb.Text.Trim();
                                        textBox.SelectAll();
                                        textBox.Select(selectionstart + 1, textBox.Text.Length);
                                        textBox.SelectionStart = selectionstart + 1;
                                        e.Handled = true;

                                    }
                                    else
                                    {
                                        // No match: the typed text is appended manually, since the
                                        // event is marked handled.
                                        cmb.Text = _capturedText + e.Text;
                                        textBox.SelectionStart = selectionstart + 1;
                                        e.Handled = true;
                                    }

                                }

                            }
                            // The drop-down is opened after every non-empty keystroke in the box,
                            // whether or not anything matched.
                            cmb.IsDropDownOpen = true;
                            // Set only in the single-character cases, moving the caret back to
                            // just after the first character.
                            if (beforeTextInputFlag)
                            {
                                textBox.Select(1, textBox.Text.Length);
                                textBox.SelectionStart = 1;
                                beforeTextInputFlag = false;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Does nothing unless the report features define colour columns. Otherwise it loads the
        /// grid style resources, applies the colour-converter row style to the report's table view,
        /// and applies the colour cell style only to grid columns whose FieldName appears as a
        /// Binding attribute.
        /// </summary>
        public void AssignRowAndCellStyle(DevExpReportGridControl dynamicReport, GarlaRex.ControlFactory.DevExpGridControl gridControl, ReportFeaturesData reportfeaturesData)
        {
            if (reportfeaturesData.AllColorColsXEle != null)
            {
                var resources = new ResourceDictionary { Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute) };
                (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)resources["DevExpressDataGridRowStyleUsingColorConverter"];

                // Child elements without a Binding attribute are skipped; the remaining attribute
                // values are matched against column field names.
                var valueToColorCols = reportfeaturesData.AllColorColsXEle.Elements().Where(x => x.Attribute("Binding") != null).Select(x => x.Attribute("Binding").Value).ToList();
                if (valueToColorCols != null)
                {
                    // Every column in gridControl.Columns is treated as a DevExpGridTextColumn.
                    foreach (DevExpGridTextColumn col in gridControl.Columns)
                    {
                        if (valueToColorCols.Contains(col.FieldName))
                        {
                            col.CellStyle = (Style)resources["DevExpressDataGridCellStyleUsingColorConverter"];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates the options UI and its data object together; the option object replaces
        /// reportData._reportOptData and becomes spOptions' DataContext, so its controls bind to
        /// it.
        /// </summary>
        public void ReportOptionsDesignProcess(LandevelUserReportData reportData, WrapPanel spOptions, TalleTor.Rules.IReportBtnClick btnClick)
        {
            Dictionary<string, object> headerDict = new Dictionary<string, object>();
            if (reportData.reportOptionsList != null && reportData.reportOptionsList.Count() > 0)
            {
                foreach (var data in reportData.reportOptionsList)
                {
                    // A column name already in the dictionary is skipped, so a repeated option
                    // gets only its first control; Button columns never enter the dictionary and
                    // so are not skipped.
                    if (!headerDict.ContainsKey(data.ColumnName))
                    {
                        StackPanel sp = new StackPanel();
                        sp.Margin = new Thickness(1);
                        sp.Orientation = Orientation.Horizontal;
                        // A fresh helper per option; each one stores btnClick in its own _btnClick
                        // before attaching handlers.
                        ReportDesignerHelper reportdesignerHelper = new ReportDesignerHelper();
                        sp = reportdesignerHelper.HeaderColumnAddingProcess(data, sp, headerDict, btnClick);
                        spOptions.Children.Add(sp);
                    }
                }
            }
            // Adds the logged-in user's id as an extra option value unless an option column
            // already uses that name.
            if (!headerDict.ContainsKey("LoginUser"))
                headerDict.Add("LoginUser", LoginUserSession._userId);
            // Built only after every control has seeded its default, so the object contains every
            // bound name when the bindings first resolve.
            reportData._reportOptData = new DynamicReportDataObject(headerDict);
            spOptions.DataContext = reportData._reportOptData;
        }
        /// <summary>
        /// Returns a new button named btnView, 100 wide, with no click handler attached here.
        /// </summary>
        public CustomButton ViewButtonAddingProcess()
        {
            CustomButton viewButton = new CustomButton();
            viewButton.Content = "View";
            viewButton.Name = "btnView";
            viewButton.Width = 100;
            return viewButton;
        }
        /// <summary>
        /// Same as the view button, but captioned Pivot and named btnPivot.
        /// </summary>
        public CustomButton PivotButtonAddingProcess()
        {
            CustomButton viewButton = new CustomButton();
            viewButton.Content = "Pivot";
            viewButton.Name = "btnPivot";
            viewButton.Width = 100;
            return viewButton;
        }
    }
}
