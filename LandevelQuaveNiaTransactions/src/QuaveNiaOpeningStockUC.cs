/*
 * A transaction screen built on the purchase master base class, with save, print, update and
 * delete steps that run through inherited helpers and the view model. The constructor builds a
 * screen functionality list from the design object plus any list held in the configuration. Every
 * save query, edit query and delete call later uses that list. Saving validates, builds and runs
 * the common transaction query, then records authorisation from the grid footer's amount. Printing
 * and updating reuse the save and update steps and print only once those succeed; an empty
 * database result text counts as success throughout.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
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
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using System.Windows.Documents;
using System.Windows.Threading;
using Landevel.QuaveNia.Transactions;
using TalleTor.Helpers;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaOpeningStockUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Functionality list handed to the common save query, the edit query builder and the
        /// delete process; it is filled in the constructor.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
        public QuaveNiaOpeningStockUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            // The design object receives this screen and supplies its functionality entries first;
            // configuration entries are appended after them, and only when that list is not null.
            OSDesign osD = new OSDesign(this);
            screenFunctionalityList = osD.Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Tab key navigation inside the configured tab control is switched off.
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
        /// Returns exactly what the base validation returns; save and update both call it before
        /// any query is built.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
                return true;
            else
                return false;
        }
        /// <summary>
        /// Clears the screen only after a successful save; the return value is 1 whether the save
        /// succeeded or not, so callers cannot read the outcome from it.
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
            // The query is built before the transaction id check, so it is built even when that
            // check then fails.
            string strSQLCommand = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When the transaction id check fails, no query is run and a failure text is returned.
            // SaveProcess treats that text as a failed save.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder fQueries = new StringBuilder();
                fQueries.AppendLine(strSQLCommand);
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(fQueries.ToString());

                // An empty result means the query ran without error; any other text is treated as
                // the failure message and passed back unchanged.
                if (string.IsNullOrEmpty(result))
                {
                    // Authorisation is recorded only when postings are enabled, that is when
                    // WithoutPostings is 0, using the Amount total read from the transaction
                    // grid's footer.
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
        /// Returns true only when validation passes and the saving step returns an empty result;
        /// for example the text "Transaction id check failed." shows the generic error dialog and
        /// returns false, and the returned text itself is not displayed.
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
        /// Prints only after a successful save and a passing check of the transaction id, voucher
        /// series and voucher number; the screen is cleared only in that case, and the method
        /// returns true in every case.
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
            // Refreshes the screen only after a successful update; 0 is returned either way.
            var x = UpdateProcess();
            if (x)
            {
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Works only in edit mode: with an edit transaction id of 0, for example, it returns false
        /// without validating, running a query or showing a message.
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
                        // After the dialog, control falls through to the final return false.
                        CustomMessageBox cmb = new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.");
                        cmb.ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Prints straight after a successful update, without the transaction id check that
        /// PrintTransaction performs before printing, then refreshes the screen.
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
            // The delete process receives the same functionality list and the showWindow flag; its
            // result is not used, and this method returns 0 either way.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }
            return 0;
        }

    }//class
}//namesapce
