/*
 * Builds the layout and posting setup for one transaction screen in two steps that must run in
 * order. GetSystemDefinedColumns fills a supplied FTransFeaturesData with a default voucher
 * series, four header panels of numbered column definitions and one product body grid.
 * Functionality then reads that same object and builds pending rules, account ledger rules and a
 * stock ledger rule for each non-empty panel list. The constructor captures two values from the
 * host object: a context-menu target for the grid's menu items, and menu item data used when the
 * stock rule picks its barcode types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using ZendaVan;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Holds no state beyond what the constructor captures, so both methods depend only on that
    /// capture and on the configData passed in.
    /// </summary>
    public class RGFSIDesign
    {
        #region Constructor
        /// <summary>
        /// Context-menu target for the Modify and Delete items on the body grid; null when the
        /// constructor argument does not implement IFContextMenu.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Menu item data handed to the barcode-type lookup in Functionality; null only if a
        /// FusilBaseTrans host's own FMData is null.
        /// </summary>
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Takes an untyped host so one object can supply both captured values; a null or unrelated
        /// argument still constructs, leaving _icontextMenu null and _fmData a new instance.
        /// </summary>
        public RGFSIDesign(object obj)
        {
            // The as casts yield null instead of throwing, so each capture is tested or tolerated
            // separately rather than requiring the argument to be both types at once.
            var fBase = obj as FusilBaseTrans;

            _icontextMenu = obj as IFContextMenu;
                if (fBase != null)
                    _fmData = fBase.FMData;
                else
                    _fmData = new FusilMenuItemData();
        }
        #endregion
        #region GetSystemDefinedColumns
        /// <summary>
        /// Mutates configData in place and returns the same instance. Nothing here clears its lists
        /// first, so every call appends another full set of columns and panels. A null configData
        /// throws NullReferenceException at the first assignment.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "POS";

            #region Header Panel

            // All four header panels add to the same HeaderColsList, so the address passed to each
            // column constructor is what ties that column to its panel in this code.
            HFD hfd0 = new HFD(0) { MaxHeaderHeight = 25, address = FTabs.TopFunctions.ToString() };
            // Each panel keeps its own counter and pre-increments it, so numbering restarts at 1
            // per panel: FIPartyCreation gets 1 and CYRARELDoNotAppendQty gets 17. Inserting or
            // reordering a line renumbers every column after it.
            int cnt = 0;
            configData.HeaderColsList.Add(new FIPartyCreation(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FICustomerCreation(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FICustomerSearch(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIPay(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new CYRARELSearchPanel(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new RGFCV(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new RGFCB(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIByCard(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIByUPI(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIHold(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIUnHold(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new FIEX(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new RGFRF(++cnt, hfd0.address).colData);
            configData.HeaderColsList.Add(new CYRARELDoNotAppendQty(++cnt, hfd0.address).colData);

            // Product entry panel; despite the 3 in its name it is created and added second.
            HFD hfd3 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.Products.ToString(),
                RequiredValidation = false,
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };
            // 21 product entry columns, numbered from RGFHExecutiveId as 1 through CYRARELOutAdd
            // as 21.
            int pc = 0;
            configData.HeaderColsList.Add(new RGFHExecutiveId(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FProductBarcode(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FProductName(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPNLC(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPRate(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPGross(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPMRP(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPDiscRate(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPDisc(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGSTRate(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGST(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGSTRate(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGST(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGSTRate(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGST(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPGMD(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPAV(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new FIWOPNet(++pc, hfd3.address).colData);
            configData.HeaderColsList.Add(new CYRARELOutAdd(++pc, hfd3.address).colData);

            // Header panel, third in HfdList; it sets ColumnDefinitions to 1, where the product
            // panel uses 0 and the collection panel 2, and it leaves RequiredValidation unset.
            HFD hfd1 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.Header.ToString()
            };
            // 33 columns here: FIDate is 1, CYRARELCustGSTN is 32 and FIRemarks, after the blank
            // line, is 33.
            int hc = 0;
            configData.HeaderColsList.Add(new FIDate(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FITime(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELLocation(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELStorageBin(++hc, hfd1.address).colData);
            // These two account pickers take extra arguments: the group enums are converted to
            // their int values with Convert.ToInt32 before being passed, and the contra account
            // also receives the string "Sales A/C".
            configData.HeaderColsList.Add(new FIAccount(++hc, hfd1.address, true, Convert.ToInt32(MstTypeGroups.Legers)).colData);
            configData.HeaderColsList.Add(new CYRARELContraAccount(++hc, hfd1.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.SalesLedgers)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELBillDiscAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCashAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCardAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new RGFUPIAccount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELPriceList(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmount(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmountFill(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustomerId(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustName(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustMobileNo(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustAddress1(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustAddress2(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustAddress3(++hc, hfd1.address).colData);
            configData.HeaderColsList.Add(new CYRARELCustGSTN(++hc, hfd1.address).colData);

            configData.HeaderColsList.Add(new FIRemarks(++hc, hfd1.address).colData);

            // Collection panel, stored under the Misc address while its GBName is "Collection"; it
            // is added fourth to HfdList.
            HFD hfd2 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 20,
                RowDefinitions = 0,
                ColumnDefinitions = 2,
                GBName = "Collection",
                address = FTabs.Misc.ToString()
            };
            // 19 columns, from CYRARELCash as 1 through FIBalance as 19.
            int mc = 0;
            configData.HeaderColsList.Add(new CYRARELCash(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new CYRARELCard(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new RGFUPI(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FICDCharges(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIAdjusted(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIPayments(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new RGFCVAmount(++mc, hfd2.address, true, true, 0).colData);
            configData.HeaderColsList.Add(new RGFCVNo(++mc, hfd2.address, true, true, 0).colData);
            configData.HeaderColsList.Add(new CYRARELBillDiscRate(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new CYRARELBillDisc(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new CYRARELExchangeAmount(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new CYRARELRefund(++mc, hfd2.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++mc, hfd2.address).colData);

            #region Add Headers
            // Add order sets positions in HfdList: TopFunctions first, then Products, Header and
            // Collection. Functionality binds its header rules to HfdList[0].address, so when the
            // list was empty on entry, moving hfd0 away from the front changes which address those
            // rules use.
            configData.HfdList.Add(hfd0);
            configData.HfdList.Add(hfd3);
            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            #endregion Add Headers
            #endregion Header Panel

            #region Body Grid

            // The only body grid; since just this one BFD is added, BfdList gains exactly one
            // entry per call.
            BFD bProducts = new BFD(1)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.body_HistoryProducts.ToString(),
                DontRequiredDefaultRow = 1
            };

            // Both menu items share the grid's address and the same context-menu target, which is
            // null when the host was not an IFContextMenu. Assigning a new array replaces any
            // items the grid already had.
            CustomMenuItem edit = new CustomMenuItem(_icontextMenu, "Modify");
            edit.address = bProducts.address;
            CustomMenuItem delete = new CustomMenuItem(_icontextMenu, "Delete");
            delete.address = bProducts.address;
            bProducts._menuItemsList = new CustomMenuItem[] { edit, delete };

            // 35 body columns numbered from 1: FIProduct is 1 and FINarration is 35.
            int sc = 0;
            bProducts.bodyColsList.Add(new FIProduct(++sc, bProducts.address).colData);
            // The product attribute columns from FIBrand to FIDesignNo pass two extra true
            // arguments that FIProduct and the later columns do not.
            bProducts.bodyColsList.Add(new FIBrand(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FICategory(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FISubCategory(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FIType(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FIColour(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FISize(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FIPartNo(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FIStyleNo(++sc, bProducts.address, true, true).colData);
            bProducts.bodyColsList.Add(new FIDesignNo(++sc, bProducts.address, true, true).colData);
            // Five pending-document columns sit between the attributes and FIQty, which makes
            // FIQty column 16.
            bProducts.bodyColsList.Add(new FPendingVNo(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FPendingVNoDate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FPendingRefBillNo(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FPendingRefBillDate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FPendingBalanceQty(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIQty(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FINLC(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIRate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIGross(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIMRP(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIMRPAmount(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIDiscRate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIDisc(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIGMD(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIAV(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FICGSTRate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FICGST(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FISGSTRate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FISGST(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIIGSTRate(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIIGST(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FINet(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FIBarcodes(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new CYRARELExecutiveId(++sc, bProducts.address).colData);
            bProducts.bodyColsList.Add(new FINarration(++sc, bProducts.address).colData);
            configData.BfdList.Add(bProducts);

            #endregion Body Grid

            // Returns the argument itself, so a caller may ignore the return value and keep using
            // its own reference.
            return configData;
        }
        /// <summary>
        /// Reads the configData filled by GetSystemDefinedColumns and builds at most two
        /// ScreenLevelFunctionalityData entries, one for the header side and one for the body grid.
        /// When both lists are empty it returns an empty list, not null, and each call builds a new
        /// list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> slfList = new List<ScreenLevelFunctionalityData>();

            // Header rules are created only when at least one header panel exists, and all of them
            // attach to the first panel's address rather than to the panel holding the fields they
            // name.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData slf = new ScreenLevelFunctionalityData(0);

                // The two pending rules share branch, base account, key F1 and value GrandNet and
                // differ only in comparison and pending type: F1 GREATERTHAN "0" is paired with
                // CB, and F1 LESSTHAN "0" with CV. The threshold is the string "0", and no EQUALTO
                // case is registered here.
                TransPendingsData ptData1 = new TransPendingsData(0);
                ptData1.PendingBranch = FCols.BranchId.ToString();
                ptData1.PendingBase = FCols.AccountId.ToString();
                ptData1.Key = FCols.F1.ToString();
                ptData1.Condition = FConditions.GREATERTHAN.ToString();
                ptData1.ConditionValue = "0";
                ptData1.PendingValue = FCols.GrandNet.ToString();
                ptData1.PendingType = Convert.ToInt32(PendingType.CB);
                // When GetSystemDefinedColumns ran on an object with an empty HfdList, this is the
                // TopFunctions address.
                slf.address = configData.HfdList[0].address;
                slf._screenLevelPendingsList.Add(ptData1);

                TransPendingsData ptData2 = new TransPendingsData(0);
                ptData2.PendingBranch = FCols.BranchId.ToString();
                ptData2.PendingBase = FCols.AccountId.ToString();
                ptData2.Key = FCols.F1.ToString();
                ptData2.Condition = FConditions.LESSTHAN.ToString();
                ptData2.ConditionValue = "0";
                ptData2.PendingValue = FCols.GrandNet.ToString();
                ptData2.PendingType = Convert.ToInt32(PendingType.CV);
                slf.address = configData.HfdList[0].address;
                slf._screenLevelPendingsList.Add(ptData2);

                // Payment rules: cash, card and UPI each post their own amount as a credit between
                // the party account and that payment's account column. Each is keyed by its amount
                // column, so every header rule has a distinct key.
                FTransLedgerData fltData1 = new FTransLedgerData(0);
                fltData1.Key = CYRARELColNames.CashAmt.ToString();
                fltData1.Date = FCols.VDate.ToString();
                fltData1.BranchId = FCols.BranchId.ToString();
                fltData1.AccountId = FCols.AccountId.ToString();
                fltData1.ContraAccountId = CYRARELColNames.CashAccId.ToString();
                fltData1.Credit = CYRARELColNames.CashAmt.ToString();
                slf._screenLevelLedgerList.Add(fltData1);

                FTransLedgerData fltData2 = new FTransLedgerData(0);
                fltData2.Key = CYRARELColNames.CardAmt.ToString();
                fltData2.Date = FCols.VDate.ToString();
                fltData2.BranchId = FCols.BranchId.ToString();
                fltData2.AccountId = FCols.AccountId.ToString();
                fltData2.ContraAccountId = CYRARELColNames.CardAccId.ToString();
                fltData2.Credit = CYRARELColNames.CardAmt.ToString();
                slf._screenLevelLedgerList.Add(fltData2);

                FTransLedgerData fltData3 = new FTransLedgerData(0);
                fltData3.Key = CYRARELColNames.UPI.ToString();
                fltData3.Date = FCols.VDate.ToString();
                fltData3.BranchId = FCols.BranchId.ToString();
                fltData3.AccountId = FCols.AccountId.ToString();
                fltData3.ContraAccountId = CYRARELColNames.UPIAccId.ToString();
                fltData3.Credit = CYRARELColNames.UPI.ToString();
                slf._screenLevelLedgerList.Add(fltData3);

                // Refund is the only payment-side rule posted as a debit, and it reuses the cash
                // account column as its contra, so cash received and cash refunded go to the same
                // account from opposite sides.
                FTransLedgerData fltData4 = new FTransLedgerData(0);
                fltData4.Key = CYRARELColNames.Refund.ToString();
                fltData4.Date = FCols.VDate.ToString();
                fltData4.BranchId = FCols.BranchId.ToString();
                fltData4.AccountId = FCols.AccountId.ToString();
                fltData4.ContraAccountId = CYRARELColNames.CashAccId.ToString();
                fltData4.Debit = CYRARELColNames.Refund.ToString();
                slf._screenLevelLedgerList.Add(fltData4);

                // Round-off names both a debit and a credit column instead of one amount. Despite
                // its variable number, it is added before the bill discount rule, and that call
                // order sets the order in the list.
                FTransLedgerData fltData6 = new FTransLedgerData(0);
                fltData6.Key = FCols.Roundoff.ToString();
                fltData6.Date = FCols.VDate.ToString();
                fltData6.BranchId = FCols.BranchId.ToString();
                fltData6.AccountId = FCols.AccountId.ToString();
                fltData6.ContraAccountId = FCols.RoundoffAccountId.ToString();
                fltData6.Debit = FCols.RoundoffDebit.ToString();
                fltData6.Credit = FCols.RoundoffCredit.ToString();
                slf._screenLevelLedgerList.Add(fltData6);

                // Bill discount is credited against its own account column; none of the header
                // rules set tab names, unlike the body rules below.
                FTransLedgerData fltData5 = new FTransLedgerData(0);
                fltData5.Key = CYRARELColNames.BillDisc.ToString();
                fltData5.Date = FCols.VDate.ToString();
                fltData5.BranchId = FCols.BranchId.ToString();
                fltData5.AccountId = FCols.AccountId.ToString();
                fltData5.ContraAccountId = CYRARELColNames.BillDiscAccId.ToString();
                fltData5.Credit = CYRARELColNames.BillDisc.ToString();
                slf._screenLevelLedgerList.Add(fltData5);

                slfList.Add(slf);
            }
            // Body rules need at least one grid and bind to the body_HistoryProducts address
            // directly, the same address given to bProducts, rather than reading it from BfdList.
            if (configData.BfdList.Count > 0)
            {
                ScreenLevelFunctionalityData slf = new ScreenLevelFunctionalityData(0);
                slf.address = FTabs.body_HistoryProducts.ToString();

                // Four account rules post the bill value and the three tax values as debits, each
                // against its own contra account column. DebitTabName and NarrationTabName name
                // the product grid for the amount and narration columns, while date, branch and
                // account columns get no tab name.
                FTransLedgerData fltData1 = new FTransLedgerData(0);
                fltData1.Key = FCols.BillValue.ToString();
                fltData1.Date = FCols.VDate.ToString();
                fltData1.BranchId = FCols.BranchId.ToString();
                fltData1.AccountId = FCols.AccountId.ToString();
                fltData1.ContraAccountId = CYRARELColNames.ContraAccId.ToString();
                fltData1.Debit = FCols.BillValue.ToString();
                fltData1.DebitTabName = FTabs.body_HistoryProducts.ToString();
                fltData1.Narration = FCols.Narration.ToString();
                fltData1.NarrationTabName = FTabs.body_HistoryProducts.ToString();
                slf._screenLevelLedgerList.Add(fltData1);

                // The CGST, SGST and IGST rules repeat the bill value pattern and differ only in
                // key, debit and contra account columns, so another tax line would follow the same
                // shape.
                FTransLedgerData fltData2 = new FTransLedgerData(0);
                fltData2.Key = FCols.CGSTVal.ToString();
                fltData2.Date = FCols.VDate.ToString();
                fltData2.BranchId = FCols.BranchId.ToString();
                fltData2.AccountId = FCols.AccountId.ToString();
                fltData2.ContraAccountId = FCols.CGSTAccountId.ToString();
                fltData2.Debit = FCols.CGSTVal.ToString();
                fltData2.DebitTabName = FTabs.body_HistoryProducts.ToString();
                fltData2.Narration = FCols.Narration.ToString();
                fltData2.NarrationTabName = FTabs.body_HistoryProducts.ToString();
                slf._screenLevelLedgerList.Add(fltData2);

                FTransLedgerData fltData3 = new FTransLedgerData(0);
                fltData3.Key = FCols.SGSTVal.ToString();
                fltData3.Date = FCols.VDate.ToString();
                fltData3.BranchId = FCols.BranchId.ToString();
                fltData3.AccountId = FCols.AccountId.ToString();
                fltData3.ContraAccountId = FCols.SGSTAccountId.ToString();
                fltData3.Debit = FCols.SGSTVal.ToString();
                fltData3.DebitTabName = FTabs.body_HistoryProducts.ToString();
                fltData3.Narration = FCols.Narration.ToString();
                fltData3.NarrationTabName = FTabs.body_HistoryProducts.ToString();
                slf._screenLevelLedgerList.Add(fltData3);

                FTransLedgerData fltData4 = new FTransLedgerData(0);
                fltData4.Key = FCols.IGSTVal.ToString();
                fltData4.Date = FCols.VDate.ToString();
                fltData4.BranchId = FCols.BranchId.ToString();
                fltData4.AccountId = FCols.AccountId.ToString();
                fltData4.ContraAccountId = FCols.IGSTAccountId.ToString();
                fltData4.Debit = FCols.IGSTVal.ToString();
                fltData4.DebitTabName = FTabs.body_HistoryProducts.ToString();
                fltData4.Narration = FCols.Narration.ToString();
                fltData4.NarrationTabName = FTabs.body_HistoryProducts.ToString();
                slf._screenLevelLedgerList.Add(fltData4);


                // Stock movement rule conditioned on VoucherTypeId EQUALTO the integer value of
                // PendingType.OB, converted to a string because ConditionValue holds text.
                FTransStockLedgerData fslData1 = new FTransStockLedgerData(0);
                fslData1.ConditionName = FCols.VoucherTypeId.ToString();
                fslData1.Condition = FConditions.EQUALTO.ToString();
                fslData1.ConditionValue = Convert.ToInt32(PendingType.OB).ToString();
                CYRARELMenuHelper cyrarelMH = new CYRARELMenuHelper();
                // The barcode types are the only input in this method that depends on the
                // constructor argument rather than on configData.
                fslData1.TransBarcodeType = cyrarelMH.GetTransBarcodeTypes(_fmData);
                fslData1.BinId = FCols.BinId.ToString();
                fslData1.BarcodeList = FCols.BarcodeList.ToString();
                fslData1.Key = FCols.Qty.ToString();
                fslData1.BarcodeId = FCols.BarcodeId.ToString();
                fslData1.BarcodeIdTabName = FTabs.body_HistoryProducts.ToString();
                // Key and OutputQty both name the Qty column, and the barcode and quantity columns
                // are tied to the product grid through their tab names.
                fslData1.OutputQty = FCols.Qty.ToString();
                fslData1.OutputQtyTabName = FTabs.body_HistoryProducts.ToString();
                slf.address = FTabs.body_HistoryProducts.ToString();
                slf._screenLevelStockLedgerList.Add(fslData1);

                slfList.Add(slf);
            }
            // The header entry comes before the body entry when both exist, so index 0 holds the
            // body rules when HfdList was empty.
            return slfList;
        }
        #endregion GetSystemDefinedColumns
    }
}
