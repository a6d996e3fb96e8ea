/*
 * Turns an edit of a saved voucher into one SQL script and a log of what changed.
 * EditTransactionProcess picks the voucher, either from a dialog or from a report tag. DoEdit
 * checks linked and settled data, which sets editPosibilities, then loads the voucher and writes
 * its series and number into the header data. FPrepareUpdateQuery then builds the script in a
 * fixed order: stock ledger, pending, other-table postings, header, body, optional setoff and
 * ledger rebuild, button sub-forms, and last the edit-history insert. The helpers share headeXEle
 * and bodyXEle, which FPrepareUpdateQuery creates new each time, so the public header, body and
 * button builders need it to have run first. Rows with a positive RNo become updates of changed
 * columns only, rows without one become inserts with new numbers, and rows in the deleted list
 * become deletes.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// Implements IDisposable only so it can sit in a using block; its Dispose does nothing. One
    /// instance keeps state between calls (editPosibilities and the two XML logs), so a single edit
    /// should use one instance from validation through query building.
    /// </summary>
    public class FusilTransEditProcess : IDisposable
    {
        #region Declarations
        /// <summary>
        /// Supplies the distinct table names that header and body columns map to, in both
        /// HeaderQueryPreparation and the body builders.
        /// </summary>
        TransViewHelper _tvh;
        /// <summary>
        /// Converts a value and its data type into the form written to the database; every insert
        /// and update dictionary goes through it.
        /// </summary>
        GetValuesOfDict _gvd;
        /// <summary>
        /// Resolves a BFD from a tab address and gives the row count of its body grid.
        /// </summary>
        FusilDesignerHelper _fdh;
        /// <summary>
        /// Builds the final insert and update statements from column-to-value dictionaries.
        /// </summary>
        PrepareQueryHelper _pqh;
        /// <summary>
        /// Edit category found by validation: empty, "Inventory", "Financial" or
        /// "InventoryFinancial". DoEdit copies it into configData._editTransDetails.EditCatogery.
        /// When that copy is empty, FPrepareUpdateQuery and ButtonsQueryPreparation delete and
        /// rebuild pending, setoff and ledger rows; any other value keeps them.
        /// </summary>
        public string editPosibilities;
        #endregion
        #region Edit
        /// <summary>
        /// Returns the edit window and sets transId through the out parameter. With showWindow, it
        /// shows the dialog modally and, on OK, looks up the id from series, number and menu item.
        /// Without showWindow, it marks the window as OK and takes the voucher from an
        /// FReportToTransData tag. A cancelled dialog, or a tag whose TransId is not positive,
        /// leaves transId at 0.
        /// </summary>
        public V2EditTransWindow EditTransactionProcess(FusilMenuItemData fmData, FTransFeaturesData configData, FusilBaseTrans baseTrans, out long transId, bool showWindow)
        {
            // Zero is the "no voucher chosen" value callers see after a cancel, or when the report
            // tag carries no id.
            transId = 0;
            V2EditTransWindow editTransWindow = new V2EditTransWindow(fmData);
            editTransWindow.txtVoucherNo.Focus();
            if (showWindow)
            {
                editTransWindow.cwin.ShowDialog();
                if (editTransWindow.cwin.OKClicked == true)
                {
                    TransHelpers transHelpers = new TransHelpers();
                    // The lookup takes the series and number typed into the window plus the menu
                    // item. A result of 0 or less means no matching voucher for this menu.
                    transId = transHelpers.VoucherTransIdGetting(editTransWindow.VoucherSeries, editTransWindow.VoucherNo, fmData.MenuItemId);
                    if (transId <= 0)
                    {
                        CustomMessageBox cMsgBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please enter valid Voucher No.");
                        cMsgBox.ShowDialog();
                        // Each failed attempt opens a new window through a nested call. Both the
                        // returned window and transId come from that call, so the first window is
                        // dropped. Three bad entries in a row means three nested calls before a
                        // valid one returns.
                        editTransWindow = EditTransactionProcess(fmData, configData, baseTrans, out transId, showWindow);
                    }
                }
            }
            else
            {
                // With no dialog shown, OKClicked is set by hand so callers that test it as the
                // go-ahead treat the report path like a confirmed dialog.
                editTransWindow.cwin.OKClicked = true;
                if (fmData.Tag != null && fmData.Tag is FReportToTransData)
                {
                    FReportToTransData frttData = (FReportToTransData)fmData.Tag;
                    // Only a positive TransId fills the voucher fields. Otherwise the window comes
                    // back marked OK, but transId stays 0 and the series and number stay unset.
                    if (frttData.TransId > 0)
                    {
                        editTransWindow.VoucherNo = frttData.VNo;
                        editTransWindow.VoucherSeries = frttData.VS;
                        transId = frttData.TransId;
                        // The toolbar is switched to update mode only on this report path; the
                        // dialog path leaves the buttons alone.
                        TransactionWindowIconsVisibilityProcess(fmData);
                    }
                }
            }
            return editTransWindow;
        }
        /// <summary>
        /// Switches the transaction window's toolbar to edit mode. It hides Save, Print, Manual
        /// Voucher, View and Reprint, then shows Update and Update-Print by permission. It does
        /// nothing when there is no main window, LayoutRoot is empty, or its first child is not an
        /// FTransWindow.
        /// </summary>
        private void TransactionWindowIconsVisibilityProcess(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                MainWindowPanelHelper mwHelper = new MainWindowPanelHelper();
                MainWindowPanel mainWindow = mwHelper.GetMainWindow();
                if (mainWindow != null)
                {
                    if (mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        // Only the first child of LayoutRoot is checked, so a transaction window
                        // at any other position is not found.
                        FTransWindow transWindow = mainWindow.LayoutRoot.Children[0] as FTransWindow;
                        if (transWindow != null)
                        {
                            // Each button is collapsed only if it is visible, so buttons that are
                            // Hidden or already Collapsed stay as they are.
                            if (transWindow.btnSave.Visibility == Visibility.Visible)
                                transWindow.btnSave.Visibility = Visibility.Collapsed;
                            if (transWindow.btnPrint.Visibility == Visibility.Visible)
                                transWindow.btnPrint.Visibility = Visibility.Collapsed;
                            if (transWindow.btnManualVoucher.Visibility == Visibility.Visible)
                                transWindow.btnManualVoucher.Visibility = Visibility.Collapsed;
                            if (transWindow.btnView.Visibility == Visibility.Visible)
                                transWindow.btnView.Visibility = Visibility.Collapsed;
                            if (transWindow.btnReprint.Visibility == Visibility.Visible)
                                transWindow.btnReprint.Visibility = Visibility.Collapsed;
                            // Update buttons are only ever made visible here, never hidden. When
                            // CanEdit or CanPrint is not 1, the button keeps whatever visibility
                            // it had before.
                            if (fmData.CanEdit == 1)
                                transWindow.btnUpdate.Visibility = Visibility.Visible;
                            if (fmData.CanPrint == 1)
                                transWindow.btnUpdatePrint.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets a chosen voucher ready for editing. Validation must run first, because it sets
        /// editPosibilities, which TransEdit passes on when loading and which is copied into
        /// configData at the end. The voucher number and series are written after TransEdit, so
        /// they are the last values stored under those header keys.
        /// </summary>
        public void DoEdit(FusilMenuItemData fmData, FTransFeaturesData configData, FusilBaseTrans baseTrans,
                                                                long transId, string VS, Int32 VN)
        {
            // CheckTransactionsEditValidation returns false only when CheckFLinkedData does, and
            // that method returns true on every path, so this block runs for every voucher.
            if (CheckTransactionsEditValidation(transId, fmData.MenuItemId) == true)
            {
                TransEdit(fmData, configData, baseTrans, transId, TypeOfInterface.Edit.ToString());
                VSDisplayHelper vshelper = new VSDisplayHelper(fmData);
                // Combines VS and VN into the display string through VSDisplayHelper. The same
                // string is shown in the window and stored as VoucherSeriesNo.
                string voucherSeriesNo = vshelper.GetVoucherSeriesNoWithCharacter(VS, VN);
                vshelper.VoucherSeriesDisplay(voucherSeriesNo, 1);
                configData._headerData.AssignKeyValue(FtVariables.VoucherNo.ToString(), VN);
                configData._headerData.AssignKeyValue(FtVariables.VoucherSeries.ToString(), VS);
                configData._headerData.AssignKeyValue(FtVariables.VoucherSeriesNo.ToString(), voucherSeriesNo);
                // Sets a session-wide flag, so other screens reading LoginUserSession can see that
                // an edit is in progress.
                TalleTor.Constants.LoginUserSession._EditTransactionClicked = true;
                // FPrepareUpdateQuery and ButtonsQueryPreparation read this category to decide
                // whether pending, setoff and ledger rows are deleted and rebuilt (empty category)
                // or kept.
                configData._editTransDetails.EditCatogery = editPosibilities;
            }
        }
        /// <summary>
        /// Loads the saved voucher into configData through FusilTransViewProcess, passing the edit
        /// category so the view can take it into account. If the header has a Time field, the time
        /// is then read again from the database.
        /// </summary>
        public void TransEdit(FusilMenuItemData fmData, FTransFeaturesData configData, FusilBaseTrans baseTrans,
                                                               long transId, string typeOfInterface)
        {
            using (FusilTransViewProcess viewProcess = new FusilTransViewProcess(baseTrans))
            {
                // ViewMechanism always gets a non-null category; before any validation has run it
                // gets the empty string.
                if (editPosibilities == null)
                    editPosibilities = string.Empty;
                viewProcess.ViewMechanism(transId, fmData.MenuItemId, configData, typeOfInterface, editPosibilities);
                // The time is fetched only when the header layout defines a Time column, and it is
                // written after the view has loaded, so it replaces whatever the view put there.
                if (configData._headerData._MyDict.ContainsKey(FColumnNames.Time.ToString()))
                {
                    string voucherTime;
                    TransHelpers transHelpers = new TransHelpers();
                    voucherTime = transHelpers.VoucherTimeGetting(transId);
                    configData._headerData.AssignKeyValue(FColumnNames.Time.ToString(), voucherTime);
                }
            }
        }


        /// <summary>
        /// Decides the edit category from two checks in order. Linked data runs first and may set
        /// InventoryFinancial. Executed pendings run next, but they cannot replace an
        /// InventoryFinancial that is already set. Every path that gets past the linked check
        /// returns true; the message boxes only warn and never block the edit.
        /// </summary>
        private bool CheckTransactionsEditValidation(long transId,int menuItemId)
        {

            //Here validate voucher is inherited 
            if (CheckFLinkedData(transId) == true)
            {
                string vsno=string.Empty;

                // Returns 0 when none of the voucher's pending rows have setoff entries. vsno then
                // stays empty.
                int pendingTypeId=CheckPendingsExecuted(transId,out vsno);

                if (pendingTypeId == 0)
                {
                    //No Pendings executed,Go further editing.
                    return true;
                }
                else
                {
                    //Pendings executed
                    //Get pending nature by pendingtypeid
                    if (editPosibilities != TalleTor.LandevelEnums.EditCatogery.InventoryFinancial.ToString())
                        editPosibilities=GetPendingNatureByPendingTypeId(pendingTypeId, menuItemId);

                    // The cases compare against EditCatogery names as text. For example, a pending
                    // type whose description is "2" maps to "Financial" and shows the Financial
                    // warning. An empty category, or any other value, matches no case, so no
                    // message is shown.
                    switch (editPosibilities)
                    {
                        case "Inventory":

                            CustomMessageBox customMessageBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Given voucher Pendings executed '"+ vsno+ "' \n you can not access Inventory values.");
                            customMessageBox.ShowDialog();
                            break;
                        case "Financial":
                            customMessageBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Given voucher Pendings executed '" + vsno + "' \n you can not access Financial values.");
                            customMessageBox.ShowDialog();  
                            break;
                        case "InventoryFinancial":
                            customMessageBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Given voucher Pendings executed '"+ vsno + "' \n you can not access Inventory and Financial values.");
                            customMessageBox.ShowDialog();
                            break;
                    }
                    // A settled pending never stops the edit; it only narrows the category that
                    // DoEdit copies into configData.
                    return true;
                }
            }
            else
                return false;

        }


        /// <summary>
        /// Maps a pending type to an edit category. The enum description "1", "2" or "3" gives
        /// Inventory, Financial or InventoryFinancial. Any other non-empty description gives an
        /// empty string. An empty description falls back to the per-menu table. For example, type 4
        /// with description "3" gives "InventoryFinancial".
        /// </summary>
        private string GetPendingNatureByPendingTypeId(int pendingTypeId,int menuItemId)
        {
            string prtid = string.Empty;
            // Casting an int to an enum never throws, so ids that are not defined members also
            // reach GetEnumDescription.
            TalleTor.LandevelEnums.PendingType getPendingType = (TalleTor.LandevelEnums.PendingType)pendingTypeId;
            string result = LoginUserSession.GetEnumDescription(getPendingType);
            if (! string.IsNullOrEmpty(result))
            {
                
                switch (result)
                {
                    case "1":
                        prtid = TalleTor.LandevelEnums.EditCatogery.Inventory.ToString();
                        break;
                    case "2":
                        prtid = TalleTor.LandevelEnums.EditCatogery.Financial.ToString();
                        break;
                    case "3":
                        prtid = TalleTor.LandevelEnums.EditCatogery.InventoryFinancial.ToString();
                        break;
                }
            }
            else
            {
                //Try getting from Table who's dependent on consumer
                prtid = GetFusilCustomPendingGeneration(pendingTypeId, menuItemId);
            }
            return prtid;
        }

        /// <summary>
        /// Reads the CategoryId configured for this menu item and pending type. "1" maps to
        /// Inventory and "2" to Financial. No row, or any other id, returns an empty string, which
        /// later means no warning and a full pending, setoff and ledger rebuild.
        /// </summary>
        private string GetFusilCustomPendingGeneration(int pendingTypeId,int menuItemId)
        {
            string result = string.Empty;
            // Both ids are integers put straight into the query text. The table lookup is exact on
            // both MenuItemId and PendingTypeId.
            string commandText = " select CategoryId from dbo.FusilCustomPendingGeneration Where MenuItemId = "+ menuItemId+ " and PendingTypeId = "+pendingTypeId;
            string databaseresult = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(commandText);
            if (!string.IsNullOrEmpty(databaseresult))
            {
                switch (databaseresult)
                {
                    case "1":
                        result = TalleTor.LandevelEnums.EditCatogery.Inventory.ToString();
                        break;
                    case "2":
                        result = TalleTor.LandevelEnums.EditCatogery.Financial.ToString();
                        break;
                }

            }
            return result;
        }


        /// <summary>
        /// Finds pending types of this voucher whose PendingId appears in PendingSetoff, meaning
        /// they have been set off. Only the first row returned is read, so when several types
        /// qualify, the single type and series number come from that row alone.
        /// </summary>
        private Int32 CheckPendingsExecuted(long transId, out string vsno)
        {
            vsno = string.Empty;
            string commandText = " Select distinct PendingTypeId as PendingTypeId,dbo.VoucherSeriesNo(v.TransId) VSNo From dbo.Pending p Join dbo.Voucher v ON p.TransId = v.TransId  Where v.TransId IN(" + transId + ") And p.PendingId IN (Select ps.PendingId From dbo.PendingSetoff ps) ";
            DataTable dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(commandText);
            if(dt!=null && dt.Rows.Count>0)
            {
                // VSNo is built by the database function dbo.VoucherSeriesNo and is used only in
                // the warning text.
                vsno = dt.Rows[0]["VSNo"].ToString();
                return Convert.ToInt32(dt.Rows[0]["PendingTypeId"]);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Checks whether another voucher is linked to this one (LinkedId equals transId). If so,
        /// it warns using the first linked voucher's series number and sets the category to
        /// InventoryFinancial. It returns true whether or not a link exists.
        /// </summary>
        private bool CheckFLinkedData(long transId)
        {
            string commandText = " select dbo.VoucherSeriesNo(TransId) VSNo, TransId from dbo."+FTables.FLinkedData+" Where LinkedId = "+ transId;
            DataTable dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(commandText);
            if(dt!=null && dt.Rows.Count>0)
            {
                string voucherSeriesNo = dt.Rows[0]["VSNo"].ToString();
                CustomMessageBox customMessageBox = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Info, "Given voucher executed in aginest voucher '" + voucherSeriesNo + "' \n you can not access inventory and financial values.");
                customMessageBox.ShowDialog();
                // Setting InventoryFinancial here is what stops CheckTransactionsEditValidation
                // from replacing the category with a pending-based one.
                editPosibilities = TalleTor.LandevelEnums.EditCatogery.InventoryFinancial.ToString();
            }
            return true;
        }
        #endregion
        #region QueryPreparation
        /// <summary>
        /// Builds the whole update script in a fixed order, because later steps depend on earlier
        /// ones. The XML logs are reset first, the data statements are added next, and the history
        /// insert comes last so it holds every change logged on the way. On any exception it logs
        /// the partial script and returns an empty string, so an empty result means the script
        /// could not be built.
        /// </summary>
        public string FPrepareUpdateQuery(FTransFeaturesData configData, long transId, List<ScreenLevelFunctionalityData> screenFunctionalityList, FusilMenuItemData fmData)
        {
            StringBuilder build = new StringBuilder();
            try
            {

                // Every header, body and button helper adds to these two elements, so they must be
                // recreated before any helper runs. Creating them anew also keeps changes from an
                // earlier call out of this history.
                headeXEle = new XElement("Header");
                bodyXEle = new XElement("Body");
                FusilQueryHelper fqh = new FusilQueryHelper();
                build.Append(fqh.StockLedgerQueryPreparation(transId, configData, configData._headerData, fmData, screenFunctionalityList));
                // Empty category: existing pending rows are deleted and written again from the
                // current data. A restricted category keeps them and runs the in-place updating
                // variant instead. Both write the new pending id into _pendingId.
                if (string.IsNullOrEmpty(configData._editTransDetails.EditCatogery))
                {
                    build.Append("Delete from " + FTables.Pending + " where TransId = " + transId + "");
                    build.Append(fqh.PendingQueryPreparation(transId, fmData.MenuItemId, out _pendingId, configData, screenFunctionalityList));
                }
                else
                {
                    build.Append(fqh.PendingQueryPreparationInTransactionUpdation(transId, fmData.MenuItemId, out _pendingId, configData, screenFunctionalityList));
                }

                // Other-table postings come before the main header and body statements, and they
                // also add entries to the shared history elements.
                build.AppendLine(UpdateOtherTablesPostingsQueryPreparation(configData, transId, configData._headerData, screenFunctionalityList));
                build.Append(HeaderQueryPreparation(configData, transId));
                build.Append(BodyQueryPreparation(configData, transId));

                // Setoff rows, ledger rows and the sync row are rebuilt only for an unrestricted
                // edit. When an inventory or financial restriction was found, they are left as
                // they are.
                if (string.IsNullOrEmpty(configData._editTransDetails.EditCatogery))
                {
                    //Deleting PendingSetoff , FLedger
                    build.Append("Delete from " + FTables.PendingSetoff + " where TransId = " + transId + "");
                    build.Append("Delete from " + FTables.FLedger + " where TransId = " + transId + "");
                    //Setoff Table Preparation
                    build.Append(fqh.PendingSetoffQueryPreparation(transId, configData, fmData.MenuItemId, screenFunctionalityList));
                    //Ledger Table Preparation
                    build.Append(fqh.LedgerQueryPreparation(transId, configData, configData._headerData, fmData, screenFunctionalityList));
                    // Adds a synchronization row for the edited voucher with an empty EditSyncData
                    // value.
                    build.AppendLine("Insert into dbo." + FTables.EditVoucherSynchronizationData + " (TransId,EditSyncData) values(" + transId + ",'')");
                }
                //To update buttons data real updation
                build.Append(ButtonsQueryPreparation(configData, transId, configData._headerData, fmData));
                // Runs after the button step, so history logged while building nested sub-form
                // queries is also included.
                build.Append(InsertionOfVoucherEditHistory(fmData, transId, configData._headerData));

            }
            catch (Exception ex)
            {
                TransLogHelper log = new TransLogHelper();
                // The log receives the script as far as it was built, together with the exception
                // message, before the builder is cleared.
                log.WriteServiceLog(build.ToString(), "In Trans Edit " + ex.Message);
                build.Clear();
            }
            return build.ToString();
        }
        /// <summary>
        /// Builds the FVoucherEdit insert: menu item, voucher id, series-number string, voucher
        /// number, current user, edit date ("yyyy-MM-dd") and time (24-hour "HH:mm:ss", for example
        /// 14:05:09), plus the change XML. The XML is stored as a single-quoted SQL literal.
        /// </summary>
        private string InsertIntoFVoucherEdit(XElement editHistory, FusilMenuItemData fmData, long transId, FTransDynamicData headerData)
        {
            DateTime todayDate = DateTime.Now;

            string currentDate = todayDate.ToString("yyyy-MM-dd");
            string currentTime = String.Format("{0:HH:mm:ss}", DateTime.Now);
            PrepareQueryHelper pqh = new PrepareQueryHelper();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(FColumnNames.MenuItemId.ToString(), fmData.MenuItemId);
            dict.Add(FColumnNames.TransId.ToString(), transId);
            // The VS column is filled from the combined VoucherSeriesNo header value, which DoEdit
            // set, not from the bare series.
            dict.Add(FColumnNames.VS.ToString(), pqh.GetStringValueForPosting(headerData.GetStringTValue(TalleTor.LandevelEnums.FCols.VoucherSeriesNo.ToString())));
            dict.Add(FColumnNames.VN.ToString(), headerData.GetIntTValue(TalleTor.LandevelEnums.FCols.VoucherNo.ToString()));
            dict.Add(FColumnNames.UserId.ToString(), LoginUserSession._userId);
            dict.Add(FColumnNames.EditedDate.ToString(), pqh.GetStringValueForPosting(currentDate));
            dict.Add(FColumnNames.EditedTime.ToString(), pqh.GetStringValueForPosting(currentTime));
            // Every attribute anywhere in the tree is passed through the quote-replacing helper
            // first. Old and new values can contain quote characters, and the serialized XML is
            // then wrapped in single quotes as one SQL literal.
            foreach (XAttribute attribute in editHistory.DescendantsAndSelf().Attributes())
                attribute.Value = pqh.ReplaceSingleQuoteToDoubleQuoteInAString(attribute.Value);
            dict.Add(FColumnNames.EditedData.ToString(), "'" + editHistory.ToString() + "'");

            return pqh.PrepareInsertQuery(FTables.FVoucherEdit.ToString(), dict);

        }
        /// <summary>
        /// Collects a HeaderData element per table whose values change in this edit. It is null
        /// until FPrepareUpdateQuery creates it.
        /// </summary>
        XElement headeXEle;
        /// <summary>
        /// Collects a BodyData element per inserted, updated or deleted row, and per stock or
        /// other-table posting. It is null until FPrepareUpdateQuery creates it.
        /// </summary>
        XElement bodyXEle;
        /// <summary>
        /// Wraps the collected header and body logs under one VoucherEdit root, leaving out either
        /// one when it is empty. A history row is inserted even when nothing changed; the XML is
        /// then just an empty VoucherEdit element.
        /// </summary>
        private string InsertionOfVoucherEditHistory(FusilMenuItemData fmData, long transId, FTransDynamicData headerData)
        {
            XElement editHistory = new XElement("VoucherEdit");
            if (headeXEle.HasElements)
                editHistory.Add(headeXEle);
            if (bodyXEle.HasElements)
                editHistory.Add(bodyXEle);
            return InsertIntoFVoucherEdit(editHistory, fmData, transId, headerData);
        }

        /// <summary>
        /// Receives the pending id put out by the pending query helpers in FPrepareUpdateQuery.
        /// </summary>
        private long _pendingId;
        #region OtherTablesPosting
        /// <summary>
        /// Builds statements for extra tables set up per screen section. The header section comes
        /// first, then the body. A null or empty list gives an empty string.
        /// </summary>
        private string UpdateOtherTablesPostingsQueryPreparation(FTransFeaturesData configData, long transId,
                                                        FTransDynamicData headerData,
                                                        List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder build = new StringBuilder();
            if (screenFunctionalityList != null && screenFunctionalityList.Count > 0)
            {
                build.AppendLine(OtherTablesHeaderQueryPreparation(transId, configData, screenFunctionalityList));
                build.AppendLine(OtherTablesBodyQueryPreparation(transId, configData, screenFunctionalityList));
            }
            return build.ToString();
        }
        /// <summary>
        /// Handles entries whose address starts with "H" and that have other-table postings. Each
        /// posting with a table name and at least one column becomes one update keyed by TransId.
        /// Header data is passed as both header and row source, so all values come from the header.
        /// </summary>
        private string OtherTablesHeaderQueryPreparation(long transId, FTransFeaturesData configData,
                                                        List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder build = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenFunctionalitHReceiptList =
                screenFunctionalityList.Where(x => x.address.StartsWith("H") &&
                                           x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
            if (screenFunctionalitHReceiptList != null && screenFunctionalitHReceiptList.Count() > 0)
            {
                for (int i = 0; i < screenFunctionalitHReceiptList.Count(); i++)
                {
                    if (screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        for (int k = 0; k < screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList.Count(); k++)
                        {
                            // A posting without a table name, or with no columns, produces no
                            // statement and no history.
                            if (!string.IsNullOrEmpty(screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName)
                                && screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableColumnsList.Count > 0)
                            {
                                List<FOtherTablesColsList> TableColumnsList = screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableColumnsList;
                                if (TableColumnsList != null && TableColumnsList.Count > 0)
                                    build.AppendLine(PrepareUpdateQuery(TableColumnsList, transId, configData._headerData, configData._headerData,
                                                 screenFunctionalitHReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName,0));
                            }
                        }
                    }
                }
            }
            return build.ToString();
        }
        /// <summary>
        /// Handles entries whose address starts with "B". It resolves each entry's BFD and visits
        /// every grid row for every posting. Rows with a positive RNo become updates. Other rows
        /// become inserts numbered through GetMaxRNoForDevExpBody, and dynamicrno carries the last
        /// number given out into the next call.
        /// </summary>
        private string OtherTablesBodyQueryPreparation(long transId, FTransFeaturesData configData,
                                                        List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            StringBuilder build = new StringBuilder();
            List<ScreenLevelFunctionalityData> screenFunctionalitBReceiptList =
                screenFunctionalityList.Where(x => x.address.StartsWith("B") &&
                                           x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
            if (screenFunctionalitBReceiptList != null && screenFunctionalitBReceiptList.Count() > 0)
            {
                for (int i = 0; i < screenFunctionalitBReceiptList.Count(); i++)
                {
                    BFD bfd = _fdh.GetBFD(screenFunctionalitBReceiptList[i].address, configData);
                    if (screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        // A body with no rows produces no statements for any of that entry's
                        // postings, including deletes.
                        Int32 rows = _fdh.GetRowsCountOfBody(bfd);
                        if (rows > 0)
                        {
                            for (int k = 0; k < screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList.Count(); k++)
                            {
                                // Reset for each posting, so each table's numbering of new rows
                                // starts from its own first call.
                                Int32 dynamicrno = 0;
                                for (int r = 0; r < rows; r++)
                                {
                                    List<FOtherTablesColsList> TableColumnsList = screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableColumnsList;
                                    // Row data is read through FIDevExpHelper, and rows it returns
                                    // as null are skipped.
                                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, r);
                                    if (rowData != null)
                                    {
                                        if (!string.IsNullOrEmpty(screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName)
                                            && screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableColumnsList.Count > 0)
                                        {
                                            Int32 rno = rowData.GetIntTValue(FColumnNames.RNo.ToString());
                                            if (rno > 0)
                                            {
                                                if (TableColumnsList != null && TableColumnsList.Count > 0)
                                                    build.AppendLine(PrepareUpdateQueryForBody(bfd.address, TableColumnsList, transId, rowData, configData._headerData,
                                                         screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName, rno));
                                            }
                                            else
                                            {
                                                dynamicrno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, dynamicrno);
                                                build.AppendLine(PrepareBodyQuery(bfd.address, TableColumnsList, transId, rowData, configData._headerData,
                                                         screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName, dynamicrno));
                                            }
                                        }
                                    }
                                    build.AppendLine(DeleteQueryPreparationForDeleteRows(screenFunctionalitBReceiptList[i]._screenLevelOtherTablesPostingsList[k].TableName, bfd, transId));
                                }
                            }
                        }
                    }
                }
            }
            return build.ToString();
        }
        /// <summary>
        /// Builds an insert for one body row of an other-table posting. The column dictionary comes
        /// from GetFStockLedgerQueryDict, which also logs the row as an Insert.
        /// </summary>
        public string PrepareBodyQuery(string tabName, List<FOtherTablesColsList> TableColumnsList, long transId,
                                       FTransDynamicData headerData, FTransDynamicData rowData, string tableName, Int32 rno)
        {
            Dictionary<string, object> dict = GetFStockLedgerQueryDict(TableColumnsList, transId, rowData, rno,
                                                                        headerData, tableName, tabName);
            return _pqh.PrepareInsertQuery(tableName, dict);
        }
        /// <summary>
        /// Fills one column dictionary in the order the columns are listed. A TransId column gets
        /// transId. An RNo column, or a column whose Value is "RNo", gets rno. Any other column
        /// looks up its Value key in the header data first, then in the row data. If the key is
        /// found in neither, the Value text itself is stored. A key that is found but holds a null
        /// TValue leaves the column out.
        /// </summary>
        private Dictionary<string, object> GetFStockLedgerQueryDict(List<FOtherTablesColsList> TableColumnsList, long transId,
                                                                        FTransDynamicData rowData, Int32 rno,
                                                                        FTransDynamicData headerData, string tableName, string tabName)
        {
            // The element is tagged as an Insert even when the caller is building a stock ledger
            // update. It is added to bodyXEle only if at least one looked-up value was logged.
            XElement xelement = new XElement("BodyData",
                                                new XAttribute("TableName", tableName),
                                                new XAttribute("RNo", rno),
                                                new XAttribute("Type", "Insert"),
                                                new XAttribute("TabName", tabName));


            Dictionary<string, object> dict = new Dictionary<string, object>();
            for (int i = 0; i < TableColumnsList.Count(); i++)
            {
                if (TableColumnsList[i].ColumnName.Equals(FColumnNames.TransId.ToString()))
                {
                    dict.Add(FColumnNames.TransId.ToString(), transId);
                }
                else if (TableColumnsList[i].ColumnName.Equals(FColumnNames.RNo.ToString()))
                {
                    dict.Add(FColumnNames.RNo.ToString(), rno);
                }
                else
                {
                    if (TableColumnsList[i].Value.Equals(FColumnNames.RNo.ToString()))
                    {
                        dict.Add(TableColumnsList[i].ColumnName, rno);
                    }
                    else
                    {
                        // The header is checked first, so a key present in both header and row
                        // data always takes the header value.
                        FTransValuesData fValueData = headerData.GetValue(TableColumnsList[i].Value);
                        if (fValueData == null)
                            fValueData = rowData.GetValue(TableColumnsList[i].Value);
                        if (fValueData != null && fValueData.TValue != null)
                        {
                            // For example, a column Amount with Value "Amt", where the row holds
                            // Amt = 250 and the header has no Amt, is stored as the converted 250
                            // and logged with its old and new values.
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                            dict.Add(TableColumnsList[i].ColumnName, value);
                            xelement.Add(GetUpdateColsXEle(TableColumnsList[i].ColumnName, TableColumnsList[i].ColumnName, TableColumnsList[i].DataType, TableColumnsList[i].ColumnName, fValueData.TEditValue, fValueData.TValue));//Updation
                        }

                        // A Value that matches no data key is taken as a constant and written as
                        // given. An empty Value adds nothing.
                        if (fValueData == null)
                        {
                            if (!string.IsNullOrEmpty(TableColumnsList[i].Value))
                                dict.Add(TableColumnsList[i].ColumnName, TableColumnsList[i].Value);
                        }

                    }
                }
            }
            if (dict.Count > 0)
            {
                if (xelement.HasElements)
                    bodyXEle.Add(xelement);
            }
            return dict;
        }
        /// <summary>
        /// Builds an update keyed by TransId for one header-level posting table. Only columns whose
        /// TValue differs from the original TEditValue are included, each with a HeaderData log
        /// entry. The rno parameter is not part of the statement.
        /// </summary>
        private string PrepareUpdateQuery(List<FOtherTablesColsList> TableColumnsList, long transId,
                                       FTransDynamicData headerData, FTransDynamicData rowData, string tableName, Int32 rno)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            XElement xelement = new XElement("HeaderData",
                                                new XAttribute("TableName", tableName));
            for (int i = 0; i < TableColumnsList.Count(); i++)
            {
                FTransValuesData fValueData = headerData.GetValue(TableColumnsList[i].Value);
                if (fValueData == null)
                    fValueData = rowData.GetValue(TableColumnsList[i].Value);
                // Both TValue and TEditValue are objects, so != compares object references and
                // does not unbox them to compare the values.
                if (fValueData != null && fValueData.TValue != null && fValueData.TValue != fValueData.TEditValue)
                {
                    object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                    {
                        // A table listing the same ColumnName twice would throw here.
                        // FPrepareUpdateQuery would catch that and return an empty script.
                        dict.Add(TableColumnsList[i].ColumnName, value);
                        xelement.Add(GetUpdateColsXEle(TableColumnsList[i].Value, TableColumnsList[i].Value, TableColumnsList[i].DataType,
                                                                      TableColumnsList[i].ColumnName, fValueData.TEditValue, fValueData.TValue));//Updation
                    }
                }
            }
            if (dict.Count > 0)
            {
                if (xelement.HasElements)
                    headeXEle.Add(xelement);
            }
            return _pqh.PrepareUpdateQuery(tableName, dict, " Where TransId = " + transId);
        }
        /// <summary>
        /// Builds a row-level update for a body posting. For FStockLedger (case-insensitive name),
        /// it collects every mapped value, takes PRNo, CRNo, quantities, TabId, BinId and BarcodeId
        /// (each 0 when missing), and hands them to the stock ledger query builder. Any other table
        /// gets an update of changed columns only, keyed by TransId and RNo.
        /// </summary>
        private string PrepareUpdateQueryForBody(string tabName, List<FOtherTablesColsList> TableColumnsList, long transId,
                                       FTransDynamicData headerData, FTransDynamicData rowData, string tableName, int rno)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            XElement xelement = new XElement("BodyData",
                                                new XAttribute("TableName", tableName),
                                                new XAttribute("RNo", rno),
                                                new XAttribute("Type", "Update"),
                                                new XAttribute("TabName", tabName));

            // Both names are lower-cased first, so "fstockledger" and "FStockLedger" both take the
            // stock ledger path.
            if (tableName.ToLower().ToString().Equals(FTables.FStockLedger.ToString().ToLower().ToString()))
            {
                dict = GetFStockLedgerQueryDict(TableColumnsList, transId, rowData, rno, headerData,
                                                                    tableName, tabName);
                Int32 prno = 0;
                if (dict.ContainsKey(FColumnNames.PRNo.ToString()))
                    prno = Convert.ToInt32(dict[FColumnNames.PRNo.ToString()]);
                Int32 crno = 0;
                if (dict.ContainsKey(FColumnNames.CRNo.ToString()))
                    crno = Convert.ToInt32(dict[FColumnNames.CRNo.ToString()]);
                decimal inputQty = 0;
                if (dict.ContainsKey(FColumnNames.InputQty.ToString()))
                    inputQty = Convert.ToDecimal(dict[FColumnNames.InputQty.ToString()]);
                decimal outputQty = 0;
                if (dict.ContainsKey(FColumnNames.OutputQty.ToString()))
                    outputQty = Convert.ToDecimal(dict[FColumnNames.OutputQty.ToString()]);

                Int32 tabId = 0;
                if (dict.ContainsKey(FColumnNames.TabId.ToString()))
                    tabId = Convert.ToInt32(dict[FColumnNames.TabId.ToString()]);

                Int64 binId = 0;
                if (dict.ContainsKey(FColumnNames.BinId.ToString()))
                    binId = Convert.ToInt64(dict[FColumnNames.BinId.ToString()]);

                Int64 barcodeId = 0;
                if (dict.ContainsKey(FColumnNames.BarcodeId.ToString()))
                    barcodeId = Convert.ToInt64(dict[FColumnNames.BarcodeId.ToString()]);

                // A row whose input and output quantities are both 0 produces no statement and
                // falls through to the empty return. For example, InputQty 0 with OutputQty 5
                // still produces an update.
                if (inputQty != 0 || outputQty != 0)
                {
                    FIAccountingStockLederQuery stockLedger = new FIAccountingStockLederQuery();
                    // binId is passed for both bin arguments of the stock ledger update.
                    return stockLedger.PrepareStockLedgerUpdateQuery(transId, rno, prno, crno, barcodeId, inputQty,
                                                  outputQty, tabId, binId, binId);
                }
            }
            else
            {
                for (int i = 0; i < TableColumnsList.Count(); i++)
                {
                    FTransValuesData fValueData = headerData.GetValue(TableColumnsList[i].Value);
                    if (fValueData == null)
                        fValueData = rowData.GetValue(TableColumnsList[i].Value);
                    // As in PrepareUpdateQuery, only values that differ by reference from their
                    // originals are written.
                    if (fValueData != null && fValueData.TValue != null && fValueData.TValue != fValueData.TEditValue)
                    {
                        object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                        {
                            dict.Add(TableColumnsList[i].ColumnName, value);
                            xelement.Add(GetUpdateColsXEle(TableColumnsList[i].Value, TableColumnsList[i].Value, TableColumnsList[i].DataType,
                                                                          TableColumnsList[i].ColumnName, fValueData.TEditValue, fValueData.TValue));//Updation

                        }
                    }
                }
                if (dict.Count > 0)
                {
                    if (xelement.HasElements)
                        bodyXEle.Add(xelement);
                }
                return _pqh.PrepareUpdateQuery(tableName, dict, " Where TransId = " + transId + " and RNo = " + rno);
            }
            // Reached only on the stock ledger path when both quantities are 0.
            return string.Empty;
        }
        #endregion

        #region Header


        /// <summary>
        /// Builds one update per table that header columns map to, keyed by TransId. It adds a
        /// HeaderData log per table with changes, so it needs FPrepareUpdateQuery to have created
        /// headeXEle first. It also runs for nested button forms, with their own configuration.
        /// </summary>
        public string HeaderQueryPreparation(FTransFeaturesData configData, long transId)
        {
            StringBuilder build = new StringBuilder();
            string[] tablesList = _tvh.GetTablesList(null, configData.HeaderColsList);
            if (tablesList != null && tablesList.Count() > 0)
            {
                for (int i = 0; i < tablesList.Count(); i++)
                {
                    build.AppendLine(HeaderQueryPreparation(configData, tablesList[i], transId));
                }

            }

            return build.ToString();
        }
        /// <summary>
        /// Builds the header update for one table in two passes. The first pass takes the table's
        /// own columns whose value changed. The second takes linked columns mapped to this table
        /// from any header column, and these are added whether or not they changed, unless the
        /// first pass already wrote that table column.
        /// </summary>
        private string HeaderQueryPreparation(FTransFeaturesData configData, string tableName, long transId)
        {
            List<TransColumnPropertiesData> hColsList = configData.HeaderColsList.Where(x => x.TableName.Equals(tableName)).ToList();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (hColsList != null && hColsList.Count > 0)
            {
                XElement xelement = new XElement("HeaderData",
                                                new XAttribute("TableName", tableName));

                for (int i = 0; i < hColsList.Count(); i++)
                {
                    if (!string.IsNullOrEmpty(hColsList[i].TableName)
                                    && !string.IsNullOrEmpty(hColsList[i].TableColumnName))
                    {
                        FTransValuesData fValueData = configData._headerData.GetValue(hColsList[i].ColumnName);
                        // Only changed, non-null values are written. A header that is unchanged
                        // gives an empty dictionary for this table.
                        if (fValueData != null && fValueData.TValue != null && fValueData.TValue != fValueData.TEditValue)
                        {
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);

                            dict.Add(hColsList[i].TableColumnName, value);
                            xelement.Add(GetUpdateColsXEle(hColsList[i], fValueData.TEditValue, fValueData.TValue));//Updation

                        }
                    }
                }
                List<TransColumnPropertiesData> hOtherTabColsList = configData.HeaderColsList.Where(x => x.LinkedColumnsList != null &&
                                        x.LinkedColumnsList.Count > 0).ToList();
                if (hOtherTabColsList != null && hOtherTabColsList.Count() > 0)
                {
                    List<TransColumnPropertiesData> requiredList = new List<TransColumnPropertiesData>();
                    for (int i = 0; i < hOtherTabColsList.Count; i++)
                    {
                        // Linked columns are gathered from every header column that has them, not
                        // only from columns on this table; here they are filtered to this table.
                        requiredList.AddRange(hOtherTabColsList[i].LinkedColumnsList.Where(x => x.TableName.Equals(tableName)));
                    }
                    if (requiredList != null && requiredList.Count() > 0)
                    {

                        for (int i = 0; i < requiredList.Count(); i++)
                        {
                            if (!string.IsNullOrEmpty(requiredList[i].TableName)
                                    && !string.IsNullOrEmpty(requiredList[i].TableColumnName))
                            {
                                FTransValuesData fValueData = configData._headerData.GetValue(requiredList[i].ColumnName);
                                if (fValueData != null && fValueData.TValue != null)
                                {
                                    object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                                    // The ContainsKey check means a changed value from the first
                                    // pass wins over a linked column that writes the same table
                                    // column.
                                    if (!dict.ContainsKey(requiredList[i].TableColumnName))
                                    {
                                        dict.Add(requiredList[i].TableColumnName, value);
                                        xelement.Add(GetUpdateColsXEle(requiredList[i], fValueData.TEditValue, fValueData.TValue));//Updation
                                    }
                                }
                            }
                        }
                    }
                }
                if (xelement.HasElements)
                    headeXEle.Add(xelement);
            }



            return _pqh.PrepareUpdateQuery(tableName, dict, " Where TransId = " + transId);
        }
        /// <summary>
        /// Logs a header or body column using its configured name, caption, data type and table
        /// column name.
        /// </summary>
        private XElement GetUpdateColsXEle(TransColumnPropertiesData colData, object oldValue, object newValue)
        {
            return GetUpdateColsXEle(colData.ColumnName, colData.Caption, colData.DataType, colData.TableColumnName, oldValue, newValue);
        }
        /// <summary>
        /// Builds one Columns log entry. CommonMstData values are logged by their Id, null becomes
        /// an empty string, and any other value is logged with ToString. For example, an old value
        /// of null and a new CommonMstData with Id 7 give OldValue "" and NewValue "7".
        /// </summary>
        private XElement GetUpdateColsXEle(string colName, string caption, string dataType, string tableColName,
            object oldValue, object newValue)
        {
            string ov = string.Empty;
            if (oldValue != null)
            {
                if (oldValue is CommonMstData)
                {
                    CommonMstData cmd = oldValue as CommonMstData;
                    ov = cmd.Id.ToString();
                }
                else
                {
                    ov = oldValue.ToString();
                }
            }

            string nv = string.Empty;
            if (newValue != null)
            {
                if (newValue is CommonMstData)
                {
                    CommonMstData cmd = newValue as CommonMstData;
                    nv = cmd.Id.ToString();
                }
                else
                {
                    nv = newValue.ToString();
                }
            }
            XElement xelement = new XElement("Columns",
                                            new XAttribute("ColumnName", colName),
                                            new XAttribute("Caption", caption),
                                            new XAttribute("DataType", dataType),
                                            new XAttribute("TableColumnName", tableColName),
                                            new XAttribute("OldValue", ov),
                                            new XAttribute("NewValue", nv));
            return xelement;
        }
        #endregion

        #region Body(DataGrids)
        /// <summary>
        /// Builds statements for every body grid. Standard grids read dgBody._bodyDataSource
        /// directly; DevExpress grids go through DevExpressGridBodyQueryPreparation. For each
        /// mapped table, rows that pass KeyCondition become updates (positive RNo) or numbered
        /// inserts, and deleted rows then become deletes.
        /// </summary>
        public string BodyQueryPreparation(FTransFeaturesData configData, long transId)
        {

            StringBuilder build = new StringBuilder();
            foreach (BFD bfd in configData.BfdList)
            {
                if (!bfd.DevExpGrid)
                {
                    string[] tablesList = _tvh.GetTablesList(null, bfd.bodyColsList);
                    if (tablesList != null)
                    {
                        for (int i = 0; i < tablesList.Count(); i++)
                        {
                            // New-row numbering starts again for each table, so the new rows of
                            // one grid get the same sequence in every table it writes to.
                            Int32 bRno = 0;
                            // Rows are counted by _fdh but read by index from
                            // dgBody._bodyDataSource, so that collection must hold at least this
                            // many rows.
                            Int32 rows = _fdh.GetRowsCountOfBody(bfd);
                            if (rows > 0)
                            {
                                for (int k = 0; k < rows; k++)
                                {
                                    // Rows that fail the grid's key condition are skipped
                                    // entirely: no update, no insert, no log.
                                    if (new FusilQueryHelper().KeyCondition(bfd.Key, bfd.dgBody._bodyDataSource[k]))
                                    {
                                        Int32 rno = bfd.dgBody._bodyDataSource[k].GetIntTValue(FColumnNames.RNo.ToString());
                                        if (rno > 0)
                                        {
                                            build.AppendLine(RowWisePrepareUpdateQuery(transId, bfd.bodyColsList, bfd.dgBody._bodyDataSource[k], tablesList[i]));

                                        }
                                        else
                                        {
                                            bRno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, bRno);
                                            build.AppendLine(PrepareInsertQueryForNewRow(transId, bfd.bodyColsList, bRno, bfd.dgBody._bodyDataSource[k], tablesList[i]));
                                        }
                                    }
                                }
                            }
                            // Deletes are added once per table, after all the rows, whether or not
                            // the grid currently has rows.
                            build.AppendLine(DeleteQueryPreparationForDeleteRows(tablesList[i], bfd, transId));
                        }
                    }
                }
                else
                {
                    build.AppendLine(DevExpressGridBodyQueryPreparation(bfd, transId));
                }
            }
            return build.ToString();
        }

        /// <summary>
        /// Same flow as BodyQueryPreparation, for a button sub-form opened from a body row.
        /// bodyrno, the parent row's position, is passed to the row builders of standard grids.
        /// DevExpress grids use the regular body builder, so they do not receive bodyrno.
        /// </summary>
        public string BodyButtonQueryPreparation(FTransFeaturesData configData, long transId, int bodyrno)
        {
            StringBuilder build = new StringBuilder();
            foreach (BFD bfd in configData.BfdList)
            {
                if (!bfd.DevExpGrid)
                {
                    string[] tablesList = _tvh.GetTablesList(null, bfd.bodyColsList);
                    if (tablesList != null)
                    {
                        for (int i = 0; i < tablesList.Count(); i++)
                        {
                            Int32 bRno = 0;
                            Int32 rows = _fdh.GetRowsCountOfBody(bfd);
                            if (rows > 0)
                            {
                                for (int k = 0; k < rows; k++)
                                {
                                    if (new FusilQueryHelper().KeyCondition(bfd.Key, bfd.dgBody._bodyDataSource[k]))
                                    {
                                        Int32 rno = bfd.dgBody._bodyDataSource[k].GetIntTValue(FColumnNames.RNo.ToString());
                                        if (rno > 0)
                                        {
                                            build.AppendLine(RowWiseBodyButtonPrepareUpdateQuery(transId, bfd.bodyColsList, bodyrno, rno, bfd.dgBody._bodyDataSource[k], tablesList[i]));

                                        }
                                        else
                                        {
                                            bRno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, bRno);
                                            build.AppendLine(PrepareBodyButtonInsertQueryForNewRow(transId, bfd.bodyColsList, bodyrno, bRno, bfd.dgBody._bodyDataSource[k], tablesList[i]));
                                        }
                                    }
                                }
                            }
                            build.AppendLine(DeleteQueryPreparationForDeleteRows(tablesList[i], bfd, transId));
                        }
                    }
                }
                else
                {
                    build.AppendLine(DevExpressGridBodyQueryPreparation(bfd, transId));
                }
            }
            return build.ToString();
        }



        /// <summary>
        /// DevExpress version of the body pass. Rows are fetched through FIDevExpHelper by index,
        /// rows returned as null are skipped, and otherwise the update, insert and delete rules of
        /// the standard grid apply.
        /// </summary>
        private string DevExpressGridBodyQueryPreparation(BFD bfd, long transId)
        {
            StringBuilder build = new StringBuilder();
            string[] tablesList = _tvh.GetTablesList(null, bfd.bodyColsList);
            if (tablesList != null)
            {
                for (int i = 0; i < tablesList.Count(); i++)
                {
                    Int32 bRno = 0;
                    Int32 rows = _fdh.GetRowsCountOfBody(bfd);
                    if (rows > 0)
                    {
                        for (int k = 0; k < rows; k++)
                        {
                            FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, k);
                            if (rowData != null)
                            {
                                if (new FusilQueryHelper().KeyCondition(bfd.Key, rowData))
                                {
                                    Int32 rno = rowData.GetIntTValue(FColumnNames.RNo.ToString());
                                    if (rno > 0)
                                    {
                                        build.AppendLine(RowWisePrepareUpdateQuery(transId, bfd.bodyColsList, rowData, tablesList[i]));
                                    }
                                    else
                                    {
                                        bRno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, bRno);
                                        build.AppendLine(PrepareInsertQueryForNewRow(transId, bfd.bodyColsList, bRno, rowData, tablesList[i]));
                                    }
                                }
                            }
                        }
                    }
                    build.AppendLine(DeleteQueryPreparationForDeleteRows(tablesList[i], bfd, transId));
                }
            }

            return build.ToString();
        }

        /// <summary>
        /// Turns each row in the grid's deleted list into a delete by TransId and RNo, and logs it
        /// as a Delete BodyData element. The log holds the row's last and original values for this
        /// table's columns. A null deleted list gives an empty string.
        /// </summary>
        private string DeleteQueryPreparationForDeleteRows(string tableName, BFD bfd, long transId)
        {
            StringBuilder build = new StringBuilder();
            List<FTransDynamicData> deletedRowsList = new FIDevExpHelper().GetDeletedRowsList(bfd);
            if (deletedRowsList != null)
            {
                for (int j = 0; j < deletedRowsList.Count(); j++)
                {
                    Int32 delRno = deletedRowsList[j].GetIntTValue(FColumnNames.RNo.ToString());
                    build.AppendLine("Delete from " + tableName + " where TransId = " + transId + "And RNo =" + delRno + "");

                    XElement xelement = new XElement("BodyData",
                                               new XAttribute("TableName", tableName),
                                               new XAttribute("RNo", delRno),
                                               new XAttribute("Type", "Delete"),
                                               new XAttribute("TabName", bfd.address));
                    // The deleted row's values are logged only for columns mapped to this table,
                    // so each table's delete log lists only its own columns.
                    List<TransColumnPropertiesData> bodyRequiredCols = bfd.bodyColsList.Where(x => x.TableName.Equals(tableName)).ToList();
                    if (bodyRequiredCols.Count > 0)
                    {
                        for (int k = 0; k < bodyRequiredCols.Count; k++)
                        {
                            if (!string.IsNullOrEmpty(bodyRequiredCols[k].TableName)
                                && !string.IsNullOrEmpty(bodyRequiredCols[k].TableColumnName))
                            {
                                FTransValuesData fValueData = deletedRowsList[j].GetValue(bodyRequiredCols[k].ColumnName);
                                object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);

                                xelement.Add(GetUpdateColsXEle(bodyRequiredCols[k], fValueData.TEditValue, fValueData.TValue));//Updation

                            }
                        }
                    }
                    if (xelement.HasElements)
                        bodyXEle.Add(xelement);
                }
            }

            return build.ToString();
        }

        /// <summary>
        /// Returns one more than the highest RNo found among the current and deleted rows. Current
        /// max 4 and deleted max 6 give 7; current 5 and deleted 2 give 6; equal values of 3 give
        /// 4. An empty body source makes Max throw.
        /// </summary>
        private int GetMaxRNo(BFD bfd)
        {
            Int32 dRno = 0;
            ObservableCollection<FTransDynamicData> bodyDataSource = new FIDevExpHelper().GetBodyDataSource(bfd);
            int maximumRno = bodyDataSource.Select(x => x.GetIntTValue(FColumnNames.RNo.ToString())).Max();

            List<FTransDynamicData> deletedRowsList = new FIDevExpHelper().GetDeletedRowsList(bfd);
            if (deletedRowsList != null && deletedRowsList.Count() > 0)
            {
                dRno = deletedRowsList.Select(x => x.GetIntTValue(FColumnNames.RNo.ToString())).Max();
            }

            if (dRno < maximumRno)
                return ++maximumRno;
            else
                return ++dRno;
        }
        /// <summary>
        /// Updates one existing row for one table, keyed by TransId and RNo. A column is written
        /// only when both its original and new values are present and differ, so a column that was
        /// null before is not written. TabName comes from the first mapped column's Address.
        /// </summary>
        private string RowWisePrepareUpdateQuery(long transId, List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<TransColumnPropertiesData> requiredCols = colsList.Where(x => x.TableName.Equals(tableName)).ToList();
            if (requiredCols.Count > 0)
            {
                Int32 rno = rowData.GetIntTValue(FColumnNames.RNo.ToString());
                XElement xelement = new XElement("BodyData",
                                                                  new XAttribute("TableName", tableName),
                                                                  new XAttribute("RNo", rno),
                                                                  new XAttribute("Type", "Update"),
                                                                  new XAttribute("TabName", requiredCols[0].Address));
                for (int i = 0; i < requiredCols.Count; i++)
                {
                    if (!string.IsNullOrEmpty(requiredCols[i].TableName)
                        && !string.IsNullOrEmpty(requiredCols[i].TableColumnName))
                    {
                        FTransValuesData fValueData = rowData.GetValue(requiredCols[i].ColumnName);
                        if (fValueData != null && fValueData.TValue != null && fValueData.TEditValue != null && fValueData.TValue != fValueData.TEditValue)
                        {
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                            dict.Add(requiredCols[i].TableColumnName, value);
                            xelement.Add(GetUpdateColsXEle(requiredCols[i], fValueData.TEditValue, fValueData.TValue));//Updation
                        }

                    }
                }
                if (xelement.HasElements)
                    bodyXEle.Add(xelement);
            }
            return _pqh.PrepareUpdateQuery(tableName, dict, " Where TransId =" + transId + " And RNo =" + rowData.GetIntTValue(FColumnNames.RNo.ToString()));
        }
        /// <summary>
        /// Inserts one new row with the given RNo. TransId and RNo are added first, so a mapped
        /// column with either name cannot replace them. Every non-null value is written and logged,
        /// changed or not.
        /// </summary>
        private string PrepareInsertQueryForNewRow(long transId, List<TransColumnPropertiesData> colsList, int rno, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<TransColumnPropertiesData> requiredCols = colsList.Where(x => x.TableName.Equals(tableName)).ToList();
            if (requiredCols.Count > 0)
            {
                dict.Add(FColumnNames.TransId.ToString(), transId);
                dict.Add(FColumnNames.RNo.ToString(), rno);
                XElement xelement = new XElement("BodyData",
                                               new XAttribute("TableName", tableName),
                                               new XAttribute("RNo", rno),
                                               new XAttribute("Type", "Insert"),
                                               new XAttribute("TabName", requiredCols[0].Address));
                for (int i = 0; i < requiredCols.Count; i++)
                {
                    if (!string.IsNullOrEmpty(requiredCols[i].TableName)
                        && !string.IsNullOrEmpty(requiredCols[i].TableColumnName))
                    {
                        FTransValuesData fValueData = rowData.GetValue(requiredCols[i].ColumnName);
                        if (fValueData != null && fValueData.TValue != null)
                        {
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                            if (!dict.ContainsKey(requiredCols[i].TableColumnName))
                                dict.Add(requiredCols[i].TableColumnName, value);
                            xelement.Add(GetUpdateColsXEle(requiredCols[i], fValueData.TEditValue, fValueData.TValue));
                        }
                    }
                }
                if (xelement.HasElements)
                    bodyXEle.Add(xelement);
            }
            return _pqh.PrepareInsertQuery(tableName, dict);
        }


        /// <summary>
        /// Body-button version of the row update. The log carries both an RNo and a PRNo attribute,
        /// and the WHERE clause matches the rno parameter.
        /// </summary>
        private string RowWiseBodyButtonPrepareUpdateQuery(long transId, List<TransColumnPropertiesData> colsList, int rno, int prno, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<TransColumnPropertiesData> requiredCols = colsList.Where(x => x.TableName.Equals(tableName)).ToList();
            if (requiredCols.Count > 0)
            {
                XElement xelement = new XElement("BodyData",
                                                                  new XAttribute("TableName", tableName),
                                                                  new XAttribute("RNo", rno),
                                                                  new XAttribute("PRNo", prno),
                                                                  new XAttribute("Type", "Update"),
                                                                  new XAttribute("TabName", requiredCols[0].Address));
                for (int i = 0; i < requiredCols.Count; i++)
                {
                    if (!string.IsNullOrEmpty(requiredCols[i].TableName)
                        && !string.IsNullOrEmpty(requiredCols[i].TableColumnName))
                    {
                        FTransValuesData fValueData = rowData.GetValue(requiredCols[i].ColumnName);
                        if (fValueData != null && fValueData.TValue != null && fValueData.TEditValue != null && fValueData.TValue != fValueData.TEditValue)
                        {
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                            dict.Add(requiredCols[i].TableColumnName, value);
                            xelement.Add(GetUpdateColsXEle(requiredCols[i], fValueData.TEditValue, fValueData.TValue));//Updation
                        }

                    }
                }
                if (xelement.HasElements)
                    bodyXEle.Add(xelement);
            }
            return _pqh.PrepareUpdateQuery(tableName, dict, " Where TransId =" + transId + " And RNo =" + rno);
        }
        /// <summary>
        /// Body-button version of the new-row insert, seeding TransId, RNo and PRNo before the
        /// mapped columns. Both numbers are recorded in the Insert log entry.
        /// </summary>
        private string PrepareBodyButtonInsertQueryForNewRow(long transId, List<TransColumnPropertiesData> colsList, int rno, int prno, FTransDynamicData rowData, string tableName)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            List<TransColumnPropertiesData> requiredCols = colsList.Where(x => x.TableName.Equals(tableName)).ToList();
            if (requiredCols.Count > 0)
            {
                dict.Add(FColumnNames.TransId.ToString(), transId);
                dict.Add(FColumnNames.RNo.ToString(), rno);
                dict.Add(FColumnNames.PRNo.ToString(), prno);
                XElement xelement = new XElement("BodyData",
                                               new XAttribute("TableName", tableName),
                                               new XAttribute("RNo", rno),
                                               new XAttribute("PRNo", prno),
                                               new XAttribute("Type", "Insert"),
                                               new XAttribute("TabName", requiredCols[0].Address));
                for (int i = 0; i < requiredCols.Count; i++)
                {
                    if (!string.IsNullOrEmpty(requiredCols[i].TableName)
                        && !string.IsNullOrEmpty(requiredCols[i].TableColumnName))
                    {
                        FTransValuesData fValueData = rowData.GetValue(requiredCols[i].ColumnName);
                        if (fValueData != null && fValueData.TValue != null)
                        {
                            object value = _gvd.GetValueForPosting(fValueData.DataType, fValueData.TValue);
                            if (!dict.ContainsKey(requiredCols[i].TableColumnName))
                                dict.Add(requiredCols[i].TableColumnName, value);
                            xelement.Add(GetUpdateColsXEle(requiredCols[i], fValueData.TEditValue, fValueData.TValue));
                        }
                    }
                }
                if (xelement.HasElements)
                    bodyXEle.Add(xelement);
            }
            return _pqh.PrepareInsertQuery(tableName, dict);
        }

        #endregion

        #region Buttons
        /// <summary>
        /// Builds statements for sub-forms kept inside cell values. Header columns of type
        /// ObservableCollection with an OtherTabId get stock ledger, header and body statements
        /// from their nested FTransFeaturesData, plus setoff and ledger when the edit is
        /// unrestricted. Matching columns in body tab B1 go through BodyButtonQueryPreparation once
        /// per row.
        /// </summary>
        public string ButtonsQueryPreparation(FTransFeaturesData configData, long transId, FTransDynamicData headerData, FusilMenuItemData fmData)
        {
            StringBuilder build = new StringBuilder();
            // Body-level buttons are searched only in tab B1; other body tabs are not scanned.
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), configData);
            List<TransColumnPropertiesData> hList = configData.HeaderColsList.Where(x => x.DataType.Equals(TalleTor.LandevelEnums.FDataTypes.ObservableCollection.ToString())
                                                                && x.OtherTabId > 0).ToList();
            List<TransColumnPropertiesData> bList = bfd.bodyColsList.Where(x => x.DataType.Equals(TalleTor.LandevelEnums.FDataTypes.ObservableCollection.ToString())
                                                               && x.OtherTabId > 0).ToList();
            if (hList != null && hList.Count() > 0)
            {
                for (int i = 0; i < hList.Count(); i++)
                {
                    // Cells whose value is null or not an FTransFeaturesData are skipped, so a
                    // button that was never opened produces nothing.
                    if (configData._headerData.GetTValue(hList[i].ColumnName) != null
                        && configData._headerData.GetTValue(hList[i].ColumnName) is FTransFeaturesData)
                    {
                        FTransFeaturesData btnFtr = (FTransFeaturesData)configData._headerData.GetTValue(hList[i].ColumnName);
                        
                        // The nested stock ledger uses the parent's header data but the sub-form's
                        // own functionality list.
                        build.Append(new FusilQueryHelper().StockLedgerQueryPreparation(transId, btnFtr, headerData, fmData, btnFtr.screenFunctionalityList));
                        build.AppendLine(HeaderQueryPreparation(btnFtr, transId));
                        build.AppendLine(BodyQueryPreparation(btnFtr, transId));
                        // Uses the parent's edit category, so a restricted parent edit also keeps
                        // the sub-forms' setoff and ledger rows. Sub-forms get no pending
                        // statements here.
                        if (string.IsNullOrEmpty(configData._editTransDetails.EditCatogery))
                        {
                            build.AppendLine(new FusilQueryHelper().PendingSetoffQueryPreparation(transId, btnFtr, fmData.MenuItemId, btnFtr.screenFunctionalityList));
                            build.AppendLine(new FusilQueryHelper().LedgerQueryPreparation(transId, btnFtr, headerData, fmData, btnFtr.screenFunctionalityList));
                        }
                    }
                }
            }
            if (bList != null && bList.Count() > 0)
            {
                for (int i = 0; i < bList.Count(); i++)
                {
                    ObservableCollection<FTransDynamicData> bodyDataSource = new FIDevExpHelper().GetBodyDataSource(bfd);
                    for (int k = 0; k < bodyDataSource.Count(); k++)
                    {
                        if (bodyDataSource[k].GetTValue(bList[i].ColumnName) != null
                        && bodyDataSource[k].GetTValue(bList[i].ColumnName) is FTransFeaturesData)
                        {
                            FTransFeaturesData bodyBtnFtr = (FTransFeaturesData)(bodyDataSource[k].GetTValue(bList[i].ColumnName));
                            // The row index is passed as a 1-based parent position: the first row
                            // (k = 0) gives 1, the third gives 3.
                            build.AppendLine(BodyButtonQueryPreparation(bodyBtnFtr, transId, k + 1));
                        }
                    }
                }
            }
            return build.ToString();
        }

        #endregion
        #endregion
        /// <summary>
        /// Has nothing to release; it exists so callers can use the class in a using block.
        /// </summary>
        public void Dispose()
        {

        }

    }

}
