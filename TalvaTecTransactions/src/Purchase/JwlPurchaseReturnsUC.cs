/*
 * Drives the purchase returns screen: it collects the screen's functionality list, validates
 * through the base class, and saves, edits, prints or deletes a transaction by building query text
 * that runs as one batch. Save and print both go through SaveProcess, which runs SavingTransaction
 * and counts an empty result string as success. The update paths go through UpdateProcess, which
 * only works on a transaction already opened for editing. A successful save clears the form, and a
 * successful update refreshes it. The functionality list built in the constructor is passed to the
 * query builders and to delete.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalvaTec.Transactions.InfinityJwlHelpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Windows.Input;

namespace TalvaTec.Transactions.Purchase
{
    public class JwlPurchaseReturnsUC : JwlPurchaseMasterTransaction
    {
        /// <summary>
        /// Built once in the constructor and handed to the common save query, the edit query and
        /// the delete process, so entries added here reach all three.
        /// </summary>
        System.Collections.Generic.List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public JwlPurchaseReturnsUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            this.FMData = fmData;
            // The design's entries come first, and any screen-level entries already in the
            // configuration are appended after them; a null configuration list leaves only the
            // design's entries.
            screenFunctionalityList = new TalvaTec.Transactions.InfinityJwlDesigns.JwlPRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            //keyboard nevigation
            _configData.tabControl.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        

        public override LandevelMenuItemData FMData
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

        #region Save, Edit and Delete
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save went through; success shows only as the after-save
        /// message and the cleared form.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                this.TransClearProcess();
            }
            return 1;
        }

        public override string SavingTransaction()
        {
            var query = this._viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // When the transaction id check fails, no query is executed and a non-empty result is returned.
            if (_fdh.CheckTransId(this._viewModel._transId))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine(query);
                // The stock update query for the same _transId is appended after the insert query,
                // so both go to the database in a single ExecuteQueryFromDB call.
                sb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(this._viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Transaction id check failed.";
        }

        public bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                var result = this.SavingTransaction();
                // Only an empty string counts as success; any text, including the id-check
                // message, shows the error box and returns false.
                if (string.IsNullOrEmpty(result))
                {
                    this._viewModel.GetMsgAfterSave(this._configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                // Printing runs only after a successful save, and the form is cleared after
                // printing; the method returns true even when the save fails.
                new ZendaVan.LandevelDesigner.LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData,1);
                this.TransClearProcess();
            }

            return true;
        }

        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                this.RefreshTransaction();
            }
            return 0;
        }
        bool UpdateProcess()
        {
            // An _EditTransId of 0 or less means no transaction is open for editing; the method
            // then returns false without validating or showing a message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    // Three queries are joined into one batch in this order: the stock ledger
                    // backup for the edited id, the update of the transaction itself, then the
                    // stock update for edit. ExecuteQueryFromDB receives them as a single string.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, FMData));
                    sb.AppendLine(new ZendaVan.BriroRen.JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // Deletion is left to the base DeleteTransactionProcess, using this screen's
            // functionality list, and its return value goes back to the caller.
            return this.DeleteTransactionProcess(screenFunctionalityList, showWindow);
        }
        #endregion
        public override FTransDynamicData ModifyRowProcess(System.Collections.Generic.List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            // JwlModifyHelper gets this screen and its config first, so its changes to the row are
            // already in place when the base ModifyRowProcess runs.
            new JwlModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, this._configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }
    }
}
