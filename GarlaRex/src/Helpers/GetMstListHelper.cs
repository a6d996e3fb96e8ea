/*
 * Builds lists of master records for combo boxes and lookups, either by running SQL against
 * dbo.Mst and related tables through GetDataBaseResultHelper or by turning enums into id and
 * description pairs. Query rows are mapped into CommonMstData with an id and name, plus Alias,
 * TypeId, ParentId and Code when those columns are present and not null. GetLoginMstListLoading
 * fills LoginUserSession.LoginSessionMstList according to LoginMstGetting, and
 * GetMstListByLoginMstType later filters that cached list in memory, so loading must run first.
 * GetComboBoxesList routes a type id to a specific loader or falls back to GetMastersByTypeIds,
 * which builds a query from the column's GroupValue or MstTypeGroup id.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// The struct declares no fields, so every method works only from its arguments,
    /// LoginUserSession and freshly created helper objects; copies of an instance behave
    /// identically.
    /// </summary>
    public struct GetMstListHelper
    {
        #region Mst Data Loading

        /// <summary>
        /// by TYpIde
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public string GetMstTypeIds(int typeId)
        {
            string value = string.Empty;
            // Each MstType here carries one TypeId that belongs to the given MstTypeGroupId, read
            // from dbo.MstTypeGroups.
            List<MstType> MstTypeIdsList = GetMstTypeIdsList(typeId);

            if (MstTypeIdsList != null && MstTypeIdsList.Count() > 0)
            {
                foreach (MstType data in MstTypeIdsList)
                {
                    // Joins the ids with commas and no spaces, e.g. TypeIds 1001 and 1002 give
                    // "1001,1002"; an empty list leaves the result as an empty string.
                    if (string.IsNullOrEmpty(value))
                        value = data.Id.ToString();
                    else
                        value += "," + data.Id.ToString();
                }
            }
            return value;
        }

        /// <summary>
        /// This method used to login session  based Loading
        /// </summary>
        public void GetLoginMstListLoading()
        {
            string MstIds = string.Empty;
            string queery = string.Empty;

            // LoginMstGetting is compared as a string; any value other than the three handled here
            // leaves the query empty and loads nothing.
            if (LoginUserSession.LoginMstGetting == "22")
            {
                queery = " select a.MstId as MstId, a.Name as Name,b.Code as Alias,a.TypeId as TypeId,a.ParentId as ParentId,a.Code as Code from dbo.Mst a " +
                         " left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId  = 1119 and GroupId = 0 and Inactive = 0 order by Name";
            }
            else if (LoginUserSession.LoginMstGetting == "33")
            {
                queery = " select a.MstId as MstId, a.Name as Name,b.Code as Alias,a.TypeId as TypeId,a.ParentId as ParentId,a.Code as Code from dbo.Mst a " +
                         " left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId  between 1001 and 1050 and GroupId = 0 and Inactive = 0 order by Name";
            }
            else if (LoginUserSession.LoginMstGetting == "55")
            {
                // The temp table and the select go to the server as one batch, so #temp is
                // created, read and dropped within a single call.
                queery = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( 110, 1119) " +

                        " select  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a " +
                        " left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and GroupId =0 and Inactive =0 order by Name drop table #temp";
            }

            // Skipping the call on an empty query keeps unsupported login settings from reaching
            // the database.
            if (!string.IsNullOrEmpty(queery))
            {
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queery);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                    {
                        // MstId and Name are converted without a null check, so every row must
                        // carry both.
                        CommonMstData tempData = new CommonMstData(Convert.ToInt64(dt.Rows[iCount]["MstId"]), dt.Rows[iCount]["Name"].ToString());
                        // The three queries above all return Alias and Code; the column checks
                        // keep this mapping usable if a query omits them.
                        if (dt.Columns.Contains("Alias"))
                            tempData.Alias = dt.Rows[iCount]["Alias"].ToString();

                        // Null TypeId and ParentId values leave the CommonMstData defaults in
                        // place instead of being converted.
                        if (dt.Rows[iCount]["TypeId"] != DBNull.Value)
                            tempData.TypeId = Convert.ToInt32(dt.Rows[iCount]["TypeId"]);

                        if (dt.Rows[iCount]["ParentId"] != DBNull.Value)
                            tempData.ParentId = Convert.ToInt64(dt.Rows[iCount]["ParentId"]);
                        if (dt.Columns.Contains("Code"))
                            tempData.Code = dt.Rows[iCount]["Code"].ToString();
                        // Rows are appended to the session list, which is not cleared here, so
                        // each call adds the full result again.
                        LoginUserSession.LoginSessionMstList.Add(tempData);
                    }
                }
            }


        }

        public List<FusilMenuItemData> GetOtherTabsList()
        {
            List<FusilMenuItemData> fOtherTabs = new List<FusilMenuItemData>();
            // Produces one menu item per FOtherTabs value in enum order, with the numeric value as
            // id and the Description text as the display name.
            foreach (FOtherTabs type in Enum.GetValues(typeof(FOtherTabs)))
            {
                FusilMenuItemData item = new FusilMenuItemData();
                item.MenuItemId = Convert.ToInt32(type);
                item.MenuItemName = LoginUserSession.GetEnumDescription(type);
                fOtherTabs.Add(item);
            }
            return fOtherTabs;
        }

        public List<CommonMstData> GetAllProductsList()
        {
            List<CommonMstData> DataList = new List<CommonMstData>();

            string queery = string.Empty;

            // The type filter is the numeric value of MstTypeGroups.ProductLIst, and only
            // non-group rows (GroupId 0) are returned; inactive rows are not excluded here.
            queery = "select MstId as MstId, Name as Name,ParentId as ParentId from dbo.Mst where TypeId=" + Convert.ToInt32(MstTypeGroups.ProductLIst).ToString() + " and GroupId=0";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queery);
            if (dt != null)
            {
                for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                {
                    // GetCMD converts ParentId without a null check, so every product row needs a
                    // non-null ParentId.
                    CommonMstData tempData = GetCMD(dt.Rows[iCount]);
                    // TypeId is not selected by the query, so it is stamped from the same enum
                    // value used in the filter.
                    tempData.TypeId = Convert.ToInt32(MstTypeGroups.ProductLIst);
                    DataList.Add(tempData);
                }
            }
            return DataList;
        }

        public string GetMstNameById(string id)
        {
            long parsedId;
            // Non-numeric input such as "12a" returns an empty string without touching the
            // database, and only the parsed number is placed in the SQL.
            if (!long.TryParse(id, out parsedId))
                return "";
            string queery = "Select Name from dbo.Mst where MstId =" + parsedId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(queery);
            // A null or empty database result is normalised to an empty string, so callers never
            // get null back.
            if (!string.IsNullOrEmpty(result))
            {
                return (result);
            }
            else
                return "";
        }

        public CommonMstData GetMstIdByName(string name, int typeId)
        {
            CommonMstData retValue = new CommonMstData();
            // Single quotes are doubled for the SQL literal, e.g. "Bob's" becomes 'Bob''s', and a
            // null name is searched as an empty string.
            string queery = "Select MstId from dbo.Mst where Name ='" + (name ?? string.Empty).Replace("'", "''") + "' and TypeId =" + typeId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(queery);
            // When no id comes back, the default CommonMstData is returned with no Name set, so
            // callers can check Id to tell a miss from a hit.
            if (!string.IsNullOrEmpty(result))
            {
                retValue.Id = Convert.ToInt64(result);
                retValue.Name = name;
                return retValue;
            }
            else
                return retValue;
        }

        public DataTable GetAllMstGroupsList(long typeId)
        {
            // Returns the raw DataTable with every Mst column for group records (GroupId 1) of any
            // TypeId in the given type group; the table may be null or empty.
            string queery = "select * from dbo.Mst where TypeId IN(Select TypeId from dbo.MstTypeGroups where MstTypeGroupId = " + typeId.ToString() + ") and GroupId = 1 and Inactive = 0 ";
            return new GetDataBaseResultHelper().GetDataTableByQuery(queery);
        }

        public List<CommonMstData> GetLocationsListToARequiredBranch(long branchId)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            try
            {
                // A branch id of zero or less returns an empty list without querying.
                if (branchId > 0)
                {
                    string strQuery = " Select ml.MstId as MstId, dbo.MstName(ml.MstId) as Name from dbo.MstLocationBranches ml " +
                        " join dbo.Mst m on ml.MstId = m.MstId where BranchId = " + branchId.ToString()
                        + "And m.Inactive != 1 And m.GroupId !=1 ";
                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(strQuery);
                    // Both the null check and the row count are evaluated here before any rows are
                    // read.
                    if (dt != null & dt.Rows.Count > 0)
                    {
                        for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                        {
                            CommonMstData temp = new CommonMstData();
                            temp.Id = Convert.ToInt64(dt.Rows[iCount]["MstId"]);
                            temp.Name = dt.Rows[iCount]["Name"].ToString();
                            dataList.Add(temp);
                        }
                    }
                }
            }
            catch { }
            return dataList;
        }

        public List<CommonMstData> GetStorageBinsListToARequiredLocation(long locationId)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            try
            {
                // The transit bin type is looked up by the literal name 'Transit Bin'; storage
                // bins are the bins of the location whose BinTypeId differs from it, excluding
                // inactive and group records.
                string strQuery = " Declare @TransitBinIdL bigint,@LocationId as bigint " +
                                " set @LocationId= " + locationId.ToString() +
                                " set @TransitBinIdL=(Select  a.MstId " +

                                " From dbo.Mst a where a.Name='Transit Bin') " +

                                " Select m.MstId as MstId,dbo.MstName(m.MstId) as Name from dbo.MstStorageBinProperties m " +
                                " join dbo.Mst mst on mst.MstId = m.MstId  " +
                                "where m.LocationId = @LocationId " +
                                " And m.BinTypeId != @TransitBinIdL " +
                                " And mst.Inactive != 1  " +
                                " And mst.GroupId !=1 ";
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(strQuery);
                if (dt != null & dt.Rows.Count > 0)
                {
                    for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                    {
                        CommonMstData temp = new CommonMstData();
                        temp.Id = Convert.ToInt64(dt.Rows[iCount]["MstId"]);
                        temp.Name = dt.Rows[iCount]["Name"].ToString();
                        dataList.Add(temp);
                    }
                }
            }
            catch { }
            return dataList;
        }

        public List<CommonMstData> GetTransitBinsListToARequiredLocation(long locationId)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            try
            {
                // Same batch as the storage bin loader except that the BinTypeId test uses =, so
                // this returns only the bins whose type is the transit bin type.
                string strQuery = " Declare @TransitBinIdL bigint,@LocationId as bigint " +
                                " set @LocationId= " + locationId.ToString() +
                                " set @TransitBinIdL=(Select  a.MstId " +
                                " From dbo.Mst a where a.Name='Transit Bin') " +
                                " Select m.MstId as MstId,dbo.MstName(m.MstId) as Name from dbo.MstStorageBinProperties m " +
                                " join dbo.Mst mst on mst.MstId = m.MstId  " +
                                "where m.LocationId = @LocationId " +
                                " And m.BinTypeId = @TransitBinIdL " +
                                " And mst.Inactive != 1  " +
                                " And mst.GroupId !=1 ";
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(strQuery);
                if (dt != null & dt.Rows.Count > 0)
                {
                    for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                    {
                        CommonMstData temp = new CommonMstData();
                        temp.Id = Convert.ToInt64(dt.Rows[iCount]["MstId"]);
                        temp.Name = dt.Rows[iCount]["Name"].ToString();
                        dataList.Add(temp);
                    }
                }
            }
            catch { }
            return dataList;
        }

        /// <summary>
        /// Used to get Masters list by Queery
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<CommonMstData> GetMstListByQuery(string query)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                {
                    CommonMstData tempData = new CommonMstData(Convert.ToInt64(dt.Rows[iCount]["MstId"]), dt.Rows[iCount]["Name"].ToString());
                    if (dt.Columns.Contains("Alias"))
                        tempData.Alias = dt.Rows[iCount]["Alias"].ToString();

                    // TypeId and ParentId are read by column name without checking that the column
                    // exists, so a query lacking either fails at this point.
                    if (dt.Rows[iCount]["TypeId"] != DBNull.Value)
                        tempData.TypeId = Convert.ToInt32(dt.Rows[iCount]["TypeId"]);

                    if (dt.Rows[iCount]["ParentId"] != DBNull.Value)
                        tempData.ParentId = Convert.ToInt64(dt.Rows[iCount]["ParentId"]);
                    if (dt.Columns.Contains("Code"))
                        tempData.Code = dt.Rows[iCount]["Code"].ToString();
                    dataList.Add(tempData);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Used to eneric method - data row data 
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public CommonMstData GetCMD(DataRow dr)
        {
            // Expects a row with non-null MstId, Name and ParentId; TypeId, Alias and Code are
            // left at their defaults.
            CommonMstData dataList = new CommonMstData(Convert.ToInt64(dr["MstId"]), dr["Name"].ToString());
            dataList.ParentId = Convert.ToInt64(dr["ParentId"]);
            return dataList;
        }

        /// <summary>
        /// Add Typ ids combinded in masters by Type Id
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public List<MstType> GetMstTypeIdsList(int typeId)
        {
            List<MstType> dataList = new List<MstType>();
            // One row comes back per TypeId belonging to the group, so a group with three types
            // yields three MstType entries.
            string queery = " select * from dbo.MstTypeGroups Where " +
                                " MstTypeGroupId =  " + typeId.ToString();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queery);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int iCount = 0; iCount < dt.Rows.Count; iCount++)
                {
                    MstType tempdata = new MstType();
                    tempdata.Id = Convert.ToInt64(dt.Rows[iCount]["TypeId"]);
                    // Name holds the group name, so every entry in the returned list carries the
                    // same Name and differs only by Id.
                    tempdata.Name = dt.Rows[iCount]["MstTypeGroupName"].ToString();
                    dataList.Add(tempdata);
                }
            }
            return dataList;
        }

        /// <summary>
        /// Added for mst lists by typeId, due to huge count override issue -- a list oftypesIds is sent and checked for conditions and returns the top(50) incase of typeIds Match with array; 
        /// </summary>
        /// <param name="arr">List of typeIds</param>
        /// <returns></returns>
        public string GetMstListCountByTypeId(string[] arr)
        {
            // Returns " top(50) " when any element equals the numeric string of one of the listed
            // MstTypeId values, otherwise an empty string.
            if (arr != null && arr.Count() > 0)
            {
                // Elements are compared as exact strings without trimming, so " 5" would not match
                // 5.
                List<string> result = arr.Where(x => x.Equals(Convert.ToInt32(MstTypeId.InwardedProducts).ToString()) ||
                x.Equals(Convert.ToInt32(MstTypeId.InwardedProducts).ToString()) ||
                x.Equals(Convert.ToInt32(MstTypeId.OutwardedProducts).ToString()) ||
                x.Equals(Convert.ToInt32(MstTypeId.TransferedProducts).ToString()) ||
                x.Equals(Convert.ToInt32(MstTypeId.ClosingStockAdjusted).ToString())
                ).ToList();
                if (result != null && result.Count() > 0)
                {
                    // The surrounding spaces let the result be dropped straight between "select"
                    // and the column list of the queries below.
                    return " top(50) ";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps only comma-separated tokens that parse as long, trimmed and rejoined with commas,
        /// e.g. "12, x,34" becomes "12,34".
        /// </summary>
        private static string ToSafeIdList(string ids)
        {
            // Null or empty input is returned as is, and input with no numeric token becomes an
            // empty string.
            if (string.IsNullOrEmpty(ids))
                return ids;
            long parsed;
            return string.Join(",", ids.Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out parsed)));
        }

        /// <summary>
        /// mstType is split without a null check, so it must not be null.
        /// </summary>
        public List<CommonMstData> GetAllCommonMstDataByConfigGroupValue(string configGroupValue, string mstType)
        {
            // The type ids decide only whether the result is capped at 50 rows; the actual filter
            // is on ParentId.
            string[] arr = mstType.Split(',');

            string top = GetMstListCountByTypeId(arr);

            string QueryRequired = string.Empty;

            // Selects active, non-group records whose ParentId is in the cleaned group value list,
            // e.g. configGroupValue "10,20" matches children of 10 and 20, ordered by Name.
            QueryRequired = " select " + top + "  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias," +
                        "a.ParentId as ParentId,a.Code as Code from dbo.Mst a left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.ParentId in ( " +
                        ToSafeIdList(configGroupValue) + ") and GroupId =0 and Inactive =0 order by Name ";
            return GetMstListByQuery(QueryRequired);
        }

        public List<CommonMstData> GetAllCommonMstDataByTypeId(string mstType)
        {
            string[] arr = mstType.Split(',');
            // The cap depends on mstType matching one of the listed type ids exactly, which can be
            // true only when mstType is a single matching id or a list containing one.
            string top = GetMstListCountByTypeId(arr);
            string QueryRequired = string.Empty;
            // The first statement collects every TypeId of the requested type groups into #temp
            // and the second selects active, non-group records of those types.
            QueryRequired = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + ToSafeIdList(mstType) + ") " +
                " select  " + top + " a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a " +
                " left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and GroupId =0 and Inactive =0 order by Name drop table #temp";
            return GetMstListByQuery(QueryRequired);
        }

        /// <summary>
        /// Groups by  Type Id
        /// </summary>
        /// <param name="mstType"></param>
        /// <returns></returns>
        public List<CommonMstData> GetAllGroupsCommonMstDataByTypeId(string mstType)
        {
            string[] arr = mstType.Split(',');
            string QueryRequired = string.Empty;
            // Same two-step batch as GetAllCommonMstDataByTypeId but restricted to group records
            // (GroupId 1) and never capped by top(50).
            QueryRequired = " select TypeId as TypeId into #temp from dbo.MstTypeGroups where MstTypeGroupId IN( " + ToSafeIdList(mstType) + ") " +

                " select  a.MstId as MstId, a.Name as Name,a.TypeId as TypeId, b.Code as Alias,a.ParentId as ParentId,a.Code as Code from dbo.Mst a " +
                " left join dbo.UniqueMstCode b on a.MstId = b.MstId where a.TypeId in (select TypeId from dbo.#temp) and GroupId =1 and Inactive =0 order by Name drop table #temp";
            return GetMstListByQuery(QueryRequired);
        }
        #endregion

        /// <summary>
        /// Ids 900 and 902 return FMstTypeId member names; every other id is looked up as a
        /// MstTypeGroups value and yields its Description text.
        /// </summary>
        public string GetTypeName(long typeId)
        {
            switch (typeId)
            {
                case 900: return (FMstTypeId.InwardedProducts.ToString());
                case 902: return (FMstTypeId.ClosingStockAdjusted.ToString());
                // Convert.ToInt32 throws OverflowException for a long outside the int range, and
                // this call sits outside any try block.
                default: return GetMstTypeGroupsEnumDescriptionByGivenId(Convert.ToInt32(typeId));
            }
        }


        public static string GetMstTypeGroupsEnumDescriptionByGivenId(int value)
        {
            try
            {
                // Enum.ToObject accepts values that no member defines, so this never fails for an
                // unknown id.
                object pEnum = (MstTypeGroups)Enum.ToObject(typeof(MstTypeGroups), value);
                if (pEnum != null)
                {
                    // For an undefined value Enum.GetName returns null and GetField throws, which
                    // the catch turns into an empty string.
                    FieldInfo fi = Enum.ToObject(typeof(MstTypeGroups), value).GetType().GetField(Enum.GetName(typeof(MstTypeGroups), pEnum));
                    if (fi != null)
                    {
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                        // A member without a Description attribute also yields an empty string
                        // rather than its name.
                        if (attributes != null && attributes.Length > 0)
                        {
                            return attributes[0].Description;
                        }
                    }
                }
            }
            catch { }
            return string.Empty;
        }




        #region Specific Masters load
        /// <summary>
        /// Each loader in this region maps every value of one enum, in enum order, to a
        /// CommonMstData whose Id is the numeric value and whose Name is the Description text.
        /// </summary>
        public List<CommonMstData> GetRoundoffTypeList()
        {
            List<CommonMstData> RoundoffTypeList = new List<CommonMstData>();
            foreach (FRoundoffType type in Enum.GetValues(typeof(FRoundoffType)))
            {
                int retValue = Convert.ToInt32(type);
                CommonMstData dataList = new CommonMstData(retValue, LoginUserSession.GetEnumDescription(type));
                RoundoffTypeList.Add(dataList);
            }
            return RoundoffTypeList;
        }

        /// <summary>
        /// Same mapping as GetRoundoffTypeList, applied to FRoundoffBarcodeRates.
        /// </summary>
        public List<CommonMstData> GetRoundoffBarcoeRatesList()
        {
            List<CommonMstData> RoundoffTypeList = new List<CommonMstData>();
            foreach (FRoundoffBarcodeRates type in Enum.GetValues(typeof(FRoundoffBarcodeRates)))
            {
                int retValue = Convert.ToInt32(type);
                CommonMstData dataList = new CommonMstData(retValue, LoginUserSession.GetEnumDescription(type));
                RoundoffTypeList.Add(dataList);
            }
            return RoundoffTypeList;
        }
        /// <summary>
        /// Ids come from GSPModeOfTransportation values, so the list changes whenever that enum
        /// gains or loses members.
        /// </summary>
        public List<CommonMstData> GetGSPModeOfTransportationList()
        {
            List<CommonMstData> ComnDataList = new List<CommonMstData>();
            foreach (GSPModeOfTransportation type in Enum.GetValues(typeof(GSPModeOfTransportation)))
            {
                CommonMstData dataList = new CommonMstData(Convert.ToInt32(type), LoginUserSession.GetEnumDescription(type));
                ComnDataList.Add(dataList);
            }
            return ComnDataList;
        }
        public List<CommonMstData> GetGSPVehicleTypeList()
        {
            List<CommonMstData> ComnDataList = new List<CommonMstData>();
            foreach (GSPVehicleType type in Enum.GetValues(typeof(GSPVehicleType)))
            {
                CommonMstData dataList = new CommonMstData(Convert.ToInt32(type), LoginUserSession.GetEnumDescription(type));
                // Description keeps the enum member name, so callers get both the display text in
                // Name and the member name here.
                dataList.Description = type.ToString();
                ComnDataList.Add(dataList);
            }
            return ComnDataList;
        }

        /// <summary>
        /// Same enum-to-list mapping, applied to InstrumentType values.
        /// </summary>
        public List<CommonMstData> GetInstrumentTypeList()
        {
            List<CommonMstData> InstrumantTypeList = new List<CommonMstData>();
            foreach (InstrumentType type in Enum.GetValues(typeof(InstrumentType)))
            {
                int retValue = Convert.ToInt32(type);
                CommonMstData dataList = new CommonMstData(retValue, LoginUserSession.GetEnumDescription(type));
                InstrumantTypeList.Add(dataList);
            }
            return InstrumantTypeList;
        }

        /// <summary>
        /// Same enum-to-list mapping, applied to InvoiceModes values.
        /// </summary>
        public List<CommonMstData> GetInvoiceModeTypeList()
        {
            List<CommonMstData> InvoiceModeTypeList = new List<CommonMstData>();
            foreach (InvoiceModes type in Enum.GetValues(typeof(InvoiceModes)))
            {
                int retValue = Convert.ToInt32(type);
                CommonMstData dataList = new CommonMstData(retValue, LoginUserSession.GetEnumDescription(type));
                InvoiceModeTypeList.Add(dataList);
            }
            return InvoiceModeTypeList;
        }

        /// <summary>
        /// Same enum-to-list mapping, applied to FIPaymentMode values.
        /// </summary>
        public List<CommonMstData> GetPaymentModeTypeList()
        {
            List<CommonMstData> PaymentModeTypeList = new List<CommonMstData>();
            foreach (FIPaymentMode type in Enum.GetValues(typeof(FIPaymentMode)))
            {
                int retValue = Convert.ToInt32(type);
                CommonMstData dataList = new CommonMstData(retValue, LoginUserSession.GetEnumDescription(type));
                PaymentModeTypeList.Add(dataList);
            }
            return PaymentModeTypeList;
        }

        #endregion
        #region Combo box loading accroding to conniguration


        /// <summary>
        /// Filters the cached session list instead of querying, so GetLoginMstListLoading must have
        /// run for the current session, and any LoginMstGetting value other than the three handled
        /// returns an empty list.
        /// </summary>
        public List<CommonMstData> GetMstListByLoginMstType(TransColumnPropertiesData columnData)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(columnData.GroupValue))
            {
                // Split always yields at least one element, so this check passes whenever
                // GroupValue is non-empty.
                string[] gvarray = columnData.GroupValue.Split(',');
                if (gvarray != null && gvarray.Count() > 0)
                {
                    switch (LoginUserSession.LoginMstGetting)
                    {
                        case "22":
                        case "33":
                        case "55":
                            // Matches ParentId as a string, e.g. GroupValue "10,20" keeps records
                            // whose ParentId is 10 or 20; a token with a space such as " 20"
                            // matches nothing.
                            return LoginUserSession.LoginSessionMstList.Where(x => gvarray.Contains(x.ParentId.ToString())).ToList();
                    }
                }
            }
            else
            {
                switch (LoginUserSession.LoginMstGetting)
                {
                    case "22":
                    case "33":
                    case "55":
                        {
                            // The OperationLocations group id is compared directly against TypeId
                            // rather than expanded through dbo.MstTypeGroups.
                            if (columnData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.OperationLocations)))
                                return LoginUserSession.LoginSessionMstList.Where(x => x.TypeId
                                .Equals(Convert.ToInt32(MstTypeId.OperationLocations))).ToList();
                            else
                            {
                                // This branch does query the database to expand the type group
                                // into its TypeIds before filtering the cached list.
                                string typeIds = GetMstTypeIds(Convert.ToInt32(columnData.MstTypeGroup.Id));
                                // When the group has no TypeIds the switch breaks and the empty
                                // list is returned.
                                if (!string.IsNullOrEmpty(typeIds))
                                {
                                    string[] arr = typeIds.Split(',');
                                    return LoginUserSession.LoginSessionMstList.Where(x => arr.Contains(x.TypeId.ToString())).ToList();
                                }
                            }
                        } break;
                }
            }
            return mstDataList;
        }

        /// <summary>
        /// Same filtering logic as the TransColumnPropertiesData overload, reading GroupValue and
        /// MstTypeGroup from FMstColumnPropertiesData.
        /// </summary>
        public List<CommonMstData> GetMstListByLoginMstType(FMstColumnPropertiesData columnData)
        {
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(columnData.GroupValue))
            {
                string[] gvarray = columnData.GroupValue.Split(',');
                if (gvarray != null && gvarray.Count() > 0)
                {
                    switch (LoginUserSession.LoginMstGetting)
                    {
                        case "22":
                        case "33":
                        case "55":
                            // Session records are kept when their ParentId string equals one of
                            // the comma-separated GroupValue tokens.
                            return LoginUserSession.LoginSessionMstList.Where(x => gvarray.Contains(x.ParentId.ToString())).ToList();
                    }
                }
            }
            else
            {
                switch (LoginUserSession.LoginMstGetting)
                {
                    case "22":
                    case "33":
                    case "55":
                        {
                            // OperationLocations records are taken straight from the cache by
                            // TypeId, without a database call.
                            if (columnData.MstTypeGroup.Id.Equals(Convert.ToInt32(MstTypeId.OperationLocations)))
                                return LoginUserSession.LoginSessionMstList.Where(x => x.TypeId
                                .Equals(Convert.ToInt32(MstTypeId.OperationLocations))).ToList();
                            else
                            {
                                // Other groups are expanded through GetMstTypeIds, and an empty
                                // expansion falls through to the empty list.
                                string typeIds = GetMstTypeIds(Convert.ToInt32(columnData.MstTypeGroup.Id));
                                if (!string.IsNullOrEmpty(typeIds))
                                {
                                    string[] arr = typeIds.Split(',');
                                    return LoginUserSession.LoginSessionMstList.Where(x => arr.Contains(x.TypeId.ToString())).ToList();
                                }
                            }
                        } break;
                }
            }
            return mstDataList;
        }

        /// <summary>
        /// A non-empty GroupValue selects children of those parent ids, otherwise the MstTypeGroup
        /// id selects records by type group; both queries exclude inactive and group records.
        /// </summary>
        public List<CommonMstData> GetMastersByTypeIds(TransColumnPropertiesData colData)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
                dataList = GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, colData.MstTypeGroup.Id.ToString());
            else
                dataList = GetAllCommonMstDataByTypeId(colData.MstTypeGroup.Id.ToString());
            return dataList;
        }

        public List<CommonMstData> GetComboBoxesList(long typeId, TransColumnPropertiesData colData, long branchId, long locationId)
        {
            // Only the default branch reads colData, only 1102 uses branchId and only 1147 uses
            // locationId, so the other arguments may be placeholders for those cases.
            switch (typeId)
            {
                case 1101:
                    return new ConfigurationHelper().GetUserWiseBranchesListInCommonMstDataFormat();
                case 1102:
                    return GetLocationsListToARequiredBranch(branchId);
                case 1147:
                    return GetStorageBinsListToARequiredLocation(locationId);
                case 900:
                    return GetRoundoffTypeList();
                case 902:
                    return GetInstrumentTypeList();
                case 890:
                    return GetInvoiceModeTypeList();
                case 891:
                    return GetPaymentModeTypeList();
                case 899:
                    return GetRoundoffBarcoeRatesList();
                case 912:
                    return GetGSPModeOfTransportationList();
                case 913:
                    return GetGSPVehicleTypeList();
                // Returns the session's states list itself rather than a copy, so changes made by
                // the caller affect the shared list.
                case 1610:
                    return LoginUserSession._StatesList;
                default:
                    return GetMastersByTypeIds(colData);
            }
        }


        /// <summary>
        /// Same routing as the TransColumnPropertiesData overload; only the column data type passed
        /// to the default branch differs.
        /// </summary>
        public List<CommonMstData> GetComboBoxesList(long typeId, FMstColumnPropertiesData colData, long branchId, long locationId)
        {
            switch (typeId)
            {
                case 1101:
                    return new ConfigurationHelper().GetUserWiseBranchesListInCommonMstDataFormat();
                case 1102:
                    return GetLocationsListToARequiredBranch(branchId);
                case 1147:
                    return GetStorageBinsListToARequiredLocation(locationId);
                case 900:
                    return GetRoundoffTypeList();
                case 902:
                    return GetInstrumentTypeList();
                case 890:
                    return GetInvoiceModeTypeList();
                case 891:
                    return GetPaymentModeTypeList();
                case 899:
                    return GetRoundoffBarcoeRatesList();
                case 912:
                    return GetGSPModeOfTransportationList();
                case 913:
                    return GetGSPVehicleTypeList();
                case 1610:
                    return LoginUserSession._StatesList;
                default:
                    return GetMastersByTypeIds(colData);
            }
        }

        /// <summary>
        /// Mirrors the TransColumnPropertiesData overload: GroupValue chooses the parent-id query,
        /// otherwise the type-group query on MstTypeGroup.Id.
        /// </summary>
        public List<CommonMstData> GetMastersByTypeIds(FMstColumnPropertiesData colData)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(colData.GroupValue))
                dataList = GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, colData.MstTypeGroup.Id.ToString());
            else
                dataList = GetAllCommonMstDataByTypeId(colData.MstTypeGroup.Id.ToString());
            return dataList;
        }
        #endregion
    }
}
