/*
 * Builds the configuration for one transaction screen: the header tabs, the product grid and the
 * rules that attach pending, ledger and stock-ledger postings to them. The constructor keeps the
 * context-menu handler and menu data that later calls use. GetSystemDefinedColumns appends header
 * tab definitions, their columns and one body grid to the FTransFeaturesData it receives, and
 * returns that same instance. Functionality then reads those lists and the header data to produce
 * the screen-level postings, so it needs HfdList and BfdList filled first. The header postings
 * attach to HfdList[0], and the body postings attach to the same FTabs._10 address that the grid
 * uses.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZensaTro;

namespace ZensaTro.Transactions
{
public class SMPVDesign
{
    /// <summary>
    /// Passed to every row menu item of the product grid. It stays null when the constructor
    /// argument does not implement IFContextMenu.
    /// </summary>
    private IFContextMenu _icontextMenu;
    /// <summary>
    /// Used only in Functionality to get the barcode types for the stock ledger. It is never null
    /// after construction.
    /// </summary>
    private TalleTor.Constants.LandevelMenuItemData _fmData;
    #region constructor
    public SMPVDesign(Object obj)
    {
        // Both casts use as, so an object that is not a LandevelBaseTrans or an IFContextMenu
        // gives null rather than throwing. Only the missing menu data gets a fallback, so
        // _icontextMenu may stay null when the grid menu items are built.
        LandevelBaseTrans ba = obj as LandevelBaseTrans;
        _icontextMenu = obj as IFContextMenu;
        if (ba != null)
            _fmData = ba.FMData;
        else
            _fmData = new TalleTor.Constants.LandevelMenuItemData();
    }
    #endregion

    #region Deselect Tabs Data
    // Call this Method When you want to Reset All Cols
    public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
    {
        // The argument is used without a null check, so a null configData throws here before any
        // list is touched.
        configData.DefaultVS = "PV";
        #region Header Part
        // The columns below are linked to this tab only through its address string. Changing the
        // address without changing the columns that use it would leave those columns without a
        // tab.
        HFD hfd_tabName = new HFD(0);
        hfd_tabName.MaxHeaderHeight = 25;
        // ToString on an enum member gives the member's name. The tab address is therefore the
        // text "Common", and the columns are matched to the tab by that text.
        hfd_tabName.address = ZendaVan.BriroRen.Helpers.FTabs.Common.ToString();

        // Each tab keeps its own counter, and the pre-increment numbers the first column 1. This
        // tab's eight columns get the numbers 1 to 8. Putting a new column between two others
        // renumbers every column after it.
        int m = 0;
        // Lists are appended to and never cleared here. Calling this method twice on the same
        // configData therefore adds every column and tab a second time.
        configData.HeaderColsList.Add(new FIPay(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new FIChargesDeductions(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new FIBillsAdjustment(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new FIBC(++m, hfd_tabName.address).colData);

        configData.HeaderColsList.Add(new SMSearchPanel(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new FIInclusive(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new FIDonotPostLedger(++m, hfd_tabName.address).colData);
        configData.HeaderColsList.Add(new SMGeneratePLU(++m, hfd_tabName.address).colData);



        // Holds the main header fields. Its counter n runs from 1 to 24 over the columns added
        // below.
        HFD hfd_PrimaryTab = new HFD(0);
        hfd_PrimaryTab.MaxHeaderHeight = 250;
        hfd_PrimaryTab.GridLength = 30;
        hfd_PrimaryTab.GBName = "Header";
        hfd_PrimaryTab.RowDefinitions = 0;
        hfd_PrimaryTab.ColumnDefinitions = 0;
        hfd_PrimaryTab.address = ZendaVan.BriroRen.Helpers.FTabs.Primary.ToString();
        int n = 0;
        configData.HeaderColsList.Add(new FIDate(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIBranch(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new SMLocation(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new SMStorageBin(++n, hfd_PrimaryTab.address).colData);
        // GetHashCode on an enum returns its underlying integer, so the account column gets the
        // numeric value of the Creditors group rather than its name.
        configData.HeaderColsList.Add(new FIAccount(++n, hfd_PrimaryTab.address, true, TalleTor.LandevelEnums.MstTypeGroups.Creditors.GetHashCode()).colData);
        // The contra account column gets the text "Purchase A/C" and the integer value of the
        // SM_PurchaseACGroup member, in the same way as the account column above.
        configData.HeaderColsList.Add(new SMContraAccount(++n, hfd_PrimaryTab.address, true, "Purchase A/C", TalleTor.LandevelEnums.MstTypeGroups.SM_PurchaseACGroup.GetHashCode()).colData);
        configData.HeaderColsList.Add(new FICGSTAccount(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FISGSTAccount(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIGSTAccount(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRoundoffAccount(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FITaxClass(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new SMPriceList(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIDiscPercentage(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIDiscPersFill(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRSPMargin(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRSPMarginFill(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRSPDiscPercentage(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRSPDiscRateFill(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new SMBarcodePolicy(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIVoucherType(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIExecutive(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRefBillNo(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRefBillDate(++n, hfd_PrimaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRemarks(++n, hfd_PrimaryTab.address).colData);

        // The summary tab numbers its nine columns from 1 to 9, from the charges down to the
        // balance.
        HFD hfd_summaryTab = new HFD(0);
        hfd_summaryTab.MaxHeaderHeight = 250;
        hfd_summaryTab.GridLength = 10;
        hfd_PrimaryTab.RowDefinitions = 0;
        hfd_summaryTab.ColumnDefinitions = 1;
        hfd_summaryTab.GBName = "Summary";
        // The members _3, _2 and _10 turn into the addresses "_3", "_2" and "_10". Functionality
        // looks up "_10" directly, so the body grid must keep that address.
        hfd_summaryTab.address = ZendaVan.BriroRen.Helpers.FTabs._3.ToString();
        int k = 0;
        configData.HeaderColsList.Add(new FICDCharges(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FICDDeductions(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FICDTotalCharges(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIBVBfrRoundoff(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRoundoffType(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIRoundoff(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIBillValue(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIPayments(++k, hfd_summaryTab.address).colData);
        configData.HeaderColsList.Add(new FIBalance(++k, hfd_summaryTab.address).colData);

        // The product-entry header tab has its own counter l, which gives its four columns the
        // numbers 1 to 4.
        HFD hfd_productTab = new HFD(0);
        hfd_productTab.MaxHeaderHeight = 250;
        hfd_productTab.GridLength = 30;
        hfd_productTab.GBName = "Products";
        hfd_productTab.address = ZendaVan.BriroRen.Helpers.FTabs._2.ToString();
        // Only this header tab sets RequiredValidation, to false. The other three tabs keep
        // whatever value HFD gives by default.
        hfd_productTab.RequiredValidation = false;
        hfd_productTab.RowDefinitions = 1;

        int l = 0;
        configData.HeaderColsList.Add(new FProductBarcode(++l, hfd_productTab.address).colData);
        configData.HeaderColsList.Add(new FHeaderProduct(++l, hfd_productTab.address).colData);
        configData.HeaderColsList.Add(new FIWOPQty(++l, hfd_productTab.address).colData);
        configData.HeaderColsList.Add(new SMAddProducts(++l, hfd_productTab.address).colData);

        // The order in which tabs are added matters: Functionality takes HfdList[0], which is this
        // Common tab when the list started empty, as the address for the header pending and ledger
        // rules.
        configData.HfdList.Add(hfd_tabName);
        configData.HfdList.Add(hfd_PrimaryTab);
        configData.HfdList.Add(hfd_summaryTab);
        configData.HfdList.Add(hfd_productTab);

        #endregion

        #region Body Part
        // Main Products Tab
        BFD bfd_mainTab = new BFD(1);
        // This grid's address, FTabs._10, is the same one that Functionality hard-codes for body
        // postings and for their CreditTabName, NarrationTabName, BarcodeIdTabName and
        // InputQtyTabName.
        bfd_mainTab.TabName = "Products";
        bfd_mainTab.RequiredFooter = 1;
        bfd_mainTab.address = ZendaVan.BriroRen.Helpers.FTabs._10.ToString();
        bfd_mainTab.DontRequiredDefaultRow = 1;
        bfd_mainTab.EnableCopyPasteRows = true;

        // All four row menu items share the grid's address and the same context-menu handler, so
        // each of them acts on this products grid.
        CustomMenuItem menuItem1 = new CustomMenuItem(_icontextMenu, "Modify");
        menuItem1.address = bfd_mainTab.address;
        CustomMenuItem menuItem2 = new CustomMenuItem(_icontextMenu, "Delete");
        menuItem2.address = bfd_mainTab.address;
        CustomMenuItem menuItem3 = new CustomMenuItem(_icontextMenu, "Copy");
        menuItem3.address = bfd_mainTab.address;
        CustomMenuItem menuItem4 = new CustomMenuItem(_icontextMenu, "Paste");
        menuItem4.address = bfd_mainTab.address;
        // The array replaces any items that were on the grid before. Its order, Modify, Delete,
        // Copy, Paste, is the order in which they are listed.
        bfd_mainTab._menuItemsList = new CustomMenuItem[] { menuItem1, menuItem2, menuItem3, menuItem4 };

        // Grid columns are numbered in the order they are added. Columns 1 to 27 are fixed, and an
        // optional column shifts the numbers of every column after it.
        int colSeq = 0;
        bfd_mainTab.bodyColsList.Add(new FIProduct(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIBrand(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FICategory(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FISubCategory(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIType(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIColour(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FISize(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIPartNo(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIStyleNo(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIDesignNo(++colSeq, bfd_mainTab.address, false, true).colData);
        bfd_mainTab.bodyColsList.Add(new FPendingVNo(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FPendingQty(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FPendingBalanceQty(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIQty(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new SMIsBarcodeUnique(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIMBAdd(++colSeq, bfd_mainTab.address, true).colData);
        bfd_mainTab.bodyColsList.Add(new FIRate(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new SMRateConversion(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIGross(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIDiscRate(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIDisc(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new SMPDiscPerQty(++colSeq, bfd_mainTab.address, true, true).colData);
        bfd_mainTab.bodyColsList.Add(new SMPCost(++colSeq, bfd_mainTab.address, false).colData);
        bfd_mainTab.bodyColsList.Add(new SMMRPMargin(++colSeq, bfd_mainTab.address, false).colData);
        bfd_mainTab.bodyColsList.Add(new FIMRP(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIMRPAmount(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new SMRSPMargin(++colSeq, bfd_mainTab.address, false).colData);
        // The flag is read each time this method runs, so the RSP column type depends on the
        // options at that moment. Either branch adds exactly one column, number 28, so the
        // numbering after it does not change.
        if (TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM)
            bfd_mainTab.bodyColsList.Add(new SMPVRSP(++colSeq, bfd_mainTab.address, false).colData);
        else
            bfd_mainTab.bodyColsList.Add(new FIRSP(++colSeq, bfd_mainTab.address, false).colData);
        bfd_mainTab.bodyColsList.Add(new SMRSPDiscRate(++colSeq, bfd_mainTab.address, false, false).colData);
        bfd_mainTab.bodyColsList.Add(new SMRSPDisc(++colSeq, bfd_mainTab.address, false).colData);
        bfd_mainTab.bodyColsList.Add(new SMNetRSP(++colSeq, bfd_mainTab.address).colData);
        // With EnableWSP on, the two WSP columns take the numbers 32 and 33, FIGMD gets 34 and the
        // last column gets 45. With it off, FIGMD gets 32 and the last column gets 43.
        if (TalleTor.Constants.LoginUserOptions.EnableWSP)
        {
            bfd_mainTab.bodyColsList.Add(new SMWSPMargin(++colSeq, bfd_mainTab.address, false).colData);
            bfd_mainTab.bodyColsList.Add(new SMWSP(++colSeq, bfd_mainTab.address, false, false).colData);
        }
        bfd_mainTab.bodyColsList.Add(new FIGMD(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIAV(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FICGSTRate(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FICGST(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FISGSTRate(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FISGST(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIIGSTRate(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIIGST(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FINet(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FIBarcodes(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new FINarration(++colSeq, bfd_mainTab.address).colData);
        bfd_mainTab.bodyColsList.Add(new SMBCPrint(++colSeq, bfd_mainTab.address).colData);
        // Only one body grid is added. The BfdList.Count() > 0 check in Functionality succeeds
        // because of this line.
        configData.BfdList.Add(bfd_mainTab);

        #endregion


        // The returned object is the same one that was passed in, now holding the added tabs and
        // columns.
        return configData;
    }
    #endregion

    #region ScreenLevelFunctionality/Rounding/LFM
    /// <summary>
    /// Returns at most two entries: one for the header and one for the body. The list is empty when
    /// both HfdList and BfdList are empty.
    /// </summary>
    internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
    {
        List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();
        // The count check keeps the HfdList[0] access below from failing when no header tabs
        // exist.
        if (configData.HfdList.Count() > 0)
        {
            // When the header's IsHexClick value is true, the header gets no pending or ledger
            // rules at all.
            if (!configData._headerData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.IsHexClick.ToString()))
            {
                //=================== Pending Data ===================
                ScreenLevelFunctionalityData slfd = new ScreenLevelFunctionalityData(0);
                // The header rules use the address of the first header tab, not a fixed one. A
                // different tab order in HfdList changes the tab they are tied to.
                slfd.address = configData.HfdList[0].address;

                // The two pending entries differ only in their condition and type. A Balance of
                // zero records a Payment pending, and any other Balance records a PartialPayment
                // pending, so each saved bill matches exactly one of them.
                TransPendingsData tpd1 = new TransPendingsData(0);
                tpd1.PendingBranch = TalleTor.LandevelEnums.FCols.Branch.ToString();
                tpd1.PendingBase = TalleTor.LandevelEnums.FCols.Account.ToString();
                tpd1.Key = TalleTor.LandevelEnums.FCols.Balance.ToString();
                tpd1.Condition = FConditions.Zero.ToString();
                tpd1.ConditionValue = "0";
                tpd1.PendingValue = TalleTor.LandevelEnums.FCols.Balance.ToString();
                // The PendingType is stored as the enum's integer value, taken through
                // GetHashCode, rather than as its name.
                tpd1.PendingType = TalleTor.LandevelEnums.PendingType.Payment.GetHashCode();
                slfd._screenLevelPendingsList.Add(tpd1);

                TransPendingsData tpd2 = new TransPendingsData(0);
                tpd2.PendingBranch = TalleTor.LandevelEnums.FCols.Branch.ToString();
                tpd2.PendingBase = TalleTor.LandevelEnums.FCols.Account.ToString();
                tpd2.Key = TalleTor.LandevelEnums.FCols.Balance.ToString();
                tpd2.Condition = FConditions.NotZero.ToString();
                tpd2.ConditionValue = "0";
                tpd2.PendingValue = TalleTor.LandevelEnums.FCols.Balance.ToString();
                tpd2.PendingType = TalleTor.LandevelEnums.PendingType.PartialPayment.GetHashCode();
                slfd._screenLevelPendingsList.Add(tpd2);

                ////=================== Ledger Data ===================
                FTransLedgerData ftld = new FTransLedgerData(0);
                ftld.Key = TalleTor.LandevelEnums.FCols.BillValue.ToString();
                ftld.Date = TalleTor.LandevelEnums.FCols.Date.ToString();
                ftld.BranchId = TalleTor.LandevelEnums.FCols.Branch.ToString();
                ftld.AccountId = TalleTor.LandevelEnums.FCols.Account.ToString();
                ftld.ContraAccountId = TalleTor.LandevelEnums.FCols.ContraAccount.ToString();
                ftld.Debit = TalleTor.LandevelEnums.FCols.Debit.ToString();
                ftld.Credit = TalleTor.LandevelEnums.FCols.Credit.ToString();
                slfd._screenLevelLedgerList.Add(ftld);

                list.Add(slfd);
            }
        }
        // The body entry is added whenever a body grid exists, even when IsHexClick is true. In
        // that case it holds only the stock ledger entry.
        if (configData.BfdList.Count() > 0)
        {
            ScreenLevelFunctionalityData sld = new ScreenLevelFunctionalityData(0);
            // The address is fixed to FTabs._10 rather than read from BfdList, so it only lines up
            // with a grid that was given that address.
            sld.address = FTabs._10.ToString();


            //=================== Ledger Data ===================
            if (!configData._headerData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.IsHexClick.ToString()))
            {
                // Credits the row's Amount from the products grid against the contra account named
                // by SMColsNames.ContraAccId. The row narration comes from the same grid.
                FTransLedgerData sfld = new FTransLedgerData(0);
                sfld.Key = TalleTor.LandevelEnums.FCols.Amount.ToString();
                sfld.Date = TalleTor.LandevelEnums.FCols.Date.ToString();
                sfld.BranchId = TalleTor.LandevelEnums.FCols.Branch.ToString();
                sfld.AccountId = TalleTor.LandevelEnums.FCols.Account.ToString();
                sfld.ContraAccountId = SMColsNames.ContraAccId.ToString();
                sfld.Credit = TalleTor.LandevelEnums.FCols.Amount.ToString();
                sfld.CreditTabName = FTabs._10.ToString();
                sfld.Narration = TalleTor.LandevelEnums.FCols.Narration.ToString();
                sfld.NarrationTabName = FTabs._10.ToString();
                sld._screenLevelLedgerList.Add(sfld);
            }

            //==================== GST Ledger Data =============
            if (!configData._headerData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.IsHexClick.ToString()))
            {
                FTransLedgerData sgld = new FTransLedgerData(0);
                sgld.Key = TalleTor.LandevelEnums.FCols.CGST.ToString();
                sgld.Date = TalleTor.LandevelEnums.FCols.Date.ToString();
                sgld.BranchId = TalleTor.LandevelEnums.FCols.Branch.ToString();
                sgld.AccountId = TalleTor.LandevelEnums.FCols.Account.ToString();
                sgld.ContraAccountId = TalleTor.LandevelEnums.FCols.CGSTAccount.ToString();
                sgld.Credit = TalleTor.LandevelEnums.FCols.CGST.ToString();
                sgld.CreditTabName = FTabs._10.ToString();
                sgld.Narration = TalleTor.LandevelEnums.FCols.Narration.ToString();
                sgld.NarrationTabName = FTabs._10.ToString();
                sld._screenLevelLedgerList.Add(sgld);


                FTransLedgerData slgld = new FTransLedgerData(0);
                slgld.Key = TalleTor.LandevelEnums.FCols.SGST.ToString();
                slgld.Date = TalleTor.LandevelEnums.FCols.Date.ToString();
                slgld.BranchId = TalleTor.LandevelEnums.FCols.Branch.ToString();
                slgld.AccountId = TalleTor.LandevelEnums.FCols.Account.ToString();
                slgld.ContraAccountId = TalleTor.LandevelEnums.FCols.SGSTAccount.ToString();
                slgld.Credit = TalleTor.LandevelEnums.FCols.SGST.ToString();
                slgld.CreditTabName = FTabs._10.ToString();
                slgld.Narration = TalleTor.LandevelEnums.FCols.Narration.ToString();
                slgld.NarrationTabName = FTabs._10.ToString();
                sld._screenLevelLedgerList.Add(slgld);

                FTransLedgerData sigld = new FTransLedgerData(0);
                sigld.Key = TalleTor.LandevelEnums.FCols.IGST.ToString();
                sigld.Date = TalleTor.LandevelEnums.FCols.Date.ToString();
                sigld.BranchId = TalleTor.LandevelEnums.FCols.Branch.ToString();
                sigld.AccountId = TalleTor.LandevelEnums.FCols.Account.ToString();
                sigld.ContraAccountId = TalleTor.LandevelEnums.FCols.IGSTAccount.ToString();
                sigld.Credit = TalleTor.LandevelEnums.FCols.IGST.ToString();
                sigld.CreditTabName = FTabs._10.ToString();
                sigld.Narration = TalleTor.LandevelEnums.FCols.Narration.ToString();
                sigld.NarrationTabName = FTabs._10.ToString();
                sld._screenLevelLedgerList.Add(sigld);
            }

            // The stock ledger entry is added whatever IsHexClick holds. Its condition leaves out
            // transactions whose IsTransDNCN equals the integer value of PendingType.Debit,
            // compared as text.
            FTransStockLedgerData fsd = new FTransStockLedgerData(0);

            fsd.ConditionName = TalleTor.LandevelEnums.FCols.IsTransDNCN.ToString();
            fsd.Condition = FConditions.NotEqual.ToString();
            // The condition value is a string made from the enum's integer value, so it has to
            // match how IsTransDNCN is stored for the comparison to succeed.
            fsd.ConditionValue = TalleTor.LandevelEnums.PendingType.Debit.GetHashCode().ToString();

            #region SM_BarcodePolicy
            SMMenuHelper sHE = default(SMMenuHelper);
            // The barcode types depend on the menu data taken in the constructor. When the object
            // passed in is not a LandevelBaseTrans, that menu data is a freshly created default.
            fsd.TransBarcodeType = sHE.GetTransBarcodeTypes(_fmData);
            #endregion

            fsd.BinId = TalleTor.LandevelEnums.FCols.BinId.ToString();
            // Key and InputQty both name the RealandInputQty column, so the stock key and the
            // quantity posted are the same value.
            fsd.Key = TalleTor.LandevelEnums.FCols.RealandInputQty.ToString();
            // Barcodes and the input quantity are both read from the products grid "_10", the grid
            // that carries the FIBarcodes and quantity columns.
            fsd.BarcodeId = TalleTor.LandevelEnums.FCols.Barcodes.ToString();
            fsd.BarcodeIdTabName = FTabs._10.ToString();
            fsd.InputQty = TalleTor.LandevelEnums.FCols.RealandInputQty.ToString();

            fsd.InputQtyTabName = FTabs._10.ToString();
            sld._screenLevelStockLedgerList.Add(fsd);

            // The body entry goes after any header entry, so when both exist the header entry
            // comes first in the list.
            list.Add(sld);
        }
        // Callers get a new list on each call. Nothing is stored on this instance or written back
        // into configData.
        return list;
    }
    #endregion
}



}
