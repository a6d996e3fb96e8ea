/*
 * Runs a purchase-order entry screen on top of SMPurchaseMasterTransaction. The constructor builds
 * one list of screen-level functionality, which the save, update and delete paths all pass on.
 * Save and print both go through SaveProcess, which validates, builds the common transaction
 * query, runs it and shows the after-save message. Update and update-print go through
 * UpdateProcess, which needs a loaded edit id above zero. A successful save clears the entry,
 * while a successful update refreshes it.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public class SMPurchaseOrdersUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Design-supplied functionality entries followed by any entries from the config data; read
        /// by the save query, the update query and the delete process.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public SMPurchaseOrdersUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // The design object's entries come first and the config entries are appended after
            // them; when the config list is null the field holds only the design entries.
            screenFunctionalityList = new SMPODesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None the Tab key does not move focus among the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);

        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override FusilMenuItemData FMData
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
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not anything was saved; success shows only as the cleared entry.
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
            string master = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // A rejected id returns a message, which SaveProcess treats as a failed save.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(master);
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }

        /// <summary>
        /// Validation runs before any query is built, so an entry that fails it never reaches the
        /// database and shows no error from this method. An empty or null result from
        /// SavingTransaction counts as success; any other text shows a generic error and leaves the
        /// entry in place for correction.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string message = SavingTransaction();
                if (string.IsNullOrEmpty(message))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Prints only after a successful save, and clears the entry after printing; returns true
        /// in either case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                FusilTransPrintProcess printProcess = default(FusilTransPrintProcess);
                printProcess.PrintTransactionProcess(FMData, _configData, 1);
                TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Returns 0 whatever the outcome; on success the screen is refreshed rather than cleared,
        /// so the edited transaction stays shown.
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
        /// Only acts when an edit id is loaded; for a new entry (id 0) it returns false without any
        /// message. The update query is built by FusilTransEditProcess for that id and this
        /// screen's functionality list, and then run on its own.
        /// </summary>
        bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    string message = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                    if (string.IsNullOrEmpty(message))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess printProcess = default(FusilTransPrintProcess);
                printProcess.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Hands the combined functionality list to the base delete process and returns its result
        /// unchanged.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            return DeleteTransactionProcess(screenFunctionalityList, showWindow);
        }
    }
}
