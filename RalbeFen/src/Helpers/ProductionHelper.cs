/*
 * Loads product lists for production screens by sending XML filter elements to one product stored
 * procedure and turning each returned child element into a list item. Two PreviewTextInput
 * handlers give a ComboBox type-ahead. On each keystroke they build a name-prefix filter, query
 * the database, merge the fresh rows into the caller's ProductList by Id, then show at most 50
 * prefix matches and preselect the first. The handlers differ only in which query they run
 * (unscraped finished goods or finished goods) and in one autoselect case. The Top50 methods load
 * a starting list with a bare "%" name filter, but return an empty list when the login option for
 * on-demand products is set.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// Keeps no per-call state apart from its helpers. The ProductList passed to the handlers
    /// belongs to the caller, and it is changed in place, so the caller sees every merge.
    /// </summary>
    public class ProductionHelper
    {
        /// <summary>
        /// Converts each returned product element into an ItemMstData or CommonMstData in the
        /// loading methods below.
        /// </summary>
        ListHelper lh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Every stored-procedure call in this class goes through this instance, with a
        /// transaction-type string choosing the query variant.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// The helpers are built once here, so one instance can serve many keystrokes without
        /// rebuilding them.
        /// </summary>
        public ProductionHelper()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
        }
        /// <summary>
        /// Type-ahead for unscraped finished goods. The caller passes the text it has tracked so
        /// far, and the handler appends the keystroke. It works out whether the user is adding to
        /// text the box already shows or editing inside it, queries by the resulting prefix, and
        /// rewrites the box. When it rewrites the box it marks the event handled, so WPF does not
        /// also insert the character.
        /// </summary>
        public void UnscrapedFinishedGoodComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<ItemMstData> ProductList, string text, MstTypeId Type)
        {
            // Enter arrives through text input as a carriage return; it is skipped so that
            // committing a choice does not start another search.
            if (e.Text != "\r")
            {
                bool autoSelectTxt = false;
                // This changes only the local copy of the string; the caller's value is untouched
                // by this and by the later reset to empty.
                text = text + e.Text;
                // The editable ComboBox's inner TextBox holds the caret and selection; if it
                // cannot be found, nothing below runs.
                TextBox senderTB = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (senderTB != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = senderTB.Text;
                    // Drops the last character again, giving the tracked text as it was before
                    // this keystroke. Example: text "ab" plus "c" gives "abc", so this is "ab". If
                    // the box also shows "ab", the user is appending to the tracked text and the
                    // first branch runs.
                    string selectedAutoSaveText = text.Remove(text.Length - 1).ToString();
                    // Captured before the box text is rewritten below; every later caret position
                    // is worked out from this saved value.
                    int selectionStart = senderTB.SelectionStart;

                    if (selectedAutoSaveText == existText)
                    {
                        #region savedText
                        // Queries by the full tracked text; GetInputXEleForProductsMst appends the
                        // trailing % to it.
                        List<ItemMstData> ProductsLoadingForSearch = UnScrapProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, text));
                        if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                        {
                            // Merge by Id: a row already present is removed and the fresh copy
                            // appended, so refreshed rows move to the end of ProductList, while
                            // new rows are simply appended. Only the first existing match is
                            // removed, so any further copies with the same Id stay in the list.
                            foreach (ItemMstData data in ProductsLoadingForSearch)
                            {
                                List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();

                                if (existingData != null && existingData.Count == 0)
                                {
                                    ProductList.Add(data);
                                }
                                else
                                {
                                    ProductList.Remove(existingData[0]);
                                    ProductList.Add(data);
                                }
                            }
                        }

                        // Filters the whole merged list, not just this query's rows, by name
                        // prefix, ignoring case under the current culture, and keeps the first 50
                        // in list order. Take runs over the ToList snapshot, so later merges into
                        // ProductList do not change what the box shows.
                        senderCB.ItemsSource = ProductList.Where(x =>
                            x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                            .ToList().Take(50);

                        if (senderCB.HasItems)
                        {
                            // Preselects the first match and copies its display text into the box,
                            // trimmed.
                            senderCB.SelectedIndex = 0;
                            senderTB.Text = senderCB.Text.Trim();
                            senderTB.SelectAll();
                            // Highlights from the second character onward, then moves the start to
                            // one past the caret captured before this keystroke.
                            senderTB.Select(1, senderTB.Text.Length);
                            senderTB.SelectionStart = selectionStart + 1;
                            // Handled stops WPF from inserting the typed character on top of the
                            // suggestion just written.
                            e.Handled = true;
                            autoSelectTxt = true;
                        }
                        #endregion
                    }
                    else
                    {
                        // The box text no longer matches the tracked text, so the tracked value is
                        // dropped and the filter is taken from the box itself.
                        text = string.Empty;
                        // Caret inside the text: the filter is the part before the caret plus the
                        // typed character, and whatever follows the caret is ignored. Example: box
                        // "abxyz", caret 2, typed "c" gives the filter "abc".
                        if (selectionStart < existText.Length)
                        {
                            string filterText = existText.Remove(selectionStart);
                            List<ItemMstData> ProductsLoadingForSearch = UnScrapProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, filterText + e.Text));
                            if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                            {
                                foreach (ItemMstData data in ProductsLoadingForSearch)
                                {
                                    List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (existingData != null && existingData.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(existingData[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = ProductList.Where(x =>
                                x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                .ToList().Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderTB.Text = senderCB.Text.Trim();
                                senderTB.SelectAll();
                                // The suggestion is highlighted from just after the typed
                                // character, which is where the caret is placed next.
                                senderTB.Select(selectionStart + 1, senderTB.Text.Length);
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No match and the caret sits just before the last character. The
                                // box is cut to prefix plus typed character only when the typed
                                // character differs from that last one; otherwise the event stays
                                // unhandled and WPF inserts the character normally.
                                if (selectionStart + 1 == existText.Length)
                                {
                                    string lastTxtChar = existText[existText.Length - 1].ToString();
                                    if (e.Text != lastTxtChar)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderTB.SelectionStart = selectionStart + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    // Caret further inside: selectedText ends with the character
                                    // right after the caret. Example: "abxyz" with caret 1 gives
                                    // "ab", so the next character is "b". Typing "b" there is left
                                    // to WPF, and any other character cuts the box to prefix plus
                                    // the typed character.
                                    string selectedText = existText.Remove(selectionStart + 1);
                                    string currentTxtChar = selectedText[selectedText.Length - 1].ToString();
                                    if (currentTxtChar != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderTB.SelectionStart = selectionStart + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end (selectionStart equals the length): the whole box
                            // text plus the typed character becomes the filter.
                            List<ItemMstData> ProductsLoadingForSearch = UnScrapProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, existText + e.Text));
                            if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                            {
                                foreach (ItemMstData data in ProductsLoadingForSearch)
                                {
                                    List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (existingData != null && existingData.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(existingData[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = ProductList.Where(x =>
                                x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                .ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderTB.Text = senderCB.Text.Trim();
                                senderTB.SelectAll();
                                senderTB.Select(selectionStart + 1, senderTB.Text.Length);
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No match: the box shows exactly what was typed and the caret
                                // goes after it; the dropdown is still opened below, with no
                                // items.
                                senderCB.Text = existText + e.Text;
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    // Reached in every path that got past the TextBox check, so the filtered list
                    // is visible while typing.
                    senderCB.IsDropDownOpen = true;


                    // Only the appended-text branch with a match sets this. Because it runs after
                    // the dropdown is opened, it re-highlights from position 1 to the end at the
                    // last step.
                    if (autoSelectTxt)
                    {
                        senderTB.Select(1, senderTB.Text.Length);
                        senderTB.SelectionStart = 1;
                        autoSelectTxt = false;
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as the unscraped handler but with the finished-goods query. Its only other
        /// difference: a match found while editing inside the text also turns on the autoselect
        /// step when the filter is a single character.
        /// </summary>
        public void FinishedGoodComboBox_PreviewTextInput(ComboBox senderCB, TextCompositionEventArgs e, List<ItemMstData> ProductList, string text, MstTypeId Type)
        {
            if (e.Text != "\r")
            {
                bool autoSelectTxt = false;
                text = text + e.Text;
                TextBox senderTB = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                if (senderTB != null && !string.IsNullOrEmpty(e.Text))
                {
                    string existText = senderTB.Text;
                    string selectedAutoSaveText = text.Remove(text.Length - 1).ToString();
                    int selectionStart = senderTB.SelectionStart;

                    if (selectedAutoSaveText == existText)
                    {
                        #region savedText
                        // Finished-goods query in place of the unscraped one; the merge and prefix
                        // filter that follow are the same.
                        List<ItemMstData> ProductsLoadingForSearch = ProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, text));
                        if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                        {
                            foreach (ItemMstData data in ProductsLoadingForSearch)
                            {
                                List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();

                                if (existingData != null && existingData.Count == 0)
                                {
                                    ProductList.Add(data);
                                }
                                else
                                {
                                    ProductList.Remove(existingData[0]);
                                    ProductList.Add(data);
                                }
                            }
                        }

                        senderCB.ItemsSource = ProductList.Where(x =>
                            x.BaseData.Name.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                            .ToList().Take(50);

                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            senderTB.Text = senderCB.Text.Trim();
                            senderTB.SelectAll();
                            senderTB.Select(1, senderTB.Text.Length);
                            senderTB.SelectionStart = selectionStart + 1;
                            e.Handled = true;
                            autoSelectTxt = true;
                        }
                        #endregion
                    }
                    else
                    {
                        text = string.Empty;
                        // Example: box "abxyz", caret 2, typed "c" queries "abc%"; the characters
                        // "xyz" after the caret take no part in the filter.
                        if (selectionStart < existText.Length)
                        {
                            string filterText = existText.Remove(selectionStart);
                            List<ItemMstData> ProductsLoadingForSearch = ProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, filterText + e.Text));
                            if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                            {
                                foreach (ItemMstData data in ProductsLoadingForSearch)
                                {
                                    List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (existingData != null && existingData.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(existingData[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = ProductList.Where(x =>
                                x.BaseData.Name.StartsWith(filterText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                .ToList().Take(50);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderTB.Text = senderCB.Text.Trim();
                                senderTB.SelectAll();
                                senderTB.Select(selectionStart + 1, senderTB.Text.Length);
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                                // A one-character filter means the caret was at 0. Autoselect then
                                // re-highlights from position 1, as the appended-text branch does.
                                if ((filterText + e.Text).Length == 1)
                                {
                                    autoSelectTxt = true;
                                }
                            }
                            else
                            {
                                // Same caret-before-last-character rule as the unscraped handler:
                                // a typed character equal to the last one is left to WPF.
                                if (selectionStart + 1 == existText.Length)
                                {
                                    string lastTxtChar = existText[existText.Length - 1].ToString();
                                    if (e.Text != lastTxtChar)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderTB.SelectionStart = selectionStart + 1;
                                        e.Handled = true;
                                    }
                                }
                                else
                                {
                                    string selectedText = existText.Remove(selectionStart + 1);
                                    string currentTxtChar = selectedText[selectedText.Length - 1].ToString();
                                    if (currentTxtChar != e.Text)
                                    {
                                        senderCB.Text = filterText + e.Text;
                                        senderTB.SelectionStart = selectionStart + 1;
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Caret at the end: the filter is the full box text plus the typed
                            // character, for example "abc" and "d" queries "abcd%".
                            List<ItemMstData> ProductsLoadingForSearch = ProductsListLoadingForSearch(GetInputXEleForProductsMst(Type, existText + e.Text));
                            if (ProductsLoadingForSearch != null && ProductsLoadingForSearch.Count > 0)
                            {
                                foreach (ItemMstData data in ProductsLoadingForSearch)
                                {
                                    List<ItemMstData> existingData = ProductList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                    if (existingData != null && existingData.Count == 0)
                                    {
                                        ProductList.Add(data);
                                    }
                                    else
                                    {
                                        ProductList.Remove(existingData[0]);
                                        ProductList.Add(data);
                                    }
                                }
                            }

                            senderCB.ItemsSource = ProductList.Where(x =>
                                x.BaseData.Name.StartsWith(existText + e.Text, StringComparison.CurrentCultureIgnoreCase))
                                .ToList().Take(50);

                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                senderTB.Text = senderCB.Text.Trim();
                                senderTB.SelectAll();
                                senderTB.Select(selectionStart + 1, senderTB.Text.Length);
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                // No match: the box keeps the typed text unchanged and the caret
                                // is placed after it.
                                senderCB.Text = existText + e.Text;
                                senderTB.SelectionStart = selectionStart + 1;
                                e.Handled = true;
                            }
                        }
                    }

                    senderCB.IsDropDownOpen = true;


                    if (autoSelectTxt)
                    {
                        senderTB.Select(1, senderTB.Text.Length);
                        senderTB.SelectionStart = 1;
                        autoSelectTxt = false;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the search filter. Name gets a trailing %, so "ab" becomes "ab%". The two
        /// ProductData elements carry the IMEI and Serial barcode type ids, and the two GroupData
        /// elements carry group 0 and the numeric value of Type.
        /// </summary>
        public XElement GetInputXEleForProductsMst(MstTypeId Type, string text)
        {
            XElement inputXEle = new XElement("Mst");
            inputXEle.Add(new XElement("MstData", new XAttribute("Name", text + "%")));
            inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.IMEI))));
            inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Serial))));
            inputXEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
            inputXEle.Add(new XElement("GroupData", new XAttribute("TypeId", Convert.ToInt32(Type))));
            return inputXEle;
        }
        /// <summary>
        /// Converts every child of the unscraped-goods result into an ItemMstData. A null or
        /// childless result gives an empty list, never null.
        /// </summary>
        public List<ItemMstData> UnScrapProductsListLoadingForSearch(XElement inputXEle)
        {
            List<ItemMstData> productslist = new List<ItemMstData>();
            XElement outputXele = GetUnScrapProductXEle(inputXEle);
            if (outputXele != null && outputXele.HasElements)
            {
                foreach (XElement ProductEle in outputXele.Elements())
                {
                    ItemMstData data = lh.GetItemMstData(ProductEle);
                    productslist.Add(data);
                }
            }
            return productslist;
        }
        /// <summary>
        /// Same conversion for the non-raw-materials query.
        /// </summary>
        public List<ItemMstData> NonRawMaterialsListLoadingForSearch(XElement inputXEle)
        {
            List<ItemMstData> productslist = new List<ItemMstData>();
            XElement outputXele = GetNonRawMaterialsProductXEle(inputXEle);
            if (outputXele != null && outputXele.HasElements)
            {
                foreach (XElement ProductEle in outputXele.Elements())
                {
                    ItemMstData data = lh.GetItemMstData(ProductEle);
                    productslist.Add(data);
                }
            }
            return productslist;
        }
        /// <summary>
        /// Runs the product stored procedure with the non-raw-material transaction type. A null or
        /// empty result string returns null, and non-empty text that is not well-formed XML makes
        /// XElement.Parse throw.
        /// </summary>
        public XElement GetNonRawMaterialsProductXEle(XElement inputXEle)
        {
            string result = dch.GetResultFromDataBase(SPName.SP_GetProductMst.ToString(),
                                                        inputXEle,
                                                        TransType.Pro_NonRawMaterial.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }
        /// <summary>
        /// Unscraped finished-goods variant; the same null and parse rules apply.
        /// </summary>
        XElement GetUnScrapProductXEle(XElement inputXEle)
        {
            string result = dch.GetResultFromDataBase(SPName.SP_GetProductMst.ToString(),
                                                        inputXEle,
                                                        TransType.Pro_UnscrapedFinishedGood.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }

        /// <summary>
        /// Finished-goods counterpart that FinishedGoodComboBox_PreviewTextInput calls on each
        /// keystroke; returns an empty list when nothing comes back.
        /// </summary>
        public List<ItemMstData> ProductsListLoadingForSearch(XElement inputXEle)
        {
            List<ItemMstData> productslist = new List<ItemMstData>();
            XElement outputXele = GetProductXEle(inputXEle);
            if (outputXele != null && outputXele.HasElements)
            {
                foreach (XElement ProductEle in outputXele.Elements())
                {
                    ItemMstData data = lh.GetItemMstData(ProductEle);
                    productslist.Add(data);
                }
            }
            return productslist;
        }
        /// <summary>
        /// Finished-goods transaction type; null on a null or empty result.
        /// </summary>
        XElement GetProductXEle(XElement inputXEle)
        {
            string result = dch.GetResultFromDataBase(SPName.SP_GetProductMst.ToString(),
                                                        inputXEle,
                                                        TransType.Pro_FinishedGood.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            return null;
        }

        /// <summary>
        /// Starting list for the unscraped finished-goods box. When GetProductsOnDemand is set, no
        /// query runs and an empty list is returned, leaving items to the per-keystroke searches.
        /// Nothing here caps the number of rows; it is whatever the procedure returns.
        /// </summary>
        public List<ItemMstData> GetTop50UnScrapedFinishedGoodsItemMstDataList(MstTypeId Type)
        {
            List<ItemMstData> productsList = new List<ItemMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement inputXEle = new XElement("Mst");
                // Matches what GetInputXEleForProductsMst(Type, "") would build, since "" plus "%"
                // gives "%".
                inputXEle.Add(new XElement("MstData", new XAttribute("Name", "%")));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.IMEI))));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Serial))));
                inputXEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
                inputXEle.Add(new XElement("GroupData", new XAttribute("TypeId", Convert.ToInt32(Type))));

                string result = dch.GetResultFromDataBase(
                                        SPName.SP_GetProductMst.ToString(),
                                        inputXEle,
                                        TransType.Pro_UnscrapedFinishedGood.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXele = XElement.Parse(result);
                    // No HasElements check is needed here: Elements() on an empty root yields
                    // nothing.
                    foreach (XElement ProductEle in outputXele.Elements())
                    {
                        ItemMstData data = lh.GetItemMstData(ProductEle);
                        productsList.Add(data);
                    }
                }
            }
            return productsList;
        }
        /// <summary>
        /// Finished-goods variant of the method above; only the transaction type differs.
        /// </summary>
        public List<ItemMstData> GetTop50FinishedGoodsItemMstDataList(MstTypeId Type)
        {
            List<ItemMstData> productsList = new List<ItemMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement inputXEle = new XElement("Mst");
                inputXEle.Add(new XElement("MstData", new XAttribute("Name", "%")));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.IMEI))));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Serial))));
                inputXEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
                inputXEle.Add(new XElement("GroupData", new XAttribute("TypeId", Convert.ToInt32(Type))));

                string result = dch.GetResultFromDataBase(
                                        SPName.SP_GetProductMst.ToString(),
                                        inputXEle,
                                        TransType.Pro_FinishedGood.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXele = XElement.Parse(result);
                    foreach (XElement ProductEle in outputXele.Elements())
                    {
                        ItemMstData data = lh.GetItemMstData(ProductEle);
                        productsList.Add(data);
                    }
                }
            }
            return productsList;
        }
        /// <summary>
        /// Loads finished goods under a parent, whatever GetProductsOnDemand is set to. MstData
        /// carries TypeId and ParentId instead of a Name pattern, GroupData carries only GroupId 0,
        /// and typeId is passed as the given int rather than taken from MstTypeId.
        /// </summary>
        public List<ItemMstData> GetTop50PFinishedGoodsListBasedOnGroupId(int typeId, string parentId)
        {
            List<ItemMstData> productsList = new List<ItemMstData>();
            XElement inputXEle = new XElement("Mst",
                new XElement("MstData",
                                new XAttribute("TypeId", typeId),
                                new XAttribute("ParentId", parentId)
                                ));
            inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.IMEI))));
            inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Serial))));
            inputXEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
            // Uses the non-raw-materials-by-group transaction type.
            string result = dch.GetResultFromDataBase(
                                        SPName.SP_GetProductMst.ToString(),
                                        inputXEle,
                                        TransType.Pro_NonRawMaterialsBasedOnGroupId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement outputXele = XElement.Parse(result);
                if (outputXele != null && outputXele.HasElements)
                {
                    foreach (XElement ProductEle in outputXele.Elements())
                    {
                        ItemMstData data = lh.GetItemMstData(ProductEle);
                        productsList.Add(data);
                    }
                }
            }
            return productsList;
        }
        /// <summary>
        /// Like GetTop50FinishedGoodsItemMstDataList, but it asks for the common-master form and
        /// converts each child with GetCommonMstDataByGivenXElement, so it returns CommonMstData
        /// instead of ItemMstData.
        /// </summary>
        public List<CommonMstData> GetTop50FinishedGoodsCommonMstDataList(MstTypeId Type)
        {
            List<CommonMstData> list = new List<CommonMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement inputXEle = new XElement("Mst");
                inputXEle.Add(new XElement("MstData", new XAttribute("Name", "%")));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.IMEI))));
                inputXEle.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.Serial))));
                inputXEle.Add(new XElement("GroupData", new XAttribute("GroupId", 0)));
                inputXEle.Add(new XElement("GroupData", new XAttribute("TypeId", Convert.ToInt32(Type))));

                string result = dch.GetResultFromDataBase(
                                        SPName.SP_GetProductMst.ToString(),
                                        inputXEle,
                                        TransType.Pro_FinishedGoodCommonMst.ToString());
                // A null or empty result, or a root with no children, yields an empty list.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXele = XElement.Parse(result);
                    foreach (XElement ProductEle in outputXele.Elements())
                    {
                        CommonMstData data = lh.GetCommonMstDataByGivenXElement(ProductEle);
                        list.Add(data);
                    }
                }
            }
            return list;
        }
    }
}
