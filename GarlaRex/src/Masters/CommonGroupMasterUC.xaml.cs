using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.Masters
{
    /// <summary>
    /// The group dialog of the masters kept as a tree of groups (areas, shifts, designations,
    /// pay components, …): name, code, description and parent group of one group record of the
    /// given master type. It runs modally inside the constructor and saves or updates the group
    /// when the user confirms; the caller then reads win.OKClicked, isSaveOrUpdate and
    /// _commonMstData.
    /// </summary>
    public partial class CommonGroupMasterUC : UserControl
    {
        public CustomWindow win;
        public CommonMstData _commonMstData = new CommonMstData();
        public bool isSaveOrUpdate = false;

        bool _editMode;
        List<MstType> _groupList;
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();

        /// <summary>
        /// In edit mode commonMstData is the group being edited and its parent is looked up in
        /// groupList; otherwise group is the parent that the new group is offered under.
        /// </summary>
        public CommonGroupMasterUC(int masterTypeId, List<MstType> groupList, bool editMode, MstType group, CommonMstData commonMstData)
        {
            InitializeComponent();
            _editMode = editMode;
            // A group cannot be its own parent.
            _groupList = (groupList ?? new List<MstType>()).Where(x => !editMode || x.Id != commonMstData.Id).ToList();

            ListHelper lh = new ListHelper();
            _commonMstData.TypeId = masterTypeId;
            _commonMstData.GroupId = 1;
            if (editMode)
            {
                _commonMstData.Id = commonMstData.Id;
                _commonMstData.Name = commonMstData.Name;
                _commonMstData.Code = commonMstData.Code;
                _commonMstData.Description = commonMstData.Description;
                _commonMstData.Inactive = commonMstData.Inactive;
                _commonMstData.RoleId = commonMstData.RoleId;
                _commonMstData.Group = lh.GetMstTypeDataByGivenList(commonMstData.ParentId, _groupList);
            }
            else
                _commonMstData.Group = lh.GetMstTypeDataByGivenList(group == null ? 0 : group.Id, _groupList);

            comboGroup.ItemsSource = _groupList;
            wpMaster.DataContext = _commonMstData;
            Loaded += (s, e) => txtName.Focus();

            win = editMode ? new CustomWindow(this, "Update", "Cancel", "Edit Group") : new CustomWindow(this, "Save", "Cancel", "Create Group");
            win.ShowDialog();
            if (win.OKClicked && EnteredValidGroupData())
                SaveOrUpdateGroup();
        }

        private bool EnteredValidGroupData()
        {
            if (string.IsNullOrEmpty(_commonMstData.Name) || string.IsNullOrEmpty(_commonMstData.Name.Trim()))
            {
                msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                return false;
            }
            return !new MstHelper().DuplicateMasterExists(_commonMstData.Name, _commonMstData.TypeId, _editMode, _commonMstData.Id);
        }

        /// <summary>
        /// A group chosen as parent is stored as ParentId; none stores 0, a top-level group. A new
        /// group takes its Id before the XML is built. Saving succeeds on a positive number back,
        /// updating on an empty result.
        /// </summary>
        private void SaveOrUpdateGroup()
        {
            if (_commonMstData.Group == null)
                _commonMstData.Group = new MstType();
            _commonMstData.ParentId = _commonMstData.Group.Id;
            if (_commonMstData.Code == null) _commonMstData.Code = string.Empty;
            if (_commonMstData.Description == null) _commonMstData.Description = string.Empty;
            if (!_editMode)
                _commonMstData.Id = ch.GetMasterId();

            XElement mst = new XElement("Mst", new ListHelper().GetMasterDataXElement(_commonMstData));
            string result = dch.GetResultFromDataBase(SPName.SPTransMaster.ToString(), mst, (_editMode ? TransType.Update : TransType.New).ToString());

            long savedId;
            if (_editMode ? string.IsNullOrEmpty(result) : (long.TryParse(result, out savedId) && savedId > 0))
            {
                isSaveOrUpdate = true;
                msh.MessageBox(MessageType.Information, _editMode ? "Group Updated Successfully." : "Group Created Successfully.");
            }
            else
                msh.MessageBox(MessageType.Information, _editMode ? "Group Can't Updated Properly." : "Group Can't Created Successfully.");
        }
    }
}
