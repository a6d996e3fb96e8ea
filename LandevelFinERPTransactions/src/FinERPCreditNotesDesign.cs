/*
 * Builds the layout and posting setup for a credit-note transaction screen.
 * GetSystemDefinedColumns fills the given FTransFeaturesData with three header sections and one
 * body grid, and returns it. Each column is created from a class given its running index and its
 * section's address. Functionality reads the HfdList and BfdList of that data to decide which
 * pending and ledger rules to emit, so it yields an empty list unless those lists were filled
 * first. The only state kept is the context menu taken at construction, which goes to the body's
 * Delete menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using GarlaRex;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;


namespace Landevel.FinERP.Transactions
{
    public struct FinERPCreditNotesDesign
    {
        /// <summary>
        /// Set only by the constructor; a default-constructed struct leaves it null.
        /// </summary>
        IFContextMenu _icontextMenu;

        public FinERPCreditNotesDesign(object obj)
        {
            // `as` gives null rather than throwing when obj does not implement IFContextMenu, so a
            // wrong argument silently leaves the Delete item without a menu.
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Adds columns by appending to configData's lists, so calling it twice on the same data
        /// duplicates every section and column.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "CN";
            
            #region Headers
            // First header section, capped at a height of 25 and addressed to HeaderControls,
            // holding two columns.
            HFD hfd = new HFD(0);
                hfd.MaxHeaderHeight = 25;
                hfd.address = FTabs.HeaderControls.ToString();
                // Each column's index is the list count read just before its Add. It runs across
                // all three header sections: FinBillsAdjustment 0, FinInclusive 1, FinDate 2, up
                // to FinBalance 19. Inserting or moving a line shifts every index after it.
                configData.HeaderColsList.Add(new FinBillsAdjustment((configData.HeaderColsList.Count()), hfd.address).colData);
                configData.HeaderColsList.Add(new FinInclusive((configData.HeaderColsList.Count()), hfd.address).colData);

            // Main header section: it is addressed to TabHeader, named "Header", with a grid
            // length of 30 and both definition counts at 0.
            HFD hfd1 = new HFD(0);
                hfd1.MaxHeaderHeight = 300;
                hfd1.GridLength = 30;
                hfd1.GBName = "Header";
                hfd1.RowDefinitions = 0;
                hfd1.ColumnDefinitions = 0;
                hfd1.address = FTabs.TabHeader.ToString();
                configData.HeaderColsList.Add(new FinDate((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinBranch((configData.HeaderColsList.Count()), hfd1.address).colData);
                // Only this header column passes a type group, MstTypeGroups.Party, as a third
                // argument.
                configData.HeaderColsList.Add(new FinAccount((configData.HeaderColsList.Count()), hfd1.address, MstTypeGroups.Party).colData);
                configData.HeaderColsList.Add(new FinRoundoffAccount((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinCGSTAccount((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinSGSTAccount((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinIGSTAccount((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new ValmeLinClass((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinVoucherType((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinExecutive((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinRefBillNo((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinRefBillDate((configData.HeaderColsList.Count()), hfd1.address).colData);
                configData.HeaderColsList.Add(new FinRemarks((configData.HeaderColsList.Count()), hfd1.address).colData);

            // Summary section: it differs from the main header in its grid length of 10 and a
            // ColumnDefinitions count of 1.
            HFD hfd2 = new HFD(0);
                hfd2.MaxHeaderHeight = 300;
                hfd2.GridLength = 10;
                hfd2.GBName = "Summary";
                hfd2.RowDefinitions = 0;
                hfd2.ColumnDefinitions = 1;
                hfd2.address = FTabs.TabSummary.ToString();
                configData.HeaderColsList.Add(new FinRoundoffType((configData.HeaderColsList.Count()), hfd2.address).colData);
                configData.HeaderColsList.Add(new FinRoundoff((configData.HeaderColsList.Count()), hfd2.address).colData);
                configData.HeaderColsList.Add(new FinAdjusted((configData.HeaderColsList.Count()), hfd2.address).colData);
                configData.HeaderColsList.Add(new FinBillValue((configData.HeaderColsList.Count()), hfd2.address).colData);
                configData.HeaderColsList.Add(new FinBalance((configData.HeaderColsList.Count()), hfd2.address).colData);

            // Sections are registered only after all their columns are added, in the same order as
            // their columns' indexes.
            configData.HfdList.Add(hfd);
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            #endregion

            #region Body  
            
            // The single body grid, addressed to TabBody, with RequiredFooter set to 1.
            BFD bfd = new BFD(0);
                bfd.TabName = "Body";
                bfd.RequiredFooter = 1;
                bfd.address = FTabs.TabBody.ToString();
                // The Delete item shares this struct's context menu, which may be null. Its
                // address matches the grid so it attaches to the body tab.
                CustomMenuItem cmi1 = new CustomMenuItem(_icontextMenu, "Delete");
                cmi1.address = (bfd.address);
                // Replaces any existing menu items with this one-element array.
                bfd._menuItemsList = new CustomMenuItem[] { cmi1 };
                
                // Body indexes come from bodyColsList's own count, independent of the header
                // numbering.
                bfd.bodyColsList.Add(new FinROBodyAccount((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinContraAccount((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinAmountCr((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinAV((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinCGSTRate((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinCGST((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinSGSTRate((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinSGST((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinIGSTRate((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinIGST((bfd.bodyColsList.Count()), bfd.address).colData);
                bfd.bodyColsList.Add(new FinNet((bfd.bodyColsList.Count()), bfd.address).colData);

                // The instrument, charges-account and charges columns take an extra flag: true for
                // type, details, charges account and charges, false for number and date. Its
                // effect lies in each column's constructor.
                bfd.bodyColsList.Add(new FinInstrumentType((bfd.bodyColsList.Count()), bfd.address, true).colData);
                bfd.bodyColsList.Add(new FinInstrumentNo((bfd.bodyColsList.Count()), bfd.address, false).colData);
                bfd.bodyColsList.Add(new FinInstrumentDate((bfd.bodyColsList.Count()), bfd.address, false).colData);
                bfd.bodyColsList.Add(new FinInstrumentDetails((bfd.bodyColsList.Count()), bfd.address, true).colData);

                bfd.bodyColsList.Add(new FinChargesAccount((bfd.bodyColsList.Count()), bfd.address, true).colData);
                bfd.bodyColsList.Add(new FinCharges((bfd.bodyColsList.Count()), bfd.address, true).colData);
                bfd.bodyColsList.Add(new FinNarration((bfd.bodyColsList.Count()), bfd.address).colData);        

            // Only one body section is registered, so Functionality's body branch sees exactly
            // one.
            configData.BfdList.Add(bfd);
            #endregion

            return configData;
        }

        /// <summary>
        /// Builds at most two entries: a header entry when any header section exists, then a body
        /// entry when any body section exists. Both empty gives an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> os_FunctinalityList = new List<ScreenLevelFunctionalityData>();
            // Uses LINQ Count() here but the List Count property below; both give the element
            // count.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData slf = new ScreenLevelFunctionalityData(0);             
                slf.address = FTabs.TabHeader.ToString();
                // One pending rule for the header, keyed on Balance per Branch and Party. It
                // applies where Balance is greater than 0. Condition and value are stored as
                // strings: the enum name and "0".
                TransPendingsData tPData = new TransPendingsData(0);
                tPData.PendingBranch = FinColNames.Branch.ToString();
                tPData.PendingBase = FinColNames.Party.ToString();
                tPData.Key = FinColNames.Balance.ToString();
                tPData.Condition = FConditions.GreaterThan.ToString() ;
                tPData.ConditionValue = "0";
                tPData.PendingValue = FinColNames.Balance.ToString();
                // The enum is stored as its integer value, not its name like the other fields.
                tPData.PendingType = Convert.ToInt32(PendingType.CommonLibrarySales);
                slf._screenLevelPendingsList.Add(tPData);
                os_FunctinalityList.Add(slf);

            }
            if (configData.BfdList.Count > 0)
            {
                // The body entry gets five ledger rules, one per amount column: Charges, AV, CGST,
                // SGST and IGST. Each credits that column on the Party account against a different
                // contra account, with the body's Narration.
                ScreenLevelFunctionalityData slf = new ScreenLevelFunctionalityData(0);
                slf.address = FTabs.TabBody.ToString();

                // Charges are posted against the ChargesAccount picked per body row, so
                // ContraAccountIdTabName points at TabBody.
                FTransLedgerData tLData = new FTransLedgerData(0);
                tLData.Key = FinColNames.Charges.ToString();
                tLData.Date = FinColNames.Date.ToString();
                tLData.BranchId = FinColNames.Branch.ToString();
                tLData.AccountId = FinColNames.Party.ToString();
                tLData.ContraAccountId = FinColNames.ChargesAccount.ToString();
                tLData.ContraAccountIdTabName = FTabs.TabBody.ToString();
                tLData.Credit = FinColNames.Charges.ToString();
                tLData.CreditTabName = FTabs.TabBody.ToString();
                tLData.Narration = FinColNames.Narration.ToString();
                tLData.NarrationTabName = FTabs.TabBody.ToString();
                slf._screenLevelLedgerList.Add(tLData);

                // The AV rule mirrors the charges rule but uses the body's ContraAccount column.
                FTransLedgerData tLData1 = new FTransLedgerData(0);
                tLData1.Key = FinColNames.AV.ToString();
                tLData1.Date = FinColNames.Date.ToString();
                tLData1.BranchId = FinColNames.Branch.ToString();
                tLData1.AccountId = FinColNames.Party.ToString();
                tLData1.ContraAccountId = FinColNames.ContraAccount.ToString();
                tLData1.ContraAccountIdTabName = FTabs.TabBody.ToString();
                tLData1.Credit = FinColNames.AV.ToString();
                tLData1.CreditTabName = FTabs.TabBody.ToString();
                tLData1.Narration = FinColNames.Narration.ToString();
                tLData1.NarrationTabName = FTabs.TabBody.ToString();
                slf._screenLevelLedgerList.Add(tLData1);


                // Unlike the charges and AV rules, no ContraAccountIdTabName is set here or in the
                // SGST and IGST rules. The contra column is named without a tab, as Date, BranchId
                // and AccountId are in every rule.
                FTransLedgerData tLData2 = new FTransLedgerData(0);
                tLData2.Key = FinColNames.CGST.ToString();
                tLData2.Date = FinColNames.Date.ToString();
                tLData2.BranchId = FinColNames.Branch.ToString();
                tLData2.AccountId = FinColNames.Party.ToString();
                tLData2.ContraAccountId = FinColNames.CGSTAccount.ToString();
                tLData2.Credit = FinColNames.CGST.ToString();
                tLData2.CreditTabName = FTabs.TabBody.ToString();
                tLData2.Narration = FinColNames.Narration.ToString();
                tLData2.NarrationTabName = FTabs.TabBody.ToString();
                slf._screenLevelLedgerList.Add(tLData2);


                FTransLedgerData tLData3 = new FTransLedgerData(0);
                tLData3.Key = FinColNames.SGST.ToString();
                tLData3.Date = FinColNames.Date.ToString();
                tLData3.BranchId = FinColNames.Branch.ToString();
                tLData3.AccountId = FinColNames.Party.ToString();
                tLData3.ContraAccountId = FinColNames.SGSTAccount.ToString();
                tLData3.Credit = FinColNames.SGST.ToString();
                tLData3.CreditTabName = FTabs.TabBody.ToString();
                tLData3.Narration = FinColNames.Narration.ToString();
                tLData3.NarrationTabName = FTabs.TabBody.ToString();
                slf._screenLevelLedgerList.Add(tLData3);

                FTransLedgerData tLData4 = new FTransLedgerData(0);
                tLData4.Key = FinColNames.IGST.ToString();
                tLData4.Date = FinColNames.Date.ToString();
                tLData4.BranchId = FinColNames.Branch.ToString();
                tLData4.AccountId = FinColNames.Party.ToString();
                tLData4.ContraAccountId = FinColNames.IGSTAccount.ToString();
                tLData4.Credit = FinColNames.IGST.ToString();
                tLData4.CreditTabName = FTabs.TabBody.ToString();
                tLData4.Narration = FinColNames.Narration.ToString();
                tLData4.NarrationTabName = FTabs.TabBody.ToString();
                slf._screenLevelLedgerList.Add(tLData4);

                // The body entry is added after the header entry, so the list order follows the
                // header, then body checks.
                os_FunctinalityList.Add(slf);

            }
            // A new list is built on every call; nothing is cached in the struct.
            return os_FunctinalityList;
        }
    }
}
