/*
 * Drives a card settlement entry screen on top of DALDEFENMasterTransaction. The constructor
 * builds a screen functionality list, and that list later feeds the save, update and delete
 * queries. Save and print both go through SaveProcess. It validates, builds the common transaction
 * query, runs it only when the transaction id check passes, and counts an empty result string as
 * success. Update and update-print go through UpdateProcess, which needs an edit transaction id
 * above zero. BodyValuesFilling keeps the header PendingBalance in step with the grid rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;

namespace PelsaRex.Transactions
{
    public class DALDEFENCardSettlementUC : DALDEFENMasterTransaction
    {
        /// <summary>
        /// Built once in the constructor and passed unchanged to the common save query, the edit
        /// query and the delete process, so an entry added here affects all three.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;
        private bool isViewTransaction = false;

        public DALDEFENCardSettlementUC(LandevelMenuItemData fmData)
             : base(fmData)
        {
            FMData = fmData;
            // The design entries for this screen come first, and any list carried in the config
            // data is appended after them. A null config list leaves just the design entries.
            screenFunctionalityList = new CSDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
            // Runs only after the base loaded handler has returned, so the focus helper works on
            // config data the base setup has already prepared.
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

        #region Save Transaction
        public override bool ValidTransaction()
        {
            // No screen-specific checks are added here; the result is exactly the base validation.
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }

        public override int SaveTransaction()
        {
            // Returns 1 whether or not the save succeeded. Only a successful save clears the
            // screen for the next entry.
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        private bool SaveProcess()
        {
            // A failed validation returns false without showing the error box below.
            if (ValidTransaction())
            {
                var result = SavingTransaction();
                // SavingTransaction returns null when the transaction id check fails and a
                // non-empty string when the database call reports something. Only an empty string
                // counts as success, so both other cases show the error box.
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
            // The query text is built first, but it is executed only when CheckTransId accepts the
            // current _viewModel._transId; otherwise null is returned.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine(transBuilder);
                // The single AppendLine adds a trailing line break to the query text before it
                // goes to the database.
                var result = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                return result;
            }
            else
                return null;
        }

        private string PendingBranchQuery()
        {
            string transBuilder = string.Empty;

            BFD cardSettlementBFD = _fdh.GetBFD(FTabs.Products.ToString(), _configData);
            for (int i = 0; i < cardSettlementBFD.dgBody._bodyDataSource.Count(); i++)
            {
                if (cardSettlementBFD.dgBody._bodyDataSource[i].GetBooleanTValue(FColumnNames.PBSelected.ToString()))
                {
                    Dictionary<string, object> dicData = new Dictionary<string, object>();
                    dicData.Add(DALDEFENColNames.TransId.ToString(), _viewModel._transId);
                    dicData.Add("PendingBranchId", cardSettlementBFD.dgBody._bodyDataSource[i].GetStringTValue(DALDEFENColNames.TransId.ToString()));
                    transBuilder += new ZendaVan.BriroRen.TransHelper.PrepareQueryHelper().PrepareInsertQuery(FTables.PendingBranch.ToString(), dicData);
                }
            }
            return transBuilder;
        }

        public override bool PrintTransaction()
        {
            // Printing happens only after a successful save and when CheckTransIdBeforePrint
            // accepts the id, series and voucher number. The method returns true in every case.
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
        #endregion

        #region Update Transaction
        public override int UpdateTransaction()
        {
            // Returns 0 in every case; the screen is refreshed only after a successful update.
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // Only an edit session with an id above zero can update. Otherwise nothing is
            // validated and false is returned.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string transEdit = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    var result = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(transEdit);
                    // Unlike SaveProcess, a null result also counts as success here, because only
                    // IsNullOrEmpty is checked.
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
            // Print runs only after the update succeeded, and the refresh comes after the print.
            if (UpdateProcess())
            {
                LandevelTransPrintProcess ftPrint = new LandevelTransPrintProcess();
                ftPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion

        public override int DeleteTransaction(bool showWindow)
        {
            // Returns 0 whatever DeleteTransactionProcess reports.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {

            }
            return 0;
        }

        /// <summary>
        /// The header PendingBalance becomes the sum of CSPendingBalance over rows marked Settled,
        /// plus the current row's balance. For example, settled rows of 100 and 50 with a current
        /// row of 30 give 180. If the current row is already marked Settled, it is counted once.
        /// </summary>
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // The current grid rows come from _dexph. Only rows whose Settled flag is true enter
            // the sum below.
            List<FTransDynamicData> bodyDs = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodyDs != null)
            {
                decimal pendingAmt = bodyDs.Where(x => x.GetBooleanTValue(DALDEFENColNames.Settled.ToString())).Sum(x => x.GetDecimalTValue(DALDEFENColNames.CSPendingBalance.ToString()));
                // A settled row already in the list is in pendingAmt, so its amount here is 0. Any
                // other row adds its own CSPendingBalance. For example, a settled row of 40 not
                // yet in the list adds 40 to the settled sum.
                decimal amount = rowData.GetBooleanTValue(DALDEFENColNames.Settled.ToString()) && bodyDs.Contains(rowData) ? 0 : rowData.GetDecimalTValue(DALDEFENColNames.CSPendingBalance.ToString());
                // The whole total is recomputed from all rows on each call and written to the
                // header under the PendingBalance key, rather than adjusted by a difference.
                _configData._headerData.AssignKeyValue(DALDEFENColNames.PendingBalance.ToString(), pendingAmt + amount);
            }
        }
    }
}
