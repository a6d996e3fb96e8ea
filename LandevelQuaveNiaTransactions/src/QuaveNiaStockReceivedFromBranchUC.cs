/*
 * Runs the save, print, update and delete actions of a transaction screen derived from
 * QuaveNiaPurchaseMasterTransaction. The constructor builds screenFunctionalityList, and every
 * query builder used here receives it. Save and print share SaveProcess, which validates, executes
 * the generated query and counts an empty database result string as success. Update and
 * update-print share UpdateProcess, which acts only when an edit transaction id is loaded. They
 * finish with RefreshTransaction rather than TransClearProcess.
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
    public class QuaveNiaStockReceivedFromBranchUC : QuaveNiaPurchaseMasterTransaction
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaStockReceivedFromBranchUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // Design entries come first and config entries are appended after them; the null check
            // avoids an ArgumentNullException from AddRange when the config supplies none.
            screenFunctionalityList = new SRFBDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None the Tab key does not move focus through the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(this._configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        public override LandevelMenuItemData FMData { get => base.FMData; set => base.FMData = value; }

        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; the form is cleared only on success, so
        /// rejected input stays on screen.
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
        /// Returns null when CheckTransId rejects the current id; otherwise returns the database
        /// result string, which callers treat as success only when it is empty.
        /// </summary>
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
                    // Authorization status is set only after a successful save and only when
                    // WithoutPostings is 0, using the footer's GrandTotal as the amount.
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
                // Both null (id check failed) and a non-empty result string reach the generic
                // error box; a failed validation shows no box here.
                if (strResult != null && String.IsNullOrEmpty(strResult))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }
        /// <summary>
        /// Printing needs a successful save plus a passing check of id, voucher series and voucher
        /// number; true is returned in every case.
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
            // An edit id of 0 or below means no saved transaction is being edited, so nothing is
            // validated or executed.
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
        /// Deletion is delegated to DeleteTransactionProcess with the screen's functionality list;
        /// this method returns 0 whatever that call returns.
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
