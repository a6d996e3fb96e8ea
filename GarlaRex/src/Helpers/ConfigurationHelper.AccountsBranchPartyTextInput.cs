/*
 * Gives editable WPF combo boxes a search-as-you-type autocomplete for parties, branches and other
 * master records. The text-input handlers work out the search text from the caret position and the
 * typed character, then run a search. They show at most 50 items whose names start with that text,
 * select the first, and highlight the suggested remainder. The backspace handler rebuilds the
 * shortened text and picks its search by the runtime type of the item list it is given. Small
 * overloads and event handlers route calls, based on a login option or the combo's Tag and
 * DisplayMemberPath.
 */
#region NameSpaceAndReferences
using DevExpress.Xpf.PivotGrid;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Data;
using DevExpress.Xpf.Grid;
using System.Collections;
using DevExpress.Xpf.Editors;
using System.Linq;
#endregion

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region PartyComboBoxForSearch

        /// <summary>
        /// Autocompletes a CommonMstData combo. Search results are merged into the caller's
        /// PartyList, so that list keeps growing across keystrokes and is the only source the combo
        /// is filtered from.
        /// </summary>
        public void CustomerAccountsCommonMstFields_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<CommonMstData> PartyList, MstTypeId typeId)
        {
            // Enter arrives as "\r" in text input; skipping it leaves Enter to the default
            // handling.
            if (e.Text != "\r")
            {
                string existText = string.Empty;
                string finalText = string.Empty;
                bool isFirst = false;

                finalText += e.Text;
                // If no inner TextBox is found, nothing below runs and the character is inserted
                // normally.
                TextBox txtCB = DataGridHelper.GetVisualChild<TextBox>(senderCB);

                if (txtCB != null && !string.IsNullOrEmpty(e.Text))
                {
                    existText = txtCB.Text;
                    // For a single typed character this is the empty string. The next test then
                    // holds only while the box is empty, e.g. an empty box plus "r".
                    string keyDownText = finalText.Remove(finalText.Length - 1).ToString();
                    int startIndex = txtCB.SelectionStart;
                    // First character in an empty box: the search uses just the typed text.
                    if (keyDownText == existText)
                    {
                        List<CommonMstData> list = GetCommonMstListLoadingFromPartiesForSearch(finalText, typeId);

                        if (list != null && list.Count > 0)
                        {
                            foreach (var data in list)
                            {
                                // Match by Id, so records already in the list are not added twice.
                                List<CommonMstData> check = PartyList.Where(x => x.Id.Equals(data.Id)).ToList();
                                if (check != null && check.Count == 0)
                                {
                                    PartyList.Add(data);
                                }
                            }
                        }

                        // Case-insensitive prefix filter in the current culture, capped at 50
                        // items.
                        senderCB.ItemsSource = PartyList.Where(x => x.Name.StartsWith(finalText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                        if (senderCB.HasItems)
                        {
                            // Selecting the first item sets the combo's text to that item's name.
                            // That text is then copied into the editor, e.g. typing "r" with a
                            // match "Ramesh" fills in "Ramesh".
                            senderCB.SelectedIndex = 0;
                            txtCB.Text = senderCB.Text.Trim();
                            txtCB.SelectAll();
                            // Selecting from index 1 leaves the typed first character unselected
                            // and highlights the suggested rest, e.g. "amesh".
                            txtCB.Select(1, txtCB.Text.Length);
                            txtCB.SelectionStart = startIndex + 1;
                            // Marking the event handled stops the TextBox from inserting the
                            // character a second time over the filled-in name.
                            e.Handled = true;
                            isFirst = true;
                        }
                    }
                    else
                    {
                        // finalText is not read again on this path; the search text is built from
                        // existText and the caret instead.
                        finalText = string.Empty;

                        // The caret sits inside the text, typically at the start of a highlighted
                        // suggestion from an earlier keystroke.
                        if (startIndex < existText.Length)
                        {
                            // Keeps only what lies before the caret, e.g. "Ramesh" with caret 2
                            // gives "Ra"; typing "j" then searches "Raj".
                            string filterText = existText.Remove(startIndex);

                            List<CommonMstData> list = GetCommonMstListLoadingFromPartiesForSearch(filterText + e.Text, typeId);

                            if (list != null && list.Count > 0)
                            {
                                foreach (var data in list)
                                {
                                    List<CommonMstData> check = PartyList.Where(x => x.Id.Equals(data.Id)).ToList();
                                    if (check != null && check.Count == 0)
                                    {
                                        PartyList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = PartyList.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                // The highlight starts just after the newly typed character, so
                                // the next keystroke again lands at the start of the suggestion.
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // Both sub-branches take the character just after the caret. In
                                // this case that is also the last character.
                                if (startIndex + 1 == existText.Length)
                                {
                                    string alreadyLastText = existText[existText.Length - 1].ToString();

                                    // If the typed character equals the one already after the
                                    // caret, e.Handled stays false and the TextBox handles the
                                    // input itself.
                                    if (e.Text != alreadyLastText)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // Cutting at startIndex + 1 makes the last character
                                    // existText[startIndex], the one right after the caret.
                                    string alreadyAndNewTypedText = existText.Remove(startIndex + 1);

                                    string alreadyLastText = alreadyAndNewTypedText[alreadyAndNewTypedText.Length - 1].ToString();

                                    // A differing character drops everything after the caret, e.g.
                                    // "Ramesh", caret 2, "x" gives "Rax" with the caret at 3.
                                    if (alreadyLastText != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end: the typed character is appended to the whole text,
                            // e.g. "Ram" plus "e" searches "Rame".
                            List<CommonMstData> list = GetCommonMstListLoadingFromPartiesForSearch(existText + e.Text, typeId);

                            if (list != null && list.Count > 0)
                            {
                                foreach (var data in list)
                                {
                                    List<CommonMstData> check = PartyList.Where(x => x.Id.Equals(data.Id)).ToList();
                                    if (check != null && check.Count == 0)
                                    {
                                        PartyList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = PartyList.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // With no match the text is still extended by hand, because the
                                // event is marked handled and the TextBox will not insert the
                                // character.
                                senderCB.Text = existText + e.Text;
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    // The drop-down opens on every keystroke that reached this point, even when
                    // the filter found nothing.
                    senderCB.IsDropDownOpen = true;
                    // Re-applies the second-character-on highlight after opening the drop-down,
                    // for autocompletes that started from the first character.
                    if (isFirst)
                    {
                        txtCB.Select(1, txtCB.Text.Length);
                        txtCB.SelectionStart = 1;
                        isFirst = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the CommonMstData handler, but for branches searched per user. Records are
        /// compared by BaseData.Id and BaseData.Name, and the results are merged into the caller's
        /// BranchList.
        /// </summary>
        public void BranchComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<PartyMstData> BranchList)
        {
            if (e.Text != "\r")
            {
                string existText = string.Empty;
                string finalText = string.Empty;
                bool isFirst = false;

                finalText += e.Text;
                TextBox txtCB = DataGridHelper.GetVisualChild<TextBox>(senderCB);
          
                if (txtCB != null && !string.IsNullOrEmpty(e.Text))
                {
                    existText = txtCB.Text;
                    string keyDownText = finalText.Remove(finalText.Length - 1).ToString();
                    int startIndex = txtCB.SelectionStart;
                    if (keyDownText == existText)
                    {
                        List<PartyMstData> list = UserWiseBranchListLoadingForSearch(finalText);

                        if (list != null && list.Count > 0)
                        {
                            foreach (var data in list)
                            {
                                // Uniqueness is by BaseData.Id, so a branch already in BranchList
                                // is kept and the new copy skipped.
                                List<PartyMstData> check = BranchList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                if (check != null && check.Count == 0)
                                {
                                    BranchList.Add(data);
                                }
                            }
                        }

                        senderCB.ItemsSource = BranchList.Where(x => x.BaseData.Name.StartsWith(finalText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txtCB.Text = senderCB.Text.Trim();
                            txtCB.SelectAll();
                            txtCB.Select(1, txtCB.Text.Length);
                            txtCB.SelectionStart = startIndex + 1;
                            e.Handled = true;
                            isFirst = true;
                        }
                    }
                    else
                    {
                        finalText = string.Empty;

                        if (startIndex < existText.Length)
                        {
                            string filterText = existText.Remove(startIndex);

                            List<PartyMstData> list = UserWiseBranchListLoadingForSearch(filterText + e.Text);

                            if (list != null && list.Count > 0)
                            {
                                foreach (var data in list)
                                {
                                    List<PartyMstData> check = BranchList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (check != null && check.Count == 0)
                                    {
                                        BranchList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = BranchList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;

                                // Typing into position 0 of a non-empty box also counts as a first
                                // character. The highlight from index 1 is then re-applied after
                                // the drop-down opens.
                                if ((filterText + e.Text).Length == 1)
                                {
                                    isFirst = true;
                                }
                            }
                            else
                            {
                                if (startIndex + 1 == existText.Length)
                                {
                                    string alreadyLastText = existText[existText.Length - 1].ToString();

                                    if (e.Text != alreadyLastText)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    string alreadyAndNewTypedText = existText.Remove(startIndex + 1);

                                    string alreadyLastText = alreadyAndNewTypedText[alreadyAndNewTypedText.Length - 1].ToString();

                                    if (alreadyLastText != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            List<PartyMstData> list = UserWiseBranchListLoadingForSearch(existText + e.Text);

                            if (list != null && list.Count > 0)
                            {
                                foreach (var data in list)
                                {
                                    List<PartyMstData> check = BranchList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (check != null && check.Count == 0)
                                    {
                                        BranchList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = BranchList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                senderCB.Text = existText + e.Text;
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    senderCB.IsDropDownOpen = true;
                    if (isFirst)
                    {
                        txtCB.Select(1, txtCB.Text.Length);
                        txtCB.SelectionStart = 1;
                        isFirst = false;
                    }
                }
            }
        }

        /// <summary>
        /// Party autocomplete in which each keystroke takes a fresh PartyListLoadingForSearch
        /// result for typeIdList instead of merging into a kept list. The text argument is expected
        /// to be the combo's current text.
        /// </summary>
        public void PartyComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<PartyMstData> PartyList, string text, List<int> typeIdList)
        {
            if (e.Text != "\r")
            {
                bool isFirst = false;
                // Unlike the two handlers above, the typed character is appended to the caller's
                // text, so the test below compares that text with the editor's. E.g. text "Ra"
                // plus "m" gives "Ram", and keyDownText is "Ra".
                text += e.Text;

                TextBox txtCB = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (txtCB != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = txtCB.Text;
                    string keyDownText = text.Remove(text.Length - 1).ToString();
                    int startIndex = txtCB.SelectionStart;
                    // When the caller's text matches the editor's, the whole text plus the typed
                    // character is searched, whatever the caret position.
                    if (keyDownText == existText)
                    {
                        // The search result replaces the local list reference, and only that
                        // result is filtered for display.
                        PartyList = PartyListLoadingForSearch(text, typeIdList);

                        // Unlike the two handlers above, the capped result is turned into a list
                        // before it becomes ItemsSource.
                        senderCB.ItemsSource = PartyList.Where(x => x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                                                .ToList()
                                                .Take(50).ToList();
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txtCB.Text = senderCB.Text.Trim();
                            txtCB.SelectAll();
                            txtCB.Select(1, txtCB.Text.Length);
                            txtCB.SelectionStart = startIndex + 1;
                            e.Handled = true;
                            isFirst = true;
                        }
                    }
                    else
                    {
                        text = string.Empty;

                        if (startIndex < existText.Length)
                        {
                            string filterText = existText.Remove(startIndex);                            
                            // Searches the part before the caret plus the typed character, e.g.
                            // "Ramesh" with caret 2 and "j" searches "Raj".
                            PartyList = PartyListLoadingForSearch(filterText + e.Text, typeIdList);

                            senderCB.ItemsSource = PartyList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                                    .ToList()
                                                    .Take(50).ToList();
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;

                                // A one-character search text means the caret was at 0. The
                                // highlight from index 1 is then re-applied after the drop-down
                                // opens.
                                if ((filterText + e.Text).Length == 1)
                                {
                                    isFirst = true;
                                }
                            }
                            else
                            {
                                if (startIndex + 1 == existText.Length)
                                {
                                    string alreadyLastText = existText[existText.Length - 1].ToString();

                                    if (e.Text != alreadyLastText)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    string alreadyAndNewTypedText = existText.Remove(startIndex + 1);

                                    string alreadyLastText = alreadyAndNewTypedText[alreadyAndNewTypedText.Length - 1].ToString();

                                    if (alreadyLastText != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        txtCB.SelectionStart = startIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at or past the end of the editor text: the typed character is
                            // appended to all of it.
                            PartyList = PartyListLoadingForSearch(existText + e.Text, typeIdList);

                            senderCB.ItemsSource = PartyList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                                        .ToList().Take(50).ToList();
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                txtCB.Text = senderCB.Text.Trim();
                                txtCB.SelectAll();
                                txtCB.Select(startIndex + 1, txtCB.Text.Length);
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                senderCB.Text = existText + e.Text;
                                txtCB.SelectionStart = startIndex + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    senderCB.IsDropDownOpen = true;
                    if (isFirst)
                    {
                        txtCB.Select(1, txtCB.Text.Length);
                        txtCB.SelectionStart = 1;
                        isFirst = false;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the branch-wise key handling when
        /// LoginUserOptions.EnableBranchWiseFinancialAccounts is set, passing the branch along.
        /// Both paths use parentId 0.
        /// </summary>
        public void comboCommonMstPreviewKeyDown(MstTypeId mstType, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, CommonMstData branch)
        {
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                ComboMastersPreviewKeyDownForBranchWise(mstType, senderCB, e, objList, masterType, 0, branch);
            }
            else
            {
                ComboMastersPreviewKeyDown(mstType, senderCB, e, objList, masterType, 0);
            }
        }

        /// <summary>
        /// Same choice as the MstTypeId overload, for callers that search several type ids at once.
        /// </summary>
        public void comboCommonMstPreviewKeyDown(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, CommonMstData branch)
        {
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                ComboMastersPreviewKeyDownForBranchWise(typeIdList, senderCB, e, objList, masterType, 0, branch);
            }
            else
            {
                ComboMastersPreviewKeyDown(typeIdList, senderCB, e, objList, masterType, 0);
            }
        }

        /// <summary>
        /// Wraps the single type id in a one-item list so that all searching goes through the list
        /// overload.
        /// </summary>
        public void ComboMastersPreviewKeyDown(MstTypeId mstType, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, long parentId = 0)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));

            ComboMastersPreviewKeyDown(typeIdList, senderCB, e, objList, masterType, parentId);
        }

        /// <summary>
        /// Handles only Backspace: it works out the text left after the deletion, searches with it
        /// and refills the combo. Any exception is swallowed, leaving the key to default handling.
        /// </summary>
        public void ComboMastersPreviewKeyDown(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, long parentId = 0)
        {
            try
            {
                if (e.Key == Key.Back)
                {
                    TextBox txtCB = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string text = txtCB.Text;
                    int startIndex = txtCB.SelectionStart;

                    if (txtCB != null)
                    {
                        // With a selection, typically an autocompleted suffix, backspace drops
                        // everything from the caret on, e.g. "Ramesh" with caret 3 and "esh"
                        // selected leaves "Ram". Without a selection, the character before the
                        // caret is removed.
                        if (!string.IsNullOrEmpty(txtCB.SelectedText))
                        {
                            if (startIndex > 0)
                            {
                                text = text.Remove(startIndex).ToString();
                            }
                            else
                                text = string.Empty;
                        }
                        else
                        {
                            // With the caret at 0 Remove(-1, 1) throws ArgumentOutOfRangeException.
                            // The empty catch below swallows it, e.Handled stays false, and the
                            // default backspace runs.
                            text = text.Remove(startIndex - 1, 1).ToString();
                        }

                        List<PartyMstData> pdatalist = null;
                        List<MstType> mdatalist = null;
                        List<CommonMstData> cdatalist = null;

                        // The search is chosen by the runtime type of objList. If it is none of
                        // the three list types, ItemsSource keeps its old value and only the text
                        // and caret change.
                        bool pdata_temp = objList is List<PartyMstData>;
                        if (pdata_temp)
                        {
                            pdatalist = new List<PartyMstData>();
                            // The search argument is the shortened text followed by "%". The rows
                            // returned are narrowed again by a prefix match and capped at 50.
                            List<PartyMstData> filteredRows = lh.GetPartyMstListWithProperties(typeIdList, masterType, text + "%");
                            pdatalist = filteredRows;
                            senderCB.ItemsSource = pdatalist.Where(x => x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                        }
                        else
                        {
                            if (objList is List<MstType>)
                            {
                                // This search always gets parentId 0; only the CommonMstData
                                // search below receives the caller's parentId.
                                mdatalist = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%", 0);
                                senderCB.ItemsSource = mdatalist.Where(x => x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else
                            {
                                if (objList is List<CommonMstData>)
                                {
                                    cdatalist = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId);
                                    // Order records are matched on VoucherSeriesText instead of
                                    // Name.
                                    if (masterType.Equals(MasterType.Order))
                                        senderCB.ItemsSource = cdatalist.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = cdatalist.Where(x => x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                            }
                        }

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;

                            // The editor is set after SelectedIndex, so it shows the shortened
                            // text rather than the first item's name.
                            txtCB.Text = text;
                            txtCB.SelectAll();
                            // The highlight and caret use startIndex + 1, the caret position from
                            // before the deletion.
                            txtCB.Select(startIndex + 1, txtCB.Text.Length);
                            txtCB.SelectionStart = startIndex + 1;
                            // Handled, so the TextBox does not delete another character on its
                            // own.
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = text;
                            txtCB.SelectionStart = startIndex + 1;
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
        /// Wraps the single type id in a list for the list overload of the branch-wise handler.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWise(MstTypeId mstType, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, long parentId, CommonMstData branch)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));

            ComboMastersPreviewKeyDownForBranchWise(typeIdList, senderCB, e, objList, masterType, parentId, branch);
        }
        // The editing combos that the grid templates build keep the label's TypeId in Tag: they
        // load that type's masters and search them as the user types.
        void Party_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Loads only while ItemsSource is null, so a later Loaded event keeps the list already
            // there. A null Tag converts to 0.
            if (cb != null && cb.ItemsSource == null)
                cb.ItemsSource = PartyListLoadingForSearch(string.Empty, (MstTypeId)Convert.ToInt32(cb.Tag));
        }
        // Serves fields of CommonMstData too, which show "Name".
        void Party_LoadedNew(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Any other case goes to Party_Loaded, which does nothing if ItemsSource is already
            // set.
            if (cb != null && cb.ItemsSource == null && cb.DisplayMemberPath == "Name")
                cb.ItemsSource = GetMastersListUsingMasterTypeId((MstTypeId)Convert.ToInt32(cb.Tag));
            else
                Party_Loaded(sender, e);
        }
        void Party_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Combos that show "Name" get no autocomplete here and take typed text normally. The
            // current items and text are passed in, with the type taken from Tag.
            if (cb != null && cb.DisplayMemberPath != "Name")
                PartyComboBox_PreviewTextInput(cb, e, cb.Items.OfType<PartyMstData>().ToList(), cb.Text, (MstTypeId)Convert.ToInt32(cb.Tag));
        }
        void Party_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Passes the items as a PartyMstData list, so backspace takes the party search, with
            // MasterType.Account and parentId 0. As with typing, combos that show "Name" are left
            // to default handling.
            if (cb != null && cb.DisplayMemberPath != "Name")
                ComboMastersPreviewKeyDown((MstTypeId)Convert.ToInt32(cb.Tag), cb, e, cb.Items.OfType<PartyMstData>().ToList(), MasterType.Account, 0);
        }
        #endregion
    }
}
