/*
 * Builds the layout and posting rules of a sales screen that takes products, a customer and
 * several collection types such as cash, card and UPI. The constructor takes a screen object and
 * keeps its context menu and its menu item data. GetSystemDefinedColumns fills a caller's
 * FTransFeaturesData with four header sections, all of their columns in one flat HeaderColsList,
 * and two body tabs. Functionality then reads that filled object and returns up to two
 * ScreenLevelFunctionalityData entries. The first holds the header pendings and ledgers; the
 * second holds the product ledgers, a pending and a stock ledger. Call GetSystemDefinedColumns
 * first, because Functionality depends on what it adds.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// A value type whose only state is the two fields below. A default instance, or new
    /// DALDEFENSaleInvoiceDesign() with no argument, skips the one-argument constructor and leaves
    /// both fields null.
    /// </summary>
    public struct DALDEFENSaleInvoiceDesign
    {
        /// <summary>
        /// This is handed to the two product-row menu items built in GetSystemDefinedColumns.
        /// Functionality never reads it.
        /// </summary>
        IFContextMenu _fContextMenu;
        /// <summary>
        /// Captured at construction. Functionality passes it to
        /// DALDEFENMenuHelper.GetTransBarcodeTypes each time it builds the stock ledger.
        /// </summary>
        LandevelMenuItemData _fmData;

        /// <summary>
        /// When obj is not a LandevelBaseTrans, a fresh LandevelMenuItemData is used, which drives
        /// the barcode types of the stock ledger. When obj is not an IFContextMenu, _fContextMenu
        /// is null and is still handed to the Modify and Delete menu items.
        /// </summary>
        public DALDEFENSaleInvoiceDesign(Object obj)
        {
            // The as casts return null instead of throwing, so any object is accepted, including
            // null. A null obj gives a null context menu and a fresh menu item data.
            var workingScreen = obj as LandevelBaseTrans;
            // This cast is independent of the one above, so a single object can supply both the
            // screen data and the context menu.
            _fContextMenu = obj as IFContextMenu;
            // FMData is read once here. Later calls use this captured value, not whatever the
            // screen holds at that point.
            _fmData = workingScreen != null ? workingScreen.FMData : new LandevelMenuItemData();
        }
        /// <summary>
        /// This fills configData in place and returns the same object. Each call appends to
        /// HeaderColsList, HfdList and BfdList, so calling it twice on one configData duplicates
        /// every section and column.
        /// </summary>
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            // This is the first access to configData, so a null argument throws
            // NullReferenceException here, before any list is changed.
            configData.DefaultVS = "POS";
            //========================================================================================================================
            var leftTop = new HFD(0)
            {
                MaxHeaderHeight = 25,
                address = FTabs.LeftTop.ToString(),
            };
            // Each section keeps its own counter, and the prefix increment makes the first column
            // 1. A column's number is its position in this list, so inserting a line renumbers
            // every column after it.
            var leftTopColumnNo = 0;
            // LeftTop caps its height at 25 and sets no grid values; the other three sections use
            // 250. Its columns go into the shared HeaderColsList with the LeftTop address, but the
            // HFD itself joins HfdList only after every section's columns are added.
            configData.HeaderColsList.Add(new FIPartyCreation(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FICustomerCreation(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FICustomerSearch(++leftTopColumnNo, leftTop.address).colData);
            // DALDEFENBuyBack is number 4 here. The DALDEFENBuyBackAccount column sits in
            // RightTop, and the header buyback posting in Functionality reads BuyBackAmt and
            // BuyBackAccId.
            configData.HeaderColsList.Add(new DALDEFENBuyBack(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FIChargesDeductions(++leftTopColumnNo, leftTop.address).colData);
            // DALDEFENExchange is number 6 here. The DALDEFENExchangeAmount column is numbered
            // separately, as 7 in RightBottom.
            configData.HeaderColsList.Add(new DALDEFENExchange(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FIBillsAdjustment(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FIInclusive(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new FIByCard(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENWithoutInverntory(++leftTopColumnNo, leftTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCreditBill(++leftTopColumnNo, leftTop.address).colData);
            // This is the last LeftTop column, so leftTopColumnNo ends at 12. A column appended
            // after it would get 13 and leave the others unchanged.
            configData.HeaderColsList.Add(new DALDEFENDoNotAppendQty(++leftTopColumnNo, leftTop.address).colData);
            //========================================================================================================================
            var leftBottom = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 35,
                GBName = "Products",
                address = FTabs.LeftBottom.ToString(),
                RequiredValidation = false,
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };
            // Numbering restarts at 1 for this section, so these numbers overlap those of LeftTop
            // and are told apart only by the section address.
            var leftBottomColumnNo = 0;
            // LeftBottom is titled Products, has GridLength 35 and zero row and column
            // definitions, and turns RequiredValidation off. FProductAlias is its number 1.
            configData.HeaderColsList.Add(new FProductAlias(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FProductBarcode(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FHeaderProduct(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FProductName(++leftBottomColumnNo, leftBottom.address).colData);
            // The FIWOP columns take numbers 5 to 20. They run from quantity through rates, MRP
            // and discount, then the CGST, SGST and IGST rate and amount pairs, GMD, AV and net.
            configData.HeaderColsList.Add(new FIWOPQty(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPNLC(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPRate(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPGross(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPMRP(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPDiscRate(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPDisc(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGSTRate(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPCGST(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGSTRate(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPSGST(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGSTRate(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPIGST(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPGMD(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPAV(++leftBottomColumnNo, leftBottom.address).colData);
            configData.HeaderColsList.Add(new FIWOPNet(++leftBottomColumnNo, leftBottom.address).colData);
            // DALDEFENAdd is number 21 and the last LeftBottom column, so it follows every entry
            // field above it.
            configData.HeaderColsList.Add(new DALDEFENAdd(++leftBottomColumnNo, leftBottom.address).colData);
            //========================================================================================================================
            var rightTop = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 45,
                GBName = "Header",
                RowDefinitions = 0,
                ColumnDefinitions = 1,
                address = FTabs.RightTop.ToString(),
            };
            // The same pattern applies here: the numbers start at 1 and follow line order within
            // RightTop.
            var rightTopColumnNo = 0;
            // RightTop is titled Header. It sets ColumnDefinitions to 1, while RightBottom sets 2,
            // LeftBottom sets 0 and LeftTop leaves it unset. FIDate is number 1.
            configData.HeaderColsList.Add(new FIDate(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++rightTopColumnNo, rightTop.address).colData);
            // Location and storage bin are numbers 3 and 4, between branch and the account
            // columns.
            configData.HeaderColsList.Add(new DALDEFENLocation(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENStorageBin(++rightTopColumnNo, rightTop.address).colData);
            // The party account is restricted to the Cash group, and the true argument is passed
            // through to FIAccount as shown.
            configData.HeaderColsList.Add(new FIAccount(++rightTopColumnNo, rightTop.address, true, Convert.ToInt32(MstTypeGroups.Cash)).colData);
            // The contra account is labelled "Sales A/C" and is restricted to the SalesAC group.
            // The financier posting and the IsFinance pending both read ContraAccountId.
            configData.HeaderColsList.Add(new DALDEFENContraAccount(++rightTopColumnNo, rightTop.address, true, "Sales A/C", Convert.ToInt32(MstTypeGroups.SalesAC)).colData);
            // Numbering continues at 7, because FIAccount took 5 and DALDEFENContraAccount took 6.
            // CGST, SGST and IGST accounts are 7, 8 and 9.
            configData.HeaderColsList.Add(new FICGSTAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FISGSTAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIIGSTAccount(++rightTopColumnNo, rightTop.address).colData);
            // The round-off account is number 10. The header round-off posting in Functionality
            // uses RoundoffAccId as its contra account.
            configData.HeaderColsList.Add(new FIRoundoffAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENExSalesAccount(++rightTopColumnNo, rightTop.address).colData);
            // Cash, card and UPI account columns are 12 to 14. In Functionality the cash and
            // refund postings both use CashAccId, while card and UPI use CardAccId and UPIAccId.
            configData.HeaderColsList.Add(new DALDEFENCashAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCardAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new EHAUPIAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENBuyBackAccount(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FITaxClass(++rightTopColumnNo, rightTop.address).colData);
            // DALDEFENPriceList is number 17, followed by voucher type (18) and executive (19).
            // FIDiscPercentage and FIDiscPersFill are 20 and 21.
            configData.HeaderColsList.Add(new DALDEFENPriceList(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIVoucherType(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIExecutive(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIDiscPercentage(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIDiscPersFill(++rightTopColumnNo, rightTop.address).colData);
            // DALDEFENIsFinance is number 22. The second header pending in Functionality is keyed
            // on IsFinance and applies when its value is not "0".
            configData.HeaderColsList.Add(new DALDEFENIsFinance(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIRefBillNo(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new FIRefBillDate(++rightTopColumnNo, rightTop.address).colData);
            // The customer columns run from DALDEFENCustomerId at 25 to DALDEFENCustGSTN at 31.
            // The first header pending is keyed on CustomerId.
            configData.HeaderColsList.Add(new DALDEFENCustomerId(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustName(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustMobileNo(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustAddress1(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustAddress2(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustAddress3(++rightTopColumnNo, rightTop.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCustGSTN(++rightTopColumnNo, rightTop.address).colData);
            // FIRemarks ends RightTop at number 32.
            configData.HeaderColsList.Add(new FIRemarks(++rightTopColumnNo, rightTop.address).colData);
            //========================================================================================================================
            var rightBottom = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 20,
                RowDefinitions = 0,
                ColumnDefinitions = 2,
                GBName = "Collection",
                address = FTabs.RightBottom.ToString()
            };
            // The collection columns are numbered from 1 in this order, which also sets the order
            // in which they are shown.
            var rightBottomColumnNo = 0;
            // RightBottom is titled Collection, with GridLength 20 and two column definitions.
            // DALDEFENCash is 1, DALDEFENCard 2 and EHAUPI 3.
            configData.HeaderColsList.Add(new DALDEFENCash(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new DALDEFENCard(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new EHAUPI(++rightBottomColumnNo, rightBottom.address).colData);
            // The charges and deductions columns are 4 to 6, with FICDTotalCharges last.
            configData.HeaderColsList.Add(new FICDCharges(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FICDDeductions(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FICDTotalCharges(++rightBottomColumnNo, rightBottom.address).colData);
            // DALDEFENExchangeAmount is number 7, followed by EHABBAmt at 8 and FIAdjusted at 9.
            configData.HeaderColsList.Add(new DALDEFENExchangeAmount(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new EHABBAmt(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FIAdjusted(++rightBottomColumnNo, rightBottom.address).colData);
            // The bill discount group takes 10 to 13: rate, amount, the apply-total column and the
            // total.
            configData.HeaderColsList.Add(new DALDEFENBillDiscRate(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new DALDEFENBillDisc(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new DALDEFENApplyTotalBillDisc(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new DALDEFENTotalBillDisc(++rightBottomColumnNo, rightBottom.address).colData);
            // The round-off group comes after bill discount: FIBVBfrRoundoff is 14, FIRoundoffType
            // 15 and FIRoundoff 16, then FIBillValue is 17.
            configData.HeaderColsList.Add(new FIBVBfrRoundoff(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FIRoundoffType(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FIRoundoff(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new FIBillValue(++rightBottomColumnNo, rightBottom.address).colData);
            configData.HeaderColsList.Add(new DALDEFENRefund(++rightBottomColumnNo, rightBottom.address).colData);
            // DALDEFENBalance is number 19, after DALDEFENRefund at 18. The header refund posting
            // reads the Refund column on the debit side.
            configData.HeaderColsList.Add(new DALDEFENBalance(++rightBottomColumnNo, rightBottom.address).colData);
            //========================================================================================================================
            //========================================================================================================================
            configData.HfdList.Add(leftTop);
            // HfdList receives the four HFD objects as LeftTop, LeftBottom, RightTop, RightBottom,
            // after every column of every section is already in HeaderColsList.
            configData.HfdList.Add(leftBottom);
            configData.HfdList.Add(rightTop);
            configData.HfdList.Add(rightBottom);
            //========================================================================================================================
            var productTab = new BFD(1)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.Products.ToString(),
                DontRequiredDefaultRow = 1,
            };
            // Both menu items get the same _fContextMenu, which is null when the constructor's
            // argument was not an IFContextMenu. Only the label string differs between them.
            var modify = new CustomMenuItem(_fContextMenu, "Modify") { address = productTab.address };
            var deleteRow = new CustomMenuItem(_fContextMenu, "Delete") { address = productTab.address };
            // The only context-menu actions on product rows are Modify and Delete, and both are
            // scoped to the Products tab address.
            productTab._menuItemsList = new[] { modify, deleteRow };
            // Body column numbers start at 1 per tab, so the product columns and composite columns
            // both start at 1.
            var prodColumnNo = 0;
            // FIProduct is column 1 of the Products tab. The tab sets RequiredFooter and
            // DontRequiredDefaultRow to 1 and, unlike the composite tab, leaves CheckBody unset.
            productTab.bodyColsList.Add(new FIProduct(++prodColumnNo, productTab.address).colData);
            // The FPending columns take numbers 2 to 6, between the product and FIQty at 7.
            productTab.bodyColsList.Add(new FPendingVNo(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FPendingVNoDate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FPendingRefBillNo(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FPendingRefBillDate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FPendingBalanceQty(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIQty(++prodColumnNo, productTab.address).colData);
            // EHAEHA is number 8 and FINLC is number 9.
            productTab.bodyColsList.Add(new EHAEHA(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FINLC(++prodColumnNo, productTab.address).colData);
            // FIRate is 10. FIGross, FIMRP and FIMRPAmount follow at 11 to 13, then discount rate
            // and discount at 14 and 15, and FIGMD and FIAV at 16 and 17.
            productTab.bodyColsList.Add(new FIRate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIGross(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIMRP(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIMRPAmount(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIDiscRate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIDisc(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIGMD(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIAV(++prodColumnNo, productTab.address).colData);
            // The CGST, SGST and IGST rate and amount pairs take numbers 18 to 23, followed by
            // FINet at 24. The product ledgers in Functionality post CGST, SGST and IGST amounts
            // from this tab.
            productTab.bodyColsList.Add(new FICGSTRate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FICGST(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FISGSTRate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FISGST(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIIGSTRate(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FIIGST(++prodColumnNo, productTab.address).colData);
            productTab.bodyColsList.Add(new FINet(++prodColumnNo, productTab.address).colData);
            // FIBarcodes is number 25 here and is reused as column 5 of the composite tab. The two
            // instances differ only by the address they are given.
            productTab.bodyColsList.Add(new FIBarcodes(++prodColumnNo, productTab.address).colData);
            // FINarration is number 26 and the last Products column. The product ledgers in
            // Functionality take their narration from the Products tab.
            productTab.bodyColsList.Add(new FINarration(++prodColumnNo, productTab.address).colData);
            //========================================================================================================================
            var compositeProduct = new BFD(1)
            {
                TabName = "Composite Products",
                RequiredFooter = 1,
                address = FTabs.CompositeProducts.ToString(),
                CheckBody = false,
                DontRequiredDefaultRow = 1
            };
            // These are numbered independently of the Products tab, starting again at 1.
            var composTabNo = 0;
            // The composite tab sets CheckBody to false and starts with DALDEFENComboStringProduct
            // as column 1.
            compositeProduct.bodyColsList.Add(new DALDEFENComboStringProduct(++composTabNo, compositeProduct.address).colData);
            compositeProduct.bodyColsList.Add(new DALDEFENCompositeProduct(++composTabNo, compositeProduct.address).colData);
            // DALDEFENCompositeQty is column 3, between DALDEFENCompositeProduct and
            // DALDEFENCompositePRNo.
            compositeProduct.bodyColsList.Add(new DALDEFENCompositeQty(++composTabNo, compositeProduct.address).colData);
            compositeProduct.bodyColsList.Add(new DALDEFENCompositePRNo(++composTabNo, compositeProduct.address).colData);
            compositeProduct.bodyColsList.Add(new FIBarcodes(++composTabNo, compositeProduct.address).colData);
            //========================================================================================================================
            configData.BfdList.Add(productTab);
            // BfdList ends as Products, then Composite Products. Functionality checks only that
            // BfdList is not empty and reads nothing from these objects.
            configData.BfdList.Add(compositeProduct);

            // Returns the same reference it was given, and every change is already in the caller's
            // object, so the return value can be ignored.
            return configData;
        }
        /// <summary>
        /// This builds one ScreenLevelFunctionalityData for the header and one for the Products
        /// tab, in that order. It reads only the counts of HfdList and BfdList and the first header
        /// address, so call it after GetSystemDefinedColumns has filled configData.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            // A new list is built on each call. Neither configData nor any field is changed, so
            // repeated calls give independent lists.
            var multipleTransfers = new List<ScreenLevelFunctionalityData>();
            // If no header sections are defined, no header-level pendings or ledgers are produced
            // at all. The method then returns only the product-level entry, or an empty list.
            if (configData.HfdList.Count() > 0)
            {
                // One object carries both the pendings and the ledgers for the header section.
                var sls = new ScreenLevelFunctionalityData(0);
                // Customer details are pulled only when CustomerId is not "0", which means a
                // customer has been chosen. The pending is based on the party AccountId within the
                // branch.
                var pendings = new TransPendingsData(0)
                {
                    PendingBranch = FCols.BranchId.ToString(),
                    PendingBase = FCols.AccountId.ToString(),
                    Key = FCols.CustomerId.ToString(),
                    Condition = FConditions.NotEqual.ToString(),
                    ConditionValue = "0",
                    PendingValue = FCols.AccountName.ToString(),
                    PendingType = Convert.ToInt32(PendingType.SetCustomerDetails),
                };
                // Screen-level postings bind to whichever header section is first in HfdList,
                // which is LeftTop as the list is built. Reordering the HfdList.Add calls moves
                // the cash, card, UPI, refund, buyback, financier and round-off postings to
                // another section.
                sls.address = configData.HfdList[0].address;
                // Added first. checkBillDis follows it, and differs by using ContraAccountId as
                // its base, setting PendingToBranch to AccountId and keying on IsFinance.
                sls._screenLevelPendingsList.Add(pendings);
                //=============================================================================================
                var checkBillDis = new TransPendingsData(0)
                {
                    PendingBranch = FCols.BranchId.ToString(),
                    PendingBase = FCols.ContraAccountId.ToString(),
                    PendingToBranch = FCols.AccountId.ToString(),
                    Key = DALDEFENColNames.IsFinance.ToString(),
                    Condition = FConditions.NotEqual.ToString(),
                    ConditionValue = "0",
                    PendingValue = FCols.AccountName.ToString(),
                    PendingType = Convert.ToInt32(PendingType.SetCustomerDetails),
                };
                // Both pendings share the header address, so they are evaluated against the same
                // row.
                sls._screenLevelPendingsList.Add(checkBillDis);
                //=============================================================================================
                var cashTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.CashAmt.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.CashAccId.ToString(),
                    Credit = DALDEFENColNames.CashAmt.ToString()
                };
                // Cash is keyed on CashAmt and credits that same column against CashAccId. Card,
                // UPI and buyback below follow the same shape with their own amount and account
                // columns.
                sls._screenLevelLedgerList.Add(cashTrans);
                //=============================================================================================
                var cardTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.CardAmt.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.CardAccId.ToString(),
                    Credit = DALDEFENColNames.CardAmt.ToString()
                };
                // Card credits CardAmt against CardAccId.
                sls._screenLevelLedgerList.Add(cardTrans);
                //=============================================================================================
                var upiTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.UPI.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.UPIAccId.ToString(),
                    Credit = DALDEFENColNames.UPI.ToString()
                };
                // UPI is keyed and credited on the UPI column itself, not a column ending in Amt,
                // with UPIAccId as contra.
                sls._screenLevelLedgerList.Add(upiTrans);
                //=============================================================================================
                var refundTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.Refund.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.CashAccId.ToString(),
                    Debit = DALDEFENColNames.Refund.ToString()
                };
                // Refund fills only Debit, unlike the credit-only postings around it, and shares
                // CashAccId with the cash posting. The cash account is therefore the contra for
                // both, one on each side.
                sls._screenLevelLedgerList.Add(refundTrans);
                //=============================================================================================
                var BuyBackTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.BuyBackAmt.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.BuyBackAccId.ToString(),
                    Credit = DALDEFENColNames.BuyBackAmt.ToString()
                };
                // Buyback credits BuyBackAmt against BuyBackAccId.
                sls._screenLevelLedgerList.Add(BuyBackTrans);
                //==========================================================================================
                var financierTrans = new FTransLedgerData(0)
                {
                    Key = DALDEFENColNames.FinancierBalance.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.ContraAccountId.ToString(),
                    Credit = DALDEFENColNames.FinancierBalance.ToString()
                };
                // FinancierBalance is both Key and Credit, like the collection credits above. Its
                // contra account, though, comes from FCols rather than from DALDEFENColNames.
                sls._screenLevelLedgerList.Add(financierTrans);
                //==========================================================================================
                var roundTrans = new FTransLedgerData(0)
                {
                    Key = FCols.Roundoff.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.RoundoffAccId.ToString(),
                    Debit = FCols.RoundoffTp.ToString(),
                    Credit = FCols.RoundoffPr.ToString()
                };
                // Round-off is the only header posting that sets both sides: RoundoffTp as Debit
                // and RoundoffPr as Credit, keyed on Roundoff, against RoundoffAccId. It is the
                // seventh and last header ledger.
                sls._screenLevelLedgerList.Add(roundTrans);

                //=============================================================================================
                multipleTransfers.Add(sls);
            }
            //=============================================================================================
            if (configData.BfdList.Count > 0)
            {
                // The address is fixed to Products whatever BfdList holds, because only its count
                // is checked. If BfdList held only Composite Products, this entry would still bind
                // to Products.
                var productScreenFeatures = new ScreenLevelFunctionalityData(0) { address = FTabs.Products.ToString() };
                //======================================================================================
                var contraLedgerTrans = new FTransLedgerData(0)
                {
                    Key = FCols.ProductName.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = DALDEFENColNames.ContraAccId.ToString(),
                    Debit = FCols.ProductName.ToString(),
                    DebitTabName = FTabs.Products.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Products.ToString()
                };
                // Every product posting sets DebitTabName and NarrationTabName to Products, while
                // Date, BranchId and AccountId name no tab. This first posting is keyed and
                // debited on ProductName, with ContraAccId as contra.
                productScreenFeatures._screenLevelLedgerList.Add(contraLedgerTrans);
                //===================
                var salesLedgerTrans = new FTransLedgerData(0)
                {
                    Key = FCols.Amount.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.SalesAccId.ToString(),
                    Debit = FCols.Amount.ToString(),
                    DebitTabName = FTabs.Products.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Products.ToString()
                };
                // The sales posting uses Amount as both Key and Debit, against SalesAccId.
                productScreenFeatures._screenLevelLedgerList.Add(salesLedgerTrans);
                //=========================
                var cgstLedgerTrans = new FTransLedgerData(0)
                {
                    Key = FCols.CGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.CGSTAccId.ToString(),
                    Debit = FCols.CGST.ToString(),
                    DebitTabName = FTabs.Products.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Products.ToString()
                };
                // CGST, SGST and IGST each get one posting, keyed and debited on their own tax
                // column against their own account column. With contra and sales, that makes five
                // product ledgers.
                productScreenFeatures._screenLevelLedgerList.Add(cgstLedgerTrans);
                //============================
                var sgstLedgerTrans = new FTransLedgerData(0)
                {
                    Key = FCols.SGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.SGSTAccId.ToString(),
                    Debit = FCols.SGST.ToString(),
                    DebitTabName = FTabs.Products.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Products.ToString()
                };
                productScreenFeatures._screenLevelLedgerList.Add(sgstLedgerTrans);
                //============================
                var igstLedgerTrans = new FTransLedgerData(0)
                {
                    Key = FCols.IGST.ToString(),
                    Date = FCols.Date.ToString(),
                    BranchId = FCols.BranchId.ToString(),
                    AccountId = FCols.AccountId.ToString(),
                    ContraAccountId = FCols.IGSTAccId.ToString(),
                    Debit = FCols.IGST.ToString(),
                    DebitTabName = FTabs.Products.ToString(),
                    Narration = FCols.Narration.ToString(),
                    NarrationTabName = FTabs.Products.ToString()
                };
                // IGST is the fifth and last product ledger. Order within the list follows these
                // Add calls.
                productScreenFeatures._screenLevelLedgerList.Add(igstLedgerTrans);
                //=============================
                var woi = new TransPendingsData(0)
                {
                    PendingBranch = FCols.BranchId.ToString(),
                    PendingBase = FCols.BranchId.ToString(),
                    PendingItem = FCols.ProductId.ToString(),
                    Key = DALDEFENColNames.WOI.ToString(),
                    PendingValue = FCols.Quantity.ToString(),
                    Condition = FConditions.NotEqual.ToString(),
                    ConditionValue = "0",
                    PendingType = Convert.ToInt32(PendingType.WarehouseTransfer),
                };
                // This is the only product-level pending, of type WarehouseTransfer. It uses
                // BranchId as both branch and base, ProductId as item and Quantity as value, and
                // applies when WOI is not "0".
                productScreenFeatures._screenLevelPendingsList.Add(woi);
                //============================
                var stockTransfer = new FTransStockLedgerData(0)
                {
                    TransBarcodeType = new DALDEFENMenuHelper().GetTransBarcodeTypes(_fmData),
                    BarcodeList = FCols.BarcodeList.ToString(),
                    Key = FCols.Quantity.ToString(),
                    BarcodeId = FCols.ProductId.ToString(),
                    BarcodeIdTabName = FTabs.Products.ToString(),
                    OutputQty = FCols.Quantity.ToString(),
                    OutputQtyTabName = FTabs.Products.ToString()
                };
                // The address was already set in the initializer above, so this line does not
                // change it; the stock ledger is bound to the Products tab either way.
                productScreenFeatures.address = FTabs.Products.ToString();
                // This single stock ledger uses Quantity as Key and OutputQty and ProductId as
                // BarcodeId, both tied to Products. TransBarcodeType is computed at each call from
                // a new DALDEFENMenuHelper and _fmData, so a default struct instance passes null
                // there.
                productScreenFeatures._screenLevelStockLedgerList.Add(stockTransfer);
                // The product-level entry is always added after the header entry, so the header
                // entry is index 0 whenever both are present.
                multipleTransfers.Add(productScreenFeatures);
            }

            //============================

            return multipleTransfers;
        }
    }
}
