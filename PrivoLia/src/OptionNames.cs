/*
 * Enumerates the application's configurable options, giving each one a fixed integer value and a
 * DescriptionAttribute whose text names the module group it belongs to rather than describing the
 * option. Values run from 0 to 182 with no gap and no repeat. Each group occupies one unbroken
 * run: General 0–62, Purchase 63–79, Sales 80–128, Retail 129–144, Others 145–146, Auto 147–159,
 * Hotel 160–173, Super Market 174–180, Education Management 181 and Jewellery 182. A member's
 * group can be read back through reflection on that attribute.
 */
namespace PrivoLia
{
    /// <summary>
    /// Every member carries an explicit value, so reordering lines leaves each option's number
    /// unchanged. Editing a value changes the number that option maps to wherever the integer is
    /// stored or compared. The type has no [Flags] attribute and its values are ordinals, not bits:
    /// EnableRowWiseMultipleBarcodes (108) OR EnableRowWiseSingleBarcode (118) gives 126, which is
    /// FetchCustomerNameByMobileNo. A new option takes the next free number, 183, so no existing
    /// value shifts. Reusing a number would make two names alias one value, which C# accepts
    /// without a warning.
    /// </summary>
    public enum OptionNames
    {
        /// <summary>
        /// The General group holds the first 63 members, values 0 through 62, all tagged with the
        /// same "General" text. CalculateProductGroupWiseTaxes has the value 0, so
        /// default(OptionNames), a zero-initialised field of this type and a cast of the integer 0
        /// all name this option and not an empty one.
        /// </summary>
        [global::System.ComponentModel.Description("General")]
        CalculateProductGroupWiseTaxes = 0,
        [global::System.ComponentModel.Description("General")]
        EnableRMA = 1,
        [global::System.ComponentModel.Description("General")]
        EnableBranchWiseFinancialAccounts = 2,
        [global::System.ComponentModel.Description("General")]
        RequiredCurrencyCalculations = 3,
        [global::System.ComponentModel.Description("General")]
        EnableIntegratedInventory = 4,
        [global::System.ComponentModel.Description("General")]
        DisableTransitBinFunctionality = 5,
        [global::System.ComponentModel.Description("General")]
        GetProductsOnDemand = 6,
        [global::System.ComponentModel.Description("General")]
        EnableScrapFunctionalityInProduction = 7,
        [global::System.ComponentModel.Description("General")]
        EnableTransactionLevelProductAttributes = 8,
        [global::System.ComponentModel.Description("General")]
        EnableSchemes = 9,
        [global::System.ComponentModel.Description("General")]
        EnablePartyWiseCurrencies = 10,
        [global::System.ComponentModel.Description("General")]
        EnableAdvancePrintingInReports = 11,
        [global::System.ComponentModel.Description("General")]
        EnableMasterAlias = 12,
        [global::System.ComponentModel.Description("General")]
        EnableSM = 13,
        [global::System.ComponentModel.Description("General")]
        ValidateTransactionSavingForAccountingPeriod = 14,
        [global::System.ComponentModel.Description("General")]
        DoNotCreateProductMasterWithoutRatesAndTaxes = 15,
        [global::System.ComponentModel.Description("General")]
        DoNotAllowDuplicateBarcode = 16,
        [global::System.ComponentModel.Description("General")]
        EnableAutoSalesBillsAdjustment = 17,
        [global::System.ComponentModel.Description("General")]
        EnableAutoPurchaseBillsAdjustment = 18,
        [global::System.ComponentModel.Description("General")]
        EnableMobileNoValidation = 19,
        [global::System.ComponentModel.Description("General")]
        GenerateContinuesVoucherNoForSameVoucherSeries = 20,
        [global::System.ComponentModel.Description("General")]
        FetchColorIdInStockTransfer = 21,
        [global::System.ComponentModel.Description("General")]
        PrintBarcodeFromFile = 22,
        [global::System.ComponentModel.Description("General")]
        SendSMSFromFile = 23,
        [global::System.ComponentModel.Description("General")]
        CopyMRPToSRate = 24,
        [global::System.ComponentModel.Description("General")]
        DoNotCopyPRateFromRate = 25,
        [global::System.ComponentModel.Description("General")]
        EnableRatioWiseCalculations = 26,
        [global::System.ComponentModel.Description("General")]
        EnablePartyWiseBillDiscounts = 27,
        [global::System.ComponentModel.Description("General")]
        EnableReorderLevelWarnings = 28,
        [global::System.ComponentModel.Description("General")]
        AdvMasterFiltering = 29,
        [global::System.ComponentModel.Description("General")]
        ValidateTransactionSaveandEditforDaysLock = 30,
        [global::System.ComponentModel.Description("General")]
        DoNotPostInterBranch = 31,
        /// <summary>
        /// This is the General member of three similarly named duplicate reference bill number
        /// checks. The Purchase one is 72 and the Sales one is 102, each a separate value in its
        /// own group, and nothing in the enum ties one to the others.
        /// </summary>
        [global::System.ComponentModel.Description("General")]
        DoNotAllowDuplicateRefBillNoForSamePartyInFinance = 32,
        [global::System.ComponentModel.Description("General")]
        OTPWhileDeleting = 33,
        [global::System.ComponentModel.Description("General")]
        OTPWhileEditing = 34,
        [global::System.ComponentModel.Description("General")]
        EnableGarments = 35,
        [global::System.ComponentModel.Description("General")]
        EnableFootwear = 36,
        [global::System.ComponentModel.Description("General")]
        RemoveBRSDetailsOnEdit = 37,
        [global::System.ComponentModel.Description("General")]
        SetServerDateAsDate = 38,
        [global::System.ComponentModel.Description("General")]
        EnableProductGroupBasedProductFiltering = 39,
        [global::System.ComponentModel.Description("General")]
        EnableCopyVNoBasedOnAvailableStock = 40,
        [global::System.ComponentModel.Description("General")]
        EnableCompanyWiseStockValuation = 41,
        [global::System.ComponentModel.Description("General")]
        EnablePartyWiseExecutives = 42,
        [global::System.ComponentModel.Description("General")]
        CalculateSellingPriceByCostPriceInSM = 43,
        [global::System.ComponentModel.Description("General")]
        EnableDeleteAuthenticationInSM = 44,
        [global::System.ComponentModel.Description("General")]
        EnableBillDiscRateAuthenticationInSM = 45,
        [global::System.ComponentModel.Description("General")]
        EnableItemWiseRateInSM = 46,
        [global::System.ComponentModel.Description("General")]
        EnableShiftSystem = 47,
        [global::System.ComponentModel.Description("General")]
        EnablePoleDisplay = 48,
        [global::System.ComponentModel.Description("General")]
        ShowAccountBalancesInFinanceModule = 49,
        [global::System.ComponentModel.Description("General")]
        ShowQtyPopupForRMA = 50,
        [global::System.ComponentModel.Description("General")]
        DoNotAllowExpiryStockForSales = 51,
        [global::System.ComponentModel.Description("General")]
        DisableGSTName = 52,
        [global::System.ComponentModel.Description("General")]
        EnableAutoGenerationOfProductCode = 53,
        [global::System.ComponentModel.Description("General")]
        EnableRackWiseInventory = 54,
        [global::System.ComponentModel.Description("General")]
        EnableWarningsForBackDatedEntries = 55,
        [global::System.ComponentModel.Description("General")]
        ValidateAccountingPeriodForReports = 56,
        [global::System.ComponentModel.Description("General")]
        DisableQtyModificationForF3Button = 57,
        [global::System.ComponentModel.Description("General")]
        DisableRateModificationForF8Button = 58,
        [global::System.ComponentModel.Description("General")]
        EnableProductWiseSchemes = 59,
        [global::System.ComponentModel.Description("General")]
        EnableECommerce = 60,
        [global::System.ComponentModel.Description("General")]
        EnableLoansAndAdvances = 61,
        /// <summary>
        /// Last General member, closing that range at 62, while Purchase begins at 63. A General
        /// option added later has to take 183 to avoid renumbering every following member, which
        /// means General is then no longer one unbroken run.
        /// </summary>
        [global::System.ComponentModel.Description("General")]
        ShowNegativeBalancesInBS = 62,

