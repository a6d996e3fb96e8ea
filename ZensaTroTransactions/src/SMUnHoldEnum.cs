/*
 * Supplies column names for the un-hold layout, which turns the members into strings with
 * ToString, so renaming a member changes the column name.
 */
namespace ZensaTro.Transactions
{
    public enum SMUnHoldEnum
    {
        AllUsers,
        Select,
        VoucherDate,
        FromDate,
        ToDate,
        Get,
        BillNo,
        GetBillNo,
        TransId,
        CustomerId,
        CustomerName,
        GetCID,
        Or,
        Clear,
        BillValue,
        MobileNo,
        Barcode,
        CustName,
        CustMobileNo
    }
}
