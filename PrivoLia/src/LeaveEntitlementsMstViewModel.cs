/*
 * Holds the data for editing a leave-entitlement master record and turns it into XML for saving.
 * The constructor seeds one blank entitlement row and one blank period row and loads the leave
 * types through ListHelper, and ClearingValues restores the single-blank-row shape for
 * entitlements. PrepareXelementData nests the base-data XML and the entitlement rows from
 * SaveComponentsXElement under a Mst root, while PeriodComponentsXElement builds the period rows
 * separately. Both row builders leave out the last row of their list, which in the seeded state is
 * the blank row.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVio;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using PrivoLia.PayRollModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class LeaveEntitlementsMstViewModel
    {

        public LocalLeaveEntitlementMstData _leaveEntitlementMstData;
        private ListHelper lh;
        public LeaveEntitlementMstData _bodyData;
        public LeavePeriodsData _leavePeriodsData;
        /// <summary>
        /// Starts with _leavePeriodsData as its only row, so the period XML is empty until more
        /// rows are added.
        /// </summary>
        public ObservableCollection<LeavePeriodsData> _leavePeriodsDataSource;

        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> LeaveType = new List<CommonMstData>();
      
        #region Constructor
        public LeaveEntitlementsMstViewModel()
        {
            _leaveEntitlementMstData = new LocalLeaveEntitlementMstData();
            lh = new ListHelper();
            _leavePeriodsData = new LeavePeriodsData();
            _leavePeriodsDataSource = new ObservableCollection<LeavePeriodsData>();
            _leavePeriodsDataSource.Add(_leavePeriodsData);
            _bodyData = new LeaveEntitlementMstData();
            _leaveEntitlementMstData.leaveEntitlementDataSource.Add(_bodyData);
            GroupList = new List<MstType>();
            LeaveType = new List<CommonMstData>();

            LeaveType = lh.GetCommonMstDataList(MstTypeId.LeaveType);
        }
        #endregion

        #region "Methods"
        public void ClearingValues()
        {
            _leaveEntitlementMstData.BaseData.Name = string.Empty;
            _leaveEntitlementMstData.BaseData.Code = string.Empty;
            _leaveEntitlementMstData.BaseData.Description = string.Empty;
           // Clearing and re-adding one empty row keeps the final row unwritten by
           // SaveComponentsXElement; period rows are not reset here.
           _leaveEntitlementMstData.leaveEntitlementDataSource.Clear();
           _leaveEntitlementMstData.leaveEntitlementDataSource.Add(new LeaveEntitlementMstData());
        }

         public XElement PrepareXelementData()
        {

            var XMlElements = new XElement("Mst");


            // The entitlement rows are appended inside this base-data element, not beside it under
            // Mst.
            var EntitlementMstXml = new ListHelper().GetMasterDataXElement(_leaveEntitlementMstData.BaseData);



                var data3 = SaveComponentsXElement();


                EntitlementMstXml.Add(data3);

             
          

                XMlElements.Add(EntitlementMstXml);

           


            return XMlElements;
        }

         public XElement SaveComponentsXElement()
         {
             var XMlElements = new XElement("ShiftsAttendanceInfo");
             int i = 0;
             foreach (var item in _leaveEntitlementMstData.leaveEntitlementDataSource)
             {

                 i = i + 1;

                 // Rows are written only while i is below Count, so the last row is left out. With
                 // three rows, rows 1 and 2 are written; with zero or one row the element stays
                 // empty.
                 if (i < _leaveEntitlementMstData.leaveEntitlementDataSource.Count)
                 {
                     // MenuItemId and TransId both carry BaseData.TypeId, PayRate and MaxDuration
                     // are always 0, and AttendanceSequence holds IsYearly as text.
                     XElement PayComponentsElement = new XElement(new XElement("ShiftsAttendanceInfoData",
                        new XAttribute("MenuItemId", _leaveEntitlementMstData.BaseData.TypeId),
                        new XAttribute("TransId", _leaveEntitlementMstData.BaseData.TypeId),
                         new XAttribute("MstId", _leaveEntitlementMstData.BaseData.Id),
                        new XAttribute("AttendanceTypeId", item.LeaveType.Id),
                        new XAttribute("Days", item.Days),
                         new XAttribute("PayRate", 0m),
                        new XAttribute("MaxDuration", 0m),
                        new XAttribute("AttendanceSequence", item.IsYearly.ToString())
                        ));
                     XMlElements.Add(PayComponentsElement);
                 }
             }
             return XMlElements;
         }

         public XElement PeriodComponentsXElement()
         {
             var XMlElements = new XElement("PeriodInfo");
             int i = 0;
             foreach (var item in _leavePeriodsDataSource)
             {

                 i = i + 1;

                 // Uses the same last-row skip as the entitlement rows. Each period is written as
                 // Months and LeaveDays under the master's TypeId and Id.
                 if (i < _leavePeriodsDataSource.Count)
                 {
                     XElement PayComponentsElement = new XElement(new XElement("ShiftsAttendanceInfoData",
                        new XAttribute("MenuItemId", _leaveEntitlementMstData.BaseData.TypeId),
                        new XAttribute("TransId", _leaveEntitlementMstData.BaseData.TypeId),
                         new XAttribute("MstId", _leaveEntitlementMstData.BaseData.Id),
                        new XAttribute("Months", item.Months),
                        new XAttribute("LeaveDays", item.LeaveDays)
                        
                        ));
                     XMlElements.Add(PayComponentsElement);
                 }
             }
             return XMlElements;
         }

        #endregion
    }
}
