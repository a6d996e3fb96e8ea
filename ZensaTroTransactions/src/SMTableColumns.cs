/*
 * Names twenty column identifiers, numbered in declaration order, so inserting a member shifts the
 * numbers of every later member.
 */
namespace ZensaTro.Transactions
{
    public enum SMTableColumns
    {
        BillDiscAccId,
        CardAccId,
        CashAccId,
        CashAmt,
        CardAmt,
        BillDiscRate,
        BillDisc,
        Refund,
        LocationId,
        BinId,
        ContraAccId,
        PriceListId,
        CB,
        CustomerId,
        MB,
        ExchangeAmt,
        RF,
        UPIAccId,
        UPI,
        CVAmt,
    }
}
