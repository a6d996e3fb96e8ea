/*
 * Builds the layout and posting rules for a transaction screen whose default VS is "PV".
 * GetSystemDefinedColumns fills the caller's FTransFeaturesData with four header tab descriptors
 * and one body grid descriptor, and appends each column tagged with its tab's address string.
 * Functionality then reads that same object back and builds pending, ledger and stock-ledger rules
 * that refer to those columns by QuaveNiaColNames and FTabs names. It returns an empty list unless
 * the descriptor lists already hold entries, so GetSystemDefinedColumns must run first on the same
 * configData. The only state the struct carries is the context-menu reference handed to the body
 * grid's Delete item.
 */
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Holds only the context-menu reference that GetSystemDefinedColumns passes to the body grid's
    /// Delete menu item; Functionality does not use it. A default-constructed PVDesign leaves that
    /// reference null.
    /// </summary>
    public struct PVDesign
    {
        private IFContextMenu _icontextMenu;

        /// <summary>
        /// The as-cast yields null instead of throwing when obj does not implement IFContextMenu,
        /// so a wrong argument surfaces only later, as a null menu owner on the Delete item.
        /// </summary>
        public PVDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Appends to configData's existing HeaderColsList, HfdList and BfdList, then returns the
        /// same object. Calling it twice on one object would add every tab and column a second
        /// time, with indexes continuing from the earlier count.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PV";

            // Each HFD describes one header tab. Its address string is what ties a column to that
            // tab, because every column constructor below receives it. The tab is registered in
            // HfdList only near the end of the method.
            HFD headerTabTop = new HFD(0);
            headerTabTop.MaxHeaderHeight = 25;
            headerTabTop.address = FTabs.tab_HeaderTab.ToString();

            // Count() is read before Add, so each column's index equals its position in the shared
            // list. On an empty list QuaveNiaPay gets 0, QuaveNiaChargesDeductions 1, and so on,
            // and FIImportCosts gets 5. The order of these lines therefore sets the column
            // indexes, and inserting or moving a line shifts every later index, including those on
            // the other header tabs.
            configData.HeaderColsList.Add(new QuaveNiaPay(configData.HeaderColsList.Count(), headerTabTop.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaChargesDeductions(configData.HeaderColsList.Count(), headerTabTop.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBillsAdjustment(configData.HeaderColsList.Count(), headerTabTop.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), headerTabTop.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), headerTabTop.address).colData);
            configData.HeaderColsList.Add(new FIImportCosts(configData.HeaderColsList.Count(), headerTabTop.address).colData);

            // Holds the general voucher fields. Zero row and column definitions are passed as they
            // stand; only the summary and product tabs set either one to 1.
            HFD headerTab1Generic = new HFD(0);
            headerTab1Generic.MaxHeaderHeight = 300;
            headerTab1Generic.GridLength = 30;
            headerTab1Generic.GBName = "Header";
            headerTab1Generic.RowDefinitions = 0;
            headerTab1Generic.ColumnDefinitions = 0;
            headerTab1Generic.address = FTabs.tab_HeaderTab1.ToString();

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            // FParty receives true and the integer value of MstTypeGroups.SundryCreditors. Every
            // ledger rule in Functionality uses the Party column as its AccountId, so this column
            // feeds all postings.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), headerTab1Generic.address, true, System.Convert.ToInt32(MstTypeGroups.SundryCreditors)).colData);

            // The purchase, CGST, SGST, IGST and round-off account columns supply the
            // ContraAccountId values named in Functionality. Their column names must match the
            // QuaveNiaColNames entries used there.
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count(), headerTab1Generic.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            // The columns from the tax class down to remarks are appended in the same indexed
            // order, continuing the count from the account columns above.
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), headerTab1Generic.address).colData);


            // The variable name says tab 2, but the address is tab_HeaderTab3, and the address is
            // what columns and rules key on. This is the only tab with ColumnDefinitions set to 1.
            HFD headerTab2_Summary = new HFD(0);
            headerTab2_Summary.MaxHeaderHeight = 300;
            headerTab2_Summary.GridLength = 10;
            headerTab2_Summary.RowDefinitions = 0;
            headerTab2_Summary.ColumnDefinitions = 1;
            headerTab2_Summary.GBName = "Summary";
            headerTab2_Summary.address = FTabs.tab_HeaderTab3.ToString();

            configData.HeaderColsList.Add(new FIAdjusted(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new AccERPCDCharges(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new AccERPCDDeductions(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new AccERPCDTotalCharges(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new FIICAmount(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaPayments(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);
            // The Balance column named here is the Key that both pending rules in Functionality
            // test against "0".
            configData.HeaderColsList.Add(new QuaveNiaBalance(configData.HeaderColsList.Count(), headerTab2_Summary.address).colData);


            // Uses address tab_HeaderTab2 and turns off RequiredValidation, so these entry fields
            // are not held to the validation the other tabs keep. Its GBName is reused below as
            // the body grid's tab name.
            HFD headerTab3_Products = new HFD(0);
            headerTab3_Products.MaxHeaderHeight = 300;
            headerTab3_Products.GridLength = 30;
            headerTab3_Products.GBName = "Products";
            headerTab3_Products.address = FTabs.tab_HeaderTab2.ToString();
            headerTab3_Products.RequiredValidation = false;
            headerTab3_Products.RowDefinitions = 1;
            headerTab3_Products.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);
            configData.HeaderColsList.Add(new FHeaderRate(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), headerTab3_Products.address).colData);


            // HfdList order matters: Functionality posts all three header rules to
            // HfdList[0].address, which is headerTabTop's tab_HeaderTab only while this line stays
            // first. If another tab is added first, those rules move to that tab.
            configData.HfdList.Add(headerTabTop);
            configData.HfdList.Add(headerTab1Generic);
            configData.HfdList.Add(headerTab2_Summary);
            configData.HfdList.Add(headerTab3_Products);

            #region Body
            // The single body grid. Its tab_BodyTab address is repeated as a literal throughout
            // the body rules in Functionality, so changing it here means changing it there as
            // well.
            BFD bodyTab1 = new BFD(0);
            bodyTab1.TabName = headerTab3_Products.GBName;
            bodyTab1.RequiredFooter = 1;
            bodyTab1.address = FTabs.tab_BodyTab.ToString();
            bodyTab1.DontRequiredDefaultRow = 1;

            // _icontextMenu is null when the constructor got an object that is not an
            // IFContextMenu, or when the struct was default-constructed; the item is still created
            // with that value.
            CustomMenuItem menuDelete = new CustomMenuItem(_icontextMenu, "Delete");
            menuDelete.address = bodyTab1.address;
            // Assigning a new array replaces any menu items the descriptor already had, leaving
            // Delete as its only one.
            bodyTab1._menuItemsList = new[] { menuDelete };


            // Indexes again come from the running count, but of bodyColsList, so body indexes
            // start at 0 independently of the header list. Functionality refers to the Product,
            // Qty, AV, CGST, SGST, IGST and Narration columns by name, so removing or renaming any
            // of them breaks the matching rule.
            bodyTab1.bodyColsList.Add(new FProduct(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FPendingVNo(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FPendingQty(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FPendingBalanceQty(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FQty(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FRate(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FGross(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FMRP(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FMRPAmount(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FDiscRate(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FDisc(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FGMD(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FAV(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FCGSTRate(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FCGST(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FSGSTRate(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FSGST(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FIGSTRate(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FIGST(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FNet(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);
            bodyTab1.bodyColsList.Add(new FNarration(bodyTab1.bodyColsList.Count(), bodyTab1.address).colData);

            // The body section of Functionality runs only when BfdList is non-empty, so this Add
            // is what enables the body ledger and stock rules.
            configData.BfdList.Add(bodyTab1);


            #endregion Body

            return configData;
        }
        /// <summary>
        /// Wraps each rule in its own ScreenLevelFunctionalityData. When both descriptor lists are
        /// filled it returns eight entries: three header entries first (two pending, one round-off
        /// ledger), then five body entries (four ledgers, one stock ledger). Both lists empty gives
        /// an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> data = new List<ScreenLevelFunctionalityData>();
            // This guard also protects the HfdList[0] reads below, which would throw on an empty
            // list.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData T0P0 = new ScreenLevelFunctionalityData(0);

                // Both pending rules key on the same Balance column against "0" and differ only in
                // condition and pending type. Equal maps to PURCHASES and NotEqual to SALES, so a
                // Balance of 0 matches the first rule and a Balance of 150 matches the second.
                TransPendingsData PI0 = new TransPendingsData(0);

                PI0.PendingBranch = QuaveNiaColNames.Branch.ToString();
                PI0.PendingBase = QuaveNiaColNames.Party.ToString();
                PI0.Key = QuaveNiaColNames.Balance.ToString();
                PI0.Condition = FConditions.Equal.ToString();
                PI0.ConditionValue = "0";
                PI0.PendingValue = QuaveNiaColNames.Balance.ToString();
                PI0.PendingType = System.Convert.ToInt32(PendingType.PURCHASES);
                // HfdList[0] is headerTabTop when GetSystemDefinedColumns built the list, so this
                // rule attaches to tab_HeaderTab.
                T0P0.address = configData.HfdList[0].address;
                T0P0._screenLevelPendingsList.Add(PI0);

                data.Add(T0P0);

                ScreenLevelFunctionalityData T0P0True = new ScreenLevelFunctionalityData(0);

                TransPendingsData PI1 = new TransPendingsData(0);

                PI1.PendingBranch = QuaveNiaColNames.Branch.ToString();
                PI1.PendingBase = QuaveNiaColNames.Party.ToString();
                PI1.Key = QuaveNiaColNames.Balance.ToString();
                PI1.Condition = FConditions.NotEqual.ToString();
                PI1.ConditionValue = "0";
                PI1.PendingValue =QuaveNiaColNames.Balance.ToString();
                PI1.PendingType = System.Convert.ToInt32(PendingType.SALES);

                T0P0True.address = configData.HfdList[0].address;
                T0P0True._screenLevelPendingsList.Add(PI1);

                data.Add(T0P0True);

                // Posts the round-off between Party and RoundoffAccount. It is the only ledger
                // rule that sets both Debit and Credit, and it gives no tab names, unlike the body
                // rules, which name tab_BodyTab for their per-row fields.
                ScreenLevelFunctionalityData T0P0_1 = new ScreenLevelFunctionalityData(0);

                FTransLedgerData L1 = new FTransLedgerData(0);

                L1.Key = QuaveNiaColNames.Roundoff.ToString();
                L1.Date = QuaveNiaColNames.Date.ToString();
                L1.BranchId = QuaveNiaColNames.Branch.ToString();
                L1.AccountId = QuaveNiaColNames.Party.ToString();
                L1.ContraAccountId = QuaveNiaColNames.RoundoffAccount.ToString();
                L1.Debit = QuaveNiaColNames.RoundoffDr.ToString();
                L1.Credit = QuaveNiaColNames.RoundoffCr.ToString();

                T0P0_1.address = configData.HfdList[0].address;
                T0P0_1._screenLevelLedgerList.Add(L1);

                data.Add(T0P0_1);
            }
            // Uses the Count property where the header check uses LINQ Count(); both give the
            // list's length.
            if (configData.BfdList.Count > 0)
            {
                // Credits each row's AV against PurchaseAccount with Party as the account. The
                // credit and narration are read from the body tab, while the date, branch and
                // party names carry no tab name.
                ScreenLevelFunctionalityData T10 = new ScreenLevelFunctionalityData(0);

                FTransLedgerData L1 = new FTransLedgerData(0);

                L1.Key = QuaveNiaColNames.AV.ToString();
                L1.Date = QuaveNiaColNames.Date.ToString();
                L1.BranchId = QuaveNiaColNames.Branch.ToString();
                L1.AccountId = QuaveNiaColNames.Party.ToString();
                L1.ContraAccountId = QuaveNiaColNames.PurchaseAccount.ToString();
                L1.Credit = QuaveNiaColNames.AV.ToString();
                L1.CreditTabName = FTabs.tab_BodyTab.ToString();
                L1.Narration = QuaveNiaColNames.Narration.ToString();
                L1.NarrationTabName = FTabs.tab_BodyTab.ToString();

                // Set from the FTabs literal rather than from BfdList[0].address; the two are
                // equal only while bodyTab1 keeps the tab_BodyTab address.
                T10.address = FTabs.tab_BodyTab.ToString();
                T10._screenLevelLedgerList.Add(L1);

                data.Add(T10);

                // The three tax ledgers copy the AV rule's shape and change only Key, Credit and
                // ContraAccountId. Adding another tax head needs a body amount column and a header
                // account column with matching QuaveNiaColNames entries.
                ScreenLevelFunctionalityData TT11 = new ScreenLevelFunctionalityData(0);

                FTransLedgerData L2 = new FTransLedgerData(0);

                L2.Key = QuaveNiaColNames.CGST.ToString();
                L2.Date = QuaveNiaColNames.Date.ToString();
                L2.BranchId = QuaveNiaColNames.Branch.ToString();
                L2.AccountId = QuaveNiaColNames.Party.ToString();
                L2.ContraAccountId = QuaveNiaColNames.CGSTAccount.ToString();
                L2.Credit = QuaveNiaColNames.CGST.ToString();
                L2.CreditTabName = FTabs.tab_BodyTab.ToString();
                L2.Narration = QuaveNiaColNames.Narration.ToString();
                L2.NarrationTabName = FTabs.tab_BodyTab.ToString();

                TT11.address = FTabs.tab_BodyTab.ToString();
                TT11._screenLevelLedgerList.Add(L2);

                data.Add(TT11);

                ScreenLevelFunctionalityData TT12 = new ScreenLevelFunctionalityData(0);

                FTransLedgerData L3 = new FTransLedgerData(0);

                L3.Key = QuaveNiaColNames.SGST.ToString();
                L3.Date = QuaveNiaColNames.Date.ToString();
                L3.BranchId = QuaveNiaColNames.Branch.ToString();
                L3.AccountId = QuaveNiaColNames.Party.ToString();
                L3.ContraAccountId = QuaveNiaColNames.SGSTAccount.ToString();
                L3.Credit = QuaveNiaColNames.SGST.ToString();
                L3.CreditTabName = FTabs.tab_BodyTab.ToString();
                L3.Narration = QuaveNiaColNames.Narration.ToString();
                L3.NarrationTabName = FTabs.tab_BodyTab.ToString();

                TT12.address = FTabs.tab_BodyTab.ToString();
                TT12._screenLevelLedgerList.Add(L3);

                data.Add(TT12);

                ScreenLevelFunctionalityData TT13 = new ScreenLevelFunctionalityData(0);

                FTransLedgerData L4 = new FTransLedgerData(0);

                L4.Key = QuaveNiaColNames.IGST.ToString();
                L4.Date = QuaveNiaColNames.Date.ToString();
                L4.BranchId = QuaveNiaColNames.Branch.ToString();
                L4.AccountId = QuaveNiaColNames.Party.ToString();
                L4.ContraAccountId = QuaveNiaColNames.IGSTAccount.ToString();
                L4.Credit = QuaveNiaColNames.IGST.ToString();
                L4.CreditTabName = FTabs.tab_BodyTab.ToString();
                L4.Narration = QuaveNiaColNames.Narration.ToString();
                L4.NarrationTabName = FTabs.tab_BodyTab.ToString();

                TT13.address = FTabs.tab_BodyTab.ToString();
                TT13._screenLevelLedgerList.Add(L4);

                data.Add(TT13);

                // The stock rule applies only where Maintain_Stock equals the integer value of
                // PendingType.PHYSICAL_STOCK, converted to a string because ConditionValue is a
                // string.
                ScreenLevelFunctionalityData T1F = new ScreenLevelFunctionalityData(0);

                FTransStockLedgerData S1 = new FTransStockLedgerData(0);
                S1.ConditionName = FCols.Maintain_Stock.ToString();
                S1.Condition = FConditions.EqualTo.ToString();
                S1.ConditionValue = System.Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PHYSICAL_STOCK).ToString();
                // Qty serves both as the Key and as the input quantity, and both it and Product
                // are read from the body tab. BinId names StorageBin without a tab name, and that
                // column was added to the header tab.
                S1.Key = QuaveNiaColNames.Qty.ToString();
                S1.BarcodeId = QuaveNiaColNames.Product.ToString();
                S1.BarcodeIdTabName = FTabs.tab_BodyTab.ToString();
                S1.InputQty = QuaveNiaColNames.Qty.ToString();
                S1.InputQtyTabName = FTabs.tab_BodyTab.ToString();
                S1.BinId = QuaveNiaColNames.StorageBin.ToString();

                T1F._screenLevelStockLedgerList.Add(S1);

                T1F.address = FTabs.tab_BodyTab.ToString();
                data.Add(T1F);
            }
            // Rules come back in the order they were added, header entries before body entries.
            return data;
        }
    }

}