        /// <summary>
        /// Purchase group, values 63 through 79, 17 members. InclusiveInPurchase (63) has
        /// same-pattern counterparts InclusiveInSales (80) and InclusiveInHotel (169), each a
        /// distinct value in its own group.
        /// </summary>
        [global::System.ComponentModel.Description("Purchase")]
        InclusiveInPurchase = 63,
        [global::System.ComponentModel.Description("Purchase")]
        EnablePartyWisePriceListInPurchase = 64,
        [global::System.ComponentModel.Description("Purchase")]
        EnablePartyWiseExecutivesInPurchase = 65,
        [global::System.ComponentModel.Description("Purchase")]
        EnableProductWisePurchaseAccounts = 66,
        /// <summary>
        /// Credit-limit members come as a warning member and a not-save member: 67 and 68 here and
        /// 88 and 89 in Sales. Hotel has only the not-save form, 172. The enum does not require
        /// that either member of a pair be present with the other.
        /// </summary>
        [global::System.ComponentModel.Description("Purchase")]
        EnableCreditLimitWarningsInPurchase = 67,
        [global::System.ComponentModel.Description("Purchase")]
        DoNotSaveTransactionIfCreditLimitExceededInPurchase = 68,
        /// <summary>
        /// The same name pattern recurs as 90 in Sales and 129 in Retail, while Hotel uses the
        /// differently worded DoNotShowSavePromptWhenPrinting (164). A search for the shared name
        /// finds only the first three.
        /// </summary>
        [global::System.ComponentModel.Description("Purchase")]
        DonotPromptWhilePrintingInPurchase = 69,
        [global::System.ComponentModel.Description("Purchase")]
        CalculateRowWiseBillDiscRateInPurchase = 70,
        [global::System.ComponentModel.Description("Purchase")]
        ShowOnlySuppliersInPurchase = 71,
        [global::System.ComponentModel.Description("Purchase")]
        DoNotAllowDuplicateRefBillNoForSamePartyInPurchase = 72,
        [global::System.ComponentModel.Description("Purchase")]
        ShowLastFivePurchaseRatesForProducts = 73,
        /// <summary>
        /// Its Sales counterpart is AddProductsToBodyByScan (93), whose name has no module suffix;
        /// only its value inside the Sales range shows its group.
        /// </summary>
        [global::System.ComponentModel.Description("Purchase")]
        AddProductsToBodyByScanInPurchase = 74,
        [global::System.ComponentModel.Description("Purchase")]
        DoNotAllowDuplicateProductInPurchase = 75,
        [global::System.ComponentModel.Description("Purchase")]
        AdditionalMarginCalculationPerSalesRate = 76,
        [global::System.ComponentModel.Description("Purchase")]
        EnableVATCalculationOnSTInPurchase = 77,
        [global::System.ComponentModel.Description("Purchase")]
        EnablePartyWiseTaxClassesInPurchase = 78,
        [global::System.ComponentModel.Description("Purchase")]
        EnableReversleOfPOTransitBinStockPostingInPV = 79,

