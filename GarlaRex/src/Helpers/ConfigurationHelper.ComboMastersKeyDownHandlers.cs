/*
 * Keeps editable WPF ComboBoxes of master records in step with the text typed into them. Each
 * key-down handler works out the text the inner TextBox holds after the edit key and picks a data
 * source from the runtime list type of objList. It then fetches or filters the matching records,
 * assigns them as ItemsSource, selects the first match, restores the text and caret, marks the key
 * handled and opens the drop-down. LoginUserOptions flags choose contains-style or
 * starts-with-style matching, and voucher lists are also narrowed by series text and capped at 50.
 * The Return handler writes the chosen record's name back, and the text-input helpers route to a
 * branch-wise or plain overload.
 */
namespace GarlaRex.Helpers
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using DevExpress.Xpf.Grid;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using System.Data;
    using System.Linq;

    #endregion

    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Handles one key press for an auto-filtering master combo. Records are re-queried with
        /// the edited text instead of being filtered in memory, so objList only tells which record
        /// type the combo shows and its contents are never read. typeIdList and masterType go
        /// straight to each query, and parentId (default 0) reaches only the CommonMstData query.
        /// Any exception, including a failed text removal, is swallowed by the empty catch, so
        /// ItemsSource and text stay as far as they had already been changed.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(List<Int32> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, Int64 parentId = 0)
        {
            try
            {
                // Only a key whose numeric Key value is 2 is acted on. Every other key falls
                // through untouched, is not marked handled, and the combo keeps its items.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    // The editable text part of the ComboBox is an inner TextBox found through
                    // DataGridHelper.GetVisualChild. Its text and caret drive all the filtering
                    // below.
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    // selectndx is the caret position, or the start of the selection. It is
                    // captured before any change so the caret can be placed again after the items
                    // are swapped.
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        // With a selection, everything from the selection start onward is dropped,
                        // not just the selected part. In "Acme Ltd" with "me" selected (start 2),
                        // the result is "Ac" because " Ltd" after the selection is cut too.
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            // A selection starting at 0 clears the text, so the queries below
                            // receive only the % characters.
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            // With no selection, the character before the caret is removed, so "Acme"
                            // with the caret after "c" becomes "Ame". A caret at the start or an empty
                            // box throws here, and the outer catch leaves the combo untouched.
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        // Each as-cast succeeds only when objList really is a List of that record
                        // type. An array or another IEnumerable matches none of the four branches,
                        // so ItemsSource is left as it was, while the selection and drop-down
                        // steps still run.
                        var partyObj = objList as List<PrivoLia.PartyMstData>;
                        if (partyObj != null)
                        {
                            partyObj = new List<PrivoLia.PartyMstData>();
                            List<PrivoLia.PartyMstData> filteredList = new List<PrivoLia.PartyMstData>();
                            // With AdvMasterFiltering the text is wrapped in % on both sides;
                            // otherwise % is only appended. So "Ac" becomes "%Ac%" or "Ac%", and
                            // the same rule repeats in each queried branch below.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                filteredList = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%"+Text+"%");
                            }
                            else
                            {
                                filteredList = lh.GetPartyMstListWithProperties(typeIdList, masterType, Text + "%"); 
                            }
                            partyObj = filteredList;
                            // The query result replaces ItemsSource outright; the earlier items
                            // are not merged with it.
                            senderCB.ItemsSource = partyObj;
                        }
                        else
                        {
                         
                            var mstTypeObj = objList as List<PrivoLia.MstType>;
                            if (mstTypeObj != null)
                            {
                                List<PrivoLia.MstType> filteredList = new List<PrivoLia.MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    // MstType records are queried with 0 as the last argument, not
                                    // with parentId.
                                    filteredList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + Text + "%", 0);
                                }
                                else
                                {
                                    filteredList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, Text + "%", 0);
                                }
                                mstTypeObj = filteredList;
                                 senderCB.ItemsSource = mstTypeObj;
                            }
                            else
                            {

                                var commonMstDataObj = objList as List<PrivoLia.CommonMstData>;
                                if (commonMstDataObj != null)
                                {
                                    List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType,"%"+ Text+"%", parentId);
                                    }
                                    else if (LoginUserOptions.EnablePartyWiseProducts)
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, Text + "%", parentId);
                                    }
                                    else
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, Text + "%", parentId);
                                    }
                                    commonMstDataObj = filteredList;
                                    // Voucher masters are narrowed again in memory to records
                                    // whose VoucherSeriesText starts with the text, ignoring case
                                    // under the current culture. At most the first 50 are shown.
                                    // With empty text every record passes StartsWith, so only the
                                    // cap applies.
                                    if (masterType.Equals(MasterType.Voucher))
                                        senderCB.ItemsSource = (from x in commonMstDataObj
                                                                where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                                select x).Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = commonMstDataObj;

                                }
                                else
                                {
                                    // ItemMstData lists are fetched through
                                    // lh.GetCommonMasterListInItemMstDataFormat, which receives no
                                    // parentId.
                                    var itemMstDataObj = objList as List<PrivoLia.ItemMstData>;
                                    if (itemMstDataObj != null)
                                    {
                                            itemMstDataObj = new List<ItemMstData>();
                                        List<PrivoLia.ItemMstData> filteredList = new List<PrivoLia.ItemMstData>();
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            filteredList = lh.GetCommonMasterListInItemMstDataFormat(typeIdList, masterType, "%"+Text+"%");
                                        }
                                        else
                                        {
                                            filteredList = lh.GetCommonMasterListInItemMstDataFormat(typeIdList, masterType, Text+"%");
                                        }
                                        itemMstDataObj = filteredList;

                                        senderCB.ItemsSource = itemMstDataObj;
                                    }
                                }

                            }

                        }
                        // HasItems reflects the list just assigned. An empty result takes the else
                        // path, which keeps the typed text without any selection.
                        if (senderCB.HasItems)
                        {
                            // Selecting the first match updates the editable text to that item's
                            // text. The edited text is therefore written back only afterwards;
                            // writing it first would be overwritten by the selection.
                            senderCB.SelectedIndex = 0;
                            tb.Text = Text;
                            tb.SelectAll();
                            // Select and SelectionStart both use selectndx + 1, counted against
                            // the edited text. For "Acme" edited to "Ame" with selectndx 2, the
                            // caret goes to index 3.
                            tb.Select(selectndx + 1, tb.Text.Length);
                            tb.SelectionStart = selectndx + 1;

                            // Marking the key handled stops later handlers that honour Handled,
                            // including the TextBox's own editing, from applying the key again to
                            // the text already rebuilt here.
                            e.Handled = true;
                        }
                        else
                        {
                            // With no matches the combo's Text receives the edited text, so the
                            // edit stays visible even though nothing is selected.
                            senderCB.Text = Text;
                            tb.SelectionStart = selectndx + 1;
                            e.Handled = true;
                        }
                        // The drop-down is opened on every acted-on key, including when the list
                        // is empty.
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Uses the same key handling as ComboMastersPreviewKeyDownForAuto, but filters the records
        /// already in objList in memory and runs no query. Only a List of CommonMstData is
        /// filtered, and typeIdList and parentId are not read. The filtered list becomes
        /// ItemsSource while objList itself stays unchanged, so each later key filters from the
        /// full list again.
        /// </summary>
        public void ComboMastersPreviewKeyDownForGivenList(List<Int32> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, Int64 parentId)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        var Obj = objList as List<PrivoLia.CommonMstData>;
                        if (Obj != null)
                        {
                            List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                            // With AdvMasterFiltering the match is a lower-cased contains on Name
                            // against the trimmed text, and empty text keeps the whole list.
                            // Otherwise Name must start with the text, ignoring case under the
                            // current culture.
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // A record with a null Name throws inside the query, and the
                                // handler ends through the catch with ItemsSource unchanged.
                                if (!string.IsNullOrEmpty(Text))
                                    filteredList = (from x in Obj
                                                    where x.Name.ToLower().Contains(Text.ToLower().Trim())
                                                    select x).ToList<CommonMstData>();
                                else
                                    filteredList = Obj;
                            }
                            else
                            {

                                // The text is not trimmed here, so a trailing space typed in the
                                // box must also appear in Name. "Ac " matches "Ac Ltd" but not
                                // "Acme".
                                filteredList = (from x in Obj where (x.Name).StartsWith(Text, StringComparison.CurrentCultureIgnoreCase) select x).ToList();
                            }
                            Obj = filteredList;

                            // As in the auto variant, voucher lists keep only records whose
                            // VoucherSeriesText starts with the text, capped at 50.
                            if (masterType.Equals(MasterType.Voucher))
                                senderCB.ItemsSource = (from x in Obj
                                                        where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                        select x).Take(50).ToList();
                            else
                                senderCB.ItemsSource = Obj;
                        }
                    }
                    // This block sits outside the tb check, so it runs whenever the key matches,
                    // even when objList was not a CommonMstData list and ItemsSource was left
                    // alone.
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        tb.Text = Text;
                        tb.SelectAll();
                        tb.Select(selectndx + 1, tb.Text.Length);
                        tb.SelectionStart = selectndx + 1;

                        e.Handled = true;
                    }
                    else
                    {
                        senderCB.Text = Text;
                        tb.SelectionStart = selectndx + 1;
                        e.Handled = true;
                    }
                    senderCB.IsDropDownOpen = true;
                }
            }
            catch { }
        }
        /// <summary>
        /// Education variant filtered by branch, class and academic year. A CommonMstData list is
        /// re-queried with the single MstTypeId, the % pattern and the three ids. The text, caret,
        /// handled and drop-down steps work as in ComboMastersPreviewKeyDownForAuto.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchAndClassWiseForEducation(MstTypeId typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType,Int64 branchId,Int64 classId,Int64 academicYearId)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        var partyObj = objList as List<PrivoLia.PartyMstData>;
                        if (partyObj != null)
                        {
                            partyObj = new List<PrivoLia.PartyMstData>();
                            List<PrivoLia.PartyMstData> filteredList = new List<PrivoLia.PartyMstData>();
                            partyObj = filteredList;
                            senderCB.ItemsSource = partyObj;
                        }
                        else
                        {
                         
                            var mstTypeObj = objList as List<PrivoLia.MstType>;
                            if (mstTypeObj != null)
                            {
                                List<PrivoLia.MstType> filteredList = new List<PrivoLia.MstType>();
                                mstTypeObj = filteredList;
                                 senderCB.ItemsSource = mstTypeObj;
                            }
                            else
                            {

                                var commonMstDataObj = objList as List<PrivoLia.CommonMstData>;
                                if (commonMstDataObj != null)
                                {
                                    List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                       
                                    // The pattern follows the same AdvMasterFiltering rule.
                                    // branchId, classId and academicYearId are passed to the query
                                    // unchanged.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(typeIdList, masterType, "%" + Text + "%", branchId, classId, academicYearId);
                                    }
                                    else
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(typeIdList, masterType, Text + "%", branchId, classId, academicYearId);
                                    }
                                   
                                    commonMstDataObj = filteredList;
                                    // Voucher results are narrowed by VoucherSeriesText prefix and
                                    // capped at 50, as in the other handlers.
                                    if (masterType.Equals(MasterType.Voucher))
                                        senderCB.ItemsSource = (from x in commonMstDataObj
                                                                where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                                select x).Take(50).ToList();
                                    else
                                        senderCB.ItemsSource = commonMstDataObj;

                                }
                                else
                                {
                                    var itemMstDataObj = objList as List<PrivoLia.ItemMstData>;
                                    if (itemMstDataObj != null)
                                    {
                                            itemMstDataObj = new List<ItemMstData>();
                                        List<PrivoLia.ItemMstData> filteredList = new List<PrivoLia.ItemMstData>();
                                        itemMstDataObj = filteredList;

                                        senderCB.ItemsSource = itemMstDataObj;
                                    }
                                }

                            }

                        }
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            tb.Text = Text;
                            tb.SelectAll();
                            tb.Select(selectndx + 1, tb.Text.Length);
                            tb.SelectionStart = selectndx + 1;

                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = Text;
                            tb.SelectionStart = selectndx + 1;
                       
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Branch-wise education variant. It accepts only a CommonMstData list, re-queries it with
        /// the pattern and branchId, and applies the voucher narrowing. Any other list type leaves
        /// ItemsSource unchanged.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWiseForEducation(MstTypeId typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, Int64 branchId)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        var commonMstDataObj = objList as List<PrivoLia.CommonMstData>;
                        if (commonMstDataObj != null)
                        {
                            List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // branchId is the only scope passed along with the MstTypeId; no
                                // parent or class id is involved here.
                                filteredList = GetItemMstDataListByCommonMstDataFormatForBranchWiseForEducation(typeIdList, masterType, "%" + Text + "%", branchId);
                            }
                            else
                            {
                                filteredList = GetItemMstDataListByCommonMstDataFormatForBranchWiseForEducation(typeIdList, masterType, Text + "%", branchId);
                            }
                           

                            commonMstDataObj = filteredList;
                            if (masterType.Equals(MasterType.Voucher))
                                senderCB.ItemsSource = (from x in commonMstDataObj
                                                        where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                        select x).Take(50).ToList();
                            else
                                senderCB.ItemsSource = commonMstDataObj;
                        }
                    }

                    // As in the given-list variant, the selection and drop-down steps run outside
                    // the tb check.
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        tb.Text = Text;
                        tb.SelectAll();
                        tb.Select(selectndx + 1, tb.Text.Length);
                        tb.SelectionStart = selectndx + 1;

                        e.Handled = true;
                    }
                    else
                    {
                        senderCB.Text = Text;
                        tb.SelectionStart = selectndx + 1;
                        e.Handled = true;
                    }
                    senderCB.IsDropDownOpen = true;
                }
            }
            catch { }
        }
        /// <summary>
        /// Auto variant that also feeds a second combo. For CommonMstData results, senderCB1
        /// receives the same records when it is not null, but its text, selection and drop-down are
        /// never touched. The other record types fill senderCB only, and parentId reaches only the
        /// CommonMstData query.
        /// </summary>
        public void CodeComboMastersPreviewKeyDownForAuto(List<Int32> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, Int64 parentId, ComboBox senderCB1)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        var partyObj = objList as List<PrivoLia.PartyMstData>;
                        if (partyObj != null)
                        {
                            partyObj = new List<PrivoLia.PartyMstData>();
                            List<PrivoLia.PartyMstData> filteredList = new List<PrivoLia.PartyMstData>();

                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                // Party records are fetched through
                                // lh.GetPartyMstListWithProperties with the same % pattern rule as
                                // the plain auto handler.
                                filteredList = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%"+Text+"%");
                            }
                            else
                            {
                                filteredList = lh.GetPartyMstListWithProperties(typeIdList, masterType, Text + "%");
                            }
                            partyObj = filteredList;
                            senderCB.ItemsSource = partyObj;
                        }
                        else
                        {
                            var mstTypeObj = objList as List<PrivoLia.MstType>;
                            if (mstTypeObj != null)
                            {
                                List<PrivoLia.MstType> filteredList = new List<PrivoLia.MstType>();
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    filteredList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + Text + "%", 0);
                                }
                                else
                                {
                                    filteredList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, Text + "%", 0);
                                }
                                mstTypeObj = filteredList;
                                senderCB.ItemsSource = mstTypeObj;
                            }
                            else
                            {
                                var commonMstDataObj = objList as List<PrivoLia.CommonMstData>;
                                if (commonMstDataObj != null)
                                {
                                    List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, "%" + Text + "%", parentId);
                                    }
                                    else
                                    {
                                        filteredList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, Text + "%", parentId);
                                    }
                                    commonMstDataObj = filteredList;
                                    if (masterType.Equals(MasterType.Voucher))
                                    {
                                        // The filtered query is run separately for each combo. The
                                        // two ItemsSource values are therefore distinct list
                                        // instances with the same contents, each capped at 50.
                                        senderCB.ItemsSource = (from x in commonMstDataObj
                                                                where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                                select x).Take(50).ToList();
                                        if (senderCB1 != null)
                                            senderCB1.ItemsSource = (from x in commonMstDataObj
                                                                    where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                                    select x).Take(50).ToList();
                                    }
                                    else
                                    {
                                        // Without the voucher narrowing, both combos share the one
                                        // result list instance.
                                        senderCB.ItemsSource = commonMstDataObj;
                                        if (senderCB1 != null)
                                            senderCB1.ItemsSource = commonMstDataObj;
                                    }

                                }
                                else
                                {
                                    var itemMstDataObj = objList as List<PrivoLia.ItemMstData>;
                                    if (itemMstDataObj != null)
                                    {
                                            itemMstDataObj = new List<ItemMstData>();
                                        List<PrivoLia.ItemMstData> filteredList = new List<PrivoLia.ItemMstData>();
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            filteredList = lh.GetCommonMasterListInItemMstDataFormat(typeIdList, masterType, "%"+Text+"%");
                                        }
                                        else
                                        {
                                            filteredList = lh.GetCommonMasterListInItemMstDataFormat(typeIdList, masterType, Text+"%");
                                        }
                                        itemMstDataObj = filteredList;

                                        senderCB.ItemsSource = itemMstDataObj;
                                    }
                                }
                            }
                        }
                        // Only senderCB's text and caret are restored; senderCB1 keeps whatever
                        // text and selection it already had.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            tb.Text = Text;
                            tb.SelectAll();
                            tb.Select(selectndx + 1, tb.Text.Length);
                            tb.SelectionStart = selectndx + 1;

                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = Text;
                            tb.SelectionStart = selectndx + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Price-list variant. It accepts only a CommonMstData list and re-queries it through
        /// GetMstDataListByCommonMstDataFormatByPriceList, passing the single typeId, the %
        /// pattern, priceListId and parentIdList. Other list types leave ItemsSource unchanged, yet
        /// the selection and drop-down steps still run because they sit only inside the tb check.
        /// </summary>
        public void ComboMastersPreviewKeyDownForProductsByPriceList(MstTypeId typeId, ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, MasterType masterType, Int64 priceListId, List<Int64> parentIdList)
        {
            try
            {
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    String Text = tb.Text;
                    int selectndx = tb.SelectionStart;
                    if (tb != null)
                    {
                        if (!string.IsNullOrEmpty(tb.SelectedText))
                        {
                            if (selectndx > 0)
                            {
                                Text = Text.Remove(selectndx).ToString();
                            }
                            else Text = string.Empty;
                        }
                        else
                        {
                            Text = Text.Remove(selectndx - 1, 1).ToString();
                        }

                        var partyObj = objList as List<PrivoLia.CommonMstData>;
                        if (partyObj != null)
                        {
                            List<PrivoLia.CommonMstData> filteredList = new List<PrivoLia.CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                filteredList = GetMstDataListByCommonMstDataFormatByPriceList(typeId, masterType, "%" + Text + "%", priceListId, parentIdList);
                            }
                            else
                            {
                                filteredList = GetMstDataListByCommonMstDataFormatByPriceList(typeId, masterType, Text + "%", priceListId, parentIdList);
                            }
                            partyObj = filteredList;
                            // Voucher results are again limited to a VoucherSeriesText prefix
                            // match and at most 50 records.
                            if (masterType.Equals(MasterType.Voucher))
                                senderCB.ItemsSource = (from x in partyObj
                                                        where x.VoucherSeriesText.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)
                                                        select x).Take(50).ToList();
                            else
                                senderCB.ItemsSource = partyObj;
                        }

                       

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            tb.Text = Text;
                            tb.SelectAll();
                            tb.Select(selectndx + 1, tb.Text.Length);
                            tb.SelectionStart = selectndx + 1;

                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = Text;
                            tb.SelectionStart = selectndx + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }

            catch { }
        }
        /// <summary>
        /// Acts only when the key is Return, copying the name of the combo's current selection into
        /// its inner TextBox, trimmed and fully selected. The name comes from BaseData.Name for
        /// PartyMstData and ItemMstData, and from Name for CommonMstData. Any other selection, or
        /// none, leaves Text empty and so clears the box. The event is never marked handled.
        /// </summary>
        public void ComboMastersPreviewKeyUPForAuto(ComboBox senderCB, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    int idx = 0;
                    string Text = string.Empty;
                    var senrcb = senderCB;
                    if (senrcb != null)
                    {
                        // The selected index is read before the text is touched and is set back on
                        // the combo just before the text is written.
                        idx = senrcb.SelectedIndex;
                        // SelectedValue is the selected item itself only when no SelectedValuePath
                        // is set. With a path set, all three casts fail and the box ends up empty.
                        var partyObj = senrcb.SelectedValue as PrivoLia.PartyMstData;
                        if (partyObj != null)
                        {
                            Text = partyObj.BaseData.Name;
                        }
                        else
                        {
                            var commonMstDataObj = senrcb.SelectedValue as PrivoLia.CommonMstData;
                            if (commonMstDataObj != null)
                            {
                                Text = commonMstDataObj.Name;
                            }
                            else
                            {
                                var itemMstDataObj = senrcb.SelectedValue as PrivoLia.ItemMstData;
                                if (itemMstDataObj != null)
                                {
                                    Text = itemMstDataObj.BaseData.Name;
                                }
                            }
                        }
                        // Without an inner TextBox nothing is changed, not even the reapplied
                        // index.
                        var combotb = DataGridHelper.GetVisualChild<TextBox>(senrcb);
                        if (combotb != null)
                        {
                            senrcb.SelectedIndex = idx;
                            // Trim drops surrounding spaces, so a stored " Acme " shows as "Acme".
                            // SelectAll lets the next keystroke replace the whole name.
                            combotb.Text = Text.Trim();
                            combotb.SelectAll();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Routes text input for a common-master combo. With EnableBranchWiseFinancialAccounts, the
        /// branch record goes to the branch-wise handler; otherwise branch is ignored and the plain
        /// handler runs.
        /// </summary>
        public void comboCommonMstPreviewTextInputForAuto(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<Object> objList, TalleTor.LandevelEnums.MasterType masterType, PrivoLia.CommonMstData branch)
        {
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                PartyComboBoxPreviewTextInputForBranchWiseForAuto(mstType, senderCB, e, objList, masterType, branch);
            }
            else
            {
                PartyComboBoxPreviewTextInputNewForAuto(mstType, senderCB, e, objList, masterType);
            }
        }

        /// <summary>
        /// Wraps the single MstTypeId in a one-element list holding its underlying integer value,
        /// so the List&lt;Int32&gt; overload can do the work. e, objList and masterType are passed
        /// through unchanged.
        /// </summary>
        public void PartyComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<Object> objList, TalleTor.LandevelEnums.MasterType masterType)
        {
            List<Int32> typeIdList = new List<Int32>();
            typeIdList.Add(Convert.ToInt32(mstType));
            PartyComboBoxPreviewTextInputNewForAuto(typeIdList, senderCB, e, objList, masterType);
        }

        /// <summary>
        /// Wraps the type id the same way as the plain variant, and forwards branch to the
        /// List&lt;Int32&gt; branch-wise overload.
        /// </summary>
        public void PartyComboBoxPreviewTextInputForBranchWiseForAuto(TalleTor.LandevelEnums.MstTypeId mstType, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<Object> objList, TalleTor.LandevelEnums.MasterType masterType,PrivoLia.CommonMstData branch)
        {
            List<Int32> typeIdList = new List<Int32>();
            typeIdList.Add(Convert.ToInt32(mstType));
            PartyComboBoxPreviewTextInputForBranchWiseForAuto(typeIdList, senderCB, e, objList, masterType, branch);
        }


    }
}
