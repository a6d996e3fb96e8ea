/*
 * Tracks the highest entity id reached in each kind of synced data and moves these markers between
 * databases, always through the GeneralSyncSP stored procedure, with a TransType name choosing the
 * operation. GETMaxEntityId takes the highest id from an XML batch. If the batch has none, it
 * falls back to a table lookup or to the stored markers. GetMaxEntityIdsData turns one result
 * element's attributes into a MaxEntityIdsData. LastEntityIdsUpdationInFirstTimeSync reads those
 * markers with GetResultFromDataBaseForSync and writes them with
 * GetResultFromDataBaseForSyncForClient. InsertMaxEntityIdData seeds a row of zero markers, and
 * the two room-status inserts record a last id against a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace FenlaTra.Helpers
{
    public class CommonSyncHelper
    {
        SynMSGHelper msh = new SynMSGHelper();
        /// <summary>
        /// Every database call in this class goes through this one instance.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();

        /// <summary>
        /// Returns the first value that applies: the highest EntityId among matching elements; else
        /// the value looked up for tableName; else a stored marker for the two known element names;
        /// else 0. Only grandchildren of transXele are searched, because Elements().Elements()
        /// skips elements directly under the root. For example, matches with EntityId 4, 9 and 7
        /// give 9.
        /// </summary>
        public int GETMaxEntityId(XElement transXele, string elemnetName, string tableName)
        {
            int maxValue = 0;
            try
            {
                List<XElement> eles = transXele.Elements().Elements(elemnetName).ToList();
                if (eles != null && eles.Count() > 0)
                {
                    // Every matched element needs a numeric EntityId attribute. A missing
                    // attribute throws NullReferenceException and a non-numeric one throws
                    // FormatException. Both are caught below, shown and rethrown.
                    maxValue = eles.Max(x => Convert.ToInt32(x.Attribute("EntityId").Value));
                }
                else if (!string.IsNullOrEmpty(tableName))
                {
                    // The table name travels as Table/TableData/@TableName. An empty result leaves
                    // maxValue at 0.
                    XElement tableEle = new XElement("Table", new XElement("TableData", new XAttribute("TableName", tableName)));
                    string strEntityId = dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), tableEle, TransType.GetMaxEntityIdFromTableName.ToString());
                    if (!string.IsNullOrEmpty(strEntityId))
                        maxValue = Convert.ToInt32(strEntityId);
                }
                else if (elemnetName == "VoucherData" && string.IsNullOrEmpty(tableName))
                {
                    // Reached only when no element matched and no table name was given.
                    // VoucherData batches resume from the transaction marker.
                    MaxEntityIdsData obj = GetMaxEntityIdsData();
                    maxValue = obj.MaxTransEntityId;
                }
                else if (elemnetName == "EditVoucherSynchronizationData" && string.IsNullOrEmpty(tableName))
                {
                    MaxEntityIdsData obj = GetMaxEntityIdsData();
                    // Edited-voucher batches resume from the edited-transaction marker instead.
                    maxValue = obj.MaxEditedTransEntityId;
                }
            }
            catch (Exception ex)
            {
                // The message is shown to the user first, and the rethrow still lets the caller
                // see the failure.
                msh.CommonMsg(ex.Message);
                throw ex;
            }
            // Falls through as 0 when nothing applies, e.g. an unrecognised element name with no
            // table name.
            return maxValue;
        }

        /// <summary>
        /// Sends an empty Mst element and reads up to seven attributes from the single result
        /// element. Any absent attribute leaves that property as the new object holds it. An empty
        /// result returns the new object untouched, and a result that is not XML makes
        /// XElement.Parse throw, uncaught here.
        /// </summary>
        public MaxEntityIdsData GetMaxEntityIdsData()
        {
            MaxEntityIdsData maxIdsObj = new MaxEntityIdsData();
            XElement tableEle = new XElement("Mst");
            string resultMsg = dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), tableEle, TransType.GetMaxEntityIdsData.ToString());

            if (!string.IsNullOrEmpty(resultMsg))
            {
                XElement maxEle = XElement.Parse(resultMsg);
                // A result element with no attributes gives back the untouched object.
                if (maxEle != null && maxEle.HasAttributes)
                {
                    if (maxEle.Attribute("LastEntityIdForMaster") != null)
                        maxIdsObj.MaxMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForTransaction") != null)
                        maxIdsObj.MaxTransEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForTransaction").Value);
                    if (maxEle.Attribute("LastEntityIdForEditedTransaction") != null)
                        maxIdsObj.MaxEditedTransEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForEditedTransaction").Value);
                    if (maxEle.Attribute("LastEntityIdForEditedMaster") != null)
                        maxIdsObj.MaxEditedMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForEditedMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForUpdatedMaster") != null)
                        maxIdsObj.MaxUpdatedMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForUpdatedMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForPendings") != null)
                        maxIdsObj.MaxPendingEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForPendings").Value);
                    if (maxEle.Attribute("LastEntityIdForPendingSetoff") != null)
                        maxIdsObj.MaxPendingSetoffEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForPendingSetoff").Value);
                }
            }
            return maxIdsObj;
        }

        /// <summary>
        /// Same parsing as GetMaxEntityIdsData, but the query goes through the ForClient connection
        /// call.
        /// </summary>
        private MaxEntityIdsData GetMaxEntityIdsDataFromClientDB()
        {
            MaxEntityIdsData maxIdsObj = new MaxEntityIdsData();
            XElement tableEle = new XElement("Mst");
            string resultMsg = dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), tableEle, TransType.GetMaxEntityIdsData.ToString());

            if (!string.IsNullOrEmpty(resultMsg))
            {
                XElement maxEle = XElement.Parse(resultMsg);
                if (maxEle != null && maxEle.HasAttributes)
                {
                    if (maxEle.Attribute("LastEntityIdForMaster") != null)
                        maxIdsObj.MaxMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForTransaction") != null)
                        maxIdsObj.MaxTransEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForTransaction").Value);
                    if (maxEle.Attribute("LastEntityIdForEditedTransaction") != null)
                        maxIdsObj.MaxEditedTransEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForEditedTransaction").Value);
                    if (maxEle.Attribute("LastEntityIdForEditedMaster") != null)
                        maxIdsObj.MaxEditedMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForEditedMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForUpdatedMaster") != null)
                        maxIdsObj.MaxUpdatedMstEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForUpdatedMaster").Value);
                    if (maxEle.Attribute("LastEntityIdForPendings") != null)
                        maxIdsObj.MaxPendingEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForPendings").Value);
                    if (maxEle.Attribute("LastEntityIdForPendingSetoff") != null)
                        maxIdsObj.MaxPendingSetoffEntityId = Convert.ToInt32(maxEle.Attribute("LastEntityIdForPendingSetoff").Value);
                }
            }
            return maxIdsObj;
        }

        /// <summary>
        /// Copies the markers read by GetMaxEntityIdsData into four client-side updates, in a fixed
        /// order. Each update element is built from values read at the start, so the read must come
        /// first. The log receives status 1 on entry, 2 after all steps and 3 on any exception,
        /// which is then rethrown.
        /// </summary>
        public void LastEntityIdsUpdationInFirstTimeSync()
        {
            #region Sync Error Log
            string procedureName = "Last EntityId Updation In First Time Synchronise";
            SyncErrorLogHelper lHelper = new SyncErrorLogHelper();
            try
            {
                lHelper.SyncErrorLog(procedureName, 1);
                #region Get Last EntityIds Data From Server DB
                MaxEntityIdsData maxIdsObj = GetMaxEntityIdsData();
                #endregion

                #region Edited Transaciton Entity Id Updation In Client DB
                XElement editTransEle = new XElement("Mst",
                            new XAttribute("MaxEntityIdForEditedMst", maxIdsObj.MaxEditedMstEntityId));
                // The returned strings of these update calls are not inspected.
                dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), editTransEle, TransType.UpdateMaxEntityIdForEditedTrans.ToString());
                #endregion

                #region Updated Entity Id Updation In Client DB
                XElement updatedEle = new XElement("Mst",
                            new XAttribute("MaxEntityIdForUpdatedMst", maxIdsObj.MaxUpdatedMstEntityId));
                dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), updatedEle, TransType.UpdateMaxEntityIdForUpdatedMst.ToString());
                #endregion

                #region Edited Transaciton Entity Id Updation For Edited Trans For Deletion In Client DB
                XElement deleteEle = new XElement("Trans",
                            new XAttribute("MaxEditedTransEntityId", maxIdsObj.MaxEditedTransEntityId));
                // deleteEle is sent twice, here to the ForClient call and next to the other call
                // under a different operation.
                dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), deleteEle, TransType.UpdateMaxEntityIdForEditedTransFortransDeletion.ToString());
                #endregion

                #region Updating EditedTrans and ClientDeleted Trans Entity Id Updation In Client DB
                // The returned string becomes the MaxDeletedTransEntityId attribute as is. A null
                // or empty result skips the client update.
                string strMaxDeletedTransEntityId = dch.GetResultFromDataBaseForSync(SPName.GeneralSyncSP.ToString(), deleteEle, TransType.UpdateMaxEntityIdForEditedTransForClientDeletion.ToString());
                if (!string.IsNullOrEmpty(strMaxDeletedTransEntityId))
                {
                    XElement deletedMaxEntityIdEle = new XElement("Trans",
                            new XAttribute("MaxDeletedTransEntityId", strMaxDeletedTransEntityId));
                    dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), deletedMaxEntityIdEle, TransType.UpdateMaxEntityIdForClientDeletedTrans.ToString());
                }
                #endregion
                lHelper.SyncErrorLog(procedureName, 2);
            }
            catch (Exception ex)
            {
                // Status 3 is written before rethrowing, so a failed run is logged however far it
                // got.
                lHelper.SyncErrorLog(procedureName, 3);
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// Sets nine markers to 0, two more than GetMaxEntityIdsData reads: the deleted-transaction
        /// and client-deleted markers.
        /// </summary>
        public void InsertMaxEntityIdData()
        {
            XElement ele = new XElement("Data",
                            new XAttribute("LastEntityIdForMaster", 0),
                            new XAttribute("LastEntityIdForEditedMaster", 0),
                            new XAttribute("LastEntityIdForUpdatedMaster", 0),
                            new XAttribute("LastEntityIdForTransaction", 0),
                            new XAttribute("LastEntityIdForPendings", 0),
                            new XAttribute("LastEntityIdForPendingSetoff", 0),
                            new XAttribute("LastEntityIdForDeletedTransaction", 0),
                            new XAttribute("LastEntityIdForClientDeletedTrans", 0),
                            new XAttribute("LastEntityIdForEditedTransaction", 0));
            string status = dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), ele, TransType.InsertMaxEntityIdsData.ToString());
        }

        /// <summary>
        /// The last id is stored as TransId and the table name as RoomStatus, with MenuItemId and
        /// RoomId fixed at 0.
        /// </summary>
        public void InsertRoomStatusTable(string lastEntityId, string tableName)
        {
            XElement ele = new XElement("Trans",
                                new XAttribute("MenuItemId", 0),
                                new XAttribute("TransId", lastEntityId),
                                new XAttribute("RoomId", 0),
                                new XAttribute("RoomStatus", tableName));

            dch.GetResultFromDataBaseForSyncForClient(SPName.GeneralSyncSP.ToString(), ele, TransType.InsertIntoClientRoomStatus.ToString());
        }

        /// <summary>
        /// Builds the same element as InsertRoomStatusTable but sends it to the InfinSync procedure
        /// under a different operation.
        /// </summary>
        public void InsertRoomStatusTableForStockTransfer(string lastEntityId, string tableName)
        {
            XElement ele = new XElement("Trans",
                                new XAttribute("MenuItemId", 0),
                                new XAttribute("TransId", lastEntityId),
                                new XAttribute("RoomId", 0),
                                new XAttribute("RoomStatus", tableName));

            dch.GetResultFromDataBaseForSyncForClient(SPName.InfinSync.ToString(), ele, TransType.InfinityInsertIntoClientRoomStatus.ToString());
        }
    }
}
