/*
 * Builds the screen definition and posting rules for the transaction whose default set is "PR".
 * GetSystemDefinedColumns appends four header groups and one body tab to a caller-supplied
 * configuration, then returns that same object. Each column takes its position from the current
 * size of the list it joins, plus the address of the group it belongs to. Functionality then reads
 * that configuration back: the first header group's address carries the pending and roundoff
 * rules, and the product tab carries the ledger and stock-ledger rules. GetSystemDefinedColumns
 * must therefore run on configData first; with both lists empty, Functionality returns an empty
 * list.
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

namespace Landevel.QuaveNia.Transactions
{
    public class PRDesign
    {
        /// <summary>
        /// Context-menu handler taken from the constructor argument. Its only use is to be handed
        /// to the Delete menu item of the product tab.
        /// </summary>
        IFContextMenu _icontextMenu;
        public PRDesign(Object obj)
        {
            // The `as` cast gives null instead of throwing when the argument is not an
            // IFContextMenu, so _icontextMenu may be null and is passed on unchecked.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Appends to configData rather than replacing anything, and returns the same instance the
        /// caller passed in. Each call adds every column and group again, so calling it twice on
        /// one object doubles them.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PR";
            #region Header Columns
            #region Columns Under HeaderFirstGroup Screen
            // First header group. It has only a height and an address; every column added below it
            // carries this address to tie it to the group.
            HFD headerData1 = new HFD();
            headerData1.MaxHeaderHeight = 25;
            headerData1.address = FTabs.Header.ToString();

            // Each column is built with HeaderColsList.Count() taken before its own Add, so its
            // index is its position in the list shared by all four header groups. Starting from an
            // empty list, these five columns get 0 to 4, FDate gets 5, and the last product-group
            // column gets 36.
            configData.HeaderColsList.Add(new QuaveNiaPay(configData.HeaderColsList.Count(), headerData1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count(), headerData1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBillsAdjustment(configData.HeaderColsList.Count(), headerData1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), headerData1.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), headerData1.address).colData);
            #endregion
            #region Columns Under HeaderSecondGroup Screen
            // Second header group, shown under the "Header" group box. It holds twenty columns,
            // indices 5 to 24 when the list starts empty. Unlike the third and fourth groups, it
            // sets both row and column definitions to 0.
            HFD headerData2 = new HFD();
            headerData2.MaxHeaderHeight = 300;
            headerData2.GridLength = 40;
            headerData2.GBName = "Header";
            headerData2.RowDefinitions = 0;
            headerData2.ColumnDefinitions = 0;
            headerData2.address = FTabs.HeaderSecondGroup.ToString();

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), headerData2.address).colData);
            // FParty is the one column here given a group id: the integer value of
            // MstTypeGroups.Supplier, along with true. FPurchaseAccount below also takes an extra
            // true argument.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), headerData2.address, true, Convert.ToInt32(MstTypeGroups.Supplier)).colData);
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count(), headerData2.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAgainstInvNo(configData.HeaderColsList.Count(), headerData2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAgainstTransId(configData.HeaderColsList.Count(), headerData2.address).colData);
            #endregion
            #region Columns Under HeaderThirdGroup Screen
            // Third header group, the "Summary" box. Its six columns take indices 25 to 30 from an
            // empty start, and it is the only group with ColumnDefinitions set to 1.
            HFD headerData3 = new HFD();
            headerData3.MaxHeaderHeight = 300;
            headerData3.GridLength = 10;
            headerData3.RowDefinitions = 0;
            headerData3.ColumnDefinitions = 1;
            headerData3.GBName = "Summary";
            headerData3.address = FTabs.HeaderThirdGroup.ToString();

            // Summary columns cover the amount before roundoff, the roundoff type and value,
            // payments, bill value and balance. The Balance name is what the pending rules in
            // Functionality use as their key.
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), headerData3.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), headerData3.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), headerData3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaPayments(configData.HeaderColsList.Count(), headerData3.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), headerData3.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBalance(configData.HeaderColsList.Count(), headerData3.address).colData);
            #endregion
            #region Columns Under HeaderFourthGroup Screen
            // Fourth header group, the "Products" box. It holds indices 31 to 36 from an empty
            // start, and it is the only group that sets RowDefinitions to 1.
            HFD headerData4 = new HFD();
            headerData4.MaxHeaderHeight = 300;
            headerData4.GridLength = 30;
            headerData4.GBName = "Products";
            headerData4.address = FTabs.HeaderFourthGroup.ToString();
            // This is the one group that sets RequiredValidation explicitly, turning it off for
            // these columns.
            headerData4.RequiredValidation = false;
            headerData4.RowDefinitions = 1;
            headerData4.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), headerData4.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), headerData4.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), headerData4.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), headerData4.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), headerData4.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), headerData4.address).colData);
            #endregion

            // Groups are added only after their columns exist, in order. When HfdList starts
            // empty, headerData1 becomes HfdList[0], the address Functionality uses for its
            // screen-level rules.
            configData.HfdList.Add(headerData1);
            configData.HfdList.Add(headerData2);
            configData.HfdList.Add(headerData3);
            configData.HfdList.Add(headerData4);
            #endregion
            #region Body Columns
            #region Columns Under TabProductDetails Screen
            // The single body tab. RequiredFooter and DontRequiredDefaultRow are integer flags set
            // to 1 here.
            BFD tabDetailsData = new BFD();
            tabDetailsData.TabName = "Products";
            tabDetailsData.RequiredFooter = 1;
            tabDetailsData.address = FTabs.TabProductDetails.ToString();
            tabDetailsData.DontRequiredDefaultRow = 1;
            // The Delete item receives the possibly null _icontextMenu and is given the tab's
            // address. The array holds exactly this one item, replacing whatever _menuItemsList
            // held before.
            CustomMenuItem cMenu = new CustomMenuItem(_icontextMenu, "Delete");
            cMenu.address = tabDetailsData.address;
            tabDetailsData._menuItemsList = new CustomMenuItem[1] { cMenu };
            // Body columns are numbered from bodyColsList.Count(), separately from the header
            // indices. From an empty list, FProduct is 0, FAV is 12 and FNarration is 20. The
            // ledger and stock rules in Functionality refer to these columns by name, not by
            // index.
            tabDetailsData.bodyColsList.Add(new FProduct(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FPendingVNo(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FPendingQty(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FPendingBalanceQty(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FQty(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FRate(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FGross(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FMRP(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FMRPAmount(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FDiscRate(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FDisc(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FGMD(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FAV(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FCGSTRate(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FCGST(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FSGSTRate(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FSGST(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FIGSTRate(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FIGST(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FNet(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);
            tabDetailsData.bodyColsList.Add(new FNarration(tabDetailsData.bodyColsList.Count(), tabDetailsData.address).colData);

            // Appended to BfdList. Functionality only checks that BfdList is non-empty, and it
            // uses the TabProductDetails name directly rather than reading this entry.
            configData.BfdList.Add(tabDetailsData);
            #endregion
            #endregion
            // Same object as the argument, now holding the added columns and groups.
            return configData;
        }
        /// <summary>
        /// Reads configData without changing it. It returns up to two rule sets: one for the header
        /// if HfdList has any entry, and one for the product tab if BfdList has any. Either may be
        /// missing, so the result holds zero, one or two items.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var lst = new List<ScreenLevelFunctionalityData>();
            #region Screen Level Rules
            if (configData.HfdList.Count() > 0)
            {
                // One ScreenLevelFunctionalityData collects both pending rules and the roundoff
                // ledger rule for the header.
                ScreenLevelFunctionalityData sdata = new ScreenLevelFunctionalityData(0);
                // The two pending rules split outstanding bills for the party and branch by
                // Balance: one matches a balance below zero, the other a balance above zero. A
                // zero balance matches neither rule.
                TransPendingsData pData1 = new TransPendingsData();
                pData1.PendingBranch = QuaveNiaColNames.Branch.ToString();
                pData1.PendingBase = QuaveNiaColNames.Party.ToString();
                pData1.Key = QuaveNiaColNames.Balance.ToString();
                pData1.Condition = FConditions.LessThan.ToString();
                // The threshold is stored as the string "0", as are all condition values here,
                // since the fields are strings.
                pData1.ConditionValue = 0.ToString();
                pData1.PendingValue = QuaveNiaColNames.Balance.ToString();
                // PendingType values are stored as their integer codes. pData2 below differs from
                // this rule only in its condition and this type.
                pData1.PendingType = Convert.ToInt32(PendingType.PRAgainstPIVatBalance);

                // HfdList[0] is sure to exist because of the Count check above. The same address
                // is written again before each later Add, so the final value is unchanged.
                sdata.address = configData.HfdList[0].address;
                sdata._screenLevelPendingsList.Add(pData1);

                TransPendingsData pData2 = new TransPendingsData();
                pData2.PendingBranch = QuaveNiaColNames.Branch.ToString();
                pData2.PendingBase = QuaveNiaColNames.Party.ToString();
                pData2.Key = QuaveNiaColNames.Balance.ToString();
                pData2.Condition = FConditions.GreaterThan.ToString();
                pData2.ConditionValue = 0.ToString();
                pData2.PendingValue = QuaveNiaColNames.Balance.ToString();
                pData2.PendingType = Convert.ToInt32(PendingType.PRAgainstPIVatCreditBalance);

                sdata.address = configData.HfdList[0].address;
                sdata._screenLevelPendingsList.Add(pData2);

                // Roundoff posting pairs the Party account with RoundoffAccount, taking the debit
                // from RoundoffDr and the credit from RoundoffCr. Unlike the product-tab ledger
                // rules, it sets no tab names and no narration.
                FTransLedgerData ledData = new FTransLedgerData();
                ledData.Key = QuaveNiaColNames.Roundoff.ToString();
                ledData.Date = QuaveNiaColNames.Date.ToString();
                ledData.BranchId = QuaveNiaColNames.Branch.ToString();
                ledData.AccountId = QuaveNiaColNames.Party.ToString();
                ledData.ContraAccountId = QuaveNiaColNames.RoundoffAccount.ToString();
                ledData.Debit = QuaveNiaColNames.RoundoffDr.ToString();
                ledData.Credit = QuaveNiaColNames.RoundoffCr.ToString();

                sdata.address = configData.HfdList[0].address;
                sdata._screenLevelLedgerList.Add(ledData);

                // Header rules go in first, so they sit at index 0 whenever HfdList is non-empty.
                lst.Add(sdata);
            }
            #endregion
            #region BFD Level Rules
            if (configData.BfdList.Count > 0)
            {
                // A second, separate rule set addressed to the product tab. It holds four ledger
                // rules and one stock-ledger rule.
                ScreenLevelFunctionalityData sdata = new ScreenLevelFunctionalityData(0);
                // Every product-tab ledger rule keeps Party as the account. Each one debits the
                // product-tab column named by its Key against its own contra account: AV against
                // PurchaseAccount, then CGST, SGST and IGST against their matching tax accounts.
                // Narration comes from the same tab.
                FTransLedgerData ledData1 = new FTransLedgerData();
                ledData1.Key = QuaveNiaColNames.AV.ToString();
                ledData1.Date = QuaveNiaColNames.Date.ToString();
                ledData1.BranchId = QuaveNiaColNames.Branch.ToString();
                ledData1.AccountId = QuaveNiaColNames.Party.ToString();
                ledData1.ContraAccountId = QuaveNiaColNames.PurchaseAccount.ToString();
                ledData1.Debit = QuaveNiaColNames.AV.ToString();
                ledData1.DebitTabName = FTabs.TabProductDetails.ToString();
                ledData1.Narration = QuaveNiaColNames.Narration.ToString();
                ledData1.NarrationTabName = FTabs.TabProductDetails.ToString();

                // The address is set here and written again with the same value before the stock
                // rule is added.
                sdata.address = FTabs.TabProductDetails.ToString();
                sdata._screenLevelLedgerList.Add(ledData1);

                FTransLedgerData ledData2 = new FTransLedgerData();
                ledData2.Key = QuaveNiaColNames.CGST.ToString();
                ledData2.Date = QuaveNiaColNames.Date.ToString();
                ledData2.BranchId = QuaveNiaColNames.Branch.ToString();
                ledData2.AccountId = QuaveNiaColNames.Party.ToString();
                ledData2.ContraAccountId = QuaveNiaColNames.CGSTAccount.ToString();
                ledData2.Debit = QuaveNiaColNames.CGST.ToString();
                ledData2.DebitTabName = FTabs.TabProductDetails.ToString();
                ledData2.Narration = QuaveNiaColNames.Narration.ToString();
                ledData2.NarrationTabName = FTabs.TabProductDetails.ToString();

                // ledData2 to ledData4 follow ledData1 exactly except for Key, ContraAccountId and
                // Debit. A new tax line needs all three changed together, or it would post under
                // another column or account.
                sdata._screenLevelLedgerList.Add(ledData2);

                FTransLedgerData ledData3 = new FTransLedgerData();
                ledData3.Key = QuaveNiaColNames.SGST.ToString();
                ledData3.Date = QuaveNiaColNames.Date.ToString();
                ledData3.BranchId = QuaveNiaColNames.Branch.ToString();
                ledData3.AccountId = QuaveNiaColNames.Party.ToString();
                ledData3.ContraAccountId = QuaveNiaColNames.SGSTAccount.ToString();
                ledData3.Debit = QuaveNiaColNames.SGST.ToString();
                ledData3.DebitTabName = FTabs.TabProductDetails.ToString();
                ledData3.Narration = QuaveNiaColNames.Narration.ToString();
                ledData3.NarrationTabName = FTabs.TabProductDetails.ToString();

                sdata._screenLevelLedgerList.Add(ledData3);

                FTransLedgerData ledData4 = new FTransLedgerData();
                ledData4.Key = QuaveNiaColNames.IGST.ToString();
                ledData4.Date = QuaveNiaColNames.Date.ToString();
                ledData4.BranchId = QuaveNiaColNames.Branch.ToString();
                ledData4.AccountId = QuaveNiaColNames.Party.ToString();
                ledData4.ContraAccountId = QuaveNiaColNames.IGSTAccount.ToString();
                ledData4.Debit = QuaveNiaColNames.IGST.ToString();
                ledData4.DebitTabName = FTabs.TabProductDetails.ToString();
                ledData4.Narration = QuaveNiaColNames.Narration.ToString();
                ledData4.NarrationTabName = FTabs.TabProductDetails.ToString();


                sdata._screenLevelLedgerList.Add(ledData4);

                // The stock entry applies only when TransType differs from the integer code of
                // PendingType.SaleReturn. It takes the product from the Product column and the
                // quantity from Qty, both read from the product tab.
                FTransStockLedgerData stkData = new FTransStockLedgerData();
                stkData.ConditionName = FCols.TransType.ToString();
                stkData.Condition = FConditions.NotEqualTo.ToString();
                stkData.ConditionValue = Convert.ToInt32(PendingType.SaleReturn).ToString();
                stkData.Key = QuaveNiaColNames.Qty.ToString();
                stkData.BarcodeId = QuaveNiaColNames.Product.ToString();
                stkData.BarcodeIdTabName = FTabs.TabProductDetails.ToString();
                stkData.OutputQty = QuaveNiaColNames.Qty.ToString();
                stkData.OutputQtyTabName = FTabs.TabProductDetails.ToString();
                // BinId names StorageBin without a tab name, unlike the product and quantity
                // sources above.
                stkData.BinId = QuaveNiaColNames.StorageBin.ToString();

                sdata.address = FTabs.TabProductDetails.ToString();
                sdata._screenLevelStockLedgerList.Add(stkData);

                // Added after any header rule set, so it is the last item in the returned list.
                lst.Add(sdata);
            }
            #endregion
            // Empty when both lists were empty; otherwise it holds the header and/or product-tab
            // rule sets in that order.
            return lst;
        }
    }
}
