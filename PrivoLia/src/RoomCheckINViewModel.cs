using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The room check-in: the check-in record and the lookups its rows ask for (the room's floor,
    /// the service and luxury tax rates from the tax slabs).
    /// </summary>
    public class RoomCheckINViewModel
    {
        public RoomCheckINData _headerData;
        public int _menuItemId;
        public long _transId;
        string _vs;
        long _userId;

        public RoomCheckINViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;
            _headerData = new RoomCheckINData(this);
        }

        /// <summary>
        /// Fills the floor fields of the check-in from the chosen room; a room without a floor
        /// clears them.
        /// </summary>
        public void GetRoomFloorData()
        {
            _headerData.Floor = string.Empty;
            _headerData.FloorCode = string.Empty;
            _headerData.FloorDescription = string.Empty;
            if (_headerData.Room == null || _headerData.Room.Id <= 0)
                return;
            XElement XEle = new XElement("Data", new XAttribute("RoomId", _headerData.Room.Id));
            string res = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), XEle, TransType.GetFloorDataByRoomId.ToString());
            if (string.IsNullOrEmpty(res))
                return;
            XElement row = XElement.Parse(res).Elements().FirstOrDefault();
            if (row == null)
                return;
            if (row.Attribute("Floor") != null) _headerData.Floor = row.Attribute("Floor").Value;
            if (row.Attribute("FloorCode") != null) _headerData.FloorCode = row.Attribute("FloorCode").Value;
            if (row.Attribute("FloorDescription") != null) _headerData.FloorDescription = row.Attribute("FloorDescription").Value;
        }

        /// <summary>
        /// Luxury tax applies only to check-ins before 1 July 2017. The slab is the highest
        /// FromValue not above the per-day rent, among the slabs in force on the check-in date;
        /// among slabs of that FromValue the latest EffectiveFrom wins. No slab: rate 0 and the
        /// income account.
        /// </summary>
        public void GetLuxuryTaxRates()
        {
            XElement slab = null;
            if (_headerData.CheckInDate < Convert.ToDateTime("01-07-2017"))
                slab = GetTaxSlab("LuxuryTax", _headerData.RoomRentPerDay);
            _headerData.LuxuryTaxRate = slab != null ? Convert.ToDecimal(slab.Attribute("TaxRate").Value) : 0.0m;
            _headerData.luxuryTaxAccountId = GetTaxAccountId(slab);
        }

        /// <summary>
        /// The same slab rules as the luxury tax, at any check-in date, matched against the
        /// per-day rent after the per-day discount.
        /// </summary>
        public void GetServiceTaxRates()
        {
            XElement slab = GetTaxSlab("ServiceTax", _headerData.RoomRentPerDay - _headerData.DiscPerDay);
            _headerData.STRate = slab != null ? Convert.ToDecimal(slab.Attribute("TaxRate").Value) : 0.0m;
            _headerData.STAccountId = GetTaxAccountId(slab);
        }

        XElement GetTaxSlab(string taxType, decimal value)
        {
            XElement XEle = new XElement("Taxes");
            string res = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetData.ToString(), XEle, TransType.RetriveTaxRates.ToString());
            if (string.IsNullOrEmpty(res))
                return null;
            List<XElement> filteredList = XElement.Parse(res).Elements().Where(x => x.Attribute("TaxType").Value.Equals(taxType) && Convert.ToDateTime(x.Attribute("EffectiveFrom").Value) <= _headerData.CheckInDate.Date).ToList();
            XElement maxValueXEle = filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value) <= value).OrderByDescending(x => Convert.ToDecimal(x.Attribute("FromValue").Value)).FirstOrDefault();
            if (maxValueXEle == null)
                return null;
            return filteredList.Where(x => Convert.ToDecimal(x.Attribute("FromValue").Value).Equals(Convert.ToDecimal(maxValueXEle.Attribute("FromValue").Value))).OrderByDescending(x => Convert.ToDateTime(x.Attribute("EffectiveFrom").Value)).First();
        }

        /// <summary>
        /// A slab's own account when it has one (TaxAccountId above 0), else the income account.
        /// </summary>
        long GetTaxAccountId(XElement slab)
        {
            if (slab != null && Convert.ToInt64(slab.Attribute("TaxAccountId").Value) > 0)
                return Convert.ToInt64(slab.Attribute("TaxAccountId").Value);
            return _headerData.IncomeAccount.BaseData.Id;
        }
    }
}
