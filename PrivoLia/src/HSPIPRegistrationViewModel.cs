/*
 * Builds and reads back the XML fragments for an in-patient registration and its room check-in,
 * keeping the working values in two public objects, _headerData and _SummaryData. The constructor
 * creates helpers, empty master lists and check-in defaults taken from the server clock. The Fill
 * methods load Header, Collection and room XML into those objects by looking up each master id and
 * matching it against the lists. The Get builders turn the same state into Header, Collection,
 * Ledger, StatusHeader, Pending, RoomStatus, RoomTransfer, RoomCollection and InPatientNo
 * elements, storing registration fields in generic voucher attribute slots such as WarehouseId for
 * the room and ExchangeRate for the room amount. Two ids run side by side: _transId for the
 * registration and _roomCheckInTransId for the check-in, which the allocation header and the
 * transfer element link back to _transId.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.LandevelEnums;
using PrivoLia.HospitalManagementModel;

namespace PrivoLia
{
    /// <summary>
    /// Holds one registration's header, summary and master lists as public state that callers fill
    /// and read directly; every builder reads that state at the moment it is called, so changing a
    /// field between building two fragments makes those fragments disagree.
    /// </summary>
    public class HSPIPRegistrationViewModel
    {
        #region All Variables
        /// <summary>
        /// Written as the menu id of the registration fragments; the room check-in fragments use
        /// the fixed HSPIPRoomCheckIn menu id instead.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Registration transaction id; the Fill methods reset it to 0 outside edit mode, and the
        /// room-allocation and transfer fragments carry it as their link back to the registration.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Counter behind PendingId; only GetPendingBalanceDataXElement changes it, raising it by
        /// one before each fragment, and nothing here resets it.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Source of the server date and time and of the master-record lookups used when filling
        /// from XML.
        /// </summary>
        ListHelper lh;
        DataConnHelper dch;
        public HSPIPRegistrationHeaderData _headerData;
        /// <summary>
        /// Amounts read by the collection and ledger builders: AdmitFee, Cash, Card, Refund and
        /// Balance.
        /// </summary>
        public HSPIPRegistrationSummaryData _SummaryData;
        /// <summary>
        /// Candidate lists passed to ValidateWithGivenIdAndList when filling from XML; the
        /// constructor creates them empty and nothing in this class adds to them.
        /// </summary>
        public List<CommonMstData> BranchList, PriceListList, CardAccountList, CashAccountList;
        public List<CommonMstData> SalesAccountList, PatientAccountList;
        public List<CommonMstData> RoomsList, RoomTypesList, DoctorsList, RefDoctorsList;
        public List<CommonMstData> InsuranceList, InsuranceAccountList;
        /// <summary>
        /// Asked for the in-patient number in GetInPatientNoDataXElementForDB.
        /// </summary>
        public HospitalManagementHelper hmh;
        /// <summary>
        /// Id of the room check-in transaction, kept apart from _transId; written as TransId in the
        /// room-allocation, RoomStatus and RoomTransfer fragments and set by
        /// RoomCheckinTransIdFillingValues.
        /// </summary>
        public long _roomCheckInTransId = 0;
        #endregion

        /// <summary>
        /// Initializing TransId and MenuItemId
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="transId"></param>
        public HSPIPRegistrationViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            // The int argument widens into the long field with no loss.
            _transId = transId;

            lh = new ListHelper();
            dch = new DataConnHelper();
            hmh = new HospitalManagementHelper();

            _headerData = new HSPIPRegistrationHeaderData();
            _SummaryData = new HSPIPRegistrationSummaryData();

            // All twelve lists start empty, not null.
            this.BranchList = new List<CommonMstData>();
            this.PriceListList = new List<CommonMstData>();
            this.CardAccountList = new List<CommonMstData>();
            this.CashAccountList = new List<CommonMstData>();
            this.SalesAccountList = new List<CommonMstData>();
            this.PatientAccountList = new List<CommonMstData>();
            this.RoomsList = new List<CommonMstData>();
            this.RoomTypesList = new List<CommonMstData>();
            this.DoctorsList = new List<CommonMstData>();
            this.RefDoctorsList = new List<CommonMstData>();
            this.InsuranceList = new List<CommonMstData>();
            this.InsuranceAccountList = new List<CommonMstData>();

            // Runs last because the default check-in date and time come from lh, which must
            // already exist.
            this.HSPIPRegistrationHeaderData();
        }

        #region HSPIPRegistration
        /// <summary>
        /// Initialize Default Values for Header Data
        /// </summary>
        public void HSPIPRegistrationHeaderData()
        {
            // Check-in date and time come from the server through lh, not the local clock, and the
            // time is kept as a string; RoomCheckinTransIdFillingValues may later replace both
            // from IntermediateDate and IntermediateTime.
            DateTime serverDate = lh.GetServerDate();
            _headerData.CheckInDate = serverDate;
            String serverTime = lh.GetServerTime();
            _headerData.CheckInTime = serverTime;
        }

        /// <summary>
        /// Get Header Data XML
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Wraps one HeaderData child in a Header root. Registration fields go into generic
            // voucher slots: Doctor into DepartmentId, RoomType into CostCentreId, Room into
            // WarehouseId, ReferenceDoctor into AreaId, Insurance into AgentId, InsuranceAccount
            // into TransporterId and RoomAmount into ExchangeRate, with _transId repeated in
            // BeatId. HeaderFillingValues and RoomCheckinTransIdFillingValues read these same
            // slots back, so a slot moved here must move there too.
            XElement HeaderXEle = new XElement("Header");

            // Branch, PatientAccount, SalesAccount, BaseData, Doctor, RoomType, Room,
            // ReferenceDoctor, PriceList, Insurance and InsuranceAccount are all dereferenced, so
            // each must be non-null, and XAttribute rejects a null RefBillNo or Remarks. Date is
            // written as yyyy-MM-dd and DueDate uses the local clock. RefBillDate and LRDate are
            // passed as DateTime, so XAttribute writes them in XML date-time form, time part
            // included.
            XElement HeaderData = new XElement(Header.HeaderData,
                                    new XAttribute(Header.MenuItemId, _menuItemId),
                                    new XAttribute(Header.TransId, _transId),
                                    new XAttribute(Header.Date, _headerData.Date.ToString("yyyy-MM-dd")),
                                    new XAttribute(Header.DueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute(Header.BranchId, _headerData.Branch.Id),
                                    new XAttribute(Header.LocationId, 0),
                                    new XAttribute(Header.AccountId, _headerData.PatientAccount.Id),
                                    new XAttribute(Header.ContraAccountId, _headerData.SalesAccount.Id),
                                    new XAttribute(Header.VATAccountId, 0),
                                    new XAttribute(Header.RoundoffAccountId, 0),
                                    new XAttribute(Header.VoucherTypeId, _headerData.BaseData.Id),
                                    new XAttribute(Header.ExecutiveId, 0),
                                    new XAttribute(Header.DepartmentId, _headerData.Doctor.Id),
                                    new XAttribute(Header.DivisionId, 0),
                                    new XAttribute(Header.ProjectId, 0),
                                    new XAttribute(Header.ProfitCentreId, 0),
                                    new XAttribute(Header.CostCentreId, _headerData.RoomType.Id),
                                    new XAttribute(Header.WarehouseId, _headerData.Room.Id),
                                    new XAttribute(Header.AreaId, _headerData.ReferenceDoctor.Id),
                                    new XAttribute(Header.BeatId, _transId),
                                    new XAttribute(Header.RouteId, 0),
                                    new XAttribute(Header.TaxTypeId, 0),
                                    new XAttribute(Header.PriceListId, _headerData.PriceList.Id),
                                    new XAttribute(Header.AgentId, _headerData.Insurance.Id),
                                    new XAttribute(Header.TransporterId, _headerData.InsuranceAccount.Id),                                    
                                    new XAttribute(Header.OrderVNoId, 0),
                                    new XAttribute(Header.MRVNoId, 0),
                                    new XAttribute(Header.RefBillNo, _headerData.RefBillNo),
                                    new XAttribute(Header.RefBillDate, _headerData.RefBillDate),
                                    new XAttribute(Header.LRNo, string.Empty),
                                    new XAttribute(Header.LRDate, _headerData.Date),
                                    new XAttribute(Header.Remarks, _headerData.Remarks),
                                    new XAttribute(Header.CSTAccountId, 0),
                                    new XAttribute(Header.TaxClassId, 0),
                                    new XAttribute(Header.ServiceTaxAccountId, 0),
                                    new XAttribute(Header.BEDAccountId, 0),
                                    new XAttribute(Header.EdCessAccountId, 0),
                                    new XAttribute(Header.SHEdCessAccountId, 0),
                                    new XAttribute(Header.Broker, string.Empty),
                                    new XAttribute(Header.Waybill, string.Empty),
                                    new XAttribute(Header.Vehicle, string.Empty),
                                    new XAttribute(Header.Driver, string.Empty),
                                    new XAttribute(Header.CurrencyId, 0),
                                    new XAttribute(Header.ExchangeRateTypeId, 0),
                                    new XAttribute(Header.ExchangeRate, _headerData.RoomAmount),
                                    new XAttribute(Header.BinId, 0),
                                    new XAttribute(Header.BRSStatus, string.Empty),
                                    new XAttribute(Header.BRSClearDate, LoginUserSession._defaultDate));

            HeaderXEle.Add(HeaderData);
            return HeaderXEle;
        }

        /// <summary>
        /// Get Collection Data XML
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            // One CollectionData child holds the payment split: Cash and Card from the summary,
            // the admit fee as BillValue, Balance in RedimValue and DateAsString in DOB, while
            // roundoff, discount and the other amounts are fixed at zero. CashAccount and
            // CardAccount must be non-null. AmountFillingValues reads Cash, Card, BillValue and
            // RedimValue back, but not Refund.
            XElement CollectionXEle = new XElement("Collection");
            XElement CollectionData = new XElement(Collection.CollectionData,
                                    new XAttribute(Collection.MenuItemId, _menuItemId),
                                    new XAttribute(Collection.TransId, _transId),
                                    new XAttribute(Collection.CashAccountId, _headerData.CashAccount.Id),
                                    new XAttribute(Collection.CardAccountId, _headerData.CardAccount.Id),
                                    new XAttribute(Collection.VATAccountId, 0),
                                    new XAttribute(Collection.RoundoffAccountId, 0),
                                    new XAttribute(Collection.Cash, _SummaryData.Cash),
                                    new XAttribute(Collection.Card, _SummaryData.Card),
                                    new XAttribute(Collection.Roundoff, decimal.Zero),
                                    new XAttribute(Collection.AfterRoundoff, decimal.Zero),
                                    new XAttribute(Collection.BillDiscount, decimal.Zero),
                                    new XAttribute(Collection.BillValue, _SummaryData.AdmitFee),
                                    new XAttribute(Collection.Refund, _SummaryData.Refund),
                                    new XAttribute(Collection.Customer, string.Empty),
                                    new XAttribute(Collection.MobileNo, string.Empty),
                                    new XAttribute(Collection.Email, string.Empty),
                                    new XAttribute(Collection.DOB, _headerData.DateAsString),
                                    new XAttribute(Collection.Remarks, _headerData.Remarks),
                                    new XAttribute(Collection.BillNo, string.Empty),
                                    new XAttribute(Collection.InstrumentNo, string.Empty),
                                    new XAttribute(Collection.InstrumentDetails, string.Empty),
                                    new XAttribute(Collection.CreditVoucherAmount, decimal.Zero),
                                    new XAttribute(Collection.LoyalityAccId, 0),
                                    new XAttribute(Collection.RedimValue, _SummaryData.Balance),
                                    new XAttribute(Collection.ExchangeAmount, decimal.Zero),
                                    new XAttribute(Collection.CouponsAmount, 0),
                                    new XAttribute(Collection.CouponAccId, 0));

            CollectionXEle.Add(CollectionData);
            return CollectionXEle;
        }

        /// <summary>
        /// Get Ledger Data XML
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            // Appends one row per positive amount through VoucherDataHelper; a zero or negative
            // amount adds no row, so with all four amounts at zero the Ledger element comes back
            // empty.
            XElement ledgerEle = new XElement("Ledger");
            // The account set against the admit fee defaults to the patient account;
            // PatientAccount must be non-null even when insurance replaces it.
            long accountId = _headerData.PatientAccount.Id;



            // Insurance replaces the patient account only when both an insurance and its account
            // are chosen with positive ids; an insurance with no account id falls back to the
            // patient account. Only the admit-fee row uses accountId, and the cash, card and
            // refund rows always use the patient account.
            if (_headerData.Insurance != null && _headerData.Insurance.Id > 0)
            {
                if (_headerData.InsuranceAccount != null && _headerData.InsuranceAccount.Id > 0)
                    accountId = _headerData.InsuranceAccount.Id;
            }
            // Admit-fee row against the sales account, with the fee in the first of each amount
            // pair. Example without insurance: AdmitFee 1000, Cash 600, Card 400, Refund 0 gives
            // three rows: patient/sales with 1000 in the first slots, then patient/cash with 600
            // and patient/card with 400 in the second slots, so the patient side totals 1000 each
            // way.
            if (_SummaryData.AdmitFee > 0)
            {
                VoucherDataHelper vdh = new VoucherDataHelper();
                vdh.AddLedgerDataXElement(ledgerEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                                    _headerData.Branch.Id, accountId, /* Dr LedgerId */
                                    _headerData.SalesAccount.Id,   /* Consultancy Sales */
                                    _SummaryData.AdmitFee, decimal.Zero, /* case against amounts: Credit */
                                    string.Empty, 0, /* no instrument details */
                                    _SummaryData.AdmitFee, decimal.Zero); /* Dr amount in INR & forexamount */
            }
            // Cash row: patient account against the cash account, with the amount in the second of
            // each pair, opposite to the admit fee.
            if (_SummaryData.Cash > 0)
            {
                VoucherDataHelper vdh = new VoucherDataHelper();
                vdh.AddLedgerDataXElement(ledgerEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                                    _headerData.Branch.Id, _headerData.PatientAccount.Id,  /* Dr LedgerId */
                                    _headerData.CashAccount.Id,   /* case */
                                    decimal.Zero, _SummaryData.Cash, /* case against amounts: Credit */
                                    string.Empty, 0, /* no instrument details */
                                    decimal.Zero, _SummaryData.Cash); /* Dr amount in INR & forexamount */
            }
            // Card row: same layout as the cash row, but against the card account.
            if (_SummaryData.Card > 0)
            {
                VoucherDataHelper vdh = new VoucherDataHelper();
                vdh.AddLedgerDataXElement(ledgerEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                                    _headerData.Branch.Id, _headerData.PatientAccount.Id,  /* Dr LedgerId */
                                    _headerData.CardAccount.Id,  /* card */
                                    decimal.Zero, _SummaryData.Card, /* case against amounts: Credit */
                                    string.Empty, 0, /* no instrument details */
                                    decimal.Zero, _SummaryData.Card); /* Dr amount in INR & forexamount */
            }
            // Refund row: the same two accounts as the cash row, but with the amount in the first
            // slots, so it offsets a cash row of the same size.
            if (_SummaryData.Refund > 0)
            {
                VoucherDataHelper vdh = new VoucherDataHelper();
                vdh.AddLedgerDataXElement(ledgerEle, _menuItemId, _transId, 0, _headerData.DateAsString,
                                    _headerData.Branch.Id, _headerData.PatientAccount.Id,  /* Dr LedgerId */
                                    _headerData.CashAccount.Id,  /* cash */
                                    _SummaryData.Refund, decimal.Zero, /* case against amounts: Credit */
                                    string.Empty, 0, /* no instrument details */
                                    _SummaryData.Refund, decimal.Zero); /* Dr amount in INR & forexamount */
            }
            return ledgerEle;
        }

        /// <summary>
        /// StatusHeader for the registration carries BaseData.Id in the Name slot, the room, and
        /// DateAsString as both Date and CheckInDate. RoomTypeId, Days and ExtendedDays are zero,
        /// and ReservationDate is today's local date. Room and BaseData must be non-null.
        /// </summary>
        public XElement GetRoomStatusDataXElement()
        {
            XElement statusEle = new XElement("StatusHeader");
            XElement statusData = new XElement(StatusHeader.StatusHeaderData,
                                        new XAttribute(StatusHeader.MenuItemId, _menuItemId),
                                        new XAttribute(StatusHeader.TransId, _transId),
                                        new XAttribute(StatusHeader.Date, _headerData.DateAsString),
                                        new XAttribute(StatusHeader.Name, _headerData.BaseData.Id),
                                        new XAttribute(StatusHeader.RoomId, _headerData.Room.Id),
                                        new XAttribute(StatusHeader.RoomTypeId, 0),
                                        new XAttribute(StatusHeader.Status, string.Empty),
                                        new XAttribute(StatusHeader.ReservationDate, DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute(StatusHeader.CheckInTime, string.Empty),
                                        new XAttribute(StatusHeader.CheckInDate, _headerData.DateAsString),
                                        new XAttribute(StatusHeader.Days, 0),
                                        new XAttribute(StatusHeader.ExtendedDays, 0));
            statusEle.Add(statusData);
            return statusEle;
        }

        /// <summary>
        /// Returns a Pending element for the given pending type, with RNo fixed at 1 and
        /// PendingValue at 0. Branch and BaseData must be non-null.
        /// </summary>
        public XElement GetPendingBalanceDataXElement(int PendingTypeId)
        {
            XElement memolayoutXEle = new XElement("Pending");
            // Raised before use, so on a new instance the first call writes PendingId 1 and the
            // second 2; the id is used up even if building the element below then throws.
            _pendingId++;
            XElement memolayoutData = new XElement(Pending.PendingData,
                                                    new XAttribute(Pending.MenuItemId, _menuItemId),
                                                    new XAttribute(Pending.TransId, _transId),
                                                    new XAttribute(Pending.PendingId, _pendingId),
                                                    new XAttribute(Pending.RNo, 1),
                                                    new XAttribute(Pending.PendingTypeId, PendingTypeId),
                                                    new XAttribute(Pending.PendingBranchId, _headerData.Branch.Id),
                                                    new XAttribute(Pending.PendingBaseId, _headerData.BaseData.Id),
                                                    new XAttribute(Pending.PendingItemId, 0),
                                                    new XAttribute(Pending.PendingValue, 0),
                                                    new XAttribute(Pending.PendingToBranchId, 0));

            memolayoutXEle.Add(memolayoutData);
            return memolayoutXEle;
        }

        /// <summary>
        /// Header for the room check-in transaction tied to this registration: the menu id is fixed
        /// to HSPIPRoomCheckIn, TransId is _roomCheckInTransId, and _transId goes into both BeatId
        /// and BEDAccountId as the link back. Account, doctor, cost-centre, insurance and area
        /// slots are zero. Room and RoomAmount keep the WarehouseId and ExchangeRate slots used by
        /// the registration header. Unlike GetHeaderDataXElement, RefBillDate here is formatted as
        /// yyyy-MM-dd.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomAllocation()
        {
            XElement HeaderXEle = new XElement("Header");

            XElement HeaderData = new XElement(Header.HeaderData,
                                    new XAttribute(Header.MenuItemId, Convert.ToInt32(MenuItemId.HSPIPRoomCheckIn)),
                                    new XAttribute(Header.TransId, _roomCheckInTransId),
                                    new XAttribute(Header.Date, _headerData.Date.ToString("yyyy-MM-dd")),
                                    new XAttribute(Header.DueDate, DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute(Header.BranchId, _headerData.Branch.Id),
                                    new XAttribute(Header.LocationId, 0),
                                    new XAttribute(Header.AccountId, 0),
                                    new XAttribute(Header.ContraAccountId, 0),
                                    new XAttribute(Header.VATAccountId, 0),
                                    new XAttribute(Header.RoundoffAccountId, 0),
                                    new XAttribute(Header.VoucherTypeId, _headerData.BaseData.Id),
                                    new XAttribute(Header.ExecutiveId, 0),
                                    new XAttribute(Header.DepartmentId, 0),
                                    new XAttribute(Header.DivisionId, 0),
                                    new XAttribute(Header.ProjectId, 0),
                                    new XAttribute(Header.ProfitCentreId, 0),
                                    new XAttribute(Header.CostCentreId, 0),
                                    new XAttribute(Header.WarehouseId, _headerData.Room.Id),
                                    new XAttribute(Header.AreaId, 0),
                                    new XAttribute(Header.BeatId, _transId),
                                    new XAttribute(Header.RouteId, 0),
                                    new XAttribute(Header.TaxTypeId, 0),
                                    new XAttribute(Header.PriceListId, _headerData.PriceList.Id),
                                    new XAttribute(Header.AgentId, 0),
                                    new XAttribute(Header.TransporterId, 0),
                                    new XAttribute(Header.OrderVNoId, 0),
                                    new XAttribute(Header.MRVNoId, 0),
                                    new XAttribute(Header.RefBillNo, _headerData.RefBillNo),
                                    new XAttribute(Header.RefBillDate, _headerData.RefBillDate.ToString("yyyy-MM-dd")),
                                    new XAttribute(Header.LRNo, string.Empty),
                                    new XAttribute(Header.LRDate, _headerData.Date),
                                    new XAttribute(Header.Remarks, _headerData.Remarks),
                                    new XAttribute(Header.CSTAccountId, 0),
                                    new XAttribute(Header.TaxClassId, 0),
                                    new XAttribute(Header.ServiceTaxAccountId, 0),
                                    new XAttribute(Header.BEDAccountId, _transId),
                                    new XAttribute(Header.EdCessAccountId, 0),
                                    new XAttribute(Header.SHEdCessAccountId, 0),
                                    new XAttribute(Header.Broker, string.Empty),
                                    new XAttribute(Header.Waybill, string.Empty),
                                    new XAttribute(Header.Vehicle, string.Empty),
                                    new XAttribute(Header.Driver, string.Empty),
                                    new XAttribute(Header.CurrencyId, 0),
                                    new XAttribute(Header.ExchangeRateTypeId, 0),
                                    new XAttribute(Header.ExchangeRate, _headerData.RoomAmount),
                                    new XAttribute(Header.BinId, 0),
                                    new XAttribute(Header.BRSStatus, string.Empty),
                                    new XAttribute(Header.BRSClearDate, LoginUserSession._defaultDate));

            HeaderXEle.Add(HeaderData);
            return HeaderXEle;
        }

        /// <summary>
        /// RoomStatus element for the same check-in transaction. RoomTypeId carries BaseData.Id,
        /// not RoomType.Id. CheckInDate and CheckInTime come from the header: the constructor's
        /// server values, unless RoomCheckinTransIdFillingValues or a caller replaced them.
        /// ReservationDate is the local clock as a full date-time, and Days is fixed at 1.
        /// </summary>
        public XElement GetHeaderDataXElementForRA()
        {
            XElement headerEle = new XElement("RoomStatus");

            XElement rsd = new XElement(RoomStatus.RoomStatusData,
                                    new XAttribute(RoomStatus.MenuItemId, Convert.ToInt32(MenuItemId.HSPIPRoomCheckIn)),
                                    new XAttribute(RoomStatus.TransId, _roomCheckInTransId),
                                    new XAttribute(RoomStatus.Date, _headerData.Date.ToString("yyyy-MM-dd")),
                                    new XAttribute(RoomStatus.Name, string.Empty),
                                    new XAttribute(RoomStatus.RoomId, _headerData.Room.Id),
                                    new XAttribute(RoomStatus.RoomTypeId, _headerData.BaseData.Id),
                                    new XAttribute(RoomStatus.Status, string.Empty),
                                    new XAttribute(RoomStatus.ReservationDate, DateTime.Now),
                                    new XAttribute(RoomStatus.CheckInTime, _headerData.CheckInTime),
                                    new XAttribute(RoomStatus.CheckInDate, _headerData.CheckInDate),
                                    new XAttribute(RoomStatus.Days, 1),
                                    new XAttribute(RoomStatus.ExtendedDays, 0));

            headerEle.Add(rsd);

            return headerEle;

        }

        /// <summary>
        /// RoomTransfer element for the check-in transaction, with no target room (TransferRoomId
        /// 0) and _transId as CheckinTransId.
        /// </summary>
        public XElement GetHeaderDataXElementForRoomTransfers()
        {
            // Transfer time is the local clock in 24-hour form, for example 14:05:09, while
            // TransferDate is the header date.
            string checkInTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            XElement transferRoomEle = new XElement("RoomTransfer");

            // IntermediateDate and IntermediateTime take the stored check-in date and time, and
            // RoomCheckinTransIdFillingValues reads those two attributes back into CheckInDate and
            // CheckInTime, so the pair round-trips. The CheckInDate attribute here is the current
            // local date-time, not the stored one.
            XElement roomTransferData = new XElement(RoomTransfer.RoomTransferData,
                                                    new XAttribute(RoomTransfer.MenuItemId, Convert.ToInt32(MenuItemId.HSPIPRoomCheckIn)),
                                                    new XAttribute(RoomTransfer.TransId, _roomCheckInTransId),
                                                    new XAttribute(RoomTransfer.CurrentRoomId, _headerData.Room.Id),
                                                    new XAttribute(RoomTransfer.RoomTypeId, _headerData.BaseData.Id),
                                                    new XAttribute(RoomTransfer.Name, string.Empty),
                                                    new XAttribute(RoomTransfer.CheckInDate, DateTime.Now),
                                                    new XAttribute(RoomTransfer.TransferRoomId, 0),
                                                    new XAttribute(RoomTransfer.CheckinTransId, _transId),
                                                    new XAttribute(RoomTransfer.NewCheckOutTransId, 0),
                                                    new XAttribute(RoomTransfer.NewCheckInTransId, 0),
                                                    new XAttribute(RoomTransfer.TransferDate, _headerData.Date),
                                                    new XAttribute(RoomTransfer.TransferTime, checkInTime),
                                                    new XAttribute(RoomTransfer.IntermediateDate, _headerData.CheckInDate),
                                                    new XAttribute(RoomTransfer.IntermediateTime, _headerData.CheckInTime));
            transferRoomEle.Add(roomTransferData);
            return transferRoomEle;
        }
        
        /// <summary>
        /// The given check-in transaction id is written three times: on the root, as the child's
        /// TransId and as KeyValue. Unlike the RoomStatus and RoomTransfer builders, RoomTypeId
        /// here is RoomType.Id. Room and RoomType must be non-null, and Description must be
        /// non-null for the Name attribute.
        /// </summary>
        public XElement GetRoomCollectionXElementNew(long checkinTransId)
        {
            XElement rmCollectionEle = new XElement("RoomCollection", new XAttribute(RoomCollection.TransId, checkinTransId));
            XElement rmCollectionData = new XElement(RoomCollection.RoomCollectionData,
                                                        new XAttribute(RoomCollection.MenuItemId, Convert.ToInt32(MenuItemId.HSPIPRoomCheckIn)),
                                                        new XAttribute(RoomCollection.TransId, checkinTransId),
                                                        new XAttribute(RoomCollection.RNo, 1),
                                                        new XAttribute(RoomCollection.RoomId, _headerData.Room.Id),
                                                        new XAttribute(RoomCollection.BillValue, _headerData.RoomAmount),
                                                        new XAttribute(RoomCollection.Name, _headerData.Description),
                                                        new XAttribute(RoomCollection.RoomTypeId, _headerData.RoomType.Id),
                                                        new XAttribute(RoomCollection.KeyValue, checkinTransId),
                                                        new XAttribute(RoomCollection.Status, 0));
            rmCollectionEle.Add(rmCollectionData);
            return rmCollectionEle;
        }

        /// <summary>
        /// Asks hmh for a registration id on every call and stores it in the header's InPatientNo
        /// before writing it, so repeated calls overwrite the stored number. The number goes into
        /// the RoomStatus slot and BaseData.Id into the RoomId slot. HeaderFillingValues restores
        /// InPatientNo only when the header XML has that attribute.
        /// </summary>
        public XElement GetInPatientNoDataXElementForDB()
        {
            _headerData.InPatientNo = hmh.GenerateRegId(_menuItemId);
            XElement InPatientNoXEle = new XElement("InPatientNo");

            XElement InPatientNoData = new XElement(InPatientNo.InPatientNoData,
                                    new XAttribute(InPatientNo.MenuItemId, _menuItemId),
                                    new XAttribute(InPatientNo.TransId, _transId),
                                    new XAttribute(InPatientNo.RoomId, _headerData.BaseData.Id),
                                    new XAttribute(InPatientNo.RoomStatus, _headerData.InPatientNo));

            InPatientNoXEle.Add(InPatientNoData);
            return InPatientNoXEle;
        }
        #endregion

        #region DataValidations
        /// <summary>
        /// Validation for the Header Data Before Save
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForSalesOrders()
        {
            // References are checked for null first, so the Id tests below cannot throw. All five
            // of Branch, PatientAccount, SalesAccount, CashAccount and CardAccount then need a
            // positive id. Example: every id 5 but CardAccount.Id 0 returns false, so a card
            // account is required even when nothing is paid by card.
            if (_headerData.Branch != null && _headerData.Date != null
                && _headerData.PatientAccount != null
                && _headerData.SalesAccount != null
                && _headerData.CashAccount != null
                && _headerData.CardAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PatientAccount.Id > 0
                    && _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0
                    && _headerData.CardAccount.Id > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Validation for the Room Status Before Save
        /// </summary>
        /// <returns></returns>
        public Boolean EnteredRoomStatusInfoIsValid()
        {
            // Only the room id is tested; Room itself must be non-null, and an id of 0 or less
            // returns false.
            if (_headerData.Room.Id > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Filling the value to Header Data
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child element is applied in turn, so with several children the last one's
            // values win; an element with no children leaves every field unchanged.
            foreach (XElement HeaderData in headerXEle.Elements())
            {
                // Edit mode keeps the stored transaction id and date; a new entry resets _transId
                // to 0 and takes its date from the local clock, not the server date.
                if (editMode)
                {
                    _transId = Convert.ToInt64(HeaderData.Attribute(Header.TransId).Value);
                    _headerData.Date = Convert.ToDateTime(HeaderData.Attribute(Header.Date).Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                // Each master field follows the same two steps: look the record up from the id
                // string in its attribute, then pass it with the matching list to
                // ValidateWithGivenIdAndList and keep what that returns. BranchId, AgentId,
                // TransporterId, AccountId, ContraAccountId, DepartmentId and AreaId must all be
                // present, or reading Value throws.
                CommonMstData tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.BranchId).Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranch, BranchList);

                // AgentId holds the insurance and TransporterId its account, the same slots
                // GetHeaderDataXElement writes them to.
                CommonMstData tempInsurance = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.AgentId).Value);
                _headerData.Insurance = lh.ValidateWithGivenIdAndList(tempInsurance, InsuranceList);

                CommonMstData tempInsuranceAccount = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.TransporterId).Value);
                _headerData.InsuranceAccount = lh.ValidateWithGivenIdAndList(tempInsuranceAccount, InsuranceAccountList);

                CommonMstData tempPatientAccount = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.AccountId).Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(tempPatientAccount, PatientAccountList);

                CommonMstData tempSalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.ContraAccountId).Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(tempSalesAccount, SalesAccountList);

                // DepartmentId carries the doctor and AreaId the referring doctor.
                CommonMstData tempDoctors = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.DepartmentId).Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(tempDoctors, DoctorsList);

                CommonMstData tempRefDoctors = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.AreaId).Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(tempRefDoctors, RefDoctorsList);

                // RefBillNo, RefBillDate, Remarks and VoucherTypeId are required too; RefBillDate
                // must parse as a date, whether it was written as yyyy-MM-dd or in XML date-time
                // form.
                _headerData.RefBillNo = HeaderData.Attribute(Header.RefBillNo).Value;
                _headerData.RefBillDate = Convert.ToDateTime(HeaderData.Attribute(Header.RefBillDate).Value);
                _headerData.Remarks = HeaderData.Attribute(Header.Remarks).Value;
                // Sets the id on the existing BaseData object instead of replacing the object, so
                // BaseData must already exist, and its other members keep their values.
                _headerData.BaseData.Id = Convert.ToInt64(HeaderData.Attribute(Header.VoucherTypeId).Value);
                // InPatientNo is optional; when it is absent the current value stays.
                if (HeaderData.Attribute(Header.InPatientNo) != null)
                    _headerData.InPatientNo = HeaderData.Attribute(Header.InPatientNo).Value;
            }
        }

        /// <summary>
        /// Filling the value to Credit and Debit Data
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        public void AmountFillingValues(XElement headerXEle, bool editMode)
        {
            // Reads a Collection element like the one GetCollectionDataXElement writes, one child
            // at a time, with the last child winning. The transaction id is read from the
            // Header.TransId attribute name in edit mode and reset to 0 otherwise; unlike
            // HeaderFillingValues, the date is left alone.
            foreach (XElement HeaderData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(HeaderData.Attribute(Header.TransId).Value);
                }
                else
                {
                    _transId = 0;
                }

                // Cash and card accounts are resolved the same way as the header masters: a
                // lookup, then ValidateWithGivenIdAndList against their own lists.
                CommonMstData tempCash = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Collection.CashAccountId).Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(tempCash, CashAccountList);

                CommonMstData tempCard = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Collection.CardAccountId).Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(tempCard, CardAccountList);

                // Cash, Card, BillValue and RedimValue are required and must parse as decimals;
                // BillValue becomes AdmitFee and RedimValue becomes Balance, matching the writer.
                // Refund is not read, so it keeps its earlier value.
                _SummaryData.Cash = Convert.ToDecimal(HeaderData.Attribute(Collection.Cash).Value);
                _SummaryData.Card = Convert.ToDecimal(HeaderData.Attribute(Collection.Card).Value);
                _SummaryData.AdmitFee = Convert.ToDecimal(HeaderData.Attribute(Collection.BillValue).Value);
                _SummaryData.Balance = Convert.ToDecimal(HeaderData.Attribute(Collection.RedimValue).Value);
            }
        }

        /// <summary>
        /// Loads room details for the check-in transaction. Unlike the other Fill methods, every
        /// attribute except ExchangeRate is optional, and a missing one leaves its field unchanged.
        /// </summary>
        public void RoomCheckinTransIdFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HeaderData in headerXEle.Elements())
            {
                // In edit mode the check-in id is taken only when TransId exists, and the previous
                // value is kept otherwise; outside edit mode it is reset to 0.
                if (editMode)
                {
                    if (HeaderData.Attribute(Header.TransId) != null)
                        _roomCheckInTransId = Convert.ToInt64(HeaderData.Attribute(Header.TransId).Value);
                }
                else
                {
                    _roomCheckInTransId = 0;
                }

                // WarehouseId carries the room, as in both header builders.
                if (HeaderData.Attribute(Header.WarehouseId) != null)
                {
                    CommonMstData tempWarehouse = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.WarehouseId).Value);
                    _headerData.Room = lh.ValidateWithGivenIdAndList(tempWarehouse, RoomsList);
                }

                // RoomType is read from a RoomTypeId attribute that neither header builder writes,
                // so it changes only when the source element has one.
                if (HeaderData.Attribute(Header.RoomTypeId) != null)
                {
                    CommonMstData tempType = lh.GetMasterDataFromDataBaseUsingMstId(HeaderData.Attribute(Header.RoomTypeId).Value);
                    _headerData.RoomType = lh.ValidateWithGivenIdAndList(tempType, RoomTypesList);
                }

                // IntermediateDate and IntermediateTime are the names
                // GetHeaderDataXElementForRoomTransfers writes, and they replace the server
                // defaults set at construction.
                if (HeaderData.Attribute(RoomTransfer.IntermediateDate) != null)
                {
                    _headerData.CheckInDate = Convert.ToDateTime(HeaderData.Attribute(RoomTransfer.IntermediateDate).Value);
                }
                if (HeaderData.Attribute(RoomTransfer.IntermediateTime) != null)
                {
                    _headerData.CheckInTime = Convert.ToString(HeaderData.Attribute(RoomTransfer.IntermediateTime).Value);
                }
                // ExchangeRate is required and holds the room amount, matching the header
                // builders; if the attribute is missing, reading Value throws.
                _headerData.RoomAmount = Convert.ToDecimal(HeaderData.Attribute(Header.ExchangeRate).Value);
            }
        }
    }
}
