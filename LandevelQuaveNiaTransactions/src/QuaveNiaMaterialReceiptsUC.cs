/*
 * Implements the material receipt screen on top of the purchase base transaction. The constructor
 * builds a screen-functionality list from the MRDesign rules plus any entries in the
 * configuration. Saving, updating and deleting all use that list to build their queries. Each save
 * or update validates the form and runs the generated query. A null or empty database result
 * counts as success: the follow-up message is shown and the form is then cleared or refreshed. The
 * print variants print only after their save or update succeeds.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaMaterialReceiptsUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Combined functionality rules, built once in the constructor and passed to the save
        /// query, the update query and the delete process.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaMaterialReceiptsUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // The MRDesign rules come first and the configuration's list is appended after them; a
            // null configuration list is skipped.
            screenFunctionalityList = new MRDesign(this).Functionality(_configData);
            if(_configData.screenFunctionalityList !=null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // TabNavigation None stops the Tab key from moving focus through the tab control's
            // contents.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData { get { return base.FMData; } set { base.FMData = value; } }

        /// <summary>
        /// Adds no checks of its own and returns the base validation result unchanged.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the form is cleared only after a successful
        /// save.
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
        /// An empty or null database result means success. When the transaction id check fails a
        /// non-empty message is returned. Any other string is the database message.
        /// </summary>
        public override string SavingTransaction()
        {
            // The common query is built before the transaction id check, so it is discarded when
            // that check fails.
            string _query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder queryBuilder = new StringBuilder();
                queryBuilder.AppendLine(_query);
                string lData = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryBuilder.ToString());
                if (string.IsNullOrEmpty(lData))
                {
                    // The authorization status, read from the header AuthStatusId, is written only
                    // when WithoutPostings is 0 and the query returned no message.
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal authStatusId = _configData._headerData.GetDecimalTValue(FColumnNames.AuthStatusId.ToString());
                        TransAuthHelper tah = new TransAuthHelper();
                        tah.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, authStatusId);
                    }
                }
                return lData;
            }
            return "Invalid transaction id.";
        }

        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string result = SavingTransaction();
                // Any non-empty result, including "Invalid transaction id.", shows the same
                // generic error and returns false.
                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                    }
                else
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                // The print runs only after the saved transaction id is confirmed against the
                // voucher series and number. If that check fails, the form is not cleared.
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess ftep = new LandevelTransPrintProcess();
                    ftep.PrintTransactionProcess(FMData, _configData, 1);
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
            // An edit transaction id of 0 or less returns false without any message, so nothing is
            // validated or sent to the database.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string _query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string lData = new GetDataBaseResultHelper().ExecuteQueryFromDB(_query);
                    if (string.IsNullOrEmpty(lData))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Prints and refreshes only after a successful update, and returns 0 in every case.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            
                if (UpdateProcess())
                {
                    
                    LandevelTransPrintProcess ftep = new LandevelTransPrintProcess();
                    ftep.PrintTransactionProcess(FMData, _configData, 1);
                    RefreshTransaction();
                }
            

            return 0;
        }

        /// <summary>
        /// The delete process is given the same functionality list as save and update; its return
        /// value does not change this method's result of 0.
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
