/*
 * Fetches master records, type groups, user credentials and preferences, user rights and RSD
 * header data, then pushes each result on to a second target. Each call passes a stored-procedure
 * name, an XML request element and a transaction-type string to GetResultFromDataBaseForSync,
 * parses the returned string as XML, and forwards it through
 * GetResultFromDataBaseForSyncForClient. The incremental methods first ask the ForClient side for
 * a last entity id and send it as a LastEntityId attribute, so the query can filter by it. The
 * edited and updated paths then write a new maximum id back through the ForClient side.
 * DownloadMastersDataFromDBandSaveIntoUserDB and DownloadEditedMasterDataFromDBandSaveIntoDB call
 * the private RSD and credential helpers and pass them the same lastEntityId they read. A null or
 * empty reply string means nothing to do at every step.
 */
#region
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using Excel = Microsoft.Office.Interop.Excel;
using Forms = System.Windows.Forms;
using DevExpress.Xpf.Grid;
using Encoding = System.Text.Encoding;
using System.Net.NetworkInformation;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using ZendaVan;
using TalleTor.Constants;
using PrivoLia;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;




#endregion
namespace RalbeFen
{  
    public partial class SynchronizationHelper
    {       
        /// <summary>
        /// Download MstTypeGroups to client DB
        /// </summary>
        private void DownloadMstTypeGroupsForRetail()
        {
            // The same text goes to every SyncErrorLog call in this method, with code 1 before the
            // work, 2 once it completes, and 3 from the catch block before the exception is
            // rethrown.
            var methodName = "Download MstTypeGroups Synchronise";
            try
            {
                SyncErrorLog(methodName, 1);
                // The request is an empty MstTypeGroups element, so its element name is the only
                // input besides the procedure and transaction names.
                var mstElement = new XElement(XName.Get("MstTypeGroups"));
                var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_MstSyncForClient.ToString(), mstElement, TransType.Q_GetMastersDataInXml.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    var mstDataXEle = XElement.Parse(mstData);
                    // A reply root with no child elements means no rows, so nothing is inserted,
                    // yet SyncErrorLog still records code 2.
                    if (mstDataXEle.HasElements)
                    {
                        // The insert also needs mh.GetClientValidation() to return true. When it
                        // returns false, the fetched data is discarded and no error is logged.
                        if (mh.GetClientValidation())
                        {
                            // EntityId is removed from every top-level child before the insert, so
                            // the source ids are not forwarded. Only direct children lose the
                            // attribute; deeper descendants keep theirs.
                            mstDataXEle.Elements().Attributes("EntityId").Remove();
                            dch.GetResultFromDataBaseForSyncForClient(SPName.SP_MstSyncForClient.ToString(), mstDataXEle, TransType.I_InsertMastersDataInXml.ToString());
                        }
                    }
                }
                SyncErrorLog(methodName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(methodName, 3);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the reply of the Q_GetBranchIdForClient query, or LoginUserSession._branchCodeId
        /// when that reply is null or empty. For example, a reply of "" yields the session field.
        /// </summary>
        private string GetBranchCodeId()
        {
            var mstXEle = new XElement("Sync");
            var brId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetBranchIdForClient.ToString());
            if (!string.IsNullOrEmpty(brId))
                return brId;
            else
                return LoginUserSession._branchCodeId;
        }

        /// <summary>
        /// Download UserCredentialsAndPreferencesAppSettings to client DB
        /// </summary>
        private void DownloadUserCredentialsAndPreferencesAppSettingsForRetail()
        {
            var methodName = "Download UserCredentials And Preferences AppSettings Synchronise";
            try
            {
                SyncErrorLog(methodName, 1);
                // The branch code id scopes the query. GetBranchCodeId runs its query again on
                // every call, so nothing here reuses an earlier lookup.
                var mstXEle = new XElement("Mst", new XAttribute("BranchCodeId", GetBranchCodeId()));
                var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetUserCredentialsAndPreferencesAppSettingsData.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    var mstDataXEle = XElement.Parse(mstData);

                    // Unlike the type-group download, no GetClientValidation check guards this
                    // insert.
                    if (mstDataXEle.HasElements)
                    {
                        mstDataXEle.Elements().Attributes("EntityId").Remove();
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.I_InsertUserCredentialsAndPreferencesAppSettingsData.ToString());
                    }
                }
                SyncErrorLog(methodName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(methodName, 3);
                throw ex;
            }
        }

