/*
 * Keeps one process-wide set of on/off switches. Each private static bool field is exposed through
 * a public static property whose getter returns the field and whose setter overwrites it, with no
 * checks, side effects or change notice. Nothing in this class reads the switches or ties one to
 * another, so any relation between them, such as a warning flag and its matching blocking flag, or
 * a sales option and its purchase twin, is left to whatever code reads them. Every flag starts
 * false except categoryWiseServiceExecutiveRevenueManagement, which starts true. A read before any
 * assignment gets that default, and every read after an assignment sees the new value.
 */
namespace TalleTor.Constants
{
    /// <summary>
    /// Because the class is static, it has no instances and cannot be derived from. Callers reach
    /// every option as LoginUserOptions.Name. There is one copy of each value per application
    /// domain, shared by every screen that runs in that process.
    /// </summary>
    public static class LoginUserOptions
    {
        #region Constants
        /// <summary>
        /// These fields have no access modifier, so they are private and only the properties below
        /// can change them. Although the region is named Constants, none of them is const or
        /// readonly. Their initializers run once, when the type is first initialized, and any later
        /// setter call replaces the value.
        /// </summary>
        static bool calculateProductGroupWiseTaxes = false;
        static bool enableAT = false;
        static bool enableRMA = false;
        static bool enableBranchWiseFinancialAccounts = false;
        static bool calcTaxClassInRoomCheckOut = false;
        static bool requiredCurrencyCalculations = false;
        static bool enableIntegratedInventory = false;
        static bool disableTransitBinFunctionality = false;
        static bool getProductsOnDemand = false;
        static bool enableScrapFunctionalityInProduction = false;
        static bool enableTransactionLevelProductAttributes = false;
        static bool enableSchemes = false;
        static bool enablePartyWiseCurrencies = false;
        static bool enableAdvancePrintingInReports = false;
        static bool doNotFetchRatesFromProductMst = false;
        static bool enableMasterAlias = false;
        /// <summary>
        /// enableSM is stored apart from the other fields whose names end in SM. Changing it does
        /// not reset them, and they do not reset it.
        /// </summary>
        static bool enableSM = false;
        static bool validateTransactionSavingForAccountingPeriod = false;
        static bool doNotCreateProductMasterWithoutRatesAndTaxes = false;
        static bool doNotAllowDuplicateBarcode = false;
        static bool generateContinuesVoucherNoForSameVoucherSeries = false;
        static bool fetchColorIdInStockTransfer = false;
        static bool copyMRPToSRate = false;
        static bool doNotCopyPRateFromRate = false;
        static bool enableRatioWiseCalculations = false;
        static bool enablePartyWiseBillDiscounts = false;
        static bool enableReorderLevelWarnings = false;
        static bool advMasterFiltering = false;
        static bool enablePartyWiseProducts = false;
        static bool validateTransactionSaveandEditforDaysLock = false;
        static bool doNotPostInterBranch = false;
        static bool doNotAllowDuplicateRefBillNoForSamePartyInFinance = false;
        static bool oTPWhileDeleting = false;
        static bool oTPWhileEditing = false;
        /// <summary>
        /// enableFootwear and enableFootwearModule, declared further down, are two separate fields
        /// behind two separate properties. They can hold different values at the same time.
        /// </summary>
        static bool enableGarments = false;
        static bool enableFootwear = false;
        static bool removeBRSDetailsOnEdit = false;
        static bool setServerDateAsDate = false;
        static bool enableProductGroupBasedProductFiltering = false;
        static bool enableCopyVNoBasedOnAvailableStock = false;
        static bool enableCompanyWiseStockValuation = false;
        static bool enablePartyWiseExecutives = false;
        static bool calculateSellingPriceByCostPriceInSM = false;
        static bool enableDeleteAuthenticationInSM = false;
        static bool enableBillDiscRateAuthenticationInSM = false;
        static bool enableItemWiseRateInSM = false;
        static bool enableShiftSystem = false;
        static bool enablePoleDisplay = false;
        static bool showAccountBalancesInFinanceModule = false;
        static bool showQtyPopupForRMA = false;
        static bool doNotAllowExpiryStockForSales = false;
        static bool disableGSTName = false;
        static bool enableAutoGenerationOfProductCode = false;
        static bool enableRackWiseInventory = false;
        static bool enableWarningsForBackDatedEntries = false;
        static bool validateAccountingPeriodForReports = false;
        static bool disableQtyModificationForF3Button = false;
        static bool disableRateModificationForF8Button = false;
        static bool enableProductWiseSchemes = false;
        static bool enableECommerce = false;
        static bool enableLoansAndAdvances = false;
        static bool showNegativeBalancesInBS = false;
        static bool enableDMS = false;
        static bool enableTCS = false;
        static bool enableAuthorization = false;
        static bool enableWSP = false;
        static bool enableGhanaTaxCalculations = false;
        static bool calculateRateOnBaseQtyInPurchase = false;
        static bool inclusiveInPurchase = false;
        static bool enablePartyWisePriceListInPurchase = false;
        static bool enablePartyWiseExecutivesInPurchase = false;
        static bool enableProductWisePurchaseAccounts = false;
        static bool enableCreditLimitWarningsInPurchase = false;
        static bool doNotSaveTransactionIfCreditLimitExceededInPurchase = false;
        static bool showLastFivePurchaseRatesForProducts = false;
        static bool enableVATCalculationOnSTInPurchase = false;
        static bool enablePartyWiseTaxClassesInPurchase = false;
        static bool enableReversleOfPOTransitBinStockPostingInPV = false;
        static bool calculateRowWiseBillDiscRateInPurchase = false;
        static bool showOnlySuppliersInPurchase = false;
        static bool doNotAllowDuplicateRefBillNoForSamePartyInPurchase = false;
        static bool enableAutoSalesBillsAdjustment = false;
        static bool enableAutoPurchaseBillsAdjustment = false;
        static bool addProductsToBodyByScanInPurchase = false;
        static bool doNotAllowDuplicateProductInPurchase = false;
        static bool additionalMarginCalculationPerSalesRate = false;
        static bool calculateRateOnBaseQtyInSales = false;
        static bool inclusiveInSales = false;
        static bool enablePartyWisePriceListInSales = false;
        static bool enablePartyWiseExecutivesInSales = false;
        static bool enableProductWiseSalesAccounts = false;
        static bool copyProductNameToLineInfoInSales = false;
        static bool doNotAllowNegativeStock = false;
        static bool doNotGetPartyBalance = false;
        static bool enableNegativeStockWarnings = false;
        static bool donotPromptWhilePrintingInSales = false;
        static bool calculateRowWiseBillDiscRateInSales = false;
        static bool showOnlyCustomersInSales = false;
        static bool enableCreditLimitWarningsInSales = false;
        static bool doNotSaveTransactionIfCreditLimitExceededInSales = false;
        static bool enablePartyWiseAgentsInSales = false;
        static bool enablePartyWiseTransportersInSales = false;
        static bool enableDiscStructureInSales = false;
        static bool enableComboDiscStructureInSales = false;
        static bool enablePartyWiseDiscStructuresInSales = false;
        static bool doNotAllowExcessLimitForSalesAccountInSales = false;
        static bool doNotAllowIfRateGreaterThanMaxRate = false;
        static bool doNotAllowIfRateSmallerThanMinRate = false;
        static bool doNotAllowIfRateGreaterThanMRP = false;
        static bool enableBarcodeWiseRates = false;
        static bool doNotAllowDuplicateRefBillNoForSamePartyInSales = false;
        static bool enableCreditDaysLocking = false;
        static bool doNotAllowDuplicateProductInSales = false;
        static bool doNotAppendQtyWhileScanning = false;
        static bool enableRowWiseMultipleBarcodes = false;
        static bool showLastFiveSalesRatesPartyWiseForProducts = false;
        static bool copySalesRateToSalesRateIncc = false;
        static bool enableFocusOnQtyWhileBarcodeScanning = false;
        static bool allowSchemesAndIncentives = false;
        static bool doNotAllowDuplicateInvestigationsInInvestigations = false;
        static bool fillProductWeightAsQtyOnBarcodeScanning = false;
        static bool reserveStockInProformaSales = false;
        static bool adjustSalesOrderValue = false;
        static bool enableCustomerWiseStores = false;
        static bool enableVATCalculationOnSTInSales = false;
        static bool enableRowWiseSingleBarcode = false;
        static bool generateOTPForSaleRateChange = false;
        static bool enablePartyWiseTaxClassesInSales = false;
        static bool enablePriceListWiseProducts = false;
        static bool enableDiscountMarginPercentage = false;
        static bool enableCreditDaysWarningsInSales = false;
        static bool doNotSaveTransactionIfCreditDaysExceededInSales = false;
        static bool doNotAllowDuplicateCopyVNo = false;
        static bool donotPromptSaveMessageWhilePrintingInSales = false;
        static bool donotPromptWhilePrintingInRetail = false;
        static bool donotAllowCreditBillsInRetail = false;
        static bool enablePriceListWiseRatesInRetail = false;
        static bool enableMarkDownMarginCalculation = false;
        static bool enableSalesRateRoundoffTo5And9InRetail = false;
        static bool enableUniqueBarcode = false;
        static bool enableFootwearModule = false;
        static bool enableLoyalityPoints = false;
        static bool enableAutoGenerationLoyalityCardNo = false;
        static bool fetchCustomerNameByMobileNo = false;
        static bool allowNegativeStockBarcodes = false;
        static bool enableBarcodeImage = false;
        static bool enableSMSSendingInPOS = false;
        static bool showTenderWindowAfterSave = false;
        static bool enableDiscStructures = false;
        static bool enableMultiBranchExchange = false;
        static bool enableUnHoldingInPos = false;
        /// <summary>
        /// This is the one field in the class that starts true. Until something sets
        /// CategoryWiseServiceExecutiveRevenueManagement to false, every read returns true, whereas
        /// every other flag here reads false in the same situation.
        /// </summary>
        static bool categoryWiseServiceExecutiveRevenueManagement = true;
        static bool enableAutoJobcardNumber = false;
        static bool considerVoucherSeriesConfigForAutoJobcardNo = false;
        static bool enableQualityCheck = false;
        static bool enableAccidentalWorkflowInService = false;
        static bool enableShowroomToServiceIntegration = false;
        static bool donotShowNonInventoryProductsInProductsTab = false;
        static bool hideLabourTabInJobcardInvoices = false;
        static bool enableRefundFunctionalityInJobcardInvoice = false;
        static bool enableProductWiseLCFunctionalityInJI = false;
        static bool closeJobCardOnProforma = false;
        static bool allowMultipleProformaInvoices = false;
        static bool enableVehicleModelWisePriceList = false;
        static bool enableMaxDiscinJI = false;
        static bool donotAllowEditingIfJobWorkExecutedInProductionProcessRetail = false;
        /// <summary>
        /// Two properties read and write this field: DonotSaveIfQtyExeceededInJobWorkExecutions1
        /// and DonotSaveIfQtyExeceededInJobWorkExecutions. A value set through either one is what
        /// the other returns.
        /// </summary>
        static bool donotSaveIfQtyExeceededInJobWorkExecutions = false;
        static bool addProductsToBodyByScan = false;
        static bool enableLoyalityPointsInHotelManagement = false;
        /// <summary>
        /// eableAutoReductionOfBOM and enableAutoReductionOfBOM, declared a few fields later, are
        /// distinct fields behind distinct properties. Setting EableAutoReductionOfBOM leaves
        /// EnableAutoReductionOfBOM unchanged, and the reverse is also true.
        /// </summary>
        static bool eableAutoReductionOfBOM = false;
        static bool doNotShowRawMaterialInFandB = false;
        static bool enableRoomStatusVisibilityByRoomType = false;
        static bool doNotShowSavePromptWhenPrinting = false;
        static bool displayUserRoleWiseTables = false;
        static bool doNotAllowKOTAfterKOTBilling = false;
        static bool combineKOTBills = false;
        static bool doNotConsiderDiscountForGST = false;
        static bool inclusiveInHotel = false;
        static bool considerTimeSystemForReports = false;
        static bool enableMultiCurrencyPayments = false;
        static bool doNotSaveTransactionIfCreditLimitExceededInHotel = false;
        static bool enableDerivedScreensInHotelTouch = false;
        /// <summary>
        /// This field is independent of eableAutoReductionOfBOM above. Each has its own property
        /// and its own starting value of false.
        /// </summary>
        static bool enableAutoReductionOfBOM = false;
        static bool showQtyPopupOnScanningInOpeningStock = false;
        static bool requiredAuthenticationWhileRateChanging = false;
        static bool allowBarcodesInAccountingSales = false;
        static bool updateItemPriceInPurchaseForStaticBarcode = false;
        static bool partyWisePriceListBasedDiscRate = false;
        static bool enableKeyboardInSM = false;
        static bool validateSaleRateWithMRP = false;
        static bool doLedgerPostingInFeeCollection = false;
        /// <summary>
        /// This is the last initialized field. The options declared after the properties have no
        /// initializer and get the runtime default of false instead, which is the same starting
        /// value.
        /// </summary>
        static bool calculateWastageOnQtyForBatchBarcode = false;
        #endregion

