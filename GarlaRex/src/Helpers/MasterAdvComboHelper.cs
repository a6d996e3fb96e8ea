/*
 * Type-ahead filtering for an editable ComboBox of PartyMstData. For a typed character, a
 * Backspace or a paste, each handler works out search text from the inner TextBox's text and
 * caret, reloads ItemsSource through the shared ListHelper and selects the first match. It then
 * rewrites the TextBox text and selection and opens the drop-down.
 * LoginUserOptions.AdvMasterFiltering decides the pattern shape, with % on both sides or only
 * trailing, and whether the box keeps the user's text or takes the first match's text. The
 * handlers set e.Handled when they write the text themselves, so WPF's default insertion does not
 * also run. Any exception inside a handler's try block is swallowed and the event is left as it
 * was.
 */
namespace GarlaRex.Helpers
{
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class MasterAdvComboHelper
    {
        /// <summary>
        /// Single lookup instance that all three handlers use to reload the combo's items from a
        /// search pattern.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;

        public MasterAdvComboHelper()
        {
            lh = new TalleTor.Helpers.ListHelper();
        }

        /// <summary>
        /// Handles one text-input event. The query that runs depends on where the caret is: in an
        /// empty box, inside the text with characters after it, or at the end. Each path sets
        /// e.Handled when it writes the text itself, so WPF does not insert the character a second
        /// time. When a path leaves e unhandled, the character is typed normally.
        /// </summary>
        public void ComboBoxPreviewTextInputEventProcess(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, MasterType masterType, List<long> parentIdList)
        {
            try
            {
                // Enter arrives as "\r" and is left entirely to the control.
                if (e.Text != "\r")
                {
                    bool isSelectionFlag = false;

                    string newText = string.Empty;

                    newText += e.Text;

                    TextBox currentCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);

                    var collection = senderCB.ItemsSource;

                    if (currentCBTextBox != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string text = currentCBTextBox.Text;

                        // oldText is e.Text without its last character, which is empty for a
                        // single typed character. So this first branch is taken only while the box
                        // is still empty.
                        string oldText = newText.Remove(newText.Length - 1).ToString();

                        int selectedLength = currentCBTextBox.SelectionStart;

                        if (oldText == text)
                        {
                            // Items are replaced only when the current ItemsSource is already a
                            // List<PartyMstData>. With any other source the list is kept, and only
                            // HasItems decides what follows.
                            List<PartyMstData> pList = collection as List<PartyMstData>;

                            if (pList != null)
                            {
                                pList = new List<PartyMstData>();

                                List<PartyMstData> list = new List<PartyMstData>();

                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // For a typed "a" the pattern is "%a%" with AdvMasterFiltering
                                    // and "a%" otherwise.
                                    list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, "%" + newText + "%", parentIdList);
                                }
                                else
                                {
                                    list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, newText + "%", parentIdList);
                                }

                                pList = list;

                                senderCB.ItemsSource = pList;
                            }

                            // If nothing matches, e stays unhandled and WPF inserts the character
                            // normally.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;

                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Advanced mode keeps the typed text. Otherwise the box takes
                                    // senderCB.Text, which now shows the first match selected
                                    // above.
                                    currentCBTextBox.Text = newText.Trim();
                                }
                                else
                                {
                                    currentCBTextBox.Text = senderCB.Text.Trim();
                                }
                                currentCBTextBox.SelectAll();

                                // Selects from index 1 to the end, then moves the selection start
                                // to just after the typed character, which is index 1 on this
                                // path.
                                currentCBTextBox.Select(1, currentCBTextBox.Text.Length);

                                currentCBTextBox.SelectionStart = selectedLength + 1;

                                // Handled keeps WPF from inserting the character again on top of
                                // the text set here.
                                e.Handled = true;

                                isSelectionFlag = true;
                            }
                        }
                        else
                        {
                            newText = string.Empty;

                            // selectedLength is the caret or selection start. Below text.Length
                            // there is text after it, usually the selected remainder of an earlier
                            // suggestion.
                            if (selectedLength < text.Length)
                            {
                                // Keeps only what comes before the caret. With "apple" and the
                                // caret at 2, selectedText is "ap", and typing "r" searches for
                                // "apr".
                                string selectedText = text.Remove(selectedLength);

                                List<PartyMstData> pList = collection as List<PartyMstData>;

                                if (pList != null)
                                {
                                    pList = new List<PartyMstData>();

                                    List<PartyMstData> list = new List<PartyMstData>();

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, "%" + selectedText + e.Text + "%", parentIdList);
                                    }
                                    else
                                    {
                                        list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, selectedText + e.Text + "%", parentIdList);
                                    }

                                    pList = list;

                                    senderCB.ItemsSource = pList;
                                }

                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        currentCBTextBox.Text = selectedText + e.Text;
                                    }
                                    else
                                    {
                                        currentCBTextBox.Text = senderCB.Text.Trim();
                                    }

                                    currentCBTextBox.SelectAll();

                                    currentCBTextBox.Select(selectedLength + 1, currentCBTextBox.Text.Length);

                                    currentCBTextBox.SelectionStart = selectedLength + 1;

                                    e.Handled = true;

                                    // Only a one-character search text asks the block after the
                                    // drop-down opens to select again from index 1.
                                    if ((selectedText + e.Text).Length == 1)
                                    {
                                        isSelectionFlag = true;
                                    }
                                }
                                else if (selectedLength + 1 == text.Length)
                                {
                                    // No match, with the caret just before the last character. The
                                    // last character is replaced only if the typed one differs
                                    // from it; typing the same character is left to WPF.
                                    string lastT = text[text.Length - 1].ToString();

                                    if (e.Text != lastT)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            currentCBTextBox.Text = selectedText + e.Text;
                                        }
                                        else
                                        {
                                            currentCBTextBox.Text = senderCB.Text.Trim();
                                        }

                                        currentCBTextBox.SelectionStart = selectedLength + 1;

                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // Caret further back in the text: lastT is the character right
                                    // after the caret. For "abcd" with the caret at 1, lastT is
                                    // "b", and typing "x" gives "ax" in advanced mode.
                                    string letText = text.Remove(selectedLength + 1);

                                    string lastT = letText[letText.Length - 1].ToString();

                                    if (lastT != e.Text)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            currentCBTextBox.Text = selectedText + e.Text;
                                        }
                                        else
                                        {
                                            currentCBTextBox.Text = senderCB.Text.Trim();
                                        }

                                        currentCBTextBox.SelectionStart = selectedLength + 1;

                                        e.Handled = true;
                                    }
                                }
                            }
                            else
                            {
                                // Caret at or past the end: the search text is the whole current
                                // text plus the typed character, so "ap" followed by "p" searches
                                // for "app".
                                List<PartyMstData> pList = collection as List<PartyMstData>;

                                if (pList != null)
                                {
                                    pList = new List<PartyMstData>();

                                    List<PartyMstData> list = new List<PartyMstData>();

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, "%" + text + e.Text + "%", parentIdList);
                                    }
                                    else
                                    {
                                        list = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, text + e.Text + "%", parentIdList);
                                    }

                                    pList = list;

                                    senderCB.ItemsSource = pList;
                                }

                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        currentCBTextBox.Text = text + e.Text;
                                    }
                                    else
                                    {
                                        currentCBTextBox.Text = senderCB.Text.Trim();
                                    }
                                    currentCBTextBox.SelectAll();

                                    currentCBTextBox.Select(selectedLength + 1, currentCBTextBox.Text.Length);

                                    currentCBTextBox.SelectionStart = selectedLength + 1;

                                    e.Handled = true;
                                }
                                else
                                {
                                     // Even with no matches the text is written and e is handled,
                                     // so WPF does not insert the character on this path.
                                     if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        currentCBTextBox.Text = text + e.Text;
                                    }
                                    else
                                    {
                                        currentCBTextBox.Text = senderCB.Text.Trim();
                                    }

                                    currentCBTextBox.SelectionStart = selectedLength + 1;

                                    e.Handled = true;
                                }
                            }
                        }

                        // The drop-down opens after every processed character, even when the new
                        // list is empty.
                        senderCB.IsDropDownOpen = true;

                        // Runs after the drop-down opens and selects again from index 1 for the
                        // first-character path and the one-character prefix path.
                        if (isSelectionFlag)
                        {
                            currentCBTextBox.Select(1, currentCBTextBox.Text.Length);

                            currentCBTextBox.SelectionStart = 1;

                            isSelectionFlag = false;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles Backspace only. It works out the text that will remain, reloads the items for
        /// that text and writes the text itself instead of letting WPF delete.
        /// </summary>
        public void ComboBoxPreviewKeyDownEventProcess(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, MasterType masterType, List<long> parentIdList)
        {
            try
            {
                if (e.Key == Key.Back)
                {
                    TextBox currentCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);

                    string newText = currentCBTextBox.Text;

                    int selectedLength = currentCBTextBox.SelectionStart;

                    if (currentCBTextBox != null)
                    {
                        // With a selection, everything from the selection start onward is dropped,
                        // so "apple" with "ple" selected becomes "ap", and a selection starting at
                        // 0 empties the box. Without a selection, the character before the caret
                        // is removed, so "apple" with the caret at 3 becomes "aple".
                        if (!string.IsNullOrEmpty(currentCBTextBox.SelectedText))
                        {
                            if (selectedLength > 0)
                            {
                                newText = newText.Remove(selectedLength).ToString();
                            }
                            else
                                newText = string.Empty;
                        }
                        else
                        {
                            // With the caret at 0 and nothing selected, Remove(-1, 1) throws, and
                            // the catch then leaves the key to WPF.
                            newText = newText.Remove(selectedLength - 1, 1).ToString();
                        }

                        // Unlike text input, the query here runs no matter what ItemsSource held
                        // before.
                        List<PartyMstData> pList = new List<PartyMstData>();

                        if (LoginUserOptions.AdvMasterFiltering)
                        {
                            pList = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, "%" + newText + "%", parentIdList);
                        }
                        else
                        {
                            pList = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, newText + "%", parentIdList);
                        }


                        senderCB.ItemsSource = pList;

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;

                            currentCBTextBox.Text = newText;

                            currentCBTextBox.SelectAll();

                            currentCBTextBox.Select(selectedLength + 1, currentCBTextBox.Text.Length);

                            currentCBTextBox.SelectionStart = selectedLength + 1;

                            e.Handled = true;
                        }
                        else
                        {
                            // When nothing matches, the combo's Text takes the shortened text
                            // directly.
                            senderCB.Text = newText;

                            currentCBTextBox.SelectionStart = selectedLength + 1;

                            e.Handled = true;
                        }

                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles a paste: searches with the whole pasted text, sets ItemsSource to the results or
        /// to an empty list, and writes the box text itself.
        /// </summary>
        public void ComboBoxPastingTextByParentIdInputEventProcess(List<int> typeIdList, ComboBox senderCB, DataObjectPastingEventArgs e, MasterType masterType, List<long> parentIdList)
        {
            // Non-text clipboard data gives an empty string, which the IsNullOrEmpty check below
            // skips.
            string text = PastingTextMethod(e);

            try
            {
                if (text != "\r")
                {
                    TextBox currentCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);

                    var collection = senderCB.ItemsSource;

                    if (currentCBTextBox != null && !string.IsNullOrEmpty(text))
                    {
                        // A pasted "ab" gives the pattern "ab%", or "%ab%" with
                        // AdvMasterFiltering.
                        string searchText = text + "%";

                        if (LoginUserOptions.AdvMasterFiltering)
                        {
                            searchText = "%" + searchText;
                        }

                        List<PartyMstData> pList = new List<PartyMstData>();

                        pList = lh.GetPartyMstListByParentIdWithProperties(typeIdList, masterType, searchText, parentIdList);

                        if (pList != null && pList.Count > 0)
                        {
                            senderCB.ItemsSource = pList;
                        }
                        else
                        {
                            senderCB.ItemsSource = new List<PartyMstData>();
                        }

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;

                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                currentCBTextBox.Text = text.Trim();
                            }
                            else
                            {
                                currentCBTextBox.Text = senderCB.Text.Trim();
                            }

                            currentCBTextBox.SelectAll();

                            // CancelCommand stops the default paste, so the clipboard text is not
                            // inserted on top of the text just set.
                            e.CancelCommand();
                            e.Handled = true;
                        }
                        else
                        {
                            // With no matches, the paste is cancelled only in advanced mode.
                            // Otherwise the box is reset to senderCB.Text and the paste command is
                            // not cancelled.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                currentCBTextBox.Text = text.Trim();
                                e.CancelCommand();
                            }
                            else
                            {
                                currentCBTextBox.Text = senderCB.Text.Trim();
                            }
                            
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the clipboard data as UnicodeText, or an empty string when no text form is
        /// offered. Passing autoConvert true also accepts data that can be converted to text.
        /// </summary>
        public string PastingTextMethod(DataObjectPastingEventArgs e)
        {
            string pastedContent = string.Empty;

            bool isText = e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true);

            if (!isText)
            {
                return string.Empty;
            }

            pastedContent = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;

            return pastedContent;
        }
    }
}
