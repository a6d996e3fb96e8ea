/*
 * Builds XML search requests for master records and runs them against the database, returning the
 * matches as lists of ItemMstData. Each private builder creates a "Mst" root element. It adds a
 * "MstData" child holding the scalar filters, then filter children such as "GroupData",
 * "BarcodeData", "ParentData", "TypeData" or "PriceListData". Each public method picks one builder
 * and passes its element to dch.GetResultFromDataBase with a stored procedure name and a
 * transaction type. It parses the returned XML string and maps every child element through
 * GetItemMstData. Most builders share one switch on productsType: 0 gives GroupId 1, 2 gives
 * GroupId 0 plus GroupId 1, and anything else gives GroupId 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ListHelper
    {
        #region Private Methods

        /// <summary>
        /// Builds a branch-scoped request. Each type id in the list becomes its own GroupData
        /// element, barcode filters are added for the serialized-number product type, and a GroupId
        /// element is appended last. The productsType value drives both the barcode check and the
        /// GroupId switch, and the two are tested independently.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForBranchWise(List<int> mstType, int productsType, string name, long branchId)
        {
            XElement mstElement = new XElement("Mst");
            // Name and branch sit on a single MstData element. XAttribute throws
            // ArgumentNullException for a null value, so a null name fails here before any request
            // is sent.
            mstElement.Add(new XElement("MstData", new XAttribute("Name", name), new XAttribute("BranchId", branchId)));
            // One GroupData carrying TypeId is added per list entry, in list order. An empty list
            // adds none, and a repeated id produces a repeated element.
            foreach (int mstTypeId in mstType)
            {
                XElement groupElement1 = new XElement("GroupData");
                groupElement1.Add(new XAttribute("TypeId", mstTypeId));
                mstElement.Add(groupElement1);
            }
            // Only when productsType equals the serialized-number master type are four BarcodeData
            // elements added. Each one holds a single BarcodeTypeId converted to int, so the
            // request names every barcode kind it should include.
            if (Convert.ToInt32(MasterType.ProductsBySerializedNo) == productsType)
            {
                XElement barcodeElement = new XElement("BarcodeData");
                barcodeElement.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));
                XElement barcodeElement1 = new XElement("BarcodeData");
                barcodeElement1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));
                XElement barcodeElement2 = new XElement("BarcodeData");
                barcodeElement2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));
                XElement barcodeElement3 = new XElement("BarcodeData");
                barcodeElement3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                mstElement.Add(barcodeElement, barcodeElement1, barcodeElement2, barcodeElement3);
            }
            // Maps productsType to GroupId. For example, 0 gives a single GroupId="1" and 1 gives
            // GroupId="0". 2 gives both GroupId="1" and GroupId="0". Any other value, such as 5,
            // falls to the default and behaves like 1.
            XElement groupElement = new XElement("GroupData");
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    // In case 2 this extra element is attached straight away. It therefore
                    // precedes groupElement, which is only added after the switch.
                    XElement bothGroupElement = new XElement("GroupData");
                    bothGroupElement.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(bothGroupElement);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            // The GroupId element is appended after the TypeId GroupData elements. The result
            // therefore contains sibling GroupData elements that carry different attributes.
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Builds the education request scoped by branch, class and academic year. The single type
        /// id goes on MstData as TypeId rather than on a GroupData element, and no barcode filters
        /// are added. The GroupId switch matches the branch builder, so productsType 2 yields two
        /// GroupData elements.
        /// </summary>
        private System.Xml.Linq.XElement GetXElementForMastersSerachByGivenAttributesForBranchAndClassWiseForEducation(int mstTypeList, int productsType, string name, long branchId, long classId, long academicYearId)
        {
            System.Xml.Linq.XElement mstElement = new System.Xml.Linq.XElement("Mst");
            // All five scalar filters share one MstData element. XAttribute converts the long and
            // int values to their invariant text form.
            mstElement.Add(new System.Xml.Linq.XElement("MstData", new System.Xml.Linq.XAttribute("Name", name),
                    new System.Xml.Linq.XAttribute("BranchId", branchId), new System.Xml.Linq.XAttribute("ClassId", classId),
                    new System.Xml.Linq.XAttribute("AcademicYearId", academicYearId), new System.Xml.Linq.XAttribute("TypeId", mstTypeList)));

            System.Xml.Linq.XElement groupElement = new System.Xml.Linq.XElement("GroupData");
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new System.Xml.Linq.XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new System.Xml.Linq.XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new System.Xml.Linq.XAttribute("GroupId", 0));
                    System.Xml.Linq.XElement groupElement1 = new System.Xml.Linq.XElement("GroupData");
                    groupElement1.Add(new System.Xml.Linq.XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new System.Xml.Linq.XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Same as the class-wise education builder but without ClassId and AcademicYearId. MstData
        /// carries Name, BranchId and TypeId, followed by the usual GroupId mapping.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForBranchWiseForEducation(int mstTypeList, int productsType, string name, long branchId)
        {
            XElement mstElement = new XElement("Mst");
            mstElement.Add(new XElement("MstData", new XAttribute("Name", name), new XAttribute("BranchId", branchId), new XAttribute("TypeId", mstTypeList)));

            XElement groupElement = new XElement("GroupData");
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Builds a price-list request. Here productsType only decides whether barcode filters are
        /// added, and there is no GroupId switch. The type id goes on GroupData as TypeId, and the
        /// price list id follows in its own PriceListData element at the end.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForPriceListWise(int mstType, int productsType, string name, long priceListId, List<long> parentIdList)
        {
            XElement mstElement = new XElement("Mst");
            mstElement.Add(new XElement("MstData", new XAttribute("Name", name)));
            // A null or empty parent list adds no ParentData. The null test also keeps the foreach
            // from running on a null list.
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (long parentId in parentIdList)
                {
                    XElement parentElement = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    mstElement.Add(parentElement);
                }
            }
            // Barcode filters appear only for the non-serialized-with-price-list master type. The
            // same four barcode kinds are used as in the branch builder.
            if (Convert.ToInt32(MasterType.ProductsByNonSerializeNoWithPriceList) == productsType)
            {
                XElement barcodeElement = new XElement("BarcodeData");
                barcodeElement.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));
                XElement barcodeElement1 = new XElement("BarcodeData");
                barcodeElement1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));
                XElement barcodeElement2 = new XElement("BarcodeData");
                barcodeElement2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));
                XElement barcodeElement3 = new XElement("BarcodeData");
                barcodeElement3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                mstElement.Add(barcodeElement, barcodeElement1, barcodeElement2, barcodeElement3);
            }
            XElement groupElement = new XElement("GroupData");
            // GroupData here holds TypeId, not GroupId. The PriceListData element is added in the
            // same call right after it, so it is always the last child.
            groupElement.Add(new XAttribute("TypeId", mstType));
            XElement primceListElement = new XElement("PriceListData");
            primceListElement.Add(new XAttribute("PriceListId", priceListId));
            mstElement.Add(groupElement, primceListElement);
            return mstElement;
        }

        /// <summary>
        /// Builds the unique-barcode product request. The GroupData with TypeId is added first,
        /// then five barcode filters when productsType is the unique-barcodes master type, then a
        /// separate GroupData from the GroupId switch.
        /// </summary>
        private XElement GetXElementForUniqueBarcodeProductsMastersSearchByGivenAttributes(int mstType, int productsType, string name)
        {
            XElement mstElement = new XElement("Mst");
            mstElement.Add(new XElement("MstData", new XAttribute("Name", name)));
            XElement groupElement = new XElement("GroupData");
            groupElement.Add(new XAttribute("TypeId", mstType));
            mstElement.Add(groupElement);
            if (Convert.ToInt32(MasterType.ProductsByUniqueBarcodes) == productsType)
            {
                XElement barcodeElement = new XElement("BarcodeData");
                barcodeElement.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));
                XElement barcodeElement1 = new XElement("BarcodeData");
                barcodeElement1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));
                XElement barcodeElement2 = new XElement("BarcodeData");
                barcodeElement2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));
                XElement barcodeElement3 = new XElement("BarcodeData");
                // This BatchBarcodeWithPLU entry is the one barcode kind present here that the
                // four-entry barcode lists above leave out.
                barcodeElement3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU)));
                XElement barcodeElement4 = new XElement("BarcodeData");
                barcodeElement4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                mstElement.Add(barcodeElement, barcodeElement1, barcodeElement2, barcodeElement3, barcodeElement4);
            }
            XElement groupElement1 = new XElement("GroupData");
            // Same GroupId mapping as the other builders. Because the TypeId GroupData was added
            // earlier, case 2 leaves three GroupData siblings: TypeId, then GroupId 1, then
            // GroupId 0.
            switch (productsType)
            {
                case 0:
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement1.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement1.Add(new XAttribute("GroupId", 0));
                    XElement groupElement2 = new XElement("GroupData");
                    groupElement2.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement2);
                    break;
                default:
                    groupElement1.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement1);
            return mstElement;
        }

        #endregion

        #region Get Masters Lists

        /// <summary>
        /// Wraps the single master type in a one-item list, builds the request, and runs the
        /// product-list-with-properties procedure. A null or empty result returns an empty list. A
        /// non-empty result that is not well-formed XML makes XElement.Parse throw XmlException.
        /// </summary>
        public List<ItemMstData> GetItemMstListWithProperties(MstTypeId mstType, MasterType productsType, string name)
        {
            List<ItemMstData> objItemMstLst = new List<ItemMstData>();
            List<int> mTypeList = new List<int>();
            mTypeList.Add(Convert.ToInt32(mstType));
            XElement itemListElement = GetXElementForMastersSerachByGivenAttributes(mTypeList, Convert.ToInt32(productsType), name);
            // The procedure and transaction identifiers are the enum member names produced by
            // ToString. Renaming those enum members changes what is sent to the database.
            string result = dch.GetResultFromDataBase(SPName.USP_ProductMstListWithPro.ToString(), itemListElement, TransType.GetProductMstListWithProperties.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement ItemMstListElements = XElement.Parse(result);
                // A root element with no children leaves the list empty rather than failing.
                if (ItemMstListElements != null && ItemMstListElements.HasElements)
                {
                    // Only direct children of the root are mapped, and the list keeps their
                    // document order.
                    foreach (XElement itemElement in ItemMstListElements.Elements())
                    {
                        ItemMstData objItemMstData = GetItemMstData(itemElement);
                        objItemMstLst.Add(objItemMstData);
                    }
                }
            }

            return objItemMstLst;
        }

        /// <summary>
        /// Builds exactly the same request as GetItemMstListWithProperties. Only the procedure and
        /// transaction type differ, so the non-scrap filtering is done by the database side.
        /// </summary>
        public List<ItemMstData> GetItemMstListWithPropertiesForNonScrapProducts(MstTypeId mstType, MasterType productsType, string name)
        {
            List<ItemMstData> objItemMstLst = new List<ItemMstData>();
            List<int> mTypeList = new List<int>();
            mTypeList.Add(Convert.ToInt32(mstType));
            XElement itemListElement = GetXElementForMastersSerachByGivenAttributes(mTypeList, Convert.ToInt32(productsType), name);
            string result = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstByIsNonScrap.ToString(), itemListElement, TransType.GetTop50ProductMstListByIsNonScrap.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement ItemMstListElements = XElement.Parse(result);
                if (ItemMstListElements != null && ItemMstListElements.HasElements)
                {
                    foreach (XElement itemElement in ItemMstListElements.Elements())
                    {
                        ItemMstData objItemMstData = GetItemMstData(itemElement);
                        objItemMstLst.Add(objItemMstData);
                    }
                }
            }

            return objItemMstLst;
        }

        /// <summary>
        /// Searches by parent id. The builder is given an empty name, so MstData carries Name=""
        /// alongside ParentId.
        /// </summary>
        public List<ItemMstData> GetItemMstListByParentId(MstTypeId mstType, MasterType productsType, long parentId)
        {
            List<ItemMstData> objItemMstLst = new List<ItemMstData>();
            XElement itemListElement = GetXElementForMastersSerachByGivenAttributesForParentId(Convert.ToInt32(mstType), Convert.ToInt32(productsType), parentId, "");
            string result = dch.GetResultFromDataBase(SPName.USP_ProductMstByParentId.ToString(), itemListElement, TransType.GetProductMstListByParentId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement ItemMstListElements = XElement.Parse(result);
                if (ItemMstListElements != null && ItemMstListElements.HasElements)
                {
                    foreach (XElement itemElement in ItemMstListElements.Elements())
                    {
                        ItemMstData objItemMstData = GetItemMstData(itemElement);
                        objItemMstLst.Add(objItemMstData);
                    }
                }
            }

            return objItemMstLst;
        }

        /// <summary>
        /// Unlike the branch builder, TypeId and GroupId sit on the same GroupData element. For
        /// example, type 3 with productsType 0 gives GroupData TypeId="3" GroupId="1". With
        /// productsType 2, a separate GroupData holding only GroupId="1" precedes it.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForParentId(int mstType, int productsType, long parentId, string name)
        {
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("ParentId", parentId), new XAttribute("Name", name)));
            XElement groupElement = new XElement("GroupData");
            groupElement.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Uses the same procedure as GetItemMstListWithPropertiesForNonScrapProducts but a
        /// different transaction type. The serialized-number behaviour therefore depends on the
        /// transaction type together with the barcode filters the request builder adds.
        /// </summary>
        public List<ItemMstData> GetItemMstListBySerializedNo(MstTypeId mstType, MasterType productsType, string name)
        {
            List<ItemMstData> objItemMstLst = new List<ItemMstData>();
            List<int> mTypeList = new List<int>();
            mTypeList.Add(Convert.ToInt32(mstType));
            XElement itemListElement = GetXElementForMastersSerachByGivenAttributes(mTypeList, Convert.ToInt32(productsType), name);
            string result = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstByIsNonScrap.ToString(), itemListElement, TransType.GetProductMstListBySerializedNos.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement ItemMstListElements = XElement.Parse(result);
                if (ItemMstListElements != null && ItemMstListElements.HasElements)
                {
                    foreach (XElement itemElement in ItemMstListElements.Elements())
                    {
                        ItemMstData objItemMstData = GetItemMstData(itemElement);
                        objItemMstLst.Add(objItemMstData);
                    }
                }
            }

            return objItemMstLst;
        }

        /// <summary>
        /// Searches with an inventory flag. The flag is written into MstData by the IsInventory
        /// builder, and the result is mapped like the other list methods.
        /// </summary>
        public List<ItemMstData> GetItemMstListByIsInventory(MstTypeId mstType, MasterType productsType, string name, bool isInventory)
        {
            List<ItemMstData> itemMstLst = new List<ItemMstData>();
            XElement itemListElement = GetXElementForMastersSerachByGivenAttributesForIsInventory(Convert.ToInt32(mstType), Convert.ToInt32(productsType), name, isInventory);
            string result = dch.GetResultFromDataBase(SPName.USP_ProductMstByIsNonRawMaterials.ToString(), itemListElement, TransType.GetProductMstListByIsInventory.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement ItemMstListElements = XElement.Parse(result);
                if (ItemMstListElements != null && ItemMstListElements.HasElements)
                {
                    foreach (XElement itemElement in ItemMstListElements.Elements())
                    {
                        ItemMstData objItemMstData = GetItemMstData(itemElement);
                        itemMstLst.Add(objItemMstData);
                    }
                }
            }

            return itemMstLst;
        }

        private XElement GetXElementForMastersSerachByGivenAttributesForIsInventory(int mstType, int productsType, string name, bool isInventory)
        {
            // Convert.ToInt32 turns the flag into 1 for true and 0 for false, so the attribute is
            // numeric rather than "true"/"false".
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("Name", name), new XAttribute("IsInventory", Convert.ToInt32(isInventory))));
            XElement groupElement = new XElement("GroupData");
            groupElement.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Builds a request for several parents and several type ids. Type ids become TypeData
        /// elements instead of GroupData, so GroupData carries only GroupId. A null or empty list
        /// for either argument simply omits those elements.
        /// </summary>
        private XElement GetXElementForProductsWithParentIds(List<int> typeIdList, int productsType, string name, List<long> parentIdList)
        {
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("Name", name)));
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (long parentId in parentIdList)
                {
                    XElement parentElement = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    mstElement.Add(parentElement);
                }
            }
            // This element is created before the type loop but is only attached after the switch,
            // so it ends up last.
            XElement groupElement = new XElement("GroupData");
            if (typeIdList != null && typeIdList.Count() > 0)
            {
                foreach (int typeId in typeIdList)
                {
                    // Widening to long keeps the value. It only changes the CLR type handed to
                    // XAttribute, and the written text is identical.
                    long typeAsLongId = (long)typeId;
                    XElement typeElement = new XElement("TypeData", new XAttribute("TypeId", typeAsLongId));
                    mstElement.Add(typeElement);
                }
            }
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        //For Multiple Parent ID
        private XElement GetXElementForProductsWithParentIds(int mstType, int productsType, string name, object parentIds, bool isInventory)
        {
            // Name and the 0/1 inventory flag go on MstData. Parent ids are added as separate
            // ParentData elements below.
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("Name", name), new XAttribute("IsInventory", Convert.ToInt32(isInventory))));
            // parentIds may be a List<long> or a single value. The as cast yields null for any
            // other type, including a List<int>, which then takes the single-value path.
            List<long> parentIdsList = parentIds as List<long>;

            // A non-empty List<long> produces one ParentData per entry, in order.
            if (parentIdsList != null && parentIdsList.Count() > 0)
            {
                foreach (long parentId in parentIdsList)
                {
                    long parentAsLongId = (long)parentId;
                    XElement parentElement = new XElement("ParentData", new XAttribute("ParentId", parentAsLongId));
                    mstElement.Add(parentElement);
                }
            }
            else
            {
                // Handles a single value by parsing its text. A boxed long 42 gives "42" and
                // ParentId 42. Text that does not parse, such as "abc" or an empty List<long>
                // whose ToString is its type name, leaves TryParse's output at 0, so ParentId 0 is
                // sent.
                long parentIdAsLongId = 0;
                long.TryParse(parentIds.ToString(), out parentIdAsLongId);
                XElement parentElement = new XElement("ParentData", new XAttribute("ParentId", parentIdAsLongId));
                mstElement.Add(parentElement);
            }
            XElement groupElement = new XElement("GroupData");
            // TypeId and GroupId share this GroupData element, as in the parent-id and inventory
            // builders.
            groupElement.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }


        /// <summary>
        /// Single-parent variant with an inventory flag. Name, ParentId and the 0/1 IsInventory
        /// value all sit on MstData, followed by the shared TypeId plus GroupId element.
        /// </summary>
        private XElement GetXElementForProductsIsInventoryWithParentId(int mstType, int productsType, string name, long parentId, bool isInventory)
        {
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("Name", name), new XAttribute("ParentId", parentId), new XAttribute("IsInventory", Convert.ToInt32(isInventory))));
            XElement groupElement = new XElement("GroupData");
            groupElement.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0:
                    groupElement.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    XElement groupElement1 = new XElement("GroupData");
                    groupElement1.Add(new XAttribute("GroupId", 1));
                    mstElement.Add(groupElement1);
                    break;
                default:
                    groupElement.Add(new XAttribute("GroupId", 0));
                    break;
            }
            mstElement.Add(groupElement);
            return mstElement;
        }

        /// <summary>
        /// Builds a minimal request. MstData holds only TypeId, and no GroupData is added at all,
        /// so productsType has no effect beyond the barcode check below.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(int mstType, int productsType)
        {
            XElement mstElement = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", mstType)));
            //Check raw material or finished product
            if (Convert.ToInt32(MasterType.ProductsByIsRawMaterials) == productsType || Convert.ToInt32(MasterType.ProductsByIsFinishedProducts) == productsType)
            {
                // Raw materials and finished products both get the same single RawMaterial barcode
                // filter. Any other productsType leaves the request with MstData only.
                XElement barcodeElement = new XElement("BarcodeData");
                barcodeElement.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                mstElement.Add(barcodeElement);
            }
            return mstElement;
        }

        #endregion
    }
}
