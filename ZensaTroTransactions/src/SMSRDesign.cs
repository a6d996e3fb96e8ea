/*
 * Builds the layout and posting rules for a transaction screen. GetSystemDefinedColumns fills a
 * FTransFeaturesData with four header groups, each with its own numbered columns, and one product
 * grid that has modify and delete menu items. Functionality then reads the same config object and
 * returns screen-level rules for that layout: pending-document lookups and ledger entries for the
 * header, and tax ledger and stock ledger entries for the grid. The constructor keeps two things
 * from the host object: the menu handler, which goes to the grid's menu items, and the menu item
 * data, which picks the stock barcode type. Functionality decides which rules to emit from HfdList
 * and BfdList, so it is meant to be called on a config that GetSystemDefinedColumns has already
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using ZendaVan.LandevelDesigner;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;


namespace ZensaTro.Transactions
{
    public class SMSRDesign
    {
        #region Initializing
        /// <summary>
        /// Handed as-is to every CustomMenuItem built for the product grid, so those items get null
        /// when the host object does not implement IFContextMenu.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Read only in Functionality, where SMMenuHelper turns it into the stock ledger's barcode
        /// type.
        /// </summary>
        private LandevelMenuItemData _fmData;

        public SMSRDesign(object obj)
        {
            // If obj is not a LandevelBaseTrans, an empty LandevelMenuItemData is used instead, so
            // _fmData is never null. _icontextMenu, however, stays null when obj does not
            // implement IFContextMenu.
            var baseTrans = obj as ZendaVan.LandevelDesigner.LandevelBaseTrans;
            _icontextMenu = obj as IFContextMenu;
            if (baseTrans != null) _fmData = baseTrans.FMData;
            else _fmData = new LandevelMenuItemData();
        }
        #endregion

        /// <summary>
        /// Mutates the configData it is given and returns that same instance. Every list is filled
        /// with Add and never cleared, so a second call on the same object appends a second copy of
        /// every group and column and overwrites DefaultVS again.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Stores the enum member's name as a string, not its numeric value.
            configData.DefaultVS = FEnums.POSRT.ToString();

            #region Header Section
            // First header group: a one-column block 25 high on the Payment tab address; the
            // columns below are tied to it by passing the same address.
            var hfdHeader = new HFD((int)HeaderTypes.HTOneCol)
            {
                MaxHeaderHeight = 25,
                address = FTabs.Payment.ToString()
            };

            //Payment
            var i = 0;
            configData.HeaderColsList.Add(new FPay(++i, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++i, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMSearchPanel(++i, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMAdhocStock(++i, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FInclusive(++i, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++i, hfdHeader.address).colData);

            // Products group on the MenuWrapper address. Validation is turned off for it, and it
            // has zero row and column definitions.
            var hfdMenuWrapper = new HFD((int)HeaderTypes.HTOneCol)
            {
                MaxHeaderHeight = 300,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.MenuWrapper.ToString(),
                RequiredValidation = false,
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };
            //MenuWrapper
            var m = 0;
            configData.HeaderColsList.Add(new SMAgainstInvNo(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new SMAgainstInvNoFill(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new SMProductOutBarcode(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new FHQty(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new FWOPRate(++m, hfdMenuWrapper.address).colData);
            configData.HeaderColsList.Add(new SMOutAdd(++m, hfdMenuWrapper.address).colData);

            // Main header group with one column definition and a grid length of 45, on the
            // HeaderWrapper address.
            var hfdHeaderWrapper = new HFD((int)HeaderTypes.HTOneCol)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.HeaderWrapper.ToString()
            };
            //Header Wrapper
            var n = 0;
            configData.HeaderColsList.Add(new FIDate(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FITime(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FILocation(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++n, hfdHeaderWrapper.address).colData);
            // The account column takes an extra flag and the AccountNos type group converted to
            // int. The contra column next takes a "Sales A/C" caption and the Ledger group.
            configData.HeaderColsList.Add(new FIAccount(++n, hfdHeaderWrapper.address, true, Convert.ToInt32(MstTypeGroups.AccountNos)).colData);
            configData.HeaderColsList.Add(new SMContraAccount(++n, hfdHeaderWrapper.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.Ledger)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCashAccount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmount(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmountFill(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustomerId(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustName(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustMobileNo(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress1(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress2(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress3(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new SMCustGSTN(++n, hfdHeaderWrapper.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++n, hfdHeaderWrapper.address).colData);



            // Summary group with two column definitions and a grid length of 20, on the
            // SummaryWrapper address.
            var hfdSumWrapper = new HFD((int)HeaderTypes.HTOneCol)
            {
                MaxHeaderHeight = 300,
                GridLength = 20,
                RowDefinitions = 0,
                ColumnDefinitions = 2,
                GBName = "Summary",
                address = FTabs.SummaryWrapper.ToString()
            };
            //Summary Wrapper
            var w = 0;
            configData.HeaderColsList.Add(new SMAmountReturn(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FIAdjusted(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FBillValue(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FBillPayments(++w, hfdSumWrapper.address).colData);
            configData.HeaderColsList.Add(new FBalance(++w, hfdSumWrapper.address).colData);

            // Groups are registered only after all their columns exist. HfdList ends up in the
            // order payment, products, header, summary.
            configData.HfdList.Add(hfdHeader);
            configData.HfdList.Add(hfdMenuWrapper);
            configData.HfdList.Add(hfdHeaderWrapper);
            configData.HfdList.Add(hfdSumWrapper);



            #endregion

            #region Body Section

            #region menuitems for body section
            // Both menu items share the host's menu handler and the ProductsList address, which is
            // also the grid's address, so they belong to that grid.
            var modify = new CustomMenuItem(_icontextMenu, FEnums.Modify.ToString())
            {
                address = FTabs.ProductsList.ToString()
            };
            var delete = new CustomMenuItem(_icontextMenu, FEnums.Delete.ToString())
            {
                address = FTabs.ProductsList.ToString()
            };
            #endregion

            // Single product grid with a required footer and DontRequiredDefaultRow set to 1. Its
            // context menu is the modify and delete pair built above.
            var bfdBody = new BFD((int)BodyTypes.OneRowOneDisplayFooter)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.ProductsList.ToString(),
                DontRequiredDefaultRow = 1,
                _menuItemsList = new CustomMenuItem[] { modify, delete }
            };

            //Body
            var b = 0;
            bfdBody.bodyColsList.Add(new FIProduct(++b, bfdBody.address).colData);
            // The attribute columns pass two extra flags. FIStyleNo and FIDesignNo pass false for
            // the first flag, where brand through part number pass true.
            bfdBody.bodyColsList.Add(new FIBrand(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FICategory(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FISubCategory(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FIType(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FIColour(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FISize(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FIPartNo(++b, bfdBody.address, true, true).colData);
            bfdBody.bodyColsList.Add(new FIStyleNo(++b, bfdBody.address, false, true).colData);
            bfdBody.bodyColsList.Add(new FIDesignNo(++b, bfdBody.address, false, true).colData);
            bfdBody.bodyColsList.Add(new FPendingVNo(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FPendingVNoDate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FInvQty(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIQty(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new SMPRateForAS(++b, bfdBody.address, true).colData);
            bfdBody.bodyColsList.Add(new FIRate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGross(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIMRP(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIMRPAmount(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIDiscRate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIDisc(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGMD(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIAV(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FICGSTRate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FICGST(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FISGSTRate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FISGST(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGSTRate(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGST(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FINet(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIBarcodes(++b, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FINarration(++b, bfdBody.address).colData);

            configData.BfdList.Add(bfdBody);

            #endregion
            // This is the caller's own object, now holding the added groups, columns and grid.
            return configData;
        }

        /// <summary>
        /// Returns at most two entries: header rules when any header group exists, then grid rules
        /// when any body grid exists. If both lists are empty, the result is an empty list. Nothing
        /// here reads the columns themselves, only whether the group lists have entries.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var screenDataList = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
                // Collects the header-level rules under the MenuWrapper address: two pending
                // lookups and two ledger entries.
                var hasValue = new ScreenLevelFunctionalityData((int)NoTypes.Zero);
                hasValue.address = FTabs.MenuWrapper.ToString();

                #region PendingVNo
                // The two pending rules share branch, account, key and value columns and both
                // compare with "0". They differ in condition, HasValue here against DonotHasValue
                // below, and in pending type, SalesInvoice here against SalesOrder below.
                var pos = new TransPendingsData((int)NoTypes.Zero);
                pos.PendingBranch = FCols.BranchId.ToString();
                pos.PendingBase = FCols.AccountId.ToString();
                pos.Key = FCols.PendingVNo.ToString();
                pos.Condition = FConditions.HasValue.ToString();
                pos.ConditionValue = "0";
                pos.PendingValue = FCols.PendingVNo.ToString();
                pos.PendingType = Convert.ToInt32(PendingType.SalesInvoice);
                hasValue._screenLevelPendingsList.Add(pos);

                // Counterpart of the rule above, with the opposite condition, looking up
                // SalesOrder pendings instead.
                var neg = new TransPendingsData((int)NoTypes.Zero);
                neg.PendingBranch = FCols.BranchId.ToString();
                neg.PendingBase = FCols.AccountId.ToString();
                neg.Key = FCols.PendingVNo.ToString();
                neg.Condition = FConditions.DonotHasValue.ToString();
                neg.ConditionValue = "0";
                neg.PendingValue = FCols.PendingVNo.ToString();
                neg.PendingType = Convert.ToInt32(PendingType.SalesOrder);
                hasValue._screenLevelPendingsList.Add(neg);
                #endregion

                #region Accounts
                // Ledger keyed on Gross: debit from the MRP column, credit from the Gross column,
                // posted against the column ContraAccId.
                var fLedgerCredit = new FTransLedgerData((int)NoTypes.Zero);
                fLedgerCredit.Key = FCols.Gross.ToString();
                fLedgerCredit.Date = FCols.VDate.ToString();
                fLedgerCredit.BranchId = FCols.BranchId.ToString();
                fLedgerCredit.AccountId = FCols.AccountId.ToString();
                fLedgerCredit.ContraAccountId = FCols.ContraAccId.ToString();
                fLedgerCredit.Debit = FCols.MRP.ToString();
                fLedgerCredit.Credit = FCols.Gross.ToString();
                hasValue._screenLevelLedgerList.Add(fLedgerCredit);


                // Second header ledger, keyed on AmountReturn and checked through the SMColsNames
                // name. It posts the returned amount as a debit against the cash account column
                // and sets no credit column.
                var fLedgerCreditWOPMRP = new FTransLedgerData((int)NoTypes.Zero);
                fLedgerCreditWOPMRP.Key = FCols.AmountReturn.ToString();
                fLedgerCreditWOPMRP.KeyValidate = SMColsNames.AmountReturn.ToString();
                fLedgerCreditWOPMRP.Date = FCols.VDate.ToString();
                fLedgerCreditWOPMRP.BranchId = FCols.BranchId.ToString();
                fLedgerCreditWOPMRP.AccountId = FCols.AccountId.ToString();
                fLedgerCreditWOPMRP.ContraAccountId = SMColsNames.CashAccId.ToString();
                fLedgerCreditWOPMRP.Debit = FCols.AmountReturn.ToString();
                hasValue._screenLevelLedgerList.Add(fLedgerCreditWOPMRP);
                // Added only inside this branch, so a config with no header groups produces no
                // pending or header ledger rules.
                screenDataList.Add(hasValue);
                #endregion
            }
            #region

            // Grid-level rules use the ProductsList address: four tax ledgers and one stock
            // ledger.
            if (configData.BfdList.Count > 0)
            {
                var inputQty = new ScreenLevelFunctionalityData((int)NoTypes.Zero);
                var ledger = new FTransLedgerData((int)NoTypes.Zero);

                // Each of the four tax ledgers shares date, branch and account columns and takes
                // its credit and narration from the ProductsList tab. They differ only in key,
                // contra account column and credit column: CGST, SGST, IGST and OtherTaxAmount.
                ledger.Key = FCols.CGST.ToString();
                ledger.Date = FCols.VDate.ToString();
                ledger.BranchId = FCols.BranchId.ToString();
                ledger.AccountId = FCols.AccountId.ToString();
                ledger.ContraAccountId = FCols.CGSTAccId.ToString();
                ledger.Credit = FCols.CGST.ToString();
                ledger.CreditTabName = FTabs.ProductsList.ToString();
                ledger.Narration = FCols.Narration.ToString();
                ledger.NarrationTabName = FTabs.ProductsList.ToString();
                inputQty.address = FTabs.ProductsList.ToString();
                inputQty._screenLevelLedgerList.Add(ledger);

                // SGST ledger, posted against the SGST account column.
                var ledger1 = new FTransLedgerData((int)NoTypes.Zero);

                ledger1.Key = FCols.SGST.ToString();
                ledger1.Date = FCols.VDate.ToString();
                ledger1.BranchId = FCols.BranchId.ToString();
                ledger1.AccountId = FCols.AccountId.ToString();
                ledger1.ContraAccountId = FCols.SGSTAccId.ToString();
                ledger1.Credit = FCols.SGST.ToString();
                ledger1.CreditTabName = FTabs.ProductsList.ToString();
                ledger1.Narration = FCols.Narration.ToString();
                ledger1.NarrationTabName = FTabs.ProductsList.ToString();
                inputQty._screenLevelLedgerList.Add(ledger1);

                // IGST ledger, posted against the IGST account column.
                var ledger2 = new FTransLedgerData((int)NoTypes.Zero);

                ledger2.Key = FCols.IGST.ToString();
                ledger2.Date = FCols.VDate.ToString();
                ledger2.BranchId = FCols.BranchId.ToString();
                ledger2.AccountId = FCols.AccountId.ToString();
                ledger2.ContraAccountId = FCols.IGSTAccId.ToString();
                ledger2.Credit = FCols.IGST.ToString();
                ledger2.CreditTabName = FTabs.ProductsList.ToString();
                ledger2.Narration = FCols.Narration.ToString();
                ledger2.NarrationTabName = FTabs.ProductsList.ToString();
                inputQty._screenLevelLedgerList.Add(ledger2);

                // Other-tax ledger, posted against the other-tax account column.
                var ledger3 = new FTransLedgerData((int)NoTypes.Zero);

                ledger3.Key = FCols.OtherTaxAmount.ToString();
                ledger3.Date = FCols.VDate.ToString();
                ledger3.BranchId = FCols.BranchId.ToString();
                ledger3.AccountId = FCols.AccountId.ToString();
                ledger3.ContraAccountId = FCols.OtherTaxAccId.ToString();
                ledger3.Credit = FCols.OtherTaxAmount.ToString();
                ledger3.CreditTabName = FTabs.ProductsList.ToString();
                ledger3.Narration = FCols.Narration.ToString();
                ledger3.NarrationTabName = FTabs.ProductsList.ToString();
                inputQty._screenLevelLedgerList.Add(ledger3);

                // Stock movement keyed on Qty. Barcode and quantity are read from the ProductsList
                // tab, and the bin comes from the BinId column.
                var stockLedger = new FTransStockLedgerData((int)NoTypes.Zero);
                var data = new SMMenuHelper();

                // _fmData is never null here, because the constructor substitutes an empty
                // LandevelMenuItemData when the host is not a LandevelBaseTrans.
                stockLedger.TransBarcodeType = data.GetTransBarcodeTypes(_fmData);
                stockLedger.BinId = FCols.BinId.ToString();
                stockLedger.Key = FCols.Qty.ToString();
                stockLedger.BarcodeId = FCols.BarcodeId.ToString();
                stockLedger.BarcodeIdTabName = FTabs.ProductsList.ToString();
                stockLedger.InputQty = FCols.Qty.ToString();
                stockLedger.InputQtyTabName = FTabs.ProductsList.ToString();
                inputQty.address = FTabs.ProductsList.ToString();
                inputQty._screenLevelStockLedgerList.Add(stockLedger);
                // Appended after the header entry, so when both exist the header rules sit at
                // index 0 and the grid rules at index 1.
                screenDataList.Add(inputQty);
            }

            #endregion


            // Returns a new list on every call; nothing is cached on the instance.
            return screenDataList;
        }


    }
}
