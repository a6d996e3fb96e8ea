/*
 * Declares two named values, GetExData and ExQty, numbered 0 and 1.
 */
namespace ZensaTro.Transactions
{
    public enum SMExEnums
    {
        GetExData,
        ExQty
    }
}
