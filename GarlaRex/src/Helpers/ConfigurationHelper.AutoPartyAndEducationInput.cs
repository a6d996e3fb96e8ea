/*
 * Turns each keystroke in an editable WPF ComboBox into a server-side search that refills the
 * drop-down and auto-completes the typed text. Both handlers first find the ComboBox's inner
 * TextBox and treat the text before the caret plus the new input as the search key. They wrap that
 * key in % wildcards, using both ends when LoginUserOptions.AdvMasterFiltering is on and only the
 * end otherwise. When matches come back, the first one is selected, the text is rewritten, the
 * untyped tail is highlighted and the key is marked handled, so the TextBox does not insert it a
 * second time. The first handler works with party, MstType or branch-filtered common lists. The
 * second is limited to common lists filtered by branch, class and academic year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using System.Data.SqlClient;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor;
using System.Windows.Input;
using System.Windows;
using GarlaRex;
using GarlaRex.Helpers;
using DevExpress.Xpf.Grid;
using System.Data;
using System.ComponentModel.Design;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Meant to be called from a ComboBox PreviewTextInput handler. The runtime type of objList
        /// (List&lt;PartyMstData&gt;, List&lt;MstType&gt; or List&lt;CommonMstData&gt;) selects
        /// which lookup runs; the list's contents are never read. Common lists are only searched
        /// when branch is non-null with a positive Id, otherwise the items stay as they were. The
        /// caret position and text are read before any change, so each keystroke is judged against
        /// the state the user sees: empty box, caret inside the text, or caret at the end.
        /// </summary>
        public void PartyComboBoxPreviewTextInputForBranchWiseForAuto(List<int> typeIdList, ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<object> objList, LandevelEnums.MasterType masterType, CommonMstData branch)
        {
            // Every exception is caught and dropped, so a failed lookup leaves the keystroke with
            // whatever e.Handled value had been set before the failure.
            try
            {
                // Enter arrives as "\r" and is left to the ComboBox's own handling without a
                // search.
                if (e.Text != "\r")
                {
                    // Local flag that asks for the final re-selection from index 1 once the
                    // drop-down has been opened.
                    bool isFirstLetterDeleted = false;
                    string typedText = String.Empty;
                    typedText += e.Text;
                    // The editable ComboBox's text part is a TextBox in its visual tree. Without
                    // it the caret and selection can't be read, so nothing happens.
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tb.Text;
                        // Dropping the last character of the input leaves "" for a single typed
                        // character, so the test below holds exactly when the box is still empty,
                        // i.e. this is the first character.
                        var removeLastTyped = typedText.Remove(typedText.Length - 1);
                        int tbCurPos = tb.SelectionStart;
                        string typedTextss = removeLastTyped.ToString();
                        // First-character path. Example: empty box, "a" typed: removeLastTyped is
                        // "", existText is "", so this branch runs with typedText "a".
                        if ((typedTextss == existText))//For Existing Items with Text length == 1
                        {
                            // The as-cast only tests which kind of list the caller passed. The
                            // list is then replaced by a fresh query result rather than filtered.
                            var typedObj = objList as List<PartyMstData>;
                            if (typedObj != null)
                            {
                                typedObj = new List<PartyMstData>();
                                List<PartyMstData> list = new List<PartyMstData>();
                                // With advanced filtering the pattern matches the text anywhere
                                // ("%a%"); otherwise only as a prefix ("a%").
                                if (LoginUserOptions.AdvMasterFiltering == true)
                                {
                                    list = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + typedText + "%");
                                }
                                else
                                {
                                    list = lh.GetPartyMstListWithProperties(typeIdList, masterType, typedText + "%");
                                }
                                typedObj = list;
                                senderCB.ItemsSource = typedObj;
                            }
                            else
                            {
                                var typedObjs = objList as List<MstType>;
                                if (typedObjs != null)
                                {
                                    List<MstType> list = new List<MstType>();
                                    if (LoginUserOptions.AdvMasterFiltering == true)
                                    {
                                        list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + typedText + "%");
                                    }
                                    else
                                    {
                                        list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, typedText + "%");
                                    }
                                    typedObjs = list;
                                    senderCB.ItemsSource = typedObjs;
                                }
                                else
                                {
                                    // Branch-wise common master data is the last kind tried. Any
                                    // other list type leaves ItemsSource unchanged.
                                    var typedCommonObj = objList as List<CommonMstData>;
                                    if (typedCommonObj != null)
                                    {
                                        if (branch != null && branch.Id > 0)
                                        {

                                            List<CommonMstData> list = new List<CommonMstData>();
                                            if (LoginUserOptions.AdvMasterFiltering == true)
                                            {
                                                // The 0 passed before the branch Id is a fixed
                                                // argument of the branch-wise lookup; only the
                                                // pattern and branch vary per keystroke.
                                                list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, "%" + typedText + "%", 0, branch.Id);
                                            }
                                            else
                                            {
                                                list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, typedText + "%", 0, branch.Id);
                                            }
                                            typedCommonObj = list;
                                            // Vouchers are filtered again in memory on
                                            // VoucherSeriesText, case-insensitively by current
                                            // culture, and capped at 50 items. Other master types
                                            // show the query result unchanged.
                                            if (masterType.Equals(MasterType.Voucher))
                                                senderCB.ItemsSource = typedCommonObj.Where(x => x.VoucherSeriesText.StartsWith(typedText, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                            else
                                                senderCB.ItemsSource = typedCommonObj;
                                        }
                                    }
                                }
                            }

                            // With no match nothing is set and e.Handled stays false, so the
                            // TextBox inserts the character itself.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering == true)
                                {
                                    // Advanced mode keeps what the user typed, because a
                                    // contains-match need not start with it.
                                    tb.Text = typedText.Trim();
                                }
                                else
                                {
                                    // Prefix mode copies the selected item's display text, so
                                    // typing "a" can turn the box into the full first matching
                                    // name.
                                    tb.Text = senderCB.Text.Trim();
                                }

                                tb.SelectAll();
                                // Selecting from index 1 to the end leaves the typed first
                                // character unselected and highlights the completed tail, so the
                                // next keystroke starts from position 1.
                                tb.Select(1, tb.Text.Length);
                                // tbCurPos is 0 on this path, so the caret lands at 1, right after
                                // the typed character.
                                tb.SelectionStart = tbCurPos + 1;
                                // The text was already written by hand above, so the TextBox must
                                // not insert the character again.
                                e.Handled = true;
                                // Requests the same selection again after the drop-down opens, at
                                // the end of the method.
                                isFirstLetterDeleted = true;
                            }
                        }
                        else//For Non Existing Items with Text length > 1
                        {
                            // typedText is not used again on this path. From here on the key is
                            // built from the existing text and e.Text.
                            typedText = String.Empty;
                            // Caret is inside the text, as after an earlier auto-completion where
                            // the tail after the caret is highlighted.
                            if (tbCurPos < existText.Length)
                            {
                                // Keeps only the text before the caret as the key. Example: "Apple
                                // Traders" with caret at 1 gives "A", and typing "p" searches
                                // "Ap%" (or "%Ap%").
                                var filterText = existText.Remove(tbCurPos);
                                var partyObjs = objList as List<PartyMstData>;
                                if (partyObjs != null)
                                {
                                    partyObjs = new List<PartyMstData>();
                                    List<PartyMstData> list = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering == true)
                                    {
                                        // Same three-way type test and lookups as the
                                        // first-character path, with the text before the caret
                                        // plus the new input as the key.
                                        list = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + filterText + e.Text + "%");
                                    }
                                    else
                                    {
                                        list = lh.GetPartyMstListWithProperties(typeIdList, masterType, filterText + e.Text + "%");
                                    }
                                    partyObjs = list;
                                    senderCB.ItemsSource = partyObjs;
                                }
                                else
                                {
                                    var mstObjs = objList as List<MstType>;
                                    if (mstObjs != null)
                                    {
                                        List<MstType> list = new List<MstType>();
                                        if (LoginUserOptions.AdvMasterFiltering == true)
                                        {
                                            list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + filterText + e.Text + "%");
                                        }
                                        else
                                        {
                                            list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%");
                                        }
                                        mstObjs = list;
                                        senderCB.ItemsSource = mstObjs;
                                    }
                                    else
                                    {
                                        var commonObjs = objList as List<CommonMstData>;
                                        if (commonObjs != null)
                                        {
                                            if (branch != null && branch.Id > 0)
                                            {
                                                List<CommonMstData> list = new List<CommonMstData>();
                                                if (LoginUserOptions.AdvMasterFiltering == true)
                                                {
                                                    list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, "%" + filterText + e.Text + "%", 0, branch.Id);
                                                }
                                                else
                                                {
                                                    list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, filterText + e.Text + "%", 0, branch.Id);
                                                }
                                                commonObjs = list;
                                                // The voucher prefix check uses the same combined
                                                // key as the query, so both filters agree.
                                                if (masterType.Equals(MasterType.Voucher))
                                                    senderCB.ItemsSource = commonObjs.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                                else
                                                    senderCB.ItemsSource = commonObjs;
                                            }
                                        }
                                    }
                                }

                                // A match repeats the auto-complete step, with the highlighted
                                // tail starting one past the old caret.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    // Example: caret at 1, "p" typed, text "Apple Traders": the
                                    // selection runs from 2 to the end, highlighting "ple
                                    // Traders".
                                    tb.Select(tbCurPos + 1, tb.Text.Length);
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                    // A one-character key means the caret was at 0, so this is
                                    // treated like a first character and gets the final
                                    // re-selection from 1.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isFirstLetterDeleted = true;
                                    }

                                }
                                else
                                {
                                    // No match and the caret sits just before the last character.
                                    if (tbCurPos + 1 == existText.Length)
                                    {
                                        // The last character is the one the input would overwrite
                                        // if it were accepted as typed.
                                        string temp = existText[existText.Length - 1].ToString();

                                        // If the input equals that character, e.Handled stays
                                        // false and the TextBox inserts it normally. Otherwise the
                                        // tail is dropped and the text becomes the key.
                                        if (e.Text != temp)
                                        {
                                            // Setting the ComboBox text writes the key into the
                                            // TextBox, so the caret is set afterwards to sit after
                                            // the new character.
                                            senderCB.Text = filterText + e.Text;
                                            tb.SelectionStart = tbCurPos + 1;
                                            e.Handled = true;
                                        }


                                    }
                                    else
                                    {
                                        // Caret further back: the text is cut after one character
                                        // past the caret, so its last character is the one right
                                        // after the caret.
                                        string newText = existText.Remove(tbCurPos + 1);
                                        // Example: "Apple" with caret at 1 gives newText "Ap" and
                                        // temp "p". Typing "p" then falls through to default
                                        // handling, and any other key truncates the text to "A"
                                        // plus the key.
                                        string temp = newText[newText.Length - 1].ToString();
                                        if (temp != e.Text)
                                        {
                                            senderCB.Text = filterText + e.Text;
                                            tb.SelectionStart = tbCurPos + 1;
                                            e.Handled = true;
                                        }


                                    }

                                }

                            }
                            else
                            {
                                // Caret at the end of the text: the whole text plus the new input
                                // is the search key.
                                var partyObjs = objList as List<PartyMstData>;
                                if (partyObjs != null)
                                {
                                    partyObjs = new List<PartyMstData>();
                                    List<PartyMstData> list = new List<PartyMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering == true)
                                    {
                                        // Example: "App" with "l" typed searches "%Appl%" in
                                        // advanced mode and "Appl%" otherwise.
                                        list = lh.GetPartyMstListWithProperties(typeIdList, masterType, "%" + existText + e.Text + "%");
                                    }
                                    else
                                    {
                                        list = lh.GetPartyMstListWithProperties(typeIdList, masterType, existText + e.Text + "%");
                                    }
                                    partyObjs = list;
                                    senderCB.ItemsSource = partyObjs;
                                }
                                else
                                {
                                    var mstObjs = objList as List<MstType>;
                                    if (mstObjs != null)
                                    {
                                        List<MstType> list = new List<MstType>();
                                        if (LoginUserOptions.AdvMasterFiltering == true)
                                        {
                                            list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, "%" + existText + e.Text + "%");
                                        }
                                        else
                                        {
                                            list = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%");
                                        }
                                        mstObjs = list;
                                        senderCB.ItemsSource = mstObjs;
                                    }
                                    else
                                    {
                                        var commonObjs = objList as List<CommonMstData>;
                                        if (commonObjs != null)
                                        {
                                            if (branch != null && branch.Id > 0)
                                            {
                                                List<CommonMstData> list = new List<CommonMstData>();
                                                if (LoginUserOptions.AdvMasterFiltering == true)
                                                {
                                                    list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, "%" + existText + e.Text + "%", 0, branch.Id);
                                                }
                                                else
                                                {
                                                    list = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, existText + e.Text + "%", 0, branch.Id);
                                                }
                                                commonObjs = list;
                                                if (masterType.Equals(MasterType.Voucher))
                                                    senderCB.ItemsSource = commonObjs.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                                else
                                                    senderCB.ItemsSource = commonObjs;
                                            }
                                        }
                                    }
                                }
                                // The caret was at the end, so the highlighted completion starts
                                // right after the new character.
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
                                    tb.Select(tbCurPos + 1, tb.Text.Length);
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // No match: the input is appended by hand and marked handled,
                                    // so the box still shows what was typed even though the list
                                    // is empty.
                                    senderCB.Text = existText + e.Text;
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens after every processed keystroke, even when no search
                        // ran or nothing matched, so the current ItemsSource is visible.
                        senderCB.IsDropDownOpen = true;
                        // Applied after the drop-down is opened, so this is the last selection
                        // change the method makes on a first-character path.
                        if (isFirstLetterDeleted)
                        {
                            tb.Select(1, tb.Text.Length);
                            tb.SelectionStart = 1;
                            isFirstLetterDeleted = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Education variant of the handler above. It accepts only a List&lt;CommonMstData&gt; and
        /// searches by mstType, branch Id, classId and academicYearId. The way it checks the caret
        /// and auto-completes is the same. When no match is found, it always writes the text itself
        /// and marks the key as handled: in advanced mode it writes the typed key, otherwise the
        /// ComboBox's trimmed text. It never leaves a mismatched character to the TextBox.
        /// </summary>
        public void ComboBoxPreviewTextInputForBranchAndClassWiseForEducation(MstTypeId mstType,ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<object> objList, LandevelEnums.MasterType masterType, CommonMstData branch, long classId, long academicYearId)
        {
            // All exceptions are swallowed here as well. A failed lookup leaves e.Handled as it
            // was at the moment of failure.
            try
            {
                    bool isFirstLetterDeleted = false;
                    string typedText = String.Empty;
                    typedText += e.Text;
                    // Without the inner TextBox the method does nothing, and the drop-down is not
                    // opened either.
                    TextBox tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string existText = tb.Text;
                        // Empty-box test as above: a single typed character gives "" here, which
                        // equals existText only while the box is empty.
                        var removeLastTyped = typedText.Remove(typedText.Length - 1);
                        int tbCurPos = tb.SelectionStart;
                        string typedTextss = removeLastTyped.ToString();
                        // First-character path. ItemsSource is replaced only when objList is a
                        // List<CommonMstData>.
                        if ((typedTextss == existText))//For Existing Items with Text length == 1
                        {
                            var typedCommonObj = objList as List<CommonMstData>;
                            if (typedCommonObj != null)
                            {
                                List<CommonMstData> list = new List<CommonMstData>();
                                if (LoginUserOptions.AdvMasterFiltering == true)
                                {
                                // branch.Id, classId and academicYearId go straight to the lookup,
                                // and the query result becomes the whole item list.
                                list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, "%" + typedText + "%", branch.Id, classId, academicYearId);
                            }
                                else
                                {
                                list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, typedText + "%", branch.Id, classId, academicYearId);
                            }
                                typedCommonObj = list;
                                // Vouchers are cut down again to series starting with the typed
                                // text, at most 50.
                                if (masterType.Equals(MasterType.Voucher))
                                    senderCB.ItemsSource = typedCommonObj.Where(x => x.VoucherSeriesText.StartsWith(typedText, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = typedCommonObj;
                            }
                            

                            // No match leaves the input to the TextBox, since e.Handled is not set
                            // on this path.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering == true)
                                {
                                    tb.Text = typedText.Trim();
                                }
                                else
                                {
                                    tb.Text = senderCB.Text.Trim();
                                }

                                tb.SelectAll();
                                tb.Select(1, tb.Text.Length);
                                // tbCurPos is 0 here, so the caret ends up after the first
                                // character, next to the highlighted completion.
                                tb.SelectionStart = tbCurPos + 1;
                                e.Handled = true;
                                isFirstLetterDeleted = true;
                            }
                        }
                        else//For Non Existing Items with Text length > 1
                        {
                            // From here the key is built from the TextBox text and e.Text, not
                            // from typedText.
                            typedText = String.Empty;
                            if (tbCurPos < existText.Length)
                            {
                                // The text before the caret is the part the user has typed.
                                // Anything after it is the highlighted completion from the
                                // previous keystroke.
                                var filterText = existText.Remove(tbCurPos);
                                var commonObjs = objList as List<CommonMstData>;
                                if (commonObjs != null)
                                {
                                    List<CommonMstData> list = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering == true)
                                    {
                                        // Contains-style pattern in advanced mode, prefix pattern
                                        // otherwise, on the text before the caret plus the new
                                        // input.
                                        list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, "%" + filterText + e.Text + "%", branch.Id, classId, academicYearId);
                                    }
                                    else
                                    {
                                    list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, filterText + e.Text + "%", branch.Id, classId, academicYearId);
                                }
                                    commonObjs = list;
                                    if (masterType.Equals(MasterType.Voucher))
                                        senderCB.ItemsSource = commonObjs.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = commonObjs;
                                }

                                // A match selects the first item and highlights everything after
                                // the new character.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectAll();
                                    tb.Select(tbCurPos + 1, tb.Text.Length);
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                    // Caret was at 0, so the final re-selection from index 1 is
                                    // requested, as on the first-character path.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isFirstLetterDeleted = true;
                                    }

                                }
                                else
                                {
                                    // No match, caret just before the last character. Only a key
                                    // that differs from that character is handled here.
                                    if (tbCurPos + 1 == existText.Length)
                                    {
                                        string temp = existText[existText.Length - 1].ToString();

                                        if (e.Text != temp)
                                        {
                                            // Unlike the first handler, the TextBox is written
                                            // directly: the typed key in advanced mode, the
                                            // ComboBox's own trimmed text otherwise.
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                // In prefix mode the box is reset to the ComboBox's
                                                // current text and the key is consumed, so the new
                                                // character does not appear.
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = tbCurPos + 1;
                                            e.Handled = true;
                                        }


                                    }
                                    else
                                    {
                                        // Caret further back: the character right after the caret
                                        // is compared with the input, the same way as in the first
                                        // handler.
                                        string newText = existText.Remove(tbCurPos + 1);
                                        string temp = newText[newText.Length - 1].ToString();
                                        if (temp != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                tb.Text = filterText + e.Text;
                                            }
                                            else
                                            {
                                                tb.Text = senderCB.Text.Trim();
                                            }
                                            tb.SelectionStart = tbCurPos + 1;
                                            e.Handled = true;
                                        }


                                    }

                                }

                            }
                            else
                            {
                                // Caret at the end: the whole text plus the input is the key.
                                var commonObjs = objList as List<CommonMstData>;
                                if (commonObjs != null)
                                {
                                    List<CommonMstData> list = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering == true)
                                    {
                                        list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, "%" + existText + e.Text + "%", branch.Id, classId, academicYearId);
                                    }
                                    else
                                    {
                                    list = GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(mstType, masterType, existText + e.Text + "%", branch.Id, classId, academicYearId);
                                }
                                    commonObjs = list;
                                    if (masterType.Equals(MasterType.Voucher))
                                        senderCB.ItemsSource = commonObjs.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, System.StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = commonObjs;
                                }
                                // A match auto-completes as on the other paths, with the caret one
                                // past its old position.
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
                                    tb.Select(tbCurPos + 1, tb.Text.Length);
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // With no match the key is consumed either way. Advanced mode
                                    // appends the input to the text.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        tb.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        // Prefix mode rewrites the box with the ComboBox's trimmed
                                        // text, so the appended character is not kept.
                                        tb.Text = senderCB.Text.Trim();
                                    }
                                    tb.SelectionStart = tbCurPos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // Opened after every keystroke that reached the TextBox, including those
                        // that found nothing.
                        senderCB.IsDropDownOpen = true;
                        // Last step on a first-character path: the completion after index 1 is
                        // selected again, with the caret at 1.
                        if (isFirstLetterDeleted)
                        {
                            tb.Select(1, tb.Text.Length);
                            tb.SelectionStart = 1;
                            isFirstLetterDeleted = false;
                        }
                    }
                
            }
            catch { }
        }
    }
}
