/*
 * Gathers lookup helpers of the partial ListHelper class. They turn enum values into display lists
 * and descriptions, read a grace period from an XML file beside the executable, convert
 * hour:minute text to minutes, format amounts by the session's amount settings, and fetch server
 * date, party and product data as XML strings from dch.GetResultFromDataBase. The database helpers
 * build an XElement request, pass it with a stored procedure name and a transaction type to dch,
 * then parse the returned string back into objects. Amount formatting reads
 * LoginUserSession._amountDecimalPlaces and _amountFormat, so these must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using PrivoLia.Helpers;
using System.ComponentModel;
using System.IO;
using System.Xml.XPath;
using System.Windows.Media;
using System.Globalization;


namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Expands a combined ModuleType value into the names of the modules it covers, in a fixed
        /// order: the base module first, then Accounting before Finance. For example,
        /// HotelRoomsRestaurantFinance gives Hotel Rooms, Restaurant, Finance. A value that matches
        /// no case returns an empty list, never null.
        /// </summary>
        public List<string> GetModuleList(int value)
        {
           

            List<string> moduleList = new List<string>();

            switch (value)
            {
                // These two cases fill the list through SetModuleList rather than Add, so whatever
                // that method does to the list applies only to them.
                case (int)ModuleType.Accounting:
                    SetModuleList(moduleList, "Accounting");
                    break;
                case (int)ModuleType.AccountingFinance:
                    SetModuleList(moduleList, "Accounting");
                    SetModuleList(moduleList, "Finance");

                    break;
                case (int)ModuleType.Retail:
                    moduleList.Add("Retail");
                    break;
                case (int)ModuleType.RetailFinance:
                    moduleList.Add("Retail"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.Education:
                    moduleList.Add("Education");
                    break;
                case (int)ModuleType.EducationAccounting:
                    moduleList.Add("Education"); moduleList.Add("Accounting");
                    break;
                case (int)ModuleType.EducationFinance:
                    moduleList.Add("Education"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.EducationAccountingFinance:
                    moduleList.Add("Education");
                    moduleList.Add("Accounting"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.AutoShowroom:
                    moduleList.Add("Auto Showroom");
                    break;
                case (int)ModuleType.AutoShowroomFinance:
                    moduleList.Add("Auto Showroom"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.AutoService:
                    moduleList.Add("Auto Service");
                    break;
                case (int)ModuleType.AutoServiceAccounting:
                    moduleList.Add("Auto Service"); moduleList.Add("Accounting");
                    break;
                case (int)ModuleType.AutoServiceFinance:
                    moduleList.Add("Auto Service"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.AutoServiceAccountingFinance:
                    moduleList.Add("Auto Service");
                    moduleList.Add("Accounting"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.AutoShowroomAutoService:
                    moduleList.Add("Auto Showroom"); moduleList.Add("Auto Service");
                    break;
                case (int)ModuleType.AutoShowroomAutoServiceAccounting:
                    moduleList.Add("Auto Showroom"); moduleList.Add("Auto Service");
                    moduleList.Add("Accounting"); 
                    break;
                case (int)ModuleType.AutoShowroomAutoServiceFinance:
                    moduleList.Add("Auto Showroom"); moduleList.Add("Auto Service");
                    moduleList.Add("Finance"); 
                    break;

                case (int)ModuleType.AutoShowroomAutoServiceAccountingFinance:
                      moduleList.Add("Auto Showroom"); moduleList.Add("Auto Service");
                    moduleList.Add("Accounting");moduleList.Add("Finance");  
                    break;
                case (int)ModuleType.HotelRooms:
                    moduleList.Add("Hotel Rooms");
                    break;
                case (int)ModuleType.HotelRoomsAccounting:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Accounting");
                    break;
                case (int)ModuleType.HotelRoomsFinance:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.HotelRoomsAccountingFinance:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Accounting"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.HotelRestaurant:
                    moduleList.Add("Restaurant");
                    break;
                case (int)ModuleType.HotelRestaurantAccounting:
                    moduleList.Add("Restaurant"); moduleList.Add("Accounting");
                    break;
                case (int)ModuleType.HotelRestaurantFinance:
                    moduleList.Add("Restaurant"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.HotelRestaurantAccountingFinance:
                    moduleList.Add("Restaurant"); moduleList.Add("Accounting"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.HotelRoomsRestaurant:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Restaurant");
                    break;
                case (int)ModuleType.HotelRoomsRestaurantAccounting:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Restaurant"); moduleList.Add("Accounting");
                    break;
                case (int)ModuleType.HotelRoomsRestaurantFinance:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Restaurant"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.HotelRoomsRestaurantAccountingFinance:
                    moduleList.Add("Hotel Rooms"); moduleList.Add("Restaurant"); moduleList.Add("Accounting"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.SuperMarket:
                    moduleList.Add("Super Market");
                    break;
                case (int)ModuleType.SuperMarketFinance:
                    moduleList.Add("Super Market"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.Production:
                    moduleList.Add("Production");
                    break;
                case (int)ModuleType.ProductionFinance:
                    moduleList.Add("Production"); moduleList.Add("Finance");
                    break;
                // The label added here differs from the enum member name, so callers must match on
                // the added text, not the member name.
                case (int)ModuleType.ProductionTracking:
                    moduleList.Add("Production FENTAZA");
                    break;
                case (int)ModuleType.ProductionTrackingFinance:
                    moduleList.Add("Production FENTAZA"); moduleList.Add("Finance");
                    break;
                case (int)ModuleType.Financing:
                    moduleList.Add("Financing");
                    break;
                case (int)ModuleType.ChitFunds:
                    moduleList.Add("Chit Funds");
                    break;
                case (int)ModuleType.Payroll:
                    moduleList.Add("Payroll");
                    break;
                case (int)ModuleType.Parking:
                    moduleList.Add("Parking");
                    break;
                case (int)ModuleType.ECM:
                    moduleList.Add("ECM");
                    break;
                case (int)ModuleType.CTM:
                    moduleList.Add("CTM");
                    break;
                case (int)ModuleType.TMS:
                    moduleList.Add("TMS");
                    break;
                    // WealthManagement is listed under the label Budget, so callers matching on
                    // text must look for Budget.
                    case (int)ModuleType.WealthManagement:
                    moduleList.Add("Budget");
                    break;
                case (int)ModuleType.PMS:
                    moduleList.Add("PMS");
                    break;
                default:
                    break;
            }
           
            return moduleList;
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of the State member with this number, or the
        /// member name when it has no description. For a number with no State member, Enum.ToObject
        /// still succeeds but Enum.GetName returns null. GetField then throws, the empty catch
        /// swallows it, and the result is the number as text; for example, 99 gives "99".
        /// </summary>
        public string GetStateEnumDescriptionByGivenId(int value)
        {
            // Created outside the try block so the fallback on the last line can use it even when
            // the lookup below throws.
            object stateType = Enum.ToObject(typeof(State), value);
            try
            {
                //get description based on enum
                if (stateType != null)
                {
                    FieldInfo fi = Enum.ToObject(typeof(State), value).GetType().GetField(Enum.GetName(typeof(State), stateType));
                    if (fi!=null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch
            {
            }
            return stateType.ToString();
        }

        /// <summary>
        /// Same lookup as GetStateEnumDescriptionByGivenId, applied to AccountType: the description
        /// if present, else the member name, else the number as text for an undefined value.
        /// </summary>
        public string GetAccountTypeEnumDescriptionByGivenId(int value)
        {
            object accountType = Enum.ToObject(typeof(AccountType), value);
            try
            {
                //get description based on enum
                if (accountType != null)
                {
                    FieldInfo fi = Enum.ToObject(typeof(AccountType), value).GetType().GetField(Enum.GetName(typeof(AccountType), accountType));
                    if (fi != null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch
            {
            }
            return accountType.ToString();
        }

        /// <summary>
        /// Reads GracePeriod.xml from the application base directory and returns the GracePeriod
        /// attribute found on its child elements. It returns 0 when the file is missing or no child
        /// has that attribute. A malformed file makes XElement.Load throw to the caller.
        /// </summary>
        public int GetGracePeriod()
        {
            int gracePeriod = 0;
            string fileName=AppDomain.CurrentDomain.BaseDirectory + "GracePeriod.xml";

            if (System.IO.File.Exists(fileName))
            {
                XElement dataConnNode = XElement.Load(fileName);

                if (dataConnNode != null && dataConnNode.HasElements)
                {
                    // Every child that has the attribute overwrites gracePeriod, so the last one
                    // wins. Because int.TryParse writes 0 on failure, an unparsable last value
                    // resets the result to 0 even after a valid earlier one.
                    foreach (var dataConnElement in dataConnNode.Elements())
                    {
                        if (dataConnElement.Attribute("GracePeriod") != null)
                        {
                            bool result = int.TryParse(dataConnElement.Attribute("GracePeriod").Value, out gracePeriod);
                        }
                    }
                }
            }
            return gracePeriod;
        }

        /// <summary>
        /// Converts hours:minutes text to total minutes; for example, "2:30" gives 2*60+30 = 150
        /// and "5" gives 300. Parts after the second are ignored ("1:2:3" gives 62), and a part
        /// that fails to parse counts as 0. time must not be null, because Trim is called on it.
        /// </summary>
        public int GetTimeinMins(string time)
        {
            int timeinMinutes = 0;
            string[] sTime = time.Trim().Split(':');
            int hours = 0;
            int mins = 0;
            if (sTime.Count() > 1)
            {

                bool result = int.TryParse(sTime[0], out hours);
                bool result2 = int.TryParse(sTime[1], out mins);
            }
            else
            {
                bool result = int.TryParse(sTime[0], out hours);
            }
            timeinMinutes = hours * 60 + mins;
            return timeinMinutes;
        }

        /// <summary>
        /// Lists every MaritalStatus member as an MstType holding its number and the text
        /// LoginUserSession.GetEnumDescription returns for it. The order is the one Enum.GetValues
        /// returns, sorted by the members' binary values.
        /// </summary>
        public List<MstType> GetMartialStatusList()
        {
            List<MstType> martialStatusList = new List<MstType>();
            foreach (var item in Enum.GetValues(typeof(MaritalStatus)))
            {
                int id = Convert.ToInt32(item);
                string name = LoginUserSession.GetEnumDescription((Enum)item);
                MstType data = new MstType(id, name);
                martialStatusList.Add(data);
            }
            return martialStatusList;
        }

        /// <summary>
        /// Same shape as GetMartialStatusList, applied to State; the ids it yields are the numbers
        /// GetStateEnumDescriptionByGivenId resolves to names.
        /// </summary>
        public List<MstType> GetStatesList()
        {
            List<MstType> StatesList = new List<MstType>();
            foreach (var item in Enum.GetValues(typeof(State)))
            {
                int id = Convert.ToInt32(item);
                string name = LoginUserSession.GetEnumDescription((Enum)item);
                MstType data = new MstType(id, name);
                StatesList.Add(data);
            }
            return StatesList;
        }

        /// <summary>
        /// Formats an amount string for display in two passes. The first applies the user's numeric
        /// format for LoginUserSession._amountDecimalPlaces; the second, when _amountFormat is "US"
        /// or "India", regroups the digits by that convention. Null input returns an empty string.
        /// Text that is not a number passes through the first pass unchanged and is skipped by the
        /// second, because decimal.TryParse fails on it.
        /// </summary>
        public string ApplyCurrencyConverter(string value)
        {
            string newString = string.Empty;
            if (value != null)
            {
                string amount = value.ToString();
                newString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                double val = 0;
                bool resultValue = double.TryParse(amount, out val);
                if (resultValue)
                {
                    // The text produced here is parsed again as a decimal below, so the regrouping
                    // step applies only if this formatted output stays parsable.
                    newString = val.ToString(newString);
                }
                else
                {
                    newString = amount;
                }
                // Only the US branch formats with this object. Its "N" format groups digits with
                // NumberGroupSeparator, which on a new NumberFormatInfo is already ","; so
                // 1234567.5 with 2 places gives "1,234,567.50".
                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.CurrencyGroupSeparator = ",";
                numberFormat.CurrencySymbol = "";

                //set based on amount format
                if (LoginUserSession._amountFormat!=null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        decimal d = 0;
                        if (decimal.TryParse(newString, out d))
                        {
                            newString = d.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), numberFormat);
                        }
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        decimal d = 0;
                        if (decimal.TryParse(newString, out d))
                        {
                            // A culture made with new CultureInfo is writable, and
                            // hindi.NumberFormat is the instance ToString uses, so clearing
                            // CurrencySymbol drops the currency sign from the "c" output. The
                            // hi-IN grouping then yields Indian digit groups; for example,
                            // 1234567.5 with 2 places becomes "12,34,567.50".
                            CultureInfo hindi = new CultureInfo("hi-IN");
                            NumberFormatInfo format = hindi.NumberFormat;
                            format.CurrencySymbol = "";
                            newString = d.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), hindi);
                        }
                    }
                }


            }
            return newString;
        }

        /// <summary>
        /// Parses barcodeTypeId as an int and returns the DescriptionAttribute text of the matching
        /// BarcodeTypeId member. Text that is not a number, 0 or a negative value returns an empty
        /// string at once. An undefined number gives GetField a null name, which throws; the empty
        /// catch turns that into an empty string, as it also is for a member with no description.
        /// </summary>
        public string GetBarcodeType(string barcodeTypeId)
        {
            int _barcodeTypeId = 0;


            if (int.TryParse(barcodeTypeId, out _barcodeTypeId) && _barcodeTypeId>0)
            {
                try
                {
                    //get description based on enum
                    object barcodeType = Enum.ToObject(typeof(BarcodeTypeId), _barcodeTypeId);

                    if (barcodeType != null)
                    {
                        FieldInfo fi = barcodeType.GetType().GetField(Enum.GetName(typeof(BarcodeTypeId), barcodeType));
                        if (fi!=null)
                        {
                            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

                            if (attributes != null && attributes.Length > 0)
                            {
                                return attributes[0].Description;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the database for its current date and time through USP_ServerDateAndTime and
        /// returns it. It keeps the local DateTime.Now when the result is empty or its first row
        /// has no ServerDate attribute. Convert.ToDateTime parses with the current culture and
        /// throws on text it cannot read.
        /// </summary>
        public DateTime GetServerDateWithOutOption()
        {
            DateTime serverDate = DateTime.Now;
            XElement resultsNode = new XElement("ServerDate");
            string result = dch.GetResultFromDataBase(SPName.USP_ServerDateAndTime.ToString(), resultsNode, TransType.GetServerDate.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataNode = XElement.Parse(result);

                if (dataNode != null && dataNode.HasElements)
                {
                    // Only the first child is ever read; the break is unconditional, so the loop
                    // also stops when that child lacks the attribute.
                    foreach (var node in dataNode.Elements())
                    {
                        if (node.Attribute("ServerDate") != null) serverDate = Convert.ToDateTime(node.Attribute("ServerDate").Value);
                        break;//this is to break when only one record is there in search result set.
                    }
                }
            }
            return serverDate;
        }

        /// <summary>
        /// Sends a PartyMst request holding one PartyMstData element with the numeric TypeId of the
        /// given MstTypeId. The returned XML is turned into PartyMstData objects by
        /// AddPartyMstDataToList. An empty result returns an empty list, and malformed XML makes
        /// XElement.Parse throw.
        /// </summary>
        public List<PartyMstData> GetTotalPartyMstDataList(MstTypeId type)
        {
            List<PartyMstData> dataList = new List<PartyMstData>();
            XElement PartyDataElements = new XElement("PartyMst", new XElement("PartyMstData", new XAttribute("TypeId", (int)type)));

            string result = dch.GetResultFromDataBase(SPName.USP_WA_Tools.ToString(), PartyDataElements, TransType.GetTotalPartyMstDataList.ToString());
            
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataNode = XElement.Parse(result);
                dataList = AddPartyMstDataToList(dataNode);
            }
            return dataList;
        }

        #region For Daily Attendance
        /// <summary>
        /// Lists every LeaveType member as CommonMstData whose Name is the member name and whose
        /// Code is its description text. Tag holds a brush chosen from the member's number by
        /// AddColor.
        /// </summary>
        public List<CommonMstData> GetLeaveTypeList()
        {
            List<CommonMstData> leaveType = new List<CommonMstData>();

            foreach (var item in Enum.GetValues(typeof(LeaveType)))
            {
                int id = Convert.ToInt32(item);
                string name = Convert.ToString(item);
                CommonMstData data = new CommonMstData(id, name);
                data.Tag = AddColor(id);
                data.Code = LoginUserSession.GetEnumDescription((Enum)item);
                leaveType.Add(data);
            }

            return leaveType;
        }

        /// <summary>
        /// Picks a brush by leave type number: 1 is red, 2 is chocolate, and every other number,
        /// including 0, is black. Each call creates a new brush.
        /// </summary>
        private SolidColorBrush AddColor(int i)
        {
            switch (i)
            {
                case 1:
                    return new SolidColorBrush(Colors.Red);
                case 2:
                    return new SolidColorBrush(Colors.Chocolate);
                default:
                    return new SolidColorBrush(Colors.Black);
            }
        }

        #endregion

        #region Filtered from ProductsList

        /// <summary>
        /// Fetches products filtered by parent ids and a party, then maps each returned element
        /// through GetCommonMstDataByGivenXElement in document order. priceListId is passed on in
        /// the partyId position, so it is sent as the PartyId attribute of the request. The result
        /// is an empty list unless productsType is MasterType.Products and parentIdList holds at
        /// least one id, since otherwise no query runs.
        /// </summary>
        public List<CommonMstData> GetProductCommonMasterListInCommonMstDataFormatByParty(int mstType, MasterType productsType, string name, long priceListId, List<long> parentIdList)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();

            string result = string.Empty;

            result = GetProductResultFromDBCommonMastersDataByParty(productsType, mstType, name, priceListId, parentIdList);

            if (!string.IsNullOrEmpty(result))
            {
                XElement dataNode = XElement.Parse(result);
                if (dataNode != null && dataNode.HasElements)
                {
                    CommonMstData data;
                    foreach (var node in dataNode.Elements())
                    {
                        data = GetCommonMstDataByGivenXElement(node);
                        dataList.Add(data);
                    }
                }
            }
            return dataList;
        }


        /// <summary>
        /// Only MasterType.Products is handled; any other type returns an empty string without
        /// calling the database.
        /// </summary>
        private string GetProductResultFromDBCommonMastersDataByParty(MasterType masterType, int mstType, string name, long partyId, List<long> parentIdList)
        {
            string result = string.Empty;

            switch (Convert.ToInt32(masterType))
            {
                case (int)MasterType.Products:
                    XElement searchCriteriaNode = null;
                    // The request is built before the parent list check, so with a null or empty
                    // list it is created and then dropped without being sent.
                    searchCriteriaNode = GetXElementForMastersSerachByGivenAttributesForParty(mstType, Convert.ToInt32(masterType), name, partyId, parentIdList);
                    // Unlike the other calls in this file, the transaction type is sent as its
                    // number in text form, not as the enum name.
                    if (parentIdList != null && parentIdList.Count > 0)
                        result = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByParentIdByParty.ToString(), searchCriteriaNode, ((int)TransType.GetProductListByParentIdAndPartyId).ToString());
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds the search request: an Mst root holding an MstData element with Name, one
        /// ParentData element per parent id in list order, then GroupData with TypeId and PartyData
        /// with PartyId. For example, name A, parents 3 and 5, type 2 and party 7 give Mst
        /// containing MstData Name=A, ParentData ParentId=3, ParentData ParentId=5, GroupData
        /// TypeId=2, PartyData PartyId=7. Duplicate ids repeat their ParentData element, and name
        /// must not be null, because XAttribute rejects a null value.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForParty(int mstType, int productsType, string name, long partyId, List<long> parentIdList)
        {
            XElement searchCriteriaNodeHotel = new XElement("Mst");
            searchCriteriaNodeHotel.Add(new XElement("MstData", new XAttribute("Name", name)));
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                XElement parentData;
                foreach (var parentid in parentIdList)
                {
                    parentData = new XElement("ParentData", new XAttribute("ParentId", parentid));
                    searchCriteriaNodeHotel.Add(parentData);
                }
            }
            XElement groupData = new XElement("GroupData");
            groupData.Add(new XAttribute("TypeId", mstType));
            XElement partyData = new XElement("PartyData");
            partyData.Add(new XAttribute("PartyId", partyId));
            searchCriteriaNodeHotel.Add(groupData, partyData);
            return searchCriteriaNodeHotel;
        }

        #endregion
    }
}
