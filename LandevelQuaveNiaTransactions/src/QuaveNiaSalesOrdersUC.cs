/*
 * Implements a transaction screen over QuaveNiaSalesMasterTransaction, with a functionality list
 * taken from SODesign and extended by any list in _configData. Each write path validates first and
 * then runs a query built from the screen. A new save is gated by the transaction id check, and
 * when postings are on the authorization status is updated afterwards. Printing is tied to a
 * successful save or update. Removing a body row from the menu cascades to the SalesSchemeTab rows
 * with the same RefRNo.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.Constants;
using ZendaVan.FusilDesigner;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using FPrintType = TalleTor.LandevelEnums.PrintTypes;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaSalesOrdersUC : QuaveNiaSalesMasterTransaction
    {
        /// <summary>
        /// Created by the constructor and read by the save, update and delete steps. It is never
        /// rebuilt afterwards.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList = null;

        public QuaveNiaSalesOrdersUC(FusilMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // The SODesign entries lead the list, and the entries from _configData follow them
            // when that list is not null.
            screenFunctionalityList = new SODesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // KeyboardNavigationMode.None keeps the Tab key from cycling through the tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {

            base.BaseTransaction_Loaded(sender, e);
            QuaveNiaTransHelper hp = new QuaveNiaTransHelper();
            hp.ProductOrAliasFocus(_configData);
        }
        public override FusilMenuItemData FMData { get => base.FMData; set => base.FMData = value; }

        #region SaveProcess

        public override bool ValidTransaction()
        {
            // Passes the base validation result through unchanged.
            if (base.ValidTransaction()) return true;
            return false;
        }

        public override int SaveTransaction()
        {
            // Clearing depends on the save succeeding, but the method reports 1 either way.
            if (SaveProcess())
                base.TransClearProcess();
            return 1;
        }

        private bool SaveProcess()
        {
            // The save counts only when an empty string comes back. Null and any error text both
            // raise the information box, and a validation failure returns false without a message
            // here.
            if (ValidTransaction())
            {
                var result = SavingTransaction();
                if (result != null && string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.Information, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        public override string SavingTransaction()
        {
            var sb = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // When the id check fails, no query runs and null is returned.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder rtm = new StringBuilder();
                rtm.AppendLine(sb);

                // The database helper signals success with an empty or null string, and anything
                // else is handed back as the error.
                var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(rtm.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    // With WithoutPostings at 0, the header netamt is sent to the authorization
                    // helper. For example, 980.00 goes with the menu item id and the transaction
                    // id.
                    if (FMData.WithoutPostings == 0)
                    {
                        var netAmt = _configData._headerData.GetDecimalTValue(FColumnNames.netamt.ToString());
                        TransAuthHelper authHelper = new TransAuthHelper();
                        authHelper.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, netAmt);
                    }
                }
                return result;
            }
            return null;
        }

        #endregion
        #region PrintProcess

        public override bool PrintTransaction()
        {
            // Printing happens only after a successful save that CheckTransIdBeforePrint also
            // accepts. This method then clears the screen and returns true even when no print took
            // place.
            if (SaveProcess() && _viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
            {
                FusilTransPrintProcess print = new FusilTransPrintProcess();
                print.PrintTransactionProcess(FMData, _configData, (int)FPrintType.Print);
                TransClearProcess();
            }
            return true;
        }
        #endregion
        #region EditProcess

        public override int UpdateTransaction()
        {
            if (UpdateProcess())
                RefreshTransaction();
            return 0;
        }

        private bool UpdateProcess()
        {
            // A positive _EditTransId marks edit mode. Without it, false is returned before any
            // validation or message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    var query = new FusilTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Information, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        #endregion
        #region EditProcess_PrintProcess

        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess quaveNiaPrint = new FusilTransPrintProcess();
                // Runs the print only after a successful update, ahead of RefreshTransaction, and
                // 0 is returned in every case.
                quaveNiaPrint.PrintTransactionProcess(FMData, _configData, (int)FPrintType.Print);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion
        #region DeleteProcess

        public override int DeleteTransaction(bool showWindow)
        {
            // The functionality list and showWindow go to the base delete, whose result does not
            // change the 0 returned.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }
            return 0;
        }
        #endregion

        #region Row Deleting

        public override FTransDynamicData MenuItemClick(object sender)
        {
            // A row returned by the base also triggers removal of its scheme rows, and the row is
            // then passed back.
            var deleteRow = base.MenuItemClick(sender);
            if (deleteRow != null)
            {
                RowDeleteProcess(deleteRow);
            }
            return deleteRow;
        }

        /// <summary>
        /// Removes all SalesSchemeTab rows whose RefRNo equals that of the deleted row, then
        /// updates that grid's summary once. For example, RefRNo 4 against rows 4, 9 and 4 leaves
        /// the 9. An empty grid or no match makes no change.
        /// </summary>
        private void RowDeleteProcess(FTransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int refRno = deletedRow.GetIntTValue(QuaveNiaColNames.RefRNo.ToString());
                var SOTTab = _fdh.GetBFD(FTabs.SalesSchemeTab.ToString(), _configData);
                if (SOTTab.dgBody._bodyDataSource.Count() > 0)
                {
                    // The matches are materialised into an array before any removal, so the
                    // collection is not altered while it is being filtered.
                    FTransDynamicData[] dgExpData = SOTTab.dgBody._bodyDataSource.Where(x => x.GetIntTValue(QuaveNiaColNames.RefRNo.ToString()).Equals(refRno)).ToArray();
                    if (dgExpData != null && dgExpData.Count() > 0)
                    {
                        for (int i = 0; i < dgExpData.Count(); i++)
                        {
                            SOTTab.dgBody._bodyDataSource.Remove(dgExpData[i]);
                        }
                        SOTTab.dgBody.UpdateSummaryData(SOTTab);
                    }
                }
            }
        }

        #endregion
    }
}
