using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HotelManagementModel
{
    /// <summary>
    /// The group check-in: header, room rows and their footer, and the look-ups the rows ask for
    /// (room rates, free rooms, day count, service and luxury tax slabs), as the group
    /// reservation does them. AvailableRoomsList (free rooms, the room type id in Tag) and the
    /// room type list are filled by the screen.
    /// </summary>
    public class RoomGroupCheckInViewModel
    {
        public RoomGroupCheckInHeaderData _groupCheckInheaderdata;
        public RoomGroupCheckInBodydata _bodyData;
        public ObservableCollection<RoomGroupCheckInBodydata> _bodyDataSource;
        public RoomGroupCheckInFooterData _footerData;
        public ObservableCollection<RoomGroupCheckInFooterData> _footerDataSource;
        public List<RoomGroupCheckInBodydata> _groupCheckinList = new List<RoomGroupCheckInBodydata>();
        public List<RoomGroupCheckInBodydata> beforeEditingList = new List<RoomGroupCheckInBodydata>();
        public List<CommonMstData> _roomsList = new List<CommonMstData>();
        public List<CommonMstData> AvailableRoomsList = new List<CommonMstData>();
        public List<HotelRoomTypesMstData> RoomTypeList = new List<HotelRoomTypesMstData>();
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> CompanyList = new List<PartyMstData>();
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList;
        public int _menuItemId;
        public long _transId;
        private string _vs;
        private long _userId;
        private ListHelper lh = new ListHelper();

        public RoomGroupCheckInViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            _groupCheckInheaderdata = new RoomGroupCheckInHeaderData(this);
            _bodyData = new RoomGroupCheckInBodydata(this);
            _bodyDataSource = new ObservableCollection<RoomGroupCheckInBodydata>();
            _footerData = new RoomGroupCheckInFooterData(this);
            _footerDataSource = new ObservableCollection<RoomGroupCheckInFooterData>();
            _footerDataSource.Add(_footerData);
            CashAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.CashAccounts, MasterType.HeadBased);
            CardAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.BankAccounts, MasterType.HeadBased);
            IncomeAccountList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().IncomesAccountsGroup));
            CompanyList.AddRange(lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup));
        }

        /// <summary>
        /// Totals the room rows into the footer.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.RoomRentPerDay = _bodyDataSource.Sum(x => x.RoomRentPerDay);
            _footerData.RoomRent = _bodyDataSource.Sum(x => x.RoomRent);
            _footerData.DiscPerDay = _bodyDataSource.Sum(x => x.DiscPerDay);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.STPerDay = _bodyDataSource.Sum(x => x.STPerDay);
            _footerData.LuxuryTaxPerDay = _bodyDataSource.Sum(x => x.LuxuryTaxPerDay);
            _footerData.LuxuryTax = _bodyDataSource.Sum(x => x.LuxuryTax);
            _footerData.GuestCharge = _bodyDataSource.Sum(x => x.GuestCharge);
            _footerData.GuestChargePerDay = _bodyDataSource.Sum(x => x.GuestChargePerDay);
            _footerData.FinalDisc = _bodyDataSource.Sum(x => x.FinalDisc);
            _footerData.FinalDiscPerDay = _bodyDataSource.Sum(x => x.FinalDiscPerDay);
            _footerData.AmountBeforeTaxes = _bodyDataSource.Sum(x => x.AmountBeforeTaxes);
            _footerData.AmountBeforeTaxesPerDay = _bodyDataSource.Sum(x => x.AmountBeforeTaxesPerDay);
            _footerData.TotalAmountPerDay = _bodyDataSource.Sum(x => x.TotalAmountPerDay);
            _footerData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
            _footerData.Cash = _bodyDataSource.Sum(x => x.Cash);
            _footerData.Card = _bodyDataSource.Sum(x => x.Card);
            _footerData.EPCharges = _bodyDataSource.Sum(x => x.EPCharges);
            _footerData.EBCharges = _bodyDataSource.Sum(x => x.EBCharges);
            _footerData.ComplimentaryAmount = _bodyDataSource.Sum(x => x.ComplimentaryAmount);
            _footerData.RowCount = _bodyDataSource.Count(x => x.Room != null && x.Room.Id > 0);
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            _bodyDataSource.Add(new RoomGroupCheckInBodydata(this));
        }

        public int GetDaysByDateDiffAndTimeDiffForBody(DateTime checkOutDate, DateTime checkInDate, string checkOutTime, string checkInTime)
        {
            return HotelStayHelper.GetDays(checkOutDate, checkInDate, checkOutTime, checkInTime);
        }

        /// <summary>
        /// Each row with a room type gets the number of free rooms of that type.
        /// </summary>
        public void GetAvailNoofRoomsCount()
        {
            foreach (RoomGroupCheckInBodydata row in _bodyDataSource)
            {
                if (row.RoomType != null && row.RoomType.BaseData.Id > 0)
                    row.AvailNoofRooms = AvailableRoomsList.Count(x => x.Tag != null && x.Tag.ToString().Equals(row.RoomType.BaseData.Id.ToString()));
                else
                    row.AvailNoofRooms = 0;
            }
        }

        /// <summary>
        /// A row's rent from the room type's rates of the header's price list and the row's
        /// occupancy type, the latest EffectiveFrom first; none: rent and discount rate 0.
        /// </summary>
        public void AssignRoomRatesByRoomType(RoomGroupCheckInBodydata bodyData, HotelRoomTypesMstData roomType)
        {
            ProductRatesData rate = roomType.RatesDataSource == null ? null : roomType.RatesDataSource.Where(x => x.PriceList.Id.Equals(_groupCheckInheaderdata.PriceList.Id) && x.OccupancyTypes.Id.Equals(bodyData.OccupancyType.Id)).OrderByDescending(x => x.EffectiveFrom).FirstOrDefault();
            if (rate == null)
            {
                bodyData.RoomRentPerDay = 0.0m;
                bodyData.RoomRent = 0.0m;
                bodyData.DiscRate = 0.0m;
                bodyData.TotalAmount = 0.0m;
                return;
            }
            bodyData.RoomRentPerDay = rate.Rate;
            bodyData.RoomRent = _groupCheckInheaderdata.Days > 0 && rate.Rate > 0 ? _groupCheckInheaderdata.Days * rate.Rate : rate.Rate;
            bodyData.DiscRate = rate.DiscRate;
        }

        /// <summary>
        /// Service tax slab of the rent after the per-day discount, on the check-in date; none
        /// (or IGST): rate 0 and the income account.
        /// </summary>
        public void GetServiceTaxRates(RoomGroupCheckInBodydata data, string taxesResult)
        {
            var slab = _groupCheckInheaderdata.IsIGST ? null : HotelStayHelper.GetTaxSlab(taxesResult, "ServiceTax", _groupCheckInheaderdata.CheckInDate, data.RoomRentPerDay - data.DiscPerDay);
            data.STRate = HotelStayHelper.GetRate(slab);
            data.STAccountId = HotelStayHelper.GetAccountId(slab, _groupCheckInheaderdata.IncomeAccount.BaseData.Id);
        }

        /// <summary>
        /// Luxury tax applies only to check-ins before 1 July 2017, on the per-day rent.
        /// </summary>
        public void GetLuxuryTaxRates(RoomGroupCheckInBodydata data, string taxesResult)
        {
            var slab = _groupCheckInheaderdata.CheckInDate < new DateTime(2017, 7, 1) ? HotelStayHelper.GetTaxSlab(taxesResult, "LuxuryTax", _groupCheckInheaderdata.CheckInDate, data.RoomRentPerDay) : null;
            data.LuxuryTaxRate = HotelStayHelper.GetRate(slab);
            data.luxuryTaxAccountId = HotelStayHelper.GetAccountId(slab, _groupCheckInheaderdata.IncomeAccount.BaseData.Id);
        }
    

        #region Save XML (one room row; as the group reservation builds them)

        private int MId { get { return Convert.ToInt32(MenuItemId.RoomCheckInStatus); } }

        /// <summary>
        /// Voucher header of one room's check-in, as the group reservation's: WarehouseId holds the
        /// IGST flag, OrderVNoId the inclusive flag, LRNo and LRDate the check-out time and date,
        /// BEDAccountId the group TransId and Broker the full guest name.
        /// </summary>
        public XElement GetHeaderDataXElement(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("Header");
            var h = _groupCheckInheaderdata;
            XElement xEle = new XElement("HeaderData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("Date", h.Date.ToString("yyyy-MM-dd")), new XAttribute("DueDate", DateTime.Now), new XAttribute("BranchId", h.Branch.BaseData.Id), new XAttribute("LocationId", 0), new XAttribute("AccountId", 0), new XAttribute("ContraAccountId", 0), new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId", 0), new XAttribute("ExecutiveId", h.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("WarehouseId", Convert.ToInt32(h.IsIGST)), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("TaxTypeId", 0), new XAttribute("PriceListId", h.PriceList.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), new XAttribute("OrderVNoId", Convert.ToInt32(h.Inclusive)), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", string.Empty), new XAttribute("RefBillDate", DateTime.Now), new XAttribute("LRNo", h.CheckOutTime), new XAttribute("LRDate", h.CheckOutDateAsyyyyMMdd), new XAttribute("Remarks", h.Remarks ?? string.Empty), new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", 0), new XAttribute("ServiceTaxAccountId", data.STAccountId), new XAttribute("BEDAccountId", _transId), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", h.Name + " " + h.LastName), new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty), new XAttribute("Driver", string.Empty), new XAttribute("CurrencyId", 0), new XAttribute("ExchangeRateTypeId", 0), new XAttribute("ExchangeRate", 1), new XAttribute("BinId", 0), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        public XElement GetCheckInDataXElement(RoomGroupCheckInBodydata data, int Rno)
        {
            XElement mainXEle = new XElement("RoomCheckIn");
            var h = _groupCheckInheaderdata;
            int SingleOccupancy = 0;
            Int32.TryParse(h.SingleOccupancy, out SingleOccupancy);
            XElement xEle = new XElement("RoomCheckInData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("Date", h.DateAsString), new XAttribute("BranchId", h.Branch.BaseData.Id), new XAttribute("ExecutiveId", h.Executive.Id), new XAttribute("PriceListId", h.PriceList.Id), new XAttribute("AgentId", h.Agent.Id), new XAttribute("Name", h.Name), new XAttribute("LastName", h.LastName), new XAttribute("Age", h.Age), new XAttribute("GenderId", h.Gender.Id), new XAttribute("CompanyId", h.Company.BaseData.Id), new XAttribute("Address1", h.Address1), new XAttribute("Address2", h.Address2), new XAttribute("City", h.City), new XAttribute("Pin", h.Pin), new XAttribute("Phone", h.Phone), new XAttribute("Mobile", h.Mobile), new XAttribute("Email", h.Email), new XAttribute("ComingFrom", h.ComingFrom), new XAttribute("PurposeId", h.Purpose.Id), new XAttribute("IdProofId", h.IdProof.Id), new XAttribute("IdProofPath", h.ImagePath ?? string.Empty), new XAttribute("Gents", h.Gents), new XAttribute("Ladies", h.Ladies), new XAttribute("Children", h.Children), new XAttribute("TotalNumbers", h.TotalNumbers), new XAttribute("CheckInDate", h.CheckInDate.ToString("yyyy-MM-dd")), new XAttribute("CheckInTime", h.CheckInTime), new XAttribute("Days", h.Days), new XAttribute("RoomId", data.Room.Id), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("SingleOccupancy", SingleOccupancy), new XAttribute("RoomRent", data.RoomRent), new XAttribute("DiscRate", data.DiscRate), new XAttribute("Disc", data.Disc), new XAttribute("GuestCharge", data.GuestCharge), new XAttribute("TotalAmount", data.TotalAmount), new XAttribute("AdvanceAccountId", h.IncomeAccount.BaseData.Id), new XAttribute("AdvancePaid", data.AdvancePaid), new XAttribute("Balance", data.Balance), new XAttribute("ReservationNo", h.ResvNo ?? string.Empty), new XAttribute("Remarks", h.Remarks ?? string.Empty), new XAttribute("TaxClassId", 0), new XAttribute("VATRate", 0.0m), new XAttribute("VAT", data.VAT), new XAttribute("STRate", data.STRate), new XAttribute("ST", data.ST), new XAttribute("EffectiveCheckInDate", h.CheckInDate.ToString("yyyy-MM-dd")), new XAttribute("EffectiveCheckInTime", h.CheckInTime), new XAttribute("RoomRentPerDay", data.RoomRentPerDay), new XAttribute("DiscPerDay", data.DiscPerDay), new XAttribute("VATPerDay", data.VATPerDay), new XAttribute("STPerDay", data.STPerDay), new XAttribute("GuestChargePerDay", data.GuestChargePerDay), new XAttribute("TotalAmountPerDay", data.TotalAmountPerDay), new XAttribute("LuxuryTaxRate", data.LuxuryTaxRate), new XAttribute("LuxuryTaxPerDay", data.LuxuryTaxPerDay), new XAttribute("LuxuryTax", data.LuxuryTax), new XAttribute("FinalDiscRate", data.FinalDiscRate), new XAttribute("FinalDisc", data.FinalDisc), new XAttribute("FinalDiscPerDay", data.FinalDiscPerDay), new XAttribute("RNo", Rno), new XAttribute("EffectiveDays", h.Days));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        public XElement GetCustomerInfoDataXElement(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("CustomerInfo");
            var h = _groupCheckInheaderdata;
            XElement xEle = new XElement("CustomerInfoData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("RNo", 0), new XAttribute("Name", h.Name), new XAttribute("LastName", h.LastName), new XAttribute("Age", h.Age), new XAttribute("GenderId", h.Gender.Id), new XAttribute("CompanyId", h.Company.BaseData.Id), new XAttribute("Address1", h.Address1), new XAttribute("Address2", h.Address2), new XAttribute("City", h.City), new XAttribute("Pin", h.Pin), new XAttribute("Phone", h.Phone), new XAttribute("Mobile", h.Mobile), new XAttribute("Email", h.Email), new XAttribute("ComingFrom", h.ComingFrom), new XAttribute("PurposeId", h.Purpose.Id), new XAttribute("IdProofId", h.IdProof.Id), new XAttribute("IdProofPath", h.ImagePath ?? string.Empty));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        /// <summary>
        /// The group check-in keeps no list of additional guests, so this element stays empty.
        /// </summary>
        public XElement GetCustomerDetailsDataXElementForDB(RoomGroupCheckInBodydata data)
        {
            return new XElement("CustomerInfo");
        }

        public XElement GetExtraPersonsAndBedsDataXElementForDB(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("AutoFinanceReceiptsInstallments");
            XElement xEle = new VoucherDataHelper().GetAutoFinanceReceiptsInstallmentsDataXElement(MId, data.RoomTransId, 0, string.Empty, data.OccupancyType.Id, data.RoomPlanning.Id, 0, string.Empty, data.ExtraPersons, data.EPCharges, data.ExtraBeds, data.EBCharges, 0L, data.ComplimentaryAmount, 0.0m, _groupCheckInheaderdata.CardNo, DateTime.Now, _groupCheckInheaderdata.PickupDetails, 0L, 0.0m, string.Empty);
            mainXEle.Add(xEle);
            return mainXEle;
        }

        public XElement GetCollectionDataXElement(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("Collection");
            var h = _groupCheckInheaderdata;
            XElement xEle = new XElement("CollectionData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("CashAccountId", h.CashAccount.Id), new XAttribute("CardAccountId", h.CardAccount.Id), new XAttribute("VATAccountId", h.Company.BaseData.Id), new XAttribute("RoundoffAccountId", 0), new XAttribute("Cash", data.Cash), new XAttribute("Card", data.Card), new XAttribute("Roundoff", 0.0), new XAttribute("AfterRoundoff", data.ExtraPersons), new XAttribute("BillDiscount", data.Disc), new XAttribute("BillValue", data.AdvancePaid), new XAttribute("Refund", 0), new XAttribute("BillNo", string.Empty), new XAttribute("InstrumentNo", string.Empty), new XAttribute("InstrumentDetails", string.Empty), new XAttribute("Customer", h.Name), new XAttribute("MobileNo", h.Mobile), new XAttribute("Email", string.Empty), new XAttribute("DOB", string.Empty), new XAttribute("CreditVoucherAmount", 0.0m), new XAttribute("ExchangeAmount", 0.0m), new XAttribute("RedimValue", 0.0m), new XAttribute("LoyalityAccId", 0), new XAttribute("CouponAccId", 0), new XAttribute("CouponsAmount", 0.0m));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        /// <summary>
        /// A ledger line only for the row's cash or card amount that is not zero.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForCredit(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("Ledger");
            var h = _groupCheckInheaderdata;
            if (data.Cash != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(mainXEle, MId, data.RoomTransId, 1, h.DateAsString, h.Branch.BaseData.Id, h.Company.BaseData.Id, h.CashAccount.Id, 0.0m, data.Cash, string.Empty, 0, 0.0m, 0.0m);
            }
            if (data.Card != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(mainXEle, MId, data.RoomTransId, 1, h.DateAsString, h.Branch.BaseData.Id, h.Company.BaseData.Id, h.CardAccount.Id, 0.0m, data.Card, string.Empty, 0, 0.0m, 0.0m);
            }
            return mainXEle;
        }

        /// <summary>
        /// The row's service tax account (STAccountId) and luxury tax account (in VATAccountId).
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("BodyTaxAccounts");
            XElement xEle = new XElement("BodyTaxAccountsData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("RNo", 1), new XAttribute("VATAccountId", data.luxuryTaxAccountId), new XAttribute("CSTAccountId", 0), new XAttribute("STAccountId", data.STAccountId), new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        public XElement GetRoomStatusDataXElementForDB(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("StatusHeader");
            var h = _groupCheckInheaderdata;
            XElement xEle = new XElement("StatusHeaderData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("Date", h.Date.ToString("yyyy-MM-dd")), new XAttribute("Name", h.Name), new XAttribute("RoomId", data.Room.Id), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("Status", h.Status), new XAttribute("ReservationDate", h.CheckInDate.ToString("yyyy-MM-dd")), new XAttribute("CheckInTime", h.CheckInTime), new XAttribute("CheckInDate", h.CheckInDate.ToString("yyyy-MM-dd")), new XAttribute("Days", h.Days), new XAttribute("ExtendedDays", 0));
            mainXEle.Add(xEle);
            return mainXEle;
        }

        /// <summary>
        /// The room's charge row, as the other check-ins write it (KeyValue ties it to the
        /// check-in).
        /// </summary>
        public XElement GetRoomCollectionXElementNew(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("RoomCollection", new XAttribute("TransId", data.RoomTransId));
            mainXEle.Add(new XElement("RoomCollectionData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("RNo", 1), new XAttribute("RoomId", data.Room.Id), new XAttribute("BillValue", data.TotalAmount), new XAttribute("Name", _groupCheckInheaderdata.Name), new XAttribute("RoomTypeId", data.RoomType.BaseData.Id), new XAttribute("KeyValue", data.RoomTransId), new XAttribute("Status", 0)));
            return mainXEle;
        }

        /// <summary>
        /// The photo captured at the desk, saved against the room's check-in.
        /// </summary>
        public XElement GetCustomerCapturdPhotoInfoDataXElement(RoomGroupCheckInBodydata data)
        {
            XElement mainXEle = new XElement("CustomerPhoto");
            mainXEle.Add(new XElement("CustomerPhotoData", new XAttribute("MenuItemId", MId), new XAttribute("TransId", data.RoomTransId), new XAttribute("RNo", 0), new XAttribute("ImagePath", _groupCheckInheaderdata.CapturedImagePath ?? string.Empty)));
            return mainXEle;
        }

        /// <summary>
        /// The room transactions linked to the group TransId; the last grid row is never included.
        /// </summary>
        public XElement DeleteTransIdXEle()
        {
            XElement mainXEle = new XElement("TransId");
            int cnt = 0;
            foreach (var item in _bodyDataSource)
            {
                cnt++;
                if (cnt < _bodyDataSource.Count)
                {
                    mainXEle.Add(new XElement("TransIdData", new XAttribute("GCITransId", _transId), new XAttribute("RCITransId", item.RoomTransId)));
                }
            }
            return mainXEle;
        }

        #endregion
    }
}
