/*
 * Runs a stock transfer screen between two bins on SMPurchaseMasterTransaction. Validation
 * requires the base checks, different from-bin and to-bin header ids (the CForeignId and LinkedId
 * columns), and matching quantities and barcodes for the from-bin's barcode group. Save, edit and
 * delete keep current stock in step through SMCurrentStockHelper queries batched with the
 * transaction queries. Deleting a whole transaction or a single row is blocked when the helper
 * reports executed barcodes. Row modification is handed to SMModifyHelper.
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
    public class SMStockTransfersUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Combined design and config functionality entries, shared by the save, update and delete
        /// paths.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public SMStockTransfersUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // SMSTDesign entries come first; the config entries are appended only when the config
            // list is not null.
            screenFunctionalityList = new SMSTDesign(this).Functionality(_configData);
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
        /// The checks run in a chain: base checks, then the bin check, then the barcode check. A
        /// barcode mismatch returns false without any dialog from this method, whereas equal bins
        /// show an error.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (BinValidation())
                {
                    // The same CForeignId value serves as the from-bin in BinValidation and as the
                    // barcode group id here.
                    long barcodeGroupId = _configData._headerData.GetCMDTValue(FCols.CForeignId.ToString()).Id;
                    SMTransHelper transHelper = default(SMTransHelper);
                    var message = transHelper.BarcodeValidationProcess(_configData, barcodeGroupId);
                    if (message) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Example: from-bin 7 and to-bin 7 show the error and return false, while 7 and 8 return
        /// true.
        /// </summary>
        bool BinValidation()
        {
            if (_configData._headerData.GetCMDTValue(FCols.CForeignId.ToString()).Id == _configData._headerData.GetCMDTValue(SMColsNames.LinkedId.ToString()).Id)
            {
                new CustomMessageBox(MessageType.Error, "FromBin and ToBin should not be equal.").ShowDialog();
                return false;
            }
            return true;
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

        public override string SavingTransaction()
        {
            string master = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // A rejected transaction id returns a non-empty message, which SaveProcess treats as
            // a failed save.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(master);
                // The stock update uses the same transaction id as the master query and runs after
                // it in one batch.
                sb.AppendLine(new SMCurrentStockHelper().SMFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }

        /// <summary>
        /// An entry that fails ValidTransaction never reaches the database. An empty or null result
        /// from SavingTransaction counts as success; any other text shows a generic error and
        /// leaves the entry for correction.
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
        /// Returns 0 whatever the outcome; on success the screen is refreshed rather than cleared.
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
        /// Only acts when an edit id above zero is loaded; otherwise it returns false without a
        /// message.
        /// </summary>
        bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // Batch order is ledger backup, then the update query, then the stock
                    // recompute for the edited id. All three go to the database in one call.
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
        /// The delete helper writes the chosen transaction id into _viewModel._transId through its
        /// out parameter; zero or less returns 0 with nothing deleted. tableNames stays null and is
        /// passed on as is.
        /// </summary>
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] tableNames = null;
            FTransDeleteHelper transDeleteHelper = default(FTransDeleteHelper);
            V2DeleteTransWindow v2DeleteTransWindow = transDeleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                SMTransHelper helper = default(SMTransHelper);
                // A false result from the stock-transfer barcode check shows the warning below and
                // deletes nothing.
                bool isItDelete = helper.DeleteTransactionValidationForStockTransferBarcodes(_viewModel._transId);
                if (isItDelete)
                {
                    StringBuilder sb = new StringBuilder();
                    // The stock reversal query goes to DeleteMechanism as extra SQL, together with
                    // the voucher series and number from the delete window.
                    sb.AppendLine(new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId));
                    return transDeleteHelper.DeleteMechanism(this, tableNames, _configData, _viewModel._transId, v2DeleteTransWindow.VoucherSeries, v2DeleteTransWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.CVNo.ToString()).ToString(), screenFunctionalityList, sb.ToString(), showWindow);
                }
                new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// Returns true when SMTransHelper allows this row to go. Otherwise it shows a warning and
        /// returns false, keeping the row.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            SMTransHelper helper = default(SMTransHelper);
            if (helper.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "You cannot delete row because barcodes executed.").ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Returns the same rowData object it was given, after SMModifyHelper has processed it with
        /// the column list, the current cell value, this screen and the config data.
        /// </summary>
        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            new SMModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return rowData;
        }


    }
}
