using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor;
using Constants = TalleTor.Constants;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// This is a type-ahead handler for a combo box's preview text input, filtered by branch.
        /// Each key press runs a fresh query whose pattern is built from the text and the caret
        /// position. The pattern is a prefix match ("abc%") or, with AdvMasterFiltering, a contains
        /// match ("%abc%"). objList is only checked for its type: when it is not a
        /// List&lt;CommonMstData&gt;, ItemsSource is left unchanged. Any exception is swallowed, so
        /// the key press is then neither filtered nor marked handled.
        /// </summary>
        public void ComboBoxPreviewTextInputForBranchWiseForEducation(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, IEnumerable<Object> objList, TalleTor.LandevelEnums.MasterType masterType, PrivoLia.CommonMstData branch)
        {
            try
            {
                // Enter is excluded so that committing a selection is not treated as search text.
                if (e.Text != "\r")
                {
                    bool isFirstSelection = false;
                    String text = String.Empty;
                    text += e.Text;
                    System.Windows.Controls.TextBox txtBox = DataGridHelper.GetVisualChild<System.Windows.Controls.TextBox>(senderCB);
                    if (txtBox != null && !String.IsNullOrEmpty(e.Text))
                    {
                        String existText = txtBox.Text;
                        // text holds only e.Text, so this is e.Text minus its last character; for
                        // a single typed character it is empty. The prefix branch below is
                        // therefore taken only when the text box is still empty. For example,
                        // typing "a" into an empty box gives "" == "".
                        String excpetLastInputWordListTxt = text.Remove(text.Length - 1).ToString();

                        int curPos = txtBox.SelectionStart;

                        // exist text another char and last added char and preiview source not equal and cleft position < exist text length and c
                        if (excpetLastInputWordListTxt == existText)
                        {
                            //Get Master Filter List
                            List<PrivoLia.CommonMstData> objListFilter = objList as List<PrivoLia.CommonMstData>;
                            if (objListFilter != null)
                            {
                                List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, "%" + text + "%", branch.Id);
                                }
                                else
                                {
                                    newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, text + "%", branch.Id);
                                }
                                objListFilter = newCommonMstData;
                                // Voucher series are filtered again on the client by a
                                // case-insensitive prefix, even in contains mode, and capped at 50
                                // items. Take after ToList yields a deferred sequence over the
                                // materialized list.
                                if (masterType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                    senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = objListFilter;
                            }

                            // Check whether the listbox contains any item after filteration
                            if (senderCB.HasItems)
                            {
                                // Selecting the first item makes senderCB.Text that item's text,
                                // which the non-advanced branch copies into the box.
                                senderCB.SelectedIndex = 0; // To get selection with the match
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    // In advanced mode the box keeps what the user typed, because
                                    // a contains match need not start with it. Otherwise the
                                    // matched item's text replaces the input.
                                    txtBox.Text = text.Trim();
                                }
                                else
                                {
                                    txtBox.Text = senderCB.Text.Trim();
                                }
                                txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                // curPos is 0 here because the box was empty, so the caret lands
                                // at 1, just after the typed character.
                                txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                // The text was already written above, so handling the event stops
                                // the typed character from being inserted a second time.
                                e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                isFirstSelection = true;
                            }
                        }

                        // Dynamic filter except front
                        else
                        {
                            // Clear old Text
                            text = String.Empty;

                            // cleft position < exist text length
                            if (curPos < existText.Length)
                            {
                                // Search only inside matches
                                string filterText = existText.Remove(curPos);

                                List<PrivoLia.CommonMstData> objListFilter = objList as List<PrivoLia.CommonMstData>;
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, "%" + filterText + e.Text + "%", branch.Id);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, filterText + e.Text + "%", branch.Id);
                                    }
                                    objListFilter = newCommonMstData ;
                                    if (masterType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                    // Only a one-character search text triggers the final caret
                                    // reset.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isFirstSelection = true;
                                    }
                                }
                                // cleft position same existText Ends
                                else if ((curPos + 1) == existText.Length)
                                {
                                    String existTxtIngnFlTxt = existText[existText.Length - 1].ToString();
                                    // This compares the typed character with the last character of
                                    // the existing text. When they are equal the event stays
                                    // unhandled.
                                    if (e.Text != existTxtIngnFlTxt)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        // Nothing matched, so the text is written directly and the
                                        // caret is moved past the typed character.
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }

                                //Cleft position in middle (1st part try to filter with applied edited word)
                                else
                                {
                                    // removing last char
                                    string lastIgnoredText = existText.Remove(curPos + 1);
                                    String next = lastIgnoredText[lastIgnoredText.Length - 1].ToString();
                                    // If the typed character equals the one already after the
                                    // caret, the event is left unhandled and the default input
                                    // applies.
                                    if (next != e.Text)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        // Nothing matched, so the text is written directly and the
                                        // caret is moved past the typed character.
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }
                            }

                            // Search inside all items
                            else
                            {
                                List<PrivoLia.CommonMstData> objListFilter = objList as List<PrivoLia.CommonMstData>;
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        // The caret is at or past the end, so the whole existing
                                        // text plus the typed character forms the search. For
                                        // example, "AB" plus "c" gives "ABc%".
                                        newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, "%" + existText + e.Text + "%", branch.Id);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(mstType, masterType, existText + e.Text + "%", branch.Id);
                                    }
                                    objListFilter = newCommonMstData;
                                    if (masterType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                }
                                else
                                {
                                    // Even with no matches the typed text is kept, so values
                                    // outside the list can still be entered. In non-advanced mode
                                    // the combo box text is used instead.
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectionStart = curPos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The list is opened after every non-Enter key press that reaches here,
                        // whether or not anything matched.
                        senderCB.IsDropDownOpen = true;
                        // This runs after IsDropDownOpen is set, so its selection and caret
                        // position are the last ones applied. It only happens when the first
                        // character went into an empty box, or when the text before the caret plus
                        // the new character is one character long. The caret then ends at 1.
                        if (isFirstSelection)
                        {
                            txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                            txtBox.SelectionStart = 1; // Move caret next index. By default en End Index
                            isFirstSelection = false;
                        }
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// This is the same type-ahead flow as the branch-wise handler, but results come from
        /// GetItemMstDataListByCommonMstDataFormat, limited by parentsIdList. The filter list is
        /// created here, so the fetch always runs and does not depend on any caller list.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, TalleTor.LandevelEnums.MasterType productType, List<long> parentsIdList)
        {
            try
            {
                if (e.Text != "\r")
                {
                    bool isFirstSelection = false;
                    String text = String.Empty;
                    text += e.Text;
                    System.Windows.Controls.TextBox txtBox = DataGridHelper.GetVisualChild<System.Windows.Controls.TextBox>(senderCB);
                    if (txtBox != null && !String.IsNullOrEmpty(e.Text))
                    {
                        String existText = txtBox.Text;
                        String excpetLastInputWordListTxt = text.Remove(text.Length - 1).ToString();

                        int curPos = txtBox.SelectionStart;

                        // exist text another char and last added char and preiview source not equal and cleft position < exist text length and c
                        if (excpetLastInputWordListTxt == existText)
                        {
                            //Get Master Filter List
                            List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                            // objListFilter was just created, so this check is always true.
                            if (objListFilter != null)
                            {
                                List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    // The item lookup is narrowed by parentsIdList.
                                    newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + text + "%", parentsIdList);
                                }
                                else
                                {
                                    newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, text + "%", parentsIdList);
                                }
                                objListFilter = newCommonMstData;
                                if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                    senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = objListFilter;
                            }

                            // Check whether the listbox contains any item after filteration
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0; // To get selection with the match
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    txtBox.Text = text.Trim();
                                }
                                else
                                {
                                    txtBox.Text = senderCB.Text.Trim();
                                }
                                txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                isFirstSelection = true;
                            }
                        }

                        // Dynamic filter except front
                        else
                        {
                            // Clear old Text
                            text = String.Empty;

                            // cleft position < exist text length
                            if (curPos < existText.Length)
                            {
                                // Search only inside matches
                                string filterText = existText.Remove(curPos);

                                List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentsIdList);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterText + e.Text + "%",parentsIdList);
                                    }
                                    objListFilter = newCommonMstData;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isFirstSelection = true;
                                    }
                                }
                                // cleft position same existText Ends
                                else if ((curPos + 1) == existText.Length)
                                {
                                    String existTxtIngnFlTxt = existText[existText.Length - 1].ToString();
                                    if (e.Text != existTxtIngnFlTxt)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }

                                //Cleft position in middle (1st part try to filter with applied edited word)
                                else
                                {
                                    // removing last char
                                    string lastIgnoredText = existText.Remove(curPos + 1);
                                    String next = lastIgnoredText[lastIgnoredText.Length - 1].ToString();
                                    if (next != e.Text)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }
                            }

                            // Search inside all items
                            else
                            {
                                // The same end-of-text search as in the branch-wise handler,
                                // fetched through the item lookup.
                                List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentsIdList);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, existText + e.Text + "%", parentsIdList);
                                    }
                                    objListFilter = newCommonMstData;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                }
                                else
                                {
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectionStart = curPos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        senderCB.IsDropDownOpen = true;
                        // This is the same final caret placement as in the branch-wise handler,
                        // applied after the drop-down is opened.
                        if (isFirstSelection)
                        {
                            txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                            txtBox.SelectionStart = 1; // Move caret next index. By default en End Index
                            isFirstSelection = false;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// This overload takes a list of type ids instead of a single MstTypeId. The steps are
        /// otherwise identical to the single-type version.
        /// </summary>
        public void MasterComboBoxPreviewTextInputNewForAuto(List<int> mstType, System.Windows.Controls.ComboBox senderCB, System.Windows.Input.TextCompositionEventArgs e, TalleTor.LandevelEnums.MasterType productType, List<long> parentsIdList)
        {
            try
            {
                if (e.Text != "\r")
                {
                    bool isFirstSelection = false;
                    String text = String.Empty;
                    text += e.Text;
                    System.Windows.Controls.TextBox txtBox = DataGridHelper.GetVisualChild<System.Windows.Controls.TextBox>(senderCB);
                    if (txtBox != null && !String.IsNullOrEmpty(e.Text))
                    {
                        String existText = txtBox.Text;
                        String excpetLastInputWordListTxt = text.Remove(text.Length - 1).ToString();

                        int curPos = txtBox.SelectionStart;

                        // exist text another char and last added char and preiview source not equal and cleft position < exist text length and c
                        if (excpetLastInputWordListTxt == existText)
                        {
                            //Get Master Filter List
                            List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                            if (objListFilter != null)
                            {
                                List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    // The list of type ids is passed through to the item lookup.
                                    newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + text + "%", parentsIdList);
                                }
                                else
                                {
                                    newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, text + "%", parentsIdList);
                                }
                                objListFilter = newCommonMstData;
                                if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                    senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = objListFilter;
                            }

                            // Check whether the listbox contains any item after filteration
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0; // To get selection with the match
                                if (Constants.LoginUserOptions.AdvMasterFiltering)
                                {
                                    txtBox.Text = text.Trim();
                                }
                                else
                                {
                                    txtBox.Text = senderCB.Text.Trim();
                                }
                                txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                isFirstSelection = true;
                            }
                        }

                        // Dynamic filter except front
                        else
                        {
                            // Clear old Text
                            text = String.Empty;

                            // cleft position < exist text length
                            if (curPos < existText.Length)
                            {
                                // Search only inside matches
                                string filterText = existText.Remove(curPos);

                                List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + filterText + e.Text + "%", parentsIdList);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, filterText + e.Text + "%", parentsIdList);
                                    }
                                    objListFilter = newCommonMstData;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = filterText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        isFirstSelection = true;
                                    }
                                }
                                // cleft position same existText Ends
                                else if ((curPos + 1) == existText.Length)
                                {
                                    String existTxtIngnFlTxt = existText[existText.Length - 1].ToString();
                                    if (e.Text != existTxtIngnFlTxt)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }

                                //Cleft position in middle (1st part try to filter with applied edited word)
                                else
                                {
                                    // removing last char
                                    string lastIgnoredText = existText.Remove(curPos + 1);
                                    String next = lastIgnoredText[lastIgnoredText.Length - 1].ToString();
                                    if (next != e.Text)
                                    {
                                        if (Constants.LoginUserOptions.AdvMasterFiltering)
                                        {
                                            txtBox.Text = filterText + e.Text;
                                        }
                                        else
                                        {
                                            txtBox.Text = senderCB.Text.Trim();
                                        }
                                        txtBox.SelectionStart = curPos + 1;
                                        e.Handled = true;
                                    }
                                }
                            }

                            // Search inside all items
                            else
                            {
                                List<PrivoLia.CommonMstData> objListFilter = new List<PrivoLia.CommonMstData>();
                                if (objListFilter != null)
                                {
                                    List<PrivoLia.CommonMstData> newCommonMstData = new List<PrivoLia.CommonMstData>();
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, "%" + existText + e.Text + "%", parentsIdList);
                                    }
                                    else
                                    {
                                        newCommonMstData = GetItemMstDataListByCommonMstDataFormat(mstType, productType, existText + e.Text + "%", parentsIdList);
                                    }
                                    objListFilter = newCommonMstData;
                                    if (productType.Equals(TalleTor.LandevelEnums.MasterType.VoucherSeries))
                                        senderCB.ItemsSource = objListFilter.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = objListFilter;
                                }

                                // Check whether the listbox contains any item after filteration
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0; // To get selection with the match
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectAll();// We have to select all because, the above line will return a case insensetive match. In case if 'a' is typed it will select 'A' and from next key press by default the 'Shift' key will be assumed as pressed. So we need to select all.
                                    txtBox.Select(curPos + 1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                                    txtBox.SelectionStart = curPos + 1; // Move caret next index. By default en End Index
                                    e.Handled = true; // Mark as handled for preventing causing carete move to last index in textbox by some native commands
                                }
                                else
                                {
                                    if (Constants.LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txtBox.Text = existText + e.Text;
                                    }
                                    else
                                    {
                                        txtBox.Text = senderCB.Text.Trim();
                                    }
                                    txtBox.SelectionStart = curPos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        senderCB.IsDropDownOpen = true;
                        // This is the same final caret placement as in the branch-wise handler,
                        // applied after the drop-down is opened.
                        if (isFirstSelection)
                        {
                            txtBox.Select(1, txtBox.Text.Length); // To get a Case insensetive effect with selection since at first match 'A' will be resulted instead of 'a'
                            txtBox.SelectionStart = 1; // Move caret next index. By default en End Index
                            isFirstSelection = false;
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
