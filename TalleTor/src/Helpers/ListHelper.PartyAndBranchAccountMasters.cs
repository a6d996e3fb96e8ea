/*
 * Builds XML requests for lists of master records (accounts, parties, products, branches), passes
 * each with a stored procedure name and a transaction type name to GetResultFromDataBase, then
 * parses the returned XML text and maps each child element of its root to a CommonMstData or
 * PartyMstData. A MasterType value picks both the procedure and the shape of the request, and the
 * private XElement builders turn the type ids into one MstData element each, followed by a filter
 * element holding GroupId, IsInventory, BranchId or PartyId. Single-type overloads wrap the id in
 * a one-item list and delegate. Most public entry points catch exceptions and return whatever list
 * they have built by then, which is usually empty. Account-tree rows are merged by parent, and
 * results for MasterType value 7 get the account from GetPDCAccount appended when it is missing.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        #region Party wise account masters

        #region Get Commmon master based on Party
        /// <summary>Get Top 50 Common masters by given party condition.
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <param name="party"></param>
        /// <returns></returns>
        private List<CommonMstData> GetTop50MastersFromDataBaseOnParty(List<int> mstTypeList, MasterType productsType, CommonMstData party)
        {
            // Starts empty so that an exception inside the lookup returns an empty list rather
            // than null, because the assignment at the next step never completes.
            List<CommonMstData> mstResult = new List<CommonMstData>();
            try
            {
                mstResult = GetCommonMstResultBasedOnParty(mstTypeList, productsType, party);
            }
            catch (Exception ex)
            {
            }
            return mstResult;
        }
        /// <summary>
        /// Only EnablePartyWiseProducts sends a request. Any other MasterType leaves apiResult
        /// empty, so the method returns an empty list without calling GetResultFromDataBase.
        /// </summary>
        private List<CommonMstData> GetCommonMstResultBasedOnParty(List<int> mstTypeList, MasterType productsType, CommonMstData party)
        {
            List<CommonMstData> mstResult = new List<CommonMstData>();

            #region
            string apiResult = string.Empty;
            if (productsType.Equals(MasterType.EnablePartyWiseProducts))
            {
                // Reads party.Id, so a null party throws a NullReferenceException. When the call
                // comes through GetTop50MastersFromDataBaseOnParty, its catch turns that into an
                // empty list.
                XElement inputXmlProducts = GetInputXElementForTop50MastersBasedOnParty(mstTypeList, Convert.ToInt32(productsType), party.Id);
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProductsBasedOnParty.ToString(),
                    inputXmlProducts, TransType.GetAllMastersListByGivenPartyIds.ToString());
            }

            if (!string.IsNullOrEmpty(apiResult))
            {
                // XElement.Parse throws on text that is not well-formed XML. Each direct child of
                // the parsed root becomes one result entry.
                XElement productResult = XElement.Parse(apiResult);
                if (productResult != null && productResult.HasElements)
                {
                    foreach (XElement item in productResult.Elements())
                    {
                        // Each returned row supplies only its PartyId attribute, and the full
                        // record comes from one more call per row. A row without PartyId makes
                        // Attribute return null and .Value throw, so through the wrapper above the
                        // whole list is discarded.
                        CommonMstData product = GetMasterDataFromDataBaseUsingMstId(item.Attribute("PartyId").Value);
                        mstResult.Add(product);
                    }
                }
            }
            #endregion

            return mstResult;
        }
        #region XML
        /// <summary>
        /// The productsType argument does not change the output here, and GroupId is always 0.
        /// Example: types [3] and party 42 give &lt;Mst&gt;&lt;MstData TypeId="3"/&gt;&lt;MstData
        /// GroupId="0" PartyId="42"/&gt;&lt;/Mst&gt;.
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnParty(List<int> mstTypeList, int productsType, long party)
        {
            XElement root = new XElement("Mst");
            foreach (int typeId in mstTypeList)
            {
                XElement mstData = new XElement("MstData");
                mstData.Add(new XAttribute("TypeId", typeId));
                root.Add(mstData);
            }
            XElement mstDataTxn = new XElement("MstData");
            mstDataTxn.Add(new XAttribute("GroupId", 0));
            mstDataTxn.Add(new XAttribute("PartyId", party));
            root.Add(mstDataTxn);
            return root;
        }
        #endregion
        #endregion

        /// <summary>Get Top 50 Common masters.
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        private List<CommonMstData> GetCommonMstResult(List<int> mstTypeList, MasterType productsType)
        {
            // Picks a procedure and request builder by productsType, maps each returned row with
            // GetCommonMstDataByGivenXElement, merges duplicate rows for AccountTreeMembers, and
            // for value 7 appends the account from GetPDCAccount. Exceptions are not caught here,
            // so they reach the caller.
            List<CommonMstData> mstResult = new List<CommonMstData>();

            #region
            string apiResult = string.Empty;

            // These three modes share one procedure and transaction type. Only the GroupId that
            // GetInputXElementForTop50Masters writes for each value tells them apart.
            if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
            {
                XElement inputXmlProducts = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(),
                    inputXmlProducts, TransType.GetAllMastersListByGivenTypeIds.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsBySerializedNo))
            {
                // Sends the whole type list with an empty search text.
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), string.Empty);
                apiResult = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchBySerializedNos.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListBySerializedNosForCommonMst.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsInventory))
            {
                // The inventory-based branches read only mstTypeList[0]. An empty list throws
                // ArgumentOutOfRangeException, and any further type ids are ignored. The final
                // flag is false here and true in the two non-inventory branches below.
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, false);
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByIsInvByCmnMst.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByIsInventoryByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonInventory))
            {
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, true);
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByIsInvByCmnMst.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByIsInventoryByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonInventoryWithoutRawMaterials))
            {
                // Builds the same request as the ProductsByIsNonInventory branch, with the same
                // flag. Only the procedure and transaction type differ.
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, true);
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsNonInveWoRawMaterial.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByNonInventoryWithoutRawMaterials.ToString());
            }
            else if (productsType.Equals(MasterType.UserWiseBranchMasters))
            {
                // Ignores mstTypeList. It sends <PartyMst><PartyMstData TypeId=…
                // UserId=…/></PartyMst>, where TypeId is the integer value of MstTypeId.Branches
                // and UserId comes from LoginUserSession._userId.
                XElement inputXmlParties = new XElement("PartyMst", new XElement("PartyMstData"
                    , new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Branches)), new XAttribute("UserId", LoginUserSession._userId)));
                apiResult = dch.GetResultFromDataBase(SPName.USP_UserWiseBranches.ToString(),
                    inputXmlParties, TransType.GetUserWiseBranchesListWithoutProperties.ToString());
            }
            else if (productsType.Equals(MasterType.MasterAlias))
            {
                XElement inputXmlAliasMstData = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(),
                    inputXmlAliasMstData, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsFinishedProducts))
            {
                // The request is built with the ProductsByIsRawMaterials value, not productsType.
                // For the same first type id, this request is identical to the one in the
                // ProductsByIsRawMaterials branch, and only the procedure and transaction type
                // names differ.
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(MasterType.ProductsByIsRawMaterials));
                apiResult = dch.GetResultFromDataBase(SPName.USP_Top50ProdMstByIsFinishedProd.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByIsFinishedProductsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsRawMaterials))
            {
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsRawMaterial.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByIsRawMaterialsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonRawMaterials))
            {
                // Uses its own builder and also reads only the first type id.
                XElement inputXmlProducts = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_ProductMstByIsNonRawMaterials.ToString(),
                    inputXmlProducts, TransType.GetTop50ProductMstListByIsNonRawMaterialsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.AccountTreeMembers))
            {
                // Account tree rows come back per type and are merged in the loop below, the only
                // branch whose rows are post-processed.
                XElement inputXmlAliasMstData = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_AllAccountTreeCommonMst.ToString(),
                    inputXmlAliasMstData, TransType.GetAllAccountTreeCommonMstDataList.ToString());
            }
            else
            {
                // Every MasterType not matched above, including value 7, goes to this general
                // procedure. The GroupId and IsInventory filter comes from the switch in
                // GetInputXElementForTop50Masters.
                XElement inputXmlAliasMstData = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50CommonMstData.ToString(),
                    inputXmlAliasMstData, TransType.GetTop50CommonMstDataList.ToString());
            }


            if (!string.IsNullOrEmpty(apiResult))
            {
                // Throws on malformed text. An empty root yields no entries, and only the PDC step
                // can then add one.
                XElement productResult = XElement.Parse(apiResult);
                if (productResult != null && productResult.HasElements)
                {
                    foreach (XElement item in productResult.Elements())
                    {
                        CommonMstData comnMst = GetCommonMstDataByGivenXElement(item);
                        // Only AccountTreeMembers rows are deduplicated. For every other type each
                        // row is appended in the order returned, and repeated rows are kept.
                        if (productsType.Equals(MasterType.AccountTreeMembers))
                        {
                            if (comnMst.ParentId != 0)
                            {
                                #region Eliminate Duplicates for account tree data
                                // Rows with a parent are keyed by ParentId, and the first row for
                                // a parent is kept. Example: rows (ParentId 5, TypeId 3), (5, 4),
                                // (5, 3) leave one entry with TypeIds "3,4". The third row finds
                                // "3" already present, so nothing changes.
                                var result = (from x in mstResult where x.ParentId.Equals(comnMst.ParentId) select x).ToList();
                                if (result != null)
                                {
                                    if (result.Count() == 0)
                                    {
                                        // Seeds TypeIds with the row's own TypeId, so later rows
                                        // with the same parent can append theirs to it.
                                        comnMst.TypeIds = comnMst.TypeId.ToString();
                                        mstResult.Add(comnMst);
                                    }
                                    else
                                    {
                                        // The joined text is split on commas, so each TypeId is
                                        // compared whole: a TypeId of 1 is still appended when
                                        // TypeIds holds "12".
                                        if (!(result[0].TypeIds.Split(',').Contains(comnMst.TypeId.ToString())))
                                            result[0].TypeIds = result[0].TypeIds + "," + comnMst.TypeId.ToString();
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                #region Eliminate Duplicates for account tree data
                                // Root rows (ParentId 0) are keyed by TypeId. The match runs
                                // against every kept entry, including ones kept under a nonzero
                                // parent, but only against each entry's own TypeId. A later match
                                // is dropped without being merged into TypeIds.
                                var result = (from x in mstResult where x.TypeId.Equals(comnMst.TypeId) select x).ToList();
                                if (result != null)
                                {
                                    if (result.Count() == 0)
                                    {
                                        comnMst.TypeIds = comnMst.TypeId.ToString();
                                        mstResult.Add(comnMst);
                                    }
                                }
                                #endregion
                            }
                        }
                        else
                            mstResult.Add(comnMst);
                    }
                }
            }
            #endregion

            #region To Add or Enable PDC payment & receipt account records
            // Runs after mapping and for no other productsType. The account is added only when its
            // Id is positive and no entry already has that Id, so it appears at most once. Only
            // its BaseData is added, because this list holds CommonMstData.
            if (Convert.ToInt32(productsType) == 7)
            {
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    var pdcSearchedMst = (from x in mstResult where x.Id.Equals(pdcAccount.BaseData.Id) select x).ToList();
                    if (pdcSearchedMst != null && pdcSearchedMst.Count == 0)
                    {
                        mstResult.Add(pdcAccount.BaseData);
                    }
                }
            }
            #endregion
            return mstResult;
        }

        #region XML Generating Method
        /// <summary>
        /// Emits one MstData per type id, then a filter element. Example: types [3, 4] with value 2
        /// give &lt;Mst&gt;&lt;MstData TypeId="3"/&gt;&lt;MstData TypeId="4"/&gt;&lt;MstData
        /// GroupId="1"/&gt;&lt;MstData GroupId="0"/&gt;&lt;/Mst&gt;. The extra element is added
        /// inside the switch, before the filter element is appended below.
        /// </summary>
        private XElement GetInputXElementForTop50Masters(List<int> mstTypeList, int productsType)
        {
            XElement root = new XElement("Mst");
            foreach (int typeId in mstTypeList)
            {
                XElement mstData = new XElement("MstData");
                mstData.Add(new XAttribute("TypeId", typeId));
                root.Add(mstData);
            }
            XElement mstDataTxn = new XElement("MstData");
            switch (productsType)
            {
                // Values 0 and 10 are the only ones that put GroupId 1 on the filter element.
                case 0://AllMasterGroups
                    mstDataTxn.Add(new XAttribute("GroupId", 1));
                    break;
                case 10://BothAllMasterGroupsAndMasters
                    mstDataTxn.Add(new XAttribute("GroupId", 1));
                    break;
                case 1://AllMasters-Exclude group
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 9://AllMastersWithGroupIsSelectable-Exclude group
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                // Values 2 and 11 both add a second MstData with GroupId 1 ahead of the filter
                // element, which carries GroupId 0. The request then holds both GroupId values.
                case 2://IsAccountTreeMembers
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    XElement mstDataTxn1 = new XElement("MstData");
                    mstDataTxn1.Add(new XAttribute("GroupId", 1));
                    root.Add(mstDataTxn1);
                    break;
                case 11://AccountTreeMembersWithGroupIsSelectable
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    XElement mstDataTxn2 = new XElement("MstData");
                    mstDataTxn2.Add(new XAttribute("GroupId", 1));
                    root.Add(mstDataTxn2);
                    break;
                // The new element holds only IsInventory at this point, so the GroupId check
                // always passes. Value 5 gives IsInventory="0" GroupId="0", and value 6 gives
                // IsInventory="1" GroupId="0".
                case 5://AccountMembers
                    mstDataTxn.Add(new XAttribute("IsInventory", 0));
                    if (mstDataTxn.Attribute("GroupId") == null)
                        mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 6://ProductMembers
                    mstDataTxn.Add(new XAttribute("IsInventory", 1));
                    if (mstDataTxn.Attribute("GroupId") == null)
                        mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 18://Decision Maker Nested Account Group Members
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                // Any value without its own case gets GroupId 0 and nothing else, the same output
                // as cases 1, 9 and 18.
                default: // AllMastersWithoutGroups
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
            }
            root.Add(mstDataTxn);
            return root;
        }

        #endregion
        #endregion

        /// <summary>Get Top 50 Common master based on parent id.
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<CommonMstData> GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId mstType, MasterType productsType, string parentId)
        {
            // Returns an empty list when productsType is none of the three handled values, or when
            // a helper throws.
            List<CommonMstData> mstResult = new List<CommonMstData>();
            try
            {
                // Both sides are compared as integers. The parentId string is passed on unchanged.
                // In the MastersByProductTypeId branch, that same string is the product type
                // argument.
                if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.MastersByParentId)))
                {
                    mstResult = GetTop50ProductsListBasedOnParentId(Convert.ToInt32(mstType), parentId);
                }
                else if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.ProductsByIsInventoryWithParentId)))
                {
                    mstResult = GetTop50InventoryProductsListBasedOnParentId(Convert.ToInt32(mstType), parentId);
                }
                else if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.MastersByProductTypeId)))
                {
                    mstResult = GetTop50ProductsListBasedOnProductTypeId(Convert.ToInt32(mstType), parentId);
                }
            }
            catch (Exception ex)
            {
            }
            return mstResult;
        }

        #region Branch Wise Account Masters
        /// <summary>
        /// GetPartyListWithCashAndBankAccountsBasedOnBranch
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <param name="branch"></param>
        /// <returns></returns>
        public List<CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId mstType, MasterType productsType, CommonMstData branch)
        {
            // Wraps the single type in a one-item list for the list overload.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeList, productsType, branch);
        }
        /// <summary>
        /// GetPartyListWithCashAndBankAccountsBasedOnBranch
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <param name="branch"></param>
        /// <returns></returns>
        public List<CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(List<int> mstTypeList, MasterType productsType, CommonMstData branch)
        {
            List<CommonMstData> mstResult = new List<CommonMstData>();
            try
            {
                // A null branch, or one with an Id of 0 or less, returns an empty list without
                // sending any request.
                if (branch != null && branch.Id > 0)
                    mstResult = GetCommonMstBasedOnBranchResult(mstTypeList, productsType, branch.Id);
            }
            catch (Exception ex)
            {
            }
            return mstResult;
        }
        /// <summary>
        /// GetCommonMstBasedOnBranchResult
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private List<CommonMstData> GetCommonMstBasedOnBranchResult(List<int> mstTypeList, MasterType productsType, long id)
        {
            // Every request here carries the branch id. Rows are mapped one to one, with no
            // account-tree merging and no PDC step, unlike GetCommonMstResult.
            List<CommonMstData> mstResult = new List<CommonMstData>();
            string apiResult = string.Empty;
            if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
            {
                XElement inputXmlProducts = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                apiResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(),
                    inputXmlProducts, TransType.GetAllMastersListByGivenTypeIds.ToString());
            }
            else if (productsType.Equals(MasterType.MasterAlias))
            {
                XElement inputXmlAliasMstData = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                apiResult = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(),
                    inputXmlAliasMstData, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
            }
            else
            {
                XElement inputXmlAliasMstData = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                apiResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50CmnMstDataBasedOnBranch.ToString(),
                    inputXmlAliasMstData, TransType.GetTop50CommonMstDataListBasedOnBranch.ToString());
            }

            if (!string.IsNullOrEmpty(apiResult))
            {
                XElement productResult = XElement.Parse(apiResult);
                if (productResult != null && productResult.HasElements)
                {
                    foreach (XElement item in productResult.Elements())
                    {
                        CommonMstData comnMst = GetCommonMstDataByGivenXElement(item);
                        mstResult.Add(comnMst);
                    }
                }
            }
            return mstResult;
        }
        #region XML Generating Method
        /// <summary>
        /// Same layout as GetInputXElementForTop50Masters, but BranchId is written before any other
        /// filter attribute. Example: types [3], value 1 and branch 12 give &lt;Mst&gt;&lt;MstData
        /// TypeId="3"/&gt;&lt;MstData BranchId="12" GroupId="0"/&gt;&lt;/Mst&gt;.
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnBranch(List<int> mstTypeList, int productsType, long id)
        {
            XElement root = new XElement("Mst");
            foreach (int typeId in mstTypeList)
            {
                XElement mstData = new XElement("MstData");
                mstData.Add(new XAttribute("TypeId", typeId));
                root.Add(mstData);
            }
            XElement mstDataTxn = new XElement("MstData");
            // There is no case 18 here. That value falls to the default, which writes the same
            // GroupId 0.
            mstDataTxn.Add(new XAttribute("BranchId", id));
            switch (productsType)
            {
                case 0://AllMasterGroups
                    mstDataTxn.Add(new XAttribute("GroupId", 1));
                    break;
                case 10://BothAllMasterGroupsAndMasters
                    mstDataTxn.Add(new XAttribute("GroupId", 1));
                    break;
                case 1://AllMasters-Exclude group
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 9://AllMastersWithGroupIsSelectable-Exclude group
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 2://IsAccountTreeMembers
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    XElement mstDataTxn1 = new XElement("MstData");
                    mstDataTxn1.Add(new XAttribute("GroupId", 1));
                    root.Add(mstDataTxn1);
                    break;
                case 11://AccountTreeMembersWithGroupIsSelectable
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    XElement mstDataTxn2 = new XElement("MstData");
                    mstDataTxn2.Add(new XAttribute("GroupId", 1));
                    root.Add(mstDataTxn2);
                    break;
                case 5://AccountMembers
                    mstDataTxn.Add(new XAttribute("IsInventory", 0));
                    if (mstDataTxn.Attribute("GroupId") == null)
                        mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                case 6://ProductMembers
                    mstDataTxn.Add(new XAttribute("IsInventory", 1));
                    if (mstDataTxn.Attribute("GroupId") == null)
                        mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
                default: // AllMastersWithoutGroups
                    mstDataTxn.Add(new XAttribute("GroupId", 0));
                    break;
            }
            root.Add(mstDataTxn);
            return root;
        }

        #endregion
        #endregion

        #region Finance Module Common
        /// <summary>
        /// GetTop50AccountsMastersFromDataBase
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            // Wraps the single type in a one-item list and uses the USP_AccMstSearchWithProperties
            // request of the list overload.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50AccountsMastersFromDataBase(mstTypeList, productsType);
        }
        /// <summary>
        /// GetTop50PartyAccountsMstFromDataBaseForFinance
        /// </summary>
        /// <param name="mstType"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<PartyMstData> GetTop50PartyAccountsMstFromDataBaseForFinance(MstTypeId mstType, MasterType productsType)
        {
            // Single-type entry to the finance variant, which uses USP_PartyMstSearch instead.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50AccountsMastersFromDataBaseForFinance(mstTypeList, productsType);
        }
        /// <summary>
        /// GetTop50AccountsMastersFromDataBase
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            // Rows are mapped with GetPartyMstData, so each entry is a full PartyMstData rather
            // than a CommonMstData.
            List<PartyMstData> mstResult = new List<PartyMstData>();
            try
            {
                // Uses the same builder as GetCommonMstResult, so GroupId and IsInventory follow
                // its switch on productsType.
                XElement inputXmlCommonMst = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                string apiResult = dch.GetResultFromDataBase(SPName.USP_AccMstSearchWithProperties.ToString(),
                    inputXmlCommonMst, TransType.GetTop50AccountsListWitProperties.ToString());

                if (!string.IsNullOrEmpty(apiResult))
                {
                    XElement productResult = XElement.Parse(apiResult);
                    if (productResult != null && productResult.HasElements)
                    {
                        foreach (XElement item in productResult.Elements())
                        {
                            // An exception in the middle of the loop keeps the rows already added,
                            // so the caller gets a partial list.
                            PartyMstData partyMst = GetPartyMstData(item);
                            mstResult.Add(partyMst);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            #region To Add or Enable PDC payment & receipt account records
            // This step is outside the try. It runs even after the request failed, and an
            // exception from GetPDCAccount, or a null return when BaseData is read, reaches the
            // caller.
            if (Convert.ToInt32(productsType) == 7)
            {
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    // Matches on BaseData.Id and appends the whole PartyMstData, at most once.
                    var pdcSearchedMst = (from x in mstResult where x.BaseData.Id.Equals(pdcAccount.BaseData.Id) select x).ToList();
                    if (pdcSearchedMst != null && pdcSearchedMst.Count == 0)
                    {
                        mstResult.Add(pdcAccount);
                    }
                }
            }
            #endregion
            return mstResult;
        }
        /// <summary>
        /// GetTop50AccountsMastersFromDataBaseForFinance
        /// </summary>
        /// <param name="mstTypeList"></param>
        /// <param name="productsType"></param>
        /// <returns></returns>
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseForFinance(List<int> mstTypeList, MasterType productsType)
        {
            // Identical to GetTop50AccountsMastersFromDataBase except for the procedure and
            // transaction type names.
            List<PartyMstData> mstResult = new List<PartyMstData>();
            try
            {
                XElement inputXmlCommonMst = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                string apiResult = dch.GetResultFromDataBase(SPName.USP_PartyMstSearch.ToString(),
                    inputXmlCommonMst, TransType.GetTop50PartyMstAccounts.ToString());

                if (!string.IsNullOrEmpty(apiResult))
                {
                    XElement productResult = XElement.Parse(apiResult);
                    if (productResult != null && productResult.HasElements)
                    {
                        foreach (XElement item in productResult.Elements())
                        {
                            PartyMstData partyMst = GetPartyMstData(item);
                            mstResult.Add(partyMst);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            #region To Add or Enable PDC payment & receipt account records
            // Same rule as above: value 7 only, a positive Id, added only when absent, and outside
            // the try.
            if (Convert.ToInt32(productsType) == 7)
            {
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    var pdcSearchedMst = (from x in mstResult where x.BaseData.Id.Equals(pdcAccount.BaseData.Id) select x).ToList();
                    if (pdcSearchedMst != null && pdcSearchedMst.Count == 0)
                    {
                        mstResult.Add(pdcAccount);
                    }
                }
            }
            #endregion
            // The list may be empty, partial after an exception, or hold only the PDC account.
            return mstResult;
        }
        #endregion
    }
}
