/*
 * Turns party master XML into PartyMstData objects and resolves master, party, item and menu
 * records by id or name. GetPartyMstDataById and GetPartyMstDataByName build a small request
 * element and pass it to dch.GetResultFromDataBase. They parse the reply with cmh and hand each
 * child element to GetPartyMstData(XElement), which fills the base fields and then reads each
 * known child section by its element name. Ids referenced in those sections resolve through
 * GetCommonMstData against the shared LoginUserSession._LoginMstDataList. The ByGivenList methods
 * search a list the caller supplies, and the party and item ones append records fetched on a miss.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
   public partial class ListHelper
    {
        //FromXMLString
        public PartyMstData GetPartyMstData(XElement typeXEle)
        {
            // The object is created before the null check, so a null element gives back an empty
            // PartyMstData rather than null.
            PartyMstData data = new PartyMstData();
            if (typeXEle != null)
            {
                // MstId, Name, TypeId, TypeName, Code, Description, Inactive, ParentId and GroupId
                // are read with no null check. If any of them is absent, Attribute returns null
                // and .Value throws a NullReferenceException, and non-numeric text in the numeric
                // ones makes Convert throw a FormatException.
                data.BaseData.Id =Convert.ToInt64(typeXEle.Attribute("MstId").Value);
                data.BaseData.Name = typeXEle.Attribute("Name").Value;
                data.BaseData.TypeId = Convert.ToInt32(typeXEle.Attribute("TypeId").Value);
                data.BaseData.TypeName = typeXEle.Attribute("TypeName").Value;
                // VoucherSeriesText is optional; when it is absent the property keeps whatever
                // value the new PartyMstData started with.
                if (typeXEle.Attribute("VoucherSeriesText") != null)
                {
                    data.VoucherSeriesText = typeXEle.Attribute("VoucherSeriesText").Value;
                }
                data.BaseData.Code = typeXEle.Attribute("Code").Value;
                data.BaseData.Description = typeXEle.Attribute("Description").Value;
                data.BaseData.Inactive = Convert.ToInt32(typeXEle.Attribute("Inactive").Value); 
                data.BaseData.ParentId = Convert.ToInt64(typeXEle.Attribute("ParentId").Value);
                data.BaseData.GroupId = Convert.ToInt32(typeXEle.Attribute("GroupId").Value);
                // RoleId is optional and keeps its default when absent.
                if (typeXEle.Attribute("RoleId") != null)
                    data.BaseData.RoleId = Convert.ToInt32(typeXEle.Attribute("RoleId").Value);
                // A GroupId of 0 makes a group object from ParentId and the optional ParentName,
                // e.g. GroupId="0", ParentId="12", ParentName="Debtors" gives Group {Id 12, Name
                // "Debtors"}. For any nonzero GroupId, Group is not assigned here.
                if (data.BaseData.GroupId == 0)
                {
                    MstType grp = new MstType();
                    grp.Id = data.BaseData.ParentId;
                    if (typeXEle.Attribute("ParentName") != null)
                        grp.Name = typeXEle.Attribute("ParentName").Value;
                    data.BaseData.Group = grp;
                }
                if (typeXEle.Attribute("ConsiderForMRP") != null)
                {
                    // The flag arrives as an integer: "0" becomes false and "1" or any other
                    // nonzero number becomes true, while text such as "true" makes Convert.ToInt32
                    // throw.
                    data.ConsiderforMRP =Convert.ToBoolean(Convert.ToInt32(typeXEle.Attribute("ConsiderForMRP").Value));
                }
                // Child sections are matched by exact, case-sensitive element name, and elements
                // with any other name are skipped. A repeated single section overwrites the
                // earlier one, while the three list sections append.
                if (typeXEle.HasElements)
                {
                    foreach (XElement subsubXEle in typeXEle.Elements())
                    {
                        if (subsubXEle.Name.ToString().Equals("PreferencesData"))
                        {
                            // The sales unit is built straight from its id and name attributes,
                            // with no lookup in the session list, so only Id and Name are set on
                            // it.
                            if (subsubXEle.Attribute("SalesUnitId") != null)
                            {
                                CommonMstData item = new CommonMstData();
                                item.Id =Convert.ToInt64(subsubXEle.Attribute("SalesUnitId").Value);
                                if (subsubXEle.Attribute("SaleUnitName") != null)
                                    item.Name = subsubXEle.Attribute("SaleUnitName").Value;

                                data.PreferencesData.ReferedBy = item;
                            }
                            // Each optional id in this section resolves through
                            // GetCommonMstData(string), so an id that is zero, unparsable or
                            // absent from the session list yields an empty CommonMstData instead
                            // of an error.
                            if (subsubXEle.Attribute("PriceListId") != null)
                            {
                                data.PreferencesData.PriceList = GetCommonMstData(subsubXEle.Attribute("PriceListId").Value);
                            }
                            if (subsubXEle.Attribute("AgentId") != null)
                            {
                                data.PreferencesData.Agent = GetCommonMstData(subsubXEle.Attribute("AgentId").Value);
                            }
                            if (subsubXEle.Attribute("TransporterId") != null)
                            {
                                data.PreferencesData.Transporter = GetCommonMstData(subsubXEle.Attribute("TransporterId").Value);
                            }
                            if (subsubXEle.Attribute("ExecutiveId") != null)
                            {
                                data.PreferencesData.Executive = GetCommonMstData(subsubXEle.Attribute("ExecutiveId").Value);
                            }
                            if (subsubXEle.Attribute("PurchaseAccountId") != null)
                            {
                                data.PreferencesData.CostCentre = GetCommonMstData(subsubXEle.Attribute("PurchaseAccountId").Value);
                            }
                            if (subsubXEle.Attribute("PurchaseUnitId") != null)
                            {
                                data.PreferencesData.DiscStructure = GetCommonMstData(subsubXEle.Attribute("PurchaseUnitId").Value);
                            }
                            if (subsubXEle.Attribute("CurrencyId") != null)
                            {
                                data.PreferencesData.Currency = GetCommonMstData(subsubXEle.Attribute("CurrencyId").Value);
                            }

                            // Unlike the ids above, CreditLimit, DueDays and LeadDays are required
                            // on every PreferencesData element and throw when absent or
                            // non-numeric.
                            data.PreferencesData.CreditLimit =Convert.ToDecimal(subsubXEle.Attribute("CreditLimit").Value);
                            data.PreferencesData.DueDays = Convert.ToInt32(subsubXEle.Attribute("DueDays").Value);
                            data.PreferencesData.LeadDays = Convert.ToInt32(subsubXEle.Attribute("LeadDays").Value);
                        }
                        else if (subsubXEle.Name.ToString().Equals("AddressData"))
                        {
                            // Every address attribute must be present, even with an empty value,
                            // because each one is read through .Value with no null check.
                            data.AddressData.Address1 = subsubXEle.Attribute("Address1").Value;
                            data.AddressData.Address2 = subsubXEle.Attribute("Address2").Value;
                            data.AddressData.Address3 = subsubXEle.Attribute("Address3").Value;
                            data.AddressData.City = subsubXEle.Attribute("City").Value;
                            data.AddressData.State = subsubXEle.Attribute("State").Value;
                            data.AddressData.Country = subsubXEle.Attribute("Country").Value;
                            data.AddressData.PIN = subsubXEle.Attribute("PIN").Value;
                            data.AddressData.MobileNo = subsubXEle.Attribute("MobileNo").Value;
                            data.AddressData.AltMobileNo = subsubXEle.Attribute("AltMobileNo").Value;
                            data.AddressData.OfficeNo = subsubXEle.Attribute("OfficeNo").Value;
                            data.AddressData.ResidenceNo = subsubXEle.Attribute("ResidenceNo").Value;
                            data.AddressData.ContactPerson = subsubXEle.Attribute("ContactPerson").Value;
                            data.AddressData.Email = subsubXEle.Attribute("Email").Value;
                            data.AddressData.AltEmail = subsubXEle.Attribute("AltEmail").Value;
                        }
                        else if (subsubXEle.Name.ToString().Equals("DeliveryAddressData"))
                        {
                            // The attribute set is the same as for AddressData, but it is written
                            // to the separate DeliveryAddressData object.
                            data.DeliveryAddressData.Address1 = subsubXEle.Attribute("Address1").Value;
                            data.DeliveryAddressData.Address2 = subsubXEle.Attribute("Address2").Value;
                            data.DeliveryAddressData.Address3 = subsubXEle.Attribute("Address3").Value;
                            data.DeliveryAddressData.City = subsubXEle.Attribute("City").Value;
                            data.DeliveryAddressData.State = subsubXEle.Attribute("State").Value;
                            data.DeliveryAddressData.Country = subsubXEle.Attribute("Country").Value;
                            data.DeliveryAddressData.PIN = subsubXEle.Attribute("PIN").Value;
                            data.DeliveryAddressData.MobileNo = subsubXEle.Attribute("MobileNo").Value;
                            data.DeliveryAddressData.AltMobileNo = subsubXEle.Attribute("AltMobileNo").Value;
                            data.DeliveryAddressData.OfficeNo = subsubXEle.Attribute("OfficeNo").Value;
                            data.DeliveryAddressData.ResidenceNo = subsubXEle.Attribute("ResidenceNo").Value;
                            data.DeliveryAddressData.ContactPerson = subsubXEle.Attribute("ContactPerson").Value;
                            data.DeliveryAddressData.Email = subsubXEle.Attribute("Email").Value;
                            data.DeliveryAddressData.AltEmail = subsubXEle.Attribute("AltEmail").Value;
                        }
                        else if (subsubXEle.Name.ToString().Equals("RegistrationInfoData"))
                        {
                            // All seven registration attributes are required, and they are copied
                            // as text with no validation.
                            data.RegistrationInfoData.PAN = subsubXEle.Attribute("PAN").Value;
                            data.RegistrationInfoData.TIN = subsubXEle.Attribute("TIN").Value;
                            data.RegistrationInfoData.GST = subsubXEle.Attribute("GST").Value;
                            data.RegistrationInfoData.CST = subsubXEle.Attribute("CST").Value;
                            data.RegistrationInfoData.LicenceNo = subsubXEle.Attribute("LicenceNo").Value;
                            data.RegistrationInfoData.CENo = subsubXEle.Attribute("CENo").Value;
                            data.RegistrationInfoData.CEDivision = subsubXEle.Attribute("CEDivision").Value;
                        }
                        else if (subsubXEle.Name.ToString().Equals("BranchZonesData"))
                        {
                            // BranchZoneId is required, and an id that is not in the session list
                            // leaves BranchZone as an empty CommonMstData.
                            data.BranchZone = GetCommonMstData(subsubXEle.Attribute("BranchZoneId").Value);
                        }
                        else if (subsubXEle.Name.ToString().Equals("TaxesData"))
                        {
                            // Each TaxesData, MstApplicableVoucherTypesData or
                            // ApplicableBranchesData element adds one entry, so these lists keep
                            // document order and repeat any entry that the XML repeats.
                            data.TaxesDataSource.Add(GetTaxesData(subsubXEle));
                        }
                        else if (subsubXEle.Name.ToString().Equals("MstApplicableVoucherTypesData"))
                        {
                            data.ApplicableVoucherTypeDataSource.Add(GetApplicableVoucherTypesData(subsubXEle)); 
                        }
                        else if (subsubXEle.Name.ToString().Equals("ApplicableBranchesData"))
                        {
                            data.ApplicableBranchesDataSource.Add(GetApplicableBranchesData(subsubXEle));
                        }
                        else if (subsubXEle.Name.ToString().Equals("BankInfoData"))
                        {
                            // MstId must parse as a number, and all nine account, bank and branch
                            // attributes are required.
                            data.BankInfoData.MstId = Convert.ToInt64(subsubXEle.Attribute("MstId").Value);
                            data.BankInfoData.AccountNo1 = subsubXEle.Attribute("AccountNo1").Value;
                            data.BankInfoData.BankName1 = subsubXEle.Attribute("BankName1").Value;
                            data.BankInfoData.BranchDetails1 = subsubXEle.Attribute("BranchDetails1").Value;
                            data.BankInfoData.AccountNo2 = subsubXEle.Attribute("AccountNo2").Value;
                            data.BankInfoData.BankName2 = subsubXEle.Attribute("BankName2").Value;
                            data.BankInfoData.BranchDetails2 = subsubXEle.Attribute("BranchDetails2").Value;
                            data.BankInfoData.AccountNo3 = subsubXEle.Attribute("AccountNo3").Value;
                            data.BankInfoData.BankName3 = subsubXEle.Attribute("BankName3").Value;
                            data.BankInfoData.BranchDetails3 = subsubXEle.Attribute("BranchDetails3").Value;
                        }
                        else if (subsubXEle.Name.ToString().Equals("BalanceData"))
                        {
                            // Balance is optional, and an absent attribute leaves the default
                            // balance in place.
                            if(subsubXEle.Attribute("Balance")!=null)
                                data.Balance = Convert.ToDecimal(subsubXEle.Attribute("Balance").Value);
                        }
                        else if (subsubXEle.Name.ToString().Equals("CustomerCRMInfoData"))
                        {
                            // Each date attribute must exist, but an empty value skips conversion
                            // so the date keeps its default. Non-empty text is parsed by
                            // Convert.ToDateTime using the current culture and throws on a format
                            // it does not recognise.
                            if (!string.IsNullOrEmpty(subsubXEle.Attribute("DOB").Value))
                            {
                                data.CustomerCRMInfoData.DOB = Convert.ToDateTime(subsubXEle.Attribute("DOB").Value);
                            }
                            data.CustomerCRMInfoData.MartialStatus = subsubXEle.Attribute("MartialStatus").Value;
                            data.CustomerCRMInfoData.WifeOrHusband = subsubXEle.Attribute("WifeOrHusband").Value;
                            if (!string.IsNullOrEmpty(subsubXEle.Attribute("WifeOrHusbandDOB").Value))
                            {
                                data.CustomerCRMInfoData.WifeOrHusbandDOB = Convert.ToDateTime(subsubXEle.Attribute("WifeOrHusbandDOB").Value);
                            }
                            if (!string.IsNullOrEmpty(subsubXEle.Attribute("MarriageAnniversary").Value))
                            {
                                data.CustomerCRMInfoData.MarriageAnniversary = Convert.ToDateTime(subsubXEle.Attribute("MarriageAnniversary").Value);
                            }
                            if (!string.IsNullOrEmpty(subsubXEle.Attribute("Child1DOB").Value))
                            {
                                data.CustomerCRMInfoData.Child1DOB = Convert.ToDateTime(subsubXEle.Attribute("Child1DOB").Value);
                            }
                            if (!string.IsNullOrEmpty(subsubXEle.Attribute("Child2DOB").Value))
                            {
                                data.CustomerCRMInfoData.Child2DOB = Convert.ToDateTime(subsubXEle.Attribute("Child2DOB").Value);
                            }
                        }
                        else if (subsubXEle.Name.ToString().Equals("PhotoData"))
                        {
                            // PhotoPath is optional; when it is absent, ImagePath keeps its
                            // default.
                            if(subsubXEle.Attribute("PhotoPath")!=null)
                                data.ImagePath = subsubXEle.Attribute("PhotoPath").Value;
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Builds one tax row from a TaxesData element. All three attributes are required, and the
        /// class and rate ids resolve against the session master list, so unknown ids give empty
        /// CommonMstData objects.
        /// </summary>
        public PrivoLia.ProductTaxesData GetTaxesData(XElement dataXEle)
        {
            PrivoLia.ProductTaxesData data = new PrivoLia.ProductTaxesData();
            data.EffectiveFrom = Convert.ToDateTime(dataXEle.Attribute("EffectiveFrom").Value);
            data.TaxClass = GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
            data.TaxRate = GetCommonMstData(dataXEle.Attribute("TaxRateId").Value);
            return data;
        }

        /// <summary>
        /// VoucherTypeId is required, and it resolves to a session master entry or to an empty
        /// CommonMstData.
        /// </summary>
        public PrivoLia.ApplicableVoucherTypeData GetApplicableVoucherTypesData(XElement dataXEle)
        {
            PrivoLia.ApplicableVoucherTypeData data = new PrivoLia.ApplicableVoucherTypeData();
            data.VoucherType = GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
            return data;
        }

        /// <summary>
        /// Id and Name are written into data.Branch directly, with no session-list lookup, and each
        /// absent attribute leaves its field at the default.
        /// </summary>
        public PrivoLia.AccountsMstApplicableBranchesData GetApplicableBranchesData(XElement dataXEle)
        {
            PrivoLia.AccountsMstApplicableBranchesData data = new PrivoLia.AccountsMstApplicableBranchesData();
            if (dataXEle.Attribute("BranchId") != null)
                data.Branch.Id = Convert.ToInt64(dataXEle.Attribute("BranchId").Value);
            if (dataXEle.Attribute("BranchName") != null)
                data.Branch.Name = dataXEle.Attribute("BranchName").Value;
            return data;
        }

        /// <summary>
        /// A non-positive id skips the search entirely. When several entries share the id, the
        /// first in list order wins, and no match yields a new empty object, so callers can read
        /// properties without a null check.
        /// </summary>
        public CommonMstData GetCommonMstData(long id)
        {
            if (id > 0)
            {
                List<CommonMstData> cmnList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(id)).ToList();
                if (cmnList.Count > 0)
                {
                    return cmnList[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// A positive id is turned into text for GetPartyMstDataById(string), so each call makes a
        /// dch.GetResultFromDataBase request and never consults the session list. An id of 0 or -5
        /// returns an empty party without any request.
        /// </summary>
        public PartyMstData GetPartyMstData(long id)
        {
            if (id > 0)
            {
                return GetPartyMstDataById(id.ToString());
            }
            return new PartyMstData(); 
        }
        /// <summary>
        /// A positive id is passed to GetProductMstItemMstDataById; any other value returns an
        /// empty ItemMstData without calling it.
        /// </summary>
        public ItemMstData GetItemMstData(long id)
        {
            if (id > 0)
            {
                return GetProductMstItemMstDataById(id);

            }
            return new ItemMstData();
        }
        

        /// <summary>
        /// Works like the long overload but parses the text first. "42" searches for Id 42, while
        /// "", "abc", "0" or a number beyond the long range all return an empty object.
        /// </summary>
        public CommonMstData GetCommonMstData(string idString)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    List<CommonMstData> cmnList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(id)).ToList();
                    if (cmnList.Count > 0)
                    {
                        return cmnList[0];
                    }
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Works like GetCommonMstData(string), except that a positive id missing from the session
        /// list falls through to GetMasterDataFromDataBaseUsingMstId with the original string. Only
        /// that case leaves the session list, and whatever that call returns is passed back
        /// unchanged.
        /// </summary>
        public CommonMstData GetMstNamefromDBifnotexistinLogsession(string idstring)
        {
            long id = 0;
            if (long.TryParse(idstring, out id))
            {
                if (id > 0)
                {
                    List<CommonMstData> cmnList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(id)).ToList();
                    if (cmnList.Count > 0)
                    {
                        return cmnList[0];
                    }
                    else
                    {
                       return  GetMasterDataFromDataBaseUsingMstId(idstring); 
                    }
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// The id is parsed and checked here, and GetPartyMstDataById parses the same string again
        /// before building its request.
        /// </summary>
        public PartyMstData GetPartyMstData(string idString)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    return GetPartyMstDataById(idString); 
                }
            }
            return new PartyMstData(); 
        }

        /// <summary>
        /// There is no positive check here, so "0" still sends a request; only text that fails to
        /// parse skips it.
        /// </summary>
        public PartyMstData GetPartyMstDataById(string idString)
        {
            PartyMstData partyData = new PartyMstData();
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                //AccountsMst
                XElement mstXml =
                  new XElement("PartyMst",
                  new XElement("PartyMstData", new XAttribute("MstId", id)));
                // The request carries only MstId and goes out with the USP_ProductMstPreferences
                // name and the GetPartyMstDataById transaction type.
                string returnXml = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), mstXml, TransType.GetPartyMstDataById.ToString());
                // An empty reply, a null from ConvertStringToXElement or a root with no children
                // leaves the empty PartyMstData created at the start.
                if (!string.IsNullOrEmpty(returnXml))
                {
                    XElement typeXMl = cmh.ConvertStringToXElement(returnXml);
                    if (typeXMl != null && typeXMl.HasElements)
                    {
                        // Each child is parsed in turn and replaces the previous result, so when
                        // the reply holds several children only the last one is returned.
                        foreach (XElement xEle in typeXMl.Elements())
                        {
                            partyData = GetPartyMstData(xEle);
                        }
                    }
                }
            }
            return partyData;
        }
        /// <summary>
        /// Sends the same request as the string overload without parsing, so every call makes a
        /// request, including for zero or negative ids.
        /// </summary>
        public PartyMstData GetPartyMstDataById(long id)
        {
            PartyMstData partyData = new PartyMstData();
                //AccountsMst
                XElement mstXml =
                  new XElement("PartyMst",
                  new XElement("PartyMstData", new XAttribute("MstId", id)));
                string returnXml = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), mstXml, TransType.GetPartyMstDataById.ToString());
                if (!string.IsNullOrEmpty(returnXml))
                {
                    XElement typeXMl = cmh.ConvertStringToXElement(returnXml);
                    if (typeXMl != null && typeXMl.HasElements)
                    {
                        foreach (XElement xEle in typeXMl.Elements())
                        {
                            partyData = GetPartyMstData(xEle);
                        }
                    }
                }
            return partyData;
        }
        /// <summary>
        /// A null or empty name returns an empty party without a request. Any other name is sent
        /// unchanged, with no trimming or case change, using USP_AccountMst and the
        /// GetPartyMstDataByName transaction type.
        /// </summary>
        public PartyMstData GetPartyMstDataByName(string name)
        {
            PartyMstData partyData = new PartyMstData();
            if (!string.IsNullOrEmpty(name))
            {
                //AccountsMst
                XElement mstXml =
                  new XElement("PartyMst",
                  new XElement("PartyMstData", new XAttribute("Name", name)));
                string returnXml = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), mstXml, TransType.GetPartyMstDataByName.ToString());
                if (!string.IsNullOrEmpty(returnXml))
                {
                    XElement typeXMl = cmh.ConvertStringToXElement(returnXml);
                    if (typeXMl != null && typeXMl.HasElements)
                    {
                        // As in the id lookups, each child overwrites the result, so the last
                        // child in the reply is the one returned.
                        foreach (XElement xEle in typeXMl.Elements())
                        {
                            partyData = GetPartyMstData(xEle);
                        }
                    }
                }
            }
            return partyData;
        }

        /// <summary>
        /// Only text that parses to a positive long reaches GetProductMstItemMstDataById; anything
        /// else returns an empty ItemMstData.
        /// </summary>
        public ItemMstData GetItemMstData(string idString)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    return GetProductMstItemMstDataById(id);
                }
            }
            return new ItemMstData();
        }

        /// <summary>
        /// Searches LoginUserSession._LandevelMenuItemDataList for the first entry with this
        /// MenuItemId. A non-positive id or no match gives a new empty item.
        /// </summary>
        public LandevelMenuItemData GetLandevelMenuItemData(int menuItemId)
        {
            if (menuItemId > 0)
            {
                List<LandevelMenuItemData> menuItemList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
                if (menuItemList.Count > 0)
                {
                    return menuItemList[0];
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// GetLandevelMenuItemData never returns null, so an id that is not cached returns the
        /// BaseMenuItemId of an empty item rather than 0.
        /// </summary>
        public int GetBaseMenuItemId(int menuItemId)
        {
            if(menuItemId>0)
            {
                LandevelMenuItemData menu = GetLandevelMenuItemData(menuItemId);
                if(menu!=null)
                {
                    return menu.BaseMenuItemId;
                }
            }
            return 0;
        }

        /// <summary>
        /// The enum value is converted to its underlying integer, so a member whose value is 0 or
        /// less returns an empty item without searching.
        /// </summary>
        public LandevelMenuItemData GetLandevelMenuItemData(MenuItemId menuItemId)
        {
            if (Convert.ToInt32(menuItemId) > 0)
            {
                List<LandevelMenuItemData> menuItemList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(menuItemId))).ToList();
                if (menuItemList != null && menuItemList.Count > 0)
                {
                    return menuItemList[0];
                }
            }
            return new LandevelMenuItemData();
        }

        /// <summary>
        /// Names are compared by lower-casing both sides, so "cash" finds an entry named "Cash".
        /// When several master types share a name, the first entry in list order is returned.
        /// </summary>
        public CommonMstData GetCommonMstDataByMstName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                List<CommonMstData> cmnList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(name.ToLower()) ).ToList();
                if (cmnList.Count > 0)
                {
                    return cmnList[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Adding TypeId to the match tells apart entries of different types that share a name. A
        /// typeId of 0 or less, or an empty name, returns an empty object without searching.
        /// </summary>
        public CommonMstData GetCommonMstDataByMstNameandTypeId(string name,int typeId)
        {
            if (!string.IsNullOrEmpty(name) &&typeId >0)
            {
                List<CommonMstData> cmnList = LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(name.ToLower()) && x.TypeId.Equals(typeId)).ToList();
                if (cmnList.Count > 0)
                {
                    return cmnList[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Only a non-empty name reaches GetPartyMstDataByName and its request; otherwise an empty
        /// party is returned.
        /// </summary>
        public PartyMstData GetPartyMstDataByPartyName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return GetPartyMstDataByName(name);
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Only a non-empty name is passed on to GetProductMstDataByName; otherwise an empty
        /// ItemMstData is returned.
        /// </summary>
        public ItemMstData GetItemMstDataByItemName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return GetProductMstDataByName(name);
            }
            return new ItemMstData();
        }

        /// <summary>
        /// Searches only the list the caller passes, not the session list. A null or empty list, a
        /// non-positive id or no match all give an empty object.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenList(long id, List<CommonMstData> commonList)
        {
            if (id > 0)
            {
                if (commonList != null && commonList.Count > 0)
                {
                    List<CommonMstData> comList = commonList.Where(x => x.Id.Equals(id)).ToList();
                    if (comList.Count > 0)
                    {
                        return comList[0];
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Matches on BaseData.Id rather than Id, with the same empty-object results for a null
        /// list, an empty list, a non-positive id or no match.
        /// </summary>
        public BarcodePolicyMstData GetBarcodePolicyMstDataByGivenList(long id, List<BarcodePolicyMstData> commonList)
        {
            if (id > 0)
            {
                if (commonList != null && commonList.Count > 0)
                {
                    List<BarcodePolicyMstData> comList = commonList.Where(x => x.BaseData.Id.Equals(id)).ToList();
                    if (comList.Count > 0)
                    {
                        return comList[0];
                    }
                }
            }
            return new BarcodePolicyMstData();
        }

        /// <summary>
        /// The caller's list works as a cache. A hit returns the first match, and a miss fetches
        /// the party through GetPartyMstData(long) and appends it, so the next call for that id is
        /// served from the list. partyList must not be null, since the LINQ Where call throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenList(long id, List<PartyMstData> partyList)
        {
            if (id > 0)
            {
                List<PartyMstData> comList = partyList.Where(x => x.BaseData.Id.Equals(id)).ToList();
                if (comList.Count > 0)
                {
                    return comList[0];
                }
                else
                {
                    PartyMstData partyData = GetPartyMstData(id);
                    // Only a fetched party with a positive Id is appended, so a failed fetch is
                    // not cached and the next call for that id makes another request.
                    if (partyData.BaseData.Id > 0)
                    {
                        partyList.Add(partyData);
                        return partyData;
                    }
                }
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Uses the same caching pattern as the party version: itemList must not be null, and a
        /// miss goes through GetProductMstItemMstDataById and appends the item only when its Id is
        /// positive.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenList(long id, List<ItemMstData> itemList)
        {
            if (id > 0)
            {
                List<ItemMstData> comList = itemList.Where(x => x.BaseData.Id.Equals(id)).ToList();
                if (comList.Count > 0)
                {
                    return comList[0];
                }
                else
                {
                    ItemMstData itemData = GetProductMstItemMstDataById(id);
                    if (itemData.BaseData.Id > 0)
                    {
                        itemList.Add(itemData);
                        return itemData;
                    }
                }
            }
            return new ItemMstData();
        }

    }
}
