/*
 * Gives the entry points for synchronising the Infinity module. Each general sync method first
 * calls SyncValidations, and only if that passes runs a fixed sequence of helpers, then
 * ClosingApplication. The full sync runs masters, admin data, dynamic tool masters and trans,
 * downloaded transactions, then uploads. The narrower methods run a subset in the same relative
 * order. The dynamic-tool methods instead place a child view in the sync window. First-time sync
 * uses its own lighter check. ClosingApplication either tells the user and calls the
 * close-and-relogin routine, or, when the scheduler flag is set, writes the message to the
 * scheduler log.
 */
using FenlaTra.Designs;
using FenlaTra.Helpers;
using TalleTor.Helpers;
using PrivoLia.Helpers;
using System;

namespace FenlaTra
{
    public class SyncInfinityHelper
    {
        ModeHelper mh = new ModeHelper();
        SynMSGHelper msh = new SynMSGHelper();
        Sync_Conn_Checking_Helper cch = new Sync_Conn_Checking_Helper();
        Sync_Validate_ReleaseNo vrn = new Sync_Validate_ReleaseNo();

        #region FirstTimeSyncForInfinityModule
        /// <summary>
        /// Returns false when the network check fails or the connection check fails; the latter
        /// shows a message. Returns true once the first sync has run, and also when client
        /// validation is false, in which case nothing is synced. An exception from
        /// SyncProcessForNewlyCreatedDB propagates, so there is no return value.
        /// </summary>
        public bool SynchronizationProcessForInfinityInNewlyCreatedDataBase(long branchId)
        {
            bool _isFirstSynced = false;
            // The network is checked before client validation here, the reverse of the order in
            // SyncValidations.
            if (cch.IsNetworkIsAvailable(msh))
            {
                if (mh.GetClientValidation())
                {
                    if (cch.CheckConnection())
                    {
                        Infinity_FirstSync_Helper fistSync = new Infinity_FirstSync_Helper();
                        fistSync.SyncProcessForNewlyCreatedDB(branchId);
                        _isFirstSynced = true;
                    }
                    else
                        msh.CommonMsg("Please Check Connection String");
                }
                else
                { _isFirstSynced = true; }
            }
            return _isFirstSynced;
        }
        #endregion

        #region AllSyncProcessForInfinityModule
        /// <summary>
        /// synchronization method for masters,admin,transaction data,upload transaction data
        /// </summary>
        public void SynchronizationAllProcessForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();

            // A helper that throws stops the later steps and the closing message, because nothing
            // here catches.
            if (CanBeSynced)
            {
                //synchronise master atfer going to infinity client apps
                Infinity_Down_Mst_Helper downMstIfy = new Infinity_Down_Mst_Helper();
                downMstIfy.DownloadMastersDataProcessForInfinity();

                //synchronise admin data after going to infinity client apps
                Infinity_Down_AdminData_Helper downAdConfig = new Infinity_Down_AdminData_Helper();
                downAdConfig.DownloadAdminDataProcessforInfinity();

                //Synchronize Dynamic Tools masters and trans data after synchronise for masters and admin data
                Sync_ToolHelper syncToolsData = new Sync_ToolHelper();
                // The codes 1 and 2 passed with each query match those that the dynamic-tool
                // methods below give to InfinitySyncDynamicUC for masters and trans.
                syncToolsData.SyncProcessForTools("Select Id from dbo.LandevelToolMstTypes", 1);
                syncToolsData.SyncProcessForTools("Select Id from dbo.LandevelTransTool", 2);

                //synchronise download transaction
                Infinity_Down_Trans_Helper downTransIfy = new Infinity_Down_Trans_Helper();
                downTransIfy.DownloadTransData();

                //synchronise uploading transactions
                Infinity_Up_Trans_Helper upTransIfy = new Infinity_Up_Trans_Helper();
                upTransIfy.UploadingTransactionsProcessForInfinityInDBClient();

                // Reached only after all five steps have returned.
                ClosingApplication("Synchronized Successfully.");
            }
        }
        #endregion

        #region MasterAndTransDataSyncProcessForInfinityModule
        /// <summary>
        /// Skips admin and dynamic tool data but keeps masters, then downloads, then uploads.
        /// </summary>
        public void MastersAndTransDataSynchronizationProcessForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();

