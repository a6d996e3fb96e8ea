/*
 * Names the DALDEFEN header, sales header and composite product tables.
 */
namespace PelsaRex.Transactions
{
    public enum DALDEFENTables
    {
        DALDEFENHeader,
        DALDEFENSalesHeader,
        FCompositeProducts,
    }
}