        /// <summary>
        /// Sales is the largest group after General, 49 members with values 80 through 128.
        /// </summary>
        [global::System.ComponentModel.Description("Sales")]
        InclusiveInSales = 80,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWisePriceListInSales = 81,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseExecutivesInSales = 82,
        [global::System.ComponentModel.Description("Sales")]
        EnableProductWiseSalesAccounts = 83,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseAgentsInSales = 84,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseTransportersInSales = 85,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowNegativeStock = 86,
        [global::System.ComponentModel.Description("Sales")]
        EnableNegativeStockWarnings = 87,
        [global::System.ComponentModel.Description("Sales")]
        EnableCreditLimitWarningsInSales = 88,
        [global::System.ComponentModel.Description("Sales")]
        DoNotSaveTransactionIfCreditLimitExceededInSales = 89,
        [global::System.ComponentModel.Description("Sales")]
        DonotPromptWhilePrintingInSales = 90,
        [global::System.ComponentModel.Description("Sales")]
        CalculateRowWiseBillDiscRateInSales = 91,
        [global::System.ComponentModel.Description("Sales")]
        ShowOnlyCustomersInSales = 92,
        [global::System.ComponentModel.Description("Sales")]
        AddProductsToBodyByScan = 93,
        [global::System.ComponentModel.Description("Sales")]
        EnableDiscStructureInSales = 94,
        [global::System.ComponentModel.Description("Sales")]
        EnableComboDiscStructureInSales = 95,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseDiscStructuresInSales = 96,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowExcessLimitForSalesAccountInSales = 97,
        /// <summary>
        /// Three adjacent rate-limit members, 98, 99 and 100. The Super Market group has
        /// ValidateSaleRateWithMRP at 180 as a separate value.
        /// </summary>
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowIfRateGreaterThanMaxRate = 98,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowIfRateSmallerThanMinRate = 99,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowIfRateGreaterThanMRP = 100,
        [global::System.ComponentModel.Description("Sales")]
        EnableBarcodeWiseRates = 101,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowDuplicateRefBillNoForSamePartyInSales = 102,
        [global::System.ComponentModel.Description("Sales")]
        CopyProductNameToLineInfoInSales = 103,
        [global::System.ComponentModel.Description("Sales")]
        CalculateRateOnBaseQtyInSales = 104,
        [global::System.ComponentModel.Description("Sales")]
        EnableCreditDaysLocking = 105,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowDuplicateProductInSales = 106,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAppendQtyWhileScanning = 107,
        /// <summary>
        /// EnableRowWiseMultipleBarcodes (108) and EnableRowWiseSingleBarcode (118) are separate
        /// values, and the enum does nothing to keep both from being switched on together.
        /// </summary>
        [global::System.ComponentModel.Description("Sales")]
        EnableRowWiseMultipleBarcodes = 108,
        [global::System.ComponentModel.Description("Sales")]
        ShowLastFiveSalesRatesPartyWiseForProducts = 109,
        [global::System.ComponentModel.Description("Sales")]
        CopySalesRateToSalesRateIncc = 110,
        [global::System.ComponentModel.Description("Sales")]
        EnableFocusOnQtyWhileBarcodeScanning = 111,
        [global::System.ComponentModel.Description("Sales")]
        AllowSchemesAndIncentives = 112,
        [global::System.ComponentModel.Description("Sales")]
        FillProductWeightAsQtyOnBarcodeScanning = 113,
        [global::System.ComponentModel.Description("Sales")]
        ReserveStockInProformaSales = 114,
        [global::System.ComponentModel.Description("Sales")]
        AdjustSalesOrderValue = 115,
        [global::System.ComponentModel.Description("Sales")]
        EnableCustomerWiseStores = 116,
        [global::System.ComponentModel.Description("Sales")]
        EnableVATCalculationOnSTInSales = 117,
        [global::System.ComponentModel.Description("Sales")]
        EnableRowWiseSingleBarcode = 118,
        [global::System.ComponentModel.Description("Sales")]
        GenerateOTPForSaleRateChange = 119,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseTaxClassesInSales = 120,
        [global::System.ComponentModel.Description("Sales")]
        EnablePriceListWiseProducts = 121,
        [global::System.ComponentModel.Description("Sales")]
        EnableDiscountMarginPercentage = 122,
        [global::System.ComponentModel.Description("Sales")]
        EnableCreditDaysWarningsInSales = 123,
        [global::System.ComponentModel.Description("Sales")]
        DoNotSaveTransactionIfCreditDaysExceededInSales = 124,
        [global::System.ComponentModel.Description("Sales")]
        DoNotAllowDuplicateCopyVNo = 125,
        [global::System.ComponentModel.Description("Sales")]
        FetchCustomerNameByMobileNo = 126,
        [global::System.ComponentModel.Description("Sales")]
        EnablePartyWiseProducts = 127,
        [global::System.ComponentModel.Description("Sales")]
        DoNotGetPartyBalance = 128,

