/*
 * Drives a delivery entry screen. The constructor builds a functionality list from the DLDesign
 * layout plus any list in the configuration data, and save, update and delete all pass it to their
 * query builders. Saving validates, runs the built query and treats only an empty database result
 * as success. A successful save sets authorization status unless postings are skipped, shows the
 * post-save message and clears the screen. Updating needs an edit id above zero and refreshes
 * instead of clearing. Removing a body row from the menu also removes every row that shares its
 * RefRNo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using TalleTor.Helpers;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaDeliveriesUC : QuaveNiaSalesMasterTransaction
    {
        /// <summary>
        /// Holds the DLDesign entries first, then any entries from _configData, in that order.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaDeliveriesUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new DLDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Sets Tab navigation on the tab control to None, so the Tab key does not move focus
            // through it or its children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
            // Runs after the base load has finished, so the product or alias field gets focus on a
            // loaded screen.
            new QuaveNiaTransHelper().ProductOrAliasFocus(_configData);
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
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded; because the screen is cleared only on
        /// success, a failed save keeps the entered values.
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
        /// Failed validation returns false with no message, a failed save shows the error box, and
        /// success shows the post-save message.
        /// </summary>
        private bool SaveProcess()
        {
            
            if(ValidTransaction())
            {
                string transSaveResult = SavingTransaction();
                // Only an empty string counts as success: a null return means the transaction id
                // check failed, and any non-empty text is treated as a failure.
                if(transSaveResult!=null && string.IsNullOrEmpty(transSaveResult))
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
        public override string SavingTransaction()
        {
            // The query is built before the id check, so it is built even when the check fails and
            // null is returned.
            string commonItemQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sqlQuery = new System.Text.StringBuilder();
                sqlQuery.AppendLine(commonItemQuery);
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery.ToString());
                // An empty result means success; the authorization status is then set from the
                // header's net amount, but only when WithoutPostings is 0.
                if (string.IsNullOrEmpty(result))
                {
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
        /// Saves first, then prints and clears only if the id passes CheckTransIdBeforePrint;
        /// returns true in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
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
        /// <summary>
        /// With _EditTransId at 0 or below, nothing is validated or run and false is returned.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string queryValue = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId,screenFunctionalityList, FMData);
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
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == (int)LandevelEnums.ProcessResults.Success)
            {

            }
            return 0;

        }

           
        /// <summary>
        /// When the base returns a row, every body row sharing that row's RefRNo is removed as
        /// well.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            FTransDynamicData rowData = base.MenuItemClick(sender);
            if (rowData != null)
            {
                RowDeleteProcess(rowData);
            }
            return rowData;
        }
        private void RowDeleteProcess(FTransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                // Example: for body rows with RefRNo 3, 3 and 5 and a returned row with RefRNo 3,
                // only the row with 5 remains.
                int refRno = deletedRow.GetIntTValue(QuaveNiaColNames.RefRNo.ToString());
                BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // The matches are copied to an array first, so the removal loop does not
                    // change the sequence being filtered.
                    FTransDynamicData[] deleteRows = bfd.dgBody._bodyDataSource.Where(x => x.GetIntTValue(QuaveNiaColNames.RefRNo.ToString()).Equals(refRno)).ToArray();
                    if (deleteRows != null && deleteRows.Count() > 0)
                    {
                        for (int i = 0; i < deleteRows.Count(); i++)
                        {
                            bfd.dgBody._bodyDataSource.Remove(deleteRows[i]);
                        }
                        // The summary totals are recomputed only when at least one row was
                        // removed.
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                }
            }
        }
    }
}
