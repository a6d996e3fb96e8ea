/*
 * A transaction screen built on the purchase master base class that saves, prints, updates and
 * deletes entries through inherited helpers and the view model. Its constructor merges the
 * functionality entries supplied by its design object with any held in the configuration, and that
 * merged list feeds every save query, edit query and delete call. A save validates, runs the
 * common transaction query, then records authorisation against the grid footer's amount when
 * postings are enabled. Print and update-print run only after the save or update step succeeds.
 * Throughout, an empty result text from the database means success, and any other text brings up a
 * generic error dialog.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using TalleTor;
using System.Windows;
using System.Windows.Input;
using ZendaVan.LandevelDesigner;
using System.Windows.Documents;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using Landevel.QuaveNia.Transactions;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaShortagesUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the merged functionality list; the save, edit and delete paths all read it after
        /// the constructor has filled it.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
        public QuaveNiaShortagesUC(LandevelMenuItemData fmData)
            : base(fmData)

        {
            FMData = fmData;
            // The design object is given this screen; its entries go first and the configuration's
            // entries are added after them, but only when the configuration list is not null.
            SHDesign shD = new SHDesign(this);

            screenFunctionalityList = shD.Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // Tab key movement inside the configured tab control is disabled.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }


        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        public override LandevelMenuItemData FMData
        {
            get { return base.FMData; }
            set
            {
                base.FMData = value;
            }
        }
        /// <summary>
        /// Passes the base validation result straight through; it gates both the save and the
        /// update paths.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
                return true;
            else
                return false;
        }
        /// <summary>
        /// The screen is cleared only when the save succeeds, yet 1 is returned in both cases, so
        /// the outcome cannot be read from the return value.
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
            // Building the query comes first, so it happens even when the transaction id check
            // below fails.
            string strSQLCommand = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // If the transaction id check fails, the method returns a failure text without running
            // any query, so SaveProcess reports the save as failed.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder fQueries = new StringBuilder();
                fQueries.AppendLine(strSQLCommand);
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(fQueries.ToString());

                // Empty text means the query ran cleanly; any other text is the error and is
                // returned as it stands.
                if (string.IsNullOrEmpty(result))
                {
                    // With WithoutPostings equal to 0, the Amount total from the transaction grid
                    // footer is sent with the menu item id and transaction id to set the
                    // authorisation status; otherwise no authorisation is recorded.
                    if (FMData.WithoutPostings == 0)
                    {
                        BFD dataGridFD = _fdh.GetBFD(FTabs.TransactionGrid.ToString(), _configData);
                    

                        Decimal amount = dataGridFD.dgFooter._footerData.GetDecimalTValue(FColumnNames.Amount.ToString());
             
                        //Authorisation info.
                        TalleTor.Helpers.TransAuthHelper fa = new TalleTor.Helpers.TransAuthHelper();
                        fa.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
                return result;

            }
            else
            {
                return "Transaction id check failed.";
            }
        }

        /// <summary>
        /// True only when validation passes and the saving step returns empty text; any other text,
        /// such as "Transaction id check failed.", shows the generic error dialog instead of that
        /// text and yields false.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string result = SavingTransaction();
                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);

                    return true;
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.");
                    cmb.ShowDialog();
                    return false;

                }
            }
            else
                return false;
        }

        /// <summary>
        /// A print needs a successful save and then a passing check of the transaction id, voucher
        /// series and voucher number; only then is the screen cleared, and true is returned
        /// regardless.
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
        /// For Edit Transaction
        /// </summary>

        public override int UpdateTransaction()
        {
            // The screen is refreshed only when the update succeeds, while 0 is always returned.
            var x = UpdateProcess();
            if (x)
            {
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Edit mode is required: an edit transaction id of 0 returns false at once, with no
        /// validation, query or message.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string EditTransQueries = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    //Form Queries executor  
                    // Get Result from DbObj 
                    var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(EditTransQueries);

                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        // The dialog is shown and execution falls through to return false.
                        CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.");
                        cmb.ShowDialog();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Unlike PrintTransaction, this prints right after a successful update with no transaction
        /// id check before printing, and then refreshes the screen.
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
        /// For Delete Transaction
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            // The functionality list and the showWindow flag go to the delete process; its result
            // is ignored, and 0 is returned whatever happens.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }

            return 0;
        }

    }//class
}//namesapce
