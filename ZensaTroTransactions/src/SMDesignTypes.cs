namespace ZensaTro.Transactions
{
    /// <summary>
    /// Numbers the sales return design (SMSRDesign) builds its parts with, as the sales invoice
    /// design (SMSIDesign) passes them: the plain header group (0), the item grid with its footer
    /// (1, the DevExpress grid) and 0 for the functionality, ledger and pending rows.
    /// </summary>
    public enum HeaderTypes
    {
        HTOneCol = 0,
    }

    public enum BodyTypes
    {
        OneRowOneDisplayFooter = 1,
    }

    public enum NoTypes
    {
        Zero = 0,
    }

    /// <summary>
    /// Names the sales return design uses by name only: its voucher series and the grid's menu
    /// items.
    /// </summary>
    public enum FEnums
    {
        POSRT,
        Modify,
        Delete,
    }
}
