/*
 * Defines 102 named integer values. The first forty have explicit numbers and a Description label
 * each. The last sixty-two take implicit numbers and have no label, so code reading
 * DescriptionAttribute finds a label only on the first group.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values are grouped in numbered bands: 1 to 9 general, 20 to 34 CYRAREL, 41 to 45 DALDEFEN, 51 GSP, 61
    /// to 64 Jwl, 81 to 87 SM.
    /// </summary>
    public enum FOtherTabs
    {
        /// <summary>
        /// Payments is 1 rather than 0, and no member is 0, so a default-initialised value of this
        /// type matches no member.
        /// </summary>
        [Description("Payments")]
        Payments = 1,
        [Description("Charges Deductions")]
        ChargesDeductions = 2,
        [Description("Bills Adjustments")]
        BillsAdjustments = 3,
        [Description("Buy Back")]
        BuyBack = 4,
        [Description("Customer Creation")]
        CustomerCreation = 5,
        [Description("Customer Search")]
        CustomerSearch = 6,
        [Description("DALDEFEN Exchange")]
        DALDEFENExchange = 7,
        [Description("Party Creation")]
        PartyCreation = 8,
        [Description("Import Costs")]
        ImportCosts = 9,
        /// <summary>
        /// The CYRAREL band starts at 20, leaving 10 to 19 unused.
        /// </summary>
        [Description("CYRAREL Charges Deductions")]
        CYRARELChargesDeductions = 20,
        [Description("CYRAREL Payments")]
        CYRARELPayments = 21,
        /// <summary>
        /// The label reads CYRAREL while the member name starts with RGF, and the label drops
        /// Window, so matching a label against member names fails here, as it does for
        /// RGFPVAddProducts, RGFSIModifyRowWindow and RGFCV.
        /// </summary>
        [Description("CYRAREL PV Modify Row")]
        RGFPVModifyRowWindow = 22,
        [Description("CYRAREL PV Add Products")]
        RGFPVAddProducts = 23,
        [Description("CYRAREL SI Modify Row")]
        RGFSIModifyRowWindow = 24,
        [Description("CYRAREL Search Panel")]
        CYRARELSearchPanel = 25,
        [Description("CYRAREL Garments Add Products")]
        CYRARELGarmentsAddProducts = 26,
        [Description("CYRAREL Exchange")]
        CYRARELExchange = 27,
        [Description("CYRAREL Hold")]
        CYRARELHold = 28,
        [Description("CYRAREL UnHold")]
        CYRARELUnHold = 29,
        [Description("CYRAREL Sales Barcode")]
        CYRARELSalesBarcode = 30,
        [Description("CYRAREL CV")]
        RGFCV = 31,
        [Description("CYRAREL Adhoc Stock")]
        CYRARELAdhocStock = 32,
        /// <summary>
        /// 33 is skipped, so the CYRAREL band is not contiguous and a range check over it would also
        /// accept 33.
        /// </summary>
        [Description("CYRAREL Duplicate Barcode")]
        CYRARELDuplicateBarcode = 34,
        [Description("DALDEFEN Purchase Barcode")]
        DALDEFENPurchaseBarcode = 41,
        [Description("DALDEFEN Sales Barcode")]
        DALDEFENSalesBarcode = 42,
        [Description("DALDEFEN Sales Barcodes Composite")]
        DALDEFENSalesBarcodesComposite = 43,
        /// <summary>
        /// Here too the label says DALDEFEN while the member name starts with EHA.
        /// </summary>
        [Description("DALDEFEN PV Modify Row")]
        EHAPVModifyRow = 44,
        [Description("DALDEFEN SI Modify Row Window")]
        EHASIModifyRowWindow = 45,
        /// <summary>
        /// Bands are not sequential with each other; 46 to 50 and 52 to 60 have no member.
        /// </summary>
        [Description("GSP E-Waybill")]
        GSPEWaybill = 51,
        [Description("Jwl Stones Details")]
        JwlStonesDetails = 61,
        [Description("Jwl Old Gold")]
        JwlOldGold = 62,
        [Description("Jwl CV")]
        JwlCV = 63,
        [Description("Jwl Duplicate Barcode")]
        JwlDuplicateBarcode = 64,
        /// <summary>
        /// The SM band starts at 81; adding a member inside another band's range would mix two
        /// groups.
        /// </summary>
        [Description("SM Duplicate Barcode")]
        SMDuplicateBarcode = 81,
        [Description("SM Search Panel")]
        SMSearchPanel = 82,
        [Description("SM Exchange")]
        SMExchange = 83,
        [Description("SM CV")]
        SMCV = 84,
        [Description("SM Hold")]
        SMHold = 85,
        [Description("SM UnHold")]
        SMUnHold = 86,
        [Description("SM SplitableProduct")]
        SMSplitableProduct = 87,
        /// <summary>
        /// Exchange has no explicit value and continues from SMSplitableProduct, so it is 88 and
        /// each following member adds one; inserting a member anywhere below renumbers everything
        /// after it.
        /// </summary>
        Exchange,
        /// <summary>
        /// CYRARELDuplicateBarcodes is 89, outside the 20 to 34 CYRAREL band, so a range check over
        /// that band does not catch it.
        /// </summary>
        CYRARELDuplicateBarcodes,
        SearchPanel,
        UnHoldTransactionGetting,
        UnHoldTransaction,
        /// <summary>
        /// Stones_Details (93) and StonesDetails (116) are separate values, as are
        /// Customer_Creation (106) and CustomerCreation (5).
        /// </summary>
        Stones_Details,
        DuplicateBarcode,
        BillsAdjustment,
        SptblAndPortHoldingWeightGetting,
        SMCreditVoucher,
        ProductDaldefen,
        PV_AddProducts,
        /// <summary>
        /// PAYMENT (100), Payment (124) and PAYMENTS (125) are each their own value apart from
        /// Payments (1), so comparing names while ignoring case cannot tell PAYMENT from Payment.
        /// </summary>
        PAYMENT,
        OldGoldPurchaseSubWindow,
        OldGold,
        FScreenDesign,
        EWAYBILL,
        DALDEFENBarcodesWindow,
        Customer_Creation,
        CreditVoucher,
        Charges_Deductions,
        ChargeAndDe,
        CYRARELBarcodeAddProductWindow,
        CD,
        WithTax,
        ViewSupplierListForPORequest,
        TransPay,
        TabForPaymentSalesSummary,
        StonesDetails,
        SalesTab,
        SC,
        /// <summary>
        /// The three round-off members run 119, 120, 121 for UpTo9, UpTo5, UpTo10, so their numbers
        /// do not follow the suffixes.
        /// </summary>
        RequireRoundoffUpTo9,
        RequireRoundoffUpTo5,
        RequireRoundoffUpTo10,
        RM,
        PurchaseTab,
        Payment,
        PAYMENTS,
        JwlCreditVoucher,
        H2,
        H1,
        FTaxDetail,
        FStoneDetails,
        /// <summary>
        /// FOtherTab7 (131) comes before FOtherTab6 (132), so their numbers run opposite to their
        /// suffixes.
        /// </summary>
        FOtherTab7,
        FOtherTab6,
        ExchangeSummary,
        EmailService,
        DALDEFENModifySalesBarcode,
        DALDEFENModifyPurchaseBarcode,
        CustomerCreationSummary,
        CreditReceipt,
        ChargesDeductionsSummary,
        CS,
        CHARGESDEDUCTIONS,
        CC,
        BuyBackSummary,
        BILLSADJUSTMENT,
        BAH,
        BA,
        B1,
        AdhockStockWin,
        /// <summary>
        /// TransBarcodeDesign is the last member at 149; appending after it gives 150 and leaves
        /// every earlier number unchanged.
        /// </summary>
        TransBarcodeDesign
    }
}
