/*
 * Turns master-data lookups into lists for pick lists: each public method builds a small
 * `<Mst><MstData .../></Mst>` input element, sends it through `dch.GetResultFromDataBase` with a
 * stored procedure name and a transaction type name, then parses the returned XML and maps each
 * child element to a `CommonMstData` with `GetCommonMstDataByGivenXElement`. The private
 * `GetResultFrom...` methods choose the procedure, transaction type and input builder from the
 * `MasterType` value. Two account list methods then append the record from `GetPDCAccount` when
 * the query did not return it. An empty result string gives an empty list and never a null one.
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
        /// <summary>
        /// Fetches rows by parent id and returns one `CommonMstData` per child element of the
        /// returned XML root. The list that is returned is built from the
        /// `USP_ProductMstByParentId` call made with the
        /// `GetAllProductMstListByParentIdInCommonMstFormat` transaction type. `XElement.Parse` is
        /// not guarded here, so a non-empty result that is not well-formed XML throws out of this
        /// method.
        /// </summary>
        public List<CommonMstData> GetAllCommonMasterListByParentIdInCommonMstDataFormat(List<int> mstTypeList, MasterType productsType, string name, object parentId)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;

            inputResult = GetResultFromDBCommonMastersData(productsType, mstTypeList, name, parentId);

            // With exactly one type id, this builds input through the single-id overload of
            // `GetXElementForProductsWithParentIds`. With any other count it uses the list
            // overload.
            XElement inputElements = GetXelementForGivenInput(mstTypeList, Convert.ToInt32(productsType), name, parentId, false);
            inputResult = dch.GetResultFromDataBase(SPName.USP_ProductMstByParentId.ToString(), inputElements, TransType.GetAllProductMstListByParentIdInCommonMstFormat.ToString());

            // An empty or null result means no rows and leaves the list empty. Only the direct
            // children of the root become entries; nested elements are left to
            // `GetCommonMstDataByGivenXElement`.
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Dispatches on `productsType` through `GetResultFromDBCommonMastersData` and maps each
        /// returned row. For account lists it may also append the PDC account, and that step
        /// follows the same `%` wildcard rules as the name search.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormat(List<int> mstTypeList, MasterType productsType, string name, long parentId)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;
            // The helper swallows every exception and returns an empty string in that case, so a
            // failed lookup gives an empty list here rather than an error.
            inputResult = GetResultFromDBCommonMastersData(productsType, mstTypeList, name, parentId);
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            // The PDC account is added only for `MasterType.Accounts` and only when fewer than 50
            // rows came back. A result of 50 or more is left as it is.
            if (Convert.ToInt32(productsType) == (int)MasterType.Accounts)
            {
                if (listAllAccPartyData != null && listAllAccPartyData.Count < 50)
                {
                    // Exceptions from `GetPDCAccount` or from the name checks are caught and
                    // ignored. In that case the list is returned with only the database rows. A
                    // null `name` reaches `name.StartsWith` and ends up here too.
                    try
                    {
                        PartyMstData pdcAccount = GetPDCAccount();
                        if (pdcAccount != null && pdcAccount.BaseData.Id > 0)
                        {
                            string tmpName = name;
                            // Matching is by `Id`, so the PDC account is not added a second time
                            // if the query already returned it.
                            List<CommonMstData> tmpDataList = listAllAccPartyData.Where(x => x.Id.Equals(pdcAccount.BaseData.Id)).ToList();
                            if (tmpDataList != null && tmpDataList.Count == 0)
                            {
                                // `%x%` means contains. `%x` means ends with, and `x%` means
                                // starts with. Any other name, such as `abc` or a lone `%`, adds
                                // the account without a name check. Example: `name` `%cash%`
                                // becomes `tmpName` `cash`, and an account named `PDC Cash
                                // Account` matches because both sides are lowercased.
                                if (name.StartsWith("%") && name.EndsWith("%") && name.Length > 2)
                                {
                                    // The first `Remove` drops the leading `%`, and the second
                                    // drops the trailing `%` from the shortened string. The
                                    // `Length > 2` test keeps at least one character between them.
                                    tmpName = tmpName.Remove(0, 1);
                                    tmpName = tmpName.Remove(tmpName.Length - 1, 1);
                                    if (pdcAccount.BaseData.Name.ToLower().Contains(tmpName.ToLower()))
                                        listAllAccPartyData.Add(pdcAccount.BaseData);
                                }
                                else if (name.StartsWith("%") && name.Length > 1)
                                {
                                    // Only the leading `%` is stripped. Example: `%bank` becomes
                                    // `bank`, and the check becomes `EndsWith("bank")` on the
                                    // lowercased account name.
                                    tmpName = tmpName.Remove(0, 1);
                                    if (pdcAccount.BaseData.Name.ToLower().EndsWith(tmpName.ToLower()))
                                        listAllAccPartyData.Add(pdcAccount.BaseData);
                                }
                                else if (name.EndsWith("%") && name.Length > 1)
                                {
                                    // Only the trailing `%` is stripped. Example: `pdc%` becomes
                                    // `pdc`, and the check becomes `StartsWith("pdc")`.
                                    tmpName = tmpName.Remove(tmpName.Length - 1, 1);
                                    if (pdcAccount.BaseData.Name.ToLower().StartsWith(tmpName.ToLower()))
                                        listAllAccPartyData.Add(pdcAccount.BaseData);
                                }
                                else
                                    listAllAccPartyData.Add(pdcAccount.BaseData);
                            }
                        }
                    }
                    catch  { }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Price-list lookup that supports only `ProductsWithPrice` and `ProductsWithSerialNumber`.
        /// Any other `productsType` gets an empty string from the helper, so this method returns an
        /// empty list.
        /// </summary>
        public List<CommonMstData> GetProductCommonMasterListInCommonMstDataFormatByPriceList(int mstType, MasterType productsType, string name, long priceListId, List<long> parentIdList)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;
            // `parentIdList` both goes into the input XML and chooses between the by-parent and
            // all-products procedures. See `GetProductResultFromDBCommonMastersDataByPriceList`.
            inputResult = GetProductResultFromDBCommonMastersDataByPriceList(productsType, mstType, name, priceListId, parentIdList);
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Branch-scoped version of the common master lookup. For accounts it appends the PDC
        /// account whenever that account has a positive `Id` and is not already present. Unlike
        /// `GetCommonMasterListInCommonMstDataFormat`, it has no name filter, no 50-row limit and
        /// no `try`, so an exception from `GetPDCAccount` reaches the caller.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchWise(List<int> mstTypeList, MasterType productsType, string name, long parentId,long branchId)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;
            inputResult = GetResultFromDBCommonMastersDataForBranchWise(productsType, mstTypeList, name, parentId,branchId);
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            // The same `Id` match as in the non-branch method guards against a duplicate entry.
            if (Convert.ToInt32(productsType) == (int)MasterType.Accounts)
            {
                PartyMstData pdcAccount = GetPDCAccount();
                if (pdcAccount.BaseData.Id > 0)
                {
                    List<CommonMstData> tmpDataList = listAllAccPartyData.Where(x => x.Id.Equals(pdcAccount.BaseData.Id)).ToList();
                    if (tmpDataList != null && tmpDataList.Count == 0)
                    {
                        listAllAccPartyData.Add(pdcAccount.BaseData);
                    }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Education student lookup filtered by branch, class and academic year. It goes through
        /// `GetResultFromDBCommonMastersDataForBranchAndClassWiseForEducation` and maps rows like
        /// the other list methods.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchAndClassWiseForEducation(MstTypeId mstTypeList, MasterType productsType, string name,long branchId,long classId,long academicYearId)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;
            // The argument order here is the enum type id first and then `productsType`, matching
            // the helper's signature.
            inputResult = GetResultFromDBCommonMastersDataForBranchAndClassWiseForEducation(mstTypeList, productsType, name, branchId,classId,academicYearId);
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Education student lookup filtered only by branch. It uses the same student procedure as
        /// the class-wise method with a different transaction type.
        /// </summary>
        public List<CommonMstData> GetCommonMasterListInCommonMstDataFormatForBranchWiseForEducation(MstTypeId mstTypeList, MasterType productsType, string name, long branchId)
        {
            List<CommonMstData> listAllAccPartyData = new List<CommonMstData>();
            string inputResult = string.Empty;
            inputResult = GetResultFromDBCommonMastersDataForBranchWiseForEducation(mstTypeList, productsType, name, branchId);
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement outPut = XElement.Parse(inputResult);
                if (outPut != null && outPut.HasElements)
                {
                    foreach (var item in outPut.Elements())
                    {
                        CommonMstData partyMstData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(partyMstData);
                    }
                }
            }
            return listAllAccPartyData;
        }

        /// <summary>
        /// Maps a `MasterType` to an input builder, a stored procedure and a transaction type, and
        /// returns the raw XML string. Exceptions are swallowed, and `string.Empty` is returned in
        /// their place. This includes a null `parentsId`, an empty `mstTypeList` in the cases that
        /// read `[0]`, and a null `name` passed to an `XAttribute`.
        /// </summary>
        private string GetResultFromDBCommonMastersData(MasterType masterType, List<int> mstTypeList, string name, object parentsId)
        {
            string inputResult = string.Empty;
            try
            {
                // The parent id is normalised once for the cases that need a number.
                // `parentsId.ToString()` must parse as a `long`, otherwise `parsedParentId` stays
                // 0. Example: `15L` gives 15, and `"abc"` gives 0.
                long parsedParentId = 0;
                long.TryParse(parentsId.ToString(), out parsedParentId);
                // Switching on the int value keeps the comparisons against `(int)MasterType.X`
                // constants. Any value not listed falls to `default`.
                switch (Convert.ToInt32(masterType))
                {
                    case (int)MasterType.ProductsWithParentId:
                        // Uses `parentsId` as passed, not the parsed value, through the builder
                        // that picks the single-id or list overload.
                        XElement inputElements = GetXelementForGivenInput(mstTypeList, Convert.ToInt32(masterType), name, parentsId, false);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_ProductMstByParentId.ToString(), inputElements, TransType.GetProductMstListByParentIdInCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.SerializedProducts:
                        // This case and `ProductAlias`, `DualUniqueBarcodeProducts` and `default`
                        // use the same builder with the full type list. They differ only in the
                        // procedure and transaction type.
                        inputElements = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_ProductMstSearchBySerializedNos.ToString(), inputElements, TransType.GetProductMstListBySerializedNosForCommonMst.ToString());
                        break;
                    case (int)MasterType.Products_WithOut_IsInventory:
                        // Only the first type id is used. The two `IsInventory` cases share one
                        // procedure and transaction type and differ only in the boolean passed to
                        // the builder: false here, true below.
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, false);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByIsInvByCmnMst.ToString(), inputElements, TransType.GetProductMstListByIsInventoryByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.Products_With_IsInventory:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, true);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByIsInvByCmnMst.ToString(), inputElements, TransType.GetProductMstListByIsInventoryByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.BranchWithOutProperties:
                        // Branches come from `GetUserWiseBranchesWithoutPropertiesResult` and are
                        // filtered by `name` only. No input XML is built, and `mstTypeList` and
                        // `parentsId` are not read.
                        inputResult = GetUserWiseBranchesWithoutPropertiesResult(name);
                        break;
                    case (int)MasterType.AccountsWithHeadTypes:
                        // The three `AccountsWithHeadTypes` cases send the same procedure and
                        // transaction type. Only the `masterType` value placed in the input
                        // differs. `name` is not part of this input.
                        inputElements = GetInputXElementForTop50Masters(mstTypeList,Convert.ToInt32(masterType));
                        inputResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), inputElements, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.AccountsWithHeadTypesWithoutBalance:
                        inputElements = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(masterType));
                        inputResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), inputElements, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.AccountsWithHeadTypesWithoutCashBank:
                        inputElements = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(masterType));
                        inputResult = dch.GetResultFromDataBase(SPName.USP_AccMstListByGivenTypeIds.ToString(), inputElements, TransType.GetAllMastersListByGivenTypeIds.ToString());
                        break;
                    case (int)MasterType.ProductAlias:
                        inputElements = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_Top50MasterAliasCommonMst.ToString(), inputElements, TransType.GetMasterAliasCommonMstList.ToString());
                        break;
                    case (int)MasterType.DualUniqueBarcodeProducts:
                        inputElements = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50StaticAndAltBarcodeProdList.ToString(), inputElements, TransType.GetTop50StaticAndAUBarcodeProductsList.ToString());
                        break;
                    case (int)MasterType.ProductsIsFinishedByName:
                        // The finished-product and raw-material cases share one builder and are
                        // told apart only by the procedure each calls.
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsFinishedProdByName.ToString(), inputElements, TransType.GetTop50ProductMstListByIsFinishedProductssByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsIsRawMaterialByName:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByIsRawMaterialsByName.ToString(), inputElements, TransType.GetTop50ProductMstListByIsRawMaterialsByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsAndLocationWistRawMaterialByName:
                        // The parsed numeric parent id is sent as the extra filter. A non-numeric
                        // `parentsId` sends 0.
                        inputElements = GetXElementForMastersSerachForProductsAndLocationWiseRawMaterials(mstTypeList[0], Convert.ToInt32(masterType), name, parsedParentId);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_Top50ProduMstByLocationForCmnMst.ToString(), inputElements, TransType.GetTop50ProductMstListForProductsAndLocationWiseRawMaterialsByNameByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsByCode:
                        inputElements = GetXElementForMastersSerachForProductsByCode(mstTypeList[0], Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstByCodeForCmnMst.ToString(), inputElements, TransType.GetTop50ProductMstListForProductsByCodeByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProductsByParentId:
                        // Same parsed-id rule as above. Note the argument order: the id comes
                        // before `name`.
                        inputElements = GetXElementForMastersSerachByGivenAttributesForParentId(mstTypeList[0], Convert.ToInt32(masterType), parsedParentId, name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdBaseOnProdType.ToString(), inputElements, TransType.GetTop50ProductsBasedOnProductType.ToString());
                        break;
                    case (int)MasterType.ProductsWithOutInvRawmaterials:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsInventory(mstTypeList[0], Convert.ToInt32(masterType), name, true);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByIsNonInvWoRawMaterial.ToString(), inputElements, TransType.GetProductMstListByIsNonInventoryWithoutRawMaterials.ToString());
                        break;
                    case (int)MasterType.ProductMaterial_ByCode:
                        // The four section cases that follow all share this builder with the
                        // parsed id. Each calls its own procedure.
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), parsedParentId, name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdListBySection.ToString(), inputElements, TransType.GetProductListbySectionId.ToString());
                        break;
                    case (int)MasterType.NonProductMaterial_ByCode:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), parsedParentId, name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_NonRawMaterialProdListBySection.ToString(), inputElements, TransType.GetNonRawMaterialProductsListbySectionId.ToString());
                        break;
                    case (int)MasterType.Top50ProductMaterial_ByCode:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), parsedParentId, name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdListByCodeWithSection.ToString(), inputElements, TransType.GetTop50ProductMstListForProductsByCodeWithSectionId.ToString());
                        break;
                    case (int)MasterType.Top50NonProductMaterial_ByCode:
                        inputElements = GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(mstTypeList[0], Convert.ToInt32(masterType), parsedParentId, name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_NonRawMaterialProdByCodeSection.ToString(), inputElements, TransType.GetNonRawMaterialProductsListbyCodeSectionId.ToString());
                        break;
                    case (int)MasterType.ProductsByIsInventoryWithParentsId:
                        // These parent-id cases pass the raw `parentsId` object rather than
                        // `parsedParentId`. The builder's final flag is false here and true for
                        // `ProdListByParentIdIInvORIsNonInv`.
                        inputElements = GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId, false);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByIsInvWithParentId.ToString(), inputElements, TransType.GetProductMstListByIsInventoryWithParentId.ToString());
                        break;
                    case (int)MasterType.Top50ProductsByParentIdByCode:
                        inputElements = GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId, false);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdMstListByParentIdByCode.ToString(), inputElements, TransType.GetTop50ProductMstListForProductsByParentIdByCodeByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.TransportationComponents:
                        // This uses the fee-component builder, which sends only the first type id
                        // and `name`, to the transportation procedure.
                        inputElements=GetXElementForTransporataionFeeComonentsByName(mstTypeList[0], name);
                        inputResult=dch.GetResultFromDataBase(SPName.USP_EduMgmtTransportation.ToString(),inputElements,TransType.GetTransportationFCByName.ToString());
                        break;
                    case (int)MasterType.SerializedProductsWithParentIds:
                        inputElements = GetXElementForMastersSerachByGivenAttributesWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListBySerNoByParentId.ToString(), inputElements, TransType.GetProductMstListBySerializedNosByParentIdByCommonMstFormat.ToString());
                        break;
                    case (int)MasterType.ProdListByParentIdIInvORIsNonInv:
                        inputElements = GetXElementForProductsWithParentIds(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId, true);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstLisByParentId.ToString(), inputElements, TransType.GetProductMstListOfInverntoryORIsNonInventoryByParentId.ToString());
                        break;
                    case (int)MasterType.Top50ProductMaterialWthBatch_ByCode:
                        // This case reaches the same procedure and transaction type as
                        // `DualUniqueBarcodeProducts`, but its input comes from the unique-barcode
                        // builder with only the first type id.
                        inputElements = GetXElementForUniqueBarcodeProductsMastersSearchByGivenAttributes(mstTypeList[0], Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50StaticAndAltBarcodeProdList.ToString(), inputElements, TransType.GetTop50StaticAndAUBarcodeProductsList.ToString());
                        break;
                    case (int)MasterType.Top50ProductsBasedOnParty:
                        // The raw `parentsId` goes into a `PartyId` attribute. See
                        // `GetInputXElementForTop50MastersBasedOnParty`.
                        inputElements = GetInputXElementForTop50MastersBasedOnParty(mstTypeList[0], Convert.ToInt32(masterType), name, parentsId);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProductsBasedOnParty.ToString(), inputElements, TransType.GetTop50ProductsBasedOnParty.ToString());
                        break;
                    default:
                        // Any master type not listed above, including `MasterType.Accounts`, is
                        // searched through the generic common master list procedure with the whole
                        // type list.
                        inputElements = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(masterType), name);
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), inputElements, TransType.GetCommonMstList.ToString());
                        break;
                }
            }
            catch { }
            return inputResult;
        }

        /// <summary>
        /// Chooses the overload of `GetXElementForProductsWithParentIds` by list size. Exactly one
        /// id uses the single-int overload. Zero ids, more than one, or a null list go to the list
        /// overload. The final flag sent is always false.
        /// </summary>
        private XElement GetXelementForGivenInput(List<int> mstTypelist, int productsType, string name, object parentId,bool isInventory)
        {
            if (mstTypelist != null && mstTypelist.Count == 1)
            {
                XElement inputElements = GetXElementForProductsWithParentIds(mstTypelist[0], productsType, name, parentId, false);
                return inputElements;
            }
            else
            {
                XElement inputElements = GetXElementForProductsWithParentIds(mstTypelist, productsType, name, parentId, false);
                return inputElements;
            }
        }

        /// <summary>
        /// Builds `&lt;Mst&gt;&lt;MstData GroupId="0" PartyId=".." Name=".."
        /// TypeId=".."/&gt;&lt;/Mst&gt;`. `GroupId` is fixed at 0. `XAttribute` throws on a null
        /// value, so a null `name` or `parentsId` fails here, and the caller's `catch` absorbs it.
        /// </summary>
        private XElement GetInputXElementForTop50MastersBasedOnParty(int mstTypeList, int p, string name, object parentsId)
        {
            XElement mstXElement=new XElement("Mst");
            XElement mstDataXelemenet=new XElement("MstData");
            mstDataXelemenet.Add(new XAttribute("GroupId",0),
                                  new XAttribute("PartyId",parentsId),
                                  new XAttribute("Name",name),
                                  new XAttribute("TypeId",mstTypeList));
            mstXElement.Add(mstDataXelemenet);
            return mstXElement;
        }

        /// <summary>
        /// Builds `&lt;Mst&gt;&lt;MstData TypeId=".." Name=".."/&gt;&lt;/Mst&gt;` for the
        /// transportation fee component search.
        /// </summary>
        private XElement GetXElementForTransporataionFeeComonentsByName(int mstType, string name)
        {
            XElement inputElement=new XElement("Mst",
                new XElement("MstData",
                    new XAttribute("TypeId",mstType),
                    new XAttribute("Name",name)
                    ));
            return inputElement;
        }

        /// <summary>
        /// Produces the same two-attribute shape as the fee component builder: `TypeId` and `Name`.
        /// The `productsType` argument is not written into the element.
        /// </summary>
        private XElement GetXElementForMastersSerachForProductsByCode(int mstType, int productsType, string name)
        {
            XElement inputElement = new XElement("Mst",
                        new XElement("MstData",
                            new XAttribute("TypeId", mstType),
                            new XAttribute("Name", name)
                            ));
            return inputElement;
        }

        /// <summary>
        /// Every master type, including `ROG_VSAllBranches`, sends the same builder output to the
        /// same branch-wise procedure and transaction type. `parentId` is accepted but not
        /// forwarded. Unlike `GetResultFromDBCommonMastersData`, there is no `try` here, so
        /// database or builder exceptions reach the caller.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchWise(MasterType masterType, List<int> mstTypeList, string name,long parentId,long branchId)
        {
            string inputResult = string.Empty;
            switch (Convert.ToInt32(masterType))
            {
                case (int)MasterType.ROG_VSAllBranches:
                    XElement inputElements = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(masterType), name,branchId);
                    inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), inputElements, TransType.GetCommonMstListForBranchWise.ToString());
                    break;
                default:
                    XElement inputElements1 = GetXElementForMastersSerachByGivenAttributesForBranchWise(mstTypeList, Convert.ToInt32(masterType), name,branchId);
                    inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdCmnMstListForBranchWise.ToString(), inputElements1, TransType.GetCommonMstListForBranchWise.ToString());
                    break;
            }
            return inputResult;
        }

        /// <summary>
        /// Converts both enum arguments to int for the builder. It then calls the student procedure
        /// with the branch-and-class transaction type. No exception handling is applied.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchAndClassWiseForEducation(MstTypeId mstTypeList, MasterType masterType, string name, long branchId, long classId, long academicYearId)
        {
            string inputResult = string.Empty;
            XElement inputElements = GetXElementForMastersSerachByGivenAttributesForBranchAndClassWiseForEducation(Convert.ToInt32(mstTypeList), Convert.ToInt32(masterType), name, branchId, classId,academicYearId);
                    inputResult = dch.GetResultFromDataBase(SPName.USP_EduMgmtStudents.ToString(), inputElements, TransType.GetCommonMstListForBranchAndClassWise.ToString());
            return inputResult;
        }

        /// <summary>
        /// Same student procedure as the class-wise helper, but with the
        /// `GetCommonMstListForBranchWise` transaction type and only the branch filter.
        /// </summary>
        private string GetResultFromDBCommonMastersDataForBranchWiseForEducation(MstTypeId mstTypeList, MasterType masterType, string name, long branchId)
        {
            string inputResult = string.Empty;
            XElement inputElements = GetXElementForMastersSerachByGivenAttributesForBranchWiseForEducation(Convert.ToInt32(mstTypeList), Convert.ToInt32(masterType), name, branchId);
            inputResult = dch.GetResultFromDataBase(SPName.USP_EduMgmtStudents.ToString(), inputElements, TransType.GetCommonMstListForBranchWise.ToString());
            return inputResult;
        }

        /// <summary>
        /// Returns an empty string for any master type other than the two listed, because no
        /// `default` case assigns a value.
        /// </summary>
        private string GetProductResultFromDBCommonMastersDataByPriceList(MasterType masterType,int mstType, string name, long priceListId,List<long> parentIdList)
        {
            string inputResult = string.Empty;
            switch (Convert.ToInt32(masterType))
            {
                case (int)MasterType.ProductsWithPrice:
                    XElement inputElements = GetXElementForMastersSerachByGivenAttributesForPriceListWise(mstType, Convert.ToInt32(masterType), name, priceListId,parentIdList);
                    // A non-null, non-empty `parentIdList` selects the by-parent procedure. A null
                    // or empty list selects the whole price list. Example: `[7]` calls
                    // `USP_IC_ProdMstByParentIdByPriceList`, and `[]` calls
                    // `USP_IC_ProdMstListByPriceList`.
                    if (parentIdList != null && parentIdList.Count > 0)
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstByParentIdByPriceList.ToString(), inputElements, TransType.GetProductListByParentIdAndPriceListId.ToString());
                    else
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProdMstListByPriceList.ToString(), inputElements, TransType.GetProductListByPriceListId.ToString());
                    break;
                case (int)MasterType.ProductsWithSerialNumber:
                    XElement inputElements1 = GetXElementForMastersSerachByGivenAttributesForPriceListWise(mstType, Convert.ToInt32(masterType), name, priceListId, parentIdList);
                    // Same rule for serialised products. Here the transaction types are shared
                    // with the serialized-number cases of `GetResultFromDBCommonMastersData`.
                    if (parentIdList != null && parentIdList.Count > 0)
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_SerialNOProdMstByParentIdByPriceList.ToString(), inputElements1, TransType.GetProductMstListBySerializedNosByParentIdByCommonMstFormat.ToString());
                    else
                        inputResult = dch.GetResultFromDataBase(SPName.USP_IC_SerialNoProdMstByPriceList.ToString(), inputElements1, TransType.GetProductMstListBySerializedNosForCommonMst.ToString());
                    break;
            }
            return inputResult;
        }

        /// <summary>
        /// Wraps a single enum type id in a one-element list and delegates to the list overload.
        /// The result is therefore the same as passing `[mstType]` directly.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormat(MstTypeId mstType, MasterType productsType, string name)
        {
            List<int> tmpInt = new List<int>();
            tmpInt.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInItemMstDataFormat(tmpInt, productsType, name);
        }

        /// <summary>
        /// Skips the `MasterType` dispatch. It always calls the generic common master list
        /// procedure, with `productsType` sent only as a value inside the input XML. Each row
        /// becomes a new `ItemMstData` whose `BaseData` is the mapped `CommonMstData`, and no other
        /// field is set here. There is no `try`, so database or parse errors propagate.
        /// </summary>
        public List<ItemMstData> GetCommonMasterListInItemMstDataFormat(List<int> mstTypeList, MasterType productsType, string name)
        {
            List<ItemMstData> listAllAccPartyData = new List<ItemMstData>();
            XElement inputElements = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            string inputResult = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), inputElements, TransType.GetCommonMstList.ToString());
            if (!string.IsNullOrEmpty(inputResult))
            {
                XElement output = XElement.Parse(inputResult);
                if (output != null && output.HasElements)
                {
                    foreach (var item in output.Elements())
                    {
                        ItemMstData ItemMstData = new ItemMstData();
                        ItemMstData.BaseData = GetCommonMstDataByGivenXElement(item);
                        listAllAccPartyData.Add(ItemMstData);
                    }
                }
            }
            return listAllAccPartyData;
        }
        /// <summary>
        /// Wraps the single enum id in a one-element list and hands off to the list-based
        /// `GetCommonMasterListInMstTypeDataFormat` overload, which produces the `MstType` entries.
        /// </summary>
        public List<MstType> GetCommonMasterListInMstTypeDataFormat(MstTypeId mstType, MasterType productsType, string name)
        {
            List<int> tmpInt = new List<int>();
            tmpInt.Add(Convert.ToInt32(mstType));
            return GetCommonMasterListInMstTypeDataFormat(tmpInt, productsType, name);
        }
    }
}
