/*
 * Builds the screen layout and posting setup for one transaction type. GetSystemDefinedColumns
 * fills the caller's FTransFeaturesData with four header groups, one product grid and that grid's
 * context menu. Functionality then reads the same object and returns pending, ledger and
 * stock-ledger settings. It finds the grid tab through FTabs.MTab and the first header group
 * through HfdList[0], so the two methods must agree on tab addresses and group order. The
 * constructor captures the context-menu handler and menu-item data: the grid menu items use the
 * handler, and the stock settings use the menu-item data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using IFContextMenu = GarlaRex.Rules.IFContextMenu;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Keeps two values from the constructor argument. Both are used by the methods below, so the
    /// object's role must be fixed before either method runs.
    /// </summary>
    public class RGFPVDesign
    {
        /// <summary>
        /// Null when the constructor argument does not implement IFContextMenu. The null is then
        /// handed to every CustomMenuItem built for the grid.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Read only in Functionality, where it supplies the transaction barcode types for the
        /// stock entry.
        /// </summary>
        private FusilMenuItemData _fmData;

        /// <summary>
        /// The argument may be both a FusilBaseTrans and an IFContextMenu. Each `as` cast yields
        /// null instead of throwing when the argument is not that type.
        /// </summary>
        public RGFPVDesign(object obj)
        {
            var dt = obj as FusilBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            // Falls back to a new FusilMenuItemData when the argument is not a FusilBaseTrans, so
            // _fmData is never null. Barcode types are then taken from that default object.
            _fmData = dt != null ? dt.FMData : new FusilMenuItemData();
        }

        /// <summary>
        /// Appends to configData's lists and returns the same instance. Calling it twice on one
        /// object duplicates every group, column and grid. HeaderColsList, HfdList and BfdList must
        /// already exist.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "PV";
            //Header
            var hfd1 = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.KTab.ToString(),
            };
            // Each group has its own counter starting at 0, and the pre-increment numbers columns
            // from 1. Here FIPay gets 1 and CYRARELDoNotAppendQty gets 9.
            var i = 0;
            // Every column in this block is built with hfd1.address, which ties it to the KTab
            // group.
            configData.HeaderColsList.Add(new FIPay(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIBC(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELSearchPanel(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIDonotPostLedger(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELEnableFootWear(++i, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELDoNotAppendQty(++i, hfd1.address).colData);

            var hfd = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 30,
                GBName = "Header",
                RowDefinitions = 0,//-1='*',0=default
                ColumnDefinitions = 0,//-1='*',0=default
                address = FTabs.HTab.ToString(), //used in library
            };
            // The counter restarts for the HTab group, so FIDate is again position 1 and FIRemarks
            // ends at 24.
            var j = 0;
            configData.HeaderColsList.Add(new FIDate(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new CYRARELLocation(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new CYRARELStorageBin(++j, hfd.address).colData);
            // The two MstTypeGroups flags are combined with a bitwise OR, and the result is passed
            // as one int.
            configData.HeaderColsList.Add(new FIAccount(++j, hfd.address
                , true, Convert.ToInt32(MstTypeGroups.Account
                  | MstTypeGroups.Supplier)).colData);
            // Passes the literal label and a combined Account|Purchase flag value, built the same
            // way as the account column above.
            configData.HeaderColsList.Add(new CYRARELContraAccount(++j, hfd.address
                , true, "Purchase A/C"
                , Convert.ToInt32(MstTypeGroups.Account
                   | MstTypeGroups.Purchase)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new CYRARELPriceList(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRSPMargin(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRSPMarginFill(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRSPDiscPercentage(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRSPDiscRateFill(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new CYRARELBarcodePolicy(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++j, hfd.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++j, hfd.address).colData);
            //Summary
            var hfd2 = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 10,
                ColumnDefinitions = 1,//-1='*',0=default
                GBName = "Summary",
                address = FTabs.STab.ToString(),
            };
            // Summary positions run 1 to 9, from FICDCharges to FIBalance.
            var k = 0;
            configData.HeaderColsList.Add(new FICDCharges(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIPayments(++k, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++k, hfd2.address).colData);

            //Body
            var hfd3 = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 30,
                GBName = "Products",
                RowDefinitions = 1,
                address = FTabs.ETab.ToString(),
                RequiredValidation = false
            };
            // The EnableFootwear option picks between two entry-column sets that both start with
            // FProductBarcode at position 1.
            var l = 0;
            if (LoginUserOptions.EnableFootwear)
            {
                // Footwear layout: FromSize is 2, ToSize 3, FHQty 4, and the add-products column
                // 5.
                configData.HeaderColsList.Add(new FProductBarcode(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new CYRARELFromSize(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new CYRARELToSize(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new FHQty(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new CYRARELAddProducts(++l, hfd3.address).colData);
            }
            else
            {
                // Standard layout: FHeaderProduct is 2, FIWOPQty 3, and the add-products column 4.
                configData.HeaderColsList.Add(new FProductBarcode(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new FHeaderProduct(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new FIWOPQty(++l, hfd3.address).colData);
                configData.HeaderColsList.Add(new RGFGRMNTAddProducts(++l, hfd3.address).colData);
            }

            // Groups are added in the order KTab, HTab, STab, ETab. Functionality attaches header
            // pendings to HfdList[0], so reordering these lines moves those pendings to another
            // group.
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);

            // This grid's address is FTabs.MTab. Functionality hard-codes the same tab for body
            // ledger and stock settings, so changing it here breaks that link.
            var bfd = new BFD(1)
            {
                TabName = @"Products",
                RequiredFooter = 1,
                address = FTabs.MTab.ToString(),
                DontRequiredDefaultRow = 1,
                EnableCopyPasteRows = true
            };
            // All four menu items carry the grid's address and share the handler captured in the
            // constructor.
            var m1 = new CustomMenuItem(_icontextMenu, "Modify") { address = bfd.address };
            var m2 = new CustomMenuItem(_icontextMenu, "Delete") { address = bfd.address };
            var m3 = new CustomMenuItem(_icontextMenu, "Copy") { address = bfd.address };
            var m4 = new CustomMenuItem(_icontextMenu, "Paste") { address = bfd.address };
            bfd._menuItemsList = new[] { m1, m2, m3, m4 };
            // Positions run through every body column in order. For example, FIProduct is 1, FIQty
            // 14 and CYRARELNetRSP 31.
            var p = 0;
            bfd.bodyColsList.Add(new FIProduct(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBrand(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FICategory(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FISubCategory(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FIType(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FIColour(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FISize(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FIPartNo(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FIStyleNo(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FIDesignNo(++p, bfd.address, false, true).colData);
            bfd.bodyColsList.Add(new FPendingVNo(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FPendingQty(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FPendingBalanceQty(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIQty(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIMBAdd(++p, bfd.address, true).colData);
            bfd.bodyColsList.Add(new CYRARELIsBarcodeUnique(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIRate(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new CYRARELRateConversion(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIGross(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIDiscRate(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIDisc(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new RGFPDiscPerQty(++p, bfd.address, true
                            , true).colData);
            bfd.bodyColsList.Add(new RGFPCost(++p, bfd.address, true
                            , false).colData);
            bfd.bodyColsList.Add(new RGFMRPMargin(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new FIMRP(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIMRPAmount(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new RGFRSPMargin(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new FIRSP(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new RGFRSPDiscRate(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new RGFRSPDisc(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new CYRARELNetRSP(++p, bfd.address).colData);
            // The WSP pair takes positions 32 and 33 when enabled. Without it, CYRARELTokenRate
            // moves from 34 to 32, and every later column also shifts down by two.
            if (LoginUserOptions.EnableWSP)
            {
                bfd.bodyColsList.Add(new RGFWSPMargin(++p, bfd.address, false).colData);
                bfd.bodyColsList.Add(new RGFWSP(++p, bfd.address, false).colData);
            }
            bfd.bodyColsList.Add(new CYRARELTokenRate(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new CYRARELTokenAmt(++p, bfd.address, false).colData);
            bfd.bodyColsList.Add(new FIGMD(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIAV(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGSTRate(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FICGST(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGSTRate(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FISGST(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGSTRate(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIIGST(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FINet(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodes(++p, bfd.address).colData);
            bfd.bodyColsList.Add(new FINarration(++p, bfd.address).colData);
            //CYRAREL
            bfd.bodyColsList.Add(new RGFBCPrint(++p, bfd.address).colData);

            // Only one grid definition is added, and Functionality relies on it only by checking
            // that BfdList is non-empty.
            configData.BfdList.Add(bfd);
            return configData;
        }

        /// <summary>
        /// Returns zero, one or two entries. The header entry appears only when HfdList has items
        /// and OrderAdjusted is false. The body entry appears whenever BfdList has items. An object
        /// on which GetSystemDefinedColumns never ran yields an empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var r = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
                //Header
                if (!configData._headerData.GetBooleanTValue(FCols.OrderAdjusted.ToString()))
                {
                    var screenLevelPendings = new ScreenLevelFunctionalityData(0);
                    // Uses the first header group's address. After GetSystemDefinedColumns this is
                    // the KTab group.
                    screenLevelPendings.address = configData.HfdList[0].address;
                    // Both pending definitions share branch, base account, key and value columns.
                    // They differ only in condition and type: RefBillNo equal to "0" maps to
                    // PendingType.Other, and not equal maps to PendingType.B2bEse.
                    var pendingData = new TransPendingsData(0);
                    pendingData.PendingBranch = FCols.BranchId.ToString();
                    pendingData.PendingBase = FCols.Account.ToString();
                    pendingData.Key = FCols.RefBillNo.ToString();
                    pendingData.Condition = FConditions.Equal.ToString();
                    pendingData.ConditionValue = "0";//should be string
                    pendingData.PendingValue = FCols.RefBillNo.ToString();
                    pendingData.PendingType = Convert.ToInt32(PendingType.Other);
                    screenLevelPendings._screenLevelPendingsList.Add(pendingData);
                    var pendingData1 = new TransPendingsData(0);
                    pendingData1.PendingBranch = FCols.BranchId.ToString();
                    pendingData1.PendingBase = FCols.Account.ToString();
                    pendingData1.Key = FCols.RefBillNo.ToString();
                    pendingData1.Condition = FConditions.Not_Equal.ToString();
                    pendingData1.ConditionValue = "0";//should be string
                    pendingData1.PendingValue = FCols.RefBillNo.ToString();
                    pendingData1.PendingType = Convert.ToInt32(PendingType.B2bEse);
                    screenLevelPendings._screenLevelPendingsList.Add(pendingData1);
                    //setting for LedgerGrouping
                    var pL = new FTransLedgerData(0);
                    pL.Key = FCols.Pending.ToString();
                    pL.Date = FCols.Date.ToString();
                    pL.BranchId = FCols.BranchId.ToString();
                    pL.AccountId = FCols.Account.ToString();
                    pL.ContraAccountId = FCols.ContraAcc.ToString();
                    pL.Debit = FCols.PendingDebit.ToString();
                    pL.Credit = FCols.PendingCredit.ToString();
                    screenLevelPendings._screenLevelLedgerList.Add(pL);
                    r.Add(screenLevelPendings);
                }
            }
            if (configData.BfdList.Count > 0)
            {
                // Hard-codes the same tab string used as bfd.address in GetSystemDefinedColumns.
                var screenLevelPendings = new ScreenLevelFunctionalityData(0);
                screenLevelPendings.address = FTabs.MTab.ToString();
                if (!configData._headerData.GetBooleanTValue(FCols.OrderAdjusted.ToString()))
                {
                    //setting for Ledgering
                    //Narration is not relted to tLedger  So it is using later Stage
                    var l1 = new FTransLedgerData(0);
                    l1.Key = FCols.CrSupp.ToString();
                    l1.Date = FCols.Date.ToString();
                    l1.BranchId = FCols.BranchId.ToString();
                    l1.AccountId = FCols.Account.ToString();
                    // The contra account column comes from CYRARELColNames, unlike the tax entries
                    // that use FCols.
                    l1.ContraAccountId = CYRARELColNames.ContraAccId.ToString();
                    l1.Credit = FCols.CrSupp.ToString();
                    l1.CreditTabName = FTabs.MTab.ToString();
                    l1.Narration = FCols.Narration.ToString();
                    l1.NarrationTabName = FTabs.MTab.ToString();
                    screenLevelPendings._screenLevelLedgerList.Add(l1);

                    // CGST credit, posted against the CGST account column.
                    var l2 = new FTransLedgerData(0);
                    l2.Key = FCols.CrCGST.ToString();
                    l2.Date = FCols.Date.ToString();
                    l2.BranchId = FCols.BranchId.ToString();
                    l2.AccountId = FCols.Account.ToString();
                    l2.ContraAccountId = FCols.CGSTAcc.ToString();
                    l2.Credit = FCols.CrCGST.ToString();
                    l2.CreditTabName = FTabs.MTab.ToString();
                    l2.Narration = FCols.Narration.ToString();
                    l2.NarrationTabName = FTabs.MTab.ToString();
                    screenLevelPendings._screenLevelLedgerList.Add(l2);

                    // SGST credit, posted against the SGST account column.
                    var l3 = new FTransLedgerData(0);
                    l3.Key = FCols.CrSGST.ToString();
                    l3.Date = FCols.Date.ToString();
                    l3.BranchId = FCols.BranchId.ToString();
                    l3.AccountId = FCols.Account.ToString();
                    l3.ContraAccountId = FCols.SGSTAcc.ToString();
                    l3.Credit = FCols.CrSGST.ToString();
                    l3.CreditTabName = FTabs.MTab.ToString();
                    l3.Narration = FCols.Narration.ToString();
                    l3.NarrationTabName = FTabs.MTab.ToString();
                    screenLevelPendings._screenLevelLedgerList.Add(l3);

                    // IGST credit, posted against the IGST account column.
                    var l4 = new FTransLedgerData(0);
                    l4.Key = FCols.CrIGST.ToString();
                    l4.Date = FCols.Date.ToString();
                    l4.BranchId = FCols.BranchId.ToString();
                    l4.AccountId = FCols.Account.ToString();
                    l4.ContraAccountId = FCols.IGSTAcc.ToString();
                    l4.Credit = FCols.CrIGST.ToString();
                    l4.CreditTabName = FTabs.MTab.ToString();
                    l4.Narration = FCols.Narration.ToString();
                    l4.NarrationTabName = FTabs.MTab.ToString();
                    screenLevelPendings._screenLevelLedgerList.Add(l4);
                }
                //setting for Stockpendings
                var stockPending = new FTransStockLedgerData(0);
                stockPending.ConditionName = FCols.IsService.ToString();
                stockPending.Condition = FConditions.Less_Than.ToString();
                // Concatenating with "" turns the enum's int value into the string form
                // ConditionValue holds. Rows are compared on IsService with Less_Than against that
                // number.
                stockPending.ConditionValue = Convert.ToInt32(PendingType.StockCube)
                                              + "";
                var rf = new CYRARELMenuHelper();
                // Depends on _fmData from the constructor. If the argument was not a
                // FusilBaseTrans, this uses a default FusilMenuItemData.
                stockPending.TransBarcodeType = rf.GetTransBarcodeTypes(_fmData);
                stockPending.BinId = FCols.BinId.ToString();
                // QtyI serves as both the key and the input quantity, and barcode and quantity are
                // both read from the MTab grid.
                stockPending.Key = FCols.QtyI.ToString();
                stockPending.BarcodeId = FCols.Barcode.ToString();
                stockPending.BarcodeIdTabName = FTabs.MTab.ToString();
                stockPending.InputQty = FCols.QtyI.ToString();
                stockPending.InputQtyTabName = FTabs.MTab.ToString();
                screenLevelPendings._screenLevelStockLedgerList.Add(stockPending);
                r.Add(screenLevelPendings);
            }
            // Header settings, when present, come before body settings, because the header entry
            // is added first.
            return r;
        }
    }
}
