/*
 * Holds the state of one patient room allocation: branch, room, room type, amount, dates, remarks
 * and the lookup lists used to resolve them. The constructor builds every helper and list, then
 * stamps the check-in date and time. Four builder methods turn the shared _headerData, _menuItemId
 * and _transId into XML in different shapes: a voucher-style header, a booking status row, a room
 * transfer record and a room collection row. HeaderFillingValues does the reverse and loads a
 * saved header element back into _headerData. The builders read Id from Branch, Room, PriceList or
 * RoomType, so those must be set before they are called.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HSPRoomAllocationsViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute by every builder method.
        /// </summary>
        int _menuItemId = 0;
        public CommonMstData BaseData;
        public MstType groupData;
        public HSPRoomAllocationsHeaderData _headerData;
        public PrivoLia.HospitalManagementModel.HSPPatientBasicInfoData BasicInfoMstData;
        public PrivoLia.HospitalManagementModel.HSPPatientAddressInfoData AdditionalpatientsInfoMstData;
        ListHelper lh;
        DataConnHelper dch;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> RoomsList;
        public List<CommonMstData> RoomTypesList;
        /// <summary>
        /// _transId starts as the constructor argument and is overwritten by HeaderFillingValues:
        /// the stored TransId in edit mode, otherwise 0.
        /// </summary>
        public long _pendingId = 0, _transId = 0;
        /// <summary>
        /// The lists start empty, and the last step stamps check-in values.
        /// </summary>
        public HSPRoomAllocationsViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            BaseData = new CommonMstData();
            groupData = new MstType();
            _headerData = new HSPRoomAllocationsHeaderData();
            BasicInfoMstData = new HospitalManagementModel.HSPPatientBasicInfoData();
            AdditionalpatientsInfoMstData = new HospitalManagementModel.HSPPatientAddressInfoData();
            BranchList = new List<CommonMstData>();
            RoomsList = new List<CommonMstData>();
            RoomTypesList = new List<CommonMstData>();
            // Runs last because it needs lh and _headerData, both created above.
            HSPRoomAllocationHeaderData();
        }

        /// <summary>
        /// Both values come from lh, not from DateTime.Now.
        /// </summary>
        public void HSPRoomAllocationHeaderData()
        {
            _headerData.CheckInDate = lh.GetServerDate();
            _headerData.CheckInTime = lh.GetServerTime();
        }

        /// <summary>
        /// Maps room data onto general voucher attributes: MstId becomes VoucherTypeId, the room Id
        /// becomes WarehouseId, inPatientTransId becomes BeatId and RoomAmount becomes
        /// ExchangeRate. All other account and dimension ids are fixed at 0. HeaderFillingValues
        /// reads WarehouseId and VoucherTypeId back, so these pairings must be changed on both
        /// sides together.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomAllocation(long MstId, long inPatientTransId)
        {
            XElement headerXEle = new XElement("Header");
            // Most dates are formatted as yyyy-MM-dd. LRDate is given the DateTime itself, so LINQ
            // to XML writes it in the full XML date-time form. DueDate is always today's local
            // date, not a stored value.
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", MstId),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", _headerData.Room.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", inPatientTransId),   // InPatientTransId put in header
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
                new XAttribute("LRNo", String.Empty),
                new XAttribute("LRDate", _headerData.Date),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", String.Empty),
                new XAttribute("Waybill", String.Empty),
                new XAttribute("Vehicle", String.Empty),
                new XAttribute("Driver", String.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", _headerData.RoomAmount),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds a single booking row with Status "Booked", Days 1 and ExtendedDays 0. RoomTypeId
        /// comes from the MstId argument, not from _headerData.RoomType.
        /// </summary>
        public XElement GetHeaderDataXElementForRA(long MstId, string PatientName)
        {
            XElement roomStatusXEle = new XElement("RoomStatus");
            XElement roomStatusDataXEle = new XElement("RoomStatusData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                 new XAttribute("Name", PatientName),
                 new XAttribute("RoomId", _headerData.Room.Id),
                 new XAttribute("RoomTypeId", MstId),
                 new XAttribute("Status", "Booked"),
                 new XAttribute("ReservationDate", DateTime.Now.ToString("yyyy-MM-dd")),
                 new XAttribute("CheckInTime", _headerData.CheckInTime),
                 new XAttribute("CheckInDate", _headerData.CheckInDate),
                 new XAttribute("Days", 1),
                 new XAttribute("ExtendedDays", 0)
                );
            roomStatusXEle.Add(roomStatusDataXEle);
            return roomStatusXEle;
        }

        /// <summary>
        /// Builds a transfer record in which TransferRoomId and both new trans ids are 0, and Name
        /// is empty. CheckInDate is the current local time, while IntermediateDate and
        /// IntermediateTime carry the stored check-in values, which HeaderFillingValues restores
        /// when they are present.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomTransfers(long MstId, long inPatientTransId)
        {
            // Uses a 24-hour clock, so 2:05:09 pm becomes "14:05:09".
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
            XElement headerXEle = new XElement("RoomTransfer");
            XElement headerDataXEle = new XElement("RoomTransferData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CurrentRoomId", _headerData.Room.Id),
                new XAttribute("RoomTypeId", MstId),
                new XAttribute("Name", String.Empty),
                new XAttribute("CheckInDate", DateTime.Now),
                new XAttribute("TransferRoomId", 0),
                new XAttribute("CheckinTransId", inPatientTransId),
                new XAttribute("NewCheckOutTransId", 0),
                new XAttribute("NewCheckInTransId", 0),
                new XAttribute("TransferDate", _headerData.Date),
                new XAttribute("TransferTime", time),
                new XAttribute("IntermediateDate", _headerData.CheckInDate),
                new XAttribute("IntermediateTime", _headerData.CheckInTime)
                );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
      

        /// <summary>
        /// Builds one row, with RNo always 1. checkinTransId fills the outer TransId, the inner
        /// TransId and KeyValue.
        /// </summary>
        public XElement GetRoomCollectionXElementNew(long checkinTransId)
        {
            XElement collectionDataXEle = new XElement("RoomCollection", new XAttribute("TransId", checkinTransId));
            XElement datasXEle = new XElement("RoomCollectionData",  
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", checkinTransId), 
                    new XAttribute("RNo", 1),
                    new XAttribute("RoomId", _headerData.Room.Id),
                    new XAttribute("BillValue", _headerData.RoomAmount),
                    new XAttribute("Name", _headerData.Name),
                    new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                    new XAttribute("KeyValue", checkinTransId),
                    new XAttribute("Status", 0)
                );
            collectionDataXEle.Add(datasXEle);
            return collectionDataXEle;
        }


        /// <summary>
        /// Every child element writes the same _headerData fields, so when there are several
        /// children the last one wins.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode, HospitalManagementModel.HSPPatientsCommonWindowViewModel view)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                // Edit mode keeps the stored TransId and Date. Otherwise the id is reset to 0 and
                // the date to now, while the other fields are still copied from the XML.
                if (editMode)
                {
                    // XElement.Attribute returns null for a missing name, so reading .Value throws
                    // NullReferenceException if TransId, Date or any other unchecked attribute is
                    // absent.
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The fetched master record and BranchList both go to
                // lh.ValidateWithGivenIdAndList, and the constructor leaves BranchList empty, so
                // the result depends on what has been loaded into it since.
                CommonMstData branchMstData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchMstData, BranchList);

                // WarehouseId is where GetHeaderDataXElementForRoomAllocation writes the room Id,
                // which lets the room round-trip, resolved against RoomsList.
                CommonMstData warehouseMstData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("WarehouseId").Value);
                _headerData.Room = lh.ValidateWithGivenIdAndList(warehouseMstData, RoomsList);

                _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = xEle.Attribute("Remarks").Value;

                // VoucherTypeId is the MstId the allocation header wrote, restored into
                // BaseData.Id.
                _headerData.BaseData.Id = Convert.ToInt64(xEle.Attribute("VoucherTypeId").Value);
                // Only these two attributes are checked for null. When they are missing,
                // CheckInDate and CheckInTime keep their earlier values, such as the ones stamped
                // by the constructor.
                if (xEle.Attribute("IntermediateDate") != null)
                {
                    _headerData.CheckInDate = Convert.ToDateTime(xEle.Attribute("IntermediateDate").Value);
                }
                if (xEle.Attribute("IntermediateTime") != null)
                {
                    _headerData.CheckInTime = Convert.ToString(xEle.Attribute("IntermediateTime").Value);
                }
            }   
        }
     }
}
