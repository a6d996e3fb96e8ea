/*
 * Handles the Student screen's tree of master records and its entry form, serving the context
 * menu, toolbar, keyboard and image buttons. Rename, inactivate and move each send a small XML
 * document to the SaveOrUpdateOrDeleteMasterData procedure through dch.GetResultFromDataBase. Only
 * when the returned string is null or empty is the change copied into the tree items, the view
 * model's GroupList and the comboGroup binding. Items whose GroupId is 1 are treated as groups
 * throughout: they get the full context menu, appear in GroupList and are the only ones searched
 * when offering new parents. RefreshProcess resets the form and view model before most of these
 * operations. The image buttons store chosen file paths from under the application's base
 * directory in the view model.
 */
namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using RalbeFen.Helpers;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Xml.Linq;
    using MessageType = TalleTor.LandevelEnums.MessageType;

    /// <summary>
    /// Interaction logic for Student.xaml
    /// </summary>
    public partial class Student : UserControl, IMaster
    {


        #region RightButtonClick Methods

        /// <summary>
        /// Shows RenameMastersWindow prefilled with the trimmed header, and checks the new name
        /// with MstHelper.DuplicateMasterExists using the item's type and id. It saves through
        /// RenameDataProcess and, on an empty result, updates the header, the data name and, for
        /// groups, the GroupList entry. Exceptions, including a missing GroupList entry, end up in
        /// the catch and are shown as an error message.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Resets the form and view model first; the selected tree item is read after
                    // this call, so the reset must leave the selection in place.
                    RefreshProcess();
                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow rnMstWin = new RenameMastersWindow();
                    long renamebleMstId = renamebleItem._studentMstData.BaseData.Id;
                    string headerContent = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    rnMstWin.txtCurrentName.Text = headerContent.Trim();
                    rnMstWin.cwin.ShowDialog();

                    if (rnMstWin.renameClicked)
                    {

                        // The save runs only when this returns false; when it returns true nothing
                        // is saved and this method shows no message of its own.
                        if (!new MstHelper().DuplicateMasterExists(rnMstWin.NewName, renamebleItem._studentMstData.BaseData.TypeId, true, renamebleItem._studentMstData.BaseData.Id))
                        {
                            // A null or empty return from the database helper means success; any
                            // other text is an error and leaves the tree and data unchanged.
                            string errorMsg = RenameDataProcess(renamebleMstId, rnMstWin.NewName);
                            if (string.IsNullOrEmpty(errorMsg))
                            {
                                renamebleItem.Header = rnMstWin.NewName;
                                renamebleItem._studentMstData.BaseData.Name = rnMstWin.NewName;
                                // Group items also live in _viewModel.GroupList, which feeds
                                // comboGroup, so their name has to be changed there too.
                                if (renamebleItem._studentMstData.BaseData.GroupId == 1)
                                {
                                    // ToList()[0] throws if no GroupList entry has this Id; the
                                    // catch below then shows the message, after the database and
                                    // the tree header have already been renamed.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem._studentMstData.BaseData.Id)).ToList()[0].Name = rnMstWin.NewName;
                                    // Setting ItemsSource to null and back to the same list makes
                                    // the combo re-read the renamed entry, because the list
                                    // reference itself never changes.
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }

                    }
                    else
                    {
                        // OK was pressed without a rename being confirmed, so the whole process
                        // starts again recursively, reading the still-selected item and reopening
                        // the dialog.
                        if (rnMstWin.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }

                    // Runs after any recursive retry has returned, so the item ends up deselected
                    // either way.
                    renamebleItem.IsSelected = false;

                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select the Master");
                }
            }
            catch (Exception excp)
            {
                msh.MessageBox(MessageType.Error, excp.Message);
            }
        }

        /// <summary>
        /// Builds, for example with id 42 and name "A", the element Mst containing MstData with
        /// MstId="42" and Name="A", and sends it with transaction type Update. Returns the helper's
        /// result string unchanged; callers treat null or empty as success.
        /// </summary>
        private string RenameDataProcess(long mstId, string newName)
        {


            XElement Mst = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("Name", newName)
                                         ));
            return dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateOrDeleteMasterData.ToString(), Mst, LandevelEnums.TransType.Update.ToString());
        }

        /// <summary>
        /// Inactivation is allowed only for leaf items; an item with children is refused, and a
        /// leaf needs a Yes answer before anything is sent.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {

            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem inactivatableItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (!inactivatableItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Info, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(inactivatableItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Do not Inactive the Master,Because Child Masters are there");
                }

            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
            }
        }

        /// <summary>
        /// Sends only MstId with the InactiveMaster transaction. On success it sets Inactive to 1
        /// in the shared data, drops group items from GroupList and rebinds comboGroup, then
        /// removes the tree item. Errors are shown through the catch; a non-empty result string is
        /// not shown here.
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                long mstId = selectedItem._studentMstData.BaseData.Id;

                XElement Mst = new XElement("Mst",
                                            new XElement("MstData",
                                                new XAttribute("MstId", mstId)
                                             ));
                string errorMsg = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateOrDeleteMasterData.ToString(), Mst, LandevelEnums.TransType.InactiveMaster.ToString());
                if (string.IsNullOrEmpty(errorMsg))
                {
                    selectedItem._studentMstData.BaseData.Inactive = 1;
                    if (selectedItem._studentMstData.BaseData.GroupId == 1)
                    {
                        // ToList()[0] throws if the group is missing from GroupList; by then the
                        // database change is done and Inactive is already 1, but the tree item
                        // stays until a refresh.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._studentMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // A positive ParentId is taken to mean the item sits under another tree item,
                    // whose Items collection it must leave; otherwise it is a root item of
                    // masterTreeView.
                    if (selectedItem._studentMstData.BaseData.ParentId > 0)
                    {
                        EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception excp)
            {
                msh.MessageBox(MessageType.Error, excp.Message);
            }


        }



        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {

            MoveMasterProcess();

        }

        /// <summary>
        /// Builds the list of possible new parents, opens MoveMastersWindow with it and, when a
        /// parent is chosen, hands the move to MovingMasterToTheNewSelectedParent. The selected
        /// item must stay selected until that call returns, because the move method reads
        /// masterTreeView.SelectedItem again.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Placeholder candidate with id 0, added only for nested groups; a new parent with
                // id 0 sends the item to the tree root in MovingMasterToTheNewSelectedParent.
                BaseMstTreeViewItem noParentItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");

                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                long mstid = moveMasterItem._studentMstData.BaseData.Id;
                // Stays empty for root items; the move method uses an empty name to know that the
                // item must be removed from masterTreeView.Items rather than from a parent.
                string currentParent = string.Empty;

                // Every root item becomes a candidate, groups and non-groups alike, and nested
                // groups are collected first. For root group G with child group C and grandchild
                // group D, the list reads D, C, G.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item._studentMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                    }
                    // Candidates share the tree item's BaseData object rather than a copy, so Id
                    // lookups later match the tree data directly.
                    BaseMstTreeViewItem bitem = new BaseMstTreeViewItem(0, string.Empty);
                    bitem.BaseData = item._studentMstData.BaseData;
                    mstTreeItemList.Add(bitem);
                }
                // For nested items, the current parent is removed from the candidates so the item
                // cannot be moved to where it already is; only the first match is removed.
                if (moveMasterItem._studentMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem._studentMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(noParentItem);
                    }
                    currentParent = ((EducationManagementTreeViewItem)moveMasterItem.Parent)._studentMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    List<BaseMstTreeViewItem> currentParentItemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem._studentMstData.BaseData.Id)).ToList();
                    if (currentParentItemList.Count > 0)
                    {
                        mstTreeItemList.Remove(currentParentItemList[0]);
                    }

                }
                // Removes the item itself from the candidates so it cannot become its own parent.
                List<BaseMstTreeViewItem> mergingparentItemList = mstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem._studentMstData.BaseData.Id)).ToList();
                if (mergingparentItemList.Count > 0)
                {
                    mstTreeItemList.Remove(mergingparentItemList[0]);
                }
                MoveMastersWindow movMstWin = new MoveMastersWindow(mstTreeItemList);
                movMstWin.txtMasterName.Text = moveMasterItem._studentMstData.BaseData.Name;
                movMstWin.txtCurrentParent.Text = currentParent;
                movMstWin.cwin.ShowDialog();

                if (movMstWin.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = movMstWin.NewParentBaseMstTreeItem;

                    // Maps the chosen candidate back to its tree item through
                    // EducationManagementTreeViewItemList by Id; if none matches, a new empty
                    // EducationManagementTreeViewItem is passed on instead.
                    List<EducationManagementTreeViewItem> currentNewParentItemList = EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    EducationManagementTreeViewItem newParentItemMstTreeItem = new EducationManagementTreeViewItem();
                    if (currentNewParentItemList.Count > 0)
                    {
                        newParentItemMstTreeItem = currentNewParentItemList[0];
                    }

                    if (newParentItem.BaseData.Name == noParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstid, currentParent, newParentItemMstTreeItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstid, currentParent, newParentItemMstTreeItem);
                    }
                }
                else
                {
                    // Same retry rule as renaming: OK without a confirmed move reopens the dialog
                    // recursively.
                    if (movMstWin.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please Select the Master");
            }
        }

        /// <summary>
        /// Depth-first walk that adds a group's nested groups to the list, each after its own
        /// descendants. Non-group children are skipped with their whole subtree. A group whose
        /// ParentId equals the selected item's Id is also skipped with its subtree, so the moved
        /// item's direct child groups and everything below them are never offered.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            EducationManagementTreeViewItem selecteditem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem itm in item.Items)
                {
                    if (itm._studentMstData.BaseData.GroupId == 1)
                    {
                        if (itm._studentMstData.BaseData.ParentId != selecteditem._studentMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(itm, mstTreeItemList);
                            BaseMstTreeViewItem bitem = new BaseMstTreeViewItem(0, string.Empty);
                            bitem.BaseData = itm._studentMstData.BaseData;
                            mstTreeItemList.Add(bitem);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sends MstId and the new ParentId with the UpdateParentId transaction and, on an empty
        /// result, mirrors the move in the tree. The moved item is taken from
        /// masterTreeView.SelectedItem, so it must still be selected when this runs.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(long mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement Mst = new XElement("Mst",
                      new XElement("MstData",
                          new XAttribute("MstId", mstId),
                          new XAttribute("ParentId", newParentTreeItem._studentMstData.BaseData.Id)
                       ));
                string errorMsg = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateOrDeleteMasterData.ToString(), Mst, LandevelEnums.TransType.UpdateParentId.ToString());
                if (string.IsNullOrEmpty(errorMsg))
                {
                    EducationManagementTreeViewItem movableItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // The item is detached from its old place before being added elsewhere; a WPF
                    // element can have only one logical parent, so adding it while still attached
                    // would throw.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem oldParentItem = (EducationManagementTreeViewItem)movableItem.Parent;
                        oldParentItem.Items.Remove(movableItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(movableItem);
                    }

                    //Updating the MstTreeItem value in the Master List.
                    EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Id.Equals(mstId)).ToList()[0]._studentMstData.BaseData.ParentId = newParentTreeItem._studentMstData.BaseData.Id;


                    // A new parent id of 0 means the item goes to the root of the tree, which is
                    // how the id-0 placeholder from MoveMasterProcess is honoured.
                    if (newParentTreeItem._studentMstData.BaseData.Id != 0)
                    {
                        EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Id.Equals(mstId)).ToList()[0]._studentMstData.BaseData.ParentId = newParentTreeItem._studentMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(movableItem);
                    }
                    else
                    {
                        EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Id.Equals(mstId)).ToList()[0]._studentMstData.BaseData.ParentId = newParentTreeItem._studentMstData.BaseData.Id;
                        masterTreeView.Items.Add(movableItem);
                    }
                }
            }
            catch (Exception excp)
            {
                msh.MessageBox(MessageType.Error, excp.Message);
            }


        }
        #endregion
        #region ToolBar Buttons
        /// <summary>
        /// Full reset of the form: view model values, selected group and branch, new-master
        /// defaults and the search text.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._studentMstData.GroupData = null;
            _viewModel._studentMstData.Branch = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// Resets the view model values, puts focus in the name box and re-enables the group combo
        /// and the academic year, branch, class, section, admission number and roll number panels.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
            spAcademicYear.IsEnabled = true;
            spBranch.IsEnabled = true;
            spClass.IsEnabled = true;
            spSection.IsEnabled = true;
            spAdmissionNo.IsEnabled = true;
            spRollNo.IsEnabled = true;
        }


        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Starts group creation outside edit mode, prefilling comboGroup with the selected tree
        /// item's name when one is selected, then runs GroupCreationORUpdationProcess.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem._studentMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        /// <summary>
        /// Same setup as CreateNewGroup but for a plain master; the combo is prefilled after
        /// ApplyCreateNewMasterData has run.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem._studentMstData.BaseData.Name;
            }
        }


        /// <summary>
        /// Runs the configuration for this screen's masterTypeId and reports false in every case.
        /// </summary>
        public bool SaveConfiguration()
        {
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
            return false;
        }


        /// <summary>
        /// F2 on the tree starts the same rename flow as the context menu.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }
        /// <summary>
        /// Resets the form and rebuilds masterTreeView from EducationManagementTreeViewItemList.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, EducationManagementTreeViewItemList);
        }

        /// <summary>
        /// Unlike CreateNewGroup, this clears the tree selection and does not prefill comboGroup
        /// before starting group creation.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Like ClearAllControls, but it also leaves edit mode and rebinds comboBranch to the view
        /// model's BranchList.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;
            _viewModel._studentMstData.GroupData = null;
            _viewModel._studentMstData.Branch = null;
            comboBranch.ItemsSource = _viewModel.BranchList;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// Picks the context menu layout on right click: one layout for group items, another for
        /// other items, and everything hidden when nothing is selected.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {


            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                EducationManagementTreeViewItem selecteditem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (selecteditem._studentMstData.BaseData.GroupId == 1)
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


        /// <summary>
        /// Layout for group items: new group, new master, edit, move, refresh and rename are shown.
        /// </summary>
        public void GetContextMenuAllItemsVisible()
        {
            newGroupMenuItem.Visibility = Visibility.Visible;
            newMasterMenuItem.Visibility = Visibility.Visible;
            editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Collapsed;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Layout for non-group items: the new group and new master entries are hidden, while edit,
        /// move, refresh and rename stay visible, and inactivation is shown for users passing
        /// ValidationForAdminUser.
        /// </summary>
        public void GetContextMenuVisibleAndCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Visible;
            if (UserValidationHelper.ValidationForAdminUser())
            {
                inactiveMenuItem.Visibility = Visibility.Visible;
            }
            moveMenuItem.Visibility = Visibility.Visible;
            refreshMenuItem.Visibility = Visibility.Visible;
            renameMenuItem.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Nothing selected, so every context menu entry is hidden.
        /// </summary>
        public void GetContextMenuAllItemsCollapsed()
        {
            newGroupMenuItem.Visibility = Visibility.Collapsed;
            newMasterMenuItem.Visibility = Visibility.Collapsed;
            editMenuItem.Visibility = Visibility.Collapsed;
            inactiveMenuItem.Visibility = Visibility.Collapsed;
            moveMenuItem.Visibility = Visibility.Collapsed;
            refreshMenuItem.Visibility = Visibility.Collapsed;
            renameMenuItem.Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Clears the combo selection, then sets GroupData to the GroupList entry whose Id equals
        /// the selected item's ParentId. If none matches, as for a root item with ParentId 0,
        /// GroupData keeps its previous value.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.SelectedIndex = -1;
                if (selectedItem._studentMstData.BaseData.GroupId == 1)
                {
                    List<MstType> selectedGroupData = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._studentMstData.BaseData.ParentId)).ToList();
                    if (selectedGroupData.Count > 0)
                    {
                        _viewModel._studentMstData.GroupData = selectedGroupData[0];
                    }
                }
                else
                {
                    long parentId = selectedItem._studentMstData.BaseData.ParentId;
                    List<MstType> selectedGroupData = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (selectedGroupData.Count > 0)
                    {
                        _viewModel._studentMstData.GroupData = selectedGroupData[0];
                    }
                }
            }
        }

        /// <summary>
        /// Same reset and tree rebuild as Refresh, triggered from the context menu.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, EducationManagementTreeViewItemList);
        }



        #endregion

        #region OtherMethods
        /// <summary>
        /// Lets the user choose an image starting in the application's base directory. A cancelled
        /// dialog leaves FileName empty, so nothing changes. Any chosen path clears the current
        /// photo first, so a rejected choice still leaves it cleared.
        /// </summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            string directorypath = AppDomain.CurrentDomain.BaseDirectory;
            var dir = new DirectoryInfo(directorypath);
            if (!dir.Exists) dir.Create();

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = directorypath;
            fileDialog.Filter = "BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";
            fileDialog.ShowDialog();
            string imagepath = fileDialog.FileName;
            if (!string.IsNullOrEmpty(imagepath))
            {
                ClearImage();
                // Only files under the base directory are accepted; for example, with base C:\App\
                // the file C:\App\photos\a.png is accepted, while D:\a.png gets the "Please Select
                // Proper Image." message.
                if (imagepath.StartsWith(directorypath))
                {
                    if (File.Exists(imagepath))
                    {
                        _viewModel._studentMstData.ImagePath = imagepath;
                        BitmapImage bitmap = new BitmapImage(new Uri(imagepath));
                        imgPhoto.Source = bitmap;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }
        /// <summary>
        /// Shows an empty BitmapImage and clears ImagePath so the view model no longer refers to
        /// the old file.
        /// </summary>
        public void ClearImage()
        {
            imgPhoto.Source = new BitmapImage();
            _viewModel._studentMstData.ImagePath = string.Empty;
        }

        /// <summary>
        /// Same flow as btnImage_Click, but stores the path in FatherImagePath and shows the
        /// picture in img2Photo.
        /// </summary>
        private void btnImage2_Click(object sender, RoutedEventArgs e)
        {
            string directorypath = AppDomain.CurrentDomain.BaseDirectory;
            var dir = new DirectoryInfo(directorypath);
            if (!dir.Exists) dir.Create();

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = directorypath;
            fileDialog.Filter = "BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";
            fileDialog.ShowDialog();
            string imagepath = fileDialog.FileName;
            if (!string.IsNullOrEmpty(imagepath))
            {
                ClearImage2();
                if (imagepath.StartsWith(directorypath))
                {
                    if (File.Exists(imagepath))
                    {
                        _viewModel._studentMstData.FatherImagePath = imagepath;
                        BitmapImage bitmap = new BitmapImage(new Uri(imagepath));
                        img2Photo.Source = bitmap;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearImage2_Click(object sender, RoutedEventArgs e)
        {
            ClearImage2();
        }
        /// <summary>
        /// Counterpart of ClearImage for the second picture and FatherImagePath.
        /// </summary>
        public void ClearImage2()
        {
            img2Photo.Source = new BitmapImage();
            _viewModel._studentMstData.FatherImagePath = string.Empty;
        }
        #endregion

        /// <summary>
        /// Search button simply delegates to SearchTheMaster.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
    }
}
