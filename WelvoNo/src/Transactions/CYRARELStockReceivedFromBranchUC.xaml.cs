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
    public class CYRARELStockReceivedFromBranchUC : CYRARELPurchaseMasterTransaction
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public CYRARELStockReceivedFromBranchUC(TalleTor.Constants.LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            // The screen's design functionality comes first, and any configured extras are
            // appended after it. This list drives the save, edit and delete queries.
            screenFunctionalityList = new RGFSRFBDesign(this).Functionality(_configData);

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
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Checks that the entered quantities agree with the scanned barcodes, using the id
        /// selected in the ExecutedBackup header field.
        /// </summary>
        public bool ValidTransactionValues()
        {
            long _executedBackup = _configData._headerData.GetCMDTValue(FCols.ExecutedBackup.ToString()).Id;                        

            CYRARELTransHelper cyrarelObj = new CYRARELTransHelper();

            if (cyrarelObj.BarcodeValidationProcess(_configData, _executedBackup))
                return true;
            else
            {
                new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Always returns 1. After a successful save the form is cleared rather than refreshed,
        /// ready for a new voucher.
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
                // Current stock is updated in the same batch as the voucher insert, so the two are
                // executed together.
                sb.AppendLine(new CYRARELCurrentStockHelper().RGFFCurrentStockUpdationQuery(_viewModel._transId));
                                               
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }
        /// <summary>
        /// The save uses the base ValidTransaction, which does not include the quantity and barcode
        /// check in ValidTransactionValues.
        /// </summary>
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
        /// Saves before printing, and clears the form only when the voucher is confirmed to exist.
        /// Always returns true.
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

                    // Order matters here. The stock ledger for the voucher is backed up first,
                    // then the voucher is rewritten, and then current stock is recalculated from
                    // the edited rows. All three run as one batch.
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

            // On return, _viewModel._transId holds the chosen voucher's id. Zero or less means the
            // user picked nothing.
            V2DeleteTransWindow dWindow = fObj.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                CYRARELTransHelper cyrarelObj = new CYRARELTransHelper();

                // The delete is blocked once any of the voucher's barcodes have been executed.
                if (cyrarelObj.DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder barcodeUpdateQuery = new StringBuilder();

                    // Reverses this voucher's effect on current stock as part of DeleteMechanism's
                    // delete.
                    barcodeUpdateQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId));
                   
                    return fObj.DeleteMechanism(this, columnNames, _configData, _viewModel._transId, dWindow.VoucherSeries, dWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), screenFunctionalityList, barcodeUpdateQuery.ToString(), showWindow);
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }
        
    }
}
