/*
 * Keeps a process-wide set of on/off switches as public static bool fields and turns some of them
 * on from an XML element. SetOptions walks the element's direct children in document order. It
 * compares each child's OptionName attribute exactly against a fixed list of names. When the
 * matching child's Enable attribute parses to the integer 1, it sets the field of the same name to
 * true. Fields start false except one that starts true, and SetOptions never writes false, so
 * repeated calls can only add enabled options; code that reads the fields sees their initial
 * values until SetOptions has run.
 */
using System;
using System.Xml.Linq;
using BrivaVio;

namespace PrivoLia
{
    /// <summary>
    /// A static class, so there is exactly one copy of every field per application domain and no
    /// instance is ever created; all callers read and write the same values. The members are plain
    /// public static fields, not properties or readonly values, so SetOptions is one writer among
    /// any that assign them, and a reader always gets whatever value was assigned last.
    /// </summary>
    public static class LoginUserOptions
    {
        /// <summary>
        /// Every field in this block and the next starts false through its initializer, which the
        /// runtime applies before the class is first used, so a reader that runs before SetOptions
        /// sees false. SetOptions can only raise a flag to true; once raised, a flag stays true for
        /// the rest of the process unless other code assigns it.
        /// </summary>
        public static bool CalculateProductGroupWiseTaxes = false;
        /// <summary>
        /// Each field has a branch in SetOptions whose string literal is the field's own name, and
        /// that literal alone decides which XML OptionName sets the field. Renaming the field in
        /// code leaves the accepted XML name unchanged unless the literal is edited as well.
        /// </summary>
        public static bool EnableAT = false;
        /// <summary>
        /// EnableRMA and ShowQtyPopupForRMA are set by separate children; SetOptions makes no link
        /// between them, so either can be true while the other stays false.
        /// </summary>
        public static bool EnableRMA = false;
        public static bool EnableBranchWiseFinancialAccounts = false;
        public static bool CalcTaxClassInRoomCheckOut = false;
        /// <summary>
        /// RequiredCurrencyCalculations, EnablePartyWiseCurrencies and EnableMultiCurrencyPayments
        /// are three independent keys; one child raises only the field whose name it carries.
        /// </summary>
        public static bool RequiredCurrencyCalculations = false;
        public static bool EnableIntegratedInventory = false;
        /// <summary>
        /// DisableTransitBinFunctionality and EnableReversleOfPOTransitBinStockPostingInPV are
        /// raised independently, and nothing in the loop stops both being true together.
        /// </summary>
        public static bool DisableTransitBinFunctionality = false;
        public static bool GetProductsOnDemand = false;
        public static bool EnableScrapFunctionalityInProduction = false;
        public static bool EnableTransactionLevelProductAttributes = false;
        /// <summary>
        /// EnableSchemes, EnableProductWiseSchemes and AllowSchemesAndIncentives each need their
        /// own child; enabling one does not enable the others.
        /// </summary>
        public static bool EnableSchemes = false;
        public static bool EnablePartyWiseCurrencies = false;
        public static bool EnableAdvancePrintingInReports = false;
        public static bool DoNotFetchRatesFromProductMst = false;
        public static bool EnableMasterAlias = false;
        /// <summary>
        /// EnableSM does not gate the fields whose names end in InSM. SetOptions raises each of
        /// those on its own child, so they can be true while this one is false.
        /// </summary>
        public static bool EnableSM = false;
        public static bool ValidateTransactionSavingForAccountingPeriod = false;
        public static bool DoNotCreateProductMasterWithoutRatesAndTaxes = false;
        /// <summary>
        /// DoNotAllowDuplicateBarcode and EnableUniqueBarcode are separate keys, and SetOptions
        /// enforces no rule between them.
        /// </summary>
        public static bool DoNotAllowDuplicateBarcode = false;
        public static bool EnableMobileNoValidation = false;
        public static bool GenerateContinuesVoucherNoForSameVoucherSeries = false;
        public static bool FetchColorIdInStockTransfer = false;
        public static bool PrintBarcodeFromFile = false;
        public static bool SendSMSFromFile = false;
        public static bool CopyMRPToSRate = false;
        public static bool DoNotCopyPRateFromRate = false;
        public static bool EnableRatioWiseCalculations = false;
        public static bool EnablePartyWiseBillDiscounts = false;

