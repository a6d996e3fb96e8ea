using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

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
    }
}