        /// <summary>
        /// Retail group, values 129 through 144, 16 members.
        /// </summary>
        [global::System.ComponentModel.Description("Retail")]
        DonotPromptWhilePrintingInRetail = 129,
        [global::System.ComponentModel.Description("Retail")]
        DonotAllowCreditBillsInRetail = 130,
        [global::System.ComponentModel.Description("Retail")]
        EnablePriceListWiseRatesInRetail = 131,
        [global::System.ComponentModel.Description("Retail")]
        EnableSalesRateRoundoffTo5And9InRetail = 132,
        [global::System.ComponentModel.Description("Retail")]
        EnableMarkDownMarginCalculation = 133,
        [global::System.ComponentModel.Description("Retail")]
        EnableUniqueBarcode = 134,
        /// <summary>
        /// EnableFootwearModule (135, Retail) and EnableFootwear (36, General) are distinct members
        /// with distinct values; the enum gives no link between them.
        /// </summary>
        [global::System.ComponentModel.Description("Retail")]
        EnableFootwearModule = 135,
        /// <summary>
        /// Loyality-point options appear here as 136 and 137 and again in Hotel as 160, each its
        /// own value. Lookups by name, such as Enum.Parse, must use the names exactly as written.
        /// </summary>
        [global::System.ComponentModel.Description("Retail")]
        EnableLoyalityPoints = 136,
        [global::System.ComponentModel.Description("Retail")]
        EnableAutoGenerationLoyalityCardNo = 137,
        [global::System.ComponentModel.Description("Retail")]
        AllowNegativeStockBarcodes = 138,
        [global::System.ComponentModel.Description("Retail")]
        EnableBarcodeImage = 139,
        [global::System.ComponentModel.Description("Retail")]
        EnableSMSSendingInPOS = 140,
        [global::System.ComponentModel.Description("Retail")]
        ShowTenderWindowAfterSave = 141,
        [global::System.ComponentModel.Description("Retail")]
        EnableDiscStructures = 142,
        [global::System.ComponentModel.Description("Retail")]
        EnableMultiBranchExchange = 143,
        [global::System.ComponentModel.Description("Retail")]
        EnableUnHoldingInPos = 144,

