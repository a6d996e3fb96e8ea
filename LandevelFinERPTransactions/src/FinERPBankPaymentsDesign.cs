/*
 * Builds the layout and ledger-posting setup for a bank payments transaction screen.
 * GetSystemDefinedColumns fills the given FTransFeaturesData with header columns in three regions
 * (left, middle, right) and one body grid region. Each column is tagged with its position index
 * and the address string of its region. Functionality reads the same configData. When a body
 * region exists, it returns one screen-level entry for the body address with five ledger mappings
 * that refer to columns by their FinColNames strings. Calling GetSystemDefinedColumns first is
 * what puts a body region into BfdList, so Functionality produces nothing without that call.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.DataModel;


namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// Because this is a struct, a default instance carries a null _icontextMenu. The body Delete
    /// menu item is then built with a null menu.
    /// </summary>
    public struct FinERPBankPaymentsDesign
    {

        /// <summary>
        /// This is the only state held between calls. GetSystemDefinedColumns reads it when it
        /// builds the body right-click menu.
        /// </summary>
        IFContextMenu _icontextMenu;

        public FinERPBankPaymentsDesign(object obj)
        {
            // The as cast gives null instead of throwing when obj does not implement
            // IFContextMenu, so a wrong argument shows up only later, in the menu item.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Sets values on configData and hands it back, so callers should keep working with the
        /// returned value. Columns are appended to whatever is already in the lists, so calling
        /// this twice on the same data duplicates every column and region.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Sets the default to the fixed code string "BP" for this screen.
            configData.DefaultVS = "BP";


            #region Header Columns

            // header-left control states

            HFD hfd1 = new HFD(0);

            hfd1.MaxHeaderHeight = 25;
            hfd1.address = FTabs.HLeft.ToString();

            // Each column's index is the current count of HeaderColsList, so indices run on across
            // all three header regions. With an empty list on entry, FinInclusive gets 0, FinDate
            // 1, FinBranch 2, and so on, ending with FinBillValue at 16. Inserting or moving a
            // column shifts every later index.
            configData.HeaderColsList.Add(new FinInclusive(configData.HeaderColsList.Count(), hfd1.address).colData);


            // header-middle control states
            HFD hfdHMiddle = new HFD(0);
            hfdHMiddle.MaxHeaderHeight = 300;
            hfdHMiddle.GridLength = 30;
            hfdHMiddle.GBName = "Header";
            hfdHMiddle.RowDefinitions = 0;
            hfdHMiddle.ColumnDefinitions = 0;
            hfdHMiddle.address = FTabs.HMiddle.ToString();

            // Middle-region columns continue the shared header numbering rather than starting
            // again at zero.
            configData.HeaderColsList.Add(new FinDate(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinBranch(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);

            configData.HeaderColsList.Add(new FinCardAccount(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);

            configData.HeaderColsList.Add(new FinRoundoffAccount(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinCGSTAccount(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinSGSTAccount(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinIGSTAccount(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new ValmeLinClass(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);

            configData.HeaderColsList.Add(new FinVoucherType(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinExecutive(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinRefBillNo(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinRefBillDate(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);
            configData.HeaderColsList.Add(new FinRemarks(configData.HeaderColsList.Count(), hfdHMiddle.address).colData);


            // header-right control states
            HFD hfdHRight = new HFD(0);
            hfdHRight.MaxHeaderHeight = 300;
            hfdHRight.GridLength = 10;
            hfdHRight.GBName = "Summary";
            hfdHRight.RowDefinitions = 0;
            hfdHRight.ColumnDefinitions = 1;
            hfdHRight.address = FTabs.HRight.ToString();

            // The summary columns take the next three indices after FinRemarks in the shared
            // header list.
            configData.HeaderColsList.Add(new FinRoundoffType(configData.HeaderColsList.Count(), hfdHRight.address).colData);
            configData.HeaderColsList.Add(new FinRoundoff(configData.HeaderColsList.Count(), hfdHRight.address).colData);
            configData.HeaderColsList.Add(new FinBillValue(configData.HeaderColsList.Count(), hfdHRight.address).colData);

            // Region descriptors are added only after all their columns. Columns are linked to a
            // region only through the matching address string.
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfdHMiddle);
            configData.HfdList.Add(hfdHRight);

            #endregion


            #region Body Columns


            // body control states
            BFD bfd1 = new BFD(0);
            bfd1.TabName = "Body";
            bfd1.RequiredFooter = 1;
            // Every body column and the delete menu item reuse this address, and Functionality
            // uses the same BMiddle string for its entry.
            bfd1.address = FTabs.BMiddle.ToString();

            #region Body-Right click

            // Built with the menu captured by the constructor, which may be null.
            CustomMenuItem delMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            delMenuItem.address = bfd1.address;
            // Replaces any menu array on bfd1 with a single Delete item.
            bfd1._menuItemsList = new CustomMenuItem[] { delMenuItem };
            #endregion //Body-Right click;

            // Body indices come from bodyColsList's own count, separate from the header numbering.
            bfd1.bodyColsList.Add(new FinROCardAccount(bfd1.bodyColsList.Count(), bfd1.address).colData);

            bfd1.bodyColsList.Add(new FinContraAccount(bfd1.bodyColsList.Count(), bfd1.address).colData);
            bfd1.bodyColsList.Add(new FinAmountCr(bfd1.bodyColsList.Count(), bfd1.address).colData);
            bfd1.bodyColsList.Add(new FinAV(bfd1.bodyColsList.Count(), bfd1.address).colData);

            bfd1.bodyColsList.Add(new FinCGSTRate(bfd1.bodyColsList.Count(), bfd1.address).colData);
            bfd1.bodyColsList.Add(new FinCGST(bfd1.bodyColsList.Count(), bfd1.address).colData);

            bfd1.bodyColsList.Add(new FinSGSTRate(bfd1.bodyColsList.Count(), bfd1.address).colData);
            bfd1.bodyColsList.Add(new FinSGST(bfd1.bodyColsList.Count(), bfd1.address).colData);

            bfd1.bodyColsList.Add(new FinIGSTRate(bfd1.bodyColsList.Count(), bfd1.address).colData);
            bfd1.bodyColsList.Add(new FinIGST(bfd1.bodyColsList.Count(), bfd1.address).colData);

            bfd1.bodyColsList.Add(new FinNet(bfd1.bodyColsList.Count(), bfd1.address).colData);


            bfd1.bodyColsList.Add(new FinInstrumentType(bfd1.bodyColsList.Count(), bfd1.address, true).colData);

            bfd1.bodyColsList.Add(new FinInstrumentNo(bfd1.bodyColsList.Count(), bfd1.address, false).colData);
            bfd1.bodyColsList.Add(new FinInstrumentDate(bfd1.bodyColsList.Count(), bfd1.address, false).colData);
            bfd1.bodyColsList.Add(new FinInstrumentDetails(bfd1.bodyColsList.Count(), bfd1.address, true).colData);



            bfd1.bodyColsList.Add(new FinChargesAccount(bfd1.bodyColsList.Count(), bfd1.address, true).colData);
            bfd1.bodyColsList.Add(new FinCharges(bfd1.bodyColsList.Count(), bfd1.address, true).colData);

            bfd1.bodyColsList.Add(new FinNarration(bfd1.bodyColsList.Count(), bfd1.address).colData);


            // Adding the body region here is what makes Functionality's BfdList.Count check
            // succeed.
            configData.BfdList.Add(bfd1);

            #endregion


            return configData;
        }


        /// <summary>
        /// Returns an empty list when configData has no body region. Otherwise it returns exactly
        /// one entry, addressed to the body region.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> scrList = new List<ScreenLevelFunctionalityData>();

            //Body
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData scrLevelFunctionality = new ScreenLevelFunctionalityData(0);

                scrLevelFunctionality.address = FTabs.BMiddle.ToString();

                // Maps the charges line: AccountId names the CardAccount column, the contra is the
                // body ChargesAccount column, and the credit amount is the body Charges column.
                // Only fields read from the body carry the BMiddle tab name. Date, BranchId and
                // AccountId are given none.
                GarlaRex.Helpers.FTransLedgerData ledgerCharges = new GarlaRex.Helpers.FTransLedgerData(0)
                {
                    Key = FinColNames.Charges.ToString(),

                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CardAccount.ToString(),
                    ContraAccountId = FinColNames.ChargesAccount.ToString(),
                    ContraAccountIdTabName = FTabs.BMiddle.ToString(),
                    Credit = FinColNames.Charges.ToString(),
                    CreditTabName = FTabs.BMiddle.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.BMiddle.ToString()
                };
                // Entries are appended in a fixed order: charges, AV, CGST, SGST, IGST.
                scrLevelFunctionality._screenLevelLedgerList.Add(ledgerCharges);

                // Same shape as the charges entry, but the contra comes from the body
                // ContraAccount column and the credit from the AV column.
                GarlaRex.Helpers.FTransLedgerData ledgerAV = new GarlaRex.Helpers.FTransLedgerData(0)
                {
                    Key = FinColNames.AV.ToString(),

                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CardAccount.ToString(),
                    ContraAccountId = FinColNames.ContraAccount.ToString(),
                    ContraAccountIdTabName = FTabs.BMiddle.ToString(),
                    Credit = FinColNames.AV.ToString(),
                    CreditTabName = FTabs.BMiddle.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.BMiddle.ToString()
                };
                scrLevelFunctionality._screenLevelLedgerList.Add(ledgerAV);

                // Unlike the first two entries, ContraAccountIdTabName is not set here. The CGST
                // account column is added in the header-middle region, while the CGST amount is
                // read from the body.
                GarlaRex.Helpers.FTransLedgerData ledgerCGST = new GarlaRex.Helpers.FTransLedgerData(0)
                {
                    Key = FinColNames.CGST.ToString(),

                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CardAccount.ToString(),
                    ContraAccountId = FinColNames.CGSTAccount.ToString(),
                    Credit = FinColNames.CGST.ToString(),
                    CreditTabName = FTabs.BMiddle.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.BMiddle.ToString()
                };
                scrLevelFunctionality._screenLevelLedgerList.Add(ledgerCGST);

                // Mirrors the CGST entry, pairing the header SGSTAccount column with the body SGST
                // amount.
                GarlaRex.Helpers.FTransLedgerData ledgerSGST = new GarlaRex.Helpers.FTransLedgerData(0)
                {
                    Key = FinColNames.SGST.ToString(),

                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CardAccount.ToString(),
                    ContraAccountId = FinColNames.SGSTAccount.ToString(),
                    Credit = FinColNames.SGST.ToString(),
                    CreditTabName = FTabs.BMiddle.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.BMiddle.ToString()
                };
                scrLevelFunctionality._screenLevelLedgerList.Add(ledgerSGST);

                // Mirrors the CGST entry, pairing the header IGSTAccount column with the body IGST
                // amount.
                GarlaRex.Helpers.FTransLedgerData ledgerIGST = new GarlaRex.Helpers.FTransLedgerData(0)
                {
                    Key = FinColNames.IGST.ToString(),

                    Date = FinColNames.Date.ToString(),
                    BranchId = FinColNames.Branch.ToString(),
                    AccountId = FinColNames.CardAccount.ToString(),
                    ContraAccountId = FinColNames.IGSTAccount.ToString(),
                    Credit = FinColNames.IGST.ToString(),
                    CreditTabName = FTabs.BMiddle.ToString(),
                    Narration = FinColNames.Narration.ToString(),
                    NarrationTabName = FTabs.BMiddle.ToString()
                };
                scrLevelFunctionality._screenLevelLedgerList.Add(ledgerIGST);

                // All five ledger mappings travel in this single body-level entry.
                scrList.Add(scrLevelFunctionality);
            }

            return scrList;

        }



    }

}
