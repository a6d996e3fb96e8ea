/*
 * Names three table identifiers, SMHeader, SMSalesHeader and SMProducts, numbered 0 to 2.
 */
namespace ZensaTro.Transactions
{
    public enum SMTables
    {
        SMHeader,
        SMSalesHeader,
        SMProducts
    }
}
