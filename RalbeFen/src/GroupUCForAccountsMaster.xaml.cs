/*
 * A WPF user control that lets the user create or edit an account group inside a modal dialog. The
 * constructor binds the type and group combo boxes and seeds the bound record, either from the
 * record being edited or from the chosen type and parent tree node. It then opens the dialog, and
 * the constructor does not return until the dialog closes. When the dialog closes with OK set, the
 * entered data is validated and sent to a stored procedure as XML, as a new or an updated master.
 * Changing the type rebuilds the list of possible parent groups from the account tree items.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GroupUCForAccountsMaster.xaml
    /// </summary>
    public partial class GroupUCForAccountsMaster : UserControl
    {
        #region initailise variable
        /// <summary>
        /// Hosting dialog, created in CustomWindowCallingProcess. The key handlers set OKClicked on
        /// it and close it.
        /// </summary>
        public CustomWindow win;
        /// <summary>
        /// The record the form edits through wpMaster's DataContext, and the one that is saved or
        /// updated.
        /// </summary>
        public PartyMstData _partyMstData = new PartyMstData();
        List<AccountMstTreeViewItem> accountMstTreeViewItemList = new List<AccountMstTreeViewItem>();
        List<MstTypeAccountsData> _typeList;
        /// <summary>
        /// Candidate parent groups for comboGroup. The same instance is cleared and refilled on
        /// every type change rather than replaced.
        /// </summary>
        List<MstType> _groupList = new List<MstType>();

        bool _editMode;

        ListHelper lh = new ListHelper();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        /// <summary>
        /// Set to true only after the database call succeeds, so the creator can read it once the
        /// constructor has returned.
        /// </summary>
        public bool isSaveOrUpdate = false;
        MSGHelper msh;
        #endregion

        #region constructor hitting
        //---------------------------------------------
        // CreateDate : 30/11/2016
        // Description: // Group UserControl
        //---------------------------------------------
        public GroupUCForAccountsMaster(List<AccountMstTreeViewItem> accountMasterList, List<MstTypeAccountsData> typeList,
             MstTypeAccountsData type, bool editMode, PartyMstData partyData, AccountMstTreeViewItem selectedParentItem)
        {
            InitializeComponent();
            accountMstTreeViewItemList = accountMasterList;
            _typeList = typeList;
            _editMode = editMode;

            // The combo sources are set before the record is seeded, because seeding picks items
            // out of these lists.
            comboType.ItemsSource = _typeList;
            comboGroup.ItemsSource = _groupList;
            wpMaster.DataContext = _partyMstData;

            comboType.SelectionChanged += comboType_SelectionChanged;
            this.Loaded += GroupUCForAccountsMaster_Loaded;
            this.KeyDown += GroupUCForAccountsMaster_KeyDown; ;
            this.KeyUp += GroupUCForAccountsMaster_KeyUp;      
            CommonMstDataAddingProcess(type, partyData, accountMstTreeViewItemList, selectedParentItem);
            // This blocks inside the constructor until the dialog closes, and any save or update
            // runs before the object is handed back.
            CustomWindowCallingProcess();
        }

        void GroupUCForAccountsMaster_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }
        #endregion

        #region Group Selected Data Adding Process
        //------------------------------------
        // CreateDate:30/11/2016
        // To Add Group Selected Data
        //------------------------------
        private void CommonMstDataAddingProcess(MstTypeAccountsData type, PartyMstData partyMstData1, List<AccountMstTreeViewItem> _treeList, AccountMstTreeViewItem selectedParentItem)
        {
            // A GroupId of 1 marks the record as a group. The tree filter in
            // selectionChangedHittingProcess uses this same value to pick out existing groups.
            _partyMstData.BaseData.GroupId = 1;
            if (_editMode)
            {
                _partyMstData.BaseData.Id = partyMstData1.BaseData.Id;
                _partyMstData.BaseData.Name = partyMstData1.BaseData.Name;
                // Type id and name come from the source's Type object, not from its BaseData.
                _partyMstData.BaseData.TypeId = partyMstData1.Type.Id;
                _partyMstData.BaseData.TypeName = partyMstData1.Type.Name;
                _partyMstData.BaseData.Group.Id = partyMstData1.BaseData.Group.Id;

                _partyMstData.BaseData.Group.Name = partyMstData1.BaseData.Group.Name;
                _partyMstData.BaseData.Code = partyMstData1.BaseData.Code;
                _partyMstData.BaseData.Description = partyMstData1.BaseData.Description;
                _partyMstData.BaseData.Inactive = partyMstData1.BaseData.Inactive;
                // The type is looked up in _typeList so that Type refers to the same instance
                // comboType holds. If no match is found, Type and the group list stay unset.
                List<MstTypeAccountsData> typeDatafromList = _typeList.Where(x => x.Id.Equals(partyMstData1.Type.Id)).ToList();
                if (typeDatafromList != null && typeDatafromList.Count > 0)
                {
                    _partyMstData.Type = typeDatafromList[0];
                    selectionChangedHittingProcess();
                }
                // This runs after the group list has been rebuilt for the type, so the parent is
                // looked up among the candidates for that type.
                _partyMstData.BaseData.Group = lh.GetMstTypeDataByGivenList(partyMstData1.BaseData.Group.Id, _groupList);
            }
            else
            {
                List<MstTypeAccountsData> typeDatafromList = _typeList.Where(x => x.Id.Equals(type.Id)).ToList();
                if (typeDatafromList != null && typeDatafromList.Count > 0)
                {
                    _partyMstData.Type = typeDatafromList[0];
                    selectionChangedHittingProcess();
                }
                if (selectedParentItem != null)
                {
                    // In create mode, the tree node selected by the user becomes the preselected
                    // parent, matched by that node's own record Id.
                    _partyMstData.BaseData.Group = lh.GetMstTypeDataByGivenList(selectedParentItem.PartyMstData.BaseData.Id, _groupList);
                }
            }
        }
        #endregion

        #region custom window calling process
        private void CustomWindowCallingProcess()
        {
            if (_editMode)
            {
                win = new GarlaRex.ControlFactory.CustomWindow(this, "Update", "Cancel", "Edit Group");
                // In edit mode the type and parent group cannot be changed.
                comboGroup.IsEnabled = false;
                comboType.IsEnabled = false;
            }
            else
                win = new GarlaRex.ControlFactory.CustomWindow(this, "Save", "Cancel", "Create Group");

            win.Height = 320;
            win.Width = 100;

            win.ShowDialog();
            // OKClicked is set either by the dialog's OK button or by the Ctrl+S and F1 handlers
            // below.
            if (win.OKClicked)
                SaveOrUpdateGroup();
        }
        #endregion

        #region Add Ctrl+S Functionality

        /// <summary>
        /// Ctrl+S is detected in two steps. KeyDown records that Ctrl went down, and the next KeyUp
        /// checks for S. Any KeyUp clears the flag, including releasing Ctrl itself. For example:
        /// Ctrl down, then S up, triggers OK. Ctrl down, then Ctrl up, then S up, does nothing.
        /// </summary>
        void GroupUCForAccountsMaster_KeyUp(object sender, KeyEventArgs e)
        {
            if (IsCtrlKeyDown)
            {
                if (e.Key == Key.S)
                {
                    // OKClicked is set before Close so that, once ShowDialog returns,
                    // CustomWindowCallingProcess sees it and saves.
                    win.OKClicked = true;
                    win.Close();
                }
                IsCtrlKeyDown = false;
            }
        }
        bool IsCtrlKeyDown = false;
        void GroupUCForAccountsMaster_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 acts at once on KeyDown as a shortcut for OK.
            if (e.Key == Key.F1)
            {
                win.OKClicked = true;
                win.Close();
            }
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                IsCtrlKeyDown = true;
            }
        }
        #endregion

        #region Save Or Update Group Process

        //------------------------------------
        // CreateDate:22/09/2016
        // To validate whether saving or updating groupdata
        //------------------------------
        public bool SaveOrUpdateGroup()
        {
            if (EnteredValidGroupData())
            {
                if (!_editMode)
                {
                    // This is to call SaveProcess
                    SaveProcess();
                }
                else
                {
                    // This is to call UpdateProcess
                    UpdateProcess();
                }
            }
            // The result is false on every path. The outcome shows in isSaveOrUpdate and in the
            // messages shown.
            return false;
        }

        //------------------------------------
        // CreateDate:22/09/2016
        // To save the group data
        //------------------------------
        public void SaveProcess()
        {
            // Choosing the type's own entry, which sits at the top of the group list, makes the
            // group top-level. For example, with type Id 5: group Id 5 gives ParentId 0, and group
            // Id 42 gives ParentId 42.
            if (_partyMstData.BaseData.Group.Id == _partyMstData.Type.Id)
            {
                _partyMstData.BaseData.ParentId = 0;
            }
            else
                _partyMstData.BaseData.ParentId = _partyMstData.BaseData.Group.Id;

            // The new Id and the TypeId are set before the XML is built, so they are part of the
            // stored record.
            _partyMstData.BaseData.Id = ch.GetMasterId();
            _partyMstData.BaseData.TypeId = _partyMstData.Type.Id;

            // The record element is wrapped in a "Mst" root. The stored procedure is told New or
            // Update through the transaction-type argument.
            System.Xml.Linq.XElement xelmntparent = new System.Xml.Linq.XElement("Mst");

            System.Xml.Linq.XElement xelmnt = new ListHelper().GetMasterDataXElement(_partyMstData.BaseData);
            xelmntparent.Add(xelmnt);
            string ResultValue = dch.GetResultFromDataBase(SPName.SPTransMaster.ToString(), xelmntparent, TransType.New.ToString());

            long parentdetailvoucherid;

            // A save counts as successful only when the result parses as a positive number. Empty
            // or non-numeric results fall through to the failure message.
            if (long.TryParse(ResultValue, out parentdetailvoucherid) && parentdetailvoucherid > 0)
            {
                if (!string.IsNullOrEmpty(ResultValue))
                {
                    if (_partyMstData.BaseData.ParentId == 0)
                    {
                        // After a successful save, a top-level group's ParentId in memory is
                        // pointed at the type Id, while the stored row was sent with 0.
                        _partyMstData.BaseData.ParentId = _partyMstData.Type.Id;
                    }
                }
                isSaveOrUpdate = true;
                msh.MessageBox( MessageType.Information, "Group Created Successfully.");
                win.Close();
            }
            else
            {
                msh.MessageBox( MessageType.Information, "Group Can't Created Successfully.");
            }
        }

        private void UpdateProcess()
        {
            // This is the same parent rule as in SaveProcess, but the existing Id is kept and no
            // new one is assigned.
            if (_partyMstData.BaseData.Group.Id == _partyMstData.Type.Id)
            {
                _partyMstData.BaseData.ParentId = 0;
            }
            else
                _partyMstData.BaseData.ParentId = _partyMstData.BaseData.Group.Id;

            System.Xml.Linq.XElement xelmntparent = new System.Xml.Linq.XElement("Mst");

            System.Xml.Linq.XElement xelmnt = new ListHelper().GetMasterDataXElement(_partyMstData.BaseData);
            xelmntparent.Add(xelmnt);
            string ResultValue = dch.GetResultFromDataBase(SPName.SPTransMaster.ToString(), xelmntparent, TransType.Update.ToString());

            // An update counts as successful when the result is empty, which is the opposite of
            // SaveProcess, where a numeric result means success.
            if (string.IsNullOrEmpty(ResultValue))
            {
                if (_partyMstData.BaseData.ParentId == 0)
                {
                    _partyMstData.BaseData.ParentId = _partyMstData.Type.Id;
                }

                isSaveOrUpdate = true;
                msh.MessageBox(MessageType.Information, "Group Updated Successfully.");
                win.Close();
            }
            else
            {
                msh.MessageBox( MessageType.Information, "Group Can't Updated Properly.");
            }
        }
        #endregion

        #region Save/ Update Validation Process

        //------------------------------------
        // CreateDate:30/11/2016
        // To Check whether valid group data are entered
        //------------------------------
        private bool EnteredValidGroupData()
        {
            try
            {
                // A null Name makes Trim throw. The catch below shows the exception's message and
                // returns false.
                if (!string.IsNullOrEmpty(_partyMstData.BaseData.Name.Trim()) && _partyMstData.Type.Id > 0 && _partyMstData.BaseData.Group.Id > 0)
                {
                    GarlaRex.Helpers.MstHelper mhelper = new GarlaRex.Helpers.MstHelper();
                    // When the helper reports a duplicate, focus goes back to the name box and the
                    // save is not done.
                    if (mhelper.DuplicateMasterExists(_partyMstData.BaseData.Name, _partyMstData.BaseData.TypeId, _editMode, _partyMstData.BaseData.Id))
                    {
                        txtName.Focus();
                        return false;
                    }
                    return true;
                }
                else if (string.IsNullOrEmpty(_partyMstData.BaseData.Name.Trim()) && !(_partyMstData.Type.Id > 0))
                {
                    msh.MessageBox( MessageType.Information, "Name and Type Should not be Empty.");
                    txtName.Focus();
                }
                else if (string.IsNullOrEmpty(_partyMstData.BaseData.Name.Trim()))
                {
                    msh.MessageBox( MessageType.Information, "Name Should not be Empty.");
                    txtName.Focus();
                }
                else if (!(_partyMstData.Type.Id > 0))
                {
                    msh.MessageBox( MessageType.Information, "Type Should not be Empty.");
                    comboType.Focus();
                }
                else
                {
                    msh.MessageBox( MessageType.Information, "Group Should not be Empty.");
                    comboGroup.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox( MessageType.Error, ex.Message);
            }
            return false;
        }
        #endregion

        #region For If Selection Changes At Type Process

        //-----------------------------------------
        //CreateDate:30/11/2016
        // To Select Undergroup 
        //------------------------------
        private void comboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectionChangedHittingProcess();
        }

        //-----------------------------------------
        //CreateDate:30/11/2016
        // Modified Date : 12/4/2017
        // To add selection changed hitting process
        //------------------------------
        private void selectionChangedHittingProcess()
        {
            _groupList.Clear();
            if (_partyMstData != null && _partyMstData.Type != null && _partyMstData.Type.Id > 0)
            {
                // Because && binds tighter than ||, the TreeTypeId != TreeId exclusion applies
                // only to the tree-type branch. Active groups of the chosen type (GroupId 1,
                // Inactive 0) are always taken.
                List<AccountMstTreeViewItem> _acMstDataList = accountMstTreeViewItemList.
                    Where(x => (x.PartyMstData.BaseData.GroupId == 1 && x.PartyMstData.BaseData.Inactive == 0 && x.PartyMstData.BaseData.TypeId == _partyMstData.Type.Id) || ((x.TreeTypeId == _partyMstData.Type.Id) || (x.TreeParentTypeId == _partyMstData.Type.Id)) && !(x.TreeTypeId == x.TreeId)).ToList();

                // Every type except ExpensesPayable gets an entry for the type itself at the top
                // of the list, so a group can be placed directly under its type.
                if (_partyMstData.Type.Id != Convert.ToInt32(MstTypeId.ExpensesPayable))
                {
                    MstType _tempParty = new MstType();
                    _tempParty.Id = _partyMstData.Type.Id;
                    _tempParty.Name = _partyMstData.Type.Name;
                    _groupList.Add(_tempParty);

                }

                foreach (AccountMstTreeViewItem _acMstData in _acMstDataList)
                {
                    MstType _tempParty = new MstType();
                    _tempParty.Id = _acMstData.PartyMstData.BaseData.Id;
                    _tempParty.Name = _acMstData.PartyMstData.BaseData.Name;
                    _groupList.Add(_tempParty);
                }
            }
            // Setting ItemsSource to null first makes the combo re-read the same list instance,
            // since a plain List raises no change notifications.
            comboGroup.ItemsSource = null;
            comboGroup.ItemsSource = _groupList;
            // The current group is looked up again by its Id in the rebuilt list, so the bound
            // value refers to one of the new entries.
            if (_partyMstData != null && _partyMstData.BaseData.Group.Id > 0)
                _partyMstData.BaseData.Group = lh.GetMstTypeDataByGivenList(_partyMstData.BaseData.Group.Id, _groupList);
        }
        #endregion
    }
}
