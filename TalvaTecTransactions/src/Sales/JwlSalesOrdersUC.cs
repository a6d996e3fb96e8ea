/*
 * Drives the sales orders screen with the same save, update, print and delete flow as the other
 * Jwl transaction screens, each step building query text that runs as one batch. SavingTransaction
 * returns null when the transaction id check fails, and SaveProcess counts only an empty string as
 * success, so a failed check ends in the error box. Updates need a transaction opened for editing
 * and refresh the screen afterwards, while a successful save clears it. Delete is overridden here
 * so that it names FTransLinkedData and passes a stock query for the deleted id.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using TalleTor;
using System.Windows.Media.Animation;
using GarlaRex;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen;

namespace TalvaTec.Transactions.Sales
{
    internal class JwlSalesOrdersUC : JwlSalesMasterTransaction
    {
        /// <summary>
        /// Collected in the constructor and shared by the save query, the edit query and the delete
        /// process.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public JwlSalesOrdersUC(LandevelMenuItemData fmData) : base(fmData)
        {
            this.FMData = fmData;
            screenFunctionalityList = new TalvaTec.Transactions.InfinityJwlDesigns.JwlSODesign(this).Functionality(_configData);
            // Entries from the configuration, when present, are appended after the design's own
            // entries.
            if(_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            //keyboard nevigation
            _configData.tabControl.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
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

        #region Save, Edit and Delete

        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns 1 in every case; the outcome of SaveProcess shows only through the cleared form
        /// or the message boxes.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                this.TransClearProcess();
            }
            return 1;
        }

        public bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                string result = this.SavingTransaction();
                // The null test separates a failed id check, which returns null, from a successful
                // batch, which returns an empty string. Both null and any error text lead to the
                // error box.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    this._viewModel.GetMsgAfterSave(this._configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override string SavingTransaction()
        {
            string query = this._viewModel.GetFTransCommonQuery(this._configData, FMData, screenFunctionalityList);
            // If the id check does not pass, no query runs and null comes back.
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(query);
                // The stock update for the new _transId is appended after the insert query, so
                // both go to the database in one ExecuteQueryFromDB call.
                sb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(this._viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return null;
        }

        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
            {
                this.RefreshTransaction();
            }
            return 0;
        }

        bool UpdateProcess()
        {
            // An _EditTransId of 0 or less means nothing is open for editing; the method then
            // returns false with no message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    // The stock ledger backup comes first in the batch, then the update of the
                    // transaction, then the stock update for edit, all sent as one string.
                    sb.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, FMData));
                    sb.AppendLine(new ZendaVan.BriroRen.JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                // Printing happens only after a successful update, and the screen is refreshed
                // after printing.
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // The result of DeleteTransactionProcess is discarded, and callers always get 0.
            this.DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            // FTransLinkedData is the only table named here; it is passed to DeleteMechanism
            // together with the screen's functionality list.
            string[] tables = { FTables.FTransLinkedData.ToString() };
            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            // The helper writes the id of the transaction to delete into _viewModel._transId
            // through the out parameter. A value of 0 or less skips DeleteMechanism, and the
            // method returns 0.
            var result = deleteHelper.DeleteTransactionProcess(this._configData._headerData.GetStringTValue(FCols.FMPrefix.ToString()), FMData, out _viewModel._transId, showWindow);
            if (this._viewModel._transId > 0)
            {
                // The query that updates current stock for the deleted id is passed to
                // DeleteMechanism as query2, along with the voucher series and number from the
                // first call's result.
                string query2 = new JwlCurrentStockHelper().JwlUpdateFcurrentStockQueryInDelete(this._viewModel._transId);
                return deleteHelper.DeleteMechanism(this, tables, this._configData, this._viewModel._transId, result.VoucherSeries,result.VoucherNo,
                    FMData, _configData._headerData.GetStringTValue(FCols.FMPrefix.ToString()), screenFunctionalityList, query2, showWindow);
            }
            return 0;
        }
        #endregion
    }
}
