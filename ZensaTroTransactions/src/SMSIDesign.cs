/*
 * Builds the layout and posting setup for a transaction screen whose default VS is "POS".
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData with four header sections
 * (HFD) and one body grid (BFD), each holding its own numbered column list. Functionality then
 * reads that filled configuration and produces screen-level records: pending lookups, ledger
 * postings and a stock-ledger rule. It does this for the header when HfdList is non-empty and for
 * the body when BfdList is non-empty. So GetSystemDefinedColumns, or some other code that fills
 * those lists, must run first. The two fields set by the constructor supply the context menu for
 * the body grid and the data used to pick barcode types.
 */
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZensaTro.Transactions
{
    /// <summary>
    /// Holds only the two values captured at construction, so one instance can build columns and
    /// functionality for the same screen object as many times as needed.
    /// </summary>
    public class SMSIDesign
    {
        /// <summary>
        /// Passed unchanged to every CustomMenuItem made for the body grid. It stays null when the
        /// constructor's object is not an IFContextMenu, and the menu items then get null.
        /// </summary>
        private IFContextMenu _icontextMenu;
        /// <summary>
        /// Read only in Functionality, where it feeds SMMenuHelper.GetTransBarcodeTypes for the
        /// stock-ledger rule. It is never null after construction.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// The object is read two ways. If it is a LandevelBaseTrans its FMData is kept; otherwise
        /// an empty LandevelMenuItemData stands in, so later use of _fmData never sees null.
        /// _icontextMenu is null when the object is not an IFContextMenu.
        /// </summary>
        public SMSIDesign(object obj)
        {
            LandevelBaseTrans orgObj = obj as LandevelBaseTrans;
            // The two casts are independent, so one object can supply both the menu and the
            // FMData, either one, or neither.
            _icontextMenu = obj as IFContextMenu;
            if(orgObj != null)
                _fmData = orgObj.FMData;
            else
                _fmData = new LandevelMenuItemData();
        }

        /// <summary>
        /// Mutates the given configData in place and returns that same instance, so configData must
        /// not be null; its first line dereferences it. It only appends to HeaderColsList, HfdList
        /// and BfdList and never clears them, so calling it twice on one object duplicates every
        /// section and column.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Overwrites any DefaultVS the caller had set, whatever its earlier value.
            configData.DefaultVS = "POS";

            //Header

           var hfdHeader = new HFD(0)

               {
                   MaxHeaderHeight = 25,
                address = FTabs.Header.ToString()
           };

            // Every header section keeps its own counter that starts at 0. The prefix ++ hands the
            // first column 1, so here FIPartyCreation gets 1 and the seventeenth column,
            // SMDoNotAppendQty, gets 17.
            int iHeaderIndex = 0;
            // All four header sections add to one flat HeaderColsList. An index repeats across
            // sections (each section has a column numbered 1), so a column is told apart only by
            // index together with the section address passed beside it.
            configData.HeaderColsList.Add(new FIPartyCreation(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FICustomerCreation(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FICustomerSearch(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIPay(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMSearchPanel(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMCV(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMCB(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIByCard(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIByUPI(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIHold(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIUnHold(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new FIEX(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMRF(++iHeaderIndex, hfdHeader.address).colData);
            configData.HeaderColsList.Add(new SMDoNotAppendQty(++iHeaderIndex, hfdHeader.address).colData);

            //Header1
            var hfdHeader1 = new HFD(0)

            {
                MaxHeaderHeight = 300,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.Header1.ToString(),
                RequiredValidation = false,
                RowDefinitions=0,
                ColumnDefinitions=0
            };

            // Restarts numbering at 1 for the "Products" section. This section turns
            // RequiredValidation off and sets GridLength 35, and its 21 columns run from
            // SMHExecutiveId at 1 to SMOutAdd at 21.
            int iHeaderIndex1 = 0;
            configData.HeaderColsList.Add(new SMHExecutiveId(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FProductBarcode(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FProductName(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPNLC(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPRate(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPGross(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPMRP(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPDiscRate(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPDisc(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGSTRate(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGST(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGSTRate(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGST(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGSTRate(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGST(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPGMD(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPAV(++iHeaderIndex1, hfdHeader1.address).colData);
            configData.HeaderColsList.Add(new FIWOPNet(++iHeaderIndex1, hfdHeader1.address).colData);
            // Last column of the "Products" section, so appending here keeps every earlier index
            // unchanged. Inserting higher up would shift the index of every column below it.
            configData.HeaderColsList.Add(new SMOutAdd(++iHeaderIndex1, hfdHeader1.address).colData);

            //Header2
            var hfdHeader2 = new HFD(0)

            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.Header2.ToString()                
            };

            // Numbering restarts at 1 for the "Header" section, whose 33 columns run from FIDate
            // at 1 to FIRemarks at 33. Its ColumnDefinitions is 1, while the "Products" section
            // uses 0.
            int iHeaderIndex2 = 0;
            configData.HeaderColsList.Add(new FIDate(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FITime(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMLocation(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMStorageBin(++iHeaderIndex2, hfdHeader2.address).colData);
            // Unlike most columns, this one passes extra constructor arguments: a true flag and
            // the Ledgers group from MstTypeGroups cast to int.
            configData.HeaderColsList.Add(new FIAccount(++iHeaderIndex2, hfdHeader2.address, true, (int)LandevelEnums.MstTypeGroups.Ledgers).colData);
            // Also passes extra arguments: a true flag, the caption "Sales A/C" and the
            // SalesAccounts group cast to int. The order of these arguments follows the
            // SMContraAccount constructor.
            configData.HeaderColsList.Add(new SMContraAccount(++iHeaderIndex2, hfdHeader2.address, true, "Sales A/C",(int)LandevelEnums.MstTypeGroups.SalesAccounts).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMBillDiscAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            // The cash, card and UPI account columns added here supply the contra accounts that
            // Functionality names (CashAccId, CardAccId, UPIAccId) for the matching collection
            // amounts.
            configData.HeaderColsList.Add(new SMCashAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCardAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMUPIAccount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMPriceList(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmount(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIDiscAmountFill(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustomerId(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustName(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustMobileNo(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress1(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress2(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustAddress3(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new SMCustGSTN(++iHeaderIndex2, hfdHeader2.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++iHeaderIndex2, hfdHeader2.address).colData);
            //Header3

            var hfdHeader3 = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 20,
                RowDefinitions = 0,
                ColumnDefinitions = 2,
                GBName = "Collection",
                address = FTabs.Header3.ToString()                
            };

            // Numbering restarts for the "Collection" section, with GridLength 20 and
            // ColumnDefinitions 2. Its 19 columns run from SMCash at 1 to FIBalance at 19.
            int iHeaderIndex3 = 0;
            // The cash, card and UPI amounts entered in this section are the columns that the
            // header ledger entries in Functionality credit.
            configData.HeaderColsList.Add(new SMCash(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMCard(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMUPI(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FICDCharges(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIAdjusted(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIPayments(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMCVAmount(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMCVNo(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMBillDiscRate(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMBillDisc(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMExchangeAmount(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new SMRefund(++iHeaderIndex3, hfdHeader3.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++iHeaderIndex3, hfdHeader3.address).colData);


            // The order of sections in HfdList matters. Functionality takes HfdList[0].address as
            // the address of the header functionality, and with this order that is the first
            // section, the one with MaxHeaderHeight 25. Adding a section in front of it would move
            // the header postings onto that new section.
            configData.HfdList.Add(hfdHeader);
            configData.HfdList.Add(hfdHeader1);
            configData.HfdList.Add(hfdHeader2);
            configData.HfdList.Add(hfdHeader3);
            //end Header3


            var bfdBody = new BFD(1)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.Body.ToString(),
                DontRequiredDefaultRow = 1
            };
            // Both menu items get the same _icontextMenu, which may be null, and take the body's
            // address, so they belong to the body grid and not to any header section.
            CustomMenuItem cmModify = new CustomMenuItem(_icontextMenu, "Modify")
            {
                address = bfdBody.address
            };
            CustomMenuItem cmDelete = new CustomMenuItem(_icontextMenu, "Delete")
            {
                address = bfdBody.address
            };
            // Replaces the body's menu list outright instead of adding to it, so any items it held
            // before are dropped.
            bfdBody._menuItemsList = new CustomMenuItem[] { cmModify, cmDelete };

            //Body
            int ibodyIndex = 0;
            // Body columns use their own counter starting at 1. The descriptive columns from brand
            // through design number are read-only and hidden, while the other columns
            // use their constructor defaults.
            bfdBody.bodyColsList.Add(new FIProduct(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIBrand(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FICategory(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FISubCategory(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FIType(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FIColour(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FISize(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FIPartNo(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FIStyleNo(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            bfdBody.bodyColsList.Add(new FIDesignNo(++ibodyIndex, bfdBody.address, true, isHidden: true).colData);
            // The pending columns (voucher number and date, reference bill number and date,
            // balance quantity) come after the hidden descriptive columns, so they take indexes 11
            // to 15.
            bfdBody.bodyColsList.Add(new FPendingVNo(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FPendingVNoDate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FPendingRefBillNo(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FPendingRefBillDate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FPendingBalanceQty(++ibodyIndex, bfdBody.address).colData);
            // FIQty is at index 16. Every column added above this line pushes it and all later
            // body columns one index higher.
            bfdBody.bodyColsList.Add(new FIQty(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FINLC(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIRate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGross(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIMRP(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIMRPAmount(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIDiscRate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIDisc(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIGMD(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIAV(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FICGSTRate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FICGST(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FISGSTRate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FISGST(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIIGSTRate(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIIGST(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FINet(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FIBarcodes(++ibodyIndex, bfdBody.address).colData);
            // The body also holds its own SMExecutiveId column, separate from the SMHExecutiveId
            // column at index 1 of the "Products" header section.
            bfdBody.bodyColsList.Add(new SMExecutiveId(++ibodyIndex, bfdBody.address).colData);
            bfdBody.bodyColsList.Add(new FINarration(++ibodyIndex, bfdBody.address).colData);
            // Only one body grid is added. Functionality only checks that BfdList is non-empty and
            // then uses the Body tab name directly instead of reading this object's address.
            configData.BfdList.Add(bfdBody);

            // Returns the same object it received, now holding four HFDs, one BFD and all their
            // column lists.
            return configData;
        }
        /// <summary>
        /// Returns at most two entries, in a fixed order: the header record first, then the body
        /// record. If both HfdList and BfdList are empty, it returns an empty list. Every column
        /// and tab reference is the ToString of an enum value, so renaming an enum member changes
        /// the column name being referred to.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var lstFunctionality = new List<ScreenLevelFunctionalityData>();
            // Count() here and the Count property at the body check give the same number for a
            // list; either way the header block is skipped when no sections exist.
            if (configData.HfdList.Count() > 0)
            {
                // The first pending entry added below selects with Greater than "0" and the second
                // with Less than "0". Both use the same branch, base, key and value columns
                // (BranchId, AccountId, VId, VNo), and each carries its own PendingType number.
                var slfd = new ScreenLevelFunctionalityData(0);
                //Method for getting Pendings for screenLevel

                var transPendingsDataCash = new TransPendingsData(0)
                {
                    PendingBranch = FCols.BranchId.ToString(),
                    PendingBase = FCols.AccountId.ToString(),
                    Key = FCols.VId.ToString(),
                    Condition = FConditions.Greater.ToString(),
                    ConditionValue = "0",
                    PendingValue = FCols.VNo.ToString(),
                    PendingType = Convert.ToInt32(LandevelEnums.PendingType.SalesCash)
                };
                // Takes the header address from the first HFD, which GetSystemDefinedColumns makes
                // the section with MaxHeaderHeight 25.
                slfd.address = configData.HfdList[0].address;
                slfd._screenLevelPendingsList.Add(transPendingsDataCash);
                var transPendingsDataCard = new TransPendingsData(0)
                {
                    PendingBranch = FCols.BranchId.ToString(),
                    PendingBase = FCols.AccountId.ToString(),
                    Key = FCols.VId.ToString(),
                    Condition = FConditions.Less.ToString(),
                    ConditionValue = "0",
                    PendingValue = FCols.VNo.ToString(),
                    PendingType = Convert.ToInt32(LandevelEnums.PendingType.SalesCard)
                };
                slfd.address = configData.HfdList[0].address;
                slfd._screenLevelPendingsList.Add(transPendingsDataCard);

                // Each ledger entry names a Key column and the columns for date, branch, account,
                // contra account and amount. Cash puts its amount on the Credit side with
                // CashAccId as the contra account.
                var transLedgerData = new FTransLedgerData(0)
                {
                    Key = SMColsNames.CashAmt.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.CashAccId.ToString(),
                    Credit = SMColsNames.CashAmt.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);


                // Card follows the cash pattern: the CardAmt column is credited against the
                // CardAccId column.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = SMColsNames.CardAmt.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.CardAccId.ToString(),
                    Credit = SMColsNames.CardAmt.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // UPI uses the column UPI both as key and as credit amount, with UPIAccId as its
                // contra account.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = SMColsNames.UPI.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.UPIAccId.ToString(),
                    Credit = SMColsNames.UPI.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // Refund is the one collection entry put on the Debit side. It reuses CashAccId as
                // its contra account, so the refund and the cash credit point at the same account
                // column.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = SMColsNames.Refund.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.CashAccId.ToString(),
                    Debit = SMColsNames.Refund.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);


                // Payments is the only header entry that sets both sides. Debit comes from
                // AdjDebit and Credit from AdjCredit, against the ContraAccount column instead of
                // one of the SMColsNames account columns.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = FCols.Payments.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.ContraAccount.ToString(),
                    Debit = FCols.AdjDebit.ToString(),
                    Credit = FCols.AdjCredit.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);
                // The bill discount is credited from the BillDisc column against BillDiscAccId,
                // the account column added to the "Header" section.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = SMColsNames.BillDisc.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.BillDiscAccId.ToString(),
                    Credit = SMColsNames.BillDisc.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);
                // The header record is added to the list only after all six ledger entries and
                // both pending entries have been attached.
                lstFunctionality.Add(slfd);
            }

            if (configData.BfdList.Count>0)
            {
                // The body record gets the Body tab name directly. That is the same string
                // GetSystemDefinedColumns gives bfdBody.address.
                var slfd = new ScreenLevelFunctionalityData(0);
                //for details ledger amounts
                
                slfd.address = FTabs.Body.ToString();

                // Total is debited against ContraAccId. DebitTabName and NarrationTabName name the
                // Body tab for the amount and narration columns, while Date, BranchId and
                // AccountId carry no tab name.
                var transLedgerData = new FTransLedgerData(0)
                {
                    Key = FCols.Total.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = SMColsNames.ContraAccId.ToString(),
                    Debit = FCols.Total.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // CGST follows the Total pattern with its own contra column CGSTAccountId. This
                // matches the CGST account column added to the "Header" section.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = FCols.CGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.CGSTAccountId.ToString(),
                    Debit = FCols.CGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // SGST is debited against SGSTAccountId, again with the amount and narration tied
                // to the Body tab.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = FCols.SGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.SGSTAccountId.ToString(),
                    Debit = FCols.SGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // IGST is the last of the four body ledger entries and is debited against
                // IGSTAccountId.
                transLedgerData = new FTransLedgerData(0)
                {
                    Key = FCols.IGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.IGSTAccountId.ToString(),
                    Debit = FCols.IGST.ToString(),
                    DebitTabName = FTabs.Body.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Body.ToString()
                };
                slfd._screenLevelLedgerList.Add(transLedgerData);

                // The stock rule applies where the PendingType column is NotEqual to the
                // SalesStockLedger value, written as its int in string form. The barcode types
                // come from a new SMMenuHelper fed _fmData, which is the empty
                // LandevelMenuItemData whenever the constructor's object was not a
                // LandevelBaseTrans. Key and OutputQty both name the oQty column.
                var transStockLedgerData = new FTransStockLedgerData(0)
                {
                    ConditionName = FCols.PendingType.ToString(),
                    Condition = FConditions.NotEqual.ToString(),
                    ConditionValue = Convert.ToInt32(LandevelEnums.PendingType.SalesStockLedger).ToString(),
                    TransBarcodeType = new SMMenuHelper().GetTransBarcodeTypes(_fmData),
                    BinId = FCols.BinId.ToString(),
                    BarcodeList = FCols.BarcodeNo.ToString(),
                    Key = FCols.oQty.ToString(),
                    BarcodeId = FCols.BarcodeId.ToString(),
                    BarcodeIdTabName = FTabs.Body.ToString(),
                    OutputQty = FCols.oQty.ToString(),
                    OutputQtyTabName = FTabs.Body.ToString()
                };
                // Sets the same Body address that was already assigned at the start of this block,
                // so the stock-ledger rule lives on the same record as the body ledger entries.
                slfd.address = FTabs.Body.ToString();
                slfd._screenLevelStockLedgerList.Add(transStockLedgerData);
                // The body record goes in after the header record, so when both exist, index 0 is
                // always the header and index 1 the body.
                lstFunctionality.Add(slfd);
            }


            // The caller gets a new list on every call. Nothing is cached, and the configData
            // passed in is only read here, never changed.
            return lstFunctionality;
        }
    }
}
