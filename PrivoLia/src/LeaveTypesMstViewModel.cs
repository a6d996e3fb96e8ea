/*
 * Holds the form state for one leave-type master record and turns it into an XML payload. The
 * constructor creates the record, a helper, an empty group list and the fixed paid/unpaid choices.
 * ClearingValues resets the text fields and the encashable and carry-forward flags.
 * PrepareXelementData reads the current record, writes its RoleId back into it, and builds a Mst
 * element whose single MstData child nests the leave-type details.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Collections.Generic;

namespace PrivoLia
{
    public class LeaveTypesMstViewModel
    {
    
        public LeaveTypesMstData _leaveTypesMstData;
        public List<PrivoLia.MstType> GroupList { get; set; }
        ListHelper lh;
        public List<string> PaidOrUnPaidList = new List<string>();     
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public LeaveTypesMstViewModel()
        {
            _leaveTypesMstData = new LeaveTypesMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();         
            // Replaces the empty list created by the field initializer with the two fixed entries,
            // "Paid" then "UnPaid".
            PaidOrUnPaidList = GetPaidOrUnPaidList();
        }
        private List<string> GetPaidOrUnPaidList()
        {
            List<string> _PaidOrUnPaidList = new List<string>();           
            _PaidOrUnPaidList.Add("Paid"); 
            _PaidOrUnPaidList.Add("UnPaid");
            return _PaidOrUnPaidList;
        }
        /// <summary>
        /// Only the name, code, description and the two numeric flags are reset; Id, TypeId,
        /// ParentId, GroupId, Inactive, BaseUnit and PaidOrUnPaid keep their previous values.
        /// </summary>
        public void ClearingValues()
        {
            _leaveTypesMstData.BaseData.Name = string.Empty;
            _leaveTypesMstData.BaseData.Code = string.Empty;
            _leaveTypesMstData.BaseData.Description = string.Empty;
            _leaveTypesMstData.Encashable = 0;
            _leaveTypesMstData.CarryForward = 0;
        }
        public XElement PrepareXelementData()
        {
            XElement _XMst = new XElement("Mst");

            // Local time is split into a yyyy-MM-dd date string and a 24-hour HH:mm:ss time
            // string.
            string _CreatedDate = DateTime.Now.ToString("yyyy-MM-dd");
            string _CreatedTime = string.Format("{0:HH:mm:ss}", DateTime.Now);

            // The chosen RoleId is stored back on the record: a TypeId below 1100 maps to the
            // MstGroups role, while 1205, for example, yields RoleId 1205.
            if (_leaveTypesMstData.BaseData.TypeId < 1100)
            {
                _leaveTypesMstData.BaseData.RoleId = Convert.ToInt32(MstRoleId.MstGroups);
            }
            else
            {
                _leaveTypesMstData.BaseData.RoleId = _leaveTypesMstData.BaseData.TypeId;
            }

            // Name, Code and Description must be non-null because Trim is called on them.
            XElement _XMstData = new XElement("MstData",
                new XAttribute("MstId", _leaveTypesMstData.BaseData.Id),
                new XAttribute("Name", _leaveTypesMstData.BaseData.Name.Trim()),
                new XAttribute("TypeId", _leaveTypesMstData.BaseData.TypeId),
                new XAttribute("ParentId", _leaveTypesMstData.BaseData.ParentId),
                new XAttribute("Code", _leaveTypesMstData.BaseData.Code.Trim()),
                new XAttribute("Description", _leaveTypesMstData.BaseData.Description.Trim()),
                new XAttribute("Inactive", _leaveTypesMstData.BaseData.Inactive),
                new XAttribute("GroupId", _leaveTypesMstData.BaseData.GroupId),
                new XAttribute("RoleId", _leaveTypesMstData.BaseData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", _CreatedDate),
                new XAttribute("CreatedTime", _CreatedTime));

            // The XElement copy constructor takes the inner element's name and content, so this
            // yields a LeaveType element with one LeaveTypeData child; TypeId is written as both
            // MenuItemId and TransId.
            XElement _XLeaveTypeMenu = new
                XElement((new XElement("LeaveType",

                new XElement("LeaveTypeData",
                new XAttribute("MenuItemId", _leaveTypesMstData.BaseData.TypeId),
                new XAttribute("TransId", _leaveTypesMstData.BaseData.TypeId),
                new XAttribute("MstId", _leaveTypesMstData.BaseData.Id),
                new XAttribute("UnitId", _leaveTypesMstData.BaseUnit.Id),
                new XAttribute("PaidOrUnPaid", _leaveTypesMstData.PaidOrUnPaid),
                new XAttribute("Encashable", _leaveTypesMstData.Encashable),
                new XAttribute("CarryForward", _leaveTypesMstData.CarryForward)))));

            // Resulting nesting is Mst, then MstData, then LeaveType, then LeaveTypeData.
            _XMstData.Add(_XLeaveTypeMenu);
            _XMst.Add(_XMstData);
            return _XMst;
        }
    }
}
