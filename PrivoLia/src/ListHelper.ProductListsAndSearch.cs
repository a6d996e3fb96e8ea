/*
 * Builds XML request elements describing product and master filters, sends each with a stored
 * procedure name and a transaction type to a database helper, and turns the returned XML rows into
 * ItemMstData, CommonMstData or MstType objects. Nearly every list method follows the same path:
 * build the request, call the helper, skip parsing when the result string is empty, then map each
 * child element of the result root through a shared converter. Because each list is created first,
 * callers get an empty list rather than null when nothing comes back. Several searches go through
 * GetProductXEle, GetProductGroupXEle or GetNonSerializedProductXEle, which all use USP_ProductMst
 * and differ only in transaction type. GetMasterDataXElement works in the other direction: it
 * serialises a CommonMstData into attributes stamped with the current user, date and time, and it
 * sets the object's RoleId as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// This function is return all without serial no products list
        /// </summary>
        /// <returns></returns>
        public List<ItemMstData> GetWithOutSerialNoProductListItemMstFormat()
        {
            // The list is created before the option check, so the caller gets an empty list both
            // when products are loaded on demand and when the database returns nothing.
            List<ItemMstData> lstData = new List<ItemMstData>();
            // When GetProductsOnDemand is set, no database call is made and the empty list is
            // returned. The full list is fetched only when this option is off.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // The request carries four LoginData rows, one per barcode type (serial number,
                // manual, batch and ThanBarcodeProduct), each paired with the Products type id,
                // plus an InventoryData row with IsNonInventory fixed at 0. Convert.ToInt32 on an
                // enum yields its underlying integer, so the attributes hold numbers rather than
                // enum names.
                XElement xmlInput = new XElement("Login", new XElement("LoginData",
                                                  new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)),
                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products))),
                                                  new XElement("LoginData",
                                                  new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)),
                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products))),
                                                  new XElement("LoginData",
                                                  new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)),
                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products))),
                                                  new XElement("LoginData",
                                                  new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)),
                                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products))),
                                                  new XElement("InventoryData", new XAttribute("IsNonInventory", 0)));
                // A fresh DataConnHelper is created for this call instead of using the dch field
                // that the search methods below use.
                string strResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_SerialNoProductList.ToString(), xmlInput, TransType.GetWithOutSerialNoProductListWithoutProperties.ToString());
                // A null or empty result string means no rows, so parsing is skipped and the empty
                // list is returned.
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement xEle = cmh.ConvertStringToXElement(strResult);
                    // A root with no child elements also yields an empty list. Each child element
                    // is treated as one product row.
                    if (xEle != null && xEle.HasElements)
                    {
                        foreach (XElement xData in xEle.Elements())
                        {
                            // Each row is mapped on its own by GetItemMstData, so the list keeps
                            // the element order of the returned XML.
                            ItemMstData itemData = GetItemMstData(xData);
                            lstData.Add(itemData);
                        }
                    }
                }
            }
            return lstData;
        }

        /// <summary>
        /// This function is return all static and alternative barcode products list for accepting input information
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetStaticAndAlternativeUnitBarcodeProductListCommonMstFormat()
        {
            // Returned empty if the result string is empty or the parsed root has no children.
            List<CommonMstData> lstData = new List<CommonMstData>();
            // Unlike the method above, TypeId is set once on the Login root, and the LoginData
            // rows carry only BarcodeTypeId, here the static and alternative unit barcode types.
            XElement xmlInput = new XElement("Login", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.StaticBarcodeProduct))),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.AlternativeUnitBarcodeProduct))));
            // The procedure and transaction type are the same ones used by
            // GetValidUniqueBarcodeTypeProductListCommonMstFormat. The two methods differ only in
            // which barcode type rows they send.
            string strResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_IC_StaticAndAltBarcodeProdList.ToString(), xmlInput, TransType.GetStaticAndAlternativeBarcodeProductList.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        // Rows map through GetCommonMstData to the CommonMstData shape, not
                        // ItemMstData.
                        CommonMstData commonMstData = GetCommonMstData(xData);
                        lstData.Add(commonMstData);
                    }
                }
            }
            return lstData;
        }

        public List<CommonMstData> GetValidUniqueBarcodeTypeProductListCommonMstFormat()
        {
            List<CommonMstData> lstData = new List<CommonMstData>();
            // Five barcode types are sent: manual, serial number, batch, batch with PLU and
            // ThanBarcodeProduct. Compared with the first method in this file, BatchBarcodeWithPLU
            // is added and no InventoryData row is sent.
            XElement xmlInput = new XElement("Login", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct))),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct))),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct))),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU))),
                                                new XElement("LoginData",
                                                new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct))));
            // This reuses the static-and-alternative procedure and transaction type. Only the
            // barcode type rows in the request differ.
            string strResult = new DataConnHelper().GetResultFromDataBase(SPName.USP_IC_StaticAndAltBarcodeProdList.ToString(), xmlInput, TransType.GetStaticAndAlternativeBarcodeProductList.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        CommonMstData commonMstData = GetCommonMstData(xData);
                        lstData.Add(commonMstData);
                    }
                }
            }
            return lstData;
        }


        /// <summary>
        /// Serialises a CommonMstData into a MstData element made entirely of attributes. The
        /// overload below is identical except that the caller chooses the element name.
        /// </summary>
        public XElement GetMasterDataXElement(CommonMstData baseData)
        {
            // Date and time are kept as separate strings from the local clock: CreatedDate as
            // yyyy-MM-dd and CreatedTime as 24-hour HH:mm:ss.
            string createdDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            // RoleId is written back onto the passed object, so the caller's instance changes.
            // Type ids below 1100 get the AllAccounts role, and from 1100 up RoleId copies TypeId.
            // For example, TypeId 1205 gives RoleId 1205, while TypeId 1050 gives AllAccounts.
            if (baseData.TypeId < 1100)
            {
                baseData.RoleId = Convert.ToInt32(MstRoleId.AllAccounts);
            }
            else
            {
                baseData.RoleId = baseData.TypeId;
            }
            // Name, Code and Description are trimmed, so each must be non-null or Trim throws
            // NullReferenceException. UserId is read from the static LoginUserSession field at
            // call time.
            XElement xEle = new XElement("MstData", new XAttribute("MstId", baseData.Id),
                       new XAttribute("Name", baseData.Name.Trim()),
                       new XAttribute("TypeId", baseData.TypeId),
                       new XAttribute("ParentId", baseData.ParentId),
                       new XAttribute("Code", baseData.Code.Trim()),
                       new XAttribute("Description", baseData.Description.Trim()),
                       new XAttribute("Inactive", baseData.Inactive),
                       new XAttribute("GroupId", baseData.GroupId),
                       new XAttribute("RoleId", baseData.RoleId),
                       new XAttribute("UserId", LoginUserSession._userId),
                       new XAttribute("CreatedDate", createdDate),
                       new XAttribute("CreatedTime", createdTime));
            return xEle;
        }

        /// <summary>
        /// Same mapping as the overload above, but the element is named by mstRaw. A null, empty or
        /// otherwise invalid XML name makes the XElement constructor throw.
        /// </summary>
        public XElement GetMasterDataXElement(CommonMstData baseData, string mstRaw)
        {
            string createdDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            string createdTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            // Same RoleId rule and side effect as the first overload: below 1100 it becomes
            // AllAccounts, otherwise RoleId copies TypeId.
            if (baseData.TypeId < 1100)
            {
                baseData.RoleId = Convert.ToInt32(MstRoleId.AllAccounts);
            }
            else
            {
                baseData.RoleId = baseData.TypeId;
            }
            XElement xEle = new XElement(mstRaw, new XAttribute("MstId", baseData.Id),
                       new XAttribute("Name", baseData.Name.Trim()),
                       new XAttribute("TypeId", baseData.TypeId),
                       new XAttribute("ParentId", baseData.ParentId),
                       new XAttribute("Code", baseData.Code.Trim()),
                       new XAttribute("Description", baseData.Description.Trim()),
                       new XAttribute("Inactive", baseData.Inactive),
                       new XAttribute("GroupId", baseData.GroupId),
                       new XAttribute("RoleId", baseData.RoleId),
                       new XAttribute("UserId", LoginUserSession._userId),
                       new XAttribute("CreatedDate", createdDate),
                       new XAttribute("CreatedTime", createdTime));
            return xEle;
        }

        #region Product List
        /// <summary>
        /// This function is get ItemMstData with given input
        /// </summary>
        /// <returns></returns>
        public ItemMstData GetProductMstItemMstDataById(string id)
        {
            // A default ItemMstData is returned when nothing comes back, so callers get an empty
            // object rather than null and must check its fields to tell a miss from a hit.
            ItemMstData mData = new ItemMstData();
            XElement xResult = new XElement("MasterData");
            // The request is a single MstData row carrying only MstId.
            XElement xInput = new XElement("Mst", new XElement("MstData",
                                                             new XAttribute("MstId", id)));
            // This uses the shared dch helper with the USP_PendingStocks procedure and the
            // GetSelectdProductData transaction.
            string strResult = dch.GetResultFromDataBase(SPName.USP_PendingStocks.ToString(), xInput, TransType.GetSelectdProductData.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                xResult = cmh.ConvertStringToXElement(strResult);
                if (xResult != null)
                {
                    // The whole returned root is passed to GetItemMstData, not its children, so
                    // this path expects a single-product response rather than a list.
                    mData = GetItemMstData(xResult);
                }
            }
            return mData;
        }

        /// <summary>
        /// This function is get ItemMstData with given input
        /// </summary>
        /// <returns></returns>
        public ItemMstData GetProductMstItemMstDataById(long id)
        {
            // Identical to the string overload. XAttribute stores the long as text, so both
            // overloads send the same request for the same numeric id.
            ItemMstData mData = new ItemMstData();
            XElement xResult = new XElement("MasterData");
            XElement xInput = new XElement("Mst", new XElement("MstData",
                                                             new XAttribute("MstId", id)));
            string strResult = dch.GetResultFromDataBase(SPName.USP_PendingStocks.ToString(), xInput, TransType.GetSelectdProductData.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                xResult = cmh.ConvertStringToXElement(strResult);
                if (xResult != null)
                {
                    mData = GetItemMstData(xResult);
                }
            }
            return mData;
        }

        /// <summary>
        /// This function is return Products List for given input
        /// </summary>
        /// <returns></returns>
        public List<ItemMstData> ProductsListLoadingForSearch(XElement inputXEle)
        {
            // The caller-built XML is sent unchanged. An empty list comes back when GetProductXEle
            // returns null or a root without children.
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            // GetProductXEle parses with XElement.Parse, so a malformed result string raises
            // XmlException here instead of giving an empty list.
            XElement xResultData = GetProductXEle(inputXEle);
            if (xResultData != null && xResultData.HasElements)
            {
                foreach (XElement xData in xResultData.Elements())
                {
                    ItemMstData mData = GetItemMstData(xData);
                    lstProdSearchList.Add(mData);
                }
            }
            return lstProdSearchList;
        }

        /// <summary>
        /// Group counterpart of the search above: it goes through GetProductGroupXEle, and each row
        /// is mapped to MstType by GetGroupItemMstData.
        /// </summary>
        public List<MstType> ProductsGroupListLoadingForSearch(XElement inputXEle)
        {
            List<MstType> lstProdSearchList = new List<MstType>();
            XElement xResultData = GetProductGroupXEle(inputXEle);
            if (xResultData != null && xResultData.HasElements)
            {
                foreach (XElement xData in xResultData.Elements())
                {
                    // Each child element becomes one MstType, in result order.
                    MstType mData = GetGroupItemMstData(xData);
                    lstProdSearchList.Add(mData);
                }
            }
            return lstProdSearchList;
        }

        /// <summary>
        /// This function is return all Products List for given input
        /// </summary>
        /// <returns></returns>
        public List<ItemMstData> ProductsListLoadingForSearch(string name)
        {
            // Builds the request itself, with TypeId fixed to Products and Name set to the
            // caller's text, then routes it through GetProductXEle like the XElement overload.
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            XElement xInputData = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)),
                                                    new XAttribute("Name", name)));
            XElement xResultData = GetProductXEle(xInputData);
            if (xResultData != null && xResultData.HasElements)
            {
                foreach (XElement xData in xResultData.Elements())
                {
                    ItemMstData mData = GetItemMstData(xData);
                    lstProdSearchList.Add(mData);
                }
            }
            return lstProdSearchList;
        }

        //Private method
        /// <summary>
        /// This function is get tagged product data from database 
        /// </summary>
        /// <returns></returns>
        private XElement GetProductXEle(XElement inputXEle)
        {

            // USP_ProductMst is shared by all the product searches, and the GetProductsListSearch
            // transaction selects this one. An empty result gives null. Non-empty text is parsed
            // directly with XElement.Parse, which throws XmlException on malformed XML.
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), inputXEle, TransType.GetProductsListSearch.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                return XElement.Parse(strResult);
            }
            return null;
        }
        private XElement GetProductGroupXEle(XElement inputXEle)
        {

            // Same procedure as GetProductXEle, but with the GetProductGroupsListSearch
            // transaction. Callers treat null as no groups.
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), inputXEle, TransType.GetProductGroupsListSearch.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                return XElement.Parse(strResult);
            }
            return null;
        }

        #region Unique Barcode List Product Search
        /// <summary>
        /// This function is return all unique barcode products List for given input
        /// </summary>
        /// <returns></returns>
        public List<ItemMstData> NonSerializedProductsListLoadingForSearch(XElement inputXEle)
        {
            // Mapping is the same as in ProductsListLoadingForSearch. Only the helper, and
            // therefore the transaction type, differs.
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            XElement xResultData = GetNonSerializedProductXEle(inputXEle);
            if (xResultData != null && xResultData.HasElements)
            {
                foreach (XElement xData in xResultData.Elements())
                {
                    ItemMstData mData = GetItemMstData(xData);
                    lstProdSearchList.Add(mData);
                }
            }
            return lstProdSearchList;
        }

        /// <summary>
        /// This function is return all Products List with group id title
        /// </summary>
        /// <returns></returns>
        public List<ItemMstData> GetAllProductWithGroupsItemsMstDataList(int typeId, string name)
        {
            // typeId and name are passed through unchanged, so here the caller chooses the master
            // type, unlike ProductsListLoadingForSearch(string), which fixes it to Products.
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            XElement xInputData = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("Name", name)));
            // This uses the GetAllProductMastersListForSearch transaction, and the result is
            // converted by cmh.ConvertStringToXElement instead of XElement.Parse.
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xInputData, TransType.GetAllProductMastersListForSearch.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        ItemMstData mData = GetItemMstData(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        //Private method
        /// <summary>
        /// This function is get tagged product data from database 
        /// </summary>
        /// <returns></returns>
        protected XElement GetNonSerializedProductXEle(XElement inputXEle)
        {
            // Any exception from the database call or from XElement.Parse is caught and discarded.
            // Null is therefore returned both for an empty result and for a failed call or parse.
            try
            {
                string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), inputXEle, TransType.GetProductsListSearchForNonSerializedProducts.ToString());
                if (!string.IsNullOrEmpty(strResult))
                {
                    return XElement.Parse(strResult);
                }
            }
            catch
            {
            }
            return null;
        }
        #endregion
        public List<ItemMstData> GetProductsSearchListByBasedOnGroupId(int typeId, string name, string parentId)
        {
            // ParentId is added next to TypeId and Name, and parentId is sent as a string exactly
            // as passed. The GetProductListForSearchBasedOnGroup transaction receives all three.
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            XElement xInputData = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("Name", name),
                                                    new XAttribute("ParentId", parentId)));
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xInputData, TransType.GetProductListForSearchBasedOnGroup.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        ItemMstData mData = GetItemMstData(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        public List<ItemMstData> GetTop50ProductsListBasedOnGroupId(int typeId, string parentId)
        {
            List<ItemMstData> lstProdSearchList = new List<ItemMstData>();
            // No Name attribute is sent here, only TypeId and ParentId, with the
            // GetTop50ProductsBasedOnGroups transaction.
            XElement xInputData = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("ParentId", parentId)));
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xInputData, TransType.GetTop50ProductsBasedOnGroups.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        ItemMstData mData = GetItemMstData(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        public List<CommonMstData> GetTop50MastersListBasedOnParentId(int typeId, List<long> parentIdList)
        {
            List<CommonMstData> lstProdSearchList = new List<CommonMstData>();
            // Parent ids are not attributes on MstData. Each id becomes its own ParentMstData
            // sibling under the Mst root; for example, ids 5 and 9 give two ParentMstData elements
            // with ParentId 5 and 9. An empty list sends none, and a null list throws in the
            // foreach.
            XElement xInputData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", typeId)));
            foreach (long id in parentIdList)
            {
                XElement xPId = new XElement("ParentMstData", new XAttribute("ParentId", id));
                xInputData.Add(xPId);
            }
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xInputData, TransType.GetTop50ProductsBasedOnGroupsWithOutProperties.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        // Rows map to CommonMstData through GetCommonMstDataByGivenXElement, as in
                        // the other top-50 methods below.
                        CommonMstData mData = GetCommonMstDataByGivenXElement(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        public List<CommonMstData> GetTop50ProductsListBasedOnParentId(int typeId, string parentId)
        {
            List<CommonMstData> lstProdSearchList = new List<CommonMstData>();
            // Single-parent form of the method above: the one parentId string is wrapped in a
            // single ParentMstData element. This gives the same request shape the list version
            // builds for a one-item list.
            XElement xInputData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", typeId)));
            XElement xPId = new XElement("ParentMstData", new XAttribute("ParentId", parentId));
            xInputData.Add(xPId);
            string strResult = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), xInputData, TransType.GetTop50ProductsBasedOnGroupsWithOutProperties.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        CommonMstData mData = GetCommonMstDataByGivenXElement(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        public List<CommonMstData> GetTop50InventoryProductsListBasedOnParentId(int typeId, string parentId)
        {
            List<CommonMstData> lstProdSearchList = new List<CommonMstData>();
            // Here ParentId sits directly on MstData with IsInventory fixed at 0. The request goes
            // to its own procedure, USP_IC_Top50InvProdByParentId, rather than USP_ProductMst.
            XElement xInputData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", typeId),
                                               new XAttribute("ParentId", parentId), new XAttribute("IsInventory", 0)));
            string strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50InvProdByParentId.ToString(), xInputData, TransType.GetTop50InventoryProductsBasedOnParentId.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        CommonMstData mData = GetCommonMstDataByGivenXElement(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        //GetTop50ProductsBasedOnProductType
        public List<CommonMstData> GetTop50ProductsListBasedOnProductTypeId(int typeId, string productTypeId)
        {
            List<CommonMstData> lstProdSearchList = new List<CommonMstData>();
            // The request carries only ParentId, taken from productTypeId, and a fixed Name of
            // "%%". It is sent to USP_IC_Top50ProdBaseOnProdType.
            XElement xInputData = new XElement("Mst", new XElement("MstData", new XAttribute("ParentId", productTypeId),
                                                new XAttribute("Name", "%%")
                                                )
                                                );
            string strResult = dch.GetResultFromDataBase(SPName.USP_IC_Top50ProdBaseOnProdType.ToString(), xInputData, TransType.GetTop50ProductsBasedOnProductType.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        CommonMstData mData = GetCommonMstDataByGivenXElement(xData);
                        lstProdSearchList.Add(mData);
                    }
                }
            }
            return lstProdSearchList;
        }

        public List<CommonMstData> GetTop50SearchFinishedGoodsListBasedOnParentId(int typeId, string name, string parentId)
        {
            List<CommonMstData> lstData = new List<CommonMstData>();
            XElement xInputData = new XElement("Mst",
                                                    new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("Name", name),
                                                    new XAttribute("ParentId", parentId)));
            // Two ProductData rows are appended after MstData. Each has IsSerialNoProductId set to
            // a barcode type value, RawMaterial and CapitalGood respectively.
            xInputData.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.RawMaterial))));
            xInputData.Add(new XElement("ProductData", new XAttribute("IsSerialNoProductId", Convert.ToInt32(BarcodeTypeId.CapitalGood))));

            // This request goes to USP_AccountMstSearch rather than USP_ProductMst, with its own
            // transaction type.
            string strResult = dch.GetResultFromDataBase(SPName.USP_AccountMstSearch.ToString(), xInputData, TransType.GetTop50SearchFinishedGoodsCommonMstDataListBasedOnParntId.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEle = cmh.ConvertStringToXElement(strResult);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (XElement xData in xEle.Elements())
                    {
                        CommonMstData mData = GetCommonMstDataByGivenXElement(xData);
                        lstData.Add(mData);
                    }
                }
            }
            return lstData;
        }

        /// <summary>
        /// This function is get product item raw data with given name 
        /// </summary>
        /// <returns></returns>
        public ItemMstData GetProductMstDataByName(string name)
        {
            // If the search returns nothing, this default ItemMstData is returned unchanged.
            ItemMstData mData = new ItemMstData();
            XElement xInputData = new XElement("Mst", new XElement("MstData",
                                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products)),
                                                    new XAttribute("Name", name)));
            XElement xResultData = GetProductXEle(xInputData);
            if (xResultData != null && xResultData.HasElements)
            {
                // Every returned row is mapped, but each one overwrites mData, so only the last
                // element survives. For example, if the search returns three rows, the caller gets
                // the third.
                foreach (XElement xData in xResultData.Elements())
                {
                    mData = GetItemMstData(xData);
                }
            }
            return mData;
        }

        #endregion Product List
    }
}
