/*
 * Loads XML rows into the view model's item data and handles the tree's right-click actions on
 * masters: inactivating a master or group, renaming, recovering inactive masters and moving a
 * master under another group. Each action reads the selected FusilMastersTreeViewItem from
 * masterTreeView and calls RefreshProcess. It then shows a modal window through cwin.ShowDialog
 * and sends an XElement request to dch.GetResultFromDataBase with a stored procedure name and a
 * TransType. Inactivation, rename and recovery change the tree and BaseData only when the returned
 * string is null or empty, while group inactivation parses a non-empty result as the child groups
 * to process next. When a dialog closes with cwin.OKClicked set but without its own action flag,
 * the same process runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;

using PrivoLia;

using GarlaRex.Helpers;

using GarlaRex.ControlFactory;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductsMst.xaml
    /// </summary>
    public partial class ProductsMst : UserControl, IMaster
    {
        #region XML Readers Mechanisms

        #region GetAdhocCostData
        /// <summary>
        /// Turns each child element of xele into an ItemAdhocCostData and appends it to
        /// AdhocCostDataSource. Every attribute is optional and a missing one leaves the property
        /// at its default. Convert.ToInt64 and Convert.ToDecimal throw on non-numeric text, and
        /// nothing here catches that, so the exception reaches the caller with the rows read so far
        /// already added.
        /// </summary>
        private void GetAdhocCostData(XElement xele)
        {
            foreach (XElement node in xele.Elements())
            {
                ItemAdhocCostData itemAdhocCostData = new ItemAdhocCostData();
                if (node.Attribute("MstId") != null)
                    itemAdhocCostData.MstId = Convert.ToInt64(node.Attribute("MstId").Value);
                // The component is resolved through lh by its id, and only BaseData of the
                // returned item is kept.
                if (node.Attribute("ComponentId") != null)
                    itemAdhocCostData.Component = lh.GetProductMstItemMstDataById(node.Attribute("ComponentId").Value).BaseData;
                if (node.Attribute("WeightLoss") != null)
                    itemAdhocCostData.WeightLoss = Convert.ToDecimal(node.Attribute("WeightLoss").Value);
                if (node.Attribute("StackHeight") != null)
                    itemAdhocCostData.StackHeight = Convert.ToDecimal(node.Attribute("StackHeight").Value);
                if (node.Attribute("Cost") != null)
                    itemAdhocCostData.Cost = Convert.ToDecimal(node.Attribute("Cost").Value);
                if (node.Attribute("CalcOnUnit") != null)
                    itemAdhocCostData.CalcOnUnit = Convert.ToInt32(node.Attribute("CalcOnUnit").Value);
                _viewModel._itemMstData.AdhocCostDataSource.Add(itemAdhocCostData);
            }
            // One blank ItemAdhocCostData is appended after the loaded rows, so with three child
            // elements the source ends with four entries, and with none it holds just the blank
            // one.
            _viewModel._itemMstData.AdhocCostDataSource.Add(new ItemAdhocCostData());
        }
        #endregion

        #region GetStagesData
        /// <summary>
        /// Same pattern as GetAdhocCostData for stage rows. StageId is looked up with
        /// lh.GetCommonMstData, and Index is kept as raw text. Unlike the adhoc, color and size
        /// loaders, no blank row is appended at the end.
        /// </summary>
        private void GetStagesData(XElement xele)
        {
            foreach (XElement node in xele.Elements())
            {
                ItemStagesData itemStageData = new ItemStagesData();
                if (node.Attribute("MstId") != null)
                    itemStageData.MstId = Convert.ToInt64(node.Attribute("MstId").Value);
                if (node.Attribute("StageId") != null)
                    itemStageData.Stages = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("StageId").Value));
                if (node.Attribute("Sequence") != null)
                    itemStageData.Sequence = Convert.ToInt32(node.Attribute("Sequence").Value);
                if (node.Attribute("Index") != null)
                    itemStageData.Index = node.Attribute("Index").Value;

                _viewModel._itemMstData.StagesDataSource.Add(itemStageData);
            }
        }
        #endregion

        #region GetColorsData
        /// <summary>
        /// Each child's ColorId is resolved through lh.GetCommonMstData into a
        /// VehicleModelColorData. A child without ColorId still adds an entry whose Color is unset.
        /// </summary>
        private void GetColorsData(XElement xele)
        {
            foreach (XElement node in xele.Elements())
            {
                VehicleModelColorData vehicleModelColorData = new VehicleModelColorData();
                if (node.Attribute("ColorId") != null)
                    vehicleModelColorData.Color = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("ColorId").Value));
                _viewModel._itemMstData.ColorsDataSource.Add(vehicleModelColorData);
            }
            // As in GetAdhocCostData, a trailing blank VehicleModelColorData follows the loaded
            // colors.
            _viewModel._itemMstData.ColorsDataSource.Add(new VehicleModelColorData());
        } 
        #endregion

        #region GetSizeSetData
        /// <summary>
        /// Same as GetColorsData but for SizeId into SizeSetMstData, again ending with one blank
        /// SizeSetMstData.
        /// </summary>
        private void GetSizeSetsData(XElement xele)
        {
            foreach (XElement node in xele.Elements())
            {
                SizeSetMstData sizeSetMstData = new SizeSetMstData();
                if (node.Attribute("SizeId") != null)
                    sizeSetMstData.SizeSet = lh.GetCommonMstData(Convert.ToInt64(node.Attribute("SizeId").Value));
                _viewModel._itemMstData.SizeSetsDataSource.Add(sizeSetMstData);
            }
            _viewModel._itemMstData.SizeSetsDataSource.Add(new SizeSetMstData());
        } 
        #endregion

        #region GetRoomReservationData
        /// <summary>
        /// Copies attributes onto single fields of _itemMstData under different names: Pin to PLU,
        /// Name to EAN, RoomRent to PRate, VATRate to MRP, VAT to SalesRate, Address1 to ConsgmtNo,
        /// Address2 to StyleNo, ReservationDate to ExpiryDate and DiscRate to MarginPercentage.
        /// Every child writes to the same object, so with several children the last one carrying a
        /// given attribute sets that field.
        /// </summary>
        private void GetRoomReservationData(XElement xele)
        {
            foreach (XElement node in xele.Elements())
            {
                if (node.Attribute("Pin") != null)
                    _viewModel._itemMstData.PLU = node.Attribute("Pin").Value;
                if (node.Attribute("Name") != null)
                    _viewModel._itemMstData.EAN = node.Attribute("Name").Value;
                if (node.Attribute("RoomRent") != null)
                    _viewModel._itemMstData.PRate = Convert.ToDecimal(node.Attribute("RoomRent").Value);
                if (node.Attribute("VATRate") != null)
                    _viewModel._itemMstData.MRP = Convert.ToDecimal(node.Attribute("VATRate").Value);
                if (node.Attribute("VAT") != null)
                    _viewModel._itemMstData.SalesRate = Convert.ToDecimal(node.Attribute("VAT").Value);
                if (node.Attribute("Address1") != null)
                    _viewModel._itemMstData.ConsgmtNo = node.Attribute("Address1").Value;
                if (node.Attribute("Address2") != null)
                    _viewModel._itemMstData.StyleNo = node.Attribute("Address2").Value;
                if (node.Attribute("ReservationDate") != null)
                    _viewModel._itemMstData.ExpiryDate = Convert.ToDateTime(node.Attribute("ReservationDate").Value);
                if (node.Attribute("DiscRate") != null)
                    _viewModel._itemMstData.MarginPercentage = Convert.ToDecimal(node.Attribute("DiscRate").Value);
            }
        }
        #endregion
        #endregion

        #region Right Click Events

        #region InactiveMenuClick
        /// <summary>
        /// The code treats GroupId 1 as a group. A group needs one confirmation and goes to
        /// InactiveGroups. A non-group item can only be inactivated when it has no child tree
        /// items; otherwise a message is shown and nothing is sent.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                // The cast assumes every tree item is a FusilMastersTreeViewItem, and no try block
                // surrounds this handler.
                FusilMastersTreeViewItem inactiveItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                if (inactiveItem.BaseData.GroupId == 1)
                {
                    if (msh.MessageBox(MessageType.Ask, "If you inactive the Group all childs will be effected. Are you sure Inactive the Group?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactiveGroups(inactiveItem);
                    }
                }
                else
                {
                    if (!inactiveItem.HasItems)
                    {
                        if (msh.MessageBox(MessageType.Ask, "Are you sure Inactive the Master?", "Yes", "No"))
                        {
                            RefreshProcess();
                            InactivationProcess(inactiveItem);
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Ask, "Do not Inactive the Master,Because Child Masters are there");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Ask, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends &lt;Mst&gt;&lt;MstData MstId="…"/&gt;&lt;/Mst&gt;; for Id 42 that is
        /// &lt;Mst&gt;&lt;MstData MstId="42" /&gt;. An empty result is taken as success: the item
        /// is flagged Inactive and removed from the tree. Any other result leaves the tree
        /// unchanged and shows nothing.
        /// </summary>
        private void InactivationProcess(FusilMastersTreeViewItem selectedItem)
        {
            Int64 itemId = selectedItem.BaseData.Id;
            XElement xele = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", itemId)));
            string itemResultString = dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), xele, TransType.MSTInactivation.ToString());
            if (string.IsNullOrEmpty(itemResultString))
            {
                selectedItem.BaseData.Inactive = 1;
                // A ParentId above zero means the node sits inside a parent tree item, so it is
                // removed from that parent's Items. Top-level nodes are removed from
                // masterTreeView.Items directly.
                if (selectedItem.BaseData.ParentId > 0)
                {
                    FusilMastersTreeViewItem parentItem = (FusilMastersTreeViewItem)selectedItem.Parent;
                    parentItem.Items.Remove(selectedItem);
                }
                else
                {
                    masterTreeView.Items.Remove(selectedItem);
                }
            }
        }
        /// <summary>
        /// Group inactivation sends &lt;GroupData GroupId="…"/&gt; with no Mst wrapper and expects
        /// a non-empty answer. That answer is parsed, and its child elements are handed to
        /// InactiveChildGroup before the group node leaves the tree. An empty result changes
        /// nothing.
        /// </summary>
        private void InactiveGroups(FusilMastersTreeViewItem selectedItem)
        {
            if ((selectedItem != null) && (selectedItem.BaseData.Id > 0))
            {
                Int64 groupId = selectedItem.BaseData.Id;
                XElement xele = new XElement("GroupData", new XAttribute("GroupId", groupId));
                string itemResultString = dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), xele, TransType.MSTGroupInactivation.ToString());
                if (!string.IsNullOrEmpty(itemResultString))
                {
                    // A parse failure shows the parser message and yields null, which skips the
                    // child step. The group is still flagged and removed below, because that
                    // depends only on the string being non-empty.
                    XElement itemResultXElement = GetXelementByGivenString(itemResultString);
                    if (itemResultXElement != null)
                        if (itemResultXElement.HasElements)
                        {
                            InactiveChildGroup(itemResultXElement);
                        }
                    selectedItem.BaseData.Inactive = 1;
                    if (selectedItem.BaseData.ParentId > 0)
                    {
                        FusilMastersTreeViewItem parentItem = (FusilMastersTreeViewItem)selectedItem.Parent;
                        parentItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                }
            }
        }
        /// <summary>
        /// Each child element of the answer is sent back unchanged as its own MSTGroupInactivation
        /// request, and a non-empty, parsable reply with child elements recurses one level deeper.
        /// The walk stops on a branch when a reply is empty, fails to parse or has no children.
        /// Only the database is touched here; the child tree items leave the view together with the
        /// removed group node.
        /// </summary>
        private void InactiveChildGroup(XElement xElement)
        {
            foreach (XElement child in xElement.Elements())
            {
                string itemResultString = dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), child, TransType.MSTGroupInactivation.ToString());
                if (!string.IsNullOrEmpty(itemResultString))
                {
                    XElement itemResultXElement = GetXelementByGivenString(itemResultString);
                    if (itemResultXElement != null)
                        if (itemResultXElement.HasElements)
                        {
                            InactiveChildGroup(itemResultXElement);
                        }
                }
            }
        }
        /// <summary>
        /// Wraps XElement.Parse so callers get null instead of an exception for malformed XML,
        /// after the message has been shown to the user.
        /// </summary>
        private XElement GetXelementByGivenString(string str)
        {
            try
            {
                return XElement.Parse(str);
            }
            catch (Exception msg)
            {
                msh.MessageBox(MessageType.Ask, msg.Message);
            }
            return null;
        }
        #endregion

        #region Rename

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
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }
        /// <summary>
        /// The current header, trimmed, is shown as the current name. A rename is sent only when
        /// renameClicked is set and MstHelper finds no other master of the same TypeId with the new
        /// name; the item's own Id is passed to that check. A duplicate simply ends the flow
        /// without a message here. Exceptions from any step are caught at the end and shown as an
        /// error.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();
                    FusilMastersTreeViewItem renamebleItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow renamewindow = new RenameMastersWindow();
                    Int64 mstId = renamebleItem.BaseData.Id;
                    string tempName = ((FusilMastersTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    renamewindow.txtCurrentName.Text = tempName.Trim();
                    renamewindow.cwin.ShowDialog();
                    if (renamewindow.renameClicked)
                    {
                        MstHelper mh = new MstHelper();
                        if (!mh.DuplicateMasterExists(renamewindow.NewName, renamebleItem.BaseData.TypeId, true, renamebleItem.BaseData.Id))
                        {
                            // An empty result counts as success; only then are the tree header and
                            // BaseData.Name updated, so a failed rename leaves the view unchanged.
                            string result = RenameDataProcess(mstId, renamewindow.NewName);
                            if (string.IsNullOrEmpty(result))
                            {
                                renamebleItem.Header = renamewindow.NewName;
                                renamebleItem.BaseData.Name = renamewindow.NewName;
                                if (renamebleItem.BaseData.GroupId == 1)
                                {
                                    // For a group the matching GroupList entry is renamed too.
                                    // item[0] throws if no entry has this Id, which the catch
                                    // below reports.
                                    var item = _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.BaseData.Id)).ToList();
                                    item[0].Name = renamewindow.NewName;
                                    // Clearing ItemsSource and assigning the list again makes
                                    // comboGroup rebuild its items, so the changed Name appears
                                    // there.
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (renamewindow.cwin.OKClicked)
                        {
                            // Reopens the rename dialog recursively. The item is deselected only
                            // after this call returns, so the nested call still finds it selected.
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.Ask, "Please Select the Master");
                }
            }

            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Builds &lt;Mst&gt;&lt;MstData MstId="…" Name="…"/&gt;&lt;/Mst&gt;; for 7 and "Shirts"
        /// that is &lt;Mst&gt;&lt;MstData MstId="7" Name="Shirts" /&gt;. XAttribute escapes
        /// characters such as &amp; or quotes in the name. Returns the raw result, where empty
        /// means success to RenameProcess.
        /// </summary>
        private string RenameDataProcess(Int64 mstId, string newName)
        {
            XElement xele = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", mstId), new XAttribute("Name", newName)));
            return dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), xele, TransType.MSTRename.ToString());
        }
        #endregion

        #region Show InActive Masters

        /// <summary>
        /// Public entry point to the recovery flow, also used to reopen the window after an OK-only
        /// close.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Asks for the inactive masters of MasterTypeId, lets the user pick some in
        /// ShowInactiveMastersWindow and sends them back as MSTRecovering. It then reactivates or
        /// reloads the matching nodes and finally rebuilds masterTreeView from
        /// productMstTreeViewItemList. Parse errors and any other exceptions end in the catch and
        /// are shown as errors.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                XElement xele = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", MasterTypeId)));
                string inactiveMastersAsXML = dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), xele, TransType.MSTInactiveRecoverList.ToString());
                if (!string.IsNullOrEmpty(inactiveMastersAsXML))
                {
                    XElement xEleInactiveMasters = XElement.Parse(inactiveMastersAsXML);
                    ShowInactiveMastersWindow showInactiveWindow = new ShowInactiveMastersWindow(xEleInactiveMasters, MasterTypeId);
                    showInactiveWindow.cwin.ShowDialog();
                    if (showInactiveWindow.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveMstTreeViewItemList = showInactiveWindow.BaseMstTreeViewItemList;
                        // An empty selection sends nothing and leaves the tree untouched.
                        if ((inactiveMstTreeViewItemList != null) && (inactiveMstTreeViewItemList.Count > 0))
                        {
                            XElement recoveringMstXEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(inactiveMstTreeViewItemList);
                            string result = dch.GetResultFromDataBase(SPName.VEGA_INACTIVE_MST.ToString(), recoveringMstXEle, TransType.MSTRecovering.ToString());
                            if (string.IsNullOrEmpty(result))
                            {
                                foreach (var item in inactiveMstTreeViewItemList)
                                {
                                    // ToList never returns null, so the Count test is what decides
                                    // whether the recovered master is already among the loaded
                                    // items.
                                    if (productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList() != null)
                                        if (productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList().Count > 0)
                                        {
                                            // A loaded item only has its Inactive flag cleared. If
                                            // its parent is loaded too, the parent's children are
                                            // reread from the database so the recovered node
                                            // appears under it.
                                            productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].BaseData.Inactive = 0;
                                            if (productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList() != null)
                                                if (productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList().Count > 0)
                                                {
                                                    FusilMastersTreeViewItem parentItem = productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList()[0];
                                                    GetItemChidrenFromDBAndAddingToTreeView(parentItem);
                                                }
                                        }
                                        else
                                        {
                                            // For a master not yet loaded, its data is fetched
                                            // with VEGA_GET_MSTDATA, and this reuses the xele
                                            // variable from the list request. The loaded parent is
                                            // then refreshed once per child element of that reply,
                                            // so a reply with two nodes reloads the same parent
                                            // twice. If the parent is not loaded, nothing is added
                                            // for this master.
                                            xele = new XElement("MstData", new XAttribute("MstId", item.BaseData.Id));
                                            string tempRecoveringResult = dch.GetResultFromDataBase(SPName.VEGA_GET_MSTDATA.ToString(), xele, TransType.MSTRecoveringTypeList.ToString());
                                            if (!string.IsNullOrEmpty(tempRecoveringResult))
                                            {
                                                XElement xeZ = XElement.Parse(tempRecoveringResult);
                                                foreach (XElement node in xeZ.Elements())
                                                {
                                                    if (productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList().Count > 0)
                                                    {
                                                        FusilMastersTreeViewItem parentItem = productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList()[0];
                                                        GetItemChidrenFromDBAndAddingToTreeView(parentItem);
                                                    }
                                                }
                                            }
                                        }
                                }
                                // Runs once after all recovered items are handled, rebuilding the
                                // visible tree from the updated item list.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, false);
                            }
                        }
                    }
                    else
                    {
                        if (showInactiveWindow.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    // An empty list result means nothing to recover.
                    msh.MessageBox(MessageType.Ask, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion

        #region Moving Master
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }
        /// <summary>
        /// Builds the list of groups the selected master may move under, shows MoveMastersWindow,
        /// and passes the chosen target to MovingMasterToTheNewSelectedParent. Example: with group
        /// A at top level, group B under A and C under B selected, the loop yields [A]. B is
        /// skipped because it is C's current parent, and C because it is the item being moved. The
        /// sentinel entry is then added if C is a group, giving A plus the top-level option.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // Sentinel choice with Id argument 0, offered only when the moved master has a
                // parent and is itself a group.
                BaseMstTreeViewItem ParentItem = new BaseMstTreeViewItem(0, "Add this Group as a direct Parent");
                List<BaseMstTreeViewItem> MstTreeItemList = new List<BaseMstTreeViewItem>();
                FusilMastersTreeViewItem moveMasterItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
                Int64 mstId = moveMasterItem.BaseData.Id;
                string currentParentName = string.Empty;
                // Only top-level items are scanned here; deeper groups are reached through
                // AddingMstTreeItemToMstTreeItemList. Each group's descendants are added before
                // the group itself.
                List<FusilMastersTreeViewItem> list = productMstTreeViewItemList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();
                foreach (FusilMastersTreeViewItem item in list)
                {
                    if (item.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, MstTreeItemList);
                        }
                        BaseMstTreeViewItem newItem = new BaseMstTreeViewItem(0, string.Empty);
                        // The new list entry shares the same BaseData object as the tree item
                        // instead of copying it.
                        newItem.BaseData = item.BaseData;
                        MstTreeItemList.Add(newItem);
                    }
                }

                if (moveMasterItem.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.BaseData.GroupId == 1)
                    {
                        MstTreeItemList.Add(ParentItem);
                    }
                    currentParentName = ((FusilMastersTreeViewItem)moveMasterItem.Parent).BaseData.Name;
                    FusilMastersTreeViewItem parentItem = (FusilMastersTreeViewItem)moveMasterItem.Parent;
                    // Removes the current parent, if it was collected, so the master cannot be
                    // moved to where it already is. Only the first match is removed.
                    List<BaseMstTreeViewItem> list1 = MstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem.BaseData.Id)).ToList();
                    if (list1.Count > 0)
                    {
                        MstTreeItemList.Remove(list1[0]);
                    }
                }
                // Removes the moved master itself. This matters when it is a top-level group,
                // which the loop above adds.
                List<BaseMstTreeViewItem> list2 = MstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem.BaseData.Id)).ToList();
                if (list2.Count > 0)
                {
                    MstTreeItemList.Remove(list2[0]);
                }
                MoveMastersWindow moveMasterWindow = new MoveMastersWindow(MstTreeItemList);

                moveMasterWindow.txtMasterName.Text = moveMasterItem.BaseData.Name;
                moveMasterWindow.txtCurrentParent.Text = currentParentName;
                moveMasterWindow.cwin.ShowDialog();
                if (moveMasterWindow.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = moveMasterWindow.NewParentBaseMstTreeItem;
                    // The chosen entry is looked up by Id among the loaded tree items. When none
                    // matches, newParent stays a fresh FusilMastersTreeViewItem(0, empty).
                    List<FusilMastersTreeViewItem> l = productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    FusilMastersTreeViewItem newParent = new FusilMastersTreeViewItem(0, string.Empty);
                    if (l.Count > 0)
                    {
                        newParent = l[0];
                    }
                    // Either outcome of the name comparison passes the same arguments, so the
                    // target is decided only by newParent.
                    if (newParentItem.BaseData.Name == ParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, newParent);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, currentParentName, newParent);
                    }
                }
                else
                {
                    if (moveMasterWindow.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                // Deselected only after the dialog, and after any recursive rerun, has finished.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.Ask, "Please Select the Master");
            }
        }
        /// <summary>
        /// Depth-first walk that appends the group descendants of item to mstTreeItemList, each
        /// after its own descendants. Non-group children are ignored along with their subtrees. The
        /// selected master and its direct children are never visited, so nothing inside the moved
        /// master's subtree is offered. The ParentId test covers a walk that starts at the selected
        /// item itself, which MoveMasterProcess does for a top-level selected group.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(FusilMastersTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // Reads the selection on every recursive call; the callers reach this only after
            // checking that SelectedItem is not null.
            FusilMastersTreeViewItem selectedItem = (FusilMastersTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (FusilMastersTreeViewItem Child in item.Items)
                {
                    if (Child.BaseData.GroupId == 1)
                    {
                        if (Child.BaseData.ParentId != selectedItem.BaseData.Id && Child.BaseData.Id != selectedItem.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(Child, mstTreeItemList);
                            // The current parent is still walked so its other groups are offered,
                            // but it is not added itself.
                            if (Child.BaseData.Id != selectedItem.BaseData.ParentId)
                            {
                                BaseMstTreeViewItem treeItem = new BaseMstTreeViewItem(0, string.Empty);
                                treeItem.BaseData = Child.BaseData;
                                mstTreeItemList.Add(treeItem);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
