/*
 * Gives editable combo boxes a type-ahead search over master data. Each typed character becomes a
 * prefix, the records for that prefix are fetched again, and the first match is written into the
 * combo's inner text box with the untyped tail selected. The runtime type of objList (item master,
 * master type or common master list) picks which lookup runs and which property is matched; the
 * list's contents are never read. Both handlers take TextCompositionEventArgs from a preview
 * text-input event and set e.Handled whenever they have written the text themselves. They differ
 * only in the item-master lookup and in how Series masters are matched.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Handles one text-input event for senderCB. The caret position in the inner TextBox
        /// decides the search prefix. In an empty box it is the typed text. With the caret inside
        /// the text it is the text before the caret plus the typed text. With the caret at the end
        /// it is the whole text plus the typed text. parentId defaults to 0 and is passed unchanged
        /// to every lookup.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNew(MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, MasterType productType, long parentId = 0)
        {
            // Any exception from the lookups or the text updates is caught and dropped, so the
            // event keeps whatever e.Handled value had been set before it was thrown.
            try
            {
                // Enter ("\r") skips all of this, so the text is left as it stands for whatever
                // handles Enter.
                if (e.Text != "\r")
                {
                    // Set only when a match fills the box from a one-character prefix; it makes
                    // the selection be set again after the drop-down has been opened at the end.
                    bool IsRefrechSinglecharcter = false;
                    var txt = string.Empty;
                    txt += e.Text;
                    // The editable ComboBox keeps its text in a TextBox inside its visual tree;
                    // when none is found nothing happens here and the character is inserted by
                    // default handling.
                    TextBox ctxt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (ctxt != null)
                    {
                        if (!string.IsNullOrEmpty(e.Text))
                        {
                            var existText = ctxt.Text;
                            // subText is the input minus its last character, so for a single typed
                            // character it is empty and the test below holds exactly when the box
                            // is empty.
                            var subText = txt.Remove(txt.Length - 1).ToString();
                            // SelectionStart is where the selection begins, so when an
                            // autocompleted tail is highlighted the caret value sits right after
                            // the part the user actually typed.
                            var caret = ctxt.SelectionStart;
                            // Empty-box case: typing "s" into an empty box gives subText "" equal
                            // to existText "", and the search prefix is just "s".
                            if (subText == existText)
                            {
                                // objList only tells the data shape apart; its items are replaced
                                // by a fresh lookup for the typed prefix.
                                List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                if (itemmstdata != null)
                                {
                                    itemmstdata = new List<ItemMstData>();
                                    // The lookup receives the prefix followed by %, and its result
                                    // is filtered again below on the same prefix.
                                    itemmstdata = GetItemMstDataListByItemMstDataFormat(mstType, productType, txt + "%", parentId);
                                    
                                    // The match is a culture-aware, case-insensitive StartsWith on
                                    // BaseData.Name, and at most 50 entries reach the drop-down.
                                    senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else
                                {
                                    // Only reached when objList is not a List<ItemMstData>;
                                    // MstType entries are matched on Name.
                                    List<MstType> mstdata = objList as List<MstType>;
                                    if (mstdata != null)
                                    {
                                        mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, txt + "%", parentId);
                                        senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                    else
                                    {
                                        // If objList is none of the three list types, ItemsSource
                                        // stays as it was and only the fill step below can act on
                                        // it.
                                        List<CommonMstData> commondata = objList as List<CommonMstData>;
                                        if (commondata != null)
                                        {
                                            commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, txt + "%", parentId);
                                            // Series masters are matched on VoucherSeriesText,
                                            // every other CommonMstData on Name.
                                            if (productType.Equals(MasterType.Series))
                                                senderCB.ItemsSource = commondata.Where(x => x.VoucherSeriesText.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                            else
                                                senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                    }
                                }
                                // With at least one match the first entry is selected and its
                                // trimmed text replaces the box text, so the typed character is
                                // already part of it.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    ctxt.Text = senderCB.Text.Trim();
                                    ctxt.SelectAll();
                                    // Selecting from index 1 to the end leaves the one typed
                                    // character unselected and highlights the rest of the
                                    // suggestion, so the next keystroke overwrites the highlighted
                                    // tail.
                                    ctxt.Select(1, ctxt.Text.Length);
                                    ctxt.SelectionStart = caret + 1;
                                    // Handling the event stops the character being inserted a
                                    // second time on top of the text just written. With no match
                                    // the event is left alone and the character goes in normally.
                                    e.Handled = true;
                                    IsRefrechSinglecharcter = true;
                                }
                            }
                            else
                            {
                                txt = string.Empty;
                                // Caret inside the text; after an autocomplete this is the usual
                                // state, with the caret just before the highlighted tail.
                                if (caret < existText.Length)
                                {
                                    // filterText is the text before the caret. Example: box "Steel
                                    // Rod", caret 5 and typed "X" give filterText "Steel" and
                                    // search prefix "SteelX".
                                    string filterText = existText.Remove(caret);
                                    List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                    if (itemmstdata != null)
                                    {
                                        itemmstdata = new List<ItemMstData>();
                                        itemmstdata = GetItemMstDataListByItemMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                        senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                    }
                                    else
                                    {
                                        List<MstType> mstdata = objList as List<MstType>;
                                        if (mstdata != null)
                                        {
                                            mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                            senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                        else
                                        {
                                            List<CommonMstData> commondata = objList as List<CommonMstData>;
                                            if (commondata != null)
                                            {
                                                commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                                if (productType.Equals(MasterType.Series))
                                                    senderCB.ItemsSource = commondata.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                                else
                                                    senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                            }
                                        }
                                    }
                                    // Same fill as the empty-box case, but the prefix here is
                                    // filterText plus the new character.
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        ctxt.Text = senderCB.Text.Trim();
                                        ctxt.SelectAll();
                                        // The highlight starts one past the old caret, just after
                                        // the new character, so the typed part stays unselected.
                                        ctxt.Select(caret + 1, ctxt.Text.Length);
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                        // The prefix is one character only when the caret was at
                                        // 0; only then is the selection applied again after the
                                        // drop-down opens.
                                        if ((filterText + e.Text).Length == 1)
                                        {
                                            IsRefrechSinglecharcter = true;
                                        }
                                    }
                                    else
                                    {
                                        // No match and the caret sits just before the last
                                        // character. Example: "Bolt" with caret 3 and typed "x"
                                        // becomes "Bolx" with the caret at 4. Typing "t" instead
                                        // leaves the event unhandled for default insertion.
                                        if (caret + 1 == existText.Length)
                                        {
                                            string lastChar = existText[existText.Length - 1].ToString();
                                            if (e.Text != lastChar)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                ctxt.SelectionStart = caret + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // Cutting the text at caret+1 and taking its last
                                            // character yields the character right after the
                                            // caret. In the "Steel Rod" example the cut gives
                                            // "Steel " and its space differs from "X".
                                            string existsubText = existText.Remove(caret + 1);
                                            string getNextChar = existsubText[existsubText.Length - 1].ToString();
                                            // Only a differing character rewrites the box as
                                            // filterText plus the input, dropping everything after
                                            // the caret. In the example the box becomes "SteelX"
                                            // with the caret at 6.
                                            if (getNextChar != e.Text)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                ctxt.SelectionStart = caret + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end of the text: the whole text plus the typed
                                    // character is the search prefix.
                                    List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                    if (itemmstdata != null)
                                    {
                                        itemmstdata = new List<ItemMstData>();
                                        itemmstdata = GetItemMstDataListByItemMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                        senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                    else
                                    {
                                        List<MstType> mstdata = objList as List<MstType>;
                                        if (mstdata != null)
                                        {
                                            mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                            senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                        else
                                        {
                                            List<CommonMstData> commondata = objList as List<CommonMstData>;
                                            if (commondata != null)
                                            {
                                                commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                                if (productType.Equals(MasterType.Series))
                                                    senderCB.ItemsSource = commondata.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                                else
                                                    senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                            }
                                        }
                                    }
                                    // Same fill as above; the highlight starts just after the
                                    // appended character.
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        ctxt.Text = senderCB.Text.Trim();
                                        ctxt.SelectAll();
                                        ctxt.Select(caret + 1, ctxt.Text.Length);
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // No match: the character is appended by hand, the caret
                                        // is moved after it, and the event is marked handled, so
                                        // the box holds exactly what was typed.
                                        senderCB.Text = existText + e.Text;
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            // The drop-down is opened for every non-empty input that reached this
                            // point, including when no item matched.
                            senderCB.IsDropDownOpen = true;

                            // Done after opening the drop-down, so for a one-character prefix the
                            // selection from index 1 to the end, with SelectionStart 1, is the
                            // last one set.
                            if (IsRefrechSinglecharcter)
                            {
                                ctxt.Select(1, ctxt.Text.Length);
                                ctxt.SelectionStart = 1;
                                IsRefrechSinglecharcter = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Same keystroke handling as MasterComboBoxPreviewTextInputNew, with two differences.
        /// Item-master data comes from GetItemMstDataListByItemMstDataFormatForNonScrapProducts.
        /// CommonMstData is always matched on Name, Series included. parentId has no default and
        /// must be passed.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForNonScrapProducts(MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, MasterType productType, long parentId)
        {
            try
            {
                // Enter is passed through untouched, as in the other handler.
                if (e.Text != "\r")
                {
                    bool IsRefrechSinglecharcter = false;
                    var txt = string.Empty;
                    txt += e.Text;
                    TextBox ctxt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    // Without the combo's inner TextBox nothing is changed and the character is
                    // inserted by default handling.
                    if (ctxt != null)
                    {
                        if (!string.IsNullOrEmpty(e.Text))
                        {
                            var existText = ctxt.Text;
                            var subText = txt.Remove(txt.Length - 1).ToString();
                            var caret = ctxt.SelectionStart;
                            // True for one character typed into an empty box; the typed text alone
                            // is the prefix.
                            if (subText == existText)
                            {
                                List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                if (itemmstdata != null)
                                {
                                    itemmstdata = new List<ItemMstData>();
                                    // Only this item-master lookup differs from the other handler;
                                    // it receives the prefix followed by %, and its result is
                                    // filtered again on the same prefix.
                                    itemmstdata = GetItemMstDataListByItemMstDataFormatForNonScrapProducts(mstType, productType, txt + "%", parentId);

                                    senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else
                                {
                                    List<MstType> mstdata = objList as List<MstType>;
                                    if (mstdata != null)
                                    {
                                        mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, txt + "%", parentId);
                                        senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                    else
                                    {
                                        List<CommonMstData> commondata = objList as List<CommonMstData>;
                                        if (commondata != null)
                                        {
                                            commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, txt + "%", parentId);
                                            // No Series special case here: every CommonMstData
                                            // entry is matched on Name.
                                            senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(txt, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                    }
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    ctxt.Text = senderCB.Text.Trim();
                                    ctxt.SelectAll();
                                    // Leaves the first character unselected and highlights the
                                    // suggested remainder.
                                    ctxt.Select(1, ctxt.Text.Length);
                                    ctxt.SelectionStart = caret + 1;
                                    e.Handled = true;
                                    IsRefrechSinglecharcter = true;
                                }
                            }
                            else
                            {
                                txt = string.Empty;
                                if (caret < existText.Length)
                                {
                                    // filterText is everything before the caret, so a highlighted
                                    // autocomplete tail is ignored when building the prefix.
                                    string filterText = existText.Remove(caret);
                                    List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                    if (itemmstdata != null)
                                    {
                                        itemmstdata = new List<ItemMstData>();
                                        itemmstdata = GetItemMstDataListByItemMstDataFormatForNonScrapProducts(mstType, productType, filterText + e.Text + "%", parentId);
                                        senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                    }
                                    else
                                    {
                                        List<MstType> mstdata = objList as List<MstType>;
                                        if (mstdata != null)
                                        {
                                            mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                            senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                        else
                                        {
                                            List<CommonMstData> commondata = objList as List<CommonMstData>;
                                            if (commondata != null)
                                            {
                                                commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                                senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                            }
                                        }
                                    }
                                    // At least one match: the first one fills the box and the
                                    // highlight starts after the new character.
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        ctxt.Text = senderCB.Text.Trim();
                                        ctxt.SelectAll();
                                        ctxt.Select(caret + 1, ctxt.Text.Length);
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // No match with the caret before the last character: the
                                        // last character is replaced only when it differs from the
                                        // input.
                                        if (caret + 1 == existText.Length)
                                        {
                                            string lastChar = existText[existText.Length - 1].ToString();
                                            if (e.Text != lastChar)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                ctxt.SelectionStart = caret + 1;
                                                e.Handled = true;
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the character just after the caret is
                                            // compared. When it differs, the text after the caret
                                            // is dropped and the input appended.
                                            string existsubText = existText.Remove(caret + 1);
                                            string getNextChar = existsubText[existsubText.Length - 1].ToString();
                                            if (getNextChar != e.Text)
                                            {
                                                senderCB.Text = filterText + e.Text;
                                                ctxt.SelectionStart = caret + 1;
                                                e.Handled = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end: the whole text plus the typed character is
                                    // searched.
                                    List<ItemMstData> itemmstdata = objList as List<ItemMstData>;
                                    if (itemmstdata != null)
                                    {
                                        itemmstdata = new List<ItemMstData>();
                                        itemmstdata = GetItemMstDataListByItemMstDataFormatForNonScrapProducts(mstType, productType, existText + e.Text + "%", parentId);
                                        senderCB.ItemsSource = itemmstdata.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                    else
                                    {
                                        List<MstType> mstdata = objList as List<MstType>;
                                        if (mstdata != null)
                                        {
                                            mstdata = GetItemMstDataListByMstTypeDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                            senderCB.ItemsSource = mstdata.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        }
                                        else
                                        {
                                            List<CommonMstData> commondata = objList as List<CommonMstData>;
                                            if (commondata != null)
                                            {
                                                commondata = GetItemMstDataListByCommonMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                                senderCB.ItemsSource = commondata.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                            }
                                        }
                                    }
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        ctxt.Text = senderCB.Text.Trim();
                                        ctxt.SelectAll();
                                        ctxt.Select(caret + 1, ctxt.Text.Length);
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // No match: the character is appended manually and the
                                        // caret placed after it.
                                        senderCB.Text = existText + e.Text;
                                        ctxt.SelectionStart = caret + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            // Opened even when nothing matched.
                            senderCB.IsDropDownOpen = true;

                            // Applies the one-character selection again after the drop-down opens,
                            // matching the other handler.
                            if (IsRefrechSinglecharcter)
                            {
                                ctxt.Select(1, ctxt.Text.Length);
                                ctxt.SelectionStart = 1;
                                IsRefrechSinglecharcter = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
