/*
 * Runs a stock-transfer-to-branch screen on SMPurchaseMasterTransaction. Validation adds two
 * checks to the base ones: the header's branch and to-branch must differ, and quantities must
 * match barcodes for the header's barcode group. Saving batches the common transaction query with
 * a current-stock update. An edit batches a ledger backup, the update query and a stock recompute.
 * Deleting passes a stock reversal query and the FTrans table name to the shared delete mechanism.
 * Successful saves clear the entry and successful updates refresh it.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMStockTransferToBranchUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Combined design and config functionality entries, used by the save and update queries.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public SMStockTransferToBranchUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // SMSTTBDesign entries come first; the config entries are appended only when the
            // config list is not null.
            screenFunctionalityList = new SMSTTBDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None the Tab key does not move focus among the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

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
        /// The base checks run first, so the branch and barcode checks, which show their own
        /// warnings, only run on an entry the base accepts.
        /// </summary>
        public override bool ValidTransaction()
        {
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
        /// The branch check runs first, and the barcode check runs only when the branches differ.
        /// Each failure shows its own warning, so at most one warning appears, for the first
        /// failing check.
        /// </summary>
        public bool ValidTransactionValues()
        {
            if (ToBranchValidation())
            {
                long barcodeGroupId = _configData._headerData.GetCMDTValue(FCols.CForeignId.ToString()).Id;
                SMTransHelper transHelper = default(SMTransHelper);
                // The helper returns a bool: true means quantities and barcodes agree for this
                // barcode group.
                var message = transHelper.BarcodeValidationProcess(_configData, barcodeGroupId);
                if (message) return true;
                else
                {
                    new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Branch and ToBranch should not be same.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Compares the ids held in the CMDT1 and ToBranchId header columns. For example, branch 3
        /// and to-branch 5 give true, while 4 and 4 give false.
        /// </summary>
        bool ToBranchValidation()
        {
            if (_configData._headerData.GetCMDTValue(FCols.CMDT1.ToString()).Id !=
                _configData._headerData.GetCMDTValue(FCols.ToBranchId.ToString()).Id)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whatever happened; only a successful save clears the entry.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        public override string SavingTransaction()
        {
            string master = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // Returns a message without running a query when the id is rejected, so SaveProcess
            // reports an error.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(master);
                // The stock update is keyed by the same transaction id as the master query and
                // runs after it in one batch.
                sb.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }

        /// <summary>
        /// ValidTransaction gates the save, and its own warnings explain a rejection. An empty or
        /// null result from SavingTransaction counts as success; any other text shows a generic
        /// error and keeps the entry.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string message = SavingTransaction();
                if (string.IsNullOrEmpty(message))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Prints only after a successful save, then clears the entry; returns true either way.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                FusilTransPrintProcess printProcess = default(FusilTransPrintProcess);
                printProcess.PrintTransactionProcess(FMData, _configData, 1);
                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Returns 0 whatever the outcome; on success the screen is refreshed so the edited
        /// transaction stays shown.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }


        /// <summary>
        /// Only acts when an edit id above zero is loaded; a new entry returns false without a
        /// message.
        /// </summary>
        bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // Batch order is ledger backup, then the update query for the edited id, then
                    // the stock recompute for it. All three run in one call, and a non-empty
                    // result reports the generic error.
                    sb.AppendLine(new SMCurrentStockHelper().SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sb.AppendLine(new SMCurrentStockHelper().SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string message = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(message))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Prints only after a successful update, then refreshes; returns 0 either way.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess printProcess = default(FusilTransPrintProcess);
                printProcess.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Passes the config data's own functionality list, not the combined field, and returns 0
        /// regardless of the delete result.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }


        /// <summary>
        /// The delete helper writes the chosen transaction id into _viewModel._transId; zero or
        /// less returns 0 with nothing deleted. Unlike the save path, no barcode check is made here
        /// before deleting. tableNames names only the FTrans table.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tableNames = new string[] { FTables.FTrans.ToString() };
            FTransDeleteHelper transDeleteHelper = default(FTransDeleteHelper);
            V2DeleteTransWindow v2DeleteTransWindow = transDeleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                // Holds the stock reversal query for the transaction, passed to DeleteMechanism as
                // extra SQL together with the voucher series and number from the delete window.
                string barcodegrpupdatequery = new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                return transDeleteHelper.DeleteMechanism(this, tableNames, _configData, _viewModel._transId, v2DeleteTransWindow.VoucherSeries, v2DeleteTransWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), screenFunctionalityList, barcodegrpupdatequery, showWindow);
            }
            return 0;
        }
    }
}
