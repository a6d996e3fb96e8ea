/*
 * Builds the XML request elements that filter master and product searches, sends them to the
 * database through dch.GetResultFromDataBase, and turns the returned XML rows into master objects.
 * Each public list method picks one private builder and passes the request with stored procedure
 * and transaction type names taken from enum members. It then parses the result string and maps
 * each child element through a row mapper, returning an empty list when the result is null or
 * empty. The builders share one shape: a root Mst element holding a MstData element with the
 * search Name, followed by ParentData, BarcodeData, GroupData or PriceListData children chosen by
 * the arguments. The productsType switch that sets GroupId is repeated in most builders, so a
 * change to that mapping has to be made in each copy to keep the requests consistent.
 * GetCommonMstDataByGivenXElement maps a single row's attributes onto a CommonMstData without any
 * database call.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        #region Get All Related Needed List in "List<MstType>" data format
        #region GetCommonMasterList
        /// <summary>
        /// To get common master list (Such as Area,Market,Itme,Aprty,Abranch,etc..) based on master type
        /// </summary>
        /// <param name="mstTypeList">Master type Ids to get </param>
        /// <returns>List of master</returns>
        public List<MstType> GetCommonMasterListInMstTypeDataFormat(List<int> mstTypeList, MasterType productsType, String name)
        {
            var resultList = new List<MstType>();
            // The products type enum is converted to its integer value because the builder's
            // switch and barcode checks compare plain ints against it.
            XElement MstXElement = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);

            // The stored procedure and transaction type are sent as the names of SPName and
            // TransType members; a null or empty result string skips parsing and leaves the list
            // empty.
            String resultStr = dch.GetResultFromDataBase(SPName.USP_IC_ProductCmnMstList.ToString(), MstXElement,
                            TransType.GetCommonMstList.ToString());
            if (!String.IsNullOrEmpty(resultStr))
            {
                // XElement.Parse throws on a string that is not well-formed XML, so a malformed
                // result ends the call with an exception rather than an empty list.
                var resultXml = XElement.Parse(resultStr);

                if (resultXml != null && resultXml.HasElements)
                {
                    // Each direct child of the result root is one master row; GetGroupItemMstData
                    // maps it, and rows are added in the order the database returned them.
                    foreach (XElement resultEle in resultXml.Elements())
                    {
                        var tempMstType = GetGroupItemMstData(resultEle);
                        resultList.Add(tempMstType);
                    }
                }
            }
            return resultList;
        }
        #endregion

        #region GetCommonMstDataByGivenXElement
        /// <summary>
        /// Maps one result row onto a CommonMstData by copying each attribute that is present; a
        /// missing attribute leaves that property at its default. Numeric attributes go through
        /// Convert.ToInt64 or Convert.ToInt32, which throw on text that is not a number, so one bad
        /// value aborts the whole mapping.
        /// </summary>
        public CommonMstData GetCommonMstDataByGivenXElement(XElement mstXEle)
        {
            CommonMstData commonMstData = new CommonMstData();
            if (mstXEle.Attribute("MstId") != null)
                commonMstData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            if (mstXEle.Attribute("Name") != null)
                commonMstData.Name = mstXEle.Attribute("Name").Value;
            if (mstXEle.Attribute("TypeId") != null)
                commonMstData.TypeId = Convert.ToInt32(mstXEle.Attribute("TypeId").Value);
            if (mstXEle.Attribute("TypeName") != null)
                commonMstData.TypeName = mstXEle.Attribute("TypeName").Value;
            // ParentId has to be read before the group block further down, because that block
            // copies it into the group's Id.
            if (mstXEle.Attribute("ParentId") != null)
                commonMstData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            if (mstXEle.Attribute("Code") != null)
                commonMstData.Code = mstXEle.Attribute("Code").Value;
            if (mstXEle.Attribute("Description") != null)
                commonMstData.Description = mstXEle.Attribute("Description").Value;
            if (mstXEle.Attribute("Inactive") != null)
                commonMstData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            if (mstXEle.Attribute("GroupId") != null)
                commonMstData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("VoucherSeriesText") != null)
            {
                commonMstData.VoucherSeriesText = mstXEle.Attribute("VoucherSeriesText").Value;
            }
            // if GroupId = 0, then assigning group name and id to MstType
            if (commonMstData.GroupId == 0)
            {
                MstType groupMst = new MstType();
                // The group's Id is taken from ParentId, not from GroupId; for example a row with
                // ParentId=12, GroupId=0 and a GroupName gives a Group with Id 12 and that name.
                groupMst.Id = commonMstData.ParentId;
                // Without a GroupName attribute the group keeps only its Id, and its Name stays at
                // the default.
                if (mstXEle.Attribute("GroupName") != null)
                    groupMst.Name = mstXEle.Attribute("GroupName").Value;

                commonMstData.Group = groupMst;
            }
            return commonMstData;
        }
        #endregion
        #endregion

        #region Get All Related Needed List in "ItemMstData" data format

        #region Get an XElement by using calling method in this class


        #region Get an XElement by using ParentId
        /// <summary>
        /// Builds a search request with parent filters from an untyped parentIds argument; unlike
        /// the general builder, the type Id sits on the same GroupData element as the GroupId. The
        /// name must be non-null, since XAttribute rejects a null value.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesWithParentIds(int mstType, int productsType, String name, object parentIds)
        {
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name)));
            // A non-empty List<long> yields one ParentData per id, in list order; any other value,
            // including an empty List<long>, takes the else branch.
            if (parentIds as List<long> != null && (parentIds as List<long>).Count() > 0)
            {
                foreach (long parentId in parentIds as List<long>)
                {
                    XElement parentIdXMl = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    itemXMl.Add(parentIdXMl);
                }
            }
            else
            {
                long ParentId = 0;
                // TryParse reads the value's text form, so a boxed number such as 42 or the string
                // "42" gives ParentId=42. Text that does not parse, such as an empty List<long>
                // whose ToString is its type name, leaves ParentId at 0, so this branch writes
                // exactly one ParentData.
                long.TryParse(parentIds.ToString(), out ParentId);
                XElement parentIdXMl = new XElement("ParentData", new XAttribute("ParentId", ParentId));
                itemXMl.Add(parentIdXMl);
            }


            // Barcode filters are added only for the serialized search with parent ids; every
            // other type sends no BarcodeData, so it is not limited by barcode kind.
            if (Convert.ToInt32(MasterType.SerializedProductsWithParentIds) == productsType)
            {
                // Each barcode kind is its own BarcodeData element with a single BarcodeTypeId,
                // covering the SerialNo, Manual, Batch and Than members of BarcodeTypeId.
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));

                XElement barcodeXMl3 = new XElement("BarcodeData");
                barcodeXMl3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));

                XElement barcodeXMl4 = new XElement("BarcodeData");
                barcodeXMl4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                itemXMl.Add(barcodeXMl1, barcodeXMl2, barcodeXMl3, barcodeXMl4);
            }


            // This GroupData carries both TypeId and GroupId; the switch below picks the GroupId
            // value from the raw productsType integer.
            XElement groupXMl = new XElement("GroupData");
            groupXMl.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                // productsType 0 asks for GroupId 1, while 1 and any value not listed ask for
                // GroupId 0.
                case 0:
                    groupXMl.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
                // For 2 the request holds two GroupData elements: the extra one with GroupId 1 and
                // no TypeId is added first, and the typed one with GroupId 0 follows. For example,
                // mstType 7 gives GroupData GroupId=1, then GroupData TypeId=7 GroupId=0.
                case 2:
                    groupXMl.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl1 = new XElement("GroupData");
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl1);
                    break;
                default:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
            }
            // The main GroupData is appended last, so it follows every ParentData, BarcodeData and
            // any extra GroupData element.
            itemXMl.Add(groupXMl);
            return itemXMl;
        }
        #endregion
        #region Get an XElement to get general master returns serial,manual,batch,wise
        // Get an XElement To Get General Masters returns Serial,Manual,Batch,Thans based on productTypeId
        private XElement GetXElementForMastersSerachByGivenAttributes(List<int> mstType, int productsType, String name)
        {
            // Used by GetCommonMasterListInMstTypeDataFormat and both property list methods. Each
            // entry of mstType becomes its own GroupData with only a TypeId, so an empty list
            // sends no type element at all. For mstType {3, 5} the request reads MstData,
            // GroupData TypeId=3, GroupData TypeId=5, then any BarcodeData, then the GroupId
            // element or elements.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name)));
            foreach (int mstTypeID in mstType)
            {
                XElement typeXMl = new XElement("GroupData");
                typeXMl.Add(new XAttribute("TypeId", mstTypeID));
                itemXMl.Add(typeXMl);
            }
            // Only two products types add barcode filters: ProductsBySerializedNo sends four kinds
            // and ProductsByStaticAndAUBarcodes sends the Static and AlternativeUnit kinds; every
            // other type sends no BarcodeData.
            if (Convert.ToInt32(MasterType.ProductsBySerializedNo) == productsType)
            {
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));

                XElement barcodeXMl3 = new XElement("BarcodeData");
                barcodeXMl3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));

                XElement barcodeXMl4 = new XElement("BarcodeData");
                barcodeXMl4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                itemXMl.Add(barcodeXMl1, barcodeXMl2, barcodeXMl3, barcodeXMl4);
            }
            else if (Convert.ToInt32(MasterType.ProductsByStaticAndAUBarcodes) == productsType)
            {
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.StaticBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.AlternativeUnitBarcodeProduct)));

                itemXMl.Add(barcodeXMl1, barcodeXMl2);
            }

            // Here the GroupId element carries no TypeId, so type and group filters travel on
            // separate GroupData elements, unlike the parent-id builder.
            XElement groupXMl = new XElement("GroupData");
            switch (productsType)
            {
                case 0:
                    groupXMl.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
                // Case 2 again puts a GroupId 1 element ahead of the GroupId 0 one, giving two
                // group elements after the type and barcode elements.
                case 2:
                    groupXMl.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl1 = new XElement("GroupData");
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl1);
                    break;
                default:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
            }
            itemXMl.Add(groupXMl);
            return itemXMl;
        }
        #endregion
        #region Get an XElement to get Branch wise products masters returns serial,manual,batch,wise
        // Get an XElement To Get Branch wise products masters returns Serial,Manual,Batch,Thans based on productTypeId
        private XElement GetXElementForMastersSerachByGivenAttributesForBranchWise(List<int> mstType, int productsType, String name, long branchId)
        {
            // Same layout as the general builder, except that BranchId travels on MstData next to
            // Name. Only ProductsBySerializedNo adds barcode filters here, so
            // ProductsByStaticAndAUBarcodes sends no BarcodeData from this builder.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name), new XAttribute("BranchId", branchId)));
            foreach (int mstTypeID in mstType)
            {
                XElement typeXMl = new XElement("GroupData");
                typeXMl.Add(new XAttribute("TypeId", mstTypeID));
                itemXMl.Add(typeXMl);
            }
            if (Convert.ToInt32(MasterType.ProductsBySerializedNo) == productsType)
            {
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));

                XElement barcodeXMl3 = new XElement("BarcodeData");
                barcodeXMl3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));

                XElement barcodeXMl4 = new XElement("BarcodeData");
                barcodeXMl4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                itemXMl.Add(barcodeXMl1, barcodeXMl2, barcodeXMl3, barcodeXMl4);
            }

            // GroupId selection matches the other builders: 0 gives 1, 2 gives an extra GroupId 1
            // element plus GroupId 0, and any other value gives 0.
            XElement groupXMl = new XElement("GroupData");
            switch (productsType)
            {
                case 0:
                    groupXMl.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupXMl.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl1 = new XElement("GroupData");
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl1);
                    break;
                default:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
            }
            itemXMl.Add(groupXMl);
            return itemXMl;
        }
        #endregion
        #region Get an XElement to get branch and class wise products masters returns serial,manual,batch,wise
        // Get an XElement To Get branch and class wise products masters returns Serial,Manual,Batch,Thans based on productTypeId
        private XElement GetXElementForMastersSerachByGivenAttributesForBranchAndClassWiseForEducation(int mstTypeList, int productsType, String name, long branchId, long classId, long academicYearId)
        {
            // For this education request every filter, including the single type Id, is an
            // attribute of MstData, so there is no per-type GroupData and no ParentData or
            // BarcodeData. For example, branchId 4, classId 9, academicYearId 2 and type 6 give
            // one MstData with those four attributes besides Name, followed by the GroupId
            // elements.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name), new XAttribute("BranchId", branchId), new XAttribute("ClassId", classId), new XAttribute("AcademicYearId", academicYearId), new XAttribute("TypeId", mstTypeList)));

            XElement groupXMl = new XElement("GroupData");
            // The products type only decides GroupId here; it adds no barcode filter in this
            // builder.
            switch (productsType)
            {
                case 0:
                    groupXMl.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupXMl.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl1 = new XElement("GroupData");
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl1);
                    break;
                default:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
            }
            itemXMl.Add(groupXMl);
            return itemXMl;
        }
        #endregion
        #region Get an XElement to get branch wise products masters returns serial,manual,batch,wise
        // Get an XElement To Get branch wise products masters returns Serial,Manual,Batch,Thans based on productTypeId
        private XElement GetXElementForMastersSerachByGivenAttributesForBranchWiseForEducation(int mstTypeList, int productsType, String name, long branchId)
        {
            // Branch-only form of the education builder: the same MstData-attribute layout,
            // without ClassId and AcademicYearId.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name), new XAttribute("BranchId", branchId), new XAttribute("TypeId", mstTypeList)));

            XElement groupXMl = new XElement("GroupData");
            // Same GroupId mapping as the other builders, including the extra GroupId 1 element
            // for case 2.
            switch (productsType)
            {
                case 0:
                    groupXMl.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupXMl.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl1 = new XElement("GroupData");
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl1);
                    break;
                default:
                    groupXMl.Add(new XAttribute("GroupId", 0));
                    break;
            }
            itemXMl.Add(groupXMl);
            return itemXMl;
        }
        #endregion
        #region Get XElement by using Price list and ItemTypeId
        // To get the search products masters with price list
        private XElement GetXElementForMastersSerachByGivenAttributesForPriceListWise(int mstType, int productsType, String name, long priceListId, List<long> parentIdList)
        {
            // Price-list requests use no productsType switch, so no GroupId is sent; the type Id
            // and price list Id go on their own GroupData and PriceListData elements, which come
            // last.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name)));
            // A null or empty parentIdList sends no ParentData at all, whereas the parent-id
            // builder sends ParentId 0 in that case.
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (long ParentId in parentIdList)
                {
                    XElement parentIdXMl = new XElement("ParentData", new XAttribute("ParentId", ParentId));
                    itemXMl.Add(parentIdXMl);
                }
            }
            // The four-kind barcode filter is added only when productsType equals
            // ProductsByNonSerializeNoWithPriceList.
            if (Convert.ToInt32(MasterType.ProductsByNonSerializeNoWithPriceList) == productsType)
            {
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));

                XElement barcodeXMl3 = new XElement("BarcodeData");
                barcodeXMl3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));

                XElement barcodeXMl4 = new XElement("BarcodeData");
                barcodeXMl4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));
                itemXMl.Add(barcodeXMl1, barcodeXMl2, barcodeXMl3, barcodeXMl4);
            }
            XElement groupXMl = new XElement("GroupData");
            groupXMl.Add(new XAttribute("TypeId", mstType));
            XElement priceListXMl = new XElement("PriceListData");
            priceListXMl.Add(new XAttribute("PriceListId", priceListId));
            // Both elements are added in one call, so GroupData precedes PriceListData at the end
            // of the request.
            itemXMl.Add(groupXMl, priceListXMl);
            return itemXMl;
        }
        #endregion
        #region Get an XElement to get general master returns serial,manual,batch,wise
        // Get an XElement To Get General Masters returns Serial,Manual,Batch,Thans based on productTypeId
        private XElement GetXElementForUniqueBarcodeProductsMastersSearchByGivenAttributes(int mstType, int productsType, String name)
        {
            // Here the typed GroupData is added right after MstData, before any BarcodeData, and
            // the GroupId element comes last.
            XElement itemXMl = new XElement("Mst");
            itemXMl.Add(new XElement("MstData", new XAttribute("Name", name)));
            XElement groupXMl = new XElement("GroupData");
            groupXMl.Add(new XAttribute("TypeId", mstType));
            itemXMl.Add(groupXMl);
            // ProductsByUniqueBarcodes is the only type that adds barcode filters here, five of
            // them, including BatchBarcodeWithPLU, which no other builder in this class sends.
            if (Convert.ToInt32(MasterType.ProductsByUniqueBarcodes) == productsType)
            {
                XElement barcodeXMl1 = new XElement("BarcodeData");
                barcodeXMl1.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)));

                XElement barcodeXMl2 = new XElement("BarcodeData");
                barcodeXMl2.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)));

                XElement barcodeXMl3 = new XElement("BarcodeData");
                barcodeXMl3.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct)));

                XElement barcodeXMl4 = new XElement("BarcodeData");
                barcodeXMl4.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU)));

                XElement barcodeXMl5 = new XElement("BarcodeData");
                barcodeXMl5.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)));

                itemXMl.Add(barcodeXMl1, barcodeXMl2, barcodeXMl3, barcodeXMl4, barcodeXMl5);
            }

            XElement groupXMl1 = new XElement("GroupData");
            // For productsType 2 the extra GroupId 1 element lands after the barcodes and before
            // the GroupId 0 element appended below.
            switch (productsType)
            {
                case 0:
                    groupXMl1.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    groupXMl1.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    groupXMl1.Add(new XAttribute("GroupId", 0));

                    XElement groupXMl2 = new XElement("GroupData");
                    groupXMl2.Add(new XAttribute("GroupId", 1));
                    itemXMl.Add(groupXMl2);
                    break;
                default:
                    groupXMl1.Add(new XAttribute("GroupId", 0));
                    break;
            }
            itemXMl.Add(groupXMl1);
            return itemXMl;
        }
        #endregion

        #endregion
        #region Get Item masters in ItemMstData format
        #region Get Item masters By product masters type (="Default Master" for "Save the Default Products")
        /// <summary>
        /// To Get Item Master List based on master type
        /// Based on masterType & productsType,the returns the serial,manual,batch,...etc wise products
        /// </summary>
        /// <param name="mstType">item masters type Id to get</param>
        /// <param name="productsType">type of products to get</param>
        /// <returns>List of masters with properties</returns>
        public List<ItemMstData> GetItemMstListWithProperties(MstTypeId mstType, MasterType productsType, String name)
        {
            // The single master type is wrapped in a one-item list so the general multi-type
            // builder can be reused; the request therefore carries exactly one typed GroupData.
            var resultList = new List<ItemMstData>();
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            XElement mastersXELement = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            // Rows are mapped with GetItemMstData rather than GetGroupItemMstData, giving
            // ItemMstData objects instead of MstType.
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstListWithPro.ToString(), mastersXELement,
                            TransType.GetProductMstListWithProperties.ToString());
            // A null or empty result returns an empty list, and malformed XML makes XElement.Parse
            // throw.
            if (!String.IsNullOrEmpty(resultStr))
            {
                var resultXml = XElement.Parse(resultStr);
                if (resultXml != null && resultXml.HasElements)
                {
                    foreach (XElement resultEle in resultXml.Elements())
                    {
                        // Each child element of the result root becomes one item, kept in the
                        // order the database returned it.
                        var tempMst = GetItemMstData(resultEle);
                        resultList.Add(tempMst);
                    }
                }
            }
            return resultList;
        }

        // Get Top 50 Items
        public List<ItemMstData> GetItemMstListWithPropertiesForNonScrapProducts(MstTypeId mstType, MasterType productsType, String name)
        {
            // Builds the same request as GetItemMstListWithProperties; only the stored procedure
            // and transaction type differ, so any difference in the rows returned comes from that
            // procedure.
            var resultList = new List<ItemMstData>();
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(Convert.ToInt32(mstType));
            XElement mastersXELement = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            String resultStr = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstByIsNonScrap.ToString(), mastersXELement,
                            TransType.GetTop50ProductMstListByIsNonScrap.ToString());
            if (!String.IsNullOrEmpty(resultStr))
            {
                var resultXml = XElement.Parse(resultStr);
                if (resultXml != null && resultXml.HasElements)
                {
                    // Parsing and mapping match the other list methods, and an empty or null
                    // result gives an empty list.
                    foreach (XElement resultEle in resultXml.Elements())
                    {
                        var tempMst = GetItemMstData(resultEle);
                        resultList.Add(tempMst);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// To Get Item Master List based on master type
        /// Based on masterType & productsType,the returns the serial,manual,batch,...etc wise products
        /// </summary>
        /// <param name="parentId">parent item masters Id to get</param>
        /// <param name="productsType">type of products to get</param>
        /// <returns>List of masters with properties</returns>
        public List<ItemMstData> GetItemMstListByParentId(MstTypeId mstType, MasterType productsType, long parentId)
        {
            var resultList = new List<ItemMstData>();
            // The request comes from a parent-id builder given the master type and products type
            // as ints, the single parentId and an empty search name.
            XElement mastersXELement = GetXElementForMastersSerachByGivenAttributesForParentId(Convert.ToInt32(mstType), Convert.ToInt32(productsType), parentId, "");
            // This method uses its own stored procedure and transaction type, and its result is
            // handled the same way as in the other list methods.
            String resultStr = dch.GetResultFromDataBase(SPName.USP_ProductMstByParentId.ToString(), mastersXELement, TransType.GetProductMstListByParentId.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                var resultXml = XElement.Parse(resultStr);
                if (resultXml != null && resultXml.HasElements)
                {
                    foreach (XElement resultEle in resultXml.Elements())
                    {
                        // Each row is mapped with GetItemMstData, so children of the given parent
                        // come back as ItemMstData in the order returned.
                        var tempMst = GetItemMstData(resultEle);
                        resultList.Add(tempMst);
                    }
                }
            }
            return resultList;
        }
        #endregion
        #endregion
        #endregion
    }
}
