/*
 * Builds the screen layout for the transaction type tagged "CS" and describes its ledger postings.
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData in three steps. It adds two
 * header groups, a short Defaults strip and the main Header grid, whose columns all go into
 * HeaderColsList and are told apart by address. It then adds one Products body grid with a Delete
 * context-menu item. Functionality reads HfdList back and, when header groups exist, describes two
 * ledger postings for the Ledger tab, so it must run after GetSystemDefinedColumns on the same
 * configData or it returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelsaRex.Transactions
{
    public struct CSDesign
    {
        /// <summary>
        /// Context-menu target passed to the body menu item. It is null when the constructor's
        /// object does not implement IFContextMenu, and also in a default(CSDesign), since a struct
        /// can exist without this constructor running.
        /// </summary>
        IFContextMenu _icontextMenu;
        public CSDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Adds to configData's lists and returns configData. Header columns use a pre-incremented
        /// counter per group, so positions start at 1 within each group: Defaults gets 1 and 2, and
        /// Header gets 1 through 13.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "CS";

            #region "Header Data"

            #region "Notation Defaults"
            HFD _hDefaults = new HFD(0);
            _hDefaults.MaxHeaderHeight = 25.0;
            _hDefaults.address = FTabs.Defaults.ToString();

            // The pre-increment makes the first position 1, not 0; this counter covers only the
            // two Defaults columns.
            int defaultvisibleindx = 0;
            configData.HeaderColsList.Add(new FInclusive(++defaultvisibleindx, _hDefaults.address).colData);
            configData.HeaderColsList.Add(new DALDEFENDoNotAppendQty(++defaultvisibleindx, _hDefaults.address).colData);
            #endregion

            #region "Default Header Fields"

            HFD _hFields = new HFD(0);
            _hFields.MaxHeaderHeight = 300.0;
            _hFields.GridLength = 45;
            _hFields.GBName = "Header";
            _hFields.RowDefinitions = 0;
            _hFields.ColumnDefinitions = 0;
            _hFields.address = FTabs.Header.ToString();
            // A separate counter restarts at 1 for the Header group, so positions repeat across
            // groups and only the address (Defaults vs Header) separates them in the shared
            // HeaderColsList.
            int headervisibleindx = 0;
            configData.HeaderColsList.Add(new FIDate(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENFromDate(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENToDate(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIBranch(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new EHAPDCAccount(++headervisibleindx, _hFields.address).colData);
            configData.HeaderColsList.Add(new DALDEFENPendingBalance(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENChargesAccount(++headervisibleindx, _hFields.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCharges(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new DALDEFENCardAccount(++headervisibleindx, _hFields.address).colData);
            configData.HeaderColsList.Add(new EHACSBalanceTotal(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIVoucherType(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIExecutive(++headervisibleindx, _hFields.address).colData);

            configData.HeaderColsList.Add(new FIRemarks(++headervisibleindx, _hFields.address).colData);

            #endregion

            // Groups are registered after their columns; Functionality only checks that HfdList is
            // non-empty before emitting ledger postings.
            configData.HfdList.Add(_hDefaults);
            configData.HfdList.Add(_hFields);

            #endregion

            #region "Column Field Related"

            BFD cField = new BFD(1);
            cField.TabName = "Products";
            cField.RequiredFooter = 1;
            cField.address = FTabs.BodyActual.ToString();
            cField.DontRequiredDefaultRow = 1;

            // The menu item carries the body grid's address so its action is tied to this grid;
            // Delete is the only item offered here.
            CustomMenuItem cmdi = new CustomMenuItem(_icontextMenu, "Delete");
            cmdi.address = cField.address;

            cField._menuItemsList = new CustomMenuItem[] { cmdi };

            // The body key is the Settled column, which is the last column added below.
            cField.Key = DALDEFENColNames.Settled.ToString();

            // Positions here come from the list's current Count rather than a counter: if the list
            // starts empty, the six columns get 0 through 5, while header positions start at 1.
            cField.bodyColsList.Add(new DALDEFENStrDate(cField.bodyColsList.Count(), cField.address).colData);

            cField.bodyColsList.Add(new DALDEFENPendingTransId(cField.bodyColsList.Count(), cField.address).colData);

            cField.bodyColsList.Add(new FPendingVNo(cField.bodyColsList.Count(), cField.address).colData);

            cField.bodyColsList.Add(new EHAROPendingBalance(cField.bodyColsList.Count(), cField.address).colData);

            cField.bodyColsList.Add(new EHARORemarks(cField.bodyColsList.Count(), cField.address).colData);

            cField.bodyColsList.Add(new DALDEFENSettled(cField.bodyColsList.Count(), cField.address).colData);

            configData.BfdList.Add(cField);

            #endregion
            return configData;
        }

        /// <summary>
        /// Returns an empty list when configData has no header groups. Otherwise it returns one
        /// Ledger-tab entry holding two postings that share the Date, BranchID and AccountID
        /// columns and differ in key, amount column and contra account.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFun = new List<ScreenLevelFunctionalityData>();

            #region "Header"

            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData ssf = new ScreenLevelFunctionalityData(0);
                ssf.address = FTabs.Ledger.ToString();

                // First posting: keyed on the balance-total column, credits the CreditAmount
                // column against the card account.
                FTransLedgerData balanceLedger = new FTransLedgerData(0);
                balanceLedger.Key = FColumnNames.BalanceTotal.ToString();
                balanceLedger.Date = FCols.Date.ToString();
                balanceLedger.BranchId = FCols.BranchID.ToString();
                balanceLedger.AccountId = FColumnNames.AccountID.ToString();
                balanceLedger.ContraAccountId = FCols.CardAccountID.ToString();
                balanceLedger.Credit = FColumnNames.CreditAmount.ToString();
                ssf._screenLevelLedgerList.Add(balanceLedger);

                // Second posting: keyed on the Charges column, credits the Charges amount against
                // the charges account.
                FTransLedgerData chargesLedger = new FTransLedgerData(0);
                chargesLedger.Key = FCols.Charges.ToString();
                chargesLedger.Date = FCols.Date.ToString();
                chargesLedger.BranchId = FCols.BranchID.ToString();
                chargesLedger.AccountId = FColumnNames.AccountID.ToString();
                chargesLedger.ContraAccountId = FColumnNames.ChargesAccountID.ToString();
                chargesLedger.Credit = FColumnNames.Charges.ToString();
                ssf._screenLevelLedgerList.Add(chargesLedger);

                screenLevelFun.Add(ssf);
            }
            #endregion
            return screenLevelFun;
        }
    }
}
