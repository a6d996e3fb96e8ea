/*
 * Looks up stored SQL texts by menu item id and query name and runs them after filling in
 * placeholders. Lookups try the process-wide cache list first and go to the database table only on
 * a miss; found queries are added to the cache. ReplaceValuesAndExecuteQuery swaps each @@#Name@@#
 * marker for a value from the header data, falling back to the row data, and executes the result.
 * FillingDataByDataTable then copies the result columns back into a dynamic data object, but only
 * for keys that object already holds.
 */
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using System.Windows;

namespace ZendaVan.LandevelDesigner
{
    public static class DynamicLandevelQueries
    {
        /// <summary>
        /// Shared by every helper instance. Entries are only ever added here, by
        /// QueryGettingProcess, and never removed.
        /// </summary>
        public static List<CYRARELQueries> LandevelQueriesList = new List<CYRARELQueries>();
    }
    public struct GetLandevelQueiresHelper
    {
        public string GetLandevelQueriesData(string queryName, int menuItemId)
        {
            if (DynamicLandevelQueries.LandevelQueriesList.Count > 0)
            {
                // If several cached entries match, the first one added wins.
                List<CYRARELQueries> dfq = DynamicLandevelQueries.LandevelQueriesList.Where(x => x.MenuItemId.Equals(menuItemId) && x.QueryName.Equals(queryName)).ToList();
                if (dfq != null && dfq.Count > 0)
                {
                    return dfq[0].Query;
                }
                else
                    return QueryGettingProcess(queryName, menuItemId);
            }
            else
            {
                return QueryGettingProcess(queryName, menuItemId);
            }
        }

        private string QueryGettingProcess(string queryName, int menuItemId)
        {
            // Single quotes are doubled so the name stays inside the quoted SQL literal. A null
            // name concatenates as an empty literal.
            string safeQueryName = queryName == null ? null : queryName.Replace("'", "''");
            string query = "Select * from dbo." + FTables.CYRARELQueries + " Where MenuItemId = " + menuItemId + " And QueryName ='" + safeQueryName + "'";
            DataTable _dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // Only hits are cached. A miss returns an empty string and queries the database again
            // on the next call.
            if (_dt != null && _dt.Rows.Count > 0)
            {
                CYRARELQueries fquery = new CYRARELQueries();
                fquery.QueryName = queryName;
                fquery.MenuItemId = menuItemId;
                fquery.Query = _dt.Rows[0]["Query"].ToString();
                DynamicLandevelQueries.LandevelQueriesList.Add(fquery);
                return fquery.Query;
            }
            else
                return string.Empty;
        }

        public DataTable ReplaceValuesAndExecuteQuery(string query, FTransDynamicData headerData, FTransDynamicData rowData = null)
        {
            try
            {
                // The split runs on the original text. For "a @@#Id@@# b" it yields "a ", "Id", "
                // b"; the Contains check below keeps only "Id".
                string[] queryformat = Regex.Split(query, "@@#");
                if (queryformat != null && queryformat.Count() > 0)
                {
                    for (int i = 0; i < queryformat.Count(); i++)
                    {
                        if (query.Contains("@@#" + queryformat[i] + "@@#"))
                        {
                            string rValue = string.Empty;
                            FTransValuesData fdata = null;
                            // Header values take precedence, and row data is consulted only when
                            // the header has no entry for the name.
                            if (headerData != null)
                                fdata = headerData.GetValue(queryformat[i]);
                            if (rowData != null)
                            {
                                if (fdata == null)
                                    fdata = rowData.GetValue(queryformat[i]);
                            }
                            if (fdata != null)
                            {
                                rValue = new FV2DesignerHelper().GetValueForFilling(fdata.DataType, fdata.TValue).ToString().Replace("'", "''");
                            }
                            // When neither source has the name, rValue is still empty, so the
                            // marker is removed rather than left in the SQL.
                            if (rValue != null)
                            {
                                query = query.Replace("@@#" + queryformat[i] + "@@#", rValue).Trim();
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(query))
                {
                    return new GetDataBaseResultHelper().GetDataTableByQuery(query);
                }
            }
            catch(Exception ex)
            {
                // Any failure is shown to the user and falls through to an empty table, so callers
                // never receive null.
                MessageBox.Show(ex.Message);
            }
            return new DataTable();
        }

        public void FillingDataByDataTable(DataTable dt,FTransDynamicData fillData)
        {
            if (fillData != null)
            {
                // Every row writes into the same keys, so after the loop each key holds its value
                // from the last row.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dc = dt.Columns[j];
                        if (fillData._MyDict.ContainsKey(dc.ColumnName))
                            fillData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                    }
                }
            }
        }
    }
}
