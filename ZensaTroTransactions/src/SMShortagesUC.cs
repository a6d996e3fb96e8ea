using ZensaTro.Transactions;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Shortage entry screen. Each save, edit or delete also updates current stock through
    /// SMCurrentStockHelper, in the same batch of queries as the voucher itself.
    /// </summary>
    public class SMShortagesUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Screen level functionality list
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        /// <summary>
        /// The constructor for shortages
        /// </summary>
        /// <param name="fmData"></param>
        public SMShortagesUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            // The pendings and stock ledger settings from the design come first, and the ones from
            // configuration are added after them. The delete and edit queries use this combined
            // list.
            screenFunctionalityList = new SMSHDesign(this).Functionality(_configData);

            // If the configuration has no list of its own, only the design list is used.
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            //Default tab navigation set to None
            KeyboardNavigation.SetTabNavigation(_configData.tabControl,
               KeyboardNavigationMode.None);
        }

        /// <summary>
        /// The event on Control Loaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        /// <summary>
        /// Property which executes when variable is assigned with value
        /// </summary>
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

        /// <summary>
        /// The method to validate the values based on the row definitions
        /// </summary>
        /// <returns></returns>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The method to save the current transaction
        /// </summary>
        /// <returns></returns>
        public override int SaveTransaction()
        {
            // Returns 1 even when validation or saving fails. The screen is cleared only after a
            // successful save, so entered data is kept when something goes wrong.
            if (SaveProcess())
            {
                base.TransClearProcess();
            }
            
            return 1;
        }

        /// <summary>
        /// The method which return messages after process the records
        /// </summary>
        /// <returns></returns>
        public override string SavingTransaction()
        {
            // The common query is built first because building it assigns _viewModel._transId,
            // which the check below needs.
            string preparedQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When no valid transaction id was produced, an error message is returned, so
            // SaveProcess does not treat it as success.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder queryStr = new StringBuilder();
                queryStr.AppendLine(preparedQry);

                //Update FCurrentStock
                SMCurrentStockHelper cs = new SMCurrentStockHelper();
                // The stock update reads rows inserted earlier in the same batch, so it must be
                // added after the voucher query.
                queryStr.AppendLine(cs.SMFCurrentStockUpdationQuery(_viewModel._transId));

                // An empty result means the batch ran. Any other text is read as an error message.
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr.ToString());
            }

            return "Invalid transaction id.";
        }

        /// <summary>
        /// The method which is used to save process the transaction
        /// </summary>
        /// <returns></returns>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string res = SavingTransaction();

                // A message is shown only for a non-empty result.
                if (string.IsNullOrEmpty(res))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// The method to save and print the transaction
        /// </summary>
        /// <returns></returns>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelTransPrintProcess pp = new LandevelTransPrintProcess();
                // Printing happens only after a successful save and before the screen is cleared,
                // so it still reads the saved screen data.
                pp.PrintTransactionProcess(FMData, _configData, 1);

                base.TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// The method which is used to update the current transaction
        /// </summary>
        /// <returns></returns>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to update the transaction
        /// </summary>
        /// <returns></returns>
        private bool UpdateProcess()
        {
            // Only vouchers loaded for editing, meaning a voucher with an id above zero, can be
            // updated.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder queryStr = new StringBuilder();

                    SMCurrentStockHelper cs = new SMCurrentStockHelper();
                    // Order matters: the stock ledger is backed up before the update query changes
                    // it, and current stock is rebuilt only afterwards from the updated rows.
                    queryStr.AppendLine(cs.SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    queryStr.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    queryStr.AppendLine(cs.SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));

                    string updateResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr.ToString());
                    if (string.IsNullOrEmpty(updateResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The method which is used to update print the transaction
        /// </summary>
        /// <returns></returns>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess pp = new LandevelTransPrintProcess();
                pp.PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to delete the transaction
        /// </summary>
        /// <param name="showWindow"></param>
        /// <returns></returns>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The method which is used to delete the process
        /// </summary>
        /// <param name="screenFunctionalityList"></param>
        /// <param name="showWindow"></param>
        /// <returns></returns>
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] splQueries = null;

            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            // The delete dialog sets _viewModel._transId. A value of 0 or less means nothing was
            // chosen.
            var dltWindow = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(LandevelEnums.FCols.VN.ToString()).ToString(),
                FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                StringBuilder queryStr = new StringBuilder();

                //Update FCurrentStock
                queryStr.AppendLine(new SMCurrentStockHelper().SMUpdateFcurrentStockQueryInDelete(_viewModel._transId));

                return deleteHelper.DeleteMechanism(this, splQueries, _configData, _viewModel._transId,
                    dltWindow.VoucherSeries, dltWindow.VoucherNo, FMData,
                    _configData._headerData.GetStringTValue(LandevelEnums.FCols.VN.ToString()).ToString(),
                    screenFunctionalityList, queryStr.ToString(), showWindow);
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to validate the row before deleting it
        /// </summary>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            SMTransHelper smth = new SMTransHelper();
            // A row can be removed only when its barcodes have not been used by later
            // transactions.
            if (smth.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Warning, "You cannot delete row because barcodes executed.").ShowDialog();
                return false;
            }
        }
    }
}
