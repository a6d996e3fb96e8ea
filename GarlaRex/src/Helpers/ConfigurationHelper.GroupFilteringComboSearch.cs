/*
 * Loads the master records that belong to one or more group ids, and runs type-ahead filtering for
 * combo boxes whose items are party records, master types or common master records. The loaders
 * send the group ids as an XML header to a stored procedure. They read a MstId from each row it
 * returns and fetch each full record one at a time. The keyboard handlers work out the text the
 * user would have after the keystroke and reload or filter the matching items, capped at 50. They
 * then select the first match and rewrite the combo's inner TextBox so the unmatched tail is
 * selected for overtyping. The loaders and keyboard handlers swallow every exception, so a failure
 * leaves a partial list or an unchanged combo.
 */
namespace GarlaRex.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using TalleTor.Constants;
    using System.Data;
    using System.Linq;
    using DevExpress.Xpf.Grid;
    using System.Windows.Input;
    using DevExpress.Xpf.Editors;
    using System.Windows;
    using System.Xml.Linq;

    using DevExpress.Xpf.Core;

    using DevExpress.Xpf.Printing;

    using DevExpress.Xpf.PivotGrid;
    using TalleTor.Helpers;

    using DevExpress.Data.Filtering;
    using TalleTor.FusilEnums;
    using TalleTor.LandevelEnums;

    using System.Windows.Controls.Primitives;


    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Sends one group id to the stored procedure and turns each returned row into a full
        /// record through lh. An empty response gives an empty list. Any exception, such as a row
        /// without a MstId attribute, stops the loop and returns the records gathered so far.
        /// </summary>
        public List<CommonMstData> GetAllMastersBasedonGroupId(Int64 groupId)
        {
            List<CommonMstData> cmdList = new List<CommonMstData>();

            try
            {
                List<XElement> mstList = new List<XElement>();
                
                
                // Builds the request, for example <Header><HeaderData ParentId="5" /></Header> for
                // group 5.
                XElement headerXEle = new XElement("Header",
                            new XElement("HeaderData",
                                 new XAttribute("ParentId", groupId)
                             ));

                string mstResult = dch.GetResultFromDataBase(SPName.FusilMstgetmastersbasedonGroupId.ToString(), headerXEle, TransType.GetMasterBasedOnGroupId.ToString());


                // A null or empty response leaves mstList empty, so no per-master lookups are
                // made.
                if (!string.IsNullOrEmpty(mstResult))
                {
                    var mstXele = XElement.Parse(mstResult);

                    // Only the direct children of the returned root are read, and each one must
                    // carry a MstId attribute.
                    mstList = mstXele.Elements().ToList();
                }
                

                foreach (XElement mxe in mstList)
                {
                    // A missing MstId attribute makes Attribute return null, so .Value throws and
                    // the catch returns the partial list.
                    var mstId = mxe.Attribute("MstId").Value;

                    // Each master id costs a separate database lookup, so time grows with the
                    // number of masters in the group.
                    CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(mstId);

                    cmdList.Add(cData);
                }
            }
            catch
            {
            }


            return cmdList;
        }


        /// <summary>
        /// Does the same as the single-id overload, but sends every group id in one request. An
        /// empty list sends a bare Header element. A null list throws in the loop and returns an
        /// empty list.
        /// </summary>
        public List<CommonMstData> GetAllMastersBasedonGroupId(List<Int64> groupIdList)
        {
            List<CommonMstData> cmdList = new List<CommonMstData>();


            try
            {

                List<XElement> mstList = new List<XElement>();

                XElement headerXEle = new XElement("Header");

                foreach (var id in groupIdList)
                {
                    var hdrXEle = new XElement("HeaderData",
                            new XAttribute("ParentId", id)
                        );

                    // Ids 3 and 7 give <Header><HeaderData ParentId="3"/><HeaderData
                    // ParentId="7"/></Header>.
                    headerXEle.Add(hdrXEle);
                }


                string mstResult = dch.GetResultFromDataBase(SPName.FusilMstgetmastersbasedonGroupId.ToString(), headerXEle, TransType.GetMasterBasedOnGroupId.ToString());


                if (!string.IsNullOrEmpty(mstResult))
                {
                    var mstXele = XElement.Parse(mstResult);

                    mstList = mstXele.Elements().ToList();
                }


                foreach (XElement mxe in mstList)
                {
                    var mstId = mxe.Attribute("MstId").Value;

                    CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(mstId);

                    cmdList.Add(cData);
                }
            }
            catch
            {
            }

            return cmdList;
        }

        /// <summary>
        /// Handles PreviewTextInput for a filtering combo and ignores Enter ("\r"). The item kind
        /// comes from which of the three List casts succeeds, and only the first match is used.
        /// Party lists are filtered in memory. Master-type and common-master lists are first
        /// reloaded from the database with the typed prefix plus "%" and then filtered. If no cast
        /// matches, ItemsSource is left as it is.
        /// </summary>
        public void PartyComboBoxPreviewTextInputForGroupFiltering(List<int> typeIdList, ComboBox senderCB, TextCompositionEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType)
        {
            try
            {
                if (e.Text != "\r")
                {
                    Boolean firstCharFlag = false;
                    String init = string.Empty;
                    Int64 groupId = 0;
                    init += e.Text;
                    var tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tb != null && !String.IsNullOrEmpty(e.Text))
                    {

                        #region Filtering

                        string existText = tb.Text;

                        // init holds only the typed text, so for a single typed character
                        // earlierText is empty.
                        string earlierText = init.Remove(init.Length - 1).ToString();

                        // This is the caret position before the keystroke. Every branch puts the
                        // caret one position past it.
                        int startIndex = tb.SelectionStart;

                        #region New Filtering


                        // The as casts give null for any other runtime type. List<T> is invariant,
                        // so only lists of exactly these element types match.
                        List<PartyMstData> pList1 = objList as List<PartyMstData>;

                        List<MstType> cbList1 = objList as List<MstType>;

                        List<CommonMstData> cbList2 = objList as List<CommonMstData>;



                        // The Substring call returns the whole of existText. With a single typed
                        // character this branch runs only when the box is empty. For example,
                        // typing "a" into an empty box filters on "a".
                        if (earlierText == existText.Substring(0, existText.Length - 0))
                        {

                            #region Initial Filtering For First Time


                            if (pList1 != null)
                            {
                                // Names are compared case-insensitively in the current culture,
                                // and at most 50 matches are shown.
                                senderCB.ItemsSource = pList1.Where(x => x.BaseData.Name.StartsWith(init, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            }
                            else if (cbList1 != null)
                            {

                                // Reloads candidates with the pattern init + "%". Only the local
                                // variable is replaced, and objList itself is left unchanged.
                                var masterList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, init + "%");

                                cbList1 = masterList;

                                senderCB.ItemsSource = cbList1.Where(x => x.Name.StartsWith(init, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            }
                            else if (cbList2 != null)
                            {

                                
                                // The group id is the ParentId of the first current item. If the
                                // list is empty, groupId stays 0.
                                List<Int64> parentIdlist = cbList2.Select(x => x.ParentId).Distinct().ToList();

                                if(parentIdlist != null && parentIdlist.Count > 0)
                                {
                                    groupId = parentIdlist[0];
                                }

                                var masterList = lh.GetCommonMasterListInCommonMstDataFormat(typeIdList, masterType, init + "%", groupId);

                                cbList2 = masterList;

                                // Voucher series match on VoucherSeriesText; every other master
                                // type matches on Name.
                                if (masterType.Equals(MasterType.VoucherSeries))
                                    senderCB.ItemsSource = cbList2.Where(x => x.VoucherSeriesText.StartsWith(init, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = cbList2.Where(x => x.Name.StartsWith(init, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            }


                            // Selecting index 0 makes the combo text the first match. The box
                            // shows that match with everything after the first character selected,
                            // so the next keystroke overwrites the suggested tail. Handled stops
                            // the TextBox from inserting the character a second time.
                            if (senderCB.HasItems)
                            {

                                senderCB.SelectedIndex = 0;


                                tb.Text = senderCB.Text.Trim();
                                tb.SelectAll();
                                tb.Select(1, tb.Text.Length);
                                tb.SelectionStart = startIndex + 1;
                                e.Handled = true;

                                // This tells the end of the method to apply the selection from
                                // index 1 again after the drop-down opens.
                                firstCharFlag = true;

                            }
                            #endregion
                        }
                        else
                        {
                            // init is cleared here. The branches below build their search text
                            // from filterText or existText instead.
                            init = string.Empty;

                            // The caret lies inside the text, usually because a suggested tail is
                            // selected. For example, in "Apple" with the caret at 1, typing "p"
                            // searches "Ap".
                            if (startIndex < existText.Length)
                            {
                                // This keeps only the text left of the caret, so the selected
                                // suggestion is dropped from the search.
                                string filterText = existText.Remove(startIndex);

                                #region Filtering When Item Selected

                                if (pList1 != null)
                                {
                                    senderCB.ItemsSource = pList1.Where(x => x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                }
                                else if (cbList1 != null)
                                {

                                    var masterList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, filterText + e.Text + "%");

                                    cbList1 = masterList;

                                    senderCB.ItemsSource = cbList1.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);


                                }
                                else if (cbList2 != null)
                                {

                                    
                                    List<Int64> parentIdlist = cbList2.Select(x => x.ParentId).Distinct().ToList();

                                    if (parentIdlist != null && parentIdlist.Count > 0)
                                    {
                                        groupId = parentIdlist[0];
                                    }

                                    var masterList = lh.GetCommonMasterListInCommonMstDataFormat(typeIdList, masterType, filterText + e.Text + "%", groupId);

                                    cbList2 = masterList;

                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = cbList2.Where(x => x.VoucherSeriesText.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = cbList2.Where(x => x.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);



                                }
                                #endregion
                                if (senderCB.HasItems)
                                {

                                    senderCB.SelectedIndex = 0;


                                    tb.Text = senderCB.Text.Trim();
                                    tb.SelectAll();
                                    tb.Select(startIndex + 1, tb.Text.Length);
                                    tb.SelectionStart = startIndex + 1;
                                    e.Handled = true;

                                    // The flag is set only when the resulting prefix is a single
                                    // character.
                                    if ((filterText + e.Text).Length == 1)
                                    {
                                        firstCharFlag = true;
                                    }



                                }
                                else
                                {
                                    // No match was found. The caret sits just before the last
                                    // character.
                                    if ((startIndex + 1) == existText.Length)
                                    {
                                        string lastChar = existText[existText.Length - 1].ToString();

                                        // If the typed character equals the last one, the event is
                                        // not handled and the TextBox inserts it itself.
                                        // Otherwise, for example "Abc" with the caret at 2 and "x"
                                        // typed, the text becomes "Abx".
                                        if (e.Text != lastChar)
                                        {

                                            senderCB.Text = filterText + e.Text;
                                            tb.SelectionStart = startIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // existTillStart ends with the character just right of the
                                        // caret, which is the one the keystroke would overtype.
                                        string existTillStart = existText.Remove(startIndex + 1);

                                        string existNoToMove = existTillStart[existTillStart.Length - 1].ToString();

                                        // Typing a different character cuts the text to prefix
                                        // plus that character, so "Abcd" with the caret at 1 and
                                        // "z" typed becomes "Az". Typing the same character is
                                        // left to the TextBox.
                                        if (existNoToMove != e.Text)
                                        {

                                            senderCB.Text = filterText + e.Text;
                                            tb.SelectionStart = startIndex + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }

                            }
                            else
                            {

                                #region Filtering When Appending To Existing

                                // The caret is at the end, so the search text is the whole box
                                // plus the typed character.
                                if (pList1 != null)
                                {
                                    senderCB.ItemsSource = pList1.Where(x => x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                                }
                                else if (cbList1 != null)
                                {

                                    var masterList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, existText + e.Text + "%");

                                    cbList1 = masterList;

                                    senderCB.ItemsSource = cbList1.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);


                                }
                                else if (cbList2 != null)
                                {

                                    
                                    List<Int64> parentIdlist = cbList2.Select(x => x.ParentId).Distinct().ToList();

                                    if (parentIdlist != null && parentIdlist.Count > 0)
                                    {
                                        groupId = parentIdlist[0];
                                    }

                                    var masterList = lh.GetCommonMasterListInCommonMstDataFormat(typeIdList, masterType, existText + e.Text + "%", groupId);

                                    cbList2 = masterList;

                                    if (masterType.Equals(MasterType.VoucherSeries))
                                        senderCB.ItemsSource = cbList2.Where(x => x.VoucherSeriesText.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                    else
                                        senderCB.ItemsSource = cbList2.Where(x => x.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);



                                }
                                #endregion
                            
                                if (senderCB.HasItems)
                                {

                                    senderCB.SelectedIndex = 0;


                                    tb.Text = senderCB.Text.Trim();
                                    tb.SelectAll();
                                    tb.Select(startIndex + 1, tb.Text.Length);
                                    tb.SelectionStart = startIndex + 1;
                                    e.Handled = true;

                                }
                                else
                                {
                                    // With no match the typed character is simply appended.
                                    // Because startIndex equals the old length here, the caret
                                    // lands at the new end.
                                    senderCB.Text = existText + e.Text;
                                    tb.SelectionStart = startIndex + 1;
                                    e.Handled = true;

                                }
                            }
                        }
                        #endregion
                        #endregion
                        // The drop-down opens after any non-Enter input once the inner TextBox is
                        // found, whether or not anything matched.
                        senderCB.IsDropDownOpen = true;

                        // The selection from index 1 is applied again after the drop-down has been
                        // opened.
                        if (firstCharFlag)
                        {
                            tb.Select(1, tb.Text.Length);
                            tb.SelectionStart = 1;
                            firstCharFlag = false;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles PreviewKeyDown for the same combos and reacts only to Backspace. It computes the
        /// text left after deleting and refilters with it. Common master records are reloaded under
        /// the parentId passed in, not one taken from the list. An exception, such as Backspace
        /// with the caret at 0 and no selection, leaves the key unhandled.
        /// </summary>
        public void ComboMastersPreviewKeyDownForGroup(List<int> typeIdList, ComboBox senderCB, KeyEventArgs e, IEnumerable<object> objList, TalleTor.LandevelEnums.MasterType masterType, Int64 parentId)
        {
            try
            {
                if (e.Key == Key.Back) // Back Space Key
                {

                    var tb = DataGridHelper.GetVisualChild<TextBox>(senderCB);

                    string text = tb.Text;

                    int startIndex = tb.SelectionStart;

                    if (tb != null && !String.IsNullOrEmpty(text))
                    {

                        // With a selection, everything from the caret onward is dropped; "Apple"
                        // with "pple" selected becomes "A". Without one, "Bread" with the caret at
                        // 3 becomes "Brad".
                        if (!String.IsNullOrEmpty(tb.SelectedText))
                        {
                            // A selection that starts at 0 covers the whole prefix, so the result
                            // is empty.
                            if (startIndex > 0)
                            {
                                text = text.Remove(startIndex).ToString();
                            }
                            else
                                text = string.Empty;

                        }
                        else
                        {
                            // Without a selection, the character before the caret is dropped.
                            text = text.Remove(startIndex - 1, 1).ToString();
                        }


                        // An empty result skips refiltering, and the previous ItemsSource stays in
                        // place.
                        if (!string.IsNullOrEmpty(text))
                        {

                            #region New Filtering


                            List<PartyMstData> pList1 = objList as List<PartyMstData>;

                            List<MstType> cbList1 = objList as List<MstType>;

                            List<CommonMstData> cbList2 = objList as List<CommonMstData>;




                            if (pList1 != null)
                            {

                                senderCB.ItemsSource = pList1.Where(x => x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                            }
                            else if (cbList1 != null)
                            {

                                var masterList = GetItemMstDataListByMstTypeDataFormat(typeIdList, masterType, text + "%");

                                cbList1 = masterList;

                                senderCB.ItemsSource = cbList1.Where(x => x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            }
                            else if (cbList2 != null)
                            {

                                // This uses a different loader from the typing handler, with the
                                // caller's parentId as the group.
                                var masterList = GetItemMstDataListByCommonMstDataFormat(typeIdList, masterType, text + "%", parentId);

                                cbList2 = masterList;

                                if (masterType.Equals(MasterType.VoucherSeries))
                                    senderCB.ItemsSource = cbList2.Where(x => x.VoucherSeriesText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);
                                else
                                    senderCB.ItemsSource = cbList2.Where(x => x.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)).ToList().Take(50);

                            }



                            #endregion
                        }

                        // The box is set to the computed text, not to the first match's text.
                        // Marking the key handled stops the TextBox from deleting a second
                        // character.
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            tb.Text = text;
                            tb.SelectAll();
                            tb.Select(startIndex + 1, tb.Text.Length);
                            tb.SelectionStart = startIndex + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            // With no items, the combo text simply becomes the shortened text.
                            senderCB.Text = text;
                            tb.SelectionStart = startIndex + 1;
                            e.Handled = true;

                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }

            }
            catch
            {
            }
        }

        

        /// <summary>
        /// Passes the columns, header data and panel unchanged to GetHeaderFieldsNew and does
        /// nothing else.
        /// </summary>
        public void GetMasterNameAndConfigValuesAfterConfigurationNew(List<XElement> columnsXEleList, object headerData, WrapPanel wpHeader)
        {
            GetHeaderFieldsNew(columnsXEleList, headerData, wpHeader);
        }

        // The screens call it under this name as well.
        public void GetMasterNameAndConfigValuesAfterConfiguration(List<XElement> columnsXEleList, object headerData, WrapPanel wpHeader) => GetMasterNameAndConfigValuesAfterConfigurationNew(columnsXEleList, headerData, wpHeader);

        
    }
}
