/*
 * Moves synchronisation data as XML strings through the shared dch helper. The download methods
 * ask GetResultFromDataBaseForSync for a TransType and, when the reply is not empty, parse it and
 * pass it to GetResultFromDataBaseForSyncForClient with the matching save TransType. The upload
 * methods go the other way: they read pending rows through GetResultFromDataBaseForSyncForClient
 * and write them through GetResultFromDataBaseForSync. UploadingMasterProcess runs three master
 * uploads in a fixed order, and UploadingTransactionsProcessForDBClient runs new-voucher uploads
 * before edited ones, each pulling batches in a loop that stops on an empty reply or a failed
 * check. Several methods log SyncErrorLog stage 1 before their work, stage 2 after it and stage 3
 * in a catch that rethrows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Configuration;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Data.SqlClient;
using ZendaVan;
using TalleTor;
using TalleTor.LandevelEnums;
using PrivoLia;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    public partial class SynchronizationHelper
    {
        #region ClientServerBasedMethods
        
        #region Client Server Synchronise
        /// <summary>
        /// Sends each UniqueProductBarcodesData row of transXele through
        /// GetResultFromDataBaseForSyncForClient. An InputQty above zero sends it as
        /// UploadEditedUniqueProductBarcodes, and an OutputQty above zero sends it as
        /// UpdateUniqueProductBarcodesOnServer. For example, InputQty 2 with OutputQty 1 makes both
        /// calls, and both at 0 (or negative) make none.
        /// UpdateUniqueProductBarcodeEditedDataToServer uses the same TransTypes, but through
        /// GetResultFromDataBaseForSync.
        /// </summary>
        private void UpdateUniqueProductBarcodeEditedData(XElement transXele)
        {

            // Only grandchildren of transXele are searched, so barcode rows placed directly under
            // transXele are not found.
            List<XElement> uniqueProData = transXele.Elements().Elements("UniqueProductBarcodesData").ToList();
            if (uniqueProData != null && uniqueProData.Count > 0)
            {
                decimal decInputQty, decOutputQty;
                foreach (XElement xele in uniqueProData)
                {
                    // Convert.ToDecimal parses the attribute text with the current culture. A
                    // missing InputQty or OutputQty attribute throws before any call for that row,
                    // while rows earlier in the list have already been sent.
                    decInputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
                    decOutputQty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
                    if (decInputQty > 0)
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UploadEditedUniqueProductBarcodes.ToString());
                    }
                    // The two quantity checks are independent, so one row can be sent twice, once
                    // under each TransType.
                    if (decOutputQty > 0)
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UpdateUniqueProductBarcodesOnServer.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Sync for retail User
        /// 395--Download Currency
        /// 467--Save Currency
        /// </summary>
        internal void DownloadingCurrencyDataForRetail()
        {
            // The same tracker name is passed at every stage, so all log entries for one run of
            // this download share it.
            string trackerName = "Download Currency Synchronise";
            try
            {
                // Stage 2 is logged only after the save call returns. Any exception from the
                // request, the parse or the save logs stage 3 and is rethrown, so the caller still
                // sees the failure.
                SyncErrorLog(trackerName, 1);
                // The request element is an empty Trans root with no data. The SP name and the
                // TransType are what select the reply.
                XElement dwnldCurXele = new XElement("Trans");
                string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), dwnldCurXele, TransType.DownloadCurrency.ToString());
                // A null or empty reply skips parsing and the SaveCurrency call, and the method
                // still logs stage 2.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement currXele = XElement.Parse(result);
                    // EntityId is removed only from the direct children of the reply, not from
                    // deeper descendants, before the save call receives the element.
                    currXele.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), currXele, TransType.SaveCurrency.ToString());
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        /// <summary>
        /// Sync for retail User
        /// 203--Download Company Info
        /// 468--Save Company Info
        /// </summary>
        internal void DownloadingCompanyInfoForRetail()
        {
            string trackerName = "Download Company Info Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                XElement downldCompInfXele = new XElement("Trans");
                // Follows the same request, strip and save pattern as the currency download, with
                // the CompanyInfo TransTypes.
                string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldCompInfXele, TransType.DownloadCompanyInfo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement compInfXele = XElement.Parse(result);
                    // As with currency, only the direct children of the parsed reply lose their
                    // EntityId attribute.
                    compInfXele.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), compInfXele, TransType.SaveCompanyInfo.ToString());
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///80--Download Options
        ///154--Save Options
        /// </summary>
        internal void DownloadingOptionsForRetail()
        {
            string trackerName = "Download Options Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                XElement downldOptXele = new XElement("Trans");
                // Options follow the same pattern as currency and company info, and then also
                // apply the result locally through SetOptions.
                string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldOptXele, TransType.DownloadOptions.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement optXele = XElement.Parse(result);
                    optXele.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), optXele, TransType.SaveOptions.ToString());
                    // SetOptions receives the same element after the save, already stripped of
                    // EntityId. If the save call throws, SetOptions is never reached.
                    dch.SetOptions(optXele);
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///157-- Download Voucher Series configuration 
        ///160 -- Delete Existed voucher series
        ///159 -- Save voucher Series Configuration  -- Loop this until no more rows
        /// </summary>
        internal void DownloadingVoucherSeriesConfigurationDataForRetail()
        {
            string trackerName = "Download Voucher Series Configuration Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                XElement downldVouSerConfXele = new XElement("Trans");
                // The delete TransType is sent exactly once on both branches. The only difference
                // is whether save calls follow it.
                string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldVouSerConfXele, TransType.DownloadVoucherSeriesConfiguration.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // The delete is sent with the empty Trans request element before the reply is
                    // parsed. If XElement.Parse throws on a malformed reply, the delete has
                    // already been sent and nothing is saved.
                    string delResult = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldVouSerConfXele, TransType.DeleteExistedVoucherSeriesConfiguration.ToString());
                    XElement vouSerConfMainXele = XElement.Parse(result);
                    // Each grandchild of the reply is saved in its own call, so a root holding one
                    // group of three entries gives three SaveVoucherSeriesConfiguration calls.
                    // EntityId attributes are not removed on this path.
                    foreach (XElement vouSerConfXele in vouSerConfMainXele.Elements().Elements())
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), vouSerConfXele, TransType.SaveVoucherSeriesConfiguration.ToString());
                    }
                }
                else
                {
                    // An empty reply still sends the delete, with no save calls after it.
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldVouSerConfXele, TransType.DeleteExistedVoucherSeriesConfiguration.ToString());
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///161-- Download Series Assignment 
        ///158 -- Save voucher Series Assignment
        /// </summary>
        private void DownloadingVoucherSeriesConfigurationForRetail()
        {
            // This request uses an Mst root instead of Trans. The method has no tracker logging
            // and no catch, so an exception reaches the caller without a stage 3 entry.
            XElement downldVouSerConfXele = new XElement("Mst");
            string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldVouSerConfXele, TransType.DownloadSeriesAssignment.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement VouSerConSynXele = XElement.Parse(result);
                // The direct children lose EntityId, and then the whole reply is saved in one
                // SaveSeriesAssignment call.
                VouSerConSynXele.Elements().Attributes("EntityId").Remove();
                dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), VouSerConSynXele, TransType.SaveSeriesAssignment.ToString());
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///2259-- Download User Defined Menu
        ///2258 -- Save User defined menu
        /// </summary>
        internal void DownloadUserDefinedMenuForRetail()
        {
            // There is no tracker logging here. Each direct child of the reply is saved in its own
            // SaveUserDefinedMenu call, and a reply root with no children makes no call.
            XElement downldUserDefMenuXele = new XElement("Trans");
            string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldUserDefMenuXele, TransType.DownloadUserDefinedMenu.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement userDefMenusXele = XElement.Parse(result);
                if (userDefMenusXele.HasElements)
                {
                    foreach (XElement userDefMenuXele in userDefMenusXele.Elements())
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), userDefMenuXele, TransType.SaveUserDefinedMenu.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///167--Download Preferences Info
        ///168 -- Save Preferences
        /// </summary>
        internal void DownloadPreferencesData()
        {
            // The whole parsed reply is saved in a single SavePreferences call, and only when it
            // has at least one child element. EntityId attributes are left in place.
            XElement downldPreferencesXele = new XElement("Preferences");
            string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldPreferencesXele, TransType.DownloadPreferences.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement preferencesXele = XElement.Parse(result);
                if (preferencesXele.HasElements)
                {
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), preferencesXele, TransType.SavePreferences.ToString());
                }
            }
        }
        /// <summary>
        /// Sync for Retail Users
        ///1376--Download UserShortCuts
        ///1375 -- Save UserShortCuts
        /// </summary>
        internal void DownloadUserShortcutsData()
        {
            string trackerName = "Download User Shortcuts Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                // Like preferences, the whole reply goes in a single save call when it has
                // children, but this method also logs tracker stages.
                XElement downldUserShortcutsXele = new XElement("UserShortcuts");
                string result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), downldUserShortcutsXele, TransType.DownloadUserShortcuts.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement userShortcutsXele = XElement.Parse(result);
                    if (userShortcutsXele.HasElements)
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), userShortcutsXele, TransType.SaveUserShortcuts.ToString());
                    }
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        #endregion

        #region Client to Server(UploadingMasterProcess For Retail)
        /// <summary>
        /// Sync for Retail Users
        ///429--Upload Updated Master Data
        ///16-- Save Updated Master Data Into Main Server
        ///897 -- Save Max Entity Id For Updated Master in Client
        ///1883 -- Update Sync Flag
        ///21--Upload Master Data
        ///465--Verify Master Data is Existed or not in Main Server
        ///1881 -- Save Max Entity Id For Master in Client
        ///1880-- Upload Master Data From Client DB To Main Server
        ///393--Upload Edited Master Data
        ///484-- Save Edited Master Data Into Main Server
        ///888 -- Save MaxEntity Id For Edited Master in Client
        ///1884 -- Update Sync Flag
        /// </summary>
        internal void UploadingMasterProcess()
        {
            // The three uploads below run in this order. If one throws, the later ones are skipped
            // and this catch logs stage 3. The failing step's own tracker then shows only stage 1,
            // because those steps have no catch of their own.
            string trackerName = "Upload Masters Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                UploadUpdatedMasterDataFromClientDBandSaveIntoServerDB();
                UploadMastersDataFromClientDBandSaveIntoServerDB();
                UploadEditedMasterDataFromClientDBandSaveIntoServerDB();
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }

        /// <summary>
        /// Sync for Retail Users
        /// 429 --Upload Updated Master Data From Client DB
        /// 16 --Save Into Server DB based On Xele 
        /// 897 --Save Max Entity Id For Updated Master in Client
        /// 1883 --Update Sync Flag
        /// </summary>
        private void UploadUpdatedMasterDataFromClientDBandSaveIntoServerDB()
        {
            string trackerName = "Upload Updated Master Data From Client DB and Save Into Server DB Synchronise";
            SyncErrorLog(trackerName, 1);
            // This empty Mst element is the read request and is sent again, unchanged, with
            // SaveMasterSyncFlag at the end.
            XElement upldUpdMasXele = new XElement("Mst");
            // The rows are read through GetResultFromDataBaseForSyncForClient with the MainServer
            // SP name and come back as one XML document.
            string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), upldUpdMasXele, TransType.UploadUpdatedAccountMasterByClient.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement upldUpdMasDataMainXele = XElement.Parse(result);
                // A reply with no child elements skips the writes, the max-id save and the
                // sync-flag call, yet the method still logs stage 2.
                if (upldUpdMasDataMainXele.HasElements)
                {
                    XElement tempMainXele;
                    // Each direct child of the reply is written in its own
                    // GetResultFromDataBaseForSync call with SaveIntoMainServerDBBasedOnXele.
                    foreach (XElement upldUpdMasDataXele in upldUpdMasDataMainXele.Elements())
                    {
                        tempMainXele = new XElement("Mst");
                        tempMainXele.Add(upldUpdMasDataXele);
                        dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldUpdMasDataXele, TransType.SaveIntoMainServerDBBasedOnXele.ToString());
                    }
                    // The max ids are read only after every row has been written. Only
                    // MaxUpdatedMstEntityId is sent here, as the MaxEntityIdForUpdatedMst
                    // attribute.
                    MaxEntityIdsData maxEntityIdData = GetMaxEntityIdsData();
                    XElement saveMaxEntityIdsXele = new XElement("Mst",
                    new XAttribute("MaxEntityIdForUpdatedMst", maxEntityIdData.MaxUpdatedMstEntityId));
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), saveMaxEntityIdsXele, TransType.SaveMaxEntityIdForUpdatedMaster.ToString());


                    // The sync-flag call comes last, so it runs only if every write and the max-id
                    // save succeeded. Any exception propagates to UploadingMasterProcess.
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), upldUpdMasXele, TransType.SaveMasterSyncFlag.ToString()); ;
                }
            }
            SyncErrorLog(trackerName, 2);
        }

        /// <summary>
        /// Sync for Retail Users
        /// 21-- Upload Master Data
        /// 465 --VerifyMasterDataExistInMainServerBeforeSync
        /// 1881 --Save Max Entity Id For Master in Client
        /// 1880 --UploadMastersDataFromClientDBToMainServer
        /// </summary>
        private void UploadMastersDataFromClientDBandSaveIntoServerDB()
        {
            string trackerName = "Upload Master Data From Client DB and Save Into Server DB Synchronise";
            SyncErrorLog(trackerName, 1);
            XElement upldMasXele = new XElement("Mst");
            
            // Master rows are requested with UploadAccountMasterByClient, using an empty Mst
            // element as the request.
            string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), upldMasXele, TransType.UploadAccountMasterByClient.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement tempXele = XElement.Parse(result);
                if (tempXele.HasElements)
                {
                    // The whole parsed reply is verified in one call. Any non-empty verification
                    // result skips both the max-id save and the upload, without throwing, and
                    // stage 2 is still logged.
                    string verifyResult = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), tempXele, TransType.VerifyMasterDataExistInMainServerBeforeSync.ToString());
                    if (string.IsNullOrEmpty(verifyResult))
                    {
                        // The max id is sent before the upload call, so if the upload throws, the
                        // id save has already gone through.
                        MaxEntityIdsData maxEntityIdData = GetMaxEntityIdsData();
                        XElement saveMaxEntityIdsXele = new XElement("Mst",
                        new XAttribute("MaxMstEntityId", maxEntityIdData.MaxMstEntityId));
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), saveMaxEntityIdsXele, TransType.SaveMaxEntityIdForMstInMainServer.ToString());

                        // The upload call is given the empty Mst request element rather than the
                        // parsed reply.
                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), upldMasXele, TransType.UploadMastersDataFromClientDBToMainServer.ToString());
                    }
                }
            }


            SyncErrorLog(trackerName, 2);
        }
        /// <summary>
        /// Sync for Retail Users
        /// 393--UploadEditedMasterDataFromClientDBandSaveIntoServerDB
        /// 484 --Save Edited Master Data Into Main Server
        /// 888 --Save Max Entity Id For Edited Master in Client
        /// 1884 --Update Sync Flag
        /// </summary>
        private void UploadEditedMasterDataFromClientDBandSaveIntoServerDB()
        {
            string trackerName = "Upload Edited Master Data From Client DB and Save Into Server DB Synchronise";
            SyncErrorLog(trackerName, 1);
            XElement upldMasXele = new XElement("Mst");

            // Edited masters are requested with UploadEditedAccountMasterByClient, using the same
            // empty Mst request shape as the other two master uploads.
            string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), upldMasXele, TransType.UploadEditedAccountMasterByClient.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement upldUpdMasDataMainXele = XElement.Parse(result);
                if (upldUpdMasDataMainXele.HasElements)
                {
                    XElement tempMainXele;
                    // Each direct child is wrapped in its own Mst root before the call. Because
                    // the child still belongs to the parsed reply, XElement.Add puts a copy into
                    // the wrapper and leaves the reply unchanged.
                    foreach (XElement upldUpdMasDataXele in upldUpdMasDataMainXele.Elements())
                    {
                        tempMainXele = new XElement("Mst");
                        tempMainXele.Add(upldUpdMasDataXele);
                        dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), tempMainXele, TransType.SaveEditedIntoMainServerDBBasedOnXele.ToString());
                    }
                    // The max id is read after all writes. One Mst element carrying
                    // MaxEntityIdForEditedMst is sent first with SaveMaxEntityIdForEditedMaster
                    // and then with UpdateEditedMasSyncFlag.
                    MaxEntityIdsData maxEntityIdData = GetMaxEntityIdsData();
                    XElement saveMaxEntityIdsXele = new XElement("Mst",
                    new XAttribute("MaxEntityIdForEditedMst", maxEntityIdData.MaxEditedMstEntityId));
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), saveMaxEntityIdsXele, TransType.SaveMaxEntityIdForEditedMaster.ToString()); 
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForMainServer.ToString(), saveMaxEntityIdsXele, TransType.UpdateEditedMasSyncFlag.ToString()); ;
                }
            }
            SyncErrorLog(trackerName, 2);
        }
        #endregion

        #region ClientDB To Main Server(UploadingMasterProcess For Retail)
        /// <summary>
        /// New voucher data is uploaded before edited voucher data. Each step runs its own batch
        /// loop and tracker, and a throw in the first leaves the second unrun.
        /// </summary>
        private void UploadingTransactionsProcessForDBClient()
        {
            #region UploadingVoucherDataToServer
            UploadingUserDataToServer();
            UploadingEditedUserDataToServer();
            #endregion
        }
        /// <summary>
        /// 716--If Data is Exist to be Uploaded
        /// 1754--Upload Voucher Data Into Main Server
        /// 477--Update Sync Flag of the Uploaded Data in Client
        /// 892--Update Sync Flag
        /// 2334--Give alter entity Count
        /// </summary>
        private void UploadingUserDataToServer()
        {
            string trackerName = "Upload User Data To Server Synchronise";
            try
            {
                SyncErrorLog(trackerName, 1);
                // This empty Data element requests every batch. It is also what
                // UpdateUploadedVoucherSynFlag receives, so that flag call carries no batch
                // content.
                XElement upldVouXele = new XElement("Data");
                // Each pass fetches the next pending batch from the client; the loop ends when
                // the client returns an empty string or a root with no child elements, or when a
                // batch cannot be validated or uploaded.
                while (true)
                {
                    string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldVouXele, TransType.GetUserDataForUploadFromClient.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement verifyUploadXele = XElement.Parse(result);
                        if (verifyUploadXele != null && verifyUploadXele.HasElements)
                        {
                            // The validation reply decides the path. If it has no child elements,
                            // the batch is uploaded as it is. If it has children, elements whose
                            // names match those children are removed from the batch first.
                            XElement verifyResultMainXele = GetVoucherDataValidationInMainServerBeforeSync(verifyUploadXele);
                            // A null validation result ends the loop without uploading or
                            // flagging this batch.
                            if (verifyResultMainXele == null)
                                break;
                            if (verifyResultMainXele != null)
                            {
                                // result1, iRowsAffected and bExist are reset for each batch.
                                // bExist becomes true only when the upload reply parses as an
                                // integer, which is then treated as a row count.
                                string result1 = string.Empty;
                                int iRowsAffected = 0;
                                bool bExist = false;
                                if (!verifyResultMainXele.HasElements)
                                {
                                    // EntityId is stripped from every grandchild of the batch
                                    // before the upload, including the UniqueProductBarcodesData
                                    // rows later sent by UpdateUniqueProductBarcodeDataToServer.
                                    verifyUploadXele.Elements().Elements().Attributes("EntityId").Remove();
                                    result1 = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), verifyUploadXele, TransType.UploadVoucherBasedOnXele.ToString());
                                    // A reply of "3" gives bExist true and iRowsAffected 3. A
                                    // reply such as "Error" gives bExist false, so no flag or
                                    // barcode calls follow.
                                    bExist = int.TryParse(result1, out iRowsAffected);
                                    if (!string.IsNullOrEmpty(result1))
                                    {
                                        if (bExist == true)
                                        {
                                            // The client flag call comes before the barcode
                                            // upload. If the barcode upload throws, the flag has
                                            // already been sent and the exception goes to the
                                            // catch.
                                            dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldVouXele, TransType.UpdateUploadedVoucherSynFlag.ToString());
                                            //added for uploding product at product level for inventory reports
                                            UpdateUniqueProductBarcodeDataToServer(verifyUploadXele);
                                        }
                                    }
                                }
                                else
                                {
                                    //Remove data from this effecient Xele if it is existed in the main server
                                    foreach (XElement existedVoucherXEle in verifyResultMainXele.Elements())
                                    {
                                        foreach (XElement removeXEle in verifyUploadXele.Elements())
                                        {
                                            if (!removeXEle.HasAttributes)
                                            {
                                                // Matching is by local name, only on direct children
                                                // that carry no attributes. One VoucherData entry in
                                                // the validation reply therefore removes every
                                                // VoucherData child of each such element. ToList
                                                // snapshots the matches so that Extensions.Remove
                                                // can detach them without disturbing the query.
                                                removeXEle.Elements().Where(c => c.Name.LocalName == existedVoucherXEle.Name.LocalName).ToList().Remove();
                                            }
                                        }
                                    }
                                    verifyUploadXele.Elements().Elements().Attributes("EntityId").Remove();
                                    result1 = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), verifyUploadXele, TransType.UploadVoucherBasedOnXele.ToString());
                                    bExist = int.TryParse(result1, out iRowsAffected);
                                    if (!string.IsNullOrEmpty(result1))
                                    {
                                        if (bExist == true)
                                        {
                                            dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldVouXele, TransType.UpdateUploadedVoucherSynFlag.ToString());
                                            //added for uploding product at product level for inventory reports
                                            UpdateUniqueProductBarcodeDataToServer(verifyUploadXele);
                                        }
                                    }
                                    // When the validation reply has any VoucherData child, the
                                    // entire reply is wrapped in a Trans root and sent with
                                    // UpdateSynFlag. This happens whether or not the pruned upload
                                    // returned an integer.
                                    if (verifyResultMainXele.Elements("VoucherData").Count() > 0)
                                    {
                                        XElement upldVouMainXele = new XElement("Trans");
                                        upldVouMainXele.Add(verifyResultMainXele);
                                        dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldVouMainXele, TransType.UpdateSynFlag.ToString());
                                    }
                                }
                                // An empty validation reply combined with a non-integer upload
                                // reply always ends the loop here. A validation reply that lists
                                // VoucherData keeps the loop going for another batch.
                                if (!bExist && verifyResultMainXele.Elements("VoucherData").Count() == 0)
                                    break;
                                if (!(string.IsNullOrEmpty(result1)))
                                {
                                    if (bExist == true)
                                    {
                                        // Say a batch has 3 VoucherData grandchildren, counted
                                        // after any pruning. A reply of "3" flags the whole batch
                                        // in one UpdateSynFlag call. A reply of "2" instead asks
                                        // GetAlterEntityCount through the Client0 SP name and
                                        // flags with that parsed reply wrapped in Trans.
                                        if (iRowsAffected == verifyUploadXele.Elements().Elements("VoucherData").Count())
                                            dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), verifyUploadXele, TransType.UpdateSynFlag.ToString());
                                        else
                                        {
                                            string resultTransCount = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient0.ToString(), verifyUploadXele, TransType.GetAlterEntityCount.ToString());
                                            // If the count reply is empty or has no children, this
                                            // batch gets no UpdateSynFlag call and the loop
                                            // fetches the next batch.
                                            if (!string.IsNullOrEmpty(resultTransCount))
                                            {
                                                XElement transCountXele = XElement.Parse(resultTransCount);
                                                if (transCountXele != null && transCountXele.HasElements)
                                                {
                                                    XElement savetransCountXele = new XElement("Trans");
                                                    savetransCountXele.Add(transCountXele);
                                                    dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), savetransCountXele, TransType.UpdateSynFlag.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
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
                }
                SyncErrorLog(trackerName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(trackerName, 3);
                throw ex;
            }
        }
        
         /// <summary>
         /// Follows the same per-row quantity rules as UpdateUniqueProductBarcodeEditedData, but
         /// new rows go as UploadUniqueProductBarcodes and both calls use
         /// GetResultFromDataBaseForSync. It is called only after UpdateUploadedVoucherSynFlag has
         /// been sent for the batch.
         /// </summary>
         private void UpdateUniqueProductBarcodeDataToServer(XElement transXele)
        {

            List<XElement> uniqueProData = transXele.Elements().Elements("UniqueProductBarcodesData").ToList();
            if (uniqueProData != null && uniqueProData.Count > 0)
            {
                decimal decInputQty, decOutputQty;
                foreach (XElement xele in uniqueProData)
                {
                    // A missing or non-numeric quantity throws here. The exception reaches
                    // UploadingUserDataToServer's catch, and rows earlier in the list have already
                    // been sent.
                    decInputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
                    decOutputQty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
                    if (decInputQty > 0)
                    {
                        dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UploadUniqueProductBarcodes.ToString());
                    }
                    if (decOutputQty > 0)
                    {
                        dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UpdateUniqueProductBarcodesOnServer.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 717--Get Edited VoucherData from client
        /// 1755--Verify Edited User Data In Main Server
        /// 893--Updation Completion of the current edited Voucher in Main Server
        /// </summary>
         private void UploadingEditedUserDataToServer()
         {
             string trackerName = "Upload Edited User Data To Server Synchronise";
             try
             {
                 SyncErrorLog(trackerName, 1);
                 // The same empty Data element requests every edited batch. The loop ends on an
                 // empty reply, a root with no children or a non-empty verification result.
                 XElement upldEditedVouXele = new XElement("Data");
                 while (true)
                 {
                     string result = dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), upldEditedVouXele, TransType.GetEditedUserDataFromClient.ToString());
                     if (!string.IsNullOrEmpty(result))
                     {
                         XElement verifyUploadXele = XElement.Parse(result);
                         if (verifyUploadXele != null && verifyUploadXele.HasElements)
                         {
                             // EntityId is removed from all grandchildren before verification, so
                             // the barcode upload and UpdateEditedSynFlag both receive rows
                             // without it.
                             verifyUploadXele.Elements().Elements().Attributes("EntityId").Remove();
                             result = dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), verifyUploadXele, TransType.VerifyEditedUserDataInMainServer.ToString());
                             // Only an empty verification result lets the barcode movements be
                             // sent and the client flag be set; otherwise the batch is not flagged
                             // and the loop ends.
                             if (string.IsNullOrEmpty(result))
                             {
                                 // The barcode rows are sent before the flag call, so a failure
                                 // while sending them leaves the batch unflagged and the exception
                                 // goes to the catch.
                                 UpdateUniqueProductBarcodeEditedDataToServer(verifyUploadXele);
                                 dch.GetResultFromDataBaseForSyncForClient(SPName.GetResultFromDataBaseForSyncForClient.ToString(), verifyUploadXele, TransType.UpdateEditedSynFlag.ToString());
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
                     }
                     else
                     {
                         break;
                     }
                 }
                 SyncErrorLog(trackerName, 2);
             }
             catch (Exception ex)
             {
                 SyncErrorLog(trackerName, 3);
                 throw ex;
             }
         }
         /// <summary>
         /// Applies the same quantity rules and TransTypes as UpdateUniqueProductBarcodeEditedData,
         /// but both calls go through GetResultFromDataBaseForSync rather than the ForClient
         /// method.
         /// </summary>
         private void UpdateUniqueProductBarcodeEditedDataToServer(XElement transXele)
         {

             List<XElement> uniqueProData = transXele.Elements().Elements("UniqueProductBarcodesData").ToList();
             if (uniqueProData != null && uniqueProData.Count > 0)
             {
                 decimal decInputQty, decOutputQty;
                 foreach (XElement xele in uniqueProData)
                 {
                     // An InputQty of 0 and an OutputQty of 5 send only the
                     // UpdateUniqueProductBarcodesOnServer call for that row.
                     decInputQty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
                     decOutputQty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
                     if (decInputQty > 0)
                     {
                         dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UploadEditedUniqueProductBarcodes.ToString());
                     }
                     if (decOutputQty > 0)
                     {
                         dch.GetResultFromDataBaseForSync(SPName.GetResultFromDataBaseForSyncForClient.ToString(), xele, TransType.UpdateUniqueProductBarcodesOnServer.ToString());
                     }
                 }
             }
         }
        #region CommonMethods for ClientDB To Main Server(UploadingLicenseDataForRetail)
        /// <summary>
        /// //Used To Form General UploadXEle as Trans Root Element
        /// </summary>
        private XElement GetUploadXElementByGivenXeleList(List<XElement> tempList)
        {
            // Each of the 18 section containers is created once and shared across every
            // GetUploadXele call. Whatever GetUploadXele adds for each element of tempList
            // therefore lands in the same containers, not in separate ones per source element.
            XElement upldXele = new XElement("Trans");
            XElement voucherXele = new XElement("Voucher");
            XElement headerXele = new XElement("Header");
            XElement productsXele = new XElement("Products");
            XElement ledgerXele = new XElement("Ledger");
            XElement stockLedgerXele = new XElement("StockLedger");
            XElement productsBarcodeXele = new XElement("ProductsBarcode");
            XElement summaryXele = new XElement("Summary");
            XElement pendingXele = new XElement("Pending");
            XElement pendingSetoffXele = new XElement("PendingSetoff");
            XElement productMarginXele = new XElement("ProductMargin");
            XElement productsBarcodeSalesXelePOSTerminal = new XElement("ProductsBarcodeSales");
            XElement slAttributesXele = new XElement("SLAttributes");
            XElement headerValidXele = new XElement("HeaderValidation");
            XElement collectionXele = new XElement("Collection");
            XElement ChargesDeductionXele = new XElement("ChargesDeduction");
            XElement ExchangeProductsXele = new XElement("ExchangeProducts");
            XElement lPGainXele = new XElement("LPGain");
            XElement lPRedimXele = new XElement("LPRedim");
            // An empty tempList skips this loop entirely, leaving all containers empty.
            foreach (XElement sourceXele in tempList)
            {
                GetUploadXele(sourceXele, voucherXele, headerXele, productsXele, ledgerXele, stockLedgerXele, productsBarcodeXele, summaryXele,
                   pendingXele, pendingSetoffXele, productMarginXele, productsBarcodeSalesXelePOSTerminal, slAttributesXele, headerValidXele, collectionXele, ChargesDeductionXele, ExchangeProductsXele, lPGainXele, lPRedimXele);
            }
            // All 18 containers are appended in this fixed order even when empty. An empty
            // tempList therefore yields a Trans root with 18 empty children.
            upldXele.Add(voucherXele);
            upldXele.Add(headerXele);
            upldXele.Add(productsXele);
            upldXele.Add(ledgerXele);
            upldXele.Add(stockLedgerXele);
            upldXele.Add(productsBarcodeXele);
            upldXele.Add(summaryXele);
            upldXele.Add(pendingXele);
            upldXele.Add(pendingSetoffXele);
            upldXele.Add(productMarginXele);
            upldXele.Add(productsBarcodeSalesXelePOSTerminal);
            upldXele.Add(slAttributesXele);
            upldXele.Add(headerValidXele);
            upldXele.Add(collectionXele);
            upldXele.Add(ChargesDeductionXele);
            upldXele.Add(ExchangeProductsXele);
            upldXele.Add(lPGainXele);
            upldXele.Add(lPRedimXele);

            return upldXele;

        }
        #endregion
        #endregion

        #endregion
    }
}
