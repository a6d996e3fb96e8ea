namespace TalvaTec.Transactions
{
    /// <summary>
    /// Row numbers of a design: header rows and the body are numbered from ROW_0. The body's
    /// footer and default-row settings read ROW_1 as "yes".
    /// </summary>
    public enum FRows
    {
        ROW_0 = 0,
        ROW_1 = 1
    }
}
