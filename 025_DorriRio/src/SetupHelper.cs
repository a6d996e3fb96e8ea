using System.Data.SqlClient;
using System.Text;

namespace DorriRio
{
    /// <summary>
    /// Runs the set-up program's scripts on the company's SQL Server database.
    /// </summary>
    public class SetupHelper
    {
        /// <summary>
        /// Runs script and returns its first column, the rows joined (a FOR XML result comes in
        /// several rows); empty when the script returns no rows.
        /// </summary>
        public string GetResult(string connectionString, string script)
        {
            StringBuilder result = new StringBuilder();
            using (SqlConnection cn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(script, cn))
            {
                cn.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0)) result.Append(reader.GetValue(0));
                    }
                }
            }
            return result.ToString();
        }
    }
}
