namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The ledger kind of a finance report row (its MECC) and the opening balances report's
    /// option; only the members the code names, numbered from 1.
    /// </summary>
    public enum ModuleExcellLedger
    {
        Normal = 1
    }

    public enum ReportOptionType
    {
        OnlyDetailedReport = 1
    }
}

namespace TalleTor
{
    /// <summary>
    /// The side a finance report row's amount posts to (its BRSId), as FinanceTypeId reads them:
    /// 1 debit, 2 credit.
    /// </summary>
    public enum DataTableRowPosts
    {
        IsDr = 1,
        IsCr = 2
    }
}
