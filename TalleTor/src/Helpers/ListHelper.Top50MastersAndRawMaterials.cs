/*
 * Builds XML filter requests for master-data stored procedures and turns the XML replies into
 * lists of item records, id/name pairs and common master records. A querying method passes a
 * request element, a procedure name and a transaction-type name to dch.GetResultFromDataBase,
 * parses the returned string, and maps each child of the reply's root element to one record. Many
 * request builders share one productsType switch that appends GroupData elements carrying a
 * GroupId. The barcode builders add a BarcodeData element only for particular MasterType values. A
 * null or empty reply, or a root element with no children, yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace TalleTor.Helpers
{
    public partial class ListHelper
    {
        /// <summary>
        /// Puts ParentId and Name on MstData and the master type on GroupData. Trace for mstType 5,
        /// productsType 2: the result is Mst holding MstData, then GroupData GroupId="1", then
        /// GroupData TypeId="5" GroupId="0".
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForParentId(int mstType, int productsType, Int64 parentId, string name)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("ParentId", parentId),
                new XAttribute("Name", name)
                ));

            var gdata = new XElement("GroupData");
            gdata.Add(new XAttribute("TypeId", mstType));
            // Maps productsType to GroupId: 0 gives 1; 1 and any value outside 0..2 give 0; 2
            // gives 0 plus a second GroupData with GroupId 1. The builders below repeat this
            // mapping.
            switch (productsType)
            {
                case 0: gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1: gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2: gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    // gdata2 is attached before gdata, so in the output the untyped GroupId="1"
                    // element comes ahead of the one that carries TypeId.
                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }

        /// <summary>
        /// The single mstType is wrapped in a one-element list because the request builder used
        /// here takes a list of type ids. There is no try block, so a reply that is not well-formed
        /// XML throws from XElement.Parse to the caller.
        /// </summary>
        public List<ItemMstData> GetItemMstListBySerializedNo(MstTypeId mstType, MasterType productsType, string name)
        {
            var dataList = new List<ItemMstData>();
            List<int> mstTypeList = new List<int>();
            mstTypeList.Add(System.Convert.ToInt32(mstType));
            var req = GetXElementForMastersSerachByGivenAttributes(mstTypeList, Convert.ToInt32(productsType), name);
            var res = dch.GetResultFromDataBase(SPName.USP_Top50ProductMstByIsNonScrap.ToString(), req,
                TransType.GetProductMstListBySerializedNos.ToString());
            // A null or empty reply skips parsing and returns the empty list.
            if (!string.IsNullOrEmpty(res))
            {
                var el = XElement.Parse(res);
                if (el != null && el.HasElements)
                {
                    foreach (var xel in el.Elements())
                    {
                        // Each direct child of the reply root becomes one ItemMstData, in reply
                        // order.
                        var obj = GetItemMstData(xel);
                        dataList.Add(obj);
                    }
                }
            }
            return dataList;
        }
        /// <summary>
        /// Builds its request with the IsInventory builder below and sends it to
        /// USP_ProductMstByIsNonRawMaterials. Like the method above, it has no exception handling
        /// around parsing.
        /// </summary>
        public List<ItemMstData> GetItemMstListByIsInventory(MstTypeId mstType, MasterType productsType, string name, bool isInventory)
        {
            var dataList = new List<ItemMstData>();
            // mstType and productsType are both passed as their underlying int values.
            var req = GetXElementForMastersSerachByGivenAttributesForIsInventory(System.Convert.ToInt32(mstType), Convert.ToInt32(productsType), name, isInventory);
            var res = dch.GetResultFromDataBase(SPName.USP_ProductMstByIsNonRawMaterials.ToString(), req,
                TransType.GetProductMstListByIsInventory.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                var el = XElement.Parse(res);
                if (el != null && el.HasElements)
                {
                    foreach (var xel in el.Elements())
                    {
                        var obj = GetItemMstData(xel);
                        dataList.Add(obj);
                    }
                }
            }
            return dataList;
        }

        private XElement GetXElementForMastersSerachByGivenAttributesForIsInventory(int mstType, int productsType, string name, bool isInventory)
        {
            // Convert.ToInt32 writes isInventory as 1 or 0, so the attribute reads IsInventory="1"
            // or "0" rather than True or False.
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("Name", name),
                new XAttribute("IsInventory", Convert.ToInt32(isInventory))
                ));

            var gdata = new XElement("GroupData");
            gdata.Add(new XAttribute("TypeId", mstType));
            // Same productsType-to-GroupId mapping as the parent-id builder: only case 2 adds a
            // second GroupData.
            switch (productsType)
            {
                case 0:
                    gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }


        /// <summary>
        /// Each parent id becomes its own ParentData element and each type id its own TypeData
        /// element. The final GroupData carries only the GroupId. A null or empty list adds no
        /// elements of its kind. Children appear in this order: MstData, every ParentData, every
        /// TypeData, the extra GroupData for productsType 2, then the GroupId element.
        /// </summary>
        private XElement GetXElementForProductsWithParentIds(List<int> typeIdList, int productsType, string name, List<Int64> parentIdList)
        {
            var req = new XElement("Mst",
                new XElement("MstData", new XAttribute("Name", name)));

            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (var parentId in parentIdList)
                {
                    var parentData1 = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    req.Add(parentData1);
                }
            }

            var gdata = new XElement("GroupData");

            if (typeIdList != null && typeIdList.Count() > 0 )
            {
                foreach(int elem in typeIdList)
                {
                    // Widening to Int64 leaves the attribute text unchanged. For example, 7 is
                    // still written as TypeId="7".
                    var value = Convert.ToInt64(elem);
                    var typedata = new XElement("TypeData", new XAttribute("TypeId", value));
                    req.Add(typedata);
                }
            }

            switch (productsType)
            {
                case 0:
                    gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1:
                    gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2:
                    gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }

        /// <summary>
        /// parentIds may be a List&lt;Int64&gt; or a single value. A non-empty list gives one
        /// ParentData per id, and anything else produces exactly one ParentData. parentIds must not
        /// be null, because the fallback branch calls ToString on it.
        /// </summary>
        private XElement GetXElementForProductsWithParentIds(int mstType, int productsType, string name, object parentIds, bool isInventory)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("Name", name),
                new XAttribute("IsInventory", Convert.ToInt32(isInventory))
                ));

            // The as cast yields null for any other collection type, such as List<int> or long[].
            // Such inputs, and an empty List<Int64>, fall through to the single-value branch.
            var parentIdList = parentIds as List<Int64>;
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (var parentId in parentIdList)
                {
                    var parentData1 = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    req.Add(parentData1);
                }
            }
            else
            {
                var dataId = 0L;
                // The ParentId comes from the text of parentIds. 42L gives "42", so ParentId 42. A
                // value that does not parse, such as "abc" or the type name an empty list prints,
                // leaves dataId at 0, so ParentId="0" is sent.
                Int64.TryParse(parentIds.ToString(), out dataId);

                var parentData1 = new XElement("ParentData", new XAttribute("ParentId", dataId));
                req.Add(parentData1);
            }

            var gdata = new XElement("GroupData");
            gdata.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0: gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1: gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2: gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }

        /// <summary>
        /// Handles parent ids the same way as the overload above. Each master type gets its own
        /// GroupData with a TypeId, and the GroupId goes on a separate final GroupData. Trace for
        /// mstTypelist [3, 7] and productsType 0: ParentData elements, then GroupData TypeId="3",
        /// GroupData TypeId="7", then GroupData GroupId="1".
        /// </summary>
        private XElement GetXElementForProductsWithParentIds(List<int> mstTypelist, int productsType, string name, object parentIds, bool isInventory)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("Name", name),
                new XAttribute("IsInventory", Convert.ToInt32(isInventory))
                ));

            var parentIdList = parentIds as List<Int64>;
            if (parentIdList != null && parentIdList.Count() > 0)
            {
                foreach (var parentId in parentIdList)
                {
                    var parentData1 = new XElement("ParentData", new XAttribute("ParentId", parentId));
                    req.Add(parentData1);
                }
            }
            else
            {
                var dataId = 0L;
                Int64.TryParse(parentIds.ToString(), out dataId);

                var parentData1 = new XElement("ParentData", new XAttribute("ParentId", dataId));
                req.Add(parentData1);
            }

            // A null or empty mstTypelist adds no TypeId elements, and the request then carries
            // only GroupId data.
            if (mstTypelist != null && mstTypelist.Count() > 0)
            {
                foreach (var mstId in mstTypelist)
                {
                    XElement groupElem = new XElement("GroupData");
                    groupElem.Add(new XAttribute("TypeId", mstId));
                    req.Add(groupElem);
                }
            }

            var gdata = new XElement("GroupData");
            switch (productsType)
            {
                case 0: gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1: gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2: gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }

        /// <summary>
        /// The single parentId goes on MstData as an attribute rather than in a separate ParentData
        /// element.
        /// </summary>
        private XElement GetXElementForProductsIsInventoryWithParentId(int mstType, int productsType, string name, Int64 parentId, bool isInventory)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("Name", name),
                new XAttribute("ParentId", parentId),
                new XAttribute("IsInventory", Convert.ToInt32(isInventory))
                ));

            var gdata = new XElement("GroupData");
            gdata.Add(new XAttribute("TypeId", mstType));
            switch (productsType)
            {
                case 0: gdata.Add(new XAttribute("GroupId", 1));
                    break;
                case 1: gdata.Add(new XAttribute("GroupId", 0));
                    break;
                case 2: gdata.Add(new XAttribute("GroupId", 0));
                    var gdata2 = new XElement("GroupData");
                    gdata2.Add(new XAttribute("GroupId", 1));

                    req.Add(gdata2);
                    break;
                default: gdata.Add(new XAttribute("GroupId", 0));
                    break;
            }
            req.Add(gdata);
            return req;
        }

        /// <summary>
        /// Sends only the master type, adding a BarcodeData filter with the RawMaterial barcode
        /// type for the raw-material and finished-product listing kinds.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(int mstType, int productsType)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("TypeId", mstType)
                ));

            // productsType is a plain int here, so both sides are compared as ints. Any other
            // value leaves the request without BarcodeData.
            if ((Convert.ToInt32(MasterType.ProductsByIsRawMaterials) == Convert.ToInt32(productsType))
                || (Convert.ToInt32(MasterType.ProductsByIsFinishedProducts) == Convert.ToInt32(productsType)))
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }

            return req;
        }

        /// <summary>
        /// This also writes the RawMaterial barcode type, but only when productsType equals
        /// ProductsByIsNonRawMaterials. For every other value the request holds just MstData.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(int mstType, int productsType)
        {
            var req = new XElement("Mst",
                new XElement("MstData", new XAttribute("TypeId", mstType)));

            if (Convert.ToInt32(MasterType.ProductsByIsNonRawMaterials) == Convert.ToInt32(productsType))
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }

            return req;
        }

        /// <summary>
        /// Same as the two-argument raw-material builder, with Name added to MstData. The
        /// BarcodeData condition is identical.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsRawMaterial(int mstType, int productsType, string name)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("TypeId", mstType),
                new XAttribute("Name", name)
                ));

            if ((Convert.ToInt32(MasterType.ProductsByIsRawMaterials) == Convert.ToInt32(productsType))
                || (Convert.ToInt32(MasterType.ProductsByIsFinishedProducts) == Convert.ToInt32(productsType)))
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }

            return req;
        }

        /// <summary>
        /// Adds SectionId and Name to MstData. BarcodeData appears only for
        /// ProductsByIsNonRawMaterials.
        /// </summary>
        private XElement GetXElementForMastersSerachByGivenAttributesForIsNonRawMaterial(int mstType, int productsType, Int64 sectionId, string name)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("TypeId", mstType),
                new XAttribute("SectionId", sectionId),
                new XAttribute("Name", name)));

            if (Convert.ToInt32(MasterType.ProductsByIsNonRawMaterials) == Convert.ToInt32(productsType))
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }

            return req;
        }

        /// <summary>
        /// Adds Name and LocationId to MstData. BarcodeData with the RawMaterial barcode type is
        /// added only when productsType is ProductsAndLocationWiseRawMaterials.
        /// </summary>
        private XElement GetXElementForMastersSerachForProductsAndLocationWiseRawMaterials(int mstType, int productsType, string name, Int64 locationId)
        {
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("TypeId", mstType),
                new XAttribute("Name", name),
                new XAttribute("LocationId", locationId)));

            if (Convert.ToInt32(MasterType.ProductsAndLocationWiseRawMaterials) == Convert.ToInt32(productsType))
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }

            return req;
        }

        /// <summary>
        /// Top 50 AssetMst,ProductClassification,UomMst,VendorCustCeMst,EmpMst,JobGroupMst,
        /// PaymentTypeMst,DesignationMst,GenericMst,BarcodeMst,PaymentSchTypeMst,ChequeMst,
        /// StaffTypeMst,ResourceLoadMst,VendorCustSeMst,StateMst,SectionMst and SubSectionMst Data.
        /// </summary>
        public List<MstType> GetTop50MstTypeMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            List<int> mstTypeList = new List<int>();
            // The enum is converted to its int value so the list overload can handle single and
            // multiple types the same way.
            mstTypeList.Add(System.Convert.ToInt32(mstType));
            return GetTop50MstTypeMastersFromDataBase(mstTypeList, productsType);
        }

        /// <summary>
        /// Top 50 AssetMst,ProductClassification,UomMst,VendorCustCeMst,EmpMst,JobGroupMst,
        /// PaymentTypeMst,DesignationMst,GenericMst,BarcodeMst,PaymentSchTypeMst,ChequeMst,
        /// StaffTypeMst,ResourceLoadMst,VendorCustSeMst,StateMst,SectionMst and SubSectionMst Data.
        /// </summary>
        public List<MstType> GetTop50MstTypeMastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            var masterDataList = new List<MstType>();

            try
            {
                string resStr = string.Empty;
                // The request is built the same way for both procedures; only the procedure and
                // transaction type chosen below differ.
                var input = GetInputXElementForTop50Masters(mstTypeList, Convert.ToInt32(productsType));

                // The three all-masters listing kinds go to USP_AccMstListByGivenTypeIds. Every
                // other kind goes to USP_IC_Top50CommonMstData.
                if (productsType.Equals(MasterType.AllMasters)
                    || productsType.Equals(MasterType.AllMasterGroups)
                    || productsType.Equals(MasterType.BothAllMasterGroupsAndMasters))
                {
                    resStr = dch.GetResultFromDataBase("USP_AccMstListByGivenTypeIds", input, TransType.GetAllMastersListByGivenTypeIds.ToString());
                }
                else
                {
                    resStr = dch.GetResultFromDataBase(SPName.USP_IC_Top50CommonMstData.ToString(), input, TransType.GetTop50CommonMstDataList.ToString());
                }
                if (!string.IsNullOrEmpty(resStr))
                {
                    var el = XElement.Parse(resStr);
                    if (el != null && el.HasElements)
                    {
                        foreach (var xel in el.Elements())
                        {
                            var obj = new MstType();
                            // Each reply element must carry MstId and Name attributes. A missing
                            // attribute throws NullReferenceException, and a non-numeric MstId
                            // throws FormatException.
                            obj.Id = Convert.ToInt64(xel.Attribute("MstId").Value);
                            obj.Name = xel.Attribute("Name").Value;
                            masterDataList.Add(obj);
                        }
                    }
                }
            }
            catch
            {
            }
            // The empty catch swallows any failure. The returned list then holds the records
            // mapped before the failure, or none if the call or parse failed.
            return masterDataList;
        }

        /// <summary>
        /// Top 50 "Masters along with Product" Data.
        /// </summary>
        public List<CommonMstData> GetTop50ProductMastersFromDataBaseLocationWise(MstTypeId mstType, MasterType productsType, Int64 locationId)
        {
            var commonMstDataList = new List<CommonMstData>();
            // The request is built inline: the master type as an int plus LocationId.
            var req = new XElement("Mst",
                new XElement("MstData",
                new XAttribute("TypeId", Convert.ToInt32(mstType)),
                new XAttribute("LocationId", locationId)
                ));
            // Only the finished-products kind adds the RawMaterial barcode filter. Any other
            // productsType sends just TypeId and LocationId.
            if (MasterType.ProductsByIsFinishedProducts == productsType)
            {
                var barcodeData = new XElement("BarcodeData");
                barcodeData.Add(new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));

                req.Add(barcodeData);
            }
            // The same procedure is called for every productsType; only the presence of
            // BarcodeData changes. Failures are not caught here.
            var res = dch.GetResultFromDataBase(SPName.USP_IsFinishedProductsLocationWise.ToString(), req,
                      TransType.GetTop50ProductMstListByIsFinishedProductsLocationWiseByCommonMstFormat.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                var el = XElement.Parse(res);
                if (el != null && el.HasElements)
                {
                    foreach (var xel1 in el.Elements())
                    {
                        var commonObj = GetCommonMstDataByGivenXElement(xel1);
                        commonMstDataList.Add(commonObj);
                    }
                }
            }
            return commonMstDataList;
        }

        /// <summary>
        /// "Masters" Data.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(int mstType, MasterType productsType)
        {
            var typeIdList = new List<int>();
            // Lets callers pass a raw type id instead of a MstTypeId. The list overload does the
            // work.
            typeIdList.Add(mstType);
            return GetTop50MastersFromDataBase(typeIdList, productsType);
        }

        /// <summary>
        /// "Masters" Data.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            var typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            return GetTop50MastersFromDataBase(typeIdList, productsType);
        }


        /// <summary>
        /// "Masters" Data.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBaseBasedOnParty(MstTypeId mstType, MasterType productsType, CommonMstData party)
        {
            var typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            // Wraps the single type in a list before delegating to the party-aware query.
            return GetTop50MastersFromDataBaseOnParty(typeIdList, productsType, party);
        }

        /// <summary>
        /// "Masters" Data.
        /// </summary>
        public List<CommonMstData> GetAllMastersFromDataBase(MstTypeId mstType, MasterType productsType)
        {
            // The all-masters procedure is called whatever productsType is, though productsType is
            // still passed to the input builder. There is no try block, so call or parse failures
            // reach the caller.
            var commonMstDataList = new List<CommonMstData>();
            string resStr = string.Empty;
            var typeIdList = new List<int>();
            typeIdList.Add(Convert.ToInt32(mstType));
            var input = GetInputXElementForTop50Masters(typeIdList, Convert.ToInt32(productsType));
            resStr = dch.GetResultFromDataBase("USP_AccMstListByGivenTypeIds", input, TransType.GetAllMastersListByGivenTypeIds.ToString());


            if (!string.IsNullOrEmpty(resStr))
            {
                var el = XElement.Parse(resStr);
                if (el != null && el.HasElements)
                {
                    foreach (var xel1 in el.Elements())
                    {
                        // Each reply child is mapped through the same common-master conversion
                        // used by the location-wise query.
                        var commonObj = GetCommonMstDataByGivenXElement(xel1);
                        commonMstDataList.Add(commonObj);
                    }
                }
            }

            return commonMstDataList;
        }

        /// <summary>
        /// "Masters" Data.
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(List<int> mstTypeList, MasterType productsType)
        {
            var commonMstDataList = new List<CommonMstData>();
            // Any exception leaves commonMstDataList as the empty list created above. This
            // includes a null mstTypeList failing at Contains, or a failure inside
            // GetCommonMstResult before its result is assigned.
            try
            {
                // Requests that include the Products type depend on the GetProductsOnDemand login
                // option. Requests without it always fetch.
                if (mstTypeList.Contains(Convert.ToInt32(MstTypeId.Products)))
                {
                    // With on-demand products off, the query runs for every productsType.
                    if (!LoginUserOptions.GetProductsOnDemand)
                    {
                        commonMstDataList = GetCommonMstResult(mstTypeList, productsType);
                    }
                    else
                    {
                        // With on-demand products on, only the three all-masters listing kinds are
                        // fetched. For example, MasterType.Masters returns an empty list here.
                        if (Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.AllMasters))
                         || Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.AllMasterGroups))
                         || Convert.ToInt32(productsType).Equals(Convert.ToInt32(MasterType.BothAllMasterGroupsAndMasters)))
                        {
                            commonMstDataList = GetCommonMstResult(mstTypeList, productsType);
                        }
                    }
                }
                else
                {
                    commonMstDataList = GetCommonMstResult(mstTypeList, productsType);
                }

            }
            catch
            {
            }
            return commonMstDataList;
        }

        /// <summary>
        /// "Masters" Data of one master type: its masters (not its groups).
        /// </summary>
        public List<CommonMstData> GetTop50MastersFromDataBase(MstTypeId mstType)
        {
            // Wraps mstType in a one-element list by way of the MstTypeId overload, so it follows
            // the same Products gating.
            return GetTop50MastersFromDataBase(mstType, MasterType.Masters);
        }
    }
}
