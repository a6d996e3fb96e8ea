/*
 * Drives the editable master-data combo boxes, which filter their list as the user types. Each
 * combo's Tag carries an FMstColumnPropertiesData that holds the master type group, optional
 * comma-separated group values and the display member. On a typed character or Backspace, the
 * handlers work out the intended text and fetch matches through GetComboboxListByTypeId. They then
 * swap in the result as ItemsSource, select the first item, and rewrite the inner TextBox's text
 * and caret. The event is marked handled, so WPF does not apply the key itself. Enter on key-up
 * copies the selected item's Alias or Name into the box. The struct holds no fields, so all shared
 * state comes from the static LoginUserSession and LoginUserOptions.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.FIMasters.Helpers
{
    public struct FMstComboBoxEvents
    {


        /// <summary>
        /// Simpler filter handler: builds the box text plus the typed character and always queries
        /// through GetMstListByName, never the session cache. It leaves e.Handled alone, so the
        /// character is still inserted by WPF.
        /// </summary>
        internal void combo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox mst_combo = sender as ComboBox;
            if (mst_combo != null)
            {
                if (mst_combo.Tag != null)
                {
                    FMstColumnPropertiesData colData = mst_combo.Tag as FMstColumnPropertiesData;
                    if (colData != null)
                    {
                        // The editable combo's text part is found by searching its visual tree;
                        // before the template is applied there is no TextBox and nothing happens.
                        TextBox mColText = DataGridHelper.GetVisualChild<TextBox>(mst_combo);
                        if (mColText != null)
                        {
                            string currentText = mColText.Text + e.Text;
                            if (!string.IsNullOrEmpty(currentText))
                            {
                                List<CommonMstData> filterList = GetMstListByName(colData, currentText);
                                mst_combo.ItemsSource = filterList;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks one of five sources. If LoginMstGetting is empty, the list comes from
        /// GetMstListByName. Otherwise the session list is filtered by prefix, or by substring when
        /// AdvMasterFiltering is on, and by parent group when GroupValue is set or by type
        /// otherwise. Example: session loaded, AdvMasterFiltering off, GroupValue "12,15" →
        /// GetLogintMastersByGroupValue with prefix matching.
        /// </summary>
        public List<CommonMstData> GetComboboxListByTypeId(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filterList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(LoginUserSession.LoginMstGetting))
            {
                if (!LoginUserOptions.AdvMasterFiltering)
                {
                    if (!string.IsNullOrEmpty(colData.GroupValue))
                        filterList = GetLogintMastersByGroupValue(colData, text);
                    else
                        filterList = GetLoginMasters(colData, text);
                }
                else
                {
                    if (!string.IsNullOrEmpty(colData.GroupValue))
                        filterList = GetContainsLogintMastersByGroupValue(colData, text);
                    else
                        filterList = GetContainsLogintMasters(colData, text);


                }
            }
            else
            {
                filterList = GetMstListByName(colData, text);
            }

            return filterList;


        }

        /// <summary>
        /// Substring search within listed parent groups. Each group value is compared to
        /// ParentId.ToString() as an exact string, so " 15" with a space matches nothing, and
        /// results are appended group by group in list order. A value repeated in GroupValue, such
        /// as "12,12", adds the same masters twice.
        /// </summary>
        private List<CommonMstData> GetContainsLogintMastersByGroupValue(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filterList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
            {
                string[] groupvaluearray = colData.GroupValue.Split(',');
                if (groupvaluearray != null && groupvaluearray.Count() > 0)
                {
                    for (int i = 0; i < groupvaluearray.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                        {
                            // Alias is searched only when DisplayMemberPath is exactly "Alias";
                            // any other value, or none, searches Name. Both sides are lower-cased,
                            // so matching ignores case.
                            if (colData.DisplayMemberPath.Equals("Alias"))
                                filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Alias.ToLower().Contains(text.ToLower())).ToList());
                            else
                                filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Name.ToLower().Contains(text.ToLower())).ToList());
                        }
                        else
                        {
                            filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Name.ToLower().Contains(text.ToLower())).ToList());
                        }
                    }
                }
            }
            return filterList;
        }
        /// <summary>
        /// Substring search by master type. The AccountLedger group is matched directly on TypeId
        /// and honours DisplayMemberPath. Any other group is expanded into its type ids by
        /// GetMstTypeIds and always searched on Name.
        /// </summary>
        private List<CommonMstData> GetContainsLogintMasters(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filterList = new List<CommonMstData>();
            if (colData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.AccountLedger)))
            {
                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                {
                    if (colData.DisplayMemberPath.Equals("Alias"))
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Alias.ToLower().Contains(text.ToLower())).ToList());
                    else
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Name.ToLower().Contains(text.ToLower())).ToList());
                }
                else
                    filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Name.ToLower().Contains(text.ToLower())).ToList());
            }
            else
            {

                // GetMstTypeIds returns the ids as a comma-separated string; each piece is
                // compared to TypeId.ToString(), so the pieces must be plain numbers without
                // spaces.
                string mstTypeIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
                string[] typeids = mstTypeIds.Split(',');
                if (typeids != null && typeids.Count() > 0)
                {
                    for (int i = 0; i < typeids.Count(); i++)
                    {
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.ToString().Equals(typeids[i]) && x.Name.ToLower().ToLower().Contains(text.ToLower())).ToList());
                    }
                }
            }
            return filterList;
        }

        /// <summary>
        /// Same walk as GetContainsLogintMastersByGroupValue, but the typed text must be a prefix
        /// of the Alias or Name rather than appear anywhere in it.
        /// </summary>
        private List<CommonMstData> GetLogintMastersByGroupValue(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filterList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
            {
                string[] groupvaluearray = colData.GroupValue.Split(',');
                if (groupvaluearray != null && groupvaluearray.Count() > 0)
                {
                    for (int i = 0; i < groupvaluearray.Count(); i++)
                    {
                        if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                        {
                            if (colData.DisplayMemberPath.Equals("Alias"))
                                filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Alias.ToLower().StartsWith(text.ToLower())).ToList());
                            else
                                filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Name.ToLower().StartsWith(text.ToLower())).ToList());
                        }
                        else
                        {
                            filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.ParentId.ToString().Equals(groupvaluearray[i]) && x.Name.ToLower().StartsWith(text.ToLower())).ToList());
                        }
                    }
                }
            }
            return filterList;
        }


        /// <summary>
        /// Prefix counterpart of GetContainsLogintMasters, with the same AccountLedger special case
        /// and the same Name-only search for other groups.
        /// </summary>
        private List<CommonMstData> GetLoginMasters(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> filterList = new List<CommonMstData>();
            if (colData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.AccountLedger)))
            {
                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                {
                    if (colData.DisplayMemberPath.Equals("Alias"))
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Alias.ToLower().StartsWith(text.ToLower())).ToList());
                    else
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Name.ToLower().StartsWith(text.ToLower())).ToList());
                }
                else
                    filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.AccountLedger)) && x.Name.ToLower().StartsWith(text.ToLower())).ToList());
            }
            else
            {

                string mstTypeIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
                string[] typeids = mstTypeIds.Split(',');
                if (typeids != null && typeids.Count() > 0)
                {
                    for (int i = 0; i < typeids.Count(); i++)
                    {
                        filterList.AddRange(LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.ToString().Equals(typeids[i]) && x.Name.ToLower().ToLower().StartsWith(text.ToLower())).ToList());
                    }
                }
            }
            return filterList;
        }



        /// <summary>
        /// Main type-ahead handler. It computes the text the keystroke would produce, filters with
        /// it, and writes either the typed text (AdvMasterFiltering) or the first match's text
        /// (auto-complete) back into the box. Any exception is caught and ignored, which leaves the
        /// event as it stood at that point.
        /// </summary>
        public void CustomComboPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                ComboBox mstCombo = sender as ComboBox;

                if (mstCombo != null)
                {
                    // Without a usable Tag, a blank column description is used; lookups that need
                    // its MstTypeGroup then throw and end in the catch below.
                    FMstColumnPropertiesData colData = new FMstColumnPropertiesData();
                    if (mstCombo.Tag != null && mstCombo.Tag is FMstColumnPropertiesData)
                        colData = mstCombo.Tag as FMstColumnPropertiesData;

                    // Enter is not filtered here; CustomComboPreviewKeyUP handles it.
                    if (e.Text != "\r")
                    {
                        Boolean backspacepressed = false;
                        string currentText = string.Empty;
                        // currentText starts as just the new character, not the box text.
                        currentText += e.Text;
                        TextBox mColText = DataGridHelper.GetVisualChild<TextBox>(mstCombo);
                        if (mColText != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string oldText = mColText.Text;
                            // For a single typed character this leaves an empty string, so the
                            // next branch runs only when the box is empty. Example: typing "r"
                            // into an empty box gives "" == "" and filters by "r".
                            string oldTextwithoutlastword = currentText.Remove(currentText.Length - 1).ToString();
                            int curIndex = mColText.SelectionStart;

                            //normal typing
                            if (oldTextwithoutlastword == oldText)
                            {

                                //filter the combo items
                                List<CommonMstData> filterList = GetComboboxListByTypeId(colData, currentText);
                                mstCombo.ItemsSource = filterList;
                                if (mstCombo.HasItems)
                                {
                                    // The first match is selected; without auto-complete mode, the
                                    // box then shows that item's text, e.g. "r" becomes "Rent".
                                    mstCombo.SelectedIndex = 0;

                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        mColText.Text = currentText.Trim();
                                    }
                                    else
                                    {
                                        mColText.Text = mstCombo.Text.Trim();
                                    }
                                    mColText.SelectAll();
                                    mColText.Select(1, mColText.Text.Length);
                                    mColText.SelectionStart = curIndex + 1;
                                    e.Handled = true;
                                    // Despite its name, the flag here only asks the final step to
                                    // put the caret after the first character.
                                    backspacepressed = true;
                                }
                            }
                            else
                            {
                                currentText = string.Empty;
                                // The caret is inside the text, typically at the start of an
                                // auto-completed tail. Example: "Rent" with "ent" selected has the
                                // caret at 1, so typing "o" keeps "R" and filters by "Ro".
                                if (curIndex < oldText.Length)
                                {
                                    string manualTypedText = oldText.Remove(curIndex);


                                    //filter the combo items
                                    List<CommonMstData> filterList = GetComboboxListByTypeId(colData, manualTypedText + e.Text);
                                    mstCombo.ItemsSource = filterList;
                                    if (mstCombo.HasItems)
                                    {
                                        mstCombo.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            mColText.Text = manualTypedText + e.Text;
                                        }
                                        else
                                        {
                                            mColText.Text = mstCombo.Text.Trim();
                                        }
                                        mColText.SelectAll();
                                        // Everything after the newly typed character is selected,
                                        // so the next keystroke replaces the suggested tail.
                                        mColText.Select(curIndex + 1, mColText.Text.Length);
                                        mColText.SelectionStart = curIndex + 1;
                                        e.Handled = true;
                                        if ((manualTypedText + e.Text).Length == 1)
                                        {
                                            backspacepressed = true;
                                        }
                                    }
                                    else if (curIndex + 1 == oldText.Length)
                                    {
                                        string currentChar = oldText[oldText.Length - 1].ToString();
                                        if (e.Text != currentChar)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                mColText.Text = manualTypedText + e.Text;
                                            }
                                            else
                                            {
                                                mColText.Text = mstCombo.Text.Trim();
                                            }
                                            mColText.SelectionStart = curIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // No match with the caret further left: the character at
                                        // the caret, oldText[curIndex], is compared the same way.
                                        string oldtext = oldText.Remove(curIndex + 1);
                                        string currentChar = oldtext[oldtext.Length - 1].ToString();
                                        if (currentChar != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                mColText.Text = manualTypedText + e.Text;
                                            }
                                            else
                                            {
                                                mColText.Text = mstCombo.Text.Trim();
                                            }
                                            mColText.SelectionStart = curIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                                else
                                {
                                    //filter the combo items
                                    List<CommonMstData> filterList = GetComboboxListByTypeId(colData, oldText + e.Text);
                                    mstCombo.ItemsSource = filterList;
                                    if (mstCombo.HasItems)
                                    {
                                        // Going through -1 makes choosing index 0 a real selection
                                        // change even when item 0 was already selected.
                                        mstCombo.SelectedIndex = -1;
                                        mstCombo.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            mColText.Text = oldText + e.Text;
                                        }
                                        else
                                        {
                                            mColText.Text = mstCombo.Text.Trim();
                                        }
                                        mColText.SelectAll();
                                        mColText.Select(curIndex + 1, mColText.Text.Length);
                                        mColText.SelectionStart = curIndex + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // Even with no matches the key is swallowed. Without
                                        // auto-complete mode, the box shows the combo's own Text,
                                        // so the typed character may not appear.
                                        if (LoginUserOptions.AdvMasterFiltering)
                                        {
                                            mColText.Text = oldText + e.Text;
                                        }
                                        else
                                        {
                                            mColText.Text = mstCombo.Text.Trim();
                                        }
                                        mColText.SelectionStart = curIndex + 1;
                                        e.Handled = true;
                                    }
                                }

                            }

                            // The drop-down is opened after every handled or unhandled character
                            // so the filtered list stays visible.
                            mstCombo.IsDropDownOpen = true;
                            if (backspacepressed)
                            {
                                mColText.Select(1, mColText.Text.Length);
                                mColText.SelectionStart = 1;
                                backspacepressed = false;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Backspace recomputes the filter. With a selection, the text is cut at the caret, which
        /// is usually the auto-completed tail. Without one, the character before the caret is dropped.
        /// </summary>
        public void CustomComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Back)
                {
                    ComboBox mstCombo = sender as ComboBox;
                    if (mstCombo != null)
                    {
                        FMstColumnPropertiesData colData = new FMstColumnPropertiesData();
                        if (mstCombo.Tag != null && mstCombo.Tag is FMstColumnPropertiesData)
                            colData = mstCombo.Tag as FMstColumnPropertiesData;

                        TextBox mColText = DataGridHelper.GetVisualChild<TextBox>(mstCombo);

                        string oldText = mColText.Text;
                        int curIndex = mColText.SelectionStart;
                        if (mColText != null)
                        {

                            if (!string.IsNullOrEmpty(mColText.SelectedText))
                            {
                                if (curIndex > 0)
                                {
                                    // Example: "Rent" with "ent" selected and the caret at 1
                                    // becomes "R"; with a selection starting at 0 the box is
                                    // emptied.
                                    oldText = oldText.Remove((curIndex)).ToString();
                                }
                                else
                                    oldText = string.Empty;
                            }
                            else
                            {
                                // The character before the caret is removed; at the start the
                                // text stays as it is.
                                oldText = curIndex > 0 ? oldText.Remove(curIndex - 1, 1) : oldText;
                            }

                           
                            

                            //filter the combo items
                            List<CommonMstData> filterList = GetComboboxListByTypeId(colData, oldText);
                            // e.Handled is set on both paths below, so WPF's own Backspace never
                            // runs; this method is the only deletion. The caret is placed from
                            // curIndex, which was read before the text was shortened.
                            if (filterList != null)
                                mstCombo.ItemsSource = filterList;
                            if (mstCombo.HasItems)
                            {
                                // Same -1 then 0 step as in the typing handler, so the first match
                                // counts as a fresh selection.
                                mstCombo.SelectedIndex = -1;
                                mstCombo.SelectedIndex = 0;
                                mColText.Text = oldText;
                                mColText.SelectAll();
                                mColText.Select(curIndex + 1, mColText.Text.Length);
                                mColText.SelectionStart = curIndex+1;
                                e.Handled = true;
                            }
                            else
                            {
                                // With no matches, the shortened text is written through the
                                // combo's Text instead of the inner TextBox.
                                mstCombo.Text = oldText;
                                mColText.SelectionStart = curIndex + 1;
                                e.Handled = true;
                            }

                            mstCombo.IsDropDownOpen = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Only Enter is acted on. The selected index read at key-up is reapplied, and the box
        /// shows that item's Alias or Name, trimmed and fully selected. If the selected value is
        /// not a CommonMstData, the text becomes empty.
        /// </summary>
        public void CustomComboPreviewKeyUP(object sender, KeyEventArgs e)
        {
            try
            {
                ComboBox mstCombo = sender as ComboBox;
                if (mstCombo != null)
                {
                    switch (e.Key)
                    {
                        case Key.Return:
                            int selectedIndex = 0;
                            string selectedText = string.Empty;
                            selectedIndex = mstCombo.SelectedIndex;

                            FMstColumnPropertiesData colData = new FMstColumnPropertiesData();
                            if (mstCombo.Tag != null && mstCombo.Tag is FMstColumnPropertiesData)
                                colData = mstCombo.Tag as FMstColumnPropertiesData;

                            CommonMstData tmpCommMstData = mstCombo.SelectedValue as CommonMstData;
                            if (tmpCommMstData != null)
                            {
                                // The same rule as the filters applies here: Alias only when
                                // DisplayMemberPath is exactly "Alias", otherwise Name.
                                if (!string.IsNullOrEmpty(colData.DisplayMemberPath))
                                {
                                    if (colData.DisplayMemberPath.Equals("Alias"))
                                        selectedText = tmpCommMstData.Alias;
                                    else
                                        selectedText = tmpCommMstData.Name;
                                }
                                else
                                    selectedText = tmpCommMstData.Name;
                            }
                            TextBox mColText = DataGridHelper.GetVisualChild<TextBox>(mstCombo);
                            if (mColText != null)
                            {
                                mstCombo.SelectedIndex = selectedIndex;
                                mColText.Text = selectedText.Trim();
                                mColText.SelectAll();
                            }
                            break;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Filter path used when no session master list is loaded, and always by
        /// combo_PreviewTextInput. The type group is expanded into its type ids, and the query goes
        /// to FIControlEvents, by config group value when GroupValue is set and otherwise by type
        /// id. DisplayMemberPath is passed through. An empty id list returns an empty list without
        /// querying.
        /// </summary>
        public List<CommonMstData> GetMstListByName(FMstColumnPropertiesData colData, string text)
        {
            List<CommonMstData> mstList = new List<CommonMstData>();
            string mstTypeIds = new LandevelTransHelper().GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));
            if (!string.IsNullOrEmpty(mstTypeIds))
            {
                if (!string.IsNullOrEmpty(colData.GroupValue))
                {
                    mstList = new FIControlEvents().GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, mstTypeIds, text, colData.DisplayMemberPath);
                }
                else
                {
                    mstList = new FIControlEvents().GetAllCommonMstDataByTypeId(mstTypeIds, text, colData.DisplayMemberPath);
                }
            }
            return mstList;

        }



    }
}
