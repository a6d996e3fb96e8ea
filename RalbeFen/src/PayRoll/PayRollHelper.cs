/*
 * Provides type-ahead search of employee master records for editable WPF ComboBoxes, filtered by
 * pay location. The text-input and key-down handlers work out the search text from the inner
 * TextBox's text, caret and selection. They pass it to GetEmployeeList with a trailing '%', plus a
 * leading one when LoginUserOptions.AdvMasterFiltering is on, and replace the combo's ItemsSource
 * with the rows returned. GetEmployeeList sends an XML request to the
 * USP_GetCommonMasterDataOnWord stored procedure and turns each child of the XML reply into a
 * CommonMstData. Both handlers set the text and caret themselves, mark the event handled, open the
 * dropdown and swallow every exception.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.PayRoll
{
    /// <summary>
    /// Holds no state; each call creates its own DataConnHelper and ListHelper, so one instance can
    /// serve several combos.
    /// </summary>
    public class PayRollHelper
    {
        public PayRollHelper()
        {
        }
        /// <summary>
        /// Returns employee rows matching the wildcard pattern in name; callers supply the '%'
        /// characters themselves. isCode 0 sends the request as TransType.Master, any other value
        /// as TransType.MasterCode.
        /// </summary>
        public List<CommonMstData> GetEmployeeList(string name, long payLocationId, int isCode)
        {
            List<CommonMstData> commonMstDataList = new List<CommonMstData>();
            DataConnHelper dataConnHelper = new DataConnHelper();

            XElement mstDataElement = new XElement("MstData",
                                                  new XAttribute("Name", name),
                                                  new XAttribute("PayLocationId", payLocationId),
                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.EmployeeMasterFAAutoComplete)));
            string dbResult = string.Empty;
            if(isCode == 0)
                dbResult = dataConnHelper.GetResultFromDataBase(SPName.USP_GetCommonMasterDataOnWord.ToString(), mstDataElement, TransType.Master.ToString());
            else
                dbResult = dataConnHelper.GetResultFromDataBase(SPName.USP_GetCommonMasterDataOnWord.ToString(), mstDataElement, TransType.MasterCode.ToString());
            // A null or empty reply, or one with no child elements, yields an empty list, never
            // null.
            if (!string.IsNullOrEmpty(dbResult))
            {
                ListHelper listHelper = new ListHelper();
                // XElement.Parse throws on malformed XML and nothing here catches it, so when
                // called from the handlers below their catch blocks absorb it.
                XElement mstDataReportElement = XElement.Parse(dbResult);
                if (mstDataReportElement != null && mstDataReportElement.HasElements)
                {
                    foreach (XElement mstDataXElement in mstDataReportElement.Elements())
                    {
                        CommonMstData commonMstData = new CommonMstData();
                        // Each child element becomes one entry, in reply order; the object created
                        // on the line above is replaced by the helper's result.
                        commonMstData = listHelper.GetCommonMstDataByGivenXElement(mstDataXElement);
                        commonMstDataList.Add(commonMstData);
                    }
                }
            }
            return commonMstDataList;
        }

        /// <summary>
        /// Text-input handler that rebuilds the employee suggestions on every typed character,
        /// choosing among the first-character case, caret inside the text and caret at the end.
        /// </summary>
        public void GetEmployeesListBasedOnPayLocationIdforTextInput(ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<Object> objList, long payLocationId, int isCode)
        {
            try
            {
                // Enter ("\r") is left to the ComboBox's default handling.
                if (e.Text != "\r")
                {
                    bool isRepeateText = false;
                        string finalText = string.Empty; //used to mannully modefy the e.Text and append to the senderCB.Text
                        finalText += e.Text;
                        TextBox txtBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                        if (txtBox != null && !string.IsNullOrEmpty(e.Text))
                        {
                            string originalText = txtBox.Text;
                            // finalText holds only e.Text here, so prevText is e.Text minus its
                            // last character, which is empty for a single keystroke. This branch
                            // therefore runs only when the box text equals that, for example an
                            // empty box with "a" typed, where "" equals "" and the search is "a%".
                            string prevText = finalText.Remove(finalText.Length - 1).ToString();
                            int selIndex = txtBox.SelectionStart;
                            if (prevText == originalText)
                            {
                                List<CommonMstData> employeeList = objList as List<CommonMstData>;
                                if (employeeList != null)
                                {
                                    // When objList is not a List<CommonMstData>, no search runs
                                    // and the HasItems check below acts on the items already
                                    // bound.
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        employeeList = GetEmployeeList("%" + finalText + "%", payLocationId, isCode);
                                    else
                                        employeeList = GetEmployeeList(finalText + "%", payLocationId, isCode);
                                    senderCB.ItemsSource = employeeList;
                                }
                                if (senderCB.HasItems)
                                {
                                    // Selecting the first match fills senderCB.Text, which the
                                    // non-advanced mode copies into the box to complete the
                                    // prefix; advanced mode keeps just the typed text, since the
                                    // match may contain it anywhere.
                                    senderCB.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                        txtBox.Text = finalText.Trim();
                                    else
                                        txtBox.Text = senderCB.Text.Trim();
                                    txtBox.SelectAll();
                                    txtBox.Select(1, txtBox.Text.Length);
                                    txtBox.SelectionStart = selIndex + 1;
                                    // Marking the event handled stops WPF inserting the character
                                    // again after the text was set here.
                                    e.Handled = true;
                                    isRepeateText = true;
                                }
                            }
                            else
                            {
                                finalText = string.Empty;
                                // The caret is before the end, so the text before the caret plus
                                // the typed character becomes the search. Example: box "Anand",
                                // caret 2, "r" typed, giving search "Anr%".
                                if (selIndex < originalText.Length)
                                {
                                    string tempsenderCBTextEnd = originalText.Remove(selIndex);
                                    List<CommonMstData> employeeList = objList as List<CommonMstData>;
                                    if (employeeList != null)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                            employeeList = GetEmployeeList("%" + tempsenderCBTextEnd + e.Text + "%", payLocationId, isCode);
                                        else
                                            employeeList = GetEmployeeList(tempsenderCBTextEnd + e.Text + "%", payLocationId, isCode);
                                        senderCB.ItemsSource = employeeList;
                                    }
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                            txtBox.Text = tempsenderCBTextEnd + e.Text;
                                        else
                                            txtBox.Text = senderCB.Text.Trim();
                                        txtBox.SelectAll();
                                        txtBox.Select(selIndex + 1, txtBox.Text.Length);
                                        txtBox.SelectionStart = selIndex + 1;
                                        e.Handled = true;
                                        // A one-character search text sets isRepeateText so the
                                        // selection is reset after the first character below.
                                        if ((tempsenderCBTextEnd + e.Text).Length == 1)
                                            isRepeateText = true;
                                    }
                                    else if (selIndex + 1 == originalText.Length)
                                    {
                                        // No match and the caret sits before the last character:
                                        // the text is rewritten only when the typed character
                                        // differs from that last character; if it is the same the
                                        // event stays unhandled and WPF applies the keystroke
                                        // itself.
                                        string revTempsenderCBText = originalText[originalText.Length - 1].ToString();
                                        if (e.Text != revTempsenderCBText)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                                txtBox.Text = tempsenderCBTextEnd + e.Text;
                                            else
                                                txtBox.Text = senderCB.Text.Trim();
                                            txtBox.SelectionStart = selIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // Caret further left: finaleText ends at
                                        // originalText[selIndex], the character just after the
                                        // caret, and the typed character is compared with it in
                                        // the same way.
                                        string finaleText = originalText.Remove(selIndex + 1);
                                        string compareText = finaleText[finaleText.Length - 1].ToString();
                                        if (compareText != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                                txtBox.Text = tempsenderCBTextEnd + e.Text;
                                            else
                                                txtBox.Text = senderCB.Text.Trim();
                                            txtBox.SelectionStart = selIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Caret at the end: the whole text plus the typed character is
                                    // searched.
                                    List<CommonMstData> employeeList = objList as List<CommonMstData>;
                                    if (employeeList != null)
                                    {
                                        if (LoginUserOptions.AdvMasterFiltering)
                                            employeeList = GetEmployeeList("%" + originalText + e.Text + "%", payLocationId, isCode);
                                        else
                                            employeeList = GetEmployeeList(originalText + e.Text + "%", payLocationId, isCode);
                                        senderCB.ItemsSource = employeeList;
                                    }
                                    if (senderCB.HasItems)
                                    {
                                        senderCB.SelectedIndex = 0;
                                        if (LoginUserOptions.AdvMasterFiltering)
                                            txtBox.Text = originalText + e.Text;
                                        else
                                            txtBox.Text = senderCB.Text.Trim();
                                        txtBox.SelectAll();
                                        txtBox.Select(selIndex + 1, txtBox.Text.Length);
                                        txtBox.SelectionStart = selIndex + 1;
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // No match: the box still takes the new text in advanced
                                        // mode, or the combo's text otherwise, and the caret moves
                                        // one past its old position.
                                        if (LoginUserOptions.AdvMasterFiltering)
                                            txtBox.Text = originalText + e.Text;
                                        else
                                            txtBox.Text = senderCB.Text.Trim();
                                        txtBox.SelectionStart = selIndex + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                            // Runs on every path that found the TextBox, so the list is shown even
                            // when the search returned nothing.
                            senderCB.IsDropDownOpen = true;
                            // For a first character, selection and caret are set again starting at
                            // position 1, overriding the positions set in the branches above.
                            if (isRepeateText)
                            {
                                txtBox.Select(1, txtBox.Text.Length);
                                txtBox.SelectionStart = 1;
                                isRepeateText = false;
                            }
                        }
                }
            }
            catch { }
        }

        /// <summary>
        /// Key-down handler that performs Backspace itself: it computes the text that should
        /// remain, re-runs the search on it and marks the key handled, so WPF's own deletion does
        /// not also run.
        /// </summary>
        public void ComboMastersPreviewKeyDownForAuto(ComboBox senderCB, KeyEventArgs e, IEnumerable<Object> objList, long payLocationId, int isCode)
        {
            try
            {
                // Key value 2 is Key.Back in the WPF Key enumeration; every other key passes
                // through untouched.
                if (Convert.ToInt32(e.Key).Equals(2))
                {
                    TextBox txtBox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string finalText = txtBox.Text;
                    int selStrt = txtBox.SelectionStart;
                    if (txtBox != null)
                    {
                        // With a selection, everything from the selection start onward is dropped,
                        // including the suggested remainder. Example: "Anand" with "and" selected
                        // from 2 gives "An"; a selection starting at 0 clears the text.
                        if (!string.IsNullOrEmpty(txtBox.SelectedText))
                        {
                            if (selStrt > 0)
                                finalText = finalText.Remove(selStrt).ToString();
                            else
                                finalText = string.Empty;
                        }
                        else
                        {
                            // With no selection the character before the caret is removed.
                            finalText = selStrt > 0 ? finalText.Remove(selStrt - 1, 1) : finalText;
                        }
                        // As in the text-input handler, the search only runs when objList is a
                        // List<CommonMstData>; otherwise the existing items stay bound.
                        List<CommonMstData> employeeList = objList as List<CommonMstData>;
                        if (employeeList != null)
                        {
                            List<CommonMstData> tempEmployeeList = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                                tempEmployeeList = GetEmployeeList("%" + finalText + "%", payLocationId, isCode);
                            else
                                tempEmployeeList = GetEmployeeList(finalText + "%", payLocationId, isCode);
                            employeeList = tempEmployeeList;
                            senderCB.ItemsSource = employeeList;
                        }

                        // With matches, the first is selected and the box gets finalText with the
                        // caret at selStrt + 1; with none, the combo's Text is set instead, and
                        // the dropdown is opened either way.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            txtBox.Text = finalText;
                            txtBox.SelectAll();
                            txtBox.Select(selStrt + 1, txtBox.Text.Length);
                            txtBox.SelectionStart = selStrt + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = finalText;
                            txtBox.SelectionStart = selStrt + 1;
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch { }
        }
    }
}
