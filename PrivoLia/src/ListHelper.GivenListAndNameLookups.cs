/*
 * Resolves master records (parties, items, master types and common masters) by id or by name. Each
 * lookup checks a list the caller passes in first, then falls back to the login session's cached
 * master list or to a database-backed helper. Several methods append what they find to the
 * caller's list, so the list works as a cache the caller owns and later calls with the same list
 * hit it directly. Most misses end in a freshly constructed empty object rather than null, so
 * callers test the returned Id or BaseData.Id against zero. The last three methods send an XML
 * request listing barcode types to a stored procedure and turn each child of the XML reply into a
 * list entry, unless products are fetched on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Xml.Linq;
using BrivaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Looks up a party by numeric id in partyList. Only when the list already holds 50 or more
        /// entries does a miss fall back to GetPartyMstData, and that hit is appended to the list.
        /// Example: idString "12" with a 10-entry list lacking id 12 returns an empty PartyMstData
        /// with no further lookup; with 50 entries it calls GetPartyMstData("12"). An unparsable,
        /// zero or negative id, or a null or empty list, also gives an empty PartyMstData.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenList(string idString, List<PartyMstData> partyList)
        {
            long Id = 0;
            if (Int64.TryParse(idString, out Id))
            {
                if (Id > 0 && partyList != null && partyList.Count > 0)
                {
                    // Filters the whole list and takes the first match, so duplicate ids resolve
                    // to whichever entry was added earliest.
                    var partylist = partyList.Where(a => a.BaseData.Id == Id).ToList<PartyMstData>();
                    if (partylist.Count > 0)
                    {
                        return partylist[0];
                    }
                    else if (partyList.Count > 49)
                    {
                        // Reached only when nothing matched and Count is above 49. The fetched
                        // record is kept only if its BaseData.Id is positive; otherwise control
                        // falls to the empty result.
                        PartyMstData pd = GetPartyMstData(idString);
                        if (pd.BaseData.Id > 0)
                        {
                            // Appending here means a later call with the same list finds this
                            // party in the first filter and skips the fetch.
                            partyList.Add(pd);
                            return pd;
                        } 
                    }
                }

            }
            return new PartyMstData();
        }

        /// <summary>
        /// Id lookup for items. Unlike the party version, the fallback to
        /// GetProductMstItemMstDataById runs on any list miss, whatever the list size, and also
        /// when the list is null or empty. Example: idString "7" with itemList null fetches item 7
        /// and returns it without caching it. With an empty list it fetches and appends, so the
        /// list then holds one entry.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenList(string idString, List<ItemMstData> itemList)
        {
            long Id = 0;
            if (Int64.TryParse(idString, out Id))
            {
                if (Id > 0 && itemList != null && itemList.Count > 0)
                {
                    var temList = itemList.Where(a => a.BaseData.Id == Id).ToList<ItemMstData>();
                    if (temList != null && temList.Count > 0)
                    {
                        return temList[0];
                    }
                    else
                    {
                        ItemMstData id = GetProductMstItemMstDataById(Id);
                        if (id.BaseData.Id > 0)
                        {
                            itemList.Add(id);
                            return id;
                        }
                    }
                }
                else
                {
                    // The outer check failed because of the id, a null list or an empty list.
                    // Testing Id again keeps zero and negative ids away from the fetch.
                    if(Id > 0)
                    {
                        ItemMstData id = GetProductMstItemMstDataById(Id);
                        if (id.BaseData.Id > 0)
                        {
                            // The list may be null on this branch, so the add is guarded; an empty
                            // list still receives the item.
                            if (itemList != null)
                                itemList.Add(id);
                            return id;
                        } 
                    }
                    
                }
            }
            return new ItemMstData();
        }
        
        /// <summary>
        /// Searches mstList by Id only, with no fallback. An unparsable or non-positive id, a null
        /// or empty list, or a miss all give a new MstType.
        /// </summary>
        public MstType GetMstTypeDataByGivenList(string idString, List<MstType> mstList)
        {
            long Id = 0;
            if (Int64.TryParse(idString, out Id))
            {
                if (Id > 0 && mstList != null && mstList.Count > 0)
                {
                    var cmnmstList = mstList.Where(a => a.Id == Id).ToList<MstType>();
                    if (cmnmstList.Count > 0)
                    {
                        return cmnmstList[0];
                    }
                }
            }
            return new MstType();
        }

        /// <summary>
        /// Resolves a common master by exact, case-sensitive name in three tiers: the caller's
        /// list, then LoginUserSession._LoginMstDataList, then GetMasterDataFromDataBaseUsingName.
        /// Only a session-cache hit is appended to commonList. A database hit is returned but not
        /// cached, so repeated calls for that name go to the database each time. A null or empty
        /// name returns an empty CommonMstData at once.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandList(string name, List<CommonMstData> commonList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (commonList != null && commonList.Count > 0)
                {
                    var cmnmstList = commonList.Where(a => a.Name == name).ToList<CommonMstData>();
                    if (cmnmstList.Count > 0)
                    {
                        return cmnmstList[0];
                    }
                    // Any name match in the session list is accepted whatever its TypeId, so a
                    // name shared by masters of different types resolves to the first one held
                    // there.
                    var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                    if (cl != null && cl.Count > 0)
                    {
                        if (commonList != null)
                        {
                            commonList.Add(cl[0]);
                        }

                        return cl[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        // The database result counts only when it is non-null with a positive Id;
                        // otherwise control falls through to the empty result at the end.
                        cmd = GetMasterDataFromDataBaseUsingName(name);
                        if (cmd != null && cmd.Id > 0)
                        {
                            return cmd;
                        }
                    }
                }
                else
                {
                    // Same session-then-database path, used when the caller has no list or an
                    // empty one. A session hit is added to an empty list but not to a null list.
                    var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                    if (cl != null && cl.Count > 0)
                    {
                        if (commonList != null)
                        {
                            commonList.Add(cl[0]);
                        }
                        return cl[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        cmd = GetMasterDataFromDataBaseUsingName(name);
                        if (cmd != null && cmd.Id > 0)
                        {
                            return cmd;
                        }
                    }
                }

            }
            return new CommonMstData();
        }

        /// <summary>
        /// Overload that adds a TypeId match to every tier and passes typeId to the database call,
        /// so masters sharing a name but differing in type are told apart. Example: name "Cash"
        /// with typeId 5 skips a cached "Cash" whose TypeId is 3 and keeps searching the next tier.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandList(string name, int typeId, List<CommonMstData> commonList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (commonList != null && commonList.Count > 0)
                {
                    var cmnmstList = commonList.Where(a => a.Name == name && a.TypeId == typeId).ToList<CommonMstData>();
                    if (cmnmstList.Count > 0)
                    {
                        return cmnmstList[0];
                    }
                    var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name && a.TypeId == typeId).ToList<CommonMstData>();
                    if (cl != null && cl.Count > 0)
                    {
                        if (commonList != null)
                        {
                            commonList.Add(cl[0]);
                        }

                        return cl[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        cmd = GetMasterDataFromDataBaseUsingName(name, typeId);
                        if (cmd != null && cmd.Id > 0)
                        {
                            return cmd;
                        }
                    }
                }
                else
                {
                    var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name && a.TypeId == typeId).ToList<CommonMstData>();
                    if (cl != null && cl.Count > 0)
                    {
                        if (commonList != null)
                        {
                            commonList.Add(cl[0]);
                        }
                        return cl[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        cmd = GetMasterDataFromDataBaseUsingName(name, typeId);
                        if (cmd != null && cmd.Id > 0)
                        {
                            return cmd;
                        }
                    }
                }

            }
            return new CommonMstData();
        }

        /// <summary>
        /// Party lookup by name and TypeId against partyList, falling back to
        /// GetPartyMstDataFromDataBaseUsingNameAndTypeId. There is no session-cache tier here.
        /// Unlike the id-based party lookup, a database hit is returned without being added to the
        /// list.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenNameandList(string name, int typeId, List<PartyMstData> partyList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (partyList != null && partyList.Count > 0)
                {
                    var pmstList = partyList.Where(a => a.BaseData.Name == name && a.BaseData.TypeId == typeId).ToList<PartyMstData>();
                    if (pmstList.Count > 0)
                    {
                        return pmstList[0];
                    }
                    PartyMstData cmd = new PartyMstData();
                    // The fresh instance is replaced at once by the database result, which is
                    // null-checked before BaseData is read.
                    cmd = GetPartyMstDataFromDataBaseUsingNameAndTypeId(name, typeId);
                    if (cmd != null && cmd.BaseData.Id > 0)
                    {
                        return cmd;
                    }
                }
                else
                {
                    PartyMstData cmd = new PartyMstData();
                        cmd = GetPartyMstDataFromDataBaseUsingNameAndTypeId(name, typeId);
                        if (cmd != null && cmd.BaseData.Id > 0)
                        {
                            return cmd;
                        }
                    }
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Branch-aware name lookup. When EnableBranchWiseFinancialAccounts is on, the list and
        /// session cache are bypassed. An XML request built from mstTypeList, the Masters type, the
        /// name and the branch Id goes to USP_IC_ProdCmnMstListForBranchWise, and the first child
        /// of the reply is converted. When the option is off, mstTypeList and branch play no part:
        /// the search is by name in commonList and then in the session cache, and a session hit is
        /// appended to the list.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandListNew(string name, List<CommonMstData> commonList, CommonMstData branch, List<int> mstTypeList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    // With the option on but a branch Id of zero or less, nothing is searched and
                    // an empty CommonMstData is returned.
                    if(branch.Id > 0 )
                    {
                        XElement xelemntBranchWise = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(MasterType.Masters), name, branch.Id);
                        string result2 = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), xelemntBranchWise, TransType.GetCommonMstListForBranchWise.ToString());
                        // A null or empty reply string, or a reply root with no child elements,
                        // falls through to the empty result.
                        if (!string.IsNullOrEmpty(result2))
                        {
                            XElement xresult2 = cmh.ConvertStringToXElement(result2);
                            if (xresult2 != null && xresult2.HasElements)
                            {
                                // The loop returns on its first pass, so only the first child
                                // element of the reply is used and any further matches are
                                // dropped.
                                foreach (XElement xcmnd in xresult2.Elements())
                                {
                                    return GetCommonMstDataByGivenXElement(xcmnd);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (commonList != null && commonList.Count > 0)
                    {
                        var cmnmstList = commonList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cmnmstList.Count > 0)
                        {
                            return cmnmstList[0];
                        }
                        // Unlike GetCommonMstDataByGivenNameandList, a session miss here has no
                        // database tier and ends in an empty CommonMstData.
                        var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cl != null && cl.Count > 0)
                        {
                            commonList.Add(cl[0]);
                            return cl[0];
                        }
                        
                    }
                    else
                    {
                        var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cl != null && cl.Count > 0)
                        {
                            if (commonList != null)
                                commonList.Add(cl[0]);
                            return cl[0];
                        }
                    }

                }
                    
            }
            return new CommonMstData();
        }

        /// <summary>
        /// Single-type overload. It wraps mstType in a one-element list so the branch-wise XML
        /// request has the same shape as in the list overload. On the non-branch path the search is
        /// by name only, and mstType plays no part.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandListNew(string name, List<CommonMstData> commonList, CommonMstData branch, int mstType)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (branch.Id > 0)
                    {
                        List<int> mstTypeList = new List<int>();
                        mstTypeList.Add(mstType);
                        XElement xelemntBranchWise = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(MasterType.Masters), name, branch.Id);
                        string result2 = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), xelemntBranchWise, TransType.GetCommonMstListForBranchWise.ToString());
                        if (!string.IsNullOrEmpty(result2))
                        {
                            XElement xresult2 = cmh.ConvertStringToXElement(result2);
                            if (xresult2 != null && xresult2.HasElements)
                            {
                                foreach (XElement xcmnd in xresult2.Elements())
                                {
                                    return GetCommonMstDataByGivenXElement(xcmnd);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (commonList != null && commonList.Count > 0)
                    {
                        var cmnmstList = commonList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cmnmstList.Count > 0)
                        {
                            return cmnmstList[0];
                        }
                        var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cl != null && cl.Count > 0)
                        {
                            commonList.Add(cl[0]);
                            return cl[0];
                        }
                    }
                    else
                    {
                        var cl = LoginUserSession._LoginMstDataList.Where(a => a.Name == name).ToList<CommonMstData>();
                        if (cl != null && cl.Count > 0)
                        {
                            if (commonList != null)
                                commonList.Add(cl[0]);
                            return cl[0];
                        }
                    }

                }

            }
            return new CommonMstData();
        }

        /// <summary>
        /// Party lookup by name only. It checks partyList first, then GetPartyMstDataByName. A hit
        /// with a positive BaseData.Id is appended when the caller passed a non-empty list.
        /// </summary>
        public PartyMstData GetPartyDataByGivenNameandList(string name, List<PartyMstData> partyList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (partyList != null && partyList.Count > 0)
                {
                    var cmnmstList = partyList.Where(a => a.BaseData.Name == name).ToList<PartyMstData>();
                    if (cmnmstList.Count > 0)
                    {
                        return cmnmstList[0];
                    }
                    PartyMstData cl = GetPartyMstDataByName(name);
                    if (cl.BaseData.Id > 0)
                    {
                        partyList.Add(cl);
                        return cl;
                    }
                   
                }
                else
                {
                    PartyMstData cl = GetPartyMstDataByName(name);
                    if (cl.BaseData.Id > 0)
                    {
                        partyList = new List<PartyMstData>();
                        partyList.Add(cl);
                        return cl;
                    }
                    
                }
            }
            return new PartyMstData();
        }
        /// <summary>
        /// Item lookup by name. Any miss in itemList, and any null or empty list, hands the whole
        /// lookup to GetProductMstDataByName. That result is returned as is, with no positive-Id
        /// check and without being added to the list.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenNameandList(string name, List<ItemMstData> itemList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (itemList != null && itemList.Count > 0)
                {
                    var temList = itemList.Where(a => a.BaseData.Name == name).ToList<ItemMstData>();
                    if (temList != null && temList.Count > 0)
                    {
                        return temList[0];
                    }
                    return GetProductMstDataByName(name);
                }
                else
                {
                    return GetProductMstDataByName(name);
                }
                    
            }
            return new ItemMstData();
        }



        /// <summary>
        /// Builds a MstType from the session master-list entry whose Id matches the parsed id,
        /// copying only Id and Name. An unparsable or non-positive id, or no match, returns the
        /// instance made at the start with its defaults.
        /// </summary>
        public MstType GetMstTypeData(string idString)
        {
            MstType cmd = new MstType();
            long Id = 0;
            if (Int64.TryParse(idString, out Id))
            {
                if (Id > 0)
                {
                    List<CommonMstData> clist = LoginUserSession._LoginMstDataList.Where(a => a.Id == Id).ToList<CommonMstData>();
                    if (clist != null && clist.Count > 0)
                    {
                        cmd.Id = clist[0].Id;
                        cmd.Name = clist[0].Name;
                    }
                }
            }
            return cmd;
        }

        /// <summary>
        /// This method is not able to suffice the purpose. In many occasions we needed the products without 
        /// serialno from server. hence the method needeed change. Pls refer GetWithOutSerialNoProductListCommonMstFormat
        /// Old description: This method is needed only when we have get the WithOut serial no product data from server since the application calls this function insted
        /// of server calling this method for products data. Hence we need to get the data from server
        /// </summary>
        public List<ItemMstData> GetWithOutSerialNoProductList()
        {
            List<ItemMstData> itemList = new List<ItemMstData>();
            // When GetProductsOnDemand is set, no request is made and the empty list is returned.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement xl = new XElement("Login");
                // One LoginData element per barcode type, each tagged with the Products type id.
                // All four go in one request to USP_ProductMst.
                XElement lData = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData1 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData2 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData3 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                xl.Add(lData, lData1, lData2, lData3);                

                DataConnHelper dch = new DataConnHelper();
                string result2 = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xl, TransType.GetWithOutSerialNoProductList.ToString());
                if (!string.IsNullOrEmpty(result2))
                {
                    // Each child element of the reply becomes one ItemMstData through
                    // GetItemMstData, added in reply order.
                    XElement xresult2 = cmh.ConvertStringToXElement(result2);
                    if (xresult2 != null && xresult2.HasElements)
                    {
                        foreach (XElement xProd in xresult2.Elements())
                        {
                            ItemMstData prod = GetItemMstData(xProd);
                            itemList.Add(prod);
                        }
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Sends the same four-barcode-type request as GetWithOutSerialNoProductList, but to
        /// USP_SerialNoProductList with InventoryData elements added, and converts each reply child
        /// through GetCommonMstData. It returns an empty list when products are fetched on demand.
        /// </summary>
        public List<CommonMstData> GetWithOutSerialNoProductListCommonMstFormat(bool isNonInventroy)
        {
            List<CommonMstData> itemList = new List<CommonMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement xl = new XElement("Login");
                XElement lData = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData1 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData2 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData3 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));                
                XElement xinv = new XElement("InventoryData", new XAttribute("IsNonInventory", 0));
                XElement xnoninv = new XElement("InventoryData", new XAttribute("IsNonInventory", 1));
                // The IsNonInventory 0 element is always sent. The IsNonInventory 1 element is
                // added only when isNonInventroy is false, so false sends both values and true
                // sends only 0.
                xl.Add(lData, lData1, lData2, xinv, lData3);
                if(!isNonInventroy)
                    xl.Add(xnoninv);

                DataConnHelper dch = new DataConnHelper();
                string result2 = dch.GetResultFromDataBase(SPName.USP_SerialNoProductList.ToString(), xl, TransType.GetWithOutSerialNoProductListWithoutProperties.ToString());
                if (!string.IsNullOrEmpty(result2))
                {
                    XElement xresult2 = cmh.ConvertStringToXElement(result2);
                    if (xresult2 != null && xresult2.HasElements)
                    {
                        foreach (XElement xProd in xresult2.Elements())
                        {
                            CommonMstData prod = GetCommonMstData(xProd);
                            itemList.Add(prod);
                        }
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Calls the server method to get the dataset for products review button
        /// </summary>
        /// <param name="isNonInventroy">False (All Products) - True( Only Non inventory products)</param>
        public List<CommonMstData> GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(bool isNonInventroy, CommonMstData priceList)
        {
            List<CommonMstData> itemList = new List<CommonMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // TypeId sits once on the Login root here rather than on each LoginData element as
                // in the two methods above.
                XElement xl = new XElement("Login", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)));
                XElement lData = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));
                XElement lData1 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));
                XElement lData2 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));
                XElement lData3 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                XElement xinv = new XElement("InventoryData", new XAttribute("IsNonInventory", 0));
                XElement xnoninv = new XElement("InventoryData", new XAttribute("IsNonInventory", 1));
                xl.Add(lData, lData1, lData2, xinv, lData3);
                if (!isNonInventroy)
                    xl.Add(xnoninv);
                // priceList.Id goes into a PriceListData element, so a null priceList throws here
                // before any request is sent.
                XElement xpricelist = new XElement("PriceListData", new XAttribute("PriceListId", priceList.Id));
                xl.Add(xpricelist);

                DataConnHelper dch = new DataConnHelper();
                // Sent to USP_IC_WOSerialNoProdMstByPriceList. A null or empty reply, or one
                // without child elements, leaves the returned list empty.
                string result2 = dch.GetResultFromDataBase(SPName.USP_IC_WOSerialNoProdMstByPriceList.ToString(), xl, TransType.GetWithOutSerialNoProductListBasedOnPriceList.ToString());
                if (!string.IsNullOrEmpty(result2))
                {
                    XElement xresult2 = cmh.ConvertStringToXElement(result2);
                    if (xresult2 != null && xresult2.HasElements)
                    {
                        foreach (XElement xProd in xresult2.Elements())
                        {
                            CommonMstData prod = GetCommonMstData(xProd);
                            itemList.Add(prod);
                        }
                    }
                }
            }
            return itemList;
        }
    }
}