        /// <summary>
        /// Fetches credentials and preference rows after lastEntityId for the branch id returned by
        /// Q_GetMaxBranchIdEntityIdFromPOS, adds branch details to them, and inserts them with the
        /// same transaction type the full credentials download uses. It has no try/catch, so
        /// failures surface in the calling masters download.
        /// </summary>
        private void DownloadNewlyCreatedUserCredentialsAndPreferencesAppSettingsForRetail(string lastEntityId)
        {
            var dataXEle = new XElement("Data");
            // The reply string is used as-is for the BranchId attribute; a null reply would make
            // the XAttribute constructor throw.
            var brId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetMaxBranchIdEntityIdFromPOS.ToString());

            var mstXEle = new XElement("Mst", new XAttribute("BranchId", brId), new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetNewlyCreatedUserCredentialsAndPreferencesAppSettingsData.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                // Resolved once before the loop, so every BranchUsersData row gets the same
                // BranchCodeId.
                var brCodeId = GetBranchCodeId();
                // Only children named BranchUsersData get BranchId, BranchCodeId and Mode; other
                // child elements are inserted without them. Adding an attribute that an element
                // already has throws, so reply rows must not already carry these names.
                foreach (var item in mstDataXEle.Elements("BranchUsersData"))
                {
                    item.Add(new XAttribute("BranchId", brId), new XAttribute("BranchCodeId", brCodeId), new XAttribute("Mode", LoginUserSession._appConfigFileMode));
                }

                // This check comes after the loop, which is harmless on an empty root because the
                // loop then has nothing to visit.
                if (mstDataXEle.HasElements)
                {
                    mstDataXEle.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.I_InsertUserCredentialsAndPreferencesAppSettingsData.ToString());
                }
            }
        }

        /// <summary>
        /// Download UserRights to client DB
        /// </summary>
        internal void DownloadUserRightsForRetail()
        {
            var methodName = "Download User Rights Synchronise";
            try
            {
                SyncErrorLog(methodName, 1);
                // The value from GetBranchCodeId is sent here under the attribute name BranchId,
                // not BranchCodeId as in the credentials download.
                var mstXEle = new XElement("Mst", new XAttribute("BranchId", GetBranchCodeId()));
                var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetUserRightsDataFromMainDB.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    // The whole reply is forwarded without a HasElements check or EntityId
                    // removal, so even a root with no children reaches the insert call.
                    var mstDataXEle = XElement.Parse(mstData);
                    dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.I_InsertUserRightsDataInClientDB.ToString());
                }
                SyncErrorLog(methodName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(methodName, 3);
                throw ex;
            }
        }

        /// <summary>
        /// Download Masters to User DB which are newly created
        /// </summary>
        internal void DownloadMastersDataFromDBandSaveIntoUserDB()
        {
            var methodName = "Download Masters Data From DB and Save Into User DB Synchronise";
            try
            {
                SyncErrorLog(methodName, 1);
                var dataXEle = new XElement("Data");
                // This last master entity id becomes the LastEntityId filter here. It is also
                // passed unchanged to the RSD and credentials helpers below, so all three fetch
                // from the same starting point.
                var lastEntityId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetLastEntityIdFromPOS.ToString());
                var mstXEle = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId));
                var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLatestMastersDataInXml.ToString());
                if (!string.IsNullOrEmpty(mstData))
                {
                    var mstDataXEle = XElement.Parse(mstData);
                    if (mstDataXEle.HasElements)
                    {
                        // Sends the fetched masters to the Q_GetLevelTwoMasterDataValidation
                        // query. The reply lists entries that already exist, or is an empty Data
                        // element when the reply string is empty.
                        var existedMstDataXEle = GetMasterDataValidationBeforeSync(mstDataXEle);
                        // Read before the insert, so MaxMstEntityId reflects the state before this
                        // batch is applied.
                        var maxEntityIds = GetMaxEntityIdsDataFromClientDB();

                        if (existedMstDataXEle != null)
                        {
                            // With no conflicting entries, the batch goes through as parsed, with
                            // MaxMstEntityId added to the root.
                            if (!existedMstDataXEle.HasElements)
                            {
                                mstDataXEle.Add(new XAttribute("MaxMstEntityId", maxEntityIds.MaxMstEntityId));
                                var status = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.I_InsertMastersInNewLicenceReplacement.ToString());
                                // The follow-on downloads run only when the insert reply is null
                                // or empty. Any other reply skips them without throwing, and
                                // SyncErrorLog still records code 2.
                                if (string.IsNullOrEmpty(status))
                                {
                                    DownloadRSDHeaderMastersDataFromDBandSaveIntoUserDB(lastEntityId);
                                    DownloadNewlyCreatedUserCredentialsAndPreferencesAppSettingsForRetail(lastEntityId);
                                }
                            }
                            else
                            {
                                // Conflict pruning: for each existing entry, every top-level
                                // masters element that has children but no attributes loses the
                                // children whose full text Value equals that entry's Value. For
                                // example, existing <E>Cash</E> against
                                // <G><I>Cash</I><I>Bank</I></G> leaves only <I>Bank</I>. Top-level
                                // elements that carry any attribute are never pruned.
                                foreach (var existedMstXEle in existedMstDataXEle.Elements())
                                {
                                    foreach (var mastersXEle in mstDataXEle.Elements())
                                    {
                                        if (!mastersXEle.HasAttributes)
                                        {
                                            if (mastersXEle.HasElements)
                                            {
                                                // ToList takes a snapshot of the matches before
                                                // removing them, so the tree is not changed while
                                                // the Where query is still walking it.
                                                mastersXEle.Elements().Where(x => x.Value == existedMstXEle.Value).ToList().Remove();
                                            }
                                        }
                                    }
                                }
                                mstDataXEle.Add(new XAttribute("MaxMstEntityId", maxEntityIds.MaxMstEntityId));
                                // In this branch EntityId is removed after pruning and before the
                                // insert.
                                mstDataXEle.Elements().Attributes("EntityId").Remove();
                                var status = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.I_InsertMastersInNewLicenceReplacement.ToString());
                                if (string.IsNullOrEmpty(status))
                                {
                                    DownloadRSDHeaderMastersDataFromDBandSaveIntoUserDB(lastEntityId);
                                    DownloadNewlyCreatedUserCredentialsAndPreferencesAppSettingsForRetail(lastEntityId);
                                }
                            }
                        }
                    }
                }
                SyncErrorLog(methodName, 2);
            }
            catch (Exception ex)
            {
                SyncErrorLog(methodName, 3);
                throw ex;
            }
        }

        /// <summary>
        /// Parses the Q_GetLastEntityIdsFromPOS reply from GetResultFromDataBaseForSync into a
        /// MaxEntityIdsData. Each attribute found on the root goes through Convert.ToInt32, and a
        /// missing attribute leaves its property as new MaxEntityIdsData() set it. A non-numeric
        /// value throws FormatException, one beyond Int32 range throws OverflowException, and an
        /// empty reply returns the untouched object.
        /// </summary>
        private MaxEntityIdsData GetMaxEntityIdsData()
        {
            var maxEntityIdsData = new MaxEntityIdsData();
            var mstXEle = new XElement("Mst");
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLastEntityIdsFromPOS.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle != null)
                {
                    if (mstDataXEle.HasAttributes)
                    {
                        if (mstDataXEle.Attribute("LastEntityIdForMaster") != null)
                            maxEntityIdsData.MaxMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForTransaction") != null)
                            maxEntityIdsData.MaxTransEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForTransaction").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForEditedTransaction") != null)
                            maxEntityIdsData.MaxEditedTransEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForEditedTransaction").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForEditedMaster") != null)
                            maxEntityIdsData.MaxEditedMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForEditedMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForUpdatedMaster") != null)
                            maxEntityIdsData.MaxUpdatedMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForUpdatedMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForPendings") != null)
                            maxEntityIdsData.MaxPendingEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForPendings").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForPendingSetoff") != null)
                            maxEntityIdsData.MaxPendingSetoffEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForPendingSetoff").Value);
                    }
                }
            }
            return maxEntityIdsData;
        }

        /// <summary>
        /// Parses the same attributes as GetMaxEntityIdsData, but queries through
        /// GetResultFromDataBaseForSyncForClient. The masters download uses this one; the edited
        /// and updated downloads use GetMaxEntityIdsData.
        /// </summary>
        private MaxEntityIdsData GetMaxEntityIdsDataFromClientDB()
        {
            var maxEntityIdsData = new MaxEntityIdsData();
            var mstXEle = new XElement("Mst");
            var mstData = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLastEntityIdsFromPOS.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle != null)
                {
                    if (mstDataXEle.HasAttributes)
                    {
                        if (mstDataXEle.Attribute("LastEntityIdForMaster") != null)
                            maxEntityIdsData.MaxMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForTransaction") != null)
                            maxEntityIdsData.MaxTransEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForTransaction").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForEditedTransaction") != null)
                            maxEntityIdsData.MaxEditedTransEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForEditedTransaction").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForEditedMaster") != null)
                            maxEntityIdsData.MaxEditedMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForEditedMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForUpdatedMaster") != null)
                            maxEntityIdsData.MaxUpdatedMstEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForUpdatedMaster").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForPendings") != null)
                            maxEntityIdsData.MaxPendingEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForPendings").Value);
                        if (mstDataXEle.Attribute("LastEntityIdForPendingSetoff") != null)
                            maxEntityIdsData.MaxPendingSetoffEntityId = Convert.ToInt32(mstDataXEle.Attribute("LastEntityIdForPendingSetoff").Value);
                    }
                }
            }
            return maxEntityIdsData;
        }

        /// <summary>
        /// Returns the parsed validation reply, or a new empty Data element when the reply is null
        /// or empty, so callers then get a non-null element with no children.
        /// </summary>
        private XElement GetMasterDataValidationBeforeSync(XElement mstXele)
        {
            XElement mstDataXEle = new XElement("Data");
            var mstData = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstXele, TransType.Q_GetLevelTwoMasterDataValidation.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                mstDataXEle = XElement.Parse(mstData);
            }
            return mstDataXEle;
        }

        /// <summary>
        /// Same contract as GetMasterDataValidationBeforeSync, but it uses
        /// SP_GetValuesForDownloadSync and the non-ForClient call.
        /// </summary>
        private XElement GetMasterDataValidationBeforeSyncInUpload(XElement mstXele)
        {
            XElement mstDataXEle = new XElement("Data");
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForDownloadSync.ToString(), mstXele, TransType.Q_GetLevelTwoMasterDataValidation.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                mstDataXEle = XElement.Parse(mstData);
            }
            return mstDataXEle;
        }

        /// <summary>
        /// Fetches RSD master headers after lastEntityId, removes EntityId from each top-level
        /// element, and inserts them one element per call with I_InsertRSDMastersData. If one
        /// element fails, the exception stops the loop and later elements are not sent.
        /// </summary>
        private void DownloadRSDHeaderMastersDataFromDBandSaveIntoUserDB(string lastEntityId)
        {
            var mstXEle = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLatestRSDMasterHeadersDataInXml.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    mstDataXEle.Elements().Attributes("EntityId").Remove();
                    foreach (var item in mstDataXEle.Elements())
                    {
                        // Each item is passed while still attached to the reply root, so the call
                        // receives that single element rather than the whole set.
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), item, TransType.I_InsertRSDMastersData.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Works like the header download but queries edited headers, and the edited rows go out
        /// with the insert transaction I_InsertRSDMastersData rather than an update type.
        /// </summary>
        private void DownloadEditedRSDHeaderMstPropertiesDataFromDBandSaveIntoUserDB(string lastEntityId)
        {
            var mstXEle = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetEditedRSDMasterHeadersDataInXml.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    mstDataXEle.Elements().Attributes("EntityId").Remove();
                    foreach (var item in mstDataXEle.Elements())
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), item, TransType.I_InsertRSDMastersData.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Takes no LastEntityId, so the request is an empty Mst element and the query gets no
        /// last-entity-id filter.
        /// </summary>
        private void DownloadRSDProductsMastersDataFromDBandSaveIntoUserDB()
        {
            var mstXEle = new XElement("Mst");
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLatestRSDProductsHeadersDataInXml.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    mstDataXEle.Elements().Attributes("EntityId").Remove();
                    foreach (var item in mstDataXEle.Elements())
                    {
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), item, TransType.I_InsertRSDProductsData.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Download Edited Masters to user DB 
        /// </summary>
        internal void DownloadEditedMasterDataFromDBandSaveIntoDB()
        {
            // Unlike the other public downloads, this method has no try/catch, so an exception
            // propagates without SyncErrorLog code 2 or 3 being written.
            var methodName = "Download Edited Master Data From DBand Save Into DB Synchronise";
            SyncErrorLog(methodName, 1);
            var dataXEle = new XElement("Data");
            // The last edited-master id is both the fetch filter and the starting point passed to
            // the credentials, RSD and branch-cleanup helpers.
            var lastEntityId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetLastEditedMstEntityIdFromPOS.ToString());
            var mstXEle = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLatestEditedMasterHeadersDataInXml.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    foreach (var item in mstDataXEle.Elements())
                    {
                        // Each edited element is sent separately inside its own Mst wrapper.
                        // Because item already has a parent, XElement.Add attaches a copy, leaving
                        // the reply tree intact while the loop walks it.
                        var dataXEle1 = new XElement("Mst");
                        dataXEle1.Add(item);
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle1, TransType.I_InsertEditedMastersData.ToString());
                    }
                    DownloadEditedUserCredentialsAndPreferencesAppSettingsForRetail(lastEntityId);
                    DownloadEditedRSDHeaderMstPropertiesDataFromDBandSaveIntoUserDB(lastEntityId);
                    // The new maximum is read only after all edited rows and both helpers have
                    // run, then recorded through U_UpdateMaxEntityIdForEditedMaster. If anything
                    // earlier throws, this update is never reached.
                    var maxEntityIds = GetMaxEntityIdsData();
                    var xEle = new XElement("Mst", new XAttribute("MaxEntityIdForEditedMst", maxEntityIds.MaxEditedMstEntityId));
                    dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), xEle, TransType.U_UpdateMaxEntityIdForEditedMaster.ToString());
                }
            }
            // Runs even when no edited masters came back, using the same lastEntityId.
            RemoveUnwantedBranchesWhenSync(lastEntityId);
            SyncErrorLog(methodName, 2);
        }

        /// <summary>
        /// Looks up child branches after lastEntityId for the branch id from
        /// Q_GetMaxBranchIdEntityIdFromPOS, filtered by BRANCH_TYPE_ID, and sends the whole reply
        /// to D_DeleteChildBranches. There is no HasElements check, so a reply with no children
        /// still reaches the delete call.
        /// </summary>
        private void RemoveUnwantedBranchesWhenSync(string lastEntityId)
        {
            var dataXEle = new XElement("Trans");
            var brId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetMaxBranchIdEntityIdFromPOS.ToString());
            var dataXEle1 = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId), new XAttribute("BranchId", brId), new XAttribute("TypeId", Convert.ToInt32(MstTypeId.BRANCH_TYPE_ID)));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle1, TransType.Q_GetLatestChildBranches.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.D_DeleteChildBranches.ToString());
            }
        }
        /// <summary>
        /// Download Edited UserCredentialsAndPreferencesAppSettings to Client DB
        /// </summary>
        private void DownloadEditedUserCredentialsAndPreferencesAppSettingsForRetail(string lastEntityId)
        {
            var dataXEle = new XElement("Data");
            var brId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetMaxBranchIdEntityIdFromPOS.ToString());

            var mstXEle = new XElement("Mst", new XAttribute("BranchId", brId), new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetEditedUserCredentialsAndPreferencesAppSettingsData.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    mstDataXEle.Elements().Attributes("EntityId").Remove();
                    dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), mstDataXEle, TransType.U_UpdateUserCredentialsAndPreferencesAppSettingsData.ToString());
                }
            }
        }

        /// <summary>
        /// Download Updated Masters to POS DB 
        /// </summary>
        internal void DownloadUpdatedMasterDataFromDBandSaveIntoDB()
        {
            // Follows the edited-master pattern with its own last-id query and update transaction,
            // but it calls no credential, RSD or branch-cleanup helpers. It also lacks try/catch,
            // so a failure skips SyncErrorLog code 2.
            var methodName = "Download Updated Master Data From DBand Save Into DB Synchronise";
            SyncErrorLog(methodName, 1);
            var dataXEle = new XElement("Data");
            var lastEntityId = dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle, TransType.Q_GetLastUpdatedMstEntityIdFromPOS.ToString());
            var mstXEle = new XElement("Mst", new XAttribute("LastEntityId", lastEntityId));
            var mstData = dch.GetResultFromDataBaseForSync(SPName.SP_GetValuesForUploadSync.ToString(), mstXEle, TransType.Q_GetLatestUpdatedMasterHeadersDataInXml.ToString());
            if (!string.IsNullOrEmpty(mstData))
            {
                var mstDataXEle = XElement.Parse(mstData);
                if (mstDataXEle.HasElements)
                {
                    // Each element is wrapped in its own Mst element and sent in its own call; the
                    // copy made by Add leaves the reply tree unchanged during the loop.
                    foreach (var item in mstDataXEle.Elements())
                    {
                        var dataXEle1 = new XElement("Mst");
                        dataXEle1.Add(item);
                        dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), dataXEle1, TransType.U_UpdateUpdatedMasterData.ToString());
                    }
                    // MaxUpdatedMstEntityId is recorded only when the reply had elements; an empty
                    // reply leads to no update call here.
                    var maxEntityIds = GetMaxEntityIdsData();
                    var xEle = new XElement("Mst", new XAttribute("MaxEntityIdForUpdatedMst", maxEntityIds.MaxUpdatedMstEntityId));
                    dch.GetResultFromDataBaseForSyncForClient(SPName.SP_GetValuesForUploadSync.ToString(), xEle, TransType.U_UpdateMaxEntityIdForUpdatedMaster.ToString());
                }
            }
            SyncErrorLog(methodName, 2);
        }
    }
}
