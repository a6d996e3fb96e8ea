/*
 * Lets the user rearrange, rename and manage the master tree, and handles delete and row selection
 * in the educational and shift grids. Moving and renaming read masterTreeView.SelectedItem and
 * send a Mst/MstData XML element through dch.GetResultFromDataBase. An empty result counts as
 * success, and the code then patches the visible tree, the flat mstTreeViewItemList and
 * _viewModel.GroupList in place rather than reloading them. A node with GroupId 1 is treated as a
 * group: that decides which move targets are offered, which context-menu entries appear and
 * whether comboGroup must be rebound. Group creation and editing reuse the same shared lists and
 * also keep TalleTor.Constants.LoginUserSession._LoginMstDataList in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUC.xaml
    /// </summary>
    public partial class EmployeesUC : UserControl, IMaster
    {
        #region FullyImplemented Methods

        /// <summary>
        /// MoveMasterProcess
        /// </summary>
        private void MoveMasterProcess()
        {
            // Everything below needs a selected node; with nothing selected the user only gets an
            // error message.
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                GarlaRex.ControlFactory.BaseMstTreeViewItem mstTreeItem = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList = new List<GarlaRex.ControlFactory.BaseMstTreeViewItem>();
                PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                // The Id is captured before the dialog opens, because
                // MovingMasterToTheNewSelectedParent needs it after the modal window closes.
                long mstId = moveMasterItem.EmployeeMstData.BaseData.Id;
                string parentName = string.Empty;
                // Only top-level nodes are walked here. Each root group's nested groups are added
                // first by the recursive helper, then the root itself, so for root group A holding
                // group B the list becomes [B, A].
                foreach (PayRollYearMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }

                        // The wrapper is created with Id 0 and an empty label, and its BaseData is
                        // then pointed at the tree item's data, so later filters match on
                        // BaseData.Id.
                        GarlaRex.ControlFactory.BaseMstTreeViewItem temp = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                        temp.BaseData = item.EmployeeMstData.BaseData;
                        mstTreeItemList.Add(temp);
                    }
                }

                // A ParentId above zero means the master sits under another node rather than at
                // the root, so it has a current parent that must be named and excluded.
                if (moveMasterItem.EmployeeMstData.BaseData.ParentId > 0)
                {
                    //it is not direct parent add to option bcoz first time saving as direct
                    if (moveMasterItem.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(mstTreeItem);
                    }

                    //get parentitem name
                    parentName = ((PayRollYearMstTreeViewItem)moveMasterItem.Parent).EmployeeMstData.BaseData.Name;
                    PayRollYearMstTreeViewItem parentItem = (PayRollYearMstTreeViewItem)moveMasterItem.Parent;
                    // Moving a master under the parent it already has would change nothing, so
                    // that parent is dropped from the options. Only the first match is removed.
                    List<GarlaRex.ControlFactory.BaseMstTreeViewItem> rootList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.EmployeeMstData.BaseData.Id)).ToList();
                    if (rootList.Count > 0)
                    {
                        mstTreeItemList.Remove(rootList[0]);
                    }
                }

                // The moved master itself is removed from the options. Its subtree was already
                // skipped during collection, so it cannot become its own ancestor.
                List<GarlaRex.ControlFactory.BaseMstTreeViewItem> option = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.EmployeeMstData.BaseData.Id)).ToList();
                if (option.Count > 0)
                {
                    mstTreeItemList.Remove(option[0]);
                }

                GarlaRex.Helpers.MoveMastersWindow moveMstWin = new GarlaRex.Helpers.MoveMastersWindow(mstTreeItemList);
                moveMstWin.txtMasterName.Text = moveMasterItem.EmployeeMstData.BaseData.Name;
                moveMstWin.txtCurrentParent.Text = parentName;
                moveMstWin.cwin.ShowDialog();
                // If MoveMasterClicked is false but the dialog window's OK was pressed, the whole
                // process runs again and the option list is rebuilt from the current tree.
                if (moveMstWin.MoveMasterClicked)
                {
                    GarlaRex.ControlFactory.BaseMstTreeViewItem newParentItem = moveMstWin.NewParentBaseMstTreeItem;
                    List<PayRollYearMstTreeViewItem> selectedMstTreeViewItemList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();

                    PayRollYearMstTreeViewItem newParentTreeItem = new PayRollYearMstTreeViewItem();
                    if (selectedMstTreeViewItemList.Count > 0)
                    {
                        newParentTreeItem = selectedMstTreeViewItemList[0];
                    }

                    if (newParentItem.BaseData.Name == mstTreeItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, parentName, newParentTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, parentName, newParentTreeItem);
                    }
                }
                else
                {
                    if (moveMstWin.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // The moved node is deselected only after MovingMasterToTheNewSelectedParent has
                // finished, because that method reads the same selection to find the node to
                // relocate.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select the Master");
            }
        }


        /// <summary>
        /// Adding masterTreeItem to masterTreeItemList, while assigning to list number of items are adding 
        /// so we have to remove count 1 item to list, so for this reason we form list then add to list
        /// </summary>
        /// <param name="item"></param>
        /// <param name="mstTreeItemList"></param>
        private void AddingMstTreeItemToMstTreeItemList(PayRollYearMstTreeViewItem item, List<GarlaRex.ControlFactory.BaseMstTreeViewItem> mstTreeItemList)
        {
            // Every recursive call reads the current selection again to learn which master is
            // being moved.
            PayRollYearMstTreeViewItem moveMasterItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (PayRollYearMstTreeViewItem temp in item.Items)
                {
                    // Only group children are offered as targets, so ordinary masters never appear
                    // in the move list.
                    if (temp.EmployeeMstData.BaseData.GroupId == 1)
                    {
                        // Children whose parent is the moved master are skipped, and no recursion
                        // goes into them. This keeps the moved master's whole subtree out of the
                        // targets.
                        if (temp.EmployeeMstData.BaseData.ParentId != moveMasterItem.EmployeeMstData.BaseData.Id)
                        {
                            // The recursion runs before the add, so descendants land in the list
                            // ahead of their parent group (post-order).
                            AddingMstTreeItemToMstTreeItemList(temp, mstTreeItemList);
                            GarlaRex.ControlFactory.BaseMstTreeViewItem moveTemp = new GarlaRex.ControlFactory.BaseMstTreeViewItem(0, string.Empty);
                            moveTemp.BaseData = temp.EmployeeMstData.BaseData;
                            mstTreeItemList.Add(moveTemp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moving master to the new selected parent
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="oldParentName"></param>
        /// <param name="newParentTreeItem"></param>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, PayRollYearMstTreeViewItem newParentTreeItem)
        {
            try
            {
                // Produces <Mst><MstData MstId="…" ParentId="…"/></Mst>. A ParentId of 0 asks for
                // the master to be placed at root level.
                XElement XElem = new XElement("Mst",
                                    new XElement("MstData",
                                        new XAttribute("MstId", mstId),
                                        new XAttribute("ParentId", newParentTreeItem.EmployeeMstData.BaseData.Id)));
                // An empty or null result counts as success. Any other text leaves the tree
                // unchanged, and nothing is shown to the user.
                string res = dch.GetResultFromDataBase(SPName.FusAppSearch.ToString(), XElem, TransType.MoveMaster.ToString());

                if (string.IsNullOrEmpty(res))
                {
                    // Relies on the moved node still being selected, which MoveMasterProcess
                    // guarantees by deselecting only after this call.
                    PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the node was a root item. The node is
                    // detached from its current container first, because a WPF element can have
                    // only one logical parent, and adding it elsewhere while still attached
                    // throws.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        PayRollYearMstTreeViewItem oldParentItem = (PayRollYearMstTreeViewItem)item.Parent;
                        oldParentItem.Items.Remove(item);
                    }
                    else
                    {
                        //remove the node direct root node
                        ((System.Windows.Controls.TreeView)masterTreeView).Items.Remove(item);
                    }

                    // A new parent Id of 0 sends the node to the TreeView's root. Otherwise it
                    // becomes a child of the chosen group. In both branches the flat list's
                    // ParentId is updated first, and the [0] index throws if mstId is missing from
                    // mstTreeViewItemList.
                    if (newParentTreeItem.EmployeeMstData.BaseData.Id != 0)
                    {
                        mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(mstId)).ToList()[0].EmployeeMstData.BaseData.ParentId = newParentTreeItem.EmployeeMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(item);
                    }
                    else
                    {
                        mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(mstId)).ToList()[0].EmployeeMstData.BaseData.ParentId = newParentTreeItem.EmployeeMstData.BaseData.Id;
                        ((System.Windows.Controls.TreeView)masterTreeView).Items.Add(item);
                    }
                    // The moved node is reselected in its new position so the user can still see
                    // it.
                    item.IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the request, calling the database or reshuffling
                // nodes is shown as a plain message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// TreeView Content Refresh Process
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();  //load treeview by starting pagingsize
            // Rebuilds masterTreeView from the flat mstTreeViewItemList, which move, rename and
            // create keep up to date.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
        }


        /// <summary>
        /// TreeView F2 Rename Process
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        /// <summary>
        /// TreeView Rename Process
        /// </summary>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }


        /// <summary>
        /// TreeView Rename Process
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                // Rename needs a selected node; otherwise the same error message as Move is shown.
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();  //load treeview by starting pagingsize
                    PayRollYearMstTreeViewItem renamebleItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    GarlaRex.Helpers.RenameMastersWindow renameMasters = new GarlaRex.Helpers.RenameMastersWindow();
                    long mstId = renamebleItem.EmployeeMstData.BaseData.Id;
                    // The current name is taken from the node's Header text, trimmed, rather than
                    // from BaseData.Name.
                    string cmparableName = ((PayRollYearMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renameMasters.txtCurrentName.Text = cmparableName.Trim();
                    renameMasters.cwin.ShowDialog();
                    if (renameMasters.renameClicked)
                    {
                        // The new name is trimmed and lower-cased only for this check, and it is
                        // compared against every master in the flat list, including the node
                        // itself. For example, renaming "Sales" to "sales " lowers and trims to
                        // "sales", matches itself and is rejected.
                        List<PayRollYearMstTreeViewItem> isExistName = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Name.ToLower().Equals(renameMasters.NewName.ToLower().Trim())).ToList();
                        if (isExistName != null && isExistName.Count > 0)
                        {
                            msh.MessageBox(MessageType.Error, "Already Master exists  with this Name in this Master Type");
                        }
                        else
                        {
                            // NewName is sent and stored exactly as typed, without the trim used
                            // in the duplicate check. A non-empty reply is reported as a name
                            // clash at the database.
                            string res = RenameDataProcess(mstId, renameMasters.NewName);
                            if (string.IsNullOrEmpty(res))
                            {
                                renamebleItem.Header = renameMasters.NewName;
                                renamebleItem.EmployeeMstData.BaseData.Name = renameMasters.NewName;
                                // A group's name also appears in comboGroup, so GroupList is
                                // updated too. The ItemsSource is set to null and then reassigned
                                // so the combo re-reads the renamed entry. The [0] index throws if
                                // the group is missing from GroupList.
                                if (renamebleItem.EmployeeMstData.BaseData.GroupId == 1)
                                {
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.EmployeeMstData.BaseData.Id)).ToList()[0].Name = renameMasters.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Already Master exists  with this Name");
                            }
                        }
                    }
                    else
                    {
                        // As with Move, pressing OK without confirming the rename reopens the
                        // whole rename flow.
                        if (renameMasters.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rename Master
        /// </summary>
        /// <param name="mstId"></param>
        /// <param name="newName"></param>
        private string RenameDataProcess(long mstId, string newName)
        {
            try
            {
                // Produces <Mst><MstData MstId="…" Name="…"/></Mst> for the RenameMaster
                // transaction.
                XElement XElem = new XElement("Mst",
                                     new XElement("MstData",
                                         new XAttribute("MstId", mstId),
                                         new XAttribute("Name", newName)));
                // Returns the raw database reply; RenameProcess treats an empty string as success
                // and anything else as a duplicate name.
                return dch.GetResultFromDataBase(SPName.FusAppSearch.ToString(), XElem, TransType.RenameMaster.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// TreeView MouseRightButtonUp
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right-click shows the context menu and picks its entries by node kind: groups get
            // the full set, plain masters a reduced set, and no selection collapses everything.
            if (((System.Windows.Controls.TreeView)masterTreeView).SelectedItem != null)
            {
                ((System.Windows.UIElement)contextMenuTreeView).Visibility = Visibility.Visible;
                PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)((System.Windows.Controls.TreeView)masterTreeView).SelectedItem;
                if (item.EmployeeMstData.BaseData.GroupId == 1)
                {
                    GetContextMenuAllItemsVisible();
                }
                else
                {
                    GetContextMenuVisibleAndCollapsed();
                }
            }
            else
            {
                GetContextMenuAllItemsCollapsed();
            }
        }


        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;
            // An admin does not see the inactive entry on a group. For non-admin users this method
            // leaves the entry's visibility as it was.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }

            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }


        public void GetContextMenuVisibleAndCollapsed()
        {
            // Plain masters cannot hold children, so the new-group and new-master entries are
            // hidden for them.
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            // Only an admin is shown the inactive entry on a plain master. For other users it
            // keeps its previous visibility.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        public void GetContextMenuAllItemsCollapsed()
        {
            // With no selection, every entry is collapsed, so the menu opens with nothing visible.
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Collapsed;
            inactiveMenuItem.Visibility = Visibility.Collapsed;
            moveMenuItem.Visibility = Visibility.Collapsed;
            refreshMenuItem.Visibility = Visibility.Collapsed;
            renameMenuItem.Visibility = Visibility.Collapsed;
        }



        //this way of implementation craeted for updating group name selection in combo
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;

                // The combo selection is cleared first. If no matching group is found below, it
                // stays cleared instead of showing the previous node's group.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.EmployeeMstData.BaseData.GroupId == 1)
                {
                    // Both the group and master branches look up the node's ParentId in GroupList.
                    // For example, a node with ParentId 7 sets GroupData to the GroupList entry
                    // with Id 7.
                    List<PrivoLia.MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.EmployeeMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._employeeMstData.GroupData = groupList[0];
                    }
                }
                else
                {
                    long parentId = selectedItem.EmployeeMstData.BaseData.ParentId;
                    List<PrivoLia.MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._employeeMstData.GroupData = groupList[0];
                    }
                }

            }
        }



        #endregion


        #region New Group Creation Updation

        /// <summary>
        /// Creating New Group Or if EditMode true Updating Selected Group Data
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // editMode chooses the path: true edits the selected group in place, false creates a
            // new one.
            if (editMode)
            {
                PayRollYearMstTreeViewItem item = masterTreeView.SelectedItem as PayRollYearMstTreeViewItem;
                if (item != null)
                {
                    // The code reads win.OKClicked right after construction and makes no separate
                    // show call here, so the result is taken from whatever the constructor leaves
                    // set.
                    CommonGroupMasterUC groupMasterWin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new PrivoLia.MstType(), item.EmployeeMstData.BaseData);
                    if (groupMasterWin.win.OKClicked)
                    {
                        if (groupMasterWin.isSaveOrUpdate)
                        {
                            item.Header = groupMasterWin._commonMstData.Name.Trim();
                            item.EmployeeMstData.BaseData.Name = groupMasterWin._commonMstData.Name.Trim();
                            item.EmployeeMstData.BaseData.Code = groupMasterWin._commonMstData.Code.Trim();
                            item.EmployeeMstData.BaseData.Description = groupMasterWin._commonMstData.Description.Trim();
                            item.EmployeeMstData.BaseData.TypeId = groupMasterWin._commonMstData.TypeId;
                            item.EmployeeMstData.BaseData.RoleId = groupMasterWin._commonMstData.RoleId;
                            if (item.EmployeeMstData.BaseData.GroupId != 1)
                            {
                                item.EmployeeMstData.BaseData.Group = groupMasterWin._commonMstData.Group;
                            }
                            item.EmployeeMstData.BaseData.GroupId = groupMasterWin._commonMstData.GroupId;


                            // Updating Base HO PR_ MSt Data In List
                            List<PrivoLia.CommonMstData> isLoginSessionMst = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.EmployeeMstData.BaseData.Id)).ToList();
                            if (isLoginSessionMst != null && isLoginSessionMst.Count > 0)
                            {
                                TalleTor.Constants.LoginUserSession._LoginMstDataList.Remove(TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.EmployeeMstData.BaseData.Id)).ToList()[0]);
                                TalleTor.Constants.LoginUserSession._LoginMstDataList.Add(item.EmployeeMstData.BaseData);
                            }

                            //Updating View Model List View Data (GroupList Model)
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.EmployeeMstData.BaseData.Id)).ToList()[0].Name = item.EmployeeMstData.BaseData.Name;

                            //groupComboBox Loading
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // editMode is reset whether or not anything was selected or saved, so the next
                // call takes the create path.
                editMode = false;
            }
            else
            {
                PrivoLia.CommonMstData groupMstData = new PrivoLia.CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    PayRollYearMstTreeViewItem item = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected node's Id is looked up in GroupList to preselect the parent
                    // group in the dialog.
                    groupMstData.Group = new TalleTor.Helpers.ListHelper().GetMstTypeDataByGivenList(item.EmployeeMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC groupMasterWin = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, groupMstData.Group, new PrivoLia.CommonMstData());
                if (groupMasterWin.win.OKClicked)
                {
                    if (groupMasterWin.isSaveOrUpdate)
                    {
                        PayRollYearMstTreeViewItem treeItem = new PayRollYearMstTreeViewItem();

                        treeItem.EmployeeMstData.BaseData.Name = groupMasterWin._commonMstData.Name;
                        treeItem.EmployeeMstData.BaseData.Id = groupMasterWin._commonMstData.Id;
                        treeItem.Header = groupMasterWin._commonMstData.Name.Trim();
                        treeItem.EmployeeMstData.BaseData.TypeId = MasterTypeId;
                        treeItem.EmployeeMstData.BaseData.ParentId = groupMasterWin._commonMstData.ParentId;
                        treeItem.EmployeeMstData.BaseData.Code = groupMasterWin._commonMstData.Code.Trim();
                        treeItem.EmployeeMstData.BaseData.Description = groupMasterWin._commonMstData.Description.Trim();
                        treeItem.EmployeeMstData.BaseData.GroupId = groupMasterWin._commonMstData.GroupId;
                        treeItem.EmployeeMstData.BaseData.RoleId = groupMasterWin._commonMstData.RoleId;
                        treeItem.EmployeeMstData.BaseData.TypeId = groupMasterWin._commonMstData.TypeId;

                        //Adding New Master to MstTreeViewItemList List
                        mstTreeViewItemList.Add(treeItem);

                        //Adding Master to LoginMstList
                        TalleTor.Constants.LoginUserSession._LoginMstDataList.Add(treeItem.EmployeeMstData.BaseData);
                        // New entries are shown in bold.
                        treeItem.FontWeight = FontWeights.Bold;

                        //this If clause will check whether it is group or is it master
                        if (groupMasterWin._commonMstData.Group.Id > 0)
                        {
                            List<PayRollYearMstTreeViewItem> mstTreeItemList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(groupMasterWin._commonMstData.Group.Id)).ToList();
                            if (mstTreeItemList != null && mstTreeItemList.Count > 0)
                            {
                                PayRollYearMstTreeViewItem item = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.Id.Equals(groupMasterWin._commonMstData.Group.Id)).ToList()[0];
                                item.Items.Add(treeItem);
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(treeItem);
                        }

                        // Only Id and Name are carried into the new GroupList entry, which feeds
                        // comboGroup.
                        PrivoLia.MstType mstType = new PrivoLia.MstType();
                        mstType.Id = groupMasterWin._commonMstData.Id;
                        mstType.Name = groupMasterWin._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);

                        //groupComboBox Loading
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }

        #endregion

        private void DeleteReorderMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteEmployeeEduDataGridRowData();
        }

        private void DeleteEmployeeEduDataGridRowData()
        {
            dgEducationalInformation.SelectionUnit = DataGridSelectionUnit.FullRow;
            // An empty source skips the delete entirely and only restores the selection mode and
            // focus.
            if (_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count > 0)
            {
                EmployeeEducationalInfoData delRow = this.dgEducationalInformation.CurrentCell.Item as EmployeeEducationalInfoData;
                // The row is removed only when the confirmation dialog returns true for "Yes".
                if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Deleting the last row replaces it with a new blank row, so the row count
                    // stays the same. For example, deleting row 3 of 3 still leaves 3 rows, the
                    // last one empty. Deleting any other row shrinks the source, and the row
                    // headers are renumbered to the new count.
                    EmployeeEducationalInfoData lastRow = _viewModel._employeeMstData.EmpEducationalInfoDataSource[_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count - 1];
                    if (delRow == lastRow)
                    {
                        _viewModel._employeeMstData.EmpEducationalInfoDataSource.Remove(delRow);
                        _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());
                    }
                    else
                    {
                        _viewModel._employeeMstData.EmpEducationalInfoDataSource.Remove(delRow);
                        //This is for PR Table single selection process
                        GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgEducationalInformation, _viewModel._employeeMstData.EmpEducationalInfoDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                }
            }
            dgEducationalInformation.SelectionUnit=DataGridSelectionUnit.CellOrRowHeader;
            // Focus goes back to the grid so keyboard navigation can continue after the delete.
            dgEducationalInformation.Focus();
        }

        private void dgclReorderRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgEducationalInformation.SelectionUnit = DataGridSelectionUnit.FullRow;
            // Switches to full-row selection and selects the current cell's item through an
            // as-cast, which gives null for items of any other type.
            this.dgEducationalInformation.SelectedItem = this.dgEducationalInformation.CurrentCell.Item as PrivoLia.GeneralSettingsRoundoffSettingsData;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgShifts.SelectionUnit = DataGridSelectionUnit.FullRow;
            // The same row selection for dgShifts, cast to EmployeeEducationalInfoData.
            this.dgShifts.SelectedItem = this.dgShifts.CurrentCell.Item as EmployeeEducationalInfoData;
        }

        private void editMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // The edit menu entry simply runs EditMasterProcess.
            EditMasterProcess();
        }

        private void newGroupMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // The new-group menu entry simply runs CreateNewGroup.
            CreateNewGroup();
        }
    }
}
