namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One line of the profit and loss report in T form: an expenses account beside an income
    /// account, each with its debit, credit and net amount, and the same figures in company
    /// currency (InCC).
    /// </summary>
    public class ProfitAndLossTFormReportData
    {
        public string ExpensesAccount { get; set; } = string.Empty;
        public decimal ExpensesDebit { get; set; }
        public decimal ExpensesCredit { get; set; }
        public decimal ExpensesAmount { get; set; }
        public decimal ExpensesDebitInCC { get; set; }
        public decimal ExpensesCreditInCC { get; set; }
        public decimal ExpensesAmountInCC { get; set; }

        public string IncomeAccount { get; set; } = string.Empty;
        public decimal IncomeDebit { get; set; }
        public decimal IncomeCredit { get; set; }
        public decimal IncomeAmount { get; set; }
        public decimal IncomeDebitInCC { get; set; }
        public decimal IncomeCreditInCC { get; set; }
        public decimal IncomesAmountInCC { get; set; }
    }
}
