/*
 * Looks up master records by name for a transaction column. The column's MstTypeGroup id is
 * resolved through dbo.MstTypeGroups into a comma-separated list of type ids, and an SQL query is
 * built on dbo.Mst. That query filters by ParentId when the column has a GroupValue and by TypeId
 * otherwise; only the exact list "901" uses a code query on dbo.UniqueMstCode instead. Every query
 * keeps rows with GroupId = 0 and sorts by Name. Queries run through GetDataBaseResultHelper, and
 * GetCMD maps each row to a CommonMstData.
 */
namespace GarlaRex.Helpers
{
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    internal class MstListHelper
    {
        public List<CommonMstData> GetMstListByName(TransColumnPropertiesData colData, string text)
        {
            // Doubles single quotes so the text stays inside the quoted LIKE literal, turning a'b
            // into a''b.
            if (text.Contains("'"))
            {
                text = text.Replace("'", "''");
            }

            // Every query appends %, so "ab" becomes the prefix match "ab%", or the substring
            // match "%ab%" with AdvMasterFiltering.
            if (LoginUserOptions.AdvMasterFiltering)
                text = "%" + text;
            List<CommonMstData> list = new List<CommonMstData>();

            string mstTypeIds = GetMstTypeIds(Convert.ToInt32(colData.MstTypeGroup.Id));

            // If the group has no type ids, no query runs and the result is an empty list.
            if (!string.IsNullOrEmpty(mstTypeIds))
            {
                if (!string.IsNullOrEmpty(colData.GroupValue))
                {
                    list = GetAllCommonMstDataByConfigGroupValue(colData.GroupValue, mstTypeIds, text);
                }
                else
                    list = GetAllCommonMstDataByTypeId(mstTypeIds, text);
            }

            return list;
        }

        /// <summary>
        /// Joins the ids in row order with commas, so ids 3, 7 and 9 give "3,7,9" and no rows give
        /// an empty string.
        /// </summary>
        public string GetMstTypeIds(int typeId)
        {
            string mstTypeIds = string.Empty;

            List<MstType> idLst = GetMstTypeIdsList(typeId);

            if (idLst != null && idLst.Count() > 0)
            {
                foreach (MstType m in idLst)
                {
                    if (string.IsNullOrEmpty(mstTypeIds))
                        mstTypeIds = m.Id.ToString();
                    else
                        mstTypeIds += "," + m.Id.ToString();
                }
            }

            return mstTypeIds;
        }

        internal List<MstType> GetMstTypeIdsList(int typeId)
        {
            List<MstType> lst = new List<MstType>();

            // Each matching row of dbo.MstTypeGroups adds its TypeId as an MstType Id.
            string query = " select * from dbo.MstTypeGroups Where  MstTypeGroupId =  " + typeId.ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    MstType mst = new MstType();

                    mst.Id = Convert.ToInt64(dt.Rows[i]["TypeId"]);
                    mst.Name = dt.Rows[i]["MstTypeGroupName"].ToString();

                    lst.Add(mst);
                }
            }

            return lst;
        }

        private List<CommonMstData> GetAllCommonMstDataByConfigGroupValue(string configGroupValue, string mstType, string text)
        {
            string[] typeArrays = mstType.Split(',');
            string mstCount = string.Empty;
            string query = string.Empty;

            // The switch compares the whole comma list, so only a group that resolves to exactly
            // "901" takes the UniqueMstCode query, while "901,5" falls through to the dbo.Mst
            // query.
            switch (mstType)
            {
                case "901":
                    query = GetProductAliasQueryByConfigGroupValue(configGroupValue, mstCount, text);
                    break;

                default:
                    // configGroupValue goes inside IN ( ) unchanged, so it must already be a
                    // comma-separated list of ParentIds.
                    query = "select " + mstCount + " Name, MstId,ParentId from dbo.Mst where ParentId IN ( " + configGroupValue + ") and Name like '" + text + "%' and GroupId = 0 order by Name";
                    break;
            }

            return GetMstListByQuery(query);
        }

        private List<CommonMstData> GetAllCommonMstDataByTypeId(string mstType, string text)
        {
            string query = string.Empty;

            string[] typeArrays = mstType.Split(',');
            string mstCount = string.Empty;

            switch (mstType)
            {
                case "901":
                    query = GetProductAliasQuery(mstCount, text);
                    break;

                default:
                    query = "select " + mstCount + " Name, MstId,ParentId from dbo.Mst where TypeId IN ( " + mstType + ") and Name like '" + text + "%' and GroupId = 0 order by Name";
                    break;
            }

            return GetMstListByQuery(query);
        }

        private string GetProductAliasQueryByConfigGroupValue(string configGroupValue, string mstCount, string text)
        {
            // Returns UniqueMstCode.Code as Name so GetCMD can read the row like a dbo.Mst row,
            // with ParentId taken from the joined Mst row.
            string query = " select " + mstCount + " a.Code as Name, a.MstId as MstId, b.ParentId as ParentId from dbo.UniqueMstCode a join dbo.Mst b on a.MstId = b.MstId Where b.ParentId IN(" + configGroupValue + ") and a.Code like '" + text + "%' and GroupId = 0 order by Name";

            return query;
        }

        private string GetProductAliasQuery(string mstCount, string text)
        {
            // Here the type filter is always MstTypeId.ProductDetails, whatever type list was
            // passed in.
            string query = " select " + mstCount + " a.Code as Name, a.MstId as MstId, b.ParentId as ParentId from dbo.UniqueMstCode a join dbo.Mst b on a.MstId = b.MstId Where  b.TypeId IN ( " + Convert.ToInt32(MstTypeId.ProductDetails).ToString() + ")  and a.Code like '" + text + "%' and GroupId = 0 order by Name";

            return query;
        }

        /// <summary>
        /// A null or empty table gives an empty list, never null.
        /// </summary>
        internal List<CommonMstData> GetMstListByQuery(string query)
        {
            List<CommonMstData> lst = new List<CommonMstData>();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData cm = GetCMD(dt.Rows[i]);

                    lst.Add(cm);
                }
            }

            return lst;
        }

        internal CommonMstData GetCMD(DataRow dr)
        {
            // The row needs MstId, Name and ParentId columns; a DBNull in MstId or ParentId makes
            // Convert.ToInt64 throw.
            CommonMstData cmd = new CommonMstData(Convert.ToInt64(dr["MstId"]), dr["Name"].ToString());
            cmd.ParentId = Convert.ToInt64(dr["ParentId"]);

            return cmd;
        }
    }
}
