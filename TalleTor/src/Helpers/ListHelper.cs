/*
 * Builds master-data lists in two ways: by filtering the lists cached on LoginUserSession, and by
 * sending a small XML request through DataConnHelper.GetResultFromDataBase. Each database request
 * names a stored procedure and a transaction type, and each child of the returned XML root becomes
 * one item. The database readers all follow one shape: build the request element, fetch a string,
 * and return an empty list when the string is null or empty or parses to a root with no children.
 * Otherwise they map the reply child by child through GetItemMstData,
 * GetCommonMstDataByGivenXElement, GetCommonMstDataFromParties or AddPartyMstDataToList. The
 * top-50 and all-item readers and the two top-50 group readers return an empty list without
 * querying when LoginUserOptions.GetProductsOnDemand is set.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = BrivaVio.MessageType;

namespace TalleTor.Helpers
{
    // The readers that only PrivoLia's ListHelper holds (GetItemMstData(XElement),
    // GetProductMstDataByName, the Top50 product lists, ...) are the ones this class calls.
    public partial class ListHelper : PrivoLia.ListHelper
    {
        /// <summary>
        /// Most database readers below use this shared instance, but GetTop50ItemMstDataList,
        /// GetAllItemMstDataList and GetTop50ItemMstDataListBasedonSectionId each create a fresh
        /// DataConnHelper per call instead.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Turns the reply string into an XElement; every reader checks the result for null and for
        /// having child elements before mapping anything.
        /// </summary>
        CommonHelper cmh;
        public ListHelper()
        {
            // Both helpers are built here so that every reader can use them straight away; the
            // constructor does no other work.
            dch = new DataConnHelper();
            cmh = new CommonHelper();
        }
        //Manual List
        public List<CommonMstData> GetCommonMstDataList(MstTypeId type)
        {
            // Reads the master rows cached in the session; a null or empty cache yields a new
            // empty list rather than null, so callers can enumerate the result without checks.
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // Keeps only rows of the requested type that are not marked Inactive == 1 and do
                // not have GroupId == 1. GetGroupCommonMstDataList keeps the GroupId == 1 rows
                // instead, so the two split the active rows of a type between them. ToList returns
                // a new list, but its items are the cached objects themselves.
                return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(type)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            }
            else return new List<CommonMstData>();
        }

        public List<ItemMstData> GetItemMstDataList(MstTypeId type)
        {
            // Delegates to the top-50 reader, so the result is whatever USP_LoginMenu returns, and
            // it is empty when products are fetched on demand.
            return GetTop50ItemMstDataList(type);
        }

        public List<ItemMstData> GetTop50ItemMstDataList(MstTypeId type)
        {
            List<ItemMstData> _retVal = new List<ItemMstData>();
            // When the on-demand option is set, no request is made and the empty list is returned
            // as is.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // The request carries the type as its integer value: for a type whose enum value
                // is 5 it is an Mst root holding one MstData child whose TypeId attribute is 5,
                // since Mst.TypeId.ToString() yields the member name.
                XElement mstXElement = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
                var dataString = new DataConnHelper().GetResultFromDataBase(SPName.USP_LoginMenu.ToString(), mstXElement, TransType.GetUserLoginItemMstData.ToString());

                // A null or empty reply leaves the list empty. Only direct children of the parsed
                // root become items, so anything nested inside them is left to GetItemMstData.
                if (!string.IsNullOrEmpty(dataString))
                {
                    var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var mstDataXEle in mstDataXElement.Elements())
                        {
                            // Each child maps to one item in document order; an exception from the
                            // mapping propagates to the caller, because this method has no try
                            // block.
                            ItemMstData _data = GetItemMstData(mstDataXEle);
                            _retVal.Add(_data);
                        }
                    }
                }
            }
            // Every case that does not throw returns a list, never null.
            return _retVal;
        }

        public List<ItemMstData> GetAllItemMstDataList(MstTypeId type)
        {
            List<ItemMstData> _retVal = new List<ItemMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement mstXElement = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
                // Same shape as the top-50 reader, but sent to USP_ImportConversionProcessMst with
                // the GetAllItemMstData transaction type; it obeys the same on-demand check.
                var dataString = new DataConnHelper().GetResultFromDataBase(SPName.USP_ImportConversionProcessMst.ToString(), mstXElement, TransType.GetAllItemMstData.ToString());

                if (!string.IsNullOrEmpty(dataString))
                {
                    var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var mstDataXEle in mstDataXElement.Elements())
                        {
                            ItemMstData _data = GetItemMstData(mstDataXEle);
                            _retVal.Add(_data);
                        }
                    }
                }
            }
            return _retVal;
        }

        public List<CommonMstData> GetTop50ItemMstDataListBasedonSectionId(MstTypeId type, long SectionId , List<long> ProductGroupsList ,int IsNonRawMaterial)
        {
            List<CommonMstData> _retVal = new List<CommonMstData>();
            // Unlike the other item readers, this one has no on-demand check, so it always queries
            // the database.
            XElement mstXElement = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));

                // One GroupData child per id is appended after MstData. ProductGroupsList is
                // enumerated directly, so it must not be null, and an empty list sends only the
                // type. For groups 3 and 7 the root holds MstData, then GroupData 3, then
                // GroupData 7.
                foreach (var group in ProductGroupsList)
                {
                    XElement groupDataXEle = new XElement("GroupData",
                        new XAttribute("GroupId", group));
                
                    mstXElement.Add(groupDataXEle);
                }
                var dataString = string.Empty;
                // Only the value 1 selects this branch. It appends a BarcodeData element carrying
                // the RawMaterial barcode type id and uses its own transaction type; 0, 2 or any
                // other value takes the else branch with no barcode element.
                if(IsNonRawMaterial == 1)
                {
                    XElement groupDataXEle = new XElement("BarcodeData",
                        new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                    mstXElement.Add(groupDataXEle);
                    // This request still carries the MstData type and every GroupData child added
                    // above, followed by the BarcodeData element.
                    dataString = new DataConnHelper().GetResultFromDataBase(SPName.USP_HotelSectionWiseProducts.ToString(), mstXElement, TransType.GetTop50ProductMstListByIsNonRawMaterialsByCommonMstFormat.ToString());
                }
                else
                { 
                     dataString = new DataConnHelper().GetResultFromDataBase(SPName.USP_HotelSectionWiseProducts.ToString(), mstXElement, TransType.GetTop50CommonMstDataList.ToString());
                }

            if (!string.IsNullOrEmpty(dataString))
                {
                    var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var mstDataXEle in mstDataXElement.Elements())
                        {
                            // Rows map through GetCommonMstDataByGivenXElement, so this reader
                            // returns CommonMstData rather than ItemMstData.
                            CommonMstData _data = GetCommonMstDataByGivenXElement(mstDataXEle);
                            _retVal.Add(_data);
                        }
                    }
                }
            
            return _retVal;
        }

        public List<ItemMstData> GetNonSerializedProductMastersListUsingMasterTypeId(MstTypeId typeId)
        {
            List<ItemMstData> _retVal = new List<ItemMstData>();

            // The request is an empty LoginData element with no type attribute. It goes through
            // the shared dch to USP_ProductMst, and there is no on-demand check.
            XElement loginXElement = new XElement("LoginData");

            var dataString = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), loginXElement, TransType.GetNonSerializedProductsData.ToString());

            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        ItemMstData _data = GetItemMstData(mstDataXEle);
                        _retVal.Add(_data);
                    }
                }
            }
            return _retVal;
        }
        public List<MstType> GetTop50GroupList(MstTypeId type)
        {
            List<MstType> _retVal = new List<MstType>();
            // Both top-50 group readers skip the database and return an empty list when products
            // are loaded on demand.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement mstXElement = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
                // Reads group rows from USP_IC_Top50GroupsData; GetTop50GroupsList sends the
                // identical request and differs only in building CommonMstData instead of MstType.
                var dataString = dch.GetResultFromDataBase(SPName.USP_IC_Top50GroupsData.ToString(), mstXElement, TransType.GetGroupList.ToString());
                if (!string.IsNullOrEmpty(dataString))
                {
                    var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var mstDataXEle in mstDataXElement.Elements())
                        {
                            MstType _data = new MstType();
                            // MstId and Name must both be present on each row. A missing attribute
                            // makes .Value throw, and a non-numeric MstId makes Convert.ToInt64
                            // throw FormatException; either one aborts the whole list.
                            _data.Id = Convert.ToInt64(mstDataXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                            _data.Name = mstDataXEle.Attribute(MstType.Attributes.Name.ToString()).Value;
                            _retVal.Add(_data);
                        }
                    }
                }
            }
            return _retVal;
        }
        public List<CommonMstData> GetTop50GroupsList(MstTypeId type)
        {
            List<CommonMstData> _retVal = new List<CommonMstData>();
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement mstXElement = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
                var dataString = dch.GetResultFromDataBase(SPName.USP_IC_Top50GroupsData.ToString(), mstXElement, TransType.GetGroupList.ToString());
                if (!string.IsNullOrEmpty(dataString))
                {
                    var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var mstDataXEle in mstDataXElement.Elements())
                        {
                            CommonMstData _data = new CommonMstData();
                            // Only Id and Name are filled in; the other CommonMstData members are
                            // left as the new object has them.
                            _data.Id = Convert.ToInt64(mstDataXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                            _data.Name = mstDataXEle.Attribute(MstType.Attributes.Name.ToString()).Value;
                            _retVal.Add(_data);
                        }
                    }
                }
            }
            return _retVal;
        }
        public List<MstType> GetGroupList(MstTypeId type)
        {
            List<MstType> _retVal = new List<MstType>();
            XElement mstXElement = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            // Same type request as the top-50 group readers, but sent through
            // USP_MstCommonActivities and without the on-demand check.
            // GetGroupListForConfiguration repeats it and builds CommonMstData instead.
            var dataString = dch.GetResultFromDataBase(SPName.USP_MstCommonActivities.ToString(), mstXElement, TransType.GetGroupList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        MstType _data = new MstType();
                        _data.Id = Convert.ToInt64(mstDataXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                        _data.Name = mstDataXEle.Attribute(MstType.Attributes.Name.ToString()).Value;
                        _retVal.Add(_data);
                    }
                }
            }

            return _retVal;
        }

        public List<CommonMstData> GetGroupListForConfiguration(MstTypeId type)
        {
            List<CommonMstData> _retVal = new List<CommonMstData>();
            XElement mstXElement = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            // Identical request to GetGroupList, with only the result type differing, so a change
            // to the request shape has to be made in both methods.
            var dataString = dch.GetResultFromDataBase(SPName.USP_MstCommonActivities.ToString(), mstXElement, TransType.GetGroupList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        CommonMstData _data = new CommonMstData();
                        _data.Id = Convert.ToInt64(mstDataXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                        _data.Name = mstDataXEle.Attribute(MstType.Attributes.Name.ToString()).Value;
                        _retVal.Add(_data);
                    }
                }
            }

            return _retVal;
        }

        public List<CommonMstData> GetTransportationFeeComponents(MstTypeId type)
        {
            List<CommonMstData> _retVal = new List<CommonMstData>();
            XElement mstXElement = new XElement("Mst",
                new XElement("MstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            // Reads fee components from USP_EduMgmtTransportation, using the same type request and
            // the same Id and Name mapping as the group readers.
            var dataString = dch.GetResultFromDataBase(SPName.USP_EduMgmtTransportation.ToString(), mstXElement, TransType.GetTransportationFeeComponents.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        CommonMstData _data = new CommonMstData();
                        _data.Id = Convert.ToInt64(mstDataXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                        _data.Name = mstDataXEle.Attribute(MstType.Attributes.Name.ToString()).Value;
                        _retVal.Add(_data);
                    }
                }
            }

            return _retVal;
        }

        //Dynamic List

        public List<CommonMstData> GetCommonMstDataList(int typeId)
        {
            // Dynamic counterpart of the MstTypeId overload: the id is compared as given, so an id
            // that no cached row carries gives an empty list.
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(typeId) && x.Inactive != 1 && x.GroupId != 1).ToList();
            }
            else return new List<CommonMstData>();
        }

        public List<CommonMstData> GetGroupCommonMstDataList(int typeId)
        {
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // The same active-row filter as GetCommonMstDataList, but keeping GroupId == 1, so
                // for one id the two methods return complementary sets.
                return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(typeId) && x.Inactive != 1 && x.GroupId == 1).ToList();
            }
            else return new List<CommonMstData>();
        }

        public List<string> GetInstrumentTypeList()
        {
            List<string> _retVal = new List<string>();
            foreach (InstrumentType instrumentType in Enum.GetValues(typeof(InstrumentType)))
            {
                _retVal.Add(LoginUserSession.GetEnumDescription(instrumentType));
            }
            // Sorting uses the default string comparer, so the order is alphabetical by
            // description rather than by enum value, and duplicate descriptions are kept.
            _retVal.Sort();
            return _retVal;
        }

        public List<FusilMenuItemData> GetFusilMenuItemDataListByGivenParentId(string menuItemParentId)
        {
            if (LoginUserSession._FusilMenuItemDataList != null && LoginUserSession._FusilMenuItemDataList.Count > 0)
            {
                // The parent id string is converted inside the predicate. Null becomes 0, and
                // non-numeric text throws FormatException during ToList, as soon as the first
                // cached item is tested.
                return LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemParentId.Equals(Convert.ToInt32(menuItemParentId))).ToList();
            }
            else return new List<FusilMenuItemData>();
        }

        public List<PartyMstData> GetAllPartyMstDataList(MstTypeId type)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            // Party requests use a PartyMst root with one PartyMstData child carrying the type as
            // its integer value.
            XElement mstXElement = new XElement("PartyMst",
                new XElement("PartyMstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            var dataString = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), mstXElement, TransType.GetAllPartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    // The whole parsed root is passed to AddPartyMstDataToList, which maps each
                    // child and catches its own mapping errors.
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<PartyMstData> GetTop50PartyMstDataList(MstTypeId type)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            XElement mstXElement = new XElement("PartyMst",
                new XElement("PartyMstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            // Top-50 party rows come from USP_Top50PartyMstData; the int overload below sends the
            // same request when the caller already holds the numeric type.
            var dataString = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstXElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<PartyMstData> GetTop50PartyMstDataList(int type)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            // The int is written as it is, with no check that it matches a MstTypeId member.
            XElement mstXElement = new XElement("PartyMst",
                new XElement("PartyMstData",
                    new XAttribute(Mst.TypeId.ToString(), type)));
            var dataString = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstXElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<PartyMstData> GetTop50PartyMstDataList(List<int> typeList)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            XElement mstXElement = new XElement("PartyMst");

            // Each type gets its own PartyMstData child, so types 2 and 4 give two children under
            // PartyMst. A null or empty list sends a bare PartyMst root carrying no type at all.
            if (typeList != null && typeList.Count > 0)
            {
                foreach (int typeVal in typeList)
                {
                    var x = new XElement("PartyMstData",
                        new XAttribute(Mst.TypeId.ToString(), typeVal));
                    mstXElement.Add(x);
                }
            }
            var dataString = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstXElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<PartyMstData> GetTop50PartyMstDataListForFinance(List<int> typeList)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            XElement mstXElement = new XElement("PartyMst");

            if (typeList != null && typeList.Count > 0)
            {
                foreach (int typeVal in typeList)
                {
                    var x = new XElement("PartyMstData",
                        new XAttribute(Mst.TypeId.ToString(), typeVal));
                    mstXElement.Add(x);
                }
            }
            // Same multi-type request as GetTop50PartyMstDataList(List<int>), but sent to
            // USP_Top50PartyMstDataWOBalance with its own transaction type.
            var dataString = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstDataWOBalance.ToString(), mstXElement, TransType.GetTop50PartyMstDataListWOBalance.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<PartyMstData> GetTop50PartyMstDataListForFinance(MstTypeId type)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            XElement mstXElement = new XElement("PartyMst",
                new XElement("PartyMstData",
                    new XAttribute(Mst.TypeId.ToString(), Convert.ToInt32(type))));
            // Single-type form of the finance reader, mirroring the MstTypeId top-50 overload but
            // using the WOBalance procedure.
            var dataString = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstDataWOBalance.ToString(), mstXElement, TransType.GetTop50PartyMstDataListWOBalance.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                var mstDataXElement = cmh.ConvertStringToXElement(dataString);

                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    _retVal = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return _retVal;
        }

        public List<CommonMstData> AddCommonMstDataToListFromParties(XElement mstDataXElement)
        {
            List<CommonMstData> _retVal = new List<CommonMstData>();
            // Any exception while mapping is shown in an error box and then swallowed. The
            // returned list holds the rows mapped before the failure, so if the third child
            // throws, the caller gets the first two.
            try
            {
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        CommonMstData _data = GetCommonMstDataFromParties(mstDataXEle);
                        _retVal.Add(_data);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the exception type and stack trace are not
                // kept.
                DataLibCustomMessageBox custmsgbx = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                custmsgbx.ShowDialog();
            }
            return _retVal;
        }

        public CommonMstData GetCommonMstDataFromParties(XElement typeXEle)
        {
            CommonMstData _retval = new CommonMstData();
            // A null element returns a new CommonMstData with nothing set, instead of throwing.
            if (typeXEle != null)
            {
                // Every attribute read without a null test is required: MstId, Name, TypeId,
                // TypeName, VoucherSeriesText, Code, Description, Inactive, ParentId and GroupId.
                // A missing one throws NullReferenceException, which
                // AddCommonMstDataToListFromParties catches.
                _retval.Id = Convert.ToInt64(typeXEle.Attribute(MstType.Attributes.MstId.ToString()).Value);
                _retval.Name = typeXEle.Attribute(MstType.Attributes.Name.ToString()).Value;

                // TypeId, Inactive and GroupId go through Convert.ToInt32 and Id and ParentId
                // through Convert.ToInt64, so text outside those ranges throws OverflowException
                // and non-numeric text throws FormatException.
                _retval.TypeId = Convert.ToInt32(typeXEle.Attribute(MstType.Attributes.TypeId.ToString()).Value);
                _retval.TypeName = typeXEle.Attribute(MstType.Attributes.TypeName.ToString()).Value;

                _retval.VoucherSeriesText = typeXEle.Attribute(MstType.Attributes.VoucherSeriesText.ToString()).Value;

                _retval.Code = typeXEle.Attribute(MstType.Attributes.Code.ToString()).Value;
                _retval.Description = typeXEle.Attribute(MstType.Attributes.Description.ToString()).Value;
                _retval.Inactive = Convert.ToInt32(typeXEle.Attribute(MstType.Attributes.Inactive.ToString()).Value);
                _retval.ParentId = Convert.ToInt64(typeXEle.Attribute(MstType.Attributes.ParentId.ToString()).Value);

                _retval.GroupId = Convert.ToInt32(typeXEle.Attribute(MstType.Attributes.GroupId.ToString()).Value);

                // RoleId is optional; when the attribute is absent, the property keeps the value
                // it already has.
                if (typeXEle.Attribute(MstType.Attributes.RoleId.ToString()) != null)
                    _retval.RoleId = Convert.ToInt32(typeXEle.Attribute(MstType.Attributes.RoleId.ToString()).Value);

                // Only a GroupId of 0 gets a Group, built from ParentId and, when present,
                // ParentName. For ParentId 12 with no ParentName attribute, Group has Id 12 and no
                // name set; rows with any other GroupId leave Group untouched.
                if (_retval.GroupId == 0)
                {
                    MstType _parentMst = new MstType();
                    _parentMst.Id = _retval.ParentId;
                    if (typeXEle.Attribute(MstType.Attributes.ParentName.ToString()) != null)
                        _parentMst.Name = typeXEle.Attribute(MstType.Attributes.ParentName.ToString()).Value;
                    _retval.Group = _parentMst;
                }
            }
            return _retval;
        }

        public List<PartyMstData> AddPartyMstDataToList(XElement mstDataXElement)
        {
            List<PartyMstData> _retVal = new List<PartyMstData>();
            try
            {
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    // Each child goes through GetPartyMstData; on failure the catch below shows
                    // the message, and the rows already added are still returned.
                    foreach (var mstDataXEle in mstDataXElement.Elements())
                    {
                        PartyMstData _data = GetPartyMstData(mstDataXEle);
                        _retVal.Add(_data);
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox custmsgbx = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                custmsgbx.ShowDialog();
            }
            // The result is never null: a null root, a root without children and a failure on the
            // first child all give an empty list.
            return _retVal;
        }
    }
}
