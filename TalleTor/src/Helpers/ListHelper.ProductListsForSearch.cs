/*
 * Builds XML request elements for product and master-data lookups, passes each one with a
 * procedure name and a transaction-type name to GetResultFromDataBase, and turns the XML reply
 * into CommonMstData, ItemMstData or MstType objects. Each list method follows the same path:
 * build a Login or Mst root, query, check the reply string for null or empty, parse it, then map
 * every direct child of the reply root to one object. A missing or empty reply therefore yields an
 * empty list rather than null. The three methods that read LoginUserOptions.GetProductsOnDemand
 * skip the query entirely when it is true. GetMasterDataXElement works in the opposite direction,
 * flattening a CommonMstData into one attribute-only element stamped with the session user and the
 * current date and time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Net.Http;
using Newtonsoft.Json;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        #region Public Methods

        #region Get Selected Lists

        /// <summary>
        /// Returns products of four barcode types as CommonMstData, or an empty list when products
        /// are loaded on demand. The isNonInventroy flag changes only the request. When it is
        /// false, a second InventoryData element with IsNonInventory 1 is appended after the four
        /// LoginData elements, so the request carries both the 0 and the 1 element. When it is
        /// true, only the 0 element is sent.
        /// </summary>
        public List<CommonMstData> GetWithOutSerialNoProductListCommonMstFormat(bool isNonInventroy)
        {
            // Created up front so that every exit path, including on-demand mode and an empty
            // reply, returns a list and never null.
            List<CommonMstData> baseDatas = new List<CommonMstData>();
            // When GetProductsOnDemand is true the whole query is skipped and the empty list is
            // returned, so an empty result here does not by itself mean that no products exist.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // Both InventoryData elements are built before the root. The first always goes
                // into the request; the second goes in only when the flag check below finds
                // isNonInventroy false.
                XElement inputInventory = new XElement("InventoryData", new XAttribute("IsNonInventory", 0));
                XElement excludeNonInventory = new XElement("InventoryData", new XAttribute("IsNonInventory", 1));

                // Each LoginData pairs one barcode type with the Products type id, giving four
                // entries, and inputInventory sits among them between the batch entry and the Than
                // entry.
                XElement inputXEle = new XElement("Login",
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        inputInventory,
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))));

                // Example: with isNonInventroy false the root's children are LoginData ×3,
                // InventoryData(0), LoginData, InventoryData(1); with true the list stops after
                // the last LoginData.
                if (!isNonInventroy)
                    inputXEle.Add(excludeNonInventory);

                // A new DataConnHelper is created for this call. The procedure and transaction
                // type are sent as the enum members' names via ToString, so renaming those enum
                // members changes the strings that are sent.
                string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_SerialNoProductList.ToString(),
                        inputXEle, LandevelEnums.TransType.GetWithOutSerialNoProductListWithoutProperties.ToString());
                // A null or empty reply skips parsing and leaves the list empty.
                if (!string.IsNullOrEmpty(result))
                {
                    // The parsed reply is checked both for null and for having children, so a
                    // reply root with no child elements also yields an empty list.
                    XElement outputXEle = cmh.ConvertStringToXElement(result);
                    if (outputXEle != null && outputXEle.HasElements)
                    {
                        // Each direct child of the reply root becomes one CommonMstData, in reply
                        // order, through GetCommonMstData.
                        foreach (XElement ele in outputXEle.Elements())
                        {
                            CommonMstData baseData = GetCommonMstData(ele);
                            baseDatas.Add(baseData);
                        }
                    }
                }
            }
            return baseDatas;
        }

        /// <summary>
        /// Follows the same shape as the method above but adds a price list to the request. TypeId
        /// is set once on the Login root instead of on each LoginData, and a PriceListData element
        /// holding priceList.Id is appended last. priceList is dereferenced only when
        /// GetProductsOnDemand is false, so a null priceList throws NullReferenceException in that
        /// mode and is ignored otherwise.
        /// </summary>
        public List<CommonMstData> GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(bool isNonInventroy, CommonMstData priceList)
        {
            List<CommonMstData> baseDatas = new List<CommonMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement inputInventory = new XElement("InventoryData", new XAttribute("IsNonInventory", 0));
                XElement excludeNonInventory = new XElement("InventoryData", new XAttribute("IsNonInventory", 1));

                XElement inputXEle = new XElement("Login",
                        new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct))),
                        inputInventory,
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct))));

                if (!isNonInventroy)
                    inputXEle.Add(excludeNonInventory);

                // Added after the optional second inventory element, so with isNonInventroy false
                // the request ends InventoryData(1), PriceListData.
                XElement inputXElement = new XElement("PriceListData", new XAttribute("PriceListId", priceList.Id));

                inputXEle.Add(inputXElement);

                // Uses its own procedure and transaction-type names, whereas the unfiltered
                // variant above sends USP_SerialNoProductList.
                string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_WOSerialNoProdMstByPriceList.ToString(),
                        inputXEle, LandevelEnums.TransType.GetWithOutSerialNoProductListBasedOnPriceList.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXEle = cmh.ConvertStringToXElement(result);
                    if (outputXEle != null && outputXEle.HasElements)
                    {
                        foreach (XElement ele in outputXEle.Elements())
                        {
                            CommonMstData baseData = GetCommonMstData(ele);
                            baseDatas.Add(baseData);
                        }
                    }
                }
            }
            return baseDatas;
        }

        /// <summary>
        /// Item-master counterpart of the first method, with no inventory flag. The request always
        /// ends with a single InventoryData of IsNonInventory 0, which matches the isNonInventroy
        /// true case there, and it is sent with the same procedure and transaction type. Reply
        /// children are mapped with GetItemMstData instead of GetCommonMstData.
        /// </summary>
        public List<ItemMstData> GetWithOutSerialNoProductListItemMstFormat()
        {
            List<ItemMstData> baseDatas = new List<ItemMstData>();
            // On-demand mode again short-circuits to an empty list.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement inputXEle = new XElement("Login",
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("LoginData",
                            new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)),
                            new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products))),
                        new XElement("InventoryData", new XAttribute("IsNonInventory", 0)));

                string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_SerialNoProductList.ToString(),
                        inputXEle, LandevelEnums.TransType.GetWithOutSerialNoProductListWithoutProperties.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement outputXEle = cmh.ConvertStringToXElement(result);
                    if (outputXEle != null && outputXEle.HasElements)
                    {
                        // Produces one ItemMstData per reply child, in reply order.
                        foreach (XElement ele in outputXEle.Elements())
                        {
                            ItemMstData baseData = GetItemMstData(ele);
                            baseDatas.Add(baseData);
                        }
                    }
                }
            }
            return baseDatas;
        }

        /// <summary>
        /// Lists products with the static or alternative-unit barcode types. Unlike the three
        /// methods above, it does not read GetProductsOnDemand and always queries. TypeId sits on
        /// the root, as in the price-list variant.
        /// </summary>
        public List<CommonMstData> GetStaticAndAlternativeUnitBarcodeProductListCommonMstFormat()
        {
            List<CommonMstData> baseDatas = new List<CommonMstData>();
            XElement inputXEle = new XElement("Login",
                new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.StaticBarcodeProduct))),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.AlternativeUnitBarcodeProduct))));

            // Uses the same procedure and transaction type as
            // GetValidUniqueBarcodeTypeProductListCommonMstFormat below; only the barcode types
            // listed in the request differ.
            string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_StaticAndAltBarcodeProdList.ToString(),
                    inputXEle, LandevelEnums.TransType.GetStaticAndAlternativeBarcodeProductList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement outputXEle = cmh.ConvertStringToXElement(result);
                if (outputXEle != null && outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        CommonMstData baseData = GetCommonMstData(ele);
                        baseDatas.Add(baseData);
                    }
                }
            }
            return baseDatas;
        }

        /// <summary>
        /// Queries five barcode types, including BatchBarcodeWithPLU, which none of the methods
        /// above send, and maps each reply child to CommonMstData. Like the static/alternative
        /// query, it is not gated by GetProductsOnDemand.
        /// </summary>
        public List<CommonMstData> GetValidUniqueBarcodeTypeProductListCommonMstFormat()
        {
            List<CommonMstData> baseDatas = new List<CommonMstData>();
            XElement inputXEle = new XElement("Login",
                new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct))),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct))),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct))),
                new XElement("LoginData",
                   new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeWithPLU))),
                new XElement("LoginData",
                    new XAttribute("BarcodeTypeId", Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct))));

            // Reuses the static/alternative procedure and transaction-type names, so the result
            // depends only on the LoginData list built above.
            string result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_IC_StaticAndAltBarcodeProdList.ToString(),
                    inputXEle, LandevelEnums.TransType.GetStaticAndAlternativeBarcodeProductList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement outputXEle = cmh.ConvertStringToXElement(result);
                if (outputXEle != null && outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        CommonMstData baseData = GetCommonMstData(ele);
                        baseDatas.Add(baseData);
                    }
                }
            }
            return baseDatas;
        }

        /// <summary>
        /// Flattens a CommonMstData into a MstData element. It writes RoleId back into baseData
        /// before building the element, so the caller's object is changed as a side effect. Name,
        /// Code and Description are trimmed and must be non-null, or Trim throws
        /// NullReferenceException.
        /// </summary>
        public XElement GetMasterDataXElement(CommonMstData baseData)
        {
            // Both values are taken from the local clock. yyyy-MM-dd gives a four-digit year with
            // a two-digit month and day, and HH:mm:ss gives a 24-hour time; for example, nine
            // seconds past a quarter past two in the afternoon becomes 14:15:09.
            string CreatedDate = DateTime.Now.ToString("yyyy-MM-dd");
            string CreatedTime = (string.Format("{0:HH:mm:ss}", DateTime.Now));
            // Type ids below 1100 get the AllAccounts role, and any other type id becomes its own
            // role id. Example: TypeId 1099 takes the AllAccounts value, while TypeId 1100 or 1250
            // gives RoleId 1100 or 1250.
            if (baseData.TypeId < 1100)
            {
                baseData.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.AllAccounts);
            }
            else
            {
                baseData.RoleId = baseData.TypeId;
            }

            // Every value is written as an attribute. UserId is read from LoginUserSession._userId
            // at the moment the element is built, so it names the current session's user.
            XElement xele = new XElement("MstData",
                                                         new XAttribute("MstId", baseData.Id),
                                                         new XAttribute("Name", baseData.Name.Trim()),
                                                         new XAttribute("TypeId", baseData.TypeId),
                                                         new XAttribute("ParentId", baseData.ParentId),
                                                         new XAttribute("Code", baseData.Code.Trim()),
                                                         new XAttribute("Description", baseData.Description.Trim()),
                                                         new XAttribute("Inactive", baseData.Inactive),
                                                         new XAttribute("GroupId", baseData.GroupId),
                                                         new XAttribute("RoleId", baseData.RoleId),
                                                         new XAttribute("UserId", LoginUserSession._userId),
                                                         new XAttribute("CreatedDate", CreatedDate),
                                                         new XAttribute("CreatedTime", CreatedTime));
            return xele;
        }

        /// <summary>
        /// Identical to the overload above, except that the element name comes from mstRaw, so
        /// callers can wrap the same attributes under a different tag. A null mstRaw, or one that
        /// is not a valid XML name, throws when the element is constructed, and by then
        /// baseData.RoleId has already been overwritten.
        /// </summary>
        public XElement GetMasterDataXElement(CommonMstData baseData, string mstRaw)
        {
            string CreatedDate = DateTime.Now.ToString("yyyy-MM-dd");
            string CreatedTime = (string.Format("{0:HH:mm:ss}", DateTime.Now));
            // Same RoleId rule as above: a TypeId below 1100 becomes AllAccounts, and any other
            // TypeId is copied into RoleId.
            if (baseData.TypeId < 1100)
            {
                baseData.RoleId = Convert.ToInt32(LandevelEnums.MstRoleId.AllAccounts);
            }
            else
            {
                baseData.RoleId = baseData.TypeId;
            }

            XElement xele = new XElement(mstRaw,
                                                         new XAttribute("MstId", baseData.Id),
                                                         new XAttribute("Name", baseData.Name.Trim()),
                                                         new XAttribute("TypeId", baseData.TypeId),
                                                         new XAttribute("ParentId", baseData.ParentId),
                                                         new XAttribute("Code", baseData.Code.Trim()),
                                                         new XAttribute("Description", baseData.Description.Trim()),
                                                         new XAttribute("Inactive", baseData.Inactive),
                                                         new XAttribute("GroupId", baseData.GroupId),
                                                         new XAttribute("RoleId", baseData.RoleId),
                                                         new XAttribute("UserId", LoginUserSession._userId),
                                                         new XAttribute("CreatedDate", CreatedDate),
                                                         new XAttribute("CreatedTime", CreatedTime));
            return xele;
        }

        #endregion

        /// <summary>
        /// Fetches one product by id and maps the whole reply root, not its children, to an
        /// ItemMstData. The request is a Mst/MstData element with the id as MstId. A null or empty
        /// reply, or a null from cmh.ConvertStringToXElement, returns a new default ItemMstData, so
        /// callers cannot detect a missing product by checking for null.
        /// </summary>
        public ItemMstData GetProductMstItemMstDataById(string id)
        {
            ItemMstData itemMstData = new ItemMstData();
            // This element is replaced by the parsed reply before it is read; mastXEle is what
            // gets sent.
            XElement inputXEle = new XElement("MasterData");
            XElement mastXEle = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute("MstId", id)));

            // Goes through dch instead of creating a DataConnHelper, and uses the
            // USP_PendingStocks procedure with the GetSelectdProductData transaction type.
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_PendingStocks.ToString(), mastXEle, LandevelEnums.TransType.GetSelectdProductData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                inputXEle = cmh.ConvertStringToXElement(result);
                if (inputXEle != null)
                {
                    itemMstData = GetItemMstData(inputXEle);
                }
            }
            return itemMstData;
        }

        /// <summary>
        /// Long overload of the lookup above; only the id's type differs. XAttribute writes the
        /// number in invariant text form, so both overloads send the same MstId text for the same
        /// value.
        /// </summary>
        public ItemMstData GetProductMstItemMstDataById(long id)
        {
            ItemMstData itemMstData = new ItemMstData();
            XElement inputXEle = new XElement("MasterData");
            XElement mastXEle = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute("MstId", id)));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_PendingStocks.ToString(), mastXEle, LandevelEnums.TransType.GetSelectdProductData.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                inputXEle = cmh.ConvertStringToXElement(result);
                if (inputXEle != null)
                {
                    itemMstData = GetItemMstData(inputXEle);
                }
            }
            return itemMstData;
        }

        /// <summary>
        /// Runs a caller-built request through GetProductXEle and maps each reply child to
        /// ItemMstData. The shape of the request is left entirely to the caller; this method adds
        /// nothing to it. A null reply gives an empty list.
        /// </summary>
        public List<ItemMstData> ProductsListLoadingForSearch(XElement inputXEle)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement outputXEle = GetProductXEle(inputXEle);
            if (outputXEle != null)
            {
                if (outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(ele);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }

        /// <summary>
        /// Group counterpart of the search above. The request goes through GetProductGroupXEle, and
        /// each reply child becomes an MstType via GetGroupItemMstData.
        /// </summary>
        public List<MstType> ProductsGroupListLoadingForSearch(XElement inputXEle)
        {
            List<MstType> mstTypeDatas = new List<MstType>();
            XElement outputXEle = GetProductGroupXEle(inputXEle);
            if (outputXEle != null)
            {
                if (outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        MstType itemMstObj = GetGroupItemMstData(ele);
                        mstTypeDatas.Add(itemMstObj);
                    }
                }
            }
            return mstTypeDatas;
        }

        /// <summary>
        /// Name search over products. It wraps the name and the Products type id in Mst/MstData,
        /// then follows the same path as the XElement overload. A null name throws
        /// ArgumentNullException from the XAttribute constructor, while an empty string is sent as
        /// an empty Name attribute.
        /// </summary>
        public List<ItemMstData> ProductsListLoadingForSearch(string name)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement inputXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                    new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)),
                                                    new XAttribute("Name", name)));
            XElement outputXEle = GetProductXEle(inputXEle);
            if (outputXEle != null)
            {
                if (outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(ele);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }

        /// <summary>
        /// Sends the request with USP_ProductMst and the GetProductsListSearch transaction type,
        /// then parses the reply with XElement.Parse. It returns null only for a null or empty
        /// reply; text that is not well-formed XML throws XmlException to the caller.
        /// </summary>
        private XElement GetProductXEle(XElement inputXEle)
        {
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), inputXEle, LandevelEnums.TransType.GetProductsListSearch.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            else return null;
        }

        /// <summary>
        /// Same as GetProductXEle but with the GetProductGroupsListSearch transaction type, so both
        /// searches use one procedure and differ only by that name. A malformed reply throws
        /// XmlException here as well.
        /// </summary>
        private XElement GetProductGroupXEle(XElement inputXEle)
        {
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), inputXEle, LandevelEnums.TransType.GetProductGroupsListSearch.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            else return null;
        }

        /// <summary>
        /// Maps each child of the element returned by GetNonSerializedProductXEle to ItemMstData,
        /// with the same null and no-children handling as ProductsListLoadingForSearch.
        /// </summary>
        public List<ItemMstData> NonSerializedProductsListLoadingForSearch(XElement inputXEle)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement outputXEle = GetNonSerializedProductXEle(inputXEle);
            if (outputXEle != null)
            {

                if (outputXEle.HasElements)
                {
                    foreach (XElement ele in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(ele);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }

        /// <summary>
        /// Searches by a caller-supplied type id and name using the
        /// GetAllProductMastersListForSearch transaction type. typeId is taken as given rather than
        /// fixed to Products, as it is in the name-only search above.
        /// </summary>
        public List<ItemMstData> GetAllProductWithGroupsItemsMstDataList(int typeId, string name)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement inputXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("Name", name)));
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), inputXEle, LandevelEnums.TransType.GetAllProductMastersListForSearch.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The reply root itself is discarded; only its direct children become items.
                XElement outputXEle = cmh.ConvertStringToXElement(result);
                if (outputXEle != null && outputXEle.HasElements)
                {
                    foreach (XElement xEle in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(xEle);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }

        /// <summary>
        /// Adds ParentId to the name search and sends it with the
        /// GetProductListForSearchBasedOnGroup transaction type. parentId is passed as a string and
        /// written as-is; a null parentId or a null name throws ArgumentNullException.
        /// </summary>
        public List<ItemMstData> GetProductsSearchListByBasedOnGroupId(int typeId, string name, string parentId)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement inputXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("Name", name),
                                                    new XAttribute("ParentId", parentId)));
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), inputXEle, LandevelEnums.TransType.GetProductListForSearchBasedOnGroup.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement outputXEle = cmh.ConvertStringToXElement(result);
                if (outputXEle != null && outputXEle.HasElements)
                {
                    foreach (XElement xEle in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(xEle);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }

        /// <summary>
        /// Lists items by type id and ParentId, with no Name attribute, using the
        /// GetTop50ProductsBasedOnGroups transaction type. No count limit is applied in this
        /// method: the list holds one ItemMstData for every child in the reply.
        /// </summary>
        public List<ItemMstData> GetTop50ProductsListBasedOnGroupId(int typeId, string parentId)
        {
            List<ItemMstData> itemMstDatas = new List<ItemMstData>();
            XElement inputXEle = new XElement("Mst",
                                                new XElement("MstData",
                                                    new XAttribute("TypeId", typeId),
                                                    new XAttribute("ParentId", parentId)));
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_ProductMst.ToString(), inputXEle, LandevelEnums.TransType.GetTop50ProductsBasedOnGroups.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement outputXEle = cmh.ConvertStringToXElement(result);
                if (outputXEle != null && outputXEle.HasElements)
                {
                    foreach (XElement xEle in outputXEle.Elements())
                    {
                        ItemMstData itemMstObj = GetItemMstData(xEle);
                        itemMstDatas.Add(itemMstObj);
                    }
                }
            }
            return itemMstDatas;
        }
        #endregion
    }
}