        /// <summary>
        /// The blank line above only separates declarations on the page; fields on both sides share
        /// the same default of false and are set by the same loop.
        /// </summary>
        public static bool EnableReorderLevelWarnings = false;
        /// <summary>
        /// Declaration order does not follow branch order: AdvMasterFiltering is declared here but
        /// is matched fourth in SetOptions. Moving a declaration changes nothing at run time, since
        /// each branch names its field directly.
        /// </summary>
        public static bool AdvMasterFiltering = false;
        public static bool EnablePartyWiseProducts = false;
        public static bool ValidateTransactionSaveandEditforDaysLock = false;
        public static bool DoNotPostInterBranch = false;
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInFinance = false;
        /// <summary>
        /// OTPWhileDeleting, OTPWhileEditing and GenerateOTPForSaleRateChange are set by three
        /// different option names; none of them implies another.
        /// </summary>
        public static bool OTPWhileDeleting = false;
        public static bool OTPWhileEditing = false;
        public static bool EnableGarments = false;
        /// <summary>
        /// EnableFootwear and EnableFootwearModule differ only by a suffix, but matching compares
        /// whole strings. An OptionName of EnableFootwear never sets EnableFootwearModule, and the
        /// reverse also holds.
        /// </summary>
        public static bool EnableFootwear = false;
        public static bool RemoveBRSDetailsOnEdit = false;
        public static bool SetServerDateAsDate = false;
        public static bool EnableProductGroupBasedProductFiltering = false;
        public static bool EnableCopyVNoBasedOnAvailableStock = false;
        public static bool EnableCompanyWiseStockValuation = false;
        /// <summary>
        /// EnablePartyWiseExecutives, EnablePartyWiseExecutivesInPurchase and
        /// EnablePartyWiseExecutivesInSales are three distinct keys; a child for the general name
        /// leaves the two suffixed fields untouched.
        /// </summary>
        public static bool EnablePartyWiseExecutives = false;
        public static bool CalculateSellingPriceByCostPriceInSM = false;
        public static bool EnableDeleteAuthenticationInSM = false;
        public static bool EnableBillDiscRateAuthenticationInSM = false;
        public static bool EnableItemWiseRateInSM = false;
        public static bool EnableShiftSystem = false;
        public static bool EnablePoleDisplay = false;
        public static bool ShowAccountBalancesInFinanceModule = false;
        public static bool ShowQtyPopupForRMA = false;
        public static bool DoNotAllowExpiryStockForSales = false;
        public static bool DisableGSTName = false;
        public static bool EnableAutoGenerationOfProductCode = false;
        public static bool EnableRackWiseInventory = false;
        public static bool EnableWarningsForBackDatedEntries = false;
        public static bool ValidateAccountingPeriodForReports = false;
        public static bool DisableQtyModificationForF3Button = false;
        public static bool DisableRateModificationForF8Button = false;
        public static bool EnableProductWiseSchemes = false;
        public static bool EnableECommerce = false;
        public static bool EnableLoansAndAdvances = false;
        public static bool ShowNegativeBalancesInBS = false;
        public static bool CalculateRateOnBaseQtyInPurchase = false;
        /// <summary>
        /// InclusiveInPurchase, InclusiveInSales and InclusiveInHotel are separate flags, so
        /// enabling one in the XML leaves the other two at their current values.
        /// </summary>
        public static bool InclusiveInPurchase = false;
        public static bool EnablePartyWisePriceListInPurchase = false;
        public static bool EnablePartyWiseExecutivesInPurchase = false;
        public static bool EnableProductWisePurchaseAccounts = false;
        public static bool DonotPromptWhilePrintingInPurchase = false;
        /// <summary>
        /// The warning flag here and DoNotSaveTransactionIfCreditLimitExceededInPurchase below are
        /// raised by different children, so SetOptions allows any of the four true/false
        /// combinations of the two.
        /// </summary>
        public static bool EnableCreditLimitWarningsInPurchase = false;
        public static bool DoNotSaveTransactionIfCreditLimitExceededInPurchase = false;
        public static bool ShowLastFivePurchaseRatesForProducts = false;
        public static bool EnableVATCalculationOnSTInPurchase = false;
        public static bool EnablePartyWiseTaxClassesInPurchase = false;
        public static bool EnableReversleOfPOTransitBinStockPostingInPV = false;
        public static bool CalculateRowWiseBillDiscRateInPurchase = false;
        public static bool ShowOnlySuppliersInPurchase = false;
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInPurchase = false;
        /// <summary>
        /// EnableAutoSalesBillsAdjustment and EnableAutoPurchaseBillsAdjustment are declared among
        /// the purchase fields but are matched early in SetOptions, right after
        /// DoNotAllowDuplicateBarcode.
        /// </summary>
        public static bool EnableAutoSalesBillsAdjustment = false;
        public static bool EnableAutoPurchaseBillsAdjustment = false;
        /// <summary>
        /// AddProductsToBodyByScanInPurchase and AddProductsToBodyByScan further down are matched
        /// as whole strings, so neither name sets the other field.
        /// </summary>
        public static bool AddProductsToBodyByScanInPurchase = false;
        public static bool DoNotAllowDuplicateProductInPurchase = false;
        public static bool AdditionalMarginCalculationPerSalesRate = false;
        public static bool CalculateRateOnBaseQtyInSales = false;
        public static bool InclusiveInSales = false;
        public static bool EnablePartyWisePriceListInSales = false;
        public static bool EnablePartyWiseExecutivesInSales = false;
        public static bool EnableProductWiseSalesAccounts = false;
        public static bool CopyProductNameToLineInfoInSales = false;
        /// <summary>
        /// DoNotAllowNegativeStock, EnableNegativeStockWarnings and AllowNegativeStockBarcodes are
        /// each raised on their own child; the loop does not prevent all three from being true at
        /// once.
        /// </summary>
        public static bool DoNotAllowNegativeStock = false;
        public static bool DoNotGetPartyBalance = false;
        public static bool EnableNegativeStockWarnings = false;
        public static bool DonotPromptWhilePrintingInSales = false;
        public static bool CalculateRowWiseBillDiscRateInSales = false;
        public static bool ShowOnlyCustomersInSales = false;
        public static bool EnableCreditLimitWarningsInSales = false;
        public static bool DoNotSaveTransactionIfCreditLimitExceededInSales = false;
        public static bool EnablePartyWiseAgentsInSales = false;
        public static bool EnablePartyWiseTransportersInSales = false;
        public static bool EnableDiscStructureInSales = false;
        public static bool EnableComboDiscStructureInSales = false;
        public static bool EnablePartyWiseDiscStructuresInSales = false;
        public static bool DoNotAllowExcessLimitForSalesAccountInSales = false;
        /// <summary>
        /// The three rate checks declared here and ValidateSaleRateWithMRP near the end are set one
        /// child each. SetOptions imposes no ordering or exclusivity between them.
        /// </summary>
        public static bool DoNotAllowIfRateGreaterThanMaxRate = false;
        public static bool DoNotAllowIfRateSmallerThanMinRate = false;
        public static bool DoNotAllowIfRateGreaterThanMRP = false;
        public static bool EnableBarcodeWiseRates = false;
        public static bool DoNotAllowDuplicateRefBillNoForSamePartyInSales = false;
        public static bool EnableCreditDaysLocking = false;
        public static bool DoNotAllowDuplicateProductInSales = false;
        public static bool DoNotAllowDuplicateInvestigationsInInvestigations = false;
        public static bool DoNotAppendQtyWhileScanning = false;
        /// <summary>
        /// EnableRowWiseMultipleBarcodes and EnableRowWiseSingleBarcode can both end up true,
        /// because each has its own branch and neither branch clears the other.
        /// </summary>
        public static bool EnableRowWiseMultipleBarcodes = false;
        public static bool ShowLastFiveSalesRatesPartyWiseForProducts = false;
        public static bool CopySalesRateToSalesRateIncc = false;
        public static bool EnableFocusOnQtyWhileBarcodeScanning = false;
        public static bool AllowSchemesAndIncentives = false;
        public static bool FillProductWeightAsQtyOnBarcodeScanning = false;
        public static bool ReserveStockInProformaSales = false;
        public static bool AdjustSalesOrderValue = false;
        public static bool EnableCustomerWiseStores = false;
        public static bool EnableVATCalculationOnSTInSales = false;
        public static bool EnableRowWiseSingleBarcode = false;
        public static bool GenerateOTPForSaleRateChange = false;
        public static bool EnablePartyWiseTaxClassesInSales = false;
        public static bool EnablePriceListWiseProducts = false;
        public static bool EnableDiscountMarginPercentage = false;
        public static bool EnableCreditDaysWarningsInSales = false;
        public static bool DoNotSaveTransactionIfCreditDaysExceededInSales = false;
        public static bool DoNotAllowDuplicateCopyVNo = false;
        public static bool DonotPromptWhilePrintingInRetail = false;
        public static bool DonotAllowCreditBillsInRetail = false;
        public static bool EnablePriceListWiseRatesInRetail = false;
        public static bool EnableMarkDownMarginCalculation = false;
        public static bool EnableSalesRateRoundoffTo5And9InRetail = false;
        public static bool EnableUniqueBarcode = false;
        public static bool EnableFootwearModule = false;
        public static bool EnableLoyalityPoints = false;
        public static bool EnableAutoGenerationLoyalityCardNo = false;
        public static bool FetchCustomerNameByMobileNo = false;
        public static bool AllowNegativeStockBarcodes = false;
        public static bool EnableBarcodeImage = false;
        public static bool EnableSMSSendingInPOS = false;
        public static bool ShowTenderWindowAfterSave = false;
        /// <summary>
        /// EnableDiscStructures is a separate key from EnableDiscStructureInSales,
        /// EnableComboDiscStructureInSales and EnablePartyWiseDiscStructuresInSales. The singular
        /// and plural forms count as different names because matching is exact.
        /// </summary>
        public static bool EnableDiscStructures = false;
        public static bool EnableMultiBranchExchange = false;
        public static bool EnableUnHoldingInPos = false;
        /// <summary>
        /// The only field that starts true. No branch in SetOptions compares against its name, so a
        /// child carrying this OptionName is skipped and the field stays true unless other code
        /// assigns it.
        /// </summary>
        public static bool CategoryWiseServiceExecutiveRevenueManagement = true;
        public static bool EnableAutoJobcardNumber = false;
        public static bool ConsiderVoucherSeriesConfigForAutoJobcardNo = false;
        public static bool EnableQualityCheck = false;
        public static bool EnableAccidentalWorkflowInService = false;
        public static bool EnableShowroomToServiceIntegration = false;
        public static bool DonotShowNonInventoryProductsInProductsTab = false;
        public static bool HideLabourTabInJobcardInvoices = false;
        public static bool EnableRefundFunctionalityInJobcardInvoice = false;
        public static bool EnableProductWiseLCFunctionalityInJI = false;
        public static bool CloseJobCardOnProforma = false;
        public static bool AllowMultipleProformaInvoices = false;
        public static bool EnableVehicleModelWisePriceList = false;
        public static bool EnableMaxDiscinJI = false;
        public static bool DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail = false;
        public static bool DonotSaveIfQtyExeceededInJobWorkExecutions = false;
        public static bool AddProductsToBodyByScan = false;
        /// <summary>
        /// EnableLoyalityPointsInHotelManagement and EnableLoyalityPoints are distinct keys; the
        /// longer name is not treated as a variant of the shorter one.
        /// </summary>
        public static bool EnableLoyalityPointsInHotelManagement = false;
        public static bool EnableAutoReductionOfBOM = false;
        public static bool DoNotShowRawMaterialInFandB = false;
        public static bool EnableRoomStatusVisibilityByRoomType = false;
        public static bool DoNotShowSavePromptWhenPrinting = false;
        public static bool DisplayUserRoleWiseTables = false;
        public static bool DoNotAllowKOTAfterKOTBilling = false;
        public static bool CombineKOTBills = false;
        public static bool DoNotConsiderDiscountForGST = false;
        public static bool InclusiveInHotel = false;
        public static bool ConsiderTimeSystemForReports = false;
        public static bool EnableMultiCurrencyPayments = false;
        public static bool DoNotSaveTransactionIfCreditLimitExceededInHotel = false;
        public static bool EnableDerivedScreensInHotelTouch = false;
        public static bool ShowQtyPopupOnScanningInOpeningStock = false;
        public static bool RequiredAuthenticationWhileRateChanging = false;
        public static bool AllowBarcodesInAccountingSales = false;
        public static bool UpdateItemPriceInPurchaseForStaticBarcode = false;
        public static bool PartyWisePriceListBasedDiscRate = false;
        public static bool EnableKeyboardInSM = false;
        public static bool ValidateSaleRateWithMRP = false;
        public static bool DoLedgerPostingInFeeCollection = false;
        /// <summary>
        /// The last field declared. Its branch is also the last one SetOptions tests, so a child
        /// with this name is matched only after every other string has been compared and has
        /// failed.
        /// </summary>
        public static bool CalculateWastageOnQtyForBatchBarcode = false;



