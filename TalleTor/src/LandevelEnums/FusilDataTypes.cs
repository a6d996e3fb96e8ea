namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Data type names of report and voucher columns; the code compares a column's DataType text
    /// with a member's name.
    /// </summary>
    public enum FusilDataTypes
    {
        Amount = 1,
        ComboCheckBoxType = 2,
        Currency = 3,
        CurrencyDecimal = 4,
        CurrencyFloat = 5,
        Date = 6,
        DateTime = 7,
        Decimal = 8,
        DecimalEntry = 9,
        Double = 10,
        DropDown = 11,
        Float = 12,
        Int = 13,
        Int32 = 14,
        LongDecimal = 15,
        Lookup = 16,
        Number = 17,
        Numeric = 18,
        Object = 19,
        Qty = 20,
        Rate = 21,
        String = 22,
        Text = 23,
        VoucherCompliedDecimal = 24,
        amount = 25,
        no = 26,
        number = 27
    }
}
