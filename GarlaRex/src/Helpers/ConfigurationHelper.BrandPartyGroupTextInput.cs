/*
 * Typeahead autocomplete for editable WPF ComboBoxes, driven from PreviewTextInput, so it runs
 * before the inner TextBox inserts the typed character. Each handler builds a search prefix: the
 * typed text alone when the box matches the prior text, otherwise the text before the caret or the
 * whole text, plus the new character. It loads matching records and filters them by a
 * case-insensitive StartsWith into at most 50 items. It then selects the first item and writes its
 * text into the box with the untyped tail highlighted, so the next key overtypes it. The party and
 * product group handlers merge loaded records into a caller-owned list, which persists between
 * keystrokes.
 */
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// To Filter Data in Combo Box based on Brand at the Time of Key Event
        /// </summary>
        public void FinishedComboBoxPreviewTextInputBasedOnBrand(MstTypeId mstType,ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<Object> objList, MasterType productType,long brandId)
        {
            // Any exception below ends the handler silently, and e.Handled keeps whatever value it
            // had reached by then.
            try
            {
                // Enter ("\r") is left entirely to default handling. That key neither filters the
                // list nor forces the drop-down open.
                if (e.Text != "\r")
                {
                    bool selclear = false;
                    string text = string.Empty;
                    text += e.Text;
                    TextBox myTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB as ComboBox);

                    if (myTextBox != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = myTextBox.Text;
                        // Here text equals e.Text, so lastWord is the typed text minus its last
                        // character. For a single key such as "a", lastWord is "", so this branch
                        // runs only when the box is still empty.
                        string lastWord = text.Remove(text.Length - 1).ToString();
                        // The caret position before the keystroke. After an autocomplete, the
                        // caret sits at the end of the typed prefix, with the suggested tail
                        // selected to its right.
                        int index = myTextBox.SelectionStart;
                        if (lastWord == existText)
                        {
                            // When objList is not a List<CommonMstData>, ItemsSource is left
                            // unchanged, and HasItems below tests whatever items the box already
                            // had.
                            if (objList is List<CommonMstData>)
                            {
                                // The query pattern is the typed text with "%" appended. objList
                                // is replaced by the result and cast back, so the call must return
                                // a List<CommonMstData>. Otherwise the cast throws and the catch
                                // above ends the handler.
                                objList = GetItemMstDataListByCommonMstDataFormatBasedOnBrand(mstType, productType, text + "%", brandId);
                                // Voucher series entries are matched on VoucherSeriesText and all
                                // other types on Name. Both use a current-culture,
                                // case-insensitive prefix match and take the first 50.
                                if (productType.Equals(MasterType.VchSeriesIDMst))
                                    senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList() select x).Take(50);
                                else
                                    senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => (x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                            }
                            // Worked case: the box is empty and "a" is typed, with "Apple" first.
                            // The box then reads "Apple", everything from position 1 is selected
                            // and the caret is at 1, so the next key replaces "pple".
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                myTextBox.Text = senderCB.Text.Trim();
                                myTextBox.SelectAll();
                                myTextBox.Select(1, myTextBox.Text.Length);
                                myTextBox.SelectionStart = index + 1;
                                // Marking the event handled stops WPF from inserting the typed
                                // character again, because it is already part of the item text
                                // written into the box.
                                e.Handled = true;
                                // The selection is re-applied after the drop-down is opened below,
                                // so it is the last change made to the selection.
                                selclear = true;
                            }
                        }
                        else
                        {
                            text = string.Empty;
                            // True when the caret is inside the text, the usual state after an
                            // autocomplete has left a highlighted tail.
                            if(index < existText.Length)
                            {
                                // The characters before the caret. For "Apple" with the caret at 1
                                // and "p" typed, filterText is "A" and the query is "Ap%".
                                string filterText = existText.Remove(index);
                                if (objList is List<CommonMstData>)
                                {
                                    objList = GetItemMstDataListByCommonMstDataFormatBasedOnBrand(mstType, productType, filterText + e.Text + "%", brandId);
                                    if (productType.Equals(MasterType.VchSeriesIDMst))
                                        senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => (x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                                    else
                                        senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => (x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                                    
                                }
                                // On a match, the first item replaces the box text, and everything
                                // after index + 1 is selected. For example, "Ap" followed by a
                                // highlighted "ple".
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    myTextBox.Text = senderCB.Text.Trim();
                                    myTextBox.SelectAll();
                                    myTextBox.Select(index + 1, myTextBox.Text.Length);
                                    myTextBox.SelectionStart = index + 1;
                                    e.Handled = true;

                                    // A one-character prefix means the caret was at 0. The shared
                                    // step after the drop-down opens then resets the selection to
                                    // start at position 1.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        selclear = true;
                                    }
                                }
                                else
                                {
                                    // With no match, both sub-branches compare the typed character
                                    // with the one just after the caret, existText[index]. When
                                    // the caret sits before the last character, that character is
                                    // read directly as the last one.
                                    if ((index + 1) == existText.Length)
                                    {
                                        string eText = existText[existText.Length - 1].ToString();
                                        // A different character truncates the text to prefix plus
                                        // typed character and handles the key. A matching
                                        // character is not handled, so WPF's default insertion
                                        // applies, for example overtyping the selected tail.
                                        if (e.Text != eText)
                                        {
                                            senderCB.Text = filterText + e.Text;
                                            myTextBox.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // Cutting after index + 1 keeps the text up to and
                                        // including the character after the caret, so remSpace's
                                        // last character is existText[index].
                                        string remSpace = existText.Remove(index + 1);
                                        string eText = remSpace[remSpace.Length - 1].ToString();
                                        if (eText != e.Text)
                                        {
                                            senderCB.Text = filterText + e.Text;
                                            myTextBox.SelectionStart = index + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The caret is at or past the end, so the prefix is the whole
                                // current text plus the typed character.
                                if (objList is List<CommonMstData>)
                                {
                                    objList = GetItemMstDataListByCommonMstDataFormatBasedOnBrand(mstType, productType, existText + e.Text + "%", brandId);
                                    if (productType.Equals(MasterType.VchSeriesIDMst))
                                        senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => (x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                                    else
                                        senderCB.ItemsSource = (from x in ((List<CommonMstData>)objList).Where(x => (x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                                }
                                // This autocomplete belongs to the caret-at-end branch only; the
                                // caret-inside branch above has already set the box text.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    myTextBox.Text = senderCB.Text.Trim();
                                    myTextBox.SelectAll();
                                    myTextBox.Select(index + 1, myTextBox.Text.Length);
                                    myTextBox.SelectionStart = index + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // No item matches, so the character is appended by hand, the
                                    // caret is put after it, and the key is handled so WPF does
                                    // not insert a second copy.
                                    senderCB.Text = existText + e.Text;
                                    myTextBox.SelectionStart = index + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                    // The drop-down opens on every non-Enter keystroke, even when no TextBox was
                    // found or no item matched.
                    senderCB.IsDropDownOpen = true;
                    if (selclear)
                    {
                        // selclear can only be true when myTextBox was found, so it is not null
                        // here. This re-selects from position 1 to the end and puts the caret at
                        // 1.
                        myTextBox.Select(1, myTextBox.Text.Length);
                        myTextBox.SelectionStart = 1;
                        selclear = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles parties the same way, but without a try/catch, so exceptions reach the caller.
        /// The text argument is taken as the box content before the key, so lastWord below equals
        /// it. Matching records are merged into the caller's PartyList, which therefore grows
        /// across keystrokes.
        /// </summary>
        public void PartyComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<PartyMstData> PartyList, string text, MstTypeId typeId)
        {
            if (e.Text != "\r")
            {
                bool selclear = false;
                text += e.Text;
                TextBox myTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB as ComboBox);

                if (myTextBox != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = myTextBox.Text;
                    // Removing the last character undoes the append above, so lastWord is the
                    // caller's text whenever e.Text is one character. For example, text "" with
                    // "s" typed runs the first branch only while the box is empty.
                    string lastWord = text.Remove(text.Length - 1).ToString();
                    int index = myTextBox.SelectionStart;
                    if (lastWord == existText)
                    {
                        // The search receives the plain prefix; unlike the brand handler, no "%"
                        // is appended here.
                        List<PartyMstData> partyDataList = PartyListLoadingForSearch(text, typeId);
                        if (partyDataList != null && partyDataList.Count > 0)
                        {
                            // Only parties whose BaseData.Id is not already in PartyList are
                            // added. Existing entries are kept as they are, not refreshed.
                            foreach (PartyMstData data in partyDataList)
                            {
                                List<PartyMstData> itm = PartyList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                if (itm != null && itm.Count == 0)
                                {
                                    PartyList.Add(data);
                                }
                            }
                        }
                        // The filter runs over the whole accumulated PartyList, not just this
                        // search's results. Parties loaded for earlier prefixes still show if
                        // their names match.
                        senderCB.ItemsSource = (from x in PartyList.Where(x => (x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            myTextBox.Text = senderCB.Text.Trim();
                            myTextBox.SelectAll();
                            myTextBox.Select(1, myTextBox.Text.Length);
                            myTextBox.SelectionStart = index + 1;
                            e.Handled = true;
                            selclear = true;
                        }
                    }
                    else
                    {
                        text = string.Empty;
                        if(index < existText.Length)
                        {
                            // The prefix before the caret plus the typed character forms the
                            // search. For "Sharma" with the caret at 2 and "x" typed, the search
                            // is "Shx".
                            string filterText = existText.Remove(index);
                            List<PartyMstData> dataList = PartyListLoadingForSearch(filterText + e.Text, typeId);
                            if (dataList != null && dataList.Count > 0)
                            {
                                foreach (PartyMstData data in dataList)
                                {
                                    List<PartyMstData> itm = PartyList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (itm != null && itm.Count == 0)
                                    {
                                        PartyList.Add(data);
                                    }
                                }
                            }
                            senderCB.ItemsSource = (from x in PartyList.Where(x => (x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                myTextBox.Text = senderCB.Text.Trim();
                                myTextBox.SelectAll();
                                myTextBox.Select(index + 1, myTextBox.Text.Length);
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;

                                // As in the brand handler, only a one-character prefix flags the
                                // selection reset that follows opening the drop-down.
                                if ((filterText + e.Text).Length == 1)
                                {
                                    selclear = true;
                                }
                            }
                            else
                            {
                                // With no match, the typed character is compared with the
                                // character after the caret, existText[index]. Only a different
                                // character truncates the text and handles the key.
                                if ((index + 1) == existText.Length)
                                {
                                    string eText = existText[existText.Length - 1].ToString();
                                    if (e.Text != eText)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        myTextBox.SelectionStart = index + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    string remSpace = existText.Remove(index + 1);
                                    string eText = remSpace[remSpace.Length - 1].ToString();
                                    if (eText != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        myTextBox.SelectionStart = index + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end: the search and filter use the whole box text plus
                            // the typed character.
                            List<PartyMstData> dataList = PartyListLoadingForSearch(existText + e.Text, typeId);
                            if (dataList != null && dataList.Count > 0)
                            {
                                foreach (PartyMstData data in dataList)
                                {
                                    List<PartyMstData> itm = PartyList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (itm != null && itm.Count == 0)
                                    {
                                        PartyList.Add(data);
                                    }
                                }
                            }
                            senderCB.ItemsSource = (from x in PartyList.Where(x => (x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                myTextBox.Text = senderCB.Text.Trim();
                                myTextBox.SelectAll();
                                myTextBox.Select(index + 1, myTextBox.Text.Length);
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // The typed character is appended by hand and the key is handled,
                                // so WPF does not add it a second time.
                                senderCB.Text = existText + e.Text;
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                        }
                    }
                    // Opening the drop-down happens for every non-Enter key. The selection reset
                    // after it applies only when selclear was set.
                    senderCB.IsDropDownOpen = true;
                    if (selclear)
                    {
                        myTextBox.Select(1, myTextBox.Text.Length);
                        myTextBox.SelectionStart = 1;
                        selclear = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles product groups with the same keystroke flow, searching through lh with the
        /// element built by GetInputXEleForProductsMst. Unlike the party handler, each loaded
        /// record with an Id already in ProductList replaces the old entry. So ProductList keeps
        /// the newest copies, moved to its end.
        /// </summary>
        public void ProductGroupComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<MstType> ProductList, string text)
        {
            if (e.Text != "\r")
            {
                bool selclear = false;
                text += e.Text;
                TextBox myTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB as ComboBox);

                if (myTextBox != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = myTextBox.Text;
                    string lastWord = text.Remove(text.Length - 1).ToString();
                    int index = myTextBox.SelectionStart;
                    if (lastWord == existText)
                    {
                        // Search input for a prefix typed into a box that matches the caller's
                        // text, which is lastWord.
                        List<MstType> dataList = lh.ProductsGroupListLoadingForSearch(GetInputXEleForProductsMst(text));
                        if (dataList != null && dataList.Count > 0)
                        {
                            foreach (MstType data in dataList)
                            {
                                List<MstType> itm = ProductList.Where(x => x.Id.Equals(data.Id)).ToList();
                                if (itm != null && itm.Count == 0)
                                {
                                    ProductList.Add(data);
                                }
                                else
                                {
                                    // Only the first entry with this Id is removed before the
                                    // fresh record is appended.
                                    ProductList.Remove(itm[0]);
                                    ProductList.Add(data);
                                }
                            }
                        }
                        // Filtering covers every entry in ProductList, including those merged on
                        // earlier keystrokes.
                        senderCB.ItemsSource = (from x in ProductList.Where(x => (x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            myTextBox.Text = senderCB.Text.Trim();
                            myTextBox.SelectAll();
                            myTextBox.Select(1, myTextBox.Text.Length);
                            myTextBox.SelectionStart = index + 1;
                            e.Handled = true;
                            selclear = true;
                        }
                    }
                    else
                    {
                        text = string.Empty;
                        if (index < existText.Length)
                        {
                            string filterText = existText.Remove(index);
                            // The search prefix is the text before the caret plus the typed
                            // character, as in the other handlers.
                            List<MstType> dataList = lh.ProductsGroupListLoadingForSearch(GetInputXEleForProductsMst(filterText + e.Text));
                            if (dataList != null && dataList.Count > 0)
                            {
                                foreach (MstType data in dataList)
                                {
                                    List<MstType> itm = ProductList.Where(x => x.Id.Equals(data.Id)).ToList();
                                    if (itm != null && itm.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(itm[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }
                            senderCB.ItemsSource = (from x in ProductList.Where(x => (x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                            // Unlike the other two handlers, this branch never sets selclear. Even
                            // a one-character prefix keeps the selection starting at index + 1.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                myTextBox.Text = senderCB.Text.Trim();
                                myTextBox.SelectAll();
                                myTextBox.Select(index + 1, myTextBox.Text.Length);
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // With no match, the typed character is compared with
                                // existText[index], the character after the caret. If it differs,
                                // the text is cut to prefix plus the typed character.
                                if ((index + 1) == existText.Length)
                                {
                                    string eText = existText[existText.Length - 1].ToString();
                                    if (e.Text != eText)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        myTextBox.SelectionStart = index + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    string remSpace = existText.Remove(index + 1);
                                    string eText = remSpace[remSpace.Length - 1].ToString();
                                    if (eText != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        myTextBox.SelectionStart = index + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end: the whole current text plus the typed character is
                            // searched.
                            List<MstType> dataList = lh.ProductsGroupListLoadingForSearch(GetInputXEleForProductsMst(existText + e.Text));
                            if (dataList != null && dataList.Count > 0)
                            {
                                foreach (MstType data in dataList)
                                {
                                    List<MstType> itm = ProductList.Where(x => x.Id.Equals(data.Id)).ToList();
                                    if (itm != null && itm.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(itm[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }
                            senderCB.ItemsSource = (from x in ProductList.Where(x => (x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList() select x).Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                myTextBox.Text = senderCB.Text.Trim();
                                myTextBox.SelectAll();
                                myTextBox.Select(index + 1, myTextBox.Text.Length);
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // With nothing matching, the character is appended manually.
                                // Handling the key prevents the default insertion from repeating
                                // it.
                                senderCB.Text = existText + e.Text;
                                myTextBox.SelectionStart = index + 1;
                                e.Handled = true;
                            }
                        }
                    }
                    // The drop-down is opened regardless of whether a TextBox was found or any
                    // product group matched.
                    senderCB.IsDropDownOpen = true;
                    if (selclear)
                    {
                        // Runs only after the first branch found a match. It moves the caret to 1
                        // and re-selects the rest of the item text.
                        myTextBox.Select(1, myTextBox.Text.Length);
                        myTextBox.SelectionStart = 1;
                        selclear = false;
                    }
                }
            }
        }

    }
}