        /// <summary>
        /// Reads option rows from the direct children of optionsDataXEle and switches on the
        /// matching fields. optionsDataXEle must not be null, because Elements() is called on it
        /// directly, and every child must carry an OptionName attribute. A child whose name matches
        /// also needs an Enable attribute holding integer text. Element names are never checked,
        /// neither the children's nor optionsDataXEle's own. The method returns nothing; its only
        /// effect is on the static fields. Example: &lt;Options&gt;&lt;Option OptionName="EnableAT"
        /// Enable="1"/&gt;&lt;Option OptionName="EnableRMA" Enable="0"/&gt;&lt;/Options&gt; makes
        /// EnableAT true and leaves EnableRMA as it was.
        /// </summary>
        public static void SetOptions(XElement optionsDataXEle)
        {
            // Elements() yields only immediate children, in document order, so an option nested
            // one level deeper, for example inside a grouping child, is never seen. With no
            // children the body never runs and every field keeps its current value. Order matters
            // only when a child throws: children before it have already been applied, and those
            // after it are not processed.
            foreach (XElement eachEle in optionsDataXEle.Elements())
            {
                // String == is ordinal and case-sensitive, so "enableAT", or "EnableAT" with a
                // trailing space, falls through every branch. A child whose OptionName matches
                // none of the strings is skipped without its Enable attribute ever being read. A
                // child with no OptionName attribute makes Attribute return null, and reading
                // Value on that null throws NullReferenceException, which ends the loop.
                if (eachEle.Attribute("OptionName").Value == "EnableAT")
                {
                    // Convert.ToInt32 parses Enable as a signed integer that may have surrounding
                    // white space and a leading sign, so "1", " 1", "+1" and "01" all give 1 and
                    // turn the flag on. "0", "2" and "-1" give other numbers and leave the flag as
                    // it was. Text such as "true" or "1.0" throws FormatException, and a value
                    // beyond the Int32 range throws OverflowException; either exception stops the
                    // loop with earlier children already applied.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The flag is assigned only on the true path, with no else. Enable="0"
                        // therefore does not clear a flag that an earlier child or an earlier call
                        // already set. Example: calling SetOptions with EnableAT at 1 and then
                        // again with EnableAT at 0 leaves EnableAT true.
                        EnableAT = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateProductGroupWiseTaxes")
                {
                    // CalculateProductGroupWiseTaxes is declared first but checked second. Branch
                    // order has no effect on the result, because the option strings all differ and
                    // a child can match at most one branch. Order only sets how many comparisons
                    // run before a match; this name is found on the second.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateProductGroupWiseTaxes = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRMA")
                {
                    // Reaching this test means OptionName was exactly EnableRMA, and only now is
                    // Enable read. A child with an unknown name therefore needs no Enable
                    // attribute, while a known name without one throws NullReferenceException
                    // here.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableRMA = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "AdvMasterFiltering")
                {
                    // The test is an equality with 1, not a check for nonzero. Enable="2" gives 2,
                    // 2 == 1 is false, and AdvMasterFiltering keeps its previous value.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AdvMasterFiltering = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseProducts")
                {
                    // Matching is by the whole string, so EnablePartyWiseProducts does not match
                    // EnablePriceListWiseProducts or any longer name that starts with the same
                    // letters.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseProducts = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ValidateTransactionSaveandEditforDaysLock")
                {
                    // The lower-case "and" and "for" in this name are part of the key. A child
                    // named ValidateTransactionSaveAndEditForDaysLock matches no branch and is
                    // silently skipped.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ValidateTransactionSaveandEditforDaysLock = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotPostInterBranch")
                {
                    // A child for DoNotPostInterBranch sets only this field. Any other field whose
                    // name mentions branches is left alone, because each comparison is a
                    // whole-string equality.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotPostInterBranch = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateRefBillNoForSamePartyInFinance")
                {
                    // This is one of three sibling options, with InFinance, InPurchase and InSales
                    // suffixes. Each needs its own child, and enabling one leaves the other two
                    // unchanged.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateRefBillNoForSamePartyInFinance = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ValidateTransactionSavingForAccountingPeriod")
                {
                    // ValidateTransactionSavingForAccountingPeriod and
                    // ValidateAccountingPeriodForReports are independent. A child for one does not
                    // enable the other, so an XML that wants both must list both.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ValidateTransactionSavingForAccountingPeriod = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableBranchWiseFinancialAccounts")
                {
                    // As in every branch, the effect is a single field assignment with no side
                    // effects elsewhere; nothing here depends on fields that earlier children have
                    // already set.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableBranchWiseFinancialAccounts = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "CalcTaxClassInRoomCheckOut")
                {
                    // Enable is compared as a number, not as text, so Enable="01" or Enable=" 1 "
                    // still parses to 1 and sets CalcTaxClassInRoomCheckOut.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalcTaxClassInRoomCheckOut = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "RequiredCurrencyCalculations")
                {
                    // RequiredCurrencyCalculations is raised on its own; EnablePartyWiseCurrencies
                    // and EnableMultiCurrencyPayments are tested in separate branches further
                    // down.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        RequiredCurrencyCalculations = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableIntegratedInventory")
                {
                    // Duplicate children for one option are allowed. With one child at Enable="1"
                    // and another at Enable="0", EnableIntegratedInventory ends true whichever
                    // comes first, because the 0 child changes nothing.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableIntegratedInventory = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DisableTransitBinFunctionality")
                {
                    // Raising this flag does not touch
                    // EnableReversleOfPOTransitBinStockPostingInPV, which has its own branch much
                    // further down.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DisableTransitBinFunctionality = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "GetProductsOnDemand")
                {
                    // OptionName is read again for every else-if that is tested. Nothing inside
                    // the loop changes the element, so every read returns the same text and the
                    // chain acts like a single lookup of that text.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        GetProductsOnDemand = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableScrapFunctionalityInProduction")
                {
                    // Neither this branch nor any other logs or returns anything. A caller cannot
                    // tell from SetOptions which options were enabled; it has to read the fields
                    // afterwards.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableScrapFunctionalityInProduction = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableTransactionLevelProductAttributes")
                {
                    // Only the attributes of the child decide the outcome. The child's own element
                    // name, its text content and any other attributes are ignored, so extra
                    // attributes on an option row are harmless.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableTransactionLevelProductAttributes = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableSchemes")
                {
                    // EnableSchemes is matched here; EnableProductWiseSchemes and
                    // AllowSchemesAndIncentives are reached only by their own exact names further
                    // down the chain.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableSchemes = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseCurrencies")
                {
                    // A child naming EnablePartyWiseCurrencies with Enable="0" is still consumed
                    // by this branch and stops the chain, so no later branch sees that child even
                    // though nothing is assigned.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseCurrencies = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAdvancePrintingInReports")
                {
                    // The attribute names OptionName and Enable are matched exactly, like the
                    // values. An attribute spelled enable, or one placed in an XML namespace, is
                    // treated as missing, and reading Value on the missing attribute throws.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableAdvancePrintingInReports = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableMasterAlias")
                {
                    // EnableMasterAlias is declared after DoNotFetchRatesFromProductMst but tested
                    // before it. The swap is harmless because each string maps to exactly one
                    // field.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableMasterAlias = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotFetchRatesFromProductMst")
                {
                    // The Mst at the end of this key is matched literally. Spelling out the word
                    // in the XML makes the child match nothing.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotFetchRatesFromProductMst = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableSM")
                {
                    // Raising EnableSM here does not raise any of the fields ending in InSM, and
                    // none of those branches checks this flag first.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableSM = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotCreateProductMasterWithoutRatesAndTaxes")
                {
                    // As everywhere in the chain, a failed parse of Enable on this child throws
                    // before the assignment, and the flag keeps its previous value.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotCreateProductMasterWithoutRatesAndTaxes = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateBarcode")
                {
                    // This sets only DoNotAllowDuplicateBarcode; EnableUniqueBarcode, which is
                    // tested much later, needs its own child.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateBarcode = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoSalesBillsAdjustment")
                {
                    // Tested here, early in the chain, although the field is declared among the
                    // purchase flags; declaration position has no bearing on which branch sets it.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableAutoSalesBillsAdjustment = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoPurchaseBillsAdjustment")
                {
                    // The purchase counterpart of the branch above. The two adjustment flags are
                    // raised independently, so the XML can enable either, both or neither.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableAutoPurchaseBillsAdjustment = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableMobileNoValidation")
                {
                    // The option value must be an integer. A child with Enable="yes" reaches this
                    // line and throws FormatException, leaving EnableMobileNoValidation and every
                    // later child unprocessed.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableMobileNoValidation = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "GenerateContinuesVoucherNoForSameVoucherSeries")
                {
                    // The key is matched exactly as written here, letter case and every letter
                    // included. Any other spelling of it in the XML is skipped without error.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        GenerateContinuesVoucherNoForSameVoucherSeries = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "FetchColorIdInStockTransfer")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        FetchColorIdInStockTransfer = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "PrintBarcodeFromFile")
                {
                    // PrintBarcodeFromFile and SendSMSFromFile below are independent switches set
                    // by separate children.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        PrintBarcodeFromFile = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "SendSMSFromFile")
                {
                    // SendSMSFromFile and EnableSMSSendingInPOS are different keys; raising one
                    // leaves the other at its current value.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        SendSMSFromFile = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "CopyMRPToSRate")
                {
                    // CopyMRPToSRate and DoNotCopyPRateFromRate below are both raised
                    // independently, and SetOptions enforces no relationship between them.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CopyMRPToSRate = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotCopyPRateFromRate")
                {
                    // The Do/Not prefix here is written DoNot with a capital N. The capitalisation
                    // of such prefixes varies across keys, so each must be copied exactly from its
                    // string literal.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotCopyPRateFromRate = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRatioWiseCalculations")
                {
                    // Like every branch, this only assigns a field; no calculation is performed at
                    // option-load time.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableRatioWiseCalculations = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseBillDiscounts")
                {
                    // EnablePartyWiseBillDiscounts is unrelated in SetOptions to the row-wise
                    // bill-discount flags for purchase and sales; each is a separate branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseBillDiscounts = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableReorderLevelWarnings")
                {
                    // EnableReorderLevelWarnings is the first field of the second declaration
                    // block, but its branch sits in the middle of the early chain.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableReorderLevelWarnings = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "OTPWhileDeleting")
                {
                    // OTPWhileDeleting is raised alone; OTPWhileEditing has the next branch and
                    // needs its own child.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        OTPWhileDeleting = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "OTPWhileEditing")
                {
                    // A single child cannot enable both OTP flags, because a child carries one
                    // OptionName and matches at most one branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        OTPWhileEditing = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableGarments")
                {
                    // EnableGarments and EnableFootwear are independent; both may be true after
                    // loading.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableGarments = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableFootwear")
                {
                    // Only the exact string EnableFootwear reaches here. EnableFootwearModule is
                    // tested far below and sets a different field.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableFootwear = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "RemoveBRSDetailsOnEdit")
                {
                    // The key RemoveBRSDetailsOnEdit is matched with its capital letters;
                    // removeBRSDetailsOnEdit would be skipped.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        RemoveBRSDetailsOnEdit = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "SetServerDateAsDate")
                {
                    // Only the flag is set here; SetOptions itself reads no dates or clocks.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        SetServerDateAsDate = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "EnableProductGroupBasedProductFiltering")
                {
                    // From here on, several branches carry a blank line before their closing
                    // brace. It is layout only and does not affect matching.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableProductGroupBasedProductFiltering = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCopyVNoBasedOnAvailableStock")
                {
                    // The key contains the abbreviation VNo exactly as written, and the XML must
                    // use the same form.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCopyVNoBasedOnAvailableStock = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCompanyWiseStockValuation")
                {
                    // Stock valuation per company is only recorded as a flag here; no valuation
                    // runs at load time.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCompanyWiseStockValuation = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseExecutives")
                {
                    // This general party-wise executives flag is separate from the InPurchase and
                    // InSales variants tested later.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseExecutives = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateSellingPriceByCostPriceInSM")
                {
                    // This InSM flag is raised without regard to EnableSM, so it can be true while
                    // EnableSM is false.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateSellingPriceByCostPriceInSM = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableDeleteAuthenticationInSM")
                {
                    // Each authentication-related InSM flag has its own branch. Enabling delete
                    // authentication does not enable bill-discount-rate authentication.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableDeleteAuthenticationInSM = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableBillDiscRateAuthenticationInSM")
                {
                    // A single XML child with this name raises only this field, even though the
                    // name shares words with the branch above.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableBillDiscRateAuthenticationInSM = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableItemWiseRateInSM")
                {
                    // EnableItemWiseRateInSM completes the group of InSM branches here;
                    // EnableKeyboardInSM is tested near the end of the chain.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableItemWiseRateInSM = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableShiftSystem")
                {
                    // EnableShiftSystem is a plain switch here; SetOptions reads no other
                    // attributes, such as shift details, from the child.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableShiftSystem = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePoleDisplay")
                {
                    // The branch only raises the flag; no device is contacted during option
                    // loading.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePoleDisplay = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ShowAccountBalancesInFinanceModule")
                {
                    // Raising ShowAccountBalancesInFinanceModule has no effect on
                    // DoNotGetPartyBalance, which is tested separately.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowAccountBalancesInFinanceModule = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ShowQtyPopupForRMA")
                {
                    // ShowQtyPopupForRMA is independent of EnableRMA, so this popup flag can be
                    // true even when EnableRMA stays false.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowQtyPopupForRMA = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowExpiryStockForSales")
                {
                    // This flag is separate from the negative-stock flags; none of them is
                    // consulted here.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowExpiryStockForSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DisableGSTName")
                {
                    // The acronym GST in the key is matched in capitals; DisableGstName would not
                    // match.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DisableGSTName = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoGenerationOfProductCode")
                {
                    // The flag records the option only; no product code is generated while options
                    // load.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableAutoGenerationOfProductCode = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRackWiseInventory")
                {
                    // EnableRackWiseInventory and EnableIntegratedInventory are raised
                    // independently.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableRackWiseInventory = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableWarningsForBackDatedEntries")
                {
                    // Back-dated entry warnings are only flagged here; no date comparison happens
                    // in SetOptions.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableWarningsForBackDatedEntries = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ValidateAccountingPeriodForReports")
                {
                    // This reports-period flag is independent of
                    // ValidateTransactionSavingForAccountingPeriod tested earlier.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ValidateAccountingPeriodForReports = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "DisableQtyModificationForF3Button")
                {
                    // The digit in F3 is part of the key; the XML name must contain F3 exactly,
                    // with the capital F.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DisableQtyModificationForF3Button = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "DisableRateModificationForF8Button")
                {
                    // The same applies to F8 here. These two button flags are independent, so
                    // either can be raised without the other.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DisableRateModificationForF8Button = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "EnableProductWiseSchemes")
                {
                    // EnableProductWiseSchemes is separate from EnableSchemes, which an earlier
                    // branch sets.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableProductWiseSchemes = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "EnableECommerce")
                {
                    // The capital C inside EnableECommerce is required; EnableEcommerce falls
                    // through every branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableECommerce = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableLoansAndAdvances")
                {
                    // The blank line after the previous branch ends here; this branch has the same
                    // shape as all the others.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableLoansAndAdvances = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ShowNegativeBalancesInBS")
                {
                    // The BS at the end of the key is matched literally and is not expanded.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowNegativeBalancesInBS = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateRateOnBaseQtyInPurchase")
                {
                    // The purchase and sales versions of this rate-on-base-quantity flag are
                    // separate keys. A child for one leaves the other unchanged.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateRateOnBaseQtyInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "InclusiveInPurchase")
                {
                    // InclusiveInPurchase is raised only by this exact name; InclusiveInSales and
                    // InclusiveInHotel have their own branches.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        InclusiveInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWisePriceListInPurchase")
                {
                    // The purchase price-list flag is independent of
                    // EnablePartyWisePriceListInSales and PartyWisePriceListBasedDiscRate.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWisePriceListInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseExecutivesInPurchase")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseExecutivesInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableProductWisePurchaseAccounts")
                {
                    // Product-wise purchase accounts and product-wise sales accounts are two
                    // different keys with separate branches.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableProductWisePurchaseAccounts = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DonotPromptWhilePrintingInPurchase")
                {
                    // The lower-case n in Donot is part of this key.
                    // DoNotPromptWhilePrintingInPurchase matches nothing.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DonotPromptWhilePrintingInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCreditLimitWarningsInPurchase")
                {
                    // Credit-limit warnings in purchase are raised independently of the blocking
                    // flag tested in the next branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCreditLimitWarningsInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotSaveTransactionIfCreditLimitExceededInPurchase")
                {
                    // This blocking flag can be true while the warnings flag above is false;
                    // SetOptions does not enable one from the other.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotSaveTransactionIfCreditLimitExceededInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateRowWiseBillDiscRateInPurchase")
                {
                    // The purchase row-wise bill-discount flag has a sales counterpart with its
                    // own branch further down.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateRowWiseBillDiscRateInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ShowOnlySuppliersInPurchase")
                {
                    // ShowOnlySuppliersInPurchase and ShowOnlyCustomersInSales are unrelated in
                    // SetOptions.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowOnlySuppliersInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateRefBillNoForSamePartyInPurchase")
                {
                    // This is the purchase member of the three
                    // DoNotAllowDuplicateRefBillNoForSameParty keys.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateRefBillNoForSamePartyInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ShowLastFivePurchaseRatesForProducts")
                {
                    // The digits are spelled out as words in this key, and the XML name must match
                    // that form exactly.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowLastFivePurchaseRatesForProducts = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AddProductsToBodyByScanInPurchase")
                {
                    // This longer name does not set AddProductsToBodyByScan, which is a separate
                    // branch in the sales section.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AddProductsToBodyByScanInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateProductInPurchase")
                {
                    // The purchase duplicate-product flag is independent of
                    // DoNotAllowDuplicateProductInSales.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateProductInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AdditionalMarginCalculationPerSalesRate")
                {
                    // The flag is raised here without any margin value; SetOptions reads no number
                    // except Enable.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AdditionalMarginCalculationPerSalesRate = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableVATCalculationOnSTInPurchase")
                {
                    // VAT-on-ST for purchase and for sales are separate keys with their own
                    // branches.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableVATCalculationOnSTInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseTaxClassesInPurchase")
                {
                    // Party-wise tax classes in purchase are raised independently of the sales
                    // variant.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseTaxClassesInPurchase = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableReversleOfPOTransitBinStockPostingInPV")
                {
                    // The key is matched exactly as written, including Reversle and the trailing
                    // PV. Any other form is skipped silently.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableReversleOfPOTransitBinStockPostingInPV = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "CalculateRateOnBaseQtyInSales")
                {
                    // The sales version of the base-quantity rate flag. It is independent of the
                    // purchase version tested earlier.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateRateOnBaseQtyInSales = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "InclusiveInSales")
                {
                    // InclusiveInSales is raised only here; neither InclusiveInPurchase nor
                    // InclusiveInHotel is touched.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        InclusiveInSales = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRowWiseMultipleBarcodes")
                {
                    // Although the field is declared among later sales flags, this branch is
                    // tested here. Only the string decides the match, not the position.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableRowWiseMultipleBarcodes = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWisePriceListInSales")
                {
                    // The sales price-list flag is independent of the price-list-wise product and
                    // retail rate flags.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWisePriceListInSales = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseExecutivesInSales")
                {
                    // EnablePartyWiseExecutivesInSales sets only this field; the general and
                    // purchase variants need their own children.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseExecutivesInSales = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableProductWiseSalesAccounts")
                {
                    // Product-wise sales accounts are raised independently of
                    // DoNotAllowExcessLimitForSalesAccountInSales.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableProductWiseSalesAccounts = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "CopyProductNameToLineInfoInSales")
                {
                    // Only the flag is stored; no product names are read or copied during option
                    // loading.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CopyProductNameToLineInfoInSales = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowNegativeStock")
                {
                    // DoNotAllowNegativeStock is separate from EnableNegativeStockWarnings in the
                    // next branch but one, and both may be true together.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowNegativeStock = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotGetPartyBalance")
                {
                    // DoNotGetPartyBalance is independent of ShowAccountBalancesInFinanceModule.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotGetPartyBalance = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableNegativeStockWarnings")
                {
                    // Raising negative-stock warnings here does not change DoNotAllowNegativeStock
                    // or AllowNegativeStockBarcodes.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableNegativeStockWarnings = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DonotPromptWhilePrintingInSales")
                {
                    // The sales member of the three Donot printing-prompt keys, matched with a
                    // lower-case n after Do.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DonotPromptWhilePrintingInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateRowWiseBillDiscRateInSales")
                {
                    // The sales row-wise bill-discount flag is independent of its purchase
                    // counterpart.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CalculateRowWiseBillDiscRateInSales = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "ShowOnlyCustomersInSales")
                {
                    // ShowOnlyCustomersInSales is a switch only; no party list is filtered while
                    // options load.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowOnlyCustomersInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCreditLimitWarningsInSales")
                {
                    // Sales credit-limit warnings are raised independently of the sales blocking
                    // flag in the next branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCreditLimitWarningsInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotSaveTransactionIfCreditLimitExceededInSales")
                {
                    // This blocking flag and the hotel blocking flag near the end are separate
                    // keys.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotSaveTransactionIfCreditLimitExceededInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AddProductsToBodyByScan")
                {
                    // AddProductsToBodyByScan matches only this exact string; the InPurchase
                    // variant was tested earlier and sets another field.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AddProductsToBodyByScan = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseAgentsInSales")
                {
                    // Agents and transporters per party, in this branch and the next, are
                    // independent switches.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseAgentsInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseTransportersInSales")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseTransportersInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableDiscStructureInSales")
                {
                    // EnableDiscStructureInSales is singular and tested here;
                    // EnableDiscStructures, plural, is a different key tested later.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableDiscStructureInSales = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "EnableComboDiscStructureInSales")
                {
                    // The combo discount-structure flag can be true without
                    // EnableDiscStructureInSales, because no branch checks another flag.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableComboDiscStructureInSales = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseDiscStructuresInSales")
                {
                    // The party-wise discount-structure flag is raised independently of the two
                    // discount-structure flags above.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseDiscStructuresInSales = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowExcessLimitForSalesAccountInSales")
                {
                    // This sales-account limit flag is unrelated in SetOptions to the credit-limit
                    // flags.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowExcessLimitForSalesAccountInSales = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowIfRateGreaterThanMaxRate")
                {
                    // The upper-rate check here, the lower-rate check in the next branch and the
                    // MRP check after it are three independent keys. Enabling one does not enable
                    // the others.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowIfRateGreaterThanMaxRate = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowIfRateSmallerThanMinRate")
                {
                    // The key uses Smaller and MinRate exactly as written; a synonym in the XML
                    // would not match.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowIfRateSmallerThanMinRate = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowIfRateGreaterThanMRP")
                {
                    // DoNotAllowIfRateGreaterThanMRP and ValidateSaleRateWithMRP, near the end,
                    // are separate branches, and both can be true.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowIfRateGreaterThanMRP = true;
                    }
                }

                else if (eachEle.Attribute("OptionName").Value == "EnableBarcodeWiseRates")
                {
                    // Barcode-wise rates are raised independently of the row-wise barcode flags.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableBarcodeWiseRates = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateRefBillNoForSamePartyInSales")
                {
                    // The sales member of the duplicate ref-bill trio. The finance and purchase
                    // members were tested earlier.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateRefBillNoForSamePartyInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCreditDaysLocking")
                {
                    // EnableCreditDaysLocking, EnableCreditDaysWarningsInSales and
                    // DoNotSaveTransactionIfCreditDaysExceededInSales are three separate keys.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCreditDaysLocking = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateProductInSales")
                {
                    // The sales duplicate-product flag is independent of the purchase one.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateProductInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateInvestigationsInInvestigations")
                {
                    // The word Investigations appears twice in this key, and the XML name must
                    // repeat it too.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateInvestigationsInInvestigations = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAppendQtyWhileScanning")
                {
                    // This scanning flag is independent of EnableFocusOnQtyWhileBarcodeScanning
                    // and FillProductWeightAsQtyOnBarcodeScanning.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAppendQtyWhileScanning = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ShowLastFiveSalesRatesPartyWiseForProducts")
                {
                    // The party-wise last-five sales-rates flag is separate from the purchase
                    // last-five rates flag.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ShowLastFiveSalesRatesPartyWiseForProducts = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CopySalesRateToSalesRateIncc")
                {
                    // The trailing Incc is matched in this exact letter case; SalesRateINCC would
                    // fail to match.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        CopySalesRateToSalesRateIncc = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableFocusOnQtyWhileBarcodeScanning")
                {
                    // Focusing on quantity while scanning is its own key; it is not implied by any
                    // other scanning flag.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableFocusOnQtyWhileBarcodeScanning = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AllowSchemesAndIncentives")
                {
                    // AllowSchemesAndIncentives is independent of EnableSchemes and
                    // EnableProductWiseSchemes.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AllowSchemesAndIncentives = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "FillProductWeightAsQtyOnBarcodeScanning")
                {
                    // Only the switch is stored; no weight is read from the XML child.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        FillProductWeightAsQtyOnBarcodeScanning = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ReserveStockInProformaSales")
                {
                    // Reserving stock on proforma sales is raised independently of the proforma
                    // flags in the service section.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        ReserveStockInProformaSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AdjustSalesOrderValue")
                {
                    // AdjustSalesOrderValue is a plain switch; no order value is read here.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        AdjustSalesOrderValue = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCustomerWiseStores")
                {
                    // Customer-wise stores is raised only by this exact key.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCustomerWiseStores = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableVATCalculationOnSTInSales")
                {
                    // The sales VAT-on-ST flag is independent of the purchase version.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableVATCalculationOnSTInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRowWiseSingleBarcode")
                {
                    // This single-barcode flag does not clear EnableRowWiseMultipleBarcodes, so
                    // both can end up true.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableRowWiseSingleBarcode = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "GenerateOTPForSaleRateChange")
                {
                    // GenerateOTPForSaleRateChange is separate from
                    // RequiredAuthenticationWhileRateChanging, tested near the end.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        GenerateOTPForSaleRateChange = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePartyWiseTaxClassesInSales")
                {
                    // Party-wise tax classes in sales are raised independently of the purchase
                    // variant.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePartyWiseTaxClassesInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePriceListWiseProducts")
                {
                    // EnablePriceListWiseProducts is separate from
                    // EnablePriceListWiseRatesInRetail.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePriceListWiseProducts = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableDiscountMarginPercentage")
                {
                    // Discount margin percentage and markdown margin calculation are two
                    // independent keys.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableDiscountMarginPercentage = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableCreditDaysWarningsInSales")
                {
                    // The sales credit-days warnings are raised separately from the credit-days
                    // blocking flag in the next branch.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableCreditDaysWarningsInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotSaveTransactionIfCreditDaysExceededInSales")
                {
                    // This blocking flag can be true without EnableCreditDaysLocking, since
                    // neither branch consults the other.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotSaveTransactionIfCreditDaysExceededInSales = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowDuplicateCopyVNo")
                {
                    // DoNotAllowDuplicateCopyVNo is unrelated in SetOptions to
                    // EnableCopyVNoBasedOnAvailableStock.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DoNotAllowDuplicateCopyVNo = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DonotPromptWhilePrintingInRetail")
                {
                    // The retail member of the Donot printing-prompt keys, with the same
                    // lower-case n as the others.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DonotPromptWhilePrintingInRetail = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DonotAllowCreditBillsInRetail")
                {
                    // DonotAllowCreditBillsInRetail also uses the lower-case n form and must be
                    // written that way in the XML.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        DonotAllowCreditBillsInRetail = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnablePriceListWiseRatesInRetail")
                {
                    // Retail price-list rates are raised independently of the sales price-list
                    // flags.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnablePriceListWiseRatesInRetail = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableMarkDownMarginCalculation")
                {
                    // Markdown margin calculation is only flagged; no margin is computed here.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        EnableMarkDownMarginCalculation = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableSalesRateRoundoffTo5And9InRetail")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The digits 5 and 9 are literal characters of the key. Only the rounding
                        // switch is stored, with no rounding values read.
                        EnableSalesRateRoundoffTo5And9InRetail = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableUniqueBarcode")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // EnableUniqueBarcode is separate from DoNotAllowDuplicateBarcode.
                        EnableUniqueBarcode = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableFootwearModule")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // EnableFootwearModule is reached only by this full name; the shorter
                        // EnableFootwear was matched much earlier.
                        EnableFootwearModule = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableLoyalityPoints")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The key is matched with Loyality exactly as written, and the same form
                        // is needed in the XML.
                        EnableLoyalityPoints = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoGenerationLoyalityCardNo")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Auto-generation of loyalty card numbers can be true even when
                        // EnableLoyalityPoints is false.
                        EnableAutoGenerationLoyalityCardNo = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "FetchCustomerNameByMobileNo")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This lookup-by-mobile flag is independent of EnableMobileNoValidation.
                        FetchCustomerNameByMobileNo = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AllowNegativeStockBarcodes")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // AllowNegativeStockBarcodes does not override or clear
                        // DoNotAllowNegativeStock; both may be true.
                        AllowNegativeStockBarcodes = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableBarcodeImage")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Barcode image display is a plain switch here.
                        EnableBarcodeImage = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableSMSSendingInPOS")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // SMS sending in POS is independent of SendSMSFromFile.
                        EnableSMSSendingInPOS = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "ShowTenderWindowAfterSave")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // ShowTenderWindowAfterSave is raised only by this exact key.
                        ShowTenderWindowAfterSave = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableDiscStructures")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The plural EnableDiscStructures is tested here and sets a field separate
                        // from the sales discount-structure flags.
                        EnableDiscStructures = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableMultiBranchExchange")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Multi-branch exchange is independent of DoNotPostInterBranch.
                        EnableMultiBranchExchange = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableUnHoldingInPos")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The Pos in this key is in mixed case, unlike the POS in
                        // EnableSMSSendingInPOS; each must match its own literal.
                        EnableUnHoldingInPos = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This long key must match every letter, including the lower-case n in
                        // Donot.
                        DonotAllowEditingIfJobWorkExecutedInProductionProcessRetail = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "DonotSaveIfQtyExeceededInJobWorkExecutions")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The key is matched exactly as written, including Execeeded; any other
                        // form is skipped.
                        DonotSaveIfQtyExeceededInJobWorkExecutions = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "EnableQualityCheck")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Quality check is raised as a single switch, with no per-product settings
                        // read.
                        EnableQualityCheck = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoJobcardNumber")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // EnableAutoJobcardNumber and ConsiderVoucherSeriesConfigForAutoJobcardNo
                        // are independent, so the second can be true while this one is false.
                        EnableAutoJobcardNumber = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "ConsiderVoucherSeriesConfigForAutoJobcardNo")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The lower-case c in Jobcard is part of this key.
                        ConsiderVoucherSeriesConfigForAutoJobcardNo = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAccidentalWorkflowInService")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The accidental workflow flag is raised independently of other service
                        // flags.
                        EnableAccidentalWorkflowInService = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableShowroomToServiceIntegration")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Showroom-to-service integration is only flagged here.
                        EnableShowroomToServiceIntegration = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DonotShowNonInventoryProductsInProductsTab")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Donot with a lower-case n again; the key must be copied exactly.
                        DonotShowNonInventoryProductsInProductsTab = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "HideLabourTabInJobcardInvoices")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Hiding the labour tab is a switch only and changes no other flag.
                        HideLabourTabInJobcardInvoices = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRefundFunctionalityInJobcardInvoice")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The refund flag for jobcard invoices is independent of the proforma
                        // flags.
                        EnableRefundFunctionalityInJobcardInvoice = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableProductWiseLCFunctionalityInJI")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The trailing JI is matched literally, with no expansion.
                        EnableProductWiseLCFunctionalityInJI = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CloseJobCardOnProforma")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This key writes JobCard with a capital C, unlike Jobcard in the
                        // neighbouring keys. The XML must use the form of each literal.
                        CloseJobCardOnProforma = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "AllowMultipleProformaInvoices")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // AllowMultipleProformaInvoices and CloseJobCardOnProforma are independent
                        // switches.
                        AllowMultipleProformaInvoices = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableVehicleModelWisePriceList")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The vehicle-model price-list flag is separate from the other price-list
                        // flags.
                        EnableVehicleModelWisePriceList = true;
                    }

                }

                else if (eachEle.Attribute("OptionName").Value == "EnableMaxDiscinJI")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The lower-case "in" inside EnableMaxDiscinJI is part of the key.
                        // EnableMaxDiscInJI matches nothing and is ignored.
                        EnableMaxDiscinJI = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableLoyalityPointsInHotelManagement")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This hotel loyalty flag is separate from EnableLoyalityPoints.
                        EnableLoyalityPointsInHotelManagement = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableAutoReductionOfBOM")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Auto reduction of BOM is only flagged here; no quantities are changed.
                        EnableAutoReductionOfBOM = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotShowRawMaterialInFandB")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // FandB is matched literally in this key.
                        DoNotShowRawMaterialInFandB = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "EnableRoomStatusVisibilityByRoomType")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Room-status visibility by room type is raised independently of other
                        // hotel flags.
                        EnableRoomStatusVisibilityByRoomType = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotShowSavePromptWhenPrinting")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // DoNotShowSavePromptWhenPrinting is a fourth printing-prompt key,
                        // separate from the three Donot printing keys.
                        DoNotShowSavePromptWhenPrinting = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DisplayUserRoleWiseTables")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // User-role-wise tables is a plain switch; no roles are read from the
                        // child.
                        DisplayUserRoleWiseTables = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotAllowKOTAfterKOTBilling")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // DoNotAllowKOTAfterKOTBilling and CombineKOTBills in the next branch are
                        // independent.
                        DoNotAllowKOTAfterKOTBilling = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "CombineKOTBills")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // CombineKOTBills can be true while the KOT-after-billing flag above is
                        // false.
                        CombineKOTBills = true;
                    }

                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotConsiderDiscountForGST")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // DoNotConsiderDiscountForGST is only stored here; no tax is computed.
                        DoNotConsiderDiscountForGST = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "InclusiveInHotel")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // InclusiveInHotel is the third inclusive flag and is raised only by its
                        // own exact name.
                        InclusiveInHotel = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ConsiderTimeSystemForReports")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // ConsiderTimeSystemForReports is independent of the accounting-period
                        // report flag.
                        ConsiderTimeSystemForReports = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableMultiCurrencyPayments")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Multi-currency payments are separate from RequiredCurrencyCalculations
                        // and EnablePartyWiseCurrencies.
                        EnableMultiCurrencyPayments = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoNotSaveTransactionIfCreditLimitExceededInHotel")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // The hotel credit-limit blocking flag is independent of the purchase and
                        // sales versions.
                        DoNotSaveTransactionIfCreditLimitExceededInHotel = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableDerivedScreensInHotelTouch")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Derived screens in hotel touch is a plain switch.
                        EnableDerivedScreensInHotelTouch = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ShowQtyPopupOnScanningInOpeningStock")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This opening-stock popup flag is separate from ShowQtyPopupForRMA.
                        ShowQtyPopupOnScanningInOpeningStock = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "RequiredAuthenticationWhileRateChanging")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Rate-change authentication is raised independently of
                        // GenerateOTPForSaleRateChange.
                        RequiredAuthenticationWhileRateChanging = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "AllowBarcodesInAccountingSales")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // AllowBarcodesInAccountingSales is a single switch with no linked flags.
                        AllowBarcodesInAccountingSales = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "UpdateItemPriceInPurchaseForStaticBarcode")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Updating item price for a static barcode is only flagged during load.
                        UpdateItemPriceInPurchaseForStaticBarcode = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "PartyWisePriceListBasedDiscRate")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // PartyWisePriceListBasedDiscRate is independent of the party-wise
                        // price-list flags for sales and purchase.
                        PartyWisePriceListBasedDiscRate = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "EnableKeyboardInSM")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // EnableKeyboardInSM is raised without regard to EnableSM, like the other
                        // InSM keys.
                        EnableKeyboardInSM = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "ValidateSaleRateWithMRP")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // This MRP validation flag and DoNotAllowIfRateGreaterThanMRP can both be
                        // true, since they are separate branches.
                        ValidateSaleRateWithMRP = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "DoLedgerPostingInFeeCollection")
                {
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // Ledger posting in fee collection is a plain switch, set only by this
                        // exact key.
                        DoLedgerPostingInFeeCollection = true;
                    }
                }
                else if (eachEle.Attribute("OptionName").Value == "CalculateWastageOnQtyForBatchBarcode")
                {
                    // The final test in the chain, with no else after it. A child whose OptionName
                    // failed every comparison ends here and is skipped without error.
                    if (Convert.ToInt32(eachEle.Attribute("Enable").Value) == 1)
                    {
                        // After this branch the loop moves to the next child, and once all
                        // children are done the method returns, leaving every raised flag true for
                        // later readers.
                        CalculateWastageOnQtyForBatchBarcode = true;
                    }
                }


            }
        }

    }
}
