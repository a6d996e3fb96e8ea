using RalbeFen;
using System;

namespace FenlaTra.Helpers
{
    public class Infinity_Down_Trans_Helper : SynchronizationHelper
    {
        /// <summary>
        /// Downloads the server's transactions into the client database: deletions first, so that
        /// vouchers deleted on the server are removed before new and edited ones are written, then
        /// new and edited vouchers, stock transfers, pendings and their set-offs from the last synced
        /// ids on (branch 0: every branch).
        /// </summary>
        public void DownloadTransData()
        {
            SyncErrorLogHelper syncErrorLogHelper = new SyncErrorLogHelper();
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 1);
            string message = "Download Transactions Data Synchronise";
            try
            {
                syncErrorLogHelper.SyncErrorLog(message, 1);
                DeleteDownloadTransProcessForInfinity();
                DownloadTransactionsDataForInfinity(0);
                DownloadEditedTransactionsDataForInfinity(0);
                DownloadTransactionsDataForInfinityFBStockTransfer(0);
                DownloadTransactionsDataForInfinityTBStockTransfer(0);
                DownloadEditedTransactionsDataForInfinityFBStockTransfer(0);
                DownloadEditedTransactionsDataForInfinityTBStockTransfer(0);
                DownloadPendingsDataForInfinity(0);
                DownloadPendingSetoffDataForInfinity(0);
                syncErrorLogHelper.SyncErrorLog(message, 2);
            }
            catch (Exception ex)
            {
                syncErrorLogHelper.SyncErrorLog(message, 3);
                throw ex;
            }
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 2);
        }
    }
}
