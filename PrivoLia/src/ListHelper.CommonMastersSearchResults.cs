/*
 * Builds XML search requests for master records, sends each one to dch.GetResultFromDataBase
 * together with a stored-procedure name and a transaction-type string, and returns the resulting
 * XML string or maps it into objects. The main dispatcher switches on the numeric value of
 * MasterType to pick both an XElement builder and a procedure. Other entry points cover
 * branch-wise, class-wise, education and price-list searches. Most request builders share one
 * shape: a root Mst holding a MstData element with the search Name, followed by optional
 * ParentData, BarcodeData and GroupData children. The public list methods parse the returned XML
 * and turn each child element into a CommonMstData-based item or an MstType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// This method is used to get string of Xml which is serached from given list of masters
        /// </summary>
        /// <param name="masterType">Given search type </param>
        /// <param name="mstTypeList">list of given Mst type</param>
        /// <param name="name">string from autocomplete</param>
        /// <param name="parentsId">parent id</param>
        /// <returns>list string</returns>
        private string GetResultFromDBCommonMastersData(MasterType masterType, List<int> mstTypeList, string name, object parentsId)
        {
            // The try block swallows any exception, so the method returns whatever mstList held at
            // that moment, which is the empty string if the database call had not yet assigned it.
            // For example, an empty mstTypeList makes mstTypeList[0] throw in case 5, and the
            // caller gets "".
            string mstList = string.Empty;
            try
            {
                // product_parentId is the parsed form of parentsId and is used by cases 16, 19 and
                // 21 to 24. TryParse leaves it 0 on failure: "42" gives 42, while a List<long>
                // gives its type name from ToString and so yields 0. A null parentsId throws at
                // ToString, before any case runs, so the whole call returns "".
                Int64 product_parentId = 0;
                Int64.TryParse(parentsId.ToString(), out product_parentId);
                // The switch works on the int so that bare numbers (22, 23, 24, 26, 27, 33, 34)
                // can sit beside enum casts. Each procedure and transaction type is passed as the
                // enum member's name, because ToString on an enum returns that name.
                switch (Convert.ToInt32(masterType))
                {
                    // This case and cases 25, 26 and 32 pass the raw parentsId object on rather
                    // than product_parentId. The final flag is false in all of them except case
                    // 32.
                    case (int)MasterType.ProductsByNonSerializedNoWithParentId://3
                        XElement productsMasterSearch = GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId,false);
                        mstList = dch.GetResultFromDataBase(SPName.USP_ProductMstByParentId.ToString(), productsMasterSearch, TransType.GetProductMstListByParentIdInCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsBySerializedNo://4
                        // The whole mstTypeList is passed, so the builder writes one GroupData per
                        // type id. Passing masterType as productsType adds the four serial,
                        // manual, batch and than BarcodeData entries, because this value equals
                        // ProductsBySerializedNo.
                        XElement productsMasterSearch1 = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchBySerializedNos.ToString(), productsMasterSearch1, TransType.GetProductMstListBySerializedNosForCommonMst.ToString());
                        break;
                    case (int)MasterType.ProductsByIsInventory://5
                        // Cases 5 and 6 use the same builder, procedure and transaction type. The
                        // only difference is the final bool, false here and true in case 6.
                        XElement productsMasterSearch2 = this.GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, false);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByIsInvByCmnMst.ToString(), productsMasterSearch2, TransType.GetProductMstListByIsInventoryByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsByIsNonInventory://6
                        XElement productsMasterSearch3 = this.GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, true);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByIsInvByCmnMst.ToString(), productsMasterSearch3, TransType.GetProductMstListByIsInventoryByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.UserWiseBranchesWithoutPrperties://8
                        // This is the only case that reads neither mstTypeList nor parentsId; the
                        // search name is all it forwards.
                        mstList = GetUserWiseBranchesWithoutPropertiesResult(name);
                        break;
                    case (int)MasterType.Top50Unit://9
                        // Cases 9, 10 and 11 are identical apart from masterType. That value
                        // reaches the procedure only through the builder's input element.
                        XElement unitMasterSearch = this.GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(masterType));
                        mstList = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), unitMasterSearch, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.Top50Brand://10
                        XElement brandMasterSearch = this.GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(masterType));
                        mstList = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), brandMasterSearch, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.Top50Category://11
                        XElement categoryMasterSearch = this.GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(masterType));
                        mstList = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), categoryMasterSearch, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.Top50MastersAliasMstType://12
                        // The alias search uses the general builder with every type id in the
                        // list. Because masterType is not 0, 1 or 2 here, the builder ends the
                        // request with the Common GroupId.
                        XElement commonMstAliasSearch = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), commonMstAliasSearch, TransType.GetMasterAliasCommonMstList.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByStaticAndAUBarcodeByCommonMstFormat://13
                        // Case 33 calls the same procedure and transaction type as this case, but
                        // it builds its request from only the first type id through a different
                        // builder.
                        XElement staticAndAUBarcodeMstSearch = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50StaticAndAltBarcodeProdList.ToString(), staticAndAUBarcodeMstSearch, TransType.GetTop50StaticAndAUBarcodeProductsList.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByIsFinishedProductByCommonMstFormat://14
                        // Cases 14 and 15 build the same request with the same builder and send it
                        // to different procedures.
                        XElement isRawMaterialSearch = this.GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsFinishedProdByName.ToString(), isRawMaterialSearch, TransType.GetTop50ProductMstListByIsFinishedProductssByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByIsRawMaterialMstFormat://15
                        XElement isRawMaterialSearch1 = this.GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsRawMaterialsByName.ToString(), isRawMaterialSearch1, TransType.GetTop50ProductMstListByIsRawMaterialsByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByLocationWiseRawMaterials://16
                        // This case receives the parsed product_parentId, so a parentsId that does
                        // not parse is sent as 0.
                        XElement isRawMaterialSearch16 = this.GetXElementForMastersSerachForProductsAndLocationWiseRawMaterials(mstTypeList[0], Convert.ToInt32(masterType), name, product_parentId);
                        mstList = dch.GetResultFromDataBase(SPName.USP_Top50ProduMstByLocationForCmnMst.ToString(), isRawMaterialSearch16, TransType.GetTop50ProductMstListForProductsAndLocationWiseRawMaterialsByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByCode://17
                        XElement isRawMaterialSearch17 = this.GetXElementForMastersSerachForProductsByCode(mstTypeList[0], Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByCodeForCmnMst.ToString(), isRawMaterialSearch17, TransType.GetTop50ProductMstListForProductsByCodeByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.Top50ProductsBasedOnProductType://19
                        // Like case 16, this case passes the parsed parent id rather than the raw
                        // object.
                        XElement productBasedOnProductType = this.GetXElementForMastersSerachByGivenAttributesForParentId(mstTypeList[0], Convert.ToInt32(masterType), product_parentId, name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdBaseOnProdType.ToString(), productBasedOnProductType, TransType.GetTop50ProductsBasedOnProductType.ToString());
                        break;
                    case (int)MasterType.ProductsByNonInventoryWithoutRawMaterials://20
                        XElement productMstSearch20 = this.GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, true);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByIsNonInvWoRawMaterial.ToString(), productMstSearch20, TransType.GetProductMstListByIsNonInventoryWithoutRawMaterials.ToString());
                        break;
                    case (int)MasterType.ProductsListbySectionId://21
                        // Cases 21 to 24 share one builder and the parsed parent id, and they
                        // differ only in procedure and transaction type.
                        XElement sectionProductMstSearch21 = this.GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), product_parentId, name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdListBySection.ToString(), sectionProductMstSearch21, TransType.GetProductListbySectionId.ToString());
                        break;
                    case 22://22
                        XElement sectionProductMstSearch = this.GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), product_parentId, name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_NonRawMaterialProdListBySection.ToString(), sectionProductMstSearch, TransType.GetNonRawMaterialProductsListbySectionId.ToString());
                        break;
                    case 23://23
                        XElement sectionProductMstSearch23 = this.GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), product_parentId, name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdListByCodeWithSection.ToString(), sectionProductMstSearch23, TransType.GetTop50ProductMstListForProductsByCodeWithSectionId.ToString());
                        break;
                    case 24://24
                        XElement nonRawMaterialProdMstSearch = this.GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), product_parentId, name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_NonRawMaterialProdByCodeSection.ToString(), nonRawMaterialProdMstSearch, TransType.GetNonRawMaterialProductsListbyCodeSectionId.ToString());
                        break;
                    case (int)MasterType.ProductsByIsInventoryWithoutRawMaterials://25
                        XElement productsMasterSearch25 = this.GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId,false);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByIsInvWithParentId.ToString(), productsMasterSearch25, TransType.GetProductMstListByIsInventoryWithParentId.ToString());
                        break;
                    case 26://26
                        XElement productsMasterSearch26 = this.GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId,false);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByParentIdByCode.ToString(), productsMasterSearch26, TransType.GetTop50ProductMstListForProductsByParentIdByCodeByCommonMstFormat.ToString());
                        break;
                    case 27://27
                        // Only the first type id and the name are sent; masterType does not take
                        // part in this request.
                        XElement transportationFeeComponentsMasterSearch27 = this.GetXElementForTransporataionFeeComonentsByName(mstTypeList[0], name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_EduMgmtTransportation.ToString(), transportationFeeComponentsMasterSearch27, TransType.GetTransportationFCByName.ToString());
                        break;
                    case (int)MasterType.ProductsBySerializedNosWithParentId://29
                        // The raw parentsId is passed here, so a List<long> becomes one ParentData
                        // element per id in
                        // GetXElementForMastersSerachByGivenAttributesWithParentIds.
                        XElement productsBySerializedNosWithParentId = this.GetXElementForMastersSerachByGivenAttributesWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListBySerNoByParentId.ToString(), productsBySerializedNosWithParentId, TransType.GetProductMstListBySerializedNosByParentIdByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsOfInverntoryORIsNonInventoryByParentId://32
                        XElement productsMasterSearch32 = this.GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId, true);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstLisByParentId.ToString(), productsMasterSearch32, TransType.GetProductMstListOfInverntoryORIsNonInventoryByParentId.ToString());
                        break;
                    case 33:
                        XElement productsBarcodeMstSearch = this.GetXElementForUniqueBarcodeProductsMastersSearchByGivenAttributes(mstTypeList[0], Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50StaticAndAltBarcodeProdList.ToString(), productsBarcodeMstSearch, TransType.GetTop50StaticAndAUBarcodeProductsList.ToString());
                        break;
                    case 34:
                        // parentsId travels unparsed and becomes the text of the PartyId
                        // attribute.
                        XElement productsBasedOnPartyMstSearch = this.GetInputXElementForTop50MastersBasedOnParty(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProductsBasedOnParty.ToString(), productsBasedOnPartyMstSearch, TransType.GetTop50ProductsBasedOnParty.ToString());
                        break;
                    default://7
                        // Every masterType value without its own case ends up here, including the
                        // one the comment labels 7. Such a request goes to the general
                        // common-master procedure with the full type list.
                        XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), commonMstSearch, TransType.GetCommonMstList.ToString());
                        break;
                }
            }
            catch
            {
                
            }
            return mstList;
        }

        /// <summary>
        /// Builds &lt;Mst&gt;&lt;MstData GroupId="0" PartyId=… Name=… TypeId=…/&gt;&lt;/Mst&gt;,
        /// with GroupId always 0 and PartyId taken from the parentsId object's text. Because
        /// XAttribute rejects a null value with ArgumentNullException, a null name or parentsId
        /// throws, and the dispatcher's catch turns that into "".
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnParty(int mstTypeList, int p, string name, object parentsId)
        {
            XElement earns = new XElement("Mst");
            XElement masterData = new XElement("MstData");
            masterData.Add(new XAttribute("GroupId", 0),
                new XAttribute("PartyId", parentsId),
                new XAttribute("Name", name),
                new XAttribute("TypeId", mstTypeList));
            earns.Add(masterData);
            return earns;
        }

        /// <summary>
        /// The request has only TypeId and Name on MstData, with no GroupData or ParentData, so no
        /// group or parent filter is sent.
        /// </summary>
        private XElement GetXElementForTransporataionFeeComonentsByName(int mstType, string name)
        {
            XElement Mst = new XElement("Mst",
                                    new XElement("MstData",
                                                    new XAttribute(
                                                        "TypeId", mstType),
                                                    new XAttribute("Name",
                                                                  name
                                                                 )
                                                )

                                    );
            return Mst;
        }

        /// <summary>
        /// For example, type 3 and name "ab" give &lt;Mst&gt;&lt;MstData TypeId="3" Name="ab"
        /// /&gt;&lt;/Mst&gt;, with nothing else added.
        /// </summary>
        private XElement GetXElementForMastersSerachForProductsByCode(int mstType, int productsType, string name)
        {
            XElement Mst = new XElement("Mst",
                                    new XElement("MstData",
                                                    new XAttribute("TypeId", mstType),
                                                    new XAttribute("Name",
                                                                  name
                                                                 )
                                                )

                                    );
            return Mst;
        }

        /// <summary>
        /// This method has no try/catch, so exceptions from the builder or the database call reach
        /// the caller. The alias case and the default build the same branch-wise request and call
        /// the same procedure, so the two differ only in the masterType value handed to the
        /// builder.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchWise(MasterType masterType, List<int> mstTypeList, string name, long parentId, long branchId)
        {
            string mstList = string.Empty;
            switch (Convert.ToInt32(masterType))
            {
                case (int)MasterType.Top50MastersAliasMstType://12
                    XElement commonMstAliasSearch = this.GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(masterType), name, branchId);
                    mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), commonMstAliasSearch, TransType.GetCommonMstListForBranchWise.ToString());
                    break;
                default://7
                    XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(masterType), name, branchId);
                    mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), commonMstSearch, TransType.GetCommonMstListForBranchWise.ToString());
                    break;
            }
            return mstList;
        }

        /// <summary>
        /// Both enums are converted to int, and the branch, class and academic-year ids go into the
        /// request. The procedure is USP_EduMgmtStudents, shared with the branch-only method below;
        /// the transaction-type string is what tells the two apart.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchAndClassWiseForEducation(MstTypeId mstTypeList, MasterType masterType, string name, long branchId, long classId, long academicYearId)
        {
            string mstList = string.Empty;            
            XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributesForBranchAndClassWiseForEducation(Convert.ToInt32(mstTypeList), Convert.ToInt32(masterType), name, branchId, classId, academicYearId);
            mstList = dch.GetResultFromDataBase(SPName.USP_EduMgmtStudents.ToString(), commonMstSearch, TransType.GetCommonMstListForBranchAndClassWise.ToString());

            return mstList;
        }

        /// <summary>
        /// This is the branch-only variant of the education search. It uses the same procedure as
        /// the class-wise method but the branch-wise transaction type.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchWiseForEducation(MstTypeId mstTypeList, MasterType masterType, string name, long branchId)
        {
            string mstList = string.Empty;
            XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributesForBranchWiseForEducation(Convert.ToInt32(mstTypeList), Convert.ToInt32(masterType), name, branchId);
            mstList = dch.GetResultFromDataBase(SPName.USP_EduMgmtStudents.ToString(), commonMstSearch, TransType.GetCommonMstListForBranchWise.ToString());
            return mstList;
        }

        /// <summary>
        /// Cases 30 and 31 build the same price-list request. The procedure is then chosen by
        /// whether parentIdList holds any ids. Any other masterType returns "" without calling the
        /// database.
        /// </summary>
        private string GetProductResultFromDBCommonMastersDataByPriceList(MasterType masterType,int mstType, string name, long priceListId,List<long> parentIdList)
        {
            string mstList = string.Empty;
            switch (Convert.ToInt32(masterType))
            {
                case 30://30
                    XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributesForPriceListWise(mstType, Convert.ToInt32(masterType), name, priceListId, parentIdList);
                    // For example, a parentIdList of {7} selects the parent-id procedure, while a
                    // null or empty list selects the plain price-list one.
                    if (parentIdList != null && parentIdList.Count > 0)
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByParentIdByPriceList.ToString(), commonMstSearch, TransType.GetProductListByParentIdAndPriceListId.ToString());
                    else
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByPriceList.ToString(), commonMstSearch, TransType.GetProductListByPriceListId.ToString());
                    break;
                case 31:
                    XElement commonMstSearchForSalesInvoice = this.GetXElementForMastersSerachByGivenAttributesForPriceListWise(mstType, Convert.ToInt32(masterType), name, priceListId, parentIdList);
                    // The serial-number cases follow the same rule as case 30, and the transaction
                    // types reuse the serialized-number names from the main dispatcher.
                    if (parentIdList != null && parentIdList.Count > 0)
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_SerialNOProdMstByParentIdByPriceList.ToString(), commonMstSearchForSalesInvoice, TransType.GetProductMstListBySerializedNosByParentIdByCommonMstFormat.ToString());
                    else
                        mstList = dch.GetResultFromDataBase(SPName.USP_IC_SerialNoProdMstByPriceList.ToString(), commonMstSearchForSalesInvoice, TransType.GetProductMstListBySerializedNosForCommonMst.ToString());
                    break;
                default:
                    
                    break;
            }
            return mstList;
        }

        /// <summary>
        /// This overload wraps a single MstTypeId in a one-item list and delegates to the list
        /// overload.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormat(MstTypeId mstType, MasterType productsType, string name)
        {
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInItemMstDataFormat(mstTypeList, productsType, name);
        }

        /// <summary>
        /// The common-master procedure is used whatever productsType is; productsType only shapes
        /// the request's BarcodeData and GroupData. A null or empty result gives an empty list.
        /// Malformed XML makes XElement.Parse throw, and nothing here catches it.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormat(List<int> mstTypeList, MasterType productsType, string name)
        {
            List<ItemMstData> mstDataLst = new List<ItemMstData>();
            XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            string commonMstSearchResult = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), commonMstSearch, TransType.GetCommonMstList.ToString());
            if (!string.IsNullOrEmpty(commonMstSearchResult))
            {
                XElement commonMstSearchResultXml = XElement.Parse(commonMstSearchResult);
                if (commonMstSearchResultXml != null && commonMstSearchResultXml.HasElements)
                {
                    ItemMstData itemMstData;
                    // Elements() yields only the direct children of the root, so each row maps to
                    // one ItemMstData and any nested grandchildren are not visited.
                    foreach (XElement mstXele in commonMstSearchResultXml.Elements())
                    {
                        itemMstData = new ItemMstData();
                        itemMstData.BaseData = this.GetCommonMstDataByGivenXElement(mstXele);
                        mstDataLst.Add(itemMstData);
                    }
                }
            }
            return mstDataLst;
        }
        /// <summary>
        /// This overload also wraps one MstTypeId in a one-item list before delegating.
        /// </summary>
        public List<MstType> GetCommonMasterListInMstTypeDataFormat(MstTypeId mstType, MasterType productsType, string name)
        {
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInMstTypeDataFormat(mstTypeList, productsType, name);
        }

        /// <summary>
        /// It follows the same request and parse path as the ItemMstData version, but each row is
        /// mapped by GetGroupItemMstData into an MstType.
        /// </summary>
        public List<MstType> GetCommonMasterListInMstTypeDataFormat(List<int> mstTypeList, MasterType productsType, string name)
        {
            List<MstType> mstDataLst = new List<MstType>();
            XElement commonMstSearch = this.GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            string commonMstSearchResult = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), commonMstSearch, TransType.GetCommonMstList.ToString());
            if (!string.IsNullOrEmpty(commonMstSearchResult))
            {
                XElement commonMstSearchResultXml = XElement.Parse(commonMstSearchResult);
                if (commonMstSearchResultXml != null && commonMstSearchResultXml.HasElements)
                {
                    MstType mstData;
                    foreach (XElement mstXele in commonMstSearchResultXml.Elements())
                    {
                        mstData = this.GetGroupItemMstData(mstXele);
                        mstDataLst.Add(mstData);
                    }
                }
            }
            return mstDataLst;
        }

        /// <summary>
        /// Each attribute is copied only when present; an absent one leaves the property as the new
        /// object holds it. Numeric attributes go through Convert, so text such as "x" in MstId
        /// throws FormatException to the caller.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenXElement(XElement mstXEle)
        {
            CommonMstData baseMst = new CommonMstData();
            if (mstXEle.Attribute("MstId") != null)
                baseMst.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            if (mstXEle.Attribute("Name") != null)
                baseMst.Name = mstXEle.Attribute("Name").Value;
            if (mstXEle.Attribute("TypeId") != null)
                baseMst.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
            if (mstXEle.Attribute("TypeName") != null)
                baseMst.TypeName = mstXEle.Attribute("TypeName").Value;
            if (mstXEle.Attribute("ParentId") != null)
                baseMst.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            if (mstXEle.Attribute("Code") != null)
                baseMst.Code = mstXEle.Attribute("Code").Value;
            if (mstXEle.Attribute("Description") != null)
                baseMst.Description = mstXEle.Attribute("Description").Value;
            if (mstXEle.Attribute("Inactive") != null)
                baseMst.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
                baseMst.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("VoucherSeriesText") != null)
            {
                baseMst.VoucherSeriesText = mstXEle.Attribute("VoucherSeriesText").Value;
            }
            // When GroupId is 0, a Group is attached whose Id is the row's ParentId. For example,
            // GroupId="0", ParentId="15" and GroupName="Raw" give Group {Id 15, Name "Raw"}.
            // Without GroupName, the name keeps MstType's initial value.
            if (baseMst.GroupId == 0)
            {
                MstType mstType = new MstType();
                mstType.Id = baseMst.ParentId;
                if (mstXEle.Attribute("GroupName") != null)
                    mstType.Name = mstXEle.Attribute("GroupName").Value;
                baseMst.Group = mstType;
            }
            return baseMst;
        }

        /// <summary>
        /// Children are added in this order: MstData with Name, then ParentData entries, then
        /// BarcodeData when productsType is the serialized parent search, then the GroupData
        /// elements. The first parameter becomes the TypeId on the final GroupData.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesWithParentIds(int mstType, int productsType, string name, object parentIds)
        {
            XElement Mst = new XElement("Mst");

            Mst.Add(new XElement("MstData", new XAttribute("Name", name)));

            // The "as" cast succeeds only for a List<long>. For example, {5, 9} gives two
            // ParentData elements with ParentId 5 and 9. An empty list falls to the else branch.
            List<Int64> longParentIds = parentIds as List<long>;
            Int64 parentId;
            if (longParentIds != null && longParentIds.Count() > 0)
            {
                foreach (Int64 pId in longParentIds)
                {
                    parentId = pId;
                    XElement xParent = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    Mst.Add(xParent);
                }
            }
            else
            {
                // In the else branch the object's text is parsed, so 12 or "12" gives ParentId 12.
                // A List<int> or an empty List<long> yields its type name from ToString, which
                // fails to parse and leaves 0. A null parentIds throws at ToString.
                parentId = 0;
                Int64.TryParse(parentIds.ToString(), out parentId);
                XElement xParent = new XElement("ParentData", new XAttribute("ParentId", parentId));
                Mst.Add(xParent);
            }

            // The four barcode kinds, serial, manual, batch and "than", are added only for the
            // serialized parent search.
            if (Convert.ToInt32(MasterType.ProductsBySerializedNosWithParentId) == productsType)
            {

                XElement sBarcodeTypeId = new XElement("BarcodeData");
                sBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement mBarcodeTypeId = new XElement("BarcodeData");
                mBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));


                XElement bBarcodeTypeId = new XElement("BarcodeData");
                bBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));


                XElement thBarcodeTypeId = new XElement("BarcodeData");
                thBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));

                Mst.Add(sBarcodeTypeId, mBarcodeTypeId, bBarcodeTypeId, thBarcodeTypeId);
            }

            // This GroupData carries both TypeId and a GroupId chosen from productsType: 0 gives
            // Inventory, 1 gives NonInventory, 2 is described below, and any other value gives
            // Common.
            XElement xMstGroup = new XElement("GroupData");
            xMstGroup.Add(new XAttribute("TypeId", mstType));
            switch (productsType)// Inevntory and Non-Inventory products
            {
                case 0://Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.Inventory));
                    break;
                case 1://Non-Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.NonInventory));
                    break;
                // With productsType 2, a GroupData holding only the Inventory GroupId is added
                // first. The TypeId plus NonInventory element follows it when Mst.Add runs after
                // the switch.
                case 2://Both Inventory and Non-Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.NonInventory));
                    XElement xMstGroup1 = new XElement("GroupData");
                    xMstGroup1.Add(new XAttribute("GroupId", (int)GroupTypeId.Inventory));
                    Mst.Add(xMstGroup1);
                    break;
                default:
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.Common));
                    break;
            }
            Mst.Add(xMstGroup);

            return Mst;
        }

        /// <summary>
        /// The layout is MstData with Name, then one GroupData per type id, then any BarcodeData,
        /// then a final GroupData with GroupId but no TypeId. For example, {3, 5} gives GroupData
        /// TypeId="3" and GroupData TypeId="5". An empty list adds no type elements.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributes(List<int> mstType, int productsType, string name)
        {
            XElement Mst = new XElement("Mst");

            Mst.Add(new XElement("MstData", new XAttribute("Name", name)));

            XElement xMstGroup;
            foreach (Int32 i in mstType)
            {
                xMstGroup = new XElement("GroupData");
                xMstGroup.Add(new XAttribute("TypeId", i));
                Mst.Add(xMstGroup);
            }
            // Only a productsType equal to ProductsBySerializedNo adds the four serial, manual,
            // batch and than barcode filters, in that order.
            if (Convert.ToInt32(MasterType.ProductsBySerializedNo) == productsType)
            {
                XElement sBarcodeTypeId = new XElement("BarcodeData");
                sBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement mBarcodeTypeId = new XElement("BarcodeData");
                mBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));


                XElement bBarcodeTypeId = new XElement("BarcodeData");
                bBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));


                XElement thBarcodeTypeId = new XElement("BarcodeData");
                thBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));

                Mst.Add(sBarcodeTypeId, mBarcodeTypeId, bBarcodeTypeId, thBarcodeTypeId);
            }
            // This check is separate from the serialized one. Here ProductsByStaticAndAUBarcodes
            // adds the static and alternative-unit barcode filters.
            if (Convert.ToInt32(MasterType.ProductsByStaticAndAUBarcodes) == productsType)
            {
                XElement sBarcodeTypeId = new XElement("BarcodeData");
                sBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.StaticBarcodeProduct)));

                XElement mBarcodeTypeId = new XElement("BarcodeData");
                mBarcodeTypeId.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.AlternativeUnitBarcodeProduct)));

                Mst.Add(sBarcodeTypeId, mBarcodeTypeId);
            }
            // The xMstGroup variable is reused for the closing group element. With productsType 2,
            // an extra Inventory GroupData is added before this NonInventory one, so the request
            // carries both GroupIds.
            xMstGroup = new XElement("GroupData");
            switch (productsType)// Inevntory and Non-Inventory products
            {
                case 0://Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.Inventory));
                    break;
                case 1://Non-Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.NonInventory));
                    break;
                case 2://Both Inventory and Non-Inventory
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.NonInventory));
                    XElement xMstGroup1 = new XElement("GroupData");
                    xMstGroup1.Add(new XAttribute("GroupId", (int)GroupTypeId.Inventory));
                    Mst.Add(xMstGroup1);
                    break;
                default:
                    xMstGroup.Add(new XAttribute("GroupId", (int)GroupTypeId.Common));
                    break;
            }
            Mst.Add(xMstGroup);
            return Mst;
        }
    }
}
