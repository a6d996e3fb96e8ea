/*
 * Builds the layout and posting rules for one transaction screen. GetSystemDefinedColumns fills
 * the given FTransFeaturesData with four header groups and one body tab. It gives each column its
 * running index and the address of the group it belongs to. Functionality then describes
 * pending-balance, ledger and stock-ledger entries that point at those columns only by their
 * QuaveNiaColNames string. The only shared state is the context menu taken in the constructor,
 * which goes into the body tab's menu item. Functionality only checks whether HfdList and BfdList
 * hold anything, so its result depends on those lists having been filled beforehand.
 */
using GarlaRex.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using ZendaVan.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System.Windows;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

namespace Landevel.QuaveNia.Transactions
{
    public class SRDesign 
    {
        /// <summary>
        /// Ends up null when the constructor argument does not implement IFContextMenu, and is
        /// handed on unchecked to the body tab's menu item.
        /// </summary>
        IFContextMenu _icontextMenu;
        public SRDesign(Object obj)
        {
            // The "as" cast never throws on a wrong type; it yields null, so a mismatched argument
            // only shows up later, wherever the menu item uses it.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Mutates the caller's object and returns that same instance. Every column and group is
        /// appended to the existing lists, and nothing here clears them first. Calling it twice on
        /// one object therefore appends every column and group again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites whatever DefaultVS the caller had set.
            configData.DefaultVS = "POSRT";

            // Only height and address are set for this first group; all its other layout
            // properties keep their HFD defaults.
            HFD hfdDefaultA = new HFD();
            hfdDefaultA.MaxHeaderHeight = 25;
            hfdDefaultA.address = FTabs.HDefault.ToString();

            // A column's index is the header list's Count before it is added, so numbering runs
            // across all header groups rather than restarting per group. These four get 0 to 3,
            // and FDate then gets 4. Inserting, removing or reordering any line shifts the index
            // of every later header column.
            configData.HeaderColsList.Add(new QuaveNiaBillsAdjustment(configData.HeaderColsList.Count(), hfdDefaultA.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaPay(configData.HeaderColsList.Count(), hfdDefaultA.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), hfdDefaultA.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaDoNotAppendQty(configData.HeaderColsList.Count(), hfdDefaultA.address).colData);

            // Group with zero row and column definitions, holding 20 columns at indices 4 to 23.
            HFD hfdA = new HFD();
            hfdA.MaxHeaderHeight = 300;
            hfdA.GridLength = 30;
            hfdA.GBName = "Header";
            hfdA.RowDefinitions = 0;
            hfdA.ColumnDefinitions = 0;
            hfdA.address = FTabs.HA.ToString();

            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FTime(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), hfdA.address).colData);
            // Passes the numeric value of MstTypeGroups.Customer, not the enum itself, along with
            // the flag true.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), hfdA.address,true, Convert.ToInt32(MstTypeGroups.Customer)).colData);
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(), hfdA.address,true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAgainstInvNo(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAgainstTransId(configData.HeaderColsList.Count(), hfdA.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), hfdA.address).colData);



            // Summary group; unlike the others it sets one column definition. Its numbering
            // continues after the 4 + 20 earlier columns: QuaveNiaAdjusted gets 24 and
            // QuaveNiaBalance gets 30.
            HFD hfdB = new HFD();
            hfdB.MaxHeaderHeight = 300;
            hfdB.GridLength = 10;
            hfdB.RowDefinitions = 0;
            hfdB.ColumnDefinitions = 1;
            hfdB.GBName = "Summary";
            hfdB.address = FTabs.HB.ToString();

