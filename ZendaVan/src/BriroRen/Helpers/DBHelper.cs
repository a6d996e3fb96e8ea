using BrivaVio;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalleTor.Helpers;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Runs a query on the company database and gives its rows as JSON text: an array of row
    /// objects keyed by column name, which the callers read with JArray.Parse. A query that
    /// returns no rows gives "[]".
    /// </summary>
    public class DBHelper
    {
        public string GetJSONResult(string query)
        {
            return JsonConvert.SerializeObject(new GetDataBaseResultHelper().GetDataTableByQuery(query));
        }

        /// <summary>
        /// A query whose values go as parameters (declared as in sp_executesql, e.g. "@Id bigint"):
        /// run through sp_executesql on the company database.
        /// </summary>
        public DataTable GetDataTable(string query, string declarations, params SqlParameter[] values)
        {
            List<SqlParameter> parameters = new List<SqlParameter>() { new SqlParameter("@stmt", query) };
            if (!string.IsNullOrEmpty(declarations))
                parameters.Add(new SqlParameter("@params", declarations));
            parameters.AddRange(values);
            return new GetDataBaseResult().GetDataTableBySPName("sp_executesql", parameters);
        }
    }
}
