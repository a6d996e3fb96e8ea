using Newtonsoft.Json;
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
    }
}
