/*
 * Looks up master, party, balance, company currency, room type, vehicle, ingredient, ad hoc cost
 * and production product data through dch.GetResultFromDataBase, and sums report columns by
 * reflection. Most lookups follow one path: they build a small XElement request, pass it with the
 * names of an SPName and a TransType value, parse the returned string as XML, and map each child
 * element into a data object through converters such as GetCommonMstDataByGivenXElement,
 * GetPartyMstData or GetCommonMstData. Single-record lookups keep only the last child returned,
 * and an empty result leaves a freshly constructed default object. Some methods wrap the call in
 * an empty catch, so a failure also yields that default; the others let parse and conversion
 * errors reach the caller. The ValidateWithGivenIdAndList overloads keep a caller-owned list to
 * one instance per Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia.Helpers;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Finds one master record by name within a set of type ids and returns an empty
        /// CommonMstData when nothing matches or any step throws, because the catch below swallows
        /// every exception.
        /// </summary>
        public CommonMstData GetMasterDataFromDataBaseUsingName(string name, int typeId)
        {
            TrailVersionHelper tvhl = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // Some typeId codes expand to a whole group of type ids: 1 to 6, 11, 22 to 26 and
                // 101. Any other value is sent as a single literal type id. For example, typeId 7
                // produces exactly one TypeIdData element with TypeId="7".
                List<int> typeIdsList = new List<int>();
                if (typeId == 1)
                    typeIdsList = new MstTypeGroup().AccountsGroup;
                else if (typeId == 2)
                    typeIdsList = new MstTypeGroup().PartiesGroup;
                else if (typeId == 3)
                    typeIdsList = new MstTypeGroup().NonPartiesAccountsGroup;
                else if (typeId == 4)
                    typeIdsList = new MstTypeGroup().TaxAccountsGroup;
                else if (typeId == 5)
                    typeIdsList = new MstTypeGroup().PartiesGroupWithCashBankAccounts;
                else if (typeId == 6)
                    typeIdsList = new MstTypeGroup().CashBankAccountsGroup;
                else if (typeId == 11)
                    typeIdsList = new MstTypeGroup().IncomesAccountsGroup;
                else if (typeId == 22)
                {
                    typeIdsList = new MstTypeGroup().CustomerAccountsWithCashBankAccounts;
                }
                else if (typeId == 23)
                {
                    typeIdsList = new MstTypeGroup().SupplierAccountsWithCashBankAccounts;
                }
                else if (typeId == 24)
                {
                    typeIdsList = new MstTypeGroup().BankAndODAccountsGroup;
                }
                else if (typeId == 25)
                {
                    typeIdsList = new MstTypeGroup().ControlAccountsGroup;
                }
                else if (typeId == 26)
                {
                    typeIdsList = new MstTypeGroup().PurchaseAccountsWithInventoryGroup;
                }
                else if (typeId == 101)
                {
                    // Code 101 is AccountsGroup with the ProfitandLossAppropriation type id
                    // appended, so the name search also covers that one extra type.
                    typeIdsList = new MstTypeGroup().AccountsGroup;
                    typeIdsList.Add(Convert.ToInt32(MstTypeId.ProfitandLossAppropriation));
                }
                else
                    typeIdsList.Add(typeId);

                // The request carries the name once, plus one TypeIdData child per type id. For
                // typeId 2 it holds as many children as PartiesGroup has entries.
                XElement xEle = new XElement("Mst", new XAttribute("Name", name));
                foreach (int id in typeIdsList)
                {
                    xEle.Add(new XElement("TypeIdData", new XAttribute("TypeId", id)));
                }

                String resultStr = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xEle, TransType.GetMstDataUsingNameAndTypeId.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    if (xEleString != null && xEleString.HasElements)
                    {
                        // Each returned element overwrites the previous result, so if several
                        // records come back under the same name, the last one is returned.
                        foreach (XElement xEle2 in xEleString.Elements())
                        {
                            commonMstData = GetCommonMstDataByGivenXElement(xEle2);
                        }
                    }
                }
            }
            catch 
            { 
            }

            return commonMstData;
        }

        /// <summary>
        /// Same name lookup as GetMasterDataFromDataBaseUsingName, but it maps the row into
        /// PartyMstData and asks for GetPartyMstDataByNameAndTypeId. Only codes 1 to 6 expand to
        /// groups here. Codes 11 and 22 to 26 and 101 are sent as literal type ids, so they do not
        /// behave as in the CommonMstData version.
        /// </summary>
        public PartyMstData GetPartyMstDataFromDataBaseUsingNameAndTypeId(string name, int typeId)
        {
            TrailVersionHelper tvhl = new TrailVersionHelper();
            PartyMstData partyMstData = new PartyMstData();
            try
            {
                List<int> typeIdsList = new List<int>();
                if (typeId == 1)
                    typeIdsList = new MstTypeGroup().AccountsGroup;
                else if (typeId == 2)
                    typeIdsList = new MstTypeGroup().PartiesGroup;
                else if (typeId == 3)
                    typeIdsList = new MstTypeGroup().NonPartiesAccountsGroup;
                else if (typeId == 4)
                    typeIdsList = new MstTypeGroup().TaxAccountsGroup;
                else if (typeId == 5)
                    typeIdsList = new MstTypeGroup().PartiesGroupWithCashBankAccounts;
                else if (typeId == 6)
                    typeIdsList = new MstTypeGroup().CashBankAccountsGroup;
                else
                    typeIdsList.Add(typeId);

                XElement xEle = new XElement("Mst", new XAttribute("Name", name));
                foreach (int id in typeIdsList)
                {
                    xEle.Add(new XElement("TypeIdData", new XAttribute("TypeId", id)));
                }
                String resultStr = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), xEle, TransType.GetPartyMstDataByNameAndTypeId.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    if (xEleString != null && xEleString.HasElements)
                    {
                        // As in the CommonMstData lookup, the last returned element wins, and the
                        // empty catch turns any failure into a default PartyMstData.
                        foreach (XElement xEle2 in xEleString.Elements())
                        {
                            partyMstData = GetPartyMstData(xEle2);
                        }
                    }
                }
            }
            catch
            {
            }
            return partyMstData;
        }

        /// <summary>
        /// Fetches alias data for a master id given as a string. The id is copied into the MstId
        /// attribute as it is, with no numeric check here.
        /// </summary>
        public CommonMstData GetMasterAliasDataFromDataBaseUsingMstId(string mstId)
        {
            TrailVersionHelper tvhl = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                XElement xEle = new XElement("Mst", new XAttribute("MstId", mstId));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_MST_MasterAliasListUsingMstId.ToString(), xEle, TransType.GetMstAliasDataUsingMstId.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    if (xEleString != null && xEleString.HasElements)
                    {
                        foreach (XElement xEle2 in xEleString.Elements())
                        {
                            commonMstData = GetCommonMstDataByGivenXElement(xEle2);
                        }
                    }
                }
            }
            catch
            {
            }

            return commonMstData;
        }

        /// <summary>
        /// Writes column totals into _summaryData: for each formula element with Total="1" and a
        /// ColumnType of Amount, Qty or Rate, it sums the property named by ColumnName over every
        /// item in list and stores the formatted sum as a string on the matching property of
        /// _summaryData. An empty list or a null formulaXEle leaves _summaryData untouched.
        /// </summary>
        public void GetSummaryDataForFormulaXEle(IEnumerable<Object> list, XElement formulaXEle, Object _summaryData)
        {
            if (list.Count() > 0)
            {
                if (formulaXEle != null)
                {
                    foreach (XElement xEle in formulaXEle.Elements())
                    {
                        // ColumnName and ColumnType must exist on every formula element, because
                        // .Value is read without a null check. Total is optional and counts as 0
                        // when it is absent.
                        string name = xEle.Attribute("ColumnName").Value;
                        string columnType = xEle.Attribute("ColumnType").Value;
                        int total = 0;
                        if (xEle.Attribute("Total") != null)
                        {
                            total = Convert.ToInt32(xEle.Attribute("Total").Value);
                        }
                        string commaventForm = DecimalFormat(columnType);
                        if (total == 1)
                        {
                            if (columnType.Equals("Amount") || columnType.Equals("Qty") || columnType.Equals("Rate"))
                            {
                                // The first item is only used to test that the property exists on
                                // the item type and that its value is not empty before summing the
                                // whole list.
                                var li = CheckForValuesIsNullOrEmpty(list);
                                if (li != null)
                                {
                                    System.Reflection.PropertyInfo property = li.GetType().GetProperty(name);
                                    if (property != null)
                                    {
                                        string value = property.GetValue(li, null).ToString();
                                        if (!string.IsNullOrEmpty(value))
                                        {
                                            // The cast unboxes, so every item's property must hold
                                            // a decimal. Example: two Amount values, 10.5 and
                                            // 4.25, sum to 14.75, which is then formatted with the
                                            // Amount format string.
                                            decimal lst = list.Sum(x => (decimal)x.GetType().GetProperty(name).GetValue(x, null));
                                            string sumOfLst = lst.ToString(commaventForm);
                                            // The target property on _summaryData receives a
                                            // string, so it must be declared as a string. A
                                            // missing property there makes GetProperty return
                                            // null, and SetValue then throws.
                                            _summaryData.GetType().GetProperty(name).SetValue(_summaryData, sumOfLst, null);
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
        /// Returns the first element of list, or null when list is empty. Only the first element is
        /// ever enumerated.
        /// </summary>
        private Object CheckForValuesIsNullOrEmpty(IEnumerable<Object> list)
        {
            foreach (var vou in list)
            {
                return vou;
            }
            return null;
        }

        /// <summary>
        /// Maps a column type to a numeric format string built from the login session's decimal
        /// places for Amount or Qty. Any other type, such as Rate, gets an empty format, and
        /// decimal.ToString with an empty format falls back to the general format.
        /// </summary>
        private string DecimalFormat(string columnType)
        {
            string decimalFormat = string.Empty;
            if (columnType.Equals("Amount"))
            {
                decimalFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            }
            if (columnType.Equals("Qty"))
            {
                decimalFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            }
            return decimalFormat;
        }

        /// <summary>
        /// Returns the integer flag the query yields for the product. int.TryParse leaves 0 when
        /// the result is null, empty or not a number.
        /// </summary>
        public int CheckProductIsInventoryOrNonInventory(long productId)
        {
            int isProductNonInventory = 0;
            XElement xEle = new XElement("Mst", new XAttribute("ProductId", productId));
            String resultStr = dch.GetResultFromDataBase(SPName.USP_CheckProductIsNonInventory.ToString(), xEle, TransType.CheckProductIsNonInventory.ToString());
            int.TryParse(resultStr, out isProductNonInventory);
            return isProductNonInventory;
        }

        /// <summary>
        /// Returns 0 without querying when partyId is 0 or negative. Otherwise it reads
        /// PartyBalance from the returned elements, keeping the last one's value. A missing
        /// attribute or a non-numeric value throws to the caller, since there is no catch.
        /// </summary>
        public decimal GetPartyBalanceById(long partyId)
        {
            decimal partyBal = 0;
            if (partyId > 0)
            {
                XElement xEle = new XElement("Party", new XElement("PartyData", new XAttribute("PartyId", partyId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), xEle, TransType.GetPartyBalanceByGivenParty.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    foreach (XElement xEle2 in xEleString.Elements())
                    {
                        partyBal = Convert.ToDecimal(xEle2.Attribute("PartyBalance").Value);
                    }
                }
            }
            return partyBal;
        }

        /// <summary>
        /// Reads CompanyCurrencyId from the company info row and resolves it through the string
        /// overload of GetCommonMstData. On an empty result or any exception, an empty
        /// CommonMstData is returned.
        /// </summary>
        public CommonMstData GetCompanyCurrency()
        {
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                XElement xEle = new XElement("CompanyInfo");

                String resultStr = dch.GetResultFromDataBase(SPName.USP_CompanyInfo.ToString(), xEle, TransType.GetCompanyInfoData.ToString());
                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    foreach (XElement xEle2 in xEleString.Elements())
                    {
                        commonMstData = GetCommonMstData(xEle2.Attribute("CompanyCurrencyId").Value);
                    }
                }
            }
            catch
            {

            }
            return commonMstData;
        }
        /// <summary>
        /// Keeps list to one instance per Id. If no entry has data.Id, data is added and returned.
        /// Otherwise the stored instance is returned instead of data. For example, with list
        /// holding A (Id 7), passing B (Id 7) returns A and leaves list unchanged. A null data or
        /// an Id of 0 or below is returned as it is and never added.
        /// </summary>
        public CommonMstData ValidateWithGivenIdAndList(CommonMstData data, List<CommonMstData> list)
        {
            if (data != null && data.Id > 0)
            {
                List<CommonMstData> str = list.Where(x => x.Id == data.Id).ToList();
                if (str != null && str.Count == 0)
                    list.Add(data);
                else
                    return str[0];
            }
            return data;
        }

        /// <summary>
        /// Same de-duplication as the CommonMstData overload, keyed on BaseData.Id, so
        /// data.BaseData must be set whenever data is not null.
        /// </summary>
        public PartyMstData ValidateWithGivenIdAndList(PartyMstData data, List<PartyMstData> list)
        {
            if (data != null && data.BaseData.Id > 0)
            {
                List<PartyMstData> str = list.Where(x => x.BaseData.Id == data.BaseData.Id).ToList();
                if (str != null && str.Count == 0)
                    list.Add(data);
                else
                    return str[0];
            }
            return data;
        }

        /// <summary>
        /// Same de-duplication for MstType, keyed on Id.
        /// </summary>
        public MstType ValidateWithGivenIdAndList(MstType data, List<MstType> list)
        {
            if (data != null && data.Id > 0)
            {
                List<MstType> str = list.Where(x => x.Id == data.Id).ToList();
                if (str != null && str.Count == 0)
                    list.Add(data);
                else
                    return str[0];
            }
            return data;
        }


        /// <summary>
        /// Resolves a room's room type. The query returns rows carrying RoomTypeId, and each one
        /// that has it is loaded through GetMasterDataFromDataBaseUsingMstId, with the last one
        /// kept. A roomId of 0 or below returns an empty CommonMstData without a query.
        /// </summary>
        public CommonMstData GetRoomTypeOfSelectedRoom(long roomId)
        {
            CommonMstData commonMstData = new CommonMstData();
            if (roomId > 0)
            {
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", roomId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_GroupCheckIn.ToString(), xEle, TransType.GetHotelRoomTypeByRoomId.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    foreach (XElement xEle2 in xEleString.Elements())
                    {
                        if (xEle2.Attribute("RoomTypeId") != null)
                            commonMstData = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("RoomTypeId").Value);
                    }
                }
            }
            return commonMstData;

        }
        /// <summary>
        /// Loads basic vehicle properties for a numeric vehicle id. A vehicleId that does not parse
        /// as a long returns an empty VehicleData without a query.
        /// </summary>
        public VehicleData GetVehicleVinfoPropetiesBasedOnVehicleId(string vehicleId)
        {
            VehicleData vehData = new VehicleData();
            long vehId = 0;
            bool vehcheck = long.TryParse(vehicleId, out vehId);
            if (!string.IsNullOrEmpty(vehicleId) && vehcheck)
            {
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId",
                    Convert.ToInt32(MstTypeId.Vehicles)), new XAttribute("VehicleId", vehicleId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_AutoServiceOthers.ToString(), xEle,
                    TransType.GetVehicleVinfoPropetiesBasedOnVehicleId.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    foreach (XElement xEle2 in xEleString.Elements())
                    {
                        // Only children named MstData are mapped. Every attribute read below must
                        // be present, because a missing one throws on .Value and nothing here
                        // catches it.
                        if (xEle2.Name.ToString() == "MstData")
                        {
                            // Ids are converted with Convert.ToInt64 before GetCommonMstData, so a
                            // non-numeric id throws. Manufacturer and Customer instead go through
                            // the string-based GetMasterDataFromDataBaseUsingMstId.
                            vehData.VehicleType = GetCommonMstData(Convert.ToInt64(xEle2.Attribute("VehicleTypeId").Value));
                            vehData.EngNo = xEle2.Attribute("EngNo").Value;
                            vehData.ChassisNo = xEle2.Attribute("ChassisNo").Value;
                            vehData.Manufacturer = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("ManufacturerId").Value);
                            vehData.Model = GetCommonMstData(Convert.ToInt64(xEle2.Attribute("ModelId").Value));
                            vehData.Color = GetCommonMstData(Convert.ToInt64(xEle2.Attribute("ColorId").Value));
                            vehData.Customer = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("CustomerId").Value);
                        }
                    }

                }

            }
            return vehData;
        }

        /// <summary>
        /// Loads the full vehicle record, including registration, insurance and nominee fields, for
        /// a numeric vehicle id. Unlike the basic lookup, each attribute is optional, and an absent
        /// attribute leaves that VehicleData field at its default.
        /// </summary>
        public VehicleData GetVehicleAndCRMInfoPropertiesBasedOnVehicleId(string vehicleId)
        {
            VehicleData vehData = new VehicleData();
            long vehId = 0;
            bool vehcheck = long.TryParse(vehicleId, out vehId);
            if (!string.IsNullOrEmpty(vehicleId) && vehcheck)
            {
                XElement xEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId",
                    Convert.ToInt32(MstTypeId.Vehicles)), new XAttribute("VehicleId", vehicleId)));
                String resultStr = dch.GetResultFromDataBase(SPName.USP_AutoServiceOthers.ToString(), xEle, TransType.GetVehicleAndCRMinfoPropetiesBasedOnVehicleId.ToString());
                
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    foreach (XElement xEle2 in xEleString.Elements())
                    {
                        if (xEle2.Name.ToString() == "MstData")
                        {
                            if (xEle2.Attribute("VehicleTypeId") != null)
                                vehData.VehicleType = GetCommonMstData(Convert.ToInt64(xEle2.Attribute("VehicleTypeId").Value));
                            if (xEle2.Attribute("EngNo") != null)
                                vehData.EngNo = xEle2.Attribute("EngNo").Value;
                            if (xEle2.Attribute("ChassisNo") != null)
                                vehData.ChassisNo = xEle2.Attribute("ChassisNo").Value;
                            if (xEle2.Attribute("ManufacturerId") != null)
                                vehData.Manufacturer = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("ManufacturerId").Value);
                            if (xEle2.Attribute("ModelId") != null)
                                vehData.Model = GetCommonMstData(Convert.ToInt64(xEle2.Attribute("ModelId").Value));
                            
                            if (xEle2.Attribute("CustomerId") != null)
                                vehData.Customer = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("CustomerId").Value);
                            if (xEle2.Attribute("SubName") != null)
                                vehData.SubName = xEle2.Attribute("SubName").Value;
                            if (xEle2.Attribute("YearOfManufacture") != null)
                                vehData.YearOfManufacture = xEle2.Attribute("YearOfManufacture").Value;
                            // Dates and decimals are converted with Convert, which uses the
                            // current culture. A value in another culture's format can throw or be
                            // misread.
                            if (xEle2.Attribute("DateOfRegistration") != null)
                                vehData.DateOfRegistration = Convert.ToDateTime(xEle2.Attribute("DateOfRegistration").Value);
                            if (xEle2.Attribute("LocationOfRTA") != null)
                                vehData.LocationOfRTA = xEle2.Attribute("LocationOfRTA").Value;
                            if (xEle2.Attribute("ColorId") != null)
                                vehData.Color = GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("ColorId").Value);
                            if (xEle2.Attribute("VehicleKey") != null)
                                vehData.VehicleKey = xEle2.Attribute("VehicleKey").Value;
                            if (xEle2.Attribute("Hypothecation") != null)
                                vehData.Hypothecation = xEle2.Attribute("Hypothecation").Value;

                            if (xEle2.Attribute("CubicCapacity") != null)
                                vehData.CubicCapacity = xEle2.Attribute("CubicCapacity").Value;
                            if (xEle2.Attribute("FuelUsed") != null)
                                vehData.FuelUsed = xEle2.Attribute("FuelUsed").Value;
                            if (xEle2.Attribute("InsuranceDueDate") != null)
                                vehData.InsuranceDueDate = Convert.ToDateTime(xEle2.Attribute("InsuranceDueDate").Value);
                            if (xEle2.Attribute("InsuranceType") != null)
                                vehData.InsuranceType = xEle2.Attribute("InsuranceType").Value;
                            if (xEle2.Attribute("InsuranceCompany") != null)
                                vehData.InsuranceCompany = xEle2.Attribute("InsuranceCompany").Value;
                            if (xEle2.Attribute("InsurancePolicyNo") != null)
                                vehData.InsurancePolicyNo = xEle2.Attribute("InsurancePolicyNo").Value;
                            if (xEle2.Attribute("InsuranceValue") != null)
                                vehData.InsuranceValue = Convert.ToDecimal(xEle2.Attribute("InsuranceValue").Value);
                            if (xEle2.Attribute("InsurancePremium") != null)
                                vehData.InsurancePremium = Convert.ToDecimal(xEle2.Attribute("InsurancePremium").Value);
                            if (xEle2.Attribute("InsuranceInfo1") != null)
                                vehData.InsuranceInfo1 = xEle2.Attribute("InsuranceInfo1").Value;
                            if (xEle2.Attribute("InsuranceInfo2") != null)
                                vehData.InsuranceInfo2 = xEle2.Attribute("InsuranceInfo2").Value;
                            if (xEle2.Attribute("NomineeName") != null)
                                vehData.NomineeName = xEle2.Attribute("NomineeName").Value;
                            if (xEle2.Attribute("NomineeAge") != null)
                                vehData.NomineeAge = Convert.ToInt32(xEle2.Attribute("NomineeAge").Value);
                            if (xEle2.Attribute("NomineeRelation") != null)
                                vehData.NomineeRelation = xEle2.Attribute("NomineeRelation").Value;

                        }
                    }
                }
            }
            return vehData;
        }


        /// <summary>
        /// Builds one ItemIngradientsData per direct child of xele, in document order, so a child
        /// with no attributes still adds a default entry. Each child with a RawMaterialId triggers
        /// its own GetMasterDataFromDataBaseUsingMstId call.
        /// </summary>
        public List<ItemIngradientsData> GetItemIngradientsData(XElement xele)
        {
            List<ItemIngradientsData> ingredientsList = new List<ItemIngradientsData>();
            ItemIngradientsData items;
            foreach (XElement xle in xele.Elements())
            {
                items = new ItemIngradientsData();
                if (xle.Attribute("RawMaterialId") != null)
                {
                    items.Ingradient = GetMasterDataFromDataBaseUsingMstId(xle.Attribute("RawMaterialId").Value);
                }
                if (xle.Attribute("FinishedProductId") != null)
                    items.MstId = Convert.ToInt64(xle.Attribute("FinishedProductId").Value);
                if (xle.Attribute("Qty") != null)
                    items.Qty = Convert.ToDecimal(xle.Attribute("Qty").Value);
                if (xle.Attribute("Percentage") != null)
                    items.Percentage = Convert.ToDecimal(xle.Attribute("Percentage").Value);
                if (xle.Attribute("IsMasterBatch") != null)
                    items.IsMasterBatch = Convert.ToInt32(xle.Attribute("IsMasterBatch").Value);
                ingredientsList.Add(items);
            }
            return ingredientsList;
        }

        /// <summary>
        /// Reads rows three levels below xele. For root/A/B/C, only the C elements become
        /// ItemAdhocCostData entries, and elements at any other depth are ignored. A missing
        /// attribute leaves that field at its default, and ComponentId triggers one master lookup
        /// per row.
        /// </summary>
        public List<ItemAdhocCostData> GetItemAdhocCostData(XElement xele)
        {
            List<ItemAdhocCostData> ingredientsList = new List<ItemAdhocCostData>();
            ItemAdhocCostData items;

            foreach (XElement xle in xele.Elements().Elements().Elements())
            {
                items = new ItemAdhocCostData();
                if (xle.Attribute("ComponentId") != null)
                {
                    items.Component = GetMasterDataFromDataBaseUsingMstId(xle.Attribute("ComponentId").Value);
                }
                if (xle.Attribute("MstId") != null)
                    items.MstId = Convert.ToInt64(xle.Attribute("MstId").Value);
                if (xle.Attribute("WeightLoss") != null)
                    items.WeightLoss = Convert.ToDecimal(xle.Attribute("WeightLoss").Value);
                if (xle.Attribute("StackHeight") != null)
                    items.StackHeight = Convert.ToDecimal(xle.Attribute("StackHeight").Value);
                if (xle.Attribute("Cost") != null)
                    items.Cost = Convert.ToDecimal(xle.Attribute("Cost").Value);
                if (xle.Attribute("CalcOnUnit") != null)
                    items.CalcOnUnit = Convert.ToInt32(xle.Attribute("CalcOnUnit").Value);
                ingredientsList.Add(items);
            }
            return ingredientsList;
        }

        /// <summary>
        /// Returns the raw result string without parsing, so callers receive null or empty exactly
        /// as GetResultFromDataBase gives it.
        /// </summary>
        public string GetGradeId(long productId)
        {
            XElement xele = new XElement("Product", new XElement("ProductData", new XAttribute("ProductId", productId)));
            return dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), xele, TransType.GetGradeIdBasedOnProductId.ToString());
        }

        /// <summary>
        /// Returns 0 for a null or empty result. A non-numeric result makes Convert.ToInt32 throw,
        /// unlike the TryParse used in CheckProductIsInventoryOrNonInventory.
        /// </summary>
        public int CheckIsItRawMaterialOrNot(long rawMaterialId)
        {
            int isRawMaterial = 0;
            XElement xEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("RawMaterialId", rawMaterialId)));
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductionProduction.ToString(), xEle, TransType.CheckIsItRawMaterialOrNot.ToString());
            if (!string.IsNullOrEmpty(resultStr))
                isRawMaterial = Convert.ToInt32(resultStr);
            return isRawMaterial;
        }


        #region Get production extra related informations
        /// <summary>
        /// Lists the finished products for a brand, mapping every returned child into CommonMstData
        /// in order. A brandId of 0 or below returns an empty list without a query.
        /// </summary>
        public List<CommonMstData> GetTop50FinishedProductsFromDataBaseBasedOnBrand(long brandId)
        {
            List<CommonMstData> finishedProductsList = new List<CommonMstData>();
            if (brandId > 0)
            {
                // The request is a single ProductsData element carrying the raw material barcode
                // type, the Products type id and the brand id as attributes.
                XElement xEle = new XElement("ProductsData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)), new XAttribute("BrandId", brandId));

                String resultStr = dch.GetResultFromDataBase(SPName.USP_Top50FinishedProducts.ToString(), xEle, TransType.GetTop50FinishedProductsFromDataBaseBasedOnBrand.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    if (xEleString != null && xEleString.HasElements)
                    {
                        CommonMstData data;
                        foreach (XElement xEle2 in xEleString.Elements())
                        {
                            data = GetCommonMstDataByGivenXElement(xEle2);
                            finishedProductsList.Add(data);
                        }
                    }
                }
            }
            return finishedProductsList;
        }

        /// <summary>
        /// Lists products and raw materials for a location in CommonMstData form. A locationId of 0
        /// or below returns an empty list without a query.
        /// </summary>
        public List<CommonMstData> GetTop50ProductsAndLocationWiseRawMaterialsFromDataBase(long locationId)
        {
            List<CommonMstData> rawProductsList = new List<CommonMstData>();
            if (locationId > 0)
            {
                // Name is sent as the literal "%" together with the Products type id and the
                // location. The BarcodeData element added next sits beside MstData under Mst, not
                // inside it.
                XElement xEleGP = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)), new XAttribute("Name", "%"), new XAttribute("LocationId", locationId)));
                XElement xEleBrg = new XElement("BarcodeData");
                xEleBrg.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                xEleGP.Add(xEleBrg);
                String resultStr = dch.GetResultFromDataBase(SPName.USP_Top50ProduMstByLocationForCmnMst.ToString(), xEleGP, TransType.GetTop50ProductMstListForProductsAndLocationWiseRawMaterialsByNameByCommonMstFormat.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement xEleString = XElement.Parse(resultStr);
                    if (xEleString != null && xEleString.HasElements)
                    {
                        CommonMstData data;
                        foreach (XElement xEle2 in xEleString.Elements())
                        {
                            data = GetCommonMstDataByGivenXElement(xEle2);
                            rawProductsList.Add(data);
                        }
                    }
                }
            }
            return rawProductsList;
        }

        /// <summary>
        /// Delegates to GetPartyMstBasedOnBranchResult only when branch has an Id above 0. A
        /// missing branch, or any exception from that call, yields an empty list, since lst keeps
        /// its initial value.
        /// </summary>
        public List<PartyMstData> GetPartyListWithCashAndBankAccountsBasedOnBranchInPartyMst(List<int> mstTypeList, MasterType productsType, CommonMstData branch)
        {
            List<PartyMstData> lst = new List<PartyMstData>();
            try
            {
                if (branch != null && branch.Id > 0)
                    lst = GetPartyMstBasedOnBranchResult(mstTypeList, productsType, branch.Id);
            }
            catch
            {
            }
            return lst;
        }

        #endregion
    }
}
