using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// The master tree's menu actions (rename, inactive, move, search) for CommonMstTreeViewControls,
    /// as FIMstTreeViewHelper does them for FIMstTreeViewDesignUC: each saves through FIMstSP and
    /// changes the tree only when the database returns no message. The masters' screen
    /// configuration (fields, body columns, tabs, required-field checks) comes from
    /// AllMasterConfigurationHelperNew, the class that holds it.
    /// </summary>
    public class MstConfigHelper : RalbeFen.Helpers.AllMasterConfigurationHelperNew
    {
        public void MasterRenameMenuItemProcess(CommonMstTreeViewControls uc, List<MstType> groupList)
        {
            try
            {
                if (uc.masterTreeView.SelectedItem != null)
                {
                    var renamebleItem = (CommonMstTreeViewItem)uc.masterTreeView.SelectedItem;
                    var rmm = new RenameMastersWindow();
                    rmm.txtCurrentName.Text = renamebleItem.Header.ToString().Trim();
                    rmm.cwin.ShowDialog();
                    if (rmm.renameClicked)
                    {
                        if (!new MstHelper().DuplicateMasterExists(rmm.NewName, renamebleItem.BaseData.TypeId, true, renamebleItem.BaseData.Id))
                        {
                            var mstRename = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("MstId", renamebleItem.BaseData.Id),
                                                    new XAttribute("Name", rmm.NewName)));
                            if (string.IsNullOrEmpty(new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstRename, LandevelEnums.TransType.RenameMst.ToString())))
                            {
                                renamebleItem.Header = rmm.NewName;
                                renamebleItem.BaseData.Name = rmm.NewName;
                                if (renamebleItem.BaseData.GroupId == 1)
                                    groupList.Where(x => x.Id.Equals(renamebleItem.BaseData.Id)).ToList()[0].Name = rmm.NewName;
                            }
                        }
                    }
                    else if (rmm.cwin.OKClicked)
                    {
                        MasterRenameMenuItemProcess(uc, groupList);
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Only a master without children is made inactive; it then leaves the tree (and the
        /// group list when it is a group).
        /// </summary>
        public void InactiveMasterProcess(CommonMstTreeViewControls uc, List<MstType> groupList)
        {
            if (uc.masterTreeView.SelectedItem == null)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
                return;
            }
            var selectedItem = (CommonMstTreeViewItem)uc.masterTreeView.SelectedItem;
            if (selectedItem.HasItems)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Do not Inactive the Master,Because Child Masters are there").ShowDialog();
                return;
            }
            if (!new MSGHelper().MessageBox(LandevelEnums.MessageType.Information, "Are you sure Inactive the Master?", "Yes", "No"))
                return;
            try
            {
                var mstForInactive = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", selectedItem.BaseData.Id)));
                if (string.IsNullOrEmpty(new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstForInactive, LandevelEnums.TransType.InActiveMst.ToString())))
                {
                    selectedItem.BaseData.Inactive = 1;
                    if (selectedItem.BaseData.GroupId == 1)
                        groupList.Remove(groupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList()[0]);
                    if (selectedItem.BaseData.ParentId > 0)
                        ((CommonMstTreeViewItem)selectedItem.Parent).Items.Remove(selectedItem);
                    else
                        uc.masterTreeView.Items.Remove(selectedItem);
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Offers the group masters (all but the selected one and its present parent; the root
        /// entry, Id 0, for a group master that has a parent) and moves the master under the one
        /// chosen. Closing through OK without a choice opens the dialog again.
        /// </summary>
        public void MoveMenuItemMaster(CommonMstTreeViewControls uc)
        {
            if (uc.masterTreeView.SelectedItem == null)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Information, "Please Select the Master").ShowDialog();
                return;
            }
            var moveMasterItem = (CommonMstTreeViewItem)uc.masterTreeView.SelectedItem;
            var mstTreeItemList = new List<BaseMstTreeViewItem>();
            var oldParentName = string.Empty;
            foreach (CommonMstTreeViewItem item in uc.masterTreeView.Items)
            {
                if (item.BaseData.GroupId == 1)
                    AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList, moveMasterItem);
                mstTreeItemList.Add(new BaseMstTreeViewItem(0, string.Empty) { BaseData = item.BaseData });
            }
            if (moveMasterItem.BaseData.ParentId > 0)
            {
                if (moveMasterItem.BaseData.GroupId == 1)
                    mstTreeItemList.Add(new BaseMstTreeViewItem(0, "Add this Master as a direct Parent"));
                var parentItem = (CommonMstTreeViewItem)moveMasterItem.Parent;
                oldParentName = parentItem.BaseData.Name;
                mstTreeItemList.RemoveAll(x => x.BaseData.Id.Equals(parentItem.BaseData.Id));
            }
            mstTreeItemList.RemoveAll(x => x.BaseData.Id.Equals(moveMasterItem.BaseData.Id));
            var moveMasterWindow = new MoveMastersWindow(mstTreeItemList);
            moveMasterWindow.txtMasterName.Text = moveMasterItem.BaseData.Name;
            moveMasterWindow.txtCurrentParent.Text = oldParentName;
            moveMasterWindow.cwin.ShowDialog();
            if (moveMasterWindow.MoveMasterClicked)
            {
                var newParentId = moveMasterWindow.NewParentBaseMstTreeItem.BaseData.Id;
                var newParentItem = uc.treeViewItemList.FirstOrDefault(x => x.BaseData.Id.Equals(newParentId));
                MovingMasterToTheNewSelectedParent(moveMasterItem, newParentId, newParentItem, uc);
            }
            else if (moveMasterWindow.cwin.OKClicked)
            {
                MoveMenuItemMaster(uc);
            }
            moveMasterItem.IsSelected = false;
        }

        /// <summary>
        /// The group masters below item, children first, leaving out the subtrees of the master
        /// being moved.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(CommonMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList, CommonMstTreeViewItem moveMasterItem)
        {
            foreach (CommonMstTreeViewItem itm in item.Items)
            {
                if (itm.BaseData.GroupId == 1 && itm.BaseData.ParentId != moveMasterItem.BaseData.Id)
                {
                    AddingMstTreeItemToMstTreeItemList(itm, mstTreeItemList, moveMasterItem);
                    mstTreeItemList.Add(new BaseMstTreeViewItem(0, string.Empty) { BaseData = itm.BaseData });
                }
            }
        }

        private void MovingMasterToTheNewSelectedParent(CommonMstTreeViewItem selectedItem, long newParentId, CommonMstTreeViewItem newParentItem, CommonMstTreeViewControls uc)
        {
            try
            {
                var mstMove = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("MstId", selectedItem.BaseData.Id),
                                                    new XAttribute("ParentId", newParentId)));
                if (string.IsNullOrEmpty(new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.FIMstSP.ToString(), mstMove, LandevelEnums.TransType.MoveTheMst.ToString())))
                {
                    if (selectedItem.BaseData.ParentId > 0)
                        ((CommonMstTreeViewItem)selectedItem.Parent).Items.Remove(selectedItem);
                    else
                        uc.masterTreeView.Items.Remove(selectedItem);
                    selectedItem.BaseData.ParentId = newParentId;
                    if (newParentId != 0 && newParentItem != null)
                        newParentItem.Items.Add(selectedItem);
                    else
                        uc.masterTreeView.Items.Add(selectedItem);
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }

        /// <summary>
        /// Selects the next master whose name holds the search text (the same text again steps on
        /// and wraps round) and opens its ancestors; returns the text to hand back next time.
        /// </summary>
        public string SearchTheMaster(CustomTextBox txtSearch, CommonMstTreeViewControls uc, int searchCount, string searchText)
        {
            string text = txtSearch.Text.Trim();
            var itemList = uc.treeViewItemList.Where(x => x.BaseData.Name.ToLower().Contains(text.ToLower())).ToList();
            if (!string.IsNullOrEmpty(text) && itemList.Count > 0)
            {
                searchCount = searchText.ToLower() == text.ToLower() ? searchCount + 1 : 0;
                if (searchCount >= itemList.Count)
                    searchCount = 0;
                var searchItem = itemList[searchCount];
                searchItem.IsSelected = true;
                var parent = uc.treeViewItemList.FirstOrDefault(x => x.BaseData.Id.Equals(searchItem.BaseData.ParentId));
                while (parent != null)
                {
                    if (parent.HasItems)
                        parent.IsExpanded = true;
                    parent = uc.treeViewItemList.FirstOrDefault(x => x.BaseData.Id.Equals(parent.BaseData.ParentId));
                }
                searchItem.Focus();
                txtSearch.Focus();
                return text;
            }
            new CustomMessageBox(LandevelEnums.MessageType.Information, string.IsNullOrEmpty(text) ? "Enter the Text." : "No matching names were found.").ShowDialog();
            if (uc.masterTreeView.SelectedItem != null)
                ((CommonMstTreeViewItem)uc.masterTreeView.SelectedItem).IsSelected = false;
            return searchText;
        }

        /// <summary>
        /// The group window of CommonMstTreeViewControls' screens: in edit mode it edits the
        /// selected group, else it creates one (under the selected group, if any); the tree and the
        /// group list take the result. Returns the edit mode that follows (false).
        /// </summary>
        public bool GroupCreationORUpdationProcess(CommonMstTreeViewControls uc, LandevelMenuItemData fmData, List<MstType> groupList, bool editMode)
        {
            var selectedItem = uc.masterTreeView.SelectedItem as CommonMstTreeViewItem;
            if (editMode)
            {
                if (selectedItem != null)
                {
                    var cgUC = new GarlaRex.Masters.CommonGroupMasterUC(fmData.MenuItemId, groupList, editMode, new MstType(), selectedItem.BaseData);
                    if (cgUC.win.OKClicked && cgUC.isSaveOrUpdate)
                    {
                        selectedItem.Header = cgUC._commonMstData.Name.Trim();
                        selectedItem.BaseData.Name = cgUC._commonMstData.Name.Trim();
                        selectedItem.BaseData.Code = cgUC._commonMstData.Code.Trim();
                        selectedItem.BaseData.Description = cgUC._commonMstData.Description.Trim();
                        selectedItem.BaseData.ParentId = cgUC._commonMstData.ParentId;
                        groupList.Where(x => x.Id.Equals(selectedItem.BaseData.Id)).ToList().ForEach(x => x.Name = selectedItem.BaseData.Name);
                        uc.LoadingMstTreeViewByMstTreeViewItemListMechanism(uc.masterTreeView, uc.treeViewItemList);
                    }
                }
            }
            else
            {
                MstType group = selectedItem != null ? new ListHelper().GetMstTypeDataByGivenList(selectedItem.BaseData.Id, groupList) : new MstType();
                var cgUC = new GarlaRex.Masters.CommonGroupMasterUC(fmData.MenuItemId, groupList, editMode, group, new CommonMstData());
                if (cgUC.win.OKClicked && cgUC.isSaveOrUpdate)
                {
                    uc.treeViewItemList.Add(uc.GetCommonMstTreeViewItem(cgUC._commonMstData));
                    groupList.Add(new MstType { Id = cgUC._commonMstData.Id, Name = cgUC._commonMstData.Name });
                    uc.LoadingMstTreeViewByMstTreeViewItemListMechanism(uc.masterTreeView, uc.treeViewItemList);
                }
            }
            return false;
        }

        /// <summary>
        /// A click on a tree item puts its parent group (from the group list) into the screen's
        /// master data; a root item leaves the group as it is.
        /// </summary>
        public void MasterMouseLeftButtonUp(CommonMstTreeViewControls uc, List<MstType> groupList, CommonMstData baseData)
        {
            var selectedItem = uc.masterTreeView.SelectedItem as CommonMstTreeViewItem;
            if (selectedItem != null)
            {
                List<MstType> grpList = groupList.Where(x => x.Id.Equals(selectedItem.BaseData.ParentId)).ToList();
                if (grpList.Count > 0)
                    baseData.Group = grpList[0];
            }
        }

        /// <summary>
        /// Lists the inactive masters of the menu item's type; those ticked are made active again
        /// and come back into the tree.
        /// </summary>
        public void ShowInactiveMastersProcess(LandevelMenuItemData fmData, CommonMstTreeViewControls uc)
        {
            try
            {
                var dch = new DataConnHelper();
                var mstEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", fmData.MenuItemId)));
                string inactive = dch.GetResultFromDataBase(LandevelEnums.SPName.GetMasterInformations.ToString(), mstEle, PrivoLia.TransType.GetInactiveMstTreeView.ToString());
                if (string.IsNullOrEmpty(inactive))
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Confirmation, "There is no Inactive Masters").ShowDialog();
                    return;
                }
                var inactiveWin = new ShowInactiveMastersWindow(XElement.Parse(inactive), fmData.MenuItemId);
                inactiveWin.cwin.ShowDialog();
                if (inactiveWin.inactiveClicked)
                {
                    List<BaseMstTreeViewItem> activated = inactiveWin.BaseMstTreeViewItemList;
                    XElement activeEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(activated);
                    if (string.IsNullOrEmpty(dch.GetResultFromDataBase(LandevelEnums.SPName.GetMasterInformations.ToString(), activeEle, PrivoLia.TransType.ActiveMstThroughShowInactiveMastersWindow.ToString())))
                    {
                        foreach (BaseMstTreeViewItem item in activated)
                            uc.treeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList().ForEach(x => x.BaseData.Inactive = 0);
                        uc.LoadingMstTreeViewByMstTreeViewItemListMechanism(uc.masterTreeView, uc.treeViewItemList);
                    }
                }
                else if (inactiveWin.cwin.OKClicked)
                {
                    ShowInactiveMastersProcess(fmData, uc);
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(LandevelEnums.MessageType.Error, ex.Message).ShowDialog();
            }
        }
    }
}
