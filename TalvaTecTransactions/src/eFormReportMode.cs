namespace TalvaTec.Transactions
{
    /// <summary>
    /// The print variation of a voucher's form: LandevelTransPrintProcess.PrintTransactionProcess
    /// reads 1 as the print right after saving.
    /// </summary>
    public static class eFormReportMode
    {
        public const int Print_After_Save = 1;
    }
}
