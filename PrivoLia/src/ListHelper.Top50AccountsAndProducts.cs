/*
 * Fetches account (party), product and single master records by building XML request elements,
 * passing them with a stored-procedure name and transaction type to dch.GetResultFromDataBase, and
 * parsing the returned XML string. Each child element of the returned root becomes one
 * PartyMstData, ItemMstData or CommonMstData through GetPartyMstData, GetItemMstData or
 * GetCommonMstDataByGivenXElement. Overloads taking a single MstTypeId wrap it in a one-item list
 * and delegate to the list overload. Exceptions are swallowed, so callers get an empty or partly
 * filled list, or a new empty object, rather than an error. Retail customer lists also get the PDC
 * account appended, and product loads return empty when products are fetched on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Builds the branch-scoped request as one Mst root holding a MstData TypeId element per
        /// entry in mstTypeList, optionally an extra MstData carrying only a GroupId, and a final
        /// MstData with BranchId and group filters chosen by productsType. For example, mstTypeList
        /// [5], MaterialProductsList and id 7 give MstData TypeId=5, then MstData GroupId=Service,
        /// then MstData BranchId=7 GroupId=Goods.
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnBranch(List<int> mstTypeList, int productsType, long id)
        {
            // The root must exist before the loop, because every element built below is appended
            // to it.
            XElement ivele = new XElement("Mst");
            // An empty mstTypeList adds no TypeId elements; the branch element is still built and
            // appended.
            foreach (int mstTypeId in mstTypeList)
            {
                XElement xele = new XElement("MstData");
                xele.Add(new XAttribute("TypeId", mstTypeId));
                ivele.Add(xele);
            }
            // The branch element is built separately and added last, so in the output it always
            // follows the TypeId elements and any extra group element.
            XElement subele = new XElement("MstData");
            subele.Add(new XAttribute("BranchId", id));

            // Every case sets at most one GroupId on subele, so the element never gets a duplicate
            // attribute, which XElement.Add would reject.
            switch (productsType)
            {
                // AssetProductsList and ServiceProductsList both map to the Service group; the two
                // Goods cases below map to Goods.
                case (int)MasterType.AssetProductsList: subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Service)); break;
                case (int)MasterType.ServiceProductsList: subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Service)); break;
                case (int)MasterType.NonInventoryProductsList: subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods)); break;
                case (int)MasterType.GoodsProductsList: subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods)); break;
                // Material lists send two groups: Goods on the branch element and Service on a
                // separate MstData added to the root before the branch element.
                case (int)MasterType.MaterialProductsList:
                    subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods));
                    XElement xele = new XElement("MstData");
                    xele.Add(new XAttribute("GroupId", (int)ItemGroupId.Service));
                    ivele.Add(xele);
                    break;
                // Same output as the material case: Goods on the branch element plus a separate
                // Service group element.
                case (int)MasterType.GoodsAndAssetProductsList:
                    subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods));
                    XElement xeAssets = new XElement("MstData");
                    xeAssets.Add(new XAttribute("GroupId", (int)ItemGroupId.Service));
                    ivele.Add(xeAssets);
                    break;
                // At this point subele holds only BranchId, so the GroupId check always passes and
                // Goods is added along with IsInventory=Yes.
                case (int)MasterType.InventoryProductsList: subele.Add(new XAttribute("IsInventory", (int)ItemInventoryTypeId.Yes)); if (subele.Attribute("GroupId") == null) subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods)); break;
                // Mirrors the inventory case with IsInventory=No; Goods is again added because no
                // GroupId was set earlier.
                case (int)MasterType.NonInventoryProductsType: subele.Add(new XAttribute("IsInventory", (int)ItemInventoryTypeId.No)); if (subele.Attribute("GroupId") == null) subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods)); break;
                // Any productsType not listed, including values not defined in MasterType, falls
                // back to the Goods group.
                default: subele.Add(new XAttribute("GroupId", (int)ItemGroupId.Goods)); break;
            }
            // Appending here, after the switch, places any extra group element added inside a case
            // ahead of the branch element.
            ivele.Add(subele);
            return ivele;
        }


        //AccMstSearchWithProperties
        public List<PartyMstData> GetTop50AccountsMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            // Wraps the single type in a list so one list-based overload holds the query logic.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50AccountsMastersFromDataBase(mstTypeList, productsType);
        }

        //PartyMstSearch
        public List<PartyMstData> GetTop50PartyAccountsMstFromDataBaseForFinance(MstTypeId mstType, MasterType productsType)
        {
            // Same single-type wrapping as above, but routed to the finance variant that queries
            // USP_PartyMstSearch.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50AccountsMastersFromDataBaseForFinance(mstTypeList, productsType);
        }

        //AccMstSearchWithProperties
        public List<PartyMstData> GetTop50AccountsMastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            // Created before the try so that a failure anywhere below still returns a list, empty
            // or with the items added before the failure.
            List<PartyMstData> partyMstList = new List<PartyMstData>();

            try
            {
                // GetInputXElementForTop50Masters receives the enum converted to its int value,
                // matching how the switch in the branch builder compares productsType.
                XElement xele = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // The procedure and transaction type names are sent as the enum member names via
                // ToString, not their numeric values.
                string data = dch.GetResultFromDataBase(SPName.USP_AccMstSearchWithProperties.ToString(), xele, TransType.GetTop50AccountsListWitProperties.ToString());

                // A null or empty reply skips parsing and leaves the list empty; a reply that is
                // not valid XML throws inside XElement.Parse and is swallowed below.
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    // Only direct children of the root are read; each one is one record, and their
                    // attributes or sub-elements are interpreted by GetPartyMstData.
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            // This check sits outside the try, so the PDC account is still appended even when the
            // database call or parsing failed.
            if (Convert.ToInt32(productsType) == (int)MasterType.RetailCustomerList)
            {
                // GetPDCAccount makes a second database call each time a retail customer list is
                // loaded.
                PartyMstData data = GetPDCAccount();
                // An Id above zero is taken to mean a PDC account was found; a new, unfilled
                // PartyMstData is not appended.
                if (data.BaseData.Id > 0)
                {
                    // Added only when no returned record has the same Id, so the PDC account
                    // appears once and, when added, is last in the list.
                    List<PartyMstData> pmstList = partyMstList.Where(pt => pt.BaseData.Id == data.BaseData.Id).ToList();
                    if (pmstList != null && pmstList.Count == 0)
                        partyMstList.Add(data);
                }
            }
            return partyMstList;
        }

        //PartyMstSearch 
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseForFinance(List<int> mstTypeList, MasterType productsType)
        {
            // Finance variant of the list overload above: identical flow, but it sends the request
            // to USP_PartyMstSearch with the GetTop50PartyMstAccounts transaction type.
            List<PartyMstData> partyMstList = new List<PartyMstData>();

            try
            {
                // The request is built the same way as for the non-finance overload, so both
                // procedures receive the same XML shape.
                XElement xele = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                string data = dch.GetResultFromDataBase(SPName.USP_PartyMstSearch.ToString(), xele, TransType.GetTop50PartyMstAccounts.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            // Same PDC append as the non-finance overload, also run outside the try.
            if (Convert.ToInt32(productsType) == (int)MasterType.RetailCustomerList)
            {
                PartyMstData data = GetPDCAccount();
                if (data.BaseData.Id > 0)
                {
                    List<PartyMstData> pmstList = partyMstList.Where(pt => pt.BaseData.Id == data.BaseData.Id).ToList();
                    if (pmstList != null && pmstList.Count == 0)
                        partyMstList.Add(data);
                }
            }
            return partyMstList;
        }

        //AccMstSearchWithPropBasedonParentId
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(long parentId)
        {
            // Unlike the type-based overloads, parent-id searches never append the PDC account.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                // Sends a single parent filter, e.g. parentId 12 gives Mst with one MstData
                // ParentId=12; the list overload below sends the same element once per id to the
                // same procedure.
                XElement xele = new XElement("Mst",
                    new XElement("MstData", new XAttribute("ParentId", parentId)));
                // Shares the procedure and transaction type with the list-of-parents overload, so
                // both reach the same search.
                string data = dch.GetResultFromDataBase(SPName.USP_AccMstSearchWithPropBasedonParentId.ToString(), xele, TransType.GetTop50AccountsListWitPropertiesBasedonParentId.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            return partyMstList;
        }

        //AccountMstSearch
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(List<long> parentIdList, List<long> typeIdList)
        {
            // Combines parent, type and group filters in one request to USP_AccountMstSearch.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                // Parent and type filters use distinct element names, MstParentData and
                // MstTypeData, so both lists can share one root.
                XElement xele = new XElement("Mst");
                foreach (long mstsubparId in parentIdList)
                {
                    long parentId = mstsubparId;
                    XElement xsubele = new XElement("MstParentData", new XAttribute("ParentId", parentId));
                    xele.Add(xsubele);
                }
                // Either list may be empty and simply contributes no elements; a null list throws
                // in its foreach and the method returns an empty list.
                foreach (long mstsubTypeId in typeIdList)
                {
                    long typeId = mstsubTypeId;
                    XElement xsubele = new XElement("MstTypeData", new XAttribute("TypeId", typeId));
                    xele.Add(xsubele);
                }
                // A MstGroupData with GroupId 0 is always added, whatever the two lists hold.
                XElement xgsubele = new XElement("MstGroupData", new XAttribute("GroupId", 0));
                xele.Add(xgsubele);
                // The longer transaction type name is paired with this procedure; the request
                // shape differs from the single-parent searches above.
                string data = dch.GetResultFromDataBase(SPName.USP_AccountMstSearch.ToString(), xele,
                                        TransType.GetTop50AccountsListWitPropertiesBasedonParentIdTypeIdGroupId.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            return partyMstList;
        }

        //AccMstSearchWithPropBasedonParentId
        public List<PartyMstData> GetTop50AccountsMastersFromDataBaseBasedonParentId(List<long> parentIdList)
        {
            // One MstData ParentId element per id, e.g. ids [3, 8] give two MstData elements under
            // Mst.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                // An empty parentIdList still sends a bare Mst root to the procedure.
                XElement xele = new XElement("Mst");
                foreach (long mstId in parentIdList)
                {
                    long parentId = mstId;
                    XElement subele = new XElement("MstData", new XAttribute("ParentId", parentId));
                    xele.Add(subele);
                }
                // Same procedure and transaction type as the single-parent overload; only the
                // number of MstData elements differs.
                string data = dch.GetResultFromDataBase(SPName.USP_AccMstSearchWithPropBasedonParentId.ToString(), xele, TransType.GetTop50AccountsListWitPropertiesBasedonParentId.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            return partyMstList;
        }

        //ProductMstGroupWiseFiltering
        public List<ItemMstData> GetTop50ProductsMastersFromDataBaseBasedonParentId(int typeId, List<long> parentIdList, string textName)
        {
            // Product search filtered by type, parent ids and a name prefix, returning ItemMstData
            // instead of party records.
            List<ItemMstData> productMstList = new List<ItemMstData>();
            try
            {
                // The type and name go on the root itself, not on child elements; the name gets a
                // trailing percent sign, so "Tea" becomes "Tea%", and a null textName becomes just
                // "%".
                XElement xele = new XElement("Mst",
                    new XAttribute("TypeId", typeId), new XAttribute("Name", textName + '%'));
                // Each parent id becomes its own MstData child under the root that carries the
                // type and name.
                foreach (long mstId in parentIdList)
                {
                    long parentId = mstId;
                    XElement subele = new XElement("MstData", new XAttribute("ParentId", parentId));
                    xele.Add(subele);
                }
                // Uses the generic GetMstWithProperties transaction type with
                // USP_ProductMstGroupWiseFiltering.
                string data = dch.GetResultFromDataBase(SPName.USP_ProductMstGroupWiseFiltering.ToString(), xele, TransType.GetMstWithProperties.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            // Product rows are mapped with GetItemMstData, not GetPartyMstData.
                            ItemMstData itemMstdata = this.GetItemMstData(xmstdata);
                            productMstList.Add(itemMstdata);
                        }
                    }
                }
            }
            catch { }
            return productMstList;
        }

        //ProductMstListWithPro
        public List<ItemMstData> GetTop50ProductMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            // Returned unchanged, and empty, when the login option below skips the database.
            List<ItemMstData> itemList = new List<ItemMstData>();
            // When LoginUserOptions.GetProductsOnDemand is set, no query runs and callers get an
            // empty list.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                mstTypeList.Add(Convert.ToInt32(mstType));
                itemList = this.GetTop50ProductMastersFromDataBase(mstTypeList, productsType);
            }
            return itemList;
        }

        //ProductMstListWithPro
        public List<ItemMstData> GetTop50ProductMastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            // The list overload has no on-demand check, so calling it directly always queries the
            // database.
            List<ItemMstData> itemList = new List<ItemMstData>();
            try
            {

                // Uses the same request builder as the account searches; only the procedure and
                // transaction type differ.
                XElement xele = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // Maps to USP_ProductMstListWithPro with the GetTop50ProductMstListWithProperties
                // transaction type.
                string data = dch.GetResultFromDataBase(SPName.USP_ProductMstListWithPro.ToString(), xele, TransType.GetTop50ProductMstListWithProperties.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            ItemMstData item = this.GetItemMstData(xmstdata);
                            itemList.Add(item);
                        }
                    }
                }
            }
            catch { }
            return itemList;
        }



        //Top50ProductMstBySerializedNos
        public List<ItemMstData> GetTop50ItemMstListBySerializedNo(MstTypeId mstType, MasterType productsType)
        {
            // Same on-demand gate as the other single-type product overload.
            List<ItemMstData> itemList = new List<ItemMstData>();
            // GetProductsOnDemand set means an empty list with no database call.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                mstTypeList.Add(Convert.ToInt32(mstType));
                itemList = this.GetTop50ItemMstListBySerializedNo(mstTypeList, productsType);
            }
            return itemList;
        }

        //Top50ProductMstBySerializedNos
        public List<ItemMstData> GetTop50ItemMstListBySerializedNo(List<int> mstTypeList, MasterType productsType)
        {
            // List overload for the serialized-number product query; like the other list overloads
            // it is not gated by GetProductsOnDemand.
            List<ItemMstData> itemList = new List<ItemMstData>();
            try
            {

                // Same request shape as the general product list, so productsType drives the group
                // filters the same way.
                XElement xele = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // Only the procedure and transaction type separate this query from
                // GetTop50ProductMastersFromDataBase.
                string data = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstBySerializedNos.ToString(), xele,
                                                          TransType.GetTop50ProductMstListBySerializedNos.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            ItemMstData item = this.GetItemMstData(xmstdata);
                            itemList.Add(item);
                        }
                    }
                }
            }
            catch { }
            return itemList;
        }


        //Top50ProductMstByIsInventory
        public List<ItemMstData> GetTop50ItemMstListByIsInventory(MstTypeId mstType, MasterType productsType)
        {
            // Same on-demand gate as the other single-type product overloads.
            List<ItemMstData> itemList = new List<ItemMstData>();
            // When products are loaded on demand, this returns an empty list without querying.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                List<int> mstTypeList = new List<int>();
                mstTypeList.Add(Convert.ToInt32(mstType));
                itemList = this.GetTop50ItemMstListByIsInventory(mstTypeList, productsType);
            }
            return itemList;
        }

        //Top50ProductMstByIsInventory
        public List<ItemMstData> GetTop50ItemMstListByIsInventory(List<int> mstTypeList, MasterType productsType)
        {
            // List overload for the inventory-based product query, with the same request, parse
            // and error handling as the other product lists.
            List<ItemMstData> itemList = new List<ItemMstData>();
            try
            {

                XElement xele = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // Sends the shared request shape to USP_Top50ProductMstByIsInventory.
                string data = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstByIsInventory.ToString(), xele,
                                                         TransType.GetTop50ProductMstListByIsInventory.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            ItemMstData item = this.GetItemMstData(xmstdata);
                            itemList.Add(item);
                        }
                    }
                }
            }
            catch { }
            return itemList;
        }


        //AccMstListWithPro
        public List<PartyMstData> GetPartyMstListWithProperties(MstTypeId mstType, MasterType productsType, string name)
        {
            // No on-demand check here: account searches always reach the database.
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetPartyMstListWithProperties(mstTypeList, productsType, name);
        }

        //AccountMstSearchWithProperties
        public List<PartyMstData> GetPartyMstListByParentIdWithProperties(List<int> mstTypeList,MasterType masterType, string name, List<long> parentIdList)
        {
            // Name search within given parent ids; it does not handle UserWiseBranchMasters or the
            // PDC account as the plain search does.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                string data = string.Empty;
                // GetXElementForProductsWithParentIds receives the master type as its int value
                // together with the name and parent ids.
                XElement xele = this.GetXElementForProductsWithParentIds(mstTypeList, Convert.ToInt32(masterType), name, parentIdList);
                // Sent to USP_AccountMstSearchWithProperties with a by-parent name-search
                // transaction type.
                data = dch.GetResultFromDataBase(SPName.USP_AccountMstSearchWithProperties.ToString(), xele, TransType.GetAccountsListByParentIdByNameSearch.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            return partyMstList;
        }

        //AccMstListWithPro
        public List<PartyMstData> GetPartyMstListWithProperties(List<int> mstTypeList, MasterType productsType, string name)
        {
            // Name search over accounts; the result shape is the same whichever of the two sources
            // below supplies the data.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                string data = string.Empty;
                // For UserWiseBranchMasters, mstTypeList is ignored and the branches of the
                // logged-in user are searched by name instead.
                if (productsType.Equals(MasterType.UserWiseBranchMasters))
                {
                    data = GetUserWiseBranchesWithPropertiesResult(name);
                }
                else
                {
                    // All other master types build the request from the type list, the
                    // productsType int value and the name.
                    XElement xele = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
                    data = dch.GetResultFromDataBase(SPName.USP_AccountMstListWithPro.ToString(), xele, TransType.GetAccountsListWitProperties.ToString());
                }
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            // As in the top-50 overloads, a retail customer search appends the PDC account if
            // absent, even when the search itself failed.
            if (Convert.ToInt32(productsType) == (int)MasterType.RetailCustomerList)
            {
                PartyMstData data = GetPDCAccount();
                if (data.BaseData.Id > 0)
                {
                    List<PartyMstData> pmstList = partyMstList.Where(pt => pt.BaseData.Id == data.BaseData.Id).ToList();
                    if (pmstList != null && pmstList.Count == 0)
                        partyMstList.Add(data);
                }
            }
            return partyMstList;
        }

        //PartyMstSearch
        public List<PartyMstData> GetPartyMstListWithPropertiesForFinanace(List<int> mstTypeList, MasterType productsType, string name)
        {
            // Finance counterpart of GetPartyMstListWithProperties, using finance procedures for
            // both the branch and general paths.
            List<PartyMstData> partyMstList = new List<PartyMstData>();
            try
            {
                string data = string.Empty;
                // Branch searches here go to the finance branch procedure instead of
                // USP_AccountMst.
                if (productsType.Equals(MasterType.UserWiseBranchMasters))
                {
                    data = GetUserWiseBranchesWithPropertiesResultForFinance(name);
                }
                else
                {
                    XElement xele = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
                    // The general path sends the same request shape as the non-finance search, to
                    // USP_PartyMstSearch with the by-input-text transaction type.
                    data = dch.GetResultFromDataBase(SPName.USP_PartyMstSearch.ToString(), xele, TransType.GetPartyMstAccountsByInputText.ToString());
                }
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            PartyMstData partyMstdata = this.GetPartyMstData(xmstdata);
                            partyMstList.Add(partyMstdata);
                        }
                    }
                }
            }
            catch { }
            // Same PDC append rule as the other retail customer searches.
            if (Convert.ToInt32(productsType) == (int)MasterType.RetailCustomerList)
            {
                PartyMstData data = GetPDCAccount();
                if (data.BaseData.Id > 0)
                {
                    List<PartyMstData> pmstList = partyMstList.Where(pt => pt.BaseData.Id == data.BaseData.Id).ToList();
                    if (pmstList != null && pmstList.Count == 0)
                        partyMstList.Add(data);
                }
            }
            return partyMstList;
        }

        /// <summary>
        /// Not wrapped in try, so an exception reaches the caller; GetPartyMstListWithProperties
        /// calls it inside its own try.
        /// </summary>
        private string GetUserWiseBranchesWithPropertiesResult(string name)
        {
            // The request carries the Branches type, the session user id from
            // LoginUserSession._userId and the raw name, all on one MstData element.
            XElement xele = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Branches)),
                                         new XAttribute("UserId", LoginUserSession._userId),
                                         new XAttribute("Name", name)));
            return dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), xele, TransType.GetUserWiseBranchesListForSearch.ToString());
        }

        /// <summary>
        /// Same request as the non-finance branch search; only the procedure differs.
        /// </summary>
        private string GetUserWiseBranchesWithPropertiesResultForFinance(string name)
        {
            XElement xele = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Branches)),
                                         new XAttribute("UserId", LoginUserSession._userId),
                                         new XAttribute("Name", name)));
            // Returns the raw XML string; the caller parses it and maps each child with
            // GetPartyMstData.
            return dch.GetResultFromDataBase(SPName.USP_TR_Fin_GetBranchListData.ToString(), xele, TransType.GetUserWiseBranchesListForSearch.ToString());
        }

        /// <summary>
        /// Same request shape as the two branch searches above, but sent to the without-properties
        /// procedure and transaction type.
        /// </summary>
        private string GetUserWiseBranchesWithoutPropertiesResult(string name)
        {
            XElement xele = new XElement("Mst",
                               new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Branches)),
                                                      new XAttribute("UserId", LoginUserSession._userId),
                                                      new XAttribute("Name", name)));
            string data = dch.GetResultFromDataBase(SPName.USP_UserWiseBranchesListWithoutPro.ToString(), xele,
                                                    TransType.GetUserWiseBranchesListForSearchWithoutProperties.ToString());
            return data;
        }

        /// <summary>
        /// Looks up the PDC account id and loads that account; returns a new, unfilled PartyMstData
        /// when nothing is found or any step fails.
        /// </summary>
        public PartyMstData GetPDCAccount()
        {
            // Initialised here so the method never returns null, even when the database returns
            // nothing.
            PartyMstData partyMstdata = new PartyMstData();
            try
            {
                // The request is an empty Mst root: no filters are needed for this lookup.
                XElement xele = new XElement("Mst");
                string data = dch.GetResultFromDataBase(SPName.USP_PDCAccount.ToString(), xele, TransType.GetPDCAccountData.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    // Every child with attributes overwrites the result, so with several rows the
                    // last one wins.
                    foreach (XElement xmstdata in xl.Elements())
                    {
                        // Rows without attributes are skipped; a row with attributes but no
                        // PDCAccountId throws on Value and the catch returns what was set before.
                        if (xmstdata.HasAttributes)
                        {
                            // Uses the GetPartyMstData overload that takes the account id string,
                            // which loads the account separately from this reply.
                            partyMstdata = this.GetPartyMstData(xmstdata.Attribute("PDCAccountId").Value);
                        }
                    }
                }
            }
            catch { }
            // Callers test BaseData.Id above zero to tell a found account from this empty default.
            return partyMstdata;
        }



        //Production  MstDataUsingFinishProductId
        public CommonMstData GetScrapMasterDataFromDataBaseUsingFinishProductId(string mstId)
        {
            TrailVersionHelper tr = new TrailVersionHelper();
            CommonMstData mstData = new CommonMstData();
            try
            {
                // The id is sent as the MstId attribute on the root, not on a child element.
                XElement mstElements = new XElement("Mst", new XAttribute("MstId", mstId));
                string data = dch.GetResultFromDataBase(SPName.USP_Production.ToString(), mstElements, TransType.GetMstDataUsingFinishProductId.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        // If several rows come back, each overwrites mstData, so the last row is
                        // returned.
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            // A reply with no child elements leaves the new, empty CommonMstData
                            // created above.
                            mstData = GetCommonMstDataByGivenXElement(xmstdata);
                        }
                    }
                }
            }
            catch { }
            return mstData;
        }

        //MstDataUsingMstId
        public CommonMstData GetMasterDataFromDataBaseUsingMstId(string mstId)
        {
            TrailVersionHelper tr = new TrailVersionHelper();
            CommonMstData mstData = new CommonMstData();
            try
            {
                // Same single-attribute request shape as the finish-product lookup, sent to
                // USP_MstDataUsingMstId.
                XElement mstElements = new XElement("Mst", new XAttribute("MstId", mstId));
                string data = dch.GetResultFromDataBase(SPName.USP_MstDataUsingMstId.ToString(), mstElements, TransType.GetMstDataUsingMstId.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            // Last row wins when more than one element is returned; with none, the
                            // empty default is returned.
                            mstData = GetCommonMstDataByGivenXElement(xmstdata);
                        }
                    }
                }
            }
            catch { }
            // Based on Mst Id Getting Mst Data
            return mstData;
        }

        //MstDataUsingName
        public CommonMstData GetMasterDataFromDataBaseUsingName(string name)
        {
            TrailVersionHelper tr = new TrailVersionHelper();
            CommonMstData mstData = new CommonMstData();
            try
            {
                // Looks up by exact name value as passed; no wildcard is appended, unlike the
                // product name search above.
                XElement mstElements = new XElement("Mst", new XAttribute("Name", name));
                // Name lookups go through USP_Tools with the GetMstDataUsingName transaction type.
                string data = dch.GetResultFromDataBase(SPName.USP_Tools.ToString(), mstElements, TransType.GetMstDataUsingName.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            mstData = GetCommonMstDataByGivenXElement(xmstdata);
                        }
                    }
                }
            }
            catch { }
            return mstData;
        }

        //MstDataUsingCode
        public CommonMstData GetMasterDataFromDataBaseUsingCode(string code)
        {
            TrailVersionHelper tr = new TrailVersionHelper();
            CommonMstData mstData = new CommonMstData();
            try
            {
                // The lookup is limited to the Employees master type by a fixed TypeId next to the
                // code.
                XElement mstElements = new XElement("Mst", new XAttribute("Code", code),
                                                          new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Employees)));
                // Code lookups use the payroll attendance procedure with the GetMstDataUsingCode
                // transaction type.
                string data = dch.GetResultFromDataBase(SPName.USP_PayrollPeriodicAttendence.ToString(), mstElements, TransType.GetMstDataUsingCode.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    XElement xl = XElement.Parse(data);
                    if (xl != null && xl.HasElements)
                    {
                        foreach (XElement xmstdata in xl.Elements())
                        {
                            // Same last-row-wins mapping as the other single-record lookups;
                            // failures and empty replies return the empty CommonMstData.
                            mstData = GetCommonMstDataByGivenXElement(xmstdata);
                        }
                    }
                }
            }
            catch { }
            return mstData;
        }
    }
}
