/*
 * Fetches short lists and single records of master data (accounts/parties, common masters and
 * products/items) by building a small XML request, passing it with a procedure name and a trans
 * type to dch.GetResultFromDataBase, and parsing the XML string that comes back. Each list method
 * follows the same path: start with an empty result, build the request, parse the returned string
 * only when it is not null or empty, and turn each direct child of the root into one record
 * through GetPartyMstData, GetItemMstData or GetCommonMstDataByGivenXElement. The single-type
 * overloads wrap one type id in a list and delegate to the list overloads. The party list methods
 * can also append the PDC account found by GetPDCAccount. An empty catch wraps the work, so
 * callers get an empty or partly filled list, or a default object, instead of an exception.
 */
namespace TalleTor.Helpers
{
    #region USING_SECTION

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    #endregion USING_SECTION

    /// <summary> List Helper class for getting the top 50 Masters from data base </summary>
    public partial class ListHelper
    {
        /// <summary>
        /// Get Top 50 Account master(customers/suppliers/branches) from DataBase
        /// based on group mst
        /// </summary>
        /// <param name="parentId">customer or supplier group id</param>
        /// <returns>List of customers or suppliers</returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(long parentId)
        {
            // The list is created before the try so that the method can still return a non-null
            // list after a failure in the request, the call or the parsing.
            List<PartyMstData> partyList = new List<PartyMstData>();
            try
            {
                // For parentId 12 the request is <Mst><MstData ParentId="12"/></Mst>. This has the
                // same shape as the list overload below given a one-item list, and it uses the
                // same procedure and trans type.
                XElement rootEle = new XElement("Mst",
                                        new XElement("MstData",
                                            new XAttribute(
                                            "ParentId",
                                            parentId)));

                // The procedure name and trans type are passed as the names of their enum members
                // (ToString), not as numbers. Renaming either enum member therefore changes what
                // is sent.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccMstSearchWithPropBasedonParentId.ToString(),
                                    rootEle,
                                    LandevelEnums.TransType.GetTop50AccountsListWitPropertiesBasedonParentId.ToString());

                // A null or empty result skips parsing entirely and leaves the list empty. A
                // non-empty string that is not well-formed XML makes XElement.Parse throw, and the
                // catch below absorbs that.
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        // Only the direct children of the returned root are read, and each becomes
                        // one PartyMstData in document order. Any deeper structure is left to
                        // GetPartyMstData to interpret.
                        foreach (XElement mst in mstEle.Elements())
                        {
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            partyList.Add(partyMstData);
                        }
                    }
                }

            }
            catch
            {
            }
            // Because the catch is empty, an exception thrown partway through the loop returns the
            // records already added. An exception before the loop returns an empty list.
            return partyList;
        }

        /// <summary>
        /// Get data from data base based on the parent id list and Type id list
        /// </summary>
        /// <param name="parentIdList">parent id list</param>
        /// <param name="typeIdList">Type id list</param>
        /// <returns>List of party master datas</returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(List<long> parentIdList, List<long> typeIdList)
        {
            // Empty list returned when anything throws; items mapped before an exception stay in
            // it.
            List<PartyMstData> partyList = new List<PartyMstData>();
            try
            {
                // Unlike the other parent-id overloads, this request uses separate element names
                // for parents (MstParentData) and types (MstTypeData). The procedure reading it
                // must expect those names.
                XElement rootEle = new XElement("Mst");

                // One MstParentData element per id, in list order, with duplicates kept. An empty
                // list adds none. A null list makes the foreach throw, and that ends in an empty
                // result.
                foreach (long id in parentIdList)
                {
                    XElement parentIdEle = new XElement("MstParentData", new XAttribute("ParentId", id));
                    rootEle.Add(parentIdEle);
                }

                foreach (long id in typeIdList)
                {
                    XElement typeId = new XElement("MstTypeData", new XAttribute("TypeId", id));
                    rootEle.Add(typeId);
                }
                // A group element with GroupId 0 is always added after the parent and type
                // elements. For parents [5, 7] and types [2] the request is <Mst><MstParentData
                // ParentId="5"/><MstParentData ParentId="7"/><MstTypeData
                // TypeId="2"/><MstGroupData GroupId="0"/></Mst>.
                XElement grpIdEle = new XElement("MstGroupData", new XAttribute("GroupId", 0));
                rootEle.Add(grpIdEle);

                // This goes to a different procedure and trans type than the other two overloads
                // of this name. Results can differ even for the same parent ids.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccountMstSearch.ToString(), rootEle,
                                    LandevelEnums.TransType.GetTop50AccountsListWitPropertiesBasedonParentIdTypeIdGroupId.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        // Each direct child of the returned root becomes one PartyMstData, in the
                        // order returned.
                        foreach (XElement mst in mstEle.Elements())
                        {
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            partyList.Add(partyMstData);
                        }
                    }
                }
            }
            catch
            {
            }

            return partyList;
        }

        /// <summary>
        /// Get Top 50 Acount Mst based on Parent Id list
        /// </summary>
        /// <param name="parentIdList"></param>
        /// <returns></returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(List<long> parentIdList)
        {
            // Empty list returned on failure; partial results kept if mapping throws midway.
            List<PartyMstData> partyList = new List<PartyMstData>();
            try
            {
                XElement rootEle = new XElement("Mst");

                // Each id becomes a MstData element with a ParentId attribute, so [3, 4] gives
                // <Mst><MstData ParentId="3"/><MstData ParentId="4"/></Mst>. An empty list sends a
                // bare <Mst/>, and the procedure decides what that returns.
                foreach (long id in parentIdList)
                {                    
                    XElement parentIdEle = new XElement("MstData", new XAttribute("ParentId", id));
                    rootEle.Add(parentIdEle);
                }

                // This uses the same procedure and trans type as the single-id overload, which
                // differs only in always sending exactly one MstData element.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccMstSearchWithPropBasedonParentId.ToString(), rootEle,
                                     LandevelEnums.TransType.GetTop50AccountsListWitPropertiesBasedonParentId.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            partyList.Add(partyMstData);
                        }
                    }
                }
            }
            catch
            {
            }

            return partyList;
        }

        /// <summary>
        /// Get top 50 common ,aster list from DataBase by Given parentId list
        /// </summary>
        /// <param name="parentIdList">group id list</param>
        /// <returns>List of common masters</returns>
        public List<CommonMstData> GetTop50CommonMastersFromDataBaseBasedonParentId(List<long> parentIdList)
        {
            // Starts empty so that a failed call or parse still yields a non-null list of common
            // masters.
            List<CommonMstData> commonMstList = new List<CommonMstData>();
            try
            {
                XElement rootEle = new XElement("Mst");
                // The request has the same MstData/ParentId shape as the account overload, but it
                // is sent to a different procedure and trans type. Those select masters without
                // their property data.
                foreach (long id in parentIdList)
                {
                    XElement parentIdEle = new XElement("MstData", new XAttribute("ParentId", id));
                    rootEle.Add(parentIdEle);
                }

                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MstConfigHelper.ToString(), rootEle,
                                    LandevelEnums.TransType.GetTop50MasterBasedOnGroupsWithOutProperties.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Common masters are mapped with GetCommonMstDataByGivenXElement
                            // instead of the party mapper, one record per direct child element.
                            CommonMstData commonMstData = GetCommonMstDataByGivenXElement(mst);
                            commonMstList.Add(commonMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            // Returns whatever was mapped before any exception, or an empty list.
            return commonMstList;
        }

        /// <summary>
        /// Get all Product masters from data base
        /// based on MstTypeId
        /// </summary>
        /// <param name="typeId">mstType Id</param>
        /// <param name="textName">Field of type Text</param>
        /// <returns>List of ItemMstData</returns>
        public List<ItemMstData> GetTop50ProductsMastersFromDataBaseBasedonParentId(int typeId, List<long> parentIdList, string textName)
        {            
            // Empty list returned if building the request, the call or the parse throws.
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            try
            {
                // The type id and a name pattern are placed as attributes on the root, and the
                // parent ids go in child elements. The name is sent as textName followed by "%",
                // so "ab" becomes "ab%". A null textName becomes just "%" because C# string
                // concatenation treats null as empty.
                XElement rootEle = new XElement("Mst",
                                                new XAttribute("TypeId", typeId),
                                                new XAttribute("Name", textName + "%" ));
                // For typeId 1, parents [9] and text "ab" the request is <Mst TypeId="1"
                // Name="ab%"><MstData ParentId="9"/></Mst>.
                foreach (long id in parentIdList)
                {
                    XElement parentIdEle = new XElement("MstData", new XAttribute("ParentId", id));
                    rootEle.Add(parentIdEle);
                }
                 // This uses the GetMstWithProperties trans type with the group-wise product
                 // filtering procedure. It is the only product list here that passes a name
                 // pattern.
                 string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMstGroupWiseFiltering.ToString(), rootEle, LandevelEnums.TransType.GetMstWithProperties.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Each direct child of the result is mapped by GetItemMstData into one
                            // ItemMstData.
                            ItemMstData itemMstData = GetItemMstData(mst);
                            prdMstData.Add(itemMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            return prdMstData;
        }

        /// <summary>
        /// Get all Product masters from data base
        /// based on MstTypeId
        /// </summary>
        /// <param name="mstType">mstType</param>
        /// <returns>List of ItemMstData</returns>
        public List<ItemMstData> GetTop50ProductMastersFromDataBase(TalleTor.LandevelEnums.MstTypeId mstType, LandevelEnums.MasterType productsType)
        {
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            // When the login option GetProductsOnDemand is true, no request is made and the empty
            // list is returned. The product list is then expected to come from elsewhere.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                // The enum value is converted to its integer and wrapped in a one-item list so
                // that the list overload does the work.
                mstTypeList.Add(Convert.ToInt32(mstType));
                prdMstData = GetTop50ProductMastersFromDataBase(mstTypeList, productsType);
            }
            return prdMstData;
        }

        /// <summary>
        /// Get all Product masters from data base
        /// based on MstTypeId
        /// </summary>
        /// <param name="mstTypeList">mstTypeList</param>
        /// <returns>List of ItemMstData</returns>
        public List<ItemMstData> GetTop50ProductMastersFromDataBase(List<int> mstTypeList, LandevelEnums.MasterType productsType)
        {
            // Empty list returned on any failure, with partial results kept if mapping throws
            // midway.
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            try
            {
                // GetInputXElementForTop50Masters builds the request from the type ids and the
                // integer value of the master type. The two serialized-number and inventory
                // variants below use the same builder, so a change there affects all three.
                XElement rootEle = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // This is the general product list with properties; only the procedure and trans
                // type distinguish it from the two variants that follow.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMstListWithPro.ToString(), rootEle, 
                LandevelEnums.TransType.GetTop50ProductMstListWithProperties.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Each direct child becomes one ItemMstData through GetItemMstData.
                            ItemMstData itemMstData = GetItemMstData(mst);
                            prdMstData.Add(itemMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            return prdMstData;
        }

        /// <summary>
        /// Get Item List By serialized nos from database
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<ItemMstData> GetTop50ItemMstListBySerializedNo(TalleTor.LandevelEnums.MstTypeId mstType, LandevelEnums.MasterType productsType)
        {
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            // This has the same on-demand gate as GetTop50ProductMastersFromDataBase: when
            // products are loaded on demand, an empty list is returned without any request.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                mstTypeList.Add(Convert.ToInt32(mstType));
                // Delegates with a one-item type list holding the integer value of mstType.
                prdMstData = GetTop50ItemMstListBySerializedNo(mstTypeList, productsType);
            }
            return prdMstData;
        }

        /// <summary>
        /// Get Item List By serialized nos from database
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<ItemMstData> GetTop50ItemMstListBySerializedNo(List<int> mstTypeList, LandevelEnums.MasterType productsType)
        {
            // Starts empty; any exception leaves the list as far as it was filled.
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            try
            {
                XElement rootEle = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // Same request as the general product list; only this procedure and trans type
                // select items by serialized numbers.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_Top50ProductMstBySerializedNos.ToString(), rootEle, 
                    LandevelEnums.TransType.GetTop50ProductMstListBySerializedNos.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Each returned child element maps to one ItemMstData.
                            ItemMstData itemMstData = GetItemMstData(mst);
                            prdMstData.Add(itemMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            return prdMstData;
        }

        /// <summary>
        /// Get Item List By IsInventory from database
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<ItemMstData> GetTop50ItemMstListByIsInventory(TalleTor.LandevelEnums.MstTypeId mstType, LandevelEnums.MasterType productsType)
        {
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            // When GetProductsOnDemand is set, this skips the request and returns the empty list.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                mstTypeList.Add(Convert.ToInt32(mstType));
                // Wraps the single type id in a list and delegates to the list overload below.
                prdMstData = GetTop50ItemMstListByIsInventory(mstTypeList, productsType);
            }
            return prdMstData;
        }

        /// <summary>
        /// Get Item List By IsInventory from database
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<ItemMstData> GetTop50ItemMstListByIsInventory(List<int> mstTypeList, LandevelEnums.MasterType productsType)
        {
            List<ItemMstData> prdMstData = new List<ItemMstData>();
            try
            {
                // The request is built the same way as for the other two top-50 product lists, so
                // only the procedure and trans type decide the inventory filtering.
                XElement rootEle = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // These are inventory-specific procedure and trans type names, passed by enum
                // member name.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_Top50ProductMstByIsInventory.ToString(), rootEle, 
                    LandevelEnums.TransType.GetTop50ProductMstListByIsInventory.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            ItemMstData itemMstData = GetItemMstData(mst);
                            prdMstData.Add(itemMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            return prdMstData;
        }

        /// <summary>
        /// Get party masters with properties from data base
        /// based on MstTypeId
        /// </summary>
        /// <param name="mstType">mstType</param>
        /// <returns>List of PartyMstData</returns>
        public List<PartyMstData> GetPartyMstListWithProperties(TalleTor.LandevelEnums.MstTypeId mstType, LandevelEnums.MasterType productsType, string name)
        {            
            // Creating the Instance of List for Master Type(s)
            List<int> mstTypeList = new List<int>();
            // Unlike the product wrappers, this one has no GetProductsOnDemand check. It delegates
            // every time, including the branch and PDC handling done by the list overload.
            mstTypeList.Add(Convert.ToInt32(mstType));

            // send the msttype list with property to the method to get the output
            List<PartyMstData> prdMstData = GetPartyMstListWithProperties(mstTypeList, productsType, name);

            return prdMstData;
        }

        /// <summary>
        /// Get party masters with properties from data base
        /// based on MstTypeId and parent ids
        /// </summary>
        /// <param name="mstTypeList">mstTypeList</param>
        /// <returns>List of PartyMstData</returns>
        public List<PartyMstData> GetPartyMstListByParentIdWithProperties(List<int> mstTypeList, 
                                                                          LandevelEnums.MasterType masterType, string name, List<long> parentIdList)
        {
            // Empty list returned if any step throws; partial results stay if mapping fails
            // midway.
            List<PartyMstData> prdMstData = new List<PartyMstData>();
            try
            {
                string getResult = string.Empty;
                // GetXElementForProductsWithParentIds combines type ids, the integer master type,
                // the search name and the parent ids into one request. Unlike
                // GetPartyMstListWithProperties, this method has no user-wise branch path and no
                // PDC account step.
                XElement rootEle = GetXElementForProductsWithParentIds(mstTypeList, Convert.ToInt32(masterType), name, parentIdList);

                // Uses the accounts search procedure with the trans type for searching by parent
                // id and name.
                getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccountMstSearchWithProperties.ToString(), rootEle,
                                                      LandevelEnums.TransType.GetAccountsListByParentIdByNameSearch.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Each direct child of the result becomes one PartyMstData.
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            prdMstData.Add(partyMstData);
                        }
                    }
                }
            }
            catch
            {
            }
            return prdMstData;
        }

        /// <summary>
        /// Get party masters with properties from data base
        /// based on MstTypeId
        /// </summary>
        /// <param name="mstTypeList">mstTypeList</param>
        /// <returns>List of PartyMstData</returns>
        public List<PartyMstData> GetPartyMstListWithProperties(List<int> mstTypeList, LandevelEnums.MasterType productsType, string name)
        {
            // The list is declared outside the try so that the PDC step after the catch can still
            // read and extend it after a failure.
            List<PartyMstData> prdMstData = new List<PartyMstData>();
            try
            {
                string getResult = string.Empty;
                
                // The UserWiseBranchMasters type bypasses the type-list request. It asks for the
                // branches of the session user that match the name, and the type list is ignored.
                if (productsType.Equals(LandevelEnums.MasterType.UserWiseBranchMasters))
                {
                    getResult = GetUserWiseBranchesWithPropertiesResult(name);
                }
                else
                {
                    // For every other master type, the request comes from
                    // GetXElementForMastersSerachByGivenAttributes using the type ids, the integer
                    // master type and the name.
                    XElement rootEle = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
                    getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccountMstListWithPro.ToString(), rootEle, LandevelEnums.TransType.GetAccountsListWitProperties.ToString());
                }

                // Both paths produce an XML string handled the same way here, so branch results
                // are mapped with GetPartyMstData just like account results.
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            prdMstData.Add(partyMstData);
                        }
                    }
                }

            }
            catch
            {
            }

            // Here also need to add PDC account when it is not in the list
            if (Convert.ToInt32(productsType) == Convert.ToInt32(LandevelEnums.MasterType.AllActiveMasters))
            {
                // This runs after the try/catch, so for AllActiveMasters it runs even when the
                // search failed. The enums are compared by their integer values. GetPDCAccount
                // makes its own request, and an Id of 0 or less is treated as no PDC account.
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    // The PDC account is added only if no record in the list already has the same
                    // BaseData.Id. Suppose the search returned ids [4, 8] and the PDC id is 8:
                    // nothing is added. If the PDC id were 11, the list would become [4, 8, 11].
                    List<PartyMstData> existingPdcAccount = prdMstData.Where(x => x.BaseData.Id.Equals(pdcAccount.BaseData.Id)).ToList();
                    if (existingPdcAccount != null && existingPdcAccount.Count == 0)
                    {
                        // The PDC account is appended at the end, so it appears after all searched
                        // records whatever its name.
                        prdMstData.Add(pdcAccount);
                    }
                }
            }

            // Returns the searched records plus, for AllActiveMasters, at most one appended PDC
            // account.
            return prdMstData;

        }

        /// <summary>
        /// Get all Party Masters from data base for Finanace purpose
        /// based on MstTypeId
        /// </summary>
        /// <param name="mstTypeList">mstTypeList</param>
        /// <returns>List of PartyMstData</returns>
        public List<PartyMstData> GetPartyMstListWithPropertiesForFinanace(List<int> mstTypeList, LandevelEnums.MasterType productsType, string name)
        {
            // Declared outside the try so that the PDC step after the catch can extend it even
            // after a failure.
            List<PartyMstData> prdMstData = new List<PartyMstData>();
            try
            {
                string getResult = string.Empty;

                // User-wise branches use the finance branch helper, which sends the same request
                // shape to a finance-specific procedure.
                if (productsType.Equals(LandevelEnums.MasterType.UserWiseBranchMasters))
                {
                    getResult = GetUserWiseBranchesWithPropertiesResultForFinance(name);
                }
                else
                {
                    // The same request builder as GetPartyMstListWithProperties, but it is sent to
                    // the party search procedure with the trans type for searching by input text.
                    XElement rootEle = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
                    getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_PartyMstSearch.ToString(), rootEle,
                        LandevelEnums.TransType.GetPartyMstAccountsByInputText.ToString());
                }

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // Each direct child element becomes one PartyMstData.
                            PartyMstData partyMstData = GetPartyMstData(mst);
                            prdMstData.Add(partyMstData);
                        }
                    }
                }

            }
            catch
            {
            }

            // Here also need to add PDC account when it is not in the list
            if (Convert.ToInt32(productsType) == Convert.ToInt32(LandevelEnums.MasterType.AllActiveMasters))
            {
                // For AllActiveMasters this step runs even after a failed search, like the
                // non-finance method: it fetches the PDC account and treats an Id of 0 or less as
                // none.
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    // The PDC account is appended only when no record with its Id is already in
                    // the list, so it is never duplicated.
                    List<PartyMstData> existingPdcAccount = prdMstData.Where(x => x.BaseData.Id.Equals(pdcAccount.BaseData.Id)).ToList();
                    if (existingPdcAccount != null && existingPdcAccount.Count == 0)
                    {
                        prdMstData.Add(pdcAccount);
                    }
                }
            }

            // Returns the found parties, plus the PDC account when it applies.
            return prdMstData;
        }

        #region USER_WISE_BRANCHES

        /// <summary>
        /// Get UserWiseBranches With Properties Result
        /// </summary>
        /// <param name="name">Input pText from UI for which we need to get results</param>
        /// <returns>Result from the database</returns>
        private string GetUserWiseBranchesWithPropertiesResult(string name)
        {
            // The branch search request holds the Branches type id, the id of the session user and
            // the raw name with no "%" added. This method does no exception handling, so failures
            // reach the caller's catch.
            XElement rootEle = new XElement("Mst",
                                new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branches)),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("Name", name)));

            // The branch list comes from the general account procedure with the user-wise branch
            // search trans type. The string is returned unparsed for the caller to map.
            string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_AccountMst.ToString(), rootEle,
                LandevelEnums.TransType.GetUserWiseBranchesListForSearch.ToString());
            return getResult;
        }

        /// <summary>
        /// Get UserWiseBranches With Properties Result for Finance
        /// </summary>
        /// <param name="name">Input pText from UI for which we need to get results</param>
        /// <returns>Result from the database</returns>
        private string GetUserWiseBranchesWithPropertiesResultForFinance(string name)
        {
            // The request is identical to the non-finance branch helper; only the procedure below
            // differs.
            XElement rootEle = new XElement("Mst",
                                new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branches)),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("Name", name)));

            // This is the finance branch procedure, used with the same user-wise branch search
            // trans type as the non-finance helper.
            string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_TR_Fin_GetBranchListData.ToString(), rootEle,
                LandevelEnums.TransType.GetUserWiseBranchesListForSearch.ToString());
            return getResult;
        }

        /// <summary>
        /// Get UserWiseBranches Without Properties Result
        /// </summary>
        /// <param name="name">Input pText from UI for which we need to get results</param>
        /// <returns>Result from the database</returns>
        private string GetUserWiseBranchesWithoutPropertiesResult(string name)
        {
            // This helper has the same request shape as the two above: Branches type id, session
            // user id and the name.
            XElement rootEle = new XElement("Mst",
                                new XElement("MstData",
                                    new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branches)),
                                    new XAttribute("UserId", LoginUserSession._userId),
                                    new XAttribute("Name", name)));

            // Uses a branch procedure without properties and the trans type for the search without
            // properties. The raw string is returned and any exception propagates.
            string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_UserWiseBranchesListWithoutPro.ToString(), rootEle,
                LandevelEnums.TransType.GetUserWiseBranchesListForSearchWithoutProperties.ToString());
            return getResult;
        }

        #endregion USER_WISE_BRANCHES

        /// <summary>
        /// Get PDC Account ID 
        /// </summary>
        /// <returns></returns>
        public PartyMstData GetPDCAccount()
        {
            // A default PartyMstData is returned when nothing is found or anything fails. Callers
            // test BaseData.Id > 0 to tell a real PDC account from this default.
            PartyMstData partyData = new PartyMstData();
            try
            {
                // The PDC lookup sends an empty <Mst/> root; the procedure and trans type alone
                // pick the data.
                XElement rootEle = new XElement("Mst");

                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_PDCAccount.ToString(), rootEle, LandevelEnums.TransType.GetPDCAccountData.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement pdcEle = XElement.Parse(getResult);

                    // Each child element that has attributes replaces partyData. If several
                    // children are returned, the last one that has attributes decides the result.
                    foreach (XElement ele in pdcEle.Elements())
                    {
                        if (ele.HasAttributes)
                        {
                            // The PDCAccountId attribute value is passed as a string to the
                            // GetPartyMstData overload that takes an id. A child that has
                            // attributes but no PDCAccountId makes .Value throw. The catch then
                            // returns whatever partyData held at that point.
                            partyData = GetPartyMstData(ele.Attribute("PDCAccountId").Value);
                        }
                    }
                }
            }
            catch
            {
            }

            // This is either the mapped PDC account or the default object from the start of the
            // method.
            return partyData;
        }

        /// <summary>
        /// Get Masters data from database based on finished product ID POrder scrp section
        /// </summary>
        /// <param name="mstId">finished product id</param>
        /// <returns>Common Master Data</returns>
        public CommonMstData GetScrapMasterDataFromDataBaseUsingFinishProductId(string mstId)
        {
            TrailVersionHelper trailVersionHelper = new TrailVersionHelper();
            // A default CommonMstData is returned when the result is empty or any step fails.
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // The finished-product id is sent as a string attribute MstId on the root, for
                // example <Mst MstId="25"/>.
                XElement rootEle = new XElement("Mst", new XAttribute("MstId", mstId));

                // Uses the production procedure with the trans type for looking up master data by
                // finished product id.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_Production.ToString(), rootEle, LandevelEnums.TransType.GetMstDataUsingFinishProductId.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        // Every child is mapped in turn, so if more than one comes back, the last
                        // one becomes the result.
                        foreach (XElement mst in mstEle.Elements())
                        {
                            commonMstData = GetCommonMstDataByGivenXElement(mst);
                        }
                    }
                }
            }
            catch
            {
            }
            // Returns the last mapped master, or the default object.
            return commonMstData;
        }

        /// <summary>
        /// Get Masters data from database based on the mstId
        /// </summary>
        /// <param name="mstId">mst id</param>
        /// <returns>Common Master Data</returns>
        public CommonMstData GetMasterDataFromDataBaseUsingMstId(string mstId)
        {
            TrailVersionHelper trailVersionHelper = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // The request is a bare <Mst MstId="..."/>. The id is passed as given, without
                // checks, so an empty string is sent as an empty attribute.
                XElement rootEle = new XElement("Mst", new XAttribute("MstId", mstId));

                // Uses the same procedure as GetMasterDataWithVSTextFromDataBaseUsingMstId; only
                // the trans type differs.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MstDataUsingMstId.ToString(), rootEle, LandevelEnums.TransType.GetMstDataUsingMstId.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // If more than one element is returned, the last child overwrites the
                            // earlier ones.
                            commonMstData = GetCommonMstDataByGivenXElement(mst);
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
        /// Get Masters data from database based on the mstId
        /// with the VST information
        /// </summary>
        /// <param name="mstId">mst id</param>
        /// <returns>Common Master Data</returns>
        public CommonMstData GetMasterDataWithVSTextFromDataBaseUsingMstId(string mstId)
        {
            TrailVersionHelper trailVersionHelper = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // The request is identical to GetMasterDataFromDataBaseUsingMstId.
                XElement rootEle = new XElement("Mst", new XAttribute("MstId", mstId));

                // The GetMstDataUsingMstIdWithVST trans type selects the variant that includes the
                // VST information. The result is still mapped with the same
                // GetCommonMstDataByGivenXElement.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_MstDataUsingMstId.ToString(), rootEle, LandevelEnums.TransType.GetMstDataUsingMstIdWithVST.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // The last returned child wins; no children leaves the default
                            // CommonMstData.
                            commonMstData = GetCommonMstDataByGivenXElement(mst);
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
        /// Get Masters data from database based on the name
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>Common Master Data</returns>
        public CommonMstData GetMasterDataFromDataBaseUsingName(string name)
        {
            TrailVersionHelper trailVersionHelper = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // The name is sent exactly as given, with no "%" pattern unlike the product
                // search, so the lookup depends on how the procedure matches names.
                XElement rootEle = new XElement("Mst", new XAttribute("Name", name));

                // Uses the tools procedure with the trans type for looking up master data by name.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_Tools.ToString(), rootEle, LandevelEnums.TransType.GetMstDataUsingName.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // When several masters match the name, only the last returned element
                            // is kept.
                            commonMstData = GetCommonMstDataByGivenXElement(mst);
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
        /// Get Masters data from database based on the code
        /// </summary>
        /// <param name="code">code</param>
        /// <returns>Employee Mst Data</returns>
        public CommonMstData GetMasterDataFromDataBaseUsingCode(string code)
        {
            TrailVersionHelper trailVersionHelper = new TrailVersionHelper();
            CommonMstData commonMstData = new CommonMstData();
            try
            {
                // The type id is fixed to Employees, so this lookup by code only covers employee
                // masters, even though it returns CommonMstData.
                XElement rootEle = new XElement("Mst",
                    new XAttribute("Code", code),
                    new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employees)));

                // The employee lookup goes through the payroll periodic attendance procedure with
                // the trans type for looking up by code.
                string getResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_PayrollPeriodicAttendence.ToString(), rootEle, LandevelEnums.TransType.GetMstDataUsingCode.ToString());
                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement mstEle = XElement.Parse(getResult);
                    if ((mstEle != null) && mstEle.HasElements)
                    {
                        foreach (XElement mst in mstEle.Elements())
                        {
                            // The last child element becomes the result, mapped with the common
                            // master mapper.
                            commonMstData = GetCommonMstDataByGivenXElement(mst);
                        }
                    }
                }
            }
            catch
            {
            }
            // Returns the mapped employee master, or a default CommonMstData when nothing was
            // found or a step failed.
            return commonMstData;
        }
    }
}
