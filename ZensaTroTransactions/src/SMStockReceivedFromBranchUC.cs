/*
 * Runs a stock-received-from-branch screen on SMPurchaseMasterTransaction and keeps current stock
 * in step with every save, edit and delete. Saving appends a current-stock update for the new
 * transaction id after the common transaction query, and runs both as one batch. An edit batches a
 * stock ledger backup, the update query and a stock recompute, in that order. Deleting first asks
 * SMTransHelper whether the transaction's input barcodes allow removal, then passes a stock
 * reversal query into the shared delete mechanism. The functionality list built in the constructor
 * is shared by all three paths.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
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
    public class SMStockReceivedFromBranchUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Combined design and config functionality entries, passed to the save query, the update
        /// query and the delete mechanism.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public SMStockReceivedFromBranchUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // SMSRFBDesign entries come first; the config entries are appended only when the
            // config list is not null.
            screenFunctionalityList = new SMSRFBDesign(this).Functionality(_configData);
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
        /// Accepts exactly what the base validation accepts; no screen-specific checks are added in
        /// this method.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the barcode group id from the header's foreign-id column and asks SMTransHelper
        /// whether quantities and barcodes agree for it. The helper returns a bool; false shows a
        /// warning and returns false.
        /// </summary>
        public bool ValidTransactionValues()
        {
            long barcodeGroupId = _configData._headerData.GetCMDTValue(FCols.CForeignId.ToString()).Id;
            SMTransHelper transHelper = default(SMTransHelper);
            var message = transHelper.BarcodeValidationProcess(_configData, barcodeGroupId);
            if (message) return true;
            else
            {
                new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                return false;
            }
        }


        /// <summary>
        /// Returns 1 even when nothing was saved; only a successful save clears the entry.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Returns a message when CheckTransId rejects the id, so SaveProcess treats it as a failure
        /// and keeps the entries; an empty or null result counts as success in SaveProcess.
        /// </summary>
        public override string SavingTransaction()
        {
            string master = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(master);
                // The stock update is keyed by the same transaction id as the master query and
                // follows it in the one batch sent to the database.
                sb.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }

        /// <summary>
        /// ValidTransaction gates the save, so an entry that fails it never reaches the database.
        /// An empty or null result from SavingTransaction counts as success and shows the
        /// after-save message; any other text shows a generic error and keeps the entry.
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
        /// Prints only after a successful save, then clears the entry; returns true in either case.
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
        /// Returns 0 whatever the outcome; a successful update refreshes the screen instead of
        /// clearing it.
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
        /// Only acts when an edit id above zero is loaded; otherwise it returns false with no
        /// message.
        /// </summary>
        bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // The ledger backup is placed first in the batch, ahead of the update query.
                    // The stock recompute for the edited id comes last, after the transaction rows
                    // have been rewritten.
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
        /// The delete result is discarded and 0 is returned.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }


        /// <summary>
        /// The delete helper returns the delete window data and writes the chosen transaction id
        /// into _viewModel._transId through its out parameter. An id of zero or less returns 0 with
        /// nothing deleted. tableNames stays null and is passed on as is.
        /// </summary>
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tableNames = null;
            FTransDeleteHelper transDeleteHelper = default(FTransDeleteHelper);
            V2DeleteTransWindow v2DeleteTransWindow = transDeleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                SMTransHelper helper = default(SMTransHelper);
                // When the input-barcode check fails, the warning below is shown and nothing is
                // deleted.
                bool isItDelete = helper.DeleteTransactionValidationForInputBarcodes(_viewModel._transId);
                if (isItDelete)
                {
                    StringBuilder sb = new StringBuilder();
                    // The stock reversal query is handed to DeleteMechanism as extra SQL, together
                    // with the voucher series and number taken from the delete window.
                    sb.AppendLine(new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId));
                    return transDeleteHelper.DeleteMechanism(this, tableNames, _configData, _viewModel._transId, v2DeleteTransWindow.VoucherSeries, v2DeleteTransWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), screenFunctionalityList, sb.ToString(), showWindow);
                }
                new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }
    }

}
