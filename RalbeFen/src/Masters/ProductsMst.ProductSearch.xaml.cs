/*
 * Handles product search and a few editing actions for the product master screen. Pressing Enter
 * in the search box runs SearchTheMaster, which matches the trimmed text against item names
 * already loaded in _treeList. Repeated searches for the same text step through the matches using
 * the searchText and searchCount fields. When local matches run out, SearchFromDataBase asks the
 * database for more and grafts each missing item, together with its fetched ancestor chain, into
 * the existing tree nodes. The file also keeps the group combo in step with the selected item,
 * scrolls the ingredient grid and deletes ingredient rows while keeping a trailing blank entry
 * row.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    public partial class ProductsMst : UserControl, IMaster
    {
        #region SearchMethodsOfProducts

        /// <summary>
        /// Cycles through matches across calls. For example, with three local matches and the same
        /// text entered repeatedly, searchCount goes 0, 1, 2. On the fourth call it reaches 3,
        /// which is at least the count, so the database is queried and the list rebuilt. If the
        /// list still has three items, it wraps to 0; if more items were added, index 3 selects a
        /// newly loaded one.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(this.txtSearch.Text.Trim()))
            {
                List<FusilMastersTreeViewItem> searchList = new List<FusilMastersTreeViewItem>();
                // Matching is a case-insensitive substring test on the trimmed text.
                searchList = _treeList.Where(x => x.BaseData.Name.ToLower().Contains(this.txtSearch.Text.ToLower().Trim())).ToList();
                if (searchList.Count > 0)
                {
                    // The same text as the previous search advances to the next match, and new
                    // text restarts at the first match.
                    if (searchText.ToLower() == this.txtSearch.Text.ToLower().Trim())
                    {
                        searchCount = searchCount + 1;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // Local matches are exhausted, so more are fetched, and the list is recomputed
                    // because SearchFromDataBase may have added items to _treeList.
                    if (searchCount >= searchList.Count)
                    {
                        SearchFromDataBase();
                        searchList = _treeList.Where(x => x.BaseData.Name.ToLower().Contains(this.txtSearch.Text.ToLower().Trim())).ToList();
                        if (searchList != null && searchList.Count > 0)
                        {
                            if (searchCount >= searchList.Count)
                            {
                                searchCount = 0;
                            }
                        }

                    }

                    // searchText is stored only after a selection, so the next call can tell
                    // whether the text changed.
                    SelectTheSearchItem(searchList[searchCount]);
                    searchText = this.txtSearch.Text.Trim();
                }
                else
                {
                    // Nothing is loaded locally yet, so the database is searched first and the
                    // match is retried on the grown _treeList.
                    SearchFromDataBase();
                    List<FusilMastersTreeViewItem> productList = _treeList.Where(x => x.BaseData.Name.ToLower().Contains(this.txtSearch.Text.ToLower().Trim())).ToList();
                    if (productList != null && productList.Count > 0)
                    {
                        if (searchText.ToLower() == this.txtSearch.Text.ToLower().Trim())
                        {
                            searchCount = searchCount + 1;
                        }
                        else
                        {
                            searchCount = 0;
                        }
                        // The counter wraps to the first match once it passes the end.
                        if (searchCount >= productList.Count)
                        {
                            searchCount = 0;
                        }

                        SelectTheSearchItem(productList[searchCount]);
                        searchText = this.txtSearch.Text.Trim();
                    }
                    else
                    {
                        // On no match, the current selection is cleared so no stale item stays
                        // highlighted.
                        msh.MessageBox(MessageType.Mandatory, "No matching names were found.");
                        if (masterTreeView.SelectedItem != null)
                        {
                            FusilMastersTreeViewItem focusedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                            focusedItem.IsSelected = false;
                        }

                    }
                }

            }
            else
            {
                // Reached when the box is empty or only whitespace.
                msh.MessageBox(MessageType.Mandatory, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    FusilMastersTreeViewItem focusedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                    focusedItem.IsSelected = false;
                }
            }

        }

        /// <summary>
        /// Uses the Selection transaction and matches returned rows to tree items by MstId, loading
        /// any that are missing. The list is overwritten on each pass, so the result holds only the
        /// tree item for the last returned row. It is empty if the database returns nothing.
        /// </summary>
        private List<FusilMastersTreeViewItem> GetEANSearchlist(string text)
        {
            List<FusilMastersTreeViewItem> list = new List<FusilMastersTreeViewItem>();

            XElement searchXele = new XElement("Search", new XElement("SearchData",
                                 new XAttribute("SearchText", text),
                                 new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product))));

            string xmlFromDB = dch.GetResultFromDataBase(SPName.FusilMaster_Get_Search.ToString(), searchXele, TransType.Selection.ToString());
            if (!string.IsNullOrEmpty(xmlFromDB))
            {
                XElement xele = XElement.Parse(xmlFromDB);
                foreach (XElement item in xele.Elements())
                {
                    list = _treeList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(item.Attribute("MstId").Value))).ToList();
                    if (list == null || list.Count == 0)
                    {
                        AddingSearchItemToTreeView(item);
                        list = _treeList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(item.Attribute("MstId").Value))).ToList();
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the Search transaction. Returned rows are skipped when an item with exactly the
        /// same name (a case-sensitive Equals) is already in _treeList. Only missing rows are
        /// fetched and inserted.
        /// </summary>
        private void SearchFromDataBase()
        {
            XElement searchXele = new XElement("Search", new XElement("SearchData",
                                  new XAttribute("SearchText", this.txtSearch.Text.Trim()),
                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product))));//TypeId

            string xmlFromDB = dch.GetResultFromDataBase(SPName.FusilMaster_Get_Search.ToString(), searchXele, TransType.Search.ToString());
            if (!string.IsNullOrEmpty(xmlFromDB))
            {
                XElement xele = XElement.Parse(xmlFromDB);
                foreach (XElement item in xele.Elements())
                {
                    List<FusilMastersTreeViewItem> list = _treeList.Where(x => x.BaseData.Name.Equals(item.Attribute("Name").Value)).ToList();
                    if (list == null || list.Count == 0)
                    {
                        AddingSearchItemToTreeView(item);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the item with its parents and takes the first row with ParentId "0" as the root.
        /// If _treeList already holds children of that root, the fetched nodes are merged level by
        /// level. Otherwise the root's children are attached directly. Both paths need the root
        /// itself to be in _treeList, or nothing is added. The searchTreeViewList field is set here
        /// and read by the recursive helpers below.
        /// </summary>
        private void AddingSearchItemToTreeView(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                XElement mstXele = new XElement("MstData", new XAttribute("MstId", xele.Attribute("MstId").Value),
                                              new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product)));

                string xmlFromDB = dch.GetResultFromDataBase(SPName.FusilMaster_Get_Search.ToString(), mstXele, TransType.SelectionWithparents.ToString());
                if (!string.IsNullOrEmpty(xmlFromDB))
                {
                    XElement xeleMst = XElement.Parse(xmlFromDB);
                    if (xeleMst != null && xeleMst.HasElements)
                    {
                        List<XElement> parentList = xeleMst.Elements().Where(x => x.Attribute("ParentId").Value.Equals("0")).ToList();
                        if (parentList != null && parentList.Count > 0)
                        {
                            List<FusilMastersTreeViewItem> mstList = _treeList.Where(x => x.BaseData.ParentId.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                            if (mstList != null && mstList.Count > 0)
                            {
                                List<FusilMastersTreeViewItem> itmList = _treeList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                                if (itmList != null && itmList.Count > 0)
                                {
                                    searchTreeViewList = GetMstTreeViewItemListForAnItem(xeleMst);
                                    AddingChildItemsWhenTheyAddedToList(searchTreeViewList, itmList[0]);
                                }
                            }
                            else
                            {
                                List<FusilMastersTreeViewItem> itmList = _treeList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                                if (itmList != null && itmList.Count > 0)
                                {
                                    searchTreeViewList = GetMstTreeViewItemListForAnItem(xeleMst);
                                    AddingChildsToTreeViewItem(searchTreeViewList, itmList[0]);
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tree item for every fetched row except root rows, since roots already exist in
        /// the tree.
        /// </summary>
        private List<FusilMastersTreeViewItem> GetMstTreeViewItemListForAnItem(XElement mstXele)
        {
            List<FusilMastersTreeViewItem> mstTreeViewItemList = new List<FusilMastersTreeViewItem>();

            foreach (XElement xeleMst in mstXele.Elements())
            {
                if (xeleMst.Attribute("ParentId").Value != "0")
                {
                    FusilMastersTreeViewItem mstTreeItem = new MstTreeBindingHelper().GetFusilMastersTreeViewItem(xeleMst, MasterTypeId);
                    mstTreeViewItemList.Add(mstTreeItem);

                }
            }
            return mstTreeViewItemList;
        }
        /// <summary>
        /// Walks down the fetched list beside the existing tree. For each fetched child of item
        /// that has children and fetched descendants, it looks up the matching node in _treeList.
        /// If that node already has loaded children, it recurses one level deeper; if not, it
        /// attaches the fetched children there. Fetched children with ChildCount 0 are not visited.
        /// The recursion passes the searchTreeViewList field rather than the searchList parameter.
        /// </summary>
        private void AddingChildItemsWhenTheyAddedToList(List<FusilMastersTreeViewItem> searchList, FusilMastersTreeViewItem item)
        {
            List<FusilMastersTreeViewItem> searchChildList = searchList.Where(x => x.BaseData.ParentId == item.BaseData.Id).ToList();
            if (searchChildList != null && searchChildList.Count > 0)
            {
                foreach (FusilMastersTreeViewItem childItem in searchChildList)
                {
                    if (childItem.ChildCount > 0)
                    {
                        List<FusilMastersTreeViewItem> searchListInSubLt = searchList.Where(x => x.BaseData.ParentId == childItem.BaseData.Id).ToList();
                        if (searchListInSubLt != null && searchListInSubLt.Count > 0)
                        {
                            List<FusilMastersTreeViewItem> innerSearchListInSubLt = _treeList.Where(x => x.BaseData.ParentId == childItem.BaseData.Id).ToList();
                            if (innerSearchListInSubLt != null && innerSearchListInSubLt.Count > 0)
                            {
                                List<FusilMastersTreeViewItem> selectedItem = _treeList.Where(x => x.BaseData.Id == childItem.BaseData.Id).ToList();
                                if (selectedItem != null && selectedItem.Count > 0) AddingChildItemsWhenTheyAddedToList(searchTreeViewList, selectedItem[0]);
                            }
                            else
                            {
                                List<FusilMastersTreeViewItem> treeItemList = _treeList.Where(x => x.BaseData.Id == childItem.BaseData.Id).ToList();
                                if (treeItemList != null && treeItemList.Count > 0) AddingChildsToTreeViewItem(searchTreeViewList, treeItemList[0]);
                            }

                        }
                    }
                }
            }

        }
        /// <summary>
        /// Replaces item's current children with the fetched ones whose ParentId matches. Only rows
        /// with Inactive == 0 are added to the node, to _treeList and to
        /// productMstTreeViewItemList, and active rows with children are filled recursively. Font
        /// weight is set on every matching row, active or not: GroupId 0 gives normal text and any
        /// other value gives bold.
        /// </summary>
        private void AddingChildsToTreeViewItem(List<FusilMastersTreeViewItem> mstTreeViewItemList, FusilMastersTreeViewItem item)
        {
            List<FusilMastersTreeViewItem> francilst = mstTreeViewItemList.Where(x => x.BaseData.ParentId == item.BaseData.Id).ToList();
            if (francilst != null && francilst.Count > 0)
            {
                // Clearing first removes any placeholder or earlier children, so the same node is
                // not listed twice.
                item.Items.Clear();
                foreach (FusilMastersTreeViewItem fitem in francilst)
                {
                    if (fitem.BaseData.Inactive == 0)
                    {
                        item.Items.Add(fitem);
                        _treeList.Add(fitem);
                        productMstTreeViewItemList.Add(fitem);

                        if (fitem.ChildCount > 0)
                        {
                            // The whole searchTreeViewList is passed on, and
                            // AddSubChildsToTreeViewItem narrows it to this node's children.
                            AddSubChildsToTreeViewItem(searchTreeViewList, fitem);
                        }

                    }
                    if (fitem.BaseData.GroupId == 0)
                        fitem.FontWeight = FontWeights.Normal;
                    else
                        fitem.FontWeight = FontWeights.Bold;
                }
            }
        }
        /// <summary>
        /// When fetched children exist for item, they are attached through
        /// AddingChildsToTreeViewItem with the list narrowed to them. Otherwise a placeholder item
        /// with id 0 and a blank name is added, so the node has items and can still be expanded.
        /// </summary>
        private void AddSubChildsToTreeViewItem(List<FusilMastersTreeViewItem> searchTreeViewList, FusilMastersTreeViewItem item)
        {
            List<FusilMastersTreeViewItem> francilst = searchTreeViewList.Where(x => x.BaseData.ParentId == item.BaseData.Id).ToList();
            if (francilst != null && francilst.Count > 0)
            {
                AddingChildsToTreeViewItem(francilst, item);

            }
            else
            {
                FusilMastersTreeViewItem item1 = new FusilMastersTreeViewItem(0, " ");
                item.Items.Add(item1);
            }
        }

        /// <summary>
        /// fromSearchBtn is true only while the ancestors are expanded and is reset before focus
        /// moves. Focus goes to the item so it scrolls into view, then returns to txtSearch so
        /// another Enter continues the search.
        /// </summary>
        public void SelectTheSearchItem(FusilMastersTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            fromSearchBtn = true;
            SelectedItemParent(searchItem);
            fromSearchBtn = false;
            searchItem.Focus();
            this.txtSearch.Focus();
        }

        /// <summary>
        /// Expands each ancestor found in _treeList, moving upward one level per call. The direct
        /// parent is expanded even when its own parent is missing, and the recursion stops there.
        /// </summary>
        public void SelectedItemParent(FusilMastersTreeViewItem item)
        {
            List<FusilMastersTreeViewItem> parentList = _treeList.Where(x => x.BaseData.Id == item.BaseData.ParentId).ToList();
            if (parentList.Count > 0)
            {
                List<FusilMastersTreeViewItem> itempareentist = _treeList.Where(x => x.BaseData.Id == parentList[0].BaseData.ParentId).ToList();
                if (parentList[0].HasItems)
                {
                    parentList[0].IsExpanded = true;
                }
                if (itempareentist.Count > 0)
                {
                    SelectedItemParent(parentList[0]);
                }
            }
        }

        /// <summary>
        /// PreviewKeyDown sees Return before the TextBox handles it, so Enter always triggers a
        /// search.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        #endregion

        /// <summary>
        /// Loads one master's edit data by id. When the database returns nothing, an empty
        /// EditedData element is returned instead of null.
        /// </summary>
        private XElement GetSelectedItemDataFromDataBase(long id)
        {
            XElement selectedItemXele = new XElement("EditedData");

            XElement mainXele = new XElement("Mst", new XElement("MstData",
                             new XAttribute("MstId", id)));

            string xmlFromDB = dch.GetResultFromDataBase(SPName.fusilMaster_get.ToString(), mainXele, TransType.EditMstData.ToString());

            if (!string.IsNullOrEmpty(xmlFromDB))
            {
                selectedItemXele = XElement.Parse(xmlFromDB);
            }
            return selectedItemXele;
        }

        /// <summary>
        /// Runs only outside edit mode. If the selected item's data resolves to a positive Id not
        /// yet in GroupList, it is added as a group. Setting ItemsSource to null before reassigning
        /// it forces the combo to re-read the changed list. GroupData is then set from the list by
        /// the item's Id, even when no entry was added.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (!editMode)
            {
                if (masterTreeView.SelectedItem != null)
                {
                    FusilMastersTreeViewItem item = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                    if (item != null)
                    {
                        ItemMstData itemMstDataFromList = lh.GetProductMstItemMstDataById(item.BaseData.Id);
                        if (itemMstDataFromList.BaseData.Id > 0)
                        {
                            List<MstType> list = _viewModel.GroupList.Where(x => x.Id.Equals(itemMstDataFromList.BaseData.Id)).ToList();
                            if (list != null && list.Count == 0)
                            {
                                MstType data = new MstType(itemMstDataFromList.BaseData.Id, itemMstDataFromList.BaseData.Name);
                                _viewModel.GroupList.Add(data);
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                        _viewModel._itemMstData.GroupData = new ListHelper().GetMstTypeDataByGivenList(item.BaseData.Id, _viewModel.GroupList);
                    }
                }
            }
        }

        private void dgIngradients_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // e.Delta is positive when the wheel turns forward, so subtracting it scrolls up. A
            // delta of 120 lowers the offset by 120.
            svdgIngradients.ScrollToVerticalOffset(svdgIngradients.VerticalOffset - e.Delta);
            this.dgIngradients.Focus();
        }


        #region DataGridMenuMethods
        private void DeleteIngradientsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteIngradientsDataGridRowData();
        }
        /// <summary>
        /// The grid is switched to full-row selection for the duration of the delete and set back
        /// to cell-or-row-header selection at the end. The ingredient list keeps a blank entry row
        /// at its end, and the steps below preserve that.
        /// </summary>
        private void DeleteIngradientsDataGridRowData()
        {
            DataGridCellInfo cell = this.dgIngradients.CurrentCell;
            this.dgIngradients.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (this._viewModel._itemMstData.IngradientDataSource.Count > 0)
            {
                ItemIngradientsData currentItem = this.dgIngradients.CurrentCell.Item as ItemIngradientsData; 
                if (msh.MessageBox(MessageType.Mandatory, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // lastData is the trailing row. Deleting it replaces it with a fresh blank
                    // row, so the source is never left empty and the indexer below stays valid.
                    var lastData = this._viewModel._itemMstData.IngradientDataSource[this._viewModel._itemMstData.IngradientDataSource.Count - 1];
                    if (currentItem == lastData)
                    {
                        this._viewModel._itemMstData.IngradientDataSource.Remove(currentItem);
                        this._viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                    }
                    else
                    {
                        this._viewModel._itemMstData.IngradientDataSource.Remove(currentItem);
                        // After a middle row is removed, the row headers are renumbered to the new
                        // count.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgIngradients, this._viewModel._itemMstData.IngradientDataSource.Count);
                    }
                    VerifytheProductIngradients();
                    var tmpLstItem = this._viewModel._itemMstData.IngradientDataSource[this._viewModel._itemMstData.IngradientDataSource.Count - 1]; 
                    // If verification leaves the last row complete (named, Qty above zero and not
                    // flagged with "*"), a new blank entry row is appended.
                    if (!string.IsNullOrEmpty(tmpLstItem.Ingradient.Name) && tmpLstItem.Qty > 0 && tmpLstItem.ErrorLabel != "*")
                    {
                        this._viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                    }
                    msh.MessageBox(MessageType.Mandatory, "Row deleted successfully");
                }
            }
            this.dgIngradients.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgIngradients.Focus();
        }

        #endregion
    }

}
