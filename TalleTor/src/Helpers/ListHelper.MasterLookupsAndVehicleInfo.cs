/*
 * Looks up master records, parties, balances, vehicle details and production data. Each lookup
 * builds a small XML request element and passes it to dch.GetResultFromDataBase together with a
 * stored procedure name and a TransType name, then parses the XML or scalar string that comes
 * back. Many results are resolved further through GetCommonMstData,
 * GetCommonMstDataByGivenXElement and GetMasterDataFromDataBaseUsingMstId, so one vehicle or room
 * query can cause several more database round trips. The ValidateWithGivenIdAndList overloads keep
 * caller-owned lists unique by id, and GetSummaryDataForFormulaXEle uses reflection to total
 * report columns into a summary object. Some methods catch and discard every exception, while
 * others let conversion and parse errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Reflection;
using TalleTor.DataModel;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        /// <summary>
        /// Resolves a master record by name, limited to one type id or a whole group of type ids.
        /// On no match, an empty result or any exception, it returns a freshly constructed
        /// CommonMstData rather than null.
        /// </summary>
        public PrivoLia.CommonMstData GetMasterDataFromDataBaseUsingName(string name, int typeId)
        {
            TrailVersionHelper tHelper = new TrailVersionHelper();
            CommonMstData retData = new CommonMstData();
            // The catch below is empty, so any failure in building the request, calling the
            // database or parsing the reply still ends with the default retData.
            try
            {

                List<int> typeList = new List<int>();

                // typeId may be a single MstTypeId value or a MstTypeGroupId value. Each known
                // group id is expanded into the list of member type ids that MstTypeGroup
                // supplies, so the database matches the name across every type in the group.
                if (typeId == (int)MstTypeId.Accounts)
                {
                    typeList = new MstTypeGroup().AccountsGroup;
                }
                else if (typeId == (int)MstTypeId.Parties)
                {
                    typeList = new MstTypeGroup().PartiesGroup;

                }
                else if (typeId == (int)MstTypeGroupId.NonPartiesAccounts)
                {
                    typeList = new MstTypeGroup().NonPartiesAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.TaxAccounts)
                {
                    typeList = new MstTypeGroup().TaxAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.AccountsAndCashBankAcc)
                {
                    typeList = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
                }
                else if (typeId == (int)MstTypeGroupId.CashBankAcc)
                {
                    typeList = new MstTypeGroup().CashBankODAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.IncomesAccounts)
                {
                    typeList = new MstTypeGroup().IncomesAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.CustomerAccounts)
                {
                    typeList = new MstTypeGroup().CustomerAccountsWithCashBankODAccounts;
                }
                else if (typeId == (int)MstTypeGroupId.SupplierAccounts)
                {
                    typeList = new MstTypeGroup().SupplierAccountsWithCashBankODAccounts;
                }
                else if (typeId == (int)MstTypeGroupId.BankODAssetsAccounts)
                {
                    typeList = new MstTypeGroup().BankODAssetsAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.ControlAccounts)
                {
                    typeList = new MstTypeGroup().ControlAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.PurchaseAccounts)
                {
                    typeList = new MstTypeGroup().PurchaseAccountsWithInventoryGroup;
                }
                else if (typeId == 101)
                {
                    // add PL Appropriation
                    typeList = new MstTypeGroup().AccountsGroup;
                    // For the literal 101 the accounts group is used with
                    // ProfitandLossAppropriation appended, so that type is searched along with the
                    // normal account types.
                    typeList.Add(Convert.ToInt32(MstTypeId.ProfitandLossAppropriation));
                }
                else
                {
                    // Any id not matched above is sent as-is as the only type to search.
                    typeList.Add(typeId);


                }


                // The request looks like <Mst Name="..."><TypeIdData TypeId="3"/><TypeIdData
                // TypeId="7"/></Mst>, with one child per type id in typeList.
                XElement xEle = new XElement("Mst", new XAttribute("Name", name));
                foreach (var item in typeList)
                {
                    xEle.Add(new XElement("TypeIdData", new XAttribute("TypeId", item)));
                }
                string result = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xEle, TransType.GetMstDataUsingNameAndTypeId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    if (data != null && data.HasElements)
                    {
                        // Each returned element overwrites retData, so if the name matches several
                        // records the last element in the reply is the one returned.
                        foreach (var ele in data.Elements())
                        {
                            retData = GetCommonMstDataByGivenXElement(ele);
                        }

                    }
                }

            }
            catch
            {

            }

            return retData;
        }

        /// <summary>
        /// Works like GetMasterDataFromDataBaseUsingName, but it knows fewer group ids, calls
        /// USP_AccountMst and maps the reply to PartyMstData. Group ids it does not list here are
        /// sent as a single literal type id instead of being expanded.
        /// </summary>
        public PartyMstData GetPartyMstDataFromDataBaseUsingNameAndTypeId(string name, int typeId)
        {
            TrailVersionHelper tHelper = new TrailVersionHelper();
            PartyMstData retData = new PartyMstData();
            // Errors are swallowed by the empty catch, leaving the new, empty PartyMstData as the
            // result.
            try
            {

                List<int> typeList = new List<int>();

                if (typeId == (int)MstTypeId.Accounts)
                {
                    typeList = new MstTypeGroup().AccountsGroup;
                }
                else if (typeId == (int)MstTypeId.Parties)
                {
                    typeList = new MstTypeGroup().PartiesGroup;

                }
                else if (typeId == (int)MstTypeGroupId.NonPartiesAccounts)
                {
                    typeList = new MstTypeGroup().NonPartiesAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.TaxAccounts)
                {
                    typeList = new MstTypeGroup().TaxAccountsGroup;
                }
                else if (typeId == (int)MstTypeGroupId.AccountsAndCashBankAcc)
                {
                    typeList = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
                }
                else if (typeId == (int)MstTypeGroupId.CashBankAcc)
                {
                    typeList = new MstTypeGroup().CashBankODAccountsGroup;
                }
                else
                {
                    typeList.Add(typeId);


                }


                XElement xEle = new XElement("Mst", new XAttribute("Name", name));
                foreach (var item in typeList)
                {
                    xEle.Add(new XElement("TypeIdData", new XAttribute("TypeId", item)));
                }
                string result = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), xEle, TransType.GetPartyMstDataByNameAndTypeId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    if (data != null && data.HasElements)
                    {
                        foreach (var ele in data.Elements())
                        {
                            // As in the name lookup, a reply with several elements yields only the
                            // last one.
                            retData = GetPartyMstData(ele);
                        }

                    }
                }

            }
            catch
            {

            }

            return retData;
        }

        /// <summary>
        /// Fetches alias data for one master id. The id is passed through as a string without
        /// checking, and an empty reply or any exception gives back an empty CommonMstData.
        /// </summary>
        public PrivoLia.CommonMstData GetMasterAliasDataFromDataBaseUsingMstId(string mstId)
        {
            TrailVersionHelper tHelper = new TrailVersionHelper();
            CommonMstData retData = new CommonMstData();
            try
            {
                XElement xEle = new XElement("Mst", new XAttribute("MstId", mstId));

                string result = dch.GetResultFromDataBase(SPName.USP_MST_MasterAliasListUsingMstId.ToString(), xEle, TransType.GetMstAliasDataUsingMstId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    if (data != null && data.HasElements)
                    {
                        // Only the last element of the reply survives the loop.
                        foreach (var ele in data.Elements())
                        {
                            retData = GetCommonMstDataByGivenXElement(ele);
                        }

                    }
                }

            }
            catch
            {

            }

            return retData;
        }

        /// <summary>
        /// Fills the totals row of a report through reflection. For each formula element with
        /// Total="1" and ColumnType Amount, Qty or Rate, it sums the same-named property across
        /// every item in list and writes the formatted total into the same-named property of
        /// _summaryData. That target property must accept a string. Nothing here catches
        /// exceptions.
        /// </summary>
        public void GetSummaryDataForFormulaXEle(IEnumerable<object> list,XElement formulaXEle, object _summaryData)
        {
            // An empty list leaves _summaryData untouched. Count() may enumerate the whole
            // sequence once before the summing pass enumerates it again.
            if (list.Count() > 0)
            {
                if (formulaXEle != null)
                {
                    foreach (var report in formulaXEle.Elements())
                    {
                        // Every formula element must carry ColumnName and ColumnType; reading
                        // .Value on a missing attribute throws.
                        string columnName = report.Attribute("ColumnName").Value;
                        string columnType = report.Attribute("ColumnType").Value;

                        // Total is optional and defaults to 0, which means the column is not
                        // summed.
                        int total = 0;
                        if (report.Attribute("Total") != null)
                        {
                            total = Convert.ToInt32(report.Attribute("Total").Value);
                        }
                        // For Rate, DecimalFormat returns an empty format string, so the total
                        // prints in the default general decimal format.
                        string format = DecimalFormat(columnType);

                        if (total == 1)
                        {
                            if (columnType.Equals("Amount") || columnType.Equals("Qty")
                                || columnType.Equals("Rate"))
                            {
                                // The first item serves as a sample. Its type decides whether the
                                // column property exists, and its value must be non-null and
                                // non-empty before any summing happens.
                                var checkForModal = CheckForValuesIsNullOrEmpty(list);
                                PropertyInfo prop;
                                if (checkForModal != null)
                                {
                                    prop = checkForModal.GetType().GetProperty(columnName);
                                    if (prop != null)
                                    {

                                        // ToString on a null property value of the sample item
                                        // throws here.
                                        string _checkType = prop.GetValue(checkForModal, null).ToString();
                                        if (!string.IsNullOrEmpty(_checkType))
                                        {
                                           // Each item's value goes through Convert.ToDecimal. For
                                           // example, values 10.5, 4.25 and 0 give 14.75 before
                                           // formatting. Every item must expose the property, and
                                           // each value must be convertible to decimal.
                                           decimal _sumAmt =list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null)));
                                            string _stringFormat = _sumAmt.ToString(format);
                                            _summaryData.GetType().GetProperty(columnName).SetValue(_summaryData, _stringFormat, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                   
                }
            }
        }

        /// <summary>
        /// Returns the first element of list, or null when list is empty. The caller uses it as a
        /// sample object for reflection.
        /// </summary>
        private object CheckForValuesIsNullOrEmpty(IEnumerable<object> list)
        {
            foreach (var item in list)
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Maps a column type to the user's preferred numeric format string. Amount uses the
        /// session's amount decimal places, Qty uses the quantity decimal places, and every other
        /// type gets an empty string.
        /// </summary>
        private string DecimalFormat(string columnType)
        {
            string format = string.Empty;
            if (columnType.Equals("Amount"))
            {
                format = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            }
            if (columnType.Equals("Qty"))
            {
                format = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            }
            return format;
        }

        /// <summary>
        /// Returns the stored procedure's integer answer for the product. A null, empty or
        /// non-numeric reply makes TryParse fail and yields 0.
        /// </summary>
        public int CheckProductIsInventoryOrNonInventory(long productId)
        {
            int checkData = 0;
            XElement xEle = new XElement("Mst", new XAttribute("ProductId", productId));
            string result = dch.GetResultFromDataBase(SPName.USP_CheckProductIsNonInventory.ToString(), xEle, TransType.CheckProductIsNonInventory.ToString());

            Int32.TryParse(result, out checkData);

            return checkData;
        }

        /// <summary>
        /// Returns 0 without any database call when partyId is zero or negative. Otherwise it takes
        /// PartyBalance from the reply's elements.
        /// </summary>
        public decimal GetPartyBalanceById(long partyId)
        {
            decimal partyBalance;
            partyBalance = default(decimal);
            if (partyId > 0)
            {
                XElement xEle = new XElement("Party", new XElement("PartyData", new XAttribute("PartyId", partyId)));
                string result = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xEle, TransType.GetPartyBalanceByGivenParty.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    // If several elements come back, the last one's balance wins. An element
                    // without PartyBalance, or a value that is not a decimal, throws to the
                    // caller.
                    foreach (var ele in data.Elements())
                    {
                        partyBalance = Convert.ToDecimal(ele.Attribute("PartyBalance").Value);
                    }
                }
            }
            return partyBalance;
        }


        /// <summary>
        /// Reads the company info record and resolves its CompanyCurrencyId into a master record
        /// through GetCommonMstData. Any exception, including a missing CompanyCurrencyId
        /// attribute, is swallowed and an empty CommonMstData is returned.
        /// </summary>
        public CommonMstData GetCompanyCurrency()
        {
            CommonMstData retData = new CommonMstData();
            try
            {
                XElement xEle = new XElement("CompanyInfo");

                string result = dch.GetResultFromDataBase(SPName.USP_CompanyInfo.ToString(), xEle, TransType.GetCompanyInfoData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    foreach (var ele in data.Elements())
                    {
                        retData = GetCommonMstData(ele.Attribute("CompanyCurrencyId").Value);
                    }

                }

            }
            catch
            {

            }

            return retData;
        }

        /// <summary>
        /// Keeps list unique by Id and returns the single shared instance for an id. For example,
        /// if list already holds an object with Id 5, passing another object with Id 5 returns the
        /// one in the list and leaves the list unchanged. A new id is appended and data itself is
        /// returned. Null data, or an Id of zero or less, is returned as-is without touching list.
        /// </summary>
        public PrivoLia.CommonMstData ValidateWithGivenIdAndList(PrivoLia.CommonMstData data, List<CommonMstData> list)
        {
            if (data != null && data.Id > 0)
            {
                // ToList never returns null, so the branch choice depends only on whether a match
                // was found.
                var readingList = list.Where(x => x.Id.Equals(data.Id)).ToList();
                if (readingList != null && readingList.Count == 0)
                    list.Add(data);
                else
                    return readingList[0];
            }
            return data;
        }

        /// <summary>
        /// Same de-duplication as the CommonMstData overload, keyed on BaseData.Id. data.BaseData
        /// must be non-null whenever data is non-null, and every BaseData in list must be non-null.
        /// </summary>
        public PrivoLia.PartyMstData ValidateWithGivenIdAndList(PrivoLia.PartyMstData data, List<PartyMstData> list)
        {
            if (data != null && data.BaseData.Id > 0)
            {
                var readingList = list.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                if (readingList != null && readingList.Count == 0)
                    list.Add(data);
                else
                    return readingList[0];
            }
            return data;
        }

        /// <summary>
        /// Same de-duplication rule, applied to MstType by Id.
        /// </summary>
        public PrivoLia.MstType ValidateWithGivenIdAndList(PrivoLia.MstType data, List<MstType> list)
        {
            if (data != null && data.Id > 0)
            {
                var readingList = list.Where(x => x.Id.Equals(data.Id)).ToList();
                if (readingList != null && readingList.Count == 0)
                    list.Add(data);
                else
                    return readingList[0];
            }
            return data;
        }

        /// <summary>
        /// Finds the room type of a hotel room. The stored procedure returns a RoomTypeId, and that
        /// id is then loaded as a full master record. A roomId of zero or less, an empty reply or a
        /// missing RoomTypeId leaves an empty CommonMstData.
        /// </summary>
        public PrivoLia.CommonMstData GetRoomTypeOfSelectedRoom(long roomId)
        {
            CommonMstData retData = new CommonMstData();
            if (roomId > 0)
            {
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", roomId)));
                string result = dch.GetResultFromDataBase(SPName.USP_GroupCheckIn.ToString(), xEle, TransType.GetHotelRoomTypeByRoomId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    // Each element that carries a RoomTypeId triggers its own master lookup, and
                    // the last one overwrites the earlier ones.
                    foreach (var ele in data.Elements())
                    {
                        if (ele.Attribute("RoomTypeId") != null)
                            retData = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("RoomTypeId").Value);
                    }
                }
            }
            return retData;
        }

        /// <summary>
        /// Loads the basic vehicle properties for a vehicle id given as a string. The id must parse
        /// as a long; otherwise the database is not called and an empty VehicleData is returned.
        /// The original string, not the parsed number, is what goes into the request.
        /// </summary>
        public VehicleData GetVehicleVinfoPropetiesBasedOnVehicleId(string vehicleId)
        {
            VehicleData retData = new VehicleData();
            long vehicleIdasLng = 0;
            bool isValidNumeric = long.TryParse(vehicleId, out vehicleIdasLng);
            if (!string.IsNullOrEmpty(vehicleId) && isValidNumeric)
            {

                XElement xEle = new XElement("Mst", new XElement("MstData",
                                                   new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicles)),
                                                   new XAttribute("VehicleId", vehicleId)));

                string result = dch.GetResultFromDataBase(SPName.USP_AutoServiceOthers.ToString(), xEle, TransType.GetVehicleVinfoPropetiesBasedOnVehicleId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    foreach (var ele in data.Elements())
                    {
                        // Only elements named MstData are read. Every attribute below is required,
                        // so a missing one throws, and there is no catch here.
                        if (ele.Name.ToString() == "MstData")
                        {
                            // The type, model and colour ids are converted to long and resolved
                            // through GetCommonMstData. The manufacturer and customer ids are
                            // resolved as strings through a separate database lookup each.
                            retData.VehicleType = GetCommonMstData(Convert.ToInt64(ele.Attribute("VehicleTypeId").Value));
                            retData.EngNo = ele.Attribute("EngNo").Value;
                            retData.ChassisNo = ele.Attribute("ChassisNo").Value;
                            // Each of these lookups is a further database call, so one vehicle
                            // costs several round trips.
                            retData.Manufacturer = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ManufacturerId").Value);
                            retData.Model = GetCommonMstData(Convert.ToInt64(ele.Attribute("ModelId").Value));
                            retData.Color = GetCommonMstData(Convert.ToInt64(ele.Attribute("ColorId").Value));
                            retData.Customer = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("CustomerId").Value);
                        }
                    }
                }
            }
            return retData;
        }

        /// <summary>
        /// Loads the extended vehicle, registration, insurance and nominee details. Unlike
        /// GetVehicleVinfoPropetiesBasedOnVehicleId, each attribute is optional, and a missing one
        /// leaves that property at its VehicleData default.
        /// </summary>
        public VehicleData GetVehicleAndCRMInfoPropertiesBasedOnVehicleId(string vehicleId)
        {
            VehicleData retData = new VehicleData();
            long vehicleIdasLng = 0;
            bool isValidNumeric = long.TryParse(vehicleId, out vehicleIdasLng);
            if (!string.IsNullOrEmpty(vehicleId) && isValidNumeric)
            {

                XElement xEle = new XElement("Mst", new XElement("MstData",
                                                   new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicles)),
                                                   new XAttribute("VehicleId", vehicleId)));

                string result = dch.GetResultFromDataBase(SPName.USP_AutoServiceOthers.ToString(), xEle, TransType.GetVehicleAndCRMinfoPropetiesBasedOnVehicleId.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    foreach (var ele in data.Elements())
                    {
                        if (ele.Name.ToString() == "MstData")
                        {
                            // Only the presence of an attribute is checked, not its content. An
                            // empty value for a numeric or date field makes Convert throw, and
                            // that exception reaches the caller.
                            if (ele.Attribute("VehicleTypeId") != null)
                                retData.VehicleType = GetCommonMstData(Convert.ToInt64(ele.Attribute("VehicleTypeId").Value));
                            if (ele.Attribute("EngNo") != null)
                                retData.EngNo = ele.Attribute("EngNo").Value;
                            if (ele.Attribute("ChassisNo") != null)
                                retData.ChassisNo = ele.Attribute("ChassisNo").Value;
                            if (ele.Attribute("ManufacturerId") != null)
                                retData.Manufacturer = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ManufacturerId").Value);
                            if (ele.Attribute("ModelId") != null)
                                retData.Model = GetCommonMstData(Convert.ToInt64(ele.Attribute("ModelId").Value));
                            if (ele.Attribute("CustomerId") != null)
                                retData.Customer = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("CustomerId").Value);
                            if (ele.Attribute("SubName") != null)
                                retData.SubName = ele.Attribute("SubName").Value;
                            if (ele.Attribute("YearOfManufacture") != null)
                                retData.YearOfManufacture = ele.Attribute("YearOfManufacture").Value;
                            // Convert.ToDateTime parses the text with the current culture's rules.
                            if(ele.Attribute("DateOfRegistration")!=null)
                                retData.DateOfRegistration =Convert.ToDateTime(ele.Attribute("DateOfRegistration").Value);
                            if (ele.Attribute("LocationOfRTA") != null)
                                retData.LocationOfRTA = ele.Attribute("LocationOfRTA").Value;
                            // Here the colour is resolved through
                            // GetMasterDataFromDataBaseUsingMstId by its string id, not through
                            // GetCommonMstData as in the basic vehicle lookup.
                            if (ele.Attribute("ColorId") != null)
                                retData.Color = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ColorId").Value);
                            if (ele.Attribute("VehicleKey") != null)
                                retData.VehicleKey = ele.Attribute("VehicleKey").Value;
                            if (ele.Attribute("Hypothecation") != null)
                                retData.Hypothecation = ele.Attribute("Hypothecation").Value;
                            if (ele.Attribute("CubicCapacity") != null)
                                retData.CubicCapacity = ele.Attribute("CubicCapacity").Value;
                            if (ele.Attribute("FuelUsed") != null)
                                retData.FuelUsed = ele.Attribute("FuelUsed").Value;
                            if(ele.Attribute("InsuranceDueDate")!=null)
                                retData.InsuranceDueDate =Convert.ToDateTime(ele.Attribute("InsuranceDueDate").Value);
                            if (ele.Attribute("InsuranceType") != null)
                                retData.InsuranceType = ele.Attribute("InsuranceType").Value;
                            if (ele.Attribute("InsuranceCompany") != null)
                                retData.InsuranceCompany = ele.Attribute("InsuranceCompany").Value;
                            if (ele.Attribute("InsurancePolicyNo") != null)
                                retData.InsurancePolicyNo = ele.Attribute("InsurancePolicyNo").Value;
                            if (ele.Attribute("InsuranceValue") != null)
                                retData.InsuranceValue = Convert.ToDecimal(ele.Attribute("InsuranceValue").Value);
                            if (ele.Attribute("InsurancePremium") != null)
                                retData.InsurancePremium = Convert.ToDecimal(ele.Attribute("InsurancePremium").Value);
                            if (ele.Attribute("InsuranceInfo1") != null)
                                retData.InsuranceInfo1 = ele.Attribute("InsuranceInfo1").Value;
                            if (ele.Attribute("InsuranceInfo2") != null)
                                retData.InsuranceInfo2 = ele.Attribute("InsuranceInfo2").Value;
                            if (ele.Attribute("NomineeName") != null)
                                retData.NomineeName = ele.Attribute("NomineeName").Value;
                            // NomineeAge is the one field that is also checked for an empty value,
                            // so a blank age leaves the default instead of throwing.
                            if (ele.Attribute("NomineeAge") != null && !string.IsNullOrEmpty(ele.Attribute("NomineeAge").Value))
                                retData.NomineeAge = Convert.ToInt32(ele.Attribute("NomineeAge").Value);
                            if (ele.Attribute("NomineeRelation") != null)
                                retData.NomineeRelation = ele.Attribute("NomineeRelation").Value;
                        }
                    }
                }
            }
            return retData;
        }




        /// <summary>
        /// Turns each direct child of xele into one ItemIngradientsData, even when the child
        /// carries none of the expected attributes. xele must be non-null.
        /// </summary>
        public List<ItemIngradientsData> GetItemIngradientsData(XElement xele)
        {
            List<ItemIngradientsData> retData = new List<ItemIngradientsData>();
            foreach (var ele in xele.Elements())
            {
                ItemIngradientsData data = new ItemIngradientsData();
                if (ele.Attribute("RawMaterialId") != null)
                {
                    // Each raw material id costs one master lookup against the database.
                    data.Ingradient = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("RawMaterialId").Value);
                }
                if (ele.Attribute("FinishedProductId") != null)
                {
                    data.MstId = Convert.ToInt64(ele.Attribute("FinishedProductId").Value);
                }
                if (ele.Attribute("Qty") != null)
                {
                    data.Qty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                }
                if (ele.Attribute("Percentage") != null)
                {
                    data.Percentage = Convert.ToDecimal(ele.Attribute("Percentage").Value);
                }
                if (ele.Attribute("IsMasterBatch") != null)
                {
                    data.IsMasterBatch = Convert.ToInt32(ele.Attribute("IsMasterBatch").Value);
                }
                retData.Add(data);
            }
            return retData;
        }

        /// <summary>
        /// Reads elements three levels below xele. For example,
        /// &lt;Root&gt;&lt;A&gt;&lt;B&gt;&lt;Cost
        /// ComponentId="9"/&gt;&lt;/B&gt;&lt;/A&gt;&lt;/Root&gt; yields one entry built from the
        /// Cost element, while elements at shallower depths are ignored.
        /// </summary>
        public List<ItemAdhocCostData> GetItemAdhocCostData(XElement xele)
        {
            List<ItemAdhocCostData> retData = new List<ItemAdhocCostData>();
            // Every element at that depth becomes an entry. Attributes are optional, but any that
            // are present must convert to their numeric types or the method throws.
            foreach (var ele in xele.Elements().Elements().Elements())
            {
                ItemAdhocCostData data = new ItemAdhocCostData();
                if (ele.Attribute("ComponentId") != null)
                {
                    data.Component = GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ComponentId").Value);
                }
                if (ele.Attribute("MstId") != null)
                {
                    data.MstId = Convert.ToInt64(ele.Attribute("MstId").Value);
                }
                if (ele.Attribute("WeightLoss") != null)
                {
                    data.WeightLoss = Convert.ToDecimal(ele.Attribute("WeightLoss").Value);
                }
                if (ele.Attribute("StackHeight") != null)
                {
                    data.StackHeight = Convert.ToDecimal(ele.Attribute("StackHeight").Value);
                }
                if (ele.Attribute("Cost") != null)
                {
                    data.Cost = Convert.ToDecimal(ele.Attribute("Cost").Value);
                }
                if (ele.Attribute("CalcOnUnit") != null)
                {
                    data.CalcOnUnit = Convert.ToInt32(ele.Attribute("CalcOnUnit").Value);
                }
                retData.Add(data);
            }
            return retData;
        }

        /// <summary>
        /// Returns the stored procedure's raw string result for the product's grade. The caller
        /// receives whatever text comes back, including null or empty.
        /// </summary>
        public string GetGradeId(long productId)
        {
            XElement xEle = new XElement("Product", new XElement("ProductData", new XAttribute("ProductId", productId)));
            return dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), xEle, TransType.GetGradeIdBasedOnProductId.ToString());
        }

        /// <summary>
        /// Returns 0 for a null or empty reply. A reply that is not an integer throws
        /// FormatException from Convert.ToInt32.
        /// </summary>
        public int CheckIsItRawMaterialOrNot(long rawMaterialId)
        {
            int retval = 0;
            XElement xEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("RawMaterialId", rawMaterialId)));
            string result = dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), xEle, TransType.CheckIsItRawMaterialOrNot.ToString());
            if (!string.IsNullOrEmpty(result))
                retval = Convert.ToInt32(result);
            return retval;
        }

        /// <summary>
        /// Lists finished products for a brand. A brandId of zero or less returns an empty list
        /// without a database call.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetTop50FinishedProductsFromDataBaseBasedOnBrand(long brandId)
        {
            List<PrivoLia.CommonMstData> retData = new List<CommonMstData>();
            if (brandId > 0)
            {

                // Besides the brand, the request carries the Products type id and the RawMaterial
                // barcode type id. How these filter the rows is decided inside the stored
                // procedure.
                XElement xEle = new XElement("ProductsData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)),
                                                             new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)),
                                                             new XAttribute("BrandId", brandId)
                                        );

                string result = dch.GetResultFromDataBase(SPName.USP_Top50FinishedProducts.ToString(), xEle, TransType.GetTop50FinishedProductsFromDataBaseBasedOnBrand.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement data = XElement.Parse(result);
                    if (data != null && data.HasElements)
                    {
                        // Every returned element becomes one entry, in reply order. The number of
                        // entries is whatever the procedure returns.
                        foreach (var ele in data.Elements())
                        {
                            CommonMstData commondata = GetCommonMstDataByGivenXElement(ele);
                            retData.Add(commondata);
                        }
                    }
                }


            }
            return retData;
        }





    }
}
