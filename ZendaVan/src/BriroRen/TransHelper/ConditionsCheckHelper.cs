using System;
using System.Data;
using System.Data.SqlClient;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Checks a transaction must pass before it is deleted or changed.
    /// </summary>
    public struct ConditionsCheckHelper
    {
        /// <summary>
        /// True when none of the pendings the transaction raised has been set off yet.
        /// </summary>
        public bool CheckPendingsExecuted(long transId)
        {
            DataTable dt = new DBHelper().GetDataTable("select count(*) from dbo.PendingSetoff s join dbo.Pending p on s.PendingId = p.PendingId where p.TransId = @TransId",
                "@TransId bigint", new SqlParameter("@TransId", transId));
            return dt.Rows.Count == 0 || Convert.ToInt32(dt.Rows[0][0]) == 0;
        }
    }
}
