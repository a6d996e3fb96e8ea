/*
 * Drives editable combo boxes that list master records such as parties, items, groups and other
 * common master entries. The four PreviewKeyDown handlers take over Backspace: each works out the
 * text that would remain, fetches records for that text through the class's lookup methods, keeps
 * at most 50 whose name starts with it, and reopens the drop-down. The loaded-event methods run
 * when a combo box shows a record that is already chosen: they make sure that record is in the
 * list and show a window of up to 50 rows starting at it, or fall back to a default list when the
 * record has no name. Nothing is kept between calls; each call rebuilds ItemsSource from its
 * arguments or from a fresh lookup.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using System.Windows;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Backspace handler for combo boxes bound to party, MstType or CommonMstData lists.
        /// objList is only used to tell which of these three kinds the box holds; its contents are
        /// never read. The CommonMstData case also needs a branch with a positive Id.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWise(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType masterType, long parentId, CommonMstData branch)
        {
            try
            {
                // Key value 2 is Key.Back in WPF, so only Backspace is handled here; every other
                // key passes through untouched.
                if ((Convert.ToInt32(e.Key)).Equals(2))
                {
                    // The text box inside the combo box's template supplies the current text and
                    // caret. id is the selection start before the key is applied.
                    TextBox txt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string txts = txt.Text;
                    int id = txt.SelectionStart;
                    if (txt != null)
                    {
                        // With text selected, everything from the selection start to the end is
                        // dropped. For example, "Alpha" with "ph" selected (start 2) leaves "Al",
                        // and a selection that starts at 0 leaves an empty string.
                        if (!string.IsNullOrEmpty(txt.SelectedText))
                        {
                            if (id > 0)
                            {
                                txts = txts.Remove(id).ToString();
                            }
                            else
                                txts = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is removed. For
                            // example, "Alpha" with the caret at the end becomes "Alph". With the
                            // caret at 0, Remove(-1, 1) throws, and the catch below swallows it.
                            txts = txts.Remove(id - 1, 1).ToString();
                        }
                        // The element type is tested with as. A list of any other element type, or
                        // null, skips every branch and leaves ItemsSource unchanged.
                        List<PartyMstData> plist = objList as List<PartyMstData>;
                        if (plist != null)
                        {
                            plist = new List<PartyMstData>();
                            // The lookup gets the remaining text followed by a percent sign. The
                            // result is then filtered again here with a case-insensitive,
                            // current-culture StartsWith on the name and cut to the first 50 rows.
                            List<PartyMstData> pDatalist = lh.GetPartyMstListWithProperties(typeIdList, masterType, txts + "%");
                            plist = pDatalist;
                            senderCB.ItemsSource = (from x in plist where (x.BaseData.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                        }
                        else
                        {
                            List<MstType> mlist = objList as List<MstType>;
                            if (mlist != null)
                            {
                                List<MstType> mDatalist = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, txts + "%", 0);
                                mlist = mDatalist;
                                senderCB.ItemsSource = (from x in mlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                            }
                            else
                            {
                                List<CommonMstData> dlist = objList as List<CommonMstData>;
                                if (dlist != null)
                                {
                                    // With no branch, or a branch Id of 0 or less, no lookup is
                                    // made and the box keeps its old items.
                                    if (branch != null && branch.Id > 0)
                                    {
                                        List<CommonMstData> dDatalist = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, txts + "%", 0, branch.Id);
                                        dlist = dDatalist;
                                        // Voucher series entries are matched on VoucherSeriesText
                                        // instead of Name.
                                        if (masterType.Equals(MasterType.AccountVoucherSeries))
                                            senderCB.ItemsSource = (from x in dlist where (x.VoucherSeriesText.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                                        else
                                            senderCB.ItemsSource = (from x in dlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                                    }
                                }
                            }
                        }
                        // HasItems reflects the ItemsSource just assigned. When no branch ran, it
                        // reflects the items the box already had.
                        if (senderCB.HasItems)
                        {
                            // The first match is selected and then the reduced text is written
                            // back, so the box shows what remains after the deletion. After that,
                            // the rest of the text from id + 1 is selected.
                            senderCB.SelectedIndex = 0;
                            txt.Text = txts;
                            txt.SelectAll();
                            txt.Select(id + 1, txt.Text.Length);
                            txt.SelectionStart = id + 1;
                            // Marking the event handled stops the text box from applying the
                            // Backspace itself. txts already holds the text after the deletion.
                            e.Handled = true;
                        }
                        else
                        {
                            // With no matches, the reduced text is still shown and the drop-down
                            // below still opens.
                            senderCB.Text = txts;
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        // The drop-down is opened on both paths, so the refreshed list appears as
                        // soon as the key is processed.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Same Backspace flow for item boxes. Item lists are the first case, and parentId (0 by
        /// default) is passed to every lookup.
        /// </summary>
        public void ComboProduct_PreviewKeyDown(MstTypeId mstType, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType productType, long parentId = 0)
        {
            try
            {
                if ((Convert.ToInt32(e.Key)).Equals(2))
                {
                    // handling the backspace. deleting the added text.
                    TextBox txt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    // As in the branch-wise handler, a caret at 0 with nothing selected makes the
                    // Remove below throw, and the empty catch ends the call with the box
                    // unchanged.
                    string txts = txt.Text;
                    int id = txt.SelectionStart;
                    if (txt != null)
                    {
                        if (!string.IsNullOrEmpty(txt.SelectedText))
                        {
                            if (id > 0)
                            {
                                txts = txts.Remove(id).ToString();
                            }
                            else
                                txts = string.Empty;
                        }
                        else
                        {
                            txts = txts.Remove(id - 1, 1).ToString();
                        }
                        List<ItemMstData> plist = objList as List<ItemMstData>;
                        if (plist != null)
                        {
                            plist = new List<ItemMstData>();
                            List<ItemMstData> pDatalist = new List<ItemMstData>();
                            // With AdvMasterFiltering on, the pattern has a percent sign on both
                            // sides, and the returned list is bound whole, with no StartsWith
                            // filter and no 50-row cap. With it off, only a trailing percent sign
                            // is used, and the prefix filter and cap apply.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                pDatalist = GetItemMstDataListByItemMstDataFormat(mstType, productType, "%" + txts + "%", parentId);
                                plist = pDatalist;
                                senderCB.ItemsSource = plist;
                            }
                            else
                            {
                                pDatalist = GetItemMstDataListByItemMstDataFormat(mstType, productType, txts + "%", parentId);
                                plist = pDatalist;
                                senderCB.ItemsSource = (from x in plist where (x.BaseData.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                            }
                        }
                        else
                        {
                            // MstType lists get the same prefix filter and 50-row cap no matter
                            // what AdvMasterFiltering is set to.
                            List<MstType> mlist = objList as List<MstType>;
                            if (mlist != null)
                            {
                                List<MstType> mDatalist = GetItemMstDataListByMstTypeDataFormat(mstType, productType, txts + "%", parentId);
                                mlist = mDatalist;
                                senderCB.ItemsSource = (from x in mlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                            }
                            else
                            {
                                // CommonMstData lists use the non-branch lookup, with parentId
                                // passed through.
                                List<CommonMstData> dlist = objList as List<CommonMstData>;
                                if (dlist != null)
                                {
                                    List<CommonMstData> dDatalist = GetItemMstDataListByCommonMstDataFormat(mstType, productType, txts + "%", parentId);
                                    dlist = dDatalist;
                                    senderCB.ItemsSource = (from x in dlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                                }
                            }
                        }

                        // Same ending as the branch-wise handler: select the first row, restore
                        // the reduced text, place the caret, mark the key handled and open the
                        // drop-down.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txt.Text = txts;
                            txt.SelectAll();
                            txt.Select(id + 1, txt.Text.Length);
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = txts;
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Backspace flow for raw-material boxes. Only MstType and CommonMstData lists are
        /// refreshed; for any other list the box keeps its items, but the text and caret are still
        /// updated below.
        /// </summary>
        public void RawMaterialComboProduct_PreviewKeyDown(MstTypeId mstType, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, MasterType productType, long parentId)
        {
            try
            {
                if ((Convert.ToInt32(e.Key)).Equals(2))
                {
                    // handling the backspace. deleting the added text.
                    TextBox txt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string txts = txt.Text;
                    int id = txt.SelectionStart;
                    if (txt != null)
                    {
                        if (!string.IsNullOrEmpty(txt.SelectedText))
                        {
                            if (id > 0)
                            {
                                txts = txts.Remove(id).ToString();
                            }
                            else
                                txts = string.Empty;
                        }
                        else
                        {
                            txts = txts.Remove(id - 1, 1).ToString();
                        }
                        List<ItemMstData> plist = objList as List<ItemMstData>;
                        List<MstType> mlist = objList as List<MstType>;
                        // The two as casts cannot both succeed, so checking MstType first only
                        // decides which lookup runs.
                        if (mlist != null)
                        {
                            List<MstType> mDatalist = GetItemMstDataListByMstTypeDataFormat(mstType, productType, txts + "%", parentId);
                            mlist = mDatalist;
                            senderCB.ItemsSource = (from x in mlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                        }
                        else
                        {
                            List<CommonMstData> dlist = objList as List<CommonMstData>;
                            if (dlist != null)
                            {
                                // parentId is passed on unchanged; this method has no default for
                                // it, so every caller must supply one.
                                List<CommonMstData> dDatalist = GetItemMstDataListByCommonMstDataFormat(mstType, productType, txts + "%", parentId);
                                dlist = dDatalist;
                                senderCB.ItemsSource = (from x in dlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                            }
                        }

                        // For an item list, no branch above assigned anything, so HasItems
                        // reflects the box's existing items.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txt.Text = txts;
                            txt.SelectAll();
                            txt.Select(id + 1, txt.Text.Length);
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = txts;
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        
        /// <summary>
        /// Backspace flow limited to CommonMstData lists, with brandId passed on to the brand-based
        /// lookup. A list of any other type leaves the items unchanged.
        /// </summary>
        public void ComboFinishedProductsPreviewKeyDownBasedOnBrand(MstTypeId typeId, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList,MasterType masterType,long brandId)
        {
            try
            {
                if ((Convert.ToInt32(e.Key)).Equals(2))
                {
                    TextBox txt = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string txts = txt.Text;
                    int id = txt.SelectionStart;
                    if (txt != null)
                    {
                        if (!string.IsNullOrEmpty(txt.SelectedText))
                        {
                            if (id > 0)
                            {
                                txts = txts.Remove(id).ToString();
                            }
                            else
                                txts = string.Empty;
                        }
                        else
                        {
                            txts = txts.Remove(id - 1, 1).ToString();
                        }

                        List<CommonMstData> dlist = objList as List<CommonMstData>;
                        if (dlist != null)
                        {
                            // Only a trailing percent sign is used here, and the client-side
                            // prefix filter and 50-row cap apply as in the other handlers.
                            List<CommonMstData> dDatalist = GetItemMstDataListByCommonMstDataFormatBasedOnBrand(typeId, masterType, txts + "%", brandId);
                            dlist = dDatalist;
                            senderCB.ItemsSource = (from x in dlist where (x.Name.StartsWith(txts, StringComparison.CurrentCultureIgnoreCase)) select x).ToList().Take(50);
                        }

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txt.Text = txts;
                            txt.SelectAll();
                            txt.Select(id + 1, txt.Text.Length);
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = txts;
                            txt.SelectionStart = id + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills a party combo box when it loads. For a named party, the party is matched by
        /// BaseData.Id, and the box shows up to 50 rows starting at the first row with that Id,
        /// with that row selected. With an empty or null name, the box is bound to comboBoxesList
        /// as given.
        /// </summary>
        public void GetPartiesListInLoadedEvent(ComboBox cb, PartyMstData party,List<PartyMstData> PartiesList, List<PartyMstData> comboBoxesList)
        {
            // party and party.BaseData must not be null. Only the name decides the path, so a
            // party with an Id but an empty name takes the fallback.
            if (!string.IsNullOrEmpty(party.BaseData.Name))
            {
                List<PartyMstData> selectedPartyList = new List<PartyMstData>();
                selectedPartyList = PartiesList.Where(x=>x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                // If the party is not in the list, it is inserted at the front of the caller's list
                // object, so that list grows by one. If it is already present, a copy of the list
                // is used.
                if (selectedPartyList != null && selectedPartyList.Count == 0)
                {
                    PartiesList.Insert(0, party);
                }
                else
                {
                    PartiesList = new List<PartyMstData>(PartiesList);
                }
                // indexValue starts at 0, but after the insert above a matching row is always
                // present, so the search below always sets it.
                int indexValue = 0;
                List<PartyMstData> selectedpartylist2 = PartiesList.Where(x=>x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                if (selectedpartylist2 != null && selectedpartylist2.Count > 0)
                {
                    // IndexOf returns the first row equal to the first match, so when Ids are
                    // repeated the window starts at the earliest of them.
                    indexValue = PartiesList.IndexOf(selectedpartylist2[0]);
                }
                int tot = 1;
                int totItems = PartiesList.Count;
                // The window runs from indexValue to at most 50 rows. For example, 120 rows with
                // the index at 100 gives 20 rows, and with the index at 10 gives 50. A party that
                // was not present sits at index 0.
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                // GetRange copies the slice into a new list, so later changes to PartiesList do
                // not show up in the box.
                cb.ItemsSource = PartiesList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    // Index 0 of the slice is the row for the requested party.
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                // The fallback binds the caller's comboBoxesList object directly, without copying
                // it.
                PartiesList = comboBoxesList;
                cb.ItemsSource = PartiesList;
            }
        }


        /// <summary>
        /// Same windowing for items, matched by BaseData.Id. With an empty name, the top 50 product
        /// records are loaded only when GetProductsOnDemand is off; when it is on, the box keeps
        /// whatever items it had.
        /// </summary>
        public void GetProductsListInProductLoadedEvent(ComboBox cb, ItemMstData product,List<ItemMstData> ProductList)
        {
            if (!string.IsNullOrEmpty(product.BaseData.Name))
            {
                List<ItemMstData> selectedProductList = new List<ItemMstData>();
                selectedProductList = ProductList.Where(x=>x.BaseData.Id.Equals(product.BaseData.Id)).ToList();
                if (selectedProductList != null && selectedProductList.Count == 0)
                {
                    // The insert changes the caller's ProductList, which then holds the product at
                    // its front.
                    ProductList.Insert(0, product);
                }
                else
                {
                    ProductList = new List<ItemMstData>(ProductList);
                }
                int indexValue = 0;
                List<ItemMstData> selectedproductlist2 = ProductList.Where(x=>x.BaseData.Id.Equals(product.BaseData.Id)).ToList();
                if (selectedproductlist2 != null && selectedproductlist2.Count > 0)
                {
                    indexValue = ProductList.IndexOf(selectedproductlist2[0]);
                }
                int tot = 1;
                int totItems = ProductList.Count;
                // For example, 30 items with the product at index 25 give a 5-row window. A
                // product that had to be inserted sits at index 0, so the window covers the first
                // 50 rows of the grown list.
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                cb.ItemsSource = ProductList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                if (!LoginUserOptions.GetProductsOnDemand)
                {
                    // Assigning the fetched list changes only the local reference; the caller's
                    // list object is not touched.
                    ProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductTypeId);
                    cb.ItemsSource = ProductList;
                }
            }
        }

        /// <summary>
        /// Party version keyed by a single MstTypeId. The windowing matches the other loaded
        /// methods; a party with no name gets the top 50 parties for typeId.
        /// </summary>
        public void GetPartyListInPartyLoadedEvent(ComboBox cb, PartyMstData party, List<PartyMstData> PartyList, MstTypeId typeId)
        {
            if (!string.IsNullOrEmpty(party.BaseData.Name))
            {
                List<PartyMstData> selectedpartylist = new List<PartyMstData>();
                selectedpartylist = PartyList.Where(x=>x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                if (selectedpartylist != null && selectedpartylist.Count == 0)
                {
                    PartyList.Insert(0, party);
                }
                else
                {
                    PartyList = new List<PartyMstData>(PartyList);
                }
                int indexValue = 0;
                List<PartyMstData> selectedpartylist2 = PartyList.Where(x=>x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                if (selectedpartylist2 != null && selectedpartylist2.Count > 0)
                {
                    indexValue = PartyList.IndexOf(selectedpartylist2[0]);
                }
                int tot = 1;
                int totItems = PartyList.Count;
                // If exactly 50 rows remain from indexValue, the else branch runs and still takes
                // 50 rows, so the window never goes past the end of the list.
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                cb.ItemsSource = PartyList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                // The fallback ignores PartyList and binds a fresh top-50 lookup for typeId.
                PartyList = lh.GetTop50PartyMstDataList(typeId);
                cb.ItemsSource = PartyList;
            }
        }


        /// <summary>
        /// Overload taking a list of type ids. Only the fallback differs: it passes typeIdList to
        /// the top-50 lookup.
        /// </summary>
        public void GetPartyListInPartyLoadedEvent(ComboBox cb, PartyMstData party, List<PartyMstData> PartyList, List<int> typeIdList)
        {
            if (!string.IsNullOrEmpty(party.BaseData.Name))
            {
                List<PartyMstData> selectedpartylist = new List<PartyMstData>();
                selectedpartylist = PartyList.Where(x => x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                if (selectedpartylist != null && selectedpartylist.Count == 0)
                {
                    // As in the other overload, inserting a missing party grows the caller's list
                    // by one.
                    PartyList.Insert(0, party);
                }
                else
                {
                    PartyList = new List<PartyMstData>(PartyList);
                }
                int indexValue = 0;
                List<PartyMstData> selectedpartylist2 = PartyList.Where(x => x.BaseData.Id.Equals(party.BaseData.Id)).ToList();
                if (selectedpartylist2 != null && selectedpartylist2.Count > 0)
                {
                    indexValue = PartyList.IndexOf(selectedpartylist2[0]);
                }
                int tot = 1;
                int totItems = PartyList.Count;
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                // GetRange never fails here, because indexValue is a valid index and tot is at
                // least 1 once the party is in the list.
                cb.ItemsSource = PartyList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                PartyList = lh.GetTop50PartyMstDataList(typeIdList);
                cb.ItemsSource = PartyList;
            }
        }

        /// <summary>
        /// Group windowing, matched on MstType.Id rather than BaseData.Id. A group with no name
        /// falls back to comboBoxesItemsSourcesList as given.
        /// </summary>
        public void GetProductsGroupListInGroupLoadedEvent(ComboBox cb, MstType group, List<MstType> GroupList, List<MstType> comboBoxesItemsSourcesList)
        {
            if (!string.IsNullOrEmpty(group.Name))
            {
                List<MstType> selectedGroupList = new List<MstType>();
                selectedGroupList = GroupList.Where(x=>x.Id.Equals(group.Id)).ToList();
                if (selectedGroupList!= null && selectedGroupList.Count == 0)
                {
                    // A group that is missing is placed at the front, so the window below starts
                    // at index 0.
                    GroupList.Insert(0, group);
                }
                else
                {
                    GroupList = new List<MstType>(GroupList);
                }
                int indexValue = 0;
                List<MstType> selectedgrouplist2 = GroupList.Where(x=>x.Id.Equals(group.Id)).ToList();
                if (selectedgrouplist2 != null && selectedgrouplist2.Count > 0)
                {
                    indexValue = GroupList.IndexOf(selectedgrouplist2[0]);
                }
                int tot = 1;
                int totItems = GroupList.Count;
                // For example, 200 groups with the group at index 120 give 80 rows remaining,
                // capped to 50; at index 180 the window holds 20 rows.
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                cb.ItemsSource = GroupList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                GroupList = comboBoxesItemsSourcesList;
                // The caller's list object is bound as is, without copying, so any later change to
                // it shows in the box.
                cb.ItemsSource = GroupList;
            }
        }


        /// <summary>
        /// Like the method above, but a group with no name loads the top 50 groups for the product
        /// type id instead of using a list from the caller.
        /// </summary>
        public void GetProductGroupsListInProductLoadedEvent(ComboBox cb, MstType group, List<MstType> GroupList)
        {
            
            if (!string.IsNullOrEmpty(group.Name))
            {
                List<MstType> selectedGroupList = new List<MstType>();
                selectedGroupList = GroupList.Where(x=>x.Id.Equals(group.Id)).ToList();
                if (selectedGroupList != null && selectedGroupList.Count == 0)
                {
                    // Inserting a missing group changes the caller's GroupList in place.
                    GroupList.Insert(0, group);
                }
                else
                {
                    GroupList = new List<MstType>(GroupList);
                }
                int indexValue = 0;
                List<MstType> selectedgrouplist2 = GroupList.Where(x=>x.Id.Equals(group.Id)).ToList();
                if (selectedgrouplist2 != null && selectedgrouplist2.Count > 0)
                {
                    // The window starts at the group's own row, so selecting index 0 below selects
                    // that group.
                    indexValue = GroupList.IndexOf(selectedgrouplist2[0]);
                }
                int tot = 1;
                int totItems = GroupList.Count;
                if (totItems - indexValue > 50)
                    tot = 50;
                else
                    tot = totItems - indexValue;
                cb.ItemsSource = GroupList.GetRange(indexValue, tot);
                if (cb.HasItems)
                {
                    cb.SelectedIndex = 0;
                }
            }
            else
            {
                // Every call with an empty group name makes a fresh lookup; nothing from earlier
                // calls is reused.
                GroupList = lh.GetTop50GroupList(MstTypeId.ProductTypeId);
                cb.ItemsSource = GroupList;
            }
        }
    }
}
