/*
 * Deletes a voucher transaction after resolving its id, running two blocking checks and asking the
 * user to confirm. DeleteTransactionProcess gets the transaction id either from a dialog or from
 * an FReportToTransData tag. DeleteProcess first calls CheckFLinkedData and CheckPendingsExecuted.
 * It then builds an ordered table list from the screen's header and body columns, sub-window
 * buttons, screen-level postings, the two ledgers, caller tables and finally Voucher. It hands
 * that list to TransHelpers.DeleteProcess. When no voucher was resolved, it prompts again and
 * calls itself once with the new selection.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ZendaVan.LandevelDesigner
{
   /// <summary>
   /// Holds no fields, so a default instance works and no state is shared between calls; every
   /// method works only from its arguments and the database.
   /// </summary>
   public struct FTransDeleteHelper
    {
        public V2DeleteTransWindow DeleteTransactionProcess(string headerDate, LandevelMenuItemData fmData, out long transId, bool showWindow)
        {
            // The out value stays 0 unless a voucher is actually resolved, and callers treat 0 as
            // "no transaction".
            transId = 0;

            // A null date is replaced by the current time's default string form before it is
            // passed to the window.
            if (headerDate == null) headerDate = DateTime.Now.ToString();

            V2DeleteTransWindow deleteWindow = new V2DeleteTransWindow(headerDate, fmData);
            // Focus is set before the dialog opens, so the voucher number box is active when the
            // window appears.
            deleteWindow.txtVoucherNo.Focus();

            if (showWindow)
            {
                deleteWindow.cwin.ShowDialog();

                if (deleteWindow.cwin.OKClicked)
                {
                    TransHelpers trHelper = new TransHelpers();

                    // The id is looked up from the series, number and menu item entered in the
                    // dialog; when Cancel is pressed, transId stays 0.
                    transId = trHelper.VoucherTransIdGetting(deleteWindow.VoucherSeries, deleteWindow.VoucherNo, fmData.MenuItemId);
                }
            }
            else
            {
                // With no dialog shown, OKClicked is forced to true so callers reading it behave
                // as if the user confirmed.
                deleteWindow.cwin.OKClicked = true;

                if (fmData.Tag != null && fmData.Tag is FReportToTransData)
                {
                    FReportToTransData repTrData = (FReportToTransData)fmData.Tag;

                    // The tag's voucher is copied only when its TransId is positive; otherwise
                    // transId remains 0 and the window keeps its own series and number.
                    if (repTrData.TransId > 0)
                    {
                        deleteWindow.VoucherNo = repTrData.VNo;
                        deleteWindow.VoucherSeries = repTrData.VS;
                        transId = repTrData.TransId;
                    }
                }
            }

            // The window is returned so the caller can read VoucherSeries and VoucherNo even when
            // it was never shown.
            return deleteWindow;
        }

        private bool CheckFLinkedData(long transId)
        {
            // Looks for FLinkedData rows whose LinkedId is this transaction, returning each
            // linking voucher's series-number text and id.
            string query = " select dbo.VoucherSeriesNo(TransId) VSNo, TransId from dbo." + FTables.FLinkedData.ToString() + " Where LinkedId = " + transId.ToString();

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            // Any matching row blocks deletion, and only the first row's VSNo is named in the
            // warning; a null table counts as no link and returns true.
            if (dt != null && dt.Rows.Count > 0)
            {
                string vsno = dt.Rows[0]["VSNo"].ToString();

                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Warning, "Given voucher executed in aginest voucher '" + vsno + "' \n you can not delete the transaction.");
                msgBox.ShowDialog();

                return false;
            }

            return true;
        }

        private int CheckPendingsExecuted(long transId)
        {
            // Selects this voucher's pendings that already appear in PendingSetoff, that is
            // pendings that have been set off against something.
            string query = " Select distinct PendingTypeId as PendingTypeId,dbo.VoucherSeriesNo(v.TransId) VSNo From dbo.Pending p Join dbo.Voucher v ON p.TransId = v.TransId " +
                " Where v.TransId IN(" + transId + ") And p.PendingId IN (Select ps.PendingId From dbo.PendingSetoff ps) ";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first row's PendingTypeId is returned. The caller proceeds only on 0,
                // so any other value stops the delete after this warning.
                int PendingTypeId = Convert.ToInt32(dt.Rows[0]["PendingTypeId"]);

                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Warning, "Given voucher Pendings Executed \n you can not delete the transaction.");
                msgBox.ShowDialog();

                return PendingTypeId;
            }

            // 0 means no executed pendings were found, including when the query returns null.
            return 0;
        }

        //If there is any related tables for screen level functionality
        private string[] GetScreenAssignOtherTablesList(List<ScreenLevelFunctionalityData> screenFunctionalityList, string[] tablesList)
        {
            // Header entries (address starting with "H") are handled before body entries ("B"), so
            // header posting tables precede body ones in the result. Only entries with at least
            // one other-tables posting are kept.
            List<ScreenLevelFunctionalityData> headerAddressList = screenFunctionalityList.Where(x => x.address.StartsWith("H") && x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();

            if (headerAddressList != null && headerAddressList.Count() > 0)
            {
                for (int i = 0; i < headerAddressList.Count(); i++)
                {
                    if (headerAddressList[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        for (int j = 0; j < headerAddressList[i]._screenLevelOtherTablesPostingsList.Count(); j++)
                        {
                            // Names are appended in order without a duplicate check. For example,
                            // ["Voucher"] with postings "X" and "X" becomes ["Voucher","X","X"]. A
                            // null tablesList stays null and every name is skipped.
                            if (!string.IsNullOrEmpty(headerAddressList[i]._screenLevelOtherTablesPostingsList[j].TableName) && tablesList != null)
                                tablesList = tablesList.Concat(new string[] { headerAddressList[i]._screenLevelOtherTablesPostingsList[j].TableName }).ToArray();
                        }
                    }
                }
            }

            //Body
            List<ScreenLevelFunctionalityData> bodyAddressList = screenFunctionalityList.Where(x => x.address.StartsWith("B") && x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();

            if (bodyAddressList != null && bodyAddressList.Count() > 0)
            {
                for (int i = 0; i < bodyAddressList.Count(); i++)
                {
                    if (bodyAddressList[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        for (int j = 0; j < bodyAddressList[i]._screenLevelOtherTablesPostingsList.Count(); j++)
                        {
                            if (!string.IsNullOrEmpty(bodyAddressList[i]._screenLevelOtherTablesPostingsList[j].TableName) && tablesList != null)
                                tablesList = tablesList.Concat(new string[] { bodyAddressList[i]._screenLevelOtherTablesPostingsList[j].TableName }).ToArray();
                        }
                    }
                }
            }

            // Returns the input array extended by header then body posting tables.
            return tablesList;
        }

        /// <summary>
        /// Lets the caller pass extra SQL text that is forwarded untouched to
        /// TransHelpers.DeleteProcess.
        /// </summary>
        public int DeleteMechanism(LandevelBaseTrans baseTrans, string[] tableNamesArray, FTransFeaturesData configData, long transId, string voucherSeries, int voucherNo, LandevelMenuItemData fmData, string headerDate, List<ScreenLevelFunctionalityData> screenFunctionalityList, string otherQueries, bool showWindow)
        {
            return DeleteProcess(baseTrans, tableNamesArray, configData, transId, voucherSeries, voucherNo, fmData, headerDate, screenFunctionalityList, otherQueries, showWindow);
        }

        /// <summary>
        /// Same as the other overload, with otherQueries fixed to string.Empty.
        /// </summary>
        public int DeleteMechanism(LandevelBaseTrans baseTrans, string[] tableNamesArray, FTransFeaturesData configData, long transId, string voucherSeries, int voucherNo, LandevelMenuItemData fmData, string headerDate, List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            return DeleteProcess(baseTrans, tableNamesArray, configData, transId, voucherSeries, voucherNo, fmData, headerDate, screenFunctionalityList, string.Empty, showWindow);
        }

        private int DeleteProcess(LandevelBaseTrans baseTrans, string[] tableNamesArray, FTransFeaturesData configData, long transId, string voucherSeries, int voucherNo, LandevelMenuItemData fmData, string headerDate, List<ScreenLevelFunctionalityData> screenFunctionalityList, string otherQueries, bool showWindow)
        {
            // Stays 0 on every path except a successful delete, so 0 covers link found, pendings
            // executed, user declining, a failed delete and an unresolved retry.
            int isDeleted = 0;

            // The link check runs first; the pending check query is only issued when no linking
            // voucher exists.
            if (CheckFLinkedData(transId))
                if (CheckPendingsExecuted(transId) == 0)
                {
                    if (headerDate == null) headerDate = DateTime.Now.ToString();

                    TransHelpers trHelper = new TransHelpers();

                    // Starts the list from this screen's header, body and pending or setoff
                    // tables.
                    string[] tablesArr = TablesList(configData, screenFunctionalityList);

                    string[] buttonledgerList;

                    // Adds tables from sub-windows opened by button columns; the ledger list
                    // output is not used afterwards.
                    tablesArr = GetButtonsTablesList(configData, tablesArr, out buttonledgerList, baseTrans);

                    //Screen Functionality Assing Others Postings Call
                    tablesArr = GetScreenAssignOtherTablesList(screenFunctionalityList, tablesArr);

                    // FLedger, FStockLedger, the caller's tables and Voucher are appended without
                    // a duplicate check, so Voucher is always the last entry. For example, ["A"]
                    // with caller tables ["T"] gives
                    // ["A",…,"FLedger","FStockLedger","T","Voucher"].
                    tablesArr = tablesArr.Concat(new string[] { FTables.FLedger.ToString() }).ToArray();
                    tablesArr = tablesArr.Concat(new string[] { FTables.FStockLedger.ToString() }).ToArray();

                    if (tableNamesArray != null) tablesArr = tablesArr.Concat(tableNamesArray).ToArray();
                    tablesArr = tablesArr.Concat(new string[] { FTables.Voucher.ToString() }).ToArray();

                    // A transId of 0 means no voucher was resolved. The user is warned and the
                    // selection is shown again, and the newly chosen voucher is then deleted.
                    if (transId > 0)
                    {
                        // Builds the series-and-number text shown in the confirmation prompt.
                        string vsno = trHelper.GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);

                        // Answering No leaves isDeleted at 0 and nothing is deleted.
                        if (trHelper.MessageBox(MessageType.Critical, "Are you sure want to delete the transaction " + vsno + " ?", "Yes", "No"))
                        {
                            // Deletes from every table in tablesArr for this transaction; the
                            // returned status text decides success as described below.
                            string status = trHelper.DeleteProcess(tablesArr, transId, otherQueries, fmData, voucherSeries, voucherNo);

                            //null/empty -> success, return 1
                            //has some value - fail, return 0

                            if (string.IsNullOrEmpty(status))
                            {
                                isDeleted = 1;

                                CustomMessageBox mesBox = new CustomMessageBox(MessageType.Information, "Transaction Deleted Successfully.");
                                mesBox.ShowDialog();

                                //Gettign Last Trans SeriesNo
                                if (fmData.LastVoucherNo == voucherNo) trHelper.GetLastVoucherSeriesNo(fmData);

                                // Refreshes the transaction screen for fmData after a successful
                                // delete.
                                trHelper.NewMenuCallingWhenRefreshTransaction(fmData);
                            }
                        }

                        // Returns directly from this branch; the retry branch below falls through
                        // to the final return instead.
                        return isDeleted;
                    }
                    else
                    {
                        CustomMessageBox msgBox = new CustomMessageBox(MessageType.Warning, "Please enter valid voucher no.");
                        msgBox.ShowDialog();
                        // Shows the selection again, or rereads the report tag when showWindow is
                        // false. The out parameter overwrites this call's transId.
                        V2DeleteTransWindow deleteWindow = DeleteTransactionProcess(headerDate, fmData, out transId, showWindow);

                        // Recurses only with a positive id, so a cancelled dialog or an unmatched
                        // voucher ends the retry with 0 rather than looping.
                        if (transId > 0) isDeleted = DeleteProcess(baseTrans, tableNamesArray, configData, transId, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, fmData, headerDate, screenFunctionalityList, otherQueries, showWindow);
                    }
                }

            return isDeleted;
        }

        public string[] TablesList(FTransFeaturesData configData, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            // Collects distinct non-empty TableName values from the header columns. For example,
            // columns naming "A", "A" and "" give ["A"].
            string[] tableNamesArray = configData.HeaderColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToArray();

            //Tables are gets From Body Columns Grid Which columns has TableNames
            tableNamesArray = GetBodyTablesList(configData, tableNamesArray);

            //Functionality list - check tables in list, it has any pendings or setoffs
            tableNamesArray = GetFunctionalityTables(screenFunctionalityList, tableNamesArray);

            return tableNamesArray;
        }

        /// <summary>
        /// Merges the distinct body-column tables of every body definition into tablesList, keeping
        /// first-seen order.
        /// </summary>
        private string[] GetBodyTablesList(FTransFeaturesData configData, string[] tablesList)
        {
            string[] bodytableNamesArray = null;

            // Each BfdList entry is folded in through GetBodyTables, so duplicates across
            // definitions are dropped.
            if (configData.BfdList.Count() > 0)
            {
                for (int i = 0; i < configData.BfdList.Count(); i++)
                {
                    bodytableNamesArray = GetBodyTables(bodytableNamesArray, configData.BfdList[i]);
                }
            }

            // With no body tables, tablesList is returned unchanged, even when it is null.
            if (bodytableNamesArray != null)
            {
                // A body name is appended only if absent. For example, ["A"] merged with ["A","B"]
                // gives ["A","B"]; a null list simply takes the body array.
                if (tablesList != null)
                {
                    for (int i = 0; i < bodytableNamesArray.Count(); i++)
                    {
                        if (!tablesList.Contains(bodytableNamesArray[i]))
                        {
                            tablesList = tablesList.Concat(new string[] { bodytableNamesArray[i] }).ToArray();
                        }
                    }
                }
                else tablesList = bodytableNamesArray;
            }

            return tablesList;
        }


        internal string[] GetBodyTables(string[] tables, BFD bfd)
        {
            // The first definition seeds the array with its distinct table names.
            if (tables == null)
            {
                tables = bfd.bodyColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToArray();
            }
            else
            {
                // Later definitions add only names not already present. For example, ["A","B"]
                // followed by a definition naming "B" and "C" gives ["A","B","C"].
                string[] bodytableNamesArray1 = bfd.bodyColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToArray();

                if (bodytableNamesArray1 != null && bodytableNamesArray1.Count() > 0)
                {
                    for (int i = 0; i < bodytableNamesArray1.Count(); i++)
                    {
                        if (!tables.Contains(bodytableNamesArray1[i]))
                        {
                            tables = tables.Concat(new string[] { bodytableNamesArray1[i] }).ToArray();
                        }
                    }
                }
            }

            return tables;
        }

        /// <summary>
        /// Adds Pending and PendingSetoff at most once each, depending on whether any screen-level
        /// entry carries pendings or setoffs.
        /// </summary>
        private string[] GetFunctionalityTables(List<ScreenLevelFunctionalityData> screenFunctionalityList, string[] tablesList)
        {
            // An empty functionality list leaves tablesList unchanged.
            if (screenFunctionalityList.Count() > 0)
            {
                //Pendings
                if (screenFunctionalityList.Where(x => x._screenLevelPendingsList.Count() > 0).ToList().Count > 0)
                {
                    if (!tablesList.Contains(FTables.Pending.ToString())) tablesList = tablesList.Concat(new string[] { FTables.Pending.ToString() }).ToArray();
                }

                //Pendings Setoffs
                if (screenFunctionalityList.Where(x => x._screenLevelPendingsSetoffList.Count() > 0).ToList().Count > 0)
                {
                    if (!tablesList.Contains(FTables.PendingSetoff.ToString())) tablesList = tablesList.Concat(new string[] { FTables.PendingSetoff.ToString() }).ToArray();
                }
            }

            return tablesList;
        }

        public string[] GetButtonsTablesList(FTransFeaturesData configData, string[] existingtablesArray, out string[] ledgerList, LandevelBaseTrans baseTrans)
        {
            // The ledger output is always this single-element array and is never filled further
            // here.
            ledgerList = new string[] { "" };

            //Header
            TransColumnPropertiesData[] subWindowsArr = configData.HeaderColsList.Where(y => y.DataType.Equals(FDataTypes.Button.ToString()) && y.OtherTabId > 0).ToArray();

            // Only the B1 body definition is searched for body button columns; other body tabs are
            // not scanned.
            BFD bfdData = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);

            // Button columns with a positive OtherTabId open a sub-window, and each such window's
            // tables are gathered below.
            TransColumnPropertiesData[] bodysubWindowsArr = bfdData.bodyColsList.Where(x => x.DataType.Equals(FDataTypes.Button.ToString()) && x.OtherTabId > 0).ToArray();

            if (subWindowsArr != null && subWindowsArr.Count() > 0)
            {
                for (int i = 0; i < subWindowsArr.Count(); i++)
                {
                    // When baseTrans is null, the config built with FTransFeaturesData(0) is used
                    // instead of the sub-window's own configuration.
                    FTransFeaturesData configDataSub = new FTransFeaturesData(0);

                    if (baseTrans != null) configDataSub = baseTrans.GetSubWindowsConfigData(baseTrans, subWindowsArr[i].OtherTabId);

                    // The sub-window's header tables are merged like the main screen's: distinct
                    // names, each appended only if missing.
                    string[] tableNamesArray = configDataSub.HeaderColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToArray();

                    if (tableNamesArray != null && tableNamesArray.Count() > 0)
                    {
                        // A null accumulated list is replaced by the sub-window's header tables
                        // rather than merged.
                        if (existingtablesArray != null)
                        {
                            for (int j = 0; j < tableNamesArray.Count(); j++)
                            {
                                if (!existingtablesArray.Contains(tableNamesArray[j]))
                                {
                                    existingtablesArray = existingtablesArray.Concat(new string[] { tableNamesArray[j] }).ToArray();
                                }
                            }
                        }
                        else existingtablesArray = tableNamesArray;
                    }

                    //Tables are gets From Body Columns Grid Which columns has TableNames
                    existingtablesArray = GetBodyTablesList(configDataSub, existingtablesArray);

                    //Functionality list - check tables in list, it has any pendings or setoffs
                    if (configDataSub.screenFunctionalityList != null && configDataSub.screenFunctionalityList.Count() > 0)
                    {
                        //Pendings
                        if (configDataSub.screenFunctionalityList.Where(x => x._screenLevelPendingsList.Count() > 0).ToList().Count > 0)
                        {
                            if (!existingtablesArray.Contains(FTables.Pending.ToString())) existingtablesArray = existingtablesArray.Concat(new string[] { FTables.Pending.ToString() }).ToArray();
                        }

                        //Pendings Setoffs
                        if (configDataSub.screenFunctionalityList.Where(x => x._screenLevelPendingsSetoffList.Count() > 0).ToList().Count > 0)
                        {
                            if (!existingtablesArray.Contains(FTables.PendingSetoff.ToString())) existingtablesArray = existingtablesArray.Concat(new string[] { FTables.PendingSetoff.ToString() }).ToArray();
                        }
                    }
                }
            }

            // Body buttons are processed after header buttons with the same merge steps, so their
            // tables follow the header sub-window tables.
            if (bodysubWindowsArr != null && bodysubWindowsArr.Count() > 0)
            {
                for (int i = 0; i < bodysubWindowsArr.Count(); i++)
                {
                    FTransFeaturesData configDataSub = new FTransFeaturesData(0);

                    // The sub-window config is looked up by the body button's OtherTabId,
                    // following the same null baseTrans rule as for header buttons.
                    if (baseTrans != null) configDataSub = baseTrans.GetSubWindowsConfigData(baseTrans, bodysubWindowsArr[i].OtherTabId);

                    string[] tableNamesArray = configDataSub.HeaderColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToArray();

                    if (tableNamesArray != null && tableNamesArray.Count() > 0)
                    {
                        if (existingtablesArray != null)
                        {
                            for (int j = 0; j < tableNamesArray.Count(); j++)
                            {
                                if (!existingtablesArray.Contains(tableNamesArray[j]))
                                {
                                    existingtablesArray = existingtablesArray.Concat(new string[] { tableNamesArray[j] }).ToArray();
                                }
                            }
                        }
                        else existingtablesArray = tableNamesArray;
                    }

                    //Tables are gets From Body Columns Grid Which columns has TableNames
                    existingtablesArray = GetBodyTablesList(configDataSub, existingtablesArray);

                    //Functionality list - check tables in list, it has any pendings or setoffs
                    if (configDataSub.screenFunctionalityList != null && configDataSub.screenFunctionalityList.Count() > 0)
                    {
                        //Pendings
                        if (configDataSub.screenFunctionalityList.Where(x => x._screenLevelPendingsList.Count() > 0).ToList().Count > 0)
                        {
                            if (!existingtablesArray.Contains(FTables.Pending.ToString())) existingtablesArray = existingtablesArray.Concat(new string[] { FTables.Pending.ToString() }).ToArray();
                        }

                        //Pendings Setoffs
                        if (configDataSub.screenFunctionalityList.Where(x => x._screenLevelPendingsSetoffList.Count() > 0).ToList().Count > 0)
                        {
                            if (!existingtablesArray.Contains(FTables.PendingSetoff.ToString())) existingtablesArray = existingtablesArray.Concat(new string[] { FTables.PendingSetoff.ToString() }).ToArray();
                        }
                    }
                }
            }

            // Returns the existing tables plus, in order, each header button's sub-window tables
            // and then each body button's, without duplicates.
            return existingtablesArray;
        }
    }
}
