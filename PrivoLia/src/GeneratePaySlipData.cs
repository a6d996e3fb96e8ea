using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of a payslip (and of the pay structure, loan and advance screens that share it):
    /// employee, period, accounts and the salary totals that the view models work out and save.
    /// </summary>
    public class GeneratePaySlipData : INotifyPropertyChanged
    {
        private string accountNo = string.Empty;
        private decimal adjustedLeaves = decimal.Zero;
        private CommonMstData advAccount = new CommonMstData();
        private CommonMstData advanceAccount = new CommonMstData();
        private decimal advanceAmount = decimal.Zero;
        private decimal advanceAmountPerMonth = decimal.Zero;
        private string advanceDescription = string.Empty;
        private string bankName = string.Empty;
        private long bodyPendingId = 0;
        private CommonMstData branch = new CommonMstData();
        private decimal cTC = decimal.Zero;
        private CommonMstData contraAccount = new CommonMstData();
        private DateTime date = DateTime.Now;
        private CommonMstData department = new CommonMstData();
        private CommonMstData designation = new CommonMstData();
        private string eSINo = string.Empty;
        private decimal earnings = decimal.Zero;
        private DateTime effectiveDate = DateTime.Now;
        private DateTime effectiveFrom = DateTime.Now;
        private string email = string.Empty;
        private string empCode = string.Empty;
        private decimal empEarnings = decimal.Zero;
        private CommonMstData employeeName = new CommonMstData();
        private int employeeType = 0;
        private decimal emplrEarnings = decimal.Zero;
        private bool exclusiveAttendence = false;
        private CommonMstData executive = new CommonMstData();
        private decimal finalSalary = decimal.Zero;
        private string fromDate = string.Empty;
        private decimal grossSalary = decimal.Zero;
        private bool hold = false;
        private bool import = false;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentType = string.Empty;
        private DateTime joinDate = DateTime.Now;
        private decimal lOPDays = decimal.Zero;
        private decimal lOPLeaves = decimal.Zero;
        private CommonMstData leaveStructure = new CommonMstData();
        private decimal leaves = decimal.Zero;
        private decimal loanAmountPerMonth = decimal.Zero;
        private decimal maxValue = decimal.Zero;
        private MstType month = new MstType();
        private decimal monthWorkingDays = decimal.Zero;
        private decimal nADays = decimal.Zero;
        private decimal nAPSAPercentage = decimal.Zero;
        private decimal netDeductions = decimal.Zero;
        private decimal netEarnings = decimal.Zero;
        private decimal netSalary = decimal.Zero;
        private CommonMstData newPayStructure = new CommonMstData();
        private decimal newSalary = decimal.Zero;
        private decimal noOfDays = decimal.Zero;
        private bool noneedESI = false;
        private bool noneedPF = false;
        private decimal oTAmount = decimal.Zero;
        private decimal oTHours = decimal.Zero;
        private decimal oTHoursPay = decimal.Zero;
        private string pANNo = string.Empty;
        private string pFNumber = string.Empty;
        private decimal paidAdvanceAmount = decimal.Zero;
        private decimal paidDays = decimal.Zero;
        private decimal paidLoanAmount = decimal.Zero;
        private CommonMstData payLocation = new CommonMstData();
        private CommonMstData payStructure = new CommonMstData();
        private CommonMstData payementAccount = new CommonMstData();
        private long pendingIdForLoan = 0;
        private decimal perDaySalary = decimal.Zero;
        private decimal previousSalary = decimal.Zero;
        private decimal remainAdvanceAmount = decimal.Zero;
        private decimal remainLoanAmount = decimal.Zero;
        private string remarks = string.Empty;
        private int requiredRoundOffForNAPSA = 0;
        private int requiredRoundOffForPAYE = 0;
        private decimal roundoff = decimal.Zero;
        private MstType roundoffType = new MstType();
        private string selectedMonth = string.Empty;
        private decimal tempEmpPAYEPer = decimal.Zero;
        private int tenure = 0;
        private decimal totalAdvanceAmount = decimal.Zero;
        private decimal totalEarnings = decimal.Zero;
        private decimal totalLoanAmount = decimal.Zero;
        private decimal totalNoofDaysInaMonth = decimal.Zero;
        private string transactedUser = string.Empty;
        private string uAN = string.Empty;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private decimal workingDays = decimal.Zero;
        private CommonMstData year = new CommonMstData();

        public GeneratePaySlipData()
        {
        }

        public GeneratePaySlipData(GeneratePaySlipViewModel viewModel)
        {
        }

        public string AccountNo { get { return accountNo; } set { accountNo = value; FirePropertyChanged("AccountNo"); } }
        public decimal AdjustedLeaves { get { return adjustedLeaves; } set { adjustedLeaves = value; FirePropertyChanged("AdjustedLeaves"); } }
        public CommonMstData AdvAccount { get { return advAccount; } set { advAccount = value; FirePropertyChanged("AdvAccount"); } }
        public CommonMstData AdvanceAccount { get { return advanceAccount; } set { advanceAccount = value; FirePropertyChanged("AdvanceAccount"); } }
        public decimal AdvanceAmount { get { return advanceAmount; } set { advanceAmount = value; FirePropertyChanged("AdvanceAmount"); } }
        public decimal AdvanceAmountPerMonth { get { return advanceAmountPerMonth; } set { advanceAmountPerMonth = value; FirePropertyChanged("AdvanceAmountPerMonth"); } }
        public string AdvanceDescription { get { return advanceDescription; } set { advanceDescription = value; FirePropertyChanged("AdvanceDescription"); } }
        public string BankName { get { return bankName; } set { bankName = value; FirePropertyChanged("BankName"); } }
        public long BodyPendingId { get { return bodyPendingId; } set { bodyPendingId = value; FirePropertyChanged("BodyPendingId"); } }
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanged("Branch"); } }
        public decimal CTC { get { return cTC; } set { cTC = value; FirePropertyChanged("CTC"); } }
        public CommonMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public CommonMstData Department { get { return department; } set { department = value; FirePropertyChanged("Department"); } }
        public CommonMstData Designation { get { return designation; } set { designation = value; FirePropertyChanged("Designation"); } }
        public string ESINo { get { return eSINo; } set { eSINo = value; FirePropertyChanged("ESINo"); } }
        public decimal Earnings { get { return earnings; } set { earnings = value; FirePropertyChanged("Earnings"); } }
        public DateTime EffectiveDate { get { return effectiveDate; } set { effectiveDate = value; FirePropertyChanged("EffectiveDate"); } }
        public DateTime EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        public string EmpCode { get { return empCode; } set { empCode = value; FirePropertyChanged("EmpCode"); } }
        public decimal EmpEarnings { get { return empEarnings; } set { empEarnings = value; FirePropertyChanged("EmpEarnings"); } }
        public CommonMstData EmployeeName { get { return employeeName; } set { employeeName = value; FirePropertyChanged("EmployeeName"); } }
        public int EmployeeType { get { return employeeType; } set { employeeType = value; FirePropertyChanged("EmployeeType"); } }
        public decimal EmplrEarnings { get { return emplrEarnings; } set { emplrEarnings = value; FirePropertyChanged("EmplrEarnings"); } }
        public bool ExclusiveAttendence { get { return exclusiveAttendence; } set { exclusiveAttendence = value; FirePropertyChanged("ExclusiveAttendence"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public decimal FinalSalary { get { return finalSalary; } set { finalSalary = value; FirePropertyChanged("FinalSalary"); } }
        public string FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public decimal GrossSalary { get { return grossSalary; } set { grossSalary = value; FirePropertyChanged("GrossSalary"); } }
        public bool Hold { get { return hold; } set { hold = value; FirePropertyChanged("Hold"); } }
        public bool Import { get { return import; } set { import = value; FirePropertyChanged("Import"); } }
        public DateTime InstrumentDate { get { return instrumentDate; } set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); } }
        public string InstrumentDetails { get { return instrumentDetails; } set { instrumentDetails = value; FirePropertyChanged("InstrumentDetails"); } }
        public string InstrumentNo { get { return instrumentNo; } set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); } }
        public string InstrumentType { get { return instrumentType; } set { instrumentType = value; FirePropertyChanged("InstrumentType"); } }
        public DateTime JoinDate { get { return joinDate; } set { joinDate = value; FirePropertyChanged("JoinDate"); } }
        public decimal LOPDays { get { return lOPDays; } set { lOPDays = value; FirePropertyChanged("LOPDays"); } }
        public decimal LOPLeaves { get { return lOPLeaves; } set { lOPLeaves = value; FirePropertyChanged("LOPLeaves"); } }
        public CommonMstData LeaveStructure { get { return leaveStructure; } set { leaveStructure = value; FirePropertyChanged("LeaveStructure"); } }
        public decimal Leaves { get { return leaves; } set { leaves = value; FirePropertyChanged("Leaves"); } }
        public decimal LoanAmountPerMonth { get { return loanAmountPerMonth; } set { loanAmountPerMonth = value; FirePropertyChanged("LoanAmountPerMonth"); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; FirePropertyChanged("MaxValue"); } }
        public MstType Month { get { return month; } set { month = value; FirePropertyChanged("Month"); } }
        public decimal MonthWorkingDays { get { return monthWorkingDays; } set { monthWorkingDays = value; FirePropertyChanged("MonthWorkingDays"); } }
        public decimal NADays { get { return nADays; } set { nADays = value; FirePropertyChanged("NADays"); } }
        public decimal NAPSAPercentage { get { return nAPSAPercentage; } set { nAPSAPercentage = value; FirePropertyChanged("NAPSAPercentage"); } }
        public decimal NetDeductions { get { return netDeductions; } set { netDeductions = value; FirePropertyChanged("NetDeductions"); } }
        public decimal NetEarnings { get { return netEarnings; } set { netEarnings = value; FirePropertyChanged("NetEarnings"); } }
        public decimal NetSalary { get { return netSalary; } set { netSalary = value; FirePropertyChanged("NetSalary"); } }
        public CommonMstData NewPayStructure { get { return newPayStructure; } set { newPayStructure = value; FirePropertyChanged("NewPayStructure"); } }
        public decimal NewSalary { get { return newSalary; } set { newSalary = value; FirePropertyChanged("NewSalary"); } }
        public decimal NoOfDays { get { return noOfDays; } set { noOfDays = value; FirePropertyChanged("NoOfDays"); } }
        public bool NoneedESI { get { return noneedESI; } set { noneedESI = value; FirePropertyChanged("NoneedESI"); } }
        public bool NoneedPF { get { return noneedPF; } set { noneedPF = value; FirePropertyChanged("NoneedPF"); } }
        public decimal OTAmount { get { return oTAmount; } set { oTAmount = value; FirePropertyChanged("OTAmount"); } }
        public decimal OTHours { get { return oTHours; } set { oTHours = value; FirePropertyChanged("OTHours"); } }
        public decimal OTHoursPay { get { return oTHoursPay; } set { oTHoursPay = value; FirePropertyChanged("OTHoursPay"); } }
        public string PANNo { get { return pANNo; } set { pANNo = value; FirePropertyChanged("PANNo"); } }
        public string PFNumber { get { return pFNumber; } set { pFNumber = value; FirePropertyChanged("PFNumber"); } }
        public decimal PaidAdvanceAmount { get { return paidAdvanceAmount; } set { paidAdvanceAmount = value; FirePropertyChanged("PaidAdvanceAmount"); } }
        public decimal PaidDays { get { return paidDays; } set { paidDays = value; FirePropertyChanged("PaidDays"); } }
        public decimal PaidLoanAmount { get { return paidLoanAmount; } set { paidLoanAmount = value; FirePropertyChanged("PaidLoanAmount"); } }
        public CommonMstData PayLocation { get { return payLocation; } set { payLocation = value; FirePropertyChanged("PayLocation"); } }
        public CommonMstData PayStructure { get { return payStructure; } set { payStructure = value; FirePropertyChanged("PayStructure"); } }
        public CommonMstData PayementAccount { get { return payementAccount; } set { payementAccount = value; FirePropertyChanged("PayementAccount"); } }
        public long PendingIdForLoan { get { return pendingIdForLoan; } set { pendingIdForLoan = value; FirePropertyChanged("PendingIdForLoan"); } }
        public decimal PerDaySalary { get { return perDaySalary; } set { perDaySalary = value; FirePropertyChanged("PerDaySalary"); } }
        public decimal PreviousSalary { get { return previousSalary; } set { previousSalary = value; FirePropertyChanged("PreviousSalary"); } }
        public decimal RemainAdvanceAmount { get { return remainAdvanceAmount; } set { remainAdvanceAmount = value; FirePropertyChanged("RemainAdvanceAmount"); } }
        public decimal RemainLoanAmount { get { return remainLoanAmount; } set { remainLoanAmount = value; FirePropertyChanged("RemainLoanAmount"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public int RequiredRoundOffForNAPSA { get { return requiredRoundOffForNAPSA; } set { requiredRoundOffForNAPSA = value; FirePropertyChanged("RequiredRoundOffForNAPSA"); } }
        public int RequiredRoundOffForPAYE { get { return requiredRoundOffForPAYE; } set { requiredRoundOffForPAYE = value; FirePropertyChanged("RequiredRoundOffForPAYE"); } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        public string SelectedMonth { get { return selectedMonth; } set { selectedMonth = value; FirePropertyChanged("SelectedMonth"); } }
        public decimal TempEmpPAYEPer { get { return tempEmpPAYEPer; } set { tempEmpPAYEPer = value; FirePropertyChanged("TempEmpPAYEPer"); } }
        public int Tenure { get { return tenure; } set { tenure = value; FirePropertyChanged("Tenure"); } }
        public decimal TotalAdvanceAmount { get { return totalAdvanceAmount; } set { totalAdvanceAmount = value; FirePropertyChanged("TotalAdvanceAmount"); } }
        public decimal TotalEarnings { get { return totalEarnings; } set { totalEarnings = value; FirePropertyChanged("TotalEarnings"); } }
        public decimal TotalLoanAmount { get { return totalLoanAmount; } set { totalLoanAmount = value; FirePropertyChanged("TotalLoanAmount"); } }
        public decimal TotalNoofDaysInaMonth { get { return totalNoofDaysInaMonth; } set { totalNoofDaysInaMonth = value; FirePropertyChanged("TotalNoofDaysInaMonth"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public string UAN { get { return uAN; } set { uAN = value; FirePropertyChanged("UAN"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        public decimal WorkingDays { get { return workingDays; } set { workingDays = value; FirePropertyChanged("WorkingDays"); } }
        public CommonMstData Year { get { return year; } set { year = value; FirePropertyChanged("Year"); } }

        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }

        public string InstrumentDateAsString { get { return instrumentDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // The pay slip screens' voucher display, manual voucher flag, the employee's TDS and the
        // configured default pay structure.
        private decimal tDSAmount;
        private string employeeId = string.Empty;
        private CommonMstData payStructureForConfig;
        private string lastVNo = string.Empty;
        private string voucherSeriesNo = string.Empty;
        private int manualVoucher;
        public decimal TDSAmount { get { return tDSAmount; } set { tDSAmount = value; FirePropertyChanged("TDSAmount"); } }
        public string EmployeeId { get { return employeeId; } set { employeeId = value; FirePropertyChanged("EmployeeId"); } }
        public CommonMstData PayStructureForConfig { get { return payStructureForConfig; } set { payStructureForConfig = value; FirePropertyChanged("PayStructureForConfig"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public string VoucherSeriesNo { get { return voucherSeriesNo; } set { voucherSeriesNo = value; FirePropertyChanged("VoucherSeriesNo"); } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); } }
    }
}
