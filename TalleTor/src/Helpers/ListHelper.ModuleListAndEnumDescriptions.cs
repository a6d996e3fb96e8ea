/*
 * Supplies lookup and formatting helpers for screens. Some methods send a small XML request
 * through dch.GetResultFromDataBase, naming a stored procedure and a TransType, and then parse the
 * XML or text that comes back. Others turn enum members into id and description pairs, either
 * through LoginUserSession.GetEnumDescription or by reading DescriptionAttribute through
 * reflection. Several methods read session values from LoginUserSession: the cached states list,
 * the role id, the amount format and the decimal places. Product search by party runs from the
 * public list method through a private query selector to a private XML builder. The rest are local
 * conversions: module names by code, time text to minutes, amount formatting and leave-type
 * colors.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        /// <summary>
        /// Asks USP_ChitFundsImport for the deleted data of transId and returns the parsed reply.
        /// With no reply it returns an element named "Empty", so callers can test Name instead of
        /// null. A reply that is not well-formed XML makes XElement.Parse throw.
        /// </summary>
        public XElement GetDeletedVoucherData(string transId)
        {
            XElement xml_data = new XElement("Empty");
            XElement xmlData = new XElement("OptionsData", new XAttribute("TransId", transId));

            // The same procedure also serves GetVoucherNoByTransId below; only the TransType name
            // passed as the last argument differs between the two.
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ChitFundsImport.ToString(), xmlData, LandevelEnums.TransType.GetDeletedVoucherData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                xml_data = XElement.Parse(result);
            }
            return xml_data;
        }

        public string GetVoucherNoByTransId(long transId)
        {
            string voucherNo = string.Empty;
            XElement xmlData = new XElement("Voucher",
                                            new XElement("VoucherData",
                                                new XAttribute("TransId", transId)));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ChitFundsImport.ToString(), xmlData, LandevelEnums.TransType.GetVoucherNoByTransId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                voucherNo = result;
            }
            return voucherNo;
        }

        public List<CommonMstData> GetPartyAgentsList(long partyId)
        {
            List<CommonMstData> partyAgentsList = new List<CommonMstData>();

            XElement xml = new XElement("Mst",
                                        new XAttribute("MstId", partyId));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_CustomerAccountMst.ToString(), xml, LandevelEnums.TransType.GetPartyAgentsData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xe = XElement.Parse(result);
                if (xe != null && xe.HasElements)
                {
                    foreach (var item in xe.Elements())
                    {
                        // Every child must carry FeeComponentId, since .Value on a missing
                        // attribute throws.
                        var data = GetCommonMstData(item.Attribute("FeeComponentId").Value);
                        partyAgentsList.Add(data);
                    }
                }
            }

            return partyAgentsList;
        }

        /// <summary>
        /// Appends one module name. GetModuleList uses it for some cases and calls Add directly for
        /// the rest, with the same effect.
        /// </summary>
        public void SetModuleList(List<string> mList, string moduleStr)
        {
            mList.Add(moduleStr);
        }

        /// <summary>
        /// Maps a module code to the module names it enables, in a fixed order: the main module
        /// first, then "Accounting", then "Finance" where present. For example, 19 gives Education,
        /// Accounting, Finance, and 31 gives Auto Showroom, Auto Service, Accounting, Finance. A
        /// code with no case, such as 13 or 0, returns an empty list, not null.
        /// </summary>
        public List<string> GetModuleList(int value)
        {
            List<string> moduleList = new List<string>();
            #region Switch
            switch (value)
            {
                #region Accounting
                case 11:
                    SetModuleList(moduleList, "Accounting");
                    break;
                case 12:
                    SetModuleList(moduleList, "Accounting");
                    SetModuleList(moduleList, "Finance");
                    break;
                #endregion
                #region Retail
                case 14:
                    moduleList.Add("Retail");
                    break;
                case 15:
                    moduleList.Add("Retail");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Education
                case 16:
                    moduleList.Add("Education");
                    break;
                case 17:
                    moduleList.Add("Education");
                    moduleList.Add("Accounting");
                    break;
                case 18:
                    moduleList.Add("Education");
                    moduleList.Add("Finance");
                    break;
                case 19:
                    moduleList.Add("Education");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Auto Showroom
                case 22:
                    moduleList.Add("Auto Showroom");
                    break;
                case 23:
                    moduleList.Add("Auto Showroom");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Auto Service
                case 24:
                    moduleList.Add("Auto Service");
                    break;
                case 25:
                    moduleList.Add("Auto Service");
                    moduleList.Add("Accounting");
                    break;
                case 26:
                    moduleList.Add("Auto Service");
                    moduleList.Add("Finance");
                    break;
                case 27:
                    moduleList.Add("Auto Service");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Auto Showroom and Auto Service
                case 28:
                    moduleList.Add("Auto Showroom");
                    moduleList.Add("Auto Service");
                    break;
                case 29:
                    moduleList.Add("Auto Showroom");
                    moduleList.Add("Auto Service");
                    moduleList.Add("Accounting");
                    break;
                case 30:
                    moduleList.Add("Auto Showroom");
                    moduleList.Add("Auto Service");
                    moduleList.Add("Finance");
                    break;
                case 31:
                    moduleList.Add("Auto Showroom");
                    moduleList.Add("Auto Service");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Hotel Rooms
                case 34:
                    moduleList.Add("Hotel Rooms");
                    break;
                case 35:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Accounting");
                    break;
                case 36:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Finance");
                    break;
                case 37:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Restaurant
                case 40:
                    moduleList.Add("Restaurant");
                    break;
                case 41:
                    moduleList.Add("Restaurant");
                    moduleList.Add("Accounting");
                    break;
                case 42:
                    moduleList.Add("Restaurant");
                    moduleList.Add("Finance");
                    break;
                case 43:
                    moduleList.Add("Restaurant");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Hotel Rooms and Restaurant
                case 44:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Restaurant");
                    break;
                case 45:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Restaurant");
                    moduleList.Add("Accounting");
                    break;
                case 46:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Restaurant");
                    moduleList.Add("Finance");
                    break;
                case 47:
                    moduleList.Add("Hotel Rooms");
                    moduleList.Add("Restaurant");
                    moduleList.Add("Accounting");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Super Market
                case 50:
                    moduleList.Add("Super Market");
                    break;
                case 51:
                    moduleList.Add("Super Market");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Production
                case 70:
                    moduleList.Add("Production");
                    break;
                case 71:
                    moduleList.Add("Production");
                    moduleList.Add("Finance");
                    break;
                // 74 and 75 give "Production FENTAZA", a different module name from "Production" for
                // 70 and 71, so checks on the exact string must keep the suffix.
                case 74:
                    moduleList.Add("Production FENTAZA");
                    break;
                case 75:
                    moduleList.Add("Production FENTAZA");
                    moduleList.Add("Finance");
                    break;
                #endregion
                #region Financing
                case 80:
                    moduleList.Add("Financing");
                    break;
                #endregion
                #region Chit Funds
                case 81:
                    moduleList.Add("Chit Funds");
                    break;
                #endregion
                #region Payroll
                case 82:
                    moduleList.Add("Payroll");
                    break;
                #endregion
                #region Parking
                case 83:
                    moduleList.Add("Parking");
                    break;
                #endregion
                #region ECM
                case 84:
                    moduleList.Add("ECM");
                    break;
                #endregion
                #region CTM
                case 85:
                    moduleList.Add("CTM");
                    break;
                #endregion
                #region TMS
                case 86:
                    moduleList.Add("TMS");
                    break;
                #endregion
                #region Budget
                case 87:
                    moduleList.Add("Budget");
                    break;
                #endregion
                #region PMS
                case 88:
                    moduleList.Add("PMS");
                    break;
                    #endregion
            }
            #endregion
            return moduleList;
        }

        /// <summary>
        /// Looks up the id in the cached LoginUserSession._StatesList and returns the Name of the
        /// first match. An id of zero or below skips the lookup, and an id absent from the list
        /// also gives string.Empty.
        /// </summary>
        public string GetStateEnumDescriptionByGivenId(long value)
        {
            if (value > 0)
            {
                List<CommonMstData> list = LoginUserSession._StatesList.Where(x => x.Id.Equals(value)).ToList();
                if (list != null && list.Count > 0)
                {
                    return list[0].Name;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the Description text of the PrivoLia.AccountType member with this value, falling
        /// back to ToString of the boxed value. A member without a Description gives its member
        /// name. For a value with no member, such as an undefined 999, Enum.GetName returns null
        /// and GetField throws; the catch swallows that and "999" comes back.
        /// </summary>
        public string GetAccountTypeEnumDescriptionByGivenId(int value)
        {
            Object maritalStatus = Enum.ToObject(typeof(PrivoLia.AccountType), value);
            try
            {
                if (maritalStatus != null)
                {
                    FieldInfo fi = Enum.ToObject(typeof(PrivoLia.AccountType), value).GetType().GetField(Enum.GetName(typeof(PrivoLia.AccountType), maritalStatus));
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

            return maritalStatus.ToString();
        }

        /// <summary>
        /// Reads GracePeriod.xml from the application base directory and returns its GracePeriod
        /// attribute as an int. A missing file, or no element carrying the attribute, gives 0.
        /// </summary>
        public int GetGracePeriod()
        {
            int gracePeriod = 0;
            string filepath = AppDomain.CurrentDomain.BaseDirectory + "GracePeriod.xml";
            if (File.Exists(filepath))
            {
                XElement xmlData = XElement.Load(filepath);
                if (xmlData != null && xmlData.HasElements)
                {
                    // Each child element that has the attribute overwrites gracePeriod, so the
                    // last one wins. A value that fails to parse sets the result back to 0,
                    // because TryParse writes 0 on failure.
                    foreach (var item in xmlData.Elements())
                    {
                        if (item.Attribute("GracePeriod") != null)
                        {
                            bool isParseSuccess = int.TryParse(item.Attribute("GracePeriod").Value, out gracePeriod);
                        }
                    }
                }
            }
            return gracePeriod;
        }

        /// <summary>
        /// Converts "h:m" text to total minutes: "1:30" gives 90, "2" is read as hours only and
        /// gives 120, and "1:30:45" ignores the third part and gives 90. A part that fails to parse
        /// counts as 0, so "abc" gives 0 and "1:xx" gives 60. A null argument throws on Trim.
        /// </summary>
        public int GetTimeinMins(string time)
        {
            int timeInMins = 0;

            string[] arr = time.Trim().Split(':');
            int hrs = 0;
            int mins = 0;

            // Split always returns at least one element, so arr[0] can be read even for an empty
            // string.
            if (arr.Count() > 1)
            {
                bool isHrs = int.TryParse(arr[0], out hrs);
                bool isMins = int.TryParse(arr[1], out mins);
            }
            else
            {
                bool isHrs = int.TryParse(arr[0], out hrs);
            }
            timeInMins = hrs * 60 + mins;

            return timeInMins;
        }

        /// <summary>
        /// Builds one MstType per MaritalStatus member, in Enum.GetValues order, pairing the
        /// integer value with the session's description text.
        /// </summary>
        public List<MstType> GetMartialStatusList()
        {
            List<MstType> MartialStatus = new List<MstType>();

            foreach (LandevelEnums.MaritalStatus item in Enum.GetValues(typeof(LandevelEnums.MaritalStatus)))
            {
                int id = Convert.ToInt32(item);
                string name = LoginUserSession.GetEnumDescription(item);
                MstType obj = new MstType(id, name);
                MartialStatus.Add(obj);
            }
            return MartialStatus;
        }

        /// <summary>
        /// Formats an amount for display. A null input returns string.Empty. Input that is not a
        /// number comes back as its own text.
        /// </summary>
        public string ApplyCurrencyConverter(string value)
        {
            string strCurrencyFormat = string.Empty;

            if (value != null)
            {
                string strValue = value.ToString();

                // The user's preferred numeric format string is fetched first. A value that parses
                // is formatted with it, and the regional block below then parses that text again
                // and may reformat it.
                strCurrencyFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
                double dValue = 0;
                // double.TryParse reads the text with the current culture and allows group
                // separators, so already grouped text such as "1,234.5" still parses in a culture
                // that uses a comma for grouping.
                bool isParseSuccessfull = double.TryParse(strValue, out dValue);

                if (isParseSuccessfull)
                {
                    strCurrencyFormat = dValue.ToString(strCurrencyFormat);
                }
                else
                {
                    strCurrencyFormat = strValue;
                }

                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.CurrencyGroupSeparator = ",";
                numberFormat.CurrencySymbol = "";
                // Only "US" and "India" reformat the amount. Any other value, or a null
                // _amountFormat, keeps the text from the first step, and text that does not parse
                // as decimal also passes through unchanged.
                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        decimal currency;
                        if (decimal.TryParse(strCurrencyFormat, out currency))
                        {
                            // "N" formatting with a fresh NumberFormatInfo uses a comma group
                            // separator and a dot decimal point. With 2 decimal places, 1234567.5
                            // becomes "1,234,567.50".
                            strCurrencyFormat = currency.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), numberFormat);
                        }
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        decimal currency;
                        if (decimal.TryParse(strCurrencyFormat, out currency))
                        {
                            // numberFormat1 is the culture's own NumberFormat object, so blanking
                            // its CurrencySymbol removes the currency symbol from the "c" output
                            // below. hi-IN groups digits in the Indian pattern, so 1234567.5 with
                            // 2 places gives "12,34,567.50".
                            System.Globalization.CultureInfo hindi = new System.Globalization.CultureInfo("hi-IN");
                            NumberFormatInfo numberFormat1 = hindi.NumberFormat;
                            numberFormat1.CurrencySymbol = "";
                            // The digit count after "c" sets the decimal places, so
                            // _amountDecimalPlaces of 2 gives the format "c2".
                            strCurrencyFormat = currency.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), hindi);
                        }
                    }
                }
            }
            return strCurrencyFormat;
        }

        /// <summary>
        /// Parses the id and returns the Description of the matching PrivoLia.BarcodeTypeId member.
        /// Unlike the account type lookup, every failure gives string.Empty: text that is not a
        /// number, an id of zero or below, an undefined value (its exception is swallowed) and a
        /// member without a Description.
        /// </summary>
        public string GetBarcodeType(string barcodeTypeId)
        {
            int bId = 0;
            bool isParse = int.TryParse(barcodeTypeId, out bId);
            if (isParse && bId > 0)
            {
                try
                {
                    Object barcodeType = Enum.ToObject(typeof(PrivoLia.BarcodeTypeId), bId);
                    if (barcodeType != null)
                    {
                        FieldInfo fi = barcodeType.GetType().GetField(Enum.GetName(typeof(PrivoLia.BarcodeTypeId), barcodeType));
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
            }

            return string.Empty;
        }

        /// <summary>
        /// Asks USP_ServerDateAndTime for the server's date and time. It falls back to the local
        /// DateTime.Now when there is no reply, when the root has no children, or when the first
        /// child lacks ServerDate.
        /// </summary>
        public DateTime GetServerDateWithOutOption()
        {
            DateTime dateTime = DateTime.Now;
            XElement xmlData = new XElement("ServerDate");

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ServerDateAndTime.ToString(), xmlData, LandevelEnums.TransType.GetServerDate.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xe = XElement.Parse(result);
                if (xe != null && xe.HasElements)
                {
                    foreach (var item in xe.Elements())
                    {
                        // Only the first child element is read, because the break runs whether or
                        // not the attribute was present. Convert.ToDateTime parses with the
                        // current culture and throws on text it cannot read.
                        if (item.Attribute("ServerDate") != null)
                            dateTime = Convert.ToDateTime(item.Attribute("ServerDate").Value);
                        break;
                    }
                }
            }
            return dateTime;
        }

        public List<PartyMstData> GetTotalPartyMstDataList(TalleTor.LandevelEnums.MstTypeId type)
        {
            List<PartyMstData> list = new List<PartyMstData>();

            XElement xmlData = new XElement("PartyMst",
                                            new XElement("PartyMstData",
                                                new XAttribute("TypeId", Convert.ToInt32(type))));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_WA_Tools.ToString(), xmlData, LandevelEnums.TransType.GetTotalPartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xe = XElement.Parse(result);
                list = AddPartyMstDataToList(xe);
            }
            return list;
        }

        /// <summary>
        /// Lists the LeaveType members in Enum.GetValues order. Each entry passes the member name
        /// to the constructor, puts the session description in Code and puts a color brush from
        /// AddColor in Tag.
        /// </summary>
        public List<CommonMstData> GetLeaveTypeList()
        {
            List<CommonMstData> mst = new List<CommonMstData>();
            foreach (LandevelEnums.LeaveType item in Enum.GetValues(typeof(LandevelEnums.LeaveType)))
            {
                int id = Convert.ToInt32(item);
                string name = Convert.ToString(item);
                CommonMstData obj = new CommonMstData(id, name);
                obj.Tag = AddColor(id);
                obj.Code = LoginUserSession.GetEnumDescription(item);
                mst.Add(obj);
            }
            return mst;
        }
        /// <summary>
        /// Picks the brush for a leave type id: 1 is red, 2 is chocolate and any other id is black.
        /// A new brush is created on each call.
        /// </summary>
        private SolidColorBrush AddColor(int i)
        {
            switch (i)
            {
                case 1: return new SolidColorBrush(Colors.Red);
                case 2: return new SolidColorBrush(Colors.Chocolate);
            }
            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Gets the raw reply from the private query selector and turns each child element into
        /// CommonMstData through GetCommonMstDataByGivenXElement. An empty reply gives an empty
        /// list.
        /// </summary>
        public List<CommonMstData> GetProductCommonMasterListInCommonMstDataFormatByParty(int mstType, LandevelEnums.MasterType productsType, string name, long priceListId, List<long> parentIdList)
        {
            List<CommonMstData> commonMastersDataList = new List<CommonMstData>();
            string result = string.Empty;

            result = GetProductResultFromDBCommonMastersDataByParty(productsType, mstType, name, priceListId, parentIdList);

            if (!string.IsNullOrEmpty(result))
            {
                XElement xe = XElement.Parse(result);
                if (xe != null && xe.HasElements)
                {
                    foreach (var item in xe.Elements())
                    {
                        CommonMstData commonMastersData = GetCommonMstDataByGivenXElement(item);
                        commonMastersDataList.Add(commonMastersData);
                    }
                }
            }
            return commonMastersDataList;
        }
        /// <summary>
        /// Only a master type whose integer value is 34 reaches the database. Every other type
        /// returns string.Empty, which the caller turns into an empty list.
        /// </summary>
        private string GetProductResultFromDBCommonMastersDataByParty(LandevelEnums.MasterType masterType, int mstType, string name, long partyId, List<long> parentIdList)
        {
            string result = string.Empty;

            int t = Convert.ToInt32(masterType);
            switch (t)
            {
                case 34:
                    XElement xmlData = GetXElementForMastersSerachByGivenAttributesForParty(mstType, Convert.ToInt32(masterType),
                                name, partyId, parentIdList);
                    // The request XML is built before this check, but the procedure is called only
                    // when at least one parent id exists. A null or empty list leaves result
                    // empty.
                    if (parentIdList != null && parentIdList.Count > 0)
                        result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_ProdMstByParentIdByParty.ToString(),
                                   xmlData, LandevelEnums.TransType.GetProductListByParentIdAndPartyId.ToString());
                    break;
            }
            return result;
        }
        /// <summary>
        /// Builds the search request as a Mst element with these children in order: MstData with
        /// Name, one ParentData per parent id, GroupData with TypeId taken from mstType, and
        /// PartyData with PartyId. Parents [5, 9] produce two ParentData elements. A null name
        /// throws, because XAttribute does not accept a null value.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForParty
         (int mstType, int productsType, string name, long partyId, List<long> parentIdList)
        {
            XElement xmlData = new XElement("Mst");
            XElement xe1 = new XElement("MstData", new XAttribute("Name", name));
            xmlData.Add(xe1);

            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (long item in parentIdList)
                {
                    XElement xe = new XElement("ParentData", new XAttribute("ParentId", item));
                    xmlData.Add(xe);
                }
            }

            XElement xmlData1 = new XElement("GroupData");
            xmlData1.Add(new XAttribute("TypeId", mstType));
            XElement xmlData2 = new XElement("PartyData");
            xmlData2.Add(new XAttribute("PartyId", partyId));
            xmlData.Add(xmlData1, xmlData2);
            return xmlData;
        }

        /// <summary>
        /// Returns the first entry whose Id equals the session's role id, or a new default
        /// CommonMstData when none matches. A null list throws.
        /// </summary>
        public CommonMstData GetUserRoleData(List<CommonMstData> list)
        {
            List<CommonMstData> commonMstList = list.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList();

            if (commonMstList != null && commonMstList.Count > 0)
            {
                return commonMstList[0];
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Gives the same RoundoffType pairs as GetRoundoffTypeList, but as CommonMstData. Each
        /// pairs the integer value with the session description, in Enum.GetValues order.
        /// </summary>
        public List<CommonMstData> GetRoundoffTypeListByReturnasCommonMstData()
        {
            List<CommonMstData> roundofflist = new List<CommonMstData>();
            foreach (LandevelEnums.RoundoffType item in Enum.GetValues(typeof(LandevelEnums.RoundoffType)))
            {
                int id = Convert.ToInt32(item);
                CommonMstData obj = new CommonMstData(id, LoginUserSession.GetEnumDescription(item));
                roundofflist.Add(obj);
            }
            return roundofflist;
        }

        /// <summary>
        /// Pairs each ServiceType member's integer value with its session description, in
        /// Enum.GetValues order.
        /// </summary>
        public List<CommonMstData> GetServiceTypeData()
        {
            List<CommonMstData> serviceType = new List<CommonMstData>();
            foreach (LandevelEnums.ServiceType item in Enum.GetValues(typeof(LandevelEnums.ServiceType)))
            {
                int id = Convert.ToInt32(item);
                CommonMstData obj = new CommonMstData(id, LoginUserSession.GetEnumDescription(item));
                serviceType.Add(obj);
            }
            return serviceType;
        }

        /// <summary>
        /// Pairs each FuelStatus member's integer value with its session description, in
        /// Enum.GetValues order.
        /// </summary>
        public List<CommonMstData> GetFuelStatusData()
        {
            List<CommonMstData> gasolinefulllist = new List<CommonMstData>();
            foreach (LandevelEnums.FuelStatus item in Enum.GetValues(typeof(LandevelEnums.FuelStatus)))
            {
                int id = Convert.ToInt32(item);
                CommonMstData obj = new CommonMstData(id, LoginUserSession.GetEnumDescription(item));
                gasolinefulllist.Add(obj);
            }
            return gasolinefulllist;
        }

        /// <summary>
        /// Pairs each RoundoffType member's integer value with its session description as an
        /// MstType, in Enum.GetValues order.
        /// </summary>
        public List<MstType> GetRoundoffTypeList()
        {
            List<MstType> roundofflist = new List<MstType>();
            foreach (LandevelEnums.RoundoffType item in Enum.GetValues(typeof(LandevelEnums.RoundoffType)))
            {
                int id = Convert.ToInt32(item);
                MstType obj = new MstType(id, LoginUserSession.GetEnumDescription(item));
                roundofflist.Add(obj);
            }
            return roundofflist;
        }
    }
}
