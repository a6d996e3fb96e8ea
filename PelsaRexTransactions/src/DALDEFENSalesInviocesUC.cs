/*
 * Runs a sales-invoice screen on top of a master transaction base, covering validation, save,
 * update, print, edit and delete. The constructor builds one screen-functionality list, and every
 * save, update and delete query builder gets that list. Save and print both go through
 * SaveProcess: the base checks run first, then an ordered chain of invoice checks, then one
 * database batch that inserts the voucher and updates stock. Update needs an edit id above zero
 * and runs a stock-ledger backup, the update query and a stock update in one batch. Editing and
 * deleting are refused when a database lookup reports that the card amount has been settled.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace PelsaRex.Transactions
{
    public class DALDEFENSalesInviocesUC : DALDEFENMasterTransaction
    {
        #region Variables

        /// <summary>
        /// Functionality entries from the invoice design come first, followed by any entries from
        /// the configuration. The save query, the update query and the delete mechanism all receive
        /// this list.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

        #endregion Variables

        #region Constructor

        public DALDEFENSalesInviocesUC(LandevelMenuItemData fmData) : base(fmData)
        {
            base.FMData = fmData;
            // This replaces the list created by the field initializer. The design entries are
            // added before the configuration entries, so they appear first in the list.
            screenFunctionalityList = new DALDEFENSaleInvoiceDesign(this).Functionality(_configData);
            // When the configuration has no list of its own, only the design entries are kept.
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // With KeyboardNavigationMode.None, the Tab key does not move focus through the
            // elements of the tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #endregion Constructor

        #region Common Methods
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // The base load runs first, and then focus is sent to the product or alias field of
            // the loaded screen.
            base.BaseTransaction_Loaded(sender, e);
            new DALDEFENTransHelper().ProductOrAliasFocus(_configData);
        }

        /// <summary>
        /// Reads and writes go straight to the base property; nothing is added here.
        /// </summary>
        public override LandevelMenuItemData FMData
        {
            get { return base.FMData; }
            set { base.FMData = value; }
        }
        #endregion Common Methods

        #region Overridden methods

        #region Validation Methods

        /// <summary>
        /// The invoice-specific checks run only when the base validation passes, so a base failure
        /// stops the process before any invoice warning is shown.
        /// </summary>
        public override bool ValidTransaction()
        {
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
            // The checks run in a fixed order: credit/finance exclusivity, required balance,
            // barcodes, exchange amount, bill value. The first check that fails shows its warning
            // and returns false, and the later checks do not run. Each else belongs to the
            // innermost unmatched if, so the last warning in the text goes with the first check.
            if (CBAndFinancingValidation())
                if (ValidateTransactionRequiredFields(_configData))
                    if (BarcodeValidation())
                        if (ValidateExchangeValue(_configData))
                            if (BillValueValidation())
                                return true;
                            else
                                new CustomMessageBox(MessageType.Warning, "Collection Amount should not be less than Bill Value.").ShowDialog();
                        else
                            new CustomMessageBox(MessageType.Warning, "Exchange Amount should not be less than Bill Balue.").ShowDialog();
                    else
                        new CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.").ShowDialog();
                else
                    new CustomMessageBox(MessageType.Warning, "There is no Balance for Financing/Credit Bill.").ShowDialog();
            else
                new CustomMessageBox(MessageType.Warning, "Credit Bill and Financing Bill should not be allowed in single Invoice.").ShowDialog();
            return false;
        }
        /// <summary>
        /// This reads the shared _configData field. When the exchange amount is above zero it must
        /// not exceed FinalAmount: exchange 500 with a final amount of 400 returns false. An
        /// exchange amount of zero skips the comparison.
        /// </summary>
        private bool ValidateExchangeValue(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalTValue(DALDEFENColNames.ExchangeAmt.ToString()) > 0)
            {
                if (_configData._headerData.GetDecimalTValue(FCols.FinalAmount.ToString()) < _configData._headerData.GetDecimalTValue(DALDEFENColNames.ExchangeAmt.ToString()))
                {
                    return false;
                }
            }
            return true;
        }
        private bool CBAndFinancingValidation()
        {
            // A header with both IsFinance and CreditBill set is rejected. Any other combination
            // passes.
            if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()) && _configData._headerData.GetBooleanTValue(FCols.CreditBill.ToString()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finance bills and credit bills both need a positive balance. A bill with neither flag
        /// passes without the balance check.
        /// </summary>
        private bool ValidateTransactionRequiredFields(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else if (_configData._headerData.GetBooleanTValue(FCols.CreditBill.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            else return true;
        }
        /// <summary>
        /// The balance must be strictly positive. A balance of zero or less returns false.
        /// </summary>
        private bool ValidateBalanceValue(FTransFeaturesData configData)
        {
            if (_configData._headerData.GetDecimalTValue(FCols.Balance.ToString()) > 0)
            {
                return true;
            }
            return false;
        }
        private bool BarcodeValidation()
        {
            // When the WOI flag is set, the barcode check is skipped entirely. Otherwise the rows
            // of the DALDEFENBodyTop grid are checked.
            if (!_configData._headerData.GetBooleanTValue(DALDEFENColNames.WOI.ToString()))
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.DALDEFENBodyTop.ToString(), _configData);
                if (BarcodeValidationWhileSave(bfd))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A positive balance is allowed only on finance or credit bills. For example, a balance of
        /// 100 on a bill with neither flag returns false. A balance of zero or less always passes.
        /// </summary>
        private bool BillValueValidation()
        {
            if (_configData._headerData.GetDecimalTValue(FCols.Balance.ToString()) > 0)
            {
                if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()) || _configData._headerData.GetBooleanTValue(FCols.CreditBill.ToString()))
                {
                    return true;
                }
                else return false;
            }
            else
                return true;
        }
        /// <summary>
        /// isBarcodeOk starts as false, so an empty grid returns false. Rows whose HSNType is 1
        /// need a matching barcode count, rows whose HSNType is 4 need a matching composite count,
        /// and all other rows pass. The first row that fails ends the loop with false.
        /// </summary>
        public bool BarcodeValidationWhileSave(BFD bfd)
        {
            bool isBarcodeOk = false;
            List<FTransDynamicData> dtBodyRows = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < dtBodyRows.Count; i++)
            {
                if (dtBodyRows[i].GetIntTValue(FCols.HSNType.ToString()).Equals(1))
                {
                    if (BarcodeValidationCheck(dtBodyRows[i]))
                    {
                        isBarcodeOk = true;
                    }
                    else
                        return false;
                }

                else if (dtBodyRows[i].GetIntTValue(FCols.HSNType.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheckForComposite(dtBodyRows[i]))
                    {
                        isBarcodeOk = true;
                    }
                    else
                        return false;
                }
                else
                    isBarcodeOk = true;
            }

            return isBarcodeOk;
        }
        private bool BarcodeValidationCheck(FTransDynamicData rowData)
        {
            // Appending "" turns a null value into an empty string, so a missing barcode value
            // fails here.
            if (!string.IsNullOrEmpty(rowData.GetTValue(FCols.BarcodeString.ToString()) + ""))
            {
                // The barcode string is split on commas, and the number of parts must equal SQty.
                // For example, "A1,A2,A3" with SQty 3 passes. A fractional SQty such as 2.5 can
                // never match a whole-number count.
                string[] barcodeList = rowData.GetTValue(FCols.BarcodeString.ToString()).ToString().Split(',');
                if (barcodeList != null && barcodeList.Count() > 0)
                {
                    if (barcodeList.Count() == rowData.GetDecimalTValue(FCols.SQty.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool BarcodeValidationCheckForComposite(FTransDynamicData rowData)
        {
            // The value must actually be a List of CommonMstData. Any other type, or null, returns
            // false.
            if (rowData.GetTValue(FCols.CompositeQtyForBarcodeValidation.ToString()) != null && rowData.GetTValue(FCols.CompositeQtyForBarcodeValidation.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcodeList = rowData.GetTValue(FCols.CompositeQtyForBarcodeValidation.ToString()) as List<CommonMstData>;
                if (barcodeList != null)
                {
                    // The list must hold exactly twice the quantity: SQty 3 needs 6 entries.
                    if (barcodeList.Count() == (rowData.GetDecimalTValue(FCols.SQty.ToString()) * 2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion Validation Methods

        #region Master Methods

        /// <summary>
        /// The screen is cleared only after a successful save. The method returns 1 whether or not
        /// the save succeeded.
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
        /// Validation comes first and then the database batch runs. An empty string from
        /// SavingTransaction means success. After success the post-save message is shown, and an
        /// SMS is sent when SendSMS is set.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string result = SavingTransaction();
                // A null result means the transaction id check failed and no query ran. A
                // non-empty result is a database message. Both cases count as failure.
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    if (_configData.SendSMS) new SMSAdvHelper().SMSProcess(FMData, _configData);
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Saving, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        public override string SavingTransaction()
        {
            // The PR numbers in the composite body are updated on the shared configuration, and
            // _configData is replaced by the value returned.
            _configData = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, FCols.CompositeData.ToString());
            FTransFeaturesData dcd = _dexph.GetButtonConfigData(_configData, FCols.PrintButton.ToString());
            dcd = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(dcd, FCols.CompositeData.ToString());
            // For finance bills, Balance is copied into a FinancierBalance header member before
            // the query is built, so the query includes it.
            if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()))
            {
                _configData._headerData.AddMemberToDict(DALDEFENColNames.FinancierBalance.ToString(), FDataTypes.@decimal.ToString(), _configData._headerData.GetDecimalTValue(FCols.Balance.ToString()));
            }
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // The insert query and the current-stock update for this transaction id are joined
            // into one batch and run in a single call. If the id check fails, nothing runs and
            // null is returned.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(query);
                sb.AppendLine(new CurrentStockHelper().EHAFCurrentStockUpdationQuery(_viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return null;
        }
        /// <summary>
        /// Printing happens only after a successful save and a passing id/series/number check, and
        /// the screen is cleared after the print. The method returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }
        /// <summary>
        /// The screen is refreshed only when the update succeeds. The method returns 0 either way.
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
        /// After the base edit loads an existing voucher (edit id above zero), the Store combo box
        /// is disabled so the store cannot change while editing.
        /// </summary>
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
            if (_configData._editTransDetails._EditTransId > 0)
            {
                FTransValuesData element = _configData._headerData.GetValue(FCols.Store.ToString());

                if (element != null && element.Element != null && element.Element is ComboBox)
                {
                    ComboBox cb = element.Element as ComboBox;
                    if (cb != null)
                    {
                        cb.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// The card-settlement check uses the edit id in _configData, not the editTransId argument.
        /// A settled card amount blocks the edit with a warning.
        /// </summary>
        public override bool ValidateEditTranaction(long editTransId)
        {
            if (CardSettleValidation(_configData._editTransDetails._EditTransId))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Saving, "Voucher can't edit. because of card amount setteled in card settelement.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Updating requires a loaded voucher and full validation. The batch order is: stock-ledger
        /// backup for the edit id, then the update query, then the stock update for the edit. An
        /// empty result means success and triggers the post-update message.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    if (_configData._headerData.GetBooleanTValue(DALDEFENColNames.IsFinance.ToString()))
                    {
                        _configData._headerData.AddMemberToDict(DALDEFENColNames.FinancierBalance.ToString(), FDataTypes.@decimal.ToString(), _configData._headerData.GetDecimalTValue(FCols.Balance.ToString()));
                    }
                    _configData = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(_configData, FCols.CompositeData.ToString());
                    FTransFeaturesData dcd = _dexph.GetButtonConfigData(_configData, FCols.PrintButton.ToString());
                    dcd = new DALDEFENTransHelper().UpdatePRNoInCompositesBody(dcd, FCols.CompositeData.ToString());

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(new CurrentStockHelper().DALDEFENStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sb.AppendLine(new CurrentStockHelper().DALDEFENCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Saving, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Printing runs only after a successful update, and the screen is refreshed after the
        /// print.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// This hands off to DeleteTransactionProcess. The method returns 0 whatever that process
        /// returns.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {

            }
            return 0;
        }

        /// <summary>
        /// The query yields 1 for a matching PendingBranch row whose PendingBranchId is above zero,
        /// and 0 otherwise. A result of "0" or no result at all allows the action; any other value
        /// blocks it.
        /// </summary>
        public bool CardSettleValidation(long transId)
        {

            string qry = "select case when PendingBranchId > 0 then 1 else 0 end from dbo.FPendingBranch where PendingBranchId = " + transId;
            string result = new GetDataBaseResultHelper().GetResultFromDB(qry);
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                    return true;
                else
                    return false;
            }
            else return true;
        }
        /// <summary>
        /// The delete helper may show a window, chosen by showWindow, and returns the selected id
        /// through _viewModel._transId. When that id is positive and the card amount is not
        /// settled, a stock-reversal query is built and DeleteMechanism's result is returned. All
        /// other cases return 0.
        /// </summary>
        private int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] oldData = null;
            V2DeleteTransWindow v2Window = new FTransDeleteHelper().DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.VoucherType.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                if (CardSettleValidation(_viewModel._transId))
                {
                    string currentStockQuery = new CurrentStockHelper().DALDEFENUpdateFcurrentStockQueryInDelete(_viewModel._transId);
                    return new FTransDeleteHelper().DeleteMechanism(this, oldData, _configData, _viewModel._transId, v2Window.VoucherSeries, v2Window.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.VoucherType.ToString()).ToString(), screenFunctionalityList, currentStockQuery, showWindow);
                }
                else
                {
                    new CustomMessageBox(MessageType.Saving, "Voucher can't delete because of card amount setteled in card settelement.").ShowDialog();

                }
            }
            return 0;
        }

        #endregion Master Methods

        #region Button Process

        /// <summary>
        /// Only header columns, whose Address starts with "H", named "BA" open the bills
        /// adjustment. The base ButtonProcess still runs afterward for every button.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.DALDEFENBodyBottom.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BA": BAButtonProcess(); break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);

        }
        /// <summary>
        /// The adjustment window is filtered to the CreditNote pending type. It is created with the
        /// header data and disposed when the using block ends.
        /// </summary>
        private void BAButtonProcess()
        {
            int filter = Convert.ToInt32(PendingType.CreditNote);
            using (ZendaVan.FusilDesigner.FBillsAdjustments transRow = new ZendaVan.FusilDesigner.FBillsAdjustments(_configData._headerData, filter))
            {

            }
        }

        #endregion Button Process

        #endregion Overridden methods
    }
}
