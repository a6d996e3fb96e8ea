/*
 * Builds the layout for a single payments grid and the ledger-posting rules for its rows,
 * selecting the ledger side from a debit or credit transaction type. GetPaymentsCols returns one
 * body definition on the Payments tab, with its columns indexed by their position.
 * GetFunctionality sends Debit to the purchase variant and Credit to the sales variant. Both
 * variants map the same payment columns into one ledger entry and differ only in which side the
 * amount posts to.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public struct CYRARELPaymentsDesign
    {
        /// <summary>
        /// Stays null when the constructor's argument is not an IFContextMenu, or when the struct
        /// is created with default(), and then GetPaymentsCols adds no context menu.
        /// </summary>
        IFContextMenu _iContextMenu;
        public CYRARELPaymentsDesign(object iContextMenu)
        {
            // The "as" cast gives null instead of throwing for an argument of another type.
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetPaymentsCols()
        {
            var configData = new FTransFeaturesData(0);
            configData.DefaultVS = "SO";

            var bodyData = new BFD(0);
            bodyData.TabName = FTabs.Payments.ToString();
            bodyData.address = FTabs.Payments.ToString();
            // The payments grid asks for a footer row.
            bodyData.RequiredFooter = 1;

            // The Delete menu item is only attached when a menu handler is present, so the grid
            // may have no menu at all.
            if(_iContextMenu!=null)
            {
                CustomMenuItem mi = new CustomMenuItem(_iContextMenu, FContextMenu.Delete.ToString());
                // The item takes the grid's address, so it refers to the payments tab.
                mi.address = bodyData.address;
                bodyData._menuItemsList = new CustomMenuItem[1];
                bodyData._menuItemsList[0] = mi;
            }


            // Each column gets the current list count as its index, so PayAccount is 0 and
            // PayNarration is 7, and inserting a column shifts the index of every column after it.
            bodyData.bodyColsList.Add(new PayAccount(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new FIPayHeaderAccount(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayAmount(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayInstrumentType(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayInstrumentNo(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayInstrumentDate(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayInstrumentDetails(bodyData.bodyColsList.Count(), bodyData.address).colData);
            bodyData.bodyColsList.Add(new PayNarration(bodyData.bodyColsList.Count(), bodyData.address).colData);

            configData.BfdList.Add(bodyData);
            return configData;
        }

        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData, int transactionType)
        {
            // The int is compared with the DebitCredit enum values, so callers must pass those
            // exact numbers.
            if (transactionType == (int)DebitCredit.Debit)
            {
                return GetPurchaseLedgerFunctionality(configData);
            }
            else if (transactionType == (int)DebitCredit.Credit)
            {
                return GetSalesLedgerFunctionality(configData);
            }
            // Any other transaction type gets an empty list rather than an error.
            return new List<ScreenLevelFunctionalityData>();
        }

        internal List<ScreenLevelFunctionalityData> GetSalesLedgerFunctionality(FTransFeaturesData configData)
        {
            var list = new List<ScreenLevelFunctionalityData>();
            var slfd = new ScreenLevelFunctionalityData(0);
            slfd.address = FTabs.Payments.ToString();

            var ledgerData = new FTransLedgerData(0);
            // The amount column is both the entry key and the posted amount, and the contra
            // account comes from the header-account column.
            ledgerData.Key = FCols.AmountTrans.ToString();
            ledgerData.Date = FCols.voucherdatetime.ToString();
            ledgerData.BranchId = FCols.branch.ToString();
            ledgerData.AccountId = FCols.pay_account.ToString();
            ledgerData.ContraAccountId = FCols.pay_headeraccount.ToString();
            ledgerData.ContraAccountIdTabName = FTabs.Payments.ToString();
            // This is the only line, together with CreditTabName, that differs from the purchase
            // variant, which posts the same amount as a debit.
            ledgerData.Credit = FCols.AmountTrans.ToString();
            ledgerData.Narration = FCols.pay_narration.ToString();
            ledgerData.NarrationTabName=FTabs.Payments.ToString();
            ledgerData.CreditTabName = FTabs.Payments.ToString();
            ledgerData.TabId = LedgerTabIds.BfdList.ToString();
            slfd._screenLevelLedgerList.Add(ledgerData);

            list.Add(slfd);
            return list;
        }
        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            var list = new List<ScreenLevelFunctionalityData>();
            var slfd = new ScreenLevelFunctionalityData(0);
            slfd.address = FTabs.Payments.ToString();

            var ledgerData = new FTransLedgerData(0);
            ledgerData.Key = FCols.AmountTrans.ToString();
            ledgerData.Date = FCols.voucherdatetime.ToString();
            ledgerData.BranchId = FCols.branch.ToString();
            ledgerData.AccountId = FCols.pay_account.ToString();
            ledgerData.ContraAccountId = FCols.pay_headeraccount.ToString();
            ledgerData.ContraAccountIdTabName = FTabs.Payments.ToString();
            // The same column that the sales variant posts as a credit is posted here as a debit.
            ledgerData.Debit = FCols.AmountTrans.ToString();
            ledgerData.Narration = FCols.pay_narration.ToString();
            ledgerData.NarrationTabName = FTabs.Payments.ToString();
            ledgerData.DebitTabName = FTabs.Payments.ToString();
            ledgerData.TabId = LedgerTabIds.BfdList.ToString();
            slfd._screenLevelLedgerList.Add(ledgerData);

            list.Add(slfd);
            return list;
        }
    }

}
