/*
 * Loads lookup lists for pickers and search boxes: storage bins for a location, party lists with
 * cash and bank accounts, item and master lists in several formats, education lists by branch and
 * class, party and branch search results, and pay locations and employees. Most queries build an
 * XML request, send it through dch.GetResultFromDataBase with a stored-procedure name and a
 * transaction type, parse the returned XML, and turn each child element into a data object through
 * lh. The remaining methods pick which lh method to call, or wrap a single type id into a list
 * before calling it. Most methods start from a new list and return it empty when an id is not
 * positive or nothing comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Returns the bins of the given location. The request carries a BinTypeId of "Damaged",
        /// and each returned row is turned into a full record by a separate lh.GetCommonMstData
        /// call on its MstId. A locationId of zero or below returns an empty list without any
        /// query.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetOnlyDamagedBins(long locationId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (locationId > 0)
            {
                // The empty catch below swallows every failure, such as malformed XML or a row
                // without an MstId attribute, and the method then returns whatever rows were added
                // before the failure.
                try
                {
                    // The request has the shape Header/HeaderData, with the location id and the
                    // bin type as attributes of the inner element.
                    XElement xEle = new XElement("Header", new XElement("HeaderData", new XAttribute("LocationId", locationId),
                        new XAttribute("BinTypeId", "Damaged")));

                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetBinList.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetBinList.ToString());

                    if (!String.IsNullOrEmpty(result))
                    {
                        XElement xRoot = XElement.Parse(result);

                        foreach (XElement x in xRoot.Elements())
                        {
                            // Attribute("MstId") returns null when the row lacks that attribute,
                            // so reading .Value throws, and the catch ends the loop at that row.
                            var data = lh.GetCommonMstData(x.Attribute("MstId").Value);
                            list.Add(data);
                        }
                    }
                }
                catch
                {
                }
            }

            return list;
        }
        /// <summary>
        /// Same flow as GetOnlyDamagedBins, but uses a different stored procedure and sends no bin
        /// type, so the request filters by location alone. Each returned row still costs one
        /// lh.GetCommonMstData lookup.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetAllStorageBins(long locationId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (locationId > 0)
            {
                try
                {
                    // Only LocationId is sent here, for example Header/HeaderData with LocationId
                    // 7.
                    XElement xEle = new XElement("Header", new XElement("HeaderData", new XAttribute("LocationId", locationId)));

                    string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetAllStorageBins.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetAllStorageBins.ToString());

                    if (!String.IsNullOrEmpty(result))
                    {
                        XElement xRoot = XElement.Parse(result);

                        foreach (XElement x in xRoot.Elements())
                        {
                            var data = lh.GetCommonMstData(x.Attribute("MstId").Value);
                            list.Add(data);
                        }
                    }
                }
                catch
                {
                }
            }

            return list;
        }
        /// <summary>
        /// Uses its own stored procedure and transaction type, but sends the same Header/HeaderData
        /// request as GetOnlyDamagedBins, including the BinTypeId "Damaged" attribute. The rows are
        /// first copied into xRootList and then looked up one by one.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetStorageBinListNormalAndTransit(long locationId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (locationId > 0)
            {
                try
                {
                    var xRootList = new List<XElement>();

                    XElement xEle = new XElement("Header", new XElement("HeaderData", new XAttribute("LocationId", locationId),
                        new XAttribute("BinTypeId", "Damaged")));

                    string result = dch.GetResultFromDataBase(
                        TalleTor.LandevelEnums.SPName.SpGetStorageBinListNormalAndTransit.ToString(), xEle,
                        TalleTor.LandevelEnums.TransType.GetStorageBinListNormalAndTransit.ToString());

                    if (!String.IsNullOrEmpty(result))
                    {
                        XElement xRoot = XElement.Parse(result);

                        // ToList takes a snapshot of the child elements. An empty or null result
                        // leaves xRootList empty, so the loop below adds nothing.
                        xRootList = xRoot.Elements().ToList();
                    }

                    // A failed lookup or a missing MstId throws into the empty catch, and the list
                    // keeps the rows added before that point.
                    foreach (XElement x in xRootList)
                    {
                        var data = lh.GetCommonMstData(x.Attribute("MstId").Value);
                        list.Add(data);
                    }
                }
                catch
                {
                }
            }

            return list;
        }

        #region Party List with Cash , Bank Account

        /// <summary>
        /// The login option EnableBranchWiseFinancialAccounts decides the source. When it is on,
        /// the list comes from the branch-aware lh call. When it is off, the branch argument is
        /// ignored and lh.GetTop50MastersFromDataBase supplies the list for the type and master
        /// type alone.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(
            TalleTor.LandevelEnums.MstTypeId mstType, 
            TalleTor.LandevelEnums.MasterType masterType, PrivoLia.CommonMstData branch)
        {
            var list = new List<PrivoLia.CommonMstData>();

            // The option is read on every call, so a change to the login options takes effect on
            // the next load.
            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                list = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(mstType, masterType, branch);
            }
            else
            {
                list = lh.GetTop50MastersFromDataBase(mstType, masterType);
            }

            return list;
        }
        /// <summary>
        /// Overload for several master types, using the same option switch. In the branch-wise path
        /// the list returned by lh replaces the local one. In the other path the top-50 results are
        /// copied into the fresh local list with AddRange.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch(
          List<int> mstTypeList,
          TalleTor.LandevelEnums.MasterType masterType, PrivoLia.CommonMstData branch)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                list = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeList, masterType, branch);
            }
            else
            {
                list.AddRange(lh.GetTop50MastersFromDataBase(mstTypeList, masterType));
            }

            return list;
        }

        /// <summary>
        /// Handles a selection change in a party combo box. It reloads the chosen record by id,
        /// either as an alias record or as a plain master record depending on isPartyAlias. It then
        /// resets the combo's items so the record is listed, and returns the record found through
        /// lh. A null data, an Id of zero or below, or a reload that yields no positive Id returns
        /// null and leaves the combo untouched.
        /// </summary>
        public PrivoLia.CommonMstData ComboBoxSelectionChangedPartyAlias(ComboBox combo, PrivoLia.CommonMstData data, List<PrivoLia.CommonMstData> list, bool isPartyAlias)
        {
            if (data != null && data.Id > 0)
            {
                var dataResult = new PrivoLia.CommonMstData();

                // The flag only chooses which lh lookup is used. Both lookups receive the id as a
                // string.
                if (isPartyAlias)
                    dataResult = lh.GetMasterAliasDataFromDataBaseUsingMstId(data.Id.ToString());
                else
                    dataResult = lh.GetMasterDataFromDataBaseUsingMstId(data.Id.ToString());

                if (dataResult != null && dataResult.Id > 0)
                {
                    // Clearing ItemsSource first makes the combo rebind even when the list
                    // assigned next is the same instance it already shows.
                    combo.ItemsSource = null;

                    // This class's ValidateWithGivenIdAndList may append dataResult to the
                    // caller's list, so the list passed on the next line may already contain the
                    // record.
                    combo.ItemsSource = ValidateWithGivenIdAndList(dataResult, list);

                    // The return value comes from lh.ValidateWithGivenIdAndList, not from the
                    // method used for the combo's items on the line above.
                    return lh.ValidateWithGivenIdAndList(dataResult, list);
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// When data is null or has no positive Id, the list comes back unchanged. If the list has
        /// no item with that Id, data is appended to the caller's own list, which is then returned.
        /// If matches exist, only a new list of the matching items is returned. For example, with
        /// ids 1, 2 and 3 and data.Id 2, the result is just the item with id 2. With data.Id 9, the
        /// same list comes back holding 1, 2, 3 and 9.
        /// </summary>
        public List<PrivoLia.CommonMstData> ValidateWithGivenIdAndList(PrivoLia.CommonMstData data, List<PrivoLia.CommonMstData> list)
        {
            if (data != null && data.Id > 0)
            {
                // ToList always yields a list, so the null test below never fails. Count alone
                // decides between the two branches.
                var result = list.Where(x => x.Id.Equals(data.Id)).ToList();

                if (result != null && result.Count == 0)
                    list.Add(data);
                else
                    return result;
            }

            return list;
        }
        
        #endregion

        /// <summary>
        /// Party-format version of the branch switch. With the option off, the branch is ignored
        /// and each type in mstTypeList is fetched with its own lh.GetTop50PartyMstDataList call.
        /// The results are appended in the order of the list, with no merging here. An empty
        /// mstTypeList in that path returns an empty list.
        /// </summary>
        public List<PrivoLia.PartyMstData> GetPartyListWithCashAndBankAccountsBasedOnBranchInPartyMst(
         List<int> mstTypeList,
         TalleTor.LandevelEnums.MasterType masterType, PrivoLia.CommonMstData branch)
        {
            var list = new List<PrivoLia.PartyMstData>();

            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                list = lh.GetPartyListWithCashAndBankAccountsBasedOnBranchInPartyMst(mstTypeList, masterType, branch);
            }
            else
            {
                // One lookup per type, so types 3 and 5 give the type-3 rows followed by the
                // type-5 rows.
                foreach (var mstType in mstTypeList)
                {
                    list.AddRange(lh.GetTop50PartyMstDataList(mstType));
                }
            }

            return list;
        }

        #region get Items By Brand Id
        
        /// <summary>
        /// Queries the masters of one type whose name matches text and that belong to the given
        /// brand, marking the request with the AvailableItems barcode type. A brandId of zero or
        /// below returns an empty list. There is no try here, so database or parse errors reach the
        /// caller.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormatBasedOnBrand(
            TalleTor.LandevelEnums.MstTypeId mstType,
            TalleTor.LandevelEnums.MasterType productType,
            string text,
            long brandId)
        {
            List<PrivoLia.CommonMstData> list = new List<PrivoLia.CommonMstData>();

            if (brandId > 0)
            {
                // Unlike the Header/HeaderData requests above, this request is a single
                // ProductsData element with all four values as attributes. The enums are sent as
                // their integer values.
                XElement xEle = new XElement(
                 "ProductsData",
                       new XAttribute(TalleTor.LandevelEnums.DbAttributes.BarcodeTypeId, Convert.ToInt32(PrivoLia.BarcodeTypeId.AvailableItems)),
                       new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(mstType)),
                       new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, text),
                       new XAttribute(TalleTor.LandevelEnums.DbAttributes.BrandId, brandId));

                string result = dch.GetResultFromDataBase(
                    TalleTor.LandevelEnums.SPName.SpGetMasterListBasedOnBrand.ToString(),
                    xEle, TalleTor.LandevelEnums.TransType.GetMasterListBasedOnBrand.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    // XElement.Parse throws on malformed text rather than returning null, so this
                    // test only filters out a root element that has no children.
                    if (xRoot != null && xRoot.HasElements)
                    {
                        foreach (XElement x in xRoot.Elements())
                        {
                            var data = lh.GetCommonMstDataByGivenXElement(x);
                            list.Add(data);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a Mst/MstData request with the type, location and name, calls SpGetMasterList,
        /// and converts each returned element in place through lh.GetCommonMstDataByGivenXElement.
        /// It does not look up each row separately. Exceptions are not caught here.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormat(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string p, long parentId, long locationId)
        {
            List<PrivoLia.CommonMstData> list = new List<PrivoLia.CommonMstData>();
            string result = string.Empty;

            // The name is sent exactly as given, with no wildcard added, unlike the search methods
            // further down.
            XElement xEle = new XElement(
       "Mst", new XElement("MstData", new XAttribute(
       TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(mstType)),
       new XAttribute(TalleTor.LandevelEnums.DbAttributes.LocationId, locationId),
       new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, p)));

            // Only for CommonProductList is a BarcodeData element added. It sits beside MstData
            // under Mst and carries the AvailableItems barcode type.
            if (TalleTor.LandevelEnums.MasterType.CommonProductList == productType)
            {
                XElement xEle1 = new XElement("BarcodeData");
                xEle1.Add(new XAttribute(TalleTor.LandevelEnums.DbAttributes.BarcodeTypeId, Convert.ToInt32(PrivoLia.BarcodeTypeId.AvailableItems)));

                xEle.Add(xEle1);
            }

            result = dch.GetResultFromDataBase(
                TalleTor.LandevelEnums.SPName.SpGetMasterList.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetMasterList.ToString());

            // A null or empty result returns the empty list without parsing.
            if (!String.IsNullOrEmpty(result))
            {
                XElement xRoot = XElement.Parse(result);

                if (xRoot != null && xRoot.HasElements)
                {
                    foreach (XElement x in xRoot.Elements())
                    {
                        var data = lh.GetCommonMstDataByGivenXElement(x);
                        list.Add(data);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Sends the request to one lh method, chosen by productType. A productType not covered by
        /// a case returns the empty list created here. parentId is passed on only for ItemByParent,
        /// and text is used by every other case.
        /// </summary>
        private List<PrivoLia.ItemMstData> GetItemMstDataListByItemMstDataFormat(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<PrivoLia.ItemMstData>();

            // The enum is switched on as an int, so each case label casts its MasterType member to
            // int to match.
            switch (Convert.ToInt32(productType))
            {
                // Common and ProductSummary use the same lh method, which receives productType so
                // it can tell the two apart.
                case (int)TalleTor.LandevelEnums.MasterType.Common:

                    list = lh.GetCommonMasterListInItemMstDataFormat(mstType, productType, text);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.AllProductsMst:

                    list = lh.GetItemMstListWithProperties(mstType, productType, text);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.ProductSummary:

                    list = lh.GetCommonMasterListInItemMstDataFormat(mstType, productType, text);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.ItemByParent:

                    list = lh.GetItemMstListByParentId(mstType, productType, parentId);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.ItemByIMEI:

                    list = lh.GetItemMstListBySerializedNo(mstType, productType, text);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.ItemByInventory:

                    // The two inventory cases differ only in the last argument, false here and
                    // true for ItemByInventoryAndProductProperties.
                    list = lh.GetItemMstListByIsInventory(mstType, productType, text, false);
                    break;

                case (int)TalleTor.LandevelEnums.MasterType.ItemByInventoryAndProductProperties:

                    list = lh.GetItemMstListByIsInventory(mstType, productType, text, true);
                    break;
            }

            return list;
        }

        /// <summary>
        /// Delegates straight to lh's non-scrap variant. The list created first is replaced by the
        /// returned one. parentId is not passed on.
        /// </summary>
        private List<PrivoLia.ItemMstData> GetItemMstDataListByItemMstDataFormatForNonScrapProducts(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<PrivoLia.ItemMstData>();
            list = lh.GetItemMstListWithPropertiesForNonScrapProducts(mstType, productType, text);
            return list;
        }

        /// <summary>
        /// Wraps the single type into a one-item list of its int value and goes through the list
        /// overload below.
        /// </summary>
        private List<PrivoLia.MstType> GetItemMstDataListByMstTypeDataFormat(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<int>();
            list.Add(Convert.ToInt32(mstType));

            var listData = GetItemMstDataListByMstTypeDataFormat(list, productType, text, parentId);

            return listData;
        }
        /// <summary>
        /// This overload and the three-argument one below end in the same
        /// lh.GetCommonMasterListInMstTypeDataFormat call with the same arguments, since parentId
        /// is not forwarded.
        /// </summary>
        private List<PrivoLia.MstType> GetItemMstDataListByMstTypeDataFormat(List<int> mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<PrivoLia.MstType>();
            list = lh.GetCommonMasterListInMstTypeDataFormat(mstTypeList, productType, text);
            return list;
        }
        private List<PrivoLia.MstType> GetItemMstDataListByMstTypeDataFormat(List<int> mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text)
        {
            return lh.GetCommonMasterListInMstTypeDataFormat(mstTypeList, productType, text);
        }

        /// <summary>
        /// Single-type version for a list of parent ids. It wraps the type into a one-item list
        /// before forwarding.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormat(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, List<long> parentsIdList)
        {
            var list = new List<int>();
            list.Add(Convert.ToInt32(mstType));

            // The cast to object picks the public overload that takes object parentsIdList. A
            // long-typed parent id goes to a different overload instead.
            var listData = GetItemMstDataListByCommonMstDataFormat(list, productType, text, (object)parentsIdList);

            return listData;
        }

        /// <summary>
        /// Public entry point that hands the type list, product type, text and parent ids, typed as
        /// object, to lh.GetCommonMasterListByParentIdInCommonMstDataFormat.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormat(List<int> mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text, object parentsIdList)
        {
            var list = new List<PrivoLia.CommonMstData>();
            list = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeList, productType, text, parentsIdList);
            return list;
        }

        /// <summary>
        /// Single-type version for one parent id. For example, a type with value 4 and parentId 10
        /// becomes the list [4] with parent 10.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormat(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<int>();
            list.Add(Convert.ToInt32(mstType));

            // Because parentId is a long, this call resolves to the private List<int>, long
            // overload rather than the object one.
            var listData = GetItemMstDataListByCommonMstDataFormat(list, productType, text, parentId);

            return listData;
        }

        /// <summary>
        /// Passes the type as an int, together with the price list id and parent ids, to lh's
        /// price-list lookup.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetMstDataListByCommonMstDataFormatByPriceList(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long priceListId, List<long> parentIdList)
        {
            var list = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(mstType), productType, text, priceListId, parentIdList);
            return list;
        }
        /// <summary>
        /// Same argument shape as the price-list method, but the call goes to lh's by-party lookup,
        /// which still receives the value named priceListId.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetMstDataListByCommonMstDataFormatByParty(TalleTor.LandevelEnums.MstTypeId mstType, TalleTor.LandevelEnums.MasterType productType, string text, long priceListId, List<long> parentIdList)
        {
            var list = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(mstType), productType, text, priceListId, parentIdList);
            return list;
        }
        /// <summary>
        /// Fetches the list from lh.GetCommonMasterListInCommonMstDataFormat for all types at once
        /// with a single parent id. This is where the single-type, single-parent overload ends up.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormat(List<int> mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text, long parentId)
        {
            var list = new List<PrivoLia.CommonMstData>();
            list = lh.GetCommonMasterListInCommonMstDataFormat(mstTypeList, productType, text, parentId);
            return list;
        }
        #endregion


        #region For Education

        /// <summary>
        /// Despite its name, mstTypeList holds a single type. Branch, class and academic year are
        /// passed unchanged to the same lh method as
        /// GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(
            TalleTor.LandevelEnums.MstTypeId mstTypeList,
            TalleTor.LandevelEnums.MasterType productType,
            string text,
            long branchId,
            long classId,
            long academicYearId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            list = lh.GetCommonMasterListInCommonMstDataFormatForBranchAndClassWiseForEducation(
                mstTypeList, productType, text, branchId, classId, academicYearId);

            return list;
        }

        /// <summary>
        /// Branch-only variant. It calls the same lh method as
        /// GetMstDataListByCommonMstDataFormatForBranchWiseForEducation with the same arguments.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormatForBranchWiseForEducation(
            TalleTor.LandevelEnums.MstTypeId mstTypeList,
            TalleTor.LandevelEnums.MasterType productType,
            string text,
            long branchId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            list = lh.GetCommonMasterListInCommonMstDataFormatForBranchWiseForEducation(
                mstTypeList, productType, text, branchId);

            return list;
        }

        /// <summary>
        /// Unlike the education variants, this takes a real list of types along with a parent id
        /// and a branch id.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetItemMstDataListByCommonMstDataFormatForBranchWise(
            List<int> mstTypeList,
            TalleTor.LandevelEnums.MasterType productType,
            string text, long parentId, long branchId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            list = lh.GetCommonMasterListInCommonMstDataFormatForBranchWise(
                mstTypeList, productType, text, parentId, branchId);

            return list;
        }

        /// <summary>
        /// Same call and arguments as
        /// GetItemMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetMstDataListByCommonMstDataFormatForBranchAndClassWiseForEducation(TalleTor.LandevelEnums.MstTypeId mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text, long branchId, long classId, long academicYearId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            list = lh.GetCommonMasterListInCommonMstDataFormatForBranchAndClassWiseForEducation(
                mstTypeList, productType, text, branchId, classId, academicYearId);

            return list;
        }

        /// <summary>
        /// Same call and arguments as
        /// GetItemMstDataListByCommonMstDataFormatForBranchWiseForEducation.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetMstDataListByCommonMstDataFormatForBranchWiseForEducation(TalleTor.LandevelEnums.MstTypeId mstTypeList, TalleTor.LandevelEnums.MasterType productType, string text, long branchId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            list = lh.GetCommonMasterListInCommonMstDataFormatForBranchWiseForEducation(
                mstTypeList, productType, text, branchId);

            return list;
        }
        #endregion

        #region Customer Search
        /// <summary>
        /// Search over masters of one type whose names start with the typed text, with the result
        /// rows converted by lh.AddCommonMstDataToListFromParties. Any failure is swallowed and an
        /// empty list is returned, since the list is only assigned after a successful parse.
        /// </summary>
        private List<PrivoLia.CommonMstData> GetCommonMstListLoadingFromPartiesForSearch(string text, TalleTor.LandevelEnums.MstTypeId typeId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            try
            {
                // A trailing "%" is appended to the text, so typing "Ra" sends "Ra%". The name
                // sits on the outer Mst element, while the type goes on the child MstData.
                XElement xMstSaveGet = new XElement("Mst"
                   , new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, text + "%")

               );

                // The type enum is converted to an integer, so the request carries the enum's
                // number, like the other lookups here.
                XElement xElementMs = new XElement("MstData", new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(typeId)));

                xMstSaveGet.Add(xElementMs);

                // Uses the same stored procedure as UserWiseBranchListLoadingForSearch, but with
                // the GetMasterByType transaction type instead of GetMasterListByType.
                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetMasterListByType.ToString(), xMstSaveGet, TalleTor.LandevelEnums.TransType.GetMasterByType.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        if (xRoot != null && xRoot.HasElements)
                        {
                            list = lh.AddCommonMstDataToListFromParties(xRoot);
                        }
                    }
                }
            }
            catch
            {
            }

            return list;
        }
        /// <summary>
        /// Searches branches by name prefix and limits them to the logged-in user by sending the
        /// session's user id. Errors are swallowed and yield an empty list.
        /// </summary>
        private List<PrivoLia.PartyMstData> UserWiseBranchListLoadingForSearch(string text)
        {
            var list = new List<PrivoLia.PartyMstData>();

            try
            {
                // Here type, user id and name are all attributes of a single MstData element,
                // unlike the search methods around it, which put the name on Mst.
                XElement xMstSaveGet = new XElement("Mst", new XElement("MstData", new XAttribute(
                    TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch)),
                    new XAttribute(TalleTor.LandevelEnums.DbAttributes.UserId, TalleTor.Constants.LoginUserSession._userId),
                    new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, text + "%"))
               );

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetMasterListByType.ToString(), xMstSaveGet, TalleTor.LandevelEnums.TransType.GetMasterListByType.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        if (xRoot != null && xRoot.HasElements)
                        {
                            list = lh.AddPartyMstDataToList(xRoot);
                        }
                    }
                }
            }
            catch
            {
            }

            return list;
        }
        /// <summary>
        /// Party search for one type by name prefix. It calls SpGetPartyMstDataByType, and
        /// lh.AddPartyMstDataToList converts the whole root element. Errors return an empty list.
        /// </summary>
        public List<PrivoLia.PartyMstData> PartyListLoadingForSearch(string text, TalleTor.LandevelEnums.MstTypeId typeId)
        {
            var list = new List<PrivoLia.PartyMstData>();

            try
            {
                // The "%" suffix turns the text into a prefix pattern. For example, "Ka" is sent
                // as "Ka%".
                XElement xMstSaveGet = new XElement("Mst"
                   , new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, text + "%")
               );
                XElement xElementMs = new XElement("MstData", new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(typeId)));

                xMstSaveGet.Add(xElementMs);

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetPartyMstDataByType.ToString(), xMstSaveGet, TalleTor.LandevelEnums.TransType.GetPartyMstDataByType.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        if (xRoot != null && xRoot.HasElements)
                        {
                            list = lh.AddPartyMstDataToList(xRoot);
                        }
                    }
                }
            }
            catch
            {
            }

            return list;
        }

        /// <summary>
        /// Multi-type version of the party search. It sends one request covering every type in
        /// typeList, with the same stored procedure and conversion.
        /// </summary>
        public List<PrivoLia.PartyMstData> PartyListLoadingForSearch(string text, List<int> typeList)
        {
            var list = new List<PrivoLia.PartyMstData>();

            try
            {
                XElement xMstSaveGet = new XElement("Mst"
                   , new XAttribute(TalleTor.LandevelEnums.DbAttributes.Name, text + "%")
               );
                // One MstData child is added per type id, so the types 2 and 5 give two MstData
                // elements under Mst. An empty typeList sends only the name.
                foreach (int i in typeList)
                {
                    XElement xElementMs = new XElement("MstData", new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, i));

                    xMstSaveGet.Add(xElementMs);
                }

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetPartyMstDataByType.ToString(), xMstSaveGet, TalleTor.LandevelEnums.TransType.GetPartyMstDataByType.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        if (xRoot != null && xRoot.HasElements)
                        {
                            list = lh.AddPartyMstDataToList(xRoot);
                        }
                    }
                }
            }
            catch
            {
            }

            return list;
        }
        #endregion


        #region Locations
        /// <summary>
        /// Lists the pay locations of a branch. The request is a bare MstData element with the
        /// PayLocation type and the branch id. Each returned MstId is then reloaded with its own
        /// lh.GetMasterDataFromDataBaseUsingMstId call. A branchId of zero or below returns an
        /// empty list, and errors are not caught here.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetPayLocationsBasedOnBranchId(long branchId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (branchId > 0)
            {
                // Unlike the other requests in this file, MstData is the root element here, with
                // no Mst or Header wrapper around it.
                XElement xEle = new XElement("MstData", new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PayLocation)),
                    new XAttribute(TalleTor.LandevelEnums.DbAttributes.BranchId, branchId));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetAllEmployeesBranchIdBased.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetMasterListBranchIdBased.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        foreach (XElement x in xRoot.Elements())
                        {
                            // Rows without an MstId attribute are skipped instead of failing the
                            // whole load.
                            if (x.Attribute(TalleTor.LandevelEnums.DbAttributes.MstId) != null)
                            {
                                var data = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute(TalleTor.LandevelEnums.DbAttributes.MstId).Value);

                                // Only records with a positive Id are kept, so a lookup that fails
                                // to resolve drops that row silently.
                                if (data != null && data.Id > 0)
                                    list.Add(data);
                            }
                        }
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Lists the employees of a pay location. Rows are keyed by their EmployeeId attribute, and
        /// each id is reloaded through the same master lookup used for pay locations. A
        /// payLocationId of zero or below returns an empty list, and errors propagate.
        /// </summary>
        public List<PrivoLia.CommonMstData> GetEmployeesListBasedOnPayLocationId(long payLocationId)
        {
            var list = new List<PrivoLia.CommonMstData>();

            if (payLocationId > 0)
            {
                XElement xEle = new XElement("MstData", new XAttribute(TalleTor.LandevelEnums.DbAttributes.TypeId, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmployeePay)),
                    new XAttribute(TalleTor.LandevelEnums.DbAttributes.PayLocationId, payLocationId));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpGetAllPayLocationEmployeesBranchStore.ToString(), xEle, TalleTor.LandevelEnums.TransType.GetMasterListSchoolBranchEmployeeBranchStoreIdBased.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    XElement xRoot = XElement.Parse(result);

                    if (xRoot != null && xRoot.HasElements)
                    {
                        foreach (XElement x in xRoot.Elements())
                        {
                            // Rows without an EmployeeId are skipped, and a lookup without a
                            // positive Id is dropped, as in GetPayLocationsBasedOnBranchId.
                            if (x.Attribute(TalleTor.LandevelEnums.DbAttributes.EmployeeId) != null)
                            {
                                var data = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute(TalleTor.LandevelEnums.DbAttributes.EmployeeId).Value);

                                if (data != null && data.Id > 0)
                                    list.Add(data);
                            }
                        }
                    }
                }
            }

            return list;
        }
        #endregion
    }
}
