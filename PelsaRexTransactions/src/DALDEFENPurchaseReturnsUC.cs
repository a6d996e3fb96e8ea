/*
 * Handles a purchase return entry screen built on DALDEFENPurchaseMasterTransaction. Validation
 * adds a barcode check on the Products tab to the base checks, and a failed check stops save,
 * print and update. Saving runs the common transaction query and a current stock update for the
 * new transaction in one database call. Updating needs an edit transaction id above zero and runs
 * a ledger backup, the edit query and an edit-time stock update together. Header button BA opens
 * bills adjustment for purchase returns, and row edits pass through DALDEFENModifyHelper before
 * base processing.
 */
using System;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Text;
using TalleTor.Helpers;
using PRDesign = Landevel.QuaveNia.Transactions.PRDesign;

namespace PelsaRex.Transactions
{

    public class DALDEFENPurchaseReturnsUC : DALDEFENPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the PRDesign entries plus any entries supplied by the config. The list is passed
        /// to the save query, the edit query and the delete process.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public DALDEFENPurchaseReturnsUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // The alias in the using list fixes which PRDesign is used here.
            screenFunctionalityList = new PRDesign(this).Functionality(_configData);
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
            // Base validation runs first. The barcode check, with its warning, runs only when the
            // base validation passes.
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
                // Shown only when the barcode check fails; a base validation failure returns false
                // before reaching here.
                new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                return false;
            }
        }

        private bool BarcodeValidation()
        {
            BFD Purchase = _fdh.GetBFD(FTabs.Products.ToString(), _configData);
            // The check covers the Products tab grid only.
            if (new DALDEFENBarcodeHelper().BarcodeValidationWhileSave(Purchase))
            {
                return true;
            }
            else
                return false;
        }

        public override int SaveTransaction()
        {
            // Returns 1 whether the save worked or not; the screen is cleared only after success.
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
                // A null result means the id check in SavingTransaction failed, and a non-empty
                // string is a message from the database call. Both show the error box.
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
            // Nothing is executed unless CheckTransId accepts the current id; otherwise null is
            // returned.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                BFD Purchase = _fdh.GetBFD(FTabs.Products.ToString(), _configData);
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(transBuilder);
                // The stock update is appended to the same batch as the transaction query. Both
                // reach the database in one call and share one result string.
                sb.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                return result;
            }
            else
                return null;
        }

        public override bool PrintTransaction()
        {
            // Print happens only after a successful save and a passing CheckTransIdBeforePrint.
            // The method returns true either way.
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
            // Returns 0 whatever happens; the refresh follows only a successful update.
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // Without an edit id above zero, the update path does nothing and reports false.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // The three queries run as one batch in this order: first the ledger backup
                    // for the edited id, then the edit query, then the stock update for the edit.
                    sb.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sb.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    // A null or empty result is treated as success here, unlike in SaveProcess.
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
            // Printing follows only a successful update, and the screen is refreshed after it.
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
            // Returns 0 regardless of the delete result.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {

            }
            return 0;
        }

        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            {
                if (columnData != null)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Summary.ToString(), _configData);
                    // Extra handling applies only to header columns (Address starting with H)
                    // named BA. The base ButtonProcess still runs afterwards on every call,
                    // including when columnData is null.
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
            // The bills adjustment object gets the header data and the purchase return pending
            // type, and it is disposed as soon as the empty block ends.
            using (FBillsAdjustments bAdjustment = new FBillsAdjustments(_configData._headerData, (int)PendingType.PurchaseReturnNOR))
            {
            }
        }

        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            // The purchase helper adjusts the row first. The base method then processes the same
            // row, and its result is returned.
            new DALDEFENModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

    }
}
