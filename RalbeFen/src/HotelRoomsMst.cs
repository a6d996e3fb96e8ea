/*
 * A WPF screen for creating and editing hotel room master records and their groups, beside a
 * shared master tree-view control. The constructor loads the room-type, floor and group lists into
 * combo boxes and binds the form panel to the view model's record. It then applies role-based
 * screen settings. SaveMaster validates, then uses editMode to choose a path: insert a new master
 * and add a tree node, or update the selected node and move it between parents. editMode is set
 * true by EditMasterProcess, taken from the group helper's return value, and reset by the refresh
 * and new-master paths. Most interface members route to RefreshProcess, EditMasterProcess or
 * MstConfigHelper routines and return 1.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using System.Windows.Markup;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using TalleTor.Rules;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public class HotelRooms
    {
        public HotelRooms()
        {

        }

    }
    public partial class HotelRoomsMst : UserControl, IMaster, IMasterTreeViewProperties
    {
        /// <summary>
        /// Menu item data whose MenuItemId is the key for the screen settings, the TypeId written
        /// on new masters and the TypeId in detail fetches.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the bound record _hotelRoomMstData and the room-type and floor lists that the
        /// combos and edit lookups read.
        /// </summary>
        public HotelRoomsMstViewModel _viewModel;
        /// <summary>
        /// Shared tree control; its flat treeViewItemList and _groupList are updated here after
        /// each save, so later parent lookups by Id can find new nodes.
        /// </summary>
        private CommonMstTreeViewControls _commonMstTreeView;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private MstConfigHelper mch;
        private ListHelper lh;
        /// <summary>
        /// False makes SaveMaster insert; true makes it update the tree's currently selected item.
        /// </summary>
        private bool editMode = false;
        private MSGHelper msh;
        /// <summary>
        /// Order matters here: the lists are loaded into the view model before the combos take them
        /// as ItemsSource, and GroupId is reset to 0 before the screen settings are applied.
        /// </summary>
        public HotelRoomsMst(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new HotelRoomsMstViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            mch = new MstConfigHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            _commonMstTreeView = new CommonMstTreeViewControls(fmData, this);

            treeGrid.Children.Add(_commonMstTreeView);
            _viewModel.RoomTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.HotelRoomTypes);
            _viewModel.FloorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Floor);
            // The panel binds to this record object, so typed values land in the same object that
            // validation and the save XML read.
            wpMaster.DataContext = _viewModel._hotelRoomMstData;
            comboRoomType.ItemsSource = _viewModel.RoomTypeList;
            comboFloor.ItemsSource = _viewModel.FloorList;
            comboGroup.ItemsSource = _commonMstTreeView._groupList;
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration();
            Loaded += HotelRoomsMst_Loaded;
        }
        /// <summary>
        /// Configuration form: only Tag is filled, with a list whose single element is a list
        /// holding wpMaster; _viewModel and every helper field stay null, so the working members
        /// need the other constructor.
        /// </summary>
        public HotelRoomsMst(bool forConfiguration)
        {
            InitializeComponent();
            List<object> defaultAndModifiedObjects = new List<object>();
            List<WrapPanel> defaultProperties = new List<WrapPanel>();
            defaultProperties.Add(this.wpMaster);
            defaultAndModifiedObjects.Add(defaultProperties);
            Tag = defaultAndModifiedObjects;
        }

        private void HotelRoomsMst_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        /// <summary>
        /// Only children named Header are used; each one's child elements go to
        /// GetMasterConfiguration with the record and panel. A null or childless result leaves the
        /// panel as designed.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xeOperation = mch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (xeOperation != null)
            {
                if (xeOperation.HasElements)
                {
                    foreach (var element in xeOperation.Elements())
                    {
                        if (element.Name.ToString() == "Header")
                        {
                            var roomMstElements = element.Elements().ToList();
                            mch.GetMasterConfiguration(roomMstElements, _viewModel._hotelRoomMstData, wpMaster);

                        }
                    }
                }
            }

        }
        private void HotelRoomsUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        public int MasterTypeId
        {
            get;
            set;
        }
        /// <summary>
        /// Returns 1 whatever the outcome, including failed validation, so callers cannot read
        /// success from the result.
        /// </summary>
        public int SaveMaster()
        {
            if (DoMasterValidation())
            {
                if (editMode == false)
                {
                    SaveProcessForTheNewlyCreatedMst();

                }
                else
                {
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }
        /// <summary>
        /// GroupId 0 (a plain master) needs a non-empty trimmed name, RoomType.Id above 0, a Group
        /// with Id above 0 and no duplicate. GroupId 1 (a group) needs only the name and no
        /// duplicate; other GroupId values pass after the name check. Example: name "101", GroupId
        /// 0, RoomType.Id 3, Group null gives "Select Group" and false. A null Name or RoomType
        /// throws, and the catch shows the message and returns false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                if (!String.IsNullOrEmpty(_viewModel._hotelRoomMstData.BaseData.Name.Trim()))
                {
                    if (_viewModel._hotelRoomMstData.BaseData.GroupId == 0)
                    {

                        if (_viewModel._hotelRoomMstData.RoomType.Id > 0)
                        {
                            if (_viewModel._hotelRoomMstData.BaseData.Group != null && _viewModel._hotelRoomMstData.BaseData.Group.Id > 0)
                            {
                                if (MasterExists())
                                {
                                    txtName.Focus();
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Exclamatory, "Select Group");
                                comboGroup.Focus();
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Exclamatory, "Select Room Type");
                            comboRoomType.Focus();
                            return false;
                        }

                    }
                    else if (_viewModel._hotelRoomMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }

                    }
                    return true;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Exclamatory, "Name should not be Empty");
                    txtName.Focus();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Field checks run first; the configuration-driven required-field check on wpMaster runs
        /// only when they pass, so at most one failing stage reports.
        /// </summary>
        private bool DoMasterValidation()
        {
            if (EnteredDataIsValid())
            {
                if (mch.DoUserRequiredHeaderValidation(this.wpMaster))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A true result makes validation stop with focus on the name box; the untrimmed name is
        /// sent along with TypeId, editMode and Id.
        /// </summary>
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._hotelRoomMstData.BaseData.Name, _viewModel._hotelRoomMstData.BaseData.TypeId, editMode, _viewModel._hotelRoomMstData.BaseData.Id);
        }
        /// <summary>
        /// Parent is the chosen group's Id, or 0 for a root master; the new Id comes from
        /// ch.GetMasterId before the XML is built, so the insert carries it.
        /// </summary>
        private void SaveProcessForTheNewlyCreatedMst()
        {
            long ParentId = 0;
            if (_viewModel._hotelRoomMstData.BaseData.Group.Id > 0)
            {
                ParentId = _viewModel._hotelRoomMstData.BaseData.Group.Id;
            }
            _viewModel._hotelRoomMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._hotelRoomMstData.BaseData.ParentId = ParentId;
             _viewModel._hotelRoomMstData.BaseData.TypeId = _fmData.MenuItemId;

            XElement dMstXe = _viewModel.SaveMasterAndRoomsMstDataXElement();
            string dMsgg = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateMasterData.ToString(), dMstXe, LandevelEnums.TransType.Insert.ToString());

            long RMId;
            // The reply decides the branch: "57" gives RMId 57 and a new tree node, "0" runs the
            // duplicate lookup, and empty or non-numeric text does nothing further and shows no
            // message.
            bool result = long.TryParse(dMsgg, out RMId);
            if (result && RMId > 0)
            {
                CommonMstTreeViewItem cmtvi = new CommonMstTreeViewItem(RMId, _viewModel._hotelRoomMstData.BaseData.Name.Trim());
                cmtvi.BaseData.Id = RMId;
                cmtvi.BaseData.Name = _viewModel._hotelRoomMstData.BaseData.Name.Trim();
                cmtvi.Header = _viewModel._hotelRoomMstData.BaseData.Name.Trim();
                cmtvi.BaseData.TypeId = _viewModel._hotelRoomMstData.BaseData.TypeId;
                cmtvi.BaseData.ParentId = _viewModel._hotelRoomMstData.BaseData.ParentId;
                cmtvi.BaseData.Code = _viewModel._hotelRoomMstData.BaseData.Code.Trim();
                cmtvi.BaseData.Description = _viewModel._hotelRoomMstData.BaseData.Description.Trim();
                cmtvi.BaseData.GroupId = _viewModel._hotelRoomMstData.BaseData.GroupId;
                cmtvi.BaseData.RoleId = _viewModel._hotelRoomMstData.BaseData.RoleId;
                // Added to the flat list before any parent search, so later moves and child saves
                // can find this node by Id.
                _commonMstTreeView.treeViewItemList.Add(cmtvi);
                if (_viewModel._hotelRoomMstData.BaseData.Group.Id > 0)
                {
                    // The group's node must already be in treeViewItemList: [0] on an empty result
                    // throws, and this method has no catch.
                    var result2 = _commonMstTreeView.treeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._hotelRoomMstData.BaseData.Group.Id)).ToList()[0];
                    result2.Items.Add(cmtvi);
                    // A new group is shown in bold and added to _groupList so it can be picked as
                    // a parent at once.
                    if (cmtvi.BaseData.GroupId == 1)
                    {
                        cmtvi.FontWeight = FontWeights.Bold;
                        var grp = new MstType();
                        grp.Id = RMId;
                        grp.Name = cmtvi.BaseData.Name;
                        _commonMstTreeView._groupList.Add(grp);
                        // Assigning null first makes the combo rebuild its items; assigning the
                        // same list reference again would not raise a change.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _commonMstTreeView._groupList;
                    }
                    else
                    {
                        cmtvi.FontWeight = FontWeights.Normal;
                    }
                }

                else
                {
                    cmtvi.FontWeight = FontWeights.Normal;
                    // Masters without a group are placed at the tree's root.
                    _commonMstTreeView.masterTreeView.Items.Add(cmtvi);
                }
                msh.MessageBox(LandevelEnums.MessageType.Exclamatory, "Master Created Successfully.");
                cmtvi.IsSelected = false;
                ClearAllControls();
            }
            else if (result && RMId == 0)
            {
                // The same XML is sent as a duplicate query; RMId takes the MstId attribute of
                // each child element in turn, so the last one wins. An empty reply returns focus
                // to the name box.
                string MstMsgg = dch.GetResultFromDataBase(LandevelEnums.SPName.USP_MasterDetails.ToString(), dMstXe, LandevelEnums.TransType.MstDuplicate.ToString());

                if (!String.IsNullOrEmpty(MstMsgg))
                {
                    var reader = XElement.Parse(MstMsgg);
                    foreach (var element in reader.Elements())
                    {
                        RMId = Convert.ToInt64(element.Attribute("MstId").Value);

                    }
                }

                else
                {
                    txtName.Focus();
                }

            }
        }
        /// <summary>
        /// Works on the tree's selected item; the new ParentId is the chosen group's Id, and a null
        /// Group throws into the catch, which shows the error.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                CommonMstTreeViewItem item = _commonMstTreeView.masterTreeView.SelectedItem as CommonMstTreeViewItem;

                _viewModel._hotelRoomMstData.BaseData.ParentId = _viewModel._hotelRoomMstData.BaseData.Group.Id;

                var dMstXe = _viewModel.SaveMasterAndRoomsMstDataXElement();
                var msgg = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateMasterData.ToString(), dMstXe, LandevelEnums.TransType.Edit.ToString());

                // An empty reply means the update succeeded; any text leaves the form as it is and
                // returns focus to the name box.
                if (String.IsNullOrEmpty(msgg))
                {
                    // master update process

                    item.Header = _viewModel._hotelRoomMstData.BaseData.Name.Trim();
                    item.BaseData.Name = _viewModel._hotelRoomMstData.BaseData.Name.Trim();
                    item.BaseData.Code = _viewModel._hotelRoomMstData.BaseData.Code.Trim();
                    item.BaseData.Description = _viewModel._hotelRoomMstData.BaseData.Description.Trim();
                    item.BaseData.Group = _viewModel._hotelRoomMstData.BaseData.Group;
                    item.BaseData.GroupId = _viewModel._hotelRoomMstData.BaseData.GroupId;
                    item.BaseData.RoleId = _viewModel._hotelRoomMstData.BaseData.RoleId;
                    // The move needs the old ParentId still on the item. Example: group 12 to
                    // group 15 takes the node out of node 12's Items and adds it to node 15's
                    // Items. An old parent missing from the flat list means the node sat at the
                    // root. A new parent that is missing is added only when the group Id is 0.
                    if (item.BaseData.ParentId != _viewModel._hotelRoomMstData.BaseData.ParentId)
                    {
                        List<CommonMstTreeViewItem> fItem = _commonMstTreeView.treeViewItemList.Where(x => x.BaseData.Id.Equals(item.BaseData.ParentId)).ToList();
                        if (fItem.Count > 0)
                        {
                            fItem[0].Items.Remove(item);
                        }
                        else
                        {
                            _commonMstTreeView.masterTreeView.Items.Remove(item);
                        }

                        List<CommonMstTreeViewItem> fItem2 = _commonMstTreeView.treeViewItemList.Where(x => x.BaseData.Id.Equals(_viewModel._hotelRoomMstData.BaseData.ParentId)).ToList();
                        if (fItem2.Count > 0)
                        {
                            fItem2[0].Items.Add(item);
                        }
                        else if (_viewModel._hotelRoomMstData.BaseData.Group.Id == 0)
                        {
                            _commonMstTreeView.masterTreeView.Items.Add(item);

                        }

                    }
                    // Updated only after the move, because the move compares against the old
                    // value.
                    item.BaseData.ParentId = _viewModel._hotelRoomMstData.BaseData.Group.Id;
                    msh.MessageBox(LandevelEnums.MessageType.Exclamatory, "Master Updated Successfully.");
                    // Reset so the next SaveMaster inserts rather than updates.
                    editMode = false;
                    item.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        #region IMaster
        /// <summary>
        /// The local helper has a different type from the mch field and hides it in this method;
        /// the method returns false in every case.
        /// </summary>
        public bool SaveConfiguration()
        {
            MasterConfigurationHelper mch = new MasterConfigurationHelper();
            mch.ConfigurationInMaster(_fmData.MenuItemId);
            return false;
        }
        public void Refresh()
        {
            RefreshProcess();
            // to load master tree
            _commonMstTreeView.LoadingMstTreeViewByMstTreeViewItemListMechanism(_commonMstTreeView.masterTreeView, _commonMstTreeView.treeViewItemList);
        }
        /// <summary>
        /// Returns the form to create mode: clears values and the group, sets editMode false, sets
        /// GroupId 0, empties the tree search and reloads the tree from treeViewItemList.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();

            _viewModel._hotelRoomMstData.BaseData.Group = null;
            editMode = false;
            ApplyCreateNewMasterData();
            _commonMstTreeView.txtSearch.Text = string.Empty;

            // to load master tree
            _commonMstTreeView.LoadingMstTreeViewByMstTreeViewItemListMechanism(_commonMstTreeView.masterTreeView, _commonMstTreeView.treeViewItemList);
        }
        /// <summary>
        /// Does not touch editMode; callers that need create mode reset it themselves.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();

            _viewModel._hotelRoomMstData.BaseData.Group = null;
            comboGroup.IsEnabled = true;
            _commonMstTreeView.txtSearch.Text = string.Empty;
            this.txtName.Focus();

        }
        /// <summary>
        /// Keeps editMode as it is; the update path resets it before calling here.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            ApplyCreateNewMasterData();

        }
        /// <summary>
        /// GroupId 0 makes the next save a plain master, which needs a room type and a group.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._hotelRoomMstData.BaseData.GroupId = 0;
        }
        #endregion

        #region IMasterTreeViewProperties
        /// <summary>
        /// The selected node is deselected before the group helper runs, and the helper's return
        /// value becomes the new editMode.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (_commonMstTreeView.masterTreeView.SelectedItem != null)
            {
                var selectedTreeviewItem = (CommonMstTreeViewItem)_commonMstTreeView.masterTreeView.SelectedItem;
                selectedTreeviewItem.IsSelected = false;
            }
            
            editMode = mch.GroupCreationORUpdationProcess(_commonMstTreeView, _fmData, _commonMstTreeView._groupList, editMode);
        }
        /// <summary>
        /// Like CreateGroup, but it stays in master creation rather than handing control to the
        /// group helper.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (_commonMstTreeView.masterTreeView.SelectedItem != null)
            {
                var selectedTreeviewItem = (CommonMstTreeViewItem)_commonMstTreeView.masterTreeView.SelectedItem;
                selectedTreeviewItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        /// <summary>
        /// Unlike CreateMaster, it keeps the tree selection and skips the reload; the selected
        /// node's name is put into the group combo as the default parent.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (_commonMstTreeView.masterTreeView.SelectedItem != null)
            {

                var selectedTreeviewItem = (CommonMstTreeViewItem)_commonMstTreeView.masterTreeView.SelectedItem;
                comboGroup.Text = selectedTreeviewItem.BaseData.Name;
            }
        }
        /// <summary>
        /// Does nothing without a selection. A plain master (GroupId 0) is fetched by Id, and its
        /// base fields are copied from the tree item rather than the reply. Its group is found in
        /// _groupList by ParentId, or set to null. Group nodes go to the group helper instead.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (_commonMstTreeView.masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();

                    editMode = true;
                    CommonMstTreeViewItem item = _commonMstTreeView.masterTreeView.SelectedItem as CommonMstTreeViewItem;
                    if (item.BaseData.GroupId == 0)
                    {
                        // With TypeId 40 and Id 57 this builds <Mst><MstData TypeId="40"
                        // MstId="57" /></Mst>.
                        XElement doc = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", _fmData.MenuItemId), new XAttribute("MstId", item.BaseData.Id)));
                        string sMsgg = dch.GetResultFromDataBase(LandevelEnums.SPName.SaveOrUpdateMasterData.ToString(), doc, LandevelEnums.TransType.FetchingMstDetailsByMstId.ToString()); // result
                        if (!String.IsNullOrEmpty(sMsgg))
                        {
                            var labelGroup = XElement.Parse(sMsgg);
                            comboGroup.IsEnabled = true;
                            lblGroupMandatory.Text = "*";
                            lblMessage.Text = "Edit Master";
                            _viewModel._hotelRoomMstData.BaseData.Id = item.BaseData.Id;
                            _viewModel._hotelRoomMstData.BaseData.TypeId = item.BaseData.TypeId;
                            _viewModel._hotelRoomMstData.BaseData.Inactive = item.BaseData.Inactive;
                            _viewModel._hotelRoomMstData.BaseData.Name = item.BaseData.Name;
                            _viewModel._hotelRoomMstData.BaseData.Code = item.BaseData.Code;
                            _viewModel._hotelRoomMstData.BaseData.Description = item.BaseData.Description;
                            _viewModel._hotelRoomMstData.BaseData.GroupId = item.BaseData.GroupId;
                            List<MstType> result2 = _commonMstTreeView._groupList.Where(x => x.Id.Equals(item.BaseData.ParentId)).ToList();
                            if (result2.Count > 0)
                            {
                                _viewModel._hotelRoomMstData.BaseData.Group = result2[0];
                            }
                            else
                            {
                                _viewModel._hotelRoomMstData.BaseData.Group = null;
                            }


                            // Scans the reply root's grandchildren; any element with RoomTypeId or
                            // FloorId sets that combo value from the loaded lists, so if several
                            // elements match, the last one wins.
                            foreach (var element in labelGroup.Elements().Elements())
                            {
                                if (element.Attribute("RoomTypeId") != null) {
                                    _viewModel._hotelRoomMstData.RoomType = lh.GetCommonMstDataByGivenList(element.Attribute("RoomTypeId").Value, _viewModel.RoomTypeList);
                                }
                                if (element.Attribute("FloorId") != null)
                                {
                                    _viewModel._hotelRoomMstData.Floor = lh.GetCommonMstDataByGivenList(element.Attribute("FloorId").Value, _viewModel.FloorList);
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        // The group helper decides the new editMode, then the form is cleared and
                        // set back to create mode.
                        editMode = mch.GroupCreationORUpdationProcess(_commonMstTreeView, _fmData, _commonMstTreeView._groupList, editMode);
                        ClearAllControls();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }
        public int NewGroup()
        {
            RefreshProcess();
            editMode = mch.GroupCreationORUpdationProcess(_commonMstTreeView, _fmData, _commonMstTreeView._groupList, editMode);
            return 1;
        }
        public int NewMaster()
        {
            CreateNewMaster();
            return 1;
        }
        public int EditMaster()
        {

            EditMasterProcess();
            return 1;
        }
        public int MasterDoubleClick()
        {

            EditMasterProcess();
            return 1;

            
        }
        /// <summary>
        /// Inactive, move, refresh and rename all only reset the form through RefreshProcess and
        /// return 1.
        /// </summary>
        public int InactiveMaster()
        {
            RefreshProcess();
            return 1;
        }
        public int MoveMaster()
        {
            RefreshProcess();
            return 1;
        }
        public int RefreshMaster()
        {
            RefreshProcess();
            return 1;
        }
        public int RenameMaster()
        {
            RefreshProcess();
            return 1;
        }
        public int SearchMaster()
        {
            return 1;
        }

        /// <summary>
        /// The helper gets the tree, the group list and the bound record's BaseData, so it can fill
        /// the form from the clicked node.
        /// </summary>
        public int MouseLeftButtonUp()
        {
            mch.MasterMouseLeftButtonUp(_commonMstTreeView, _commonMstTreeView._groupList, _viewModel._hotelRoomMstData.BaseData);
            return 1;
        }
        public int MouseRightButtonUp()
        {
            return 1;
        }
        #endregion


        /// <summary>
        /// The form is reset to create mode before the inactive masters are shown.
        /// </summary>
        public void ShowInactiveMasters()
        {
            RefreshProcess();
            mch.ShowInactiveMastersProcess(_fmData, _commonMstTreeView);
        }

    }
}