        #region Properties
        /// <summary>
        /// Every property in this region has this shape: the getter returns the backing field as it
        /// is at that moment, and the setter stores the given value, even when it is unchanged,
        /// with no validation or event. A caller that copies a flag into a local or a field keeps
        /// that copy after a later set, so code that must follow changes has to read the property
        /// again. The property only stores a flag; reading it calculates no taxes.
        /// </summary>
        public static bool CalculateProductGroupWiseTaxes
        {
            get
            {
                return calculateProductGroupWiseTaxes;
            }
            set
            {
                calculateProductGroupWiseTaxes = value;
            }
        }
        public static bool EnableAT
        {
            get
            {
                return enableAT;
            }
            set
            {
                enableAT = value;
            }
        }
        /// <summary>
        /// EnableRMA and ShowQtyPopupForRMA are separate fields. The popup switch keeps its own
        /// value even while EnableRMA is false, and this class does not clear it.
        /// </summary>
        public static bool EnableRMA
        {
            get
            {
                return enableRMA;
            }
            set
            {
                enableRMA = value;
            }
        }
        public static bool EnableBranchWiseFinancialAccounts
        {
            get
            {
                return enableBranchWiseFinancialAccounts;
            }
            set
            {
                enableBranchWiseFinancialAccounts = value;
            }
        }
        public static bool CalcTaxClassInRoomCheckOut
        {
            get
            {
                return calcTaxClassInRoomCheckOut;
            }
            set
            {
                calcTaxClassInRoomCheckOut = value;
            }
        }
        /// <summary>
        /// RequiredCurrencyCalculations, EnablePartyWiseCurrencies and EnableMultiCurrencyPayments
        /// are three independent fields. This class accepts any mix of them being true, and none of
        /// them switches another on or off.
        /// </summary>
        public static bool RequiredCurrencyCalculations
        {
            get
            {
                return requiredCurrencyCalculations;
            }
            set
            {
                requiredCurrencyCalculations = value;
            }
        }
        public static bool EnableIntegratedInventory
        {
            get
            {
                return enableIntegratedInventory;
            }
            set
            {
                enableIntegratedInventory = value;
            }
        }
        /// <summary>
        /// This switch is phrased as a disable, like the DoNot and Donot switches. Their default of
        /// false is the state in which nothing has been turned off, so with no assignment, every
        /// negative switch and every Enable switch both read false.
        /// </summary>
        public static bool DisableTransitBinFunctionality
        {
            get
            {
                return disableTransitBinFunctionality;
            }
            set
            {
                disableTransitBinFunctionality = value;
            }
        }
        /// <summary>
        /// Despite its verb-like name, this is a plain property, not a method. Reading it fetches
        /// nothing; it only returns the stored flag.
        /// </summary>
        public static bool GetProductsOnDemand
        {
            get
            {
                return getProductsOnDemand;
            }
            set
            {
                getProductsOnDemand = value;
            }
        }
        public static bool EnableScrapFunctionalityInProduction
        {
            get
            {
                return enableScrapFunctionalityInProduction;
            }
            set
            {
                enableScrapFunctionalityInProduction = value;
            }
        }
        public static bool EnableTransactionLevelProductAttributes
        {
            get
            {
                return enableTransactionLevelProductAttributes;
            }
            set
            {
                enableTransactionLevelProductAttributes = value;
            }
        }
        /// <summary>
        /// EnableSchemes, EnableProductWiseSchemes and AllowSchemesAndIncentives are stored in
        /// three separate fields. Setting this one to false does not clear the other two, so each
        /// must be assigned on its own.
        /// </summary>
        public static bool EnableSchemes
        {
            get
            {
                return enableSchemes;
            }
            set
            {
                enableSchemes = value;
            }
        }
        public static bool EnablePartyWiseCurrencies
        {
            get
            {
                return enablePartyWiseCurrencies;
            }
            set
            {
                enablePartyWiseCurrencies = value;
            }
        }
        public static bool EnableAdvancePrintingInReports
        {
            get
            {
                return enableAdvancePrintingInReports;
            }
            set
            {
                enableAdvancePrintingInReports = value;
            }
        }
        /// <summary>
        /// This is only a stored flag. Reading it touches no product data, and setting it has no
        /// effect until some other code reads it.
        /// </summary>
        public static bool DoNotFetchRatesFromProductMst
        {
            get
            {
                return doNotFetchRatesFromProductMst;
            }
            set
            {
                doNotFetchRatesFromProductMst = value;
            }
        }
        public static bool EnableMasterAlias
        {
            get
            {
                return enableMasterAlias;
            }
            set
            {
                enableMasterAlias = value;
            }
        }
        /// <summary>
        /// EnableSM does not control the other properties whose names end in SM, such as
        /// EnableDeleteAuthenticationInSM or EnableKeyboardInSM. Each of those keeps and returns
        /// its own value even while this one is false.
        /// </summary>
        public static bool EnableSM
        {
            get
            {
                return enableSM;
            }
            set
            {
                enableSM = value;
            }
        }
        /// <summary>
        /// ValidateTransactionSavingForAccountingPeriod, ValidateAccountingPeriodForReports and
        /// ValidateTransactionSaveandEditforDaysLock are separate fields. Turning on the
        /// transaction check here leaves the reports check and the days-lock check at their own
        /// values.
        /// </summary>
        public static bool ValidateTransactionSavingForAccountingPeriod
        {
            get
            {
                return validateTransactionSavingForAccountingPeriod;
            }
            set
            {
                validateTransactionSavingForAccountingPeriod = value;
            }
        }
        public static bool DoNotCreateProductMasterWithoutRatesAndTaxes
        {
            get
            {
                return doNotCreateProductMasterWithoutRatesAndTaxes;
            }
            set
            {
                doNotCreateProductMasterWithoutRatesAndTaxes = value;
            }
        }
        /// <summary>
        /// DoNotAllowDuplicateBarcode and EnableUniqueBarcode are not linked in this class. Either
        /// one can be true while the other is false.
        /// </summary>
        public static bool DoNotAllowDuplicateBarcode
        {
            get
            {
                return doNotAllowDuplicateBarcode;
            }
            set
            {
                doNotAllowDuplicateBarcode = value;
            }
        }
        /// <summary>
        /// This property only stores the flag. Setting it produces or changes no voucher number.
        /// </summary>
        public static bool GenerateContinuesVoucherNoForSameVoucherSeries
        {
            get
            {
                return generateContinuesVoucherNoForSameVoucherSeries;
            }
            set
            {
                generateContinuesVoucherNoForSameVoucherSeries = value;
            }
        }
        public static bool FetchColorIdInStockTransfer
        {
            get
            {
                return fetchColorIdInStockTransfer;
            }
            set
            {
                fetchColorIdInStockTransfer = value;
            }
        }
        /// <summary>
        /// CopyMRPToSRate, DoNotCopyPRateFromRate and CopySalesRateToSalesRateIncc each hold their
        /// own value. Setting one copies no rate and changes none of the others.
        /// </summary>
        public static bool CopyMRPToSRate
        {
            get
            {
                return copyMRPToSRate;
            }
            set
            {
                copyMRPToSRate = value;
            }
        }
        public static bool DoNotCopyPRateFromRate
        {
            get
            {
                return doNotCopyPRateFromRate;
            }
            set
            {
                doNotCopyPRateFromRate = value;
            }
        }
        public static bool EnableRatioWiseCalculations
        {
            get
            {
                return enableRatioWiseCalculations;
            }
            set
            {
                enableRatioWiseCalculations = value;
            }
        }
        /// <summary>
        /// EnablePartyWiseBillDiscounts is separate from CalculateRowWiseBillDiscRateInPurchase and
        /// CalculateRowWiseBillDiscRateInSales. It holds no discount amount or rate, only whether
        /// the option is on.
        /// </summary>
        public static bool EnablePartyWiseBillDiscounts
        {
            get
            {
                return enablePartyWiseBillDiscounts;
            }
            set
            {
                enablePartyWiseBillDiscounts = value;
            }
        }
        public static bool EnableReorderLevelWarnings
        {
            get
            {
                return enableReorderLevelWarnings;
            }
            set
            {
                enableReorderLevelWarnings = value;
            }
        }
        public static bool AdvMasterFiltering
        {
            get
            {
                return advMasterFiltering;
            }
            set
            {
                advMasterFiltering = value;
            }
        }
        /// <summary>
        /// EnablePartyWiseProducts, EnablePriceListWiseProducts and
        /// EnableProductGroupBasedProductFiltering are three independent fields. This class allows
        /// all of them to be true together and does not rank them.
        /// </summary>
        public static bool EnablePartyWiseProducts
        {
            get
            {
                return enablePartyWiseProducts;
            }
            set
            {
                enablePartyWiseProducts = value;
            }
        }
        public static bool ValidateTransactionSaveandEditforDaysLock
        {
            get
            {
                return validateTransactionSaveandEditforDaysLock;
            }
            set
            {
                validateTransactionSaveandEditforDaysLock = value;
            }
        }
        public static bool DoNotPostInterBranch
        {
            get
            {
                return doNotPostInterBranch;
            }
            set
            {
                doNotPostInterBranch = value;
            }
        }
        /// <summary>
        /// Duplicate reference bill number checks have three switches, one here for finance and two
        /// further down for purchase and sales, each backed by its own field. Turning this one on
        /// leaves the purchase and sales switches false unless they are set as well.
        /// </summary>
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInFinance
        {
            get
            {
                return doNotAllowDuplicateRefBillNoForSamePartyInFinance;
            }
            set
            {
                doNotAllowDuplicateRefBillNoForSamePartyInFinance = value;
            }
        }
        /// <summary>
        /// OTPWhileDeleting and OTPWhileEditing are independent. Neither is tied to
        /// GenerateOTPForSaleRateChange, so turning on one of the three leaves the other two as
        /// they were.
        /// </summary>
        public static bool OTPWhileDeleting
        {
            get
            {
                return oTPWhileDeleting;
            }
            set
            {
                oTPWhileDeleting = value;
            }
        }
        public static bool OTPWhileEditing
        {
            get
            {
                return oTPWhileEditing;
            }
            set
            {
                oTPWhileEditing = value;
            }
        }
        /// <summary>
        /// EnableGarments, EnableFootwear and EnableFootwearModule are three separate fields.
        /// EnableFootwear and EnableFootwearModule can disagree, because setting one never updates
        /// the other.
        /// </summary>
        public static bool EnableGarments
        {
            get
            {
                return enableGarments;
            }
            set
            {
                enableGarments = value;
            }
        }
        public static bool EnableFootwear
        {
            get
            {
                return enableFootwear;
            }
            set
            {
                enableFootwear = value;
            }
        }
        public static bool RemoveBRSDetailsOnEdit
        {
            get
            {
                return removeBRSDetailsOnEdit;
            }
            set
            {
                removeBRSDetailsOnEdit = value;
            }
        }
        /// <summary>
        /// This is another verb-named property. Assigning it sets no date; it only records the flag
        /// for whatever code reads it later.
        /// </summary>
        public static bool SetServerDateAsDate
        {
            get
            {
                return setServerDateAsDate;
            }
            set
            {
                setServerDateAsDate = value;
            }
        }
        public static bool EnableProductGroupBasedProductFiltering
        {
            get
            {
                return enableProductGroupBasedProductFiltering;
            }
            set
            {
                enableProductGroupBasedProductFiltering = value;
            }
        }
        /// <summary>
        /// EnableCopyVNoBasedOnAvailableStock and DoNotAllowDuplicateCopyVNo are stored separately.
        /// This class lets both be true, or either one alone.
        /// </summary>
        public static bool EnableCopyVNoBasedOnAvailableStock
        {
            get
            {
                return enableCopyVNoBasedOnAvailableStock;
            }
            set
            {
                enableCopyVNoBasedOnAvailableStock = value;
            }
        }
        public static bool EnableCompanyWiseStockValuation
        {
            get
            {
                return enableCompanyWiseStockValuation;
            }
            set
            {
                enableCompanyWiseStockValuation = value;
            }
        }
        /// <summary>
        /// EnablePartyWiseExecutives is stored apart from EnablePartyWiseExecutivesInPurchase and
        /// EnablePartyWiseExecutivesInSales. Setting this general switch turns on neither of those.
        /// </summary>
        public static bool EnablePartyWiseExecutives
        {
            get
            {
                return enablePartyWiseExecutives;
            }
            set
            {
                enablePartyWiseExecutives = value;
            }
        }
        public static bool CalculateSellingPriceByCostPriceInSM
        {
            get
            {
                return calculateSellingPriceByCostPriceInSM;
            }
            set
            {
                calculateSellingPriceByCostPriceInSM = value;
            }
        }
        public static bool EnableDeleteAuthenticationInSM
        {
            get
            {
                return enableDeleteAuthenticationInSM;
            }
            set
            {
                enableDeleteAuthenticationInSM = value;
            }
        }
        public static bool EnableBillDiscRateAuthenticationInSM
        {
            get
            {
                return enableBillDiscRateAuthenticationInSM;
            }
            set
            {
                enableBillDiscRateAuthenticationInSM = value;
            }
        }
        public static bool EnableItemWiseRateInSM
        {
            get
            {
                return enableItemWiseRateInSM;
            }
            set
            {
                enableItemWiseRateInSM = value;
            }
        }
        public static bool EnableShiftSystem
        {
            get
            {
                return enableShiftSystem;
            }
            set
            {
                enableShiftSystem = value;
            }
        }
        public static bool EnablePoleDisplay
        {
            get
            {
                return enablePoleDisplay;
            }
            set
            {
                enablePoleDisplay = value;
            }
        }
        public static bool ShowAccountBalancesInFinanceModule
        {
            get
            {
                return showAccountBalancesInFinanceModule;
            }
            set
            {
                showAccountBalancesInFinanceModule = value;
            }
        }
        public static bool ShowQtyPopupForRMA
        {
            get
            {
                return showQtyPopupForRMA;
            }
            set
            {
                showQtyPopupForRMA = value;
            }
        }
        public static bool DoNotAllowExpiryStockForSales
        {
            get
            {
                return doNotAllowExpiryStockForSales;
            }
            set
            {
                doNotAllowExpiryStockForSales = value;
            }
        }
        public static bool DisableGSTName
        {
            get
            {
                return disableGSTName;
            }
            set
            {
                disableGSTName = value;
            }
        }
        public static bool EnableAutoGenerationOfProductCode
        {
            get
            {
                return enableAutoGenerationOfProductCode;
            }
            set
            {
                enableAutoGenerationOfProductCode = value;
            }
        }
        /// <summary>
        /// EnableRackWiseInventory and EnableIntegratedInventory are unrelated fields here. Either
        /// can be set without the other.
        /// </summary>
        public static bool EnableRackWiseInventory
        {
            get
            {
                return enableRackWiseInventory;
            }
            set
            {
                enableRackWiseInventory = value;
            }
        }
        public static bool EnableWarningsForBackDatedEntries
        {
            get
            {
                return enableWarningsForBackDatedEntries;
            }
            set
            {
                enableWarningsForBackDatedEntries = value;
            }
        }
        public static bool ValidateAccountingPeriodForReports
        {
            get
            {
                return validateAccountingPeriodForReports;
            }
            set
            {
                validateAccountingPeriodForReports = value;
            }
        }
        /// <summary>
        /// DisableQtyModificationForF3Button and DisableRateModificationForF8Button are separate,
        /// so one may be true while the other is false. Neither property binds or handles any key
        /// itself.
        /// </summary>
        public static bool DisableQtyModificationForF3Button
        {
            get
            {
                return disableQtyModificationForF3Button;
            }
            set
            {
                disableQtyModificationForF3Button = value;
            }
        }
        public static bool DisableRateModificationForF8Button
        {
            get
            {
                return disableRateModificationForF8Button;
            }
            set
            {
                disableRateModificationForF8Button = value;
            }
        }
        public static bool EnableProductWiseSchemes
        {
            get
            {
                return enableProductWiseSchemes;
            }
            set
            {
                enableProductWiseSchemes = value;
            }
        }
        public static bool EnableECommerce
        {
            get
            {
                return enableECommerce;
            }
            set
            {
                enableECommerce = value;
            }
        }
        public static bool EnableLoansAndAdvances
        {
            get
            {
                return enableLoansAndAdvances;
            }
            set
            {
                enableLoansAndAdvances = value;
            }
        }
        public static bool ShowNegativeBalancesInBS
        {
            get
            {
                return showNegativeBalancesInBS;
            }
            set
            {
                showNegativeBalancesInBS = value;
            }
        }
        public static bool EnableDMS
        {
            get
            {
                return enableDMS;
            }
            set
            {
                enableDMS = value;
            }
        }
        public static bool EnableTCS
        {
            get
            {
                return enableTCS;
            }
            set
            {
                enableTCS = value;
            }
        }
        public static bool EnableAuthorization
        {
            get
            {
                return enableAuthorization;
            }
            set
            {
                enableAuthorization = value;
            }
        }
        public static bool EnableWSP
        {
            get
            {
                return enableWSP;
            }
            set
            {
                enableWSP = value;
            }
        }
        /// <summary>
        /// This flag has no link to the VAT switches or to CalculateProductGroupWiseTaxes. Several
        /// tax-related switches can be true together, and this class does not choose between them.
        /// </summary>
        public static bool EnableGhanaTaxCalculations
        {
            get
            {
                return enableGhanaTaxCalculations;
            }
            set
            {
                enableGhanaTaxCalculations = value;
            }
        }
        /// <summary>
        /// CalculateRateOnBaseQtyInPurchase and CalculateRateOnBaseQtyInSales are separate fields,
        /// so purchase and sales can be set differently. Most InPurchase and InSales pairs that
        /// follow are split the same way.
        /// </summary>
        public static bool CalculateRateOnBaseQtyInPurchase
        {
            get
            {
                return calculateRateOnBaseQtyInPurchase;
            }
            set
            {
                calculateRateOnBaseQtyInPurchase = value;
            }
        }
        /// <summary>
        /// InclusiveInPurchase, InclusiveInSales and InclusiveInHotel each have their own field,
        /// and none is derived from another. For example, setting only InclusiveInSales to true
        /// leaves the purchase and hotel switches reading false.
        /// </summary>
        public static bool InclusiveInPurchase
        {
            get
            {
                return inclusiveInPurchase;
            }
            set
            {
                inclusiveInPurchase = value;
            }
        }
        /// <summary>
        /// Price-list switches are spread over this property, EnablePartyWisePriceListInSales,
        /// EnablePriceListWiseRatesInRetail and PartyWisePriceListBasedDiscRate. Each has its own
        /// field and none implies another.
        /// </summary>
        public static bool EnablePartyWisePriceListInPurchase
        {
            get
            {
                return enablePartyWisePriceListInPurchase;
            }
            set
            {
                enablePartyWisePriceListInPurchase = value;
            }
        }
        public static bool EnablePartyWiseExecutivesInPurchase
        {
            get
            {
                return enablePartyWiseExecutivesInPurchase;
            }
            set
            {
                enablePartyWiseExecutivesInPurchase = value;
            }
        }
        /// <summary>
        /// EnableProductWisePurchaseAccounts and EnableProductWiseSalesAccounts are independent
        /// flags. No account is stored here, only whether each option is on.
        /// </summary>
        public static bool EnableProductWisePurchaseAccounts
        {
            get
            {
                return enableProductWisePurchaseAccounts;
            }
            set
            {
                enableProductWisePurchaseAccounts = value;
            }
        }
        /// <summary>
        /// EnableCreditLimitWarningsInPurchase and
        /// DoNotSaveTransactionIfCreditLimitExceededInPurchase, below, are separate flags. Both may
        /// be true, or either one alone, and this class does not make the blocking flag imply the
        /// warning flag.
        /// </summary>
        public static bool EnableCreditLimitWarningsInPurchase
        {
            get
            {
                return enableCreditLimitWarningsInPurchase;
            }
            set
            {
                enableCreditLimitWarningsInPurchase = value;
            }
        }
        public static bool DoNotSaveTransactionIfCreditLimitExceededInPurchase
        {
            get
            {
                return doNotSaveTransactionIfCreditLimitExceededInPurchase;
            }
            set
            {
                doNotSaveTransactionIfCreditLimitExceededInPurchase = value;
            }
        }
        /// <summary>
        /// Only a flag is held here; the count in the name is neither stored nor enforced by this
        /// class. Its sales counterpart, ShowLastFiveSalesRatesPartyWiseForProducts, is a separate
        /// field.
        /// </summary>
        public static bool ShowLastFivePurchaseRatesForProducts
        {
            get
            {
                return showLastFivePurchaseRatesForProducts;
            }
            set
            {
                showLastFivePurchaseRatesForProducts = value;
            }
        }
        /// <summary>
        /// EnableVATCalculationOnSTInPurchase and EnableVATCalculationOnSTInSales are separate
        /// fields. Setting the purchase one does not change the sales one.
        /// </summary>
        public static bool EnableVATCalculationOnSTInPurchase
        {
            get
            {
                return enableVATCalculationOnSTInPurchase;
            }
            set
            {
                enableVATCalculationOnSTInPurchase = value;
            }
        }
        /// <summary>
        /// Party-wise tax classes are switched separately: for purchase here, and for sales by
        /// EnablePartyWiseTaxClassesInSales. The two fields never change each other.
        /// </summary>
        public static bool EnablePartyWiseTaxClassesInPurchase
        {
            get
            {
                return enablePartyWiseTaxClassesInPurchase;
            }
            set
            {
                enablePartyWiseTaxClassesInPurchase = value;
            }
        }
        public static bool EnableReversleOfPOTransitBinStockPostingInPV
        {
            get
            {
                return enableReversleOfPOTransitBinStockPostingInPV;
            }
            set
            {
                enableReversleOfPOTransitBinStockPostingInPV = value;
            }
        }
        /// <summary>
        /// CalculateRowWiseBillDiscRateInPurchase and CalculateRowWiseBillDiscRateInSales hold
        /// independent values. This class performs no discount calculation for either.
        /// </summary>
        public static bool CalculateRowWiseBillDiscRateInPurchase
        {
            get
            {
                return calculateRowWiseBillDiscRateInPurchase;
            }
            set
            {
                calculateRowWiseBillDiscRateInPurchase = value;
            }
        }
        /// <summary>
        /// ShowOnlySuppliersInPurchase and ShowOnlyCustomersInSales are unrelated fields. Setting
        /// either one filters nothing itself and does not change the other.
        /// </summary>
        public static bool ShowOnlySuppliersInPurchase
        {
            get
            {
                return showOnlySuppliersInPurchase;
            }
            set
            {
                showOnlySuppliersInPurchase = value;
            }
        }
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInPurchase
        {
            get
            {
                return doNotAllowDuplicateRefBillNoForSamePartyInPurchase;
            }
            set
            {
                doNotAllowDuplicateRefBillNoForSamePartyInPurchase = value;
            }
        }
        /// <summary>
        /// EnableAutoSalesBillsAdjustment and EnableAutoPurchaseBillsAdjustment are separate
        /// switches, and either may be on alone. Setting them adjusts no bills; they only store the
        /// choice.
        /// </summary>
        public static bool EnableAutoSalesBillsAdjustment
        {
            get
            {
                return enableAutoSalesBillsAdjustment;
            }
            set
            {
                enableAutoSalesBillsAdjustment = value;
            }
        }
        public static bool EnableAutoPurchaseBillsAdjustment
        {
            get
            {
                return enableAutoPurchaseBillsAdjustment;
            }
            set
            {
                enableAutoPurchaseBillsAdjustment = value;
            }
        }
        /// <summary>
        /// AddProductsToBodyByScanInPurchase is distinct from the general AddProductsToBodyByScan
        /// further down. Setting the general one leaves this purchase switch false.
        /// </summary>
        public static bool AddProductsToBodyByScanInPurchase
        {
            get
            {
                return addProductsToBodyByScanInPurchase;
            }
            set
            {
                addProductsToBodyByScanInPurchase = value;
            }
        }
        /// <summary>
        /// DoNotAllowDuplicateProductInPurchase and DoNotAllowDuplicateProductInSales are
        /// independent. Blocking duplicates in one leaves the other at its own value.
        /// </summary>
        public static bool DoNotAllowDuplicateProductInPurchase
        {
            get
            {
                return doNotAllowDuplicateProductInPurchase;
            }
            set
            {
                doNotAllowDuplicateProductInPurchase = value;
            }
        }
        public static bool AdditionalMarginCalculationPerSalesRate
        {
            get
            {
                return additionalMarginCalculationPerSalesRate;
            }
            set
            {
                additionalMarginCalculationPerSalesRate = value;
            }
        }
        public static bool CalculateRateOnBaseQtyInSales
        {
            get
            {
                return calculateRateOnBaseQtyInSales;
            }
            set
            {
                calculateRateOnBaseQtyInSales = value;
            }
        }
        public static bool InclusiveInSales
        {
            get
            {
                return inclusiveInSales;
            }
            set
            {
                inclusiveInSales = value;
            }
        }
        public static bool EnablePartyWisePriceListInSales
        {
            get
            {
                return enablePartyWisePriceListInSales;
            }
            set
            {
                enablePartyWisePriceListInSales = value;
            }
        }
        public static bool EnablePartyWiseExecutivesInSales
        {
            get
            {
                return enablePartyWiseExecutivesInSales;
            }
            set
            {
                enablePartyWiseExecutivesInSales = value;
            }
        }
        public static bool EnableProductWiseSalesAccounts
        {
            get
            {
                return enableProductWiseSalesAccounts;
            }
            set
            {
                enableProductWiseSalesAccounts = value;
            }
        }
        public static bool CopyProductNameToLineInfoInSales
        {
            get
            {
                return copyProductNameToLineInfoInSales;
            }
            set
            {
                copyProductNameToLineInfoInSales = value;
            }
        }
        /// <summary>
        /// DoNotAllowNegativeStock, EnableNegativeStockWarnings and AllowNegativeStockBarcodes are
        /// stored separately. This class accepts combinations that point opposite ways, such as
        /// DoNotAllowNegativeStock and AllowNegativeStockBarcodes both true, and nothing here
        /// decides which one applies.
        /// </summary>
        public static bool DoNotAllowNegativeStock
        {
            get
            {
                return doNotAllowNegativeStock;
            }
            set
            {
                doNotAllowNegativeStock = value;
            }
        }
        /// <summary>
        /// This is only a stored flag. Reading or setting it queries no balance.
        /// </summary>
        public static bool DoNotGetPartyBalance
        {
            get
            {
                return doNotGetPartyBalance;
            }
            set
            {
                doNotGetPartyBalance = value;
            }
        }
        public static bool EnableNegativeStockWarnings
        {
            get
            {
                return enableNegativeStockWarnings;
            }
            set
            {
                enableNegativeStockWarnings = value;
            }
        }
        /// <summary>
        /// Print-prompt switches are split across DonotPromptWhilePrintingInSales,
        /// DonotPromptSaveMessageWhilePrintingInSales, DonotPromptWhilePrintingInRetail,
        /// DoNotShowSavePromptWhenPrinting and DonotPromptWhilePrintingInPurchase, each with its
        /// own field. Suppressing one prompt leaves the others at their own values.
        /// </summary>
        public static bool DonotPromptWhilePrintingInSales
        {
            get
            {
                return donotPromptWhilePrintingInSales;
            }
            set
            {
                donotPromptWhilePrintingInSales = value;
            }
        }
        public static bool CalculateRowWiseBillDiscRateInSales
        {
            get
            {
                return calculateRowWiseBillDiscRateInSales;
            }
            set
            {
                calculateRowWiseBillDiscRateInSales = value;
            }
        }
        public static bool ShowOnlyCustomersInSales
        {
            get
            {
                return showOnlyCustomersInSales;
            }
            set
            {
                showOnlyCustomersInSales = value;
            }
        }
        /// <summary>
        /// The sales credit-limit pair works like the purchase pair.
        /// EnableCreditLimitWarningsInSales and DoNotSaveTransactionIfCreditLimitExceededInSales
        /// can each be true independently, and neither reads the other.
        /// </summary>
        public static bool EnableCreditLimitWarningsInSales
        {
            get
            {
                return enableCreditLimitWarningsInSales;
            }
            set
            {
                enableCreditLimitWarningsInSales = value;
            }
        }
        public static bool DoNotSaveTransactionIfCreditLimitExceededInSales
        {
            get
            {
                return doNotSaveTransactionIfCreditLimitExceededInSales;
            }
            set
            {
                doNotSaveTransactionIfCreditLimitExceededInSales = value;
            }
        }
        /// <summary>
        /// EnablePartyWiseAgentsInSales and EnablePartyWiseTransportersInSales are separate fields.
        /// Neither depends on EnablePartyWiseExecutivesInSales.
        /// </summary>
        public static bool EnablePartyWiseAgentsInSales
        {
            get
            {
                return enablePartyWiseAgentsInSales;
            }
            set
            {
                enablePartyWiseAgentsInSales = value;
            }
        }
        public static bool EnablePartyWiseTransportersInSales
        {
            get
            {
                return enablePartyWiseTransportersInSales;
            }
            set
            {
                enablePartyWiseTransportersInSales = value;
            }
        }
        /// <summary>
        /// EnableDiscStructureInSales, EnableComboDiscStructureInSales,
        /// EnablePartyWiseDiscStructuresInSales and the general EnableDiscStructures are four
        /// independent fields. The combo and party-wise switches can be true while this one is
        /// false.
        /// </summary>
        public static bool EnableDiscStructureInSales
        {
            get
            {
                return enableDiscStructureInSales;
            }
            set
            {
                enableDiscStructureInSales = value;
            }
        }
        public static bool EnableComboDiscStructureInSales
        {
            get
            {
                return enableComboDiscStructureInSales;
            }
            set
            {
                enableComboDiscStructureInSales = value;
            }
        }
        public static bool EnablePartyWiseDiscStructuresInSales
        {
            get
            {
                return enablePartyWiseDiscStructuresInSales;
            }
            set
            {
                enablePartyWiseDiscStructuresInSales = value;
            }
        }
        public static bool DoNotAllowExcessLimitForSalesAccountInSales
        {
            get
            {
                return doNotAllowExcessLimitForSalesAccountInSales;
            }
            set
            {
                doNotAllowExcessLimitForSalesAccountInSales = value;
            }
        }
        /// <summary>
        /// DoNotAllowIfRateGreaterThanMaxRate, DoNotAllowIfRateSmallerThanMinRate and
        /// DoNotAllowIfRateGreaterThanMRP hold only flags; this class stores no rate, minimum,
        /// maximum or MRP value. ValidateSaleRateWithMRP, near the end, is yet another field and
        /// does not share storage with the MRP flag here.
        /// </summary>
        public static bool DoNotAllowIfRateGreaterThanMaxRate
        {
            get
            {
                return doNotAllowIfRateGreaterThanMaxRate;
            }
            set
            {
                doNotAllowIfRateGreaterThanMaxRate = value;
            }
        }
        public static bool DoNotAllowIfRateSmallerThanMinRate
        {
            get
            {
                return doNotAllowIfRateSmallerThanMinRate;
            }
            set
            {
                doNotAllowIfRateSmallerThanMinRate = value;
            }
        }
        public static bool DoNotAllowIfRateGreaterThanMRP
        {
            get
            {
                return doNotAllowIfRateGreaterThanMRP;
            }
            set
            {
                doNotAllowIfRateGreaterThanMRP = value;
            }
        }
        public static bool EnableBarcodeWiseRates
        {
            get
            {
                return enableBarcodeWiseRates;
            }
            set
            {
                enableBarcodeWiseRates = value;
            }
        }
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInSales
        {
            get
            {
                return doNotAllowDuplicateRefBillNoForSamePartyInSales;
            }
            set
            {
                doNotAllowDuplicateRefBillNoForSamePartyInSales = value;
            }
        }
        /// <summary>
        /// EnableCreditDaysLocking, EnableCreditDaysWarningsInSales and
        /// DoNotSaveTransactionIfCreditDaysExceededInSales are three separate fields. No credit-day
        /// count is kept in this class.
        /// </summary>
        public static bool EnableCreditDaysLocking
        {
            get
            {
                return enableCreditDaysLocking;
            }
            set
            {
                enableCreditDaysLocking = value;
            }
        }
        public static bool DoNotAllowDuplicateProductInSales
        {
            get
            {
                return doNotAllowDuplicateProductInSales;
            }
            set
            {
                doNotAllowDuplicateProductInSales = value;
            }
        }
        public static bool DoNotAllowDuplicateInvestigationsInInvestigations
        {
            get
            {
                return doNotAllowDuplicateInvestigationsInInvestigations;
            }
            set
            {
                doNotAllowDuplicateInvestigationsInInvestigations = value;
            }
        }
        /// <summary>
        /// Scan behaviour is split over DoNotAppendQtyWhileScanning,
        /// EnableFocusOnQtyWhileBarcodeScanning and FillProductWeightAsQtyOnBarcodeScanning. Each
        /// is its own field, and this class accepts any combination.
        /// </summary>
        public static bool DoNotAppendQtyWhileScanning
        {
            get
            {
                return doNotAppendQtyWhileScanning;
            }
            set
            {
                doNotAppendQtyWhileScanning = value;
            }
        }
        /// <summary>
        /// EnableRowWiseMultipleBarcodes and EnableRowWiseSingleBarcode can both be true at once.
        /// Nothing in this class makes them exclusive.
        /// </summary>
        public static bool EnableRowWiseMultipleBarcodes
        {
            get
            {
                return enableRowWiseMultipleBarcodes;
            }
            set
            {
                enableRowWiseMultipleBarcodes = value;
            }
        }
        public static bool ShowLastFiveSalesRatesPartyWiseForProducts
        {
            get
            {
                return showLastFiveSalesRatesPartyWiseForProducts;
            }
            set
            {
                showLastFiveSalesRatesPartyWiseForProducts = value;
            }
        }
        public static bool CopySalesRateToSalesRateIncc
        {
            get
            {
                return copySalesRateToSalesRateIncc;
            }
            set
            {
                copySalesRateToSalesRateIncc = value;
            }
        }
        public static bool EnableFocusOnQtyWhileBarcodeScanning
        {
            get
            {
                return enableFocusOnQtyWhileBarcodeScanning;
            }
            set
            {
                enableFocusOnQtyWhileBarcodeScanning = value;
            }
        }
        public static bool AllowSchemesAndIncentives
        {
            get
            {
                return allowSchemesAndIncentives;
            }
            set
            {
                allowSchemesAndIncentives = value;
            }
        }
        public static bool FillProductWeightAsQtyOnBarcodeScanning
        {
            get
            {
                return fillProductWeightAsQtyOnBarcodeScanning;
            }
            set
            {
                fillProductWeightAsQtyOnBarcodeScanning = value;
            }
        }
        public static bool ReserveStockInProformaSales
        {
            get
            {
                return reserveStockInProformaSales;
            }
            set
            {
                reserveStockInProformaSales = value;
            }
        }
        public static bool AdjustSalesOrderValue
        {
            get
            {
                return adjustSalesOrderValue;
            }
            set
            {
                adjustSalesOrderValue = value;
            }
        }
        public static bool EnableCustomerWiseStores
        {
            get
            {
                return enableCustomerWiseStores;
            }
            set
            {
                enableCustomerWiseStores = value;
            }
        }
        public static bool EnableVATCalculationOnSTInSales
        {
            get
            {
                return enableVATCalculationOnSTInSales;
            }
            set
            {
                enableVATCalculationOnSTInSales = value;
            }
        }
        public static bool EnableRowWiseSingleBarcode
        {
            get
            {
                return enableRowWiseSingleBarcode;
            }
            set
            {
                enableRowWiseSingleBarcode = value;
            }
        }
        public static bool GenerateOTPForSaleRateChange
        {
            get
            {
                return generateOTPForSaleRateChange;
            }
            set
            {
                generateOTPForSaleRateChange = value;
            }
        }
        public static bool EnablePartyWiseTaxClassesInSales
        {
            get
            {
                return enablePartyWiseTaxClassesInSales;
            }
            set
            {
                enablePartyWiseTaxClassesInSales = value;
            }
        }
        public static bool EnablePriceListWiseProducts
        {
            get
            {
                return enablePriceListWiseProducts;
            }
            set
            {
                enablePriceListWiseProducts = value;
            }
        }
        public static bool EnableDiscountMarginPercentage
        {
            get
            {
                return enableDiscountMarginPercentage;
            }
            set
            {
                enableDiscountMarginPercentage = value;
            }
        }
        public static bool EnableCreditDaysWarningsInSales
        {
            get
            {
                return enableCreditDaysWarningsInSales;
            }
            set
            {
                enableCreditDaysWarningsInSales = value;
            }
        }
        public static bool DoNotSaveTransactionIfCreditDaysExceededInSales
        {
            get
            {
                return doNotSaveTransactionIfCreditDaysExceededInSales;
            }
            set
            {
                doNotSaveTransactionIfCreditDaysExceededInSales = value;
            }
        }
        public static bool DoNotAllowDuplicateCopyVNo
        {
            get
            {
                return doNotAllowDuplicateCopyVNo;
            }
            set
            {
                doNotAllowDuplicateCopyVNo = value;
            }
        }
        public static bool DonotPromptSaveMessageWhilePrintingInSales
        {
            get
            {
                return donotPromptSaveMessageWhilePrintingInSales;
            }
            set
            {
                donotPromptSaveMessageWhilePrintingInSales = value;
            }
        }
        public static bool DonotPromptWhilePrintingInRetail
        {
            get
            {
                return donotPromptWhilePrintingInRetail;
            }
            set
            {
                donotPromptWhilePrintingInRetail = value;
            }
        }
        public static bool DonotAllowCreditBillsInRetail
        {
            get
            {
                return donotAllowCreditBillsInRetail;
            }
            set
            {
                donotAllowCreditBillsInRetail = value;
            }
        }
        public static bool EnablePriceListWiseRatesInRetail
        {
            get
            {
                return enablePriceListWiseRatesInRetail;
            }
            set
            {
                enablePriceListWiseRatesInRetail = value;
            }
        }
        public static bool EnableMarkDownMarginCalculation
        {
            get
            {
                return enableMarkDownMarginCalculation;
            }
            set
            {
                enableMarkDownMarginCalculation = value;
            }
        }
        /// <summary>
        /// This property holds only whether the round-off applies. The digits are part of the name;
        /// no rounding is done or configured here.
        /// </summary>
        public static bool EnableSalesRateRoundoffTo5And9InRetail
        {
            get
            {
                return enableSalesRateRoundoffTo5And9InRetail;
            }
            set
            {
                enableSalesRateRoundoffTo5And9InRetail = value;
            }
        }
        public static bool EnableUniqueBarcode
        {
            get
            {
                return enableUniqueBarcode;
            }
            set
            {
                enableUniqueBarcode = value;
            }
        }
        public static bool EnableFootwearModule
        {
            get
            {
                return enableFootwearModule;
            }
            set
            {
                enableFootwearModule = value;
            }
        }
        /// <summary>
        /// EnableLoyalityPoints, EnableAutoGenerationLoyalityCardNo and
        /// EnableLoyalityPointsInHotelManagement are separate fields. Card-number generation can be
        /// on while points are off, and the hotel switch is not derived from this one.
        /// </summary>
        public static bool EnableLoyalityPoints
        {
            get
            {
                return enableLoyalityPoints;
            }
            set
            {
                enableLoyalityPoints = value;
            }
        }
        public static bool EnableAutoGenerationLoyalityCardNo
        {
            get
            {
                return enableAutoGenerationLoyalityCardNo;
            }
            set
            {
                enableAutoGenerationLoyalityCardNo = value;
            }
        }
        /// <summary>
        /// This is only a flag; nothing is fetched when it is read or set. It is separate from
        /// EnableMobileNoValidation at the end of the class.
        /// </summary>
        public static bool FetchCustomerNameByMobileNo
        {
            get
            {
                return fetchCustomerNameByMobileNo;
            }
            set
            {
                fetchCustomerNameByMobileNo = value;
            }
        }
        public static bool AllowNegativeStockBarcodes
        {
            get
            {
                return allowNegativeStockBarcodes;
            }
            set
            {
                allowNegativeStockBarcodes = value;
            }
        }
        /// <summary>
        /// EnableBarcodeImage and PrintBarcodeFromFile are independent fields. This class lets both
        /// be true.
        /// </summary>
        public static bool EnableBarcodeImage
        {
            get
            {
                return enableBarcodeImage;
            }
            set
            {
                enableBarcodeImage = value;
            }
        }
        /// <summary>
        /// EnableSMSSendingInPOS and SendSMSFromFile are stored separately. Setting either one
        /// sends nothing.
        /// </summary>
        public static bool EnableSMSSendingInPOS
        {
            get
            {
                return enableSMSSendingInPOS;
            }
            set
            {
                enableSMSSendingInPOS = value;
            }
        }
        public static bool ShowTenderWindowAfterSave
        {
            get
            {
                return showTenderWindowAfterSave;
            }
            set
            {
                showTenderWindowAfterSave = value;
            }
        }
        public static bool EnableDiscStructures
        {
            get
            {
                return enableDiscStructures;
            }
            set
            {
                enableDiscStructures = value;
            }
        }
        public static bool EnableMultiBranchExchange
        {
            get
            {
                return enableMultiBranchExchange;
            }
            set
            {
                enableMultiBranchExchange = value;
            }
        }
        public static bool EnableUnHoldingInPos
        {
            get
            {
                return enableUnHoldingInPos;
            }
            set
            {
                enableUnHoldingInPos = value;
            }
        }
        /// <summary>
        /// Because the default is true, a fresh process reports this switch as on. Code that needs
        /// it off must assign false explicitly, which no other switch here requires.
        /// </summary>
        public static bool CategoryWiseServiceExecutiveRevenueManagement
        {
            get
            {
                return categoryWiseServiceExecutiveRevenueManagement;
            }
            set
            {
                categoryWiseServiceExecutiveRevenueManagement = value;
            }
        }
        /// <summary>
        /// EnableAutoJobcardNumber and ConsiderVoucherSeriesConfigForAutoJobcardNo are stored
        /// separately. The second can be true while automatic numbering itself is off.
        /// </summary>
        public static bool EnableAutoJobcardNumber
        {
            get
            {
                return enableAutoJobcardNumber;
            }
            set
            {
                enableAutoJobcardNumber = value;
            }
        }
        public static bool ConsiderVoucherSeriesConfigForAutoJobcardNo
        {
            get
            {
                return considerVoucherSeriesConfigForAutoJobcardNo;
            }
            set
            {
                considerVoucherSeriesConfigForAutoJobcardNo = value;
            }
        }
        public static bool EnableQualityCheck
        {
            get
            {
                return enableQualityCheck;
            }
            set
            {
                enableQualityCheck = value;
            }
        }
        public static bool EnableAccidentalWorkflowInService
        {
            get
            {
                return enableAccidentalWorkflowInService;
            }
            set
            {
                enableAccidentalWorkflowInService = value;
            }
        }
        public static bool EnableShowroomToServiceIntegration
        {
            get
            {
                return enableShowroomToServiceIntegration;
            }
            set
            {
                enableShowroomToServiceIntegration = value;
            }
        }
        public static bool DonotShowNonInventoryProductsInProductsTab
        {
            get
            {
                return donotShowNonInventoryProductsInProductsTab;
            }
            set
            {
                donotShowNonInventoryProductsInProductsTab = value;
            }
        }
        public static bool HideLabourTabInJobcardInvoices
        {
            get
            {
                return hideLabourTabInJobcardInvoices;
            }
            set
            {
                hideLabourTabInJobcardInvoices = value;
            }
        }
        public static bool EnableRefundFunctionalityInJobcardInvoice
        {
            get
            {
                return enableRefundFunctionalityInJobcardInvoice;
            }
            set
            {
                enableRefundFunctionalityInJobcardInvoice = value;
            }
        }
        public static bool EnableProductWiseLCFunctionalityInJI
        {
            get
            {
                return enableProductWiseLCFunctionalityInJI;
            }
            set
            {
                enableProductWiseLCFunctionalityInJI = value;
            }
        }
        /// <summary>
        /// CloseJobCardOnProforma and AllowMultipleProformaInvoices are independent fields. This
        /// class allows both to be true together.
        /// </summary>
        public static bool CloseJobCardOnProforma
        {
            get
            {
                return closeJobCardOnProforma;
            }
            set
            {
                closeJobCardOnProforma = value;
            }
        }
        public static bool AllowMultipleProformaInvoices
        {
            get
            {
                return allowMultipleProformaInvoices;
            }
            set
            {
                allowMultipleProformaInvoices = value;
            }
        }
        public static bool EnableVehicleModelWisePriceList
        {
            get
            {
                return enableVehicleModelWisePriceList;
            }
            set
            {
                enableVehicleModelWisePriceList = value;
            }
        }
        /// <summary>
        /// This property stores only whether a maximum applies. No discount limit value is held
        /// here.
        /// </summary>
        public static bool EnableMaxDiscinJI
        {
            get
            {
                return enableMaxDiscinJI;
            }
            set
            {
                enableMaxDiscinJI = value;
            }
        }
        public static bool DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail
        {
            get
            {
                return donotAllowEditingIfJobWorkExecutedInProductionProcessRetail;
            }
            set
            {
                donotAllowEditingIfJobWorkExecutedInProductionProcessRetail = value;
            }
        }
        /// <summary>
        /// This property reads and writes donotSaveIfQtyExeceededInJobWorkExecutions, the same
        /// field as DonotSaveIfQtyExeceededInJobWorkExecutions at the end of the class. Both names
        /// always return the same value, and setting either one changes both.
        /// </summary>
        public static bool DonotSaveIfQtyExeceededInJobWorkExecutions1
        {
            get
            {
                return donotSaveIfQtyExeceededInJobWorkExecutions;
            }
            set
            {
                donotSaveIfQtyExeceededInJobWorkExecutions = value;
            }
        }
        /// <summary>
        /// The general AddProductsToBodyByScan has its own field. It does not drive
        /// AddProductsToBodyByScanInPurchase.
        /// </summary>
        public static bool AddProductsToBodyByScan
        {
            get
            {
                return addProductsToBodyByScan;
            }
            set
            {
                addProductsToBodyByScan = value;
            }
        }
        public static bool EnableLoyalityPointsInHotelManagement
        {
            get
            {
                return enableLoyalityPointsInHotelManagement;
            }
            set
            {
                enableLoyalityPointsInHotelManagement = value;
            }
        }
        /// <summary>
        /// EableAutoReductionOfBOM and EnableAutoReductionOfBOM look alike but back different
        /// fields. A true set through one name still reads false through the other unless it was
        /// set there too.
        /// </summary>
        public static bool EableAutoReductionOfBOM
        {
            get
            {
                return eableAutoReductionOfBOM;
            }
            set
            {
                eableAutoReductionOfBOM = value;
            }
        }
        public static bool DoNotShowRawMaterialInFandB
        {
            get
            {
                return doNotShowRawMaterialInFandB;
            }
            set
            {
                doNotShowRawMaterialInFandB = value;
            }
        }
        public static bool EnableRoomStatusVisibilityByRoomType
        {
            get
            {
                return enableRoomStatusVisibilityByRoomType;
            }
            set
            {
                enableRoomStatusVisibilityByRoomType = value;
            }
        }
        public static bool DoNotShowSavePromptWhenPrinting
        {
            get
            {
                return doNotShowSavePromptWhenPrinting;
            }
            set
            {
                doNotShowSavePromptWhenPrinting = value;
            }
        }
        public static bool DisplayUserRoleWiseTables
        {
            get
            {
                return displayUserRoleWiseTables;
            }
            set
            {
                displayUserRoleWiseTables = value;
            }
        }
        /// <summary>
        /// DoNotAllowKOTAfterKOTBilling and CombineKOTBills are separate flags. This class enforces
        /// no order or dependency between them.
        /// </summary>
        public static bool DoNotAllowKOTAfterKOTBilling
        {
            get
            {
                return doNotAllowKOTAfterKOTBilling;
            }
            set
            {
                doNotAllowKOTAfterKOTBilling = value;
            }
        }
        public static bool CombineKOTBills
        {
            get
            {
                return combineKOTBills;
            }
            set
            {
                combineKOTBills = value;
            }
        }
        public static bool DoNotConsiderDiscountForGST
        {
            get
            {
                return doNotConsiderDiscountForGST;
            }
            set
            {
                doNotConsiderDiscountForGST = value;
            }
        }
        public static bool InclusiveInHotel
        {
            get
            {
                return inclusiveInHotel;
            }
            set
            {
                inclusiveInHotel = value;
            }
        }
        public static bool ConsiderTimeSystemForReports
        {
            get
            {
                return considerTimeSystemForReports;
            }
            set
            {
                considerTimeSystemForReports = value;
            }
        }
        public static bool EnableMultiCurrencyPayments
        {
            get
            {
                return enableMultiCurrencyPayments;
            }
            set
            {
                enableMultiCurrencyPayments = value;
            }
        }
        /// <summary>
        /// This is the hotel counterpart of the purchase and sales credit-limit blocks. Unlike
        /// them, it has no matching warning switch in this class.
        /// </summary>
        public static bool DoNotSaveTransactionIfCreditLimitExceededInHotel
        {
            get
            {
                return doNotSaveTransactionIfCreditLimitExceededInHotel;
            }
            set
            {
                doNotSaveTransactionIfCreditLimitExceededInHotel = value;
            }
        }
        public static bool EnableDerivedScreensInHotelTouch
        {
            get
            {
                return enableDerivedScreensInHotelTouch;
            }
            set
            {
                enableDerivedScreensInHotelTouch = value;
            }
        }
        /// <summary>
        /// This property stores into enableAutoReductionOfBOM, not eableAutoReductionOfBOM, so it
        /// and EableAutoReductionOfBOM can differ.
        /// </summary>
        public static bool EnableAutoReductionOfBOM
        {
            get
            {
                return enableAutoReductionOfBOM;
            }
            set
            {
                enableAutoReductionOfBOM = value;
            }
        }
        /// <summary>
        /// ShowQtyPopupOnScanningInOpeningStock is separate from ShowQtyPopupForRMA. Either popup
        /// switch can be on alone.
        /// </summary>
        public static bool ShowQtyPopupOnScanningInOpeningStock
        {
            get
            {
                return showQtyPopupOnScanningInOpeningStock;
            }
            set
            {
                showQtyPopupOnScanningInOpeningStock = value;
            }
        }
        /// <summary>
        /// RequiredAuthenticationWhileRateChanging is separate from GenerateOTPForSaleRateChange
        /// and from EnableBillDiscRateAuthenticationInSM. Setting any one leaves the others as they
        /// were.
        /// </summary>
        public static bool RequiredAuthenticationWhileRateChanging
        {
            get
            {
                return requiredAuthenticationWhileRateChanging;
            }
            set
            {
                requiredAuthenticationWhileRateChanging = value;
            }
        }
        public static bool AllowBarcodesInAccountingSales
        {
            get
            {
                return allowBarcodesInAccountingSales;
            }
            set
            {
                allowBarcodesInAccountingSales = value;
            }
        }
        public static bool UpdateItemPriceInPurchaseForStaticBarcode
        {
            get
            {
                return updateItemPriceInPurchaseForStaticBarcode;
            }
            set
            {
                updateItemPriceInPurchaseForStaticBarcode = value;
            }
        }
        public static bool PartyWisePriceListBasedDiscRate
        {
            get
            {
                return partyWisePriceListBasedDiscRate;
            }
            set
            {
                partyWisePriceListBasedDiscRate = value;
            }
        }
        public static bool EnableKeyboardInSM
        {
            get
            {
                return enableKeyboardInSM;
            }
            set
            {
                enableKeyboardInSM = value;
            }
        }
        /// <summary>
        /// ValidateSaleRateWithMRP and DoNotAllowIfRateGreaterThanMRP are two fields. Setting one
        /// neither sets nor clears the other.
        /// </summary>
        public static bool ValidateSaleRateWithMRP
        {
            get
            {
                return validateSaleRateWithMRP;
            }
            set
            {
                validateSaleRateWithMRP = value;
            }
        }
        /// <summary>
        /// This property only records the choice. Setting it posts nothing.
        /// </summary>
        public static bool DoLedgerPostingInFeeCollection
        {
            get
            {
                return doLedgerPostingInFeeCollection;
            }
            set
            {
                doLedgerPostingInFeeCollection = value;
            }
        }
        public static bool CalculateWastageOnQtyForBatchBarcode
        {
            get
            {
                return calculateWastageOnQtyForBatchBarcode;
            }
            set
            {
                calculateWastageOnQtyForBatchBarcode = value;
            }
        }
        // Options that PrivoLia's screens read; the login sets them by name like the others.
        private static bool enableMobileNoValidation;
        /// <summary>
        /// The backing fields from here on have no initializers, so they start at the default of
        /// false, the same starting value as the initialized fields above. Their explicit private
        /// modifier gives the same access as the unmarked fields.
        /// </summary>
        public static bool EnableMobileNoValidation
        {
            get
            {
                return enableMobileNoValidation;
            }
            set
            {
                enableMobileNoValidation = value;
            }
        }
        /// <summary>
        /// printBarcodeFromFile and sendSMSFromFile hold flags only. This class stores no file name
        /// or path for them.
        /// </summary>
        private static bool printBarcodeFromFile;
        public static bool PrintBarcodeFromFile
        {
            get
            {
                return printBarcodeFromFile;
            }
            set
            {
                printBarcodeFromFile = value;
            }
        }
        private static bool sendSMSFromFile;
        public static bool SendSMSFromFile
        {
            get
            {
                return sendSMSFromFile;
            }
            set
            {
                sendSMSFromFile = value;
            }
        }
        /// <summary>
        /// This field adds the purchase side of the print-prompt switches. Like the others, it is
        /// independent of the sales and retail ones.
        /// </summary>
        private static bool donotPromptWhilePrintingInPurchase;
        public static bool DonotPromptWhilePrintingInPurchase
        {
            get
            {
                return donotPromptWhilePrintingInPurchase;
            }
            set
            {
                donotPromptWhilePrintingInPurchase = value;
            }
        }
        /// <summary>
        /// This is the second property over donotSaveIfQtyExeceededInJobWorkExecutions. It and
        /// DonotSaveIfQtyExeceededInJobWorkExecutions1 are two names for one stored value, so
        /// callers using either one see the same flag.
        /// </summary>
        public static bool DonotSaveIfQtyExeceededInJobWorkExecutions
        {
            get
            {
                return donotSaveIfQtyExeceededInJobWorkExecutions;
            }
            set
            {
                donotSaveIfQtyExeceededInJobWorkExecutions = value;
            }
        }
        #endregion

        /// <summary>
        /// The fuel price the point of sale shows on its summary. The login's options are flags
        /// (SetOptionValue sets a named option to true), so none fills this value: it stays 0.
        /// </summary>
        public static decimal CurrentFuelPrice { get; set; }
    }
}
