/*
 * Invoice modes numbered 1 to 3 with Description text; Purchase_Order and B2B follow implicitly as
 * 4 and 5, without Description text.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum InvoiceModes
    {
        [Description("Normal Invoicing Mode")]
        NormalInvoicingMode = 1,
        [Description("Privileged Persons Mode")]
        PrivilegedPersonsMode = 2,
        [Description("Export Mode")]
        ExportMode = 3,
        Purchase_Order,
        B2B
    }
}
