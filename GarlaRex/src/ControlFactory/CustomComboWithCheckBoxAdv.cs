/*
 * Provides an editable WPF combo box whose drop-down shows one check box per item, and treats
 * typed text as a live search over master records. Each typed character or Back/Delete press
 * builds a search prefix, asks the ReportListHelper field for matching records of the column's
 * master type, and rebuilds the item list so that checked items stay in it. The column descriptor
 * held in Tag supplies the master type and ordering, and it receives the rebuilt list, which also
 * becomes ItemsSource. Moving the mouse over the control writes the checked names into the
 * optional comboSelectedText box. The selection handler keeps SelectedItem cleared, so the check
 * state alone records the choice.
 */
using GarlaRex.Helpers;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
/// <summary>
/// Items are expected to be a List&lt;ReportSelectionCommonMstData&gt; whose entries can be cast to
/// CommonMstData for Name and Id. The search and summary handlers rebuild or read the list only
/// when ItemsSource is of that type, and Tag must hold a LandevelReportColumnsData for the search
/// handlers.
/// </summary>
public class CustomComboWithCheckBoxAdv : ComboBox
    {
        /// <summary>
        /// Supplies the search results: every text change calls GetMastersByTypeIds on it with the
        /// column's master type, a pattern ending in % and the column's order.
        /// </summary>
        private ReportListHelper _rlh = default(ReportListHelper);
        /// <summary>
        /// Optional external text box that the mouse-move handler fills with the names of the
        /// checked items. While it is null, the mouse-move handler does nothing.
        /// </summary>
        public CustomTextBox comboSelectedText;
        private int masterTypeId = 0;
        private int typeId = 0;
        private MasterType masterTypeData = default(MasterType);

        /// <summary>
        /// Builds the look, the check-box item template and the event wiring. IsEditable must stay
        /// true, because both input handlers find the template's inner TextBox and edit its text
        /// and caret directly.
        /// </summary>
        public CustomComboWithCheckBoxAdv()
        {
            // Custom Style is used to alter the standard comboboxstyle of a WPF ComboBox.
            ResourceDictionary dict = new ResourceDictionary();
            // The style is loaded by pack URI from a resource dictionary in another assembly, and
            // only its ComboBoxStyle entry is used.
            dict.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)dict["ComboBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            this.IsEditable = true;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string fontType = LoginUserSession._appFontStyle;
            // The session's font size replaces the 12 set a few lines above. The weight turns bold
            // only when the session font style string is exactly "Bold".
            this.FontSize = LoginUserSession._appFontSize;
            this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (fontType == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            // Frame work factory creates visual tree instead of xaml
            FrameworkElementFactory factory = GetFrameWorkFactoryForComboBox();


            factory.Name = "dgcomboSelected";

            // bind the check box to the Selected and Name properties of the items
            Binding bd = new Binding("Selected");
            bd.Mode = BindingMode.TwoWay;
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factory.SetBinding(CheckBox.IsCheckedProperty, bd);

            // Supplies each item's Name as the check box caption.
            Binding bdt = new Binding("Name");
            bdt.Mode = BindingMode.TwoWay;
            bdt.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            factory.SetBinding(CheckBox.IsCheckedProperty, bd);
            factory.SetBinding(CheckBox.ContentProperty, bdt);





            // Add mouse enter and mouse leave events
            factory.AddHandler(UIElement.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseEnter));
            factory.AddHandler(UIElement.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseLeave));




            DataTemplate dataTemplate = new DataTemplate();
            dataTemplate.VisualTree = factory;

            // Set the combobox item template
            this.ItemTemplate = dataTemplate;

            this.MouseMove += new MouseEventHandler(CustomComboWithCheckBoxAdv_MouseMove);

            // Selection is cleared on every change, and typing and Back/Delete are intercepted
            // before the inner TextBox applies them.
            this.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(CustomComboWithCheckBoxAdv_SelectionChanged);
            this.PreviewTextInput += new TextCompositionEventHandler(comboCheckBox_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(comboCheckBox_PreviewKeyDown);

        }

        /// <summary>
        /// Sets SelectedItem back to null whenever it changes, so the combo box never keeps a
        /// picked row; the choice lives only in each item's Selected flag.
        /// </summary>
        private void CustomComboWithCheckBoxAdv_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CustomComboWithCheckBoxAdv ccb = sender as CustomComboWithCheckBoxAdv;
            if (ccb != null)
            {
                ccb.SelectedItem = null;
            }
        }

        /// <summary>
        /// Handles each typed character. It works out the new search text from the caret position,
        /// fetches the matching records and merges them with the items already checked. It then
        /// rewrites the text and caret itself and marks the event handled, so the TextBox does not
        /// insert the character again. Enter ("\r") is ignored, and any exception is caught and
        /// dropped.
        /// </summary>
        private void comboCheckBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                CustomComboWithCheckBoxAdv ccb = sender as CustomComboWithCheckBoxAdv;
                if (ccb != null)
                {
                    if (e.Text != "\r")
                    {
                        LandevelReportColumnsData columnData = ccb.Tag as LandevelReportColumnsData;
                        bool isAll = false;
                        string conString = string.Empty;
                        conString += e.Text;
                        // The inner TextBox of the editable template holds the typed text and the
                        // caret. When it is not found, nothing below runs and the key is left to
                        // normal input.
                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(ccb);
                        dynamic collection = ccb.ItemsSource;
                        if (txt != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string textString = txt.Text;
                            // conString is only the one typed character, so removing its last
                            // character leaves newText empty. The comparison below is therefore
                            // true only while the text box is still empty, which makes this branch
                            // the first-character case. Example: typing "a" into an empty box
                            // gives newText "" and textString "".
                            string newText = conString.Remove(conString.Length - 1).ToString();
                            int selectionIndex = txt.SelectionStart;
                            if (newText == textString)
                            {
                                List<ReportSelectionCommonMstData> checkboxList = collection as List<ReportSelectionCommonMstData>;
                                if (checkboxList != null)
                                {
                                    // Checked items are set aside so they survive the new search
                                    // whatever it returns.
                                    List<ReportSelectionCommonMstData> selectedData = checkboxList.Where(x => x.Selected.Equals(true)).ToList();
                                    List<ReportSelectionCommonMstData> tempList = new List<ReportSelectionCommonMstData>();
                                    // The pattern is just the typed character followed by %.
                                    tempList = _rlh.GetMastersByTypeIds(columnData.MstType, conString + "%", columnData.Orderby);
                                    if (selectedData != null && selectedData.Count() > 0)
                                    {
                                        // This merge rule is shared by every branch. If "All" is
                                        // checked, the list starts with the checked items and
                                        // gains each fetched record whose Id is not already among
                                        // them. Otherwise, fetched records that are not checked
                                        // come first and the checked ones are appended. Example:
                                        // checked Id 1 and fetched Ids 1, 2, 3 give the order 2,
                                        // 3, 1.
                                        if (selectedData.Where(x => ((CommonMstData)x).Name.Equals("All")).Count() > 0)
                                        {
                                            checkboxList = selectedData;
                                            foreach (ReportSelectionCommonMstData rsdata in tempList)
                                            {
                                                int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                if (IsAvail == 0)
                                                    checkboxList.Add(rsdata);
                                            }
                                        }
                                        else
                                        {
                                            checkboxList = new List<ReportSelectionCommonMstData>();
                                            foreach (ReportSelectionCommonMstData rsdata in tempList)
                                            {
                                                int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                if (IsAvail == 0)
                                                    checkboxList.Add(rsdata);
                                            }
                                            checkboxList.AddRange(selectedData);
                                        }

                                    }
                                    else
                                    {
                                        // With nothing checked, the fetched list replaces the
                                        // items unchanged.
                                        checkboxList = tempList;
                                    }

                                    // The column descriptor and the combo box end up holding the
                                    // same list instance, so later handlers see the same items
                                    // through either one.
                                    columnData.combocheckBoxList = checkboxList;
                                    ccb.ItemsSource = columnData.combocheckBoxList;
                                }
                                // When records matched, the text becomes just the typed character
                                // and the caret goes after it; isAll later moves the selection
                                // start back to 1.
                                if (ccb.HasItems)
                                {
                                    txt.Text = conString.Trim();
                                    txt.SelectAll();
                                    txt.Select(1, txt.Text.Length);
                                    txt.SelectionStart = selectionIndex + 1;
                                    e.Handled = true;
                                    isAll = true;
                                }
                            }
                            else
                            {
                                // Cleared because this path builds its text from textString and
                                // the caret instead.
                                conString = string.Empty;
                                // Taken when the caret is inside the existing text rather than at
                                // its end.
                                if (selectionIndex < textString.Length)
                                {
                                    // Only the text before the caret is kept, and the typed
                                    // character replaces everything after it. Example: text "abcd"
                                    // with the caret at 2 and "x" typed gives the pattern "abx%"
                                    // and, when records match, the text "abx" with the caret at 3.
                                    string newTextIndex = textString.Remove(selectionIndex);
                                    List<ReportSelectionCommonMstData> checkboxList = collection as List<ReportSelectionCommonMstData>;
                                    if (checkboxList != null)
                                    {
                                        List<ReportSelectionCommonMstData> selectedData = checkboxList.Where(x => x.Selected.Equals(true)).ToList();
                                        List<ReportSelectionCommonMstData> tempList = new List<ReportSelectionCommonMstData>();
                                        tempList = _rlh.GetMastersByTypeIds(columnData.MstType, newTextIndex + e.Text + "%", columnData.Orderby);
                                        if (selectedData != null && selectedData.Count() > 0)
                                        {
                                            if (selectedData.Where(x => ((CommonMstData)x).Name.Equals("All")).Count() > 0)
                                            {
                                                checkboxList = selectedData;
                                                foreach (ReportSelectionCommonMstData rsdata in tempList)
                                                {
                                                    int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                    if (IsAvail == 0)
                                                        checkboxList.Add(rsdata);
                                                }
                                            }
                                            else
                                            {
                                                checkboxList = new List<ReportSelectionCommonMstData>();
                                                foreach (ReportSelectionCommonMstData rsdata in tempList)
                                                {
                                                    int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                    if (IsAvail == 0)
                                                        checkboxList.Add(rsdata);
                                                }
                                                checkboxList.AddRange(selectedData);
                                            }

                                        }
                                        else
                                        {
                                            checkboxList = tempList;
                                        }

                                        columnData.combocheckBoxList = checkboxList;
                                        ccb.ItemsSource = columnData.combocheckBoxList;
                                    }
                                    if (ccb.HasItems)
                                    {
                                        txt.Text = newTextIndex + e.Text;
                                        txt.SelectAll();
                                        txt.Select(selectionIndex + 1, txt.Text.Length);
                                        txt.SelectionStart = selectionIndex + 1;
                                        e.Handled = true;
                                        // A one-character result means the caret was at position
                                        // 0. isAll then resets the selection to start at 1 below.
                                        if ((newTextIndex + e.Text).Length == 1)
                                        {
                                            isAll = true;
                                        }
                                    }
                                    else if (selectionIndex + 1 == textString.Length)
                                    {
                                        string testLetter = textString[textString.Length - 1].ToString();
                                        if (e.Text != testLetter)
                                        {
                                            txt.Text = newTextIndex + e.Text;
                                            txt.SelectionStart = selectionIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // With no matches and the caret further left, the
                                        // character right after the caret is compared with the
                                        // typed one. Example: text "abcd", caret 1, typing "x"
                                        // compares against "b", sets the text to "ax" and puts the
                                        // caret at 2.
                                        string index = textString.Remove(selectionIndex + 1);
                                        string testLetter = index[index.Length - 1].ToString();
                                        if (testLetter != e.Text)
                                        {
                                            txt.Text = newTextIndex + e.Text;
                                            txt.SelectionStart = selectionIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end: the search uses the whole text plus the
                                    // typed character.
                                    List<ReportSelectionCommonMstData> checkboxList = collection as List<ReportSelectionCommonMstData>;
                                    if (checkboxList != null)
                                    {
                                        List<ReportSelectionCommonMstData> selectedData = checkboxList.Where(x => x.Selected.Equals(true)).ToList();
                                        List<ReportSelectionCommonMstData> tempList = new List<ReportSelectionCommonMstData>();
                                        tempList = _rlh.GetMastersByTypeIds(columnData.MstType, textString + e.Text + "%", columnData.Orderby);
                                        if (selectedData != null && selectedData.Count() > 0)
                                        {
                                            if (selectedData.Where(x => ((CommonMstData)x).Name.Equals("All")).Count() > 0)
                                            {
                                                checkboxList = selectedData;
                                                foreach (ReportSelectionCommonMstData rsdata in tempList)
                                                {
                                                    int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                    if (IsAvail == 0)
                                                        checkboxList.Add(rsdata);
                                                }
                                            }
                                            else
                                            {
                                                checkboxList = new List<ReportSelectionCommonMstData>();
                                                foreach (ReportSelectionCommonMstData rsdata in tempList)
                                                {
                                                    int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                                    if (IsAvail == 0)
                                                        checkboxList.Add(rsdata);
                                                }
                                                checkboxList.AddRange(selectedData);
                                            }

                                        }
                                        else
                                        {
                                            checkboxList = tempList;
                                        }

                                        columnData.combocheckBoxList = checkboxList;
                                        ccb.ItemsSource = columnData.combocheckBoxList;
                                    }
                                    // Whether or not records matched, the text gains the character
                                    // and the caret moves past it; only the selection handling
                                    // differs.
                                    if (ccb.HasItems)
                                    {
                                        txt.Text = textString + e.Text;
                                        txt.SelectAll();
                                        txt.Select(selectionIndex + 1, txt.Text.Length);
                                        txt.SelectionStart = selectionIndex + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        txt.Text = textString + e.Text;
                                        txt.SelectionStart = selectionIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }

                            // The drop-down opens after every handled character so the rebuilt
                            // list shows at once.
                            ccb.IsDropDownOpen = true;
                            // After a first character, the selection start is put at 1, just past
                            // that character.
                            if (isAll)
                            {
                                txt.Select(1, txt.Text.Length);
                                txt.SelectionStart = 1;
                                isAll = false;
                            }

                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Back and Delete both cut the text at the selection start when text is selected. Without
        /// a selection Back removes the character before the caret and Delete the one after it.
        /// </summary>
        private void comboCheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Back and Delete are handled. Every path below marks the event handled, so
                // the TextBox never applies the key itself and finalString is the only source of
                // the new text.
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    CustomComboWithCheckBoxAdv ccb = sender as CustomComboWithCheckBoxAdv;
                    if (ccb != null)
                    {
                        LandevelReportColumnsData columnData = ccb.Tag as LandevelReportColumnsData;
                        TextBox txt = DataGridHelper.GetVisualChild<TextBox>(ccb);
                        string finalString = txt.Text;
                        int selectionIndex = txt.SelectionStart;
                        if (txt != null)
                        {
                            if (!string.IsNullOrEmpty(txt.SelectedText))
                            {
                                if (selectionIndex > 0)
                                {
                                    // Example: text "abcd" with "c" alone selected, starting at
                                    // index 2, becomes "ab". A selection starting at 0 empties the
                                    // text.
                                    finalString = finalString.Remove(selectionIndex).ToString();
                                }
                                else
                                    finalString = string.Empty;
                            }
                            else
                            {
                                // Without a selection Backspace removes the character before the
                                // caret and Delete the one after it.
                                int at = e.Key == Key.Delete ? selectionIndex : selectionIndex - 1;
                                // Example: text "abcd" with the caret at 2: Back gives "acd" and
                                // Delete gives "abd". Back at caret 0, or Delete at the end,
                                // leaves the text as it is.
                                finalString = at >= 0 && at < finalString.Length ? finalString.Remove(at, 1) : finalString;
                            }
                            List<ReportSelectionCommonMstData> checkboxList = ccb.ItemsSource as List<ReportSelectionCommonMstData>;
                            if (checkboxList != null)
                            {
                                List<ReportSelectionCommonMstData> selectedData = checkboxList.Where(x => x.Selected).ToList();
                                List<ReportSelectionCommonMstData> tempList = new List<ReportSelectionCommonMstData>();
                                // The remaining text plus % is searched, so an emptied box
                                // searches on % alone.
                                tempList = _rlh.GetMastersByTypeIds(columnData.MstType, finalString + "%", columnData.Orderby);
                                if (selectedData != null && selectedData.Count() > 0)
                                {
                                    if (selectedData.Where(x => ((CommonMstData)x).Name.Equals("All")).Count() > 0)
                                    {
                                        checkboxList = selectedData;
                                        foreach (ReportSelectionCommonMstData rsdata in tempList)
                                        {
                                            int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                            if (IsAvail == 0)
                                                checkboxList.Add(rsdata);
                                        }
                                    }
                                    else
                                    {
                                        checkboxList = new List<ReportSelectionCommonMstData>();
                                        // When the text is emptied and "All" is not checked, a new
                                        // "All" entry with only its Name set goes first, so it can
                                        // be checked again.
                                        if (string.IsNullOrEmpty(finalString))
                                        {
                                            ReportSelectionCommonMstData tempData = new ReportSelectionCommonMstData();
                                            tempData.Name = "All";
                                            checkboxList.Add(tempData);
                                        }
                                        foreach (ReportSelectionCommonMstData rsdata in tempList)
                                        {
                                            int IsAvail = selectedData.Where(x => ((CommonMstData)x).Id.Equals(((CommonMstData)rsdata).Id)).Count();
                                            if (IsAvail == 0)
                                                checkboxList.Add(rsdata);
                                        }
                                        checkboxList.AddRange(selectedData);
                                    }

                                }
                                else
                                {
                                    // Nothing checked: the optional "All" entry comes first, then
                                    // every fetched record in the order returned.
                                    checkboxList = new List<ReportSelectionCommonMstData>();
                                    if (string.IsNullOrEmpty(finalString))
                                    {
                                        ReportSelectionCommonMstData tempData = new ReportSelectionCommonMstData();
                                        tempData.Name = "All";
                                        checkboxList.Add(tempData);
                                    }
                                    checkboxList.AddRange(tempList);
                                }

                                columnData.combocheckBoxList = checkboxList;
                                ccb.ItemsSource = columnData.combocheckBoxList;
                            }


                            // With matches, the trimmed text is written here. The block below runs
                            // as well and then writes finalString untrimmed.
                            if (ccb.HasItems)
                            {
                                txt.Text = finalString.Trim();
                                txt.SelectAll();
                                txt.Select(1, txt.Text.Length);
                                txt.SelectionStart = selectionIndex + 1;
                                e.Handled = true;
                            }
                        }

                        // Setting SelectedIndex raises SelectionChanged, and that handler clears
                        // SelectedItem again, so no row stays picked.
                        if (ccb.HasItems)
                        {
                            ccb.SelectedIndex = 0;
                            txt.Text = finalString;
                            txt.SelectAll();
                            txt.Select(selectionIndex + 1, txt.Text.Length);
                            txt.SelectionStart = selectionIndex + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            // With no items, the text is set through the combo box's Text property
                            // rather than the inner TextBox.
                            ccb.Text = finalString;
                            txt.SelectionStart = selectionIndex + 1;
                            e.Handled = true;
                        }
                        // The drop-down opens on every Back or Delete so the rebuilt list is
                        // visible.
                        ccb.IsDropDownOpen = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Refreshes the comboSelectedText summary on every mouse move over the control. Checked
        /// names are joined with commas, each new name in front, so they come out reversed: checked
        /// A, B, C give "C,B,A". If "All" is among them, the summary is just "All". No checked
        /// items, a source that is not the expected list, or an empty list all clear the summary.
        /// </summary>
        void CustomComboWithCheckBoxAdv_MouseMove(object sender, MouseEventArgs e)
        {

            if (comboSelectedText != null)
            {
                try
                {
                    string conString = string.Empty;
                    CustomComboWithCheckBoxAdv customComboBox = sender as CustomComboWithCheckBoxAdv;
                    if (customComboBox != null)
                    {
                        List<ReportSelectionCommonMstData> checkboxList = customComboBox.ItemsSource as List<ReportSelectionCommonMstData>;
                        if (checkboxList != null && checkboxList.Count() > 0)
                        {
                            // Names are read through the CommonMstData view of each checked item.
                            List<string> Selecteditems = checkboxList.Where(x => x.Selected.Equals(true)).Select(x => ((CommonMstData)x).Name).ToList();
                            if (Selecteditems != null && Selecteditems.Count() > 0)
                            {
                                conString = string.Empty;
                                if (Selecteditems.Contains("All"))
                                {
                                    conString = "All";
                                }
                                else
                                {
                                    foreach (string item in Selecteditems)
                                    {
                                        if (!string.IsNullOrEmpty(conString))
                                            conString = item + "," + conString;
                                        else
                                            conString = item;
                                    }
                                }

                                comboSelectedText.Text = conString;

                            }
                            else
                            {
                                conString = string.Empty;
                                comboSelectedText.Text = conString;
                            }
                        }
                        else
                        {
                            conString = string.Empty;
                            comboSelectedText.Text = conString;
                        }
                    }
                    else
                    {
                        conString = string.Empty;
                        comboSelectedText.Text = conString;
                    }
                }
                catch
                {

                }
            }

        }

        /// <summary>
        /// Restores a white background and black text when the pointer leaves a row, undoing
        /// chbx_MouseEnter.
        /// </summary>
        private void chbx_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            if (chkBox != null)
            {
                chkBox.Background = Brushes.White;
                chkBox.Foreground = Brushes.Black;
            }
        }

        // Method to change background color and foreground color of children inside the combobox
        private void chbx_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Paired with chbx_MouseLeave, which resets these colours.
            CheckBox chkBox = sender as CheckBox;
            if (chkBox != null)
            {
                chkBox.Background = Brushes.LightSkyBlue;
                chkBox.Foreground = Brushes.Yellow;
            }
        }

        // Method to create a framework factory for the combobox template
        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            // The visual tree of each item is a single CheckBox. Its bindings, name and handlers
            // are added by the constructor.
            return new FrameworkElementFactory(typeof(CheckBox));
        }
        /// <summary>
        /// Plain stored value with no logic; it is set by callers and not interpreted by the
        /// handlers here.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        public MasterType MasterTypeData
        {
            get
            {
                return masterTypeData;
            }
            set
            {
                masterTypeData = value;
            }
        }
    }
}
