/*
 * Builds XML request documents for master-data look-ups and sends each one, with a stored
 * procedure name and a transaction-type name, through dch.GetResultFromDataBase. The XML string
 * that comes back is turned into lists of MstType or CommonMstData. Public entry points wrap a
 * single type id into a list and pass it to a loader that picks the procedure from the MasterType
 * value. GetCommonMstResult is the main dispatcher; the branch and party variants use the same
 * parse loop with their own request builders. Several public methods wrap the work in an empty
 * catch, so a failed call yields an empty or partly filled list, while GetAllMastersFromDataBase
 * and GetTop50ProductMastersFromDataBaseLocationWise let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using PrivoLia;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Builds a request of the form Mst/MstData with only a TypeId attribute. A sibling
        /// BarcodeData element carrying the RawMaterial barcode type id is appended only when
        /// productsType equals ProductsByIsNonRawMaterials; for any other value the request holds
        /// the type filter alone.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(int mstType, int productsType)
        {
            XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", mstType)));

            if (Convert.ToInt32(MasterType.ProductsByIsNonRawMaterials) == productsType)
            {
                XElement xeMstData = new XElement("BarcodeData");
                xeMstData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                xe.Add(xeMstData);
            }

            return xe;
        }

        /// <summary>
        /// Same Mst/MstData shape, plus a Name attribute on MstData. The BarcodeData element with
        /// the RawMaterial barcode type is added when productsType is either
        /// ProductsByIsRawMaterials or ProductsByIsFinishedProducts; other values give a request
        /// with no barcode filter.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(int mstType, int productsType, string name)
        {
            XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", mstType), new XAttribute("Name", name)));

            if (Convert.ToInt32(MasterType.ProductsByIsRawMaterials) == productsType || Convert.ToInt32(MasterType.ProductsByIsFinishedProducts) == productsType)
            {
                XElement xeMstData = new XElement("BarcodeData");
                xeMstData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                xe.Add(xeMstData);
            }

            return xe;
        }

        /// <summary>
        /// Overload that also puts SectionId and Name on MstData; the BarcodeData rule is unchanged
        /// and still keyed only on ProductsByIsNonRawMaterials.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(int mstType, int productsType, long sectionId, string name)
        {
            XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", mstType), new XAttribute("SectionId", sectionId), new XAttribute("Name", name)));

            if (Convert.ToInt32(MasterType.ProductsByIsNonRawMaterials) == productsType)
            {
                XElement xeMstData = new XElement("BarcodeData");
                xeMstData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                xe.Add(xeMstData);
            }

            return xe;
        }

        /// <summary>
        /// Location-scoped request: MstData carries TypeId, Name and LocationId, and BarcodeData is
        /// appended only for ProductsAndLocationWiseRawMaterials.
        /// </summary>
        private XElement GetXElementForMastersSerachForProductsAndLocationWiseRawMaterials(int mstType, int productsType, string name, long locationId)
        {
            XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", mstType), new XAttribute("Name", name), new XAttribute("LocationId", locationId)));

            if (Convert.ToInt32(MasterType.ProductsAndLocationWiseRawMaterials) == productsType)
            {
                XElement xeMstData = new XElement("BarcodeData");
                xeMstData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                xe.Add(xeMstData);
            }

            return xe;
        }
       
        /// <summary>
        /// Wraps the single type id in a one-element list so the list overload below does all the
        /// work.
        /// </summary>
        public List<MstType> GetTop50MstTypeMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            List<Int32> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50MstTypeMastersFromDataBase(mstTypeList, productsType);
        }

        /// <summary>
        /// Lighter loader that keeps only Id and Name per row. Both branches send the same request
        /// from GetInputXElementForTop50Masters; the three all-masters values go to the
        /// all-masters-by-type-ids procedure and every other value to the top-50 common procedure.
        /// </summary>
        public List<MstType> GetTop50MstTypeMastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            List<MstType> arrayList = new List<MstType>();

            // Any exception is swallowed, whether from the database call, from XElement.Parse or
            // from a row missing its MstId or Name attribute. Rows converted before the failure
            // stay in the returned list.
            try
            {
                string strResult = string.Empty;
                XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
                {
                    strResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), querydoc, TransType.GetAllMastersListByGivenTypeIds.ToString());
                }
                else
                {
                    strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50CommonMstData.ToString(), querydoc, TransType.GetTop50CommonMstDataList.ToString());
                }

                // A null or empty result means no rows, so the empty list is returned without
                // parsing.
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement xe = XElement.Parse(strResult);

                    if (xe != null && xe.HasElements)
                    {
                        // Each child of the result root is one row. Convert.ToInt64 throws on a
                        // MstId that is not a whole number, which ends the loop through the catch
                        // above.
                        foreach (XElement xelem in xe.Elements())
                        {
                            MstType iSOItem = new MstType();
                            iSOItem.Id = Convert.ToInt64(xelem.Attribute("MstId").Value);
                            iSOItem.Name = xelem.Attribute("Name").Value;                            
                            arrayList.Add(iSOItem);
                        }
                    }
                }


            }
            catch
            {
            }

            return arrayList;
        }

        /// <summary>
        /// Loads finished products for one location. There is no try block, so database and parse
        /// errors propagate. The request has TypeId and LocationId, BarcodeData is added only for
        /// ProductsByIsFinishedProducts, and the same procedure is called whatever productsType is.
        /// </summary>
        public List<CommonMstData> GetTop50ProductMastersFromDataBaseLocationWise(MstTypeId mstType, MasterType productsType, long locationId)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();
            XElement querydoc = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(mstType)), new XAttribute("LocationId", locationId)));

            if (MasterType.ProductsByIsFinishedProducts == productsType)
            {
                XElement xeMstData = new XElement("BarcodeData");
                xeMstData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                querydoc.Add(xeMstData);
            }

            string strResult = dch.GetResultFromDataBase(SPName.USP_IsFinishedProductsLocationWise.ToString(), querydoc, TransType.GetTop50ProductMstListByIsFinishedProductsLocationWiseByCommonMstFormat.ToString());

            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xe = XElement.Parse(strResult);

                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xelem in xe.Elements())
                    {
                        // Row-to-object mapping is left to GetCommonMstDataByGivenXElement, the
                        // mapper shared by the other CommonMstData loaders here.
                        CommonMstData iSOItem = GetCommonMstDataByGivenXElement(xelem);
                        arrayList.Add(iSOItem);
                    }
                }
            }

            return arrayList;
        }

        /// <summary>
        /// The int type id is used as given and routed through the list-based loader, so the
        /// products-on-demand rule there applies.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(int mstType, MasterType productsType)
        {
            List<Int32> mstTypeList = new List<int>();
            mstTypeList.Add(mstType);
            return GetTop50MastersFromDataBase(mstTypeList, productsType);
        }

        /// <summary>
        /// The enum is converted to its integer value before reaching the same list-based loader.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            List<Int32> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50MastersFromDataBase(mstTypeList, productsType);
        }

        /// <summary>
        /// Routes a single type id through the party path. The party's Id is read only further
        /// down, so a null party fails there and is swallowed by the catch in
        /// GetTop50MastersFromDataBaseOnParty.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBaseBasedOnParty(MstTypeId mstType, MasterType productsType, CommonMstData party)
        {
            List<Int32> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetTop50MastersFromDataBaseOnParty(mstTypeList, productsType, party);
        }

        /// <summary>
        /// Always calls the all-masters-by-type-ids procedure whatever productsType is;
        /// productsType only changes the grouping attributes that GetInputXElementForTop50Masters
        /// writes. There is no catch, so failures reach the caller.
        /// </summary>
        public List<CommonMstData> GetAllMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();
            string strResult = string.Empty;
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
            strResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), querydoc, TransType.GetAllMastersListByGivenTypeIds.ToString());

            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xe = XElement.Parse(strResult);

                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xelem in xe.Elements())
                    {
                        CommonMstData iSOItem = GetCommonMstDataByGivenXElement(xelem);
                        arrayList.Add(iSOItem);
                    }
                }
            }

            return arrayList;
        }

        /// <summary>
        /// Main list-based loader. Lists without the Products type id always go to
        /// GetCommonMstResult.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();

            // arrayList is replaced only when GetCommonMstResult returns, so any exception, such
            // as reading mstTypeList[0] on an empty list, leaves the initial empty list as the
            // result.
            try
            {
                if (mstTypeList.Contains(Convert.ToInt32(MstTypeId.Products)))
                {
                    // With GetProductsOnDemand off, products load like any other type. With it on,
                    // products load here only for AllMasters, AllMasterGroups and
                    // BothAllMasterGroupsAndMasters; any other productsType returns an empty list
                    // with no database call.
                    if (!LoginUserOptions.GetProductsOnDemand)
                    {
                        arrayList = GetCommonMstResult(mstTypeList, productsType);
                    }
                    else if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.AllMasters)) || Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.AllMasterGroups)) || Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.BothAllMasterGroupsAndMasters)))
                    {
                        arrayList = GetCommonMstResult(mstTypeList, productsType);
                    }
                }
                else
                {
                    arrayList = GetCommonMstResult(mstTypeList, productsType);
                }
            }
            catch
            {
            }

            return arrayList;
        }

        /// <summary>
        /// Any exception from the party path, such as a null party, gives an empty list.
        /// </summary>
        private List<CommonMstData> GetTop50MastersFromDataBaseOnParty(List<int> mstTypeList, MasterType productsType, CommonMstData party)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();

            try
            {
                arrayList = GetCommonMstResultBasedOnParty(mstTypeList, productsType, party);
            }
            catch
            {
            }

            return arrayList;
        }

        /// <summary>
        /// Only MasterType.EnablePartyWiseProducts produces a query; for any other value strResult
        /// stays empty and the method returns an empty list without touching the database.
        /// </summary>
        private List<CommonMstData> GetCommonMstResultBasedOnParty(List<int> mstTypeList, MasterType productsType, CommonMstData party)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();
            string strResult = string.Empty;

            if (productsType.Equals(MasterType.EnablePartyWiseProducts))
            {
                XElement querydoc = GetInputXElementForTop50MastersBasedOnParty(mstTypeList, Convert.ToInt32(productsType), party.Id);
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProductsBasedOnParty.ToString(), querydoc, TransType.GetAllMastersListByGivenPartyIds.ToString());
            }

            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xe = XElement.Parse(strResult);

                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xelem in xe.Elements())
                    {
                        // Each result row contributes only its PartyId attribute, and the full
                        // record comes from a separate GetMasterDataFromDataBaseUsingMstId call,
                        // so N rows cost N further look-ups.
                        CommonMstData iSOItem = GetMasterDataFromDataBaseUsingMstId(xelem.Attribute("PartyId").Value);
                        arrayList.Add(iSOItem);
                    }
                }
            }
            
            return arrayList;
        }

        /// <summary>
        /// One MstData per type id, then a final MstData with GroupId 0 and the party id. Example:
        /// types [3] and party 42 give &lt;Mst&gt;&lt;MstData TypeId="3"/&gt;&lt;MstData
        /// GroupId="0" PartyId="42"/&gt;&lt;/Mst&gt;.
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnParty(List<int> mstTypeList, int productsType, Int64 party)
        {
            XElement querydoc = new XElement("Mst");

            foreach (int type in mstTypeList)
            {
                XElement mstData = new XElement("MstData");
                mstData.Add(new XAttribute("TypeId", type));
                querydoc.Add(mstData);
            }

            XElement mstData12 = new XElement("MstData");
            mstData12.Add(new XAttribute("GroupId", 0));
            mstData12.Add(new XAttribute("PartyId", party));
            querydoc.Add(mstData12);

            return querydoc;
        }

        /// <summary>
        /// Maps each productsType to a request builder and a procedure/transaction-type pair, then
        /// parses the rows. The inventory, raw-material, non-raw-material and finished-product
        /// branches read only mstTypeList[0], so extra type ids are ignored and an empty list
        /// throws ArgumentOutOfRangeException. Values with no branch of their own fall to the
        /// top-50 common procedure.
        /// </summary>
        private List<CommonMstData> GetCommonMstResult(List<int> mstTypeList, MasterType productsType)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();
            string strResult = string.Empty;

            if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
            {
                XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), querydoc, TransType.GetAllMastersListByGivenTypeIds.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsBySerializedNo))
            {
                XElement querydoc = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), string.Empty);
                strResult = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchBySerializedNos.ToString(), querydoc, TransType.GetTop50ProductMstListBySerializedNosForCommonMst.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsInventory))
            {
                // ProductsByIsInventory and ProductsByIsNonInventory share one procedure; they
                // differ only in the final boolean passed to the request builder, false here and
                // true in the next branch.
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, false);
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByIsInvByCmnMst.ToString(), querydoc, TransType.GetTop50ProductMstListByIsInventoryByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonInventory))
            {
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, true);
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByIsInvByCmnMst.ToString(), querydoc, TransType.GetTop50ProductMstListByIsInventoryByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonInventoryWithoutRawMaterials))
            {
                // Same builder call as ProductsByIsNonInventory, but sent to a separate procedure
                // and transaction type.
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(productsType), string.Empty, true);
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsNonInveWoRawMaterial.ToString(), querydoc, TransType.GetTop50ProductMstListByNonInventoryWithoutRawMaterials.ToString());
            }
            else if (productsType.Equals(MasterType.UserWiseBranchMasters))
            {
                // This branch ignores mstTypeList. It always asks for the Branches type filtered
                // by the logged-in user's id from LoginUserSession, in a PartyMst/PartyMstData
                // request rather than Mst/MstData.
                XElement querydoc = new XElement("PartyMst", new XElement("PartyMstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Branches)), new XAttribute("UserId", LoginUserSession._userId)));
                strResult = dch.GetResultFromDataBase(SPName.USP_UserWiseBranches.ToString(), querydoc, TransType.GetUserWiseBranchesListWithoutProperties.ToString());
            }
            else if(productsType.Equals(MasterType.MasterAlias))
            {
                XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), querydoc, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsFinishedProducts))
            {
                // The builder is passed the ProductsByIsRawMaterials value rather than
                // productsType, while the procedure called is the finished-products one.
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(MasterType.ProductsByIsRawMaterials));
                strResult = dch.GetResultFromDataBase(SPName.USP_Top50ProdMstByIsFinishedProd.ToString(), querydoc, TransType.GetTop50ProductMstListByIsFinishedProductsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsRawMaterials))
            {
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsRawMaterial.ToString(), querydoc, TransType.GetTop50ProductMstListByIsRawMaterialsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.ProductsByIsNonRawMaterials))
            {
                XElement querydoc = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_ProductMstByIsNonRawMaterials.ToString(), querydoc, TransType.GetTop50ProductMstListByIsNonRawMaterialsByCommonMstFormat.ToString());
            }
            else if (productsType.Equals(MasterType.AccountTreeMembers))
            {
                // Account tree members get the same Mst request as the default branch but go to
                // the all-account-tree procedure, and their rows are merged in the loop below.
                XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_AllAccountTreeCommonMst.ToString(), querydoc, TransType.GetAllAccountTreeCommonMstDataList.ToString());
            }
            else
            {
                XElement querydoc = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50CommonMstData.ToString(), querydoc, TransType.GetTop50CommonMstDataList.ToString());
            }

            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xe = XElement.Parse(strResult);

                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xelem in xe.Elements())
                    {
                        CommonMstData iSOItem = GetCommonMstDataByGivenXElement(xelem);

                        // For account-tree rows, only the first row per nonzero ParentId is kept,
                        // and later rows' TypeId values are folded into its comma-separated
                        // TypeIds. Rows with ParentId 0 are kept only if no kept row already has
                        // the same TypeId. Every other productsType adds each row unchanged.
                        if (productsType.Equals(MasterType.AccountTreeMembers))
                        {
                            if (iSOItem.ParentId != 0)
                            {
                                // Example: rows (ParentId 5, TypeId 3), (ParentId 5, TypeId 4),
                                // (ParentId 5, TypeId 3) leave one entry, the first row, with
                                // TypeIds "3,4".
                                List<CommonMstData> list = arrayList.Where(p => p.ParentId == iSOItem.ParentId).ToList();

                                if (list != null)
                                {
                                    if (list.Count() == 0)
                                    {
                                        iSOItem.TypeIds = iSOItem.TypeId.ToString();
                                        arrayList.Add(iSOItem);
                                    }
                                    else
                                    {
                                        // The joined list is split on commas, so each type id is
                                        // compared whole. For example, with TypeIds "12", a row
                                        // of type 1 is still appended.
                                        if (!list[0].TypeIds.Split(',').Contains(iSOItem.TypeId.ToString()))
                                            list[0].TypeIds += ',' + iSOItem.TypeId.ToString();
                                    }
                                }
                            }
                            else
                            {
                                // The search covers all kept rows, including those with a nonzero
                                // ParentId, so a ParentId 0 row is dropped when any earlier kept
                                // row shares its TypeId. A kept root row's TypeIds holds only its
                                // own TypeId.
                                List<CommonMstData> list = arrayList.Where(p => p.TypeId == iSOItem.TypeId).ToList();

                                if (list != null)
                                {
                                    if (list.Count() == 0)
                                    {
                                        iSOItem.TypeIds = iSOItem.TypeId.ToString();
                                        arrayList.Add(iSOItem);
                                    }
                                }
                            }
                        }
                        else
                            arrayList.Add(iSOItem);
                    }
                }
            }

            // When productsType has the numeric value 7, the account from GetPDCAccount is
            // appended once after the parsed rows, and only if its BaseData.Id is positive and no
            // row already has that Id. This runs even when the query returned nothing, so the list
            // may hold just that account.
            if (Convert.ToInt32(productsType) == 7)
            {
                PartyMstData pdcData = GetPDCAccount();

                if (pdcData.BaseData.Id > 0)
                {
                    List<CommonMstData> list = arrayList.Where(p => p.Id == pdcData.BaseData.Id).ToList();

                    if (list != null)
                    {
                        if (list.Count() == 0)
                        {
                            arrayList.Add(pdcData.BaseData);
                        }
                    }
                }
            }

            return arrayList;
        }

        /// <summary>
        /// One MstData per type id in list order, then grouping elements chosen by the numeric
        /// productsType. 0 and 10 give GroupId 1; 1, 9, 18 and any unlisted value give GroupId 0; 2
        /// and 11 add a MstData with GroupId 1 before a final one with GroupId 0; 5 and 6 give
        /// IsInventory 0 or 1 with GroupId 0.
        /// </summary>
        private XElement GetInputXElementForTop50Masters(List<int> mstTypeList, int productsType)
        {
            XElement querydoc = new XElement("Mst");

            foreach (int type in mstTypeList)
            {
                XElement mstData = new XElement("MstData");
                mstData.Add(new XAttribute("TypeId", type));
                querydoc.Add(mstData);
            }

            XElement mstDataa = new XElement("MstData");
            
            switch (productsType)
            {
                case 0:
                    mstDataa.Add(new XAttribute("GroupId", 1));
                    break;
                case 10:
                    mstDataa.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    break;
                case 9:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    // Example for productsType 2 and types [3, 4]: <Mst><MstData
                    // TypeId="3"/><MstData TypeId="4"/><MstData GroupId="1"/><MstData
                    // GroupId="0"/></Mst>. The GroupId 1 element comes first because it is added
                    // to querydoc here, while mstDataa is added only after the switch.
                    XElement mstData1 = new XElement("MstData");
                    mstData1.Add(new XAttribute("GroupId", 1));
                    querydoc.Add(mstData1);
                    break;
                case 11:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    XElement mstData2 = new XElement("MstData");
                    mstData2.Add(new XAttribute("GroupId", 1));
                    querydoc.Add(mstData2);
                    break;
                case 5:
                    mstDataa.Add(new XAttribute("IsInventory", 0));

                    if (mstDataa.Attribute("GroupId") == null)
                        mstDataa.Add(new XAttribute("GroupId", 0));

                    break;
                case 6:
                    mstDataa.Add(new XAttribute("IsInventory", 1));

                    if (mstDataa.Attribute("GroupId") == null)
                        mstDataa.Add(new XAttribute("GroupId", 0));

                    break;
                case 18:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    break;
                default:
                    mstDataa.Add(new XAttribute("GroupId", 0));
                    break;
            }

            // The grouping element always goes last and always carries a GroupId attribute.
            querydoc.Add(mstDataa);
            return querydoc;
        }

        /// <summary>
        /// parentId is passed on as a string to one of three loaders chosen by productsType; any
        /// other value, or any exception, returns an empty list.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId mstType, MasterType productsType, string parentId)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();

            try
            {
                if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.MastersByParentId)))
                {
                    arrayList = GetTop50ProductsListBasedOnParentId(Convert.ToInt32(mstType), parentId);
                }
                else if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.ProductsByIsInventoryWithParentId)))
                {
                    arrayList = GetTop50InventoryProductsListBasedOnParentId(Convert.ToInt32(mstType), parentId);
                }
                else if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.MastersByProductTypeId)))
                {
                    arrayList = GetTop50ProductsListBasedOnProductTypeId(Convert.ToInt32(mstType), parentId);
                }
            }
            catch
            {
            }

            return arrayList;
        }

        /// <summary>
        /// Wraps the single type id in a one-element list for the list overload below.
        /// </summary>
        public List<CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId mstType, MasterType productsType, CommonMstData branch)
        {
            List<Int32> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeList, productsType, branch);
        }

        /// <summary>
        /// Guards the branch-scoped query and swallows its failures, returning whatever list was
        /// assigned before the exception, which is the empty one.
        /// </summary>
        public List<CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(List<int> mstTypeList, MasterType productsType, CommonMstData branch)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();

            try
            {
                // A null branch, or a branch Id of zero or below, returns an empty list without a
                // database call.
                if (branch != null && branch.Id > 0)
                    arrayList = GetCommonMstBasedOnBranchResult(mstTypeList, productsType, branch.Id);
            }
            catch
            {
            }

            return arrayList;
        }

        /// <summary>
        /// Branch-scoped counterpart of GetCommonMstResult. The all-masters values and MasterAlias
        /// keep their own procedures, and every other value goes to the branch-based top-50
        /// procedure. Rows map one to one, with none of the account-tree merging or the extra
        /// account.
        /// </summary>
        private List<CommonMstData> GetCommonMstBasedOnBranchResult(List<int> mstTypeList, MasterType productsType, Int64 id)
        {
            List<CommonMstData> arrayList = new List<CommonMstData>();
            string strResult = string.Empty;

            if (productsType.Equals(MasterType.AllMasters) || productsType.Equals(MasterType.AllMasterGroups) || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
            {
                XElement querydoc = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                strResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), querydoc, TransType.GetAllMastersListByGivenTypeIds.ToString());
            }
            else if (productsType.Equals(MasterType.MasterAlias))
            {
                XElement querydoc = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                strResult = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), querydoc, TransType.GetTop50MasterAliasCommonMstDataListBasedOnBranch.ToString());
            }
            else
            {
                XElement querydoc = GetInputXElementForTop50MastersBasedOnBranch(mstTypeList, Convert.ToInt32(productsType), id);
                strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50CmnMstDataBasedOnBranch.ToString(), querydoc, TransType.GetTop50CommonMstDataListBasedOnBranch.ToString());
            }

            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xe = XElement.Parse(strResult);

                if (xe != null && xe.HasElements)
                {
                    foreach (XElement xelem in xe.Elements())
                    {
                        CommonMstData iSOItem = GetCommonMstDataByGivenXElement(xelem);
                        arrayList.Add(iSOItem);
                    }
                }
            }

            return arrayList;
        }

        /// <summary>The screens that name TalleTor's master types: the same look-up through TalleTor's ListHelper.</summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productsType)
        {
            // Each call creates a new TalleTor.Helpers.ListHelper and returns its list directly;
            // only the two arguments are passed on.
            return new TalleTor.Helpers.ListHelper().GetTop50MastersFromDataBase(mstType, productsType);
        }

        public List<CommonMstData> GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId mstType)
        {
            // Same delegation without a MasterType, leaving that choice to the TalleTor overload.
            return new TalleTor.Helpers.ListHelper().GetTop50MastersFromDataBase(mstType);
        }
    }
}
