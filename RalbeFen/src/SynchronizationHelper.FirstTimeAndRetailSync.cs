using FenlaTra.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The steps of the retail, Infinity, first-time and replication syncs that the other pieces
    /// call and no piece held: the checks, logs and entity-id helpers of 020's sync helpers, and
    /// the downloads and uploads in the pattern of the steps beside them (read from one database,
    /// drop the EntityIds, save into the other).
    /// </summary>
    public partial class SynchronizationHelper
    {
        #region Checks and messages (020's sync helpers)
        private bool CheckConnection() { return new Sync_Conn_Checking_Helper().CheckConnection(); }

        private bool IsNetworkIsAvailable() { return new Sync_Conn_Checking_Helper().IsNetworkIsAvailable(new SynMSGHelper()); }

        private bool ValidateAppandServerDBReleaseNoIsEquals() { return new Sync_Validate_ReleaseNo().ValidateAppandServerDBReleaseNoIsEquals(); }

        private void ClosingandRelogintheApplication() { new Sync_Conn_Checking_Helper().ClosingandRelogintheApplication(); }

        private void CommonMsg(string msg) { new SynMSGHelper().CommonMsg(msg); }

        private void InsertMaxEntityIdData() { new CommonSyncHelper().InsertMaxEntityIdData(); }

        private void LastEntityIdsUpdationInFirstTimeSync() { new CommonSyncHelper().LastEntityIdsUpdationInFirstTimeSync(); }

        private int GETMaxEntityId(XElement transXele, string elemnetName, string tableName) { return new CommonSyncHelper().GETMaxEntityId(transXele, elemnetName, tableName); }

        private void DownloadAdminDataProcessforInfinity() { new Infinity_Down_AdminData_Helper().DownloadAdminDataProcessforInfinity(); }

        private void DownloadMastersDataProcessForInfinity() { new Infinity_Down_Mst_Helper().DownloadMastersDataProcessForInfinity(); }
        #endregion

        #region First-time sync and replication of a newly created client database
        /// <summary>
        /// The retail first-time sync: the same order as the Infinity one, with the retail steps.
        /// </summary>
        public bool SynchronizationProcessForNewlyCreatedDataBase(long branchId)
        {
            if (!IsNetworkIsAvailable())
                return false;
            if (!mh.GetClientValidation())
                return true;
            if (!CheckConnection())
            {
                CommonMsg("Please Check Connection String");
                return false;
            }
            InsertMaxEntityIdData();
            DownloadingMasterProcessForRetail();
            DownloadTransactionsDataForRetail(branchId);
            DownloadTransactionsDataForFBStockTransfer(branchId);
            DownloadTransactionsDataForTBStockTransfer(branchId);
            DownloadPendingsDataForRetail(branchId);
            DownloadPendingSetoffDataForRetail(branchId);
            GettingandInsertRoomStatusTable();
            InsertLastEntityIdForRoomServicesHeader();
            LastEntityIdsUpdationInFirstTimeSync();
            InsertMaxEntityIdDataForLoyalityCard();
            DownloadLoyalityPointsDefinition();
            DownloadLoyalityCards();
            DownloadSchemesAndOffers();
            GettingandInsertRoomStatusTableForPLU();
            return true;
        }

        /// <summary>
        /// A replication database takes the masters, then the server's transactions: all of them,
        /// or those of the date range (yyyyMMdd) when one is given.
        /// </summary>
        public bool DataReplicationProcessForNewlyCreatedDataBase(bool isDateRange, string fromDate, string toDate)
        {
            if (!CheckConnection())
            {
                CommonMsg("Please Check Connection String");
                return false;
            }
            string process = "Data Replication Synchronise";
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                DownloadingMasterProcessForRetail();
                if (isDateRange)
                    DownloadTransactionsDataForDataReplication(fromDate, toDate);
                else
                    DownloadTransactionsDataForDataReplication();
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_END);
            }
            catch (Exception ex)
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_ERROR);
                CommonMsg(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The lowest transaction EntityId of the server within the date range.
        /// </summary>
        private int GETTransationMinEntitytIdForREP(string fromDate, string toDate)
        {
            XElement xEle = new XElement("Trans", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate));
            string result = dch.GetResultFromDataBaseForSync(SPName.INTR_SP_SYNC.ToString(), xEle, TransType.GetMinEntityId.ToString());
            int minEntityId;
            return int.TryParse(result, out minEntityId) ? minEntityId : 0;
        }

        /// <summary>
        /// Sets the client's last transaction EntityId, from which the replication resumes.
        /// </summary>
        private void UpdateLastEntityIdForTransactionREP(int entityId)
        {
            XElement xEle = new XElement("Trans", new XAttribute("MaxTransEntityId", entityId));
            dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xEle, TransType.UpdateMaxTransEntityId.ToString());
        }
        #endregion

        #region Retail sync
        private void DownloadingMasterProcessForRetail()
        {
            DownloadMenuForRetail();
            DownloadMstTypeForRetail();
            DownloadMstTypeGroupsForRetail();
            DownloadUpdatedMasterDataFromDBandSaveIntoDB();
            DownloadMastersDataFromDBandSaveIntoUserDB();
            DownloadEditedMasterDataFromDBandSaveIntoDB();
            DownloadUserCredentialsAndPreferencesAppSettingsForRetail();
            DownloadUserRightsForRetail();
            DownloadingCurrencyDataForRetail();
            DownloadingCompanyInfoForRetail();
            DownloadingOptionsForRetail();
            DownloadingGeneralSettingsForClient();
            DownloadUserShortcutsData();
            DownloadingVoucherSeriesConfigurationDataForRetail();
        }

        private void DeleteTransProcess() { DeleteTransProcessForInfinity(); }

        private void DownloadTransactionsDataForRetail(long branchId) { DownloadTransactionsDataForInfinity(branchId); }

        private void DownloadEditedTransactionsDataForRetail(long branchId) { DownloadEditedTransactionsDataForInfinity(branchId); }

        private void DownloadTransactionsDataForFBStockTransfer(long branchId) { DownloadTransactionsDataForInfinityFBStockTransfer(branchId); }

        private void DownloadTransactionsDataForTBStockTransfer(long branchId) { DownloadTransactionsDataForInfinityTBStockTransfer(branchId); }

        private void DownloadEditedTransactionsDataForFBStockTransfer(long branchId) { DownloadEditedTransactionsDataForInfinityFBStockTransfer(branchId); }

        private void DownloadEditedTransactionsDataForTBStockTransfer(long branchId) { DownloadEditedTransactionsDataForInfinityTBStockTransfer(branchId); }

        private void DownloadPendingsDataForRetail(long branchId) { DownloadPendingsDataForInfinity(branchId); }

        private void DownloadPendingSetoffDataForRetail(long branchId) { DownloadPendingSetoffDataForInfinity(branchId); }

        internal void DownloadMenuForRetail() { DownloadToClient("Download Menu Synchronise", TransType.GetMenuData, TransType.SetMenuData); }

        private void DownloadMstTypeForRetail() { DownloadToClient("Download MstType Synchronise", TransType.GetMstTypeData, TransType.SetMstTypeData); }

        internal void DownloadingGeneralSettingsForClient() { DownloadToClient("Download General Settings Synchronise", TransType.GetGeneralSettingsData, TransType.SetGeneralSettingsData); }

        private void DownloadLoyalityPointsDefinition() { DownloadToClient("Download Loyality Points Definition Synchronise", TransType.GetLoyalityPointDefData, TransType.CreateLoyalitySchemeDefinitions); }

        private void DownloadLoyalityCards() { DownloadAfterLastEntityId("Download Loyality Cards Synchronise", 0, LoyalityCardsTable, TransType.GetAllLoyalityCardNoData, TransType.CreateLoyalityCardNos); }

        private void InsertMaxEntityIdDataForLoyalityCard() { new CommonSyncHelper().InsertRoomStatusTableForStockTransfer(SynchronizationConstants.DEFAULT_COUNT, LoyalityCardsTable); }

        /// <summary>
        /// The client's schemes and offers are replaced by the server's.
        /// </summary>
        internal void DownloadSchemesAndOffers()
        {
            string process = "Download Schemes And Offers Synchronise";
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                string result = dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), new XElement("Trans"), TransType.GetSchemesAndOffers.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement schemesXele = XElement.Parse(result);
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), new XElement("Trans"), TransType.DeleteSchemesAndOffers.ToString());
                    schemesXele.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), schemesXele, TransType.SetSchemesAndOffers.ToString());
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
        /// The sales rates and MRPs that the server's PLU price list sets are written to the
        /// client's barcodes.
        /// </summary>
        private void UpdateBarcodeSalesRateandMRPWithPLU()
        {
            DownloadToClient("Update Barcode Sales Rate And MRP With PLU Synchronise", TransType.GetBarcodeSaleRateBasedonPLU, TransType.UpdateNewSaleRateBasedonPLU, TransType.UpdateMRPBasedonPLU);
        }

        private void UpdateBarcodeSalesRate() { DownloadToClient("Update Barcode Sales Rate Synchronise", TransType.GetSalesRateUpdatedBarcodes, TransType.SaveSalesRateUpdatedBarcodes); }

        private void UpdateBarcodeAttributes() { DownloadToClient("Update Barcode Attributes Synchronise", TransType.GetUpdatedBarcodeAttributesData, TransType.UpdateBarcodeAttributes); }

        /// <summary>
        /// The server's barcode ratios after the client's last one.
        /// </summary>
        private void UpdateBarcodeRatios()
        {
            string lastEntityId = dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), new XElement("Data"), TransType.GetLastEntityIdForRatios.ToString());
            XElement request = new XElement("Trans", new XAttribute("LastEntityId", string.IsNullOrEmpty(lastEntityId) ? SynchronizationConstants.DEFAULT_COUNT : lastEntityId));
            DownloadToClient("Update Barcode Ratios Synchronise", request, TransType.GetBarcodeRatios, TransType.UpdateNewRatios);
        }

        /// <summary>
        /// The loyality cards issued on the client go to the server.
        /// </summary>
        private void UploadingUserDataTOServerForLoyalityCard()
        {
            string process = "Upload Loyality Cards Synchronise";
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), new XElement("Trans"), TransType.GetAllLoyalityCardNoData.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement cardsXele = XElement.Parse(result);
                    if (cardsXele.HasElements)
                    {
                        cardsXele.Elements().Attributes("EntityId").Remove();
                        dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), cardsXele, TransType.CreateLoyalityCardNos.ToString());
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
        /// The first sync records the server's last ids of the room status, room services header
        /// and PLU tables in the client, so that later syncs start after them.
        /// </summary>
        private void GettingandInsertRoomStatusTable() { InsertServerLastEntityId(TransType.GetLastEntityIdForGivenTable, "RoomStatus"); }

        private void InsertLastEntityIdForRoomServicesHeader() { InsertServerLastEntityId(TransType.GetLastEntityIdForRoomServicesHeader, "RoomServicesHeader"); }

        private void GettingandInsertRoomStatusTableForPLU() { InsertServerLastEntityId(TransType.GetLastEntityIdForGivenTable, "PLU"); }

        private void InsertServerLastEntityId(TransType lastIdType, string tableName)
        {
            XElement tableEle = new XElement("Table", new XElement("TableData", new XAttribute("TableName", tableName)));
            string lastEntityId = dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), tableEle, lastIdType.ToString());
            new CommonSyncHelper().InsertRoomStatusTable(string.IsNullOrEmpty(lastEntityId) ? SynchronizationConstants.DEFAULT_COUNT : lastEntityId, tableName);
        }
        #endregion

        #region Infinity stock transfers and pendings
        const string LoyalityCardsTable = "LoyalityCards";

        internal void DownloadTransactionsDataForInfinityFBStockTransfer(long branchId) { DownloadAfterLastEntityId("Download FB Stock Transfers Synchronise For Infinity", branchId, "FBStockTransfer", TransType.GetTransactionsDataForFBStockTransfer, TransType.SetTransactionsData); }

        internal void DownloadTransactionsDataForInfinityTBStockTransfer(long branchId) { DownloadAfterLastEntityId("Download TB Stock Transfers Synchronise For Infinity", branchId, "TBStockTransfer", TransType.GetTransactionsDataForTBStockTransfer, TransType.SetTransactionsData); }

        internal void DownloadEditedTransactionsDataForInfinityFBStockTransfer(long branchId) { DownloadAfterLastEntityId("Download Edited FB Stock Transfers Synchronise For Infinity", branchId, "EditedFBStockTransfer", TransType.GetEditedTransactionsDataForFBStockTransfer, TransType.SetTransactionsData); }

        internal void DownloadEditedTransactionsDataForInfinityTBStockTransfer(long branchId) { DownloadAfterLastEntityId("Download Edited TB Stock Transfers Synchronise For Infinity", branchId, "EditedTBStockTransfer", TransType.GetEditedTransactionsDataForTBStockTransfer, TransType.SetTransactionsData); }

        internal void DownloadPendingsDataForInfinity(long branchId) { DownloadAfterLastEntityId("Download Pendings Synchronise For Infinity", branchId, "Pendings", TransType.GetBSTPendingsData, TransType.SetBSTPendingsData); }

        internal void DownloadPendingSetoffDataForInfinity(long branchId) { DownloadAfterLastEntityId("Download Pending Setoff Synchronise For Infinity", branchId, "PendingSetoff", TransType.GetBSTPendingSetoffDataData, TransType.SetBSTPendingSetoffData); }

        private void UploadingUserDataToServerForInfinity() { UploadingUserDataToServer(); }

        private void UploadingEditedUserDataToServerForInfinity() { UploadingEditedUserDataToServer(); }
        #endregion

        #region Common
        private void DownloadToClient(string process, TransType getType, params TransType[] saveTypes)
        {
            DownloadToClient(process, new XElement("Trans"), getType, saveTypes);
        }

        /// <summary>
        /// Reads the server's rows, drops their EntityIds and saves them into the client database.
        /// </summary>
        private void DownloadToClient(string process, XElement request, TransType getType, params TransType[] saveTypes)
        {
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                string result = dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), request, getType.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement dataXele = XElement.Parse(result);
                    if (dataXele.HasElements)
                    {
                        dataXele.Elements().Attributes("EntityId").Remove();
                        foreach (TransType saveType in saveTypes)
                            dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), dataXele, saveType.ToString());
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
        /// Downloads the server's rows after the client's last synced id of the table (kept in the
        /// client's room status table, as CommonSyncHelper keeps it), batch by batch: each saved
        /// batch moves the id on to its highest EntityId, and the loop ends when the server has no
        /// newer rows or a save fails.
        /// </summary>
        private void DownloadAfterLastEntityId(string process, long branchId, string tableName, TransType getType, TransType saveType)
        {
            try
            {
                SyncErrorLog(process, SynchronizationConstants.SYNC_PROCESS_STARTED);
                XElement tableEle = new XElement("Data", new XAttribute("TableName", tableName));
                while (true)
                {
                    int lastEntityId;
                    int.TryParse(dch.GetResultFromDataBaseForSyncForClient(SPName.InfinSync.ToString(), tableEle, TransType.GetLastEntityIdForGivenTable.ToString()), out lastEntityId);

                    XElement request = new XElement("Trans", new XAttribute("BranchId", branchId), new XAttribute("EntityId", lastEntityId));
                    string result = dch.GetResultFromDataBaseForSync(SPName.InfinSync.ToString(), request, getType.ToString());
                    if (string.IsNullOrEmpty(result))
                        break;
                    XElement dataXele = XElement.Parse(result);
                    int maxEntityId = dataXele.Elements().Elements().Attributes("EntityId").Select(x => Convert.ToInt32(x.Value)).DefaultIfEmpty(0).Max();
                    if (maxEntityId <= lastEntityId)
                        break;

                    dataXele.Elements().Elements().Attributes("EntityId").Remove();
                    if (!string.IsNullOrEmpty(dch.GetResultFromDataBaseForSyncForClient(SPName.InfinSync.ToString(), dataXele, saveType.ToString())))
                        break;
                    UpdateUniqueProductBarcodeData(dataXele);
                    new CommonSyncHelper().InsertRoomStatusTableForStockTransfer(maxEntityId.ToString(), tableName);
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
        /// The vouchers of the batch that the client database already holds.
        /// </summary>
        private XElement GetVoucherDataValidationBeforeSync(XElement transXele)
        {
            XElement existedXele = new XElement("Data");
            string result = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), transXele, TransType.GetVoucherDataValidationBeforeSync.ToString());
            if (!string.IsNullOrEmpty(result))
                existedXele = XElement.Parse(result);
            return existedXele;
        }

        /// <summary>
        /// The vouchers of the batch that the main server already holds.
        /// </summary>
        private XElement GetVoucherDataValidationInMainServerBeforeSync(XElement transXele)
        {
            XElement existedXele = new XElement("Data");
            string result = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), transXele, TransType.GetVoucherDataValidationBeforeSync.ToString());
            if (!string.IsNullOrEmpty(result))
                existedXele = XElement.Parse(result);
            return existedXele;
        }

        /// <summary>
        /// Downloaded unique barcode movements, as the edited ones are saved: a positive InputQty
        /// is a receipt and a positive OutputQty an issue, in the client database.
        /// </summary>
        private void UpdateUniqueProductBarcodeData(XElement transXele)
        {
            foreach (XElement xele in transXele.Elements().Elements("UniqueProductBarcodesData").ToList())
            {
                if (Convert.ToDecimal(xele.Attribute("InputQty").Value) > 0)
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UploadUniqueProductBarcodes.ToString());
                if (Convert.ToDecimal(xele.Attribute("OutputQty").Value) > 0)
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UpdateUniqueProductBarcodesOnServer.ToString());
            }
        }

        /// <summary>
        /// Adds the rows of each section of the source (Voucher, Header, Products ...) to the
        /// upload's section of the same name.
        /// </summary>
        private void GetUploadXele(XElement sourceXele, params XElement[] sections)
        {
            foreach (XElement section in sections)
                section.Add(sourceXele.Elements(section.Name).Elements());
        }
        #endregion
    }
}
