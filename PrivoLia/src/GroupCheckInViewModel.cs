using PrivoLia.HotelManagementModel;
using System;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// The group check-in of the earlier screen: header, rows and the rows' tax slab look-ups.
    /// </summary>
    public class GroupCheckInViewModel
    {
        public GroupCheckInData _groupCheckInheaderdata;
        public GroupCheckInBodyData _bodyData;
        public ObservableCollection<GroupCheckInBodyData> _bodyDataSource = new ObservableCollection<GroupCheckInBodyData>();

        public GroupCheckInViewModel()
        {
            _groupCheckInheaderdata = new GroupCheckInData(this);
            _bodyData = new GroupCheckInBodyData(this);
        }

        /// <summary>
        /// Service tax slab of the rent after the per-day discount, on the check-in date; none:
        /// rate 0 and the income account.
        /// </summary>
        public void GetServiceTaxRates(GroupCheckInBodyData data, string taxesResult)
        {
            var slab = HotelStayHelper.GetTaxSlab(taxesResult, "ServiceTax", _groupCheckInheaderdata.CheckInDate, data.RoomRentPerDay - data.DiscPerDay);
            data.STRate = HotelStayHelper.GetRate(slab);
            data.STAccountId = HotelStayHelper.GetAccountId(slab, _groupCheckInheaderdata.IncomeAccount.BaseData.Id);
        }

        /// <summary>
        /// Luxury tax applies only to check-ins before 1 July 2017, on the per-day rent.
        /// </summary>
        public void GetLuxuryTaxRates(GroupCheckInBodyData data, string taxesResult)
        {
            var slab = _groupCheckInheaderdata.CheckInDate < new DateTime(2017, 7, 1) ? HotelStayHelper.GetTaxSlab(taxesResult, "LuxuryTax", _groupCheckInheaderdata.CheckInDate, data.RoomRentPerDay) : null;
            data.LuxuryTaxRate = HotelStayHelper.GetRate(slab);
            data.luxuryTaxAccountId = HotelStayHelper.GetAccountId(slab, _groupCheckInheaderdata.IncomeAccount.BaseData.Id);
        }
    }
}