            if (CanBeSynced)
            {
                //synchronise master atfer going to infinity client apps
                Infinity_Down_Mst_Helper downMstIfy = new Infinity_Down_Mst_Helper();
                downMstIfy.DownloadMastersDataProcessForInfinity();

                //synchronise download transaction
                Infinity_Down_Trans_Helper downTransIfy = new Infinity_Down_Trans_Helper();
                downTransIfy.DownloadTransData();

                //synchronise uploading transactions
                Infinity_Up_Trans_Helper upTransIfy = new Infinity_Up_Trans_Helper();
                upTransIfy.UploadingTransactionsProcessForInfinityInDBClient();

                ClosingApplication("Masters and Transactions Data Synchronized Successfully.");
            }
        }
        #endregion

        #region AdminDataSyncForInfinityModule
        /// <summary>
        /// Runs only the admin data download after validation.
        /// </summary>
        public void AdminDataSyncForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();

            if (CanBeSynced)
            {
                //synchronise admin data after going to infinity client apps
                Infinity_Down_AdminData_Helper downAdConfig = new Infinity_Down_AdminData_Helper();
                downAdConfig.DownloadAdminDataProcessforInfinity();

                ClosingApplication("Admin Data Synchronized Successfully.");
            }
        }
        #endregion

        #region MastersDataSyncForInfinityModule
        /// <summary>
        /// Runs only the masters download after validation.
        /// </summary>
        public void MastersDataSyncForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();

            if (CanBeSynced)
            {
                //synchronise master atfer going to infinity client apps
                Infinity_Down_Mst_Helper downMstIfy = new Infinity_Down_Mst_Helper();
                downMstIfy.DownloadMastersDataProcessForInfinity();

                ClosingApplication("Masters Data Synchronized Successfully.");
            }
        }
        #endregion

        #region FuDynamicToolMastersDataSyncProcess
        /// <summary>
        /// No sync runs here. After validation, the window's content becomes InfinitySyncDynamicUC
        /// with code 1, and ClosingApplication is not called.
        /// </summary>
        public void DynamicToolMastersDataSyncForInfinityModule(InfinitySyncWindowUC syncWin)
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();
            if (CanBeSynced)
                syncWin.SetChildrenLayout(new InfinitySyncDynamicUC(syncWin, 1));
        }
        #endregion

        #region FuDynamicToolTransDataSyncProcess
        /// <summary>
        /// Same as the masters variant but with code 2, matching the trans-tool call in the full
        /// sync.
        /// </summary>
        public void DynamicToolTransDataSyncForInfinityModule(InfinitySyncWindowUC syncWin)
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();
            if (CanBeSynced)
                syncWin.SetChildrenLayout(new InfinitySyncDynamicUC(syncWin, 2));
        }
        #endregion


        #region UploadTransactionDataSyncForInfinityModule
        /// <summary>
        /// Runs only the upload step after validation.
        /// </summary>
        public void UploadTransactionDataForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();
            if (CanBeSynced)
            {
                //synchronise uploading transactions
                Infinity_Up_Trans_Helper upTransIfy = new Infinity_Up_Trans_Helper();
                upTransIfy.UploadingTransactionsProcessForInfinityInDBClient();

                ClosingApplication("Upload Transactions Data Synchronized Successfully.");
            }
        }
        #endregion

        #region DownloadTransactionDataSyncForInfinityModule
        /// <summary>
        /// Runs only the transaction download after validation.
        /// </summary>
        public void DownloadTransactionDataForInfinityModule()
        {
            //synchronization validation
            bool CanBeSynced = SyncValidations();
            if (CanBeSynced)
            {
                //synchronise download transaction
                Infinity_Down_Trans_Helper downTransIfy = new Infinity_Down_Trans_Helper();
                downTransIfy.DownloadTransData();

                ClosingApplication("Download Transactions Data Synchronized Successfully.");
            }
        }
        #endregion

        #region Synchronization Validations
        /// <summary>
        /// Returns true only when every check passes in this order: GetServerValidation false,
        /// GetClientValidation true, CheckConnection true, network and server reachable, and
        /// release numbers equal. For example, where GetServerValidation is true, sync is refused
        /// with the "could not be synchronized" message. Other failures return false without a
        /// message here, though the checks that receive msh may show their own.
        /// </summary>
        public bool SyncValidations()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (cch.CheckConnection())
                    {
                        //connection validation
                        if (cch.IsNetworkIsAvailable(msh) && cch.ServerAvailabilityCheckingProcess(msh))
                        {
                            //version validation
                            if (vrn.ValidateAppandServerDBReleaseNoIsEquals())
                                return true;
                        }
                    }
                    else
                        msh.CommonMsg("Please Check Connection String");
                }
            }
            else
                msh.CommonMsg("Server, Could not be Synchronized.");

            return false;
        }
        #endregion

        #region ClosingTheApplicationAfterSync
        /// <summary>
        /// For example, "Masters Data Synchronized Successfully." becomes "Masters Data
        /// Synchronized Successfully. Please relogin the application." in the message box. A
        /// scheduler run logs the bare text instead.
        /// </summary>
        public void ClosingApplication(string msg)
        {
            if (BrivaVio.LoginUserSessionForDataLib._isSchedulerSync == false)
            {
                msh.CommonMessageBox(msg + " Please relogin the application.");
                cch.ClosingandRelogintheApplication();
            }
            else
                SyncSchedulerLog.WriteErrorLog(msg);
        }
        #endregion
    }
}
