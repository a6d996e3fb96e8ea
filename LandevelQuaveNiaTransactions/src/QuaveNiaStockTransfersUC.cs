/*
 * Handles save, print, update and delete for a transaction screen that configures itself through
 * STDesign and adds a storage-bin check to validation. ValidTransaction first runs the base rules
 * and then BinValidation, which rejects a header whose FromStorageBin and ToStorageBin share the
 * same Id. Every save and update passes through that check. SaveProcess executes the generated
 * query and accepts only an empty result string; successful saves clear the form, while successful
 * updates refresh it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using System.Windows.Input;
using ZendaVan.LandevelDesigner;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaStockTransfersUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds design and config screen rules; passed to the query builders and to
        /// DeleteTransactionProcess.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaStockTransfersUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // STDesign supplies the initial entries; non-null config entries are appended so both
            // sets reach the queries.
            screenFunctionalityList = new STDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            KeyboardNavigation.SetTabNavigation(this._configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData { get => base.FMData; set => base.FMData = value; }

        /// <summary>
        /// The bins message appears only when base validation passes and the bin check fails; a
        /// base failure returns false without it.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if(BinValidation(_configData._headerData))
                {
                    return true;
                }
                new CustomMessageBox(MessageType.Information, "Bins (FromBin and ToBin) should not be same.").ShowDialog();
            }
            return false;
        }
        /// <summary>
        /// True only for a non-null header whose two bin Ids differ: FromStorageBin Id 4 with
        /// ToStorageBin Id 7 passes, while 4 with 4 fails. A null header also fails, and
        /// ValidTransaction then shows the same bins message.
        /// </summary>
        private bool BinValidation(FTransDynamicData headerData)
        {
            if (headerData != null)
            {
                // The From key is taken from FColumnNames and the To key from QuaveNiaColNames.
                if (!(headerData.GetCMDTValue(FColumnNames.FromStorageBin.ToString()).Id == (headerData.GetCMDTValue(QuaveNiaColNames.ToStorageBin.ToString()).Id)))
                    return true;
            }
            return false;
        }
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
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sbTable = new StringBuilder();
                sbTable.AppendLine(query);
                var strResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(sbTable.ToString());
                if (String.IsNullOrEmpty(strResult))
                {
                    // With postings enabled (WithoutPostings 0), the saved transaction gets an
                    // authorization status based on the footer's GrandTotal.
                    if (FMData.WithoutPostings == 0)
                    {
                        BFD _bfd = _fdh.GetBFD(FTabs.dgFooter.ToString(), _configData);
                        decimal GrandTotal = _bfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.GrandTotal.ToString());
                        new TransAuthHelper { }.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, GrandTotal);
                    }
                }
                return strResult;
            }
            return null;
        }
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                var strResult = SavingTransaction();
                // Length == 0 after the null check is the same test as String.IsNullOrEmpty: only
                // an empty result is success.
                if (strResult != null && strResult.Length == 0)
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }
        /// <summary>
        /// Saves first; printing and clearing follow only if the saved id, voucher series and
        /// voucher number pass CheckTransIdBeforePrint.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess { }.PrintTransactionProcess(FMData, _configData, 1);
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
            // No positive edit id means nothing is loaded for editing, so update returns false
            // silently.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string strResult = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    strResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(strResult);
                    if (String.IsNullOrEmpty(strResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Update, print, then refresh; the print step is skipped when the update fails.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess { }.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Whatever DeleteTransactionProcess returns, this method returns 0.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {

            }
            return 0;
        }
    }
}
