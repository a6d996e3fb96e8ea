/*
 * Provides WPF ComboBox event handlers that filter a combo's item list as the user types,
 * backspaces or presses Enter. Each handler reads the column's settings from the combo's Tag as
 * TransColumnPropertiesData and finds the combo's inner TextBox through DataGridHelper. The
 * handler then passes the search text to GetComboboxListByTypeId. That method either filters the
 * in-memory LoginUserSession.LoginSessionMstList (when LoginMstGetting is set) by prefix or, with
 * AdvMasterFiltering on, by substring, or falls back to GetMstListByName. The handlers rewrite the
 * TextBox text, selection and caret themselves and mark the event handled, so WPF's default
 * editing is suppressed on those paths.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System;
using System.Windows.Input;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Holds no fields; every method works only from its arguments and from the static session and
    /// option values, so any instance serves equally well.
    /// </summary>
    public struct ComboBoxEvents
    {
        /// <summary>
        /// Simpler typing handler: it refreshes ItemsSource from GetMstListByName but leaves the
        /// event unhandled, so WPF still inserts the typed character itself.
        /// </summary>
        internal void combo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (combo.Tag != null)
                {
                    // The column's filter settings travel on the combo's Tag; a Tag of another
                    // type makes this handler do nothing.
                    TransColumnPropertiesData colData = combo.Tag as TransColumnPropertiesData;



                    if (colData != null)
                    {
                        var textbox = DataGridHelper.GetVisualChild<TextBox>(combo);
                        if (textbox != null)
                        {
                            // In PreviewTextInput the new character is not yet in the TextBox, so
                            // it is appended here to search on what the text will be.
                            string text = textbox.Text + e.Text;
                            if (!string.IsNullOrEmpty(text))
                            {
                                var searchCategories = GetMstListByName(colData, text);
                                combo.ItemsSource = searchCategories;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the data source for a search. When LoginMstGetting is non-empty it filters the
        /// cached session list in memory; otherwise it goes through GetMstListByName.
        /// AdvMasterFiltering switches the in-memory match from StartsWith to Contains, and a
        /// non-empty GroupValue switches from matching by type to matching by parent id.
        /// </summary>
        public List<CommonMstData> GetComboboxListByTypeId(TransColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(TalleTor.Constants.LoginUserSession.LoginMstGetting))
            {
                if (!TalleTor.Constants.LoginUserOptions.AdvMasterFiltering)
                {
                    if (!string.IsNullOrEmpty(colData.GroupValue))
                        filteredDatas = GetLogintMastersByGroupValue(colData, text);
                    else
                        filteredDatas = GetLoginMasters(colData, text);
                }
                else
                {
                    if (!string.IsNullOrEmpty(colData.GroupValue))
                        filteredDatas = GetContainsLogintMastersByGroupValue(colData, text);
                    else
                        filteredDatas = GetContainsLogintMasters(colData, text);
                }
            }
            else
            {
                // No session list key, so the lookup goes through LandevelTransHelper and
                // FIControlEvents instead of LoginSessionMstList.
                filteredDatas = GetMstListByName(colData, text);
            }
            return filteredDatas;
        }
        /// <summary>
        /// Substring variant of the group filter. For each comma-separated GroupValue entry, it
        /// adds the session records whose ParentId, as a string, equals that entry and whose Alias
        /// or Name contains the search text, ignoring case.
        /// </summary>
        private List<CommonMstData> GetContainsLogintMastersByGroupValue(TransColumnPropertiesData colData, String text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
            {
                {
                    // Entries are compared exactly as split, so "3,7" matches ParentId 3 and 7. An
                    // entry listed twice adds its records twice.
                    string[] groupvaluearray = colData.GroupValue.Split(',');
                    if (groupvaluearray != null && groupvaluearray.Count() > 0)
                    {

                        for (int i = 0; i < groupvaluearray.Count(); i++)
                        {
                            if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                            {
                                // DisplayMemberPath "Alias" searches the Alias field. Any other
                                // non-empty value, and an empty one, searches Name.
                                if (colData.DisplayMemberPath.Equals("Alias"))
                                    filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                               x.Alias.ToLower().Contains(text.ToLower())).ToList());
                                else
                                    filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                               x.Name.ToLower().Contains(text.ToLower())).ToList());

                            }
                            else
                            {
                                filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                                 x.Name.ToLower().Contains(text.ToLower())).ToList());
                            }
                        }
                    }
                }
            }
            return filteredDatas;
        }
        /// <summary>
        /// Substring variant of the type filter, matching records by TypeId rather than by
        /// ParentId.
        /// </summary>
        private List<CommonMstData> GetContainsLogintMasters(TransColumnPropertiesData colData, String text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            // When the column's type group is GNGUSER itself, records are matched directly against
            // that single TypeId, and DisplayMemberPath still picks Alias or Name.
            if (colData.MstTypeGroup.Id.Equals((long)TalleTor.LandevelEnums.MstTypeId.GNGUSER))
            {
                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                {
                    if (colData.DisplayMemberPath.Equals("Alias"))
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                          x.Alias.ToLower().Contains(text.ToLower())).ToList());
                    else
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                          x.Name.ToLower().Contains(text.ToLower())).ToList());
                }
                else filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                       x.Name.ToLower().Contains(text.ToLower())).ToList());
            }
            else
            {
                LandevelTransHelper h = new LandevelTransHelper();
                // For other groups, GetMstTypeIds supplies a comma-separated list of type ids.
                // Each id's records are appended in list order, and only Name is searched on this
                // path.
                string typeIds = h.GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));

                string[] typeIdsSplit = typeIds.Split(',');
                if (typeIdsSplit != null && typeIdsSplit.Count() > 0)
                {
                    for (int i = 0; i < typeIdsSplit.Count(); i++)
                    {
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.ToString().Equals(typeIdsSplit[i]) &&
                                                                                            x.Name.ToLower().ToLower().Contains(text.ToLower())).ToList());
                    }
                }

            }
            return filteredDatas;
        }

        /// <summary>
        /// Prefix counterpart of GetContainsLogintMastersByGroupValue. The rules are the same, but
        /// the lowercased Alias or Name must start with the lowercased text.
        /// </summary>
        private List<CommonMstData> GetLogintMastersByGroupValue(TransColumnPropertiesData colData, String text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
            {
                string[] groupvaluearray = colData.GroupValue.Split(',');
                if (groupvaluearray != null && groupvaluearray.Count() > 0)
                {

                    for (int i = 0; i < groupvaluearray.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                        {
                            if (colData.DisplayMemberPath.Equals("Alias"))
                                filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                           x.Alias.ToLower().StartsWith(text.ToLower())).ToList());
                            else
                                filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                           x.Name.ToLower().StartsWith(text.ToLower())).ToList());

                        }
                        else
                        {
                            filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) &&
                                                                                             x.Name.ToLower().StartsWith(text.ToLower())).ToList());
                        }
                    }
                }

            }
            return filteredDatas;
        }
        /// <summary>
        /// Prefix counterpart of GetContainsLogintMasters. It matches the GNGUSER type directly,
        /// otherwise it matches each id from GetMstTypeIds with a Name prefix.
        /// </summary>
        private List<CommonMstData> GetLoginMasters(TransColumnPropertiesData colData, String text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            if (colData.MstTypeGroup.Id.Equals((long)TalleTor.LandevelEnums.MstTypeId.GNGUSER))
            {
                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                {
                    if (colData.DisplayMemberPath.Equals("Alias"))
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                          x.Alias.ToLower().StartsWith(text.ToLower())).ToList());
                    else
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                          x.Name.ToLower().StartsWith(text.ToLower())).ToList());
                }
                else filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GNGUSER)) &&
                                                                                       x.Name.ToLower().StartsWith(text.ToLower())).ToList());
            }
            else
            {
                LandevelTransHelper h = new LandevelTransHelper();
                string typeIds = h.GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));

                string[] typeIdsSplit = typeIds.Split(',');
                if (typeIdsSplit != null && typeIdsSplit.Count() > 0)
                {
                    for (int i = 0; i < typeIdsSplit.Count(); i++)
                    {
                        filteredDatas.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.ToString().Equals(typeIdsSplit[i]) &&
                                                                                            x.Name.ToLower().ToLower().StartsWith(text.ToLower())).ToList());
                    }
                }

            }
            return filteredDatas;
        }

        /// <summary>
        /// Autocomplete handler for typed characters. It rebuilds the suggestion list from the text
        /// as it will read after the keystroke. When matches exist, it selects the first one and
        /// writes either the raw typed text (AdvMasterFiltering) or the selected item's text into
        /// the box. It selects the part after the caret, marks the event handled and opens the
        /// dropdown. Any exception is swallowed, so a failure before e.Handled is set lets WPF
        /// insert the character normally.
        /// </summary>
        public void CustomComboPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                var combo = sender as ComboBox;
                if (combo != null)
                {
                    TransColumnPropertiesData colData = new TransColumnPropertiesData();
                    // Without a TransColumnPropertiesData Tag, an empty default settings object is
                    // used instead of skipping the search.
                    if (combo.Tag != null && combo.Tag is TransColumnPropertiesData) colData = combo.Tag as TransColumnPropertiesData;
                    // Enter is left alone here; CustomComboPreviewKeyUP commits the selection on
                    // Return.
                    if (e.Text != "\r")
                    {
                        bool backspacehandled = false;
                        string text = string.Empty;
                        // text holds only the newly typed characters, not the box's content.
                        text += e.Text;
                        var textbox = DataGridHelper.GetVisualChild<TextBox>(combo);
                        if (textbox != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string fullText = textbox.Text;
                            // Drops the last typed character. For single-character input this
                            // gives "", so the next test is true only when the box is still empty,
                            // i.e. for the first keystroke.
                            string fulltextorginal = text.Remove(text.Length - 1).ToString();
                            int cursorPosition = textbox.SelectionStart;
                            if (fulltextorginal == fullText)
                            {
                                // First character: the search text is just that character, e.g.
                                // "b".
                                var searchCategories = GetComboboxListByTypeId(colData, text);
                                combo.ItemsSource = searchCategories;

                                if (combo.HasItems)
                                {
                                    combo.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        textbox.Text = text.Trim();
                                    }
                                    else
                                    {
                                        // Without AdvMasterFiltering, the box shows the first
                                        // match's full text, e.g. typing "b" can show "Banana".
                                        textbox.Text = combo.Text.Trim();
                                    }
                                    textbox.SelectAll();
                                    // Selects from index 1 to the end so the auto-filled remainder
                                    // after the typed character is highlighted and is replaced by
                                    // the next keystroke.
                                    textbox.Select(1, textbox.Text.Length);
                                    textbox.SelectionStart = cursorPosition + 1;
                                    // Handled because the box text was set by hand; otherwise WPF
                                    // would insert the character a second time.
                                    e.Handled = true;
                                    backspacehandled = true;
                                }
                            }
                            else
                            {
                                // From here on, the search text is built from the box content
                                // rather than from text.
                                text = string.Empty;

                                // Caret is not at the end, typically because an auto-filled suffix
                                // is selected after it.
                                if (cursorPosition < fullText.Length)
                                {
                                    // Keeps only what is before the caret. For "Banana" with the
                                    // caret at 2, this gives "Ba", and typing "n" searches "Ban",
                                    // so the selected suffix is effectively overwritten.
                                    string fulltext = fullText.Remove(cursorPosition);
                                    var searchCategories = GetComboboxListByTypeId(colData, fulltext + e.Text);
                                    combo.ItemsSource = searchCategories;
                                    if (combo.HasItems)
                                    {
                                        combo.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            textbox.Text = fulltext + e.Text;
                                        }
                                        else
                                        {
                                            textbox.Text = combo.Text.Trim();
                                        }
                                        textbox.SelectAll();
                                        textbox.Select(cursorPosition + 1, textbox.Text.Length);
                                        textbox.SelectionStart = cursorPosition + 1;
                                        e.Handled = true;
                                        // A one-character result means the box held only the
                                        // auto-filled suggestion, so the selection is reset the
                                        // same way as in the first-keystroke branch.
                                        if ((fulltext + e.Text).Length == 1)
                                        {
                                            backspacehandled = true;
                                        }
                                    }
                                    else
                                    {
                                        // No match for the new prefix. In this branch the
                                        // character compared is the one just after the caret.
                                        if (cursorPosition + 1 == fullText.Length)
                                        {
                                            string comparechar = fullText[fullText.Length - 1].ToString();
                                            // If the typed character differs from the one after
                                            // the caret, the box is rewritten and the event
                                            // handled. If it is the same, the event stays
                                            // unhandled and WPF inserts it normally.
                                            if (e.Text != comparechar)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    textbox.Text = fulltext + e.Text;
                                                }
                                                else
                                                {
                                                    textbox.Text = combo.Text.Trim();
                                                }
                                                textbox.SelectionStart = cursorPosition + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // Cuts after the character following the caret, so
                                            // comparechar is that following character, the same
                                            // test as in the branch above.
                                            string fulltextwithoutnext = fullText.Remove(cursorPosition + 1);
                                            string comparechar = fulltextwithoutnext[fulltextwithoutnext.Length - 1].ToString();

                                            if (comparechar != e.Text)
                                            {
                                                if (LoginUserOptions.AdvMasterFiltering)
                                                {
                                                    textbox.Text = fulltext + e.Text;
                                                }
                                                else
                                                {
                                                    textbox.Text = combo.Text.Trim();
                                                }
                                                textbox.SelectionStart = cursorPosition + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end: the search text is the whole box plus the
                                    // typed character, e.g. "Ban" + "a" = "Bana".
                                    var searchCategories = GetComboboxListByTypeId(colData, fullText + e.Text);
                                    combo.ItemsSource = searchCategories;

                                    if (combo.HasItems)
                                    {
                                        // Passing through -1 makes the move to the first item of
                                        // the new list a real selection change, even if index 0
                                        // was selected before.
                                        combo.SelectedIndex = -1;
                                        combo.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            textbox.Text = fullText + e.Text;
                                        }
                                        else
                                        {
                                            textbox.Text = combo.Text.Trim();
                                        }
                                        textbox.SelectAll();
                                        textbox.Select(cursorPosition + 1, textbox.Text.Length);
                                        textbox.SelectionStart = cursorPosition + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // With no matches, the box is still written and the event
                                        // handled, so the typed text is kept even though the list
                                        // is empty.
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            textbox.Text = fullText + e.Text;
                                        }
                                        else
                                        {
                                            textbox.Text = combo.Text.Trim();
                                        }
                                        textbox.SelectionStart = cursorPosition + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            // The dropdown is opened after every processed keystroke, whether or
                            // not anything matched.
                            combo.IsDropDownOpen = true;
                            if (backspacehandled)
                            {
                                // Re-applies the highlight from index 1 after a first-character
                                // completion, overriding the caret placement done above.
                                textbox.Select(1, textbox.Text.Length);
                                textbox.SelectionStart = 1;
                                backspacehandled = false;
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
        /// Handles Backspace itself. It computes the text that will remain, refilters the list on
        /// it, writes that text into the box and marks the key handled, so WPF's own deletion never
        /// runs. Other keys pass through untouched.
        /// </summary>
        public void CustomComboPreviewKeyDown(
      object sender, KeyEventArgs e)
        {
            //BackSpaceKey Mode
            try
            {
                if (e.Key == Key.Back)
                {
                    var combo = sender as ComboBox;
                    if (combo != null)
                    {
                        TransColumnPropertiesData colData = new TransColumnPropertiesData();
                        if (combo.Tag != null && combo.Tag is TransColumnPropertiesData) colData = combo.Tag as TransColumnPropertiesData;


                        var textbox = DataGridHelper.GetVisualChild<TextBox>(combo);
                        string combotext = textbox.Text;
                        int cursorPosition = textbox.SelectionStart;
                        if (textbox != null)
                        {
                            // With a selection, everything from the caret onward is dropped. This
                            // assumes the selection runs from the caret to the end, as the
                            // auto-filled suffix does.
                            if (!string.IsNullOrEmpty(textbox.SelectedText))
                            {
                                if (cursorPosition > 0)
                                {
                                    // For "Banana" with "nana" selected and the caret at 2, the
                                    // remaining text is "Ba".
                                    combotext = combotext.Remove(cursorPosition).ToString();
                                }
                                else combotext = string.Empty;
                            }
                            else
                            {
                                // Without a selection, the character before the caret is removed.
                                combotext = cursorPosition > 0 ? combotext.Remove(cursorPosition - 1, 1) : combotext;
                            }
                            // Uses the same session or database routing as typing, so the list
                            // widens as characters are deleted.
                            var searchCategories = GetComboboxListByTypeId(colData, combotext);
                            if (searchCategories != null)
                                combo.ItemsSource = searchCategories;
                            if (combo.HasItems)
                            {
                                combo.SelectedIndex = -1;
                                combo.SelectedIndex = 0;
                                // The box gets the shortened text itself, not the first match's
                                // text, whatever AdvMasterFiltering says.
                                textbox.Text = combotext;
                                textbox.SelectAll();
                                textbox.Select(cursorPosition + 1, textbox.Text.Length);
                                textbox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No matches: the combo's Text is set instead, leaving the list
                                // from this search in place.
                                combo.Text = combotext;
                                textbox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                            combo.IsDropDownOpen = true;
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Commits the selection when Return is released. It writes the selected record's Alias or
        /// Name into the box, chosen by DisplayMemberPath, and selects all of it. Other keys are
        /// ignored.
        /// </summary>
        public void CustomComboPreviewKeyUP(object sender, KeyEventArgs e)
        {
            try
            {
                var combo = sender as ComboBox;
                if (combo != null)
                {
                    switch (e.Key)
                    {
                        case Key.Return:
                            int curselindex = 0;
                            string combotext = string.Empty;
                            // The selected index is captured before the box text is rewritten and
                            // is assigned back afterwards.
                            curselindex = combo.SelectedIndex;
                            TransColumnPropertiesData colData = new TransColumnPropertiesData();
                            if (combo.Tag != null && combo.Tag is TransColumnPropertiesData) colData = combo.Tag as TransColumnPropertiesData;
                            // If SelectedValue is not a CommonMstData, combotext stays empty and
                            // the box is cleared.
                            var commomstdata = combo.SelectedValue as CommonMstData;
                            if (commomstdata != null)
                            {
                                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                                {
                                    if (colData.DisplayMemberPath.Equals("Alias"))
                                        combotext = commomstdata.Alias;
                                    else
                                        combotext = commomstdata.Name;
                                }
                                else
                                    combotext = commomstdata.Name;
                            }
                            var textbox = DataGridHelper.GetVisualChild<TextBox>(combo);
                            if (textbox != null)
                            {
                                combo.SelectedIndex = curselindex;
                                textbox.Text = combotext.Trim();
                                textbox.SelectAll();
                            }
                            break;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Looks up the column's type ids through LandevelTransHelper, then asks FIControlEvents
        /// for matching records. It uses the GroupValue-based query when GroupValue is set,
        /// otherwise the type-id query, and passes DisplayMemberPath along.
        /// </summary>
        public List<CommonMstData> GetMstListByName(TransColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filteredDatas = new List<CommonMstData>();
            string typeIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
            // An empty type id string returns an empty list without any query.
            if (!string.IsNullOrEmpty(typeIds))
            {
                if (!string.IsNullOrEmpty(colData.GroupValue))
                    filteredDatas = new FIControlEvents().GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, typeIds, text, colData.DisplayMemberPath);
                else
                    filteredDatas = new FIControlEvents().GetAllCommonMstDataByTypeId(typeIds, text, colData.DisplayMemberPath);
            }


            return filteredDatas;
        }

    }
}
