/*
 * Names the row and header columns of finance transactions; callers use each member's ToString
 * text as the key into the dynamic row and header data.
 */
namespace Landevel.FinERP.Transactions {
    public enum FinColNames {
        MstRefresh, Date, Branch, Party, Account, CashAccount, CardAccount, ChargesAccount, TaxClass, CGSTAccount, SGSTAccount,
        IGSTAccount, RoundoffAccount, RoundoffType, VoucherType, Executive, RefBillNo, RefBillDate, RefRNo, Remarks, Inclusive,
        BA, ContraAccount, Amount, HAmount, Adjusted, Debit, Credit, DrCrSum, AV, LocalAV, CGSTRate, CGST, SGSTRate, SGST,
        IGSTRate, IGST, Charges, Net, InstrumentType, InstrumentNo, InstrumentDate, InstrumentDetails, Narration, Roundoff,
        RoundoffDr, RoundoffCr, BillValue, FinanceType, BAAdjustments, Balance, CashAccountId,
    };
}
