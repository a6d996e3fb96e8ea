/*
 * Runs the purchase orders cancellation screen on the purchase master transaction base, with a
 * functionality list built from POCDesign plus any entries on the shared config. Save, print,
 * update and delete all pass that list to their query builders or to the base delete process. When
 * the transaction id check fails, SavingTransaction returns null instead of a message. SaveProcess
 * requires an exactly empty result, so both null and a database error message lead to the error
 * box.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaPurchaseOrdersCancellationUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the POCDesign entries first, then any from _configData; it is set once in the
        /// constructor and shared by the save, update and delete paths.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaPurchaseOrdersCancellationUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            this.FMData = fmData;
            // Needs the _configData prepared by the base constructor, and passes this control to
            // the designer.
            screenFunctionalityList = new POCDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Stops Tab key navigation within the config's tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);

        }

        #region Base Events
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        public override TalleTor.Constants.LandevelMenuItemData FMData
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
        #endregion

        #region Transaction Functions
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns 1; the screen is cleared only when SaveProcess reports success.
        /// </summary>
        public override int SaveTransaction()
        {
            if (this.SaveProcess())
            {
                base.TransClearProcess();
            }
            return 1;
        }
        public override string SavingTransaction()
        {
            string screenQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // The query is run only when the transaction id passes the check; otherwise null is
            // returned, which callers treat as a failure.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder queryBuilder = new System.Text.StringBuilder();
                queryBuilder.AppendLine(screenQuery);
                string resultMessage = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryBuilder.ToString());
                if (string.IsNullOrEmpty(resultMessage))
                {
                    // When WithoutPostings is 0, the header TransTotal, e.g. 820.50, is recorded
                    // for authorization against the menu item id and transaction id.
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal total = _configData._headerData.GetDecimalTValue(FColumnNames.TransTotal.ToString());
                        new TransAuthHelper().SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, total);
                    }
                }
                return resultMessage;
            }
            return null;
        }
        public bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                string resultMessage = this.SavingTransaction();
                // The combined test passes only for an empty string; IsNullOrEmpty alone would
                // also accept the null returned after a failed id check.
                if (resultMessage != null && string.IsNullOrEmpty(resultMessage))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Saves, then prints only if the id check before printing passes, and clears only after
        /// printing; the return value is true whatever happened.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (this.SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }
        #endregion

        #region Edit Functions
        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            // Updates apply only when an edit id above zero is loaded; otherwise false is returned
            // without validation.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    string DbQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string resultMessage = new GetDataBaseResultHelper().ExecuteQueryFromDB(DbQuery);
                    if (string.IsNullOrEmpty(resultMessage))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Printing follows only a successful update, and the screen is refreshed after it; 0 is
        /// returned either way.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }
        #endregion

        #region Delete Function
        /// <summary>
        /// Passes the functionality list and showWindow to the base delete process and returns 0
        /// regardless of its result.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            var retVal = this.DeleteTransactionProcess(screenFunctionalityList, showWindow);
            if (retVal == 1)
            {
            }
            return 0;
        }

        #endregion
    }
}
