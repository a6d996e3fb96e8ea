/*
 * Holds the state of a room status update form and turns it into XML for saving, and fills that
 * state back from saved XML. The constructor loads the employee list. Callers set the header data,
 * and the methods ending in XElement then read it to build separate header, room update and room
 * status fragments. FillValuesOfTheTransactionForTheEditedVoucherNo walks a loaded transaction
 * document and sends its Header and RoomStatusUpdation sections to the two filling methods.
 * ClearValues resets the header data, and the room and status must be set again afterwards,
 * because every room-related builder reads them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// All builders read the shared _headerData, so the Branch, Executive, Room, RoomType, Status
    /// and Remarks they use must be set before they are called.
    /// </summary>
    public class RoomStatusUpdationViewModel
    {
        public RoomStatusUpdationData _headerData;
        public RoomStatusUpdationData _summaryData;
        /// <summary>
        /// Not assigned in the constructor; HeaderFillingValues passes it to the branch lookup, so
        /// a caller must fill it before loading a header.
        /// </summary>
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutivesList;
        /// <summary>
        /// Grows by one entry for each room row loaded and is never cleared here, so the same room
        /// can appear more than once.
        /// </summary>
        public List<CommonMstData> _roomsList;
        public List<HotelRoomTypesMstData> RoomTypeList;
        public List<CommonMstData> _roomTypeList;
        int _menuItemId;
        public long _transId;
        string _vs;
        long _userId;
        ListHelper lh;
       
        /// <summary>
        /// The executives list is fetched once here. The rooms list starts empty and is filled only
        /// by RSUHeaderFillingValues.
        /// </summary>
        public RoomStatusUpdationViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            _headerData = new RoomStatusUpdationData();
            _summaryData = new RoomStatusUpdationData();
            lh = new ListHelper();
            ExecutivesList = lh.GetCommonMstDataList(MstTypeId.Employees);
            _roomsList = new List<CommonMstData>();
        }

        /// <summary>
        /// Builds a generic voucher header. Only the menu item, transaction id, date, branch,
        /// executive, check-out transaction id (sent as MRVNoId) and remarks come from this form;
        /// the other fields carry fixed zeros, empty strings, an exchange rate of 1 or the current
        /// time. XAttribute rejects a null value, so Remarks must not be null, and Branch and
        /// Executive are dereferenced directly.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement header = new XElement("Header");

            XElement headerData = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsStringyyyyMMdd),
                    new XAttribute("DueDate", DateTime.Now),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", 0),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", _headerData.CheckOutTransId),
                    new XAttribute("RefBillNo", string.Empty),
                    new XAttribute("RefBillDate", DateTime.Now),
                    new XAttribute("LRNo", ' '),
                    new XAttribute("LRDate", DateTime.Now),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", string.Empty),
                    new XAttribute("Waybill", string.Empty),
                    new XAttribute("Vehicle", string.Empty),
                    new XAttribute("Driver", string.Empty),
                    new XAttribute("CurrencyId", 0),
                    new XAttribute("ExchangeRateTypeId", 0),
                    new XAttribute("ExchangeRate", 1),
                    new XAttribute("BinId", 0),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            header.Add(headerData);

            return header;
        }

        /// <summary>
        /// Carries the same seven values as GetRoomStatusDataXElement and differs only in the
        /// element names. Status must be non-null, so calling this right after ClearValues throws
        /// until a status is chosen.
        /// </summary>
        public XElement GetUpdationDataXElement()
        {
            XElement updationData = new XElement("RoomUpdation");

            XElement updationListData = new XElement("RoomUpdationData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsStringyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomStatus", _headerData.Status),
                new XAttribute("Remarks", _headerData.Remarks));

            updationData.Add(updationListData);
            return updationData;
        }

        /// <summary>
        /// Reduced form with only the identifiers, the room and the status, with no date, branch or
        /// remarks.
        /// </summary>
        public XElement GetUpdationDataXElementForDB()
        {
            XElement updationData = new XElement("RoomStatusUpdation");

            XElement updationListData = new XElement("RoomStatusUpdationData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomStatus", _headerData.Status));

            updationData.Add(updationListData);
            return updationData;
        }

        public XElement GetRoomStatusDataXElement()
        {
            XElement rstatusData = new XElement("Header");

            XElement rstatusListData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsStringyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomStatus", _headerData.Status),
                new XAttribute("Remarks", _headerData.Remarks));

            rstatusData.Add(rstatusListData);
            return rstatusData;
        }

        /// <summary>
        /// The transaction id comes from the parameter rather than _transId, so the caller can tag
        /// the status row with the id of the saved update. RoomType.Id is read, and after
        /// ClearValues RoomType is an empty object rather than null. The reservation and check-in
        /// dates are the current time, and the day counts are zero.
        /// </summary>
        public XElement GetRoomStatusDataXElementForDB(long roomStatusupdationTransId)
        {
            XElement updationData = new XElement("StatusHeader");

            XElement updationListData = new XElement("StatusHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", roomStatusupdationTransId),
                new XAttribute("Date", _headerData.DateAsStringyyyyMMdd),
                 new XAttribute("Name", string.Empty),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                new XAttribute("Status", _headerData.Status),
                 new XAttribute("ReservationDate", DateTime.Now),
                new XAttribute("CheckInTime", string.Empty),
                new XAttribute("CheckInDate", DateTime.Now),
                new XAttribute("Days", 0),
                new XAttribute("ExtendedDays", 0));

            updationData.Add(updationListData);
            return updationData;
        }

        /// <summary>
        /// Looks only at grandchildren of the given element; a section nested at any other depth,
        /// or with any other name, is skipped. When requiredClear is false, nothing is filled at
        /// all.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement fieldXEle in editedDataXEle.Elements())
            {
                foreach (XElement orderListXEle in fieldXEle.Elements())
                {
                    if (orderListXEle.Name.ToString() == "RoomStatusUpdation")
                    {
                        if (requiredClear)
                            RSUHeaderFillingValues(orderListXEle, editMode);
                    }
                    else if (orderListXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                            HeaderFillingValues(orderListXEle, editMode);
                    }
                }
            }
        }

        /// <summary>
        /// If the section holds several rows, each row overwrites the same fields, so the last row
        /// wins. A missing attribute makes the Value access fail.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement Header in headerXEle.Elements())
            {
                // In edit mode the saved transaction id and date are kept, so a save updates that
                // transaction. Otherwise the id becomes 0 and the date becomes today's server
                // date, so the loaded values are saved as a new transaction.
                if (editMode)
                {
                    _transId = Convert.ToInt64(Header.Attribute("TransId").Value);
                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // must match it.
                    _headerData.Date = Convert.ToDateTime(Header.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = lh.GetServerDate();
                }

                _headerData.Branch = lh.GetPartyMstDataByGivenList(Header.Attribute("BranchId").Value, BranchList);
                _headerData.Remarks = Header.Attribute("Remarks").Value;
                _headerData.Executive = lh.GetCommonMstData(Header.Attribute("ExecutiveId").Value);

            }
        }

        /// <summary>
        /// editMode is not read, so the room and status load the same way whether or not the
        /// transaction is being edited.
        /// </summary>
        public void RSUHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement Header in headerXEle.Elements())
            {
                // The room is fetched and added to _roomsList first, so the next lookup by id
                // finds it in that list and the value bound to Room is an entry of the list
                // itself.
                CommonMstData roomData = lh.GetCommonMstData(Header.Attribute("RoomId").Value);
                _roomsList.Add(roomData);
                _headerData.Room = lh.GetCommonMstDataByGivenList(Header.Attribute("RoomId").Value, _roomsList);
                _headerData.Status = Header.Attribute("RoomStatus").Value;
            }
        }

        /// <summary>
        /// Resets only the room-specific fields and the date. Branch, Executive and _transId keep
        /// their values, so a following save stays on the same branch and transaction unless the
        /// caller changes them.
        /// </summary>
        public void ClearValues()
        {
            _headerData.Date = lh.GetServerDate();

            // Room and Status become null, and the builders dereference Room.Id and reject a null
            // Status, so both must be set before the next save.
            _headerData.Status = null;
            _headerData.Room = null;
            _headerData.RoomType = new CommonMstData();
            _headerData.Remarks = string.Empty;
            _headerData.CheckOutTransId = 0;
        }
    }
}
