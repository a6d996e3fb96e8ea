/*
 * Runs the tree-view commands of the tax-class master screen: creating masters and groups, loading
 * a selected item into the edit form, making items inactive, renaming, reactivating inactive items
 * and moving an item under another group. Each command starts from masterTreeView.SelectedItem,
 * cast to TaxClassMstTreeViewItem, and most first call RefreshProcess to reset the form. Database
 * work goes through dch.GetResultFromDataBase with a Mst/MstData XElement and a TransType name. A
 * null or empty result string counts as success, after which the tree, _viewModel.GroupList and
 * comboGroup's ItemsSource are updated in memory. GroupId 1 marks a group and 0 a master, and
 * ParentId above 0 means the item sits under a parent node.
 */
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    public partial class TaxRates : UserControl, IMaster
    {
        #region Events

        /// <summary>
        /// Resets the form, then clears the tree selection so the group form opens with no selected
        /// context. CreateNewGroup, by contrast, keeps the selection and prefills the group combo
        /// from it.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();

            // SelectedItem is null when nothing is chosen. The cast assumes every node in
            // masterTreeView is a TaxClassMstTreeViewItem.
            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem item = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }

            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Same sequence as CreateGroup, but it opens the master form. The selection is dropped, so
        /// no default group is prefilled.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();

            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem item = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }

            ApplyCreateNewMasterData();
        }

        /// <summary>
        /// editMode is set to false so that a later save treats the form as a new record.
        /// comboGroup.Text is written after ApplyCreateNewMasterData has run, making the selected
        /// node's name the last value this method puts in the combo.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;

            ApplyCreateNewMasterData();

            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem selectedItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;

                // The selected node's name is used as the default group without checking its
                // GroupId. If a master node is selected, its own name is written into the combo.
                comboGroup.Text = selectedItem.TaxClassMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Mirrors CreateNewMaster for groups: it keeps the current selection and offers the
        /// selected node's name as the parent group.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;

            GroupCreationORUpdationProcess();

            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem selectedItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;

                comboGroup.Text = selectedItem.TaxClassMstData.BaseData.Name;
            }
        }

        #endregion

        #region Right-Click Events

        /// <summary>
        /// The context-menu path keeps the right-clicked selection, so the new master starts under
        /// that node.
        /// </summary>
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        #endregion

        #region Edit

        /// <summary>
        /// Unlike the double-click path, this handler reports a missing selection.
        /// EditMasterProcess on its own just does nothing when nothing is selected.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EditMasterProcess();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select the Master");
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Puts the form in edit mode and loads the selected node. A master (GroupId 0) is copied
        /// field by field into _viewModel._taxClassMstData, then its GST rows are copied, then the
        /// input panels are disabled. Any other GroupId is passed on to the group form. Exceptions
        /// are shown as messages.
        /// </summary>
        void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();

                    editMode = true;

                    TaxClassMstTreeViewItem selectedItem = masterTreeView.SelectedItem as TaxClassMstTreeViewItem;

                    // WHEN SELECTED ITEM BECOMES MASTER --> GroupId = 0
                    if (selectedItem.TaxClassMstData.BaseData.GroupId == 0)
                    {
                        // A master must belong to a group, so the group field is marked mandatory
                        // and the combo is enabled.
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;

                        lblMessage.Text = "Edit Master";

                        _viewModel._taxClassMstData.BaseData.Name = selectedItem.TaxClassMstData.BaseData.Name;
                        _viewModel._taxClassMstData.BaseData.Code = selectedItem.TaxClassMstData.BaseData.Code;
                        _viewModel._taxClassMstData.BaseData.Description = selectedItem.TaxClassMstData.BaseData.Description;
                        _viewModel._taxClassMstData.BaseData.GroupId = selectedItem.TaxClassMstData.BaseData.GroupId;
                        _viewModel._taxClassMstData.BaseData.ParentId = selectedItem.TaxClassMstData.BaseData.ParentId;
                        _viewModel._taxClassMstData.GroupData = selectedItem.TaxClassMstData.GroupData;

                        // When the item has a parent, GroupData is replaced by the GroupList entry
                        // with that Id, so the value bound to the combo is an instance from its
                        // own ItemsSource. If no entry matches, the selected item's own GroupData
                        // is kept.
                        if (_viewModel._taxClassMstData.BaseData.ParentId > 0)
                        {
                            List<MstType> ParentList = _viewModel.GroupList.Where(x => x.Id.Equals(_viewModel._taxClassMstData.BaseData.ParentId)).ToList();
                            if (ParentList.Count > 0)
                            {
                                _viewModel._taxClassMstData.GroupData = ParentList[0];
                            }
                        }

                        // SELECTED ITEM HAS TO GET AS AN OBJECT --> SO ANOTHER GENERATION
                        _viewModel._taxClassMstData.BaseData.Name = selectedItem.TaxClassMstData.BaseData.Name;
                        _viewModel._taxClassMstData.BaseData.Code = selectedItem.TaxClassMstData.BaseData.Code;
                        _viewModel._taxClassMstData.BaseData.Description = selectedItem.TaxClassMstData.BaseData.Description;
                        _viewModel._taxClassMstData.BaseData.GroupId = selectedItem.TaxClassMstData.BaseData.GroupId;
                        _viewModel._taxClassMstData.BaseData.ParentId = selectedItem.TaxClassMstData.BaseData.ParentId;
                        _viewModel._taxClassMstData.GroupData = selectedItem.TaxClassMstData.GroupData;


                        if (_viewModel._taxClassMstData.BaseData.ParentId > 0)
                        {
                            List<MstType> ParentList = _viewModel.GroupList.Where(x => x.Id.Equals(_viewModel._taxClassMstData.BaseData.ParentId)).ToList();
                            if (ParentList.Count > 0)
                            {
                                _viewModel._taxClassMstData.GroupData = ParentList[0];
                            }
                        }
                        // TaxType and the rates are assigned before TaxTypeChanged runs. The
                        // account fields below are assigned after it, so they are written over
                        // whatever that call sets.
                        _viewModel._taxClassMstData.TaxType = selectedItem.TaxClassMstData.TaxType;
                        _viewModel._taxClassMstData.CustomsDutyRate = selectedItem.TaxClassMstData.CustomsDutyRate;
                        _viewModel._taxClassMstData.AddlDutyRate = selectedItem.TaxClassMstData.AddlDutyRate;
                        _viewModel._taxClassMstData.BEDRate = selectedItem.TaxClassMstData.BEDRate;
                        _viewModel._taxClassMstData.ServiceTaxRate = selectedItem.TaxClassMstData.ServiceTaxRate;
                        _viewModel._taxClassMstData.EdCessRate = selectedItem.TaxClassMstData.EdCessRate;
                        _viewModel._taxClassMstData.SHEdCessRate = selectedItem.TaxClassMstData.SHEdCessRate;
                        _viewModel._taxClassMstData.VATRate = selectedItem.TaxClassMstData.VATRate;
                        _viewModel._taxClassMstData.CSTRate = selectedItem.TaxClassMstData.CSTRate;
                        _viewModel._taxClassMstData.DoesNotPostToPurchaseAccount = selectedItem.TaxClassMstData.DoesNotPostToPurchaseAccount;
                        _viewModel._taxClassMstData.DoesNotPostToSalesAccount = selectedItem.TaxClassMstData.DoesNotPostToSalesAccount;
                        _viewModel._taxClassMstData.OnMRP = selectedItem.TaxClassMstData.OnMRP;
                        TaxTypeChanged();

                        _viewModel._taxClassMstData.CustomsDutyAccountForPurchase = selectedItem.TaxClassMstData.CustomsDutyAccountForPurchase;
                        _viewModel._taxClassMstData.AddlDutyAccountForPurchase = selectedItem.TaxClassMstData.AddlDutyAccountForPurchase;
                        _viewModel._taxClassMstData.BEDAccountForPurchase = selectedItem.TaxClassMstData.BEDAccountForPurchase;
                        _viewModel._taxClassMstData.ServiceTaxAccountForPurchase = selectedItem.TaxClassMstData.ServiceTaxAccountForPurchase;
                        _viewModel._taxClassMstData.EdCessAccountForPurchase = selectedItem.TaxClassMstData.EdCessAccountForPurchase;
                        _viewModel._taxClassMstData.SHEdCessAccountForPurchase = selectedItem.TaxClassMstData.SHEdCessAccountForPurchase;
                        _viewModel._taxClassMstData.VATAccountForPurchase = selectedItem.TaxClassMstData.VATAccountForPurchase;
                        _viewModel._taxClassMstData.CSTAccountForPurchase = selectedItem.TaxClassMstData.CSTAccountForPurchase;

                        _viewModel._taxClassMstData.CustomsDutyAccountForSales = selectedItem.TaxClassMstData.CustomsDutyAccountForSales;
                        _viewModel._taxClassMstData.AddlDutyAccountForSales = selectedItem.TaxClassMstData.AddlDutyAccountForSales;
                        _viewModel._taxClassMstData.BEDAccountForSales = selectedItem.TaxClassMstData.BEDAccountForSales;
                        _viewModel._taxClassMstData.ServiceTaxAccountForSales = selectedItem.TaxClassMstData.ServiceTaxAccountForSales;
                        _viewModel._taxClassMstData.EdCessAccountForSales = selectedItem.TaxClassMstData.EdCessAccountForSales;
                        _viewModel._taxClassMstData.SHEdCessAccountForSales = selectedItem.TaxClassMstData.SHEdCessAccountForSales;
                        _viewModel._taxClassMstData.VATAccountForSales = selectedItem.TaxClassMstData.VATAccountForSales;
                        _viewModel._taxClassMstData.CSTAccountForSales = selectedItem.TaxClassMstData.CSTAccountForSales;

                        // Assign GSTData
                        if (selectedItem.TaxClassMstData.GSTDataSource != null && selectedItem.TaxClassMstData.GSTDataSource.Count > 0)
                        {
                            _viewModel._gstDataSource.Clear();

                            foreach (TaxClassGstData itemData in selectedItem.TaxClassMstData.GSTDataSource)
                            {
                                TaxClassGstData data = new TaxClassGstData();

                                data.FromValue1 = itemData.FromValue1;
                                data.GSTRate = itemData.GSTRate;
                                data.CGSTRate = itemData.CGSTRate;
                                data.IGSTRate = itemData.IGSTRate;
                                _viewModel._gstDataSource.Add(data);
                            }
                        }
                        // One empty row is appended after the copied rows whether or not any were
                        // copied. For example, 2 source rows give a grid of 3.
                        _viewModel._gstDataSource.Add(new TaxClassGstData());

                        // The master panel and the GST grid are disabled once the record has
                        // loaded.
                        wpMaster.IsEnabled = false;
                        dgGstRates.IsEnabled = false;
                        // WHEN SELECTED ITEM BECOMES GROUP --> GroupId = 1
                    }
                    else
                    {
                        // GroupId is not 0 here, so the node is edited through the group
                        // creation/update form.
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        #endregion

        #region Inactive
        /// <summary>
        /// Only leaf nodes can be made inactive. A node with children is refused with a message.
        /// The two-button MessageBox returns true for the first button, which continues the
        /// process.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                TaxClassMstTreeViewItem selectedItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;

                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(MessageType.Error, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the node is validated and removed from the
                        // tree.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select the Master");
            }
        }

        /// <summary>
        /// Asks the database whether the node may be made inactive, sending &lt;Mst&gt;&lt;MstData
        /// MstId="..."/&gt;&lt;/Mst&gt; with the tax-class validation transaction. Only an empty
        /// result lets the in-memory changes go ahead. A non-empty result leaves the node as it is,
        /// with no message from this method.
        /// </summary>
        void InactivationProcess(TaxClassMstTreeViewItem selectedItem)
        {
            try
            {
                long MstId = selectedItem.TaxClassMstData.BaseData.Id;

                var mdata = new XElement("MstData",
                                new XAttribute("MstId", MstId));

                var mst = new XElement("Mst", mdata);

                string Result = dch.GetResultFromDataBase(SPName.sp_StockPostingMstTransaction.ToString(), mst, TransType.Mst_StockPosting_Validation_TaxClass.ToString());

                if (string.IsNullOrEmpty(Result))
                {
                    // InActiveMaster
                    selectedItem.TaxClassMstData.BaseData.Inactive = 1;

                    // A group is also taken out of GroupList so the combo no longer offers it. If
                    // no entry has that Id, indexing [0] throws, and the catch below shows the
                    // error.
                    if (selectedItem.TaxClassMstData.BaseData.GroupId == 1)
                    {
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.TaxClassMstData.BaseData.Id)).ToList()[0]);
                        //Refresh GroupListComboBox
                        comboGroup.ItemsSource = null;
                        // Setting ItemsSource to null and back makes the combo read the changed
                        // list again.
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // While InactiveMaster , delete that Master in TreeView
                    if (selectedItem.TaxClassMstData.BaseData.ParentId > 0)
                    {
                        // A ParentId above 0 means the node is nested, so it is removed from its
                        // parent node's Items. Top-level nodes are removed from the tree itself.
                        TaxClassMstTreeViewItem parentitem = (TaxClassMstTreeViewItem)selectedItem.Parent;
                        parentitem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }
        #endregion

        #region Rename
        /// <summary>
        /// F2 starts a rename, the same as the context-menu item.
        /// </summary>
        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                RenameProcess();
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// Shows the rename dialog with the node's current header. On confirm, it checks for a
        /// duplicate name among masters of the same TypeId, excluding this Id, and then writes the
        /// new name to the database. An empty result updates the header, BaseData.Name and, for
        /// groups, the GroupList entry. A duplicate name causes no change here.
        /// </summary>
        void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();

                    TaxClassMstTreeViewItem renamebleItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow rmw = new RenameMastersWindow();

                    long MstId = renamebleItem.TaxClassMstData.BaseData.Id;
                    // The current name is read from the tree header and trimmed, not from
                    // BaseData.Name.
                    string CurrentName = ((TaxClassMstTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    rmw.txtCurrentName.Text = CurrentName.Trim();

                    rmw.cwin.ShowDialog();

                    if (rmw.renameClicked)
                    {
                        if (!new MstHelper().DuplicateMasterExists(rmw.NewName, renamebleItem.TaxClassMstData.BaseData.TypeId, true, renamebleItem.TaxClassMstData.BaseData.Id))
                        {
                            string Result = RenameDataProcess(MstId, rmw.NewName);

                            if (string.IsNullOrEmpty(Result))
                            {
                                //Refresh Item Header
                                renamebleItem.Header = rmw.NewName;
                                renamebleItem.TaxClassMstData.BaseData.Name = rmw.NewName;

                                //Refresh GroupListComboBox
                                if (renamebleItem.TaxClassMstData.BaseData.GroupId == 1)
                                {
                                    // The matching GroupList entry is renamed in place and the
                                    // combo is rebound so it shows the new name.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.TaxClassMstData.BaseData.Id)).ToList()[0].Name = rmw.NewName;

                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        // If the dialog closed with OK but without a rename, the whole process
                        // starts again from the same selection. The selection is cleared only
                        // after that nested call returns.
                        if (rmw.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }

                    // The node is deselected after every path through the dialog, including a
                    // failed or duplicate rename.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData MstId="..." Name="..."/&gt;&lt;/Mst&gt; with the rename
        /// transaction and returns the database's result string unchanged. The caller treats null
        /// or empty as success.
        /// </summary>
        string RenameDataProcess(long mstId, string newName)
        {
            var mdata = new XElement("MstData",
                                new XAttribute("MstId", mstId),
                                new XAttribute("Name", newName));

            var mst = new XElement("Mst", mdata);

            // Rename Master
            return dch.GetResultFromDataBase(SPName.sp_StockPostingMstTransaction.ToString(), mst, TransType.Mst_StockPosting_Rename_TaxClass.ToString());
        }

        #endregion

        #region Show Inactive Masters
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Fetches the inactive masters of MasterTypeId as XML and shows them for selection. The
        /// chosen items are activated in a single database call. On success, each item's Inactive
        /// flag is set to 0 in the session list and in mstTreeViewItemList, then the tree and
        /// GroupList are rebuilt. An empty fetch result only shows a message.
        /// </summary>
        void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();

                var mdata = new XElement("MstData",
                                new XAttribute("TypeId", MasterTypeId));

                var mst = new XElement("Mst", mdata);

                string InactiveMastersData = dch.GetResultFromDataBase(SPName.sp_StockPostingMstTransaction.ToString(), mst, TransType.Mst_StockPosting_GetInactiveMasters.ToString());

                if (!string.IsNullOrEmpty(InactiveMastersData))
                {
                    // Will get Data in the form of XElement
                    XElement xe = XElement.Parse(InactiveMastersData);

                    // The parsed XML and MasterTypeId are handed to the window, which builds the
                    // selectable items from them.
                    ShowInactiveMastersWindow simw = new ShowInactiveMastersWindow(xe, MasterTypeId);
                    simw.cwin.ShowDialog();

                    if (simw.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> ActivationItemsList = simw.BaseMstTreeViewItemList;

                        if (ActivationItemsList != null && ActivationItemsList.Count > 0)
                        {
                            // All chosen items are packed into one XElement, so activation is one
                            // database call for the whole selection.
                            XElement ie = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(ActivationItemsList);

                            string Result = dch.GetResultFromDataBase(SPName.sp_StockPostingMstTransaction.ToString(), ie, TransType.Mst_StockPosting_ActivateMaster_TaxClass.ToString());

                            // Local flags change only after the database reports success. The tree
                            // is rebuilt from mstTreeViewItemList only after every flag has been
                            // reset.
                            if (string.IsNullOrEmpty(Result))
                            {
                                foreach (BaseMstTreeViewItem item in ActivationItemsList)
                                {
                                    // Activation Process for Other Hierarchies
                                    List<CommonMstData> OtheData = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList();
                                    // The shared session list LoginUserSession._LoginMstDataList
                                    // is updated too. Only the first entry with a matching Id is
                                    // set active.
                                    if (OtheData != null && OtheData.Count > 0)
                                    {
                                        TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(item.BaseData.Id)).ToList()[0].Inactive = 0;
                                    }

                                    // Activation Process in This Hierarchie
                                    mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].TaxClassMstData.BaseData.Inactive = 0;
                                }

                                // Refresh TreeView
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);

                                // Refresh ParentComboBox
                                _viewModel.GroupList = GetGroupList();

                                // Refresh ParentComboBox
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // OK without an activation reopens the process through the public entry
                        // point, which fetches the inactive list again.
                        if (simw.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    // A null or empty database result means there are no inactive masters of this
                    // type.
                    msh.MessageBox(MessageType.Error, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        #endregion

        #region Move

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Builds the list of groups the selected node may move to, shows MoveMastersWindow and, on
        /// confirm, hands the moving Id, the current parent's name and the target tree node to
        /// MovingMasterToTheNewSelectedParent. Candidates are all groups except the node itself,
        /// its current parent, and groups lying under the moving node's direct child groups. OK
        /// without a choice restarts the process.
        /// </summary>
        void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                // This extra entry is offered only when a nested group is being moved. Its first
                // argument is 0 and its label is fixed, while real candidates get the BaseData of
                // their tree node.
                BaseMstTreeViewItem addingAsDirectParentItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");

                List<BaseMstTreeViewItem> MstTreeItemList = new List<BaseMstTreeViewItem>();

                TaxClassMstTreeViewItem moveMasterItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
                long moveMstId = moveMasterItem.TaxClassMstData.BaseData.Id;
                string CurrrentParent = string.Empty;

                // Only top-level nodes are scanned here. Nested groups are added by the recursive
                // helper before their top-level group. For example, root group A holding group B,
                // which holds group C, yields the list C, B, A.
                foreach (TaxClassMstTreeViewItem item in masterTreeView.Items)
                {
                    if (item.TaxClassMstData.BaseData.GroupId == 1)
                    {
                        // Mechanism for Child Master not Having the Parent Master Id
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, MstTreeItemList);
                        }

                        BaseMstTreeViewItem groupItem = new BaseMstTreeViewItem(0, string.Empty);
                        groupItem.BaseData = item.TaxClassMstData.BaseData;
                        MstTreeItemList.Add(groupItem);
                    }
                }

                // Master only can be Added to Parent Master
                if (moveMasterItem.TaxClassMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.TaxClassMstData.BaseData.GroupId == 1)
                    {
                        MstTreeItemList.Add(addingAsDirectParentItem);
                    }

                    // Only nested nodes have a parent to show. For a top-level node,
                    // CurrrentParent stays empty and nothing is removed here.
                    CurrrentParent = ((TaxClassMstTreeViewItem)moveMasterItem.Parent).TaxClassMstData.BaseData.Name;
                    TaxClassMstTreeViewItem parentItem = (TaxClassMstTreeViewItem)moveMasterItem.Parent;
                    // The current parent is removed so it is not offered as a destination. Only
                    // the first entry with that Id is removed.
                    List<BaseMstTreeViewItem> removeItemList = MstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.TaxClassMstData.BaseData.Id)).ToList();
                    if (removeItemList.Count > 0)
                    {
                        MstTreeItemList.Remove(removeItemList[0]);
                    }
                }

                // Remove own instance
                List<BaseMstTreeViewItem> removeOneItemList = MstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.TaxClassMstData.BaseData.Id)).ToList();
                // The node's own entry is removed, so a group cannot be picked as its own parent.
                if (removeOneItemList.Count > 0)
                {
                    MstTreeItemList.Remove(removeOneItemList[0]);
                }

                MoveMastersWindow mww = new MoveMastersWindow(MstTreeItemList);
                mww.txtMasterName.Text = moveMasterItem.TaxClassMstData.BaseData.Name;
                mww.txtCurrentParent.Text = CurrrentParent;

                mww.cwin.ShowDialog();

                if (mww.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = mww.NewParentBaseMstTreeItem;

                    // The chosen Id is looked up in mstTreeViewItemList. When nothing matches, as
                    // with an Id of 0, a blank TaxClassMstTreeViewItem(0, empty) is passed as the
                    // target instead.
                    List<TaxClassMstTreeViewItem> newMstTreeItemList = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    TaxClassMstTreeViewItem newParentMstTreeMstItem = new TaxClassMstTreeViewItem(0, string.Empty);

                    if (newMstTreeItemList.Count > 0)
                    {
                        newParentMstTreeMstItem = newMstTreeItemList[0];
                    }

                    if (newParentItem.BaseData.Name == addingAsDirectParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(moveMstId, CurrrentParent, newParentMstTreeMstItem);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMstId, CurrrentParent, newParentMstTreeMstItem);
                    }
                }
                else
                {
                    // OK without a move rebuilds the candidate list and shows the dialog again.
                    if (mww.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }

                // The moved node is deselected after the dialog closes, whatever the outcome.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select the Master");
            }
        }

        /// <summary>
        /// Walks the groups below item depth-first and adds each child group after its own
        /// descendants. Masters are skipped, and their children are not visited. It reads
        /// masterTreeView.SelectedItem on every call, so it depends on the moving node still being
        /// selected.
        /// </summary>
        void AddingMstTreeItemToMstTreeItemList(TaxClassMstTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            TaxClassMstTreeViewItem selectedMstTreeItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;

            if (item.HasItems)
            {
                foreach (TaxClassMstTreeViewItem childItem in item.Items)
                {
                    if (childItem.TaxClassMstData.BaseData.GroupId == 1)
                    {
                        // Child groups whose ParentId is the moving node's Id are skipped together
                        // with their subtrees. A group therefore cannot be moved under one of its
                        // direct child groups or anything below them.
                        if (childItem.TaxClassMstData.BaseData.ParentId != selectedMstTreeItem.TaxClassMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(childItem, mstTreeItemList);

                            BaseMstTreeViewItem groupItem = new BaseMstTreeViewItem(0, string.Empty);
                            groupItem.BaseData = childItem.TaxClassMstData.BaseData;
                            mstTreeItemList.Add(groupItem);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
