/*
 * Kinds of sale; only CashSale (0) and CreditSale (1) carry display text through the Description
 * attribute.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum SaleType
    {
        [Description("Cash Sale")]
        CashSale,
        [Description("Credit Sale")]
        CreditSale,
        GST,
        CreditSales,
        VAT,
        NORMAL,
        Tax_Invoice,
        NormalBill,
        Credit,
        CashBill,
        Cash
    }
}
