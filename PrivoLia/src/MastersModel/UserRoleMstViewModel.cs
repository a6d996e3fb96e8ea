/*
 * Holds a user role master record and the fixed list of role types offered for it, and builds the
 * XML sent when the record is saved. UserRoleMstXElementData starts from the common master element
 * that ListHelper builds from BaseData. It adds a UserRoleType child only when the chosen role
 * type has a non-negative Id. ClearingValues resets the text fields and the chosen role type
 * between entries.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    public class UserRoleMstViewModel
    {
        public UserRoleMstData _userRoleMstData;
        public List<MstType> GroupList { get; set; }
        ListHelper lh;
        /// <summary>
        /// The constructor replaces this empty list with the three fixed role types.
        /// </summary>
        public List<CommonMstData> RoleTypeList = new List<CommonMstData>();

        public UserRoleMstViewModel()
        {
            _userRoleMstData = new UserRoleMstData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
            RoleTypeList = PrepareRoleTypeList();
        }

        /// <summary>
        /// Builds the role type choices in memory with Ids 0, 1 and 2. Nothing is read from the
        /// session or the database, so every instance gets the same list.
        /// </summary>
        private List<CommonMstData> PrepareRoleTypeList()
        {
            List<CommonMstData> roleTypesList = new List<CommonMstData>();

            CommonMstData item0 = new CommonMstData(0, "Normal Users");
            roleTypesList.Add(item0);

            CommonMstData item1 = new CommonMstData(1, "Administrators");
            roleTypesList.Add(item1);

            CommonMstData item2 = new CommonMstData(2, "Super Users");
            roleTypesList.Add(item2);

            return roleTypesList;
        }

        public XElement UserRoleMstXElementData()
        {
            XElement UserRoleXElementData = new XElement("Mst");

            XElement BaseData = lh.GetMasterDataXElement(_userRoleMstData.BaseData);

            // An Id of 0 counts as a chosen role, so Normal Users is written. Only a negative Id
            // leaves out the UserRoleType element.
            if (_userRoleMstData.RoleTypeData.Id >= 0)
            {
                XElement UserRoleType = GetBrachesData();
                BaseData.Add(UserRoleType);
            }

            UserRoleXElementData.Add(BaseData);

            return UserRoleXElementData;
        }

        /// <summary>
        /// Builds a flat MstData element from BaseData. Name, Code and Description are trimmed, so
        /// each must be non-null, or Trim throws a NullReferenceException.
        /// </summary>
        private XElement MasterXElementData()
        {
            XElement UserRoleXElementData = new XElement("MstData",
                                                        new XAttribute("MstId", _userRoleMstData.BaseData.Id),
                                                        new XAttribute("Name", _userRoleMstData.BaseData.Name.Trim()),
                                                        new XAttribute("TypeId", _userRoleMstData.BaseData.TypeId),
                                                        new XAttribute("ParentId", _userRoleMstData.BaseData.ParentId),
                                                        new XAttribute("Code", _userRoleMstData.BaseData.Code.Trim()),
                                                        new XAttribute("Description", _userRoleMstData.BaseData.Description.Trim()),
                                                        new XAttribute("Inactive", _userRoleMstData.BaseData.Inactive),
                                                        new XAttribute("GroupId", _userRoleMstData.BaseData.GroupId)
                                                        );
            return UserRoleXElementData;
        }

        private XElement GetBrachesData()
        {
            // For TypeId 7, Id 15 and role type 1 this gives <UserRoleType><UserRoleTypeData
            // MenuItemId="7" MstId="15" UserRoleTypeId="1" /></UserRoleType>.
            XElement UserRoleXElementData = new XElement("UserRoleType",
                                                        new XElement("UserRoleTypeData",
                                                        new XAttribute("MenuItemId", _userRoleMstData.BaseData.TypeId),
                                                        new XAttribute("MstId", _userRoleMstData.BaseData.Id),
                                                        new XAttribute("UserRoleTypeId", _userRoleMstData.RoleTypeData.Id)
                                                        ));
            return UserRoleXElementData;
        }

        public void ClearingValues()
        {
            _userRoleMstData.BaseData.Name = string.Empty;
            _userRoleMstData.BaseData.Code = string.Empty;
            _userRoleMstData.BaseData.Description = string.Empty;
            
            // RoleTypeData goes back to the empty default of a new record, as
            // UserRoleMstXElementData reads its Id.
            _userRoleMstData.RoleTypeData = new CommonMstData();
        }
    }
}
