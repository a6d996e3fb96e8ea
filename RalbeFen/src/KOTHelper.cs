/*
 * Builds lists of kitchen sections and dining tables from XML strings returned by stored-procedure
 * calls made through a data-connection helper that the constructor creates. Both table methods
 * load the section list first, then resolve each table's PriceListId attribute against the section
 * Ids so the matching section's base data becomes the table's price list. The two table methods
 * parse rows the same way and differ only in the request: one asks for dining-table masters by
 * type, the other for the role-wise menu items of the logged-in user's role. Rows with a nonzero
 * TemporaryTable value and a positive DivisionId get that division number appended to their name.
 */
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace RalbeFen
{
    public class KOTHelper
    {
        ConfigurationHelper ch = null;
        /// <summary>
        /// Assigned in the constructor; every loading method calls it to run its stored procedure.
        /// </summary>
        DataConnHelper dch = null;
        /// <summary>
        /// Returns an empty list when the database result is null or empty; otherwise every row
        /// must carry each attribute read below, because a missing attribute makes .Value throw.
        /// </summary>
        public System.Collections.Generic.List<PartyMstData> SectionListLoading()
        {
            System.Collections.Generic.List<PartyMstData> sectionList = new System.Collections.Generic.List<PartyMstData>();

            // The request has the shape Mst > MstData with a single TypeId attribute set to the
            // kitchen-section type.
            XElement xEleReqs = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.KitchenSection))));
            string strResult = dch.GetResultFromDataBase(LandevelEnums.SPName.MstSelectBy_TypeID.ToString(), xEleReqs, LandevelEnums.TransType.MstSelect.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEleReturn = XElement.Parse(strResult);
                // Each direct child of the returned root element becomes one section.
                foreach (XElement xEle in xEleReturn.Elements())
                {
                    PartyMstData section = new PartyMstData();
                    section.BaseData.Id = Convert.ToInt64(xEle.Attribute("MstId").Value);
                    section.BaseData.Name = (xEle.Attribute("Name").Value);
                    section.BaseData.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
                    section.BaseData.Code = (xEle.Attribute("Code").Value);
                    section.BaseData.Description = (xEle.Attribute("Description").Value);
                    section.BaseData.Inactive = Convert.ToInt32(xEle.Attribute("Inactive").Value);
                    // The price list here is resolved by ListHelper from the raw id string, not
                    // matched against another list.
                    section.PreferencesData.PriceList = new ListHelper().GetCommonMstData(xEle.Attribute("PriceListId").Value);
                    // The row's ServiceTaxRate value is stored in PreferencesData.CreditLimit.
                    section.PreferencesData.CreditLimit = Convert.ToDecimal(xEle.Attribute("ServiceTaxRate").Value);
                    sectionList.Add(section);
                }
            }

            return sectionList;
        }

        /// <summary>
        /// Costs two database calls, one for sections and one for tables, and returns an empty list
        /// when the table query yields nothing.
        /// </summary>
        public System.Collections.Generic.List<PartyMstData> TableListLoading()
        {
            System.Collections.Generic.List<PartyMstData> tableList = new System.Collections.Generic.List<PartyMstData>();

            // Sections are loaded first so that each table's PriceListId can be resolved to a
            // section below.
            System.Collections.Generic.List<PartyMstData> sectionList = SectionListLoading();

            XElement xEleReqs = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.DiningTable)), new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.KOTTables))));
            string strResult = dch.GetResultFromDataBase(LandevelEnums.SPName.MstSelectBy_TypeID.ToString(), xEleReqs, LandevelEnums.TransType.MstSelectBy_TypeID.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEleReturn = XElement.Parse(strResult);
                foreach (XElement xEle in xEleReturn.Elements())
                {
                    PartyMstData table = new PartyMstData();
                    table.BaseData.Id = Convert.ToInt64(xEle.Attribute("MstId").Value);
                    table.BaseData.Name = (xEle.Attribute("Name").Value);
                    table.BaseData.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
                    table.BaseData.Code = (xEle.Attribute("Code").Value);
                    table.BaseData.Description = (xEle.Attribute("Description").Value);
                    table.BaseData.Inactive = Convert.ToInt32(xEle.Attribute("Inactive").Value);

                    if (sectionList != null && sectionList.Count > 0)
                    {
                        // PriceListId is read only when sections exist; for example, a PriceListId
                        // of "3" picks the section whose Id is 3. With no match, PriceList keeps
                        // whatever PartyMstData set by default.
                        System.Collections.Generic.List<CommonMstData> priceList = (from x in sectionList
                                                                 where x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("PriceListId").Value))
                                                                 select x.BaseData).ToList();
                        if (priceList.Count > 0)
                            table.PreferencesData.PriceList = priceList[0];
                    }

                    // TemporaryTable is optional; when absent, DueDays is left as PartyMstData
                    // initialised it.
                    if (xEle.Attribute("TemporaryTable") != null)
                        table.PreferencesData.DueDays = Convert.ToInt32(xEle.Attribute("TemporaryTable").Value);

                    // Example: a row named "T1" with TemporaryTable "1" and DivisionId "2" becomes
                    // "T1 2" with Transporter.RoleId 2; a DivisionId of 0 or none leaves the name
                    // as it is.
                    if (table.PreferencesData.DueDays != 0)
                    {
                        if (xEle.Attribute("DivisionId") != null)
                        {
                            if (Convert.ToInt32(xEle.Attribute("DivisionId").Value) > 0)
                            {
                                table.BaseData.Name = table.BaseData.Name + " " + xEle.Attribute("DivisionId").Value;
                                table.PreferencesData.Transporter.RoleId = Convert.ToInt32(xEle.Attribute("DivisionId").Value);
                            }
                        }
                    }

                    tableList.Add(table);
                }
            }

            return tableList;
        }

        /// <summary>
        /// Parses rows exactly as TableListLoading does, but the rows come from the role-wise
        /// menu-item procedure for the current user role.
        /// </summary>
        public System.Collections.Generic.List<PartyMstData> GetSectionUserRoleWiseTablesList()
        {
            System.Collections.Generic.List<PartyMstData> tableList = new System.Collections.Generic.List<PartyMstData>();

            System.Collections.Generic.List<PartyMstData> sectionList = SectionListLoading();

            // The role id is read from the static session when the request is built, so it must
            // already hold the logged-in user's role.
            XElement xEleReqs = new XElement("Mst", new XElement("MstData", new XAttribute("UserRoleId", LoginUserSession._userRoleId), new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.KOTTables))));
            string strResult = dch.GetResultFromDataBase(LandevelEnums.SPName.SECMnuUserRoleWiseMenuItemSelect_By_UserRoleID.ToString(), xEleReqs, LandevelEnums.TransType.SECUserRoleWiseMenuItemSelect_By_UserRoleID.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xEleReturn = XElement.Parse(strResult);
                foreach (XElement xEle in xEleReturn.Elements())
                {
                    PartyMstData table = new PartyMstData();
                    table.BaseData.Id = Convert.ToInt64(xEle.Attribute("MstId").Value);
                    table.BaseData.Name = (xEle.Attribute("Name").Value);
                    table.BaseData.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
                    table.BaseData.Code = (xEle.Attribute("Code").Value);
                    table.BaseData.Description = (xEle.Attribute("Description").Value);
                    table.BaseData.Inactive = Convert.ToInt32(xEle.Attribute("Inactive").Value);

                    if (sectionList != null && sectionList.Count > 0)
                    {
                        // Matches the row's PriceListId against the section Ids; with no match,
                        // PriceList is left unchanged.
                        System.Collections.Generic.List<CommonMstData> priceList = (from x in sectionList
                                                                 where x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("PriceListId").Value))
                                                                 select x.BaseData).ToList();
                        if (priceList.Count > 0)
                            table.PreferencesData.PriceList = priceList[0];
                    }

                    if (xEle.Attribute("TemporaryTable") != null)
                        table.PreferencesData.DueDays = Convert.ToInt32(xEle.Attribute("TemporaryTable").Value);

                    // Same rule as in TableListLoading: only rows with a nonzero TemporaryTable
                    // value and a positive DivisionId get the division appended to the name and
                    // copied into Transporter.RoleId.
                    if (table.PreferencesData.DueDays != 0)
                    {
                        if (xEle.Attribute("DivisionId") != null)
                        {
                            if (Convert.ToInt32(xEle.Attribute("DivisionId").Value) > 0)
                            {
                                table.BaseData.Name = table.BaseData.Name + " " + xEle.Attribute("DivisionId").Value;
                                table.PreferencesData.Transporter.RoleId = Convert.ToInt32(xEle.Attribute("DivisionId").Value);
                            }
                        }
                    }

                    tableList.Add(table);
                }
            }

            return tableList;
        }
        
        /// <summary>
        /// Every loading method uses dch, which is assigned here.
        /// </summary>
        public KOTHelper()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
        }
    }
}
