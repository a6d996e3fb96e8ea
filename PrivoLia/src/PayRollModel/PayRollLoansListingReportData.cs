using System;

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
        // The report screens' summary: the picked dates, as the filter takes them, and the
        // month shown with its year on each row.
        public string SelectedMonth { get; set; } = string.Empty;
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string FromDateAsyyyyMMdd { get { return FromDate.HasValue ? FromDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
        public string ToDateAsyyyyMMdd { get { return ToDate.HasValue ? ToDate.Value.ToString("yyyy-MM-dd") : string.Empty; } }
    }
}