        /// <summary>
        /// Others has just two members, 145 and 146.
        /// DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail ends in Retail, but its
        /// attribute text is "Others". Grouping by the attribute therefore places it here and not
        /// with the Retail members 129–144.
        /// </summary>
        [global::System.ComponentModel.Description("Others")]
        DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail = 145,
        [global::System.ComponentModel.Description("Others")]
        DonotSaveIfQtyExeceededInJobWorkExecutions = 146,

        /// <summary>
        /// Auto group, values 147 through 159, 13 members, most of them naming job cards or JI.
        /// </summary>
        [global::System.ComponentModel.Description("Auto")]
        EnableAutoJobcardNumber = 147,
        [global::System.ComponentModel.Description("Auto")]
        ConsiderVoucherSeriesConfigForAutoJobcardNo = 148,
        [global::System.ComponentModel.Description("Auto")]
        EnableQualityCheck = 149,
        [global::System.ComponentModel.Description("Auto")]
        EnableAccidentalWorkflowInService = 150,
        [global::System.ComponentModel.Description("Auto")]
        EnableShowroomToServiceIntegration = 151,
        [global::System.ComponentModel.Description("Auto")]
        DonotShowNonInventoryProductsInProductsTab = 152,
        [global::System.ComponentModel.Description("Auto")]
        HideLabourTabInJobcardInvoices = 153,
        [global::System.ComponentModel.Description("Auto")]
        EnableRefundFunctionalityInJobcardInvoice = 154,
        [global::System.ComponentModel.Description("Auto")]
        EnableProductWiseLCFunctionalityInJI = 155,
        [global::System.ComponentModel.Description("Auto")]
        CloseJobCardOnProforma = 156,
        [global::System.ComponentModel.Description("Auto")]
        AllowMultipleProformaInvoices = 157,
        [global::System.ComponentModel.Description("Auto")]
        EnableVehicleModelWisePriceList = 158,
        [global::System.ComponentModel.Description("Auto")]
        EnableMaxDiscinJI = 159,

