/*
 * Type-ahead autocomplete for editable WPF combo boxes that pick parties, master records, vehicles
 * and products. Each handler runs on a keystroke, works out the prefix the user means from the
 * box's text and caret, fetches matching records through the lookup helpers, and shows at most 50
 * whose name starts with that prefix. When something matches, the handler fills the box with the
 * first match, highlights the part after the typed prefix, opens the drop-down and marks the
 * keystroke handled so the TextBox does not insert it again. When nothing matches, it puts the raw
 * typed text in the box, or lets the TextBox handle the key itself.
 */
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Runs on a party or master combo box's keystroke, before the TextBox inserts it. It picks
        /// one of three cases: the box is empty, the caret is before the end of the text (usually
        /// at the start of a highlighted autocomplete tail), or the caret is at the end. In each
        /// case it rebuilds ItemsSource from a fresh lookup on the new prefix and then either
        /// autocompletes or writes the text by hand.
        /// </summary>
        private void PartyComboBoxPreviewTextInputNew(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, LandevelEnums.MasterType masterType)
        {
            // Any exception from a lookup or from text handling is caught and dropped, so the box
            // stays as it was when the failure happened.
            try
            {
                // A carriage return (Enter) is skipped so it can reach other handlers unchanged.
                if (e.Text != "\r")
                {
                    bool onFirst = false;
                    string ab = string.Empty;
                    // ab is just the typed text, so for one character, ExistText1 below is always
                    // the empty string.
                    ab = ab + e.Text;
                    var senderCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (senderCBTextBox != null && !string.IsNullOrEmpty(e.Text))
                    {
                        var existText = senderCBTextBox.Text;
                        var ExistText1 = ab.Remove(ab.Length - 1).ToString();
                        var cursorPosition = senderCBTextBox.SelectionStart;
                        // This branch runs when the box is empty before the first key: "" == ""
                        // when typing "a" into a blank box. Any later keystroke goes to the else
                        // branch.
                        if (ExistText1 == existText)
                        {
                            // The type of objList only decides which kind of record to look up.
                            // Its contents are not read, and assigning the pattern variable does
                            // not change the caller's list.
                            if (objList is List<PartyMstData> partyMstDataList)
                            {
                                partyMstDataList = new List<PartyMstData>();
                                // The lookup gets the prefix with a trailing "%". The StartsWith
                                // filter below then narrows the returned rows to names that begin
                                // with the prefix, ignoring case.
                                var list = lh.GetPartyMstListWithProperties(typeIdList, masterType, ab + "%");
                                partyMstDataList = list;
                                // Take(50) caps the suggestions shown in the drop-down. The query
                                // is lazy over the materialised list.
                                senderCB.ItemsSource = partyMstDataList.Where(x => x.BaseData.Name.StartsWith(ab, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<MstType> mstTypeList)
                            {
                                var list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, ab + "%", 0);
                                mstTypeList = list;

                                senderCB.ItemsSource = mstTypeList.Where(x => x.Name.StartsWith(ab, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<CommonMstData> commonMstDataList)
                            {
                                var list = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, ab + "%", 0);
                                commonMstDataList = list;
                                // For the State master type, records are matched on
                                // VoucherSeriesText rather than Name.
                                if (masterType.Equals(LandevelEnums.MasterType.State))
                                    senderCB.ItemsSource = commonMstDataList.Where(x => x.VoucherSeriesText.StartsWith(ab, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = commonMstDataList.Where(x => x.Name.StartsWith(ab, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }

                            // If objList was none of the three list types, ItemsSource was not
                            // replaced, so HasItems reflects whatever items the box already had.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                // Selecting index 0 makes senderCB.Text the first match's display
                                // text. Copying it into the inner TextBox autocompletes the box.
                                senderCBTextBox.Text = senderCB.Text.Trim();
                                senderCBTextBox.SelectAll();
                                // Highlighting from index 1 keeps the one typed character and
                                // selects the suggested tail, so the next key replaces that tail.
                                senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                // Handled stops the TextBox from inserting the key a second time,
                                // since the text already holds it.
                                e.Handled = true;
                                // onFirst makes the final block re-apply the selection from index
                                // 1 after the drop-down opens.
                                onFirst = true;
                            }

                        }
                        else
                        {
                            ab = string.Empty;
                            // The caret is before the end. This is the normal case after an
                            // autocomplete, because the caret sits where the highlighted tail
                            // begins.
                            if (cursorPosition < existText.Length)
                            {
                                // filterText is the text left of the caret. Example: box "Apple
                                // Traders" with caret at 1 gives "A", and typing "p" searches
                                // "Ap".
                                var filterText = existText.Remove(cursorPosition);
                                if (objList is List<PartyMstData> partyMstDataList)
                                {
                                    partyMstDataList = new List<PartyMstData>();
                                    var list = lh.GetPartyMstListWithProperties(typeIdList, masterType, filterText + e.Text + "%");
                                    partyMstDataList = list;
                                    senderCB.ItemsSource = partyMstDataList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList is List<MstType> mstTypeList)
                                {
                                    var list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    mstTypeList = list;
                                    senderCB.ItemsSource = mstTypeList.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList is List<CommonMstData> commonMstDataList)
                                {
                                    var list = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    commonMstDataList = list;
                                    if (masterType.Equals(LandevelEnums.MasterType.State))
                                        senderCB.ItemsSource = commonMstDataList.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = commonMstDataList.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }

                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    senderCBTextBox.Text = senderCB.Text.Trim();
                                    senderCBTextBox.SelectAll();
                                    // Highlighting from cursorPosition + 1 keeps the typed prefix
                                    // plus the new character and selects the rest of the match.
                                    senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;

                                    // When the whole prefix is one character, the first-key
                                    // selection fix-up at the end is applied too.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        onFirst = true;
                                    }
                                }
                                else if (cursorPosition + 1 == existText.Length)
                                {
                                    // No match and the caret is just before the last character. If
                                    // the key differs from that character, the text is cut to
                                    // filterText plus the key. If it is the same, the TextBox
                                    // handles the key normally.
                                    var currentChar = existText[existText.Length - 1].ToString();
                                    if (e.Text != currentChar)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderCBTextBox.SelectionStart = cursorPosition + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // No match with the caret further left: midExistText's last
                                    // character is existText[cursorPosition]. Example: "Apple"
                                    // with the caret at 3 and key "x" compares 'l' to "x", so the
                                    // text becomes "Appx".
                                    string midExistText = existText.Remove(cursorPosition + 1);
                                    var midCurrentChar = midExistText[midExistText.Length - 1].ToString();
                                    // If the key equals the character after the caret, Handled
                                    // stays false and the TextBox processes the key itself.
                                    if (midCurrentChar != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderCBTextBox.SelectionStart = cursorPosition + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            else
                            {
                                // The caret is at the end of the text, so the search prefix is the
                                // whole current text plus the key.
                                if (objList is List<PartyMstData> partyMstDataList)
                                {
                                    partyMstDataList = new List<PartyMstData>();
                                    var list = lh.GetPartyMstListWithProperties(typeIdList, masterType, existText + e.Text + "%");
                                    partyMstDataList = list;
                                    senderCB.ItemsSource = partyMstDataList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList is List<MstType> mstTypeList)
                                {
                                    var list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    mstTypeList = list;
                                    senderCB.ItemsSource = mstTypeList.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList is List<CommonMstData> commonMstDataList)
                                {
                                    var list = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    commonMstDataList = list;
                                    if (masterType.Equals(LandevelEnums.MasterType.State))
                                        senderCB.ItemsSource = commonMstDataList.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = commonMstDataList.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }

                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    senderCBTextBox.Text = senderCB.Text.Trim();
                                    senderCBTextBox.SelectAll();
                                    senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // Nothing matched, so the typed text is written out by hand
                                    // and the caret is placed after the new character.
                                    senderCB.Text = existText + e.Text;
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                        }

                        // The drop-down is opened on every non-Enter keystroke that gets this far,
                        // even when nothing matched.
                        senderCB.IsDropDownOpen = true;
                        // The selection is set again after opening the drop-down so that it starts
                        // at index 1 with the caret at 1, keeping only the first typed character
                        // fixed.
                        if (onFirst)
                        {
                            senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                            senderCBTextBox.SelectionStart = 1;
                            onFirst = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Wraps a single type id in a one-element list and forwards everything to the list-based
        /// handler above.
        /// </summary>
        private void PartyComboBoxPreviewTextInputNew(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, LandevelEnums.MasterType masterType)
        {
            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.Add(Convert.ToInt32(mstType));
            PartyComboBoxPreviewTextInputNew(mstTypeIdList, senderCB, e, objList, masterType);
        }

        /// <summary>
        /// Wraps a single type id in a one-element list and forwards it, together with the branch
        /// record, to the list-based branch-wise handler.
        /// </summary>
        private void PartyComboBoxPreviewTextInputForBranchWise(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, LandevelEnums.MasterType masterType, CommonMstData branch)
        {
            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.Add(Convert.ToInt32(mstType));
            PartyComboBoxPreviewTextInputForBranchWise(mstTypeIdList, senderCB, e, objList, masterType, branch);
        }

        /// <summary>
        /// Vehicle version of the same type-ahead logic. Vehicles are fetched by
        /// AllVehiclesListLoadingForSearch with the bare prefix (no "%"), matched on BaseData.Name
        /// and capped at 50. This version has no exception handling, and its caret-inside branch
        /// does not set onFirst.
        /// </summary>
        public void VehicleComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                bool onFirst = false;
                string ab = e.Text;
                var senderCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (senderCBTextBox != null && !string.IsNullOrEmpty(e.Text))
                {
                    var existText = senderCBTextBox.Text;
                    var ExistText1 = ab.Remove(ab.Length - 1).ToString();
                    var cursorPosition = senderCBTextBox.SelectionStart;
                    // This holds for a single-character key typed into an empty box, since
                    // ExistText1 is then "".
                    if (ExistText1 == existText)
                    {
                        // The prefix is the key alone, because the box was empty.
                        var vehiclesList = AllVehiclesListLoadingForSearch(ab);
                        senderCB.ItemsSource = vehiclesList.Where(x => x.BaseData.Name.StartsWith(ab, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            senderCBTextBox.Text = senderCB.Text.Trim();
                            senderCBTextBox.SelectAll();
                            senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                            senderCBTextBox.SelectionStart = cursorPosition + 1;
                            e.Handled = true;
                            onFirst = true;
                        }
                    }
                    else
                    {
                        ab = string.Empty;
                        // The caret is before the end, usually at the start of the highlighted
                        // autocomplete tail, so only the text left of it forms the prefix.
                        if (cursorPosition < existText.Length)
                        {
                            var filterText = existText.Remove(cursorPosition);
                            var vehiclesList = AllVehiclesListLoadingForSearch(filterText + e.Text);
                            senderCB.ItemsSource = vehiclesList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderCBTextBox.Text = senderCB.Text.Trim();
                                senderCBTextBox.SelectAll();
                                senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                            else if (cursorPosition + 1 == existText.Length)
                            {
                                // No match with the caret just before the last character: a
                                // different key replaces that character, and the same key is left
                                // to the TextBox.
                                var currentChar = existText[existText.Length - 1].ToString();
                                if (e.Text != currentChar)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                            else
                            {
                                // The character right after the caret is compared with the key. If
                                // they differ, everything from the caret onward is dropped and
                                // replaced by the key.
                                string midExistText = existText.Remove(cursorPosition + 1);
                                var midCurrentChar = midExistText[midExistText.Length - 1].ToString();
                                if (midCurrentChar != e.Text)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        else
                        {
                            // The caret is at the end, so the whole current text plus the key is
                            // the prefix.
                            var vehiclesList = AllVehiclesListLoadingForSearch(existText + e.Text);
                            senderCB.ItemsSource = vehiclesList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderCBTextBox.Text = senderCB.Text.Trim();
                                senderCBTextBox.SelectAll();
                                senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No vehicle matched, so the raw text is written and the caret
                                // moved past the new character.
                                senderCB.Text = existText + e.Text;
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    // The drop-down opens after every handled or unhandled key that reaches this
                    // point.
                    senderCB.IsDropDownOpen = true;
                    if (onFirst)
                    {
                        senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                        senderCBTextBox.SelectionStart = 1;
                        onFirst = false;
                    }
                }
            }
        }
        /// <summary>
        /// Product version of the type-ahead logic. Results are not shown directly: each lookup is
        /// merged into the caller's ProductList, which acts as a cache that grows across
        /// keystrokes, and suggestions are filtered from that whole list. The text parameter is the
        /// caller's tracked text. The appended value is local and is not returned.
        /// </summary>
        public void ProductComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<ItemMstData> ProductList, string text)
        {
            if (e.Text != "\r")
            {
                bool onFirst = false;
                // text now holds the caller's text plus the key, so ExistText1 below is exactly
                // the caller's text as passed in.
                text = text + e.Text;
                var senderCBTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (senderCBTextBox != null && !string.IsNullOrEmpty(e.Text))
                {
                    var existText = senderCBTextBox.Text;
                    var ExistText1 = text.Remove(text.Length - 1).ToString();
                    var cursorPosition = senderCBTextBox.SelectionStart;
                    // The first branch runs when the caller's tracked text equals the box's
                    // current text. For example, "" and an empty box when the first key is typed.
                    if (ExistText1 == existText)
                    {
                        // The search input is built from the full prefix by
                        // GetInputXEleForProductsMst and passed to ProductsListLoadingForSearch.
                        var rlist = lh.ProductsListLoadingForSearch(GetInputXEleForProductsMst(text));
                        if (rlist != null && rlist.Count > 0)
                        {
                            // For each result, a product whose Id is not yet cached is added.
                            // Otherwise the first cached entry with that Id is removed and the
                            // fresh one is appended, so refreshed products move to the end of the
                            // list.
                            foreach (var data in rlist)
                            {
                                var prevList = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                // prevList comes from ToList, so it is never null. The Count check
                                // alone picks between add and replace.
                                if (prevList != null && prevList.Count == 0)
                                {
                                    ProductList.Add(data);
                                }
                                else
                                {
                                    ProductList.Remove(prevList[0]);
                                    ProductList.Add(data);
                                }
                            }
                        }

                        // Suggestions come from the whole merged list, not just this lookup, so
                        // products cached by earlier keystrokes also appear if their name starts
                        // with the prefix.
                        senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            senderCBTextBox.Text = senderCB.Text.Trim();
                            senderCBTextBox.SelectAll();
                            senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                            senderCBTextBox.SelectionStart = cursorPosition + 1;
                            e.Handled = true;
                            onFirst = true;
                        }
                    }
                    else
                    {
                        text = string.Empty;
                        if (cursorPosition < existText.Length)
                        {
                            // filterText is the text left of the caret. Searching and filtering
                            // use it plus the key, leaving out the highlighted tail.
                            var filterText = existText.Remove(cursorPosition);
                            var rlist = lh.ProductsListLoadingForSearch(GetInputXEleForProductsMst(filterText + e.Text));
                            if (rlist != null && rlist.Count > 0)
                            {
                                foreach (var data in rlist)
                                {
                                    var prevList = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (prevList != null && prevList.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(prevList[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            // The list is filtered on filterText plus the key, case-insensitively,
                            // and capped at 50 items.
                            senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderCBTextBox.Text = senderCB.Text.Trim();
                                senderCBTextBox.SelectAll();
                                senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;

                                // When the prefix is a single character, the end block re-selects
                                // from index 1, as in the empty-box case.
                                if ((filterText + e.Text).Length == 1)
                                {
                                    onFirst = true;
                                }
                            }
                            else if (cursorPosition + 1 == existText.Length)
                            {
                                // No match with the caret before the last character: only a key
                                // that differs from that character rewrites the text.
                                var currentChar = existText[existText.Length - 1].ToString();
                                if (e.Text != currentChar)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                            else
                            {
                                // No match with the caret deeper inside: a key that differs from
                                // existText[cursorPosition] cuts the text at the caret and adds
                                // the key, and an equal key is left to the TextBox.
                                string midExistText = existText.Remove(cursorPosition + 1);
                                var midCurrentChar = midExistText[midExistText.Length - 1].ToString();
                                if (midCurrentChar != e.Text)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    senderCBTextBox.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        else
                        {
                            // The caret is at the end: the whole box text plus the key is looked
                            // up and merged into the cache the same way.
                            var rlist = lh.ProductsListLoadingForSearch(GetInputXEleForProductsMst(existText + e.Text));
                            if (rlist != null && rlist.Count > 0)
                            {
                                foreach (var data in rlist)
                                {
                                    var prevList = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (prevList != null && prevList.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(prevList[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = ProductList.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderCBTextBox.Text = senderCB.Text.Trim();
                                senderCBTextBox.SelectAll();
                                senderCBTextBox.Select(cursorPosition + 1, senderCBTextBox.Text.Length);
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No cached product starts with the new text, so it is written as
                                // typed with the caret after it.
                                senderCB.Text = existText + e.Text;
                                senderCBTextBox.SelectionStart = cursorPosition + 1;
                                e.Handled = true;
                            }
                        }
                    }
                    // The drop-down is opened, then the first-key selection is re-applied when
                    // onFirst was set.
                    senderCB.IsDropDownOpen = true;
                    if (onFirst)
                    {
                        senderCBTextBox.Select(1, senderCBTextBox.Text.Length);
                        senderCBTextBox.SelectionStart = 1;
                        onFirst = false;
                    }
                }
            }
        }
    }
}
