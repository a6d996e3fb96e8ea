/*
 * Downloads master data in three steps and then uploads masters, logging a user-level and a
 * task-level sync entry with code 1 before the work and code 2 after it.
 */
using System;

namespace FenlaTra.Helpers
{
    public class Infinity_Down_Mst_Helper
    {

        public void DownloadMastersDataProcessForInfinity()
        {

            SyncErrorLogHelper syncErrorLogHelper = new SyncErrorLogHelper();
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 1);


            string message = "Download Masters Data Synchronise";

            try

            {
                CommonSyncProcess commonSyncProcess = new CommonSyncProcess();
                syncErrorLogHelper.SyncErrorLog(message, 1);

                commonSyncProcess.DownloadUpdatedMasterDataFromDBandSaveIntoDB();
                commonSyncProcess.DownloadMastersDataFromDBandSaveIntoUserDB();

                commonSyncProcess.DownloadEditedMasterDataFromDBandSaveIntoDB();
                // Code 2 is logged before the upload, so an upload failure leaves the task message
                // logged with both code 2 and code 3.
                syncErrorLogHelper.SyncErrorLog(message, 2);

                commonSyncProcess.UploadingMasterProcess();
            }
            catch (Exception ex)
            {
                syncErrorLogHelper.SyncErrorLog(message, 3);
                throw ex;
            }

            // Reached only if no step threw.
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 2);



        }
    }
}
