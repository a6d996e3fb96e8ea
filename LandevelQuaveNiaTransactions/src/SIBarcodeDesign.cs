/*
 * Builds the layout and posting configuration for a barcode-driven sales screen.
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData in place and returns the same
 * object. It adds four header sections, each linked to its columns only by a shared address
 * string, and one body grid. Functionality then reads that filled object and turns it into
 * screen-level rules: pending balances, ledger postings, a pending setoff and a stock ledger
 * entry. The two are meant to run in that order on the same object, since Functionality only tests
 * whether HfdList and BfdList are non-empty and reads HfdList[0].address. The context menu handed
 * to the constructor is used only for the body grid's Delete menu item.
 */
using System;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using System.Collections.Generic;
using System.Linq;
using ZendaVan.BriroRen.Helpers;


namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Holds no state besides the context menu reference. Each call appends to whatever lists the
    /// passed configData already holds rather than replacing them.
    /// </summary>
    public class SIBarcodeDesign
    {
        
        /// <summary>
        /// Set once by the constructor and read only when the body grid's Delete menu item is
        /// created; it is null whenever the constructor argument is not an IFContextMenu.
        /// </summary>
        private IFContextMenu _icontextMenu;

        /// <summary>
        /// Takes a plain object rather than IFContextMenu, so any argument compiles and is
        /// accepted.
        /// </summary>
        public SIBarcodeDesign(object obj)
        {
            // The as cast yields null instead of throwing when the type does not match, and that
            // null is passed on as it is when the menu item is built.
            _icontextMenu = obj as IFContextMenu;
        }

        /// <summary>
        /// Returns the same instance it was given, after setting DefaultVS and appending header
        /// columns, four header sections and one body section. Each column's first argument is the
        /// list's Count() read just before the Add, so it equals the position the column lands at.
        /// Inserting or removing a column therefore shifts the index of every column added after
        /// it. When HeaderColsList starts empty, the header columns take indices 0 to 49 and the
        /// body columns 0 to 25.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Assigned unconditionally, replacing any DefaultVS value the caller had already set.
            configData.DefaultVS = "POS";
            // The section object is created first only so its address can be handed to the
            // columns. It is not added to HfdList until every section's columns are in, which is
            // fine because columns find their section by this address string, not by the object.
            HFD header = new HFD(0)
                {
                    MaxHeaderHeight = 25,
                    address = FTabs.Header.ToString(),
                };


            // With an empty list on entry this column gets index 0. Only the colData built by the
            // constructor is stored; the column object itself is not kept.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(),
                                                              header.address).colData);

            // Gets index 1 on an empty start and is the last column tied to the header section's
            // address.
            configData.HeaderColsList.Add(new QuaveNiaByCard(configData.HeaderColsList.Count(),
                                      header.address).colData);


            // Products header section. Its columns, QuaveNiaProductAlias through QuaveNiaAdd, take
            // indices 2 to 20 when the list started empty.
            HFD products = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.Products.ToString(),
                RequiredValidation = false,
                ColumnDefinitions = 1
            };

            configData.HeaderColsList.Add(new QuaveNiaProductAlias(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductCode(configData.HeaderColsList.Count(),
                                                            products.address).colData);
            // FProductBarcode sits between the product code and the header product columns, at
            // index 4 on an empty start.
            configData.HeaderColsList.Add(new FProductBarcode(configData.HeaderColsList.Count(),
                                                            products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaHeaderProduct(configData.HeaderColsList.Count(),
                                                           products.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaProductName(configData.HeaderColsList.Count(),
                                                       products.address).colData);
            configData.HeaderColsList.Add(new FHQty(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPRate(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHGross(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPMRP(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPCGSTRate(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHWOPCGST(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPSGSTRate(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHWOPSGST(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPIGSTRate(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHWOPIGST(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHGMD(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPWOPAV(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            configData.HeaderColsList.Add(new AccERPHNet(configData.HeaderColsList.Count(),
                                                        products.address).colData);
            // QuaveNiaAdd is the last column in the products section.
            configData.HeaderColsList.Add(new QuaveNiaAdd(configData.HeaderColsList.Count(),
                                                        products.address).colData);


           

            // General section. Its columns run from FDate at index 21 to FRemarks at index 39 on
            // an empty start, continuing the same flat list after the products columns.
            HFD general = new HFD(0)
            {
                MaxHeaderHeight = 300,
                GridLength = 45,
                GBName = "Header",
                ColumnDefinitions = 1, 
                address  = FTabs.General.ToString(),
            };

            // FDate opens this section, so everything added above it keeps its index however many
            // General columns are added here.
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(),
                                                        general.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(),
                                                        general.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(),
                                                        general.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(),
                                                        general.address).colData);
            // The party lookup is passed the Customer Accounts group from MstTypeGroups.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(),
                                                        general.address, true, Convert.ToInt32(MstTypeGroups.CustomerAccounts)).colData);
            // Gets index 26 on an empty start. Unlike the neighbouring account columns it is
            // passed an extra true flag, as FParty is.
            configData.HeaderColsList.Add(new QuaveNiaSalesAccount(configData.HeaderColsList.Count(),
                                                    general.address, true).colData);
            configData.HeaderColsList.Add(new FCGSTAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new FSGSTAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new FRoundoffAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaCashAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaCardAccount(configData.HeaderColsList.Count(),
                                                    general.address).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(),
                                                general.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(),
                                                general.address).colData);



            // Settlement section, labelled Collection. QuaveNiaCash through QuaveNiaBalance take
            // indices 40 to 49, closing the header list at 50 entries when it started empty.
            HFD settlement = new HFD(0)
                                 {
                                     MaxHeaderHeight = 300,
                                     GridLength = 20,
                                     ColumnDefinitions = 1,
                                     GBName = "Collection",
                                     address = FTabs.Settlement.ToString()
                                 };

            configData.HeaderColsList.Add(new QuaveNiaCash(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaCard(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBillDiscRate(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaBillDisc(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            // AccERPBVBfrRoundoff comes before the roundoff type and roundoff columns, and
            // FBillValue follows FRoundoff. Moving any of them changes the indices of the columns
            // after it.
            configData.HeaderColsList.Add(new AccERPBVBfrRoundoff(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaRefund(configData.HeaderColsList.Count(),
                                                settlement.address).colData);
            // QuaveNiaBalance is the last header column, index 49 on an empty start. The
            // QuaveNiaColNames values Cash, Card, Refund, Roundoff, BillDisc and Balance that
            // Functionality keys on share their names with columns in this section.
            configData.HeaderColsList.Add(new QuaveNiaBalance(configData.HeaderColsList.Count(),
                                                settlement.address).colData);

            

            // Sections are added in the order header, products, general, settlement. Functionality
            // uses HfdList[0].address as the address of its header-level entry, so with an empty
            // list on entry the header section has to stay first.
            configData.HfdList.Add(header);
            configData.HfdList.Add(products);
            configData.HfdList.Add(general);
            configData.HfdList.Add(settlement);
            

            // Body grid. Its columns are indexed from 0 in bodyColsList, separately from the
            // header list, so FProduct is 0 and FNarration 25.
            BFD products1 = new BFD(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address  = FTabs.Products1.ToString(),
                DontRequiredDefaultRow = 1
            };

            // The body grid carries exactly one context menu entry, Delete, tagged with the grid's
            // address. It receives _icontextMenu as the constructor stored it, null included.
            products1._menuItemsList = new CustomMenuItem[] { new CustomMenuItem(_icontextMenu, 
                                        CustomMenuNames.Delete.ToString()){address = products1.address} };
            
            products1.bodyColsList.Add(new FProduct(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            // FIBrand through FIPartNo, indices 1 to 7, each get two extra true flags that the
            // other body columns do not.
            products1.bodyColsList.Add(new FIBrand(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FICategory(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FISubCategory(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FIType(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FIColour(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FISize(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            products1.bodyColsList.Add(new FIPartNo(products1.bodyColsList.Count(),
                                                        products1.address, true, true).colData);
            // FQty is index 8, right after the seven product attribute columns.
            products1.bodyColsList.Add(new FQty(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FRate(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FGross(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FMRP(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FMRPAmount(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FDiscRate(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FDisc(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FGMD(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            // FAV is index 16. The tax rate and tax amount columns follow in CGST, SGST, IGST
            // pairs, then FNet at 23.
            products1.bodyColsList.Add(new FAV(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FCGSTRate(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FCGST(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FSGSTRate(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FSGST(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FIGSTRate(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FIGST(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FNet(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            // FBarcodes is index 24, just before FNarration, which closes the grid at 26 columns.
            products1.bodyColsList.Add(new FBarcodes(products1.bodyColsList.Count(),
                                                        products1.address).colData);
            products1.bodyColsList.Add(new FNarration(products1.bodyColsList.Count(),
                                                        products1.address).colData);

            // Only one body section is added. Functionality only checks that BfdList is non-empty
            // and writes the Products1 tab name directly instead of reading this object's address.
            configData.BfdList.Add(products1);
            

            // Same reference as the argument, so callers can ignore the return value and keep
            // using their own object.
            return configData;
        }
        
        /// <summary>
        /// Turns a configuration already filled by GetSystemDefinedColumns into a list of
        /// ScreenLevelFunctionalityData. It reads nothing from the column lists. HfdList and
        /// BfdList are only tested for being non-empty, and HfdList[0].address is the one value
        /// copied from configData. Every other setting is a column name built from an enum's
        /// ToString, which yields the member name, so renaming an enum member changes the column a
        /// rule points at.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            // Starts empty, and each branch below adds at most one entry.
            List<ScreenLevelFunctionalityData> slflList = new List<ScreenLevelFunctionalityData>();

            // With an empty HfdList, for example when GetSystemDefinedColumns has not run, the
            // header-level entry is skipped entirely and HfdList[0] is never indexed.
            if (configData.HfdList.Count() > 0)
            {
                // Collects the header-level rules: two pending definitions and five ledger
                // postings, all tied to the first header section's address.
                ScreenLevelFunctionalityData slf = new ScreenLevelFunctionalityData(0);

                //Pendings
                TransPendingsData pendings = new TransPendingsData(0)
                {
                    PendingBranch = QuaveNiaColNames.Branch.ToString(),
                    PendingBase = QuaveNiaColNames.Party.ToString(),
                    Key = QuaveNiaColNames.CB.ToString(),
                    Condition = FConditions.LessThan.ToString(),
                    ConditionValue = "0",
                    PendingValue = QuaveNiaColNames.Balance.ToString(),
                    PendingType =
                        Convert.ToInt32(
                            PendingType.Receipt)
                };
                //Pending Key Screen

                slf.address = configData.HfdList[0].address;
                // This definition and the next differ only in Condition and PendingType: CB below
                // ConditionValue 0 goes with Receipt, above it with Payment. Tracing values, a CB
                // of -150 matches this one and 150 matches the next. Exactly 0 satisfies neither
                // LessThan nor GreaterThan.
                slf._screenLevelPendingsList.Add(pendings);

                // Shares Branch, Party, CB and Balance with the Receipt definition, so both read
                // the same columns and are told apart only by the sign test.
                TransPendingsData screenPendings = new TransPendingsData(0)
                {
                    PendingBranch = QuaveNiaColNames.Branch.ToString(),
                    PendingBase = QuaveNiaColNames.Party.ToString(),
                    Key = QuaveNiaColNames.CB.ToString(),
                    Condition = FConditions.GreaterThan.ToString(),
                    ConditionValue = "0",
                    PendingValue = QuaveNiaColNames.Balance.ToString(),
                    PendingType =
                        Convert.ToInt32(
                            PendingType.Payment)
                };

                //Pending Key Screen

                slf.address = configData.HfdList[0].address;

                // Both pendings go into the same list in this order, Receipt first.
                slf._screenLevelPendingsList.Add(screenPendings);

                //Screen Level Ledger
                FTransLedgerData ledgerData = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.Cash.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.CashAccount.ToString(),
                    Credit = QuaveNiaColNames.Cash.ToString()
                };

                //Screen Level Ledger
                FTransLedgerData ledgerData1 = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.Card.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.CardAccount.ToString(),
                    Credit = QuaveNiaColNames.Card.ToString()
                };

                //Screen Level Ledger
                FTransLedgerData ledgerData2 = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.Refund.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.CashAccount.ToString(),
                    Debit = QuaveNiaColNames.Refund.ToString()
                };

                //Screen Level Ledger
                FTransLedgerData ledgerData3 = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.Roundoff.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.RoundoffAccount.ToString(),
                    Debit = QuaveNiaColNames.RoundoffDr.ToString(),
                    Credit = QuaveNiaColNames.RoundoffCr.ToString()
                };

                //Screen Level Ledger
                FTransLedgerData ledgerData4 = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.BillDisc.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.SalesAccount.ToString(),
                    Credit = QuaveNiaColNames.BillDisc.ToString()
                };

                
                // Five postings are added, all with Party as the account and Date and Branch
                // shared. Cash and Card fill Credit against CashAccount and CardAccount, and
                // Refund fills Debit against CashAccount.
                slf._screenLevelLedgerList.Add(ledgerData);
                slf._screenLevelLedgerList.Add(ledgerData1);
                slf._screenLevelLedgerList.Add(ledgerData2);
                // Roundoff is the only posting here that sets both sides, Debit from RoundoffDr
                // and Credit from RoundoffCr, against RoundoffAccount.
                slf._screenLevelLedgerList.Add(ledgerData3);
                // The bill discount posting uses SalesAccount as its contra account, a column
                // defined in the General section.
                slf._screenLevelLedgerList.Add(ledgerData4);

                // Added first, so when both lists are non-empty the header-level entry is at index
                // 0 and the body-level entry at index 1.
                slflList.Add(slf);
            }

            // Only the emptiness of BfdList is checked. The tab name below is written as
            // FTabs.Products1 rather than taken from BfdList[0], so it matches the body grid only
            // while GetSystemDefinedColumns also uses FTabs.Products1.
            if (configData.BfdList.Count > 0)
            {
                // Collects the posting, setoff and stock rules whose values point at the Products1
                // body grid rather than the header.
                ScreenLevelFunctionalityData ledgerLFC = new ScreenLevelFunctionalityData(0);

                // Unlike the header postings, DebitTabName and NarrationTabName name Products1 for
                // the debit amount AV and the narration. Date, Branch, Party and SalesAccount are
                // given no tab name.
                FTransLedgerData ledgerDataAc = new FTransLedgerData(0)
                {
                    Key = QuaveNiaColNames.AV.ToString(),
                    Date = QuaveNiaColNames.Date.ToString(),
                    BranchId = QuaveNiaColNames.Branch.ToString(),
                    AccountId = QuaveNiaColNames.Party.ToString(),
                    ContraAccountId = QuaveNiaColNames.SalesAccount.ToString(),
                    Debit = QuaveNiaColNames.AV.ToString(),
                    DebitTabName = FTabs.Products1.ToString(),
                    Narration = QuaveNiaColNames.Narration.ToString(),
                    NarrationTabName = FTabs.Products1.ToString()
                };

                // Set between building the first and second postings. Nothing in this method reads
                // it, so its position among these steps has no effect.
                ledgerLFC.address = FTabs.Products1.ToString();

                // Repeats the AV pattern: Debit is the CGST column on Products1, against the
                // CGSTAccount column.
                FTransLedgerData ledgerDataCGST = new FTransLedgerData(0)
                                                      {
                                                          Key = QuaveNiaColNames.CGST.ToString(),
                                                          Date = QuaveNiaColNames.Date.ToString(),
                                                          BranchId = QuaveNiaColNames.Branch.ToString(),
                                                          AccountId = QuaveNiaColNames.Party.ToString(),
                                                          ContraAccountId = QuaveNiaColNames.CGSTAccount.ToString(),
                                                          Debit = QuaveNiaColNames.CGST.ToString(),
                                                          DebitTabName = FTabs.Products1.ToString(),
                                                          Narration = QuaveNiaColNames.Narration.ToString(),
                                                          NarrationTabName = FTabs.Products1.ToString()
                                                      };

                // Same shape again, with SGST as the debit column and SGSTAccount as the contra.
                FTransLedgerData ledgerDataSGST = new FTransLedgerData(0)
                                                      {
                                                          Key = QuaveNiaColNames.SGST.ToString(),
                                                          Date = QuaveNiaColNames.Date.ToString(),
                                                          BranchId = QuaveNiaColNames.Branch.ToString(),
                                                          AccountId = QuaveNiaColNames.Party.ToString(),
                                                          ContraAccountId = QuaveNiaColNames.SGSTAccount.ToString(),
                                                          Debit = QuaveNiaColNames.SGST.ToString(),
                                                          DebitTabName = FTabs.Products1.ToString(),
                                                          Narration = QuaveNiaColNames.Narration.ToString(),
                                                          NarrationTabName = FTabs.Products1.ToString()
                                                      };
                

                // Same shape again, with IGST as the debit column and IGSTAccount as the contra.
                FTransLedgerData ledgerDataIGST = new FTransLedgerData(0)
                                                      {
                                                          Key = QuaveNiaColNames.IGST.ToString(),
                                                          Date = QuaveNiaColNames.Date.ToString(),
                                                          BranchId = QuaveNiaColNames.Branch.ToString(),
                                                          AccountId = QuaveNiaColNames.Party.ToString(),
                                                          ContraAccountId = QuaveNiaColNames.IGSTAccount.ToString(),
                                                          Debit = QuaveNiaColNames.IGST.ToString(),
                                                          DebitTabName = FTabs.Products1.ToString(),
                                                          Narration = QuaveNiaColNames.Narration.ToString(),
                                                          NarrationTabName = FTabs.Products1.ToString()
                                                      };



                // Added in the order AV, CGST, SGST, IGST. All four debit the party, with the
                // sales and tax accounts as contras.
                ledgerLFC._screenLevelLedgerList.Add(ledgerDataAc);

                ledgerLFC._screenLevelLedgerList.Add(ledgerDataCGST);

                ledgerLFC._screenLevelLedgerList.Add(ledgerDataSGST);
                ledgerLFC._screenLevelLedgerList.Add(ledgerDataIGST);

                //PendingSetoffList
                TransPendingsSettoffData settoffData = new TransPendingsSettoffData(0)
                {
                    Key = "Qty",
                    PendingSetoffValue = QuaveNiaColNames.Qty.ToString(),
                    PendingId = QuaveNiaColNames.PendingId.ToString()
                };

                // The Key is the literal "Qty". It equals QuaveNiaColNames.Qty.ToString() used for
                // PendingSetoffValue because an enum's ToString returns the member name, so
                // renaming that member would make the two differ.
                ledgerLFC._screenLevelPendingsSetoffList.Add(settoffData);

                // BarcodeList names a column from FColumnNames, while every other setting in this
                // method uses QuaveNiaColNames. The barcode list, the Product column used as
                // BarcodeId and the output quantity all point at Products1, and Qty serves as both
                // Key and OutputQty.
                FTransStockLedgerData transStockLedgerData = new FTransStockLedgerData(0)
                {
                    TransBarcodeType = TransBarcodeTypes.Products.ToString(),
                    BarcodeList = FColumnNames.Barcodes.ToString(),
                    BarcodeListTabName = FTabs.Products1.ToString(),
                    Key = QuaveNiaColNames.Qty.ToString(),
                    BarcodeId = QuaveNiaColNames.Product.ToString(),
                    BarcodeIdTabName = FTabs.Products1.ToString(),
                    OutputQty = QuaveNiaColNames.Qty.ToString(),
                    OutputQtyTabName = FTabs.Products1.ToString()
                };

                // One stock ledger rule for the body grid, alongside the four postings and one
                // setoff already on this entry.
                ledgerLFC._screenLevelStockLedgerList.Add(transStockLedgerData);

                // Added after the header-level entry, if there is one.
                slflList.Add(ledgerLFC);
            }

            // Holds zero, one or two entries: none when both HfdList and BfdList are empty, and
            // one when only one of them has entries.
            return slflList;
        }
    }
}
