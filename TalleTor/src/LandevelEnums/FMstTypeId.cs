/*
 * Master type identifiers; the first seven have explicit numbers and Description text, and the
 * rest follow implicitly.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum FMstTypeId
    {
        [Description("InvoiceMode")]
        InvoiceMode = 890,
        /// <summary>
        /// Its Description reads "PaymentMode", while the member named PaymentMode below is a
        /// separate value, 924.
        /// </summary>
        [Description("PaymentMode")]
        ZRAPaymentMode = 891,
        [Description("Roundoff Barcode Rates")]
        RoundoffBarcodeRates = 899,
        [Description("Roundoff Type")]
        RoundoffType = 900,
        [Description("Instrument Type")]
        InstrumentType = 902,
        [Description("Mode Of Transportation")]
        ModeOfTransportation = 912,
        [Description("Vehicle Type")]
        VehicleType = 913,
        /// <summary>
        /// Numbering resumes after 913, so RoundoffTypes is 914 and each later member adds one, up
        /// to Audit at 929.
        /// </summary>
        RoundoffTypes,
        HsnTaxType,
        TransRoundoffType,
        SchemeMethods,
        SalesMode,
        SVEHTYPE,
        SMODETYPE,
        Roundoff,
        RoundOffTypeList,
        ROUNDOFFPRICE,
        PaymentMode,
        InwardedProducts,
        InstType,
        FinInstrumentType,
        ClosingStockAdjusted,
        Audit
    }
}
