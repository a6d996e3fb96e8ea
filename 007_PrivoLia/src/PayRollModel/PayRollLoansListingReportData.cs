namespace PrivoLia.PayRollModel
{
    /// <summary>
    /// One row of the payroll loans and deducted advances listings: the loan voucher, the
    /// employee with pay location, bank and department, the loan's total, tenure and instalment
    /// amount of the month. The listings fill it by property name from the report data.
    /// </summary>
    public class PayRollLoansListingReportData
    {
        public int RNo { get; set; }
        public string Date { get; set; } = string.Empty;
        public string VS { get; set; } = string.Empty;
        public string VN { get; set; } = string.Empty;
        public string VoucherSeriesNo { get; set; } = string.Empty;
        public string Branch { get; set; } = string.Empty;
        public string PayLocation { get; set; } = string.Empty;
        public string EmployeeCode { get; set; } = string.Empty;
        public string EmployeeName { get; set; } = string.Empty;
        public string LoanAccount { get; set; } = string.Empty;
        public string AdvanceAccount { get; set; } = string.Empty;
        public string JoiningDate { get; set; } = string.Empty;
        public string BankName { get; set; } = string.Empty;
        public string AccountNo { get; set; } = string.Empty;
        public string Designation { get; set; } = string.Empty;
        public string Department { get; set; } = string.Empty;
        public string EffectiveDate { get; set; } = string.Empty;
        public decimal TotalAmount { get; set; }
        public decimal Tenure { get; set; }
        public string Remarks { get; set; } = string.Empty;
        public string Month { get; set; } = string.Empty;
        public string Year { get; set; } = string.Empty;
        public decimal Amount { get; set; }
        public string LineInfo { get; set; } = string.Empty;
        /// <summary>The month name and the year of the instalment, as the pending listing shows it.</summary>
        public string SelectedMonth { get; set; } = string.Empty;
        /// <summary>The report's date range, on the summary row (the options panel binds it).</summary>
        public System.DateTime FromDate { get; set; } = System.DateTime.Today;
        public System.DateTime ToDate { get; set; } = System.DateTime.Today;
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
    }
}
