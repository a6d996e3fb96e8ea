/*
 * Pulls transaction batches from the server into the local database for data replication, over the
 * whole history or over a date range, and writes per-day sync status logs. Each pass of a download
 * loop reads the newest entity id stored locally and asks the server for the batch after it. It
 * drops vouchers that the local check reports as already present, sends the rest to the local sync
 * procedure and, on success, updates barcode data and the sync status. The loop stops when the
 * server has nothing more or when the batch's highest entity id reaches the maximum reported by
 * GetMaxEntityIdsData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Helpers;
using System.Windows;
using TalleTor.FusilEnums;
using PrivoLia;
using System.IO;

namespace RalbeFen
{
    public partial class SynchronizationHelper
    {
        #region Download Transaction For Data Replication

        /// <summary>
        /// Loops until the server returns an empty batch or the local high-water mark catches up.
        /// Any exception is rethrown to the caller.
        /// </summary>
        private void DownloadTransactionsDataForDataReplication()
        {
            try
            {
                string lastEntityid = "0";
                // Keeps the highest VoucherData entity id of the last synced batch; if a pass
                // syncs nothing, the value from the previous pass is compared again.
                int MaxTransEntityId = 0;

                while (true)
                {
                    // GET Last EntityId From Local Transactions
                    var entityXEle = new XElement("Data");
                    // The local most-recent EntityId is read again on every pass, so the server
                    // request always resumes after whatever the previous pass committed.
                    string entityResult = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), entityXEle, TransType.MostRecentEntityIdFromLocalMst.ToString());

                    if (!string.IsNullOrEmpty(entityResult))
                    {
                        XElement entityXMLElement = XElement.Parse(entityResult);
                        var latestElements = entityXMLElement.Elements("Entity").Elements().ToList();
                        if (latestElements != null && latestElements.Count > 0)
                        {
                            // Only the first child under the Entity elements is read; if there is
                            // none, the download starts from "0", which means from the beginning.
                            lastEntityid = latestElements[0].Attribute("EntityId").Value;
                        }
                        else
                        {
                            lastEntityid = "0";
                        }
                    }

                    var xEle = new XElement("Trans", new XAttribute("EntityId", lastEntityid));
                    // The server returns the batch after lastEntityid as XML; an empty string
                    // skips straight to the high-water check at the end of the pass.
                    string result = dch.GetResultFromDataBaseForSync(SPName.SP_GET_TRANSACTION_DATA_FROM_SERVER.ToString(), xEle, TransType.DownloadTransactionsDataForDataReplication.ToString());

                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xmlRootElement = XElement.Parse(result);
                        if (xmlRootElement != null && xmlRootElement.HasElements)
                        {
                            // A null validation result means this batch is not synced, and no
                            // status is updated in this pass; an empty element means no conflicts;
                            // child elements list vouchers that already exist locally.
                            XElement existedRelatedMst = GetVoucherDataValidationBeforeSync(xmlRootElement);

                            if (existedRelatedMst != null)
                            {
                                string syncResult = string.Empty;
                                if (!existedRelatedMst.HasElements)
                                {
                                    // The maximum is taken over the whole batch before anything is
                                    // removed or stripped, so it also covers vouchers that are
                                    // skipped as duplicates.
                                    MaxTransEntityId = GETMaxEntityId(xmlRootElement, "VoucherData", string.Empty);
                                    xmlRootElement.Add(new XAttribute("MaxTransEntityId", MaxTransEntityId));

                                    // Remove All Existing Entity Id
                                    xmlRootElement.Elements().Attributes("EntityId").Remove();
                                    // EntityId attributes are removed only from the direct
                                    // children of the root before the batch is sent to the local
                                    // Sync step.
                                    syncResult = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.Sync.ToString());

                                    if (string.IsNullOrEmpty(syncResult))
                                    {
                                        // An empty result from the Sync call is treated as
                                        // success; only then is barcode data updated.
                                        UpdateUniqueProductBarcodeData(xmlRootElement);
                                    }
                                }
                                else
                                {
                                    MaxTransEntityId = GETMaxEntityId(xmlRootElement, "VoucherData", string.Empty);
                                    // For each voucher reported as existing, every grandchild with
                                    // the same TransId is removed from each root child that has no
                                    // attributes of its own. For example, an existing TransId 42
                                    // removes each matching row under every such table element.
                                    foreach (var existedVoucherXEle in existedRelatedMst.Elements())
                                    {
                                        foreach (var orderedX in xmlRootElement.Elements())
                                        {
                                            if (!orderedX.HasAttributes)
                                            {
                                                if (orderedX.HasElements)
                                                {
                                                    // The matches are copied into a list before removal,
                                                    // so the live Elements() sequence is not changed
                                                    // while it is being enumerated.
                                                    orderedX.Elements().Where(x => x.Attribute("TransId") != null && x.Attribute("TransId").Value.Equals(existedVoucherXEle.Attribute("TransId").Value)).ToList().Remove();
                                                }
                                            }
                                        }
                                    }

                                    xmlRootElement.Add(new XAttribute("MaxTransEntityId", MaxTransEntityId));

                                    // Remove All Existing Entity Id
                                    xmlRootElement.Elements().Attributes("EntityId").Remove();
                                    syncResult = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.Sync.ToString());

                                    if (string.IsNullOrEmpty(syncResult))
                                    {
                                        UpdateUniqueProductBarcodeData(xmlRootElement);
                                    }
                                }

                                if (string.IsNullOrEmpty(syncResult))
                                {
                                    // The whole batch, now carrying MaxTransEntityId, is passed on
                                    // to record the sync status. The returned value is not
                                    // checked.
                                    string isSuccess = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.UpdateSyncStatus.ToString());
                                }
                            }
                        }
                        else
                        {
                            // A root with no child elements means the server has nothing newer, so
                            // the status is set to the maximum id from GetMaxEntityIdsData and the
                            // loop ends.
                            var MaxEntityIds = GetMaxEntityIdsData();
                            XAttribute MaxTransEntityIdAttribute = new XAttribute("MaxTransEntityId", MaxEntityIds.MaxTransEntityId);
                            XElement xEle1 = new XElement("Trans", MaxTransEntityIdAttribute);
                            dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xEle1, TransType.UpdateSyncStatus.ToString());

                            break;
                        }
                    }

                    var MaxTransIds = GetMaxEntityIdsData();
                    // Once the last batch's maximum id reaches the maximum from
                    // GetMaxEntityIdsData, the status is written with that maximum and the loop
                    // stops. With both at 0, for example when no batch has been synced, this check
                    // ends the loop on the first pass.
                    if (Convert.ToInt32(MaxTransEntityId) >= MaxTransIds.MaxTransEntityId)
                    {
                        XAttribute MaxTransEntityIdAttribute = new XAttribute("MaxTransEntityId", MaxTransIds.MaxTransEntityId);
                        XElement xEle1 = new XElement("Trans", MaxTransEntityIdAttribute);
                        dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xEle1, TransType.UpdateSyncStatus.ToString());

                        break;
                    }

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region SyncErrorLog

        /// <summary>
        /// Appends "HH:mm:ss&lt;TAB&gt;message status" to a per-day file under the SyncFiles folder
        /// in the application's base directory. Any failure is swallowed.
        /// </summary>
        private void SyncErrorLog(string Message, int id)
        {
            StreamWriter tw = null;
            try
            {
                // The status word from GetStatus is appended after a space, so an unknown id
                // leaves only a trailing space.
                string Msg = Message + " " + GetStatus(id);
                string Time = String.Format("{0:HH:mm:ss}", DateTime.Now);
                string SyncFilespath = AppDomain.CurrentDomain.BaseDirectory + "SyncFiles";
                // The file name is the day, month and year digits, in the form
                // SyncLogFileddMMyyyy.txt, which gives one log file per calendar day.
                string LogsPath = SyncFilespath + "\\SyncLogFile" + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MM") + DateTime.Now.Year.ToString() + ".txt";
                DirectoryInfo d = new DirectoryInfo(SyncFilespath);

                if (!d.Exists)
                {
                    d.Create();
                }

                // An existing file is appended through File.AppendText inside a using block;
                // otherwise a new StreamWriter opened in append mode creates it.
                if (File.Exists(LogsPath))
                {

                    using (StreamWriter fs = File.AppendText(LogsPath))
                    {
                        fs.WriteLine(Time + "\t" + Msg);
                    }
                }
                else
                {
                    tw = new StreamWriter(LogsPath, true);
                    tw.WriteLine(Time + "\t" + Msg);
                }

                {
                    tw.Flush();
                    tw.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps 1 to "Started", 2 to "Ended" and 3 to "Failed"; any other id gives an empty string.
        /// </summary>
        private string GetStatus(int id)
        {
            switch (id)
            {
                case 1: return "Started";
                case 2: return "Ended";
                case 3: return "Failed";
            }
            return string.Empty;
        }

        #endregion

        #region Download Transaction For Data Replication By Date

        /// <summary>
        /// Does the same as the parameterless overload, but the server request also carries
        /// FromDate and ToDate and uses the SP_GET_TRANSACTION_DATA_FROM_SERVER4 procedure.
        /// </summary>
        private void DownloadTransactionsDataForDataReplication(string fromDate, string toDate)
        {
            try
            {
                string lastEntityid = "0";
                int MaxTransEntityId = 0;
                // The minimum entity id for the date range is computed and passed to
                // UpdateLastEntityIdForTransactionREP once, before the loop reads the local
                // most-recent EntityId for the first time.
                int ChequeMinEntityIdtoSlave = GETTransationMinEntitytIdForREP(fromDate, toDate);

                UpdateLastEntityIdForTransactionREP(ChequeMinEntityIdtoSlave);

                while (true)
                {
                    var lastInsertedEntityIdlocal = new XElement("Data");

                    string localentity = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), lastInsertedEntityIdlocal, TransType.MostRecentEntityIdFromLocalMst.ToString());

                    if (!string.IsNullOrEmpty(localentity))
                    {

                        var localele = XElement.Parse(localentity);
                        var localentityElements = localele.Elements("Entity").Elements().ToList();
                        if (localentityElements.Count > 0)
                        {
                            lastEntityid = localentityElements[0].Attribute("EntityId").Value;

                        }
                        else
                        {
                            lastEntityid = "0";
                        }

                    }

                    // The date strings are passed through unchanged as attributes, together with
                    // the local resume point.
                    var xEle = new XElement("Trans", new XAttribute("FromDate", fromDate), new XAttribute("ToDate", toDate), new XAttribute("EntityId", lastEntityid));
                    string result = dch.GetResultFromDataBaseForSync(SPName.SP_GET_TRANSACTION_DATA_FROM_SERVER4.ToString(), xEle, TransType.DownloadTransactionsDataForDataReplication.ToString());

                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xmlRootElement = XElement.Parse(result);

                        if (xmlRootElement != null && xmlRootElement.HasElements)
                        {
                            XElement existedRelatedMst = GetVoucherDataValidationBeforeSync(xmlRootElement);

                            if (existedRelatedMst != null)
                            {
                                string syncResult = string.Empty;

                                if (!existedRelatedMst.HasElements)
                                {
                                    MaxTransEntityId = GETMaxEntityId(xmlRootElement, "VoucherData", string.Empty);
                                    xmlRootElement.Add(new XAttribute("MaxTransEntityId", MaxTransEntityId));

                                    // Remove All Existing Entity Id
                                    xmlRootElement.Elements().Attributes("EntityId").Remove();
                                    syncResult = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.Sync.ToString());

                                    if (string.IsNullOrEmpty(syncResult))
                                    {
                                        UpdateUniqueProductBarcodeData(xmlRootElement);
                                    }
                                }
                                else
                                {
                                    MaxTransEntityId = GETMaxEntityId(xmlRootElement, "VoucherData", string.Empty);
                                    foreach (var existedVoucherXEle in existedRelatedMst.Elements())
                                    {
                                        foreach (var orderedX in xmlRootElement.Elements())
                                        {
                                            if (!orderedX.HasAttributes)
                                            {
                                                if (orderedX.HasElements)
                                                {
                                                    // Same duplicate removal as in the full download:
                                                    // rows whose TransId matches an existing voucher are
                                                    // removed from every root child that has no
                                                    // attributes.
                                                    orderedX.Elements().Where(x => x.Attribute("TransId") != null && x.Attribute("TransId").Value.Equals(existedVoucherXEle.Attribute("TransId").Value)).ToList().Remove();
                                                }
                                            }
                                        }
                                    }

                                    xmlRootElement.Add(new XAttribute("MaxTransEntityId", MaxTransEntityId));

                                    // Remove All Existing Entity Id
                                    xmlRootElement.Elements().Attributes("EntityId").Remove();
                                    syncResult = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.Sync.ToString());

                                    if (string.IsNullOrEmpty(syncResult))
                                    {
                                        UpdateUniqueProductBarcodeData(xmlRootElement);
                                    }
                                }

                                if (string.IsNullOrEmpty(syncResult))
                                {
                                    string isSuccess = dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xmlRootElement, TransType.UpdateSyncStatus.ToString());
                                }
                            }
                        }
                        else
                        {
                            var MaxEntityIds = GetMaxEntityIdsData();

                            XAttribute MaxTransEntityIdAttribute = new XAttribute("MaxTransEntityId", MaxEntityIds.MaxTransEntityId);
                            XElement xEle1 = new XElement("Trans", MaxTransEntityIdAttribute);
                            dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xEle1, TransType.UpdateSyncStatus.ToString());

                            break;
                        }

                    }

                    var MaxTransIds = GetMaxEntityIdsData();

                    // Same stop rule as the full download: the loop ends when the batch maximum
                    // reaches the maximum from GetMaxEntityIdsData, not when the date range is
                    // exhausted.
                    if (Convert.ToInt32(MaxTransEntityId) >= MaxTransIds.MaxTransEntityId)
                    {
                        XAttribute MaxTransEntityIdAttribute = new XAttribute("MaxTransEntityId", MaxTransIds.MaxTransEntityId);
                        XElement xEle1 = new XElement("Trans", MaxTransEntityIdAttribute);
                        dch.GetResultFromDataBaseForSyncForClient(SPName.INTR_SP_SYNC.ToString(), xEle1, TransType.UpdateSyncStatus.ToString());

                        break;
                    }

                }// End While
            }
            catch (Exception ex)
            {
                throw ex;

            }

        }

        #endregion


    }

}
