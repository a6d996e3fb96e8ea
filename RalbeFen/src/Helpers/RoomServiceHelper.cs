/*
 * Loads hotel room master data and room voucher numbers by sending small XML request elements,
 * with a stored-procedure name and a transaction-type string, to
 * DataConnHelper.GetResultFromDataBase, then parsing the returned XML into data models. Each
 * method builds its own request and returns an empty list, or zero, when the result string is null
 * or empty. GetFilteredRooms also calls GetFilteredRoomsList to remove rooms already on that list.
 * GetRoomTypeList resolves rate and tax ids against LoginUserSession._LoginMstDataList, so that
 * session list has to be filled before it is called.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Helpers
{
    public class RoomServiceHelper
    {
        ConfigurationHelper ch;
        /// <summary>
        /// Every query in this class goes through this helper, which the constructor creates once
        /// per instance.
        /// </summary>
        private TalleTor.Helpers.DataConnHelper dch;
        public RoomServiceHelper()
        {
            ch = new ConfigurationHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
        }

        /// <summary>
        /// Builds one HotelRoomTypesMstData per returned element and attaches the rate and tax rows
        /// nested under it.
        /// </summary>
        public List<HotelRoomTypesMstData> GetRoomTypeList()
        {
            List<HotelRoomTypesMstData> roomTypeLst = new List<HotelRoomTypesMstData>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Room_Type))
                                 ));
            // The request asks FETCHMST for master rows whose TypeId is Room_Type.
            string result = dch.GetResultFromDataBase(SPName.FETCHMST.ToString(), srcXEle, TransType.GETMSTDATA.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement priceXEle = XElement.Parse(result);
                foreach (XElement item in priceXEle.Elements())
                {
                    var dataModel = new HotelRoomTypesMstData();
                    // Each attribute is read through .Value, so a missing attribute throws
                    // NullReferenceException, and text that does not convert throws from Convert.
                    dataModel.BaseData.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                    dataModel.BaseData.Name = item.Attribute("Name").Value;
                    dataModel.BaseData.ParentId = Convert.ToInt64(item.Attribute("ParentId").Value);
                    dataModel.BaseData.Code = item.Attribute("Code").Value;
                    dataModel.BaseData.Description = item.Attribute("Description").Value;
                    dataModel.BaseData.Inactive = Convert.ToInt32(item.Attribute("Inactive").Value);
                    dataModel.BaseData.GroupId = Convert.ToInt32(item.Attribute("GroupId").Value);

                    // Only child elements named Rates or Taxes are read; children with any other
                    // name are ignored.
                    if (item.HasElements)
                    {
                        foreach (XElement subXEle in item.Elements())
                        {
                            if (subXEle.Name.ToString() == "Rates")
                            {
                                foreach (XElement rateXEle in subXEle.Elements())
                                {
                                    var ratesData = new ProductRatesData();
                                    ratesData.MstId = Convert.ToInt64(rateXEle.Attribute("MstId").Value);
                                    // Takes the first session master entry whose Id equals
                                    // PriceListId; when none matches, ToList()[0] throws
                                    // ArgumentOutOfRangeException and the whole call fails.
                                    ratesData.PriceList = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals
                                                            (Convert.ToInt64(rateXEle.Attribute("PriceListId").Value))).ToList()[0];
                                    ratesData.EffectiveFrom = Convert.ToDateTime(rateXEle.Attribute("EffectiveFrom").Value);
                                    // UnitId is looked up in the same session list as the price
                                    // list, so the occupancy type must also be present there.
                                    ratesData.OccupancyTypes = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals
                                                            (Convert.ToInt64(rateXEle.Attribute("UnitId").Value))).ToList()[0];
                                    ratesData.Rate = Convert.ToDecimal(rateXEle.Attribute("Rate").Value);
                                    ratesData.MRP = Convert.ToDecimal(rateXEle.Attribute("MRP").Value);
                                    ratesData.DiscRate = Convert.ToDecimal(rateXEle.Attribute("DiscRate").Value);
                                    ratesData.Disc = Convert.ToDecimal(rateXEle.Attribute("Disc").Value);
                                    dataModel.RatesDataSource.Add(ratesData);
                                }
                            }
                            if (subXEle.Name.ToString() == "Taxes")
                            {
                                foreach (XElement taxesXEle in subXEle.Elements())
                                {
                                    var taxesData = new ProductTaxesData();
                                    taxesData.MstId = Convert.ToInt64(taxesXEle.Attribute("MstId").Value);
                                    // TaxClassId and TaxRateId are both resolved against the
                                    // session list, with the same first-match rule and the same
                                    // exception when nothing matches.
                                    taxesData.TaxClass = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals
                                                            (Convert.ToInt64(taxesXEle.Attribute("TaxClassId").Value))).ToList()[0];
                                    taxesData.EffectiveFrom = Convert.ToDateTime(taxesXEle.Attribute("EffectiveFrom").Value);
                                    taxesData.TaxRate = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals
                                                            (Convert.ToInt64(taxesXEle.Attribute("TaxRateId").Value))).ToList()[0];
                                    dataModel.TaxesDataSource.Add(taxesData);
                                }
                            }
                        }

                    }
                    // A room type with no Rates or Taxes children is still added, with its two
                    // lists left as the model created them.
                    roomTypeLst.Add(dataModel);
                }
            }
            return roomTypeLst;
        }

        /// <summary>
        /// Returns the TransId of the last element in the result, because each pass of the loop
        /// overwrites it; for rows with TransId 15 and then 22 it returns 22, and with no rows it
        /// returns 0.
        /// </summary>
        public long GetTransId(int menuItemId, string vs, int vn)
        {
            long transId = 0;
            XElement srcXEle = new XElement("Voucher",
                                    new XElement("VoucherData",
                                    new XAttribute("MenuItemId", menuItemId),
                                   new XAttribute("VS", vs),
                               new XAttribute("VN", vn)
                                 ));
            var result = dch.GetResultFromDataBase(SPName.FETCHVOUCHER.ToString(), srcXEle, TransType.GETVOUCHERTRANSID.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                foreach (XElement item in roomXEle.Elements())
                {
                    transId = Convert.ToInt64(item.Attribute("TransId").Value);
                }
            }
            return transId;
        }

        /// <summary>
        /// Reads the room items through the GETALLCHECKINVOUCHER query and returns only the active
        /// rooms that are not in group 1.
        /// </summary>
        public List<CommonMstData> GetAllRoomsDataList()
        {
            List<CommonMstData> roomLst = new List<CommonMstData>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Room_Items))
                                 ));
            var result = dch.GetResultFromDataBase(SPName.FETCHVOUCHER.ToString(), srcXEle, TransType.GETALLCHECKINVOUCHER.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                // A row with Inactive 0 and GroupId 2 is kept, while Inactive 1, or GroupId 1,
                // drops it; both attributes must be present and numeric or the filter throws.
                var transLst = roomXEle.Elements().Where(x => Convert.ToInt32(x.Attribute("Inactive").Value) != 1 && !(Convert.ToInt32(x.Attribute("GroupId").Value) == 1)).ToList();

                if (transLst != null && transLst.Count > 0)
                {
                    // The query is deferred, so the attributes are converted only when ToList
                    // runs, and a bad value throws there.
                    var lstRes = from t in transLst
                                 select new CommonMstData
                                 {
                                     Name = t.Attribute("Name").Value,
                                     Id = Convert.ToInt64(t.Attribute("MstId").Value),
                                     TypeId = Convert.ToInt32(t.Attribute("TypeId").Value),
                                     ParentId = Convert.ToInt64(t.Attribute("ParentId").Value),
                                     Code = t.Attribute("Code").Value,
                                     Description = t.Attribute("Description").Value,
                                     Inactive = Convert.ToInt32(t.Attribute("Inactive").Value),
                                     GroupId = Convert.ToInt32(t.Attribute("GroupId").Value)
                                 };
                    if (lstRes != null)
                    {
                        roomLst = lstRes.ToList();
                    }
                }

            }
            return roomLst;
        }

        /// <summary>
        /// Collects the voucher numbers returned for the RoomCheckin menu item.
        /// </summary>
        public List<string> GetAllCheckInVouchersList()
        {
            List<string> voucherList = new List<string>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RoomCheckin))
                                 ));
            var result = dch.GetResultFromDataBase(SPName.FETCHVOUCHER.ToString(), srcXEle, TransType.GETCHECKINVOUCHERNOS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                var arrData = new List<string>();
                foreach (var item in roomXEle.Elements())
                {
                    // Rows without a VoucherNo attribute are skipped instead of failing.
                    if (item.Attribute("VoucherNo") != null)
                    {
                        string voucherNo = item.Attribute("VoucherNo").Value;
                        arrData.Add(voucherNo);
                    }
                }
                // Distinct drops repeated numbers, so a voucher that comes back on several rows is
                // listed once.
                voucherList = arrData.Distinct().ToList();
            }
            return voucherList;
        }

        /// <summary>
        /// Same shape as GetAllCheckInVouchersList, but the request uses a Room root, adds
        /// PendingTypeId Checkin and goes to FETCHROOMCHECKINOUT.
        /// </summary>
        public List<string> GetAllReceivablesVouchersList()
        {
            List<string> voucherList = new List<string>();
            XElement srcXEle = new XElement("Room",
                                    new XElement("RoomData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Pending_ReceivableBills)),
                                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Checkin)))
                                 );
            var result = dch.GetResultFromDataBase(SPName.FETCHROOMCHECKINOUT.ToString(), srcXEle, TransType.GETRECEIVABLESVOUCHERNOS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                var arrData = new List<string>();
                foreach (var item in roomXEle.Elements())
                {
                    if (item.Attribute("VoucherNo") != null)
                    {
                        string voucherNo = item.Attribute("VoucherNo").Value;
                        arrData.Add(voucherNo);
                    }
                }
                voucherList = arrData.Distinct().ToList();
            }
            return voucherList;
        }

        /// <summary>
        /// Returns the active rooms, outside group 1, whose id is not among the RoomIds that
        /// GetFilteredRoomsList returns for menuItemId, sorted by name.
        /// </summary>
        public List<CommonMstData> GetFilteredRooms(int menuItemId)
        {
            List<CommonMstData> dataLst = new List<CommonMstData>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Room_Items))
                                 ));
            var result = dch.GetResultFromDataBase(SPName.FETCHVOUCHER.ToString(), srcXEle, TransType.GETALLCHECKINVOUCHER.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                // Fetched once before the loop, so the room list and the exclusion list cost one
                // database call each.
                var checkedInLst = GetFilteredRoomsList(menuItemId);
                foreach (XElement xele in roomXEle.Elements())
                {
                    // A room is left out when any listed entry has its MstId; with rooms 5, 6 and
                    // 7 and a listed RoomId of 6, only 5 and 7 remain.
                    var data = checkedInLst.Where(x => x.Room.Id.Equals(Convert.ToInt64(xele.Attribute("MstId").Value))).ToList<RoomCheckINData>();
                    if (data != null && data.Count == 0)
                    {
                        // Uses the same Inactive and GroupId test as GetAllRoomsDataList.
                        if (Convert.ToInt32(xele.Attribute("Inactive").Value) != 1 && !(Convert.ToInt32(xele.Attribute("GroupId").Value) == 1))
                        {

                            // Unlike GetAllRoomsDataList, TypeId and GroupId are not set on these
                            // objects.
                            var commonData = new CommonMstData();
                            commonData.Name = xele.Attribute("Name").Value;
                            commonData.Id = Convert.ToInt64(xele.Attribute("MstId").Value);
                            commonData.Code = xele.Attribute("Code").Value;
                            commonData.Description = xele.Attribute("Description").Value;
                            commonData.Inactive = Convert.ToInt32(xele.Attribute("Inactive").Value);
                            commonData.ParentId = Convert.ToInt64(xele.Attribute("ParentId").Value);
                            dataLst.Add(commonData);
                        }
                    }
                }
            }
            // Sorting runs even when nothing came back, so the method then returns an empty list.
            dataLst = dataLst.OrderBy(x => x.Name).ToList();
            return dataLst;
        }

        /// <summary>
        /// Returns one RoomCheckINData per returned row, with only Room.Id filled in from RoomId.
        /// </summary>
        public List<RoomCheckINData> GetFilteredRoomsList(int menuItemId)
        {
            List<RoomCheckINData> dataLst = new List<RoomCheckINData>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("MenuItemId", menuItemId)));
            var result = dch.GetResultFromDataBase(SPName.FETCHVOUCHER.ToString(), srcXEle, TransType.GETROOMCHECKINLST.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                foreach (XElement xele in roomXEle.Elements())
                {
                    // The view model is built with zero and empty arguments, because callers here
                    // only read the room id.
                    var responseData = new RoomCheckINData(new RoomCheckINViewModel(0, 0, string.Empty, 0));
                    responseData.Room.Id = Convert.ToInt64(xele.Attribute("RoomId").Value);
                    dataLst.Add(responseData);
                }
            }
            return dataLst;
        }

        /// <summary>
        /// Passes typeId straight into the request to FETCHAVAILABLEYIELDS and returns one entry
        /// per returned element.
        /// </summary>
        public List<CommonMstData> GetAvailableRoomsList(int typeId)
        {
            List<CommonMstData> dataLst = new List<CommonMstData>();
            XElement srcXEle = new XElement("Mst",
                                    new XElement("MstData",
                                    new XAttribute("TypeId", typeId)));
            var result = dch.GetResultFromDataBase(SPName.FETCHAVAILABLEYIELDS.ToString(), srcXEle, TransType.GETAVAILABLEYIELDS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomXEle = XElement.Parse(result);
                foreach (XElement xele in roomXEle.Elements())
                {
                    // A new ListHelper converts each element into the common master fields.
                    CommonMstData responseData = new ListHelper().GetCommonMstData(xele);
                    // RoomTypeId is stored as text in Tag only when the attribute exists;
                    // otherwise Tag keeps whatever GetCommonMstData set.
                    if (xele.Attribute("RoomTypeId") != null)
                        responseData.Tag = xele.Attribute("RoomTypeId").Value;
                    dataLst.Add(responseData);
                }
            }
            return dataLst;
        }

    }
}
