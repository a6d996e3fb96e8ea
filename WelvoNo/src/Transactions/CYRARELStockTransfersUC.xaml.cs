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
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELStockTransfersUC : CYRARELPurchaseMasterTransaction
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public CYRARELStockTransfersUC(TalleTor.Constants.LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            // Design functionality comes first, and configured extras are appended after it. The
            // save, edit and delete queries all use this list.
            screenFunctionalityList = new RGFSTDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        public override FusilMenuItemData FMData
        {
            get { return base.FMData; }
            set
            {
                base.FMData = value;
            }
        }
        /// <summary>
        /// All three checks must pass in order: base validation, then different bins, then quantity
        /// against barcodes. Each failure shows its own message except the last, which leaves
        /// messaging to the helper.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {                                 
                if (BinValidation())
                {
                    // The ExecutedBackup header field is the source bin, and its id drives the
                    // barcode check.
                    long _executedBackup = _configData._headerData.GetCMDTValue(FCols.ExecutedBackup.ToString()).Id;                    

                    CYRARELTransHelper cyrarelObj = new CYRARELTransHelper();

                    if (cyrarelObj.BarcodeValidationProcess(_configData, _executedBackup))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// According to its message, ExecutedBackup holds the source bin and LinkedId holds the
        /// destination bin. The two ids must differ.
        /// </summary>
        private bool BinValidation()
        {
            if (_configData._headerData.GetCMDTValue(FCols.ExecutedBackup.ToString()).Id != _configData._headerData.GetCMDTValue(CYRARELColNames.LinkedId.ToString()).Id)
                return true;
            else
            {
                new CustomMessageBox(MessageType.Error, "FromBin and ToBin should not be equal.").ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Always returns 1. After a successful save the form is cleared for a new transfer.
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
            string transCommonQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();                

                sb.AppendLine(transCommonQuery);               
                // Current stock moves in the same batch as the voucher insert.
                sb.AppendLine(new CYRARELCurrentStockHelper().RGFFCurrentStockUpdationQuery(_viewModel._transId));

                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string sqlResult = SavingTransaction();
                if (string.IsNullOrEmpty(sqlResult))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }

            return false;
        }
        /// <summary>
        /// Saves before printing, and clears the form only after the voucher is confirmed. Always
        /// returns true.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                FusilTransPrintProcess transPrint = new FusilTransPrintProcess();

                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    transPrint.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }

            return true;
        }
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sqlQuery = new StringBuilder();

                    // The ledger is backed up before the voucher is rewritten, and stock is
                    // recalculated afterwards. All three steps are one batch, so this order has to
                    // stay.
                    sqlQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));

                    FusilTransEditProcess fEdit = new FusilTransEditProcess();
                    sqlQuery.AppendLine(fEdit.FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sqlQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELCurrentStockUpdationQueryInEditNew(_configData._editTransDetails._EditTransId));

                    string sqlResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery.ToString());
                    if (string.IsNullOrEmpty(sqlResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData); return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess transPrint = new FusilTransPrintProcess();
                transPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] columnNames = null;
            FTransDeleteHelper fObj = new FTransDeleteHelper();

            // _viewModel._transId is filled by the helper, and a value of zero or less means
            // nothing was chosen.
            V2DeleteTransWindow dWindow = fObj.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                CYRARELTransHelper cyrarelObj = new CYRARELTransHelper();

                // Transfers use their own barcode check, which refuses the delete once the
                // transfer's barcodes have been executed.
                if (cyrarelObj.DeleteTransactionValidationForStockTransferBarcodes(_viewModel._transId))
                {
                    StringBuilder barcodeUpdateQuery = new StringBuilder();

                    // Undoes this transfer's stock movement as part of DeleteMechanism.
                    barcodeUpdateQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId));

                    return fObj.DeleteMechanism(this, columnNames, _configData, _viewModel._transId, dWindow.VoucherSeries, dWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), screenFunctionalityList, barcodeUpdateQuery.ToString(), showWindow);
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// A grid row can be removed only while none of its barcodes have been executed.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            CYRARELTransHelper cyrarelHelper = new CYRARELTransHelper();
            if (cyrarelHelper.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
                new CustomMessageBox(MessageType.Warning, "You cannot delete row because barcodes executed.").ShowDialog();

            return false;
        }

        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            // The helper changes rowData in place, and the same object is then returned to the
            // grid.
            new CYRARELModifyHelper().ProcessForSalesModifyRow(colsList, rowData, currentCellValue, this, _configData);
            return rowData;
        }
    }
}
