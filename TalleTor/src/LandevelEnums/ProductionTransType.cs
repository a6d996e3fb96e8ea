/*
 * Production transaction kinds. The four labelled ones are fixed at 1 to 4, and SalesInvoice,
 * PurchaseDisc, Purchase and OpeningBalance continue as 5 to 8 without labels.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum ProductionTransType
    {
        [Description("Home Consumption")]
        HomeConsumption=1,
        [Description("Export Under Claim")]
        ExportUnderClaim=2,
        [Description("Export Under Bond")]
        ExportUnderBond=3,
        [Description("Ware Houses Under Bond")]
        WareHousesUnderBond=4,
        SalesInvoice,
        PurchaseDisc,
        Purchase,
        OpeningBalance
    }
}
