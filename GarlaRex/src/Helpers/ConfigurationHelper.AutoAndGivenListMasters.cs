/*
 * Handles typed characters in an editable combo box that picks master records, rebuilding its item
 * list on every keystroke and auto-completing the inner text box. Both handlers take the text
 * before the caret plus the new character, fetch matches, select the first one, rewrite the text
 * box, set the caret and selection, mark the event handled and open the drop-down. The auto
 * handler always fetches matches through the three GetItemMstDataListBy...Format lookups and uses
 * the passed list only for its element type. The given-list handler does the same for ItemMstData
 * and MstType, but narrows the caller's CommonMstData list in memory. Two LoginUserOptions flags
 * drive both handlers: AdvMasterFiltering (match anywhere or only at the start, and which text is
 * written back) and EnablePartyWiseProducts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {

        #region For Master Combo Filters

        /// <summary>
        /// Meant for a ComboBox PreviewTextInput event, so it runs before the character reaches the
        /// inner text box. The runtime type of objList only decides which lookup is called and what
        /// element type ItemsSource gets. mstType, productType and parentId are passed straight
        /// through to the lookups.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e,
            IEnumerable<object> objList,
            TalleTor.LandevelEnums.MasterType productType, long parentId = 0)
        {
            // Any exception anywhere below is discarded. If it is thrown before e.Handled is set,
            // the character is still inserted by the default input handling, and any ItemsSource
            // or text changes made so far stay in place.
            try
            {
                // A carriage return (Enter) is left entirely to the default handling, so it never
                // triggers a search.
                if (e.Text != "\r")
                {
                    bool isReset = false;
                    // The filter starts as just the newly typed text. It is used only in the
                    // branch where the box was empty.
                    string filterTextMaster = string.Empty;
                    filterTextMaster += e.Text;
                    // The editable ComboBox's inner TextBox is found in the visual tree. If it is
                    // not found, or the input text is empty, nothing at all happens for this
                    // keystroke.
                    TextBox tbXX = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tbXX != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tbXX.Text;
                        // For a single typed character, lessOne is the empty string. For example,
                        // e.Text "a" gives "", so the test below matches only an empty box. For
                        // longer input it is the input minus its last character.
                        string lessOne = filterTextMaster.Remove(filterTextMaster.Length - 1).ToString();
                        // The caret position is captured before the text is rewritten. Every caret
                        // placement below is computed from this old value.
                        int selectionCount = tbXX.SelectionStart;
                        // Box was empty: the search uses only the typed character, e.g. "a".
                        if (lessOne == existText)
                        {
                            // The list's contents are discarded. Only its element type matters,
                            // and the fresh lookup result replaces it.
                            if (objList is List<ItemMstData>)
                            {
                                objList = new List<ItemMstData>();
                                List<ItemMstData> searchItems = new List<ItemMstData>();
                                // With AdvMasterFiltering the pattern is wrapped in % on both
                                // sides ("%a%"), otherwise % is only appended ("a%"). This mirrors
                                // the Contains versus StartsWith choice made in memory by the
                                // given-list handler.
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + filterTextMaster + "%", parentId);
                                else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, filterTextMaster + "%", parentId);

                                objList = searchItems;

                                // Replacing ItemsSource makes the drop-down show only the lookup
                                // result for this keystroke.
                                senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                            }
                            else if (objList is List<MstType>)
                            {
                                List<MstType> searchItems = new List<MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + filterTextMaster + "%", parentId);
                                else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterTextMaster + "%", parentId);

                                objList = searchItems;

                                senderCB.ItemsSource = objList as IEnumerable<MstType>;
                            }
                            else if (objList is List<CommonMstData>)
                            {
                                List<CommonMstData> searchItems = new List<CommonMstData>();
                                // All three CommonMstData calls differ only in the pattern. With
                                // AdvMasterFiltering off, both remaining paths send "a%".
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + filterTextMaster + "%", parentId);
                                else if (LoginUserOptions.EnablePartyWiseProducts)
                                    searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterTextMaster + "%", parentId);
                                else searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterTextMaster + "%", parentId);

                                objList = searchItems;
                                // For vouchers, the matches are further narrowed to those whose
                                // VoucherSeriesText starts with the typed text, ignoring case, and
                                // at most 50 are shown.
                                if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                    senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(filterTextMaster, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                            }
                            // Only when something matched is the first item selected and the text
                            // rewritten. With no matches this branch leaves the text and the event
                            // untouched, so the character is inserted normally.
                            if (senderCB.HasItems)
                            {
                                // Selecting index 0 makes senderCB.Text the first match's text,
                                // which the non-advanced path copies into the box.
                                senderCB.SelectedIndex = 0;
                                // Advanced filtering keeps what the user typed, since a
                                // contains-match need not begin with it. Otherwise the box is
                                // auto-completed to the first match's full text.
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    tbXX.Text = filterTextMaster.Trim();
                                }
                                else
                                {
                                    tbXX.Text = senderCB.Text.Trim();
                                }
                                // The text is selected from index 1 to the end, and the caret
                                // start is set one past the old position. The final reset below
                                // repeats this with start 1.
                                tbXX.SelectAll();
                                tbXX.Select(1, tbXX.Text.Length);
                                tbXX.SelectionStart = selectionCount + 1;
                                // Handled stops WPF from inserting the character a second time,
                                // because it is already part of the text assigned above.
                                e.Handled = true;
                                // Marks that the first-character selection must be reapplied after
                                // the drop-down is opened at the end.
                                isReset = true;
                            }
                        }
                        else
                        {
                            filterTextMaster = string.Empty;
                            // Caret is inside the text, typically before an auto-completed,
                            // selected tail. For example, existText "APPLE" with the caret at 1,
                            // after typing "A" into an empty box.
                            if (selectionCount < existText.Length)
                            {
                                // Only the part before the caret counts as typed. Everything after
                                // it is dropped from the search.
                                string filterText = existText.Remove(selectionCount);
                                if (objList is List<ItemMstData>)
                                {
                                    objList = new List<ItemMstData>();
                                    List<ItemMstData> searchItems = new List<ItemMstData>();
                                    // Continuing the example, typing "P" gives filterText "A" and
                                    // a search for "AP%", or "%AP%" with advanced filtering.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);

                                    objList = searchItems;

                                    senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                                }
                                else if (objList is List<MstType>)
                                {
                                    List<MstType> searchItems = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterText + e.Text + "%", parentId);

                                    objList = searchItems;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList is List<CommonMstData>)
                                {
                                    List<CommonMstData> searchItems = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);
                                    objList = searchItems;
                                    // The voucher series check uses the same prefix as the search,
                                    // filterText plus the new character, capped at 50 items.
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                                }
                                // On a match, the new character becomes part of the prefix, as in
                                // the empty-box case.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectAll();
                                    // The selection starts right after the new character, so the
                                    // rest of the completed name stays selected and the next
                                    // keystroke overwrites it. With "AP" typed into "APPLE", that
                                    // is index 2 onward.
                                    tbXX.Select(selectionCount + 1, tbXX.Text.Length);
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                    // A combined length of 1 means the caret was at position 0,
                                    // which needs the same start-of-text selection as an empty
                                    // box.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isReset = true;
                                    }
                                }
                                else if ((selectionCount + 1) == existText.Length)
                                {
                                    // With the caret at Length-1, the last character is also the
                                    // character right after the caret.
                                    string oldChar = existText[existText.Length - 1].ToString();
                                    // Typing the same character that already follows the caret
                                    // leaves the event unhandled, so default input handles it. A
                                    // different character causes the text to be rewritten and the
                                    // event to be handled.
                                    if (e.Text != oldChar)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tbXX.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            tbXX.Text = senderCB.Text.Trim();
                                        }
                                        // The caret moves one past its old position, after the
                                        // character just placed in advanced mode.
                                        tbXX.SelectionStart = selectionCount + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // No match, caret earlier in the text. Cutting at
                                    // selectionCount+1 and taking the last character picks the
                                    // character right after the caret: "ABCD" with the caret at 1
                                    // gives "AB", so oldChar is "B".
                                    string oldCharline = existText.Remove(selectionCount + 1);
                                    string oldChar = oldCharline[oldCharline.Length - 1].ToString();
                                    // Same rule as above. Retyping the character that already
                                    // follows the caret is passed on to default input, anything
                                    // else rewrites the text.
                                    if (oldChar != e.Text)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tbXX.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            tbXX.Text = senderCB.Text.Trim();
                                        }
                                        tbXX.SelectionStart = selectionCount + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            else
                            {
                                // Caret at or past the end: the whole existing text plus the new
                                // character forms the search, e.g. "APP" then "L" gives "APPL%".
                                if (objList is List<ItemMstData>)
                                {
                                    objList = new List<ItemMstData>();
                                    List<ItemMstData> searchItems = new List<ItemMstData>();
                                    // Same pattern rule as before, applied to existText plus the
                                    // typed character.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);

                                    objList = searchItems;

                                    senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                                }
                                else if (objList is List<MstType>)
                                {
                                    List<MstType> searchItems = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, existText + e.Text + "%", parentId);

                                    objList = searchItems;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList is List<CommonMstData>)
                                {
                                    List<CommonMstData> searchItems = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByCommonMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);
                                    objList = searchItems;
                                    // Voucher results are narrowed by the full typed text and
                                    // capped at 50.
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                                }
                                // Unlike the empty-box case, a successful match here never sets
                                // isReset, because the caret was not at the start.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectAll();
                                    // The text after the new character stays selected, so
                                    // continued typing replaces the completed tail.
                                    tbXX.Select(selectionCount + 1, tbXX.Text.Length);
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // Even with no matches the event is handled, so the character
                                    // reaches the box only through the text assigned here. In
                                    // advanced mode that is the existing text plus the character.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down is opened on every path that reaches here, including when
                        // nothing matched.
                        senderCB.IsDropDownOpen = true;
                        // The start-of-text selection is applied last, after the drop-down has
                        // been opened.
                        if (isReset)
                        {
                            // Selects from the second character to the end and sets the start to
                            // 1, so only the first typed character stays outside the selection.
                            tbXX.Select(1, tbXX.Text.Length);
                            tbXX.SelectionStart = 1;
                            isReset = false;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same keystroke flow as MasterComboBoxPreviewTextInputNewForAuto. The difference is that
        /// a CommonMstData list passed by the caller is searched in memory rather than through a
        /// lookup.
        /// </summary>
        public void MasterComboBoxPreviewTextInputForGivenList(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e,
             IEnumerable<object> objList,
             TalleTor.LandevelEnums.MasterType productType, long parentId = 0)
        {
            try
            {
                // Enter is ignored here as well and left to the default handling.
                if (e.Text != "\r")
                {
                    bool isReset = false;
                    string filterTextMaster = string.Empty;
                    filterTextMaster += e.Text;
                    // Without the inner text box, nothing is filtered and the character is
                    // inserted normally.
                    TextBox tbXX = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tbXX != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tbXX.Text;
                        string lessOne = filterTextMaster.Remove(filterTextMaster.Length - 1).ToString();
                        int selectionCount = tbXX.SelectionStart;
                        // Empty box, since lessOne is empty for a one-character input.
                        if (lessOne == existText)
                        {
                            // For ItemMstData and MstType lists, this handler still discards the
                            // given contents and calls the lookups.
                            if (objList is List<ItemMstData>)
                            {
                                objList = new List<ItemMstData>();
                                List<ItemMstData> searchItems = new List<ItemMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + filterTextMaster + "%", parentId);
                                else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, filterTextMaster + "%", parentId);

                                objList = searchItems;

                                senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                            }
                            else if (objList is List<MstType>)
                            {
                                List<MstType> searchItems = new List<MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + filterTextMaster + "%", parentId);
                                else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterTextMaster + "%", parentId);

                                objList = searchItems;

                                senderCB.ItemsSource = objList as IEnumerable<MstType>;
                            }
                            else if (objList is List<CommonMstData>)
                            {
                                List<CommonMstData> searchItems = new List<CommonMstData>();
                                // Advanced mode lower-cases both sides and trims the filter, then
                                // matches anywhere in Name. Otherwise Name must start with the
                                // filter, ignoring case in the current culture. For example, "pp"
                                // matches "Apple" only in advanced mode.
                                if (LoginUserOptions.AdvMasterFiltering)
                                    searchItems = (objList as List<CommonMstData>).Where(x => x.Name.ToLower().Contains(filterTextMaster.ToLower().Trim())).ToList();
                                else searchItems = (objList as List<CommonMstData>).Where(x => x.Name.StartsWith(filterTextMaster, StringComparison.CurrentCultureIgnoreCase)).ToList();

                                // Reassigning the parameter does not change the caller's list,
                                // because Where().ToList() builds a new list. Each keystroke
                                // therefore filters whatever full list the caller passes again.
                                objList = searchItems;
                                // Vouchers must match on both Name and a VoucherSeriesText prefix,
                                // and at most 50 are shown.
                                if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                    senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(filterTextMaster, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                            }
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Advanced mode writes back the trimmed typed text rather than
                                    // the first match's name.
                                    tbXX.Text = filterTextMaster.Trim();
                                }
                                else
                                {
                                    tbXX.Text = senderCB.Text.Trim();
                                }
                                tbXX.SelectAll();
                                tbXX.Select(1, tbXX.Text.Length);
                                // Caret goes one past its old position. The reset at the end then
                                // repeats the selection from index 1.
                                tbXX.SelectionStart = selectionCount + 1;
                                e.Handled = true;
                                isReset = true;
                            }
                        }
                        else
                        {
                            filterTextMaster = string.Empty;
                            // Caret inside the text: only the part before it plus the new
                            // character is searched.
                            if (selectionCount < existText.Length)
                            {
                                // For existText "APPLE" with the caret at 1, this gives "A".
                                // Typing "P" then filters on "AP".
                                string filterText = existText.Remove(selectionCount);
                                if (objList is List<ItemMstData>)
                                {
                                    objList = new List<ItemMstData>();
                                    List<ItemMstData> searchItems = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, filterText + e.Text + "%", parentId);

                                    objList = searchItems;

                                    senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                                }
                                else if (objList is List<MstType>)
                                {
                                    List<MstType> searchItems = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, filterText + e.Text + "%", parentId);

                                    objList = searchItems;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList is List<CommonMstData>)
                                {
                                    List<CommonMstData> searchItems = new List<CommonMstData>();
                                    // The combined prefix is lower-cased and trimmed for Contains.
                                    // The non-advanced path uses it untrimmed with StartsWith.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = (objList as List<CommonMstData>).Where(x => x.Name.ToLower().Contains((filterText + e.Text).ToLower().Trim())).ToList();
                                    else searchItems = (objList as List<CommonMstData>).Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList();
                                    // The narrowed list replaces the local objList, so the voucher
                                    // filter below works on already name-filtered items.
                                    objList = searchItems;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectAll();
                                    tbXX.Select(selectionCount + 1, tbXX.Text.Length);
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                    // The caret was at 0, so the start-of-text selection is
                                    // reapplied at the end.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isReset = true;
                                    }
                                }
                                else if ((selectionCount + 1) == existText.Length)
                                {
                                    string oldChar = existText[existText.Length - 1].ToString();
                                    if (e.Text != oldChar)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tbXX.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            tbXX.Text = senderCB.Text.Trim();
                                        }
                                        tbXX.SelectionStart = selectionCount + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // General no-match case. For example, "ABCD" with the caret at
                                    // 1 compares the typed character with "B", and an equal
                                    // character falls through to default input.
                                    string oldCharline = existText.Remove(selectionCount + 1);
                                    string oldChar = oldCharline[oldCharline.Length - 1].ToString();
                                    if (oldChar != e.Text)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            tbXX.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            tbXX.Text = senderCB.Text.Trim();
                                        }
                                        tbXX.SelectionStart = selectionCount + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            else
                            {
                                // Caret at or beyond the end: the entire text plus the new
                                // character is the filter.
                                if (objList is List<ItemMstData>)
                                {
                                    objList = new List<ItemMstData>();
                                    List<ItemMstData> searchItems = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByItemMstDataFormat(mstType, productType, existText + e.Text + "%", parentId);

                                    objList = searchItems;

                                    senderCB.ItemsSource = objList as IEnumerable<ItemMstData>;
                                }
                                else if (objList is List<MstType>)
                                {
                                    List<MstType> searchItems = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentId);
                                    else searchItems = GetItemMstDataListByMstTypeDataFormat(mstType, productType, existText + e.Text + "%", parentId);

                                    objList = searchItems;
                                    senderCB.ItemsSource = objList as IEnumerable<MstType>;
                                }
                                else if (objList is List<CommonMstData>)
                                {
                                    List<CommonMstData> searchItems = new List<CommonMstData>();
                                    // For existText "AP" plus "p" in advanced mode, names
                                    // containing "app" in any case are kept.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        searchItems = (objList as List<CommonMstData>).Where(x => x.Name.ToLower().Contains((existText + e.Text).ToLower().Trim())).ToList();
                                    else searchItems = (objList as List<CommonMstData>).Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList();
                                    objList = searchItems;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.Voucher))
                                        senderCB.ItemsSource = (objList as IEnumerable<CommonMstData>).Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else senderCB.ItemsSource = objList as IEnumerable<CommonMstData>;
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectAll();
                                    tbXX.Select(selectionCount + 1, tbXX.Text.Length);
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // No match: the event is still handled, so in non-advanced
                                    // mode the box receives the combo's own text instead of the
                                    // typed character.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tbXX.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        tbXX.Text = senderCB.Text.Trim();
                                    }
                                    tbXX.SelectionStart = selectionCount + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens after every processed keystroke, whether or not
                        // anything matched.
                        senderCB.IsDropDownOpen = true;
                        if (isReset)
                        {
                            // Runs only when the first character was just typed. It reapplies the
                            // selection from index 1 after the drop-down has opened.
                            tbXX.Select(1, tbXX.Text.Length);
                            tbXX.SelectionStart = 1;
                            isReset = false;
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
    }

}
