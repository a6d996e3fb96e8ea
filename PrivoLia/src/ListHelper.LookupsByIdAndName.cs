/*
 * Turns party master records from XML into PartyMstData objects and resolves ids or names to
 * master-data objects, either from lists held on LoginUserSession, from lists the caller passes
 * in, or by a stored-procedure request. Nearly every lookup follows one pattern: check or parse
 * the key, filter with LINQ, return the first match in list order, and otherwise return a newly
 * constructed object instead of null. Party queries send a small request XElement to
 * dch.GetResultFromDataBase, pass the returned string through cmh.ConvertStringToXElement and feed
 * each child element to GetPartyMstData(XElement). The party and item given-list lookups add a
 * fetched record to the caller's list, so repeat calls with the same list find it there. The
 * in-memory lookups only return real entries once LoginUserSession._LoginMstDataList and
 * _FusilMenuItemDataList hold data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVio;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Builds one PartyMstData from a party element; a null element returns the default object.
        /// Attributes read with .Value and no guard are required, so a missing one throws
        /// NullReferenceException, and non-numeric text in a converted attribute throws
        /// FormatException. Optional attributes are checked for null first and keep their defaults
        /// when absent. Child elements are dispatched by name and any other name is ignored.
        /// </summary>
        public PartyMstData GetPartyMstData(XElement typeXEle)
        {
            // The method writes straight into data.BaseData, PreferencesData, AddressData and the
            // other members without creating them, so it expects them to be non-null once the
            // object is constructed.
            PartyMstData data = new PartyMstData();
            if (typeXEle != null)
            {
                #region BaseData
                // Convert.ToInt64 of the attribute text, e.g. "42" gives 42; an empty string
                // throws FormatException rather than giving 0.
                data.BaseData.Id = Convert.ToInt64(typeXEle.Attribute("MstId").Value);
                data.BaseData.Name = typeXEle.Attribute("Name").Value;
                data.BaseData.TypeId = Convert.ToInt32(typeXEle.Attribute("TypeId").Value);
                data.BaseData.TypeName = typeXEle.Attribute("TypeName").Value;
                // VoucherSeriesText is optional and keeps its default when the attribute is
                // absent.
                if (typeXEle.Attribute("VoucherSeriesText") != null)
                {
                    data.VoucherSeriesText = typeXEle.Attribute("VoucherSeriesText").Value;
                }
                data.BaseData.Code = typeXEle.Attribute("Code").Value;
                data.BaseData.Description = typeXEle.Attribute("Description").Value;
                // Inactive is stored as the integer flag as read, with no mapping to bool.
                data.BaseData.Inactive = Convert.ToInt32(typeXEle.Attribute("Inactive").Value);
                data.BaseData.ParentId = Convert.ToInt64(typeXEle.Attribute("ParentId").Value);
                data.BaseData.GroupId = Convert.ToInt32(typeXEle.Attribute("GroupId").Value);
                // RoleId is optional; when absent the value set at construction stays.
                if (typeXEle.Attribute("RoleId") != null)
                    data.BaseData.RoleId = Convert.ToInt32(typeXEle.Attribute("RoleId").Value);

                //Group
                #region Group
                if (data.BaseData.GroupId == 0)
                {
                    // Only when GroupId is 0 is a group built from the parent: GroupId 0, ParentId
                    // 15 and ParentName "A" give a Group with Id 15 and Name "A"; without
                    // ParentName only the Id is set. For any other GroupId, Group stays as
                    // constructed.
                    MstType mstData = new MstType();
                    mstData.Id = data.BaseData.ParentId;
                    if (typeXEle.Attribute("ParentName") != null)
                        mstData.Name = typeXEle.Attribute("ParentName").Value;
                    data.BaseData.Group = mstData;
                }
                #endregion

                // ConsiderForMRP is optional and is converted to int first, so "0" gives false and
                // "1" or any other non-zero number gives true; text such as "true" throws
                // FormatException.
                if (typeXEle.Attribute("ConsiderForMRP") != null)
                {
                    data.ConsiderforMRP = Convert.ToBoolean(Convert.ToInt32(typeXEle.Attribute("ConsiderForMRP").Value));
                }
                #endregion

                // Elements are only walked when the party element has children; otherwise only the
                // base attributes above are filled.
                if (typeXEle.HasElements)
                {
                    #region HasElements
                    // Name.ToString() includes the namespace in braces when there is one, so only
                    // un-namespaced elements match these literals. Repeats of a single-value kind
                    // such as AddressData overwrite earlier ones, while TaxesData,
                    // MstApplicableVoucherTypesData and ApplicableBranchesData accumulate.
                    foreach (XElement elements in typeXEle.Elements())
                    {
                        if (elements.Name.ToString().Equals("PreferencesData"))
                        {
                            #region Material specific
                            // SalesUnitId fills ReferedBy directly from the element's own id and
                            // optional SaleUnitName, not by searching the session list.
                            if (elements.Attribute("SalesUnitId") != null)
                            {
                                CommonMstData referedByData = new CommonMstData();
                                referedByData.Id = Convert.ToInt64(elements.Attribute("SalesUnitId").Value);
                                if (elements.Attribute("SaleUnitName") != null)
                                    referedByData.Name = elements.Attribute("SaleUnitName").Value;
                                data.PreferencesData.ReferedBy = referedByData;
                            }
                            #endregion

                            #region Common
                            // Each optional id here goes through GetCommonMstData(string), so an
                            // unknown, non-positive or unparsable id leaves an empty CommonMstData
                            // instead of null. PurchaseAccountId fills CostCentre and
                            // PurchaseUnitId fills DiscStructure.
                            if (elements.Attribute("PriceListId") != null)
                            {
                                data.PreferencesData.PriceList = GetCommonMstData(elements.Attribute("PriceListId").Value);
                            }
                            if (elements.Attribute("AgentId") != null)
                            {
                                data.PreferencesData.Agent = GetCommonMstData(elements.Attribute("AgentId").Value);
                            }
                            if (elements.Attribute("TransporterId") != null)
                            {
                                data.PreferencesData.Transporter = GetCommonMstData(elements.Attribute("TransporterId").Value);
                            }
                            if (elements.Attribute("ExecutiveId") != null)
                            {
                                data.PreferencesData.Executive = GetCommonMstData(elements.Attribute("ExecutiveId").Value);
                            }
                            if (elements.Attribute("PurchaseAccountId") != null)
                            {
                                data.PreferencesData.CostCentre = GetCommonMstData(elements.Attribute("PurchaseAccountId").Value);
                            }
                            if (elements.Attribute("PurchaseUnitId") != null)
                            {
                                data.PreferencesData.DiscStructure = GetCommonMstData(elements.Attribute("PurchaseUnitId").Value);
                            }
                            if (elements.Attribute("CurrencyId") != null)
                            {
                                data.PreferencesData.Currency = GetCommonMstData(elements.Attribute("CurrencyId").Value);
                            }
                            // CreditLimit, DueDays and LeadDays have no null check, so they must
                            // be present on every PreferencesData element; Convert.ToDecimal
                            // parses with the current culture.
                            data.PreferencesData.CreditLimit = Convert.ToDecimal(elements.Attribute("CreditLimit").Value);                            
                            data.PreferencesData.DueDays = Convert.ToInt32(elements.Attribute("DueDays").Value);
                            data.PreferencesData.LeadDays = Convert.ToInt32(elements.Attribute("LeadDays").Value);
                            #endregion                            
                        }
                        else if (elements.Name.ToString().Equals("AddressData"))
                        {
                            // All fourteen address attributes are required and copied as text
                            // without conversion; an empty attribute gives an empty string.
                            data.AddressData.Address1 = elements.Attribute("Address1").Value;
                            data.AddressData.Address2 = elements.Attribute("Address2").Value;
                            data.AddressData.Address3 = elements.Attribute("Address3").Value;
                            data.AddressData.City = elements.Attribute("City").Value;
                            data.AddressData.State = elements.Attribute("State").Value;
                            data.AddressData.Country = elements.Attribute("Country").Value;
                            data.AddressData.PIN = elements.Attribute("PIN").Value;
                            data.AddressData.MobileNo = elements.Attribute("MobileNo").Value;
                            data.AddressData.AltMobileNo = elements.Attribute("AltMobileNo").Value;
                            data.AddressData.OfficeNo = elements.Attribute("OfficeNo").Value;
                            data.AddressData.ResidenceNo = elements.Attribute("ResidenceNo").Value;
                            data.AddressData.ContactPerson = elements.Attribute("ContactPerson").Value;
                            data.AddressData.Email = elements.Attribute("Email").Value;
                            data.AddressData.AltEmail = elements.Attribute("AltEmail").Value;
                        }
                        else if (elements.Name.ToString().Equals("DeliveryAddressData"))
                        {
                            // Same fourteen required attributes as AddressData, written to the
                            // separate DeliveryAddressData object.
                            data.DeliveryAddressData.Address1 = elements.Attribute("Address1").Value;
                            data.DeliveryAddressData.Address2 = elements.Attribute("Address2").Value;
                            data.DeliveryAddressData.Address3 = elements.Attribute("Address3").Value;
                            data.DeliveryAddressData.City = elements.Attribute("City").Value;
                            data.DeliveryAddressData.State = elements.Attribute("State").Value;
                            data.DeliveryAddressData.Country = elements.Attribute("Country").Value;
                            data.DeliveryAddressData.PIN = elements.Attribute("PIN").Value;
                            data.DeliveryAddressData.MobileNo = elements.Attribute("MobileNo").Value;
                            data.DeliveryAddressData.AltMobileNo = elements.Attribute("AltMobileNo").Value;
                            data.DeliveryAddressData.OfficeNo = elements.Attribute("OfficeNo").Value;
                            data.DeliveryAddressData.ResidenceNo = elements.Attribute("ResidenceNo").Value;
                            data.DeliveryAddressData.ContactPerson = elements.Attribute("ContactPerson").Value;
                            data.DeliveryAddressData.Email = elements.Attribute("Email").Value;
                            data.DeliveryAddressData.AltEmail = elements.Attribute("AltEmail").Value;
                        }
                        else if (elements.Name.ToString().Equals("RegistrationInfoData"))
                        {
                            // Every registration attribute is required and copied verbatim.
                            data.RegistrationInfoData.PAN = elements.Attribute("PAN").Value;
                            data.RegistrationInfoData.TIN= elements.Attribute("TIN").Value;
                            data.RegistrationInfoData.GST = elements.Attribute("GST").Value;                            
                            data.RegistrationInfoData.CST = elements.Attribute("CST").Value;
                            data.RegistrationInfoData.LicenceNo = elements.Attribute("LicenceNo").Value;
                            data.RegistrationInfoData.CENo = elements.Attribute("CENo").Value;
                            data.RegistrationInfoData.CEDivision = elements.Attribute("CEDivision").Value;
                        }
                        else if (elements.Name.ToString().Equals("BranchZonesData"))
                        {
                            // BranchZoneId is required; its value goes through the session-list
                            // lookup, so an unmatched id yields an empty CommonMstData.
                            data.BranchZone = GetCommonMstData(elements.Attribute("BranchZoneId").Value);
                        }
                        else if (elements.Name.ToString().Equals("TaxesData"))
                        {
                            // Each TaxesData child adds one row, so rows keep the order of the
                            // elements.
                            data.TaxesDataSource.Add(GetTaxesData(elements));
                        }
                        else if (elements.Name.ToString().Equals("MstApplicableVoucherTypesData"))
                        {
                            // One row per MstApplicableVoucherTypesData child, in element order.
                            data.ApplicableVoucherTypeDataSource.Add(GetApplicableVoucherTypesData(elements));
                        }
                        else if (elements.Name.ToString().Equals("ApplicableBranchesData"))
                        {
                            // One row per ApplicableBranchesData child; branch id and name are
                            // taken from the element itself.
                            data.ApplicableBranchesDataSource.Add(GetApplicableBranchesData(elements));
                        }
                        else if (elements.Name.ToString().Equals("BankInfoData"))
                        {
                            // MstId must be numeric; the three account, bank and branch slots are
                            // all required text attributes.
                            data.BankInfoData.MstId = Convert.ToInt64(elements.Attribute("MstId").Value);
                            data.BankInfoData.AccountNo1 = elements.Attribute("AccountNo1").Value;
                            data.BankInfoData.BankName1 = elements.Attribute("BankName1").Value;
                            data.BankInfoData.BranchDetails1 = elements.Attribute("BranchDetails1").Value;
                            data.BankInfoData.AccountNo2 = elements.Attribute("AccountNo2").Value;
                            data.BankInfoData.BankName2 = elements.Attribute("BankName2").Value;
                            data.BankInfoData.BranchDetails2 = elements.Attribute("BranchDetails2").Value;
                            data.BankInfoData.AccountNo3 = elements.Attribute("AccountNo3").Value;
                            data.BankInfoData.BankName3 = elements.Attribute("BankName3").Value;
                            data.BankInfoData.BranchDetails3 = elements.Attribute("BranchDetails3").Value;
                        }
                        else if (elements.Name.ToString().Equals("BalanceData"))
                        {
                            // Balance is optional; when absent the object's Balance keeps its
                            // default.
                            if (elements.Attribute("Balance") != null) data.Balance = Convert.ToDecimal(elements.Attribute("Balance").Value);
                        }
                        else if (elements.Name.ToString().Equals("CustomerCRMInfoData"))
                        {
                            // The DOB attribute must exist because .Value is read, but an empty
                            // value skips the conversion and leaves the date at its default;
                            // Convert.ToDateTime uses the current culture.
                            if (!string.IsNullOrEmpty(elements.Attribute("DOB").Value))
                            {
                                data.CustomerCRMInfoData.DOB = Convert.ToDateTime(elements.Attribute("DOB").Value);
                            }
                            // MartialStatus and WifeOrHusband are required and copied as text.
                            data.CustomerCRMInfoData.MartialStatus = elements.Attribute("MartialStatus").Value;
                            data.CustomerCRMInfoData.WifeOrHusband = elements.Attribute("WifeOrHusband").Value;
                            // The four remaining date attributes follow the same pattern as DOB:
                            // required to exist, skipped when empty.
                            if (!string.IsNullOrEmpty(elements.Attribute("WifeOrHusbandDOB").Value))
                            {
                                data.CustomerCRMInfoData.WifeOrHusbandDOB = Convert.ToDateTime(elements.Attribute("WifeOrHusbandDOB").Value);
                            }
                            if (!string.IsNullOrEmpty(elements.Attribute("MarriageAnniversary").Value))
                            {
                                data.CustomerCRMInfoData.MarriageAnniversary = Convert.ToDateTime(elements.Attribute("MarriageAnniversary").Value);
                            }
                            if (!string.IsNullOrEmpty(elements.Attribute("Child1DOB").Value))
                            {
                                data.CustomerCRMInfoData.Child1DOB = Convert.ToDateTime(elements.Attribute("Child1DOB").Value);
                            }
                            if (!string.IsNullOrEmpty(elements.Attribute("Child2DOB").Value))
                            {
                                data.CustomerCRMInfoData.Child2DOB = Convert.ToDateTime(elements.Attribute("Child2DOB").Value);
                            }
                        }
                        else if (elements.Name.ToString().Equals("PhotoData"))
                        {
                            // PhotoPath is optional; without it ImagePath keeps its default.
                            if (elements.Attribute("PhotoPath") != null)
                                data.ImagePath = elements.Attribute("PhotoPath").Value;
                        }
                    }
                    #endregion
                }
            }
            // The same object comes back whether or not the element was null, so callers can check
            // BaseData.Id > 0 to see if anything was read.
            return data;
        }

        /// <summary>
        /// All three attributes are required; EffectiveFrom is parsed with the current culture, and
        /// TaxClassId and TaxRateId are looked up in the session master list.
        /// </summary>
        public ProductTaxesData GetTaxesData(XElement dataXEle)
        {
            ProductTaxesData obj = new ProductTaxesData();
            obj.EffectiveFrom = Convert.ToDateTime(dataXEle.Attribute("EffectiveFrom").Value);
            obj.TaxClass = GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
            obj.TaxRate = GetCommonMstData(dataXEle.Attribute("TaxRateId").Value);
            return obj;
        }

        /// <summary>
        /// VoucherTypeId is required and resolved through the session master list.
        /// </summary>
        public ApplicableVoucherTypeData GetApplicableVoucherTypesData(XElement dataXEle)
        {
            ApplicableVoucherTypeData obj = new ApplicableVoucherTypeData();
            obj.VoucherType = GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
            return obj;
        }

        /// <summary>
        /// Both attributes are optional and are written into obj.Branch, which is expected to exist
        /// after construction; a missing BranchId leaves the default id.
        /// </summary>
        public AccountsMstApplicableBranchesData GetApplicableBranchesData(XElement dataXEle)
        {
            AccountsMstApplicableBranchesData obj = new AccountsMstApplicableBranchesData();
            if (dataXEle.Attribute("BranchId") != null)
                obj.Branch.Id = Convert.ToInt64(dataXEle.Attribute("BranchId").Value);
            if (dataXEle.Attribute("BranchName") != null)
                obj.Branch.Name = dataXEle.Attribute("BranchName").Value;
            return obj;
        }

        /// <summary>
        /// Ids of zero or below skip the search. Otherwise the first entry in
        /// LoginUserSession._LoginMstDataList whose Id equals id is returned, so with two entries
        /// of id 7 the earlier one wins; no match gives a new empty object, never null.
        /// </summary>
        public CommonMstData GetCommonMstData(long id)
        {
            if (id > 0)
            {
                List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(i => i.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Positive ids go to GetPartyMstDataById(string) through id.ToString(), where the text is
        /// parsed again; zero or negative returns an empty party without a query.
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
        /// Only positive ids reach GetProductMstItemMstDataById; others return a new ItemMstData.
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
        /// Int64.TryParse sets id to 0 on failure, so null, "" or "abc" fall through to the empty
        /// result. "12" searches for 12, and "-3" parses but fails the positive check.
        /// </summary>
        public CommonMstData GetCommonMstData(string idString)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(i => i.Id.Equals(id)).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// The text is validated here, but the original string rather than the parsed id is passed
        /// on, and GetPartyMstDataById parses it again.
        /// </summary>
        public PartyMstData GetPartyMstData(string idString)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    return this.GetPartyMstDataById(idString);
                }
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Builds the request &lt;PartyMst&gt;&lt;PartyMstData MstId="…"/&gt;&lt;/PartyMst&gt; and
        /// calls USP_ProductMstPreferences with the GetPartyMstDataById transaction type.
        /// Unparsable text skips the call; here a parsed id of 0 or below is still sent.
        /// </summary>
        public PartyMstData GetPartyMstDataById(string idString)
        {
            PartyMstData data = new PartyMstData();
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                XElement reqXml = new XElement("PartyMst",
                                                new XElement("PartyMstData",
                                                    new XAttribute("MstId", id)
                                                    ));

                string result = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), reqXml, TransType.GetPartyMstDataById.ToString());
                // A null or empty result leaves the default object.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xElement = cmh.ConvertStringToXElement(result);
                    if (xElement != null && xElement.HasElements)
                    {
                        // data is replaced on each pass, so with several child elements the last
                        // one wins, and with none the default stays.
                        foreach (XElement xEle in xElement.Elements())
                        {
                            data = this.GetPartyMstData(xEle);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Same request and stored procedure as the string overload, but the id is sent as given
        /// with no range check.
        /// </summary>
        public PartyMstData GetPartyMstDataById(long id)
        {
            PartyMstData data = new PartyMstData();
            XElement reqXml = new XElement("PartyMst",
                                            new XElement("PartyMstData",
                                                new XAttribute("MstId", id)
                                                ));

            string result = dch.GetResultFromDataBase(SPName.USP_ProductMstPreferences.ToString(), reqXml, TransType.GetPartyMstDataById.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xElement = cmh.ConvertStringToXElement(result);
                if (xElement != null && xElement.HasElements)
                {
                    foreach (XElement xEle in xElement.Elements())
                    {
                        data = this.GetPartyMstData(xEle);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Queries USP_AccountMst with the GetPartyMstDataByName transaction type and a Name
        /// attribute; a null or empty name returns the default object without a call. As with the
        /// id query, the last returned child element wins.
        /// </summary>
        public PartyMstData GetPartyMstDataByName(string name)
        {
            PartyMstData data = new PartyMstData();
            if (!string.IsNullOrEmpty(name))
            {
                XElement reqXml = new XElement("PartyMst",
                                                new XElement("PartyMstData",
                                                    new XAttribute("Name", name)
                                                    ));

                string result = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), reqXml, TransType.GetPartyMstDataByName.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xElement = cmh.ConvertStringToXElement(result);
                    if (xElement != null && xElement.HasElements)
                    {
                        foreach (XElement xEle in xElement.Elements())
                        {
                            data = this.GetPartyMstData(xEle);
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// String form of GetItemMstData(long): text that fails to parse or parses to zero or below
        /// returns a new ItemMstData.
        /// </summary>
        public ItemMstData GetItemMstData(string idString)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    return GetProductMstItemMstDataById(id);
                }
            }
            return new ItemMstData();
        }

        /// <summary>
        /// Returns the first entry in LoginUserSession._FusilMenuItemDataList with this MenuItemId,
        /// or a new FusilMenuItemData when the id is not positive or not found.
        /// </summary>
        public FusilMenuItemData GetFusilMenuItemData(int menuItemId)
        {
            if (menuItemId > 0)
            {
                List<FusilMenuItemData> list = LoginUserSession._FusilMenuItemDataList.Where(i => i.MenuItemId.Equals(menuItemId)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new FusilMenuItemData();
        }

        /// <summary>
        /// An unmatched id comes back from GetFusilMenuItemData as a new object, so the result is
        /// the BaseMenuItemId of a freshly constructed FusilMenuItemData; ids of zero or below
        /// return 0.
        /// </summary>
        public int GetBaseMenuItemId(int menuItemId)
        {
            if (menuItemId > 0)
            {
                FusilMenuItemData data = this.GetFusilMenuItemData(menuItemId);
                if (data != null)
                {
                    return data.BaseMenuItemId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Enum overload: Convert.ToInt32 gives the member's underlying value, so members whose
        /// value is zero or negative skip the search, and the cast to int makes the comparison with
        /// MenuItemId.
        /// </summary>
        public FusilMenuItemData GetFusilMenuItemData(MenuItemId menuItemId)
        {
            if (Convert.ToInt32(menuItemId) > 0)
            {
                List<FusilMenuItemData> list = LoginUserSession._FusilMenuItemDataList.Where(i => i.MenuItemId.Equals((int)menuItemId)).ToList();
                if (list != null && list.Count > 0)
                {
                    return list[0];
                }
            }
            return new FusilMenuItemData();
        }

        /// <summary>
        /// Matching uses string.Equals, which is ordinal and case-sensitive. Entries of every type
        /// are searched, so when two types share a name the earlier entry in the list is returned.
        /// </summary>
        public CommonMstData GetCommonMstDataByMstName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(i => i.Name.Equals(name)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Same as the name lookup but narrowed by TypeId, so a name repeated across types resolves
        /// to the entry of the given type; a typeId of zero or below returns empty.
        /// </summary>
        public CommonMstData GetCommonMstDataByMstNameandTypeId(string name,int typeId)
        {
            if (!string.IsNullOrEmpty(name) && typeId>0)
            {
                List<CommonMstData> list = LoginUserSession._LoginMstDataList.Where(i => i.Name.Equals(name) && i.TypeId.Equals(typeId)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// The empty-name guard repeats the check in GetPartyMstDataByName, so no database call is
        /// made for an empty name.
        /// </summary>
        public PartyMstData GetPartyMstDataByPartyName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return this.GetPartyMstDataByName(name);
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Non-empty names go to GetProductMstDataByName; an empty name returns a new ItemMstData.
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
        /// Searches the caller's list instead of the session list; a null or empty list, or a
        /// non-positive id, returns an empty object.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenList(long id, List<CommonMstData> commonList)
        {
            if (id > 0 && commonList != null && commonList.Count > 0)
            {
                List<CommonMstData> list = commonList.Where(i => i.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Matches on BaseData.Id of each policy; the first match in list order wins.
        /// </summary>
        public BarcodePolicyMstData GetBarcodePolicyMstDataByGivenList(long id, List<BarcodePolicyMstData> commonList)
        {
            if (id > 0 && commonList != null && commonList.Count > 0)
            {
                List<BarcodePolicyMstData> list = commonList.Where(i => i.BaseData.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new BarcodePolicyMstData();
        }

        /// <summary>
        /// Read-through cache over the caller's list: a hit returns the list entry; a miss queries
        /// through GetPartyMstData(long) and, when the result has Id &gt; 0, appends it so the next
        /// call finds it. For example, id 5 missing from the list is fetched and added, and a
        /// second call with id 5 returns it without a query. partyList is not checked for null.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenList(long id, List<PartyMstData> partyList)
        {
            if (id > 0)
            {
                List<PartyMstData> list = partyList.Where(i => i.BaseData.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
                else
                {
                    PartyMstData data = this.GetPartyMstData(id);
                    if (data.BaseData.Id > 0)
                    {
                        partyList.Add(data);
                        return data;
                    }
                }
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Same read-through pattern for items: a miss goes to GetProductMstItemMstDataById, and
        /// only results with BaseData.Id &gt; 0 are added to itemList and returned.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenList(long id, List<ItemMstData> itemList)
        {
            if (id > 0)
            {
                List<ItemMstData> list = itemList.Where(i => i.BaseData.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
                else
                {
                    ItemMstData data = GetProductMstItemMstDataById(id);
                    if (data.BaseData.Id > 0)
                    {
                        itemList.Add(data);
                        return data;
                    }
                }
            }
            return new ItemMstData();
        }

        /// <summary>
        /// Searches only the given list with no fetch on a miss; mstList is not checked for null.
        /// </summary>
        public MstType GetMstTypeDataByGivenList(long id, List<MstType> mstList)
        {
            if (id > 0)
            {
                List<MstType> list = mstList.Where(i => i.Id.Equals(id)).ToList();
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return new MstType();
        }

        /// <summary>
        /// String form of GetCommonMstDataByGivenList(long, …): unparsable or non-positive text, or
        /// a null or empty list, returns an empty object.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenList(string idString, List<CommonMstData> commonList)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (id > 0 && commonList != null && commonList.Count > 0)
                {
                    List<CommonMstData> list = commonList.Where(i => i.Id.Equals(id)).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Unlike the other string lookups there is no positive-id check, so "0" or a negative id
        /// can match an entry whose Id is that value; only a parse failure or a null or empty list
        /// skips the search.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenListForGeneralSettings(string idString, List<CommonMstData> commonList)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (commonList != null && commonList.Count > 0)
                {
                    List<CommonMstData> list = commonList.Where(i => i.Id.Equals(id)).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Same parse, positive-id and list checks as the CommonMstData string variant, but it
        /// searches MstType entries by Id and returns a new MstType when nothing matches.
        /// </summary>
        public MstType GetCommonMstDataByGivenListByMstType(string idString, List<MstType> commonList)
        {
            long id = 0;
            if (Int64.TryParse(idString, out id))
            {
                if (id > 0 && commonList != null && commonList.Count > 0)
                {
                    List<MstType> list = commonList.Where(i => i.Id.Equals(id)).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }
            return new MstType();
        }      
    }
}
