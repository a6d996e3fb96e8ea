/*
 * Handles a transaction screen for stock received from a branch, built on the purchase master
 * transaction base. The constructor assembles one functionality list, which is then passed to the
 * query builders for save, update and delete. Before any save or update, the base validation and a
 * barcode-against-quantity check must both pass. Save and print share SaveProcess, and update and
 * update-print share UpdateProcess. Each of these appends its query texts into a StringBuilder and
 * runs them with one ExecuteQueryFromDB call, treating an empty result as success. In edit mode
 * the transaction-type combo box is locked, and rows whose barcodes fail the status check cannot
 * be deleted.
 */
namespace PelsaRex.Transactions
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using GarlaRex.ControlFactory;

    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using ZendaVan.FusilDesigner;
    using ZendaVan.BriroRen;
    using ZendaVan.BriroRen.Views;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using System.Text;
    using ZendaVan.BriroRen.Helpers;
    using TalleTor.Helpers;
    using TalleTor.FusilEnums;
    using TalleTor.LandevelEnums;
    using SRFBDesign = Landevel.QuaveNia.Transactions.SRFBDesign;

    #endregion

    /// <summary>
    /// Interaction logic for DALDEFENStockReceivedFromBranchUC
    /// </summary>
    public class DALDEFENStockReceivedFromBranchUC : DALDEFENPurchaseMasterTransaction
    {
        #region Variables

        /// <summary>
        /// Set once in the constructor and passed unchanged to GetFTransCommonQuery,
        /// FPrepareUpdateQuery and DeleteTransactionProcess.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DALDEFENStockReceivedFromBranchUC"/> class.
        /// </summary>
        /// <param name="fmData">The FM data.</param>
        public DALDEFENStockReceivedFromBranchUC(FusilMenuItemData fmData)
            : base(fmData)
        {


            this.FMData = fmData;
            // The SRFBDesign entries come first and the config entries are appended after them, so
            // both sources reach the query builders; when the config list is null, only the design
            // entries are used.
            this.screenFunctionalityList = new SRFBDesign(this).Functionality(this._configData);
            if (this._configData.screenFunctionalityList != null)
                this.screenFunctionalityList.AddRange(this._configData.screenFunctionalityList);
        }




        #endregion

        #region Methods

        /// <summary>
        /// Handles the Loaded event of the BaseTransaction control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // The base Loaded handling runs first, then the helper's ProductOrAliasFocus is called
            // with the same _configData.
            base.BaseTransaction_Loaded(sender, e);
            DALDEFENTransHelper helper = new DALDEFENTransHelper();
            helper.ProductOrAliasFocus(this._configData);
        }


        /// <summary>
        /// Gets or sets the FM data.
        /// </summary>
        /// <value>
        /// The FM data.
        /// </value>
        public override FusilMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }
            set
            {
                base.FMData = value;
            }
        }

        /// <summary>
        /// Valid Transaction
        /// </summary>
        /// <returns></returns>
        public override bool ValidTransaction()
        {
            // Short-circuits in order: the barcode check, and its warning dialog, run only after
            // base validation has passed.
            if (base.ValidTransaction())
            {
                if (ValidTransactionValues())
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Valid Transaction
        /// </summary>
        /// <returns></returns>
        public bool ValidTransactionValues()
        {
            // The warning is shown here, so callers only see false and show no message of their
            // own for this case.
            if (this.BarcodeValidation())
                return true;
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.");
                cmb.ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Barcodes the validation.
        /// </summary>
        /// <returns></returns>
        private bool BarcodeValidation()
        {
            // Looks up the barcode tab's BFD by the FTabs.FBarcode name; the outcome depends
            // entirely on BarcodeValidationWhileSave for that BFD.
            BFD bfd = this._fdh.GetBFD(FTabs.FBarcode.ToString(), this._configData);

            DALDEFENBarcodeHelper helper = new DALDEFENBarcodeHelper();
            if (helper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the transaction.
        /// </summary>
        /// <returns></returns>
        public override int SaveTransaction()
        {
            // Returns 1 whether or not saving succeeded; the form is cleared only when SaveProcess
            // reports success.
            if (this.SaveProcess())
            {
                this.TransClearProcess();
            }

            return 1;
        }

        private bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                string msg = this.SavingTransaction();

                // SavingTransaction returns null when CheckTransId rejects the id and nothing is
                // run, "" when the query ran cleanly, and error text otherwise. Only "" counts as
                // success; null and any non-empty text both reach the error dialog below.
                if (msg != null)
                {
                    if (string.IsNullOrEmpty(msg))
                    {
                        this._viewModel.GetMsgAfterSave(this._configData, this.FMData);
                        return true;
                    }
                }
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                cmb.ShowDialog();
            }

            return false;
        }

        /// <summary>
        /// Savings the transaction.
        /// </summary>
        /// <returns></returns>
        public override string SavingTransaction()
        {
            // The common query is always built, but it is executed only when CheckTransId accepts
            // _viewModel._transId.
            string query = this._viewModel.GetFTransCommonQuery(this._configData, this.FMData, this.screenFunctionalityList);

            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(query);

                // The current-stock update is appended after the transaction query in the same
                // text, so a single ExecuteQueryFromDB call runs both, in that order.
                sb.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(this._viewModel._transId));

                string msg = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                return msg;
            }

            return null;
        }

        /// <summary>
        /// Builds stock-ledger insert texts for the grid rows in bfd and returns them concatenated;
        /// a row only adds text when its tracking-columns id is 0.
        /// </summary>
        public string GetBarcodeMstAndCurrentStockQueryPreparation(BFD bfd, FTransDynamicData headerData, long transId)
        {
            StringBuilder sb = new StringBuilder();
            int maxBarcodeMstId = new FusilBarcodeHelper().GetMaxBarcodeMstId();

            int iteration = 0;
            // With DontRequiredDefaultRow equal to 1, every row is processed; otherwise the last
            // row is left out. For example, 5 rows with the flag at 0 covers indexes 0 to 3. An
            // empty source with the flag not 1 gives -1, and the loop does not run.
            if (bfd.DontRequiredDefaultRow == 1)
                iteration = bfd.dgBody._bodyDataSource.Count();
            else
                iteration = bfd.dgBody._bodyDataSource.Count() - 1;

            for (int i = 0; i < iteration; i++)
            {
                // prn is the 1-based grid row number and is written as PRNo on every ledger entry
                // for that row.
                int prn = i + 1;
                if (bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.TransProductTrackingColumnsId.ToString())
                    .Equals(0))
                {
                    // Tracking names 1 and 4 take the barcode path, which writes one ledger entry
                    // per barcode. Any other value takes the quantity path below, which writes one
                    // entry.
                    if (
                        bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.TransProductTrackingColumnsName.ToString())
                            .Equals(1)
                        || bfd.dgBody._bodyDataSource[i].GetIntTValue(FColumnNames.TransProductTrackingColumnsName.ToString())
                            .Equals(4))
                    {
                        string barcodes =
                            bfd.dgBody._bodyDataSource[i].GetStringTValue(FColumnNames.Barcodes.ToString());
                        if (!string.IsNullOrEmpty(barcodes))
                        {
                            // The split does no trimming, so "A, B" yields " B", and ",," yields
                            // empty entries that are still passed to BarcodeExists.
                            string[] splitBarcodes = barcodes.Split(',');
                            string barcodeMstQuery = string.Empty;
                            string stockLedgerQuery = string.Empty;
                            string itemCurrentStockQuery = string.Empty;

                            string date =
                                headerData.GetDateTimeTValue(FColumnNames.TransDate.ToString()).ToString("yyyy-MM-dd");

                            long itemId = bfd.dgBody._bodyDataSource[i].GetCMDTValue("Product").Id;

                            long SBId = headerData.GetCMDTValue("StorageBin").Id;
                            for (int j = 0; j < splitBarcodes.Count(); j++)
                            {
                                // rno follows the position in the split list, so unknown barcodes
                                // leave gaps: "A,B,C" with B unknown gives RNo 1 and 3.
                                int rno = j + 1;

                                int barcodeId = new FusilBarcodeHelper().BarcodeExists(splitBarcodes[j]);

                                // Only barcodes that resolve to a positive id get a ledger entry,
                                // and each entry counts a quantity of 1.
                                if (barcodeId > 0)
                                {
                                    FStockLedgerColumns fsl = new FStockLedgerColumns(0)
                                    {
                                        TransId = transId,
                                        RNo = rno,
                                        PRNo = prn,
                                        BarcodeId = barcodeId,
                                        InputQty = 1
                                    };

                                    stockLedgerQuery += new FusilBarcodeHelper().InsertFStockLedger(fsl);
                                }
                            }


                            if (!string.IsNullOrEmpty(barcodeMstQuery))
                            {
                                sb.AppendLine(barcodeMstQuery);
                            }

                            if (!string.IsNullOrEmpty(stockLedgerQuery))
                            {
                                sb.AppendLine(stockLedgerQuery);
                            }
                        }
                    }

                    else
                    {
                        // The quantity path writes a single entry with RNo 1, BarcodeId set to the
                        // product id, and InputQty taken from the row's Qty column.
                        long SBId = headerData.GetCMDTValue("StorageBin").Id;
                        long itemId = bfd.dgBody._bodyDataSource[i].GetCMDTValue("Product").Id;
                        FStockLedgerColumns fsl = new FStockLedgerColumns(0)
                        {
                            TransId = transId,
                            RNo = 1,
                            PRNo = prn,
                            BarcodeId = itemId,
                            InputQty = bfd.dgBody._bodyDataSource[i].GetDecimalTValue("Qty")
                        };
                        sb.AppendLine(new FusilBarcodeHelper().InsertFStockLedger(fsl));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Prints the transaction.
        /// </summary>
        /// <returns></returns>
        public override bool PrintTransaction()
        {
            // Printing happens only after a successful save. The method returns true whether or
            // not the save succeeded.
            if (this.SaveProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                this.TransClearProcess();
            }


            return true;
        }

        /// <summary>
        /// Updates the transaction.
        /// </summary>
        /// <returns></returns>
        public override int UpdateTransaction()
        {
            // Returns 0 in every case; the screen is refreshed only when UpdateProcess reports
            // success.
            if (this.UpdateProcess())
            {
                this.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Edits the transaction.
        /// </summary>
        /// <param name="showWindow">if set to <c>true</c> [show window].</param>
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
            // When editing a saved transaction (the edit id is positive), the TransTypeId combo
            // box is disabled after the base edit handling has run. The type checks skip the step
            // when the element is missing or is not a ComboBox.
            if (this._configData._editTransDetails._EditTransId > 0)
            {
                FTransValuesData ftvd = this._configData._headerData.GetValue(FCols.TransTypeId.ToString());

                if (ftvd != null && ftvd.Element != null && ftvd.Element is ComboBox)
                {
                    ComboBox currentComboBox = ftvd.Element as ComboBox;
                    if (currentComboBox != null)
                    {
                        currentComboBox.IsEnabled = false;
                    }
                }
            }

        }

        private bool UpdateProcess()
        {
            if (this._configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // Order matters here: the ledger backup is taken first, then the update query,
                    // then the stock recalculation for the edited id. All three run as one text in
                    // one execution.
                    sb.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(this._configData._editTransDetails._EditTransId));
                    sb.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, this.FMData));
                    sb.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(this._configData._editTransDetails._EditTransId));

                    string msg = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

                    // IsNullOrEmpty treats a null result as success here too, whereas SaveProcess
                    // treats null as failure.
                    if (string.IsNullOrEmpty(msg))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, this.FMData);
                        return true;
                    }

                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                    cmb.ShowDialog();
                }
            }

            return false;
        }


        /// <summary>
        /// Updates the and print.
        /// </summary>
        /// <returns></returns>
        public override int UpdatePrintTransaction()
        {
            // Same flow as UpdateTransaction, with printing placed between the successful update
            // and the refresh.
            if (this.UpdateProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                this.RefreshTransaction();
            }

            return 0;
        }

        /// <summary>
        /// Deletes the transaction.
        /// </summary>
        /// <param name="showWindow">if set to <c>true</c> [show window].</param>
        /// <returns></returns>
        public override int DeleteTransaction(bool showWindow)
        {
            // Deletion is handed off together with the screen's functionality list; this method
            // returns 0 whatever that call returns.
            if (this.DeleteTransactionProcess(this.screenFunctionalityList, showWindow) == 1)
            {

            }

            return 0;
        }

        /// <summary>
        /// Menu items the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <returns></returns>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return this.MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Menus the item clicks process.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <returns></returns>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    // Menu items are told apart by their exact Header text. Delete returns the row
                    // data from RowDeleteProcess; Modify runs RowModifyProcess and falls through
                    // to return null, as does any other item.
                    if (cmi.Header.Equals("Delete"))
                    {
                        FTransDynamicData fTDData = new FusilTransDesigner(this).RowDeleteProcess(cmi, this._configData, this);

                        BFD bfd = this._fdh.GetBFD(cmi.address, this._configData);

                        return fTDData;
                    }
                    else if (cmi.Header.Equals("Modify"))
                    {
                        FTransDynamicData activeRow = new FusilTransDesigner(this).RowModifyProcess(cmi, this._configData, this);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rows the delete validations.
        /// </summary>
        /// <param name="rowData">The row data.</param>
        /// <returns></returns>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            // The barcode check applies only while editing a saved transaction; otherwise a row
            // can be deleted without any check.
            if (this._configData._editTransDetails._EditTransId > 0)
            {
                List<CommonMstData> barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);

                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    // Every barcode with a positive id is checked; ids of zero or less are skipped.
                    if (barcodeList[i].Id > 0)
                    {
                        // The first barcode that fails CheckBarcodeStatus stops the loop with a
                        // warning. For example, with ids [12, 15] and 12 failing, 15 is never
                        // checked.
                        if (this._fdh.CheckBarcodeStatus(barcodeList[i].Id))
                        {
                            continue;
                        }
                        else
                        {
                            CustomMessageBox cmb = new CustomMessageBox(MessageType.Warning, "Barcodes Sold. You can not delete the row.");
                            cmb.ShowDialog();
                            return false;
                        }
                    }
                    else
                        continue;
                }
            }

            return true;
        }

        /// <summary>
        /// Modifies the data.
        /// </summary>
        /// <param name="colsList">The cols list.</param>
        /// <param name="rowData">The row data.</param>
        /// <param name="currentCellValue">The current cell value.</param>
        /// <returns></returns>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            // The helper runs its purchase modify processing on the row first, then the base
            // ModifyRowProcess runs and its result is returned.
            DALDEFENModifyHelper helper = new DALDEFENModifyHelper();
            helper.ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, this._configData);

            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
        #endregion
    }
}
