/*
 * Handles a purchase voucher entry screen on DALDEFENPurchaseMasterTransaction, with the same
 * save, print and update flow as the purchase returns screen: base validation plus a barcode
 * check, then the common transaction query batched with stock updates. Deletion is overridden.
 * After the delete helper yields a transaction id, a stock ledger query checks whether any of that
 * transaction's barcodes already shows output. Only when none does is the delete run, with a stock
 * update query. Header button BA opens bills adjustment with the purchase voucher pending type.
 */
using System;
using System.Windows;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Text;
using TalleTor.Helpers;

namespace PelsaRex.Transactions
{
   
    public class DALDEFENPurchaseVouchesUC : DALDEFENPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the PVDesign entries plus any entries supplied by the config. The list reaches the
        /// save query, the edit query and the delete mechanism.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public DALDEFENPurchaseVouchesUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // Any config list is appended after the design entries; a null config list leaves the
            // design entries alone.
            screenFunctionalityList = new PVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
            new DALDEFENTransHelper().ProductOrAliasFocus(_configData);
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

        public override bool ValidTransaction()
        {
            // The barcode check and its warning run only after the base validation passes.
            if (base.ValidTransaction())
            {
                if (ValidTransactionValues())
                {
                    return true;
                }
            }
            return false;
        }

        public bool ValidTransactionValues()
        {
            if (BarcodeValidation())
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                return false;
            }
        }

        private bool BarcodeValidation()
        {
            BFD Purchase = _fdh.GetBFD(FTabs.Products.ToString(), _configData);
            // Only the Products tab grid is checked against its barcodes.
            if (new DALDEFENBarcodeHelper().BarcodeValidationWhileSave(Purchase))
            {
                return true;
            }
            else
                return false;
        }

        public override int SaveTransaction()
        {
            // Returns 1 in every case; only a successful save clears the screen.
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                var result = SavingTransaction();
                // A null result comes from a failed id check and a non-empty one from the database
                // call. Either shows the error box, and only an empty string succeeds.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        
        public override string SavingTransaction()
        {
            string transBuilder = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // When CheckTransId rejects the current id, no query runs and null is returned.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(transBuilder);
                // The stock update for the new transaction id goes in the same batch as the
                // transaction query, so one result string covers both.
                sb.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                return result;
            }
            else
                return null;
        }
        
        public override bool PrintTransaction()
        {
            // Printing needs both a successful save and a passing CheckTransIdBeforePrint. True is
            // returned regardless.
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess ftPrint = new LandevelTransPrintProcess();
                    ftPrint.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }

        public override int UpdateTransaction()
        {
            // Returns 0 always; the refresh happens only after a successful update.
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // An edit id of zero or less skips validation entirely and returns false.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // The batch runs the ledger backup for the edited id, then the edit query,
                    // then the edit-time stock update, all in one database call.
                    sb.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sb.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    // Here a null result is also accepted as success, since only IsNullOrEmpty is
                    // tested.
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            // The print and the refresh run only after the update succeeded.
            if (UpdateProcess())
            {
                LandevelTransPrintProcess ftPrint = new LandevelTransPrintProcess();
                ftPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // Returns 0 whatever the overridden DeleteTransactionProcess below returns.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
                
            }
            return 0;
        }

        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            FTransDeleteHelper fdm = new FTransDeleteHelper();
            // The helper gets the voucher type from the header and fills _viewModel._transId
            // through the out parameter. The returned window supplies the voucher series and
            // number used below.
            V2DeleteTransWindow voDelete = fdm.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherType.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            // An id of zero or less skips the barcode check and the delete, and returns 0.
            if (_viewModel._transId > 0)
            {
                // strArray stays null and is passed to DeleteMechanism as is.
                string[] strArray = null;
                if (DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    // The stock update query for this id is built before deleting and handed to
                    // DeleteMechanism. DeleteMechanism's return value becomes this method's
                    // result.
                    var queryBuilder = new CurrentStockHelper().DALDEFENUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                    return fdm.DeleteMechanism(this, strArray, _configData, _viewModel._transId, voDelete.VoucherSeries, voDelete.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherType.ToString()).ToString(), screenFunctionalityList, queryBuilder, showWindow);
                }
                else
                {
                    // Deletion is refused when any barcode of this transaction already shows
                    // output in the ledger; 0 is then returned.
                    new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
                }
            }
            return 0;
        }

        private bool DeleteTransactionValidationForInputBarcodes(long transId)
        {            
            // The batch groups this transaction's ledger rows by barcode into #temp. It selects 1
            // if any ledger row from any transaction, this one included, has OutputQty above zero
            // for one of those barcodes, else 0, and then drops #temp. Example: the transaction
            // put in barcodes 11 and 12, and a ledger row for barcode 12 has OutputQty 3, so the
            // result is 1.
            string InputQtyValidationQuery = " select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine +
                                             " into #temp From dbo.FStockLedger where TransId =" + transId + " group by BarcodeId " + Environment.NewLine +
                                             " if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 " + Environment.NewLine +
                                             " and BarcodeId in (Select Barcode from dbo.#temp)) " + Environment.NewLine +
                                             " select 1 else select 0 drop table #temp " ;
            string result = new GetDataBaseResultHelper().GetResultFromDB(InputQtyValidationQuery);
            // A result of 1 means output already exists, so false blocks the delete; any other
            // result lets it proceed.
            if (result.Equals("1"))
                return false;
            else
                return true;
        }
        
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            {
                if (columnData != null)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Summary.ToString(), _configData);
                    // Only header columns whose Address starts with H and that are named BA get
                    // the extra step. The base ButtonProcess runs afterwards on every call.
                    if (columnData.Address.StartsWith("H"))
                    {
                        switch (columnData.ColumnName)
                        {
                            case "BA":
                                BAButtonProcess();
                                break;
                            default:
                                break;
                        }
                    }
                }
                return (base.ButtonProcess(sender, columnData, rowData));
            }
        }

        private void BAButtonProcess()
        {
            // The adjustment object is created with the header data and the purchase voucher
            // pending type, and disposed when the empty block ends.
            using (FBillsAdjustments bAdjustment = new FBillsAdjustments(_configData._headerData, (int)PendingType.PurchaseVCH))
            {
            }
        }

        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            // The purchase modify helper changes the row before the base method processes it and
            // returns the result.
            new DALDEFENModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

    }
}
