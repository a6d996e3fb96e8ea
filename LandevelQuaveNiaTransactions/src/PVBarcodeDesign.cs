/*
 * Describes a "PV" transaction screen for a layout engine and the postings it makes.
 * GetSystemDefinedColumns fills a caller-supplied FTransFeaturesData with header groups, their
 * columns, and one detail grid with a Modify/Delete context menu, then returns it. Functionality
 * reads the HfdList and BfdList that the first method filled and turns them into screen-level
 * mappings: ledger and pending rows for the header, and ledger, pending set-off and stock ledger
 * rows for the details. Call GetSystemDefinedColumns on the same configData before Functionality;
 * if both lists are empty, Functionality returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landevel.QuaveNia.Transactions
{
    public struct PVBarcodeDesign
    {
        /// <summary>
        /// Used only to hand the context-menu handler to the Modify and Delete items built in
        /// GetSystemDefinedColumns; it stays null when the struct is created with its default
        /// constructor.
        /// </summary>
        private GarlaRex.Rules.IFContextMenu _icontextMenu;
        /// <summary>
        /// The "as" cast yields null instead of throwing when obj does not implement IFContextMenu,
        /// so a wrong argument shows up only later, when the menu items use the handler.
        /// </summary>
        public PVBarcodeDesign(object obj)
        {
            _icontextMenu = obj as GarlaRex.Rules.IFContextMenu;
        }
        /// <summary>
        /// Appends groups and columns to the lists already on configData without checking for
        /// existing entries, so a second call on the same object adds every group and column again.
        /// Each group is an HFD or BFD whose address string is passed to every column built for it,
        /// and that string is how a column is tied to its group.
        /// </summary>
        public GarlaRex.Rules.FTransFeaturesData GetSystemDefinedColumns(GarlaRex.Rules.FTransFeaturesData configData)
        {
            // Marks the screen as the "PV" type, the only value set directly on configData rather
            // than added to one of its lists.
            configData.DefaultVS = "PV";

            // The DrCr group holds a single column and keeps a small height of 25, against 300 for
            // the other header groups.
            GarlaRex.Rules.HFD PVHeaderAdrress = new GarlaRex.Rules.HFD((int)GarlaRex.Rules.header.Address);
            PVHeaderAdrress.MaxHeaderHeight = 25;
            PVHeaderAdrress.address = FTabs.DrCr.ToString();
            // Each column's index is the list count just before it is added, so indices run in
            // insertion order. On an empty list this column gets 0, FDate gets 1 and FBranch gets
            // 2; moving an Add line renumbers every column after it.
            configData.HeaderColsList.Add(new QuaveNiaInclusive(configData.HeaderColsList.Count(), PVHeaderAdrress.address).colData);

            // Main header block: one column definition, a grid length of 30, and the 15 columns
            // added below, from date to the copy-voucher fields.
            GarlaRex.Rules.HFD PVHeaderHeader0 = new GarlaRex.Rules.HFD((int)GarlaRex.Rules.header.Address);
            PVHeaderHeader0.MaxHeaderHeight = 300;
            PVHeaderHeader0.GridLength = 30;
            PVHeaderHeader0.GBName = "Header";
            PVHeaderHeader0.ColumnDefinitions = 1;
            PVHeaderHeader0.address = FTabs.Header.ToString();
            configData.HeaderColsList.Add(new FDate(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FBranch(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FLocation(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FStorageBin(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            // The party lookup receives true and the Accounts master-type group as an int. This
            // limits which masters it offers to the Accounts group.
            configData.HeaderColsList.Add(new FParty(configData.HeaderColsList.Count(), PVHeaderHeader0.address,true,Convert.ToInt32(LandevelEnums.MstTypeGroups.Accounts)).colData);
            // The purchase account column is also given true. Functionality later uses the
            // PurchaseAc column as the contra account for the bill amount posting.
            configData.HeaderColsList.Add(new FPurchaseAccount(configData.HeaderColsList.Count(), PVHeaderHeader0.address, true).colData);
            configData.HeaderColsList.Add(new FTaxClass(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FPriceList(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FVoucherType(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FExecutive(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FRefBillNo(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FRefBillDate(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FRemarks(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FCopyVNo(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            configData.HeaderColsList.Add(new FCopyVNoFill(configData.HeaderColsList.Count(), PVHeaderHeader0.address).colData);
            

            // Summary group, built third but named Header3. It holds the round-off type, the
            // round-off amount and the bill value.
            GarlaRex.Rules.HFD PVHeaderHeader3 = new GarlaRex.Rules.HFD((int)GarlaRex.Rules.header.Address);
            PVHeaderHeader3.MaxHeaderHeight = 300;
            PVHeaderHeader3.GridLength = 10;
            PVHeaderHeader3.ColumnDefinitions = 1;
            PVHeaderHeader3.GBName = "Summary";
            PVHeaderHeader3.address = FTabs.Summary.ToString();
            configData.HeaderColsList.Add(new FHRoundoffType(configData.HeaderColsList.Count(), PVHeaderHeader3.address).colData);
            configData.HeaderColsList.Add(new FRoundoff(configData.HeaderColsList.Count(), PVHeaderHeader3.address).colData);
            configData.HeaderColsList.Add(new FBillValue(configData.HeaderColsList.Count(), PVHeaderHeader3.address).colData);

            // Products group, built fourth and named Header2. It holds size-range, total-quantity
            // and add-products controls.
            GarlaRex.Rules.HFD PVHeaderHeader2 = new GarlaRex.Rules.HFD((int)GarlaRex.Rules.header.Address);
            PVHeaderHeader2.MaxHeaderHeight = 300;
            PVHeaderHeader2.GridLength = 30;
            PVHeaderHeader2.GBName = "Products";
            PVHeaderHeader2.address = FTabs.Products.ToString();
            // Turns off required-field validation for this group only, since these controls serve
            // product entry rather than holding saved header values.
            PVHeaderHeader2.RequiredValidation = false;
            PVHeaderHeader2.RowDefinitions = 1;

            configData.HeaderColsList.Add(new QuaveNiaFromSize(configData.HeaderColsList.Count(), PVHeaderHeader2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaToSize(configData.HeaderColsList.Count(), PVHeaderHeader2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaTotalQty(configData.HeaderColsList.Count(), PVHeaderHeader2.address).colData);
            configData.HeaderColsList.Add(new QuaveNiaAddProducts(configData.HeaderColsList.Count(), PVHeaderHeader2.address).colData);

            // The groups are registered only after all their columns exist, in the order DrCr,
            // Header, Summary, Products. Functionality only checks that this list is non-empty.
            configData.HfdList.Add(PVHeaderAdrress);
            configData.HfdList.Add(PVHeaderHeader0);
            configData.HfdList.Add(PVHeaderHeader3);
            configData.HfdList.Add(PVHeaderHeader2);

            // The detail grid is shown under the Products tab but its address is Details. All body
            // columns, menu items and Functionality's tab names use Details, so the two strings
            // must not be confused.
            GarlaRex.Rules.BFD PVBody1 = new GarlaRex.Rules.BFD((int)GarlaRex.Rules.body.Type1);
            PVBody1.TabName = FTabs.Products.ToString();
            // Asks for a footer row, and DontRequiredDefaultRow = 1 stops a blank row from being
            // added up front.
            PVBody1.RequiredFooter = 1;
            PVBody1.address = FTabs.Details.ToString();
            PVBody1.DontRequiredDefaultRow = 1;

            // Both items receive the same handler stored by the constructor, possibly null. Each
            // is given the grid's address so it applies to the Details rows.
            CustomMenuItem modifyMenu = new CustomMenuItem(_icontextMenu, "Modify");
            modifyMenu.address = PVBody1.address;
            CustomMenuItem deleteMenu = new CustomMenuItem(_icontextMenu, "Delete");
            deleteMenu.address = PVBody1.address;
            PVBody1._menuItemsList = new CustomMenuItem[] { modifyMenu, deleteMenu };

            // Body column indices come from bodyColsList's own count, so they number separately
            // from the header columns.
            PVBody1.bodyColsList.Add(new FProduct(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaBarnd(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaCategory(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaSubCategory(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaType(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaColour(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaSize(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaPartNo2(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            // Quantity column. Functionality reads it both for the stock movement and, as the
            // Quantity column name, for the pending set-off.
            PVBody1.bodyColsList.Add(new FQty(PVBody1.bodyColsList.Count(), PVBody1.address).colData);

            PVBody1.bodyColsList.Add(new FRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);


            PVBody1.bodyColsList.Add(new FMRP(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FMRPAmount(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new QuaveNiaSalesRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);

            // From gross onward the columns follow the pricing chain: gross, discount rate and
            // amount, the GMD and AV columns, then the CGST, SGST and IGST rate and amount pairs,
            // and the net amount.
            PVBody1.bodyColsList.Add(new FGross(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FDiscRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FDisc(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FGMD(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FAV(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FCGSTRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FCGST(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FSGSTRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FSGST(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FIGSTRate(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FIGST(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FNet(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FBarcodes(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            PVBody1.bodyColsList.Add(new FNarration(PVBody1.bodyColsList.Count(), PVBody1.address).colData);
            // The grid is added to BfdList, which makes Functionality emit the detail-level block.
            configData.BfdList.Add(PVBody1);


            // Returns the same configData it was given, now carrying the four header groups and
            // one body grid.
            return configData;
        }
        /// <summary>
        /// Builds at most two entries: the header block first when HfdList has items, then the
        /// details block when BfdList has items. Each entry lists the posting rules that the
        /// transaction engine applies, by column name.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(GarlaRex.Rules.FTransFeaturesData configData)
        {
            var screenLevelFunctionality = new List<ScreenLevelFunctionalityData>();
            // After GetSystemDefinedColumns, HfdList holds four groups, so this block is built;
            // with an empty list the header mappings are skipped entirely.
            if (configData.HfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData screenLevelFunctionalityHeader = new ScreenLevelFunctionalityData(0);
                // Registers a Debits-type pending entry keyed on the Party column, which also
                // supplies its value. The Branch column feeds the branch, and the Account column
                // feeds the to-branch field.
                TransPendingsData TransPendingsData1 = new TransPendingsData(0);
                TransPendingsData1.PendingBranch = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                TransPendingsData1.PendingBase = ZendaVan.BriroRen.Helpers.FColumnNames.PendingBase.ToString();
                TransPendingsData1.PendingToBranch = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                TransPendingsData1.Key = ZendaVan.BriroRen.Helpers.FColumnNames.Party.ToString();
                TransPendingsData1.PendingValue = ZendaVan.BriroRen.Helpers.FColumnNames.Party.ToString();
                TransPendingsData1.PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Debits);
                screenLevelFunctionalityHeader._screenLevelPendingsList.Add(TransPendingsData1);
                // Header ledger mapping: the LedgerKey column is the key, and the Account and
                // Contra columns give the two sides. The display debit and credit amount columns
                // supply the figures.
                FTransLedgerData LedgerData1 = new FTransLedgerData(0);
                LedgerData1.Key = ZendaVan.BriroRen.Helpers.FColumnNames.LedgerKey.ToString();
                LedgerData1.Date = ZendaVan.BriroRen.Helpers.FColumnNames.TransDate.ToString();
                LedgerData1.BranchId = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                LedgerData1.AccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                LedgerData1.ContraAccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Contra.ToString();
                LedgerData1.Debit = ZendaVan.BriroRen.Helpers.FColumnNames.DisplayDebitAmount.ToString();
                LedgerData1.Credit = ZendaVan.BriroRen.Helpers.FColumnNames.DisplayCreditAmount.ToString();
                screenLevelFunctionalityHeader._screenLevelLedgerList.Add(LedgerData1);
                screenLevelFunctionality.Add(screenLevelFunctionalityHeader);
            }
            // Uses the List Count property, whereas the header check uses the LINQ Count()
            // extension; both test for at least one entry.
            if (configData.BfdList.Count > 0)
            {
                // Tagging the block with the Details address ties every mapping in it to the body
                // grid defined above.
                ScreenLevelFunctionalityData screenLevelFunctionalityDetails = new ScreenLevelFunctionalityData(0);
                screenLevelFunctionalityDetails.address = FTabs.Details.ToString();
                // Four ledger rows follow with the same date, branch, account and Remarks
                // narration. Each credits one total and uses that total's column as its key: bill
                // amount against PurchaseAc, SGST against SGSTAccount, CGST against CGSTAccount
                // and IGST against IGSTAccount.
                FTransLedgerData ledger2a = new FTransLedgerData(0);
                ledger2a.Key = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayBillAmount.ToString();
                ledger2a.Date = ZendaVan.BriroRen.Helpers.FColumnNames.TransDate.ToString();
                ledger2a.BranchId = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                ledger2a.AccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                ledger2a.ContraAccountId = ZendaVan.BriroRen.Helpers.FColumnNames.PurchaseAc.ToString();
                ledger2a.Credit = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayBillAmount.ToString();
                // Credit and narration values are read from the Details tab, so those totals and
                // Remarks must be reachable there.
                ledger2a.CreditTabName = FTabs.Details.ToString();
                ledger2a.Narration = ZendaVan.BriroRen.Helpers.FColumnNames.Remarks.ToString();
                ledger2a.NarrationTabName = FTabs.Details.ToString();
                screenLevelFunctionalityDetails._screenLevelLedgerList.Add(ledger2a);
                // SGST posting. It differs from ledger2a only in its key, its credit column and
                // its contra account.
                FTransLedgerData ledger2b = new FTransLedgerData(0);
                ledger2b.Key = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplaySGSTAmount.ToString();
                ledger2b.Date = ZendaVan.BriroRen.Helpers.FColumnNames.TransDate.ToString();
                ledger2b.BranchId = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                ledger2b.AccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                ledger2b.ContraAccountId = ZendaVan.BriroRen.Helpers.FColumnNames.SGSTAccount.ToString();
                ledger2b.Credit = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplaySGSTAmount.ToString();
                ledger2b.CreditTabName = FTabs.Details.ToString();
                ledger2b.Narration = ZendaVan.BriroRen.Helpers.FColumnNames.Remarks.ToString();
                ledger2b.NarrationTabName = FTabs.Details.ToString();
                screenLevelFunctionalityDetails._screenLevelLedgerList.Add(ledger2b);
                // CGST posting, following the same pattern with the CGST total and account.
                FTransLedgerData ledger2c = new FTransLedgerData(0);
                ledger2c.Key = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayCGSTAmount.ToString();
                ledger2c.Date = ZendaVan.BriroRen.Helpers.FColumnNames.TransDate.ToString();
                ledger2c.BranchId = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                ledger2c.AccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                ledger2c.ContraAccountId = ZendaVan.BriroRen.Helpers.FColumnNames.CGSTAccount.ToString();
                ledger2c.Credit = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayCGSTAmount.ToString();
                ledger2c.CreditTabName = FTabs.Details.ToString();
                ledger2c.Narration = ZendaVan.BriroRen.Helpers.FColumnNames.Remarks.ToString();
                ledger2c.NarrationTabName = FTabs.Details.ToString();
                screenLevelFunctionalityDetails._screenLevelLedgerList.Add(ledger2c);
                // IGST posting, the last of the four credit rows.
                FTransLedgerData ledger2d = new FTransLedgerData(0);
                ledger2d.Key = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayIGSTAmount.ToString();
                ledger2d.Date = ZendaVan.BriroRen.Helpers.FColumnNames.TransDate.ToString();
                ledger2d.BranchId = ZendaVan.BriroRen.Helpers.FColumnNames.Branch.ToString();
                ledger2d.AccountId = ZendaVan.BriroRen.Helpers.FColumnNames.Account.ToString();
                ledger2d.ContraAccountId = ZendaVan.BriroRen.Helpers.FColumnNames.IGSTAccount.ToString();
                ledger2d.Credit = ZendaVan.BriroRen.Helpers.FColumnNames.TotalDisplayIGSTAmount.ToString();
                ledger2d.CreditTabName = FTabs.Details.ToString();
                ledger2d.Narration = ZendaVan.BriroRen.Helpers.FColumnNames.Remarks.ToString();
                ledger2d.NarrationTabName = FTabs.Details.ToString();
                screenLevelFunctionalityDetails._screenLevelLedgerList.Add(ledger2d);
                TransPendingsData TransPendingsData2 = new TransPendingsData(0);
                // The set-off is keyed by the literal "Qty" rather than a column-name enum. It
                // reduces the pending balance identified by PendingId by the Quantity value.
                TransPendingsSettoffData _TransPendingsSettlementData2 = new TransPendingsSettoffData(0);
                _TransPendingsSettlementData2.Key = "Qty";
                _TransPendingsSettlementData2.PendingSetoffValue = ZendaVan.BriroRen.Helpers.FColumnNames.Quantity.ToString();
                _TransPendingsSettlementData2.PendingId = ZendaVan.BriroRen.Helpers.FColumnNames.PendingId.ToString();
                screenLevelFunctionalityDetails._screenLevelPendingsSetoffList.Add(_TransPendingsSettlementData2);
                // Records each detail line as an outgoing stock movement. The barcode comes from
                // the Product column and the quantity from the Qty column, both on the Details
                // tab, and Qty doubles as the key.
                FTransStockLedgerData TransStockLedgerData2 = new FTransStockLedgerData(0);
                TransStockLedgerData2.TransBarcodeType = TransBarcodeTypes.Out.ToString();
                TransStockLedgerData2.Key = QuaveNiaColNames.Qty.ToString();
                TransStockLedgerData2.BarcodeId = QuaveNiaColNames.Product.ToString();
                TransStockLedgerData2.BarcodeIdTabName = FTabs.Details.ToString();
                TransStockLedgerData2.InputQty = QuaveNiaColNames.Qty.ToString();
                TransStockLedgerData2.InputQtyTabName = FTabs.Details.ToString();
                screenLevelFunctionalityDetails._screenLevelStockLedgerList.Add(TransStockLedgerData2);

                screenLevelFunctionality.Add(screenLevelFunctionalityDetails);
            }

            // Returns zero, one or two entries. The header entry, when present, always comes
            // before the details entry.
            return screenLevelFunctionality;
        }
    }
}
