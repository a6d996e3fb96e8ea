/*
 * Gives WPF combo boxes type-ahead search over master records: each keystroke or Backspace is
 * turned into a prefix, matching records are fetched through a shared ListHelper, and the combo's
 * ItemsSource is replaced by up to 50 case-insensitive prefix matches. The public entry points
 * only convert arguments and pass them to the private handlers, which then work on the combo's
 * inner TextBox. When there are matches, the first item is selected and its name is put into the
 * TextBox with the untyped tail highlighted, so the next key overwrites it. The collection passed
 * as objList is only checked for its runtime list type, which decides the lookup and the field
 * that is matched. The customer-accounts handler also adds every record it fetches to the list the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using System.Collections;



using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;


namespace GarlaRex.Helpers
{
    public class ComboHelper
    {
        /// <summary>
        /// Shared lookup helper; every method here that fetches records goes through this instance.
        /// </summary>
        ListHelper lh = new ListHelper();

        public ComboHelper()
        {
            lh = new ListHelper();
        }

        /// <summary>
        /// Public text-input entry for a single master type; it forwards to the handler that wraps
        /// the type id in a list.
        /// </summary>
        public void comboCommonMstPreviewTextInput(
          MstTypeId mstType,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.TextCompositionEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType)
        {
            this.PartyComboBoxPreviewTextInputNew(mstType, senderCB, e, objList, masterType);
        }

        /// <summary>
        /// Wraps one MstTypeId in a one-element list of its integer value so the single-type and
        /// multi-type callers share one implementation.
        /// </summary>
        private void PartyComboBoxPreviewTextInputNew(
          MstTypeId mstType,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.TextCompositionEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            this.PartyComboBoxPreviewTextInputNew(typeIdList, senderCB, e, objList, masterType);
        }

        /// <summary>
        /// Public text-input entry for several master types at once; the ids are passed through
        /// unchanged.
        /// </summary>
        public void comboCommonMstPreviewTextInput(
          List<int> typeIdList,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.TextCompositionEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType)
        {
            this.PartyComboBoxPreviewTextInputNew(typeIdList, senderCB, e, objList, masterType);
        }

        /// <summary>
        /// Core PreviewTextInput handler. It runs before the TextBox inserts the character and sets
        /// e.Handled when it has already written the text itself, so the character is not added
        /// twice. Any exception is swallowed, so a failed lookup leaves the combo as it was.
        /// </summary>
        private void PartyComboBoxPreviewTextInputNew(
          List<int> typeIdList,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.TextCompositionEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType)
        {
            try
            {
                // Enter ("\r") is left to the control's default handling and triggers no search.
                if (!(e.Text != "\r"))
                    return;
                bool flag = false;
                string text = "";
                // Because text is empty, newText is just the typed input.
                string newText = text + e.Text;
                // The editable ComboBox's text is held by a TextBox in its template, and all caret
                // and selection work here happens on that inner control.
                TextBox visualChild = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (visualChild != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = visualChild.Text;
                    // str1 is the input minus its last character, which is empty for a single
                    // keystroke. So the first branch runs when the box is empty, which makes this
                    // the first character of a new search.
                    string str1 = newText.Remove(newText.Length - 1).ToString();
                    int selectionStart = visualChild.SelectionStart;
                    // Empty box, first keystroke: for example, typing "a" looks up "a%" and shows
                    // items whose name begins with "a".
                    if (str1 == existText)
                    {
                        if (objList is List<PartyMstData>)
                        {
                            // The lookups get the prefix with "%" appended, and the results are
                            // then filtered again in memory with StartsWith, so only true prefix
                            // matches are shown.
                            List<PartyMstData> MstDataList = this.lh.GetPartyMstListWithProperties(typeIdList, masterType, newText + "%");
                            List<PartyMstData> partyMstDatas2 = MstDataList;
                            // The list is materialised and then wrapped by Take(50), so the
                            // drop-down shows at most 50 entries.
                            senderCB.ItemsSource = partyMstDatas2.Where(x => x.BaseData.Name.StartsWith(newText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        }
                        else if (objList is List<MstType>)
                        {
                            List<MstType> oMstTypeList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, newText + "%", 0L);
                            List<MstType> mstTypeList2 = oMstTypeList;
                            senderCB.ItemsSource = mstTypeList2.Where(x => x.Name.StartsWith(newText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        }
                        else if (objList is List<CommonMstData>)
                        {
                            List<CommonMstData> oCommonMstList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, newText + "%", 0L);
                            List<CommonMstData> commonMstDataList2 = oCommonMstList;
                            // For MasterType.Masters the match and display are against
                            // VoucherSeriesText instead of Name, in this block and in every
                            // similar block below.
                            if (masterType == MasterType.Masters)
                                senderCB.ItemsSource = commonMstDataList2.Where(x => x.VoucherSeriesText.StartsWith(newText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            else
                                senderCB.ItemsSource = commonMstDataList2.Where(x => x.Name.StartsWith(newText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        }
                        // If objList matched none of the three list types, ItemsSource is not
                        // replaced, and HasItems reflects whatever the combo held before.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            visualChild.Text = senderCB.Text.Trim();
                            visualChild.SelectAll();
                            // Autocomplete: after the first item's text fills the box, everything
                            // after the typed first character is selected. For example, "a"
                            // becomes "Apple" with "pple" highlighted, so the next key replaces
                            // the highlighted part.
                            visualChild.Select(1, visualChild.Text.Length);
                            // The caret moves one past where it was, which is just after the
                            // character that was typed.
                            visualChild.SelectionStart = selectionStart + 1;
                            // Handled stops the TextBox from inserting the character again,
                            // because the text has already been set from the item.
                            e.Handled = true;
                            flag = true;
                        }
                    }
                    else
                    {
                        // newText is not read again in this branch; the prefix is built from the
                        // existing text and the input instead.
                        newText = "";
                        // Caret before the end of the text. This is usually the state left by
                        // autocomplete, where the suffix is highlighted.
                        if (selectionStart < existText.Length)
                        {
                            // filterText is the text before the caret. For example, with "Apple"
                            // and caret 1 it is "A", so typing "p" searches "Ap%".
                            string filterText = existText.Remove(selectionStart);
                            if (objList is List<PartyMstData>)
                            {
                                List<PartyMstData> MstDataList = this.lh.GetPartyMstListWithProperties(typeIdList, masterType, filterText + e.Text + "%");
                                List<PartyMstData> partyMstDatas4 = MstDataList;
                                senderCB.ItemsSource = partyMstDatas4.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<MstType>)
                            {
                                List<MstType> oMstTypeList1 = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%", 0L);
                                List<MstType> mstTypeList4 = oMstTypeList1;
                                senderCB.ItemsSource = mstTypeList4.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<CommonMstData>)
                            {
                                List<CommonMstData> oCommonMstList1 = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, filterText+ e.Text + "%", 0L);
                                List<CommonMstData> commonMstDataList4 = oCommonMstList1;
                                if (masterType == MasterType.Masters)
                                    senderCB.ItemsSource = commonMstDataList4.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = commonMstDataList4.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                visualChild.Text = senderCB.Text.Trim();
                                visualChild.SelectAll();
                                // Highlights the untyped part of the matched text from just after
                                // the new character. For "Ap" matching "Apple" that is index 2
                                // onward, "ple".
                                visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                                visualChild.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                                // Only when the caret was at 0 and one character was typed, so the
                                // prefix is a single character, is the first-keystroke selection
                                // applied again after the drop-down opens.
                                if (filterText.Length + e.Text.Length == 1)
                                {
                                    flag = true;
                                }
                            }
                            else if (selectionStart + 1 == existText.Length)
                            {
                                // No matches and caret just before the last character: if the
                                // typed character differs from that last character, the text is
                                // cut to the prefix plus the new character. If it is the same, the
                                // event is left for default handling.
                                string str2 = existText[existText.Length - 1].ToString();
                                if (e.Text != str2)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    visualChild.SelectionStart = selectionStart + 1;
                                    e.Handled = true;
                                }
                            }
                            else
                            {
                                // No matches with the caret further left: str4 is the character at
                                // the caret. For example, with "Apple", caret 2 and typing "x",
                                // "x" differs from "p", so the text becomes "Apx" and the caret
                                // sits at 3.
                                string str3 = existText.Remove(selectionStart + 1);
                                string str4 = str3[str3.Length - 1].ToString();
                                if (str4 != e.Text)
                                {
                                    senderCB.Text = filterText + e.Text;
                                    visualChild.SelectionStart = selectionStart + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end of the text: the whole existing text plus the new
                            // input becomes the search prefix.
                            if (objList is List<PartyMstData>)
                            {
                                List<PartyMstData> MstDataList = this.lh.GetPartyMstListWithProperties(typeIdList, masterType, existText + e.Text + "%");
                                List<PartyMstData> partyMstDatas6 = MstDataList;
                                senderCB.ItemsSource = partyMstDatas6.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<MstType>)
                            {
                                List<MstType> oMstTypeList2 = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%", 0L);
                                List<MstType> mstTypeList6 = oMstTypeList2;
                                senderCB.ItemsSource = mstTypeList6.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList is List<CommonMstData>)
                            {
                                List<CommonMstData> oCommonMstList2 = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", 0L);
                                List<CommonMstData> commonMstDataList6 = oCommonMstList2;
                                if (masterType == MasterType.Masters)
                                    senderCB.ItemsSource = commonMstDataList6.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = commonMstDataList6.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                visualChild.Text = senderCB.Text.Trim();
                                visualChild.SelectAll();
                                visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                                visualChild.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No match: the text is still extended with the typed character,
                                // the caret is put after it, and the event is marked handled, so
                                // the user can type names that are not in the list.
                                senderCB.Text = existText + e.Text;
                                visualChild.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                        }
                    }
                    // The drop-down is opened on every keystroke that reaches this point, even
                    // when the search found nothing.
                    senderCB.IsDropDownOpen = true;
                    // Only the single-character prefix cases set flag; all other cases keep the
                    // selection set above.
                    if (!flag)
                        return;
                    visualChild.Select(1, visualChild.Text.Length);
                    visualChild.SelectionStart = 1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns master records as MstType for the given type ids and search text. parentId is
        /// accepted here but not passed on.
        /// </summary>
        private List<MstType> GetItemMstDataListByMstTypeDataFormat(
          List<int> mstTypeList,
          MasterType productType,
          string text,
          long parentId)
        {
            return this.lh.GetCommonMasterListInMstTypeDataFormat(mstTypeList, productType, text);
        }

        /// <summary>
        /// Returns master records as CommonMstData, passing the type ids, master kind, search text
        /// and parent id to ListHelper.
        /// </summary>
        private List<CommonMstData> GetItemMstDataListByCommonMstDataFormat(
          List<int> mstTypeList,
          MasterType productType,
          string text,
          long parentId)
        {
            return this.lh.GetCommonMasterListInCommonMstDataFormat(mstTypeList, productType, text, parentId);
        }

        /// <summary>
        /// Same keystroke logic as the general handler, but it searches the database directly for
        /// one type and merges the results into the caller's PartyList, which keeps growing across
        /// keystrokes. The drop-down is then filtered from PartyList by Name. Unlike the general
        /// handler this one has no try/catch, so exceptions reach the caller.
        /// </summary>
        public void CustomerAccountsCommonMstFields_PreviewTextInput(
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.TextCompositionEventArgs e,
          List<CommonMstData> PartyList,
          MstTypeId typeId)
        {
            if (!(e.Text != "\r"))
                return;
            string text = "";
            bool flag = false;
            string newText = text + e.Text;
            TextBox visualChild = DataGridHelper.GetVisualChild<TextBox>(senderCB);
            if (visualChild != null && !string.IsNullOrEmpty(e.Text))
            {
                string existText = visualChild.Text;
                string str1 = newText.Remove(newText.Length - 1).ToString();
                int selectionStart = visualChild.SelectionStart;
                if (str1 == existText)
                {
                    List<CommonMstData> datas = this.GetCommonMstListLoadingFromPartiesForSearch(newText, typeId);
                    if (datas != null && datas.Count > 0)
                    {
                        foreach (CommonMstData data in datas)
                        {
                            // A fetched record is added only if no entry in PartyList has the same
                            // Id, so repeated searches do not create duplicates.
                            if (PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Id.Equals(data.Id))).ToList<CommonMstData>().Count == 0)
                                PartyList.Add(data);
                        }
                    }
                    // The drop-down is filtered from the merged PartyList rather than from this
                    // search alone, so records loaded on earlier keystrokes can also match.
                    senderCB.ItemsSource = (System.Collections.IEnumerable)PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Name.StartsWith(newText, StringComparison.CurrentCultureIgnoreCase))).ToList<CommonMstData>().Take<CommonMstData>(50);
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        visualChild.Text = senderCB.Text.Trim();
                        visualChild.SelectAll();
                        visualChild.Select(1, visualChild.Text.Length);
                        visualChild.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                        flag = true;
                    }
                }
                else
                {
                    newText = "";
                    if (selectionStart < existText.Length)
                    {
                        string filterText = existText.Remove(selectionStart);
                        // Search prefix is the text before the caret plus the typed input, the
                        // same as in the general handler.
                        IEnumerable<CommonMstData> commonMstDatas = (IEnumerable<CommonMstData>)this.GetCommonMstListLoadingFromPartiesForSearch(filterText + e.Text, typeId);
                        if (commonMstDatas != null && commonMstDatas.Count<CommonMstData>() > 0)
                        {
                            foreach (CommonMstData data in commonMstDatas)
                            {
                                if (PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Id.Equals(data.Id))).ToList<CommonMstData>().Count == 0)
                                    PartyList.Add(data);
                            }
                        }
                        senderCB.ItemsSource = (System.Collections.IEnumerable)PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList<CommonMstData>().Take<CommonMstData>(50);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            visualChild.Text = senderCB.Text.Trim();
                            visualChild.SelectAll();
                            visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                            visualChild.SelectionStart = selectionStart + 1;
                            e.Handled = true;
                        }
                        else if (selectionStart + 1 == existText.Length)
                        {
                            string str2 = existText[existText.Length - 1].ToString();
                            if (e.Text != str2)
                            {
                                senderCB.Text = filterText + e.Text;
                                visualChild.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            string str3 = existText.Remove(selectionStart + 1);
                            string str4 = str3[str3.Length - 1].ToString();
                            if (str4 != e.Text)
                            {
                                senderCB.Text = filterText + e.Text;
                                visualChild.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                        }
                    }
                    else
                    {
                        IEnumerable<CommonMstData> commonMstDatas = (IEnumerable<CommonMstData>)this.GetCommonMstListLoadingFromPartiesForSearch(existText + e.Text, typeId);
                        if (commonMstDatas != null && commonMstDatas.Count<CommonMstData>() > 0)
                        {
                            foreach (CommonMstData data in commonMstDatas)
                            {
                                if (PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Id.Equals(data.Id))).ToList<CommonMstData>().Count == 0)
                                    PartyList.Add(data);
                            }
                        }
                        senderCB.ItemsSource = (System.Collections.IEnumerable)PartyList.Where<CommonMstData>((Func<CommonMstData, bool>)(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))).ToList<CommonMstData>().Take<CommonMstData>(50);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            visualChild.Text = senderCB.Text.Trim();
                            visualChild.SelectAll();
                            visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                            visualChild.SelectionStart = selectionStart + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = existText + e.Text;
                            visualChild.SelectionStart = selectionStart + 1;
                            e.Handled = true;
                        }
                    }
                }
                senderCB.IsDropDownOpen = true;
                if (!flag)
                    return;
                visualChild.Select(1, visualChild.Text.Length);
                visualChild.SelectionStart = 1;
            }
        }

        /// <summary>
        /// Runs a master search for one type and returns the parsed records. It returns an empty
        /// list when the result is empty, has no child elements, or any step throws.
        /// </summary>
        private List<CommonMstData> GetCommonMstListLoadingFromPartiesForSearch(
          string text,
          MstTypeId typeId)
        {
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            try
            {
                // Request shape: a Mst element whose Name attribute holds the prefix with "%",
                // containing a MstData child with the integer TypeId.
                XElement xelement = new XElement("Mst", new XAttribute("Name", text + "%"));
                XElement content = new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(typeId)));
                xelement.Add(content);

                DataConnHelper dataConnHelper = new DataConnHelper();
                // The stored procedure name and the transaction type are passed as the text of
                // their enum values.
                string result = dataConnHelper.GetResultFromDataBase(SPName.SP_MASTER_DISPLAY.ToString(), xelement,
                    TransType.MASTER_SEARCH.ToString());

                // The result is treated as XML, and the records are read from its child elements.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement parentXelemets = XElement.Parse(result);
                    if (parentXelemets != null && parentXelemets.HasElements)
                        commonMstDataList = this.lh.AddCommonMstDataToListFromParties(parentXelemets);
                }
            }
            catch
            {
            }
            // Errors are swallowed, so callers always receive this list instance or the helper's
            // result and need no exception handling.
            return commonMstDataList;
        }

        /// <summary>
        /// KeyDown entry for combo searches. The login option EnableBranchWiseFinancialAccounts
        /// chooses the branch-scoped handler, and both handlers are given parent id 0.
        /// </summary>
        public void comboCommonMstPreviewKeyDown(
          List<int> typeIdList,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.KeyEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType,
          CommonMstData branch)
        {
            // With the option off, the branch argument is ignored.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                this.ComboMastersPreviewKeyDownForBranchWise(typeIdList, senderCB, e, objList, masterType, 0L, branch);
            else
                this.ComboMastersPreviewKeyDown(typeIdList, senderCB, e, objList, masterType, 0L);
        }

        /// <summary>
        /// Single-type overload: wraps the MstTypeId in a one-element list and forwards to the list
        /// overload.
        /// </summary>
        public void ComboMastersPreviewKeyDown(
          MstTypeId mstType,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.KeyEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType,
          long parentId)
        {
            List<int> typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            this.ComboMastersPreviewKeyDown(typeIdList, senderCB, e, objList, masterType, parentId);
        }

        /// <summary>
        /// Handles Backspace only. It works out the text that will remain, searches again with that
        /// prefix, and writes the result itself, marking the key as handled. Other keys return at
        /// once, and exceptions are swallowed.
        /// </summary>
        public void ComboMastersPreviewKeyDown(
          List<int> typeIdList,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.KeyEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType,
          long parentId)
        {
            try
            {
                // Every key other than Backspace is left to the control.
                if (e.Key != Key.Back)
                    return;
                TextBox visualChild = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                string str = visualChild.Text;
                int selectionStart = visualChild.SelectionStart;
                if (visualChild != null)
                {
                    // With a selection, which is usually the autocomplete tail, everything from
                    // the caret onward is dropped. For example, "Apple" with "pple" selected and
                    // caret 1 leaves "A", and caret 0 leaves "". Without a selection, one
                    // character before the caret is removed, so "Apple" with the caret at 5 gives
                    // "Appl".
                    if (!string.IsNullOrEmpty(visualChild.SelectedText))
                    {
                        if (selectionStart > 0)
                            str = str.Remove(selectionStart).ToString();
                        else
                            str = "";
                    }
                    else
                        str = str.Remove(selectionStart - 1, 1).ToString();
                    // Same three list types as the text-input handler, but the search prefix is
                    // the shortened text.
                    if (objList is List<PartyMstData>)
                    {
                        List<PartyMstData> MstDataList = this.lh.GetPartyMstListWithProperties(typeIdList, masterType, str + "%");
                        List<PartyMstData> partyMstDatas2 = MstDataList;
                        senderCB.ItemsSource = partyMstDatas2.Where(x => x.BaseData.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                    }
                    else if (objList is List<MstType>)
                    {
                        List<MstType> oMstTypeList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, str + "%", 0L);
                        List<MstType> mstTypeList2 = oMstTypeList;
                        senderCB.ItemsSource = mstTypeList2.Where(x => x.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                    }
                    else if (objList is List<CommonMstData>)
                    {
                        // Unlike the text-input path, this CommonMstData lookup receives the
                        // caller's parentId.
                        List<CommonMstData> oCommonMstList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, str + "%", parentId);
                        List<CommonMstData> commonMstDataList2 = oCommonMstList;
                        if (masterType == MasterType.Masters)
                            senderCB.ItemsSource = commonMstDataList2.Where(x => x.VoucherSeriesText.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        else
                            senderCB.ItemsSource = commonMstDataList2.Where(x => x.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                    }
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        // The box keeps the shortened text rather than the first item's full name,
                        // so Backspace does not autocomplete again.
                        visualChild.Text = str;
                        visualChild.SelectAll();
                        visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                        visualChild.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                    }
                    else
                    {
                        // No match: the shortened text is still written to the combo, and the key
                        // is marked handled so the TextBox does not delete a second character.
                        senderCB.Text = str;
                        visualChild.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                    }
                    senderCB.IsDropDownOpen = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Branch-scoped form of ComboMastersPreviewKeyDown. It matches that method except for the
        /// CommonMstData lookup.
        /// </summary>
        public void ComboMastersPreviewKeyDownForBranchWise(
          List<int> typeIdList,
          System.Windows.Controls.ComboBox senderCB,
          System.Windows.Input.KeyEventArgs e,
          IEnumerable<object> objList,
          MasterType masterType,
          long parentId,
          CommonMstData branch)
        {
            try
            {
                if (e.Key != Key.Back)
                    return;
                TextBox visualChild = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                string str = visualChild.Text;
                int selectionStart = visualChild.SelectionStart;
                if (visualChild != null)
                {
                    if (!string.IsNullOrEmpty(visualChild.SelectedText))
                    {
                        if (selectionStart > 0)
                            str = str.Remove(selectionStart).ToString();
                        else
                            str = "";
                    }
                    else
                        str = str.Remove(selectionStart - 1, 1).ToString();
                    if (objList is List<PartyMstData>)
                    {
                        List<PartyMstData> MstDataList = this.lh.GetPartyMstListWithProperties(typeIdList, masterType, str + "%");
                        List<PartyMstData> partyMstDatas2 = MstDataList;
                        senderCB.ItemsSource = partyMstDatas2.Where(x => x.BaseData.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                    }
                    else if (objList is List<MstType>)
                    {
                        List<MstType> oMstTypeList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, str + "%", 0L);
                        List<MstType> mstTypeList2 = oMstTypeList;
                        senderCB.ItemsSource = mstTypeList2.Where(x => x.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                    }
                    else if (objList is List<CommonMstData>)
                    {
                        // CommonMstData is searched only when a branch with a positive Id is
                        // given; otherwise ItemsSource is left as it was. The lookup is always
                        // given parent id 0, not the parentId argument.
                        if (branch != null && branch.Id > 0L)
                        {
                            long branchId = branch.Id;
                            List<CommonMstData> commonMstDataList2 = this.GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, str + "%", 0L, branchId);
                            if (masterType == MasterType.Masters)
                                senderCB.ItemsSource = commonMstDataList2.Where(x => x.VoucherSeriesText.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            else
                                senderCB.ItemsSource = commonMstDataList2.Where(x => x.Name.StartsWith(str, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                        }
                    }
                    if (senderCB.HasItems)
                    {
                        senderCB.SelectedIndex = 0;
                        visualChild.Text = str;
                        visualChild.SelectAll();
                        visualChild.Select(selectionStart + 1, visualChild.Text.Length);
                        visualChild.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                    }
                    else
                    {
                        senderCB.Text = str;
                        visualChild.SelectionStart = selectionStart + 1;
                        e.Handled = true;
                    }
                    senderCB.IsDropDownOpen = true;
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Passes the type ids, master kind, search text, parent id and branch id to ListHelper's
        /// branch-wise lookup and returns its list.
        /// </summary>
        private List<CommonMstData> GetItemMstDataListByCommonMstDataFormatForBranchWise(
            List<int> mstTypeList,
            MasterType productType,
            string text,
            long parentId, long branchId)
        {
            List<CommonMstData> commonMstDataList2 = this.lh.GetCommonMasterListInCommonMstDataFormatForBranchWise(mstTypeList, productType, text, parentId,
                branchId);
            return commonMstDataList2;
        }
    }
}
