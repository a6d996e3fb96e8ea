using RalbeFen;

namespace FenlaTra.Helpers
{
    /// <summary>
    /// Uploads the new and edited vouchers of the client database to the server
    /// (UploadingTransactionsProcessForInfinityInDBClient of SynchronizationHelper).
    /// </summary>
    public class Infinity_Up_Trans_Helper : SynchronizationHelper
    {
    }
}
