/*
 * Saves, edits, refreshes and reactivates vehicle model masters shown in a tree, and sets up the
 * tree's context menu. A save sends the view model's data as XML through
 * dch.GetResultFromDataBase. On a positive new id, or an empty update reply, it copies the same
 * values into a VehicleMstTreeViewItem, which is kept both in vehicleModelMstTreeViewItemList and
 * under its parent in the tree. Editing copies a selected item's data back into the view model,
 * and each grid collection gets one blank row at the end; saving copies every row except that last
 * one. Items with GroupId 1 act as groups: they are shown bold, listed in the group combo and get
 * the fuller context menu, while creating or editing a group goes through
 * GroupCreationORUpdationProcess. Most paths end by clearing the form, resetting editMode and
 * returning the header label to create mode.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleModelsMst.xaml
    /// </summary>
    public partial class VehicleModelsMst : UserControl, IMaster
    {
        /// <summary>
        /// Inserts the form's data as a new master and, on success, adds a matching tree item. The
        /// parent comes from GroupData, with 0 meaning root. Id, TypeId and ParentId are set on the
        /// view model before the XML is built. The database reply decides the branch: a positive
        /// number is the new id, 0 triggers an existence check, and anything else only refocuses
        /// the name box.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            // A GroupData.Id of 0 or below leaves ParentId at 0, so the master is placed at the
            // root of the tree.
            long parentId = 0;
            if (_viewModel._vehicleModelMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._vehicleModelMstData.GroupData.Id;
            }
            _viewModel._vehicleModelMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._vehicleModelMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._vehicleModelMstData.BaseData.ParentId = parentId;
            XElement xEle = _viewModel.SaveVehicleMstDataXElement();
            // TransType.Insert selects the insert branch of the shared save procedure; the reply
            // is text that is parsed below as the new master id.
            string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSave.ToString(), xEle, TransType.Insert.ToString());
            long mstId;
            bool parsed = long.TryParse(result, out mstId);
            // Example: a reply of "57" creates tree item 57; a reply of "0" runs the existence
            // check; an empty, non-numeric or negative reply falls to the last branch and only
            // refocuses txtName.
            if ((parsed) && (mstId > 0))
            {
                if (!string.IsNullOrEmpty(result))
                {
                    // The tree item is keyed by the id the database returned. Name, Code and
                    // Description are stored trimmed, so the tree shows them without surrounding
                    // spaces.
                    VehicleMstTreeViewItem vehicleModelMstTreeViewItem = new VehicleMstTreeViewItem(mstId, _viewModel._vehicleModelMstData.BaseData.Name.Trim());
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.TypeId = _viewModel._vehicleModelMstData.BaseData.TypeId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.ParentId = _viewModel._vehicleModelMstData.BaseData.ParentId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Code = _viewModel._vehicleModelMstData.BaseData.Code.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Description = _viewModel._vehicleModelMstData.BaseData.Description.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.HSN = _viewModel._vehicleModelMstData.HSN;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.GroupId = _viewModel._vehicleModelMstData.BaseData.GroupId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.RoleId = _viewModel._vehicleModelMstData.BaseData.RoleId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.ChassisPrefix = _viewModel._vehicleModelMstData.ChassisPrefix;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.PriceList = _viewModel._vehicleModelMstData.PriceList;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.UnladenWeight = _viewModel._vehicleModelMstData.UnladenWeight;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BodyType = _viewModel._vehicleModelMstData.BodyType;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.RearA = _viewModel._vehicleModelMstData.RearA;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.FrontA = _viewModel._vehicleModelMstData.FrontA;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.OtherAxle = _viewModel._vehicleModelMstData.OtherAxle;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.TandemAxle = _viewModel._vehicleModelMstData.TandemAxle;
                    // The grids keep a trailing blank entry row (EditMasterProcess appends one to
                    // each), so each counter stops one short of Count. With 3 rate rows, rows 1
                    // and 2 are copied and row 3 is skipped; an empty collection copies nothing.
                    int i = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.RatesDataSource)
                    {
                        i++;
                        if (i < _viewModel._vehicleModelMstData.RatesDataSource.Count)
                        {
                            // Only rate rows are given the new id; tax and colour rows are added
                            // as they are.
                            item.MstId = mstId;
                            vehicleModelMstTreeViewItem.VehicleModelMstData.RatesDataSource.Add(item);
                        }
                    }
                    int j = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.TaxesDataSource)
                    {
                        j++;
                        if (j < _viewModel._vehicleModelMstData.TaxesDataSource.Count)
                        {
                            vehicleModelMstTreeViewItem.VehicleModelMstData.TaxesDataSource.Add(item);
                        }
                    }
                    int k = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.ColorsDataSource)
                    {
                        k++;
                        if (k < _viewModel._vehicleModelMstData.ColorsDataSource.Count)
                        {
                            vehicleModelMstTreeViewItem.VehicleModelMstData.ColorsDataSource.Add(item);
                        }
                    }
                    // The flat list is searched by id in later lookups and is passed to
                    // LoadingMstTreeViewByMstTreeViewItemListMechanism on refresh, so the item is
                    // added there as well as to the visible tree.
                    vehicleModelMstTreeViewItemList.Add(vehicleModelMstTreeViewItem);
                    if (_viewModel._vehicleModelMstData.GroupData.Id > 0)
                    {
                        // The chosen group must already be in the flat list; indexing [0] throws
                        // when no item has that id.
                        VehicleMstTreeViewItem parentItem = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(_viewModel._vehicleModelMstData.GroupData.Id)).ToList()[0];
                        parentItem.Items.Add(vehicleModelMstTreeViewItem);
                        // GroupId 1 marks the new item as a group: it is shown bold and appended
                        // to GroupList, so it can be chosen as a parent at once.
                        if (vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.GroupId == 1)
                        {
                            vehicleModelMstTreeViewItem.FontWeight = System.Windows.FontWeights.Bold;
                            MstType item = new MstType();
                            item.Id = mstId;
                            item.Name = vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Name;
                            _viewModel.GroupList.Add(item);
                            // Setting ItemsSource to null before assigning the same list makes the
                            // ComboBox re-read it; assigning the same reference alone would not
                            // refresh its items.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        else
                        {
                            vehicleModelMstTreeViewItem.FontWeight = System.Windows.FontWeights.Normal;
                        }
                    }
                    else
                    {
                        // Masters without a group go directly to the tree's root and are always
                        // shown at normal weight there, whatever their GroupId.
                        vehicleModelMstTreeViewItem.FontWeight = System.Windows.FontWeights.Normal;
                        masterTreeView.Items.Add(vehicleModelMstTreeViewItem);
                    }
                    msh.MessageBox(MessageType.Information, "Master Created Successfully.");
                    vehicleModelMstTreeViewItem.IsSelected = false;
                    // ClearAllControls resets the view model values, GroupData and the header
                    // label, so the form is ready for the next new master.
                    ClearAllControls();
                }
            }
            else if ((parsed) && (mstId == 0))
            {
                // A reply of 0 means nothing was inserted. The existence query is sent the same
                // XML and returns XML whose child elements carry a MstId attribute.
                string message2 = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSelect.ToString(), xEle, TransType.ValidationToCheckMasterExistence.ToString());
                if (!string.IsNullOrEmpty(message2))
                {
                    XElement xEle1 = XElement.Parse(message2);
                    // If several elements come back, mstId ends up holding the last one's value; a
                    // missing MstId attribute or a non-numeric value throws here.
                    foreach (var xE1 in xEle1.Elements())
                    {
                        mstId = Convert.ToInt64(xE1.Attribute("MstId").Value);
                    }
                }
                // The message appears only when a positive id came back; in either case focus
                // returns to the name box so the user can change it.
                if (mstId > 0)
                {
                    msh.MessageBox(MessageType.Information, "Master Already Exists.");
                }
                txtName.Focus();
            }
            else
            {
                txtName.Focus();
            }
        }
        /// <summary>
        /// Sends the edited form data as an update for the master selected in the tree. On success
        /// it copies the values onto that tree item and moves the item if its parent group changed.
        /// A non-empty reply leaves the form as it is and refocuses the name box. Any exception is
        /// shown through msh as an error message rather than passed on.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                // The item updated is whatever is selected in the tree now; EditMasterProcess
                // loaded the form from that same selection.
                VehicleMstTreeViewItem vehicleModelMstTreeViewItem = masterTreeView.SelectedItem as VehicleMstTreeViewItem;
                // The parent is taken from GroupData, so choosing another group in the form moves
                // the master.
                _viewModel._vehicleModelMstData.BaseData.ParentId = _viewModel._vehicleModelMstData.GroupData.Id;

                // Updation Process
                XElement xEle = _viewModel.SaveVehicleMstDataXElement();
                string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSave.ToString(), xEle, TransType.UpdateMaster.ToString());
                // If the Result is Empty, that means the updation Process is Completed
                if (string.IsNullOrEmpty(result))
                {
                    // Following process will change the Display also
                    vehicleModelMstTreeViewItem.Header = _viewModel._vehicleModelMstData.BaseData.Name.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Name = _viewModel._vehicleModelMstData.BaseData.Name.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Code = _viewModel._vehicleModelMstData.BaseData.Code.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.Description = _viewModel._vehicleModelMstData.BaseData.Description.Trim();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.GroupId = _viewModel._vehicleModelMstData.BaseData.GroupId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.RoleId = _viewModel._vehicleModelMstData.BaseData.RoleId;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.ChassisPrefix = _viewModel._vehicleModelMstData.ChassisPrefix;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.PriceList = _viewModel._vehicleModelMstData.PriceList;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.UnladenWeight = _viewModel._vehicleModelMstData.UnladenWeight;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BodyType = _viewModel._vehicleModelMstData.BodyType;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.FrontA = _viewModel._vehicleModelMstData.FrontA;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.RearA = _viewModel._vehicleModelMstData.RearA;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.OtherAxle = _viewModel._vehicleModelMstData.OtherAxle;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.TandemAxle = _viewModel._vehicleModelMstData.TandemAxle;
                    vehicleModelMstTreeViewItem.VehicleModelMstData.HSN = _viewModel._vehicleModelMstData.HSN;
                    // The three collections are emptied here and refilled from the form's grids
                    // further down, after any move in the tree.
                    vehicleModelMstTreeViewItem.VehicleModelMstData.RatesDataSource.Clear();
                    vehicleModelMstTreeViewItem.VehicleModelMstData.TaxesDataSource.Clear();
                    vehicleModelMstTreeViewItem.vehicleModelMstData.ColorsDataSource.Clear();
                    // This comparison must run before ParentId is overwritten at the end of this
                    // block, because the old value is what locates the current parent.
                    if (vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.ParentId != _viewModel._vehicleModelMstData.BaseData.ParentId)
                    {
                        // The old parent is looked up by id in the flat list; if none matches, the
                        // item is removed from the root items instead.
                        List<VehicleMstTreeViewItem> parentList = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.ParentId)).ToList();
                        if (parentList.Count > 0)
                        {
                            parentList[0].Items.Remove(vehicleModelMstTreeViewItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(vehicleModelMstTreeViewItem);
                        }
                        // The new parent is found the same way. When it is missing, the item goes
                        // to the root only if BaseData.Group.Id is 0; otherwise it is not re-added
                        // anywhere in the tree.
                        List<VehicleMstTreeViewItem> selectableparentList = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(_viewModel._vehicleModelMstData.BaseData.ParentId)).ToList();
                        if (selectableparentList.Count > 0)
                        {
                            selectableparentList[0].Items.Add(vehicleModelMstTreeViewItem);
                        }
                        else if (_viewModel._vehicleModelMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(vehicleModelMstTreeViewItem);
                        }
                    }
                    // Stored after the move, so the next edit compares against the parent the item
                    // now has.
                    vehicleModelMstTreeViewItem.VehicleModelMstData.BaseData.ParentId = _viewModel._vehicleModelMstData.GroupData.Id;
                    // Same trailing-row rule as on create: with 4 tax rows, rows 1 to 3 are copied
                    // and the blank 4th is dropped. Unlike the create path, rate rows are not
                    // given a MstId here.
                    int i = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.RatesDataSource)
                    {
                        i++;
                        if (i < _viewModel._vehicleModelMstData.RatesDataSource.Count)
                        {
                            vehicleModelMstTreeViewItem.VehicleModelMstData.RatesDataSource.Add(item);
                        }
                    }
                    int j = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.TaxesDataSource)
                    {
                        j++;
                        if (j < _viewModel._vehicleModelMstData.TaxesDataSource.Count)
                        {
                            vehicleModelMstTreeViewItem.VehicleModelMstData.TaxesDataSource.Add(item);
                        }
                    }
                    int k = 0;
                    foreach (var item in _viewModel._vehicleModelMstData.ColorsDataSource)
                    {
                        k++;
                        if (k < _viewModel._vehicleModelMstData.ColorsDataSource.Count)
                        {
                            vehicleModelMstTreeViewItem.VehicleModelMstData.ColorsDataSource.Add(item);
                        }
                    }
                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    // editMode goes back to false, and ClearAllControls restores the create-mode
                    // label and GroupId 0.
                    editMode = false;
                    vehicleModelMstTreeViewItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// The context menu's Edit item and a double-click on the tree both start the same edit
        /// flow.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }
        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        /// <summary>
        /// Loads the selected tree item into the form for editing, or hands group items to
        /// GroupCreationORUpdationProcess. Nothing happens without a selection. The form is cleared
        /// first, so any view model field not copied from the item keeps its cleared value.
        /// </summary>
        private void EditMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                // Import is read from the view model before ClearAndFocus runs, so the form's
                // current state decides whether editing is allowed; any value other than 0 shows a
                // message instead.
                if (_viewModel._vehicleModelMstData.Import == 0)
                {
                    try
                    {
                        ClearAndFocus();
                        editMode = true;
                        // ratesErrorCount is reset so that no count from earlier editing carries
                        // over to the newly loaded rows.
                        ratesErrorCount = 0;
                        VehicleMstTreeViewItem item = masterTreeView.SelectedItem as VehicleMstTreeViewItem;
                        // GroupId 0 is a plain vehicle model master; any other value is treated as
                        // a group and edited through the group process instead.
                        if (item.VehicleModelMstData.BaseData.GroupId == 0)
                        {
                            lblGroupMandatory.Text = "*";
                            comboGroup.IsEnabled = true;
                            lblMessage.Text = "Edit Master";
                            long mstId = item.VehicleModelMstData.BaseData.Id;
                            _viewModel._vehicleModelMstData.BaseData.Id = item.VehicleModelMstData.BaseData.Id;
                            _viewModel._vehicleModelMstData.BaseData.TypeId = item.VehicleModelMstData.BaseData.TypeId;
                            _viewModel._vehicleModelMstData.BaseData.Name = item.VehicleModelMstData.BaseData.Name;
                            _viewModel._vehicleModelMstData.BaseData.Code = item.VehicleModelMstData.BaseData.Code;
                            _viewModel._vehicleModelMstData.BaseData.Description = item.VehicleModelMstData.BaseData.Description;
                            _viewModel._vehicleModelMstData.BaseData.GroupId = item.VehicleModelMstData.BaseData.GroupId;
                            _viewModel._vehicleModelMstData.ChassisPrefix = item.VehicleModelMstData.ChassisPrefix;
                            _viewModel._vehicleModelMstData.PriceList = item.VehicleModelMstData.PriceList;
                            _viewModel._vehicleModelMstData.UnladenWeight = item.VehicleModelMstData.UnladenWeight;
                            _viewModel._vehicleModelMstData.BodyType = item.VehicleModelMstData.BodyType;
                            _viewModel._vehicleModelMstData.FrontA = item.VehicleModelMstData.FrontA;
                            _viewModel._vehicleModelMstData.RearA = item.VehicleModelMstData.RearA;
                            _viewModel._vehicleModelMstData.OtherAxle = item.VehicleModelMstData.OtherAxle;
                            _viewModel._vehicleModelMstData.TandemAxle = item.VehicleModelMstData.TandemAxle;
                            _viewModel._vehicleModelMstData.HSN = item.VehicleModelMstData.HSN;
                            // Each row is rebuilt as a new ProductRatesData from the listed
                            // fields. Editing in the grid therefore changes these copies and not
                            // the tree item's rows, until a successful update adds them back to
                            // the item.
                            _viewModel._vehicleModelMstData.RatesDataSource.Clear();
                            if (item.VehicleModelMstData.RatesDataSource.Count > 0)
                            {
                                foreach (ProductRatesData vehicleModelRates in item.VehicleModelMstData.RatesDataSource)
                                {
                                    ProductRatesData items = new ProductRatesData();
                                    items.EffectiveFrom = vehicleModelRates.EffectiveFrom;
                                    items.PriceList = vehicleModelRates.PriceList;
                                    items.Unit = vehicleModelRates.Unit;
                                    items.MRP = vehicleModelRates.MRP;
                                    items.Rate = vehicleModelRates.Rate;
                                    items.DiscRate = vehicleModelRates.DiscRate;
                                    items.Disc = vehicleModelRates.Disc;
                                    _viewModel._vehicleModelMstData.RatesDataSource.Add(items);
                                }
                                // One blank row is appended after the copies, and also when there
                                // are none; the save methods rely on this by skipping the last
                                // row. Example: 2 stored rates give 3 grid rows.
                                _viewModel._vehicleModelMstData.RatesDataSource.Add(new ProductRatesData());
                            }
                            else
                            {
                                _viewModel._vehicleModelMstData.RatesDataSource.Add(new ProductRatesData());
                            }
                            // Taxes follow the same pattern of new copies plus one blank row,
                            // giving the stored count plus one rows.
                            _viewModel._vehicleModelMstData.TaxesDataSource.Clear();
                            if (item.VehicleModelMstData.TaxesDataSource.Count > 0)
                            {
                                foreach (ProductTaxesData mstTaxClass in item.VehicleModelMstData.TaxesDataSource)
                                {
                                    ProductTaxesData items = new ProductTaxesData();
                                    items.EffectiveFrom = mstTaxClass.EffectiveFrom;
                                    items.TaxClass = mstTaxClass.TaxClass;
                                    items.TaxRate = mstTaxClass.TaxRate;
                                    _viewModel._vehicleModelMstData.TaxesDataSource.Add(items);
                                }
                                _viewModel._vehicleModelMstData.TaxesDataSource.Add(new ProductTaxesData());
                            }
                            else
                            {
                                _viewModel._vehicleModelMstData.TaxesDataSource.Add(new ProductTaxesData());
                            }
                            // Colour rows keep only Color, again followed by one trailing blank
                            // row.
                            _viewModel._vehicleModelMstData.ColorsDataSource.Clear();
                            if (item.VehicleModelMstData.ColorsDataSource.Count > 0)
                            {
                                foreach (VehicleModelColorData mstProductColor in item.VehicleModelMstData.ColorsDataSource)
                                {
                                    VehicleModelColorData items = new VehicleModelColorData();
                                    items.Color = mstProductColor.Color;
                                    _viewModel._vehicleModelMstData.ColorsDataSource.Add(items);
                                }
                                _viewModel._vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());
                            }
                            else
                            {
                                _viewModel._vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());
                            }
                        }
                        else
                        {
                            GroupCreationORUpdationProcess();
                        }
                    }
                    catch (Exception ex)
                    {
                        msh.MessageBox(MessageType.Error, ex.Message);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "please uncheck Import.");
                }
            }
        }
        #region ControlSet
        /// <summary>
        /// Writes the master configuration for masterTypeId through ConfigHelperForTrans and always
        /// returns true.
        /// </summary>
        public bool SaveConfiguration()
        {
            new ConfigHelperForTrans().ConfigurationInMaster(masterTypeId);
            return true;
        }
        /// <summary>
        /// Resets the form to create mode, then rebuilds the tree from
        /// vehicleModelMstTreeViewItemList; the menu's Refresh item runs the same two steps.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, vehicleModelMstTreeViewItemList);
        }
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, vehicleModelMstTreeViewItemList);
        }
        /// <summary>
        /// Unlike ClearAllControls, this also sets editMode to false, so a refresh in the middle of
        /// an edit abandons it.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;
            // GroupData is cleared so that no earlier group choice carries over into the next
            // save.
            _viewModel._vehicleModelMstData.GroupData = null;
            ApplyCreateNewMasterData();

        }
        /// <summary>
        /// Puts the header into create mode; GroupId 0 means the next save creates a plain master,
        /// not a group.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._vehicleModelMstData.BaseData.GroupId = 0;
        }
        /// <summary>
        /// Called after a successful save. It resets the form like RefreshProcess but leaves
        /// editMode as the caller set it.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._vehicleModelMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }
        /// <summary>
        /// The lowest-level reset: clears the view model values, focuses the name box and
        /// re-enables the group combo. It does not change editMode, GroupData or the header label.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        /// <summary>
        /// Starts a new plain master. If a tree item is selected, its name is written into the
        /// group combo's text. The direct cast expects every selection to be a
        /// VehicleMstTreeViewItem and throws otherwise.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem tempPmt = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = tempPmt.VehicleModelMstData.BaseData.Name;
            }
        }
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }
        /// <summary>
        /// Fills the combo from the selection in the same way as CreateNewMaster, then runs
        /// GroupCreationORUpdationProcess; the create-master label is not applied here.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem tempPmt = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = tempPmt.VehicleModelMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }
        /// <summary>
        /// Lists inactive masters of this type and lets the user reactivate some. The form is reset
        /// first, the inactive list comes back as XML and is shown in a modal
        /// ShowInactiveMastersWindow, and the chosen items are sent back with
        /// TransType.ActiveMstUpdation. After that, only local data is updated: matching list items
        /// get Inactive 0, the tree is rebuilt and the group list is fetched again.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                RefreshProcess();
                // The request is <Mst><MstData TypeId="…"/></Mst>, so the query is filtered by
                // this control's master type.
                XElement mstDataXE = new XElement("Mst",
                                    new XElement("MstData",
                                                  new XAttribute("TypeId", MasterTypeId)));
                string result = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSelect.ToString(), mstDataXE, TransType.InactiveMstSelect.ToString());
                // An empty reply leads to the "no inactive masters" message below.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXE = XElement.Parse(result);
                    ShowInactiveMastersWindow siw = new ShowInactiveMastersWindow(resultXE, MasterTypeId);
                    // ShowDialog blocks until the window closes; its inactiveClicked and OKClicked
                    // flags are read afterwards to decide what happens next.
                    siw.cwin.ShowDialog();
                    if (siw.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> selectedBaseMstTreeViewItemList = siw.BaseMstTreeViewItemList;
                        if (selectedBaseMstTreeViewItemList != null && selectedBaseMstTreeViewItemList.Count > 0)
                        {
                            XElement xEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(selectedBaseMstTreeViewItemList);
                            string result1 = dch.GetResultFromDataBase(SPName.sp_MstAndInitialBalanceSelect.ToString(), xEle, TransType.ActiveMstUpdation.ToString());
                            // An empty reply means the reactivation succeeded; any other text
                            // skips all local updates.
                            if (string.IsNullOrEmpty(result1))
                            {
                                foreach (BaseMstTreeViewItem sItem in selectedBaseMstTreeViewItemList)
                                {
                                    // Each reactivated id must exist in the flat list; [0] throws
                                    // otherwise, and the outer catch shows the error.
                                    VehicleMstTreeViewItem VehicleMstTreeViewItem = vehicleModelMstTreeViewItemList.Where(x => x.VehicleModelMstData.BaseData.Id.Equals(sItem.BaseData.Id)).ToList()[0];
                                    VehicleMstTreeViewItem.VehicleModelMstData.BaseData.Inactive = 0;
                                }
                                // The tree is rebuilt from the updated flat list, and GroupList is
                                // fetched again through GetGroupList. The combo uses the same
                                // null-then-reassign step so that it shows the new list.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, vehicleModelMstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK without reactivating reopens the window through
                        // ShowInactiveMasters, which queries the list again. Each reopening is a
                        // nested call, so this repeats for as long as the user keeps choosing OK.
                        if (siw.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Resets to create mode and deselects the current tree item through its IsSelected, since
        /// TreeView.SelectedItem is read-only, then starts the group process.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem tempPmt = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                tempPmt.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }
        /// <summary>
        /// Same reset and deselect as CreateGroup, but it ends in create-master mode instead of the
        /// group process.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                VehicleMstTreeViewItem tempPmt = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                tempPmt.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        /// <summary>
        /// Chooses which context menu items show for the current selection. Group items (GroupId 1)
        /// get the full set, other masters lose New Group and New Master, and with no selection
        /// every item is collapsed. contextMenuTreeView is made visible only in the selected
        /// branch; otherwise its Visibility is left as it was.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                VehicleMstTreeViewItem item = ((VehicleMstTreeViewItem)masterTreeView.SelectedItem);
                if (item.VehicleModelMstData.BaseData.GroupId == 1)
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
        /// For groups, every item is shown except that admin users get the inactive item collapsed;
        /// for other users that item's visibility is left unchanged.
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
        /// For plain masters, New Group and New Master are hidden and admin users get the inactive
        /// item. For non-admin users that item keeps its previous visibility, which is Collapsed
        /// after GetContextMenuAllItemsCollapsed has run.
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
        /// With no selection, all seven items are collapsed, including the inactive item, whatever
        /// the user's role.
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
        #endregion
    }
}
