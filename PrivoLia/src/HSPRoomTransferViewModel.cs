/*
 * Builds and reads the XML payloads that move an admitted patient from one room to another, and
 * checks that a transfer does not come before check-in. All room, date and amount values live in
 * the shared _headerData object. The Get...XElement methods turn that state into element trees: a
 * voucher-style header, a room status record, a pair of transfer records and a room collection.
 * The ...Filling methods read such trees back into _headerData and _transId. GetRoomAmount asks
 * the database for a room type's charges and sums them.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.HospitalManagementModel;
using System.Windows;


namespace PrivoLia
{
    public class HSPRoomTransferViewModel
    {
        /// <summary>
        /// Set once by the constructor and written as MenuItemId into each payload built here.
        /// </summary>
        private int _menuItemId;
        public CommonMstData BaseData;
        public MstType groupData;
        public HSPRoomTransferHeaderData _headerData;
        public HSPPatientBasicInfoData _basicinfoData;
        public HospitalManagementHelper hmh;

        /// <summary>
        /// lh supplies the server date and time and the master-data lookups used while filling; dch
        /// runs the stored procedure in GetRoomAmount.
        /// </summary>
        private ListHelper lh;
        private DataConnHelper dch;

        /// <summary>
        /// These lists start empty in the constructor. The filling methods match looked-up records
        /// against them, so they need entries before HeaderFillingValues or RoomFillingValues run.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> RoomsList;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> RoomTypesList;
        public List<CommonMstData> ChargesList;

        public long _pendingId = 0;
        /// <summary>
        /// Starts as the constructor's transId and is written as TransId or NewCheckInTransId. Each
        /// filling method overwrites it for every child element it reads: in edit mode from the
        /// TransId attribute, otherwise with 0, so the last element read decides its value.
        /// </summary>
        public long _transId = 0;
        public long _checkOutTransId = 0;

        #region ConstructorSection

        public HSPRoomTransferViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            BaseData = new CommonMstData();
            groupData = new MstType();
            // _headerData gets a reference to this view model, so it is created before anything
            // that reads or writes it.
            _headerData = new HSPRoomTransferHeaderData(this);
            _basicinfoData = new HSPPatientBasicInfoData();
            BranchList = new List<CommonMstData>();
            RoomsList = new List<CommonMstData>();
            GroupList = new List<MstType>();
            RoomTypesList = new List<CommonMstData>();
            ChargesList = new List<CommonMstData>();
            hmh = new HospitalManagementHelper();
            // Must come after _headerData is assigned, because the refresh writes straight into
            // it.
            HspRoomTransferRefreshProcess();

        }

        #endregion

        #region RefreshSection
        /// <summary>
        /// Called by the constructor and callable again to reset the transfer stamp to the current
        /// server date and time.
        /// </summary>
        public void   HspRoomTransferRefreshProcess()
        {
            _headerData.TransferDate = lh.GetServerDate();
            _headerData.TransferTime = lh.GetServerTime();
        }
        #endregion

        #region XElementFormatSection

        /// <summary>
        /// Packs the transfer into a general voucher header, reusing its slots for room data.
        /// WarehouseId holds the target room, AreaId the previous room, BeatId the in-patient
        /// transaction, RouteId the source room type and TaxTypeId the new room type. ExchangeRate
        /// holds the room amount, Broker and Waybill the check-in date and time, BRSStatus and
        /// BRSClearDate the transfer time and date, and LRDate the header date. HeaderFillingValues
        /// reads these same slots back.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomTransfer(long MstId,long inpatienttranid)
        {
            // Date and RefBillDate are formatted as yyyy-MM-dd. DateTime values passed directly,
            // such as LRDate, Broker and BRSClearDate, use XAttribute's XML date format, which
            // Convert.ToDateTime can parse on the way back. DueDate comes from the local clock,
            // not from _headerData.
            XElement finalXele = new XElement("Header", new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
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
                                                  new XAttribute("WarehouseId", _headerData.TransferRoom.Id),
                                                  new XAttribute("AreaId", _headerData.PreviousRoom.Id),
                                                  new XAttribute("BeatId", inpatienttranid),
                                                  new XAttribute("RouteId", _headerData.FromRoomType.Id),
                                                  new XAttribute("TaxTypeId", _headerData.RoomType.Id),
                                                  new XAttribute("PriceListId", 0),
                                                  new XAttribute("AgentId", 0),
                                                  new XAttribute("TransporterId", 0),
                                                  new XAttribute("OrderVNoId", 0),
                                                  new XAttribute("MRVNoId", 0),
                                                  new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                  new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
                                                  new XAttribute("LRNo", string.Empty),
                                                  new XAttribute("LRDate", _headerData.Date),
                                                  new XAttribute("Remarks", _headerData.Remarks),
                                                  new XAttribute("CSTAccountId", 0),
                                                  new XAttribute("TaxClassId", 0),
                                                  new XAttribute("ServiceTaxAccountId", 0),
                                                  new XAttribute("BEDAccountId", 0),
                                                  new XAttribute("EdCessAccountId", 0),
                                                  new XAttribute("SHEdCessAccountId", 0),
                                                  new XAttribute("Broker", _headerData.CheckInDate),
                                                  new XAttribute("Waybill", _headerData.CheckInTime),
                                                  new XAttribute("Vehicle", string.Empty),
                                                  new XAttribute("Driver", string.Empty),
                                                  new XAttribute("CurrencyId", 0),
                                                  new XAttribute("ExchangeRateTypeId", 0),
                                                  new XAttribute("ExchangeRate", _headerData.RoomAmount),
                                                  new XAttribute("BinId", 0),
                                                  new XAttribute("BRSStatus", _headerData.TransferTime),
                                                  new XAttribute("BRSClearDate", _headerData.TransferDate)));

            return finalXele;
        }
        #endregion

        #region Room Status
        /// <summary>
        /// Builds a room status record that marks the transfer room as Booked from now. RoomTypeId
        /// comes from the MstId argument, not from _headerData.RoomType. Days is fixed at 1, and
        /// ExtendedDays carries NoOfDays, which RoomNoOfDaysFilling reads back.
        /// </summary>
        public XElement GetHeaderDataXElementForRT(long MstId)
        {
            XElement finalXele = new XElement("RoomStatus", new XElement("RoomStatusData", new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                                  new XAttribute("Name", string.Empty),
                                                  new XAttribute("RoomId", _headerData.TransferRoom.Id),
                                                  new XAttribute("RoomTypeId", MstId),
                                                  new XAttribute("Status", "Booked"),
                                                  new XAttribute("ReservationDate", DateTime.Now),
                                                  new XAttribute("CheckInTime", string.Format("{0:HH:mm}", DateTime.Now)),
                                                  new XAttribute("CheckInDate", DateTime.Now),
                                                  new XAttribute("Days", 1),
                                                  new XAttribute("ExtendedDays", _headerData.NoOfDays))
                                                  );

            return finalXele;
        }
        #endregion
        #region XElementFormatSectionForRoomTransfers
  
        /// <summary>
        /// Produces two RoomTransferData records under one RoomTransfer root: one for the room
        /// being entered and one for the room being left. Both share the check-in transaction id,
        /// the transfer date and time, and the check-in date. Name carries the check-in time.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomTransfers(long MstId, DateTime reservationDate, long inPatientTransId)
        {
            string reservationTime = string.Format("{0:HH:mm:ss}", DateTime.Now);

            XElement finalXele = new XElement("RoomTransfer");


            // Record for the target room. NewCheckOutTransId is 0, and NewCheckInTransId is this
            // view model's _transId.
            XElement oldRoomTransferDataXele = new XElement("RoomTransferData", new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("CurrentRoomId", _headerData.TransferRoom.Id),
                                                  new XAttribute("RoomTypeId", MstId),
                                                  new XAttribute("Name", _headerData.CheckInTime),
                                                  new XAttribute("CheckInDate", _headerData.CheckInDate),
                                                  new XAttribute("TransferRoomId", _headerData.TransferRoom.Id),
                                                  new XAttribute("CheckinTransId", inPatientTransId),
                                                  new XAttribute("NewCheckOutTransId", 0),
                                                  new XAttribute("NewCheckInTransId", _transId),
                                                  new XAttribute("TransferDate", _headerData.TransferDate),
                                                  new XAttribute("TransferTime", _headerData.TransferTime),
                                                  new XAttribute("IntermediateDate", _headerData.TransferDate),
                                                  new XAttribute("IntermediateTime", _headerData.TransferTime));

            // Record for the room being left. NewCheckOutTransId is 1, which RoomFillingValues
            // uses to pick this record's TransferRoomId as PreviousRoom. NewCheckInTransId keeps
            // the header's original CheckInTransId.
            XElement newRoomTransferDataXele = new XElement("RoomTransferData", new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("CurrentRoomId", _headerData.PreviousRoom.Id),
                                                  new XAttribute("RoomTypeId", MstId),
                                                  new XAttribute("Name", _headerData.CheckInTime),
                                                  new XAttribute("CheckInDate", _headerData.CheckInDate),
                                                  new XAttribute("TransferRoomId", _headerData.PreviousRoom.Id),
                                                  new XAttribute("CheckinTransId", inPatientTransId),
                                                  new XAttribute("NewCheckOutTransId", 1),
                                                  new XAttribute("NewCheckInTransId", _headerData.CheckInTransId),
                                                  new XAttribute("TransferDate", _headerData.TransferDate),
                                                  new XAttribute("TransferTime", _headerData.TransferTime),
                                                  new XAttribute("IntermediateDate", _headerData.TransferDate),
                                                  new XAttribute("IntermediateTime", _headerData.TransferTime));
            // The previous-room record goes first. RoomFillingValues sets TransferRoom from every
            // element, so when elements come back in this order the target room is read last and
            // stays as TransferRoom.
            finalXele.Add(new XElement[] { newRoomTransferDataXele, oldRoomTransferDataXele });

            return finalXele;
        }
        /// <summary>
        /// Builds a single room line for the check-in transaction: the target room, its type, the
        /// total amount and a description. The checkinTransId goes into the root, the line's
        /// TransId and KeyValue. Status carries NoOfDays, and RoomAmountFilling later divides
        /// BillValue by it.
        /// </summary>
        public XElement GetRoomCollectionXElementNew(long checkinTransId)
        {
            XElement finalXele = new XElement("RoomCollection", new XAttribute("TransId", checkinTransId));
            XElement roomCollectionDataXele = new XElement("RoomCollectionData", new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", checkinTransId),
                                                  new XAttribute("RNo", 1),
                                                  new XAttribute("RoomId", _headerData.TransferRoom.Id),
                                                  new XAttribute("BillValue", _headerData.TotalRoomAmount),
                                                  new XAttribute("Name", _headerData.Description),
                                                  new XAttribute("RoomTypeId", _headerData.RoomType.Id),
                                                  new XAttribute("KeyValue", checkinTransId),
                                                  new XAttribute("Status", _headerData.NoOfDays));

            finalXele.Add(roomCollectionDataXele);
            return finalXele;
        }

        /// <summary>
        /// Builds a room record for the previous room under the given transId, instead of _transId.
        /// Name carries MstId, while RoomTypeId is 0 and Status is empty. Reservation and check-in
        /// are stamped with the local time, and Days is 1.
        /// </summary>
        public XElement GetHeaderDataXElementForRTInsert(long MstId,long transId)
        {
            XElement finalXele = new XElement("RoomTransfer");

            XElement rtXEle= new XElement("RoomTransferData", new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", transId),
                                                  new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                                  new XAttribute("Name", MstId),
                                                  new XAttribute("RoomId", _headerData.PreviousRoom.Id),
                                                  new XAttribute("RoomTypeId", 0),
                                                  new XAttribute("Status", string.Empty),
                                                  new XAttribute("ReservationDate", DateTime.Now),
                                                  new XAttribute("CheckInTime", string.Format("{0:HH:mm}", DateTime.Now)),
                                                  new XAttribute("CheckInDate", DateTime.Now),
                                                  new XAttribute("Days", 1),
                                                  new XAttribute("ExtendedDays", 0));
            finalXele.Add(rtXEle);
            return finalXele;
        }
        #endregion 

        #region GetRoomAmountSection
        /// <summary>
        /// Looks up the charges for a room type through a stored procedure and returns their total.
        /// An empty response and any exception both give zero, so a caller cannot tell "no charges"
        /// apart from a failed lookup.
        /// </summary>
        public decimal GetRoomAmount(long roomTypeId)
        {
            string response;
            XElement xele_, ddd;

            try
            {
                xele_ = new XElement("Mst", new XElement("MstData",
                                                                      new XAttribute("TypeId", Convert.ToInt32(MstTypeId.RoomType)),
                                                                      new XAttribute("MstId", roomTypeId)));


                // The request is a Mst/MstData element naming the RoomType master type and the
                // requested id.
                response = dch.GetResultFromDataBase(SPName.SPFORGETROOMCHARGESFORCHECKIN.ToString(), xele_, TransType.Common.ToString());

                if (string.IsNullOrEmpty(response))
                {
                    return decimal.Zero;
                }
                else
                {
                    ddd = XElement.Parse(response);

                    // Sums the Amount attribute of every grandchild of the response root, whatever
                    // those elements are called. For example, two charge rows with Amount 500 and
                    // 250 give 750. A grandchild without Amount raises an exception, which the
                    // catch turns into zero.
                    return ddd.Elements().Elements().Sum(x => Convert.ToDecimal(x.Attribute("Amount").Value));
                }
            }
            catch
            {
                return decimal.Zero;
            }

        }
        #endregion

        #region ValidationSection
        /// <summary>
        /// Returns false when the transfer falls before check-in, and true otherwise. When
        /// CheckInDate still equals the session's default date, no check-in is treated as recorded
        /// and the checks are skipped.
        /// </summary>
        public bool DoDateAndTimeValidationForRooms()
        {
            if (LoginUserSession._defaultDate != _headerData.CheckInDate)
            {
                // These are full DateTime comparisons, so the two dates count as equal only when
                // their time parts also match.
                if (_headerData.TransferDate < _headerData.CheckInDate)
                {
                    return false;
                }
                else if (_headerData.TransferDate == _headerData.CheckInDate)
                {
                    // On the same date the times are compared by their GetTimeinMins values. For
                    // example, if the transfer maps to 615 and the check-in to 630, the result is
                    // false.
                    if (hmh.GetTimeinMins(_headerData.TransferTime) < hmh.GetTimeinMins(_headerData.CheckInTime))
                    {
                        return false;
                    }

                }
            }
            return true;
        }
        #endregion

        #region Filling values

        /// <summary>
        /// Copies each header element back into _headerData using the same attribute slots that
        /// GetHeaderDataXElementForRoomTransfer writes. With several elements, the last one wins. A
        /// missing attribute throws a NullReferenceException when .Value is read, and a malformed
        /// date or number throws from Convert.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch is looked up by id and then passed, together with BranchList, to
                // ValidateWithGivenIdAndList; RouteId goes through the same steps with
                // RoomTypesList to become the source room type.
                CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(cmd, BranchList);
                CommonMstData cmddData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("RouteId").Value);
                _headerData.FromRoomType = lh.ValidateWithGivenIdAndList(cmddData, RoomTypesList);
                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
                // VoucherTypeId returns to BaseData.Id, the MstId that the header builder took as
                // its argument.
                _headerData.BaseData.Id = Convert.ToInt64(xele.Attribute("VoucherTypeId").Value);
                // LRDate holds the header Date as written by GetHeaderDataXElementForRoomTransfer.
                // In edit mode this replaces the Date set above; new mode keeps DateTime.Now.
                if (editMode)
                    _headerData.Date = Convert.ToDateTime(xele.Attribute("LRDate").Value);
                // The remaining slots restore the room amount, check-in date and time, and
                // transfer time and date, undoing the slot reuse in the header builder.
                _headerData.RoomAmount = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                _headerData.CheckInDate = Convert.ToDateTime(xele.Attribute("Broker").Value);
                _headerData.CheckInTime = Convert.ToString(xele.Attribute("Waybill").Value);
                _headerData.TransferTime = Convert.ToString(xele.Attribute("BRSStatus").Value);
                _headerData.TransferDate = Convert.ToDateTime(xele.Attribute("BRSClearDate").Value);
            }
        }

        /// <summary>
        /// Restores the two rooms from RoomTransferData elements. Only an element whose
        /// NewCheckOutTransId is "1" sets PreviousRoom, from its TransferRoomId. Every element sets
        /// TransferRoom from its CurrentRoomId, so the last element decides it.
        /// </summary>
        public void RoomFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                // The null check lets elements without this attribute pass. They then only update
                // TransferRoom.
                if (xele.Attribute("NewCheckOutTransId") != null && xele.Attribute("NewCheckOutTransId").Value.Equals("1"))
                {
                    CommonMstData cmdPrev = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("TransferRoomId").Value);
                    _headerData.PreviousRoom = lh.ValidateWithGivenIdAndList(cmdPrev, RoomsList);
                }
                CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CurrentRoomId").Value);
                _headerData.TransferRoom = lh.ValidateWithGivenIdAndList(cmd, RoomsList);
            }
        }
        /// <summary>
        /// Reads ExtendedDays from room status elements into NoOfDays. This is the counterpart of
        /// GetHeaderDataXElementForRT.
        /// </summary>
        public void RoomNoOfDaysFilling(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                // Convert.ToInt32 throws on a non-integer value, and a missing attribute throws
                // before the conversion runs.
                _headerData.NoOfDays = Convert.ToInt32(xele.Attribute("ExtendedDays").Value);
            }
        }
        /// <summary>
        /// Reads room collection elements and derives a per-day amount. BillValue is the total, and
        /// Status holds the day count written by GetRoomCollectionXElementNew.
        /// </summary>
        public void RoomAmountFilling(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(xele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                decimal BillValue = Convert.ToDecimal(xele.Attribute("BillValue").Value);

                _headerData.NoOfDays = Convert.ToInt32(xele.Attribute("Status").Value);

                // With zero or negative days FromRoomAmount is left unchanged, so zero never
                // reaches the division. For example, BillValue 3000 with Status 3 gives
                // FromRoomAmount 1000.
                if (_headerData.NoOfDays > 0)
                {
                    _headerData.FromRoomAmount = BillValue / _headerData.NoOfDays;
                }
            }
        }
        #endregion

    }
}
