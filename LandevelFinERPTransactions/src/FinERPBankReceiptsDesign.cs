namespace Landevel.FinERP.Transactions
{
    using System.Collections.Generic;
    using System.Linq;

    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using TalleTor.DataModel;
    using ZendaVan.BriroRen.Helpers;

    /// <summary>
    /// Holds only the context menu handler; it builds a screen layout into a caller-supplied
    /// FTransFeaturesData and derives ledger mappings from it. Because it is a struct, a default
    /// instance has no handler at all, and copies share the same handler reference.
    /// </summary>
    public struct FinERPBankReceiptsDesign
    {
        /// <summary>
        /// Set once by the constructor and used only when the Delete menu item of the body tab is
        /// built in GetSystemDefinedColumns.
        /// </summary>
        private IFContextMenu _icontextMenu;

        /// <summary>
        /// Constructor. Pass the context menu handler here.
        /// </summary>
        public FinERPBankReceiptsDesign(object obj)
        {
            // The as cast gives null instead of throwing when obj does not implement
            // IFContextMenu, so a wrong argument goes unnoticed until the menu item is used.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Get system defined configuration for the Transaction screen.
        /// </summary>
        /// <param name="configData">Transaction screen configuration that should be updated with System defined columns.</param>
        /// <returns>Returns default configuration for the Transaction screen.</returns>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites whatever default value configData already carried.
            configData.DefaultVS = "BR";

            // The first header block holds a single column and is capped at a height of 25.
            var headerBlock1 = new HFD(0) { MaxHeaderHeight = 25.0, address = FTabs.HeaderTab1.ToString() };
            // Each column takes the current count of HeaderColsList as its index, so indexes run
            // on across all three header blocks. With an empty list this column gets 0. If the
            // caller's list already holds columns, numbering continues from that count.
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), headerBlock1.address).colData);

            // The main header block groups its columns under the name Header. It has a grid length
            // of 30 and no column definitions, unlike the Summary block.
            var headerBlock2 = new HFD(0)
                                   {
                                       MaxHeaderHeight = 300.0,
                                       GridLength = 30.0,
                                       GBName = "Header",
                                       RowDefinitions = 0,
                                       ColumnDefinitions =0,
                                       address = FTabs.HeaderTab2.ToString()
                                   };

            // With an empty starting list, the indexes here run from Date = 1 through Remarks =
            // 13, in statement order. Inserting or reordering a line shifts every later index,
            // including those in the Summary block.
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinCardAccount(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), headerBlock2.address).colData);            
            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), headerBlock2.address).colData);            
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), headerBlock2.address).colData);                        
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), headerBlock2.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), headerBlock2.address).colData);

            var headerBlock3 = new HFD(0)
                                   {
                                       MaxHeaderHeight = 300.0,
                                       GridLength = 10.0,
                                       GBName = "Summary",
                                       RowDefinitions = 0,
                                       ColumnDefinitions = 1,
                                       address = FTabs.HeaderTab3.ToString()
                                   };

            // These three columns follow the header block's columns. From an empty start,
            // RoundoffType is 14, Roundoff 15 and BillValue 16.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), headerBlock3.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), headerBlock3.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), headerBlock3.address).colData);

            // Columns refer to their block only through the shared address string, so the blocks
            // can be registered after their columns. They are added in the order Tab1, Tab2, Tab3.
            configData.HfdList.Add(headerBlock1);
            configData.HfdList.Add(headerBlock2);
            configData.HfdList.Add(headerBlock3);

            //For body.
            var body = new BFD(0) { TabName = "Body", RequiredFooter = 1, address = FTabs.BodyTab.ToString() };

            // The body block above requires one footer and uses the body tab address. Its Delete
            // item carries the same address and the handler stored in this struct, which may be
            // null if the constructor received an object of another type.
            var deleteMenuItem = new CustomMenuItem(_icontextMenu, "Delete") { address = body.address };
            // Replaces any existing menu items with a one-element array, so Delete is the only
            // body menu item.
            body._menuItemsList = new CustomMenuItem[1];
            body._menuItemsList[0] = deleteMenuItem;

            // Body column indexes come from bodyColsList, not HeaderColsList. For an empty list
            // they run from ROCardAccount = 0 to Narration = 17.
            body.bodyColsList.Add(new FinROCardAccount(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinContraAccount(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinAmountDr(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinAV(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinCGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinCGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinSGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinSGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinIGSTRate(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinIGST(body.bodyColsList.Count(), body.address).colData);
            body.bodyColsList.Add(new FinNet(body.bodyColsList.Count(), body.address).colData);
            // The third argument is set per column: true for instrument type, instrument details,
            // charges account and charges, and false for instrument number and date.
            body.bodyColsList.Add(new FinInstrumentType(body.bodyColsList.Count(), body.address, true).colData);
            body.bodyColsList.Add(new FinInstrumentNo(body.bodyColsList.Count(), body.address, false).colData);
            body.bodyColsList.Add(new FinInstrumentDate(body.bodyColsList.Count(), body.address, false).colData);
            body.bodyColsList.Add(new FinInstrumentDetails(body.bodyColsList.Count(), body.address, true).colData);
            body.bodyColsList.Add(new FinChargesAccount(body.bodyColsList.Count(), body.address, true).colData);
            body.bodyColsList.Add(new FinCharges(body.bodyColsList.Count(), body.address, true).colData);
            body.bodyColsList.Add(new FinNarration(body.bodyColsList.Count(), body.address).colData);

            // Registering the body block makes BfdList non-empty, which Functionality checks. The
            // caller should keep the returned value, because it carries all the changes whether
            // FTransFeaturesData is shared or copied.
            configData.BfdList.Add(body);

            return configData;
        }

        /// <summary>
        /// Builds ledger posting rules that refer to screen columns by their FinColNames strings
        /// rather than by index. It produces at most one entry, covering the body tab.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var lst= new List<ScreenLevelFunctionalityData>();
            // Only the number of body blocks is tested, not their addresses. An empty BfdList
            // yields an empty list; any body block yields exactly one entry for BodyTab.
            if (configData.BfdList.Count > 0)
            {
                var tab = new ScreenLevelFunctionalityData(0) { address = FTabs.BodyTab.ToString() };
                // Key and Debit name the same body column, so each rule posts that column's
                // amount. The account comes from the CardAccount header column and the contra
                // account from the body's ChargesAccount column.
                var destination =
                    new FTransLedgerData(0)
                        {
                            Key = FinColNames.Charges.ToString(),
                            Date = FinColNames.Date.ToString(),
                            BranchId = FinColNames.Branch.ToString(),
                            AccountId = FinColNames.CardAccount.ToString(),
                            ContraAccountId = FinColNames.ChargesAccount.ToString(),
                            ContraAccountIdTabName = FTabs.BodyTab.ToString(),
                            Debit = FinColNames.Charges.ToString(),
                            DebitTabName = FTabs.BodyTab.ToString(),
                            Narration = FinColNames.Narration.ToString(),
                            NarrationTabName = FTabs.BodyTab.ToString()
                        };
                tab._screenLevelLedgerList.Add(destination);
                // This rule posts the AV column, with the body's ContraAccount column as the
                // contra account.
                var destination1 =
                    new FTransLedgerData(0)
                        {
                            Key = FinColNames.AV.ToString(),
                            Date = FinColNames.Date.ToString(),
                            BranchId = FinColNames.Branch.ToString(),
                            AccountId = FinColNames.CardAccount.ToString(),
                            ContraAccountId = FinColNames.ContraAccount.ToString(),
                            ContraAccountIdTabName = FTabs.BodyTab.ToString(),
                            Debit = FinColNames.AV.ToString(),
                            DebitTabName = FTabs.BodyTab.ToString(),
                            Narration = FinColNames.Narration.ToString(),
                            NarrationTabName = FTabs.BodyTab.ToString()
                        };
                tab._screenLevelLedgerList.Add(destination1);
                // The three tax rules take their contra account from header columns (CGSTAccount,
                // SGSTAccount, IGSTAccount). Unlike the first two rules, they set no
                // ContraAccountIdTabName, leaving whatever FTransLedgerData(0) provides.
                var destination2 =
                    new FTransLedgerData(0)
                        {
                            Key = FinColNames.CGST.ToString(),
                            Date = FinColNames.Date.ToString(),
                            BranchId = FinColNames.Branch.ToString(),
                            AccountId = FinColNames.CardAccount.ToString(),
                            ContraAccountId = FinColNames.CGSTAccount.ToString(),
                            Debit = FinColNames.CGST.ToString(),
                            DebitTabName = FTabs.BodyTab.ToString(),
                            Narration = FinColNames.Narration.ToString(),
                            NarrationTabName = FTabs.BodyTab.ToString()
                        };
                tab._screenLevelLedgerList.Add(destination2);
                // Same shape as the CGST rule, using the SGST amount and the SGSTAccount header
                // column.
                var destination3 =
                    new FTransLedgerData(0)
                    {
                        Key = FinColNames.SGST.ToString(),
                        Date = FinColNames.Date.ToString(),
                        BranchId = FinColNames.Branch.ToString(),
                        AccountId = FinColNames.CardAccount.ToString(),
                        ContraAccountId = FinColNames.SGSTAccount.ToString(),
                        Debit = FinColNames.SGST.ToString(),
                        DebitTabName = FTabs.BodyTab.ToString(),
                        Narration = FinColNames.Narration.ToString(),
                        NarrationTabName = FTabs.BodyTab.ToString()
                    };
                tab._screenLevelLedgerList.Add(destination3);

                // Same shape again, using the IGST amount and the IGSTAccount header column.
                var destination4 =
                    new FTransLedgerData(0)
                    {
                        Key = FinColNames.IGST.ToString(),
                        Date = FinColNames.Date.ToString(),
                        BranchId = FinColNames.Branch.ToString(),
                        AccountId = FinColNames.CardAccount.ToString(),
                        ContraAccountId = FinColNames.IGSTAccount.ToString(),
                        Debit = FinColNames.IGST.ToString(),
                        DebitTabName = FTabs.BodyTab.ToString(),
                        Narration = FinColNames.Narration.ToString(),
                        NarrationTabName = FTabs.BodyTab.ToString()
                    };
                tab._screenLevelLedgerList.Add(destination4);
                // The tab is added only after all five rules are attached, in the order Charges,
                // AV, CGST, SGST, IGST.
                lst.Add(tab);
            }
            // Returns a new list on every call; the input configData is only read.
            return lst;
        }
    }
}
