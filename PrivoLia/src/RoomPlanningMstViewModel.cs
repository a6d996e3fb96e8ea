/*
 * Holds one room-planning master record and turns it into the XML that is saved. The constructor
 * creates the record and fills pick lists from the two enums. In each list, an item's Id is the
 * enum's numeric value and its text is the Description attribute. SaveHotelMstDataXElement nests
 * the element from SaveMasterFacilitiesDataXElement under the base master element, so both read
 * the same record, and ClearingValues resets that record for the next entry.
 */
using System;
using System.Collections.Generic;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Windows;
using TalleTor.Constants;
using System.Windows.Documents;
using System.ComponentModel;

namespace PrivoLia
{
    public class RoomPlanningMstViewModel
    {
        #region Enum
        /// <summary>
        /// Numbered from 1, so Yes is 1 and No is 2; these are the Ids that DefaultList offers.
        /// </summary>
        public enum Default
        {
            [Description("Yes")]
            Yes = 1,[Description("No")]
            No
        }
        /// <summary>
        /// None is 1, And is 2 and Or is 3; BreakfastList and LunchList offer these Ids.
        /// </summary>
        public enum Facilities
        {
            [Description("None")]
            None = 1, [Description("And")]
            And, [Description("Or")]
            Or
        }
        #endregion
        /// <summary>
        /// Used only to build the base master element in SaveHotelMstDataXElement.
        /// </summary>
        ListHelper lh = new ListHelper();
		
		#region Constructor
        public RoomPlanningMstViewModel()
        {
			_roomPlanningMstData = new RoomPlanningMstData();
            GroupList = new List<MstType>();
            
            // Each call builds a new list, so the breakfast and lunch lists are separate instances
            // holding equal items.
            BreakfastList = GetFacilitiesList();
            LunchList = GetFacilitiesList();
            DefaultList = GetDefaultList();
        }
		#endregion

		#region Properties

        /// <summary>
        /// Shared by every Save method and by ClearingValues; the constructor is the only place in
        /// this class that assigns it.
        /// </summary>
        public RoomPlanningMstData _roomPlanningMstData;

        public List<MstType> GroupList
        {
            get;
            set;
        }

        public List<CommonMstData> BreakfastList;

        public List<CommonMstData> LunchList;

        public List<CommonMstData> DefaultList;

        #endregion
        #region XElements
        /// <summary>
        /// The result is Mst, then the helper's master element, then MstRoomPlanning with one
        /// MstRoomPlanningData child. The facilities node is added to the helper's element before
        /// that element goes under Mst.
        /// </summary>
        public XElement SaveHotelMstDataXElement()
        {
            XElement parentNode = new XElement("Mst");
            //Mst Data
            XElement mstDataNode = lh.GetMasterDataXElement(_roomPlanningMstData.BaseData);
            XElement HotelFacilitiesdataNode = SaveMasterFacilitiesDataXElement();
            mstDataNode.Add(HotelFacilitiesdataNode);
            parentNode.Add(mstDataNode);

            return parentNode;
        }

