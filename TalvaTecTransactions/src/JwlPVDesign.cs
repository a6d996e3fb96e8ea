/*
 * Builds the screen configuration for a transaction screen and the posting rules that go with it.
 * GetSystemDefinedColumns fills a FTransFeaturesData with four header groups (auto columns, header
 * fields, summary, header products) and one body grid. Each column is tagged with a per-group
 * sequence number and the group's address string. Functionality then reads that same object, its
 * HfdList, BfdList and the header's DonotPostLedger value, and returns pending, ledger and
 * stock-ledger definitions. GetSystemDefinedColumns, or code that fills the lists the same way,
 * must run first. The constructor captures the context menu used by the body menu items and the
 * menu data used for stock-ledger barcode types.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.LandevelEnums;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Holds no state beyond what the constructor captures, so one instance can build the
    /// configuration and then the functionality list for the same screen.
    /// </summary>
    public class JwlPVDesign
    {
        /// <summary>
        /// Null whenever the constructor argument does not implement IFContextMenu; it is handed
        /// unchanged to each body context-menu item.
        /// </summary>
        IFContextMenu _icontextMenu;
        /// <summary>
        /// Never null after construction: it comes from the FusilBaseTrans argument or is a fresh
        /// default. Only Functionality reads it, to get the barcode types.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// The two casts are independent, so obj may supply the menu, the menu data, both or
        /// neither. A null obj leaves _icontextMenu null and _fmData a new default.
        /// </summary>
        public JwlPVDesign(object obj)
        {
            FusilBaseTrans ft = obj as FusilBaseTrans;
            this._icontextMenu = obj as IFContextMenu;
            if (ft != null)
                this._fmData = ft.FMData;
            else
                this._fmData = new FusilMenuItemData();
        }



        /// <summary>
        /// Mutates and returns the instance passed in. Columns and groups are added to whatever the
        /// lists already hold. Each group restarts its counter, so auto columns run 1 to 7, header
        /// fields 1 to 18, summary 1 to 9, header products 1 to 4 and body columns 1 to 40.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // Base column data
            configData.DefaultVS = "PV";
            #region HEader ROW-0 - Column:0   
            // All four header groups are built with ROW_0. They are told apart by their address
            // string, which every column in the group also carries.
            HFD hrow0col0 = new HFD((int)FRows.ROW_0);
            hrow0col0.MaxHeaderHeight = 25;
            // The tab name becomes the group address; each column below receives the same string,
            // which is what ties it to this group.
            hrow0col0.address = FTabs.Autocolumns.ToString();

            // Pre-increment means the first column gets 1, not 0.
            int cT = 0;
            // Auto Columns Data
            configData.HeaderColsList.Add(new FIPay(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new FIBC(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new FIDonotPostLedger(++cT, hrow0col0.address).colData);
            configData.HeaderColsList.Add(new JwlEnableGrossWiseCalculation(++cT, hrow0col0.address).colData);
            #endregion
            #region HEader ROW-1 - Column:1 
            // Header fields group, with GBName "Header" and a taller MaxHeaderHeight (250) than
            // the auto-columns group (25).
            HFD hrow0col1 = new HFD((int)FRows.ROW_0);
            hrow0col1.MaxHeaderHeight = 250;
            hrow0col1.GridLength = 30;
            hrow0col1.GBName = "Header";
            hrow0col1.RowDefinitions = 0;
            hrow0col1.ColumnDefinitions = 0;
            hrow0col1.address = FTabs.Header.ToString();

            // Header Columns Data
            int hT = 0;
            // ROW - 0
            configData.HeaderColsList.Add(new FIDate(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new JwlLocation(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new JwlStorageBin(++hT, hrow0col1.address).colData);
            // The account and contra-account columns receive a flag and a type-group enum
            // converted to int; the contra column also gets its caption here.
            configData.HeaderColsList.Add(new FIAccount(++hT, hrow0col1.address, true, Convert.ToInt32(MstTypeGroups.SC)).colData);
            configData.HeaderColsList.Add(new JwlContraAccount(++hT, hrow0col1.address, true, "Purchase A/C", Convert.ToInt32(MstTypeGroups.PURCHASE)).colData);
            configData.HeaderColsList.Add(new FICGSTAccount(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIGSTAccount(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffAccount(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new JwlPriceList(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new JwlBarcodePolicy(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++hT, hrow0col1.address).colData);

            configData.HeaderColsList.Add(new FIExecutive(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++hT, hrow0col1.address).colData);
            configData.HeaderColsList.Add(new FIRemarks(++hT, hrow0col1.address).colData);

            #endregion
            #region HEader ROW-2 - Column:2 
            // Header Columns Data
            HFD hrow0col2 = new HFD((int)FRows.ROW_0);
            // Summary group: same height as the header group, but GridLength 10 and
            // ColumnDefinitions 1.
            hrow0col2.MaxHeaderHeight = 250;
            hrow0col2.GridLength = 10;
            hrow0col1.RowDefinitions = 0;
            hrow0col2.ColumnDefinitions = 1;
            hrow0col2.GBName = "Summary";
            hrow0col2.address = FTabs.Summary.ToString();

            // Summary columns are numbered from 1 independently of the header fields above.
            int sT = 0;
            configData.HeaderColsList.Add(new FICDCharges(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIPayments(++sT, hrow0col2.address).colData);
            configData.HeaderColsList.Add(new FIBalance(++sT, hrow0col2.address).colData);

            #endregion
            #region HEader ROW-3 - Column:3 
            // Header products group, the only header group with RequiredValidation turned off.
            HFD hrow0col3 = new HFD((int)FRows.ROW_0);
            hrow0col3.MaxHeaderHeight = 250;
            hrow0col3.GridLength = 30;
            hrow0col3.GBName = "Products";
            hrow0col3.address = FTabs.HeaderProducts.ToString();
            hrow0col3.RequiredValidation = false;
            hrow0col3.RowDefinitions = 1;

            // Header Product Columns Data
            int hpT = 0;
            // Barcode, product, quantity and the add-products column are numbered 1 to 4 in this
            // order.
            configData.HeaderColsList.Add(new FProductBarcode(++hpT, hrow0col3.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++hpT, hrow0col3.address).colData);
            configData.HeaderColsList.Add(new FIWOPQty(++hpT, hrow0col3.address).colData);
            configData.HeaderColsList.Add(new JwlAddProducts(++hpT, hrow0col3.address).colData);
            #endregion

            // Groups are added only after their columns. This order makes the auto-columns group
            // entry 0 when HfdList starts empty, and Functionality takes the header ledger address
            // from entry 0.
            configData.HfdList.Add(hrow0col0); // Header Rule
            configData.HfdList.Add(hrow0col1); // Header Rule
            configData.HfdList.Add(hrow0col2); // Header Rule   
            configData.HfdList.Add(hrow0col3); // Header Rule

            #region Body Column:1
            // The single body grid. RequiredFooter and DontRequiredDefaultRow both take the int
            // value of ROW_1, and copy/paste of rows is enabled.
            BFD body = new BFD((int)FRows.ROW_1);
            body.TabName = "Products";
            body.RequiredFooter = (int)FRows.ROW_1;
            body.address = FTabs.Products.ToString();
            body.DontRequiredDefaultRow = (int)FRows.ROW_1;
            body.EnableCopyPasteRows = true;

            #region ContextMenuItemStyles
            // All three menu items share the body address and the context menu captured by the
            // constructor.
            CustomMenuItem cm1 = new CustomMenuItem(this._icontextMenu, "Delete");
            cm1.address = body.address;

            CustomMenuItem cm2 = new CustomMenuItem(this._icontextMenu, "Copy");
            cm2.address = body.address;
            CustomMenuItem cm3 = new CustomMenuItem(this._icontextMenu, "Paste");
            cm3.address = body.address;
            // The array is sized to exactly three entries and filled in Delete, Copy, Paste order.
            body._menuItemsList = new CustomMenuItem[3];
            body._menuItemsList[0] = cm1;
            body._menuItemsList[1] = cm2;
            body._menuItemsList[2] = cm3;
            #endregion
            // Body Columns Data
            int bT = 0;
            // Body columns use their own counter, so the product column is 1 and the narration
            // column is 40.
            body.bodyColsList.Add(new FIProduct(++bT, body.address).colData);
            // The colour, size, part and style columns pass false and true as extra arguments; the
            // rack column passes false for both.
            body.bodyColsList.Add(new FIColour(++bT, body.address, false, true).colData);
            body.bodyColsList.Add(new FISize(++bT, body.address, false, true).colData);
            body.bodyColsList.Add(new JwlRack(++bT, body.address, false, false).colData);
            body.bodyColsList.Add(new FIPartNo(++bT, body.address, false, true).colData);
            body.bodyColsList.Add(new FIStyleNo(++bT, body.address, false, true).colData);
            body.bodyColsList.Add(new FPendingBalanceQty(++bT, body.address).colData);
            body.bodyColsList.Add(new FIQty(++bT, body.address).colData);
            body.bodyColsList.Add(new FIMBAdd(++bT, body.address, true).colData);
            body.bodyColsList.Add(new JwlWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlGrossWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlGivenPecentage(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlActualWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlRate(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlGoldAmt(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlWstPercentage(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlWstGrams(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlWstAmt(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlTotalWstAmt(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlMakingCharges(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlTotalMakingCharges(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlStonesDetails(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlStonesQty(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlCarat(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlStonesWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlStonesCharges(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlGoldWstWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlTotalWeight(++bT, body.address).colData);
            body.bodyColsList.Add(new JwlTotalAmt(++bT, body.address).colData);
            body.bodyColsList.Add(new FIGMD(++bT, body.address).colData);
            body.bodyColsList.Add(new FIAV(++bT, body.address).colData);
            body.bodyColsList.Add(new FICGSTRate(++bT, body.address).colData);
            body.bodyColsList.Add(new FICGST(++bT, body.address).colData);
            body.bodyColsList.Add(new FISGSTRate(++bT, body.address).colData);
            body.bodyColsList.Add(new FISGST(++bT, body.address).colData);
            body.bodyColsList.Add(new FIIGSTRate(++bT, body.address).colData);
            body.bodyColsList.Add(new FIIGST(++bT, body.address).colData);
            body.bodyColsList.Add(new FINet(++bT, body.address).colData);
            body.bodyColsList.Add(new FIBarcodes(++bT, body.address).colData);
            body.bodyColsList.Add(new FINarration(++bT, body.address).colData);
            #endregion Body Column:1

            // Functionality only checks that BfdList is non-empty; it takes the body ledger
            // address from FTabs.Products, not from this object.
            configData.BfdList.Add(body); // Body Rule



            // This is the same object the caller passed in, now holding the added groups and
            // columns.
            return configData;
        }

        // Screen level functionality such as Pendings, Stock Ledger and Ledger ...
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> pendingsList = new List<ScreenLevelFunctionalityData>();

            #region Header Pendings
            if (configData.HfdList.Count() > 0)
            {
                // The header value is looked up by the DonotPostLedger column name; a true value
                // skips the whole header entry.
                if (!configData._headerData.GetBooleanTValue(JwlColNames.DonotPostLedger.ToString()))
                {
                    ScreenLevelFunctionalityData _pendings = new ScreenLevelFunctionalityData(0);
                    // Uses entry 0 of HfdList, which is the auto-columns group when
                    // GetSystemDefinedColumns filled an empty list.
                    _pendings.address = configData.HfdList[0].address;

                    #region Pendings
                    // The two pending rules split on the sign of Amount: greater than 0 gives a
                    // DEBIT pending and less than 0 gives CREDIT. So, as the conditions read, 500
                    // becomes a debit, -500 a credit, and 0 matches neither.
                    TransPendingsData pD = new TransPendingsData(0);
                    pD.PendingBranch = FCols.BranchId.ToString();
                    pD.PendingBase = FCols.AccountId.ToString();
                    pD.Key = FCols.Amount.ToString();
                    pD.Condition = FConditions.GreaterThan.ToString();
                    pD.ConditionValue = "0";
                    pD.PendingValue = FCols.Amount.ToString();
                    pD.PendingType = Convert.ToInt32(PendingType.DEBIT);

                    TransPendingsData pD2 = new TransPendingsData(0);
                    pD2.PendingBranch = FCols.BranchId.ToString();
                    pD2.PendingBase = FCols.AccountId.ToString();
                    pD2.Key = FCols.Amount.ToString();
                    pD2.Condition = FConditions.LesserThan.ToString();
                    pD2.ConditionValue = "0";
                    pD2.PendingValue = FCols.Amount.ToString();
                    pD2.PendingType = Convert.ToInt32(PendingType.CREDIT);

                    _pendings._screenLevelPendingsList.Add(pD);
                    _pendings._screenLevelPendingsList.Add(pD2);
                    #endregion Pendings
                    #region Ledger
                    // The header ledger line only maps column names for key, date, branch,
                    // account, contra account, debit and credit. Unlike the body lines, it sets no
                    // tab names.
                    FTransLedgerData l = new FTransLedgerData(0);
                    l.Key = FCols.Key.ToString();
                    l.Date = FCols.Date.ToString();
                    l.BranchId = FCols.BranchId.ToString();
                    l.AccountId = FCols.AccountId.ToString();
                    l.ContraAccountId = FCols.ContraAccountId.ToString();
                    l.Debit = FCols.Debit.ToString();
                    l.Credit = FCols.Credit.ToString();

                    _pendings._screenLevelLedgerList.Add(l);
                    #endregion
                    pendingsList.Add(_pendings);
                }
            }
            #endregion

            #region Body Pendings
            if (configData.BfdList.Count > 0)
            {
                // The body entry is created before the flag check, so it exists even when no
                // ledger lines are added.
                ScreenLevelFunctionalityData _pendings = new ScreenLevelFunctionalityData(0);
                _pendings.address = FTabs.Products.ToString();

                // The same DonotPostLedger check as the header; here it gates only the four ledger
                // lines, not the stock ledger.
                if (!configData._headerData.GetBooleanTValue(JwlColNames.DonotPostLedger.ToString()))
                {

                    #region Ledger
                    // Total Ledger
                    FTransLedgerData s = new FTransLedgerData(0);
                    // The total line credits the Total column of the Products tab. Its contra
                    // account is named by JwlColNames.ContraAccId rather than an FCols value.
                    s.Key = FCols.Total.ToString();
                    s.Date = FCols.Date.ToString();
                    s.BranchId = FCols.BranchId.ToString();
                    s.AccountId = FCols.AccountId.ToString();
                    s.ContraAccountId = JwlColNames.ContraAccId.ToString();
                    s.Credit = FCols.Total.ToString();
                    s.CreditTabName = FTabs.Products.ToString();
                    s.Narration = FCols.Narration.ToString();
                    s.NarrationTabName = FTabs.Products.ToString();

                    _pendings._screenLevelLedgerList.Add(s);

                    // CGST Ledger
                    FTransLedgerData cg = new FTransLedgerData(0);
                    // The CGST, SGST and IGST lines share the total line's shape. Each differs
                    // only in its key and credit column and in its contra column (BS, AS or AL
                    // respectively).
                    cg.Key = FCols.CGST.ToString();
                    cg.Date = FCols.Date.ToString();
                    cg.BranchId = FCols.BranchId.ToString();
                    cg.AccountId = FCols.AccountId.ToString();
                    cg.ContraAccountId = FCols.BS.ToString();
                    cg.Credit = FCols.CGST.ToString();
                    cg.CreditTabName = FTabs.Products.ToString();
                    cg.Narration = FCols.Narration.ToString();
                    cg.NarrationTabName = FTabs.Products.ToString();

                    _pendings._screenLevelLedgerList.Add(cg);

                    // SGST Ledger
                    FTransLedgerData sg = new FTransLedgerData(0);
                    sg.Key = FCols.SGST.ToString();
                    sg.Date = FCols.Date.ToString();
                    sg.BranchId = FCols.BranchId.ToString();
                    sg.AccountId = FCols.AccountId.ToString();
                    sg.ContraAccountId = FCols.AS.ToString();
                    sg.Credit = FCols.SGST.ToString();
                    sg.CreditTabName = FTabs.Products.ToString();
                    sg.Narration = FCols.Narration.ToString();
                    sg.NarrationTabName = FTabs.Products.ToString();

                    _pendings._screenLevelLedgerList.Add(sg);

                    // IGST Ledger
                    FTransLedgerData ig = new FTransLedgerData(0);
                    ig.Key = FCols.IGST.ToString();
                    ig.Date = FCols.Date.ToString();
                    ig.BranchId = FCols.BranchId.ToString();
                    ig.AccountId = FCols.AccountId.ToString();
                    ig.ContraAccountId = FCols.AL.ToString();
                    ig.Credit = FCols.IGST.ToString();
                    ig.CreditTabName = FTabs.Products.ToString();
                    ig.Narration = FCols.Narration.ToString();
                    ig.NarrationTabName = FTabs.Products.ToString();

                    _pendings._screenLevelLedgerList.Add(ig);
                    #endregion

                }

                #region StockLedger 
                // Added whether or not ledger posting is off. It applies when the VoucherTypeID
                // column equals the int value of PendingType.SALE, written as a string.
                FTransStockLedgerData pD = new FTransStockLedgerData(0);
                pD.ConditionName = FCols.VoucherTypeID.ToString();
                pD.Condition = FConditions.Equal.ToString();
                pD.ConditionValue = Convert.ToInt32(PendingType.SALE).ToString();
                // A new JwlMenuHelper is created on each call, and the barcode types depend on the
                // menu data captured by the constructor.
                pD.TransBarcodeType = new JwlMenuHelper().GetTransBarcodeTypes(_fmData);
                pD.BinId = FCols.BinId.ToString();
                // Qty serves as both the key and the input quantity, and both the barcode and
                // quantity columns are read from the Products tab.
                pD.Key = FCols.Qty.ToString();
                pD.BarcodeId = FCols.BarcodeId.ToString();
                pD.BarcodeIdTabName = FTabs.Products.ToString();
                pD.InputQty = FCols.Qty.ToString();
                pD.InputQtyTabName = FTabs.Products.ToString();
                _pendings._screenLevelStockLedgerList.Add(pD);
                #endregion
                // When posting is on, the body entry holds four ledger lines plus one stock-ledger
                // definition; when it is off, it holds only the stock ledger.
                pendingsList.Add(_pendings);
            }
            #endregion

            // The header entry, if present, always comes before the body entry.
            return pendingsList;
        }
    }
}