        /// <summary>
        /// Hotel group, values 160 through 173, 14 members.
        /// </summary>
        [global::System.ComponentModel.Description("Hotel")]
        EnableLoyalityPointsInHotelManagement = 160,
        [global::System.ComponentModel.Description("Hotel")]
        EnableAutoReductionOfBOM = 161,
        [global::System.ComponentModel.Description("Hotel")]
        DoNotShowRawMaterialInFandB = 162,
        [global::System.ComponentModel.Description("Hotel")]
        EnableRoomStatusVisibilityByRoomType = 163,
        [global::System.ComponentModel.Description("Hotel")]
        DoNotShowSavePromptWhenPrinting = 164,
        [global::System.ComponentModel.Description("Hotel")]
        DisplayUserRoleWiseTables = 165,
        [global::System.ComponentModel.Description("Hotel")]
        DoNotAllowKOTAfterKOTBilling = 166,
        [global::System.ComponentModel.Description("Hotel")]
        CombineKOTBills = 167,
        [global::System.ComponentModel.Description("Hotel")]
        DoNotConsiderDiscountForGST = 168,
        [global::System.ComponentModel.Description("Hotel")]
        InclusiveInHotel = 169,
        [global::System.ComponentModel.Description("Hotel")]
        ConsiderTimeSystemForReports = 170,
        [global::System.ComponentModel.Description("Hotel")]
        EnableMultiCurrencyPayments = 171,
        [global::System.ComponentModel.Description("Hotel")]
        DoNotSaveTransactionIfCreditLimitExceededInHotel = 172,
        [global::System.ComponentModel.Description("Hotel")]
        EnableDerivedScreensInHotelTouch = 173,

        /// <summary>
        /// The group text contains a space, so any code matching groups by their Description text
        /// has to compare against "Super Market" exactly. This group spans 174 through 180.
        /// </summary>
        [global::System.ComponentModel.Description("Super Market")]
        ShowQtyPopupOnScanningInOpeningStock = 174,
        [global::System.ComponentModel.Description("Super Market")]
        RequiredAuthenticationWhileRateChanging = 175,
        [global::System.ComponentModel.Description("Super Market")]
        AllowBarcodesInAccountingSales = 176,
        [global::System.ComponentModel.Description("Super Market")]
        UpdateItemPriceInPurchaseForStaticBarcode = 177,
        [global::System.ComponentModel.Description("Super Market")]
        PartyWisePriceListBasedDiscRate = 178,
        [global::System.ComponentModel.Description("Super Market")]
        EnableKeyboardInSM = 179,
        [global::System.ComponentModel.Description("Super Market")]
        ValidateSaleRateWithMRP = 180,

        /// <summary>
        /// Education Management and Jewellery each hold a single member, 181 and 182. Because 182
        /// is the highest value, the next new option, whatever its group, takes 183.
        /// </summary>
        [global::System.ComponentModel.Description("Education Management")]
        DoLedgerPostingInFeeCollection = 181,

        /// <summary>
        /// Highest value in the enum. Enum.IsDefined accepts exactly the integers 0 through 182 for
        /// this type. A cast of 183 or of a negative number yields a value with no name, whose
        /// ToString is just its digits.
        /// </summary>
        [global::System.ComponentModel.Description("Jewellery")]
        CalculateWastageOnQtyForBatchBarcode = 182,

    }
}
