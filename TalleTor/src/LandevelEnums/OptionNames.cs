/*
 * Defines the application's option switches as one enum and files each member under a category
 * through the text of its Description attribute. The categories are General, Purchase, Sales,
 * Retail, Others, Auto, Hotel, Super Market, Education Management and Jewellery. No member has an
 * explicit value, so each one takes its position in the list, counting from 0, and its number
 * depends on the order of declaration. The Description text names the group, not the member, and
 * many members share the same text. Mapping a description back to a member therefore can't give
 * one answer; only the member name identifies an option.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// There are 185 members, numbered 0 to 184. Adding a member anywhere but at the end, or
    /// removing or moving one, shifts the value of every member after it. Any code that keeps these
    /// values as integers, such as saved settings, would then read a different option for the same
    /// number. Appending after the last member leaves all existing values unchanged.
    /// </summary>
    public enum OptionNames
    {
        /// <summary>
        /// General options use values 0 to 64, 65 members in all. CalculateProductGroupWiseTaxes is
        /// 0, EnableRMA is 1, and EnableGhanaTaxCalculations, the 65th member, is 64.
        /// </summary>
        [Description("General")]
        CalculateProductGroupWiseTaxes,
        [Description("General")]
        EnableRMA,
        [Description("General")]
        EnableBranchWiseFinancialAccounts,
        [Description("General")]
        RequiredCurrencyCalculations,
        [Description("General")]
        EnableIntegratedInventory,
        [Description("General")]
        DisableTransitBinFunctionality,
        [Description("General")]
        GetProductsOnDemand,
        [Description("General")]
        EnableScrapFunctionalityInProduction,
        [Description("General")]
        EnableTransactionLevelProductAttributes,
        [Description("General")]
        EnableSchemes,
        [Description("General")]
        EnablePartyWiseCurrencies,
        [Description("General")]
        EnableAdvancePrintingInReports,
        [Description("General")]
        EnableMasterAlias,
        [Description("General")]
        EnableSM,
        [Description("General")]
        ValidateTransactionSavingForAccountingPeriod,
        [Description("General")]
        DoNotCreateProductMasterWithoutRatesAndTaxes,
        [Description("General")]
        DoNotAllowDuplicateBarcode,
        [Description("General")]
        EnableAutoSalesBillsAdjustment,
        [Description("General")]
        EnableAutoPurchaseBillsAdjustment,
        [Description("General")]
        GenerateContinuesVoucherNoForSameVoucherSeries,
        [Description("General")]
        FetchColorIdInStockTransfer,
        [Description("General")]
        CopyMRPToSRate,
        [Description("General")]
        DoNotCopyPRateFromRate,
        [Description("General")]
        EnableRatioWiseCalculations,
        [Description("General")]
        EnablePartyWiseBillDiscounts,
        [Description("General")]
        EnableReorderLevelWarnings,
        [Description("General")]
        AdvMasterFiltering,
        [Description("General")]
        ValidateTransactionSaveandEditforDaysLock,
        [Description("General")]
        DoNotPostInterBranch,
        [Description("General")]
        DoNotAllowDuplicateRefBillNoForSamePartyInFinance,
        [Description("General")]
        OTPWhileDeleting,
        [Description("General")]
        OTPWhileEditing,
        [Description("General")]
        EnableGarments,
        /// <summary>
        /// EnableFootwear (33) is a different member from EnableFootwearModule (137) in the Retail
        /// group. The shared wording doesn't tie their values together, and each is set separately.
        /// </summary>
        [Description("General")]
        EnableFootwear,
        [Description("General")]
        RemoveBRSDetailsOnEdit,
        [Description("General")]
        SetServerDateAsDate,
        [Description("General")]
        EnableProductGroupBasedProductFiltering,
        [Description("General")]
        EnableCopyVNoBasedOnAvailableStock,
        [Description("General")]
        EnableCompanyWiseStockValuation,
        [Description("General")]
        EnablePartyWiseExecutives,
        [Description("General")]
        CalculateSellingPriceByCostPriceInSM,
        [Description("General")]
        EnableDeleteAuthenticationInSM,
        [Description("General")]
        EnableBillDiscRateAuthenticationInSM,
        [Description("General")]
        EnableItemWiseRateInSM,
        [Description("General")]
        EnableShiftSystem,
        [Description("General")]
        EnablePoleDisplay,
        [Description("General")]
        ShowAccountBalancesInFinanceModule,
        [Description("General")]
        ShowQtyPopupForRMA,
        [Description("General")]
        DoNotAllowExpiryStockForSales,
        [Description("General")]
        DisableGSTName,
        [Description("General")]
        EnableAutoGenerationOfProductCode,
        [Description("General")]
        EnableRackWiseInventory,
        [Description("General")]
        EnableWarningsForBackDatedEntries,
        [Description("General")]
        ValidateAccountingPeriodForReports,
        [Description("General")]
        DisableQtyModificationForF3Button,
        [Description("General")]
        DisableRateModificationForF8Button,
        [Description("General")]
        EnableProductWiseSchemes,
        [Description("General")]
        EnableECommerce,
        [Description("General")]
        EnableLoansAndAdvances,
        [Description("General")]
        ShowNegativeBalancesInBS,
        [Description("General")]
        EnableDMS,
        [Description("General")]
        EnableTCS,
        [Description("General")]
        EnableAuthorization,
        [Description("General")]
        EnableWSP,
        [Description("General")]
        EnableGhanaTaxCalculations,

        /// <summary>
        /// Purchase options run from 65 (InclusiveInPurchase) to 80
        /// (EnableReversleOfPOTransitBinStockPostingInPV), sixteen members. Many of them mirror a
        /// Sales member with a different suffix, such as InclusiveInPurchase and InclusiveInSales.
        /// These are separate values, so setting one has no effect on the enum value of the other.
        /// </summary>
        [Description("Purchase")]
        InclusiveInPurchase,
        [Description("Purchase")]
        EnablePartyWisePriceListInPurchase,
        [Description("Purchase")]
        EnablePartyWiseExecutivesInPurchase,
        [Description("Purchase")]
        EnableProductWisePurchaseAccounts,
        [Description("Purchase")]
        EnableCreditLimitWarningsInPurchase,
        [Description("Purchase")]
        DoNotSaveTransactionIfCreditLimitExceededInPurchase,
        [Description("Purchase")]
        CalculateRowWiseBillDiscRateInPurchase,
        [Description("Purchase")]
        ShowOnlySuppliersInPurchase,
        [Description("Purchase")]
        DoNotAllowDuplicateRefBillNoForSamePartyInPurchase,
        [Description("Purchase")]
        ShowLastFivePurchaseRatesForProducts,
        /// <summary>
        /// AddProductsToBodyByScanInPurchase is 75, and its Sales counterpart is
        /// AddProductsToBodyByScan at 94, with no InSales suffix. Code that builds a member name by
        /// adding a group suffix would not find the Sales one.
        /// </summary>
        [Description("Purchase")]
        AddProductsToBodyByScanInPurchase,
        [Description("Purchase")]
        DoNotAllowDuplicateProductInPurchase,
        [Description("Purchase")]
        AdditionalMarginCalculationPerSalesRate,
        [Description("Purchase")]
        EnableVATCalculationOnSTInPurchase,
        [Description("Purchase")]
        EnablePartyWiseTaxClassesInPurchase,
        [Description("Purchase")]
        EnableReversleOfPOTransitBinStockPostingInPV,

        /// <summary>
        /// Sales options take 81 (InclusiveInSales) through 130
        /// (DonotPromptSaveMessageWhilePrintingInSales), fifty members. This is the largest group
        /// after General, so an insertion here renumbers all Retail, Others, Auto, Hotel, Super
        /// Market, Education Management and Jewellery options.
        /// </summary>
        [Description("Sales")]
        InclusiveInSales,
        [Description("Sales")]
        EnablePartyWisePriceListInSales,
        [Description("Sales")]
        EnablePartyWiseExecutivesInSales,
        [Description("Sales")]
        EnableProductWiseSalesAccounts,
        [Description("Sales")]
        EnablePartyWiseAgentsInSales,
        [Description("Sales")]
        EnablePartyWiseTransportersInSales,
        /// <summary>
        /// DoNotAllowNegativeStock (87) and EnableNegativeStockWarnings (88) are two independent
        /// members. The enum itself sets no rule about using them together.
        /// </summary>
        [Description("Sales")]
        DoNotAllowNegativeStock,
        [Description("Sales")]
        EnableNegativeStockWarnings,
        [Description("Sales")]
        EnableCreditLimitWarningsInSales,
        [Description("Sales")]
        DoNotSaveTransactionIfCreditLimitExceededInSales,
        [Description("Sales")]
        DonotPromptWhilePrintingInSales,
        [Description("Sales")]
        CalculateRowWiseBillDiscRateInSales,
        [Description("Sales")]
        ShowOnlyCustomersInSales,
        [Description("Sales")]
        AddProductsToBodyByScan,
        [Description("Sales")]
        EnableDiscStructureInSales,
        [Description("Sales")]
        EnableComboDiscStructureInSales,
        [Description("Sales")]
        EnablePartyWiseDiscStructuresInSales,
        [Description("Sales")]
        DoNotAllowExcessLimitForSalesAccountInSales,
        [Description("Sales")]
        DoNotAllowIfRateGreaterThanMaxRate,
        [Description("Sales")]
        DoNotAllowIfRateSmallerThanMinRate,
        [Description("Sales")]
        DoNotAllowIfRateGreaterThanMRP,
        [Description("Sales")]
        EnableBarcodeWiseRates,
        [Description("Sales")]
        DoNotAllowDuplicateRefBillNoForSamePartyInSales,
        [Description("Sales")]
        CopyProductNameToLineInfoInSales,
        [Description("Sales")]
        CalculateRateOnBaseQtyInSales,
        [Description("Sales")]
        EnableCreditDaysLocking,
        [Description("Sales")]
        DoNotAllowDuplicateProductInSales,
        [Description("Sales")]
        DoNotAppendQtyWhileScanning,
        [Description("Sales")]
        EnableRowWiseMultipleBarcodes,
        [Description("Sales")]
        ShowLastFiveSalesRatesPartyWiseForProducts,
        [Description("Sales")]
        CopySalesRateToSalesRateIncc,
        [Description("Sales")]
        EnableFocusOnQtyWhileBarcodeScanning,
        [Description("Sales")]
        AllowSchemesAndIncentives,
        [Description("Sales")]
        FillProductWeightAsQtyOnBarcodeScanning,
        [Description("Sales")]
        ReserveStockInProformaSales,
        [Description("Sales")]
        AdjustSalesOrderValue,
        [Description("Sales")]
        EnableCustomerWiseStores,
        [Description("Sales")]
        EnableVATCalculationOnSTInSales,
        [Description("Sales")]
        EnableRowWiseSingleBarcode,
        [Description("Sales")]
        GenerateOTPForSaleRateChange,
        [Description("Sales")]
        EnablePartyWiseTaxClassesInSales,
        [Description("Sales")]
        EnablePriceListWiseProducts,
        [Description("Sales")]
        EnableDiscountMarginPercentage,
        [Description("Sales")]
        EnableCreditDaysWarningsInSales,
        [Description("Sales")]
        DoNotSaveTransactionIfCreditDaysExceededInSales,
        [Description("Sales")]
        DoNotAllowDuplicateCopyVNo,
        [Description("Sales")]
        FetchCustomerNameByMobileNo,
        [Description("Sales")]
        EnablePartyWiseProducts,
        [Description("Sales")]
        DoNotGetPartyBalance,
        [Description("Sales")]
        DonotPromptSaveMessageWhilePrintingInSales,

        /// <summary>
        /// Retail options span 131 (DonotPromptWhilePrintingInRetail) to 146
        /// (EnableUnHoldingInPos), sixteen members.
        /// </summary>
        [Description("Retail")]
        DonotPromptWhilePrintingInRetail,
        [Description("Retail")]
        DonotAllowCreditBillsInRetail,
        [Description("Retail")]
        EnablePriceListWiseRatesInRetail,
        [Description("Retail")]
        EnableSalesRateRoundoffTo5And9InRetail,
        [Description("Retail")]
        EnableMarkDownMarginCalculation,
        [Description("Retail")]
        EnableUniqueBarcode,
        [Description("Retail")]
        EnableFootwearModule,
        /// <summary>
        /// EnableLoyalityPoints is 138 in Retail. EnableLoyalityPointsInHotelManagement in the
        /// Hotel group is 162, a separate member.
        /// </summary>
        [Description("Retail")]
        EnableLoyalityPoints,
        [Description("Retail")]
        EnableAutoGenerationLoyalityCardNo,
        [Description("Retail")]
        AllowNegativeStockBarcodes,
        [Description("Retail")]
        EnableBarcodeImage,
        [Description("Retail")]
        EnableSMSSendingInPOS,
        [Description("Retail")]
        ShowTenderWindowAfterSave,
        [Description("Retail")]
        EnableDiscStructures,
        [Description("Retail")]
        EnableMultiBranchExchange,
        [Description("Retail")]
        EnableUnHoldingInPos,

        /// <summary>
        /// Others holds just two members, at 147 and 148.
        /// </summary>
        [Description("Others")]
        DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail,
        [Description("Others")]
        DonotSaveIfQtyExeceededInJobWorkExecutions,
        
       /// <summary>
       /// Auto options run from 149 (EnableAutoJobcardNumber) to 161 (EnableMaxDiscinJI), thirteen
       /// members.
       /// </summary>
       [Description("Auto")]
       EnableAutoJobcardNumber,
        [Description("Auto")]
        ConsiderVoucherSeriesConfigForAutoJobcardNo,
        [Description("Auto")]
        EnableQualityCheck,
        [Description("Auto")]
        EnableAccidentalWorkflowInService,
        [Description("Auto")]
        EnableShowroomToServiceIntegration,
        [Description("Auto")]
        DonotShowNonInventoryProductsInProductsTab,
        [Description("Auto")]
        HideLabourTabInJobcardInvoices,
        [Description("Auto")]
        EnableRefundFunctionalityInJobcardInvoice,
        [Description("Auto")]
        EnableProductWiseLCFunctionalityInJI,
        [Description("Auto")]
        CloseJobCardOnProforma,
        [Description("Auto")]
        AllowMultipleProformaInvoices,
        [Description("Auto")]
        EnableVehicleModelWisePriceList,
        [Description("Auto")]
        EnableMaxDiscinJI,

        /// <summary>
        /// Hotel options cover 162 (EnableLoyalityPointsInHotelManagement) to 175
        /// (EnableDerivedScreensInHotelTouch), fourteen members. InclusiveInHotel at 171 is the
        /// third Inclusive switch, next to InclusiveInPurchase (65) and InclusiveInSales (81).
        /// </summary>
        [Description("Hotel")]
        EnableLoyalityPointsInHotelManagement,
        [Description("Hotel")]
        EnableAutoReductionOfBOM,
        [Description("Hotel")]
        DoNotShowRawMaterialInFandB,
        [Description("Hotel")]
        EnableRoomStatusVisibilityByRoomType,
        [Description("Hotel")]
        DoNotShowSavePromptWhenPrinting,
        [Description("Hotel")]
        DisplayUserRoleWiseTables,
        [Description("Hotel")]
        DoNotAllowKOTAfterKOTBilling,
        [Description("Hotel")]
        CombineKOTBills,
        [Description("Hotel")]
        DoNotConsiderDiscountForGST,
        [Description("Hotel")]
        InclusiveInHotel,
        [Description("Hotel")]
        ConsiderTimeSystemForReports,
        [Description("Hotel")]
        EnableMultiCurrencyPayments,
        [Description("Hotel")]
        DoNotSaveTransactionIfCreditLimitExceededInHotel,
        [Description("Hotel")]
        EnableDerivedScreensInHotelTouch,

        /// <summary>
        /// Super Market options take 176 to 182, seven members. The category text contains a space,
        /// so any comparison against the description must use "Super Market" exactly.
        /// </summary>
        [Description("Super Market")]
        ShowQtyPopupOnScanningInOpeningStock,
        [Description("Super Market")]
        RequiredAuthenticationWhileRateChanging,
        [Description("Super Market")]
        AllowBarcodesInAccountingSales,
        [Description("Super Market")]
        UpdateItemPriceInPurchaseForStaticBarcode,
        [Description("Super Market")]
        PartyWisePriceListBasedDiscRate,
        [Description("Super Market")]
        EnableKeyboardInSM,
        [Description("Super Market")]
        ValidateSaleRateWithMRP,

        /// <summary>
        /// Education Management has a single member, valued 183.
        /// </summary>
        [Description("Education Management")]
        DoLedgerPostingInFeeCollection,

        /// <summary>
        /// Jewellery has a single member. At 184 it is the last value in the enum, so new options
        /// appended after it keep every earlier value in place.
        /// </summary>
        [Description("Jewellery")]
        CalculateWastageOnQtyForBatchBarcode,
    }
}
