using System.Data.SqlClient;

namespace DorriRio
{
    /// <summary>Connection strings of the SQL Server that the set-up works on (Windows sign-in).</summary>
    public class DBOperations
    {
        /// <summary>To the server itself, as creating a database needs.</summary>
        public string GetConnectionString(string serverName)
        {
            return GetConnectionString(serverName, null);
        }

        public string GetConnectionString(string serverName, string databaseName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName;
            if (!string.IsNullOrEmpty(databaseName)) builder.InitialCatalog = databaseName;
            builder.IntegratedSecurity = true;
            return builder.ConnectionString;
        }
    }
}
