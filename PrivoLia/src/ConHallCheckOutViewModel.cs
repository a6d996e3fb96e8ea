using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia.HotelManagementModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The conference hall check-out: its record, the halls checked out (and, on the modify
    /// screen, their editable rows), each hall's days and the voucher's totals of the halls.
    /// </summary>
    public class ConHallCheckOutViewModel
    {
        public ConHallCheckOutData _headerData;
        public ObservableCollection<ConHallCheckOutBodyData> _roomCheckOutDataSource = new ObservableCollection<ConHallCheckOutBodyData>();
        public ObservableCollection<ConHallCheckOutBodyDataModify> _roomCheckOutModifyDataSource = new ObservableCollection<ConHallCheckOutBodyDataModify>();
        public ListHelper lh = new ListHelper();
        public bool _editMode;
        public bool _isEditModeFilling;
        public int _menuItemId;
        public long _transId;
        public long _pendingId;
        public long _transferNewCheckOutTransId;
        public long _transferNewCheckInTransId;
        public ConHallCheckOutData _summaryData;
        public Dictionary<long, long> _roomAndTransIdList = new Dictionary<long, long>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AllRoomsList = new List<CommonMstData>();
        public List<CommonMstData> _roomTypeList = new List<CommonMstData>();
        public List<HotelRoomTypesMstData> RoomTypeList = new List<HotelRoomTypesMstData>();
        public List<string> CheckInVoucherList = new List<string>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> CardAccountList = new List<PartyMstData>();
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        public List<PartyMstData> CustomerAccountList = new List<PartyMstData>();
        public List<CommonMstData> GenderList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> TaxClassList;
        private string _vs;
        private long _userId;

        public ConHallCheckOutViewModel(int menuItemId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;
            _headerData = new ConHallCheckOutData(this);
            _summaryData = _headerData;
            GenderList = lh.GetCommonMstDataList(MstTypeId.Sex);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
            CustomerAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
        }

        /// <summary>
        /// Clears the halls and the voucher's figures of the check-in chosen before.
        /// </summary>
        public void ClearValues()
        {
            _roomCheckOutDataSource.Clear();
            _roomCheckOutModifyDataSource.Clear();
            _headerData.RCIVoucherNo = string.Empty;
            _headerData.RoomRent = 0.0m;
            _headerData.Disc = 0.0m;
            _headerData.FinalDisc = 0.0m;
            _headerData.ST = 0.0m;
            _headerData.VAT = 0.0m;
            _headerData.LuxuryTax = 0.0m;
            _headerData.TotalAmount = 0.0m;
            _headerData.AdvancePaid = 0.0m;
            _headerData.Cash = 0.0m;
            _headerData.Card = 0.0m;
            _headerData.Refund = 0.0m;
            _headerData.Balance = 0.0m;
        }

        /// <summary>
        /// Each hall's days from its check-in to the check-out, with its grace minutes.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody()
        {
            foreach (ConHallCheckOutBodyData row in _roomCheckOutDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
            foreach (ConHallCheckOutBodyDataModify row in _roomCheckOutModifyDataSource)
                row.CheckIndays = HotelStayHelper.GetDaysWithGrace(_headerData.CheckOutDate, _headerData.CheckOutTime, row.CheckInDate, row.CheckInTime, row.Grace);
        }

        /// <summary>
        /// The voucher's rent, discounts, taxes and total are the sums of the halls'.
        /// </summary>
        public void FillingOfVoucherDetails()
        {
            _headerData.RoomRent = _roomCheckOutDataSource.Sum(x => x.RoomRent);
            _headerData.Disc = _roomCheckOutDataSource.Sum(x => x.Disc);
            _headerData.FinalDisc = _roomCheckOutDataSource.Sum(x => x.FinalDisc);
            _headerData.ST = _roomCheckOutDataSource.Sum(x => x.ST);
            _headerData.VAT = _roomCheckOutDataSource.Sum(x => x.VAT);
            _headerData.LuxuryTax = _roomCheckOutDataSource.Sum(x => x.LuxuryTax);
            _headerData.TotalAmount = _roomCheckOutDataSource.Sum(x => x.TotalAmount);
        }

        /// <summary>
        /// Fills the record, the customer, the payment and the halls of a saved check-out from the
        /// voucher the database returned, for editing.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoAtModifyMode(XElement result, bool modifyMode, bool editMode)
        {
            _editMode = editMode;
            _roomCheckOutModifyDataSource.Clear();
            XElement header = result.Descendants("HeaderData").FirstOrDefault();
            if (header != null)
            {
                _transId = (long?)header.Attribute("TransId") ?? 0;
                _headerData.Remarks = (string)header.Attribute("Remarks") ?? string.Empty;
                _headerData.CheckOutTime = (string)header.Attribute("LRNo") ?? _headerData.CheckOutTime;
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
            foreach (XElement room in result.Descendants("RoomData"))
            {
                ConHallCheckOutBodyDataModify row = new ConHallCheckOutBodyDataModify(this);
                row.Room = lh.GetCommonMstDataByGivenList((string)room.Attribute("RoomId"), _roomsList);
                row.CheckinTransId = (long?)room.Attribute("CheckinTransId") ?? 0;
                row.RCIVoucherNo = (string)room.Attribute("RCIVoucherNo") ?? string.Empty;
                row.CheckInDate = (string)room.Attribute("CheckInDate") ?? string.Empty;
                row.CheckInTime = (string)room.Attribute("CheckInTime") ?? string.Empty;
                row.Grace = (int?)room.Attribute("Grace") ?? 0;
                row.RoomRent = (decimal?)room.Attribute("RoomRent") ?? 0m;
                row.Disc = (decimal?)room.Attribute("Disc") ?? 0m;
                row.ST = (decimal?)room.Attribute("ST") ?? 0m;
                row.VAT = (decimal?)room.Attribute("VAT") ?? 0m;
                row.LuxuryTax = (decimal?)room.Attribute("LuxuryTax") ?? 0m;
                row.FinalDisc = (decimal?)room.Attribute("FinalDisc") ?? 0m;
                row.TotalAmount = (decimal?)room.Attribute("TotalAmount") ?? 0m;
                row.AdvancePaid = (decimal?)room.Attribute("AdvancePaid") ?? 0m;
                _roomCheckOutModifyDataSource.Add(row);
            }
            if (_roomCheckOutModifyDataSource.Count > 0)
            {
                _headerData.Room = _roomCheckOutModifyDataSource[0].Room;
                _headerData.CheckinTransId = _roomCheckOutModifyDataSource[0].CheckinTransId;
                _headerData.RCIVoucherNo = _roomCheckOutModifyDataSource[0].RCIVoucherNo;
            }
        }

        /// <summary>
        /// The voucher's rent, discounts, taxes, advance and total are the sums of the edited halls'.
        /// </summary>
        public void FillingOfVoucherDetailsAtModifyMode()
        {
            _headerData.RoomRent = _roomCheckOutModifyDataSource.Sum(x => x.RoomRent);
            _headerData.Disc = _roomCheckOutModifyDataSource.Sum(x => x.Disc);
            _headerData.FinalDisc = _roomCheckOutModifyDataSource.Sum(x => x.FinalDisc);
            _headerData.ST = _roomCheckOutModifyDataSource.Sum(x => x.ST);
            _headerData.VAT = _roomCheckOutModifyDataSource.Sum(x => x.VAT);
            _headerData.LuxuryTax = _roomCheckOutModifyDataSource.Sum(x => x.LuxuryTax);
            _headerData.TotalAmount = _roomCheckOutModifyDataSource.Sum(x => x.TotalAmount);
            _headerData.AdvancePaid = _roomCheckOutModifyDataSource.Sum(x => x.AdvancePaid);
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
    }
}