        public XElement SaveMasterFacilitiesDataXElement()
        {
            XElement parentNode = new XElement("MstRoomPlanning");
            // Room-planning values go into the attributes of a generic record. Breakfast.Id goes
            // into BranchId, Lunch.Id into MemberId, ComplementaryAmount into Payment and
            // Default.Id into PaymentId. CBBreakfast, CBDinner and CBLunch go into ChitNo, AgentId
            // and Commission. TypeId fills both TransId and MenuItemId, and every other attribute
            // is a fixed zero, an empty string or the session's default date. BaseData, Breakfast,
            // Lunch and Default are dereferenced, so none may be null.
            XElement hotelFacilities = new XElement("MstRoomPlanningData",
            new XAttribute("TransId", _roomPlanningMstData.BaseData.TypeId),
            new XAttribute("MenuItemId", _roomPlanningMstData.BaseData.TypeId),
            new XAttribute("Date", LoginUserSession._defaultDate),
            new XAttribute("BranchId", _roomPlanningMstData.Breakfast.Id),
            new XAttribute("ChitName", string.Empty),
            new XAttribute("ChitValue", decimal.Zero),
            new XAttribute("MemberId", _roomPlanningMstData.Lunch.Id),
            new XAttribute("MemberName", string.Empty),
            new XAttribute("Raised", decimal.Zero),
            new XAttribute("Payable", decimal.Zero),
            new XAttribute("Receivable", decimal.Zero),
            new XAttribute("Payment", _roomPlanningMstData.ComplementaryAmount),
            new XAttribute("PaymentId", _roomPlanningMstData.Default.Id),
            new XAttribute("InstrumentNo", string.Empty),
            new XAttribute("InstrumentDetails", string.Empty),
            new XAttribute("InstrumentDate", LoginUserSession._defaultDate),
            new XAttribute("Balance", decimal.Zero),
            new XAttribute("ChitNo", _roomPlanningMstData.CBBreakfast),
            new XAttribute("AgentId", _roomPlanningMstData.CBDinner),
            new XAttribute("Commission", _roomPlanningMstData.CBLunch),
            new XAttribute("CommValue", decimal.Zero),
            new XAttribute("ChitNameId", 0),
            new XAttribute("MstId", _roomPlanningMstData.BaseData.Id));
            parentNode.Add(hotelFacilities);
            return parentNode;
        }

        /// <summary>
        /// Uses the mstId parameter rather than BaseData.Id. Name, Code and Description are
        /// trimmed, so each must be non-null; ClearingValues sets them to empty strings, which
        /// keeps this call valid.
        /// </summary>
        public XElement SaveMasterDataXElement(int mstId)
        {
            XElement bankXmlElement = new XElement("MstData",
                                        new XAttribute("MstId", mstId),
                                        new XAttribute("Name", _roomPlanningMstData.BaseData.Name.Trim()),
                                        new XAttribute("TypeId", _roomPlanningMstData.BaseData.TypeId),
                                        new XAttribute("ParentId", _roomPlanningMstData.BaseData.ParentId),
                                        new XAttribute("Code", _roomPlanningMstData.BaseData.Code.Trim()),
                                        new XAttribute("Description", _roomPlanningMstData.BaseData.Description.Trim()),
                                        new XAttribute("Inactive", _roomPlanningMstData.BaseData.Inactive),
                                        new XAttribute("GroupId", _roomPlanningMstData.BaseData.GroupId)
                                     );
             
            return bankXmlElement;
        }
        /// <summary>
        /// Resets only the text fields, the amount and the three selections. Id, TypeId, ParentId,
        /// GroupId, Inactive and the CB values keep their current values.
        /// </summary>
        public void ClearingValues()
        {
            _roomPlanningMstData.BaseData.Name = string.Empty;
            _roomPlanningMstData.BaseData.Code = string.Empty;
            _roomPlanningMstData.BaseData.Description = string.Empty;
            _roomPlanningMstData.ComplementaryAmount = decimal.Zero;
            // Default, Breakfast and Lunch go back to the empty defaults of a new record, as
            // SaveMasterFacilitiesDataXElement reads their Ids.
            _roomPlanningMstData.Default = new CommonMstData();
            _roomPlanningMstData.Breakfast = new CommonMstData();
            _roomPlanningMstData.Lunch = new CommonMstData();
        }
        #endregion

        #region Functions
        private List<CommonMstData> GetFacilitiesList()
        {
            var groupTypes = new List<CommonMstData>();
            // Enum.GetValues yields None, And and Or in numeric order; for Or, for example, the
            // item has Id 3 and text "Or".
            foreach (Facilities item in Enum.GetValues(typeof(Facilities)))
            {
                int id = Convert.ToInt32(item);
                CommonMstData menuItem = new CommonMstData(id, LoginUserSession.GetEnumDescription(item));
                groupTypes.Add(menuItem);
            }
            return groupTypes;
        }
        private List<CommonMstData> GetDefaultList()
        {
            var groupTypes = new List<CommonMstData>();
            foreach (Default item in Enum.GetValues(typeof(Default)))
            {
                int id = Convert.ToInt32(item);
                CommonMstData menuItem = new CommonMstData(id, LoginUserSession.GetEnumDescription(item));
                groupTypes.Add(menuItem);
            }
            return groupTypes;
        }

        #endregion
    }
}
