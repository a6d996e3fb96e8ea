/*
 * Narrows an editable ComboBox's list as the user types and auto-completes the text with the first
 * match. For each typed character the method works out the prefix that would result from the caret
 * position and the current text. It fetches candidates for that prefix from a source chosen by the
 * runtime list type of objList, filters them again with a case-insensitive StartsWith, and binds
 * at most 50 of them. When something matches, it selects the first entry, writes its text into the
 * inner TextBox and highlights the completed tail. It marks the event handled so the character is
 * not inserted a second time.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Receives TextCompositionEventArgs, so setting e.Handled stops the control from inserting
        /// the typed text itself. typeIdList, masterType and branch shape the query, while objList
        /// is used only for its runtime type.
        /// </summary>
        private void PartyComboBoxPreviewTextInputForBranchWise(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, MasterType masterType, CommonMstData branch)
        {
            try
            {
                // Enter arrives as "\r" and is skipped entirely, so the default Enter handling
                // runs unchanged.
                if (e.Text != "\r")
                {
                    // Cond marks the cases where the resulting prefix is exactly one character; it
                    // triggers the selection reset at the end of the method.
                    bool Cond = false;
                    String MsgText = string.Empty;
                    MsgText += e.Text;
                    // The inner TextBox is looked up in the ComboBox's visual tree; if it is not
                    // found, nothing below runs.
                    TextBox Tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (Tb != null && !string.IsNullOrEmpty(e.Text))
                    {
                        String ExistText = Tb.Text;
                        // SubString is the typed text without its last character. For a single
                        // typed character that leaves no text, so the first branch runs only while
                        // the box holds nothing yet, which is the first-keystroke case.
                        string SubString = MsgText.Remove(MsgText.Length - 1).ToString();
                        // Pos is the caret position before the character is inserted; all later
                        // selection and caret arithmetic is relative to it.
                        int Pos = Tb.SelectionStart;

                        if (SubString == ExistText)
                        {
                            // If objList is none of the three list types, no data is fetched and
                            // ItemsSource keeps its previous value.
                            if (objList as List<PartyMstData> != null)
                            {
                                List<PartyMstData> PartyMstDataList = new List<PartyMstData>();
                                // The prefix is passed with a trailing "%". The results are then
                                // re-filtered locally with a culture-aware, case-insensitive
                                // StartsWith and cut to 50 entries.
                                List<PartyMstData> partyMstDataList = lh.GetPartyMstListWithProperties(typeIdList, masterType, MsgText + "%");
                                PartyMstDataList = partyMstDataList;
                                senderCB.ItemsSource = PartyMstDataList.ToList().Where(x => x.BaseData.Name.StartsWith(MsgText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList as List<MstType> != null)
                            {
                                List<MstType> MstTypeDataList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, MsgText + "%", 0);
                                senderCB.ItemsSource = MstTypeDataList.ToList().Where(x => x.Name.StartsWith(MsgText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (objList as List<CommonMstData> != null)
                            {
                                // Without a branch whose Id is above zero, nothing is fetched and
                                // the previous ItemsSource stays bound.
                                if (branch != null && branch.Id > 0)
                                {
                                    // branch.Id is passed to the fetch as well, unlike the two
                                    // other sources.
                                    List<CommonMstData> CommonMstDataList = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, MsgText + "%", 0, branch.Id);
                                    // Voucher series entries are matched on VoucherSeriesText;
                                    // every other master type is matched on Name.
                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.VoucherSeriesText.StartsWith(MsgText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.Name.StartsWith(MsgText, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                            }

                            // HasItems reflects the newly bound ItemsSource, so this tests whether
                            // any candidate matched the prefix.
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                // The trimmed text of the first match replaces the box text.
                                Tb.Text = senderCB.Text.Trim();
                                Tb.SelectAll();
                                // Highlights everything after the first character, so the next
                                // keystroke overwrites the suggested tail.
                                Tb.Select(1, Tb.Text.Length);
                                Tb.SelectionStart = Pos + 1;
                                // The typed character is already part of the match text, so
                                // handling the event keeps it from being inserted again.
                                e.Handled = true;
                                Cond = true;
                            }
                        }
                        else
                        {
                            // MsgText is not read again after this point.
                            MsgText = string.Empty;
                            // The caret lies inside the text, for example after a previous
                            // completion left the tail selected.
                            if (Pos < ExistText.Length)
                            {
                                // Example: the box shows "Alpha Traders" with the caret at 2 and
                                // the user types "p". FilterText becomes "Al" and the prefix
                                // "Alp"; text after the caret is ignored.
                                string FilterText = ExistText.Remove(Pos);
                                if (objList as List<PartyMstData> != null)
                                {
                                    List<PartyMstData> PartyMstDataList = new List<PartyMstData>();
                                    List<PartyMstData> partyMstDataList = lh.GetPartyMstListWithProperties(typeIdList, masterType, FilterText + e.Text + "%");
                                    PartyMstDataList = partyMstDataList;
                                    senderCB.ItemsSource = PartyMstDataList.ToList().Where(x => x.BaseData.Name.StartsWith(FilterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList as List<MstType> != null)
                                {
                                    List<MstType> MstTypeDataList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, FilterText + e.Text + "%", 0);
                                    senderCB.ItemsSource = MstTypeDataList.ToList().Where(x => x.Name.StartsWith(FilterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList as List<CommonMstData> != null)
                                {
                                    if (branch != null && branch.Id > 0)
                                    {
                                        List<CommonMstData> CommonMstDataList = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, FilterText + e.Text + "%", 0, branch.Id);
                                        if (masterType.Equals(MasterType.VoucherSeries))
                                            senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.VoucherSeriesText.StartsWith(FilterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        else
                                            senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.Name.StartsWith(FilterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                }

                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    Tb.Text = senderCB.Text.Trim();
                                    Tb.SelectAll();
                                    // Selecting from just after the typed character to the end
                                    // highlights only the auto-completed tail.
                                    Tb.Select(Pos + 1, Tb.Text.Length);
                                    Tb.SelectionStart = Pos + 1;
                                    e.Handled = true;
                                    // With Pos 0 the prefix has one character, so it gets the same
                                    // final selection reset as the first-keystroke case.
                                    if ((FilterText + e.Text).Length == 1)
                                    {
                                        Cond = true;
                                    }
                                }
                                else
                                {
                                    // No match, and the caret sits just before the last character
                                    // of the existing text.
                                    if (Pos + 1 == ExistText.Length)
                                    {
                                        String str = ExistText[ExistText.Length - 1].ToString();
                                        // If the typed character differs from the one it would
                                        // replace, the text is cut to the prefix and the caret is
                                        // put after it. If it is the same, the event stays
                                        // unhandled and the control inserts the character
                                        // normally.
                                        if (e.Text != str)
                                        {
                                            senderCB.Text = FilterText + e.Text;
                                            Tb.SelectionStart = Pos + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // SS ends with the character right after the caret.
                                        // Example: text "Alpha" with Pos 1 gives SS "Al" and
                                        // SubStr "l".
                                        string SS = ExistText.Remove(Pos + 1);
                                        string SubStr = SS[SS.Length - 1].ToString();
                                        // As above, only a differing character truncates the text.
                                        // A matching one passes through to default handling.
                                        if (SubStr != e.Text)
                                        {
                                            senderCB.Text = FilterText + e.Text;
                                            Tb.SelectionStart = Pos + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The caret is at the end, so the prefix is the whole existing
                                // text plus the typed character.
                                if (objList as List<PartyMstData> != null)
                                {
                                    List<PartyMstData> PartyMstDataList = new List<PartyMstData>();
                                    List<PartyMstData> partyMstDataList = lh.GetPartyMstListWithProperties(typeIdList, masterType, ExistText + e.Text + "%");
                                    PartyMstDataList = partyMstDataList;
                                    senderCB.ItemsSource = PartyMstDataList.ToList().Where(x => x.BaseData.Name.StartsWith(ExistText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList as List<MstType> != null)
                                {
                                    List<MstType> MstTypeDataList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, ExistText + e.Text + "%", 0);
                                    senderCB.ItemsSource = MstTypeDataList.ToList().Where(x => x.Name.StartsWith(ExistText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (objList as List<CommonMstData> != null)
                                {
                                    if (branch != null && branch.Id > 0)
                                    {
                                        List<CommonMstData> CommonMstDataList = GetItemMstDataListByCommonMstDataFormatForBranchWise(typeIdList, masterType, ExistText + e.Text + "%", 0, branch.Id);
                                        if (masterType.Equals(MasterType.VoucherSeries))
                                            senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.VoucherSeriesText.StartsWith(ExistText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                        else
                                            senderCB.ItemsSource = CommonMstDataList.ToList().Where(x => x.Name.StartsWith(ExistText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    }
                                }

                                // Same completion as the mid-text case, but Cond is never set here
                                // because ExistText is not empty on this path.
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    Tb.Text = senderCB.Text.Trim();
                                    Tb.SelectAll();
                                    Tb.Select(Pos + 1, Tb.Text.Length);
                                    Tb.SelectionStart = Pos + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    // No match: the box keeps what was typed, with the new
                                    // character appended and the caret after it.
                                    senderCB.Text = ExistText + e.Text;
                                    Tb.SelectionStart = Pos + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // The drop-down opens whenever the inner TextBox was found and text was
                        // typed, even if no entry matched.
                        senderCB.IsDropDownOpen = true;
                        if (Cond == true)
                        {
                            // For one-character prefixes the selection is set again after the
                            // drop-down opens, starting at index 1, right after the typed
                            // character.
                            Tb.Select(1, Tb.Text.Length);
                            Tb.SelectionStart = 1;
                            Cond = false;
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
