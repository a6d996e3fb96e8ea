/*
 * Drives a purchase voucher screen whose functionality list comes from the PVDesign layout plus
 * any list in the configuration data. Validation adds the RRPPriceListValidation check to the base
 * checks. A successful save, meaning one whose database result is empty, calls UpdateRRP before
 * the post-save message and before the screen is cleared. Printing reuses that save path, while
 * updates need an edit id above zero and refresh the screen afterwards. Button clicks always end
 * in the base handler with the header data.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using TalleTor.Helpers;
using System.Windows.Controls.Primitives;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaPurchaseVouchersUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the PVDesign entries first, then any entries from _configData; it is passed to the
        /// insert, update and delete query builders.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaPurchaseVouchersUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new PVDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Sets Tab navigation on the tab control to None, so the Tab key does not move focus
            // through it or its children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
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
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                // Runs only after the base checks pass; failing either check makes the transaction
                // invalid, which blocks save, print and update.
                if (_viewModel.RRPPriceListValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            // Returns 1 whatever the outcome; clearing happens only after a successful save.
            return 1;
        }
        public override string SavingTransaction()
        {
            string commonItemQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // The query is built before this check; a failing check returns null, which
            // SaveProcess treats as a failure.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sqlQuery = new System.Text.StringBuilder();
                sqlQuery.AppendLine(commonItemQuery);
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // Authorization status is set from the header's net amount only when
                    // WithoutPostings is 0.
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal transNetAmount = _configData._headerData.GetDecimalTValue(FColumnNames.TransNetAmount.ToString());
                        new TransAuthHelper().SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, transNetAmount);
                    }
                }
                return result;
            }
            return null;
        }
        /// <summary>
        /// Runs validation, the save, UpdateRRP and the post-save message, but leaves clearing to
        /// SaveTransaction and PrintTransaction.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string transSaveResult = SavingTransaction();
                // A null result from a failed id check does not pass this test.
                if (transSaveResult != null && transSaveResult.Length == 0)
                {
                    // Runs only after the save query succeeded, and before the post-save message.
                    _viewModel.UpdateRRP(_configData);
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
        public override bool PrintTransaction()
        {
            // Prints only after a successful save and a passing CheckTransIdBeforePrint; the
            // method returns true regardless.
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.PrintTypes.Print);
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
            // With _EditTransId at 0 or below nothing is validated or run; otherwise an empty
            // update result means success.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string queryValue = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string transUpdateResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryValue);
                    if (string.IsNullOrEmpty(transUpdateResult))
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
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.PrintTypes.Print);
                RefreshTransaction();
            }
            return 0;
        }
        public override int DeleteTransaction(bool showWindow)
        {
            // Returns 0 whatever DeleteTransactionProcess reports.
            if(DeleteTransactionProcess(screenFunctionalityList, showWindow)==(int)LandevelEnums.ProcessResults.Success)
            {

            }
            return 0;
        }
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);
                // Address must not be null here, since StartsWith is called on it.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {

                    }
                }
            }
            // Reached for every click, whether or not columnData is null; the base gets
            // _configData._headerData in place of rowData.
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
    }
}
