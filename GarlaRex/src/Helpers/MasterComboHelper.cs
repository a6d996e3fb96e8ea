/*
 * Gives editable WPF ComboBoxes that list master records type-ahead filtering. Key-down,
 * text-input and paste handlers read the inner TextBox's text and caret, build a pattern ending in
 * "%" (and starting with "%" when AdvMasterFiltering is on), pick a lookup by the runtime type of
 * the list already bound, rebind ItemsSource, select row 0, reset text and caret, and open the
 * drop-down. All lookups share the ListHelper in lh, and LoginUserOptions flags are read on every
 * call. On Enter the key-up handler writes the chosen row's name back, and GetTypeIdList maps an
 * account category to the type ids the handlers take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
namespace GarlaRex.Helpers
{
    /// <summary>
    /// Shared type-ahead logic for editable master ComboBoxes. Each handler checks what type of
    /// list is already bound and reloads a list of that same type, so the bound list type decides
    /// which lookup is used.
    /// </summary>
    public class MasterComboHelper
    {
        /// <summary>
        /// The only field. Every lookup in every handler goes through this one ListHelper. Nothing
        /// about a particular ComboBox is kept between calls: each handler works only from its
        /// arguments, the box's current state and LoginUserOptions, so one MasterComboHelper can
        /// serve several ComboBoxes.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Creating lh is the whole setup. Any handler may be called as soon as the instance
        /// exists, and the handlers can be called in any order.
        /// </summary>
        public MasterComboHelper() 
        { 
            lh = new ListHelper(); 
        }

        /// <summary>
        /// Works out what the box text becomes after the removal the code performs, queries again
        /// with that text, and rebinds the list. typeIdList goes to the party, type and common
        /// lookups. parentId reaches only the common and report-selection lookups, while the item
        /// and type lookups get 0. For any other key, e.Handled is left false.
        /// </summary>
        public void ComboBoxPreviewKeyDownEventProcess(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, MasterType masterType, long parentId)
        {
            // The empty catch at the end swallows any exception raised from here on, for example
            // by a lookup or by a string or selection call. Work already done, such as a new
            // ItemsSource, stays in place. The steps after the throw, including setting e.Handled
            // and opening the drop-down, are skipped.
            try
            {
                // Acts only when the key's numeric value equals 2. Every other key is left
                // untouched and goes on to normal handling.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    // The editable TextBox inside the ComboBox is fetched through
                    // DataGridHelper.GetVisualChild. text and pos are read before anything
                    // changes. pos keeps the pre-edit value for the rest of the method, including
                    // the caret placement at the end.
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String text = combotext.Text;
                    var pos = combotext.SelectionStart;

                    if (combotext != null)
                    {
                        // When text is selected, the new filter is everything before the caret and
                        // the selected part is dropped. For example, "Cashbook" with "book"
                        // selected and the caret at 4 gives "Cash". When the caret is at 0, the
                        // filter becomes empty.
                        if (!string.IsNullOrEmpty(combotext.SelectedText))
                        {
                            // Remove(pos) keeps only the first pos characters, so the selection
                            // and everything after it are both dropped. For example, "Cashbook"
                            // with "sh" selected starting at 2 gives "Ca", and "book" is lost as
                            // well.
                            if (pos > 0)
                            {
                                text = text.Remove(pos).ToString();
                            }
                            else
                                text = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is removed. For
                            // example, "Cash" with the caret at 2 becomes "Csh".
                            text = pos > 0 ? text.Remove(pos - 1, 1) : text;
                        }
                        // Because the lookup is chosen from the runtime type of the list already
                        // bound, the list type a screen binds first decides which master is
                        // searched. If ItemsSource is null or of another type, no branch matches
                        // and nothing is reloaded. The old items are then used by the selection
                        // and caret steps below.
                        object itemsSource = senderCB.ItemsSource;
                        // Party rows come from GetPartyMstListWithProperties, which takes
                        // typeIdList, masterType and the pattern. parentId plays no part on this
                        // path.
                        if (itemsSource is List<PartyMstData>)
                        {
                            List<PartyMstData> lstData = new List<PartyMstData>();
                            List<PartyMstData> sourceData = new List<PartyMstData>();
                            // The leading "%" is added only when AdvMasterFiltering is on. So "ab"
                            // is sent as "%ab%" when the option is on, and as "ab%" otherwise.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // When the filter has become empty, the pattern is "%%" on this
                                // side and "%" on the other. The lookup then gets only wildcard
                                // characters and no text to match.
                                sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + text + "%");
                            }
                            else
                            {
                                sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, text + "%");
                            }
                            // The list the lookup returns is bound directly. The two empty lists
                            // created above only act as starting values and are replaced.
                            lstData = sourceData;
                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<MstType>)
                        {
                            // Type rows are requested with parentId 0.
                            // GetItemMstDataListByMstTypeDataFormat does not pass parentId on, so
                            // this value has no effect either way.
                            List<MstType> lstData = new List<MstType>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%", 0);
                            }

                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<CommonMstData>)
                        {
                            // Of the plain-list branches, common rows are the only one that
                            // forwards this handler's parentId to the lookup.
                            List<CommonMstData> lstData = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", parentId);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId);
                            }

                            // Voucher series are filtered again in memory to those whose
                            // VoucherSeriesText starts with the filter, ignoring case in the
                            // current culture, and the list is capped at 50. Because of this,
                            // voucher series stay prefix-only even when AdvMasterFiltering sends a
                            // contains-style pattern.
                            if (masterType.Equals(MasterType.VoucherSeries))
                                senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                            else
                                senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<ItemMstData>)
                        {
                            // Which item lookup runs is decided by masterType inside
                            // GetItemMstDataListByItemMstDataFormat. A masterType that method does
                            // not list yields an empty list, and binding it empties the drop-down.
                            List<ItemMstData> lstData = new List<ItemMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Item lookups always use MstTypeId.Product and ignore typeIdList.
                                // The parentId passed is 0.
                                lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + text + "%", 0);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, text + "%", 0);
                            }

                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<ReportSelectionCommonMstData>)
                        {
                            List<ReportSelectionCommonMstData> lstDataRS;
                            // This snapshot of the ticked rows is taken before ItemsSource is
                            // replaced. Once the new query result is bound, the old list is gone,
                            // so this is the only thing that keeps earlier report selections
                            // alive. ToList makes it a separate list from the old ItemsSource.
                            List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                            // dataList starts as an empty placeholder and is replaced by the
                            // converted query result. GetReportSelectionCommonMstDataFormat never
                            // returns null, and it leaves Selected at its default value on every
                            // row.
                            List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Report-selection rows come from the common-master lookup with
                                // this handler's parentId. They are then converted so that each
                                // row carries a Selected flag.
                                dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", parentId));
                            }
                            else
                            {
                                dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId));
                            }
                            // prevSelectedData comes from ToList, so it is never null here. Only
                            // its Count decides between merging kept selections and building a
                            // fresh list.
                            if (prevSelectedData != null && prevSelectedData.Count() > 0)
                            {
                                // If the ticked rows include the "All" row, the kept selections
                                // stay at the top and new matches follow them. The Name comparison
                                // is exact and case-sensitive, so only a row named exactly "All"
                                // triggers this ordering.
                                if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                {
                                    // A new list is built rather than reusing the snapshot. Kept
                                    // rows come first, in the order they had in the old list,
                                    // followed by the new matches in query order.
                                    lstDataRS = new List<ReportSelectionCommonMstData>();
                                    lstDataRS.AddRange(prevSelectedData);
                                    foreach (ReportSelectionCommonMstData rsdata in dataList)
                                    {
                                        // Duplicates are found by Id alone, and the row already
                                        // kept wins over the new one. For example, with kept Ids
                                        // {5} and query Ids {5, 7}, the result is kept-5 then 7.
                                        // The new row 5 is dropped, so the kept row keeps its
                                        // Selected flag.
                                        int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                        // val counts the kept rows that share this query row's Id.
                                        // Zero means the row is new and is appended. Any other
                                        // count means the kept copy already stands in for it.
                                        if (val == 0)
                                            lstDataRS.Add(rsdata);
                                    }
                                }
                                else
                                {
                                    lstDataRS = new List<ReportSelectionCommonMstData>();
                                    // The "All" row is only offered when the filter text is empty,
                                    // that is, when everything has been deleted. Apart from its
                                    // Name it holds only default values, including its Id.
                                    if (string.IsNullOrEmpty(text))
                                    {
                                        ReportSelectionCommonMstData comData = new ReportSelectionCommonMstData();
                                        comData.Name = "All";
                                        lstDataRS.Add(comData);
                                    }
                                    // Query rows whose Id is already kept are skipped, so each
                                    // kept row appears only once. For example, kept Ids {3, 9} and
                                    // query Ids {1, 3, 4} with an empty filter give All, 1, 4, and
                                    // then the kept rows 3 and 9.
                                    foreach (ReportSelectionCommonMstData rsdata in dataList)
                                    {
                                        int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                        if (val == 0)
                                            lstDataRS.Add(rsdata);
                                    }
                                    // Without a ticked "All", the kept selections go after the new
                                    // matches. Index 0, which gets auto-selected below, is
                                    // therefore a new match or the "All" row, not a previous
                                    // selection.
                                    lstDataRS.AddRange(prevSelectedData);
                                }
                            }
                            else
                            {
                                // For example, nothing ticked, the box emptied, and a query
                                // returning rows A and B give All, A, B. Index 0, selected below,
                                // is then the "All" row. A non-empty filter gives only A and B.
                                lstDataRS = new List<ReportSelectionCommonMstData>();
                                // Nothing was ticked, so the list is the optional "All" row
                                // followed by the query result as it came.
                                if (string.IsNullOrEmpty(text))
                                {
                                    ReportSelectionCommonMstData comData = new ReportSelectionCommonMstData();
                                    comData.Name = "All";
                                    lstDataRS.Add(comData);
                                }
                                lstDataRS.AddRange(dataList);
                            }
                            // The merged list replaces the old one. Old rows that were neither
                            // ticked nor returned again are gone from the drop-down.
                            senderCB.ItemsSource = lstDataRS;
                        }
                    }
                    // After the reload, the first match is selected and the box is set back to the
                    // filter text. The text after the caret is then highlighted, so the next
                    // keystroke replaces the suggestion.
                    if (senderCB.HasItems)
                    {
                        // Row 0 is selected before the text is written back, because selecting a
                        // row in an editable ComboBox updates its text. Writing the text
                        // afterwards leaves the user's shortened filter in the box rather than the
                        // first row's display text.
                        senderCB.SelectedIndex = 0;
                        combotext.Text = text;
                        // SelectAll is replaced straight away by the Select call below. The final
                        // highlight is whatever Select and SelectionStart leave.
                        combotext.SelectAll();
                        // Selection and caret start at pos + 1, one character past the caret
                        // position read before the edit.
                        combotext.Select(pos + 1, combotext.Text.Length);
                        combotext.SelectionStart = (pos + 1);
                        // Marking the event handled stops the default key handling from changing
                        // the text again on top of the edit made here.
                        e.Handled = true;
                    }
                    else
                    {
                        // With no matches, ComboBox.Text still gets the shortened filter, so the
                        // user's edit is kept.
                        senderCB.Text = text;
                        // abc is the caret target. It is one past the caret position read before
                        // the edit, the same offset the matched path uses.
                        int abc = pos + 1;
                        combotext.SelectionStart = abc;
                        e.Handled = true;
                    }
                    // The drop-down is opened whether or not anything matched.
                    senderCB.IsDropDownOpen = true;

                }
            }
            catch { }


        }

        /// <summary>
        /// Same flow as ComboBoxPreviewKeyDownEventProcess, except that party lookups go through
        /// GetPartyMstListWithPropertiesForFinanace. Any change to one of these handlers has to be
        /// repeated in the other.
        /// </summary>
        public void ComboBoxPreviewKeyDownEventProcessForFinance(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, MasterType masterType, long parentId)
        {
            // The body repeats the plain key-down handler step for step, including the empty
            // catch. Any change made to that handler's filter building or list merging has to be
            // made here too, or the two screens will filter differently.
            try
            {
                // The key test compares the enum's integer value with 2. For any other value the
                // method returns without touching the box, the list or the event.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    // The filter is taken from this inner TextBox and not from ComboBox.Text, so
                    // it follows what is actually shown in the editable area at the moment the key
                    // arrives.
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String text = combotext.Text;
                    // SelectionStart is the start of the selection when text is selected, and the
                    // plain caret position otherwise. Both cases below use this one value.
                    var pos = combotext.SelectionStart;

                    if (combotext != null)
                    {
                        // An example without a selection: "Bank" with the caret at 4 gives "Ban".
                        // With the caret at 0 nothing is removed, and "Bank" is searched again
                        // unchanged.
                        if (!string.IsNullOrEmpty(combotext.SelectedText))
                        {
                            if (pos > 0)
                            {
                                text = text.Remove(pos).ToString();
                            }
                            else
                                text = string.Empty;
                        }
                        else
                        {
                            text = pos > 0 ? text.Remove(pos - 1, 1) : text;
                        }
                        // The branches run in the order party, type, common, item, report
                        // selection. Only one can match, because a bound list has a single runtime
                        // type.
                        object itemsSource = senderCB.ItemsSource;
                        if (itemsSource is List<PartyMstData>)
                        {

                            List<PartyMstData> lstData = new List<PartyMstData>();
                            List<PartyMstData> sourceData = new List<PartyMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // GetPartyMstListWithPropertiesForFinanace gets the same three
                                // arguments the plain handler passes to
                                // GetPartyMstListWithProperties: typeIdList, masterType and the
                                // pattern.
                                sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, "%" + text + "%");
                            }
                            else
                            {
                                sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, text + "%");
                            }
                            // The finance party list is bound unchanged. Unlike voucher series,
                            // party rows get no in-memory filter and no cap on their count.
                            lstData = sourceData;
                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<MstType>)
                        {
                            List<MstType> lstData = new List<MstType>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // As in the plain handler, parentId is fixed at 0 here and ignored
                                // by the wrapper, so type rows depend only on typeIdList,
                                // masterType and the pattern.
                                lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%", 0);
                            }

                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<CommonMstData>)
                        {
                            List<CommonMstData> lstData = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Common rows also get this handler's parentId in the finance
                                // variant, so a list narrowed by a parent id stays narrowed while
                                // the user deletes.
                                lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", parentId);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId);
                            }

                            // An example of the in-memory check: with text "S1" and rows "S1-A",
                            // "s12" and "X-S1", it keeps "S1-A" and "s12" and drops "X-S1", even
                            // when the contains-style query returned it.
                            if (masterType.Equals(MasterType.VoucherSeries))
                                senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                            else
                                senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<ItemMstData>)
                        {
                            List<ItemMstData> lstData = new List<ItemMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Item lookups pass MstTypeId.Product, so the typeIdList argument
                                // is not used on this path.
                                lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + text + "%", 0);
                            }
                            else
                            {
                                lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, text + "%", 0);
                            }

                            senderCB.ItemsSource = lstData;
                        }
                        else if (itemsSource is List<ReportSelectionCommonMstData>)
                        {
                            List<ReportSelectionCommonMstData> lstDataRS;
                            // Selected.Equals(true) carries over only ticked rows. An unticked
                            // "All" row is not kept, and it comes back only when the filter is
                            // empty.
                            List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                            List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", parentId));
                            }
                            else
                            {
                                dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId));
                            }
                            if (prevSelectedData != null && prevSelectedData.Count() > 0)
                            {
                                if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                {
                                    // Kept rows are copied into a new list here. The text-input
                                    // handlers differ: they extend the snapshot list itself.
                                    lstDataRS = new List<ReportSelectionCommonMstData>();
                                    lstDataRS.AddRange(prevSelectedData);
                                    foreach (ReportSelectionCommonMstData rsdata in dataList)
                                    {
                                        // The Id check also compares against a kept "All" row,
                                        // whose Id has its default value. A query row with that
                                        // same Id is therefore dropped as though it were already
                                        // kept.
                                        int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                        if (val == 0)
                                            lstDataRS.Add(rsdata);
                                    }
                                }
                                else
                                {
                                    lstDataRS = new List<ReportSelectionCommonMstData>();
                                    // On this path no ticked "All" row exists. With a non-empty
                                    // filter no "All" row is offered at all, so the list holds
                                    // only new matches and kept rows.
                                    if (string.IsNullOrEmpty(text))
                                    {
                                        ReportSelectionCommonMstData comData = new ReportSelectionCommonMstData();
                                        comData.Name = "All";
                                        lstDataRS.Add(comData);
                                    }
                                    foreach (ReportSelectionCommonMstData rsdata in dataList)
                                    {
                                        int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                        if (val == 0)
                                            lstDataRS.Add(rsdata);
                                    }
                                    // Kept rows are appended in their old order after the new
                                    // matches. Ticked rows therefore stay in the list even when
                                    // they no longer match the filter text.
                                    lstDataRS.AddRange(prevSelectedData);
                                }
                            }
                            else
                            {
                                // With nothing ticked, no row from the old list survives. The list
                                // is rebuilt entirely from the query result, plus "All" when the
                                // filter is empty.
                                lstDataRS = new List<ReportSelectionCommonMstData>();
                                if (string.IsNullOrEmpty(text))
                                {
                                    ReportSelectionCommonMstData comData = new ReportSelectionCommonMstData();
                                    comData.Name = "All";
                                    lstDataRS.Add(comData);
                                }
                                lstDataRS.AddRange(dataList);
                            }
                            senderCB.ItemsSource = lstDataRS;
                        }
                    }
                    // e.Handled is set in both outcomes below. So once the method gets this far
                    // without an exception, the default handling of this key does not run.
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        // The shortened filter, not the first row's display text, ends up in the
                        // box, because it is written after SelectedIndex changes.
                        combotext.Text = text;
                        combotext.SelectAll();
                        combotext.Select(pos + 1, combotext.Text.Length);
                        combotext.SelectionStart = (pos + 1);
                        e.Handled = true;
                    }
                    else
                    {
                        // With no matches, the text is written through ComboBox.Text and not
                        // through the inner TextBox, and the caret is then placed one past the old
                        // position.
                        senderCB.Text = text;
                        int abc = pos + 1;
                        combotext.SelectionStart = abc;
                        e.Handled = true;
                    }
                    // The drop-down opens even when the list is empty, so the user sees right away
                    // that nothing matched.
                    senderCB.IsDropDownOpen = true;

                }
            }
            catch { }


        }

        /// <summary>
        /// Handles typed characters. It rebuilds the filter from the box text, the caret position
        /// and the new character, then reloads whichever list type the ComboBox currently holds.
        /// </summary>
        public void ComboBoxPreviewTextInputEventProcess(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, MasterType masterType)
        {
            // Unusual input, an empty e.Text or a missing inner TextBox leave e.Handled false, so
            // the typed text is inserted as usual. An exception is swallowed by the empty catch at
            // the end.
            try
            {
                // A carriage return is skipped here, so Enter is left to
                // ComboBoxPreviewKeyUPEventProcess.
                if (e.Text != "\r")
                {
                    // focusNeed asks for the caret to be put back at 1 after the drop-down opens.
                    // It is set only when the filter is a single character: in the first-keystroke
                    // match path, and when typing at position 0 matches.
                    bool focusNeed = false;
                    string text = string.Empty;
                    // text starts as the typed input alone, not as the box text. In the
                    // first-keystroke path it is the whole filter. In the other paths it is
                    // cleared, and the filter is built from existText.
                    text += e.Text;
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    object itemsSource = senderCB.ItemsSource;
                    if (combotext != null && !string.IsNullOrEmpty(e.Text))
                    {
                        // The code treats existText as the text before the typed input is added,
                        // and builds each new filter from existText, pos and e.Text.
                        string existText = combotext.Text;
                        // remText is the input without its last character. For a single typed
                        // character it is empty, so the branch below runs only when the box is
                        // empty, which makes it the first keystroke. For example, typing "s" into
                        // an empty box sends "s%".
                        string remText = text.Remove(text.Length - 1).ToString();
                        var pos = combotext.SelectionStart;
                        // A multi-character input also reaches this path when the box already
                        // holds all but its last character. For example, input "ab" with the box
                        // holding "a" searches "ab%".
                        if (remText == existText)
                        {
                            // On the first keystroke the item branch is tested first. The order of
                            // the type checks does not change the result, because a list has only
                            // one runtime type.
                            if (itemsSource is List<ItemMstData>)
                            {
                                List<ItemMstData> lstData = new List<ItemMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, text + "%", 0);
                                }
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<PartyMstData>)
                            {
                                List<PartyMstData> lstData = new List<PartyMstData>();
                                List<PartyMstData> sourceData = new List<PartyMstData>();
                                // The first-keystroke path uses the plain party lookup,
                                // GetPartyMstListWithProperties, with the typed input as the whole
                                // pattern text.
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + text + "%");
                                }
                                else
                                {
                                    sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, text + "%");
                                }
                                lstData = sourceData;
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<MstType>)
                            {
                                List<MstType> lstData = new List<MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%", 0);
                                }
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<CommonMstData>)
                            {
                                List<CommonMstData> lstData = new List<CommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // This handler always passes parentId 0 to common-master
                                    // lookups, unlike the key-down handlers, which forward their
                                    // parentId.
                                    lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", 0);
                                }

                                // With one typed character, for example "v", the in-memory check
                                // keeps voucher series whose text starts with "v" or "V", at most
                                // 50 of them.
                                if (masterType.Equals(MasterType.VoucherSeries))
                                    senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                else
                                    senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<ReportSelectionCommonMstData>)
                            {
                                List<ReportSelectionCommonMstData> lstDataRS;
                                // The snapshot is taken from the list bound before this keystroke.
                                // A row ticked in the drop-down therefore survives from keystroke
                                // to keystroke as long as each merge keeps it.
                                List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", 0));
                                }
                                else
                                {
                                    dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", 0));
                                }
                                if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                {
                                    if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                    {
                                        // lstDataRS is the snapshot list itself, so the added
                                        // matches extend the snapshot. The old ItemsSource stays
                                        // untouched because the snapshot came from ToList.
                                        lstDataRS = prevSelectedData;
                                        foreach (ReportSelectionCommonMstData rsdata in dataList)
                                        {
                                            int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                            if (val == 0)
                                                lstDataRS.Add(rsdata);
                                        }
                                    }
                                    else
                                    {
                                        lstDataRS = new List<ReportSelectionCommonMstData>();
                                        foreach (ReportSelectionCommonMstData rsdata in dataList)
                                        {
                                            int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                            if (val == 0)
                                                lstDataRS.Add(rsdata);
                                        }
                                        // Without a ticked "All", kept rows go after the new
                                        // matches. Row 0, selected below, is then a fresh match
                                        // whenever the query returns a row that is not already
                                        // kept.
                                        lstDataRS.AddRange(prevSelectedData);
                                    }
                                }
                                else
                                {
                                    // With nothing ticked, the query result is used directly and
                                    // no "All" row is added. Only the key-down handlers add one.
                                    lstDataRS = dataList;
                                }
                                senderCB.ItemsSource = lstDataRS;
                            }

                            // If nothing matches on the first keystroke, none of the steps below
                            // run. e.Handled stays false, so the character is inserted by the
                            // default handling, and the drop-down still opens further down.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                // With AdvMasterFiltering on, the box keeps exactly what was
                                // typed. Otherwise it shows the text of the first match, which
                                // ComboBox.Text gives after SelectedIndex = 0.
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Trim keeps only the visible typed input. A single space
                                    // typed into an empty box therefore sets the box to an empty
                                    // string.
                                    combotext.Text = text.Trim();
                                }
                                else
                                {
                                    // Without AdvMasterFiltering the box shows the first row's
                                    // text as an autocomplete. For example, typing "b" with "Bank
                                    // Charges" first fills in "Bank Charges".
                                    combotext.Text = senderCB.Text.Trim();
                                    // The displayed text contains the type name when a row shows
                                    // its type name rather than a value. In that case the row's
                                    // Name is used instead.
                                    if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                    {
                                        ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                        if (curSelecteditem != null)
                                            combotext.Text = curSelecteditem.Name;
                                    }
                                }

                                combotext.SelectAll();
                                // Selecting from index 1 keeps the first typed character and
                                // highlights the rest of the suggestion. For example, typing "s"
                                // with a match "Sales" keeps "S" and highlights "ales".
                                combotext.Select(1, combotext.Text.Length);
                                // On the first keystroke pos is 0, because the box was empty, so
                                // SelectionStart becomes 1, just after the typed character.
                                combotext.SelectionStart = (pos + 1);
                                e.Handled = true;
                                // Setting focusNeed makes the position-1 selection run again after
                                // the drop-down opens further below.
                                focusNeed = true;
                            }
                        }
                        else
                        {
                            // The typed-character buffer is cleared. The filters further on are
                            // built from existText and e.Text instead.
                            text = string.Empty;
                            // The caret is inside the existing text. Everything from the caret on
                            // is dropped and the new character is added after the part before it.
                            // For example, "Cashbook" with the caret at 2 and "r" typed gives
                            // "Car".
                            if (pos < existText.Length)
                            {
                                // filterText keeps existText up to the caret. At pos 0 it is
                                // empty, so the filter is the typed character alone, and that is
                                // the one case where focusNeed is set below.
                                string filterText = existText.Remove(pos);
                                if (itemsSource is List<ItemMstData>)
                                {
                                    List<ItemMstData> lstData = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // For example, "Bank" with the caret at 1 and "o" typed
                                        // gives filterText "B" and the pattern "Bo%", or "%Bo%"
                                        // with AdvMasterFiltering on.
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, filterText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<PartyMstData>)
                                {
                                    List<PartyMstData> lstData = new List<PartyMstData>();
                                    List<PartyMstData> sourceData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The party lookup here is the plain one, with the filter
                                        // made from the text before the caret plus the typed
                                        // input.
                                        sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + filterText + e.Text + "%");
                                    }
                                    else
                                    {
                                        sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, filterText + e.Text + "%");
                                    }
                                    lstData = sourceData;
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<MstType>)
                                {
                                    List<MstType> lstData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<CommonMstData>)
                                {
                                    List<CommonMstData> lstData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // As elsewhere in this handler, common rows are looked up
                                        // with parentId 0.
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    // The voucher-series prefix check uses filterText + e.Text,
                                    // the same text the query got, so the text after the caret
                                    // does not count.
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<ReportSelectionCommonMstData>)
                                {
                                    List<ReportSelectionCommonMstData> lstDataRS;
                                    // The ticked rows are read from the old list before it is
                                    // replaced, just as in the other paths.
                                    List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                    List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0));
                                    }
                                    else
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0));
                                    }
                                    if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                    {
                                        if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                        {
                                            // When "All" is among the kept rows, they lead the
                                            // list. Index 0, selected below, is then a previously
                                            // ticked row rather than a new match.
                                            lstDataRS = prevSelectedData;
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                        }
                                        else
                                        {
                                            lstDataRS = new List<ReportSelectionCommonMstData>();
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                            lstDataRS.AddRange(prevSelectedData);
                                        }
                                    }
                                    else
                                    {
                                        // With nothing ticked, the converted query result is bound
                                        // as it is, with no "All" row and no removal of
                                        // duplicates.
                                        lstDataRS = dataList;
                                    }
                                    senderCB.ItemsSource = lstDataRS;
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The box gets the filter exactly as built, filterText +
                                        // e.Text, so the text that was after the caret is gone
                                        // from the box.
                                        combotext.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        // Without AdvMasterFiltering the box takes the first row's
                                        // text. Report-selection rows that show only their type
                                        // name are replaced by their Name just below.
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    combotext.SelectAll();
                                    // For example, "Cashbook" with the caret at 2 and "r" typed,
                                    // and "Cargo" as the first match without AdvMasterFiltering:
                                    // the selection starts at 3 and highlights "go".
                                    combotext.Select(pos + 1, combotext.Text.Length);
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                    // The reselect after opening is requested only when the whole
                                    // filter is one character long.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        focusNeed = true;
                                    }
                                }
                                else
                                {
                                    // No matches, and the caret is just before the last character.
                                    // The box is rewritten only when the typed character differs
                                    // from that last character. For example, "Cash" with the caret
                                    // at 3 and "x" typed becomes "Casx". Typing "h" leaves the
                                    // event unhandled and the default input goes ahead.
                                    if (pos + 1 == existText.Length)
                                    {
                                        // existText has at least one character here, since pos + 1
                                        // equals its length, so reading its last character is in
                                        // range.
                                        string existLastIndexText = existText[existText.Length - 1].ToString();
                                        if (e.Text != existLastIndexText)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                combotext.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                combotext.Text = senderCB.Text.Trim();
                                                if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                                {
                                                    ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                                    if (curSelecteditem != null)
                                                        combotext.Text = curSelecteditem.Name;
                                                }
                                            }
                                            // The caret lands just after the typed character, one
                                            // past the caret position read before the edit.
                                            combotext.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // No matches, and the caret is earlier in the text. The
                                        // typed character is compared with the character just
                                        // after the caret, existText[pos]. If they are the same,
                                        // the event is left unhandled.
                                        string replacedText = existText.Remove(pos + 1);
                                        // replacedText is existText cut after index pos, so its
                                        // last character is the one just after the caret.
                                        string replacedLastIndexText = replacedText[replacedText.Length - 1].ToString();
                                        if (replacedLastIndexText != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                combotext.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                combotext.Text = senderCB.Text.Trim();
                                                if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                                {
                                                    ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                                    if (curSelecteditem != null)
                                                        combotext.Text = curSelecteditem.Name;
                                                }
                                            }
                                            // Here too the caret is placed one past the old caret
                                            // position, so it sits right after the typed
                                            // character.
                                            combotext.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The caret is at the end, so the filter is the whole text plus
                                // the new character. For example, "Cash" followed by "b" sends
                                // "Cashb%".
                                if (itemsSource is List<ItemMstData>)
                                {
                                    List<ItemMstData> lstData = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // For example, "Cash" followed by "b" with
                                        // AdvMasterFiltering on sends "%Cashb%", so any row
                                        // containing "Cashb" can match.
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, existText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<PartyMstData>)
                                {
                                    List<PartyMstData> lstData = new List<PartyMstData>();
                                    List<PartyMstData> sourceData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // At the end of the text, the plain party lookup gets the
                                        // whole existing text plus the typed input.
                                        sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + existText + e.Text + "%");
                                    }
                                    else
                                    {
                                        sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, existText + e.Text + "%");
                                    }
                                    lstData = sourceData;
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<MstType>)
                                {
                                    List<MstType> lstData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<CommonMstData>)
                                {
                                    List<CommonMstData> lstData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<ReportSelectionCommonMstData>)
                                {
                                    List<ReportSelectionCommonMstData> lstDataRS;
                                    // The snapshot taken before rebinding keeps ticked rows alive
                                    // while the user types at the end of the text.
                                    List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                    List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0));
                                    }
                                    else
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0));
                                    }
                                    if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                    {
                                        if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                        {
                                            // lstDataRS is the snapshot itself. Added matches
                                            // extend it, and the old ItemsSource is not touched.
                                            lstDataRS = prevSelectedData;
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                        }
                                        else
                                        {
                                            lstDataRS = new List<ReportSelectionCommonMstData>();
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                            lstDataRS.AddRange(prevSelectedData);
                                        }
                                    }
                                    else
                                    {
                                        // With nothing ticked, the query result is bound as it is
                                        // and no "All" row is added.
                                        lstDataRS = dataList;
                                    }
                                    senderCB.ItemsSource = lstDataRS;
                                }
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        combotext.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        // Without AdvMasterFiltering the box shows the first
                                        // match's text, read from ComboBox.Text after
                                        // SelectedIndex is set to 0.
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    combotext.SelectAll();
                                    // For example, "Cash" with the caret at 4 and "b" typed, and
                                    // "Cashbook" as the first match: the selection starts at 5 and
                                    // highlights "ook".
                                    combotext.Select(pos + 1, combotext.Text.Length);
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                }
                                else
                                {
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // With no matches and AdvMasterFiltering on, the box still
                                        // shows the full typed text. Otherwise it falls back to
                                        // ComboBox.Text.
                                        combotext.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    // The caret goes one past the old caret position, that is,
                                    // after the typed character, in both filtering modes.
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens in every path that reaches this point, including
                        // when nothing matched.
                        senderCB.IsDropDownOpen = true;
                        if (focusNeed)
                        {
                            // This runs after the drop-down has opened. It puts the caret back at
                            // 1 and highlights the rest of the text.
                            combotext.Select(1, combotext.Text.Length);
                            combotext.SelectionStart = 1;
                            // focusNeed is local and reset here, so nothing carries over to the
                            // next keystroke.
                            focusNeed = false;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same flow as ComboBoxPreviewTextInputEventProcess, except that party lookups go through
        /// GetPartyMstListWithPropertiesForFinanace. Keep the two handlers in step.
        /// </summary>
        public void ComboBoxPreviewTextInputEventProcessForFinanceAccounts(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, MasterType masterType)
        {
            // Three paths follow, chosen by where the typed text lands: into an empty box, before
            // the end of existing text, or at the end. Only the party lookups differ from
            // ComboBoxPreviewTextInputEventProcess.
            try
            {
                // A carriage return is skipped entirely, with no lookup and no change to
                // e.Handled.
                if (e.Text != "\r")
                {
                    bool focusNeed = false;
                    string text = string.Empty;
                    text += e.Text;
                    // itemsSource is read once, before any lookup, and is never read again. The
                    // type tests and the ticked-row snapshot both refer to the list bound before
                    // this keystroke.
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    object itemsSource = senderCB.ItemsSource;
                    if (combotext != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = combotext.Text;
                        // remText is empty for a single typed character, so the first path runs
                        // exactly when the box is empty.
                        string remText = text.Remove(text.Length - 1).ToString();
                        var pos = combotext.SelectionStart;
                        // If the box is empty but the typed input is longer than one character,
                        // remText is not empty, and the later paths handle the input.
                        if (remText == existText)
                        {
                            if (itemsSource is List<ItemMstData>)
                            {
                                List<ItemMstData> lstData = new List<ItemMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, text + "%", 0);
                                }
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<PartyMstData>)
                            {
                                List<PartyMstData> lstData = new List<PartyMstData>();
                                List<PartyMstData> sourceData = new List<PartyMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // The finance party lookup gets the typed input as the whole
                                    // pattern text, with the same wildcard rules.
                                    sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, "%" + text + "%");
                                }
                                else
                                {
                                    sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, text + "%");
                                }
                                lstData = sourceData;
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<MstType>)
                            {
                                List<MstType> lstData = new List<MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%", 0);
                                }
                                senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<CommonMstData>)
                            {
                                List<CommonMstData> lstData = new List<CommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // Common and report-selection rows in this handler are looked
                                    // up with parentId 0.
                                    lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", 0);
                                }
                                else
                                {
                                    lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", 0);
                                }

                                if (masterType.Equals(MasterType.VoucherSeries))
                                    senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                else
                                    senderCB.ItemsSource = lstData;
                            }
                            else if (itemsSource is List<ReportSelectionCommonMstData>)
                            {
                                List<ReportSelectionCommonMstData> lstDataRS;
                                // Ticked rows are snapshotted through ToList, so adding to the
                                // snapshot below does not change the list being replaced.
                                List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + text + "%", 0));
                                }
                                else
                                {
                                    dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", 0));
                                }
                                if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                {
                                    if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                    {
                                        // When "All" is ticked, the snapshot becomes the new list
                                        // and the new matches are added after it.
                                        lstDataRS = prevSelectedData;
                                        foreach (ReportSelectionCommonMstData rsdata in dataList)
                                        {
                                            int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                            if (val == 0)
                                                lstDataRS.Add(rsdata);
                                        }
                                    }
                                    else
                                    {
                                        lstDataRS = new List<ReportSelectionCommonMstData>();
                                        foreach (ReportSelectionCommonMstData rsdata in dataList)
                                        {
                                            int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                            if (val == 0)
                                                lstDataRS.Add(rsdata);
                                        }
                                        lstDataRS.AddRange(prevSelectedData);
                                    }
                                }
                                else
                                {
                                    // The converted query rows are bound directly, with no "All"
                                    // row, since the text is never empty on this path.
                                    lstDataRS = dataList;
                                }
                                senderCB.ItemsSource = lstDataRS;
                            }

                            // If no row matched, nothing below runs. e.Handled stays false and the
                            // typed character is inserted by the default handling.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // With AdvMasterFiltering on, the box keeps the typed input,
                                    // trimmed, rather than a suggestion.
                                    combotext.Text = text.Trim();
                                }
                                else
                                {
                                    combotext.Text = senderCB.Text.Trim();
                                    if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                    {
                                        ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                        if (curSelecteditem != null)
                                            combotext.Text = curSelecteditem.Name;
                                    }
                                }

                                combotext.SelectAll();
                                // Select starts at index 1, so the first character stays
                                // unhighlighted and the rest of the suggestion is highlighted.
                                combotext.Select(1, combotext.Text.Length);
                                combotext.SelectionStart = (pos + 1);
                                e.Handled = true;
                                // Requests the reselect at position 1 after the drop-down opens
                                // further down.
                                focusNeed = true;
                            }
                        }
                        else
                        {
                            // From here on the filter is built from existText and e.Text, not from
                            // text.
                            text = string.Empty;
                            if (pos < existText.Length)
                            {
                                // For example, "Petty Cash" with the caret at 5 gives "Petty" as
                                // filterText before the typed input is added.
                                string filterText = existText.Remove(pos);
                                if (itemsSource is List<ItemMstData>)
                                {
                                    List<ItemMstData> lstData = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, filterText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<PartyMstData>)
                                {
                                    List<PartyMstData> lstData = new List<PartyMstData>();
                                    List<PartyMstData> sourceData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The finance party lookup gets the text before the caret
                                        // plus the typed input.
                                        sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, "%" + filterText + e.Text + "%");
                                    }
                                    else
                                    {
                                        sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, filterText + e.Text + "%");
                                    }
                                    lstData = sourceData;
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<MstType>)
                                {
                                    List<MstType> lstData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<CommonMstData>)
                                {
                                    List<CommonMstData> lstData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0);
                                    }
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<ReportSelectionCommonMstData>)
                                {
                                    List<ReportSelectionCommonMstData> lstDataRS;
                                    List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                    List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%", 0));
                                    }
                                    else
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0));
                                    }
                                    if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                    {
                                        if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                        {
                                            // When "All" is ticked, the kept rows stay at the top
                                            // and the new matches follow.
                                            lstDataRS = prevSelectedData;
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                        }
                                        else
                                        {
                                            lstDataRS = new List<ReportSelectionCommonMstData>();
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                            lstDataRS.AddRange(prevSelectedData);
                                        }
                                    }
                                    else
                                    {
                                        lstDataRS = dataList;
                                    }
                                    senderCB.ItemsSource = lstDataRS;
                                }
                                // With matches, the first row is selected and the caret goes one
                                // past the old position. e.Handled stops the default insertion.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        combotext.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    combotext.SelectAll();
                                    combotext.Select(pos + 1, combotext.Text.Length);
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                    // For example, with the caret at 0 and "k" typed, the filter
                                    // is "k", so focusNeed is set and the caret ends at 1.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        focusNeed = true;
                                    }
                                }
                                else
                                {
                                    // With no matches, the two branches below differ only in which
                                    // existing character is compared with the typed input: the
                                    // last one, or the one just after the caret.
                                    if (pos + 1 == existText.Length)
                                    {
                                        string existLastIndexText = existText[existText.Length - 1].ToString();
                                        if (e.Text != existLastIndexText)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                combotext.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                combotext.Text = senderCB.Text.Trim();
                                                if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                                {
                                                    ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                                    if (curSelecteditem != null)
                                                        combotext.Text = curSelecteditem.Name;
                                                }
                                            }
                                            combotext.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // For example, "Bank" with the caret at 1: replacedText is
                                        // "Ba", so typing "a" leaves the event unhandled, while
                                        // "x" rewrites the box.
                                        string replacedText = existText.Remove(pos + 1);
                                        string replacedLastIndexText = replacedText[replacedText.Length - 1].ToString();
                                        if (replacedLastIndexText != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                combotext.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                combotext.Text = senderCB.Text.Trim();
                                                if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                                {
                                                    ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                                    if (curSelecteditem != null)
                                                        combotext.Text = curSelecteditem.Name;
                                                }
                                            }
                                            combotext.SelectionStart = (pos + 1);
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With the caret at the end, the filter is the whole existing text
                                // plus the typed input.
                                if (itemsSource is List<ItemMstData>)
                                {
                                    List<ItemMstData> lstData = new List<ItemMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByItemMstDataFormat(MstTypeId.Product, masterType, existText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<PartyMstData>)
                                {
                                    List<PartyMstData> lstData = new List<PartyMstData>();
                                    List<PartyMstData> sourceData = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The finance party lookup gets existText + e.Text with
                                        // the wildcard rules applied.
                                        sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, "%" + existText + e.Text + "%");
                                    }
                                    else
                                    {
                                        sourceData = lh.GetPartyMstListWithPropertiesForFinanace(typeIdList, masterType, existText + e.Text + "%");
                                    }
                                    lstData = sourceData;
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<MstType>)
                                {
                                    List<MstType> lstData = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<CommonMstData>)
                                {
                                    List<CommonMstData> lstData = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0);
                                    }
                                    else
                                    {
                                        lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0);
                                    }
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = lstData;
                                }
                                else if (itemsSource is List<ReportSelectionCommonMstData>)
                                {
                                    List<ReportSelectionCommonMstData> lstDataRS;
                                    List<ReportSelectionCommonMstData> prevSelectedData = (itemsSource as List<ReportSelectionCommonMstData>).Where(x => x.Selected.Equals(true)).ToList();
                                    List<ReportSelectionCommonMstData> dataList = new List<ReportSelectionCommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%", 0));
                                    }
                                    else
                                    {
                                        dataList = GetReportSelectionCommonMstDataFormat(GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0));
                                    }
                                    if (prevSelectedData != null && prevSelectedData.Count() > 0)
                                    {
                                        if (prevSelectedData.Where(x => x.Name.Equals("All")).Count() > 0)
                                        {
                                            // The snapshot list is reused, and matches whose Id is
                                            // already kept are skipped.
                                            lstDataRS = prevSelectedData;
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                        }
                                        else
                                        {
                                            lstDataRS = new List<ReportSelectionCommonMstData>();
                                            foreach (ReportSelectionCommonMstData rsdata in dataList)
                                            {
                                                int val = prevSelectedData.Where(x => x.Id.Equals(rsdata.Id)).Count();
                                                if (val == 0)
                                                    lstDataRS.Add(rsdata);
                                            }
                                            lstDataRS.AddRange(prevSelectedData);
                                        }
                                    }
                                    else
                                    {
                                        lstDataRS = dataList;
                                    }
                                    senderCB.ItemsSource = lstDataRS;
                                }
                                // With matches, the box is rewritten and the selection starts one
                                // past the old caret position.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        combotext.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    combotext.SelectAll();
                                    combotext.Select(pos + 1, combotext.Text.Length);
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                }
                                else
                                {
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // With no matches and AdvMasterFiltering on, the box shows
                                        // the full typed text, and e.Handled below stops the
                                        // default insertion.
                                        combotext.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        combotext.Text = senderCB.Text.Trim();
                                        if (combotext.Text.Contains("ReportSelectionCommonMstData"))
                                        {
                                            ReportSelectionCommonMstData curSelecteditem = (senderCB.SelectedItem as ReportSelectionCommonMstData);
                                            if (curSelecteditem != null)
                                                combotext.Text = curSelecteditem.Name;
                                        }
                                    }
                                    combotext.SelectionStart = (pos + 1);
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens on every path that gets this far, whether or not
                        // anything matched.
                        senderCB.IsDropDownOpen = true;
                        if (focusNeed)
                        {
                            // Runs only after the drop-down has opened, so the selection set here
                            // is the one left in place.
                            combotext.Select(1, combotext.Text.Length);
                            combotext.SelectionStart = 1;
                            focusNeed = false;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies only Name, Id, Group, GroupId, Code and Description into the report-selection
        /// shape. Selected is never set here, so freshly queried rows always arrive unticked and
        /// only the ticked rows carried over by the callers show as chosen. A null input gives an
        /// empty list, not null, so the merge loops in the callers can always run.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetReportSelectionCommonMstDataFormat(List<CommonMstData> commonMstDatalist)
        {
            List<ReportSelectionCommonMstData> lstData = new List<ReportSelectionCommonMstData>();
            if (commonMstDatalist != null)
            {
                // Rows keep the query's order, one output row per input row, so duplicates in the
                // input stay duplicated.
                foreach (CommonMstData cMstData in commonMstDatalist)
                {
                    // Each output row is a new object, so ticking it changes only the
                    // report-selection row and not the CommonMstData it was copied from.
                    ReportSelectionCommonMstData dataVal = new ReportSelectionCommonMstData();
                    dataVal.Name = cMstData.Name;
                    dataVal.Id = cMstData.Id;
                    dataVal.Group = cMstData.Group;
                    dataVal.GroupId = cMstData.GroupId;
                    dataVal.Code = cMstData.Code;
                    dataVal.Description = cMstData.Description;
                    lstData.Add(dataVal);
                }
            }
            return lstData;
        }

        #region GetItemMstDataListByItemMstDataFormat
        /// <summary>
        /// Picks the item lookup from productType. A MasterType not listed here returns an empty
        /// list. ByParent uses parentId and ignores the text. NonInventoryCheckProductSelect asks
        /// for non-inventory items and InventorySelect for inventory items, through the same call
        /// with false and true.
        /// </summary>
        private List<ItemMstData> GetItemMstDataListByItemMstDataFormat(MstTypeId mstType, MasterType productType, string text, long parentId)
        {
            List<ItemMstData> lstData = new List<ItemMstData>();
            // mstType is passed to every lookup unchanged. Every caller in this class passes
            // MstTypeId.Product.
            switch (Convert.ToInt32(productType))
            {
                // Select and CategoryProductCustomerReport both go through
                // GetCommonMasterListInItemMstDataFormat, with productType passed on as received.
                case (int)MasterType.Select:
                    lstData = lh.GetCommonMasterListInItemMstDataFormat(mstType, productType, text);
                    break;
                // ProductCustomerReport alone uses GetItemMstListWithProperties with the pattern
                // text.
                case (int)MasterType.ProductCustomerReport:
                    lstData = lh.GetItemMstListWithProperties(mstType, productType, text);
                    break;
                case (int)MasterType.CategoryProductCustomerReport:
                    lstData = lh.GetCommonMasterListInItemMstDataFormat(mstType, productType, text);
                    break;
                // Every caller in this class passes parentId 0, so this case always asks
                // GetItemMstListByParentId for parent 0, whatever is typed.
                case (int)MasterType.ByParent:
                    lstData = lh.GetItemMstListByParentId(mstType, productType, parentId);
                    break;
                // NonInventoryProductSelect searches through GetItemMstListBySerializedNo with the
                // pattern text.
                case (int)MasterType.NonInventoryProductSelect:
                    lstData = lh.GetItemMstListBySerializedNo(mstType, productType, text);
                    break;
                case (int)MasterType.NonInventoryCheckProductSelect:
                    lstData = lh.GetItemMstListByIsInventory(mstType, productType, text, false);
                    break;
                case (int)MasterType.InventorySelect:
                    lstData = lh.GetItemMstListByIsInventory(mstType, productType, text, true);
                    break;
            }
            // The list from the matching case is returned as the lookup gave it. When no case
            // matched, the empty list created at the start is returned.
            return lstData;
        }
        #endregion

        /// <summary>
        /// On Enter, writes the chosen row's name into the box, trimmed and fully selected. The row
        /// types are tried in this order: party (BaseData.Name), then common (Name), then item
        /// (BaseData.Name). Any other type leaves an empty string.
        /// </summary>
        public void ComboBoxPreviewKeyUPEventProcess(ComboBox senderCB, KeyEventArgs e)
        {
            try
            {
                // Only Return is handled. e.Handled is never set here, so the key-up still reaches
                // any other handlers.
                if (e.Key == Key.Return)
                {
                    int cindex = 0;
                    // curText stays empty when no row is selected or the selected row is of
                    // another type, and the box is then cleared.
                    string curText = string.Empty;
                    // senderCB is already a ComboBox, so this check only guards against a null
                    // sender.
                    ComboBox cb = (senderCB as ComboBox);
                    if (cb != null)
                    {
                        // The index is read before the box text is changed, and it is restored
                        // below so the write-back cannot leave a different row selected.
                        cindex = cb.SelectedIndex;
                        // In WPF, SelectedValue is the selected row itself only when no
                        // SelectedValuePath is set. Otherwise these casts give null and curText
                        // stays empty.
                        PartyMstData curPartyData = (cb.SelectedValue as PartyMstData);
                        if (curPartyData != null)
                        {
                            curText = curPartyData.BaseData.Name;
                        }
                        else
                        {
                            CommonMstData curCommaonData = (cb.SelectedValue as CommonMstData);
                            if (curCommaonData != null)
                            {
                                curText = curCommaonData.Name;
                            }
                            else
                            {
                                ItemMstData curItemData = (cb.SelectedValue as ItemMstData);
                                if (curItemData != null)
                                {
                                    curText = curItemData.BaseData.Name;
                                }
                            }
                        }
                        // If the inner TextBox is not found, nothing is written and the selected
                        // index is not touched.
                        TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(cb);
                        if (combotext != null)
                        {
                            cb.SelectedIndex = cindex;
                            // Trim drops spaces around the name, and SelectAll leaves the whole
                            // name highlighted.
                            combotext.Text = curText.Trim();
                            combotext.SelectAll();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Wraps a single master type id into a list. That list always has exactly one entry, so
        /// the call always goes ahead.
        /// </summary>
        public void ComboBoxPastingTextInputEventProcess(MstTypeId mstType, ComboBox senderCB, DataObjectPastingEventArgs e, MasterType masterType, CommonMstData branch)
        {
            // Convert.ToInt32 turns the enum into its integer value, the element type that the
            // list overload and the lookups take.
            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.Add(Convert.ToInt32(mstType));
            if (mstTypeIdList != null && mstTypeIdList.Count > 0)
            {
                ComboBoxPastingTextInputEventProcess(mstTypeIdList, senderCB, e, masterType, branch);
            }
        }

        /// <summary>
        /// Whether branch-wise lookups are used depends only on EnableBranchWiseFinancialAccounts,
        /// not on whether branch is null.
        /// </summary>
        public void ComboBoxPastingTextInputEventProcess(List<int> typeIdList, ComboBox senderCB, DataObjectPastingEventArgs e, MasterType masterType, CommonMstData branch)
        {
            // EnableBranchWiseFinancialAccounts is read at paste time, so changing it takes effect
            // on the next paste without a new helper.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                PartyComboBoxPastingTextInputForBranchWise(typeIdList, senderCB, e, masterType, branch);
            }
            else
            {
                // The non-branch path drops branch entirely.
                PartyComboBoxPastingTextInput(typeIdList, senderCB, e, masterType);
            }
        }

        /// <summary>
        /// Paste handling. ItemsSource is replaced by the lookup's rows, so a paste with no matches
        /// leaves the list empty. Item and report-selection lists are never
        /// reloaded here. Common masters are looked up only when a branch with an Id greater than 0
        /// is given. Party lookups use the non-finance call.
        /// </summary>
        public void PartyComboBoxPastingTextInputForBranchWise(List<int> typeIdList, ComboBox senderCB, DataObjectPastingEventArgs e, MasterType masterType, CommonMstData branch)
        {
            // PastingTextMethod runs before the try, so anything it throws reaches the caller
            // instead of being swallowed.
            string pasteText = PastingTextMethod(e);
            try
            {
                // Only a paste of exactly "\r" is skipped. Longer text that contains line breaks
                // goes ahead unchanged.
                if (pasteText != "\r")
                {
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    object itemsSource = senderCB.ItemsSource;
                    // Empty or missing pasted text skips everything, so the list stays as it is
                    // and the default paste goes ahead.
                    if (combotext != null && !string.IsNullOrEmpty(pasteText))
                    {
                        // The pattern is built the same way as for typing. For example, "abc"
                        // becomes "abc%", or "%abc%" with AdvMasterFiltering on.
                        string text = pasteText + "%";
                        if (LoginUserOptions.AdvMasterFiltering)
                        {
                            text = "%" + text;
                        }
                        // The pasted text replaces the whole filter. The existing box text and
                        // caret are ignored, unlike when typing.
                        if (itemsSource is List<PartyMstData>)
                        {
                            List<PartyMstData> lstData = new List<PartyMstData>();
                            // A null result leaves the old party list bound, and its rows are then
                            // used in the selection step below.
                            List<PartyMstData> sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, text);
                            if (sourceData != null)
                            {
                                lstData = sourceData;
                                senderCB.ItemsSource = lstData;
                            }
                        }
                        else if (itemsSource is List<MstType>)
                        {
                            // Type rows are looked up with parentId 0, which the wrapper ignores
                            // anyway.
                            List<MstType> lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text, 0);
                            if (lstData != null)
                            {
                                senderCB.ItemsSource = lstData;
                            }
                        }
                        else if (itemsSource is List<CommonMstData>)
                        {
                            // Without a positive branch Id, a common list is not reloaded. The old
                            // rows stay, and the first of them is selected below.
                            if (branch != null && branch.Id > 0)
                            {
                                // The branch-wise lookup gets parentId 0 and the branch's Id.
                                List<CommonMstData> lstData = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, text, 0, branch.Id);
                                if (lstData != null)
                                {
                                    // The voucher-series prefix check uses the raw pasted text,
                                    // without the "%" signs.
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(pasteText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = lstData;
                                }
                            }
                        }

                        // HasItems may reflect an old list that was not reloaded, for example an
                        // item or report-selection list. Its first row is then selected and the
                        // default paste is cancelled.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // With AdvMasterFiltering on, the box shows the pasted text,
                                // trimmed.
                                combotext.Text = pasteText.Trim();
                            }
                            else
                            {
                                // Otherwise it shows the first row's text, read from
                                // ComboBox.Text.
                                combotext.Text = senderCB.Text.Trim();
                            }

                            combotext.SelectAll();
                            // Cancelling the command stops the default paste, because the box
                            // text has already been set here.
                            e.CancelCommand();
                            e.Handled = true;
                        }
                        else
                        {
                            // With no items, ComboBox.Text becomes the pasted text untrimmed. This
                            // differs from PartyComboBoxPastingTextInput.
                            senderCB.Text = pasteText;
                            e.CancelCommand();
                            e.Handled = true;
                        }
                        // The drop-down opens whether or not anything matched.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the pasted Unicode text, allowing format conversion. It returns empty when no
        /// text is present. The "as string" cast can give null, which callers guard against with
        /// IsNullOrEmpty.
        /// </summary>
        public string PastingTextMethod(DataObjectPastingEventArgs e)
        {
            string pasteText = string.Empty;
            // autoConvert true also accepts data that can be converted to Unicode text.
            bool isText = e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true);
            if (!isText)
            {
                return string.Empty;
            }
            // Get the text that is being pasted.
            pasteText = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            // Callers build their patterns from this text untrimmed, so leading or trailing spaces
            // in a paste become part of the search.
            return pasteText;
        }

        /// <summary>
        /// Non-branch paste. Unlike the branch-wise version, it reloads common masters without
        /// needing a branch. When nothing matches, it writes the box text the same way as when
        /// something matches.
        /// </summary>
        public void PartyComboBoxPastingTextInput(List<int> typeIdList, ComboBox senderCB, DataObjectPastingEventArgs e, MasterType masterType)
        {
            string pasteText = PastingTextMethod(e);
            try
            {
                if (pasteText != "\r")
                {
                    TextBox combotext = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    object itemsSource = senderCB.ItemsSource;
                    // Empty or missing pasted text leaves the list and the default paste
                    // untouched.
                    if (combotext != null && !string.IsNullOrEmpty(pasteText))
                    {
                        string text = pasteText + "%";
                        if (LoginUserOptions.AdvMasterFiltering)
                        {
                            text = "%" + text;
                        }
                        // The plain party lookup is used, with only the pasted text as the filter.
                        if (itemsSource is List<PartyMstData>)
                        {
                            List<PartyMstData> lstData = new List<PartyMstData>();
                            List<PartyMstData> sourceData = lh.GetPartyMstListWithProperties(typeIdList, masterType, text);
                            if (sourceData != null)
                            {
                                lstData = sourceData;
                                senderCB.ItemsSource = lstData;
                            }
                        }
                        else if (itemsSource is List<MstType>)
                        {
                            List<MstType> lstData = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text, 0);
                            if (lstData != null)
                            {
                                senderCB.ItemsSource = lstData;
                            }
                        }
                        else if (itemsSource is List<CommonMstData>)
                        {
                            // Common rows are looked up with parentId 0 and without a branch.
                            List<CommonMstData> lstData = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text, 0);
                            if (lstData != null)
                            {
                                if (masterType.Equals(MasterType.VoucherSeries))
                                    senderCB.ItemsSource = lstData.Where(x => x.VoucherSeriesText.StartsWith(pasteText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50).ToList();
                                else
                                    senderCB.ItemsSource = lstData;
                            }
                        }

                        // When matches exist, the box is rewritten, and the default paste is
                        // cancelled so the text is not inserted twice.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                combotext.Text = pasteText.Trim();
                            }
                            else
                            {
                                combotext.Text = senderCB.Text.Trim();
                            }

                            combotext.SelectAll();
                            e.CancelCommand();
                            e.Handled = true;
                        }
                        else
                        {
                            // The box shows the trimmed pasted text only with AdvMasterFiltering
                            // on, and the default paste is cancelled. Otherwise it shows
                            // ComboBox.Text and the default paste inserts the pasted text.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                combotext.Text = pasteText.Trim();
                                e.CancelCommand();
                            }
                            else
                            {
                                combotext.Text = senderCB.Text.Trim();
                            }
                            e.Handled = true;
                        }
                        // The drop-down opens in both outcomes.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }

        #region GetItemMstDataListByMstTypeDataFormat
        /// <summary>
        /// parentId is accepted but not passed on. The lookup gets only the type list, productType
        /// and the text.
        /// </summary>
        private List<MstType> GetItemMstDataListByMstTypeDataFormat(List<int> mstTypeList, MasterType productType, string text, long parentId)
        {
            List<MstType> lstData = new List<MstType>();
            // The empty starting list is replaced by whatever the lookup returns. The paste
            // handlers check that result for null, while the key handlers bind it directly.
            lstData = lh.GetCommonMasterListInMstTypeDataFormat(mstTypeList, productType, text);
            return lstData;
        }
        #endregion

        #region GetItemMstDataListByCommonMstDataFormatForBranchWise
        /// <summary>
        /// The branch-wise wrapper passes all five arguments straight through to the lookup.
        /// </summary>
        private List<CommonMstData> GetItemMstDataListByCommonMstDataFormatForBranchWise(List<int> mstTypeList, MasterType productType, string text, long parentId, long branchId)
        {
            List<CommonMstData> lstData = new List<CommonMstData>();
            lstData = lh.GetCommonMasterListInCommonMstDataFormatForBranchWise(mstTypeList, productType, text, parentId, branchId);
            return lstData;
        }
        #endregion

        #region GetItemMstDataListByCommonMstDataFormat
        private List<CommonMstData> GetItemMstDataListByCommonMstDataFormat(List<int> mstTypeList, MasterType productType, string text, long parentId)
        {
            List<CommonMstData> lstData = new List<CommonMstData>();
            // parentId reaches this lookup, so the key-down handlers' parentId affects common and
            // report-selection rows.
            lstData = lh.GetCommonMasterListInCommonMstDataFormat(mstTypeList, productType, text, parentId);
            return lstData;
        }
        #endregion

        /// <summary>
        /// Maps an account category id to the list of master type ids to search. Zero or negative
        /// ids give an empty list. An unlisted positive id becomes a one-element list holding
        /// itself, so callers always get a usable list.
        /// </summary>
        public List<int> GetTypeIdList(int TypeId) 
        {
            List<int> TypeList = new List<int>();
            if (TypeId > 0)
            {
                // Each case compares TypeId with a ProductMasterType value cast to int, and reads
                // one group from a new MstTypeGroup instance.
                switch (TypeId)
                {
                    case (int)ProductMasterType.Cash:
                        TypeList = (new MstTypeGroup()).CashAccountsGroup; break;
                    case (int)ProductMasterType.Bank:
                        // Bank and OD map to the same group, BankODAssetsAccountsGroup.
                        TypeList = (new MstTypeGroup()).BankODAssetsAccountsGroup; break;
                    case (int)ProductMasterType.CashBank:
                        // CashBank maps to CashBankODAccountsGroup, a different group from the one
                        // Bank and OD share.
                        TypeList = (new MstTypeGroup()).CashBankODAccountsGroup; break;                    
                    case (int)ProductMasterType.OD:
                        TypeList = (new MstTypeGroup()).BankODAssetsAccountsGroup; break;
                    case (int)ProductMasterType.Customer:
                        TypeList = (new MstTypeGroup()).CustomerAccountsGroup; break;
                    case (int)ProductMasterType.Supplier:
                        TypeList = (new MstTypeGroup()).SupplierAccountsGroup; break;                    
                    case (int)ProductMasterType.CustomerSupplier:
                        // CustomerSupplier maps to PartiesGroup. The three WithCashBank categories
                        // map to the matching WithCashBankODAccounts groups.
                        TypeList = (new MstTypeGroup()).PartiesGroup; break;
                    case (int)ProductMasterType.CustomerSupplierWithCashBank:
                        TypeList = (new MstTypeGroup()).PartiesGroupWithCashBankODAccounts; break;
                    case (int)ProductMasterType.CustomerWithCashBank:
                        TypeList = (new MstTypeGroup()).CustomerAccountsWithCashBankODAccounts; break;
                    case (int)ProductMasterType.SupplierWithCashBank:
                        TypeList = (new MstTypeGroup()).SupplierAccountsWithCashBankODAccounts; break;
                    case (int)ProductMasterType.Purchase:
                        TypeList = (new MstTypeGroup()).PurchaseAccountsGroup; break;
                    case (int)ProductMasterType.Sale:
                        TypeList = (new MstTypeGroup()).SalesAccountsGroup; break;
                    case (int)ProductMasterType.Control:
                        TypeList = (new MstTypeGroup()).ControlAccountsGroup; break;
                    case (int)ProductMasterType.Inventory:
                        TypeList = (new MstTypeGroup()).PurchaseAccountsWithInventoryGroup; break;
                    case (int)ProductMasterType.AccountLedgers:
                        TypeList = (new MstTypeGroup()).AccountsGroup; break;
                    case (int)ProductMasterType.AccountLedgersWithBankOD:
                        TypeList = (new MstTypeGroup()).AccountsWithBankODGroup; break;
                    case (int)ProductMasterType.NonParties:
                        TypeList = (new MstTypeGroup()).NonPartiesAccountsGroup; break;
                    case (int)ProductMasterType.Tax:
                        TypeList = (new MstTypeGroup()).TaxAccountsGroup; break;
                    case (int)ProductMasterType.Others:
                        // Others maps to IncomesAccountsGroup.
                        TypeList = (new MstTypeGroup()).IncomesAccountsGroup; break;

                    // Which group is used depends on ShowOnlySuppliersInPurchase: suppliers with
                    // cash/bank/OD when it is on, otherwise all parties with cash/bank/OD.
                    case (int)ProductMasterType.OnlyPurchaseParties:
                        if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                            TypeList = (new MstTypeGroup()).SupplierAccountsWithCashBankODAccounts;
                        else
                            TypeList = (new MstTypeGroup()).PartiesGroupWithCashBankODAccounts;
                        break;
                    // Which group is used depends on ShowOnlyCustomersInSales: customers with
                    // cash/bank/OD when it is on, otherwise all parties with cash/bank/OD.
                    case (int)ProductMasterType.OnlySalesParties:
                        if (LoginUserOptions.ShowOnlyCustomersInSales)
                            TypeList = (new MstTypeGroup()).CustomerAccountsWithCashBankODAccounts;
                        else
                            TypeList = (new MstTypeGroup()).PartiesGroupWithCashBankODAccounts;
                        break;

                    // Uses the inventory-inclusive purchase group only when
                    // EnableIntegratedInventory is on. Inventory always gets that group, whatever
                    // the option.
                    case (int)ProductMasterType.PurchaseWithInventory:
                        if (LoginUserOptions.EnableIntegratedInventory)
                            TypeList = (new MstTypeGroup()).PurchaseAccountsWithInventoryGroup;
                        else
                            TypeList = (new MstTypeGroup()).PurchaseAccountsGroup;
                        break;

                    default:
                        // A positive TypeId that matches no case, say n, returns a list holding
                        // only n, so it is searched as a master type id of its own.
                        TypeList.Add(TypeId);
                        break;
                }

            }
            // Non-positive ids skip the switch and return the empty list created at the start, a
            // new list on each call.
            return TypeList;
        }
    }
}
