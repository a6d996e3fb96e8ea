/*
 * Drives type-ahead lookup for editable WPF ComboBoxes. The handlers run from a combo's
 * PreviewTextInput or PreviewKeyDown and read the combo's inner TextBox. They build a LIKE-style
 * pattern from the text left of the caret plus the new input, reload ItemsSource from a data query
 * and select the first match. They then write the box text, selection and caret themselves and
 * mark the event handled, so WPF does not apply the keystroke a second time. The two text-input
 * handlers share one flow: one filters by price list and parent ids, the other chooses its query
 * from the runtime type of the list it is given. The third handler repeats the lookup after
 * Backspace, and all three use LoginUserOptions.AdvMasterFiltering to choose between a contains
 * pattern ("%x%") and a prefix pattern ("x%").
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList
        /// <summary>
        /// Handles one PreviewTextInput on a product combo. The list is reloaded only when objList
        /// is a List&lt;CommonMstData&gt;, through GetMstDataListByCommonMstDataFormatByPriceList
        /// with priceListId and parentIdList. The work splits on where the input lands: an empty
        /// box (first character), a caret inside the text, or a caret at the end. Each case builds
        /// its pattern from the text left of the caret plus e.Text. For example, box "APPLE" with
        /// the caret at 1 and "P" typed gives "AP%", or "%AP%" in advanced mode.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList,
               TalleTor.LandevelEnums.MasterType productType, long priceListId, List<long> parentIdList)
        {
            // The empty catch swallows any exception in the body. Changes made before the throw,
            // such as a replaced ItemsSource or a rewritten Text, stay in place, and the keystroke
            // goes on to default handling unless Handled was already set.
            try
            {
                // Enter arrives as "\r" and is left alone: no lookup runs and Handled stays false.
                if (e.Text != "\r")
                {
                    // Set when the box ends up holding a one-character prefix. The block after the
                    // branches then re-selects from index 1 to the end and puts the caret at 1.
                    bool notFirst = false;
                    string str = string.Empty;
                    str += e.Text;
                    // Looks up the TextBox inside the combo's visual tree. When none is found, or
                    // e.Text is empty, the method does nothing.
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tb.Text;
                        // passingString is e.Text without its last character. For the usual
                        // one-character input it is empty, so the test below is true only while
                        // the box is empty. For two-character input such as "ab", it matches a box
                        // that holds "a".
                        string passingString = str.Remove(str.Length - 1).ToString();
                        // SelectionStart is the caret, or the start of any highlight. The later
                        // branches treat the text left of it as the typed prefix and drop whatever
                        // lies to its right.
                        int cursorPosition = tb.SelectionStart;
                        // First-character case: the lookup uses str, which is e.Text, rather than
                        // anything already in the box.
                        if (passingString == existText)
                        {
                            // Only a List<CommonMstData> triggers a reload. With any other list
                            // type, ItemsSource stays as it was, and HasItems below reflects the
                            // old items.
                            if (objList as List<CommonMstData> != null)
                            {
                                List<CommonMstData> filteredData = new List<CommonMstData>();
                                // Advanced filtering wraps the text in % on both sides, a contains
                                // match in LIKE terms; otherwise only a trailing % is added for a
                                // starts-with match. For example, "a" becomes "%a%" or "a%".
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, "%" + str + "%", priceListId, parentIdList);
                                }
                                else
                                {
                                    filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, str + "%", priceListId, parentIdList);
                                }
                                objList = filteredData as List<CommonMstData>;
                                // Vouchers are narrowed again to rows whose VoucherSeriesText
                                // starts with the typed text, ignoring case under the current
                                // culture, and at most 50 are kept. So even in contains mode, a
                                // voucher must match from its first character.
                                if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                    senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                            }

                            // HasItems is read after ItemsSource was replaced, so it tells whether
                            // the query returned anything.
                            if (senderCB.HasItems)
                            {
                                // Selecting index 0 sets the combo's Text to the first match, and
                                // the non-advanced branch copies that Text into the box.
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Advanced mode keeps only what was typed, because a contains
                                    // match need not begin with it. Trim means a single typed
                                    // space leaves the box empty.
                                    tb.Text = str.Trim();
                                }
                                else
                                {
                                    tb.Text = senderCB.Text.Trim();
                                }
                                // SelectAll followed by Select(1, …) highlights everything after
                                // the first character. The caret then moves to cursorPosition + 1,
                                // which is 1 for a box that was empty.
                                tb.SelectAll();
                                tb.Select(1, tb.Text.Length);
                                tb.SelectionStart = cursorPosition + 1;
                                // Handled stops WPF from inserting e.Text again, since the box
                                // text has already been written here.
                                e.Handled = true;
                                notFirst = true;
                            }
                        }
                        else
                        {
                            str = string.Empty;
                            // Caret before the end of the text, as it is after an earlier
                            // keystroke filled in a match and highlighted its remainder.
                            if (cursorPosition < existText.Length)
                            {
                                // filterText keeps only the text left of the caret, so a
                                // highlighted completion is discarded before the lookup. For
                                // example, "APPLE" with the caret at 1 gives "A", and typing "P"
                                // then queries "AP%".
                                string filterText = existText.Remove(cursorPosition);
                                if (objList as List<CommonMstData> != null)
                                {
                                    List<CommonMstData> filteredData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, "%" + filterText + e.Text + "%", priceListId, parentIdList);
                                    }
                                    else
                                    {
                                        filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, filterText + e.Text + "%", priceListId, parentIdList);
                                    }
                                    objList = filteredData as List<CommonMstData>;
                                    // Same voucher narrowing and 50-row cap as in the
                                    // first-character case, now matched against filterText +
                                    // e.Text.
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                                }

                                if (senderCB.HasItems)
                                {
                                    // The first match is selected so that plain mode can copy the
                                    // combo's Text, the full matched entry, into the box.
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // Advanced mode writes back only the prefix plus the new
                                        // character, so any text that was right of the caret
                                        // disappears from the box.
                                        tb.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    // Highlights from just after the new character to the end and
                                    // puts the caret there, so the next keystroke starts from the
                                    // new prefix.
                                    tb.Select(cursorPosition + 1, tb.Text.Length);
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                    // The prefix is one character only when the caret was at 0.
                                    // Only then does the index-1 reselection after the branches
                                    // run.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        notFirst = true;
                                    }
                                }
                                else
                                {
                                    // No match: the typed character is compared with the character
                                    // right of the caret. When the caret sits before the last
                                    // character (for example "ABC" with the caret at 2), that
                                    // character is the last one.
                                    if (cursorPosition + 1 == existText.Length)
                                    {
                                        var s = existText[existText.Length - 1].ToString();
                                        // If the characters differ, the box is rewritten and the
                                        // keystroke consumed. If they are the same, Handled stays
                                        // false and the TextBox applies the keystroke itself.
                                        if (e.Text != s)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                // Plain mode sets the box from the combo's own Text
                                                // rather than from filterText + e.Text.
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = cursorPosition + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // Cutting after cursorPosition + 1 and taking the last
                                        // character gives existText[cursorPosition]. For example,
                                        // "ABCD" with the caret at 1 gives "AB", so the character
                                        // compared is "B".
                                        string arrSpecialChar = existText.Remove(cursorPosition + 1);
                                        var specialChar = arrSpecialChar[arrSpecialChar.Length - 1].ToString();
                                        // Same rule as above: a different character rewrites the
                                        // box, and an equal one is left to the TextBox.
                                        if (specialChar != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = cursorPosition + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Caret at or past the end: the whole box text plus e.Text forms
                                // the pattern. For example, "AP" plus "P" queries "APP%".
                                if (objList as List<CommonMstData> != null)
                                {
                                    List<CommonMstData> filteredData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, "%" + existText + e.Text + "%", priceListId, parentIdList);
                                    }
                                    else
                                    {
                                        filteredData = GetMstDataListByCommonMstDataFormatByPriceList(mstType, productType, existText + e.Text + "%", priceListId, parentIdList);
                                    }
                                    objList = filteredData as List<CommonMstData>;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                                }

                                // With a match, this case behaves like the mid-text case: the
                                // first item is selected, the text is written back and the rest is
                                // highlighted from cursorPosition + 1.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    tb.Select(cursorPosition + 1, tb.Text.Length);
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // With no match, the text is still written and the keystroke
                                    // consumed, so in advanced mode the box grows by the character
                                    // even though nothing matched.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The dropdown opens after every input that reached a TextBox, whether or
                        // not anything matched.
                        senderCB.IsDropDownOpen = true;
                        // For a one-character prefix, this highlights from index 1 to the end and
                        // sets the caret to 1, overriding the caret set inside the branch.
                        if (notFirst)
                        {
                            tb.Select(1, tb.Text.Length);
                            tb.SelectionStart = 1;
                            notFirst = false;
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

        #region PartyComboBoxPreviewTextInputNewForAuto
        /// <summary>
        /// Same text-input flow as the price-list handler, but the query depends on the runtime
        /// type of objList. A List&lt;PartyMstData&gt; goes to lh.GetPartyMstListWithProperties, a
        /// List&lt;MstType&gt; to GetItemMstDataListByMstTypeDataFormat, and a
        /// List&lt;CommonMstData&gt; to GetItemMstDataListByCommonMstDataFormat; the last two pass
        /// 0 as their final argument. The checks run in that order and at most one can match. For
        /// any other list, or null, ItemsSource is left unchanged. Only the CommonMstData path
        /// applies the voucher prefix filter and the 50-row cap.
        /// </summary>
        public void PartyComboBoxPreviewTextInputNewForAuto(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList,
               TalleTor.LandevelEnums.MasterType masterType)
        {
            // Any exception is swallowed. Steps already taken stay in place, and the keystroke
            // proceeds unless Handled was already set.
            try
            {
                // Enter ("\r") is ignored and left unhandled.
                if (e.Text != "\r")
                {
                    // notFirst has the same role as in the price-list handler: it triggers the
                    // index-1 reselection once the box holds a one-character prefix.
                    bool notFirst = false;
                    string str = string.Empty;
                    str += e.Text;
                    // Without an inner TextBox, or with empty input, the method does nothing.
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tb.Text;
                        // Empty for one-character input, so the branch below runs only while the
                        // box is empty.
                        string passingString = str.Remove(str.Length - 1).ToString();
                        int cursorPosition = tb.SelectionStart;
                        // First-character case: the lookup pattern comes from e.Text alone.
                        if (passingString == existText)
                        {
                            // Party lists are matched first. The pattern follows the same
                            // contains-or-prefix rule: "%s%" or "s%".
                            if (objList as List<PartyMstData> != null)
                            {
                                objList = new List<PartyMstData>();
                                List<PartyMstData> filteredData = new List<PartyMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + str + "%");
                                }
                                else
                                {
                                    filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, str + "%");
                                }
                                objList = filteredData as List<PartyMstData>;
                                senderCB.ItemsSource = objList as IEnumerable<PartyMstData>;
                            }
                            else if (objList as List<MstType> != null)
                            {
                                // MstType lists use the MstType-format query with the same
                                // pattern.
                                List<MstType> filteredData = new List<MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + str + "%", 0);
                                }
                                else
                                {
                                    filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, str + "%", 0);
                                }
                                objList = filteredData as List<MstType>;
                                senderCB.ItemsSource = objList as IEnumerable<MstType>;
                            }
                            else if (objList as List<CommonMstData> != null)
                            {
                                // CommonMstData lists use the CommonMstData-format query. Only
                                // this path narrows vouchers by VoucherSeriesText prefix.
                                List<CommonMstData> filteredData = new List<CommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + str + "%", 0);
                                }
                                else
                                {
                                    filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, str + "%", 0);
                                }
                                objList = filteredData as List<CommonMstData>;
                                if (masterType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                    senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                            }

                            // Whichever list was reloaded, a non-empty result selects the first
                            // entry and fills the box.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Trim drops surrounding spaces from the typed text before it
                                    // is shown.
                                    tb.Text = str.Trim();
                                }
                                else
                                {
                                    tb.Text = senderCB.Text.Trim();
                                }
                                tb.SelectAll();
                                // Highlights from index 1 to the end, and the caret moves to
                                // cursorPosition + 1, which is 1 here.
                                tb.Select(1, tb.Text.Length);
                                tb.SelectionStart = cursorPosition + 1;
                                // Consumes the keystroke, since the text has already been written.
                                e.Handled = true;
                                notFirst = true;
                            }
                        }
                        else
                        {
                            str = string.Empty;
                            // Caret before the end: only the text left of the caret is kept for
                            // the lookup.
                            if (cursorPosition < existText.Length)
                            {
                                // For example, "SMITH" with the caret at 1 and "M" typed gives
                                // filterText "S" and the pattern "SM%", or "%SM%" in advanced
                                // mode.
                                string filterText = existText.Remove(cursorPosition);
                                // Same three-way dispatch on the list type as in the
                                // first-character case, now using filterText + e.Text.
                                if (objList as List<PartyMstData> != null)
                                {
                                    objList = new List<PartyMstData>();
                                    List<PartyMstData> filteredData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + filterText + e.Text + "%");
                                    }
                                    else
                                    {
                                        filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, filterText + e.Text + "%");
                                    }
                                    objList = filteredData as List<PartyMstData>;
                                    senderCB.ItemsSource = objList as IEnumerable<PartyMstData>;
                                }
                                else if (objList as List<MstType> != null)
                                {
                                    List<MstType> filteredData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    objList = filteredData as List<MstType>;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList as List<CommonMstData> != null)
                                {
                                    List<CommonMstData> filteredData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    objList = filteredData as List<CommonMstData>;
                                    // Voucher rows must start with filterText + e.Text, and at
                                    // most 50 are kept.
                                    if (masterType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                                }

                                // A non-empty result selects the first entry. Plain mode then
                                // copies the combo's Text into the box.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The typed character, a space included, is kept as it
                                        // was used in the lookup above.
                                        tb.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    // Highlights from just after the new character to the end,
                                    // with the caret placed there.
                                    tb.Select(cursorPosition + 1, tb.Text.Length);
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                    // A one-character prefix means the caret was at 0. It also
                                    // triggers the index-1 reselection further down.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        notFirst = true;
                                    }
                                }
                                else
                                {
                                    // No match: e.Text is compared with the character at the
                                    // caret. Here the caret is just before the last character, so
                                    // that is existText's final character.
                                    if (cursorPosition + 1 == existText.Length)
                                    {
                                        var s = existText[existText.Length - 1].ToString();
                                        // A different character rewrites the box and consumes the
                                        // key. An equal one is left to the TextBox's own handling.
                                        if (e.Text != s)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                // Plain mode uses the combo's Text instead of the
                                                // new prefix.
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = cursorPosition + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // The cut ends just after the caret, so its last character
                                        // is existText[cursorPosition]. For example, "ABCD" with
                                        // the caret at 2 gives "ABC", and "C" is compared.
                                        string arrSpecialChar = existText.Remove(cursorPosition + 1);
                                        var specialChar = arrSpecialChar[arrSpecialChar.Length - 1].ToString();
                                        // Same rule: only a character that differs from the one at
                                        // the caret is consumed here.
                                        if (specialChar != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = cursorPosition + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Caret at the end: the full box text plus e.Text is searched. For
                                // example, "SM" plus "I" queries "SMI%".
                                if (objList as List<PartyMstData> != null)
                                {
                                    objList = new List<PartyMstData>();
                                    List<PartyMstData> filteredData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + existText + e.Text + "%");
                                    }
                                    else
                                    {
                                        filteredData = lh.GetPartyMstListWithProperties(typeIdList, masterType, existText + e.Text + "%");
                                    }
                                    objList = filteredData as List<PartyMstData>;
                                    senderCB.ItemsSource = objList as IEnumerable<PartyMstData>;
                                }
                                else if (objList as List<MstType> != null)
                                {
                                    List<MstType> filteredData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        filteredData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    objList = filteredData as List<MstType>;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList as List<CommonMstData> != null)
                                {
                                    List<CommonMstData> filteredData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    objList = filteredData as List<CommonMstData>;
                                    // Voucher rows are again narrowed to those starting with the
                                    // whole new text, at most 50.
                                    if (masterType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                                }

                                // A match selects the first entry, and the rest of the text is
                                // highlighted from cursorPosition + 1.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The typed character, a space included, is kept as it
                                        // was used in the lookup above.
                                        tb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    tb.Select(cursorPosition + 1, tb.Text.Length);
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // With no match, the text is still set and the key consumed,
                                    // so the box does not fall back to default insertion.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectionStart = cursorPosition + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The dropdown opens after every handled input, whether or not anything
                        // matched.
                        senderCB.IsDropDownOpen = true;
                        // A one-character prefix gets its highlight and caret reset to start at
                        // index 1.
                        if (notFirst)
                        {
                            tb.Select(1, tb.Text.Length);
                            tb.SelectionStart = 1;
                            notFirst = false;
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

        #region ComboMastersPreviewKeyDownForAuto
        /// <summary>
        /// Handles PreviewKeyDown and acts only on Backspace; every other key passes through
        /// untouched. It works out the text the deletion should leave and reruns the CommonMstData
        /// lookup with typeIdList and parentIdList. It then writes that text back itself and marks
        /// the key handled, so the TextBox does not delete another character on top.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, TalleTor.LandevelEnums.MasterType masterType, List<long> parentIdList)
        {
            // Exceptions are swallowed. A throw before Handled is set lets the Backspace run as
            // normal.
            try
            {
                if (e.Key.Equals(Key.Back))
                {
                    // tb.Text is read before the null check below, so a combo without an inner
                    // TextBox throws here and the catch takes over.
                    var tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string str = tb.Text;
                    int cursorPosition = tb.SelectionStart;
                    if (tb != null)
                    {
                        // With a highlight, everything from the selection start onward is cut, not
                        // just the highlighted part. For example, "APPLE" with "PLE" highlighted
                        // from 2 becomes "AP", and a highlight starting at 0 clears the box.
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (cursorPosition > 0)
                            {
                                str = str.Remove(cursorPosition).ToString();
                            }
                            else
                                str = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is dropped. With
                            // the caret at 0, Remove(-1, 1) throws, and the catch leaves the box
                            // as it was.
                            str = str.Remove(cursorPosition - 1, 1).ToString();
                        }
                        // objList is created here and is never null, so the lookup below always
                        // runs.
                        List<CommonMstData> objList = new List<CommonMstData>();
                        if (objList != null)
                        {
                            List<CommonMstData> filteredData = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Same contains-or-prefix choice as the input handlers, using the
                                // shortened text. An empty result of the cut gives "%%" or "%".
                                filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + str + "%", parentIdList);
                            }
                            else
                            {
                                filteredData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, str + "%", parentIdList);
                            }
                            objList = filteredData as List<CommonMstData>;
                            // Vouchers are narrowed to VoucherSeriesText starting with the
                            // shortened text, capped at 50.
                            if (masterType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                senderCB.ItemsSource = filteredData.Where(x => x.VoucherSeriesText.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            else
                                senderCB.ItemsSource = filteredData as IEnumerable<CommonMstData>;
                        }

                        // With matches, the first entry is selected while the box keeps the
                        // shortened text rather than the entry's text.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            tb.Text = str;
                            tb.SelectAll();
                            // Select and SelectionStart both use cursorPosition + 1, the caret
                            // position from before the deletion plus one.
                            tb.Select(cursorPosition + 1, tb.Text.Length);
                            tb.SelectionStart = cursorPosition + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            // Without matches, the shortened text goes to the combo's Text rather
                            // than directly to the TextBox.
                            senderCB.Text = str;
                            tb.SelectionStart = cursorPosition + 1;
                            // Marked handled in both branches, because the deletion has already
                            // been applied to the text.
                            e.Handled = true;
                        }
                        // The dropdown opens after each Backspace, whether or not anything
                        // matched.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
