/*
 * Fetches lists of master records and lists cached for the session, for use in pickers and
 * lookups. Most methods build a small XML request carrying a type id, send it through
 * DataConnHelper.GetResultFromDataBase with a stored procedure name and a transaction type name,
 * parse the returned string with CommonHelper.ConvertStringToXElement, and map each direct child
 * of the parsed root to one list entry. Other methods run no query and only filter lists already
 * held on LoginUserSession. Several loaders return an empty list without querying when
 * LoginUserOptions.GetProductsOnDemand is true. An empty response or a root with no children
 * always gives an empty list, never null.
 */
using PrivoLia.Helpers;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public partial class ListHelper
    {
        /// <summary>
        /// Shared connection helper created in the constructor; the methods that use it depend on
        /// that constructor having run, while some loaders create their own DataConnHelper per call
        /// instead.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// One parser instance shared by every method that turns a database result string into an
        /// XElement.
        /// </summary>
        CommonHelper cmh = new CommonHelper();
        public ListHelper()
            : base()
        {
            dch = new DataConnHelper();
        }
        #region GetList
        /// <summary>
        /// Runs no query: it filters the master list cached on LoginUserSession by the numeric
        /// value of the enum, so a type whose value is 5 keeps only entries whose TypeId is 5.
        /// </summary>
        public List<CommonMstData> GetCommonMstDataList(MstTypeId type)
        {
            // A null or empty cache yields a new empty list, so callers can enumerate the result
            // without a null check.
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // ToList copies the matching entries into a new list, so adding to or removing
                // from the result leaves the cached session list unchanged.
                return LoginUserSession._LoginMstDataList.Where(mst => mst.TypeId == Convert.ToInt32(type)).ToList();
            }
            return new List<CommonMstData>();
        }
        public List<ItemMstData> GetItemMstDataList(MstTypeId type)
        {
            // Delegates entirely, so this method follows the same on-demand rule and returns the
            // same limited result as GetTop50ItemMstDataList.
            return GetTop50ItemMstDataList(type);
        }
        public List<ItemMstData> GetTop50ItemMstDataList(MstTypeId type)
        {
            List<ItemMstData> mstDataList = new List<ItemMstData>();
            // When products are loaded on demand, no query is sent and the method returns an empty
            // list; callers must then fetch items some other way.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                // Request shape is a Mst root with one MstData child whose TypeId attribute holds
                // the enum's integer value.
                XElement ItemElement = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
                // Uses a new DataConnHelper for this call rather than the shared dch field.
                string mstData = new DataConnHelper().GetResultFromDataBase(SPName.USP_LoginMenu.ToString(), ItemElement, TransType.GetUserLoginItemMstData.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                    // A parsed root with no child elements is treated like an empty response and
                    // leaves the list empty.
                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        // One ItemMstData per direct child of the root, kept in the order the
                        // database returned them.
                        foreach (var item in mstDataXElement.Elements())
                        {
                            ItemMstData mstDataObj = GetItemMstData(item);
                            mstDataList.Add(mstDataObj);
                        }
                    }
                }
            }
            return mstDataList;
        }

        public List<ItemMstData> GetAllItemMstDataList(MstTypeId type)
        {
            List<ItemMstData> mstDataList = new List<ItemMstData>();
            // Same on-demand rule and request shape as the top-50 loader; only the procedure and
            // transaction type differ, so the database decides how many items come back.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement ItemElement = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
                string mstData = new DataConnHelper().GetResultFromDataBase(SPName.USP_ImportConversionProcessMst.ToString(), ItemElement, TransType.GetAllItemMstData.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var item in mstDataXElement.Elements())
                        {
                            ItemMstData mstDataObj = GetItemMstData(item);
                            mstDataList.Add(mstDataObj);
                        }
                    }
                }
            }
            return mstDataList;
        }

        /// <summary>
        /// Unlike the other product loaders this ignores GetProductsOnDemand and always queries.
        /// Each id in ProductGroupsList becomes one GroupData element, so the list must not be
        /// null; an empty list sends only the type and section.
        /// </summary>
        public List<CommonMstData> GetTop50ItemMstDataListBasedonSectionId(MstTypeId type, long SectionId, List<long> ProductGroupsList, int IsNonRawMaterial)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            XElement ItemElement = new XElement("Mst",
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type)), new XAttribute("SectionId", SectionId)));
            // A group id appearing twice in the list becomes two identical GroupData elements;
            // nothing here removes duplicates.
            foreach (var item in ProductGroupsList)
            {
                XElement groupXelement = new XElement("GroupData", new XAttribute("GroupId", item));
                ItemElement.Add(groupXelement);
            }
            string mstData = string.Empty;
            // Only the value 1 adds a BarcodeData element carrying the RawMaterial barcode type
            // and selects the first transaction; 0 or any other value takes the else branch, with
            // no barcode element.
            if (IsNonRawMaterial == 1)
            {
                XElement BarcodeElement = new XElement("BarcodeData", new XAttribute("BarcodeTypeId", Convert.ToInt32(BarcodeTypeId.RawMaterial)));
                ItemElement.Add(BarcodeElement);
                mstData = new DataConnHelper().GetResultFromDataBase(SPName.USP_HotelSectionWiseProducts.ToString(), ItemElement, TransType.GetTop50ProductMstListByIsNonRawMaterialsByCommonMstFormat.ToString());
            }
            else
            {
                mstData = new DataConnHelper().GetResultFromDataBase(SPName.USP_HotelSectionWiseProducts.ToString(), ItemElement, TransType.GetTop50CommonMstDataList.ToString());
            }
            // Both branches leave mstData as a string, so an empty result from either one reaches
            // this check and yields an empty list.
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        // Children map to CommonMstData here, not ItemMstData as in the other
                        // product loaders, so the caller receives common master records.
                        CommonMstData mstDataObj = GetCommonMstDataByGivenXElement(item);
                        mstDataList.Add(mstDataObj);
                    }
                }
            }
            return mstDataList;
        }
        /// <param name="typeId"></param> Type Id for MstType
        /// <returns>List of Item Masters</returns>
        public List<ItemMstData> GetNonSerializedProductMastersListUsingMasterTypeId(MstTypeId typeId)
        {
            List<ItemMstData> mstDataList = new List<ItemMstData>();
            // The request is a bare LoginData element with no attributes, so what comes back is
            // set by the procedure and transaction type alone.
            XElement ItemElement = new XElement("LoginData");

            // Uses the shared dch instance; unlike the item loaders above, this one ignores
            // GetProductsOnDemand and always queries.
            string mstData = dch.GetResultFromDataBase(SPName.USP_ProductMst.ToString(), ItemElement, TransType.GetNonSerializedProductsData.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        // Each child maps through the same GetItemMstData call used by the product
                        // loaders, so both paths give ItemMstData shaped alike.
                        ItemMstData mstDataObj = GetItemMstData(item);
                        mstDataList.Add(mstDataObj);
                    }
                }
            }
            return mstDataList;
        }

        public List<MstType> GetTop50GroupList(MstTypeId type)
        {
            List<MstType> mstDataList = new List<MstType>();
            // Groups obey the same on-demand rule as products; when it is set, an empty list comes
            // back without a query.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement ItemElement = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
                string mstData = dch.GetResultFromDataBase(SPName.USP_IC_Top50GroupsData.ToString(), ItemElement, TransType.GetGroupList.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var item in mstDataXElement.Elements())
                        {
                            MstType mstDataObj = new MstType();
                            // Each child must carry MstId and Name attributes; a missing attribute
                            // makes Value throw and a non-numeric MstId makes Convert throw, and
                            // neither is caught here, so the caller gets the exception.
                            mstDataObj.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                            mstDataObj.Name = item.Attribute("Name").Value;
                            mstDataList.Add(mstDataObj);
                        }
                    }
                }
            }
            return mstDataList;
        }

        public List<CommonMstData> GetTop50GroupsList(MstTypeId type)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            // Same request and the same procedure as GetTop50GroupList; only the result type
            // differs, CommonMstData instead of MstType, with only Id and Name filled in.
            if (!LoginUserOptions.GetProductsOnDemand)
            {
                XElement ItemElement = new XElement("Mst",
                  new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
                string mstData = dch.GetResultFromDataBase(SPName.USP_IC_Top50GroupsData.ToString(), ItemElement, TransType.GetGroupList.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                    if (mstDataXElement != null && mstDataXElement.HasElements)
                    {
                        foreach (var item in mstDataXElement.Elements())
                        {
                            CommonMstData mstDataObj = new CommonMstData();
                            mstDataObj.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                            mstDataObj.Name = item.Attribute("Name").Value;
                            mstDataList.Add(mstDataObj);
                        }
                    }
                }
            }
            return mstDataList;
        }

        public List<MstType> GetGroupList(MstTypeId type)
        {
            List<MstType> mstDataList = new List<MstType>();
            // Sends the same request shape as the top-50 group loader, but to the
            // common-activities procedure and without the on-demand check, so it always queries.
            XElement ItemElement = new XElement("Mst",
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            string mstData = dch.GetResultFromDataBase(SPName.USP_MstCommonActivities.ToString(), ItemElement, TransType.GetGroupList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        MstType mstDataObj = new MstType();
                        mstDataObj.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                        mstDataObj.Name = item.Attribute("Name").Value;
                        mstDataList.Add(mstDataObj);
                    }
                }
            }
            return mstDataList;
        }

        public List<CommonMstData> GetGroupListForConfiguration(MstTypeId type)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            // Identical query to GetGroupList; entries are returned as CommonMstData with only Id
            // and Name set.
            XElement ItemElement = new XElement("Mst",
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            string mstData = dch.GetResultFromDataBase(SPName.USP_MstCommonActivities.ToString(), ItemElement, TransType.GetGroupList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        CommonMstData mstDataObj = new CommonMstData();
                        mstDataObj.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                        mstDataObj.Name = item.Attribute("Name").Value;
                        mstDataList.Add(mstDataObj);
                    }
                }
            }
            return mstDataList;
        }

        public List<CommonMstData> GetTransportationFeeComponents(MstTypeId type)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            XElement ItemElement = new XElement("Mst",
              new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            // The fee components come back as plain id and name pairs, read from the MstId and
            // Name attributes like the group lists.
            string mstData = dch.GetResultFromDataBase(SPName.USP_EduMgmtTransportation.ToString(), ItemElement, TransType.GetTransportationFeeComponents.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        CommonMstData mstDataObj = new CommonMstData();
                        mstDataObj.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                        mstDataObj.Name = item.Attribute("Name").Value;
                        mstDataList.Add(mstDataObj);
                    }
                }
            }
            return mstDataList;
        }
        /// <param name="typeId"></param> Type Id for MstType
        /// <returns>List of Common Masters</returns>
        public List<CommonMstData> GetCommonMstDataList(int typeId)
        {
            // Integer overload of the cached lookup for callers that hold a raw type id, with the
            // same null or empty cache rule and the same copying of the matches.
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                return LoginUserSession._LoginMstDataList.Where(mst => mst.TypeId == typeId).ToList();
            }
            return new List<CommonMstData>();
        }

        public List<string> GetInstrumentTypeList()
        {
            List<string> InstrumentlList = new List<string>();
            // Enum.GetValues yields one entry per defined value in order of the underlying value,
            // but the Sort below replaces that order with order by description text.
            foreach (InstrumentType typeObj in Enum.GetValues(typeof(InstrumentType)))
            {
                InstrumentlList.Add(LoginUserSession.GetEnumDescription(typeObj));
            }
            // Sorting uses the default string comparer, which is culture-sensitive; two values
            // sharing a description both stay in the list.
            InstrumentlList.Sort();
            return InstrumentlList;
        }

        public List<LandevelMenuItemData> GetLandevelMenuItemDataListByGivenParentId(string menuItemParentId)
        {
            // Filters the cached menu items without a query; a null or empty cache gives an empty
            // list.
            if (LoginUserSession._LandevelMenuItemDataList != null && LoginUserSession._LandevelMenuItemDataList.Count > 0)
            {
                // Parent ids are compared as text, so a parent id of 12 matches "12" but not "012"
                // or " 12".
                return LoginUserSession._LandevelMenuItemDataList.Where(mst => mst.MenuItemParentId.ToString() == menuItemParentId).ToList();
            }
            return new List<LandevelMenuItemData>();
        }
        public List<PartyMstData> GetAllPartyMstDataList(MstTypeId type)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            // Party requests use a PartyMst root with one PartyMstData child carrying the type id,
            // not the Mst or MstData names used by the master loaders.
            XElement mstElement = new XElement("PartyMst",
              new XElement("PartyMstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            string mstData = dch.GetResultFromDataBase(SPName.USP_AccountMst.ToString(), mstElement, TransType.GetAllPartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    // The initial empty list is replaced by the helper's result; the helper
                    // catches its own mapping errors, so this assignment always gets a list.
                    mstDataList = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return mstDataList;
        }
        public List<PartyMstData> GetTop50PartyMstDataList(MstTypeId type)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            XElement mstElement = new XElement("PartyMst",
              new XElement("PartyMstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            // Party loaders have no on-demand check and always query.
            string mstData = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    mstDataList = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return mstDataList;
        }
        public List<PartyMstData> GetTop50PartyMstDataList(int type)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            // Integer overload for callers holding a raw type id; the value goes into the
            // attribute unchanged, where the enum overload converts it first.
            XElement mstElement = new XElement("PartyMst",
              new XElement("PartyMstData", new XAttribute("TypeId", type)));
            string mstData = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    mstDataList = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return mstDataList;
        }
        public List<PartyMstData> GetTop50PartyMstDataList(List<int> typeList)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            XElement mstElement = new XElement("PartyMst");
            XElement typeXEle;
            // A null or empty list sends a bare PartyMst root with no type filter; the database
            // decides what that returns.
            if (typeList != null && typeList.Count > 0)
            {
                // Each type id becomes its own PartyMstData child, so ids 1 and 3 produce two
                // children in that order.
                foreach (int item in typeList)
                {
                    typeXEle = new XElement("PartyMstData", new XAttribute("TypeId", item));
                    mstElement.Add(typeXEle);
                }
            }
            string mstData = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstData.ToString(), mstElement, TransType.GetTop50PartyMstDataList.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                // The variable that held the last request child is reused to hold the parsed
                // response; the request has already been sent, so nothing depends on its earlier
                // value.
                typeXEle = cmh.ConvertStringToXElement(mstData);
                if (typeXEle != null && typeXEle.HasElements)
                {
                    mstDataList = AddPartyMstDataToList(typeXEle);
                }
            }
            return mstDataList;
        }
        public List<PartyMstData> GetTop50PartyMstDataListForFinance(List<int> typeList)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            XElement mstElement = new XElement("PartyMst");
            XElement typeXEle;
            if (typeList != null && typeList.Count > 0)
            {
                foreach (int item in typeList)
                {
                    typeXEle = new XElement("PartyMstData", new XAttribute("TypeId", item));
                    mstElement.Add(typeXEle);
                }
            }
            // Same request shape as GetTop50PartyMstDataList with a type list, but sent to the
            // procedure and transaction type named WOBalance.
            string mstData = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstDataWOBalance.ToString(), mstElement, TransType.GetTop50PartyMstDataListWOBalance.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                typeXEle = cmh.ConvertStringToXElement(mstData);
                if (typeXEle != null && typeXEle.HasElements)
                {
                    mstDataList = AddPartyMstDataToList(typeXEle);
                }
            }
            return mstDataList;
        }

        public List<PartyMstData> GetTop50PartyMstDataListForFinance(MstTypeId type)
        {
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            XElement mstElement = new XElement("PartyMst",
              new XElement("PartyMstData", new XAttribute("TypeId", Convert.ToInt32(type))));
            // Single-type form of the finance loader, using the same procedure and transaction
            // type as the list form.
            string mstData = dch.GetResultFromDataBase(SPName.USP_Top50PartyMstDataWOBalance.ToString(), mstElement, TransType.GetTop50PartyMstDataListWOBalance.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                XElement mstDataXElement = cmh.ConvertStringToXElement(mstData);
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    mstDataList = AddPartyMstDataToList(mstDataXElement);
                }
            }
            return mstDataList;
        }

        #region AddCommonMstDataToList
        /// <summary>
        /// Maps each child of the given element to a CommonMstData through
        /// GetCommonMstDataFromParties; a null element or one with no children gives an empty list.
        /// </summary>
        public List<CommonMstData> AddCommonMstDataToListFromParties(XElement mstDataXElement)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            try
            {
                // If mapping a child throws, the catch shows a modal message box with the
                // exception text and the method then returns the entries built before the failing
                // child.
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        CommonMstData mstDataObj = GetCommonMstDataFromParties(item);
                        mstDataList.Add(mstDataObj);
                    }
                }
                return mstDataList;
            }
            catch (Exception exc)
            {
                // ShowDialog blocks the calling thread until the user closes the box, so this
                // needs a UI thread.
                DataLibCustomMessageBox objLBox = new DataLibCustomMessageBox(MessageType.Information, exc.Message);
                objLBox.ShowDialog();
            }
            return mstDataList;
        }

        public CommonMstData GetCommonMstDataFromParties(XElement typeXEle)
        {
            // A null element yields a CommonMstData with default field values rather than null.
            CommonMstData typeObj = new CommonMstData();
            if (typeXEle != null)
            {
                // MstId, Name, TypeId, TypeName, VoucherSeriesText, Code, Description, Inactive,
                // ParentId and GroupId are all required; if any is missing, Value throws and the
                // error reaches the catch in AddCommonMstDataToListFromParties when called through
                // it.
                typeObj.Id = Convert.ToInt64(typeXEle.Attribute("MstId").Value);
                typeObj.Name = typeXEle.Attribute("Name").Value;
                typeObj.TypeId = Convert.ToInt32(typeXEle.Attribute("TypeId").Value);
                typeObj.TypeName = typeXEle.Attribute("TypeName").Value;
                typeObj.VoucherSeriesText = typeXEle.Attribute("VoucherSeriesText").Value;
                typeObj.Code = typeXEle.Attribute("Code").Value;
                typeObj.Description = typeXEle.Attribute("Description").Value;
                typeObj.Inactive = Convert.ToInt32(typeXEle.Attribute("Inactive").Value);

                typeObj.ParentId = Convert.ToInt64(typeXEle.Attribute("ParentId").Value);
                typeObj.GroupId = Convert.ToInt32(typeXEle.Attribute("GroupId").Value);
                // RoleId is optional; when it is absent the field keeps its default value.
                if (typeXEle.Attribute("RoleId")!=null)
                typeObj.RoleId = Convert.ToInt32(typeXEle.Attribute("RoleId").Value);
                // A GroupId of 0 makes the parent act as the group: with ParentId 7 and ParentName
                // "X", Group becomes an MstType with Id 7 and Name "X"; any other GroupId leaves
                // Group as the object was constructed.
                if (typeObj.GroupId == 0)
                {
                    MstType mstTypeObj = new MstType();
                    mstTypeObj.Id = typeObj.ParentId;
                    // ParentName is optional; without it the group gets only the parent id.
                    if(typeXEle.Attribute("ParentName") != null)
                    mstTypeObj.Name = typeXEle.Attribute("ParentName").Value;
                    typeObj.Group = mstTypeObj;
                }

            }
            return typeObj;
        }
        #endregion

        #region AddPartyMstDataToList
        public List<PartyMstData> AddPartyMstDataToList(XElement mstDataXElement)
        {
         
            // Shared mapper for every party loader above; each direct child becomes one
            // PartyMstData through GetPartyMstData, in document order.
            List<PartyMstData> mstDataList = new List<PartyMstData>();
            try
            {
                // A null element or one without children returns an empty list rather than null.
                if (mstDataXElement != null && mstDataXElement.HasElements)
                {
                    foreach (var item in mstDataXElement.Elements())
                    {
                        PartyMstData mstDataObj = GetPartyMstData(item);
                        mstDataList.Add(mstDataObj);
                    }
                }
                return mstDataList;
            }
            catch (Exception exc)
            {
                // On a mapping error the user sees the exception message in a modal box, and the
                // entries mapped before the failing child are still returned to the caller.
                DataLibCustomMessageBox objLBox = new DataLibCustomMessageBox(MessageType.Information, exc.Message);
                objLBox.ShowDialog();
            }
            return mstDataList;
        }
        #endregion

        #endregion
    }
}
