using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One employee row of the pay slip generation.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class GeneratePaySlipBodyData : INotifyPropertyChanged
    {
        private GeneratePaySlipViewModelNew _viewModel;

        public ObservableCollection<PayStructureComponentsData> _OTPayComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
        public ObservableCollection<PayRollModel.PayRollLoansBodyData> _adavancessDataSource = new ObservableCollection<PayRollModel.PayRollLoansBodyData>();
        public ObservableCollection<PayStructureComponentsData> _leavesDataSource = new ObservableCollection<PayStructureComponentsData>();
        public ObservableCollection<PayRollModel.PayRollLoansBodyData> _loansDataSource = new ObservableCollection<PayRollModel.PayRollLoansBodyData>();

        private string accountNo = string.Empty;
        private decimal actualSalary = decimal.Zero;
        private decimal adjustedLeaves = decimal.Zero;
        private decimal advanceAmountPerMonth = decimal.Zero;
        private int againstMenu = 0;
        private int againstRno = 0;
        private long againstTransId = 0;
        private decimal amount = decimal.Zero;
        private string bankName = string.Empty;
        private long bodyPendingId = 0;
        private string bulkInSeries = string.Empty;
        private long bulkTransId = 0;
        private decimal cTC = decimal.Zero;
        private decimal deductionAmount = decimal.Zero;
        private PayStructureComponentsData deductionsFooterData = new PayStructureComponentsData();
        private CommonMstData department = new CommonMstData();
        private CommonMstData designation = new CommonMstData();
        private string eSINo = string.Empty;
        private string email = string.Empty;
        private string empCode = string.Empty;
        private ObservableCollection<PayStructureComponentsData> empPayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
        private decimal empTEarnings = decimal.Zero;
        private string employeeId = string.Empty;
        private CommonMstData employeeName = new CommonMstData();
        private int employeeType = 0;
        private ObservableCollection<PayStructureComponentsData> emplrPayStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
        private decimal emplrTEarnings = decimal.Zero;
        private string errorLabel = string.Empty;
        private decimal finalSalary = decimal.Zero;
        private string fromDate = string.Empty;
        private ObservableCollection<PayStructureComponentsData> generatePaySilpDeductionsDataSource = new ObservableCollection<PayStructureComponentsData>();
        private decimal grossSalary = decimal.Zero;
        private bool hold = false;
        private DateTime joiningDate = DateTime.Now;
        private decimal lOPDays = decimal.Zero;
        private decimal lOPLeaves = decimal.Zero;
        private CommonMstData leaveStructure = new CommonMstData();
        private decimal leaves = decimal.Zero;
        private ObservableCollection<PayrollLeavesAdjustmentsData> leavesAdjustmentsDataSource = new ObservableCollection<PayrollLeavesAdjustmentsData>();
        private decimal loanAmountPerMonth = decimal.Zero;
        private decimal maxAmount = decimal.Zero;
        private decimal maxValue = decimal.Zero;
        private decimal minAmount = decimal.Zero;
        private CommonMstData month = new CommonMstData();
        private decimal monthWorkingDays = decimal.Zero;
        private decimal nADays = decimal.Zero;
        private decimal nAPSAPercentage = decimal.Zero;
        private decimal netDeductions = decimal.Zero;
        private decimal netEarnings = decimal.Zero;
        private decimal netSalary = decimal.Zero;
        private decimal noOfDays = 0;
        private bool noneedESI = false;
        private bool noneedPF = false;
        private decimal oTHours = decimal.Zero;
        private decimal oTHoursPay = decimal.Zero;
        private string pANNo = string.Empty;
        private string pFNumber = string.Empty;
        private decimal paidAdvanceAmount = decimal.Zero;
        private decimal paidDays = decimal.Zero;
        private decimal paidLoanAmount = decimal.Zero;
        private PayStructureComponentsData payFooterData = new PayStructureComponentsData();
        private CommonMstData payStructure = new CommonMstData();
        private ObservableCollection<PayStructureComponentsData> payStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
        private ObservableCollection<PayStructureComponentsData> payStructureComponentsDummyDataSource = new ObservableCollection<PayStructureComponentsData>();
        private ObservableCollection<PayStructureComponentsData> payeFooterDataSource = new ObservableCollection<PayStructureComponentsData>();
        private long pendingIdForUnHold = 0;
        private decimal perDaySalary = decimal.Zero;
        private decimal remainAdvanceAmount = decimal.Zero;
        private decimal remainLoanAmount = decimal.Zero;
        private int requiredRoundOffForNAPSA = 0;
        private int requiredRoundOffForPAYE = 0;
        private decimal roundOff = decimal.Zero;
        private MstType roundoffType = null;
        private string selectedMonth = string.Empty;
        private decimal tDSAmount = decimal.Zero;
        private decimal tempEmpPAYEPer = decimal.Zero;
        private string toolTip = string.Empty;
        private decimal totalAdvanceAmount = decimal.Zero;
        private decimal totalLoanAmount = decimal.Zero;
        private decimal totalNoofDaysInaMonth = decimal.Zero;
        private string uAN = string.Empty;
        private bool unHold = false;
        private decimal workingDays = decimal.Zero;

        public GeneratePaySlipBodyData(GeneratePaySlipViewModelNew viewModel)
        {
            _viewModel = viewModel;
        }

        public string AccountNo
        {
            get { return accountNo; }
            set { accountNo = value; FirePropertyChanged("AccountNo"); }
        }

        public decimal ActualSalary
        {
            get { return actualSalary; }
            set { actualSalary = value; FirePropertyChanged("ActualSalary"); }
        }

        public decimal AdjustedLeaves
        {
            get { return adjustedLeaves; }
            set { adjustedLeaves = value; FirePropertyChanged("AdjustedLeaves"); }
        }

        public decimal AdvanceAmountPerMonth
        {
            get { return advanceAmountPerMonth; }
            set { advanceAmountPerMonth = value; FirePropertyChanged("AdvanceAmountPerMonth"); }
        }

        public int AgainstMenu
        {
            get { return againstMenu; }
            set { againstMenu = value; FirePropertyChanged("AgainstMenu"); }
        }

        public int AgainstRno
        {
            get { return againstRno; }
            set { againstRno = value; FirePropertyChanged("AgainstRno"); }
        }

        public long AgainstTransId
        {
            get { return againstTransId; }
            set { againstTransId = value; FirePropertyChanged("AgainstTransId"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public string BankName
        {
            get { return bankName; }
            set { bankName = value; FirePropertyChanged("BankName"); }
        }

        public long BodyPendingId
        {
            get { return bodyPendingId; }
            set { bodyPendingId = value; FirePropertyChanged("BodyPendingId"); }
        }

        public string BulkInSeries
        {
            get { return bulkInSeries; }
            set { bulkInSeries = value; FirePropertyChanged("BulkInSeries"); }
        }

        public long BulkTransId
        {
            get { return bulkTransId; }
            set { bulkTransId = value; FirePropertyChanged("BulkTransId"); }
        }

        public decimal CTC
        {
            get { return cTC; }
            set { cTC = value; FirePropertyChanged("CTC"); }
        }

        public decimal DeductionAmount
        {
            get { return deductionAmount; }
            set { deductionAmount = value; FirePropertyChanged("DeductionAmount"); }
        }

        public PayStructureComponentsData DeductionsFooterData
        {
            get { return deductionsFooterData; }
            set { deductionsFooterData = value; FirePropertyChanged("DeductionsFooterData"); }
        }

        public CommonMstData Department
        {
            get { return department; }
            set { department = value; FirePropertyChanged("Department"); }
        }

        public CommonMstData Designation
        {
            get { return designation; }
            set { designation = value; FirePropertyChanged("Designation"); }
        }

        public string ESINo
        {
            get { return eSINo; }
            set { eSINo = value; FirePropertyChanged("ESINo"); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        public string EmpCode
        {
            get { return empCode; }
            set { empCode = value; FirePropertyChanged("EmpCode"); }
        }

        public ObservableCollection<PayStructureComponentsData> EmpPayStructureComponentsDataSource
        {
            get { return empPayStructureComponentsDataSource; }
            set { empPayStructureComponentsDataSource = value; FirePropertyChanged("EmpPayStructureComponentsDataSource"); }
        }

        public decimal EmpTEarnings
        {
            get { return empTEarnings; }
            set { empTEarnings = value; FirePropertyChanged("EmpTEarnings"); }
        }

        public string EmployeeId
        {
            get { return employeeId; }
            set { employeeId = value; FirePropertyChanged("EmployeeId"); }
        }

        public CommonMstData EmployeeName
        {
            get { return employeeName; }
            set { employeeName = value; FirePropertyChanged("EmployeeName"); }
        }

        public int EmployeeType
        {
            get { return employeeType; }
            set { employeeType = value; FirePropertyChanged("EmployeeType"); }
        }

        public ObservableCollection<PayStructureComponentsData> EmplrPayStructureComponentsDataSource
        {
            get { return emplrPayStructureComponentsDataSource; }
            set { emplrPayStructureComponentsDataSource = value; FirePropertyChanged("EmplrPayStructureComponentsDataSource"); }
        }

        public decimal EmplrTEarnings
        {
            get { return emplrTEarnings; }
            set { emplrTEarnings = value; FirePropertyChanged("EmplrTEarnings"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public decimal FinalSalary
        {
            get { return finalSalary; }
            set { finalSalary = value; FirePropertyChanged("FinalSalary"); }
        }

        public string FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public ObservableCollection<PayStructureComponentsData> GeneratePaySilpDeductionsDataSource
        {
            get { return generatePaySilpDeductionsDataSource; }
            set { generatePaySilpDeductionsDataSource = value; FirePropertyChanged("GeneratePaySilpDeductionsDataSource"); }
        }

        public decimal GrossSalary
        {
            get { return grossSalary; }
            set { grossSalary = value; FirePropertyChanged("GrossSalary"); }
        }

        public bool Hold
        {
            get { return hold; }
            set { hold = value; FirePropertyChanged("Hold"); }
        }

        public DateTime JoiningDate
        {
            get { return joiningDate; }
            set { joiningDate = value; FirePropertyChanged("JoiningDate"); }
        }

        public decimal LOPDays
        {
            get { return lOPDays; }
            set { lOPDays = value; FirePropertyChanged("LOPDays"); }
        }

        public decimal LOPLeaves
        {
            get { return lOPLeaves; }
            set { lOPLeaves = value; FirePropertyChanged("LOPLeaves"); }
        }

        public CommonMstData LeaveStructure
        {
            get { return leaveStructure; }
            set { leaveStructure = value; FirePropertyChanged("LeaveStructure"); }
        }

        public decimal Leaves
        {
            get { return leaves; }
            set { leaves = value; FirePropertyChanged("Leaves"); }
        }

        public ObservableCollection<PayrollLeavesAdjustmentsData> LeavesAdjustmentsDataSource
        {
            get { return leavesAdjustmentsDataSource; }
            set { leavesAdjustmentsDataSource = value; FirePropertyChanged("LeavesAdjustmentsDataSource"); }
        }

        public decimal LoanAmountPerMonth
        {
            get { return loanAmountPerMonth; }
            set { loanAmountPerMonth = value; FirePropertyChanged("LoanAmountPerMonth"); }
        }

        public decimal MaxAmount
        {
            get { return maxAmount; }
            set { maxAmount = value; FirePropertyChanged("MaxAmount"); }
        }

        public decimal MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; FirePropertyChanged("MaxValue"); }
        }

        public decimal MinAmount
        {
            get { return minAmount; }
            set { minAmount = value; FirePropertyChanged("MinAmount"); }
        }

        public CommonMstData Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }

        public decimal MonthWorkingDays
        {
            get { return monthWorkingDays; }
            set { monthWorkingDays = value; FirePropertyChanged("MonthWorkingDays"); }
        }

        public decimal NADays
        {
            get { return nADays; }
            set { nADays = value; FirePropertyChanged("NADays"); }
        }

        public decimal NAPSAPercentage
        {
            get { return nAPSAPercentage; }
            set { nAPSAPercentage = value; FirePropertyChanged("NAPSAPercentage"); }
        }

        public decimal NetDeductions
        {
            get { return netDeductions; }
            set { netDeductions = value; FirePropertyChanged("NetDeductions"); }
        }

        public decimal NetEarnings
        {
            get { return netEarnings; }
            set { netEarnings = value; FirePropertyChanged("NetEarnings"); }
        }

        public decimal NetSalary
        {
            get { return netSalary; }
            set { netSalary = value; FirePropertyChanged("NetSalary"); }
        }

        public decimal NoOfDays
        {
            get { return noOfDays; }
            set { noOfDays = value; FirePropertyChanged("NoOfDays"); }
        }

        public bool NoneedESI
        {
            get { return noneedESI; }
            set { noneedESI = value; FirePropertyChanged("NoneedESI"); }
        }

        public bool NoneedPF
        {
            get { return noneedPF; }
            set { noneedPF = value; FirePropertyChanged("NoneedPF"); }
        }

        public decimal OTHours
        {
            get { return oTHours; }
            set { oTHours = value; FirePropertyChanged("OTHours"); }
        }

        public decimal OTHoursPay
        {
            get { return oTHoursPay; }
            set { oTHoursPay = value; FirePropertyChanged("OTHoursPay"); }
        }

        public string PANNo
        {
            get { return pANNo; }
            set { pANNo = value; FirePropertyChanged("PANNo"); }
        }

        public string PFNumber
        {
            get { return pFNumber; }
            set { pFNumber = value; FirePropertyChanged("PFNumber"); }
        }

        public decimal PaidAdvanceAmount
        {
            get { return paidAdvanceAmount; }
            set { paidAdvanceAmount = value; FirePropertyChanged("PaidAdvanceAmount"); }
        }

        public decimal PaidDays
        {
            get { return paidDays; }
            set { paidDays = value; FirePropertyChanged("PaidDays"); }
        }

        public decimal PaidLoanAmount
        {
            get { return paidLoanAmount; }
            set { paidLoanAmount = value; FirePropertyChanged("PaidLoanAmount"); }
        }

        public PayStructureComponentsData PayFooterData
        {
            get { return payFooterData; }
            set { payFooterData = value; FirePropertyChanged("PayFooterData"); }
        }

        public CommonMstData PayStructure
        {
            get { return payStructure; }
            set { payStructure = value; FirePropertyChanged("PayStructure"); }
        }

        public ObservableCollection<PayStructureComponentsData> PayStructureComponentsDataSource
        {
            get { return payStructureComponentsDataSource; }
            set { payStructureComponentsDataSource = value; FirePropertyChanged("PayStructureComponentsDataSource"); }
        }

        public ObservableCollection<PayStructureComponentsData> PayStructureComponentsDummyDataSource
        {
            get { return payStructureComponentsDummyDataSource; }
            set { payStructureComponentsDummyDataSource = value; FirePropertyChanged("PayStructureComponentsDummyDataSource"); }
        }

        public ObservableCollection<PayStructureComponentsData> PayeFooterDataSource
        {
            get { return payeFooterDataSource; }
            set { payeFooterDataSource = value; FirePropertyChanged("PayeFooterDataSource"); }
        }

        public long PendingIdForUnHold
        {
            get { return pendingIdForUnHold; }
            set { pendingIdForUnHold = value; FirePropertyChanged("PendingIdForUnHold"); }
        }

        public decimal PerDaySalary
        {
            get { return perDaySalary; }
            set { perDaySalary = value; FirePropertyChanged("PerDaySalary"); }
        }

        public decimal RemainAdvanceAmount
        {
            get { return remainAdvanceAmount; }
            set { remainAdvanceAmount = value; FirePropertyChanged("RemainAdvanceAmount"); }
        }

        public decimal RemainLoanAmount
        {
            get { return remainLoanAmount; }
            set { remainLoanAmount = value; FirePropertyChanged("RemainLoanAmount"); }
        }

        public int RequiredRoundOffForNAPSA
        {
            get { return requiredRoundOffForNAPSA; }
            set { requiredRoundOffForNAPSA = value; FirePropertyChanged("RequiredRoundOffForNAPSA"); }
        }

        public int RequiredRoundOffForPAYE
        {
            get { return requiredRoundOffForPAYE; }
            set { requiredRoundOffForPAYE = value; FirePropertyChanged("RequiredRoundOffForPAYE"); }
        }

        public decimal RoundOff
        {
            get { return roundOff; }
            set { roundOff = value; FirePropertyChanged("RoundOff"); }
        }

        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanged("RoundoffType"); }
        }

        public string SelectedMonth
        {
            get { return selectedMonth; }
            set { selectedMonth = value; FirePropertyChanged("SelectedMonth"); }
        }

        public decimal TDSAmount
        {
            get { return tDSAmount; }
            set { tDSAmount = value; FirePropertyChanged("TDSAmount"); }
        }

        public decimal TempEmpPAYEPer
        {
            get { return tempEmpPAYEPer; }
            set { tempEmpPAYEPer = value; FirePropertyChanged("TempEmpPAYEPer"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public decimal TotalAdvanceAmount
        {
            get { return totalAdvanceAmount; }
            set { totalAdvanceAmount = value; FirePropertyChanged("TotalAdvanceAmount"); }
        }

        public decimal TotalLoanAmount
        {
            get { return totalLoanAmount; }
            set { totalLoanAmount = value; FirePropertyChanged("TotalLoanAmount"); }
        }

        public decimal TotalNoofDaysInaMonth
        {
            get { return totalNoofDaysInaMonth; }
            set { totalNoofDaysInaMonth = value; FirePropertyChanged("TotalNoofDaysInaMonth"); }
        }

        public string UAN
        {
            get { return uAN; }
            set { uAN = value; FirePropertyChanged("UAN"); }
        }

        public bool UnHold
        {
            get { return unHold; }
            set { unHold = value; FirePropertyChanged("UnHold"); }
        }

        public decimal WorkingDays
        {
            get { return workingDays; }
            set { workingDays = value; FirePropertyChanged("WorkingDays"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
