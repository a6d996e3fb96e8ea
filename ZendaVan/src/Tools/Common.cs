/*
 * Declares FusilMobileDataTypes, numbered from zero by position, and OptionsID, whose members
 * carry fixed numbers and a Description text each. With fixed numbers, an option keeps the same
 * integer wherever its line sits. The Description text can be read through reflection to show a
 * readable label instead of the member name. OptionsID skips 20, 23 and 24, so its numbers are not
 * contiguous.
 */
using BrivaVio;
using TalleTor.Constants;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Windows;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Text is 0 and Combo is 6; inserting a type before Combo changes Combo's number.
    /// </summary>
    public enum FusilMobileDataTypes { Text, Date, Numeric, Qty, Amount, Rate, Combo }

    //ZendaVan.Tools.OptionsID
    public enum OptionsID
    {
        /// <summary>
        /// Moving these lines changes no member's number; only editing a number changes which
        /// option an integer refers to.
        /// </summary>
        [Description("Calculate Product Group Wise Taxes")]
        CalculateProductGroupWiseTaxes = 1,
        [Description("Enable RMA")]
        EnableRMA = 2,
        /// <summary>
        /// The Description text does not always match the member name letter for letter, so a label
        /// built by splitting the member name would differ from this attribute text.
        /// </summary>
        [Description("Enable BranchWise Financial Accounts")]
        EnableBranchWiseFinancialAccounts = 3,
        [Description("Required Currency Calculations")]
        RequiredCurrencyCalculations = 4,
        [Description("Enable Integrated Inventory")]
        EnableIntegratedInventory = 5,
        [Description("Disable TransitBin Functionality")]
        DisableTransitBinFunctionality = 6,
        [Description("Get Products On Demand")]
        GetProductsOnDemand = 7,
        [Description("Enable Scrap Functionality In Production")]
        EnableScrapFunctionalityInProduction = 8,
        [Description("Enable Transaction Level Product Attributes")]
        EnableTransactionLevelProductAttributes = 9,
        [Description("Enable Schemes")]
        EnableSchemes = 10,
        [Description("Enable Party Wise Currencies")]
        EnablePartyWiseCurrencies = 11,
        [Description("Enable Advance Printing In Reports")]
        EnableAdvancePrintingInReports = 12,
        [Description("Enable Master Alias")]
        EnableMasterAlias = 13,
        [Description("Enable SM")]
        EnableSM = 14,
        [Description("Validate Transaction Saving For Accounting Period")]
        ValidateTransactionSavingForAccountingPeriod = 15,
        [Description("Do Not Create Product Master Without Rates And Taxes")]
        DoNotCreateProductMasterWithoutRatesAndTaxes = 16,
        [Description("Do Not Allow Duplicate Barcode")]
        DoNotAllowDuplicateBarcode = 17,
        [Description("Enable Auto Sales Bills Adjustment")]
        EnableAutoSalesBillsAdjustment = 18,
        [Description("Enable Auto Purchase Bills Adjustment")]
        EnableAutoPurchaseBillsAdjustment = 19,
        /// <summary>
        /// Numbering jumps from 19 to 21 here and from 22 to 25 below. Casting 20, 23 or 24 to
        /// OptionsID gives a value with no name, and its ToString returns the digits, such as "20".
        /// </summary>
        [Description("Generate Continues Voucher No For Same VoucherSeries")]
        GenerateContinuesVoucherNoForSameVoucherSeries = 21,
        [Description("Fetch ColorId In Stock Transfer")]
        FetchColorIdInStockTransfer = 22,
        [Description("Copy MRP To SRate")]
        CopyMRPToSRate = 25,
        [Description("Do Not Copy PRate From Rate")]
        DoNotCopyPRateFromRate = 26,
        [Description("Enable Ratio Wise Calculations")]
        EnableRatioWiseCalculations = 27,
        [Description("Enable Party Wise Bill Discounts")]
        EnablePartyWiseBillDiscounts = 28,
        [Description("Enable Reorder Level Warnings")]
        EnableReorderLevelWarnings = 29,
        [Description("Adv Master Filtering")]
        AdvMasterFiltering = 30,
        [Description("Validate Transaction Save and Edit for Days Lock")]
        ValidateTransactionSaveandEditforDaysLock = 31,
        [Description("Do Not Post Inter Branch")]
        DoNotPostInterBranch = 32,
        [Description("Do Not Allow Duplicate RefBillNo For Same Party In Finance")]
        DoNotAllowDuplicateRefBillNoForSamePartyInFinance = 33,
        [Description("OTP While Deleting")]
        OTPWhileDeleting = 34,
        [Description("OTP While Editing")]
        OTPWhileEditing = 35,
        /// <summary>
        /// EnableGarments, at 36, is the highest value; the trailing comma after it and the
        /// semicolon after the closing brace are both legal C#.
        /// </summary>
        [Description("Enable Garments")]
        EnableGarments = 36,
    };
}
