/*
 * Downloads admin data by calling a fixed series of CommonSyncProcess download steps, with sync
 * log entries around the work. A user-level entry and a task-level entry are each logged with code
 * 1 before the steps and code 2 after them.
 */
using System;

namespace FenlaTra.Helpers
{
    public class Infinity_Down_AdminData_Helper
    {
        public void DownloadAdminDataProcessforInfinity()
        {
            SyncErrorLogHelper syncErrorLogHelper = new SyncErrorLogHelper();
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 1);
            string message = "Download Admin Data Synchronise";
            try
            {
                CommonSyncProcess commonSyncProcess = new CommonSyncProcess();
                syncErrorLogHelper.SyncErrorLog(message, 1);

                // The steps run in this order on one instance, and the first one that throws stops
                // all later ones.
                commonSyncProcess.DownloadMenuForRetail();
                commonSyncProcess.DownloadUserRightsForRetail();
                commonSyncProcess.DownloadingCurrencyDataForRetail();
                commonSyncProcess.DownloadingCompanyInfoForRetail();
                commonSyncProcess.DownloadingOptionsForRetail();
                commonSyncProcess.DownloadingGeneralSettingsForClient();
                commonSyncProcess.DownloadPreferencesData();
                commonSyncProcess.DownloadUserShortcutsData();
                commonSyncProcess.DownloadingVoucherSeriesConfigurationDataForRetail();
                commonSyncProcess.DownloadUserDefinedMenuForRetail();
                commonSyncProcess.DownloadSchemesAndOffers();

                syncErrorLogHelper.SyncErrorLog(message, 2);
            }
            catch (Exception ex)
            {
                // On failure the task message is logged with code 3 and the exception propagates,
                // so the closing user-level entry is never written.
                syncErrorLogHelper.SyncErrorLog(message, 3);
                throw ex;
            }
            syncErrorLogHelper.SyncErrorLog(TalleTor.Constants.LoginUserSession._userName + "\t" + "Synchronise", 2);

        }
    }
}
