/*
 * Loads one vehicle master record into the edit form, and fills the master tree view on demand,
 * either as nodes are expanded or along the records around a search hit. Every database read goes
 * through dch.GetResultFromDataBase with the same procedure name, an XML request and a transaction
 * code, and each reply is parsed as XML. The codes are S1 for one record, S7 for an item's
 * children, S9 for search and S11 for the records around a hit. Children are loaded lazily: an
 * item that reports children gets a blank placeholder child, and expanding it swaps the
 * placeholder for real items. Search results are grafted into the existing tree by matching Ids
 * against _treeList, the flat list of attached items, and the field searchTreeViewList holds the
 * current hit's records for the recursive walkers.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.IO;
using Microsoft.Win32;
using GarlaRex.ControlFactory.MstTreeViewItems;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class VehicleMst : UserControl,IMaster
    {
        /// <summary>
        /// Fills the edit form from the database for the selected tree item, or hands group items
        /// to GroupCreationORUpdationProcess. Nothing happens when no item is selected, and editing
        /// is refused while the view model's Import flag is non-zero. Any exception, including a
        /// missing attribute in the reply (Attribute returns null and .Value then throws), ends in
        /// the error message box, and view model fields assigned before it keep their new values.
        /// </summary>
        private void EditMasterProcessNew()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    if (_viewModel._vehicleMstData.Import == 0)
                    {
                        ClearAndFocus();
                        editMode = true;
                        // "as" gives null for a selected item of another type, and the next line
                        // then throws into the catch below.
                        VehicleMstTreeViewItem vehicleMstTreeViewItem = masterTreeView.SelectedItem as VehicleMstTreeViewItem;
                        // GroupId 0 takes the record-edit path; any non-zero GroupId goes to
                        // GroupCreationORUpdationProcess instead.
                        if (vehicleMstTreeViewItem.VehicleMstData.BaseData.GroupId == 0)
                        {
                            comboGroup.IsEnabled = true;
                            lblGroupMandatory.Text = "*";
                            lblMessage.Text = "Edit Master";
                            long vehicleItemId = vehicleMstTreeViewItem.vehicleMstData.BaseData.Id;
                            // An empty reply comes back as an empty EditedData element rather than
                            // null, so it passes this check and its first attribute read throws
                            // into the catch.
                            XElement selectedItemData = GetSelectedItemDataFromDataBase(vehicleItemId);
                            if (selectedItemData != null)
                            {
                                // Each base attribute must be present and parse as its target type
                                // (Int64, Int32 or Int16), or the load stops in the catch; RoleId
                                // alone is optional and is left as it was when absent.
                                _viewModel._vehicleMstData.BaseData.Id = Convert.ToInt64(selectedItemData.Attribute("MstId").Value);
                                _viewModel._vehicleMstData.BaseData.TypeId = Convert.ToInt32(selectedItemData.Attribute("TypeId").Value);
                                _viewModel._vehicleMstData.BaseData.Name = selectedItemData.Attribute("Name").Value;
                                _viewModel._vehicleMstData.BaseData.Code = selectedItemData.Attribute("Code").Value;
                                _viewModel._vehicleMstData.BaseData.Description = selectedItemData.Attribute("Description").Value;
                                _viewModel._vehicleMstData.BaseData.ParentId = Convert.ToInt64(selectedItemData.Attribute("ParentId").Value);
                                _viewModel._vehicleMstData.BaseData.GroupId = Convert.ToInt16(selectedItemData.Attribute("GroupId").Value);
                                if (selectedItemData.Attribute("RoleId") != null) _viewModel._vehicleMstData.BaseData.RoleId = Convert.ToInt32(selectedItemData.Attribute("RoleId").Value);

                                // Child elements are dispatched by name: CRM, Vehicle and Photo
                                // are read, any other name is skipped, and a repeated name
                                // overwrites the values set by the earlier one.
                                foreach (XElement dataNode in selectedItemData.Elements())
                                {
                                    if (dataNode.Name.ToString() == "CRM")
                                    {
                                        _viewModel._vehicleMstData.CRMData.MstId = Convert.ToInt64(dataNode.Attribute("MstId").Value);
                                        _viewModel._vehicleMstData.CRMData.AvgConsumptionPerDay= Convert.ToInt32(dataNode.Attribute("AvgConsumptionPerDay").Value);
                                        // Convert.ToDateTime parses with the current culture, so
                                        // the stored date text must be readable in it.
                                        _viewModel._vehicleMstData.CRMData.InsuranceDueDate = Convert.ToDateTime(dataNode.Attribute("InsuranceDueDate").Value);
                                        _viewModel._vehicleMstData.CRMData.InsuranceType = dataNode.Attribute("InsuranceType").Value;
                                        _viewModel._vehicleMstData.CRMData.InsuranceCompany = dataNode.Attribute("InsuranceCompany").Value;
                                        _viewModel._vehicleMstData.CRMData.InsurancePolicyNo = dataNode.Attribute("InsurancePolicyNo").Value;
                                        _viewModel._vehicleMstData.CRMData.InsuranceValue= Convert.ToDecimal(dataNode.Attribute("InsuranceValue").Value);
                                        _viewModel._vehicleMstData.CRMData.InsurancePremium = Convert.ToDecimal(dataNode.Attribute("InsurancePremium").Value);
                                        _viewModel._vehicleMstData.CRMData.InsuranceInfo1= dataNode.Attribute("InsuranceInfo1").Value;
                                        _viewModel._vehicleMstData.CRMData.InsuranceInfo2= dataNode.Attribute("InsuranceInfo2").Value;
                                        // NomineeAge is the one CRM number parsed leniently: when
                                        // its text isn't an integer (empty, for example), the
                                        // property is not assigned here instead of the load
                                        // throwing.
                                        int age = 0;
                                        bool isNumber= int.TryParse(dataNode.Attribute("NomineeAge").Value, out age);
                                            if (isNumber)
                                            {
                                                _viewModel._vehicleMstData.CRMData.NomineeAge = age;
                                            }
                                        _viewModel._vehicleMstData.CRMData.NomineeRelation= dataNode.Attribute("NomineeRelation").Value;
                                        _viewModel._vehicleMstData.CRMData.NomineeName= dataNode.Attribute("NomineeName").Value;
                                    }
                                    else if (dataNode.Name.ToString() == "Vehicle")
                                    {
                                        _viewModel._vehicleMstData.VehicleData.MstId = Convert.ToInt64(dataNode.Attribute("MstId").Value);
                                        // Vehicle type and model are picked by Id from lists the
                                        // view model already holds; manufacturer, customer and
                                        // colour are first fetched from the database by MstId and
                                        // then checked against their lists with
                                        // ValidateWithGivenIdAndList.
                                        _viewModel._vehicleMstData.VehicleData.VehicleType = new MstHelper().GetCommonMstDataByGivenList(Convert.ToInt64(dataNode.Attribute("VehicleTypeId").Value), _viewModel.VehicleTypeList);
                                        _viewModel._vehicleMstData.VehicleData.EngNo = dataNode.Attribute("EngNo").Value;
                                        _viewModel._vehicleMstData.VehicleData.ChassisNo = dataNode.Attribute("ChassisNo").Value;
                                        CommonMstData cmdManufacturer = new ListHelper().GetMasterDataFromDataBaseUsingMstId(dataNode.Attribute("ManufacturerId").Value);
                                        _viewModel._vehicleMstData.VehicleData.Manufacturer = new ListHelper().ValidateWithGivenIdAndList(cmdManufacturer, _viewModel.ManufacturerList);
                                        _viewModel._vehicleMstData.VehicleData.Model = new MstHelper().GetCommonMstDataByGivenList(Convert.ToInt64(dataNode.Attribute("ModelId").Value), _viewModel.ModelList);
                                        CommonMstData cmdCustomer = new ListHelper().GetMasterDataFromDataBaseUsingMstId(dataNode.Attribute("CustomerId").Value);
                                        _viewModel._vehicleMstData.VehicleData.Customer = new ListHelper().ValidateWithGivenIdAndList(cmdCustomer, _viewModel.CustomerList);
                                        _viewModel._vehicleMstData.VehicleData.SubName = dataNode.Attribute("SubName").Value;
                                        _viewModel._vehicleMstData.VehicleData.LocationOfRTA = dataNode.Attribute("LocationOfRTA").Value;
                                        _viewModel._vehicleMstData.VehicleData.Hypothecation = dataNode.Attribute("Hypothecation").Value;
                                        _viewModel._vehicleMstData.VehicleData.CubicCapacity = dataNode.Attribute("CubicCapacity").Value;
                                        _viewModel._vehicleMstData.VehicleData.FuelUsed = dataNode.Attribute("FuelUsed").Value;
                                        _viewModel._vehicleMstData.VehicleData.VehicleKey= dataNode.Attribute("VehicleKey").Value;

                                        CommonMstData cmdColour = new ListHelper().GetMasterDataFromDataBaseUsingMstId(dataNode.Attribute("ColorId").Value);
                                        _viewModel._vehicleMstData.VehicleData.Color = new ListHelper().ValidateWithGivenIdAndList(cmdColour, _viewModel.ColorList);
                                    }
                                    else if(dataNode.Name.ToString()== "Photo")
                                    {
                                        // Every child with a PhotoPath is loaded in turn, so when
                                        // several exist the last one decides ImagePath and the
                                        // shown image; children without PhotoPath are ignored.
                                        foreach (XElement imageData in dataNode.Elements())
                                        {
                                            if (imageData.Attribute("PhotoPath") != null)
                                            {
                                                string applicationStartupPath = System.AppDomain.CurrentDomain.BaseDirectory;
                                                DirectoryInfo dirImage = new DirectoryInfo(applicationStartupPath);
                                                if (!dirImage.Exists) dirImage.Create();
                                                // PhotoPath is joined to BaseDirectory by plain
                                                // concatenation, so it must be relative to the
                                                // application folder, and the Uri constructor needs
                                                // the joined text to form an absolute path.
                                                _viewModel._vehicleMstData.VehicleData.ImagePath= applicationStartupPath + imageData.Attribute("PhotoPath").Value;
                                                var image = new System.Windows.Media.Imaging.BitmapImage(new Uri(_viewModel._vehicleMstData.VehicleData.ImagePath));
                                                imgPhoto.Source = image;
                                            }
                                        }

                                    }
                                }

                            }
                        }
                        else
                        {
                            GroupCreationORUpdationProcess();
                        }


                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "please uncheck Import.");
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Asks the procedure for one record with transaction S1, sending &lt;Mst&gt;&lt;MstData
        /// MstId="id"/&gt;&lt;/Mst&gt;. It never returns null: a null or empty reply yields the
        /// empty EditedData element, while a non-empty reply that isn't well-formed XML makes
        /// XElement.Parse throw to the caller.
        /// </summary>
        private XElement GetSelectedItemDataFromDataBase(long id)
        {
            XElement EditedXML = new XElement("EditedData");
            XElement xElement = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", id)));
            string xMLData = dch.GetResultFromDataBase(SPName.PROC.ToString(), xElement, TransType.S1.ToString());
            if (!string.IsNullOrEmpty(xMLData))
            {
                EditedXML = XElement.Parse(xMLData);

            }
            return EditedXML;
        }
       

        /// <summary>
        /// Children are fetched only when an expanded item still holds a child with Id 0, which is
        /// how the blank placeholders built with (0, " ") in this class are recognised. No loading
        /// happens here while fromSearchBtn is set. Exceptions are swallowed, so a failed load
        /// leaves the placeholder in place.
        /// </summary>
        private void masterTreeView_Expanded(object sender, RoutedEventArgs e)
        {
            
            if (!fromSearchBtn)
            {
                // Expanded bubbles up the tree, so e.Source is the item actually expanded, which
                // may be nested below the sender; a source of another type gives null and is
                // skipped.
                VehicleMstTreeViewItem item = e.Source as VehicleMstTreeViewItem;

                if (item != null)
                {
                    if (item.Items != null && item.Items.Count > 0)
                    {
                        try
                        {
                            bool isChildsAdded = false;
                            // The loop casts every child, so a child that isn't a
                            // VehicleMstTreeViewItem throws, and the empty catch ends the handler
                            // without loading.
                            foreach (VehicleMstTreeViewItem childItem in item.Items)
                            {
                                if (childItem != null && childItem.vehicleMstData.BaseData.Id == 0)
                                {
                                    isChildsAdded = true;
                                }
                            }
                            // One placeholder among the children is enough to reload the whole
                            // level, and the reload replaces every child, real ones included.
                            if (isChildsAdded)
                            {
                                GetItemChidrenFromDBAndAddingToTreeView(item);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches an item's direct children with transaction S7 and rebuilds its level. Each new
        /// item goes into _vehicleMstTreeViewItemList here, and into _treeList only if
        /// AddingChildItemsToParentTreeViewItemNew attaches it. An empty reply leaves the item's
        /// current children, placeholder included, untouched.
        /// </summary>
        private void GetItemChidrenFromDBAndAddingToTreeView(VehicleMstTreeViewItem item)
        {
            XElement xele = new XElement("MstData",
                                         new XAttribute("MstId",item.vehicleMstData.BaseData.Id),
                                         new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)));

            string XmlData = dch.GetResultFromDataBase(SPName.PROC.ToString(), xele, LandevelEnums.TransType.S7.ToString());

            if (!string.IsNullOrEmpty(XmlData))
            {
                List<VehicleMstTreeViewItem> childList = new List<VehicleMstTreeViewItem>();
                XElement xmlItemData = XElement.Parse(XmlData);
                foreach (var node in xmlItemData.Elements())
                {
                    // For example, a parent with Id 5 and a reply holding elements for Ids 8 and 9
                    // gives two new items, both appended to _vehicleMstTreeViewItemList and
                    // childList, which then replace the parent's children.
                    VehicleMstTreeViewItem item1 = GetLandevelMastersTreeViewItem(node, MasterTypeId);
                    _vehicleMstTreeViewItemList.Add(item1);
                    childList.Add(item1);
                }
                AddingChildItemsToParentTreeViewItemNew(item, childList);
            }
        }

        /// <summary>
        /// Replaces parentItem's children with childList. The Inactive test reads the parent's
        /// flag, so for an inactive parent every child is skipped and the parent shows no children
        /// after the Clear. Each attached child that reports children and isn't expanded gets a
        /// placeholder, so its expander shows and masterTreeView_Expanded can load it later. Items
        /// with a non-zero GroupId are shown bold, the rest normal.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItemNew(VehicleMstTreeViewItem parentItem, List<VehicleMstTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (VehicleMstTreeViewItem item in childList)
                {
                    if (parentItem.vehicleMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        _treeList.Add(item);
                        if (!item.IsExpanded)
                        {
                            if (item.ChildCount > 0)
                            {
                                VehicleMstTreeViewItem item1 = new VehicleMstTreeViewItem(0, " ");
                                item.Items.Add(item1);
                            }
                        }
                        if (item.vehicleMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }



        /// <summary>
        /// Searches by the trimmed text with transaction S9 and grafts each hit not yet in the
        /// tree. A hit counts as present when any _treeList item has exactly the same Name
        /// (string.Equals is ordinal and case-sensitive), so a hit sharing its name with a shown
        /// item is not added even if it is another record. An empty reply does nothing.
        /// </summary>
        private void SearchFromDataBase()
        {
            XElement xele = new XElement("Search",
                new XElement("SearchData",
                                         new XAttribute("SearchText", txtSearch.Text.Trim()),
                                         new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle))));

            string XmlData = dch.GetResultFromDataBase(SPName.PROC.ToString(), xele, LandevelEnums.TransType.S9.ToString());

            if (!string.IsNullOrEmpty(XmlData))
            {
                XElement xmlItemData = XElement.Parse(XmlData);
                foreach (var xele2 in xmlItemData.Elements())
                {
                    List<VehicleMstTreeViewItem> vehicleMstTreeViewItem;

                    vehicleMstTreeViewItem = _treeList.Where(x => x.vehicleMstData.BaseData.Name.Equals(xele2.Attribute("Name").Value)).ToList();
                    if (vehicleMstTreeViewItem == null|| vehicleMstTreeViewItem.Count == 0)
                    {
                        AddingSearchItemToTreeView(xele2);
                    }


                }
            }
        }

        /// <summary>
        /// Grafts one hit: asks for the records around it with S11, takes the first record whose
        /// ParentId is "0" as the root, and looks that root up in _treeList by Id. If the root's
        /// children are already in the tree, it walks the loaded levels with
        /// AddingChildItemsWhenTheyAddedToList; otherwise it loads from the root down with
        /// AddingChildsToTreeViewItem. Nothing is added when the reply has no root record or the
        /// root isn't in _treeList.
        /// </summary>
        private void AddingSearchItemToTreeView(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                XElement xele3 = new XElement("MstData",
                                        new XAttribute("MstId", xele.Attribute("MstId").Value),
                                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)));

                string XmlData1 = dch.GetResultFromDataBase(SPName.PROC.ToString(), xele3, LandevelEnums.TransType.S11.ToString());

                if (!string.IsNullOrEmpty(XmlData1))
                {
                    XElement xmlItemData = XElement.Parse(XmlData1);
                    if (xmlItemData != null && xmlItemData.HasElements)
                    {
                        // ParentId is compared as text, so only the exact string "0" marks the
                        // root, and every element must carry ParentId or .Value throws out of this
                        // method.
                        var parentList = xmlItemData.Elements().Where(x => x.Attribute("ParentId").Value.Equals("0")).ToList();
                        if (parentList != null && parentList.Count > 0)
                        {
                            // mainItems only tells whether the root's children are present; the
                            // root itself is found by Id below and becomes the start of the walk.
                            var mainItems = _treeList.Where(x => x.vehicleMstData.BaseData.ParentId.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                            if (mainItems != null && mainItems.Count > 0)
                            {
                                // Example: an S11 reply with A (Id 5, ParentId 0), B (Id 8,
                                // ParentId 5) and C (Id 12, ParentId 8) makes A the root, and
                                // searchTreeViewList becomes new items for B and C.
                                var sibilings = _treeList.Where(x => x.vehicleMstData.BaseData.Id.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                                if (sibilings != null && sibilings.Count > 0)
                                {
                                    // The field is overwritten for each hit, and the recursive
                                    // walkers read it, so it must be set before the walk starts.
                                    searchTreeViewList = GetMstTreeViewItemListForAnItem(xmlItemData);

                                    AddingChildItemsWhenTheyAddedToList(searchTreeViewList, sibilings[0]);
                                }
                            }
                            else
                            {
                                var sibilings = _treeList.Where(x => x.vehicleMstData.BaseData.Id.Equals(Convert.ToInt64(parentList[0].Attribute("MstId").Value))).ToList();
                                if (sibilings != null && sibilings.Count > 0)
                                {
                                    searchTreeViewList = GetMstTreeViewItemListForAnItem(xmlItemData);

                                    AddingChildsToTreeViewItem(searchTreeViewList, sibilings[0]);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds new tree items for every reply record except those with ParentId "0". These are
        /// separate objects from any item already in the tree, so later steps match the two by Id.
        /// </summary>
        private List<VehicleMstTreeViewItem> GetMstTreeViewItemListForAnItem(XElement mstXele)
        {
            List<VehicleMstTreeViewItem> vehicleMstTreeViewItemList = new List<VehicleMstTreeViewItem>();
            foreach (var item in mstXele.Elements())
            {
                if (item.Attribute("ParentId").Value != "0")
                {
                    VehicleMstTreeViewItem vehicleMstTreeViewItem = GetLandevelMastersTreeViewItem(item, MasterTypeId);
                    vehicleMstTreeViewItemList.Add(vehicleMstTreeViewItem);
                }
            }
            return vehicleMstTreeViewItemList;
        }

        /// <summary>
        /// Walks down levels the tree has already loaded. For each search item under item that
        /// reports children and has a child of its own in searchList, it finds the tree's copy of
        /// that item by Id. If the tree already holds that copy's children it recurses into the
        /// copy; otherwise it loads that level with AddingChildsToTreeViewItem. Continuing the
        /// example: from A, B has C below it, and if no tree item has ParentId 8, B's children are
        /// loaded and C is placed under the tree's B. Recursive calls pass the field
        /// searchTreeViewList rather than searchList.
        /// </summary>
        private void AddingChildItemsWhenTheyAddedToList(List<VehicleMstTreeViewItem> searchList, VehicleMstTreeViewItem item)
        {
            List<VehicleMstTreeViewItem> childOfparentRoleTypeMasterTreeViewItem = searchList.Where(x => x.VehicleMstData.BaseData.ParentId.Equals(item.VehicleMstData.BaseData.Id)).ToList();
            if (childOfparentRoleTypeMasterTreeViewItem != null && childOfparentRoleTypeMasterTreeViewItem.Count > 0)
            {
                foreach (VehicleMstTreeViewItem childItem in childOfparentRoleTypeMasterTreeViewItem)
                {
                    if (childItem.ChildCount > 0)
                    {
                        List<VehicleMstTreeViewItem> item2 = searchList.Where(x => x.VehicleMstData.BaseData.ParentId.Equals(childItem.VehicleMstData.BaseData.Id)).ToList();
                        if (item2 != null && item2.Count > 0)
                        {
                            List<VehicleMstTreeViewItem> sibilings1 = _treeList.Where(x => x.VehicleMstData.BaseData.ParentId.Equals(childItem.VehicleMstData.BaseData.Id)).ToList();
                            if (sibilings1 != null && sibilings1.Count > 0)
                            {
                                List<VehicleMstTreeViewItem> sibilings2 = _treeList.Where(x => x.VehicleMstData.BaseData.Id.Equals(childItem.VehicleMstData.BaseData.Id)).ToList();
                                if (sibilings2 != null && sibilings2.Count > 0) AddingChildItemsWhenTheyAddedToList(searchTreeViewList, sibilings2[0]);
                            }
                            else
                            {
                                List<VehicleMstTreeViewItem> sibilings2 = _treeList.Where(x => x.VehicleMstData.BaseData.Id.Equals(childItem.VehicleMstData.BaseData.Id)).ToList();
                                if (sibilings2 != null && sibilings2.Count > 0) AddingChildsToTreeViewItem(searchTreeViewList, sibilings2[0]);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the item's children from the database, replacing any placeholder, and follows
        /// the entries from the given list whose ParentId matches this item. Nothing is cleared
        /// when there is no match.
        /// </summary>
        private void AddingChildsToTreeViewItem(List<VehicleMstTreeViewItem> mstTreeViewItemList, VehicleMstTreeViewItem item)
        {
            // The reload runs through AddingChildItemsToParentTreeViewItemNew, which clears the
            // level again and rebuilds it from the database before the search items are placed.
            List<VehicleMstTreeViewItem> childOfparentRoleTypeMasterTreeViewItem = mstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.ParentId.Equals(item.VehicleMstData.BaseData.Id)).ToList();
            if (childOfparentRoleTypeMasterTreeViewItem != null && childOfparentRoleTypeMasterTreeViewItem.Count > 0)
            {
                item.Items.Clear();
                GetItemChidrenFromDBAndAddingToTreeView(item);
                foreach (VehicleMstTreeViewItem treeViewItem in childOfparentRoleTypeMasterTreeViewItem)
                {
                    // A search item that the reload already brought in is matched by Id; the walk
                    // continues into the loaded copy and the search copy is dropped, so the record
                    // isn't shown twice. Recursion passes the field searchTreeViewList, not the
                    // parameter, so a filtered list from AddSubChildsToTreeViewItem only limits
                    // this level.
                    VehicleMstTreeViewItem loadedItem = item.Items.OfType<VehicleMstTreeViewItem>().FirstOrDefault(x => x.VehicleMstData.BaseData.Id == treeViewItem.VehicleMstData.BaseData.Id);
                    if (loadedItem != null)
                    {
                        AddingChildsToTreeViewItem(searchTreeViewList, loadedItem);
                        continue;
                    }
                    // Reached only when the record isn't among the loaded children; an active
                    // search copy is then attached itself, recorded in both lists, and followed
                    // further if it reports children.
                    if (treeViewItem.VehicleMstData.BaseData.Inactive == 0)
                    {
                        item.Items.Add(treeViewItem);
                        _treeList.Add(treeViewItem);
                        _vehicleMstTreeViewItemList.Add(treeViewItem);
                        if (treeViewItem.ChildCount > 0)
                        {
                            AddSubChildsToTreeViewItem(searchTreeViewList, treeViewItem);
                        }
                    }
                    // Font weight is set even for an inactive copy that was not attached.
                    if (treeViewItem.VehicleMstData.BaseData.GroupId == 0)
                    {
                        treeViewItem.FontWeight = FontWeights.Normal;
                    }
                    else
                    {
                        treeViewItem.FontWeight = FontWeights.Bold;
                    }
                }
            }
        }

        /// <summary>
        /// Continues the walk under a search item just attached: it passes on only the search items
        /// whose ParentId equals item's Id, or, when there are none, gives the item a blank
        /// placeholder so that expanding it loads its children later. The parameter hides the field
        /// of the same name, so this method reads the list it was given.
        /// </summary>
        private void AddSubChildsToTreeViewItem(List<VehicleMstTreeViewItem> searchTreeViewList, VehicleMstTreeViewItem item)
        {
            List<VehicleMstTreeViewItem> childOfparentRoleTypeMasterTreeViewItem = searchTreeViewList.Where(x => x.VehicleMstData.BaseData.ParentId.Equals(item.VehicleMstData.BaseData.Id)).ToList();
            if (childOfparentRoleTypeMasterTreeViewItem != null && childOfparentRoleTypeMasterTreeViewItem.Count > 0)
            {
                AddingChildsToTreeViewItem(childOfparentRoleTypeMasterTreeViewItem, item);
            }
            else
            {
                VehicleMstTreeViewItem item1 = new VehicleMstTreeViewItem(0, " ");
                item.Items.Add(item1);
            }
        }

        private void dgGeneral_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
