/*
 * Resolves master records (master types, common masters, parties and items) from an id string or a
 * name, returning the first match or a newly constructed empty object when the lookups fail. Most
 * lookups search the caller's list first. Several then fall back to the session-wide
 * LoginUserSession._LoginMstDataList or to database helpers on the same partial class. Many append
 * what they find to the caller's list so later calls are answered from it. The name-based
 * overloads ending in New switch to a per-branch stored-procedure query when
 * LoginUserOptions.EnableBranchWiseFinancialAccounts is on, and GetWithOutSerialNoProductList
 * loads products for four barcode types in one request.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        /// <summary>
        /// Returns the first entry whose Id equals id, or a new empty MstType when id is zero or
        /// negative or nothing matches. Unlike the string overload it does not check mstList for
        /// null, so the caller must pass a list.
        /// </summary>
        public MstType GetMstTypeDataByGivenList(long id, List<MstType> mstList)
        {
            if (id > 0)
            {
                // Where plus ToList scans the whole list; with duplicate ids only ltHd[0], the
                // first in list order, is returned, and the same holds for every list search
                // below.
                List<MstType> ltHd = mstList.Where(x => x.Id.Equals(id)).ToList();
                if (ltHd.Count > 0)
                {
                    return ltHd[0];
                }
            }
            return new MstType();
        }
        /// <summary>
        /// Parses idString and looks it up in commonList by Id. Text that is not a whole number
        /// (for example "abc" or an empty string), an id of 0 or below, or a null or empty list all
        /// end in a new empty CommonMstData; nothing is fetched from anywhere else.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenList(string idString,List<CommonMstData> commonList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((id > 0) && (commonList!=null && commonList.Count > 0))
                {
                    List<CommonMstData> ltHd = commonList.Where(x => x.Id.Equals(id)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Same lookup as GetCommonMstDataByGivenList but without the id &gt; 0 test, so "0" or a
        /// negative id can still match an entry whose Id holds that value; an unparseable string or
        /// a null or empty list still gives an empty result.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenListForGeneralSettings(string idString, List<CommonMstData> commonList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((commonList != null && commonList.Count > 0))
                {
                    List<CommonMstData> ltHd = commonList.Where(x => x.Id.Equals(id)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Id lookup over a list of MstType rather than CommonMstData, with the same parsing and
        /// empty-result rules as GetCommonMstDataByGivenList.
        /// </summary>
        public MstType GetCommonMstDataByGivenListByMstType(string idString, List<MstType> commonList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((id > 0) && (commonList != null && commonList.Count > 0))
                {
                    List<MstType> ltHd = commonList.Where(x => x.Id.Equals(id)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                }
            }
            return new MstType();
        }

        /// <summary>
        /// Finds a party by BaseData.Id in partyList; on a miss it may load the party through
        /// GetPartyMstData and cache it in the caller's list.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenList(string idString, List<PartyMstData> partyList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((id > 0) && (partyList != null && partyList.Count > 0))
                {
                    List<PartyMstData> ltHd = partyList.Where(x => x.BaseData.Id.Equals(id)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                   else if(partyList.Count>49)
                    {
                        PartyMstData newData = GetPartyMstData(idString);
                        // Only a loaded record with a positive BaseData.Id counts as found and is
                        // appended, so a later call with the same id is answered from partyList.
                        if(newData.BaseData.Id>0)
                        {
                            partyList.Add(newData);
                            return newData;
                        }
                    }
                }
            }
            return new PartyMstData();
        }

        /// <summary>
        /// Looks an item up by BaseData.Id. Unlike the party lookup, every miss with a positive id
        /// goes to GetProductMstItemMstDataById, whether the list is null, empty or just lacks the
        /// id.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenList(string idString, List<ItemMstData> itemList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((id > 0) && (itemList != null && itemList.Count > 0))
                {
                    List<ItemMstData> ltHd = itemList.Where(x => x.BaseData.Id.Equals(id)).ToList();
                    if ((ltHd != null && ltHd.Count > 0))
                    {
                        return ltHd[0];
                    }
                    // Not found in a non-empty list: fetch by id and append on success, so the
                    // list grows as items are resolved.
                    ItemMstData newData = GetProductMstItemMstDataById(id);
                    if (newData.BaseData.Id > 0)
                    {
                        itemList.Add(newData);
                        return newData;
                    }
                }
                else
                {
                    // Reached when id is 0 or below or when the list is null or empty; the id test
                    // is repeated because non-positive ids also land here. A null list gets no
                    // append, but the loaded item is still returned.
                    if (id > 0)
                    {
                        ItemMstData newData = GetProductMstItemMstDataById(id);
                        if (newData.BaseData.Id > 0)
                        {
                            if (itemList != null)
                                itemList.Add(newData);
                            return newData;
                        }
                    }
                }
            }
            return new ItemMstData();
        }
        /// <summary>
        /// String-id overload of GetMstTypeDataByGivenList; it also rejects unparseable text and a
        /// null or empty list before searching.
        /// </summary>
        public MstType GetMstTypeDataByGivenList(string idString, List<MstType> mstList)
        {
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if ((id > 0) && (mstList != null && mstList.Count > 0))
                {
                    List<MstType> ltHd = mstList.Where(x => x.Id.Equals(id)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                }
            }
            return new MstType();
        }
        /// <summary>
        /// Resolves a common master by exact Name, searching three places in order: commonList,
        /// then the session-wide LoginUserSession._LoginMstDataList, then
        /// GetMasterDataFromDataBaseUsingName. A null or empty name returns an empty object
        /// straight away.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandList(string name, List<CommonMstData> commonList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (commonList != null && commonList.Count > 0)
                {
                    // string.Equals compares ordinally and case-sensitively, so "Cash" does not
                    // match "cash".
                    List<CommonMstData> ltHd = commonList.Where(x => x.Name.Equals(name)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                    else
                    {
                        //For getting Master details of whole Master List.
                        List<CommonMstData> ltMaster =LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                        // A hit in the session list is appended to commonList so the next lookup
                        // of this name stops at the first step.
                        if (ltMaster != null && ltMaster.Count > 0)
                        {
                            if(commonList!=null)
                                commonList.Add(ltMaster[0]);
                            return ltMaster[0];
                        }
                        else
                        {
                            CommonMstData cmd = new CommonMstData();
                            // The database result is returned only when it is non-null with a
                            // positive Id, and unlike a session hit it is not added to commonList;
                            // a failed load falls through to the empty object at the end.
                            cmd = GetMasterDataFromDataBaseUsingName(name);
                            if ((cmd != null)&& (cmd.Id > 0))
                            {
                                return cmd;
                            }
                        }
                    }
                }
                else
                {
                    //For getting Master details of whole Master List.
                    List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                    // Same session-list and database fallback as above, used when commonList is
                    // null or empty; the null check before Add lets a null list pass through
                    // untouched.
                    if (ltMaster != null && ltMaster.Count > 0)
                    {
                        if (commonList != null)
                            commonList.Add(ltMaster[0]);
                        return ltMaster[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        cmd = GetMasterDataFromDataBaseUsingName(name);
                        if ((cmd != null)&&(cmd.Id > 0))
                        {
                            return cmd;
                        }
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Overload that matches on both Name and TypeId at every step, so the same name under two
        /// master types resolves separately; the database fallback receives typeId as well.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandList(string name,int typeId, List<CommonMstData> commonList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (commonList != null && commonList.Count > 0)
                {
                    List<CommonMstData> ltHd = commonList.Where(x => x.Name.Equals(name)&&x.TypeId.Equals(typeId)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                    else
                    {
                        //For getting Master details of whole Master List.
                        List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name) && x.TypeId.Equals(typeId)).ToList();
                        if (ltMaster != null && ltMaster.Count > 0)
                        {
                            if (commonList != null)
                                commonList.Add(ltMaster[0]);
                            return ltMaster[0];
                        }
                        else
                        {
                            CommonMstData cmd = new CommonMstData();
                            cmd = GetMasterDataFromDataBaseUsingName(name,typeId);
                            if((cmd != null)&&(cmd.Id > 0))
                            {
                                return cmd;
                            }
                        }
                    }
                }
                else
                {
                    //For getting Master details of whole Master List.
                    List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name) && x.TypeId.Equals(typeId)).ToList();
                    if (ltMaster != null && ltMaster.Count > 0)
                    {
                        if (commonList != null)
                            commonList.Add(ltMaster[0]);
                        return ltMaster[0];
                    }
                    else
                    {
                        CommonMstData cmd = new CommonMstData();
                        cmd = GetMasterDataFromDataBaseUsingName(name,typeId);
                        if((cmd != null)&&(cmd.Id > 0))
                        { 
                            return cmd;
                        }
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Party lookup by Name and TypeId that searches the caller's list and then calls
        /// GetPartyMstDataFromDataBaseUsingNameAndTypeId. There is no session-list step, and a
        /// loaded party is not appended to partyList, so repeated calls for an uncached name query
        /// again.
        /// </summary>
        public PartyMstData GetPartyMstDataByGivenNameandList(string name,int typeId, List<PartyMstData> partyList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (partyList != null && partyList.Count > 0)
                {
                    List<PartyMstData> ltHd = partyList.Where(x => x.BaseData.Name.Equals(name) && x.BaseData.TypeId.Equals(typeId)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                    else
                    {
                         PartyMstData partyMstData = new PartyMstData();
                        partyMstData=GetPartyMstDataFromDataBaseUsingNameAndTypeId(name,typeId);
                        // The null check runs before BaseData is read; a record whose BaseData.Id
                        // is 0 or below is treated as not found.
                        if((partyMstData != null)&&(partyMstData.BaseData.Id > 0))
                        {
                            return partyMstData;
                        }                       
                    }
                }
                else
                {
                    PartyMstData partyMstData = new PartyMstData();
                    partyMstData = GetPartyMstDataFromDataBaseUsingNameAndTypeId(name, typeId);
                    if((partyMstData != null)&&(partyMstData.BaseData.Id > 0))
                    {
                        return partyMstData;
                    }
                }
            }
            return new PartyMstData();
        }
        /// <summary>
        /// Name lookup whose source depends on LoginUserOptions.EnableBranchWiseFinancialAccounts.
        /// When it is on, the method queries the database per branch with the given master types
        /// and ignores commonList. When it is off, it searches commonList and then the session
        /// master list, with no database fallback.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandListNew(string name, List<CommonMstData> commonList, CommonMstData branch, List<int> mstTypeList)
        {
            CommonMstData mst = new CommonMstData();//For Selecting Individual Master in commonMstDataByGivenNameandListNew

            if (!string.IsNullOrEmpty(name))
            {
                // In branch-wise mode branch must be non-null. A branch.Id of 0 or below, an empty
                // response or a response without child elements yields an empty CommonMstData
                // without trying the lists.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (branch.Id > 0)
                    {
                        // The request carries the master types, the Masters master type, the name
                        // and the branch id, and is sent under the
                        // USP_IC_ProdCmnMstListForBranchWise procedure with the
                        // GetCommonMstListForBranchWise transaction type.
                        XElement xEle = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(TalleTor.LandevelEnums.MasterType.Masters),
                                       name, branch.Id);
                        string responseData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), xEle,
                            TalleTor.LandevelEnums.TransType.GetCommonMstListForBranchWise.ToString());
                        if (!string.IsNullOrEmpty(responseData))
                        {
                            XElement xEleResp = cmh.ConvertStringToXElement(responseData);
                            if (xEleResp != null && xEleResp.HasElements)
                            {
                                // The loop returns on its first pass, so only the first child
                                // element of the response is converted and any further matches are
                                // ignored.
                                foreach(XElement dt in xEleResp.Elements())
                                {
                                    mst = GetCommonMstDataByGivenXElement(dt);
                                    return mst; //Because we require only one MasterDetail
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (commonList != null && commonList.Count > 0)
                    {
                        List<CommonMstData> ltHd = commonList.Where(x => x.Name.Equals(name)).ToList();
                        if (ltHd.Count > 0)
                        {
                            return ltHd[0];
                        }
                        else
                        {
                            //For getting Master details of whole Master List.
                            List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                            if (ltMaster != null && ltMaster.Count > 0)
                            {
                                // commonList is known to be non-null here, so the append needs no
                                // check, unlike the branch below.
                                commonList.Add(ltMaster[0]);
                                return ltMaster[0];
                            }
                        }
                    }
                    else
                    {
                        //For getting Master details of whole Master List.
                        List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                        if (ltMaster != null && ltMaster.Count > 0)
                        {
                            if (commonList != null)
                                commonList.Add(ltMaster[0]);
                            return ltMaster[0];
                        }
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Single-type overload that wraps mstType in a one-element list and otherwise follows the
        /// same branch-wise and list-based paths as the overload taking List&lt;int&gt;.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenNameandListNew(string name, List<CommonMstData> commonList, CommonMstData branch, int mstType)
        {
            CommonMstData mst = new CommonMstData();//For Selecting Individual Master in commonMstDataByGivenNameandListNew

            if (!string.IsNullOrEmpty(name))
            {
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (branch.Id > 0)
                    {
                        List<int> mstTypeList = new List<int>();
                        mstTypeList.Add(mstType);
                        XElement xEle = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(TalleTor.LandevelEnums.MasterType.Masters),
                                       name, branch.Id);
                        string responseData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), xEle,
                            TalleTor.LandevelEnums.TransType.GetCommonMstListForBranchWise.ToString());
                        if (!string.IsNullOrEmpty(responseData))
                        {
                            XElement xEleResp = cmh.ConvertStringToXElement(responseData);
                            if (xEleResp != null && xEleResp.HasElements)
                            {
                                foreach(XElement dt in xEleResp.Elements())
                                {
                                    mst = GetCommonMstDataByGivenXElement(dt);
                                    return mst;  //Because we require only one MasterDetail
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (commonList != null && commonList.Count > 0)
                    {
                        List<CommonMstData> ltHd = commonList.Where(x => x.Name.Equals(name)).ToList();
                        if (ltHd.Count > 0)
                        {
                            return ltHd[0];
                        }
                        else
                        {
                            //For getting Master details of whole Master List.
                            List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                            if (ltMaster != null && ltMaster.Count > 0)
                            {
                                commonList.Add(ltMaster[0]);
                                return ltMaster[0];
                            }
                        }
                    }
                    else
                    {
                        //For getting Master details of whole Master List.
                        List<CommonMstData> ltMaster = LoginUserSession._LoginMstDataList.Where(x => x.Name.Equals(name)).ToList();
                        if (ltMaster != null && ltMaster.Count > 0)
                        {
                            if (commonList != null)
                                commonList.Add(ltMaster[0]);
                            return ltMaster[0];
                        }
                    }
                }
            }
            return new CommonMstData();
        }
        /// <summary>
        /// Party lookup by Name alone that searches the list first and then calls
        /// GetPartyMstDataByName; a loaded party with a positive BaseData.Id is appended when
        /// partyList was non-empty.
        /// </summary>
        public PartyMstData GetPartyDataByGivenNameandList(string name, List<PartyMstData> partyList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (partyList != null && partyList.Count > 0)
                {
                    List<PartyMstData> ltHd = partyList.Where(x => x.BaseData.Name.Equals(name)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                    else
                    {
                        PartyMstData partyMstData = GetPartyMstDataByName(name);
                        if (partyMstData.BaseData.Id > 0)
                        {
                            partyList.Add(partyMstData);
                            return partyMstData;
                        }
                    }
                }
                else
                {
                    // With a null or empty partyList, the loaded party goes into a new list
                    // assigned only to this method's parameter, so the caller's list object
                    // receives nothing.
                    PartyMstData partyMstData = GetPartyMstDataByName(name);
                    if (partyMstData.BaseData.Id > 0)
                    {
                        partyList = new List<PartyMstData>();
                        partyList.Add(partyMstData);
                        return partyMstData;
                    }
                }
            }
            return new PartyMstData();
        }
        /// <summary>
        /// Item lookup by Name that returns the list's first exact match, or otherwise whatever
        /// GetProductMstDataByName returns; that result is passed straight back without an Id check
        /// and is not added to itemList.
        /// </summary>
        public ItemMstData GetItemMstDataByGivenNameandList(string name,List<ItemMstData> itemList)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (itemList != null && itemList.Count > 0)
                {
                    List<ItemMstData> ltHd = itemList.Where(x => x.BaseData.Name.Equals(name)).ToList();
                    if (ltHd.Count > 0)
                    {
                        return ltHd[0];
                    }
                    else
                    {
                        return GetProductMstDataByName(name);
                    }
                }
                else
                {
                    return GetProductMstDataByName(name);
                }
            }
            return new ItemMstData();
        }
        /// <summary>
        /// Builds a MstType from the session-wide master list rather than a caller list, copying
        /// only Id and Name from the first entry with the parsed id. Unparseable text, a
        /// non-positive id or no match leave the new MstType as constructed.
        /// </summary>
        public MstType GetMstTypeData(string idString)
        {
            MstType mstType = new MstType();
            long id = 0;
            if (long.TryParse(idString, out id))
            {
                if (id > 0)
                {
                    List<CommonMstData> ltHd = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(id)).ToList();
                    if (ltHd != null && ltHd.Count > 0)
                    {
                        mstType.Id = ltHd[0].Id;
                        mstType.Name = ltHd[0].Name;
                    }
                }
            }
            return mstType;
        }

        /// <summary>
        /// Loads products for four barcode types in one request unless
        /// LoginUserOptions.GetProductsOnDemand is set, in which case the empty list is returned
        /// and no query runs.
        /// </summary>
        public List<ItemMstData> GetWithOutSerialNoProductList()
        {
            List<ItemMstData> itemList = new List<ItemMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // Each LoginData child pairs one BarcodeTypeId with the Products type id, and all
                // four are sent together so a single database call covers them.
                XElement xEle = new XElement("Login");

                XElement xEleData = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)),
                  new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)));

                XElement xEleData1 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)),
                  new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)));

                XElement xEleData2 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)),
                 new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)));

                XElement xEleData3 = new XElement("LoginData", new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)),
                 new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)));

                xEle.Add(xEleData, xEleData1, xEleData2, xEleData3);
                // A new DataConnHelper is created for this call and runs USP_ProductMst with the
                // GetWithOutSerialNoProductList transaction type.
                DataConnHelper dch = new DataConnHelper();
                string responseData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), xEle,
                    TalleTor.LandevelEnums.TransType.GetWithOutSerialNoProductList.ToString());
                if (!string.IsNullOrEmpty(responseData))
                {
                    XElement xEleResponse = cmh.ConvertStringToXElement(responseData);
                    if (xEleResponse != null && xEleResponse.HasElements)
                    {
                        // Each child element of the response becomes one ItemMstData via
                        // GetItemMstData, in response order; an empty response or one without
                        // child elements leaves the list empty.
                        foreach (XElement itemData in xEleResponse.Elements())
                        {
                            ItemMstData cmdData = GetItemMstData(itemData);
                            itemList.Add(cmdData);
                        }
                    }
                }
            }
            return itemList;
        }
    }
}
