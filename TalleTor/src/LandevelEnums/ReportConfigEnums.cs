namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The parts of a report's saved configuration, by the element names the reports write and
    /// read (the member names are those names); numbered in order from 1.
    /// </summary>
    public enum ReportConfigurationDataValues
    {
        StandardColumns = 1,
        FormulaColumn,
        GroupByData,
        GroupByKeys,
        GroupByValues,
        Conditions
    }

    public enum ReportConfigGroupByEnum
    {
        Conditions = 1,
        GroupByKeys,
        GroupByValues
    }

    public enum ReportColumnConfData
    {
        ColumnColor = 1
    }

    public enum ReportTypes
    {
        DynamicReport = 1
    }

    public enum ReportDataOption
    {
        CanViewAndCanPrintReportData = 1
    }

    /// <summary>
    /// A voucher line's FinanceTypeId: 1 debit, 2 credit (as the opening balances report reads it).
    /// </summary>
    public enum VoucherFinanceType
    {
        Debit = 1,
        Credit = 2
    }
}
