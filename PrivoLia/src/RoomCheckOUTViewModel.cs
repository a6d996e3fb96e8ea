using PrivoLia.HotelManagementModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// The room check-out: its record, the rooms checked out (and, on the modify screen, their
    /// editable rows) and the day count of each room.
    /// </summary>
    public class RoomCheckOUTViewModel
    {
        public RoomCheckOUTData _headerData;
        public ObservableCollection<RoomCheckOutBodyData> _roomCheckOutDataSource = new ObservableCollection<RoomCheckOutBodyData>();
        public ObservableCollection<RoomCheckOutBodyDataModify> _roomCheckOutModifyDataSource = new ObservableCollection<RoomCheckOutBodyDataModify>();
        public bool _editMode;
        public bool _isEditModeFilling;
        public int _menuItemId;
        public long _transId;

        public RoomCheckOUTViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new RoomCheckOUTData(this);
        }

        /// <summary>
        /// Each room's days from its check-in to the check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            foreach (RoomCheckOutBodyData row in _roomCheckOutDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
            foreach (RoomCheckOutBodyDataModify row in _roomCheckOutModifyDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        // The lists and voucher fields the check-out screen reads and fills, as on the hall check-out.
        public long _pendingId;
        public long _transferNewCheckInTransId;
        public bool isAdhoc;
        public RoomCheckOUTData _summaryData { get { return _headerData; } }
        public Dictionary<long, long> _roomAndTransIdList = new Dictionary<long, long>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AllRoomsList = new List<CommonMstData>();
        public List<CommonMstData> _roomTypeList = new List<CommonMstData>();
        public List<HotelRoomTypesMstData> RoomTypeList = new List<HotelRoomTypesMstData>();
        public List<string> CheckInVoucherList = new List<string>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> CardAccountList = new List<PartyMstData>();
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
        public List<CommonMstData> GenderList = new ListHelper().GetCommonMstDataList(MstTypeId.Sex);
        public List<CommonMstData> ExecutiveList = new ListHelper().GetCommonMstDataList(MstTypeId.Executive);
        public List<CommonMstData> TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.TaxClass);
        public List<CommonMstData> PurposeList = new ListHelper().GetCommonMstDataList(MstTypeId.Purpose);
        public List<CommonMstData> IdProofList = new ListHelper().GetCommonMstDataList(MstTypeId.IDProofType);

        // The check-out screen's ledger view and bill format rows with their totals, its charges
        // and deductions, the rooms of a group check-out and the roundoff types.
        public RoomCheckOutLVBodyData _summaryLVData = new RoomCheckOutLVBodyData();
        public RoomCheckOutLVBodyData _summaryBillFormatData = new RoomCheckOutLVBodyData();
        public ObservableCollection<RoomCheckOutLVBodyData> _roomCheckOutLVDataSource = new ObservableCollection<RoomCheckOutLVBodyData>();
        public ObservableCollection<RoomCheckOutBillFormatBodyData> _roomCheckOutBillFormatDataSource = new ObservableCollection<RoomCheckOutBillFormatBodyData>();
        public ObservableCollection<ChargesDeductionData> _chargesDeductionsDataSource = new ObservableCollection<ChargesDeductionData>();
        public List<RoomCheckOUTData> _groupCheckOutList = new List<RoomCheckOUTData>();
        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Clears the rooms and the voucher's figures of the check-in chosen before.
        /// </summary>
        public void ClearValues()
        {
            _roomCheckOutDataSource.Clear();
            _roomCheckOutModifyDataSource.Clear();
            _roomCheckOutLVDataSource.Clear();
            _roomCheckOutBillFormatDataSource.Clear();
            _chargesDeductionsDataSource.Clear();
            _headerData.RCIVoucherNo = string.Empty;
            _headerData.RoomRent = _headerData.Disc = _headerData.FinalDisc = _headerData.GuestCharge = 0.0m;
            _headerData.ST = _headerData.VAT = _headerData.LuxuryTax = _headerData.ServicesAmount = 0.0m;
            _headerData.TotalAmount = _headerData.AdvancePaid = _headerData.TotalReceipts = 0.0m;
            _headerData.Cash = _headerData.Card = _headerData.Refund = _headerData.Balance = 0.0m;
        }

        /// <summary>
        /// The voucher's rent, discounts, guest charges, taxes and services are the sums of the
        /// rooms ticked for check-out (all rooms when none is ticked).
        /// </summary>
        public void FillingOfVoucherDetails()
        {
            List<RoomCheckOutBodyData> rows = _roomCheckOutDataSource.Where(x => x.Select == 1).ToList();
            if (rows.Count == 0)
                rows = _roomCheckOutDataSource.ToList();
            _headerData.CheckIndays = rows.Sum(x => x.CheckIndays);
            _headerData.Disc = rows.Sum(x => x.Disc);
            _headerData.FinalDisc = rows.Sum(x => x.FinalDisc);
            _headerData.GuestCharge = rows.Sum(x => x.GuestCharge);
            _headerData.ST = rows.Sum(x => x.ST);
            _headerData.VAT = rows.Sum(x => x.VAT);
            _headerData.LuxuryTax = rows.Sum(x => x.LuxuryTax);
            _headerData.ServicesAmount = rows.Sum(x => x.ServicesAmount);
            _headerData.RoomRent = rows.Sum(x => x.RoomRent);
        }

        /// <summary>
        /// Fills the record, the customer, the payment and the rooms of a saved check-out from the
        /// voucher the database returned, for editing.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement result, bool modifyMode, bool editMode)
        {
            _editMode = editMode;
            _roomCheckOutDataSource.Clear();
            ListHelper lh = new ListHelper();
            XElement header = result.Descendants("HeaderData").FirstOrDefault();
            if (header != null)
            {
                _transId = (long?)header.Attribute("TransId") ?? 0;
                _headerData.Remarks = (string)header.Attribute("Remarks") ?? string.Empty;
                _headerData.CheckOutTime = (string)header.Attribute("LRNo") ?? _headerData.CheckOutTime;
                _headerData.CheckinTransId = (long?)header.Attribute("CheckinTransId") ?? 0;
            }
            XElement customer = result.Descendants("CustomerInfoData").FirstOrDefault();
            if (customer != null)
            {
                _headerData.Name = (string)customer.Attribute("Name") ?? string.Empty;
                _headerData.LastName = (string)customer.Attribute("LastName") ?? string.Empty;
                _headerData.Mobile = (string)customer.Attribute("Mobile") ?? string.Empty;
                _headerData.City = (string)customer.Attribute("City") ?? string.Empty;
                _headerData.Phone = (string)customer.Attribute("Phone") ?? string.Empty;
                _headerData.Email = (string)customer.Attribute("Email") ?? string.Empty;
            }
            XElement collection = result.Descendants("CollectionData").FirstOrDefault();
            if (collection != null)
            {
                _headerData.Cash = (decimal?)collection.Attribute("Cash") ?? 0m;
                _headerData.Card = (decimal?)collection.Attribute("Card") ?? 0m;
                _headerData.CardNo = (string)collection.Attribute("InstrumentNo") ?? string.Empty;
                _headerData.Payment = _headerData.Cash + _headerData.Card;
            }
            foreach (XElement room in result.Descendants("RoomCheckOutData"))
            {
                RoomCheckOutBodyData row = new RoomCheckOutBodyData(this);
                row.Room = lh.GetCommonMstDataByGivenList((string)room.Attribute("RoomId"), _roomsList) ?? new CommonMstData();
                row.CheckinTransId = (long?)room.Attribute("CheckinTransId") ?? 0;
                row.CheckInDate = (string)room.Attribute("CheckInDate") ?? string.Empty;
                row.CheckInTime = (string)room.Attribute("CheckInTime") ?? string.Empty;
                row.Grace = (int?)room.Attribute("Grace") ?? 0;
                row.CheckIndays = (int?)room.Attribute("Days") ?? 0;
                row.RoomRentPerDay = (decimal?)room.Attribute("RoomRentPerDay") ?? 0m;
                row.RoomRent = (decimal?)room.Attribute("RoomRent") ?? 0m;
                row.Disc = (decimal?)room.Attribute("Disc") ?? 0m;
                row.GuestCharge = (decimal?)room.Attribute("GuestCharge") ?? 0m;
                row.ST = (decimal?)room.Attribute("ST") ?? 0m;
                row.VAT = (decimal?)room.Attribute("VAT") ?? 0m;
                row.LuxuryTax = (decimal?)room.Attribute("LuxuryTax") ?? 0m;
                row.FinalDisc = (decimal?)room.Attribute("FinalDisc") ?? 0m;
                row.ServicesAmount = (decimal?)room.Attribute("ServicesAmount") ?? 0m;
                _roomCheckOutDataSource.Add(row);
            }
            if (_roomCheckOutDataSource.Count > 0)
            {
                _headerData.Room = _roomCheckOutDataSource[0].Room;
                if (_headerData.CheckinTransId == 0)
                    _headerData.CheckinTransId = _roomCheckOutDataSource[0].CheckinTransId;
            }
            FillingOfVoucherDetails();
        }

        /// <summary>
        /// The service tax rate of an ad hoc rent, from the slab in force on the check-in date.
        /// </summary>
        public decimal GetServiceTaxRatesForAdhoc(decimal roomRent, DateTime checkInDate)
        {
            return HotelStayHelper.GetRate(HotelStayHelper.GetTaxSlab(GetTaxesResult(), "ServiceTax", checkInDate, roomRent));
        }

        /// <summary>
        /// The luxury tax rate of an ad hoc rent; luxury tax applies only to check-ins before 1 July 2017.
        /// </summary>
        public decimal GetLuxuryTaxRatesForAdhoc(decimal roomRent, DateTime checkInDate)
        {
            if (checkInDate >= new DateTime(2017, 7, 1))
                return decimal.Zero;
            return HotelStayHelper.GetRate(HotelStayHelper.GetTaxSlab(GetTaxesResult(), "LuxuryTax", checkInDate, roomRent));
        }

        string GetTaxesResult()
        {
            return new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), new XElement("Taxes"), TransType.RetriveTaxRates.ToString());
        }

        List<RoomCheckOutBodyData> SelectedRows()
        {
            return _roomCheckOutDataSource.Where(x => x.Select == 1).ToList();
        }

        public XElement GetHeaderDataXElement()
        {
            return new XElement("Header", new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString ?? string.Empty),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("AccountId", _headerData.CustomerAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.IncomeAccount == null ? 0 : _headerData.IncomeAccount.BaseData.Id),
                new XAttribute("ExecutiveId", _headerData.Executive == null ? 0 : _headerData.Executive.Id),
                new XAttribute("RoomId", _headerData.Room.Id),
                new XAttribute("CheckinTransId", _headerData.CheckinTransId),
                new XAttribute("LRNo", _headerData.CheckOutTime ?? string.Empty),
                new XAttribute("LRDate", _headerData.CheckOutDate),
                new XAttribute("CreditBill", _headerData.CreditBill),
                new XAttribute("Remarks", _headerData.Remarks ?? string.Empty)));
        }

        public XElement GetCollectionDataXElement()
        {
            return new XElement("Collection", new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.BaseData.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.BaseData.Id),
                new XAttribute("Cash", _headerData.Cash),
                new XAttribute("Card", _headerData.Card),
                new XAttribute("Roundoff", _headerData.Roundoff),
                new XAttribute("BillDiscount", _headerData.Disc),
                new XAttribute("BillValue", _headerData.TotalAmount),
                new XAttribute("Refund", _headerData.Refund),
                new XAttribute("InstrumentNo", _headerData.CardNo ?? string.Empty),
                new XAttribute("Customer", _headerData.Name ?? string.Empty),
                new XAttribute("MobileNo", _headerData.Mobile ?? string.Empty)));
        }

        /// <summary>
        /// One credit ledger row per payment mode with a nonzero amount, against the customer.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit()
        {
            XElement XEle = new XElement("Ledger");
            if (_headerData.Cash != 0)
                new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                    _headerData.CustomerAccount.BaseData.Id, _headerData.CashAccount.BaseData.Id, 0.0m, _headerData.Cash, string.Empty, 0, 0.0m, 0.0m);
            if (_headerData.Card != 0)
                new VoucherDataHelper().AddLedgerDataXElement(XEle, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                    _headerData.CustomerAccount.BaseData.Id, _headerData.CardAccount.BaseData.Id, 0.0m, _headerData.Card, string.Empty, 0, 0.0m, 0.0m);
            return XEle;
        }

        /// <summary>
        /// The check-in stays pending while rooms of it are left to check out (their count).
        /// </summary>
        public XElement GetPendingDataXElement(int roomsLeft, long checkinTransId)
        {
            return new XElement("Pending", new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", _pendingId),
                new XAttribute("RefTransId", checkinTransId),
                new XAttribute("Balance", roomsLeft)));
        }

        public XElement GetCustomerInfoDataXElement()
        {
            return new XElement("CustomerInfo", new XElement("CustomerInfoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("Name", _headerData.Name ?? string.Empty),
                new XAttribute("LastName", _headerData.LastName ?? string.Empty),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("GenderId", _headerData.Gender == null ? 0 : _headerData.Gender.Id),
                new XAttribute("City", _headerData.City ?? string.Empty),
                new XAttribute("Pin", _headerData.Pin ?? string.Empty),
                new XAttribute("Phone", _headerData.Phone ?? string.Empty),
                new XAttribute("Mobile", _headerData.Mobile ?? string.Empty),
                new XAttribute("Email", _headerData.Email ?? string.Empty)));
        }

        public XElement GetSummaryDataXElement()
        {
            return new XElement("Summary", new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Gross", _headerData.RoomRent),
                new XAttribute("Disc", _headerData.Disc),
                new XAttribute("ServiceTax", _headerData.ST),
                new XAttribute("VAT", _headerData.VAT),
                new XAttribute("Charges", _headerData.Charges),
                new XAttribute("Deductions", _headerData.Deductions),
                new XAttribute("RoundoffTypeId", _headerData.RoundoffType == null ? 0 : _headerData.RoundoffType.Id),
                new XAttribute("Roundoff", _headerData.Roundoff),
                new XAttribute("Net", _headerData.TotalAmount)));
        }

        /// <summary>
        /// Each checked-out room's luxury tax and final discount.
        /// </summary>
        public XElement GetRoomOtherTaxesXElementRowWise()
        {
            XElement mainXEle = new XElement("RoomTaxes");
            int rNo = 0;
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(new XElement("RoomTaxesData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", ++rNo), new XAttribute("RoomId", data.Room.Id),
                    new XAttribute("LuxuryTaxRate", data.LuxuryTaxRate), new XAttribute("LuxuryTax", data.LuxuryTax), new XAttribute("LuxuryTaxPerDay", data.LuxuryTaxPerDay),
                    new XAttribute("FinalDiscPerDay", data.FinalDiscPerDay), new XAttribute("FinalDisc", data.FinalDisc), new XAttribute("FinalDiscRate", data.FinalDiscRate)));
            return mainXEle;
        }

        /// <summary>
        /// The rooms checked out: their check-in, days, rent, discounts, taxes and services.
        /// </summary>
        public XElement GetGroupCheckOUTDataXElementForDB()
        {
            XElement mainXEle = new XElement("RoomCheckOut");
            int rNo = 0;
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(new XElement("RoomCheckOutData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", ++rNo),
                    new XAttribute("RoomId", data.Room.Id), new XAttribute("RoomTypeId", data.RoomType.Id), new XAttribute("CheckinTransId", data.CheckinTransId),
                    new XAttribute("CheckInDate", data.CheckInDate ?? string.Empty), new XAttribute("CheckInTime", data.CheckInTime ?? string.Empty),
                    new XAttribute("CheckOutDate", _headerData.CheckOutDateAsString ?? string.Empty), new XAttribute("CheckOutTime", _headerData.CheckOutTime ?? string.Empty),
                    new XAttribute("Grace", data.Grace), new XAttribute("Days", data.CheckIndays), new XAttribute("RoomRentPerDay", data.RoomRentPerDay), new XAttribute("RoomRent", data.RoomRent),
                    new XAttribute("Disc", data.Disc), new XAttribute("GuestCharge", data.GuestCharge), new XAttribute("STRate", data.STRate), new XAttribute("ST", data.ST),
                    new XAttribute("VATRate", data.VATRate), new XAttribute("VAT", data.VAT), new XAttribute("LuxuryTax", data.LuxuryTax), new XAttribute("FinalDisc", data.FinalDisc),
                    new XAttribute("ServicesAmount", data.ServicesAmount)));
            return mainXEle;
        }

        /// <summary>
        /// The check-in of each room checked out; with a room transfer, the transfer's date and
        /// time the stay is billed from.
        /// </summary>
        public XElement GetCheckInDataXElementForGroupCheckin(bool isDateAndTimeExtraChargeExist)
        {
            XElement mainXEle = new XElement("RoomCheckIn");
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(new XElement("RoomCheckInData", new XAttribute("TransId", _transId), new XAttribute("CheckinTransId", data.CheckinTransId), new XAttribute("RoomId", data.Room.Id),
                    new XAttribute("IntermediateDate", isDateAndTimeExtraChargeExist ? data.IntermediateDate.ToString("yyyy-MM-dd") : string.Empty),
                    new XAttribute("IntermediateTime", isDateAndTimeExtraChargeExist ? data.IntermediateTime ?? string.Empty : string.Empty)));
            return mainXEle;
        }

        public XElement GetExtraPersonsAndBedsDataXElementForDB()
        {
            XElement mainXEle = new XElement("AutoFinanceReceiptsInstallments");
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(new VoucherDataHelper().GetAutoFinanceReceiptsInstallmentsDataXElement(_menuItemId, _transId, 0, string.Empty, data.OccupancyType.Id, data.RoomPlanning.Id, 0, string.Empty, data.ExtraPersons, data.EPCharges, data.ExtraBeds, data.EBCharges, 0L, data.ComplimentaryAmount, 0.0m, _headerData.CardNo, DateTime.Now, string.Empty, 0L, 0.0m, string.Empty));
            return mainXEle;
        }

        /// <summary>
        /// The room services billed with each room.
        /// </summary>
        public XElement GetRoomServiceDetailsForCheckOut()
        {
            XElement mainXEle = new XElement("RoomServices");
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(new XElement("RoomServicesData", new XAttribute("TransId", _transId), new XAttribute("RoomId", data.Room.Id), new XAttribute("CheckinTransId", data.CheckinTransId), new XAttribute("ServicesAmount", data.ServicesAmount)));
            return mainXEle;
        }

        /// <summary>
        /// The rooms checked out take the check-out's status.
        /// </summary>
        public XElement GetRoomStatusDataXElementForDB(long transId)
        {
            XElement mainXEle = new XElement("StatusHeader");
            foreach (RoomCheckOutBodyData data in SelectedRows())
                mainXEle.Add(RoomStatusData(transId, data.Room.Id, data.RoomType.Id));
            return mainXEle;
        }

        public XElement GetRoomStatusDataXElementForGroupCheckOutDB(long transId)
        {
            XElement mainXEle = new XElement("StatusHeader");
            foreach (RoomCheckOUTData data in _groupCheckOutList)
                mainXEle.Add(RoomStatusData(transId, data.Room.Id, data.RoomType == null ? 0 : data.RoomType.Id));
            return mainXEle;
        }

        XElement RoomStatusData(long transId, long roomId, long roomTypeId)
        {
            return new XElement("StatusHeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", transId), new XAttribute("Date", _headerData.CheckOutDate.ToString("yyyy-MM-dd")),
                new XAttribute("Name", _headerData.Name ?? string.Empty), new XAttribute("RoomId", roomId), new XAttribute("RoomTypeId", roomTypeId), new XAttribute("Status", _headerData.Status ?? string.Empty),
                new XAttribute("CheckInTime", _headerData.CheckOutTime ?? string.Empty), new XAttribute("CheckInDate", _headerData.CheckOutDate.ToString("yyyy-MM-dd")), new XAttribute("Days", 0), new XAttribute("ExtendedDays", 0));
        }

        /// <summary>
        /// Each room's bill value of a group check-out, tied to the check-out.
        /// </summary>
        public XElement GetRoomCollectionDataXElementForGroupCheckOutDB(long transId, List<RoomCheckOUTData> list)
        {
            XElement mainXEle = new XElement("RoomCollection", new XAttribute("TransId", transId));
            int rNo = 0;
            foreach (RoomCheckOUTData data in list)
                mainXEle.Add(new XElement("RoomCollectionData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", transId), new XAttribute("RNo", ++rNo), new XAttribute("RoomId", data.Room.Id),
                    new XAttribute("BillValue", data.TotalAmount), new XAttribute("Name", data.Name ?? string.Empty), new XAttribute("RoomTypeId", data.RoomType == null ? 0 : data.RoomType.Id), new XAttribute("KeyValue", transId), new XAttribute("Status", 0)));
            return mainXEle;
        }
    }
}