            configData.HeaderColsList.Add(new QuaveNiaAdjusted(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaPayments(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), hfdB.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBalance(configData.HeaderColsList.Count(), hfdB.address).colData);


            // Only group that turns RequiredValidation off; the others keep the HFD default. Its
            // six columns take indices 31 to 36, for 37 header columns in all.
            HFD hfdC = new HFD();
            hfdC.MaxHeaderHeight = 300;
            hfdC.GridLength = 30;
            hfdC.GBName = "Products";
            hfdC.address = FTabs.HC.ToString();
            hfdC.RequiredValidation = false;
            hfdC.RowDefinitions = 1;
            hfdC.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(), hfdC.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(), hfdC.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(), hfdC.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(), hfdC.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count(), hfdC.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(), hfdC.address).colData);

            // Groups are registered after their columns were created with the group's address. The
            // columns find their group through that address string, not through this list order.
            configData.HfdList.Add(hfdDefaultA);
            configData.HfdList.Add(hfdA);
            configData.HfdList.Add(hfdB);
            configData.HfdList.Add(hfdC);




            // The one body tab, with int flags for footer and default row. Its address is what the
            // body columns, the Delete menu item and the ledger tab names below all refer to.
            BFD bfdA = new BFD();
            bfdA.TabName = "Products";
            bfdA.RequiredFooter = 1;
            bfdA.address = FTabs.BA.ToString();
            bfdA.DontRequiredDefaultRow = 1;

            // Despite the variable name, the item is captioned "Delete". It uses the context menu
            // captured in the constructor, which may be null.
            CustomMenuItem addMenuItem = new CustomMenuItem(_icontextMenu, "Delete");
            addMenuItem.address = bfdA.address;
            bfdA._menuItemsList = new CustomMenuItem[] { addMenuItem };


            // Body indices come from the tab's own bodyColsList, so they restart at 0. FProduct is
            // 0 and FNarration ends at 21, with the same shifting effect if lines move.
            bfdA.bodyColsList.Add(new FProduct(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FPendingVNo(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FPendingVNoDate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new QuaveNiaInvQty(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FQty(bfdA.bodyColsList.Count(), bfdA.address).colData);

            bfdA.bodyColsList.Add(new AccERPNLC(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FRate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FGross(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FMRP(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FMRPAmount(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FDiscRate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FDisc(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FGMD(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FAV(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FCGSTRate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FCGST(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FSGSTRate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FSGST(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FIGSTRate(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FIGST(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FNet(bfdA.bodyColsList.Count(), bfdA.address).colData);
            bfdA.bodyColsList.Add(new FNarration(bfdA.bodyColsList.Count(), bfdA.address).colData);

            // Only this single tab goes into BfdList, which is what makes Functionality's body
            // branch run.
            configData.BfdList.Add(bfdA);

            return configData;
        }


        /// <summary>
        /// Returns a new list with at most two entries: one for header-level rules and one for
        /// body-level rules. If both HfdList and BfdList are empty, it returns an empty list. Only
        /// their counts are read; every rule is built from fixed column names, not from the
        /// configured columns themselves.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> _screenLevelFunctionalityData = new List<ScreenLevelFunctionalityData>();

            // The header entry is tagged with the Products header group's address, although the
            // Balance column it keys on was placed in the Summary group.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunctionalityDataC = new ScreenLevelFunctionalityData();
                screenLevelFunctionalityDataC.address = FTabs.HC.ToString();

                //Pending with Minus sign
                TransPendingsData transPendingsDataC = new TransPendingsData();
                // The two pending rules are identical except for the condition and PendingType. A
                // Balance of -150 matches only the LessThan rule and becomes MinPayable; +150
                // matches only GreaterThan and becomes MAXPayable. A Balance of exactly 0 matches
                // neither, so no pending is recorded. ConditionValue is the string "0", not a
                // number.
                transPendingsDataC.PendingBranch = QuaveNiaColNames.Branch.ToString();
                transPendingsDataC.PendingBase = QuaveNiaColNames.Party.ToString();
                transPendingsDataC.Key = QuaveNiaColNames.Balance.ToString();
                transPendingsDataC.Condition = FConditions.LessThan.ToString();
                transPendingsDataC.ConditionValue = "0";
                transPendingsDataC.PendingValue = QuaveNiaColNames.Balance.ToString();
                transPendingsDataC.PendingType = Convert.ToInt32(PendingType.MinPayable);
                screenLevelFunctionalityDataC._screenLevelPendingsList.Add(transPendingsDataC);

                //Pending with Plus sign
                TransPendingsData transPendingsDataC1 = new TransPendingsData();
                transPendingsDataC1.PendingBranch = QuaveNiaColNames.Branch.ToString();
                transPendingsDataC1.PendingBase = QuaveNiaColNames.Party.ToString();
                transPendingsDataC1.Key = QuaveNiaColNames.Balance.ToString();
                transPendingsDataC1.Condition = FConditions.GreaterThan.ToString();
                transPendingsDataC1.ConditionValue = "0";
                transPendingsDataC1.PendingValue = QuaveNiaColNames.Balance.ToString();
                transPendingsDataC1.PendingType = Convert.ToInt32(PendingType.MAXPayable);
                screenLevelFunctionalityDataC._screenLevelPendingsList.Add(transPendingsDataC1);

                
                //Roundoff Dr/Cr
                FTransLedgerData transLedgerData = new FTransLedgerData();
                transLedgerData.Key = QuaveNiaColNames.Roundoff.ToString();
                transLedgerData.Date = QuaveNiaColNames.Date.ToString();
                transLedgerData.BranchId = QuaveNiaColNames.Branch.ToString();
                transLedgerData.AccountId = QuaveNiaColNames.Party.ToString();
                transLedgerData.ContraAccountId = QuaveNiaColNames.RoundoffAccount.ToString();
                transLedgerData.Debit = QuaveNiaColNames.RoundoffDr.ToString();
                transLedgerData.Credit = QuaveNiaColNames.RoundoffCr.ToString();
                screenLevelFunctionalityDataC._screenLevelLedgerList.Add(transLedgerData);

                _screenLevelFunctionalityData.Add(screenLevelFunctionalityDataC);
            }


            if (configData.BfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunctionalityDataBA = new ScreenLevelFunctionalityData();

                // The four body ledger entries differ only in Key, ContraAccountId and Credit.
                // Each credits a body-tab column against the Party account, with its contra
                // account taken from a header column. Narration is also read from the body tab.
                // Date and BranchId carry no tab name.
                FTransLedgerData transLedgerDataSales = new FTransLedgerData();
                transLedgerDataSales.Key = QuaveNiaColNames.AV.ToString();
                transLedgerDataSales.Date = QuaveNiaColNames.Date.ToString();
                transLedgerDataSales.BranchId = QuaveNiaColNames.Branch.ToString();
                transLedgerDataSales.AccountId = QuaveNiaColNames.Party.ToString();
                transLedgerDataSales.ContraAccountId = QuaveNiaColNames.SalesAccount.ToString();
                transLedgerDataSales.Credit = QuaveNiaColNames.AV.ToString();
                transLedgerDataSales.CreditTabName = FTabs.BA.ToString();
                transLedgerDataSales.Narration = QuaveNiaColNames.Narration.ToString();
                transLedgerDataSales.NarrationTabName = FTabs.BA.ToString();


                // Set here and again before the stock entry, both times to the body tab's address.
                screenLevelFunctionalityDataBA.address = FTabs.BA.ToString();

                FTransLedgerData transLedgerDataCGST = new FTransLedgerData();
                transLedgerDataCGST.Key = QuaveNiaColNames.CGST.ToString();
                transLedgerDataCGST.Date = QuaveNiaColNames.Date.ToString();
                transLedgerDataCGST.BranchId = QuaveNiaColNames.Branch.ToString();
                transLedgerDataCGST.AccountId = QuaveNiaColNames.Party.ToString();
                transLedgerDataCGST.ContraAccountId = QuaveNiaColNames.CGSTAccount.ToString();
                transLedgerDataCGST.Credit = QuaveNiaColNames.CGST.ToString();
                transLedgerDataCGST.CreditTabName = FTabs.BA.ToString();
                transLedgerDataCGST.Narration = QuaveNiaColNames.Narration.ToString();
                transLedgerDataCGST.NarrationTabName = FTabs.BA.ToString();

                FTransLedgerData transLedgerDataSGST = new FTransLedgerData();
                transLedgerDataSGST.Key = QuaveNiaColNames.SGST.ToString();
                transLedgerDataSGST.Date = QuaveNiaColNames.Date.ToString();
                transLedgerDataSGST.BranchId = QuaveNiaColNames.Branch.ToString();
                transLedgerDataSGST.AccountId = QuaveNiaColNames.Party.ToString();
                transLedgerDataSGST.ContraAccountId = QuaveNiaColNames.SGSTAccount.ToString();
                transLedgerDataSGST.Credit = QuaveNiaColNames.SGST.ToString();
                transLedgerDataSGST.CreditTabName = FTabs.BA.ToString();
                transLedgerDataSGST.Narration = QuaveNiaColNames.Narration.ToString();
                transLedgerDataSGST.NarrationTabName = FTabs.BA.ToString();

                FTransLedgerData transLedgerDataIGST = new FTransLedgerData();
                transLedgerDataIGST.Key = QuaveNiaColNames.IGST.ToString();
                transLedgerDataIGST.Date = QuaveNiaColNames.Date.ToString();
                transLedgerDataIGST.BranchId = QuaveNiaColNames.Branch.ToString();
                transLedgerDataIGST.AccountId = QuaveNiaColNames.Party.ToString();
                transLedgerDataIGST.ContraAccountId = QuaveNiaColNames.IGSTAccount.ToString();
                transLedgerDataIGST.Credit = QuaveNiaColNames.IGST.ToString();
                transLedgerDataIGST.CreditTabName = FTabs.BA.ToString();
                transLedgerDataIGST.Narration = QuaveNiaColNames.Narration.ToString();
                transLedgerDataIGST.NarrationTabName = FTabs.BA.ToString();

                // Entries go in the order assessable value, CGST, SGST, IGST; this list is kept
                // separate from the stock list added below.
                screenLevelFunctionalityDataBA._screenLevelLedgerList.Add(transLedgerDataSales);
                screenLevelFunctionalityDataBA._screenLevelLedgerList.Add(transLedgerDataCGST);
                screenLevelFunctionalityDataBA._screenLevelLedgerList.Add(transLedgerDataSGST);
                screenLevelFunctionalityDataBA._screenLevelLedgerList.Add(transLedgerDataIGST);

                // Product and quantity are read from the body tab. BinId names StorageBin, which
                // was placed in the header's main group, and no tab name is given for it.
                FTransStockLedgerData transLedgerDataStock = new FTransStockLedgerData();
                transLedgerDataStock.Key = QuaveNiaColNames.Qty.ToString();
                transLedgerDataStock.BarcodeId = QuaveNiaColNames.Product.ToString();
                transLedgerDataStock.BarcodeIdTabName = FTabs.BA.ToString();
                transLedgerDataStock.InputQty = QuaveNiaColNames.Qty.ToString();
                transLedgerDataStock.InputQtyTabName = FTabs.BA.ToString();
                transLedgerDataStock.BinId = QuaveNiaColNames.StorageBin.ToString();

                screenLevelFunctionalityDataBA.address = FTabs.BA.ToString();

                screenLevelFunctionalityDataBA._screenLevelStockLedgerList.Add(transLedgerDataStock);

                // Added after the header entry when both lists are populated, so the body entry is
                // second in the result.
                _screenLevelFunctionalityData.Add(screenLevelFunctionalityDataBA);
            }

                  


            return _screenLevelFunctionalityData;
        }



    }
}
