/*
 * Fills and filters WPF ComboBoxes that list master records: items, common masters, parties and
 * master types. GetMastersListInMasterLoadedEventForAllTypes makes sure the currently held record
 * is in the list. It then shows a window of at most 50 entries starting at that record. The group
 * text-input handler and the key-down handler rebuild a search string from the combo's inner
 * TextBox and query for matches with % wildcards. They then swap in a new ItemsSource, select the
 * first hit and move the caret. comboCommonMstPreviewTextInputForAuto only picks which text-input
 * handler to call, based on a login option.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// The branch is picked by the runtime type of objList, so the list's element type decides
        /// which cast of obj is tried. obj is the record currently held, and
        /// comboBoxesItemsSourcesObjList is the full source used as a fallback when there is no
        /// usable record. A list of any other element type leaves the combo untouched. The empty
        /// catch at the end swallows every exception, so a failure can leave the combo partly
        /// updated.
        /// </summary>
        public void GetMastersListInMasterLoadedEventForAllTypes(ComboBox cb, Object obj, IEnumerable<object> objList, IEnumerable<object> comboBoxesItemsSourcesObjList)
        {
            try
            {
                // This is the index where the shown window begins. It stays 0 unless the held
                // record is found in the list.
                int startAt = 0;

                // The as cast yields null for a list of another element type, so a list only
                // enters the branch whose element type it holds.
                if (objList as List<PrivoLia.ItemMstData> != null)
                {
                    ItemMstData itemData = obj as PrivoLia.ItemMstData;
                    // A record counts as held only when obj has the matching type and a non-empty
                    // name. Otherwise the else branch below decides whether to use the fallback
                    // list.
                    if (itemData != null && !string.IsNullOrEmpty(itemData.BaseData.Name))
                    {
                        // Matching is by BaseData.Id, not by reference or by name, so an equal Id
                        // on a different instance counts as present.
                        List<ItemMstData> productsToReset = (from x in (objList as List<ItemMstData>) where x.BaseData.Id.Equals(itemData.BaseData.Id) select x).ToList();
                        // When the selected record is absent, it is inserted at the front of the
                        // caller's own list instance, so the caller sees the extra entry
                        // afterwards.
                        if (productsToReset != null && productsToReset.Count == 0)
                        {
                            (objList as List<ItemMstData>).Insert(0, itemData);
                        }
                        else
                        {
                            // When the record is already present, only the local variable is
                            // replaced by a copy of the list. The caller's list stays unchanged.
                            objList = new List<ItemMstData>(objList as List<ItemMstData>);
                        }
                        // The search runs again after the possible insert, so the match is found
                        // in whichever list objList now points to.
                        List<PrivoLia.ItemMstData> tempList = (from x in (objList as List<ItemMstData>) where x.BaseData.Id.Equals(itemData.BaseData.Id) select x).ToList();
                        if (tempList != null && tempList.Count > 0)
                        {
                            // A missing selection was inserted at index 0, so startAt is 0; a
                            // present one keeps its own index.
                            startAt = (objList as List<PrivoLia.ItemMstData>).IndexOf(tempList[0]);
                        }

                        // The window size is the smaller of 50 and the number of entries from
                        // startAt to the end. Example: with 120 entries and the record at 10, the
                        // window is 50 entries (10 to 59). With the record at 100, it is 20
                        // entries (100 to 119). A missing record inserted into 120 entries gives
                        // 121 and a window of 0 to 49. startAt is always a found index, so the
                        // window is at least one entry.
                        int complexCount = 1;
                        int count = (objList as List<ItemMstData>).Count;
                        if ((count - startAt) > 50)
                            complexCount = 50;
                        else
                            complexCount = count - startAt;
                        // GetRange returns a new list, so the combo is bound to a slice and not to
                        // objList itself.
                        cb.ItemsSource = (objList as List<ItemMstData>).GetRange(startAt, complexCount);
                        if (cb.HasItems)
                        {
                            // The held record is the first entry of the window, so index 0 selects
                            // it.
                            cb.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // With no named record, the full fallback list is shown only when products
                        // are not loaded on demand. Otherwise the item combo keeps its current
                        // ItemsSource.
                        if (LoginUserOptions.GetProductsOnDemand.Equals(false))
                        {
                            objList = comboBoxesItemsSourcesObjList;
                            cb.ItemsSource = objList;
                        }
                    }
                }
                else if (objList as List<PrivoLia.CommonMstData> != null)
                {
                    // These are the same steps as the item branch, but CommonMstData exposes Id
                    // and Name directly instead of through BaseData.
                    CommonMstData commonData = obj as PrivoLia.CommonMstData;
                    if (commonData != null && !string.IsNullOrEmpty(commonData.Name))
                    {
                        List<CommonMstData> productsToReset = (from x in (objList as List<CommonMstData>) where x.Id.Equals(commonData.Id) select x).ToList();
                        if (productsToReset != null && productsToReset.Count == 0)
                        {
                            (objList as List<CommonMstData>).Insert(0, commonData);
                        }
                        else
                        {
                            objList = new List<CommonMstData>(objList as List<CommonMstData>);
                        }
                        List<CommonMstData> tempList = (from x in (objList as List<CommonMstData>) where x.Id.Equals(commonData.Id) select x).ToList();
                        if (tempList != null && tempList.Count > 0)
                        {
                            startAt = (objList as List<CommonMstData>).IndexOf(tempList[0]);
                        }

                        int complexCount = 1;
                        int count = (objList as List<CommonMstData>).Count;
                        if ((count - startAt) > 50)
                            complexCount = 50;
                        else
                            complexCount = count - startAt;
                        cb.ItemsSource = (objList as List<CommonMstData>).GetRange(startAt, complexCount);
                        if (cb.HasItems)
                        {
                            cb.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // When products are not loaded on demand, an unnamed common record always
                        // falls back to the full list.
                        if (LoginUserOptions.GetProductsOnDemand.Equals(false))
                        {
                            objList = comboBoxesItemsSourcesObjList;
                            cb.ItemsSource = objList;
                        }
                        else
                        {
                            // In on-demand mode, the fallback list is used only when objList holds
                            // no entry whose TypeId equals the List_Of_Godowns master type. If any
                            // entry has that type, the combo is left as it is.
                            List<CommonMstData> productsToReset = (from x in (objList as List<CommonMstData>) where
                                                                       x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.List_Of_Godowns)) select
                                                                       x).ToList();
                            if (productsToReset != null && productsToReset.Count == 0)
                            {
                                objList = comboBoxesItemsSourcesObjList;
                                cb.ItemsSource = objList;
                            }
                        }
                    }
                }
                else
                {
                    // The party and MstType checks are two separate if statements rather than an
                    // else chain. Each tests the value objList has at that moment.
                    if (objList as List<PrivoLia.PartyMstData> != null)
                    {
                        PartyMstData partyData = obj as PrivoLia.PartyMstData;
                        if (partyData != null && !string.IsNullOrEmpty(partyData.BaseData.Name))
                        {
                            // Party records match by BaseData.Id, as items do, so the window and
                            // selection work as in the item branch.
                            List<PartyMstData> productsToReset = (from x in (objList as List<PartyMstData>) where x.BaseData.Id.Equals(partyData.BaseData.Id) select x).ToList();
                            if (productsToReset != null && productsToReset.Count == 0)
                            {
                                (objList as List<PartyMstData>).Insert(0, partyData);
                            }
                            else
                            {
                                objList = new List<PartyMstData>(objList as List<PartyMstData>);
                            }
                            List<PartyMstData> tempList = (from x in (objList as List<PartyMstData>) where x.BaseData.Id.Equals(partyData.BaseData.Id) select x).ToList();
                            if (tempList != null && tempList.Count > 0)
                            {
                                startAt = (objList as List<PartyMstData>).IndexOf(tempList[0]);
                            }

                            int complexCount = 1;
                            int count = (objList as List<PartyMstData>).Count;
                            if ((count - startAt) > 50)
                                complexCount = 50;
                            else
                                complexCount = count - startAt;
                            cb.ItemsSource = (objList as List<PartyMstData>).GetRange(startAt, complexCount);
                            if (cb.HasItems)
                            {
                                cb.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            if (LoginUserOptions.GetProductsOnDemand.Equals(false))
                            {
                                objList = comboBoxesItemsSourcesObjList;
                                cb.ItemsSource = objList;
                            }
                            else
                            {
                                // This is the same godown test as the common branch, but here it
                                // reads TypeId from BaseData.
                                List<PartyMstData> productsToReset = (from x in (objList as List<PartyMstData>) where x.BaseData.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.List_Of_Godowns)) select x).ToList();
                                if (productsToReset != null && productsToReset.Count == 0)
                                {
                                    objList = comboBoxesItemsSourcesObjList;
                                    cb.ItemsSource = objList;
                                }
                            }
                        }
                    }
                    if (objList as List<MstType> != null)
                    {
                        // MstType matches by its own Id and Name rather than through BaseData.
                        MstType mstTypeData = obj as PrivoLia.MstType;
                        if (mstTypeData != null && !string.IsNullOrEmpty(mstTypeData.Name))
                        {
                            List<MstType> productsToReset = (from x in (objList as List<MstType>) where x.Id.Equals(mstTypeData.Id) select x).ToList();
                            if (productsToReset != null && productsToReset.Count == 0)
                            {
                                (objList as List<MstType>).Insert(0, mstTypeData);
                            }
                            else
                            {
                                objList = new List<MstType>(objList as List<MstType>);
                            }
                            List<MstType> tempList = (from x in (objList as List<MstType>) where x.Id.Equals(mstTypeData.Id) select x).ToList();
                            if (tempList != null && tempList.Count > 0)
                            {
                                startAt = (objList as List<MstType>).IndexOf(tempList[0]);
                            }

                            int complexCount = 1;
                            int count = (objList as List<MstType>).Count;
                            if ((count - startAt) > 50)
                                complexCount = 50;
                            else
                                complexCount = count - startAt;
                            cb.ItemsSource = (objList as List<MstType>).GetRange(startAt, complexCount);
                            if (cb.HasItems)
                            {
                                cb.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            // Unlike the common and party branches, there is no godown check here
                            // in on-demand mode, so an unnamed MstType leaves the combo unchanged.
                            if (LoginUserOptions.GetProductsOnDemand.Equals(false))
                            {
                                objList = comboBoxesItemsSourcesObjList;
                                cb.ItemsSource = objList;
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Handles each typed character in a party combo limited to the checked groups. It builds a
        /// prefix from the text before the caret plus the typed character and asks
        /// MstHelper.GetMstListByGivenGroups for matches with a trailing % wildcard. On a hit, it
        /// fills the box with the first match and highlights from just after the typed part.
        /// </summary>
        public void PartyComboBoxPreviewTextInputNewForGroups(List<long> currentCheckedGroupList, ComboBox senderCB, TextCompositionEventArgs e)
        {
            try
            {
                bool textUpdated = false;
                // A carriage return is skipped entirely and e is left unhandled.
                if (e.Text != "\r")
                {
                    string found = string.Empty;
                    found += e.Text;
                    TextBox AutoSugTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string lastText = string.Empty;
                    if (AutoSugTextBox != null && !String.IsNullOrEmpty(e.Text))
                    {
                        String txt = AutoSugTextBox.Text;
                        string checkThetext = string.Empty;
                        // found holds only e.Text, so this is e.Text without its last character.
                        // For one typed character it is empty, so the test below is true only when
                        // the box is empty. Example: an empty box and a typed "a" give the query
                        // "a%".
                        checkThetext = found.Remove(found.Length - 1).ToString();
                        int pos = AutoSugTextBox.SelectionStart;
                        if (checkThetext == txt)
                        {

                            senderCB.ItemsSource = new GarlaRex.Helpers.MstHelper().GetMstListByGivenGroups(currentCheckedGroupList, (found + ("%")));
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                AutoSugTextBox.Text = senderCB.Text.Trim();
                                AutoSugTextBox.SelectAll();
                                // The highlight starts at index 1, so only the first character
                                // counts as typed. The caret moves one past where it was.
                                AutoSugTextBox.Select(1, (AutoSugTextBox.Text.Length));
                                AutoSugTextBox.SelectionStart = (pos + 1);
                                e.Handled = true;
                                textUpdated = true;
                            }
                        }
                        else
                        {
                            // The box already has text here, so the prefix is taken from the
                            // existing text and the typed character instead of from found.
                            found = string.Empty;
                            if (pos < txt.Length)
                            {
                                // ss is the text before the caret, so anything after the caret is
                                // left out of the search. Example: box "abc", caret 1 and typed
                                // "x" give ss "a" and the query "ax%".
                                string ss = txt.Remove(pos);
                                senderCB.ItemsSource = new GarlaRex.Helpers.MstHelper().GetMstListByGivenGroups(currentCheckedGroupList,
                                    (ss + e.Text + ("%")));
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    AutoSugTextBox.Text = senderCB.Text.Trim();
                                    AutoSugTextBox.SelectAll();
                                    AutoSugTextBox.Select(pos + 1, AutoSugTextBox.Text.Length);
                                    AutoSugTextBox.SelectionStart = pos + 1;
                                    e.Handled = true;
                                    // Only a one-character prefix sets textUpdated, which later
                                    // resets the highlight to start at index 1.
                                    if ((ss + e.Text).Length == 1)
                                    {
                                        textUpdated = true;
                                    }
                                }
                                else
                                {
                                    // With no match, the typed character is compared with the
                                    // character right at the caret. If they differ, the box
                                    // becomes the prefix plus the typed character, dropping
                                    // everything after the caret. If they are the same, e stays
                                    // unhandled and the default input applies.
                                    if ((pos + 1) == txt.Length)
                                    {
                                        lastText = txt[txt.Length - 1].ToString();
                                        if (e.Text != lastText)
                                        {
                                            senderCB.Text = (ss + e.Text);
                                            AutoSugTextBox.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        string tempS = txt.Remove(pos + 1);
                                        lastText = tempS[tempS.Length - 1].ToString();
                                        if (e.Text != lastText)
                                        {
                                            senderCB.Text = (ss + e.Text);
                                            AutoSugTextBox.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }

                                    }

                                }
                            }
                            else
                            {
                                // The caret is at the end, so the whole text plus the typed
                                // character forms the query. Without a match, the character is
                                // appended by hand and e is marked handled.
                                senderCB.ItemsSource = new GarlaRex.Helpers.MstHelper().GetMstListByGivenGroups(currentCheckedGroupList,
                                   (txt + e.Text + ("%")));
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    AutoSugTextBox.Text = senderCB.Text.Trim();
                                    AutoSugTextBox.SelectAll();
                                    AutoSugTextBox.Select(pos + 1, AutoSugTextBox.Text.Length);
                                    AutoSugTextBox.SelectionStart = pos + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    senderCB.Text = (txt + e.Text);
                                    AutoSugTextBox.SelectionStart = pos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens after every input that reached this point, whether
                        // or not anything matched.
                        senderCB.IsDropDownOpen = true;
                        // This overrides the highlight set above so it runs from index 1, with the
                        // caret at 1.
                        if (textUpdated)
                        {
                            AutoSugTextBox.Select(1, AutoSugTextBox.Text.Length);
                            AutoSugTextBox.SelectionStart = 1;
                            textUpdated = false;
                        }
                    }
                }

            }
            catch { }
        }
        /// <summary>
        /// Handles a key-down in a branch-wise master combo. For the key whose numeric value is 2,
        /// it shortens the search text, queries again according to the list's element type, and
        /// shows the results. Every reassignment of objList is local, so the caller's list object
        /// is not changed.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWiseForAuto(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType, long parentId, CommonMstData branch)
        {
            try
            {
                // Any other key returns without touching the combo or e.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox AutoSugTextBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string SearchingText = AutoSugTextBox.Text;

                    int PostionIndex = AutoSugTextBox.SelectionStart;
                    if (AutoSugTextBox != null)
                    {
                        // With text selected, everything from the caret onward is cut. Example:
                        // "abcd" with the caret at 2 and a selection gives "ab". With the caret at
                        // 0, the search becomes empty.
                        if (!string.IsNullOrEmpty(AutoSugTextBox.SelectedText))
                        {
                            if (PostionIndex > 0)
                            {
                                SearchingText = SearchingText.Remove(PostionIndex).ToString();
                            }
                            else
                                SearchingText = string.Empty;
                        }
                        else
                        {
                            // Without a selection, the character before the caret is dropped. At
                            // caret 0 Remove(-1, 1) throws, and the catch below swallows it, so
                            // nothing changes.
                            SearchingText = SearchingText.Remove(PostionIndex - 1, 1).ToString();
                        }

                        // The pattern depends on AdvMasterFiltering. When it is set, % on both
                        // sides matches the text anywhere; otherwise a trailing % matches it only
                        // as a prefix. Example: the search "ab" becomes "%ab%" or "ab%". Without a
                        // selection, "abcd" with the caret at 3 has already become "abd".
                        if (objList as List<PartyMstData> != null)
                        {
                            objList = new List<PartyMstData>();
                            List<PartyMstData> tempList = new List<PartyMstData>();
                            if (TalleTor.Constants.LoginUserOptions.AdvMasterFiltering)
                            {
                                tempList = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + SearchingText + "%");
                            }
                            else
                            {
                                tempList = lh.GetPartyMstListWithProperties(typeIdList, masterType, SearchingText + "%");
                            }

                            objList = tempList;
                            senderCB.ItemsSource = objList;
                        }
                        else if (objList as List<MstType> != null)
                        {
                            // MstType lists are rebuilt through
                            // GetItemMstDataListByMstTypeDataFormat, using the same pattern rule
                            // as parties.
                            objList = new List<MstType>();
                            List<MstType> tempList = new List<MstType>();
                            if (TalleTor.Constants.LoginUserOptions.AdvMasterFiltering)
                            {
                                tempList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + SearchingText + "%", 0);
                            }
                            else
                            {
                                tempList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, SearchingText + "%", 0);
                            }

                            objList = tempList;
                            senderCB.ItemsSource = objList;
                        }
                        else if (objList as List<CommonMstData> != null)
                        {
                            objList = new List<CommonMstData>();
                            List<CommonMstData> tempList = new List<CommonMstData>();
                            // Common masters are looked up only when a branch with a positive Id
                            // is given. Otherwise ItemsSource is left as it was, and the steps
                            // below act on what the combo already holds.
                            if (branch != null && branch.Id > 0)
                            {
                                if (TalleTor.Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    tempList = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, "%" + SearchingText + "%", 0, branch.Id);
                                }
                                else
                                {
                                    tempList = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, SearchingText + "%", 0, branch.Id);
                                }

                                objList = tempList;
                                // For OtherWhereUsed, the results are narrowed again to entries
                                // whose VoucherSeriesText starts with the search text, ignoring
                                // case under the current culture. Only the first 50 of those are
                                // shown.
                                if (masterType.Equals(TalleTor.LandevelEnums.MasterType.OtherWhereUsed))
                                    senderCB.ItemsSource = (from x in (objList as List<CommonMstData>) where x.VoucherSeriesText.StartsWith(SearchingText, StringComparison.CurrentCultureIgnoreCase) select x).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = objList;
                            }
                        }
                    }
                    // Both outcomes set e.Handled, so the key's default action does not run. The
                    // shortened search text is written back, and the caret is set to PostionIndex
                    // + 1.
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        AutoSugTextBox.Text = SearchingText;
                        AutoSugTextBox.SelectAll();
                        AutoSugTextBox.Select(PostionIndex + 1, AutoSugTextBox.Text.Length);
                        AutoSugTextBox.SelectionStart = PostionIndex + 1;
                        e.Handled = true;
                    }
                    else
                    {
                        senderCB.Text = SearchingText;
                        AutoSugTextBox.SelectionStart = PostionIndex + 1;
                        e.Handled = true;
                    }
                    senderCB.IsDropDownOpen = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Calls the branch-wise handler, passing branch, when EnableBranchWiseFinancialAccounts is
        /// set. Otherwise it calls the handler that takes no branch. There is no try block in this
        /// method.
        /// </summary>
        public void comboCommonMstPreviewTextInputForAuto(List<int> typeIdList, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType, CommonMstData branch)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                PartyComboBoxPreviewTextInputForBranchWiseForAuto(typeIdList, senderCB, e, objList, masterType, branch);
            }
            else
                PartyComboBoxPreviewTextInputNewForAuto(typeIdList, senderCB, e, objList, masterType);
        }
    }
}
