/*
 * Names the columns used by the DALDEFEN transaction tables, including payment amounts and
 * accounts, location and bin, customer, quantity and composite product.
 */
namespace PelsaRex.Transactions
{
    public enum DALDEFENTableColumns
    {
        ContraAccId,
        LocationId,
        BinId,
        ExchangeAccId,
        CardAccId,
        CashAccId,
        UPIAccId,
        BuyBackAccId,
        PriceListId,
        IsFinance,
        CashAmt,
        CardAmt,
        UPI,
        ExchangeAmt,
        BuyBackAmt,
        BillDisc,
        Refund,
        Balance,
        CustomerId,
        Qty,
        PRNo,
        AuthCode,
        FinancierId,
        CompositeProductId,
        CB,
        WOI,
    }
}
