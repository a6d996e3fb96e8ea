/*
 * Moves voucher and master data between the two databases that dch reaches through
 * GetResultFromDataBaseForSyncForClient and GetResultFromDataBaseForSync, for a retail flow and
 * for an Infinity module. Each public entry point checks a chain of gates: server validation must
 * be false, client validation and the connection check must pass, and release numbers must match.
 * It then writes start and end entries with SyncErrorLog and runs a fixed sequence of download and
 * upload steps. Finally it either shows a message and relogs the user, or writes to
 * SyncSchedulerLog for scheduler runs. The transaction downloads page through data in a loop keyed
 * by an entity id stored through the ForClient call, saving each batch and advancing that id until
 * it reaches the maximum from GetMaxEntityIdsData. Deleted and edited vouchers are tracked by
 * their own stored markers in the same way.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using BrivaVio;
using FenlaTra;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class SynchronizationHelper
    {
        /// <summary>
        /// Its server and client validation answers gate every entry point in this file.
        /// </summary>
        ModeHelper mh;
        /// <summary>
        /// Every step in this file goes through this shared helper: each call passes a
        /// stored-procedure name, an XElement payload and a TransType string that picks the
        /// operation.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Used here only for the success message shown before the relogin.
        /// </summary>
        MSGHelper msh;
        #region "Constructor"
        /// <summary>
        /// Creates the three helpers once; all sync methods of this instance share them and assume
        /// they are set.
        /// </summary>
        public SynchronizationHelper()
        {
            mh = new ModeHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
        }
        #endregion

        #region "Private method"

        /// <summary>
        /// Full retail sync. If server validation passes, it only reports that it cannot sync. If
        /// client validation or the release-number check fails, it returns with no message. A
        /// failed connection check shows a connection-string message. No try/catch wraps the steps,
        /// so an exception from any step escapes, skipping the remaining steps, the end log and the
        /// success message.
        /// </summary>
        public void Synchronization()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        if (ValidateAppandServerDBReleaseNoIsEquals())
                        {
                            // The user name and a tab prefix the entry, so the log shows who
                            // started the run.
                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_STARTED);

                            // Each call runs in turn with no check of its result between them.
                            DownloadingMasterProcessForRetail();
                            DownloadLoyalityPointsDefinition();
                            // Deletions are processed before any new or edited transactions are
                            // downloaded.
                            DeleteTransProcess();
                            DownloadTransactionsDataForRetail(0);
                            DownloadEditedTransactionsDataForRetail(0);
                            DownloadTransactionsDataForFBStockTransfer(0);
                            DownloadTransactionsDataForTBStockTransfer(0);
                            DownloadEditedTransactionsDataForFBStockTransfer(0);
                            DownloadEditedTransactionsDataForTBStockTransfer(0);
                            DownloadPendingsDataForRetail(0);
                            DownloadPendingSetoffDataForRetail(0);
                            DownloadLoyalityCards();
                            DownloadSchemesAndOffers();
                            UpdateBarcodeSalesRateandMRPWithPLU();
                            // Uploads start only after every download step above has returned.
                            UploadingMasterProcess();
                            UploadingTransactionsProcessForDBClient();
                            UpdateBarcodeSalesRate();
                            UpdateBarcodeAttributes();
                            UploadingUserDataTOServerForLoyalityCard();
                            UpdateBarcodeRatios();

                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_END);

                            // Scheduler runs skip the message box and relogin and leave a line in
                            // the scheduler log instead, so no user interaction is needed.
                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                msh.MessageBox(MessageType.Message, "Synchronized Successfully. Please relogin the application.");
                                ClosingandRelogintheApplication();
                            }

                            else
                            {
                                SyncSchedulerLog.WriteErrorLog("Synchronized Successfully.");
                            }
                        }
                    }
                    else
                    {
                        // Reached only when client validation passed but the connection check
                        // failed.
                        CommonMsg("Please Check Connection String");
                    }
                }
            }
            else
            {
                // Reached whenever GetServerValidation returns true; no step runs.
                CommonMsg("Server, Could not be Synchronized.");
            }
        }

        /// <summary>
        /// First-time sync for a newly created database. It returns false when the network is
        /// unavailable or the connection check fails. It returns true after every step has run, and
        /// also when client validation fails, in which case nothing runs. It has no
        /// server-validation or release-number gate and writes no start or end log.
        /// </summary>
        public bool SynchronizationProcessForInfinityInNewlyCreatedDataBase(long branchId)
        {
            // Stays false unless one of the two success branches below sets it.
            bool isSynchronized = false;

            if (IsNetworkIsAvailable())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        InsertMaxEntityIdData();
                        DownloadMenuForRetail();
                        DownloadMstTypeForRetail();
                        DownloadMstTypeGroupsForRetail();
                        DownloadMastersDataFromDBandSaveIntoUserDB();
                        DownloadUserCredentialsAndPreferencesAppSettingsForRetail();
                        DownloadUserRightsForRetail();
                        DownloadingCurrencyDataForRetail();
                        DownloadingCompanyInfoForRetail();
                        DownloadingOptionsForRetail();
                        DownloadingGeneralSettingsForClient();
                        DownloadUserShortcutsData();
                        DownloadingVoucherSeriesConfigurationDataForRetail();
                        // The real branch id is passed here, not the 0 used by
                        // DownloadTransactionDataForInfinityModule, so a client reply without a
                        // Branch element makes the loop use this branch.
                        DownloadTransactionsDataForInfinity(branchId);
                        DownloadTransactionsDataForInfinityFBStockTransfer(branchId);
                        DownloadTransactionsDataForInfinityTBStockTransfer(branchId);
                        DownloadPendingsDataForInfinity(branchId);
                        DownloadPendingSetoffDataForInfinity(branchId);
                        GettingandInsertRoomStatusTable();
                        InsertLastEntityIdForRoomServicesHeader();
                        LastEntityIdsUpdationInFirstTimeSync();
                        InsertMaxEntityIdDataForLoyalityCard();
                        DownloadLoyalityCards();
                        DownloadSchemesAndOffers();
                        GettingandInsertRoomStatusTableForPLU();

                        // Set only after every step returned; an exception from any step escapes
                        // instead, and nothing is returned.
                        isSynchronized = true;
                    }
                    else
                    {
                        CommonMsg("Please Check Connection String");
                    }
                }
                else
                {
                    // A failed client validation is reported as true even though no step ran.
                    isSynchronized = true;
                }
            }

            return isSynchronized;
        }

        /// <summary>
        /// Same gates and completion path as Synchronization, with a single admin-data download
        /// step between the start and end logs.
        /// </summary>
        public void AdminDataSyncForInfinityModule()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        if (ValidateAppandServerDBReleaseNoIsEquals())
                        {
                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_STARTED);

                            DownloadAdminDataProcessforInfinity();

                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_END);

                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                msh.MessageBox(MessageType.Message, "Admin Data Synchronized Successfully. Please relogin the application.");
                                ClosingandRelogintheApplication();
                            }

                            else
                            {
                                SyncSchedulerLog.WriteErrorLog("Admin Data Synchronized Successfully.");
                            }
                        }
                    }
                    else
                    {
                        CommonMsg("Please Check Connection String");
                    }
                }
            }
            else
            {
                CommonMsg("Server, Could not be Synchronized.");
            }
        }

        /// <summary>
        /// Same gates; downloads masters for Infinity and then uploads local masters through the
        /// same UploadingMasterProcess the full sync uses.
        /// </summary>
        public void MastersDataSyncForInfinityModule()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        if (ValidateAppandServerDBReleaseNoIsEquals())
                        {
                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_STARTED);

                            DownloadMastersDataProcessForInfinity();
                            UploadingMasterProcess();

                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_END);

                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                msh.MessageBox(MessageType.Message, "Masters Data Synchronized Successfully. Please relogin the application.");
                                ClosingandRelogintheApplication();
                            }

                            else
                            {
                                SyncSchedulerLog.WriteErrorLog("Masters Data Synchronized Successfully.");
                            }
                        }
                    }
                    else
                    {
                        CommonMsg("Please Check Connection String");
                    }
                }
            }
            else
            {
                CommonMsg("Server, Could not be Synchronized.");
            }
        }

        /// <summary>
        /// Same gates; pushes local deletions first, then new and edited vouchers.
        /// </summary>
        public void UploadTransactionDataForInfinityModule()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        if (ValidateAppandServerDBReleaseNoIsEquals())
                        {
                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_STARTED);

                            // Runs UploadDeletedDataForInfinity inside a start/end/error log
                            // wrapper that rethrows on failure.
                            DeleteUploadTransProcessForInfinity();
                            UploadingTransactionsProcessForInfinityInDBClient();

                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_END);

                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                msh.MessageBox(MessageType.Message, "Upload Transactions Data Synchronized Successfully. Please relogin the application.");
                                ClosingandRelogintheApplication();
                            }

                            else
                            {
                                SyncSchedulerLog.WriteErrorLog("Upload Transactions Data Synchronized Successfully.");
                            }
                        }
                    }
                    else
                    {
                        CommonMsg("Please Check Connection String");
                    }
                }
            }
            else
            {
                CommonMsg("Server, Could not be Synchronized.");
            }
        }

        /// <summary>
        /// Same gates; applies downloaded deletions first, then new and edited vouchers, stock
        /// transfers and pendings, each with 0 as its branch argument.
        /// </summary>
        public void DownloadTransactionDataForInfinityModule()
        {
            if (!mh.GetServerValidation())
            {
                if (mh.GetClientValidation())
                {
                    if (CheckConnection())
                    {
                        if (ValidateAppandServerDBReleaseNoIsEquals())
                        {
                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_STARTED);

                            DeleteDownloadTransProcessForInfinity();
                            // With 0, a client reply that lacks a Branch element makes the loop
                            // send the string "0", which is non-empty, so the request still runs.
                            DownloadTransactionsDataForInfinity(0);
                            DownloadEditedTransactionsDataForInfinity(0);
                            DownloadTransactionsDataForInfinityFBStockTransfer(0);
                            DownloadTransactionsDataForInfinityTBStockTransfer(0);
                            DownloadEditedTransactionsDataForInfinityFBStockTransfer(0);
                            DownloadEditedTransactionsDataForInfinityTBStockTransfer(0);
                            DownloadPendingsDataForInfinity(0);
                            DownloadPendingSetoffDataForInfinity(0);

                            SyncErrorLog(LoginUserSession._userName + "\tSynchronise", SynchronizationConstants.SYNC_PROCESS_END);

                            if (!LoginUserSessionForDataLib._isSchedulerSync)
                            {
                                msh.MessageBox(MessageType.Message, "Download Transactions Data Synchronized Successfully. Please relogin the application.");
                                ClosingandRelogintheApplication();
                            }

                            else
                            {
                                SyncSchedulerLog.WriteErrorLog("DownloadTransactions Data Synchronized Successfully.");
                            }
                        }
                    }
                    else
                    {
                        CommonMsg("Please Check Connection String");
                    }
                }
            }
            else
            {
                CommonMsg("Server, Could not be Synchronized.");
            }
        }

        /// <summary>
        /// Runs both directions of the deletion sync, download first, between log entries. On
        /// failure it writes an error entry and rethrows, so a caller's end log and success message
        /// are skipped.
        /// </summary>
        private void DeleteTransProcessForInfinity()
        {
            string process = "Delete Transcation Synchronise For Infinity";

            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                DownloadDeletedDataForInfinity();
                UploadDeletedDataForInfinity();
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Upload-only half of the deletion sync, with the same log-and-rethrow wrapper.
        /// </summary>
        private void DeleteUploadTransProcessForInfinity()
        {
            string process = "Delete Upload Transcations Data Synchronise For Infinity";

            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                UploadDeletedDataForInfinity();
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Download-only half of the deletion sync; internal, so it can be called from elsewhere in
        /// the assembly.
        /// </summary>
        internal void DeleteDownloadTransProcessForInfinity()
        {
            string process = "Delete Download Transcation Data Synchronise For Infinity";

            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                DownloadDeletedDataForInfinity();
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Pulls vouchers modified or deleted after the stored marker, applies them through the
        /// ForClient call, then stores a new marker. It has no try/catch, so an exception leaves a
        /// STARTED entry with no END; the error entry comes from the wrapper that calls it.
        /// </summary>
        private void DownloadDeletedDataForInfinity()
        {
            string process = "Download Deleted Data Synchronise For Infinity";
            SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
            // Starting point when nothing has been recorded yet or the reply is empty.
            string lastSyncEntityId = SynchronizationConstants.DEFAULT_COUNT;
            string branchId = string.Empty;

            XElement SyncDateXele = new XElement("Data");
            // The empty Data element is only a payload; the TransType string selects the query
            // that returns the stored marker.
            string resultForSyncDate = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), SyncDateXele, TransType.Transaction_DownloadModifedDeleteVouchersDate.ToString());
            if (!string.IsNullOrEmpty(resultForSyncDate))
            {
                XElement SyncData = XElement.Parse(resultForSyncDate);
                List<XElement> Entity = SyncData.Elements("Entity").Elements().ToList();

                //if last synced date is not null then take Last Synced Date and fetch data which are greater than the last synced date. 
                //If last synced date is null then download all deleted data from client
                if (Entity != null && Entity.Count > 0)
                {
                    // Only the first Entity child is read, and its EntityId attribute must exist
                    // or .Value throws.
                    lastSyncEntityId = Entity[0].Attribute("EntityId").Value;
                }
                else
                {
                    lastSyncEntityId = SynchronizationConstants.DEFAULT_COUNT;
                }
            }

            // The marker travels as the LastEntityId attribute of a Trans element.
            XElement SyncDateEle = new XElement("Trans", new XAttribute("LastEntityId", lastSyncEntityId));
            //Checking for Modified or deleted vouchers on Lasy syncronized date from Client DB and delete/modifying those vouchers data on server
            string resultForDeletedBills = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_GET_MODIFIEDORDELETEDVOUCHERS.ToString(), SyncDateEle, TransType.Transaction_GetModifedDeleteVouchers.ToString());
            if (!string.IsNullOrEmpty(resultForDeletedBills))
            {
                XElement DeletedBillsXele = XElement.Parse(resultForDeletedBills);
                // A root with no children means nothing changed, so the stored marker is left as
                // it was.
                if (DeletedBillsXele.HasElements)
                {
                    // The whole list returned above is passed unchanged as the payload that
                    // applies the changes.
                    string resultForDelFromDown = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_MODIFIEDORDELETEDVOUCHERS.ToString(), DeletedBillsXele, TransType.Transaction_DelRecordsinClientOnServerDelete.ToString());

                    // The same list is sent again to get its highest id, which becomes the new
                    // marker so the next run starts past the changes just applied.
                    string maxDeletedCount = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), DeletedBillsXele, TransType.Transaction_DownloadModifedDeleteVouchersDumpWithDateTime.ToString());
                    if (!string.IsNullOrEmpty(maxDeletedCount))
                    {
                        // Written as MaxDeletedTransEntityId; on an empty reply the old marker
                        // stays and the same changes are fetched again next run.
                        XElement xeleForMaxDeletedCount = new XElement("Trans", new XAttribute("MaxDeletedTransEntityId", maxDeletedCount));
                        dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), xeleForMaxDeletedCount, TransType.Transaction_DownloadModifedDeleteVouchersLatestDateInsert.ToString());
                    }
                }
            }
            SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
        }

        /// <summary>
        /// Mirror of the download direction. The ForClient call lists locally modified or deleted
        /// vouchers, the other call applies them, and the ForClient call then computes and stores
        /// the highest id as MaxClientDeletedTransEntityId. Like the download, it has no try/catch
        /// of its own.
        /// </summary>
        private void UploadDeletedDataForInfinity()
        {
            string process = "Upload Deleted Data Synchronise For Infinity";
            SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);

            XElement xeleForSyncDate = new XElement("Data");

            // The empty Data element is only a payload; the TransType string picks the query.
            string resultForSyncDate = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_CLIENT_DATE.ToString(), xeleForSyncDate, TransType.Transaction_GetServerSyncedDeletedDate.ToString());

            if (!string.IsNullOrEmpty(resultForSyncDate))
            {
                XElement xeleForModifiedDeletedVouchers = XElement.Parse(resultForSyncDate);
                // Nothing is sent when the reply has no children, and the marker stays unchanged.
                if (xeleForModifiedDeletedVouchers.HasElements)
                {
                    dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_GET_MODIFIEDORDELETEDVOUCHERS.ToString(), xeleForModifiedDeletedVouchers, TransType.Transaction_DelRecordsinClientOnServerDelete.ToString());

                    // The highest id is taken from the same list that was just applied.
                    string maxClientDeletedCount = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), xeleForModifiedDeletedVouchers, TransType.Transaction_DownloadModifedDeleteVouchersDumpWithDateTime.ToString());
                    if (!string.IsNullOrEmpty(maxClientDeletedCount))
                    {
                        // A new marker is written only when a maximum came back.
                        XElement xeleForInsertClientDeletedSyncDate = new XElement("Trans",
                        new XAttribute("MaxClientDeletedTransEntityId", maxClientDeletedCount));
                        dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), xeleForInsertClientDeletedSyncDate, TransType.Transaction_UploadModifedDeleteVouchersLatestDateInsert.ToString());
                    }
                }
            }
            SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
        }

        /// <summary>
        /// Pages new vouchers into the client. Each pass re-reads the stored entity id and branch,
        /// requests vouchers for them, drops any that already exist, saves the rest with
        /// MaxTransEntityId and records progress. The loop ends only through a break: an empty
        /// client reply, an empty download reply, a reply with no vouchers, or count reaching
        /// GetMaxEntityIdsData().MaxTransEntityId.
        /// </summary>
        internal void DownloadTransactionsDataForInfinity(long branchID)
        {
            string process = "Download Transactions Data For Retail Synchronise For Infinity";
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);

                // count keeps its value across passes, so a pass that saves nothing still compares
                // the previous count at the end of the loop.
                string entityid = SynchronizationConstants.DEFAULT_COUNT;
                int count = 0;
                bool isLoopExit = false;
                while (isLoopExit != true)
                {
                    // Reset each pass; if the client reply is empty it stays empty and the loop
                    // stops at the branch check below.
                    string branchId = string.Empty;

                    XElement SyncDownDataEle = new XElement("Data");

                    // Re-read on every pass, so after a successful save the next request uses the
                    // marker that save moved.
                    string resultForSyncDownloadDate = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), SyncDownDataEle, TransType.Transaction_DownloadDate.ToString());

                    if (!string.IsNullOrEmpty(resultForSyncDownloadDate))
                    {
                        XElement SyncDownData = XElement.Parse(resultForSyncDownloadDate);
                        List<XElement> Entity = SyncDownData.Elements("Entity").Elements().ToList();
                        List<XElement> Branch = SyncDownData.Elements("Branch").Elements().ToList();

                        if (Entity != null && Entity.Count > 0)
                        {
                            // Only the first Entity child is read; its EntityId becomes the
                            // EntityId attribute of the request.
                            entityid = Entity[0].Attribute("EntityId").Value;
                        }
                        else
                        {
                            entityid = SynchronizationConstants.DEFAULT_COUNT;
                        }

                        if (Branch != null && Branch.Count > 0)
                        {
                            // Only the first Branch child is read.
                            branchId = Branch[0].Attribute("BranchId").Value;
                        }
                        else
                        {
                            // Fallback to the caller's branch; 0 becomes "0", which still passes
                            // the non-empty check.
                            branchId = branchID.ToString();
                        }
                    }

                    //Getting Transcation Data
                    if (!string.IsNullOrEmpty(branchId))
                    {
                        XElement DownloadVSerious = new XElement("Trans",
                            new XAttribute("BranchId", branchId), new XAttribute("EntityId", entityid));

                        // Requests the next batch for this branch and entity id.
                        string resultDownloadData = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_DOWNLOAD_VOUCHERS_FOR_SYNC.ToString(), DownloadVSerious, TransType.Transaction_DownloadFromServerFirstTime.ToString());

                        if (!string.IsNullOrEmpty(resultDownloadData))
                        {
                            XElement DownDatas = XElement.Parse(resultDownloadData);

                            // A root with no children means no vouchers remain; the else branch
                            // records the current maximum and stops.
                            if (DownDatas != null && DownDatas.HasElements)
                            {
                                //Validation for checking whether any discommitancy in the voucher data which would halts the synchronization with error if we dont use this validation.
                                XElement voucherValidationData = GetVoucherDataValidationBeforeSync(DownDatas);

                                //This Data is used to get the last entity ids of all the tables used in the syncronization process and the below xml would vary for all the voucher
                                //series and hence new tables added for synchronization need to be updated accordingly.
                                MaxEntityIdsData rd = GetMaxEntityIdsData();

                                // A null validation result skips saving for this pass, and count
                                // keeps its earlier value for the check at the end of the loop.
                                if (voucherValidationData != null)
                                {
                                    string resultForSecondSave = string.Empty;

                                    // No conflicts were reported, so the whole batch is saved.
                                    if (!voucherValidationData.HasElements)
                                    {
                                        // Computed before the EntityId attributes of the root's
                                        // direct children are removed; it then travels as the
                                        // root's MaxTransEntityId.
                                        count = GETMaxEntityId(DownDatas, "VoucherData", string.Empty);
                                        DownDatas.Add(new XAttribute("MaxTransEntityId", count));
                                        DownDatas.Elements().Attributes("EntityId").Remove();
                                        resultForSecondSave = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_DOWNLOAD_VOUCHERS_FOR_SYNC.ToString(), DownDatas, TransType.Transaction_SaveforFirstTime.ToString());
                                        // An empty reply is treated as a successful save; only
                                        // then is the barcode data updated.
                                        if (string.IsNullOrEmpty(resultForSecondSave))
                                        {
                                            string resultForMaxEntityId = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), DownloadVSerious, TransType.Transaction_TransactionMaxCount.ToString());

                                            UpdateUniqueProductBarcodeData(DownDatas);
                                        }
                                    }
                                    else
                                    {
                                        // Taken before duplicates are removed, so it still covers
                                        // vouchers skipped as existing, and the stored id moves
                                        // past them. For example, a batch with ids 401 to 500
                                        // where 420 already exists still gives count 500.
                                        count = GETMaxEntityId(DownDatas, "VoucherData", string.Empty);

                                        //Removing the Data Which is already existed
                                        foreach (XElement existedVoucherXEle in voucherValidationData.Elements())
                                        {
                                            // Only child elements without attributes are searched.
                                            // Their own children are the vouchers, removed when
                                            // both VoucherDate and VoucherNo match an existing
                                            // one, compared as strings.
                                            foreach (XElement upVoucherXele in DownDatas.Elements())
                                            {
                                                if (!upVoucherXele.HasAttributes)
                                                {
                                                    if (upVoucherXele.HasElements)
                                                    {
                                                        // A voucher missing either attribute makes .Value
                                                        // throw, which ends the sync with an error entry.
                                                        upVoucherXele.Elements()
                                                            .Where(t => t.Attribute("VoucherDate").Value == existedVoucherXEle.Attribute("VoucherDate").Value
                                                                && t.Attribute("VoucherNo").Value == existedVoucherXEle.Attribute("VoucherNo").Value)
                                                            .ToList()
                                                            .Remove();
                                                    }
                                                }
                                            }
                                        }

                                        // The same save path as the no-conflict branch, now with
                                        // the trimmed batch.
                                        DownDatas.Add(new XAttribute("MaxTransEntityId", count));
                                        DownDatas.Elements().Attributes("EntityId").Remove();
                                        resultForSecondSave = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_DOWNLOAD_VOUCHERS_FOR_SYNC.ToString(), DownDatas, TransType.Transaction_SaveforFirstTime.ToString());
                                        if (string.IsNullOrEmpty(resultForSecondSave))
                                        {
                                            string resultForMaxEntityId = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), DownloadVSerious, TransType.Transaction_TransactionMaxCount.ToString());

                                            UpdateUniqueProductBarcodeData(DownDatas);
                                        }
                                    }

                                    // Progress is recorded only after a successful save; the
                                    // payload carries MaxTransEntityId on its root.
                                    if (string.IsNullOrEmpty(resultForSecondSave))
                                    {
                                        dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), DownDatas, TransType.Transaction_UpdateClientSyncMaxId.ToString());
                                    }
                                }
                            }
                            else
                            {
                                //Getting Transcation Max Tran Ids of all the linked tables.
                                MaxEntityIdsData rd = GetMaxEntityIdsData();

                                // Records the current maximum so the marker reflects that
                                // everything has been fetched.
                                XElement XeleForMaxEntityId = new XElement("Trans", new XAttribute("MaxTransEntityId", rd.MaxTransEntityId));
                                dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), XeleForMaxEntityId, TransType.Transaction_UpdateClientSyncMaxId.ToString());

                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    //Getting Transcation Max Tran Ids of all the linked tables to reset the max tran id value for the next download iteration.
                    MaxEntityIdsData rd1 = GetMaxEntityIdsData();

                    // Stops once this pass reaches the maximum. For example, count 500 against
                    // MaxTransEntityId 800 loops again, while 800 against 800 stores 800 and
                    // exits. Convert.ToInt32 leaves the int unchanged.
                    if (Convert.ToInt32(count) >= rd1.MaxTransEntityId)
                    {
                        XElement XeleForMaxEntityId = new XElement("Trans", new XAttribute("MaxTransEntityId", rd1.MaxTransEntityId));
                        dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), XeleForMaxEntityId, TransType.Transaction_UpdateClientSyncMaxId.ToString());

                        break;
                    }
                }

                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                // Logs the failure before rethrowing, so the calling entry point skips its end log
                // and message.
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Same paging as DownloadTransactionsDataForInfinity for edited vouchers, tracked by
        /// MaxEditedTransEntityId, with two differences: there is no duplicate check before saving,
        /// and an empty download reply also records the current edit maximum before stopping.
        /// </summary>
        internal void DownloadEditedTransactionsDataForInfinity(long branchID)
        {
            string process = "Download Edited Transactions Data For Retail Synchronise For Infinity";
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);

                // Like the new-voucher loop, count persists across passes for the check at the
                // end.
                string entityid = SynchronizationConstants.DEFAULT_COUNT;
                int count = 0;
                bool isLoopExit = false;
                while (isLoopExit != true)
                {
                    string branchId = string.Empty;

                    XElement SyncDownloadDate = new XElement("Data");

                    // Reads a separate marker from the one new vouchers use, so the two loops
                    // advance independently.
                    string resultForEditedSyncDownloadDate = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), SyncDownloadDate, TransType.Transaction_DownloadEditedVoucherDate.ToString());

                    if (!string.IsNullOrEmpty(resultForEditedSyncDownloadDate))
                    {
                        XElement SyncDownData = XElement.Parse(resultForEditedSyncDownloadDate);
                        List<XElement> Entity = SyncDownData.Elements("Entity").Elements().ToList();
                        List<XElement> Branch = SyncDownData.Elements("Branch").Elements().ToList();

                        if (Entity != null && Entity.Count > 0)
                        {
                            // Only the first Entity child is read; it becomes the request's
                            // EntityId.
                            entityid = Entity[0].Attribute("EntityId").Value;
                        }
                        else
                        {
                            entityid = SynchronizationConstants.DEFAULT_COUNT;
                        }
                        if (Branch != null && Branch.Count > 0)
                        {
                            branchId = Branch[0].Attribute("BranchId").Value;
                        }
                        else
                        {
                            // Same fallback as for new vouchers: 0 becomes "0" and the request
                            // still runs.
                            branchId = branchID.ToString();
                        }
                    }

                    //Getting Transcation Data
                    if (!string.IsNullOrEmpty(branchId))
                    {
                        XElement DownloadEVSerious = new XElement("Trans",
                            new XAttribute("BranchId", branchId), new XAttribute("EntityId", entityid));

                        // Requests the next batch of edited vouchers.
                        string EditedresultDownloadData = dch.GetResultFromDataBaseForSync(SPName.TBL_VOUCHERHEAD_USP_EDIT_DOWNLOAD_VOUCHERS_FOR_SYNC.ToString(), DownloadEVSerious, TransType.Transaction_DownloadEditedVoucher.ToString());

                        if (!string.IsNullOrEmpty(EditedresultDownloadData))
                        {
                            XElement EditedDownDatas = XElement.Parse(EditedresultDownloadData);

                            if (EditedDownDatas != null && EditedDownDatas.HasElements)
                            {
                                // Taken before the children's EntityId attributes are removed; it
                                // becomes the root's MaxEditedTransEntityId.
                                count = GETMaxEntityId(EditedDownDatas, "EditVoucherSynchronizationData", string.Empty);

                                EditedDownDatas.Add(new XAttribute("MaxEditedTransEntityId", count));
                                EditedDownDatas.Elements().Attributes("EntityId").Remove();

                                string EditedresultDownInsert = dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_EDIT_DOWNLOAD_VOUCHERS_FOR_SYNC.ToString(), EditedDownDatas, TransType.Transaction_DownloadEditedVoucherDumpToClient.ToString());

                                // Barcode updates and the progress marker follow only a successful
                                // save, signalled by an empty reply.
                                if (string.IsNullOrEmpty(EditedresultDownInsert))
                                {
                                    UpdateUniqueProductBarcodeEditedData(EditedDownDatas);
                                    dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), EditedDownDatas, TransType.Transaction_UpdateClientSyncMaxIdForEdit.ToString());
                                }
                            }
                            else
                            {
                                //Getting Transcation Max Tran Ids of all the linked tables.
                                MaxEntityIdsData rd = GetMaxEntityIdsData();
                                // Marks edits as caught up using the GetMaxEntityIdsData value,
                                // then stops.
                                XElement XeleForMaxEntityId1 = new XElement("Trans", new XAttribute("MaxEditedTransEntityId", rd.MaxEditedTransEntityId));
                                dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), XeleForMaxEntityId1, TransType.Transaction_UpdateClientSyncMaxIdForEdit.ToString());

                                break;
                            }
                        }
                        else
                        {
                            //Getting Transcation Max Tran Ids of all the linked tables.
                            MaxEntityIdsData rd = GetMaxEntityIdsData();
                            // An empty download reply is handled the same as an empty batch here,
                            // unlike the new-voucher loop, which just breaks.
                            XElement XeleForMaxEntityId1 = new XElement("Trans", new XAttribute("MaxEditedTransEntityId", rd.MaxEditedTransEntityId));
                            dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), XeleForMaxEntityId1, TransType.Transaction_UpdateClientSyncMaxIdForEdit.ToString());

                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    //Getting Transcation Max Tran Ids of all the linked tables to reset the count as max tran id value for the next download iteration.
                    MaxEntityIdsData rd1 = GetMaxEntityIdsData();

                    // Stops once count reaches the edit maximum; otherwise the next pass re-reads
                    // the marker that this pass saved.
                    if (Convert.ToInt32(count) >= rd1.MaxEditedTransEntityId)
                    {
                        XElement XeleForMaxEntityId1 = new XElement("Trans", new XAttribute("MaxEditedTransEntityId", rd1.MaxEditedTransEntityId));
                        dch.GetResultFromDataBaseForSyncForClient(SPName.TBL_VOUCHERHEAD_USP_GET_SYNCED_DATE.ToString(), XeleForMaxEntityId1, TransType.Transaction_UpdateClientSyncMaxIdForEdit.ToString());

                        break;
                    }
                }

                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Uploads new vouchers, then edited ones; this method adds no logging or exception
        /// handling of its own, so any exception reaches the calling entry point.
        /// </summary>
        internal void UploadingTransactionsProcessForInfinityInDBClient()
        {
            //Transaction Process for Infinity
            //Uploading Vouchers from User DB to Server DB
            UploadingUserDataToServerForInfinity();

            //Uploading Edited Vouchers from User DB to Server DB
            UploadingEditedUserDataToServerForInfinity();
        }

        #endregion
    }
}
